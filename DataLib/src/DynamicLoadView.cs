/*
 * Shows dynamic loads in a FillOnInsertGridView, labelling row headers LD1, LD2 and so on, and
 * keeps every cell but Type locked until that row's Type is chosen. The last column rejects double
 * quotes, whether typed or pasted.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WinFormsExtension;

namespace DataLib
{
    internal partial class DynamicLoadView : FillOnInsertGridView
    {
        #region Ctors

        public DynamicLoadView()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        internal override void OnRowHeaderCellValueNeeded(
            DataGridViewRowHeaderCell sender,
            DataGridViewCellValueEventArgs e)
        {
            // Row index 0 shows as LD1, and row index 4 as LD5.
            e.Value = string.Format("LD{0}", e.RowIndex + 1);
        }

        protected override void OnCellClick(
            DataGridViewCellEventArgs e)
        {
            // Clicks outside the ModComb column, or on its header at row -1, return before base,
            // so no CellClick is raised for them.
            if (e.ColumnIndex != (int)DynamicLoadViewColumns.ModComb ||
                e.RowIndex < 0)
                return;

            // The button click reaches base only once Type has a value.
            if (Rows[e.RowIndex].Cells[(int)DynamicLoadViewColumns.Type].Value != null)
                base.OnCellClick(e);
            else
                WinFormsExtension.MessageBox.Show(DataLib.Properties.Resources.LoadTypeIsNotDefined);
        }

        protected override void OnEditingControlShowing(
            DataGridViewEditingControlShowingEventArgs e)
        {
            if (CurrentCellAddress.X == (ColumnCount - 1))
            {
                WinFormsExtension.DataGridViewTextBoxEditingControl textBox =
                    (WinFormsExtension.DataGridViewTextBoxEditingControl)e.Control;

                // Editing controls are reused, so removing each handler first keeps it attached
                // only once.
                textBox.KeyPress -= OnEditingControlKeyPress;
                textBox.KeyPress += OnEditingControlKeyPress;

                textBox.TextPasting -= OnEditingControlTextPasting;
                textBox.TextPasting += OnEditingControlTextPasting;
            }

            base.OnEditingControlShowing(e);
        }

        static void OnEditingControlTextPasting(
            object sender,
            TextPasteEventArgs e)
        {
            // A paste that holds any double quote is dropped whole.
            e.Handled = e.Text.Any<Char>(c => c == '"');
        }

        static void OnEditingControlKeyPress(
            object sender,
            KeyPressEventArgs e)
        {
            e.Handled = e.KeyChar == '"';
        }

        protected override void OnCellBeginEdit(
            DataGridViewCellCancelEventArgs e)
        {
            // Type itself is always editable, while other cells wait until Type is set.
            if (e.ColumnIndex == (int)DynamicLoadViewColumns.Type ||
                Rows[e.RowIndex].Cells[(int)DynamicLoadViewColumns.Type].Value != null)
                base.OnCellBeginEdit(e);
            else
            {
                WinFormsExtension.MessageBox.Show(DataLib.Properties.Resources.LoadTypeIsNotDefined);
                e.Cancel = true;
            }
        }
        #endregion

        
    }
}
