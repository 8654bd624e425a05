/*
 * Passes each row's header value request to the owning GridView's OnRowHeaderCellValueNeeded and
 * shows whatever value it sets.
 */
using System.Windows.Forms;

namespace DataLib
{
    internal class DataGridViewRowHeaderCell : System.Windows.Forms.DataGridViewRowHeaderCell
    {
        protected override object GetValue(int rowIndex)
        {
            if (0 > rowIndex) return null;
            DataGridViewCellValueEventArgs e = new DataGridViewCellValueEventArgs(0, rowIndex);
            (this.DataGridView as GridView).OnRowHeaderCellValueNeeded(this, e);
            return e.Value;
        }
    }
}
