namespace DataLib
{
    using System.ComponentModel;

    using WinFormsExtension;

    public partial class LoadGroupViewAdv
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoadGroupViewAdv));
            DataGridViewTextBoxColumn colLabel = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn colDt1 = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn colDt2 = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn colDt3 = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn colTstr = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn colStress = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // colLabel
            // 
            resources.ApplyResources(colLabel, "colLabel");
            colLabel.Name = "colLabel";
            colLabel.ReadOnly = true;
            // 
            // colDt1
            // 
            resources.ApplyResources(colDt1, "colDt1");
            colDt1.Name = "colDt1";
            colDt1.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            // 
            // colDt2
            // 
            resources.ApplyResources(colDt2, "colDt2");
            colDt2.Name = "colDt2";
            colDt2.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            // 
            // colDt3
            // 
            resources.ApplyResources(colDt3, "colDt3");
            colDt3.Name = "colDt3";
            colDt3.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            // 
            // colTstr
            // 
            resources.ApplyResources(colTstr, "colTstr");
            colTstr.Name = "colTstr";
            colTstr.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            // 
            // colStress
            // 
            resources.ApplyResources(colStress, "colStress");
            colStress.Name = "colStress";
            colStress.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { colLabel, colDt1, colDt2, colDt3, colTstr, colStress });
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
