/*
 * Dialog that asks for two values, adding a second label and text box to the base filter dialog.
 * As in the base, the constructor only creates the controls, and the overridden
 * InitializeComponent lays them all out from resources once the window handle exists.
 */
#region Using directives

using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace DataLib
{
	internal class BetweenNumbersDlg : FilterDialog
	{
		private IContainer components;
		private System.Windows.Forms.Label m_Label2;
		private System.Windows.Forms.TextBox textBox2;

		public BetweenNumbersDlg()
		{
			m_Label2 = new System.Windows.Forms.Label();
			textBox2 = new System.Windows.Forms.TextBox();
		}

		/// <summary>
		/// Ignores the text it is given, so label1 keeps only what its resources supply.
		/// </summary>
		public override string Label1
		{
			set
			{
			}
		}

		/// <summary>
		/// The second entered value, returned as typed, with no trimming or parsing.
		/// </summary>
		public override string Input2
		{
			get { return textBox2.Text; }
			set { textBox2.Text = value; }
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
		protected override void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BetweenNumbersDlg));
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.m_Label2, "m_Label2");
			this.m_Label2.Name = "m_Label2";
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";
			// 
			// textBox2
			// 
			resources.ApplyResources(this.textBox2, "textBox2");
			this.textBox2.Name = "textBox2";
			// 
			// BetweenNumbers
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.m_Label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BetweenNumbersDlg";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
