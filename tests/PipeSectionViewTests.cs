using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using DataLib;
using Xunit;

namespace Tests;

/// <summary>
/// Pipe sections with their standard bends, miters and tees (PipeSectionViewControl), driven as
/// the host drives it.
/// </summary>
public class PipeSectionViewTests
{
    /// <summary>
    /// Expected messages come from the library's own resource table.
    /// </summary>
    private static readonly ResourceManager Resources = new("DataLib.Properties.Resources", typeof(GridView).Assembly);

    /// <summary>
    /// The host keeps its objects by tag: sections 1 and 2, bends 11 and 12, miters 21 and 22, tee 31.
    /// </summary>
    private class Host
    {
        /// <summary>
        /// Values are kept in the types the columns push back: bend and miter column 1 as double,
        /// miter Nc as int, and the rest as float.
        /// </summary>
        public readonly Dictionary<int, object[]> Objects = new()
        {
            [1] = new object[] { "P1", 108f, 4f, 1f, 0f, "St20", 0f, 0f, 0f, 10f, 0f, "" },
            [2] = new object[] { "P2", 219f, 6f, 1f, 0f, "St20", 0f, 0f, 0f, 30f, 0f, "" },
            [11] = new object[] { "B1", 150.0, 5f, 2f, 90f, "P1", "" },
            [12] = new object[] { "B2", 300.0, 7f, 2f, 90f, "P2", "" },
            [21] = new object[] { "M1", 200.0, 3, 0f, 15f, "P1", "" },
            [22] = new object[] { "M2", 400.0, 4, 0f, 15f, "P2", "" },
            [31] = new object[] { "T1", 219f, 6f, 300f, "P1", 108f, 4f, 150f, 20f, "St20", "" },
        };
        public readonly List<(int tag, int column, object value)> Pushed = new();
        public readonly PipeSectionViewControl Control = new() { Dock = DockStyle.Fill };
        public readonly Form Form = new() { Width = 900, Height = 500 };

        public Host()
        {
            // One handler serves every grid because the tags of sections, bends, miters and tees
            // never overlap.
            GridViewCtrlCellValueEventHandler valueNeeded = (s, e) => e.Value = Objects.TryGetValue(e.Tag, out object[] v) ? v[e.ColumnIndex] : null;
            GridViewCtrlCellValueEventHandler valuePushed = (s, e) => Pushed.Add((e.Tag, e.ColumnIndex, e.Value));
            GridViewCtrlRowEventHandler row = (s, e) => { };
            DataGridViewRowEventHandler added = (s, e) => { };
            Control.PipeSectionValueNeeded += valueNeeded;
            Control.BendValueNeeded += valueNeeded;
            Control.MiterValueNeeded += valueNeeded;
            Control.TeeValueNeeded += valueNeeded;
            Control.PipeSectionValuePushed += valuePushed;
            Control.BendValuePushed += valuePushed;
            Control.MiterValuePushed += valuePushed;
            Control.PipeSectionCellValidating += (s, e) => { };
            Control.PipeSectionAdded += added;
            Control.BendAdded += added;
            Control.MiterAdded += added;
            Control.TeeAdded += added;
            // Each named event must exist and take GridViewCtrlRowEventHandler, or the reflection
            // call fails.
            foreach (var name in new[] { "PipeSectionDeleting", "BendDeleting", "MiterDeleting", "TeeDeleting", "RowValidating", "PipeSectionNeedToValidating",
                "BendNeedToValidating", "MiterNeedToValidating", "TeeNeedToValidating", "RowPrePaint", "EditPipeSectionMaterial", "EditPipeSectionCore",
                "EditBendSection", "EditMiterSection", "EditTee" })
                typeof(PipeSectionViewControl).GetEvent(name).AddEventHandler(Control, row);
            // Only section 1 has bends, miters and tees; for other sections the lists are left as
            // the control gives them.
            Control.CurrentPipeSectionChanged += (s, e) =>
            {
                if (e.Tag != 1) return;
                e.Bends = new[] { 11, 12 };
                e.Miters = new[] { 21, 22 };
                e.Tees = new[] { 31 };
            };
            Form.Controls.Add(Control);
            Form.Show();
            Control.PopulateSections(new[] { 1, 2 });
            // The tabs are filled for the current section only after the sections are populated.
            Control.RefreshViews(Control.CurrentSection);
            Application.DoEvents();
        }

        public DataGridView Grid(string name) => (DataGridView)Control.Controls.Find(name, true)[0];
    }

    [Fact]
    public void HostFillsSectionsAndTabsAndGetsTheEdits()
    {
        var host = new Host();
        using (host.Form)
        {
            Assert.Equal("P2", host.Grid("_pipeSectionView")[0, 1].FormattedValue);
            Assert.Equal("St20", host.Grid("_pipeSectionView")[5, 0].FormattedValue);
            Assert.Equal("B2", host.Grid("_bendView")[0, 1].FormattedValue);
            Assert.Equal("T1", host.Grid("_teeView")[0, 0].FormattedValue);
            Assert.True(MaterialViewTests.Edit(host.Grid("_bendView"), 1, 1, "2*160"));
            // "2*160" is evaluated and pushed to bend 12 as a double, 320.0.
            Assert.Equal((12, 1, (object)320.0), host.Pushed.Last());
        }
    }

    [Fact]
    public void MiterValuesArePushedInTheirColumnTypes()
    {
        var host = new Host();
        using (host.Form)
        {
            // The miters are on tab 1.
            host.Control.ActiveTab = 1;
            Assert.True(MaterialViewTests.Edit(host.Grid("_miterView"), SectionMiterView.ColNc, 0, "5"));
            Assert.True(MaterialViewTests.Edit(host.Grid("_miterView"), SectionMiterView.ColAngle, 0, "22.5"));
            // The array compares boxed values, so Nc must arrive as int 5 and the angle as float
            // 22.5.
            Assert.Equal(new (int, int, object)[] { (21, 2, 5), (21, 4, 22.5f) }, host.Pushed);
        }
    }

    /// <summary>
    /// A miter's Nc counts whole cuts: a fraction is refused (0.4 would be stored as 0 cuts); a
    /// bend's thickness, in the same column, may be a fraction.
    /// </summary>
    [Fact]
    public void MiterCutCountIsAWholeNumber()
    {
        var host = new Host();
        using (host.Form)
        {
            host.Control.ActiveTab = 1;
            foreach (string text in new[] { "2.5", "0.4" })
                Assert.Equal(string.Format(Resources.GetString("InvalidExpression"), text),
                    MaterialViewTests.ShownMessage(() => Assert.False(MaterialViewTests.Edit(host.Grid("_miterView"), SectionMiterView.ColNc, 0, text))));
            Assert.Empty(host.Pushed);
            host.Control.ActiveTab = 0;
            // Bend column 2 takes a fraction and pushes it as float.
            Assert.True(MaterialViewTests.Edit(host.Grid("_bendView"), 2, 0, "2.5"));
            Assert.Equal((11, 2, (object)2.5f), host.Pushed.Last());
        }
    }

    /// <summary>
    /// The host's miter page shows the grid alone, where the section name is typed into its cell.
    /// </summary>
    [Fact]
    public void SectionNameIsTypedIntoAMiterGridOfItsOwn()
    {
        var miters = new Dictionary<int, object[]> { [21] = new object[] { "M1", 200.0, 3, 0f, 15f, "P1", "" } };
        var view = new SectionMiterView { Dock = DockStyle.Fill, InDialog = true };
        view.CellValueNeeded += (s, e) => e.Value = miters[view.GetRowTag(e.RowIndex)][e.ColumnIndex];
        view.CellValuePushed += (s, e) => miters[view.GetRowTag(e.RowIndex)][e.ColumnIndex] = e.Value;
        using var form = new Form();
        form.Controls.Add(view);
        form.Show();
        view.AddRow(21);
        // Null means no message was shown.
        Assert.Null(MaterialViewTests.ShownMessage(() => Assert.True(MaterialViewTests.Edit(view, SectionMiterView.ColSection, 0, "P2"))));
        Assert.Equal("P2", miters[21][SectionMiterView.ColSection]);
    }

    [Fact]
    public void BadBendValuesAreRefusedWithTheMessage()
    {
        var host = new Host();
        using (host.Form)
        {
            DataGridView bends = host.Grid("_bendView");
            string Refused(int column, string text) => MaterialViewTests.ShownMessage(() => Assert.False(MaterialViewTests.Edit(bends, column, 0, text)));
            // Row 0 (B1) is edited, so "b2" clashes with B2 whatever its case.
            Assert.Equal(string.Format(Resources.GetString("MessageFieldIsRequired"), "Radius"), Refused(1, ""));
            Assert.Equal(string.Format(Resources.GetString("MsgStandardBendWithLabelAlreadyExists"), "b2"), Refused(0, "b2"));
            Assert.Equal(string.Format(Resources.GetString("MsgValueMustBeGreaterThan"), "0", "Thickness"), Refused(2, "-1"));
            Assert.Equal(string.Format(Resources.GetString("InvalidExpression"), "2*"), Refused(4, "2*"));
            Assert.Empty(host.Pushed);
        }
    }

    [Fact]
    public void DesignCodeHidesTheColumnsItDoesNotUse()
    {
        var host = new Host();
        using (host.Form)
        {
            host.Control.PipeSectionViewMode = PipeSectionViewMode.CodeASME;
            // Indices of the columns that are not visible.
            int[] Hidden(string grid) => host.Grid(grid).Columns.Cast<DataGridViewColumn>().Where(c => !c.Visible).Select(c => c.Index).ToArray();
            Assert.Equal(new[] { 4, 6, 7, 8, 10 }, Hidden("_pipeSectionView"));
            Assert.Equal(new[] { 3 }, Hidden("_bendView"));
            host.Control.PipeSectionViewMode = PipeSectionViewMode.ShowAllColumns;
            Assert.Empty(Hidden("_pipeSectionView"));
        }
    }
}
