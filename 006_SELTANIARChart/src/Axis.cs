/*
 * Draws one chart axis with GDI+ in three passes that all go through draw(): drawGridBackground
 * fills alternating grid bands, drawBackground lays out and draws any additional axes and then
 * this one with grid lines, the 3D floor or wall and the zero line, and drawForeground draws the
 * axis line, bar, target zones, ticks and tick labels. Tick values start at scale.min and advance
 * by a fixed, automatically chosen, logarithmic or date-based step, and the Scale maps them to
 * pixels. The main axis sets mainAxis to itself only in drawBackground, and draw reads
 * mainAxis.stackAdditionalAxis, so the background pass has to run before a foreground pass that
 * draws a label.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SELTANIA.RChart
{
	/// <summary>
	/// Pixel box shared by axis parts; for additional axes drawBackground overwrites x, y, width,
	/// height and chart from the main axis before drawing them.
	/// </summary>
	public class ChartComponent
	{
		public int x;
		public int y;
		public int height;
		public int width;
		public Chart chart;
		public ChartComponent(){}
	}

	public class AxisLabel : ChartComponent
	{
		public Font font=new Font(new FontFamily("Arial"),14);
		public Color color;
		public bool vertical=false;
		public string title;
		internal virtual void draw(Graphics g){}
	}

	public class Axis : ChartComponent
	{
		public static int HORIZONTAL=0;
		public static int VERTICAL=1;
		/// <summary>
		/// Zero-axis modes, used only when the peer axis range crosses zero: CEROAXIS_LINE draws an
		/// extra line at the peer's zero in the non-foreground passes and suppresses the grid line
		/// at value 0, CEROAXIS_SCALE moves this axis line itself to the zero position, and
		/// CEROAXIS_NO does neither.
		/// </summary>
		public static int CEROAXIS_LINE=0;
		public static int CEROAXIS_NO=1;
		public static int CEROAXIS_SCALE=2;
		/// <summary>
		/// Any style but NONE fills a band of barWidth pixels beside the axis line when barFilling
		/// is set, and makes vertical tick labels sit barWidth from the line instead of the tick
		/// length; only BAR_STYLE_BAR also outlines the band.
		/// </summary>
		public static int BAR_STYLE_NONE=0;
		public static int BAR_STYLE_BAR=1;
		public static int BAR_STYLE_RAISED_BAR=2;
		public string labelTemplate="";
		public string label="";
		public int barStyle=BAR_STYLE_NONE;
		public int barWidth=12;
		public FillStyle barFilling=null;
		/// <summary>
		/// On a horizontal axis, puts the top plot edge, ticks and labels one peer visibleSize
		/// above yceroAxis and the bar just above yceroAxis; the line at yceroAxis itself is then
		/// drawn only with axisFrame.
		/// </summary>
		public bool xscaleOnTop=false;
		public bool axisFrame=false;
		public DateTime initialDate;
		public string dateLabelFormat="dd-MMM-yyyy";
		public string dateStep="d";
		public bool useDates=false;
		/// <summary>
		/// Pixel length of the drawn axis; ticks and labels whose shifted position falls outside
		/// x..x+visibleSize (or y..y+visibleSize) are skipped.
		/// </summary>
		internal int visibleSize=0;
		/// <summary>
		/// Largest rotated or templated tick label size seen while drawing, reset to 0 at the start
		/// of drawBackground; plain text labels do not update it.
		/// </summary>
		internal int maxTickLabelLength=0;
		/// <summary>
		/// Converts a date into axis units counted from initialDate: the first letter of dateStep
		/// picks days (d), months as 30 days (m), weeks (w), years as 365 days (y), hours (h),
		/// seconds (s) or minutes (n), and any digits after it divide once more. Example: dateStep
		/// "d2" and a date 10 days after initialDate give 10/2 = 5. An unknown letter leaves
		/// milliseconds, and a non-numeric suffix makes Convert.ToInt32 throw.
		/// </summary>
		public static double convertFromDate(DateTime d,String dateStep,DateTime initialDate)
		{
			double interval=d.Subtract(initialDate).TotalMilliseconds;
			double res=interval;
			int incr=1;
			if(dateStep.Length>1)incr=Convert.ToInt32(dateStep.Substring(1));
			if(dateStep.ToLower().IndexOf("d")==0)res=interval/(1000*60*60*24);
			if(dateStep.ToLower().IndexOf("m")==0)
			{
				res=interval/(1000*60*60*24);
				res=res/30;
			}
			if(dateStep.ToLower().IndexOf("w")==0)
			{
				res=interval/(1000*60*60*24);
				res=res/7;
			}
			if(dateStep.ToLower().IndexOf("y")==0)
			{
				res=interval/(1000*60*60*24);
				res=res/365;
			}
			if(dateStep.ToLower().IndexOf("h")==0)res=interval/(1000*60*60);
			if(dateStep.ToLower().IndexOf("s")==0)res=interval/(1000);
			if(dateStep.ToLower().IndexOf("n")==0)res=interval/(1000*60);
			res=res/incr;
			return res;
		}

		/// <summary>
		/// o is HORIZONTAL or VERTICAL; vertical axes always get scale.reverse set, horizontal ones
		/// keep the Scale's own setting.
		/// </summary>
		public Axis(int o,Scale s)
		{
			orientation=o;scale=s;
			if(o==VERTICAL)scale.reverse=true;
		}
		public bool IntegerScale=false;
		public int autoNumberOfTicks=0;
		public double[] ticks_preferred_Interval=new double[]{0.1,0.5,1,5,10,25,50,
																 100,250,500,
																 1000,5000,10000,50000,100000,500000,1000000};
		public string scaleLabelFormat="";
		public bool logarithmicIntervals=false;
		public bool bigTicksGrid=false;
		public FillStyle gridFillStyle=null;
		public double scaleTickInterval=1;
		public int bigTickInterval=1;
		public int tickPixels=4;
		public int bigTickPixels=9;
		public int rotateLabels=0;
		public int ceroAxis=CEROAXIS_LINE;
		public LineStyle ceroAxisStyle=new LineStyle(1,Color.DarkGray,LineStyle.LINE_NORMAL);
		public bool tickAtBase=false;
		public LineStyle style=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		public LineStyle gridStyle=null;
		public bool rightAxis=false;
		public Color DescColor=Color.Black;
		public Font DescFont=new Font(new FontFamily("Arial"),10);
		public String [] tickLabels=null;
		public bool startWithBigTick=false;
		public int tickLabelLength=1000;

		/// <summary>
		/// Foreground pass: for a main axis below the plot the additional axes are drawn before
		/// this one; with xscaleOnTop only this axis is drawn.
		/// </summary>
		internal void drawForeground(Graphics g,Axis peerAxis)
		{
			if(isMainAxis && !xscaleOnTop)
			{
				for(int u=0;u<additionalAxis.size();u++)
				{
					Axis a=(Axis)additionalAxis.elementAt(u);
					a.draw(g,peerAxis,true,false);
				}
			}
			draw(g,peerAxis,true,false);
		}
		/// <summary>
		/// Background pass and layout step: resets maxTickLabelLength, links each additional axis
		/// to this one, copies chart, plot and visibleSize into it and draws its background, then
		/// marks this axis as its own mainAxis and draws its background.
		/// </summary>
		internal void drawBackground(Graphics g,Axis peerAxis)
		{
			maxTickLabelLength=0;
			int x1=x;int y1=y;int realPosition1=realPosition;
			if(isMainAxis && !xscaleOnTop)
			{
				for(int u=0;u<additionalAxis.size();u++)
				{
					Axis a=(Axis)additionalAxis.elementAt(u);
					a.mainAxis=this;
					if(rightAxis)a.rightAxis=true;
					if(xscaleOnTop)a.xscaleOnTop=true;
					// Unstacked additional axes sit side by side, each one axis thickness further
					// out and sharing the main scale's screen range; e.g. a bottom axis at y=300
					// with height 40 puts the next ones at 340 and 380. Stacked ones only take the
					// main axis x (vertical) or y (horizontal) and keep their own size.
					if(!stackAdditionalAxis)
					{
						if(orientation==HORIZONTAL && xscaleOnTop==false){y1+=height;realPosition1+=height;a.realPosition=realPosition1;}
						if(orientation==HORIZONTAL && xscaleOnTop==true){y1-=height;realPosition1-=height;a.realPosition=realPosition1;}
						if(orientation==VERTICAL && !rightAxis){x1-=width;}
						if(orientation==VERTICAL && rightAxis){x1+=width;}
						a.x=x1;a.y=y1;a.width=width;a.height=height;
						a.scale.screenMax=scale.screenMax;
						a.scale.screenMaxMargin=scale.screenMaxMargin;
						a.scale.screenMin=scale.screenMin;
					}
					else
					{
						if(orientation==VERTICAL)a.x=x;else a.y=y;
					}

					a.chart=chart;
					a.plot=plot;
					a.isMainAxis=false;
					a.visibleSize=visibleSize;
					a.draw(g,peerAxis,false,false);
				}
			}
			mainAxis=this;
			draw(g,peerAxis,false,false);
		}
		/// <summary>
		/// Grid pass: draws the gridFillStyle bands plus the zero line and, for vertical axes, the
		/// 3D wall edges; grid lines and foreground items are left out.
		/// </summary>
		internal void drawGridBackground(Graphics g,Axis peerAxis)
		{draw(g,peerAxis,false,true);}
		public int orientation;
		public int[] bigTickIntervalList;
		public void addTargetZone(AxisTargetZone zone)
		{
			if(zone!=null)targetZones.addElement(zone);
		}
		public void removeTargetZones()
		{
			targetZones.removeAllElements();
		}
		/// <summary>
		/// Copies the zones, in the order they were added, into a new array.
		/// </summary>
		public AxisTargetZone[] getTargetZones()
		{
			AxisTargetZone[] az=new AxisTargetZone[targetZones.size()];
			for(int u=0;u<az.GetLength(0);u++)
				az[u]=(AxisTargetZone)targetZones.elementAt(u);
			return az;
		}
		internal Plotter plot;  //it is not export
		internal int realPosition;
		internal int offset;
		public Scale scale;
		internal Vector targetZones=new Vector();
		/// <summary>
		/// Sets chart on each zone before painting it; position is the bar-side coordinate computed
		/// by draw.
		/// </summary>
		internal void paintTargetZones(Graphics g,Axis peerAxis,int position)
		{
			for(int u=0;u<targetZones.size();u++)
			{
				AxisTargetZone a=(AxisTargetZone)targetZones.elementAt(u);
				a.chart=chart;
				a.paint(g,this,peerAxis,position);
			}
		}
		/// <summary>
		/// Splits a tick label into lines at each literal backslash-n pair and at every
		/// tickLabelLength characters; e.g. with length 5, "abcdefgh" gives "abcde" and "fgh". A
		/// length of 0 is stored back as 1000.
		/// </summary>
		private String [] splitText(String s)
		{
			String [] st=new String[100];
			int sti=0;
			if(tickLabelLength==0)tickLabelLength=1000;
			while(s.IndexOf("\\n")>-1 || s.Length>tickLabelLength)
			{
				if(s.IndexOf("\\n")>-1 && s.IndexOf("\\n")<tickLabelLength)
				{
					st[sti]=s.Substring(0,s.IndexOf("\\n"));s=s.Substring(s.IndexOf("\\n")+2);
				}
				else
				{
					st[sti]=s.Substring(0,tickLabelLength);s=s.Substring(tickLabelLength);
				}
				
				sti++;
				// Stops at 99 pieces so the 100-slot buffer keeps room for the remainder, which
				// becomes the last line.
				if(sti>=st.GetLength(0)-1){break;}
			}
			st[sti]=s;
			String [] st2=new String[sti+1];
			for(int ui=0;ui<=sti;ui++)st2[ui]=st[ui];
			return st2;
		}
		/// <summary>
		/// Shared by all three passes: drawForeGround selects the axis line, bar, ticks and labels,
		/// drawGridBackground the band fills, and both false the grid lines and 3D edges. The zero
		/// line is drawn whenever drawForeGround is false.
		/// </summary>
		internal void draw(Graphics g,Axis peerAxis,bool drawForeGround,bool drawGridBackground)
		{
			double a;
			a=scale.max-scale.min;
			if(scale.min<0 && scale.max<0)a=(scale.min-scale.max)*-1;
			int bigTicksL;
			int bigti=0;
			int ti=0;
			int labelCounter=0;
			int yceroAxis=0;
			int ceroPosition=0;
			int tickPosition;
			bool drawTicksLabel;
			bool gridBW=false;
			int plotDepth=plot.depth;
			System.Drawing.SolidBrush sbrush=new SolidBrush(DescColor);
			if(!isMainAxis && !mainAxis.stackAdditionalAxis)
				plotDepth=0; //since only main axis has to add plot.depth
			int gridVar=0;
			double iTick=scaleTickInterval;
			// Picks the preferred interval whose tick count a/interval is nearest
			// autoNumberOfTicks, keeping the earlier one on a tie. Example: range 100 and 5 ticks
			// give counts 1000, 200, 100, 20, 10, 4, 2 for 0.1..50, so 25 (4 ticks) wins. If the
			// first interval is already nearest, iTick stays at a/autoNumberOfTicks. The chosen
			// step is only used outside logarithmic stepping.
			if(autoNumberOfTicks>0)
			{
				iTick=Math.Abs(a/autoNumberOfTicks);
				int bestDist=0;
				double bestTickInterval=iTick;
				if(ticks_preferred_Interval!=null && ticks_preferred_Interval.GetLength(0)>0)
				{
					for(int us=0;us<ticks_preferred_Interval.GetLength(0);us++)
					{
						if(bestDist==0)bestDist=(int)Math.Abs(a/ticks_preferred_Interval[us]);
						int tickCount=(int)Math.Abs(a/ticks_preferred_Interval[us]);
						if(Math.Abs(tickCount-autoNumberOfTicks)<Math.Abs(bestDist-autoNumberOfTicks))
						{bestDist=tickCount;
							bestTickInterval=ticks_preferred_Interval[us];
							iTick=bestTickInterval;
						}
					}
				}
			}
			// 0 means the peer scale does not strictly cross zero, so a zero landing on screen
			// coordinate 0 is treated the same way.
			if(peerAxis.scale.min<0 && peerAxis.scale.max>0)
				ceroPosition=peerAxis.scale.getScreenCoord(0);
			if(orientation==HORIZONTAL) 
			{
				// yceroAxis is the y of the horizontal axis line: the peer's zero for
				// CEROAXIS_SCALE, else realPosition.
				if(ceroAxis==CEROAXIS_SCALE && ceroPosition!=0)
					yceroAxis=ceroPosition;
				else
					yceroAxis=realPosition;
				if(drawForeGround)
				{
					if(!xscaleOnTop || axisFrame)style.draw(g,x,yceroAxis,x+visibleSize,yceroAxis);
					if(!xscaleOnTop)
					{
						// Fill, then target zones, then the outline, so the outline stays on top
						// of the zones.
						if(barFilling!=null && barStyle!=BAR_STYLE_NONE)barFilling.draw(g,x,yceroAxis,x+visibleSize,yceroAxis+barWidth);
						paintTargetZones(g,peerAxis,yceroAxis);
						if(barStyle==BAR_STYLE_BAR)style.drawRect(g,x,yceroAxis,x+visibleSize,yceroAxis+barWidth);
						if(label.Length>0)
						{
							
							ChartLabel ac=new ChartLabel(label,"",false,false);
							ac.defaultFont=this.DescFont;
							ac.defaultColor=this.DescColor;
							ac.initialize(g,chart);
							// Stacked axes put the label at the bottom-left of their own box;
							// otherwise it sits left of the axis line with a 4 pixel gap.
							if(mainAxis.stackAdditionalAxis)
								ac.paint(g,x,y+height-ac.requiredHeight,0,0);
							else
							ac.paint(g,x-ac.requiredWidth-4,yceroAxis,0,0);
						}
					}
					// Top edge of the plot, one peer visibleSize above the axis line, drawn only
					// without 3D depth.
					if(axisFrame || xscaleOnTop)if(peerAxis!=null && plotDepth==0)style.draw(g,x,yceroAxis-peerAxis.visibleSize,x+visibleSize,yceroAxis-peerAxis.visibleSize);
					if(xscaleOnTop)
					{
						if(barFilling!=null && barStyle!=BAR_STYLE_NONE)barFilling.draw(g,x,yceroAxis-barWidth,x+visibleSize,yceroAxis);
						paintTargetZones(g,peerAxis,yceroAxis-barWidth);
						if(barStyle==BAR_STYLE_BAR)style.drawRect(g,x,yceroAxis-barWidth,x+visibleSize,yceroAxis);
						if(label.Length>0)
						{
														
							ChartLabel ac=new ChartLabel(label,"",false,false);
							ac.defaultFont=this.DescFont;
							ac.defaultColor=this.DescColor;
							ac.initialize(g,chart);
							if(mainAxis.stackAdditionalAxis)
								ac.paint(g,x,y,0,0);
							else
								ac.paint(g,x-ac.requiredWidth-4,yceroAxis-barWidth,0,0);
						}
					}
				}
				
				if(!drawForeGround && !drawGridBackground)
				{
					// Corners of the 3D floor parallelogram: the back edge is shifted right and up
					// by plotDepth.
					int[] pxs={x+plotDepth+offset,x+visibleSize+plotDepth+offset,x+visibleSize+offset,x+offset};
					int[] pys={yceroAxis+peerAxis.offset-plotDepth,yceroAxis+peerAxis.offset-plotDepth,yceroAxis+peerAxis.offset,yceroAxis+peerAxis.offset};
					int ini=peerAxis.scale.getScreenCoord(peerAxis.scale.min);
					int fin=peerAxis.scale.getScreenCoord(peerAxis.scale.max);
					if(!rightAxis)
					{
						// Back edge, right side and left side of the floor, plus the back top edge
						// at plot.y; only left axes with depth draw them.
						if(plotDepth!=0)style.draw(g,pxs[0],pys[0],pxs[1],pys[1]);
						if(plotDepth!=0)style.draw(g,pxs[2],pys[2],pxs[1],pys[1]);
						if(plotDepth!=0)style.draw(g,pxs[3],pys[3],pxs[0],pys[0]);
						if(plotDepth!=0)style.draw(g,pxs[0],plot.y-plotDepth+peerAxis.offset,pxs[1],plot.y-plotDepth+peerAxis.offset);
					}
				}
				// The zero line crosses the plot at the peer's zero; with depth a shifted back
				// copy and two joining diagonals complete it.
				if(ceroPosition!=0 && ceroAxis==CEROAXIS_LINE && !drawForeGround)
				{					
					ceroAxisStyle.draw(g,x,ceroPosition,x+width,ceroPosition);
					if(!rightAxis)
					{
						if(plotDepth!=0)
						ceroAxisStyle.draw(g,x+plotDepth,ceroPosition-plotDepth,x+width+plotDepth,ceroPosition-plotDepth);
						if(plotDepth!=0)
						ceroAxisStyle.draw(g,x,ceroPosition,x+plotDepth,ceroPosition-plotDepth);
						if(plotDepth!=0)
						ceroAxisStyle.draw(g,x+width,ceroPosition,x+width+plotDepth,ceroPosition-plotDepth);
					}
					
				}
				
			}
			else 
			{
				// For vertical axes yceroAxis is the x of the line: the peer's zero, the own x for
				// an additional right axis, realPosition for the main right axis, or the right
				// edge x+width for a left axis.
				if(ceroAxis==CEROAXIS_SCALE && ceroPosition!=0)
					yceroAxis=ceroPosition;
				else if(!isMainAxis && rightAxis)yceroAxis=x;
				else if(rightAxis)yceroAxis=realPosition;
				else yceroAxis=x+width;
				if(drawForeGround)
				{
					style.draw(g,yceroAxis,y,yceroAxis,y+visibleSize);
					if(axisFrame && peerAxis!=null && plotDepth==0 && !rightAxis)
						style.draw(g,yceroAxis+peerAxis.visibleSize,y,yceroAxis+peerAxis.visibleSize,y+visibleSize);
					if(!rightAxis)
					{
						// Left axes put the bar left of the line; right axes mirror this further
						// down.
						if(barFilling!=null && barStyle!=BAR_STYLE_NONE)barFilling.draw(g,yceroAxis-barWidth,y,yceroAxis,y+visibleSize);
						paintTargetZones(g,peerAxis,yceroAxis-barWidth);
						if(barStyle==BAR_STYLE_BAR)style.drawRect(g,yceroAxis-barWidth,y,yceroAxis,y+visibleSize);
						if(label.Length>0)
						{
							// The label text gets a rotation prefix that ChartLabel reads; stacked
							// axes place it at the box's left edge, others below the axis at
							// y+visibleSize+4.
							ChartLabel ac=new ChartLabel("@rotation value='90' center='LEFTTOP'@"+label,"",false,false);
							ac.defaultColor=DescColor;ac.defaultFont=DescFont;
							ac.initialize(g,chart);
							if(mainAxis.stackAdditionalAxis)
								ac.paint(g,x+ac.requiredHeight,y,0,0);
							else
								ac.paint(g,yceroAxis,y+visibleSize+4,0,0);
						}
	
					}
					if(rightAxis)
					{
						if(barFilling!=null && barStyle!=BAR_STYLE_NONE)barFilling.draw(g,yceroAxis,y,yceroAxis+barWidth,y+visibleSize);
						paintTargetZones(g,peerAxis,yceroAxis);
						if(barStyle==BAR_STYLE_BAR)style.drawRect(g,yceroAxis,y,yceroAxis+barWidth,y+visibleSize);
						if(label.Length>0)
						{
							ChartLabel ac=new ChartLabel("@rotation value='90'  center='LEFTTOP'@"+label,"",false,false);
							ac.defaultColor=DescColor;ac.defaultFont=DescFont;
							ac.initialize(g,chart);
							if(mainAxis.stackAdditionalAxis)
								ac.paint(g,yceroAxis+width-ac.requiredHeight,y,0,0);
							else
								ac.paint(g,yceroAxis,y+visibleSize+4,0,0);
						}
							
					}
				}
				if(!drawForeGround)
				{
					// Left side wall of the 3D box and, through p2xs, its back right vertical edge
					// one peer visibleSize away; unlike the horizontal case this also runs in the
					// grid pass.
					int [] pxs={yceroAxis+peerAxis.offset+plotDepth,yceroAxis+peerAxis.offset+plotDepth,yceroAxis+peerAxis.offset,yceroAxis+peerAxis.offset};
					int [] pys={y-plotDepth+offset,y+visibleSize-plotDepth+offset,y+visibleSize+offset,y+offset};
				
					int [] p2xs={yceroAxis+peerAxis.visibleSize+plotDepth+peerAxis.offset,yceroAxis+peerAxis.visibleSize+plotDepth+peerAxis.offset,pxs[1],pxs[0]};
					int[] p2ys={pys[0],pys[1],pys[1],pys[0]};
					int ini=peerAxis.scale.getScreenCoord(peerAxis.scale.min);
					int fin=peerAxis.scale.getScreenCoord(peerAxis.scale.max);
					if(!rightAxis)
					{
						if(plotDepth!=0)style.draw(g,pxs[0],pys[0],pxs[1],pys[1]);
						if(plotDepth!=0)style.draw(g,pxs[2],pys[2],pxs[1],pys[1]);
						if(plotDepth!=0)style.draw(g,pxs[3],pys[3],pxs[0],pys[0]);
						if(plotDepth!=0)style.draw(g,p2xs[0],p2ys[0],p2xs[1],p2ys[1]);
					}
				}
				if(ceroPosition!=0 && ceroAxis==CEROAXIS_LINE && !drawForeGround)
				{					
					ceroAxisStyle.draw(g,ceroPosition,y,ceroPosition,y+height);
					if(!rightAxis)
					{
						if(plotDepth!=0)
						ceroAxisStyle.draw(g,ceroPosition+plotDepth,y-plotDepth,ceroPosition+plotDepth,y+height-plotDepth);
						if(plotDepth!=0)
						ceroAxisStyle.draw(g,ceroPosition,y+height,ceroPosition+plotDepth,y+height-plotDepth);
						if(plotDepth!=0)
						ceroAxisStyle.draw(g,ceroPosition,y,ceroPosition+plotDepth,y-plotDepth);
					}
				}
			}
			double scaleCounter2=scale.min;
			int scaleCounter=0;
			
			// Presetting bigti to bigTickInterval-1 makes the first drawn tick big; e.g. with
			// interval 5 the 1st, 6th and 11th ticks are big instead of the 5th, 10th and so on.
			if(startWithBigTick)bigti=bigTickInterval-1;
			DateTime creationDate=System.DateTime.Now;
			// creationDate only matters with useDates: it starts at initialDate and moves one
			// dateStep per tick.
			if(useDates)creationDate=initialDate;
			
			/**
			 * <summary>
			 * Funcion que traza los intervalos
			 * </summary>
			 * 
			 **/
			double scaleCounter2Backup=scaleCounter2;
			while(scaleCounter2<=scale.max)
			{
				// Caps the loop at 1000 steps, so a zero or tiny step cannot loop forever; the
				// brush is disposed on this exit too.
				if(scaleCounter>1000){sbrush.Dispose();return;}
				scaleCounter++;
				// The value at scale.min gets no tick unless tickAtBase is set.
				if(scaleCounter>1 || tickAtBase)
				{ti++;bigti++;
					tickPosition=scale.getScreenCoord(scaleCounter2);
					bool bigTick=false;
					if(bigTickIntervalList==null && bigti==bigTickInterval)
						bigTick=true;
					if(bigTickIntervalList!=null)
						for(int pcount=0;pcount<bigTickIntervalList.GetLength(0);pcount++)
							if(ti==bigTickIntervalList[pcount])
								bigTick=true;
					if(bigTick)
					{
						bigti=0;
						bigTicksL=bigTickPixels;
					}
					else bigTicksL=tickPixels;
				drawTicksLabel=true;
				if(drawTicksLabel)
				{
					// Grid bands: each eligible tick (only big ones with bigTicksGrid) toggles
					// gridBW, and a band is filled from the previous boundary when gridBW was
					// true, so bands between the 1st and 2nd, 3rd and 4th boundaries and so on are
					// filled.
					if(!(scaleCounter2==scale.min) && !(drawForeGround))
					{
						if(drawGridBackground && gridFillStyle!=null)
						if(bigti==0 || !bigTicksGrid)
						{
							if(orientation==Axis.HORIZONTAL)
							{
								if(gridBW)gridFillStyle.draw(g,gridVar+1,plot.y-plotDepth,tickPosition+plotDepth,plot.y+plot.height-plotDepth);
								gridVar=tickPosition+plotDepth;
							}
							else
							{
								if(gridBW)gridFillStyle.draw(g,plot.x+plotDepth,tickPosition-plotDepth+1,plot.x+plot.width+plotDepth,gridVar);
								gridVar=tickPosition-plotDepth;
							}
							gridBW=!gridBW;
						}
					}
					// Grid lines go on the back wall shifted by plotDepth, with a diagonal back to
					// the front for 3D; the value 0 is skipped under CEROAXIS_LINE because the
					// zero line covers it.
					if(!(scaleCounter2==scale.min) && !(drawForeGround) && !drawGridBackground && gridStyle!=null)
						if(bigti==0 || !bigTicksGrid)
							if(ceroAxis!=CEROAXIS_LINE || scaleCounter2!=0)
						{
							if(orientation==Axis.HORIZONTAL)
						{
							if(plotDepth!=0)
								{
									gridStyle.draw(g,tickPosition,plot.y+plot.height,tickPosition+plotDepth,plot.y+plot.height-plotDepth);
								}
							gridStyle.draw(g,tickPosition+plotDepth,plot.y-plotDepth,tickPosition+plotDepth,plot.y+plot.height-plotDepth);
						}
						else
						{
							gridStyle.draw(g,plot.x+plotDepth,tickPosition-plotDepth,plot.x+plot.width+plotDepth,tickPosition-plotDepth);
							if(plotDepth!=0)
								gridStyle.draw(g,plot.x,tickPosition,plot.x+plotDepth,tickPosition-plotDepth);
						}
						}
				}
					if(drawForeGround)
					{
						if(drawTicksLabel)
							
						if(orientation==HORIZONTAL)
						{
							
							// Ticks use tickPosition minus offset and are clipped to the visible
							// span; top axes draw them upward from the plot's top edge.
							if(tickPosition-offset>=x && tickPosition-offset<=visibleSize+x)
							if(!xscaleOnTop)
								style.draw(g,tickPosition-offset,yceroAxis,tickPosition-offset,yceroAxis+bigTicksL);
							else
								style.draw(g,tickPosition-offset,yceroAxis-peerAxis.visibleSize,tickPosition-offset,yceroAxis-peerAxis.visibleSize-bigTicksL);
						}
						else						
						if(rightAxis)
						{
							if(tickPosition-offset>=y && tickPosition-offset<=visibleSize+y)
								style.draw(g,yceroAxis,tickPosition-offset,yceroAxis+bigTicksL,tickPosition-offset);
						}
						else
							if(tickPosition-offset>=y && tickPosition-offset<=visibleSize+y)
								style.draw(g,yceroAxis-bigTicksL,tickPosition-offset,yceroAxis,tickPosition-offset);
						// Only big ticks get labels; labelCounter numbers them from 1 and indexes
						// tickLabels.
						if(bigti==0)
						{
							labelCounter++;
							String lblTk=(""+scaleCounter2);
							if(scaleLabelFormat.Length>0)
							{
								lblTk=scaleCounter2.ToString(scaleLabelFormat);
							}
							// IntegerScale puts back the default double text, discarding
							// scaleLabelFormat; useDates then overrides both.
							if(IntegerScale)lblTk=(""+scaleCounter2);
							if(useDates)lblTk=creationDate.ToString(dateLabelFormat);
							ChartLabel clk=null;
							// With tickLabels, the entry becomes the ChartLabel template; a
							// missing or null entry gives a blank label, e.g. the 4th big tick
							// when only 3 labels exist.
							if(tickLabels!=null)
							{
								lblTk=" ";
								if(tickLabels.GetLength(0)>=labelCounter)
									if(tickLabels[labelCounter-1]!=null)
								{clk=new ChartLabel(tickLabels[labelCounter-1],lblTk,false,true);
								lblTk=tickLabels[labelCounter-1];
								}
								else lblTk=" ";
								else lblTk=" ";
							}
							if(clk==null && labelTemplate.Length>0)
								clk=new ChartLabel(labelTemplate,lblTk,false,false);
							bool drawn=false;
							String labelToDraw=lblTk;
							// Rotated labels go through Util.drawRotatedText; if it returns false
							// the template or plain text paths below still draw the label.
							if(rotateLabels!=0 && orientation==HORIZONTAL && tickPosition-offset>=x && tickPosition-offset<=visibleSize+x)
							{
								int labelToDrawSize=(int)g.MeasureString(labelToDraw,DescFont).Width;
								if(!xscaleOnTop)
									drawn=Util.drawRotatedText(g,DescFont,DescColor,labelToDraw,rotateLabels,tickPosition-offset,realPosition+bigTicksL,false);
								else
									drawn=Util.drawRotatedText(g,DescFont,DescColor,labelToDraw,rotateLabels,tickPosition-offset,realPosition-bigTickPixels-peerAxis.visibleSize-labelToDrawSize-2,false);
								if(maxTickLabelLength<labelToDrawSize)
									maxTickLabelLength=labelToDrawSize;
							}
							// Vertical rotated labels sit one line height left of the tick (or
							// right of it on right axes) and are centred on it by half their
							// width.
							if(rotateLabels!=0 && orientation==VERTICAL && tickPosition-offset>=y && tickPosition-offset<=visibleSize+y)
							{
								int auxx=0;int auxy=0;
								int labelHeight=(int)g.MeasureString("H",DescFont).Height;
								if(rightAxis)auxx=realPosition+bigTicksL+1;
								else
								{
									auxx=x+width-bigTicksL-(int)g.MeasureString("H",DescFont).Height;
									if(barStyle!=BAR_STYLE_NONE)auxx=(int)(x+width-barWidth-g.MeasureString("H",DescFont).Height);
								}
								auxy=tickPosition-(int)(g.MeasureString(labelToDraw,DescFont).Width/2);
								drawn=Util.drawRotatedText(g,DescFont,DescColor,labelToDraw,rotateLabels,auxx,auxy-offset,false);
								if(maxTickLabelLength<labelHeight)
									maxTickLabelLength=labelHeight;
							}
							if(drawn==false)
							{
							// Template labels: on vertical axes the label ends at the tick and is
							// right-aligned against the tick or bar for left axes; on horizontal
							// axes it is centred under the tick, or lifted above the plot when
							// xscaleOnTop.
							if(drawTicksLabel && clk!=null)//paint a template
							{
								clk.initialize(g,chart);
								drawn=true;
								int clkWidth=clk.requiredWidth;
								int clkHeight=clk.requiredHeight;
								int labelX=0;int labelY=0;
								if(orientation==VERTICAL)
								{
								if(rightAxis && !isMainAxis)
								{labelX=x+bigTicksL+3;if(barStyle!=BAR_STYLE_NONE)labelX=x+barWidth+3;}
								else
								if(rightAxis)
								{labelX=realPosition+bigTicksL+3;if(barStyle!=BAR_STYLE_NONE)
																 labelX=realPosition+barWidth+3;}
								else
								{labelX=x+width-bigTicksL-clkWidth;
									if(barStyle!=BAR_STYLE_NONE)labelX=x+width-barWidth-clkWidth;
								}
								labelY=tickPosition-clk.requiredHeight;
								if(labelY-offset>=y && labelY-offset<=visibleSize+y)
								clk.paint(g,labelX,labelY-offset,clk.requiredWidth,clk.requiredHeight);
								if(maxTickLabelLength<clk.getRotatedWidth())
									maxTickLabelLength=clk.getRotatedWidth();
								}
								else
								{
									labelX=tickPosition-clkWidth/2;
									labelY=realPosition+bigTicksL;
									if(xscaleOnTop && !isMainAxis)labelY=y-peerAxis.visibleSize-clk.requiredHeight-barWidth-bigTicksL;
									if(xscaleOnTop && isMainAxis)labelY=labelY-peerAxis.visibleSize-clk.requiredHeight-barWidth-bigTicksL;
									if(tickPosition-offset>=x && tickPosition-offset<=visibleSize+x)
									clk.paint(g,labelX-offset,labelY,clk.requiredWidth,clk.requiredHeight);
									if(maxTickLabelLength<clk.getRotatedHeight())
										maxTickLabelLength=clk.getRotatedHeight();
								}
							}
							}
							
							if(drawn==false)
							{
							if(drawTicksLabel)
							{
								String [] labelSplitted=splitText(lblTk);
								
								// Width of the first line plus a space, used to right-align
								// left-axis labels with a small gap.
								int clkWidth=(int)g.MeasureString(labelSplitted[0]+" ",DescFont).Width;
								int clkHeight=(int)(g.MeasureString("H",DescFont).Height);
								int labelX=0;int labelY=0;
								if(orientation==VERTICAL)
								{
								if(rightAxis && !isMainAxis)
								{labelX=x+bigTicksL+3;if(barStyle!=BAR_STYLE_NONE)labelX=x+barWidth+3;}
								else
								if(rightAxis)
								{labelX=realPosition+bigTicksL+3;if(barStyle!=BAR_STYLE_NONE)
																 labelX=realPosition+barWidth+3;}
								else
								{labelX=x+width-bigTicksL-clkWidth;
								if(barStyle!=BAR_STYLE_NONE)labelX=x+width-barWidth-clkWidth;}
								labelY=tickPosition;
								if(labelY-offset>=y && labelY-offset<=visibleSize+y)
									g.DrawString(labelSplitted[0],DescFont,sbrush,labelX,labelY-offset);
								// Further lines go one text height lower each; only left axes
								// re-align each line to its own width.
								for(int it=1;it<labelSplitted.GetLength(0);it++)
								{	clkWidth=(int)g.MeasureString(labelSplitted[it],DescFont).Width;
								  if(!rightAxis){labelX=x+width-bigTicksL-clkWidth;
								  if(barStyle!=BAR_STYLE_NONE)labelX=x+width-barWidth-clkWidth;}
								  if(labelY-offset>=y && labelY-offset<=visibleSize+y)
								  g.DrawString(labelSplitted[it],DescFont,sbrush,labelX,labelY-offset+clkHeight*it);
								}
								}
								else
								{
									labelX=tickPosition-clkWidth/2;
									labelY=realPosition+bigTicksL+clkHeight;
									if(xscaleOnTop && isMainAxis)labelY=labelY-peerAxis.visibleSize-labelSplitted.GetLength(0)*clkHeight-clkHeight-barWidth;
									if(xscaleOnTop && !isMainAxis)labelY=y-peerAxis.visibleSize-labelSplitted.GetLength(0)*clkHeight-clkHeight-barWidth;
									if(tickPosition-offset>=x && tickPosition-offset<=visibleSize+x)
									g.DrawString(labelSplitted[0],DescFont,sbrush,labelX-offset,labelY-clkHeight);
									for(int it=1;it<labelSplitted.GetLength(0);it++)
									{	clkWidth=(int)g.MeasureString(labelSplitted[it],DescFont).Width;
									labelX=tickPosition-clkWidth/2;
									if(tickPosition-offset>=x && tickPosition-offset<=visibleSize+x)
									g.DrawString(labelSplitted[it],DescFont,sbrush,labelX-offset,labelY+clkHeight*(it-1));
									}
								}//end of is not vertical
							}
							}//if drawn==false
						}//if bigti==0
					}//end of drawForeground
				}//end of scaleCounter>1
				// Logarithmic stepping on a LogScale: major steps multiply the last major value by
				// scaleBase when scaleTickInterval is 0 (0 counts as 1) or add scaleTickInterval,
				// and the ticks between majors are spaced evenly. Example: base 10,
				// bigTickInterval 10 and major 10 give minor steps of (100-10)/10 = 9.
				if(logarithmicIntervals && scale is LogScale)
					if(bigTickInterval==1 || bigti==bigTickInterval-1)
				{scaleCounter2=scaleCounter2Backup;
					if(scaleTickInterval==0)
					{
						if(scaleCounter2==0)scaleCounter2=1;
						scaleCounter2*=((LogScale)scale).scaleBase;
					}
					else scaleCounter2+=scaleTickInterval;
					scaleCounter2Backup=scaleCounter2;
					}else
					{	
						double diff=0;
						double left=scaleCounter2Backup;double tleft=left;
						if(scaleTickInterval==0)
						{
							if(left==0)left=1;
							left*=((LogScale)scale).scaleBase;
						}
						else left+=scaleTickInterval;
						diff=(left-tleft);
						diff/=bigTickInterval;
						scaleCounter2+=diff;
						
						
					}
					else
					{
						// Linear stepping by iTick; with useDates the label date moves by real
						// calendar units (AddMonths, AddYears), unlike the 30- and 365-day
						// approximations in convertFromDate.
						scaleCounter2=scaleCounter2+iTick;
					    if(useDates)
					    {
						    
						    int currentStep=1;
						    if(dateStep.Length>1)currentStep=System.Convert.ToInt16(dateStep.Substring(1));
						    if(dateStep.ToLower().IndexOf("d")==0)
							    creationDate=creationDate.AddDays(currentStep);
						    if(dateStep.ToLower().IndexOf("m")==0)
							    creationDate=creationDate.AddMonths(currentStep);
						    if(dateStep.ToLower().IndexOf("w")==0)
							    creationDate=creationDate.AddDays(7*currentStep);
						    if(dateStep.ToLower().IndexOf("y")==0)
							    creationDate=creationDate.AddYears(currentStep);
						    if(dateStep.ToLower().IndexOf("h")==0)
							    creationDate=creationDate.AddHours(currentStep);
						    if(dateStep.ToLower().IndexOf("s")==0)
							    creationDate=creationDate.AddSeconds(currentStep);
						    if(dateStep.ToLower().IndexOf("n")==0)
							    creationDate=creationDate.AddMinutes(currentStep);
						}
				
					}
				
				
			}
			sbrush.Dispose();
		}
		internal Axis mainAxis=null;
		internal bool isMainAxis=true;
		internal Vector additionalAxis=new Vector();
		/// <summary>
		/// Marks the axis as secondary and links it back to this one; drawBackground later
		/// positions and draws it.
		/// </summary>
		public void addAdditionalAxis(Axis axis)
		{
			axis.isMainAxis=false;
			axis.mainAxis=this;
			additionalAxis.addElement(axis);
		}
		internal int getAdditionalAxisCount()
		{return additionalAxis.size();}
		internal Axis getAdditionalAxis(int i)
		{return (Axis)additionalAxis.elementAt(i);}
		/// <summary>
		/// Chooses between side-by-side placement of additional axes and sharing the main axis x or
		/// y, and moves axis labels to the box edge.
		/// </summary>
		public bool stackAdditionalAxis=false;
		public bool dateStepPerUnit=false;
	}
}
