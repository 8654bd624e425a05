/*
 * Validates a grid of named operating modes, each with a positive EM value and an interpolation
 * choice. A cell edit is rejected if it is empty, repeats an existing name, or holds an EM value
 * that does not parse or is not above zero; the message is then shown and the row is marked.
 * SelectedFatigues reads the int ids stored in the selected rows' Tags.
 */
using System.Linq;
using System.Windows.Forms;

namespace DataLib
{
    public partial class FatigueView : GridView
    {
        /// <summary>
        /// These follow the designer's column order; the validation cases below use them.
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
            // Nothing is checked while ProcessEvents is false or on the new-row placeholder.
            if (!ProcessEvents || e.RowIndex == this.NewRowIndex) return;

            string message = null;
            string text = (e.FormattedValue as string)?.Trim();
            string messageArgument = null;

            // A missing or non-string value counts as empty. messageArgument fills placeholder {0}
            // and the header fills {1}.
            if (string.IsNullOrEmpty(text))
            {
                message = DataLib.Properties.Resources.MessageFieldIsRequired;

                messageArgument = this.Columns[e.ColumnIndex].HeaderText;
            }
            else
                switch (e.ColumnIndex)
                {
                    case ColIndexName:
                        if (IsLabelExists(text, ColIndexName, e.RowIndex))
                        {
                            message = DataLib.Properties.Resources.MsgOperatingModeAlreadyExists;
                            messageArgument = text;
                        }
                        break;
                    case ColIndexEM:
                        float value;

                        try
                        {
                            // This is a direct unboxing cast, so the parsed value must come back
                            // as a float. A failure cancels and shows a box but sets no row error
                            // text.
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
                            messageArgument = "0";
                        }
                        break;
                }

            // The interpolation column has no case, so any non-empty choice passes. For example,
            // an empty EM cell fills both placeholders with the column header.
            if (e.Cancel = !string.IsNullOrEmpty(message))
            {
                string errorMessage = string.Format(message, messageArgument, this.Columns[e.ColumnIndex].HeaderText);

                WinFormsExtension.MessageBox.Show(errorMessage, null);
                this.Rows[e.RowIndex].ErrorText = errorMessage;
            }
            else
                base.OnCellValidating(e);
        }

        /// <summary>
        /// Every selected row other than the new row must carry a boxed int in Tag, or
        /// Cast&lt;int&gt; throws while the array is built.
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
