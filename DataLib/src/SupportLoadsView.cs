/*
 * Grid with one column of support table names drawn from the database's TableSupports, where each
 * row's combo lists only the tables that no other row already uses.
 */
using System.Windows.Forms;
using WinFormsExtension;

namespace DataLib
{
    public class SupportLoadsView : SupportLoadsViewBase
    {
        public SupportLoadsView()
        {
            InitializeComponent();
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            //if editing of a cell is not allowed, cancel that event
            e.Cancel = this.SupportLoadsViewControl.TablesCount < this.RowCount;
            if (!e.Cancel) base.OnCellBeginEdit(e);
        }

        protected override void OnInitializeEditingControl(InitializeEditingControlEventArgs e)
        {
            DataGridViewComboBoxEditingControl combo = this.EditingControl as DataGridViewComboBoxEditingControl;
            BindingSource bindingSource = combo.DataSource as BindingSource;

            // The binding source is created and attached on the first edit and reused afterwards,
            // with only its filter changing.
            if (bindingSource == null)
            {
                DP5Database db = this.SupportLoadsViewControl.Dp5Database;
                bindingSource = new BindingSource() { DataSource = db.TableSupports };
                combo.DataSource = bindingSource;
                combo.DisplayMember = DP5Database.ColumnNameTableName;
                combo.ValueMember = DP5Database.ColumnNameTableName;
            }

            string filter = string.Empty;
            // Visits rows RowCount-2 down to 0 and skips the last row, so with RowCount 3 it
            // checks rows 1 and 0.
            for (int index = this.RowCount - 1; index-- != 0;)
            {
                if (index == e.RowIndex) continue;
                if (!string.IsNullOrEmpty(filter)) filter += " AND ";
                // Quotes are doubled for the filter syntax, so other rows holding A and B's give
                // [name]<>'A' AND [name]<>'B''s', with the table-name column as name.
                filter += "[" + DP5Database.ColumnNameTableName + "]<>'" + (Rows[index].Field<string>(0) ?? string.Empty).Replace("'", "''") + "'";
            }
            bindingSource.Filter = filter;
            e.Handled = true;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportLoadsView));
            GridViewComboBoxTextColumn colTable = new GridViewComboBoxTextColumn();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // colTable
            // 
            resources.ApplyResources(colTable, "colTable");
            colTable.Name = "colTable";
            // 
            // SupportLoadsView
            // 
            resources.ApplyResources(this, "$this");
            this.Columns.Add(colTable);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
    }
}
