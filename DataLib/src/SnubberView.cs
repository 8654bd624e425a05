/*
 * Sets up a support grid for snubbers by inserting its own columns at index 1 of the base grid,
 * hiding the base table and name columns and setting column fill weights. Edits to the gap, V0, B0
 * and Fl columns reject negative values with a message, and Dx to Dz cells are displayed with a
 * format chosen by the value's size. The grid refreshes whenever the layout display options
 * change.
 */
using MessageBox = WinFormsExtension.MessageBox;

namespace DataLib
{
    public class SnubberView : SupportView
    {
        /// <summary>
        /// These indices must match the insertion order at index 1 in InitializeComponent.
        /// </summary>
        public const int ColIndexType = 1;
        public const int ColIndexStiffness = 2;
        public const int ColIndexCorSyst = 3;
        public const int ColIndexDx = 4;
        public const int ColIndexDy = 5;
        public const int ColIndexDz = 6;
        public const int ColIndexGap = 7;
        public const int ColIndexV0 = 8;
        public const int ColIndexB0 = 9;
        public const int ColIndexFl = 10;
        public const int ColIndexElement = 11;

        public SnubberView()
        :
        base(true)
        {
            InitializeComponent();

            // Redraws the grid so that cells pick up changed display options.
            LayoutView.DisplayOptionsChanged +=
                new System.EventHandler((object sender, System.EventArgs args) => Refresh());
        }

        protected override void OnCellValidating(System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
        {
            // Skips the check for the new-row placeholder, while events are suppressed, and when
            // the cell is not being edited.
            if (e.RowIndex == NewRowIndex || !ProcessEvents || !IsCurrentCellInEditMode) return;
            // Only the gap, V0, B0 and Fl columns (7 to 10) get the non-negative check; every
            // other column falls back to the base validation.
            if (e.ColumnIndex < ColIndexGap || ColIndexFl < e.ColumnIndex)
            {
                base.OnCellValidating(e);
                return;
            }

            // When the text can't be parsed, the method returns without the range check.
            if (!ParseCellValidatingEventArgs(e, out float val)) return;

            // Zero is accepted; a negative value cancels the edit and keeps the cell in edit mode
            // until it is corrected.
            e.Cancel = val < 0;
            if (e.Cancel)
                MessageBox.Show(
                    string.Format(DataLib.Properties.Resources.MsgValueMustBeGreaterOrEqualTo,
                        0, Columns[e.ColumnIndex].HeaderText)
                );
        }

        protected override void OnCellFormatting(System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            // Only the Dx, Dy and Dz offset columns are reformatted; other cells keep the default
            // formatting.
            if (e.ColumnIndex < ColIndexDx || ColIndexDz < e.ColumnIndex) return;
            double d;
            // Only double and float values are reformatted; other value types keep the grid's
            // default text.
            switch (e.Value)
            {
                case double dblVal: d = dblVal; break;
                case float fltVal: d = fltVal; break;
                case null:
                case string _: return;
                default: return;
            }

            // Values with magnitude below 1 use the small-number format, so 0.5 and -0.5 use it
            // while 1.0 and -2.5 use the big one.
            e.Value = d.ToString(System.Math.Abs(d) < 1.0 ? LibNet.SmallNumberFormat : LibNet.BigNumberFormat);
            // Setting this tells the grid that the value is already final text and needs no
            // further formatting.
            e.FormattingApplied = true;
        }

        /// <summary>
        /// The order of the columns passed to InsertRange must match the ColIndex constants;
        /// reordering them would shift the ranges used for validation and formatting.
        /// </summary>
        private void InitializeComponent()
        {
            var rm = new System.ComponentModel.ComponentResourceManager(typeof(SnubberView));
            var colType = new GridViewComboBoxColumn();
            var colStif = new GridViewStiffnessColumn(true);
            var colCorSyst = new System.Windows.Forms.DataGridViewTextBoxColumn();
            var colDx = new GridViewReal32Column();
            var colDy = new GridViewReal32Column();
            var colDz = new GridViewReal32Column();
            var colGap = new GridViewReal32Column();
            var colV0 = new GridViewReal32Column();
            var colB0 = new GridViewReal32Column();
            var colFl = new GridViewReal32Column();
            var colElem = new GridViewElementColumn();

            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // colNode
            // 
            colNode.FillWeight = 6.58f;
            // 
            // colType
            // 
            rm.ApplyResources(colType, "colType");
            colType.Items.AddRange(new object[] { "LIN", "MCH", "HDR" });
            colType.Name = "colType";
            colType.FillWeight = 5.27f;
            // 
            // colStif
            // 
            rm.ApplyResources(colStif, "colStif");
            colStif.Name = "colStif";
            colStif.FillWeight = 6.58f;
            // 
            // colCorSyst
            // 
            rm.ApplyResources(colCorSyst, "colCorSyst");
            colCorSyst.Name = "colCorSyst";
            colCorSyst.FillWeight = 6.58f;
            // 
            // colDx
            // 
            rm.ApplyResources(colDx, "colDx");
            colDx.Name = "colDx";
            colDx.FillWeight = 5.25f;
            // 
            // colDy
            // 
            rm.ApplyResources(colDy, "colDy");
            colDy.Name = "colDy";
            colDy.FillWeight = 5.25f;
            // 
            // colDz
            // 
            rm.ApplyResources(colDz, "colDz");
            colDz.Name = "colDz";
            colDz.FillWeight = 5.25f;
            // 
            // colGap
            // 
            rm.ApplyResources(colGap, "colGap");
            colGap.Name = "colGap";
            colGap.FillWeight = 5.25f;
            // 
            // colV0
            // 
            rm.ApplyResources(colV0, "colV0");
            colV0.Name = "colV0";
            colV0.FillWeight = 5.25f;
            // 
            // colB0
            // 
            rm.ApplyResources(colB0, "colB0");
            colB0.Name = "colB0";
            colB0.FillWeight = 5.25f;
            // 
            // colFl
            // 
            rm.ApplyResources(colFl, "colFl");
            colFl.Name = "colFl";
            colFl.FillWeight = 5.25f;
            // 
            // colElem
            // 
            rm.ApplyResources(colElem, "colElem");
            colElem.Name = "colElem";
            colElem.FillWeight = 9.4f;
            // 
            // colGroup
            // 
            colGroup.FillWeight = 7.9f;
            // 
            // colDesign
            // 
            colDesign.FillWeight = 9.4f;
            // 
            // colComment
            // 
            colComment.FillWeight = 17.4f;
            // 
            // SnubberView
            // 
            rm.ApplyResources(this, "$this");
            colTable.Visible = false;
            colName.Visible = false;
            ColumnsInserter.InsertRange(Columns, ColIndexType, colType, colStif, colCorSyst, colDx, colDy, colDz, colGap, colV0, colB0, colFl, colElem);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);

        }
    }
}
