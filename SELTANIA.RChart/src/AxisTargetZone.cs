/*
 * Draws a band between two positions along one axis across that axis's bar, with optional boundary
 * lines, a fill and a label. createFromString builds an instance from a ';'-separated text, and
 * paint maps both ends through the axis scale to screen coordinates. It then lays out the fill,
 * lines and label one way for a horizontal axis and another for a vertical one. Each end is either
 * a percentage of the scale's span or a value in user units, and -1 (DISABLED) marks an end as
 * unset.
 */
using System;
using System.Drawing;

namespace SELTANIA.RChart
{
	public class AxisTargetZone 
	{       
		public FillStyle fillStyle; //fillstyle ...           
		public int unitStart = IConstants.UNIT_USER; //in percentage or user value  
		public int unitEnd = IConstants.UNIT_USER; //"
        /// <summary>
        /// Because DISABLED is -1, a start or end of exactly -1 in either unit counts as unset.
        /// </summary>
        public double positionStart = DISABLED;  //position of the TargetZone.Value corrosponds to the property unitStart       
		public LineStyle style = null;   //line style, null=default      
		public double positionEnd = DISABLED;  //position of the TargetZone.Value corrosponds to the property unitEnd   
		public String label = ""; //what to show at the end of the targetZone. disable with ""

		/// <summary>
		/// Used only to initialize each label before it is painted.
		/// </summary>
		internal Chart chart = null;
		//--------------------------------------------------------------------------------
		// the constructor
		//--------------------------------------------------------------------------------	
		public AxisTargetZone(double start, double end, int uStart, int uEnd) 	
		{
			unitStart = uStart;
			unitEnd = uEnd;
			positionStart = start;
			positionEnd = end;
		}
		//--------------------------------------------------------------------------------
		//paint
		//--------------------------------------------------------------------------------
		internal void paint(Graphics g, Axis axis, Axis peerAxis, int axisPosition) 
		{		
			// Tag prefix that sets the label's color and font; it is joined in front of the label
			// text.
			String labelAtts = "@COLOR value='BLACK'@@FONT value='Arial|NORMAL|10'@";

			bool verticalAxis = axis.orientation == Axis.VERTICAL;

			int p1 = DISABLED; 
			double value;
			if (positionStart!=DISABLED) 	
			{ 
				if (unitStart==IConstants.UNIT_PERCENTAGE) 
				{
					// Percent of the span, offset by scale.min. Example: min 20, max 120, 50% gives 70.
					value = axis.scale.min + (axis.scale.max-axis.scale.min)*positionStart/100;
					p1 = axis.scale.getScreenCoord(value);
				} 
				else 
				{
					// User values are clamped into [scale.min, scale.max], and the clamp is
					// written back into positionStart, so it stays after this call. Example: min
					// 0, max 50 and a start of 80 is stored as 50.
					if (positionStart < axis.scale.min) positionStart = axis.scale.min;
					if (positionStart > axis.scale.max) positionStart = axis.scale.max;
					p1 = axis.scale.getScreenCoord(positionStart);
				}
			}
			
			int p2 = DISABLED;
			if (positionEnd!=DISABLED) 
			{
				if (unitEnd==IConstants.UNIT_PERCENTAGE) 
				{
					value = axis.scale.min + (axis.scale.max-axis.scale.min)*positionEnd/100;
					p2 = axis.scale.getScreenCoord(value);

					// An end of 100% or more is pinned to the axis edge instead of the scaled
					// value: axis.x + visibleSize on a horizontal axis, axis.y on a vertical one.
					if (positionEnd>=100 && axis.orientation == Axis.HORIZONTAL)
						p2 = axis.x + axis.visibleSize;
					
					if (positionEnd>=100 && axis.orientation == Axis.VERTICAL)
						p2 = axis.y;
				} 
				else 
				{
					if (positionEnd < axis.scale.min) positionEnd = axis.scale.min;
					if (positionEnd > axis.scale.max) positionEnd = axis.scale.max;
					p2 = axis.scale.getScreenCoord(positionEnd);
				}
			}

			if (!verticalAxis) 
			{
				// Across the axis the band covers the bar, from axisPosition to axisPosition +
				// barWidth; along the axis it runs from p1 to p2.
				int poti0 = axisPosition;
				int poti1 = axisPosition + axis.barWidth;
				// A negative screen coordinate skips the fill or the line; a disabled end stays at
				// DISABLED (-1), so it draws no line and no fill.
				if (fillStyle!=null && p1>=0 && p2>=0) 
				{        
					int top,bottom,left,right; 
					top = poti0; bottom = poti1; right = p2; left = p1;
					// The swaps order the corners whatever order the ends come in; for example p1
					// 200 and p2 120 give left 120 and right 200.
					if (bottom<top) {bottom = poti0; top = poti1;}
					if (right<left) {left = p2; right = p1;}
					fillStyle.draw(g,left, top, right, bottom);					 
				}

				if (style!=null && p1>=0) style.draw(g, p1, poti0, p1, poti1);  
				if (style!=null && p2>=0) style.draw(g, p2, poti0, p2, poti1);  

				//label
				if (label.Length > 0) 
				{			
					ChartLabel ti = new ChartLabel(labelAtts + label,"",false,false);
					ti.initialize(g,chart);
					// The label starts at the start end p1, below the bar, or above it by the
					// label's height when the scale is drawn on top.
					if (!axis.xscaleOnTop)
						ti.paint(g, p1 , poti1, -1 , -1);
					else ti.paint(g, p1,poti0 - ti.requiredHeight, -1 , -1);
				}
			} 
			else //vertical
			{       
				int poti0 = axisPosition;
				int poti1 = axisPosition + axis.barWidth;

				if (fillStyle!=null && p1>=0 && p2>=0) 
				{       
					int top,bottom,left,right; 
					// On a vertical axis the ends give top and bottom, and the bar gives left and
					// right.
					top = p1; bottom = p2; right = poti1; left = poti0;
					if (right<left) {right = poti0; left = poti1;}
					if (bottom<top) {top = p2; bottom = p1;}

					fillStyle.draw(g,left, top, right, bottom);					 
				}

				if (style!=null && p1>=0) style.draw(g,poti0 ,p1 ,poti1 , p1);  
				if (style!=null && p2>=0) style.draw(g,poti0 ,p2 ,poti1 , p2);  

				//label
				if (label.Length > 0)				
				{			
					// Rotation 0 anchored at the left-top corner; the label sits at the end
					// position p2, left of the bar on a left axis (moved by its rotated width) or
					// right of the bar on a right axis.
					ChartLabel ti = new ChartLabel("@rotation value='0' center='LEFTTOP'@" + labelAtts + label,"",false,false);
					ti.initialize(g,chart);
					if (!axis.rightAxis)
						ti.paint(g, poti0 - ti.getRotatedWidth(), p2 , -1 , -1);
					else ti.paint(g, poti1,p2, -1 , -1);
				}
			}
		} 	
		//-------------------------------------------------------------------------------
		// create
		//-------------------------------------------------------------------------------
		public static AxisTargetZone createFromString(String s) 
		{
			if (s.Length==0) 
				return null;

			String[] data;
			// Fields in order: start, end, line style, fill style, label; a start or end ending in
			// '%' is a percentage. Example: "10%;250" gives start 10 percent and end 250 user
			// units, with no line, fill or label.
			data = ChartLoader.convertList(s,";");

			double start = DISABLED;
			double end = DISABLED;
			int uStart = IConstants.UNIT_USER; //in percentage or user value
			int uEnd = IConstants.UNIT_USER;   //"
			try 
			{
				// An empty or absent field leaves that end at DISABLED.
				if (data.GetLength(0)>0) 
					if (data[0].Length>0) 
				{
					if (data[0].EndsWith("%")) 
					{
						start = Util.ToDouble(data[0].Substring(0,data[0].Length-1));
						uStart = IConstants.UNIT_PERCENTAGE;
					}
					else start = Util.ToDouble(data[0]);
				}
				if (data.GetLength(0)>1) 
					if (data[1].Length>0) 
				{
					if (data[1].EndsWith("%")) 
					{
						end = Util.ToDouble(data[1].Substring(0,data[1].Length-1));
						uEnd = IConstants.UNIT_PERCENTAGE;
					}
					else end = Util.ToDouble(data[1]);
				}			
			}
			catch(Exception ex) 
			{
				// Any failure converting start or end is logged and the whole zone is dropped as
				// null.
				System.Console.WriteLine(" AxisTargetZone: " + ex.Message);
				return null;
			}
			AxisTargetZone tz = new AxisTargetZone(start,end,uStart,uEnd);
			// Style, fill and label are read only when present; absent ones stay null, null and
			// "".
			if (data.GetLength(0)>2) tz.style = LineStyle.createFromString(data[2]);
			if (data.GetLength(0)>3) tz.fillStyle = FillStyle.createFromString(data[3]);			
			if (data.GetLength(0)>4) tz.label = data[4];
			return tz;
		}

		//
		// variables
		//
		protected static int DISABLED = -1;

	} // end of class

} // end of namespace
