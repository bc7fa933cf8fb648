using System;
using System.Drawing;
namespace SELTANIA.RChart
{
	/**
	 * This is a Plotter for Datasets of type BarDataSerie.
	 * Bar plotters can draw a set of BarDataSeries at the same time. There are some restrictions: all the series must be of type BarDataSerie (no
	 * other data series type is supported), and the different BarDataSeries are to share the same X axis.
	 * It is possible, however, to use more than one y axis, so all the elements will fit the chart better. Different colors can be used to draw   the bars, and, of course, the 
	 * color of the border can also be customized ( see class BarDataSerie). BarPlotter can draw the bars either horizontally or vertically.
	 * It is also possible to specify wether all the data series are to be plotted side by side ( normal behaviour ) or piled one above the other 
	 * to form cumulative charts.
	 * @see BarDataSerie
	 */
	public class BarPlotter : Plotter
	{
		/**
		 * true if this BarChart handles the bars in a vertical way, false if they are to be drawn horizontally.
		 */
		public bool verticalBars = true;
		/**
		 * width of each bar in the chart in pixels. This parameter can be set to "automatic" (0) if you want the program to choose the
		 * correct width so all the bars fit in the graphic.
		 */
		public int barWidth = 0;
		/// <summary>
		/// Holds the barWidth as configured, with -1 meaning not yet captured. An automatic width
		/// of 0 is then recomputed on each plot, not kept from the previous one.
		/// </summary>
		private int originalBarWidth = -1;
		/**
		 * Space between each bar in pixels
		 */
		public int interBarSpace = 0;
		/**
		 * Space between groups of bars ( if there are more than one serie in this chart ) in pixels. This parameter can be an absolute size
		 * or a percentage of the total space between two elements.
		 */
		public double InterGroupSpace = 0.1;
		/**
		 * true if the different series of bars are to be piled one above the other, false if they are
		 * to be placed side by side
		 */
		public bool cumulative = false;
		/**
		 * When summedLabels is set to true, the labels are written summed up, so the sum of all the components of the bar is shown.
		 */
		public bool summedLabels = true;
		/**
		 * true if this is an event-chart (bar lengths are not relative to bar base value).
		 */
		public bool eventChart = false;
		/**
		 * Value from where the bar will start its drawing. The default value is zero. Note that the axis must have the zero value in the visible area for
		 * this to work.
		 */
		public double barsBase = 0.0;
		/**
		 * If true the plotter draws the bars acording to all the barStart values although cumulative is false.
		 */
		public bool cumulativeBackwardsCompatible = false;
		public bool barAtAxis = false;

		private int[] labelsPos = null;

		/// <summary>
		/// Reorders the four corners as bottom-left, bottom-right, top-right, top-left in screen
		/// coordinates, so the raised and lowered borders can light and shade fixed sides.
		/// </summary>
		private void sortCorners(int[] Xs,int[] Ys,int[] Xn,int[] Yn)
		{
			int minx,maxx,miny,maxy;
			minx = Xs[0];
			maxx = Xs[0];
			miny = Ys[0];
			maxy = Ys[0];
			for (int i=1;i<4;i++) {
				if (Xs[i] < minx) minx = Xs[i];
				if (Ys[i] < miny) miny = Ys[i];
				if (Xs[i] > maxx) maxx = Xs[i];
				if (Ys[i] > maxy) maxy = Ys[i];
			}
			Xn[0] = minx;Yn[0] = maxy;
			Xn[1] = maxx;Yn[1] = maxy;
			Xn[2] = maxx;Yn[2] = miny;
			Xn[3] = minx;Yn[3] = miny;
		}

		protected override void plotSerie(Graphics g,DataSerie s,int serieSec)
		{
			LineStyle border3dbrillo = new LineStyle(1,Color.White,LineStyle.LINE_NORMAL);
			LineStyle border3dsombra = new LineStyle(1,Color.DarkGray,LineStyle.LINE_NORMAL);
	
			// serieSec becomes this series' index among the series that share its sub-chart.
			// serieX keeps the index among all series and is used for label stacking.
			int totalSeries = 0;
			int serieX = serieSec;
			int i;
			for (i=0;i<Series.size();i++) {
				DataSerie dss = (DataSerie)Series.elementAt(i);
				if (inSameSubChart(dss,s)) {
					if (dss == s) serieSec = totalSeries;
					totalSeries++;
				}
			}
	
			// Stacked and event charts put one bar per tick, so every series uses slot 0 with no
			// gap between series.
			if (cumulative || eventChart) totalSeries = 1;
			if (cumulative || eventChart) serieSec = 0;
			if (cumulative || eventChart) interBarSpace = 0;
			int tickSize,showTotal,offset;
			FillStyle tempStyle;
			bool isnegative = false;
	    
			Scale hScale = null;
			Scale vScale = null;
			if (verticalBars) {
				hScale = getActiveXScale(s);
				vScale = getActiveYScale(s);
			}
			else {
				hScale = getActiveYScale(s);
				vScale = getActiveXScale(s);
			}
	    	
			s.hotAreas.removeAllElements();
			BarDataSerie ss;
			if (s is BarDataSerie) ss = (BarDataSerie)s; else return;
			// The first series resets the label positions that stacked series use to keep labels
			// from overlapping.
			if (serieX == 0) labelsPos = new int[s.getSize()];
	
			// tickSize is the pixel width of one unit on the category axis.
			tickSize = hScale.getScreenCoord(hScale.min+1)-hScale.getScreenCoord(hScale.min);
			if (tickSize < 0) tickSize *= -1;
			if (originalBarWidth == -1) originalBarWidth = barWidth;
			barWidth = originalBarWidth;
			if (barWidth == 0) 
			{
				// An InterGroupSpace below 1 is a fraction of the tick; otherwise it is a pixel
				// count. For example, tick 100, space 0.1 and 3 series give 90/3 = 30 pixels per
				// bar.
				if (InterGroupSpace < 1) showTotal = (int)(tickSize*(1-InterGroupSpace));
				else showTotal = (int)(tickSize-InterGroupSpace);
				barWidth = showTotal/totalSeries-interBarSpace;
			}
			showTotal = (barWidth+interBarSpace)*totalSeries;
			offset = (tickSize - showTotal)/2;
			if (offset < 0) offset = 0;
			int offx = 0;
			offx = (barWidth+interBarSpace)*serieSec;
			// Centres the group of bars on the tick. Horizontal bars grow upwards on screen, so
			// the offset is negated for them.
			offx = offx+offset-tickSize/2;
			if (verticalBars == false) offx *= -1;
			int x1 = 0;
			int y0 = 0;
			int[] Xs = new int[4];
			int[] Ys = new int[4];
			int[] Xn = new int[4];
			int[] Yn = new int[4];
			int serieTotal = 0;
			int added = 0;
	    
			serieTotal = ss.getSize();
	    
			double x,y;
			int x0,y2,x2;
			Scale yScale = getActiveYScale(s);
			for (added=0;added<serieTotal;added++) {
				x = ss.getElementX(added).getDouble();
				y = ss.getElementY(added).getDouble();
		
				double yy = barsBase;
				if (ss.barStart.size() > added)
					yy = ((RValue)ss.barStart.elementAt(added)).getDouble();
		
				// In stacked mode this bar's top is its own value plus the values of the later
				// series in the same sub-chart, plus its start value. Later series are therefore
				// drawn lower in the stack.
				if ((cumulative) && !cumulativeBackwardsCompatible) {
					for (int keep=serieX+1;keep<Series.size();keep++) {
						BarDataSerie sss = (BarDataSerie)Series.elementAt(keep);
						if (inSameSubChart(sss,s) && sss.getSize() > added)
							y += ((BarDataSerie)Series.elementAt(keep)).getElementY(added).getDouble();
					}
					y += yy;
				}
		
				x0 = hScale.getScreenCoord(x+1);
				if (barAtAxis) x0 = hScale.getScreenCoord(x);
				// For horizontal bars the category and the value swap roles, so x holds the value
				// from here on.
				if (verticalBars == false) {double t = x;x = y;y = t;}
				x1 = XScale.getScreenCoord(x);
				y0 = yScale.getScreenCoord(y);
	            
				tempStyle = ss.style;
				int[] tmX2 = new int[4];
				int[] tmY2 = new int[4];
				isnegative = false;
				if (verticalBars) {
					// The clickable area spans only this series' own segment, from the stacked top
					// down by its own value.
					y2 = yScale.getScreenCoord(y-ss.getElementY(added).getDouble());
					offset = y0;
					Xs[0] = x0+offx;Ys[0] = yScale.getScreenCoord(yy);
					Xs[1] = x0+offx+barWidth;Ys[1] = yScale.getScreenCoord(yy);
					Xs[2] = x0+offx+barWidth;Ys[2] = offset;
					Xs[3] = x0+offx;Ys[3] = offset;		      
					tmX2[0] = x0+offx;tmY2[0] = y2;
					tmX2[1] = x0+offx+barWidth;tmY2[1] = y2;
					tmX2[2] = x0+offx+barWidth;tmY2[2] = offset;
					tmX2[3] = x0+offx;tmY2[3] = offset;		      
		
					if (y < 0) {
		      
						if (ss.negativeStyle != null) tempStyle = ss.negativeStyle;
						isnegative = true;
					}
				}
				else {
					x2 = XScale.getScreenCoord(x-ss.getElementY(added).getDouble());
		      
					offset = x1;
					Ys[0] = x0+offx;Xs[0] = XScale.getScreenCoord(yy);
					Ys[3] = x0+offx-barWidth;Xs[3] = XScale.getScreenCoord(yy);
					Ys[2] = x0+offx-barWidth;Xs[2] = offset;
					Ys[1] = x0+offx;Xs[1] = offset;		      
					tmY2[0] = x0+offx;tmX2[0] = x2;
					tmY2[3] = x0+offx-barWidth;tmX2[3] = x2;
					tmY2[2] = x0+offx-barWidth;tmX2[2] = offset;
					tmY2[1] = x0+offx;tmX2[1] = offset;		      
					if (x < 0) {
						if (ss.negativeStyle != null) tempStyle = ss.negativeStyle;
						isnegative = true;
					}	      
		    
				}
				// A style given for a single bar overrides both the series style and the negative
				// style.
				if (ss.barStyles != null) if (ss.barStyles.GetLength(0) > added)
											  tempStyle = ss.barStyles[added];
		      
				Polygon poly = new Polygon();
				poly.addPoint(tmX2[0],tmY2[0]);poly.addPoint(tmX2[1],tmY2[1]);poly.addPoint(tmX2[2],tmY2[2]);poly.addPoint(tmX2[3],tmY2[3]);
				s.hotAreas.addElement(poly);
				tempStyle.drawPolygon(g,Xs,Ys,4);
				LineStyle borderColor = border3dsombra;
				LineStyle borderBrillo = border3dbrillo;
				if (ss.border != null) borderColor = ss.border;
				if (ss.border2 != null) borderBrillo = ss.border2;
				if (isnegative && ss.negativeborder2 != null) borderBrillo = ss.negativeborder2;
				if (isnegative && ss.negativeborder != null) borderColor = ss.negativeborder;
				// Borders are drawn after the fill so that they stay visible on top of it.
				if (borderColor != null) if (ss.borderType == BarDataSerie.BORDER_NORMAL) {
					borderColor.drawPolygon(g,Xs,Ys,4);
				}
				sortCorners(Xs,Ys,Xn,Yn);
				// A raised border lights the top and left edges and shades the bottom and right. A
				// lowered border swaps these.
				if (ss.borderType == BarDataSerie.BORDER_RAISED) {
					if (borderBrillo != null)
					{
						borderBrillo.draw(g,Xn[2],Yn[2],Xn[3],Yn[3]);
						borderBrillo.draw(g,Xn[3],Yn[3],Xn[0],Yn[0]);
					}
					if (borderColor != null)
					{
						borderColor.draw(g,Xn[0],Yn[0],Xn[1],Yn[1]);
						borderColor.draw(g,Xn[1],Yn[1],Xn[2],Yn[2]);
					}
				}
				if (ss.borderType == BarDataSerie.BORDER_LOWERED) {
					if (borderColor != null)
					{
						borderBrillo.draw(g,Xn[0],Yn[0],Xn[1],Yn[1]);
						borderBrillo.draw(g,Xn[1],Yn[1],Xn[2],Yn[2]);
					}
					if (borderBrillo != null)
					{
						borderColor.draw(g,Xn[2],Yn[2],Xn[3],Yn[3]);
						borderColor.draw(g,Xn[3],Yn[3],Xn[0],Yn[0]);
					}
		  	
				}
			if (ss.valueFont != null) {
			string txt;
			int labelOffsetX = 0;
			if (verticalBars) {
				if (!summedLabels) y = ss.getElementY(added).getDouble();
				txt = ss.doubleToString(y);
				// In stacked mode a zero segment gets no label, so empty parts of the stack are
				// not labelled.
				if (cumulative && ss.getElementY(added).getDouble() == 0) txt = "";
	    
				string rawText = txt;
				// A template or a per-bar label replaces the number shown. rawText keeps the
				// number for ChartLabel.
				if (ss.labelTemplate.Length > 0) txt = ss.labelTemplate;
      
				if (ss.dataLabels != null) if (ss.dataLabels.GetLength(0) > added) txt = ss.dataLabels[added];
				ChartLabel cl = new ChartLabel(txt,rawText,false,false);
				cl.defaultFont = ss.valueFont;cl.defaultColor = ss.valueColor;
				cl.initialize(g,chart);
				
				labelOffsetX = cl.requiredWidth/2-barWidth/2;
				if (labelOffsetX < 0) labelOffsetX = 0;
				
				if (isnegative == false) {
				  offset = y0-4-cl.requiredHeight;
				  if (labelsPos.GetLength(0) > added)
					  if (cumulative) {
						  // In a stack, a label that would overlap the one above it is moved up so
						  // that it sits on top of that label.
						  if (serieX > 0 ) if (offset-cl.requiredHeight < labelsPos[added]) if (inSameSubChart((DataSerie)Series.elementAt(serieX-1),s)) offset = labelsPos[added]-cl.requiredHeight;
						  if (txt.Trim().Length > 0)
							  labelsPos[added] = offset;
					  }
				  cl.paint(g,x0+offx-labelOffsetX,offset,-1,-1);
				}

				else cl.paint(g,x0+offx-labelOffsetX,y0+4,-1,-1);
              }
			 else {
				if (!summedLabels) x = ss.getElementY(added).getDouble();
				txt = ss.doubleToString(x);
				if (eventChart) {txt = ss.doubleToString(x-yy);if ((x-yy) == (int)(x-yy)) txt = ""+(int)(x-yy);}
				else if (x == (int)x) txt = ""+(int)(x);
				if (cumulative && ss.getElementY(added).getDouble() == 0) txt = "";
	    
				string rawText = txt;
				if (ss.labelTemplate.Length > 0) txt = ss.labelTemplate;
                  
				if (ss.dataLabels != null) if (ss.dataLabels.GetLength(0) > added) txt = ss.dataLabels[added];
				ChartLabel cl = new ChartLabel(txt,rawText,false,false);
				cl.defaultFont = ss.valueFont;cl.defaultColor = ss.valueColor;
				cl.initialize(g,chart);
				labelOffsetX = (Math.Abs(barWidth)-cl.requiredHeight)/2;
				if (labelOffsetX < 0) labelOffsetX = 0;
                  
				if (eventChart) cl.paint(g,offset-4-cl.requiredWidth,x0-offx-cl.requiredHeight,-1,-1);
				else if (isnegative == false) cl.paint(g,offset+4,x0+offx-barWidth,-1,-1); else cl.paint(g,offset-4-cl.requiredWidth ,x0+offx-barWidth,-1,-1);
			}
			}
		}
	}

    /// <summary>
    /// For horizontal bars the min and max of the two scales are swapped while the base class adds
    /// the series, then swapped back.
    /// </summary>
    public override void addSerie(DataSerie s) {
		Scale yScale = getActiveYScale(s);
		Scale xScale = getActiveXScale(s);
		if (Chart.d() != 1) if (s.getSize() > Chart.dnum) return;

		if (verticalBars == false) {
			double swap = xScale.max;
			xScale.max = yScale.max;
			yScale.max = swap;
			swap = xScale.min;
			xScale.min = yScale.min;
			yScale.min = swap;
		}
		base.addSerie(s);
		if (verticalBars == false) {
			double swap = xScale.max;
			xScale.max = yScale.max;
			yScale.max = swap;
			swap = xScale.min;
			xScale.min = yScale.min;
			yScale.min = swap;
		}
  }
  }
}
