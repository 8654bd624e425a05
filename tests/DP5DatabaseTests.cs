using System;
using System.IO;
using System.Resources;
using System.Threading;
using DataLib;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests;

public class DP5DatabaseTests
{
    // The sample catalogue, built from the schema shipped beside DataLib.dll.
    internal static readonly string Catalogue = BuildCatalogue();

    /// <summary>
    /// This runs once per test run, and every test opens the same file. File.Delete does not throw
    /// when the file is missing, so the first run needs no check.
    /// </summary>
    static string BuildCatalogue()
    {
        var path = Path.Combine(Path.GetTempPath(), "dp5-tests.mdb");
        File.Delete(path);
        // The connection closes on return. The tests then reopen the file by path through
        // DP5Database.
        using var connection = new SqliteConnection("Data Source=" + path);
        connection.Open();
        using var command = new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dp5", "catalogue.sql")), connection);
        command.ExecuteNonQuery();
        return path;
    }

    /// <summary>
    /// The result of Open is ignored here. ReadsASupportFromTheCatalogue is the test that checks
    /// it.
    /// </summary>
    static DP5Database Open()
    {
        var db = new DP5Database();
        db.Open(Catalogue);
        return db;
    }

    [Fact]
    public void ReadsASupportFromTheCatalogue()
    {
        var db = new DP5Database();
        Assert.True(db.Open(Catalogue));
        Assert.Equal(new[] { "Clamps", "Shoes" }, db.GetSupportTableNames());
        Assert.Equal(new[] { "C108", "C159" }, db.GetSupportLabels("Clamps"));
        var rec = new SupportTableRecord();
        Assert.True(db.GetSupport("Clamps", "C108", rec));
        Assert.Equal(("108", 1, 20f, "N1", "Clamp"), (rec.D, rec.DataType, rec.Modes[2].Fa, rec.Modes[1].Nomogram, rec.SupportType));
        Assert.Equal("Two bolts", db.GetSupportDataTable("Clamps").Rows[1]["Note"]);
        db.Close();
        Assert.False(db.IsOpen);
    }

    [Fact]
    public void ModesComeFromTheModeColumnsOrFromTheLoadsTable()
    {
        var db = Open();
        var info = new SupTableInfo();
        Assert.True(db.GetSupTableInfo("Clamps", info, true));
        Assert.Equal(new[] { "Normal operation", "Upset", "Seismic" }, info.ModeDesc);
        Assert.Equal(("kgf", 101.97f, "kgfm"), (info.UnitForceOut, info.FactorForceOut, info.UnitMomentOut));
        Assert.Equal(new[] { "NO", "UP", "SE" }, db.GetModeLabels("Clamps"));
        // Clamps labels match in any case. Shoes labels, read together with the loads table, match
        // only exactly.
        Assert.Equal(2, db.GetModeIndex("Clamps", "se"));

        info = new SupTableInfo();
        Assert.True(db.GetSupTableInfo("Shoes", info, false));
        Assert.Equal("Shoes Loads", info.TableNameLoads);
        Assert.Equal(new[] { "Нормальная эксплуатация", "Сейсмика" }, info.ModeDesc);
        Assert.Equal(new[] { "NO", "SE" }, db.GetModeLabels("Shoes"));
        Assert.Equal((1, -1), (db.GetModeIndex("Shoes", "SE"), db.GetModeIndex("Shoes", "se")));
    }

    [Fact]
    public unsafe void LooksUpLabelsAndCopiesNomograms()
    {
        var db = Open();
        Assert.True(db.Lookup("Clamps", "C159"));
        Assert.False(db.Lookup("Clamps", "C999"));
        var nomogram = new float[4];
        // The pointer is valid only inside fixed. The buffer must hold all GetNomogram writes,
        // here four floats.
        fixed (float* p = nomogram)
            Assert.Equal(2, db.GetNomogram("N1", p));
        Assert.Equal(new[] { 100f, 200f, 2.5f, 4f }, nomogram);
    }

    [Fact]
    public void UnknownTablesAreRefused()
    {
        var db = Open();
        var ex = Assert.Throws<ArgumentException>(() => db.GetSupportLabels("Nope"));
        // The message is compared with the resource text, so the test holds in any UI culture the
        // resources cover.
        Assert.StartsWith(new ResourceManager("DataLib.Properties.Resources", typeof(DP5Database).Assembly).GetString("TableNotFound"), ex.Message);
        var info = new SupTableInfo();
        Assert.False(db.GetSupTableInfo("Nope", info, false));
        Assert.Contains("Nope", info.ErrorMessage);
    }

    [Fact]
    public void LcidSetsTheCulturesWithInvariantNumbers()
    {
        var (culture, uiCulture) = (Thread.CurrentThread.CurrentCulture, Thread.CurrentThread.CurrentUICulture);
        try
        {
            // 1049 sets both cultures to ru-RU, yet N1 still gives '.' and no group separator.
            Localizer.LCID = 1049;
            Assert.Equal(("ru-RU", "ru-RU", 1049), (Thread.CurrentThread.CurrentCulture.Name, Thread.CurrentThread.CurrentUICulture.Name, Localizer.LCID));
            Assert.Equal("1234.5", 1234.5.ToString("N1"));
        }
        finally
        {
            // Culture is per thread and later tests may run on this thread, so it is restored.
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
        }
    }
}
