using System.Drawing;
using System.Linq;
using SELTANIA.RChart;
using Xunit;

/// <summary>
/// Pie and radar charts built from loader parameters and painted to a bitmap.
/// </summary>
public class PieRadarTests
{
	/// <summary>
	/// Builds a 300 by 300 chart from the pairs key, value over plain white.
	/// </summary>
	static Chart build(params string[] p)
	{
		return ChartTests.build(300, 300, new[] { "CHART_FILL", "WHITE" }.Concat(p).ToArray());
	}

	[Fact]
	public void radarWithoutFactorNamesPaints()
	{
		Chart c = build("SERIE_1", "A", "SERIE_TYPE_1", "RADAR", "SERIE_DATA_1", "8|6|9|4|7",
			"RADARCHART_FACTOR_MIN", "0|0|0|0|0", "RADARCHART_FACTOR_MAX", "10|10|10|10|10");
		Assert.Equal(5, ViewerTests.paint(c));
	}

	[Fact]
	public void radarWithFewerFactorNamesThanValuesPaints()
	{
		// the third spoke lies at 234 degrees, on the left side, and has no name
		Chart c = build("SERIE_1", "A", "SERIE_TYPE_1", "RADAR", "SERIE_DATA_1", "8|6|9|4|7",
			"RADARCHART_FACTOR_MIN", "0|0|0|0|0", "RADARCHART_FACTOR_MAX", "10|10|10|10|10",
			"RADARCHART_FACTOR_NAMES", "Price|Quality");
		Assert.Equal(5, ViewerTests.paint(c));
	}

	/// <summary>
	/// A radar with one grid ring at full radius, whose label is the first factor's maximum.
	/// </summary>
	static Bitmap radarGrid(string mins, string data)
	{
		return ViewerTests.render(build("SERIE_1", "A", "SERIE_TYPE_1", "RADAR", "SERIE_DATA_1", data,
			"RADARCHART_FACTOR_NAMES", "A|B|C", "RADARCHART_FACTOR_MIN", mins, "RADARCHART_FACTOR_MAX", "200|100|100",
			"RADARCHART_TICKS", "1", "RADARCHART_GRID", "1|GRAY|NORMAL", "RADARCHART_GRID_FONT", "Arial|PLAIN|12"));
	}

	[Fact]
	public void radarGridLabelsStartFromTheFirstFactorMinimum()
	{
		// the same points; the ring reads 200 in both, not 100 when the first factor starts at 100
		Assert.True(ViewerTests.same(radarGrid("100|0|0", "150|50|50"), radarGrid("0|0|0", "100|50|50")));
	}

	[Fact]
	public void pieKeepsItsBorderAfterAnExplodedSlice()
	{
		Chart c = build("SERIE_1", "A", "SERIE_TYPE_1", "PIE", "SERIE_DATA_1", "20|15|10",
			"SERIE_TOGETHER_1", "TRUE|FALSE|TRUE");
		ViewerTests.render(c);
		Assert.NotNull(((PiePlotter)c.Plotters[0]).border);
	}

	[Fact]
	public void pieWithAOneDegreeSlicePaints()
	{
		Chart c = build("SERIE_1", "A", "SERIE_TYPE_1", "PIE", "SERIE_DATA_1", "1|359");
		Assert.Equal(2, ViewerTests.paint(c));
	}
}
