using SentinelNET;
using WinFormsExtension;
using Xunit;

namespace Tests;

public class CoreTests
{
    [Fact]
    public void StringCalculatorEvaluatesValidAndRejectsInvalid()
    {
        Assert.Equal(7.0, new StringCalculator().Calc("1+2*3"));
        Assert.True(double.IsNaN(new StringCalculator().Calc("2*(3")));
    }

    [Theory]
    [InlineData("XSL", "SL-AdminMode", null, global::KeyType.SL_AdminMode)]
    [InlineData("HL", "Net10", "Sentinel", global::KeyType.Sentinel_HL_Net_10)]
    [InlineData("HL", "Pro", "HL", global::KeyType.HL_Pro)]
    public void EnumStringizerParsesKeyTypes(string type, string keyType, string hwPlatform, global::KeyType expected)
    {
        Assert.Equal(expected, EnumStringizer.Parse(type, keyType, hwPlatform));
    }

    [Fact]
    public void SentinelFindsNoKey()
    {
        Assert.False(Sentinel.Present);
        Assert.Equal(HaspStatus.HaspNotFound, Sentinel.LastError);
        Assert.False(Sentinel.UpdateKey("<v2c/>"));
    }
}
