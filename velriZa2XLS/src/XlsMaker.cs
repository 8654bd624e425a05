/*
 * Fills an Excel workbook from records parsed out of an .sds file. ConvertToXls resolves and
 * checks the input path, stores it in sdspath, and passes the records and template path from
 * SdsParser to AddData. AddData reads sdspath, so it only works after ConvertToXls has set it. It
 * copies the template next to the input file, gives each record its own block of template rows,
 * and replaces placeholder cells whose whole text equals a record key with that record's value.
 */
using System.Collections.Generic;
using System.Runtime.Versioning;
using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Reflection;

namespace velriZa2XLS
{
    internal class XlsMaker
    {
        /// <summary>
        /// May be null; AddData then creates an Application, and it quits this instance at the end
        /// either way.
        /// </summary>
        private Application excelapp;

        //template name
        private  string deftemplatename = Environment.CurrentDirectory + "\\TEMPLATE.xlsx";
        private string sdspath;

        internal XlsMaker(Application value)
        {
            this.excelapp = value;
            
        }

        internal void ConvertToXls(string path)
        {
            if (path == null||path.Length==0)
            {
                throw new ArgumentNullException("empty path");
            }
            // A path without a drive part such as "C:\" is treated as relative to the current
            // directory.
            if (!path.Contains(":\\"))
            {
                path = Environment.CurrentDirectory+"\\"+path;
            }
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(".sds not found.");
                
            }
            this.sdspath = path;
            SdsParser parser = new SdsParser();
            try
            {
                // Only missing data or a missing file is caught and logged here; any other
                // exception from parsing or Excel goes to the caller.
                AddData(parser.Parse(this.sdspath), parser.GetTemplpath());
            }
            catch (ArgumentNullException ano)
            {
                Logger.writeException(ano);
            }
            catch (FileNotFoundException fnf)
            {
                Logger.writeException(fnf);
            }
        }
        /// <summary>
        /// Converts a 1-based column number to letters in bijective base 26, so there is no zero
        /// digit. For 28: modulo is 27 % 26 = 1, giving "B", and dividend becomes 27 / 26 = 1; then
        /// modulo is 0, giving "A", so the result is "AB". An input of 0 or less returns an empty
        /// string.
        /// </summary>
        private string GetExcelColumnName(int columnNumber)
        {
            int dividend = columnNumber;
            string columnName = String.Empty;
            while (dividend > 0)
            {
                int modulo = (dividend - 1) % 26;
                columnName =
                    Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (dividend - modulo) / 26;
            }

            return columnName;
        }
        
        internal void AddData(List<Dictionary<string, string>> datlist, string templatename)
        {
            
            if (datlist == null || datlist.Count == 0)
            {
                throw new ArgumentNullException("can`t find data in .sds");
            }
            if (!(templatename ?? "").Contains(":\\"))
            {
                templatename = Environment.CurrentDirectory+"\\"+templatename;
            }
            
            // If the named template is missing, TEMPLATE.xlsx in the current directory is used
            // instead.
            if (!File.Exists(templatename))
            {
                templatename = deftemplatename;
                if (!File.Exists(templatename))
                {
                    throw new FileNotFoundException("can`t find template");
                }
            }
          
            string outpath = sdspath.Substring(0, sdspath.LastIndexOf("\\") + 1);
            string inputname = sdspath.Substring(sdspath.LastIndexOf("\\") + 1);
            // Only the text before the first dot is kept, so "C:\d\pump.v2.sds" gives
            // "SDS_pump.xlsx" in "C:\d\".
            string outname = "SDS_" + inputname.Split('.')[0] + ".xlsx";
            string outputpath = outpath + outname;
            
            // Deleting first lets Copy overwrite an earlier result. If the file is locked (for
            // example open in Excel), Delete or Copy throws IOException and "#" is added before
            // the extension, so "SDS_a.xlsx" becomes "SDS_a#.xlsx", then "SDS_a##.xlsx", until a
            // name is free. Any other IOException (the file is not there) goes to the caller.
            while (true)
            {
                try
                {
                    File.Delete(outputpath);
                    File.Copy(templatename, outputpath);
                    break;
                }
                catch (IOException e) when (File.Exists(outputpath))
                {
                    outputpath = outputpath.Substring(0, outputpath.Length - ".xlsx".Length);
                    outputpath += "#.xlsx";
                    continue;
                }
            }
            this.excelapp = this.excelapp ?? new Application();

            Workbook dataworkbook = this.excelapp.Workbooks.Open(outputpath, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            Worksheet dataworksheet = dataworkbook.ActiveSheet;
            Workbook tworkbook = this.excelapp.Workbooks.Open(templatename, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
            Worksheet tworksheet = tworkbook.ActiveSheet;
            // The last used cell of the freshly copied template sets the size of one record block.
            // Rows 1 to 3 are the header, and the record area runs from row 4 to that last row.
            Range bottom = dataworksheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell, Type.Missing);
            int countrows = bottom.Row;
            int countcolumns = bottom.Column;
            string lastcolumn = GetExcelColumnName(countcolumns).ToUpper();
            int firstrow = 4;
            int lastrow = countrows;
            Range forcopy = dataworksheet.Range["A1:" + lastcolumn + lastrow, Missing.Value];
            // Text format keeps Excel from turning inserted values into numbers or dates.
            forcopy.NumberFormat = "@";
            // This range holds the untouched placeholder rows of the template, which are the
            // source for every block after the first.
            Range template = tworksheet.Range["A4:" + lastcolumn + lastrow, Missing.Value];
            for (int j = 0; j < datlist.Count; j++)
            {
                Dictionary<string, string> record = datlist[j];
                 
                string type = string.Empty;
                // A record with no $SUP_TYPE key skips this step, because TryGetValue returns
                // false before type is read. A type of "viscous damper", in any letter case, also
                // skips it.
                if (record.TryGetValue("$SUP_TYPE",out type) && !type.ToLower().Equals("viscous damper"))
                {
                    // Cells is indexed from the top-left of forcopy. The first block starts at
                    // sheet row 1, so row 6 there matches row 3 of a later block, which starts at
                    // template row 4.
                    if (j == 0)
                    {
                        for (int i = firstrow+2; i <= lastrow; i++)
                        {
                            forcopy.Cells[i, "B"] = (string.Empty);
                           
                        }
                        forcopy.Cells[6, "B"].Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlLineStyleNone;
                        forcopy.Cells[8, "B"].Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlLineStyleNone;
                    }
                    else
                    {
                        for (int i = 3; i <= 10; i++)
                        {
                            forcopy.Cells[i, "B"] = (string.Empty);

                        }
                        forcopy.Cells[3, "B"].Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlLineStyleNone;
                        forcopy.Cells[5, "B"].Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlLineStyleNone;
                    }
                }
                forcopy.RowHeight = 25;
                // The row numbers in this address are relative to forcopy too, so the last three
                // rows of the block, from column E, get a height of 27.
                forcopy.Range["E"+(forcopy.Rows.Count-2)+":"+lastcolumn+forcopy.Rows.Count].RowHeight = 27;

                foreach (string key in record.Keys)
                {
                    string value = string.Empty;
                    record.TryGetValue(key, out value);
                    try
                    {
                        // A cell changes only when its whole text equals the key. The leading
                        // apostrophe makes Excel keep the value as text.
                        forcopy.Replace(key, "'"+value, XlLookAt.xlWhole, XlSearchOrder.xlByColumns, false, Type.Missing, false, false);
                    }
                    catch (Exception)
                    {
                        // A failed key is logged and the loop moves on to the next key.
                        Logger.writeException(new ArgumentNullException("record +" + j + ": cant`t insert data [" + key + " , " + value + "]"));
                    }
                }
                // The next block is pasted before it is filled, so its placeholders are still
                // present. With a last row of 13, the difference is 10 rows, and the block moves
                // from rows 4–13 to rows 14–23.
                if (j < datlist.Count-1)
                {
                    int difference = countrows-3;
                    firstrow += difference;
                    lastrow += difference;
                    forcopy = dataworksheet.Range["A" + firstrow + ":" + lastcolumn + lastrow, Missing.Value];
                    template.Copy(forcopy);
                    forcopy = dataworksheet.Range["A" + firstrow + ":" + lastcolumn + lastrow, Missing.Value];
                }
            }

            dataworksheet.Rows[3].RowHeight = 27;
            dataworksheet.Activate();
            // Freezing at row 3 keeps the header visible while scrolling through the record
            // blocks.
            dataworksheet.Application.ActiveWindow.SplitRow = 3;
            dataworksheet.Application.ActiveWindow.FreezePanes = true;
            dataworkbook.Save();
            dataworkbook.Close(Missing.Value, Missing.Value, Missing.Value);
            tworkbook.Close(Missing.Value, Missing.Value, Missing.Value);
            // Quits Excel, including an instance supplied through the constructor.
            excelapp.Quit();

            

        }
    }
}
