/*
 * Click arguments that add the clicked item's index in the menu and, for an item in a submenu, its
 * index there; otherwise the submenu index is -1.
 */
using System.Windows.Forms;

namespace WinFormsExtension
{
	public class HeaderMenuItemClickedEventArgs: ToolStripItemClickedEventArgs
	{
		public HeaderMenuItemClickedEventArgs(ToolStripItem clickedItem, int itemIndex, int subItemIndex = -1) : base(clickedItem)
		{
			ItemIndex = itemIndex;
			SubItemIndex = subItemIndex;
		}

		public int ItemIndex { get; }

		public int SubItemIndex { get; }
	}
}
