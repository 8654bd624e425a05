/*
 * Cell event arguments that carry the editing-control type to use, defaulting to this library's
 * combo-box editor; handlers may replace it.
 */
using System;
using System.Windows.Forms;

namespace WinFormsExtension
{
	public class EditingControlTypeEventArgs: DataGridViewCellEventArgs
	{
		internal EditingControlTypeEventArgs(int columnIndex, int rowIndex) : base(columnIndex, rowIndex)
		{
			EditType = typeof (DataGridViewComboBoxEditingControl);
		}

		public Type EditType { get; set; }
	}
}
