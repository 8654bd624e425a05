/*
 * A one-field filter dialog. It adds a text box to the base dialog's label and OK/Cancel buttons
 * and registers it as Control1, so Input1 reads and writes that box.
 */
using System.Windows.Forms;

namespace WinFormsExtension
{
	public class FilterDialog : FilterDialogBase
	{
		#region Конструкторы

		protected FilterDialog()
		{
			Construct();
		}

		public FilterDialog(DataGridViewColumn dataGridViewColumn)
		{
			Construct();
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

		private void Construct()
		{
			InitializeComponent();
			// This must happen before the handle exists, because the base layout step moves
			// Control1.
			Control1 = textBox1;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterDialog));
			textBox1 = new System.Windows.Forms.TextBox();
			SuspendLayout();
			// 
			// textBox1
			// 
			resources.ApplyResources(textBox1, "textBox1");
			textBox1.Name = "textBox1";
			// 
			// FilterDialog
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(textBox1);
			Name = "FilterDialog";
			ShowIcon = false;
			Controls.SetChildIndex(textBox1, 0);
			Controls.SetChildIndex(label1, 0);
			Controls.SetChildIndex(ButtonOk, 0);
			Controls.SetChildIndex(ButtonCancel, 0);
			ResumeLayout(false);
			PerformLayout();
		}

		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.TextBox textBox1;
		#endregion
	} // class FilterDialog
}
