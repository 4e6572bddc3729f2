/*
 * A read-only record of one item touched by an action: its path, earlier name, numeric ID and
 * position. Each constructor fills a different subset of these; the rest stay null, and the
 * position stays (0,0).
 */
using System.Drawing;

namespace ValsaTia.FileBoard
{
	internal class ActionItemInfo
	{
		private string m_filePath;

		private string m_oldFileName;

		private uint m_fileID;

		private Point m_filePosition;

		public string FilePath => m_filePath;

		public string OldFileName => m_oldFileName;

		public uint FileID => m_fileID;

		public Point FilePosition => m_filePosition;

		/// <summary>
		/// For an item known only by ID and earlier name, with no path and position (0,0).
		/// </summary>
		public ActionItemInfo(uint ID, string oldName)
		{
			m_filePath = null;
			m_oldFileName = oldName;
			m_fileID = ID;
			m_filePosition = new Point(0, 0);
		}

		public ActionItemInfo(uint ID)
		{
			m_filePath = null;
			m_oldFileName = null;
			m_fileID = ID;
			m_filePosition = new Point(0, 0);
		}

		/// <summary>
		/// Keeps the earlier position, so moving the item back can restore it.
		/// </summary>
		public ActionItemInfo(string filePath, uint ID, Point oldPos)
		{
			m_filePath = filePath;
			m_oldFileName = null;
			m_fileID = ID;
			m_filePosition = oldPos;
		}

		public ActionItemInfo(string filePath, Point pos)
		{
			m_filePath = filePath;
			m_oldFileName = null;
			// This overload takes no ID and stores uint.MaxValue, a value that callers can test
			// for.
			m_fileID = uint.MaxValue;
			m_filePosition = pos;
		}

		public ActionItemInfo(string filePath, uint ID, string oldName, Point pos)
		{
			m_filePath = filePath;
			m_oldFileName = oldName;
			m_fileID = ID;
			m_filePosition = pos;
		}
	}
}
