/*
 * A find dialog that reports searches through the Find event instead of closing: the OK button
 * raises Find, and handlers read TextToFind and CaseSensitive from the sender. Cancel, or Escape
 * through CancelButton, closes the form.
 */
using System;
using System.Windows.Forms;

namespace WinFormsExtension
{
	public class FindDialog : Form
	{
		public FindDialog()
		{
			InitializeComponent();
		}

		#region Обработчики

		private void OnFindTextChanged(object sender, EventArgs e)
		{
			// The Find button works only while there is text. Setting TextToFind also runs this
			// check through TextChanged.
			_buttonOk.Enabled = _textBox.TextLength != 0;
		}

		private void OnFind(object sender, EventArgs e)
		{
			Find?.Invoke(this, EventArgs.Empty);
		}

		private void OnCancel(object sender, EventArgs e)
		{
			Close();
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
		}
		#endregion

		#region Свойства

		public string TextToFind
		{
			get { return _textBox.Text; }
			set { _textBox.Text = value; }
		}

		public bool CaseSensitive
		{
			get { return _checkBox.Checked; }
		}

		#endregion
		#region Событие

		public event EventHandler Find;

		#endregion
		#region Закрытая область

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindDialog));
			_buttonOk = new System.Windows.Forms.Button();
			_textBox = new System.Windows.Forms.TextBox();
			_checkBox = new System.Windows.Forms.CheckBox();
			System.Windows.Forms.Button buttonCancel = new System.Windows.Forms.Button();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			SuspendLayout();
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(buttonCancel, "buttonCancel");
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseVisualStyleBackColor = true;
			buttonCancel.Click += new System.EventHandler(OnCancel);
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// _buttonOk
			// 
			resources.ApplyResources(_buttonOk, "_buttonOk");
			_buttonOk.Name = "_buttonOk";
			_buttonOk.UseVisualStyleBackColor = true;
			_buttonOk.Click += new System.EventHandler(OnFind);
			// 
			// _textBox
			// 
			resources.ApplyResources(_textBox, "_textBox");
			_textBox.Name = "_textBox";
			_textBox.TextChanged += new System.EventHandler(OnFindTextChanged);
			// 
			// _checkBox
			// 
			resources.ApplyResources(_checkBox, "_checkBox");
			_checkBox.Name = "_checkBox";
			_checkBox.UseVisualStyleBackColor = true;
			// 
			// FindDialog
			// 
			AcceptButton = _buttonOk;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = buttonCancel;
			Controls.Add(_checkBox);
			Controls.Add(_textBox);
			Controls.Add(label1);
			Controls.Add(buttonCancel);
			Controls.Add(_buttonOk);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FindDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			ResumeLayout(false);
			PerformLayout();
		}

		private System.ComponentModel.IContainer components;
		private Button _buttonOk;
		private TextBox _textBox;
		private CheckBox _checkBox;
		#endregion
	}
}
