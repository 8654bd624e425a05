using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataLib;
using Xunit;

namespace Tests;

public class LayoutViewTests
{
    /// <summary>
    /// The host's side of the layout grid: rows in a list (row index = tag), the events the grid
    /// raises without a null check answered, and every validated value recorded.
    /// </summary>
    private class Host
    {
        /// <summary>
        /// The handlers look rows up by row index, not by the tags 1 and 2 given to
        /// PopulateGridViewData. Row 1 carries two extra data entries, which makes it two lines
        /// tall.
        /// </summary>
        public readonly List<object[]> Rows = new()
        {
            new object[] { "10", null, 219.0, 0.0, 0.0, 0.0, null, "219x8", "1", "Pump" },
            new object[] { "20", "P", null, 2.5, 0.0, 0.0, new[] { new ExtraDataInfo("W1"), new ExtraDataInfo("V1") }, "219x8", "1", null },
        };
        public readonly List<GridViewCtrlCellValueEventArgs> Validated = new();
        public readonly Form Form = new();
        public readonly SingleViewControl<LayoutView> Control = new() { Dock = DockStyle.Fill };
        public LayoutView View => (LayoutView)Control.ActiveView;

        public Host()
        {
            // Rows past the list, such as the new row, show empty.
            View.CellValueRequired += (s, e) => e.Value = e.RowIndex < Rows.Count ? Rows[e.RowIndex][e.ColumnIndex] : null;
            View.CellValueValidating += (s, e) => Validated.Add(e);
            View.ValuePushed += (s, e) => Rows[e.RowIndex][e.ColumnIndex] = e.Value;
            View.RowVerifying += delegate { };
            View.BeginEditCell += delegate { };
            View.LayoutViewRowPrePaint += delegate { };
            View.RowSelectedStateChanged += delegate { };
            Form.Controls.Add(Control);
            Form.Show();
            Control.PopulateGridViewData(View, new[] { 1, 2 });
        }
    }

    [Fact]
    public void HostValuesShowAndEditsGoBack()
    {
        var host = new Host();
        using (host.Form)
        {
            Assert.Equal("20", host.View[LayoutView.ColumnIndexNode, 1].FormattedValue);
            Assert.True(GridViewTests.Edit(host.View, LayoutView.ColumnIndexX, 1, "3.5"));
            Assert.Equal(3.5, host.Rows[1][LayoutView.ColumnIndexX]);
            Assert.True(GridViewTests.Edit(host.View, LayoutView.ColumnIndexNode, 0, "11"));
            Assert.Equal("11", host.Rows[0][LayoutView.ColumnIndexNode]);
        }
    }

    [Fact]
    public void TypedValuesAreCheckedBeforeTheHostGetsThem()
    {
        var host = new Host();
        using (host.Form)
        {
            LayoutView view = host.View;
            // An empty node is refused before CellValueValidating is raised, so the host records
            // nothing.
            Assert.False(GridViewTests.Edit(view, LayoutView.ColumnIndexNode, 1, ""));
            view.CancelEdit();
            Assert.Empty(host.Validated);
            // The host is asked with the typed text "2*3", while the value pushed is its result,
            // 6.0.
            Assert.True(GridViewTests.Edit(view, LayoutView.ColumnIndexX, 1, "2*3"));
            Assert.Equal("2*3", host.Validated.Last().Value);
            Assert.Equal(6.0, host.Rows[1][LayoutView.ColumnIndexX]);

            view.ColumnGroupDisplayMode = ColumnGroupDisplayMode.SafetyClass;
            Assert.False(GridViewTests.Edit(view, LayoutView.ColumnIndexLoadGroup, 1, "x"));
            view.CancelEdit();
            // The expected text is read from the library's own resources, so it follows their
            // wording and the current culture.
            string message = new System.Resources.ResourceManager("DataLib.Properties.Resources", typeof(LayoutView).Assembly).GetString("InvalidExpression");
            Assert.Equal((string.Format(message, "x"), true), (host.Validated.Last().Name, host.Validated.Last().Cancel));
            // Under SafetyClass the pushed value is the integer 2, not text.
            Assert.True(GridViewTests.Edit(view, LayoutView.ColumnIndexLoadGroup, 1, "2"));
            Assert.Equal(2, host.Rows[1][LayoutView.ColumnIndexLoadGroup]);

            // A seismic category is one of its labels, stored as its index (no label gave -1, which broke the painting).
            view.ColumnGroupDisplayMode = ColumnGroupDisplayMode.SeismCategory;
            Assert.False(GridViewTests.Edit(view, LayoutView.ColumnIndexLoadGroup, 1, "IV"));
            view.CancelEdit();
            Assert.True(GridViewTests.Edit(view, LayoutView.ColumnIndexLoadGroup, 1, "III"));
            Assert.Equal(3, host.Rows[1][LayoutView.ColumnIndexLoadGroup]);
        }
    }

    [Fact]
    public void CommentRowIsEditedInTheCommentDialog()
    {
        var host = new Host();
        using (host.Form)
        {
            // A third host row for the comment row. Its text sits in the node column of Rows[2].
            host.Rows.Add(new object[] { "Old comment", null, null, null, null, null, null, null, null, null });
            host.View.AddCommentRow(3);
            host.View.ShowComments = true;
            // BeginEdit on a comment row opens a modal dialog and returns only once it closes. The
            // timer therefore polls every 100 ms until the dialog appears, then stops and fills it
            // in.
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "EditCommentDialog");
                if (dialog == null) return;
                timer.Stop();
                Assert.Equal("Old comment", dialog.Controls.OfType<TextBox>().Single().Text);
                dialog.Controls.OfType<TextBox>().Single().Text = "New comment";
                dialog.AcceptButton.PerformClick();
            };
            timer.Start();
            host.View.CurrentCell = host.View[LayoutView.ColumnIndexNode, 2];
            host.View.BeginEdit(true);
            // Disposed only after BeginEdit returns, when the dialog is already closed.
            timer.Dispose();
            Assert.Equal("New comment", host.Rows[2][LayoutView.ColumnIndexNode]);
            Assert.Equal(new[] { 2 }, host.View.CommentRows.Select(r => r.Index));
        }
    }

    [Fact]
    public void HiddenCommentsKeepNoCurrentRowAndARefusedCommentInsertIsDropped()
    {
        var host = new Host();
        using (host.Form)
        {
            LayoutView view = host.View;
            view.ShowComments = true;
            view.AddCommentRow(3);
            view.AddCommentRow(4);
            view.CurrentCell = view[LayoutView.ColumnIndexNode, 2];
            // Hiding comments while a comment row is current must move the current row to a
            // visible one.
            view.ShowComments = false;
            Assert.True(view.CurrentRow.Visible);

            // The host refuses the current row, so the comment is not inserted and the next insert is a link row.
            view.CurrentCell = view[LayoutView.ColumnIndexNode, 1];
            bool refuse = true;
            view.RowVerifying += (s, e) => e.Cancel = refuse;
            ((ToolStripMenuItem)typeof(LayoutView).GetField("_itemInsertComment", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).PerformClick();
            refuse = false;
            // The link row lands at 2 and pushes the comment rows from 2 and 3 to 3 and 4.
            Assert.Equal(2, view.InsertRow(true));
            Assert.Equal(new[] { 3, 4 }, view.CommentRows.Select(r => r.Index));
        }
    }

    [Fact]
    public void DisplayModesSwapTheHeaders()
    {
        var host = new Host();
        using (host.Form)
        {
            LayoutView view = host.View;
            view.CoordinateSystem = CoordinateSystem.Spherical;
            view.ColumnGroupDisplayMode = ColumnGroupDisplayMode.SafetyClass;
            view.ColumnCommentDisplayMode = ColumnCommentDisplayMode.BranchLabel;
            Assert.Equal(new[] { "Fi", "Theta", "R", "Safety Class", "Branch" },
                new[] { LayoutView.ColumnIndexX, LayoutView.ColumnIndexY, LayoutView.ColumnIndexZ, LayoutView.ColumnIndexLoadGroup, LayoutView.ColumnIndexComment }.Select(i => view.Columns[i].HeaderText));
            view.ColumnGroupDisplayMode = ColumnGroupDisplayMode.SmallBorePipes;
            // This mode changes the column's type, not only its header.
            Assert.IsType<DataGridViewCheckBoxColumn>(view.Columns[LayoutView.ColumnIndexLoadGroup]);
            view.ResetDisplayMode();
            view.ResetUIState();
            Assert.Equal(new[] { "X", "Y", "Z", "Load Group", "Comment" },
                new[] { LayoutView.ColumnIndexX, LayoutView.ColumnIndexY, LayoutView.ColumnIndexZ, LayoutView.ColumnIndexLoadGroup, LayoutView.ColumnIndexComment }.Select(i => view.Columns[i].HeaderText));
        }
    }

    [Fact]
    public void RowWithTwoExtraDataEntriesIsTwoLinesTall()
    {
        var host = new Host();
        using (host.Form)
            Assert.Equal(2 * host.View.RowTemplate.Height, host.View.Rows[1].Height);
    }

    [Fact]
    public void HeaderDoubleClickSwitchesTheDisplayMode()
    {
        var host = new Host();
        using (host.Form)
        {
            LayoutView view = host.View;
            // A double click as Windows delivers it: the second press comes as WM_LBUTTONDBLCLK,
            // not as a button-down. wParam 1 marks the left button as held, and 0 marks its
            // release.
            void DoubleClick(int column)
            {
                System.Drawing.Rectangle header = view.GetCellDisplayRectangle(column, -1, false);
                // The middle of the header cell; row -1 is the column header.
                var point = new System.Drawing.Point(header.Left + header.Width / 2, header.Top + header.Height / 2);
                foreach (int message in new[] { 0x0201 /* WM_LBUTTONDOWN */, 0x0202, 0x0203 /* WM_LBUTTONDBLCLK */, 0x0202 /* WM_LBUTTONUP */ })
                    GridViewTests.Send(view, message, message == 0x0202 ? 0 : 1, point);
            }
            DoubleClick(LayoutView.ColumnIndexX);
            DoubleClick(LayoutView.ColumnIndexComment);
            Assert.Equal(new[] { "Fi", "Branch" }, new[] { view.Columns[LayoutView.ColumnIndexX].HeaderText, view.Columns[LayoutView.ColumnIndexComment].HeaderText });
            // The clicks sort nothing (Mono sorted a header clicked again in reverse): the rows keep their tags.
            DoubleClick(LayoutView.ColumnIndexComment);
            Assert.Equal(new object[] { 1, 2 }, view.Rows.Cast<DataGridViewRow>().Take(2).Select(r => r.Tag));
        }
    }

    [Fact]
    public void DisplayOptionsDialogSetsTheNumberFormats()
    {
        var host = new Host();
        using (host.Form)
        {
            int changed = 0;
            EventHandler onChanged = delegate { changed++; };
            // The event is static, so the handler is removed again before the asserts to keep it
            // from counting in other tests.
            LayoutView.DisplayOptionsChanged += onChanged;
            // The format is static and shared across tests, so it is saved here and set back
            // afterwards.
            string big = LibNet.BigNumberFormat;
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DisplayOptionsDialog");
                if (dialog == null) return;
                timer.Stop();
                // Setting the topmost spinner to 2 gives the format "#.##", with two optional
                // decimals. One OK raises the event once.
                dialog.Controls.OfType<NumericUpDown>().OrderBy(n => n.Top).First().Value = 2;
                dialog.AcceptButton.PerformClick();
            };
            timer.Start();
            ((ToolStripMenuItem)typeof(LayoutView).GetField("_itemAdditional", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.View)).PerformClick();
            timer.Dispose();
            LayoutView.DisplayOptionsChanged -= onChanged;
            Assert.Equal(("#.##", 1), (LibNet.BigNumberFormat, changed));
            LibNet.BigNumberFormat = big;
        }
    }

    [Fact]
    public void InsertPipeDialogShowsTheDirectionAndItsButtons()
    {
        using var dialog = new InsertPipeDialog();
        dialog.Show();
        var grid = dialog.Direction;
        // All visible columns fit the client width, and every button sits inside the dialog clear
        // of the grid.
        Assert.True(grid.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) <= grid.ClientSize.Width);
        Assert.All(dialog.Controls.OfType<Button>(), b => Assert.True(dialog.ClientRectangle.Contains(b.Bounds) && !grid.Bounds.IntersectsWith(b.Bounds)));
    }

    [Fact]
    public void FreshDirectionTakesOneComponentAndRefusesNone()
    {
        using var dialog = new InsertPipeDialog();
        dialog.Show();
        var grid = dialog.Direction;
        Assert.Equal("The direction is not defined: at least one component must be non-zero.", MaterialViewTests.ShownMessage(() => Assert.False(grid.ValidateDirection())));
        // Column 3 is Z: the edit leaves X and Y at 0 and makes Z 5, which is enough to pass.
        Assert.True(GridViewTests.Edit(grid, 3, 0, "5"));
        Assert.Equal((0.0, 0.0, 5.0), (grid.X, grid.Y, grid.Z));
        Assert.True(grid.ValidateDirection());
    }

    [Fact]
    public void MiniLayoutViewConvertsTheDirection()
    {
        // For (0, 3, 4): R = sqrt(0 + 9 + 16) = 5. Fi = 90 because X is 0 and Y is positive. Theta
        // = 53.1301 degrees, the angle whose tangent is 4/3.
        using var mini = new MiniLayoutView { Length = 1, X = 0, Y = 3, Z = 4 };
        mini.CoordinateSystem = CoordinateSystem.Spherical;
        Assert.Equal(new[] { "Fi", "Theta", "R" }, mini.Columns.Cast<DataGridViewColumn>().Skip(1).Select(c => c.HeaderText));
        Assert.Equal(new[] { 90.0, 53.1301, 5.0 }, new[] { mini.X, mini.Y, mini.Z }.Select(v => System.Math.Round(v, 4)));
        mini.CoordinateSystem = CoordinateSystem.Local;
        // After a pass through Local, the headers become dA, dH and dN and the values come back as
        // 0, 3 and 4. Rounding to 9 places absorbs the error of the trigonometric round trip.
        mini.CoordinateSystem = CoordinateSystem.Spherical;
        Assert.Equal(new[] { "dA", "dH", "dN" }, mini.Columns.Cast<DataGridViewColumn>().Skip(1).Select(c => c.HeaderText));
        Assert.Equal(new[] { 0.0, 3.0, 4.0 }, new[] { mini.X, mini.Y, mini.Z }.Select(v => System.Math.Round(v, 9)));
    }
}
