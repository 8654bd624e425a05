/*
 * A grid of load sets whose row headers number the rows as LS1, LS2 and so on, and whose last
 * column refuses the double-quote character whether it is typed or pasted.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataLib
{
	internal class PostView : FillOnInsertGridView
	{
		public PostView()
		{
			this.InitializeComponent();
		}

		internal override void OnRowHeaderCellValueNeeded(DataGridViewRowHeaderCell sender, DataGridViewCellValueEventArgs e)
		{
			// Row indices start at zero, so row 0 shows "LS1" and row 4 shows "LS5".
			e.Value = string.Format("LS{0}", e.RowIndex + 1);
		}

		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
		{
			// The last column is colNote, the fifth column added in InitializeComponent; only that
			// column gets the quote filter.
			if (CurrentCellAddress.X == this.ColumnCount - 1)
			{
				WinFormsExtension.DataGridViewTextBoxEditingControl editingControl = (WinFormsExtension.DataGridViewTextBoxEditingControl)e.Control;
				// The grid reuses its editing control, so each handler is removed before it is
				// added again; otherwise the handlers would pile up over repeated edits.
				editingControl.KeyPress -= this.OnEditingControlKeyPress;
				editingControl.KeyPress += this.OnEditingControlKeyPress;
				editingControl.TextPasting -= this.OnEditingControlTextPasting;
				editingControl.TextPasting += this.OnEditingControlTextPasting;
			}
			base.OnEditingControlShowing(e);
		}

		private void OnEditingControlTextPasting(object sender, WinFormsExtension.TextPasteEventArgs e)
		{
			// The paste is refused as a whole if any character is a quote; no text is inserted.
			e.Handled = e.Text.Any(c => c == '"');
		}

		private void OnEditingControlKeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = e.KeyChar == '"';
		}

		#region Component Designer generated code
		/// <summary> 
		/// Initializes the component. Do not modify this method inside code editor
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostView));
			WinFormsExtension.GridViewComboBoxTextColumn colType = new WinFormsExtension.GridViewComboBoxTextColumn();
			WinFormsExtension.GridViewComboBoxTextColumn colRule = new WinFormsExtension.GridViewComboBoxTextColumn();
			System.Windows.Forms.DataGridViewCheckBoxColumn colPrint = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			WinFormsExtension.DataGridViewTextBoxColumn colLoadSet = new WinFormsExtension.DataGridViewTextBoxColumn();
			WinFormsExtension.DataGridViewTextBoxColumn colNote = new WinFormsExtension.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			//
			// colType
			//
			colType.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			resources.ApplyResources(colType, "colType");
			colType.Name = "colType";
			colType.FillWeight = 9.65F;
			//
			// colRule
			//
			colRule.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			resources.ApplyResources(colRule, "colRule");
			colRule.Name = "colRule";
			colRule.FillWeight = 9.28F;
			//
			// colPrint
			//
			colPrint.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			resources.ApplyResources(colPrint, "colPrint");
			colPrint.Name = "colPrint";
			colPrint.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			//
			// colLoadSet
			//
			resources.ApplyResources(colLoadSet, "colLoadSet");
			colLoadSet.Name = "colLoadSet";
			colLoadSet.FillWeight = 20.05F;
			//
			// colNote
			//
			resources.ApplyResources(colNote, "colNote");
			colNote.Name = "colNote";
			colNote.FillWeight = 58.66F;
			//
			// $this
			//
			resources.ApplyResources(this, "$this");
			this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            colType,
            colRule,
            colPrint,
            colLoadSet,
            colNote});
			this.RowTemplate.DefaultHeaderCellType = typeof(DataLib.DataGridViewRowHeaderCell);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
