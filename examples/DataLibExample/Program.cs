using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataLib;
using WinFormsExtension;
using MessageBox = WinFormsExtension.MessageBox;

namespace DataLibExample
{
    /// <summary>
    /// The caller's part of DataLib: a window with the pipe layout grid. The nodes live in a list
    /// here; the grid asks for each value and hands back what the user types.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // One entry per row, one slot per LayoutView column (node, element, size, X, Y, Z,
            // extra data, section, load group, comment).
            var rows = new List<object[]>
            {
                new object[] { "10", null, 219.0, 0.0, 0.0, 0.0, null, "219x8", "1", "Pump outlet" },
                new object[] { "20", "P", null, 2.5, 0.0, 0.0, null, "219x8", "1", null },
                new object[] { "30", "B", null, 0.0, 1.2, 0.0, null, "219x8", "1", null },
                new object[] { "40", "P", null, 0.0, 0.0, -3.0, null, "219x8", "1", "Anchor" },
            };

            var control = new SingleViewControl<LayoutView> { Dock = DockStyle.Fill };
            var view = (LayoutView)control.ActiveView;
            view.CellValueRequired += (s, e) => e.Value = e.RowIndex < rows.Count ? rows[e.RowIndex][e.ColumnIndex] : null;
            view.CellValueValidating += (s, e) =>
            {
                if (!e.Cancel && e.ColumnIndex == LayoutView.ColumnIndexNode &&
                    rows.Where((r, i) => i != e.RowIndex).Any(r => (string)r[0] == e.Name))
                {
                    e.Name = $"Node {e.Name} already exists.";
                    e.Cancel = true;
                }
                else if (!e.Cancel && LayoutView.ColumnIndexX <= e.ColumnIndex && e.ColumnIndex <= LayoutView.ColumnIndexZ &&
                    !new StringCalculator().Calc(e.Name, out double _))
                {
                    e.Name = $"'{e.Name}' is not a number.";
                    e.Cancel = true;
                }
                if (e.Cancel) MessageBox.Show(e.Name, view);
            };
            view.ValuePushed += (s, e) =>
            {
                while (rows.Count <= e.RowIndex) rows.Add(new object[view.ColumnCount]);
                rows[e.RowIndex][e.ColumnIndex] = e.Value;
            };
            // The grid raises these without a null check; this host accepts every row and edit.
            view.RowVerifying += delegate { };
            view.BeginEditCell += delegate { };
            view.LayoutViewRowPrePaint += delegate { };
            view.RowSelectedStateChanged += delegate { };
            view.ContextMenuItemsNeeded += delegate { };
            view.ColumnGroupDisplayModeChanging += delegate { };
            view.ShowElement += delegate { };
            view.ShowInColumn += delegate { };
            view.DragDrop_ += delegate { };
            LayoutView.DisplayOptionsChanged += delegate { };

            var form = new Form { Text = "DataLib example: pipe layout", ClientSize = new Size(1080, 240) };
            form.Controls.Add(control);
            form.Load += delegate { control.PopulateGridViewData(view, Enumerable.Range(1, rows.Count).ToArray()); };
            Application.Run(form);
        }
    }
}
