/*
 * Holds how an area is filled (solid colour, optional alpha value, gradient endpoints and an
 * optional texture) and fills polygons, rectangles and pie slices with it. createFromString parses
 * the text form of a fill and toString writes it back. All drawing gets its brush from getBrush, a
 * solid brush of color, and the polygon methods pass it the shape's bounding box.
 */
namespace SELTANIA.RChart
{

   using System;
   using System.Drawing;

   public class FillStyle
   {

      public static int NO_GRADIENT = 0;
      public static int GRADIENT_HORIZONTAL = 1;
      public static int GRADIENT_VERTICAL = 2;
      public Color color;
      /// <summary>
      /// Start and end colours of a gradient; createFromString also copies the start colour into
      /// color.
      /// </summary>
      public Color colorFrom = Color.Red;
      public Image textureImage = null;
      public Color colorUntil = Color.White;
      /// <summary>
      /// One of NO_GRADIENT, GRADIENT_HORIZONTAL or GRADIENT_VERTICAL.
      /// </summary>
      public int gradientType = NO_GRADIENT;
      /// <summary>
      /// 255 means opaque; any other value is written out by toString as a "|alpha" suffix.
      /// </summary>
      public int alphaValue = 255;
       
       
      public FillStyle(Color c)
      {
         color = c;
      }

      public FillStyle(Image i)
      {
         textureImage = i;
         color = Color.White;
      }

      public FillStyle(Color c, int f)
      {
         color = c;
         alphaValue = f;
         // Color.FromArgb with three arguments gives an opaque colour; the requested alpha is kept
         // only in alphaValue.
         if (alphaValue != 255) color = Color.FromArgb(color.R, color.G, color.B);
      }

      /// <summary>
      /// Output forms are "from;until" for a gradient ("from;until;HORIZONTAL" for a horizontal
      /// one), "colour|alpha" when alpha is not 255, else the bare colour; a gradient wins over
      /// alpha.
      /// </summary>
      public string toString()
      {
         if (gradientType == GRADIENT_HORIZONTAL) return colorToString(colorFrom) + ";" + colorToString(colorUntil) + ";HORIZONTAL";
         if (gradientType != NO_GRADIENT) return colorToString(colorFrom) + ";" + colorToString(colorUntil);
         if (alphaValue != 255) return colorToString(color) + "|" + alphaValue;
         return colorToString(color);
      }

      /// <summary>
      /// Writes each channel as two lowercase hex digits after "0x", e.g. R 255, G 8, B 0 gives
      /// "0xff0800"; alpha is not written.
      /// </summary>
      private string colorToString(Color c)
      {
         string r = System.Convert.ToString(c.R, 16);
         if (r.Length == 1) r = "0" + r;
         string g = System.Convert.ToString(c.G, 16);
         if (g.Length == 1) g = "0" + g;
         string b = System.Convert.ToString(c.B, 16);
         if (b.Length == 1) b = "0" + b;
         return "0x" + r + g + b;
      }

      /// <summary>
      /// Returns null for an empty string, an unparsable list or a non-numeric alpha.
      /// </summary>
      public static FillStyle createFromString(String f)
      {
         if (f.CompareTo("") == 0) return null;
         String[] list;
         /* 
          * if there is ';' then it is a vertical or horizontal gradient
          * format: (startcolor,endcolor,HORIZONTAL/VERTICAL)
          */
         int pos = f.IndexOf(";");
         String separator = ";";
         // A semicolon takes precedence; a colon is accepted as the gradient separator only when
         // no semicolon is present.
         if (pos == -1) { pos = f.IndexOf(":"); separator = ":"; }
         if (pos > -1)
         {
            list = ChartLoader.convertList(f, separator);
            if (list == null) return null;

            FillStyle ret = new FillStyle(Color.Black);
            ret.colorFrom = ChartLoader.convertColor(list[0]);
            ret.color = ret.colorFrom;
            ret.colorUntil = ChartLoader.convertColor(list[1]);
            // Two colours alone make a vertical gradient; only a third item equal to HORIZONTAL,
            // in any case, makes it horizontal.
            ret.gradientType = FillStyle.GRADIENT_VERTICAL;
            if (list.GetLength(0) > 2)
               if (list[2].ToUpper().CompareTo("HORIZONTAL") == 0) ret.gradientType = GRADIENT_HORIZONTAL;

            return ret;
         }
         /* else 
          * classic format (color[,alpha])
          */
         if (f.CompareTo("") == 0) return null;
         list = ChartLoader.convertList(f);

         if (list == null) return null;
         if (list.GetLength(0) < 1) return null;

         Color color = ChartLoader.convertColor(list[0]);
         try
         {
            if (list.GetLength(0) == 1)
               return new FillStyle(color);
            // A second item is the alpha; if Convert.ToInt32 throws, the error is printed and null
            // returned.
            return new FillStyle(color, Convert.ToInt32(list[1]));
         }
         catch (Exception e)
         {
            Console.WriteLine("Error FillStyle: " + e.Message);
            return null;
         }
      }

      public Color getColor()
      {
         return color;
      }

      private Brush getBrush(int x, int y, int w, int h)
      {
         return new SolidBrush(color);
      }

      /// <summary>
      /// Adjusts an angle for a w by h ellipse: multiples of 90 pass through, and otherwise the
      /// angle within its quadrant is turned into a point between the axis ends, whose direction,
      /// divided by 0.01745 to get degrees, is returned. Example: 45 with w 200, h 100 gives bx
      /// 100, cx 50 and about 26.6.
      /// </summary>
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

      /// <summary>
      /// Fills the pie slice from start angle a1 spanning a2 degrees, both truncated to whole
      /// degrees.
      /// </summary>
      public void drawArc(Graphics g, int x, int y, int w, int h, float a1, float a2)
      {
         float newAngle = getEllipseAngle(a1, w, h);
         float newEllipseAngle = getEllipseAngle(a1 + a2, w, h) - newAngle;

         Util.FillPie(g, getBrush(x, y, w, h), x, y, w, h, (int)a1, (int)a2);
      }

      public void drawPolygon(Graphics g, int[] x1, int[] y1, int num)
      {
         Point[] points = new Point[num];
         // The bounding box starts from 99999 and -1, so coordinates are expected in that range.
         int minx = 99999;
         int maxx = -1;
         int miny = 99999;
         int maxy = -1;
         for (int i = 0; i < num; i++)
         {
            if (minx > x1[i]) minx = x1[i]; if(miny > y1[i]) miny = y1[i];
            if(maxx < x1[i]) maxx = x1[i];  if(maxy < y1[i]) maxy = y1[i];
            points[i] = new Point(x1[i], y1[i]);
         }
         g.FillPolygon(getBrush(minx, miny, maxx - minx, maxy - miny), points);
      }

      public void drawPolygon(Graphics g, int[,] apoints)
      {
         // Row 0 of apoints holds the x values and row 1 the y values, one column per vertex.
         Point[] points = new Point[apoints.GetLength(1)];
         int minx = 99999;
         int maxx = -1;
         int miny = 99999;
         int maxy = -1;
         for (int i = 0; i < apoints.GetLength(1); i++)
         {
            if (minx > apoints[0, i]) minx = apoints[0, i]; if(miny > apoints[1, i]) miny = apoints[1, i];
            if(maxx < apoints[0, i]) maxx = apoints[0, i];  if(maxy < apoints[1, i]) maxy = apoints[1, i];
            points[i] = new Point(apoints[0, i], apoints[1, i]);
         }
         g.FillPolygon(getBrush(minx, miny, maxx - minx, maxy - miny), points);
      }

      /// <summary>
      /// Width and height are x2 - x1 and y2 - y1, so (x1,y1) is expected to be the top-left
      /// corner.
      /// </summary>
      public void draw(Graphics g, int x1, int y1, int x2, int y2)
      {
         g.FillRectangle(getBrush(x1, y1, x2 - x1, y2 - y1), new Rectangle(x1, y1, x2 - x1, y2 - y1));
      }
   }
}
