using System.Drawing;
using System.Linq;
using SELTANIA.RChart;
using Xunit;

/// <summary>
/// Bar, 3D bar and 3D line charts built from loader parameters and painted: scales of series on
/// additional axes, positions of horizontal bars, labels of stacked bars and series of unequal length.
/// </summary>
public class BarPlotterTests
{
	/// <summary>
	/// Builds a 500 by 400 chart from the pairs key, value, value over plain white.
	/// </summary>
	static Chart build(params string[] p)
	{
		return ChartTests.build(500, 400, new[] { "CHART_FILL", "WHITE", "XSCALE_MIN", "0", "YSCALE_MIN", "0" }.Concat(p).ToArray());
	}

	[Fact]
	public void serieOnAdditionalYAxisGrowsThatAxisScale()
	{
		Chart c = build("YSCALE_MAX", "20", "Y_1AXIS", "TRUE", "Y_1SCALE_MIN", "0", "Y_1SCALE_MAX", "10",
			"SERIE_1", "A", "SERIE_TYPE_1", "BAR", "SERIE_DATA_1", "5|50|30", "SERIE_SECONDARY_YAXIS_1", "1");
		Assert.Equal(50, c.Plotters[0].getSerie(0).secondaryYAxis.scale.max);
		Assert.Equal(20, c.Plotters[0].YScale.max);
	}

	[Fact]
	public void horizontal3DBarOnAdditionalYAxisKeepsValueAndCategoryScales()
	{
		Chart c = build("XSCALE_MAX", "10", "YSCALE_MAX", "10", "Y_1AXIS", "TRUE", "BARCHART_VERTICAL", "FALSE",
			"SERIE_1", "A", "SERIE_TYPE_1", "BAR3D", "SERIE_DATA_1", "30|50", "SERIE_SECONDARY_YAXIS_1", "1");
		Assert.Equal(50, c.Plotters[0].XScale.max);
		Scale category = c.Plotters[0].getSerie(0).secondaryYAxis.scale;
		Assert.Equal(0, category.min);
		Assert.Equal(2, category.max);
	}

	[Fact]
	public void horizontalStackedLabelWithoutSumShowsTheBarsOwnValue()
	{
		string[] p = { "BARCHART_VERTICAL", "FALSE", "BARCHART_CUMULATIVE", "TRUE", "BARCHART_SUMMED_LABELS", "FALSE",
			"SERIE_1", "A", "SERIE_TYPE_1", "BAR", "SERIE_DATA_1", "1.5|1.5", "SERIE_FONT_1", "Arial|PLAIN|12",
			"SERIE_2", "B", "SERIE_TYPE_2", "BAR", "SERIE_DATA_2", "2|2" };
		Bitmap shown = ViewerTests.render(build(p));
		// the same chart with the label text 1.5 given outright
		string[] labelled = new string[p.Length + 2];
		p.CopyTo(labelled, 0);
		labelled[p.Length] = "SERIE_DATA_LABELS_1";
		labelled[p.Length + 1] = "1.5|1.5";
		Assert.True(ViewerTests.same(ViewerTests.render(build(labelled)), shown));
	}

	[Fact]
	public void horizontal3DBarsSitInTheirCategorySlots()
	{
		Chart c = build("BARCHART_VERTICAL", "FALSE", "SERIE_1", "A", "SERIE_TYPE_1", "BAR3D", "SERIE_DATA_1", "3|1|2");
		ViewerTests.render(c);
		Scale category = c.Plotters[0].YScale;
		// the bar of category i is centred on the tick at i + 1
		for (int i = 0; i < 3; i++)
		{
			Polygon bar = (Polygon)c.Plotters[0].getSerie(0).hotAreas.elementAt(i);
			for (int k = 0; k < 4; k++)
				Assert.InRange(bar.getY(k), category.getScreenCoord(i + 1.5), category.getScreenCoord(i + 0.5));
		}
	}

	[Fact]
	public void bars3DWithAShorterSerieDrawWhatEachHas()
	{
		Chart c = build("SERIE_1", "A", "SERIE_TYPE_1", "BAR3D", "SERIE_DATA_1", "1|2|3",
			"SERIE_2", "B", "SERIE_TYPE_2", "BAR3D", "SERIE_DATA_2", "1|2");
		Assert.Equal(5, ViewerTests.paint(c));
	}

	[Fact]
	public void stacked3DLabelsSumOnlyWhatTheSeriesHave()
	{
		Chart c = build("BARCHART_CUMULATIVE", "TRUE",
			"SERIE_1", "A", "SERIE_TYPE_1", "BAR3D", "SERIE_DATA_1", "1|2|3",
			"SERIE_2", "B", "SERIE_TYPE_2", "BAR3D", "SERIE_DATA_2", "1|2",
			"SERIE_3", "C", "SERIE_TYPE_3", "BAR3D", "SERIE_DATA_3", "1|2|3", "SERIE_FONT_3", "Arial|PLAIN|12");
		Assert.Equal(8, ViewerTests.paint(c));
	}

	[Fact]
	public void stackedBarsWithAShorterSerieDrawWhatEachHas()
	{
		Chart c = build("BARCHART_CUMULATIVE", "TRUE",
			"SERIE_1", "A", "SERIE_TYPE_1", "BAR", "SERIE_DATA_1", "1|2|3",
			"SERIE_2", "B", "SERIE_TYPE_2", "BAR", "SERIE_DATA_2", "1|2");
		Assert.Equal(5, ViewerTests.paint(c));
	}

	[Fact]
	public void line3DWithFixedLimitsPaintsPointsAboveTheScale()
	{
		Chart c = build("LINECHART_FIXED_LIMITS", "TRUE", "SERIE_1", "A", "SERIE_TYPE_1", "LINE3D", "SERIE_DATA_1", "50|50|10");
		// the program narrows the Y range after loading
		c.Plotters[0].YScale.max = 40;
		// clipping leaves two points of three in each pass; painting does not throw
		ViewerTests.render(c);
	}
}
