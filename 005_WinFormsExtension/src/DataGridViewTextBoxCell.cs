namespace WinFormsExtension;

/// <summary>
/// Text cell edited with this library's DataGridViewTextBoxEditingControl.
/// </summary>
public class DataGridViewTextBoxCell : System.Windows.Forms.DataGridViewTextBoxCell {
	private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

	public override Type EditType => typeof(DataGridViewTextBoxEditingControl);

	/// <summary>
	/// Mono's text cell swaps the EditType editor for its own (and disposes the first), so there
	/// the base is skipped; Mono's grid does the rest of the set-up itself.
	/// </summary>
	public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle) {
		if (!IsMono) base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
		else if (DataGridView.EditingControl is TextBox textBox) {
			textBox.MaxLength = MaxInputLength;
			textBox.Text = initialFormattedValue as string;
		}
	}
}
