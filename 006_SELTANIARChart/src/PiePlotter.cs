/*
 * Draws a data series as a flat or 3D pie, with optional exploded slices, border, radius lines,
 * connector lines and labels that avoid each other. plotSerie first turns each value into a
 * whole-degree start angle and sweep, then sorts slice indices by the vertical extent of their
 * arcs. It then paints in three passes: back halves, front halves, then borders, hit polygons and
 * labels. Each slice's hit polygon is added to the series' hotAreas, which plotSerie clears first,
 * so Polygon.contains can later test points against slices. Label boxes are kept in lblPositions
 * during one plotSerie call so drawLabel can push overlapping labels downward.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SELTANIA.RChart {
	/**
	 * This class provides methods to plot a graph as a pie.
	 **/
	public class PiePlotter : Plotter {
		/// <summary>
		/// When not null, each label gets a connector from the rim at the slice's middle angle to a
		/// short stub beside the text.
		/// </summary>
		public LineStyle labelLine = null;
		/// <summary>
		/// Multiplies the diameter taken from the smaller of width and height; e.g. 0.8 on a
		/// 300x200 area gives a 160-pixel pie.
		/// </summary>
		public double radiusModifier = 1; 
		// line to draw around a pie serie
		public LineStyle border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
		// true if you wnat to show a line linking the pie with its center
		public bool drawRadius = false;
		// true if you want really to look like a pie in 3d
		public bool effect3D = false;
		// format of the labels in the pie
		public String labelFormat = "";
		/// <summary>
		/// Distance in pixels that a slice marked as not joined in itemsTogether is pushed out
		/// along its middle angle; in 3D the vertical part is halved.
		/// </summary>
		public int space = 20;
		// To know where the labels were printed
		private Vector lblPositions = new Vector();

		public PiePlotter() {
			combinable = false;
			needsAxis = 0;
		}

		// change a string to another
		private String subStr(String s, String a, String b) {
			// Replaces only the first occurrence of a; if a is absent, s comes back unchanged, so
			// a format holding "#VALUE#" twice keeps the second placeholder.
			int ix = s.IndexOf(a);
			if (ix >= 0)
				s = s.Substring(0, ix) + b + s.Substring(ix + a.Length);
			return s;
		}

		/// <summary>
		/// IntersectsWith treats rectangles that only share an edge as not overlapping, which is
		/// what lets drawLabel park a label directly below another.
		/// </summary>
		private bool inRectangle(Rectangle r, Rectangle r2) {
			return r.IntersectsWith(r2);
		}

		// get the lenght of the longest line of text
		private int lenLabel(Graphics g, String t, Font font) {
			// Measures each piece split at the backslash-n marker and keeps the widest, in whole
			// pixels.
			String[] lin = splitText(t);
			int len;
			int lenMax = 0;
			for (int i = 0; i < lin.GetLength(0); i++) {
				len = (int)g.MeasureString(lin[i], font).Width;
				if (len > lenMax)
					lenMax = len;
			}
			return lenMax;
		}

		// draw a label for a value
		// this method avoids to have collissions between labels!
		private void drawLabel(Graphics g, String t, String v, int x, int y, Font font, Color color) {
			// Labels containing "@" are laid out by ChartLabel, which reports the size they need;
			// other text is measured and drawn here line by line.
			if (t.IndexOf("@") >= 0) {
				ChartLabel cl = new ChartLabel(t, v, false, true);
				cl.defaultFont = font;
				cl.defaultColor = color;
				cl.initialize(g, chart);
				Rectangle r = new Rectangle(x, y, cl.requiredWidth, cl.requiredHeight);
				// When the candidate box overlaps a stored one, it moves to just below that box
				// and the scan restarts from the first entry (i = -1), so the final spot clears
				// every earlier label; each move pushes the top strictly lower, so the loop ends.
				for (int i = 0; i < lblPositions.size(); i++) {
					Rectangle r2 = (Rectangle) lblPositions.elementAt(i);
					if (inRectangle(r2, r)) {
						r = new Rectangle(r.Left, r2.Top + r2.Height, cl.requiredWidth, cl.requiredHeight);
						i = -1;
					}
				}
				lblPositions.addElement(r);
				cl.paint(g, r.Left, r.Top, cl.requiredWidth, cl.requiredHeight);
			} else {
				String[] lin = splitText(t);
				int len = lenLabel(g, t, font);
				// Block height is the height of the whole string measured as one line, times the
				// line count; each line then gets an equal share of it.
				int lines = (int)g.MeasureString(t, font).Height*lin.GetLength(0);
				int w = len;
				Rectangle r = new Rectangle(x, y, w, lines);
				for (int i = 0; i < lblPositions.size(); i++) {
					Rectangle r2 = (Rectangle) lblPositions.elementAt(i);
					if (inRectangle(r2, r)) {
						r = new Rectangle(r.X, r2.Y + r2.Height, w, lines);
						i = -1;
					}
				}
				lblPositions.addElement(r);
				int x2 = r.X;
				int len2 = (int)g.MeasureString(lin[0], font).Width;
				x2 = x2 + len/2 - len2/2;
				g.DrawString(lin[0], font, new SolidBrush(color), x2, r.Y);
				for (int l = 1; l < lin.GetLength(0);l++) {
					x2 = r.X;
					len2 = (int)g.MeasureString(lin[l], font).Width;
					x2 = x2 + len/2 - len2/2;
					g.DrawString(lin[l], font, new SolidBrush(color), x2, r.Y+(lines/lin.GetLength(0))*l);
				}
			}
		}
		// allows to split text (spliting by \n)
		// for labels in pie
		private String[] splitText(String s) {
			// Splits on the two-character sequence backslash followed by n, not on a newline
			// character; text written as A\nB with a real backslash gives A and B, and text
			// without the marker gives one element.
			String[] lines = new String[100];
			int i = 0;
			while (true) {
				int ix = s.IndexOf("\\n");
				if (ix > -1) {
					lines[i] = s.Substring(0, ix);
					s = s.Substring(ix + 2);
					i++;
					if (i >= lines.GetLength(0))
						break;
				} else
					break;
			}
			lines[i] = s;
			String[] lin = new String[i + 1];
			for (int j = 0; j <= i; j++)
				lin[j] = lines[j];
			return lin;
		}            

		protected override void plotSerie(Graphics g, DataSerie s, int serieSec) {
			PieDataSerie pserie;
			int nrValues;
			// val will store the position we want to draw next
			int val;
			// size of pie circle diameter
			int size;
			// accumulated percentage
			double tFake = 0;
			// accumulated angle
			double tox = 0;
			// minimun starting height
			int starty = y;
			double perc;
			// real t(hickness) by 3d-effect
			int tReal = 1;
			double val1, val2;

			// Label boxes and hot areas from an earlier paint are dropped, so collisions and hit
			// tests reflect only this draw.
			lblPositions.removeAllElements();
			s.hotAreas.removeAllElements();
			if (s is PieDataSerie)
				pserie = (PieDataSerie) s;
			else
				return;
			nrValues = pserie.getSize();
			FillStyle ss;
			double val3, perc2;

			// y1acum and y2acum hold the lowest and highest sine reached at each slice's edges;
			// they serve only to order slices for painting.
			double[] y1acum = new double[nrValues];
			double[] y2acum = new double[nrValues];

			int[] order0 = new int[nrValues];
			int[] order1 = new int[nrValues];

			double[] valuesByAng = new double[nrValues];
			double[] valuesBySize = new double[nrValues];
			
			double[] ang = new double[nrValues];
			double[] ang2 = new double[nrValues];
			double[] errbsize = new double[nrValues];
			// errbdibyvalue keeps each slice's percentage for its label text.
			double[] errbdibyvalue = new double[nrValues];

			// With a zero total, each value is divided by the slice count instead; e.g. three
			// values of 1 then read as 33.3 % each.
			if (pserie.total == 0)
				pserie.total = nrValues;

			tox = 0;
			tFake = 0;
			// Sweeps are rounded so every cumulative end angle is a whole degree, and the last
			// slice takes what remains up to 360, so the pie closes. With total 7 and values 1 and
			// 6, the first slice is 14.29 %, or 51.43 degrees, which rounds to 51; the second gets
			// 360 - 51 = 309.
			for (int i=0;i<nrValues;i++) {
				val3 = pserie.getElementY(i).getDouble();
				perc = val3 * 100 / pserie.total;
				perc2 = perc * 3.6;
				perc2 = Math.Round(tox + perc2)-tox;
				if (i==nrValues-1)
					perc2=360-tox;
				errbdibyvalue[i] = perc;
				ang2[i] = perc2;
				errbsize[i] = tFake;
				valuesByAng[i] = tox;
				// Turns the start angle from degrees into radians for the sine; the end angle is
				// handled the same way below.
				double alfa = 0.01745277777777778 * tox;
				double sinn = System.Math.Sin(alfa);
				y1acum[i] = sinn * 1;
				y2acum[i] = sinn * 1;
				alfa = 0.01745277777777778 * (tox + perc2);
				sinn = System.Math.Sin(alfa);
				double b = sinn * 1;
				if (b > y2acum[i])
					y2acum[i] = b;
				if (b < y1acum[i])
					y1acum[i] = b;
				if (tox <= 270 && perc2 >= 270) // posY minimum
					y1acum[i] = -1;
				if (tox <= 90 && perc2 >= 90) // posY maximum
					y2acum[i] = 1;
				tox = tox + perc2;
				tFake = tFake + perc;
				Polygon hotpoint = new Polygon();
				s.hotAreas.addElement(hotpoint);
			}
			// Selection sort: each round picks the remaining slice with the highest maximum sine
			// into order0 and the one with the highest minimum sine into order1. It then sets
			// those entries to -2, below any sine, so they are not picked again; on ties the lower
			// index wins.
			for (int i=0;i<nrValues;i++) {
				val1 = -2;
				val = 0;
				val2 = -2;
				int val4 = 0;
				for (int j=0;j<nrValues;j++) {
					if (y2acum[j] > val1) {
						val1 = y2acum[j];
						val = j;
					}
					if (y1acum[j] > val2) {
						val2 = y1acum[j];
						val4 = j;
					}
				}
				order0[i] = val;
				order1[i] = val4;
				y1acum[val4] = -2;
				y2acum[val] = -2;
			}
			
			int a = 0;

			// The diameter is the smaller of width and height, scaled, and w1/h1 centre it in the
			// plot area.
			size = width;
			if (height < size)
				size = height;
			size = (int)(size*radiusModifier);
			int w1 = (width - size) / 2;
			int h1 = (height - size) / 2;
			
			a = size;
			
			// In 3D the ellipse is squashed to half height and given a depth of 15 % of the
			// diameter: a 200-pixel pie becomes 200 x 100 with 30 layers, and starty moves down by
			// 50.
			if (effect3D) {
				a = (int)(size*0.5);
				tReal = (int)(size*0.15);
				starty = starty + a/2;
			}

			
			// Centre of the unexploded circle, used for radius lines and for placing labels on a
			// flat pie.
			int sexcenter = w1 + this.x + size/2;
			int seycenter = h1 + starty + size/2;

			// Pass 0 paints the parts from 180 degrees onward and pass 1 the parts below 180; pass
			// 2 runs once per slice, only at the deepest layer, for borders, hot areas and labels.
			// Layers u run from deepest to 0, so the top face is painted last, over the sides.
			for (int h=0;h<3;h++) {
				for (int u=tReal-1;u>=0;u--) {
					if (h == 2 && u != (tReal-1))
						break;
					for (int tt=0;tt<nrValues;tt++) {
						if (h==0)
							val = order0[tt];
						else 
							val = order1[tt];
						Boolean itemsT = true;
						
					
						// itemsTogether tells per slice whether it stays joined; a false entry
						// explodes the slice and draws it without the border.
						if (pserie.itemsTogether.size() > val)
							itemsT = (Boolean) pserie.itemsTogether.elementAt(val);

						int sex2 = 0;
						int sey2 = 0;

						val1 = pserie.getElementY(val).getDouble();
						// A null style falls back to white. The outline colour is the fill
						// darkened once, and layers deeper than 2 use a fill darkened twice to
						// shade the sides.
						ss = (FillStyle) pserie.Styles.elementAt(val);
						if (ss == null)
							ss = new FillStyle(Color.White);
						LineStyle ss2 = new LineStyle(1, Util.Darken(ss.color), LineStyle.LINE_NORMAL);
						if (u>2) 
							ss = new FillStyle(Util.Darken(Util.Darken(ss.color)));
						// Explodes the slice along its middle angle: e.g. middle angle 90 and
						// space 20 give an offset of 0 across and 20 down, or 10 down in 3D.
						if (!itemsT) {
							double angle = valuesByAng[val]+ang2[val]/2.0;
							double alfa = 0.01745277777777778 * angle;
							double sinn = System.Math.Sin(alfa);
							double cose = System.Math.Cos(alfa);
							sey2 = (int) (sinn*space);
							sex2 = (int) (cose*space);
							if (effect3D)
								sey2 = sey2 / 2;							
						}
						if (h==0 || h==1) {
							bool draw = false;
							double valuesByAngg = valuesByAng[val];
							double ang3 = ang2[val];
							if (h==1 && (valuesByAng[val] + ang2[val] <= 180))
								draw = true;
							if (h==0 && (valuesByAng[val] >= 180) && (valuesByAng[val] + ang2[val] >= 180))
								draw = true;
							// A slice straddling 180 degrees is split: with start 150 and sweep
							// 60, pass 0 paints from 180 with sweep 30 and pass 1 paints from 150
							// with sweep 30.
							if (h==0 && (valuesByAng[val] <= 180) && (valuesByAng[val] + ang2[val] >= 180)) {
								draw = true;
								ang3 = ang3 + valuesByAng[val] - 180;
								valuesByAngg = 180;
							}
							if (h==1 && (valuesByAng[val] < 180) && (valuesByAng[val] + ang2[val] > 180)) {
								draw = true;
								ang3 = 180-valuesByAng[val];
							}
							if (draw) {
								ss.drawArc(g, w1 + x + sex2, h1 + sey2 + starty + u, size, a, (int) valuesByAngg, (int) ang3);
								// Below the top layer, each arc is also traced in the darker
								// outline colour.
								if (u > 0)
									ss2.drawArc(g, w1 + x + sex2, h1 + sey2 + starty + u, size, a, (int) valuesByAngg, (int) ang3);
							}
						}
						// Borders are drawn only for joined slices, at the unexploded position; in
						// 3D the lower front rim and the two vertical side edges are added as
						// well.
						if (border != null && itemsT && h == 2) {
							border.drawArc(g, w1 + x, h1 + starty, size, a, (int) valuesByAng[val], (int) ang2[val]);
							if (effect3D) {
								border.drawArc(g, w1 + x, h1 + starty + (tReal - 1), size, a, 0, 180);
								border.draw(g, w1 + x, h1 + starty + a/2, w1 + x, h1 + starty + a/2 + tReal);
								border.draw(g, w1 + x + size, h1 + starty + a/2, w1 + x + size, h1 + starty + a/2 + tReal);
							}
							double angle = valuesByAng[val]+ang2[val];
							double alfa = 0.01745277777777778 * angle;
							double sinn = System.Math.Sin(alfa);
							double cose = System.Math.Cos(alfa);
							int sey2y = (int) (sinn*(size/2));
							int sex2x = (int) (cose*(size/2));
							// Radius lines run from the centre to the slice's end edge and are
							// skipped in 3D.
							if (drawRadius) {
								if (!effect3D)
									border.draw(g, sexcenter, seycenter, sexcenter + sex2x, seycenter + sey2y);
							}
						}
						if (h == 2) {
							u = tReal-1;
							Polygon vPolygon = (Polygon) s.hotAreas.elementAt(val);

							// The hit polygon is the centre plus four rim points at the end, two
							// thirds, one third and start of the sweep, each shifted by any
							// explode offset, so a wide slice is only approximated by this fan.
							vPolygon.addPoint(sexcenter + sex2, h1 + starty + a/2 + sey2);
							int mex = 1;
							int mey = 1;
							double angle = valuesByAng[val]+ang2[val];
							double alfa = 0.01745277777777778 * angle;
							double sinn = System.Math.Sin(alfa);
							double cose = System.Math.Cos(alfa);
							int sey2y = (int) (sinn*(a/2));
							int sex2x = (int) (cose*(size/2));
							sex2x *= mex;
							sey2y *= mey;
							vPolygon.addPoint(sexcenter + sex2x + sex2, h1 + starty + a/2 + sey2y + sey2);
							mex = 1;
							mey = 1;
							angle = valuesByAng[val]+ang2[val] * 2 / 3;
							alfa = 0.01745277777777778 * angle;
							sinn = System.Math.Sin(alfa);
							cose = System.Math.Cos(alfa);
							sey2y = (int) (sinn*(a/2));
							sex2x = (int) (cose*(size/2));
							sex2x *= mex;
							sey2y *= mey;
							vPolygon.addPoint(sexcenter + sex2x + sex2, h1 + starty + a/2 + sey2y + sey2);
							mex = 1;
							mey = 1;
							angle = valuesByAng[val]+ang2[val] / 3;
							alfa = 0.01745277777777778 * angle;
							sinn = System.Math.Sin(alfa);
							cose = System.Math.Cos(alfa);
							sey2y = (int) (sinn*(a/2));
							sex2x = (int) (cose*(size/2));
							sex2x *= mex;
							sey2y *= mey;
							vPolygon.addPoint(sexcenter + sex2x + sex2, h1 + starty + a/2 + sey2y + sey2);
							mex = 1;
							mey = 1;
							angle = valuesByAng[val];
							alfa = 0.01745277777777778 * angle;
							sinn = System.Math.Sin(alfa);
							cose = System.Math.Cos(alfa);
							sey2y = (int) (sinn*(a/2));
							sex2x = (int) (cose*(size/2));
							sex2x *= mex;
							sey2y *= mey;
							vPolygon.addPoint(sexcenter + sex2x + sex2, h1 + starty + a/2 + sey2y + sey2);
						}
						if (pserie.valueFont != null && h == 2) {
							// compute the labels
							String txt1 = "" + pserie.doubleToString(errbdibyvalue[val]);
							if (txt1.CompareTo("")==0)
								txt1 = "0";
							txt1 = txt1 + " %";
							String txtaux1 = txt1;
							// default labels
							String txtaux2 = pserie.doubleToString(val1);
							if (txtaux2.CompareTo("")==0)
								txtaux2 = "0";
							if (!pserie.drawPercentages)
								txt1 = txtaux2;
							// if a label format is defined then
							// replace the labels
							if (labelFormat.Length > 0) {
								txt1 = labelFormat;
								txt1 = subStr(txt1, "#PERCENTAGE#", txtaux1);
								txt1 = subStr(txt1, "#VALUE#", txtaux2);
								if (pserie.itemsLabel.size() > val) // the serie has values personalized
									txt1 = subStr(txt1, "#LABEL#", (String) pserie.itemsLabel.elementAt(val));
							}
							// if the optional parameter dataLabels was defined
							// then replace all previous labels
							String txt2 = txt1;
							// txt2 keeps the formatted text for ChartLabel; labelTemplate and then
							// dataLabels override only what is shown.
							if (pserie.labelTemplate.Length > 0)
								txt1 = pserie.labelTemplate;
							if (pserie.dataLabels != null && pserie.dataLabels.GetLength(0) > val)
								txt1 = pserie.dataLabels[val];

							int mex = 1;
							int mey = 1;
							double angle = valuesByAng[val]+ang2[val] / 2;
							int sey2y = 0;
							int sex2x = 0;
							double alfa = 0.01745277777777778 * angle;
							double sinn = System.Math.Sin(alfa);
							double cose = System.Math.Cos(alfa);
							// The label anchor lies on the middle angle at textDistanceToCenter
							// times the radius. On the left half the text shifts left by its width
							// plus 5 so it ends before the anchor, and on the upper half it rises
							// by a line height plus 5.
							sey2y = (int) (sinn*(a/2) * pserie.textDistanceToCenter);
							sex2x = (int) (cose*(size/2) * pserie.textDistanceToCenter);
							sex2x *= mex;
							sey2y *= mey;
							int l = 5;
							if (cose < 0)
								l = (lenLabel(g, txt1, pserie.valueFont) + 5) * -1;
							int len = 5;
							if (sinn < 0)
								len = (int)(((5.0f+g.MeasureString("X", pserie.valueFont).Height) * -1));
							int sex3 = 0;
							int sey3 = 0;
							// Only the 3D path adds the explode offset and uses the flattened
							// ellipse centre; the flat path anchors at the circle centre.
							if (effect3D) {
								sex3 =  sexcenter + sex2 + sex2x + l;
								sey3 =  h1 + starty + a/2 + sey2 + sey2y + len;
							} else {
								sex3 =  sexcenter + sex2x + l;
								sey3 =  seycenter + sey2y + len;
							}
							int sex4 = 0;
							int sey4 = 0;
							angle = valuesByAng[val]+ang2[val] / 2;
							mex = 1;
							mey = 1;
							alfa = 0.01745277777777778 * angle;
							sinn = System.Math.Sin(alfa);
							cose = System.Math.Cos(alfa);
							// sex4/sey4 is the rim point at the middle angle, with the explode
							// offset, where the connector line starts.
							sey2y = (int) (sinn*(a/2));
							sex2x = (int) (cose*(size/2));
							sex2x *= mex;
							sey2y *= mey;
							sex4 = sexcenter + sex2x + sex2;
							sey4 = h1 + starty + a/2 + sey2y + sey2;
				
							int x11, y11, x12, y12;
							if (labelLine != null) {
								x11 = sex3;
								y11 = sey3;
								x12 = sex3;
								y12 = sey3;
								// The stub side follows the middle angle; at exact boundaries such
								// as 45 or 135 the later test wins, so 135 gets the left-part
								// stub.
								int fontlen = (int)g.MeasureString(txt1, pserie.valueFont).Width;
								int fonth = (int)g.MeasureString(txt1, pserie.valueFont).Height;
								// right part of the pie (when we are on the right part
								// we have to draw the line at the left of the text)
								if (angle <= 45 || angle >= 315) {
									x11 = sex3-10;
									y11 = sey3;
									x12 = sex3-1;
									y12 = sey3;
								}
								// south part of the pie (when we are on the south part
								// we have to draw the line at the north of the text)
								if (angle >= 45 && angle <= 135) {
									x11 = sex3 + fontlen/2;
									y11 = sey3-10;
									x12 = sex3 + fontlen/2;
									y12 = sey3-2;
								}
								// left part of the pie (when we are on the left part
								// we have to draw the line at the right of the text)
								if (angle <= 225 && angle >= 135) {
									x11 = sex3 + fontlen + 10;
									y11 = sey3;
									x12 = sex3 + fontlen;
									y12 = sey3;
								}
								// north part of the pie (when we are on the north part
								// we have to draw the line at the south of the text)
								if (angle >= 225 && angle <= 315) {
									x11 = sex3 + fontlen/2;
									y11 = sey3 + fonth + 10;
									x12 = sex3 + fontlen/2;
									y12 = sey3 + fonth + 2;
								}
								// The connector runs from the rim point to the outer end of the
								// stub, and the stub then joins it to the text.
								labelLine.draw(g, x11, y11, sex4, sey4);
								
								labelLine.draw(g, x11, y11, x12, y12);
								
							}
							drawLabel(g, txt1, txt2, sex3, sey3, pserie.valueFont, pserie.valueColor);
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps a circle angle to the matching angle on an ellipse w wide and h high; the quarter
		/// angles 0, 90, 180, 270 and 360 come back unchanged. E.g. 45 with w 200 and h 100 gives
		/// the vector (100, 50), so about 26.6 degrees. Results for angles past 180 are moved into
		/// the second half by adding 180.
		/// </summary>
		private float getEllipseAngle(float angle, int w, int h) {
			float a = angle;
			if (a == 0)
				return a;
			else if (a == 90)
				return a;
			else if (a == 180)
				return a;
			else if (a == 270)
				return a;
			else if (a == 360)
				return a;
			else {
				if (angle > 270) {
					a = angle - 270;
				} else if (angle > 180) {
					a = angle - 180;
				} else if (angle > 90) {
					a = angle - 90;
				}
				double width = w * (1 - a / 90);
				double height = h * (a / (90));
				if (angle > 270) {
					width = -1 * w * (a / 90);
					height = h * (1 - a / 90);
				} else if (angle > 180) {
				} else if (angle > 90) {
					width = -1 * w * (a / 90);
					height = h * (1 - a / 90);
				}
				double L = Math.Sqrt(width * width + height * height);
				// Dividing by 0.01745 turns the radians from Acos back into degrees.
				double angleok = (Math.Acos(width / L) / 0.01745);
				if (angle > 180) {
					angleok = angleok + 180;
				}
				return (float) angleok;
			}
		}
	}
}
