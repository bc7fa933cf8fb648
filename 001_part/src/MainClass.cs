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
		ChartLoader loader = new ChartLoader();

		//Titulo de la grafica
		loader.setParameter("TITLECHART", "UHUH");

		//Mostrar la leyenda
		loader.setParameter("LEGEND", "TRUE");

		/********* SERIE 1 PIE *****************/

		//El identificador de la serie seria 'Pie'
		loader.setParameter("SERIE_1", "Pie");

		//Es de tipo PIE
		loader.setParameter("SERIE_TYPE_1", "PIE");

		//Colores para cada una de los sectores de la torta
		loader.setParameter("PIE_STYLE_1", "BD3908");
		// Each PIE_STYLE_n gives the colour of slice n, in the same order as SERIE_DATA_1.
		loader.setParameter("PIE_STYLE_2", "FFCE00");
		// Adding a slice to SERIE_DATA_1 means adding a matching style and name entry with the
		// next index.
		loader.setParameter("PIE_STYLE_3", "00BD00");
		// Colours are written as six hex digits without a leading hash.
		loader.setParameter("PIE_STYLE_4", "10639C");
		// Five colours match the five values in SERIE_DATA_1, so every slice has its own colour.
		loader.setParameter("PIE_STYLE_5", "63639C");

		//Nombre de cada uno de los sectores de la torta
		//Se usan para etiquetas porcentajes, porcentajes y leyendas
		loader.setParameter("PIE_NAME_1", "Texas");
		// PIE_NAME_n must stay aligned with PIE_STYLE_n and the data values; the fifth value takes
		// the fifth name.
		loader.setParameter("PIE_NAME_2", "New York");
		// With five equal values of 17 (total 85), every slice shows 17 (20%) in the label.
		loader.setParameter("PIE_NAME_3", "California");
		loader.setParameter("PIE_NAME_4", "Maine");
		loader.setParameter("PIE_NAME_5", "Washington");

		//Formato de las etiquetas de cada sector
		//Valor y porcentaje
		loader.setParameter("PIE_LABEL_FORMAT", "#VALUE# (#PERCENTAGE#)");

		//Datos de cada sector
		loader.setParameter("SERIE_DATA_1", "17|17|17|17|17");
		
		//Fuente de la serie
		loader.setParameter("SERIE_FONT_1", "ARIAL|BOLD|8");

		//Tips de cada sector
		loader.setParameter("SERIE_TIPS_1", "Click to see PRODUCT sales by continent|" +
		                   "Click to see SERVICES sales by continent|" +
						   "Click to see OTHER sales by continent");

		//Los links a cada uno de los sectores
		loader.setParameter("SERIE_LINKS_1", "ChartDrillDown.aspx?DATA=subpiechart1.txt|" +
		                   "ChartDrillDown.aspx?DATA=subpiechart1.txt|" +
						   "ChartDrillDown.aspx?DATA=subpiechart1.txt");

		//Mostrar los tips de los elementos de la grafica
		loader.setParameter("CHART_SHOW_TIPS", "true");

		//Usar Javascript para atender eventos
		loader.setParameter("CHART_JAVASCRIPT_EVENTS", "true");


		//Cada uno de los valores de una serie bidimensional es separado
		//Incluso los valores máximos y minimos de la misma serie
		loader.setParameter("SERIE_TOGETHER_1", "true|false|true|true|true|true");

		//Dise?o del borde de la grafica
		loader.setParameter("CHART_BORDER", "0.2|WHITE|LINE");

		//Color del frente de la grafica
		loader.setParameter("CHART_FILL", "WHITE");

		//Color del borde de la leyenda
		loader.setParameter("LEGEND_BORDER", "0.2|BLACK|LINE");

		//Dibujar la leyenda hacia abajo
		loader.setParameter("LEGEND_VERTICAL", "true");

		//Posicion de la leyenda
		loader.setParameter("LEGEND_POSITION", "TOP");

		//Color del frente de la leyenda
		loader.setParameter("LEGEND_FILL", "WHITE");

		//Indica que la grafica de torta es 3D
		loader.setParameter("PIECHART_3D", "true");

		//Indica la relacion radio ancho de la grafica de torta
		loader.setParameter("PIECHART_RADIUS", "1.2");

		//Construir la grafica
		Chart c = loader.buildChart();

		//Cambiar su tamaño
		c.setSize(400, 400);
	}
}
