namespace WinFormsExtension;

/// <summary>
/// Base of the application's grids: ending or dropping an edit in one call, and the events that
/// let the owner choose and fill the editing control of a cell.
/// </summary>
public class DataGridViewBase : DataGridView {
	/// <summary>
	/// When set, a double click on a cell opens its editor.
	/// </summary>
	public static bool EditOnCellDoubleClick { get; set; }

	/// <summary>
	/// True in a cell's ParseFormattedValue called by Mono's CommitEdit, which parses the edited
	/// text before CellValidating and hands the handlers the parsed value instead of the text.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static bool IsMonoCommitEditParsing() => IsMono && new System.Diagnostics.StackFrame(2).GetMethod().Name == nameof(CommitEdit);

	protected internal static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

	public event EventHandler<EditingControlTypeEventArgs> EditingControlTypeNeeded;
	public event InitializeEditingControlEventHandler InitializeEditingControl;

	protected virtual void OnEditingControlTypeNeeded(EditingControlTypeEventArgs e) {
		EditingControlTypeNeeded?.Invoke(this, e);
	}

	protected virtual void OnInitializeEditingControl(InitializeEditingControlEventArgs e) {
		if (!e.Handled) InitializeEditingControl?.Invoke(this, e);
	}

	/// <summary>
	/// The editor type the handlers choose for the cell; the combo box editor by default.
	/// </summary>
	internal Type GetEditingControlType(int columnIndex, int rowIndex) {
		var e = new EditingControlTypeEventArgs(columnIndex, rowIndex);
		OnEditingControlTypeNeeded(e);
		return e.EditType;
	}

	internal void RaiseInitializeEditingControl(int columnIndex, int rowIndex, ComboBox.ObjectCollection items) {
		OnInitializeEditingControl(new InitializeEditingControlEventArgs(columnIndex, rowIndex, items));
	}

	/// <summary>
	/// Parses a cell's edited text as the .NET grid does: CellParsing first, then the cell.
	/// </summary>
	internal object ParseEditedText(DataGridViewCell cell, object formattedValue) {
		var e = new DataGridViewCellParsingEventArgs(cell.RowIndex, cell.ColumnIndex, formattedValue, cell.ValueType, cell.InheritedStyle);
		OnCellParsing(e);
		return e.ParsingApplied ? e.Value : cell.ParseFormattedValue(e.Value, e.InheritedCellStyle, null, null);
	}

	/// <summary>
	/// Commits the value being edited and closes the editor; false when validation refused it.
	/// EndEdit commits the edited value itself (a CommitEdit before it pushed it twice under Mono).
	/// </summary>
	public bool CommitAndEndEdit() => EndEdit();

	/// <summary>
	/// Drops the value being edited and closes the editor.
	/// </summary>
	public void AbortEdit() {
		CancelEdit();
		EndEdit();
	}

	/// <summary>
	/// Lays the rows out again, so that their heights are asked for anew.
	/// </summary>
	public void InvalidateRowHeights() {
		PerformLayout();
		Invalidate();
	}

	/// <summary>
	/// Mono asks a virtual grid for a row's height only as the row is added; .NET asks whenever it
	/// lays the rows out, so a height that depends on what the owner set after adding the row
	/// (LayoutView sizes a row by its tag) is asked for here too under Mono.
	/// </summary>
	protected override void OnLayout(LayoutEventArgs e) {
		if (IsMono && 0 < Rows.Count) UpdateRowHeightInfo(0, true);
		base.OnLayout(e);
	}

	/// <summary>
	/// Mono creates the form's BindingContext when it is first read and then rebinds every grid,
	/// which ends the edit in progress; a combo editor reads it as its edit begins, so it is read
	/// here first.
	/// </summary>
	protected override void OnHandleCreated(EventArgs e) {
		base.OnHandleCreated(e);
		_ = BindingContext;
	}

	/// <summary>
	/// Mono's grid keeps the focus while a cell is edited, sends each key on to the editor and then
	/// handles it as its own; as on .NET, Down and Up are left to a combo editor.
	/// </summary>
	protected override bool ProcessDataGridViewKey(KeyEventArgs e) =>
		!(IsMono && EditingControl is ComboBox && e.KeyCode is Keys.Down or Keys.Up) && base.ProcessDataGridViewKey(e);

	protected override void OnCellDoubleClick(DataGridViewCellEventArgs e) {
		base.OnCellDoubleClick(e);
		if (EditOnCellDoubleClick && 0 <= e.ColumnIndex && 0 <= e.RowIndex && !IsCurrentCellInEditMode) BeginEdit(true);
	}
}
