using System;
using System.Drawing;
using System.Drawing.Drawing2D;

// H = Horitzontal
namespace SELTANIA.RChart {
	/**
	 * This class implements a label for an horitzontal axis.
	 **/
	public class HAxisLabel : AxisLabel {
		// Create a new label
		//
		// t - txt to show
		// c - color
		// f - font
		public HAxisLabel(String t, Color c, Font f) {
			color = c;
			title = t;
			font = f;
		}

		// Draw the laber
		//
		// g - graphics object to draw
		internal override void draw(Graphics g) {
			// Text with "@" is rich text drawn by ChartLabel in the full label box.
			if (title.IndexOf("@") >= 0) {
				ChartLabel cl = new ChartLabel(title, "", vertical, true);
				cl.defaultFont = font;
				cl.defaultColor = color;
				cl.initialize(g, chart);
				cl.paint(g, x, y, width, height);
			} else {
				int tlen = (int)g.MeasureString(title, font).Width;
				int xTo = 0;
				// Centred only when it fits; an over-wide title starts at the left edge.
				if (tlen < width)
					xTo = (width-tlen)/2;

				int hlen = (int)g.MeasureString(title, font).Height;
				int yTo = 0;
				// Centred only when it fits; a title taller than the box starts at its top.
				if (hlen < height)
					yTo = (height-hlen)/2;

				g.DrawString(title, font, new SolidBrush(color), x+xTo, y+yTo);
			}
		}
	}    
}
