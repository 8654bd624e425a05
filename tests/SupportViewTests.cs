using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataLib;
using Xunit;

namespace Tests;

public class SupportViewTests
{
    private static readonly System.Resources.ResourceManager Resources = new("DataLib.Properties.Resources", typeof(GridView).Assembly);

    /// <summary>
    /// A support view in its SupportViewControl as the host drives it: supports 1 and 2 and their
    /// movements (tags 101, 102 and 201) are kept by tag; the movements follow the current support.
    /// </summary>
    private sealed class Host<T> : IDisposable where T : SupportView, new()
    {
        public readonly Form Form = new Form { Width = 1000, Height = 400 };
        public readonly SupportViewControl<T> Control = new SupportViewControl<T> { Dock = DockStyle.Fill };
        public readonly GridView View;
        public readonly Dictionary<int, object[]> Values = new Dictionary<int, object[]>();

        public Host()
        {
            View = Control.ActiveView;
            MovementsView movements = Control.MovementsView;
            var movementTags = new Dictionary<int, int[]> { [1] = new[] { 101, 102 }, [2] = new[] { 201 } };
            // Supports get one slot per view column; only the name in column 0 is set.
            foreach (int tag in new[] { 1, 2 }) Values[tag] = new object[View.ColumnCount];
            // The second value is the owning support, from integer division before the cast: 201 /
            // 100 gives 2f.
            foreach (int tag in new[] { 101, 102, 201 }) Values[tag] = new object[] { "Mode " + tag % 100, (float)(tag / 100), 0f, 0f, 0f, 0f, 0f };
            Values[1][0] = "N1";
            Values[2][0] = "N2";
            foreach (GridView view in new GridView[] { View, movements })
            {
                // Both grids resolve rows by tag. Tags with no entry, such as 0 for the row being
                // added, show as null.
                view.CellValueNeeded += (s, e) => e.Value = Values.TryGetValue(view.GetRowTag(e.RowIndex), out object[] v) ? v[e.ColumnIndex] : null;
                view.CellValuePushed += (s, e) => Values[view.GetRowTag(e.RowIndex)][e.ColumnIndex] = e.Value;
            }
            // The row being added has tag 0 and no movements; skipping it avoids looking up a key
            // movementTags lacks.
            View.CurrentRowChanged += (s, e) => { if (e.Tag != 0) Control.PopulateGridViewData(movements, movementTags[e.Tag]); };
            // Two modes allow at most two movement rows, which MovementRowsAreLimitedToTheModes
            // uses.
            movements.OnModeCountChanged(new ModeCountChangedEventArgs(2));
            Form.Controls.Add(Control);
            Form.Show();
            // Supports are filled last, once every handler is attached, so the first current row
            // already loads movements 101 and 102.
            Control.PopulateGridViewData(View, new[] { 1, 2 });
        }

        public void Dispose() => Form.Dispose();
    }

    /// <summary>
    /// Types the text into the cell and commits it; message is the text of a message box shown
    /// meanwhile.
    /// </summary>
    private static bool Edit(GridView grid, int column, int row, string text, out string message)
    {
        bool committed = false;
        // The result goes through a local because the lambda cannot assign an out parameter.
        message = MaterialViewTests.ShownMessage(() => committed = MaterialViewTests.Edit(grid, column, row, text));
        return committed;
    }

    [Fact]
    public void MovementsFollowTheCurrentSupportAndEditsReachTheHost()
    {
        using var host = new Host<RestraintView>();
        GridView movements = host.Control.MovementsView;
        Assert.Equal("N2", host.View[0, 1].FormattedValue);
        Assert.Equal(new[] { 101, 102 }, new[] { movements.GetRowTag(0), movements.GetRowTag(1) });

        host.View.CurrentRowIndex = 1;
        Assert.Equal(201, movements.GetRowTag(0));
        Assert.Equal("2", movements[1, 0].FormattedValue);

        // The cell takes an expression; 2*0.5 is stored as 1f.
        Assert.True(Edit(host.View, RestraintView.ColIndexGap, 1, "2*0.5", out _));
        Assert.Equal(1f, host.Values[2][RestraintView.ColIndexGap]);
        Assert.True(Edit(movements, 2, 0, "-3", out _));
        Assert.Equal(-3f, host.Values[201][2]);
    }

    /// <summary>
    /// Each view refuses a negative value in its gap, friction, length or damping columns with the
    /// message naming the column; stiffness may be negative.
    /// </summary>
    [Theory]
    [InlineData(typeof(RestraintView), RestraintView.ColIndexGap, RestraintView.ColIndexStiff)]
    [InlineData(typeof(GuideView), GuideView.ColIndexMu, GuideView.ColIndexStif)]
    [InlineData(typeof(RigidStrutView), RigidStrutView.ColIndexLength, RigidStrutView.ColIndexDa)]
    [InlineData(typeof(RodHangerView), RodHangerView.ColIndexRodLenght, RodHangerView.ColIndexStiffness)]
    [InlineData(typeof(SlidingView), SlidingView.ColIndexMu, SlidingView.ColIndexStif)]
    [InlineData(typeof(SnubberView), SnubberView.ColIndexV0, SnubberView.ColIndexStiffness)]
    public void NegativeValuesAreRefusedWhereTheViewAllowsNone(Type viewType, int nonNegativeColumn, int signedColumn)
    {
        // The view type arrives at run time, so the generic host is built and its public View
        // field read by reflection.
        var host = (IDisposable)Activator.CreateInstance(typeof(Host<>).MakeGenericType(viewType));
        using (host)
        {
            var view = (GridView)host.GetType().GetField("View").GetValue(host);
            Assert.False(Edit(view, nonNegativeColumn, 0, "-1", out string message));
            // The message is formatted with the minimum, 0, and the column's header.
            Assert.Equal(string.Format(Resources.GetString("MsgValueMustBeGreaterOrEqualTo"), 0, view.Columns[nonNegativeColumn].HeaderText), message);
            Assert.True(Edit(view, signedColumn, 0, "-1", out message));
            Assert.Null(message);
        }
    }

    /// <summary>
    /// The snubber's offsets (single-precision values) show in the layout's number formats: the
    /// small one below 1, else the big one.
    /// </summary>
    [Fact]
    public void SnubberOffsetsShowInTheNumberFormats()
    {
        using var host = new Host<SnubberView>();
        host.Values[1][SnubberView.ColIndexDx] = 12.7f;
        host.Values[1][SnubberView.ColIndexDy] = 0.1234f;
        // 12.7 falls under the big format and shows as 13; 0.1234 is below 1 and shows as 0.123.
        Assert.Equal("13", host.View[SnubberView.ColIndexDx, 0].FormattedValue);
        Assert.Equal("0.123", host.View[SnubberView.ColIndexDy, 0].FormattedValue);
    }

    [Fact]
    public void RequiredFieldsAndTheRodCountAreChecked()
    {
        using var host = new Host<RodHangerView>();
        GridView view = host.View;
        string rods = view.Columns[RodHangerView.ColIndexNumRods].HeaderText;

        Assert.False(Edit(view, 0, 0, "", out string message));
        Assert.Equal(string.Format(Resources.GetString("MessageFieldIsRequired"), view.Columns[0].HeaderText), message);
        Assert.False(Edit(view, RodHangerView.ColIndexNumRods, 0, "", out message));
        Assert.Equal(string.Format(Resources.GetString("MessageFieldIsRequired"), rods), message);
        // The rod count must be a whole number: 1.5 is an invalid expression and 0 is below the
        // minimum of 1.
        Assert.False(Edit(view, RodHangerView.ColIndexNumRods, 0, "1.5", out message));
        Assert.Equal(string.Format(Resources.GetString("InvalidExpression"), "1.5"), message);
        Assert.False(Edit(view, RodHangerView.ColIndexNumRods, 0, "0", out message));
        Assert.Equal(string.Format(Resources.GetString("MsgValueMustBeGreaterOrEqualTo"), 1, rods), message);
        Assert.True(Edit(view, RodHangerView.ColIndexNumRods, 0, "2", out _));
        // The count is stored as an int; a stored 2f would not equal the boxed 2.
        Assert.Equal(2, host.Values[1][RodHangerView.ColIndexNumRods]);
    }

    /// <summary>
    /// One movement row per mode: with both modes used the new row is refused; the new row opens
    /// at its mode cell (posted GVM_BEGINEDIT); nothing opens while the support is the new row.
    /// </summary>
    [Fact]
    public void MovementRowsAreLimitedToTheModes()
    {
        using var host = new Host<SlidingView>();
        MovementsView movements = host.Control.MovementsView;

        // With two modes and both movement rows filled, row 2 is the row being added.
        movements.CurrentCell = movements[1, 2];
        Assert.Equal(Resources.GetString("MsgNoUnusedModes"), MaterialViewTests.ShownMessage(() => Assert.False(movements.BeginEdit(true))));

        movements.OnModeCountChanged(new ModeCountChangedEventArgs(3));
        // A third mode frees one. Starting on column 3, the posted GVM_BEGINEDIT moves the edit to
        // column 0 once DoEvents runs it.
        movements.CurrentCell = movements[3, 2];
        Assert.False(movements.BeginEdit(true));
        Application.DoEvents();
        Assert.True(movements.IsCurrentCellInEditMode);
        Assert.Equal(new System.Drawing.Point(0, 2), movements.CurrentCellAddress);
        movements.CancelEdit();

        host.View.CurrentRowIndex = host.View.NewRowIndex;
        movements.CurrentCell = movements[1, 0];
        Assert.False(movements.BeginEdit(true));
    }
}
