/*
 * Event data holding a list view back color boxed as a ValueType, set only through the
 * constructor.
 */
using System;

namespace FileBoard
{
	public class ListViewBackColorEventArgs : System.EventArgs
	{

		protected ValueType m_backColor;

		public ListViewBackColorEventArgs(ValueType color)
		{
			this.m_backColor = color;
		}

		/// <summary>
		/// Leaves the color null.
		/// </summary>
		public ListViewBackColorEventArgs()
		{

		}
    
		public ValueType ListViewBackColor
		{
			get
			{
				return this.m_backColor;
			}
		}
	}
}
