/*
 * Hosts a chart built by a ChartLoader and paints it in a Windows Forms control, adding scroll
 * bars and a zoom panel when the chart has a virtual size. buildChart and setChart replace the
 * chart, unhooking this control as a listener of the old chart and hooking it to the new one. Each
 * paint runs updateSize, which lays the chart out again only when the width, height or zoom has
 * changed since the last layout. resetChart zeroes those remembered values to force a layout on
 * the next paint. The zoom buttons and scroll bars change the zoom or the chart offsets and then
 * call Refresh, so the new values take effect in OnPaint.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace SELTANIA.RChart
{
   /// <summary>
   /// Implementing ChartListener lets the chart call back into chartEvent and paintUserExit once
   /// addChartListener has registered this control.
   /// </summary>
   public class ChartControl : System.Windows.Forms.Control, SELTANIA.RChart.ChartListener
  {
    private SELTANIA.RChart.Chart chart = null;

    ///<summary>
    /// Chart loader
    ///</summary>
    private SELTANIA.RChart.ChartLoader loader = new ChartLoader();

    // variables para el control del zoom
    private int lastWidth = 0;
    /// <summary>
    /// Together with lastWidth and lastZoom, this holds the values used at the last layout; zero
    /// never matches a real size, so resetChart can force the next paint to lay the chart out
    /// again.
    /// </summary>
    private int lastHeight = 0;
    private int lastZoom = 0;

    // some ui components
    private System.Windows.Forms.VScrollBar vScrollBar = new System.Windows.Forms.VScrollBar();
    private System.Windows.Forms.HScrollBar hScrollBar = new System.Windows.Forms.HScrollBar();
    /// <summary>
    /// Chart allow zoom
    /// </summary>
    public bool allowZoom = true;
    /// <summary>
    /// Maximum zoom (200%)
    /// </summary>
    public int maxZoom = 200;
    /// <summary>
    /// Minimum zoom (50%)
    /// </summary>
    public int minZoom = 50;
    /// <summary>
    /// Current zoom
    /// </summary>
    public int currentZoom = 100;
    /// <summary>
    /// Zoom increment
    /// </summary>
    public int zoomIncrement = 25; //%
    /// <summary>
    /// Virtual height and width as captured by activateScroll, used as the 100% base for zoom; a
    /// value of zero or less means that axis gets no scroll bar.
    /// </summary>
    private int originalHeight = -1;
    private int originalWidth = -1;
    private System.Windows.Forms.Button plusZoom = new System.Windows.Forms.Button();
    private System.Windows.Forms.Button minusZoom = new System.Windows.Forms.Button();
    private System.Windows.Forms.Label zoom = new System.Windows.Forms.Label();
    private System.Windows.Forms.Panel zoomPanel = new System.Windows.Forms.Panel();
    /// <summary>
    /// Show hand when we are over a chart point
    /// </summary>
    public bool changePointer = true;

    /// <summary>
    /// Default chart constructor.
    /// </summary>
    public ChartControl()
    {
      // The scroll bars and zoom panel are configured here, before createDefaultChart runs
      // buildChart, which may add them to Controls.
      InitializeComponent();
      // default chart
      createDefaultChart();
    }

    /// <summary>
    /// Loads a default chart
    /// </summary>
    public void createDefaultChart()
    {
      ChartLoader l = loader;
      // The loader is cleared before and after the build, so no earlier parameters reach the
      // default chart and the defaults are not left behind for the next load through
      // getChartLoader.
      l.clearParams();
      l.setParameter("TITLECHART","Default chart");
      l.setParameter("XLABEL","Axis label");
      l.setParameter("YLABEL","Y label");
      l.setParameter("XSCALE_MIN","0");
      l.setParameter("XSCALE_MAX","3.5");
      l.setParameter("YSCALE_MIN","-15");
      l.setParameter("BIG_TICK_INTERVALX","1");
      l.setParameter("BIG_TICK_INTERVALY","10");
      l.setParameter("XAXIS_LABELS","June|July|Aug.|Sept.|Oct.|Nov.|Dec.");
      l.setParameter("CERO_XAXIS","LINE");
      l.setParameter("YAXIS_INTEGER","TRUE");
      l.setParameter("SERIE_1","Series 1");
      l.setParameter("SERIE_2","Series 2");
      l.setParameter("SERIE_TYPE_1","BAR");
      l.setParameter("SERIE_TYPE_2","BAR");
      l.setParameter("SERIE_FONT_1","Arial|PLAIN|8");
      l.setParameter("SERIE_FONT_2","Arial|BOLD|8");
      l.setParameter("BOTTOM_MARGIN","0.18");
      l.setParameter("SERIE_DATA_2","-10|39|36");
      l.setParameter("SERIE_BORDER_TYPE_1","RAISED");
      l.setParameter("SERIE_BORDER_TYPE_2","RAISED");
      l.setParameter("SERIE_BAR_STYLE_1","ff00");
      l.setParameter("SERIE_BAR_STYLE_2","ff");
      l.setParameter("BARCHART_BARSPACE","1");
      l.setParameter("LEFT_MARGIN","0.15");
      l.setParameter("CHART_FILL","ffcc00");
      l.setParameter("SERIE_NEGATIVE_STYLE_2","RED");
      l.setParameter("YLABEL_VERTICAL","TRUE");
      l.setParameter("SERIE_DATA_1","50|45|30");
      l.setParameter("SERIE_FORMAT_1","0");
      buildChart();
      loader.clearParams();
    }
    #region Component Designer generated code
    /// <summary>
    /// The button images are read from relative paths, so they are looked up in the current working
    /// directory; a missing file is only logged and the button stays blank.
    /// </summary>
    private void InitializeComponent() {

      this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
      this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;

      // oyentes
      this.vScrollBar.Scroll += new ScrollEventHandler(vScrollBar_Scroll);
      this.vScrollBar.ValueChanged += new EventHandler(vScrollBar_ValueChanged);
      this.hScrollBar.Scroll += new ScrollEventHandler(hScrollBar_Scroll);
      this.hScrollBar.ValueChanged += new EventHandler(hScrollBar_ValueChanged);

      this.plusZoom.Size = new System.Drawing.Size(16, 16);
      this.plusZoom.Location = new System.Drawing.Point(0, 0);

      FileInfo f = new FileInfo("plus.bmp");
      if (!f.Exists)
        System.Console.WriteLine ("plus.bmp cannot be found");
      else
        this.plusZoom.Image = Image.FromFile("plus.bmp");
      this.plusZoom.Click += new EventHandler(plusZoom_Click);

      this.minusZoom.Size = new System.Drawing.Size(16, 16);
      this.minusZoom.Location = new System.Drawing.Point(17, 0);
      f = new FileInfo("minus.bmp");
      if (!f.Exists)
        System.Console.WriteLine ("minus.bmp cannot be found");
      else
        this.minusZoom.Image = Image.FromFile("minus.bmp");
      this.minusZoom.Click += new EventHandler(minusZoom_Click);

      this.zoom.Size = new Size (100, 16);
      this.zoom.Text = "100 %";
      this.zoom.Location = new Point(33,0);

      this.zoomPanel.Size = new System.Drawing.Size(16,16);
      this.zoomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.zoomPanel.Controls.Add(this.plusZoom);
      this.zoomPanel.Controls.Add(this.minusZoom);
      this.zoomPanel.Controls.Add(this.zoom);
      BackColor = System.Drawing.Color.White;
    }

    #endregion

    private void plusZoom_Click(object sender,EventArgs e) {
      // The zoom is clamped at maxZoom: from 175 with a step of 25, 200 is not below 200, so
      // currentZoom becomes exactly 200. Refresh then reaches updateSize, which sees the changed
      // zoom.
      if (currentZoom + zoomIncrement < maxZoom)
        currentZoom += zoomIncrement;
      else
        currentZoom = maxZoom;
      Refresh();
    }

    private void minusZoom_Click(object sender, EventArgs e){
      // The mirror of plusZoom: with minZoom 50 and a step of 25, 75 goes to 50 and stops there.
      if (currentZoom - zoomIncrement > minZoom)
        currentZoom -= zoomIncrement;
      else
        currentZoom = minZoom;
      Refresh();
    }

    private void vScrollBar_ValueChanged(object sender, EventArgs e){
    }

    private void vScrollBar_Scroll(object sender, ScrollEventArgs e) {
      int newY = 0;
      // Keeps the visible window inside the virtual height. With virtualHeight 800 and a visible
      // height of 300, a NewValue of 600 becomes 500; if the virtual height is smaller than the
      // view, the result goes negative and is set to 0.
      if (e.NewValue + chart.getSize().Height < chart.virtualHeight)
        newY = e.NewValue;
      else
        newY = chart.virtualHeight - chart.getSize().Height;
      if (newY < 0)
        newY = 0;
      chart.offsetY = newY;
      // When the first plotter is a 3D bar or line plotter, the whole chart is marked for
      // repainting after the offset changes.
      if (chart.Plotters[0] is BarPlotter3D)
        chart.repaintAll = true;
      if (chart.Plotters[0] is LinePlotter3D)
        chart.repaintAll = true;
      Refresh();
    }

    private void hScrollBar_ValueChanged(object sender, EventArgs e){
    }

    private void hScrollBar_Scroll(object sender, ScrollEventArgs e) {
      int newX = 0;

      if (e.NewValue + chart.getSize().Width < chart.virtualWidth)
        newX = e.NewValue;
      else
        newX = chart.virtualWidth - chart.getSize().Width;
      if (newX < 0)
        newX = 0;
      chart.offsetX = newX;
      if (chart.Plotters[0] is LinePlotter3D)
        chart.repaintAll = true;
      if (chart.Plotters[0] is BarPlotter3D)
        chart.repaintAll = true;
      Refresh();
    }

    /// <summary>
    /// Left empty so the control does not erase its background; all drawing is left to chart.paint
    /// in OnPaint.
    /// </summary>
    protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
    {
    }

    /// <summary>
    /// Overrides Control.OnPaint()
    /// </summary>
    protected override void OnPaint(PaintEventArgs e){
      updateSize();
      chart.paint(e.Graphics);
    }
    private void updateSize(){
      chart.repaintAll = true;

      // The chart is sized and the scroll and zoom layout rebuilt only when the size or zoom
      // differs from the last layout.
      if (lastWidth != this.Width || lastHeight != this.Height || lastZoom != currentZoom) {
        chart.setSize(this.Width, this.Height);
        lastWidth = this.Width;
        lastHeight = this.Height;
        lastZoom = currentZoom;
        if (chart.withScroll) {
          if (allowZoom) {
            zoom.Text = "" + currentZoom + "%";
            // Zoom scales the captured size with integer arithmetic: an originalHeight of 600 at
            // 150% gives a virtualHeight of 900.
            if (originalHeight > 0)
              chart.virtualHeight = originalHeight*currentZoom/100;
            else
              chart.virtualHeight = 0;
            if (originalWidth > 0)
              chart.virtualWidth = originalWidth*currentZoom/100;
            else
              chart.virtualWidth = 0;
          }
          // The chart area is the control size plus one, minus the space taken by the vertical
          // scroll bar, the horizontal scroll bar and the zoom panel, each only if it was added.
          int w = 1 + this.Size.Width;
          if (originalHeight > 0)
            w -= vScrollBar.Width;
          int h = 1 + this.Size.Height;
          if (originalWidth > 0)
            h -= hScrollBar.Height;
          if (allowZoom)
            h -= zoomPanel.Height;
          chart.repaintAll = true;
          chart.resetOriginalSize();
          chart.setSize(w,h);
          refreshSizes();
        }
      }
    }
    /// <summary>
    /// Obtains the current chart.
    /// </summary>
    public Chart getChart() { return chart; }

    /// <summary>
    /// Change the current chart
    /// </summary>
    public void setChart (SELTANIA.RChart.Chart c){
      // The old chart stops sending events here. Scroll controls come back only if the new chart
      // has a virtual size, and resetChart makes the next paint lay out the new chart.
      if (chart != null) chart.removeChartListener(this);
      removeScroll();
      chart = c;
      if (c.virtualWidth > 0 || c.virtualHeight > 0)
        activateScroll();
      resetChart();
      chart.addChartListener(this);
    }

    /// <summary>
    /// Current chart loader. You can load a chart using this chart loader.
    /// @see SELTANIA.RChart.ChartLoader
    /// </summary>
    public ChartLoader getChartLoader() { return loader;}
    private void resetChart()
    {
      lastWidth = 0;
      lastHeight = 0;
      lastZoom= 0;
    }

    /// <summary>
    /// Creates the chart.
    /// </summary>
    public SELTANIA.RChart.Chart buildChart()
    {
      resetChart();
      removeScroll();
      if (chart != null)
        chart.removeChartListener(this);
      chart = loader.buildChart();
      // additional params
      allowZoom = loader.getParameter("CHART_ALLOW_ZOOM","TRUE").ToUpper().CompareTo("TRUE") == 0;
      bool err = false;
      // Each zoom limit keeps its current value unless its parameter is non-empty; then
      // getIntParam supplies the value, with fallbacks of 200, 50 and 25.
      if (loader.getParameter("CHART_MAX_ZOOM","").Length  > 0)
        maxZoom = loader.getIntParam("CHART_MAX_ZOOM",200,ref err);
      if (loader.getParameter("CHART_MIN_ZOOM","").Length > 0)
        minZoom = loader.getIntParam("CHART_MIN_ZOOM",50,ref err);
      if (loader.getParameter("CHART_ZOOM_INC","").Length > 0)
        zoomIncrement = loader.getIntParam("CHART_ZOOM_INC",25,ref err);
      chart.addChartListener(this);
      // This first layout at the full control size happens before any scroll controls exist, so
      // activateScroll can read that size when it sets the scroll ranges and the start offset.
      updateSize();
      if (loader.interactive == true)
        activateScroll();
      // Scrolling changes the area the chart gets, so the next paint lays it out again.
      resetChart();
      return chart;
    }

    /// <summary>
    /// Records the virtual size as the zoom base and adds a scroll bar only for an axis whose
    /// virtual size is positive. The vertical offset is placed at the bottom of the virtual area:
    /// 800 - 300 gives 500.
    /// </summary>
    private void activateScroll(){
      removeScroll();
      chart.withScroll = true;
      originalHeight = chart.virtualHeight;
      originalWidth = chart.virtualWidth;
      if (originalWidth > 0)
        Controls.Add(hScrollBar);
      if (originalHeight > 0)
        Controls.Add(vScrollBar);
      if (allowZoom)
        Controls.Add(zoomPanel);
      refreshSizes();
      if (originalHeight > 0)
        chart.offsetY = originalHeight - chart.getSize().Height;
      else
        chart.offsetY = 0;
    }
    /// <summary>
    /// Each control is removed only if present, so this can be called when nothing has been added.
    /// </summary>
    private void removeScroll() {
      if (Controls.Contains(vScrollBar))
        Controls.Remove(vScrollBar);
      if (Controls.Contains(hScrollBar))
        Controls.Remove(hScrollBar);
      if (Controls.Contains(zoomPanel))
        Controls.Remove(zoomPanel);
    }

    /// <summary>
    /// Mouse input goes to the chart, which may answer through chartEvent, for example to change
    /// the cursor.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e) {
      base.OnMouseMove(e);
      if (chart != null)
        chart.mouseMoved(e.X,e.Y);
    }

    protected override void OnMouseDown (MouseEventArgs e) {
      base.OnMouseDown(e);
      if (chart != null)
        chart.mouseClick();
    }
    /// <summary>
    /// Required by ChartListener; nothing is drawn here.
    /// </summary>
    public void paintUserExit(Chart c, Graphics g){
    }
    /// <summary>
    /// The cursor changes only when changePointer is set. Tip updates repaint the control, and
    /// after an update the chart is resized to the client area before it is repainted.
    /// </summary>
    public void chartEvent (Chart c, int type){
      if (changePointer)
      {
        if (type == Chart.EVENT_ENTER_POINT)
          Cursor = Cursors.Hand;
        if (type == Chart.EVENT_LEAVE_POINT)
          Cursor = Cursors.Default;
      }

      if (type == Chart.EVENT_TIP_UPDATE)
        Refresh();
      if (type == Chart.EVENT_AFTER_UPDATE) {
        chart.setSize(this.ClientSize.Width,this.ClientSize.Height);
        Refresh();
      }
    }
    /// <summary>
    /// Scroll ranges run from 0 to the virtual size, with steps of 20% and 75% of the visible size:
    /// 80 and 300 for a width of 400. The offset is clamped to 0 through virtual minus visible;
    /// with a virtual width of 300 and a view of 400, the first check gives -100 and the second
    /// sets it to 0.
    /// </summary>
    private void refreshSizes() {
      if (chart.virtualWidth > 0) {
        int w = chart.getSize().Width;
        hScrollBar.Minimum = 0;
        hScrollBar.Maximum = chart.virtualWidth;
        hScrollBar.SmallChange = (int)(chart.getSize().Width*0.2);
        hScrollBar.LargeChange = (int)(chart.getSize().Width*0.75);
        if (chart.offsetX > chart.virtualWidth - w) chart.offsetX = chart.virtualWidth - w;
        if (chart.offsetX < 0) chart.offsetX = 0;
        if (chart.offsetX > chart.virtualWidth - w) chart.offsetX = 0;
        hScrollBar.Value = chart.offsetX;
        chart.withScroll = true;
      }

      if (chart.virtualHeight > 0) {
        int h = chart.getSize().Height;
        vScrollBar.Minimum = 0;
        vScrollBar.Maximum = chart.virtualHeight;
        vScrollBar.SmallChange = (int)(chart.getSize().Height*0.2);
        vScrollBar.LargeChange = (int)(chart.getSize().Height*0.75);
        if (chart.offsetY > chart.virtualHeight - h) chart.offsetY = chart.virtualHeight - h;
        if (chart.offsetY < 0) chart.offsetY = 0;
        if (chart.offsetY > chart.virtualHeight - h) chart.offsetY = 0;

        vScrollBar.Value = chart.offsetY;
        chart.withScroll = true;
      }
    }
  }
}
