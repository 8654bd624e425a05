/*
 * Shows an exception chain as text in a read-only box, and lets the user copy it to the clipboard
 * or save it to a text file. The constructor formats each exception in the InnerException chain,
 * innermost first, into Report. ReportException builds a dialog, shows it modally and disposes it
 * once it closes.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

using WinFormsExtension.Properties;

namespace WinFormsExtension
{
	public class ExceptionReportDialog : Form
	{
		#region  file
		public ExceptionReportDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// e must not be null, because its InnerException is read at once.
		/// </summary>
		public ExceptionReportDialog(Exception e)
		{
			InitializeComponent();
			// n ends as the number of nested inner exceptions below e.
			int n = 0;
			var inner = e.InnerException;
			while (inner != null)
			{
				++n;
				inner = inner.InnerException;
			}

			var sb = new StringBuilder();
			// Each pass walks down from e, so the innermost exception is written first and e last.
			// Example: e → A → B gives B, A, e.
			while (0 <= n)
			{
				inner = e;
				for (int i=0; i<n; ++i)
					inner = inner.InnerException;

				// Each entry is "TypeName: Message" followed by the stack trace on its own line. A
				// null stack trace leaves an empty line.
				sb.AppendFormat("{0}: {1}", inner.GetType().Name, inner.Message);
				sb.AppendLine();
				sb.AppendLine(inner.StackTrace);
				--n;
			}
			Report = sb.ToString();
		}

		/// <summary>
		/// Blocks until the user closes the report.
		/// </summary>
		public static void ReportException(Exception e, IWin32Window owner = null)
		{
			using var dlg = new ExceptionReportDialog(e);
			dlg.ShowDialog(owner);
		}

		#endregion
		#region Обработчики

		private void OnCopyToClipboard(object sender, EventArgs e)
		{
			Clipboard.SetText(_textBox.Text);
		}

		private void OnSaveInFile(object sender, EventArgs e)
		{
			var saveDlg = new SaveFileDialog
				{
					OverwritePrompt = true,
					AddExtension    = true,
					DefaultExt      = "txt",
					Filter          = Resource.FileFilterTextFiles
				};
			// The text is written only when the user confirms. Cancelling writes nothing.
			if (DialogResult.OK == saveDlg.ShowDialog(this))
			{
				File.WriteAllText(saveDlg.FileName, _textBox.Text);
			}
		}
		#endregion
		#region Свойства

		public string Report
		{
			get { return _textBox.Text; }
			set { _textBox.Text = value; }
		}
		#endregion
		#region Переопределенные члены

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		} // Dispose()
		#endregion
		#region Закрытая часть

		/// <summary>
		/// The close button has no Click handler, because its DialogResult of Cancel is what closes
		/// the modal dialog.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionReportDialog));
			_textBox = new AutoScrollTextBox();
			System.Windows.Forms.PictureBox pictureBox = new System.Windows.Forms.PictureBox();
			System.Windows.Forms.Label label = new System.Windows.Forms.Label();
			System.Windows.Forms.Button buttonCopy = new System.Windows.Forms.Button();
			System.Windows.Forms.Button buttonSave = new System.Windows.Forms.Button();
			System.Windows.Forms.Button buttonClose = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)pictureBox).BeginInit();
			SuspendLayout();
			// 
			// pictureBox1
			// 
			resources.ApplyResources(pictureBox, "pictureBox1");
			pictureBox.Name = "pictureBox1";
			pictureBox.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(label, "label1");
			label.Name = "label1";
			// 
			// button1
			// 
			resources.ApplyResources(buttonCopy, "button1");
			buttonCopy.Name = "button1";
			buttonCopy.UseVisualStyleBackColor = true;
			buttonCopy.Click += new System.EventHandler(OnCopyToClipboard);
			// 
			// button2
			// 
			resources.ApplyResources(buttonSave, "button2");
			buttonSave.Name = "button2";
			buttonSave.UseVisualStyleBackColor = true;
			buttonSave.Click += new System.EventHandler(OnSaveInFile);
			// 
			// button3
			// 
			buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(buttonClose, "button3");
			buttonClose.Name = "button3";
			buttonClose.UseVisualStyleBackColor = true;
			// 
			// _textBox
			// 
			_textBox.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(_textBox, "_textBox");
			_textBox.Name = "_textBox";
			_textBox.ReadOnly = true;
			// 
			// ExceptionReportDialog
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(_textBox);
			Controls.Add(buttonClose);
			Controls.Add(buttonSave);
			Controls.Add(buttonCopy);
			Controls.Add(label);
			Controls.Add(pictureBox);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ExceptionReportDialog";
			((System.ComponentModel.ISupportInitialize)pictureBox).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		private System.ComponentModel.IContainer components;
		private AutoScrollTextBox _textBox;

		#endregion
	} // class ExceptionReportDialog
}
