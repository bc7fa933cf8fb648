/*
 * Draws a chart title inside the component's box. Text containing @ is handed to ChartLabel with
 * the box size. Other text is split into up to three lines, each centred horizontally and drawn
 * one line height below the one before.
 */
namespace SELTANIA.RChart
{
	using System;
    using System.Windows.Forms;
	
	/// <summary>
	/// The Title class defines a specialized ChartComponent class to display a title in the chart.
	/// </summary>
	public class Title : ChartComponent
	{
		public string text;
		public System.Drawing.Font font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 13, System.Drawing.FontStyle.Regular); 
		public System.Drawing.Color color= System.Drawing.Color.Black;
		
		public Title(string t){
			text = t;
		}
		
		public void draw(System.Drawing.Graphics g){
		
            if(text.IndexOf("@")>=0){
               ChartLabel l1=new	ChartLabel(text, "",false,true);
               l1.defaultColor=this.color;
               l1.defaultFont=this.font;
               l1.initialize(g, chart);
               l1.paint(g, x, y, width, height);
            }else {
                string[] tex = new string[3];
                tex[0]=text;
                // The separator is the two characters backslash and n, not a newline. Only the
                // first two separators are split on, so any later ones stay inside the third line.
                if(tex[0].IndexOf("\\n")>-1){
                    tex[1]=tex[0].Substring(tex[0].IndexOf("\\n")+2);
                    tex[0]=tex[0].Substring(0,tex[0].IndexOf("\\n"));
                    if(tex[1].IndexOf("\\n")>-1){
                        tex[2] =tex[1].Substring(tex[1].IndexOf("\\n")+2);
                        tex[1]=tex[1].Substring(0,tex[1].IndexOf("\\n"));
                    }
                }
                for(int i=0; i<3; i++)
                    if(tex[i] != null){
                        // Each line is centred on its own measured size. A line wider or taller
                        // than the box starts at the box edge instead of at a negative offset.
                        int xT= (int)((width-g.MeasureString(tex[i], font).Width)/2.0);
                        if(xT<0)
                            xT=0;
                        int yT= (int)((height-g.MeasureString(tex[i], font).Height)/2.0);
                        if(yT <0)
                            yT=0;
                        g.DrawString(tex[i],font, new System.Drawing.SolidBrush(color), x+xT,y+yT+ (g.MeasureString(tex[i], font).Height*i));
                    }
            
            }
		}
		
	}
}
