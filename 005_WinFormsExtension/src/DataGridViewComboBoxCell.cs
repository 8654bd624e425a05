namespace WinFormsExtension;

/// <summary>
/// Combo box cell edited with this library's DataGridViewComboBoxEditingControl in the
/// ComboBoxStyle of its column.
/// </summary>
public class DataGridViewComboBoxCell : System.Windows.Forms.DataGridViewComboBoxCell {
	public override Type EditType => typeof(DataGridViewComboBoxEditingControl);

	public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle) {
		base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
		if (DataGridView.EditingControl is ComboBox comboBox && OwningColumn is DataGridViewComboBoxColumn column)
			comboBox.DropDownStyle = column.ComboBoxStyle;
	}
}
