/*
 * Extends the support grid by inserting stiffness, Gap and Mu columns right after the node column
 * and setting the fill weights of all columns. In validation, the node column and the columns from
 * the group index onward go to the base class. The three inserted columns are parsed here.
 */
namespace DataLib
{
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using WinFormsExtension;
using System.ComponentModel;

public class RestraintView : SupportView
{
	#region Visual Studio Designer

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestraintView));
		GridViewStiffnessColumn colStiff = new GridViewStiffnessColumn(true);
		GridViewReal32Column colGap = new GridViewReal32Column();
		GridViewReal32Column colMu = new GridViewReal32Column();
		((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
		this.SuspendLayout();
		// 
		// colNode
		// 
		colNode.FillWeight = 5.85F;
		// 
		// colStiff
		// 
		resources.ApplyResources(colStiff, "colStiff");
		colStiff.Name = "colStiff";
		colStiff.FillWeight = 6.4F;
		// 
		// colGap
		// 
		resources.ApplyResources(colGap, "colGap");
		colGap.Name = "colGap";
		colGap.FillWeight = 5.2F;
		// 
		// colMu
		// 
		resources.ApplyResources(colMu, "colMu");
		colMu.Name = "colMu";
		colMu.FillWeight = 5.2F;
		//
		// colGroup
		//
		colGroup.FillWeight = 8.23F;
		//
		// colTable
		//
		colTable.FillWeight = 9.51F;
		//
		// colName
		//
		colName.FillWeight = 7.78F;
		//
		// colDesign
		//
		colDesign.FillWeight = 12;
		//
		// colComment
		//
		colComment.FillWeight = 40F;
		// 
		// RestraintView
		// 
		resources.ApplyResources(this, "$this");
		ColumnsInserter.InsertRange(Columns, ColIndexStiff,
													new System.Windows.Forms.DataGridViewColumn[] {
													  colStiff, colGap, colMu});
		((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		this.ResumeLayout(false);

	}

	#endregion

	public RestraintView() : base(false) => InitializeComponent();

	protected override void OnCellValidating(System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
	{
		if (e.RowIndex != NewRowIndex && ProcessEvents && IsCurrentCellInEditMode)
		{
			if (e.ColumnIndex == ColIndexNode || ColumnGroupIndex <= e.ColumnIndex)
				base.OnCellValidating(e);
			else
			{
				float value = 0;
				if (!ParseCellValidatingEventArgs(e, ref value))
					return;
				// Stiffness may be negative, but Gap and Mu must be at least 0.
				e.Cancel = ColIndexStiff < e.ColumnIndex && value < 0;
				if (e.Cancel)
					WinFormsExtension.MessageBox.Show(String.Format(DataLib.Properties.Resources.MsgValueMustBeGreaterOrEqualTo, "0",
																											 Columns[e.ColumnIndex].HeaderText));
			}
		}
	}

	/// <summary>
	/// These are the indexes after insertion: node is 0, the inserted columns are 1 to 3, and the
	/// base columns start at 4, so ColCount is 9.
	/// </summary>
	public const int ColIndexNode = 0;
	public const int ColIndexStiff = ColIndexNode + 1;
	public const int ColIndexGap = ColIndexStiff + 1;
	public const int ColIndexMu = ColIndexGap + 1;
	public const int ColIndexGropup = ColIndexMu + 1;
	public const int ColIndexTable = ColIndexGropup + 1;
	public const int ColIndexLabel = ColIndexTable + 1;
	public const int ColIndexDesign = ColIndexLabel + 1;
	public const int ColIndexComment = ColIndexDesign + 1;
	public const int ColCount = ColIndexComment + 1;

}
}
