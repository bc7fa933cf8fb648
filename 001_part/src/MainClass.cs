using System.Windows.Forms;
using SELTANIA.RChart;

/// <summary>
/// Entry point: shows the designer window first, then configures and builds a pie chart from string
/// parameters.
/// </summary>
class MainClass {

	/// <summary>
	/// Windows Forms needs a single-threaded apartment on the thread that runs the message loop.
	/// </summary>
	[System.STAThread]
	public static void Main(string[] args) {

		//La ventana que muestra el diseñador
		Application.Run(new ChartViewer());

		//Crear un grafico desde codigo
		ChartLoader chart = new ChartLoader();

		//Titulo de la grafica
		chart.setParameter("TITLECHART", "UHUH");

		//Mostrar la leyenda
		chart.setParameter("LEGEND", "TRUE");

		/********* SERIE 1 PIE *****************/

		//El identificador de la serie seria 'Pie'
		chart.setParameter("SERIE_1", "Pie");

		//Es de tipo PIE
		chart.setParameter("SERIE_TYPE_1", "PIE");

		//Colores para cada una de los sectores de la torta
		chart.setParameter("PIE_STYLE_1", "BD3908");
		// Each PIE_STYLE_n gives the colour of slice n, in the same order as SERIE_DATA_1.
		chart.setParameter("PIE_STYLE_2", "FFCE00");
		// Adding a slice to SERIE_DATA_1 means adding a matching style and name entry with the
		// next index.
		chart.setParameter("PIE_STYLE_3", "00BD00");
		// Colours are written as six hex digits without a leading hash.
		chart.setParameter("PIE_STYLE_4", "10639C");
		// Five colours match the five values in SERIE_DATA_1, so every slice has its own colour.
		chart.setParameter("PIE_STYLE_5", "63639C");

		//Nombre de cada uno de los sectores de la torta
		//Se usan para etiquetas porcentajes, porcentajes y leyendas
		chart.setParameter("PIE_NAME_1", "Texas");
		// PIE_NAME_n must stay aligned with PIE_STYLE_n and the data values; the fifth value takes
		// the fifth name.
		chart.setParameter("PIE_NAME_2", "New York");
		// With five equal values of 17 (total 85), every slice shows 17 (20%) in the label.
		chart.setParameter("PIE_NAME_3", "California");
		chart.setParameter("PIE_NAME_4", "Maine");
		chart.setParameter("PIE_NAME_5", "Washington");

		//Formato de las etiquetas de cada sector
		//Valor y porcentaje
		chart.setParameter("PIE_LABEL_FORMAT", "#VALUE# (#PERCENTAGE#)");

		//Datos de cada sector
		chart.setParameter("SERIE_DATA_1", "17|17|17|17|17");
		
		//Fuente de la serie
		chart.setParameter("SERIE_FONT_1", "ARIAL|BOLD|8");

		//Tips de cada sector
		chart.setParameter("SERIE_TIPS_1", "Click to see PRODUCT sales by continent|" +
		                   "Click to see SERVICES sales by continent|" +
						   "Click to see OTHER sales by continent");

		//Los links a cada uno de los sectores
		chart.setParameter("SERIE_LINKS_1", "ChartDrillDown.aspx?DATA=subpiechart1.txt|" +
		                   "ChartDrillDown.aspx?DATA=subpiechart1.txt|" +
						   "ChartDrillDown.aspx?DATA=subpiechart1.txt");

		//Mostrar los tips de los elementos de la grafica
		chart.setParameter("CHART_SHOW_TIPS", "true");

		//Usar Javascript para atender eventos
		chart.setParameter("CHART_JAVASCRIPT_EVENTS", "true");


		//Cada uno de los valores de una serie bidimensional es separado
		//Incluso los valores máximos y minimos de la misma serie
		chart.setParameter("SERIE_TOGETHER_1", "true|false|true|true|true|true");

		//Dise?o del borde de la grafica
		chart.setParameter("CHART_BORDER", "0.2|WHITE|LINE");

		//Color del frente de la grafica
		chart.setParameter("CHART_FILL", "WHITE");

		//Color del borde de la leyenda
		chart.setParameter("LEGEND_BORDER", "0.2|BLACK|LINE");

		//Dibujar la leyenda hacia abajo
		chart.setParameter("LEGEND_VERTICAL", "true");

		//Posicion de la leyenda
		chart.setParameter("LEGEND_POSITION", "TOP");

		//Color del frente de la leyenda
		chart.setParameter("LEGEND_FILL", "WHITE");

		//Indica que la grafica de torta es 3D
		chart.setParameter("PIECHART_3D", "true");

		//Indica la relacion radio ancho de la grafica de torta
		chart.setParameter("PIECHART_RADIUS", "1.2");

		//Construir la grafica
		Chart chart1 = chart.buildChart();

		//Cambiar su tamaño
		chart1.setSize(400, 400);
	}
}
