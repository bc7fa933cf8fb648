/*
 * Holds one bar series (its points, added through DataSerie.addData) along with the fill, border,
 * value-label and per-bar styles that BarPlotter3D reads when it draws the bars.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
namespace SELTANIA.RChart 
{
	/// <summary>
	/// Represents a dataserie of the Bar plotter and all information related with the plot
	/// </summary>
	public class BarDataSerie: DataSerie
	{
		public FillStyle style;
		public FillStyle negativeStyle = null;
		public LineStyle border = null;
		public LineStyle border2 = null;
		public LineStyle negativeborder = null;
		public LineStyle negativeborder2 = null;
		public Color valueColor = Color.Black;
		public Font valueFont = null;
		/// <summary>
		/// This is a per-index fill that replaces style for bar c when the array is longer than c.
		/// </summary>
		public FillStyle[] barStyles;

		// Border Styles
		public static int BORDER_NORMAL = 0;
		public static int BORDER_LOWERED= 1;
		public static int BORDER_RAISED = 2;
		public static int BORDER_NO = 3;

		/// <summary>
		/// Only BORDER_NORMAL outlines every face; LOWERED and RAISED draw two edges with border2;
		/// any other value draws no border.
		/// </summary>
		public int borderType = BORDER_NORMAL;
		public Vector barStart = new Vector();

		public BarDataSerie(FillStyle s) { style = s; }
		public void addBarsBase (RValue[] b)
		{	
			if (b == null) return;

			for (int i=0; i < b.GetLength(0); i++)
				barStart.addElement(b[i]);
		}
		/// <summary>
		/// x and y are paired by index, so y must have at least as many entries as x.
		/// </summary>
		public BarDataSerie (RValue[] x, RValue[] y, FillStyle s)
		{
			style = s;
			// Create de DataSerie
			for (int i=0; i < x.GetLength(0); i++)
				addData(x[i], y[i]);
		}
		/// <summary>
		/// X values are the indexes, so three y values get x = 0, 1, 2.
		/// </summary>
		public BarDataSerie (RValue[] y, FillStyle s)
		{
			for (int i=0; i < y.GetLength(0); i++)
				addData(new RValue(i), y[i]);
			style = s;

		}
	}


}
