using System;
using System.Windows.Forms;
using DataLib.Properties;

namespace DataLib
{
	/// <summary>
	/// Grid of data attached to nodes (supports, forces, tees, welds...): the node column first,
	/// the design and comment columns last; derived grids insert their columns at index 1.
	/// </summary>
	public class ExtraDataView : GridView
	{
		public const int ColIndexNode = 0;

		protected WinFormsExtension.DataGridViewTextBoxColumn colNode;
		protected WinFormsExtension.DataGridViewTextBoxColumn colDesign;
		protected WinFormsExtension.DataGridViewTextBoxColumn colComment;

		/// <summary>
		/// With excludeDisallowedUserKeys typing no longer opens a cell; cells open with F2 or
		/// the mouse, for grids whose cells the owner edits in its dialogs.
		/// </summary>
		public ExtraDataView(bool excludeDisallowedUserKeys)
		{
			colNode = new WinFormsExtension.DataGridViewTextBoxColumn { Name = "colNode", HeaderText = "Node", MaxInputLength = 8 };
			colDesign = new WinFormsExtension.DataGridViewTextBoxColumn { Name = "colDesign", HeaderText = "Design" };
			colComment = new WinFormsExtension.DataGridViewTextBoxColumn { Name = "colComment", HeaderText = "Comment" };
			Columns.AddRange(new DataGridViewColumn[] { colNode, colDesign, colComment });
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			if (excludeDisallowedUserKeys) EditMode = DataGridViewEditMode.EditOnF2;
		}

		public event EventHandler<ExtraDataViewRowPrePaintEventArgs> ExtraDataViewRowPrePaint;

		public int ColumnDesignIndex => colDesign.Index;

		/// <summary>
		/// A node is required; the owner checks the rest through CellValidating.
		/// </summary>
		protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			if (!IsCurrentCellInEditMode || e.RowIndex == NewRowIndex || !ProcessEvents) return;
			if (e.ColumnIndex == ColIndexNode && string.IsNullOrEmpty(e.FormattedValue as string))
			{
				e.Cancel = true;
				WinFormsExtension.MessageBox.Show(string.Format(Resources.MessageFieldIsRequired, colNode.HeaderText), this);
				return;
			}
			base.OnCellValidating(e);
		}

		/// <summary>
		/// The owner may cancel the painting of a row.
		/// </summary>
		protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
		{
			if (e.RowIndex != NewRowIndex)
			{
				var args = new ExtraDataViewRowPrePaintEventArgs(GetRowTag(e.RowIndex));
				ExtraDataViewRowPrePaint?.Invoke(this, args);
				e.Handled = args.Cancel;
			}
			base.OnRowPrePaint(e);
		}
	}
}
