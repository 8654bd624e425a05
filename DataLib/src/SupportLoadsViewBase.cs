using System.Windows.Forms;

namespace DataLib
{
	/// <summary>
	/// Base GridView to show support loads.
	/// </summary>
	public class SupportLoadsViewBase : GridView
	{
		/// <summary>
		/// True if cell editing has been started and not yet finished
		/// </summary>
		protected bool BeginingEdit
		{
			get { return BitFlags[8]; }
			set { BitFlags[8] = value; }
		}

		/// <summary>
		/// Handle cell begin edit event
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			// The flag is true only while the base handler runs, so InsertRow called from inside
			// it does not post a second begin-edit.
			BeginingEdit = true;
			base.OnCellBeginEdit(e);
			BeginingEdit = false;
		}

		public override int InsertRow(bool belowCurrent)
		{
			var newRowIndex = base.InsertRow(belowCurrent);
			if (!BeginingEdit)
				Win32Native.NativeMethods.PostMessage(Handle, GVM_BEGINEDIT, 0, newRowIndex);
			return newRowIndex;
		}

		protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
		{
			base.OnCellEndEdit(e);
			// A committed row whose first cell is empty is dropped once editing ends. The new-row
			// placeholder is kept.
			if (e.RowIndex != NewRowIndex && this[0, e.RowIndex].Value == null)
				Rows.RemoveAt(e.RowIndex);
		}

		/// <summary>
		/// Both support grids edit with this library's combo, which their handlers cast to.
		/// </summary>
		protected override void OnEditingControlTypeNeeded(WinFormsExtension.EditingControlTypeEventArgs e)
		{
			e.EditType = typeof(DataGridViewComboBoxEditingControl);
		}

		protected SupportLoadsViewControl SupportLoadsViewControl
		{
			get { return ParentControl as SupportLoadsViewControl; }
		}
	}
}
