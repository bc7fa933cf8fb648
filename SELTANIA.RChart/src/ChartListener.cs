/*
 * Two callbacks receiving a Chart: one for painting with Graphics, one for an int event type.
 */
namespace SELTANIA.RChart
{
	public interface ChartListener
	{
		void  paintUserExit(Chart c, System.Drawing.Graphics g);
		void  chartEvent(Chart c, int type);
	}
}
