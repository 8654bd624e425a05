using System;
using System.Linq;

namespace DataLib
{
	/// <summary>
	/// Settings and helpers shared by the grids: number display formats and the direction
	/// conversions of the layout.
	/// </summary>
	public static class LibNet
	{
		/// <summary>
		/// Format of numbers whose magnitude is at least 1.
		/// </summary>
		public static string BigNumberFormat { get; set; } = "#";

		/// <summary>
		/// Format of numbers whose magnitude is below 1.
		/// </summary>
		public static string SmallNumberFormat { get; set; } = "0.###";

		/// <summary>
		/// Whether an editor shows a number in these formats instead of in full.
		/// </summary>
		public static bool UseNumberFormatsForEditing { get; set; } = true;

		/// <summary>
		/// A name is not empty, has no leading or trailing blanks, and no quotes or control
		/// characters.
		/// </summary>
		public static bool IsValidName(string name) =>
			!string.IsNullOrWhiteSpace(name) && name.Trim() == name && name.IndexOf('"') < 0 && !name.Any(char.IsControl);

		public static bool CompareString(string a, string b, bool ignoreCase) =>
			string.Equals(a, b, ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture);

		/// <summary>
		/// (fi, theta, r) in degrees, fi in the XY plane from X and theta up from that plane,
		/// become (x, y, z).
		/// </summary>
		public static void SpherToRect(ref double a, ref double b, ref double c)
		{
			double fi = a * Math.PI / 180, theta = b * Math.PI / 180, r = c;
			a = r * Math.Cos(theta) * Math.Cos(fi);
			b = r * Math.Cos(theta) * Math.Sin(fi);
			c = r * Math.Sin(theta);
		}

		/// <summary>
		/// (x, y, z) become (fi, theta, r) as SpherToRect takes them.
		/// </summary>
		public static void RectToSpher(ref double a, ref double b, ref double c)
		{
			double x = a, y = b, z = c;
			double r = Math.Sqrt(x * x + y * y + z * z);
			a = Math.Atan2(y, x) * 180 / Math.PI;
			b = r == 0 ? 0 : Math.Asin(z / r) * 180 / Math.PI;
			c = r;
		}
	}
}
