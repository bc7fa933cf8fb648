/*
 * Draws a vertical axis title as one character per row, centered in the box. A title containing
 * "@" goes to a ChartLabel painted a third of the way into the box.
 */
using System;
using System.Drawing;

namespace SELTANIA.RChart
{
	public class VAxisLabel:AxisLabel
	{
		public VAxisLabel(string t,Color c,Font f)
		{
			color=c;
			title= t;
			font=f;
		}

		internal override void draw(Graphics g)
		{		
			if (title.IndexOf("@")>-1){
				ChartLabel l=new ChartLabel(title,"",vertical,true);
				l.defaultColor=color;
				l.defaultFont=font;
				l.initialize(g,chart);
				l.paint(g,x+width/3,y+height/3,10,10);

				return;			
			}
			
			
			int wlen= (int) g.MeasureString("X",font).Width;
			int lenX=0;
			if (wlen < width ) lenX=(width-wlen)/2;
			int hlen =(int)g.MeasureString("X",font).Height;
			// Each row is the height of "X" plus 20%. For example, 15 becomes 18, so a five-letter
			// title needs 90 pixels before it can be centered.
			hlen=(int)(hlen+hlen*0.2);
			int lenY=hlen*this.title.Length;
			int lenY2=0;
			if (lenY < height ) lenY2=(height-lenY)/2;
			int yc=lenY2;

			SolidBrush brush=new SolidBrush(color);
			for (int i=0;i<title.Length;i++){
				g.DrawString(title.Substring(i,1),font,brush,x+lenX,y+yc);
				yc+=hlen;
			}
			brush.Dispose();
		}
	}
}
