namespace ValsaTia.Windows.Forms
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    internal class FileBoardListViewItemComparer : IComparer
    {
        private int m_col;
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
            string strB;
            string strA = (x as ListViewItem).SubItems[this.m_col].Text;
            strB = (y as ListViewItem).SubItems[this.m_col].Text;
            switch (this.m_col)
            {
                case 0:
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
                        decimal d = 0M;
                        decimal num2 = 0M;
                        d = Convert.ToUInt64(strA.Substring(0, strA.Length - 3));
                        num2 = Convert.ToUInt64(strB.Substring(0, strB.Length - 3));
                        if (this.m_SortOrder == SortOrder.Ascending)
                        {
                            return Decimal.Compare(d, num2);
                        }
                        return Decimal.Compare(num2, d);
                    }
                    return this.m_SortOrder == SortOrder.Ascending ? 1 : -1;

                case 2:
                    break;

                case 3:
                case 5:
                case 6:
                {
                    DateTime t = new DateTime();
                    DateTime time2 = new DateTime();
                    try
                    {
                        t = DateTime.Parse(strA);
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        time2 = DateTime.Parse(strB);
                    }
                    catch (Exception)
                    {
                    }
                    if (this.m_SortOrder == SortOrder.Ascending)
                    {
                        return DateTime.Compare(t, time2);
                    }
                    return DateTime.Compare(time2, t);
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
