/*
 * An eleven-column grid of tee sections. A user who starts editing the new row gets an inserted
 * row instead, and a properties request raises the same begin-edit event as a normal edit.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataLib
{
	public class SectionTeeView : GridView
	{
		public SectionTeeView()
		{
			this.InitializeComponent();
		}

		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			// Typing into the new row is cancelled, and InsertRow(true) adds a row in its place.
			e.Cancel = e.RowIndex == this.NewRowIndex;
			if (e.Cancel)
				InsertRow(true);
			else
				RaiseCellBeginEditEvent(e);
		}

		protected override void OnProperties(DataGridViewCellValueEventArgs e)
		{
			RaiseCellBeginEditEvent(new DataGridViewCellCancelEventArgs(e.ColumnIndex, e.RowIndex));
		}

		#region Component Designer generated code
		/// <summary> 
		/// Initializes the component. Do not modify this method inside code editor
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SectionTeeView));
			DataLib.GridViewNameColumn _colName = new DataLib.GridViewNameColumn();
			System.Windows.Forms.DataGridViewTextBoxColumn _colDr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			System.Windows.Forms.DataGridViewTextBoxColumn _colTr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			System.Windows.Forms.DataGridViewTextBoxColumn _colLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
			System.Windows.Forms.DataGridViewTextBoxColumn _colBranch = new System.Windows.Forms.DataGridViewTextBoxColumn();
			System.Windows.Forms.DataGridViewTextBoxColumn _colDb = new System.Windows.Forms.DataGridViewTextBoxColumn();
			System.Windows.Forms.DataGridViewTextBoxColumn _colTb = new System.Windows.Forms.DataGridViewTextBoxColumn();
			System.Windows.Forms.DataGridViewTextBoxColumn _colHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
			System.Windows.Forms.DataGridViewTextBoxColumn _colWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
			System.Windows.Forms.DataGridViewTextBoxColumn _colMaterial = new System.Windows.Forms.DataGridViewTextBoxColumn();
			System.Windows.Forms.DataGridViewTextBoxColumn _colComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			//
			// _colName
			//
			resources.ApplyResources(_colName, "_colName");
			_colName.MaxInputLength = 8;
			_colName.Name = "_colName";
			_colName.FillWeight = 14.6F;
			//
			// _colDr
			//
			_colDr.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			resources.ApplyResources(_colDr, "_colDr");
			_colDr.Name = "_colDr";
			_colDr.FillWeight = 7.8F;
			//
			// _colTr
			//
			_colTr.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			resources.ApplyResources(_colTr, "_colTr");
			_colTr.Name = "_colTr";
			_colTr.FillWeight = 7.8F;
			//
			// _colLength
			//
			_colLength.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			resources.ApplyResources(_colLength, "_colLength");
			_colLength.Name = "_colLength";
			_colLength.FillWeight = 7.8F;
			//
			// _colBranch
			//
			resources.ApplyResources(_colBranch, "_colBranch");
			_colBranch.Name = "_colBranch";
			_colBranch.FillWeight = 15F;
			//
			// _colDb
			//
			_colDb.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			resources.ApplyResources(_colDb, "_colDb");
			_colDb.Name = "_colDb";
			_colDb.FillWeight = 7.8F;
			//
			// _colTb
			//
			_colTb.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			resources.ApplyResources(_colTb, "_colTb");
			_colTb.Name = "_colTb";
			_colTb.FillWeight = 7.8F;
			//
			// _colHeight
			//
			_colHeight.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			resources.ApplyResources(_colHeight, "_colHeight");
			_colHeight.Name = "_colHeight";
			_colHeight.FillWeight = 7.8F;
			//
			// _colWeight
			//
			_colWeight.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			resources.ApplyResources(_colWeight, "_colWeight");
			_colWeight.Name = "_colWeight";
			_colWeight.FillWeight = 7.8F;
			//
			// _colMaterial
			//
			resources.ApplyResources(_colMaterial, "_colMaterial");
			_colMaterial.Name = "_colMaterial";
			_colMaterial.FillWeight = 15F;
			//
			// _colComment
			//
			resources.ApplyResources(_colComment, "_colComment");
			_colComment.Name = "_colComment";
			_colComment.FillWeight = 34.5F;
			//
			// Columns
			//
			this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            _colName,
            _colDr,
            _colTr,
            _colLength,
            _colBranch,
            _colDb,
            _colTb,
            _colHeight,
            _colWeight,
            _colMaterial,
            _colComment});
			//
			// Properties
			//
			this.AddPropertiesItem();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
