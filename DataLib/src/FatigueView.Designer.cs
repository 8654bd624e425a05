namespace DataLib
{
    partial class FatigueView
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FatigueView));
            GridViewNameColumn colName = new GridViewNameColumn();
            GridViewReal32Column colEM = new GridViewReal32Column();
            GridViewComboBoxColumn colInter = new GridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // colName
            // 
            resources.ApplyResources(colName, "colName");
            colName.Name = "colName";
            colName.MaxInputLength = 16;
            // 
            // colEM
            // 
            resources.ApplyResources(colEM, "colEM");
            colEM.Name = "colEM";
            // 
            // colInter
            // 
            resources.ApplyResources(colInter, "colInter");
            colInter.Items.AddRange(new object[] {
            "Lin-Lin",
            "Lin-Log",
            "Log-Lin",
            "Log-Log"});
            colInter.Name = "colInter";
            // 
            // FatigueView
            // 
            resources.ApplyResources(this, "$this");
            this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            colName,
            colEM,
            colInter});
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
