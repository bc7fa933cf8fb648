using System;
using System.Windows;
using System.Drawing;
using System.Windows.Forms;

namespace SELTANIA.RChart
{
	/// <summary>
	/// Metodos de ayuda para graficar en C#
	/// </summary>
	public class Util{
		/// <summary>
		/// Directorios de las imagenes
		/// los directorios deben de terminar en \
		/// </summary>
		public static string imageDirectory="";

		/// <summary>
		/// Retorna el color a partir de los canales ARGB
		/// </summary>
		/// <param name="a"></param>
		/// <param name="r"></param>
		/// <param name="g"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		internal static Color FromArgb(int a,int r,int g,int b)
		{
			// Packs the channels into one ARGB integer; each channel is expected to be between 0
			// and 255.
			return Color.FromArgb((a << 24) + (r << 16) + (g << 8) + b);
		}

		internal static void writeException(string s)
		{
			MessageBox.Show(s);
		}


		/// <summary>
		/// Carga una imagen a partir del nombre de la ruta
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static System.Drawing.Bitmap loadImage(String s)
		{
			try 
			{
				if (s.IndexOf("file://") == 0)
					s = s.Substring(7);
				else
					s = imageDirectory +s;

				System.IO.Stream file = new System.IO.FileStream(s, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				// The whole file is read into memory and closed, so the Bitmap does not keep the
				// file locked.
				byte [] b = new byte[file.Length];
				file.Read(b, 0, b.Length);
				file.Close();
				System.IO.MemoryStream m = new System.IO.MemoryStream(b);
				return new System.Drawing.Bitmap(m);
			}
			catch (Exception ex)
			{
				// Failures are shown in a message box and give null.
				writeException(ex.Message+" file: "+s);
			}
			return null;
		}


		/// <summary>
		/// Dibuja un sector como pie
		/// </summary>
		/// <param name="g"></param>
		/// <param name="b"></param>
		/// <param name="x">left</param>
		/// <param name="y">top</param>
		/// <param name="w">width</param>
		/// <param name="h">height</param>
		/// <param name="r1">start</param>
		/// <param name="r2">end</param>
		internal static void FillPie(Graphics g,Brush b,int x,int y,int w,int h,int r1,int r2)
		{
			Color color=((SolidBrush)b).Color;
			Pen p=new Pen(color);
			DrawIntenalArc(g,p,x,y,w,h,r1,r2,true,true,b);
		}

		/// <summary>
		/// Dibuja el limite de un sector como pie
		/// </summary>
		/// <param name="g"></param>
		/// <param name="p"></param>
		/// <param name="x">left</param>
		/// <param name="y">top</param>
		/// <param name="w">width</param>
		/// <param name="h">height</param>
		/// <param name="r1">start</param>
		/// <param name="r2">end</param>
		internal static void DrawPie(Graphics g,Pen p,int x,int y,int w,int h,int r1,int r2)
		{
			DrawIntenalArc(g,p,x,y,w,h,r1,r2,true,false,null);
		}


		/// <summary>
		/// Dibuja el limite de un sector
		/// </summary>
		/// <param name="g"></param>
		/// <param name="p"></param>
		/// <param name="x">left</param>
		/// <param name="y">top</param>
		/// <param name="w">width</param>
		/// <param name="h">height</param>
		/// <param name="r1">start</param>
		/// <param name="r2">end</param>
		 internal static void DrawArc(Graphics g,Pen p,int x,int y,int w,int h,int r1,int r2)
		{
			DrawIntenalArc(g,p,x,y,w,h,r1,r2,false,false,null);
		}


		/// <summary>
		/// draw or fill an arc or a pie
		/// </summary>
		/// <param name="g"></param>
		/// <param name="p"></param>
		/// <param name="x">left</param>
		/// <param name="y">top</param>
		/// <param name="w">width</param>
		/// <param name="h">height</param>
		/// <param name="r1">start</param>
		/// <param name="r2">end</param>
		/// <param name="pie">true if its a pie, false if its an arc</param>
		/// <param name="fill">true if has to be filled, false otherwise</param>
		/// <param name="b">fill brush</param>
		private static void DrawIntenalArc(
			Graphics g,
			Pen p,
			int x,
			int y,
			int w,
			int h,
			int r1,
			int r2,
			bool pie,
			bool fill,
			Brush b)
		{
		
			int centerx=x+(w/2);
			int	centery=y+(h/2);
			int width=w/2;
			int	heigth=h/2;
			// One vertex per degree of sweep. r2 is the sweep, not the end angle.
			int	steps=r2;
			if (steps<0) steps=steps * -1;
			// The step is r2/(|r2|-1) degrees, for example 90/89. A sweep of 1 or -1 gives an
			// infinite step and no vertex between the two ends.
			double	step=(double)r2/(steps-1);
			double angle=0.017452777777777778*r1;
			double angley=Math.Sin(angle);
			double anglex=Math.Cos(angle);			
			angle=0.017452777777777778*(r1+r2);
			double angle2y=Math.Sin(angle);
			double angle2x=Math.Cos(angle);
			
			int xini=(int)(centerx+width*anglex);
			int yini=(int)(centery+heigth*angley);
			int px=0;
			int py=0;

			//must be filled
			Point [] puntos=new Point[steps+2];
			puntos[0]=new Point(centerx,centery);
			puntos[puntos.GetLength(0)-1]=new Point(centerx,centery);
			puntos[1]=new Point(xini,yini);
			if (pie)
				g.DrawLine(p,centerx,centery,xini,yini);
			for (int i=1;i<=steps-2;i++){
				int actngle=(int)(r1+step * i);
				angle=0.017452777777777778*actngle;
				double newy=Math.Sin(angle);
				double newx=Math.Cos(angle);
				px=(int)(centerx+width*newx);
				py=(int)(centery+heigth*newy);				
				puntos[i+1]=new Point(px,py);
				g.DrawLine(p,xini,yini,px,py);
				xini=px;
				yini=py;
			}
			px=(int)(centerx+width*angle2x);
			py=(int)(centery+heigth*angle2y);
			puntos[puntos.GetLength(0)-2]=new Point(px,py);
			g.DrawLine(p,xini,yini,px,py);
			if (pie)
				g.DrawLine(p,centerx,centery,px,py);
			if (fill){
				g.FillPolygon(b,puntos);
			}

		}

		/// <summary>
		/// Converts a string to a double method depending of the CultureInfo
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		internal static double ToDouble(string s)
		{
			string decSep=System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			// The other separator is turned into the culture's one, so both "1.5" and "1,5" parse.
			// Group separators are turned as well.
			if (decSep.Equals(",")){
				s=s.Replace('.',',');
				return Convert.ToDouble(s);
			}else if (decSep.Equals(".")){
				s=s.Replace(',','.');
				return Convert.ToDouble(s);
			}
			return Convert.ToDouble(s,System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
		}


		/// <summary>
		/// Draw a rotated text with shadow if b is true
		/// </summary>
		/// <param name="g"></param>
		/// <param name="font"></param>
		/// <param name="color"></param>
		/// <param name="txt"></param>
		/// <param name="angle"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		internal static bool drawRotatedText(Graphics g,Font font,Color color,string txt,int angle,int x,int y,bool b){
			// The angle and the b flag are ignored; the text is drawn plainly.
			g.DrawString(txt,font,new SolidBrush(color),x,y);
			return true;
		}


		/// <summary>
		/// Retorna el color mas oscuro a partir de un porcentaje de brillo
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		internal static Color Darken(Color color)
		{
			int percentage=10;
			byte r = color.R;
			byte g = color.G;
			byte b = color.B;
			// The integer division r/100 makes the step coarse: 255 gives 255 - 20 = 235, and
			// anything under 100 stays unchanged.
			int nr = r - (percentage * (r/100));
			int ng = g - (percentage * (g/100));
			int nb = b - (percentage * (b/100));
			return Color.FromArgb(Math.Min(nr, 255), Math.Min(ng, 255), Math.Min(nb, 255));
		}

		/// <summary>
		/// Retorna el color mas claro a partir de un porcentaje de brillo
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		internal static Color Brighter(Color color)
		{
			int percentage=10;
			byte r = color.R;
			byte g = color.G;
			byte b = color.B;
			// Example: 200 becomes 220. The result is capped at 255.
			int nr = r + (percentage * (r/100));
			int	ng = g + (percentage * (g/100));
			int	nb = b + (percentage * (b/100));
			return Color.FromArgb(Math.Min(nr, 255), Math.Min(ng, 255), Math.Min(nb, 255));
		}
	}
}
