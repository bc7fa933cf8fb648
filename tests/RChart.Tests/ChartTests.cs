using System;
using System.Drawing;
using System.Reflection;
using SELTANIA.RChart;
using Xunit;

/// <summary>
/// Charts built from loader parameters and painted again and again, as a panel repaints them.
/// </summary>
public class ChartTests
{
	/// <summary>
	/// Builds a chart of the given size from the pairs key, value, value.
	/// </summary>
	internal static Chart build(int width, int height, params string[] p)
	{
		ChartLoader loader = new ChartLoader();
		for (int i = 0; i < p.Length; i += 2)
			loader.setParameter(p[i], p[i + 1]);
		Chart c = loader.buildChart();
		c.setSize(width, height);
		return c;
	}

	/// <summary>
	/// A private image buffer of the chart.
	/// </summary>
	static Image buffer(Chart c, string name)
	{
		return (Image) typeof(Chart).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
	}

	/// <summary>
	/// A disposed GDI+ image no longer answers for its size.
	/// </summary>
	static bool disposed(Image i)
	{
		try
		{
			return i.Width <= 0;
		}
		catch (ArgumentException)
		{
			return true;
		}
	}

	[Fact]
	public void lineSerieWithoutXAxisBuildsAndPaints()
	{
		Chart c = build(400, 300, "XAXIS", "FALSE", "SERIE_1", "A", "SERIE_DATA_1", "10|20|30");
		Assert.Null(c.XAxis);
		ViewerTests.render(c);
	}

	[Fact]
	public void repaintDisposesTheBitmapsOfThePreviousPaint()
	{
		Chart c = build(400, 300, "SERIE_1", "A", "SERIE_DATA_1", "10|20|30", "CHART_FILL", "WHITE");
		c.withScroll = true;
		ViewerTests.render(c);
		Image[] first = { buffer(c, "finalImage"), buffer(c, "chartImage"), buffer(c, "backTmpImage") };
		ViewerTests.render(c);
		foreach (Image i in first)
			Assert.True(disposed(i));
		Assert.False(disposed(buffer(c, "finalImage")));
	}

	[Fact]
	public void positionOnPieChartPaintsUnderTheMouse()
	{
		Chart c = build(400, 300, "SERIE_1", "Pie", "SERIE_TYPE_1", "PIE", "SERIE_DATA_1", "10|20|30", "CHART_SHOW_POSITION", "TRUE");
		Assert.Null(c.XAxis);
		c.mouseMoved(150, 150);
		ViewerTests.render(c);
	}

	[Fact]
	public void stackedAxesKeepTheirSizeWithoutAutoSize()
	{
		Chart c = build(400, 300, "SERIE_1", "A", "SERIE_DATA_1", "10|20|30", "Y_1AXIS", "TRUE", "YAXIS_STACK_ADDITIONAL", "TRUE");
		ViewerTests.render(c);
		int h = c.YAxis.height;
		c.autoSize = false;
		ViewerTests.render(c);
		Assert.Equal(h, c.YAxis.height);
		ViewerTests.render(c);
		Assert.Equal(h, c.YAxis.height);
	}
}
