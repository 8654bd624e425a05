namespace WinFormsExtension;

/// <summary>
/// Raised before a combo box editing control is shown, so that its list can be filled.
/// </summary>
public class InitializeEditingControlEventArgs : DataGridViewCellEventArgs {
	public ComboBox.ObjectCollection Items { get; }

	/// <summary>
	/// Set when the editor is made ready; the InitializeEditingControl handlers are then skipped.
	/// </summary>
	public bool Handled { get; set; }

	public InitializeEditingControlEventArgs(int columnIndex, int rowIndex, ComboBox.ObjectCollection items) : base(columnIndex, rowIndex) {
		Items = items;
	}
}
