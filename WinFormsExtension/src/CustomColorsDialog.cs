/*
 * Edits one color through three linked views: a hue/saturation box, a luminance control, and six
 * number boxes for H, S, L, R, G and B. The color is held twice: as _color, and as hue/saturation
 * in _ptHueSat plus _lum. Each handler changes one side, rebuilds the other through
 * ColorModelConverter, then calls UpdateControls to rewrite every box and the swatch. Typed values
 * are clamped in Validating before the Validated handler parses them. User edits raise
 * ColorChanged; the Color setter alone does not.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFormsExtension
{
	public class CustomColorsDialog : Form
	{
		public CustomColorsDialog()
		{
			InitializeComponent();
			_ptHueSat = new Point();
		}

		#region Свойства

		public Color Color
		{
			get { return _color; }
			// Converts RGB to HSL and pushes the result into both controls, so later handler calls
			// start from this color.
			set
			{
				_color = value;
                int hue, sat;
				ColorModelConverter.ToHSL(_color, out hue, out sat, out _lum);

                _ptHueSat.X = hue;
                _ptHueSat.Y = sat;
                _hueSaturationBox.HueSaturation = _ptHueSat;
                _lumControl.HueSaturation       = _ptHueSat;
                _lumControl.Luminance           = _lum;

                UpdateControls();
			}
		}

		#endregion Свойства

		#region Обработчики

		private void OnHueSaturationChanged(object sender, EventArgs e)
		{
			// A null sender marks a call from OnHSLValidated, where _ptHueSat already holds the
			// typed value and must not be replaced by the box's value; OnLuminanceChanged uses the
			// same rule for _lum.
			if (sender != null)
				_ptHueSat = _hueSaturationBox.HueSaturation;
			_lumControl.HueSaturation = _ptHueSat;
			_color = ColorModelConverter.FromHSL(_ptHueSat.X, _ptHueSat.Y, _lum);

			UpdateControls();

			ColorChanged?.Invoke(this, EventArgs.Empty);
		}

		private void OnLuminanceChanged(object sender, EventArgs eventArgs)
		{
			if (sender != null)
				_lum = _lumControl.Luminance;
			_color = ColorModelConverter.FromHSL(_ptHueSat.X, _ptHueSat.Y, _lum);

			UpdateControls();

			ColorChanged?.Invoke(this, EventArgs.Empty);
		}

		private void OnHSLValidating(object sender, System.ComponentModel.CancelEventArgs cancelEventArgs)
		{
			// Hue is capped at 239, and saturation and luminance at 240.
			OnNumberBoxValidating((NumberBox)sender, (sender == _textHue) ? 239 : 240);
		}

		private void OnHSLValidated(object sender, EventArgs eventArgs)
		{
			var numberBox = sender as NumberBox;
			// Clearing Modified keeps a later focus change without new typing from re-applying the
			// value. int.Parse relies on Validating having left integer text.
			if (!numberBox.Modified)
				return;

			numberBox.Modified = false;

			int val = int.Parse(numberBox.Text);
			if (sender == _textLum)
			{
				_lum                  = val;
				_lumControl.Luminance = val;
				OnLuminanceChanged(null, EventArgs.Empty);
			}
			else
			{
				if (sender == _textHue)
					_ptHueSat.X = val;
				else
					_ptHueSat.Y = val;

				_hueSaturationBox.HueSaturation = _ptHueSat;
				OnHueSaturationChanged(null, EventArgs.Empty);
			}
		}

		private void OnRGBValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			OnNumberBoxValidating((NumberBox)sender, 255);
		}

		private void OnRGBValidated(object sender, EventArgs e)
		{
			var numberBox = sender as NumberBox;
			if (!numberBox.Modified)
				return;

			numberBox.Modified = false;

			int val = int.Parse(numberBox.Text);
			// Only the edited channel changes. With _color (10, 20, 30) and 200 typed in the red
			// box, the result is (200, 20, 30). Assigning through Color recomputes HSL and
			// refreshes all boxes; the event is raised here because the setter does not raise it.
			int r   = (sender == _textRed) ? val : _color.R;
			int g   = (sender == _textGreen) ? val : _color.G;
			int b   = (sender == _textBlue) ? val : _color.B;

			Color = Color.FromArgb(r, g, b);
			ColorChanged?.Invoke(this, EventArgs.Empty);
		}

		static void OnNumberBoxValidating(NumberBox numBox, int maxValue)
		{
			// An emptied box, or text that is no int, reads as 0.
			if (!int.TryParse(numBox.Text, out int val))
				numBox.Text = "0";
			else if (maxValue < val)
				numBox.Text = maxValue.ToString();
		}

		#endregion Обработчики

		#region Переопределенные члены

		protected override void OnLoad(EventArgs e)
		{
			if (Owner != null)
			{
				var ownerLocation = Owner.DesktopLocation;
				var location = ownerLocation;
				// Places the dialog 10 px right of its owner, or 10 px left if it would pass the
				// virtual screen width. For an owner at X 800 that is 400 wide, a dialog 300 wide
				// and a screen 1400 wide: 1210 + 300 > 1400, so X becomes 800 - 10 - 300 = 490.
				location.X += Owner.Width + 10;
				if (SystemInformation.VirtualScreen.Width < location.X + Width)
					location.X = ownerLocation.X - 10 - Width;
				SetDesktopLocation(location.X, location.Y);
			}
			base.OnLoad(e);
		}

		protected override void WndProc(ref Message m)
		{
			const uint WM_CLOSE = 0x0010;
			switch ((uint)m.Msg)
			{
			// Closing only hides the form, so the same instance can be shown again with its color.
			case WM_CLOSE:
				Visible = false;
				break;

			default:
				base.WndProc(ref m);
				break;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Переопределенные члены

		#region Закрытая часть

		private void UpdateControls()
		{
			_textHue.Text   = _ptHueSat.X.ToString();
			_textSat.Text   = _ptHueSat.Y.ToString();
			_textLum.Text   = _lum.ToString();
			_textRed.Text   = _color.R.ToString();
			_textGreen.Text = _color.G.ToString();
			_textBlue.Text  = _color.B.ToString();
			_boxCurrentColor.BackColor = _color;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomColorsDialog));
			_boxCurrentColor = new System.Windows.Forms.PictureBox();
			_textBlue = new NumberBox();
			_textGreen = new NumberBox();
			_textRed = new NumberBox();
			_textLum = new NumberBox();
			_textSat = new NumberBox();
			_textHue = new NumberBox();
			_lumControl = new LuminanceControl();
			_hueSaturationBox = new HueSaturationBox();
			System.Windows.Forms.Label labelH = new System.Windows.Forms.Label();
			System.Windows.Forms.Label labelSat = new System.Windows.Forms.Label();
			System.Windows.Forms.Label labelLum = new System.Windows.Forms.Label();
			System.Windows.Forms.Label labelB = new System.Windows.Forms.Label();
			System.Windows.Forms.Label labelG = new System.Windows.Forms.Label();
			System.Windows.Forms.Label labelR = new System.Windows.Forms.Label();
			System.Windows.Forms.Label labelCurrentColor = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)_boxCurrentColor).BeginInit();
			((System.ComponentModel.ISupportInitialize)_hueSaturationBox).BeginInit();
			SuspendLayout();
			// 
			// labelH
			// 
			resources.ApplyResources(labelH, "labelH");
			labelH.Name = "labelH";
			// 
			// labelSat
			// 
			resources.ApplyResources(labelSat, "labelSat");
			labelSat.Name = "labelSat";
			// 
			// labelLum
			// 
			resources.ApplyResources(labelLum, "labelLum");
			labelLum.Name = "labelLum";
			// 
			// labelB
			// 
			resources.ApplyResources(labelB, "labelB");
			labelB.Name = "labelB";
			// 
			// labelG
			// 
			resources.ApplyResources(labelG, "labelG");
			labelG.Name = "labelG";
			// 
			// labelR
			// 
			resources.ApplyResources(labelR, "labelR");
			labelR.Name = "labelR";
			// 
			// labelCurrentColor
			// 
			resources.ApplyResources(labelCurrentColor, "labelCurrentColor");
			labelCurrentColor.Name = "labelCurrentColor";
			// 
			// _boxCurrentColor
			// 
			_boxCurrentColor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(_boxCurrentColor, "_boxCurrentColor");
			_boxCurrentColor.Name = "_boxCurrentColor";
			_boxCurrentColor.TabStop = false;
			// 
			// _textBlue
			// 
			resources.ApplyResources(_textBlue, "_textBlue");
			_textBlue.Name = "_textBlue";
			_textBlue.Validating += new System.ComponentModel.CancelEventHandler(OnRGBValidating);
			_textBlue.Validated += new System.EventHandler(OnRGBValidated);
			// 
			// _textGreen
			// 
			resources.ApplyResources(_textGreen, "_textGreen");
			_textGreen.Name = "_textGreen";
			_textGreen.Validating += new System.ComponentModel.CancelEventHandler(OnRGBValidating);
			_textGreen.Validated += new System.EventHandler(OnRGBValidated);
			// 
			// _textRed
			// 
			resources.ApplyResources(_textRed, "_textRed");
			_textRed.Name = "_textRed";
			_textRed.Validating += new System.ComponentModel.CancelEventHandler(OnRGBValidating);
			_textRed.Validated += new System.EventHandler(OnRGBValidated);
			// 
			// _textLum
			// 
			resources.ApplyResources(_textLum, "_textLum");
			_textLum.Name = "_textLum";
			_textLum.Validating += new System.ComponentModel.CancelEventHandler(OnHSLValidating);
			_textLum.Validated += new System.EventHandler(OnHSLValidated);
			// 
			// _textSat
			// 
			resources.ApplyResources(_textSat, "_textSat");
			_textSat.Name = "_textSat";
			_textSat.Validating += new System.ComponentModel.CancelEventHandler(OnHSLValidating);
			_textSat.Validated += new System.EventHandler(OnHSLValidated);
			// 
			// _textHue
			// 
			resources.ApplyResources(_textHue, "_textHue");
			_textHue.Name = "_textHue";
			_textHue.Validating += new System.ComponentModel.CancelEventHandler(OnHSLValidating);
			_textHue.Validated += new System.EventHandler(OnHSLValidated);
			// 
			// _lumControl
			// 
			resources.ApplyResources(_lumControl, "_lumControl");
			_lumControl.Luminance = 21;
			_lumControl.Name = "_lumControl";
			_lumControl.LuminanceChanged += new System.EventHandler(OnLuminanceChanged);
			// 
			// _hueSaturationBox
			// 
			_hueSaturationBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			_hueSaturationBox.HueSaturation = new System.Drawing.Point(0, 229);
			resources.ApplyResources(_hueSaturationBox, "_hueSaturationBox");
			_hueSaturationBox.Name = "_hueSaturationBox";
			_hueSaturationBox.TabStop = false;
			_hueSaturationBox.HueSaturationChanged += new System.EventHandler(OnHueSaturationChanged);
			// 
			// CustomColorsDialog
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(labelCurrentColor);
			Controls.Add(_textBlue);
			Controls.Add(labelB);
			Controls.Add(_textGreen);
			Controls.Add(labelG);
			Controls.Add(_textRed);
			Controls.Add(labelR);
			Controls.Add(_textLum);
			Controls.Add(labelLum);
			Controls.Add(_textSat);
			Controls.Add(labelSat);
			Controls.Add(_textHue);
			Controls.Add(labelH);
			Controls.Add(_boxCurrentColor);
			Controls.Add(_lumControl);
			Controls.Add(_hueSaturationBox);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "CustomColorsDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)_boxCurrentColor).EndInit();
			((System.ComponentModel.ISupportInitialize)_hueSaturationBox).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion Закрытая часть

		public event EventHandler ColorChanged;

		private Color  _color;
		private Point  _ptHueSat;
		private int    _lum;
		private System.ComponentModel.IContainer components;
		private HueSaturationBox _hueSaturationBox;
		private LuminanceControl _lumControl;
		private PictureBox       _boxCurrentColor;
		private NumberBox        _textHue;
		private NumberBox        _textSat;
		private NumberBox        _textLum;
		private NumberBox        _textBlue;
		private NumberBox        _textGreen;
		private NumberBox        _textRed;
	}
}
