namespace WinFormsExtension;

public static class Geometry {
	/// <summary>
	/// True when p lies inside the triangle abc or on its border.
	/// </summary>
	public static bool PointInTriangle(Point p, Point a, Point b, Point c) {
		long d1 = Cross(p, a, b), d2 = Cross(p, b, c), d3 = Cross(p, c, a);
		return !((d1 < 0 || d2 < 0 || d3 < 0) && (d1 > 0 || d2 > 0 || d3 > 0));
	}

	private static long Cross(Point p, Point a, Point b) => (long)(p.X - b.X) * (a.Y - b.Y) - (long)(a.X - b.X) * (p.Y - b.Y);
}
