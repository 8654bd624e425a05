/*
 * Adds three rod hanger columns (rod count, rod length and stiffness) to a support grid, starting
 * at column index 1, and checks edits to them. Parsing turns rod-count text into an int.
 * Validation of these columns runs only while an existing row is being edited and ProcessEvents is
 * set. The node column and columns at or past ColumnGroupIndex are passed to the base class, and
 * stiffness is skipped. A failed check cancels the edit and shows a formatted message.
 */
using WinFormsExtension;

namespace DataLib
{
	/// <summary>
	/// Supports services for interacting with a data grid view that displays data
	/// about rod hangers.
	/// 
	/// <para>Use the <see cref="DataGridView.SelectedRows"/> 
	/// property to determine which rows the user interface has
	/// selected.</para>
	/// </summary>
	public class RodHangerView : SupportView
	{
		#region Constants

		/// <summary>
		/// These indices follow the insertion at ColIndexNumRods in InitializeComponent, so
		/// reordering the columns there breaks the switch cases below.
		/// </summary>
		public const int
		ColIndexNumRods = 1,
		ColIndexRodLenght = 2,
		ColIndexStiffness = 3
		;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		public RodHangerView()
			: base(false)
		{
			this.InitializeComponent();
		}

		#endregion

		#region Protected methods

		protected override void OnCellParsing(
			System.Windows.Forms.DataGridViewCellParsingEventArgs e)
		{

			switch (e.ColumnIndex)
			{
				case ColIndexNumRods:
					// int.Parse throws on text it cannot read, so this depends on validation
					// having already rejected such text.
					e.Value = int.Parse(e.Value as string);
					e.ParsingApplied = true;
					break;
			}
		}

		protected override void OnCellValidating(
			System.Windows.Forms.DataGridViewCellValidatingEventArgs e)
		{
			if (e.RowIndex != this.NewRowIndex && this.ProcessEvents
				&& this.IsCurrentCellInEditMode)
			{
				// override to allow inter-column constraint validations
				if (e.ColumnIndex == ColIndexStiffness)
					return;

				if (e.ColumnIndex == ColIndexNode
					|| ColumnGroupIndex <= e.ColumnIndex)
				{
					// return the Validate event for the base class to handle
					base.OnCellValidating(e);
				}
				else
				{
					string dispValue = e.FormattedValue as string,
						msg = null;
					int parsed = -1;

					switch (e.ColumnIndex)
					{
						case ColIndexNumRods:
							if (string.IsNullOrEmpty(dispValue))
							{
								msg = DataLib.Properties.Resources.MessageFieldIsRequired;
								// For an empty cell, the column header becomes the first format
								// argument.
								dispValue = this.Columns[e.ColumnIndex].HeaderText;
							}
							else if (!int.TryParse(dispValue, out parsed))
								msg = DataLib.Properties.Resources.InvalidExpression;
							else if (parsed < 1)
							{
								msg = DataLib.Properties.Resources.MsgValueMustBeGreaterOrEqualTo;
								// For example, entering 0 gives parsed = 0, which is below 1, so
								// the message uses "1" as the bound.
								dispValue = "1";
							}
							break;
						default:
							float floatVal = 0;

							// When this returns false, the method stops with nothing more checked.
							// Of the other columns, only rod length also has a lower bound.
							if (!this.ParseCellValidatingEventArgs(e, ref floatVal))
								return;
							else if (floatVal < 0 && e.ColumnIndex == ColIndexRodLenght)
							{
								msg = DataLib.Properties.Resources.MsgValueMustBeGreaterOrEqualTo;
								dispValue = "0";
							}

							break;
					}

					e.Cancel = msg != null;

					if (e.Cancel)
						WinFormsExtension.MessageBox.Show(string.Format(msg,
							dispValue, this.Columns[e.ColumnIndex].HeaderText));
				}
			}
		}
		#endregion

		#region Private methods

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RodHangerView));
			GridViewInt32Column colNumRods = new GridViewInt32Column();
			GridViewReal32Column colRodLength = new GridViewReal32Column();
			GridViewStiffnessColumn colStiffness = new GridViewStiffnessColumn(true);
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// colNode
			// 
			this.colNode.FillWeight = 8.32F;
			// 
			// colNumRods
			// 
			resources.ApplyResources(colNumRods, "colNumRods");
			colNumRods.Name = "colNumRods";
			colNumRods.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			colNumRods.FillWeight = 7.58F;
			// 
			// colRodLength
			// 
			resources.ApplyResources(colRodLength, "colRodLenght");
			colRodLength.Name = "colRodLenght";
			colRodLength.FillWeight = 8.22F;
			// 
			// colStiffness
			// 
			resources.ApplyResources(colStiffness, "colStiffness");
			colStiffness.Name = "colStiffness";
			colStiffness.FillWeight = 8.75F;
			// 
			// colGroup
			// 
			this.colGroup.FillWeight = 10.12F;
			// 
			// colTable
			// 
			this.colTable.FillWeight = 11.59F;
			// 
			// colName
			// 
			this.colName.FillWeight = 7.69F;
			// 
			// colDesign
			// 
			this.colDesign.FillWeight = 8.85F;
			// 
			// colComment
			// 
			this.colComment.FillWeight = 28.66F;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			// 
			// ColumnsInserter
			// 
			ColumnsInserter.InsertRange(this.Columns, ColIndexNumRods, new System.Windows.Forms.DataGridViewColumn[] {
            colNumRods,
            colRodLength,
            colStiffness});
			this.RowTemplate.DefaultHeaderCellType = typeof(DataGridViewRowNumberedHeaderCell);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
