/*
 * Fills a freshly inserted row at once: each column's value is asked for through CellValueNeeded
 * and, when one comes back, pushed through CellValuePushed.
 */
using System.Windows.Forms;

namespace DataLib
{
    internal class FillOnInsertGridView : GridView
    {
        public override int InsertRow(bool belowCurrent)
        {
            int index = base.InsertRow(belowCurrent);
            if (0 <= index)
            {
                for (int j = 0; j < ColumnCount; j++)
                {
                    DataGridViewCellValueEventArgs e = new DataGridViewCellValueEventArgs(j, index);
                    OnCellValueNeeded(e);
                    if (e.Value != null) OnCellValuePushed(e);
                }
            }
            return index;
        }

        /// <summary>
        /// Skips GridView's UserAddingRow check on the new row and raises CellBeginEdit directly.
        /// </summary>
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            RaiseCellBeginEditEvent(e);
        }
    }
}
