using System.IO;
using System.Xml;
using DataLib;
using Xunit;

namespace Tests;

public class AccelSpectraTests
{
    [Fact]
    public unsafe void SmProjectWriterOutputReadsBackWithSmProjectReader()
    {
        var file = Path.GetTempFileName();
        float[] freq1 = { 1, 5, 33 }, accel1 = { 0.2f, 0.4f, 0.125f }, freq2 = { 2, 7 }, accel2 = { 0.3f, 0.6f };
        float[] samples = { 0.1f, -0.2f, 0.3f };
        using (var writer = new SmProjectWriter(file))
        {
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
        }

        var reader = new SmProjectReader(File.ReadAllText(file));
        File.Delete(file);
        Assert.True(reader.ReadSpectra(out var freq, out var accel));
        Assert.Equal(freq1, freq);
        Assert.Equal(new[] { 0.4f, 0.8f, 0.25f }, accel); // scaled by mult 2
        float step = 0;
        Assert.True(reader.ReadTimeHistory(out var history, ref step, out var name));
        Assert.Equal(samples, history);
        Assert.Equal(0.02f, step);
        Assert.Equal("acc1", name);
    }

    [Fact]
    public void SmProjectReaderNeedsNamespaceAndPairedValues()
    {
        Assert.Throws<XmlException>(() => new SmProjectReader("<project><set/></project>"));
        // The last token has no trailing space, so it is dropped and the count is odd.
        var reader = new SmProjectReader("<project xmlns=\"urn:x\"><set><spectrums><spectrum>1 0.2 5 0.4</spectrum></spectrums></set></project>");
        Assert.False(reader.ReadSpectra(out _, out _));
    }
}
