/*
 * Force-data grid that hides the design column and splits the width between the node and comment
 * columns at 30 to 70. Row validation checks the ForceDataView of the parent ForceViewControl. It
 * refuses the row while that view holds only its new-row placeholder. Otherwise
 * ForceDataView.ValidateAllRows(true) decides.
 */
namespace DataLib
{
    using System.Windows.Forms;

    using LibResource = Properties.Resources;
    using MessageBox = WinFormsExtension.MessageBox;

    /// <summary>
    /// DataGridView for <see cref="ForceDataView"/>.
    /// </summary>
    public class ForceView : ExtraDataView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ForceView"/> class.
        /// </summary>
        public ForceView()
        : base(excludeDisallowedUserKeys: false)
        {
            colDesign.Visible = false;
            colNode.FillWeight = 30;
            colComment.FillWeight = 70;
        }

        /// <summary>
        /// Custom validation.
        /// </summary>
        /// <param name="e">Event data.</param>
        protected override void
        OnRowValidating(DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex == NewRowIndex || !EnableRowValidating)
                return;

            ForceDataView forceDataView = ((ForceViewControl)ParentControl).ForceDataView;
            // Example: RowCount 1 with NewRowIndex 0 means the force view has no committed row
            // yet, so the edit is cancelled.
            e.Cancel = forceDataView.RowCount == 1 && forceDataView.NewRowIndex == 0;

            if (e.Cancel)
            {
                string msg = LibResource.MsgNoOperatingModeDefined;
                Rows[e.RowIndex].ErrorText = msg;
                MessageBox.Show(msg);
            }
            else
                e.Cancel = !forceDataView.ValidateAllRows(true);

            // On failure the cancelled arguments are still passed on through
            // RaiseRowValidatingEvent.
            if (!e.Cancel)
                Rows[e.RowIndex].ErrorText = null;
            else
                RaiseRowValidatingEvent(e);
        }
    }
}
