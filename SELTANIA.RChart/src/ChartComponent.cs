using System.Drawing.Text;

namespace SELTANIA.RChart
{
	/// <summary>
	/// This class is the base class for the chart elemtents.All the component of the chart extend from here: scales, axis, plotters, labels, etc. 
	/// </summary>
	public class ChartComponent 
	{
		/// <summary>
		/// x position of the component
		/// </summary>
		public int x;
		/// <summary>
		/// y position of the component
		/// </summary>
		public int y;
		/// <summary>
		/// height of the component
		/// </summary>
		public int height;
		/// <summary>
		/// with of the component
		/// </summary>
		public int width;
		/// <summary>
		/// reference to the chart in which this component belongs to.
		/// </summary>
		public Chart chart;
		/// <summary>
		/// creates a char component.Initially all attributtes are 0.
		/// </summary>
		public ChartComponent()
		{
		}
	}
}
