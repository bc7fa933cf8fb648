namespace SELTANIA.RChart
{
	using System;
	using System.Drawing;

	/// <summary>
	/// A line plotter that draws each serie by its lineType: B-splines, natural cubic curves
	/// or the least squares line; TYPE_LINE series are drawn straight.
	/// </summary>
	public class CurvePlotter : LinePlotter
	{
		/// <summary>
		/// Number of straight pieces a curve is drawn with between two points.
		/// </summary>
		public int segments = 24;

		protected override Point[] getLinePoints(LineDataSerie s, int[] xs, int[] ys, int first, int count)
		{
			Point[] p = base.getLinePoints(s, xs, ys, first, count);
			if (count < 2)
				return p;
			if (s.lineType == TYPE_LEAST_SQUARES_LINE)
				return leastSquares(p);
			if (count < 3)
				return p;
			if (s.lineType == TYPE_CUBIC_NATURAL)
				return naturalCubic(p);
			if (s.lineType == TYPE_B_SPLINES)
				return bSpline(p);
			return p;
		}

		/// <summary>
		/// The straight line y = a + b x that fits the points best, from the lowest to the highest x.
		/// </summary>
		private Point[] leastSquares(Point[] p)
		{
			int n = p.Length;
			double sx = 0, sy = 0, sxx = 0, sxy = 0;
			int minX = p[0].X, maxX = p[0].X;
			for (int i = 0; i < n; i++)
			{
				sx += p[i].X;
				sy += p[i].Y;
				sxx += (double)p[i].X * p[i].X;
				sxy += (double)p[i].X * p[i].Y;
				minX = Math.Min(minX, p[i].X);
				maxX = Math.Max(maxX, p[i].X);
			}
			double d = n * sxx - sx * sx;
			if (d == 0)
				return p;
			double b = (n * sxy - sx * sy) / d;
			double a = (sy - b * sx) / n;
			return new Point[] { new Point(minX, (int)Math.Round(a + b * minX)), new Point(maxX, (int)Math.Round(a + b * maxX)) };
		}

		/// <summary>
		/// Second derivatives of the natural cubic spline through v at t = 0, 1, 2 ... (zero at both
		/// ends), by the tridiagonal system 4 M[i] + M[i-1] + M[i+1] = 6 (v[i+1] - 2 v[i] + v[i-1]).
		/// </summary>
		private static double[] splineMoments(double[] v)
		{
			int n = v.Length;
			double[] m = new double[n];
			double[] c = new double[n];
			double[] d = new double[n];
			for (int i = 1; i < n - 1; i++)
			{
				double r = 6 * (v[i + 1] - 2 * v[i] + v[i - 1]);
				double w = 4 - (i > 1 ? c[i - 1] : 0);
				c[i] = 1 / w;
				d[i] = (r - (i > 1 ? d[i - 1] : 0)) / w;
			}
			for (int i = n - 2; i >= 1; i--)
				m[i] = d[i] - c[i] * m[i + 1];
			return m;
		}

		/// <summary>
		/// The natural cubic spline through every point, x and y each a spline of the point index.
		/// </summary>
		private Point[] naturalCubic(Point[] p)
		{
			int n = p.Length;
			double[] vx = new double[n];
			double[] vy = new double[n];
			for (int i = 0; i < n; i++)
			{
				vx[i] = p[i].X;
				vy[i] = p[i].Y;
			}
			double[] mx = splineMoments(vx);
			double[] my = splineMoments(vy);
			Point[] r = new Point[(n - 1) * segments + 1];
			for (int i = 0; i < n - 1; i++)
				for (int k = 0; k < segments; k++)
				{
					double t = (double)k / segments;
					r[i * segments + k] = new Point(spline(vx, mx, i, t), spline(vy, my, i, t));
				}
			r[r.Length - 1] = p[n - 1];
			return r;
		}

		private static int spline(double[] v, double[] m, int i, double t)
		{
			double u = 1 - t;
			return (int)Math.Round(u * v[i] + t * v[i + 1] + ((u * u * u - u) * m[i] + (t * t * t - t) * m[i + 1]) / 6);
		}

		/// <summary>
		/// The uniform cubic B-spline with the points as control points; the end points are
		/// repeated so the curve starts and ends on them.
		/// </summary>
		private Point[] bSpline(Point[] p)
		{
			int n = p.Length;
			Point[] c = new Point[n + 4];
			c[0] = c[1] = p[0];
			Array.Copy(p, 0, c, 2, n);
			c[n + 2] = c[n + 3] = p[n - 1];
			Point[] r = new Point[(n + 1) * segments + 1];
			for (int i = 0; i < n + 1; i++)
				for (int k = 0; k <= segments; k++)
				{
					if (k == segments && i < n)
						continue;
					double t = (double)k / segments;
					double b0 = (1 - t) * (1 - t) * (1 - t) / 6;
					double b1 = (3 * t * t * t - 6 * t * t + 4) / 6;
					double b2 = (-3 * t * t * t + 3 * t * t + 3 * t + 1) / 6;
					double b3 = t * t * t / 6;
					r[i * segments + k] = new Point(
						(int)Math.Round(b0 * c[i].X + b1 * c[i + 1].X + b2 * c[i + 2].X + b3 * c[i + 3].X),
						(int)Math.Round(b0 * c[i].Y + b1 * c[i + 1].Y + b2 * c[i + 2].Y + b3 * c[i + 3].Y));
				}
			return r;
		}
	}
}
