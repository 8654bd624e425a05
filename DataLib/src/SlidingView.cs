/*
 * Defines a sliding support grid that inserts stiffness, gap, friction and type columns after the
 * node column and checks edits to them. The constructor builds the columns through
 * InitializeComponent, and OnCellValidating then checks each edited cell, handing any column
 * outside the numeric range to the base validation.
 */
using System.ComponentModel;
using System.Windows.Forms;
using WinFormsExtension;

namespace DataLib
{
    /// <summary>
    /// Sliding support grid; its four columns are inserted at index 1, after colNode.
    /// </summary>
    public class SlidingView : SupportView
    {
        /// <summary>
        /// These indexes must match the order passed to ColumnsInserter.InsertRange, which starts
        /// inserting at ColIndexStif.
        /// </summary>
        public const int ColIndexStif = 1;
        public const int ColIndexGap = 2;
        public const int ColIndexMu = 3;
        public const int ColIndexType = 4;

        public SlidingView()
            : base(false)
        {
            InitializeComponent();
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            // No check is made on the new row, while events are suppressed, or when the cell is
            // not being edited.
            if (e.RowIndex == NewRowIndex || !ProcessEvents || !IsCurrentCellInEditMode)
                return;

            // The type combo box column skips validation.
            if (e.ColumnIndex == ColIndexType)
                return;

            // Numeric columns between the node column and ColumnGroupIndex are parsed here; other
            // columns fall to the base validation.
            if (e.ColumnIndex != ColIndexNode && ColumnGroupIndex > e.ColumnIndex)
            {
                float value = 0;
                if (!ParseCellValidatingEventArgs(e, ref value))
                    return;

                // Stiffness may be negative once it parses; gap and friction must be at least 0.
                if (e.ColumnIndex == ColIndexStif)
                    return;

                // For example, a gap of -0.5 cancels the edit and shows the message, while 0 is
                // accepted.
                e.Cancel = value < 0;
                if (e.Cancel)
                    WinFormsExtension.MessageBox.Show(string.Format(DataLib.Properties.Resources.MsgValueMustBeGreaterOrEqualTo, 0, Columns[e.ColumnIndex].HeaderText), null);
            }
            else
                base.OnCellValidating(e);
        }

        void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SlidingView));
            GridViewStiffnessColumn colStif = new GridViewStiffnessColumn(true);
            GridViewReal32Column colGap = new GridViewReal32Column();
            GridViewReal32Column colMu = new GridViewReal32Column();
            GridViewComboBoxColumn colType = new GridViewComboBoxColumn();
            ((ISupportInitialize)(this)).BeginInit();
            colNode.FillWeight = 9.88F;
            SuspendLayout();
            // 
            // colStif
            // 
            resources.ApplyResources(colStif, "colStif");
            colStif.Name = "colStif";
            colStif.FillWeight = 11.53F;
            // 
            // colGap
            // 
            resources.ApplyResources(colGap, "colGap");
            colGap.Name = "colGap";
            colGap.FillWeight = 9.88F;
            // 
            // colMu
            // 
            resources.ApplyResources(colMu, "colMu");
            colMu.Name = "colMu";
            colMu.FillWeight = 7.41F;
            // 
            // colType
            // 
            resources.ApplyResources(colType, "colType");
            colType.Items.AddRange(new object[] {
            "+/-",
            "-"});
            colType.Name = "colType";
            colType.FillWeight = 7.25f;
            // 
            // colGroup
            // 
            colGroup.FillWeight = 11.86F;
            // 
            // colTable
            // 
            colTable.FillWeight = 15.49F;
            // 
            // colName
            // 
            colName.FillWeight = 9.88F;
            // 
            // colDesign
            // 
            colDesign.FillWeight = 13.18F;
            // 
            // colComment
            // 
            colComment.FillWeight = 26F;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            ColumnsInserter.InsertRange(Columns, ColIndexStif, colStif, colGap, colMu, colType);
            RowTemplate.DefaultHeaderCellType = typeof(DataGridViewRowNumberedHeaderCell);
            ((ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);

        }
    }
}
