namespace WinFormsExtension;

/// <summary>
/// Text column whose cells edit with DataGridViewTextBoxEditingControl.
/// </summary>
public class DataGridViewTextBoxColumn : System.Windows.Forms.DataGridViewTextBoxColumn {
	public DataGridViewTextBoxColumn() {
		CellTemplate = new DataGridViewTextBoxCell();
	}
}
