namespace WinFormsExtension;

/// <summary>
/// Raised before a combo box editing control is shown, so that its list can be filled.
/// </summary>
public class InitializeEditingControlEventArgs : DataGridViewCellEventArgs {
	public ComboBox.ObjectCollection Items { get; }

	public InitializeEditingControlEventArgs(int columnIndex, int rowIndex, ComboBox.ObjectCollection items) : base(columnIndex, rowIndex) {
		Items = items;
	}
}
