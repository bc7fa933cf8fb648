using System;

namespace SELTANIA.RChart
{

	/// <summary>
	/// Double value to used on series
	/// </summary>
	public class RValue
	{
		/// <summary>
		/// Immutable wrapper around a double.
		/// </summary>
		double rvalue=0;
		
		/// <summary>
		/// Constructor method
		/// </summary>
		/// <param name="d">double value</param>
		public RValue(double d)
		{
			rvalue=d;
		}

		/// <summary>
		/// Obtain the double value
		/// </summary>
		/// <returns></returns>
		public double getDouble()
		{
			return rvalue;
		}
	}
	
}
