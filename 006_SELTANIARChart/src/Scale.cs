/*
 * A linear mapping between data values in min..max and screen positions, with getValue as the
 * inverse. The data span maps onto screenMin..screenMaxMargin, and with reverse set, positions are
 * measured back from screenMax.
 */
namespace SELTANIA.RChart
{
	/// <summary>
	/// Summary description for Scale.
	/// </summary>
	public class Scale
	{
		public int screenMax;
		internal int screenMaxMargin;
		public int screenMin;

		public bool exactMaxValue=false;
		public bool exactMinValue=false;

		public double[] preferred_MaxMin_values={-1000000,-500000,-100000,-50000,-10000,-5000,-1000,-500,-250,-100,-50,-35,-5,-1,-0.5,-0.1,0,0.1,0.5,1,5,10,25,50,100,250,500,1000,5000,10000,50000,100000,500000,1000000};


		public double max= -99999;
		public double min = 99999;
		internal bool reverse = false;

		public Scale()
		{
		}


		public Scale(int ma, int mi) 
		{
			max = ma;
			min = mi;
		}

		public virtual int getScreenCoord(double v) 
		{
			// An empty or inverted range, including the starting defaults, is widened in place to
			// max = min + 1, so the divisor is never zero.
			if (min == max || min > max)
				max = min + 1;
			int screenResult;
			double divisor=max-min;
			if (min<0 && max < 0)
				divisor=(min-max)*-1;
			// Example: min 0, max 100, screenMin 50 and screenMaxMargin 450 send value 25 to
			// 25*400/100 = 100, plus 50 = 150; with reverse set it goes to screenMax - 100.
			screenResult = (int) ((v - min) * (screenMaxMargin - screenMin) / (divisor));
			if (!reverse)
				screenResult = screenResult + screenMin;
			else 
				screenResult = screenMax - (screenMin) - (screenResult - screenMin);

			return screenResult;
		}

		public virtual double getValue(int c) 
		{
			if (min == max || min > max)
				max = min + 1;
			if (!reverse)
				c -= screenMin;
			else 
				c = screenMax - c;
			double screenMinMax;
			double divisor=max-min;
			if (min<0 && max < 0)
				divisor=(min-max)*-1;
			screenMinMax = screenMaxMargin - screenMin;
			screenMinMax = c * divisor / screenMinMax;
			screenMinMax = screenMinMax + min;
			return screenMinMax;
		}
	}
}
