/*
 * Operating modes are edited in a grid with two columns: a name that must be present and unique,
 * and a lifetime that must not be negative. After the columns are built, the grid listens to the
 * parent control's style changes to show or hide the lifetime column. Cell validation runs only
 * while editing a row other than the new row. Any failure cancels the edit and shows a formatted
 * message, and a value that passes goes on to the base checks.
 */
namespace DataLib
{
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using WinFormsExtension;
using System.ComponentModel;

/// <summary>
/// Grid of operating modes: column 0 is the unique name, column 1 the lifetime.
/// </summary>
internal class OperModeView : GridView
{
	#region Visual Studio Designer

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperModeView));
		GridViewNameColumn colName = new GridViewNameColumn();
		GridViewReal32Column colLifetime = new GridViewReal32Column();
		((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
		this.SuspendLayout();
		// 
		// colName
		// 
		resources.ApplyResources(colName, "colName");
		colName.MaxInputLength = 16;
		colName.Name = "colName";
		// 
		// colLifetime
		// 
		resources.ApplyResources(colLifetime, "colLifetime");
		colLifetime.Name = "colLifetime";
		colLifetime.DefaultValue = new System.Nullable<float>(-1F);
		// 
		// OperModeView
		// 
		resources.ApplyResources(this, "$this");
		this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
		this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			colName,
			colLifetime});
		((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		this.ResumeLayout(false);

	}

	#endregion

	public OperModeView(OperModeViewControl parentControl)
	{
		InitializeComponent();
		// Subscribe only after InitializeComponent, because the handler reads Columns[1], which
		// exists only once AddRange has run.
		parentControl.OperModeViewStyleChanged += new System.EventHandler<OperModeViewStyleChangedEventArgs>(OnOperModeViewStyleChanged);
	}

	void OnOperModeViewStyleChanged(object sender, OperModeViewStyleChangedEventArgs e)
	{
		// Lifetime is shown only for styles with PNAE_HT, RD or EN set.
		this.Columns[1].Visible = ((int)(OperModeViewStyle.PNAE_HT | OperModeViewStyle.RD |
						   OperModeViewStyle.EN) & (int)e.OperModeViewStyle) != 0;
	}

	protected override void OnCellValidating(System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
	{
		if (this.IsCurrentCellInEditMode && e.RowIndex != NewRowIndex)
		{
			string s = (e.FormattedValue as string)?.Trim();
			string errMsg = null;
			switch (e.ColumnIndex)
			{
				case 0:
					if (string.IsNullOrEmpty(s))
					{
						errMsg = DataLib.Properties.Resources.MessageFieldIsRequired;
						// The empty value is replaced by the column header, so the required-field
						// message names the column, not a blank.
						s = this.Columns[e.ColumnIndex].HeaderText;
					}
					else if (IsLabelExists(s, 0, -1))
						errMsg = DataLib.Properties.Resources.MsgOperatingModeAlreadyExists;
					break;
				default:
					float value = 0;
					// When the value does not parse, validation stops here without a message or
					// cancel.
					if (!ParseCellValidatingEventArgs(e, ref value))
						return;
					// An empty lifetime is allowed even though it parses to a negative value.
					if (value < 0 && !String.IsNullOrEmpty(s))
					{
						errMsg = DataLib.Properties.Resources.MsgValueMustBeGreaterOrEqualTo;
						s = "0";
					}
					break;
			}
			// Every message is formatted with {0} as s and {1} as the column header, so s must
			// already hold what the message should show.
			e.Cancel = !String.IsNullOrEmpty(errMsg);
			if (e.Cancel)
			{
				String message = String.Format(errMsg, s,
				  this.Columns[e.ColumnIndex].HeaderText);
				WinFormsExtension.MessageBox.Show(message);
			}
			else
				base.OnCellValidating(e);
		}
	}

}
}
