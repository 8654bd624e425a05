using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataLib;
using Xunit;
using static Tests.MaterialViewTests;

namespace Tests;

/// <summary>
/// BeamView, CreepView, FatigueView with its FatigueDataView, VelriZaToLicadView.
/// </summary>
public class SectionCurveViewsTests
{
    /// <summary>
    /// The host keeps two objects tagged 11 and 12 (name "X11"/"X12", numbers col + tag / 10,
    /// item and image indices 1),
    /// answers CellValueNeeded and writes down what is pushed back; the view is shown alone or in
    /// the given control.
    /// </summary>
    private static (Form form, List<string> pushed) Host(GridView view, Control control = null)
    {
        var pushed = new List<string>();
        view.Dock = DockStyle.Fill;
        view.CellValueNeeded += (s, e) =>
        {
            int tag = view.GetRowTag(e.RowIndex);
            // Tag 0, a row without a tag, gets null. Int columns get 1. Otherwise the value is
            // column plus tag / 10: column 1 of tag 12 is 1 + 1.2 = 2.2.
            e.Value = tag == 0 ? null : e.ColumnIndex == 0 ? "X" + tag : view.Columns[e.ColumnIndex].CellTemplate.ValueType == typeof(int) ? 1 : (object)(e.ColumnIndex + tag / 10f);
        };
        // Each record includes the runtime type name, so the tests check that values arrive typed.
        view.CellValuePushed += (s, e) => pushed.Add($"{view.GetRowTag(e.RowIndex)} {e.ColumnIndex} {e.Value} {e.Value.GetType().Name}");
        var form = new Form { Size = new Size(900, 300) };
        form.Controls.Add(control ?? view);
        form.Show();
        // Rows 0 and 1 carry tags 11 and 12.
        view.AddRow(11);
        view.AddRow(12);
        return (form, pushed);
    }

    [Fact]
    public void HostFillsBeamsAndReceivesEdits()
    {
        var view = new BeamView();
        var begun = new List<int>();
        view.CellBeginEdit += (s, e) => begun.Add(e.ColumnIndex);
        var (form, pushed) = Host(view);
        using (form)
        {
            Assert.Equal("X12", view[0, 1].FormattedValue);
            Assert.Equal("2.2", view[1, 1].FormattedValue);
            Assert.IsAssignableFrom<Image>(view[BeamView.ColIndexSection, 1].FormattedValue);
            Assert.True(Edit(view, 1, 0, "2*1.25"));
            // "2*1.25" reaches the host as a Single of 2.5.
            Assert.Equal("11 1 2.5 Single", pushed[0]);
            // The material is chosen by the host: the cell raises CellBeginEdit and does not edit.
            view.CurrentCell = view[BeamView.ColIndexMaterial, 1];
            Assert.False(view.BeginEdit(true));
            Assert.Equal(BeamView.ColIndexMaterial, begun[begun.Count - 1]);
        }
    }

    [Theory]
    [InlineData(typeof(BeamView), 0, "x12", "A section with the label 'x12' already exists.")]
    [InlineData(typeof(BeamView), 0, "", "The field 'Name' is required.")]
    [InlineData(typeof(BeamView), 0, "x12 ", "A section with the label 'x12' already exists.")]
    [InlineData(typeof(BeamView), 1, "-1", "Ax must be greater than 0.")]
    [InlineData(typeof(CreepView), 0, "x12", "A creep curve with the label 'x12' already exists.")]
    [InlineData(typeof(CreepView), 0, " x12", "A creep curve with the label 'x12' already exists.")]
    [InlineData(typeof(CreepView), 1, "0", "T0 must be greater than 0.")]
    [InlineData(typeof(FatigueView), 0, "x12", "An operating mode with the label 'x12' already exists.")]
    [InlineData(typeof(FatigueView), 0, "  ", "The field 'Name' is required.")]
    [InlineData(typeof(FatigueView), 1, "2*(", "'2*(' is not a valid number or expression.")]
    public void BadValueIsRefusedWithMessage(Type viewType, int column, string text, string message)
    {
        // Row 0 (X11) is edited, so "x12", with or without spaces, clashes with X12 in row 1.
        var view = (GridView)Activator.CreateInstance(viewType);
        var (form, pushed) = Host(view);
        using (form)
        {
            Assert.Equal(message, ShownMessage(() => Assert.False(Edit(view, column, 0, text))));
            Assert.Empty(pushed);
        }
    }

    [Fact]
    public void FatiguePointsFollowTheCurrentCurveAndKeepTheirOrder()
    {
        var points = new Dictionary<int, object[][]> { [11] = new[] { new object[] { 10, 500f }, new object[] { 1000, 300f }, new object[] { 100000, 100f } } };
        // Both curves share the same point arrays.
        points[12] = points[11];
        var control = new FatigueViewControl { Dock = DockStyle.Fill };
        var (data, fatigues) = (control.FatigueDataView, control.FatigueView);
        // One row per point plus the new row. Tag 0, the master's new row, leaves only the new
        // row.
        fatigues.CurrentRowChanged += (s, e) => data.RowCount = e.Tag == 0 ? 1 : points[e.Tag].Length + 1;
        data.CellValueNeeded += (s, e) => e.Value = points[fatigues.CurrentRowTag][e.RowIndex][e.ColumnIndex];
        var (form, pushed) = Host(fatigues, control);
        using (form)
        {
            data.CellValuePushed += (s, e) => pushed.Add($"point {e.RowIndex} {e.ColumnIndex} {e.Value} {e.Value.GetType().Name}");
            fatigues.CurrentCell = fatigues[0, 1];
            // Moving away and back raises CurrentRowChanged, so the points are filled for curve
            // 11.
            fatigues.CurrentCell = fatigues[0, 0];
            Assert.Equal("1000", data[0, 1].FormattedValue);
            // Cycles (an Int32 column) and the interpolation (an item index) reach the host typed.
            Assert.True(Edit(data, 0, 1, "2000"));
            Assert.Equal("point 1 0 2000 Int32", pushed[0]);
            fatigues.CurrentCell = fatigues[2, 0];
            fatigues.BeginEdit(true);
            ((ComboBox)fatigues.EditingControl).SelectedIndex = 2;
            Assert.True(fatigues.EndEdit());
            Assert.Equal("11 2 2 Int32", pushed[1]);
            // 5 cycles in row 1 is below the 10 in row 0. The data grid does not store pushed
            // values, so row 0 still holds 10.
            Assert.Equal("The values of Cycles should increase from row to row.", ShownMessage(() => Assert.False(Edit(data, 0, 1, "5"))));
            // 600 in row 1 exceeds the 500 in row 0.
            Assert.Equal("The values of Stress Amplitude should decrease from row to row.", ShownMessage(() => Assert.False(Edit(data, 1, 1, "600"))));
            // On the master's new row the points are locked.
            fatigues.CurrentCell = fatigues[0, 2];
            Assert.Equal(1, data.RowCount);
            data.CurrentCell = data[0, 0];
            Assert.False(data.BeginEdit(true));
            Assert.Equal(2, pushed.Count);
        }
    }

    [Fact]
    public void ExportMapIsPopulatedEditedAndExtended()
    {
        var types = new Dictionary<int, string> { [5] = "SUS", [6] = "OPE" };
        var events = new List<string>();
        var view = new VelriZaToLicadView { Dock = DockStyle.Fill };
        view.ValueNeeded += (s, e) =>
        {
            // Only tags 5 and 6 have a type, and the Sf value 1.5 shows with two decimals.
            e.Value = e.ColumnIndex == VelriZaToLicadView.ColumnType ? (types.TryGetValue(e.Tag, out string type) ? type : null) : e.ColumnIndex == VelriZaToLicadView.ColumnSf ? (object)1.5f : "L" + e.Tag;
            e.ReadOnly = e.Tag == 6 && e.ColumnIndex == VelriZaToLicadView.ColumnLoad2;
        };
        view.ValueValidating += (s, e) => { if (e.Cancel) events.Add(e.Name); };
        view.ValuePushed += (s, e) => events.Add($"pushed {e.Tag} {e.ColumnIndex} {e.Value}");
        // The new load arrives tagged with its row index (2); the host retags it to 7 before its
        // first value is pushed.
        view.LoadInserted += (s, e) => { events.Add($"inserted {e.Tag}"); view.SetRowTag(7, e.Tag); };
        view.LoadValidating += (s, e) => { };
        using var form = new Form { Size = new Size(700, 300) };
        form.Controls.Add(view);
        form.Show();
        view.PopulateData(new[] { 5, 6 });
        Assert.Equal("OPE", view[0, 1].FormattedValue);
        Assert.Equal("1.50", view[3, 1].FormattedValue);
        Assert.True(view[2, 1].ReadOnly);
        Assert.True(Edit(view, 3, 0, "2.5"));
        Assert.False(Edit(view, 3, 0, "abc"));
        view.CurrentCell = view[1, 2];
        // Row 2 is the new row, which has no type yet, so its column 1 is refused.
        Assert.Equal("The load type is not defined. Choose the type first.", ShownMessage(() => Assert.False(view.BeginEdit(true))));
        // A load added through the new row is announced once, before its first value.
        Assert.True(Edit(view, 0, 2, "EXP"));
        Assert.Equal(new[] { "pushed 5 3 2.5", "'abc' is not a valid number or expression.", "inserted 2", "pushed 7 0 EXP" }, events);
        Assert.Equal(7, view.GetRowTag(2));
    }
}
