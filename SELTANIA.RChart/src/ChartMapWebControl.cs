/*
 * Writes an HTML image map for a chart rather than the chart image. On each render it loads
 * settings from paramFile or builds a default chart, applies name=value overrides, builds the
 * chart and paints it at the control's size onto a bitmap that is then discarded, and finally
 * writes the loader's map under MapName.
 */
namespace SELTANIA.RChart
{
	using System;
	using System.Web;
	using System.Drawing;
	using System.ComponentModel;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Web control representing a Chart Map
	/// </summary>
	public class ChartMapWebControl: WebControl
	{

		private string m_paramFile= "";
		private string [] m_parameters = new string[0];
		
		private string m_chartMap = "CHARTMAP";
		private ChartLoader loader = new ChartLoader();

		public ChartMapWebControl(): base()
		{
			// This default pixel size sets both the chart size and the drawing bitmap in Render.
			Width = 400;
			Height = 400;
		}

		public Chart getChart()
		{
			return loader.gChart;
		}

		[
			Category("Misc"),
			Description("Name of the map")
		]
		public string MapName 
		{
			get { return m_chartMap;}
			set { m_chartMap = value;}
		}

		[
			Category("Data"),
			Description("Parameters file")
		]
		public string paramFile
		{
			get { return m_paramFile;}		
			set {m_paramFile=value;}
		}


		public ChartLoader getChartLoader()
		{
			return loader;
		}


		public void setChartLoader(ChartLoader l)
		{
			loader = l;
		}

		/// <summary>
		/// Method responsible for the control rendering on client
		/// </summary>
		protected override void Render(HtmlTextWriter writer) 
		{


			if (m_paramFile.Length > 0)
				loader.loadFromFile(m_paramFile, true);
			else
				ChartWebControl.createDefaultChart(loader);

			// Change some settings
			int i, j;
			if (m_parameters != null)				
			{
				for (i=0; i < m_parameters.GetLength(0); i++)
				{
					// Only entries with a name before the first '=' are applied, so "a=b=c" sets a
					// to "b=c" and entries lacking '=' or starting with it are skipped.
					j = m_parameters[i].IndexOf("=");					
					if (j>0) 
						loader.setParameter(m_parameters[i].Substring(0, j), m_parameters[i].Substring(j+1));
				}
			}
			loader.buildChart();
			loader.gChart.setSize ((int) Width.Value, (int) Height.Value);

			// Painting runs only for its effects on the chart, since the bitmap is disposed
			// unused.
			using (Bitmap b = new Bitmap((int)Width.Value, (int)Height.Value))
			using (Graphics g = Graphics.FromImage(b))
				loader.gChart.paint (g);

			writer.Write(loader.getHTMLImageMap(m_chartMap));
		}

		
	}

}
