/*
 * Presents loads in a grid whose cell values come from subscribers and go back to them through
 * events, keyed by an Int32 tag on each row. PopulateData sizes the grid and tags the rows, and
 * each cell then asks ValueNeeded for its value and read-only state. A shared ProcessEvents flag
 * turns forwarding off while rows are rebuilt or while nested requests would arise. Edits outside
 * Type are refused until Type holds a value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Win32Native;
using WinFormsExtension;

namespace DataLib
{
    public partial class VelriZaToLicadView: GridView
    {
        #region Constants

        /// <summary>
        /// These column indexes follow the order in which InitializeComponent adds the columns:
        /// Type, Load1, Load2, Sf, Note.
        /// </summary>
        public const Int32 ColumnType = 0;

        public const Int32 ColumnLoad1 = 1;

        public const Int32 ColumnLoad2 = 2;

        public const Int32 ColumnSf = 3;

        public const Int32 ColumnNote = 4;

        #endregion

        #region Events

        public event GridViewCtrlCellValueEventHandler ValueNeeded;

        public event GridViewCtrlCellValueEventHandler ValueValidating;

        public event GridViewCtrlRowEventHandler LoadInserted;

        public event GridViewCtrlCellValueEventHandler ValuePushed;

        public event GridViewCtrlRowEventHandler LoadValidating;

        public event GridViewCtrlRowEventHandler LoadDeleting;

        #endregion

        #region Ctors

        public VelriZaToLicadView()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates one more row than there are tags, so three tags give four rows with rows 0 to 2
        /// tagged and the last row untagged. Redraw and forwarding are off while the rows are
        /// created. They are turned back on before Refresh, so the visible cells are fetched
        /// through ValueNeeded.
        /// </summary>
        public void PopulateData(
            Int32[] tags)
        {
            NativeMethods.EnableControlRedraw(this, false);

            ProcessEvents = false;

            RowCount = tags.Length + 1;

            for (Int32 i = 0; i < tags.Length; i++)
                Rows[i].Tag = tags[i];

            NativeMethods.EnableControlRedraw(this, true);
            CurrentCell = null;

            ProcessEvents = true;

            Refresh();

            CurrentCell = Rows[0].Cells[0];
        }

        protected override void OnCellValueNeeded(
            DataGridViewCellValueEventArgs e)
        {
            if (!ProcessEvents)
                return;

            // Forwarding stays off while the handler runs and the cell is restyled, so a value
            // request raised meanwhile returns without calling ValueNeeded.
            ProcessEvents = false;

            GridViewCtrlCellValueEventArgs ea = new GridViewCtrlCellValueEventArgs(GetRowTag(e.RowIndex), e.ColumnIndex);

            ValueNeeded(this, ea);

            e.Value = ea.Value;
            DataGridViewCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];

            cell.ReadOnly = ea.ReadOnly;

            // Read-only cells are greyed out, and editable ones take back their column's colours,
            // which undoes an earlier grey.
            if (ea.ReadOnly)
            {
                cell.Style.ForeColor = SystemColors.GrayText;
                cell.Style.BackColor = SystemColors.ControlLight;
            }
            else
            {
                cell.Style.ForeColor = cell.OwningColumn.DefaultCellStyle.ForeColor;
                cell.Style.BackColor = cell.OwningColumn.DefaultCellStyle.BackColor;
            }

            ProcessEvents = true;
        }

        protected override void OnCellValidating(
            DataGridViewCellValidatingEventArgs e)
        {
            // Only a Sf cell in edit mode is checked: the edit goes through ParseFloatValue into
            // ea, and the handler's Cancel keeps the user in the cell.
            if (ProcessEvents &&
                e.ColumnIndex == ColumnSf &&
                IsCurrentCellInEditMode)
            {
                GridViewCtrlCellValueEventArgs ea =
                    new GridViewCtrlCellValueEventArgs(GetRowTag(e.RowIndex), e.ColumnIndex);

                GridViewControl.ParseFloatValue(e, ea);

                ValueValidating(this, ea);

                e.Cancel = ea.Cancel;
            }
        }

        protected override void OnCellBeginEdit(
            DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex != ColumnType && Rows[e.RowIndex].Cells[ColumnType].Value == null)
            {
                WinFormsExtension.MessageBox.Show(DataLib.Properties.Resources.LoadTypeIsNotDefined);
                e.Cancel = true;
                return;
            }

            // Starting an edit in the new row turns forwarding off during base, and afterwards the
            // flag is set true whatever its earlier value.
            if (e.RowIndex == NewRowIndex)
                ProcessEvents = false;

            base.OnCellBeginEdit(e);

            ProcessEvents = true;
        }

        protected override void OnUserAddedRow(
            DataGridViewRowEventArgs e)
        {
            // When the reported row is the new-row placeholder, the added load is the one above
            // it. With new row 3 the index passed is 2. Handlers get a row index here, not a tag.
            // Under Mono GridView holds the row back until editing begins in it; it is then the
            // current row and still the new one.
            if (CurrentCellAddresChanging) { base.OnUserAddedRow(e); return; }
            Int32 lIdx = e.Row.Index;
            if (0 < lIdx && lIdx == NewRowIndex && lIdx != CurrentCellAddress.Y)
                lIdx -= 1;

            // This path does not call base, so base UserAddedRow handlers are skipped.
            LoadInserted(this, new GridViewCtrlRowEventArgs(lIdx));
        }

        protected override void OnCellValuePushed(
            DataGridViewCellValueEventArgs e)
        {
            if (!ProcessEvents)
                return;

            GridViewCtrlCellValueEventArgs ea =
                new GridViewCtrlCellValueEventArgs(GetRowTag(e.RowIndex), e.ColumnIndex);

            // Only string Sf values are parsed, and any other value is passed as is.
            if (e.ColumnIndex == ColumnSf && e.Value is string)
                GridViewControl.ParseFloatValue(e, ea);
            else
                ea.Value = e.Value;

            // For combo box edits the handler also gets the chosen list index.
            if (EditingControl is System.Windows.Forms.ComboBox)
            {
                ea.SelectedIndex = ((System.Windows.Forms.ComboBox)EditingControl).SelectedIndex;
            }

            ValuePushed(this, ea);
        }

        protected override void OnRowValidating(
            DataGridViewCellCancelEventArgs e)
        {
            if (!ProcessEvents)
                return;

            DataGridViewRow row = Rows[e.RowIndex];
            GridViewCtrlRowEventArgs ea = new GridViewCtrlRowEventArgs(GetRowTag(e.RowIndex), row);

            LoadValidating(this, ea);
            // The handler's ErrorText is shown on the row, and its Cancel keeps the user in that
            // row.
            row.ErrorText = ea.ErrorText;

            e.Cancel = ea.Cancel;
        }

        protected override void OnUserDeletingRow(
            DataGridViewRowCancelEventArgs e)
        {
            Int32 lIdx = e.Row.Index;
            // Deleting at the new-row index reports the load just above it.
            if (lIdx == NewRowIndex)
                --lIdx;

            LoadDeleting(this, new GridViewCtrlRowEventArgs(GetRowTag(lIdx)));
        }

        #endregion

        #region Properties

        /// <summary>
        /// This property is write-only and hides or shows the Sf column.
        /// </summary>
        public bool ColumnSfVisible
        {
            set { Columns[ColumnSf].Visible = value; }
        }

        #endregion
    }
}
