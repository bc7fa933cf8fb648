using System.Drawing;
using System.Windows.Forms;

namespace SELTANIA.RChart
{
	/// <summary>
	/// Hosts a Chart, forwards mouse input to it and repaints on chart events.
	/// </summary>
	public class ChartControl : System.Windows.Forms.Control,ChartListener
	{
		Chart chart=null;
		ChartLoader loader=new ChartLoader();
		public bool changePointer=true;

		public ChartControl()
      {
         InitializeComponent();
         // A bar chart is shown until another chart is built or set.
         createDefaultChart();
      }
		public void createDefaultChart()
		{
			ChartLoader config=loader;
			config.clearParams();
			config.setParameter("TITLECHART","Default chart");
			config.setParameter("XLABEL","Axis label");
			config.setParameter("YLABEL","Y label");
			config.setParameter("XSCALE_MIN","0");
			config.setParameter("XSCALE_MAX","3.5");
			config.setParameter("YSCALE_MIN","-15");
			config.setParameter("BIG_TICK_INTERVALX","1");
			config.setParameter("BIG_TICK_INTERVALY","10");
			config.setParameter("XAXIS_LABELS","June|July|Aug.|Sept.|Oct.|Nov.|Dec.");
			config.setParameter("CERO_XAXIS","LINE");
			config.setParameter("YAXIS_INTEGER","TRUE");
			config.setParameter("SERIE_1","Series 1");
			config.setParameter("SERIE_2","Series 2");
			config.setParameter("SERIE_TYPE_1","BAR");
			config.setParameter("SERIE_TYPE_2","BAR");
			config.setParameter("SERIE_FONT_1","Arial|PLAIN|8");
			config.setParameter("SERIE_FONT_2","Arial|BOLD|8");
			config.setParameter("BOTTOM_MARGIN","0.18");
			config.setParameter("SERIE_DATA_2","-10|39|36");
			config.setParameter("SERIE_BORDER_TYPE_1","RAISED");
			config.setParameter("SERIE_BORDER_TYPE_2","RAISED");
			config.setParameter("SERIE_BAR_STYLE_1","ff00");
			config.setParameter("SERIE_BAR_STYLE_2","ff");
			config.setParameter("BARCHART_BARSPACE","1");
			config.setParameter("LEFT_MARGIN","0.15");
			config.setParameter("CHART_FILL","ffcc00");
			config.setParameter("SERIE_NEGATIVE_STYLE_2","RED");
			config.setParameter("YLABEL_VERTICAL","TRUE");
			config.setParameter("SERIE_DATA_1","50|45|30");
			config.setParameter("SERIE_FORMAT_1","0");
			buildChart();
			// Parameters are cleared after building so that later builds start empty.
			loader.clearParams();
		}

      /// <summary>
      /// Initialize the component
      /// </summary>
      private void InitializeComponent()
      {
			this.BackColor=Color.White;
      }

		/// <summary>
		/// The chart paints the whole area, so skipping the background avoids flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent) {
			// prevent the grid from flashing due to updates
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// The size is updated on every paint so the chart follows the control's size.
			updateSize();
			chart.paint(e.Graphics);
		}


		/// <summary>
		/// Ajusta el tama?o automatico al ser pintado
		/// *para el tama?o automatico
		/// </summary>
		private void updateSize()
		{
			chart.repaintAll=true;
			chart.setSize(this.Width,this.Height);
		}

		/// <summary>
		/// Retorna el grafico
		/// </summary>
		/// <returns></returns>
		public Chart getChart(){
			return chart;
		}

		/// <summary>
		/// Cambia el chart
		/// </summary>
		/// <param name="c"></param>
		public void setChart(Chart c)
		{
			// The control detaches itself from the old chart so it does not get that chart's
			// events any more.
			if (chart!=null)
				chart.removeChartListener(this);
			chart=c;
			// The chart must not be null.
			chart.addChartListener(this);
		}

		/// <summary>
		/// Retorna el configurador del chart
		/// </summary>
		/// <returns></returns>
		public ChartLoader getChartLoader()
		{
			return loader;
		}

		/// <summary>
		/// Crea el chart
		/// </summary>
		/// <returns></returns>
		public Chart buildChart()
		{
			if (chart!=null)
				chart.removeChartListener(this);
			chart = loader.buildChart();
			chart.addChartListener(this);
			updateSize();
			return chart;
		}


		/// <summary>
		/// Notifica del evento del mouse para el tip
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (chart!=null)
				chart.mouseMoved(e.X,e.Y);
		}


		/// <summary>
		/// Notifica del evento del mouse para el tip
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (chart!=null)
				chart.mouseClick();
		}

		public void paintUserExit(Chart c,Graphics g)
		{
		
		}

		/// <summary>
		/// Evento de chart
		/// </summary>
		/// <param name="c"></param>
		/// <param name="type"></param>
		public void chartEvent(Chart c,int type)
		{
			if (type==Chart.EVENT_TIP_UPDATE)
				this.Refresh();
			// The size is updated and the control repainted after the chart is updated.
			if (type==Chart.EVENT_AFTER_UPDATE){
				chart.setSize(this.ClientSize.Width,this.ClientSize.Height);
				this.Refresh();
			}
		}

	}
}
