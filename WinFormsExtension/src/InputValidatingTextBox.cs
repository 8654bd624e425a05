using System;
using System.Reflection;
using System.Windows.Forms;
using Win32Native;

namespace WinFormsExtension
{
	/// <summary>
	/// Text box that shows a balloon when typed or pasted input is rejected or would exceed
	/// MaxLength.
	/// </summary>
	public class InputValidatingTextBox : TextBox
	{
		private readonly BallonToolTip _toolTip;

		public string PromptInvalidSymbol { get; set; }
		public string PromptInvalidText { get; set; }
		public string PromptTextLengthMax { get; set; }

		public InputValidatingTextBox()
		{
			this._toolTip = new BallonToolTip(this);
			// Mono's own context menu pastes through Paste(), not WM_PASTE; its Paste item posts
			// WM_PASTE instead, so that the paste is checked as one made with the keys.
			if (DataGridViewBase.IsMono && typeof(TextBox).GetField("paste", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(this) is MenuItem paste)
			{
				paste.Click -= (EventHandler) Delegate.CreateDelegate(typeof(EventHandler), this, typeof(TextBox).GetMethod("paste_Click", BindingFlags.Instance | BindingFlags.NonPublic));
				paste.Click += (sender, e) => NativeMethods.PostMessage(Handle, NativeMethods.WM_PASTE, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Paste is posted as a window message so it always passes through WndProc and its
		/// validation; cut and copy are done at once.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			int message;

			switch (keyData)
			{
				case Keys.Delete | Keys.Shift:
				case Keys.X | Keys.Control:
					Cut();
					return true;
				case Keys.Insert | Keys.Control:
				case Keys.C | Keys.Control:
					Copy();
					return true;
				case Keys.Insert | Keys.Shift:
				case Keys.V | Keys.Control:
					message = NativeMethods.WM_PASTE;
					break;
				default:
					return base.ProcessCmdKey(ref msg, keyData);
			}

			NativeMethods.PostMessage(Handle, message, IntPtr.Zero, IntPtr.Zero);
			return true;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			// A KeyPress handler that set Handled has rejected the character.
			if (e.Handled)
			{
				this._toolTip.ShowBallonTip(PromptInvalidSymbol);
			}
			else if (!char.IsControl(e.KeyChar) && this.TextLength - this.SelectionLength >= this.MaxLength)
			{
				this._toolTip.ShowBallonTip(PromptTextLengthMax);
				e.Handled = true;
			}
		}

		public event EventHandler<TextPasteEventArgs> TextPasting;

		protected virtual void OnTextPasting(TextPasteEventArgs e)
		{
			// With no subscriber, paste goes through unchecked, including the length check.
			if (TextPasting == null)
			{
				return;
			}

			TextPasting.Invoke(this, e);

			if (e.Handled)
			{
				this._toolTip.ShowBallonTip(PromptInvalidText);
			}
			else if ((this.TextLength - this.SelectionLength + e.Text.Length) > this.MaxLength)
			{
				e.Handled = true;
				this._toolTip.ShowBallonTip(PromptTextLengthMax);
			}
		}

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				// Returning without pasting drops the paste entirely. The text is pasted here, as
				// Mono's TextBox does nothing on WM_PASTE.
				case NativeMethods.WM_PASTE:
					TextPasteEventArgs e = new TextPasteEventArgs();
					OnTextPasting(e);
					if (!e.Handled && e.Text.Length != 0)
					{
						Paste(e.Text);
					}
					return;
			}
			base.WndProc(ref m);
		}
	}
}
