using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Win32Native;
using WinFormsExtension;

namespace DataLib
{
	/// <summary>
	/// Colours a row shows: none (the grid's own), warning or error.
	/// </summary>
	public enum RowColors { None, Warning, Error }

	/// <summary>
	/// Base of the application's grids. They run in virtual mode: each row carries an int tag (the
	/// host's object key) and the values come from CellValueNeeded and go back through
	/// CellValuePushed. It adds row tags, a context menu (add, delete, find, properties), row
	/// colours, expression parsing of typed numbers and table paste.
	/// </summary>
	public class GridView : DataGridViewBase
	{
		public const string ItemAddRowName = "itemAddRow", ItemDeleteRowName = "itemDeleteRow",
			ItemFindName = "find", ItemPropertiesName = "properties";

		/// <summary>
		/// Posted to the grid to begin editing later: wParam is the column, lParam the row. Mono
		/// takes WM_USER + 1 (mouse enter) and WM_USER + 3 for its own messages.
		/// </summary>
		public const int GVM_BEGINEDIT = WinConst.WM_USER + 0x100;

		/// <summary>
		/// Bits of BitFlags used here; derived grids use 0x8 and up.
		/// </summary>
		private const int _enableRowValidatingBit = 0x1, _currentCellAddressChangingBit = 0x2, _firstPaintDoneBit = 0x4;

		public static readonly Color defaultErrorForeColor = Color.Black, defaultErrorBackColor = Color.FromArgb(255, 192, 192),
			defaultWarningForeColor = Color.Black, defaultWarningBackColor = Color.FromArgb(255, 255, 192);
		public static Color ErrorForeColor { get; set; } = defaultErrorForeColor;
		public static Color ErrorBackColor { get; set; } = defaultErrorBackColor;
		public static Color WarningForeColor { get; set; } = defaultWarningForeColor;
		public static Color WarningBackColor { get; set; } = defaultWarningBackColor;
		/// <summary>
		/// Ask before DeleteRows removes rows.
		/// </summary>
		public static bool ConfirmDeletingRow { get; set; } = true;

		/// <summary>
		/// Key of the UserAddedRow handlers in Mono's DataGridView (null on .NET Framework).
		/// </summary>
		private static readonly object _monoUserAddedRowEvent = typeof(DataGridView).GetField("UserAddedRowEvent", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);

		protected BitVector32 BitFlags;
		private int _lastCurrentRow = -1;
		private bool _newRowEntered, _keyMessageAfterKeyDown;
		/// <summary>
		/// The row an edit added under Mono (OnEditingControlShowing) while it has received no value.
		/// </summary>
		private DataGridViewRow _rowAddedByEdit;
		private readonly ToolStripMenuItem _itemProperties;

		public GridView() : this(typeof(DataGridViewRowHeaderCell)) { }

		public GridView(Type rowHeaderCellType)
		{
			VirtualMode = true;
			ProcessEvents = true;
			EnableRowValidating = true;
			RowTemplate.DefaultHeaderCellType = rowHeaderCellType;
			// Mono ignores DefaultHeaderCellType; its new row, a clone of the template, takes this header cell.
			RowTemplate.HeaderCell = (DataGridViewRowHeaderCell)Activator.CreateInstance(rowHeaderCellType);
			ContextMenuStrip = new ContextMenuStrip();
			ContextMenuStrip.Items.AddRange(new ToolStripItem[] {
				new ToolStripMenuItem("Add Row", null, (s, e) => InsertRow(false)) { Name = ItemAddRowName },
				new ToolStripMenuItem("Delete Rows", null, (s, e) => DeleteRows()) { Name = ItemDeleteRowName },
				new ToolStripSeparator(),
				new ToolStripMenuItem("Find...", null, (s, e) => EditFind?.Invoke(this, EventArgs.Empty)) { Name = ItemFindName } });
			ContextMenuStrip.Opening += OnContextMenuOpening;
			_itemProperties = new ToolStripMenuItem("Properties...", null, OnPropertiesClick) { Name = ItemPropertiesName };
		}

		protected override DataGridViewColumnCollection CreateColumnsInstance() => new ColumnCollection(this);

		/// <summary>
		/// Mono gives an added column's cell to every row but the new row and then sizes the AllCells
		/// columns over all rows, the new row too (ArgumentOutOfRangeException). The new row gets its
		/// cell first here, as on .NET Framework; Mono rebuilds the new row right after.
		/// </summary>
		private sealed class ColumnCollection : DataGridViewColumnCollection
		{
			public ColumnCollection(DataGridView view) : base(view) { }

			protected override void OnCollectionChanged(CollectionChangeEventArgs e)
			{
				DataGridViewRow newRow = DataGridView.NewRowIndex < 0 ? null : DataGridView.Rows[DataGridView.NewRowIndex];
				if (e.Element is DataGridViewColumn column && column.CellTemplate != null && newRow?.Cells.Count < Count)
					newRow.Cells.Insert(column.Index, (DataGridViewCell)column.CellTemplate.Clone());
				base.OnCollectionChanged(e);
			}
		}

		public event GridViewCtrlRowEventHandler CurrentRowChanged;
		public event DataGridViewCellCancelEventHandler RowNeedToValidating;
		public event CancelEventHandler UserAddingRow;
		public event DataGridViewCellValueEventHandler Properties;
		public event EventHandler BatchRowDeleteChanged;
		public event EventHandler EditFind;

		/// <summary>
		/// Off while the owner rebuilds the rows: CurrentRowChanged is not raised then.
		/// </summary>
		public bool ProcessEvents { get; set; }

		public bool EnableRowValidating
		{
			get => BitFlags[_enableRowValidatingBit];
			set => BitFlags[_enableRowValidatingBit] = value;
		}

		/// <summary>
		/// True while the current cell is being moved.
		/// </summary>
		public bool CurrentCellAddresChanging => BitFlags[_currentCellAddressChangingBit];

		/// <summary>
		/// True while DeleteRows removes more than one row.
		/// </summary>
		public bool BatchDelete { get; private set; }

		/// <summary>
		/// True while PasteTable writes the clipboard into the cells.
		/// </summary>
		public bool PasteMode { get; private set; }

		/// <summary>
		/// The nearest GridViewControl that holds this grid.
		/// </summary>
		protected Control ParentControl
		{
			get
			{
				Control control = Parent;
				while (control != null && !(control is GridViewControl)) control = control.Parent;
				return control;
			}
		}

		protected Point PointMouseDown { get; private set; }

		#region Row tags

		/// <summary>
		/// 0 for the new row, a row without a tag or an index out of range.
		/// </summary>
		public int GetRowTag(int rowIndex) =>
			rowIndex < 0 || RowCount <= rowIndex || rowIndex == NewRowIndex ? 0 : (Rows[rowIndex].Tag as int?).GetValueOrDefault();

		public void SetRowTag(int tag, int rowIndex) => Rows[rowIndex].Tag = tag;

		/// <summary>
		/// Adds a data row with the tag before the new row.
		/// </summary>
		public void AddRow(int tag) => Rows[Rows.Add()].Tag = tag;

		/// <summary>
		/// The data row with the tag, or null.
		/// </summary>
		public DataGridViewRow GetRowWithTag(int tag) =>
			Rows.Cast<DataGridViewRow>().FirstOrDefault(r => !r.IsNewRow && r.Tag is int t && t == tag);

		public void DeleteRowWithTag(int tag)
		{
			DataGridViewRow row = GetRowWithTag(tag);
			if (row != null) Rows.Remove(row);
		}

		public bool IsRowWithTagSelected(int tag) => GetRowWithTag(tag)?.Selected ?? false;

		public void SetRowWithTagCurrent(int tag)
		{
			DataGridViewRow row = GetRowWithTag(tag);
			if (row != null) CurrentRowIndex = row.Index;
		}

		public int CurrentRowTag
		{
			get => GetRowTag(CurrentCellAddress.Y);
			set => SetRowWithTagCurrent(value);
		}

		public int CurrentRowIndex
		{
			get => CurrentCellAddress.Y;
			set
			{
				int column = 0 <= CurrentCellAddress.X ? CurrentCellAddress.X : Columns.GetFirstColumn(DataGridViewElementStates.Visible)?.Index ?? -1;
				CurrentCell = value < 0 || column < 0 ? null : this[column, value];
			}
		}

		public int[] SelectedTags => SelectedRows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => GetRowTag(r.Index)).ToArray();

		public int SelectedTagCount => SelectedRows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);

		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			if (CurrentCellAddress.Y == _lastCurrentRow) return;
			_lastCurrentRow = CurrentCellAddress.Y;
			_rowAddedByEdit = null;
			// Only a row that became current is reported: OperModeViewControl reads the row's tag.
			if (ProcessEvents && 0 <= _lastCurrentRow) CurrentRowChanged?.Invoke(this, new GridViewCtrlRowEventArgs(GetRowTag(_lastCurrentRow), _lastCurrentRow));
		}

		#endregion

		#region Rows: insert, delete, validate, colours

		/// <summary>
		/// Mono gives every row a plain header cell whatever RowTemplate.DefaultHeaderCellType says,
		/// so the header text would never be asked for; the added rows get the template's type here.
		/// Rows added before the current cell move it along, as on .NET (Mono's CurrentCellAddress
		/// kept the old index until the next move, so PopulateGridViewData validated row 0 as left).
		/// </summary>
		protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
		{
			if (CurrentCell != null) typeof(DataGridView).GetField("currentCellAddress", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(this, new Point(CurrentCell.ColumnIndex, CurrentCell.RowIndex));
			for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
				if (Rows[i].HeaderCell.GetType() != RowTemplate.DefaultHeaderCellType)
					Rows[i].HeaderCell = (System.Windows.Forms.DataGridViewRowHeaderCell)Activator.CreateInstance(RowTemplate.DefaultHeaderCellType, true);
			base.OnRowsAdded(e);
		}

		/// <summary>
		/// Mono's DataGridView hands the handlers the new row instead of the row added, which
		/// breaks a row inserted in code; for such a row the handlers are called here with it.
		/// Mono also adds the row as soon as the current cell enters the new row (also when the
		/// grid is created empty); that is held back until editing begins there, as on .NET.
		/// </summary>
		protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
		{
			_newRowEntered = CurrentCellAddresChanging;
			if (_newRowEntered) return;
			if (_monoUserAddedRowEvent == null || e.Row.Index == NewRowIndex) base.OnUserAddedRow(e);
			else (Events[_monoUserAddedRowEvent] as DataGridViewRowEventHandler)?.Invoke(this, e);
		}

		/// <summary>
		/// Inserts a row above the current one, or below it when belowCurrent is set; on the new
		/// row the new row itself becomes a data row. Returns the index of the row, which becomes
		/// current, or -1 when nothing was inserted.
		/// </summary>
		public virtual int InsertRow(bool belowCurrent)
		{
			if (!AllowUserToAddRows || ReadOnly || CurrentCellAddress.Y < 0 || !CommitAndEndEdit()) return -1;
			var adding = new CancelEventArgs();
			UserAddingRow?.Invoke(this, adding);
			if (adding.Cancel) return -1;
			int columnIndex = CurrentCellAddress.X;
			int rowIndex = CurrentCellAddress.Y;
			if (belowCurrent && rowIndex != NewRowIndex) rowIndex++;
			// Adding through the new row, a row is added before it, as the grid does when the user
			// starts typing there.
			if (rowIndex != NewRowIndex) Rows.Insert(rowIndex, 1);
			else rowIndex = Rows.Add();
			// A programmatic insert or add does not raise UserAddedRow, so it is raised here.
			OnUserAddedRow(new DataGridViewRowEventArgs(Rows[rowIndex]));
			CurrentCell = this[columnIndex, rowIndex];
			return rowIndex;
		}

		protected virtual bool CanDeleteRows =>
			AllowUserToDeleteRows && !ReadOnly && CurrentRow != null && !IsCurrentCellInEditMode &&
			(SelectedRows.Cast<DataGridViewRow>().Any(r => !r.IsNewRow) || !CurrentRow.IsNewRow);

		/// <summary>
		/// Deletes the selected rows, or the current row when no row is selected, as the Delete key
		/// does: UserDeletingRow may keep a row, UserDeletedRow follows each removal. Asks first
		/// when ConfirmDeletingRow is set. False when nothing could be deleted.
		/// </summary>
		public virtual bool DeleteRows()
		{
			if (!CanDeleteRows) return false;
			DataGridViewRow[] rows = SelectedRows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).OrderByDescending(r => r.Index).ToArray();
			if (rows.Length == 0) rows = new[] { CurrentRow };
			if (ConfirmDeletingRow && WinFormsExtension.MessageBox.ShowQuestion("Delete the selected rows?", this) != DialogResult.Yes) return false;
			BatchDelete = 1 < rows.Length;
			if (BatchDelete) BatchRowDeleteChanged?.Invoke(this, EventArgs.Empty);
			foreach (DataGridViewRow row in rows)
			{
				var e = new DataGridViewRowCancelEventArgs(row);
				OnUserDeletingRow(e);
				if (e.Cancel) continue;
				Rows.Remove(row);
				OnUserDeletedRow(new DataGridViewRowEventArgs(row));
			}
			if (BatchDelete)
			{
				BatchDelete = false;
				BatchRowDeleteChanged?.Invoke(this, EventArgs.Empty);
			}
			return true;
		}

		/// <summary>
		/// A row being left is first offered to RowNeedToValidating, then to RowValidating.
		/// </summary>
		protected override void OnRowValidating(DataGridViewCellCancelEventArgs e)
		{
			if (!EnableRowValidating || e.RowIndex == NewRowIndex) return;
			RowNeedToValidating?.Invoke(this, e);
			if (!e.Cancel) base.OnRowValidating(e);
		}

		/// <summary>
		/// Raises RowValidating without the checks of this grid.
		/// </summary>
		protected void RaiseRowValidatingEvent(DataGridViewCellCancelEventArgs e) => base.OnRowValidating(e);

		/// <summary>
		/// Validates every data row; on the first failure that row becomes current when
		/// selectFailedRow is set, and false is returned.
		/// </summary>
		public bool ValidateAllRows(bool selectFailedRow)
		{
			for (int i = 0; i < RowCount; i++)
			{
				if (i == NewRowIndex) continue;
				var e = new DataGridViewCellCancelEventArgs(Math.Max(0, CurrentCellAddress.X), i);
				OnRowValidating(e);
				if (!e.Cancel) continue;
				if (selectFailedRow) CurrentRowIndex = i;
				return false;
			}
			return true;
		}

		public void SetRowColors(int rowIndex, RowColors colors) => SetRowColors(Rows[rowIndex], colors);

		public void SetRowColors(DataGridViewRow row, RowColors colors)
		{
			switch (colors)
			{
				case RowColors.Error:
					row.DefaultCellStyle.ForeColor = ErrorForeColor;
					row.DefaultCellStyle.BackColor = ErrorBackColor;
					break;
				case RowColors.Warning:
					row.DefaultCellStyle.ForeColor = WarningForeColor;
					row.DefaultCellStyle.BackColor = WarningBackColor;
					break;
				default:
					row.DefaultCellStyle.ForeColor = Color.Empty;
					row.DefaultCellStyle.BackColor = Color.Empty;
					break;
			}
		}

		/// <summary>
		/// The RowColors a row back colour stands for.
		/// </summary>
		public static RowColors RowColorToRowColors(Color backColor) =>
			backColor == ErrorBackColor ? RowColors.Error : backColor == WarningBackColor ? RowColors.Warning : RowColors.None;

		public void SetRowErrorText(int rowIndex, string errorText) => Rows[rowIndex].ErrorText = errorText;

		/// <summary>
		/// Bit i of the mask shows column i; a clear bit hides it.
		/// </summary>
		public void ShowColumns(uint mask)
		{
			for (int i = 0; i < ColumnCount && i < 32; i++) Columns[i].Visible = (mask & (1u << i)) != 0;
		}

		public void EnableRedraw(bool enable) => NativeMethods.EnableControlRedraw(this, enable);

		#endregion

		#region Editing

		/// <summary>
		/// Editing the new row first asks UserAddingRow, which may refuse the new row.
		/// </summary>
		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			if (e.RowIndex == NewRowIndex)
			{
				var adding = new CancelEventArgs();
				UserAddingRow?.Invoke(this, adding);
				e.Cancel = adding.Cancel;
				if (e.Cancel) return;
			}
			RaiseCellBeginEditEvent(e);
		}

		/// <summary>
		/// Raises CellBeginEdit without the checks of this grid.
		/// </summary>
		protected void RaiseCellBeginEditEvent(DataGridViewCellCancelEventArgs e) => base.OnCellBeginEdit(e);

		/// <summary>
		/// Under Mono an edit begun in the new row adds the row held back in OnUserAddedRow, and a
		/// new row below it, as on .NET (Mono keeps the row edited as its new row until the edit
		/// ends). Done here, once every OnCellBeginEdit override has let the edit begin: a grid may
		/// still refuse the new row after its CellBeginEdit handlers (ViewWithModeColumn).
		/// </summary>
		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
		{
			if (_newRowEntered && CurrentCellAddress.Y == NewRowIndex)
			{
				_newRowEntered = false;
				OnUserAddedRow(new DataGridViewRowEventArgs(Rows[CurrentCellAddress.Y]));
				typeof(DataGridView).GetField("new_row_editing", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, false);
				typeof(DataGridView).GetField("editing_row", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, null);
				typeof(DataGridView).GetMethod("PrepareEditingRow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, new object[] { true, false });
				_rowAddedByEdit = CurrentRow;
			}
			base.OnEditingControlShowing(e);
		}

		protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
		{
			_rowAddedByEdit = null;
			base.OnCellValuePushed(e);
		}

		/// <summary>
		/// Mono's Escape cancels the edit without CellEndEdit and rolls back only a row that is still
		/// its new row, so the row an edit added stayed blank; as on .NET, that row is dropped when
		/// it has received no value, as DeleteRows drops a row.
		/// </summary>
		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			DataGridViewRow row = e.KeyData == Keys.Escape ? _rowAddedByEdit : null;
			bool processed = base.ProcessDataGridViewKey(e);
			if (row == null || row != CurrentRow) return processed;
			_rowAddedByEdit = null;
			var deleting = new DataGridViewRowCancelEventArgs(row);
			OnUserDeletingRow(deleting);
			if (deleting.Cancel) return true;
			Rows.Remove(row);
			OnUserDeletedRow(new DataGridViewRowEventArgs(row));
			// The current cell is now on the new row, with Mono's address left stale until a move;
			// setting it again updates the address, and the next edit there adds a row again.
			CurrentCell = CurrentCell;
			_newRowEntered = true;
			return true;
		}

		/// <summary>
		/// Mono's grid begins an edit for each key message of a keystroke (key-down, character,
		/// key-up) while the cell's KeyEntersEditMode allows it, so a refused begin-edit ran two or
		/// three times; as on .NET, only the key-down begins one.
		/// </summary>
		protected override bool ProcessKeyEventArgs(ref Message m)
		{
			const int WM_KEYDOWN = 0x100, WM_SYSKEYDOWN = 0x104;
			_keyMessageAfterKeyDown = IsMono && m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN && EditingControl == null;
			try
			{
				return base.ProcessKeyEventArgs(ref m);
			}
			finally
			{
				_keyMessageAfterKeyDown = false;
			}
		}

		public override bool BeginEdit(bool selectAll) => !_keyMessageAfterKeyDown && base.BeginEdit(selectAll);

		/// <summary>
		/// For cells edited in a dialog of the owner: the grid is disabled while the CellBeginEdit
		/// handlers run, and the cell is redrawn afterwards.
		/// </summary>
		protected void OnEditByDialog(int columnIndex, int rowIndex)
		{
			Enabled = false;
			RaiseCellBeginEditEvent(new DataGridViewCellCancelEventArgs(columnIndex, rowIndex));
			Enabled = true;
			Select();
			InvalidateCell(columnIndex, rowIndex);
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg != GVM_BEGINEDIT)
			{
				base.WndProc(ref m);
				return;
			}
			int columnIndex = (int)m.WParam, rowIndex = (int)m.LParam;
			if (rowIndex < 0 || RowCount <= rowIndex || columnIndex < 0 || ColumnCount <= columnIndex) return;
			CurrentCell = this[columnIndex, rowIndex];
			BeginEdit(true);
		}

		/// <summary>
		/// Mono never raises RowValidating: there the row being left is validated here, once its
		/// edit is committed, and the move is refused when a handler cancels. Only moves by mouse,
		/// keys or CurrentCell count, not those Mono makes itself when it removes rows.
		/// </summary>
		protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
		{
			int row = CurrentCellAddress.Y;
			if (IsMono && !CurrentCellAddresChanging && row != rowIndex && 0 <= row && row < RowCount && IsUserMove())
			{
				if (!EndEdit()) return false;
				var e = new DataGridViewCellCancelEventArgs(CurrentCellAddress.X, row);
				OnRowValidating(e);
				if (e.Cancel) return false;
			}
			BitFlags[_currentCellAddressChangingBit] = true;
			try
			{
				return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
			}
			finally
			{
				BitFlags[_currentCellAddressChangingBit] = false;
			}
		}

		/// <summary>
		/// Under Mono the row is also validated, as on .NET, when the focus leaves the grid: a
		/// refused edit or row keeps the focus in the grid.
		/// </summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			int row = CurrentCellAddress.Y;
			if (IsMono && 0 <= row && row < RowCount)
			{
				var rowEvent = new DataGridViewCellCancelEventArgs(CurrentCellAddress.X, row);
				if (EndEdit()) OnRowValidating(rowEvent);
				else rowEvent.Cancel = true;
				e.Cancel = rowEvent.Cancel;
			}
			if (!e.Cancel) base.OnValidating(e);
		}

		private static bool IsUserMove()
		{
			string caller = new StackTrace().GetFrames().Select(f => f.GetMethod().Name)
				.SkipWhile(name => name is nameof(IsUserMove) or nameof(SetCurrentCellAddressCore) or "MoveCurrentCell").First();
			return caller is "set_CurrentCell" or nameof(OnMouseDown) || caller.StartsWith("Process");
		}

		/// <summary>
		/// Parses the typed text with the cell (expressions, empty text gives the column's default)
		/// into value. On failure the edit is refused with the message, and false is returned.
		/// </summary>
		protected bool ParseCellValidatingEventArgs<T>(DataGridViewCellValidatingEventArgs e, ref T value)
		{
			try
			{
				DataGridViewCell cell = this[e.ColumnIndex, e.RowIndex];
				object parsed = cell.ParseFormattedValue(e.FormattedValue, cell.InheritedStyle, null, null);
				Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
				value = parsed == null ? default : (T)Convert.ChangeType(parsed, type);
				return true;
			}
			catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
			{
				e.Cancel = true;
				WinFormsExtension.MessageBox.Show(ex.Message, this);
				return false;
			}
		}

		protected bool ParseCellValidatingEventArgs(DataGridViewCellValidatingEventArgs e, out float value)
		{
			value = 0;
			return ParseCellValidatingEventArgs(e, ref value);
		}

		/// <summary>
		/// Evaluates the text as an expression; NaN when it is not one.
		/// </summary>
		protected static double ParseDouble(string text) => string.IsNullOrEmpty(text) ? double.NaN : new StringCalculator().Calc(text);

		/// <summary>
		/// Turns a typed expression into a float value; text that is no expression is left to
		/// the grid.
		/// </summary>
		protected static void ParseFloat(DataGridViewCellParsingEventArgs e)
		{
			double value = ParseDouble(e.Value as string);
			if (double.IsNaN(value)) return;
			e.Value = (float)value;
			e.ParsingApplied = true;
		}

		/// <summary>
		/// Whether another data row holds the label in the column (ignoring case). The row being
		/// checked is skipped: exceptRow, or the current row when exceptRow is negative.
		/// </summary>
		protected bool IsLabelExists(string label, int column = 0, int exceptRow = -1)
		{
			if (exceptRow < 0) exceptRow = CurrentCellAddress.Y;
			for (int i = 0; i < RowCount; i++)
			{
				if (i == exceptRow || i == NewRowIndex) continue;
				if (string.Equals(Convert.ToString(this[column, i].Value), label, StringComparison.OrdinalIgnoreCase)) return true;
			}
			return false;
		}

		public virtual string GetCellText(Point cellAddress) => Convert.ToString(this[cellAddress.X, cellAddress.Y].FormattedValue);

		#endregion

		#region Copy and paste

		public void DoCopy()
		{
			DataObject data = GetClipboardContent();
			if (data != null) Clipboard.SetDataObject(data);
		}

		/// <summary>
		/// Pastes the first value of the clipboard text into the current cell.
		/// </summary>
		public virtual void Paste() => PasteCells(false);

		/// <summary>
		/// Pastes the clipboard text, tab-separated columns on separate lines, from the current cell
		/// on; each value is entered as if typed, so it is validated and pushed. Rows past the last
		/// one are added through the new row. Stops at the first refused value.
		/// </summary>
		public void PasteTable() => PasteCells(true);

		private void PasteCells(bool wholeTable)
		{
			if (CurrentCell == null || ReadOnly || !Clipboard.ContainsText()) return;
			string[] lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
			int column0 = CurrentCellAddress.X, row = CurrentCellAddress.Y;
			PasteMode = true;
			try
			{
				foreach (string line in wholeTable ? lines : lines.Take(1))
				{
					if (RowCount <= row) break;
					string[] values = line.Split('\t');
					for (int j = 0; j < (wholeTable ? values.Length : 1) && column0 + j < ColumnCount; j++)
					{
						CurrentCell = this[column0 + j, row];
						if (CurrentCell.ReadOnly || !BeginEdit(false)) return;
						if (EditingControl != null) EditingControl.Text = values[j];
						NotifyCurrentCellDirty(true);
						if (!CommitAndEndEdit()) return;
					}
					// Editing the new row made it a data row; the next line goes to the new one.
					row++;
				}
			}
			finally
			{
				PasteMode = false;
			}
		}

		#endregion

		#region Mouse, context menu, painting

		protected override void OnMouseDown(MouseEventArgs e)
		{
			PointMouseDown = e.Location;
			// Mono's grid takes every button for the left one (a right click on the current cell
			// began its edit, one on a selected row's header cut the selection to that row); as on
			// .NET, only the left button moves, selects or edits, and the context menu acts on the
			// current selection.
			if (!IsMono || e.Button == MouseButtons.Left) base.OnMouseDown(e);
		}

		/// <summary>
		/// The cell (column, row) under the client point; header cells count only when
		/// includeHeaders is set.
		/// </summary>
		public bool CellAddressFromPoint(Point point, out Point cellAddress, bool includeHeaders)
		{
			HitTestInfo hit = HitTest(point.X, point.Y);
			cellAddress = new Point(hit.ColumnIndex, hit.RowIndex);
			return hit.Type == DataGridViewHitTestType.Cell ||
				includeHeaders && (hit.Type == DataGridViewHitTestType.RowHeader || hit.Type == DataGridViewHitTestType.ColumnHeader);
		}

		public bool GetMouseDownCellAddress(out Point cellAddress) => CellAddressFromPoint(PointMouseDown, out cellAddress, false);

		/// <summary>
		/// A point given relative to a cell (row header for column -1) in grid coordinates.
		/// </summary>
		protected Point ConvertCellToGridCoord(int columnIndex, int rowIndex, int x, int y)
		{
			Rectangle cell = GetCellDisplayRectangle(columnIndex, rowIndex, false);
			return new Point(cell.X + x, cell.Y + y);
		}

		protected void DrawFocusRectangle(Rectangle rectangle, Graphics graphics) => ControlPaint.DrawFocusRectangle(graphics, rectangle);

		/// <summary>
		/// Enables the items for the grid's state: adding needs AllowUserToAddRows, deleting a row
		/// that can be deleted.
		/// </summary>
		protected virtual void OnContextMenuOpening(object sender, CancelEventArgs e)
		{
			ContextMenuStrip.Items[ItemAddRowName].Enabled = AllowUserToAddRows && !ReadOnly;
			ContextMenuStrip.Items[ItemDeleteRowName].Enabled = CanDeleteRows;
		}

		protected void AddPropertiesItem()
		{
			if (!ContextMenuStrip.Items.Contains(_itemProperties)) ContextMenuStrip.Items.Add(_itemProperties);
		}

		protected void RemovePropertiesItem() => ContextMenuStrip.Items.Remove(_itemProperties);

		private void OnPropertiesClick(object sender, EventArgs e)
		{
			if (!GetMouseDownCellAddress(out Point cell)) cell = CurrentCellAddress;
			if (cell.Y < 0) return;
			OnProperties(new DataGridViewCellValueEventArgs(cell.X, cell.Y));
		}

		protected virtual void OnProperties(DataGridViewCellValueEventArgs e) => Properties?.Invoke(this, e);

		/// <summary>
		/// Row header text; plain grids show none.
		/// </summary>
		internal virtual void OnRowHeaderCellValueNeeded(DataGridViewRowHeaderCell sender, DataGridViewCellValueEventArgs e) { }

		/// <summary>
		/// Mono sorts a virtual grid on a header click, so its rows leave the values and tags kept by
		/// their index; as on .NET, a column that is not data-bound is sorted only outside virtual mode.
		/// </summary>
		public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
		{
			if (!IsMono || !VirtualMode || dataGridViewColumn.IsDataBound) base.Sort(dataGridViewColumn, direction);
		}

		/// <summary>
		/// Mono's grid raises no ColumnHeaderMouseDoubleClick (its double click counts on cells
		/// only); a double click on a column header raises it here, as on .NET.
		/// </summary>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			HitTestInfo hit = HitTest(e.X, e.Y);
			if (IsMono && hit.Type == DataGridViewHitTestType.ColumnHeader)
				OnColumnHeaderMouseDoubleClick(new DataGridViewCellMouseEventArgs(hit.ColumnIndex, -1, e.X - hit.ColumnX, e.Y - hit.RowY, e));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!BitFlags[_firstPaintDoneBit])
			{
				BitFlags[_firstPaintDoneBit] = true;
				OnFirstPaint(e);
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// Called once, before the grid is painted the first time, when its size is known.
		/// </summary>
		protected virtual void OnFirstPaint(PaintEventArgs e)
		{
			if (ColumnHeadersVisible && 0 < ColumnCount) AutoResizeColumnHeadersHeight();
		}

		#endregion
	}

	/// <summary>
	/// Insert and remove context menu items by the name of a neighbour item.
	/// </summary>
	public static class ContextMenuStripExtension
	{
		/// <summary>
		/// Puts the item after (or before) the item with the given name; at the end when there is
		/// none.
		/// </summary>
		public static void Insert(this ContextMenuStrip menu, string name, ToolStripItem item, bool after)
		{
			int index = menu.Items.IndexOfKey(name);
			if (index < 0) menu.Items.Add(item);
			else menu.Items.Insert(after ? index + 1 : index, item);
		}

		public static void Remove(this ContextMenuStrip menu, string name) => menu.Items.RemoveByKey(name);
	}
}
