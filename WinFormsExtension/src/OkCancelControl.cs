namespace WinFormsExtension;

/// <summary>
/// An OK and a Cancel button side by side.
/// </summary>
public class OkCancelControl : UserControl {
	public event EventHandler OkClick;
	public event EventHandler CancelClick;

	public OkCancelControl() {
		var buttonOk = new Button { Text = "OK", Dock = DockStyle.Left, Width = 75 };
		var buttonCancel = new Button { Text = "Cancel", Dock = DockStyle.Right, Width = 75 };
		// The events carry this control as sender, not the button that was clicked.
		buttonOk.Click += (sender, e) => OkClick?.Invoke(this, e);
		buttonCancel.Click += (sender, e) => CancelClick?.Invoke(this, e);
		Controls.AddRange(new Control[] { buttonOk, buttonCancel });
		Padding = new Padding(3);
		Size = new Size(166, 31);
	}
}
