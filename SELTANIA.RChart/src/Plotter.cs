/*
 * Base for plotters: it holds the X, Y and second-Y scales, the series list and the 3D depth,
 * paints the background, and calls plotSerie for each series in list order. Adding or replacing a
 * series widens its active scales to cover the series' points. The widening honours preferred
 * limit lists, uses summed values for stacked bar plotters and leaves a one-unit slot past the
 * last bar. Helpers choose each series' active scales and decide which series share a sub-chart.
 */
using System.Drawing;

namespace SELTANIA.RChart
{
	public class Plotter : ChartComponent {
		public Scale XScale;
		public Scale YScale;
		public Scale Y2Scale;
		
		protected int needsAxis = 2;		//0->no,1->X only,2->X & Y
		protected bool combinable = true;	//can be plotted together with other

		public int getNeedsAxis() {
			return needsAxis;
		}
		public bool getCombinable() {
			return combinable;
		}
		public FillStyle back = null;
		internal int visibleWidth = 0;
		internal int visibleHeight = 0;
		public int depth = 0;	//for 3d 

		/// <summary>
		/// 3D plotters fill a six-point outline: the plot area shifted up by depth, with its
		/// top-left and bottom-right corners bevelled by depth. Other plotters fill the bw×bh
		/// rectangle. The image is centred in that area and pinned to the top-left when it is
		/// larger.
		/// </summary>
		public void plotBackground(Graphics g, int bw, int bh, int offsetX, int offsetY)
		{
			if(back != null)
			{
				bool isPlotter3D = false;
				if(this is BarPlotter3D)
					isPlotter3D = true;
				if(this is LinePlotter3D)
					isPlotter3D = true;
				if(isPlotter3D) {
					int[] xs = new int[6];
					int[] ys = new int[6];
					xs[0] = x+offsetX;
					ys[0] = y+offsetY;
					xs[1] = x+offsetX+depth;
					ys[1] = y+offsetY-depth;
					xs[2] = x+offsetX+visibleWidth;
					ys[2] = y+offsetY-depth;
					xs[3] = x+offsetX+visibleWidth;
					ys[3] = y+offsetY+visibleHeight-depth-depth;
					xs[4] = x+offsetX+visibleWidth-depth;
					ys[4] = y+offsetY+visibleHeight-depth;
					xs[5] = x+offsetX;
					ys[5] = y+offsetY+visibleHeight-depth;
					back.drawPolygon(g,xs,ys,6);
				} else
					back.draw(g, x, y, x + bw, y + bh);
			}
			if(backImage != null)
			{
				int imageWidth = backImage.Width;
				int imageHeight = backImage.Height;
				if(imageWidth > -1 && imageHeight > -1) {
					int imageX = (bw - imageWidth)/2;
					if(imageX < 0)
						imageX = 0;
					int imageY = (bh - imageHeight)/2;
					if(imageY < 0)
						imageY = 0;
					g.DrawImage(backImage, imageX + x, y + imageY);
				}
			}
		}

		public Vector Series = new Vector();

		public void plot(Graphics g)
		{
			DataSerie s;
			for(int i=0; i<Series.size(); i++) {
				s = (DataSerie)Series.elementAt(i);
				plotSerie(g, s, i);
			}
		}

		protected virtual void plotSerie(Graphics g, DataSerie s, int serieSec) {
			//virtual
		}
		public int getSeriesCount()
		{
			return (Series.size());
		}

		public DataSerie getSerie(int p)
		{
			return ((DataSerie)Series.elementAt(p));
		}
		/// <summary>
		/// Indices at or past the end are ignored, and unlike replaceSerie no scales are updated.
		/// </summary>
		public void setSerie(int p, DataSerie s)
		{
			if( p < Series.size())
				Series.setElementAt(s,p);
		}
		public virtual void addSerie(DataSerie s) 
		{
			replaceSerie(-1,s);
		}

		public Image backImage;
		/// <summary>
		/// A p of -1 appends and a smaller index replaces. An index at or past the count does
		/// nothing.
		/// </summary>
		public void replaceSerie(int p, DataSerie s)
		{
			Scale tmpXScale = getActiveXScale(s);
			Scale tmpYScale = getActiveYScale(s);
			if(p>=Series.size())
				return;

			//limited number of series dependant on companies
			if (Chart.d()!=1 && Series.size() > 3)
				return;

			if( p == -1)
				Series.addElement(s);
			else
				Series.setElementAt(s,p);

			// A LinePlotter with fixedLimits leaves the Y limits untouched.
			bool checkMaxMin = false;
			if(this is LinePlotter)
				checkMaxMin = ((LinePlotter)this).fixedLimits;
			// Stacked bar plotters size Y by the sum at this index over every sub-chart series,
			// including s, which was stored just above.
			bool cumulativeX = false;
			if(this is BarPlotter)
				if(((BarPlotter)this).cumulative)
                    if (!((BarPlotter)this).cumulativeBackwardsCompatible)
					    cumulativeX = true;
			if(this is BarPlotter3D)
				if(((BarPlotter3D)this).cumulative)
					cumulativeX = true;
			// Radar and pie plotters get no scale changes, and points with a null Y are skipped.
			if(!(this is RadarPlotter) && !(this is PiePlotter) ) {
				for(int i = 0; i<s.getSize(); i++)
					if( s.getElementY(i) != null) {
						double x = s.getElementX(i).getDouble();
						double y;
						y = s.getElementY(i).getDouble();
						if(cumulativeX) {
							y = 0;
							DataSerie s2;
							for(int i2 = 0; i2<Series.size(); i2++) {
								s2 = (DataSerie) Series.elementAt(i2);
								if (inSameSubChart(s2,s) && s2.getSize() > i) {
									if(s2.getElementY(i) != null) {
										y += s2.getElementY(i).getDouble();
									}
								}
							}
						}
						// Bar plotters set the X max to x+1 so the last slot fits, e.g. last x 9
						// gives 10; BarPlotter with barAtAxis uses x itself.
						if( x >= tmpXScale.max)
							if(this is BarPlotter || this is BarPlotter3D) {
								tmpXScale.max = x+1;
								if(this is BarPlotter)
									if (((BarPlotter)this).barAtAxis)
										tmpXScale.max = x;
							}
							else
								calculateNewMax(tmpXScale, x);
						if( x < tmpXScale.min )
							calculateNewMin(tmpXScale, x);
						if(!checkMaxMin) {
							if(s.secondYAxis && Y2Scale != null) {
								if( y > Y2Scale.max )
									calculateNewMax(Y2Scale, y);

								if( y  < Y2Scale.min )
									calculateNewMin(Y2Scale, y);
							} else {
								if( y > tmpYScale.max )
									calculateNewMax(tmpYScale, y);

								if( y  < tmpYScale.min )
									calculateNewMin(tmpYScale, y);
							}
						}
					}
			}
		}
		/// <summary>
		/// Without exactMaxValue the max becomes m. Otherwise it takes the first preferred entry ≥
		/// m in list order and stays unchanged if none qualifies. E.g. 10, 50, 100 with m 37 give
		/// 50.
		/// </summary>
		private void calculateNewMax(Scale s, double m) {
			if(!s.exactMaxValue) {
				s.max = m;
			} else
				if(s.preferred_MaxMin_values != null)
					if(s.preferred_MaxMin_values.GetLength(0)>0) {
						for(int j=0; j<s.preferred_MaxMin_values.GetLength(0); j++)
							if(s.preferred_MaxMin_values[j] >= m) {
								s.max = s.preferred_MaxMin_values[j];
								return;
							}
					}
				}
		/// <summary>
		/// Mirrors calculateNewMax but scans from the end for an entry ≤ m: 10, 50, 100 with m 37
		/// give 10.
		/// </summary>
		private void calculateNewMin(Scale s, double m) {
			if(!s.exactMinValue) {
				s.min = m;
			} else {
				if(s.preferred_MaxMin_values != null)
					if(s.preferred_MaxMin_values.GetLength(0)>0) {
						for(int j=s.preferred_MaxMin_values.GetLength(0)-1; j>=0; j--)
							if(s.preferred_MaxMin_values[j] <= m) {
								s.min = s.preferred_MaxMin_values[j];
								return;
							}
					}
			}
		}

		//ActiveXScale is the Secondary X Axis or the Primary X Axis
		protected Scale getActiveXScale(DataSerie s) {
			Scale retVal = XScale;
			if(s.secondaryXAxis != null)
				retVal = s.secondaryXAxis.scale;
			return retVal;
		}

		//ActiveYScale is the second Y Axis or the secondary Y Axis or the Primary Y Axis
		protected Scale getActiveYScale(DataSerie s) {
			Scale retVal = YScale;
			if(s.secondYAxis && Y2Scale != null)
				retVal = Y2Scale;
			else
				if(s.secondaryYAxis != null)
					retVal = s.secondaryYAxis.scale;
			return retVal;
		}

		/// <summary>
		/// Series share a sub-chart when they have the same secondary X axis object and either the
		/// same secondary Y axis or neither secondary Y axis's main axis stacks.
		/// </summary>
		protected bool inSameSubChart(DataSerie tmpSerie, DataSerie s) {
			bool stackAdditionalAxis = false;
			if(s.secondaryYAxis != null)
				if(s.secondaryYAxis.mainAxis.stackAdditionalAxis)
					stackAdditionalAxis = true;
			if(tmpSerie.secondaryYAxis != null)
				if(tmpSerie.secondaryYAxis.mainAxis.stackAdditionalAxis)
					stackAdditionalAxis = true;
			return (tmpSerie.secondaryXAxis == s.secondaryXAxis && (tmpSerie.secondaryYAxis == s.secondaryYAxis || !stackAdditionalAxis));
		}
	}
}
