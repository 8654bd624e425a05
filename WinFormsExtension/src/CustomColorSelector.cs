namespace WinFormsExtension;

/// <summary>
/// The hue/saturation box and luminance slider of CustomColorsDialog as a control that can be
/// placed on a form; ColorChanged is raised when the user picks a colour.
/// </summary>
public class CustomColorSelector : UserControl {
	private readonly HueSaturationBox _hueSaturationBox = new HueSaturationBox { Location = new Point(4, 12) };
	private readonly LuminanceControl _lumControl = new LuminanceControl { Location = new Point(184, 0) };
	private Color _color;
	private int _lum;

	public event EventHandler ColorChanged;

	public CustomColorSelector() {
		Controls.Add(_hueSaturationBox);
		Controls.Add(_lumControl);
		Size = new Size(216, 210);
		_hueSaturationBox.HueSaturationChanged += OnHueSaturationChanged;
		_lumControl.LuminanceChanged += OnLuminanceChanged;
	}

	/// <summary>
	/// Setting the colour moves both pickers and does not raise ColorChanged.
	/// </summary>
	public Color Color {
		get => _color;
		set {
			_color = value;
			ColorModelConverter.ToHSL(value, out int hue, out int sat, out _lum);
			_hueSaturationBox.HueSaturation = new Point(hue, sat);
			_lumControl.HueSaturation = new Point(hue, sat);
			_lumControl.Luminance = _lum;
		}
	}

	private void OnHueSaturationChanged(object sender, EventArgs e) {
		_lumControl.HueSaturation = _hueSaturationBox.HueSaturation;
		SetColorFromPickers();
	}

	private void OnLuminanceChanged(object sender, EventArgs e) {
		_lum = _lumControl.Luminance;
		SetColorFromPickers();
	}

	private void SetColorFromPickers() {
		Point hueSat = _hueSaturationBox.HueSaturation;
		_color = ColorModelConverter.FromHSL(hueSat.X, hueSat.Y, _lum);
		ColorChanged?.Invoke(this, EventArgs.Empty);
	}
}
