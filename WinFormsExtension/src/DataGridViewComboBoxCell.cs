namespace WinFormsExtension;

/// <summary>
/// Combo box cell edited with this library's DataGridViewComboBoxEditingControl in the
/// ComboBoxStyle of its column.
/// </summary>
public class DataGridViewComboBoxCell : System.Windows.Forms.DataGridViewComboBoxCell {
	public override Type EditType => typeof(DataGridViewComboBoxEditingControl);

	private bool _editedTextPending;

	/// <summary>
	/// Mono shows and parses the value itself; .NET shows the DisplayMember of the DataSource item
	/// whose ValueMember equals it, and parses the shown text back to that value.
	/// </summary>
	protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context) =>
		Lookup(ValueMember, value, DisplayMember) ?? base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);

	/// <summary>
	/// Under Mono the text goes through to CellValidating, as on .NET; SetValue parses it.
	/// </summary>
	public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter) {
		// As in DataGridViewTextBoxCell, a parse by a CellValidating handler leaves the pending
		// text of the commit to SetValue.
		if (DataGridViewBase.IsMonoCommitEditParsing()) _editedTextPending = true;
		else return Lookup(DisplayMember, formattedValue, ValueMember) ?? base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
		return formattedValue;
	}

	protected override bool SetValue(int rowIndex, object value) {
		if (_editedTextPending) value = ParseFormattedValue(value, InheritedStyle, null, null);
		_editedTextPending = false;
		return base.SetValue(rowIndex, value);
	}

	private object Lookup(string keyMember, object key, string resultMember) {
		if (!(DataSource is System.Collections.IList list) || string.IsNullOrEmpty(keyMember) || string.IsNullOrEmpty(resultMember)) return null;
		object Member(object item, string name) => System.ComponentModel.TypeDescriptor.GetProperties(item)[name]?.GetValue(item);
		foreach (object item in list)
			if (Equals(Member(item, keyMember)?.ToString(), key?.ToString())) return Member(item, resultMember);
		return null;
	}

	/// <summary>
	/// The editor reads its grid while the base fills it; Mono gives it the grid only after this call.
	/// </summary>
	public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle) {
		((IDataGridViewEditingControl)DataGridView.EditingControl).EditingControlDataGridView = DataGridView;
		base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
		if (DataGridView.EditingControl is ComboBox comboBox && OwningColumn is DataGridViewComboBoxColumn column)
			comboBox.DropDownStyle = column.ComboBoxStyle;
	}
}
