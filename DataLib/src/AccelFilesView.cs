/*
 * Shows a fixed three-row grid where each row pairs a file name cell with a "..." button column,
 * and each row is labelled by a letter. The constructor builds both columns from resources and
 * then adds three clones of the row template. Clicks reach the base handler only from the button
 * column. A left press on the button in the row being edited first abandons that edit.
 */
using System.Collections.Generic;

using System.ComponentModel;
using System.Windows.Forms;

namespace DataLib
{
   internal sealed class AccelFilesView : GridView
   {
      #region Constructor

      public AccelFilesView()
      {
         // default processing
         InitializeComponent();

         // These three rows are the only ones, because adding and deleting rows is turned off.
         Rows.AddRange(
            RowTemplate.Clone() as DataGridViewRow,
            RowTemplate.Clone() as DataGridViewRow,
            RowTemplate.Clone() as DataGridViewRow);

         ContextMenuStrip = null;
      }

      #endregion

      #region Methods

      /// <summary>
      /// Raises the System.Windows.Forms.DataGridView.CellClick event.
      /// </summary>
      protected override void OnCellClick(DataGridViewCellEventArgs e)
      {
         if (e.ColumnIndex == 1 && -1 < e.RowIndex)
            base.OnCellClick(e);
      }
      internal override void OnRowHeaderCellValueNeeded(DataGridViewRowHeaderCell sender, DataGridViewCellValueEventArgs e)
      {
          // Row 0 shows "X", row 1 "Y" and row 2 "Z", which covers the three rows added in the
          // constructor.
          e.Value = ((char)(e.RowIndex + 'X')).ToString();
      }

      protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
      {
         if (e.Button == MouseButtons.Left
            && IsCurrentCellInEditMode
            && e.RowIndex == CurrentCellAddress.Y
            && e.ColumnIndex == 1)
            AbortEdit();
         base.OnCellMouseDown(e);
      }

      protected override void OnFirstPaint(PaintEventArgs e)
      {
         base.OnFirstPaint(e);
         Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      }
      #endregion

      #region Private methods
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccelFilesView));
         WinFormsExtension.DataGridViewTextBoxColumn columnFile = new WinFormsExtension.DataGridViewTextBoxColumn();
         DataGridViewButtonColumn buttonColumn = new DataGridViewButtonColumn();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         //
         // columnFile
         //
         columnFile.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
         resources.ApplyResources(columnFile, "columnFile");
         columnFile.Name = "columnFile";
         //
         // buttonColumn
         //
         buttonColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
         resources.ApplyResources(buttonColumn, "buttonColumn");
         buttonColumn.Name = "buttonColumn";
         buttonColumn.Resizable = DataGridViewTriState.False;
         buttonColumn.Text = "...";
         buttonColumn.UseColumnTextForButtonValue = true;
         buttonColumn.Width = 60;
         //
         // AccelFilesView
         //
         this.AllowDrop = true;
         this.AllowUserToAddRows = false;
         this.AllowUserToDeleteRows = false;
         this.AllowUserToResizeRows = false;
         this.Columns.AddRange(new DataGridViewColumn[] {
            columnFile,
            buttonColumn});
         this.AllowUserToResizeColumns = false;
         this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
         resources.ApplyResources(this, "$this");
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion
   }
}
