/*
 * Draws a band across the whole plot area between two positions on either the x or the y axis,
 * with optional boundary lines, a fill and a label. createFromString builds a zone from a
 * ';'-separated text. paint maps the positions through the chosen axis's scale, then stretches the
 * band over the other axis's full extent. Positions are percentages of the scale span or user
 * values, with -1 (DISABLED) marking an unset end.
 */
using System;
using System.Drawing;

namespace SELTANIA.RChart
{
	public class TargetZone 
	{       
		public FillStyle fillStyle; //fillstyle ...           
		public int unitStart = IConstants.UNIT_USER; //in percentage or user value  
		public int unitEnd = IConstants.UNIT_USER; //"
        public double positionStart = DISABLED;  //position of the TargetZone.Value corrosponds to the property unitStart       
		public LineStyle style = null;   //line style, null=default      
		public double positionEnd = DISABLED;  //position of the TargetZone.Value corrosponds to the property unitEnd   
		public String label = ""; //what to show at the end of the targetZone. disable with ""
        public bool vertical = false; //true: zone along the x axis, false: zone along the y axis
		public bool background = true; //true: behind the data, false: on top of the data

		internal Chart chart = null;
		/// <summary>
		/// Pixel offset added to x and subtracted from y for every fill, line and label position; 0
		/// draws unshifted.
		/// </summary>
		internal int effect3D = 0;
		//--------------------------------------------------------------------------------
		// the constructor
		//--------------------------------------------------------------------------------	
		public TargetZone(double start, double end, int uStart, int uEnd) 	
		{
			unitStart = uStart;
			unitEnd = uEnd;
			positionStart = start;
			positionEnd = end;
		}
		//-------------------------------------------------------------------------------
		// create
		//-------------------------------------------------------------------------------
		public static TargetZone createFromString(String s) 
		{
			if (s.Length==0) 
				return null;

			String[] data;
			data = ChartLoader.convertList(s,";");

			double start = DISABLED;
			double end = DISABLED;
			int uStart = IConstants.UNIT_USER; //in percentage or user value
			int uEnd = IConstants.UNIT_USER;   //"
			try 
			{
				if (data.GetLength(0)>0) 
					if (data[0].Length>0) 
				{
					if (data[0].EndsWith("%")) 
					{
						start = Util.ToDouble(data[0].Substring(0,data[0].Length-1));
						uStart = IConstants.UNIT_PERCENTAGE;
					}
					else 
					{
						// In user units a conversion failure is only logged: that end stays
						// DISABLED and the zone is still built, unlike a bad percentage, which
						// returns null.
						try 
						{
							start = Util.ToDouble(data[0]);
						}
						catch(Exception ex2) 
						{
							System.Console.WriteLine("could not convert " + data[0] + " : " + ex2.Message);
						}
					}					
				}
				if (data.GetLength(0)>1) 
					if (data[1].Length>0) 
				{
					if (data[1].EndsWith("%")) 
					{
						end = Util.ToDouble(data[1].Substring(0,data[1].Length-1));
						uEnd = IConstants.UNIT_PERCENTAGE;
					}
					else 
					{
						try 
						{
							end = Util.ToDouble(data[1]);
						}
						catch(Exception ex2) 
						{
							System.Console.WriteLine("could not convert " + data[1] + " : " + ex2.Message);
						}
					}	
				}			
			}
			catch(Exception ex) 
			{
				System.Console.WriteLine("TargetZone: " + ex.Message);
				return null;
			}
			TargetZone tz = new TargetZone(start,end,uStart,uEnd);
			if (data.GetLength(0)>2) tz.style = LineStyle.createFromString(data[2]);
			if (data.GetLength(0)>3) tz.fillStyle = FillStyle.createFromString(data[3]);			
			if (data.GetLength(0)>4) tz.label = data[4];
			// Any text other than 'false' in any case counts as true; for example "no" sets
			// vertical to true.
			if (data.GetLength(0)>5) tz.vertical = !data[5].ToUpper().Equals("FALSE");
			if (data.GetLength(0)>6) tz.background = !data[6].ToUpper().Equals("FALSE");
			return tz;
		}
		//--------------------------------------------------------------------------------
		// interface
		//--------------------------------------------------------------------------------

		internal void paint(Graphics g, Axis xaxis, Axis yaxis) 
		{			
			// p1 and p2 start at 0, not DISABLED, so the drawing code below checks positionStart
			// and positionEnd directly for unset ends.
			int p1 = 0;
			Axis axis = yaxis;
			// With vertical set the positions are read on the x axis, otherwise on the y axis.
			if (vertical) axis = xaxis;
			
			double value;
			if (positionStart!=DISABLED) 
			{ 
				if (unitStart==IConstants.UNIT_PERCENTAGE) 
				{
					// As in the axis zone, the percentage is of the span, offset by scale.min.
					value = axis.scale.min + (axis.scale.max-axis.scale.min)*positionStart/100;
					p1 = axis.scale.getScreenCoord(value);
				} 
				else 
				{
					// Out-of-range user values are clamped to the scale and stored back into the
					// field.
					if (positionStart < axis.scale.min) positionStart = axis.scale.min;
					if (positionStart > axis.scale.max) positionStart = axis.scale.max;
					p1 = axis.scale.getScreenCoord(positionStart);
				}
			}
			
			int p2 = 0;
			if (positionEnd!=DISABLED) 
			{
				if (unitEnd==IConstants.UNIT_PERCENTAGE) 
				{
					value = axis.scale.min + (axis.scale.max-axis.scale.min)*positionEnd/100;
					p2 = axis.scale.getScreenCoord(value);
				} 
				else 
				{
					if (positionEnd < axis.scale.min) positionEnd = axis.scale.min;
					if (positionEnd > axis.scale.max) positionEnd = axis.scale.max;
					p2 = axis.scale.getScreenCoord(positionEnd);
				}

			}

			if (vertical) 
			{
				// The band spans the y axis's full height, from yaxis.y to yaxis.y + height,
				// between the x positions p1 and p2.
				int poti0 = yaxis.y;
				int poti1 = yaxis.y + yaxis.height;

				// The fill needs both ends set and p2 non-negative; the corners are reordered so
				// left is at most right and top at most bottom. Example with effect3D 4: left 100
				// and right 180 are drawn at 104 and 184.
				if (fillStyle!=null && p2>=0 && positionStart!=DISABLED && positionEnd!=DISABLED) 
				{                      
					int top,bottom,left,right; 
					top = poti0; bottom = poti1; right = p2; left = p1;
					if (bottom<top) {top = poti1; bottom = poti0;}
					if (right<left) {left = p2; right = p1;}
					fillStyle.draw(g,left+effect3D, top-effect3D, right+effect3D, bottom-effect3D);					 
				}

				if (style!=null && p1>=0) 
					if (positionStart!=DISABLED)
						style.draw(g, p1+effect3D, poti0-effect3D, p1+effect3D, poti1-effect3D);  
				if (style!=null && p2>=0) 
					if (positionEnd!=DISABLED)
						style.draw(g, p2+effect3D, poti0-effect3D, p2+effect3D, poti1-effect3D);  

				// label
				if (label.Length > 0)
				{			
					// The label, prefixed with a space, is placed at the start end p1 on the
					// bottom edge poti1.
					ChartLabel cl = new ChartLabel(" " + label,"",false,false);
					cl.initialize(g,chart);
					cl.paint(g, p1+effect3D , poti1-effect3D  , -1 , -1);
				}
			} 
			else 
			{       
				// Here the band spans the x axis's width, between the y positions p1 and p2.
				int poti0 = xaxis.x;
				int poti1 = xaxis.x + xaxis.width;
				if (fillStyle!=null && p2>=0 && positionStart!=DISABLED && positionEnd!=DISABLED) 
				{  
					
					int top,bottom,left,right; 
					top = p1; bottom = p2; right = poti1; left = poti0;
					if (right<left) {left = poti1; right = poti0;}
					if (bottom<top) {top = p2; bottom = p1;}
					fillStyle.draw(g,left+effect3D, top-effect3D, right+effect3D, bottom-effect3D);					 
				}

				if (style!=null && p1>=0) 
					if (positionStart!=DISABLED)
						style.draw(g, poti0+effect3D , p1-effect3D , poti1+effect3D , p1-effect3D);  
				if (style!=null && p2>=0) 
					if (positionEnd!=DISABLED)
						style.draw(g, poti0+effect3D, p2-effect3D , poti1+effect3D , p2-effect3D);  

				// label
				if (label.Length > 0)
				{			
					ChartLabel cl = new ChartLabel(" " + label,"",false,false);
					cl.initialize(g,chart);
					// The label sits past the right end of the x axis, at the start position p1.
					cl.paint(g, poti1+effect3D, p1-effect3D , -1,-1);
				}
			}
		} 

		/// <summary>
		/// A user position of exactly -1 reads as unset.
		/// </summary>
		public static int DISABLED = -1;
	} // end of class

} // end of namespace
