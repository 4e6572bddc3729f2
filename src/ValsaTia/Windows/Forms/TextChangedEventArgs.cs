/*
 * Event data that carries a text's new and old values. The fields are protected, so derived
 * classes can set them.
 */
using System;

namespace ValsaTia.Windows.Forms
{
	public class TextChangedEventArgs : EventArgs
	{
		protected string m_newValue;

		protected string m_oldValue;

		public string NewValue => m_newValue;

		public string OldValue => m_oldValue;

		public TextChangedEventArgs(string newValue, string oldValue)
		{
			m_newValue = newValue;
			m_oldValue = oldValue;
		}

		/// <summary>
		/// Both values stay null.
		/// </summary>
		public TextChangedEventArgs()
		{
		}
	}
}
