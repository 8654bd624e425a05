using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace DataLib
{
    partial class DiagramEditForm
    {
        private System.ComponentModel.IContainer components = null;

        private GridView _dataGridView;

        private System.Windows.Forms.TextBox _textBox1;

        private System.Windows.Forms.DataGridViewTextBoxColumn _columnTemp;

        private System.Windows.Forms.DataGridViewTextBoxColumn _columnValue;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Button buttonOk = new System.Windows.Forms.Button();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagramEditForm));
            Button buttonCancel = new System.Windows.Forms.Button();
            Label label1 = new System.Windows.Forms.Label();
            DataGridViewCellStyle columnHeadersDefaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this._textBox1 = new System.Windows.Forms.TextBox();
            this._dataGridView = new GridView();
            this._columnTemp = new WinFormsExtension.DataGridViewTextBoxColumn();
            this._columnValue = new WinFormsExtension.DataGridViewTextBoxColumn();
            buttonOk.Click += OnOK;
            buttonCancel.Click += OnCancel;
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(buttonOk, "buttonOk");
            buttonOk.Name = "buttonOk";
            buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // _textBox1
            // 
            resources.ApplyResources(this._textBox1, "_textBox1");
            this._textBox1.Name = "_textBox1";
            // 
            // _dataGridView
            // 
            this._dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._dataGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            columnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            columnHeadersDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dataGridView.ColumnHeadersDefaultCellStyle = columnHeadersDefaultCellStyle;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._columnTemp,
            this._columnValue});
            resources.ApplyResources(this._dataGridView, "_dataGridView");
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.CellValidating += OnCellValidating;
            this._dataGridView.CellValueNeeded += OnCellValueNeeded;
            this._dataGridView.CellValuePushed += OnCellValuePushed;
            this._dataGridView.RowValidating += OnRowValidating;
            this._dataGridView.UserAddedRow += OnUserAddedRow;
            this._dataGridView.UserDeletingRow += OnUserDeletingRow;
            // 
            // columnTemp
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this._columnTemp.DefaultCellStyle = dataGridViewCellStyle2;
            this._columnTemp.FillWeight = 50F;
            resources.ApplyResources(this._columnTemp, "_columnTemp");
            this._columnTemp.Name = "_columnTemp";
            this._columnTemp.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnValue
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this._columnValue.DefaultCellStyle = dataGridViewCellStyle3;
            this._columnValue.FillWeight = 50F;
            resources.ApplyResources(this._columnValue, "_columnValue");
            this._columnValue.Name = "_columnValue";
            this._columnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // DiagramEditForm
            // 
            this.AcceptButton = buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = buttonCancel;
            this.Controls.Add(this._textBox1);
            this.Controls.Add(label1);
            this.Controls.Add(this._dataGridView);
            this.Controls.Add(buttonCancel);
            this.Controls.Add(buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiagramEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
