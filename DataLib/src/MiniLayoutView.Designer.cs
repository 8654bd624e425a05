namespace DataLib
{
    using System.ComponentModel;

    public partial class MiniLayoutView
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void
        InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MiniLayoutView));
            _colSize = new GridViewReal64Column();
            _colX = new GridViewReal64Column();
            _colY = new GridViewReal64Column();
            _colZ = new GridViewReal64Column();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // _colSize
            // 
            _colSize.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            _colSize.CellTemplate = new MiniLayoutViewCell();
            resources.ApplyResources(_colSize, "_colSize");
            _colSize.Name = "_colSize";
            // 
            // _colX
            // 
            _colX.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            _colX.ValueType = typeof(double);
            _colX.CellTemplate = new MiniLayoutViewCell();
            _colX.DefaultValue = 0.0D;
            resources.ApplyResources(_colX, "_colX");
            _colX.Name = "_colX";
            // 
            // _colY
            // 
            _colY.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            _colY.ValueType = typeof(double);
            _colY.CellTemplate = new MiniLayoutViewCell();
            _colY.DefaultValue = 0.0D;
            resources.ApplyResources(_colY, "_colY");
            _colY.Name = "_colY";
            // 
            // _colZ
            // 
            _colZ.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            _colZ.ValueType = typeof(double);
            _colZ.CellTemplate = new MiniLayoutViewCell();
            _colZ.DefaultValue = 0.0D;
            resources.ApplyResources(_colZ, "_colZ");
            _colZ.Name = "_colZ";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeColumns = false;
            AllowUserToResizeRows = false;
            BackgroundColor = System.Drawing.SystemColors.Control;
            BorderStyle = System.Windows.Forms.BorderStyle.None;
            VirtualMode = false;
            ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { _colSize, _colX, _colY, _colZ });
            RowHeadersVisible = false;
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }
    }
}
