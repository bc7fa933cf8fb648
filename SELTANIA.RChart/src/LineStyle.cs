/*
 * Describes a line (width, colour and solid, dashed or dotted pattern) and draws segments,
 * rectangles, arcs and open or closed polygons with it. Every straight-line method ends in
 * drawLineWithStyle, which cuts a segment into dashes or dots and hands each piece to
 * drawSimpleLine. drawSimpleLine draws widths above 1 as extra one-pixel lines offset to alternate
 * sides of the first. createFromString builds a style from its text form.
 */
namespace SELTANIA.RChart {

   using System;
   using System.Drawing;

   public class LineStyle {

      public static int LINE_NORMAL = 1;
      public static int LINE_DASHED = 2;
      public static int LINE_DOTS = 3;

      public int lineType;
      public int lWidth;
      public Color color;

      public LineStyle(int w, Color c, int t) {
         lineType = t; lWidth = w; color = c;
      }

      /// <summary>
      /// Expects at least width, colour and type; fewer items give null, and an unparsable width
      /// falls back to 1.
      /// </summary>
      public static LineStyle createFromString(String s) {
         String[] l = ChartLoader.convertList(s);
         if (l == null) return null;
         if (l.GetLength(0) < 3) return null;

         int width = 0;
         try { width = (int)Util.ToDouble(l[0]); }
         catch (Exception e) { Console.WriteLine("Error converting double list " + e.Message); width = 1; }

         int type = LINE_NORMAL;
         // Type names are matched case-sensitively; anything other than DASHED or DOTS gives a
         // normal line.
         if (l[2].CompareTo("DASHED") == 0) type = LINE_DASHED;
         if (l[2].CompareTo("DOTS") == 0) type = LINE_DOTS;
         Color color = ChartLoader.convertColor(l[1]);

         // A fourth item is an integer passed with the colour text to convertColorI.
         if (l.GetLength(0) > 3) color = ChartLoader.convertColorI(l[1], Convert.ToInt32(l[3]));
         try { return new LineStyle(width, color, type); }
         catch (Exception e) { Console.WriteLine("Error converting linestyle " + e.Message); return null; }
      }

      public void setType(int t) { lineType = t; }
      public int getType() { return lineType; }

      public Color getColor() { return color; }

      public void setColor(Color c) { color = c; }

      public float getWidth() { return lWidth; }

      public void setWidth(int f) { lWidth = f; }

      private float getEllipseAngle(float angle, int w, int h)
      {
          float ret = angle;
          if (ret == 0) return ret;
          if (ret == 90) return ret;
          if (ret == 180) return ret;
          if (ret == 270) return ret;
          if (ret == 360) return ret;

         if (angle > 270) ret = angle - 270;
         else if (angle > 180) ret = angle - 180;
         else if (angle > 90) ret = angle - 90;

         double bx = w * (1 - ret / 90);
         double cx = h * (ret / 90);
         if (angle > 270)
         {
            bx = -1 * w * (ret / 90);
            cx = h * (1 - ret / 90);
         }
         else if (angle > 180)
         {
         }
         else if (angle > 90)
         {
            bx = -1 * w * (ret / 90);
            cx = h * (1 - ret / 90);
         }
         double a = System.Math.Sqrt(bx * bx + cx * cx);
         double newA = System.Math.Acos(bx / a) / 0.01745;
         if (angle > 180) newA = newA + 180;

         return (float)newA;
      }

      internal void drawArc(Graphics g, int x, int y, int w, int h, int a1, int a2)
      {
         Pen p = new Pen(color);
         float newAngle = getEllipseAngle(a1, w, h);
         float newEllipseAngle = getEllipseAngle(a1 + a2, w, h) - newAngle;

         Util.DrawArc(g, p, x, y, w, h, a1, a2);
         p.Dispose();
      }

      /// <summary>
      /// Joins each vertex to the next, then the last back to the first to close the outline.
      /// </summary>
      internal void drawPolygon(Graphics g, int[] x, int[] y, int c)
      {
         for (int i = 1; i < c; i++)
         {
            draw(g, x[i - 1], y[i - 1], x[i], y[i]);
         }
         draw(g, x[0], y[0], x[c - 1], y[c - 1]);
      }

      /// <summary>
      /// Copies the polygon's points with the first repeated at the end before calling the array
      /// version.
      /// </summary>
      internal void drawPolygon(Graphics g, Polygon p) {
          int[] xa = new int[p.size() + 1];
          int[] ya = new int[p.size() + 1];
          for (int i = 0; i < p.size(); i++) {
              xa[i] = p.getX(i); ya[i] = p.getY(i);
          }
          xa[p.size()] = xa[0]; ya[p.size()] = ya[0];
          drawPolygon(g, xa, ya, p.size()+1);
      }

       /// <summary>
       /// Same as drawPolygon but leaves out the closing segment.
       /// </summary>
       internal void drawOpenPolygon(Graphics g, int[] x, int[] y, int c)
       {
           for (int i = 1; i < c; i++)
           {
               draw(g, x[i - 1], y[i - 1], x[i], y[i]);
           }
       }
      /// <summary>
      /// Widths below 1 are treated as 1, which draws just the single line.
      /// </summary>
      internal void drawSimpleLine(Graphics g, int x1, int y1, int x2, int y2)
      {
         int limit = 1;

         Pen p = new Pen(color);
         String style = null;
         if (style == null) style = "";


         limit = lWidth;
         if (limit < 1) limit = 1;

         
         g.DrawLine(p, x1, y1, x2, y2);

         if (limit == 1) { p.Dispose(); return; }

         if (limit > 1)
         {
            int dx = 0;
            int dy = 0;
            int y = Math.Abs(y2 - y1);
            int x = Math.Abs(x2 - x1);
            double len = Math.Sqrt(y * y + x * x);
            // For a zero-length segment, 0 / 0.0 gives NaN, both tests fail and the copies are
            // offset horizontally.
            double cosa = x / len;

            dx = 1; dy = 0;
            // Segments within 60 degrees of horizontal are thickened with vertical offsets,
            // steeper ones with horizontal offsets.
            if (cosa > Math.Cos(3.1415 / 3)) { dx = 0; dy = 1; }//60> a
            if (cosa > Math.Cos(3.1415 / 6)) { dx = 0; dy = 1; }//30> a

            int m = 1;
            int slimit = 0;
            // m flips sign each pass and slimit grows every second pass, so width 4 draws copies
            // at offsets +1, -1 and +2 besides the original line.
            for (int k = 2; k <= limit; k++)
            {

               if (m == 1) slimit++;

               g.DrawLine(p,
                  x1 + m * dx * slimit,
                  y1 + m * dy * slimit,
                  x2 + m * dx * slimit,
                  y2 + m * dy * slimit);
               m = m * ( -1);
            }
         }
         p.Dispose();
      }

      internal void drawLineWithStyle(Graphics g, int x1, int y1, int x2, int y2)
      {
         Pen p = new Pen(color);



         if (lineType == LINE_NORMAL)
         {
            drawSimpleLine(g, x1, y1, x2, y2);
            p.Dispose();
            return;
         }

         // Dashes are 10 pixels on and 10 off; dots are 1 pixel on and 5 off.
         int line = 10;
         int space = 10;
         if (lineType == LINE_DOTS)
         {
            line = 1; space = 5;
         }

         int dy = Math.Abs(y2 - y1);
         int dx = Math.Abs(x2 - x1);

         // Returns before len is used as a divisor.
         if (dy == 0 && dx == 0) return;

         double len = Math.Sqrt(dy * dy + dx * dx);
         double cosa = dx / len;
         double sina = dy / len;
         int signx = 1;
         int signy = 1;
         if (x2 < x1) signx = -1;
         if (y2 < y1) signy = -1;


         int xcad = 0; int ycad = 0;
         int xcad2 = 0; int ycad2 = 0;
         int k = 0;
         // Walks the segment in steps of line + space; each dash's end is clamped to the endpoint.
         // Example: a 25-pixel horizontal dashed line draws 0 to 10, then 20 to 25, and stops when
         // the start reaches 40.
         while (true)
         {
            ycad2 = (int)(sina * (k + line)) * signy;
            xcad2 = (int)(cosa * (k + line)) * signx;
            ycad = (int)(sina * (k)) * signy;
            xcad = (int)(cosa * (k)) * signx;

            if (dx < Math.Abs(xcad)) break;
            if (dy < Math.Abs(ycad)) break;

            if (dx < Math.Abs(xcad2)) xcad2 = dx * signx;
            if (dy < Math.Abs(ycad2)) ycad2 = dy * signy;

            // Each dash goes through drawSimpleLine, so dashed and dotted lines get the same
            // thickness as solid ones.
            drawSimpleLine(g,
               x1 + xcad,
               y1 + ycad,
               x1 + xcad2,
               y1 + ycad2);

            k = k + line + space;
         }
         p.Dispose();
      }

      /// <summary>
      /// Draws the four edges of the axis-aligned rectangle with corners (x1,y1) and (x2,y2).
      /// </summary>
      internal void drawRect(Graphics g, int x1, int y1, int x2, int y2)
      {
         draw(g, x1, y1, x1, y2);
         draw(g, x1, y1, x2, y1);
         draw(g, x1, y2, x2, y2);
         draw(g, x2, y1, x2, y2);
      }

      internal void draw(Graphics g, int x1, int y1, int x2, int y2)
      {
         drawLineWithStyle(g, x1, y1, x2, y2);
      }
   }
}
