namespace DataLib
{
   partial class CreepView
   {
      #region Component Designer generated code

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreepView));
         GridViewNameColumn colName = new GridViewNameColumn();
         GridViewReal32Column colT0 = new GridViewReal32Column();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         // 
         // colName
         // 
         resources.ApplyResources(colName, "colName");
         colName.Name = "colName";
         colName.FillWeight = 70F;
         // 
         // colT0
         // 
         resources.ApplyResources(colT0, "colT0");
         colT0.Name = "colT0";
         colT0.FillWeight = 30F;
         // 
         // CreepView
         // 
         resources.ApplyResources(this, "$this");
         this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            colName,
            colT0});
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion
   }
}
