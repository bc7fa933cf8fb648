/*
 * Draws each line series as a polygon on a radar chart centred in the plot area. Spoke i of N
 * points at 90 + 360*i/N degrees, counter-clockwise on screen, so the first spoke points straight
 * up. A value's distance from the centre is its position between factorMins[i] and factorMaxs[i].
 * The background and factor names are drawn with the first series and the spokes and grid rings
 * with the last, so series order decides what lies on top.
 */
using System;
using System.Drawing;

namespace SELTANIA.RChart
{
	/// <summary>
	/// Summary description for RadarPlotter.
	/// </summary>
	public class RadarPlotter : Plotter
	{
		public string[] factorNames;
		public Color factorColor = Color.Black;
		public Color[] factorColors;
		public Font factorFont = new Font(new FontFamily("Arial"), 10);
		public double[] factorMins;
		public double[] factorMaxs;
		public LineStyle border = new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		public bool drawCircle=false;
		public double radiusModifier = 0.9;
		public LineStyle gridStyle;
		public int ticks=5;
		public Font gridFont;
		public Color gridFontColor=Color.Black;
		public FillStyle backStyle;
		public double[] pointColorScale=null;
		public Color[] pointColors=null;

		public RadarPlotter() 
		{
			combinable = false;
			needsAxis=0;
		}

		protected override void plotSerie(Graphics g, DataSerie s,int serieSec) 
		{
			LineDataSerie serie;
			if (s is LineDataSerie) 
				serie = ( LineDataSerie ) s;
			else
				return;
			s.hotAreas.removeAllElements();

			double serieSize = serie.getSize();
			double ang;
			int[] xp = new int[ (int) serieSize];
			int[] yp = new int[ (int) serieSize];
			double v;
			int d = 0;
			// d is the diameter: the smaller of width and height, times radiusModifier, centred on
			// (X, Y).
			d=width;
			if (height < d)
				d=height;

			d = (int)(d*radiusModifier);
			int hmargin = (width-d)/2;
			int vmargin = (height-d)/2;
			int X = (hmargin)+(x)+(d/2);
			int Y = (vmargin)+(y)+(d/2);

			if (serieSec==0 || serieSec>=Series.size()-1)
			{
				if (serieSec==0 && backStyle!=null && drawCircle)
					backStyle.drawArc(g, (hmargin) + x, (vmargin) + y,d,d, 0f, 360f);
				if (serieSec==0 && backStyle!=null && !drawCircle)
				{
					for (int i = 0; i < serieSize; i++) 
					{
						ang= 360.0 / serieSize*i;
						ang+= 90.0;
						if ( ang > 360 )
							ang-= 360;
						// Converts degrees to radians; rs is negated because screen y grows
						// downward.
						double ang1 = 0.01745277777777777777777777777778 * ang;
						double csin = Math.Sin(ang1);
						double ccos = Math.Cos(ang1);
						int rs = (int) (csin * (d / 2));
						int rc = (int) (ccos * (d / 2));
						rs*=-1;
						xp[i] = X + rc;
						yp[i] = Y + rs;
					}
					backStyle.drawPolygon(g,xp,yp,(int) serieSize);
				}

				if (serieSec == Series.size()-1 && border!=null)
				{
					if (drawCircle)
						border.drawArc(g, (hmargin) + x, (vmargin) + y,d,d, 0, 360);
					for (int i = 0; i < serieSize; i++) 
					{
						ang= 360.0 / serieSize*i;
						ang+= 90.0;
						if ( ang > 360 )
							ang-= 360;
						double ang1 = 0.01745277777777777777777777777778 * ang;
						double csin = Math.Sin(ang1);
						double ccos = Math.Cos(ang1);
						int rs = (int) (csin * (d / 2));
						int rc = (int) (ccos * (d / 2));
						rs*=-1;
						border.draw(g, X, Y, X + rc, Y + rs);	
				
					}
				}
				if (serieSec == 0 && factorFont!=null)
				{
					for (int i = 0; i < serieSize; i++) 
					{
						// factorColors[i] overrides factorColor for plain names, while names with
						// "@" go through ChartLabel using factorColor.
						SolidBrush sbrush = new SolidBrush(factorColor);
						if (factorColors != null && factorColors.GetLength(0)>i)
							sbrush = new SolidBrush(factorColors[i]);
						ang= 360.0 / serieSize*i;
						ang+= 90.0;
						if ( ang > 360 )
							ang-= 360;
						// Names sit at 1.1 times the radius. On the left side (angles between 120
						// and 240) they move left by their own width, so the text ends at the
						// spoke.
						int ro = (int) (d * 1.1/2.0);
						int dw = 0;
						if (ang > 120 && ang <240 && factorNames!=null && factorNames.GetLength(0)>i)
							dw = (int)g.MeasureString(factorNames[i],factorFont).Width;
						double ang1 = 0.01745277777777777777777777777778 * ang;
						double csin = Math.Sin(ang1);
						double ccos = Math.Cos(ang1);
						int rs = (int) (csin * ro);
						int rc = (int) (ccos * ro);
						rs*=-1;

					// The null and length checks guard both the @ test and the else branch.
					if (factorNames!=null && factorNames.GetLength(0)>i)
					if (factorNames[i].IndexOf("@")>=0)
					{
						ChartLabel clabel = new ChartLabel(factorNames[i],"",false,false);
						clabel.defaultColor = factorColor;
						clabel.defaultFont = factorFont;
						clabel.initialize(g, chart);
						clabel.paint(g,X + rc - dw,Y + rs,-1,-1);
					}
					else
						g.DrawString(factorNames[i], factorFont, sbrush, X + rc - dw,Y + rs);	
				
					}
				}
			}
			for (int i = 0; i < serieSize; i++) 
			{
				ang= 360.0 / serieSize*i;
				ang+= 90.0;
				if ( ang > 360 )
					ang-= 360;
				int rv=0;
				double min =0.0;
				double max=100.0;
				// factorMins and factorMaxs must not be null; factors past their length use 0 and
				// 100.
				if (factorMins.GetLength(0)>=i+1)
					min=factorMins[i];
				if (factorMaxs.GetLength(0)>=i+1)
					max=factorMaxs[i];
				// The radius is the value's whole percent of the range, times d/100, halved.
				// Example: min 0, max 100, value 50 and d 200 give 50, then 100, then a radius of
				// 50. Values below min give a negative radius, which lands on the opposite side of
				// the centre.
				rv=(int) ((serie.getElementY(i).getDouble()-min)*100.0/(max-min));
				rv=rv*d/100;
				double ang1 = 0.01745277777777777777777777777778 * ang;
				double csin = Math.Sin(ang1);
				double ccos = Math.Cos(ang1);
				int rs = (int) (csin * (rv / 2));
				int rc = (int) (ccos * (rv / 2));
				rs*=-1;
				xp[i] = X + rc;
				yp[i] = Y + rs;
			}
			// The outline style is drawn first and the fill on top of it.
			if (serie.style!=null)
				serie.style.drawPolygon(g,xp,yp,(int) serieSize);
			if (serie.fillStyle!=null)
				serie.fillStyle.drawPolygon(g,xp,yp,(int) serieSize);

			

			for (int i = 0; i < serieSize; i++) 
			{
				Polygon hotArea = new Polygon();
				hotArea.addPoint(xp[i] -3, yp[i] -3);
				hotArea.addPoint(xp[i] -3, yp[i] +3);
				hotArea.addPoint(xp[i] +3, yp[i] +3);
				hotArea.addPoint(xp[i] +3, yp[i] -3);
				s.hotAreas.addElement(hotArea);
				
				if (serie.drawPoint) 
				{
					Color cColor=serie.pointColor;
					v=serie.getElementY(i).getDouble();
					// pointColorScale holds rising thresholds. The colour starts at pointColors[0]
					// and steps to pointColors[z] while threshold z-1 is at or below the value.
					// Example: thresholds {10, 20}, colours {A, B, C} and value 15 pick B.
					if (pointColors!=null && pointColorScale!=null)
					{
						if (pointColors.GetLength(0)>0)
							cColor=pointColors[0];


						for (int z=1;z<pointColors.GetLength(0);z++)
						{
							if (pointColorScale.GetLength(0)>=z)
								if (pointColorScale[z-1]<=v)
									cColor=pointColors[z];
								else
									break;
						}
					}


					if (serie.icon == null) 
					{
						g.FillRectangle(new SolidBrush(cColor), new
							RectangleF(xp[i] - 3, yp[i] - 3, 6, 6));

				

					}
					else 
					{
						g.DrawImage(serie.icon, xp[i] - 4, yp[i] - 4);
					}
				}
				if (serie.valueFont!=null)
				{
					v=serie.getElementY(i).getDouble();
					string label  = s.doubleToString(v);
					string pureLabel=label;
					// The label is dataLabels[i] when present, else labelTemplate when it is not
					// empty, else the formatted value; text with "@" goes through ChartLabel.
					if (serie.labelTemplate.Length>0)
						label=serie.labelTemplate;
					if ((serie.dataLabels!=null) && (serie.dataLabels.GetLength(0)> i))
						label=serie.dataLabels[i];
					if (label.IndexOf("@")>=0)
					{
						ChartLabel lab = new ChartLabel(label,pureLabel,false,false);
						lab.defaultFont=serie.valueFont;
						lab.defaultColor = serie.valueColor;
						lab.initialize(g, chart);
						lab.paint(g, xp[i] + 7, yp[i], -1,-1);
					}
					else
						g.DrawString(label,serie.valueFont, new SolidBrush(serie.valueColor), xp[i] + 7, yp[i]);
				}
			}

			if (gridStyle!=null)
			{
				double min =0.0;
				double max=100.0;
				if (factorMins.GetLength(0)>=1)
					min=factorMins[0];
				if (factorMaxs.GetLength(0)>=1)
					max=factorMaxs[0];

				// Rings sit at multiples of 100/ticks percent of the diameter and are labelled
				// from the first factor's range. Example: ticks 5, min 0 and max 50 give rings at
				// 20 to 100 percent, labelled 10 to 50. ticks must be above zero, and because the
				// division is integer, ticks 3 puts the last ring at 99 percent.
				int div=100/ticks;
				double diff = (max-min) / ticks;
				int rv=0;
				double rv2=min;
				for (int z=0;z<this.ticks;z++)
				{
					rv+=div;
					rv2+=diff;
					for (int i = 0; i < serieSize; i++) 
					{
						ang= 360.0 / serieSize*i;
						ang+= 90.0;
						if ( ang > 360 )
							ang-= 360;
						int rv2c = d*rv/100;
						double ang1 = 0.01745277777777777777777777777778 * ang;
						double csin = Math.Sin(ang1);
						double ccos = Math.Cos(ang1);
						int rs = (int) (csin * (rv2c / 2));
						int rc = (int) (ccos * (rv2c / 2));
						rs*=-1;
						xp[i] = X + rc;
						yp[i] = Y + rs;
					}
					// Each series works out the ring vertices into xp and yp, but only the last
					// series draws them.
					if (serieSec>=Series.size()-1)
						gridStyle.drawPolygon(g,xp,yp,(int) serieSize);
					if (serieSec>=Series.size()-1 && gridFont!=null)
					{
						double val2=rv2;
						string res="";
						res=""+val2;
						// Whole values print without decimals, and the label ends just left of
						// spoke 0's vertex.
						if (val2==(int) val2)
							res=""+(int) val2;
						g.DrawString(""+res, gridFont,new SolidBrush(gridFontColor), xp[0] - 3-g.MeasureString(""+res, gridFont).Width, yp[0]);
					}
				}
			}
		}
	}
}
