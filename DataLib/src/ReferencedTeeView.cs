/*
 * Ten tee columns are built and inserted at ColIndexType into the columns ExtraDataView provides,
 * and the inherited node, design and comment columns get new fill weights.
 */
namespace DataLib
{
using System.Collections.Generic;
using System.Windows.Forms;

using WinFormsExtension;
using System.ComponentModel;

/// <summary>
/// Tee columns are inserted after the node column that ExtraDataView already provides.
/// </summary>
public class ReferencedTeeView : ExtraDataView
{
	#region Visual Studio Designer

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReferencedTeeView));
		System.Windows.Forms.DataGridViewTextBoxColumn colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
		System.Windows.Forms.DataGridViewTextBoxColumn colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
		GridViewReal32Column colDr = new GridViewReal32Column();
		GridViewReal32Column colTr = new GridViewReal32Column();
		GridViewReal32Column colLength = new GridViewReal32Column();
		GridViewReal32Column colDb = new GridViewReal32Column();
		GridViewReal32Column colTb = new GridViewReal32Column();
		GridViewReal32Column colHeight = new GridViewReal32Column();
		System.Windows.Forms.DataGridViewTextBoxColumn colBranch = new System.Windows.Forms.DataGridViewTextBoxColumn();
		System.Windows.Forms.DataGridViewTextBoxColumn colWeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
		((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
		this.SuspendLayout();
		// 
		// colNode
		// 
		colNode.FillWeight = 6.01F;
		// 
		// colType
		// 
		resources.ApplyResources(colType, "colType");
		colType.Name = "colType";
		colType.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
		colType.FillWeight = 6.45F;
		// 
		// colName
		// 
		resources.ApplyResources(colName, "colName");
		colName.Name = "colName";
		colName.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
		colName.FillWeight = 5.84F;
		// 
		// colDr
		// 
		resources.ApplyResources(colDr, "colDr");
		colDr.Name = "colDr";
		colDr.FillWeight = 4.7F;
		// 
		// colTr
		// 
		resources.ApplyResources(colTr, "colTr");
		colTr.Name = "colTr";
		colTr.FillWeight = 4.7F;
		// 
		// colLength
		// 
		resources.ApplyResources(colLength, "colLength");
		colLength.Name = "colLength";
		colLength.FillWeight = 5.75F;
		//
		// colDb
		// 
		resources.ApplyResources(colDb, "colDb");
		colDb.Name = "colDb";
		colDb.FillWeight = 4.7F;
		//
		// colTb
		// 
		resources.ApplyResources(colTb, "colTb");
		colTb.Name = "colTb";
		colTb.FillWeight = 4.7F;
		//
		// colHeight
		// 
		resources.ApplyResources(colHeight, "colHeight");
		colHeight.Name = "colHeight";
		colHeight.FillWeight = 5.75F;
		// 
		// colBranch
		// 
		resources.ApplyResources(colBranch, "colBranch");
		colBranch.Name = "colBranch";
		colBranch.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
		colBranch.FillWeight = 12F;
		// 
		// colWeight
		// 
		resources.ApplyResources(colWeight, "colWeight");
		colWeight.Name = "colWeight";
		colWeight.FillWeight = 4.7F;
		// 
		// colDesign
		// 
		colDesign.FillWeight = 11.15F;
		// 
		// colComment
		// 
		colComment.FillWeight = 19.77F;
		// 
		// ReferencedTeeView
		// 
		resources.ApplyResources(this, "$this");
		ColumnsInserter.InsertRange(Columns, ColIndexType,
											 new System.Windows.Forms.DataGridViewColumn[] {
												colType, colName, colDr, colTr,
												colLength, colDb, colTb, colHeight,
												colBranch, colWeight});
		((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		this.ResumeLayout(false);

	}

	#endregion

	public ReferencedTeeView() : base(true)
	{
		InitializeComponent();
	}

	/// <summary>
	/// Offsets follow the insert position 1 and the array order passed to InsertRange.
	/// </summary>
	public const int ColIndexNode = 0;
	/// <summary>
	/// Type sits at 1, so the ten inserted columns run from 1 to 10, for example Weight = 1 + 9 =
	/// 10.
	/// </summary>
	public const int ColIndexType = ColIndexNode + 1;
	public const int ColIndexName = ColIndexType + 1;
	public const int ColIndexDr = ColIndexName + 1;
	public const int ColIndexTr = ColIndexDr + 1;
	public const int ColIndexLength = ColIndexTr + 1;
	public const int ColIndexDb = ColIndexLength + 1;
	public const int ColIndexTb = ColIndexDb + 1;
	public const int ColIndexHeight = ColIndexTb + 1;
	public const int ColIndexBranch = ColIndexHeight + 1;
	public const int ColIndexWeight = ColIndexBranch + 1;

}
}
