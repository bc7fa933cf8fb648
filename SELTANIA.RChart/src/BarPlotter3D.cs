/*
 * Draws bar series as 3D blocks, each a front face plus a side face and a top face shifted by a
 * depth. Only the first series of a sub-chart in Series order does any drawing, and it draws every
 * series of that sub-chart. Drawing makes two passes over the point index: pass 0 rebuilds hot
 * areas and paints faces and borders, and pass 1 places value labels over everything. barWidth and
 * interBarSpace are fields that each plot rewrites. For horizontal bars, addSerie swaps the X and
 * Y limits around the base call.
 */
using System;
using System.Drawing;

namespace SELTANIA.RChart
{
	public class BarPlotter3D : Plotter {
		public bool verticalBars = true;
		public int barWidth = 0;			//width of block in pixels
		/// <summary>
		/// Stays -1 until the first plot copies barWidth into it, and barWidth is then reset from
		/// it on every bar. An initial barWidth of 0 therefore keeps the width automatic even
		/// though barWidth is overwritten.
		/// </summary>
		private int originalBarWidth = -1;	//width of block in pixels
		public int interBarSpace = 0;		//space between blocks of same serie
		public double InterGroupSpace=0.1;	//space between series
		public bool cumulative = false;	//if true, values of different series are added
		public double barsBase = 0;		//origin of the bars (0=default)
		public bool fullDepth = false;	//if true, the whole depth is used. If false, barWidth/2 is the Depth
		public bool summedLabels = true;	//if cumulative is set to true, this false will print the value of the single bar and not the complete sum
		public bool barAtAxis = false;		//for cumulative: if true the bars are drawn above their number otherwise in the middle between this number and the next one.

		/// <summary>
		/// Reduces four points to their bounding box and writes its corners as (minX,maxY),
		/// (maxX,maxY), (maxX,minY), (minX,minY). With screen y growing downward, these are
		/// bottom-left, bottom-right, top-right and top-left.
		/// </summary>
		void sortCorners(int[] Xs, int[] Ys, int[] Xn, int[] Yn) {
			//traverse the actual coordinates
			int maxX = Xs[0];
			int minX = Xs[0];
			int maxY = Ys[0];
			int minY = Ys[0];
			for(int i = 1; i < 4; i++) {
				//gather round all points on the bar
				if(Xs[i] < minX) {
					minX = Xs[i];
				}
				if(Ys[i] < minY) {
					minY = Ys[i];
				}
				if(Xs[i] > maxX) {
					maxX = Xs[i];
				}
				if(Ys[i] > maxY) {
					maxY = Ys[i];
				}
			}
			Xn[0] = minX;
			Yn[0] = maxY;
			Xn[1] = maxX;
			Yn[1] = maxY;
			Xn[2] = maxX;
			Yn[2] = minY;
			Xn[3] = minX;
			Yn[3] = minY;
		}

		protected override void plotSerie(Graphics g, DataSerie s, int serieSec) {
			BarDataSerie ss;
			LineStyle border, border2;
			LineStyle ls = new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
			LineStyle ls2 = new LineStyle(1,Color.White,LineStyle.LINE_NORMAL);
			LineStyle defaultBorder = new LineStyle(1,Color.DarkGray,LineStyle.LINE_NORMAL);
			int numSeries = 0;
			FillStyle thisStyle = null;
			FillStyle sideStyle = null;
			FillStyle topStyle = null;
			FillStyle thisStyleNeg = null;
			FillStyle topStyleNeg = null;
			double tmpBase = barsBase;
			int barAdjust = 0;
			Scale tmpXScale = XScale;
			if(s.secondaryXAxis != null)
				tmpXScale = s.secondaryXAxis.scale;
			barAdjust = 0;	//middle

			DataSerie s2;
			// Counts the series in s's sub-chart and overwrites serieSec with s's position among
			// them; numSeries is how many bars share one x slot.
			for(int i = 0; i<Series.size(); i++) {
				s2 = (DataSerie) Series.elementAt(i);
				if(inSameSubChart(s2,s)) {
						if(s2 == s)
							serieSec = numSeries;
						numSeries++;
				}
			}

			bool firstSerie = false;
			if(serieSec != 0)	//all series of the sub chart are drawn when the first one is plotted
				return;
			if( s is BarDataSerie )
				ss = (BarDataSerie) s;
			else
				return;

			// The first series' point count bounds the index loop, and any series with fewer
			// points is skipped at the indices it lacks.
			int nPoints = ss.getSize();
		  
			   for(int pass = 0; pass<2; pass++) {
				for(int i = 0; i != nPoints; i++) {   
					double sumPos = 0.0;
					double sumNeg = 0.0;
					serieSec = -1;

					for(int serieIndex = 0; serieIndex<Series.size(); serieIndex++) {
						ss = (BarDataSerie) Series.elementAt(serieIndex);
						if(inSameSubChart(ss,s)) {
							serieSec++;
							if(pass==0 && i==0)		//The first pass is where the areas are recalculated
								ss.hotAreas.removeAllElements();
							if(ss.getSize() <= i)
								continue;
							else {
								//now all series share the same x, this has been checked
								if(serieSec==0)
									firstSerie = true;
								// Stacking puts every series in one slot at offset 0 with no
								// inter-bar space; interBarSpace is a field, so it stays 0 for
								// later plots.
								if( cumulative ) {
									numSeries = 1;
									serieSec = 0;
									interBarSpace = 0;
									tmpBase = barsBase;
								}
									Scale tmpSerieXScale = null;
									Scale tmpSerieYScale = null;
									if(verticalBars) {
										tmpSerieXScale = getActiveXScale(ss);
										tmpSerieYScale = getActiveYScale(ss);
									} else {
										tmpSerieXScale = getActiveYScale(ss);
										tmpSerieYScale = getActiveXScale(ss);
									}
								// Pixel width of one x unit on the category scale, made positive
								// because screen coordinates may fall as values rise. E.g. min at
								// pixel 40 and min+1 at 100 give 60.
								barAdjust = tmpSerieXScale.getScreenCoord(tmpSerieXScale.min+1) - tmpSerieXScale.getScreenCoord(tmpSerieXScale.min);
								if(barAdjust < 0)
									barAdjust *= -1;
								//if the number was initialized in the setting, use it
								if(originalBarWidth == -1) {
									originalBarWidth = barWidth;
								}
								barWidth = originalBarWidth;
								// InterGroupSpace below 1 is a fraction of the slot and from 1 up
								// a pixel count, and the rest is split among the series. E.g. slot
								// 60, 0.1, two series, no inter-bar space: 54/2 = 27.
								if(barWidth == 0) {
									int tmpBarAdjust;
									if(InterGroupSpace < 1)
										tmpBarAdjust = (int)(barAdjust * (1-InterGroupSpace));
									else
										tmpBarAdjust = (int)(barAdjust - InterGroupSpace);
									barWidth = tmpBarAdjust/numSeries - interBarSpace;

								}
								int barTotal;
									barTotal = (barWidth+interBarSpace)*numSeries;
								// Centres the group in the slot, e.g. (60-54)/2 = 3, and is
								// clamped to 0 when the group is wider than the slot.
								int barBegin = (barAdjust - barTotal)/2;
								// Uses the plotter depth with fullDepth, else half the bar width
								// (27 gives 13), and never more than a positive depth.
								int tmpDepth = 0;
								if(fullDepth)
									tmpDepth = depth;
								if(tmpDepth == 0)
									tmpDepth = barWidth/2;
								if(tmpDepth > depth && depth > 0)
									tmpDepth = depth;
								if(barBegin < 0)
									barBegin = 0;

								// Index times bar pitch plus barBegin, minus half a slot: series
								// 1, pitch 27, begin 3, slot 60 gives 27+3-30 = 0. Horizontal bars
								// negate it, since they extend toward smaller y.
								int thisBarOffset = 0;
									thisBarOffset =( barWidth+interBarSpace)*serieSec;
								thisBarOffset = thisBarOffset + barBegin - barAdjust/2;
								if(!verticalBars) {
									thisBarOffset *= -1;
								}
								int valueOnAxis = 0;
								int valueOffAxis = 0;
								Scale tmpYScale = getActiveYScale(ss);
								int[] XsR = new int[4];
								int[] YsR = new int[4];
								int[] XsSorted = new int[4];
								int[] YsSorted = new int[4];
								int[] XsB = new int[4];
								int[] YsB = new int[4];
								int[] XsRB = new int[4];
								int[] YsRB = new int[4];
								// barStyles[i] overrides the series fill when present. Sides are
								// the fill darkened twice and tops brightened twice, and
								// negativeStyle, when set, supplies once-darkened and
								// once-brightened variants.
								thisStyle = ss.style;
								if(ss.barStyles != null)
									if(ss.barStyles.GetLength(0) > i)
										thisStyle = ss.barStyles[i];
								sideStyle = new FillStyle(Util.Darken(Util.Darken(thisStyle.color)));
								if(ss.negativeStyle == null)
									thisStyleNeg = sideStyle;
								else
									thisStyleNeg = new FillStyle(Util.Darken(ss.negativeStyle.color));
								topStyle = new FillStyle(Util.Brighter(Util.Brighter(thisStyle.color)));
								if(ss.negativeStyle == null)
									topStyleNeg = topStyle;
								else
									topStyleNeg = new FillStyle(Util.Brighter(ss.negativeStyle.color));

								double dataX = ss.getElementX(i).getDouble();
								double dataY = ss.getElementY(i).getDouble();
								double originalDataY = dataY;
								// Positive values stack on the running positive sum and negative
								// ones on the negative sum, and tmpBase is where the bar starts.
								// E.g. 3, -2, 4 across three series span 0–3, 0–-2 and 3–7.
								if(cumulative) {
									if(originalDataY >= 0) {
										dataY += sumPos;
										tmpBase = sumPos;
										sumPos += originalDataY;
									}
									if(originalDataY < 0) {
										dataY += sumNeg;
										tmpBase = sumNeg;
										sumNeg += originalDataY;
									}
								}
								if (!verticalBars) {
									double tempDbl = dataX;
									dataX = dataY;
									dataY = tempDbl;
								}
								int x = XScale.getScreenCoord(dataX);
								int y = tmpYScale.getScreenCoord(dataY);
								// The group is centred on the screen point of x+1, or of x itself
								// with barAtAxis.
								valueOffAxis = tmpSerieXScale.getScreenCoord(ss.getElementX(i).getDouble()+1);
								if(barAtAxis)
									valueOffAxis = tmpSerieXScale.getScreenCoord(ss.getElementX(i).getDouble());
								FillStyle barSideStyle = sideStyle;
								FillStyle barTopStyle = topStyle;
								bool barIsDrawnBelow = false;
								// R is the front face from base to value. B is the side face,
								// extended right and up by tmpDepth from the front's right edge.
								// RB is the top face joining the front's top edge to the side's
								// back edge.
								if (verticalBars) {
									valueOnAxis = y;		//top of the block
									XsR[0] = valueOffAxis + thisBarOffset;
									YsR[0] = tmpYScale.getScreenCoord(tmpBase);
									XsR[1] = valueOffAxis + thisBarOffset + barWidth;
									YsR[1] = tmpYScale.getScreenCoord(tmpBase);
									XsR[2] = valueOffAxis + thisBarOffset + barWidth;
									YsR[2] = valueOnAxis;
									XsR[3] = valueOffAxis + thisBarOffset;
									YsR[3] = valueOnAxis;

									XsB[1] = XsR[1];
									YsB[1] = YsR[1];
									XsB[2] = XsR[2];
									YsB[2] = YsR[2];
									XsB[0] = XsR[1]+tmpDepth;
									YsB[0] = YsB[1]-tmpDepth;
									XsB[3] = XsB[0];
									YsB[3] = YsR[2]-tmpDepth;

									XsRB[2] = XsR[2];
									YsRB[2] = YsR[2];
									XsRB[3] = XsR[3];
									YsRB[3] = YsR[3];
									XsRB[1] = XsB[3];
									YsRB[1] = YsB[3];
									XsRB[0] = XsRB[3]+tmpDepth;
									YsRB[0] = YsB[3];
									// A negative value lies below the base on screen, so the top
									// face is rebuilt on the base edge R0–R1.
									if(originalDataY<0) {	//negative bars
										barIsDrawnBelow = true;
										if(ss.negativeStyle != null) {	//negative style defined?
											thisStyle = ss.negativeStyle;
											barSideStyle = thisStyleNeg;
											barTopStyle = topStyleNeg;
										}
										XsRB[2] = XsR[1];
										YsRB[2] = YsR[1];
										XsRB[3] = XsR[0];
										YsRB[3] = YsR[0];

										XsRB[1] = XsB[0];
										YsRB[1] = YsB[0];
										XsRB[0] = XsRB[3]+tmpDepth;
										YsRB[0] = YsB[0];
									}

								} else {	//horizontal bars
									// The front face runs from the base column to the value
									// column, between the slot point and barWidth pixels above it.
									// The side face is at the value end and the top face along the
									// upper edge.
									valueOnAxis = x;		//last point of the bar

									YsR[0] = valueOffAxis + thisBarOffset;
									XsR[0] = XScale.getScreenCoord(tmpBase);
									YsR[3] = valueOffAxis + thisBarOffset - barWidth;
									XsR[3] = XScale.getScreenCoord(tmpBase);
									YsR[2] = valueOffAxis + thisBarOffset - barWidth;
									XsR[2] = valueOnAxis;
									YsR[1] = valueOffAxis + thisBarOffset;
									XsR[1] = valueOnAxis;

									XsB[1] = XsR[1];
									YsB[1] = YsR[1];
									XsB[2] = XsR[2];
									YsB[2] = YsR[2];
									XsB[0] = XsR[1]+tmpDepth;
									YsB[0] = YsB[1]-tmpDepth;
									XsB[3] = XsB[0];
									YsB[3] = YsR[2]-tmpDepth;

									XsRB[2] = XsR[2];
									YsRB[2] = YsR[2];
									XsRB[3] = XsR[3];
									YsRB[3] = YsR[3];
									XsRB[1] = XsB[3];
									YsRB[1] = YsB[3];
									XsRB[0] = XsRB[3]+tmpDepth;
									YsRB[0] = YsB[3];

									// A negative horizontal bar moves the side face to the base
									// end.
									if(dataX<0) {	//negative bars
										if(ss.negativeStyle != null) {	//negative style defined?
											thisStyle = ss.negativeStyle;
											barSideStyle = thisStyleNeg;
											barTopStyle = topStyleNeg;
										}
										XsB[1] = XsR[0];
										YsB[1] = YsR[0];
										XsB[2] = XsR[3];
										YsB[2] = YsR[3];
										XsB[0] = XsR[0]+tmpDepth;
										YsB[0] = YsB[1]-tmpDepth;
										XsB[3] = XsB[0];
										YsB[3] = YsR[3]-tmpDepth;
										barIsDrawnBelow = true;
									}
								}

								// Only the front face is stored as the hot area, one polygon per
								// drawn bar.
								if(pass == 0) {
									//building the hotAreas for the histogram
									Polygon p = new Polygon();
									p.addPoint(XsR[0],YsR[0]);
									p.addPoint(XsR[1],YsR[1]);
									p.addPoint(XsR[2],YsR[2]);
									p.addPoint(XsR[3],YsR[3]);
									ss.hotAreas.addElement(p);
									thisStyle.drawPolygon(g,XsR,YsR,4);
									if(!cumulative || firstSerie || !verticalBars)
										barTopStyle.drawPolygon(g,XsRB,YsRB,4);
									if(!cumulative || firstSerie || verticalBars)
										barSideStyle.drawPolygon(g,XsB,YsB,4);
									// The border defaults to dark gray and border2 to a brighter
									// copy of the fill. Series settings override these, and the
									// negative variants apply to bars drawn below the base.
									border = defaultBorder;
									border2 =  new LineStyle(1,Util.Brighter(thisStyle.color),LineStyle.LINE_NORMAL);
									if(ss.border != null)
										border = ss.border;
									if(ss.border2 != null)
										border2 = ss.border2;
									if(barIsDrawnBelow && ss.negativeborder2 != null)
										border2 = ss.negativeborder2;
									if(barIsDrawnBelow && ss.negativeborder != null)
										border = ss.negativeborder;
									// Only BORDER_NORMAL outlines all three faces.
									if(border != null) {
										if(ss.borderType == BarDataSerie.BORDER_NORMAL) {
											border.drawPolygon(g,XsR,YsR,4);
											border.drawPolygon(g,XsB,YsB,4);
											border.drawPolygon(g,XsRB,YsRB,4);
										}
									}
									// Sorting fixes the highlight edges whatever the bar's
									// direction. Lowered and raised both draw from top-right to
									// top-left, then down the left side to bottom-left, with each
									// line one pixel short at its outer end.
									sortCorners(XsR, YsR,XsSorted, YsSorted);

									if(ss.borderType == BarDataSerie.BORDER_LOWERED ||
										ss.borderType == BarDataSerie.BORDER_RAISED	) {
										if(border2 != null) {
												border2.draw(g, XsSorted[2]-1, YsSorted[2], XsSorted[3], YsSorted[3]);
												border2.draw(g, XsSorted[3], YsSorted[3], XsSorted[0], YsSorted[0]-1);
										}
									}
								}
								if(ss.valueFont != null && pass == 1){
									//this code goes last to be drawn over the other things.
									string ts;
									int hOffset = 0;
									// Without summing, the label shows the bar's own value before
									// stacking.
									double labelValue = originalDataY;
									// The summed label adds the values at i of this series and of
									// every series before it in Series that has a value at i.
									if(summedLabels && cumulative) {
										labelValue = 0;
										for(int labelSerie = serieIndex; labelSerie >= 0; labelSerie--) {
											if(((BarDataSerie)(Series.elementAt(labelSerie))).getSize() > i)
												labelValue += ((BarDataSerie)(Series.elementAt(labelSerie))).getElementY(i).getDouble();
										}
									}
									// labelTemplate replaces the formatted value when non-empty,
									// and dataLabels[i] replaces both when present. The formatted
									// value is still passed as ChartLabel's second argument.
									if(verticalBars) { 
										ts = ss.doubleToString(labelValue);
										string valueText = ts;
										if(ss.labelTemplate.Length>0)
											ts = ss.labelTemplate;
										if(ss.dataLabels != null)
											if(ss.dataLabels.GetLength(0)>i)
												ts = ss.dataLabels[i];
										ChartLabel l = new ChartLabel(ts,valueText,false,false);
										l.defaultFont = ss.valueFont;
										l.defaultColor = ss.valueColor;
										l.initialize(g, chart);
										// Centres the label on the front face and clamps it to the
										// bar's left edge when wider. Above a bar it moves half
										// the depth right and up to sit over the top face, 4
										// pixels clear; under a negative bar it hangs 4 pixels
										// below the value end.
										hOffset = (barWidth - l.requiredWidth)/2;
										if(hOffset < 0)
											hOffset = 0;

										if(!barIsDrawnBelow)
											l.paint(g,valueOffAxis+thisBarOffset+hOffset+tmpDepth/2, valueOnAxis-tmpDepth/2-4-l.requiredHeight	, -1,-1);
										else
											l.paint(g,valueOffAxis+thisBarOffset+hOffset, valueOnAxis+4	, -1,-1);
									} else {
										ts = ss.doubleToString(labelValue);
										hOffset = (int)(Math.Abs(barWidth) + (g.MeasureString(ts,ss.valueFont).Height))/2;

										string valueText = ts;
										if(ss.labelTemplate.Length>0)
											ts = ss.labelTemplate;
										if(ss.dataLabels != null)
											if(ss.dataLabels.GetLength(0)>i)
												ts = ss.dataLabels[i];
										ChartLabel l = new ChartLabel(ts,valueText,false,false);
										l.defaultFont = ss.valueFont;
										l.defaultColor = ss.valueColor;
										l.initialize(g, chart);
										hOffset = (Math.Abs(barWidth) - l.requiredHeight)/2;
										if(hOffset < 0)
											hOffset = 0;

										// The label is 4 pixels past the value end, beyond the
										// depth for positive bars and to the left for negative
										// ones, and aligned with the bar's upper edge.
										if(!barIsDrawnBelow)
											l.paint(g,valueOnAxis+4+tmpDepth, valueOffAxis+thisBarOffset-Math.Abs(barWidth), -1,-1);
										else
											l.paint(g,valueOnAxis-4-l.requiredWidth	, valueOffAxis+thisBarOffset-Math.Abs(barWidth),-1,-1);
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// For horizontal bars, XScale holds the value range and the Y scale the categories.
		/// Swapping the limits lets the base call widen them as if the bars were vertical, and
		/// swapping back restores their roles.
		/// </summary>
		public override void addSerie(DataSerie s) {
			Scale tmpYScale = YScale;
			if(s.secondYAxis && Y2Scale != null)
				tmpYScale = Y2Scale;
			else if(s.secondaryYAxis != null)
				tmpYScale = s.secondaryYAxis.scale;
			//limited number of series dependant on companies
			if (Chart.d()!=1 && s.getSize() > Chart.dnum)
				return;

			if(!verticalBars) {
				double tmp = XScale.max;
				XScale.max = tmpYScale.max;
				tmpYScale.max = tmp;
				tmp = XScale.min;
				XScale.min = tmpYScale.min;
				tmpYScale.min = tmp;
			}
			base.addSerie(s);
			if(!verticalBars) {
				double tmp = XScale.max;
				XScale.max = tmpYScale.max;
				tmpYScale.max = tmp;
				tmp = XScale.min;
				XScale.min = tmpYScale.min;
				tmpYScale.min = tmp;
			}
		}
	}
}
