using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SELTANIA.RChart;
using Xunit;

// Mono's WinForms and GDI+ are not safe for forms made on several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The chart viewer as MainClass starts it, driven through its menus.
/// </summary>
public class ViewerTests
{
	/// <summary>
	/// The viewer's chart panel.
	/// </summary>
	internal static ChartControl panelOf(ChartViewer v)
	{
		foreach (Control c in v.Controls)
			if (c is ChartControl)
				return (ChartControl)c;
		return null;
	}

	/// <summary>
	/// Paints the chart at its size and returns the number of hot areas its series registered.
	/// </summary>
	internal static int paint(Chart c)
	{
		render(c);
		int hot = 0;
		for (int i = 0; i < c.Plotters.Length && c.Plotters[i] != null; i++)
			for (int j = 0; j < c.Plotters[i].getSeriesCount(); j++)
				hot += c.Plotters[i].getSerie(j).hotAreas.size();
		return hot;
	}

	[Fact]
	public void startShowsTheDefaultBarChart()
	{
		ChartViewer v = new ChartViewer();
		Assert.Equal("Chart viewer", v.Text);
		Chart c = panelOf(v).getChart();
		Assert.Equal("Sales 2002", c.title.text);
		Assert.IsType<BarPlotter>(c.Plotters[0]);
		Assert.Equal(2, c.Plotters[0].getSeriesCount());
		Assert.Equal(10, paint(c));
		// CHART_WIDTH 700 makes the chart scroll
		Assert.True(c.withScroll);
		Assert.Contains(panelOf(v).Controls.Cast<Control>(), x => x is HScrollBar);
	}

	[Fact]
	public void apiExamplesShowTheirCharts()
	{
		ChartViewer v = new ChartViewer();
		Menu.MenuItemCollection items = v.Menu.MenuItems[1].MenuItems;
		Assert.Equal(16, items.Count);
		// item 0 after the realtime chart: its updater no longer writes into the loader
		v.Menu.MenuItems[2].MenuItems[7].PerformClick();
		Chart realtime = panelOf(v).getChart();
		items[0].PerformClick();
		Thread.Sleep(3000);
		realtime.stopUpdater();
		Assert.Equal("12|43|50|45|30", panelOf(v).getChartLoader().getParameter("SERIE_DATA_1", ""));
		for (int i = 0; i < items.Count; i++)
		{
			Chart before = panelOf(v).getChart();
			items[i].PerformClick();
			Chart c = panelOf(v).getChart();
			Assert.True(i == 0 || c != before, items[i].Text);
			Assert.True(c.Plotters[0].getSeriesCount() > 0, items[i].Text);
			// the series draw something: the chart differs from the same chart without them
			Bitmap full = render(c);
			for (int j = 0; j < c.Plotters.Length && c.Plotters[j] != null; j++)
				c.Plotters[j].Series.removeAllElements();
			Assert.False(same(full, render(c)), items[i].Text);
		}
	}

	internal static Bitmap render(Chart c)
	{
		Bitmap bmp = new Bitmap(c.getSize().Width, c.getSize().Height);
		c.paint(Graphics.FromImage(bmp));
		return bmp;
	}

	internal static bool same(Bitmap a, Bitmap b)
	{
		for (int x = 0; x < a.Width; x++)
			for (int y = 0; y < a.Height; y++)
				if (a.GetPixel(x, y) != b.GetPixel(x, y))
					return false;
		return true;
	}

	/// <summary>
	/// Calls a protected handler of a control, as the window system does.
	/// </summary>
	static void raise(Control c, string handler, EventArgs e)
	{
		MethodInfo m = null;
		for (Type t = c.GetType(); m == null; t = t.BaseType)
			m = t.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
		m.Invoke(c, new object[] { e });
	}

	[Fact]
	public void panelShowsTheHandZoomsAndScrolls()
	{
		ChartControl panel = panelOf(new ChartViewer());
		Chart c = panel.getChart();
		PaintEventArgs paint = new PaintEventArgs(Graphics.FromImage(new Bitmap(600, 500)), new Rectangle(0, 0, 600, 500));
		raise(panel, "OnPaint", paint);
		// the first paint leaves room for the scroll bar and the zoom buttons
		Control zoomPanel = panel.Controls.Cast<Control>().First(x => x.Controls.Count == 3);
		HScrollBar scroll = panel.Controls.OfType<HScrollBar>().First();
		Assert.Equal(panel.Height + 1 - scroll.Height - zoomPanel.Height, c.getSize().Height);

		// the hand over a bar, the default pointer away from it
		Polygon bar = (Polygon)c.Plotters[0].getSerie(0).hotAreas.elementAt(1);
		raise(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, (bar.getX(0) + bar.getX(2)) / 2, (bar.getY(0) + bar.getY(2)) / 2, 0));
		Assert.Equal(Cursors.Hand, panel.Cursor);
		raise(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0));
		Assert.Equal(Cursors.Default, panel.Cursor);

		// zoom steps by zoomIncrement and stops at maxZoom and minZoom
		for (int i = 0; i < 6; i++)
			raise(zoomPanel.Controls[0], "OnClick", EventArgs.Empty);
		Assert.Equal(panel.maxZoom, panel.currentZoom);
		raise(panel, "OnPaint", paint);
		Assert.Equal(700 * panel.maxZoom / 100, c.virtualWidth);
		raise(zoomPanel.Controls[1], "OnClick", EventArgs.Empty);
		Assert.Equal(panel.maxZoom - panel.zoomIncrement, panel.currentZoom);
		for (int i = 0; i < 10; i++)
			raise(zoomPanel.Controls[1], "OnClick", EventArgs.Empty);
		Assert.Equal(panel.minZoom, panel.currentZoom);

		// scrolling past the end stops at the last visible window
		panel.currentZoom = 100;
		raise(panel, "OnPaint", paint);
		raise(scroll, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, 5000));
		Assert.Equal(c.virtualWidth - c.getSize().Width, c.offsetX);
	}

	[Fact]
	public void saveToFileWritesAPngOfTheChartSize()
	{
		Chart c = panelOf(new ChartViewer()).getChart();
		string file = Path.Combine(Path.GetTempPath(), "rchart-test.png");
		File.Delete(file);
		Assert.True(c.saveToFile(file, "PNG"));
		using (Image img = Image.FromFile(file))
		{
			Assert.Equal(System.Drawing.Imaging.ImageFormat.Png.Guid, img.RawFormat.Guid);
			Assert.Equal(c.getSize(), img.Size);
		}
	}

	[Fact]
	public void quitEndsTheViewerAndMainGoesOn()
	{
		MethodInfo main = typeof(ChartViewer).Assembly.GetType("MainClass").GetMethod("Main");
		Exception error = null;
		Thread t = new Thread(() =>
		{
			// File > Quit, as soon as the viewer is up
			Application.Idle += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
					if (f is ChartViewer && f.Visible)
						f.Menu.MenuItems[0].MenuItems[2].PerformClick();
			};
			try { main.Invoke(null, new object[] { new string[0] }); }
			catch (Exception e) { error = e; }
		});
		t.SetApartmentState(ApartmentState.STA);
		t.Start();
		Assert.True(t.Join(60000), "Application.Run did not return");
		Assert.Null(error);
	}

	/// <summary>
	/// File > Load Chart after the realtime example: the open dialog is answered with a file, the
	/// panel shows its chart and the realtime updater no longer writes into the loader.
	/// </summary>
	[Fact]
	public void loadChartShowsTheFileAndStopsTheRealtimeUpdater()
	{
		ChartViewer v = new ChartViewer();
		ChartControl panel = panelOf(v);
		v.Menu.MenuItems[2].MenuItems[7].PerformClick();
		Chart realtime = panel.getChart();
		string file = Path.GetFullPath(Path.Combine("examples2", "barChart.txt"));
		// A timer of the dialog's message loop answers it once Mono's dialog has listed the folder
		// and made its thumbnails: closing it while they are made deadlocks.
		System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
		answer.Interval = 2000;
		answer.Tick += (s, e) =>
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
				if (f != v && f.Visible)
				{
					answer.Stop();
					all(f).OfType<ComboBox>().First(x => x.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
					all(f).OfType<Button>().First(x => x.Text == "Open").PerformClick();
				}
		};
		answer.Start();
		try
		{
			v.Menu.MenuItems[0].MenuItems[0].PerformClick();
			Assert.Equal("Sales by quarter", panel.getChart().title.text);
			Thread.Sleep(3000);
			Assert.Equal("35|42|28|50", panel.getChartLoader().getParameter("SERIE_DATA_1", ""));
		}
		finally
		{
			answer.Dispose();
			realtime.stopUpdater();
		}
	}

	/// <summary>
	/// The controls within a control, at every depth.
	/// </summary>
	static System.Collections.Generic.IEnumerable<Control> all(Control c)
	{
		return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
	}

	[Fact]
	public void mainClassPieHasFiveEqualSlices()
	{
		ChartLoader loader = new ChartLoader();
		loader.setParameter("SERIE_1", "Pie");
		loader.setParameter("SERIE_TYPE_1", "PIE");
		for (int i = 1; i <= 5; i++)
			loader.setParameter("PIE_STYLE_" + i, "BD3908");
		loader.setParameter("PIE_LABEL_FORMAT", "#VALUE# (#PERCENTAGE#)");
		loader.setParameter("SERIE_DATA_1", "17|17|17|17|17");
		loader.setParameter("PIECHART_3D", "true");
		Chart c = loader.buildChart();
		c.setSize(400, 400);
		Assert.Equal(5, paint(c));
		DataSerie s = c.Plotters[0].getSerie(0);
		double first = area((Polygon)s.hotAreas.elementAt(0));
		for (int i = 1; i < 5; i++)
			Assert.InRange(area((Polygon)s.hotAreas.elementAt(i)), first * 0.9, first * 1.1);
	}

	static double area(Polygon p)
	{
		double a = 0;
		for (int i = 0; i < p.size(); i++)
		{
			int j = (i + 1) % p.size();
			a += (double)p.getX(i) * p.getY(j) - (double)p.getX(j) * p.getY(i);
		}
		return Math.Abs(a / 2);
	}
}
