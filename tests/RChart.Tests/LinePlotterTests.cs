using System.Drawing;
using System.Linq;
using SELTANIA.RChart;
using Xunit;

/// <summary>
/// Line charts built from loader parameters, painted to a bitmap and read back by pixel.
/// </summary>
public class LinePlotterTests
{
	static readonly Color red = ChartLoader.convertColor("RED");
	static readonly Color blue = ChartLoader.convertColor("BLUE");
	static readonly Color green = ChartLoader.convertColor("GREEN");

	/// <summary>
	/// Builds a chart from the pairs key, value, value over plain white, and paints it.
	/// </summary>
	internal static Chart build(Bitmap bmp, params string[] p)
	{
		Chart c = ChartTests.build(bmp.Width, bmp.Height,
			new[] { "CHART_FILL", "WHITE", "XSCALE_MIN", "0", "YSCALE_MIN", "0", "YSCALE_MAX", "40" }.Concat(p).ToArray());
		c.paint(Graphics.FromImage(bmp));
		return c;
	}

	/// <summary>
	/// Screen point of value x, y on the chart's scales.
	/// </summary>
	internal static Point at(Chart c, double x, double y)
	{
		return new Point(c.Plotters[0].XScale.getScreenCoord(x), c.Plotters[0].YScale.getScreenCoord(y));
	}

	/// <summary>
	/// True when a pixel of colour col lies within one pixel of p.
	/// </summary>
	internal static bool near(Bitmap bmp, Point p, Color col)
	{
		for (int dx = -1; dx <= 1; dx++)
			for (int dy = -1; dy <= 1; dy++)
				if (bmp.GetPixel(p.X + dx, p.Y + dy).ToArgb() == col.ToArgb())
					return true;
		return false;
	}

	[Fact]
	public void lineChartDrawsEachSerieAndBreaksAtNull()
	{
		Bitmap bmp = new Bitmap(500, 500);
		Chart c = build(bmp, "SERIE_1", "A", "SERIE_DATA_1", "10|20|NULL|20|10", "SERIE_STYLE_1", "1|RED|LINE",
			"SERIE_2", "B", "SERIE_DATA_2", "30|30|30|30|30", "SERIE_STYLE_2", "1|BLUE|LINE");
		Assert.Equal(2, c.Plotters[0].getSeriesCount());
		Assert.IsType<LinePlotter>(c.Plotters[0]);
		Assert.True(near(bmp, at(c, 0, 10), red));
		Assert.True(near(bmp, at(c, 0.5, 15), red));
		Assert.True(near(bmp, at(c, 3, 20), red));
		Assert.True(near(bmp, at(c, 2, 30), blue));
		// across the gap, where a line from point 1 to point 3 would run
		Assert.False(near(bmp, at(c, 2, 20), red));
		// the null point keeps its slot among the hot areas, so point 3 stays hot area 3
		Assert.Equal(5, c.Plotters[0].getSerie(0).hotAreas.size());
		Assert.Equal(0, ((Polygon)c.Plotters[0].getSerie(0).hotAreas.elementAt(2)).size());
	}

	[Fact]
	public void areaFillCoversTheAreaUnderTheLine()
	{
		Bitmap bmp = new Bitmap(500, 500);
		Chart c = build(bmp, "SERIE_1", "A", "SERIE_DATA_1", "20|20|20", "SERIE_FILL_1", "GREEN");
		Assert.True(near(bmp, at(c, 1, 10), green));
		Assert.False(near(bmp, at(c, 1, 30), green));
	}

	[Fact]
	public void leastSquaresDrawsTheFittedLine()
	{
		Bitmap bmp = new Bitmap(500, 500);
		// 0, 20, 0, 20 fit y = 4 + 4x: 10 at x = 1.5, 16 at x = 3
		Chart c = build(bmp, "SERIE_1", "A", "SERIE_TYPE_1", "LINE_LEAST_SQUARES", "SERIE_DATA_1", "0|20|0|20", "SERIE_STYLE_1", "1|RED|LINE");
		Assert.IsType<CurvePlotter>(c.Plotters[0]);
		Assert.True(near(bmp, at(c, 1.5, 10), red));
		Assert.True(near(bmp, at(c, 3, 16), red));
		Assert.False(near(bmp, at(c, 1, 20), red));
	}

	[Fact]
	public void curvesRunThroughOrNearThePoints()
	{
		Bitmap bmp = new Bitmap(500, 500);
		Chart c = build(bmp, "SERIE_1", "A", "SERIE_TYPE_1", "CURVE", "SERIE_DATA_1", "10|30|10|30", "SERIE_STYLE_1", "1|RED|LINE",
			"SERIE_2", "B", "SERIE_TYPE_2", "B-SPLINES", "SERIE_DATA_2", "10|30|10|30", "SERIE_STYLE_2", "1|BLUE|LINE");
		// the natural cubic curve passes through each point, and not straight between them
		Assert.True(near(bmp, at(c, 1, 30), red));
		Assert.False(near(bmp, at(c, 0.5, 20), red));
		// the B-spline starts and ends on the end points and stays inside the points' range
		Assert.True(near(bmp, at(c, 0, 10), blue));
		Assert.True(near(bmp, at(c, 3, 30), blue));
		Assert.False(near(bmp, at(c, 1, 30), blue));
	}

	[Fact]
	public void maxMinSeriesDrawOHLCCandlesticksAndBubbles()
	{
		// OHLC: the open tick to the left of the bar, the close tick to the right
		Bitmap bmp = new Bitmap(500, 500);
		string[] ohlc = { "XSCALE_MIN", "-1", "SERIE_1", "A", "SERIE_DATA_1", "10|20", "SERIE_CLOSE_DATA_1", "20|10", "SERIE_MAX_DATA_1", "30|30",
			"SERIE_MIN_DATA_1", "5|5", "SERIE_MAXMIN_STYLE_1", "1|RED|LINE", "SERIE_OPENCLOSE_WIDTH_1", "10" };
		Chart c = build(bmp, ohlc);
		Assert.Equal(LinePlotter.MM_OHLC, ((LinePlotter)c.Plotters[0]).MaxMinType);
		Point open = at(c, 0, 10);
		Point close = at(c, 0, 20);
		Assert.True(near(bmp, new Point(open.X - 3, open.Y), red));
		Assert.True(near(bmp, new Point(close.X + 3, close.Y), red));
		Assert.False(near(bmp, new Point(open.X + 3, open.Y), red));

		// candlesticks: a rising day in the positive colour, a falling one in the negative colour
		bmp = new Bitmap(500, 500);
		string[] candles = new string[ohlc.Length + 6];
		ohlc.CopyTo(candles, 0);
		new string[] { "SERIE_LINE_TYPE_1", "CANDLESTICK", "SERIE_CANDLE_POSITIVE_COLOR_1", "GREEN", "SERIE_CANDLE_NEGATIVE_COLOR_1", "BLUE" }.CopyTo(candles, ohlc.Length);
		c = build(bmp, candles);
		Assert.Equal(LinePlotter.MM_CANDLESTICK, ((LinePlotter)c.Plotters[0]).MaxMinType);
		Assert.True(near(bmp, new Point(at(c, 0, 15).X + 2, at(c, 0, 15).Y), green));
		Assert.True(near(bmp, new Point(at(c, 1, 15).X + 2, at(c, 1, 15).Y), blue));

		// bubbles: the max value is the radius, in Y axis units
		bmp = new Bitmap(500, 500);
		c = build(bmp, "SERIE_1", "A", "SERIE_DATA_1", "20", "SERIE_MAX_DATA_1", "5", "SERIE_BUBBLE_1", "TRUE",
			"SERIE_FILL_BUBBLE_1", "TRUE", "SERIE_POINT_COLOR_1", "RED", "SERIE_DRAW_LINE_1", "FALSE");
		Assert.True(near(bmp, at(c, 0, 24), red));
		Assert.False(near(bmp, at(c, 0, 27), red));
	}

	/// <summary>
	/// Records the serie and point of each click event.
	/// </summary>
	class ClickRecorder : ChartAdapter
	{
		public string serie = null;
		public int point = -1;

		public override void chartEvent(Chart c, int type)
		{
			if (type == Chart.EVENT_POINT_CLICKED)
			{
				serie = c.selectedSerie.name;
				point = c.selectedSeriePoint;
			}
		}
	}

	[Fact]
	public void clickOnAPointReachesTheListener()
	{
		Bitmap bmp = new Bitmap(500, 500);
		Chart c = build(bmp, "CHART_POINT_SELECTION", "TRUE", "SERIE_1", "A", "SERIE_DATA_1", "10|20|30", "SERIE_POINT_1", "TRUE",
			"SERIE_2", "B", "SERIE_DATA_2", "30|20|10", "SERIE_POINT_2", "TRUE");
		ClickRecorder listener = new ClickRecorder();
		c.addChartListener(listener);
		Point p = at(c, 2, 10);
		c.mouseMoved(p.X, p.Y);
		c.mouseClick();
		Assert.Equal("B", listener.serie);
		Assert.Equal(2, listener.point);
	}
}
