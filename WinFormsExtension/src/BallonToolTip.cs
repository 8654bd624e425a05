namespace WinFormsExtension;

/// <summary>
/// Balloon tip shown below its owner control.
/// </summary>
public class BallonToolTip : ToolTip {
	private readonly Control _owner;

	public BallonToolTip(Control owner) {
		_owner = owner;
		IsBalloon = true;
	}

	public void ShowBallonTip(string text) {
		if (!string.IsNullOrEmpty(text)) Show(text, _owner, 0, _owner.Height, 3000);
	}
}
