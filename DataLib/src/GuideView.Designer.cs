namespace DataLib
{
    using System.ComponentModel;

    public partial class GuideView
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void
        InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GuideView));
            GridViewStiffnessColumn colStif = new GridViewStiffnessColumn(true);
            GridViewReal32Column colMu = new GridViewReal32Column();
            GridViewComboBoxColumn colType = new GridViewComboBoxColumn();
            GridViewElementColumn colElement = new GridViewElementColumn();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // colNode
            // 
            colNode.FillWeight = 20.2F;
            // 
            // colStif
            // 
            resources.ApplyResources(colStif, "colStif");
            colStif.Name = "colStif";
            colStif.FillWeight = 18.393F;
            // 
            // colMu
            // 
            resources.ApplyResources(colMu, "colMu");
            colMu.Name = "colMu";
            colMu.FillWeight = 13.21F;
            // 
            // colType
            // 
            resources.ApplyResources(colType, "colType");
            colType.Items.AddRange(new object[] { "+/-", "-" });
            colType.Name = "colType";
            colType.FillWeight = 12.69F;
            // 
            // colElement
            // 
            resources.ApplyResources(colElement, "colElement");
            colElement.Name = "colElement";
            colElement.FillWeight = 30.83F;
            // 
            // colGroup
            // 
            colGroup.FillWeight = 23.84F;
            // 
            // colTable
            // 
            colTable.FillWeight = 28.76F;
            // 
            // colName
            // 
            colName.FillWeight = 16.06F;
            // 
            // colDesign
            // 
            colDesign.FillWeight = 31.09F;
            // 
            // colComment
            // 
            colComment.FillWeight = 73.83F;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            ColumnsInserter.InsertRange(Columns, 1, colStif, colMu, colType, colElement);
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
