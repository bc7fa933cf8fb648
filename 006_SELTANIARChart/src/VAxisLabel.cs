using System;
using System.Drawing;
using System.Drawing.Drawing2D;

// V = Vertical
namespace SELTANIA.RChart {
	/**
	 * This class implements a label for an vertical axis.
	 **/
	public class VAxisLabel : AxisLabel {
		// Create a new label
		//
		// t - txt to show
		// c - color
		// f - font
		public VAxisLabel(String t, Color c, Font f) {
			color = c;
			title = t;
			font = f;
		}
		// Draw the laber
		//
		// g - graphics object to draw
		internal override void draw(Graphics g) {
			if (title.IndexOf("@") >= 0) {
				ChartLabel cl = new ChartLabel(title, "", vertical, true);
				cl.defaultColor = color;
				cl.defaultFont = font;
				cl.initialize(g, chart);
				// Rich text is painted at one third of the box with a nominal 10 by 10 area.
				cl.paint(g, x+width/3, y+height/3, 10, 10);
			} else {			
				if (vertical) {			
					// Rotates 90 degrees around the box centre, then restores the previous
					// transform so later drawing is unaffected.
					System.Drawing.Drawing2D.Matrix at = new System.Drawing.Drawing2D.Matrix(1.0f, 0.0f, 0.0f, 1.0f, 1.0f, 1.0f);
					at.RotateAt(90, new Point(x+width/2, y+height/2));
					Matrix saveAT = g.Transform;
					g.Transform = at;
					g.DrawString(title, font, new SolidBrush(color), x+width/2-g.MeasureString(title, font).Width/2, y+(height/2-g.MeasureString(title, font).Height/2));
					g.Transform = saveAT;
				} else {
					// Non-rotated vertical titles are stacked one character per line, using the
					// width of "X" to centre them horizontally.
					int tlen = (int)g.MeasureString("X", font).Width;
					int xTo = 0;
					if (tlen < width)
						xTo = (width-tlen)/2;
					
					int hlen = (int)g.MeasureString("X", font).Height;
					// Line step is the "X" height plus 20%; with a height of 15 each character
					// advances 18 pixels.
					hlen = (int)(hlen + hlen*0.2);
					int lenY = hlen*title.Length;
					int yTo = 0;
					if (lenY < height)
						yTo = (height-lenY)/2;
					
					// Drawing starts at the centred top.
					int yToOrg = yTo;
					
					SolidBrush brush = new SolidBrush(color);
					for (int i=0; i<title.Length; i++) {
						g.DrawString(title.Substring(i, 1), font, brush, x+xTo, y+yToOrg);
						yToOrg = yToOrg+hlen;
					}
					brush.Dispose();
				}
			}
		}
	}    
}
