/*
 * Holds a column's display position and width as a mutable pair; marked Serializable so the .NET
 * serializer can persist it.
 */
using System;

namespace ValsaTia.Windows.Forms
{
    [Serializable]
    public class ColumnAttributes
    {
        private int m_displayIndex;
        private int m_width;

        /// <summary>
        /// Stores both values exactly as given, with no range checks, so negative widths or indexes
        /// are kept.
        /// </summary>
        public ColumnAttributes(int displayIndex, int width)
        {
            m_displayIndex = displayIndex; m_width = width;
        }

        public int DisplayIndex
        {
            set { m_displayIndex = value; }
            get { return m_displayIndex; }
        }

        public int Width
        {
            set { m_width = value; }
            get { return m_width; }
        }
    }
}
