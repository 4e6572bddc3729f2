/*
 * Event data holding a list view background image, set only through the constructor and read back
 * through a get-only property.
 */
using System;
using System.Drawing;

namespace FileBoard
{
	public class ListViewBackgroundImageEventArgs : System.EventArgs
	{

		protected System.Drawing.Image m_backgroundImage;

		public ListViewBackgroundImageEventArgs(System.Drawing.Image image)
		{
			this.m_backgroundImage = image;
		}

		/// <summary>
		/// Leaves the image null.
		/// </summary>
		public ListViewBackgroundImageEventArgs()
		{

		}
    
		public System.Drawing.Image ListViewBackgroundImage
		{
			get
			{
				return this.m_backgroundImage;
			}
		}
	}
}
