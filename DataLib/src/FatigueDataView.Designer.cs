namespace DataLib
{
    partial class FatigueDataView
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FatigueDataView));
            GridViewInt32Column colNc = new GridViewInt32Column();
            GridViewReal32Column colSa = new GridViewReal32Column();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // colNc
            // 
            resources.ApplyResources(colNc, "colNc");
            colNc.Name = "colNc";
            // 
            // colSa
            // 
            resources.ApplyResources(colSa, "colSa");
            colSa.Name = "colSa";
            // 
            // FatigueDataView
            // 
            this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            colNc,
            colSa});
            this.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
