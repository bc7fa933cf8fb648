/*
 * Gives ChartListener empty hook bodies so subclasses override only the ones they need.
 */
namespace SELTANIA.RChart
{
	public class ChartAdapter : ChartListener
	{
		virtual public void  paintUserExit(Chart c, System.Drawing.Graphics g)
		{
		}
		
		virtual public void  chartEvent(Chart c, int type)
		{
		}
	}
}
