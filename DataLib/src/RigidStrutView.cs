/*
 * Extends the support grid by inserting length, stiffness, Da, Dh and Dn columns at index 1 and
 * setting fill weights. Validation gives the node column and the columns from the group index
 * onward to the base class, and parses the inserted columns itself.
 */
namespace DataLib
{
using System;
using System.Windows.Forms;
using WinFormsExtension;

public class RigidStrutView : SupportView
{
	#region Visual Studio Designer

	private void InitializeComponent()
	{
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(RigidStrutView));
		var colLength = new GridViewReal32Column();
		var colStif = new GridViewStiffnessColumn(true);
		var colDa = new GridViewReal32Column();
		var colDh = new GridViewReal32Column();
		var colDn = new GridViewReal32Column();
		((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
		this.SuspendLayout();
		// 
		// colNode
		// 
		colNode.FillWeight = 6.7F;
		// 
		// colLength
		// 
		resources.ApplyResources(colLength, "colLength");
		colLength.Name = "colLength";
		colLength.FillWeight = 7;
		// 
		// colStif
		// 
		resources.ApplyResources(colStif, "colStif");
		colStif.Name = "colStif";
		colStif.FillWeight = 8.31F;
		// 
		// colDa
		// 
		resources.ApplyResources(colDa, "colDa");
		colDa.Name = "colDa";
		colDa.FillWeight = 6;
		// 
		// colDh
		// 
		resources.ApplyResources(colDh, "colDh");
		colDh.Name = "colDh";
		colDh.FillWeight = 6;
		// 
		// colDn
		//
		resources.ApplyResources(colDn, "colDn");
		colDn.Name = "colDn";
		colDn.FillWeight = 6;
		//
		// colGroup
		//
		colGroup.FillWeight = 12;
		//
		// colTable
		//
		colTable.FillWeight = 10.5F;
		//
		// colName
		//
		colName.FillWeight = 10;
		//
		// colDesign
		//
		colDesign.FillWeight = 10;
		//
		// colComment
		//
		colComment.FillWeight = 20;
		// 
		// RigidStrutView
		// 
		resources.ApplyResources(this, "$this");
		ColumnsInserter.InsertRange(Columns, ColIndexLength,
													new System.Windows.Forms.DataGridViewColumn[] {
													  colLength, colStif, colDa, colDh, colDn});
		((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		this.ResumeLayout(false);

	}

	#endregion

	public RigidStrutView() : base(false) => InitializeComponent();

	protected override void OnCellValidating(System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
	{
		if (e.RowIndex != NewRowIndex && ProcessEvents && IsCurrentCellInEditMode)
			if (e.ColumnIndex == ColIndexNode || ColumnGroupIndex <= e.ColumnIndex)
				base.OnCellValidating(e);
			else
			{
				float value = 0;
				if (!ParseCellValidatingEventArgs(e, ref value))
					return;
				// Only length must be at least 0. Stiffness and the three D columns accept
				// negative values.
				e.Cancel = e.ColumnIndex == ColIndexLength && value < 0;
				if (e.Cancel)
					WinFormsExtension.MessageBox.Show(String.Format(DataLib.Properties.Resources.MsgValueMustBeGreaterOrEqualTo, "0",
																											 Columns[e.ColumnIndex].HeaderText));
			}
	}

	/// <summary>
	/// These match the insertion order in InitializeComponent, starting right after the node
	/// column.
	/// </summary>
	public const int ColIndexLength = 1;
	public const int ColIndexStif = ColIndexLength + 1;
	public const int ColIndexDa = ColIndexStif + 1;
	public const int ColIndexDh = ColIndexDa + 1;
	public const int ColIndexDn = ColIndexDh + 1;

}
}
