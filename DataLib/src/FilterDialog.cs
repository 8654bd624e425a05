/*
 * Modal dialog that reads one value under a caption, with OK and Cancel buttons. Layout comes from
 * resources when the handle is created; the text box and both buttons are then moved right so the
 * box starts 6 pixels past the label's right edge, and the form widens by the same amount.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace DataLib
{
	internal class FilterDialog : Form
	{
		private IContainer components;
		protected Label label1;
		protected TextBox textBox1;
		protected Button buttonOk;
		protected Button buttonCancel;

		public FilterDialog()
		{
			buttonOk = new Button();
			buttonCancel = new Button();
			label1 = new Label();
			textBox1 = new TextBox();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			InitializeComponent();
			base.OnHandleCreated(e);
		}

		public virtual string Label1
		{
			set
			{
				label1.Text = value;
			}
		}

		public string Input1
		{
			get { return textBox1.Text; }
		}

		/// <summary>
		/// The base has no second box, so this returns an empty string and ignores any set value.
		/// </summary>
		public virtual string Input2
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージースリソースが dispose される場合 true、dispose されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで変更しないでください。
		/// </summary>
		protected virtual void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterDialog));
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			buttonOk.Name = "buttonOk";
			buttonOk.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			label1.Name = "label1";
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			textBox1.Name = "textBox1";
			// 
			// FilterDialog
			// 
			AcceptButton = buttonOk;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = buttonCancel;
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "FilterDialog";
			ShowIcon = false;
			// 
			// Adjust Position
			// 
			System.Drawing.Point leftAnchor = textBox1.Location;
			int delta = label1.Bounds.Right + 6 - leftAnchor.X;
			Width += delta;
			leftAnchor.X += delta;
			textBox1.Location = leftAnchor;
			leftAnchor = buttonCancel.Location;
			leftAnchor.X += delta;
			buttonCancel.Location = leftAnchor;
			leftAnchor = buttonOk.Location;
			leftAnchor.X += delta;
			buttonOk.Location = leftAnchor;
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion
	}
}
