/*
 * Compares two ListView rows by the text of one column and picks a parsing rule by column index:
 * name with files and directories grouped, numeric size, parsed date, or raw text, while columns
 * past 6 compare equal. Each rule runs as is for Ascending and reversed otherwise.
 */
namespace ValsaTia.Windows.Forms
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    internal class FileBoardListViewItemComparer : IComparer
    {
        private int m_col;
        /// <summary>
        /// Only Ascending is tested, so None and Descending both give the reversed order.
        /// </summary>
        private SortOrder m_SortOrder;

        public FileBoardListViewItemComparer(int column, SortOrder so)
        {
            this.m_col = column;
            this.m_SortOrder = so;
        }

        public FileBoardListViewItemComparer()
        {
            this.m_col = 0;
            this.m_SortOrder = SortOrder.None;
        }

        public virtual int Compare(object x, object y)
        {
            // Both rows need a subitem at this index, else the indexer throws.
            string strA = (x as ListViewItem).SubItems[this.m_col].Text;
            string strB = (y as ListViewItem).SubItems[this.m_col].Text;
            switch (this.m_col)
            {
                case 0:
                    // These casts require FileBoardListViewItem rows; in ascending order files
                    // come before directories, and in descending order directories come first.
                    if (((FileBoardListViewItem) x).IsDirectory && !((FileBoardListViewItem) y).IsDirectory)
                    {
                        return this.m_SortOrder == SortOrder.Ascending ? 1 : -1;
                    }
                    if (!((FileBoardListViewItem) x).IsDirectory && ((FileBoardListViewItem) y).IsDirectory)
                    {
                        return this.m_SortOrder == SortOrder.Ascending ? -1 : 1;
                    }
                    return ((this.m_SortOrder == SortOrder.Ascending) ? string.Compare(strA, strB) : string.Compare(strB, strA));

                case 1:
                    // An empty size ranks below any non-empty one in ascending order, and two
                    // empties tie.
                    if (string.IsNullOrEmpty(strA))
                    {
                        if (string.IsNullOrEmpty(strB))
                        {
                            return 0;
                        }
                        return this.m_SortOrder == SortOrder.Ascending ? -1 : 1;
                    }
                    if (!string.IsNullOrEmpty(strB))
                    {
                        // Drops a three-character suffix, so "2048 KB" compares as 2048; text that
                        // isn't a whole number then makes Convert throw.
                        decimal sizeA = Convert.ToUInt64(strA.Substring(0, strA.Length - 3));
                        decimal sizeB = Convert.ToUInt64(strB.Substring(0, strB.Length - 3));
                        if (this.m_SortOrder == SortOrder.Ascending)
                        {
                            return Decimal.Compare(sizeA, sizeB);
                        }
                        return Decimal.Compare(sizeB, sizeA);
                    }
                    return this.m_SortOrder == SortOrder.Ascending ? 1 : -1;

                // Columns 2 and 4 leave the switch and get the plain text comparison at the end.
                case 2:
                    break;

                case 3:
                case 5:
                case 6:
                {
                    // A value that fails to parse keeps this default DateTime, the earliest
                    // possible, so it sorts first when ascending.
                    DateTime timeA = new DateTime();
                    DateTime timeB = new DateTime();
                    try
                    {
                        timeA = DateTime.Parse(strA);
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        timeB = DateTime.Parse(strB);
                    }
                    catch (Exception)
                    {
                    }
                    if (this.m_SortOrder == SortOrder.Ascending)
                    {
                        return DateTime.Compare(timeA, timeB);
                    }
                    return DateTime.Compare(timeB, timeA);
                }
                case 4:
                    break;

                default:
                    return 0;
            }
            return ((this.m_SortOrder == SortOrder.Ascending) ? string.Compare(strA, strB) : string.Compare(strB, strA));
        }
    }
}
