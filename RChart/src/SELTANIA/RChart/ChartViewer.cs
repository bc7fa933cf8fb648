/*
 * A Windows Forms window shows one chart in a ChartControl and offers two example menus: the first
 * is mostly built in code by ChartExamples, the second mostly from parameter files read by the
 * panel's ChartLoader. Each example click reaches loadNewChart, which stops the current updater
 * and picks a builder by comparing the sender with each item field. It then adds listeners for
 * some examples, installs the chart and starts its updater where needed. The panel's loader is
 * shared, and each chart built from parameters clears or replaces its settings before
 * panel.buildChart. The adapters react to chart events by showing a clicked point, opening a
 * sub-pie or regenerating realtime data.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;



namespace SELTANIA.RChart
{
	/// <summary>
	/// The form holds one ChartControl that fills its client area. Every menu action reads or
	/// replaces the chart in that panel, and the panel's ChartLoader is reused for each chart built
	/// from parameters.
	/// </summary>
	public class ChartViewer : System.Windows.Forms.Form
	{
		private ChartControl panel; // The panel where chart is drawn

        /// <summary>
        /// Every menu item is created along with the form; CreateMainMenu gives the items their
        /// text, nests them and hooks up their Click events.
        /// </summary>
        private System.Windows.Forms.MainMenu mainMenu1 = new System.Windows.Forms.MainMenu();
        private System.Windows.Forms.MenuItem menuFile = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExamples = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExamples2 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuLoad = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuSave = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExit = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample0 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample1 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample3 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample4 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample5 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample6 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample7 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample8 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample9 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample10 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample11 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample12 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample13 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample14 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample15 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_0 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_1 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_2 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_3 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_4 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_5 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_6 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_7 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_8 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_9 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_10 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_11 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_12 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_13 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_14 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_15 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_16 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_17 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_18 = new System.Windows.Forms.MenuItem();
        private System.Windows.Forms.MenuItem menuExample2_19 = new System.Windows.Forms.MenuItem();


		/// <summary>
		/// The order matters: InitializeComponent creates the panel that the menu handlers and
		/// createDefaultChart use, so the default chart can only be built after it.
		/// </summary>
		public ChartViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            CreateMainMenu();

            createDefaultChart();
		}

        /// <summary>
        /// The panel and the client area both start at 550 by 450 pixels, and OnResize keeps them
        /// the same size afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel = new SELTANIA.RChart.ChartControl();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(550, 450);
            this.panel.TabIndex = 0;
            // 
            // ChartViewer
            // 
            this.ClientSize = new System.Drawing.Size(550, 450);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.panel});
            this.Text = "Chart viewer";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// All example items share menuExample_Click, and loadNewChart tells them apart only by
        /// comparing the sender with each field. Adding an example therefore takes a field, its
        /// text, an Add call, the Click hookup and a matching branch in loadNewChart.
        /// </summary>
        public void CreateMainMenu()
        {
            //// Menus 0

            this.menuLoad.Text = "Load Chart";
            this.menuSave.Text = "Save Png";
            this.menuExit.Text = "Quit";
            this.menuFile.Text = "File";

            this.menuExamples.Text = "API Examples";
            this.menuExamples2.Text = "Chart Loader Examples";

            // Menus 2

            this.menuExample0.Text = "Bars, scroll, tips ...";
            this.menuExample1.Text = "Linechart (clipped)";
            this.menuExample2.Text = "Horiz. Bars";
            this.menuExample3.Text = "Piechart";
            this.menuExample4.Text = "Piechart 3D";
            this.menuExample5.Text = "Areachart (transparency)";
            this.menuExample6.Text = "Barchart";
            this.menuExample7.Text = "Stackbars";
            this.menuExample8.Text = "Barchart 3D";
            this.menuExample9.Text = "Linechart 3D";
            this.menuExample10.Text = "Combined";
            this.menuExample11.Text = "OCHL";
            this.menuExample12.Text = "Radarchart";
            this.menuExample13.Text = "Bubblechart";
            this.menuExample14.Text = "Max./Min.";
            this.menuExample15.Text = "Curves";

            this.menuExample2_0.Text = "Target zones";
            this.menuExample2_1.Text = "Pattern filling and labels";
            this.menuExample2_2.Text = "Several Y axis and zones";
            this.menuExample2_3.Text = "Stacked charts";
            this.menuExample2_4.Text = "4 charts";
            this.menuExample2_5.Text = "Combined (with 2 Y axis and position tip)";
            this.menuExample2_6.Text = "Curves";
            this.menuExample2_7.Text = "Realtime (with time axis)";
            this.menuExample2_8.Text = "Scatterchart (with frame axis)";
            this.menuExample2_9.Text = "Drill down piechart";

            this.menuExample2_10.Text = "Barchart with labels and images";
            this.menuExample2_11.Text = "Radarchart";
            this.menuExample2_12.Text = "Linechart with null values";
            this.menuExample2_13.Text = "Barchart";
            this.menuExample2_14.Text = "X Axis on top (with Tips)";
            this.menuExample2_15.Text = "Linechart (clickable points)";
            this.menuExample2_16.Text = "Areachart (log scale and gradient filling)";
            this.menuExample2_17.Text = "Areachart (multiline axis labels)";
            this.menuExample2_18.Text = "Events (dates on axis)";
            this.menuExample2_19.Text = "Linechart 3D (rotated scale labels)";




            // Items appear in their submenu in the order they are added here.
            this.menuExamples.MenuItems.Add(menuExample0);
            this.menuExamples.MenuItems.Add(menuExample1);
            this.menuExamples.MenuItems.Add(menuExample2);
            this.menuExamples.MenuItems.Add(menuExample3);
            this.menuExamples.MenuItems.Add(menuExample4);
            this.menuExamples.MenuItems.Add(menuExample5);
            this.menuExamples.MenuItems.Add(menuExample6);
            this.menuExamples.MenuItems.Add(menuExample7);
            this.menuExamples.MenuItems.Add(menuExample8);
            this.menuExamples.MenuItems.Add(menuExample9);
            this.menuExamples.MenuItems.Add(menuExample10);
            this.menuExamples.MenuItems.Add(menuExample11);
            this.menuExamples.MenuItems.Add(menuExample12);
            this.menuExamples.MenuItems.Add(menuExample13);
            this.menuExamples.MenuItems.Add(menuExample14);
            this.menuExamples.MenuItems.Add(menuExample15);

            this.menuExamples2.MenuItems.Add(menuExample2_0);
            this.menuExamples2.MenuItems.Add(menuExample2_1);
            this.menuExamples2.MenuItems.Add(menuExample2_2);
            this.menuExamples2.MenuItems.Add(menuExample2_3);
            this.menuExamples2.MenuItems.Add(menuExample2_4);
            this.menuExamples2.MenuItems.Add(menuExample2_5);
            this.menuExamples2.MenuItems.Add(menuExample2_6);
            this.menuExamples2.MenuItems.Add(menuExample2_7);
            this.menuExamples2.MenuItems.Add(menuExample2_8);
            this.menuExamples2.MenuItems.Add(menuExample2_9);
            this.menuExamples2.MenuItems.Add(menuExample2_10);
            this.menuExamples2.MenuItems.Add(menuExample2_11);
            this.menuExamples2.MenuItems.Add(menuExample2_12);
            this.menuExamples2.MenuItems.Add(menuExample2_13);
            this.menuExamples2.MenuItems.Add(menuExample2_14);
            this.menuExamples2.MenuItems.Add(menuExample2_15);
            this.menuExamples2.MenuItems.Add(menuExample2_16);
            this.menuExamples2.MenuItems.Add(menuExample2_17);
            this.menuExamples2.MenuItems.Add(menuExample2_18);
            this.menuExamples2.MenuItems.Add(menuExample2_19);
            // Menus 1

            this.mainMenu1.MenuItems.Add(menuFile);
            this.mainMenu1.MenuItems.Add(menuExamples);
            this.mainMenu1.MenuItems.Add(menuExamples2);

            this.menuFile.MenuItems.Add(this.menuLoad);
            this.menuFile.MenuItems.Add(this.menuSave);
            this.menuFile.MenuItems.Add(this.menuExit);


            this.menuLoad.Click += new System.EventHandler(this.menuLoad_Click);
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);


            this.menuExample0.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample1.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample3.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample4.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample5.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample6.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample7.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample8.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample9.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample10.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample11.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample12.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample13.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample14.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample15.Click += new System.EventHandler(this.menuExample_Click);

            this.menuExample2_0.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_1.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_2.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_3.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_4.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_5.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_6.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_7.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_8.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_9.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_10.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_11.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_12.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_13.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_14.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_15.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_16.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_17.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_18.Click += new System.EventHandler(this.menuExample_Click);
            this.menuExample2_19.Click += new System.EventHandler(this.menuExample_Click);
            // The menu bar appears on the form once mainMenu1 is assigned to Menu.
            this.Menu = mainMenu1;
        }
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);

            // The panel takes the whole new client area, so the chart grows and shrinks with the
            // window. Refresh then repaints it at that size.
            panel.Size = new System.Drawing.Size(this.ClientSize.Width, this.ClientSize.Height);

            this.Refresh();
        }
		
		private void menuExample_Click(object sender, System.EventArgs e) 
		{
            // A null file name leaves the choice of chart to the sender alone.
            loadNewChart(sender, null);
        }

        /// <summary>
        /// sender is a menu item or null, and chartfile is a path or null. AdapterDrillDown calls
        /// this with a null sender and a sub-pie file, so no sender branch matches and the chart
        /// comes from the file.
        /// </summary>
        public void loadNewChart(object sender,string chartfile)
        {
            Chart ch = null;
            // The old chart's updater is stopped before the swap, so a realtime chart doesn't keep
            // rebuilding after another chart replaces it; panel.buildChart replaces the panel's
            // chart, so this must run before any chart is built.
            panel.getChart().stopUpdater();
            // The first example skips the ch path: createDefaultChart builds straight into the
            // panel, so the listener, setChart and updater steps in the else block are not
            // reached.
            if (sender == menuExample0)
            {
            createDefaultChart();
            this.Refresh();

            }
            else
            {

            // Each item is its own object, so at most one of these reference checks can match. The
            // first group builds its charts in code through ChartExamples.
            if (sender == menuExample1) ch = ChartExamples.Example1();
            if (sender == menuExample2) ch = ChartExamples.Example2();
            if (sender == menuExample3) ch = ChartExamples.Example3();
            if (sender == menuExample4) ch = ChartExamples.Example4();

            if (sender == menuExample5) ch = ChartExamples.Example5();
            if (sender == menuExample6) ch = ChartExamples.Example6();
            if (sender == menuExample7) ch = ChartExamples.Example7();
            if (sender == menuExample8) ch = ChartExamples.Example8();
            if (sender == menuExample9) ch = ChartExamples.Example9();
            if (sender == menuExample10) ch = ChartExamples.Example10();
            if (sender == menuExample11) ch = ChartExamples.Example11();

            if (sender == menuExample12) ch = ChartExamples.Example12();
            if (sender == menuExample13) ch = ChartExamples.Example13();
            if (sender == menuExample14) ch = ChartExamples.Example14();
            if (sender == menuExample15) ch = ChartExamples.Example15();


            // The second group goes through loadChartFromFile, which clears the shared loader
            // before reading each file, so no setting carries over from one example into the next.
            if (sender == menuExample2_0) ch = loadChartFromFile("examples2\\targetZones.txt");
            if (sender == menuExample2_1) ch = loadChartFromFile("examples2\\patternFilling.txt");
            if (sender == menuExample2_2) ch = loadChartFromFile("examples2\\MultiAxis.txt");
            if (sender == menuExample2_3) ch = loadChartFromFile("examples2\\StackedMultiAxis.txt");

            if (sender == menuExample2_4) ch = loadChartFromFile("examples2\\MultiCharts.txt");
            if (sender == menuExample2_5) ch = loadChartFromFile("examples2\\combined2Positions.txt");
            if (sender == menuExample2_6) ch = loadChartFromFile("examples2\\areaCurves.txt");
            // The realtime example loads its file, then overwrites the start date and both data
            // series with values made from the clock before building. As a result, the first
            // picture already shows current data.
            if (sender == menuExample2_7)
            {
                ChartLoader loader = panel.getChartLoader();
                loader.clearParams();

                loader.loadFromFile("examples2\\realtime.txt", true);
                AdapterRealtime.createRealtimedata(loader);
                ch = panel.buildChart();
            }
            if (sender == menuExample2_8) ch = loadChartFromFile("examples2\\scatterChart.txt");
            if (sender == menuExample2_9) ch = loadChartFromFile("examples2\\PieDrillDown.txt");

            if (sender == menuExample2_10) ch = loadChartFromFile("examples2\\barImages.txt");
            if (sender == menuExample2_11) ch = loadChartFromFile("examples2\\radarChart.txt");
            if (sender == menuExample2_12) ch = loadChartFromFile("examples2\\linechartNULLS.txt");
            if (sender == menuExample2_13) ch = loadChartFromFile("examples2\\barChart.txt");
            if (sender == menuExample2_14) ch = loadChartFromFile("examples2\\axisOnTop.txt");
            if (sender == menuExample2_15) ch = loadChartFromFile("examples2\\linechart.txt");
            if (sender == menuExample2_16) ch = loadChartFromFile("examples2\\areaChartLog.txt");
            if (sender == menuExample2_17) ch = loadChartFromFile("examples2\\areaChart.txt");
            if (sender == menuExample2_18) ch = loadChartFromFile("examples2\\event.txt");
            if (sender == menuExample2_19) ch = loadChartFromFile("examples2\\linechart3D.txt");
            // This check comes after all the sender checks, so a given file name replaces whatever
            // a menu branch built.
            if(chartfile!=null) ch=loadChartFromFile( chartfile );

            // Add listeners
            if (sender == menuExample2_15)
            {
                // The clickable-points example gets a listener that reports the clicked point;
                // selection is turned on and the panel's changePointer flag is set.
                ch.addChartListener(new MyChartAdapter(ch));
                ch.activateSelection = true;
                panel.changePointer = true;
            }
            if (sender == menuExample2_9)
            {
                // The drill-down listener keeps this form, so a click on a slice can call
                // loadNewChart with a sub-chart file.
                ch.addChartListener(new AdapterDrillDown(ch, this));
                ch.activateSelection = true;
                panel.changePointer = true;
            }
            // The realtime adapter recomputes both series from the clock before every update.
            if (sender == menuExample2_7) ch.addChartListener(new AdapterRealtime(ch));

            // ch stays null when no branch matched. In that case the current chart stays in the
            // panel, with its updater already stopped.
            if (ch != null)
            {
                panel.setChart(ch);
                this.Refresh();
            }
            // The updater starts only after setChart, and only for the two examples whose
            // listeners handle EVENT_BEFORE_UPDATE.
            if (sender == menuExample2_7 || sender == menuExample2_15) ch.startUpdater();
            }
        }
        private void menuSave_Click(object sender, System.EventArgs e)
        {
            // Writes the chart now in the panel in PNG format to chart.png, then confirms with a
            // message box.
            panel.getChart().saveToFile("chart.png", "PNG");
            MessageBox.Show("Chart saved to chart.png");
        }
        private void menuLoad_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = Environment.CurrentDirectory;
            dialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            // FilterIndex counts from 1, so 2 preselects the "All files" entry.
            dialog.FilterIndex = 2;
            dialog.RestoreDirectory = true;

            // Nothing changes when the dialog is cancelled.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = dialog.FileName;

                ChartLoader loader = panel.getChartLoader();
                // The shown chart's updater is stopped as in loadNewChart. No listener is added
                // and no updater is started for a chart loaded this way.
                panel.getChart().stopUpdater();
                // Clear=true drops the loader's earlier parameters, so a file that omits a setting
                // doesn't keep the value from the chart shown before.
                loader.loadFromFile(fileName, true);
                // The return value is dropped because the panel keeps the chart that buildChart
                // makes, which createDefaultChart relies on as well.
                panel.buildChart();
                this.Refresh();
            }
        }
        private void menuExit_Click(object sender, System.EventArgs e)
        {
            // Closing the main form ends the message loop, so MainClass goes on after Run; a
            // running updater thread would keep the process alive, so it is stopped first.
            panel.getChart().stopUpdater();
            Close();
        }
		
		
		/// <summary>
		/// Clears the shared loader, reads the file into it, builds in the panel and returns what
		/// panel.buildChart returns. loadNewChart then hands that chart to setChart.
		/// </summary>
		public Chart loadChartFromFile( string file )
		{
			ChartLoader loader=panel.getChartLoader();
			loader.clearParams();
			loader.loadFromFile(file,true);
			
			return panel.buildChart();
		}

		/// <summary>
		/// Builds the startup chart: two bar series, Products and Services, with five values each
		/// plus tips and links on the points. The settings are written into the panel's shared
		/// loader after clearing it.
		/// </summary>
		public void createDefaultChart()
		{
		ChartLoader loader=panel.getChartLoader();
		loader.clearParams();

		loader.setParameter("TITLECHART", "Sales 2002");
		loader.setParameter("XLABEL", "Month");
		loader.setParameter("YLABEL", "Million $");
		loader.setParameter("XSCALE_MIN", "0");
		loader.setParameter("XSCALE_MAX", "5.5");
		// A floor of -15 leaves room below zero for the only negative value, the -10 of
		// SERIE_DATA_2, whose series also gets SERIE_NEGATIVE_STYLE_2.
		loader.setParameter("YSCALE_MIN", "-15");
		loader.setParameter("BIG_TICK_INTERVALX", "1");
		loader.setParameter("BIG_TICK_INTERVALY", "10");
		loader.setParameter("XAXIS_LABELS", "June|July|Aug.|Sept.|Oct.|Nov.|Dec.");
		loader.setParameter("CERO_XAXIS", "LINE");
		loader.setParameter("YAXIS_INTEGER", "TRUE");
		loader.setParameter("SERIE_1", "Products");
		loader.setParameter("SERIE_2", "Services");
		loader.setParameter("SERIE_TYPE_1", "BAR");
		loader.setParameter("SERIE_TYPE_2", "BAR");
		loader.setParameter("SERIE_FONT_1", "Arial|PLAIN|8");
		loader.setParameter("SERIE_FONT_2", "Arial|BOLD|8");
		loader.setParameter("BOTTOM_MARGIN", "0.18");
		loader.setParameter("SERIE_DATA_2", "-10|41|48|39|36");
		loader.setParameter("SERIE_BORDER_TYPE_1", "RAISED");
		loader.setParameter("SERIE_BORDER_TYPE_2", "RAISED");
		loader.setParameter("SERIE_BAR_STYLE_1", "ff00");
		loader.setParameter("SERIE_BAR_STYLE_2", "ff");
		loader.setParameter("BARCHART_BARSPACE", "1");
		loader.setParameter("LEFT_MARGIN", "0.15");
		loader.setParameter("CHART_FILL", "ffcc00");
		loader.setParameter("SERIE_NEGATIVE_STYLE_2", "RED");
		loader.setParameter("YLABEL_VERTICAL", "TRUE");
		loader.setParameter("SERIE_DATA_1", "12|43|50|45|30");
		// The tips repeat the data values as text, one per bar, in the same order as SERIE_DATA.
		loader.setParameter("SERIE_TIPS_1", "12|43|50|45|30");
		loader.setParameter("SERIE_TIPS_2", "-10|41|48|39|36");
		loader.setParameter("CHART_SHOW_TIPS", "true");
		loader.setParameter("BARCHART_BARSPACE", "5");
		loader.setParameter("SERIE_FORMAT_1", "0");
		loader.setParameter("SERIE_LINKS_1", "http://www.charts-demo.example|http://www.charts-demo.example|http://www.charts-demo.example|http://www.charts-demo.example|http://www.charts-demo.example");

		loader.setParameter("CHART_TRIGGER_EVENTS", "true");
		loader.setParameter("CHART_WIDTH", "700");
		

		// The chart is built straight into the panel. The constructor calls this before the form
		// is shown, while the menu path refreshes after the call.
		panel.buildChart();

		}
		
		/// <summary>
		/// Writes the series name and the point index to the console, each after a space.
		/// </summary>
		public void userClick(string serie, int point)
		{
		 Console.WriteLine(  " "+serie +" "+point  );
		}
	}

	/**
	 * CHART LISTENER EXAMPLE
	 */
	class MyChartAdapter:ChartAdapter  
	{
		Chart c=null;

		public MyChartAdapter( Chart c)
		{
			this.c=c;
		}
		 
		/// <summary>
		/// On a point click it reports the selected series and point; before each updater pass it
		/// writes new y values into points 1 to 3 of the first series of the first plotter. The
		/// parameter c hides the field of the same name, so the event's chart is the one changed.
		/// </summary>
		public override void chartEvent(Chart c,int type) 
		{
         
			if(type==Chart.EVENT_POINT_CLICKED)
			{
				// selectedSeriePoint counts from zero, so the message adds one: index 2 is shown
				// as point 3.
				MessageBox.Show("You just clicked on series "+c.selectedSerie.name.ToUpper()+" point "+(c.selectedSeriePoint+1)) ;
			}
			if(type==Chart.EVENT_BEFORE_UPDATE)
			{
				// Ticks is never negative, so v lies in 0 to 39. With v = 25 the three points
				// become 25, 35 and 15, and v - 10 can go as low as -10.
				Int32 v=(Int32)(DateTime.Now.Ticks%40);

				c.Plotters[0].getSerie(0).replaceYValueAt(1,v) ;
				c.Plotters[0].getSerie(0).replaceYValueAt(2,v+10) ;
				c.Plotters[0].getSerie(0).replaceYValueAt(3,v-10) ;

				c.autoRebuild=false;
			}


		}
	}

	/// <summary>
	/// Turns a click on slice 0, 1 or 2 of the drill-down pie into a call to loadNewChart with that
	/// slice's sub-pie file. Other slices and other events do nothing.
	/// </summary>
	class AdapterDrillDown : ChartAdapter
	{
		Chart c=null;
		ChartViewer  chartViewer=null;
		
		public AdapterDrillDown( Chart c,ChartViewer cw)
		{
			this.c=c;
			chartViewer=cw;
		}
		 
		public override void chartEvent(Chart c,int type) 
		{
			 // Without braces, the else-if chain belongs to the inner if, so it runs only for
			 // EVENT_POINT_CLICKED.
			 if(type==Chart.EVENT_POINT_CLICKED)
			 if(c.selectedSeriePoint==0)
			 chartViewer.loadNewChart(null ,"examples2/subpie1.txt") ;
			 else if(c.selectedSeriePoint==1)
			 chartViewer.loadNewChart(null ,"examples2/subpie2.txt") ;
			 else if(c.selectedSeriePoint==2)
			 chartViewer.loadNewChart(null ,"examples2/subpie3.txt") ;
		}
	}

    /// <summary>
    /// Keeps the realtime chart's data moving: before each update it rebuilds both series from the
    /// clock. loadNewChart also calls the static helper once, before the first build.
    /// </summary>
    class AdapterRealtime : ChartAdapter
    {
        Chart c = null;

        public AdapterRealtime(Chart c)
        {
            this.c = c;
        }

        public override void chartEvent(Chart c, int type)
        {
            // The chart's own loader is refilled, so the new values reach the chart through its
            // parameters rather than through changes to the series.
            if (type == Chart.EVENT_BEFORE_UPDATE) createRealtimedata(c.loader);
        }

        /// <summary>
        /// Both series get nine values, from 18 down to 2 seconds before now, oldest first: t steps
        /// back 2 s each turn and each value is put in front. At 12:00:30 the seconds run 28, 26
        /// and on down to 12, so d1 becomes "12|14|16|18|20|22|24|26|28" and d2
        /// "2|2|2|3|3|3|4|4|4". Across a minute boundary the seconds wrap, putting 59 next to 1.
        /// </summary>
        public static void createRealtimedata(ChartLoader loader)
        {
            try
            {
                // Format HH is the 24-hour clock that the loader reads.
                loader.setParameter("XAXIS_INITIAL_DATE", DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss"));
                DateTime t = DateTime.Now;

                String d1 = "";
                String d2 = "";

                for (int n = 0; n < 9; n++)
                {
                    t = t.AddSeconds(-2);

                    // The '|' goes in only once there is a value, so the list has no leading or
                    // trailing separator.
                    if (d1.Length > 0) d1 = "|" + d1;
                    d1 = "" + t.Second + d1;


                    if (d2.Length > 0) d2 = "|" + d2;
                    // Integer division by 6 maps seconds 0-59 to 0-9.
                    d2 = "" + t.Second / 6 + d2;
                }

                loader.setParameter("SERIE_DATA_1", d1);
                loader.setParameter("SERIE_DATA_2", d2);
            }
            catch (Exception e)
            {
                // On failure the message goes to the console, and any parameters set before the
                // error stay in the loader.
                Console.WriteLine("Error creating data " + e.Message);
            }
        }

    }
}
