/*
 * Places an operating-mode grid in one split panel and two load-group grids, general and advanced,
 * on the tabs of the other. Each grid's cell requests, edits, row additions and deletions are
 * turned into events keyed by the row tag instead of the row index, and the owner supplies and
 * stores the values. The two load-group grids are kept row-aligned: adding or deleting in the
 * general grid mirrors the change into the advanced grid at the same position. When the current
 * operating mode changes, both load-group grids are repainted so they fetch their values again.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace DataLib
{
   public partial class OperModeViewControl : GridViewSplittedControl
   {
      #region Properties

      /// <summary>
      /// Raised by the write-only OperModeViewStyle setter; no style is stored here, so subscribers
      /// must keep it themselves.
      /// </summary>
      internal EventHandler<OperModeViewStyleChangedEventArgs> OperModeViewStyleChanged;

      public OperModeViewStyle OperModeViewStyle
      { set { OperModeViewStyleChanged?.Invoke(this, new OperModeViewStyleChangedEventArgs(value)); } }
      public LoadGroupViewGeneral LoadGroupViewGeneral
      {
         get { return _loadGroupViewGeneral; }
      }
      #endregion

      #region Event Methods

      #region Public event stuff

      public event GridViewCtrlCellValueEventHandler OperModeValueNeeded;
      public event GridViewCtrlCellValueEventHandler LoadGrouupGenValueNeeded;
      public event GridViewCtrlCellValueEventHandler LoadGrouupAdvValueNeeded;
      public event DataGridViewRowEventHandler OperModeAdded;
      public event DataGridViewRowEventHandler LoadGroupAdded;
      public event GridViewCtrlRowEventHandler OperModeDeleting;
      public event GridViewCtrlRowEventHandler LoadGroupDeleting;
      public event GridViewCtrlCellValueEventHandler OperModeValuePushed;
      public event GridViewCtrlCellValueEventHandler LoadGroupGenValuePushed;
      public event GridViewCtrlCellValueEventHandler LoadGroupAdvValuePushed;
      public event GridViewCtrlRowEventHandler CurrentOperModeChanged;

      #endregion

      #endregion

      #region Public methods

      public OperModeViewControl()
      {
         InitializeComponent();
         // Makes the operating-mode grid the initially active view.
         ActiveView = _operModeView;
      }

      /// <summary>
      /// Both load-group grids get the same tag array, so their rows start in the same order, which
      /// OnUserDeletingRow relies on.
      /// </summary>
      public void PopulateData(int[] pOperModes, int[] pLoadGroups)
      {
         PopulateGridViewData(_operModeView, pOperModes);
         PopulateGridViewData(_loadGroupViewGeneral, pLoadGroups);
         PopulateGridViewData(_loadGroupViewAdv, pLoadGroups);
      }
      public void DeleteContents()
      {
         SetViewRowCount(_operModeView, 0);
         SetViewRowCount(_loadGroupViewGeneral, 0);
         SetViewRowCount(_loadGroupViewAdv, 0);
      }
      /// <summary>
      /// The current operating mode is the tag of the current row in the operating-mode grid, not
      /// its row index.
      /// </summary>
      public int CurrentOperMode
      {
         get { return _operModeView.CurrentRowTag; }
         set { _operModeView.CurrentRowTag = value; }
      }

      #endregion

      #region Form event methods 

      private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
      {
         if (!ProcessEvents) return;
         // The owner fills lArgs.Value through the event for the grid that asked, and that value
         // is handed back to the cell.
         GridViewCtrlCellValueEventArgs lArgs = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex), e.ColumnIndex);
         if (sender == _operModeView)
            OperModeValueNeeded?.Invoke(this, lArgs);
         else if (sender == _loadGroupViewGeneral)
            LoadGrouupGenValueNeeded?.Invoke(this, lArgs);
         else if (sender == _loadGroupViewAdv)
            LoadGrouupAdvValueNeeded?.Invoke(this, lArgs);
         e.Value = lArgs.Value;
      }
      private void OnTabPageSelected(object sender, TabControlEventArgs e)
      {
         // Focuses the grid placed as the first control on the newly selected page.
         e.TabPage.Controls[0].Select();
      }
      private void OnUserAddedRow(object sender, DataGridViewRowEventArgs e)
      {
         if (sender == _operModeView)
            OperModeAdded?.Invoke(this, e);
         else // load group views
         {
            LoadGroupAdded?.Invoke(this, e);
            // The advanced grid does not subscribe to UserAddedRow, so it is given a row with the
            // same tag here (0 when the tag is null) to stay aligned with the general grid.
            _loadGroupViewAdv.AddRow(((int?)e.Row.Tag).GetValueOrDefault());
         }
      }
      private void OnCurrentOperModeChanged(object sender, GridViewCtrlRowEventArgs args)
      {
         // Gui, also there are no value needed events, they will be triggered automatically
         _loadGroupViewGeneral.Refresh();
         // Repainting makes both virtual grids ask for their cell values again for the new
         // operating mode.
         _loadGroupViewAdv.Refresh();
         // Fills in the row tag before forwarding, so subscribers get the mode's tag rather than
         // only a row index.
         args.Tag = GetRowTag(sender, args.RowIndex);
         CurrentOperModeChanged?.Invoke(this, args);
      }
      private void OnUserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
      {
         GridViewCtrlRowEventArgs lArgs = new GridViewCtrlRowEventArgs(GetRowTag(e.Row));
         if (sender == _operModeView)
            OperModeDeleting?.Invoke(this, lArgs);
         else if (sender == _loadGroupViewGeneral)
         {
            LoadGroupDeleting?.Invoke(this, lArgs);
            // When the owner allows the deletion, the advanced grid drops the row at the same
            // index, relying on both grids keeping identical row order.
            if (!lArgs.Cancel) _loadGroupViewAdv.Rows.RemoveAt(e.Row.Index);
         }
         // Copying Cancel back lets the owner veto the deletion in the grid.
         e.Cancel = lArgs.Cancel;
      }
      private void OnTabControlGotFocus(object sender, EventArgs e)
      {
         // Passes focus straight to the grid on the current tab.
         _tabControl.SelectedTab.Controls[0].Select();
      }
      private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
      {
         // The edited value is sent with the row tag and column index; any sender other than the
         // first two grids is treated as the advanced grid.
         GridViewCtrlCellValueEventArgs lArgs = new GridViewCtrlCellValueEventArgs(GetRowTag(sender, e.RowIndex), e.ColumnIndex) { Value = e.Value };
         if (sender == _operModeView)
            OperModeValuePushed?.Invoke(this, lArgs);
         else if (sender == _loadGroupViewGeneral)
            LoadGroupGenValuePushed?.Invoke(this, lArgs);
         else // _loadGroupViewAdv
            LoadGroupAdvValuePushed?.Invoke(this, lArgs);
      }

      #endregion

      #region Public methods

      /// <summary>
      /// Adds the same tag to both load-group grids so their rows stay aligned.
      /// </summary>
      public void AddLoadGroup(int tag)
      {
         _loadGroupViewGeneral.AddRow(tag);
         _loadGroupViewAdv.AddRow(tag);
      }
      public void AddOperMode(int tag) { _operModeView.AddRow(tag); }
      #endregion
   }
}
