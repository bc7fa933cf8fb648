/*
 * Holds a line's width, colour and dash type and uses them to draw lines, rectangles, polygons and
 * elliptic arcs on a Graphics. Every edge goes through draw, which hands normal lines to
 * drawSimpleLine and cuts dashed or dotted ones into short pieces that drawSimpleLine then paints.
 * Width comes from drawing extra one-pixel lines beside the first, since the Pen is always created
 * at the default width. createFromString builds a style from a text list.
 */
using System;
using System.Drawing;
namespace SELTANIA.RChart
{
    public class LineStyle 
    {
        public static int LINE_NORMAL = 1;
        public static int LINE_DASHED = 2; // - - - - -
        public static int LINE_DOTS = 3;   // . . . . . .
        
        public int lineType;  // Line type
        // 0 -> No line at all
        // 1 -> Full line
        // 2 -> Dashes
        public int lWidth;  // Width of line
        public System.Drawing.Color color;  // Color of line
        
        public LineStyle(int w,System.Drawing.Color c,int t) 
        {
            lineType = t;
            lWidth = w;
            color = c;
        }
        
        /// <summary>
        /// Needs at least three items (width, colour and type name); fewer gives null. A width that
        /// cannot be read falls back to 1. Type names are matched exactly, so only "DASHED" and
        /// "DOTS" change the type from normal. A fourth item is read as an integer and passed with
        /// the colour text to ChartLoader.convertColorI.
        /// </summary>
        public static LineStyle createFromString(string s)
        {
            string[] d = ChartLoader.convertList(s);
            if (d == null) return null;
            if (d.GetLength(0) < 3) return null;
            int width = 0;
            try
            {
                width = (int)Util.ToDouble(d[0]);
            }
            catch(Exception e)
            {
                Console.WriteLine("Error converting double list "+e.Message);
                width = 1;
            }
            int t = LINE_NORMAL;
            if (d[2].CompareTo("DASHED") == 0) t = LINE_DASHED;
            if (d[2].CompareTo("DOTS") == 0) t = LINE_DOTS;
            System.Drawing.Color color = ChartLoader.convertColor(d[1]);
            if (d.GetLength(0) > 3) color = ChartLoader.convertColorI(d[1],Convert.ToInt32(d[3]));
            try
            {
            return (new LineStyle(width,color,t));
            }
            catch(Exception e)
            {
                Console.WriteLine("Error converting linestyle "+e.Message);
                return null;
            }
        }
        
        public void setType(int t)
        {
            lineType = t;
        }
        
        public int getType()
        {
            return lineType;
        }
        
        public System.Drawing.Color getColor()
        {
            return color;
        }
        
        public void setColor(System.Drawing.Color c)
        {
            color = c;
        }
        
        public float getWidth()
        {
            return lWidth;
        }
        
        public void setWidth(int f)
        {
            lWidth = f;
        }
        /// <summary>
        /// Uses the same circle-to-ellipse angle mapping as FillStyle, so arc outlines drawn here
        /// use the same angles as the filled pie slices there.
        /// </summary>
        private float getEllipseAngle(float angle,int w,int h)
        {
            float fr = angle;
            if (fr == 0) 			 return fr;
            if (fr == 90) 			 return fr;
            if (fr == 180) 			 return fr;
            if (fr == 270) 			 return fr;
            if (fr == 360) 			 return fr;
            if (angle > 270) fr = angle - 270;
            else if (angle > 180) fr = angle - 180;
            else if (angle > 90) fr = angle - 90;
            double x = w * (1 - (fr/90));
            double y = h * (fr/90);
            if (angle > 270)
            {
                x= -1 * w * (fr/90);
                y= h * (1 - (fr/90));
            }
            else if (angle > 180)
            {
            }
            else if (angle > 90)
            {
                x= -1 * w * (fr/90);
                y= h * (1 - (fr/90));
            }
            double l = Math.Sqrt(x*x+y*y); // Hipotenusa
            double ang = Math.Acos(x/l)/0.01745;
            if (angle > 180) ang += 180;
            return (float)(ang);
        }
        internal void drawArc(Graphics g,int x,int y,int w,int h,int a1,int a2)
        {
            Pen pen = new Pen(color);
            float startAngle = getEllipseAngle(a1,w,h);
            float sweepAngle = getEllipseAngle(a1+a2,w,h)-startAngle;
            g.DrawArc(pen,x,y,w,h,startAngle,sweepAngle);
            pen.Dispose();
        }
        /// <summary>
        /// Draws c-1 edges from point to point, then one from the last point back to the first;
        /// four corners give four edges.
        /// </summary>
        internal void drawPolygon(Graphics g,int[] x,int[] y,int c)
        {
            for (int k=1;k<c;k++) 
            {
                draw(g,x[k-1],y[k-1],x[k],y[k]);
            }
            draw(g,x[0],y[0],x[c-1],y[c-1]);
        }
        /// <summary>
        /// Appends the first point after the last, so the edge loop already closes the outline
        /// before the array overload adds its own closing edge.
        /// </summary>
        internal void drawPolygon(Graphics g,SELTANIA.RChart.Polygon p)
        {
            int[] x = new int[p.size()+1];
            int[] y = new int[p.size()+1];
            for (int j=0;j<p.size();j++) 
                {
                    x[j] = p.getX(j);
                    y[j] = p.getY(j);
                }
            x[p.size()] = x[0];
            y[p.size()] = y[0];
            drawPolygon(g,x,y,p.size()+1);
        }
        /// <summary>
        /// Same as drawPolygon but without the edge from the last point back to the first.
        /// </summary>
        internal void drawOpenPolygon(Graphics g,int[] x,int[] y,int c)
        {
            for (int k=1;k<c;k++) 
            {
                draw(g,x[k-1],y[k-1],x[k],y[k]);
            }
        }

        /// <summary>
        /// For a width n above 1 the line is drawn n-1 more times, shifted by alternating +c and -c
        /// pixels. For n=4 the copies sit at +1, -1 and +2 around the original.
        /// </summary>
        internal void drawSimpleLine(Graphics g,int x1,int y1,int x2,int y2) 
        {
            System.Drawing.Drawing2D.CompositingMode o = g.CompositingMode;
            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
            int n = 1;
            Pen p = new Pen(color);
            if (lineType == LINE_DASHED) p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            if (lineType == LINE_DOTS) p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            n = lWidth;
            if (n < 1) n = 1;
            g.DrawLine(p,x1,y1,x2,y2);
            if (n == 1) { g.CompositingMode = o; p.Dispose(); return;}
            if (n > 1)
            {
                int inc1,inc2;
                int ddy = Math.Abs(y2-y1);
                int ddx = Math.Abs(x2-x1);
                double tt = Math.Sqrt(ddy*ddy+ddx*ddx);
                // cos compares the line to the horizontal: above cos(60°)=0.5 the line is flat
                // enough that copies shift vertically (inc2), otherwise they shift horizontally
                // (inc1), so the copies widen the stroke rather than lengthen it.
                double cos = ddx/tt;
                inc1 = 1;inc2 = 0;
                if (cos > Math.Cos(3.1415/3)) { inc1 = 0;inc2 = 1;}
                if (cos > Math.Cos(3.1415/6)) { inc1 = 0;inc2 = 1;}
                int signo = 1;int c = 0;
            
                for (int i=2;i<=n;i++) 
                {
                    if (signo == 1) c++;
                    g.DrawLine(p,x1+(signo*inc1*c),y1+(signo*inc2*c),x2+(signo*inc1*c),y2+(signo*inc2*c));
                    signo *= -1;
                }
                g.CompositingMode = o; p.Dispose(); return;
            }
        }
        
        /// <summary>
        /// Dashes are 10 pixels drawn and 10 skipped, dots 1 drawn and 5 skipped. Each piece is
        /// placed from the start point at distance i along the line, using the line's cosine and
        /// sine and the sign of each direction.
        /// </summary>
        internal void drawLineWithStyle(Graphics g,int x1,int y1,int x2,int y2) 
        {
                if (lineType == LINE_NORMAL) {drawSimpleLine(g,x1,y1,x2,y2);return;}
                int leng = 10;int hole = 10;
                if (lineType == LINE_DOTS) 	{leng = 1;hole = 5;}
                
                int ddy = Math.Abs(y2-y1);
                int ddx = Math.Abs(x2-x1);
                   
                // A zero-length line draws nothing, which also avoids dividing by a zero length
                // below.
                if (ddy == 0 && ddx == 0) return;
                double tt = Math.Sqrt(ddy*ddy+ddx*ddx);
                    
                double cos = ddx/tt;
                double sin = ddy/tt;
            
                int signox = 1;
                int signoy = 1;
            
                if (x2 < x1) signox = -1;
                if (y2 < y1) signoy = -1;
            
                int x3 = 0;
                int y3 = 0;
                int x4 = 0;
                int y4 = 0;
                int i = 0;
            
                while (true) 
                {
                    y4 = (int)(sin*(i+leng))*signoy;
                    x4 = (int)(cos*(i+leng))*signox;
                    y3 = (int)(sin*(i))*signoy;
                    x3 = (int)(cos*(i))*signox;
                            
                    // Si el segmento ha pasado de largo, return;
                    if (ddx < Math.Abs(x3)) return;
                    if (ddy < Math.Abs(y3)) return;
                    // Lo mismo pero con las coords finales del segmento
                    if (ddx < Math.Abs(x4)) x4 = ddx*signox;
                    if (ddy < Math.Abs(y4)) y4 = ddy*signoy;
                 
                    // For a horizontal dashed line from x=0 to x=25 this draws 0–10, then 20–25
                    // after clipping, and returns when the next piece would start at 40.
                    drawSimpleLine(g,x1+x3,y1+y3,x1+x4,y1+y4);
                    i = i+leng+hole;
                }
        }
        /// <summary>
        /// Draws the four sides of the box spanned by the two corners, each through draw so dashes
        /// and width apply.
        /// </summary>
        internal void drawRect(Graphics g,int x1,int y1,int x2,int y2) 
        {
            draw(g,x1,y1,x1,y2);
            draw(g,x1,y1,x2,y1);
            draw(g,x1,y2,x2,y2);
            draw(g,x2,y1,x2,y2);
        }
        internal void draw(Graphics g,int x1,int y1,int x2,int y2) 
        {
            drawLineWithStyle(g,x1,y1,x2,y2);
        }

    }
	}
