    
    namespace SELTANIA.RChart 
    {    
    /// <summary>
    /// Unit codes stored in TargetZone.unitStart and unitEnd.
    /// </summary>
    public class IConstants {	/** represents user units */
	public static int UNIT_USER = 0;
	/** represents percentage */
	public static int UNIT_PERCENTAGE = 1;
	/** represents pixels */
	public static int UNIT_PIXELS = 2;
    }
    }
