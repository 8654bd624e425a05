using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DataLib;
using Xunit;
using static Tests.MaterialViewTests;

namespace Tests;

public class ExtraDataViewTests
{
    /// <summary>
    /// The host keeps its node data by tag (values in column order) and answers CellValueNeeded
    /// and CellValuePushed; the rows are filled before the control is shown.
    /// </summary>
    private static Dictionary<int, object[]> Host(GridView grid, params object[][] rows)
    {
        var host = new Dictionary<int, object[]>();
        // Rows whose tag the host lacks show empty cells instead of throwing.
        grid.CellValueNeeded += (s, e) => e.Value = host.TryGetValue(grid.GetRowTag(e.RowIndex), out object[] v) ? v[e.ColumnIndex] : null;
        grid.CellValuePushed += (s, e) => host[grid.GetRowTag(e.RowIndex)][e.ColumnIndex] = e.Value;
        for (int i = 0; i < rows.Length; i++)
        {
            // Tags start at 1. The CurrentRowChanged handlers below treat tag 0 as no row.
            host[i + 1] = rows[i];
            grid.AddRow(i + 1);
        }
        return host;
    }

    private static Form Show(Control control)
    {
        var form = new Form { Width = 900, Height = 400 };
        control.Dock = DockStyle.Fill;
        form.Controls.Add(control);
        form.Show();
        return form;
    }

    [Fact]
    public void HostFillsWeightsAndReceivesEdits()
    {
        var view = new WeightView();
        // Column 6 is the comment and column 4 may hold -1, which must show as "-1".
        var host = Host(view, new object[] { "10", 5f, 0f, 1f, 0f, null, "c1" }, new object[] { "20", 7.5f, 0f, 0f, -1f, null, "c2" });
        using (Show(view))
        {
            Assert.Equal("c2", view[6, 1].FormattedValue);
            Assert.Equal("-1", view[4, 1].FormattedValue);
            // Text is evaluated as an expression, so "2*6" reaches the host as float 12.
            Assert.True(Edit(view, 1, 1, "2*6"));
            Assert.Equal(12f, host[2][1]);
        }
    }

    public static IEnumerable<object[]> BadValues() => new[]
    {
        new object[] { new WeightView(), 1, "-1", "Weight must be greater than or equal to 0." },
        new object[] { new WeightView(), 0, "", "The field 'Node' is required." },
        new object[] { new WeldView(), 1, "1.2", "fi-b must be greater than 0 and less than or equal to 1." },
        new object[] { new WeldView(), 2, "x", "'x' is not a valid number or expression." },
        new object[] { new DynamicForceView(), 3, "/nonexistent/f.txt", "The file '/nonexistent/f.txt' was not found." },
        new object[] { new DynamicForceView(), 1, "", "The field 'Name' is required." },
        new object[] { new ValveView(), 3, "x", "'x' is not a valid number or expression." },
    };

    [Theory]
    [MemberData(nameof(BadValues))]
    public void BadValueIsRefusedWithMessage(GridView view, int column, string text, string message)
    {
        // Twenty empty values cover the widest view here, ValveView with 16 columns, so every
        // column index is in range.
        var host = Host(view, new object[20], new object[20]);
        using (Show(view))
        {
            Assert.Equal(message, ShownMessage(() => Assert.False(Edit(view, column, 0, text))));
            // A refused edit never reaches the host, so the value stays null.
            Assert.Null(host[1][column]);
        }
    }

    [Fact]
    public void WeldCommentMayBeCleared()
    {
        var view = new WeldView();
        var host = Host(view, new object[] { "10", 0.85f, 0.7f, null, null, "c1" });
        using (Show(view))
        {
            Assert.Null(ShownMessage(() => Assert.True(Edit(view, 5, 0, ""))));
            // Clearing is accepted and pushed, replacing "c1" with whatever empty value the view
            // stores.
            Assert.NotEqual("c1", host[1][5]);
        }
    }

    [Fact]
    public void MasterCheckBoxFollowsAndSetsTheRelativePathRows()
    {
        var control = new DynamicForceViewControl();
        var view = (DynamicForceView)control.ActiveView;
        var box = (CheckBox)control.Controls.Find("_checkBoxRelativePaths", true)[0];
        // Row 3 has no file but still takes part in the master box.
        var host = Host(view, new object[] { "10", "F1", 1f, "a.txt", true, null, null, null },
            new object[] { "20", "F2", 2f, "b.txt", false, null, null, null }, new object[] { "30", "F3", 3f, null, false, null, null, null });
        using (Show(control))
        {
            // The box follows the rows: one true and two false give Indeterminate.
            view.SetRelativePathState();
            Assert.Equal(CheckState.Indeterminate, box.CheckState);
            // The user's first click on the box.
            GridViewTests.Send(box, 0x0201 /* WM_LBUTTONDOWN */, 1, new System.Drawing.Point(5, 5));
            GridViewTests.Send(box, 0x0202 /* WM_LBUTTONUP */, 0, new System.Drawing.Point(5, 5));
            // From Indeterminate, one click sets every row, including the one with no file.
            Assert.Equal(new object[] { true, true, true }, new[] { host[1][4], host[2][4], host[3][4] });
            Assert.Equal(CheckState.Checked, box.CheckState);
        }
    }

    [Fact]
    public void DynamicForceGridEndsAtTheBottomOfItsControl()
    {
        var control = new DynamicForceViewControl();
        // The grid's bottom edge must meet the control's client height.
        using (Show(control))
            Assert.Equal(control.ClientSize.Height, control.ActiveView.Bottom);
    }

    [Fact]
    public void WeldViewShowsTheColumnsOfItsFirstMode()
    {
        var view = new WeldView { WeldViewMode = WeldViewMode.AsmeEn };
        using (Show(view))
            Assert.Equal((false, false, true), (view.Columns[WeldView.ColumnIndexFib].Visible, view.Columns[WeldView.ColumnIndexFws].Visible, view.Columns[WeldView.ColumnIndexType].Visible));
    }

    [Fact]
    public void ForceRowWithOnlyZeroForcesCannotBeLeft()
    {
        var control = new ForceViewControl();
        var modes = Host(control.ForceDataView);
        // Modes are keyed 11 and 12 so that force row tag t shows mode 10+t.
        modes[11] = new object[] { "M1", 1f, 0f, 0f, 0f, 0f, 0f };
        modes[12] = new object[] { "M2", 0f, 0f, 0f, 0f, 0f, 2f };
        control.ForceView.CurrentRowChanged += (s, e) =>
        {
            if (e.Tag != 0) control.PopulateGridViewData(control.ForceDataView, new[] { 10 + e.Tag });
        };
        control.ForceDataView.OnModeCountChanged(new ModeCountChangedEventArgs(2));
        Host(control.ForceView, new object[] { "10", null, "c1" }, new object[] { "20", null, "c2" });
        using (Show(control))
        {
            Assert.Equal("M1", control.ForceDataView[0, 0].FormattedValue);
            // This makes every force of M1 zero.
            Assert.True(Edit(control.ForceDataView, 1, 0, "0"));
            // Leaving the row is refused with this message, and the current row stays at 0.
            Assert.Equal("No forces or moments are defined for the mode 'M1'.", ShownMessage(() => control.ForceView.CurrentCell = control.ForceView[0, 1]));
            Assert.Equal(0, control.ForceView.CurrentRowIndex);
            // Any nonzero force lets the row be left. Row 2 then shows M2, with its 2 in column 6.
            Assert.True(Edit(control.ForceDataView, 3, 0, "5"));
            control.ForceView.CurrentCell = control.ForceView[0, 1];
            Assert.Equal("2", control.ForceDataView[6, 0].FormattedValue);
        }
    }

    [Fact]
    public void HostPopulatesShownForceControl()
    {
        var control = new ForceViewControl();
        // Index assignment adds data only. Rows appear once PopulateGridViewData is called.
        Host(control.ForceDataView)[11] = new object[] { "M1", 1f, 0f, 0f, 0f, 0f, 0f };
        Host(control.ForceView)[1] = new object[] { "10", null, "c1" };
        var reported = new List<int>();
        control.ForceView.CurrentRowChanged += (s, e) =>
        {
            reported.Add(e.Tag);
            if (e.Tag != 0) control.PopulateGridViewData(control.ForceDataView, new[] { 10 + e.Tag });
        };
        using (Show(control))
        {
            // Rows reported while the form is shown are dropped, so only the populate call is
            // counted.
            reported.Clear();
            // Populating the shown grid reports tag 1 once and fills mode 11 into the data grid,
            // with no message.
            Assert.Null(ShownMessage(() => control.PopulateGridViewData(control.ForceView, new[] { 1 })));
            Assert.Equal(new[] { 1 }, reported);
            Assert.Equal("M1", control.ForceDataView[0, 0].FormattedValue);
        }
    }

    [Fact]
    public void ValveTypeIsEditedByTheHostsDialog()
    {
        var view = new ValveView();
        // The type is stored as 5 and must show as "3-way", the text of the sixth item in the type
        // list.
        Host(view, new object[] { "10-20", 5, 1f, 2f, 3f, 4f, "DB1", 100f, 5f, 6f, 1f, 2f, 3f, 4f, null, null });
        var asked = new List<string>();
        view.CellBeginEdit += (s, e) => asked.Add($"{e.ColumnIndex} {view.Enabled}");
        using (Show(view))
        {
            Assert.Equal("3-way", view[1, 0].FormattedValue);
            view.CurrentCell = view[1, 0];
            // No in-place editor opens, and CellBeginEdit runs once with the view disabled.
            Assert.False(view.BeginEdit(true));
            Assert.Equal(new[] { "1 False" }, asked);
        }
    }

    [Fact]
    public void TeeViewShowsAsManyStressIndexesAsAsked()
    {
        var control = new TeeViewControl();
        Host(control.ReferencedTeeView, new object[] { "10", "Welded", "T100", 100f, 5f, 200f, 50f, 3f, 80f, "20", "12.5", null, null });
        using (Show(control))
        {
            Assert.Equal("T100", control.ReferencedTeeView[2, 0].FormattedValue);
            control.TeeView.StressIndexesCount = 3;
            // A count of 3 shows the three columns from ColIndexSi1 on and hides the fourth.
            Assert.True(control.TeeView.Columns[TeeView.ColIndexSi1 + 2].Visible);
            Assert.False(control.TeeView.Columns[TeeView.ColIndexSi1 + 3].Visible);
        }
    }
}
