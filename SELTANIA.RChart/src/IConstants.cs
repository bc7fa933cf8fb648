namespace SELTANIA.RChart
{
	/// <summary>
	/// Unit codes for zone positions, compared by value.
	/// </summary>
	public class IConstants
	{

		public static int UNIT_USER=0;//in percentage or user valu
		public static int UNIT_PERCENTAGE=1;
		public static int UNIT_PIXELS=2;

        public IConstants()
        {
        }

	
	}
}
