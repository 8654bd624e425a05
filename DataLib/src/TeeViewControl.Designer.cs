namespace DataLib
{
   partial class TeeViewControl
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeeViewControl));
         this._referencedTeeView = new ReferencedTeeView();
         this._teeView = new TeeView();
         this.tabControl = new System.Windows.Forms.TabControl();
         System.Windows.Forms.TabPage tabPageStdTees = new System.Windows.Forms.TabPage();
         System.Windows.Forms.TabPage tabPageTees = new System.Windows.Forms.TabPage();
         this.tabControl.SuspendLayout();
         tabPageStdTees.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._referencedTeeView)).BeginInit();
         tabPageTees.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._teeView)).BeginInit();
         this.SuspendLayout();
         // 
         // tabControl
         // 
         resources.ApplyResources(this.tabControl, "tabControl");
         this.tabControl.Controls.Add(tabPageStdTees);
         this.tabControl.Controls.Add(tabPageTees);
         this.tabControl.Name = "tabControl";
         this.tabControl.SelectedIndex = 0;
         this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.OnTabControlSelected);
         // 
         // tabPageStdTees
         // 
         tabPageStdTees.Controls.Add(this._referencedTeeView);
         resources.ApplyResources(tabPageStdTees, "tabPageStdTees");
         tabPageStdTees.Name = "tabPageStdTees";
         tabPageStdTees.UseVisualStyleBackColor = true;
         // 
         // _referencedTeeView
         // 
         resources.ApplyResources(this._referencedTeeView, "_referencedTeeView");
         this._referencedTeeView.Name = "_referencedTeeView";
         // 
         // tabPageTees
         // 
         tabPageTees.Controls.Add(this._teeView);
         resources.ApplyResources(tabPageTees, "tabPageTees");
         tabPageTees.Name = "tabPageTees";
         tabPageTees.UseVisualStyleBackColor = true;
         // 
         // _teeView
         // 
         this._teeView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         resources.ApplyResources(this._teeView, "_teeView");
         this._teeView.Name = "_teeView";
         // 
         // TeeViewControl
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.tabControl);
         this.Name = "TeeViewControl";
         this.tabControl.ResumeLayout(false);
         tabPageStdTees.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this._referencedTeeView)).EndInit();
         tabPageTees.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this._teeView)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion

      private ReferencedTeeView _referencedTeeView;
      private TeeView _teeView;
      private System.Windows.Forms.TabControl tabControl;
   }
}
