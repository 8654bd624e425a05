using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using DataLib;
using Microsoft.VisualC.MFC;
using Xunit;
using static Tests.GridViewTests;

namespace Tests;

/// <summary>
/// Operating modes and load groups (OperModeViewControl); load cases, load sets and dynamic loads
/// (SolvePostViewControl), driven as the host drives them.
/// </summary>
public class OperModeSolvePostTests
{
    /// <summary>
    /// Expected messages are formatted from the same resource table the library uses, so the
    /// assertions do not fix their wording.
    /// </summary>
    private static readonly ResourceManager Resources = new("DataLib.Properties.Resources", typeof(GridView).Assembly);

    private static string Res(string name) => Resources.GetString(name);

    /// <summary>
    /// Dock Fill sizes the control with the form, and DoEvents lets the queued show and layout
    /// messages run before a test touches the grids. The caller disposes the form through FindForm.
    /// </summary>
    private static T Show<T>(T control) where T : Control
    {
        var form = new Form { Width = 900, Height = 500 };
        control.Dock = DockStyle.Fill;
        form.Controls.Add(control);
        form.Show();
        Application.DoEvents();
        return control;
    }

    /// <summary>
    /// Searches all children by control name; it throws if no control has that name.
    /// </summary>
    private static GridView Grid(Control control, string name) => (GridView)control.Controls.Find(name, true)[0];

    private class OperModeHost
    {
        /// <summary>
        /// Tag to record: column 0 the label, column 1 a number.
        /// </summary>
        public readonly Dictionary<int, object[]> Modes = new() { [101] = new object[] { "Normal", 200000f }, [102] = new object[] { "Upset", 500f } };
        /// <summary>
        /// Group 201's KoValue(NaN) is the one expected to show as "Default" in the Ko column.
        /// </summary>
        public readonly Dictionary<int, object[]> Groups = new()
        {
            [201] = new object[] { "G1", 1.5f, 250f, 1f, 0.5f, 100f, new KoValue(float.NaN) },
            [202] = new object[] { "G2", 2.5f, 300f, 2f, 0f, -1f, new KoValue(1.2f) },
        };
        /// <summary>
        /// Row of tag 202, column 2, holds 21f, which shows as "21".
        /// </summary>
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
            // Populated only after the form is shown, as the host does. 101 and 102 become mode
            // rows 0 and 1; 201 and 202 become group rows 0 and 1 in both group grids.
            Control.PopulateData(new[] { 101, 102 }, new[] { 201, 202 });
        }
    }

    [Fact]
    public void HostFillsModesAndLoadGroupsAndReceivesEdits()
    {
        var host = new OperModeHost();
        // Disposing the form disposes the control with it at the end of each test.
        using (host.Control.FindForm())
        {
            GridView modes = Grid(host.Control, "_operModeView"), general = host.Control.LoadGroupViewGeneral, advanced = Grid(host.Control, "_loadGroupViewAdv");
            Assert.Equal("Upset", modes[0, 1].FormattedValue);
            Assert.Equal("Default", general[LoadGroupViewGeneral.ColumnKo, 0].FormattedValue);
            Assert.Equal("21", advanced[2, 1].FormattedValue);
            Assert.Equal(202, advanced.GetRowTag(1));
            // The cell takes an expression: "2*3" reaches the host as 6f.
            Assert.True(Edit(general, LoadGroupViewGeneral.ColumnPress, 1, "2*3"));
            // "N/A" in the Ko column is pushed as KoValue(-1), not as text.
            Assert.True(Edit(general, LoadGroupViewGeneral.ColumnKo, 1, "N/A"));
            Assert.True(Edit(advanced, 1, 0, "12.5"));
            // The value is cast to object so the tuple matches the list's element type; the boxed
            // 6f compares by Equals.
            Assert.Contains((202, LoadGroupViewGeneral.ColumnPress, (object)6f), host.Pushed);
            Assert.Contains(host.Pushed, p => p.tag == 202 && p.value is KoValue ko && ko.Value == -1f);
            Assert.Contains((201, 1, (object)12.5f), host.Pushed);
        }
    }

    [Theory]
    [InlineData(LoadGroupViewGeneral.ColumnLabel, "g1")]
    [InlineData(LoadGroupViewGeneral.ColumnLabel, " g1")]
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
            // Row 1 (G2) is edited, so a label equal to G1 in another case or with spaces still
            // clashes with row 0. The Ko text gets the message float.Parse throws for the same
            // input.
            string expected = column switch
            {
                LoadGroupViewGeneral.ColumnLabel => string.Format(Res("MsgLoadGroupWithAlreadyExists"), text.Trim(), header),
                LoadGroupViewGeneral.ColumnPress => string.Format(Res("MessageFieldIsRequired"), header, header),
                LoadGroupViewGeneral.ColumnIns => string.Format(Res("MsgValueMustBeGreaterOrEqualTo"), "0", header),
                _ => Assert.Throws<FormatException>(() => float.Parse(text)).Message,
            };
            Assert.Equal(expected, MaterialViewTests.ShownMessage(() => Edit(general, column, 1, text)));
            // Drops the refused text still in the cell.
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
            // "NORMAL" on row 1 clashes with "Normal" on row 0. The message keeps the case as
            // typed.
            Assert.Equal(string.Format(Res("MsgOperatingModeAlreadyExists"), "NORMAL", modes.Columns[0].HeaderText), MaterialViewTests.ShownMessage(() => Edit(modes, 0, 1, "NORMAL")));
        }
    }

    [Fact]
    public void DesignCodeHidesAndLocksColumns()
    {
        var host = new OperModeHost();
        using (host.Control.FindForm())
        {
            GridView modes = Grid(host.Control, "_operModeView"), general = host.Control.LoadGroupViewGeneral, advanced = Grid(host.Control, "_loadGroupViewAdv");
            // Under PNAE_2022, mode column 1 and Tau are hidden and Ko is shown. In the advanced
            // grid, columns 1 and 2 are locked and 3 and 5 are editable.
            host.Control.OperModeViewStyle = OperModeViewStyle.PNAE_2022;
            Assert.False(modes.Columns[1].Visible);
            Assert.False(general.Columns[LoadGroupViewGeneral.ColumnTau].Visible);
            Assert.True(general.Columns[LoadGroupViewGeneral.ColumnKo].Visible);
            Assert.Equal(new[] { true, true, false, false }, new[] { 1, 2, 3, 5 }.Select(i => advanced.Columns[i].ReadOnly));
            // Styles combine as flags. With RD and ASME_NB, advanced column 5 is locked as well.
            host.Control.OperModeViewStyle = OperModeViewStyle.RD | OperModeViewStyle.ASME_NB;
            Assert.True(modes.Columns[1].Visible);
            Assert.True(general.Columns[LoadGroupViewGeneral.ColumnTau].Visible);
            Assert.False(general.Columns[LoadGroupViewGeneral.ColumnKo].Visible);
            Assert.Equal(new[] { true, true, false, true }, new[] { 1, 2, 3, 5 }.Select(i => advanced.Columns[i].ReadOnly));
        }
    }

    [Fact]
    public void NewLoadGroupIsMirroredInTheAdvancedGrid()
    {
        var host = new OperModeHost();
        // The host gives the new row tag 203 and an all-null record, so 203 is among the group
        // keys afterwards.
        host.Control.LoadGroupAdded += (s, e) => { e.Row.Tag = 203; host.Groups[203] = new object[7]; };
        host.Control.LoadGroupDeleting += (s, e) => host.Groups.Remove(e.Tag);
        using (host.Control.FindForm())
        {
            GridView general = host.Control.LoadGroupViewGeneral, advanced = Grid(host.Control, "_loadGroupViewAdv");
            // Row 2 is the new row, so typing there adds a group.
            Assert.True(Edit(general, LoadGroupViewGeneral.ColumnLabel, 2, "G3"));
            Assert.Equal(203, advanced.GetRowTag(2));
            Assert.Contains((203, LoadGroupViewGeneral.ColumnLabel, (object)"G3"), host.Pushed);
            // The flag is static. It is off so no confirmation stops the delete, and it is set
            // back for the other tests.
            GridView.ConfirmDeletingRow = false;
            // Row 0 (tag 201) is the row deleted.
            general.CurrentCell = general[0, 0];
            Assert.True(general.DeleteRows());
            GridView.ConfirmDeletingRow = true;
            Assert.Equal(new[] { 202, 203 }, host.Groups.Keys.OrderBy(k => k));
            // The advanced grid drops the same tag, and its rows shift up.
            Assert.Equal(new[] { 202, 203 }, new[] { 0, 1 }.Select(advanced.GetRowTag));
        }
    }

    [Fact]
    public void HostMayLeaveOperModeEventsUnanswered()
    {
        var control = Show(new OperModeViewControl());
        using (control.FindForm())
        {
            control.PopulateData(new[] { 101, 102 }, new[] { 201, 202 });
            GridView modes = Grid(control, "_operModeView"), general = control.LoadGroupViewGeneral;
            modes.CurrentCell = modes[0, 1];
            Assert.True(Edit(modes, 0, 1, "Upset"));
            Assert.True(Edit(general, LoadGroupViewGeneral.ColumnLabel, 2, "G3"));
            // With no handlers at all, the advanced grid still mirrors the added group.
            Assert.Equal(3, Grid(control, "_loadGroupViewAdv").RowCount);
        }
    }

    /// <summary>
    /// Rows are tagged by index; SolvePostViewControl raises its events without a null check, so
    /// the host subscribes to every one its calls raise.
    /// </summary>
    private class SolveHost : ICommandSource
    {
        /// <summary>
        /// Case column 9, set column 4 and load column 10 are the notes. Set column 3 lists the
        /// load cases. The second load is all null, so it has no type.
        /// </summary>
        public readonly List<object[]> Cases = new() { new object[] { "PRIM", "Normal", "G1", "", true, "", false, true, false, "first" }, new object[] { "SUS", "Upset", "G2", "", false, "", true, false, true, "second" } };
        public readonly List<object[]> Sets = new() { new object[] { "SUM", "ABS", true, "LC1+LC2", "sum" }, new object[] { "MAX", "SRSS", false, "LC1", "max" } };
        public readonly List<object[]> Loads = new() { new object[] { "RSM", "LC1", "S1", null, "0.05", "", "", "", false, "TH", "rsm" }, new object[11] };
        public readonly List<string> Events = new();
        public readonly Dictionary<uint, CommandHandler> Commands = new();
        public readonly Dictionary<uint, CommandUIHandler> CommandUIs = new();
        public readonly SolvePostViewControl Control = new();

        public SolveHost()
        {
            // A row index past the list, such as the new row, gets null for every cell.
            Control.LoadCaseValueNeeded += (s, e) => e.Value = Cases.ElementAtOrDefault(e.Tag)?[e.ColumnIndex];
            Control.LoadSetValueNeeded += (s, e) => e.Value = Sets.ElementAtOrDefault(e.Tag)?[e.ColumnIndex];
            Control.DynamicLoadValueNeeded += (s, e) => e.Value = Loads.ElementAtOrDefault(e.Tag)?[e.ColumnIndex];
            Control.LoadCaseValuePushed += (s, e) => Events.Add($"LC pushed {e.Tag} {e.ColumnIndex} {e.Value}");
            Control.LoadSetValuePushed += (s, e) => Events.Add($"LS pushed {e.Tag} {e.ColumnIndex} {e.Value}");
            Control.DynamicLoadValuePushed += (s, e) => Events.Add($"LD pushed {e.Tag} {e.ColumnIndex} {e.Value}");
            // Inserting and removing at the row index keeps list positions equal to row indices.
            Control.LoadCaseInserted += (s, e) => Cases.Insert(e.RowIndex, new object[] { "OCC", "Normal", "", "", false, "", false, false, false, "new" });
            Control.LoadCaseDeleting += (s, e) => Cases.RemoveAt(e.RowIndex);
            // Refuses a set whose column 3 is null.
            Control.LoadSetValidating += (s, e) => { e.Cancel = Sets[e.RowIndex][3] == null; e.ErrorText = "no load set"; };
            Control.SolveViewInitializeIditingControl += (s, e) => { };
            Control.PostViewInitializeIditingControl += (s, e) => { };
            Control.DynamicLoadViewInitializeIditingControl += (s, e) => { };
            Control.ModalCombButtonClick += (s, e) => { };
            Show(Control);
            Control.LoadCaseCount = Cases.Count;
            Control.LoadSetCount = Sets.Count;
            Control.DynamicLoadsCount = Loads.Count;
            // Initialize registers the control's command handlers in Commands and CommandUIs.
            Control.Initialize(this);
        }

        public void AddCommandHandler(uint cmdID, CommandHandler cmdHandler) => Commands[cmdID] = cmdHandler;
        /// <summary>
        /// Every id in the inclusive range gets the same handler, so a lookup by a single id finds
        /// it.
        /// </summary>
        public void AddCommandRangeHandler(uint cmdIDMin, uint cmdIDMax, CommandHandler cmdHandler) { for (uint id = cmdIDMin; id <= cmdIDMax; id++) Commands[id] = cmdHandler; }
        public void AddCommandUIHandler(uint cmdID, CommandUIHandler cmdUIHandler) => CommandUIs[cmdID] = cmdUIHandler;
        public void AddCommandRangeUIHandler(uint cmdIDMin, uint cmdIDMax, CommandUIHandler cmdUIHandler) { for (uint id = cmdIDMin; id <= cmdIDMax; id++) CommandUIs[id] = cmdUIHandler; }

        /// <summary>
        /// Runs the registered UI handler for the id; it throws if none was registered.
        /// </summary>
        public bool Enabled(uint cmdID)
        {
            var ui = new CommandUI();
            CommandUIs[cmdID](cmdID, ui);
            return ui.Enabled;
        }

        private class CommandUI : ICommandUI
        {
            public bool Enabled { get; set; }
        }
    }

    [Fact]
    public void HostFillsLoadCasesSetsAndDynamicLoadsAndReceivesEdits()
    {
        var host = new SolveHost();
        using (host.Control.FindForm())
        {
            GridView cases = Grid(host.Control, "_solveGridView"), sets = Grid(host.Control, "_postView"), loads = Grid(host.Control, "_dynamicLoadView");
            Assert.Equal((2, 2, 2), (host.Control.LoadCaseCount, host.Control.LoadSetCount, host.Control.DynamicLoadsCount));
            Assert.Equal(("second", "LC1+LC2", "rsm"), (cases[9, 1].FormattedValue, sets[3, 0].FormattedValue, loads[10, 0].FormattedValue));
            // Row headers are a prefix plus the 1-based row number: case row 1 is "LC2".
            Assert.Equal(("LC2", "LS1", "LD2"), (cases.Rows[1].HeaderCell.FormattedValue, sets.Rows[0].HeaderCell.FormattedValue, loads.Rows[1].HeaderCell.FormattedValue));
            Assert.True(Edit(cases, 9, 0, "changed"));
            Assert.True(Edit(sets, 3, 1, "LC2"));
            Assert.Contains("LC pushed 0 9 changed", host.Events);
            Assert.Contains("LS pushed 1 3 LC2", host.Events);
            // Typing in the new row adds a load case.
            Assert.True(Edit(cases, 9, 2, "typed"));
            // The host list grows through LoadCaseInserted, which the new row raises as well.
            Assert.Equal((3, 3), (host.Control.LoadCaseCount, host.Cases.Count));
            Assert.Contains("LC pushed 2 9 typed", host.Events);
        }
    }

    [Theory]
    [InlineData("_solveGridView", 9)]
    [InlineData("_postView", 4)]
    [InlineData("_dynamicLoadView", 10)]
    public void QuoteIsRefusedInNotesTypedOrPasted(string grid, int note)
    {
        var host = new SolveHost();
        using (host.Control.FindForm())
        {
            GridView view = Grid(host.Control, grid);
            // The grid sits on a tab page; its tab is selected so the grid can take focus and
            // edit.
            if (view.Parent is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
            view.Select();
            view.CurrentCell = view[note, 0];
            view.BeginEdit(true);
            var typed = new KeyPressEventArgs('"');
            // OnKeyPress is protected, so it is reached by reflection to run the editing control's
            // key handling for a typed quote.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view.EditingControl, new object[] { typed });
            // Handled means the quote is not entered.
            Assert.True(typed.Handled);
            view.EditingControl.Text = "";
            Clipboard.SetText("say \"hi\"");
            // Pastes through the handler the control registered with the host, as the host menu
            // calls it.
            host.Commands[0xE125](0xE125); // ID_EDIT_PASTE
            // Text holding a quote is not pasted at all rather than stripped.
            Assert.Equal("", view.EditingControl.Text);
            Clipboard.SetText("say hi");
            host.Commands[0xE125](0xE125);
            Assert.Equal("say hi", view.EditingControl.Text);
        }
    }

    [Fact]
    public void PasteKeyInTheTitlePastesOnce()
    {
        var host = new SolveHost();
        using (host.Control.FindForm())
        {
            var title = (TextBox)host.Control.Controls.Find("_textBoxTitle", true)[0];
            Clipboard.SetText("Pump");
            // Keys go to the window under the pointer; Ctrl is let go after V, as a user does.
            Cursor.Position = title.PointToScreen(new System.Drawing.Point(5, 5));
            title.Focus();
            foreach (string key in new[] { "keydown ctrl", "keydown v", "keyup v", "keyup ctrl" })
            {
                // Each key waits for the tool to exit, and about 200 ms of messages are pumped, so
                // the keys arrive in order and are handled one at a time.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", key) { UseShellExecute = false }).WaitForExit();
                for (int i = 0; i < 20; i++, System.Threading.Thread.Sleep(10)) Application.DoEvents();
            }
            // A second paste would leave "PumpPump".
            Assert.Equal("Pump", title.Text);
        }
    }

    [Fact]
    public void HostCommandsInsertAndDeleteLoadCases()
    {
        var host = new SolveHost();
        using (host.Control.FindForm())
        {
            GridView cases = Grid(host.Control, "_solveGridView");
            // The current row is 0, so the row inserted below lands at index 1.
            cases.CurrentCell = cases[2, 0];
            Assert.True(host.Enabled(IDM.IDC_EDIT_INSERT_ROW_BELOW));
            host.Commands[IDM.IDC_EDIT_INSERT_ROW_BELOW](IDM.IDC_EDIT_INSERT_ROW_BELOW);
            Assert.Equal((3, 3), (host.Control.LoadCaseCount, host.Cases.Count));
            Assert.Equal("OCC", cases[0, 1].FormattedValue);
            // FillOnInsertGridView fills the inserted row: each value the host gives is pushed back to it.
            Assert.Contains("LC pushed 1 9 new", host.Events);
            GridView.ConfirmDeletingRow = false;
            // The inserted row is current, so it is the one deleted, leaving the two original
            // cases.
            host.Commands[IDM.IDC_EDIT_DELETE_ROW](IDM.IDC_EDIT_DELETE_ROW);
            GridView.ConfirmDeletingRow = true;
            Assert.Equal(2, host.Control.LoadCaseCount);
            Assert.Equal(new[] { "PRIM", "SUS" }, host.Cases.Select(c => c[0]));
        }
    }

    [Fact]
    public void ValidatePostViewShowsTheRowTheHostRefuses()
    {
        var host = new SolveHost();
        using (host.Control.FindForm())
        {
            GridView sets = Grid(host.Control, "_postView");
            host.Sets[1][3] = null;
            sets.Select();
            // Validation runs over all rows; the refused row gets the host's error text and
            // becomes current.
            host.Control.ValidatePostView();
            Assert.Equal("no load set", sets.Rows[1].ErrorText);
            Assert.Equal(1, sets.CurrentRowIndex);
        }
    }

    [Fact]
    public void DynamicLoadWithoutTypeIsRefusedWithTheMessage()
    {
        var host = new SolveHost();
        using (host.Control.FindForm())
        {
            GridView loads = Grid(host.Control, "_dynamicLoadView");
            loads.CurrentCell = loads[4, 1];
            // Row 1 has no type, so editing column 4 is refused with the message and the cell
            // never enters edit mode.
            Assert.Equal(Res("LoadTypeIsNotDefined"), MaterialViewTests.ShownMessage(() => loads.BeginEdit(true)));
            Assert.False(loads.IsCurrentCellInEditMode);
        }
    }
}
