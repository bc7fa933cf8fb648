using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace SELTANIA.RChart
{
	/// <summary>
	/// This class defines a chart Axis.
	/// </summary>
	public class Axis: ChartComponent 
	{
		/// <summary>
		/// horizontal axis orientization
		/// </summary>
		public static int HORIZONTAL=0;
		/// <summary>
		/// vertical axis orientization
		/// </summary>
		public static int VERTICAL=1;
		/// <summary>
		/// Ceros axis style must be depicted as a line
		/// </summary>
		public static int CEROAXIS_LINE=0;
		/// <summary>
		/// Ceros axis style no need to have a style, axis just goes to the peer axis ceros position.
		/// </summary>
		public static int CEROAXIS_NO=1;
		/// <summary>
		/// Ceros axis style is the same as the scale.
		/// </summary>
		public static int CEROAXIS_SCALE=2;
		/// <summary>
		/// type of bar style axis: no bar
		/// </summary>
		public static int BAR_STYLE_NONE=0;
		/// <summary>
		/// type of bar style axis: just a bar
		/// </summary>
		public static int BAR_STYLE_BAR=1;
		/// <summary>
		/// type of bar style axis: sombreado bar
		/// </summary>
		public static int BAR_STYLE_RAISED_BAR=2;

		/// <summary>
		/// Overrideable label template for the axis scale labels.
		/// <list type="">
		/// <item>_VALUE_: current value</item>
		/// </list>
		/// </summary>
		public string labelTemplate="";
		/// <summary>
		/// Axis label.
		/// </summary>
		public string label="";
		/// <summary>
		/// current bar style: one of the BAR_STYLE_ constant values
		/// </summary>
		public int barStyle=BAR_STYLE_NONE;
		/// <summary>
		/// width of the bar labels
		/// </summary>
		public int barWidth=12;
		/// <summary>
		/// Style of the bar labels
		/// </summary>
		public FillStyle barFilling=null;
		/// <summary>
		/// boolean to set labels to top preferently than to bottom of the chart
		/// </summary>
		public bool xscaleOnTop=false;
		/// <summary>
		/// boolean to determine if axis has a frame
		/// </summary>
		public bool axisFrame=false;
		/// <summary>
		/// Initial date of the chart.
		/// </summary>
		public DateTime initialDate;
		/// <summary>
		/// Format at witch the date labels will be expressed
		/// </summary>
		public string dateLabelFormat="dd-MMM-yyyy";
		/// <summary>
		/// size of the interval between two dates: for example nn24 = 24 minutes; d = one day; w2 = 2 weeks, y = 1 year, etc
		/// </summary>
		public string dateStep="d";
		/// <summary>
		/// boolean to use dates in the axis labels
		/// </summary>
		public bool useDates=false;
		/// <summary>
		/// real position in pixels of the axis.
		/// </summary>
		internal int realPosition;
		/// <summary>
		/// extra visible size of the axis in pixels needed for axis frame and labels
		/// </summary>
		internal int visibleSize=0;
		/// <summary>
		/// horizontal or vertical orientation of the axis
		/// </summary>
		public int orientation;
		/// <summary>
		/// scale for this axis
		/// </summary>
		public Scale scale;
		/// <summary>
		/// graphic offset position
		/// </summary>
		internal int offset;
		/// <summary>
		/// max axis tick label length in pixels
		/// </summary>
		internal int maxTickLabelLength=0;
		/// <summary>
		/// boolean to indicate if forces to use integers only in the scale values
		/// </summary>
		public bool IntegerScale=false;
		/// <summary>
		/// needed number of ticks to be displayed
		/// </summary>
		public int autoNumberOfTicks=0;
		/// <summary>
		/// preferred intervals to display the intervals
		/// </summary>
		public double[] ticks_preferred_Interval=new double[]{0.1,0.5,1,5,10,25,50,100,250,500,1000,5000,10000,50000,100000,500000,1000000};
		/// <summary>
		/// format to represent scale values
		/// </summary>
		public string scaleLabelFormat="";
		/// <summary>
		/// boolean to calculate scale intervals with exponential grow.
		/// </summary>
		public bool logarithmicIntervals=false;
		/// <summary>
		/// list of big tick marks.
		/// </summary>
		public int[] bigTickIntervalList;
		/// <summary>
		/// boolean to indicate if there is a grid for the big tick marks
		/// </summary>
		public bool bigTicksGrid=false;
		/// <summary>
		/// fill style for the index tick marks
		/// </summary>
		public FillStyle gridFillStyle=null;
		/// <summary>
		/// scale interval
		/// </summary>
		public double scaleTickInterval=1.0d;
		/// <summary>
		/// big tick interval
		/// </summary>
		public int bigTickInterval=1;
		/// <summary>
		/// normal tick pixels
		/// </summary>
		public int tickPixels=3;
		/// <summary>
		/// big tick pixeld
		/// </summary>
		public int bigTickPixels=6;
		/// <summary>
		/// rotate label: horizontal: 0; degrees otherwise.
		/// </summary>
		public int rotateLabels=0;
		/// <summary>
		/// type of ceros axis: line or scale}
		/// </summary>
		public int ceroAxis=CEROAXIS_LINE;
		/// <summary>
		/// when using ceroAxis=CEROAXIS_LINE represents the style of the ceros axis
		/// </summary>
		public LineStyle ceroAxisStyle=new LineStyle(1,Color.DarkGray,LineStyle.LINE_NORMAL);
		/// <summary>
		/// boolean to draw an axis tick at the base of the axis.
		/// </summary>
		public bool tickAtBase=false;
		/// <summary>
		/// line style of the axis
		/// </summary>
		public LineStyle style=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		/// <summary>
		/// line style of the axis grid for the regular ticks
		/// </summary>
		public LineStyle gridStyle=null;
		/// <summary>
		/// boolean to indicate if axis is to be placed at right side of the chart
		/// </summary>
		public bool rightAxis=false;
		/// <summary>
		/// color used to print chart descriptions
		/// </summary>
		public Color DescColor=Color.Black;
		/// <summary>
		/// Font used to print Chart descriptions
		/// </summary>
		public Font DescFont=new Font(FontFamily.GenericSansSerif,9);
		/// <summary>
		/// label strings to be used at the axis ticks marks
		/// </summary>
		public string[] tickLabels=null;
		/// <summary>
		/// size of the a single axis tick label.0} meanse no limit.
		/// </summary>
		public int tickLabelLength=1000;
		/// <summary>
		/// boolean to put the axis first scale tick on a big tick mark
		/// </summary>
		public bool startWithBigTick=false;
		/// <summary>
		/// set of target zones that must resalt a zone in the axis axis
		/// </summary>
		internal Vector targetZones=new Vector();
		/// <summary>
		/// boolean to indicate if this axis is the principal axis or a secondary
		/// axis
		/// </summary>
		internal bool isMainAxis=true;
		/// <summary>
		/// if this axis is a secondary axis.
		/// </summary>
		internal Axis mainAxis=null;
		//refernece to the Plotter associated to this Axis;
		internal Plotter plot;
		/// <summary>
		/// this aray represents the vector of the secondary axis of this class
		/// </summary>
		internal Vector additionalAxis=new Vector();
		/// <summary>
		/// boolean to stack axis ruther than make them lateral.
		/// </summary>
		public bool stackAdditionalAxis=false;
		/// <summary>
		/// boolean to indicate if a new dataStep must be calculated with each big tick interval 
		/// displayed in the axis
		/// </summary>
		public bool dateStepPerUnit=false;
		/// <summary>
		/// Axis constructor
		/// </summary>
		/// <param name="o">axis orientation: VERTICAL o HORIZONTAL</param>
		/// <param name="s">scale to be used for this axis</param>
		public Axis(int o,Scale s)
		{
			// Vertical axes get a reversed scale so that larger values map to smaller screen y,
			// since screen y grows downward; a horizontal axis keeps the scale as given.
			orientation=o;
			scale=s;
			if(o==VERTICAL)
				scale.reverse=true;
		}
		/// <summary>
		/// converts a date to a relative scale value
		/// </summary>
		/// <param name="d">date to convert</param>
		/// <param name="dateStep">date step</param>
		/// <param name="initialDate">initial date of the scale</param>
		/// <returns>returns the equivalent date represented as  double value</returns>
		public static double convertFromDate(DateTime d,string dateStep,DateTime initialDate)
		{
			/*
			d:dia
			m:mes
			y:año
			w:semanas
			h:horas
			s:segundos
			n:minutos
			dateStep:d24=cada 24 dias
			         m2=cada dos meses
					 w15=cada 15 semanas
					 y2=cada dos años
					 h24=cada 24 horas
					 n20=cada 20 minutos
					 s10=cada 10 segundos
			*/
			double interval=(d.Subtract(initialDate).TotalMilliseconds);
			// Without a recognised unit letter the result stays in milliseconds, then is still
			// divided by the step count.
			double res=interval;
			int incr=1;
			// Any text after the first character is parsed as the step count, so "w15" gives 15; a
			// non-numeric suffix makes Convert.ToInt32 throw, and a count of 0 makes the final
			// division yield infinity or NaN.
			if(dateStep.Length>1)
				incr=Convert.ToInt32(dateStep.Substring(1));
			if(dateStep.ToLower().IndexOf("d")==0)
				res=interval/(1000*3600*24);
			if(dateStep.ToLower().IndexOf("m")==0)
			{
				// Months are approximated as 30 days here, so the value drifts from the calendar
				// months that the tick loop adds with AddMonths.
				res=interval/(1000*3600*24);
				res=res/30;
			}
			if(dateStep.ToLower().IndexOf("w")==0)
			{
				res=interval/(1000*3600*24);
				res=res/7;
			}
			if(dateStep.ToLower().IndexOf("y")==0)
			{
				// Years are approximated as 365 days; for example, 730 days with step "y2" gives
				// 730/365/2 = 1.0.
				res=interval/(1000*3600*24);
				res=res/365;
			}
			if(dateStep.ToLower().IndexOf("h")==0)
				res=interval/(1000*3600);
			if(dateStep.ToLower().IndexOf("s")==0)
				res=interval/1000;
			if(dateStep.ToLower().IndexOf("n")==0)
				res=interval/(1000*60);
			// Scales the unit count by the step size; 48 hours with step "h24" gives 48/24 = 2.0.
			res=res/incr;
			return res;
		}
		/// <summary>
		/// adds an secondary axis to the principal axis
		/// </summary>
		/// <param name="axis">secondary axis to add</param>
		public void addAdditionalAxis(Axis axis)
		{
			// Marks the axis as secondary and links it back to this axis, because draw() reads
			// mainAxis.stackAdditionalAxis and would fail on a null mainAxis.
			axis.isMainAxis=false;
			axis.mainAxis=this;
			additionalAxis.addElement(axis);
		}
		/// <summary>
		/// gets the total number of secondary axis
		/// </summary>
		/// <returns>number of secondary axis of this axis</returns>
		internal int getAdditionalAxisCount()
		{
			return additionalAxis.size();
		}
		/// <summary>
		/// gets an secondary axis at the indicated index
		/// </summary>
		/// <param name="i">index of the axis</param>
		/// <returns>secondary axis</returns>
		internal Axis getAdditionalAxis(int i)
		{
			return (Axis)additionalAxis.elementAt(i);
		}
		/// <summary>
		/// Paints ticks, labels and the axis line on top of the plot; secondary axes are drawn
		/// before the main axis, and they are skipped entirely when xscaleOnTop is set.
		/// </summary>
		internal void drawForeground(Graphics g,Axis peerAxis)
		{
			//draw additional axis on top
			if(this.isMainAxis && !this.xscaleOnTop)
				for(int i=0;i<additionalAxis.size();i++) 
				{
					Axis ax=(Axis)additionalAxis.elementAt(i);
					ax.draw(g,peerAxis,true,false);
				}
			//draw main axis
			this.draw(g,peerAxis,true,false);
		}
		/// <summary>
		/// Lays out each secondary axis next to this one and paints its background layer, then
		/// paints this axis's own background.
		/// </summary>
		internal void drawBackground(Graphics g,Axis peerAxis)
		{
			
			// Reset before the pass, so the widest label found while drawing reflects only the
			// current paint.
			this.maxTickLabelLength=0;
			// Local copies accumulate, so each further secondary axis is pushed one more width or
			// height away than the one before it.
			int x=this.x;
			int y=this.y;
			int m=this.realPosition;
			//prepare and draw secondary axis
			if((this.isMainAxis) && !this.xscaleOnTop)
				for(int i=0;i<additionalAxis.size();i++)
				{
					Axis ax=(Axis)additionalAxis.elementAt(i);
					// A secondary axis inherits right placement and top placement from its main
					// axis before it is laid out.
					ax.mainAxis=this;
					if(this.rightAxis)
						ax.rightAxis=true;
					if(this.xscaleOnTop)
						ax.xscaleOnTop=true;
					if(!this.stackAdditionalAxis)
					{
						//set axis in proper position
						if(this.orientation==HORIZONTAL  && !this.xscaleOnTop)
						{
							// Below the plot, each extra horizontal axis moves down by one axis
							// height; realPosition tracks the same shift, because labels are
							// positioned from realPosition.
							y=y+this.height;
							m=m+this.height;
							ax.realPosition=m;
						}
						if(this.orientation==HORIZONTAL  && this.xscaleOnTop)
						{
							y=y-this.height;
							m=m-this.height;
							ax.realPosition=m;
						}
						if(this.orientation==VERTICAL && !this.rightAxis)
						{
							x=x-this.width;
						}
						if(this.orientation==VERTICAL && this.rightAxis)
						{
							x=x+this.width;
						}
						ax.x=x;
						ax.y=y;
						ax.width=this.width;
						ax.height=this.height;
						//set same scale for secondary axis
						ax.scale.screenMax=this.scale.screenMax;
						ax.scale.screenMaxMargin=this.scale.screenMaxMargin;
						ax.scale.screenMin=this.scale.screenMin;
					}
					else
					{
						// A stacked axis shares the main axis position on the perpendicular
						// coordinate, so several scales are drawn over the same line.
						if(this.orientation==VERTICAL)
							ax.x=this.x;
						else
							ax.y=this.y;
					}
					//use same axis properties
					ax.chart=this.chart;
					ax.plot=this.plot;
					ax.isMainAxis=false;
					// Plot, chart and visible size are copied because draw() dereferences plot and
					// uses visibleSize for clipping.
					ax.visibleSize=this.visibleSize;
					//print secondary axis
					ax.draw(g,peerAxis,false,false);
				}
			// Setting mainAxis to this lets draw() read mainAxis.stackAdditionalAxis on a main
			// axis without a null reference.
			this.mainAxis=this;
			//print this axis background
			this.draw(g,peerAxis,false,false);	
		}
		/// <summary>
		/// This pass draws only the alternating grid fill bands, so it is meant to run before the
		/// grid lines and the foreground.
		/// </summary>
		internal void drawGridBackground(Graphics g,Axis peerAxis)
		{
			this.draw(g,peerAxis,false,true);
		}
		/// <summary>
		/// adds a target zone for this axis
		/// </summary>
		/// <param name="zone">target zone to be added to this axis</param>
		public void addTargetZone(AxisTargetZone zone)
		{
			// A null zone is ignored, so later painting never has to cast a null entry.
			if(zone!=null)
				this.targetZones.addElement(zone);
		}
		/// <summary>
		/// delete all the target zones in this axis
		/// </summary>
		public void removeTargetZones()
		{
			this.targetZones.removeAllElements();
		}
		/// <summary>
		/// gives all the current target zones of this axis
		/// </summary>
		/// <returns>all target zones added to this axis</returns>
		public AxisTargetZone[] getTargetZones()
		{
			AxisTargetZone[] res=new AxisTargetZone[this.targetZones.size()];
			for(int i=0;i<res.GetLength(0);i++)
				res[i]=(AxisTargetZone)this.targetZones.elementAt(i);
			return res;
		}
		internal void paintTargetZones(Graphics g,Axis peerAxis,int position)
		{
			for(int i=0;i<targetZones.size();i++)
			{
				AxisTargetZone axtz=(AxisTargetZone)targetZones.elementAt(i);
				axtz.chart=chart;
				axtz.paint(g,this,peerAxis,position);
			}
		}
		/// <summary>
		/// Splits a label at the two-character sequence backslash-n and at every tickLabelLength
		/// characters; at most 100 pieces are produced, and the remainder goes into the last slot.
		/// </summary>
		private string[] splitText(string s)
		{
			string[] txt=new string[100];
			int j=0;
			// A zero length is treated as 1000, which would otherwise loop forever on any
			// non-empty text; the field itself is overwritten with 1000.
			if(this.tickLabelLength==0)
				this.tickLabelLength=1000;
			while(s.IndexOf("\\n")>-1 || s.Length>tickLabelLength)
			{
				if(s.IndexOf("\\n")>-1 && s.IndexOf("\\n")<tickLabelLength)
				{
					txt[j]=s.Substring(0,s.IndexOf("\\n"));
					// Skips the two characters of the backslash-n marker.
					s=s.Substring(s.IndexOf("\\n")+2);
				}
				else
				{
					txt[j]=s.Substring(0,this.tickLabelLength);
					s=s.Substring(this.tickLabelLength);
				}
				j++;
				if(j>=txt.GetLength(0)-1)
					break;
			}
			txt[j]=s;
			string[] results=new string[j+1];
			for(int i=0;i<=j;i++)
				results[i]=txt[i];
			return results;
		}
		internal void draw(Graphics g,Axis peerAxis,bool drawForeGround,bool drawGridBackground)
		{
			
			double dif=this.scale.max - this.scale.min;
			int bigTickPixels;
			int contadorForeground=0;
			int div=0;
			// When both bounds are negative this gives the same value as max minus min.
			if( this.scale.min<0 && this.scale.max<0)
				dif=(this.scale.min-this.scale.max)*-1;
			int tickCoord;
			int bigTick=0;
			int base0=0;
			int iniCoordAxis=0;
			
			bool drawTick=true;
			//depth of 3d chart
			int plotDepth=this.plot.depth;
			
			//color of the axis description
			SolidBrush sbrush=new SolidBrush(this.DescColor);
			//depth of a 3d chart is established by its plotter.depth. But if this axis is secondary,
			//we must check that is alined with the main axis. If not depth is reseted to cero.
			if(!this.isMainAxis)
				if(!this.mainAxis.stackAdditionalAxis)
					plotDepth=0;
			//value used to draw grid colored lines
			int fillStyleCoord=0;
			//switch to change colors in grid colored lines
			bool flip=false;
			//auto calculating the number of ticks in the axis
			//this calculus is only done if autoNumberOfTicks is larger than cero
			double ticksInterval=this.scaleTickInterval;
			if(autoNumberOfTicks>0)
			{
				// When autoNumberOfTicks is set, the step becomes the preferred interval whose
				// tick count is closest to it; with a range of 100 and 5 ticks, the interval 25
				// gives 4 ticks and wins over 10, which gives 10 ticks.
				ticksInterval=Math.Abs(dif/autoNumberOfTicks);
				//first estimation
				int minimunDif=0;
				double bestTickInterval=ticksInterval;
				if(ticks_preferred_Interval!=null)
					if(ticks_preferred_Interval.GetLength(0)>0)
					{
						for(int k=0;k<ticks_preferred_Interval.GetLength(0);k++)
						{
							// The first candidate seeds the comparison, and a candidate only
							// replaces it when strictly closer, so ties keep the earlier interval;
							// a seed count of 0 is reseeded by the next candidate.
							if(minimunDif==0)
								minimunDif=(int)Math.Abs(dif/ticks_preferred_Interval[k]);
							int newPos=(int)Math.Abs(dif/ticks_preferred_Interval[k]);
							if(Math.Abs(newPos-autoNumberOfTicks)<Math.Abs(minimunDif-autoNumberOfTicks))
							{
								minimunDif=newPos;
								bestTickInterval=ticks_preferred_Interval[k];
								ticksInterval=bestTickInterval;
							}
						}
					}
			}
			// The zero line is drawn only when the peer scale strictly spans zero; otherwise
			// iniCoordAxis stays 0, which the code treats as "no zero line".
			if(peerAxis.scale.min<0 && peerAxis.scale.max>0)
				iniCoordAxis=peerAxis.scale.getScreenCoord(0);
			if(orientation==HORIZONTAL)
			{
				// With CEROAXIS_SCALE the axis itself sits on the peer axis's zero position
				// instead of its normal position.
				if((this.ceroAxis==CEROAXIS_SCALE) && iniCoordAxis!=0)
					base0=iniCoordAxis;
				else
					base0=realPosition;
				//draws the horizontal axis
				if(drawForeGround)
				{
					if(!this.xscaleOnTop || this.axisFrame)
					{
						style.draw(g,x,base0,x+this.visibleSize,base0);
						if(!this.xscaleOnTop)
						{
							if(this.barFilling!=null && this.barStyle!=BAR_STYLE_NONE)
								this.barFilling.draw(g,x,base0,x+visibleSize,base0+barWidth);
							paintTargetZones(g,peerAxis,base0);
							if(barStyle==BAR_STYLE_BAR)
								this.style.drawRect(g,x,base0,x+visibleSize,base0+barWidth);
							if(this.label.Length>0)
							{
								ChartLabel cl=new ChartLabel(label,"",false,false);
								cl.defaultFont=this.DescFont;
								cl.defaultColor=this.DescColor;
								cl.initialize(g,this.chart);
								// Stacked axes put the title inside the axis box; side-by-side
								// axes put it just left of the axis line, 4 pixels away.
								if(this.mainAxis.stackAdditionalAxis)
									cl.paint(g,x,y+this.height-cl.requiredHeight,0,0);
								else
									cl.paint(g,x-cl.requiredWidth-4,base0,0,0);
							}

						}
					}
					//if this is not a plotter inside a 3D chart
					if((this.axisFrame || this.xscaleOnTop)  && peerAxis!=null && plotDepth==0)
						style.draw(g,x,base0-peerAxis.visibleSize,x+visibleSize,base0-peerAxis.visibleSize);
					if(this.xscaleOnTop)
					{
						if(this.barFilling!=null && this.barStyle!=BAR_STYLE_NONE)
							this.barFilling.draw(g,x,base0-this.barWidth,x+visibleSize,base0);
						paintTargetZones(g,peerAxis,base0-barWidth);
						if(barStyle==BAR_STYLE_BAR)
							this.style.drawRect(g,x,base0-barWidth,x+visibleSize,base0);
						if(this.label.Length>0)
						{
							ChartLabel cl=new ChartLabel(label,"",false,false);
							cl.defaultFont=this.DescFont;
							cl.defaultColor=this.DescColor;
							cl.initialize(g,this.chart);
							if(this.mainAxis.stackAdditionalAxis)
								cl.paint(g,x,y,0,0);
							else
								cl.paint(g,x-cl.requiredWidth-4,base0-barWidth,0,0);
						}
					}
			
				//draw perspective representation for 3D plotters
				}
				// This branch runs only on the background pass and draws the 3D depth edges; with
				// zero depth nothing is drawn.
				if(!drawForeGround && !drawGridBackground)
				{
					
					int[] px=new int[4];
					int[] py=new int[4];
					int initial=peerAxis.scale.getScreenCoord(peerAxis.scale.min);
					int fin=peerAxis.scale.getScreenCoord(peerAxis.scale.max);
					px[0]=x+plotDepth+offset;
					py[0]=base0+peerAxis.offset-plotDepth;
					px[1]=x+visibleSize+plotDepth+offset;
					py[1]=base0+peerAxis.offset-plotDepth;
					px[2]=x+visibleSize+offset;
					py[2]=base0+peerAxis.offset;
					px[3]=x+offset;
					py[3]=base0+peerAxis.offset;
					if(!rightAxis)
					{
						if(plotDepth!=0)
							this.style.draw(g,px[0],py[0],px[1],py[1]);
						if(plotDepth!=0)
							this.style.draw(g,px[2],py[2],px[1],py[1]);
						if(plotDepth!=0)
							this.style.draw(g,px[3],py[3],px[0],py[0]);
						if(plotDepth!=0)
							this.style.draw(g,px[0],this.plot.y-plotDepth+peerAxis.offset,px[1],this.plot.y-plotDepth+peerAxis.offset);
					}
				}
			  //draw perspective to ceros axis
				if(iniCoordAxis!=0 && ceroAxis==CEROAXIS_LINE && !drawForeGround)
				{
					ceroAxisStyle.draw(g,x,iniCoordAxis,x+width,iniCoordAxis);
					if(!rightAxis)
					{
						if(plotDepth!=0)
							this.ceroAxisStyle.draw(g,x+plotDepth,iniCoordAxis-plotDepth,x+width+plotDepth,iniCoordAxis-plotDepth);
						if(plotDepth!=0)
							this.ceroAxisStyle.draw(g,x,iniCoordAxis,x+plotDepth,iniCoordAxis-plotDepth);
						if(plotDepth!=0)
							this.ceroAxisStyle.draw(g,x+width,iniCoordAxis,x+width+plotDepth,iniCoordAxis-plotDepth);
					}
				}
			}
			else
			{
				if((this.ceroAxis==CEROAXIS_SCALE) && iniCoordAxis!=0)
					base0=iniCoordAxis;
				else
				{
				// A secondary right axis sits at its own x; the main right axis uses realPosition;
				// left axes sit at their right edge, x+width.
				if(!this.isMainAxis && this.rightAxis)
					base0=x;
				else	if(this.rightAxis)
						base0=realPosition;
					else
						base0=x+width;
				}
				//draws vertical axis
				if(drawForeGround)
				{
					style.draw(g,base0,y,base0,y+visibleSize);
					if(this.axisFrame && peerAxis!=null && plotDepth==0 && !rightAxis)
						style.draw(g,base0+peerAxis.visibleSize,y,base0+peerAxis.visibleSize,y+visibleSize);
					if(!this.rightAxis)
					{
						if(this.barFilling!=null && this.barStyle!=BAR_STYLE_NONE)
							this.barFilling.draw(g,base0-barWidth,y,base0,y+visibleSize);
						paintTargetZones(g,peerAxis,base0-barWidth);
						if(barStyle==BAR_STYLE_BAR)
							this.style.drawRect(g,base0-barWidth,y,base0,y+visibleSize);
						if(this.label.Length>0)
						{
							// The rotation prefix is markup in the label text, interpreted by
							// ChartLabel, and turns the vertical title by 90 degrees.
							ChartLabel cl=new ChartLabel("@rotation value='90' center='LEFTTOP'@" + label,"",false,false);
							cl.defaultColor=this.DescColor;
							cl.defaultFont=this.DescFont;
							cl.initialize(g,this.chart);
							if(this.mainAxis.stackAdditionalAxis)
								cl.paint(g,x+cl.requiredHeight,y,0,0);
							else
								cl.paint(g,base0,y+visibleSize+4,0,0);
						}

					}
					if(this.rightAxis)
					{
						if(this.barFilling!=null && this.barStyle!=BAR_STYLE_NONE)
							this.barFilling.draw(g,base0,y,base0+barWidth,y+visibleSize);
						paintTargetZones(g,peerAxis,base0);
						if(barStyle==BAR_STYLE_BAR)
							this.style.drawRect(g,base0,y,base0+barWidth,y+visibleSize);
						if(this.label.Length>0)
						{
							ChartLabel cl=new ChartLabel("@rotation value='90'  center='LEFTTOP'@" + label,"",false,false);
							cl.defaultColor=this.DescColor;
							cl.defaultFont=this.DescFont;
							cl.initialize(g,this.chart);
							if(this.mainAxis.stackAdditionalAxis)
								cl.paint(g,base0+width-cl.requiredHeight,y,0,0);
							else
								cl.paint(g,base0,y+visibleSize+4,0,0);
						}
					}
				}
				if(!drawForeGround)
				{
					//draw perspective representation for 3D plotters
					int[] px=new int[4];
					int[] py=new int[4];
					int[] px2=new int[4];
					int[] py2=new int[4];
					int initial=peerAxis.scale.getScreenCoord(peerAxis.scale.min);
					int fin=peerAxis.scale.getScreenCoord(peerAxis.scale.max);
					px[0]=base0+peerAxis.offset+plotDepth;
					py[0]=y-plotDepth+offset;
					px[1]=base0+peerAxis.offset+plotDepth;
					py[1]=y+visibleSize-plotDepth+offset;
					px[2]=base0+peerAxis.offset;
					py[2]=y+visibleSize+offset;
					px[3]=base0+peerAxis.offset;
					py[3]=y+offset;
					px2[0]=base0+peerAxis.visibleSize+plotDepth+peerAxis.offset;
					py2[0]=py[0];
					px2[1]=base0+peerAxis.visibleSize+plotDepth+peerAxis.offset;
					py2[1]=py[1];
					px2[2]=px[1];
					py2[2]=py[1];
					px2[3]=px[0];
					py2[3]=py[0];
					if(!rightAxis)
					{
					if(plotDepth!=0)
						this.style.draw(g,px[0],py[0],px[1],py[1]);
					if(plotDepth!=0)
						this.style.draw(g,px[2],py[2],px[1],py[1]);
					if(plotDepth!=0)
						this.style.draw(g,px[3],py[3],px[0],py[0]);
					if(plotDepth!=0)
						this.style.draw(g,px2[0],py2[0],px2[1],py2[1]);
					}
				}
				//draw perspective to ceros axis
				if(iniCoordAxis!=0 && ceroAxis==CEROAXIS_LINE && !drawForeGround)
				{
					ceroAxisStyle.draw(g,iniCoordAxis,y,iniCoordAxis,y+height);
					if(!rightAxis)
					{
						if(plotDepth!=0)
							this.ceroAxisStyle.draw(g,iniCoordAxis+plotDepth,y-plotDepth,iniCoordAxis+plotDepth,y+height-plotDepth);
						if(plotDepth!=0)
							this.ceroAxisStyle.draw(g,iniCoordAxis,y+height,iniCoordAxis+plotDepth,y+height-plotDepth);
						if(plotDepth!=0)
							this.ceroAxisStyle.draw(g,iniCoordAxis,y,iniCoordAxis+plotDepth,y-plotDepth);
					}
				}
			}
			//add all the ticks labels
			double scaleVal=this.scale.min;
			int iter=0;
			if(this.startWithBigTick)
				bigTick=this.bigTickInterval-1;
			// DateTime.Now is only a placeholder; with useDates off the date is never printed.
			DateTime valorFecha=DateTime.Now;
			if(this.useDates)
				valorFecha=this.initialDate;
			double scaleValora=scaleVal;
			double auxiliarValue=scaleVal;
			// auxiliarValue is set but not read again in this method.
			if(auxiliarValue==0)
				auxiliarValue=1;
			//scaleValora initial scale Value
			double prevValue=scaleVal;
			//for each scale interval
			while(prevValue<=this.scale.max)
			{
				//sometimes axis break, prevent them
				if(iter>1000)
				{
					sbrush.Dispose();
					return;
				}
				iter++;
				// The first tick, at scale.min, is skipped unless tickAtBase is set.
				if(iter>1 || tickAtBase)
				{
					//add the tick											
					div++;
					bigTick++;
					tickCoord=scale.getScreenCoord(prevValue);
					//check if it is a big tick
					bool bt=false;
					if(this.bigTickIntervalList==null)
					{
						// Without an explicit list, every bigTickInterval-th tick is big; with a
						// list, tick numbers counted from 1 are matched against it, and bigTick is
						// still reset on a match.
						if(bigTick==this.bigTickInterval)
							bt=true;
					}
					else
					{
						for(int i=0;i<this.bigTickIntervalList.GetLength(0);i++)
							if(div==this.bigTickIntervalList[i])
								bt=true;
					}
					//calculo el offset del tick
					if(bt)
					{
						bigTick=0;
						bigTickPixels=this.bigTickPixels;
					}
					else
					{
						bigTickPixels=this.tickPixels;
					}
					drawTick=true;
					if(drawTick)
					{
						//draws the grid colored lines
						if(prevValue!=this.scale.min && !drawForeGround && drawGridBackground)
							if(this.gridFillStyle!=null && (bigTick==0 || !this.bigTicksGrid))
							   {
								   if(this.orientation==HORIZONTAL)
								   {
									// Bands alternate: only every second interval is filled, from
									// the previous tick to this one, shifted by the 3D depth.
									if(flip)
										gridFillStyle.draw(g,fillStyleCoord+1,this.plot.y-plotDepth,tickCoord+plotDepth,this.plot.y+this.plot.height-plotDepth);
									fillStyleCoord=tickCoord+plotDepth;
								   }
								   else
								   {
									if(flip)
										gridFillStyle.draw(g,this.plot.x+plotDepth,tickCoord-plotDepth+1,this.plot.x+this.plot.width+plotDepth,fillStyleCoord);
									fillStyleCoord=tickCoord-plotDepth;
								   }
								   flip=!flip;
							}
						//draws the black grid line colored lines
						if(prevValue!=this.scale.min && !drawForeGround && !drawGridBackground)
							if(this.gridStyle!=null && (bigTick==0 || !this.bigTicksGrid))
							{
								// The grid line at zero is skipped when a zero line is already
								// drawn there.
								if((ceroAxis!=CEROAXIS_LINE || prevValue !=0))
									if(this.orientation==HORIZONTAL)
									{
										if(plotDepth!=0)
											this.gridStyle.draw(g,tickCoord,this.plot.y+this.plot.height,tickCoord+plotDepth,this.plot.y+this.plot.height-plotDepth);
										this.gridStyle.draw(g,tickCoord+plotDepth,this.plot.y-plotDepth,tickCoord+plotDepth,this.plot.y+this.plot.height-plotDepth);

									}
									else
									{
										this.gridStyle.draw(g,this.plot.x+plotDepth,tickCoord-plotDepth,this.plot.x+this.plot.width+plotDepth,tickCoord-plotDepth);
										if(plotDepth!=0)
											this.gridStyle.draw(g,this.plot.x,tickCoord,this.plot.x+plotDepth,tickCoord-plotDepth);
									}
							}
					}

					if(drawForeGround)
					{
						if(drawTick)
						{
							if(this.orientation==HORIZONTAL)
							{
								//draw the tick
								if(tickCoord-this.offset>=x && tickCoord-this.offset<=visibleSize+x)
									if(!this.xscaleOnTop)
										style.draw(g,tickCoord-this.offset,base0,tickCoord-this.offset,base0+bigTickPixels);
									else
										style.draw(g,tickCoord-this.offset,base0-peerAxis.visibleSize,tickCoord-this.offset,base0-peerAxis.visibleSize-bigTickPixels);

							}
							else
							{
								//draw the tick
								if(this.rightAxis)
								{
									if(tickCoord-this.offset>=y && tickCoord-this.offset<=visibleSize+y)
										style.draw(g,base0,tickCoord-this.offset,base0+bigTickPixels,tickCoord-this.offset);
								}
								else
								{
									if(tickCoord-this.offset>=y && tickCoord-this.offset<=visibleSize+y)
										style.draw(g,base0-bigTickPixels,tickCoord-this.offset,base0,tickCoord-this.offset);

								}

							}
						}
						// Labels are printed only on big ticks, because bigTick has just been
						// reset to 0.
						if(bigTick==0)
						{				
							++contadorForeground;
							//prepare the tick label
							string tickV=""+prevValue;
							//if a format for the scale label is needed
							if(this.scaleLabelFormat.Length>0)
							{
								tickV=prevValue.ToString(this.scaleLabelFormat);
							}
							if(this.IntegerScale)
							{
								// IntegerScale discards scaleLabelFormat and prints the raw value.
								tickV=""+prevValue;
							}
							//if dates are used
							if(this.useDates)
							{
								tickV=valorFecha.ToString(this.dateLabelFormat);
							}
							ChartLabel ti=null;
							//if tickLabels are used instead
							if(tickLabels!=null)
							{
								tickV=" ";
								// tickLabels is indexed by the big-tick count from 1; missing or
								// null entries print a blank.
								if(tickLabels.GetLength(0)>=contadorForeground)
									if(tickLabels[contadorForeground-1]!=null)
									{
										ti=new ChartLabel(tickLabels[contadorForeground-1],tickV,false,true);
										tickV=tickLabels[contadorForeground-1];
									}
									else
										tickV=" ";
								else
									tickV=" ";
							}
							//if labelTemplate is used
							if(ti==null && labelTemplate.Length>0)
							{
								ti=new ChartLabel(labelTemplate,tickV,false,false);
							}
							//set style of the label
							if(ti!=null)
							{
								ti.defaultFont=this.DescFont;
								ti.defaultColor=this.DescColor;
							}
							bool labelDrawn=false;
							//if rotating is set
							//painting a horizontal axis
							if(this.rotateLabels!=0 && orientation==HORIZONTAL)
								if(tickCoord-this.offset>=x && tickCoord-this.offset<=visibleSize+x)
								{
									int tickLen=(int)g.MeasureString(tickV,DescFont).Width;
									if(!this.xscaleOnTop)
										labelDrawn=Util.drawRotatedText(g,DescFont,DescColor,tickV,this.rotateLabels,
											tickCoord-this.offset,this.realPosition+bigTickPixels,
											false);
									else
									{	
										labelDrawn=Util.drawRotatedText(g,DescFont,DescColor,tickV,this.rotateLabels,
											tickCoord-this.offset,
											this.realPosition-this.bigTickPixels-peerAxis.visibleSize-tickLen-2,
											false);
									}
									if(this.maxTickLabelLength<tickLen)
										this.maxTickLabelLength=tickLen;
								}
							//painting a vertical axis
							if(this.rotateLabels!=0 && orientation==VERTICAL)
								if(tickCoord-this.offset>=y && tickCoord-this.offset<=visibleSize+y)
								{
									int xPos=0;
									int yPos=0;
									int tickLen=(int)g.MeasureString("H",DescFont).Height;
									//calculate ticklabel position
									if(this.rightAxis)
										xPos=this.realPosition+bigTickPixels+1;
										else
										{
										xPos=this.x+this.width-bigTickPixels-(int)g.MeasureString("H",DescFont).Height;
									if(!(this.barStyle==BAR_STYLE_NONE))
										xPos=(int)(this.x+this.width-this.barWidth-g.MeasureString("H",DescFont).Height);
									}
										// The rotated label is centred on the tick by half of its
										// unrotated text width.
										yPos=tickCoord-(int)(g.MeasureString(tickV,DescFont).Width/2);
									labelDrawn=Util.drawRotatedText(g,DescFont,DescColor,tickV,this.rotateLabels,
										xPos,
										yPos-offset,
										false);
									if(this.maxTickLabelLength<tickLen)
										this.maxTickLabelLength=tickLen;
								}
							//all other labels that are not rotated
							if(!labelDrawn && drawTick!=false && ti!=null)
							{
								ti.initialize(g,this.chart);
								labelDrawn=true;
								int twidth=ti.requiredWidth;
								int theight=ti.requiredHeight;
								//painting to a vertical axis
								int xPos=0;
								int yPos=0;
								if(orientation==VERTICAL)
								{
									if(this.rightAxis && !this.isMainAxis)
									{
										xPos=x+bigTickPixels+3;
										if(!(this.barStyle==BAR_STYLE_NONE))
											xPos=this.x+this.barWidth+3;
									}
									else
										if(this.rightAxis)
									{
										xPos=this.realPosition+bigTickPixels+3;
										if(!(this.barStyle==BAR_STYLE_NONE))
											xPos=this.realPosition+this.barWidth+3;
									}
									else
									{
										xPos=this.x+this.width-bigTickPixels-twidth;
										if(!(this.barStyle==BAR_STYLE_NONE))
											xPos=this.x+this.width-this.barWidth-twidth;
									}
									yPos=tickCoord-ti.requiredHeight;
									//if is inside bounds
									if(yPos-this.offset>=y && yPos-this.offset<=visibleSize+y)
										ti.paint(g,xPos,yPos-this.offset,ti.requiredWidth,ti.requiredHeight);
									if(this.maxTickLabelLength<ti.getRotatedWidth())
										this.maxTickLabelLength=ti.getRotatedWidth();
								}
								//painting to a horizontal axis
								else
								{
									xPos=tickCoord-twidth/2;
									yPos=this.realPosition+bigTickPixels;
									if(this.xscaleOnTop && !this.isMainAxis)
										yPos=y-peerAxis.visibleSize-ti.requiredHeight-barWidth-bigTickPixels;
									if(this.xscaleOnTop && this.isMainAxis)
										yPos=yPos-peerAxis.visibleSize-ti.requiredHeight-barWidth-bigTickPixels;
									if(tickCoord-this.offset>=x && tickCoord-this.offset<=visibleSize+x)
										ti.paint(g,xPos-this.offset,yPos,ti.requiredWidth,ti.requiredHeight);
									if(this.maxTickLabelLength<ti.getRotatedHeight())
										this.maxTickLabelLength=ti.getRotatedHeight();
								}
							}
							if(!labelDrawn && drawTick)
							{
								//let's see if this label has to be splitted
								string[] labelArray=this.splitText(tickV);
								int twidth=(int)g.MeasureString(labelArray[0]+" ",DescFont).Width;
								int theight=(int)g.MeasureString("H",DescFont).Height;
								//painting to a vertical axis
								int xPos=0;
								int yPos=0;
								if(orientation==VERTICAL)
								{
									if(this.rightAxis && !this.isMainAxis)
									{
										xPos=x+bigTickPixels+3;
										if(!(this.barStyle==BAR_STYLE_NONE))
											xPos=this.x+this.barWidth+3;
									}
									else
										if(this.rightAxis)
									{
										xPos=this.realPosition+bigTickPixels+3;
										if(!(this.barStyle==BAR_STYLE_NONE))
											xPos=this.realPosition+this.barWidth+3;
									}
									else
									{
										xPos=this.x+this.width-bigTickPixels-twidth;
										if(!(this.barStyle==BAR_STYLE_NONE))
											xPos=this.x+this.width-this.barWidth-twidth;
									}
									yPos=tickCoord;
									//if is inside bounds
									if(yPos-this.offset>=y && yPos-this.offset<=visibleSize+y)
										g.DrawString(labelArray[0],DescFont,sbrush,xPos,yPos-this.offset);
									for(int i=1;i<labelArray.GetLength(0);i++)
									{
										int tw=(int)g.MeasureString(labelArray[i],DescFont).Width;
										if(!this.rightAxis)
										{
											xPos=this.x+this.width-bigTickPixels-tw;
											if(!(this.barStyle==BAR_STYLE_NONE))
												xPos=this.x+this.width-this.barWidth-tw;
										}
										if(yPos-this.offset>=y && yPos-this.offset<=visibleSize+y)
											g.DrawString(labelArray[i],DescFont,sbrush,xPos,(yPos-this.offset)+theight*i);
									}


								}
								//painting to a horizontal axis
								else
								{
									xPos=tickCoord-twidth/2;
									// theight is added here and subtracted back when the first
									// line is drawn, so the first line starts at
									// realPosition+bigTickPixels and later lines stack below it.
									yPos=this.realPosition+bigTickPixels+theight;
									if(this.xscaleOnTop && this.isMainAxis)
										yPos=yPos-peerAxis.visibleSize-(labelArray.GetLength(0)-1)*theight-theight-barWidth-bigTickPixels;
									if(this.xscaleOnTop && !this.isMainAxis)
										yPos=y-peerAxis.visibleSize-(labelArray.GetLength(0)-1)*theight-theight-barWidth-bigTickPixels;
									if(tickCoord-this.offset>=x && tickCoord-this.offset<=visibleSize+x)
										g.DrawString(labelArray[0],DescFont,sbrush,xPos-this.offset,yPos-theight);
									for(int i=1;i<labelArray.GetLength(0);i++)
									{
										int tw=(int)g.MeasureString(labelArray[i],DescFont).Width;
										xPos=tickCoord-tw/2;
										if(tickCoord-this.offset>=x && tickCoord-this.offset<=visibleSize+x)
											g.DrawString(labelArray[i],DescFont,sbrush,xPos-this.offset,yPos+theight*(i-1));
									}
								}
							}
						}
					}
				}
				//calculate the next tick value		
				if(logarithmicIntervals && this.scale is LogScale)
				{
					// On a log scale with logarithmicIntervals, big ticks step by multiplying by
					// the base when scaleTickInterval is 0, or by adding it otherwise; for
					// example, base 10 steps 1, 10, 100.
					if(bigTickInterval==1 || bigTick==bigTickInterval-1)
					{
						prevValue=scaleValora;
						if(this.scaleTickInterval==0)
						{
							if(prevValue==0)
								prevValue=1;
							// A zero value would stay zero when multiplied, so it is first moved
							// to 1.
							prevValue*=((LogScale)scale).scaleBase;
						}
						else
							prevValue+=this.scaleTickInterval;
						scaleValora=prevValue;
					}
					else
					{
						double diferencia=0;
						double scaleValora2=scaleValora;
						if(this.scaleTickInterval==0)
						{
							if(scaleValora2==0)
								scaleValora2=1;
							scaleValora2*=((LogScale)scale).scaleBase;
						}
						else
							scaleValora2+=this.scaleTickInterval;		
						diferencia=(scaleValora2-scaleValora);
						// Minor ticks split the gap to the next big value evenly; for example,
						// from 10 to 100 with bigTickInterval 3 each step adds 30.
						diferencia=diferencia/bigTickInterval;
						prevValue+=diferencia;
					}
				}
				else
				{
					prevValue+=ticksInterval;

					// The date label advances by one dateStep per tick, independent of the numeric
					// interval, so dates and values stay aligned only if the interval matches the
					// step.
					if(this.useDates)
					{
						int inc=1;
						if(dateStep.Length>1)
							inc=Convert.ToInt16(dateStep.Substring(1));
						if(dateStep.ToLower().IndexOf("d")==0)
							valorFecha=valorFecha.AddDays(inc);
						if(dateStep.ToLower().IndexOf("m")==0)
							valorFecha=valorFecha.AddMonths(inc);
						if(dateStep.ToLower().IndexOf("w")==0)
							valorFecha=valorFecha.AddDays(inc*7);
						if(dateStep.ToLower().IndexOf("y")==0)
							valorFecha=valorFecha.AddYears(inc);
						if(dateStep.ToLower().IndexOf("h")==0)
							valorFecha=valorFecha.AddHours(inc);
						if(dateStep.ToLower().IndexOf("s")==0)
							valorFecha=valorFecha.AddSeconds(inc);
						if(dateStep.ToLower().IndexOf("n")==0)
							valorFecha=valorFecha.AddMinutes(inc);
					}
				}
			}//while		
			sbrush.Dispose();
		}		
	}
}
