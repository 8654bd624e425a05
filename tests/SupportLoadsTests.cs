using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataLib;
using Xunit;

namespace Tests;

/// <summary>
/// Support loads (SupportLoadsViewControl) over the sample DP5 catalogue, driven as the host drives
/// them: the host keeps its support tables and their mode/load pairs by tag.
/// </summary>
public class SupportLoadsTests
{
    private static readonly System.Resources.ResourceManager Resources = new("DataLib.Properties.Resources", typeof(GridView).Assembly);

    private sealed class Host : IDisposable
    {
        public readonly Dictionary<int, string> Tables = new() { [1] = "Clamps", [2] = "Shoes" };
        /// <summary>
        /// Modes are keyed by tag with the owning table's tag in the tens: 11 and 12 belong to
        /// table 1 and 21 to table 2. Each value is [mode name, load label].
        /// </summary>
        public readonly Dictionary<int, string[]> Modes = new() { [11] = new[] { "NO", "C108" }, [12] = new[] { "SE", "C159" }, [21] = new[] { "NO", "S108" } };
        public readonly List<string> Pushed = new();
        public readonly SupportLoadsViewControl Control = new() { Dock = DockStyle.Fill };
        public readonly GridView TableView, ModeView;
        private readonly Form _form = new() { Width = 600, Height = 300 };

        public Host(params int[] tables)
        {
            Control.OpenDatabase(DP5DatabaseTests.Catalogue);
            // A row being added has no tag (0) until its first value is pushed.
            Control.TableNameNeeded += (s, e) => e.Value = Tables.TryGetValue(e.RowIndex, out string table) ? table : null;
            Control.ModeNameNeeded += (s, e) => e.Value = Modes.TryGetValue(e.RowIndex, out string[] mode) ? mode[0] : null;
            Control.LoadNeeded += (s, e) => e.Value = Modes.TryGetValue(e.RowIndex, out string[] mode) ? mode[1] : null;
            // Keeps only the mode tags whose tens match the current table, e.g. table 2 gives
            // [21], so the mode grid follows the table row.
            Control.CurrentLoadChanged += (s, e) => Control.PopulateModes(Modes.Keys.Where(tag => tag / 10 == e.Tag).ToArray());
            Control.InitializeLoadComboBox += (s, e) => e.Items.AddRange(Control.Dp5Database.GetSupportLabels(Control.CurrentTableName));
            Control.TableNamePushed += (s, e) => Pushed.Add($"table {e.Tag} {e.Value}");
            Control.ModeNamePushed += (s, e) =>
            {
                // The entry is recorded before the tag is reassigned, so a new row is logged as
                // "mode 0 ...".
                Pushed.Add($"mode {e.Tag} {e.Value}");
                // Writing e.Tag hands tag 13 back to the new row. Its load stays null, which the
                // required-load check relies on.
                if (e.Tag == 0) Modes[e.Tag = 13] = new[] { (string)e.Value, null };
            };
            Control.LoadPushed += (s, e) => Pushed.Add($"load {e.Tag} {e.Value}");
            _form.Controls.Add(Control);
            _form.Show();
            Control.PopulateSupportLoads(tables);
            // Looked up by control name through all children; [0] throws if the name is not found.
            TableView = (GridView)Control.Controls.Find("_supportLoadsView", true)[0];
            ModeView = (GridView)Control.Controls.Find("_supportLoadModesView", true)[0];
        }

        /// <summary>
        /// Clicks into the cell (its grid becomes the control's active view), opens the combo and
        /// returns its list.
        /// </summary>
        public string[] Open(GridView grid, int column, int row)
        {
            grid.Focus();
            grid.CurrentCell = grid[column, row];
            // The cast below needs an open editor, so a refused edit fails here instead of with a
            // null reference.
            Assert.True(grid.BeginEdit(true));
            var combo = (ComboBox)grid.EditingControl;
            return combo.Items.Cast<object>().Select(combo.GetItemText).ToArray();
        }

        /// <summary>
        /// Types the text into the open combo and ends the edit as the host does; returns the
        /// message shown, or null.
        /// </summary>
        public string Type(string text)
        {
            string message = MaterialViewTests.ShownMessage(() =>
            {
                Control.ActiveView.EditingControl.Text = text;
                Control.EndEdit();
            });
            // A refused value leaves the editor open; cancelling it keeps the next Open from
            // starting inside a half-finished edit.
            if (Control.ActiveView.IsCurrentCellInEditMode) Control.ActiveView.CancelEdit();
            return message;
        }

        public void Dispose() => _form.Dispose();
    }

    [Fact]
    public void HostAssignsSupportTablesAndReceivesTheChosenModeAndLoad()
    {
        using var host = new Host(1, 2);
        Assert.Equal(new object[] { "Clamps", "Shoes" }, new[] { host.TableView[0, 0].FormattedValue, host.TableView[0, 1].FormattedValue });
        Assert.Equal(("SE", "C159"), (host.ModeView[0, 1].FormattedValue, host.ModeView[1, 1].FormattedValue));

        Assert.Equal(new[] { "C108", "C159" }, host.Open(host.ModeView, 1, 0));
        Assert.Null(host.Type("C159"));
        Assert.Equal(new[] { "NO", "UP", "SE" }, host.Open(host.ModeView, 0, host.ModeView.NewRowIndex));
        Assert.Null(host.Type("UP"));
        // Only changed values are pushed: the new load of tag 11 and the mode of the row being
        // added.
        Assert.Equal(new[] { "load 11 C159", "mode 0 UP" }, host.Pushed);
        Assert.Equal(13, host.ModeView.GetRowTag(2));

        host.TableView.CurrentCell = host.TableView[0, 1];
        // CurrentLoad is the tag of the current table row.
        Assert.Equal(("Shoes", 2), (host.Control.CurrentTableName, host.Control.CurrentLoad));
        Assert.Equal("S108", host.ModeView[1, 0].FormattedValue);
    }

    [Fact]
    public void TableListLeavesOutTheTablesUsedAndStopsAtTheCatalogueCount()
    {
        using var host = new Host(1);
        // A row's own table still counts as free, so row 0 lists both tables while the new row
        // lists only the unused one.
        Assert.Equal(new[] { "Clamps", "Shoes" }, host.Open(host.TableView, 0, 0));
        host.TableView.CancelEdit();
        Assert.Equal(new[] { "Shoes" }, host.Open(host.TableView, 0, 1));
        // Down in the empty editor takes the first table listed, Return pushes it.
        Assert.Null(MaterialViewTests.ShownMessage(() =>
        {
            GridViewTests.Send(host.TableView, 0x100 /* WM_KEYDOWN */, (int)Keys.Down);
            GridViewTests.Send(host.TableView, 0x100, (int)Keys.Return);
        }));
        Assert.Equal(new[] { "table 0 Shoes" }, host.Pushed);
        host.TableView.CurrentCell = host.TableView[0, 0];
        // With as many tables in the grid as the catalogue holds, no editor opens.
        Assert.False(host.TableView.BeginEdit(true));
    }

    [Theory]
    [InlineData("", "MessageFieldIsRequired")]
    [InlineData("C999", "SomethingWithLabelDoesNotExist")]
    public void UnknownOrEmptyLoadIsRefusedWithTheMessage(string text, string message)
    {
        using var host = new Host(1);
        host.Open(host.ModeView, 1, 0);
        // Both resources get the column name and the text; string.Format ignores an argument its
        // format does not use.
        Assert.Equal(string.Format(Resources.GetString(message), "Load", text), host.Type(text));
        Assert.Empty(host.Pushed);
    }

    [Fact]
    public void NewModeRowStartsAtTheModeAndIsNotLeftWithoutALoad()
    {
        using var host = new Host(1);
        host.ModeView.Focus();
        host.ModeView.CurrentCell = host.ModeView[1, host.ModeView.NewRowIndex];
        // Starting at the load cell of the new row is refused. The control opens the mode cell
        // instead, after the pending messages are run.
        Assert.False(host.ModeView.BeginEdit(true));
        Application.DoEvents();
        Assert.Equal((0, true), (host.ModeView.CurrentCellAddress.X, host.ModeView.IsCurrentCellInEditMode));
        Assert.Null(host.Type("UP"));
        Assert.Equal(string.Format(Resources.GetString("MessageFieldIsRequired"), "Load"),
            MaterialViewTests.ShownMessage(() => host.ModeView.CurrentCell = host.ModeView[0, 0]));
        // The row stays current because leaving it without a load was refused.
        Assert.Equal(2, host.ModeView.CurrentCellAddress.Y);
    }
}
