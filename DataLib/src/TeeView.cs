/*
 * Builds a grid that adds seventeen columns after the inherited node column and lets callers show
 * only as many stress index columns as are in use. InitializeComponent creates the columns and
 * inserts them at ColIndexType in the same order as the ColIndex constants. The StressIndexesCount
 * setter then toggles the visibility of Si1..Si10 by those constants, so the insertion order and
 * the constants must change together.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace DataLib
{
    public class TeeView : ExtraDataView
    {
        /// <summary>
        /// These constants must match the order passed to ColumnsInserter.InsertRange at position
        /// 1.
        /// </summary>
        public const int ColIndexNode = 0;
        public const int ColIndexType = ColIndexNode + 1;
        public const int ColIndexDb = ColIndexType + 1;
        public const int ColIndexTb = ColIndexDb + 1;
        public const int ColIndexDr = ColIndexTb + 1;
        public const int ColIndexTr = ColIndexDr + 1;
        public const int ColIndexCr = ColIndexTr + 1;
        public const int ColIndexTw = ColIndexCr + 1;
        public const int ColIndexSi1 = ColIndexTw + 1;
        /// <summary>
        /// Ten stress index columns, Si1 through Si10, follow Tw with consecutive indexes.
        /// </summary>
        public const int ColIndexSi10 = ColIndexSi1 + 9;

        /// <summary>
        /// Holds the last count applied, so that setting the same count again leaves the columns
        /// untouched.
        /// </summary>
        private int _stressIndexesCount;

        /// <summary>
        /// InitializeComponent must run before StressIndexesCount is set, because the setter reads
        /// Columns by index.
        /// </summary>
        public TeeView()
            : base(true)
        {
            InitializeComponent();
            // -1 matches no valid count, so the first assignment always applies visibility.
            _stressIndexesCount = -1;
        }

        #region Methods

        public int StressIndexesCount
        {
            get { return _stressIndexesCount; }
            set
            {
                if (value == _stressIndexesCount)
                    return;

                _stressIndexesCount = value;
                // Columns from ColIndexSi1 up to ColIndexSi1 + value - 1 are shown and the rest up
                // to ColIndexSi10 are hidden; e.g. value 3 shows Si1..Si3 and hides Si4..Si10.
                // Value must stay in 0..10 or Columns[i] goes out of range.
                int index = ColIndexSi1 + value;
                for (int i = ColIndexSi1; i < index; i++)
                    Columns[i].Visible = true;

                for (int i = index; i <= ColIndexSi10; i++)
                    Columns[i].Visible = false;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Fill weights are relative shares of the grid width, so each column's width depends on
        /// the weights of the columns that are visible.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(TeeView));
            var colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            var colDb = new GridViewReal32Column();
            var colTb = new GridViewReal32Column();
            var colDr = new GridViewReal32Column();
            var colTr = new GridViewReal32Column();
            var colCr = new GridViewReal32Column();
            var colTw = new GridViewReal32Column();
            var colSi1 = new GridViewReal32Column();
            var colSi2 = new GridViewReal32Column();
            var colSi3 = new GridViewReal32Column();
            var colSi4 = new GridViewReal32Column();
            var colSi5 = new GridViewReal32Column();
            var colSi6 = new GridViewReal32Column();
            var colSi7 = new GridViewReal32Column();
            var colSi8 = new GridViewReal32Column();
            var colSi9 = new GridViewReal32Column();
            var colSi10 = new GridViewReal32Column();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // colNode
            // 
            colNode.FillWeight = 5.5F;
            // 
            // colType
            // 
            resources.ApplyResources(colType, "colType");
            colType.Name = "colType";
            colType.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            colType.FillWeight = 6.4F;
            // 
            // colDb
            // 
            resources.ApplyResources(colDb, "colDb");
            colDb.Name = "colDb";
            colDb.FillWeight = 4.35F;
            // 
            // colTb
            // 
            resources.ApplyResources(colTb, "colTb");
            colTb.Name = "colTb";
            colTb.FillWeight = 4.35F;
            // 
            // colDr
            // 
            resources.ApplyResources(colDr, "colDr");
            colDr.Name = "colDr";
            colDr.FillWeight = 4.35F;
            // 
            // colTr
            // 
            resources.ApplyResources(colTr, "colTr");
            colTr.Name = "colTr";
            colTr.FillWeight = 4.35F;
            // 
            // colCr
            // 
            resources.ApplyResources(colCr, "colCr");
            colCr.Name = "colCr";
            colCr.FillWeight = 4.35F;
            // 
            // colTw
            // 
            resources.ApplyResources(colTw, "colTw");
            colTw.Name = "colTw";
            colTw.FillWeight = 4.35F;
            // 
            // colSi1
            // 
            resources.ApplyResources(colSi1, "colSi1");
            colSi1.Name = "colSi1";
            colSi1.FillWeight = 5.85F;
            // 
            // colSi2
            // 
            resources.ApplyResources(colSi2, "colSi2");
            colSi2.Name = "colSi2";
            colSi2.FillWeight = 5.85F;
            // 
            // colSi3
            // 
            resources.ApplyResources(colSi3, "colSi3");
            colSi3.Name = "colSi3";
            colSi3.FillWeight = 5.85F;
            // 
            // colSi4
            // 
            resources.ApplyResources(colSi4, "colSi4");
            colSi4.Name = "colSi4";
            colSi4.FillWeight = 5.85F;
            // 
            // colSi5
            // 
            resources.ApplyResources(colSi5, "colSi5");
            colSi5.Name = "colSi5";
            colSi5.FillWeight = 5.85F;
            // 
            // colSi6
            // 
            resources.ApplyResources(colSi6, "colSi6");
            colSi6.Name = "colSi6";
            colSi6.FillWeight = 5.85F;
            // 
            // colSi7
            // 
            resources.ApplyResources(colSi7, "colSi7");
            colSi7.Name = "colSi7";
            colSi7.FillWeight = 5.85F;
            // 
            // colSi8
            // 
            resources.ApplyResources(colSi8, "colSi8");
            colSi8.Name = "colSi8";
            colSi8.FillWeight = 5.85F;
            // 
            // colSi9
            // 
            resources.ApplyResources(colSi9, "colSi9");
            colSi9.Name = "colSi9";
            colSi9.FillWeight = 5.85F;
            // 
            // colSi10
            // 
            resources.ApplyResources(colSi10, "colSi10");
            colSi10.Name = "colSi10";
            colSi10.FillWeight = 5.85F;
            // 
            // colDesign
            // 
            colDesign.FillWeight = 10.36F;
            // 
            // colComment
            // 
            colComment.FillWeight = 17.45F;
            // 
            // TeeView
            // 
            resources.ApplyResources(this, "$this");
            ColumnsInserter.InsertRange(Columns, ColIndexType,
                colType, colDb, colTb,
                colDr, colTr, colCr, colTw,
                colSi1, colSi2, colSi3, colSi4,
                colSi5, colSi6, colSi7, colSi8,
                colSi9, colSi10);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
