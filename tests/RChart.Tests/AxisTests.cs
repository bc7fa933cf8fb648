using System.Drawing;
using System.Linq;
using SELTANIA.RChart;
using Xunit;

/// <summary>
/// Target zones of the chart and of its axes, built from loader parameters, painted to a bitmap
/// and read back by pixel.
/// </summary>
public class AxisTests
{
	static readonly Color red = ChartLoader.convertColor("RED");

	/// <summary>
	/// Builds a chart over a y scale from 100 to 200 with the pairs key, value, value, and paints it.
	/// </summary>
	static Chart build(Bitmap bmp, params string[] p)
	{
		return LinePlotterTests.build(bmp, new[] { "YSCALE_MIN", "100", "YSCALE_MAX", "200", "SERIE_1", "A",
			"SERIE_DATA_1", "110|110|110", "SERIE_STYLE_1", "1|BLUE|LINE" }.Concat(p).ToArray());
	}

	/// <summary>
	/// True when a pixel in column x between the values v1 and v2 of the y scale is red.
	/// </summary>
	static bool anyRed(Bitmap bmp, Chart c, int x, double v1, double v2)
	{
		for (int y = c.YAxis.scale.getScreenCoord(v2); y <= c.YAxis.scale.getScreenCoord(v1); y++)
			if (bmp.GetPixel(x, y).ToArgb() == red.ToArgb())
				return true;
		return false;
	}

	[Fact]
	public void chartZoneInPercentStartsAtTheScaleMinimum()
	{
		Bitmap bmp = new Bitmap(500, 500);
		Chart c = build(bmp, "CHART_TARGET_ZONE_1", "50%;100%;;RED");
		int x = c.XAxis.scale.getScreenCoord(1);
		Assert.True(anyRed(bmp, c, x, 160, 190));
		Assert.False(anyRed(bmp, c, x, 110, 140));
	}

	[Fact]
	public void chartZoneWithoutEndIsNotFilled()
	{
		Bitmap bmp = new Bitmap(500, 500);
		Chart c = build(bmp, "CHART_TARGET_ZONE_1", "150;;;RED");
		Assert.False(anyRed(bmp, c, c.XAxis.scale.getScreenCoord(1), 160, 190));
	}

	[Fact]
	public void axisZoneInPercentStartsAtTheScaleMinimum()
	{
		Bitmap bmp = new Bitmap(500, 500);
		Chart c = build(bmp, "YAXIS_TARGET_ZONE_1", "50%;100%;;RED");
		int x = c.YAxis.x + c.YAxis.width - c.YAxis.barWidth + 1;
		Assert.True(anyRed(bmp, c, x, 160, 190));
		Assert.False(anyRed(bmp, c, x, 110, 140));
	}

	[Fact]
	public void axisZoneWithoutEndIsNotFilled()
	{
		Bitmap bmp = new Bitmap(500, 500);
		Chart c = build(bmp, "YAXIS_TARGET_ZONE_1", "150;;;RED");
		Assert.False(anyRed(bmp, c, c.YAxis.x + c.YAxis.width - c.YAxis.barWidth + 1, 160, 190));
	}
}
