/*
 * A grid view that depends on a master view. When the master's current row has tag 0, it drops to
 * one row, refuses cell edits and disables adding rows in its context menu.
 */
namespace DataLib
{
    public class SlaveView : GridView
    {
        GridView _masterView;

        internal GridView MasterView
        {
            get => _masterView;
            set
            {
                _masterView = value;
                // The handler reads MasterView on each event, so it always checks the view
                // assigned most recently.
                _masterView.CurrentRowChanged += new GridViewCtrlRowEventHandler(OnMasterViewCurrentRowChanged);
            }
        }
        void OnMasterViewCurrentRowChanged(object sender, GridViewCtrlRowEventArgs args)
        {
            // Other tags leave the row count as it is.
            if (MasterView.CurrentRowTag == 0)
                RowCount = 1;
        }

        protected override void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip.Items["itemAddRow"].Enabled = MasterView.CurrentRowTag != 0;
            ContextMenuStrip.Items["itemDeleteRow"].Enabled = RowCount > 1;
        }
        protected override void OnCellBeginEdit(System.Windows.Forms.DataGridViewCellCancelEventArgs e)
        {
            // The base handler runs only for edits that are allowed to go ahead.
            e.Cancel = (MasterView.CurrentRowTag == 0);
            if (!e.Cancel)
                base.OnCellBeginEdit(e);
        }
    }
}
