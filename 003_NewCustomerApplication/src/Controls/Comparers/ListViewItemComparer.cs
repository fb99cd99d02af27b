/*
 * Sorts ListView rows by the numeric value of one column. Compare takes each item's sub-item text
 * at the chosen column, DoCompare parses both texts through DecimalFormatter and compares them as
 * decimals, and the sign is flipped for descending order. DoCompare is virtual, so a subclass can
 * compare the two texts another way.
 */
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using NewCustomerApplication;
using NewCustomerApplication.Tools;

namespace  NewCustomerApplication.Controls.Comparers
{
    class ListViewItemComparer : IComparer
    {
        private int col;
        private SortOrder order;
        public ListViewItemComparer()
        {
            col = 0;
            order = SortOrder.Ascending;
        }
        public ListViewItemComparer(int column, SortOrder order)
        {
            col = column;
            this.order = order;
        }
        /// <summary>
        /// Both texts must parse as dot-separated numbers such as 12.5; any other text makes Parse
        /// throw during the sort.
        /// </summary>
        public virtual int DoCompare(string x, string y) {
            return decimal.Compare(DecimalFormatter.Parse(x), DecimalFormatter.Parse(y));
        }
        public int Compare(object x, object y)
        {
            // Both arguments are cast to ListViewItem, and col must be a valid sub-item index for
            // every row; index 0 is the item's own text.
            int returnVal = DoCompare(
               ((ListViewItem)x).SubItems[col].Text,
                               ((ListViewItem)y).SubItems[col].Text);
                // Determine whether the sort order is descending.
                if (order == SortOrder.Descending)
                    // Invert the value returned by DoCompare.
                    returnVal *= -1;

            return returnVal;
        }
    }
}
