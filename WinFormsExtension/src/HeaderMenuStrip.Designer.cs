using System.Windows.Forms;

namespace WinFormsExtension
{
	partial class HeaderMenuStrip
	{
		private System.ComponentModel.IContainer components;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeaderMenuStrip));
			this._itemClearFilter = new System.Windows.Forms.ToolStripMenuItem();
			this._itemFilter = new System.Windows.Forms.ToolStripMenuItem();
			this._toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this._checkedListBox = new System.Windows.Forms.CheckedListBox();
			this._okCancelControl = new WinFormsExtension.OkCancelControl();
			ToolStripMenuItem itemSortAz = new System.Windows.Forms.ToolStripMenuItem();
			ToolStripMenuItem itemSortZa = new System.Windows.Forms.ToolStripMenuItem();
			ToolStripSeparator toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			ToolStripSeparator toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.SuspendLayout();
			// 
			// itemSortAz
			// 
			resources.ApplyResources(itemSortAz, "itemSortAz");
			itemSortAz.CheckOnClick = true;
			itemSortAz.Name = "itemSortAz";
			// 
			// itemSortZa
			// 
			resources.ApplyResources(itemSortZa, "itemSortZa");
			itemSortZa.Name = "itemSortZa";
			// 
			// toolStripSeparator1
			// 
			resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
			toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// toolStripSeparator2
			// 
			resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
			toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// _itemClearFilter
			// 
			resources.ApplyResources(this._itemClearFilter, "_itemClearFilter");
			this._itemClearFilter.Name = "_itemClearFilter";
			// 
			// _itemFilter
			// 
			resources.ApplyResources(this._itemFilter, "_itemFilter");
			this._itemFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._toolStripMenuItem1});
			this._itemFilter.Name = "_itemFilter";
			// 
			// _toolStripMenuItem1
			// 
			resources.ApplyResources(this._toolStripMenuItem1, "_toolStripMenuItem1");
			this._toolStripMenuItem1.Name = "_toolStripMenuItem1";
			// 
			// _checkedListBox
			// 
			resources.ApplyResources(this._checkedListBox, "_checkedListBox");
			this._checkedListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._checkedListBox.CheckOnClick = true;
			this._checkedListBox.FormattingEnabled = true;
			this._checkedListBox.Items.AddRange(new object[] {
            resources.GetString("_checkedListBox.Items")});
			this._checkedListBox.Name = "_checkedListBox";
			// 
			// _okCancelControl
			// 
			resources.ApplyResources(this._okCancelControl, "_okCancelControl");
			this._okCancelControl.BackColor = System.Drawing.SystemColors.Window;
			this._okCancelControl.Name = "_okCancelControl";
			this._okCancelControl.OkClick += new System.EventHandler(this.ButtonOkClick);
			this._okCancelControl.CancelClick += new System.EventHandler(this.ButtonCancelClick);
			// 
			// HeaderMenuStrip
			// 
			resources.ApplyResources(this, "$this");
			this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            itemSortAz,
            itemSortZa,
            toolStripSeparator1,
            this._itemClearFilter,
            this._itemFilter,
            toolStripSeparator2});
			this.ResumeLayout(false);

		}

		#endregion

		private ToolStripMenuItem _itemFilter;
		private System.Windows.Forms.CheckedListBox _checkedListBox;
		private OkCancelControl _okCancelControl;
		private ToolStripMenuItem _itemClearFilter;
		private ToolStripMenuItem _toolStripMenuItem1;
	}
}
