using System;
using System.Reflection;
using System.Windows.Forms;

namespace DataLib
{
	/// <summary>
	/// Typed cell values and the setters the framework keeps internal: they write the private
	/// fields (named alike in .NET Framework and Mono), and a row's thickness through the internal
	/// Thickness property where there is one (.NET), which asks no RowHeightInfoNeeded.
	/// </summary>
	public static class DataGridViewEventArgsExtension
	{
		private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private static readonly PropertyInfo _thickness = typeof(DataGridViewBand).GetProperty("Thickness", Instance);

		/// <summary>
		/// The cell value as T; null (or DBNull) gives default(T).
		/// </summary>
		public static T Field<T>(this DataGridViewRow row, int columnIndex)
		{
			object value = row.Cells[columnIndex].Value;
			return value == null || value is DBNull ? default : (T)value;
		}

		public static int GetBandThickness(this DataGridViewRow row) => _thickness != null ? (int)_thickness.GetValue(row) : row.Height;

		public static void SetBandThickness(this DataGridViewRow row, int thickness)
		{
			if (_thickness != null) _thickness.SetValue(row, thickness);
			else row.Height = thickness;
		}

		public static void SetRowIndex(this DataGridViewCellValueEventArgs e, int rowIndex) => SetField(e, "rowIndex", rowIndex);

		public static void SetColumnIndex(this DataGridViewCellValidatingEventArgs e, int columnIndex) => SetField(e, "columnIndex", columnIndex);

		public static void SetFormattedValue(this DataGridViewCellValidatingEventArgs e, object formattedValue) => SetField(e, "formattedValue", formattedValue);

		public static void SetColumnIndex(this DataGridViewCellCancelEventArgs e, int columnIndex) => SetField(e, "columnIndex", columnIndex);

		public static DataGridViewCellValidatingEventArgs CreateCellValidatingEventArgs(int columnIndex, int rowIndex, object formattedValue) =>
			(DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs), Instance, null,
				new object[] { columnIndex, rowIndex, formattedValue }, null);

		private static void SetField(object target, string name, object value) =>
			target.GetType().GetField(name, Instance).SetValue(target, value);
	}
}
