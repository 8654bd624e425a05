/*
 * Shows a ten-column data grid whose row headers read LC plus the one-based row number, and keeps
 * double quotes out of the last column by blocking both quote keystrokes and pastes that contain a
 * quote. The constructor builds the columns from resources; OnEditingControlShowing then attaches
 * the two static filters whenever that column's editor opens.
 */
using System.Windows.Forms;
using System.Linq;
using WinFormsExtension;

namespace DataLib
{
    internal class SolveGridView : FillOnInsertGridView
    {
        public SolveGridView()
        {
            InitializeComponent();
        }

        internal override void OnRowHeaderCellValueNeeded(DataGridViewRowHeaderCell sender, DataGridViewCellValueEventArgs e)
        {
            // Row index 0 shows "LC1".
            e.Value = string.Format("LC{0}", e.RowIndex + 1);
        }

        // Solve DataGridView之備註欄位
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            // Only the last column, colNote in the AddRange order, filters double quotes;
            // reordering columns moves this filter.
            if (CurrentCellAddress.X == ColumnCount - 1)
            {
                // The cast throws if the last column's editor is not this text box type.
                var control = (WinFormsExtension.DataGridViewTextBoxEditingControl)e.Control;
                // The grid reuses its editing control, so remove the handler before adding it;
                // otherwise each edit adds another subscription.
                control.KeyPress -= OnEditingControlKeyPress;
                control.KeyPress += OnEditingControlKeyPress;
                control.TextPasting -= OnEditingControlTextPasting;
                control.TextPasting += OnEditingControlTextPasting;
            }

            base.OnEditingControlShowing(e);
        }

        private static void OnEditingControlTextPasting(object sender, TextPasteEventArgs e)
        {
            // A paste containing any quote is rejected whole, not stripped.
            e.Handled = e.Text.Any(c => c == '\"');
        }

        /// <summary>
        /// Only the quote key is suppressed; every other key passes through.
        /// </summary>
        private static void OnEditingControlKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = e.KeyChar == '\"';
        }
        
        /// <summary>
        /// Four columns share width by fill weight (sum 82.66), so colNote gets about 49.66/82.66 ≈
        /// 60% of the width left after the auto-sized columns.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolveGridView));
            GridViewComboBoxTextColumn colType = new GridViewComboBoxTextColumn();
            GridViewComboBoxTextColumn colMode = new GridViewComboBoxTextColumn();
            WinFormsExtension.DataGridViewTextBoxColumn colLoad = new WinFormsExtension.DataGridViewTextBoxColumn();
            GridViewComboBoxTextColumn colPend = new GridViewComboBoxTextColumn();
            DataGridViewCheckBoxColumn colFric = new DataGridViewCheckBoxColumn();
            GridViewComboBoxTextColumn colNls = new GridViewComboBoxTextColumn();
            DataGridViewCheckBoxColumn colHangStif = new DataGridViewCheckBoxColumn();
            DataGridViewCheckBoxColumn colPe = new DataGridViewCheckBoxColumn();
            DataGridViewCheckBoxColumn colSBP = new DataGridViewCheckBoxColumn();
            WinFormsExtension.DataGridViewTextBoxColumn colNote = new WinFormsExtension.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // colType
            // 
            colType.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            resources.ApplyResources(colType, "colType");
            colType.Name = "colType";
            colType.FillWeight = 11.55F;
            // 
            // colMode
            // 
            colMode.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            resources.ApplyResources(colMode, "colMode");
            colMode.Name = "colMode";
            colMode.FillWeight = 9.9F;
            // 
            // colLoad
            // 
            resources.ApplyResources(colLoad, "colLoad");
            colLoad.Name = "colLoad";
            colLoad.FillWeight = 11.55F;
            // 
            // colPend
            // 
            colPend.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            resources.ApplyResources(colPend, "colPend");
            colPend.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colPend.Name = "colPend";
            // 
            // colFric
            // 
            resources.ApplyResources(colFric, "colFric");
            colFric.Name = "colFric";
            colFric.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            // 
            // colNls
            // 
            colNls.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            resources.ApplyResources(colNls, "colNls");
            colNls.Name = "colNls";
            colNls.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            // 
            // colHangStif
            // 
            resources.ApplyResources(colHangStif, "colHangStif");
            colHangStif.Name = "colHangStif";
            colHangStif.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            // 
            // colPe
            // 
            resources.ApplyResources(colPe, "colPe");
            colPe.Name = "colPe";
            colPe.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            // 
            // colSBP
            // 
            resources.ApplyResources(colSBP, "colSBP");
            colSBP.Name = "colSBP";
            colSBP.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            // 
            // colNote
            // 
            resources.ApplyResources(colNote, "colNote");
            colNote.Name = "colNote";
            colNote.FillWeight = 49.66F;
            // 
            // SolveGridView
            // 
            this.Columns.AddRange(new DataGridViewColumn[] {colType, colMode, colLoad, colPend, colFric, colNls, colHangStif, colPe, colSBP, colNote});
            this.RowTemplate.DefaultHeaderCellType = typeof(DataGridViewRowHeaderCell);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
    }
}
