using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.UI;
using SELTANIA.RChart;
using Xunit;

/// <summary>
/// ChartWebControl and ChartMapWebControl: the page of web/ served by its host, and the controls
/// rendered on their own into an image directory of the test's.
/// </summary>
public class WebControlTests
{
	/// <summary>
	/// The web/ folder of the checkout, from the tests' bin/Debug/net48.
	/// </summary>
	internal static string webDirectory()
	{
		return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "web"));
	}

	/// <summary>
	/// A new empty folder for images.
	/// </summary>
	internal static string newImageDirectory()
	{
		string dir = Path.Combine(Path.GetTempPath(), "rchart-web-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>
	/// The HTML the control renders.
	/// </summary>
	internal static string render(Control c)
	{
		StringWriter s = new StringWriter();
		c.RenderControl(new HtmlTextWriter(s));
		return s.ToString();
	}

	/// <summary>
	/// Asserts that the file is a GIF of the given size.
	/// </summary>
	internal static void assertGif(string file, int width, int height)
	{
		using (Image img = Image.FromFile(file))
		{
			Assert.Equal(ImageFormat.Gif, img.RawFormat);
			Assert.Equal(new Size(width, height), img.Size);
		}
	}

	/// <summary>
	/// The README's web command: WebHost serves Default.aspx, whose chart is a GIF in images/ and
	/// whose map has an area with tip and link for each bar.
	/// </summary>
	[Fact]
	public void hostServesThePageWithImageAndMap()
	{
		ProcessStartInfo p = new ProcessStartInfo("mono", "bin/WebHost.exe");
		p.WorkingDirectory = webDirectory();
		p.EnvironmentVariables["MONO_IOMAP"] = "all";
		p.UseShellExecute = false;
		p.RedirectStandardOutput = true;
		string html;
		using (Process host = Process.Start(p))
		{
			html = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			Assert.Equal(0, host.ExitCode);
		}
		Match img = Regex.Match(html, "<img src=\"images/(seltania\\d+\\.gif)\"  USEMAP=\"#CHARTMAP\" border=0 />");
		Assert.True(img.Success, html);
		string gif = Path.Combine(webDirectory(), "images", img.Groups[1].Value);
		assertGif(gif, 500, 350);
		File.Delete(gif);
		Assert.Contains("<MAP NAME=\"CHARTMAP\" >", html);
		Assert.Equal(8, Regex.Matches(html, "<AREA SHAPE=POLY COORDS=\"[0-9, ]+\" ALT=\"[^\"]+\" TITLE=\"[^\"]+\" HREF=\"[^\"]+\"").Count);
		Assert.Contains("ALT=\"Products Q1: 12\" TITLE=\"Products Q1: 12\" HREF=\"products.aspx?q=1\"", html);
		Assert.Contains("ALT=\"Services Q4: 29\" TITLE=\"Services Q4: 29\" HREF=\"services.aspx?q=4\"", html);
	}

	/// <summary>
	/// With no paramFile both controls show the default chart: its GIF, 400 by 400, is written
	/// into LocalImageDirectory, and its map holds the tips of the first serie.
	/// </summary>
	[Fact]
	public void emptyParamFileGivesTheDefaultChart()
	{
		string dir = newImageDirectory();
		ChartWebControl chart = new ChartWebControl();
		chart.LocalImageDirectory = dir;
		chart.ImageHTMLPrefix = "images/";
		string html = render(chart);
		Assert.Equal("Default chart", chart.getChart().title.text);
		string[] gifs = Directory.GetFiles(dir, "seltania*.gif");
		Assert.Single(gifs);
		Assert.Equal("<img src=\"images/" + Path.GetFileName(gifs[0]) + "\"  USEMAP=\"#CHARTMAP\" border=0 />", html);
		assertGif(gifs[0], 400, 400);
		string map = render(new ChartMapWebControl());
		Assert.StartsWith("<MAP NAME=\"CHARTMAP\" >", map);
		foreach (string tip in new string[] {"12", "43", "50", "45", "30"})
			Assert.Contains("ALT=\"" + tip + "\" TITLE=\"" + tip + "\"", map);
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// A render deletes the seltania*.gif files older than ImageRetainTime and leaves newer ones
	/// and other images.
	/// </summary>
	[Fact]
	public void renderDeletesOldImages()
	{
		string dir = newImageDirectory();
		string old = Path.Combine(dir, "seltania1.gif");
		string recent = Path.Combine(dir, "seltania2.gif");
		string other = Path.Combine(dir, "other.gif");
		foreach (string f in new string[] {old, recent, other})
			File.WriteAllText(f, "");
		File.SetLastWriteTime(old, DateTime.Now.AddMinutes(-11));
		File.SetLastWriteTime(recent, DateTime.Now.AddMinutes(-9));
		File.SetLastWriteTime(other, DateTime.Now.AddMinutes(-11));
		ChartWebControl chart = new ChartWebControl();
		chart.LocalImageDirectory = dir;
		chart.ImageRetainTime = 10;
		render(chart);
		Assert.False(File.Exists(old));
		Assert.True(File.Exists(recent));
		Assert.True(File.Exists(other));
		Assert.Equal(2, Directory.GetFiles(dir, "seltania*.gif").Length);
		Directory.Delete(dir, true);
	}
}
