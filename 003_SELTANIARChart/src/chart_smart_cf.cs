/*
 * A Windows Forms viewer that shows one chart at a time in a ChartControl and swaps it in from an
 * Examples menu. Charts are built either in code by ChartExamples or from parameter text files in
 * the examples2 folder beside the executable, and the file-based ones go through the panel's
 * shared ChartLoader in a fixed order: clear, fill, then panel.buildChart. The current chart's
 * updater is stopped before any replacement. The realtime example attaches an adapter that
 * regenerates its data before each update and then restarts the updater. Other adapters react to
 * chart events: one reports clicked points and moves values, and one drills into a pie by calling
 * back into the viewer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Reflection;
using SELTANIA.RChart;


/// <summary>
/// Entry class placed outside the namespace; it only hosts Main.
/// </summary>
class MainClass
{

    /// <summary>
    /// Application.Run shows the viewer and pumps messages until that form closes.
    /// </summary>
    public static void Main(string[] args)
    {


      Application.Run(new ChartViewer());


    }

}

namespace SELTANIA.RChart{
 /// <summary>
 /// Main window that owns the menu, the chart panel and the logic that picks which chart the panel
 /// shows.
 /// </summary>
 public class ChartViewer :Form
  {
    /// <summary>
    /// Attached to the form through the Menu property at the end of CreateMainMenu.
    /// </summary>
    private MainMenu mainMenu1=new MainMenu();

    /// <summary>
    /// Menu items are fields because loadNewChart identifies the clicked example by comparing the
    /// sender reference against them.
    /// </summary>
    private MenuItem menuFile	=new MenuItem();
    private MenuItem menuExamples	=new MenuItem();
    private MenuItem menuExamples2	=new MenuItem();
    private MenuItem menuLoad	=new MenuItem();
    private MenuItem menuSave	=new MenuItem();
    private MenuItem menuExit	=new MenuItem();
    /// <summary>
    /// menuExample0 to menuExample15 select charts built in code, except that item 0 rebuilds the
    /// default parameter chart.
    /// </summary>
    private MenuItem menuExample0	=new MenuItem();
    private MenuItem menuExample1	=new MenuItem();
    private MenuItem menuExample2	=new MenuItem();
    private MenuItem menuExample3	=new MenuItem();
    private MenuItem menuExample4	=new MenuItem();
    private MenuItem menuExample5	=new MenuItem();
    private MenuItem menuExample6	=new MenuItem();
    private MenuItem menuExample7	=new MenuItem();
    private MenuItem menuExample8	=new MenuItem();
    private MenuItem menuExample9	=new MenuItem();
    private MenuItem menuExample10	=new MenuItem();
    private MenuItem menuExample11	=new MenuItem();
    private MenuItem menuExample12	=new MenuItem();
    private MenuItem menuExample13	=new MenuItem();
    private MenuItem menuExample14	=new MenuItem();
    private MenuItem menuExample15	=new MenuItem();
    /// <summary>
    /// menuExample2_0 to menuExample2_19 select parameter files read from examplesDir.
    /// </summary>
    private MenuItem menuExample2_0	=new MenuItem();
    private MenuItem menuExample2_1	=new MenuItem();
    private MenuItem menuExample2_2	=new MenuItem();
    private MenuItem menuExample2_3	=new MenuItem();
    private MenuItem menuExample2_4	=new MenuItem();
    private MenuItem menuExample2_5	=new MenuItem();
    private MenuItem menuExample2_6	=new MenuItem();
    private MenuItem menuExample2_7	=new MenuItem();
    private MenuItem menuExample2_8	=new MenuItem();
    private MenuItem menuExample2_9	=new MenuItem();
    private MenuItem menuExample2_10	=new MenuItem();
    private MenuItem menuExample2_11	=new MenuItem();
    private MenuItem menuExample2_12	=new MenuItem();
    private MenuItem menuExample2_13	=new MenuItem();
    private MenuItem menuExample2_14	=new MenuItem();
    private MenuItem menuExample2_15	=new MenuItem();
    private MenuItem menuExample2_16	=new MenuItem();
    private MenuItem menuExample2_17	=new MenuItem();
    private MenuItem menuExample2_18	=new MenuItem();
    private MenuItem menuExample2_19	=new MenuItem();

    /// <summary>
    /// Created in InitializeComponent; it owns both the displayed chart and the ChartLoader used to
    /// build it.
    /// </summary>
    private ChartControl panel;

    /// <summary>
    /// Ends with a directory separator so that folder and file names can be appended directly.
    /// </summary>
    private string appDir="";
    /// <summary>
    /// Internal so that AdapterDrillDown can build sub-chart paths from it; for an assembly in
    /// folder X, this is X, then examples2, then a trailing separator.
    /// </summary>
    internal string examplesDir="";

    public ChartViewer(){

      appDir=Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)+Path.DirectorySeparatorChar;
      examplesDir=appDir+"examples2"+Path.DirectorySeparatorChar;

      // SELECT DIRECTORY TO LOAD IMAGES FROM. USE THIS FUNCTION FOR CE DEVICES (Loads img://myimage.jpg)
      ChartLoader.setImageDirectory(appDir+"images"+Path.DirectorySeparatorChar);

      // The menu items and their handlers are set up before the panel exists, but no handler can
      // run until the form is shown.
      CreateMainMenu();


      InitializeComponent();

      // Must follow InitializeComponent, because createDefaultChart uses panel and its loader.
      createDefaultChart();


    }


    /// <summary>
    /// Places the panel 24 pixels down, and the client height of 270 equals that offset plus the
    /// panel's 246.
    /// </summary>
    private void InitializeComponent()
    {
        panel=new ChartControl();

        panel.Location=new Point(0,24);
        panel.Size=new Size(370,246);


        this.ClientSize=new Size(370,270);
        this.Controls.Add(panel);

      this.Text="Chart viewer";
    }

      /// <summary>
      /// Sets the labels, nests the items and wires their Click handlers; all 36 example items
      /// share one handler.
      /// </summary>
      public  void CreateMainMenu() {


        menuLoad.Text="Load Chart";
        menuSave.Text="Save Png";
        menuExit.Text="Quit";

        menuFile.Text="File";

        menuExamples.Text="Examples";
        menuExamples2.Text="Loader Examples";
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
        menuExample2_0.Text="Target zones";
        menuExample2_1.Text="Curve area and note";
        menuExample2_2.Text="Several Y axis and zones";
        menuExample2_3.Text="Stacked charts";
        menuExample2_4.Text="4 charts";
        menuExample2_5.Text="Combined";
        menuExample2_6.Text="Curves";
        menuExample2_7.Text="Realtime";
        menuExample2_8.Text="Scatterchart";
        menuExample2_9.Text="Drill down piechart";
        menuExample2_10.Text="Barchart with labels";
        menuExample2_11.Text="Radarchart";
        menuExample2_12.Text="Linechart, null values";
        menuExample2_13.Text="Barchart";
        menuExample2_14.Text="X Axis on top (with Tips)";
        menuExample2_15.Text="Linechart (clickable)";
        menuExample2_16.Text="Areachart (log scale)";
        menuExample2_17.Text="Areachart (multiline axis)";
        menuExample2_18.Text="Events (dates on axis)";
        menuExample2_19.Text="Linechart 3D";

        // Both example groups go into the single Examples submenu in field order, so menu position
        // matches the numbering used in loadNewChart.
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
        menuExamples.MenuItems.Add(menuExample2_0);
        menuExamples.MenuItems.Add(menuExample2_1);
        menuExamples.MenuItems.Add(menuExample2_2);
        menuExamples.MenuItems.Add(menuExample2_3);
        menuExamples.MenuItems.Add(menuExample2_4);
        menuExamples.MenuItems.Add(menuExample2_5);
        menuExamples.MenuItems.Add(menuExample2_6);
        menuExamples.MenuItems.Add(menuExample2_7);
        menuExamples.MenuItems.Add(menuExample2_8);
        menuExamples.MenuItems.Add(menuExample2_9);
        menuExamples.MenuItems.Add(menuExample2_10);
        menuExamples.MenuItems.Add(menuExample2_11);
        menuExamples.MenuItems.Add(menuExample2_12);
        menuExamples.MenuItems.Add(menuExample2_13);
        menuExamples.MenuItems.Add(menuExample2_14);
        menuExamples.MenuItems.Add(menuExample2_15);
        menuExamples.MenuItems.Add(menuExample2_16);
        menuExamples.MenuItems.Add(menuExample2_17);
        menuExamples.MenuItems.Add(menuExample2_18);
        menuExamples.MenuItems.Add(menuExample2_19);

        mainMenu1.MenuItems.Add(menuFile);
        mainMenu1.MenuItems.Add(menuExamples);

        menuFile.MenuItems.Add(menuExit);

        menuLoad.Click +=new EventHandler(menuLoad_Click);
        menuSave.Click +=new EventHandler(menuSave_Click);
        menuExit.Click +=new EventHandler(menuExit_Click);

        // One handler serves every example item, so a new example needs both a line here and a
        // sender test in loadNewChart.
        menuExample0.Click +=new EventHandler(menuExample_Click);
        menuExample1.Click +=new EventHandler(menuExample_Click);
        menuExample2.Click +=new EventHandler(menuExample_Click);
        menuExample3.Click +=new EventHandler(menuExample_Click);
        menuExample4.Click +=new EventHandler(menuExample_Click);
        menuExample5.Click +=new EventHandler(menuExample_Click);
        menuExample6.Click +=new EventHandler(menuExample_Click);
        menuExample7.Click +=new EventHandler(menuExample_Click);
        menuExample8.Click +=new EventHandler(menuExample_Click);
        menuExample9.Click +=new EventHandler(menuExample_Click);
        menuExample10.Click +=new EventHandler(menuExample_Click);
        menuExample11.Click +=new EventHandler(menuExample_Click);
        menuExample12.Click +=new EventHandler(menuExample_Click);
        menuExample13.Click +=new EventHandler(menuExample_Click);
        menuExample14.Click +=new EventHandler(menuExample_Click);
        menuExample15.Click +=new EventHandler(menuExample_Click);
        menuExample2_0.Click +=new EventHandler(menuExample_Click);
        menuExample2_1.Click +=new EventHandler(menuExample_Click);
        menuExample2_2.Click +=new EventHandler(menuExample_Click);
        menuExample2_3.Click +=new EventHandler(menuExample_Click);
        menuExample2_4.Click +=new EventHandler(menuExample_Click);
        menuExample2_5.Click +=new EventHandler(menuExample_Click);
        menuExample2_6.Click +=new EventHandler(menuExample_Click);
        menuExample2_7.Click +=new EventHandler(menuExample_Click);
        menuExample2_8.Click +=new EventHandler(menuExample_Click);
        menuExample2_9.Click +=new EventHandler(menuExample_Click);
        menuExample2_10.Click +=new EventHandler(menuExample_Click);
        menuExample2_11.Click +=new EventHandler(menuExample_Click);
        menuExample2_12.Click +=new EventHandler(menuExample_Click);
        menuExample2_13.Click +=new EventHandler(menuExample_Click);
        menuExample2_14.Click +=new EventHandler(menuExample_Click);
        menuExample2_15.Click +=new EventHandler(menuExample_Click);
        menuExample2_16.Click +=new EventHandler(menuExample_Click);
        menuExample2_17.Click +=new EventHandler(menuExample_Click);
        menuExample2_18.Click +=new EventHandler(menuExample_Click);
        menuExample2_19.Click +=new EventHandler(menuExample_Click);

        Menu = mainMenu1;
    }

    /// <summary>
    /// Resizes the chart panel to the client area; en records the last step reached, so a failure
    /// prints which stage threw instead of letting the exception escape the resize.
    /// </summary>
    protected override void OnResize(EventArgs e)
  {
    int en=0;
    try{
    base.OnResize(e);
    en=1;

    // Fills the whole client width and height.
    panel.Size=new Size(ClientSize.Width,ClientSize.Height);


    en=2;
    Refresh();
    }catch(Exception ex){
      Console.WriteLine("Error resizing "+ex.Message);
      Console.WriteLine("Error resizing line "+en+"");
    }
  }


  /// <summary>
  /// Passes a null file so that only the sender decides which chart loads.
  /// </summary>
  private void menuExample_Click(Object sender, EventArgs e) {
    loadNewChart(sender,null);
  }

  /// <summary>
  /// Called with a menu item as sender, or with a null sender and a file path from the drill-down
  /// adapter. The separate if tests match at most one menu item. A non-null chartfile is checked
  /// last and so overrides them, except when the sender is menuExample0.
  /// </summary>
  public void loadNewChart(Object sender, string chartfile){
    Chart newchart=null;

    // Stops the updater of the chart now on screen before it is replaced. Without this, a
    // realtime chart that was shown earlier would keep regenerating data after another example
    // is chosen. panel.buildChart replaces the panel's chart, so this runs before any build.
    panel.getChart().stopUpdater();

    // The default chart is built straight into the panel by createDefaultChart, so no newchart is
    // returned or installed here.
    if (sender==menuExample0) {
      createDefaultChart();
      Refresh();
    }
    else{
      // These builders return a finished Chart, which is put on screen only by panel.setChart
      // further down.
      if (sender==menuExample1) newchart=ChartExamples.Example1();
      if (sender==menuExample2) newchart=ChartExamples.Example2();
      if (sender==menuExample3) newchart=ChartExamples.Example3();
      if (sender==menuExample4) newchart=ChartExamples.Example4();
      if (sender==menuExample5) newchart=ChartExamples.Example5();
      if (sender==menuExample6) newchart=ChartExamples.Example6();
      if (sender==menuExample7) newchart=ChartExamples.Example7();
      if (sender==menuExample8) newchart=ChartExamples.Example8();
      if (sender==menuExample9) newchart=ChartExamples.Example9();
      if (sender==menuExample10) newchart=ChartExamples.Example10();
      if (sender==menuExample11) newchart=ChartExamples.Example11();
      if (sender==menuExample12) newchart=ChartExamples.Example12();
      if (sender==menuExample13) newchart=ChartExamples.Example13();
      if (sender==menuExample14) newchart=ChartExamples.Example14();
      if (sender==menuExample15) newchart=ChartExamples.Example15();

      // Each file name is resolved against examplesDir.
      if (sender==menuExample2_0) newchart=loadChartFromFile(examplesDir+"targetZones.txt");
      if (sender==menuExample2_1) newchart=loadChartFromFile(examplesDir+"patternFilling.txt");
      if (sender==menuExample2_2) newchart=loadChartFromFile(examplesDir+"MultiAxis.txt");
      if (sender==menuExample2_3) newchart=loadChartFromFile(examplesDir+"StackedMultiAxis.txt");
      if (sender==menuExample2_4) newchart=loadChartFromFile(examplesDir+"MultiCharts.txt");
      if (sender==menuExample2_5) newchart=loadChartFromFile(examplesDir+"combined2Positions.txt");
      if (sender==menuExample2_6) newchart=loadChartFromFile(examplesDir+"areaCurves.txt");
      // Realtime cannot use loadChartFromFile, because its current-time data must be injected into
      // the loader between loading the file and building the chart. That way the first frame
      // already shows fresh values.
      if (sender==menuExample2_7){
           ChartLoader loader=panel.getChartLoader();
           loader.clearParams();
           loader.loadFromFile(examplesDir+"realtime.txt",true);
           AdapterRealtime.createRealtimedata(loader);
           newchart=panel.buildChart();
      }
      if (sender==menuExample2_8) newchart=loadChartFromFile(examplesDir+"scatterChart.txt");
      if (sender==menuExample2_9) newchart=loadChartFromFile(examplesDir+"PieDrillDown.txt");
      if (sender==menuExample2_10) newchart=loadChartFromFile(examplesDir+"barImages.txt");
      if (sender==menuExample2_11) newchart=loadChartFromFile(examplesDir+"radarChart.txt");
      if (sender==menuExample2_12) newchart=loadChartFromFile(examplesDir+"linechartNULLS.txt");
      if (sender==menuExample2_13) newchart=loadChartFromFile(examplesDir+"barChart.txt");
      if (sender==menuExample2_14) newchart=loadChartFromFile(examplesDir+"axisOnTop.txt");
      if (sender==menuExample2_15) newchart=loadChartFromFile(examplesDir+"linechart.txt");
      if (sender==menuExample2_16) newchart=loadChartFromFile(examplesDir+"areaChartLog.txt");
      if (sender==menuExample2_17) newchart=loadChartFromFile(examplesDir+"areaChart.txt");
      if (sender==menuExample2_18) newchart=loadChartFromFile(examplesDir+"event.txt");
      if (sender==menuExample2_19) newchart=loadChartFromFile(examplesDir+"linechart3D.txt");
      // Used by the drill-down path, where sender is null and none of the tests above match.
      if (chartfile!=null) newchart=loadChartFromFile(chartfile);

      // MyChartAdapter reads the selected series and point on a click, so selection is switched on
      // for this chart together with the panel's pointer flag.
      if (sender==menuExample2_15){
        // ADD A LISTENER TO RECEIVE EVENTS FROM THE CHART
        newchart.addChartListener(new MyChartAdapter(newchart));
        newchart.activateSelection=true ;
        panel.changePointer=true;
      }
      // The drill-down adapter gets this viewer so that a click can call loadNewChart with a
      // sub-chart file.
      if (sender==menuExample2_9){
        newchart.addChartListener( new AdapterDrillDown(newchart,this));
        newchart.activateSelection=true ;
        panel.changePointer=true;
      }
      // Adds the listener that regenerates data before each update, once the chart exists.
      if (sender==menuExample2_7) newchart.addChartListener(new AdapterRealtime(newchart));
      // newchart stays null when no item matched and no file was given, and the panel is then left
      // as buildChart or the previous state set it.
      if (newchart!=null){
        panel.setChart(newchart);
        Refresh();
      }
      Refresh();
      panel.Refresh();
      // The updater is restarted only after the new chart is installed and drawn, balancing the
      // stopUpdater call at the start.
      if (sender==menuExample2_7) newchart.startUpdater();
    }
  }

    private void menuSave_Click(Object sender, EventArgs e) {

    }


    /// <summary>
    /// Lets the user pick any text file of chart parameters and builds it into the panel.
    /// </summary>
    private void menuLoad_Click(Object sender, EventArgs e) {
       OpenFileDialog openFileDialog=new OpenFileDialog();
       openFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
       // FilterIndex is 1-based, so the second entry, all files, is preselected.
       openFileDialog.FilterIndex = 2;

       if (openFileDialog.ShowDialog() == DialogResult.OK)
       {

          string inFile=openFileDialog.FileName;

          ChartLoader loader=panel.getChartLoader();
          // The current chart's updater is stopped before the loader is changed, as in
          // loadNewChart.
          panel.getChart().stopUpdater();
          loader.loadFromFile(inFile,true);

          // The return value is not kept because buildChart already installs the chart in the
          // panel.
          panel.buildChart();

          Refresh();
       }


    }

    /// <summary>
    /// Stops the chart's updater before closing the form.
    /// </summary>
    private void menuExit_Click(Object sender, EventArgs e) {

        panel.getChart().stopUpdater();
        Close();
    }

    /// <summary>
    /// Clears the loader's parameters so that nothing from the previous chart is mixed into this
    /// one. It then loads the file, builds the chart, and returns the chart that buildChart also
    /// installs in the panel.
    /// </summary>
    public Chart loadChartFromFile(string file){
        ChartLoader loader=panel.getChartLoader();
        loader.clearParams();
        loader.loadFromFile(file,true);

        return panel.buildChart();

    }

    /// <summary>
    /// Builds the startup chart from parameters set in code. It has two bar series of five
    /// pipe-separated values each; series 2 starts at -10, which fits inside the Y minimum of -15.
    /// </summary>
    public void createDefaultChart(){
      ChartLoader loader=panel.getChartLoader();

      // LOADS CHART PARAMETERS FROM A STRING

      loader.clearParams();
      // Parameter values are strings, and lists within a value use the pipe character, as in the
      // axis labels and series data.
      loader.setParameter("TITLECHART","Sales 2002");

      loader.setParameter("XLABEL","Month");
      loader.setParameter("YLABEL","Million $");

      loader.setParameter("XSCALE_MIN","0");
      loader.setParameter("XSCALE_MAX","5.5");
      loader.setParameter("YSCALE_MIN","-15");

      loader.setParameter("BIG_TICK_INTERVALX","1");
      loader.setParameter("BIG_TICK_INTERVALY","10");
      loader.setParameter("XAXIS_LABELS","June|July|Aug.|Sept.|Oct.|Nov.|Dec.");
      loader.setParameter("CERO_XAXIS","LINE");

      loader.setParameter("YAXIS_INTEGER","TRUE");


      loader.setParameter("SERIE_1","Products");
      loader.setParameter("SERIE_2","Services");


      loader.setParameter("SERIE_TYPE_1","BAR");
      loader.setParameter("SERIE_TYPE_2","BAR");

      loader.setParameter("SERIE_FONT_1","Arial|PLAIN|8");
      loader.setParameter("SERIE_FONT_2","Arial|BOLD|8");

      loader.setParameter("BOTTOM_MARGIN","0.18");
      loader.setParameter("SERIE_DATA_2","-10|41|48|39|36");

      loader.setParameter("SERIE_BORDER_TYPE_1","RAISED");
      loader.setParameter("SERIE_BORDER_TYPE_2","RAISED");

      loader.setParameter("SERIE_BAR_STYLE_1","ff00");
      loader.setParameter("SERIE_BAR_STYLE_2","ff");

      loader.setParameter("BARCHART_BARSPACE","1");

      loader.setParameter("LEFT_MARGIN","0.15");

      loader.setParameter("CHART_FILL","ffcc00");

      loader.setParameter("SERIE_NEGATIVE_STYLE_2","RED");
      loader.setParameter("YLABEL_VERTICAL","TRUE");
      // The tips repeat the data values, so hovering a bar shows its own number.
      loader.setParameter("SERIE_DATA_1","12|43|50|45|30");
      loader.setParameter("SERIE_TIPS_1","12|43|50|45|30");
      loader.setParameter("SERIE_TIPS_2","-10|41|48|39|36");
      loader.setParameter("CHART_SHOW_TIPS","true");

      loader.setParameter("BARCHART_BARSPACE","5");

      loader.setParameter("SERIE_FORMAT_1","0");
      loader.setParameter("SERIE_LINKS_1","http://www.charts.example|http://www.charts.example|http://www.charts.example|http://www.charts.example|http://www.charts.example");
      loader.setParameter("CHART_TRIGGER_EVENTS","true");
      // The built chart goes straight into the panel; nothing is returned to the caller.
      panel.buildChart();

    }

      /// <summary>
      /// Writes the series name and point index to the console.
      /// </summary>
      public void userClick(string serie, int point){
        System.Console.WriteLine(" "+serie+" "+point);
      }

  }

// An instance of this class is assigned to the chart. Whenever a chart
// event occurs this class receives the event and can do something with it.
   class MyChartAdapter : ChartAdapter {

    Chart  c=null;

    /// <summary>
    /// Keeps the chart handed in at construction; chartEvent receives the chart again as a
    /// parameter.
    /// </summary>
    public MyChartAdapter(Chart c) {
      this.c=c;
    }

    /// <summary>
    /// Handles two event types: a point click shows a message box, and a before-update event
    /// rewrites points 1 to 3 of the first plotter's first series.
    /// </summary>
    public override void chartEvent(Chart c, int type){

        // In this program, if the user clicks in the chart a message is showed mentioning which point was clicked
        if (type==Chart.EVENT_POINT_CLICKED){
            // selectedSeriePoint is zero-based, so a click on the third point reports point 3.
            MessageBox.Show("You just clicked on series "+c.selectedSerie.name.ToUpper()+" point "+(c.selectedSeriePoint+1));
        }

        // Every time a chart is updated/refreshed, the changes you make to the chart will be visible.
        if (type==Chart.EVENT_BEFORE_UPDATE){
           // The tick count taken mod 40 gives 0 to 39. For t = 25, points 1, 2 and 3 become 25,
           // 35 and 15, and t - 10 can reach -10.
           int t=  (int)(DateTime.Now.Ticks%40) ;
           c.Plotters[0].getSerie(0).replaceYValueAt(1,t);
           c.Plotters[0].getSerie(0).replaceYValueAt(2,t+10);
           c.Plotters[0].getSerie(0).replaceYValueAt(3,t-10);
           c.autoRebuild=false;
        }
    }
  }

  /// <summary>
  /// Adapter for the pie example that maps the first three slices to sub-chart files.
  /// </summary>
  class AdapterDrillDown : ChartAdapter {

      Chart  c=null;
      ChartViewer chartViewer=null;

      /// <summary>
      /// Keeps the viewer so a click can reuse loadNewChart, which stops the current updater and
      /// installs the sub-chart.
      /// </summary>
      public AdapterDrillDown(Chart c, ChartViewer cw) {
        this.c=c;
        this.chartViewer=cw;
      }

      public override void chartEvent(Chart c, int type){

          // When the user clicks a slice, the matching sub chart is loaded
          if (type==Chart.EVENT_POINT_CLICKED){
              // Only the first three slices have sub-charts, and clicks on any other slice do
              // nothing. The sub-charts are in examplesDir.
              if (c.selectedSeriePoint==0)
                chartViewer.loadNewChart(null,chartViewer.examplesDir+"subpie1.txt");
              else if (c.selectedSeriePoint==1)
                chartViewer.loadNewChart(null,chartViewer.examplesDir+"subpie2.txt");
              else if (c.selectedSeriePoint==2)
                chartViewer.loadNewChart(null,chartViewer.examplesDir+"subpie3.txt");
          }
      }
    }

    /// <summary>
    /// Adapter that keeps the realtime chart moving by refilling its loader parameters before each
    /// update.
    /// </summary>
    class AdapterRealtime : ChartAdapter {

      Chart  c=null;

      public AdapterRealtime(Chart c) {
        this.c=c;
      }

      public override void chartEvent(Chart c, int type){

          // Before each update new data is generated
          if (type==Chart.EVENT_BEFORE_UPDATE){
            // Writes into the chart's own loader, so the regenerated parameters feed the update
            // that follows.
            createRealtimedata(c.loader);
          }
      }



        /// <summary>
        /// Static so that loadNewChart can seed the loader before any chart or adapter instance
        /// exists.
        /// </summary>
        public static void createRealtimedata(ChartLoader loader){
          try{
           // Sets the first date on the axis to the current time, on the 24-hour clock that the
           // loader reads.
           loader.setParameter("XAXIS_INITIAL_DATE",DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss"));
           DateTime d=DateTime.Now;
           string serie1="";  string serie2="";

           // Makes nine points by stepping back 2 seconds at a time and prepending each value, so
           // the oldest comes first. If the current second is 30, the first series is
           // 12|14|16|18|20|22|24|26|28 and the second series, second divided by 6 with integer
           // division, is 2|2|2|3|3|3|4|4|4.
           for (int i=0;i<9;i++) {
               d=d.AddSeconds(-2);
                // A separator is added only once a value already exists, so the string never
                // starts or ends with a pipe.
                if (serie1.Length>0) serie1="|"+serie1;
                    serie1=""+d.Second+serie1;
               if (serie2.Length>0) serie2="|"+serie2;
                    // Seconds run from 0 to 59, so the second series stays between 0 and 9.
                    serie2=""+d.Second/6+serie2;
           }
           loader.setParameter("SERIE_DATA_1",serie1);
           loader.setParameter("SERIE_DATA_2",serie2);
          }catch(Exception e){
            System.Console.WriteLine("Error creating data "+e.Message);
          }
      }
    }

}
