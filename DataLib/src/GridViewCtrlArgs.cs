/*
 * Event-argument types that carry a row's integer tag between the grid control and its handlers.
 * Cell-value arguments carry a value in and back out, with Cancel and ReadOnly flags. Row
 * arguments hold a snapshot of a row's cell values, and drag-drop arguments the source name.
 */
using System;
using System.Windows.Forms;

namespace DataLib
{
	public class GridViewCtrlEventArgs : EventArgs
	{
		internal GridViewCtrlEventArgs(int tag) => Tag = tag;
		public int Tag { get; set; }
	}
	public class GridViewCtrlCellValueEventArgs : GridViewCtrlEventArgs
	{
		public GridViewCtrlCellValueEventArgs(int tag) : base(tag) { }
		/// <summary>
		/// In this constructor, the tag also serves as the row index.
		/// </summary>
		public GridViewCtrlCellValueEventArgs(int tag, int columnIndex) : base(tag)
		{
			ColumnIndex = columnIndex;
			RowIndex = tag;
		}
		public GridViewCtrlCellValueEventArgs(int tag, int columnIndex, int rowIndex, bool pasteMode = false) : base(tag)
		{
			ColumnIndex = columnIndex;
			RowIndex = rowIndex;
			PasteMode = pasteMode;
		}
		public object Value { get; set; }
		public int SelectedIndex { get; set; }
		/// <summary>
		/// Name is a view of Value. Reading it returns null unless Value is a string, and setting
		/// it replaces Value.
		/// </summary>
		public string Name { get => Value as string; set => Value = value; }
		public int ColumnIndex { get; }
		public int RowIndex { get; }
		public bool Cancel { get; set; }
		public bool ReadOnly { get; set; }
		public bool PasteMode { get; }
	}

	public class GridViewCtrlRowEventArgs : GridViewCtrlEventArgs
	{
		/// <summary>
		/// The tag also becomes RowIndex. ColumnIndex is -1 until a handler sets it.
		/// </summary>
		internal GridViewCtrlRowEventArgs(int tag) : base(tag)
		{
			RowIndex = tag; Cancel = false;
			Values = new object[0];
			ColumnIndex = -1;
		}
		internal GridViewCtrlRowEventArgs(int tag, int rowIndex) : base(tag)
		{
			RowIndex = rowIndex; Cancel = false;
			Values = new object[0];
			ColumnIndex = -1;
		}
		/// <summary>
		/// Values copies each cell's Value at construction, so later edits to the row do not change
		/// it.
		/// </summary>
		internal GridViewCtrlRowEventArgs(int tag, DataGridViewRow row) : base(tag)
		{
			RowIndex = row.Index;
			Cancel = false;
			Values = new object[row.Cells.Count];
			for (int i = 0; i < row.Cells.Count; i++) Values[i] = row.Cells[i].Value;
			ColumnIndex = -1;
		}
		public int RowIndex { get; }
		public int ColumnIndex { get; set; }
		public object[] Values { get; }
		public bool Cancel { get; set; }
		public string ErrorText { get; set; }
	}
	public class GridViewCtrlDragDropEventArgs : GridViewCtrlEventArgs
	{
		internal GridViewCtrlDragDropEventArgs(int tag, string dataSourceName) : base(tag) => DataSourceName = dataSourceName;
		public string DataSourceName { get; }
	}
}
