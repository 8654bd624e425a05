using System.Windows.Forms;
using WinFormsExtension;

namespace DataLib
{
    partial class VelriZaToLicadView
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VelriZaToLicadView));
            GridViewComboBoxTextColumn colType = new GridViewComboBoxTextColumn();
            GridViewComboBoxTextColumn colLoad1 = new GridViewComboBoxTextColumn();
            GridViewComboBoxTextColumn colLoad2 = new GridViewComboBoxTextColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn colSF = new WinFormsExtension.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn colNote = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // colType
            // 
            colType.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            colType.FillWeight = 12.87554F;
            resources.ApplyResources(colType, "colType");
            colType.Name = "colType";
            // 
            // colLoad1
            // 
            colLoad1.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            colLoad1.FillWeight = 18.30901F;
            resources.ApplyResources(colLoad1, "colLoad1");
            colLoad1.Name = "colLoad1";
            colLoad1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLoad2
            // 
            colLoad2.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            colLoad2.FillWeight = 18.30901F;
            resources.ApplyResources(colLoad2, "colLoad2");
            colLoad2.Name = "colLoad2";
            colLoad2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSF
            // 
            colSF.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            colSF.DefaultCellStyle.Format = "N2";
            colSF.FillWeight = 10.15451F;
            colSF.DefaultCellStyle.NullValue = null;
            resources.ApplyResources(colSF, "colSF");
            colSF.Name = "colSF";
            colSF.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNote
            // 
            colNote.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            colNote.FillWeight = 40.35193F;
            resources.ApplyResources(colNote, "colNote");
            colNote.Name = "colNote";
            colNote.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // VelriZaToLicadView
            // 
            this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            colType, colLoad1, colLoad2, colSF, colNote});
            this.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.RowTemplate.DefaultHeaderCellType = typeof(DataGridViewRowHeaderCell);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
