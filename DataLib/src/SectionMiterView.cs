/*
 * Checks and converts user edits in a seven-column grid of standard bends. OnCellValidating
 * refuses bad text and shows a message, and OnCellParsing turns accepted text into the column's
 * value type. The Col constants link the switch cases to the order of the columns.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using DataLib.Properties;

namespace DataLib
{
	public class SectionMiterView : GridView
	{
		/// <summary>
		/// These indices follow the order of Columns.AddRange. The switch cases below use them.
		/// </summary>
		public const int ColName = 0;
		public const int ColRadius = 1;
		public const int ColNc = 2;
		public const int ColXm = 3;
		public const int ColAngle = 4;
		public const int ColSection = 5;
		public const int ColComment = 6;

		public SectionMiterView()
		{
			this.InitializeComponent();
		}

		public bool InDialog
		{
			// The flag is kept in bit 8 of the shared BitFlags.
			get { return BitFlags[8]; }
			set { BitFlags[8] = value; }
		}

		protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			// Only cells the user is editing are checked; the new row and the comment column are
			// never checked.
			if (!this.IsCurrentCellInEditMode || e.RowIndex == this.NewRowIndex || e.ColumnIndex == ColComment) return;

			string value = (e.FormattedValue as string)?.Trim();
			string text = null;
			string extra = string.Empty;

			if (string.IsNullOrEmpty(value))
			{
				switch (e.ColumnIndex)
				{
				// These cells may be left empty; OnCellParsing stores an empty value as 0.
				case ColNc: case ColXm:	// Empty value is parsed as zero
					return;
				}
				text = Resources.MessageFieldIsRequired;
				// For a required field, the column header fills the message's value slot.
				value = this.Columns[e.ColumnIndex].HeaderText;
			}
			else if (e.ColumnIndex == ColName)
			{
				if (IsLabelExists(value, ColName, -1))
					text = Resources.MsgStandardBendWithLabelAlreadyExists;
			}
			else if (e.ColumnIndex != ColSection)	// The section is a name, stored as typed.
			{
				// A miter's Nc (an Int32 column) counts whole cuts, so a fraction is refused too.
				if (!new WinFormsExtension.StringCalculator().Calc<double>(value, out double floatValue)
					|| this.Columns[e.ColumnIndex].ValueType == typeof(int) && floatValue % 1 != 0)
				{
					// For example, "2.5" in the Int32 Nc column fails here because 2.5 % 1 is 0.5.
					text = Resources.InvalidExpression;
				}
				else
				{
					switch (e.ColumnIndex)
					{
					// The angle is parsed, but its sign is not checked here.
					case ColRadius: case ColNc: case ColXm:		// Must be greater than zero
						if (floatValue <= 0.0)
						{
							text = Resources.MsgValueMustBeGreaterThan;
							// "0" is the bound that is placed in the message.
							value = "0";
						}
						break;
					}
				}
			}

			e.Cancel = !string.IsNullOrEmpty(text);
			if (!e.Cancel) return;

			// Placeholder {0} is the value or bound, {1} is the header, and {2} is extra, which is
			// still empty.
			string message = string.Format(text, value, this.Columns[e.ColumnIndex].HeaderText, extra);

			// In a dialog, the editing control is disabled while the message box is open, then
			// enabled again and given focus so the user can correct the text.
			if (this.InDialog)
				this.EditingControl.Enabled = false;

			WinFormsExtension.MessageBox.Show(message);

			if (this.InDialog)
			{
				this.EditingControl.Enabled = true;
				this.EditingControl.Focus();
			}
		}

		protected override void OnCellParsing(DataGridViewCellParsingEventArgs e)
		{
			// When ProcessEvents is false, the grid's default parsing applies.
			if (this.ProcessEvents == false) return;

			string strValue = e.Value as string;
			WinFormsExtension.StringCalculator sc = new WinFormsExtension.StringCalculator();
			switch (e.ColumnIndex)
			{
			// Text columns return before ParsingApplied is set, so they keep their text as typed.
			case ColName: case ColSection: case ColComment:
				return;
			case ColRadius:	// Bend Radius
				e.Value = sc.Calc(strValue);
				break;
			case ColNc: case ColXm: case ColAngle: // Cutting / Meter / Angle, in the column's type (Nc is Int32)
				// For example, "3" in Nc gives 3.0, which is converted to int 3; empty text gives
				// 0.
				e.Value = System.Convert.ChangeType(string.IsNullOrEmpty(strValue) ? 0.0 : sc.Calc(strValue), this.Columns[e.ColumnIndex].ValueType);
				break;
			}
			// This tells the grid the value is already converted.
			e.ParsingApplied = true;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>

		private GridViewNameColumn colName;
		private GridViewReal64Column colRadius;
		private GridViewInt32Column _colNc;
		private GridViewReal32Column _colXm;
		private GridViewReal32Column _colAngle;
		private GridViewNameColumn colSection;
		private DataGridViewTextBoxColumn colComment;

		/// <summary> 
		/// Initializes the component. Do not modify this method inside code editor
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SectionMiterView));
			this.colName = new DataLib.GridViewNameColumn();
			this.colRadius = new DataLib.GridViewReal64Column();
			this._colNc = new DataLib.GridViewInt32Column();
			this._colXm = new DataLib.GridViewReal32Column();
			this._colAngle = new DataLib.GridViewReal32Column();
			this.colSection = new DataLib.GridViewNameColumn();
			this.colComment = new DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			//
			// colName
			//
			this.colName.FillWeight = 11.38F;
			resources.ApplyResources(this.colName, "colName");
			this.colName.MaxInputLength = 8;
			this.colName.Name = "colName";
			//
			// colRadius
			//
			this.colRadius.FillWeight = 8.05F;
			resources.ApplyResources(this.colRadius, "colRadius");
			this.colRadius.Name = "colRadius";
			//
			// _colNc
			//
			this._colNc.FillWeight = 8.16F;
			resources.ApplyResources(this._colNc, "_colNc");
			this._colNc.Name = "_colNc";
			//
			// _colXm
			//
			this._colXm.FillWeight = 8.16F;
			resources.ApplyResources(this._colXm, "_colXm");
			this._colXm.Name = "_colXm";
			//
			// _colAngle
			//
			this._colAngle.FillWeight = 8.05F;
			resources.ApplyResources(this._colAngle, "_colAngle");
			this._colAngle.Name = "_colAngle";
			//
			// colSection
			//
			this.colSection.FillWeight = 11.38F;
			resources.ApplyResources(this.colSection, "colSection");
			this.colSection.MaxInputLength = 16;
			this.colSection.Name = "colSection";
			//
			// colComment
			//
			this.colComment.FillWeight = 45.6F;
			resources.ApplyResources(this.colComment, "colComment");
			this.colComment.Name = "colComment";
			//
			// $this
			//
			resources.ApplyResources(this, "$this");
			this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colRadius,
            this._colNc,
            this._colXm,
            this._colAngle,
            this.colSection,
            this.colComment});
			this.RowTemplate.DefaultHeaderCellType = typeof(DataLib.DataGridViewRowHeaderCell);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
