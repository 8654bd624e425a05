// Stands in for Microsoft.Office.Interop.Excel: Application, Workbooks, Workbook, Worksheet and
// Window, with only the members that velriZa2XLS calls. The work is done by ClosedXML.
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        internal Worksheet activesheet;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get; }

        public Window ActiveWindow => new Window(activesheet.sheet);

        // Closes the workbooks still open without saving them; a second call finds none.
        public void Quit()
        {
            foreach (Workbook book in Workbooks.open.ToList())
                book.Close(null, null, null);
        }
    }

    public class Workbooks
    {
        private Application app;
        internal List<Workbook> open = new List<Workbook>();

        internal Workbooks(Application app)
        {
            this.app = app;
        }

        /// <summary>
        /// Every argument but Filename is ignored here, unlike Excel, which honours them.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format,
            object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin,
            object Delimiter, object Editable, object Notify, object Converter, object AddToMru,
            object Local, object CorruptLoad)
        {
            Workbook book = new Workbook(app, new XLWorkbook(Filename));
            open.Add(book);
            return book;
        }
    }

    public class Workbook
    {
        private Application app;
        private XLWorkbook book;

        internal Workbook(Application app, XLWorkbook book)
        {
            this.app = app;
            this.book = book;
            // The sheet that was active when the file was saved.
            ActiveSheet = new Worksheet(app, book.Worksheets.FirstOrDefault(s => s.TabActive) ?? book.Worksheet(1));
        }

        public Worksheet ActiveSheet { get; }

        public void Save()
        {
            book.Save();
        }

        /// <summary>
        /// Changes are never saved here, unlike Excel, which saves when SaveChanges is true.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            book.Dispose();
            app.Workbooks.open.Remove(this);
        }
    }

    public class Worksheet
    {
        internal IXLWorksheet sheet;

        internal Worksheet(Application app, IXLWorksheet sheet)
        {
            Application = app;
            this.sheet = sheet;
        }

        public Application Application { get; }

        public Range Cells => new CellRange(sheet.AsRange());

        public Range Rows => Cells;

        // Addresses are taken from A1, so they are absolute on the sheet.
        public RangeProperty Range => new RangeProperty(sheet.AsRange());

        public void Activate()
        {
            Application.activesheet = this;
        }
    }

    public class Window
    {
        private IXLWorksheet sheet;

        internal Window(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public int SplitRow
        {
            set { sheet.SheetView.SplitRow = value; }
        }

        public bool FreezePanes
        {
            set
            {
                if (value)
                    sheet.SheetView.FreezeRows(sheet.SheetView.SplitRow);
            }
        }
    }
}
