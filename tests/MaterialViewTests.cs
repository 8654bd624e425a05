using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataLib;
using Win32Native;
using Xunit;

namespace Tests;

public class MaterialViewTests
{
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
        Application.DoEvents();
        var grid = (DataGridView)control.Controls.Find("_diagramTE", true)[0];
        // Mono sends WM_USER + 1 when the pointer enters a window.
        NativeMethods.SendMessage(grid.Handle, WinConst.WM_USER + 1, IntPtr.Zero, IntPtr.Zero);
        Assert.Empty(events);
        Assert.False(grid.IsCurrentCellInEditMode);
    }
}
