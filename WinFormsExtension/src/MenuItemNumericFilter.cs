/*
 * Menu item whose drop-down holds five numeric comparison choices, with their texts applied from
 * the class's resources; it does no filtering itself. The order equals, not equals, less than,
 * greater than, between fixes the drop-down indices 0 to 4 that a click handler receives.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace WinFormsExtension
{
	public class MenuItemNumericFilter : ToolStripMenuItem
	{
		public MenuItemNumericFilter()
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
		private System.Windows.Forms.ToolStripMenuItem itemLessThan;
		private System.Windows.Forms.ToolStripMenuItem itemGreaterThan;
		private System.Windows.Forms.ToolStripMenuItem itemBetween;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuItemNumericFilter));
			this.itemEquals = new System.Windows.Forms.ToolStripMenuItem();
			this.itemNotEquals = new System.Windows.Forms.ToolStripMenuItem();
			this.itemLessThan = new System.Windows.Forms.ToolStripMenuItem();
			this.itemGreaterThan = new System.Windows.Forms.ToolStripMenuItem();
			this.itemBetween = new System.Windows.Forms.ToolStripMenuItem();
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
			// itemLessThan
			// 
			this.itemLessThan.Name = "itemLessThan";
			resources.ApplyResources(this.itemLessThan, "itemLessThan");
			// 
			// itemGreaterThan
			// 
			this.itemGreaterThan.Name = "itemGreaterThan";
			resources.ApplyResources(this.itemGreaterThan, "itemGreaterThan");
			// 
			// itemBetween
			// 
			this.itemBetween.Name = "itemBetween";
			resources.ApplyResources(this.itemBetween, "itemBetween");
			// 
			// MenuItemNumericFilter
			// 
			this.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemEquals,
            this.itemNotEquals,
            this.itemLessThan,
            this.itemGreaterThan,
            this.itemBetween});
			resources.ApplyResources(this, "$this");

		}

		#endregion
	}
}
