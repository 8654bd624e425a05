using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Win32Native;
using WinFormsExtension;
using Xunit;

namespace Tests;

public class WinFormsExtensionTests
{
	private class PasteBox : InputValidatingTextBox
	{
		/// <summary>
		/// ProcessCmdKey is protected; only the key value matters here, so the Message is left
		/// empty.
		/// </summary>
		public void Press(Keys keys) { var m = new Message(); ProcessCmdKey(ref m, keys); }
	}

	private class ComboEditor : WinFormsExtension.DataGridViewComboBoxEditingControl { }

	[Fact]
	public void ColorPickerShowsHslOfTheColourSet()
	{
		using var dialog = new CustomColorsDialog { Color = Color.FromArgb(200, 80, 40) };
		// HSL on a 0-240 scale for (200, 80, 40): lum = (200+40)*240/510 ≈ 113, sat = 160/240*240
		// = 160, hue = (80-40)/160*40 = 10.
		Assert.Equal(new[] { "10", "160", "113", "200", "80", "40" },
			new[] { "_textHue", "_textSat", "_textLum", "_textRed", "_textGreen", "_textBlue" }.Select(n => dialog.Controls[n].Text));
		Assert.Equal(Color.FromArgb(200, 80, 40), dialog.Color);
	}

	[Fact]
	public void ColorPickerTakesAnEmptiedBoxAsZeroAndKeepsADragInsideTheBox()
	{
		using var dialog = new CustomColorsDialog { Color = Color.FromArgb(200, 80, 40) };
		dialog.Show();
		var red = (TextBox)dialog.Controls["_textRed"];
		red.Focus();
		red.SelectAll();
		// Backspace over the selection empties the box; leaving it makes red 0.
		NativeMethods.SendMessage(red.Handle, 0x0102 /* WM_CHAR */, (IntPtr)'\b', IntPtr.Zero);
		dialog.Controls["_textGreen"].Focus();
		Assert.Equal(("0", Color.FromArgb(0, 80, 40)), (red.Text, dialog.Color));
		// A drag released outside the hue and saturation box keeps the point pressed inside it.
		var box = dialog.Controls["_hueSaturationBox"];
		// wParam 1 is MK_LBUTTON, the left button held.
		GridViewTests.Send(box, 0x0201 /* WM_LBUTTONDOWN */, 1, new Point(40, 90));
		var pressed = (dialog.Controls["_textHue"].Text, dialog.Controls["_textSat"].Text);
		GridViewTests.Send(box, 0x0202 /* WM_LBUTTONUP */, 0, new Point(box.Width + 20, box.Height + 20));
		Assert.Equal(pressed, (dialog.Controls["_textHue"].Text, dialog.Controls["_textSat"].Text));
	}

	[Fact]
	public void HeaderMenuChecksAllAndReportsFilterItem()
	{
		// A filter item set after a null one takes the filter item's place.
		using var menu = new HeaderMenuStrip { FilterItem = null };
		menu.FilterItem = new MenuItemTextFilter();
		menu.AddCheckedListBoxItem("alpha", true);
		menu.AddCheckedListBoxItem("beta", false);
		int openings = 0;
		HeaderMenuItemClickedEventArgs clicked = null;
		menu.Opening += (s, e) => openings++;
		menu.menuItemClick = (s, e) => clicked = e;
		menu.Show(Point.Empty);
		var list = (CheckedListBox)((ToolStripControlHost)menu.Items["CheckedListBox"]).Control;
		Assert.Equal("(Select all)", list.Items[0]);
		list.SetItemChecked(0, true);
		((ToolStripMenuItem)menu.Items[4]).DropDownItems[2].PerformClick();
		menu.Close();

		Assert.Equal(1, openings);
		Assert.True(menu.CheckSelectAll);
		Assert.Equal(new object[] { "(Select all)", "alpha", "beta" }, menu.CheckedItems.Cast<object>());
		Assert.Equal((4, 2), (clicked.ItemIndex, clicked.SubItemIndex));
	}

	[Fact]
	public void StringCalculatorReadsADotUnderAnyCultureAndFailsAnIntItCannotHold()
	{
		// de-DE uses a comma as its decimal mark, yet the dot is still read.
		GridViewTests.InCulture("de-DE", () => Assert.Equal(3.0, new StringCalculator().Calc("1.5*2")));
		// On failure the out value is 0.
		Assert.Equal((false, 0), (new StringCalculator().Calc("1/0", out int value), value));
	}

	[Fact]
	public void FindDialogRaisesFindWithTextAndCase()
	{
		using var dialog = new FindDialog();
		dialog.Show();
		var findNext = (Button)dialog.Controls["_buttonOk"];
		// Find Next stays disabled while there is no text to find.
		Assert.False(findNext.Enabled);
		dialog.TextToFind = "pipe";
		((CheckBox)dialog.Controls["_checkBox"]).Checked = true;
		string found = null;
		dialog.Find += (s, e) => found = dialog.TextToFind + dialog.CaseSensitive;
		findNext.PerformClick();
		Assert.Equal("pipeTrue", found);
	}

	[Fact]
	public void ExceptionReportListsInnermostExceptionFirst()
	{
		using var dialog = new ExceptionReportDialog(new InvalidOperationException("outer", new ArgumentException("inner")));
		Assert.StartsWith("ArgumentException: inner", dialog.Report);
		Assert.Contains("InvalidOperationException: outer", dialog.Report);
	}

	[Fact]
	public void InputValidatingTextBoxRefusesInvalidPaste()
	{
		using var form = new Form();
		var box = new PasteBox();
		// Setting Handled refuses a clip that holds a non-digit, so "12x" is dropped and "345"
		// kept.
		box.TextPasting += (s, e) => e.Handled = !e.Text.All(char.IsDigit);
		form.Controls.Add(box);
		form.Show();
		foreach (string clip in new[] { "12x", "345" })
		{
			Clipboard.SetText(clip);
			box.Press(Keys.Control | Keys.V);
			Application.DoEvents();
		}
		Assert.Equal("345", box.Text);
	}

	[Fact]
	public void FullInputValidatingTextBoxTakesBackspaceAndPastesUpToMaxLength()
	{
		using var form = new Form();
		// The box starts full at MaxLength, so backspace and a paste over the whole selection must
		// still work.
		var box = new PasteBox { MaxLength = 6, Text = "L7-OLD" };
		var pasted = new List<string>();
		box.TextPasting += (s, e) => { pasted.Add(e.Text); e.Handled = e.Text.Contains("x"); };
		form.Controls.Add(box);
		form.Show();
		box.SelectionStart = 6;
		NativeMethods.SendMessage(box.Handle, 0x0102 /* WM_CHAR */, (IntPtr)'\b', IntPtr.Zero);
		Assert.Equal("L7-OL", box.Text);
		box.SelectAll();
		Clipboard.SetText("L8-NEW");
		box.Press(Keys.Control | Keys.V);
		Application.DoEvents();
		Assert.Equal("L8-NEW", box.Text);
		// Mono's own context menu pastes through the same check, once.
		box.SelectAll();
		Clipboard.SetText("L9-x");
		((MenuItem)typeof(TextBox).GetField("paste", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).PerformClick();
		Application.DoEvents();
		Assert.Equal("L8-NEW", box.Text);
		// The handler saw each clip once, including the refused one.
		Assert.Equal(new[] { "L8-NEW", "L9-x" }, pasted);
	}

	[Fact]
	public void NumberBoxTakesOnlyDigits()
	{
		using var form = new Form();
		var box = new NumberBox();
		form.Controls.Add(box);
		form.Show();
		foreach (char ch in "a1b2")
			NativeMethods.SendMessage(box.Handle, 0x0102 /* WM_CHAR */, (IntPtr)ch, IntPtr.Zero);
		Assert.Equal("12", box.Text);
	}

	[Fact]
	public void ComboCellsAreEditedAndTheChosenItemPushed()
	{
		using var form = new Form();
		// With no row for adding, RowCount 2 means two data rows.
		var grid = new DataGridViewBase { VirtualMode = true, AllowUserToAddRows = false };
		var direction = new WinFormsExtension.DataGridViewComboBoxColumn();
		direction.Items.AddRange("+X", "-X", "+Y");
		// Displayed names map to values, so choosing "Log-Log" pushes 11, not the text.
		var method = new WinFormsExtension.DataGridViewComboBoxColumn
			{ DataSource = new[] { new { Value = 0, Name = "Lin-Lin" }, new { Value = 11, Name = "Log-Log" } }, DisplayMember = "Name", ValueMember = "Value" };
		grid.Columns.AddRange(direction, method);
		var values = new object[] { "-X", 0 };
		var validated = new List<object>();
		grid.CellValueNeeded += (s, e) => e.Value = values[e.ColumnIndex];
		grid.CellValuePushed += (s, e) => values[e.ColumnIndex] = e.Value;
		// Only validation raised by an edit is recorded.
		grid.CellValidating += (s, e) => { if (grid.IsCurrentCellInEditMode) validated.Add(e.FormattedValue); };
		form.Controls.Add(grid);
		form.Show();
		grid.RowCount = 2;
		// The first combo edit of the form stays on its cell.
		Assert.True(MaterialViewTests.Edit(grid, 0, 1, "+Y"));
		Assert.Equal((0, 1), (grid.CurrentCell.ColumnIndex, grid.CurrentCell.RowIndex));
		Assert.True(MaterialViewTests.Edit(grid, 1, 0, "Log-Log"));
		Assert.Equal(new object[] { "+Y", 11 }, values);
		// The handlers see the chosen text, as on .NET.
		Assert.Equal(new object[] { "+Y", "Log-Log" }, validated);
		// Up and Down only move through an open combo's items, though a row lies below; Return
		// pushes the item shown.
		grid.CurrentCell = grid[0, 0];
		grid.BeginEdit(true);
		// From "+Y": Up to "-X", Up to "+X", Down back to "-X". The row stays 0 and nothing is
		// pushed yet.
		foreach (Keys key in new[] { Keys.Up, Keys.Up, Keys.Down })
			GridViewTests.Send(grid, 0x100 /* WM_KEYDOWN */, (int)key);
		Assert.Equal(("-X", true, 0, "+Y"), (grid.EditingControl.Text, grid.IsCurrentCellInEditMode, grid.CurrentCell.RowIndex, values[0]));
		GridViewTests.Send(grid, 0x100, (int)Keys.Return);
		Assert.Equal("-X", values[0]);
	}

	[Fact]
	public void ComboEditorFindsExactCaseFirst()
	{
		using var combo = new ComboEditor();
		combo.Items.AddRange(new object[] { "abc", "ABC" });
		// "ABC" matches index 1 exactly before the case-insensitive match at 0; "aBC" has no exact
		// match, so 0; no match gives -1.
		Assert.Equal((1, 0, -1), (combo.FindStringIgnoreCase("ABC"), combo.FindStringIgnoreCase("aBC"), combo.FindStringIgnoreCase("x")));
	}

	[Fact]
	public void RowHeadersShowOneBasedNumbers()
	{
		using var grid = new DataGridView();
		grid.RowTemplate.HeaderCell = new DataGridViewRowNumberedHeaderCell();
		grid.Columns.Add("c", "c");
		grid.Rows.Add(2);
		Assert.Equal(new object[] { "1", "2" }, new[] { grid.Rows[0], grid.Rows[1] }.Select(r => r.HeaderCell.Value));
	}
}
