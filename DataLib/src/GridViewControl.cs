/*
 * Hosts one or more GridView grids found anywhere in its child controls, tracks the grid that last
 * got focus as ActiveView, and routes edit and row commands from an ICommandSource to that grid.
 * When the handle is created, it walks the control tree, hooks each grid's events and raises them
 * again as its own. Initialize must be called before any command or UI-state handler is
 * registered. ProcessEvents is false from construction, and again while row counts are rebuilt,
 * and true afterwards. Static reflection helpers read and write SplitContainer's private split
 * ratios.
 */
using Microsoft.VisualC.MFC;
using System;
using System.Reflection;
using System.Windows.Forms;
using Win32Native;

namespace DataLib
{
	public class GridViewControl : UserControl, ICommandTarget
	{
		protected ICommandSource CommandSource;
		private static readonly FieldInfo _splitContainerRatioHeight;
		private static readonly FieldInfo _splitContainerRatioWidth;
		/// <summary>
		/// False from construction until PopulateGridViewData or SetViewRowCount first finishes,
		/// and false again for the length of each of those calls.
		/// </summary>
		protected bool ProcessEvents;
		/// <summary>
		/// Set by OnViewGotFocus to the grid that last received focus, and null until one does.
		/// </summary>
		public GridView ActiveView { get; protected set; }

		static GridViewControl()
		{
			// GetField returns null if the field name is absent, and the helpers then throw on
			// first use rather than here. Mono keeps one ratio (size / SplitterDistance along the
			// container's orientation) in fixed_none_ratio, which serves for both.
			_splitContainerRatioHeight = typeof(SplitContainer).GetField("ratioHeight", BindingFlags.NonPublic | BindingFlags.Instance)
				?? typeof(SplitContainer).GetField("fixed_none_ratio", BindingFlags.NonPublic | BindingFlags.Instance);
			_splitContainerRatioWidth = typeof(SplitContainer).GetField("ratioWidth", BindingFlags.NonPublic | BindingFlags.Instance)
				?? typeof(SplitContainer).GetField("fixed_none_ratio", BindingFlags.NonPublic | BindingFlags.Instance);
		}

		protected GridViewControl() : base() => ProcessEvents = false;
		/// <summary>
		/// The getters unbox the field, so it must hold a double, and the setters store a boxed
		/// double.
		/// </summary>
		protected static double GetSplitContainerRatioHeight(SplitContainer splitContainer) => (double)_splitContainerRatioHeight.GetValue(splitContainer);
		protected static void SetSplitContainerRatioHeight(SplitContainer splitContainer, double ratio) => _splitContainerRatioHeight.SetValue(splitContainer, ratio);
		protected static double GetSplitContainerRatioWidth(SplitContainer splitContainer) => (double)_splitContainerRatioWidth.GetValue(splitContainer);
		protected static void SetSplitContainerRatioWidth(SplitContainer splitContainer, double ratio) => _splitContainerRatioWidth.SetValue(splitContainer, ratio);

		public event EventHandler ValidatingFailed;
		public event EventHandler EditFind;
		public event EventHandler HideWindow;
		public event DataGridViewEditingControlShowingEventHandler EditingControlShowing;
		public event DataGridViewCellEventHandler GridViewEndEdit;

		/// <summary>
		/// Raises ValidatingFailed first. Unless beginEdit is false, it then makes the cell at
		/// columnIndex and rowIndex current, focuses the grid and reopens the editor with its text
		/// selected. rowIndex must be a valid index into view.Rows.
		/// </summary>
		protected void OnValidatingFailed(GridView view, int columnIndex, int rowIndex, bool beginEdit = true)
		{
			ValidatingFailed?.Invoke(this, EventArgs.Empty);
			if (beginEdit)
			{
				view.CurrentCell = view.Rows[rowIndex].Cells[columnIndex];
				view.Select();
				view.BeginEdit(true);
			}
		}

		/// <summary>
		/// Depth-first walk: a GridView is hooked and its own children are not searched, while any
		/// other control is searched recursively. Removing each handler before adding it keeps one
		/// subscription per grid.
		/// </summary>
		private void WireDataGridViewEvents(Control control)
		{
			switch (control)
			{
				case GridView view:
					view.EditingControlShowing -= OnEditingControlShowing;
					view.EditingControlShowing += OnEditingControlShowing;
					view.GotFocus -= OnViewGotFocus;
					view.GotFocus += OnViewGotFocus;
					view.EditFind -= OnEditFind;
					view.EditFind += OnEditFind;
					view.CellEndEdit -= OnGridViewEndEdit;
					view.CellEndEdit += OnGridViewEndEdit;
					break;
				default:
					foreach (Control child in control.Controls)
					{
						WireDataGridViewEvents(child);
					}
					break;
			}
		}

		private void OnGridViewEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			GridViewEndEdit?.Invoke(sender, e);
		}

		/// <summary>
		/// Forwards only when the editor's type derives from TextBox or ComboBox. IsSubclassOf is
		/// false for the exact TextBox or ComboBox type itself.
		/// </summary>
		private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			var type = e.Control.GetType();
			if (type.IsSubclassOf(typeof(TextBox)) || type.IsSubclassOf(typeof(ComboBox)))
				EditingControlShowing?.Invoke(sender, e);
		}
		/// <summary>
		/// Wiring happens here rather than in the constructor so grids added by a derived designer
		/// are already present; it runs again if the handle is recreated, and each handler is
		/// removed before it is added, so none is added a second time.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			WireDataGridViewEvents(this);
			base.OnHandleCreated(e);
		}
		/// <summary>
		/// All keyboard preprocessing is handed to the active grid.
		/// </summary>
		public override bool PreProcessMessage(ref Message msg) => ActiveView.PreProcessMessage(ref msg);

		public bool ActiveViewInEditMode => ActiveView.IsCurrentCellInEditMode;
		protected override void OnGotFocus(EventArgs e)
		{
			// Focus moves on to the active grid. Because base.OnGotFocus is not called, this
			// control's own GotFocus event is not raised.
			ActiveView?.Focus();
		}
		protected void OnEditFind(object sender, EventArgs e)
		{
			EditFind?.Invoke(this, e);
		}
		/// <summary>
		/// Each hooked grid reports here on focus, so ActiveView follows the user's last focused
		/// grid.
		/// </summary>
		protected void OnViewGotFocus(object sender, EventArgs e)
		{
			if (ActiveView != sender)
				ActiveView = sender as GridView;
		}
		public void CancelEdit()
		{
			if (ActiveView.IsCurrentCellInEditMode)
				ActiveView.AbortEdit();
		}

		/// <summary>
		/// These overloads take the text from FormattedValue or Value. A value that is not a string
		/// throws InvalidCastException at the cast.
		/// </summary>
		internal static void ParseFloatValue(DataGridViewCellValidatingEventArgs e, GridViewCtrlCellValueEventArgs args) => ParseFloatValue((string)e.FormattedValue, args);
		internal static void ParseFloatValue(DataGridViewCellValueEventArgs e, GridViewCtrlCellValueEventArgs args) => ParseFloatValue((string)e.Value, args);
		/// <summary>
		/// float.Parse uses the current culture. On success, the float goes into args.Value. On a
		/// FormatException, the formatted message is written through Name, which replaces Value,
		/// and Cancel is set. A null string throws ArgumentNullException, which is not caught.
		/// </summary>
		private static void ParseFloatValue(string value, GridViewCtrlCellValueEventArgs args)
		{
			try
			{
				args.Value = float.Parse(value);
			}
			catch (FormatException)
			{
				args.Name = string.Format(Properties.Resources.InvalidExpression, value);
				args.Cancel = true;
			}
		}

		/// <summary>
		/// Redraw is suspended while rows are created and tagged. For example, with 3 tags and
		/// AllowUserToAddRows set, RowCount becomes 4: rows 0 to 2 get the tags and the new-row
		/// placeholder stays untagged. The current cell is cleared before the refresh, and then the
		/// first cell is selected if any row exists.
		/// </summary>
		public void PopulateGridViewData(DataGridView view, int[] tags)
		{
			NativeMethods.EnableControlRedraw(view, false);
			ProcessEvents = false;
			view.RowCount = view.AllowUserToAddRows ? tags.Length + 1 : tags.Length;
			for (int i = 0; i < tags.Length; i++) view.Rows[i].Tag = tags[i];
			NativeMethods.EnableControlRedraw(view, true);
			view.CurrentCell = null;
			ProcessEvents = true;
			view.Refresh();
			if (0 < view.RowCount) view.CurrentCell = view[0, 0];
		}
		/// <summary>
		/// Counts data rows only, so a RowCount of 5 with an add row gives 4. The setter adds the
		/// placeholder back.
		/// </summary>
		public int CurrentViewRowCount
		{
			get
			{
				var count = ActiveView.RowCount;
				if (ActiveView.AllowUserToAddRows) count--;
				return count;
			}
			set => SetViewRowCount(ActiveView, value);
		}
		/// <summary>
		/// The new row and untagged rows give 0. Tag must hold an int or null, or the cast throws.
		/// </summary>
		protected int GetRowTag(DataGridViewRow row) => row.IsNewRow ? 0 : ((int?)row.Tag).GetValueOrDefault();
		protected virtual int GetRowTag(object view, int rowIndex)
		{
			var gridView = view as GridView;
			// view is expected to be a GridView. Otherwise gridView is null.
			return gridView.NewRowIndex == rowIndex ? 0 : ((int?)gridView.Rows[rowIndex].Tag).GetValueOrDefault();
		}
		/// <summary>
		/// A CurrentCellAddress.Y below 0 means there is no current cell, and 0 is returned.
		/// </summary>
		protected int GetCurrentRowTag(GridView gridView) =>
			gridView.CurrentCellAddress.Y < 0 || gridView.CurrentRow.IsNewRow ? 0 : GetRowTag(gridView, gridView.CurrentRow.Index);
		protected virtual void InsertRow(bool belowCurrent)
		{
			if (ActiveView != null && !ActiveView.ReadOnly) ActiveView.InsertRow(belowCurrent);
		}
		/// <summary>
		/// count excludes the add row. For example, a count of 0 with AllowUserToAddRows clears the
		/// rows and sets RowCount to 1, which leaves only the placeholder.
		/// </summary>
		protected void SetViewRowCount(GridView view, int count)
		{
			ProcessEvents = false;
			if (count == 0) view.Rows.Clear();
			if (view.AllowUserToAddRows) ++count;
			view.RowCount = count;
			ProcessEvents = true;
			view.Refresh();
		}
		/// <summary>
		/// Stores the source and registers the handlers. A range registration covers each command
		/// id from its first argument through its second.
		/// </summary>
		public void Initialize(ICommandSource cmdSource)
		{
			CommandSource = cmdSource;
			CommandSource.AddCommandRangeHandler(IDM.IDC_EDIT_COPY, IDM.IDC_EDIT_PASTE, EditOperationHandler);
			CommandSource.AddCommandHandler(IDM.IDC_EDIT_COPY_INCLUDE_HEADER_TEXT, EditOperationHandler);
			CommandSource.AddCommandHandler(IDM.IDC_EDIT_FIND, EditOperationHandler);

			CommandSource.AddCommandRangeHandler(IDM.IDC_EDIT_INSERT_ROW_ABOVE, IDM.IDC_EDIT_DELETE_ROW, RowOperationHandler);

			CommandSource.AddCommandRangeUIHandler(IDM.IDC_EDIT_COPY, IDM.IDC_EDIT_PASTE, EditOperationUIHandler);
			CommandSource.AddCommandUIHandler(IDM.IDC_EDIT_COPY_INCLUDE_HEADER_TEXT, EditOperationUIHandler);
			CommandSource.AddCommandUIHandler(IDM.IDC_EDIT_FIND, EditOperationUIHandler);
			CommandSource.AddCommandRangeUIHandler(IDM.IDC_EDIT_INSERT_ROW_ABOVE, IDM.IDC_EDIT_DELETE_ROW, RowOperationUIHandler);

			CommandSource.AddCommandHandler(IDM.IDC_WINDOW_HIDE, OnHideWindow);
		}

		private void OnHideWindow(uint cmdid)
		{
			HideWindow?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Disabled while no grid is active or a cell is being edited. Otherwise, insert follows
		/// AllowUserToAddRows and delete follows AllowUserToDeleteRows, and any other id in the
		/// range stays enabled.
		/// </summary>
		protected virtual void RowOperationUIHandler(uint cmdid, ICommandUI cmdui)
		{
			var enabled = ActiveView != null && !ActiveView.IsCurrentCellInEditMode;
			if (enabled) switch (cmdid)
				{
					case IDM.IDC_EDIT_INSERT_ROW_BELOW:
					case IDM.IDC_EDIT_INSERT_ROW_ABOVE:
						enabled = ActiveView.AllowUserToAddRows;
						break;
					case IDM.IDC_EDIT_DELETE_ROW:
						enabled = ActiveView.AllowUserToDeleteRows;
						break;
				}
			cmdui.Enabled = enabled;
		}

		/// <summary>
		/// Edit commands are reported as enabled in every state.
		/// </summary>
		protected virtual void EditOperationUIHandler(uint cmdid, ICommandUI cmdui) => cmdui.Enabled = true;

		private void RowOperationHandler(uint cmdid)
		{
			if (ActiveView == null) return;
			switch (cmdid)
			{
				case IDM.IDC_EDIT_INSERT_ROW_BELOW:
				case IDM.IDC_EDIT_INSERT_ROW_ABOVE:
					// The BELOW command inserts below the current row, and ABOVE inserts above it.
					InsertRow(cmdid == IDM.IDC_EDIT_INSERT_ROW_BELOW);
					break;
				case IDM.IDC_EDIT_DELETE_ROW:
					if (!ActiveView.ReadOnly) ActiveView.DeleteRows();
					break;
			}
		}

		protected virtual void EditOperationHandler(uint cmdid)
		{
			if (ActiveView == null) return;

			// While a cell editor is open, copy, cut and paste go to the editor's window as Win32
			// clipboard messages, so they act on its text rather than on the grid's cells.
			var editControl = ActiveView.EditingControl;
			if (editControl != null)
			{
				int msg = 0;
				switch (cmdid)
				{
					case IDM.IDC_EDIT_COPY:
						msg = NativeMethods.WM_COPY;
						break;
					case IDM.IDC_EDIT_CUT:
						msg = NativeMethods.WM_CUT;
						break;
					case IDM.IDC_EDIT_PASTE:
						msg = NativeMethods.WM_PASTE;
						break;
				}

				NativeMethods.SendMessage(editControl.Handle, msg, IntPtr.Zero, IntPtr.Zero);
			}
			else
			{
				switch (cmdid)
				{
					// Outside edit mode, cut does nothing.
					case IDM.IDC_EDIT_CUT:
						break;
					case IDM.IDC_EDIT_COPY:
						ActiveView.DoCopy();
						break;
					case IDM.IDC_EDIT_COPY_INCLUDE_HEADER_TEXT:
						// The copy mode is switched only for this one copy and is restored
						// afterwards.
						var previousClipboardMode = ActiveView.ClipboardCopyMode;
						ActiveView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
						ActiveView.DoCopy();
						ActiveView.ClipboardCopyMode = previousClipboardMode;
						break;
					case IDM.IDC_EDIT_FIND:
						EditFind?.Invoke(this, EventArgs.Empty);
						break;
					case IDM.IDC_EDIT_PASTE:
						ActiveView.Paste();
						break;
				}
			}
		}
	}
}
