using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WinFormsExtension;
using DataLib.Properties;

namespace DataLib
{
	/// <summary>
	/// Number cell: typed text is evaluated as an expression ("2*3.5"), empty text gives the
	/// column's DefaultValue, and a negative number is refused where the column allows none.
	/// </summary>
	public class GridViewNumberCell<T> : WinFormsExtension.DataGridViewTextBoxCell where T : struct
	{
		public override Type ValueType => typeof(T);

		protected override object ParseFormattedText(object formattedValue, DataGridViewCellStyle cellStyle,
			TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			var column = OwningColumn as GridViewNumberColumn<T>;
			string text = (formattedValue as string)?.Trim();
			if (string.IsNullOrEmpty(text)) return column?.DefaultValue;
			if (!new StringCalculator().Calc(text, out T value)) throw new FormatException(string.Format(Resources.InvalidExpression, text));
			if (column != null && !column.AllowNegative && Convert.ToDouble(value) < 0)
				throw new FormatException(string.Format(Resources.MsgValueMustBeGreaterOrEqualTo, 0, column.HeaderText));
			return value;
		}
	}

	public class GridViewNumberColumn<T> : WinFormsExtension.DataGridViewTextBoxColumn where T : struct
	{
		public GridViewNumberColumn()
		{
			CellTemplate = new GridViewNumberCell<T>();
			ValueType = typeof(T);
			DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		}

		/// <summary>
		/// The value an empty entry stands for; none (null) by default.
		/// </summary>
		public T? DefaultValue { get; set; }

		public bool AllowNegative { get; set; } = true;

		public override object Clone()
		{
			var column = (GridViewNumberColumn<T>)base.Clone();
			column.DefaultValue = DefaultValue;
			column.AllowNegative = AllowNegative;
			return column;
		}
	}

	public class GridViewReal32Column : GridViewNumberColumn<float> { }

	public class GridViewReal64Column : GridViewNumberColumn<double> { }

	public class GridViewInt32Column : GridViewNumberColumn<int> { }

	/// <summary>
	/// Stiffness of a support; whether it may be negative is given at construction.
	/// </summary>
	public class GridViewStiffnessColumn : GridViewReal32Column
	{
		public GridViewStiffnessColumn() { }

		public GridViewStiffnessColumn(bool allowNegative) => AllowNegative = allowNegative;
	}

	/// <summary>
	/// Name (label) cell: blanks around a typed name are dropped.
	/// </summary>
	public class GridViewNameCell : WinFormsExtension.DataGridViewTextBoxCell
	{
		protected override object ParseFormattedText(object formattedValue, DataGridViewCellStyle cellStyle,
			TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter) =>
			(formattedValue as string)?.Trim();
	}

	public class GridViewNameColumn : WinFormsExtension.DataGridViewTextBoxColumn
	{
		public GridViewNameColumn() => CellTemplate = new GridViewNameCell();
	}

	/// <summary>
	/// Element of a support: a short centred text.
	/// </summary>
	public class GridViewElementColumn : WinFormsExtension.DataGridViewTextBoxColumn
	{
		public GridViewElementColumn()
		{
			MaxInputLength = 8;
			DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
		}
	}

	/// <summary>
	/// Combo box column whose cells hold the index of the chosen item; the items are texts of the
	/// resources, so the owner deals in indices.
	/// </summary>
	public class GridViewComboBoxColumn : WinFormsExtension.DataGridViewComboBoxColumn
	{
		public GridViewComboBoxColumn() => CellTemplate = new GridViewComboBoxCell();
	}

	public class GridViewComboBoxCell : DataGridViewComboBoxCell
	{
		public override Type ValueType => typeof(int);

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
			TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			if (value is int index) value = 0 <= index && index < Items.Count ? Items[index] : null;
			return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
		}

		/// <summary>
		/// Under Mono the text goes through to CellValidating, as on .NET; SetValue takes its index.
		/// </summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
			TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter) =>
			DataGridViewBase.IsMonoCommitEditParsing() ? formattedValue : Items.IndexOf(formattedValue);

		protected override bool SetValue(int rowIndex, object value) => base.SetValue(rowIndex, value is string ? Items.IndexOf(value) : value);
	}

	/// <summary>
	/// Image column whose cells hold an index into ImageList.
	/// </summary>
	public class GridViewImageColumn : DataGridViewImageColumn
	{
		public GridViewImageColumn()
		{
			CellTemplate = new GridViewImageCell();
			ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
		}

		public ImageList ImageList { get; private set; }

		public override object Clone()
		{
			var column = (GridViewImageColumn)base.Clone();
			column.ImageList = ImageList;
			return column;
		}
	}

	public class GridViewImageCell : DataGridViewImageCell
	{
		public override Type ValueType => typeof(int);

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
			TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			ImageList images = (OwningColumn as GridViewImageColumn)?.ImageList;
			if (value is int index && images != null && 0 <= index && index < images.Images.Count) return images.Images[index];
			return base.GetFormattedValue(null, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
		}
	}
}
