namespace SELTANIA.RChart
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Draws line series: lines, areas, points and values, and for a MaxMinDataSerie max/min
	/// bars, bubbles, OHLC bars or candlesticks. Each point registers a hot area, so point i of a
	/// serie is hot area i (a null point gets an empty one).
	/// </summary>
	public class LinePlotter : Plotter
	{
		public static int TYPE_LINE = 0;
		public static int TYPE_B_SPLINES = 1;
		public static int TYPE_CUBIC_NATURAL = 2;
		public static int TYPE_LEAST_SQUARES_LINE = 3;

		public static int MM_NORMAL = 0;
		public static int MM_OHLC = 1;
		public static int MM_CANDLESTICK = 2;

		/// <summary>
		/// When true the Y scales are not grown by the series, and what lies outside is clipped.
		/// </summary>
		public bool fixedLimits = false;
		public int pointSize = 6;
		/// <summary>
		/// How every MaxMinDataSerie of this plotter is drawn: MM_NORMAL, MM_OHLC or MM_CANDLESTICK.
		/// </summary>
		public int MaxMinType = MM_NORMAL;

		protected override void plotSerie(Graphics g, DataSerie s, int serieSec)
		{
			s.hotAreas.removeAllElements();
			if (!(s is LineDataSerie))
				return;
			LineDataSerie serie = (LineDataSerie)s;
			Scale xscale = getActiveXScale(s);
			Scale yscale = getActiveYScale(s);
			int size = serie.getSize();
			int[] xs = new int[size];
			int[] ys = new int[size];
			for (int i = 0; i < size; i++)
			{
				xs[i] = xscale.getScreenCoord(serie.getElementX(i).getDouble());
				if (serie.getElementY(i) != null)
					ys[i] = yscale.getScreenCoord(serie.getElementY(i).getDouble());
			}
			int baseY = yscale.getScreenCoord(yscale.min);

			System.Drawing.Drawing2D.GraphicsState state = g.Save();
			if (fixedLimits)
				g.SetClip(new Rectangle(x, y, width, height));

			// A null value breaks the line: each run of points between nulls is drawn alone.
			int start = 0;
			while (start < size)
			{
				if (serie.getElementY(start) == null)
				{
					start++;
					continue;
				}
				int end = start;
				while (end + 1 < size && serie.getElementY(end + 1) != null)
					end++;
				Point[] line = getLinePoints(serie, xs, ys, start, end - start + 1);
				int n = line.Length;
				// the line's points, then the base under its last and first point, for the area
				int[] lx = new int[n + 2];
				int[] ly = new int[n + 2];
				for (int i = 0; i < n; i++)
				{
					lx[i] = line[i].X;
					ly[i] = line[i].Y;
				}
				lx[n] = line[n - 1].X;
				ly[n] = baseY;
				lx[n + 1] = line[0].X;
				ly[n + 1] = baseY;
				if (serie.fillStyle != null && n > 1)
					serie.fillStyle.drawPolygon(g, lx, ly, n + 2);
				if (serie.style != null && n > 1 && !(serie is MaxMinDataSerie && MaxMinType != MM_NORMAL))
					serie.style.drawOpenPolygon(g, lx, ly, n);
				start = end + 1;
			}

			for (int i = 0; i < size; i++)
			{
				Polygon hot = new Polygon();
				if (serie.getElementY(i) != null)
				{
					if (serie.vstyle != null)
						serie.vstyle.draw(g, xs[i], ys[i], xs[i], baseY);
					if (serie is MaxMinDataSerie)
						hot = plotMaxMin(g, (MaxMinDataSerie)serie, i, xs[i], ys[i], yscale);
					else
						hot = plotPoint(g, serie, xs[i], ys[i]);
					if (serie.valueFont != null)
						plotValue(g, serie, i, xs[i], ys[i]);
				}
				s.hotAreas.addElement(hot);
			}
			g.Restore(state);
		}

		/// <summary>
		/// The points the line of count points from first runs through. Here the straight line
		/// through the points themselves; CurvePlotter gives the curve of the serie's lineType.
		/// </summary>
		protected virtual Point[] getLinePoints(LineDataSerie s, int[] xs, int[] ys, int first, int count)
		{
			Point[] p = new Point[count];
			for (int i = 0; i < count; i++)
				p[i] = new Point(xs[first + i], ys[first + i]);
			return p;
		}

		/// <summary>
		/// The rectangle x1, y1 to x2, y2 (in any order) as a hot area.
		/// </summary>
		private static Polygon rectangle(int x1, int y1, int x2, int y2)
		{
			Polygon p = new Polygon();
			p.addPoint(Math.Min(x1, x2), Math.Min(y1, y2));
			p.addPoint(Math.Min(x1, x2), Math.Max(y1, y2));
			p.addPoint(Math.Max(x1, x2), Math.Max(y1, y2));
			p.addPoint(Math.Max(x1, x2), Math.Min(y1, y2));
			return p;
		}

		/// <summary>
		/// Draws the point (its icon, or a square of pointSize when drawPoint) and returns its hot
		/// area, pointSize wide at least.
		/// </summary>
		private Polygon plotPoint(Graphics g, LineDataSerie s, int sx, int sy)
		{
			int half = pointSize / 2;
			if (s.icon != null)
			{
				int ix = sx - s.icon.Width / 2;
				int iy = sy - s.icon.Height / 2;
				g.DrawImage(s.icon, ix, iy, s.icon.Width, s.icon.Height);
				return rectangle(ix, iy, ix + s.icon.Width, iy + s.icon.Height);
			}
			if (s.drawPoint)
				g.FillRectangle(new SolidBrush(s.pointColor), sx - half, sy - half, pointSize, pointSize);
			return rectangle(sx - half, sy - half, sx + half, sy + half);
		}

		/// <summary>
		/// Draws point i of a MaxMinDataSerie as the plotter's MaxMinType gives and returns its
		/// hot area.
		/// </summary>
		private Polygon plotMaxMin(Graphics g, MaxMinDataSerie s, int i, int sx, int sy, Scale yscale)
		{
			if (i >= s.maxData.size() || s.maxData.elementAt(i) == null)
				return plotPoint(g, s, sx, sy);
			double value = s.getElementY(i).getDouble();
			double max = ((RValue)s.maxData.elementAt(i)).getDouble();
			LineStyle style = s.maxminStyle;
			if (style == null)
				style = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);

			if (MaxMinType == MM_NORMAL && s.bubbleChart)
			{
				// The max value is the bubble's radius, in units of the Y axis.
				int r = Math.Abs(yscale.getScreenCoord(value + max) - sy);
				if (s.fillBubble)
					g.FillEllipse(new SolidBrush(s.pointColor), sx - r, sy - r, 2 * r, 2 * r);
				else
					g.DrawEllipse(new Pen(s.pointColor), sx - r, sy - r, 2 * r, 2 * r);
				return rectangle(sx - r, sy - r, sx + r, sy + r);
			}

			int smax = yscale.getScreenCoord(max);
			int smin = sy;
			if (i < s.minData.size() && s.minData.elementAt(i) != null)
				smin = yscale.getScreenCoord(((RValue)s.minData.elementAt(i)).getDouble());
			int half = s.openCloseWidth / 2;
			if (MaxMinType == MM_NORMAL)
			{
				style.draw(g, sx, smax, sx, smin);
				if (s.drawLineEnd)
				{
					style.draw(g, sx - half, smax, sx + half, smax);
					style.draw(g, sx - half, smin, sx + half, smin);
				}
				Polygon hot = plotPoint(g, s, sx, sy);
				if (Math.Abs(smax - smin) > pointSize)
					hot = rectangle(sx - half, smax, sx + half, smin);
				return hot;
			}

			int sclose = sy;
			if (i < s.closeData.size() && s.closeData.elementAt(i) != null)
				sclose = yscale.getScreenCoord(((RValue)s.closeData.elementAt(i)).getDouble());
			if (MaxMinType == MM_OHLC)
			{
				// The high-low bar, the open tick to the left and the close tick to the right.
				style.draw(g, sx, smax, sx, smin);
				style.draw(g, sx - half, sy, sx, sy);
				style.draw(g, sx, sclose, sx + half, sclose);
			}
			else
			{
				// Candlestick: the wick from high to low, then a body from open to close, in the
				// positive colour when the close is at or above the open (screen Y grows down).
				style.draw(g, sx, smax, sx, smin);
				Color c = s.positiveValueColor;
				if (sclose > sy)
					c = s.negativeValueColor;
				int top = Math.Min(sy, sclose);
				int h = Math.Max(Math.Abs(sclose - sy), 1);
				g.FillRectangle(new SolidBrush(c), sx - half, top, 2 * half, h);
				style.drawRect(g, sx - half, top, sx + half, top + h);
			}
			return rectangle(sx - half, Math.Min(smax, smin), sx + half, Math.Max(smax, smin));
		}

		/// <summary>
		/// Writes the value of point i above it, in the serie's format, template or data label.
		/// </summary>
		private void plotValue(Graphics g, LineDataSerie s, int i, int sx, int sy)
		{
			string label = s.doubleToString(s.getElementY(i).getDouble());
			string value = label;
			if (s.labelTemplate.Length > 0)
				label = s.labelTemplate;
			if (s.dataLabels != null)
				if (s.dataLabels.GetLength(0) > i)
					label = s.dataLabels[i];
			ChartLabel l = new ChartLabel(label, value, false, false);
			l.defaultFont = s.valueFont;
			l.defaultColor = s.valueColor;
			l.initialize(g, chart);
			l.paint(g, sx - l.requiredWidth / 2, sy - 4 - l.requiredHeight, -1, -1);
		}
	}
}
