using System.Collections.Generic;
using System.Windows.Forms;
using DataLib;
using Xunit;

namespace Tests;

public class GridViewTests
{
    /// <summary>
    /// A grid as the views build it: a name column that refuses a label another row already has,
    /// and a number column.
    /// </summary>
    private class NameGridView : GridView
    {
        public NameGridView()
        {
            Columns.AddRange(new GridViewNameColumn { Name = "colName" }, new GridViewReal32Column { Name = "colValue" });
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            e.Cancel = IsCurrentCellInEditMode && e.ColumnIndex == 0 && IsLabelExists((string)e.FormattedValue);
            if (!e.Cancel) base.OnCellValidating(e);
        }
    }

    /// <summary>
    /// The host keeps its objects by tag and answers CellValueNeeded and CellValuePushed.
    /// </summary>
    private static (Form form, NameGridView grid, Dictionary<int, object[]> host) ShowHostedGrid()
    {
        var host = new Dictionary<int, object[]> { [7] = new object[] { "A", 1f }, [9] = new object[] { "B", 2f } };
        var grid = new NameGridView { Dock = DockStyle.Fill };
        grid.CellValueNeeded += (s, e) => e.Value = host.TryGetValue(grid.GetRowTag(e.RowIndex), out object[] values) ? values[e.ColumnIndex] : null;
        grid.CellValuePushed += (s, e) => host[grid.GetRowTag(e.RowIndex)][e.ColumnIndex] = e.Value;
        var form = new Form();
        form.Controls.Add(grid);
        form.Show();
        grid.AddRow(7);
        grid.AddRow(9);
        return (form, grid, host);
    }

    internal static bool Edit(GridView grid, int column, int row, string text)
    {
        grid.CurrentCell = grid[column, row];
        grid.BeginEdit(true);
        grid.EditingControl.Text = text;
        return grid.CommitAndEndEdit();
    }

    [Fact]
    public void RowsAreFoundByTag()
    {
        var (form, grid, _) = ShowHostedGrid();
        using (form)
        {
            Assert.Equal(9, grid.GetRowTag(1));
            Assert.Equal(1, grid.GetRowWithTag(9).Index);
            grid.CurrentRowTag = 9;
            Assert.Equal(1, grid.CurrentRowIndex);
            grid.DeleteRowWithTag(7);
            Assert.Null(grid.GetRowWithTag(7));
            Assert.Equal(0, grid.GetRowWithTag(9).Index);
        }
    }

    [Fact]
    public void InsertedRowIsHandedToTheHost()
    {
        var (form, grid, _) = ShowHostedGrid();
        using (form)
        {
            grid.UserAddedRow += (s, e) => e.Row.Tag = 11;
            grid.CurrentCell = grid[0, 0];
            Assert.Equal(1, grid.InsertRow(true));
            Assert.Equal(11, grid.GetRowTag(1));
            Assert.Equal(9, grid.GetRowTag(2));
        }
    }

    [Fact]
    public void HostValuesShowAndEditsGoBack()
    {
        var (form, grid, host) = ShowHostedGrid();
        using (form)
        {
            Assert.Equal("B", grid[0, 1].FormattedValue);
            Assert.True(Edit(grid, 1, 1, "2*3.5"));
            Assert.Equal(7f, host[9][1]);
        }
    }

    [Fact]
    public void ExistingLabelIsRefused()
    {
        var (form, grid, host) = ShowHostedGrid();
        using (form)
        {
            Assert.False(Edit(grid, 0, 1, "a"));
            grid.CancelEdit();
            Assert.Equal("B", host[9][0]);
            Assert.True(Edit(grid, 0, 1, "B"));
        }
    }
}
