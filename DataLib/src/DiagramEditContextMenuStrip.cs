using System.Windows.Forms;

namespace DataLib
{
	/// <summary>
	/// Context menu of a diagram grid whose rows are whole diagrams: add, delete and edit, handled
	/// by the owner. Attach puts it on a grid in place of the grid's own menu.
	/// </summary>
	internal class DiagramEditContextMenuStrip : ContextMenuStrip
	{
		private ContextMenuStrip _gridMenu;

		public DiagramEditContextMenuStrip()
		{
			ItemAdd = new ToolStripMenuItem("Add...") { Name = "itemAdd" };
			ItemDelete = new ToolStripMenuItem("Delete") { Name = "itemDelete" };
			ItemEdit = new ToolStripMenuItem("Edit...") { Name = "itemEdit" };
			Items.AddRange(new ToolStripItem[] { ItemAdd, ItemDelete, ItemEdit });
		}

		public ToolStripMenuItem ItemAdd { get; }
		public ToolStripMenuItem ItemDelete { get; }
		public ToolStripMenuItem ItemEdit { get; }

		public GridView OwningGridView { get; private set; }

		public void Attach(GridView gridView)
		{
			Detach();
			OwningGridView = gridView;
			_gridMenu = gridView.ContextMenuStrip;
			gridView.ContextMenuStrip = this;
		}

		/// <summary>
		/// Gives the grid its own menu back.
		/// </summary>
		public void Detach()
		{
			if (OwningGridView == null) return;
			OwningGridView.ContextMenuStrip = _gridMenu;
			OwningGridView = null;
		}
	}
}
