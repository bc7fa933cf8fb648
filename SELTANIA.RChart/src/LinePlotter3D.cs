/*
 * Draws a line data series as a 3D ribbon. Each segment between consecutive points becomes a
 * filled quadrilateral, pushed back by a per-series depth, and the series are stacked diagonally
 * behind one another by serieSec. plotSerie makes three passes over the same points, so later
 * passes sit on top of earlier ones. Pass 0 fills the ribbon faces and back edges. Pass 1 draws
 * the optional area fill, the point markers and the front edges, and pass 2 draws the value
 * labels. When fixedLimits is set, clipLines cuts the points in value space before they are
 * converted to screen coordinates.
 */
namespace SELTANIA.RChart
{
	using System;
	using System.Drawing;
	
	
	public class LinePlotter3D : Plotter
	{
		/// <summary>
		/// When true, the line and area are cut at the Y scale's min and max, and null points are
		/// no longer skipped when the ribbon is drawn.
		/// </summary>
		public bool fixedLimits = false;
		public LineStyle border = null;
		/// <summary>
		/// Pixels taken off each series' ribbon depth, which leaves a visible gap between
		/// neighbouring ribbons; it is ignored unless it is smaller than the per-series depth.
		/// </summary>
		public int interLineSpace = 0;
		
		/// <summary>
		/// Returns the 2xN polyline (row 0 X, row 1 Y) cut to the band MinY..MaxY. Points inside
		/// the band are kept, and wherever a segment crosses a bound the interpolated crossing
		/// point is inserted, so between an exit and the next entry the line runs along the bound.
		/// </summary>
		protected double[,] clipLines(double[,] Points, double MaxY, double MinY){
			
			// State of the previous (v0) and current (v1) point: 0 inside the band, 1 below MinY,
			// 2 above MaxY.
			int v1=0, v0=0;
			// Each input point adds at most two output points, so 2N columns are always enough;
			// the result is trimmed to ii columns at the end.
			double[,] newPoints = new double[2, Points.GetLength(1)*2];
			int ii = 0;
			
			// This check must come before Points[1,0] is read, since that read would throw on an
			// array with zero columns.
			if(Points.GetLength(1)==0)
				return Points;
			if (Points[1,0]<MinY)
				v0=(1);
			if (Points[1,0]>MaxY)
				v0=(2);
			// The first point is kept only if it lies inside the band.
			if(v0==0){
				newPoints[0,0]=Points[0,0];
				newPoints[1,0]=Points[1,0];
				ii++;
			}
			for(int i = 1; i<Points.GetLength(1); i++){
				v1=0;
				if (Points[1,i]<MinY)
					v1=(1);
				if (Points[1,i]>MaxY)
					v1=(2);
					
				if(v1==0 && v0==0){
					newPoints[0,ii]=Points[0,i];
					newPoints[1,ii]=Points[1,i];
					ii++;
				}
				
				// Exactly one end is inside, so the crossing is on MaxY if the outside end is
				// above, else on MinY. Because the two states differ, the two Y values differ and
				// the slope below never divides by zero.
				if((v1 != v0) && ((v1==0) || (v0==0))){
					double level;
					if ((v1==2) || (v0==2))
						level = MaxY;
					else level = MinY;
					// m is dX/dY, so x is the X where the segment reaches level. Example: from
					// (0,5) to (2,15) with MaxY 10, m is 0.2 and x is 1, which emits (1,10).
					double m = (Points[0,i]-Points[0,i-1])/(Points[1,i]-Points[1, i-1]);
					double x =Points[0,i-1]+m*(level-Points[1,i-1]);
					double pointX=Points[0,i];
					
					// An inside point left of the crossing (X falling along the line) is emitted
					// before the crossing and otherwise after it, so the pair comes out in order
					// of X.
					if (v1==0) {
						if (pointX<x) {
							newPoints[0,ii]=pointX;
							newPoints[1,ii]=Points[1,i];
							ii++;
						}
					}
					newPoints[0,ii]=x;
					newPoints[1,ii]=level;
					ii++;
					if (v1==0) {
						if (pointX>=x) {
							newPoints[0,ii]=pointX;
							newPoints[1,ii]=Points[1,i];
							ii++;
						}
					}
					
				}
				
				// Both ends are outside on opposite sides, so the segment passes through the whole
				// band and both crossings are emitted: MinY first when rising (v1==2), MaxY first
				// when falling. Ends outside on the same side emit nothing.
				if((v1 != v0) && (v1!=0) && (v0!=0)){
					double m = (Points[0,i]-Points[0,i-1])/(Points[1,i]-Points[1, i-1]);
					double x1 =Points[0,i-1]+m*(MaxY-Points[1,i-1]);
					double x2 =Points[0,i-1]+m*(MinY-Points[1,i-1]);
					if(v1==2){
						newPoints[0,ii]=x2;
						newPoints[1,ii]=MinY;
						ii++;
						newPoints[0,ii]=x1;
						newPoints[1,ii]=MaxY;
						ii++;
					}
					else {
						newPoints[0,ii]=x1;
						newPoints[1,ii]=MaxY;
						ii++;
						newPoints[0,ii]=x2;
						newPoints[1,ii]=MinY;
						ii++;
					}
					
				}
				v0=v1;
			}
			
			double[,] trimmed=new double[2,ii];
			for(int i = 0; i<ii; i++){
				trimmed[0,i]=newPoints[0,i];
				trimmed[1,i]=newPoints[1,i];
			}
			return trimmed;
			
		}
		
		/// <summary>
		/// Draws one series, with serieSec its index. Series that are not line series are ignored,
		/// and the hot areas are rebuilt from scratch on every call.
		/// </summary>
		protected override void plotSerie(Graphics g, DataSerie s, int serieSec){
			LineDataSerie serie;
			int size;
			
            int seriesN = this.Series.size();
				
			
			s.hotAreas.removeAllElements();
			
			if (s is LineDataSerie) serie = (LineDataSerie)s;
			else return;
			
			size = serie.getSize();
			
			int sx = 0;
			int sy = 0;
			int csx = -1;
			int csy = -1;
            FillStyle topStyle, sideStyle, bottomStyle,lStyle;
            bool noValue = false;
            LineStyle b = this.border;
            // this.depth is split evenly among the series, and startPoint shifts earlier series
            // right and up so they sit behind later ones. Example: depth 30 with three series
            // gives ribbons 10 deep; series 0 is offset by 20 and series 2 by 0.
            int depth = this.depth / seriesN;
            int startPoint = ((seriesN - (serieSec + 1))) * depth;
            // The gap is taken after startPoint is computed, so the spacing between ribbons keeps
            // the full share while each ribbon gets thinner.
            if(interLineSpace<depth)
                depth-=interLineSpace;
            // All shades come from the series color: faces use it as is, steep rising faces and
            // the area fill darken it once, and the area's end face darkens it twice. The default
            // border is a 1-pixel brighter line.
            bottomStyle = new FillStyle(serie.style.color);
            sideStyle=new FillStyle(Util.Darken(bottomStyle.color));
            if(b==null)
                b = new LineStyle(1,Util.Brighter(bottomStyle.color),LineStyle.LINE_NORMAL);
            topStyle=new FillStyle(Util.Darken(Util.Darken(bottomStyle.color)));
			
			Scale yscale = getActiveYScale(s);
			Scale xscale = getActiveXScale(s);
			
			double[,] valuePoints = new double[2,size];
			bool[] nullPoint = new bool[size];
			
			for(int pass=0; pass<3; pass++){
				// Clipping replaces valuePoints with an array of another length, so every pass
				// fills a new one.
				valuePoints = new double[2,size];
				
				// Area fill, drawn in pass 1 only. The polygon runs from the baseline (yscale.min)
				// at the first X, through every point, and back down to the baseline at the last
				// X; null Y values count as 0.
				if (serie.fillStyle != null && size>1 && pass==1){	
					double[,] areaPoints = new double[2, size + 2];
					double x=0;
					for(int i=0; i<size; i++){
						x = serie.getElementX(i).getDouble();
						double y;
						if (serie.getElementY(i)==null) y=0;
						else y=serie.getElementY(i).getDouble();
						
						if(i==0){
							areaPoints[0,0]=x;
							areaPoints[1,0]=yscale.min;
						}
	
						areaPoints[0,i+1]=x;
						areaPoints[1,i+1]=y;
					}
					areaPoints[0,size + 1]= x;
					areaPoints[1,size + 1]=yscale.min;
					
					if(this.fixedLimits )
						areaPoints= clipLines(areaPoints,yscale.max,yscale.min);
						
					int[,] points=new int[2,areaPoints.GetLength(1)];
					for(int i=0; i<areaPoints.GetLength(1); i++){
						// The area is shifted by startPoint but not by depth, so it lies on the
						// ribbon's front plane.
						points[0,i]=xscale.getScreenCoord(areaPoints[0,i])+startPoint;
						points[1,i]=yscale.getScreenCoord(areaPoints[1,i])-startPoint;
					}
					
                    sideStyle.drawPolygon(g, points);
                  
                    // End face of the area: the last two polygon points (when unclipped, the last
                    // data point and its baseline point) pushed back by depth.
                    int[] xS=new int[4];
                    int[] yS=new int[4];
                    xS[0]=points[0,points.GetLength(1)-1];
                    yS[0]=points[1,points.GetLength(1)-1];
                    xS[1]=points[0,points.GetLength(1)-1]+depth;
                    yS[1]=points[1,points.GetLength(1)-1] -depth;
                    xS[2]=points[0,points.GetLength(1)-2]+depth;
                    yS[2]=points[1,points.GetLength(1)-2]-depth;
                    xS[3]=points[0,points.GetLength(1)-2];
                    yS[3]=points[1,points.GetLength(1)-2];
                    
                    topStyle.drawPolygon(g,xS,yS,4);
				}
				
				for(int i=0; i<size; i++){
					double x;
					noValue=false;
					double y=0;
					
					x = serie.getElementX(i).getDouble();
					if (serie.getElementY(i)==null) noValue=true;
					else y=serie.getElementY(i).getDouble();

					// With an area fill, null points are drawn as 0 instead of breaking the line,
					// which matches the area polygon.
					if(serie.fillStyle!=null)    
						noValue=false;
					nullPoint[i]=noValue;
						
					sx = xscale.getScreenCoord(x);
					sy = yscale.getScreenCoord(y);
				
					
					// Data values are stored here so clipLines can work in value space before conversion.
					if(serie.style != null && (pass==0 || pass==1)){
						valuePoints[0,i] = x;
						valuePoints[1,i] = y;
					}
				
					// Markers are drawn once, in pass 1, and only for values inside the Y scale.
					// Each marker adds a hot area matching its 6x6 square or its icon bounds, so
					// hot areas are added only in this pass.
					if (serie.drawPoint && pass==1 && !noValue)
						if (y<=yscale.max && y>=yscale.min) {
							if(serie.icon==null){
								
								g.FillRectangle(new System.Drawing.SolidBrush(serie.pointColor), new System.Drawing.Rectangle(sx-3, sy-3, 6, 6));
								Polygon ll1=new Polygon();
								ll1.addPoint(sx-3, sy-3);
								ll1.addPoint(sx-3, sy+3);
								ll1.addPoint(sx+3, sy+3);
								ll1.addPoint(sx+3, sy-3);
								serie.hotAreas.addElement(ll1);
							}
							else{
								
								int sxx = sx-serie.icon.Width/2;
								int syy = sy-serie.icon.Height/2;
								g.DrawImage(serie.icon,sxx,syy);
								Polygon ll1=new Polygon();
								ll1.addPoint(sxx, syy);
								ll1.addPoint(sxx, syy+ serie.icon.Height);
								ll1.addPoint(sxx+ serie.icon.Width, syy+ serie.icon.Height);
								ll1.addPoint(sxx+ serie.icon.Width, syy);
								serie.hotAreas.addElement(ll1);
							}
						}
				
					// Labels are drawn in pass 2, over the ribbon. dataLabels[i] wins over
					// labelTemplate, which wins over the formatted value; the formatted value is
					// still passed as ChartLabel's second argument. Labels are placed
					// startPoint+depth+4 pixels up and right of the point, clear of the ribbon.
					if (serie.valueFont != null && pass==2 && !noValue)
						if (y<=yscale.max && y>=yscale.min) {
							string  label = serie.doubleToString(y);
							
							string ss=label;
							if(s.labelTemplate.Length>0)
								label=s.labelTemplate;
							
							if(serie.dataLabels!=null)
								if(serie.dataLabels.GetLength(0) > i)
									label=serie.dataLabels[i];
							ChartLabel l1=new	ChartLabel(label, ss,false,false);
							l1.defaultFont=serie.valueFont;
							l1.defaultColor=serie.valueColor;
							l1.initialize(g, chart);
							l1.paint(g, sx+4+startPoint+depth, sy-4-startPoint-depth- l1.requiredHeight, -1, -1);
						}
				
					csx=sx;
					csy=sy;
				}
				// The ribbon is drawn from the collected values after the point loop, in passes 0
				// and 1 only.
				if((pass==0 || pass==1) && serie.style != null){
                    if(this.fixedLimits )
                        valuePoints= clipLines(valuePoints,yscale.max,yscale.min);
                    int[,] points=new int[2,valuePoints.GetLength(1)];

                    for(int i=0; i<valuePoints.GetLength(1); i++){
                        noValue=false;
                        // nullPoint is indexed by original point, so it is consulted only when no
                        // clipping happens and the indices still match; with fixedLimits no point
                        // is skipped.
                        if(!this.fixedLimits )
                            if(nullPoint[i])
                                noValue=true;

                            if(!noValue){
                                points[0,i]=xscale.getScreenCoord(valuePoints[0,i]);
                                points[1,i]=yscale.getScreenCoord(valuePoints[1,i]);
                            }

                    }
                    for(int i=1; i<valuePoints.GetLength(1); i++){
                        noValue=false;
                        if(!this.fixedLimits )
                            if(nullPoint[i] || nullPoint[i-1])
                                noValue=true;

                            if(!noValue){
                                bool draw=true;
                                // Two consecutive points on the same bound come from clipLines
                                // bridging a stretch outside the band, so that segment is not
                                // drawn.
                                if(this.fixedLimits && valuePoints[1,i-1]==yscale.max && valuePoints[1,i]==yscale.max)
                                    draw=false;
                                if(this.fixedLimits && valuePoints[1,i-1]==yscale.min && valuePoints[1,i]==yscale.min)
                                    draw=false;
                                if(draw){
                                    // Corners in drawing order: 0 and 1 form the front edge at
                                    // startPoint, and 2 and 3 form the back edge, shifted by
                                    // depth.
                                    int[] xS=new int[4];
                                    int[] yS=new int[4];
                                    xS[0]=points[0,i-1]+startPoint;
                                    yS[0]=points[1,i-1]-startPoint;
                                    xS[1]=points[0,i]+startPoint;
                                    yS[1]=points[1,i]-startPoint;
                                    xS[3]=points[0,i-1]+startPoint+depth;
                                    yS[3]=points[1,i-1]-startPoint-depth;
                                    xS[2]=points[0,i]+startPoint+depth;
                                    yS[2]=points[1,i]-startPoint-depth;
                                    lStyle = bottomStyle;
                                    bool steep = false;
                                    // d is the segment's screen slope. A segment that rises left
                                    // to right (screen Y not increasing) steeper than 45 degrees
                                    // gets the darker side shade and loses its left edge line.
                                    double d=Math.Abs((yS[0]-yS[1])/(double)(xS[1]-xS[0]));
                                    if(yS[0]>=yS[1])
                                        if(d>1){
                                            lStyle = sideStyle;
                                            steep=true;
                                        }
                                    // Pass 0 fills the faces and draws the back edges; pass 1 then
                                    // draws the front edges over every face of this series, so no
                                    // face covers them.
                                    if(pass == 0)
                                        lStyle.drawPolygon(g,xS,yS,4);

                                    if(pass==0)
                                        b.draw(g, xS[2],yS[2],xS[3],yS[3]);
                                    if(pass == 1){
                                        b.draw(g, xS[0],yS[0],xS[1],yS[1]);
                                        if(!steep)
                                            b.draw(g, xS[3],yS[3],xS[0],yS[0]);
                                    }

                                }

                            }

                    }
                }
			}
			
		}
		
	}
	
	

}
