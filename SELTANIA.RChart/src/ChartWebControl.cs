using System;
using System.IO;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SELTANIA.RChart
{
  /// <summary>
  /// Chart control. Loads a chart from a parameter file.
  /// </summary>
  public class ChartWebControl : System.Web.UI.WebControls.WebControl
  {
    private string m_imageFile = "";
    private string m_createdFile = "";
    private string m_localImageDirectory = "";
    private string m_imageHTMLPrefix = "";
    private static System.Random rnd = new System.Random();
    private int m_imageRetainTime = 30; // minutos

    /// <summary>
    /// Chart parameter file
    /// </summary>
    private string m_paramFile = "";
    private string[] m_parameters = new string[0];

    private string m_chartMap = "CHARTMAP";
    /// <summary>
    /// Chart loader wich loaded this chart
    /// </summary>
    private SELTANIA.RChart.ChartLoader loader = new ChartLoader();

    /// <summary>
    /// Chart web control constructor
    /// </summary>
    public ChartWebControl()
    {
      // default values
      Width = new Unit(400);
      Height = new Unit(400);
    }
    /// <summary>
    /// Creates a default chart
    /// </summary>
    internal static void createDefaultChart(ChartLoader l)
    {
      l.setParameter("TITLECHART","Default chart"); // chart with title
      l.setParameter("XLABEL","Month"); // label for the x axis
      l.setParameter("YLABEL","Million $");
      l.setParameter("XSCALE_MIN","0"); // minimum value for x
      l.setParameter("XSCALE_MAX","5.5"); // maximum value for x
      l.setParameter("YSCALE_MIN","-15"); // min value for y
      l.setParameter("BIG_TICK_INTERVALX","1");  //  x intervals, for x1 and y1 scales
      l.setParameter("BIG_TICK_INTERVALY","10");
      l.setParameter("XAXIS_LABELS","June|July|Aug.|Sept.|Oct.|Nov.|Dec.");
      l.setParameter("CERO_XAXIS","LINE");
      l.setParameter("YAXIS_INTEGER","TRUE"); // decimal places for the Y Axis

      l.setParameter("SERIE_1","Products"); //series name, for the first series
      l.setParameter("SERIE_2","Services");

      l.setParameter("SERIE_TYPE_1","BAR"); // serie type for the first serie: BAR
      l.setParameter("SERIE_TYPE_2","BAR");

      l.setParameter("SERIE_FONT_1","Arial|PLAIN|8");  // fonts for labels
      l.setParameter("SERIE_FONT_2","Arial|PLAIN|8");
      l.setParameter("SERIE_DATA_2","-10|41|48|39|36"); // Series values
      l.setParameter("SERIE_BORDER_TYPE_1","RAISED");//border types
      l.setParameter("SERIE_BORDER_TYPE_2","RAISED");
      l.setParameter("SERIE_BAR_STYLE_1","ff00");// Style for the 1st serie  (green bar)
      l.setParameter("SERIE_BAR_STYLE_2","ff"); // style for the second serie (blue bar)
      l.setParameter("BARCHART_BARSPACE","1");
      l.setParameter("LEFT_MARGIN","0.15"); // space between the y axis and the frame
      l.setParameter("CHART_FILL","ffcc00"); //backgroun for the complete chart
      l.setParameter("SERIE_NEGATIVE_STYLE_2","RED"); // style for negative values (only for the second serie)
      l.setParameter("YLABEL_VERTICAL","TRUE"); // Show the text of y axis vertical
      l.setParameter("SERIE_DATA_1","12|43|50|45|30");
      l.setParameter("SERIE_TIPS_1","12|43|50|45|30"); // pop-up tips
      l.setParameter("CHART_SHOW_TIPS","true"); // activate tips
    }
    /// <summary>
    /// Obtains the current chart
    /// </summary>
    public Chart getChart() {return loader.gChart;}

    /// <summary>
    /// Reads the chart parameters, loading a pre-defined chart
    /// The loader is necesary for user customizations
    /// You can use this chart loader to create a new chart.
    /// @see SELTANIA.RChart.ChartLoader
    /// </summary>
    public ChartLoader getChartLoader() { return loader;}

    /// <summary>
    /// Change the chart loader (useful for customizations)
    /// You can also use getChartLoader() for this purpose.
    /// @see SELTANIA.RChart.ChartLoader
    /// </summary>
    public void setChartLoader(ChartLoader l){loader = l;}
    
    /// <summary>
    /// Image file for this current component
    /// </summary>
    [
      System.ComponentModel.Category("Misc"),
      System.ComponentModel.Description("Current image file")
    ]
    public string ImageFile {
      get{return m_imageFile;}
    }

    /// <summary>
    /// File wich contains the chart parameters
    /// </summary>
    [
      System.ComponentModel.Description("Parameters file"),
      System.ComponentModel.Category("Data")      
    ]
    public string paramFile{
      get {return m_paramFile;}
      set {m_paramFile = value;}
    }
    

    /// <summary>
    /// HTML code to access the image directory & host
    /// if we have the code with this String, the image
    /// for the chart control will be
    /// value of this propoerty + chart id
    /// </summary>
    [
      System.ComponentModel.Category ("Misc"),
      System.ComponentModel.Description("Image directory in HTML code")
    ]
    public string ImageHTMLPrefix {
      get {return m_imageHTMLPrefix;}
      set {m_imageHTMLPrefix = value;}
    }
    
    /// <summary>
    /// Time, in minutes, to remove a gif file from the file system
    /// </summary>
    [
      System.ComponentModel.Category ("Misc"),
      System.ComponentModel.Description("Delete gif file on server after X minutes")
    ]
    public int ImageRetainTime {
      get {return m_imageRetainTime;}
      set {m_imageRetainTime = value;}
    }
    
    /// <summary>
    /// Name of the chart map
    /// </summary>
    [
    System.ComponentModel.Category ("Misc"),
    System.ComponentModel.Description("Name of the map")
    ]
    public string MapName{
      get {return m_chartMap;}
      set {m_chartMap = value;}
    }
    /// <summary>
    /// Local directory for images, for example c:\inetpub\tmp
    /// by default, the images(gif's) are created in the bin directory of the web site
    /// this property could indicate a web directory where the images could be
    /// allocated
    /// </summary>
    [
      System.ComponentModel.Category ("Misc"),
      System.ComponentModel.Description("Local image directory")
    ]
    public string LocalImageDirectory {
      get {return m_localImageDirectory;}
      set {m_localImageDirectory = value;}
    }
    private void log(string s){
    }

    /// <summary>
    /// Render method
    /// </summary>
   protected override void Render(HtmlTextWriter writer)
   {
     string imageHTML="";
     //Get the current image object
     if (m_createdFile.CompareTo("") != 0)
     {

        FileInfo f = new FileInfo(m_createdFile);
        if (!f.Exists)
          m_createdFile = "";
     }

      // Runs before the new image is written, so the current file is newer than the cutoff and is
      // kept.
      DeleteOldImages();

      //Create a new image if none is present
      if (m_createdFile.CompareTo("") == 0)
      {
        // New names come from 100000 values of one generator that all controls share; two
        // controls may still get the same name.
        lock (rnd)
          m_imageFile = "seltania" + rnd.Next(100000)+".gif";
      }
      // The name stays the same between renders while the file exists, so the same image is
      // overwritten and not recreated.
      m_createdFile = m_imageFile;
      if (m_localImageDirectory.CompareTo("") != 0)
        m_createdFile = m_localImageDirectory + @"\" + m_createdFile;
      FileInfo imageFileInfo = new FileInfo(m_createdFile);

      log("file: (" +m_paramFile+")");
      // Chart parameters
      if (m_paramFile.Length > 0)
        loader.loadFromFile(m_paramFile,true);
      else
        createDefaultChart(loader);
      // Each entry must look like NAME=VALUE; those with no '=' or with '=' in first place are
      // skipped. These entries override values from the file or default chart because they are set
      // later.
      if (m_parameters != null)
      {
        for (int j = 0; j < m_parameters.GetLength(0);j++)
        {
          int posIgual = m_parameters[j].IndexOf("=");
          if (posIgual > 0)
          {
            loader.setParameter(m_parameters[j].Substring(0,posIgual),m_parameters[j].Substring(posIgual + 1));
          }
        }
      }
      Chart chart = loader.buildChart();

      // Unit.Value is cast straight to pixels, so it is in pixels only when the unit type is
      // pixels.
      chart.setSize ((int)Width.Value, (int)Height.Value);

      Console.WriteLine(imageFileInfo.FullName);
      chart.saveToFile(imageFileInfo.FullName,"GIF");

      imageHTML = imageFileInfo.FullName;

      // With no prefix the src is a server file path; a prefix gives the URL as prefix plus file
      // name, so the prefix must end with a separator.
      if (m_imageHTMLPrefix.CompareTo("") != 0)
        imageHTML = m_imageHTMLPrefix + m_imageFile;
      string theHTML = "<img src=\""+imageHTML+"\" ";
      if (m_chartMap.Length > 0)
        theHTML = theHTML + " USEMAP=\"#" + m_chartMap + "\"";
      theHTML = theHTML + " border=0 />";      
      writer.Write(theHTML);
   }
    /// <summary>
    /// Delete orphan images from the file system
    /// </summary>
    private void DeleteOldImages(){

      string[] gifFiles;
      // With no local directory this is the process working directory, which Render also uses for
      // relative image paths.
      string dir = System.Environment.CurrentDirectory;
      if ( m_localImageDirectory.CompareTo("") != 0)
        dir = m_localImageDirectory;
      // Only files with the generated seltania*.gif pattern are candidates, so other images in the
      // folder are left.
      gifFiles = Directory.GetFiles(dir,"seltania*.gif");
      for (int i = 0; i < gifFiles.GetLength(0); i++) {
        FileInfo c = new FileInfo(gifFiles[i]);
        DateTime n = DateTime.Now;
        // Deletes a file once it is older than the retention time, e.g. written at 10:00 with 30
        // minutes it goes after 10:30.
        if ( n.Subtract(c.LastWriteTime.AddMinutes(m_imageRetainTime)).TotalMinutes > 0)
          File.Delete(gifFiles[i]);
      }

    }
  }
}
