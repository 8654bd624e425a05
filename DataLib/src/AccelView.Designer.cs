using System.Collections.Generic;
using System.Windows.Forms;

namespace DataLib
{
    partial class AccelView
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccelView));
            GridViewNameColumn gridViewNameColumn = new GridViewNameColumn();
            GridViewReal32Column gridViewRealColumn1 = new GridViewReal32Column();
            GridViewReal32Column gridViewRealColumn2 = new GridViewReal32Column();
            GridViewReal32Column gridViewRealColumn3 = new GridViewReal32Column();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // columnName
            // 
            resources.ApplyResources(gridViewNameColumn, "columnName");
            gridViewNameColumn.CellTemplate = new GridViewNameCell();
            gridViewNameColumn.MaxInputLength = 16;
            gridViewNameColumn.Name = "columnName";
            gridViewNameColumn.FillWeight = 15.61f;
            // 
            // columnMult1
            // 
            gridViewRealColumn1.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            resources.ApplyResources(gridViewRealColumn1, "columnMult1");
            gridViewRealColumn1.Name = "columnMult1";
            gridViewRealColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            gridViewRealColumn1.FillWeight = 28.13f;
            // 
            // columnMult2
            // 
            gridViewRealColumn2.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            resources.ApplyResources(gridViewRealColumn2, "columnMult2");
            gridViewRealColumn2.Name = "columnMult2";
            gridViewRealColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            gridViewRealColumn2.FillWeight = 28.13f;
            // 
            // columnMult3
            // 
            gridViewRealColumn3.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            resources.ApplyResources(gridViewRealColumn3, "columnMult3");
            gridViewRealColumn3.Name = "columnMult3";
            gridViewRealColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            gridViewRealColumn3.FillWeight = 28.13f;
            // 
            // This
            // 
            this.Columns.AddRange(new DataGridViewColumn[] { gridViewNameColumn, gridViewRealColumn1, gridViewRealColumn2, gridViewRealColumn3 });
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
