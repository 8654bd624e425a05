/*
 * Shows a split pair of grids, tables on the left and modes on the right, whose cell values are
 * supplied through events. Grid row indexes are turned into row tags (stored keys), and reads,
 * writes and deletions are raised again as this control's own events. The event is chosen by which
 * grid sent it and, on the modes grid, by column 0 versus the other columns. Choosing a table row
 * either reports the current load to the host or, for tag 0, empties the modes grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WinFormsExtension;

namespace DataLib
{
    public class SupportLoadsViewControl : GridViewSplittedControl
	{
        /// <summary>
        /// Null until OpenDatabase first runs, which is why the members below guard it with
        /// null-conditional access.
        /// </summary>
        private DP5Database _database;
        private SupportLoadsView _supportLoadsView;
        private SupportLoadModesView _supportLoadModesView;
        
        public event DataGridViewCellValueEventHandler TableNameNeeded;
        public event DataGridViewCellValueEventHandler ModeNameNeeded;
        public event DataGridViewCellValueEventHandler LoadNeeded;
        /// <summary>
        /// Subscriptions go straight to the modes grid, so they need that grid to exist; it is
        /// created in the constructor.
        /// </summary>
        public event InitializeEditingControlEventHandler InitializeLoadComboBox
        {
            add
            {
                _supportLoadModesView.InitializeEditingControl += value;
            }
            remove
            {
                _supportLoadModesView.InitializeEditingControl -= value;
            }
        }

        public event GridViewCtrlRowEventHandler CurrentLoadChanged;
        public event GridViewCtrlCellValueEventHandler TableNamePushed;
        public event GridViewCtrlCellValueEventHandler ModeNamePushed;
        public event GridViewCtrlRowEventHandler TableDeleting;
        public event GridViewCtrlRowEventHandler ModeDeleting;
        public event GridViewCtrlCellValueEventHandler LoadPushed;

        public SupportLoadsViewControl()
		{
            InitializeComponent();
            // The tables grid is the active view from the start, so EndEdit commits there unless
            // ActiveView is changed.
            ActiveView = _supportLoadsView;
        }

        public void OpenDatabase(string databasePath)
        {
            // Opening twice keeps the first database; a second path is ignored while one is open.
            if (_database == null) _database = new DP5Database();
            if (!_database.IsOpen) _database.Open(databasePath);
        }

        /// <summary>
        /// Gives 0 before any database has been opened.
        /// </summary>
        internal int TablesCount => _database?.TableSupports.Rows.Count ?? 0;
        
        /// <summary>
        /// Null when the current cell holds no string.
        /// </summary>
        public string CurrentTableName => _supportLoadsView.CurrentCell.Value as string;

        public int CurrentLoad => _supportLoadsView.CurrentRowTag;

        public void CloseDatabase()
        {
            _database?.Close();
        }
        
        public bool EndEdit() => ActiveView.CommitAndEndEdit();

        public DP5Database Dp5Database => _database;

        public void PopulateSupportLoads(int[] tags) => PopulateGridViewData(_supportLoadsView, tags);

        public void PopulateModes(int[] tags) => PopulateGridViewData(_supportLoadModesView, tags);

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            GridView view = sender as GridView;
            // The new row has no tag yet, so nothing is asked for it.
            if (e.RowIndex == view.NewRowIndex) return;
            // The row index handed to the host is replaced with the row's tag, so handlers read
            // the key, not the screen position.
            e.SetRowIndex(view.GetRowTag(e.RowIndex));
            (sender == _supportLoadsView ? TableNameNeeded : e.ColumnIndex == 0 ? ModeNameNeeded : LoadNeeded)?.Invoke(this, e);
        }

        private void OnCurrentLoadChanged(object sender, GridViewCtrlRowEventArgs args)
        {
            // The tag is stored in args before the check, so the host handler gets the row's key
            // along with its index.
            args.Tag = (sender as GridView).GetRowTag(args.RowIndex);
            // A tag of 0 marks a row with no stored load, so the modes grid is cut back to its new
            // row and the host is not told.
            if (args.Tag == 0) _supportLoadModesView.RowCount = 1;
            else CurrentLoadChanged?.Invoke(this, args);
        }
        
        private void OnModeAdding(object sender, CancelEventArgs e)
        {
            // Modes cannot be added while the current table row is still the unsaved new row.
            e.Cancel = _supportLoadsView.CurrentRow.IsNewRow;
        }
        
        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            GridView view = sender as GridView;
            // The args carry the row's key as it was before the push, with the unchanged column
            // and row index.
            GridViewCtrlCellValueEventArgs args = 
                new GridViewCtrlCellValueEventArgs(view.GetRowTag(e.RowIndex), e.ColumnIndex, e.RowIndex, false)
                {
                    Value = e.Value
                };
            (sender == _supportLoadsView ? TableNamePushed : e.ColumnIndex == 0 ? ModeNamePushed : LoadPushed)?.Invoke(this, args);
            // A push handler may set the tag, for example when a new table gets its key, and the
            // row keeps that key for later reads.
            view.Rows[e.RowIndex].Tag = args.Tag;
        }

        private void OnDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Handlers get only the key of the row being removed, taken from whichever grid raised
            // the deletion.
            GridViewCtrlRowEventArgs args = new GridViewCtrlRowEventArgs(GetRowTag(sender, e.Row.Index));
            (sender == _supportLoadsView ? TableDeleting : ModeDeleting)?.Invoke(this, args);
        }
        
        protected override void Dispose(bool disposing)
        {
            // The components and the database are released only on an explicit dispose; the base
            // is called either way.
            if (disposing)
            {
                components?.Dispose();
                _database?.Close();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both grids are created first, before the event accessors above can be used. Both share
        /// the read, write and delete handlers. Only the tables grid reports current-row changes,
        /// and only the modes grid vets new rows.
        /// </summary>
        private void InitializeComponent()
        {
            _supportLoadsView = new DataLib.SupportLoadsView();
            _supportLoadModesView = new DataLib.SupportLoadModesView();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._supportLoadsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._supportLoadModesView)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this._supportLoadsView);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this._supportLoadModesView);
            this.splitContainer.Size = new System.Drawing.Size(448, 247);
            this.splitContainer.SplitterDistance = 149;
            // 
            // _supportLoadsView
            // 
            this._supportLoadsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._supportLoadsView.Location = new System.Drawing.Point(0, 0);
            this._supportLoadsView.Name = "_supportLoadsView";
            this._supportLoadsView.Size = new System.Drawing.Size(149, 247);
            this._supportLoadsView.TabIndex = 0;
            this._supportLoadsView.CellValueNeeded += OnCellValueNeeded;
            this._supportLoadsView.CurrentRowChanged += OnCurrentLoadChanged;
            this._supportLoadsView.CellValuePushed += OnCellValuePushed;
            this._supportLoadsView.UserDeletingRow += OnDeletingRow;
            // 
            // _supportLoadModesView
            // 
            this._supportLoadModesView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._supportLoadModesView.Location = new System.Drawing.Point(0, 0);
            this._supportLoadModesView.Name = "_supportLoadModesView";
            this._supportLoadModesView.Size = new System.Drawing.Size(295, 247);
            this._supportLoadModesView.TabIndex = 0;
            this._supportLoadModesView.CellValueNeeded += OnCellValueNeeded;
            this._supportLoadModesView.CellValuePushed += OnCellValuePushed;
            this._supportLoadModesView.UserAddingRow += OnModeAdding;
            this._supportLoadModesView.UserDeletingRow += OnDeletingRow;
            // 
            // SupportLoadsViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SupportLoadsViewControl";
            this.Size = new System.Drawing.Size(448, 247);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._supportLoadsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._supportLoadModesView)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
    }
}
