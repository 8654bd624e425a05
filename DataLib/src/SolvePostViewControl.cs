/*
 * Hosts three virtual-mode grids and relays their events to the owner: the upper split panel holds
 * a title text box above the load-case grid, and the lower panel holds tabs with the load-set grid
 * and the dynamic-load grid. Cell values, edits, inserts, deletes and validation from each grid go
 * out through this control's own public events, and which event is raised depends on which grid
 * sent it. The inherited ProcessEvents flag mutes the value and validation relays while values are
 * set from code. Load sets and dynamic loads cannot be edited while no load case exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WinFormsExtension;

namespace DataLib {
    public class SolvePostViewControl : GridViewSplittedControl {
        private SolveGridView   _solveGridView;
        private TextBox         _textBoxTitle;
        private PostView        _postView;
        private DynamicLoadView _dynamicLoadView;

        public SolvePostViewControl() {
            InitializeComponent();
            // The solve grid starts as the active view, so the row-command state in
            // RowOperationUIHandler has a grid to read before the user has clicked anywhere.
            ActiveView = _solveGridView;
        }
        #region EventHandlers
        /// <summary>
        /// Load-case events are raised only for the solve grid.
        /// </summary>
        public event GridViewCtrlCellValueEventHandler LoadCaseValueNeeded;
        public event GridViewCtrlCellValueEventHandler LoadCaseValuePushed;
        public event GridViewCtrlCellValueEventHandler LoadCaseBeginEdit;
        public event GridViewCtrlRowEventHandler       LoadCaseDeleting;
        public event GridViewCtrlRowEventHandler       LoadCaseInserted;
        public event InitializeEditingControlEventHandler SolveViewInitializeIditingControl;
        public event EventHandler SolveTitleChanged;

        /// <summary>
        /// Load-set events are raised only for the post view.
        /// </summary>
        public event GridViewCtrlCellValueEventHandler LoadSetValueNeeded;
        public event GridViewCtrlCellValueEventHandler LoadSetValuePushed;
        public event GridViewCtrlRowEventHandler       LoadSetDeleting;
        public event GridViewCtrlRowEventHandler       LoadSetInserted;
        public event InitializeEditingControlEventHandler PostViewInitializeIditingControl;
        public event GridViewCtrlRowEventHandler       LoadSetValidating;
        public event GridViewCtrlCellValueEventHandler LoadSetValueValidating;

        /// <summary>
        /// Dynamic-load events are raised only for the dynamic-load grid.
        /// </summary>
        public event GridViewCtrlCellValueEventHandler DynamicLoadValueNeeded;
        public event GridViewCtrlCellValueEventHandler DynamicLoadValueValidating;
        public event GridViewCtrlCellValueEventHandler DynamicLoadValuePushed;
        public event GridViewCtrlRowEventHandler       DynamicLoadDeleting;
        public event GridViewCtrlRowEventHandler       DynamicLoadInserted;
        public event InitializeEditingControlEventHandler DynamicLoadViewInitializeIditingControl;
        public event GridViewCtrlRowEventHandler       DynamicLoadValidating;
        
        /// <summary>
        /// Raised for every cell click in the dynamic-load grid. The control stays disabled while
        /// its handlers run.
        /// </summary>
        public event GridViewCtrlCellValueEventHandler ModalCombButtonClick;
        #endregion EventHandlers

        public string SolveTitle {
            get {
                return _textBoxTitle.Text;
            }

            // ProcessEvents is cleared during the assignment so handlers gated on it ignore the
            // change. It is set back to true afterwards, not to its earlier value.
            set {
                ProcessEvents = false;
                _textBoxTitle.Text = value;
                ProcessEvents = true;
            }
        }

        /// <summary>
        /// RowCount includes the empty new-row placeholder, so 4 grid rows mean 3 load cases. The
        /// two counts below follow the same rule.
        /// </summary>
        public int LoadCaseCount {
            get {
                return _solveGridView.RowCount - 1;
            }

            set {
                SetViewRowCount(_solveGridView, value);
            }
        }

        public int LoadSetCount {
            get {
                return _postView.RowCount - 1;
            }

            set {
                SetViewRowCount(_postView, value);
            }
        }

        public int DynamicLoadsCount {
            get {
                return _dynamicLoadView.RowCount - 1;
            }

            set {
                SetViewRowCount(_dynamicLoadView, value);
            }
        }

        /// <summary>
        /// Routes a user-added row by grid. A new load case refreshes both lower grids so their
        /// cells query their values again. A new dynamic load refreshes the post view. Any other
        /// sender is the post view.
        /// </summary>
        private void OnUserAddedRow(object sender, DataGridViewRowEventArgs e) {
            GridViewCtrlRowEventArgs ea = new GridViewCtrlRowEventArgs(e.Row.Index);

            if(sender == _solveGridView) {
                LoadCaseInserted(this, ea);
                _postView.Refresh();
                _dynamicLoadView.Refresh();
            } else if(sender == _dynamicLoadView) {
                DynamicLoadInserted(this, ea);
                _postView.Refresh();
            } else
                LoadSetInserted(this, ea);
        }

        public void ValidatePostView() {
            _postView.ValidateAllRows(true);
        }

        /// <summary>
        /// Runs only for an existing row, and only while that grid or its editing control is the
        /// split container's active control. This keeps other grids' rows from being checked once
        /// focus has moved elsewhere. Only the post and dynamic grids subscribe, so any sender
        /// other than the post view is the dynamic grid.
        /// </summary>
        private void OnRowValidating(object sender, DataGridViewCellCancelEventArgs e) {
            if(ProcessEvents == false) return;
            GridView view = sender as GridView;
            if(e.RowIndex == view.NewRowIndex || (splitContainer.ActiveControl != view && splitContainer.ActiveControl != view.EditingControl)) // Why: After click on solveGridView
                return;

            GridViewCtrlRowEventArgs ea = new GridViewCtrlRowEventArgs(e.RowIndex, view.Rows[e.RowIndex]);
            if(sender == _postView)
                LoadSetValidating(this, ea);
            else
                DynamicLoadValidating(this, ea);
            if(ea.Cancel == false) return;

            // Cancelling keeps the user on the invalid row. The handler's error text is shown on
            // the row, and the failure is reported with the column and row the handler chose.
            e.Cancel = true;
            view.Rows[e.RowIndex].ErrorText = ea.ErrorText;
            OnValidatingFailed(view, ea.ColumnIndex, ea.RowIndex, false);
        }

        /// <summary>
        /// Deleting the new-row placeholder is never forwarded or cancelled. For any other row, the
        /// handler's Cancel decides whether the row stays.
        /// </summary>
        private void OnUserDeletingRow(object sender, DataGridViewRowCancelEventArgs e) {
            if((sender as GridView).NewRowIndex == e.Row.Index)
                return;

            GridViewCtrlRowEventArgs ea = new GridViewCtrlRowEventArgs(e.Row.Index);
            if(sender == _solveGridView)
                LoadCaseDeleting(this, ea);
            else if(sender == _postView)
                LoadSetDeleting(this, ea);
            else
                DynamicLoadDeleting(this, ea);

            e.Cancel = ea.Cancel;
        }

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
            // The placeholder row gets no value. ProcessEvents is cleared for the rest of the call
            // so nested CellValueNeeded requests raised meanwhile return at once.
            if(ProcessEvents == false || (sender as GridView).NewRowIndex == e.RowIndex) return;
            ProcessEvents = false;
            GridViewCtrlCellValueEventArgs ea = new GridViewCtrlCellValueEventArgs(e.RowIndex, e.ColumnIndex);

            if(sender == _solveGridView)
                LoadCaseValueNeeded(this, ea);
            else if(sender == _postView)
                LoadSetValueNeeded(this, ea);
            else
                DynamicLoadValueNeeded(this, ea);

            // The handler also decides read-only state. Read-only cells are greyed, and editable
            // cells get their column's default colours back, so a cell that was once greyed loses
            // that style.
            DataGridViewCell cell = (sender as GridView).Rows[e.RowIndex].Cells[e.ColumnIndex];
            cell.ReadOnly = ea.ReadOnly;
            if(ea.ReadOnly) {
                cell.Style.ForeColor = SystemColors.GrayText;
                cell.Style.BackColor = SystemColors.ControlLight;
            } else {
                cell.Style.ForeColor = cell.OwningColumn.DefaultCellStyle.ForeColor;
                cell.Style.BackColor = cell.OwningColumn.DefaultCellStyle.BackColor;
            }

            e.Value = ea.Value;
            ProcessEvents = true;
        }

        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e) {
            if(ProcessEvents == false)
                return;
            GridViewCtrlCellValueEventArgs ea = new GridViewCtrlCellValueEventArgs(e.RowIndex, e.ColumnIndex) {Value = e.Value};
            var view = sender as GridView;
            // When the edit came from a combo box, handlers get the selected index as well as the
            // value.
            if(view.EditingControl is ComboBox list)
                ea.SelectedIndex = list.SelectedIndex;

            if(sender == _solveGridView)
                LoadCaseValuePushed(this, ea);
            else if(sender == _postView)
                LoadSetValuePushed(this, ea);
            else {
                // Only the three XExct/YExct/ZExct columns and RADIUS go through
                // GridViewControl.ParseFloatValue before the event. Other dynamic columns are
                // forwarded unchanged.
                switch((DynamicLoadViewColumns) e.ColumnIndex) {
                    case DynamicLoadViewColumns.XExct:
                    case DynamicLoadViewColumns.YExct:
                    case DynamicLoadViewColumns.ZExct:
                    case DynamicLoadViewColumns.RADIUS:
                        GridViewControl.ParseFloatValue(e, ea);
                        break;
                }
                DynamicLoadValuePushed(this, ea);
            }
        }

        /// <summary>
        /// Rows carry no key of their own, so a row's tag is just its position in the grid.
        /// </summary>
        protected override int GetRowTag(object view, int rowIndex) {
            return rowIndex;
        }

        /// <summary>
        /// Passes the editing-control setup to the event that matches the sending grid, with the
        /// arguments unchanged.
        /// </summary>
        private void OnInitializeEditingControl(object sender, InitializeEditingControlEventArgs e) {
            if(sender == _solveGridView)
                SolveViewInitializeIditingControl(this, e);
            else if(sender == _postView)
                PostViewInitializeIditingControl(this, e);
            else
                DynamicLoadViewInitializeIditingControl(this, e);
        }

        #region CellBeginEdit
        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
            // Without any load case, cells in the load-set and dynamic grids are locked.
            if(sender != _solveGridView && LoadCaseCount == 0) {
                e.Cancel = true;
                return;
            }

            GridView view = sender as GridView;
            view.NotifyCurrentCellDirty(false); // remove dirty flag from ComboBox
            // After clearing the flag, marking the cell dirty again makes the grid treat the edit
            // as a change to commit.
            view.NotifyCurrentCellDirty(true);
            if(sender != _solveGridView || e.ColumnIndex != (int) SolveGridViewColumns.ActionTypes)
                return;

            // For the solve grid's ActionTypes column, the owner handles the edit itself. The
            // control is disabled while LoadCaseBeginEdit runs, then re-enabled and focused.
            // Unless the owner cancels, the cell is invalidated so it repaints with the newly
            // queried value.
            Enabled = false;
            GridViewCtrlCellValueEventArgs ea = new GridViewCtrlCellValueEventArgs(e.RowIndex, e.ColumnIndex);
            LoadCaseBeginEdit(this, ea);
            Enabled = true;
            Focus();
            if(ea.Cancel == false)
                view.InvalidateCell(e.ColumnIndex, e.RowIndex);
            e.Cancel = ea.Cancel;

            // The dirty flag is cleared at the end whether or not the edit went ahead.
            view.NotifyCurrentCellDirty(false);
        }
        #endregion CellBeginEdit

        /// <summary>
        /// The title change is reported once, after the text box passes validation on losing focus,
        /// not on each keystroke.
        /// </summary>
        private void OnSolveTitleValidated(object sender, EventArgs e) {
            if(ProcessEvents)
                SolveTitleChanged(this, e);
        }

        private void OnRowValidated(object sender, DataGridViewCellEventArgs e) {
            // Clears the error text that OnRowValidating set, but only on the grid that is now
            // active.
            if(splitContainer.ActiveControl == sender) // Why: After click on solveGridView
                (sender as GridView).Rows[e.RowIndex].ErrorText = null;
        }

        private void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            // Runs only while the user is editing a cell, so values set from code are not checked
            // here.
            if(ProcessEvents == false || !(sender as DataGridView).IsCurrentCellInEditMode)
                return;

            GridViewCtrlCellValueEventArgs ea = new GridViewCtrlCellValueEventArgs(e.RowIndex, e.ColumnIndex);
            if(sender == _postView) {
                // In the post view only LoadFactorX is checked, using the text as typed. In the
                // dynamic grid only the four float columns are checked, after parsing.
                if(e.ColumnIndex != (int) PostViewColumns.LoadFactorX)
                    return;
                ea.Value = e.FormattedValue;
                LoadSetValueValidating(this, ea);
                if(ea.Cancel == false)
                    return;
            } else {
                switch((DynamicLoadViewColumns) e.ColumnIndex) {
                    case DynamicLoadViewColumns.XExct:
                    case DynamicLoadViewColumns.YExct:
                    case DynamicLoadViewColumns.ZExct:
                    case DynamicLoadViewColumns.RADIUS:
                        GridViewControl.ParseFloatValue(e, ea);
                        break;
                    default:
                        return;
                }
                DynamicLoadValueValidating(this, ea);
            }
            if(ea.Cancel == false)
                return;

            // Rejecting the value keeps the cell in edit mode, and the failure is reported as
            // cell-level with true.
            e.Cancel = true;
            OnValidatingFailed((GridView) sender, e.ColumnIndex, e.RowIndex, true);
        }

        private void OnCellClick(object sender, DataGridViewCellEventArgs e) {
            // A click on the placeholder row marks its cell dirty, which makes the grid turn it
            // into a real row and raise UserAddedRow.
            if(_dynamicLoadView.NewRowIndex == e.RowIndex)
                _dynamicLoadView.NotifyCurrentCellDirty(true);

            Enabled = false;
            ModalCombButtonClick(this, new GridViewCtrlCellValueEventArgs(e.RowIndex, e.ColumnIndex));
            Enabled = true;
            Focus();
        }

        protected override void RowOperationUIHandler(uint cmdid, Microsoft.VisualC.MFC.ICommandUI cmdui) {
            // While a cell is being edited, every row command is disabled. Other command ids
            // return without changing cmdui.
            if(ActiveView.IsCurrentCellInEditMode)
                cmdui.Enabled = false;
            else
                switch(cmdid) {
                    default:
                        return;
                    case IDM.IDC_EDIT_INSERT_ROW_ABOVE:
                    case IDM.IDC_EDIT_INSERT_ROW_BELOW:
                        // Inserting rows into the load-set or dynamic grid needs at least one load
                        // case.
                        cmdui.Enabled = ActiveView == _solveGridView || LoadCaseCount != 0;
                        break;
                    case IDM.IDC_EDIT_DELETE_ROW:
                        // A grid whose only row is the placeholder (RowCount 1) has nothing to
                        // delete.
                        cmdui.Enabled = 1 < ActiveView.RowCount;
                        break;
                }
        }

        /// <summary>
        /// Only the solve and dynamic grids subscribe here. Either deletion refreshes the post
        /// view, and a load-case deletion also refreshes the dynamic grid.
        /// </summary>
        private void OnUserDeletedRow(object sender, DataGridViewRowEventArgs e) {
            _postView.Refresh();
            if(sender == _solveGridView)
                _dynamicLoadView.Refresh();
        }

        protected override void EditOperationUIHandler(uint cmdid, Microsoft.VisualC.MFC.ICommandUI cmdui) {
            // Edit commands stay enabled in every state.
            cmdui.Enabled = true;
        }

        protected override bool ProcessKeyPreview(ref Message m) {
            const int WM_KEYDOWN = 0x100;
            // The key code is joined with the current modifier keys so that Ctrl and Shift
            // combinations match the cases below; only the key-down runs them, once per press.
            Keys k = (Keys) m.WParam | Control.ModifierKeys;
            // Handled only for key-down messages aimed at the title box. Returning true consumes
            // the shortcut so base processing does not also act on it. Other keys and controls go
            // to the base method.
            if(m.Msg == WM_KEYDOWN && Control.FromHandle(m.HWnd) == _textBoxTitle)
                switch(k) {
                    case Keys.X | Keys.Control:
                    case Keys.Shift | Keys.Delete:
                        _textBoxTitle.Cut();
                        return true;
                    case Keys.C | Keys.Control:
                    case Keys.Control | Keys.Insert:
                        _textBoxTitle.Copy();
                        return true;
                    case Keys.V | Keys.Control:
                    case Keys.Shift | Keys.Insert:
                        _textBoxTitle.Paste();
                        return true;
                }
            return base.ProcessKeyPreview(ref m);
        }

        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            // Can run before InitializeComponent has created the grid, hence the null check.
            if(_solveGridView == null)
                return;
            // The grid fills the upper panel below the title box with a 3-pixel gap, matching its
            // Location. For example, a 200-pixel panel with a 20-pixel box gives a 177-pixel grid
            // at y 23.
            Rectangle rect = splitContainer.Panel1.ClientRectangle;
            _solveGridView.Size = new Size(rect.Width, rect.Height - _textBoxTitle.Size.Height - 3);
        }

        /// <summary>
        /// Same sizing as OnSizeChanged, because moving the splitter changes the upper panel's
        /// height.
        /// </summary>
        private void OnSplitterMoved(object sender, SplitterEventArgs e) {
            Rectangle rect = splitContainer.Panel1.ClientRectangle;
            _solveGridView.Size = new Size(rect.Width, rect.Height - _textBoxTitle.Size.Height - 3);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Disposes the designer components container, if one exists, before the base control's
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SolvePostViewControl));
            this._textBoxTitle = new TextBox();
            this._solveGridView = new SolveGridView();
            TabControl tabControl = new TabControl();
            TabPage tabPost = new TabPage();
            this._postView = new PostView();
            TabPage tabDynCase = new TabPage();
            this._dynamicLoadView = new DynamicLoadView();
            ((ISupportInitialize) (this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((ISupportInitialize) (this._solveGridView)).BeginInit();
            tabControl.SuspendLayout();
            tabPost.SuspendLayout();
            ((ISupportInitialize) (this._postView)).BeginInit();
            tabDynCase.SuspendLayout();
            ((ISupportInitialize) (this._dynamicLoadView)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Orientation = Orientation.Horizontal;
            this.splitContainer.SplitterMoved += new SplitterEventHandler(this.OnSplitterMoved);
            this.splitContainer.Panel1.Controls.Add(this._textBoxTitle);
            this.splitContainer.Panel1.Controls.Add(this._solveGridView);
            this.splitContainer.Panel2.Controls.Add(tabControl);
            // 
            // _textBoxTitle
            // 
            resources.ApplyResources(this._textBoxTitle, "_textBoxTitle");
            this._textBoxTitle.Name = "_textBoxTitle";
            this._textBoxTitle.Validated += new EventHandler(this.OnSolveTitleValidated);
            this._textBoxTitle.ShortcutsEnabled = true;
            // 
            // _solveGridView
            // 
            resources.ApplyResources(this._solveGridView, "_solveGridView");
            this._solveGridView.Name = "_solveGridView";
            this._solveGridView.InitializeEditingControl += new InitializeEditingControlEventHandler(this.OnInitializeEditingControl);
            this._solveGridView.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this._solveGridView.CellValueNeeded += new DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
            this._solveGridView.CellValuePushed += new DataGridViewCellValueEventHandler(this.OnCellValuePushed);
            this._solveGridView.UserAddedRow += new DataGridViewRowEventHandler(this.OnUserAddedRow);
            this._solveGridView.UserDeletedRow += new DataGridViewRowEventHandler(this.OnUserDeletedRow);
            this._solveGridView.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
            this._solveGridView.Location = new Point(0, this._textBoxTitle.Size.Height + 3);
            // 
            // tabControl
            // 
            resources.ApplyResources(tabControl, "tabControl");
            tabControl.Controls.Add(tabPost);
            tabControl.Controls.Add(tabDynCase);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            // 
            // tabPost
            // 
            tabPost.Controls.Add(this._postView);
            resources.ApplyResources(tabPost, "tabPost");
            tabPost.Name = "tabPost";
            tabPost.UseVisualStyleBackColor = true;
            // 
            // _postView
            // 
            resources.ApplyResources(this._postView, "_postView");
            this._postView.Name = "_postView";
            this._postView.InitializeEditingControl += new InitializeEditingControlEventHandler(this.OnInitializeEditingControl);
            this._postView.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this._postView.CellValueNeeded += new DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
            this._postView.CellValuePushed += new DataGridViewCellValueEventHandler(this.OnCellValuePushed);
            this._postView.RowValidated += new DataGridViewCellEventHandler(this.OnRowValidated);
            this._postView.RowValidating += new DataGridViewCellCancelEventHandler(this.OnRowValidating);
            this._postView.UserAddedRow += new DataGridViewRowEventHandler(this.OnUserAddedRow);
            this._postView.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
            this._postView.CellValidating += new DataGridViewCellValidatingEventHandler(this.OnCellValidating);
            // 
            // tabDynCase
            // 
            tabDynCase.Controls.Add(this._dynamicLoadView);
            resources.ApplyResources(tabDynCase, "tabDynCase");
            tabDynCase.Name = "tabDynCase";
            tabDynCase.UseVisualStyleBackColor = true;
            // 
            // _dynamicLoadView
            // 
            resources.ApplyResources(this._dynamicLoadView, "_dynamicLoadView");
            this._dynamicLoadView.Name = "_dynamicLoadView";
            this._dynamicLoadView.InitializeEditingControl += new InitializeEditingControlEventHandler(this.OnInitializeEditingControl);
            this._dynamicLoadView.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this._dynamicLoadView.CellClick += new DataGridViewCellEventHandler(this.OnCellClick);
            this._dynamicLoadView.CellValidating += new DataGridViewCellValidatingEventHandler(this.OnCellValidating);
            this._dynamicLoadView.CellValueNeeded += new DataGridViewCellValueEventHandler(this.OnCellValueNeeded);
            this._dynamicLoadView.CellValuePushed += new DataGridViewCellValueEventHandler(this.OnCellValuePushed);
            this._dynamicLoadView.RowValidated += new DataGridViewCellEventHandler(this.OnRowValidated);
            this._dynamicLoadView.RowValidating += new DataGridViewCellCancelEventHandler(this.OnRowValidating);
            this._dynamicLoadView.UserAddedRow += new DataGridViewRowEventHandler(this.OnUserAddedRow);
            this._dynamicLoadView.UserDeletedRow += new DataGridViewRowEventHandler(this.OnUserDeletedRow);
            this._dynamicLoadView.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.OnUserDeletingRow);
            this._dynamicLoadView.Dock = DockStyle.Fill;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "SolvePostViewControl";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize) (this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((ISupportInitialize) (this._solveGridView)).EndInit();
            tabControl.ResumeLayout(false);
            tabPost.ResumeLayout(false);
            ((ISupportInitialize) (this._postView)).EndInit();
            tabDynCase.ResumeLayout(false);
            ((ISupportInitialize) (this._dynamicLoadView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
