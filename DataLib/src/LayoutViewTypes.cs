using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DataLib
{
	/// <summary>
	/// A comment row of LayoutView: its text is in the node cell and spans the whole row.
	/// </summary>
	public class LayoutViewCommentRow : DataGridViewRow { }

	/// <summary>
	/// Row header of LayoutView: shows the image chosen for the row before the header text.
	/// </summary>
	internal class LayoutViewRowHeaderCell : DataGridViewRowHeaderCell
	{
		public LayoutViewRowHeaderImages LayoutViewRowHeaderImage { get; set; }

		public override object Clone()
		{
			var cell = (LayoutViewRowHeaderCell)base.Clone();
			cell.LayoutViewRowHeaderImage = LayoutViewRowHeaderImage;
			return cell;
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			Image image = (DataGridView as LayoutView)?.GetRowHeaderImage(LayoutViewRowHeaderImage);
			if (image != null) graphics.DrawImage(image, cellBounds.Left + 2, cellBounds.Top + (cellBounds.Height - image.Height) / 2, image.Width, image.Height);
		}
	}

	/// <summary>
	/// Size cell: a defined size (a number) or the name of a size, picked in a combo box whose
	/// list the owner fills.
	/// </summary>
	internal class LayoutViewSizeCell : WinFormsExtension.GridViewComboBoxTextCell { }

	/// <summary>
	/// One line of a node's extra data (a support, force, tee...) as LayoutView lists them.
	/// </summary>
	public class ExtraDataInfo
	{
		public ExtraDataInfo(string text) => Text = text;

		public string Text { get; set; }

		public override string ToString() => Text;
	}

	/// <summary>
	/// Extra data cell: one line per ExtraDataInfo of the value.
	/// </summary>
	internal class LayoutViewExtraDataCell : WinFormsExtension.DataGridViewTextBoxCell
	{
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
			TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			if (!(value is IEnumerable<ExtraDataInfo> infos))
				return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
			cellStyle.WrapMode = DataGridViewTriState.True;
			return string.Join(Environment.NewLine, infos.Select(i => i.Text));
		}
	}

	public class LayoutViewRowPrepaintEventArgs : EventArgs
	{
		public LayoutViewRowPrepaintEventArgs(int rowIndex) => RowIndex = rowIndex;

		public int RowIndex { get; }
		public RowColors RowColors { get; set; }
		public string RowErrorText { get; set; }
		public LayoutViewRowHeaderImages RowHeaderImage { get; set; }
	}

	/// <summary>
	/// Asked before the context menu opens over a cell: which optional items it shows.
	/// </summary>
	public class LayoutViewContextMenuItemsNeededEventArgs : CancelEventArgs
	{
		public LayoutViewContextMenuItemsNeededEventArgs(int columnIndex, int rowIndex)
		{
			ColumnIndex = columnIndex;
			RowIndex = rowIndex;
		}

		public int ColumnIndex { get; }
		public int RowIndex { get; }
		public bool InsertCommentItem { get; set; }
		public bool PropertiesItem { get; set; }
	}

	/// <summary>
	/// A cell is about to be edited; KeyChar is the letter typed to start it ('\0' for none).
	/// </summary>
	public class LayoutViewCellBeginEditEventArgs : DataGridViewCellCancelEventArgs
	{
		public LayoutViewCellBeginEditEventArgs(int columnIndex, int rowIndex, char keyChar) : base(columnIndex, rowIndex) => KeyChar = keyChar;

		public char KeyChar { get; }
	}

	public class LayoutViewRowSelectedStateChangedEventArgs : EventArgs
	{
		public LayoutViewRowSelectedStateChangedEventArgs(DataGridViewRow row)
		{
			RowIndex = row.Index;
			Selected = row.Selected;
		}

		public int RowIndex { get; }
		public bool Selected { get; }
	}

	/// <summary>
	/// The group column is about to change its display mode; the handler may choose another.
	/// </summary>
	public class ColumnGroupDisplayModeChangingEventArgs : EventArgs
	{
		public ColumnGroupDisplayModeChangingEventArgs(ColumnGroupDisplayMode columnGroupDisplayMode) => ColumnGroupDisplayMode = columnGroupDisplayMode;

		public ColumnGroupDisplayMode ColumnGroupDisplayMode { get; set; }
	}
}
