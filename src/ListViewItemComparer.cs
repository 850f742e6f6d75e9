/*
 * Orders ListView rows by subitem text, ascending or descending, for an IComparer-based sort;
 * columns 1 and 2 are ranked together on their joined text.
 */
using System;
using System.Collections;
using System.Windows.Forms;


namespace TELLELOR
{
    class ListViewItemComparer : IComparer
    {
        private int col;
        bool bCol12;
        /// <summary>
        /// Sign multiplier: 1 keeps String.Compare order, -1 reverses it.
        /// </summary>
        private int nRichtung = 1;

        public ListViewItemComparer()
        {
            col=0;
        }
        public ListViewItemComparer(int column)
        {
            col=column;
        }
        public ListViewItemComparer(int column, bool Sort)
        {
            col = column;
            // Only this constructor sets the flag, so the other two compare one column ascending.
            bCol12 = (col == 1 || col ==2);
            if(Sort)
                nRichtung=1;
            else
                nRichtung=-1;
        }
        public int Compare(object x, object y)
        {
            // Example: "A"+"B" and "AB"+"" join to equal keys, giving 0.
            if(bCol12)
                return nRichtung * String.Compare(((ListViewItem)x).SubItems[1].Text
                                          + ((ListViewItem)x).SubItems[2].Text,
                    ((ListViewItem)y).SubItems[1].Text + ((ListViewItem)y).SubItems[2].Text);
            else
                return nRichtung * String.Compare(((ListViewItem)x).SubItems[col].Text,
                    ((ListViewItem)y).SubItems[col].Text);
        }
    }
}
