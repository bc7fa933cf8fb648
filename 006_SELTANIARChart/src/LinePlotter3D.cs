/*
 * Draws line series as 3D ribbons: each series is pushed back into the chart depth by an amount
 * set by its index, and each segment between two points becomes a four-corner face of depth D.
 * plotSerie makes three passes over the points. Pass 0 paints the faces and back edges, pass 1 the
 * optional area fill, the markers and the front and side edges, and pass 2 the value labels. When
 * fixedLimits is set, clipLines cuts the points to the y-scale range in data units before they
 * become screen positions. The nulls array filled by the point loop is read by the edge loops
 * later in the same pass.
 */
using System;
using System.Drawing;

namespace SELTANIA.RChart
{
	/// <summary>
	/// Summary description for LinePlotter.
	/// </summary>
	public class LinePlotter3D : Plotter
	{

		/// <summary>
		/// When true, points are clipped to the y-scale limits before drawing, and the edge loops
		/// stop skipping null points.
		/// </summary>
		public bool fixedLimits = false;
		/// <summary>
		/// Edge style for the ribbons; when null, plotSerie uses a 1-pixel line in a brighter shade
		/// of the series colour.
		/// </summary>
		public LineStyle border = null;
		/// <summary>
		/// Pixels taken off each ribbon's depth to leave a gap between series; it has no effect
		/// unless it is smaller than the per-series depth.
		/// </summary>
		public int interLineSpace = 0;


		/// <summary>
		/// Cuts a polyline (row 0 x, row 1 y) to the band between MinY and MaxY and returns a new
		/// array of another length. Each point is in zone 0 (inside), 1 (below MinY) or 2 (above
		/// MaxY). Inside points are kept, outside points are dropped, and a point on the limit is
		/// added wherever a segment changes zone. An empty input is returned unchanged.
		/// </summary>
		protected double[,] clipLines(double[,] Points, double MaxY, double MinY)
		{
			int partIn = 0;
			int partOut=0;
			// The first point adds at most one column and every later step at most two, so 2*n
			// columns hold the worst case of 2n-1.
			double[,] temPU=new double[2,Points.GetLength(1)*2];
			int numPU=0;
			if (Points.GetLength(1)==0)
				return Points;

			if (Points[1,0] <MinY) partOut=1;
			if (Points[1,0] >MaxY) partOut=2;

			if (partOut==0)
			{
				temPU[0,0]=Points[0,0];
				temPU[1,0]=Points[1,0];
				numPU++;
			}

			for (int i=1;i<Points.GetLength(1);i++)
			{

				partIn=0;
				if (Points[1,i] <MinY) partIn=1;
				if (Points[1,i] >MaxY) partIn=2;


				if ((partIn==0) && (partOut==0))
				{
					temPU[0,numPU]=Points[0,i];
					temPU[1,numPU]=Points[1,i];
					numPU++;

				}
				// The segment crosses one limit. slope is x per unit y, so i1 is the x where the
				// segment meets cY; the zones differ, so the y values differ and the division is
				// never by zero. Example: MinY 0, MaxY 10, previous point (0,5) inside and current
				// point (2,15) above give slope 0.2 and i1 = 0+0.2*(10-5) = 1. Only (1,10) is
				// appended, because a point that leaves the band is dropped.
				if (partIn!=partOut)
				{
					//1 cruza una linea
					//IN - OUT (vv)
					if ( (partIn==0) || (partOut==0) )
					{
						double cY=MinY;
						if ( (partIn==2) || (partOut==2) )
							cY=MaxY;

						double i1,f1;
						double slope = (Points[0,i]-Points[0,i-1])/(Points[1,i]-Points[1,i-1]);
						i1 = Points[0,i-1] + slope*(cY-Points[1,i-1]);
						f1 = Points[0,i];
						// When the line re-enters the band, the crossing point and the inside
						// point are appended in ascending x order.
						if ( (partIn==0) && (f1<i1) )
						{
							temPU[0,numPU]=f1;
							temPU[1,numPU]=Points[1,i];
							numPU++;
						}
						temPU[0,numPU]=i1;
						temPU[1,numPU]=cY;
						numPU++;
						if ( (partIn==0) && (f1>=i1) )
						{
							temPU[0,numPU]=f1;
							temPU[1,numPU]=Points[1,i];
							numPU++;
						}
					}
				}

				//2 cruza 2 lineas

				//IN - OUT+ - OUT- (vv)
				if (partIn!=partOut)
				{
					// The segment jumps from one outside zone to the other, so both crossings are
					// appended: the MinY one first when it rises and the MaxY one first when it
					// falls.
					if ( (partIn!=0) && (partOut!=0) )
					{
						double slope = (Points[0,i]-Points[0,i-1])/(Points[1,i]-Points[1,i-1]);
						double v1=Points[0,i-1]+slope*(MaxY-Points[1,i-1]);
						double v2=Points[0,i-1]+slope*(MinY-Points[1,i-1]);
						if (partIn==2)
						{
							temPU[0,numPU]=v2;
							temPU[1,numPU]=MinY;
							numPU++;
							temPU[0,numPU]=v1;
							temPU[1,numPU]=MaxY;
							numPU++;
						}
						else
						{
							temPU[0,numPU]=v1;
							temPU[1,numPU]=MaxY;
							numPU++;
							temPU[0,numPU]=v2;
							temPU[1,numPU]=MinY;
							numPU++;
						}



					}
				}



				partOut=partIn;
			}

			// Only the filled columns are copied, so the result holds just the kept and added
			// points.
			double[,] Pu=new double[2,numPU];
			for (int i=0;i<numPU;i++)
			{
				Pu[0,i]=temPU[0,i];
				Pu[1,i]=temPU[1,i];
			}

			return Pu;
		}




		/// <summary>
		/// Draws one line series; a series that is not a LineDataSerie draws nothing, and its hot
		/// areas are cleared and rebuilt on every call. Pass 0 paints all faces and back edges, and
		/// pass 1 then draws the front edges over them.
		/// </summary>
		protected override void plotSerie(Graphics g, DataSerie s,int serieSec) 
		{
			LineDataSerie serie;
			int i;
			int serieSize;
			double xx;
			int numSeries = Series.size();

			s.hotAreas.removeAllElements();

			if (s is LineDataSerie) 
				serie = ( LineDataSerie ) s;
			else
				return;

			serieSize = serie.getSize();

			int screenX=0;
			int screenY=0;
			int screenX_ant=-1;
			int screenY_ant=-1;

			FillStyle ps;
			FillStyle ls;
			FillStyle fs;
			bool omitir=false;
			LineStyle border2=border;

			// D is this series' share of the chart depth, and xD pushes it back by the depth of
			// the series after it. Example: depth 30 with 3 series gives D 10, xD 20 for series 0
			// and xD 0 for series 2. xD is set before interLineSpace shrinks D, so the ribbon
			// positions don't change.
			int D = depth/numSeries;

			int xD = (numSeries-(serieSec+ 1))*D;

			if (interLineSpace < D)
				D -= interLineSpace;

			// Faces use the series colour, while steep faces and the area fill use a darker shade
			// and the fill's end face a shade darkened twice.
			fs=new FillStyle(serie.style.color);
			ps=new FillStyle(Util.Darken(fs.color));
			if (border2==null)
				border2=new LineStyle(1, Util.Brighter(fs.color),LineStyle.LINE_NORMAL);
			ls=new FillStyle(Util.Darken(Util.Darken(fs.color)));

			Scale yScale= getActiveYScale(s);
			Scale xScale = getActiveXScale(s);

			double[,] screenData=new double[2,serieSize];
			bool[] nulls = new bool[serieSize];

			for (int pass=0;pass < 3;pass++) 
			{
				// Clipping replaces screenData with an array of another length, so every pass fills
				// a new one.
				screenData=new double[2,serieSize];
				/*
				 * Second pass draws the polygon fill (if present)
				 * */
				if (serie.fillStyle != null && serieSize > 1 && pass == 1)
				{
					// The area polygon has serieSize+2 vertices: a baseline point at yScale.min
					// under the first x, every data point (a null y counts as 0), then a baseline
					// point under the last x.
					double[,] fillPoints = new double[2, serieSize + 2];
					xx=0;
					for (i = 0; i < serieSize; i++) 
					{
						xx = serie.getElementX(i).getDouble();
						double yy;

						if (serie.getElementY(i) == null) 
						{
							yy=0;
						}
						else 
						{
							yy=serie.getElementY(i).getDouble();
						}

						if (i == 0) 
						{
							fillPoints[0, 0] = xx;
							fillPoints[1, 0] = yScale.min;
						}

						fillPoints[0, i + 1] = xx;
						fillPoints[1, i + 1] = yy;
					}

					fillPoints[0, serieSize +1] = xx;
					fillPoints[1, serieSize +1] = yScale.min;

					if (fixedLimits)
						fillPoints = clipLines(fillPoints,yScale.max,yScale.min);

					int[,] screenFillPoints = new int[2, fillPoints.GetLength(1)];

					for (i = 0; i < fillPoints.GetLength(1); i++) 
					{
						// The fill shares the ribbon's back offset, moved right by xD and up by xD
						// on screen.
						screenFillPoints[0, i] = xScale.getScreenCoord(fillPoints[0, i]) + xD;
						screenFillPoints[1, i] = yScale.getScreenCoord(fillPoints[1, i]) - xD;
					}

					ps.drawPolygon(g, screenFillPoints);
					// The end face of the fill is built from the last two polygon vertices and
					// their copies moved by D.
					int[] xs=new int [4];
					int[] ys=new int [4];
					xs[0]=screenFillPoints[0,screenFillPoints.GetLength(1)-1];
					ys[0]=screenFillPoints[1,screenFillPoints.GetLength(1)-1];


					xs[1]=screenFillPoints[0,screenFillPoints.GetLength(1)-1]+D;
					ys[1]=screenFillPoints[1,screenFillPoints.GetLength(1)-1]-D;
					xs[2]=screenFillPoints[0,screenFillPoints.GetLength(1)-2]+D;
					ys[2]=screenFillPoints[1,screenFillPoints.GetLength(1)-2]-D;
					xs[3]=screenFillPoints[0,screenFillPoints.GetLength(1)-2];
					ys[3]=screenFillPoints[1,screenFillPoints.GetLength(1)-2];
					ls.drawPolygon(g,xs,ys,4);

				}
				for (i = 0; i < serieSize; i++) 
				{
					xx = serie.getElementX(i).getDouble();
					omitir=false;
					double yy=0;

					// A null y marks the point as skipped, except when an area fill is set; yy
					// then stays 0 and the point is drawn at zero.
					if (serie.getElementY(i) == null) 
					{
						omitir=true;
					}
					else
					{
						yy=serie.getElementY(i).getDouble();
					}
					if (serie.fillStyle != null)
						omitir = false;

					nulls[i] = omitir;

					screenX = xScale.getScreenCoord(xx);
					screenY = yScale.getScreenCoord(yy);

					// screenData holds data values, not screen positions, so clipLines can work in
					// data units before conversion.
					if (serie.style != null) 
					{
						/*First and second passed plot polygons*/
						if (pass == 0 || pass == 1) 
						{
							screenData[0, i] = xx;
							screenData[1, i] = yy;
						}

					}

					// Markers are drawn only in pass 1 and only inside the y-scale range, and the
					// hot area matches the 6x6 square or the centred icon.
					if ( (serie.drawPoint) && (pass == 1) && (!omitir) &&  (yy <= yScale.max) && (yy>= yScale.min) ) 
					{
						if (serie.icon == null) 
						{
							g.FillRectangle(new SolidBrush(serie.pointColor), new
								RectangleF(screenX - 3, screenY - 3, 6, 6));
							Polygon hotArea = new Polygon();
							hotArea.addPoint(screenX -3, screenY -3);
							hotArea.addPoint(screenX -3, screenY +3);
							hotArea.addPoint(screenX +3, screenY +3);
							hotArea.addPoint(screenX +3, screenY -3);
							serie.hotAreas.addElement(hotArea);

						}
						else 
						{
							int iconX = screenX - serie.icon.Width /2;
							int iconY = screenY - serie.icon.Height /2;
							g.DrawImage(serie.icon, iconX, iconY);
							Polygon hotArea = new Polygon();
							hotArea.addPoint(iconX, iconY);
							hotArea.addPoint(iconX, iconY +serie.icon.Height);
							hotArea.addPoint(iconX +serie.icon.Width, iconY +serie.icon.Height);
							hotArea.addPoint(iconX +serie.icon.Width, iconY);
							serie.hotAreas.addElement(hotArea);
						}

					}
					// The label is dataLabels[i] when present, else labelTemplate when it is not
					// empty, else the formatted value. It is placed above and to the right of the
					// ribbon's back corner.
					if ((serie.valueFont != null) && (pass == 2) && (!omitir) &&  (yy <= yScale.max) && (yy>= yScale.min)) 
					{
						string label;
						string pureLabel=serie.doubleToString(yy);
						label=pureLabel;
						if (s.labelTemplate.Length>0)
							label=s.labelTemplate;
						if ((serie.dataLabels!=null) && (serie.dataLabels.GetLength(0)> i))
							label=serie.dataLabels[i];
						ChartLabel lab = new ChartLabel(label, pureLabel,false,false);
						lab.defaultFont=serie.valueFont;
						lab.defaultColor = serie.valueColor;
						lab.initialize(g, chart);
						lab.paint(g, screenX + 4+xD+D, screenY - 4 - xD-D -lab.requiredHeight, -1, -1);
					}
					screenX_ant = screenX;
					screenY_ant = screenY;


				}

				/*
					First and second pass, draw the sides of the square.
				*/
				if (pass == 0 || pass == 1) 
				{
					if (serie.style != null) 
					{
						// Clipping replaces the array with one whose length no longer matches
						// nulls, which is why the null checks below run only without fixedLimits.
						if (fixedLimits)
							screenData = clipLines(screenData,yScale.max,yScale.min);



						// Entries for skipped points stay 0; the segments next to them are skipped
						// as well, so these zeros are never drawn.
						int[,] screen = new int[2, screenData.GetLength(1)];

						for (i = 0; i < screenData.GetLength(1); i++) 
						{
	
							omitir = false;
							
							/*Non drawable coordinates are automatically ignored*/
							if (!fixedLimits)
							{
								if (nulls[i])
									omitir = true;
							}

							if (!omitir) 
							{
								screen[0, i] = xScale.getScreenCoord(screenData[0, i]);
								screen[1, i] = yScale.getScreenCoord(screenData[1, i]);
							}

						}

						for (i = 1; i < screenData.GetLength(1); i++) 
						{
							omitir = false;

							/*Non drawable coordinates are automatically ignored*/
							if (!fixedLimits)
							{
								if (nulls[i] || nulls[i -1])
									omitir = true;
							}

							// since we are going to have breaks on the limits of the
							// graph, if in both sides of the line we have a null
							// value on the Y axis do not draw the line

							if (!omitir)
							{
								bool draw=true;

								// if the clip algorithm did a clean cut between an upper zone
								// and the limit of the graph dont draw it...
								if (fixedLimits && screenData[1,i-1]==yScale.max && screenData[1,i]==yScale.max)
									draw=false;

								// if the clip algorithm did a clean cut between a lower zone
								// and the limit of the graph dont draw it...
								if (fixedLimits && screenData[1,i-1]==yScale.min && screenData[1,i]==yScale.min)
									draw=false;


								if (draw)
								{
									// Corners 0 and 1 form the front edge at offset xD and corners
									// 3 and 2 the back edge at xD+D, so the order 0-1-2-3 walks
									// around the face.
									int[] xs=new int [4];
									int[] ys=new int [4];
									xs[0]=screen[0, i - 1]+xD;
									ys[0]=screen[1, i - 1]-xD;

									xs[1]=screen[0, i]+xD;
									ys[1]=screen[1, i]-xD;

									xs[3]=screen[0, i - 1]+xD+D;
									ys[3]=screen[1, i - 1]-xD-D;

									xs[2]=screen[0, i]+xD+D;
									ys[2]=screen[1, i]-xD-D;

									//Utilizan un algoritmo raro pero de cualqier modo es una regla
									// que espera que los puntos esten en este orden
						
									FillStyle fs3=fs;

									// A segment is steep when it rises on screen (y falls from
									// ys[0] to ys[1]) at more than 45 degrees. Example: (0,100) to
									// (10,70) gives degree 30/10 = 3, so it is steep. A vertical
									// rise divides by zero in double arithmetic and gives
									// infinity, which also counts as steep. Steep faces use the
									// darker fill and lose their left side edge.
									bool steep=false;
							
									// 45 degree exception
									double degree=System.Math.Abs((double)(ys[0]-ys[1])/(double)(xs[1]-xs[0]));
									if (ys[0]>=ys[1] && degree>1)
									{
										fs3=ps;
										steep=true;
									}

									if (pass==0)
										fs3.drawPolygon(g,xs,ys,4);

									if (pass==0)
										border2.draw(g,xs[2],ys[2],xs[3],ys[3]);
									if (pass==1)
									{
										border2.draw(g,xs[0],ys[0],xs[1],ys[1]);
										if (!steep)
											border2.draw(g,xs[3],ys[3],xs[0],ys[0]);
									}

								}
							}
						}
					}
				}   

			}
		}
	}  
}
