/*
 * Lays out and paints a chart made of a title, up to ten plotters sharing one X, one Y and an
 * optional second Y scale, axis labels, a legend, target zones, notes and tips, and it handles
 * mouse hover, clicks and timed reloads. Each paint first runs the layout for the chosen legend
 * position, which turns margin fractions into pixel boxes for the plotter, axes, labels and
 * legend. It then copies the plotter box into the scales and draws layer by layer, either onto the
 * caller's Graphics or onto bitmaps used for double buffering and scrolling. mouseMoved maps the
 * cursor, plus the scroll offset, onto scale values and onto the series and chart hot areas, then
 * updates the selection that paintTips and mouseClick read and notifies listeners. A background
 * Updater thread can reload and rebuild the chart through the loader, and paint, mouseMoved and
 * that rebuild all lock on the chart object.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;

namespace SELTANIA.RChart
{
	/// <summary> Chart class. Represents the main chart. Takes a title and defines a plotter and two axis.
	/// 
	/// </summary>
	public class Chart {

		/// <summary>
		/// Cursor position in screen pixels, stored by mouseMoved; paintTips draws the tip box with
		/// its bottom-left corner at this point.
		/// </summary>
		public int currentX;

		public int currentY;

		/// <summary>
		/// Cursor values on the X, Y and second Y scales, set by mouseMoved from the cursor plus
		/// the offset; all three are reset to 0 first, so a missing axis leaves 0.
		/// </summary>
		public double currentValueX;
		public double currentValueY;
		public double currentValueY2;

		public VAxisLabel YLabel;
		public VAxisLabel Y2Label;
		public HAxisLabel XLabel;
		public Legend legend;

		public Axis XAxis;
		public Axis YAxis;
		public Axis Y2Axis;
		public Title title;

		public System.Drawing.Image backImage;

		/// <summary>
		/// Applied both to the caller's Graphics and to every buffer Graphics that paint creates.
		/// </summary>
		public System.Drawing.Drawing2D.SmoothingMode graphicsSmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
		public System.Drawing.Text.TextRenderingHint graphicsTextMode = System.Drawing.Text.TextRenderingHint.SystemDefault;

		/// <summary>
		/// When false, mouseMoved only updates the cursor values: no hit testing, no selection and
		/// no enter, tip or click-ready state; an earlier selection is still cleared, which can
		/// fire a leave event.
		/// </summary>
		public bool activateSelection = false;

		/// <summary>
		/// Margins are fractions of the visible width or height, not pixels; e.g. 0.125 of a 300
		/// pixel height gives a 37 pixel band after truncation.
		/// </summary>
		public double bottomMargin = 0.125;
		public double topMargin = 0.125;
		/// <summary>
		/// Width fraction taken off the plotter when a second Y axis or label is shown, half for
		/// each, so the default 0 leaves the plotter width unchanged.
		/// </summary>
		public double secondYAxisMargin = 0;
		public double leftMargin = 0.125;
		public double rightMargin = 0.125;
		public double legendMargin = 0.2;
		/// <summary>
		/// Fraction kept free at the far end of the X and Y scales: paint sets screenMaxMargin to
		/// screenMax times (1 - axisMargin), except for X when fullXAxis is set.
		/// </summary>
		public double axisMargin = 0.0625;

		/// <summary>
		/// When true, every paint restores the virtual size captured on the first paint and reruns
		/// the layout; when false, positions and sizes set by hand are kept.
		/// </summary>
		public bool autoSize = true;

		/// <summary>
		/// Fixed capacity of ten; Plotters[0] owns the scales and the layout box that the others
		/// copy, and entries at PlottersCount and beyond are null.
		/// </summary>
		public Plotter[] Plotters = new Plotter[10];
		private int PlottersCount = 0;

		/// <summary>
		/// Picks the layout method AutoSize calls; a value that matches none of the three constants
		/// leaves every box untouched.
		/// </summary>
		public int layout = LAYOUT_LEGEND_RIGHT;
		public static int LAYOUT_LEGEND_RIGHT = 0;
		public static int LAYOUT_LEGEND_TOP = 1;
		public static int LAYOUT_LEGEND_BOTTOM = 2;

		public System.Drawing.Color tipColor = System.Drawing.Color.Yellow;
		public System.Drawing.Color tipFontColor = System.Drawing.Color.Black;
		public System.Drawing.Font tipFont = new System.Drawing.Font(new System.Drawing.FontFamily("Arial"), 10f);
    
		/// <summary>
		/// Cursor position at the last tip update event; mouseMoved fires EVENT_TIP_UPDATE only
		/// when the cursor is more than 2 pixels from it on either axis.
		/// </summary>
		private int cursorLastX = 0;
		private int cursorLastY = 0;

		/// <summary>
		/// Added as TARGET to every AREA of the HTML image map when not empty.
		/// </summary>
		public string htmlLinkTarget = "";

		/// <summary>
		/// showTips turns on both the tip box in paintTips and the ALT and TITLE attributes in
		/// getHTMLImageMap; showPosition shows the Y value under the cursor only when no tip
		/// applies.
		/// </summary>
		public bool showTips = false;
		public bool showPosition = false;

		public ChartLoader loader = null;
		/// <summary>
		/// Sleep time of the updater thread between cycles, cast to int before use.
		/// </summary>
		public long msecs = 2000;
		internal bool stopped = false;
		public string reloadFrom = "";
		public bool autoRebuild = true;
		private Updater deamon = null;

		/// <summary>
		/// Buffers reused across paints: finalImage is the width by height double buffer, while
		/// chartImage and backTmpImage are virtual sized and used only with scrolling; each is
		/// disposed before it is replaced.
		/// </summary>
		private System.Drawing.Image chartImage = null;
		private System.Drawing.Image finalImage = null;
		private System.Drawing.Image backTmpImage = null;

		public bool doubleBuffering = true;

		/// <summary>
		/// Virtual drawing area, which can be larger than width and height when scrolling; each
		/// layout raises it to at least the visible size. offsetX and offsetY are the scroll
		/// position inside it, added to cursor coordinates and used as the source corner when
		/// buffers are copied to the screen.
		/// </summary>
		public int virtualWidth = 0;
		public int virtualHeight = 0;
		public int offsetX = 0;
		public int offsetY = 0;

		/// <summary>
		/// Virtual size captured on the first paint after a reset, with -1 meaning not yet
		/// captured; autoSize restores it before each layout so the raise to the visible size is
		/// worked out again from the caller's size.
		/// </summary>
		internal int originalVirtualWidth = -1;
		internal int originalVirtualHeight = -1;

		public bool withScroll = false;

		public FillStyle back = null;
		public LineStyle border = null;

		/// <summary>
		/// Size at the previous paint; a change forces a full repaint.
		/// </summary>
		private int lastWidth = -1;
		private int lastHeight = -1;

		/// <summary>
		/// repaintAll redraws the background, grid and plotters, and when it is false only the
		/// overlays are redrawn over cached bitmaps. paint forces repaintAlways to true unless
		/// withScroll is set, so this caching only takes effect while scrolling.
		/// </summary>
		public bool repaintAll = true;
		public bool repaintAlways = true;

		private Vector chartListeners = new Vector();
		/// <summary>
		/// Selection found by the latest mouseMoved, read by paintTips, mouseClick and listeners;
		/// selectedSeriePoint is the index of the hot area within the serie, or -1 for none.
		/// </summary>
		public ChartLabel selectedLabel = null;
		public DataSerie selectedSerie = null;
		public int selectedSeriePoint = -1;

		public bool fullXAxis = false;

	  /// <summary>
	  /// Visible size in pixels, changed through setSize; the default is 300 by 300.
	  /// </summary>
	  internal int width = 300;
	  internal int height = 300;

		protected Vector targetZones = new Vector();
		protected Vector notes = new Vector();

		/// <summary>
		/// Both lists are emptied at the start of every paint, so they only hold what was added
		/// during the latest paint.
		/// </summary>
		internal Vector chartHotAreas = new Vector();
		internal Vector floatingObjects = new Vector();

		public static int dnum = 8;

		/// <summary>
		/// Always returns 0, so the check in paint creates a default legend whenever none is set.
		/// </summary>
		public static int d()
		{
			return 0;
		}

		public Chart(Title t, Plotter p, Axis X, Axis Y)
		{
			resetChart(t, p, X, Y);

		}

		/// <summary>
		/// Leaves no plotter, no axes and a null title; the layout and paint code set title fields
		/// without a null check.
		/// </summary>
		internal Chart() : base()
		{
		}

		/// <summary> Reset the chart with new plotter and axis
		/// 
		/// </summary>
		/// <param name="t">title
		/// </param>
		/// <param name="p">Plotter
		/// </param>
		/// <param name="X">X axis
		/// </param>
		/// <param name="Y">Y axis
		/// </param>
		public void  resetChart(Title t, Plotter p, Axis X, Axis Y)
		{
			// Clears every part first, including the stacked axis sizes, so nothing from the
			// previous chart carries over. It then links the new plotter and axes both ways: the
			// plotter takes each axis scale and each axis points back at the plotter.
			PlottersCount = 0;
			Plotters = new Plotter[10];
			XAxis = null;
			YAxis = null;
			Y2Axis = null;
			YLabel = null;
			Y2Label = null;
			XLabel = null;
			legend = null;
			title = null;
			border = null;
			back = null;
			selectedSerie = null;
			selectedSeriePoint = -1;
			repaintAll = true;
			removeTargetZones();
			removeNotes();
			chartHotAreas.removeAllElements();
			floatingObjects.removeAllElements();
			stackedAxisSizes.Clear();

			Plotters[0] = p;
			XAxis = X;
			YAxis = Y;

			// With a null plotter PlottersCount stays 0, and paint only draws an error text.
			if (Plotters[0] != null)
			{
				if (X != null)
				{
					Plotters[0].XScale = X.scale;
					X.plot = Plotters[0];
				}
				if (Y != null)
				{
					Plotters[0].YScale = Y.scale;
					Y.plot = Plotters[0];
				}
				PlottersCount = 1;
			}

			// A null title is replaced by an empty one because the layout methods and paint set
			// its fields without checks.
			title = t;
			if (title == null)
				title = new Title("");
		}
    
		/// <summary> Add a target zone for the Y axis
		/// 
		/// </summary>
		/// <param name="zone">The target zone to be added
		/// </param>
		public void  addTargetZone(TargetZone zone)
		{
			targetZones.addElement(zone);
		}

		/// <summary> Remove all target zones of the Y axis
		/// 
		/// </summary>
		public void  removeTargetZones()
		{
			targetZones.removeAllElements();
		}

		/// <summary> Adds a text over the chart area
		/// 
		/// </summary>
		/// <param name="note">the note just added
		/// </param>
		public void  addNote(System.String note)
		{
			notes.addElement(note);
		}

		/// <summary> Remove all notes added to the chart to be shown 
		/// 
		/// </summary>
		public void  removeNotes()
		{
			notes.removeAllElements();
		}
    
		/// <summary> Get all target zones of the Y axis
		/// 
		/// </summary>
		/// <returns> Target zones added, or an empty array if none has been added
		/// </returns>
		public TargetZone[] getTargetZones()
		{
			// Returns a copy, so changing the array does not change the chart's list; with no
			// zones the array is empty.
			TargetZone[] vets = new TargetZone[targetZones.size()];
			for (int i = 0; i < vets.GetLength(0); i++)
				vets[i] = (TargetZone) targetZones.elementAt(i);
			return vets;
		}

		/// <summary> Paint the target zones
		/// 
		/// </summary>
		/// <param name="g">graphic surface
		/// </param>
		protected void  paintTargetZones(System.Drawing.Graphics g)
		{
			// Each zone receives this chart and the plotter depth before drawing; Plotters[0] must
			// exist, which paint has already checked.
			for (int i = 0; i < targetZones.size(); i++)
			{
				TargetZone zone = (TargetZone) targetZones.elementAt(i);
				zone.chart = this;
				zone.effect3D = Plotters[0].depth;
				zone.paint(g, XAxis, YAxis);
			}
		}

		/// <summary> Adds a chart listener as a listener for any chart event
		/// 
		/// </summary>
		/// <param name="cl">The class to get the events
		/// </param>
		public void  addChartListener(ChartListener cl)
		{
			// Listeners are called in the order they were added, and a listener added twice is
			// called twice.
			chartListeners.addElement(cl);
		}

		public void  removeChartListener(ChartListener cl)
		{
			chartListeners.Remove(cl);
		}

		public void  removeAllChartListener()
		{
			chartListeners.removeAllElements();
		}

		public void  addPlotter(Plotter p)
		{
			// The new plotter shares the scales of Plotters[0], so Plotters[0] must be set first,
			// and each layout copies its position and size from it. An eleventh plotter throws
			// IndexOutOfRangeException because the array never grows.
			Plotters[PlottersCount] = p;
			Plotters[PlottersCount].XScale = Plotters[0].XScale;
			Plotters[PlottersCount].YScale = Plotters[0].YScale;
			Plotters[PlottersCount].Y2Scale = Plotters[0].Y2Scale;
			PlottersCount++;
		}

		public void  removePlotters()
		{
			// After this Plotters[0] is null, so paint shows the error text and mouseMoved returns
			// at once until a plotter is set again, e.g. through resetChart.
			for (int i = 0; i < PlottersCount; i++)
				Plotters[i] = null;
			PlottersCount = 0;
		}

		private void  AutoSize()
		{
			// Each layout method fills the plotter, axes, labels and legend boxes, then applies
			// the 3D depth and copies the box to the other plotters.
			if (layout == LAYOUT_LEGEND_RIGHT)
				AutoSize_LayoutRight();
			if (layout == LAYOUT_LEGEND_TOP)
				AutoSize_LayoutTop();
			if (layout == LAYOUT_LEGEND_BOTTOM)
				AutoSize_LayoutBottom();
		}

		/// <summary> Set the size of the graphic.
		/// 
		/// </summary>
		/// <param name="x">new width
		/// </param>
		/// <param name="y">new height
		/// </param>
		public void  setSize(int x, int y)
		{
			// Only stores the size; the next paint sees that it differs from the last one, forces
			// a full repaint and, with autoSize on, lays the chart out again.
			width = x;
			height = y;
		}

		public System.Drawing.Size getSize()
		{
			return new Size(width, height);
		}

		/// <summary> Set the second Y scale of the graphic
		/// 
		/// </summary>
		/// <param name="a">the second Y scale
		/// </param>
		public void  setY2Scale(Axis a)
		{
			// Plotters[0] must be set. Plotters added later through addPlotter take this scale,
			// while plotters added earlier keep the one they copied.
			Plotters[0].Y2Scale = a.scale;
			Y2Axis = a;
			a.rightAxis = true;
			a.plot = Plotters[0];
		}

		private void  setPlotterSize()
		{
			// Runs last in each layout, after adjustSize3d, so every extra plotter gets the box of
			// Plotters[0] with the depth already taken off.
			for (int i = PlottersCount - 1; i >= 1; i--)
			{
				Plotters[i].x = Plotters[0].x;
				Plotters[i].y = Plotters[0].y;
				Plotters[i].width = Plotters[0].width;
				Plotters[i].height = Plotters[0].height;
			}
		}

		private int getCountParallelAxis(Axis axis)
		{
			// Number of extra axis bands to reserve beside the axis; stacked additional axes share
			// the main axis band, so they count 0. Layouts divide a margin by 2 plus this count: a
			// 0.125 left margin on 300 pixels gives an 18 pixel Y axis with no extra axes, and 12
			// with one unstacked extra axis.
			if (axis.stackAdditionalAxis)
				return 0;
			else
				return axis.getAdditionalAxisCount();
		}

		private void  setPositionStackedAxis(Axis axis)
		{
			if (axis == null)
				return ;
			// Splits the axis length evenly between the main axis and its additional axes, each
			// taking one consecutive slice of the screen range. E.g. a vertical axis of height 300
			// and range 40 to 340 with two additional axes: the main axis keeps its y with height
			// 100 and range 40 to 140, and the others get y plus 100 and y plus 200 with ranges
			// 140 to 240 and 240 to 340. Integer division drops any remainder.
			int countAxis = axis.getAdditionalAxisCount() + 1;
			if (axis.stackAdditionalAxis && countAxis > 1)
			{
				// The split overwrites the axis size. Without autoSize nothing lays the axis out
				// again, so an axis still at the size the last split left gets back its full size
				// before it is split again.
				int[] last = (int[]) stackedAxisSizes[axis];
				// E.g. a 300 pixel axis split in three is stored as 300 then 100, so on the next
				// paint it goes back to 300 and is split to 100 again, not to 33.
				if (!autoSize && last != null && axis.width == last[3] && axis.height == last[4] && axis.visibleSize == last[5])
				{
					axis.width = last[0];
					axis.height = last[1];
					axis.visibleSize = last[2];
				}
				int[] full = { axis.width, axis.height, axis.visibleSize };

				if (axis.orientation == Axis.VERTICAL)
				{
					int myy = axis.y;
					int myHeight = axis.height / countAxis;
					int screenMin = axis.scale.screenMin;
					int screenMax = axis.scale.screenMax;
					int screenWidth = (axis.scale.screenMax - axis.scale.screenMin) / countAxis;
					int screenMax2 = (axis.scale.screenMaxMargin - axis.scale.screenMin) / countAxis;
					int visible = axis.visibleSize / countAxis;

					myy += myHeight;
					screenMin += screenWidth;
					axis.height = myHeight;
					axis.scale.screenMax = axis.scale.screenMin + screenWidth;
					axis.scale.screenMaxMargin = axis.scale.screenMin + screenMax2;
					axis.visibleSize = visible;
					for (int i = 0; i < axis.getAdditionalAxisCount(); i++)
					{
						Axis ax = axis.getAdditionalAxis(i);
						ax.y = myy;
						ax.height = myHeight;
						ax.scale.screenMin = screenMin;
						ax.scale.screenMax = ax.scale.screenMin + screenWidth;
						ax.scale.screenMaxMargin = ax.scale.screenMin + screenMax2;
						ax.visibleSize = visible;
						ax.realPosition = axis.realPosition;
						ax.width = axis.width;
						myy += myHeight;
						screenMin += screenWidth;
					}
				}
				else
				{
					// Horizontal axes are split along x the same way, and each additional axis
					// takes the main axis height.
					int myx = axis.x;
					int myWidth = axis.width / countAxis;
					int screenMin = axis.scale.screenMin;
					int screenMax = axis.scale.screenMax;
					int screenWidth = (axis.scale.screenMax - axis.scale.screenMin) / countAxis;
					int screenMax2 = (axis.scale.screenMaxMargin - axis.scale.screenMin) / countAxis;
					int visible = axis.visibleSize / countAxis;

					myx += myWidth;
					screenMin += screenWidth;
					axis.width = myWidth;
					axis.scale.screenMax = axis.scale.screenMin + screenWidth;
					axis.scale.screenMaxMargin = axis.scale.screenMin + screenMax2;
					axis.visibleSize = visible;
					for (int i = 0; i < axis.getAdditionalAxisCount(); i++)
					{
						Axis ax = axis.getAdditionalAxis(i);
						ax.x = myx;
						ax.width = myWidth;
						ax.scale.screenMin = screenMin;
						ax.scale.screenMax = ax.scale.screenMin + screenWidth;
						ax.scale.screenMaxMargin = ax.scale.screenMin + screenMax2;
						ax.visibleSize = visible;
						ax.realPosition = axis.realPosition;
						ax.height = axis.height;
						myx += myWidth;
						screenMin += screenWidth;
					}
				}
				stackedAxisSizes[axis] = new int[] { full[0], full[1], full[2], axis.width, axis.height, axis.visibleSize };
			}
		}

		// Size of each stacked axis before its last split (width, height, visible size), then
		// the size that split left it with.
		private System.Collections.Hashtable stackedAxisSizes = new System.Collections.Hashtable();

		private void  AutoSize_LayoutTop()
		{
			// Puts a legend band of legendMargin height between the title and the plotter. At 300
			// by 300 with default margins, the plotter starts at y 97 with visible height 165 and
			// the legend sits at y 37 with height 60. With the X scale on top, the title moves to
			// the bottom and the legend to the top edge.
			int tmpheight = height;
			int tmpwidth = width;
			// The virtual size is only raised here, never lowered, so a virtual area smaller than
			// the window becomes the window size.
			if (virtualWidth < tmpwidth)
				virtualWidth = tmpwidth;
			if (virtualHeight < tmpheight)
				virtualHeight = tmpheight;

			Plotters[0].visibleWidth = (int) (tmpwidth * (1 - (leftMargin + rightMargin)));
			Plotters[0].visibleHeight = (int) (tmpheight * (1 - (topMargin + legendMargin + bottomMargin)));
			Plotters[0].x = (int) (tmpwidth * leftMargin);
			Plotters[0].y = (int) (tmpheight * (topMargin + legendMargin));
			// Plotter width is the virtual width minus everything outside the visible plot, so the
			// margins stay fixed while the plot grows to the virtual size; without scrolling it
			// equals visibleWidth.
			Plotters[0].width = virtualWidth - (tmpwidth - Plotters[0].visibleWidth);
			Plotters[0].height = virtualHeight - (tmpheight - Plotters[0].visibleHeight);

			title.x = 0;
			title.y = 0;
			if (XAxis != null && XAxis.xscaleOnTop)
				title.y = virtualHeight - (int) (tmpheight * bottomMargin);
			title.height = (int) (tmpheight * topMargin);
			title.width = tmpwidth;

			if (XAxis != null)
			{
				XAxis.x = (int) (tmpwidth * leftMargin);
				// The X axis sits at the bottom of the virtual area, while realPosition is its
				// position in the visible window.
				XAxis.y = virtualHeight - (int) (tmpheight * bottomMargin);
				XAxis.realPosition = (int) (tmpheight * (1 - bottomMargin));
				XAxis.height = (int) (tmpheight * (bottomMargin / (2 + getCountParallelAxis(XAxis))));
				XAxis.visibleSize = (int) (tmpwidth * (1 - (leftMargin + rightMargin)));
				XAxis.width = (virtualWidth - (tmpwidth - XAxis.visibleSize));
			}
			if (YAxis != null)
			{
				YAxis.width = (int) (tmpwidth * (leftMargin / (2 + getCountParallelAxis(YAxis))));
				// The Y axis ends where the plotter starts; e.g. 37 minus 18 gives x 19.
				YAxis.x = (int) (tmpwidth * leftMargin) - YAxis.width;
				YAxis.realPosition = YAxis.x;
				YAxis.y = (int) (tmpheight * (topMargin + legendMargin));
				YAxis.visibleSize = (int) (tmpheight * (1 - (topMargin + bottomMargin + legendMargin)));
				YAxis.height = (virtualHeight - (tmpheight - YAxis.visibleSize));
			}


			if (XLabel != null)
			{
				XLabel.height = (int) (tmpheight * (bottomMargin / (2 + getCountParallelAxis(XAxis))));
				XLabel.x = (int) (tmpwidth * leftMargin);
				XLabel.y = tmpheight - XLabel.height;
				if (XAxis != null && XAxis.xscaleOnTop)
					XLabel.y = (int) (tmpheight * legendMargin);
				XLabel.width = (int) (tmpwidth * (1 - (leftMargin + leftMargin)));
			}
			if (YLabel != null)
			{
				YLabel.x = 0;
				YLabel.y = (int) (tmpheight * (topMargin + legendMargin));
				YLabel.height = (int) (tmpheight * (1 - (topMargin + bottomMargin + legendMargin)));
				YLabel.width = (int) (tmpwidth * (leftMargin / (2 + getCountParallelAxis(YAxis))));
			}

			// secondYAxisMargin is taken off once for the axis and once for its label, half each
			// time, before Y2Axis is placed at the right edge of the narrowed plotter.
			if (Y2Axis != null)
				Plotters[0].width = (int) (Plotters[0].width - tmpwidth * secondYAxisMargin / 2);
			if (Y2Label != null)
				Plotters[0].width = (int) (Plotters[0].width - tmpwidth * secondYAxisMargin / 2); 

			if (Y2Axis != null)
			{
				Y2Axis.x = Plotters[0].x + Plotters[0].width;
				Y2Axis.realPosition = Plotters[0].x + Plotters[0].visibleWidth;
				Y2Axis.y = (int) (tmpheight * (topMargin + legendMargin));
				Y2Axis.visibleSize = (int) (tmpheight * (1 - (topMargin + bottomMargin + legendMargin)));
				Y2Axis.width = (int) (tmpwidth * rightMargin / (2 + getCountParallelAxis(Y2Axis)));
				Y2Axis.height = (virtualHeight - (tmpheight - Y2Axis.visibleSize));
			}
			if (Y2Label != null)
			{
				int cuantos = 2 + getCountParallelAxis(Y2Axis);
				// The Y2 label goes into the last slice of the right margin after the axis slices;
				// e.g. with 300 pixels, right margin 0.125 and no extra axes, cuantos is 2 and the
				// label starts 18 pixels past the visible plot edge.
				Y2Label.x = Plotters[0].x + Plotters[0].visibleWidth + (int) (tmpwidth * rightMargin * (cuantos - 1) / cuantos);
				Y2Label.y = (int) (tmpheight * (topMargin + legendMargin));
				Y2Label.height = (int) (tmpheight * (1 - (topMargin + bottomMargin + legendMargin)));
				Y2Label.width = (int) (tmpwidth * rightMargin / (2 + getCountParallelAxis(Y2Axis)));
			}
			if (legend != null)
			{
				legend.x = (int) (tmpwidth * leftMargin);
				legend.width = (int) (tmpwidth * (1 - (leftMargin + rightMargin)));
				legend.y = (int) (tmpheight * topMargin);
				if (XAxis != null && XAxis.xscaleOnTop)
					legend.y = 0;
				legend.height = (int) (tmpheight * legendMargin);
			}

			// adjustSize3d must run before setPlotterSize so the other plotters copy the box with
			// the depth already removed.
			adjustSize3d();
			setPlotterSize();
		}

		private void  AutoSize_LayoutBottom()
		{
			// Puts the legend band below the X axis. At 300 by 300 with default margins, the
			// plotter starts at y 37 with visible height 165, the X axis starts 97 pixels above
			// the virtual bottom, and the legend is at y 240 with height 60.
			int tmpheight = height;
			int tmpwidth = width;

			if (virtualWidth < tmpwidth)
				virtualWidth = tmpwidth;
			if (virtualHeight < tmpheight)
				virtualHeight = tmpheight;

			Plotters[0].visibleWidth = (int) (tmpwidth * (1 - (leftMargin + rightMargin)));
			Plotters[0].visibleHeight = (int) (tmpheight * (1 - (topMargin + bottomMargin + legendMargin)));
			Plotters[0].x = (int) (tmpwidth * leftMargin);
			Plotters[0].y = (int) (tmpheight * topMargin);
			Plotters[0].width = virtualWidth - (tmpwidth - Plotters[0].visibleWidth);
			Plotters[0].height = virtualHeight - (tmpheight - Plotters[0].visibleHeight);

			title.x = 0;
			title.y = 0;
			if (XAxis != null && XAxis.xscaleOnTop)
				title.y = virtualHeight - (int) (tmpheight * (bottomMargin + legendMargin));
			title.height = (int) (tmpheight * topMargin);
			title.width = tmpwidth;

			if (XAxis != null)
			{
				XAxis.x = (int) (tmpwidth * leftMargin);
				XAxis.y = virtualHeight - (int) (tmpheight * (bottomMargin + legendMargin));
				XAxis.realPosition = (int) (tmpheight * (1 - bottomMargin - legendMargin));
				XAxis.height = (int) (tmpheight * (bottomMargin / (2 + getCountParallelAxis(XAxis))));
				XAxis.visibleSize = (int) (tmpwidth * (1 - (leftMargin + rightMargin)));
				XAxis.width = (virtualWidth - (tmpwidth - XAxis.visibleSize));
			}

			if (YAxis != null)
			{
				YAxis.width = (int) (tmpwidth * (leftMargin / (2 + getCountParallelAxis(YAxis))));
				YAxis.x = (int) (tmpwidth * leftMargin) - YAxis.width;
				YAxis.realPosition = YAxis.x;
				YAxis.y = (int) (tmpheight * topMargin);
				YAxis.visibleSize = (int) (tmpheight * (1 - (topMargin + bottomMargin + legendMargin)));
				YAxis.height = (virtualHeight - (tmpheight - YAxis.visibleSize));
			}


			if (XLabel != null)
			{
				int cuantos = 2 + getCountParallelAxis(XAxis);
				XLabel.x = (int) (tmpwidth * leftMargin);
				// The label sits just above the legend band: 240 minus 18 (300 times 0.125 over 2,
				// truncated) gives 222 with no extra axes.
				XLabel.y = (int) (tmpheight * (1 - legendMargin)) - (int) (tmpheight * (bottomMargin / cuantos));
				if (XAxis != null && XAxis.xscaleOnTop)
					XLabel.y = 0;
				XLabel.height = (int) (tmpheight * (bottomMargin / (2 + getCountParallelAxis(XAxis))));
				XLabel.width = (int) (tmpwidth * (1 - (leftMargin + leftMargin)));
			}
			if (YLabel != null)
			{
				YLabel.x = 0;
				YLabel.y = (int) (tmpheight * topMargin);
				YLabel.height = (int) (tmpheight * (1 - (topMargin + bottomMargin + legendMargin)));
				YLabel.width = (int) (tmpwidth * (leftMargin / (2 + getCountParallelAxis(YAxis))));
			}

			if (Y2Axis != null)
				Plotters[0].width = (int) (Plotters[0].width - tmpwidth * secondYAxisMargin / 2);
			if (Y2Label != null)
				Plotters[0].width = (int) (Plotters[0].width - tmpwidth * secondYAxisMargin / 2);
			if (Y2Axis != null)
			{
				Y2Axis.x = Plotters[0].x + Plotters[0].width;
				Y2Axis.realPosition = Plotters[0].x + Plotters[0].visibleWidth;
				Y2Axis.y = (int) (tmpheight * topMargin);
				Y2Axis.visibleSize = (int) (tmpheight * (1 - (topMargin + bottomMargin + legendMargin)));
				Y2Axis.width = (int) (tmpwidth * rightMargin / (2 + getCountParallelAxis(Y2Axis)));
				Y2Axis.height = (virtualHeight - (tmpheight - Y2Axis.visibleSize));
			}
			if (Y2Label != null)
			{
				int cuantos = 2 + getCountParallelAxis(Y2Axis);
				Y2Label.x = Plotters[0].x + Plotters[0].visibleWidth + (int) (tmpwidth * rightMargin * (cuantos - 1) / cuantos);
				Y2Label.y = (int) (tmpheight * topMargin);
				Y2Label.height = (int) (tmpheight * (1 - (topMargin + bottomMargin + legendMargin)));
				Y2Label.width = (int) (tmpwidth * rightMargin / (2 + getCountParallelAxis(Y2Axis)));
			}
			if (legend != null)
			{
				legend.x = (int) (tmpwidth * leftMargin);
				legend.width = (int) (tmpwidth * (1 - (leftMargin + leftMargin)));
				legend.y = (int) (tmpheight * (1 - legendMargin));
				legend.height = (int) (tmpheight * legendMargin);
			}

			adjustSize3d();
			setPlotterSize();
		}

		internal void resetOriginalSize()
		{
			// Makes the next paint capture virtualWidth and virtualHeight again as the size that
			// autoSize restores.
			originalVirtualWidth = -1;
			originalVirtualHeight = -1;
		}
		
		private void  AutoSize_LayoutRight()
		{

			// Puts the legend in a column on the right. At 300 by 300 with default margins the
			// visible plot is 202 wide, or 165 with a second Y axis, because then the right margin
			// is reserved too. The legend is at x 240, 60 wide and half the chart height.
			int tmpheight = height;
			int tmpwidth = width;

			if (virtualWidth < tmpwidth)
				virtualWidth = tmpwidth;
			if (virtualHeight < tmpheight)
				virtualHeight = tmpheight;

			Plotters[0].visibleWidth = (int) (tmpwidth * (1 - (legendMargin + leftMargin)));
			if (Y2Axis != null)
				Plotters[0].visibleWidth = (int) (tmpwidth * (1 - (legendMargin + rightMargin + leftMargin)));
			Plotters[0].visibleHeight = (int) (tmpheight * (1 - (topMargin + bottomMargin)));
			Plotters[0].x = (int) (tmpwidth * leftMargin);
			Plotters[0].y = (int) (tmpheight * topMargin);
			Plotters[0].width = virtualWidth - (tmpwidth - Plotters[0].visibleWidth);


			Plotters[0].height = virtualHeight - (tmpheight - Plotters[0].visibleHeight);

			title.x = 0;
			title.y = 0;
			if (XAxis != null && XAxis.xscaleOnTop)
				title.y = virtualHeight - (int) (tmpheight * bottomMargin);
			title.height = (int) (tmpheight * topMargin);
			title.width = tmpwidth;

			if (XAxis != null)
			{
				XAxis.x = (int) (tmpwidth * leftMargin);
				XAxis.y = virtualHeight - (int) (tmpheight * bottomMargin);
				XAxis.realPosition = (int) (tmpheight * (1 - bottomMargin));
				XAxis.height = (int) (tmpheight * (bottomMargin / (2 + getCountParallelAxis(XAxis))));
				// Here the X axis length follows the plotter, not the margins, so it also shrinks
				// when a second Y axis is present.
				XAxis.visibleSize = Plotters[0].visibleWidth;
				XAxis.width = (virtualWidth - (tmpwidth - XAxis.visibleSize));
			}
			if (YAxis != null)
			{
				YAxis.width = (int) (tmpwidth * (leftMargin / (2 + getCountParallelAxis(YAxis))));
				YAxis.x = (int) (tmpwidth * leftMargin) - YAxis.width;
				YAxis.realPosition = YAxis.x;
				YAxis.y = (int) (tmpheight * topMargin);
				YAxis.visibleSize = (int) (tmpheight * (1 - (topMargin + bottomMargin)));
				YAxis.height = (virtualHeight - (tmpheight - YAxis.visibleSize));
			}

			if (XLabel != null)
			{
				XLabel.height = (int) (tmpheight * (bottomMargin / (2 + getCountParallelAxis(XAxis))));
				XLabel.x = (int) (tmpwidth * leftMargin);
				XLabel.y = tmpheight - XLabel.height;
				if (XAxis != null && XAxis.xscaleOnTop)
					XLabel.y = 0;
				XLabel.width = (int) (tmpwidth * (1 - (legendMargin + leftMargin)));
			}
			if (YLabel != null)
			{
				YLabel.x = 0;
				YLabel.y = (int) (tmpheight * topMargin);
				YLabel.height = (int) (tmpheight * (1 - (topMargin + bottomMargin)));
				YLabel.width = (int) (tmpwidth * (leftMargin / (2 + getCountParallelAxis(YAxis))));
			}

			if (Y2Axis != null)
				Plotters[0].width = (int) (Plotters[0].width - tmpwidth * secondYAxisMargin / 2);
			if (Y2Label != null)
				Plotters[0].width = (int) (Plotters[0].width - tmpwidth * secondYAxisMargin / 2);

			if (Y2Axis != null)
			{
				Y2Axis.x = Plotters[0].x + Plotters[0].width;
				Y2Axis.realPosition = Plotters[0].x + Plotters[0].visibleWidth;
				Y2Axis.y = (int) (tmpheight * topMargin);
				Y2Axis.visibleSize = (int) (tmpheight * (1 - (topMargin + bottomMargin)));
				Y2Axis.width = (int) (tmpwidth * rightMargin / (2 + getCountParallelAxis(Y2Axis)));
				Y2Axis.height = (virtualHeight - (tmpheight - Y2Axis.visibleSize));
			}
			if (Y2Label != null)
			{
				int cuantos = 2 + getCountParallelAxis(Y2Axis);
				Y2Label.x = Plotters[0].x + Plotters[0].visibleWidth + (int) (tmpwidth * rightMargin * (cuantos - 1) / cuantos);
				Y2Label.y = (int) (tmpheight * topMargin);
				Y2Label.height = (int) (tmpheight * (1 - (topMargin + bottomMargin)));
				Y2Label.width = (int) (tmpwidth * rightMargin / (2 + getCountParallelAxis(Y2Axis)));
			}
			if (legend != null)
			{
				legend.x = (int) (tmpwidth * (1 - legendMargin));
				legend.width = (int) (tmpwidth * legendMargin);
				legend.y = (int) (tmpheight * topMargin);
				legend.height = (int) (tmpheight * 0.5);
			}

			adjustSize3d();
			setPlotterSize();
		}


		private void  adjustSize3d()
		{
			// tricky adjust scales for 3D chart
			bool is3d = false;
			// 3D bar and line plotters get a depth of 20 when none is set; other plotters use
			// their depth as set. A depth of 20 shrinks the plotter by 20 in both directions and
			// moves it 20 down, leaving room above it for the 3D top. The Y axis moves with it and
			// the X axis shortens by the same 20.
			if (Plotters[0] is BarPlotter3D)
				is3d = true;
			if (Plotters[0] is LinePlotter3D)
				is3d = true;

			if (is3d)
				if (Plotters [0].depth == 0)
					Plotters[0].depth = 20;


			Plotters[0].width = Plotters[0].width - Plotters[0].depth;
			Plotters[0].height = Plotters[0].height - Plotters[0].depth;
			Plotters[0].y = Plotters[0].y + Plotters[0].depth;

			// The Y2 axis only shrinks here without moving; paint in turn starts the Y2 scale
			// depth pixels above the plotter.
			if (Y2Axis != null)
			{
				Y2Axis.visibleSize = Y2Axis.visibleSize - Plotters[0].depth;
				Y2Axis.y = Y2Axis.y;
				Y2Axis.height = Y2Axis.height - Plotters[0].depth;
			}
			if (YAxis != null)
			{
				YAxis.visibleSize = YAxis.visibleSize - Plotters[0].depth;
				YAxis.y = YAxis.y + Plotters[0].depth;
				YAxis.height = YAxis.height - Plotters[0].depth;
			}
			if (XAxis != null)
			{
				XAxis.visibleSize = XAxis.visibleSize - Plotters[0].depth;
				XAxis.width = XAxis.width - Plotters[0].depth;
			}
		}

		private void  drawBackImage(System.Drawing.Graphics g)
		{
			// Tiles the image from the top-left corner across the whole virtual area; e.g. a 100
			// by 100 image on 300 by 250 is drawn 3 by 3 times, with the last row clipped.
			int iw = backImage.Width;
			int ih = backImage.Height;
			if (iw == - 1 || ih == - 1)
				return ;
			for (int xi = 0; xi < virtualWidth; xi += iw)
			{
				for (int yi = 0; yi < virtualHeight; yi += ih)
					g.DrawImage(backImage, xi, yi);
			}
		}

		internal void addFloationgObject(IFloatingObject obj)
		{
			// Floating objects are cleared at the start of each paint, so they must be added again
			// during every paint.
			floatingObjects.addElement(obj);
		}

		internal void placeFloatingObject(IFloatingObject obj)
		{
		}

		/// <summary> Method that performs the graphic output
		/// 
		/// </summary>
		/// <param name="pg">Graphics surface to receive the graphic output
		/// </param>
		// Synchronized on the chart, like the updater's rebuild, so a paint never reads a chart
		// that is half rebuilt.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void  paint(System.Drawing.Graphics pg)
		{
			// Hot areas and floating objects are rebuilt from scratch on each paint.
			floatingObjects.removeAllElements();
			chartHotAreas.removeAllElements();
			pg.SmoothingMode = graphicsSmoothingMode;
			pg.TextRenderingHint = graphicsTextMode;
			System.Drawing.Font f = new System.Drawing.Font(new System.Drawing.FontFamily("Arial"), 12);
			// Before drawing, each of these draws a red message and stops the paint: a missing
			// plotter, a missing axis that a plotter needs (getNeedsAxis above 0 needs X, above 1
			// also needs Y), or a plotter that cannot be combined with the others.
			if (Plotters[0] == null || PlottersCount <= 0)
				pg.DrawString("Error: No plotters/series have been defined", f, new System.Drawing.SolidBrush(System.Drawing.Color.Red), 30, 30);
			else
			{
				for (int i = 0; i < PlottersCount; i++)
				{
					if (Plotters[i].getNeedsAxis() > 0 && XAxis == null)
					{
						pg.DrawString("Error: No X axis have been defined", f, new System.Drawing.SolidBrush(System.Drawing.Color.Red), 30, 30);
						return ;
					}
					if (Plotters[i].getNeedsAxis() > 1 && YAxis == null)
					{
						pg.DrawString("Error: No Y axis have been defined", f, new System.Drawing.SolidBrush(System.Drawing.Color.Red), 30, 30);
						return ;
					}
					if (PlottersCount > 1 && !Plotters[i].getCombinable())
					{
						pg.DrawString("Error: These plotters cannot be combined", f, new System.Drawing.SolidBrush(System.Drawing.Color.Red), 30, 30);
						return ;
					}
				}

				// Three drawing targets, all the caller's Graphics unless buffers replace them:
				// tmpGraphic for the background, tmpGraphicImage for grid and plot data, and
				// tmpGraphicImageFinal for everything else. With double buffering all three go to
				// finalImage; with scrolling the first two go to virtual sized bitmaps, and their
				// offset window is copied into the final target.
				Graphics tmpGraphicImage = pg;
				Graphics tmpGraphic = pg;
				Graphics tmpGraphicImageFinal = pg;

				if (lastWidth != width || lastHeight != height)
				{
					repaintAll = true;
					lastWidth = width;
					lastHeight = height;
				}

				// The first paint after a reset records the virtual size the caller chose.
				if (originalVirtualHeight == -1)
					originalVirtualHeight = virtualHeight;
				if (originalVirtualWidth == -1)
					originalVirtualWidth = virtualWidth;

				if (!withScroll)
					repaintAlways = true;
				if (repaintAlways)
					repaintAll = true;


				if (autoSize)
				{
					// Restoring the size before the layout undoes the raise to the visible size
					// made by the previous layout, so shrinking width or height shrinks the
					// virtual area again.
					virtualHeight = originalVirtualHeight;
					virtualWidth = originalVirtualWidth;
					AutoSize();
				}

				try
				{
					if (doubleBuffering)
					{
						if ((repaintAll || finalImage == null))
						{
							// The bitmap of the previous paint is freed before it is replaced.
							if (finalImage != null)
								finalImage.Dispose();
							// A failure to create the bitmap, e.g. with a zero width or height, is
							// written to the console and drawing continues.
							finalImage = new System.Drawing.Bitmap(width, height);
						}
					}
				}
				catch (System.Exception e)
				{
					System.Console.WriteLine("Error 1:  " + e.Message);
				}

				if (finalImage != null)
				{
					tmpGraphicImageFinal = Graphics.FromImage(finalImage);
					tmpGraphicImageFinal.SmoothingMode = graphicsSmoothingMode;
					tmpGraphicImageFinal.TextRenderingHint = graphicsTextMode;
					tmpGraphicImage = tmpGraphicImageFinal;
					tmpGraphic = tmpGraphicImageFinal;
				}

				if (withScroll)
				{

                    // The scroll bitmaps cover the whole virtual area and are kept between paints
                    // while repaintAll is false, so changing the offset only copies a window
                    // again.
                    if (repaintAll || chartImage == null)
                    {
                        if (chartImage != null)
                            chartImage.Dispose();
                        chartImage = new Bitmap(virtualWidth, virtualHeight);
                    }

                    tmpGraphicImage = Graphics.FromImage(chartImage);
					tmpGraphicImage.SmoothingMode = graphicsSmoothingMode;
					tmpGraphicImage.TextRenderingHint = graphicsTextMode;

					if (repaintAll || backTmpImage == null)
                    {
                        if (backTmpImage != null)
                            backTmpImage.Dispose();
                        backTmpImage = new Bitmap(virtualWidth, virtualHeight);
                    }

                    tmpGraphic = Graphics.FromImage(backTmpImage);
					tmpGraphic.SmoothingMode = graphicsSmoothingMode;
					tmpGraphic.TextRenderingHint = graphicsTextMode;
				}
                
				// While the virtual area is larger than the window, stacking of additional axes is
				// switched off on that axis for good, and the axis target zones are removed.
				if (virtualWidth > width && XAxis.stackAdditionalAxis)
				{
					XAxis.stackAdditionalAxis = false;
					System.Console.WriteLine("Warnning: additional axis cannot be stacked if using scroll.");
					if (XAxis.getTargetZones().GetLength(0) > 0)
					{
						XAxis.removeTargetZones();
						System.Console.WriteLine("Warnning: axis target zones not compatible scroll.");
					}
				}
				if (virtualHeight > height && YAxis.stackAdditionalAxis)
				{
					YAxis.stackAdditionalAxis = false;
					System.Console.WriteLine("Warning: additional axis cannot be stacked if using scroll.");
					if (YAxis.getTargetZones().GetLength(0) > 0)
					{
						YAxis.removeTargetZones();
						System.Console.WriteLine("Warning: axis target zones not compatible scroll.");
					}
				}

				// The background goes to tmpGraphic only on a full repaint.
				if (repaintAll)
				{
					if (back != null)
						back.draw(tmpGraphic, 0, 0, virtualWidth, virtualHeight);
					if (backImage != null)
						drawBackImage(tmpGraphic);
				}
				if (withScroll)
				{
					// With scrolling, the background bitmap is copied into the plot bitmap on full
					// repaints, and its offset window is copied onto the final target on every
					// paint.
					if (backImage != null || back != null)
					{
						if (repaintAll)
							tmpGraphicImage.DrawImage(backTmpImage, 0, 0, virtualWidth, virtualHeight);
						tmpGraphicImageFinal.DrawImage(backTmpImage, new System.Drawing.Rectangle(0, 0, width, height), new System.Drawing.Rectangle(offsetX, offsetY, width, height), System.Drawing.GraphicsUnit.Pixel);
					}
				}

				// The scales take the plotter box as their screen range. E.g. plotter x 37 and
				// width 202 give an X range of 37 to 239 and a margin end of 224, since 239 times
				// 0.9375 is 224.06; the margin comes from the absolute screenMax, not from the
				// width.
				if (Plotters[0].XScale != null)
				{
					Plotters[0].XScale.screenMax = Plotters[0].x + Plotters[0].width;
					Plotters[0].XScale.screenMaxMargin = (int) (Plotters[0].XScale.screenMax * (1 - axisMargin));
					if (fullXAxis)
						Plotters[0].XScale.screenMaxMargin = Plotters[0].XScale.screenMax;
					Plotters[0].XScale.screenMin = Plotters[0].x;
				}
				if (Plotters[0].YScale != null)
				{
					Plotters[0].YScale.screenMax = Plotters[0].y + Plotters[0].height;
					Plotters[0].YScale.screenMaxMargin = (int) (Plotters[0].YScale.screenMax * (1 - axisMargin));
					Plotters[0].YScale.screenMin = Plotters[0].y;
				}
				if (Plotters[0].Y2Scale != null)
				{
					// The Y2 range is shifted up by depth, opposite to the move adjustSize3d made
					// to the plotter; e.g. plotter y 57 and depth 20 start it at 37.
					Plotters[0].Y2Scale.screenMax = Plotters[0].y + Plotters[0].height - Plotters[0].depth;
					Plotters[0].Y2Scale.screenMaxMargin = (int) (Plotters[0].Y2Scale.screenMax * (1 - axisMargin));
					Plotters[0].Y2Scale.screenMin = Plotters[0].y - Plotters[0].depth;
				}

				if (repaintAll)
				{
					// The background area extends to the axis lengths when axes exist, and those
					// lengths include the virtual size.
					int maxx = Plotters[0].width;
					int maxy = Plotters[0].height;
					if (XAxis != null)
						maxx = XAxis.width;
					if (YAxis != null)
						maxy = YAxis.height;
					Plotters[0].plotBackground(tmpGraphicImage, maxx, maxy, offsetX, offsetY);
				}

				

				// Title, legend and labels draw on the final target on every paint, so they stay
				// fixed while scrolling.
				title.chart = this;
				title.draw(tmpGraphicImageFinal);

				
				if (repaintAll)
				{
					if (XAxis != null)
						XAxis.chart = this;
					if (YAxis != null)
						YAxis.chart = this;
					if (Y2Axis != null)
						Y2Axis.chart = this;

					// Stacked axes are split only after the scales got their screen range above,
					// because the split divides those ranges.
					setPositionStackedAxis(XAxis);
					setPositionStackedAxis(YAxis);
					setPositionStackedAxis(Y2Axis);
					if (XAxis != null)
						XAxis.offset = offsetX;
					if (YAxis != null)
						YAxis.offset = offsetY;
					if (Y2Axis != null)
						Y2Axis.offset = offsetY;

					if (XAxis != null)
						XAxis.drawGridBackground(tmpGraphicImage, YAxis);
					if (YAxis != null)
						YAxis.drawGridBackground(tmpGraphicImage, XAxis);
					if (Y2Axis != null)
						Y2Axis.drawGridBackground(tmpGraphicImage, XAxis);
					if (XAxis != null)
						XAxis.drawBackground(tmpGraphicImage, YAxis);
					if (YAxis != null)
						YAxis.drawBackground(tmpGraphicImage, XAxis);
					if (Y2Axis != null)
						Y2Axis.drawBackground(tmpGraphicImage, XAxis);
				}

				// Target zones draw on the final target on every paint, after the grid and before
				// the legend and plot data.
				paintTargetZones(tmpGraphicImageFinal);

				if (SELTANIA.RChart.Chart.d() != 1)
				{
					if (legend == null)
						legend = new Legend();
				}
				if (legend != null)
				{
					legend.chart = this;
					legend.draw(tmpGraphicImageFinal);
				}

				if (XLabel != null)
				{
					XLabel.chart = this;
					XLabel.draw(tmpGraphicImageFinal);
				}
				if (YLabel != null)
				{
					YLabel.chart = this;
					YLabel.draw(tmpGraphicImageFinal);
				}
				if (Y2Label != null)
				{
					Y2Label.chart = this;
					Y2Label.draw(tmpGraphicImageFinal);
				}

				if (repaintAll)
				{
					// Plot data goes to tmpGraphicImage only on a full repaint; in scroll mode
					// that target is the cached chartImage.
					for (int i = 0; i < PlottersCount; i++)
					{
						Plotters[i].chart = this;
						Plotters[i].plot(tmpGraphicImage);
					}
				}


				
				if (border != null)
					border.drawRect(tmpGraphicImageFinal, 0, 0, width - 1, height - 1);

				if (chartImage != null)
				{
					// Copies the plot window at the scroll offset back to the plotter screen box,
					// including the depth band above it; e.g. x 37, visibleWidth 202 and offsetX
					// 50 copy source x 87 to 289 onto 37 to 239.
					int xt1 = Plotters[0].x;
					int xt2 = Plotters[0].x + Plotters[0].visibleWidth;
					int yt1 = Plotters[0].y - Plotters[0].depth;
					int yt2 = Plotters[0].y - Plotters[0].depth + Plotters[0].visibleHeight;
					tmpGraphicImageFinal.DrawImage(chartImage, new System.Drawing.Rectangle(xt1, yt1, (xt2 - xt1), (yt2 - yt1)), new System.Drawing.Rectangle(xt1 + offsetX, yt1 + offsetY, (xt2 - xt1), (yt2 - yt1)), System.Drawing.GraphicsUnit.Pixel);
				}
                
				// Listeners draw after the plot and before the axis foreground, notes and tips, so
				// those stay on top of anything a listener paints.
				if (chartListeners != null)
				{
					for (int i = 0; i < chartListeners.size(); i++)
						((ChartListener) chartListeners.elementAt(i)).paintUserExit(this, tmpGraphicImageFinal);
				}

				// The axis foreground gets the current offset on every paint, including paints
				// without a full repaint, so scrolled scales follow the window.
				if (XAxis != null)
				{
					XAxis.offset = offsetX;
					XAxis.drawForeground(tmpGraphicImageFinal, YAxis);
				}
				if (YAxis != null)
				{
					YAxis.offset = offsetY;
					YAxis.drawForeground(tmpGraphicImageFinal, XAxis);
				}
				if (Y2Axis != null)
				{
					Y2Axis.offset = offsetY;
					Y2Axis.drawForeground(tmpGraphicImageFinal, XAxis);
				}

				// Notes and tips are drawn last so they cover everything else.
				paintNotes(tmpGraphicImageFinal);
				paintTips(tmpGraphicImageFinal);
				
				
				// The caller's surface receives the finished buffer in a single draw at the end.
				if (finalImage != null)
					pg.DrawImage(finalImage, 0, 0, width, height);
				// The Graphics made above for the buffers are freed; pg belongs to the caller.
				if (tmpGraphicImageFinal != pg)
					tmpGraphicImageFinal.Dispose();
				if (tmpGraphicImage != tmpGraphicImageFinal)
					tmpGraphicImage.Dispose();
				if (tmpGraphic != tmpGraphicImageFinal)
					tmpGraphic.Dispose();

				// The next paint reuses the cached bitmaps unless something sets repaintAll again.
				repaintAll = false;
			}
		}

		/// <summary> Add a serie to the main plotter
		/// 
		/// </summary>
		/// <param name="s">New serie
		/// </param>
		public void  addSerie(DataSerie s)
		{
			// Goes to Plotters[0] only; series for other plotters are added on those plotters
			// directly.
			Plotters[0].addSerie(s);
		}

		/// <summary> Paint the added notes
		/// 
		/// </summary>
		/// <param name="g">Graphic surface
		/// </param>
		private void  paintNotes(System.Drawing.Graphics g)
		{
			if (g == null)
                return ;
			// Each note is drawn through a new ChartLabel every paint, with 0 passed for position
			// and size.
			for (int i = 0; i < notes.size(); i++)
			{
				ChartLabel tmpNote = new ChartLabel((string) notes.elementAt(i), "", false, false);
				tmpNote.initialize(g, this);
				tmpNote.paint(g, 0, 0, 0, 0);
			}
		}

		private void  paintTips(System.Drawing.Graphics g)
		{
			// A label tip replaces a serie point tip, and a point index past the end of the tips
			// array gives no tip.
			string tip = "";
			if (showTips && selectedSerie != null && selectedSeriePoint >= 0 && selectedSerie.tips != null)
			{
				if (selectedSerie.tips.GetLength(0) > selectedSeriePoint)
					tip = selectedSerie.tips[selectedSeriePoint];
			}
			if (showTips && selectedLabel != null)
			{
				tip = selectedLabel.getTip();
			}
			if (tip != null && tip.Length > 0)
			{
				

				// Lines are split on the two-character text backslash n, not on a newline
				// character. The box sits above the cursor, one line height (text height plus 4)
				// per line, and as wide as the widest line plus 4; e.g. two lines of height 20
				// span currentY minus 40 to currentY, with text at currentY minus 38 and minus 18.
				string[] tips = ChartLoader.convertList(tip, "\\n");
				string stringy = "" + (int) currentValueY;

				int tipy = (int) (g.MeasureString("X", tipFont).Height + 4);
				int tipx = 4;
				if (tips != null)
				{
					for (int i = 0; i < tips.GetLength(0); i++)
						if (g.MeasureString(tips[i], tipFont).Width + 4 > tipx)
							tipx = (int) g.MeasureString(tips[i], tipFont).Width + 4;

					g.FillRectangle(new System.Drawing.SolidBrush(tipColor),
                                    new System.Drawing.Rectangle(currentX, currentY - tipy * tips.GetLength(0), tipx, tipy * tips.GetLength(0)));
					g.DrawRectangle(new Pen(tipFontColor), new System.Drawing.Rectangle(currentX, currentY - tipy * tips.GetLength(0), tipx, tipy * tips.GetLength(0)));
					for (int i = 0; i < tips.GetLength(0); i++)
						g.DrawString(tips[i], tipFont, new System.Drawing.SolidBrush(tipFontColor), currentX + 2, currentY + 2 - tipy * (tips.GetLength(0) - i));
				}
			}
			else if (showPosition && XAxis != null && YAxis != null && currentX > 0 && currentY > 0 && currentX < XAxis.scale.screenMax && currentX > XAxis.scale.screenMin && currentY < YAxis.scale.screenMax && currentY > YAxis.scale.screenMin)
			{
				// Without a tip, showPosition draws the Y value only while the cursor is strictly
				// inside both axis screen ranges. The value uses the Y axis label format, or "#"
				// when that is empty, which rounds to a whole number, e.g. 12.6 shows 13.
				string stringy = "" + currentValueY;
				string stringyFormat = YAxis.scaleLabelFormat;
				if (stringyFormat.Length == 0)
					stringyFormat = "#";
				if (YAxis != null && stringyFormat.Length > 0)
                    stringy = currentValueY.ToString(stringyFormat);


				int tipy = (int) (g.MeasureString("X", tipFont).Height) + 4;
				int tipx =  (int) g.MeasureString(stringy, tipFont).Width + 4;

				g.FillRectangle(new System.Drawing.SolidBrush(tipColor), new System.Drawing.Rectangle(currentX, currentY - tipy, tipx, tipy));
				g.DrawRectangle(new Pen(tipFontColor), new System.Drawing.Rectangle(currentX, currentY - tipy, tipx, tipy));
				g.DrawString(stringy, tipFont, new System.Drawing.SolidBrush(tipFontColor), currentX + 2, currentY + 2 - tipy);
			  
			}
        
		}
        
		/// <summary> Process the mouse click event
		/// 
		/// </summary>
		public void  mouseClick()
		{
			// Uses the selection left by the last mouseMoved; with nothing selected no event is
			// sent.
			if ((selectedSerie != null && selectedSeriePoint >= 0) || selectedLabel != null)
				triggerEvent(EVENT_POINT_CLICKED);
		}

		/// <summary>
		/// Event codes passed to ChartListener.chartEvent.
		/// </summary>
		public static int EVENT_BEFORE_UPDATE = 0;
		public static int EVENT_AFTER_UPDATE = 1;
		public static int EVENT_ENTER_POINT = 2;
		public static int EVENT_LEAVE_POINT = 3;
		public static int EVENT_TIP_UPDATE = 4;
		public static int EVENT_POINT_CLICKED = 5;

		/// <summary> Send a chart event to all registered event listeners
		/// 
		/// </summary>
		/// <param name="ev">The event to be sent
		/// </param>
		private void  triggerEvent(int ev)
		{
			// Listeners are called in order on the calling thread; an exception from one
			// propagates to the caller and the rest are skipped.
			for (int i = 0; i < chartListeners.size(); i++)
				((ChartListener) chartListeners.elementAt(i)).chartEvent(this, ev);
		}

		/// <summary> Process the mouse moved events
		/// 
		/// </summary>
		/// <param name="eX">New mouse X coord
		/// </param>
		/// <param name="eY">New mouse Y coord
		/// </param>
		// Synchronized on the chart, like paint, against the updater's rebuild.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void  mouseMoved(int eX, int eY)
		{
			if (Plotters[0] == null)
				return ;

			// The selection is cleared before the new hit test, and the previous one is kept in
			// lastHighlighted to decide on leave and enter events.
			currentValueX = 0;
			currentValueY = 0;
			currentValueY2 = 0;
			currentX = eX;
			currentY = eY;

			object lastHighlighted = selectedSerie;
			int lastHighlightedPoint = selectedSeriePoint;
			if (selectedSerie == null && selectedLabel != null)
				lastHighlighted = selectedLabel;
			
			selectedSerie = null;
			selectedLabel = null;
			selectedSeriePoint = - 1;

			// Offsets are added so the cursor is compared in virtual coordinates, which the scales
			// and hot areas use.
			if (XAxis != null)
				currentValueX = XAxis.scale.getValue(currentX + offsetX);
			if (YAxis != null)
			{
				currentValueY = YAxis.scale.getValue(currentY + offsetY);
				if (Y2Axis != null)
					currentValueY2 = Y2Axis.scale.getValue(currentY + offsetY);
			}
			
			if (activateSelection)
			{
				// look for highlighted points
				for (int j = 0; j < Plotters.GetLength(0); j++)
				{
					// The scan stops at the first empty plotter slot. Within a serie the first hot
					// area hit wins, but later series and plotters are still tested, so the last
					// serie hit sets the final selection. Each hit is compared with the previous
					// move's selection, so one move over overlapping series can fire several
					// events.
					if (Plotters[j] == null) {
						break;
                    }

					for (int i = 0; i < Plotters[j].getSeriesCount(); i++)
					{
						DataSerie s = Plotters[j].getSerie(i);
						for (int n = 0; n < s.hotAreas.size(); n++)
						{
							if (((Polygon) s.hotAreas.elementAt(n)).contains(currentX + offsetX, currentY + offsetY))
							{
								bool isNew = false;
								if (lastHighlighted == null)
									isNew = true;
								else
								{
									// Moving from one point to another fires leave and then enter,
									// and staying on the same point fires neither. A label held
									// before counts as different, since it never equals a serie.
									if (lastHighlighted != s || lastHighlightedPoint != n)
									{
										triggerEvent(EVENT_LEAVE_POINT);
										isNew = true;
									}
								}
								selectedSerie = s;
								selectedSeriePoint = n;
								if (isNew)
									triggerEvent(EVENT_ENTER_POINT);
								break;
							}
						}
					}
				}
				// look for highlighted labels
				if (selectedSerie == null)
				{
					// check chart hot areas
					for (int n = 0; n < chartHotAreas.size(); n++)
					{
						// Labels are tested only when no serie point was hit, and the first label
						// hit wins; selecting a label fires no enter event.
						ChartLabel p = (ChartLabel) chartHotAreas.elementAt(n);
						if (p.clickableArea.contains(currentX + offsetX, currentY + offsetY))
						{
							selectedLabel = p;
							break;
						}
					}
				}
				// E.g. from a last tip position of 100,100, a move to 102,101 sends nothing, while
				// a move to 103,100 sends EVENT_TIP_UPDATE and records the new position.
				if ((Math.Abs(currentX - cursorLastX)) > 2 || (Math.Abs(currentY - cursorLastY)) > 2)
				{
					cursorLastX = currentX;
					cursorLastY = currentY;
					triggerEvent(EVENT_TIP_UPDATE);
				}
			}

			// Leaving everything fires one leave event; this also runs with activateSelection off,
			// where the selection was just cleared.
			if (lastHighlighted != null && selectedSerie == null && selectedLabel == null)
				triggerEvent(EVENT_LEAVE_POINT);
		}

		public void  startUpdater()
		{
			// Each call starts a new thread, and the chart keeps a reference only to the Updater
			// made last, which is the one stopUpdater signals.
			stopped = false;
			deamon = new Updater();
			deamon.chart = this;
			System.Threading.Thread tmpThread = new System.Threading.Thread(new System.Threading.ThreadStart(deamon.run));
			tmpThread.Start();
		}

		public void  stopUpdater()
		{
			// Only sets flags; the thread notices them after its current sleep or rebuild, so a
			// cycle already running still finishes.
			stopped = true;
			if (deamon != null)
				deamon.stop = true;
			deamon = null;
		}

		private class Updater
		{
			public bool stop = false;
			public Chart chart = null;

			public Updater()
			{
			}

			/// <summary>
			/// Loop: sleep, check the stop flag, then reload and rebuild. loader must be set
			/// whenever reloadFrom is non-empty or autoRebuild is true. An error in one cycle is
			/// written to the console and the next cycle still runs. The reload and rebuild hold
			/// the chart's lock, which paint and mouseMoved take too; the events are fired outside
			/// it, so a listener that repaints from this thread does not wait on a paint that waits
			/// on it.
			/// </summary>
			public void  run()
			{
				while (!stop)
				{
					try
					{
						// An interrupted or failed sleep is written to the console and the cycle
						// goes on to the stop check.
						System.Threading.Thread.Sleep((int) chart.msecs);
					}
					catch (System.Exception e)
					{
						System.Console.Write(e.Message);
					}
					if (stop)
					{
						break;
					}
					else
					{
						try
						{
							chart.triggerEvent(Chart.EVENT_BEFORE_UPDATE);
							lock (chart)
							{
								if (chart.reloadFrom.Length > 0)
									chart.loader.loadFromFile(chart.reloadFrom, false);
								if (chart.autoRebuild)
									chart.loader.build(chart, false, false);
							}
							chart.triggerEvent(Chart.EVENT_AFTER_UPDATE);
						}
						catch (System.Exception e)
						{
							System.Console.WriteLine("Error reloading " + e.Message);
						}
					}
				}
			}
		}
		
		/// <summary> Return the map tags that can be used in html documents.
		/// 
		/// </summary>
		/// <param name="name">name to reference the map
		/// </param>
		/// <returns> the map string
		/// </returns>
		public string getHTMLImageMap(string name)
		{
			// Writes one AREA per hot area of every serie, then of every chart label, with
			// coordinates as x, y pairs; e.g. points 10,20 and 30,40 give COORDS="10, 20, 30, 40".
			// Coordinates are the stored virtual ones, with no scroll offset taken off. The name,
			// tips, links and target are HTML-encoded.
			string map = "<MAP NAME=\"" + System.Net.WebUtility.HtmlEncode(name) + "\" >";
			// Becomes true only when some area has a non-empty tip (with showTips) or a URL;
			// otherwise the whole map is dropped and an empty string is returned.
			bool doCreate = false;

			for (int j = 0; j < Plotters.GetLength(0); j++)
			{
				
				if (Plotters[j] != null) {
					for (int i = 0; i < Plotters[j].getSeriesCount(); i++) {
						DataSerie s = Plotters[j].getSerie(i);
						for (int n = 0; n < s.hotAreas.size(); n++) {
							Polygon p = (Polygon) s.hotAreas.elementAt(n);
							map += "<AREA SHAPE=POLY COORDS=\"";
							for (int m = 0; m < p.size(); m++) {
								if (m > 0)
									map += ", ";
								map += "" + p.getX(m) + ", " + p.getY(m);
							}
							map += "\"";
							string tip = "";
							if (showTips) {
								if (Plotters[j].getSerie(i).tips != null) {
									if (Plotters[j].getSerie(i).tips.GetLength(0) > n)
										tip = Plotters[j].getSerie(i).tips[n];
								}
								// Tip line breaks, written as the two-character text backslash n,
								// are removed rather than turned into spaces; e.g. a, backslash n,
								// b becomes ab.
								tip = replaceStr(tip, "\\n", "");
								if (tip.Length > 0)
									doCreate = true;
								map = map + " ALT=\"" + System.Net.WebUtility.HtmlEncode(tip) + "\"";
								map = map + " TITLE=\"" + System.Net.WebUtility.HtmlEncode(tip) + "\"";
							}
							string url = "";
							if (Plotters[j].getSerie(i).htmlLinks != null)
							{
								if (Plotters[j].getSerie(i).htmlLinks.GetLength(0) > n)
									url = Plotters[j].getSerie(i).htmlLinks[n];
							}
							if (url.Length > 0) {
								map = map + " HREF=\"" + System.Net.WebUtility.HtmlEncode(url) + "\"";
								if(url.Length > 0)
									doCreate = true;
							}
							if (htmlLinkTarget.Length > 0)
								map = map + " TARGET=\"" + System.Net.WebUtility.HtmlEncode(htmlLinkTarget) + "\"";
							map = map + ">";
						}
					}
				}
			}
			// check chart hot areas
			for (int n = 0; n < chartHotAreas.size(); n++) {
				// Chart labels come from the latest paint, since paint empties chartHotAreas
				// first; a map requested before any paint has no label areas.
				ChartLabel p = (ChartLabel) chartHotAreas.elementAt(n);
				Polygon pg = p.clickableArea;
				map += "<AREA SHAPE=POLY COORDS=\"";
				for (int m = 0; m < pg.size(); m++) {
					if (m > 0)
						map += ", ";
					map += "" + pg.getX(m) + ", " + pg.getY(m);
				}
				map += "\"";
				string tip = "";
				if (showTips) {
					if (p.getTip() != null)
						tip = p.getTip();					
					tip = replaceStr(tip, "\\n", "");
					if (tip.Length > 0)
						doCreate = true;
					map = map + " ALT=\"" + System.Net.WebUtility.HtmlEncode(tip) + "\"";
					map = map + " TITLE=\"" + System.Net.WebUtility.HtmlEncode(tip) + "\"";
				}
				string url = "";
				if (p.getClickInfo() != null)
					url = p.getClickInfo();
				if (url.Length > 0) {
					map = map + " HREF=\"" + System.Net.WebUtility.HtmlEncode(url) + "\"";
					if (url.Length > 0)
						doCreate = true;
				}
				if (htmlLinkTarget.Length > 0)
					map = map + " TARGET=\"" + System.Net.WebUtility.HtmlEncode(htmlLinkTarget) + "\"";
				map = map + ">";
			}
			map += "</MAP>";
			if (!doCreate)
				return "";
			return map;
		}

		private static string replaceStr(string s, string sub1, string sub2)
		{
			// An empty sub1 returns s unchanged, because IndexOf of an empty string is 0 and the
			// loop below would never end. Each pass replaces the first remaining match and
			// searches again from the start.
			if (sub1.Length == 0)
				return s;

			for (int pos = s.IndexOf(sub1); pos >= 0; pos = s.IndexOf(sub1))
			{
				if (pos == 0)
					s = sub2 + s.Substring(pos + sub1.Length);
				else
					s = s.Substring(0, (pos)) + sub2 + s.Substring(pos + sub1.Length);
			}

			return s;
		}
	}
}
