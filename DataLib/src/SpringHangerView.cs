/*
 * Grid view derived from SupportView that adds fourteen spring hanger columns and exposes
 * constants for their positions. InitializeComponent inserts the new columns as one block starting
 * at ColIndexDesign, and IsSupport asks SpringHangerDesignNeeded subscribers for a per-cell
 * answer.
 */
using System.ComponentModel;
using System.Windows.Forms;
using WinFormsExtension;

namespace DataLib
{
	/// <summary>
	///     Grid view to show the list of support elements
	/// </summary>
	public class SpringHangerView : SupportView
	{
		public SpringHangerView() : base(true)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Asks the SpringHangerDesignNeeded handler through the event argument's Value. There must
		/// be a subscriber that sets a bool, or this throws.
		/// </summary>
		private bool IsSupport(int colIndex, int rowIndex)
		{
			var arg = new DataGridViewCellValueEventArgs(colIndex, rowIndex);
			SpringHangerDesignNeeded(this, arg);
			return (bool)arg.Value;
		}

		/// <summary>
		/// Sets fill weights on inherited columns as well as new ones, then inserts the new block
		/// between BeginInit and EndInit.
		/// </summary>
		private void InitializeComponent()
		{
		    var resources = new ComponentResourceManager(typeof(SpringHangerView));
		    var colSubtype = new WinFormsExtension.DataGridViewTextBoxColumn();
			var colNc = new GridViewInt32Column();
			var colP = new GridViewReal32Column();
			var colS = new GridViewReal32Column();
			var colCat = new WinFormsExtension.DataGridViewTextBoxColumn();
			var colSize = new WinFormsExtension.DataGridViewTextBoxColumn();
			var colType = new WinFormsExtension.DataGridViewTextBoxColumn();
			var colPmax = new GridViewReal32Column();
			var colPmin = new GridViewReal32Column();
			var colLength = new GridViewReal32Column();
			var colPvar = new GridViewReal32Column();
			var colPfac = new GridViewReal32Column();
			var colZmax = new WinFormsExtension.DataGridViewTextBoxColumn();
			var colLock = new DataGridViewCheckBoxColumn();

			((ISupportInitialize)this).BeginInit();
			SuspendLayout();
			// 
			// colNode
			// 
			colNode.FillWeight = 5.12f;
			// 
			// colDesign
			// 
			resources.ApplyResources(colSubtype, "colDesign");
			colSubtype.Name = "colConstruct";
			colSubtype.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			colSubtype.FillWeight = 9.85f;
			// 
			// colNc
			// 
			resources.ApplyResources(colNc, "colNc");
			colNc.Name = "colNc";
			colNc.FillWeight = 5.4f;
			// 
			// colP
			// 
			resources.ApplyResources(colP, "colP");
			colP.Name = "colP";
			colP.DefaultValue = -1f;
			colP.FillWeight = 5.4f;
			// 
			// colS
			// 
			resources.ApplyResources(colS, "colS");
			colS.Name = "colS";
			colS.FillWeight = 5.4f;
			// 
			// colCat
			// 
			resources.ApplyResources(colCat, "colCat");
			colCat.Name = "colCat";
			colCat.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			colCat.FillWeight = 10.4f;
			// 
			// colSize
			// 
			resources.ApplyResources(colSize, "colSize");
			colSize.Name = "colSize";
			colSize.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			colSize.FillWeight = 10.4f;
			// 
			// colType
			// 
			resources.ApplyResources(colType, "colType");
			colType.Name = "colType";
			colType.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			colType.FillWeight = 7.23f;
			// 
			// colPmax
			// 
			resources.ApplyResources(colPmax, "colPmax");
			colPmax.Name = "colPmax";
			colPmax.FillWeight = 5f;
			// 
			// colPmin
			// 
			resources.ApplyResources(colPmin, "colPmin");
			colPmin.Name = "colPmin";
			colPmin.FillWeight = 5f;
			// 
			// colLength
			// 
			resources.ApplyResources(colLength, "colLength");
			colLength.Name = "colLength";
			colLength.FillWeight = 5f;
			// 
			// colPvar
			// 
			resources.ApplyResources(colPvar, "colPvar");
			colPvar.Name = "colPvar";
			colPvar.FillWeight = 5f;
			// 
			// colPfac
			// 
			resources.ApplyResources(colPfac, "colPfac");
			colPfac.Name = "colPfac";
			colPfac.FillWeight = 5f;
			// 
			// colZmax
			// 
			resources.ApplyResources(colZmax, "colZmax");
			colZmax.Name = "colZmax";
			colZmax.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			colZmax.FillWeight = 5f;
			// 
			// colLock
			// 
			resources.ApplyResources(colLock, "colLock");
			colLock.Name = "colLock";
			colLock.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			// 
			// colGroup
			// 
			colGroup.FillWeight = 9.6f;
			// 
			// colTable
			// 
			colTable.FillWeight = 13.53f;
			// 
			// colName
			// 
			colName.FillWeight = 7.36f;
			// 
			// colDesign
			// 
			colDesign.FillWeight = 10.5f;
			// 
			// colComment
			// 
			colComment.FillWeight = 24f;
			// 
			// SpringHangerView
			// 
			resources.ApplyResources(this, "$this");
			// 
			// Columns
			// 
			ColumnsInserter.InsertRange(Columns, ColIndexDesign, new DataGridViewColumn[] { colSubtype, colNc, colP, colS, colCat, colSize, colType, colPmax, colPmin, colLength, colPvar, colPfac, colZmax, colLock });
			((ISupportInitialize)this).EndInit();
			ResumeLayout(false);
		}

		public event DataGridViewCellValueEventHandler SpringHangerDesignNeeded;

		/// <summary>
		/// These indexes must match the insertion order below, which places the new columns from
		/// position 1 onward.
		/// </summary>
		public const int ColIndexDesign = 1;
		/// <summary>
		/// Each index is 1 plus the column's place in the inserted array. For example, colP is
		/// third, so it lands at 1 + 2 = 3.
		/// </summary>
		public const int ColIndexNc = 2;
		public const int ColIndexP = 3;
		public const int ColIndexS = 4;
		public const int ColIndexCat = 5;
		public const int ColIndexSize = 6;
		public const int ColIndexType = 7;
		public const int ColIndexPmax = 8;
		public const int ColIndexPmin = 9;
		public const int ColIndexLength = 10;
		public const int ColIndexPvar = 11;
		public const int ColIndexPfac = 12;
		public const int ColIndexZmax = 13;
		public const int ColIndexLock = 14;
	}
}
