/*
 * Starts the application by running a ChartViewer window as the main form.
 */
using System.Windows.Forms;
using SELTANIA.RChart;

internal class MainClass
{
	public static void Main(string[] args)
	{
		Application.Run(new ChartViewer());
	}
}
