/*
 * Grid of mode and load pairs: column 0 picks a mode label from the database for the current
 * table, and column 1 takes a load in a drop-down combo. New rows are edited from column 0, and a
 * load that is empty, or not in the combo list, is refused with a message.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DataLib.Properties;
using WinFormsExtension;
using Win32Native;

namespace DataLib
{
    public class SupportLoadModesView : SupportLoadsViewBase
    {
        public SupportLoadModesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Column 0 gets the mode labels of the current table, and every later column falls back to
        /// the base setup.
        /// </summary>
        protected override void OnInitializeEditingControl(InitializeEditingControlEventArgs e)
        {
            if (0 < e.ColumnIndex)
            {
                base.OnInitializeEditingControl(e);
                return;
            }

            e.Items.AddRange(this.SupportLoadsViewControl.Dp5Database.GetModeLabels(this.SupportLoadsViewControl.CurrentTableName));
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            // On the new row only column 0 may start editing. Other cells are cancelled, and
            // GVM_BEGINEDIT is posted for the new row so it is handled after this event returns.
            e.Cancel = e.RowIndex == NewRowIndex && e.ColumnIndex != 0;
            if (e.Cancel) NativeMethods.PostMessage(Handle, GVM_BEGINEDIT, 0, NewRowIndex);
            else base.OnCellBeginEdit(e);
        }

        protected override void OnRowValidating(DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex == NewRowIndex) return;
            // A row other than the new row cannot be left while column 1 is null or empty, and the
            // check shows its own message.
            e.Cancel = IsLoadCellEmpty(this[1, e.RowIndex].Value as string);
        }

        private bool IsLoadCellEmpty(string value)
        {
            bool empty = string.IsNullOrEmpty(value);
            if (empty)
                WinFormsExtension.MessageBox.Show(string.Format(Resources.MessageFieldIsRequired, Columns[1].HeaderText), null);
            return empty;
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            // Only load cells of existing rows that are in edit mode are checked, and only while
            // ProcessEvents is set.
            if (e.ColumnIndex < 1 || e.RowIndex == NewRowIndex || !IsCurrentCellInEditMode) return;
            if (!ProcessEvents) return;

            string label = e.FormattedValue as string;
            e.Cancel = IsLoadCellEmpty(label);
            if (e.Cancel) return;

            DataGridViewComboBoxEditingControl combo = this.EditingControl as DataGridViewComboBoxEditingControl;
            // The typed label must match a combo entry, ignoring case.
            e.Cancel = combo.FindStringIgnoreCase(label) < 0;
            if (e.Cancel)
                WinFormsExtension.MessageBox.Show(string.Format(Resources.SomethingWithLabelDoesNotExist, Columns[1].HeaderText, label), null);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SupportLoadModesView));
            GridViewComboBoxTextColumn colMode = new GridViewComboBoxTextColumn();
            GridViewComboBoxTextColumn colLoad = new GridViewComboBoxTextColumn();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // colMode
            // 
            resources.ApplyResources(colMode, "colMode");
            colMode.Name = "colMode";
            // 
            // colLoad
            // 
            resources.ApplyResources(colLoad, "colLoad");
            colLoad.ComboBoxStyle = ComboBoxStyle.DropDown;
            colLoad.Name = "colLoad";
            // 
            // SupportLoadModesView
            // 
            resources.ApplyResources(this, "$this");
            this.Columns.AddRange(new DataGridViewColumn[] {
            colMode,
            colLoad});
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
    }
}
