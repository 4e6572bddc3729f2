/*
 * Event data carrying one integer Item; the parameterless constructor leaves it at 0.
 */
using System;

namespace ValsaTia.Windows.Forms
{
    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(int item)
        {
            m_item = item;
        }

        public ItemEventArgs()
        {
        }

        public int Item {
            get {
                return m_item;
            }
        }

        protected int m_item;
    }
}
