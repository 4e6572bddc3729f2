/*
 * Event data carrying separate unsigned file and directory counts, both set only through the
 * constructor.
 */
using System;

namespace FileBoard
{
	public class NumberOfItemsChangedEventArgs : System.EventArgs
	{

		/// <summary>
		/// Unsigned, so a count can never be negative.
		/// </summary>
		protected uint m_numberOfFiles;
		protected uint m_numberOfDirectories;

		public NumberOfItemsChangedEventArgs(uint numberOfFiles,uint numberOfDirectories)
		{
			this.m_numberOfFiles = numberOfFiles;
			this.m_numberOfDirectories = numberOfDirectories;
		}

		/// <summary>
		/// Both counts stay zero when this constructor is used.
		/// </summary>
		public NumberOfItemsChangedEventArgs()
		{

		}
    
		public uint NumberOfFiles
		{
			get
			{
				return this.m_numberOfFiles;
			}
		}
    
		public uint NumberOfDirectories
		{
			get
			{
				return this.m_numberOfDirectories;
			}
		}
	}
}
