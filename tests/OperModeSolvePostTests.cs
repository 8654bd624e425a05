using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using DataLib;
using Microsoft.VisualC.MFC;
using Xunit;

namespace Tests;

/// <summary>
/// Operating modes and load groups (OperModeViewControl); load cases, load sets and dynamic loads
/// (SolvePostViewControl), driven as the host drives them.
/// </summary>
public class OperModeSolvePostTests
{
    private static readonly ResourceManager Resources = new("DataLib.Properties.Resources", typeof(GridView).Assembly);

    private static string Res(string name) => Resources.GetString(name);

    private static T Show<T>(T control) where T : Control
    {
        var form = new Form { Width = 900, Height = 500 };
        control.Dock = DockStyle.Fill;
        form.Controls.Add(control);
        form.Show();
        Application.DoEvents();
        return control;
    }

    private static GridView Grid(Control control, string name) => (GridView)control.Controls.Find(name, true)[0];

    private static bool Edit(GridView grid, int column, int row, string text)
    {
        grid.CurrentCell = grid[column, row];
        grid.BeginEdit(true);
        grid.EditingControl.Text = text;
        return grid.CommitAndEndEdit();
    }

    /// <summary>
    /// Runs the edit and returns the text of the message box it shows (closed at once), or null.
    /// </summary>
    private static string Message(Func<bool> edit)
    {
        string text = null;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (box == null) return;
            text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            box.Close();
        };
        timer.Start();
        edit();
        timer.Dispose();
        return text;
    }

    private class OperModeHost
    {
        public readonly Dictionary<int, object[]> Modes = new() { [101] = new object[] { "Normal", 200000f }, [102] = new object[] { "Upset", 500f } };
        public readonly Dictionary<int, object[]> Groups = new()
        {
            [201] = new object[] { "G1", 1.5f, 250f, 1f, 0.5f, 100f, new KoValue(float.NaN) },
            [202] = new object[] { "G2", 2.5f, 300f, 2f, 0f, -1f, new KoValue(1.2f) },
        };
        public readonly Dictionary<int, object[]> Advanced = new() { [201] = new object[] { "G1", 10f, 20f, 30f, 40f, 50f }, [202] = new object[] { "G2", 11f, 21f, 31f, 41f, 51f } };
        public readonly List<(int tag, int column, object value)> Pushed = new();
        public readonly OperModeViewControl Control = new();

        public OperModeHost()
        {
            Control.OperModeValueNeeded += (s, e) => e.Value = Modes.TryGetValue(e.Tag, out object[] v) ? v[e.ColumnIndex] : null;
            Control.LoadGrouupGenValueNeeded += (s, e) => e.Value = Groups.TryGetValue(e.Tag, out object[] v) ? v[e.ColumnIndex] : null;
            Control.LoadGrouupAdvValueNeeded += (s, e) => e.Value = Advanced.TryGetValue(e.Tag, out object[] v) ? v[e.ColumnIndex] : null;
            Control.OperModeValuePushed += (s, e) => Pushed.Add((e.Tag, e.ColumnIndex, e.Value));
            Control.LoadGroupGenValuePushed += (s, e) => Pushed.Add((e.Tag, e.ColumnIndex, e.Value));
            Control.LoadGroupAdvValuePushed += (s, e) => Pushed.Add((e.Tag, e.ColumnIndex, e.Value));
            Control.CurrentOperModeChanged += (s, e) => { };
            Show(Control);
            Control.PopulateData(new[] { 101, 102 }, new[] { 201, 202 });
        }
    }

    [Fact]
    public void HostFillsModesAndLoadGroupsAndReceivesEdits()
    {
        var host = new OperModeHost();
        using (host.Control.FindForm())
        {
            GridView modes = Grid(host.Control, "_operModeView"), general = host.Control.LoadGroupViewGeneral, advanced = Grid(host.Control, "_loadGroupViewAdv");
            Assert.Equal("Upset", modes[0, 1].FormattedValue);
            Assert.Equal("Default", general[LoadGroupViewGeneral.ColumnKo, 0].FormattedValue);
            Assert.Equal("21", advanced[2, 1].FormattedValue);
            Assert.Equal(202, advanced.GetRowTag(1));
            Assert.True(Edit(general, LoadGroupViewGeneral.ColumnPress, 1, "2*3"));
            Assert.True(Edit(general, LoadGroupViewGeneral.ColumnKo, 1, "N/A"));
            Assert.True(Edit(advanced, 1, 0, "12.5"));
            Assert.Contains((202, LoadGroupViewGeneral.ColumnPress, (object)6f), host.Pushed);
            Assert.Contains(host.Pushed, p => p.tag == 202 && p.value is KoValue ko && ko.Value == -1f);
            Assert.Contains((201, 1, (object)12.5f), host.Pushed);
        }
    }

    [Theory]
    [InlineData(LoadGroupViewGeneral.ColumnLabel, "g1")]
    [InlineData(LoadGroupViewGeneral.ColumnPress, "")]
    [InlineData(LoadGroupViewGeneral.ColumnIns, "1-3")]
    [InlineData(LoadGroupViewGeneral.ColumnKo, "abc")]
    public void BadLoadGroupValueIsRefusedWithTheMessage(int column, string text)
    {
        var host = new OperModeHost();
        using (host.Control.FindForm())
        {
            GridView general = host.Control.LoadGroupViewGeneral;
            string header = general.Columns[column].HeaderText;
            string expected = column switch
            {
                LoadGroupViewGeneral.ColumnLabel => string.Format(Res("MsgLoadGroupWithAlreadyExists"), text, header),
                LoadGroupViewGeneral.ColumnPress => string.Format(Res("MessageFieldIsRequired"), header, header),
                LoadGroupViewGeneral.ColumnIns => string.Format(Res("MsgValueMustBeGreaterOrEqualTo"), "0", header),
                _ => Assert.Throws<FormatException>(() => float.Parse(text)).Message,
            };
            Assert.Equal(expected, Message(() => Edit(general, column, 1, text)));
            general.CancelEdit();
            Assert.Empty(host.Pushed);
        }
    }

    [Fact]
    public void DuplicateOperatingModeIsRefusedWithTheMessage()
    {
        var host = new OperModeHost();
        using (host.Control.FindForm())
        {
            GridView modes = Grid(host.Control, "_operModeView");
            Assert.Equal(string.Format(Res("MsgOperatingModeAlreadyExists"), "NORMAL", modes.Columns[0].HeaderText), Message(() => Edit(modes, 0, 1, "NORMAL")));
        }
    }

    [Fact]
    public void DesignCodeHidesAndLocksColumns()
    {
        var host = new OperModeHost();
        using (host.Control.FindForm())
        {
            GridView modes = Grid(host.Control, "_operModeView"), general = host.Control.LoadGroupViewGeneral, advanced = Grid(host.Control, "_loadGroupViewAdv");
            host.Control.OperModeViewStyle = OperModeViewStyle.PNAE_2022;
            Assert.False(modes.Columns[1].Visible);
            Assert.False(general.Columns[LoadGroupViewGeneral.ColumnTau].Visible);
            Assert.True(general.Columns[LoadGroupViewGeneral.ColumnKo].Visible);
            Assert.Equal(new[] { true, true, false, false }, new[] { 1, 2, 3, 5 }.Select(i => advanced.Columns[i].ReadOnly));
            host.Control.OperModeViewStyle = OperModeViewStyle.RD | OperModeViewStyle.ASME_NB;
            Assert.True(modes.Columns[1].Visible);
            Assert.True(general.Columns[LoadGroupViewGeneral.ColumnTau].Visible);
            Assert.False(general.Columns[LoadGroupViewGeneral.ColumnKo].Visible);
            Assert.Equal(new[] { true, true, false, true }, new[] { 1, 2, 3, 5 }.Select(i => advanced.Columns[i].ReadOnly));
        }
    }
}
