using System;
using System.Windows.Forms;

namespace DataLib
{
	/// <summary>
	/// Asks for the direction and length of a pipe to insert; OK is refused while the direction
	/// is not valid.
	/// </summary>
	public class InsertPipeDialog : Form
	{
		public InsertPipeDialog()
		{
			var buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			// The grid ends above the buttons and its four columns share the dialog's width.
			Direction = new MiniLayoutView { Dock = DockStyle.Top, Height = 70, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Name = "direction" };
			ClientSize = new System.Drawing.Size(360, 110);
			buttonOk.Location = new System.Drawing.Point(192, 78);
			buttonCancel.Location = new System.Drawing.Point(276, 78);
			Controls.AddRange(new Control[] { Direction, buttonOk, buttonCancel });
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		public MiniLayoutView Direction { get; }

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK && !Direction.ValidateDirection()) e.Cancel = true;
			base.OnFormClosing(e);
		}
	}
}
