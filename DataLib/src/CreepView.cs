/*
 * A two-column grid, with a name column and a single-precision number column set up in the
 * designer part, that rejects invalid cell edits before they are committed and reports its
 * selected rows by their integer tags.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WinFormsExtension;
using DataLib.Properties;

namespace DataLib
{
   public partial class CreepView : GridView
   {
      #region Public methods

      public CreepView() 
      { 
         InitializeComponent(); 
      }

      /// <summary>
      /// Assumes every selected row carries an int tag; the new-row placeholder has none, so it is
      /// skipped.
      /// </summary>
      public int[] SelectedCreeps { get => (from DataGridViewRow r in SelectedRows where !r.IsNewRow select r.Tag).Cast<int>().ToArray(); }

      protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
      {
         // Only cells being edited in existing rows are checked, and only while events are
         // processed.
         if (!IsCurrentCellInEditMode || (e.RowIndex == NewRowIndex) || !ProcessEvents) return;
         string lErr = null;
         switch (e.ColumnIndex)
         {
            case 0: // set new name
               string lName = (e.FormattedValue as string)?.Trim();
               if (string.IsNullOrEmpty(lName))
                  lErr = string.Format(Resources.MessageFieldIsRequired, Columns[0].HeaderText);
               else if (IsLabelExists(lName, e.ColumnIndex, e.RowIndex))
                  lErr = string.Format(Resources.MsgCreepAlreadyExists, lName);
               break;
            case 1: // set new temperature
               float lValue;
               try
               {
                  // The text is parsed with the cell's own conversion and the grid's default
                  // style; text that cannot be read throws, and the exception message becomes the
                  // error.
                  lValue = (float)this[1, e.RowIndex].ParseFormattedValue(e.FormattedValue, DefaultCellStyle, null, null);
               }
               catch (Exception lEx)
               {
                  lErr = lEx.Message;
                  break;
               }
               // Zero and negative values are refused, so 0 gives the must-be-greater-than-0
               // message.
               if (lValue <= 0)
                  lErr = string.Format(Resources.MsgValueMustBeGreaterThan, 0, Columns[1].HeaderText);
               break;
            default:
               break;
         }
         // Cancelling keeps the cell in edit mode until a valid value is entered.
         e.Cancel = lErr != null;
         if (e.Cancel) WinFormsExtension.MessageBox.Show(lErr); 
      }
      #endregion
   }
}
