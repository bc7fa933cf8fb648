/*
 * Gives chart callers two hooks: painting over a finished chart, and reacting to chart events
 * identified by an integer type. ChartAdapter implements both as empty virtual methods, so a
 * subclass overrides only the one it needs.
 */
using System;
using System.Drawing;

namespace SELTANIA.RChart
{
/// <summary>
/// Create any custom exit painting on chart.
/// </summary>
public interface ChartListener
{
	/// <summary>
    /// This method is called after Chart has been painted.
    /// You can use it to draw anything over Chart.
	/// </summary>
    /// <param name="c">Chart</param>
    /// <param name="g">Graphics object.</param>
	void paintUserExit(Chart c,Graphics g);
	
	/// <summary>
	/// Create any custom operation when events are published in Chart.
	/// </summary>
	/// <param name="c">Chart</param>
    /// <param name="type">Type of the event.</param>
	void chartEvent(Chart c,int type);
}

/// <summary>
/// Adaptatere to ChartListener, make possible to implement only the desired method.
/// </summary>
public class ChartAdapter:ChartListener
{
    public virtual void paintUserExit(Chart c,Graphics g)
	{ }
	
	/// <summary>
	/// Does nothing unless overridden, so unhandled event types are ignored.
	/// </summary>
	public virtual void chartEvent(Chart c,int type)
	{ }
}

}
