/*
 * Shows load groups in a grid with one label column, five numeric columns and one Ko column that
 * edits through a combo box. The constructor subscribes to the parent control's view-style event,
 * which shows or hides the Tau and Ko columns. When an edit ends, OnCellValidating checks the
 * typed text for its column and can cancel the edit with a message. OnCellParsing then turns
 * accepted text into a float or a KoValue. KoValue maps text to a float and back: "Default" is
 * NaN, "N/A" is -1, and any other text is a number.
 */
namespace DataLib
{
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WinFormsExtension;
using System.ComponentModel;
using System.Diagnostics;

public class LoadGroupViewGeneral : GridView
{
	#region Visual Studio Designer

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadGroupViewGeneral));
		GridViewNameColumn colLabel = new GridViewNameColumn();
		WinFormsExtension.DataGridViewTextBoxColumn colPress = new WinFormsExtension.DataGridViewTextBoxColumn();
		WinFormsExtension.DataGridViewTextBoxColumn colTemp = new WinFormsExtension.DataGridViewTextBoxColumn();
		WinFormsExtension.DataGridViewTextBoxColumn colCsg = new WinFormsExtension.DataGridViewTextBoxColumn();
		WinFormsExtension.DataGridViewTextBoxColumn colIns = new WinFormsExtension.DataGridViewTextBoxColumn();
		WinFormsExtension.DataGridViewTextBoxColumn colTau = new WinFormsExtension.DataGridViewTextBoxColumn();
		WinFormsExtension.DataGridViewTextBoxColumn colKo = new WinFormsExtension.DataGridViewTextBoxColumn();
		((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
		this.SuspendLayout();
		// 
		// colLabel
		// 
		resources.ApplyResources(colLabel, "colLabel");
		colLabel.MaxInputLength = 16;
		colLabel.Name = "colLabel";
		// 
		// colPress
		// 
		resources.ApplyResources(colPress, "colPress");
		colPress.Name = "colPress";
		colPress.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		colPress.ValueType = typeof(System.Single);
		// 
		// colTemp
		// 
		resources.ApplyResources(colTemp, "colTemp");
		colTemp.Name = "colTemp";
		colTemp.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		colTemp.ValueType = typeof(System.Single);
		// 
		// colCsg
		// 
		resources.ApplyResources(colCsg, "colCSG");
		colCsg.Name = "colCSG";
		colCsg.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		colCsg.ValueType = typeof(Single);
		// 
		// colIns
		// 
		resources.ApplyResources(colIns, "colIns");
		colIns.Name = "colIns";
		colIns.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		colIns.ValueType = typeof(System.Single);
		// 
		// colTau
		// 
		resources.ApplyResources(colTau, "colTau");
		colTau.Name = "colTau";
		colTau.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		colTau.ValueType = typeof(System.Single);
		// 
		// colKo
		// 
		resources.ApplyResources(colKo, "colKo");
		colKo.Name = "colKo";
		colKo.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		colKo.CellTemplate = new KoCell();
		// 
		// LoadGroupViewGeneral
		// 
		resources.ApplyResources(this, "$this");
		this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
		this.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            colLabel,
            colPress,
            colTemp,
            colCsg,
            colIns,
            colTau,
            colKo});
		((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		this.ResumeLayout(false);

	}

	#endregion

	/// <summary>
	/// These indexes match the order of the AddRange call in InitializeComponent, so the two must
	/// change together.
	/// </summary>
	public const int ColumnLabel = 0;
	public const int ColumnPress = 1;
	public const int ColumnTemp = 2;
	public const int ColumnCsg = 3;
	public const int ColumnIns = 4;
	public const int ColumnTau = 5;
	public const int ColumnKo = 6;

	internal LoadGroupViewGeneral(OperModeViewControl parentControl)
	{
		InitializeComponent();
		parentControl.OperModeViewStyleChanged += new System.EventHandler<OperModeViewStyleChangedEventArgs>(OnOperModeViewStyleChanged);
	}

	protected override void OnCellPainting(System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
	{
		base.OnCellPainting(e);
		// While ColumnKoReadOnly is set, Ko cells in data rows are painted grey.
		if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.ColumnIndex == ColumnKo)
			if (ColumnKoReadOnly)
			{
				e.CellStyle.BackColor = SystemColors.ControlLight;
				e.CellStyle.ForeColor = SystemColors.GrayText;
			}
	}

	private void OnOperModeViewStyleChanged(object sender, OperModeViewStyleChangedEventArgs e)
	{
		// Tau shows when the style has any of the three flags. Ko shows only when the style equals
		// PNAE_2022 exactly, so a combined flag value hides it.
		this.Columns[ColumnTau].Visible = ((OperModeViewStyle.PNAE_HT | OperModeViewStyle.RD |
						   OperModeViewStyle.EN) & e.OperModeViewStyle) != 0;
		this.Columns[ColumnKo].Visible = OperModeViewStyle.PNAE_2022 == e.OperModeViewStyle;
	}

	public bool ColumnKoReadOnly
	{
		get => this.Columns[ColumnKo].ReadOnly;

		set
		{
			this.Columns[ColumnKo].ReadOnly = value;
			// Repaints the column so OnCellPainting applies or removes the grey style.
			InvalidateColumn(ColumnKo);
		}
	}

	protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
	{
		// Checks run only for a cell being edited outside the new-row placeholder.
		if (IsCurrentCellInEditMode)
			if (e.RowIndex != NewRowIndex)
			{
				string s = (e.FormattedValue as string)?.Trim();
				string errMsg = null;

				if (String.IsNullOrEmpty(s))
				{
					// An empty Tau is accepted and stored as -1 by OnCellParsing. Any other empty
					// cell is reported as required, with the header text as the argument.
					if (e.ColumnIndex == ColumnTau)
						return;
					errMsg = DataLib.Properties.Resources.MessageFieldIsRequired;
					s = this.Columns[e.ColumnIndex].HeaderText;
				}
				else if (e.ColumnIndex == ColumnLabel)
				{
					if (IsLabelExists(s, ColumnLabel, -1))
						errMsg = DataLib.Properties.Resources.MsgLoadGroupWithAlreadyExists;
				}
				else if (e.ColumnIndex == ColumnKo)
				{
					// Ko text is accepted only if KoValue.Parse succeeds. On failure, the
					// exception text is shown through the "{0}" format.
					try
					{
						KoValue.Parse(s);
						return;
					}
					catch (System.Exception ex)
					{
						e.Cancel = true;
						errMsg = "{0}";
						s = ex.Message;
					}
				}
				else
				{
					double val;
					StringCalculator calculator = new StringCalculator();
					// Numeric text is evaluated as an expression. Temp accepts negatives and
					// returns early. Every other numeric column rejects values below 0, with "0"
					// as the bound in the message.
					if (!calculator.Calc(s, out val))
						errMsg = DataLib.Properties.Resources.InvalidExpression;
					else if (e.ColumnIndex == ColumnTemp)
						return;
					if (val < 0 && e.ColumnIndex != ColumnTemp && e.ColumnIndex != ColumnKo)
					{
						errMsg = DataLib.Properties.Resources.MsgValueMustBeGreaterOrEqualTo;
						s = "0";
					}
				}
				// The message is formatted with s and the header text. Paths that return early
				// above skip base validation.
				e.Cancel = !String.IsNullOrEmpty(errMsg);
				if (e.Cancel)
				{
					string message = String.Format(errMsg, s,
					  this.Columns[e.ColumnIndex].HeaderText);
					WinFormsExtension.MessageBox.Show(message);
				}
				else
					base.OnCellValidating(e);
			}
	}

	protected override void OnCellParsing(DataGridViewCellParsingEventArgs e)
	{
		// Label text is left to default parsing, and nothing is parsed while ProcessEvents is
		// false.
		e.ParsingApplied = ProcessEvents && e.ColumnIndex != ColumnLabel;
		if (e.ParsingApplied)
		{
			// For example, "12.5" becomes 12.5f and an empty Tau becomes -1f.
			string s = e.Value as string;
			if (e.ColumnIndex == ColumnKo)
				e.Value = KoValue.Parse(s);
			else if (!String.IsNullOrEmpty(s))
				e.Value = (float)ParseDouble(s);
			else
				e.Value = -1f;
		}
	}
}

/// <summary>
/// Holds a Ko number in which NaN means "Default" and a negative value means "N/A". The
/// parameterless constructor starts at -1, which is "N/A".
/// </summary>
public class KoValue
{
	private float value;

	public KoValue()
	{
		this.value = -1F;
	}

	public KoValue(float value)
	{
		this.value = value;
	}

	/// <summary>
	/// For example, NaN gives "Default", -1 gives "N/A" and 2.5 gives its float text.
	/// </summary>
	public override string ToString()
	{
		if (float.IsNaN(value))
			return Default;
		if (value < 0)
			return NotAvaiable;
		return value.ToString();
	}

	public static KoValue Parse(string text)
	{
		float v;
		if (text == Default)
			v = float.NaN;
		else if (text == NotAvaiable)
			v = -1f;
		else
			v = float.Parse(text);
		return new KoValue(v);
	}

	public float Value
	{
		get => value;

		set => this.value = value;
	}

	static public String Default => "Default";

	static public String NotAvaiable => "N/A";
}

/// <summary>
/// Lets the user pick "N/A" or "Default" from a drop-down or type a number.
/// </summary>
internal class KoCell : GridViewComboBoxTextCell
{
	public override ComboBoxStyle ComboBoxStyle => ComboBoxStyle.DropDown;

	public override Type EditType => typeof(DataGridViewComboBoxEditingControl);

	public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
	{
		base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
		Debug.Assert(DataGridView.EditingControl is ComboBox);
		ComboBox combo = DataGridView.EditingControl as ComboBox;
		// The two items show as "N/A" and "Default" through KoValue.ToString.
		combo.Items.AddRange(new Object[] { new KoValue(-1), new KoValue(float.NaN) });
		int index = combo.Items.IndexOf(initialFormattedValue);
		// If the value is not found in the list, the raw text is put in the box instead of a
		// selection.
		if (index < 0)
			combo.Text = initialFormattedValue as string;
		else
			combo.SelectedIndex = index;
	}

}
}
