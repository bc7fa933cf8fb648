/*
 * Shows one chart at a time in a ChartControl panel and switches charts from menus. Charts come
 * either from ChartExamples or from the panel's ChartLoader. The loader's parameters are cleared,
 * filled by code or from a text file in examplesDir, and built by panel.buildChart. Every example
 * item shares one handler, which picks the chart by comparing the sender with each menu field.
 * Three ChartAdapter subclasses react to chart events: a click message, a drill-down that reloads
 * sub-pie files through loadNewChart, and realtime data regenerated before updates. The current
 * updater is stopped before a chart is replaced, and only the realtime example starts one.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace SELTANIA.RChart
{
	
	// dialog to view charts loaded from files //
	public class ChartViewer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Built up in CreateMainMenu and attached to the form as its Menu at the end of that
		/// method.
		/// </summary>
		private System.Windows.Forms.MainMenu mainMenu1 = new System.Windows.Forms.MainMenu();
		/// <summary>
		/// Hosts the current chart and owns the ChartLoader that every file and code-built chart
		/// goes through; it is created in InitializeComponent, so any code using it must run after
		/// that.
		/// </summary>
		private ChartControl panel = null;

		private MenuItem menuFile=new MenuItem();
		/// <summary>
		/// Items under this menu map to ChartExamples.ExampleN by matching number in loadNewChart,
		/// except menuExample0, which rebuilds the default chart instead.
		/// </summary>
		private MenuItem menuExamples=new MenuItem();
		/// <summary>
		/// Items under this menu load text files from examplesDir; menuExample2_7, menuExample2_9
		/// and menuExample2_15 additionally get chart listeners after loading.
		/// </summary>
		private MenuItem menuExamples2=new MenuItem();
		
		private MenuItem menuLoad=new MenuItem();
		private MenuItem menuSave=new MenuItem();
		private MenuItem menuExit=new MenuItem();

		private MenuItem menuExample0=new MenuItem();
		private MenuItem menuExample1=new MenuItem();
		private MenuItem menuExample2=new MenuItem();
		private MenuItem menuExample3=new MenuItem();
		private MenuItem menuExample4=new MenuItem();
		private MenuItem menuExample5=new MenuItem();
		private MenuItem menuExample6=new MenuItem();
		private MenuItem menuExample7=new MenuItem();
		private MenuItem menuExample8=new MenuItem();
		private MenuItem menuExample9=new MenuItem();
		private MenuItem menuExample10=new MenuItem();
		private MenuItem menuExample11=new MenuItem();
		private MenuItem menuExample12=new MenuItem();
		private MenuItem menuExample13=new MenuItem();
		private MenuItem menuExample14=new MenuItem();
		private MenuItem menuExample15=new MenuItem();
 

		private MenuItem menuExample2_0=new MenuItem();
		private MenuItem menuExample2_1=new MenuItem();
		private MenuItem menuExample2_2=new MenuItem();
		private MenuItem menuExample2_3=new MenuItem();
		private MenuItem menuExample2_4=new MenuItem();
		private MenuItem menuExample2_5=new MenuItem();
		private MenuItem menuExample2_6=new MenuItem();
		private MenuItem menuExample2_7=new MenuItem();
		private MenuItem menuExample2_8=new MenuItem();
		private MenuItem menuExample2_9=new MenuItem();
		private MenuItem menuExample2_10=new MenuItem();
		private MenuItem menuExample2_11=new MenuItem();
		private MenuItem menuExample2_12=new MenuItem();
		private MenuItem menuExample2_13=new MenuItem();
		private MenuItem menuExample2_14=new MenuItem();
		private MenuItem menuExample2_15=new MenuItem();
		private MenuItem menuExample2_16=new MenuItem();
		private MenuItem menuExample2_17=new MenuItem();
		private MenuItem menuExample2_18=new MenuItem();
		private MenuItem menuExample2_19=new MenuItem();
	



		/// <summary>
		/// Directory of the executing assembly with a trailing separator, so folder and file names
		/// can be appended directly.
		/// </summary>
		private string appDir="";
		/// <summary>
		/// Internal so AdapterDrillDown can build the sub-pie file paths from it.
		/// </summary>
		internal string examplesDir="";
		




		/// <summary>
		/// The paths are derived first because both the image directory and examplesDir are built
		/// from appDir.
		/// </summary>
		public ChartViewer()
		{
			appDir=Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location) + 
				Path.DirectorySeparatorChar;
			examplesDir=appDir + "examples2"+Path.DirectorySeparatorChar;

			// Static call, so the image directory is set once for the loader class before any
			// chart is loaded.
			ChartLoader.setImageDirectory(appDir+"images"+Path.DirectorySeparatorChar);
			

			CreateMainMenu();
			InitializeComponent();
			// createDefaultChart uses the panel's loader, so it must follow InitializeComponent,
			// which creates the panel.
			createDefaultChart();
		}

		/// <summary>
		/// The panel is created before ClientSize is assigned; that assignment raises Resize, and
		/// OnResize dereferences panel.
		/// </summary>
		private void InitializeComponent()
		{

			// main panel //
			panel=new ChartControl();
			panel.Location = new System.Drawing.Point(0, 24);
			panel.Size = new System.Drawing.Size(370, 246);

			// dialog //
			ClientSize = new System.Drawing.Size(370, 270);
			Controls.Add(panel);
			Text="Chart viewer";
		}

		/// <summary>
		/// Builds the three top-level menus, attaches every example item to the shared
		/// menuExample_Click handler, and sets the form's Menu only after the whole tree is
		/// assembled.
		/// </summary>
		public void CreateMainMenu()
		{
			//File menu
			menuLoad.Text ="Load Chart";
			menuSave.Text ="Save Png";
			menuExit.Text ="Quit";

			menuFile.Text="File";
			
			//Examples menu
			menuExamples.Text="API Examples";

			//Examples2 menu
			menuExamples2.Text="Chart Loader Examples";
			
			// API examples //
			menuExample0.Text="Bars, scroll, tips ...";
			menuExample1.Text="Linechart (clipped)";
			menuExample2.Text="Horiz. Bars";
			menuExample3.Text="Piechart";
			menuExample4.Text="Piechart 3D";
			menuExample5.Text="Areachart";
			menuExample6.Text="Barchart";
			menuExample7.Text="Stackbars";
			menuExample8.Text="Barchart 3D";
			menuExample9.Text="Linechart 3D";
			menuExample10.Text="Combined";
			menuExample11.Text="OCHL";
			menuExample12.Text="Radarchart";
			menuExample13.Text="Bubblechart";
			menuExample14.Text="Max./Min.";
			menuExample15.Text="Curves";

			// loader examples //
			menuExample2_0.Text="Target zones";
			menuExample2_1.Text="Curve area and note";
			menuExample2_2.Text="Several Y axis and zones";
			menuExample2_3.Text="Stacked charts";
			menuExample2_4.Text="4 charts";
			menuExample2_5.Text="Combined (with 2 Y axis and position tip)";
			menuExample2_6.Text="Curves";
			menuExample2_7.Text="Realtime (with time axis)";
			menuExample2_8.Text="Scatterchart (with frame axis)";
			menuExample2_9.Text="Drill down piechart";
			menuExample2_10.Text="Barchart with labels and images";
			menuExample2_11.Text="Radarchart";
			menuExample2_12.Text="Linechart with null values";
			menuExample2_13.Text="Barchart";
			menuExample2_14.Text="X Axis on top (with Tips)";
			menuExample2_15.Text="Linechart (clickable points)";
			menuExample2_16.Text="Areachart (log scale)";
			menuExample2_17.Text="Areachart (multiline axis labels)";
			menuExample2_18.Text="Events (dates on axis)";
			menuExample2_19.Text="Linechart 3D";
		
			// add sub menus //
			menuExamples.MenuItems.Add(menuExample0);
			menuExamples.MenuItems.Add(menuExample1);
			menuExamples.MenuItems.Add(menuExample2);
			menuExamples.MenuItems.Add(menuExample3);
			menuExamples.MenuItems.Add(menuExample4);
			menuExamples.MenuItems.Add(menuExample5);
			menuExamples.MenuItems.Add(menuExample6);
			menuExamples.MenuItems.Add(menuExample7);
			menuExamples.MenuItems.Add(menuExample8);
			menuExamples.MenuItems.Add(menuExample9);
			menuExamples.MenuItems.Add(menuExample10);
			menuExamples.MenuItems.Add(menuExample11);
			menuExamples.MenuItems.Add(menuExample12);
			menuExamples.MenuItems.Add(menuExample13);
			menuExamples.MenuItems.Add(menuExample14);
			menuExamples.MenuItems.Add(menuExample15);

			//add sub menus to examples2
			menuExamples2.MenuItems.Add(menuExample2_0);
			menuExamples2.MenuItems.Add(menuExample2_1);
			menuExamples2.MenuItems.Add(menuExample2_2);
			menuExamples2.MenuItems.Add(menuExample2_3);
			menuExamples2.MenuItems.Add(menuExample2_4);
			menuExamples2.MenuItems.Add(menuExample2_5);
			menuExamples2.MenuItems.Add(menuExample2_6);
			menuExamples2.MenuItems.Add(menuExample2_7);
			menuExamples2.MenuItems.Add(menuExample2_8);
			menuExamples2.MenuItems.Add(menuExample2_9);
			menuExamples2.MenuItems.Add(menuExample2_10);
			menuExamples2.MenuItems.Add(menuExample2_11);
			menuExamples2.MenuItems.Add(menuExample2_12);
			menuExamples2.MenuItems.Add(menuExample2_13);
			menuExamples2.MenuItems.Add(menuExample2_14);
			menuExamples2.MenuItems.Add(menuExample2_15);
			menuExamples2.MenuItems.Add(menuExample2_16);
			menuExamples2.MenuItems.Add(menuExample2_17);
			menuExamples2.MenuItems.Add(menuExample2_18);
			menuExamples2.MenuItems.Add(menuExample2_19);

			//add main menus //
			mainMenu1.MenuItems.Add(menuFile);
			mainMenu1.MenuItems.Add(menuExamples);
			mainMenu1.MenuItems.Add(menuExamples2);
			// The File menu shows Load Chart followed by Quit.
			menuFile.MenuItems.Add(menuLoad);
			menuFile.MenuItems.Add(menuExit);

			// add event handlers //
			// file menu load //
			this.menuLoad.Click +=new EventHandler(this.menuLoad_Click); 
			
			//save
			this.menuSave.Click +=new EventHandler(this.menuSave_Click); 
			
			//exit
			this.menuExit.Click +=new EventHandler(this.menuExit_Click); 
		
			// examples menu - api examples //
			this.menuExample0.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample1.Click +=new EventHandler(this.menuExample_Click); 
		
			this.menuExample2.Click +=new EventHandler(this.menuExample_Click); 
			 
			this.menuExample3.Click +=new EventHandler(this.menuExample_Click); 
		
			this.menuExample4.Click +=new EventHandler(this.menuExample_Click); 
		
			this.menuExample5.Click +=new EventHandler(this.menuExample_Click); 
		
			this.menuExample6.Click +=new EventHandler(this.menuExample_Click); 
		
			this.menuExample7.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample8.Click +=new EventHandler(this.menuExample_Click); 

			this.menuExample9.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample10.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample11.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample12.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample13.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample14.Click +=new EventHandler(this.menuExample_Click); 

			this.menuExample15.Click +=new EventHandler(this.menuExample_Click); 
			
			
			// examples menu - loader examples //

			this.menuExample2_0.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample2_1.Click +=new EventHandler(this.menuExample_Click); 
		
			this.menuExample2_2.Click +=new EventHandler(this.menuExample_Click); 
			 
			this.menuExample2_3.Click +=new EventHandler(this.menuExample_Click); 
		
			this.menuExample2_4.Click +=new EventHandler(this.menuExample_Click); 
		
			this.menuExample2_5.Click +=new EventHandler(this.menuExample_Click); 
		
			this.menuExample2_6.Click +=new EventHandler(this.menuExample_Click); 
		
			this.menuExample2_7.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample2_8.Click +=new EventHandler(this.menuExample_Click); 

			this.menuExample2_9.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample2_10.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample2_11.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample2_12.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample2_13.Click +=new EventHandler(this.menuExample_Click); 
			
			this.menuExample2_14.Click +=new EventHandler(this.menuExample_Click); 

			this.menuExample2_15.Click +=new EventHandler(this.menuExample_Click); 

			this.menuExample2_16.Click +=new EventHandler(this.menuExample_Click); 

			this.menuExample2_17.Click +=new EventHandler(this.menuExample_Click); 

			this.menuExample2_18.Click +=new EventHandler(this.menuExample_Click); 

			this.menuExample2_19.Click +=new EventHandler(this.menuExample_Click); 
			
			

			Menu = mainMenu1;
		}


		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Stretches the panel to the full client area on every resize, then repaints.
			panel.Size=new Size(ClientSize.Width,ClientSize.Height);
			Refresh();
		}
	
		/// <summary>
		/// Shared by every example item; it passes a null file so the sender alone selects the
		/// chart.
		/// </summary>
		private void menuExample_Click(Object sender,EventArgs e)
		{
			loadNewChart(sender, null);
		}

		/// <summary>
		/// Replaces the panel's chart: sender picks a menu example, or, with a null sender,
		/// chartfile names a file to load. The steps run in a fixed order: stop the old updater,
		/// build the new chart, attach listeners, install it with setChart, repaint, and only then
		/// start the new updater.
		/// </summary>
		public void loadNewChart(Object sender,String chartfile)
		{
		    // Stays null if sender matches no item and chartfile is null; in that case nothing is
		    // installed and the panel is only repainted.
		    Chart c=null;

		    // stop updater of last chart, before panel.buildChart replaces it //
		    panel.getChart().stopUpdater();

		    // Example 0 rebuilds the default chart directly on the panel and returns early.
		    if (sender == menuExample0) { createDefaultChart();Refresh();return;}
			// Each if compares sender by reference with one field, so a sender matches at most one
			// of these tests.
			if (sender == menuExample1) c=ChartExamples.Example1();
			if (sender == menuExample2) c=ChartExamples.Example2();
			if (sender == menuExample3) c=ChartExamples.Example3();
			if (sender == menuExample4) c=ChartExamples.Example4();
			if (sender == menuExample5) c=ChartExamples.Example5();
			if (sender == menuExample6) c=ChartExamples.Example6();
			if (sender == menuExample7) c=ChartExamples.Example7();
			if (sender == menuExample8) c=ChartExamples.Example8();
			if (sender == menuExample9) c=ChartExamples.Example9();
			if (sender == menuExample10) c=ChartExamples.Example10();
			if (sender == menuExample11) c=ChartExamples.Example11();
			if (sender == menuExample12) c=ChartExamples.Example12();
			if (sender == menuExample13) c=ChartExamples.Example13();
			if (sender == menuExample14) c=ChartExamples.Example14();
			if (sender == menuExample15) c=ChartExamples.Example15();
			
			// Each loader example maps to a fixed file name in examplesDir, read through
			// loadChartFromFile.
			if (sender == menuExample2_0) c=loadChartFromFile(examplesDir+"targetZones.txt");
			if (sender == menuExample2_1) c=loadChartFromFile(examplesDir+"patternFilling.txt");
			if (sender == menuExample2_2) c=loadChartFromFile(examplesDir+"MultiAxis.txt");
			if (sender == menuExample2_3) c=loadChartFromFile(examplesDir+"StackedMultiAxis.txt");
			if (sender == menuExample2_4) c=loadChartFromFile(examplesDir+"MultiCharts.txt");
			if (sender == menuExample2_5) c=loadChartFromFile(examplesDir+"combined2Positions.txt");
			if (sender == menuExample2_6) c=loadChartFromFile(examplesDir+"areaCurves.txt");
			if (sender == menuExample2_7)	
			{
				// Same clear-and-load steps as loadChartFromFile, but the generated time data is
				// written into the loader after the file is read and before buildChart. As a
				// result it is the last value set for SERIE_DATA_1 and SERIE_DATA_2 when the chart
				// is built.
				ChartLoader l=panel.getChartLoader();
				l.clearParams();
				l.loadFromFile(examplesDir+"realtime.txt",true);

				AdapterRealtime.createRealtimedata(l);

				c=panel.buildChart();
			}
			if (sender == menuExample2_8) c=loadChartFromFile(examplesDir+"scatterChart.txt");
			if (sender == menuExample2_9) c=loadChartFromFile(examplesDir+"PieDrillDown.txt");
			if (sender == menuExample2_10) c=loadChartFromFile(examplesDir+"barImages.txt");
			if (sender == menuExample2_11) c=loadChartFromFile(examplesDir+"radarChart.txt");
			if (sender == menuExample2_12) c=loadChartFromFile(examplesDir+"linechartNULLS.txt");
			if (sender == menuExample2_13) c=loadChartFromFile(examplesDir+"barChart.txt");
			if (sender == menuExample2_14) c=loadChartFromFile(examplesDir+"axisOnTop.txt");
			if (sender == menuExample2_15) c=loadChartFromFile(examplesDir+"linechart.txt");
			if (sender == menuExample2_16) c=loadChartFromFile(examplesDir+"areaChartLog.txt");
			if (sender == menuExample2_17) c=loadChartFromFile(examplesDir+"areaChart.txt");
			if (sender == menuExample2_18) c=loadChartFromFile(examplesDir+"event.txt");
			if (sender == menuExample2_19) c=loadChartFromFile(examplesDir+"linechart3D.txt");

			
			 // Drill-down pies arrive here with a null sender and a path in examplesDir.
			 if (chartfile !=null)
				c=loadChartFromFile(chartfile);


			// add listener to line chart //
			if (sender == menuExample2_15)
			{
				// Only sender-matched paths get listeners, so charts loaded through chartfile with
				// a null sender, such as the sub-pies, get none. Each interactive case pairs its
				// listener with activateSelection and the panel's changePointer set true.
				c.addChartListener(new MyChartAdapter(c));
				c.activateSelection=true;
				panel.changePointer=true;
				
			}
			// add listener to drill down pie chart //
			if (sender ==  menuExample2_9)
			{
				// The viewer is passed in so the adapter can call loadNewChart when a slice is
				// clicked.
				c.addChartListener(new AdapterDrillDown(c,this));
				c.activateSelection=true;
				panel.changePointer=true;	
			}
			
			// add listener to realtime chart //
			if (sender == menuExample2_7)
				c.addChartListener(new AdapterRealtime(c));

			if (c != null)
			{
				panel.setChart(c);
				Refresh();
			}

			Refresh();
			panel.Refresh();

			// start updater for realtime chart //
			if (sender == menuExample2_7)
				c.startUpdater();
		}


		private void menuSave_Click(Object sender,EventArgs e)
		{
		}

		/// <summary>
		/// Loads any file the user picks into the panel's loader; Clear=true drops the earlier
		/// parameters, so values from the previous chart that the file does not set are not
		/// carried over.
		/// </summary>
		private void menuLoad_Click(Object sender,EventArgs e)
		{
			// FilterIndex is 1-based, so 2 preselects the All files filter.
			OpenFileDialog dlg=new OpenFileDialog();
			dlg.Filter="txt files (*.txt)|*.txt|All files (*.*)|*.*" ;
			dlg.FilterIndex=2;
			if(dlg.ShowDialog()== DialogResult.OK)
			{
				string fileName=dlg.FileName;
				
				ChartLoader l=panel.getChartLoader();
				// Stops the old chart's updater before its parameters are replaced and a new chart
				// is built.
				panel.getChart().stopUpdater();
				l.loadFromFile(fileName,true);
				

				// The returned chart is not passed to setChart here, unlike in loadNewChart; what
				// is shown is whatever buildChart leaves on the panel.
				panel.buildChart();
				Refresh();	
			}
		}

		private void menuExit_Click(Object sender,EventArgs e)
		{
			// Stops the updater before the form closes.
			panel.getChart().stopUpdater();
			Close();
		}

		/// <summary>
		/// Clears earlier loader parameters, reads the file, and returns the built chart;
		/// loadNewChart then installs it with setChart.
		/// </summary>
		public Chart loadChartFromFile(String file)
		{
			ChartLoader l=panel.getChartLoader();
			l.clearParams();
			l.loadFromFile(file,true);

			return panel.buildChart();
		}
	
		/// <summary>
		/// Builds the API Example 0 chart from code instead of a file: two bar series with five
		/// values each, tips on both, links on series 1, and events enabled. List values are
		/// '|'-separated, for example five data values per series, or a font given as name, style
		/// and size.
		/// </summary>
		public void createDefaultChart()
		{
			// API Example 0 //
			ChartLoader l=panel.getChartLoader();;
			l.clearParams();
			l.setParameter("TITLECHART","Sales 2002");
			l.setParameter("XLABEL","Month");
			l.setParameter("YLABEL","Million $");
			l.setParameter("XSCALE_MIN","0");
			l.setParameter("XSCALE_MAX","5.5");
			// -15 lies below the lowest data value, -10 in series 2, so that value stays inside
			// the Y range.
			l.setParameter("YSCALE_MIN","-15");
			l.setParameter("BIG_TICK_INTERVALX","1");
			l.setParameter("BIG_TICK_INTERVALY","10");
			l.setParameter("XAXIS_LABELS","June|July|Aug.|Sept.|Oct.|Nov.|Dec.");
			l.setParameter("CERO_XAXIS","LINE");
			l.setParameter("YAXIS_INTEGER","TRUE");
			l.setParameter("SERIE_1","Products");
			l.setParameter("SERIE_2","Services");
			l.setParameter("SERIE_TYPE_1","BAR");
			l.setParameter("SERIE_TYPE_2","BAR");
			l.setParameter("SERIE_FONT_1","Arial|PLAIN|8");
			l.setParameter("SERIE_FONT_2","Arial|BOLD|8");
			l.setParameter("BOTTOM_MARGIN","0.18");
			l.setParameter("SERIE_DATA_2","-10|41|48|39|36");
			l.setParameter("SERIE_BORDER_TYPE_1","RAISED");
			l.setParameter("SERIE_BORDER_TYPE_2","RAISED");
			l.setParameter("SERIE_BAR_STYLE_1","ff00");
			l.setParameter("SERIE_BAR_STYLE_2","ff");
			l.setParameter("BARCHART_BARSPACE","1");
			l.setParameter("LEFT_MARGIN","0.15");
			l.setParameter("CHART_FILL","ffcc00");
			// Series 2 is the only series with a negative value (-10).
			l.setParameter("SERIE_NEGATIVE_STYLE_2","RED");
			l.setParameter("YLABEL_VERTICAL","TRUE");
			l.setParameter("SERIE_DATA_1","12|43|50|45|30");
			// The tip texts repeat the data values point by point.
			l.setParameter("SERIE_TIPS_1","12|43|50|45|30");
			l.setParameter("SERIE_TIPS_2","-10|41|48|39|36");
			l.setParameter("CHART_SHOW_TIPS","true");
			l.setParameter("BARCHART_BARSPACE","5");
			l.setParameter("SERIE_FORMAT_1","0");
			l.setParameter("SERIE_LINKS_1","http://www.chartvendor.example|http://www.chartvendor.example|http://www.chartvendor.example|http://www.chartvendor.example|http://www.chartvendor.example");
			l.setParameter("CHART_TRIGGER_EVENTS","true");
			
			// build chart //
			panel.buildChart();

		}

		/// <summary>
		/// Writes a leading space, the series name and the point index, for example " Products 2".
		/// </summary>
		public void userClick(string serie,int point)
		{
			Console.WriteLine(" "+serie+" "+point);
		}
	}


	/// <summary>
	/// Shows a message for point clicks and, before an update, overwrites three Y values of the
	/// first series with time-based numbers.
	/// </summary>
	internal class MyChartAdapter:ChartAdapter
	{
		/// <summary>
		/// chartEvent works on its own c parameter, which shadows this field.
		/// </summary>
		private Chart c=null;
		public MyChartAdapter(Chart c)
		{
			this.c=c;
		}

		public override void chartEvent(Chart c,int type)
		{
			

			// selectedSeriePoint is 0-based, so the message adds 1: index 0 is shown as point 1.
			if (type == Chart.EVENT_POINT_CLICKED)
				System.Windows.Forms.MessageBox.Show("You just clicked on series "+c.selectedSerie.name.ToUpper()+" point "+(c.selectedSeriePoint+1));
			
			if (type== Chart.EVENT_BEFORE_UPDATE)
			{
				// Ticks are positive, so v is in 0..39. For example, v=25 writes 25, 35 and 15 to
				// points 1, 2 and 3, and any v below 10 makes point 3 negative.
				int v=(int) (System.DateTime.Now.Ticks%40);
				c.Plotters[0].getSerie(0).replaceYValueAt(1,v);
				c.Plotters[0].getSerie(0).replaceYValueAt(2,v+10);
				c.Plotters[0].getSerie(0).replaceYValueAt(3,v-10);
				c.autoRebuild=false;
			}
		
		}
	}

	/// <summary>
	/// Turns the main pie into a drill-down: clicking slice 0, 1 or 2 loads subpie1, subpie2 or
	/// subpie3 through loadNewChart with a null sender.
	/// </summary>
	internal class AdapterDrillDown:ChartAdapter
	{
		private Chart c=null;
		private ChartViewer chartViewer=null;

		public AdapterDrillDown(Chart c,ChartViewer cw)
		{
			this.c=c;
			this.chartViewer=cw;
		}

		public override void chartEvent(Chart c,int type)
		{
			
			
			if (type == Chart.EVENT_POINT_CLICKED )
			{
				
				// Any other slice index fails all three tests and nothing is loaded.
				if (c.selectedSeriePoint == 0)
					chartViewer.loadNewChart(null,chartViewer.examplesDir+"subpie1.txt");
				else
				if (c.selectedSeriePoint == 1)
					chartViewer.loadNewChart(null,chartViewer.examplesDir+"subpie2.txt");
				else
				if (c.selectedSeriePoint == 2)
					chartViewer.loadNewChart(null,chartViewer.examplesDir+"subpie3.txt");
			
			}
		
		
		}
	}

	/// <summary>
	/// Regenerates the time-based series data in the chart's loader before each update of the
	/// realtime example.
	/// </summary>
	internal class AdapterRealtime:ChartAdapter
	{
		private Chart c=null;
		public AdapterRealtime(Chart c)
		{
			this.c=c;
		}

		public override void chartEvent(Chart c,int type)
		{
			
			if (type== Chart.EVENT_BEFORE_UPDATE)
			{
				
				// Writes the new parameters into the loader of the chart passed in, not into the
				// stored field.
				createRealtimedata(c.loader);
			}	
		}

		/// <summary>
		/// Fills two series with nine points spaced 2 seconds apart, ordered oldest first and
		/// ending 2 seconds before now, and sets the axis start date to now. For example, at
		/// 12:00:30 the points are seconds 12, 14, ..., 28, so SERIE_DATA_1 is
		/// 12|14|16|18|20|22|24|26|28 and SERIE_DATA_2 is 2|2|2|3|3|3|4|4|4.
		/// </summary>
		static public void createRealtimedata(ChartLoader loader)
		{
			///display the time
			try
			{
				// Day-month-year with 24-hour time.
				loader.setParameter("XAXIS_INITIAL_DATE",System.DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss"));

				System.DateTime d=System.DateTime.Now;

				String data1="";
				String data2="";
				for(int i=0;i<9;i++)
				{
					// The step back comes before recording, so the newest point is 2 seconds
					// before now rather than now.
					d=d.AddSeconds(-2);
					
					// Each pass goes further back in time and prepends its value, so the finished
					// string reads from oldest to newest.
					if (data1.Length>0) data1="|"+data1;
					// Only the seconds field is stored, so values jump across a minute boundary:
					// at 12:00:05 the string ends ...|57|59|1|3.
					data1=""+d.Second+data1;
					
					if (data2.Length>0) data2="|"+data2;
					// Integer division maps seconds 0..59 to 0..9.
					data2=""+(d.Second/6)+data2;

				}
			
				loader.setParameter("SERIE_DATA_1",data1);
				loader.setParameter("SERIE_DATA_2",data2);
			}
			catch(Exception e)
			{
				// Any failure is only written to the console; parameters set before it stay in the
				// loader.
				Console.WriteLine("Error creating data "+e.Message);}
		}
	}


	
}
