/*
 * Draws a horizontal axis title in the box x, y, width, height. A title containing "@" is handed
 * to a ChartLabel; any other title is drawn as one string centered in the box.
 */
using System;
using System.Drawing;

namespace SELTANIA.RChart
{
	public class HAxisLabel:AxisLabel
	{
		public HAxisLabel(string t,Color c,Font f)
		{
			color=c;
			title= t;
			font=f;
		}

		internal override void draw(Graphics g)
		{	
			if (title.IndexOf("@")>-1){
				ChartLabel l=new ChartLabel(title,"",vertical,true);
				l.defaultFont=font;
				l.defaultColor=color;
				l.initialize(g,chart);
				l.paint(g,x,y,width,height);
				return;			
			}
			int wlen= (int) g.MeasureString(title,font).Width;
			int lenX=0;
			// A title wider than the box starts at its left edge. For example, a 200 pixel box and
			// 80 pixel text give an offset of 60.
			if (wlen < width ) lenX=(width-wlen)/2;
			int hlen =(int)g.MeasureString(title,font).Height;
			int lenY=0;
			// A title taller than the box starts at the top of the box.
			if (hlen < height ) lenY=(height-hlen)/2;
			g.DrawString(title,font,new SolidBrush(color),x+lenX,y+lenY);
		}
	}
}
