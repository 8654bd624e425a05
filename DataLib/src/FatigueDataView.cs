/*
 * Edits a two-column table of counts and amplitudes, keeping every value above zero, the first
 * column non-decreasing and the second non-increasing down the rows. Cell validation checks an
 * edited value against the rows above and below. Row validation reruns it on both cells, so a row
 * is accepted only when both fit. In paste mode, errors are written back into the cell value
 * instead of being shown in a box.
 */
using System.Windows.Forms;
using WinFormsExtension;

namespace DataLib
{
    public partial class FatigueDataView : SlaveView
    {
        public FatigueDataView()
        {
            this.InitializeComponent();
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            // Values are not requested from the base view for the new-row placeholder, only for
            // real rows.
            if (e.RowIndex != this.NewRowIndex)
                base.OnCellValueNeeded(e);
        }

        public override void Paste() => PasteTable();

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex == this.NewRowIndex) return;

            float value;
            string message = null;

            try
            {
                // Any parse or conversion failure lands in the catch, where the edit is cancelled
                // and the exception text is reported.
                value = System.Convert.ToSingle(this[e.ColumnIndex, e.RowIndex].ParseFormattedValue(e.FormattedValue, this.DefaultCellStyle, null, null));
            }
            catch (System.Exception exc)
            {
                e.Cancel = true;
                if (PasteMode)
                    e.SetFormattedValue(exc.Message);
                else
                    WinFormsExtension.MessageBox.Show(exc.Message, null);
                return;
            }

            e.Cancel = value <= 0;

            if (e.Cancel)
                message = string.Format(DataLib.Properties.Resources.MsgValueMustBeGreaterThan, "0", this.Columns[e.ColumnIndex].HeaderText);
            else if (0 < e.RowIndex)
            {
                float other = System.Convert.ToSingle(this.Rows[e.RowIndex - 1].Cells[e.ColumnIndex].Value);

                // Each assignment to Cancel replaces the previous one, so Cancel ends true only
                // when the rule for this column fails. For example, with 1000 in the row above,
                // typing 500 in the first column is rejected, while in the second column a value
                // above the one above is rejected.
                if (e.Cancel = e.ColumnIndex == 0 && value < other)
                    message = string.Format(DataLib.Properties.Resources.MsgValuesShouldIncrease, this.Columns[e.ColumnIndex].HeaderText);
                else if ((e.Cancel = 0 < e.ColumnIndex && other < value))
                    message = string.Format(DataLib.Properties.Resources.MsgValuesShouldDecrease, this.Columns[e.ColumnIndex].HeaderText);
            }

            // The row below is compared only if the row above passed and the edited row is not the
            // last data row.
            if (!e.Cancel && e.RowIndex < this.NewRowIndex - 1)
            {
                float other = System.Convert.ToSingle(this.Rows[e.RowIndex + 1].Cells[e.ColumnIndex].Value);

                if (e.Cancel = e.ColumnIndex == 0 && other < value)
                    message = string.Format(DataLib.Properties.Resources.MsgValuesShouldIncrease, this.Columns[e.ColumnIndex].HeaderText);
                else if ((e.Cancel = 0 < e.ColumnIndex && value < other))
                    message = string.Format(DataLib.Properties.Resources.MsgValuesShouldDecrease, this.Columns[e.ColumnIndex].HeaderText);
            }

            if (e.Cancel)
            {
                // In paste mode the message replaces the pasted value, and neither a box nor row
                // error text is produced.
                if (PasteMode)
                {
                    e.SetFormattedValue(message);
                    return;
                }

                WinFormsExtension.MessageBox.Show(message, null);
                this.Rows[e.RowIndex].ErrorText = message;
            }
        }

        protected override void OnRowValidating(DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex == this.NewRowIndex) return;

            DataGridViewCellValidatingEventArgs args = DataGridViewEventArgsExtension.CreateCellValidatingEventArgs(0, e.RowIndex, null);

            // One reused args object validates both cells with their current formatted values. The
            // first failure moves the event's column to that cell and cancels; if both pass, the
            // row error text is cleared.
            for (int i = 0; i < 2; ++i)
            {
                args.SetColumnIndex(i);
                args.SetFormattedValue(this[i, e.RowIndex].FormattedValue);
                this.OnCellValidating(args);

                if (!args.Cancel) continue;

                e.SetColumnIndex(i);
                e.Cancel = true;
                return;
            }
            this.Rows[e.RowIndex].ErrorText = null;
        }

        protected override void OnUserDeletingRow(DataGridViewRowCancelEventArgs e)
        {
            // Deletion is cancelled unless RowCount exceeds two.
            if (2 < this.RowCount)
                base.OnUserDeletingRow(e);
            else
                e.Cancel = true;
        }
    }
}
