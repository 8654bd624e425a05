using SentinelNET;
using WinFormsExtension;
using Xunit;

namespace Tests;

public class CoreTests
{
    [Theory]
    [InlineData("1+2*3", 7.0)]
    [InlineData("-(2)+3", 1.0)]
    [InlineData("-(1)-(2)*2", -5.0)]
    [InlineData("-2*(3-5)/4", 1.0)]
    [InlineData("1e-3-1", -0.999)]
    [InlineData("2.5E+2 + .5", 250.5)]
    [InlineData("2*(3", double.NaN)]
    [InlineData("2 3", double.NaN)]
    [InlineData("1e3e4", double.NaN)]
    [InlineData("--2", double.NaN)]
    [InlineData("x", double.NaN)]
    public void StringCalculatorFollowsSignBracketAndExponentRules(string expression, double expected)
    {
        // An expected NaN marks text the calculator must reject: an open bracket, two numbers in a
        // row, a double exponent, a doubled sign or a name.
        Assert.Equal(expected, new StringCalculator().Calc(expression), 9);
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
        // The test run has no key attached, so presence is false and the last status is
        // HaspNotFound.
        Assert.False(Sentinel.Present);
        Assert.Equal(HaspStatus.HaspNotFound, Sentinel.LastError);
        Assert.False(Sentinel.UpdateKey("<v2c/>"));
    }
}
