using System;

public enum KeyType
{
    Undefined = 0,
    SL_UserMode = 1,
    SL_AdminMode = 2,
    Sentinel_HL_Pro = 3,
    HL_Pro = 4,
    HL_Net_10 = 5,
    HL_Net_50 = 6,
    Sentinel_HL_Net_10 = 8
}

public class EnumStringizer
{
    public static string ToText(Enum keyType)
    {
        // Underscores in the member name become hyphens, so SL_AdminMode reads as "SL-AdminMode";
        // Parse compares the SL key type against this hyphenated form.
        return keyType.ToString().Replace('_', '-');
    }

    public static KeyType Parse(string type, string keyType, string hwPlatform)
    {
        // Throws on a null type, and on a null keyType once the key is neither SL nor on the
        // Sentinel platform; a null hwPlatform is taken. The SL check runs first, so hwPlatform is
        // ignored for SL keys.
        if (type.EndsWith("SL"))
        {
            return keyType == ToText(KeyType.SL_AdminMode) ? KeyType.SL_AdminMode : KeyType.SL_UserMode;
        }
        if (hwPlatform == "Sentinel")
        {
            return keyType == "Net10" ? KeyType.Sentinel_HL_Net_10 : KeyType.Sentinel_HL_Pro;
        }
        // Any non-"Pro" key type that does not end in "10" falls through to HL_Net_50, so unknown
        // or empty values are classed as a 50-seat network key.
        return keyType == "Pro" ? KeyType.HL_Pro : (keyType.EndsWith("10") ? KeyType.HL_Net_10 : KeyType.HL_Net_50);
    }
}
