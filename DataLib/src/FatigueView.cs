using System.Linq;
using System.Windows.Forms;

namespace DataLib
{
    public partial class FatigueView : GridView
    {
        /// <summary>
        /// These follow the designer's column order; cases 0 and 1 below rely on the same indices.
        /// </summary>
        public const int ColIndexName = 0;
        public const int ColIndexEM = 1;
        public const int ColIndexInter = 2;

        public FatigueView()
        {
            this.InitializeComponent();
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            // With ProcessEvents off, nothing is checked and the base handler is skipped too.
            if (!ProcessEvents || e.RowIndex == this.NewRowIndex) return;

            string message = null;
            string s = (e.FormattedValue as string)?.Trim();
            string s2 = null;

            // A missing or non-string value counts as empty. s2 fills placeholder {0} and the
            // header fills {1}.
            if (string.IsNullOrEmpty(s))
            {
                message = DataLib.Properties.Resources.MessageFieldIsRequired;

                s2 = this.Columns[e.ColumnIndex].HeaderText;
            }
            else
                switch (e.ColumnIndex)
                {
                    case 0:
                        if (IsLabelExists(s, ColIndexName, e.RowIndex))
                        {
                            message = DataLib.Properties.Resources.MsgOperatingModeAlreadyExists;
                            s2 = s;
                        }
                        break;
                    // A parse failure shows its own dialog and leaves ErrorText unset. The
                    // interpolation column is only checked for being non-empty.
                    case 1:
                        float value;

                        try
                        {
                            value = (float)this[e.ColumnIndex, e.RowIndex].ParseFormattedValue(e.FormattedValue, this.DefaultCellStyle, null, null);
                        }
                        catch (System.Exception exc)
                        {
                            e.Cancel = true;
                            WinFormsExtension.MessageBox.Show(exc.Message, null);
                            return;
                        }

                        if (value <= 0)
                        {
                            message = DataLib.Properties.Resources.MsgValueMustBeGreaterThan;
                            s2 = "0";
                        }
                        break;
                }

            // The base handler runs only when every check here passes.
            if (e.Cancel = !string.IsNullOrEmpty(message))
            {
                string errorMessage = string.Format(message, s2, this.Columns[e.ColumnIndex].HeaderText);

                WinFormsExtension.MessageBox.Show(errorMessage, null);
                this.Rows[e.RowIndex].ErrorText = errorMessage;
            }
            else
                base.OnCellValidating(e);
        }

        /// <summary>
        /// Throws if a selected row's Tag is not a boxed int.
        /// </summary>
        public int[] SelectedFatigues
            => this.SelectedRows
                  .Cast<DataGridViewRow>()
                  .Where(r => !r.IsNewRow)
                  .Select(r => r.Tag)
                  .Cast<int>()
                  .ToArray();
    }
}
