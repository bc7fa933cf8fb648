/*
 * Main runs the chart viewer window until it closes, then fills a ChartLoader with parameters for
 * a five-slice 3D pie chart, builds that chart and sizes it. Application.Run blocks, so the loader
 * code starts only after the window has been shut.
 */
using System;
using System.Windows.Forms;
using SELTANIA.RChart;

/**
 * CHART EXAMPLES (MAIN CLASS)
 */
class MainClass
{
  [STAThread]
	public static void Main(string[] args)
	{
        System.Windows.Forms.Application.Run(new ChartViewer());
        //// UHUH
        ChartLoader loader = new ChartLoader();
        // Each setParameter call stores one named setting as text. Settings with several values
        // separate them with '|', as in the five names and five colours that go with the five
        // values of SERIE_DATA_1.
        loader.setParameter("TITLECHART", "UHUH");
        loader.setParameter("LEGEND", "TRUE");
        loader.setParameter("SERIE_1", "Pie");
        loader.setParameter("SERIE_TYPE_1", "PIE");
        loader.setParameter("PIE_STYLE_1", "BD3908");
        loader.setParameter("PIE_STYLE_2", "FFCE00");
        loader.setParameter("PIE_STYLE_3", "00BD00");
        loader.setParameter("PIE_STYLE_4", "10639C");
        loader.setParameter("PIE_STYLE_5", "63639C");
        loader.setParameter("PIE_NAME_1", "Texas");
        loader.setParameter("PIE_NAME_2", "New York");
        loader.setParameter("PIE_NAME_3", "California");
        loader.setParameter("PIE_NAME_4", "Maine");
        loader.setParameter("PIE_NAME_5", "Washington");
        loader.setParameter("PIE_LABEL_FORMAT", "#VALUE# (#PERCENTAGE#)");

        // All five slices get the value 17, so each one is a fifth of the pie.
        loader.setParameter("SERIE_DATA_1", "17|17|17|17|17");
        loader.setParameter("SERIE_FONT_1", "ARIAL|BOLD|8");
        loader.setParameter("SERIE_TIPS_1", "Click to see PRODUCT sales by continent|Click to see SERVICES sales by continent|Click to see OTHER sales by continent");
        loader.setParameter("SERIE_LINKS_1", "ChartDrillDown.aspx?DATA=subpiechart1.txt|ChartDrillDown.aspx?DATA=subpiechart1.txt|ChartDrillDown.aspx?DATA=subpiechart1.txt");
        loader.setParameter("CHART_SHOW_TIPS", "true");
        loader.setParameter("CHART_JAVASCRIPT_EVENTS", "true");
        loader.setParameter("SERIE_TOGETHER_1", "true|false|true|true|true|true");

        loader.setParameter("CHART_BORDER", "0.2|WHITE|LINE");
        loader.setParameter("CHART_FILL", "WHITE");
        loader.setParameter("LEGEND_BORDER", "0.2|BLACK|LINE");
        loader.setParameter("LEGEND_VERTICAL", "true");
        loader.setParameter("LEGEND_POSITION", "TOP");
        loader.setParameter("LEGEND_FILL", "WHITE");
        loader.setParameter("PIECHART_3D", "true");
        loader.setParameter("PIECHART_RADIUS", "1.2");
       

        // buildChart turns the stored settings into a Chart object, and setSize then makes it 400
        // by 400.
        Chart c = loader.buildChart();
        c.setSize(400, 400);
	}
}
