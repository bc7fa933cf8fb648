/*
 * Tests tag parsing and chart notes. The parser cases check how values split around "@"
 * delimiters. The painting cases build a green line chart through LinePlotterTests.build with a
 * CHART_NOTE1 entry, then scan the bitmap for the note's colours or read the HTML image map.
 */
using System.Drawing;
using System.Linq;
using SELTANIA.RChart;
using SELTANIA.RChart.Tags;
using Xunit;

/// <summary>
/// Tagged labels: the tag parser, and chart notes painted to a bitmap and read back by pixel.
/// </summary>
public class LabelTests
{
	/// <summary>
	/// Paints a line chart with the given note and returns it; the bitmap holds the picture.
	/// </summary>
	static Chart note(Bitmap bmp, string text)
	{
		return LinePlotterTests.build(bmp, "SERIE_1", "A", "SERIE_DATA_1", "10|20|30", "SERIE_STYLE_1", "1|GREEN|LINE",
			"CHART_NOTE1", text);
	}

	/// <summary>
	/// Compares ARGB values, so alpha must match too, and stops at the first matching pixel.
	/// </summary>
	static bool has(Bitmap bmp, Color col)
	{
		for (int x = 0; x < bmp.Width; x++)
			for (int y = 0; y < bmp.Height; y++)
				if (bmp.GetPixel(x, y).ToArgb() == col.ToArgb())
					return true;
		return false;
	}

	[Fact]
	public void unquotedValueBeforeClosingDelimiterIsKept()
	{
		// Yields two objects: the color tag, then the plain text after its closing "@".
		TagObject[] o = new TagParser().parseTags("@color value=RED@Hi");
		Assert.Equal(2, o.Length);
		Assert.Equal("RED", o[0].getValue());
		Assert.Equal("Hi", o[1].getValue());
	}

	[Fact]
	public void parserUsedTwiceKeepsNoValueOfTheFirstText()
	{
		// Reusing one parser checks that the second parse keeps nothing from "Hi".
		TagParser p = new TagParser();
		p.parseTags("Hi");
		TagObject[] o = p.parseTags("@font value='Arial|BOLD|12'@");
		Assert.Equal("Arial|BOLD|12", o[0].getValue());
	}

	[Fact]
	public void noteOfManyLinesIsPainted()
	{
		Bitmap bmp = new Bitmap(300, 300);
		// 120 lines far overflow 300 pixels, and the test passes as long as painting throws
		// nothing.
		note(bmp, string.Concat(Enumerable.Repeat("x\\n", 120)));
	}

	[Fact]
	public void rotatedNoteIsDrawnAtItsPosition()
	{
		Bitmap bmp = new Bitmap(300, 300);
		Chart c = note(bmp, "@position value='100px,100px'@@rotation value='90'@@clickinfo value='a.html'@@background value='RED'@Hello");
		Assert.True(has(bmp, ChartLoader.convertColor("RED")));
		// The clickable area starts at the note's 100px,100px position even though the note is
		// rotated 90 degrees.
		Assert.Contains("COORDS=\"100, 100,", c.getHTMLImageMap("m"));
	}

	[Fact]
	public void roundRectNoteHasFillAndBorder()
	{
		Bitmap bmp = new Bitmap(300, 300);
		// Red can come only from the border and blue only from the fill, since the line is green.
		note(bmp, "@position value='100px,100px'@@border value='1|RED|LINE' shape='ROUNDRECT'@@background value='BLUE'@Hello");
		Assert.True(has(bmp, ChartLoader.convertColor("RED")));
		Assert.True(has(bmp, ChartLoader.convertColor("BLUE")));
	}
}
