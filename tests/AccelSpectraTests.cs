using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DataLib;
using Xunit;

namespace Tests;

public class AccelSpectraTests
{
    /// <summary>
    /// The host answers every event the control raises: two spectra sets, two spectra, an X curve
    /// of two points, a read-only Y curve of one point and accelerogram files X and Z (Y unset).
    /// </summary>
    private static (Form form, AccelSpectraViewControl control) ShowHostedControl()
    {
        var sets = new Dictionary<int, string> { [11] = "S1", [12] = "S2" };
        // Values are in column order. Column 1 holds 11 for the second spectrum, which
        // HostFillsSpectraAndTheValuesShow expects to show as Log-Log.
        var spectra = new Dictionary<int, object[]> { [21] = new object[] { "SP1", 0, 1f, 1f, 1f, 0f, 0f, 0f }, [22] = new object[] { "SP2", 11, 2f, 2f, 2f, 0f, 0f, 0f } };
        var curves = new[] { new[] { 1f, 0.2f, 5f, 0.4f }, new[] { 2f, 0.3f }, new float[0] };
        var c = new AccelSpectraViewControl { Dock = DockStyle.Fill };
        // Unknown tags get null instead of throwing.
        c.SpectraSetNameNeeded += (s, e) => e.Value = sets.TryGetValue(e.Tag, out var v) ? v : null;
        c.SpectrumValueNeeded += (s, e) => e.Value = spectra.TryGetValue(e.Tag, out var v) ? v[e.ColumnIndex] : null;
        // Each curve is a flat list of (x, y) pairs indexed by axis tag. Row i reads item
        // 2i+ColumnIndex, and rows past the data get null.
        c.SpectrumDataNeeded += (s, e) => e.Value = 2 * e.RowIndex < curves[e.Tag].Length ? curves[e.Tag][2 * e.RowIndex + e.ColumnIndex] : (object)null;
        // Tag 1 (Y) has no file. The others get a path built from their tag.
        c.AccelFilePathNeeded += (s, e) => e.Value = e.Tag == 1 ? null : "/tmp/acc" + e.Tag;
        c.AccelFilePathPushed += (s, e) => { };
        c.SpectraSetNameValidating += (s, e) => { };
        c.SpectraSetNamePushed += (s, e) => { };
        c.CurrentSpectraSetChanged += (s, e) => { };
        c.CurrentSpectrumChanged += (s, e) => { };
        c.SpectrumDataInserted += (s, e) => { };
        var form = new Form { Width = 900, Height = 600 };
        form.Controls.Add(c);
        form.Show();
        c.PopulateSpectraSets(new[] { 11, 12 });
        c.PopulateSpectra(new[] { 21, 22 });
        c.SpectrumCountX = 2;
        // Y is made read-only before its count is set.
        // ReadOnlyCurveCountsAllItsPointsAndFilesAreReadAsStored checks that the count is still 1
        // afterwards.
        c.SpectrumReadOnlyY = true;
        c.SpectrumCountY = 1;
        return (form, c);
    }

    /// <summary>
    /// Reads a private grid by field name. If the field is renamed, GetField returns null and the
    /// test fails with NullReferenceException.
    /// </summary>
    private static T View<T>(AccelSpectraViewControl control, string field) =>
        (T)typeof(AccelSpectraViewControl).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);

    [Fact]
    public void HostFillsSpectraAndTheValuesShow()
    {
        var (form, control) = ShowHostedControl();
        using (form)
        {
            var spectraView = View<DataGridView>(control, "_spectraView");
            Assert.Equal("S2", View<DataGridView>(control, "_spectraSetView")[0, 1].FormattedValue);
            Assert.Equal("SP2", spectraView[0, 1].FormattedValue);
            Assert.Equal("Log-Log", spectraView[1, 1].FormattedValue);
            // Row 1, column 0 of the X grid is the x of the second point of curve 0: curves[0][2]
            // = 5.
            Assert.Equal("5", View<DataGridView>(control, "_specEditX")[0, 1].FormattedValue);
        }
    }

    [Fact]
    public void EditedSpectrumValueReachesHost()
    {
        var (form, control) = ShowHostedControl();
        using (form)
        {
            var pushed = new List<string>();
            control.SpectrumValueValidating += (s, e) => { };
            control.SpectrumValuePushed += (s, e) => pushed.Add($"{e.Tag} {e.ColumnIndex} {e.Value}");
            Assert.True(MaterialViewTests.Edit(View<DataGridView>(control, "_spectraView"), 2, 1, "2.5"));
            // Column 2 of row 1 pushes tag 22, the second spectrum, with the number parsed from
            // the text.
            Assert.Equal(new[] { "22 2 2.5" }, pushed);
        }
    }

    [Fact]
    public void BadSpectrumValueIsRefusedWithMessage()
    {
        var (form, control) = ShowHostedControl();
        using (form)
        {
            string message = null;
            // The error text is kept only when the edit arrives already cancelled. A push would
            // overwrite it with "pushed".
            control.SpectrumValueValidating += (s, e) => message = e.Cancel ? e.Name : null;
            control.SpectrumValuePushed += (s, e) => message = "pushed";
            Assert.False(MaterialViewTests.Edit(View<DataGridView>(control, "_spectraView"), 2, 1, "abc"));
            Assert.Equal("'abc' is not a valid number or expression.", message);
        }
    }

    [Fact]
    public void ReadOnlyCurveCountsAllItsPointsAndFilesAreReadAsStored()
    {
        var (form, control) = ShowHostedControl();
        using (form)
        {
            Assert.Equal((2, 1), (control.SpectrumCountX, control.SpectrumCountY));
            // File X is relative, Z absolute: reading them converts neither; unset Y is skipped.
            var pushed = new List<string>();
            // This handler runs after the fixture's one, so for tag 0 it replaces "/tmp/acc0" with
            // the relative "acc0".
            control.AccelFilePathNeeded += (s, e) => { if (e.Tag == 0) e.Value = "acc0"; };
            control.AccelFilePathPushed += (s, e) => pushed.Add(e.Name);
            var files = View<DataGridView>(control, "_accelFilesView");
            // The files grid becomes the active view before its rows are selected.
            typeof(GridViewControl).GetProperty("ActiveView").SetValue(control, files);
            files.SelectAll();
            Assert.Equal(new[] { 0, 2 }, control.SelectedAccelFiles);
            Assert.Empty(pushed);
        }
    }

    [Fact]
    public void CurveWithOnePointMoreShowsItsLastPoint()
    {
        var (form, control) = ShowHostedControl();
        using (form)
        {
            // Another spectrum becomes current: its X curve has a third point, its Z curve one.
            control.SpectrumDataNeeded += (s, e) => { if ((e.Tag, e.RowIndex) is (0, 2) or (2, 0)) e.Value = e.ColumnIndex == 0 ? 25f : 0.1f; };
            // The extra handler runs after the fixture's and fills (0, 2) and (2, 0), which the
            // fixture leaves null. Curve 2 is empty there.
            control.SpectrumCountX = 3;
            control.SpectrumCountZ = 1;
            Assert.Equal((3, 1), (control.SpectrumCountX, control.SpectrumCountZ));
            Assert.Equal("25", View<DataGridView>(control, "_specEditX")[0, 2].FormattedValue);
            Assert.Equal("25", View<DataGridView>(control, "_specEditZ")[0, 0].FormattedValue);
        }
    }

    // The file reads the same whatever the cultures it is written and read in.
    [Theory]
    [InlineData("de-DE", "en-US")]
    [InlineData("en-US", "de-DE")]
    public unsafe void SmProjectWriterOutputReadsBackWithSmProjectReader(string writtenIn, string readIn)
    {
        // The file is deleted once read, before the reading culture is set.
        var file = Path.GetTempFileName();
        float[] freq1 = { 1, 5, 33 }, accel1 = { 0.2f, 0.4f, 0.125f }, freq2 = { 2, 7 }, accel2 = { 0.3f, 0.6f };
        float[] samples = { 0.1f, -0.2f, 0.3f };
        GridViewTests.InCulture(writtenIn, () =>
        {
            using var writer = new SmProjectWriter(file);
            writer.WriteStartDocument();
            writer.WriteStartSet("S1");
            writer.WriteStartSpectrums();
            fixed (float* f = freq1, a = accel1) writer.WriteSpectrum(f, a, 3, "sp1", 0.05f, 2);
            fixed (float* f = freq2, a = accel2) writer.WriteSpectrum(f, a, 2, "sp2", 0.02f, 1);
            writer.WriteEndSpectrums();
            writer.WriteStartAccels();
            fixed (float* d = samples) writer.WriteAccel(d, 3, "acc1", 0.02f, 1);
            writer.WriteEndAccels();
            writer.WriteEndSet();
            writer.WriteEndDocument();
        });

        var text = File.ReadAllText(file);
        File.Delete(file);
        GridViewTests.InCulture(readIn, () =>
        {
            var reader = new SmProjectReader(text);
            // Only the first spectrum is compared. sp2 is written but never checked.
            Assert.True(reader.ReadSpectra(out var freq, out var accel));
            Assert.Equal(freq1, freq);
            Assert.Equal(new[] { 0.4f, 0.8f, 0.25f }, accel); // scaled by mult 2
            // The step goes in as 0 and must come back as the 0.02 written.
            float step = 0;
            Assert.True(reader.ReadTimeHistory(out var history, ref step, out var name));
            Assert.Equal(samples, history);
            Assert.Equal(0.02f, step);
            Assert.Equal("acc1", name);
        });
    }

    [Fact]
    public void SmProjectReaderNeedsNamespaceAndPairedValues()
    {
        // Without a namespace on the root, the constructor throws.
        Assert.Throws<XmlException>(() => new SmProjectReader("<project><set/></project>"));
        // The last token has no trailing space, so it is dropped and the count is odd.
        var reader = new SmProjectReader("<project xmlns=\"urn:x\"><set><spectrums><spectrum>1 0.2 5 0.4</spectrum></spectrums></set></project>");
        Assert.False(reader.ReadSpectra(out _, out _));
    }
}
