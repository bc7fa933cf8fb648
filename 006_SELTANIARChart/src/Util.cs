using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SELTANIA.RChart {
	/**
	 * This class provides some static methods that can be usefull in charts
	 **/
	internal class Util {
		// converts a string have the following format 999.99 (having english points -> convention) to a double
		// to reach a better support of multilanguage we have to check if the decimal separator is "," or "."
		// by example in spanish (in Spain) the decimal separator is "," and it can be upsetted and they can use "."
		// like decimal separator creating many problems.
		internal static double ToDouble(String s) {
			// Both "." and "," are treated as the decimal separator of the current culture, so
			// "3.5" and "3,5" parse alike; group separators are turned into decimals as well.
			String decSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			if (decSeparator.Equals(",")) {
				s = s.Replace('.', ',');
				return System.Convert.ToDouble(s);
			} else if (decSeparator.Equals(".")) {
				s = s.Replace(',', '.');
				return System.Convert.ToDouble(s);
			} else
				return System.Convert.ToDouble(s, System.Globalization.NumberFormatInfo.InvariantInfo);
		}

		// draw a rotated text
		internal static bool drawRotatedText(Graphics g, Font font, Color color, String txt, int angle, int x, int y, bool b) {
			int ancho = (int)g.MeasureString(txt, font).Width;
			int alto = (int)g.MeasureString(txt, font).Height;
			// Rotates around the text origin and restores the prior transform afterwards.
			System.Drawing.Drawing2D.Matrix at = new System.Drawing.Drawing2D.Matrix(1f, 0.0f, 0.0f, 1.0f, 1.0f, 1.0f);
			at.RotateAt(angle, new Point(x, y));
			Matrix saveAT = g.Transform;
			g.Transform = at;
			g.DrawString(txt, font, new SolidBrush(color), x, y);
			g.Transform = saveAT;
			return true;
		}

		// darken a color
		internal static Color Darken(Color color) {
			// Removes 10% of each channel using integer division: 200 becomes 180, and alpha is
			// dropped.
			int percentage = 10;
			byte cr = color.R, cg = color.G, cb = color.B;
			int r = cr - (percentage * cr / 100);
			int g = cg - (percentage * cg / 100);
			int b = cb - (percentage * cb / 100);
			return Color.FromArgb(Math.Min(r, 255), Math.Min(g, 255), Math.Min(b, 255));
		}

		// brighten a color
		internal static Color Brighter(Color color) {
			int percentage = 10;
			byte cr = color.R, cg = color.G, cb = color.B;
			// Adds 10% per channel, capped at 255: 250 becomes 255.
			int r = cr + (percentage * cr / 100);
			int g = cg + (percentage * cg / 100);
			int b = cb + (percentage * cb / 100);
			return Color.FromArgb(Math.Min(r, 255), Math.Min(g, 255), Math.Min(b, 255));
		}		
	}
}
