namespace WinFormsExtension;

/// <summary>
/// Combo box column whose editor takes the ComboBoxStyle set here.
/// </summary>
public class DataGridViewComboBoxColumn : System.Windows.Forms.DataGridViewComboBoxColumn {
	public DataGridViewComboBoxColumn() {
		CellTemplate = new DataGridViewComboBoxCell();
	}

	public ComboBoxStyle ComboBoxStyle { get; set; } = ComboBoxStyle.DropDownList;

	public override object Clone() {
		var column = (DataGridViewComboBoxColumn)base.Clone();
		column.ComboBoxStyle = ComboBoxStyle;
		return column;
	}
}
