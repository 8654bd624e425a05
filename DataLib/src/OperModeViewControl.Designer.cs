namespace DataLib
{
   partial class OperModeViewControl
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperModeViewControl));
         this._loadGroupViewGeneral = new LoadGroupViewGeneral(this);
         this._operModeView = new OperModeView(this);
         this._tabControl = new System.Windows.Forms.TabControl();
         this._loadGroupViewAdv = new LoadGroupViewAdv(this);
         System.Windows.Forms.TabPage tabPageGeneral = new System.Windows.Forms.TabPage();
         System.Windows.Forms.TabPage tabPageAdvanced = new System.Windows.Forms.TabPage();
         tabPageGeneral.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._loadGroupViewGeneral)).BeginInit();
         tabPageAdvanced.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
         this.splitContainer.Panel1.SuspendLayout();
         this.splitContainer.Panel2.SuspendLayout();
         this.splitContainer.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._operModeView)).BeginInit();
         this._tabControl.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._loadGroupViewAdv)).BeginInit();
         this.SuspendLayout();
         // 
         // tabPageGeneral
         // 
         tabPageGeneral.Controls.Add(this._loadGroupViewGeneral);
         resources.ApplyResources(tabPageGeneral, "tabPageGeneral");
         tabPageGeneral.Name = "tabPageGeneral";
         tabPageGeneral.UseVisualStyleBackColor = true;
         // 
         // tabPageAdvanced
         // 
         tabPageAdvanced.Controls.Add(this._loadGroupViewAdv);
         resources.ApplyResources(tabPageAdvanced, "tabPageAdvanced");
         tabPageAdvanced.Name = "tabPageAdvanced";
         tabPageAdvanced.UseVisualStyleBackColor = true;
         // 
         // splitContainer
         // 
         this.splitContainer.Panel1.Controls.Add(this._operModeView);
         this.splitContainer.Panel2.Controls.Add(this._tabControl);
         // 
         // _tabControl
         // 
         resources.ApplyResources(this._tabControl, "_tabControl");
         this._tabControl.Controls.Add(tabPageGeneral);
         this._tabControl.Controls.Add(tabPageAdvanced);
         this._tabControl.Name = "_tabControl";
         this._tabControl.SelectedIndex = 0;
         this._tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.OnTabPageSelected);
         this._tabControl.GotFocus += new System.EventHandler(this.OnTabControlGotFocus);
         // 
         // _operModeView
         // 
         resources.ApplyResources(this._operModeView, "_operModeView");
         this._operModeView.EnableRowValidating = false;
         this._operModeView.Name = "_operModeView";
         this._operModeView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
         this._operModeView.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnUserAddedRow);
         this._operModeView.CurrentRowChanged += new GridViewCtrlRowEventHandler(this.OnCurrentOperModeChanged);
         this._operModeView.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
         this._operModeView.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValuePushed);
         // 
         // _loadGroupViewGeneral
         // 
         this._loadGroupViewGeneral.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         resources.ApplyResources(this._loadGroupViewGeneral, "_loadGroupViewGeneral");
         this._loadGroupViewGeneral.EnableRowValidating = false;
         this._loadGroupViewGeneral.Name = "_loadGroupViewGeneral";
         this._loadGroupViewGeneral.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
         this._loadGroupViewGeneral.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnUserAddedRow);
         this._loadGroupViewGeneral.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
         this._loadGroupViewGeneral.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValuePushed);
         // 
         // _loadGroupViewAdv
         // 
         this._loadGroupViewAdv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         resources.ApplyResources(this._loadGroupViewAdv, "_loadGroupViewAdv");
         this._loadGroupViewAdv.EnableRowValidating = false;
         this._loadGroupViewAdv.Name = "_loadGroupViewAdv";
         this._loadGroupViewAdv.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
         this._loadGroupViewAdv.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValuePushed);
         // 
         // OperModeViewControl
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Name = "OperModeViewControl";
         tabPageGeneral.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this._loadGroupViewGeneral)).EndInit();
         tabPageAdvanced.ResumeLayout(false);
         this.splitContainer.Panel1.ResumeLayout(false);
         this.splitContainer.Panel2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
         this.splitContainer.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this._operModeView)).EndInit();
         this._tabControl.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this._loadGroupViewAdv)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.TabControl _tabControl;
      private OperModeView _operModeView;
      private LoadGroupViewGeneral _loadGroupViewGeneral;
      private LoadGroupViewAdv _loadGroupViewAdv;
   }
}
