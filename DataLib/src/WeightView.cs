/*
 * Builds a grid that adds a weight column and dX, dY and dZ offset columns after the inherited
 * node column, and checks them while they are edited. InitializeComponent inserts the four columns
 * at index 1, so the ColIndex constants match their positions, and it hides the design column.
 * OnCellValidating parses the edited text as a float and rejects only negative weights. Node,
 * design and later columns go to the base validation.
 */
using System.Windows.Forms;
using WinFormsExtension;
using DataLib.Properties;

namespace DataLib
{
    public class WeightView : ExtraDataView
    {
        /// <summary>
        /// Index 0 is the inherited node column, so the weight column comes right after it.
        /// </summary>
        public const int ColIndexWeight = 1;
        public const int ColIndex_dX = ColIndexWeight + 1;
        public const int ColIndex_dY = ColIndex_dX + 1;
        public const int ColIndex_dZ = ColIndex_dY + 1;

        #region Constructor

        public WeightView() : base(false)
        {
            InitializeComponent();
        }

        #endregion

        #region Events handling

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            // Skip the new-row placeholder, suppressed events and cells not being edited.
            if (e.RowIndex == NewRowIndex || !ProcessEvents || !IsCurrentCellInEditMode)
                return;

            // The node column and the design column onward get the base validation; only weight
            // and offsets are parsed here.
            if (e.ColumnIndex == ColIndexNode || ColumnDesignIndex <= e.ColumnIndex)
            {
                base.OnCellValidating(e);
                return;
            }

            float val = 0;
            // When parsing fails, this method returns without setting e.Cancel itself.
            if (!this.ParseCellValidatingEventArgs(e, ref val))
                return;

            // Only the weight must be non-negative; the dX, dY and dZ offsets accept any sign.
            e.Cancel = e.ColumnIndex == ColIndexWeight && val < 0;
            if (e.Cancel)
                WinFormsExtension.MessageBox.Show(string.Format(Resources.MsgValueMustBeGreaterOrEqualTo, "0",
                    this.Columns[e.ColumnIndex].HeaderText), null);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(WeightView));
            var colWeight = new GridViewReal32Column();
            var col_dX = new GridViewReal32Column();
            var col_dY = new GridViewReal32Column();
            var col_dZ = new GridViewReal32Column();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            colNode.FillWeight = 8F;
            SuspendLayout();
            // 
            // colWeight
            // 
            resources.ApplyResources(colWeight, "colWeight");
            colWeight.Name = "colWeight";
            colWeight.FillWeight = 9F;
            // 
            // col_dX
            // 
            resources.ApplyResources(col_dX, "col_dX");
            col_dX.Name = "col_dX";
            col_dX.FillWeight = 9F;
            // 
            // col_dY
            // 
            resources.ApplyResources(col_dY, "col_dY");
            col_dY.Name = "col_dY";
            col_dY.FillWeight = 9F;
            // 
            // col_dZ
            // 
            resources.ApplyResources(col_dZ, "col_dZ");
            col_dZ.Name = "col_dZ";
            col_dZ.FillWeight = 9F;
            // 
            // colComment
            // 
            colComment.FillWeight = 56F;
            // 
            // colDesign
            // 
            colDesign.Visible = false;
            // 
            // WeightView
            // 
            resources.ApplyResources(this, "$this");
            ColumnsInserter.InsertRange(Columns, ColIndexWeight, colWeight, col_dX, col_dY, col_dZ);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
