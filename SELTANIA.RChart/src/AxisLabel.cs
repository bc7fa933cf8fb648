using System.Drawing;
using System.Drawing.Text;

namespace SELTANIA.RChart
{
	/// <summary>
	/// This class defines a label to be printed in a axis.
	/// For colors see the Chart.Colorn values
	/// </summary>
	public class AxisLabel:ChartComponent 
	{
		/// <summary>
		/// color to paint the label
		/// </summary>
		public Color color;
		/// <summary>
		/// font string to paint the label
		/// </summary>
		public Font font=new Font(FontFamily.GenericSansSerif,12);
		/// <summary>
		/// boolean to determine if label should be printed vertically or horizontally
		/// </summary>
		public bool vertical=false;
		/// <summary>
		/// text to print
		/// </summary>
		public string title;
		/// <summary>
		/// for internal uso
		/// </summary>
		/// <param name="g">needed to couple with java devices</param>
		internal virtual void draw(Graphics g)
		{
		}
	}
}
