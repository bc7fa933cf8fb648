/*
 * Draws 3D bar charts, vertical or horizontal, either grouped side by side or stacked when
 * cumulative is set. Plotter.plot calls plotSerie once per series, but only the first series of
 * each subchart does any work: it walks every bar index and, for each index, every series in that
 * subchart, building a front, side and top face as 4-point polygons from the scales and layout
 * fields. Pass 0 fills the faces, draws borders and records each front face in the series'
 * hotAreas; pass 1 draws value labels over the finished bars. For horizontal bars, addSerie swaps
 * the X and Y ranges around the base range update.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SELTANIA.RChart 
{
	/// <summary>
	/// Bar plotter of RChart3D
	/// </summary>
	public class BarPlotter3D: Plotter 
	{

		/// <summary>
		/// When false, values are read against XScale and bar positions against the Y scale;
		/// plotSerie and addSerie both swap the roles.
		/// </summary>
		public bool verticalBars = true;

		/// <summary>
		/// Bar thickness in pixels; 0 means it is recomputed for every bar from the group width,
		/// InterGroupSpace and the number of series.
		/// </summary>
		public int barWidth = 0;
		/// <summary>
		/// Stays -1 until the first bar is drawn, then keeps the caller's barWidth so an
		/// auto-computed width is worked out again for each bar instead of sticking.
		/// </summary>
		private int originalBarWidth = -1;

		/// <summary>
		/// Pixels between the bars of one group; plotSerie sets it to 0 whenever cumulative is on,
		/// and that change persists.
		/// </summary>
		public int interBarSpace = 0;

		/// <summary>
		/// Below 1 it is the fraction of a group's width left empty (0.1 leaves 10%); at 1 or more
		/// it is a pixel count.
		/// </summary>
		public double InterGroupSpace = 0.1;

		/// <summary>
		/// if true, bars will be stacked
		/// </summary>
		public bool cumulative = false;

		/// <summary>
		/// Value where unstacked bars start; stacked bars start from the running total of their
		/// sign instead.
		/// </summary>
		public double barsBase = 0;

		/// <summary>
		/// If depth is not zero, then if this property is true bar 3D depth will be equal to bar width
		/// </summary>
		public bool fullDepth = false;

		/// <summary>
		/// With cumulative, labels show the stack's running total at that index rather than the
		/// bar's own value.
		/// </summary>
		public bool summedLabels = true;


		/// <summary>
		/// If true, all bars will start in 0 of the "X axis", otherwise bars are organized per element X of the first given dataserie
		/// </summary>
		public bool barAtAxis = false;

		/// <summary>
		/// Takes four corners in any order and writes their bounding rectangle to Xn/Yn as 0 = (min
		/// x, max y), 1 = (max x, max y), 2 = (max x, min y), 3 = (min x, min y), which with screen
		/// y growing downward are bottom-left, bottom-right, top-right and top-left.
		/// </summary>
		private void sortCorners(int[] Xs, int []Ys, int[]Xn, int []Yn) 
		{
			int xInf = Xs[0];
			int xSup = Xs[0];
			int yInf = Ys[0];
			int ySup = Ys[0];

			for (int i=1; i < 4; i++) 
			{
				if (Xs[i] < xInf) 
					xInf = Xs[i];
				if (Ys[i] < yInf) yInf = Ys[i];
				if (Xs[i] > xSup) xSup = Xs[i];
				if (Ys[i] > ySup) ySup = Ys[i];
			}
			Xn[0] = xInf; Yn[0] = ySup;
			Xn[1] = xSup; Yn[1] = ySup;
			Xn[2] = xSup; Yn[2] = yInf;
			Xn[3] = xInf; Yn[3] = yInf;
		}

		protected override void plotSerie(Graphics g, DataSerie s, int serieSec) 
		{

			BarDataSerie d;
			int n;
			LineStyle l, l2;

			LineStyle blackline = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
			LineStyle whiteline = new LineStyle(1, Color.White, LineStyle.LINE_NORMAL);
			LineStyle lighterline = new LineStyle(1, Color.DarkGray, LineStyle.LINE_NORMAL);

			int totalSeries = 0;
			FillStyle c1, negc1, c2, negc2 = null;
			double px = barsBase;

			int c;

			Scale serieXscale = XScale;
			if (s.secondaryXAxis != null) 
				serieXscale = s.secondaryXAxis.scale;

			// Counts the series sharing s's subchart and records s's rank among them in serieSec.
			for (c=0; c < Series.size(); c++) 
			{
				
				DataSerie tmpSerie = (DataSerie)Series.elementAt(c);
				if (inSameSubChart(tmpSerie, s)) 
				{
					if (tmpSerie == s)
						serieSec = totalSeries;
					totalSeries++;
				}
			}
	        bool isFirstStack = false; // verifies if this serie is the first to stackbars
	        
	        // only the first serie of the subchart plots all bars
	        if (serieSec != 0) return;

			if (s is BarDataSerie) 
				d = (BarDataSerie)s; 
			else return;


			// The first series' length sets how many indexes are walked, so later series with more
			// points are not drawn past it.
			n = d.getSize();

			int start_ = 0;
			int end = n;
			int way = 1;
			// Both passes rebuild the same geometry: pass 0 paints bars, pass 1 paints labels, so
			// no bar covers a label.
			for (byte pass = 0; pass <2; pass++) 
			for (c=start_; c!=end; c+=way) 
			{

				// Stack totals restart at each index and are kept apart for positive and negative
				// values.
				double accumulatedPositive = 0;
				double accumulatedNegative = 0;

				// Search which is the relevant serie for this bar (the first one) 
				// and the number of series that use the same Xscale as  SERIE s
				serieSec = -1;
				for (int j= 0; j < Series.size(); j++) 
				{
	            
					d = (BarDataSerie)Series.elementAt(j);
	            
					if (inSameSubChart(d, s)) 
					{
						serieSec++;

						// Hot areas are cleared once, at the first index of the drawing pass, so
						// repeated paints don't pile up regions.
						if (pass == 0 && c == start_) 
							d.hotAreas.removeAllElements();

	                	// Series without an element at c are skipped but still counted in
	                	// serieSec, so their slot in the group stays empty.
	                	if (d.getSize() > c)
						{
							
	                    	if (serieSec == 0) isFirstStack = true;
							// Stacking puts every series into one slot, giving a single full-width
							// bar per index whose base is moved below.
							if (cumulative) { // something like accumulated for Stacked bars
								totalSeries = 1;
								serieSec = 0;
								interBarSpace = 0;
								px = barsBase;
							}

							int width, interSpaceWidth, offset;

							FillStyle c0;
							FillStyle c1_;
							FillStyle c2_;

							bool negative = false;
							


							Scale axisXpixels = null;
							Scale axisYpixels = null;

							

							if (verticalBars) 
							{
								axisXpixels = getActiveXScale(d);
								axisYpixels = getActiveYScale(d);
							} else
							{
								axisXpixels = getActiveYScale(d);
								axisYpixels = getActiveXScale(d);	
							}

							// Pixels per unit on the position axis, i.e. one group's width; it is
							// made positive so it also holds where screen coordinates fall as
							// values rise.
							width = axisXpixels.getScreenCoord(axisXpixels.min+1) - axisXpixels.getScreenCoord(axisXpixels.min);
							if (width<0) width *=-1;

							if (originalBarWidth == -1) 
								originalBarWidth = barWidth;
							barWidth = originalBarWidth;


							// Example: width 100, InterGroupSpace 0.1, 3 series and interBarSpace
							// 0 give interSpaceWidth 90 and barWidth 30.
							if (barWidth == 0) 
							{
									if (InterGroupSpace < 1) 
										interSpaceWidth = (int)(width*(1-InterGroupSpace));
									else
										interSpaceWidth = (int) (width-InterGroupSpace);
									barWidth = interSpaceWidth/totalSeries-interBarSpace;
								
							}
							// Recomputed from the final barWidth so an explicit width is also
							// centred; with the numbers above it is 90, giving offset (100-90)/2 =
							// 5.
							interSpaceWidth = (barWidth+interBarSpace)*totalSeries;
							offset = (width-interSpaceWidth)/2;
							// Depth of the side and top faces is depth when fullDepth is set,
							// otherwise half the bar width (15 for a 30-pixel bar), and never more
							// than a positive depth.
							int deep = 0;
							if (fullDepth) 
								deep = depth;
							if (deep == 0) 
								deep = barWidth/2;

							if (deep > depth && depth > 0) deep = depth;



							if (offset < 0) 
								offset = 0;
							int barPosition = 0;
							// This is the bar's start relative to the group centre: serieSec 1 in
							// the example gives 30*1 + 5 - 50 = -15. Horizontal bars negate it and
							// then extend by subtracting barWidth.
							barPosition = (barWidth+interBarSpace)*serieSec;
							barPosition = barPosition + offset - width/2;

							if (verticalBars == false)
								barPosition *=-1;

							int pos = 0;
							int	px2 = 0;
							double pos_x,  pos_y;

							int screenX, screenY;

							Scale serieYscale = getActiveYScale (d);

							int [] fx = new int[4];
							int [] fy = new int[4];

  							int [] fx3 = new int[4];
							int [] fy3 = new int[4];
							int [] fx4 = new int[4];
							int [] fy4 = new int[4];

							int [] fxu = new int[4];
							int [] fyu = new int[4];

							c0 = d.style;
							// A per-index style wins over the series style; the side face is that
							// colour darkened twice and the top face brightened twice, while a
							// negativeStyle gets single steps.
							if (d.barStyles != null && d.barStyles.GetLength(0) > c) c0 = d.barStyles[c];
							c1 = new FillStyle(Util.Darken(Util.Darken(c0.color)));

							if (d.negativeStyle == null) negc1 = c1;
							else negc1 = new FillStyle(Util.Darken(d.negativeStyle.color)); 

							c2 = new FillStyle(Util.Brighter(Util.Brighter(c0.color)));
							if (d.negativeStyle == null) negc2 = c2;
							else negc2 = new FillStyle(Util.Brighter(d.negativeStyle.color)); 

							pos_x = d.getElementX(c).getDouble();
							pos_y = d.getElementY(c).getDouble();
							double valor = pos_y;
							// Each stacked bar spans from the running total of its sign to that
							// total plus its value: values 3, -2 and 4 at one index cover 0..3,
							// 0..-2 and 3..7.
							if (cumulative) 
							{
								if (valor >= 0) 
								{
									pos_y += accumulatedPositive;
									px = accumulatedPositive;
									accumulatedPositive += valor;
								}
								if (valor < 0) 
								{
									pos_y += accumulatedNegative;
									px = accumulatedNegative;
									accumulatedNegative += valor;
								}
							}

							// From here on pos_x holds the value for horizontal bars, so it is
							// mapped through XScale below.
							if (verticalBars == false) 
							{
								double auxp = pos_x;
								pos_x = pos_y;
								pos_y = auxp;
							}


							screenX = XScale.getScreenCoord(pos_x);
							screenY = serieYscale.getScreenCoord(pos_y);


							// Groups are centred on the screen position of x+1, or of x with
							// barAtAxis, because barPosition already subtracts half the group
							// width.
							px2 = axisXpixels.getScreenCoord(d.getElementX(c).getDouble() + 1);
							if (barAtAxis) 
								px2 = axisXpixels.getScreenCoord(d.getElementX(c).getDouble());


							negative = false;
	                
							c1_ = c1;
							c2_ = c2;

							negative = false;

							if (verticalBars) 
							{
								// VERTICAL
								pos = screenY;

								// Front face corners 0 and 1 lie on the base line and 2 and 3 at
								// the value end. The side face (fx3) shares the right edge,
								// shifted deep right and up, and the top face (fx4) joins the
								// value edge to the side face's far edge.
								fx[0] = px2 + barPosition;
								fy[0] = serieYscale.getScreenCoord(px);
								fx[1] = px2 + barPosition + barWidth;
								fy[1] = serieYscale.getScreenCoord(px);
								fx[2] = px2 + barPosition + barWidth;
								fy[2] = pos;
								fx[3] = px2 + barPosition;
								fy[3] = pos;

								fx3[1] = fx[1];
								fy3[1] = fy[1];
								fx3[2] = fx[2];
								fy3[2] = fy[2];

								fx3[0]= fx[1] + deep;
								fy3[0]= fy3[1] - deep;
								fx3[3] = fx3[0];
								fy3[3] = fy[2] - deep;

								fx4[2] = fx[2];
								fy4[2] = fy[2];
								fx4[3] = fx[3];
								fy4[3] = fy[3];

								fx4[1] = fx3[3];
								fy4[1] = fy3[3];
								fx4[0] = fx4[3] + deep;
								fy4[0] = fy3[3];

								// For a downward bar the base line is the upper edge, so the top
								// face is moved there while the side face stays on the right edge.
								if (pos_y < 0) 
								{
									if (d.negativeStyle != null) 
									{
										c0 = d.negativeStyle;
										c1_ = negc1;
										c2_ = negc2;
									}
									negative = true;
									fx4[2] = fx[1];
									fy4[2] = fy[1];
									fx4[3] = fx[0];
									fy4[3] = fy[0];

									fx4[1] = fx3[0];
									fy4[1] = fy3[0];
									fx4[0] = fx4[3] + deep;
									fy4[0] = fy3[0];

								}
							} else 
							{
								// HORIZONTAL
								pos = screenX;

								// Front face corners 0 and 3 lie on the base line and 1 and 2 at
								// the value end, so the side face built below sits at the value
								// end.
								fy[0] = px2+barPosition;
								fx[0] = XScale.getScreenCoord(px);
								fy[3] = px2 + barPosition - barWidth;
								fx[3] = XScale.getScreenCoord(px);
								fy[2] = px2 + barPosition - barWidth;
								fx[2] = pos;
								fy[1] = px2+barPosition;
								fx[1] = pos;

								fx3[1] = fx[1];
								fy3[1] = fy[1];
								fx3[2] = fx[2];
								fy3[2] = fy[2];

								fx3[0]= fx[1] + deep;
								fy3[0]= fy3[1] - deep;
								fx3[3] = fx3[0];
								fy3[3] = fy[2] - deep;

								fx4[2] = fx[2];
								fy4[2] = fy[2];
								fx4[3] = fx[3];
								fy4[3] = fy[3];

								fx4[1] = fx3[3];
								fy4[1] = fy3[3];
								fx4[0] = fx4[3] + deep;
								fy4[0] = fy3[3];

								// For a leftward bar the base end is on the right, so the side
								// face is moved to edge 0-3.
								if (pos_x <0) 
								{
									if (d.negativeStyle != null) 
									{
										c0 = d.negativeStyle;
										c1_ = negc1;
										c2_ = negc2;
									}
									fx3[1] = fx[0];
									fy3[1] = fy[0];
									fx3[2] = fx[3];
									fy3[2] = fy[3];
									fx3[0]= fx[0] + deep;
									fy3[0]= fy3[1] - deep;
									fx3[3] = fx3[0];
									fy3[3] = fy[3] - deep;
									negative = true;
								}
							}


							if (pass == 0) 
							{
								// Only the front face serves as the bar's hit region; regions are
								// appended per series in index order.
								Polygon poli = new Polygon();
								poli.addPoint(fx[0], fy[0]);
								poli.addPoint(fx[1], fy[1]);
								poli.addPoint(fx[2], fy[2]);
								poli.addPoint(fx[3], fy[3]);
								d.hotAreas.addElement(poli);

								c0.drawPolygon(g, fx, fy, 4);

								if (!cumulative || isFirstStack || !verticalBars)
									c2_.drawPolygon(g, fx4, fy4, 4);

								if (!cumulative || isFirstStack || verticalBars)
									c1_.drawPolygon(g, fx3, fy3, 4);
							
								// setup border colors
								l = lighterline;
					            l2 = new LineStyle (1, Util.Brighter(c0.color), LineStyle.LINE_NORMAL);

						        if (d.border != null) l = d.border;
					            if (d.border2 != null) l2 = d.border2;
								
								if (negative && d.negativeborder2 != null) l2 = d.negativeborder2;
								if (negative && d.negativeborder!= null) l = d.negativeborder;

					            if (l != null && d.borderType == BarDataSerie.BORDER_NORMAL) 
								{
					                l.drawPolygon(g, fx, fy, 4);
					                l.drawPolygon(g, fx3, fy3, 4);
					                l.drawPolygon(g, fx4, fy4, 4);
					            }

								// Raised and lowered borders both draw the same two edges with l2,
								// the top and left of the front face's bounding box.
								sortCorners(fx, fy, fxu, fyu);

					            if (d.borderType == BarDataSerie.BORDER_LOWERED || d.borderType == BarDataSerie.BORDER_RAISED) 
									if (l2 != null) 
									{
					                    l2.draw(g, fxu[2]-1, fyu[2], fxu[3], fyu[3]);
					                    l2.draw(g, fxu[3], fyu[3], fxu[0], fyu[0]-1);
					                }
							}

							// Labels need valueFont; without it pass 1 draws nothing.
							if (d.valueFont != null && pass == 1) 
							{
								string label_s;
								int ytmp = 0;
								double valorbarra = valor;
								// A summed label shows the sum of the values of series 0 through j
								// at this index, over those series that have an element at index
								// c.
								if (this.summedLabels && cumulative) 
								{
									valorbarra = 0;
									// For example, stacked values 3 and 4 give the second bar a
									// label of 7.
									for (int rrs=j; rrs >= 0; rrs--) 
									{
										if (((BarDataSerie)Series.elementAt(rrs)).getSize() > c)
											valorbarra += ((BarDataSerie)Series.elementAt(rrs)).getElementY(c).getDouble();
									}
								}


								if (verticalBars) 
								{
									label_s = d.doubleToString(valorbarra);
									// Impress√£o dos valores no grafico
									string rawText = label_s;
									// When labelTemplate is set it replaces the formatted value,
									// and a dataLabels entry for c replaces both; the formatted
									// value still reaches ChartLabel as rawText.
									if (d.labelTemplate.Length > 0) label_s = d.labelTemplate;
									if (d.dataLabels != null && d.dataLabels.GetLength(0) > c) label_s = d.dataLabels[c];
									ChartLabel l1_ = new ChartLabel(label_s, rawText, false, false);
									l1_.defaultFont = d.valueFont;
									l1_.defaultColor = d.valueColor;
									l1_.initialize( g, chart );
									// The label is centred across the bar and clamped to its left
									// edge when wider; positive labels sit 4 pixels above the top
									// face, shifted by deep/2, and negative ones 4 pixels below
									// the bar end.
									ytmp = (barWidth-l1_.requiredWidth)/2;
									if (ytmp<0) ytmp = 0;
									if (!negative) 
										l1_.paint(g, px2 + barPosition + ytmp + deep/2, pos-deep/2 - 4 - l1_.requiredHeight, -1, -1);
									else
										l1_.paint(g, px2 + barPosition + ytmp, pos + 4, -1, -1);
								} else 
								{
									label_s = d.doubleToString(valorbarra);
									ytmp = (int)(Math.Abs(barWidth)+g.MeasureString(label_s, d.valueFont).Height)/2;
									// Impress√£o dos valores no grafico
									string rawText = label_s;
									if (d.labelTemplate.Length > 0) label_s = d.labelTemplate;
									if (d.dataLabels != null && d.dataLabels.GetLength(0) > c) label_s = d.dataLabels[c];
									ChartLabel l1_ = new ChartLabel(label_s, rawText, false, false);
									l1_.defaultFont = d.valueFont;
									l1_.defaultColor = d.valueColor;
									l1_.initialize( g, chart );
									ytmp = (Math.Abs(barWidth)-l1_.requiredHeight)/2;
									if (ytmp<0) ytmp = 0;
									// Positive labels start 4 pixels past the bar end plus the
									// depth, while negative ones end 4 pixels before it; both are
									// placed at the bar's upper edge.
									if (!negative) 
										l1_.paint(g, pos + 4+deep, px2 + barPosition - Math.Abs(barWidth), -1, -1);
									else
										l1_.paint(g, pos - 4 - l1_.requiredWidth, px2 + barPosition - Math.Abs(barWidth), -1, -1);
								}
							}

						}
		            
					}	
				} 
			}
	        
		}


		/// <summary>
		/// Overrides default behaviour to account for horizontal bars
		/// </summary>
		/// <param name="s">the data serie</param>
		public override void addSerie(DataSerie s) 
		{
			Scale s2 = YScale;
			if (s.secondYAxis && Y2Scale != null) s2 = Y2Scale;
			else if (s.secondaryYAxis != null) s2 = s.secondaryYAxis.scale;


			// Outside ChartMode 1, a series longer than Chart.dnum is dropped without being added.
			if (Chart.ChartMode != 1 && s.getSize() > Chart.dnum) 
				return;			
			// base.addSerie widens the X scale with x values and the Y scale with y values;
			// swapping the ranges before and after means that for horizontal bars the values widen
			// XScale and the positions widen the Y scale.
			if (!verticalBars) 
			{
	            // invert axes for second YAxis as well...
	            double aux = XScale.max;
	            XScale.max = s2.max;
	            s2.max = aux;
	            aux = XScale.min;
	            XScale.min = s2.min;
	            s2.min = aux;
			}


			base.addSerie(s);

			if (!verticalBars) 
			{
				// restore second YAxis correct Min and Max values
	            double aux = XScale.max;
	            XScale.max = s2.max;
	            s2.max = aux;
	            aux = XScale.min;
	            XScale.min = s2.min;
	            s2.min = aux;
			}
		}


	}

}
