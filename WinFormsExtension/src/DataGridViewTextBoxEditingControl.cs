namespace WinFormsExtension;

/// <summary>
/// Text editor of grid cells with the checks of InputValidatingTextBox: a paste raises
/// TextPasting and can be refused.
/// </summary>
public class DataGridViewTextBoxEditingControl : InputValidatingTextBox, IDataGridViewEditingControl {
	public DataGridViewTextBoxEditingControl() {
		BorderStyle = BorderStyle.None;
		TabStop = false;
	}

	public DataGridView EditingControlDataGridView { get; set; }
	public int EditingControlRowIndex { get; set; }
	public bool EditingControlValueChanged { get; set; }
	public Cursor EditingPanelCursor => Cursors.Default;
	public bool RepositionEditingControlOnValueChange => false;

	public object EditingControlFormattedValue {
		get => Text;
		set => Text = (string)value;
	}

	public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => Text;

	public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style) {
		Font = style.Font;
		BackColor = style.BackColor.A < 255 ? Color.FromArgb(255, style.BackColor) : style.BackColor;
		ForeColor = style.ForeColor;
		TextAlign = (style.Alignment & (DataGridViewContentAlignment.TopRight | DataGridViewContentAlignment.MiddleRight | DataGridViewContentAlignment.BottomRight)) != 0 ? HorizontalAlignment.Right
			: (style.Alignment & (DataGridViewContentAlignment.TopCenter | DataGridViewContentAlignment.MiddleCenter | DataGridViewContentAlignment.BottomCenter)) != 0 ? HorizontalAlignment.Center
			: HorizontalAlignment.Left;
	}

	/// <summary>
	/// The caret keys stay in the text while there is room to move; other keys go to the grid
	/// unless it does not want them.
	/// </summary>
	public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey) {
		switch (keyData & Keys.KeyCode) {
			case Keys.Left:
			case Keys.Home:
				return SelectionLength != 0 || SelectionStart != 0;
			case Keys.Right:
			case Keys.End:
			case Keys.Delete:
				return SelectionLength != 0 || SelectionStart != TextLength;
			default:
				return !dataGridViewWantsInputKey;
		}
	}

	public void PrepareEditingControlForEdit(bool selectAll) {
		if (selectAll) SelectAll();
		else SelectionStart = TextLength;
	}

	protected override void OnTextChanged(EventArgs e) {
		base.OnTextChanged(e);
		EditingControlValueChanged = true;
		EditingControlDataGridView?.NotifyCurrentCellDirty(true);
	}
}
