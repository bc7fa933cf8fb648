using System.Drawing;
using System.Drawing.Drawing2D;

namespace SELTANIA.RChart 
{
	/// <summary>
	/// Encapsulates the state of a simple plotter
	/// </summary>

	public class Plotter: ChartComponent
	{

		/// <summary>
		/// Axis where given values are represented in X axis
		/// </summary>
		public Scale XScale;
		/// <summary>
		/// Axis where given values are represented in Y axis
		/// </summary>
		public Scale YScale;
		/// <summary>
		/// Axis where second Y axis properties are refered
		/// </summary>
		public Scale Y2Scale;

		internal int visibleWidth=0;
		internal int visibleHeight=0;

		/// <summary>
		/// Depth of 3D plot
		/// </summary>
		public int depth=0;

		/// <summary>
		/// Collection of data series of this plotter
		/// </summary>
		public Vector Series = new Vector();

		/// <summary>
		/// Background of the plotter Fill Style
		/// </summary>
		public FillStyle back = null;

		/// <summary>
		/// Background image
		/// </summary>
		public Image backImage;

		/// <summary>
		/// The number of axes this plotter needs.
		/// </summary>
		protected int needsAxis = 2;
		public int getNeedsAxis() {return needsAxis;}

		protected bool combinable = true;
		public bool getCombinable() { return combinable;}



		// RENDERING METHODS

		public void plotBackground(Graphics g, int bw, int bh, int offsetX, int offsetY) 
		{
			if (back != null)
			{
				// 3D plotters will have a back with a sort of perspective
				bool do3D = false;
				// Only the 3D plotters draw the slanted background; every other plotter fills a
				// plain rectangle.
				if (this is BarPlotter3D) do3D = true;
				if (this is LinePlotter3D) do3D = true;

				if (do3D) 
				{
					// This six-point outline takes in the back wall shifted up and right by depth,
					// together with the floor and side strips.
					int[] xp = new int[6]; 
					xp[0] = x+offsetX;
					xp[1] = x+offsetX+depth;
					xp[2] = x+offsetX+visibleWidth;
					xp[3] = x+offsetX+visibleWidth;
					xp[4] = x+offsetX+visibleWidth-depth;
					xp[5] = x+offsetX;

					int[] yp = new int[6]; 
					yp[0] = y+offsetY;
					yp[1] = y+offsetY-depth;
					yp[2] = y+offsetY-depth;
					yp[3] = y+offsetY+visibleHeight-depth-depth;
					yp[4] = y+offsetY+visibleHeight-depth;
					yp[5] = y+offsetY+visibleHeight-depth;
					back.drawPolygon(g, xp, yp, 6);
				} else
					back.draw(g, x, y, x+bw, y+bh);

			}

			if (backImage != null) 
			{

				int w = backImage.Width;
				int h = backImage.Height;
				if (w > -1 && h > -1) 
				{

					// Centers the image and clamps it at zero, so an image larger than the area is
					// pinned to its top-left corner.
					int offx = (bw-w)/2;
					if (offx < 0) offx = 0;

					int offy = (bh-h)/2;
					if (offy < 0) offy = 0;

					g.DrawImage(backImage, new PointF(offx+x, y+offy));
				}
			}
		}

		public void plot(Graphics g) 
		{
			DataSerie s;
			for (int i=0; i < Series.size(); i++) 
			{
				s = (DataSerie)Series.elementAt(i);
				plotSerie(g, s, i);
			}
		}

		protected virtual void plotSerie(Graphics g, DataSerie s, int serieSec)
		{
		}


		/// <summary>
		/// Returns the number of DataSeries in the Plotter
		/// </summary>
		public int getSeriesCount() 
		{
			return Series.size();
		}

		/// <summary>
		/// Returns the dataserie at p
		/// </summary>
		public DataSerie getSerie(int p) 
		{
			return (DataSerie)Series.elementAt(p);
		}

		/// <summary>
		/// Substitutes the dataserie at p with serie s
		/// </summary>
		public void setSerie(int p, DataSerie s) 
		{
			if (p < Series.size())
				Series.setElementAt(s, p);
		}

		/// <summary>
		/// Adds the dataserie s to the plotter
		/// </summary>
		/// <param name="s">the data serie</param>
		public virtual void addSerie(DataSerie s) 
		{
			replaceSerie(-1, s);
		}


		/// <summary>
		/// Actually adds a serie to a specified position (-1 for previously non existent).
		/// </summary>
		/// <param name="p">position where the serie will be placed</param>
		/// <param name="s">the data serie</param>
		public void replaceSerie(int p, DataSerie s) 
		{

			// The scales are resolved before the position checks, so a serie with a bad axis fails
			// here even when it is then rejected.
			Scale serieXscale = getActiveXScale(s);
			Scale serieYscale = getActiveYScale(s);

			// Any position at or past the current count is ignored; only -1 appends.
			if (p >= Series.size()) 
				return;

			// Outside ChartMode 1, once there are more than three series, further series are
			// silently dropped.
			if (Chart.ChartMode != 1 && Series.size() > 3)
				return;			

			if (p == -1)
				Series.addElement(s);
			else 
				Series.setElementAt(s, p);

			bool fixedLimits = false;
			if (this is LinePlotter)
				fixedLimits = ((LinePlotter)this).fixedLimits;


			bool stackBars = false;
			if (this is BarPlotter && ((BarPlotter)this).cumulative && !((BarPlotter)this).cumulativeBackwardsCompatible) 
				stackBars = true;
			// RChart3D
	        if (this is BarPlotter3D && ((BarPlotter3D)this).cumulative) stackBars = true;
        

	        if (!(this is RadarPlotter) && !(this is PiePlotter))
			for (int i=0; i < s.getSize(); i++) 
			{

				if (s.getElementY(i) != null) 
				{
	                double dx = s.getElementX(i).getDouble();
	                double dy = s.getElementY(i).getDouble();
				

					// For stacked bars the scale must cover the total at each index over all
					// series in the same subchart, not the serie's own value. The serie was added
					// above, so its own value is included in the sum.
					if (stackBars) 
					{
						dy = 0;
						for (int l=0; l < Series.size(); l++) 
						{
							DataSerie tmpSerie = (DataSerie)Series.elementAt(l);
							// only consider series using the same X...
							if (inSameSubChart(tmpSerie, s) && tmpSerie.getSize() > i && tmpSerie.getElementY(i) != null) 
							{
								dy += tmpSerie.getElementY(i).getDouble();

							}
						}
					}

					if (dx >= serieXscale.max) 
						if (this is BarPlotter || this is BarPlotter3D) 
						{
							// Bars need one unit of room to the right of the last X; with
							// barAtAxis the bar sits on the tick and needs none.
							serieXscale.max = dx+1;
							if (this is BarPlotter && ((BarPlotter)this).barAtAxis)
								serieXscale.max = dx;
						} else 
						{
							calculateNewMax(serieXscale, dx);
						}

					if ( dx < serieXscale.min) 
						calculateNewMin(serieXscale, dx);

					// With fixedLimits, the Y range is left as configured while the X range can
					// still grow.
					if (!fixedLimits) 
						if (s.secondYAxis && Y2Scale != null) 
						{
							if ( dy > Y2Scale.max)
								calculateNewMax(Y2Scale, dy);

							if (dy < Y2Scale.min)
								calculateNewMin(Y2Scale, dy);
						} else {
							if ( dy > serieYscale.max) 
								calculateNewMax(serieYscale, dy);

							if (dy < serieYscale.min)
								calculateNewMin(serieYscale, dy);
						}
				}
			}

		}
	
		/// <summary>
		/// With exactMaxValue set, the new max is the first preferred value at or above m. The
		/// preferred list is assumed to be ascending. If no value qualifies, max is left unchanged.
		/// </summary>
		private void calculateNewMax(Scale s, double m) 
		{
			if (!s.exactMaxValue) 
				s.max = m;
			else if (s.preferred_MaxMin_values != null && s.preferred_MaxMin_values.GetLength(0) > 0) 
			{
				for (int i=0; i < s.preferred_MaxMin_values.GetLength(0); i++) 
				{
					if (s.preferred_MaxMin_values[i] >= m) 
					{
						s.max = s.preferred_MaxMin_values[i];
						break;
					}
				}
			}
			// preferedMaxmin array
		}

		/// <summary>
		/// This mirrors calculateNewMax: the list is scanned from the end for the last value at or
		/// below m.
		/// </summary>
		private void calculateNewMin(Scale s, double m) 
		{
			if (!s.exactMinValue) 
				s.min = m;
			else if (s.preferred_MaxMin_values != null && s.preferred_MaxMin_values.GetLength(0) > 0) 
			{
				for (int i=(s.preferred_MaxMin_values.GetLength(0))-1; i >= 0; i--) 
				{
					if (s.preferred_MaxMin_values[i] <= m) 
					{
						s.min = s.preferred_MaxMin_values[i];
						break;
					}
				}
			}
			// preferedMaxmin array
		}


		/// <summary>
		/// Returns the X scale being used by the serie s
		/// </summary>
		protected Scale getActiveXScale(DataSerie s) 
		{
			Scale serieXscale = XScale;
			if (s.secondaryXAxis != null) 
				serieXscale = s.secondaryXAxis.scale;
			return serieXscale;
		}

		/// <summary>
		/// Returns the Y scale being used by the serie s
		/// </summary>
		protected Scale getActiveYScale(DataSerie s) 
		{
			Scale serieYscale = YScale;
			if (s.secondYAxis && Y2Scale != null) 
				serieYscale = Y2Scale;
			else if (s.secondaryYAxis != null) 
				serieYscale = s.secondaryYAxis.scale;
			return serieYscale;
		}

		/// <summary>
		/// Two series share a subchart when they use the same X axis. When either uses an
		/// additional Y axis marked stackAdditionalAxis, they must also share that Y axis.
		/// </summary>
		protected bool inSameSubChart(DataSerie tmpSerie, DataSerie s) 
		{
			bool sameStack = false;
			if (s.secondaryYAxis != null && s.secondaryYAxis.mainAxis.stackAdditionalAxis) 
				sameStack = true;
			if (tmpSerie.secondaryYAxis != null && tmpSerie.secondaryYAxis.mainAxis.stackAdditionalAxis) 
				sameStack = true;

			return tmpSerie.secondaryXAxis == s.secondaryXAxis && (tmpSerie.secondaryYAxis == s.secondaryYAxis || !sameStack);
		}

	}

}
