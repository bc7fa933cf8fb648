/*
 * Draws the title text centred in the component's box. Text containing "@" goes to ChartLabel.
 * Other text is split on the two-character sequence backslash-n into at most three lines, each
 * centred horizontally and stacked down from the vertically centred first line.
 */
using System;
using System.Drawing;

namespace SELTANIA.RChart
{
	/// <summary>
	/// Summary description for Title.
	/// </summary>
	public class Title : ChartComponent
	{
		public string text;
		public Font font = new Font(new FontFamily("Arial"), 14);
		public Color color = Color.Black;

		public Title(string t) 
		{
			text = t;
		}

		public void draw(Graphics g) 
		{
			/* HACK: Assume that title only has 3 lines */
			if (text.IndexOf("@")>=0)
			{
				ChartLabel clabel = new ChartLabel(text,"",false,true);
				clabel.defaultColor = color;
				clabel.defaultFont = font;
				clabel.initialize(g, chart);
				clabel.paint(g,x,y, width, height);
			}
			else
			{
				string[] parts = new string[3];
				parts[0] = text;
				// Only the first two separators split the text, so anything after the second stays
				// in the third line, separators included. Example: A, backslash-n, B gives "A",
				// "B" and a null third part, which is skipped.
				if (parts[0].IndexOf("\\n") > -1) 
				{
					parts[1] = parts[0].Substring(parts[0].IndexOf("\\n") + 2);
					parts[0] = parts[0].Substring(0, parts[0].IndexOf("\\n"));
					if (parts[1].IndexOf("\\n") > -1) 
					{
						parts[2] = parts[1].Substring(parts[1].IndexOf("\\n") + 2);
						parts[1] = parts[1].Substring(0, parts[1].IndexOf("\\n"));
					}
				}
				for (int i = 0; i < 3; i++) 
				{
					if (parts[i] != null) 
					{
						int dx = (int) ((width - g.MeasureString(parts[i], font).Width) / 2);
						if (dx < 0) dx = 0;
						int dy = (int) ((height - g.MeasureString(parts[i], font).Height) / 2);
						if (dy < 0) dy = 0;
						g.DrawString(parts[i], font, new SolidBrush(color), 
							x + dx,
							y + dy + g.MeasureString(parts[i], font).Height * i);
					}
				}
			}



		}
	}
}
