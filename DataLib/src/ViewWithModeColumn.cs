/*
 * A grid with a mode column whose row count is capped by ModeCount, which only OnModeCountChanged
 * sets. OnCellBeginEdit cancels editing in three cases: the master view's current row tag is 0,
 * the row index equals ModeCount (a message is shown), or the new row is entered outside column 0
 * (GVM_BEGINEDIT is posted instead). While the base begin-edit runs on the new row,
 * InCellBeginEdit is set so that InsertRow does not start another edit.
 */
using System.ComponentModel;
using System.Windows.Forms;
using WinFormsExtension;
using Win32Native;
using DataLib.Properties;
using static Win32Native.WinConst;

namespace DataLib
{
    /// <summary>
    /// Представление, имеющее столбец режима.
    /// </summary>
    public partial class ViewWithModeColumn : SlaveView
    {
        #region Constants

        /// <summary>
        /// Index of the InCellBeginEdit flag within the inherited BitFlags.
        /// </summary>
        private const int _inCellBeginEditBit = 8;

        #endregion

        #region Fields

        protected GridViewComboBoxTextColumn colMode;

        #endregion

        #region Constructing

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="ViewWithModeColumn"/> класса.
        /// </summary>
        public ViewWithModeColumn( )
        {
            InitializeComponent( );
        }

        #endregion

        #region Properties

        /// <summary>
        /// Возвращает или задает количество доступных режимов.
        /// </summary>
        private int ModeCount { get; set; }

        /// <summary>
        /// Возвращает или задает состояние нахождения в <see cref="OnCellBeginEdit(DataGridViewCellCancelEventArgs)"/> опрерации.
        /// </summary>
        protected bool InCellBeginEdit
        {
            get => BitFlags[_inCellBeginEditBit];
            set => BitFlags[_inCellBeginEditBit] = value;
        }

        #endregion

        #region Methods

        #region Overridden

        public override int InsertRow(bool belowCurrent)
        {
            int index = base.InsertRow(belowCurrent);
            this.CurrentCell = this[0, index];
            // InsertRow selects column 0 of the inserted row and starts editing only when not
            // reached from OnCellBeginEdit's new-row handling.
            if (!InCellBeginEdit) this.BeginEdit(true);
            return index;
        }

        protected override void OnContextMenuOpening(object sender, CancelEventArgs e)
        {
            base.OnContextMenuOpening(sender, e);
            // The &= keeps the item disabled if the base disabled it. Example: ModeCount 3 and
            // RowCount 4 give 3 < 3, which is false, so adding is disabled.
            ContextMenuStrip.Items["itemAddRow"].Enabled &= RowCount - 1 < ModeCount;
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = MasterView.CurrentRowTag == 0;
            if (e.Cancel) return;

            e.Cancel = e.RowIndex == ModeCount;
            if (e.Cancel)
            {
                WinFormsExtension.MessageBox.Show(
                    Resources.MsgNoUnusedModes,
                    null );
                return;
            }

            RaiseCellBeginEditEvent(e);
            if (e.Cancel) return;

            e.Cancel = e.RowIndex == NewRowIndex && e.ColumnIndex != 0;
            if (e.Cancel)
            {
                // Queues the message to this window's handle rather than editing during the
                // current event.
                NativeMethods.PostMessage( Handle, GVM_BEGINEDIT, 0, NewRowIndex );
                return;
            }

            InCellBeginEdit = e.RowIndex == NewRowIndex;
            base.OnCellBeginEdit(e);
            // Column 0 of a row whose tag is 0 is marked dirty as soon as editing starts.
            if (e.ColumnIndex == 0 && GetRowTag(e.RowIndex) == 0) NotifyCurrentCellDirty(true);
            InCellBeginEdit = false;
        }

        #endregion

        #region Actions

        public void OnModeCountChanged(ModeCountChangedEventArgs e)
        {
            ModeCount = e.ModeCount;
        }

        #endregion

        #endregion
    }
}
