using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
namespace SELTANIA.RChart
{
	
	/// <summary> Main RChart class.
	/// 
	/// </summary>
	/// <seealso cref="SELTANIA.RChart.ChartListener"></seealso>
	public class Chart
	{
		
		// chart layout constants..
		public static int LAYOUT_LEGEND_RIGHT = 0;
		/// <summary>
		/// These are compared with the layout field in AutoSize. A layout value that matches none
		/// of the three runs no layout, so every position stays as it was last set.
		/// </summary>
		public static int LAYOUT_LEGEND_TOP = 1;
		public static int LAYOUT_LEGEND_BOTTOM = 2;
		// Events...
		public static int EVENT_BEFORE_UPDATE = 0;
		/// <summary>
		/// These codes are passed as the second argument to ChartListener.chartEvent. BEFORE and
		/// AFTER come from the updater thread, ENTER, LEAVE and TIP from mouseMoved, and
		/// POINT_CLICKED from mouseClick.
		/// </summary>
		public static int EVENT_AFTER_UPDATE = 1;
		public static int EVENT_ENTER_POINT = 2;
		public static int EVENT_LEAVE_POINT = 3;
		public static int EVENT_TIP_UPDATE = 4;
		public static int EVENT_POINT_CLICKED = 5;
		public static int dnum = 8;
		
		// debugging
		/// <summary>The screen coordinate of the current mouse position (X coordinate)..</summary>
		public int currentX;
		/// <summary>The screen coordinate of the current mouse position (Y coordinate)..</summary>
		public int currentY;
		/// <summary>The value under the current mouse position (X value).</summary>
		public double currentValueX;
		/// <summary>The value under the current mouse position (Y value).</summary>
		public double currentValueY;
		/// <summary>The value under the current mouse position (Y2 value).</summary>
		public double currentValueY2;
		
        // default chart margins
        public double bottomMargin = 0.125;
		
        /// <summary>
        /// Margins are fractions of the chart width or height, not pixels. With height 300 and
        /// topMargin 0.125, the title band is (int)(300*0.125) = 37 pixels tall.
        /// </summary>
        public double topMargin = 0.125;
		/// <summary>
		/// The plotter width is cut by w*secondYAxisMargin/2 once when Y2Axis is set and once more
		/// when Y2Label is set.
		/// </summary>
		public double secondYAxisMargin = 0.00;
        public double leftMargin = 0.125;
		public double rightMargin = 0.125;
		/// <summary>
		/// legendMargin is a share of the width in the right layout and a share of the height in
		/// the top and bottom layouts.
		/// </summary>
		public double legendMargin = 0.2;
		
        /// <summary>
        /// paint sets screenMaxMargin to screenMax*(1-axisMargin). This scales the absolute pixel
        /// coordinate, not the span: screenMax 262 gives (int)245.6 = 245.
        /// </summary>
        public double axisMargin = 0.0625;
		/// <summary>
		/// When true, each paint restores the virtual size from the originals and reruns the
		/// layout. When false, positions keep whatever values they were last given.
		/// </summary>
		public bool autoSize = true;
		
		// WHAT TO DRAW
		public Plotter[] Plotters = new Plotter[10];
		/// <summary>
		/// Counts the filled slots at the front of Plotters. Slot 0 is the primary plotter, whose
		/// scales and geometry the others copy. The array has ten slots, so an eleventh addPlotter
		/// throws IndexOutOfRangeException.
		/// </summary>
		private int PlottersCount = 0;
        public int layout = LAYOUT_LEGEND_RIGHT;
		
		// chart parts
		public VAxisLabel YLabel;
		/// <summary>
		/// Parts left null are skipped by the layout and by paint. The legend is the exception:
		/// paint creates one when it is null.
		/// </summary>
		public VAxisLabel Y2Label;
		public HAxisLabel XLabel;
		public Legend legend;
		public Axis XAxis, YAxis, Y2Axis;
		public Title title;
		/// <summary>
		/// A null back or border is simply not drawn.
		/// </summary>
		public FillStyle back = null;
		public LineStyle border = null;
		public Image backImage;
		
		// buffer
		private int lastWidth = - 1;
		/// <summary>
		/// Both start at -1, so the first paint always sees a size change and repaints everything.
		/// </summary>
		private int lastHeight = - 1;
		
		// to scroll the image..
		public int offsetX = 0;
		/// <summary>
		/// Scroll offsets. They are added to mouse coordinates before hit-testing and value
		/// conversion, and used as the source origin when copying from the virtual-size bitmaps.
		/// </summary>
		public int offsetY = 0;
		
		// info about what's selected..
		public bool activateSelection = false;
		/// <summary>
		/// mouseMoved fills these only while activateSelection is true. selectedSeriePoint indexes
		/// the serie's hotAreas and tips, and -1 means nothing is selected.
		/// </summary>
		public ChartLabel selectedLabel = null;
		public DataSerie selectedSerie = null;
		public int selectedSeriePoint = - 1;
		
		//	info
		public Color tipColor = Color.Yellow;
		public Color tipFontColor = Color.Black;
		public Font tipFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
		/// <summary>
		/// This is the last cursor position that fired EVENT_TIP_UPDATE. A move of 2 pixels or less
		/// on both axes does not fire it again.
		/// </summary>
		private int cursorLastX = 0;
		private int cursorLastY = 0;
		/// <summary>
		/// When empty, no TARGET attribute is written into the image map.
		/// </summary>
		public string htmlLinkTarget = "";
		
		// my changes
		public bool showTips = false;
		/// <summary>
		/// The position box is drawn only when there is no tip text to show.
		/// </summary>
		public bool showPosition = false;
		
		// my loader
		public ChartLoader loader = null;
		
		// internal update variables
		public long msecs = 2000;
		internal bool stopped = false;
		/// <summary>
		/// An empty string skips the reload step of each updater cycle.
		/// </summary>
		public string reloadFrom = "";
		public bool autoRebuild = true;
		
		/// <summary>
		/// Listeners are called in the order they were added, on the thread that triggers the
		/// event.
		/// </summary>
		private Vector chartListeners = new Vector();
		/// <summary>
		/// When true, the X scale uses its full screen range, with no axisMargin cut.
		/// </summary>
		public bool fullXAxis = false;
		/// <summary>
		/// setSize overwrites these. paint compares them with lastWidth and lastHeight to detect a
		/// resize.
		/// </summary>
		internal int width = 300;
		internal int height = 300;
		
		/// <summary>Use this to create a new chart, and to define its most important
		/// </summary>
		/// <remarks>	parameters
		/// 
		/// </remarks>
		public Chart(Title t, Plotter p, Axis X, Axis Y)
		{
			// The chart starts with the given plotter, axes and title, and everything else
			// cleared.
			resetChart(t, p, X, Y);
		}
		
		/// <summary>For internal use only!
		/// 
		/// </summary>
		internal Chart()
		{
		}
		
		/// <summary>This method redefines the most important parameters of the chart 
		/// </summary>
		/// <remarks>	(title, plotters, axis, ...).
		/// 
		/// </remarks>
		public void  resetChart(Title t, Plotter p, Axis X, Axis Y)
		{
			// Clears every part before installing the new ones, so no axis, label, legend, zone,
			// note or hot area survives a reset. Listeners, margins, layout, loader and size are
			// kept.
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
			selectedSeriePoint = - 1;
			// Forces the next paint to rebuild the buffers and redraw all layers.
			repaintAll = true;
			
			removeTargetZones();
			removeNotes();
			chartHotAreas.removeAllElements();
			floatingObjects.removeAllElements();
			// Dropping the stored split sizes stops setPositionStackedAxis from restoring a
			// replaced axis to sizes recorded for an old one.
			stackedAxisSizes.Clear();
			
			Plotters[0] = p;
			XAxis = X;
			YAxis = Y;
			// If p is null, PlottersCount stays 0 and paint only draws its error message.
			// Otherwise each axis and the plotter share the same scale object.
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
			title = t;
			// A null title becomes an empty Title, so the layouts and paint can set its fields
			// without checks.
			if (title == null)
				title = new Title("");
		}
		
		/// <summary>Stores the target zones to be drawn on top of the chart axis.
		/// 
		/// </summary>
		/// <seealso cref="SELTANIA.RChart.TargetZone">
		/// </seealso>
		protected Vector targetZones = new Vector();
		
		/// <summary>Stores the notes to be displayed at the chart.
		/// 
		/// </summary>
		protected Vector notes = new Vector();
		
		/// <summary>Adds a target zone to the chart.
		/// 
		/// </summary>
		/// <seealso cref="SELTANIA.RChart.TargetZone">
		/// </seealso>
		public void  addTargetZone(TargetZone zone)
		{
			targetZones.addElement(zone);
		}
		
		/// <summary>Removes all the target zones.
		/// 
		/// </summary>
		/// <seealso cref="SELTANIA.RChart.TargetZone">
		/// </seealso>
		public void  removeTargetZones()
		{
			targetZones.removeAllElements();
		}
		
		/// <summary>Adds a note to the chart.
		/// 
		/// </summary>
		public void  addNote(System.String note)
		{
			notes.addElement(note);
		}
		
		/// <summary>Removes all the notes.
		/// 
		/// </summary>
		public void  removeNotes()
		{
			notes.removeAllElements();
		}
		
		/// <summary>Gets all the target zones of the chart.
		/// 
		/// </summary>
		public TargetZone[] getTargetZones()
		{
			// Returns a new array. Changing the array does not change the chart's list, but the
			// zones in it are the same objects.
			TargetZone[] temp = new TargetZone[targetZones.size()];
			for (int i = 0; i < temp.GetLength(0); i++)
				temp[i] = (TargetZone) targetZones.elementAt(i);
			return temp;
		}
		
		/// <summary>Paints the target zones in the chart.
		/// 
		/// </summary>
		protected void  paintTargetZones(System.Drawing.Graphics g, bool background)
		{
			// paint calls this twice: once with background true before the legend and labels, and
			// once with false after the axis foregrounds. Each zone is drawn in only the pass that
			// matches its background flag. It reads Plotters[0].depth, so the primary plotter must
			// exist.
			for (int t = 0; t < targetZones.size(); t++)
			{
				TargetZone z = (TargetZone) targetZones.elementAt(t);
				z.chart = this;
				z.effect3D = Plotters[0].depth;
				if (background && z.background)
					z.paint(g, XAxis, YAxis);
				if (!background && !z.background)
					z.paint(g, XAxis, YAxis);
			}
		}
		
		public static int d()
		{
			return 0;
		}
		
		/// <summary> Adds a ChartListener to the Chart.
		/// 
		/// </summary>
		public void  addChartListener(ChartListener cl)
		{
			chartListeners.addElement(cl);
		}
		
		/// <summary> Removes a ChartListener from the Chart.
		/// 
		/// </summary>
		public void  removeChartListener(ChartListener cl)
		{
			chartListeners.Remove(cl);
		}
		
		/// <summary> Removes all the ChartListener from the chart.
		/// 
		/// </summary>
		public void  removeAllChartListener()
		{
			chartListeners.removeAllElements();
		}
		
		/// <summary> Adds a plotter to the chart.
		/// 
		/// </summary>
		/// <remarks> Is usefull only if you want to use more than
		/// </remarks>
		/// <summary> one plotter. Some plotter cannot be combined with the others.
		/// 
		/// </summary>
		/// <seealso cref="SELTANIA.RChart.BarPlotter">
		/// </seealso>
		/// <seealso cref="SELTANIA.RChart.LinePlotter">
		/// </seealso>
		public void  addPlotter(Plotter p)
		{
			// Needs Plotters[0] set, because the new plotter takes the primary's scale objects so
			// the same axes drive every plotter. Call setY2Scale first, or the added plotter
			// copies an older Y2Scale, null if none was set.
			Plotters[PlottersCount] = p;
			Plotters[PlottersCount].XScale = Plotters[0].XScale;
			Plotters[PlottersCount].YScale = Plotters[0].YScale;
			Plotters[PlottersCount].Y2Scale = Plotters[0].Y2Scale;
			PlottersCount++;
		}
		
		/// <summary> Removes all the plotters from the chart.
		/// 
		/// </summary>
		/// <seealso cref="SELTANIA.RChart.BarPlotter">
		/// </seealso>
		/// <seealso cref="SELTANIA.RChart.LinePlotter">
		/// </seealso>
		public void  removePlotters()
		{
			// Axes and labels stay in place. With no plotters left, paint only draws its error
			// message.
			for (int i = 0; i < PlottersCount; i++)
				Plotters[i] = null;
			PlottersCount = 0;
		}
		
		/// <summary> Executes the auto layout.
		/// 
		/// </summary>
		private void  AutoSize()
		{
			// Only one branch runs, because the three constants are distinct.
			if (layout == LAYOUT_LEGEND_RIGHT)
				AutoSize_LayoutRight();
			if (layout == LAYOUT_LEGEND_TOP)
				AutoSize_LayoutTop();
			if (layout == LAYOUT_LEGEND_BOTTOM)
				AutoSize_LayoutBottom();
		}
		
		/// <summary> Sets the size of the chart.
		/// 
		/// </summary>
		public void  setSize(int x, int y)
		{
			// This does not repaint. The next paint sees the new size, sets repaintAll and
			// rebuilds its buffers.
			width = x;
			height = y;
		}
		
		/// <summary> Returns the chart size.
		/// 
		/// </summary>
		public Size getSize()
		{
			return new Size(width, height);
		}
		
		/// <summary> Defines a second Y axis for the chart.
		/// 
		/// </summary>
		public void  setY2Scale(Axis a)
		{
			// Only the primary plotter gets this scale. Plotters added before this call keep the
			// Y2Scale they copied.
			Plotters[0].Y2Scale = a.scale;
			Y2Axis = a;
			a.rightAxis = true;
			a.plot = Plotters[0];
		}
		
		/// <summary> All plotters must be synchronized/stacked. This method moves the
		/// </summary>
		/// <remarks> plotters and the axis downwards to have a space for the title.
		/// 
		/// </remarks>
		private void  setPlotterSize()
		{
			// Starts at 1 because the primary was laid out already. Only x, y, width and height
			// are copied.
			for (int i = 1; i < PlottersCount; i++)
			{
				Plotters[i].x = Plotters[0].x;
				Plotters[i].y = Plotters[0].y;
				Plotters[i].width = Plotters[0].width;
				Plotters[i].height = Plotters[0].height;
			}
		}

		/// <summary>
		/// Stacked additional axes share the main axis slot, so they add nothing. Side-by-side ones
		/// each take a share. The layouts divide by 2 plus this count: with w 400, leftMargin 0.125
		/// and one parallel axis, YAxis.width is (int)(400*0.125/3) = 16.
		/// </summary>
		private int getCountParallelAxis(Axis axis)
        {
            if (axis.stackAdditionalAxis) return 0;
            return axis.getAdditionalAxisCount();
        }

        // Size of each stacked axis before its last split (width, height, visible size), then
        // the size that split left it with.
        private System.Collections.Hashtable stackedAxisSizes = new System.Collections.Hashtable();

        private void setPositionStackedAxis(Axis axis)
        {
            if (axis == null) return;
            // Counts the main axis together with its additional axes.
            int aac = axis.getAdditionalAxisCount() + 1;
            if (!axis.stackAdditionalAxis) return;
            if (aac <= 1) return;
            // The split overwrites the axis size. Without autoSize nothing lays the axis out
            // again, so an axis still at the size the last split left gets back its full size
            // before it is split again.
            int[] last = (int[]) stackedAxisSizes[axis];
            if (!autoSize && last != null && axis.width == last[3] && axis.height == last[4] && axis.visibleSize == last[5])
            {
                axis.width = last[0];
                axis.height = last[1];
                axis.visibleSize = last[2];
            }
            // The sizes before this split. They are stored at the end so the next call can restore
            // them.
            int[] full = { axis.width, axis.height, axis.visibleSize };
            if (axis.orientation == Axis.VERTICAL)
            {
                // Splits the length, screen range and visible size into aac equal slices. The main
                // axis keeps the first slice and each additional axis takes the next. With height
                // 240, screen 40..280 and aac 3, h and l are 80: the main axis ends at 120, and
                // the others start at 120 and 200. Integer division drops any remainder.
                int t = axis.y;
                int h = axis.height / aac;
                int i = axis.scale.screenMin;
                int f = axis.scale.screenMax;
                int l = (axis.scale.screenMax - axis.scale.screenMin) / aac;
                int lm = (axis.scale.screenMaxMargin - axis.scale.screenMin) / aac;
                int v = axis.visibleSize / aac;
                t += h;
                i += l;
                axis.height = h;
                axis.scale.screenMax = axis.scale.screenMin + l;
                axis.scale.screenMaxMargin = axis.scale.screenMin + lm;
                axis.visibleSize = v;
                for (int z = 0; z < axis.getAdditionalAxisCount(); z++)
                {
                    Axis a = axis.getAdditionalAxis(z);
                    a.y = t;
                    // Each additional axis takes the slice size and copies the main axis'
                    // realPosition and cross-direction size.
                    a.height = h;
                    a.scale.screenMin = i;
                    a.scale.screenMax = a.scale.screenMin + l;
                    a.scale.screenMaxMargin = a.scale.screenMin + lm;
                    a.visibleSize = v;
                    a.realPosition = axis.realPosition;
                    a.width = axis.width;
                    t += h;
                    i += l;
                }
            }
            else
            {
                // Same split along the x direction for horizontal axes.
                int t = axis.x;
                int h = axis.width / aac;
                int i = axis.scale.screenMin;
                int f = axis.scale.screenMax;
                int l = (axis.scale.screenMax - axis.scale.screenMin) / aac;
                int lm = (axis.scale.screenMaxMargin - axis.scale.screenMin) / aac;
                int v = axis.visibleSize / aac;
                t += h;
                i += l;
                axis.width = h;
                axis.scale.screenMax = axis.scale.screenMin + l;
                axis.scale.screenMaxMargin = axis.scale.screenMin + lm;
                axis.visibleSize = v;
                for (int z = 0; z < axis.getAdditionalAxisCount(); z++)
                {
                    Axis a = axis.getAdditionalAxis(z);
                    a.x = t;
                    a.width = h;
                    a.scale.screenMin = i;
                    a.scale.screenMax = a.scale.screenMin + l;
                    a.scale.screenMaxMargin = a.scale.screenMin + lm;
                    a.visibleSize = v;
                    a.realPosition = axis.realPosition;
                    a.height = axis.height;
                    t += h;
                    i += l;
                }
            }
            // The first three values are the full sizes and the last three the split result. The
            // check at the top compares the current sizes with the last three.
            stackedAxisSizes[axis] = new int[] { full[0], full[1], full[2], axis.width, axis.height, axis.visibleSize };
        }
		
		/// <summary> Executes the auto layout: top mode.
		/// 
		/// </summary>
		private void  AutoSize_LayoutTop()
		{
			// Top layout, from top to bottom: title band, legend band, plot, then the X axis in
			// the bottom margin. When the virtual size is larger than the window, the plot is that
			// much longer. With w 400, virtualWidth 800 and margins of 0.125, visibleWidth is 300
			// and width is 800-(400-300) = 700.
			int h = height;
			int w = width;
			// The virtual size is never smaller than the window. The default of 0 therefore means
			// the same size as the window.
			if (virtualWidth < w)
				virtualWidth = w;
			if (virtualHeight < h)
				virtualHeight = h;
			Plotters[0].visibleWidth = (int) (w * (1 - (leftMargin + rightMargin)));
			Plotters[0].visibleHeight = (int) (h * (1 - (topMargin + legendMargin + bottomMargin)));
			Plotters[0].x = (int) (w * leftMargin);
			Plotters[0].y = (int) (h * (topMargin + legendMargin));
			Plotters[0].width = (virtualWidth - (w - Plotters[0].visibleWidth));
			Plotters[0].height = (virtualHeight - (h - Plotters[0].visibleHeight));
			
			title.x = 0;
			title.y = 0;
			if (XAxis != null)
				if (XAxis.xscaleOnTop)
					title.y = virtualHeight - (int) (h * bottomMargin);
			title.height = (int) (h * topMargin);
			title.width = w;
			
			if (XAxis != null)
			{
				XAxis.x = (int) (w * leftMargin);
				// y is measured from the virtual height, below the whole scrollable plot.
				// realPosition is its on-screen place.
				XAxis.y = virtualHeight - (int) (h * bottomMargin);
				XAxis.realPosition = (int) (h * (1 - bottomMargin));
				// With h 300, bottomMargin 0.125 and no parallel axes, the height is
				// (int)(300*0.0625) = 18.
				XAxis.height = (int) (h * (bottomMargin / (2 + getCountParallelAxis(XAxis))));
				XAxis.visibleSize = (int) (w * (1 - (leftMargin + rightMargin)));
                XAxis.width = (virtualWidth - (w - XAxis.visibleSize));
			}

			if (YAxis != null)
			{
				YAxis.width = (int) (w * (leftMargin / (2 + getCountParallelAxis(YAxis))));
				// The axis is right-aligned against the left margin edge, in the slot next to the
				// plot.
				YAxis.x = ((int) (w * leftMargin)) - YAxis.width;
				YAxis.realPosition = YAxis.x;
				YAxis.y = (int) (h * (topMargin + legendMargin));
				YAxis.visibleSize = (int) (h * (1 - (topMargin + bottomMargin + legendMargin)));
				YAxis.height = (virtualHeight - (h - YAxis.visibleSize));
			}
			
			if (XLabel != null)
			{
				XLabel.height = (int) (h * (bottomMargin / (2 + getCountParallelAxis(XAxis))));
				XLabel.x = (int) (w * leftMargin);
				XLabel.y = (h - XLabel.height);
				if (XAxis != null)
					if (XAxis.xscaleOnTop)
						XLabel.y = (int) (h * legendMargin);
				XLabel.width = (int) (w * (1 - (leftMargin + leftMargin)));
			}
			if (YLabel != null)
			{
				YLabel.x = 0;
				YLabel.y = (int) (h * (topMargin + legendMargin));
				YLabel.height = (int) (h * (1 - (topMargin + bottomMargin + legendMargin)));
				YLabel.width = (int) (w * (leftMargin / (2 + getCountParallelAxis(YAxis))));
			}
			
			if (Y2Axis != null)
				Plotters[0].width = (int) (Plotters[0].width - w * secondYAxisMargin / 2);
			if (Y2Label != null)
				Plotters[0].width = (int) (Plotters[0].width - w * secondYAxisMargin / 2);
			if (Y2Axis != null)
			{
				// x sits past the full virtual plot width, while realPosition is the visible right
				// edge of the plot.
				Y2Axis.x = Plotters[0].x + Plotters[0].width;
				Y2Axis.realPosition = Plotters[0].x + Plotters[0].visibleWidth;
				Y2Axis.y = (int) (h * (topMargin + legendMargin));
				Y2Axis.visibleSize = (int) (h * (1 - (topMargin + bottomMargin + legendMargin)));
				Y2Axis.width = (int) (w * rightMargin / (2 + getCountParallelAxis(Y2Axis)));
				Y2Axis.height = (virtualHeight - (h - Y2Axis.visibleSize));
			}
			if (Y2Label != null)
			{
				int d = 2 + getCountParallelAxis(Y2Axis);
				// The label takes the last of d slots in the right margin. With w 400, rightMargin
				// 0.125 and d 2, it sits (int)(400*0.125*1/2) = 25 pixels past the plot.
				Y2Label.x = Plotters[0].x + Plotters[0].visibleWidth + (int) (w * rightMargin * ((d - 1)) / d);
				Y2Label.y = (int) (h * (topMargin + legendMargin));
				Y2Label.height = (int) (h * (1 - (topMargin + bottomMargin + legendMargin)));
				Y2Label.width = (int) (w * rightMargin / (2 + getCountParallelAxis(Y2Axis)));
			}
			
			if (legend != null)
			{
				// The legend fills the band between the title and the plot, with the same
				// horizontal extent as the plot.
				legend.x = (int) (w * leftMargin);
				legend.width = (int) (w * (1 - (leftMargin + rightMargin)));
				legend.y = (int) (h * topMargin);
				if (XAxis != null)
					if (XAxis.xscaleOnTop)
						legend.y = 0;
				legend.height = (int) (h * legendMargin);
			}
			
			// The depth is applied to the primary first, so setPlotterSize copies sizes that
			// already include the 3D trim.
			adjustSize3d();
			setPlotterSize();
		}
		
		/// <summary> Executes the auto layout: bottom mode.
		/// 
		/// </summary>
		private void  AutoSize_LayoutBottom()
		{
			// Bottom layout: the plot starts right under the title, the X axis sits above the
			// legend, and the legend takes the bottom legendMargin of the height.
			int h = height;
			int w = width;
			if (virtualWidth < w)
				virtualWidth = w;
			if (virtualHeight < h)
				virtualHeight = h;
			Plotters[0].visibleWidth = (int) (w * (1 - (leftMargin + rightMargin)));
			Plotters[0].visibleHeight = (int) (h * (1 - (topMargin + bottomMargin + legendMargin)));
			Plotters[0].x = (int) (w * leftMargin);
			Plotters[0].y = (int) (h * (topMargin));
			Plotters[0].width = (virtualWidth - (w - Plotters[0].visibleWidth));
			Plotters[0].height = (virtualHeight - (h - Plotters[0].visibleHeight));
			
			title.x = 0;
			title.y = 0;
			if (XAxis != null)
				if (XAxis.xscaleOnTop)
					title.y = virtualHeight - (int) (h * (bottomMargin + legendMargin));
			title.height = (int) (h * topMargin);
			title.width = w;
			
			if (XAxis != null)
			{
				XAxis.x = (int) (w * leftMargin);
				XAxis.y = virtualHeight - (int) (h * (bottomMargin + legendMargin));
				XAxis.realPosition = (int) (h * (1 - bottomMargin - legendMargin));
				XAxis.height = (int) (h * (bottomMargin / (2 + getCountParallelAxis(XAxis))));
				XAxis.visibleSize = (int) (w * (1 - (leftMargin + rightMargin)));
                XAxis.width = (virtualWidth - (w - XAxis.visibleSize));
			}
			
			if (YAxis != null)
			{
				YAxis.width = (int) (w * (leftMargin / (2 + getCountParallelAxis(YAxis))));
				YAxis.x = ((int) (w * leftMargin)) - YAxis.width;
				YAxis.realPosition = YAxis.x;
				YAxis.y = (int) (h * (topMargin));
				YAxis.visibleSize = (int) (h * (1 - (topMargin + bottomMargin + legendMargin)));
				YAxis.height = (virtualHeight - (h - YAxis.visibleSize));
			}
			
			if (XLabel != null)
			{
				int d = 2 + getCountParallelAxis(XAxis);
				XLabel.x = (int) (w * leftMargin);
				// With h 300, legendMargin 0.2, bottomMargin 0.125 and d 2, this is 240 - 18 =
				// 222, just above the legend band.
				XLabel.y = (int) (h * (1 - legendMargin)) - ((int) (h * (bottomMargin / d)));
				if (XAxis != null)
					if (XAxis.xscaleOnTop)
						XLabel.y = 0;
				XLabel.height = (int) (h * (bottomMargin / (2 + getCountParallelAxis(XAxis))));
				XLabel.width = (int) (w * (1 - (leftMargin + leftMargin)));
			}
			if (YLabel != null)
			{
				YLabel.x = 0;
				YLabel.y = (int) (h * (topMargin));
				YLabel.height = (int) (h * (1 - (topMargin + bottomMargin + legendMargin)));
				YLabel.width = (int) (w * (leftMargin / (2 + getCountParallelAxis(YAxis))));
			}
			
			if (Y2Axis != null)
				Plotters[0].width = (int) (Plotters[0].width - w * secondYAxisMargin / 2);
			if (Y2Label != null)
				Plotters[0].width = (int) (Plotters[0].width - w * secondYAxisMargin / 2);
			if (Y2Axis != null)
			{
				Y2Axis.x = Plotters[0].x + Plotters[0].width;
				Y2Axis.realPosition = Plotters[0].x + Plotters[0].visibleWidth;
				Y2Axis.y = (int) (h * (topMargin));
				Y2Axis.visibleSize = (int) (h * (1 - (topMargin + bottomMargin + legendMargin)));
				Y2Axis.width = (int) (w * rightMargin / (2 + getCountParallelAxis(Y2Axis)));
				Y2Axis.height = (virtualHeight - (h - Y2Axis.visibleSize));
			}
			if (Y2Label != null)
			{
				int d = 2 + getCountParallelAxis(Y2Axis);
				Y2Label.x = Plotters[0].x + Plotters[0].visibleWidth + (int) (w * rightMargin * ((d - 1)) / d);
				Y2Label.y = (int) (h * (topMargin));
				Y2Label.height = (int) (h * (1 - (topMargin + bottomMargin + legendMargin)));
				Y2Label.width = (int) (w * rightMargin / (2 + getCountParallelAxis(Y2Axis)));
			}
			
			if (legend != null)
			{
				legend.x = (int) (w * leftMargin);
				legend.width = (int) (w * (1 - (leftMargin + leftMargin)));
				// With h 300 and legendMargin 0.2, the legend starts at 240.
				legend.y = (int) (h * (1 - legendMargin));
				legend.height = (int) (h * legendMargin);
			}
			
			adjustSize3d();
			setPlotterSize();
		}
		
		/// <summary>
		/// The next paint takes the current virtual sizes as the new originals.
		/// </summary>
		internal void resetOriginalSize()
		{
			originalVirtualWidth = -1;
			originalVirtualHeight = -1;
		}

		/// <summary>
		/// Captured at the first paint. With autoSize on, each paint restores them before the
		/// layout raises the virtual size to the window size. For example, virtualWidth 0 becomes
		/// 400 in a 400-wide window, and still becomes 300 after the window shrinks to 300.
		/// </summary>
		internal int originalVirtualWidth = -1;
		internal int originalVirtualHeight = -1;
        /// <summary>
        /// When false, paint forces repaintAlways, so every paint redraws everything. When true,
        /// paint also builds virtual-size chart and background bitmaps.
        /// </summary>
        public bool withScroll = false;
		
		/// <summary> Executes the auto layout: right mode.
		/// 
		/// </summary>
		private void  AutoSize_LayoutRight()
		{
			// Right layout: the legend takes the right legendMargin share of the width, and a Y2
			// axis also reserves rightMargin. With w 400, legendMargin 0.2 and leftMargin 0.125,
			// visibleWidth is (int)(400*0.675) = 270.
			int h = height;
			int w = width;
			if (virtualWidth < w)
				virtualWidth = w;
			if (virtualHeight < h)
				virtualHeight = h;
			Plotters[0].visibleWidth = (int) (w * (1 - (legendMargin + leftMargin)));
			if (Y2Axis != null)				// double y axis
				Plotters[0].visibleWidth = (int) (w * (1 - (legendMargin + rightMargin + leftMargin)));
			Plotters[0].visibleHeight = (int) (h * (1 - (topMargin + bottomMargin)));
			Plotters[0].x = (int) (w * leftMargin);
			Plotters[0].y = (int) (h * topMargin);
			Plotters[0].width = (virtualWidth - (w - Plotters[0].visibleWidth));
			Plotters[0].height = (virtualHeight - (h - Plotters[0].visibleHeight));
			
			title.x = 0;
			title.y = 0;
			if (XAxis != null)
				if (XAxis.xscaleOnTop)
					title.y = virtualHeight - (int) (h * bottomMargin);
			title.height = (int) (h * topMargin);
			title.width = w;
			
			if (XAxis != null)
			{
				XAxis.x = (int) (w * leftMargin);
				XAxis.y = virtualHeight - (int) (h * bottomMargin);
				XAxis.realPosition = (int) (h * (1 - bottomMargin));
				XAxis.height = (int) (h * (bottomMargin / (2 + getCountParallelAxis(XAxis))));
				// Here the X axis length follows the plot's visible width, which already accounts
				// for the Y2 axis.
				XAxis.visibleSize = Plotters[0].visibleWidth;
                XAxis.width = (virtualWidth - (w - XAxis.visibleSize));
			}
			if (YAxis != null)
			{
				YAxis.width = (int) (w * (leftMargin / (2 + getCountParallelAxis(YAxis))));
				YAxis.x = ((int) (w * leftMargin)) - YAxis.width;
				YAxis.realPosition = YAxis.x;
				YAxis.y = (int) (h * topMargin);
				YAxis.visibleSize = (int) (h * (1 - (topMargin + bottomMargin)));
				YAxis.height = (virtualHeight - (h - YAxis.visibleSize));
			}
			
			if (XLabel != null)
			{
				XLabel.height = (int) (h * (bottomMargin / (2 + getCountParallelAxis(XAxis))));
				XLabel.x = (int) (w * leftMargin);
				XLabel.y = (h - XLabel.height);
				if (XAxis != null)
					if (XAxis.xscaleOnTop)
						XLabel.y = 0;
				XLabel.width = (int) (w * (1 - (legendMargin + leftMargin)));
			}
			if (YLabel != null)
			{
				YLabel.x = 0;
				YLabel.y = (int) (h * topMargin);
				YLabel.height = (int) (h * (1 - (topMargin + bottomMargin)));
				YLabel.width = (int) (w * (leftMargin / (2 + getCountParallelAxis(YAxis))));
			}
			
			if (Y2Axis != null)
				Plotters[0].width = (int) (Plotters[0].width - w * secondYAxisMargin / 2);
			if (Y2Label != null)
				Plotters[0].width = (int) (Plotters[0].width - w * secondYAxisMargin / 2);
			if (Y2Axis != null)
			{
				Y2Axis.x = Plotters[0].x + Plotters[0].width;
				Y2Axis.realPosition = Plotters[0].x + Plotters[0].visibleWidth;
				Y2Axis.y = (int) (h * topMargin);
				Y2Axis.visibleSize = (int) (h * (1 - (topMargin + bottomMargin)));
				Y2Axis.width = (int) (w * rightMargin / (2 + getCountParallelAxis(Y2Axis)));
				Y2Axis.height = (virtualHeight - (h - Y2Axis.visibleSize));
			}
			if (Y2Label != null)
			{
				int d = 2 + getCountParallelAxis(Y2Axis);
				Y2Label.x = Plotters[0].x + Plotters[0].visibleWidth + (int) (w * rightMargin * ((d - 1)) / d);
				Y2Label.y = (int) (h * topMargin);
				Y2Label.height = (int) (h * (1 - (topMargin + bottomMargin)));
				Y2Label.width = (int) (w * rightMargin / (2 + getCountParallelAxis(Y2Axis)));
			}
			
			if (legend != null)
			{
				legend.x = (int) (w * (1 - legendMargin));
				legend.width = (int) (w * legendMargin);
				legend.y = (int) (h * topMargin);
				// The legend height is half the chart height, whatever legendMargin is.
				legend.height = (int) (h * 0.5);
			}
			
			adjustSize3d();
			setPlotterSize();
		}
		
		/// <summary> Moves some axis if necessary..
		/// 
		/// </summary>
		private void  adjustSize3d()
		{
			// 3D bar and line plotters with depth 0 get a depth of 20. The depth is then taken off
			// the plot's width and height, and the plot is moved down by it. With depth 0 nothing
			// changes. Each layout recomputes the sizes from scratch, so the trim does not build
			// up across paints.
			bool touched = false;
			if (Plotters[0] is BarPlotter3D)
				touched = true;
			if (Plotters[0] is LinePlotter3D)
				touched = true;
			if (touched)
				if (Plotters[0].depth == 0)
					Plotters[0].depth = 20;
			
			Plotters[0].width = Plotters[0].width - Plotters[0].depth;
			Plotters[0].height = Plotters[0].height - Plotters[0].depth;
			Plotters[0].y = Plotters[0].y + Plotters[0].depth;
			if (Y2Axis != null)
			{
				// Y2Axis keeps its y. paint makes up for this by shifting the Y2 scale up by the
				// depth.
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
		
		/// <summary> Draws the big background image. This image will be tiled as many
		/// </summary>
		/// <remarks> times as needed to fill the size
		/// 
		/// </remarks>
		private void  drawBackImage(Graphics g)
		{
			// Tiles the image from the origin across the virtual area. An image 100 wide on a
			// virtual width of 250 gets columns at 0, 100 and 200.
			int i = backImage.Width;
			int j = backImage.Height;
			if (i == - 1 || j == - 1)
				return ;
			for (System.Int32 x = 0; x < virtualWidth; x = x + i)
				for (System.Int32 y = 0; y < virtualHeight; y = y + j)
				{
					g.DrawImage(backImage, x, y);
				}
		}
		
		// this one... can be large..
		private Image chartImage = null;
		
		// image to store the final drawing.
		private Image finalImage = null;
		/// <summary>
		/// chartImage and backTmpImage are virtual-size layers used only with withScroll.
		/// finalImage is window-size and used with doubleBuffering. Each is disposed and replaced
		/// on a full repaint.
		/// </summary>
		private Image backTmpImage = null;
		
		public bool doubleBuffering = true;
		
		/// <summary>
		/// These stay 0 until a layout raises them to the window size.
		/// </summary>
		public int virtualWidth = 0;
		public int virtualHeight = 0;
		
		/// <summary>If left to false only repaints the chart area if the size has changed.
		/// 
		/// </summary>
		public bool repaintAll = true;
		/// <summary>
		/// Every paint with this set becomes a full repaint. paint forces it on when withScroll is
		/// false.
		/// </summary>
		public bool repaintAlways = true;
		
		/// <summary>
		/// Holds ChartLabel objects that mouseMoved hit-tests and getHTMLImageMap exports. paint
		/// empties it at the start of each call.
		/// </summary>
		internal Vector chartHotAreas = new Vector();
		internal Vector floatingObjects = new Vector();
		
		/// <summary> Adds a floating object to the chart. Usefull to show a messages, or complex
		/// </summary>
		/// <remarks> gui.
		/// 
		/// </remarks>
		internal void  addFloationgObject(IFloatingObject obj)
		{
			// paint empties the list at the start of each call, so objects have to be added again
			// during every paint.
			floatingObjects.addElement(obj);
		}
		
		/// <summary> Internal: places an object on screen..
		/// 
		/// </summary>
		internal void  placeFloatingObject(IFloatingObject obj)
		{
		}
		
		/// <summary> Swap buffers..
		/// 
		/// </summary>
		// Synchronized on the chart, like the updater's rebuild, so a paint never reads a chart
		// that is half rebuilt.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void  paint(System.Drawing.Graphics pg)
		{
			// Hot areas from the previous paint are dropped before anything is drawn or checked.
			floatingObjects.removeAllElements();
			chartHotAreas.removeAllElements();
            Font error = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Regular);
			// On failure a red message is drawn straight on pg at (30,30), and nothing else is
			// laid out or drawn. A plotter whose getNeedsAxis is above 0 needs XAxis, above 1 also
			// needs YAxis, and with several plotters each must be combinable.
			if (Plotters[0] == null || PlottersCount <= 0)
			{
				pg.DrawString("Error: No plotters/series have been defined", error, new SolidBrush(Color.Red), 30, 30);
				return ;
			}
			for (int i = 0; i < PlottersCount; i++)
			{
				if (Plotters[i].getNeedsAxis() > 0)
					if (XAxis == null)
					{
						pg.DrawString("Error: No X axis have been defined", error, new SolidBrush(Color.Red), 30, 30);
						return ;
					}
				if (Plotters[i].getNeedsAxis() > 1)
					if (YAxis == null)
					{
						pg.DrawString("Error: No Y axis have been defined", error, new SolidBrush(Color.Red), 30, 30);
						return ;
					}
				if (PlottersCount > 1)
					if (!Plotters[i].getCombinable())
					{
						pg.DrawString("Error: These plotters cannot be combined", error, new SolidBrush(Color.Red), 30, 30);
						return ;
					}
			}
			// definition of variables
			System.Drawing.Graphics g; // to draw the final image
			System.Drawing.Graphics g1; // to draw the chart
			System.Drawing.Graphics g2; // to draw the chart's background
			// All three targets start as pg and are later swapped for buffer Graphics where
			// buffers exist.
			g = pg;
			g1 = pg;
			g2 = pg;
			// A size change forces a full repaint, which also rebuilds the buffers at the new
			// size.
			if (lastWidth != width || lastHeight != height)
			{
				repaintAll = true;
				lastWidth = width;
				lastHeight = height;
			}
			if (originalVirtualHeight == -1)
				originalVirtualHeight = virtualHeight;
			if (originalVirtualWidth == -1)
				originalVirtualWidth = virtualWidth;
			if (!withScroll)
				repaintAlways = true;
			if (repaintAlways)
				repaintAll = true;
			// Restoring the originals first keeps an earlier window size from pinning the virtual
			// size.
			if (autoSize)
			{
				virtualHeight = originalVirtualHeight;
				virtualWidth = originalVirtualWidth;
				AutoSize();
			}
			// create all layers..
			try
			{
				// If creating the bitmap throws, the error is logged and paint goes on. With no
				// buffer, it draws on pg directly.
				if (doubleBuffering)
					if (repaintAll || finalImage == null)
					{
						// The bitmap of the previous paint is freed before it is replaced.
						if (finalImage != null)
							finalImage.Dispose();
						finalImage = new System.Drawing.Bitmap(width, height);
					}
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine("Error 1:  " + e.Message);
			}
			if (finalImage != null)
			{
				g = System.Drawing.Graphics.FromImage(finalImage);
				g1 = g;
				g2 = g;
			}
			// The chart and background layers are virtual-size, so scrolling only changes the
			// source rectangle used when copying them.
			if (withScroll)
			{
				if (repaintAll || chartImage == null)
				{
					if (chartImage != null)
						chartImage.Dispose();
					chartImage = new System.Drawing.Bitmap(virtualWidth, virtualHeight);
				}
				g1 = System.Drawing.Graphics.FromImage(chartImage);
				if (repaintAll || backTmpImage == null)
				{
					if (backTmpImage != null)
						backTmpImage.Dispose();
					backTmpImage = new System.Drawing.Bitmap(virtualWidth, virtualHeight);
				}
				g2 = System.Drawing.Graphics.FromImage(backTmpImage);
			}
			
			// recalculation of positions..
			if ((virtualWidth > width) && XAxis.stackAdditionalAxis)
			{
				XAxis.stackAdditionalAxis = false;
				System.Console.WriteLine("Warnning: additional axis cannot be stacked if using scroll.");
				if (XAxis.getTargetZones().GetLength(0) > 0)
				{
					XAxis.removeTargetZones();
					System.Console.WriteLine("Warnning: axis target zones not compatible scroll.");
				}
			}
			if ((virtualHeight > height) && YAxis.stackAdditionalAxis)
			{
				YAxis.stackAdditionalAxis = false;
				System.Console.WriteLine("Warning: additional axis cannot be stacked if using scroll.");
				if (YAxis.getTargetZones().GetLength(0) > 0)
				{
					YAxis.removeTargetZones();
					System.Console.WriteLine("Warning: axis target zones not compatible scroll.");
				}
			}
			
			// The background is drawn only on a full repaint. The scroll layer keeps it between
			// paints.
			if (repaintAll)
			{
				if (back != null)
				{
					back.draw(g2, 0, 0, virtualWidth, virtualHeight);
				}
				if (backImage != null)
					drawBackImage(g2);
			}
			// The full background goes into the chart layer, then a window-size slice at the
			// scroll offset goes into the final image.
			if (withScroll && (backImage != null || back != null) && repaintAll)
				g1.DrawImage(backTmpImage, 0, 0, new Rectangle(0, 0, virtualWidth, virtualHeight), GraphicsUnit.Pixel);
			if (withScroll && (backImage != null || back != null))
				g.DrawImage(backTmpImage, new Rectangle(0, 0, width, height), new Rectangle(offsetX, offsetY, width, height), GraphicsUnit.Pixel);
			
			// The scale ranges come from the primary plotter after the layout. With x 50 and width
			// 300: screenMax 350, screenMaxMargin (int)(350*0.9375) = 328, screenMin 50.
			if (Plotters[0].XScale != null)
			{
				Plotters[0].XScale.screenMax = (Plotters[0].x + Plotters[0].width);
				Plotters[0].XScale.screenMaxMargin = (int) (Plotters[0].XScale.screenMax * (1 - axisMargin));
				if (fullXAxis)
					Plotters[0].XScale.screenMaxMargin = Plotters[0].XScale.screenMax;
				Plotters[0].XScale.screenMin = (Plotters[0].x);
			}
			if (Plotters[0].YScale != null)
			{
				Plotters[0].YScale.screenMax = (Plotters[0].y + Plotters[0].height);
				Plotters[0].YScale.screenMaxMargin = (int) (Plotters[0].YScale.screenMax * (1 - axisMargin));
				Plotters[0].YScale.screenMin = (Plotters[0].y);
			}
			if (Plotters[0].Y2Scale != null)
			{
				// Shifted up by the depth, because adjustSize3d moves the plot down but not
				// Y2Axis.
				Plotters[0].Y2Scale.screenMax = (Plotters[0].y + Plotters[0].height - Plotters[0].depth);
				Plotters[0].Y2Scale.screenMaxMargin = (int) (Plotters[0].Y2Scale.screenMax * (1 - axisMargin));
				Plotters[0].Y2Scale.screenMin = (Plotters[0].y - Plotters[0].depth);
			}
			
			if (repaintAll)
			{
				// The plot background is sized from the axes when they exist, since their sizes
				// may differ from the plotter's.
				int w = Plotters[0].width;
				int h = Plotters[0].height;
				if (XAxis != null)
					w = XAxis.width;
				if (YAxis != null)
					h = YAxis.height;
				Plotters[0].plotBackground(g1, w, h, offsetX, offsetY);
			}
			
			// title
			title.chart = this;
			title.draw(g);
			
			if (repaintAll)
			{
				if (XAxis != null)
					XAxis.chart = this;
				if (YAxis != null)
					YAxis.chart = this;
				if (Y2Axis != null)
					Y2Axis.chart = this;
				
				// stacking..
				setPositionStackedAxis(XAxis);
				setPositionStackedAxis(YAxis);
				setPositionStackedAxis(Y2Axis);
				
				if (XAxis != null)
					XAxis.offset = offsetX;
				if (YAxis != null)
					YAxis.offset = offsetY;
				if (Y2Axis != null)
					Y2Axis.offset = offsetY;
				
				// Grids are drawn before axis backgrounds, both into the chart layer.
				if (XAxis != null)
					XAxis.drawGridBackground(g1, YAxis);
				if (YAxis != null)
					YAxis.drawGridBackground(g1, XAxis);
				if (Y2Axis != null)
					Y2Axis.drawGridBackground(g1, XAxis);
				
				if (XAxis != null)
					XAxis.drawBackground(g1, YAxis);
				if (YAxis != null)
					YAxis.drawBackground(g1, XAxis);
				if (Y2Axis != null)
					Y2Axis.drawBackground(g1, XAxis);
			}
			
			paintTargetZones(g, true);
			
			// d() returns 0, so a chart without a legend always gets a default one here.
			if (d() != 1)
				if (legend == null)
					legend = new Legend();
			
			if (legend != null)
			{
				legend.chart = this;
				legend.draw(g);
			}
			
			if (XLabel != null)
			{
				XLabel.chart = this;
				XLabel.draw(g);
			}
			
			if (YLabel != null)
			{
				YLabel.chart = this;
				YLabel.draw(g);
			}
			
			if (Y2Label != null)
			{
				Y2Label.chart = this;
				Y2Label.draw(g);
			}
			
			// dessin de la serie
			if (repaintAll)
				for (int i = 0; i < PlottersCount; i++)
				{
					Plotters[i].chart = this;
					Plotters[i].plot(g1);
				}
			
			if (border != null)
			{
				// The rectangle is inset by one pixel so its right and bottom edges stay inside
				// the image.
				border.drawRect(g, 0, 0, width - 1, height - 1);
			}
			
			// chart scrolls..
			if (chartImage != null)
			{
				// Copies the visible plot window from the chart layer, with its source moved by
				// the scroll offsets. The top is raised by the depth to include the 3D band.
				int x1 = Plotters[0].x;
				int x2 = Plotters[0].x + Plotters[0].visibleWidth;
				int y1 = Plotters[0].y - Plotters[0].depth;
				int y2 = Plotters[0].y - Plotters[0].depth + Plotters[0].visibleHeight;
				g.DrawImage(chartImage, new Rectangle(x1, y1, x2 - x1, y2 - y1), new Rectangle(x1 + offsetX, y1 + offsetY, x2 - x1, y2 - y1), GraphicsUnit.Pixel);
			}
			
			// Listener drawing goes above the series but under the axis foregrounds, zones, notes
			// and tips.
			if (chartListeners != null)
				for (int i = 0; i < chartListeners.size(); i++)
					((ChartListener) chartListeners.elementAt(i)).paintUserExit(this, g);
			
			// Foregrounds are drawn on every paint, not only on full repaints, with the current
			// offsets.
			if (XAxis != null)
			{
				XAxis.offset = offsetX;
				XAxis.drawForeground(g, YAxis);
			}
			if (YAxis != null)
			{
				YAxis.offset = offsetY;
				YAxis.drawForeground(g, XAxis);
			}
			if (Y2Axis != null)
			{
				Y2Axis.offset = offsetY;
				Y2Axis.drawForeground(g, XAxis);
			}
			
			// Tips are drawn last, so they sit on top of everything.
			paintTargetZones(g, false);
			paintNotes(g);
			paintTips(g);
			
			// to avoid flicker due to chart or double buffer
			if (finalImage != null)
			{
				// The only step that copies the buffer to the caller's Graphics, all at once, so
				// intermediate layers are never shown.
				pg.DrawImage(finalImage, 0, 0, new Rectangle(0, 0, width, height), GraphicsUnit.Pixel);
			}
			// The Graphics made above for the buffers are freed; pg belongs to the caller.
			if (g != pg)
				g.Dispose();
			if (g1 != g)
				g1.Dispose();
			if (g2 != g)
				g2.Dispose();
			// don't repaint all
			repaintAll = false;
		}
		
		/// <summary> Adds a serie to the chart.
		/// 
		/// </summary>
		public void  addSerie(DataSerie s)
		{
			// The serie always goes to the primary plotter. Call addSerie on another plotter
			// directly to reach it.
			Plotters[0].addSerie(s);
		}

		/// <summary> Saves the current chart to an image file
		/// 
		/// </summary>
		/// <param name="filename">diretory and file name to save
		/// </param>
		/// <param name="fformat">JPEG, GIF or PNG
		/// </param>
		public bool saveToFile(System.String filename, System.String fformat)
		{
			// Paints into a new bitmap the size of the chart. The format match is exact and
			// case-sensitive, an unmatched format writes no file, and the result is true in every
			// case.
			Bitmap tmpImage = new Bitmap(width, height);
			Graphics tmpGraphic = Graphics.FromImage(tmpImage);
			paint(tmpGraphic);
			if (fformat == "JPEG")
				tmpImage.Save(filename, System.Drawing.Imaging.ImageFormat.Jpeg);
			if (fformat == "GIF")
				tmpImage.Save(filename, System.Drawing.Imaging.ImageFormat.Gif);
			if (fformat == "PNG")
				tmpImage.Save(filename, System.Drawing.Imaging.ImageFormat.Png);
			return true;
		}

		private void  paintNotes(Graphics g)
		{
			if (g == null)
				return ;
			for (int i = 0; i < notes.size(); i++)
			{
				// A new ChartLabel is built from each note on every paint and painted with
				// all-zero position arguments. Its own code decides where it lands.
				ChartLabel l = new ChartLabel((string) notes.elementAt(i), "", false, false);
				l.initialize(g, this);
				l.paint(g, 0, 0, 0, 0);
			}
		}
		
		private void  paintTips(Graphics g)
		{
			System.String tip = "";
			if (showTips && selectedSerie != null && selectedSeriePoint >= 0)
				if (selectedSerie.tips != null)
					if (selectedSerie.tips.GetLength(0) > selectedSeriePoint)
						tip = selectedSerie.tips[selectedSeriePoint];
			if (showTips && selectedLabel != null)
				tip = selectedLabel.getTip();
			if (tip != null && tip.Length > 0)
			{
				System.String[] l = ChartLoader.convertList(tip, "\\n");
				System.String text = "" + ((int) currentValueY);
				int height = (int) g.MeasureString("X", tipFont).Height + 4;
				int width = 4;
				if (l != null)
				{
					for (int i = 0; i < l.GetLength(0); i++)
						if (g.MeasureString(l[i], tipFont).Width + 4 > width)
							width = (int) g.MeasureString(l[i], tipFont).Width + 4;
					g.FillRectangle(new SolidBrush(tipColor), new Rectangle(currentX, currentY - height * l.GetLength(0), width, height * l.GetLength(0)));
					g.DrawRectangle(new Pen(tipFontColor), new Rectangle(currentX, currentY - height * l.GetLength(0), width, height * l.GetLength(0)));
					for (int i = 0; i < l.GetLength(0); i++)
						g.DrawString(l[i], tipFont, new SolidBrush(tipFontColor), currentX + 2, currentY + 2 - height * (l.GetLength(0) - i));
				}
			}
			else if (showPosition)
			{
				// The position box is shown only on a chart with both axes, while the cursor is
				// strictly inside both axis scale ranges.
				if (XAxis != null && YAxis != null && currentX > 0 && currentY > 0 && currentX < XAxis.scale.screenMax && currentX > XAxis.scale.screenMin && currentY < YAxis.scale.screenMax && currentY > YAxis.scale.screenMin)
				{
					System.String yValueText = "" + currentValueY;
					System.String f = YAxis.scaleLabelFormat;
					// An empty format becomes "#", so the value shows as a whole number: 12.7
					// shows as 13.
					if (f.Length == 0)
						f = "#";
					if (YAxis != null)
						if (f.Length > 0)
						{
							yValueText = currentValueY.ToString(f);
						}
					System.String text = yValueText;
					int height = (int) g.MeasureString("X", tipFont).Height + 4;
					int width = (int) g.MeasureString(text, tipFont).Width + 4;
					g.FillRectangle(new SolidBrush(tipColor), new Rectangle(currentX, currentY - height, width, height));
					g.DrawRectangle(new Pen(tipFontColor), new Rectangle(currentX, currentY - height, width, height));
					g.DrawString(text, tipFont, new SolidBrush(tipFontColor), currentX + 2, currentY + 2 - height);
				}
			}
		}
		
		/// <summary> Mouse clicks on the chart..
		/// 
		/// </summary>
		public void  mouseClick()
		{
			// Uses the selection left by the last mouseMoved, so a click with no earlier move
			// fires nothing.
			if ((selectedSerie != null && selectedSeriePoint >= 0) || (selectedLabel != null))
			{
				triggerEvent(EVENT_POINT_CLICKED);
			}
		}
		
		/// <summary> Triggers an action, triggered by an event.
		/// 
		/// </summary>
		private void  triggerEvent(int ev)
		{
			for (int i = 0; i < chartListeners.size(); i++)
				((ChartListener) chartListeners.elementAt(i)).chartEvent(this, ev);
		}
		
		/// <summary> Mouse move on the chart..
		/// 
		/// </summary>
		// Synchronized on the chart, like paint, against the updater's rebuild.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void  mouseMoved(int eX, int eY)
		{
			// The previous selection is kept in backSerie, which holds either a serie or a label,
			// so changes can fire leave and enter events.
			if (Plotters[0] == null)
				return ;
			// debugging..
			currentValueX = 0;
			currentValueY = 0;
			currentValueY2 = 0;
			currentX = eX;
			currentY = eY;
			System.Object backSerie = selectedSerie;
			int backSeriePoint = selectedSeriePoint;
			if (selectedSerie == null && selectedLabel != null)
				backSerie = selectedLabel;
			selectedSerie = null;
			selectedLabel = null;
			selectedSeriePoint = - 1;
			
			// Offsets are added so values refer to the scrolled virtual image, not the window.
			if (XAxis != null)
			{
				currentValueX = XAxis.scale.getValue(currentX + offsetX);
			}
			if (YAxis != null)
			{
				currentValueY = YAxis.scale.getValue(currentY + offsetY);
				if (Y2Axis != null)
				{
					currentValueY2 = Y2Axis.scale.getValue(currentY + offsetY);
				}
			}
			
			// select serie..
			if (activateSelection)
			{
				// The search stops at the first empty plotter slot.
				for (int i = 0; i < Plotters.GetLength(0); i++)
				{
					if (Plotters[i] == null)
					{
						break;
					}
					for (int j = 0; j < Plotters[i].getSeriesCount(); j++)
					{
						DataSerie serie = Plotters[i].getSerie(j);
						// The hot area index k is used as the point index. The break leaves only
						// this series' loop, so later series and plotters are still checked, and a
						// later match replaces the selection.
						for (int k = 0; k < serie.hotAreas.size(); k++)
							if (((Polygon) serie.hotAreas.elementAt(k)).contains(currentX + offsetX, currentY + offsetY))
							{
								bool trigger = false;
								if (backSerie == null)
									trigger = true;
								else if (backSerie != (object) serie || backSeriePoint != k)
								{
									triggerEvent(EVENT_LEAVE_POINT);
									trigger = true;
								}
								selectedSerie = serie;
								selectedSeriePoint = k;
								if (trigger)
									triggerEvent(EVENT_ENTER_POINT);
								break;
							}
					}
				}
				
				// labels
				if (selectedSerie == null)
				{
					for (int k = 0; k < chartHotAreas.size(); k++)
					{
						ChartLabel label = (ChartLabel) chartHotAreas.elementAt(k);
						if (label.clickableArea.contains(currentX + offsetX, currentY + offsetY))
						{
							selectedLabel = label;
							break;
						}
					}
				}
				
				// tip
				if (System.Math.Abs(currentX - cursorLastX) > 2 || System.Math.Abs(currentY - cursorLastY) > 2)
				{
					cursorLastX = currentX;
					cursorLastY = currentY;
					triggerEvent(EVENT_TIP_UPDATE);
				}
			}
			
			// Fires LEAVE once when the cursor moves off everything. With activateSelection false,
			// this is the only event an earlier selection produces.
			if (backSerie != null && selectedSerie == null && selectedLabel == null)
			{
				triggerEvent(EVENT_LEAVE_POINT);
			}
		}
		
		/// <summary> Starts the updater thread.
		/// 
		/// </summary>
		public void  startUpdater()
		{
			// Each call makes a new thread. An older updater keeps running, and stopUpdater
			// reaches only the most recent one.
			stopped = false;
			deamon = new Updater();
			deamon.chart = this;
            System.Threading.Thread t = new System.Threading.Thread(new ThreadStart(deamon.run));
			t.Start();
		}
		
		private Updater deamon = null;
		
		/// <summary> Stops the updater thread.
		/// 
		/// </summary>
		public void  stopUpdater()
		{
			// This only sets the flag. The thread finishes its current sleep, sees the flag and
			// returns, and it is not joined.
			stopped = true;
			if (deamon != null)
				deamon.stop = true;
			deamon = null;
		}


        private class Updater
        {
            public void run()
            {
                // Each cycle sleeps msecs, checks stop again so no reload happens after stopping,
                // then fires before and after update around an optional reload and rebuild. Errors
                // are logged and the loop keeps going. The reload and rebuild hold the chart's
                // lock, which paint and mouseMoved take too; the events are fired outside it, so a
                // listener that repaints from this thread does not wait on a paint that waits on it.
                while (!stop)
                {
                    try
                    {
                        // The sleep comes before the first reload, so nothing updates until msecs
                        // has passed.
                        Thread.Sleep((System.Int32) chart.msecs);
                    }
                    catch (System.Exception lex)
                    {
                        System.Console.Write(lex.Message);
                    }
                    if (stop)
                        return ;
                    try
                    {
                        chart.triggerEvent(Chart.EVENT_BEFORE_UPDATE);
                        lock (chart)
                        {
                            // loader must be set when reloadFrom is non-empty or autoRebuild is
                            // on. Otherwise every cycle throws, and the error is logged.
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
            public bool stop = false;
            public Chart chart = null;
        };


        /// <summary> Converts a map into a string, with the details of the chart. This
        /// </summary>
        /// <returns> string can be included in a HTML page..
        /// 
        /// </returns>
        public System.String getHTMLImageMap(System.String name)
		{
			// Each series hot area becomes an AREA with POLY coordinates written as "x, y, x, y".
			// Tips, links and the name are HTML-encoded.
			System.String text = "<MAP NAME=\"" + System.Net.WebUtility.HtmlEncode(name) + "\" >";
			// hasContent becomes true only when some area has a tip or a link; otherwise an empty string
			// is returned.
			bool hasContent = false;
			Chart ch = this;
			for (int i = 0; i < ch.Plotters.GetLength(0); i++)
			{
				if (ch.Plotters[i] != null)
				{
					for (int j = 0; j < ch.Plotters[i].getSeriesCount(); j++)
					{
						DataSerie s = ch.Plotters[i].getSerie(j);
						for (int k = 0; k < s.hotAreas.size(); k++)
						{
							Polygon p = (Polygon) s.hotAreas.elementAt(k);
							text = text + "<AREA SHAPE=POLY COORDS=\"";
							for (int l = 0; l < p.size(); l++)
							{
								if (l > 0)
									text = text + ", ";
								text = text + "" + p.getX(l) + ", " + p.getY(l);
							}
							text = text + "\"";
							
							System.String tip = "";
							if (ch.showTips)
							{
								if (Plotters[i].getSerie(j).tips != null)
									if (Plotters[i].getSerie(j).tips.GetLength(0) > k)
										tip = Plotters[i].getSerie(j).tips[k];
								// Tip line breaks, the two-character sequence backslash-n, are
								// removed, since an attribute holds one line.
								tip = replaceStr(tip, "\\n", "");
								if (tip.Length > 0)
									hasContent = true;
								text = text + " ALT=\"" + System.Net.WebUtility.HtmlEncode(tip) + "\"";
								text = text + " TITLE=\"" + System.Net.WebUtility.HtmlEncode(tip) + "\"";
							}
							System.String htmlLink = "";
							if (Plotters[i].getSerie(j).htmlLinks != null)
								if (Plotters[i].getSerie(j).htmlLinks.GetLength(0) > k)
									htmlLink = Plotters[i].getSerie(j).htmlLinks[k];
							if (htmlLink.Length > 0)
							{
								text = text + " HREF=\"" + System.Net.WebUtility.HtmlEncode(htmlLink) + "\"";
								if (htmlLink.Length > 0)
									hasContent = true;
							}
							// When set, the target is written on every area, including areas with
							// no link.
							if (htmlLinkTarget.Length > 0)
								text = text + " TARGET=\"" + System.Net.WebUtility.HtmlEncode(htmlLinkTarget) + "\"";
							
							text += ">";
						}
					}
				}
			}
			
			// Label areas come after the series areas, using the label's tip and its click info as
			// the link.
			for (int k = 0; k < ch.chartHotAreas.size(); k++)
			{
				ChartLabel label = (ChartLabel) ch.chartHotAreas.elementAt(k);
				Polygon p = label.clickableArea;
				text = text + "<AREA SHAPE=POLY COORDS=\"";
				for (int l = 0; l < p.size(); l++)
				{
					if (l > 0)
						text = text + ", ";
					text = text + "" + p.getX(l) + ", " + p.getY(l);
				}
				text = text + "\"";
				
				System.String tip = "";
				if (showTips)
				{
					if (label.getTip() != null)
						tip = label.getTip();
					tip = replaceStr(tip, "\\n", "");
					if (tip.Length > 0)
						hasContent = true;
					text = text + " ALT=\"" + System.Net.WebUtility.HtmlEncode(tip) + "\"";
					text = text + " TITLE=\"" + System.Net.WebUtility.HtmlEncode(tip) + "\"";
				}
				System.String htmlLink = "";
				if (label.getClickInfo() != null)
					htmlLink = label.getClickInfo();
				if (htmlLink.Length > 0)
				{
					text = text + " HREF=\"" + System.Net.WebUtility.HtmlEncode(htmlLink) + "\"";
					if (htmlLink.Length > 0)
						hasContent = true;
				}
				if (htmlLinkTarget.Length > 0)
					text = text + " TARGET=\"" + System.Net.WebUtility.HtmlEncode(htmlLinkTarget) + "\"";
				
				text += ">";
			}
			
			text = text + "</MAP>";
			// A map whose areas carry no tip and no link comes back as an empty string, not as an
			// empty MAP element.
			if (!hasContent)
				return "";
			return text;
		}
		
		// return s with instances of sub1 replaced by instances of sub2
		private static System.String replaceStr(System.String s, System.String sub1, System.String sub2)
		{
			// Each pass searches again from the start, so text formed by a replacement is replaced
			// too. With sub1 "ab" and sub2 "", "aabb" becomes "ab" and then "". Both branches
			// build the same string.
			if (sub1.Length == 0)
				return s;
			int spos = s.IndexOf(sub1);
			while (spos >= 0)
			{
				if (spos == 0)
					s = sub2 + s.Substring(spos + sub1.Length);
				else
					s = s.Substring(0, spos) + sub2 + s.Substring(spos + sub1.Length);
				spos = s.IndexOf(sub1);
			}
			return s;
		}
    }
}
