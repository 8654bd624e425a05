/*
 * Provides a two-tab editor. The spectra tab holds a set grid, a spectrum grid and three X/Y/Z
 * curve grids. The accelerogram tab holds a set grid, an accelerogram grid and a grid of three
 * file paths with a relative-path checkbox. The grids store no data themselves. The grid events
 * for needing, validating, pushing and deleting values are forwarded to public events, keyed by
 * row tag, curve index or file row, and the host answers through the event args. A pushed value
 * may come back with a new tag, which is written onto the row. The inherited ProcessEvents flag is
 * turned off around bulk row changes so these handlers return at once. Edits in a child grid first
 * create any missing parent set and spectrum or accelerogram rows. A failed validation sets
 * _validatingCanceled, which blocks switching tabs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataLib.Properties;
using Microsoft.VisualC.MFC;
using Win32Native;
using WinFormsExtension;
using Message = DataLib.Properties.Resources;

namespace DataLib
{
    /// <summary>
    /// Relies on members it does not declare, such as ActiveView, ProcessEvents, GetCurrentRowTag,
    /// PopulateGridViewData, ParseFloatValue, OnValidatingFailed and the splitter ratio helpers,
    /// which come from GridViewControl.
    /// </summary>
    public class AccelSpectraViewControl : GridViewControl
    {
        /// <summary>
        /// Set to true only when a cell or row validation fails outside paste mode, or when a name
        /// or value is left empty. Cleared at the start of every cell or row validation.
        /// OnTabPageDeselecting reads it.
        /// </summary>
        private bool _validatingCanceled;

        /// <summary>
        /// Splits the spectra set grid from splitHorzSpectra, which in turn splits the spectrum
        /// grid from the panel holding the three curve grids.
        /// </summary>
        private SplitContainer splitVertSpectra;
        private SplitContainer splitHorzSpectra;
        /// <summary>
        /// Splits the accelerogram set grid from the area with the accelerogram grid, the checkbox
        /// and the files grid.
        /// </summary>
        private SplitContainer splitVertAccel;
        /// <summary>
        /// The two set grids share the SetView type, so the handlers tell them apart only by
        /// reference.
        /// </summary>
        private SetView _spectraSetView;
        private SpectraView _spectraView;
        /// <summary>
        /// The three curve grids map to ids 0, 1 and 2 through GetSpectrumId, and in their events
        /// that id takes the place of a row tag.
        /// </summary>
        private DiagramEdit _specEditX;
        private DiagramEdit _specEditY;
        private DiagramEdit _specEditZ;
        private TabControl _tabControl;
        private SetView _accelSetView;
        private AccelView _accelView;
        /// <summary>
        /// Its rows are identified by row index rather than tag, and OnRelativePathsChanged treats
        /// it as holding exactly three rows.
        /// </summary>
        private AccelFilesView _accelFilesView;
        /// <summary>
        /// When checked, a browsed file is stored in relative form. It is also set from the form of
        /// each path the host shows.
        /// </summary>
        private CheckBox _checkBoxRelativePaths;

        /// <summary>
        /// Built once for the class and searched by OnEditingControlKeyPress for each typed
        /// character.
        /// </summary>
        private static readonly string _invalidPathChars = new string(Path.GetInvalidPathChars());

        #region View access

        /// <summary>
        /// Holds the grid that was active on the tab not shown. OnTabPageSelected swaps it with
        /// ActiveView.
        /// </summary>
        private GridView InactiveView { get; set; }

        #endregion

        #region Events

        #region Spectra Grid events

        /// <summary>
        /// For the events below, a Needed handler fills args.Value and a Validating handler may set
        /// args.Cancel. A Pushed handler stores the value and may return a tag in args.Tag. A
        /// Deleting handler may veto through args.Cancel.
        /// </summary>
        public event GridViewCtrlCellValueEventHandler SpectraSetNameNeeded;
        public event GridViewCtrlCellValueEventHandler SpectraSetNameValidating;
        public event GridViewCtrlCellValueEventHandler SpectraSetNamePushed;
        public event GridViewCtrlRowEventHandler SpectraSetDeleting;
        public event GridViewCtrlCellValueEventHandler SpectrumValueNeeded;
        public event GridViewCtrlCellValueEventHandler SpectrumValueValidating;
        public event GridViewCtrlCellValueEventHandler SpectrumValuePushed;
        public event GridViewCtrlRowEventHandler SpectrumDeleting;
        public event GridViewCtrlCellValueEventHandler SpectrumDataNeeded;
        public event GridViewCtrlCellValueEventHandler SpectrumDataValidating;
        public event GridViewCtrlRowEventHandler SpectrumDataInserted;
        public event GridViewCtrlCellValueEventHandler SpectrumDataPushed;
        public event GridViewCtrlRowEventHandler SpectrumDataDeleting;
        public event GridViewCtrlRowEventHandler SpectrumDataRowValidating;
        public event GridViewCtrlCurrentCellChangedEventHandler CurrentSpectraSetChanged;
        public event GridViewCtrlCurrentCellChangedEventHandler CurrentSpectrumChanged;
        /// <summary>
        /// Raised with the curve index of the drop target and the dropped text.
        /// </summary>
        public event GridViewCtrlDragDropEventHandler SpectrumDragDropEvent;

        #endregion

        #region Accel grid events

        public event GridViewCtrlCellValueEventHandler AccelSetNameNeeded;
        public event GridViewCtrlCellValueEventHandler AccelSetNameValidating;
        public event GridViewCtrlCellValueEventHandler AccelSetNamePushed;
        public event GridViewCtrlRowEventHandler AccelSetDeleting;
        public event GridViewCtrlCellValueEventHandler AccelValueNeeded;
        public event GridViewCtrlCellValueEventHandler AccelValueValidating;
        public event GridViewCtrlCellValueEventHandler AccelValuePushed;
        public event GridViewCtrlRowEventHandler AccelDeleting;
        /// <summary>
        /// Identified by files-grid row index. The cell shows args.Value, while the checkbox logic
        /// reads args.Name.
        /// </summary>
        public event GridViewCtrlCellValueEventHandler AccelFilePathNeeded;
        public event GridViewCtrlCellValueEventHandler AccelFilePathPushed;
        public event GridViewCtrlCurrentCellChangedEventHandler CurrentAccelSetChanged;
        public event GridViewCtrlCurrentCellChangedEventHandler CurrentAccelChanged;
        /// <summary>
        /// Raised with the files-grid row index under the drop point and the dropped text.
        /// </summary>
        public event GridViewCtrlDragDropEventHandler AccelDragDropEvent;
        /// <summary>
        /// Asked for the browse dialog's starting folder when the clicked row has no path yet. The
        /// result is read from args.Value as a string.
        /// </summary>
        public event GridViewCtrlCellValueEventHandler AccelDirectoryNeeded;

        #endregion

        #endregion

        #region Construction

        /// <summary>
        /// InitializeComponent runs first, because the assignments below use the grids and the
        /// checkbox it creates.
        /// </summary>
        public AccelSpectraViewControl()
        {
            InitializeComponent();
            // The set grids start active: spectra sets on the visible tab and accelerogram sets on
            // the hidden one.
            ActiveView = _spectraSetView;
            InactiveView = _accelSetView;
            // Starts checked, so a file picked with the browse button is stored in relative form
            // unless a displayed absolute path has cleared the box.
            CheckRelativePath = true;
        }

        /// <summary>
        /// The setter turns events off so that changing the box only shows a state and does not
        /// convert the stored paths.
        /// </summary>
        private bool CheckRelativePath {
            get => _checkBoxRelativePaths.Checked;
            set {
                ProcessEvents = false;
                _checkBoxRelativePaths.Checked = value;
                // Events are switched back on whatever their state was before, so ProcessEvents is
                // true after this setter even when a caller had turned it off.
                ProcessEvents = true;
            }
        }

        /// <summary>
        /// The cast relies on tab order: the spectra page is index 0 and the accelerogram page
        /// index 1, matching the order they are added in InitializeComponent.
        /// </summary>
        public AccelSpectraTab ActiveTab => (AccelSpectraTab) _tabControl.SelectedIndex;

        #endregion

        #region Implementation

        #region General grid methods

        /// <summary>
        /// Tag of the spectrum grid's current row, read through the base helper. OnUserAddedRow
        /// reads 0 as meaning no spectrum is current.
        /// </summary>
        public int CurrentSpectrum => GetCurrentRowTag(_spectraView);

        public int CurrentAccel => GetCurrentRowTag(_accelView);

        /// <summary>
        /// Tag of the current accelerogram set. SelectedAccelsCount reads 0 as meaning no set.
        /// </summary>
        public int CurrentAccelSet => GetCurrentRowTag(_accelSetView);

        /// <summary>
        /// With no current set (tag 0) nothing is selected. Otherwise the current row counts even
        /// when no full row is selected, so the result is at least 1.
        /// </summary>
        public int SelectedAccelsCount => 0 == CurrentAccelSet ? 0 : Math.Max(1, _accelView.SelectedRows.Count);

        /// <summary>
        /// Gives files-grid row indices, not tags. For example, with full rows 2 and 0 selected and
        /// row 0 holding no path, the result is [2].
        /// </summary>
        public int[] SelectedAccelFiles
        {
            get
            {
                // Any selection left in the files grid while another grid is active is ignored.
                if (ActiveView != _accelFilesView) return new int[0];
                // Full-row selection is used when there is one. Otherwise selected cells in the
                // path column are used. Empty paths are skipped and indices are sorted ascending.
                return 0 < _accelFilesView.SelectedRows.Count
                    ? _accelFilesView.SelectedRows.Cast<DataGridViewRow>()
                        .Where(r => !string.IsNullOrEmpty(r.Cells[0].Value?.ToString())).Select(r => r.Index)
                        .OrderBy(i => i).ToArray()
                    : _accelFilesView.SelectedCells.Cast<DataGridViewCell>().Where(c =>
                            c.OwningColumn.Index == 0 && !string.IsNullOrEmpty(c.Value?.ToString())).Select(c => c.RowIndex)
                        .OrderBy(i => i).ToArray();
            }
        }

        /// <summary>
        /// Tags come from the accelerogram grid only while it is the active grid. Otherwise the
        /// array is empty.
        /// </summary>
        public int[] SelectedAccels => ActiveView == _accelView ? _accelView.SelectedTags : new int[0];

        /// <summary>
        /// Lists every tag except the new row's, in grid order. Each data row must carry an int tag
        /// for the cast to succeed.
        /// </summary>
        public int[] AllAccels => _accelView.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
            .Select(r => (int) r.Tag).ToArray();

        /// <summary>
        /// Like SelectedAccels, this is empty unless the accelerogram set grid is active.
        /// </summary>
        public int[] SelectedAccelSets => ActiveView == _accelSetView ? _accelSetView.SelectedTags : new int[0];

        #endregion

        #region Spectra grid properties

        /// <summary>
        /// Shared by the spectrum grid and the spectra set grid. When the grid must shrink, for
        /// example RowCount 6 with count 3, all rows are removed before RowCount is set to 4.
        /// Growing only raises RowCount.
        /// </summary>
        private static void SetSpectraCount(GridView view, int count)
        {
            if (count + 1 < view.RowCount)
                view.Rows.Clear();

            // One extra row for the grid's new row, so count 4 gives RowCount 5. The getters
            // subtract it again.
            view.RowCount = count + 1;
        }

        /// <summary>
        /// The setter leaves ProcessEvents as it is, unlike SpectraSetCount, so the forwarding
        /// handlers stay active while rows change.
        /// </summary>
        public int SpectraCount {
            get => _spectraView.RowCount - 1;
            set => SetSpectraCount(_spectraView, value);
        }

        public int SpectraSetCount {
            get => _spectraSetView.RowCount - 1;
            set {
                ProcessEvents = false;
                SetSpectraCount(_spectraSetView, value);
                ProcessEvents = true;
            }
        }

        /// <summary>
        /// A read-only curve grid has no new row, so nothing is subtracted. Six rows give 5 when
        /// editable, and five rows give 5 when read-only.
        /// </summary>
        public int SpectrumCountX {
            get => _specEditX.RowCount - (_specEditX.ReadOnly ? 0 : 1);
            set => SetSpectrumRowCount(_specEditX, value);
        }

        public int SpectrumCountY {
            get => _specEditY.RowCount - (_specEditY.ReadOnly ? 0 : 1);
            set => SetSpectrumRowCount(_specEditY, value);
        }

        public int SpectrumCountZ {
            get => _specEditZ.RowCount - (_specEditZ.ReadOnly ? 0 : 1);
            set => SetSpectrumRowCount(_specEditZ, value);
        }

        /// <summary>
        /// SetSpectrumRowCount and the count getters read this flag to decide whether a trailing
        /// new row belongs to the grid.
        /// </summary>
        public bool SpectrumReadOnlyX {
            get => _specEditX.ReadOnly;
            set => SetSpectrumReadOnly(_specEditX, value);
        }

        public bool SpectrumReadOnlyY {
            get => _specEditY.ReadOnly;
            set => SetSpectrumReadOnly(_specEditY, value);
        }

        public bool SpectrumReadOnlyZ {
            get => _specEditZ.ReadOnly;
            set => SetSpectrumReadOnly(_specEditZ, value);
        }

        /// <summary>
        /// Puts the same text on every column and enables cell tooltips, so any cell of the curve
        /// grid shows it.
        /// </summary>
        private static void SetSpectrumToolTipText(DiagramEdit edit, string text)
        {
            edit.ShowCellToolTips = true;
            foreach (DataGridViewColumn col in edit.Columns)
            {
                col.ToolTipText = text;
            }
        }

        /// <summary>
        /// Write-only, since no tooltip getter exists for the curve grids.
        /// </summary>
        public string SpectrumToolTipTextX {
            set => SetSpectrumToolTipText(_specEditX, value);
        }

        public string SpectrumToolTipTextY {
            set => SetSpectrumToolTipText(_specEditY, value);
        }

        public string SpectrumToolTipTextZ {
            set => SetSpectrumToolTipText(_specEditZ, value);
        }

        #endregion

        /// <summary>
        /// True while the spectrum grid sits on its new row, that is, before a spectrum exists for
        /// that row.
        /// </summary>
        public bool IsNewSpectrum => _spectraView.CurrentRow.IsNewRow;

        public bool IsNewSpectraSet => _spectraSetView.CurrentRow.IsNewRow;

        /// <summary>
        /// Tag of the spectra set grid's current row, read through the same base helper as the
        /// other Current properties.
        /// </summary>
        public int CurrentSpectraSet => GetCurrentRowTag(_spectraSetView);

        public int[] AllSpectra => _spectraView.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
            .Select(r => (int) r.Tag).ToArray();

        public bool IsNewAccel => _accelView.CurrentRow.IsNewRow;

        public bool IsNewAccelSet => _accelSetView.CurrentRow.IsNewRow;

        /// <summary>
        /// Covers only the spectra tab. The accelerogram tab's horizontal splitter is fixed in
        /// InitializeComponent and has no ratio property.
        /// </summary>
        public double SplitterRatioHeight {
            get => GetSplitContainerRatioHeight(splitHorzSpectra);
            set => SetSplitContainerRatioHeight(splitHorzSpectra, value);
        }

        public double SpectraSplitterRatioWidth {
            get => GetSplitContainerRatioWidth(splitVertSpectra);
            set => SetSplitContainerRatioWidth(splitVertSpectra, value);
        }

        public double AccelSplitterRatioWidth {
            get => GetSplitContainerRatioWidth(splitVertAccel);
            set => SetSplitContainerRatioWidth(splitVertAccel, value);
        }

        /// <summary>
        /// Counts selected tags only while the spectrum grid is active, and 0 otherwise.
        /// </summary>
        public int SelectedSpectraCount => ActiveView == _spectraView ? _spectraView.SelectedTagCount : 0;

        public int SelectedSpectraSetCount => ActiveView == _spectraSetView ? _spectraSetView.SelectedTagCount : 0;

        public int[] SelectedSpectra => ActiveView == _spectraView ? _spectraView.SelectedTags : new int[0];

        public int[] SelectedSpectraSets => ActiveView == _spectraSetView ? _spectraSetView.SelectedTags : new int[0];

        public int[] SelectedCurves {
            get {
                // Curves are only reported while a curve grid is active. A curve is included if it
                // has data and either more than one of its cells is selected or it is the active
                // grid.
                if ((ActiveView == _spectraSetView) || (ActiveView == _spectraView)) return new int[0];

                // Indices 0, 1 and 2 stand for X, Y and Z as in GetSpectrumId. A grid holding only
                // its new row has count 0 and is skipped. For example, with Y active and holding
                // rows, and X holding rows with three cells selected, the result is [0, 1].
                var selected = new ArrayList(3);
                if ((SpectrumCountX != 0) && (_specEditX.SelectedCells.Count > 1 || ActiveView == _specEditX))
                    selected.Add(0);
                if ((SpectrumCountY != 0) && (_specEditY.SelectedCells.Count > 1 || ActiveView == _specEditY))
                    selected.Add(1);
                if ((SpectrumCountZ != 0) && (_specEditZ.SelectedCells.Count > 1 || ActiveView == _specEditZ))
                    selected.Add(2);
                // ToArray with typeof(int) builds an int array that can be cast straight to int[].
                return (int[]) selected.ToArray(typeof(int));
            }
        }

        /// <summary>
        /// Gives -1 when the active grid is not one of the curve grids.
        /// </summary>
        public int CurrentSpectrumDataId => GetSpectrumId(ActiveView);

        #region Spectra general editing and population

        /// <summary>
        /// Read-only also stops rows from being added or deleted.
        /// </summary>
        private static void SetSpectrumReadOnly(GridView edit, bool readOnly)
        {
            edit.ReadOnly = readOnly;
            edit.AllowUserToAddRows = !readOnly;
            edit.AllowUserToDeleteRows = !readOnly;
        }

        /// <summary>
        /// Rebuilds the spectrum grid through the base helper, then moves each curve grid's current
        /// cell back to its top-left cell.
        /// </summary>
        public void PopulateSpectra(int[] ptrs)
        {
            PopulateGridViewData(_spectraView, ptrs);
            // Each curve grid always has at least one row (its new row), so the first cell exists.
            _specEditX.CurrentCell = _specEditX.Rows[0].Cells[0];
            _specEditY.CurrentCell = _specEditY.Rows[0].Cells[0];
            _specEditZ.CurrentCell = _specEditZ.Rows[0].Cells[0];
        }

        /// <summary>
        /// Hooked to the set grids, the spectrum grid, the accelerogram grid and the files grid. In
        /// the files grid only the path column, column 0, gets the key filter.
        /// </summary>
        private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only the WinFormsExtension text box editing control is handled. Any other editing
            // control is left without a filter.
            var tbEdit = e.Control as WinFormsExtension.DataGridViewTextBoxEditingControl;
            if (tbEdit == null) return;

            // ReSharper disable once PossibleNullReferenceException
            if ((sender == _accelFilesView) && (((GridView) sender).CurrentCellAddress.X != 0)) return;
            // The editing control is reused between edits, so the handler is removed before it is
            // added to keep it from being attached twice.
            tbEdit.KeyPress -= OnEditingControlKeyPress;
            tbEdit.KeyPress += OnEditingControlKeyPress;
        }

        /// <summary>
        /// Handled set to true stops the character from reaching the box. This applies to names and
        /// values in every grid wired above, not only to paths.
        /// </summary>
        private void OnEditingControlKeyPress(object sender, KeyPressEventArgs e)
        {
            // Characters that are not valid in a path are dropped as they are typed.
            e.Handled = 0 <= _invalidPathChars.IndexOf(e.KeyChar);
        }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            // Only Unicode text is accepted for a drop.
            e.Effect = e.Data.GetDataPresent(DataFormats.UnicodeText) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Hooked only to the three curve grids and the files grid. A drop that does not land on a
        /// cell is ignored.
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            var gridView = sender as GridView;
            // ReSharper disable once PossibleNullReferenceException
            if (false == gridView.CellAddressFromPoint(new Point(e.X, e.Y), out var cellAddress, true)) return;

            // OnDragEnter admits only drops carrying Unicode text, so the cast reads that text.
            var text = (string) e.Data.GetData(DataFormats.UnicodeText);
            var args = new GridViewCtrlDragDropEventArgs(GetDragDropTargetId(sender, cellAddress), text);
            // The target grid gets focus before the host handles the drop.
            gridView.Focus();
            // The files grid raises the accelerogram event, and every other wired grid, which can
            // only be a curve grid, raises the spectrum event.
            if (sender == _accelFilesView)
                AccelDragDropEvent.Invoke(this, args);
            else
                SpectrumDragDropEvent.Invoke(this, args);
        }

        /// <summary>
        /// Used by the SpectrumCountX, Y and Z setters. The current row count is compared the same
        /// way those getters compute it.
        /// </summary>
        private void SetSpectrumRowCount(DiagramEdit specEdit, int count)
        {
            if (specEdit.RowCount - (specEdit.ReadOnly ? 0 : 1) == count)
            {
                // With the same count (the rows, less the new row of an editable grid), a refresh
                // makes the grid ask for every value again.
                specEdit.Refresh();
            }
            else
            {
                // With events off, CellValueNeeded returns at once, so the host is not asked for
                // values while the rows are rebuilt.
                ProcessEvents = false;
                // Shrinking removes every row before RowCount rebuilds them. Growing keeps the
                // existing rows and appends more.
                if (count < specEdit.RowCount)
                    specEdit.Rows.Clear();

                // Read-only curve grids get no trailing new row; editable ones get one extra. For
                // count 5 that gives 5 rows read-only and 6 editable.
                specEdit.RowCount = specEdit.ReadOnly ? count : count + 1;
                // As in the other setters, events are switched on here regardless of their earlier
                // state.
                ProcessEvents = true;
            }
        }

        public void DeleteContents()
        {
            // Every grid goes back to just its new row. With events off the host is not asked for
            // values during the reset.
            ProcessEvents = false;

            // Curve grids are reset first, then the spectrum and set grids, then the accelerogram
            // grids.
            _specEditX.RowCount = 1;
            _specEditY.RowCount = 1;
            _specEditZ.RowCount = 1;
            _spectraView.RowCount = 1;
            _spectraSetView.RowCount = 1;
            _accelView.RowCount = 1;
            _accelSetView.RowCount = 1;
            // The files grid keeps its rows and is only repainted.
            _accelFilesView.Refresh();
            // The checkbox goes back to its starting state through the property, so no stored path
            // is converted.
            CheckRelativePath = true;
            ProcessEvents = true;
        }

        protected override void InsertRow(bool belowCurrent)
        {
            // A read-only grid, such as a read-only curve grid, never takes an inserted row.
            if (ActiveView.ReadOnly) return;

            if (ActiveTab == AccelSpectraTab.TabSpectra)
            {
                // A spectrum or curve row can only be inserted once its set exists, and a curve
                // row also needs an existing spectrum. Set rows can always be inserted.
                if ((ActiveView != _spectraSetView) && (_spectraSetView.CurrentRow.IsNewRow ||
                    ((ActiveView != _spectraView) && _spectraView.CurrentRow.IsNewRow))) return;
            }
            else
            {
                // The files grid never takes inserted rows. An accelerogram row needs an existing
                // set.
                if ((ActiveView == _accelFilesView) ||
                    ((ActiveView == _accelView) && _accelSetView.CurrentRow.IsNewRow)) return;
            }

            // Once the parent checks pass, the grid's own InsertRow places the row below or above
            // the current one as belowCurrent says.
            ActiveView.InsertRow(belowCurrent);
        }

        #endregion

        #region Spectra event forwarding

        /// <summary>
        /// Curve grids map to 0, 1, 2 for X, Y, Z. Every other grid maps to -1.
        /// </summary>
        private int GetSpectrumId(object view) => view == _specEditX ? 0 : view == _specEditY ? 1 : view == _specEditZ ? 2 : -1;

        /// <summary>
        /// Hooked only to the curve grids. When no spectrum is current, OnCellBeginEdit is run for
        /// column 0 of the new row so the parent set and spectrum rows are created.
        /// </summary>
        private void OnUserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            // cell[0_1] should be edited when adding new spectrum row
            if (CurrentSpectrum == 0)
                OnCellBeginEdit(sender, new DataGridViewCellCancelEventArgs(0, e.Row.Index));
            // Raised with the curve index in place of a tag, plus the row index of the added row.
            SpectrumDataInserted.Invoke(this, new GridViewCtrlRowEventArgs(GetSpectrumId(sender), e.Row.Index));
        }

        /// <summary>
        /// Events are off while the row is added, so the grid does not ask the host for values or
        /// push them during the insert.
        /// </summary>
        public void AddSpectra(int tag)
        {
            ProcessEvents = false;
            _spectraView.AddRow(tag);
            ProcessEvents = true;
        }

        /// <summary>
        /// Removes the one row carrying this tag. Events stay on, unlike AddSpectra.
        /// </summary>
        public void DeleteSpectrum(int tag)
        {
            _spectraView.DeleteRowWithTag(tag);
        }

        /// <summary>
        /// Hooked to all grids except the files grid. For a curve grid the tag is the curve index,
        /// so deleting row 4 of the Y grid raises SpectrumDataDeleting with 1 and 4.
        /// </summary>
        private void OnUserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            var args = new GridViewCtrlRowEventArgs(GetRowTag(sender, e.Row.Index), e.Row.Index);
            if (sender == _spectraSetView)
                SpectraSetDeleting.Invoke(this, args);
            else if (sender == _spectraView)
                SpectrumDeleting.Invoke(this, args);
            else if (sender == _accelSetView)
                AccelSetDeleting.Invoke(this, args);
            else if (sender == _accelView)
                AccelDeleting.Invoke(this, args);
            else
                SpectrumDataDeleting.Invoke(this, args);

            // The host may veto the delete. If it does not, the tag is cleared so the removed row
            // no longer refers to the item.
            if (!(e.Cancel = args.Cancel))
                e.Row.Tag = null;
        }

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // called to query the application for non-displayed value
            if (!ProcessEvents) return;

            // The args carry different keys per grid. Set grids pass the tag only, spectrum and
            // accelerogram grids pass the tag and column, the files grid passes the row, and curve
            // grids pass the curve id, column, row and false. For example, column 1 of row 3 in
            // the Z grid gives 2, 1, 3 and false.
            GridViewCtrlCellValueEventArgs args;
            if (sender == _spectraSetView)
            {
                args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex));
                SpectraSetNameNeeded.Invoke(this, args);
            }
            else if (sender == _spectraView)
            {
                args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex), e.ColumnIndex);
                SpectrumValueNeeded.Invoke(this, args);
            }
            else if (sender == _accelSetView)
            {
                args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex));
                AccelSetNameNeeded.Invoke(this, args);
            }
            else if (sender == _accelView)
            {
                args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex), e.ColumnIndex);
                AccelValueNeeded.Invoke(this, args);
            }
            else if (sender == _accelFilesView)
            {
                // Files rows have no tags, so the row index is the key.
                args = new GridViewCtrlCellValueEventArgs(e.RowIndex);
                AccelFilePathNeeded.Invoke(this, args);
                // The checkbox follows whether the displayed path is relative.
                if (!string.IsNullOrEmpty(args.Name))
                {
                    // The decision rests on args.Name as returned by the host, not on the
                    // displayed args.Value.
                    var relative = NativeMethods.PathIsRelative(args.Name);
                    if (CheckRelativePath != relative)
                    {
                        // Set through CheckRelativePath, with events off, so the box only shows
                        // this path's form and the stored paths are not converted.
                        CheckRelativePath = relative;
                    }
                }
            }
            else
            {
                args = new GridViewCtrlCellValueEventArgs(GetSpectrumId(sender), e.ColumnIndex, e.RowIndex, false);
                SpectrumDataNeeded.Invoke(this, args);
            }

            // Whatever the host left in args.Value becomes the cell's display value, including
            // null if the host set none.
            e.Value = args.Value;
        }

        /// <summary>
        /// For example, row 7 of the Y grid gives 1, row 2 of the files grid gives 2, and rows of
        /// the set, spectrum and accelerogram grids get the base class's tag.
        /// </summary>
        protected override int GetRowTag(object view, int rowIndex)
        {
            var spectrumId = GetSpectrumId(view);
            // Curve grids use their curve index 0 to 2 as the tag, and the files grid uses the row
            // index.
            return (-1 < spectrumId) ? spectrumId : (view == _accelFilesView) ? rowIndex : base.GetRowTag(view, rowIndex);
        }

        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            // handles UserAddedRow, named CellChanged
            if (!ProcessEvents) return;

            // In each tagged grid, the args.Tag returned by the host overwrites the row's tag.
            // That is how a row added by the user gets its first tag.
            if (sender == _spectraSetView)
            {
                // UserAddedRow or Name column edit, updating associated data
                var args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex)) {Value = e.Value};
                SpectraSetNamePushed.Invoke(this, args);
                // The host may give the row a new tag, for example when the push creates the item.
                // Writing it back lets later GetRowTag calls see it.
                _spectraSetView.Rows[e.RowIndex].Tag = args.Tag;
            }
            else if (sender == _spectraView)
            {
                // UserAddedRow or value column edit, updating associated data
                var args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex), e.ColumnIndex)
                {
                    Value = e.Value
                };
                SpectrumValuePushed.Invoke(this, args);
                _spectraView.Rows[e.RowIndex].Tag = args.Tag;
            }
            else if (sender == _accelSetView)
            {
                // UserAddedRow or Name column edit, updating associated data
                var args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex)) {Value = e.Value};
                AccelSetNamePushed.Invoke(this, args);
                _accelSetView.Rows[e.RowIndex].Tag = args.Tag;
            }
            else if (sender == _accelView)
            {
                // UserAddedRow or value column edit, updating associated data
                var args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex), e.ColumnIndex)
                {
                    Value = (e.ColumnIndex != 0) && !(e.Value is float) ? float.Parse((string) e.Value) : e.Value
                };
                // For columns other than 0, a string value has already been converted with
                // float.Parse, which uses the current culture, so the host receives text for
                // column 0 and a float elsewhere.
                AccelValuePushed.Invoke(this, args);
                _accelView.Rows[e.RowIndex].Tag = args.Tag;
            }
            else if (sender == _accelFilesView)
            {
                // updating associated data
                var args = new GridViewCtrlCellValueEventArgs(e.RowIndex) {Value = e.Value};
                // File rows are identified by index and carry no tag, so nothing is written back.
                AccelFilePathPushed.Invoke(this, args);
            }
            else
            {
                // Curve grids use their curve index as the tag, so no tag is written back for
                // them.
                var args = new GridViewCtrlCellValueEventArgs(GetSpectrumId(sender), e.ColumnIndex, e.RowIndex, false)
                {
                    Value = e.Value
                };
                SpectrumDataPushed.Invoke(this, args);
            }
        }

        private void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Cleared on every validation. Only a failure sets it again, and while it is set the
            // tab cannot be changed.
            _validatingCanceled = false;
            // Validation also fires when focus leaves a cell that was not edited. Those cases are
            // skipped.
            if (!ProcessEvents || !((DataGridView) sender).IsCurrentCellInEditMode) return;

            // args stays null in the files-grid branch and the empty-value branch, so the closing
            // failure step never runs for them.
            GridViewCtrlCellValueEventArgs args = null;
            if (sender == _accelSetView)
            {
                args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex)) {Value = e.FormattedValue};
                AccelSetNameValidating.Invoke(this, args);
                e.Cancel = args.Cancel;
            }
            else if (sender == _accelView)
            {
                args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex), e.ColumnIndex);
                // Column 0 of the accelerogram grid is passed on as text. Other columns go through
                // ParseFloatValue before the host sees them.
                if (e.ColumnIndex == 0)
                    args.Value = e.FormattedValue;
                else
                    ParseFloatValue(e, args);
                AccelValueValidating.Invoke(this, args);
                e.Cancel = args.Cancel;
            }
            else if (sender == _accelFilesView)
            {
                // An empty path clears the file and is accepted. Otherwise the file must exist.
                // This rejection does not set _validatingCanceled, so it does not block tab
                // changes.
                if (string.IsNullOrEmpty((string) e.FormattedValue) || File.Exists((string) e.FormattedValue)) return;
                // The message is built from the File_not_found resource with the typed path
                // inserted.
                e.Cancel = true;
                // ReSharper disable once LocalizableElement
                WinFormsExtension.MessageBox.Show(string.Format(Message.File_not_found, e.FormattedValue), null);
            }
            else
            {
                // Names, spectrum values and curve values may not be empty. This is rejected with
                // no message and blocks tab changes.
                if (string.IsNullOrEmpty(e.FormattedValue as string))
                {
                    e.Cancel = _validatingCanceled = true;
                    return;
                }

                if (sender == _spectraSetView)
                {
                    args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex)) {Value = e.FormattedValue};
                    SpectraSetNameValidating.Invoke(this, args);
                    e.Cancel = args.Cancel;
                }
                else if (sender == _spectraView)
                {
                    if (e.ColumnIndex == 1) return; // updated on ValueSelection change
                    args = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex), e.ColumnIndex);
                    if (e.ColumnIndex == 0)
                        args.Value = e.FormattedValue;
                    else
                        ParseFloatValue(e, args);
                    SpectrumValueValidating.Invoke(this, args);
                    e.Cancel = args.Cancel;
                }
                else
                {
                    // During paste or drag the grid is in paste mode. Parse errors then cancel at
                    // once, and the host's validating event is not raised.
                    var dragging = ((GridView) sender).PasteMode;
                    args = new GridViewCtrlCellValueEventArgs(GetSpectrumId(sender), e.ColumnIndex, e.RowIndex,
                        dragging);
                    ParseFloatValue(e, args);
                    if (args.Cancel && dragging) // key errors are notified immediately
                    {
                        e.Cancel = true;
                        // update FormattedValue of the edit control, not the grid
                        e.SetFormattedValue(args.Name);
                        return;
                    }

                    SpectrumDataValidating.Invoke(this, args);
                    e.Cancel = args.Cancel;
                }
            }

            // A host veto raised in paste mode only sets e.Cancel. It calls OnValidatingFailed
            // only outside paste mode, and only then is the flag that blocks tab changes set.
            var gridView = sender as GridView;
            // ReSharper disable once PossibleNullReferenceException
            if (!(args?.Cancel ?? false) || gridView.PasteMode) return;
            // OnValidatingFailed is called with the column taken from the args and the row of the
            // cell being validated.
            OnValidatingFailed(gridView, args.ColumnIndex, e.RowIndex, true);
            e.Cancel = _validatingCanceled = true;
        }

        /// <summary>
        /// Hooked only to the curve grids, so the args carry a curve index rather than a tag.
        /// </summary>
        private void OnRowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            _validatingCanceled = false;
            if (!ProcessEvents) return;

            var gridView = sender as GridView;
            // The new row has no data to validate.
            if (e.RowIndex == gridView.NewRowIndex) return;

            var args = new GridViewCtrlRowEventArgs(GetSpectrumId(sender), gridView.Rows[e.RowIndex]);
            SpectrumDataRowValidating.Invoke(this, args);
            if (!args.Cancel) return;

            // reset the new value
            OnValidatingFailed(gridView, args.ColumnIndex, args.RowIndex, true);
            _validatingCanceled = e.Cancel = true;
        }

        /// <summary>
        /// Hooked to the two set grids, the spectrum grid and the accelerogram grid. Every change
        /// is ignored while events are off.
        /// </summary>
        private void OnCurrentRowChanged(object sender, GridViewCtrlRowEventArgs e)
        {
            if (!ProcessEvents) return;

            // The args carry the tag of the sender's row that has just become current.
            var args = new GridViewCtrlEventArgs(GetCurrentRowTag(sender as GridView));
            if (sender == _spectraView)
                CurrentSpectrumChanged.Invoke(this, args);
            else if (sender == _spectraSetView)
            {
                CurrentSpectraSetChanged.Invoke(this, args);
                // The spectrum list is refreshed so its values are requested for the newly
                // selected set.
                _spectraView.Refresh();
            }
            else
            {
                // A new accelerogram or set resets the checkbox without converting anything. The
                // refresh then asks for each path, and a relative one sets the box again.
                CheckRelativePath = true;
                _accelFilesView.Refresh();
                if (sender == _accelView)
                    CurrentAccelChanged?.Invoke(this, args);
                else
                {
                    CurrentAccelSetChanged?.Invoke(this, args);
                    // The accelerogram list is refreshed for the newly selected set.
                    _accelView.Refresh();
                }
            }
        }

        public void AddDefaultSpectraData()
        {
            // Creates the set first, then the spectrum, so that data has a parent to go to.
            if (_spectraSetView.CurrentRow.IsNewRow)
                _spectraSetView.InsertRow(true);
            if (_spectraView.CurrentRow.IsNewRow)
                _spectraView.InsertRow(true);
        }

        /// <summary>
        /// Works in the same order as AddDefaultSpectraData: a set row, then an accelerogram row,
        /// each only when the current row is the new row, so an existing current item is kept.
        /// </summary>
        public void AddDefaultAccelData()
        {
            if (_accelSetView.CurrentRow.IsNewRow)
                _accelSetView.InsertRow(true);
            if (_accelView.CurrentRow.IsNewRow)
                _accelView.InsertRow(true);
        }

        /// <summary>
        /// Unlike the tag overload, this leaves the choice of rows to the grid's own DeleteRows.
        /// </summary>
        public void DeleteSpectrum()
        {
            _spectraView.DeleteRows();
        }

        public void DeleteSpectraSet()
        {
            _spectraSetView.DeleteRows();
        }

        /// <summary>
        /// Fills the spectra set grid through the same base helper used for the other list grids.
        /// </summary>
        public void PopulateSpectraSets(int[] ptrs)
        {
            PopulateGridViewData(_spectraSetView, ptrs);
        }

        #endregion

        #region Accelerogram general editing and population

        public void PopulateAccelSets(int[] ptrs)
        {
            PopulateGridViewData(_accelSetView, ptrs);
        }

        /// <summary>
        /// Fills the accelerogram grid. The files grid is not touched; it repaints when the current
        /// accelerogram changes.
        /// </summary>
        public void PopulateAccels(int[] ptrs)
        {
            PopulateGridViewData(_accelView, ptrs);
        }

        #endregion

        #region Accelerogram file event forwarding

        /// <summary>
        /// Hooked to CellClick of the files grid. It opens a file dialog for the path stored in
        /// column 0 of the clicked row.
        /// </summary>
        private void OnBrowseButtonClick(object sender, DataGridViewCellEventArgs e)
        {
            var fileName = (string) _accelFilesView.Rows[e.RowIndex].Cells[0].FormattedValue;
            string initialDirectory;
            GridViewCtrlCellValueEventArgs args;
            if (!string.IsNullOrEmpty(fileName))
            {
                // GetFullPath resolves a relative path against the process's current directory.
                initialDirectory = Path.GetDirectoryName(Path.GetFullPath(fileName));
                fileName = Path.GetFileName(fileName);
            }
            else
            {
                // With no path yet, the host supplies the starting folder.
                args = new GridViewCtrlCellValueEventArgs(0);
                AccelDirectoryNeeded.Invoke(this, args);
                initialDirectory = (string) args.Value;
            }

            // The using declaration disposes the dialog when the method returns. CheckFileExists
            // and CheckPathExists make the dialog accept only existing files.
            using var ofd = new OpenFileDialog
            {
                FileName = fileName,
                InitialDirectory = initialDirectory,
                Filter = Message.FileFilterAllFiles,
                CheckFileExists = true,
                CheckPathExists = true,
                Title = Message.DialogTitleSelectAccelerogram
            };
            if (ofd.ShowDialog(this) == DialogResult.Cancel) return;

            // Creating the parent rows first means the pushed path has a set and an accelerogram
            // to go to.
            OnCellBeginEdit(null, new DataGridViewCellCancelEventArgs(e.ColumnIndex, e.RowIndex));
            // If the relative form is unavailable (an empty result) or the box is unchecked, the
            // dialog's absolute path is stored.
            var path = _checkBoxRelativePaths.Checked ? NativeMethods.PathFullOrRelative(ofd.FileName, true) : string.Empty;
            if (string.IsNullOrEmpty(path))
                path = ofd.FileName;
            args = new GridViewCtrlCellValueEventArgs(e.RowIndex) {Value = path};
            // Pushed by row index, just as a typed path is. The host stores it, and no tag is
            // involved.
            AccelFilePathPushed.Invoke(this, args);
            // Only the path cell shows the pushed value, so only that cell is repainted.
            _accelFilesView.InvalidateCell(0, e.RowIndex);
        }

        /// <summary>
        /// Also called directly by OnUserAddedRow with a curve grid as sender, and by
        /// OnBrowseButtonClick with a null sender.
        /// </summary>
        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // editing in a set (spectrum or accelerogram file) grid
            switch (ActiveTab)
            {
                case AccelSpectraTab.TabSpectra:
                {
                    // When editing below the set level, any missing parent rows are created first.
                    // Editing column 0 of a new spectrum row is left out, because the push for
                    // that edit creates the row itself.
                    if (sender != _spectraSetView)
                    {
                        // if last user row of spectrum set is being edited, always add a new row to either grid:
                        if (_spectraSetView.CurrentRow.IsNewRow)
                            _spectraSetView.InsertRow(true);
                        // For example, typing in the X grid while the set grid and the spectrum
                        // grid both sit on their new rows inserts a set row, then a spectrum row,
                        // in that order.
                        if (_spectraView.CurrentRow.IsNewRow && ((sender != _spectraView) || (e.ColumnIndex != 0)))
                            _spectraView.InsertRow(true);
                    }
                }
                    break;
                default:
                {
                    // On the accelerogram tab, edits in the accelerogram grid or the files grid
                    // first create a set row. A files edit, or an accelerogram edit outside column
                    // 0, also creates an accelerogram row.
                    if (sender != _accelSetView)
                    {
                        if (_accelSetView.CurrentRow.IsNewRow)
                            _accelSetView.InsertRow(true);
                        if (_accelView.CurrentRow.IsNewRow && ((sender != _accelView) || (e.ColumnIndex != 0)))
                            _accelView.InsertRow(true);
                    }
                }
                    break;
            }

            // Marks the cell dirty so the edit is committed even if the value is not changed. With
            // a null sender, as from the browse button, this is skipped.
            if (!e.Cancel)
                (sender as DataGridView)?.NotifyCurrentCellDirty(true);
        }

        /// <summary>
        /// A drop on the Z grid and a drop on files row 2 both give 2. The two are told apart by
        /// which event OnDragDrop raises.
        /// </summary>
        private int GetDragDropTargetId(object sender, Point cellAddress)
        {
            var spectrumId = GetSpectrumId(sender);
            // The drop target is the curve index for curve grids and the row index in the files
            // grid.
            return -1 < spectrumId ? spectrumId : cellAddress.Y;
        }

        #endregion

        #endregion

        #region Command messages handlers

        /// <summary>
        /// Every edit command is enabled in every grid, and the command id is not consulted.
        /// </summary>
        protected override void EditOperationUIHandler(uint cmdid, ICommandUI cmdui)
        {
            cmdui.Enabled = true;
        }

        /// <summary>
        /// The command id is not consulted, so one rule covers all row commands.
        /// </summary>
        protected override void RowOperationUIHandler(uint cmdid, ICommandUI cmdui)
        {
            // Row commands are off in the fixed files grid and while a cell is being edited.
            cmdui.Enabled = (ActiveView != _accelFilesView) && !ActiveView.IsCurrentCellInEditMode;
        }

        protected override void EditOperationHandler(uint cmdid)
        {
            // if last user row of spectrum set is being edited, always add a new row to either grid:
            if (!ActiveView.IsCurrentCellInEditMode &&
                (ActiveView != _spectraSetView) && (ActiveView != _accelSetView))
            {
                // Paste and the other edit commands in a child grid first create any missing
                // parent rows, as OnCellBeginEdit does.
                if (ActiveTab == AccelSpectraTab.TabSpectra)
                {
                    if (IsNewSpectraSet)
                        _spectraSetView.InsertRow(true);
                    if (ActiveView != _spectraView && IsNewSpectrum)
                        _spectraView.InsertRow(true);
                }
                else
                {
                    if (IsNewAccelSet)
                        _accelSetView.InsertRow(true);
                    if ((ActiveView != _accelView) && IsNewAccel)
                        _accelView.InsertRow(true);
                }
            }

            // Once the parent rows exist, the base class carries out the command itself.
            base.EditOperationHandler(cmdid);
        }

        #endregion

        #region File view events

        /// <summary>
        /// Hooked to the checkbox's CheckedChanged. It runs only for changes made while events are
        /// on, which excludes the CheckRelativePath setter.
        /// </summary>
        private void OnRelativePathsChanged(object sender, EventArgs e)
        {
            if (!ProcessEvents) return;

            // The files grid always has exactly three rows, 0 to 2. Empty paths are left as they
            // are.
            for (int row = 0; row < 3; row++)
            {
                // Each path is read through the Needed event and pushed back with args.Name
                // replaced by the converted form, whose direction follows the checkbox's new
                // state.
                var args = new GridViewCtrlCellValueEventArgs(row);
                AccelFilePathNeeded.Invoke(this, args);
                if (string.IsNullOrEmpty(args.Name)) continue;

                args.Name = NativeMethods.PathFullOrRelative(args.Name, _checkBoxRelativePaths.Checked);
                AccelFilePathPushed.Invoke(this, args);
                // Only the path cell of the row just rewritten is repainted.
                _accelFilesView.InvalidateCell(0, row);
            }
        }

        #endregion

        #region TabPage events

        private void OnTabPageDeselecting(object sender, TabControlCancelEventArgs e)
        {
            // Switching tabs is blocked while the last validation failed, so the bad value cannot
            // be left behind.
            e.Cancel = _validatingCanceled;
        }

        /// <summary>
        /// Each tab remembers its own active grid. Switching swaps the two and focuses the one now
        /// shown.
        /// </summary>
        private void OnTabPageSelected(object sender, TabControlEventArgs e)
        {
            var grid = ActiveView;
            ActiveView = InactiveView;
            InactiveView = grid;
            ActiveView.Focus();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container when disposing, then lets the base class
        /// release the grids and the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both tabs and wires every grid to the shared handlers above. The set, spectrum
        /// and accelerogram grids run in virtual mode, and the curve grids accept drops. The
        /// spectra tab is added before the accelerogram tab, which is the order the ActiveTab cast
        /// depends on. The lower panel of the accelerogram tab, holding the checkbox and the files
        /// grid, has a fixed splitter.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccelSpectraViewControl));
            this._spectraSetView = new DataLib.SetView();
            this._spectraView = new DataLib.SpectraView();
            this._specEditY = new DataLib.DiagramEdit();
            this._specEditZ = new DataLib.DiagramEdit();
            this._accelSetView = new DataLib.SetView();
            this._accelView = new DataLib.AccelView();
            this._accelFilesView = new DataLib.AccelFilesView();
            this._tabControl = new System.Windows.Forms.TabControl();
            this._checkBoxRelativePaths = new System.Windows.Forms.CheckBox();
            this.splitVertSpectra = new System.Windows.Forms.SplitContainer();
            this.splitHorzSpectra = new System.Windows.Forms.SplitContainer();
            TablePanel tablePanel = new TablePanel();
            System.Windows.Forms.TabPage tabSpectra = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage tabAccel = new System.Windows.Forms.TabPage();
            this.splitVertAccel = new System.Windows.Forms.SplitContainer();
            System.Windows.Forms.SplitContainer splitHorzAccel = new System.Windows.Forms.SplitContainer();
            this._specEditX = new DataLib.DiagramEdit();
            ((System.ComponentModel.ISupportInitialize)(this.splitVertSpectra)).BeginInit();
            this.splitVertSpectra.Panel1.SuspendLayout();
            this.splitVertSpectra.Panel2.SuspendLayout();
            this.splitVertSpectra.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._spectraSetView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitHorzSpectra)).BeginInit();
            this.splitHorzSpectra.Panel1.SuspendLayout();
            this.splitHorzSpectra.Panel2.SuspendLayout();
            this.splitHorzSpectra.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._spectraView)).BeginInit();
            tablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._specEditX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._specEditY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._specEditZ)).BeginInit();
            tabSpectra.SuspendLayout();
            tabAccel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitVertAccel)).BeginInit();
            this.splitVertAccel.Panel1.SuspendLayout();
            this.splitVertAccel.Panel2.SuspendLayout();
            this.splitVertAccel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._accelSetView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(splitHorzAccel)).BeginInit();
            splitHorzAccel.Panel1.SuspendLayout();
            splitHorzAccel.Panel2.SuspendLayout();
            splitHorzAccel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._accelView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._accelFilesView)).BeginInit();
            this._tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitVertSpectra
            // 
            resources.ApplyResources(this.splitVertSpectra, "splitVertSpectra");
            this.splitVertSpectra.Name = "splitVertSpectra";
            // 
            // splitVertSpectra.Panel1
            // 
            this.splitVertSpectra.Panel1.Controls.Add(this._spectraSetView);
            // 
            // splitVertSpectra.Panel2
            // 
            this.splitVertSpectra.Panel2.Controls.Add(this.splitHorzSpectra);
            // 
            // spectraSetView
            // 
            resources.ApplyResources(this._spectraSetView, "_spectraSetView");
            this._spectraSetView.Name = "_spectraSetView";
            this._spectraSetView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this._spectraSetView.RowTemplate.DefaultHeaderCellType = typeof(DataGridViewRowHeaderCell);
            this._spectraSetView.VirtualMode = true;
            this._spectraSetView.CurrentRowChanged += new DataLib.GridViewCtrlRowEventHandler(this.OnCurrentRowChanged);
            this._spectraSetView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this._spectraSetView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.OnCellValidating);
            this._spectraSetView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
            this._spectraSetView.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValuePushed);
            this._spectraSetView.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
            this._spectraSetView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OnEditingControlShowing);
            // 
            // splitHorzSpectra
            // 
            resources.ApplyResources(this.splitHorzSpectra, "splitHorzSpectra");
            this.splitHorzSpectra.Name = "splitHorzSpectra";
            // 
            // splitHorzSpectra.Panel1
            // 
            this.splitHorzSpectra.Panel1.Controls.Add(this._spectraView);
            // 
            // splitHorzSpectra.Panel2
            // 
            this.splitHorzSpectra.Panel2.Controls.Add(tablePanel);
            // 
            // spectraView
            // 
            resources.ApplyResources(this._spectraView, "_spectraView");
            this._spectraView.Name = "_spectraView";
            this._spectraView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this._spectraView.RowTemplate.DefaultHeaderCellType = typeof(DataGridViewRowHeaderCell);
            this._spectraView.VirtualMode = true;
            this._spectraView.CurrentRowChanged += new DataLib.GridViewCtrlRowEventHandler(this.OnCurrentRowChanged);
            this._spectraView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this._spectraView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.OnCellValidating);
            this._spectraView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
            this._spectraView.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValuePushed);
            this._spectraView.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
            this._spectraView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OnEditingControlShowing);
            // 
            // tablePanel
            // 
            resources.ApplyResources(tablePanel, "tablePanel");
            tablePanel.Controls.Add(this._specEditX, 0, 0);
            tablePanel.Controls.Add(this._specEditY, 1, 0);
            tablePanel.Controls.Add(this._specEditZ, 2, 0);
            tablePanel.MinimumCellSize = new System.Drawing.Size(25, 25);
            tablePanel.Name = "tablePanel";
            // 
            // specEditX
            // 
            this._specEditX.AllowDrop = true;
            this._specEditX.ColumnXHeaderText = "Fx";
            this._specEditX.ColumnYHeaderText = "Ax";
            resources.ApplyResources(this._specEditX, "_specEditX");
            this._specEditX.Name = "_specEditX";
            this._specEditX.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnRowValidating);
            this._specEditX.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this._specEditX.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.OnCellValidating);
            this._specEditX.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
            this._specEditX.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValuePushed);
            this._specEditX.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnUserAddedRow);
            this._specEditX.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
            this._specEditX.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this._specEditX.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            // 
            // _specEditY
            // 
            this._specEditY.AllowDrop = true;
            this._specEditY.ColumnXHeaderText = "Fy";
            this._specEditY.ColumnYHeaderText = "Ay";
            resources.ApplyResources(this._specEditY, "_specEditY");
            this._specEditY.Name = "_specEditY";
            this._specEditY.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnRowValidating);
            this._specEditY.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this._specEditY.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.OnCellValidating);
            this._specEditY.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
            this._specEditY.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValuePushed);
            this._specEditY.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnUserAddedRow);
            this._specEditY.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
            this._specEditY.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this._specEditY.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            // 
            // _specEditZ
            // 
            this._specEditZ.AllowDrop = true;
            this._specEditZ.ColumnXHeaderText = "Fz";
            this._specEditZ.ColumnYHeaderText = "Az";
            resources.ApplyResources(this._specEditZ, "_specEditZ");
            this._specEditZ.Name = "_specEditZ";
            this._specEditZ.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnRowValidating);
            this._specEditZ.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this._specEditZ.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.OnCellValidating);
            this._specEditZ.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
            this._specEditZ.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValuePushed);
            this._specEditZ.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.OnUserAddedRow);
            this._specEditZ.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
            this._specEditZ.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this._specEditZ.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            // 
            // tabSpectra
            // 
            tabSpectra.Controls.Add(this.splitVertSpectra);
            resources.ApplyResources(tabSpectra, "tabSpectra");
            tabSpectra.Name = "tabSpectra";
            tabSpectra.UseVisualStyleBackColor = true;
            // 
            // tabAccel
            // 
            tabAccel.Controls.Add(this.splitVertAccel);
            resources.ApplyResources(tabAccel, "tabAccel");
            tabAccel.Name = "tabAccel";
            tabAccel.UseVisualStyleBackColor = true;
            // 
            // splitVertAccel
            // 
            resources.ApplyResources(this.splitVertAccel, "splitVertAccel");
            this.splitVertAccel.Name = "splitVertAccel";
            // 
            // splitVertAccel.Panel1
            // 
            this.splitVertAccel.Panel1.Controls.Add(this._accelSetView);
            // 
            // splitVertAccel.Panel2
            // 
            this.splitVertAccel.Panel2.Controls.Add(splitHorzAccel);
            // 
            // accelSetView
            // 
            resources.ApplyResources(this._accelSetView, "_accelSetView");
            this._accelSetView.Name = "_accelSetView";
            this._accelSetView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this._accelSetView.RowTemplate.DefaultHeaderCellType = typeof(DataGridViewRowHeaderCell);
            this._accelSetView.VirtualMode = true;
            this._accelSetView.CurrentRowChanged += new DataLib.GridViewCtrlRowEventHandler(this.OnCurrentRowChanged);
            this._accelSetView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this._accelSetView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.OnCellValidating);
            this._accelSetView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
            this._accelSetView.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValuePushed);
            this._accelSetView.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
            this._accelSetView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OnEditingControlShowing);
            // 
            // splitHorzAccel
            // 
            resources.ApplyResources(splitHorzAccel, "splitHorzAccel");
            splitHorzAccel.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            splitHorzAccel.Name = "splitHorzAccel";
            splitHorzAccel.IsSplitterFixed = true;
            // 
            // splitHorzAccel.Panel1
            // 
            splitHorzAccel.Panel1.Controls.Add(this._accelView);
            // 
            // splitHorzAccel.Panel2
            // 
            splitHorzAccel.Panel2.BackColor = System.Drawing.Color.Transparent;
            splitHorzAccel.Panel2.Controls.Add(this._checkBoxRelativePaths);
            splitHorzAccel.Panel2.Controls.Add(this._accelFilesView);
            // 
            // accelView
            // 
            resources.ApplyResources(this._accelView, "_accelView");
            this._accelView.Name = "_accelView";
            this._accelView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this._accelView.RowTemplate.DefaultHeaderCellType = typeof(DataGridViewRowHeaderCell);
            this._accelView.VirtualMode = true;
            this._accelView.CurrentRowChanged += new DataLib.GridViewCtrlRowEventHandler(this.OnCurrentRowChanged);
            this._accelView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this._accelView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.OnCellValidating);
            this._accelView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
            this._accelView.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValuePushed);
            this._accelView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OnEditingControlShowing);
            this._accelView.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
            // 
            // accelFilesView
            // 
            resources.ApplyResources(this._accelFilesView, "_accelFilesView");
            this._accelFilesView.Name = "_accelFilesView";
            this._accelFilesView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this._accelFilesView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnBrowseButtonClick);
            this._accelFilesView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.OnCellValidating);
            this._accelFilesView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
            this._accelFilesView.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnCellValuePushed);
            this._accelFilesView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OnEditingControlShowing);
            this._accelFilesView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this._accelFilesView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            // 
            // tabControl
            // 
            resources.ApplyResources(this._tabControl, "_tabControl");
            this._tabControl.Controls.Add(tabSpectra);
            this._tabControl.Controls.Add(tabAccel);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.OnTabPageDeselecting);
            this._tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.OnTabPageSelected);
            // 
            // checkBoxRelativePaths
            // 
            resources.ApplyResources(this._checkBoxRelativePaths, "_checkBoxRelativePaths");
            this._checkBoxRelativePaths.Name = "_checkBoxRelativePaths";
            this._checkBoxRelativePaths.UseVisualStyleBackColor = true;
            this._checkBoxRelativePaths.CheckedChanged += new System.EventHandler(this.OnRelativePathsChanged);
            // 
            // AccelSpectraViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tabControl);
            this.Name = "AccelSpectraViewControl";
            this.splitVertSpectra.Panel1.ResumeLayout(false);
            this.splitVertSpectra.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitVertSpectra)).EndInit();
            this.splitVertSpectra.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._spectraSetView)).EndInit();
            this.splitHorzSpectra.Panel1.ResumeLayout(false);
            this.splitHorzSpectra.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitHorzSpectra)).EndInit();
            this.splitHorzSpectra.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._spectraView)).EndInit();
            tablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._specEditX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._specEditY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._specEditZ)).EndInit();
            tabSpectra.ResumeLayout(false);
            tabAccel.ResumeLayout(false);
            this.splitVertAccel.Panel1.ResumeLayout(false);
            this.splitVertAccel.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitVertAccel)).EndInit();
            this.splitVertAccel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._accelSetView)).EndInit();
            splitHorzAccel.Panel1.ResumeLayout(false);
            splitHorzAccel.Panel2.ResumeLayout(false);
            splitHorzAccel.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(splitHorzAccel)).EndInit();
            splitHorzAccel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._accelView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._accelFilesView)).EndInit();
            this._tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
