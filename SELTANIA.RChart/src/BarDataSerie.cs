/*
 * Holds one bar series: its inherited data points plus fills, border lines, border type,
 * value-label font and colour, and per-bar base values. The constructors load points through
 * addData, and the y-only form numbers x from zero.
 */
using System.Drawing;

namespace SELTANIA.RChart
{
	public class BarDataSerie : DataSerie
	{
		public FillStyle style;
		public LineStyle border;
		public FillStyle[] barStyles;
		public static int BORDER_NORMAL = 0;
		public static int BORDER_LOWERED = 1;
		public static int BORDER_RAISED = 2;
		public static int BORDER_NO = 3;
		public FillStyle negativeStyle = null;
		public LineStyle border2 = null;
		public LineStyle negativeborder = null;
		public LineStyle negativeborder2 = null;
		public Color valueColor = Color.Black;
		public Font valueFont = null;
		public int borderType = BORDER_NORMAL;
		public Vector barStart = new Vector();

		public BarDataSerie( FillStyle s ) 
		{
			style = s;
		}

		/// <summary>
		/// Appends each base value to barStart in array order; a null array adds nothing.
		/// </summary>
		public void addBarsBase(RValue[] b)
		{
			if( b==null)
				return;
			for(int i=0; i<b.GetLength(0);i++)
			{
				barStart.addElement(b[i]);
			}
		}

		/// <summary>
		/// x and y are read in parallel over the length of x, so y must be at least as long or
		/// indexing throws.
		/// </summary>
		public BarDataSerie( RValue[] x, RValue[] y, FillStyle s )
		{
			style = s;
			for( int i=0; i<x.GetLength(0); i++ )
			{
				addData( x[i], y[i] );
			}
		}

		public BarDataSerie( RValue[] y, FillStyle s )
		{
			for( int i=0; i<y.GetLength(0); i++ )
			{
				addData( new RValue(i), y[i] );
			}
				style = s;
		}


	}
}
