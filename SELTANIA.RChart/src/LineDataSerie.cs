using System.Drawing;

namespace SELTANIA.RChart
{
	/// <summary>
	/// A line series drawn by the line plotters (also read by the radar and 3D line plotters). It
	/// holds the line, vertical line, area fill and point styles and the value-label appearance.
	/// </summary>
	public class LineDataSerie : DataSerie
	{
		/// <summary>
		/// X value of the first point for the constructors that take only Y values.
		/// </summary>
		public static int startingXValue = 0;
		/// <summary>
		/// Style of the line; null draws no line, only the points.
		/// </summary>
		public LineStyle style;
		/// <summary>
		/// When set, a vertical line is drawn from each point down to the axis.
		/// </summary>
		public LineStyle vstyle = null;
		/// <summary>
		/// When set, the area under the line is filled (area charts).
		/// </summary>
		public FillStyle fillStyle = null;
		public bool drawPoint = false;
		public Color pointColor = Color.Black;
		/// <summary>
		/// Image drawn at each point instead of the square point.
		/// </summary>
		public Image icon = null;
		public Font valueFont = null;
		public Color valueColor = Color.Black;
		/// <summary>
		/// One of LinePlotter.TYPE_LINE, TYPE_B_SPLINES, TYPE_CUBIC_NATURAL, TYPE_LEAST_SQUARES_LINE.
		/// </summary>
		public int lineType = LinePlotter.TYPE_LINE;

		/// <summary>
		/// Creates an empty serie.
		/// </summary>
		public LineDataSerie()
		{
		}

		/// <summary>
		/// X values are startingXValue, startingXValue + 1 and so on.
		/// </summary>
		public LineDataSerie(RValue[] y, LineStyle s)
		{
			for(int i=0; i<y.GetLength(0); i++)
				addData(new RValue(startingXValue + i), y[i]);
			style = s;
		}
	}
}
