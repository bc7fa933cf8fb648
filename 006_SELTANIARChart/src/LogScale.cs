/*
 * Maps values to screen positions on a logarithmic axis of base scaleBase, and getValue maps back.
 * A value's share of the screen span is (log v - log min) / (log max - log min), taken in that
 * base.
 */
using System;

namespace SELTANIA.RChart
{
	/// <summary>
	/// Summary description for LogScale.
	/// </summary>
	public class LogScale : Scale
	{
		public double scaleBase = 2.0;

		public LogScale()
		{
		}


		public LogScale(int ma, int mi) 
		{
			max = ma;
			min = mi;
		}

		/// <summary>
		/// Values at or below zero, or below min, land at the min end. A min at or below zero
		/// counts as log 0, so the axis starts at 1. Example: base 2, min 1, max 16, screenMin 0
		/// and screenMaxMargin 400 put 4 at 2*400/4 = 200.
		/// </summary>
		public override int getScreenCoord(double v) 
		{
			
			int screenResult;
			double z = (System.Math.Log(max) / System.Math.Log(scaleBase));
			double mi = 0;
			if (min>0)
				mi = (System.Math.Log(min) / System.Math.Log(scaleBase));
			double d;
			if (v>0)
				d = (System.Math.Log(v) / System.Math.Log(scaleBase));
			else
				d=0;
			d-=mi;
			if (d<=0)
				d=0;
			screenResult = (int) (d * (screenMaxMargin - screenMin) / (z - mi));

			if (!reverse)
				screenResult = screenResult + screenMin;
			else 
				screenResult = screenMax - (screenMin) - (screenResult - screenMin);

			return screenResult;
		}


		public override double getValue(int c) 
		{
			if (!reverse)
				c -= screenMin;
			else 
				c = screenMax - c;
			double screenMinMax;
			double z = (System.Math.Log(max) / System.Math.Log(scaleBase));
			double mi = 0;
			if (min>0)
				mi = (System.Math.Log(min) / System.Math.Log(scaleBase));
			screenMinMax = screenMaxMargin - screenMin;
			double val = (c * (z-mi) / screenMinMax);
			val+=mi;
			val=System.Math.Pow(scaleBase,val);
			return val;
		}
	}
}
