/*
 * Describes how an area is filled: a plain colour, a colour with alpha, a two-colour linear
 * gradient or an image texture, and paints rectangles and pie slices with it. createFromString
 * builds a style from a text description and toString writes one back as text. Each draw call
 * builds a brush from the current fields, with the texture first, then the gradient type, then the
 * plain colour. It also puts back the Graphics compositing mode it changed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace SELTANIA.RChart
{
	public class FillStyle 
	{
	    public System.Drawing.Color color;
		public static int NO_GRADIENT = 0;
		public static int GRADIENT_HORIZONTAL = 1;
		public static int GRADIENT_VERTICAL = 2;
		/// <summary>
		/// Set only by the image constructor; when not null it is used ahead of any gradient or
		/// colour in getBrush.
		/// </summary>
		public System.Drawing.TextureBrush fillPatern = null;
		public System.Drawing.Color colorFrom = System.Drawing.Color.Red;
		public System.Drawing.Image textureImage = null;
		public System.Drawing.Color colorUntil = System.Drawing.Color.White;
		public int gradientType = NO_GRADIENT;
		public int alphaValue = 255;
  	  
		public FillStyle(System.Drawing.Color c)
		{
		    color = c;
		}
				
  	  
		public FillStyle(System.Drawing.Image i) 
		{
			textureImage = i;
			color = System.Drawing.Color.White;
			fillPatern = new TextureBrush(textureImage);
		}
		/// <summary>
		/// An alpha other than 255 rebuilds the colour with that alpha, e.g. (red, 128) gives a
		/// half-transparent red; a value outside 0–255 makes Color.FromArgb throw, which
		/// createFromString catches and turns into null.
		/// </summary>
		public FillStyle(System.Drawing.Color c,int f) 
		{
			color = c;
			alphaValue = f;
			if (alphaValue != 255) color = System.Drawing.Color.FromArgb(f,color.R,color.G,color.B);
		}
	  
		public string toString()
		{
			// A gradient serialises as "from;until" ("from;until;HORIZONTAL" for a horizontal
			// one); an alpha fill as "colour|alpha", e.g. "0x336699|128".
			if (gradientType == GRADIENT_HORIZONTAL) return colorToString(colorFrom)+";"+colorToString(colorUntil)+";HORIZONTAL";
			if (gradientType != NO_GRADIENT) return colorToString(colorFrom)+";"+colorToString(colorUntil);
			else if (alphaValue != 255) return colorToString(color)+"|"+alphaValue;
			else return colorToString(color);
		}
	  
		/// <summary>
		/// Each channel is written as two lowercase hex digits, with a leading zero if needed, so
		/// R=5, G=170, B=255 gives "0x05aaff".
		/// </summary>
		private string  colorToString(System.Drawing.Color c)
		{
			string red = Convert.ToString(c.R,16);
			if (red.Length == 1) red = "0"+red;
			string green = Convert.ToString(c.G,16);
			if (green.Length == 1) green = "0"+green;
			string blue = Convert.ToString(c.B,16);
			if (blue.Length == 1) blue = "0"+blue;    
			return "0x"+red+green+blue;
		}
	  
		/// <summary>
		/// Cases are tried in this order: an empty string gives null; a name containing a JPEG,
		/// JPG, PNG or GIF extension after its first character is loaded as a texture; text with
		/// ";" (or, failing that, ":") is a gradient; anything else is a colour with an optional
		/// alpha item.
		/// </summary>
		public static FillStyle createFromString(string f)
		{
			if (f.CompareTo("") == 0) return null;
			else  if (f.ToUpper().IndexOf(".JPEG") > 0 || f.ToUpper().IndexOf(".JPG") > 0 || f.ToUpper().IndexOf(".PNG") > 0 || f.ToUpper().IndexOf(".GIF") > 0) 
			{
				return (new FillStyle(System.Drawing.Image.FromFile(f)));
			}
			else // PHP Compatible
			{
				int divS = f.IndexOf(";");
				string divC = ";";
				if (divS == -1)
				{	
					divS = f.IndexOf(":");
					divC = ":";
				}
				if (divS > -1) 
				{
					string[] data = ChartLoader.convertList(f,divC);
					if (data == null) return null;
					FillStyle ff = new FillStyle(Color.Black);
					ff.colorFrom = ChartLoader.convertColor(data[0]);
					// color follows the start colour so getColor returns the start colour for a
					// gradient.
					ff.color = ff.colorFrom;
					ff.colorUntil = ChartLoader.convertColor(data[1]);						
					ff.gradientType = GRADIENT_VERTICAL;
					if (data.GetLength(0) > 2 && data[2].ToUpper().CompareTo("HORIZONTAL") == 0) ff.gradientType = GRADIENT_HORIZONTAL;
					return (ff);
				}
				else if (f.CompareTo("") == 0) return null;
				else
				{
					string[] data = ChartLoader.convertList(f);
					if (data == null) return null;
					if (data.GetLength(0) < 1) return null;
					System.Drawing.Color color = ChartLoader.convertColor(data[0]);               
					try
					{	  
						if (data.GetLength(0) == 1) return (new FillStyle(color));
						return (new FillStyle(color,Convert.ToInt32(data[1])));
						}
						catch(Exception e)
						{
							Console.WriteLine("Error FillStyle: "+e.Message);
							return null;
						}
				}
			}
		}
	  
		public Color getColor()
		{
			return color;
		}
	  
		/// <summary>
		/// The gradient spans the given rectangle, from left to right for horizontal and from top
		/// to bottom for vertical.
		/// </summary>
		private System.Drawing.Brush getBrush(int x,int y,int w,int h)
		{
			if (fillPatern != null) return fillPatern;
			if (gradientType == GRADIENT_HORIZONTAL) return (new LinearGradientBrush(new System.Drawing.Point(x,y),new System.Drawing.Point(x+w,y),colorFrom,colorUntil));
			if (gradientType == GRADIENT_VERTICAL) return (new LinearGradientBrush(new System.Drawing.Point(x,y),new System.Drawing.Point(x,y+h),colorFrom,colorUntil));
			else return(new SolidBrush(color));
		}
		/// <summary>
		/// Maps an angle measured on a circle to the matching angle on a w×h ellipse, quadrant by
		/// quadrant; multiples of 90 pass through unchanged. For 45 degrees with w=100 and h=50,
		/// x=50 and y=25, giving about 26.6 degrees; with w equal to h it returns 45.
		/// </summary>
		private float getEllipseAngle(float angle,int w,int h)
		{
			float fr = angle;
			if (fr == 0)              return fr;
			if (fr == 90)              return fr;
			if (fr == 180)              return fr;
			if (fr == 270)              return fr;
			if (fr == 360)              return fr;
			if (angle > 270) fr = angle - 270;
			else if (angle > 180) fr = angle - 180;
			else if (angle > 90) fr = angle - 90;
			double x = w * (1 - (fr/90));
			double y = h * (fr/90);
			if (angle > 270)
			{
				x= -1 * w * (fr/90);
				y= h * (1 - (fr/90));
			}
			else if (angle > 180)
			{
			}
			else if (angle > 90)
			{
				x= -1 * w * (fr/90);
				y= h * (1 - (fr/90));
			}
			double l = Math.Sqrt(x*x+y*y); // Hipotenusa
			// Dividing by 0.01745 turns radians into degrees; Acos only yields 0–180, so angles
			// past 180 get 180 added back.
			double ang = Math.Acos(x/l)/0.01745;
			if (angle > 180) ang += 180;
			return (float)(ang);
		}
		public void drawArc(System.Drawing.Graphics g,int x,int y,int w,int h,float a1,float a2)
		{
			float startAngle = getEllipseAngle(a1,w,h);
			float sweepAngle = getEllipseAngle(a1+a2,w,h)-startAngle;
			CompositingMode o = g.CompositingMode;
			g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
			g.FillPie(getBrush(x,y,w,h),x,y,w,h,startAngle,sweepAngle);
			g.CompositingMode = o;
		}

		public void draw(System.Drawing.Graphics g,int x1,int y1,int x2,int y2)
		{
			CompositingMode o = g.CompositingMode;
			g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
			g.FillRectangle(getBrush(x1,y1,x2-x1,y2-y1),new System.Drawing.RectangleF(x1,y1,x2-x1,y2-y1));
			g.CompositingMode = o;
	   }
	}
	}
