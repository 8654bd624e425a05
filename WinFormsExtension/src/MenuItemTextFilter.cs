/*
 * Menu item whose drop-down holds eight text comparison choices, each followed by its negation,
 * with their texts applied from the class's resources. Their order fixes the drop-down indices 0
 * to 7, so adding or reordering items shifts the index any click handler receives; no filtering is
 * done here.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace WinFormsExtension
{
	public class MenuItemTextFilter : ToolStripMenuItem
	{
		public MenuItemTextFilter()
		{
			this.InitializeComponent();
		}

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

		private System.Windows.Forms.ToolStripMenuItem itemEquals;
		private System.Windows.Forms.ToolStripMenuItem itemNotEquals;
		private System.Windows.Forms.ToolStripMenuItem itemBeginsWith;
		private System.Windows.Forms.ToolStripMenuItem itemNotBeginsWith;
		private System.Windows.Forms.ToolStripMenuItem itemContains;
		private System.Windows.Forms.ToolStripMenuItem itemNotContains;
		private System.Windows.Forms.ToolStripMenuItem itemEndsWith;
		private System.Windows.Forms.ToolStripMenuItem itemNotEndsWith;

		/// <summary>
		/// The resources for the item itself are applied last, after its drop-down items have been
		/// added.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(MenuItemTextFilter));
			this.itemEquals = new System.Windows.Forms.ToolStripMenuItem();
			this.itemNotEquals = new System.Windows.Forms.ToolStripMenuItem();
			this.itemBeginsWith = new System.Windows.Forms.ToolStripMenuItem();
			this.itemNotBeginsWith = new System.Windows.Forms.ToolStripMenuItem();
			this.itemContains = new System.Windows.Forms.ToolStripMenuItem();
			this.itemNotContains = new System.Windows.Forms.ToolStripMenuItem();
			this.itemEndsWith = new System.Windows.Forms.ToolStripMenuItem();
			this.itemNotEndsWith = new System.Windows.Forms.ToolStripMenuItem();
			// 
			// itemEquals
			// 
			this.itemEquals.Name = "itemEquals";
			resources.ApplyResources(this.itemEquals, "itemEquals");
			// 
			// itemNotEquals
			// 
			this.itemNotEquals.Name = "itemNotEquals";
			resources.ApplyResources(this.itemNotEquals, "itemNotEquals");
			// 
			// itemBeginsWith
			// 
			this.itemBeginsWith.Name = "itemBeginsWith";
			resources.ApplyResources(this.itemBeginsWith, "itemBeginsWith");
			// 
			// itemNotBeginsWith
			// 
			this.itemNotBeginsWith.Name = "itemNotBeginsWith";
			resources.ApplyResources(this.itemNotBeginsWith, "itemNotBeginsWith");
			// 
			// itemContains
			// 
			this.itemContains.Name = "itemContains";
			resources.ApplyResources(this.itemContains, "itemContains");
			// 
			// itemNotContains
			// 
			this.itemNotContains.Name = "itemNotContains";
			resources.ApplyResources(this.itemNotContains, "itemNotContains");
			// 
			// itemEndsWith
			// 
			this.itemEndsWith.Name = "itemEndsWith";
			resources.ApplyResources(this.itemEndsWith, "itemEndsWith");
			// 
			// itemNotEndsWith
			// 
			this.itemNotEndsWith.Name = "itemNotEndsWith";
			resources.ApplyResources(this.itemNotEndsWith, "itemNotEndsWith");
			// 
			// MenuItemTextFilter
			// 
			this.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemEquals,
            this.itemNotEquals,
            this.itemBeginsWith,
            this.itemNotBeginsWith,
            this.itemContains,
            this.itemNotContains,
            this.itemEndsWith,
            this.itemNotEndsWith});
			resources.ApplyResources(this, "$this");

		}

		#endregion
	}
}
