/*
 * Combo-box cell editor that tells its DataGridView the current cell is dirty when navigation or
 * commit keys are pressed, focus leaves, text is typed or the selection changes.
 * CheckParentCellDirty compares the current cell's formatted value with the editor's and notifies
 * with _parentCellDirtyState, which Escape sets to false. FindStringIgnoreCase calls ComboBox's
 * non-public method of that name through reflection and falls back to the static search when that
 * method is not found.
 */
using System.Reflection;
using System.Windows.Forms;

namespace WinFormsExtension
{
	public class DataGridViewComboBoxEditingControl: System.Windows.Forms.DataGridViewComboBoxEditingControl
	{
		/// <summary>
		/// Looked up on first use; if the lookup finds nothing it stays null, and the lookup runs
		/// again on the next call.
		/// </summary>
		private MethodInfo _findStringIgnoreCase;

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Masking off the modifier bits makes Shift+Tab count as Tab.
			Keys keys = keyData & Keys.KeyCode;
			if (keys == Keys.Return || keys == Keys.Tab)
			{
				this.CheckParentCellDirty();
			}
			return base.ProcessDialogKey(keyData);
		}

		public int FindStringIgnoreCase(string text)
		{
			if (this._findStringIgnoreCase == null)
			{
				this._findStringIgnoreCase = typeof(ComboBox).GetMethod("FindStringIgnoreCase",
					BindingFlags.Instance | BindingFlags.NonPublic,
					null, new []{typeof (string)}, null);
			}
			// No such method: use the static search below.
			if (this._findStringIgnoreCase == null)
				return FindStringIgnoreCase(this, text);
			return (int) this._findStringIgnoreCase.Invoke(this, new object[]
			{
				text
			});
		}

		/// <summary>
		/// ComboBox.FindStringIgnoreCase for Mono, whose ComboBox has no such method: the same search,
		/// exact case first, then any case.
		/// </summary>
		public static int FindStringIgnoreCase(ComboBox combo, string text)
		{
			// Exact-text pass; the first match wins, so with duplicate texts the lowest index is
			// returned.
			for (int i = 0; i < combo.Items.Count; i++)
				if (combo.GetItemText(combo.Items[i]) == text) return i;
			// FindStringExact ignores case and returns -1 when no item matches.
			return combo.FindStringExact(text);
		}

		protected override bool ProcessKeyPreview(ref Message m)
		{
			// The KeyEventArgs is built only to strip the modifier bits from the key held in
			// WParam.
			Keys keyCode = new KeyEventArgs(((Keys) (int) m.WParam) | ModifierKeys).KeyCode;
			if (keyCode != Keys.Escape)
			{
				switch (keyCode)
				{
					case Keys.Home:
					case Keys.End:
					case Keys.Up:
					case Keys.Down:
					case Keys.Left:
					case Keys.Right:
						this.CheckParentCellDirty();
						break;
				}
			}
			else
			{
				this._parentCellDirtyState = false;
			}
			return base.ProcessKeyPreview(ref m);
		}

		private DataGridViewCell ParentCell
		{
			get
			{
				return this.EditingControlDataGridView.CurrentCell;
			}
		}

		private void CheckParentCellDirty()
		{
			// The check is skipped when the current cell's row index is not below RowCount.
			if (this.ParentCell.RowIndex < this.ParentCell.DataGridView.RowCount &&
				!Equals(this.ParentCell.FormattedValue, this.EditingControlFormattedValue))
			{
				this.EditingControlDataGridView.NotifyCurrentCellDirty(this._parentCellDirtyState);
			}
		}

		protected override void OnLostFocus(System.EventArgs e)
		{
			CheckParentCellDirty();
			base.OnLostFocus(e);
		}

		/// <summary>
		/// Starts true; after Escape sets it false, CheckParentCellDirty notifies with false.
		/// </summary>
		private bool _parentCellDirtyState = true;

		protected override void OnTextChanged(System.EventArgs e)
		{
			// Skipped for DropDownList style, where OnSelectedIndexChanged reports the change.
			if (this.DropDownStyle != ComboBoxStyle.DropDownList)
			{
				this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
			}
			base.OnTextChanged(e);
		}

		protected override void OnSelectedIndexChanged(System.EventArgs e)
		{
			this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
			base.OnSelectedIndexChanged(e);
		}
	}
}
