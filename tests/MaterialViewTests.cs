using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DataLib;
using Win32Native;
using Xunit;

namespace Tests;

public class MaterialViewTests
{
    /// <summary>
    /// The host keeps two materials by tag and a T/E curve for each, answers the value-needed
    /// events and writes down what is pushed back.
    /// </summary>
    private static (Form form, MaterialViewControl control, List<string> pushed) ShowHostedControl(MaterialViewMode mode)
    {
        var names = new Dictionary<int, string> { [11] = "Steel 20", [12] = "08X18H10T" };
        // Tag 12 shares tag 11's curve arrays, so both materials show the same points.
        var curves = new Dictionary<int, float[][]> { [11] = new[] { new[] { 20f, 2e5f }, new[] { 100f, 1.9e5f } } };
        curves[12] = curves[11];
        var pushed = new List<string>();
        var control = new MaterialViewControl { Dock = DockStyle.Fill, MaterialViewMode = mode };
        // Column 0 is the name; every other material column reads "0.5".
        control.MaterialValueNeeded += (s, e) => e.Value = e.ColumnIndex == 0 ? names[e.Tag] : "0.5";
        control.MaterialValuePushed += (s, e) => pushed.Add($"material {e.Tag} {e.ColumnIndex} {e.Value}");
        control.CurrentMaterialChanged += (s, e) => { };
        // Columns past 1 read the value column, so one handler serves both curve grids whatever
        // their width.
        GridViewCtrlCellValueEventHandler curve = (s, e) => e.Value = curves[e.Tag][e.RowIndex][Math.Min(e.ColumnIndex, 1)];
        control.TEValueNeeded += curve;
        control.TWeldValueNeeded += curve;
        control.TEValuePushed += (s, e) => pushed.Add($"TE {e.Tag} {e.RowIndex} {e.ColumnIndex} {e.Value}");
        var form = new Form { Size = new Size(900, 600) };
        form.Controls.Add(control);
        form.Show();
        control.PopulateMaterials(new[] { 11, 12 });
        // Two rows in each curve grid; more would read past the two points and throw.
        control.TECount = 2;
        control.TWeldCount = 2;
        return (form, control, pushed);
    }

    private static DataGridView Grid(Control control, string name) => (DataGridView)control.Controls.Find(name, true)[0];

    /// <summary>
    /// Unlike GridViewTests.Edit, a refused value is cancelled here, so the grid is never left in
    /// edit mode.
    /// </summary>
    internal static bool Edit(DataGridView grid, int column, int row, string text)
    {
        grid.CurrentCell = grid[column, row];
        grid.BeginEdit(true);
        grid.EditingControl.Text = text;
        if (grid.EndEdit()) return true;
        grid.CancelEdit();
        return false;
    }

    /// <summary>
    /// Runs the action and returns the text of the message box it showed (closed at once), or null.
    /// </summary>
    internal static string ShownMessage(Action action)
    {
        string text = null;
        // The message box is modal, so the action returns only after the box is closed. Every 50
        // ms the timer looks for the box, reads its text from a private field and closes it.
        using var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms)
                if (form.GetType().Name == "MessageBoxForm")
                {
                    text = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    form.Close();
                    break;
                }
        };
        // The timer runs until the method returns, so every box the action shows is closed, and
        // the text kept is the last one's.
        timer.Start();
        action();
        return text;
    }

    [Fact]
    public void HostFillsMaterialsAndCurvesAndReceivesEdits()
    {
        var (form, control, pushed) = ShowHostedControl(MaterialViewMode.ASME);
        using (form)
        {
            DataGridView materials = Grid(control, "_materialView"), te = Grid(control, "_diagramTE");
            Assert.Equal("08X18H10T", materials[0, 1].FormattedValue);
            // 1.9e5 is shown as 190000, without an exponent.
            Assert.Equal("190000", te[1, 1].FormattedValue);
            Assert.True(Edit(te, 1, 0, "2.05e5"));
            // The edit goes to tag 11, the material that is current after population.
            Assert.Equal("TE 11 0 1 205000", pushed[pushed.Count - 1]);
            Assert.True(Edit(materials, 4, 1, "7.9e3"));
            Assert.Equal("material 12 4 7900", pushed[pushed.Count - 1]);
        }
    }

    /// <summary>
    /// The label check trims and ignores case: "steel 20 " clashes with "Steel 20", and the message
    /// quotes the trimmed label. Bounds depend on the mode: M may be 0 under PNAE but not under
    /// ASME_NB.
    /// </summary>
    [Theory]
    [InlineData(MaterialViewMode.ASME, "_diagramTE", 1, "-1", "E must be greater than 0.")]
    [InlineData(MaterialViewMode.ASME, "_diagramTE", 1, "", "The field 'E' is required.")]
    [InlineData(MaterialViewMode.ASME, "_diagramTE", 0, "2*(", "'2*(' is not a valid number or expression.")]
    [InlineData(MaterialViewMode.ASME_B311, "_diagramTSt", 1, "1.2", "WLD must be greater than or equal to 0.5 and less than or equal to 1.0.")]
    [InlineData(MaterialViewMode.ASME, "_materialView", 0, "steel 20", "A material with the label 'steel 20' already exists.")]
    [InlineData(MaterialViewMode.ASME, "_materialView", 0, "steel 20 ", "A material with the label 'steel 20' already exists.")]
    [InlineData(MaterialViewMode.ASME, "_materialView", 6, "1.5", "Mu must be greater than or equal to 0 and less than or equal to 1.")]
    [InlineData(MaterialViewMode.PNAE, "_materialView", 7, "-1", "M must be greater than or equal to 0.")]
    [InlineData(MaterialViewMode.ASME_NB, "_materialView", 7, "0", "M must be greater than 0.")]
    public void BadValueIsRefusedWithMessage(MaterialViewMode mode, string gridName, int column, string text, string message)
    {
        var (form, control, pushed) = ShowHostedControl(mode);
        using (form)
        {
            Assert.Equal(message, ShownMessage(() => Assert.False(Edit(Grid(control, gridName), column, 1, text))));
            // A refused value never reaches the host.
            Assert.Empty(pushed);
        }
    }

    [Fact]
    public void FirstModeSetChoosesColumnsAndTabs()
    {
        var (form, control, _) = ShowHostedControl(MaterialViewMode.PNAE);
        using (form)
        {
            var tabs = (TabControl)control.Controls.Find("_tabControl", true)[0];
            // PNAE hides column 2, shows column 7 and keeps a single tab; EN adds a second tab.
            Assert.False(Grid(control, "_materialView").Columns[2].Visible);
            Assert.True(Grid(control, "_materialView").Columns[7].Visible);
            Assert.Equal(1, tabs.TabCount);
            control.MaterialViewMode = MaterialViewMode.EN;
            Assert.Equal(2, tabs.TabCount);
        }
    }

    [Fact]
    public void OpensEmptyWithoutAddingRowsOrEditing()
    {
        var events = new List<string>();
        var control = new MaterialViewControl { Dock = DockStyle.Fill };
        control.MaterialAdded += (s, e) => events.Add("MaterialAdded");
        control.TERowAdded += (s, e) => events.Add("TERowAdded");
        control.CurrentMaterialChanged += (s, e) => { };
        using var form = new Form();
        form.Controls.Add(control);
        form.Show();
        // Lets pending messages run before the check, as after a real show.
        Application.DoEvents();
        var grid = Grid(control, "_diagramTE");
        // Mono sends WM_USER + 1 when the pointer enters a window.
        NativeMethods.SendMessage(grid.Handle, WinConst.WM_USER + 1, IntPtr.Zero, IntPtr.Zero);
        Assert.False(grid.IsCurrentCellInEditMode);
        // With no material, a curve point cannot be added.
        grid.CurrentCell = grid[0, 0];
        // Refused without raising MaterialAdded or TERowAdded.
        Assert.False(grid.BeginEdit(true));
        Assert.Empty(events);
    }
    internal static DiagramEditForm CurveDialog()
    {
        // Points (20, 150) and (100, 140), with Tau 1.5.
        var dialog = new DiagramEditForm(2, 0, false);
        dialog.TempList.AddRange(new[] { 20f, 100f });
        dialog.ValueList.AddRange(new[] { 150f, 140f });
        dialog.DataName = "Sa";
        dialog.Tau = 1.5f;
        return dialog;
    }

    [Fact]
    public void CurveDialogIsFilledEditedAndReadBack()
    {
        using DiagramEditForm dialog = CurveDialog();
        using var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            // Stopped first so the edits run once, inside the modal loop that ShowDialog starts.
            timer.Stop();
            Edit(Grid(dialog, "_dataGridView"), 1, 1, "130");
            ((TextBox)dialog.Controls.Find("_textBox1", true)[0]).Text = "2.5";
            ((Button)dialog.AcceptButton).PerformClick();
        };
        timer.Start();
        Assert.Equal(DialogResult.OK, dialog.ShowDialog());
        Assert.Equal(new[] { 150f, 130f }, dialog.ValueList);
        Assert.Equal(2.5f, dialog.Tau);
        Assert.Equal("Edit diagram: Sa", dialog.Text);
    }

    [Fact]
    public void CurveDialogKeepsAFractionalTauUnderACommaCulture()
    {
        // de-DE writes decimals with a comma, yet accepting the untouched dialog must still give
        // back 1.5.
        GridViewTests.InCulture("de-DE", () =>
        {
            using DiagramEditForm dialog = CurveDialog();
            dialog.Show();
            ((Button)dialog.AcceptButton).PerformClick();
            Assert.Equal((DialogResult.OK, 1.5f), (dialog.DialogResult, dialog.Tau));
        });
    }

    /// <summary>
    /// Rows are checked when the current cell leaves them. The 20 equals the first temperature, and
    /// the 160 is above the 150 before it.
    /// </summary>
    [Theory]
    [InlineData(0, "20", "The values of Temperature must be in ascending order.")]
    [InlineData(1, "160", "The values of Sa must not increase.")]
    [InlineData(1, "0", "The string you have input is invalid. Please enter a valid value.")]
    [InlineData(1, "abc", "Input string was not in a correct format.")]
    public void CurveDialogRefusesBadPoint(int column, string text, string message)
    {
        using DiagramEditForm dialog = CurveDialog();
        dialog.Show();
        DataGridView grid = Grid(dialog, "_dataGridView");
        Assert.Equal(message, ShownMessage(() =>
        {
            Edit(grid, column, 1, text);
            grid.CurrentCell = grid[0, 0];
        }));
    }

    [Fact]
    public void CurveDialogKeepsOpenOnZeroTau()
    {
        using DiagramEditForm dialog = CurveDialog();
        dialog.Show();
        ((TextBox)dialog.Controls.Find("_textBox1", true)[0]).Text = "0";
        Assert.Equal("The string you have input is invalid. Please enter a valid value.", ShownMessage(((Button)dialog.AcceptButton).PerformClick));
        Assert.Equal(DialogResult.None, dialog.DialogResult);
    }
    /// <summary>
    /// Opens the protected mouse handlers to the test; MouseButtons.None means a move.
    /// </summary>
    private sealed class DraggedTablePanel : TablePanel
    {
        public void Mouse(MouseButtons button, Point location, bool down)
        {
            var e = new MouseEventArgs(button, 1, location.X, location.Y, 0);
            if (button == MouseButtons.None) OnMouseMove(e);
            else if (down) OnMouseDown(e);
            else OnMouseUp(e);
        }
    }

    [Fact]
    public void DraggingTheGapMovesWidthBetweenColumns()
    {
        var panel = new DraggedTablePanel { Dock = DockStyle.Fill, ColumnCount = 2 };
        panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
        panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
        panel.Controls.Add(new TextBox { Dock = DockStyle.Fill }, 0, 0);
        panel.Controls.Add(new TextBox { Dock = DockStyle.Fill }, 1, 0);
        using var form = new Form { ClientSize = new Size(400, 100) };
        form.Controls.Add(panel);
        form.Show();
        // The gap between the two 50 percent columns.
        var gap = new Point(panel.Width / 2, 10);
        // Over the gap the pointer shows the split cursor; elsewhere over the panel (its left
        // margin here) the cursor of the moment, such as the wait cursor, is left as it is.
        const int WM_SETCURSOR = 0x20, HTCLIENT = 1, WM_MOUSEMOVE = 0x200;
        try
        {
            Cursor.Current = Cursors.WaitCursor;
            panel.Mouse(MouseButtons.None, new Point(1, 10), false);
            // For WM_SETCURSOR, the hit-test code goes in the low word of lParam and the mouse
            // message in the high word, so they are passed as X and Y.
            GridViewTests.Send(panel, WM_SETCURSOR, (int)panel.Handle, new Point(HTCLIENT, WM_MOUSEMOVE));
            Assert.Same(Cursors.WaitCursor, Cursor.Current);
            panel.Mouse(MouseButtons.None, gap, false);
            GridViewTests.Send(panel, WM_SETCURSOR, (int)panel.Handle, new Point(HTCLIENT, WM_MOUSEMOVE));
            Assert.Equal(Cursors.VSplit.Handle, Cursor.Current.Handle);
        }
        finally
        {
            // Restored even on failure, because the cursor outlives the test.
            Cursor.Current = Cursors.Default;
        }
        panel.Mouse(MouseButtons.Left, gap, true);
        panel.Mouse(MouseButtons.None, new Point(gap.X + 40, 10), false);
        panel.Mouse(MouseButtons.Left, new Point(gap.X + 40, 10), false);
        // A 40-pixel drag on a 400-pixel panel moves 10 percent, so 50/50 becomes 60/40.
        Assert.Equal(60f, panel.ColumnStyles[0].Width, 0);
        Assert.Equal(40f, panel.ColumnStyles[1].Width, 0);
    }
}
