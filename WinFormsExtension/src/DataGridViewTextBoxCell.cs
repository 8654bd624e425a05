using System.ComponentModel;

namespace WinFormsExtension;

/// <summary>
/// Text cell edited with this library's DataGridViewTextBoxEditingControl.
/// </summary>
public class DataGridViewTextBoxCell : System.Windows.Forms.DataGridViewTextBoxCell {
	private bool _editedTextPending;

	public override Type EditType => typeof(DataGridViewTextBoxEditingControl);

	/// <summary>
	/// Mono's grid parses the edited text before CellValidating, hands the handlers the parsed
	/// value instead of the text and never raises CellParsing. There the text goes through here
	/// unparsed, so that CellValidating sees it as on .NET; SetValue then parses it, CellParsing
	/// first.
	/// </summary>
	public sealed override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
		TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter) {
		// A parse by a CellValidating handler (GridView.ParseCellValidatingEventArgs) leaves the
		// pending text of the commit to SetValue.
		if (DataGridViewBase.IsMonoCommitEditParsing()) _editedTextPending = true;
		else return ParseFormattedText(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
		return formattedValue;
	}

	protected virtual object ParseFormattedText(object formattedValue, DataGridViewCellStyle cellStyle,
		TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter) =>
		base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);

	protected override bool SetValue(int rowIndex, object value) {
		if (_editedTextPending)
			value = DataGridView is DataGridViewBase grid ? grid.ParseEditedText(this, value) : ParseFormattedText(value, InheritedStyle, null, null);
		_editedTextPending = false;
		return base.SetValue(rowIndex, value);
	}

	/// <summary>
	/// Mono's text cell swaps the EditType editor for its own (and disposes the first), so there
	/// the base is skipped; Mono's grid does the rest of the set-up itself.
	/// </summary>
	public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle) {
		if (!DataGridViewBase.IsMono) base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
		else if (DataGridView.EditingControl is TextBox textBox) {
			textBox.MaxLength = MaxInputLength;
			textBox.Text = initialFormattedValue as string;
		}
	}
}
