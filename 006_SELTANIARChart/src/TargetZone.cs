using System;
using System.Drawing;
    
    namespace SELTANIA.RChart 
    {    
    /// <summary>
    /// A zone spans positionStart to positionEnd on one axis, the y axis if horizontal and the x
    /// axis if vertical, and always reaches across the full width or height of the other axis.
    /// </summary>
    public class TargetZone {
	public FillStyle fillStyle;
	/** the units used for positioning. values are IConstants.UNIT_USER,
	 *  IConstants.UNIT_PERCENTAGE, IConstants.UNIT_PIXELS */
	public int unitStart = IConstants.UNIT_USER;
	public int unitEnd = IConstants.UNIT_USER;
	/** the position of this zone */
	public double positionStart = DISABLED;
	/** the styles for the boundaries */
	public LineStyle style = null;
	public double positionEnd = DISABLED;

	public String label = "";
	/// <summary>
	/// Marks an unset position; a real position of exactly -1 in user units is therefore treated as
	/// unset too.
	/// </summary>
	public static int DISABLED = -1;
	public bool vertical = false;
	internal Chart chart = null;
	internal int effect3D = 0;
	/**
	 * create a new target zone.
	 * @param start the start of the zone
	 * @param end the end of the zone
	 * @param uStart the unit of the start position (UNIT_USER, UNIT_PIXELS, UNIT_PERCENTAGE)
	 * @param uEnd the unit of the end position (UNIT_USER, UNIT_PIXELS, UNIT_PERCENTAGE)
	 */
	public TargetZone(double start, double end, int uStart, int uEnd) {
		unitStart = uStart;
		unitEnd = uEnd;
		this.positionStart = start;
		this.positionEnd = end;
	}

	/**
	 * create a target zone with data from the given string.
	 * string has to be of the format (start);(end);(borderstyle);(fillstyle);(label);(vertical)
	 * start = start of the zone, a value ending with % is a percentage
	 * end = end of the zone, a value ending with % is a percentage
	 * borderstyle = string of a LineStyle object
	 * fillstyle = string of a FillStyle object
	 * vertical = "false" for a horizontal zone, anything else for a vertical zone
	 */
	public static TargetZone createFromString(String s) {
	    if (s.Length == 0)
		return null;
	    
	    // Fields are positional, so an empty field keeps its slot; "10;;..." leaves the end at
	    // DISABLED.
	    String[] sa = ChartLoader.convertList(s, ";");
	    double start = TargetZone.DISABLED;
	    double end = TargetZone.DISABLED;;
	    int uStart = IConstants.UNIT_USER;
	    int uEnd = IConstants.UNIT_USER;
	    
	    try {
		// A failing percentage conversion is caught only by the outer handler and makes the whole
		// string yield null, while a failing plain number only logs and leaves the value at
		// DISABLED.
		if (sa.GetLength(0) > 0 && sa[0].Length > 0)
		    // we have a start- (and possibly an end-) value
		    if (sa[0].EndsWith("%")) {
				// "25%" becomes start 25 with the percentage unit.
				start = Util.ToDouble(sa[0].Substring(0, sa[0].Length-1));
				uStart = IConstants.UNIT_PERCENTAGE;
			}
		    else {
				try {
					start = Util.ToDouble(sa[0]);
				} catch (Exception e) {
					Console.WriteLine("could not convert " + sa[0] +" : " + e.Message);
				}
			}
		if (sa.GetLength(0) > 1 && sa[1].Length > 0) 
		    // we have an end-value
		    if (sa[1].EndsWith("%")) {
				end = Util.ToDouble(sa[1].Substring(0, sa[1].Length - 1));
				uEnd = IConstants.UNIT_PERCENTAGE;
			}
		    else {
				try {
					end = Util.ToDouble(sa[1]);
				} catch (Exception e) {
					Console.WriteLine("could not convert " + sa[1] +" : " + e.Message);
				}
			}
	    } catch (Exception e) {
		Console.WriteLine("TargetZone: " + e.Message);
		return null;
	    }
	    
	    TargetZone tz = new TargetZone(start, end, uStart, uEnd);
	    
	    if (sa.GetLength(0) > 2)
		tz.style = LineStyle.createFromString(sa[2]);
	    if (sa.GetLength(0) > 3)
		tz.fillStyle = FillStyle.createFromString(sa[3]);
	    if (sa.GetLength(0) > 4)
		tz.label = sa[4];
	    if (sa.GetLength(0) > 5)
		tz.vertical = !sa[5].ToUpper().Equals("FALSE");
	    
	    return tz;
	}
	
	/**
	 * draw the target zone.
	 */
	internal void paint(Graphics g, Axis xaxis, Axis yaxis) {
	    // first: calculate borders
	    int start = 0;
	    Axis labelAxis = yaxis;
	    if (vertical)
		labelAxis = xaxis;
        double val;
	    if (positionStart != DISABLED)
		if (unitStart == IConstants.UNIT_PERCENTAGE) {
		    // The percentage is taken of the axis range and offset by scale.min, so 50% with
		    // min 100 and max 200 gives 150.
		    val = labelAxis.scale.min + (labelAxis.scale.max - labelAxis.scale.min) * positionStart / 100;
		    start = labelAxis.scale.getScreenCoord(val);
		}
		else {
		    // User positions are clamped into the axis range and the clamped value is written back
		    // to the field, so later paints use it.
		    if (positionStart < labelAxis.scale.min)
			positionStart = labelAxis.scale.min;
		    if (positionStart > labelAxis.scale.max)
			positionStart = labelAxis.scale.max;
		    start = labelAxis.scale.getScreenCoord(positionStart);
		}
	    int end = 0;
	    if (positionEnd != DISABLED) 
		if (unitEnd == IConstants.UNIT_PERCENTAGE) {
		    val = labelAxis.scale.min + (labelAxis.scale.max - labelAxis.scale.min) * positionEnd / 100;
		    end = labelAxis.scale.getScreenCoord(val);
		}
		else {
		    if (positionEnd < labelAxis.scale.min)
			positionEnd = labelAxis.scale.min;
		    if (positionEnd > labelAxis.scale.max)
			positionEnd = labelAxis.scale.max;
		    end = labelAxis.scale.getScreenCoord(positionEnd);
		}
	    
	    // second: paint
	    if (vertical) {
		int top = yaxis.y;
		int bottom = yaxis.y + yaxis.height;
		// paint fill
		if (fillStyle != null)
		    if (end >= 0 && positionStart != DISABLED && positionEnd != DISABLED) {
			int p1 = top;
			int p2 = start;
			int p3 = bottom;
			int p4 = end;
			// Orders each pair so the fill always receives the smaller coordinate first, whatever
			// the axis direction.
			if (p3 < p1) {
				p3 = top;
			    p1 = bottom;
			}
			if (p4 < p2) {
				p2 = end;
				p4 = start;
			}
			// Shifts right by effect3D and up by effect3D, matching the offset used for the
			// borders.
			fillStyle.draw(g, p2 + effect3D, p1 - effect3D, p4 + effect3D, p3 - effect3D);
		    }
		// paint borders
		if (style != null) {
		    // Each border is drawn only for a set position, so a zone with one side given shows a
		    // single line.
		    if (start >= 0) 
			if (positionStart != DISABLED) {
			    style.draw(g, start + effect3D, top  - effect3D, start + effect3D,bottom - effect3D);
			}
		    if (end >= 0) 
			if (positionEnd != DISABLED) {
			    style.draw(g, end + effect3D, top - effect3D, end + effect3D, bottom - effect3D);
			}
		}
		if (label.Length > 0) {
		    // The leading space keeps the label text off the border line.
		    ChartLabel cl = new ChartLabel(" " + label, "",false,false);
		    cl.initialize(g, chart);
		    // Label sits at the start line, at the bottom of the plot.
		    cl.paint(g, start + effect3D, bottom - effect3D, -1, -1);
		}
	    }
	    else {
		int left = xaxis.x;
		int right = xaxis.x + xaxis.width;
		// paint fill
		if (fillStyle != null)
		    if (end >= 0 && positionStart != DISABLED && positionEnd != DISABLED) {
			int p1 = left;
			int p2 = start;
			int p3 = right;
			int p4 = end;
			if (p3 < p1) {
				p3 = left;
				p1 = right;
			}
			if (p4 < p2) {
				p2 = end;
				p4 = start;
			}
			// Horizontal zones pass x first and the sorted screen y values second, the reverse of
			// the vertical case.
			fillStyle.draw(g, p1 + effect3D, p2 - effect3D, p3 + effect3D, p4 - effect3D);
		    }
		// paint borders
		if (style != null) {
		    if (start >= 0) 
			if (positionStart != DISABLED) {
			    style.draw(g, left + effect3D, start - effect3D, right + effect3D, start - effect3D);
			}
		    if (end >= 0) 
			if (positionEnd != DISABLED) {
			    style.draw(g, left + effect3D, end - effect3D, right + effect3D, end - effect3D);
			}
		}
		if (label.Length > 0) {
		    ChartLabel cl = new ChartLabel(" " + label, "",false,false);
		    cl.initialize(g, chart);
		    // Label sits just right of the plot area, at the start line.
		    cl.paint(g, right + effect3D, start - effect3D, -1, -1);
		}
     
	    }
	}
    }
    }
