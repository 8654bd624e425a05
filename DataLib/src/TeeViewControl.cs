/*
 * Shows a referenced-tee grid and a tee grid on two tabs and moves focus to the grid of whichever
 * tab is selected; the first tab's grid starts as the active view.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace DataLib
{
   public partial class TeeViewControl : GridViewControl
   {
      #region Event Methods

      private void OnTabControlSelected(object sender, TabControlEventArgs e)
      {
         // Only an actual selection moves focus; other tab actions are ignored.
         if (e.Action == TabControlAction.Selected) e.TabPage.Controls[0].Select();
      }
      #endregion

      #region Public methods
      public TeeViewControl()
      {
         InitializeComponent();
         ActiveView = _referencedTeeView;
      }
      #endregion

      #region Properties
      public ReferencedTeeView ReferencedTeeView
      { get { return _referencedTeeView; } }
      public TeeView TeeView
      { get { return _teeView; } }
      public int SelectedPageIndex
      {
         get { return tabControl.SelectedIndex; }
         set { tabControl.SelectedIndex = value; }
      }
      #endregion
   }
}
