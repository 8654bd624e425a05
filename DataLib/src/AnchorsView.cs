/*
 * Builds a grid view for anchor supports by adding six stiffness columns, release and
 * coordinate-system choices, two angles and an element column to the base columns, with text and
 * widths from resources.
 */
namespace DataLib
{
	public class AnchorsView : SupportView
	{
    #region Public fields

    /// <summary>
    /// The indices follow the order the columns are passed to InsertRange, which starts at 1:
    /// colStx is 1 and colElement is 11.
    /// </summary>
    public const int ColIndexStx = 1;
    public const int ColIndexSty = 2;
    public const int ColIndexStz = 3;
    public const int ColIndexSrx = 4;
    public const int ColIndexSry = 5;
    public const int ColIndexSrz = 6;
    public const int ColIndexRelease = 7;
    public const int ColIndexSystem = 8;
    public const int ColIndexFi = 9;
    public const int ColIndexTheta = 10;
    public const int ColIndexElement = 11;

    #endregion

    #region Constructors

    public AnchorsView() : base(false)
		{
			InitializeComponent();
		}
    #endregion
    
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnchorsView));
			GridViewStiffnessColumn colStx = new GridViewStiffnessColumn(true);
			GridViewStiffnessColumn colSty = new GridViewStiffnessColumn(true);
			GridViewStiffnessColumn colStz = new GridViewStiffnessColumn(true);
			GridViewStiffnessColumn colSrx = new GridViewStiffnessColumn(true); 
			GridViewStiffnessColumn colSry = new GridViewStiffnessColumn(true); 
			GridViewStiffnessColumn colSrz = new GridViewStiffnessColumn(true); 
			GridViewComboBoxColumn colRelease = new GridViewComboBoxColumn();
			GridViewComboBoxColumn colSystem = new GridViewComboBoxColumn();
			GridViewReal32Column colFi = new GridViewReal32Column();
			GridViewReal32Column colTheta = new GridViewReal32Column();
			GridViewElementColumn colElement = new GridViewElementColumn();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.colNode.FillWeight = 5.05F;
			// 
			// colStx
			// 
			resources.ApplyResources(colStx, "colStx");
			colStx.Name = "colStx";
			colStx.FillWeight = 5.05F;
			// 
			// colSty
			// 
			resources.ApplyResources(colSty, "colSty");
			colSty.Name = "colSty";
			colSty.FillWeight = 5.05F;
			// 
			// colStz
			// 
			resources.ApplyResources(colStz, "colStz");
			colStz.Name = "colStz";
			colStz.FillWeight = 5.05F;
			// 
			// colSrx
			// 
			resources.ApplyResources(colSrx, "colSrx");
			colSrx.Name = "colSrx";
			colSrx.FillWeight = 5.05F;
			// 
			// colSry
			// 
			resources.ApplyResources(colSry, "colSry");
			colSry.Name = "colSry";
			colSry.FillWeight = 5.05F;
			// 
			// colSrz
			// 
			resources.ApplyResources(colSrz, "colSrz");
			colSrz.Name = "colSrz";
			colSrz.FillWeight = 5.05F;
			// 
			// colRelease
			//
			resources.ApplyResources(colRelease, "colRelease");
			colRelease.Name = "colRelease";
			colRelease.Items.AddRange(new object[] { resources.GetString("ItemNo"), resources.GetString("ItemVertical"), resources.GetString("ItemTranslation"), resources.GetString("ItemAll") });
			colRelease.FillWeight = 6.09F;
      // 
      // colSystem
      // 
      resources.ApplyResources(colSystem, "colSystem");
			colSystem.Name = "colSystem";
			colSystem.Items.AddRange(new object[] { resources.GetString("ItemGlobal"), resources.GetString("ItemLocal") });
			colSystem.FillWeight = 5.49F;
			//
			// colFi
			//
			resources.ApplyResources(colFi, "colFi");
			colFi.Name = "colFi";
			colFi.FillWeight = 3.24F;
			//
			// colTheta
			//
			resources.ApplyResources(colTheta, "colTheta");
			colTheta.Name = "colTheta";
			colTheta.FillWeight = 4.51F;
			//
			// colElement
			// 
			resources.ApplyResources(colElement, "colElement");
			colElement.Name = "colElement";
			colElement.FillWeight = 8.12F;
			//
			// colGroup
			//
			this.colGroup.FillWeight = 5.64F;
			//
			// colTable
			//
			this.colTable.FillWeight = 7.52F;
			//
			// colName
			//
			this.colName.FillWeight = 4.06F;
			//
			// colDesign
			//
			this.colDesign.FillWeight = 9.99F;
			//
			// colComment
			//
			this.colComment.FillWeight = 9.99F;
			//
			// AnchorsView
			//
      ColumnsInserter.InsertRange(this.Columns, 1, new System.Windows.Forms.DataGridViewColumn[]
			  {
					colStx, 
					colSty, 
					colStz, 
					colSrx, 
					colSry, 
					colSrz, 
					colRelease,
					colSystem,
					colFi,
					colTheta,
					colElement
				});
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

  }
}
