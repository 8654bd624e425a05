/*
 * A grid of node and element rows with coordinate, size, extra-data, section, group and comment
 * columns, plus comment rows that draw one text across the full row. Cell values are asked from
 * the CellValueRequired handler; typed edits go through CellValueValidating and then ValuePushed.
 * Display modes change header texts, swap the column in the group slot, and change how size and
 * group values are formatted and parsed. Comment rows are edited in a dialog, painted after the
 * row, and shown or hidden together. While SelectRow or SetRowSelectedState runs, a flag stops
 * RowSelectedStateChanged from being raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WinFormsExtension;
using System.IO;
using DataLib.Properties;

namespace DataLib
{
    public class LayoutView : GridView
    {
        /// <summary>
        /// Indices follow the order of the AddRange call in InitializeComponent. The
        /// ColumnIndexLoadGroup slot holds whichever column the group display mode swaps in. For
        /// comment rows, the ColumnIndexNode cell carries the comment text.
        /// </summary>
        public const int ColumnIndexNode = 0, ColumnIndexElement = 1, ColumnIndexSize = 2,
            ColumnIndexX = 3, ColumnIndexY = 4, ColumnIndexZ = 5,
            ColumnIndexExtraData = 6, ColumnIndexSection = 7, ColumnIndexLoadGroup = 8,
            ColumnIndexComment = 9;

        /// <summary>
        /// Default comment colors. The constructor applies them, and the options dialog's reset
        /// restores them.
        /// </summary>
        private readonly Color _commentForeColor = Color.FromArgb(128, 128, 128);
        private readonly Color _commentBackColor = Color.FromArgb(230, 240, 190);

        private CoordinateSystem _coordinateSystem;
        private ColumnGroupDisplayMode _columnGroupDisplayMode;
        private ColumnCommentDisplayMode _columnCommentDisplayMode;
        /// <summary>
        /// Shared by all instances for header texts, comment-column captions and row-header images.
        /// It is created once in the static constructor.
        /// </summary>
        private static ComponentResourceManager _resources;
        /// <summary>
        /// Letter of the last A–Z key pressed in the element column, or '\0'. It is handed to
        /// BeginEditCell so an edit started by typing knows its first letter.
        /// </summary>
        private char _lastChar;

        /// <summary>
        /// Flag bits kept in the base class's BitFlags store, so each property below reads and
        /// writes only its own bit.
        /// </summary>
        private const int _inRowHeightInfoNeededBit = 0x00000008;
        private const int _insertCommentRowBit = 0x00000010;
        private const int _editCommentByMouseClickBit = 0x00000020;
        private const int _showCommentsBit = 0x00000040;
        private const int _processRowStateChangedEventBit = 0x00000100;

        /// <summary>
        /// These are public delegate fields, not events, so any holder can assign or replace them.
        /// CanDeleteRows and DeleteRows invoke them when set.
        /// </summary>
        public EventHandler BeforeDeleteRows;
        public EventHandler AfterDeleteRows;

        private ToolStripMenuItem _itemShowInColumn;
        private ToolStripMenuItem _itemInsertComment;
        private DataGridViewCheckBoxColumn _colSBP;
        private System.Windows.Forms.DataGridViewTextBoxColumn _colNode;
        private WinFormsExtension.DataGridViewTextBoxColumn _colElement;
        private WinFormsExtension.DataGridViewTextBoxColumn _colSize;
        private GridViewReal64Column _colX;
        private GridViewReal64Column _colY;
        private GridViewReal64Column _colZ;
        private WinFormsExtension.DataGridViewTextBoxColumn _colExtraData;
        private WinFormsExtension.DataGridViewTextBoxColumn _colSection;
        private WinFormsExtension.DataGridViewTextBoxColumn _colLoadGroup;
        private GridViewComboBoxTextColumn _colSeismCategory;
        private WinFormsExtension.DataGridViewTextBoxColumn _colComment;
        private ToolStripSeparator _toolStripSeparator1;
        private ToolStripMenuItem _itemAdditional;
        private ToolStripMenuItem _itemShowElement;

        /// <summary>
        /// Holds the non-public DataGridView.ResetUIState, found once by reflection, or null where
        /// the runtime lacks it.
        /// </summary>
        private static readonly MethodInfo _resetUIState;
        static LayoutView()
        {
            _resetUIState = typeof(DataGridView).GetMethod("ResetUIState", BindingFlags.NonPublic | BindingFlags.Instance);
            _resources = new ComponentResourceManager(typeof(LayoutView));
        }
        /// <summary>
        /// The base is given LayoutViewRowHeaderCell as the header cell type, which OnRowPrePaint
        /// relies on when it casts HeaderCell. Setting ProcessRowStateChangedEvent here turns the
        /// selection event on from the start.
        /// </summary>
        public LayoutView() : base(typeof(LayoutViewRowHeaderCell))
        {          
            InitializeComponent();
            _coordinateSystem = CoordinateSystem.Cartesian;
            _columnGroupDisplayMode = ColumnGroupDisplayMode.LoadGroup;
            ProcessRowStateChangedEvent = true;
            CommentForeColor = _commentForeColor;
            CommentBackColor = _commentBackColor;
        }
        /// <summary>
        /// The new row is not counted. Comment rows are.
        /// </summary>
        public int SelectedRowCount
        {
            get
            {
                return SelectedRows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);
            }
        }
        public void ResetUIState()
        {
            // The two arguments are passed to the non-public method in its declared parameter
            // order. Mono has no such method; laying out and repainting the grid does the same.
            if (_resetUIState == null) { PerformLayout(); Invalidate(); }
            else _resetUIState.Invoke(this, new object[] { false, true });
        }
        private string GetCommentText(int rowIndex)
        {
            return GetCommentText(Rows[rowIndex]);           
        }
        private static string GetCommentText(DataGridViewRow row)
        {
            return row.Cells[ColumnIndexNode].Value as string;
        }
        /// <summary>
        /// An exact type check, so a subclass of LayoutViewCommentRow would not be listed.
        /// </summary>
        public DataGridViewRow[] CommentRows
        {
            get
            {
                return Rows.Cast<DataGridViewRow>().Where(r => r.GetType() == typeof(LayoutViewCommentRow)).ToArray();
            }
        }
        /// <summary>
        /// Rows without a Tag keep their current height. Tagged rows get a computed height. The
        /// flag around SetBandThickness makes OnRowHeightChanged skip the base handler for the
        /// change this handler makes itself.
        /// </summary>
        protected override void OnRowHeightInfoNeeded(DataGridViewRowHeightInfoNeededEventArgs e)
        {
            DataGridViewRow r = Rows[e.RowIndex];
            if (r.Tag == null)
                e.Height = r.GetBandThickness();
            else {
                e.Height = CalcRowHeight(r);
                InRowHeightInfoNeeded = true;
                r.SetBandThickness(e.Height);
                InRowHeightInfoNeeded = false;
            }
        }
        protected override void OnRowHeightChanged(DataGridViewRowEventArgs e)
        {
            if (!InRowHeightInfoNeeded) base.OnRowHeightChanged(e);
        }
        /// <summary>
        /// For data rows, the height is one template height per ExtraDataInfo entry. With a
        /// template height of 22 and three entries, the row is 66; with no enumerable value, it is
        /// 22. For comment rows, the height is the measured text height plus vertical padding plus
        /// 2, but never less than the template height.
        /// </summary>
        private int CalcRowHeight(DataGridViewRow row)
        {
            if (!(row is LayoutViewCommentRow)) {
                if (!(row.Cells[ColumnIndexExtraData].Value is IEnumerable<ExtraDataInfo> v)) return RowTemplate.Height;
                return RowTemplate.Height * v.Count();
            }

            string text = GetCommentText(row);
            if (string.IsNullOrEmpty(text)) return RowTemplate.Height;

            using (Graphics g = CreateGraphics()) {
                return Math.Max(TextRenderer.MeasureText(g, text, DefaultCellStyle.Font).Height
                    + DefaultCellStyle.Padding.Vertical + 2, RowTemplate.Height);
            }
        }
        private bool InRowHeightInfoNeeded
        {
            get => BitFlags[_inRowHeightInfoNeededBit];
            set => BitFlags[_inRowHeightInfoNeededBit] = value;
        }
        /// <summary>
        /// Setting the flag to true also turns ShowComments on, so the comment row InsertRow is
        /// about to add is visible. InsertRow clears the flag after inserting.
        /// </summary>
        public bool InsertCommentRow
        {
            get => BitFlags[_insertCommentRowBit];
            set
            {
                BitFlags[_insertCommentRowBit] = value;
                if (value && !ShowComments) ShowComments = true;
            }
        }
        private bool EditCommentByMouseClick
        {
            get => BitFlags[_editCommentByMouseClickBit];
            set => BitFlags[_editCommentByMouseClickBit] = value;
        }
        public bool ShowComments
        {
            get => BitFlags[_showCommentsBit];
            set
            {
                if (BitFlags[_showCommentsBit] == value) return;
                BitFlags[_showCommentsBit] = value;
                // The current row cannot stay on a comment row that is about to be hidden. It
                // moves down past the comment rows, or up when it is in the last two rows. The new
                // row is one of those two.
                if (!value && IsCommentRow(CurrentRowIndex)) {
                    // Example: with RowCount 10 and the current row 4 a comment row, step is +1;
                    // if row 5 is also a comment row, the walk stops at 6. If the current row is
                    // 8, step is -1 and the walk goes upward.
                    int step = CurrentRowIndex < RowCount - 2 ? 1 : -1, i = CurrentRowIndex;
                    while (IsCommentRow(i)) i += step;
                    CurrentRowIndex = i;
                }
                // Only rows whose type is exactly LayoutViewCommentRow are toggled.
                // InvalidateRowHeights then makes the grid ask OnRowHeightInfoNeeded again.
                foreach (LayoutViewCommentRow row in Rows.Cast<DataGridViewRow>().Where(r => r.GetType() == typeof(LayoutViewCommentRow))) row.Visible = value;
                InvalidateRowHeights();
                ShowCommentsChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        private bool ProcessRowStateChangedEvent
        {
            get => BitFlags[_processRowStateChangedEventBit];
            set => BitFlags[_processRowStateChangedEventBit] = value;
        }
        public Color CommentForeColor { get; set; }
        public Color CommentBackColor { get; set; }
        internal static string ColumnFiHeaderText => _resources.GetString("_colFi.HeaderText");
        internal static string ColumnThetaHeaderText => _resources.GetString("_colTheta.HeaderText");
        internal static string ColumnRHeaderText => _resources.GetString("_colR.HeaderText");
        internal static string ColumnXHeaderText => _resources.GetString("_colX.HeaderText");
        internal static string ColumnYHeaderText => _resources.GetString("_colY.HeaderText");
        internal static string ColumnZHeaderText => _resources.GetString("_colZ.HeaderText");
        /// <summary>
        /// The setter changes only the three header texts. Cartesian uses the X/Y/Z captions and
        /// Spherical the Fi/Theta/R ones. Cell values are not touched here.
        /// </summary>
        public CoordinateSystem CoordinateSystem
        {
            get => _coordinateSystem;
            set
            {
                _coordinateSystem = value;
                if (value == CoordinateSystem.Spherical) {
                    _colX.HeaderText = ColumnFiHeaderText;
                    _colY.HeaderText = ColumnThetaHeaderText;
                    _colZ.HeaderText = ColumnRHeaderText;
                }
                else {
                    _colX.HeaderText = ColumnXHeaderText;
                    _colY.HeaderText = ColumnYHeaderText;
                    _colZ.HeaderText = ColumnZHeaderText;
                }
            }
        }
        /// <summary>
        /// Returns -1 when no row carries the tag.
        /// </summary>
        public int GetRowIndex(int tag) => GetRowWithTag(tag)?.Index ?? -1;
        /// <summary>
        /// Puts columnToInsert at columnIndex with the width of the column it replaces. Row
        /// validation is switched off so the remove and insert don't trigger RowVerifying.
        /// Afterwards the current cell is restored from the saved address when one existed.
        /// </summary>
        private void SwapColumns(int columnIndex, DataGridViewColumn columnToInsert)
        {
            if (columnIndex < 0) return;
            columnToInsert.Width = Columns[columnIndex].Width;
            Point address = CurrentCellAddress;
            EnableRowValidating = false;
            Columns.RemoveAt(columnIndex);
            Columns.Insert(columnIndex, columnToInsert);
            if (0 <= address.X && 0 <= address.Y) CurrentCell = this[address.X, address.Y];
            EnableRowValidating = true;
        }
        /// <summary>
        /// LoadGroup and SafetyClass both show _colLoadGroup and differ only in header text.
        /// SmallBorePipes and SeismCategory swap in their own columns. Any other value throws
        /// before any column changes.
        /// </summary>
        public ColumnGroupDisplayMode ColumnGroupDisplayMode
        {
            get => _columnGroupDisplayMode;
            set
            {
                _columnGroupDisplayMode = value;
                DataGridViewColumn c;
                switch (value) {
                    case ColumnGroupDisplayMode.LoadGroup:
                        c = _colLoadGroup;
                        _colLoadGroup.HeaderText = LayoutView._resources.GetString("_colLoadGroup.HeaderText");
                        break;
                    case ColumnGroupDisplayMode.SmallBorePipes:
                        c = _colSBP;
                        break;
                    case ColumnGroupDisplayMode.SafetyClass:
                        c = _colLoadGroup;
                        _colLoadGroup.HeaderText = LayoutView._resources.GetString("_colClass.HeaderText");
                        break;
                    case ColumnGroupDisplayMode.SeismCategory:
                        c = _colSeismCategory;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(value), value, null);
                }
                SwapColumns(ColumnIndexLoadGroup, c);
            }
        }
        /// <summary>
        /// On first paint, the node column is fixed at 95 pixels and taken out of auto-sizing. The
        /// row-header width is set from the new row's header cell's preferred width.
        /// </summary>
        protected override void OnFirstPaint(PaintEventArgs e)
        {
            _colNode.Width = 95; _colNode.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            RowHeadersWidth = Rows[NewRowIndex].HeaderCell.PreferredSize.Width;
            base.OnFirstPaint(e);
        }
        public ColumnCommentDisplayMode ColumnCommentDisplayMode
        {
            get => _columnCommentDisplayMode;
            set
            {
                _columnCommentDisplayMode = value;
                // Any mode other than Comment shows the branch-label caption.
                _colComment.HeaderText = _resources.GetString(value == ColumnCommentDisplayMode.Comment ? "_colComment.HeaderText" : "_colBranchLabel.HeaderText");
            }
        }
        public ColumnSizeDisplayMode ColumnSizeDisplayMode { get; private set; }
        /// <summary>
        /// Sorted row indices of the selection, without the new row. Unlike SelectedLinks, comment
        /// rows are included.
        /// </summary>
        public int[] SelectedIndices
        {
            get
            {
                return SelectedRows.Cast<DataGridViewRow>()
                    .Select(r => r.Index).Where(i => i != NewRowIndex).OrderBy(i => i)
                    .ToArray();
            }
        }
        /// <summary>
        /// Tags of the selected link rows in row order. A row without a Tag yields 0.
        /// </summary>
        public int[] SelectedLinks
        {
            get
            {
                return SelectedRows.Cast<DataGridViewRow>()
                    .Where(r => !r.IsNewRow && r.GetType() != typeof(LayoutViewCommentRow)).OrderBy(r => r.Index)
                    .Select(r => (int)(r.Tag ?? 0))
                    .ToArray();
            }
        }
        public int LinkRowCount
        {
            get
            {
                return Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow && r.GetType() != typeof(LayoutViewCommentRow));
            }
        }
        public int SelectedLinksCount
        {
            get
            {
                return SelectedRows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow && r.GetType() != typeof(LayoutViewCommentRow));
            }
        }
        /// <summary>
        /// Index of the first row that is neither the new row nor a comment row, or -1 when there
        /// is none.
        /// </summary>
        public int GetFirstLinkRowIndex()
        {
            foreach (DataGridViewRow row in Rows) if (!row.IsNewRow && row.GetType() != typeof(LayoutViewCommentRow)) return row.Index;
            return -1;
        }
        /// <summary>
        /// Out-of-range indices are ignored. The flag keeps this programmatic change from raising
        /// RowSelectedStateChanged.
        /// </summary>
        public void SetRowSelectedState(int index, bool selected)
        {
            if (index < 0 || RowCount <= index) return;
            ProcessRowStateChangedEvent = false;
            SetSelectedRowCore(index, selected);
            ProcessRowStateChangedEvent = true;
        }
        /// <summary>
        /// Each setter runs in full, so headers are reset and the group slot is swapped back to
        /// _colLoadGroup.
        /// </summary>
        public void ResetDisplayMode()
        {
            CoordinateSystem = CoordinateSystem.Cartesian;         
            ColumnGroupDisplayMode = ColumnGroupDisplayMode.LoadGroup;
            ColumnCommentDisplayMode = ColumnCommentDisplayMode.Comment;
            ColumnSizeDisplayMode = ColumnSizeDisplayMode.DefinedSize;
        }
        private int FirstDisplayedRowIndex => Rows.GetFirstRow(DataGridViewElementStates.Displayed);
        private int LastDisplayedRowIndex => Rows.GetLastRow(DataGridViewElementStates.Displayed);
        /// <summary>
        /// A stored seismic category is an index into this array. For example, 2 is shown as "II",
        /// and "III" is parsed back to 3.
        /// </summary>
        private static readonly string[] _seismCategoryLabels = { "N/A", "I", "II", "III" };
        /// <summary>
        /// Enough height for the column headers, one template row and the horizontal scroll bar
        /// when it is visible.
        /// </summary>
        private int MinimumHeight
        {
            get
            {
                int h = RowTemplate.Height + ColumnHeadersHeight;
                if (HorizontalScrollBar.Visible) h += HorizontalScrollBar.Height;
                return h;
            }
        }
        /// <summary>
        /// Both the getter and the setter raise the height to at least MinimumHeight. The width
        /// passes through unchanged.
        /// </summary>
        public override Size MinimumSize
        {
            get
            {
                Size size = base.MinimumSize;
                int lowestHeight = MinimumHeight;
                if (size.Height < lowestHeight) size.Height = lowestHeight;
                return size;
            }
            set
            {
                int minimumHeight = MinimumHeight;
                if (value.Height < minimumHeight) value.Height = minimumHeight;
                base.MinimumSize = value;
            }
        }
        /// <summary>
        /// When selecting, the row is scrolled to the top only if it lies outside the displayed
        /// range. The current cell then moves to that row in the same column. Errors from scrolling
        /// or moving are reported in a dialog, and the row's selection state is still set
        /// afterwards. RowSelectedStateChanged is suppressed for the whole call.
        /// </summary>
        public void SelectRow(int index, bool select)
        {
            ProcessRowStateChangedEvent = false;
            if (select) {
                try {
                    if (index < FirstDisplayedRowIndex || LastDisplayedRowIndex < index) FirstDisplayedScrollingRowIndex = index;
                    SetCurrentCellAddressCore(CurrentCellAddress.X, index, false, false, false);
                }
                catch (Exception e) {
                    ExceptionReportDialog.ReportException(e, this);
                }
            }
              
            SetSelectedRowCore(index, select);
            ProcessRowStateChangedEvent = true;
        }
        protected override void OnInitializeEditingControl(InitializeEditingControlEventArgs e)
        {

            // In SeismCategory mode, the combo editor in the group slot is filled with the fixed
            // labels. Every other editor setup goes to the base.
            if (e.ColumnIndex == ColumnIndexLoadGroup && ColumnGroupDisplayMode == ColumnGroupDisplayMode.SeismCategory)
                foreach (string item in _seismCategoryLabels) e.Items.Add(item);
            else base.OnInitializeEditingControl(e);
        }
        /// <summary>
        /// Each cell's value and read-only state come from the CellValueRequired handler every time
        /// the grid asks.
        /// </summary>
        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            GridViewCtrlCellValueEventArgs args = new GridViewCtrlCellValueEventArgs(e.RowIndex, e.ColumnIndex);
            CellValueRequired.Invoke(this, args);
            e.Value = args.Value;
            Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = args.ReadOnly;
        }
        /// <summary>
        /// Only left double-clicks on the size, coordinate, group or comment headers change a mode;
        /// the grid is then refreshed. Size toggles between ActualSize and DefinedSize. Coordinates
        /// advance to the next enum value and wrap to Cartesian once the value passes 1. The group
        /// mode is chosen by the ColumnGroupDisplayModeChanging handler.
        /// </summary>
        protected override void OnColumnHeaderMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            switch (e.ColumnIndex) {
                case ColumnIndexSize:
                    ColumnSizeDisplayMode = ColumnSizeDisplayMode == ColumnSizeDisplayMode.ActualSize ? ColumnSizeDisplayMode.DefinedSize : ColumnSizeDisplayMode.ActualSize;
                    break;
                case ColumnIndexX: case ColumnIndexY: case ColumnIndexZ:
                    CoordinateSystem mode = CoordinateSystem + 1;
                    if ((int)mode > 1) mode = CoordinateSystem.Cartesian;
                    CoordinateSystem = mode;
                    break;
                case ColumnIndexLoadGroup:
                    ColumnGroupDisplayModeChangingEventArgs args = new ColumnGroupDisplayModeChangingEventArgs(ColumnGroupDisplayMode);
                    ColumnGroupDisplayModeChanging.Invoke(this, args);
                    ColumnGroupDisplayMode = args.ColumnGroupDisplayMode;
                    break;
                case ColumnIndexComment:
                    if (ColumnCommentDisplayMode == ColumnCommentDisplayMode.Comment) {
                        ColumnCommentDisplayMode = ColumnCommentDisplayMode.BranchLabel;
                        // Branch labels accept at most 32 characters. Comments are limited to
                        // short.MaxValue.
                        _colComment.MaxInputLength = 32;
                    }
                    else {
                        ColumnCommentDisplayMode = ColumnCommentDisplayMode.Comment;
                        _colComment.MaxInputLength = short.MaxValue;
                    }
                    break;
                default:
                    return;
            }
            Refresh();
        }
        /// <summary>
        /// Items are added per click and removed again in OnContextMenuClosed. A click outside any
        /// cell cancels the menu. A comment row only loses the show-element item. For other rows,
        /// the ContextMenuItemsNeeded handler can cancel the menu or ask for the insert-comment and
        /// properties items. Holding Ctrl adds the display-options item after a separator.
        /// </summary>
        protected override void OnContextMenuOpening(object sender, CancelEventArgs e)
        {
            if (!CellAddressFromPoint(PointMouseDown, out Point p, false)) { e.Cancel = true; return; }
            if (IsCommentRow(p.Y)) {
                ContextMenuStrip.Items.Remove(_itemShowElement);
                return;
            }
            LayoutViewContextMenuItemsNeededEventArgs args = new LayoutViewContextMenuItemsNeededEventArgs(p.X, p.Y);
            ContextMenuItemsNeeded.Invoke(this, args);
            if (args.Cancel) { e.Cancel = true; return; }

            if (args.InsertCommentItem) ContextMenuStrip.Insert(ItemAddRowName, _itemInsertComment, true);
            switch (p.X) {
                case ColumnIndexNode:
                    AddPropertiesItem();
                    break;
                case ColumnIndexElement: case ColumnIndexExtraData: case ColumnIndexSection:
                    if (args.PropertiesItem) AddPropertiesItem();
                    break;
                case ColumnIndexSize:
                    break;
                default:
                    ContextMenuStrip.Items.Add(_itemShowInColumn);
                    break;
            }

            if ((ModifierKeys & Keys.Control) == Keys.Control) ContextMenuStrip.Items.AddRange(new ToolStripItem[] { _toolStripSeparator1, _itemAdditional });
        }
        /// <summary>
        /// Undoes everything OnContextMenuOpening may have added. The show-element item is put back
        /// at the end of the menu if a comment row removed it.
        /// </summary>
        private void OnContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            RemovePropertiesItem();
            ContextMenuStrip.Items.Remove(_itemShowInColumn);
            ContextMenuStrip.Items.Remove(_itemInsertComment);
            ContextMenuStrip.Items.Remove(_toolStripSeparator1);
            ContextMenuStrip.Items.Remove(_itemAdditional);
            if (!ContextMenuStrip.Items.Contains(_itemShowElement)) ContextMenuStrip.Items.Add(_itemShowElement);
        }
        /// <summary>
        /// The row is taken from the cell under the last mouse-down point, not from the current
        /// cell.
        /// </summary>
        private void OnShowElementClick(object sender, EventArgs e)
        {
            CellAddressFromPoint(PointMouseDown, out Point cell, false);
            ShowElement.Invoke(this, new GridViewCtrlCellValueEventArgs(cell.Y));
        }
        /// <summary>
        /// The flag must be set before InsertRow, which reads it to add a LayoutViewCommentRow
        /// instead of a plain row.
        /// </summary>
        private void OnInsertCommentClick(object sender, EventArgs e)
        {
            InsertCommentRow = true;
            // InsertRow returns -1 when the insert is refused; then no row is sized and the flag
            // is cleared, so the next insert is an ordinary row.
            int rowIndex = InsertRow(true);
            if (rowIndex < 0) { InsertCommentRow = false; return; }
            DataGridViewRow r = Rows[rowIndex];
            // The new comment row has no text yet, so this sets it to the template height.
            r.SetBandThickness(CalcRowHeight(r));
        }
        /// <summary>
        /// For the extra-data column, the line clicked within a multi-line cell is passed as
        /// e.Value. Example: with a template height of 22 and a click 50 pixels below the cell top,
        /// 50 / 22 gives entry 2.
        /// </summary>
        protected override void OnProperties(DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex == ColumnIndexExtraData) {
                Rectangle r = GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                e.Value = (PointMouseDown.Y - r.Top) / RowTemplate.Height;
            }
            base.OnProperties(e);
        }
        /// <summary>
        /// The grid is refreshed unless the ShowInColumn handler cancels.
        /// </summary>
        private void OnShowInColumnClick(object sender, EventArgs e)
        {
            CellAddressFromPoint(PointMouseDown, out Point cell, false);
            var args = new GridViewCtrlCellValueEventArgs(cell.Y, cell.X);
            ShowInColumn.Invoke(this, args);
            if (!args.Cancel) Refresh();
        }
        /// <summary>
        /// Skipped while validation is switched off and for the new row. Otherwise the RowVerifying
        /// handler decides whether the row may be left.
        /// </summary>
        protected override void OnRowValidating(DataGridViewCellCancelEventArgs e)
        {
            if (!EnableRowValidating || e.RowIndex == NewRowIndex) return;
            GridViewCtrlRowEventArgs args = new GridViewCtrlRowEventArgs(e.RowIndex);
            RowVerifying.Invoke(this, args);
            e.Cancel = args.Cancel;
        }
        /// <summary>
        /// Returns the index of the inserted row, or -1 when there is no current row or the current
        /// row fails validation. When inserting below the last data row, the current cell first
        /// moves to the new row. If the target is the new row and a plain row is wanted, toggling
        /// the dirty state commits it as a data row instead of inserting one. Otherwise a row is
        /// inserted, UserAddedRow is raised and InsertCommentRow is cleared.
        /// </summary>
        public override int InsertRow(bool belowCurrent)
        {
            if (CurrentCellAddress.Y < 0) return -1;
            DataGridViewCellCancelEventArgs args = new DataGridViewCellCancelEventArgs(CurrentCellAddress.X, CurrentCellAddress.Y);
            OnRowValidating(args);
            if (args.Cancel) return -1;
            EnableRowValidating = false;
            int rowIndex = CurrentCellAddress.Y;
            int columnIndex = CurrentCellAddress.X;
            if (belowCurrent && rowIndex != NewRowIndex) {
                if (rowIndex == NewRowIndex - 1) CurrentCell = Rows[NewRowIndex].Cells[CurrentCell.ColumnIndex];
                rowIndex++;
            }
            if (rowIndex == NewRowIndex && !InsertCommentRow) {
                NotifyCurrentCellDirty(true);
                NotifyCurrentCellDirty(false);
            }
            else {
                if (InsertCommentRow) Rows.Insert(rowIndex, new LayoutViewCommentRow());
                else Rows.Insert(rowIndex, 1);
                OnUserAddedRow(new DataGridViewRowEventArgs(Rows[rowIndex]));
                InsertCommentRow = false;
            }
            CurrentCell = this[columnIndex, rowIndex];
            EnableRowValidating = true;
            return rowIndex;
        }
        /// <summary>
        /// The comment row is added at the end with its tag, and is hidden when ShowComments is
        /// off.
        /// </summary>
        public void AddCommentRow(int tag)
        {
            int rowIndex = Rows.Add(new LayoutViewCommentRow { Tag = tag });
            Rows[rowIndex].Visible = ShowComments;
        }
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (!IsCommentRow(e.RowIndex)) {
                base.OnCellPainting(e);
                return;
            }
            // Right borders are dropped on all columns before the comment column, so the comment
            // row paints as one band. The comment text itself is drawn in OnRowPostPaint.
            if (0 <= e.ColumnIndex && e.ColumnIndex < ColumnIndexComment) e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
            e.CellStyle.SelectionForeColor = CommentForeColor;
            e.CellStyle.ForeColor = CommentForeColor;
            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor = CommentBackColor;
            e.Paint(e.CellBounds, e.PaintParts);
            e.Handled = true;
        }
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            switch (e.KeyCode) {
                case Keys.Up:
                case Keys.Down:
                    // With Shift held and nothing selected, the current row is selected first, so
                    // Shift+Up/Down extends a row selection from it.
                    if ((e.KeyData & (Keys.Shift | Keys.Control | Keys.Alt)) == Keys.Shift && CurrentRowIndex >= 0 && SelectedRowCount == 0)
                        SetSelectedRowCore(CurrentRowIndex, true);
                    break;
                case Keys.Space:
                    // Shift+Space is reported as unprocessed, so the base grid's own handling of
                    // it does not run.
                    if ((e.KeyData & (Keys.Shift | Keys.Control | Keys.Alt)) == Keys.Shift) return false;
                    break;
            }
            return base.ProcessDataGridViewKey(e);
        }
        protected override void OnCancelRowEdit(QuestionEventArgs e)
        {
            // Cancelling a row edit is passed on only when the last data row is current and an
            // editor is open.
            if (CurrentCellAddress.Y == NewRowIndex - 1 && EditingControl != null) base.OnCancelRowEdit(e);
        }
        /// <summary>
        /// Deletion is refused when nothing is selected and the current row is the only link row
        /// and has a non-zero tag. Otherwise BeforeDeleteRows is raised on every read of this
        /// property, before true is returned.
        /// </summary>
        protected override bool CanDeleteRows
        {
            get
            {
                if (!base.CanDeleteRows || SelectedRowCount == 0 && CurrentRow.GetType() != typeof(LayoutViewCommentRow) &&
                    CurrentRow.Tag != null && (int)CurrentRow.Tag != 0 && LinkRowCount == 1) return false;
                BeforeDeleteRows?.Invoke(this, EventArgs.Empty);
                return true;
            }
        }
        /// <summary>
        /// AfterDeleteRows and a refresh follow only a deletion the base reports as done.
        /// </summary>
        public override bool DeleteRows()
        {
            if (!base.DeleteRows()) return false;
            AfterDeleteRows?.Invoke(this, EventArgs.Empty);
            Refresh();
            return true;
        }
        protected override bool ProcessKeyEventArgs(ref Message m)
        {
            const int WM_KEYDOWN = 0x100;
            var key = (Keys)(int)m.WParam;
            // Keys.A to Keys.Z have the values of the uppercase letters, so the cast yields the
            // typed letter. Any other key, message or column resets it to '\0'.
            if (CurrentCellAddress.X != ColumnIndexElement || m.Msg != WM_KEYDOWN || key < Keys.A || key > Keys.Z) _lastChar = '\0';
            else _lastChar = (char)key;
            return base.ProcessKeyEventArgs(ref m);
        }
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            // The flag is updated only when the row changes. Arriving on a comment row by keyboard
            // or code sets it, so the next click opens the editor at once. Arriving by mouse
            // clears it, so the first click only selects and the second one edits.
            if (rowIndex != CurrentRowIndex) EditCommentByMouseClick = IsCommentRow(rowIndex) && !throughMouseClick;
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }
        protected override void OnRowStateChanged(int rowIndex, DataGridViewRowStateChangedEventArgs e)
        {
            // The base runs first. Selection changes are forwarded only while the flag is set, so
            // SelectRow and SetRowSelectedState don't echo their own changes.
            base.OnRowStateChanged(rowIndex, e);
            if (e.StateChanged == DataGridViewElementStates.Selected && ProcessRowStateChangedEvent)
                RowSelectedStateChanged.Invoke(this, new LayoutViewRowSelectedStateChangedEventArgs(e.Row));
        }
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Clicks on data rows and on row headers go to the base. On a comment row, see the
            // flag rule in SetCurrentCellAddressCore.
            if (!IsCommentRow(e.RowIndex) || e.ColumnIndex < 0) {
                base.OnCellMouseClick(e); return;
            }
            if (EditCommentByMouseClick) BeginEdit(true);
            else EditCommentByMouseClick = true;
        }
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            Keys keys = ModifierKeys;
            // With rows already selected, a left click with Shift or Ctrl (and without Alt) is
            // replayed as a row-header click (column -1). The grid then extends or toggles
            // whole-row selection instead of cell selection. The current cell is moved without
            // resetting the anchor.
            if (0 < SelectedRowCount && (keys & Keys.Alt) != Keys.Alt &&
                (keys & (Keys.Shift | Keys.Control)) != 0 && e.Button == MouseButtons.Left) {
                var p = ConvertCellToGridCoord(-1, e.RowIndex, e.X, e.Y);
                var mouseArgs = new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
                var headerArgs = new DataGridViewCellMouseEventArgs(-1, e.RowIndex, e.X, e.Y, mouseArgs);
                base.OnCellMouseDown(headerArgs);
                base.OnCellMouseUp(headerArgs);
                if(-1 < e.ColumnIndex && -1 < e.RowIndex) SetCurrentCellAddressCore(e.ColumnIndex, e.RowIndex, false, false, true);
            }
            else base.OnCellMouseDown(e);
        }
        /// <summary>
        /// Any selection is cleared before editing. Comment rows never edit in place: the in-cell
        /// edit is cancelled and a dialog is shown instead. Unless the dialog is cancelled, the
        /// text is pushed through ValuePushed and the row height is recomputed.
        /// </summary>
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            ClearSelection();
            DataGridViewRow row = Rows[e.RowIndex];
            if (row is LayoutViewCommentRow) {
                e.Cancel = true;
                using var dlg = new EditCommentDialog { CommentText = GetCommentText(e.RowIndex) };
                if (dlg.ShowDialog(this) == DialogResult.Cancel) return;
                ValuePushed.Invoke(this, new GridViewCtrlCellValueEventArgs(e.RowIndex, e.ColumnIndex) { Value = dlg.CommentText });
                row.SetBandThickness(CalcRowHeight(row));
            }
            else {
                // Editing the size column while actual sizes are shown switches back to defined
                // sizes, so the editor starts from the defined value.
                if (e.ColumnIndex == ColumnIndexSize && ColumnSizeDisplayMode == ColumnSizeDisplayMode.ActualSize) {
                    ColumnSizeDisplayMode = ColumnSizeDisplayMode.DefinedSize;
                    InvalidateColumn(ColumnIndexSize);
                }
                var args = new LayoutViewCellBeginEditEventArgs(e.ColumnIndex, e.RowIndex, _lastChar);
                BeginEditCell.Invoke(this, args);
                // The BeginEditCell handler may change the number of extra-data entries, so the
                // row height is recomputed after it runs.
                if (e.ColumnIndex == ColumnIndexExtraData) row.SetBandThickness(CalcRowHeight(row));
                e.Cancel = args.Cancel;
            }
        }
        /// <summary>
        /// The enum member's name is the resource key; None gives no image.
        /// </summary>
        internal Image GetRowHeaderImage(LayoutViewRowHeaderImages imageIndex)
           => imageIndex == LayoutViewRowHeaderImages.None ? null : (Image)_resources.GetObject(imageIndex.ToString());
        public event EventHandler<ColumnGroupDisplayModeChangingEventArgs> ColumnGroupDisplayModeChanging;
        public event EventHandler<LayoutViewContextMenuItemsNeededEventArgs> ContextMenuItemsNeeded;
        public event GridViewCtrlCellValueEventHandler ShowElement, ShowInColumn, CellValueRequired;
        public event GridViewCtrlRowEventHandler RowVerifying;
        public event EventHandler<LayoutViewCellBeginEditEventArgs> BeginEditCell;
        public event GridViewCtrlCellValueEventHandler CellValueValidating, ValuePushed;
        public event GridViewCtrlDragDropEventHandler DragDrop_;
        public event EventHandler ShowCommentsChanged;
        public event EventHandler<LayoutViewRowSelectedStateChangedEventArgs> RowSelectedStateChanged;
        /// <summary>
        /// The event is static, so every handler hears changes made from any LayoutView. The number
        /// formats it announces are also static in LibNet.
        /// </summary>
        public static event EventHandler DisplayOptionsChanged;
        public event EventHandler<LayoutViewRowPrepaintEventArgs> LayoutViewRowPrePaint;
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            // The new row and comment rows skip the prepaint handler. For other rows, the handler
            // receives the current colors, error text and header image, and whatever it returns is
            // applied before painting.
            if (e.RowIndex == NewRowIndex || IsCommentRow(e.RowIndex)) return;
            DataGridViewRow row = Rows[e.RowIndex];
            LayoutViewRowPrepaintEventArgs args = new LayoutViewRowPrepaintEventArgs(e.RowIndex)
            {
                RowColors = RowColorToRowColors(row.DefaultCellStyle.BackColor),
                RowErrorText = row.ErrorText,
                RowHeaderImage = (row.HeaderCell as LayoutViewRowHeaderCell).LayoutViewRowHeaderImage
            };
            LayoutViewRowPrePaint.Invoke(this, args);
            SetRowColors(row, args.RowColors);
            row.ErrorText = args.RowErrorText;
            (row.HeaderCell as LayoutViewRowHeaderCell).LayoutViewRowHeaderImage = args.RowHeaderImage;
        }
        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            // Draws a comment row's text across the whole row after the cells are painted. Nothing
            // is drawn for an empty comment unless the row is current, where only the focus
            // rectangle appears.
            if (e.RowIndex < 0 || !IsCommentRow(e.RowIndex)) return;
            string text = GetCommentText(e.RowIndex);
            if (string.IsNullOrEmpty(text) && e.RowIndex != CurrentRowIndex) return;
            Rectangle bounds = GetCellDisplayRectangle(-1, e.RowIndex, false);
            DataGridViewCellStyle style = e.InheritedRowStyle;
            // The drawing area starts after the row header and is clipped there, so scrolled text
            // never covers the header.
            int offset = bounds.Width + style.Padding.Left;

            bounds = e.RowBounds;
            bounds.X += offset; bounds.Width -= offset;
            Region region = e.Graphics.Clip;
            e.Graphics.SetClip(bounds);
            
            // Mono's GetFirstColumn and GetLastColumn always give null; the displayed columns in
            // display order give the same two columns.
            var displayed = Columns.Cast<DataGridViewColumn>().Where(x => x.Displayed).OrderBy(x => x.DisplayIndex);
            DataGridViewColumn c = Columns.GetFirstColumn(DataGridViewElementStates.Displayed) ?? displayed.FirstOrDefault();
            // The rectangle is moved left by the hidden part of the first displayed column plus
            // the widths of all columns before it. The text then starts where column 0 would be.
            // Example: if the first displayed column is index 2, 100 wide with 40 visible, the
            // offset is 60 plus the widths of columns 0 and 1.
            offset = c.Width - GetCellDisplayRectangle(c.Index, e.RowIndex, true).Width;
            if (c.Index != 0 || offset != 0) {
                int i = c.Index;
                while (0 < i--) offset += Columns[i].Width;
            }
            bounds.X -= offset; bounds.Width += offset;

            c = Columns.GetLastColumn(DataGridViewElementStates.Displayed, DataGridViewElementStates.None) ?? displayed.LastOrDefault();
            // The width then grows by the hidden part of the last displayed column plus the widths
            // of the columns from that column to the last.
            offset = c.Width - GetCellDisplayRectangle(c.Index, e.RowIndex, true).Width;
            if (c.Index != ColumnCount - 1 || offset != 0) {
                for (int i = c.Index; i < ColumnCount; i++) offset += Columns[i].Width; 
            }
            bounds.Width += offset;

            if (e.RowIndex == CurrentRowIndex) DrawFocusRectangle(bounds, e.Graphics);
            if (!string.IsNullOrEmpty(text)) {
                bounds.Inflate(0, -1);
                // Mono's InheritedRowStyle carries no font; the grid's default cell font is the one inherited.
                TextRenderer.DrawText(e.Graphics, text, style.Font ?? DefaultCellStyle.Font, bounds,
                CommentForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.PreserveGraphicsClipping);
            }

            // Restores the clip region saved before drawing.
            e.Graphics.Clip = region;
        }
        /// <summary>
        /// False for any index outside the rows, including -1 for header cells.
        /// </summary>
        private bool IsCommentRow(int rowIndex) => 0 <= rowIndex && rowIndex < RowCount && Rows[rowIndex].GetType() == typeof(LayoutViewCommentRow);
        public override string GetCellText(Point cellAddress) => IsCommentRow(cellAddress.Y) ? GetCommentText(cellAddress.Y) : base.GetCellText(cellAddress);
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            // The raw comment text is blanked in its cell because OnRowPostPaint draws it across
            // the row.
            if (IsCommentRow(e.RowIndex) && e.ColumnIndex == ColumnIndexNode)
                e.Value = null;
            else if (ColumnIndexSize == e.ColumnIndex && e.Value is double)
            {
                double d = (double)e.Value;
                // Sizes with an absolute value below 1 use the small-number format, others the big
                // one. For example, 0.25 is formatted with SmallNumberFormat and 12.0 with
                // BigNumberFormat.
                e.Value = d.ToString(Math.Abs(d) < 1.0 ? LibNet.SmallNumberFormat : LibNet.BigNumberFormat);
                e.FormattingApplied = true;
            }
            else if (e.ColumnIndex == ColumnIndexLoadGroup && ColumnGroupDisplayMode == ColumnGroupDisplayMode.SeismCategory && e.Value != null)
            {
                e.Value = _seismCategoryLabels[(int)e.Value];
                e.FormattingApplied = true;
            }
        }
        /// <summary>
        /// The text is evaluated as an expression by StringCalculator. On failure, no Value is set,
        /// and Name carries the formatted invalid-expression message with Cancel set.
        /// </summary>
        private static void ParseDouble(string value, GridViewCtrlCellValueEventArgs args)
        {
            if (!new StringCalculator().Calc(value, out double result)) {
                args.Name = string.Format(Resources.InvalidExpression, value);
                args.Cancel = true;
                return;
            }
            args.Value = result;
        }
        /// <summary>
        /// Only typed edits are checked. An empty node, size or safety class, and a seismic category
        /// that is none of its labels, are rejected without a message.
        /// </summary>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (!IsCurrentCellInEditMode) return;
            GridViewCtrlCellValueEventArgs args = new GridViewCtrlCellValueEventArgs(e.RowIndex, e.ColumnIndex);
            switch (e.ColumnIndex)
            {
                case ColumnIndexNode:
                    string nodeValue = (e.FormattedValue as string)?.Trim();
                    if (string.IsNullOrEmpty(nodeValue)) { e.Cancel = true; return; }
                    args.Value = nodeValue;
                    break;
                case ColumnIndexSize:
                    string formattedValue = e.FormattedValue as string;
                    if (string.IsNullOrEmpty(formattedValue)) { e.Cancel = true; return; }
                    ParseDouble(formattedValue, args);
                    // A size that doesn't evaluate still reaches CellValueValidating, uncancelled,
                    // with the raw text in Name and no parsed Value. The handler decides what to
                    // do with it.
                    if (args.Cancel) {
                        args.Name = formattedValue;
                        args.Cancel = false;
                    }
                    break;
                case ColumnIndexLoadGroup:
                    if (ColumnGroupDisplayMode == ColumnGroupDisplayMode.SeismCategory && Array.IndexOf(_seismCategoryLabels, e.FormattedValue as string) < 0) { e.Cancel = true; return; }
                    // Apart from safety class, group-slot edits return here without raising
                    // CellValueValidating.
                    if (ColumnGroupDisplayMode != ColumnGroupDisplayMode.SafetyClass) return;
                    string value = e.FormattedValue as string;
                    if (string.IsNullOrEmpty(value)) { e.Cancel = true; return; }
                    try {
                        // Values out of the int range raise OverflowException and are refused as
                        // well.
                        args.Value = int.Parse(value);
                    }
                    catch (Exception ex) when (ex is FormatException || ex is OverflowException) {
                        args.Name = string.Format(Resources.InvalidExpression, value);
                        args.Cancel = true;
                    }
                    break;
                default:
                    args.Value = e.FormattedValue as string;
                    break;
            }
            // The handler sees the parsed or trimmed value and has the final word on cancelling.
            CellValueValidating.Invoke(this, args);
            e.Cancel = args.Cancel;
        }
        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            ValuePushed.Invoke(this, new GridViewCtrlCellValueEventArgs(e.RowIndex, e.ColumnIndex) { Value = e.Value });
            // After a push, every displayed row is repainted, not just the edited one.
            for (int i = Rows.GetFirstRow(DataGridViewElementStates.Displayed); -1 < i; i = Rows.GetNextRow(i, DataGridViewElementStates.Displayed)) InvalidateRow(i);
        }
        protected override void OnCellParsing(DataGridViewCellParsingEventArgs e)
        {
            switch (e.ColumnIndex)
            {
                case ColumnIndexSize:
                    double d = ParseDouble(e.Value as string);
                    // A NaN result leaves the text unparsed and ParsingApplied false.
                    if (double.IsNaN(d)) return;
                    e.Value = d;
                    break;
                case ColumnIndexLoadGroup:
                    switch (ColumnGroupDisplayMode)
                    {
                        case ColumnGroupDisplayMode.SafetyClass:
                            e.Value = int.Parse((string)e.Value);
                            break;
                        case ColumnGroupDisplayMode.SeismCategory:
                            // A seismic label is stored as its index in _seismCategoryLabels.
                            e.Value = Array.IndexOf(_seismCategoryLabels, (string)e.Value);
                            break;
                        default:
                            return;
                    }
                    break;
                default:
                    return;
            }
            e.ParsingApplied = true;
        }
        protected override void OnEditingControlTypeNeeded(EditingControlTypeEventArgs e)
        { 
            // Only the size column asks the base for an editing control type. For other columns
            // the type stays as the event carried it.
            if (e.ColumnIndex == ColumnIndexSize) base.OnEditingControlTypeNeeded(e);
        }
        protected override void OnCellToolTipTextNeeded(DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Tooltips are given for coordinates and section, for the group slot unless small-bore
            // pipes are shown, and for the comment slot only as branch label.
            if (e.ColumnIndex < 0 || e.RowIndex < 0 || IsCommentRow(e.RowIndex)) return;
            switch (e.ColumnIndex) {
                case ColumnIndexX: case ColumnIndexY: case ColumnIndexZ: case ColumnIndexSection:
                    break;
                case ColumnIndexLoadGroup:
                    if (ColumnGroupDisplayMode == ColumnGroupDisplayMode.SmallBorePipes) return;
                    break;
                case ColumnIndexComment:
                    if (ColumnCommentDisplayMode == ColumnCommentDisplayMode.Comment) return;
                    break;
                default:
                    return;
            }
            object value;
            // An empty cell shows the nearest non-null value above it. For example, if rows 3 and
            // 4 are empty and row 2 holds "S1", hovering row 4 shows "S1". If the walk reaches row
            // 0 with nothing found, no tooltip is set. The value is then formatted as the cell
            // would show it, so a seismic index appears as its label.
            for (int i = e.RowIndex; ; i--) {
                value = this[e.ColumnIndex, i].Value;
                if (value != null) break;
                if (i == 0) return;
            }
            var args = new DataGridViewCellFormattingEventArgs(e.ColumnIndex, e.RowIndex, value, null, null);
            OnCellFormatting(args);
            e.ToolTipText = args.Value.ToString();
        }
        protected override void OnDragEnter(DragEventArgs e)
        {
            // Only the first dropped file's extension is checked, without regard to case. Anything
            // else is refused.
            e.Effect = DragDropEffects.None;
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) return;
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);
            var ext = Path.GetExtension(files[0]);
            if (string.Compare(ext, ".dp5", StringComparison.InvariantCultureIgnoreCase) == 0)
                e.Effect = DragDropEffects.Copy;
        }
        protected override void OnDragDrop(DragEventArgs e)
        {
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Only the first dropped path is handed on, with 0 as the row argument.
            DragDrop_.Invoke(this, new GridViewCtrlDragDropEventArgs(0, files[0]));
        }
        private void OnMenuItemAdditionalClick(object sender, EventArgs e)
        {
            const string defaultBigNumberFormat = "#", defaultSmallNumberFormat = "0.###";
            using var dlg = new DisplayOptionsDialog
            {
                BigNumberFormat = LibNet.BigNumberFormat,
                SmallNumberFormat = LibNet.SmallNumberFormat,
                UseFormatsForEditingBig = LibNet.UseNumberFormatsForEditing,
                CommentBackColor = CommentBackColor,
                CommentForeColor = CommentForeColor,
                ErrorBackColor = ErrorBackColor,
                ErrorForeColor = ErrorForeColor,
                WarningBackColor = WarningBackColor,
                WarningForeColor = WarningForeColor,
                ConfirmDeletingRows = ConfirmDeletingRow
            };
            // Reset only refills the dialog's fields. Nothing is applied unless the dialog is then
            // confirmed.
            dlg.ResetToDefaults += delegate
                {
                    dlg.BigNumberFormat = defaultBigNumberFormat;
                    dlg.SmallNumberFormat = defaultSmallNumberFormat;
                    dlg.CommentForeColor = _commentForeColor;
                    dlg.CommentBackColor = _commentBackColor;
                    dlg.ErrorBackColor = defaultErrorBackColor;
                    dlg.ErrorForeColor = defaultErrorForeColor;
                    dlg.WarningBackColor = defaultWarningBackColor;
                    dlg.WarningForeColor = defaultWarningForeColor;
                    dlg.UseFormatsForEditingBig = true;
                    dlg.ConfirmDeletingRows = true;
                };
            if (dlg.ShowDialog(this) == DialogResult.Cancel) return;
            // Number formats go into static LibNet settings, so they affect every grid. The color
            // and confirm settings apply to this grid, and DisplayOptionsChanged is raised on
            // every confirm.
            LibNet.BigNumberFormat = dlg.BigNumberFormat;
            LibNet.SmallNumberFormat = dlg.SmallNumberFormat;
            LibNet.UseNumberFormatsForEditing = dlg.UseFormatsForEditingBig;
            CommentBackColor = dlg.CommentBackColor;
            CommentForeColor = dlg.CommentForeColor;
            ErrorBackColor = dlg.ErrorBackColor;
            ErrorForeColor = dlg.ErrorForeColor;
            WarningBackColor = dlg.WarningBackColor;
            WarningForeColor = dlg.WarningForeColor;
            ConfirmDeletingRow= dlg.ConfirmDeletingRows;
            DisplayOptionsChanged.Invoke(this, EventArgs.Empty);
            Refresh();
        }
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool wasEditing = EditingControl != null;
            if (!base.ProcessDialogKey(keyData)) return false;
            if (!wasEditing || (keyData & Keys.KeyCode) != Keys.Return || EditingControl != null) return true;
            Keys modifiers = keyData & (Keys.Shift | Keys.Control);
            if (modifiers != Keys.None && modifiers != Keys.Shift)
                InsertRow(modifiers == Keys.Control);
            return true;
        }
        /// <summary>
        /// Only ten columns are added, in ColumnIndex order. _colSBP and _colSeismCategory are
        /// configured but added only when SwapColumns places them in the group slot. The
        /// show-element menu item is inserted relative to the base menu's Find item.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutView));
            _itemShowInColumn = new System.Windows.Forms.ToolStripMenuItem();
            _colSBP = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            _colSeismCategory = new WinFormsExtension.GridViewComboBoxTextColumn();
            _colNode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _colElement = new WinFormsExtension.DataGridViewTextBoxColumn();
            _colSize = new WinFormsExtension.DataGridViewTextBoxColumn();
            _colX = new DataLib.GridViewReal64Column();
            _colY = new DataLib.GridViewReal64Column();
            _colZ = new DataLib.GridViewReal64Column();
            _colExtraData = new WinFormsExtension.DataGridViewTextBoxColumn();
            _colSection = new WinFormsExtension.DataGridViewTextBoxColumn();
            _colLoadGroup = new WinFormsExtension.DataGridViewTextBoxColumn();
            _colComment = new WinFormsExtension.DataGridViewTextBoxColumn();
            _itemShowElement = new System.Windows.Forms.ToolStripMenuItem();
            _itemInsertComment = new System.Windows.Forms.ToolStripMenuItem();
            _itemAdditional = new System.Windows.Forms.ToolStripMenuItem();
            _toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // _itemShowElement
            // 
            resources.ApplyResources(this._itemShowElement, "_itemShowElement");
            this._itemShowElement.Name = "_itemShowElement";
            this._itemShowElement.Click += new System.EventHandler(this.OnShowElementClick);
            // 
            // _itemInsertComment
            // 
            resources.ApplyResources(this._itemInsertComment, "_itemInsertComment");
            this._itemInsertComment.Name = "_itemInsertComment";
            this._itemInsertComment.Click += new System.EventHandler(this.OnInsertCommentClick);
            // 
            // _itemShowInColumn
            // 
            resources.ApplyResources(this._itemShowInColumn, "_itemShowInColumn");
            this._itemShowInColumn.Name = "_itemShowInColumn";
            this._itemShowInColumn.Click += new System.EventHandler(this.OnShowInColumnClick);
            // 
            // _colSBP
            // 
            this._colSBP.FillWeight = 10.58f;
            resources.ApplyResources(this._colSBP, "_colSBP");
            this._colSBP.Name = "_colSBP";
            // 
            // _colSeismCategory
            // 
            this._colSeismCategory.FillWeight = 10.58f;
            this._colSeismCategory.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            resources.ApplyResources(this._colSeismCategory, "_colSeismCategory");
            this._colSeismCategory.Name = "_colSeismCategory";
            // 
            // _colNode
            // 
            resources.ApplyResources(this._colNode, "_colNode");
            this._colNode.CellTemplate = new DataLib.GridViewNameCell();
            this._colNode.MaxInputLength = 8;
            this._colNode.Name = "_colNode";
            this._colNode.Frozen = true;
            // 
            // _colElement
            // 
            this._colElement.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this._colElement.FillWeight = 8.4f;
            resources.ApplyResources(this._colElement, "_colElement");
            this._colElement.Name = "_colElement";
            // 
            // _colSize
            // 
            this._colSize.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this._colSize.FillWeight = 8.5f;
            this._colSize.CellTemplate = new DataLib.LayoutViewSizeCell();
            resources.ApplyResources(this._colSize, "_colSize");
            this._colSize.Name = "_colSize";
            // 
            // _colX
            // 
            this._colX.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this._colX.FillWeight = 8.5f;
            this._colX.DefaultValue = 0.0;
            resources.ApplyResources(this._colX, "_colX");
            this._colX.Name = "_colX";
            // 
            // _colY
            // 
            this._colY.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this._colY.FillWeight = 8.5f;
            this._colY.DefaultValue = 0.0;
            resources.ApplyResources(this._colY, "_colY");
            this._colY.Name = "_colY";
            // 
            // _colZ
            // 
            this._colZ.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this._colZ.FillWeight = 8.5f;
            this._colZ.DefaultValue = 0.0;
            resources.ApplyResources(this._colZ, "_colZ");
            this._colZ.Name = "_colZ";
            // 
            // _colExtraData
            // 
            this._colExtraData.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this._colExtraData.FillWeight = 10.27f;
            resources.ApplyResources(this._colExtraData, "_colExtraData");
            this._colExtraData.Name = "_colExtraData";
            this._colExtraData.CellTemplate = new DataLib.LayoutViewExtraDataCell();
            // 
            // _colSection
            // 
            this._colSection.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this._colSection.FillWeight = 10.58f;
            resources.ApplyResources(this._colSection, "_colSection");
            this._colSection.Name = "_colSection";
            // 
            // _colLoadGroup
            // 
            this._colLoadGroup.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this._colLoadGroup.FillWeight = 10.58f;
            resources.ApplyResources(this._colLoadGroup, "_colLoadGroup");
            this._colLoadGroup.Name = "_colLoadGroup";
            // 
            // _colComment
            // 
            this._colComment.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this._colComment.FillWeight = 60.16f;
            resources.ApplyResources(this._colComment, "_colComment");
            this._colComment.Name = "_colComment";
            // 
            // _toolStripSeparator1
            // 
            this._toolStripSeparator1.Name = "_toolStripSeparator1";
            resources.ApplyResources(this._toolStripSeparator1, "_toolStripSeparator1");
            // 
            // _itemAdditional
            // 
            this._itemAdditional.Name = "_itemAdditional";
            resources.ApplyResources(this._itemAdditional, "_itemAdditional");
            this._itemAdditional.Click += new System.EventHandler(this.OnMenuItemAdditionalClick);
            // 
            // LayoutView
            // 
            this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colNode,
            this._colElement,
            this._colSize,
            this._colX,
            this._colY,
            this._colZ,
            this._colExtraData,
            this._colSection,
            this._colLoadGroup,
            this._colComment});
            this.AllowDrop = true;
            this.AllowUserToResizeRows = false;
            this.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.None;
            resources.ApplyResources(this, "$this");
            this.ContextMenuStrip.Insert(ItemFindName, this._itemShowElement, true);
            this.ContextMenuStrip.Closed += new ToolStripDropDownClosedEventHandler(this.OnContextMenuClosed);
            this.ShowRowErrors = false;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
