/*
 * A grid of beam section properties whose twelve columns are built in InitializeComponent, in the
 * order the ColIndex constants assume. Editing the material column raises an event instead of
 * opening a text box. Other cells are checked when an edit is committed: the name must be
 * non-empty and unique, and numbers must be positive, with zero also allowed for B and H. A
 * failing check cancels the commit and shows a message built from the value and the column header.
 */
using System;
using System.Windows.Forms;
using WinFormsExtension;
using DataLib.Properties;

namespace DataLib
{
	public class BeamView : GridView
	{
		#region Public fields

    /// <summary>
    /// These indexes must match the order of the AddRange call in InitializeComponent, so
    /// reordering columns there shifts every constant.
    /// </summary>
    public const int ColIndexName = 0; 
		public const int ColIndexAx = 1;  
		public const int ColIndexSy = 2;  
		public const int ColIndexSz = 3;  
		public const int ColIndexIx = 4;  
		public const int ColIndexIy = 5;  
		public const int ColIndexIz = 6;  
    public const int ColIndexWeight = 7;
    public const int ColIndexMaterial = 8;
    public const int ColIndexB = 9;  
		public const int ColIndexH = 10;  
		public const int ColIndexSection = 11;

		#endregion

		#region Constructors

    public BeamView()
		{
			InitializeComponent();

			AddPropertiesItem();
		}

		#endregion
		
		#region Protected methods

    protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			// Every column except material keeps the base grid's editing behaviour.
			if(e.ColumnIndex != ColIndexMaterial)
      {
				base.OnCellBeginEdit(e);
        return;
      }

			//
			// Material
			//
			if(e.RowIndex == this.NewRowIndex) InsertRow(true);

			// The grid is disabled while the material handler runs, then re-selected and the cell
			// redrawn.
			this.Enabled = false;
	    	
			RaiseCellBeginEditEvent(e);   

			this.Enabled = true;

			this.Select();
			this.InvalidateCell(this[e.ColumnIndex, e.RowIndex]);
			// Cancelling stops the text box from opening, so material changes come only through
			// the raised event.
			e.Cancel = true;
		}

    protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
    {
      // Only cells being edited in existing rows are checked; the section image column is never
      // validated.
      if(!IsCurrentCellInEditMode || e.RowIndex == NewRowIndex || e.ColumnIndex == ColIndexSection) return;
      // The null-conditional Trim gives null when the formatted value is not a string, and
      // IsNullOrEmpty then treats that as an empty name.
      string formattedValue = (e.FormattedValue as string)?.Trim();
      string errorMessage = null;
      if(e.ColumnIndex == ColIndexName)
      {
        if(String.IsNullOrEmpty(formattedValue))
        {
          // Only the name column reaches this switch, so the Sz and Section cases never apply and
          // an empty name always fails.
          switch(e.ColumnIndex)
          {
            case ColIndexSz:
            case ColIndexSection:
              return;
            default:
              errorMessage = Resources.MessageFieldIsRequired;
              // For a missing name the message is formatted with the column header.
              formattedValue = Columns[e.ColumnIndex].HeaderText;
              break;
          }
        }
        else if(IsLabelExists(formattedValue, 0, -1)) 
          errorMessage = Resources.MsgSectionWithLabelAlreadyExists;
      }
      else
      {
        float floatValue = -1f;
        // Numeric messages are formatted with "0" as the {0} argument, so a failing Ax shows the
        // message with 0 as the bound and the Ax header as {1}.
        formattedValue = "0";
        // If parsing fails, the method returns and the edit is left uncancelled.
        if(!ParseCellValidatingEventArgs(e, ref floatValue)) return;
        switch(e.ColumnIndex)
        {
          case ColIndexB:
          case ColIndexH:
            // Zero is allowed for B and H; every other numeric column must be strictly positive.
            if(floatValue < 0.0f) errorMessage = Resources.MsgValueMustBeGreaterOrEqualTo;
            break;
          default:
            if(floatValue <= 0.0f) errorMessage = Resources.MsgValueMustBeGreaterThan;
            break;
        }
      }
      e.Cancel = !String.IsNullOrEmpty(errorMessage);
      // In the message, {0} is the formatted value and {1} is the column header.
      if(e.Cancel) WinFormsExtension.MessageBox.Show(String.Format(errorMessage, formattedValue, Columns[e.ColumnIndex].HeaderText));
    }

    #endregion
    
		/// <summary>
		/// The order of AddRange sets each column's index. colSection's image list is filled by
		/// splitting the Beams strip image.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeamView));
      GridViewNameColumn colName = new GridViewNameColumn();
      GridViewReal32Column colAx = new GridViewReal32Column();
      GridViewReal32Column colSy = new GridViewReal32Column();
      GridViewReal32Column colSz = new GridViewReal32Column();
      GridViewReal32Column colIx = new GridViewReal32Column();
      GridViewReal32Column colIy = new GridViewReal32Column();
      GridViewReal32Column colIz = new GridViewReal32Column();
      GridViewReal32Column colWeight = new GridViewReal32Column();
      DataGridViewTextBoxColumn colMaterial = new DataGridViewTextBoxColumn();
      GridViewReal32Column colB = new GridViewReal32Column();
      GridViewReal32Column colH = new GridViewReal32Column();
      GridViewImageColumn colSection = new GridViewImageColumn();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // colName
      // 
      resources.ApplyResources(colName, "colName");
      colName.Name = "colName";
      colName.MaxInputLength = 16;
      // 
      // colAx
      // 
      resources.ApplyResources(colAx, "colAx");
      colAx.Name = "colAx";
      // 
      // colSy
      // 
      resources.ApplyResources(colSy, "colSy");
      colSy.Name = "colSy";
      // 
      // colSz
      // 
      resources.ApplyResources(colSz, "colSz");
      colSz.Name = "colSz";
      // 
      // colIx
      // 
      resources.ApplyResources(colIx, "colIx");
      colIx.Name = "colIx";
      // 
      // colIy
      // 
      resources.ApplyResources(colIy, "colIy");
      colIy.Name = "colIy";
      // 
      // colIz
      // 
      resources.ApplyResources(colIz, "colIz");
      colIz.Name = "colIz";
      // 
      // colWeight
      // 
      resources.ApplyResources(colWeight, "colWeight");
      colWeight.Name = "colWeight";
      // 
      // colMaterial
      // 
      resources.ApplyResources(colMaterial, "colMaterial");
      colMaterial.Name = "colMaterial";
      // 
      // colB
      // 
      resources.ApplyResources(colB, "colB");
      colB.Name = "colB";
      // 
      // colH
      // 
      resources.ApplyResources(colH, "colH");
      colH.Name = "colH";
      // 
      // colSection
      // 
      resources.ApplyResources(colSection, "colSection");
      colSection.Name = "colSection";
      colSection.ImageList.Images.AddStrip(Resources.Beams);
      // 
      // BeamView
      //
      resources.ApplyResources(this, "$this");
      this.Columns.AddRange(new DataGridViewColumn[] {colName, colAx, colSy, colSz, colIx, colIy, colIz, colWeight, colMaterial, colB, colH, colSection});
			this.Dock = DockStyle.Fill;
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }
	}

  /// <summary>
  /// Carries one OperModeViewStyle value, which is set in the constructor and read through a
  /// get-only property.
  /// </summary>
  internal class OperModeViewStyleChangedEventArgs : EventArgs
  {
    public OperModeViewStyleChangedEventArgs(OperModeViewStyle style) { OperModeViewStyle = style; }
    public OperModeViewStyle OperModeViewStyle { get; }
  }
}
