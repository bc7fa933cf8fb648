/*
 * Draws each data series as filled bars, vertical or horizontal, with optional borders, per-bar
 * value labels and clickable hot areas. plotSerie works out where the series sits among the series
 * of its subchart and computes bar width and offset from the pixel width of one axis unit. For
 * each point it builds a corner array for the visible bar and a separate polygon for the hot area,
 * then fills, outlines and labels the bar. The width fields and labelsPos keep state between
 * plotSerie calls, so series are expected to be plotted in their order in Series. addSerie swaps
 * the X and Y scale ranges around the base call when bars are horizontal.
 */
namespace SELTANIA.RChart
{

   using System;
   using System.Drawing;

   public class BarPlotter : Plotter
   {




      /// <summary>
      /// True draws bars upward from the X axis; false draws them sideways, swapping the roles of
      /// the two scales.
      /// </summary>
      public bool verticalBars = true;
      /// <summary>
      /// Bar width in pixels; 0 means plotSerie computes it from the unit width, the number of
      /// series and InterGroupSpace.
      /// </summary>
      public int barWidth = 0;
      /// <summary>
      /// -1 until the first plotSerie call records the configured barWidth here, so a width
      /// computed for one series does not replace the 0 that asks for automatic sizing on the next.
      /// </summary>
      private int originalBarWidth = -1;
      public int interBarSpace = 0;
      /// <summary>
      /// Below 1 it is the fraction of each unit's width left empty between groups; from 1 up it is
      /// that gap in pixels.
      /// </summary>
      public double InterGroupSpace = 0.1;
      /// <summary>
      /// Stacks the series of a subchart into one bar per point instead of placing them side by
      /// side.
      /// </summary>
      public bool cumulative = false;
      /// <summary>
      /// When false, a cumulative vertical bar's label shows the series' own value rather than the
      /// stacked total.
      /// </summary>
      public bool summedLabels = true;
      public bool eventChart = false;
      /// <summary>
      /// Value a bar starts from when the series has no barStart entry for that point.
      /// </summary>
      public double barsBase = 0.0;
      // Compartilità con le versioni precedenti nella gestione delle cumulative bars
      public bool cumulativeBackwardsCompatible = false;
      // Disegna le barre nella posizione del'Asse delle Y
      public bool barAtAxis = false;

      /// <summary>
      /// Screen y of the last label drawn for each point index in a cumulative chart; later series
      /// push their labels above it to avoid overlap.
      /// </summary>
      private int[] labelsPos = null;

      /// <summary>
      /// Writes the bounding box of a four-corner bar into Xn/Yn as (minx,maxy), (maxx,maxy),
      /// (maxx,miny), (minx,miny); with screen y growing downward that is bottom-left,
      /// bottom-right, top-right, top-left, the order the raised and lowered borders rely on.
      /// </summary>
      private void sortCorners(int[] Xs, int[] Ys, int[] Xn, int[] Yn)
      {
         int minx = Xs[0]; int maxx = Xs[0];
         int maxy = Ys[0]; int miny = Ys[0];
         for (int i = 1; i < 4; i++)
         {
            if(Xs[i] < minx) minx = Xs[i];
            if(Ys[i] < miny) miny = Ys[i];
            if(Xs[i] > maxx) maxx = Xs[i];
            if(Ys[i] > maxy) maxy = Ys[i];
         }
         Xn[0] = minx; Yn[0] = maxy;
         Xn[1] = maxx; Yn[1] = maxy;
         Xn[2] = maxx; Yn[2] = miny;
         Xn[3] = minx; Yn[3] = miny; ;
      }

      protected override void plotSerie(Graphics g, DataSerie s, int serieSec)
      {
         LineStyle negativeBorder = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
         LineStyle negativeBorder2 = new LineStyle(1, Color.White, LineStyle.LINE_NORMAL);
         LineStyle defaultBorder2 = new LineStyle(1, Color.DarkGray, LineStyle.LINE_NORMAL);

         // serieSec becomes the position of s among the series of its subchart, and numSerie their
         // count; serieIndex keeps the position passed in, which later indexes Series directly.
         int numSerie = 0;
         int serieIndex = serieSec;
         for (int i = 0; i < Series.size(); i++)
         {
            DataSerie s2 = (DataSerie)Series.elementAt(i);
            if (inSameSubChart(s2, s))
            {
               if(s2 == s) serieSec = numSerie;
               numSerie++;
            }
         }
         Scale xscale = getActiveXScale(s);
         // Stacked and event charts give every series the same single slot, so their bars overlap
         // instead of sitting side by side.
         if (cumulative || eventChart) { numSerie = 1; serieSec = 0; interBarSpace = 0; }
         int wz; int init; int sx;
         FillStyle style;
         bool negative = false;
         Scale hScale = null;
         Scale vScale = null;
         if (verticalBars)
         {
            hScale = getActiveXScale(s);
            vScale = getActiveYScale(s);
         }
         else
         {
            hScale = getActiveYScale(s);
            vScale = getActiveXScale(s);
         }

         s.hotAreas.removeAllElements();
         BarDataSerie ss;
         if (s is BarDataSerie) ss = (BarDataSerie)s;
         else return;
         // The first series resets the label positions, so stacking data never carries over from
         // an earlier paint.
         if (serieIndex == 0)
            labelsPos = new int[s.getSize()];
         // Pixel width of one unit on the category scale, made positive because the scale may run
         // right to left or bottom to top.
         wz = hScale.getScreenCoord(hScale.min + 1) - hScale.getScreenCoord(hScale.min);
         if (wz < 0) wz *= -1;
         if (originalBarWidth == -1) originalBarWidth = barWidth;
         barWidth = originalBarWidth;
         // Example: wz 60, InterGroupSpace 0.1 gives sx 54; with 3 series and no interBarSpace
         // each bar is 18 pixels wide.
         if (barWidth == 0)
         {
            if (InterGroupSpace < 1)
               sx = (int)(wz * (1 - InterGroupSpace));
            else
               sx = (int)(wz - InterGroupSpace);

            barWidth = sx / numSerie - interBarSpace;
         }
         // The group is centred in the unit: continuing the example, sx is 54, init is 3, and
         // series 1 gets shift 18 + 3 - 30 = -9, so the three bars cover 27 pixels either side of
         // the category coordinate.
         sx = (barWidth + interBarSpace) * numSerie; init = (wz - sx) / 2;
         if (init < 0) init = 0;
         int shift = 0;
         shift = (barWidth + interBarSpace) * serieSec;
         shift = shift + init - wz / 2;
         // Horizontal bars are drawn upward from sx + shift, so the offset is mirrored to keep
         // series 0 at the same end of the group.
         if (!verticalBars)
         {
            shift = shift * (-1);
         }
         int sy = 0, x1 = 0;

         int n = ss.getSize();
         double valx, valy;
         int px, py;
         Scale yscale = getActiveYScale(s);
         // Nuove variabili per il disegno delle barre
         int[] xPoly = new int[4];
         int[] yPoly = new int[4];
         int[] xPoly1 = new int[4];
         int[] yPoly1 = new int[4];
         for (int i = 0; i < n; i++)
         {
            valx = ss.getElementX(i).getDouble();
            valy = ss.getElementY(i).getDouble();
            double startY = barsBase;
            if (ss.barStart.size() > i)
               startY = ((RValue)ss.barStart.elementAt(i)).getDouble();
            // This bar's top becomes the sum of its own value and every later series' value at i
            // in the same subchart, lifted by startY; the hot area still covers only its own
            // segment.
            if (cumulative && !cumulativeBackwardsCompatible)
            {
               for (int j = serieIndex + 1; j < Series.size(); j++)
               {
                  BarDataSerie s2 = (BarDataSerie)Series.elementAt(j);
                  if (inSameSubChart(s2, s) && s2.getSize() > i)
                     valy += ((BarDataSerie)Series.elementAt(j)).getElementY(i).getDouble();
               }
               valy += startY;
            }
            // Bars are centred on the screen position of valx + 1, or on valx itself when
            // barAtAxis is set.
            sx = hScale.getScreenCoord(valx + 1);
            if (barAtAxis) sx = hScale.getScreenCoord(valx);
            // After the swap valx holds the value and valy the category, so the horizontal branch
            // measures lengths along the X scale.
            if (!verticalBars)
            {
               double tmp = valx;
               valx = valy;
               valy = tmp;
            }

            px = XScale.getScreenCoord(valx);
            py = yscale.getScreenCoord(valy);
            style = ss.style;
            // Nuove variabili per il disegno delle barre
            int[] xPolyEnd = new int[4];
            int[] yPolyEnd = new int[4];
            negative = false;
            if (verticalBars)
            {
               // sy is where this series' own segment begins, one own value below the top; it
               // bounds the hot area while the drawn bar runs from startY to the top.
               sy = yscale.getScreenCoord(valy - ss.getElementY(i).getDouble());
               x1 = py;
               xPoly[0] = sx + shift; yPoly[0] = yscale.getScreenCoord(startY);
               xPoly[1] = sx + shift + barWidth; yPoly[1] = yscale.getScreenCoord(startY);
               xPoly[2] = sx + shift + barWidth; yPoly[2] = x1;
               xPoly[3] = sx + shift; yPoly[3] = x1;
               xPolyEnd[0] = sx + shift; yPolyEnd[0] = sy;
               xPolyEnd[1] = sx + shift + barWidth; yPolyEnd[1] = sy;
               xPolyEnd[2] = sx + shift + barWidth; yPolyEnd[2] = x1;
               xPolyEnd[3] = sx + shift; yPolyEnd[3] = x1;
               // Tested after the cumulative sum, so in a stack the total's sign picks the
               // negative style and border.
               if(valy < 0)
               {
                   if (ss.negativeStyle != null) style = ss.negativeStyle;
                  negative = true;
               }
            }
            else
            {
               sy = XScale.getScreenCoord(valx - ss.getElementY(i).getDouble());
               x1 = px;
               yPoly[0] = sx + shift; xPoly[0] = XScale.getScreenCoord(startY) ;
               yPoly[3] = sx + shift - barWidth; xPoly[3] = XScale.getScreenCoord(startY) ;
               yPoly[2] = sx + shift - barWidth; xPoly[2] = x1;
               yPoly[1] = sx + shift; xPoly[1] = x1;
               yPolyEnd[0] = sx + shift; xPolyEnd[0] = sy;
               yPolyEnd[3] = sx + shift - barWidth; xPolyEnd[3] = sy;
               yPolyEnd[2] = sx + shift - barWidth; xPolyEnd[2] = x1;
               yPolyEnd[1] = sx + shift; xPolyEnd[1] = x1;
               if(valx < 0)
               {
                   if (ss.negativeStyle != null) style = ss.negativeStyle;
                  negative = true;
               }
            }
            // A per-bar style takes precedence over both the series style and the negative style.
            if (ss.barStyles != null) if (ss.barStyles.GetLength(0) > i) style = ss.barStyles[i];           
            Polygon pol = new Polygon();
            pol.addPoint(xPolyEnd[0], yPolyEnd[0]);
            pol.addPoint(xPolyEnd[1], yPolyEnd[1]);
            pol.addPoint(xPolyEnd[2], yPolyEnd[2]);
            pol.addPoint(xPolyEnd[3], yPolyEnd[3]);
            s.hotAreas.addElement(pol);
            style.drawPolygon(g, xPoly, yPoly, 4);

            LineStyle border = defaultBorder2;
            LineStyle border2 = negativeBorder2;
            if (ss.border != null) border = ss.border;
            if (ss.border2 != null) border2 = ss.border2;
            if (negative && ss.negativeborder2 != null) border2 = ss.negativeborder2;
            if (negative && ss.negativeborder != null) border = ss.negativeborder;
            // Normal borders outline the whole bar; raised and lowered borders instead draw two
            // edges with each of the two line styles.
            if(border != null && ss.borderType == BarDataSerie.BORDER_NORMAL) border.drawPolygon(g, xPoly, yPoly, 4);
            sortCorners(xPoly, yPoly, xPoly1, yPoly1);
            // Raised: border2 (white by default) draws the top and left edges, border (dark grey
            // by default) the bottom and right.
            if (ss.borderType == BarDataSerie.BORDER_RAISED)
            {
               if(border2 != null)
               {
                   border2.draw(g, xPoly1[2], yPoly1[2], xPoly1[3], yPoly1[3]);
                   border2.draw(g, xPoly1[3], yPoly1[3], xPoly1[0], yPoly1[0]);
               }
               if(border != null)
               {
                  border.draw(g, xPoly1[0], yPoly1[0], xPoly1[1], yPoly1[1]);
                  border.draw(g, xPoly1[1], yPoly1[1], xPoly1[2], yPoly1[2]);
               }
            }
            if (ss.borderType == BarDataSerie.BORDER_LOWERED)
            {
               if(border != null)
               {
                  border2.draw(g, xPoly1[0], yPoly1[0], xPoly1[1], yPoly1[1]);
                  border2.draw(g, xPoly1[1], yPoly1[1], xPoly1[2], yPoly1[2]);
               }
               if(border2 != null)
               {
                   border.draw(g, xPoly1[2], yPoly1[2], xPoly1[3], yPoly1[3]);
                   border.draw(g, xPoly1[3], yPoly1[3], xPoly1[0], yPoly1[0]);
               }
            }


            // Disegna la label sopra la barra
            if (ss.valueFont != null)
            {
               int shiftx = 0;
               if (verticalBars)
               {
                  // Labels show the stacked total unless summedLabels is off; in a stack a zero
                  // element gets no label, so empty segments stay unlabelled.
                  if (!summedLabels) valy = ss.getElementY(i).getDouble();
                  String r = ss.doubleToString(valy);
                  if (cumulative)
                     if (ss.getElementY(i).getDouble() == 0) r = "";
                  String rr = r;
                  // A template or per-bar data label replaces the text, while rr still carries the
                  // formatted value into the ChartLabel.
                  if (ss.labelTemplate.Length > 0) r = ss.labelTemplate;
                  if(ss.dataLabels != null)
                     if (ss.dataLabels.GetLength(0) > i)
                        r = ss.dataLabels[i];
                  ChartLabel gl = new ChartLabel(r, rr, false, false);
                  gl.defaultFont = ss.valueFont;
                  gl.defaultColor = ss.valueColor;
                  gl.initialize(g, chart);
                  // Centres a label wider than the bar: a 40-pixel label on an 18-pixel bar gets
                  // shiftx 11 and starts 11 pixels left of the bar; narrower labels stay aligned
                  // to the bar's left edge.
                  shiftx = gl.requiredWidth / 2 - barWidth / 2;
                  if (shiftx < 0) shiftx = 0;
                  if (!negative)
                  {
                     // Positive bars put the label 4 pixels above the bar end; negative bars put
                     // it 4 pixels below.
                     int ypos = x1 - 4 - gl.requiredHeight;
                     if (labelsPos.GetLength(0) > i && cumulative)
                     {
                        // Example: label height 12, previous series' label at y 100, new ypos 105;
                        // 105 - 12 is less than 100, so ypos becomes 88 and the label sits above
                        // the earlier one.
                        if (serieIndex > 0)
                           if (ypos - gl.requiredHeight < labelsPos[i] && inSameSubChart((DataSerie)Series.elementAt(serieIndex - 1), s))
                              ypos = labelsPos[i] - gl.requiredHeight;
                        if (r.Trim().Length > 0)
                           labelsPos[i] = ypos;
                     }
                     gl.paint(g, sx + shift - shiftx, ypos, -1, -1);
                  }
                  else
                     gl.paint(g, sx + shift - shiftx, x1 + 4, -1, -1);
               }
               else
               {
                  if (!summedLabels) valx = ss.getElementY(i).getDouble();
                  String r = ss.doubleToString(valx);
                  // Event charts label the span from startY to the bar end; whole numbers are
                  // written without decimals, so 5.0 shows as 5.
                  if (eventChart)
                  {
                     r = ss.doubleToString(valx - startY);
                     if (valx - startY == (int)(valx - startY))
                        r = "" + (int)(valx - startY);
                  }
                  else
                  {
                     if (valx == (int)valx)
                        r = "" + (int)(valx);
                  }
                  if (cumulative)
                     if (ss.getElementY(i).getDouble() == 0) r = "";
                  String rr = r;
                  if (ss.labelTemplate.Length > 0) r = ss.labelTemplate;
                  if(ss.dataLabels != null)
                     if (ss.dataLabels.GetLength(0) > i)
                        r = ss.dataLabels[i];
                  ChartLabel gl = new ChartLabel(r, rr, false, false);
                  gl.defaultFont = ss.valueFont;
                  gl.defaultColor = ss.valueColor;
                  gl.initialize(g, chart);
                  shiftx = (Math.Abs(barWidth) - gl.requiredHeight) / 2;
                  if (shiftx < 0) shiftx = 0;
                  if (eventChart)
                  {
                     gl.paint(g, XScale.getScreenCoord(startY), sx - shift - gl.requiredHeight, -1, -1);
                  }
                  else
                  {
                     // Horizontal labels go 4 pixels right of a positive bar's end or 4 pixels
                     // left of a negative one, level with the bar's top edge.
                     if (!negative)
                        gl.paint(g, x1 + 4, sx + shift - barWidth, -1, -1);
                     else
                        gl.paint(g, x1 - 4 - gl.requiredWidth, sx + shift - barWidth, -1, -1);
                  }
                  
               }
            }

         }
      }

      public override void addSerie(DataSerie s)
      {
         Scale yscale = getActiveYScale(s);
         Scale xscale = getActiveXScale(s);
         // When this condition holds the series is not added at all.
         if (Chart.d() != 1 && s.getSize() > Chart.dnum) {
         } else {
            double m;
            // The two swaps bracket base.addSerie, so any min or max it sets on one scale ends up
            // on the other, matching horizontal bars whose values run along X.
            if (!verticalBars) { m = xscale.max; xscale.max = yscale.max; yscale.max = m; m = xscale.min; xscale.min = yscale.min; yscale.min = m; }
            base.addSerie(s);
            if (!verticalBars) { m = xscale.max; xscale.max = yscale.max; yscale.max = m; m = xscale.min; xscale.min = yscale.min; yscale.min = m; }
         }
      }

   
   }
}
