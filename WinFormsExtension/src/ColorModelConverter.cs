namespace WinFormsExtension;

/// <summary>
/// RGB to HSL and back on the scale of the Windows colour dialog: hue 0..239, saturation and
/// luminance 0..240.
/// </summary>
public static class ColorModelConverter {
	private const int HlsMax = 240;
	private const int RgbMax = 255;

	public static void ToHSL(Color color, out int hue, out int saturation, out int luminance) {
		int max = Math.Max(color.R, Math.Max(color.G, color.B));
		int min = Math.Min(color.R, Math.Min(color.G, color.B));
		// Adding RgbMax rounds to nearest. Pure red gives (255*240+255)/510 = 120.
		luminance = ((max + min) * HlsMax + RgbMax) / (2 * RgbMax);
		if (max == min) {
			hue = 160; // undefined hue: the dialog shows 160 for greys
			saturation = 0;
			return;
		}
		int delta = max - min;
		// Pure red takes this first branch at luminance 120: (255*240+127)/255 = 240.
		saturation = luminance <= HlsMax / 2
			? (delta * HlsMax + (max + min) / 2) / (max + min)
			: (delta * HlsMax + (2 * RgbMax - max - min) / 2) / (2 * RgbMax - max - min);
		// Each term is the channel's distance from max in sixths of the circle, rounded. Pure red
		// gives r 0, g 40 and b 40, so hue = 40-40 = 0.
		int r = ((max - color.R) * (HlsMax / 6) + delta / 2) / delta;
		int g = ((max - color.G) * (HlsMax / 6) + delta / 2) / delta;
		int b = ((max - color.B) * (HlsMax / 6) + delta / 2) / delta;
		hue = color.R == max ? b - g : color.G == max ? HlsMax / 3 + r - b : 2 * HlsMax / 3 + g - r;
		if (hue < 0) hue += HlsMax;
		if (hue >= HlsMax) hue -= HlsMax;
	}

	public static Color FromHSL(int hue, int saturation, int luminance) {
		if (saturation == 0) {
			int grey = luminance * RgbMax / HlsMax;
			return Color.FromArgb(grey, grey, grey);
		}
		int magic2 = luminance <= HlsMax / 2
			? (luminance * (HlsMax + saturation) + HlsMax / 2) / HlsMax
			: luminance + saturation - (luminance * saturation + HlsMax / 2) / HlsMax;
		int magic1 = 2 * luminance - magic2;
		return Color.FromArgb(
			ToRgb(magic1, magic2, hue + HlsMax / 3),
			ToRgb(magic1, magic2, hue),
			ToRgb(magic1, magic2, hue - HlsMax / 3));
	}

	private static int ToRgb(int n1, int n2, int hue) {
		// FromHSL passes hue offset by ±80, and one wrap brings it into 0..240. A hue of 240 is
		// kept and gives n1.
		if (hue < 0) hue += HlsMax;
		if (hue > HlsMax) hue -= HlsMax;
		int value = hue < HlsMax / 6 ? n1 + ((n2 - n1) * hue + HlsMax / 12) / (HlsMax / 6)
			: hue < HlsMax / 2 ? n2
			: hue < HlsMax * 2 / 3 ? n1 + ((n2 - n1) * (HlsMax * 2 / 3 - hue) + HlsMax / 12) / (HlsMax / 6)
			: n1;
		// The value is on the 0..240 scale. This rescales it to 0..255 with rounding and clamps
		// it.
		return Math.Min(RgbMax, Math.Max(0, (value * RgbMax + HlsMax / 2) / HlsMax));
	}
}
