using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataLib;
using Win32Native;
using Xunit;

namespace Tests;

/// <summary>
/// Every test builds its own form or dialog and disposes it, so no grid state carries from one test
/// to the next.
/// </summary>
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
            // Only a label typed into column 0 is checked. The tests expect "a" to be refused
            // because row 0 holds "A", and a row that re-enters its own "B" to be accepted.
            e.Cancel = IsCurrentCellInEditMode && e.ColumnIndex == 0 && IsLabelExists((string)e.FormattedValue);
            // A refused label never reaches the CellValidating handlers.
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
        // A row whose tag the host doesn't hold shows empty instead of throwing.
        grid.CellValueNeeded += (s, e) => e.Value = host.TryGetValue(grid.GetRowTag(e.RowIndex), out object[] values) ? values[e.ColumnIndex] : null;
        // The indexer throws for a tag the host lacks. A handler that adds rows must therefore
        // create the host entry before the first value is pushed.
        grid.CellValuePushed += (s, e) => host[grid.GetRowTag(e.RowIndex)][e.ColumnIndex] = e.Value;
        var form = new Form();
        form.Controls.Add(grid);
        form.Show();
        grid.AddRow(7);
        grid.AddRow(9);
        return (form, grid, host);
    }

    /// <summary>
    /// Hands a window message to the control as the message loop does: a key in wParam, a mouse
    /// button at the point.
    /// </summary>
    internal static void Send(Control control, int message, int wParam, Point point = default) =>
        NativeMethods.SendMessage(control.Handle, message, (IntPtr)wParam, (IntPtr)(point.Y << 16 | point.X));

    /// <summary>
    /// Runs the action with the thread's culture set to the one named, then sets the old one back.
    /// </summary>
    internal static void InCulture(string name, Action action)
    {
        // Taken before the swap so the finally block can restore it even when the action throws.
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(name);
        try
        {
            action();
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    /// <summary>
    /// On a refused value this returns false with the edit still open, so callers follow it with
    /// CancelEdit.
    /// </summary>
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
            // Rows are found by tag, not by index: once tag 7 is gone, tag 9 moves from index 1 to
            // 0.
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
            // With row 0 current, the new row lands at index 1 and tag 9 moves from 1 to 2.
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
            // The text is evaluated as an expression: 2*3.5 reaches the host as 7f under tag 9.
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

    [Fact]
    public void EscapeDropsTheRowAnEditAddedBeforeItGotAValue()
    {
        var (form, grid, host) = ShowHostedGrid();
        using (form)
        {
            var events = new List<string>();
            // The host entry is made before the tag is set, since pushed values index the host
            // directly. Row 2 gets tag 12.
            grid.UserAddedRow += (s, e) => { host[e.Row.Index + 10] = new object[2]; e.Row.Tag = e.Row.Index + 10; events.Add("added " + e.Row.Index); };
            grid.UserDeletingRow += (s, e) => events.Add("deleting " + e.Row.Index);
            grid.Focus();
            grid.CurrentCell = grid[0, 2];
            Assert.True(grid.BeginEdit(true));
            // A key-down for Escape, handed to the editing control as the message loop would.
            var escape = Message.Create(grid.EditingControl.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
            Assert.True(grid.EditingControl.PreProcessMessage(ref escape));
            // Two data rows and the new row remain. The row the edit added was dropped, and the
            // host was told through UserDeletingRow.
            Assert.Equal(3, grid.RowCount);
            Assert.True(grid.BeginEdit(true));
            grid.EditingControl.Text = "x";
            Assert.True(grid.CommitAndEndEdit());
            Assert.Equal(new[] { "added 2", "deleting 2", "added 2" }, events);
            Assert.Equal("x", host[12][0]);
        }
    }

    [Fact]
    public void OneKeystrokeBeginsOneEdit()
    {
        var (form, grid, _) = ShowHostedGrid();
        using (form)
        {
            int asked = 0;
            // As a host that edits the cell in its own dialog: the edit in the cell is refused.
            grid.CellBeginEdit += (s, e) => { asked++; e.Cancel = true; };
            grid.CurrentCell = grid[1, 0];
            // Key-down, character and key-up of one keystroke.
            foreach (var (message, key) in new[] { (0x100, (int)Keys.D5), (0x102, '5'), (0x101, (int)Keys.D5) }) Send(grid, message, key);
            // Three messages make one request: the character message must not begin a second edit.
            Assert.Equal(1, asked);
        }
    }

    [Fact]
    public void RightButtonNeitherEditsNorChangesTheSelection()
    {
        var (form, grid, _) = ShowHostedGrid();
        using (form)
        {
            grid.CurrentCell = grid[0, 1];
            grid.Rows[0].Selected = grid.Rows[1].Selected = true;
            const int WM_RBUTTONDOWN = 0x204;
            // Five pixels in, so the point lies inside the cell and not on its border. The second
            // message hits the header of row 0.
            Send(grid, WM_RBUTTONDOWN, 0, grid.GetCellDisplayRectangle(0, 1, false).Location + new Size(5, 5));
            Send(grid, WM_RBUTTONDOWN, 0, grid.GetCellDisplayRectangle(-1, 0, false).Location + new Size(5, 5));
            Assert.False(grid.IsCurrentCellInEditMode);
            Assert.Equal(2, grid.SelectedTagCount);
        }
    }

    [Fact]
    public void LeavingTheGridValidatesItsRow()
    {
        using DiagramEditForm dialog = MaterialViewTests.CurveDialog();
        dialog.Show();
        var grid = (GridView)dialog.Controls.Find("_dataGridView", true)[0];
        grid.Focus();
        Assert.True(Edit(grid, 1, 1, "160"));
        var ok = (Button)dialog.AcceptButton;
        Assert.Equal("The values of Sa must not increase.", MaterialViewTests.ShownMessage(() =>
        {
            // A real button-down and button-up rather than PerformClick, so the button takes focus
            // and the grid is left. The 160 is above the 150 before it, so the row check fails.
            Send(ok, 0x201, 0, new Point(5, 5));
            Send(ok, 0x202, 0, new Point(5, 5));
        }));
        Assert.Equal(DialogResult.None, dialog.DialogResult);
    }
}
