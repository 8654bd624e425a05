using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WinFormsExtension;
using WinFormsExtension.Properties;

namespace WinFormsExtensionExample;

/// <summary>
/// A pipe list with a column-header filter menu, a digits-only count box, an expression box
/// that refuses pasted text it cannot calculate, and a colour picker with its swatch.
/// </summary>
internal class MainForm : Form {
	private readonly DataGridView _grid = new() { Location = new Point(12, 100), Size = new Size(360, 170), AllowUserToAddRows = false, ReadOnly = true };
	private readonly CustomColorsDialog _colors = new();

	private MainForm() {
		Text = "WinFormsExtension example";
		ClientSize = new Size(384, 282);
		var count = new NumberBox { Location = new Point(90, 12), Width = 60, Text = "3" };
		var expression = new InputValidatingTextBox { Location = new Point(90, 40), Width = 150, PromptInvalidText = Resource.PromptInvalidText };
		var result = new Label { Location = new Point(246, 43), AutoSize = true };
		expression.TextPasting += (s, e) => e.Handled = !new StringCalculator().Check(e.Text);
		expression.TextChanged += (s, e) => result.Text = "= " + new StringCalculator().Calc(expression.Text);
		var colour = new Button { Text = "Colour...", Location = new Point(90, 68), Width = 80 };
		var swatch = new Panel { Location = new Point(176, 68), Size = new Size(40, 23), BorderStyle = BorderStyle.FixedSingle, BackColor = Color.SteelBlue };
		colour.Click += (s, e) => { _colors.Color = swatch.BackColor; _colors.Show(this); };
		_colors.ColorChanged += (s, e) => swatch.BackColor = _colors.Color;
		Controls.AddRange(new Control[] {
			new Label { Text = "Count:", Location = new Point(12, 15), AutoSize = true }, count,
			new Label { Text = "Expression:", Location = new Point(12, 43), AutoSize = true }, expression, result, colour, swatch, _grid });

		_grid.RowTemplate.HeaderCell = new DataGridViewRowNumberedHeaderCell();
		_grid.Columns.Add("Pipe", "Pipe");
		_grid.Columns.Add("Material", "Material");
		foreach (var row in new[] { ("P1", "Steel"), ("P2", "Copper"), ("P3", "Steel"), ("P4", "PVC") })
			_grid.Rows.Add(row.Item1, row.Item2);
		foreach (DataGridViewColumn c in _grid.Columns) c.SortMode = DataGridViewColumnSortMode.Programmatic;
		_grid.ColumnHeaderMouseClick += (s, e) => ShowHeaderMenu(e.ColumnIndex);
	}

	/// <summary>
	/// Sort, clear the filter, or keep the rows whose values stay checked.
	/// </summary>
	private void ShowHeaderMenu(int column) {
		var rows = _grid.Rows.Cast<DataGridViewRow>().ToList();
		var menu = new HeaderMenuStrip { FilterItem = new MenuItemTextFilter(), ClearFilterEnabled = rows.Any(r => !r.Visible) };
		foreach (var value in rows.Select(r => r.Cells[column].Value).Distinct())
			menu.AddCheckedListBoxItem(value, rows.Any(r => r.Visible && Equals(r.Cells[column].Value, value)));
		menu.menuItemClick = (s, e) => {
			switch ((HeaderMenuStripItems)e.ItemIndex) {
			case HeaderMenuStripItems.SortAz: _grid.Sort(_grid.Columns[column], ListSortDirection.Ascending); break;
			case HeaderMenuStripItems.SortZa: _grid.Sort(_grid.Columns[column], ListSortDirection.Descending); break;
			case HeaderMenuStripItems.ClearFilter: rows.ForEach(r => r.Visible = true); break;
			}
		};
		menu.OkClick += (s, e) => rows.ForEach(r => r.Visible = menu.CheckedItems.Contains(r.Cells[column].Value));
		menu.Show(_grid, _grid.GetCellDisplayRectangle(column, -1, false).Location + new Size(0, _grid.ColumnHeadersHeight));
	}

	[STAThread]
	private static void Main() {
		Application.Run(new MainForm());
	}
}
