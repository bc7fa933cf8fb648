using System;
using System.Drawing;

namespace SELTANIA.RChart {
  /// <summary>
  /// Highlighted zone on an axis.
  /// </summary>
  public class AxisTargetZone {
    #region Target Zone fields
    /// <summary>
    /// Value of a position that is not set.
    /// </summary>
    protected static int DISABLED = -1;
    /// <summary>
    /// Unit types for the start and end positions.
    /// </summary>
    public int 
      unitStart = IConstants.UNIT_USER, 
      unitEnd = IConstants.UNIT_USER;    
    /// <summary>
    /// Start and end positions for the target zone.
    /// </summary>
    public double 
      positionStart = DISABLED, 
      positionEnd = DISABLED;
    internal Chart chart = null;
    /// <summary>
    /// Fill style for the target zone
    /// </summary>
    public FillStyle 
      fillStyle;
    /// <summary>
    /// Line style for the start and end lines of the target zone.
    /// </summary>
    public LineStyle 
      style = null;
    /// <summary>
    /// Label for this target zone
    /// </summary>
    public string label = "";
    #endregion

    /// <summary>
    /// Constructor for the AxisTargetZone class.
    /// </summary>
    /// <param name='start'> Start position for the target zone. </param>
    /// <param name='end'> End position for the target zone. </param>
    /// <param name='uStart'> Unit for the start position. </param>
    /// <param name='uEnd'> Unit for the start end. </param>
    public AxisTargetZone(double start, double end, int uStart, int uEnd){
      unitStart = uStart;
      unitEnd = uEnd;
      positionStart = start;
      positionEnd = end;
    }

    internal void paint (Graphics g,Axis axis, Axis peerAxis,int axisPosition){
      string decorations = @"@COLOR value='BLACK'@" +
        @"@FONT value='Arial|NORMAL|10'@";      
      bool vertical = (axis.orientation == Axis.VERTICAL);
      
      // min position
      int posStart = DISABLED;
      if ( positionStart != DISABLED) 
        if (unitStart == IConstants.UNIT_PERCENTAGE) {
          // Percentage maps into the scale range, e.g. min 0, max 200 and 25% give 50.
          double minPos = axis.scale.min + (axis.scale.max - axis.scale.min)*positionStart/100.0;
          posStart = axis.scale.getScreenCoord(minPos);
        }
        else {
          // User values are clamped to the scale range and written back to the field, so later
          // paints use the clamped value.
          if (positionStart < axis.scale.min)
            positionStart = axis.scale.min;
          if (positionStart > axis.scale.max)
            positionStart = axis.scale.max;
          posStart = axis.scale.getScreenCoord(positionStart);        
        }
      
      // max position
      int posEnd = DISABLED;
      if ( positionEnd != DISABLED)
        if (unitEnd == IConstants.UNIT_PERCENTAGE) {
          double maxPos = axis.scale.min + (axis.scale.max - axis.scale.min)*positionEnd/100.0;
          posEnd = axis.scale.getScreenCoord(maxPos);
          // 100% or more pins the end to the far edge of the visible axis, which may differ from
          // the scale's own end coordinate.
          if (positionEnd >= 100 && axis.orientation == Axis.HORIZONTAL)
            posEnd = axis.x + axis.visibleSize;
          if (positionEnd >= 100 && axis.orientation == Axis.VERTICAL)
            posEnd = axis.y;
        }
        else{
          if (positionEnd < axis.scale.min)
            positionEnd = axis.scale.min;
          if (positionEnd > axis.scale.max)
            positionEnd = axis.scale.max;
          posEnd = axis.scale.getScreenCoord(positionEnd);
        }
      
      if (!vertical) {
        // On a horizontal axis the zone spans barWidth across from axisPosition.
        int miny = axisPosition;
        int maxy = axisPosition + axis.barWidth;
        // lines
        if (fillStyle != null && posStart >= 0 && posEnd >= 0) {
          int minY = miny;
          int minX = posStart;
          int maxY = maxy;
          int maxX = posEnd;
          if (maxY < minY) {
            maxY = miny; minY = maxy;
          }
          if (maxX < minX) {
            maxX = posStart; minX = posEnd;
          }
          fillStyle.draw(g,minX,minY ,maxX, maxY);
        }
        if (style != null && posStart >= 0)
          style.draw(g,posStart,miny,posStart,maxy);
        if (style != null && posEnd >= 0)
          style.draw(g,posEnd, miny,posEnd,maxy);
        // vertical
        if (label.Length > 0) {
          ChartLabel lb = new ChartLabel(decorations+label,"",false, false);
          lb.initialize(g,chart);
          // The label goes on the side away from the plot area, below the axis unless the scale is
          // on top.
          if (!axis.xscaleOnTop)
            lb.paint(g,posStart,maxy,-1,-1);
          else
            lb.paint(g,posStart,miny - lb.requiredHeight,-1,-1);
        }
      }
      else {
        int minx = axisPosition;
        int maxx = axisPosition + axis.barWidth;
        // lines
        if (fillStyle != null && posStart >= 0 && posEnd >= 0) {
          int minX = minx;
          int minY = posStart;
          int maxX = maxx;
          int maxY = posEnd;
          if (maxX < minX) {
            maxX = minx; minX = maxx;
          }
          if (maxY < minY) {
            maxY = posStart; minY = posEnd;
          }
          fillStyle.draw(g,minX,minY ,maxX, maxY);
        }
        if (style != null && posStart >= 0)
          style.draw(g,minx,posStart,maxx,posStart);
        if (style != null && posEnd >= 0)
          style.draw(g,minx,posEnd,maxx,posEnd);

        // labels
        if (label.Length > 0) {
          ChartLabel lb = new ChartLabel("@rotation value='0' center='LEFTTOP'@"+decorations+label,"",false, false);
          lb.initialize(g,chart);
          // On a left axis the label is shifted left by its own width so it ends at the axis.
          if (!axis.rightAxis)
            lb.paint(g,minx - lb.getRotatedWidth(),posEnd,-1,-1);
          else
            lb.paint(g,maxx,posEnd,-1,-1);
        }         
      }
    }
    /// <summary>
    /// Create an AxisTargetZone from a string.
    /// </summary>
    /// <param name='s'> User plottable string. </param>
    public static AxisTargetZone createFromString (string s){
      // Format is start;end;line style;fill style;label; a trailing % gives percentage units, and
      // empty or missing positions stay disabled.
      if (s.Length == 0) return null;
      string[] props = ChartLoader.convertList(s,";");

      double min = DISABLED, max = DISABLED;
      int uMin = IConstants.UNIT_USER, uMax = IConstants.UNIT_USER;
 
      try {
        if (props.GetLength(0) > 0 && props[0].Length > 0)
          if (props[0].EndsWith("%")) {
            min = Util.ToDouble(props[0].Substring(0,props[0].Length-1));
            uMin = IConstants.UNIT_PERCENTAGE;
          }
          else
            min = Util.ToDouble(props[0]);
        if (props.GetLength(0) > 1 && props[1].Length > 0) 
          if (props[1].EndsWith("%")) {
            max = Util.ToDouble(props[1].Substring(0,props[1].Length-1));
            uMax = IConstants.UNIT_PERCENTAGE;
          }
          else
            max = Util.ToDouble(props[1]);
      }
      catch (Exception e) {
        Console.WriteLine (" AxisTargetZone: "+e.Message);
        return null;
      }
      
      AxisTargetZone ret = new AxisTargetZone(min,max,uMin,uMax);
      if (props.GetLength(0) > 2)
        ret.style = LineStyle.createFromString(props[2]);
      if (props.GetLength(0) > 3)
        ret.fillStyle = FillStyle.createFromString(props[3]);
      if (props.GetLength(0) > 4)
        ret.label = props[4];
      return ret;      
    }
  }
}
