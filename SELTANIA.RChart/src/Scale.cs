/*
 * Maps data values to screen pixels and back for an axis. Scale interpolates linearly from min to
 * max over screenMin..screenMaxMargin, and LogScale does the same on logarithms in base scaleBase.
 * With reverse set, coordinates are counted back from screenMax.
 */
namespace SELTANIA.RChart
{
	using System;
	
	/// <summary>
	/// The Scale class maintains a mapping from real values to screen coordinates for axis calculations and display.
	/// </summary>
	public class Scale{
		public double[] preferred_MaxMin_values = {-1000000,-500000,-100000,-50000,-10000,-5000,-1000,-500,-250,-100,-50,-35,-5,-1,-.5,-.1,0,.1,.5,1,5,10,25,50,100,250,500,1000,5000,10000,50000,100000,500000,1000000};
		public double max = -99999;
		public double min = 99999;
		public int screenMax;
		internal int screenMaxMargin;
		public int screenMin;
		
		public bool exactMaxValue=false;
		public bool exactMinValue=false;
		
		internal bool reverse = false;
		
		public Scale(){
			
		}
		public Scale(int ma, int mi){
			max=ma;
			min=mi;
		}
		
		public virtual int getScreenCoord(double v){
			int c;
			// An empty or inverted range is widened in place to min+1, which changes max for all
			// later calls.
			if(min==max || min>max)
				max=min+1;
				
			double mt = max-min;
			if(min<0 && max<0)
			  mt = (min-max)*-1;	
			c = screenMaxMargin-screenMin;
			// Example: min 0, max 100, screenMin 50, screenMaxMargin 450 and v 25 give 25*400/100
			// = 100, plus 50 = 150. The division result is truncated toward zero.
			c = (int)(((v-min)*c) / mt);
				
			if(reverse==false)
				c += screenMin;
			else c = screenMax - screenMin - c + screenMin;
			
			return c;
		}

		/// <summary>
		/// Inverse of getScreenCoord: takes off the screen offset, then scales pixels back into the
		/// value range.
		/// </summary>
		public virtual double getValue(int c){
			if(min==max || min>max)
				max=min+1;
			
			if(reverse==false)
				c -= screenMin;
			else c = screenMax - c;
			
			double v;
			double mt = max-min;
			if(min<0 && max<0)
			  mt = (min-max)*-1;	
			
			v = screenMaxMargin-screenMin;
			v = (c * mt) / v;
			v += min;
			
			return v;
		}
	}
	
	public class LogScale: Scale{
		public double scaleBase = 2;
		
		public LogScale(){
			
		}
		public LogScale(int ma, int mi){
			max=ma;
			min=mi;
		}		
		
		public override int getScreenCoord(double v){
		
			int c;
			
			
			double mt = System.Math.Log(max) / System.Math.Log(scaleBase);
			double mn = 0;
			
			// A min of zero or below is treated as log 0, that is value 1. Non-positive values and
			// values at or below the lower end map to the start of the axis.
			if(min>0)
				mn = System.Math.Log(min) / System.Math.Log(scaleBase);
			double ve;
			if(v>0)
				ve = System.Math.Log(v) / System.Math.Log(scaleBase);
			else ve = 0;
			
			ve = ve - mn;
			if(ve<=0)
			    ve =0;
			    
			c = screenMaxMargin-screenMin;
			// Example: base 2, min 1, max 1024 and 100 pixels: v = 32 gives ve 5 out of 10, which
			// is 50 pixels in.
			c = (int)((ve*c) / (mt-mn));
				
			if(reverse==false)
				c += screenMin;
			else c = screenMax - screenMin - c + screenMin;
			
			return c;
		}

		public override double getValue(int c){			
			
			if(reverse==false)
				c -= screenMin;
			else c = screenMax - c;
			
			double r;
			double mt = System.Math.Log(max) / System.Math.Log(scaleBase);
			double mn = 0;
			if(min>0)
				mn = System.Math.Log(min) / System.Math.Log(scaleBase);
			
			
			r = screenMaxMargin-screenMin;
			double st=c;
			st = (st*(mt-mn)) / r;
			st += mn;
			st = System.Math.Pow(scaleBase,st);
			return st;
		}		
		
	}
}
