// Stands in for Microsoft.Office.Interop.Excel: Range, its Range and Borders properties, and the
// enum values that velriZa2XLS passes. The work is done by ClosedXML.
using System;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCellType { xlCellTypeLastCell = 11 }

    public enum XlBordersIndex { xlEdgeTop = 8 }

    public enum XlLineStyle { xlLineStyleNone = -4142 }

    public enum XlLookAt { xlWhole = 1 }

    public enum XlSearchOrder { xlByColumns = 2 }

    // An interface, as in the interop assembly, because it has a member named Range.
    public interface Range
    {
        // Relative to the range's top-left cell, the column given by letters; with one index it is
        // that row of the range.
        dynamic this[object RowIndex, object ColumnIndex = null] { get; set; }
        Range Cells { get; }
        Range Rows { get; }
        RangeProperty Range { get; }
        int Row { get; }
        int Column { get; }
        int Count { get; }
        string NumberFormat { set; }
        double RowHeight { set; }
        Range SpecialCells(XlCellType Type, object Value);
        bool Replace(object What, object Replacement, object LookAt, object SearchOrder,
            object MatchCase, object MatchByte, object SearchFormat, object ReplaceFormat);
        void Copy(object Destination);
    }

    // Public, so that the run-time binder finds Borders and RowHeight on the dynamic results.
    public class CellRange : Range
    {
        internal IXLRange range;

        internal CellRange(IXLRange range)
        {
            this.range = range;
        }

        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                int row = Convert.ToInt32(RowIndex);
                if (ColumnIndex == null)
                    return new CellRange(range.Row(row).AsRange());
                return new CellRange(range.Cell(row, (string)ColumnIndex).AsRange());
            }
            // The callers assign only an empty string, which leaves the cell empty.
            set { ((CellRange)this[RowIndex, ColumnIndex]).range.Clear(XLClearOptions.Contents); }
        }

        public Range Cells => this;

        // The range itself; its Count is the number of rows, the only count the callers read.
        public Range Rows => this;

        // Excel resolves these addresses from the range's top-left cell, ClosedXML from A1.
        public RangeProperty Range => new RangeProperty(range);

        public int Row => range.RangeAddress.FirstAddress.RowNumber;

        public int Column => range.RangeAddress.FirstAddress.ColumnNumber;

        public int Count => range.RowCount();

        public string NumberFormat
        {
            set { range.Style.NumberFormat.Format = value; }
        }

        // Sets the height of every worksheet row the range spans.
        public double RowHeight
        {
            set { range.Worksheet.Rows(Row, range.RangeAddress.LastAddress.RowNumber).Height = value; }
        }

        public Borders Borders => new Borders(range);

        // The bottom-right cell of the sheet's used range, formatted-only cells included.
        public Range SpecialCells(XlCellType Type, object Value)
        {
            return new CellRange(range.Worksheet.RangeUsed(XLCellsUsedOptions.All).LastCell().AsRange());
        }

        // Every cell whose whole text equals What, ignoring case, gets Replacement as if typed: a
        // leading apostrophe makes the rest text and is kept hidden as the quote prefix.
        public bool Replace(object What, object Replacement, object LookAt, object SearchOrder,
            object MatchCase, object MatchByte, object SearchFormat, object ReplaceFormat)
        {
            string text = (string)Replacement;
            bool quoted = text.StartsWith("'");
            bool found = false;
            foreach (IXLCell cell in range.CellsUsed().ToList())
            {
                if (!string.Equals(cell.GetString(), (string)What, StringComparison.OrdinalIgnoreCase))
                    continue;
                cell.Value = quoted ? text.Substring(1) : text;
                cell.Style.IncludeQuotePrefix = quoted;
                found = true;
            }
            return found;
        }

        // Values and formats, merged areas included; row heights stay.
        public void Copy(object Destination)
        {
            ((CellRange)Destination).range.FirstCell().CopyFrom(range);
        }
    }

    // The indexed property Range[Cell1, Cell2]; the address is taken from the top-left cell of
    // the range it belongs to.
    public class RangeProperty
    {
        private IXLRange range;

        internal RangeProperty(IXLRange range)
        {
            this.range = range;
        }

        public Range this[object Cell1, object Cell2 = null]
        {
            get
            {
                IXLRangeAddress address = range.Worksheet.Range((string)Cell1).RangeAddress;
                return new CellRange(range.Range(address.FirstAddress.RowNumber, address.FirstAddress.ColumnNumber,
                    address.LastAddress.RowNumber, address.LastAddress.ColumnNumber));
            }
        }
    }

    public class Borders
    {
        private IXLRange range;

        internal Borders(IXLRange range)
        {
            this.range = range;
        }

        public Border this[XlBordersIndex Index] => new Border(range);
    }

    // The top edge of a cell, the only edge the callers set, and only to none. Excel shares it with
    // the cell above, so that cell's bottom edge goes too.
    public class Border
    {
        private IXLRange range;

        internal Border(IXLRange range)
        {
            this.range = range;
        }

        public XlLineStyle LineStyle
        {
            set
            {
                range.Style.Border.TopBorder = XLBorderStyleValues.None;
                range.FirstCell().CellAbove().Style.Border.BottomBorder = XLBorderStyleValues.None;
            }
        }
    }
}
