/*
 * Control whose border style goes into its window creation parameters, so changing the style
 * rebuilds the native window. While the control is disabled, its background is grey. The colour in
 * use at the moment it was disabled is kept and restored when it is enabled again.
 */
using System.ComponentModel;
using System.Security.Permissions;

namespace WinFormsExtension;
internal class StaticControl : Control {
	private BorderStyle _borderStyle;
	private Color _saveBackColor;

	[DefaultValue(BorderStyle.None)]
	[Category("Appearance")]
	[Browsable(true)]
	public BorderStyle BorderStyle {
		get => _borderStyle;
		set {
			if (_borderStyle != value) {
				_borderStyle = value;
				// CreateParams is read only when the window is created, so the handle has to be
				// rebuilt before a new border shows.
				RecreateHandle();
			}
		}
	}

	protected override CreateParams CreateParams {
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		get {
			CreateParams createParams = base.CreateParams;
			// BorderStyle.None adds no bits and leaves the base window styles as they are.
			switch (_borderStyle) {
			case BorderStyle.FixedSingle:
			createParams.Style |= 8388608;
			break;
			case BorderStyle.Fixed3D:
			createParams.ExStyle |= 512;
			break;
			}
			return createParams;
		}
	}
	protected override void OnEnabledChanged(EventArgs e) {
		if (Enabled) {
			BackColor = _saveBackColor;
		}
		else {
			_saveBackColor = BackColor;
			BackColor = SystemColors.Control;
		}
		base.OnEnabledChanged(e);
	}
}
