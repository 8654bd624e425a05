using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using ClosedXML.Excel;
using Xunit;

namespace Tests;

public class VelriZa2XlsTests
{
    // Runs velriZa2XLS.exe under Mono as a user would, in a new folder holding TEMPLATE.xlsx and
    // data.sds, and returns that folder.
    static string Convert(string sds)
    {
        // Each run gets its own folder so outputs and log.txt of different runs never mix.
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMPLATE.xlsx"), Path.Combine(dir, "TEMPLATE.xlsx"));
        File.WriteAllText(Path.Combine(dir, "data.sds"), sds);
        // The executable path is quoted so a base directory with spaces stays one argument.
        var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "velriZa2XLS.exe") + "\" data.sds")
        {
            WorkingDirectory = dir,
            UseShellExecute = false,
        };
        // MONO_IOMAP=all lets Mono resolve file paths regardless of case and separator.
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        // Waits so the workbook and log exist before they are read.
        Process.Start(start).WaitForExit();
        return dir;
    }

    [Fact]
    public void ConvertsTwoRecordsIntoTwoBlocks()
    {
        // The second record's block starts ten rows below the first: name at C4, then C14.
        string dir = Convert("$PROJECT 'Line 100'\n$NAME 'VD 101'\n$SUP_TYPE 'viscous damper'\n$DAMP_C 35\n$END_OF_RECORD\n"
            + "$NAME 'SH-12'\n$SUP_TYPE 'spring hanger'\n$NODE 0120\n$DAMP_C 35\n$NOTE1 'cold load set'\n$END_OF_RECORD\n");
        using (var book = new XLWorkbook(Path.Combine(dir, "SDS_data.xlsx")))
        {
            IXLWorksheet sheet = book.Worksheet(1);
            Assert.Equal("Line 100", sheet.Cell("C2").GetString());
            Assert.Equal("VD 101", sheet.Cell("C4").GetString());
            Assert.Equal("35", sheet.Cell("B6").GetString());
            Assert.Equal("SH-12", sheet.Cell("C14").GetString());
            // The node is kept as text, so its leading zero survives.
            Assert.Equal("0120", sheet.Cell("C16").GetString());
            // The second block's damping cell stays empty although its record has $DAMP_C.
            Assert.True(sheet.Cell("B16").IsEmpty());
            Assert.Equal("cold load set", sheet.Cell("E21").GetString());
        }
    }

    // Culture.TryParse(string, out double) reads both decimal marks without setting one on the
    // current culture, whose format is read-only.
    [Fact]
    public void CultureTryParseReadsCommaAndDotAndLeavesTheCurrentCulture()
    {
        string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        MethodInfo tryParse = Type.GetType("velriZa2XLS.Culture, velriZa2XLS", true)
            .GetMethod("TryParse", new[] { typeof(string), typeof(double).MakeByRefType() });
        foreach (string text in new[] { "1,5", "1.5" })
        {
            // The invoke writes the out value back into args[1].
            object[] args = { text, 0.0 };
            Assert.True((bool)tryParse.Invoke(null, args));
            Assert.Equal(1.5, args[1]);
        }
        Assert.Equal(separator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
    }

    [Fact]
    public void WritesNothingWithoutEndOfRecord()
    {
        string dir = Convert("$NAME 'VD 101'\n$SUP_TYPE 'viscous damper'\n");
        Assert.False(File.Exists(Path.Combine(dir, "SDS_data.xlsx")));
        // The expected text must match the program's wording, backtick included.
        Assert.Contains("can`t find any data", File.ReadAllText(Path.Combine(dir, "log.txt")));
    }
}
