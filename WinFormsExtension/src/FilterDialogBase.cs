/*
 * Base dialog with a caption label, OK and Cancel buttons, and one or two input controls that
 * subclasses supply through Control1 and Control2; Input1 and Input2 pass through to their Text.
 * When the handle is created, the controls are shifted so the label fits.
 */
using System;
using System.Windows.Forms;

namespace WinFormsExtension
{
	public class FilterDialogBase : Form
	{
		#region Конструктор
		/// <summary>
		/// Конструктор
		/// </summary>
		protected FilterDialogBase()
		{
			InitializeComponent();
		} // FilterDialogBase()
		#endregion

		#region Защищенные свойства

		protected Control    Control1 { get; set; }
		protected Control    Control2 { get; set; }
		#endregion

		#region Открытые свойства

		public virtual string Label1
		{
			set { label1.Text = value; }
		}

		public virtual string Input1
		{
			get { return Control1.Text; }
			set { Control1.Text = value; }
		}

		public virtual string Input2
		{
			// Control2 is optional: without it, Input2 reads as empty and writes are dropped.
			get { return Control2 != null ? Control2.Text : string.Empty; }
			set { if (Control2 != null) Control2.Text = value; }
		}
		#endregion

		#region Переопределенные члены
		/// <summary>
		/// Сдвигаем все компоненты вправо по горизонтали, чтобы освободить
		/// место для текста label1
		/// </summary>
		/// <param name="e"></param>
		protected override void OnHandleCreated(EventArgs e)
		{
			if (DesignMode)
				return;

			var pt    = Control1.Location;
			var lrect = label1.Bounds;
			// Label right edge 80 and Control1 at X 60 give dx 26, so the form grows by 26 and
			// every input and button moves 26 right; a negative dx narrows the form instead. This
			// runs once, so text set later through Label1 is not re-measured.
			int dx    = lrect.Right + 6 - pt.X;

			Width   += dx;
			pt.X    += dx;
			Control1.Location = pt;
			if (Control2 != null)
			{
				pt = Control2.Location;
				pt.X += dx;
				Control2.Location = pt;
			}

			pt = ButtonCancel.Location;
			pt.X += dx;
			ButtonCancel.Location = pt;

			pt = ButtonOk.Location;
			pt.X += dx;
			ButtonOk.Location = pt;

			base.OnHandleCreated(e);
		}
		#endregion

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterDialogBase));
			label1 = new System.Windows.Forms.Label();
			ButtonOk = new System.Windows.Forms.Button();
			ButtonCancel = new System.Windows.Forms.Button();
			SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// ButtonOk
			// 
			ButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(ButtonOk, "ButtonOk");
			ButtonOk.Name = "ButtonOk";
			ButtonOk.UseVisualStyleBackColor = true;
			// 
			// ButtonCancel
			// 
			ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(ButtonCancel, "ButtonCancel");
			ButtonCancel.Name = "ButtonCancel";
			ButtonCancel.UseVisualStyleBackColor = true;
			// 
			// FilterDialogBase
			// 
			AcceptButton = ButtonOk;
			resources.ApplyResources(this, "$this");
			Controls.Add(ButtonCancel);
			Controls.Add(ButtonOk);
			Controls.Add(label1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FilterDialogBase";
			ResumeLayout(false);
			PerformLayout();
		}

		#region Закрытые компоненты

		protected Label label1;
		protected Button ButtonOk;
		protected Button ButtonCancel;
		#endregion
	} // class FilterDialogBase
}
