/*
 * Adds three combo-box text columns, colGroup, colTable and colName, to the grid supplied by
 * ExtraDataView, inserting them at position 1 of Columns. When a cell in the table column finishes
 * editing, the view repaints the name cell in the same row.
 */
using System;
using System.ComponentModel;
using WinFormsExtension;

namespace DataLib
{
    public class SupportView : ExtraDataView
    {
        #region Fields

        protected GridViewComboBoxTextColumn colGroup;
        protected GridViewComboBoxTextColumn colTable;
        protected GridViewComboBoxTextColumn colName;

        #endregion

        public SupportView(Boolean excludeDisallowedUserKeys = false)
            : base(excludeDisallowedUserKeys)
        {
            InitializeComponent();
        }

        #region Member properties

        /// <summary>
        /// Reads the column's live Index, so the value shows where InsertRange actually placed the
        /// column.
        /// </summary>
        public int ColumnGroupIndex
        {
            get { return colGroup.Index; }
        }

        public int ColumnTableIndex
        {
            get { return colTable.Index; }
        }

        public int ColumnNameIndex
        {
            get { return colName.Index; }
        }

        #endregion

        #region Events handling

        protected override void OnCellEndEdit(System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            base.OnCellEndEdit(e);

            // Only an edit in the table column triggers this; the name cell in the same row is
            // invalidated so it repaints with the new table value.
            if (e.ColumnIndex == ColumnTableIndex)
                InvalidateCell(ColumnNameIndex, e.RowIndex);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// colGroup and colTable use DropDownList, so only listed items can be picked, while
        /// colName uses DropDown and accepts typed text; colGroup input is limited to 16
        /// characters.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportView));
            colGroup = new WinFormsExtension.GridViewComboBoxTextColumn();
            colTable = new WinFormsExtension.GridViewComboBoxTextColumn();
            colName = new WinFormsExtension.GridViewComboBoxTextColumn();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // colGroup
            // 
            colGroup.ComboBoxStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(colGroup, "colGroup");
            colGroup.MaxInputLength = 16;
            colGroup.Name = "colGroup";
            // 
            // colTable
            // 
            colTable.ComboBoxStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(colTable, "colTable");
            colTable.Name = "colTable";
            // 
            // colName
            // 
            colName.ComboBoxStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            resources.ApplyResources(colName, "colName");
            colName.Name = "colName";
            // 
            // SupportView
            // 
            resources.ApplyResources(this, "$this");
            ColumnsInserter.InsertRange(Columns, 1, colGroup, colTable, colName);
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
