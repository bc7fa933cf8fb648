using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using SELTANIA.RChart;
using Xunit;

/// <summary>
/// The Chart Loader Examples of the viewer: the parameter files of examples2/ (copied next to
/// Tests.dll, the working folder of the test run), the drill-down pie and the realtime chart.
/// </summary>
public class LoaderExamplesTests
{
	/// <summary>
	/// Paints the chart at its size and returns how many series its plotters hold.
	/// </summary>
	static int paintAndCountSeries(Chart c)
	{
		ViewerTests.render(c);
		int n = 0;
		for (int i = 0; i < c.Plotters.Length && c.Plotters[i] != null; i++)
			n += c.Plotters[i].getSeriesCount();
		return n;
	}

	/// <summary>
	/// Each file builds through loadChartFromFile, paints, and keeps every SERIE_n it names (none
	/// is dropped by the demo limits).
	/// </summary>
	[Fact]
	public void everyExampleFileBuildsAndPaints()
	{
		ChartViewer v = new ChartViewer();
		string[] files = Directory.GetFiles("examples2", "*.txt");
		Assert.Equal(23, files.Length);
		foreach (string f in files)
		{
			string name = Path.GetFileName(f);
			int series = Regex.Matches(File.ReadAllText(f), @"^SERIE_\d+=", RegexOptions.Multiline).Count;
			Chart c = v.loadChartFromFile("examples2\\" + name);
			Assert.True(c.Plotters[0] != null, name);
			Assert.Equal(series, paintAndCountSeries(c));
		}
	}

	/// <summary>
	/// Drill down piechart: the mouse over the first slice and a click show subpie1.txt.
	/// </summary>
	[Fact]
	public void clickOnTheFirstSliceShowsSubpie1()
	{
		ChartViewer v = new ChartViewer();
		ChartControl panel = ViewerTests.panelOf(v);
		v.Menu.MenuItems[2].MenuItems[9].PerformClick();
		Chart pie = panel.getChart();
		Assert.Equal("Sales 2004 (click a slice)", pie.title.text);
		paintAndCountSeries(pie);

		Polygon slice = (Polygon)pie.Plotters[0].getSerie(0).hotAreas.elementAt(0);
		int x = 0, y = 0;
		for (int i = 0; i < slice.size(); i++)
		{
			x += slice.getX(i);
			y += slice.getY(i);
		}
		MethodInfo move = typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic);
		MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
		MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x / slice.size(), y / slice.size(), 0);
		move.Invoke(panel, new object[] { e });
		Assert.Equal(0, pie.selectedSeriePoint);
		down.Invoke(panel, new object[] { e });

		Chart sub = panel.getChart();
		Assert.NotSame(pie, sub);
		Assert.Equal("Product sales by continent", sub.title.text);
		Assert.Equal(3, sub.Plotters[0].getSerie(0).getSize());
	}

	/// <summary>
	/// Realtime, shown in the afternoon: the time axis starts now, and within a few REALTIME_MSECS
	/// the updater writes new SERIE_DATA_1 values into the loader and rebuilds the chart on screen
	/// from them.
	/// </summary>
	[Fact]
	public void realtimeUpdateRebuildsWithNewData()
	{
		// a time zone in which the clock reads 15 o'clock
		int hours = (15 - DateTime.UtcNow.Hour + 24) % 24;
		if (hours > 14)
			hours -= 24;
		string tz = Environment.GetEnvironmentVariable("TZ");
		Environment.SetEnvironmentVariable("TZ", hours == 0 ? "Etc/GMT" : "Etc/GMT" + (hours > 0 ? "-" : "+") + Math.Abs(hours));
		TimeZoneInfo.ClearCachedData();
		ChartViewer v = new ChartViewer();
		ChartControl panel = ViewerTests.panelOf(v);
		v.Menu.MenuItems[2].MenuItems[7].PerformClick();
		Chart c = panel.getChart();
		try
		{
			Assert.InRange((DateTime.Now - c.XAxis.initialDate).TotalMinutes, -1, 1);
			ChartLoader loader = panel.getChartLoader();
			string first = loader.getParameter("SERIE_DATA_1", "");
			DateTime end = DateTime.Now.AddSeconds(20);
			string data = first;
			while (data == first && DateTime.Now < end)
			{
				Thread.Sleep(100);
				data = loader.getParameter("SERIE_DATA_1", "");
			}
			Assert.NotEqual(first, data);
			string[] values = data.Split('|');
			bool rebuilt = false;
			while (!rebuilt && DateTime.Now < end)
			{
				Thread.Sleep(100);
				DataSerie s = c.Plotters[0] == null ? null : c.Plotters[0].getSerie(0);
				rebuilt = s != null && s.getSize() == values.Length;
				for (int i = 0; rebuilt && i < values.Length; i++)
					rebuilt = s.getElementY(i).getDouble() == Convert.ToDouble(values[i]);
			}
			Assert.True(rebuilt, "the chart was not rebuilt with " + data);
			Assert.Same(c, panel.getChart());
		}
		finally
		{
			c.stopUpdater();
			Environment.SetEnvironmentVariable("TZ", tz);
			TimeZoneInfo.ClearCachedData();
		}
	}
}
