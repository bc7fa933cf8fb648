namespace SELTANIA.RChart {
	/**
	 *
	 * This class is used to store values por each axis
	 */
	public class RValue {
		/// <summary>
		/// Immutable holder for a single axis value.
		/// </summary>
		private double rvalue = 0;

		public RValue(double d) {
			rvalue = d;
		}

		public double getDouble() {
			return rvalue;	
		}
	}
}
