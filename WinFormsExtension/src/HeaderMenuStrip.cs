using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace WinFormsExtension
{
	public partial class HeaderMenuStrip : ContextMenuStrip
	{
		public event EventHandler OkClick;
		public event EventHandler CancelClick;

		public HeaderMenuStripItemClicked menuItemClick;

		public HeaderMenuStrip()
		{
			InitializeComponent();
			Items.AddRange(new ToolStripItem[]
			{
				new ToolStripControlHost(_checkedListBox)
				{
					AutoSize = false,
					Name = "CheckedListBox"
				},
				new ToolStripControlHost(_okCancelControl)
				{
					Name = "OkCancelCtrl"
				}
			});
			// Mono's ToolStripControlHost disposes its control from its finalizer too, which ended
			// the program with an exception once a menu was left to the finalizers; the hosted
			// controls are left to their own finalizers.
			if (DataGridViewBase.IsMono)
			{
				GC.SuppressFinalize(Items["CheckedListBox"]);
				GC.SuppressFinalize(Items["OkCancelCtrl"]);
			}
		}

		/// <summary>
		/// Sizes the list host to the OK/Cancel width and caps its height at eight rows, e.g.
		/// ItemHeight 15 gives at most 120 pixels.
		/// </summary>
		protected override void OnOpening(CancelEventArgs e)
		{
			ToolStripItem stripItem = Items["CheckedListBox"];
			stripItem.Width = Items["OkCancelCtrl"].Width;
			if (stripItem.Height < _checkedListBox.PreferredHeight)
			{
				int maxHeight = _checkedListBox.ItemHeight * 8;
				stripItem.Height = maxHeight < _checkedListBox.PreferredHeight ? maxHeight : _checkedListBox.PreferredHeight;
			}

			TestIsAllChecked();
			// The handler is added on every opening; removing it first keeps it added once.
			_checkedListBox.ItemCheck -= ItemCheck;
			_checkedListBox.ItemCheck += ItemCheck;

			base.OnOpening(e);
		}

		private void ButtonOkClick(object sender, EventArgs e)
		{
			OkClick?.Invoke(this, e);
			CloseMenu();
		}

		private void ButtonCancelClick(object sender, EventArgs e)
		{
			CancelClick?.Invoke(this, e);
			CloseMenu();
		}

		/// <summary>
		/// Closes the menu as a click on one of its items does. Under Mono, Close alone leaves the
		/// hidden menu taking the keys typed into the form.
		/// </summary>
		private void CloseMenu()
		{
			if (!DataGridViewBase.IsMono)
			{
				Close();
				return;
			}
			typeof(ToolStrip).GetMethod("Dismiss", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(ToolStripDropDownCloseReason) }, null)
				.Invoke(this, new object[] { ToolStripDropDownCloseReason.CloseCalled });
		}

		protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
		{
			// Only plain menu items are reported; the filter item reports through its drop-down
			// handler with a sub-index instead.
			if (menuItemClick != null && e.ClickedItem.GetType() == typeof(ToolStripMenuItem) &&
			    e.ClickedItem != _itemFilter)
			{
				int indx = Items.IndexOf(e.ClickedItem);
				menuItemClick(this, new HeaderMenuItemClickedEventArgs(e.ClickedItem, indx));
			}

			base.OnItemClicked(e);
		}

		public ToolStripMenuItem FilterItem
		{
			set
			{
				// The new item takes the old filter item's position, or after a null the one after the
				// clear-filter item; the old one is disposed, and passing null just removes it.
				int targetIndx = _itemFilter != null ? Items.IndexOf(_itemFilter) : Items.IndexOf(_itemClearFilter) + 1;
				if (_itemFilter != null)
				{
					Items.RemoveAt(targetIndx);
					_itemFilter.Dispose();
				}
				_itemFilter = value;
				if (value == null)
				{
					return;
				}

				Items.Insert(targetIndx, _itemFilter);
				_itemFilter.DropDownItemClicked += FilterDropDownItemClicked;
			}
		}

		private void FilterDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (menuItemClick == null)
			{
				return;
			}

			int subIndx = _itemFilter.DropDownItems.IndexOf(e.ClickedItem);
			menuItemClick(this, new HeaderMenuItemClickedEventArgs(e.ClickedItem, Items.IndexOf(_itemFilter), subIndx));
		}

		public bool ClearFilterEnabled
		{
			set
			{
				_itemClearFilter.Enabled = value;
			}
		}

		public IList CheckedItems
		{
			get
			{
				return _checkedListBox.CheckedItems;
			}
		}

		public int CheckedItemsCount
		{
			get
			{
				return CheckedItems.Count;
			}
		}

		public int AddCheckedListBoxItem(object obj, bool isChecked)
		{
			return _checkedListBox.Items.Add(obj, isChecked);
		}

		/// <summary>
		/// Index 0 of the list is the "select all" entry; setting it checks or clears every item.
		/// </summary>
		public bool CheckSelectAll
		{
			get
			{
				return _checkedListBox.GetItemChecked(0);
			}

			private set
			{
				for (int indx = 0; indx < _checkedListBox.Items.Count; indx++)
				{
					_checkedListBox.SetItemChecked(indx, value);
				}
			}
		}

		/// <summary>
		/// adjustBy accounts for the pending change, since ItemCheck fires before CheckedIndices
		/// updates. With 5 items and 3 checked plus 1, "select all" is the only one left unchecked,
		/// so it is checked.
		/// </summary>
		private void TestIsAllChecked(int adjustBy = 0)
		{
			int itemsChecked = _checkedListBox.CheckedIndices.Count + adjustBy;
			int itemsCount = _checkedListBox.Items.Count;
			if (itemsChecked == 0 || itemsChecked == itemsCount)
			{
				return;
			}

			_checkedListBox.SetItemChecked(0, !CheckSelectAll && (itemsCount - itemsChecked) == 1);
		}

		private bool _inItemCheck;

		/// <summary>
		/// The guard stops the SetItemChecked calls made here from re-entering this handler.
		/// </summary>
		private void ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (_inItemCheck)
			{
				return;
			}

			_inItemCheck = true;
			bool changeValue = e.NewValue == CheckState.Checked;
			if (e.Index == 0)
			{
				CheckSelectAll = changeValue;
			}
			else
			{
				TestIsAllChecked(changeValue ? 1 : -1);
			}
			_inItemCheck = false;
		}
	}
}
