/*
 * Holds the saved details of one board: an id, name, last-access time, folder and file counts,
 * background colour and an open flag. The class is serializable with no custom hook, so the
 * formatter writes its private fields directly. Renaming or retyping a field therefore changes
 * which saved data can be read back. BoardInfoCollection keeps these objects in its list.
 */
using System;
using System.Drawing;

namespace FileBoard
{
    [Serializable]
    public class BoardInfo
    {
        private uint m_ID;
        private string m_name;
        /// <summary>
        /// Holds the 64-bit value from DateTime.ToBinary instead of a DateTime and is only
        /// converted through LastAccessed.
        /// </summary>
        private long m_lastAccessed;
        private int m_numFolders;
        private int m_numFiles;
        private bool m_open;
        private Color m_backColor;

        /// <summary>
        /// lastAccessed is unboxed with a cast, so it must hold a boxed DateTime; any other value
        /// type throws InvalidCastException.
        /// </summary>
        public BoardInfo(uint id, string name, ValueType lastAccessed, int numFolders, int numFiles, Color backColor, bool open)
        {
            this.m_ID = id;
            this.m_name = name;
            this.LastAccessed = (DateTime) lastAccessed;
            this.m_numFolders = numFolders;
            this.m_numFiles = numFiles;
            this.m_backColor = backColor;
            this.m_open = open;
        }

        public uint id
        {
            get
            {
                return this.m_ID;
            }
            set
            {
                this.m_ID = value;
            }
        }

        public Color BackColor
        {
            get
            {
                return this.m_backColor;
            }
            set
            {
                this.m_backColor = value;
            }
        }

        public DateTime LastAccessed
        {
            get
            {
                // FromBinary reverses ToBinary and keeps the DateTime Kind, so a Local time is
                // returned as local time.
                return DateTime.FromBinary(this.m_lastAccessed);
            }
            set
            {
                this.m_lastAccessed = value.ToBinary();
            }
        }

        public string Name
        {
            get
            {
                return this.m_name;
            }
            set
            {
                this.m_name = value;
            }
        }

        public int NumFiles
        {
            get
            {
                return this.m_numFiles;
            }
            set
            {
                this.m_numFiles = value;
            }
        }

        public int NumFolders
        {
            get
            {
                return this.m_numFolders;
            }
            set
            {
                this.m_numFolders = value;
            }
        }

        public bool Open
        {
            get
            {
                return this.m_open;
            }
            set
            {
                this.m_open = value;
            }
        }
    }
}
