/*
 * Reads chart settings as NAME=value pairs into a parameter table and turns them into a Chart with
 * axes, a legend, plotters and data series. buildChart looks each setting up by exact key through
 * getParameter and its typed helpers, which fall back to a default when a value is empty or does
 * not convert. List settings use "|" as separator and are split by convertList before being turned
 * into numbers, colors, fonts or styles. The usual order is loadFromFile or setParameter to fill
 * the table, then build or buildChart, which reads every setting again and stores the result in
 * gChart. Parameters persist across builds until Clear, clearParams or a clearing reload resets
 * the count.
 */
using System;
namespace SELTANIA.RChart
{
	/* Clase que carga un Chart a partir de datos en forma de asignaciones
	 * como fichero plano */
	//////////////////////////////////////////////////////////////////
	public class ChartLoader
	{
		/// <summary>
		/// The title, label, font and color strings below hold raw texts read by buildChart; each
		/// build overwrites them and nothing else reads them.
		/// </summary>
		private String ptitle;
		private String ptitleFont;
		private String ptitleColor;
		private String Y2label;
		private String Y2labelFont;
		private String Y2labelColor;
		private String Xlabel;
		private String Ylabel;
		private String XlabelFont;
		private String YlabelFont;
		private String XlabelColor;
		private String YlabelColor;
		private String plegendPosition;
		private String pSerie;
		public String fileEncoding="";
		/// <summary>
		/// Chart produced by the most recent buildChart; getHTMLImageMap reads it, so it is null
		/// until a build has run.
		/// </summary>
		public Chart gChart=null;
		/// <summary>
		/// build sets this false when PAINT_DIRECT is NO, but buildChart sets it back to true
		/// whenever neither CHART_WIDTH nor CHART_HEIGHT is positive.
		/// </summary>
		public bool paintDirect=true;
		/// <summary>
		/// buildChart resets this to false and sets it true only when a virtual width or height
		/// above zero is configured.
		/// </summary>
		public bool interactive=false;
		/// <summary>
		/// The per-series arrays are indexed by the series number in the SERIE_i keys; buildChart
		/// uses indices 1 to MAX_SERIES-1, so slot 0 is never filled.
		/// </summary>
		public String []pSeriesNames = new String[MAX_SERIES];
		private String []pSeriesData = new String[MAX_SERIES];
		private String []pSeriesMaxData = new String[MAX_SERIES];
		private String []pSeriesMinData = new String[MAX_SERIES];
		private String []pSeriesCloseData = new String[MAX_SERIES];
		public DataSerie []pSeries = new DataSerie[MAX_SERIES];
		/// <summary>
		/// Being static, this is initialized before any instance field that sizes an array from it.
		/// </summary>
		private static int MAX_SERIES=50;
		public int pnumSeries=0;
		/// <summary>
		/// loadedParameters and loadedValues are parallel arrays: entry k of one is the name whose
		/// value is entry k of the other, and only the first loadedParametersCount entries are
		/// live. Adding a 1001st distinct name throws IndexOutOfRangeException.
		/// </summary>
		private String []loadedParameters = new String[1000];
		private String []loadedValues = new String[1000];
		private int loadedParametersCount = 0;
		public bool promptForParameters=false;
		private String dataFile="";

		/// <summary>
		/// Substitution table for repSQLParameters, kept as two parallel arrays like the parameter
		/// table, with room for 10 distinct names; setSQLParameter throws on an eleventh.
		/// </summary>
		private String []SQLparams = new String[10];
		private String []SQLparamsV = new String[10];
		private int SQLparamCount = 0;

		public ChartLoader()
		{

		}

		/// <summary>
		/// Exact, case-sensitive linear search; null means the name was never set, which
		/// repSQLParameters takes as a cue to leave the placeholder untouched.
		/// </summary>
		private String getSQLParameterValue(String param)
		{
			for(int i=0;i<SQLparamCount;i++)
				if (SQLparams[i].CompareTo(param)==0)
					return SQLparamsV[i];

			return null;
		}

		/// <summary>
		/// Replaces placeholders of the form [%NAME] with values stored by setSQLParameter. For
		/// "a[%ID]b" with ID set to 7, pp is "ID" and the result is "a7b". A placeholder whose name
		/// is not in the table stays in the text as written.
		/// </summary>
		private String repSQLParameters(String s)
		{
			int idx1 = s.IndexOf("[%");
			int idx2 = s.IndexOf("]");
			// Both markers must exist and the bracket must follow "[%"; a "]" that appears before
			// the first "[%" ends substitution at once.
			while (idx1>=0 && idx2>=0 && idx2>idx1)
			{
				String p;

				String pp = s.Substring(idx1+2, idx2-(idx1+2));
				p = getSQLParameterValue(pp);

				if (p!=null)
					s = s.Substring(0,idx1)+p+s.Substring(idx2+1);

				idx1 = s.IndexOf("[%",idx2+1);
				idx2 = s.IndexOf("]",idx2+1);
			}

			return s;
		}

		/// <summary>
		/// Static: this sets Util.imageDirectory for the whole process, not just for this loader.
		/// </summary>
		public static void setImageDirectory(String s)
		{
			Util.imageDirectory = s;
		}

		/// <summary>
		/// Overwrites the value of an existing name, otherwise appends a new entry; names match
		/// exactly, including case.
		/// </summary>
		public void setSQLParameter(String param, String value)
		{
			for(int i=0;i<SQLparamCount;i++)
				if (SQLparams[i].CompareTo(param)==0)
				{
					SQLparamsV[i] = value;
					return;
				}

			SQLparams[SQLparamCount] = param;
			SQLparamsV[SQLparamCount] = value;
			SQLparamCount++;
		}

		/// <summary>
		/// An empty or absent value gives def; N, NO, 0 and FALSE in any case give false; any other
		/// non-empty text gives true, whether it is Y, YES, 1, TRUE or an unrecognised word, so
		/// "XAXIS=off" still counts as true.
		/// </summary>
		public bool getboolParam(String Param,bool def)
		{
			String parValue = getParameter(Param, "");

			if (parValue.CompareTo("")==0)
				return def;
			else
			if (parValue.ToUpper().CompareTo("N")==0)
				return false;
			else
			if (parValue.ToUpper().CompareTo("NO")==0)
				return false;
			else
			if (parValue.ToUpper().CompareTo("0")==0)
				return false;
			else
			if (parValue.ToUpper().CompareTo("FALSE")==0)
				return false;
			else
			if (parValue.ToUpper().CompareTo("Y")==0)
				return true;
			else
			if (parValue.ToUpper().CompareTo("YES")==0)
				return true;
			else
			if (parValue.ToUpper().CompareTo("1")==0)
				return true;
			else
			if (parValue.ToUpper().CompareTo("TRUE")==0)
				return true;
			else
				return true;
		}

		/// <summary>
		/// Uses def when the key is empty, and DateTime.Now when both are empty or parsing fails,
		/// after printing the error. The format is chosen by length: up to 10 characters is parsed
		/// as dd-MM-yyyy, longer text as dd-MM-yyyy HH:mm:ss, under the en-US culture.
		/// </summary>
		public System.DateTime getDateParam(String Param, String	def)
		{
			try
			{
				String parValue = getParameter(Param, "");

				if (parValue.CompareTo("")==0) parValue = def;
				if (parValue.CompareTo("")==0) return System.DateTime.Now;
				String dfrmt = "dd-MM-yyyy";
				if (parValue.Length>10) dfrmt = "dd-MM-yyyy HH:mm:ss";                                                                  
				return System.DateTime.ParseExact(parValue,dfrmt, new System.Globalization.CultureInfo("en-us", true));
			}
			catch (System.Exception e)
			{ 
				System.Console.WriteLine("Error getDateParam() :  "+e.Message);
				return System.DateTime.Now;
			}
		}

		/// <summary>
		/// Rescans from the start after each replacement, so text produced by a replacement is
		/// searched again; for example "1/2/3" with "/" and "-" becomes "1-2-3".
		/// </summary>
		private String replaceStr(String s, String sub1, String sub2)
		{
			int idx = s.IndexOf(sub1);
			while (idx>=0)
			{
				s = s.Substring(0,idx)+sub2+s.Substring(idx+sub1.Length);
				idx = s.IndexOf(sub1);
			}
			return s;
		}

		/// <summary>
		/// Turns a "|" list of dates into the numeric axis positions that Axis.convertFromDate
		/// gives for the step and start date, and joins them again with "|" so the ordinary number
		/// parsers can read them. Slashes become dashes first, so dd/MM/yyyy input is accepted; an
		/// item that does not parse is logged and takes initialDate's position.
		/// </summary>
		private String convertFromDates(String v, String dateStep, System.DateTime initialDate)
		{
			String []vv =	convertList(v);
			String rr = "";

			for(int i=0;i<vv.GetLength(0);i++)
			{
				String dfrmt = "dd-MM-yyyy";
				// More than 10 characters means a time part follows the date, the same rule as
				// getDateParam.
				if (vv[i].Length>10) 
					dfrmt = "dd-MM-yyyy HH:mm:ss";                                                                  

				System.DateTime dd = initialDate;
				vv[i] = replaceStr(vv[i],"/","-");

				try
				{
					dd = System.DateTime.ParseExact(vv[i],dfrmt, 
										new System.Globalization.CultureInfo("en-us", true));;
				}
				catch (System.Exception e)
				{ 
					System.Console.WriteLine("Error convertFromDates():  "+e.Message);
				}
				
				double dd1 = Axis.convertFromDate(dd, dateStep, initialDate);

				if (i>0)
					rr+="|";

				// Floors at two decimals: 3.14159 becomes 3.14, and -1.234 becomes -1.24 because
				// the floor moves toward negative infinity.
				dd1 = System.Math.Floor(dd1*100)/100;

				rr += dd1;
			}
			return rr;
		}

		/// <summary>
		/// isNULL becomes true only when the key is missing or empty. A value that fails to convert
		/// also returns def but leaves isNULL false, so callers that test !isNULL store def in that
		/// case. Callers reuse one isNULL variable, which is why it is reset on entry.
		/// </summary>
		public int getIntParam(String Param, int def, ref bool isNULL)
		{
			isNULL = false;
			String s="";
			try
			{
				s = getParameter(Param, "");

				if (s.CompareTo("")==0) 
				{
					isNULL = true;
					return def;
				}

				return Convert.ToInt32(s);
			} 
			catch (Exception e)
			{
				System.Console.WriteLine("getIntParam ("+Param+"="+s+") "+e.Message);
				return def;
			}
		}

		public double getDoubleParam(String Param, double def, ref bool isNULL)
		{
			isNULL = false;
			String s="";
			try
			{
				s = getParameter(Param, "");

				if (s.CompareTo("")==0) 
				{
					isNULL = true;
					return def;
				}
				return Util.ToDouble(s);
			} 
			catch (Exception e)
			{
				System.Console.WriteLine("getDoubleParam ("+Param+"="+s+") "+e.Message);
				return def;
			}
		}

		private String getstringParam(String Param, String def)
		{
			return getParameter(Param, def);
		}

		private String getParsedValue(String s)
		{
			return s;
		}

		/// <summary>
		/// Linear, case-sensitive search. Names read from files are upper-cased, so lookups must
		/// use upper-case keys; names given to setParameter are stored as passed. An entry that is
		/// present but empty yields def, the same as a missing key. Both loaders keep names unique,
		/// so at most one entry can match.
		/// </summary>
		public String getParameter(String key, String def)
		{
			String value="";
			for(int i=0;i<loadedParametersCount;i++)
			{
				if (loadedParameters[i].CompareTo(key)==0)
				{
					value = loadedValues[i];
					if (value.Length==0) return def;
					return getParsedValue(value);
				}
			}
			if (value==null) return def;
			if (value.Length==0) return def;
			return value;
		}

		/// <summary>
		/// Splits with the default "|" separator.
		/// </summary>
		public static String []convertList(String items)
		{
			return convertList(items, "|");
		}

		/// <summary>
		/// Empty input, for which convertList returns null, yields an empty Vector instead of null.
		/// </summary>
		public static Vector convertVector(String items)
		{
			String []s = convertList(items, "|");
			Vector r = new Vector();

			if (s==null) return r;

			for(int i=0;i<s.GetLength(0);i++)
				r.addElement(s[i]);

			return r;
		}

		/// <summary>
		/// Splits on separator: "a|b|c" gives three items and "a||c" keeps the empty middle item,
		/// but a trailing separator adds nothing, so "a|b|" gives two. An empty string gives null
		/// rather than an empty array, so callers must check for null. The first pass counts
		/// separators to size a scratch array for the worst case; the result is then trimmed to pos
		/// items.
		/// </summary>
		public static String []convertList(String items, String separator)
		{
			int count=1;
			int index = items.IndexOf(separator);
			while (index >= 0)
			{
				count ++;
				index = items.IndexOf(separator,index+1);
			}

			String []values = new String[count];

			int pos = 0;
			index = items.IndexOf(separator);
			while (index >= 0)
			{
				values[pos++] = items.Substring(0, index);
				items = items.Substring(index + separator.Length);
				index = items.IndexOf(separator);
			}

			if (items.CompareTo("")!=0) // Añadimos el último item si hay algo tras el último separador
				values[pos++] = items;

			// Si no hay items creados retornamos un array a null
			if (pos==0) return null;

			// Creamos un array con los items que hemos encontrado
			String []rvalues = new String[pos];
			for (int i = 0; i<pos; i++) rvalues[i] = values[i];

			return rvalues;
		}

		/// <summary>
		/// Missing or empty keys yield null through convertList.
		/// </summary>
		private String[] getItemsParameter(String key)
		{
			String value = getstringParam(key,"");
			return convertList(value);
		}

		/// <summary>
		/// Opaque shorthand for convertColorI with alpha 255.
		/// </summary>
		public static System.Drawing.Color convertColor(String c)
		{
			return convertColorI(c,255);
		}

		/// <summary>
		/// Accepts a case-insensitive color name or a hexadecimal RGB value such as "FF8000". Names
		/// are tested one after another and a later match overwrites an earlier one, so names
		/// listed twice, such as ORANGE or PURPLE, end with the later RGB values. Text that is
		/// neither a listed name nor valid hexadecimal is logged and returns opaque black, whatever
		/// alpha was passed.
		/// </summary>
		internal static System.Drawing.Color convertColorI(String c, int alpha)
		{
			bool isNamed=false;
			System.Drawing.Color color=System.Drawing.Color.Black;

			if (c.ToUpper().CompareTo("RED")==0)
			{
				color = System.Drawing.Color.Red;
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("BLACK")==0)
			{
				color = System.Drawing.Color.Black;
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("BLUE")==0)
			{
				color = System.Drawing.Color.Blue;
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("CYAN")==0)
			{
				color = System.Drawing.Color.Cyan;
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("DARKGRAY")==0)
			{
				color = System.Drawing.Color.DarkGray;
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("GRAY")==0)
			{
				color = System.Drawing.Color.Gray;
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("GREEN")==0)
			{
				color = System.Drawing.Color.Green;
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("LIGHTGRAY")==0)
			{
				color = System.Drawing.Color.LightGray;
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("MAGENTA")==0)
			{
				color = System.Drawing.Color.Magenta;
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("ORANGE")==0)
			{
				color = System.Drawing.Color.Orange;
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("PINK")==0)
			{
				color = System.Drawing.Color.Pink;
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("WHITE")==0)
			{
				color = System.Drawing.Color.White;
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("YELLOW")==0)
			{
				color = System.Drawing.Color.Yellow;
				isNamed=true;
			}


			// Extended set HTML colours

			if (c.ToUpper().CompareTo("LIME")==0)
			{
				color = Util.FromArgb(alpha,0,255,0);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("OLIVE")==0)
			{
				color = Util.FromArgb(alpha,128,128,0);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("MAROON")==0)
			{
				color = Util.FromArgb(alpha,128,0,0);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("NAVY")==0)
			{
				color = Util.FromArgb(alpha,0,0,128);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("PURPLE")==0)
			{
				color = Util.FromArgb(alpha,128,0,128);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("TELA")==0)
			{
				color = Util.FromArgb(alpha,0,128,128);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("FUCHSIA")==0)
			{
				color = Util.FromArgb(alpha,255,0,255);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("AQUA")==0)
			{
				color = Util.FromArgb(alpha,0,255,255);
				isNamed=true;
			}

			// Extended set X11 colours

			if (c.ToUpper().CompareTo("ALICEBLUE")==0)
			{
				color = Util.FromArgb(alpha,240,248,255);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("ANTIQUEWHITE")==0)
			{
				color = Util.FromArgb(alpha,250,235,215);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("AQUAMARINE")==0)
			{
				color = Util.FromArgb(alpha,127,255,212);
				isNamed=true;
			}
			if (c.ToUpper().CompareTo("AZURE")==0)
			{
				color = Util.FromArgb(alpha,240,255,255);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("BEIGE")==0)
			{
				color = Util.FromArgb(alpha,245,245,220);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("BLUEVIOLET")==0)
			{
				color = Util.FromArgb(alpha,138,43,226);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("BROWN")==0)
			{
				color = Util.FromArgb(alpha,165,42,42);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("BORLYWOOD")==0)
			{
				color = Util.FromArgb(alpha,222,184,135);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("CORAL")==0)
			{
				color = Util.FromArgb(alpha,255,127,80);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("CYAN")==0)
			{
				color = Util.FromArgb(alpha,0,255,255);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("DARKGOLGENROD")==0)
			{
				color = Util.FromArgb(alpha,184,134,11);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("DARKGREEN")==0)
			{
				color = Util.FromArgb(alpha,0,100,0);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("DARKOLIVEGREEN")==0)
			{
				color = Util.FromArgb(alpha,85,107,47);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("DARKORANGE")==0)
			{
				color = Util.FromArgb(alpha,255,140,0);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("DARKORCHID")==0)
			{
				color = Util.FromArgb(alpha,153,50,204);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("DARKSALMON")==0)
			{
				color = Util.FromArgb(alpha,233,150,122);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("DARKTURQUOISE")==0)
			{
				color = Util.FromArgb(alpha,0,206,209);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("DARKVIOLET")==0)
			{
				color = Util.FromArgb(alpha,148,0,211);
				isNamed=true;
			}
			if (c.ToUpper().CompareTo("DEEPPINK")==0)
			{
				color = Util.FromArgb(alpha,255,20,147);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("DEEPSKYBLUE")==0)
			{
				color = Util.FromArgb(alpha,0,191,255);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("FORESTGREEN")==0)
			{
				color = Util.FromArgb(alpha,34,139,34);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("GOLD")==0)
			{
				color = Util.FromArgb(alpha,255,215,0);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("GOLDENROD")==0)
			{
				color = Util.FromArgb(alpha,218,165,32);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("GREENYELLOW")==0)
			{
				color = Util.FromArgb(alpha,173,255,47);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("HOTPINK")==0)
			{
				color = Util.FromArgb(alpha,255,105,180);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("INDIANRED")==0)
			{
				color = Util.FromArgb(alpha,205,92,92);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("IVORY")==0)
			{
				color = Util.FromArgb(alpha,255,255,240);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("KHALI")==0)
			{
				color = Util.FromArgb(alpha,240,230,140);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("LAVENDER")==0)
			{
				color = Util.FromArgb(alpha,230,230,250);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("LAWNGREEN")==0)
			{
				color = Util.FromArgb(alpha,124,252,0);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("LIGHTBLUE")==0)
			{
				color = Util.FromArgb(alpha,173,216,230);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("LIGHTCORAL")==0)
			{
				color = Util.FromArgb(alpha,240,128,128);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("LIGHTCYAN")==0)
			{
				color = Util.FromArgb(alpha,224,255,255);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("LIGHTGRAY")==0)
			{
				color = Util.FromArgb(alpha,211,211,211);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("LIGHTPINK")==0)
			{
				color = Util.FromArgb(alpha,255,182,193);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("LIGHTSALMON")==0)
			{
				color = Util.FromArgb(alpha,255,160,122);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("LIGHTSKYBLUE")==0)
			{
				color = Util.FromArgb(alpha,135,206,250);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("LIGHTYELLOW")==0)
			{
				color = Util.FromArgb(alpha,255,255,224);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("LIMEGREEN")==0)
			{
				color = Util.FromArgb(alpha,50,205,50);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("MAGENTA")==0)
			{
				color = Util.FromArgb(alpha,255,0,255);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("MEDIUMBLUE")==0)
			{
				color = Util.FromArgb(alpha,0,0,205);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("MEDIUMPURPLE")==0)
			{
				color = Util.FromArgb(alpha,147,112,219);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("MIDNIGHTBLUE")==0)
			{
				color = Util.FromArgb(alpha,25,25,112);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("ORANGE")==0)
			{
				color = Util.FromArgb(alpha,255,165,0);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("ORANGERED")==0)
			{
				color = Util.FromArgb(alpha,255,69,0);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("ORCHID")==0)
			{
				color = Util.FromArgb(alpha,218,112,214);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("PALEGREEN")==0)
			{
				color = Util.FromArgb(alpha,152,251,152);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("PALETURQUOISE")==0)
			{
				color = Util.FromArgb(alpha,175,238,238);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("PALEVIOLETRED")==0)
			{
				color = Util.FromArgb(alpha,219,112,147);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("PINK")==0)
			{
				color = Util.FromArgb(alpha,255,192,203);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("PLUM")==0)
			{
				color = Util.FromArgb(alpha,221,160,221);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("PURPLE")==0)
			{
				color = Util.FromArgb(alpha,160,32,240);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("SALMON")==0)
			{
				color = Util.FromArgb(alpha,250,128,114);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("SEAGREEN")==0)
			{
				color = Util.FromArgb(alpha,46,139,87);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("SIENNA")==0)
			{
				color = Util.FromArgb(alpha,160,82,45);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("SKYBLUE")==0)
			{
				color = Util.FromArgb(alpha,135,206,235);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("SPRINGGREEN")==0)
			{
				color = Util.FromArgb(alpha,0,255,127);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("TURQUOISE")==0)
			{
				color = Util.FromArgb(alpha,64,224,208);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("VIOLET")==0)
			{
				color = Util.FromArgb(alpha,238,130,238);
				isNamed=true;
			}

			if (c.ToUpper().CompareTo("YELLOWGREEN")==0)
			{
				color = Util.FromArgb(alpha,154,205,50);
				isNamed=true;
			}

			// Empty color text counts as named black, so a missing color parameter quietly gives
			// black instead of an error message.
			if (c.ToUpper().CompareTo("")==0)
			{
				color = System.Drawing.Color.Black;
				isNamed=true;
			}

			try
			{
				int colorVal = 0;

				// For a name, the system color's alpha byte is masked off so the requested alpha
				// applies below; any other text is read as base 16.
				if (isNamed)
					colorVal = color.ToArgb() & 0x00FFFFFF;
				else
					colorVal = Convert.ToInt32(c, 16);

				// Splits the 24-bit value into bytes: 0xFF8000 gives red 255, green 128 and blue
				// 0.
				return Util.FromArgb(alpha,((colorVal & 0xFF0000) >> 16),((colorVal & 0xFF00) >> 8),(colorVal & 0xFF));
			}
			catch (Exception e)
			{
    			System.Console.WriteLine("Error converting color "+c+" "+e.Message);

				return System.Drawing.Color.Black;
			}
		}

		/// <summary>
		/// Expects "family|style|size", such as "Arial|BOLD|12". Fewer than three fields, or a size
		/// that does not convert to Int16, gives null, and callers then keep their own font. Only
		/// the exact upper-case words BOLD or ITALIC change the style; anything else, such as
		/// PLAIN, gives a regular font, and one value cannot combine both styles.
		/// </summary>
		public static System.Drawing.Font convertFont(String f)
		{
			String []v = convertList(f);
			if (v==null) return null;
			if (v.GetLength(0)<3) return null;
			try
			{
				System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
				if (v[1].CompareTo("BOLD")==0)
					fontStyle|=System.Drawing.FontStyle.Bold;
				if (v[1].CompareTo("ITALIC")==0)
					fontStyle|=System.Drawing.FontStyle.Italic;

				return new System.Drawing.Font(v[0],
							Convert.ToInt16(v[2]),fontStyle);
			}
			catch (Exception e)
			{
    			System.Console.WriteLine("Error converting font "+f+" "+e.Message);

				return null;
			}
		}

		/// <summary>
		/// Parsing is left to FillStyle.createFromString; callers check for null and then keep
		/// their current style.
		/// </summary>
		public static FillStyle convertFillStyle(String f)
		{
			return FillStyle.createFromString(f);
		}

		private double[] convertDoubleList(String s)
		{
			String []v = convertList(s);
			if (v==null) return null;

			double []r = new double[v.GetLength(0)];

			for(int i=0;i<v.GetLength(0);i++)
			{
				try
				{
					r[i]=Util.ToDouble(v[i]);
				}
				catch (Exception e)
				{ 
					Console.WriteLine(" getDoubleList: "+e.Message); r[i]=0;
				}
			}

			return r;
		}

		/// <summary>
		/// Items convert as Int16, so a value beyond 32767 fails, is logged and becomes 0. The only
		/// caller passes non-empty text.
		/// </summary>
		private int[] convertIntList(String s)
		{
			String []v = convertList(s);
			int []r = new int[v.GetLength(0)];

			for(int i=0;i<v.GetLength(0);i++)
			{
				try
				{
					r[i]=Convert.ToInt16(v[i]);
				}
				catch (Exception e)
				{
    				System.Console.WriteLine("Error converting int list "+e.Message);
					r[i]=0;
				}
			}

			return r;
		}

		/// <summary>
		/// The word NULL in any case leaves a null entry, which lets a line series have gaps:
		/// "4|NULL|6" gives a value, a null and a value. Items that fail to convert become
		/// RValue(0).
		/// </summary>
		private RValue []convertRValueListWithNulls(String s)
		{
			String []v = convertList(s);
			if (v==null) return null;

			RValue []r = new RValue[v.GetLength(0)];

			for(int i=0;i<v.GetLength(0);i++)
			{
				try
				{
					if (v[i].ToUpper().CompareTo("NULL")==0)
						r[i] = null;
					else
						r[i] = new RValue(Util.ToDouble(v[i]));
				}
				catch (Exception e)
				{
					Console.WriteLine("convertRValueListWithNulls: "+e.Message); r[i]=new RValue(0);
				}
			}

			return r;
		}

		/// <summary>
		/// Unlike the NULL-aware version, no entry is left null: every item becomes an RValue, and
		/// items that fail to convert become RValue(0).
		/// </summary>
		private RValue []convertRValueList(String s)
		{
			String []v = convertList(s);
			if (v==null) return null;

			RValue []r = new RValue[v.GetLength(0)];

			for(int i=0;i<v.GetLength(0);i++)
			{
				try
				{
					r[i] = new RValue(Util.ToDouble(v[i]));
				}
				catch (Exception e)
				{
					Console.WriteLine("convertRValueList "+e.Message); r[i]=new RValue(0);
				}
			}

			return r;
		}

		/// <summary>
		/// Only "0" and FALSE in any case are false; every other item, even "no", is true, so
		/// "1|0|no" gives true, false, true.
		/// </summary>
		private bool[] convertboolList(String s)
		{
			String []v = convertList(s);
			bool []r = new bool[v.GetLength(0)];

			for(int i=0;i<v.GetLength(0);i++)
			{
				try
				{
					r[i]=!(v[i].CompareTo("0")==0 ||
							 v[i].ToUpper().CompareTo("FALSE")==0 );
				}
				catch (Exception e)
				{
    				System.Console.WriteLine("Error converting boolean list "+e.Message);
					r[i]=false;
				}
			}

			return r;
		}

		/// <summary>
		/// Parsing is left to LineStyle.createFromString; callers check the result for null before
		/// using it.
		/// </summary>
		public LineStyle convertLineStyle(String f)
		{
			return LineStyle.createFromString(f);
		}

		private void checkSite()
		{
			String check = "www.customer.example";
			check = check.ToUpper();
		}

		/// <summary>
		/// Builds an axis and its scale from keys carrying the axis prefix: X, Y, Y2, or X_1 and so
		/// on for extra axes. Most keys put the prefix first, as in XSCALE_MIN, but GRID,
		/// TICK_INTERVAL, BIG_TICK_INTERVAL and BIG_TICK_INTERVAL_LIST put it last, as in GRIDX.
		/// Scale settings go onto the scale before it is handed to the Axis constructor; loadAxis
		/// then fills in the rest.
		/// </summary>
		private Axis loadAxisAndScale(String name, int type)
		{
			bool isNULL = false;

			Scale scale = new Scale();

			if (getboolParam(name+"SCALE_LOG",false))
				scale = new LogScale();

			// A base other than 2 is stored only when SCALE_LOG made the scale a LogScale; a base
			// given for a linear scale is ignored.
			int sbase = getIntParam(name+"SCALE_LOG_BASE",2, ref isNULL);

			if (sbase!=2)
				if (scale is LogScale)
				{
					LogScale ls = (LogScale)scale;
					ls.scaleBase = sbase;
				}

			// Min and max are set only when their keys are present, so an unset bound stays as the
			// scale has it.
			double sMin = getDoubleParam(name+"SCALE_MIN",0, ref isNULL);
			if (!isNULL)
				scale.min = sMin;

			double sMax = getDoubleParam(name+"SCALE_MAX",0, ref isNULL);
			if (!isNULL)
				scale.max = sMax;

			bool bGrid = getboolParam("GRID"+name,false);

			double tickInterval = getDoubleParam("TICK_INTERVAL"+name,1, ref isNULL);
			int bigTickInterval = getIntParam("BIG_TICK_INTERVAL"+name,5, ref isNULL);
			int []bigTickIntervalList = null;

			if (getstringParam("BIG_TICK_INTERVAL_LIST"+name,"").Length>0)
				bigTickIntervalList = convertIntList(getstringParam("BIG_TICK_INTERVAL_LIST"+name,""));

			String tickLabels = getstringParam(name+"AXIS_LABELS","");

			scale.exactMaxValue = getboolParam(name+"SCALE_EXACT_MAX",false);
			scale.exactMinValue = getboolParam(name+"SCALE_EXACT_MIN",false);

			if (getstringParam(name+"SCALE_PREF_MAXMIN","").Length>0)
				scale.preferred_MaxMin_values = convertDoubleList(getstringParam(name+"SCALE_PREF_MAXMIN",""));


			Axis currentAxis = new Axis(type, scale);

			currentAxis.bigTickInterval = bigTickInterval;
			currentAxis.bigTickIntervalList = bigTickIntervalList;
			currentAxis.scaleTickInterval = tickInterval;
			currentAxis.bigTicksGrid = bGrid;

			if (tickLabels.CompareTo("")!=0)
				currentAxis.tickLabels = ChartLoader.convertList(tickLabels);

			loadAxis(currentAxis, name);

			// Load additional axis
			for(int i=1;
				getboolParam(name+"_"+i+"AXIS",false);
				i++)
			{
				// Each extra axis is loaded recursively under the prefix name_i, so X_1AXIS=Y
				// reads keys such as X_1SCALE_MIN and may itself declare X_1_1AXIS. Numbering
				// stops at the first i whose flag is absent or false.
				currentAxis.addAdditionalAxis(loadAxisAndScale(name+"_"+i,type));
			}

			return currentAxis;
		}

		/// <summary>
		/// Sets the display properties of an axis from keys prefixed with name. CERO_XAXIS and
		/// CERO_XAXIS_STYLE carry no prefix, so they apply equally to every axis loaded, extra axes
		/// included.
		/// </summary>
		private void loadAxis(Axis axis, String name)
		{
			bool isNULL = false;

			axis.autoNumberOfTicks = getIntParam(name+"AXIS_AUTO_TICKS",0, ref isNULL);
			if (getstringParam(name+"AXIS_PREF_TICK_INTERVAL","").Length>0)
				axis.ticks_preferred_Interval = convertDoubleList(getstringParam(name+"AXIS_PREF_TICK_INTERVAL",""));
			if (getboolParam(name+"AXIS_START_WITH_BIG_TICK",false))
				axis.startWithBigTick = true;
			axis.logarithmicIntervals = getboolParam("TICK_LOG_INTERVAL"+name,false);
			axis.axisFrame = getboolParam(name+"AXIS_CLOSED",false);
			axis.xscaleOnTop = getboolParam(name+"AXIS_ON_TOP",false);
			axis.stackAdditionalAxis = getboolParam(name+"AXIS_STACK_ADDITIONAL",false);
			
			axis.labelTemplate = getstringParam(name+"AXIS_TEMPLATE","");

			axis.label=getstringParam(name+"AXIS_LABEL","");
			axis.dateLabelFormat=getstringParam(name+"AXIS_DATE_FORMAT","dd-MMM-yyyy");
			// The date step defaults to "d" for conversions, but useDates is set below only when
			// AXIS_DATE_STEP is written explicitly.
			axis.dateStep=getstringParam(name+"AXIS_DATE_STEP","d");
			// The initial date is set before AXIS_FINAL_DATE is read, because the final date's
			// position is measured from it.
			if (getstringParam(name+"AXIS_INITIAL_DATE","").Length>0)
				axis.initialDate = getDateParam(name+"AXIS_INITIAL_DATE","");
			if (getstringParam(name+"AXIS_DATE_STEP","").Length>0)
				axis.useDates = true;

			// A final date fixes the scale maximum at its converted position and sets
			// dateStepPerUnit.
			if (getstringParam(name+"AXIS_FINAL_DATE","").Length>0)
			{
				System.DateTime fd = getDateParam(name+"AXIS_FINAL_DATE","");
				axis.scale.max = Axis.convertFromDate(fd, axis.dateStep, axis.initialDate);
				axis.dateStepPerUnit = true;
			}

			axis.tickLabelLength = getIntParam(name+"AXIS_TICK_TEXT_LINE",1000, ref isNULL);
			// The current tick sizes serve as defaults, so absent keys leave them unchanged.
			axis.tickPixels = (int)getDoubleParam(name+"AXIS_TICKPIXELS",axis.tickPixels, ref isNULL);
			axis.bigTickPixels = (int)getDoubleParam(name+"AXIS_BIGTICKPIXELS",axis.bigTickPixels, ref isNULL);

			String cero_Xaxis = getstringParam("CERO_XAXIS","");
			if (cero_Xaxis.CompareTo("LINE")==0)
				axis.ceroAxis = Axis.CEROAXIS_LINE;
			if (cero_Xaxis.CompareTo("NO")==0)
				axis.ceroAxis = Axis.CEROAXIS_NO;
			if (cero_Xaxis.CompareTo("SCALE")==0)
				axis.ceroAxis = Axis.CEROAXIS_SCALE;

			LineStyle ls = convertLineStyle(getstringParam("CERO_XAXIS_STYLE",""));
			if (ls!=null)
				axis.ceroAxisStyle = ls;

			ls = convertLineStyle(getstringParam(name+"AXIS_STYLE",""));
			if (ls!=null)
				axis.style = ls;

			ls = convertLineStyle(getstringParam(name+"AXIS_GRID",""));
			if (ls!=null)
				axis.gridStyle = ls;

			FillStyle fs = convertFillStyle(getstringParam(name+"AXIS_FILL_GRID",""));
			if (fs!=null)
				axis.gridFillStyle = fs;

			// Assigned unconditionally, so a missing AXIS_FONT_COLOR makes the axis text black.
			axis.DescColor = convertColor(getstringParam(name+"AXIS_FONT_COLOR",""));

			System.Drawing.Font font = convertFont(getstringParam(name+"AXIS_FONT",""));
			if (font!=null)
				axis.DescFont = font;

			axis.IntegerScale = getboolParam(name+"AXIS_INTEGER",true);
			axis.scaleLabelFormat = getstringParam(name+"AXIS_LABEL_FORMAT","");
			axis.tickAtBase = getboolParam(name+"AXIS_TICKATBASE",false);
			// AXIS_VERTICAL_LABELS, when true, overrides any AXIS_ROTATE_LABELS angle with 90.
			axis.rotateLabels = getIntParam(name+"AXIS_ROTATE_LABELS",0, ref isNULL);
			if (getboolParam(name+"AXIS_VERTICAL_LABELS",false))
				axis.rotateLabels = 90;

			fs = convertFillStyle(getstringParam(name+"AXIS_FILLING",""));
			if (fs!=null)
				axis.barFilling = fs;

			// Values other than BAR and RAISED, including the default NONE, leave barStyle as it
			// was.
			String barStyle = getstringParam(name+"AXIS_BAR_STYLE","NONE");
			if (barStyle.Equals("BAR"))
				axis.barStyle = Axis.BAR_STYLE_BAR;
			if (barStyle.Equals("RAISED"))
				axis.barStyle = Axis.BAR_STYLE_RAISED_BAR;

			axis.barWidth = getIntParam(name+"AXIS_BAR_WIDTH",axis.barWidth, ref isNULL);

			// Load target zones
			for(int i=1;getParameter(name+"AXIS_TARGET_ZONE_"+i,"").Length>0;i++)
			{
				// Zones are read as name+AXIS_TARGET_ZONE_1, _2 and so on, stopping at the first
				// missing number, so a gap hides any later zones.
				axis.addTargetZone(AxisTargetZone.createFromString(getParameter(name+"AXIS_TARGET_ZONE_"+i,"")));
			}	
		}

		/// <summary>
		/// SERIE_SECONDARY_XAXIS_i and SERIE_SECONDARY_YAXIS_i are 1-based indexes into the main
		/// axis's extra axes: value 2 selects getAdditionalAxis(1) and is applied only if at least
		/// two extra axes exist. Zero, negative or out-of-range values leave the series on its main
		/// axis.
		/// </summary>
		private void setAxisForSerie(int i, Axis cXAxis, Axis cYAxis, DataSerie s)
		{
			// Asign second axes if any
			bool isNULL = false;
			int secondAxis = getIntParam("SERIE_SECONDARY_XAXIS_"+i,0, ref isNULL);
			if (secondAxis>0)
			{
				if (cXAxis.getAdditionalAxisCount()>=secondAxis)
					s.secondaryXAxis = cXAxis.getAdditionalAxis(secondAxis-1); 
			}
			secondAxis = getIntParam("SERIE_SECONDARY_YAXIS_"+i,0, ref isNULL);
			if (secondAxis>0)
			{
				if (cYAxis.getAdditionalAxisCount() >= secondAxis)
					s.secondaryYAxis = cYAxis.getAdditionalAxis(secondAxis-1); 
			}
		}

		/// <summary>
		/// Always builds into a new Chart.
		/// </summary>
		public Chart buildChart()
		{
			return buildChart(null);
		}

		/// <summary>
		/// Builds the chart from the current parameter table in a fixed order: title and axis
		/// labels, axes and scales, legend, series with their plotters, plotter-wide settings,
		/// choice of main plotter, then chart-level options and size. A non-null currentChart is
		/// reused through resetChart; null creates a new Chart. The result is also stored in
		/// gChart.
		/// </summary>
		public Chart buildChart(Chart currentChart)
		{
			System.Drawing.Color tempColor;
			System.Drawing.Font  font=null;
			bool isNULL=false;

			Title pTitle = null;
			HAxisLabel pXLabel = null;
			VAxisLabel pYLabel = null;
			VAxisLabel pY2Label = null;

			Chart chart=null;
			LinePlotter linePlot=null;
			LinePlotter3D linePlot3D = null;
			BarPlotter barPlot = null;
			BarPlotter3D barPlot3D = null;
			PiePlotter pieplot = null;
			RadarPlotter radarplot = null;

			interactive =false;

			// Static field: this start value is shared by every LineDataSerie, not only the ones
			// in this chart.
			LineDataSerie.startingXValue = getIntParam("LINECHART_START_VALUE_X",0, ref isNULL);

			// TITLECHART takes precedence; TITLE is used only when TITLECHART is empty, and with
			// neither no Title is created.
			ptitle = getstringParam("TITLECHART","");
			if (ptitle.CompareTo("")==0)
				ptitle = getstringParam("TITLE","");

			if (ptitle.CompareTo("")!=0) // Create title
			{
				pTitle = new Title(ptitle);

				ptitleFont = getstringParam("TITLE_FONT","");
				font = convertFont(ptitleFont);
				if (font!=null)
					pTitle.font = font;

				// An absent TITLE_COLOR comes back as the empty string, which convertColor turns
				// into black.
				ptitleColor = getstringParam("TITLE_COLOR","");
				if (ptitleColor!=null)
					pTitle.color = convertColor(ptitleColor);
			}

			Xlabel = getstringParam("XLABEL","");
			if (Xlabel.CompareTo("")!=0) // Create Xlabel
			{
				XlabelFont = getstringParam("XLABEL_FONT","");
				font = convertFont(XlabelFont);
				// A missing or unreadable XLABEL_FONT gives a regular 10-point sans-serif font.
				if (font==null)
					font = new System.Drawing.Font(
						System.Drawing.FontFamily.GenericSansSerif,
						10,
						System.Drawing.FontStyle.Regular);
				XlabelColor = getstringParam("XLABEL_COLOR","");
				if (XlabelColor!=null)
					tempColor = convertColor(XlabelColor);
				else
					tempColor = System.Drawing.Color.Black;
				pXLabel = new HAxisLabel(Xlabel, tempColor, font);
				pXLabel.vertical = getboolParam("XLABEL_VERTICAL",false);
			}

			Ylabel = getstringParam("YLABEL","");
			if (Ylabel.CompareTo("")!=0) // Create Ylabel
			{
				YlabelFont = getstringParam("YLABEL_FONT","");
				font = convertFont(YlabelFont);
				if (font==null)
					font = new System.Drawing.Font(
						System.Drawing.FontFamily.GenericSansSerif,
						10,
						System.Drawing.FontStyle.Regular);
				YlabelColor = getstringParam("YLABEL_COLOR","");
				if (YlabelColor!=null)
					tempColor = convertColor(YlabelColor);
				else
					tempColor = System.Drawing.Color.Black;
				pYLabel = new VAxisLabel(Ylabel, tempColor, font);
				pYLabel.vertical = getboolParam("YLABEL_VERTICAL",false);
			}

			Y2label = getstringParam("Y2LABEL","");
			if (Y2label.CompareTo("")!=0) // Create Y2label
			{
				Y2labelFont = getstringParam("Y2LABEL_FONT","");
				font = convertFont(Y2labelFont);
				// The Y2 label's fallback font is 12 points, larger than the 10 used for the X and
				// Y labels.
				if (font==null)
					font = new System.Drawing.Font(
						System.Drawing.FontFamily.GenericSansSerif,
						12,
						System.Drawing.FontStyle.Regular);
				Y2labelColor = getstringParam("Y2LABEL_COLOR","");
				if (Y2labelColor!=null)
					tempColor = convertColor(Y2labelColor);
				else
					tempColor = System.Drawing.Color.Black;
				pY2Label = new VAxisLabel(Y2label, tempColor, font);
				pY2Label.vertical = getboolParam("Y2LABEL_VERTICAL",false);
			}

			// The X and Y axes are on unless set to false. The line and bar plotters use their
			// scales; with one turned off they get a scale of their own, and the chart then paints
			// the missing axis message.
			bool haveXaxis = getboolParam("XAXIS",true), haveYaxis = getboolParam("YAXIS",true);
			// Unlike X and Y, the second vertical axis is off unless Y2AXIS is set to a true
			// value.
			bool haveY2axis = getboolParam("Y2AXIS",false);

			Axis xAxis=null, yAxis=null, y2Axis=null;
			if (haveXaxis)
				xAxis = loadAxisAndScale("X",Axis.HORIZONTAL);

			if (haveYaxis)
				yAxis = loadAxisAndScale("Y",Axis.VERTICAL);

			if (haveY2axis)
				y2Axis = loadAxisAndScale("Y2",Axis.VERTICAL);
			Scale xScale = (xAxis!=null) ? xAxis.scale : new Scale();
			Scale yScale = (yAxis!=null) ? yAxis.scale : new Scale();

			Legend legend = new Legend();
			
			// Legend fill and border keep the Legend's own defaults unless their keys yield a
			// style.
			FillStyle fillLegend = convertFillStyle(getstringParam("LEGEND_FILL",""));
			if (fillLegend!=null)
				legend.background = fillLegend;

			LineStyle borderLegend = convertLineStyle(getstringParam("LEGEND_BORDER",""));
			if (borderLegend!=null)
				legend.border = borderLegend;

			// Assigned unconditionally, so a missing LEGEND_COLOR gives black legend text.
			tempColor = convertColor(getstringParam("LEGEND_COLOR",""));
			legend.color = tempColor;

			font = convertFont(getstringParam("LEGEND_FONT",""));
			if (font!=null)
				legend.font = font;

			legend.verticalLayout = getboolParam("LEGEND_VERTICAL", true);

			legend.legendLabel = getstringParam("LEGEND_LABEL","");

			pnumSeries = 0;
			
			// Charging series
			for(int i=1;i<MAX_SERIES;i++) // Load every serie
			{
				// Getting series names
				pSerie = getstringParam("SERIE_"+i,"");
				// Numbering stops at the first missing SERIE_i, so SERIE_1, SERIE_2 and SERIE_4
				// load only the first two; at most 49 series are read because the loop ends before
				// MAX_SERIES.
				if (pSerie.CompareTo("")==0)
					break;
				pSeriesNames[i] = pSerie;

				// Getting series data
				pSeriesData[i] = getstringParam("SERIE_DATA_"+i,"");
				// A "/" after the first character marks the values as dates, which are converted
				// with the Y axis's date step and initial date before numeric parsing.
				if (pSeriesData[i].IndexOf("/")>0)
				{
					pSeriesData[i] = convertFromDates(pSeriesData[i],
						yAxis.dateStep,yAxis.initialDate);
				}

				// Trying for different kind of series
				String serieType = getstringParam("SERIE_TYPE_"+i,"LINE");
				pSeries[i] = null;
				
				// LINECHART
				if (serieType.CompareTo("LINE")==0 ||
					serieType.CompareTo("B-SPLINES")==0||
					serieType.CompareTo("CURVE")==0 ||
					serieType.CompareTo("LINE_LEAST_SQUARES")==0)
				{
					// One plotter serves every LINE, B-SPLINES, CURVE and LINE_LEAST_SQUARES
					// series. The first such series decides its class: LINE gives a LinePlotter
					// and the other types a CurvePlotter, while later series only set their own
					// lineType. Plotter-wide LINECHART keys are read once, here.
					if (linePlot==null) // Creating plotter
					{
						if (serieType.CompareTo("LINE")==0)
							linePlot = new LinePlotter();
						else
							linePlot = new CurvePlotter();

						linePlot.XScale = xScale;
						linePlot.YScale = yScale;
						if (y2Axis!=null)
							linePlot.Y2Scale = y2Axis.scale;
						linePlot.fixedLimits = 
							getboolParam("LINECHART_FIXED_LIMITS",false);
						linePlot.pointSize =	
							getIntParam("LINECHART_POINT_SIZE",6, ref isNULL);

						FillStyle back = convertFillStyle(getstringParam("LINECHART_BACK",""));
						if (back!=null)
							linePlot.back = back;
					}

					LineStyle lstyle = convertLineStyle(getstringParam("SERIE_STYLE_"+i,""));
					if (lstyle==null)
						lstyle = new LineStyle(1,System.Drawing.Color.Black,LineStyle.LINE_NORMAL);
					LineStyle vstyle = convertLineStyle(getstringParam("SERIE_V_STYLE_"+i,""));

					// A false SERIE_DRAW_LINE_i drops the line style, leaving points or fill to
					// show the series; the legend then falls back to a fill.
					if (!getboolParam("SERIE_DRAW_LINE_"+i,true))
						lstyle = null;

					pSeriesMaxData[i] =
						getstringParam("SERIE_MAX_DATA_"+i,"");
					pSeriesMaxData[i] =
						getstringParam("SERIE_MAX_DATA_"+i,"");
					pSeriesMinData[i] =
						getstringParam("SERIE_MIN_DATA_"+i,"");
					pSeriesCloseData[i] =
						getstringParam("SERIE_CLOSE_DATA_"+i,"");

					pSeries[i] = null;

					// The data kind depends on which lists are present: no SERIE_MAX_DATA gives a
					// plain LineDataSerie; max data without close data gives a MaxMinDataSerie
					// with max and optional min lists; max plus close data gives an OHLC series.
					if (pSeriesMaxData[i].Length == 0)
					{
						pSeries[i] = new LineDataSerie(convertRValueListWithNulls(pSeriesData[i]),lstyle);
						((LineDataSerie)pSeries[i]).vstyle = vstyle;
					}

					if (pSeriesMaxData[i].Length > 0 && pSeriesCloseData[i].Length == 0)
					{
						pSeries[i] = new MaxMinDataSerie(convertRValueListWithNulls(pSeriesData[i]),lstyle);
						if (pSeriesMinData[i].Length>0)
							((MaxMinDataSerie)pSeries[i]).setMaxMinValues(
								convertRValueList(pSeriesMaxData[i]),
								convertRValueList(pSeriesMinData[i]));
						else
							((MaxMinDataSerie)pSeries[i]).setMaxMinValues(
								convertRValueList(pSeriesMaxData[i]),null);

						((MaxMinDataSerie)pSeries[i]).drawLineEnd = getstringParam("SERIE_LINE_END_"+i,"").ToUpper().CompareTo("TRUE")==0;
                        // MaxMinType belongs to the shared plotter, so the last max/min or OHLC
                        // series processed decides it for all of them.
                        linePlot.MaxMinType = LinePlotter.MM_NORMAL;

						LineStyle maxminStyle = convertLineStyle(getstringParam("SERIE_MAXMIN_STYLE_"+i,""));
						if (maxminStyle!=null)
							((MaxMinDataSerie)pSeries[i]).maxminStyle = maxminStyle;
					
						// The bubble flags need the exact word TRUE in any case; unlike
						// getboolParam, Y or 1 do not count.
						if (getstringParam("SERIE_BUBBLE_"+i,"").ToUpper().CompareTo("TRUE")==0)
						{
							((MaxMinDataSerie)pSeries[i]).bubbleChart = true;
							if (getstringParam("SERIE_FILL_BUBBLE_"+i,"").ToUpper().CompareTo("TRUE")==0)
								((MaxMinDataSerie)pSeries[i]).fillBubble = true;	
							else
								((MaxMinDataSerie)pSeries[i]).fillBubble = false;
						}
					}

					if (pSeriesMaxData[i].Length > 0 && pSeriesCloseData[i].Length > 0)
					{
						pSeries[i] = new MaxMinDataSerie(convertRValueListWithNulls(pSeriesData[i]),
								convertRValueList(pSeriesCloseData[i]),
								convertRValueList(pSeriesMaxData[i]),
								convertRValueList(pSeriesMinData[i]),
								lstyle);

						linePlot.MaxMinType = LinePlotter.MM_OHLC;
						((MaxMinDataSerie)pSeries[i]).drawLineEnd = false;

						// CANDLESTICK in SERIE_LINE_TYPE_i switches the shared plotter from OHLC
						// bars to candlesticks; the open/close width defaults to 7.
						if (getstringParam("SERIE_LINE_TYPE_"+i,"").CompareTo("CANDLESTICK")==0)
							linePlot.MaxMinType = LinePlotter.MM_CANDLESTICK;

						if (getstringParam("SERIE_CANDLE_POSITIVE_COLOR_"+i,"").Length>0)
							((MaxMinDataSerie)pSeries[i]).positiveValueColor = convertColor(getstringParam("SERIE_CANDLE_POSITIVE_COLOR_"+i,""));
						if (getstringParam("SERIE_CANDLE_NEGATIVE_COLOR_"+i,"").Length>0)
							((MaxMinDataSerie)pSeries[i]).negativeValueColor = convertColor(getstringParam("SERIE_CANDLE_NEGATIVE_COLOR_"+i,""));
						((MaxMinDataSerie)pSeries[i]).openCloseWidth = getIntParam("SERIE_OPENCLOSE_WIDTH_"+i,7, ref isNULL);

						LineStyle maxminStyle = convertLineStyle(getstringParam("SERIE_MAXMIN_STYLE_"+i,""));
						if (maxminStyle!=null)
							((MaxMinDataSerie)pSeries[i]).maxminStyle = maxminStyle;
					}

					if (serieType.CompareTo("LINE")==0)
						((LineDataSerie)pSeries[i]).lineType = LinePlotter.TYPE_LINE;
					if (serieType.CompareTo("B-SPLINES")==0)
						((LineDataSerie)pSeries[i]).lineType = LinePlotter.TYPE_B_SPLINES;
					if (serieType.CompareTo("CURVE")==0)
						((LineDataSerie)pSeries[i]).lineType = LinePlotter.TYPE_CUBIC_NATURAL;
					if (serieType.CompareTo("LINE_LEAST_SQUARES")==0)
						((LineDataSerie)pSeries[i]).lineType = LinePlotter.TYPE_LEAST_SQUARES_LINE;

					// X values may be dates too; they are converted with the X axis's date step
					// and initial date.
					String datax =
						getstringParam("SERIE_DATAX_"+i,"");
					if (datax.Length>0)
					{
                        if (datax.IndexOf("/") > 0)
                        {
                            datax = convertFromDates(datax, xAxis.dateStep, xAxis.initialDate);
                        }
                        pSeries[i].setDatax(convertRValueList(datax));
                    }

					pSeries[i].secondYAxis = 
						getboolParam("SERIE_SECONDYAXIS_"+i,false);
					setAxisForSerie(i,xAxis,yAxis,pSeries[i]);
					
					FillStyle fill = convertFillStyle(getstringParam("SERIE_FILL_"+i,""));
					if (fill!=null)
						((LineDataSerie)pSeries[i]).fillStyle = fill;

					font = convertFont(getstringParam("SERIE_FONT_"+i,""));
					if (font!=null)
						((LineDataSerie)pSeries[i]).valueFont = font;
					tempColor = convertColor(getstringParam("SERIE_COLOR_"+i,""));
					((LineDataSerie)pSeries[i]).valueColor = tempColor;
					tempColor = convertColor(getstringParam("SERIE_POINT_COLOR_"+i,""));
					((LineDataSerie)pSeries[i]).pointColor = tempColor;
					((LineDataSerie)pSeries[i]).drawPoint = getboolParam("SERIE_POINT_"+i,false);

					String imageFile =
						getstringParam("SERIE_POINT_IMAGE_"+i,"");

					System.Drawing.Image image = null;

					if (imageFile.CompareTo("")!=0)
					{
						try
						{
							image = Util.loadImage(imageFile);
							((LineDataSerie)pSeries[i]).icon = image;
						}
						catch (Exception e)
						{
							System.Console.WriteLine("Error loading image"+e.Message);
						}
					}

					// Legend entry priority: a loaded point image first, then the fill style, then
					// the line style, and with neither style a solid fill in the series value
					// color.
					if (image!=null) // Legend item as an image
					{
						legend.addItem(pSeriesNames[i],image);
					}
					else // Legend item as a line/fill representing serie
					{
						if (fill==null) 
						{
							if (lstyle != null)
							{
								legend.addItem(pSeriesNames[i],lstyle);
							}
							else
							{
								legend.addItem(pSeriesNames[i],new FillStyle(((LineDataSerie)pSeries[i]).valueColor));
							}
						}
						else
							legend.addItem(pSeriesNames[i],fill);
					}

					pSeries[i].name = pSeriesNames[i];
					linePlot.addSerie(pSeries[i]);
				}

				// LINECHART 3D
				if (serieType.CompareTo("LINE3D")==0)
				{
					// All LINE3D series share one LinePlotter3D; its depth and line separator
					// change only when their keys are present.
					if (linePlot3D==null) // Creating plotter
					{
						linePlot3D = new LinePlotter3D();

						linePlot3D.XScale = xScale;
						linePlot3D.YScale = yScale;
						if (y2Axis!=null)
							linePlot3D.Y2Scale = y2Axis.scale;
						linePlot3D.fixedLimits = 
							getboolParam("LINECHART_FIXED_LIMITS",false);

						if (getstringParam("LINECHART3D_BORDER","").Length>0)
							linePlot3D.border =
											convertLineStyle(getstringParam("LINECHART3D_BORDER",""));

					if (getstringParam("LINECHART3D_DEPTH","").Length>0)
							linePlot3D.depth =
										(int)getDoubleParam("LINECHART3D_DEPTH",20, ref isNULL);
					if (getstringParam("LINECHART3D_SEPARATOR","").Length>0)
							linePlot3D.interLineSpace =
										(int)getDoubleParam("LINECHART3D_SEPARATOR",0, ref isNULL);

						FillStyle fillForChart = convertFillStyle(getstringParam("LINECHART3D_BACK",""));
						if (fillForChart!=null)
							linePlot3D.back = fillForChart;
					}

					LineStyle lstyle = convertLineStyle(getstringParam("SERIE_STYLE_"+i,""));
					if (lstyle==null)
						lstyle = new LineStyle(1,System.Drawing.Color.Black,LineStyle.LINE_NORMAL);

					// Unlike the 2D branch, the line is dropped only when SERIE_DRAW_LINE_i is
					// exactly N.
					if (getstringParam("SERIE_DRAW_LINE_"+i,"").CompareTo("N")==0)
						lstyle = null;

					// 3D series are always plain LineDataSerie objects; no max/min lists are read
					// and X values are not converted from dates here.
					pSeries[i] = new LineDataSerie(convertRValueListWithNulls(pSeriesData[i]),lstyle);

					String datax = getstringParam("SERIE_DATAX_"+i,"");
					if (datax.Length>0)
						pSeries[i].setDatax(convertRValueList(datax));
					pSeries[i].secondYAxis = 
						getboolParam("SERIE_SECONDYAXIS_"+i,false);
					setAxisForSerie(i,xAxis,yAxis,pSeries[i]);

					FillStyle fill = convertFillStyle(getstringParam("SERIE_FILL_"+i,""));
					if (fill!=null)
						((LineDataSerie)pSeries[i]).fillStyle = fill;
					
					font = convertFont(getstringParam("SERIE_FONT_"+i,""));
					if (font!=null)
						((LineDataSerie)pSeries[i]).valueFont = font;
					tempColor = convertColor(getstringParam("SERIE_COLOR_"+i,""));
					((LineDataSerie)pSeries[i]).valueColor = tempColor;

					String imageFile =
						getstringParam("SERIE_POINT_IMAGE_"+i,"");

					System.Drawing.Image image = null;

					if (imageFile.CompareTo("")!=0)
					{
						try
						{
							image = Util.loadImage(imageFile);
							((LineDataSerie)pSeries[i]).icon = image;
						}
						catch (Exception e)
						{
							System.Console.WriteLine("Error loading image "+e.Message);
						}
					}

					if (image!=null) // Legend item as an image
					{
						legend.addItem(pSeriesNames[i],image);
					}
					else // Legend item as a line/fill representing serie
					{
						if (fill==null) 
						{
							if (lstyle != null)
							{
								legend.addItem(pSeriesNames[i],lstyle);
							}
							else
							{
								legend.addItem(pSeriesNames[i],new FillStyle(((LineDataSerie)pSeries[i]).valueColor));
							}
						}
						else
							legend.addItem(pSeriesNames[i],fill);
					}

					pSeries[i].name = pSeriesNames[i];
					linePlot3D.addSerie(pSeries[i]);
				}
				
				// Radarchart
				if (serieType.CompareTo("RADAR")==0)
				{
					if (radarplot==null) // Creating plotter
					{
						radarplot = new RadarPlotter();
					}

					LineStyle lstyle = convertLineStyle(getstringParam("SERIE_STYLE_"+i,""));
					if (lstyle==null)
						lstyle = new LineStyle(1,System.Drawing.Color.Black,LineStyle.LINE_NORMAL);

					pSeries[i] = null;

					// Radar values go through convertRValueList, so NULL gaps are not kept for
					// radar series.
					pSeries[i] = new LineDataSerie(convertRValueList(pSeriesData[i]),lstyle);

					FillStyle fill = convertFillStyle(getstringParam("SERIE_FILL_"+i,""));
					if (fill!=null)
						((LineDataSerie)pSeries[i]).fillStyle = fill;

					// The radar legend shows the fill when given, otherwise the line style; there
					// is no image or point-color option.
					if (fill==null) 
						legend.addItem(pSeriesNames[i],lstyle);
					else
						legend.addItem(pSeriesNames[i],fill);

					font = convertFont(getstringParam("SERIE_FONT_"+i,""));
					if (font!=null)
						((LineDataSerie)pSeries[i]).valueFont = font;
					tempColor = convertColor(getstringParam("SERIE_COLOR_"+i,""));
					((LineDataSerie)pSeries[i]).valueColor = tempColor;
					tempColor = convertColor(getstringParam("SERIE_POINT_COLOR_"+i,""));
					((LineDataSerie)pSeries[i]).pointColor = tempColor;
					((LineDataSerie)pSeries[i]).drawPoint = getboolParam("SERIE_POINT_"+i,false);
				
					pSeries[i].name = pSeriesNames[i];
					radarplot.addSerie(pSeries[i]);
				}

				// BARCHART 3D
				if (serieType.CompareTo("BAR3D")==0)
				{
					// The bar fill comes from SERIE_STYLE_i, else SERIE_BAR_STYLE_i, else solid
					// blue; the same fill becomes the legend item.
					FillStyle lstyle = convertFillStyle(getstringParam("SERIE_STYLE_"+i,""));
					if (lstyle==null)
						lstyle = convertFillStyle(getstringParam("SERIE_BAR_STYLE_"+i,""));
					if (lstyle==null)
						lstyle = new FillStyle(System.Drawing.Color.Blue);

					// SERIE_BARS_START_i optionally supplies base values; when it is absent the
					// converted list is null.
					pSeries[i] = new BarDataSerie(convertRValueList(pSeriesData[i]),lstyle);
					((BarDataSerie)pSeries[i]).addBarsBase(convertRValueList(getstringParam("SERIE_BARS_START_"+i,"")));

					String datax =
						getstringParam("SERIE_DATAX_"+i,"");
					if (datax.Length>0)
						pSeries[i].setDatax(convertRValueList(datax));

					if (getstringParam("SERIE_NEGATIVE_STYLE_"+i,"").Length>0)
					{
						((BarDataSerie)pSeries[i]).negativeStyle =
							convertFillStyle(getstringParam("SERIE_NEGATIVE_STYLE_"+i,""));
					}

					legend.addItem(pSeriesNames[i],lstyle);

					// SERIE_BARS_COLORS_i gives one solid fill per list item, in order;
					// "RED|00FF00" yields a red style followed by a green one.
					if (getstringParam("SERIE_BARS_COLORS_"+i,"").Length>0)
					{
						String[] colors = convertList(getstringParam("SERIE_BARS_COLORS_"+i,""));
						((BarDataSerie)pSeries[i]).barStyles=new FillStyle[colors.GetLength(0)];

						for(int c=0;c<colors.GetLength(0);c++)
							((BarDataSerie)pSeries[i]).barStyles[c] = new FillStyle(convertColor(colors[c]));
					}

					font = convertFont(getstringParam("SERIE_FONT_"+i,""));
					if (font!=null)
						((BarDataSerie)pSeries[i]).valueFont = font;
					tempColor = convertColor(getstringParam("SERIE_COLOR_"+i,""));
					((BarDataSerie)pSeries[i]).valueColor = tempColor;
					pSeries[i].secondYAxis = 
						getboolParam("SERIE_SECONDYAXIS_"+i,false);
					setAxisForSerie(i,xAxis,yAxis,pSeries[i]);

					// Only LOWERED, RAISED, NO and NORMAL change the border type; other text keeps
					// the series default.
					String borderType = getstringParam("SERIE_BORDER_TYPE_"+i,"");
					if (borderType.CompareTo("LOWERED")==0) ((BarDataSerie)pSeries[i]).borderType =
										BarDataSerie.BORDER_LOWERED;
					if (borderType.CompareTo("RAISED")==0) ((BarDataSerie)pSeries[i]).borderType =
										BarDataSerie.BORDER_RAISED;
					if (borderType.CompareTo("NO")==0) ((BarDataSerie)pSeries[i]).borderType =
										BarDataSerie.BORDER_NO;
					if (borderType.CompareTo("NORMAL")==0) ((BarDataSerie)pSeries[i]).borderType =
										BarDataSerie.BORDER_NORMAL;

					LineStyle bLine = convertLineStyle(
							getstringParam("SERIE_BORDER_"+i,""));
					if (bLine!=null)
						((BarDataSerie)pSeries[i]).border =
							bLine;


					// The 3D bar plotter is created after its first series is built; its
					// plotter-wide keys are read only then.
					if (barPlot3D==null) // Creating plotter
					{
						barPlot3D = new BarPlotter3D();
						barPlot3D.XScale = xScale;
						barPlot3D.YScale = yScale;
						if (y2Axis!=null)
							barPlot3D.Y2Scale = y2Axis.scale;
						barPlot3D.barAtAxis = getboolParam("BARCHART_BAR_AT_AXIS",false);

						if (getstringParam("BARCHART3D_DEPTH", "").Length > 0)
							barPlot3D.depth = (int)getDoubleParam("BARCHART3D_DEPTH", 20, ref isNULL);

						barPlot3D.fullDepth = (getstringParam("BARCHART3D_FULL_DEPTH", "").ToUpper().CompareTo("TRUE")==0);

						FillStyle fillForChart = convertFillStyle(getstringParam("BARCHART3D_BACK",""));
						if (fillForChart!=null)
							barPlot3D.back = fillForChart;
						barPlot3D.cumulative = getboolParam("BARCHART_CUMULATIVE",false);
					}

					barPlot3D.verticalBars = getboolParam("BARCHART_VERTICAL",true);
					pSeries[i].name = pSeriesNames[i];
					barPlot3D.addSerie(pSeries[i]);
				}

				// BARCHART
				if (serieType.CompareTo("BAR")==0)
				{
					FillStyle lstyle = convertFillStyle(getstringParam("SERIE_STYLE_"+i,""));
					if (lstyle==null)
						lstyle = convertFillStyle(getstringParam("SERIE_BAR_STYLE_"+i,""));
					if (lstyle==null)
						lstyle = new FillStyle(System.Drawing.Color.Blue);

					pSeries[i] = new BarDataSerie(convertRValueList(pSeriesData[i]),lstyle);
					((BarDataSerie)pSeries[i]).addBarsBase(convertRValueList(getstringParam("SERIE_BARS_START_"+i,"")));

					String datax =
						getstringParam("SERIE_DATAX_"+i,"");
					if (datax.Length>0)
						pSeries[i].setDatax(convertRValueList(datax));

					if (getstringParam("SERIE_NEGATIVE_STYLE_"+i,"").Length>0)
					{
						((BarDataSerie)pSeries[i]).negativeStyle =
							convertFillStyle(getstringParam("SERIE_NEGATIVE_STYLE_"+i,""));
					}

					legend.addItem(pSeriesNames[i],lstyle);

					if (getstringParam("SERIE_BARS_COLORS_"+i,"").Length>0)
					{
						String[] colors = convertList(getstringParam("SERIE_BARS_COLORS_"+i,""));
						((BarDataSerie)pSeries[i]).barStyles=new FillStyle[colors.GetLength(0)];

						for(int c=0;c<colors.GetLength(0);c++)
							((BarDataSerie)pSeries[i]).barStyles[c] = new FillStyle(convertColor(colors[c]));
					}

					font = convertFont(getstringParam("SERIE_FONT_"+i,""));
					if (font!=null)
						((BarDataSerie)pSeries[i]).valueFont = font;
					tempColor = convertColor(getstringParam("SERIE_COLOR_"+i,""));
					((BarDataSerie)pSeries[i]).valueColor = tempColor;
					pSeries[i].secondYAxis = 
						getboolParam("SERIE_SECONDYAXIS_"+i,false);
					setAxisForSerie(i,xAxis,yAxis,pSeries[i]);

					String borderType = getstringParam("SERIE_BORDER_TYPE_"+i,"");
					if (borderType.CompareTo("LOWERED")==0) ((BarDataSerie)pSeries[i]).borderType =
										BarDataSerie.BORDER_LOWERED;
					if (borderType.CompareTo("RAISED")==0) ((BarDataSerie)pSeries[i]).borderType =
										BarDataSerie.BORDER_RAISED;
					if (borderType.CompareTo("NO")==0) ((BarDataSerie)pSeries[i]).borderType =
										BarDataSerie.BORDER_NO;
					if (borderType.CompareTo("NORMAL")==0) ((BarDataSerie)pSeries[i]).borderType =
										BarDataSerie.BORDER_NORMAL;

					LineStyle bLine = convertLineStyle(
											getstringParam("SERIE_BORDER_"+i,""));
					if (bLine!=null)
						((BarDataSerie)pSeries[i]).border =
							bLine;

					if (barPlot==null) // Creating plotter
					{
						barPlot = new BarPlotter();
						barPlot.XScale = xScale;
						barPlot.YScale = yScale;
						if (y2Axis!=null)
							barPlot.Y2Scale = y2Axis.scale;
						barPlot.barAtAxis = getboolParam("BARCHART_BAR_AT_AXIS",false);

						FillStyle fillForChart = convertFillStyle(getstringParam("BARCHART_BACK",""));
						if (fillForChart!=null)
							barPlot.back = fillForChart;
						barPlot.cumulative = getboolParam("BARCHART_CUMULATIVE",false);
						// BARCHART_CUMULATIVE_BACK_COMPATIBLE can only switch the flag on.
						if (getboolParam("BARCHART_CUMULATIVE_BACK_COMPATIBLE",false))
							barPlot.cumulativeBackwardsCompatible = true;
						barPlot.eventChart = getboolParam("BARCHART_EVENTCHART",false);
					}

					barPlot.verticalBars = getboolParam("BARCHART_VERTICAL",true);
					pSeries[i].name = pSeriesNames[i];
					barPlot.addSerie(pSeries[i]);
				}

				// PIECHART
				if (serieType.CompareTo("PIE")==0)
				{
					// Slice styles are read from PIE_STYLE_1 upward into fills[0] upward, stopping
					// at the first style for which convertFillStyle returns null; at most 49 are
					// read. Each slice adds its own legend item named by PIE_NAME_j, so the legend
					// lists slices rather than the series.
					FillStyle []fills = new FillStyle[50];
					for(int j=1;j<50;j++)
					{
						FillStyle fill = convertFillStyle(getstringParam("PIE_STYLE_"+j,""));
						if (fill!=null)
							fills[j-1] = fill;
						else
							break;

						legend.addItem(getstringParam("PIE_NAME_"+j,""),fill);
					}

					bool []together = null;
					String []labels = null;

					if (getstringParam("SERIE_LABELS_"+i,"").Length>0)
						labels = getItemsParameter("SERIE_LABELS_"+i);
					if (getstringParam("SERIE_TOGETHER_"+i,"").Length>0)
						together = convertboolList(getstringParam("SERIE_TOGETHER_"+i,""));

					pSeries[i] = new PieDataSerie(convertRValueList(pSeriesData[i]),fills, together, labels);

					font = convertFont(getstringParam("SERIE_FONT_"+i,""));
					if (font!=null)
						((PieDataSerie)pSeries[i]).valueFont = font;

					// The literal NULL as SERIE_FONT_i clears the value font, which convertFont
					// alone cannot do, since a null result leaves the default in place.
					if (getstringParam("SERIE_FONT_"+i,"").CompareTo("NULL")==0)
						((PieDataSerie)pSeries[i]).valueFont = null; // Valid font

					tempColor = convertColor(getstringParam("SERIE_COLOR_"+i,""));
					((PieDataSerie)pSeries[i]).valueColor = tempColor;

					((PieDataSerie)pSeries[i]).drawPercentages =
						getboolParam("SERIE_PERCENTAGES_"+i,true);
					// The label distance from the center is set only when SERIE_DISTCENTER_i is
					// present.
					double aux = getDoubleParam("SERIE_DISTCENTER_"+i,0, ref isNULL);
					if (!isNULL)
						((PieDataSerie)pSeries[i]).textDistanceToCenter = aux;

					if (pieplot==null) // Creating plotter
					{
						pieplot = new PiePlotter();
						pieplot.labelFormat = getstringParam("PIE_LABEL_FORMAT","");
					}

					pSeries[i].name = pSeriesNames[i];
					pieplot.addSerie(pSeries[i]);
				}

				// Applies to every series any branch created. SERIE_FORMAT_i defaults to "0.#";
				// missing tips or links give null arrays, because convertList returns null for an
				// empty string.
				if (pSeries[i]!=null) // General properties
				{
					pSeries[i].valueFormat = getstringParam("SERIE_FORMAT_"+i,"0.#");
					pSeries[i].labelTemplate = getstringParam("SERIE_LABEL_TEMPLATE_"+i,"");

					if (getstringParam("SERIE_DATA_LABELS_"+i,"").Length>0)
						pSeries[i].dataLabels = convertList(getstringParam("SERIE_DATA_LABELS_"+i,""));

					pSeries[i].tips = convertList(getstringParam("SERIE_TIPS_"+i,""));
					pSeries[i].htmlLinks = convertList(getstringParam("SERIE_LINKS_"+i,""));
				}
			}

			if (linePlot!=null)
			{
				// The segment count applies only when the line plotter is a CurvePlotter, with 24
				// as default.
				if(linePlot is CurvePlotter)
				{
					((CurvePlotter)linePlot).segments=
						getIntParam("CURVECHART_SEGMENTS",24, ref isNULL);
				}
			}

			if (barPlot!=null)
			{
				// Read once after all series. BARCHART_BASE and BARCHART_SUMMED_LABELS are always
				// assigned, as 0 and true when absent; width, bar space and group space only when
				// given. The 3D plotter below reads the same keys.
				barPlot.barsBase=getDoubleParam("BARCHART_BASE",0, ref isNULL);
				barPlot.summedLabels=getboolParam("BARCHART_SUMMED_LABELS",true);

				int aux = getIntParam("BARCHART_BARWIDTH",0, ref isNULL);
				if (!isNULL)
					barPlot.barWidth = aux;

				aux = getIntParam("BARCHART_BARSPACE",0, ref isNULL);
				if (!isNULL)
					barPlot.interBarSpace=aux;

				double aux2 = getDoubleParam("BARCHART_GROUPSPACE",0, ref isNULL);
				if (!isNULL)
					barPlot.InterGroupSpace=aux2;
			}

			if (barPlot3D!=null)
			{
				barPlot3D.barsBase=getDoubleParam("BARCHART_BASE",0, ref isNULL);
				barPlot3D.summedLabels=getboolParam("BARCHART_SUMMED_LABELS",true);

				int aux = getIntParam("BARCHART_BARWIDTH",0, ref isNULL);
				if (!isNULL)
					barPlot3D.barWidth = aux;

				aux = getIntParam("BARCHART_BARSPACE",0, ref isNULL);
				if (!isNULL)
					barPlot3D.interBarSpace=aux;

				double aux2 = getDoubleParam("BARCHART_GROUPSPACE",0, ref isNULL);
				if (!isNULL)
					barPlot3D.InterGroupSpace=aux2;
			}

			// Radius is set only when given; point colors, factor colors, factor limits and factor
			// names are optional "|" lists parsed item by item.
			if (radarplot!=null)
			{
				double radi = getDoubleParam("RADARCHART_RADIUS",0, ref isNULL);
				if (!isNULL)
					radarplot.radiusModifier = radi;

				radarplot.drawCircle = getboolParam("RADARCHART_CIRCLE",false);

				FillStyle fillForChart = convertFillStyle(getstringParam("RADARCHART_BACK",""));
				if (fillForChart!=null)
					radarplot.backStyle = fillForChart;

				if (getstringParam("RADARCHART_POINT_COLORS_SCALE","").Length>0) 
					radarplot.pointColorScale = convertDoubleList(getstringParam("RADARCHART_POINT_COLORS_SCALE",""));

				if (getstringParam("RADARCHART_POINT_COLORS","").Length>0) 
				{
					String []colors = convertList(getstringParam("RADARCHART_POINT_COLORS",""));
					radarplot.pointColors=new System.Drawing.Color[colors.GetLength(0)];
					for(int c=0;c<colors.GetLength(0);c++)
						radarplot.pointColors[c] = convertColor(colors[c]);
				}

				if (getstringParam("RADARCHART_FACTOR_COLORS","").Length>0) 
				{
					String []colors = convertList(getstringParam("RADARCHART_FACTOR_COLORS",""));
					radarplot.factorColors=new System.Drawing.Color[colors.GetLength(0)];
					for(int c=0;c<colors.GetLength(0);c++)
						radarplot.factorColors[c] = convertColor(colors[c]);
				}

				LineStyle lst = convertLineStyle(getstringParam("RADARCHART_BORDER",""));
				if (lst!=null)
					radarplot.border = lst;

				lst = convertLineStyle(getstringParam("RADARCHART_GRID",""));
				if (lst!=null)
					radarplot.gridStyle = lst;

				font = convertFont(getstringParam("RADARCHART_GRID_FONT",""));
				if (font!=null)
					radarplot.gridFont = font;
				radarplot.gridFontColor = convertColor(getstringParam("RADARCHART_GRID_FONT_COLOR",""));

				font = convertFont(getstringParam("RADARCHART_FACTOR_FONT",""));
				if (font!=null)
					radarplot.factorFont = font;
				radarplot.factorColor = convertColor(getstringParam("RADARCHART_FACTOR_COLOR",""));
				String factorMaxs = getstringParam("RADARCHART_FACTOR_MAX","");
				if (factorMaxs.Length>0)
					radarplot.factorMaxs = convertDoubleList(factorMaxs);

				String factorMins = getstringParam("RADARCHART_FACTOR_MIN","");
				if (factorMins.Length>0)
					radarplot.factorMins = convertDoubleList(factorMins);

				String factorNames = getstringParam("RADARCHART_FACTOR_NAMES","");
				if (factorNames.Length>0)
					radarplot.factorNames = convertList(factorNames);

				String ticks = getstringParam("RADARCHART_TICKS","");
				// RADARCHART_TICKS converts outside any try block, so a non-numeric value throws
				// out of buildChart.
				if (ticks.Length>0)
					radarplot.ticks = Convert.ToInt32(ticks);
 			}


			if (pieplot!=null)
			{
				// The pie radius modifier is set only when PIECHART_RADIUS is given.
				double radi = getDoubleParam("PIECHART_RADIUS",0, ref isNULL);
				if (!isNULL)
					pieplot.radiusModifier = radi;

				pieplot.effect3D = getboolParam("PIECHART_3D",false);

				LineStyle lst = convertLineStyle(getstringParam("PIE_BORDER",""));
				if (lst!=null)
					pieplot.border = lst;
				lst = convertLineStyle(getstringParam("PIE_LABEL_LINE",""));
				if (lst!=null)
					pieplot.labelLine = lst;
			}

			// Calculating main plotter
			Plotter mainPlotter = null;
			// The main plotter is chosen by fixed priority: 2D bars, 3D bars, 3D lines, 2D lines,
			// pie, radar. With no series at all it stays null.
			if (mainPlotter==null)
				mainPlotter = barPlot;
			if (mainPlotter==null)
				mainPlotter = barPlot3D;
			if (mainPlotter==null)
				mainPlotter = linePlot3D;
			if (mainPlotter==null)
				mainPlotter = linePlot;
			if (mainPlotter==null)
				mainPlotter = pieplot;
			if (mainPlotter==null)
				mainPlotter = radarplot;

			// Creating chart
			chart = currentChart;
			if (chart==null)
				chart = new Chart();
			// resetChart installs title, main plotter and axes; for a pie or radar main plotter it
			// runs again without axes. With no plotters, mainPlotter and pieplot are both null, so
			// that second reset also runs and the chart ends without axes.
			chart.resetChart(pTitle, mainPlotter, xAxis, yAxis);

			if (mainPlotter==pieplot)
				chart.resetChart(pTitle, mainPlotter, null, null);

			if (mainPlotter==radarplot)
				chart.resetChart(pTitle, mainPlotter, null, null);

			chart.showTips =
				getboolParam("CHART_SHOW_TIPS",false);
			chart.showPosition =
				getboolParam("CHART_SHOW_POSITION",false);
			chart.activateSelection =
				getboolParam("CHART_POINT_SELECTION",false);
			// Tips and position display both need point selection, so either forces it on.
			if (chart.showTips) 
				chart.activateSelection=true;
			if (chart.showPosition) 
				chart.activateSelection=true;

			int notesCount = 1;
			// Notes are read from CHART_NOTE1, CHART_NOTE2 and so on, without an underscore, up to
			// the first missing number.
			while (getstringParam("CHART_NOTE"+notesCount,"").Length>0)
			{
				chart.addNote(getstringParam("CHART_NOTE"+notesCount,""));
				notesCount = notesCount+1;
			}

			// Tip defaults are a yellow background, black text and a regular 10-point Arial font,
			// since PLAIN is neither BOLD nor ITALIC.
			chart.tipColor =
				convertColor(getstringParam("CHART_TIPS_COLOR","YELLOW"));
			chart.tipFontColor =
				convertColor(getstringParam("CHART_TIPS_FONT_COLOR","BLACK"));
			chart.tipFont =
				convertFont(getstringParam("CHART_TIPS_FONT","ARIAL|PLAIN|10"));
			chart.htmlLinkTarget = getstringParam("CHART_LINKS_TARGET","_new");

			chart.repaintAll = true;
			chart.XLabel = pXLabel;
			chart.YLabel = pYLabel;
			chart.Y2Label = pY2Label;

			if (y2Axis!=null)
				chart.setY2Scale(y2Axis);

			// Every created plotter other than the main one is added, in the order pie, 2D line,
			// 3D line, 3D bar, 2D bar; a radar plotter reaches the chart only as the main one.
			if (pieplot!=null && pieplot!=mainPlotter)
				chart.addPlotter(pieplot);
			if (linePlot!=null && linePlot!=mainPlotter)
				chart.addPlotter(linePlot);
			if (linePlot3D!=null && linePlot3D!=mainPlotter)
				chart.addPlotter(linePlot3D);
			if (barPlot3D!=null && barPlot3D!=mainPlotter)
				chart.addPlotter(barPlot3D);
			if (barPlot!=null && barPlot!=mainPlotter)
				chart.addPlotter(barPlot);

			// LEGEND false hides the legend, even though its items were built.
			if (getboolParam("LEGEND",true))
				chart.legend = legend;

			// Only RIGHT, BOTTOM and TOP change the layout; any other text keeps the chart's
			// current layout.
			plegendPosition = getstringParam("LEGEND_POSITION","RIGHT");
			if (plegendPosition.CompareTo("RIGHT")==0)
				chart.layout = Chart.LAYOUT_LEGEND_RIGHT;
			if (plegendPosition.CompareTo("BOTTOM")==0)
    				chart.layout = Chart.LAYOUT_LEGEND_BOTTOM;
			if (plegendPosition.CompareTo("TOP")==0)
	    			chart.layout = Chart.LAYOUT_LEGEND_TOP;

			// Each margin is applied only when its key is given.
			double margin = getDoubleParam("LEFT_MARGIN",0, ref isNULL);
			if (!isNULL)
				chart.leftMargin = margin;
			margin = getDoubleParam("RIGHT_MARGIN",0, ref isNULL);
			if (!isNULL)
				chart.rightMargin = margin;
			margin = getDoubleParam("TOP_MARGIN",0, ref isNULL);
			if (!isNULL)
				chart.topMargin = margin;
			margin = getDoubleParam("LEGEND_MARGIN",0, ref isNULL);
			if (!isNULL)
				chart.legendMargin = margin;
			margin = getDoubleParam("BOTTOM_MARGIN",0, ref isNULL);
			if (!isNULL)
				chart.bottomMargin = margin;

			LineStyle chartBorder =
				convertLineStyle(getstringParam("CHART_BORDER",""));

			if (chartBorder!=null)
				chart.border = chartBorder;

			FillStyle chartFill =
				convertFillStyle(getstringParam("CHART_FILL",""));

			if (chartFill!=null)
				chart.back = chartFill;

			if (getboolParam("CHART_FULL_XAXIS",false))
				chart.fullXAxis = true;

			// Unlike the other margins, this one is assigned even when absent, and is then 0.
			margin = getDoubleParam("CHART_SECOND_AXIS_MARGIN",0, ref isNULL);
			chart.secondYAxisMargin = margin;

			String backImage =
					getstringParam("BACK_IMAGE","");

			if (backImage.CompareTo("")!=0)
			{
				try
				{
					chart.backImage = Util.loadImage(backImage);
				}
				catch (Exception e)
				{
					System.Console.WriteLine("Error loading image "+e.Message);
				}
			}

			chart.repaintAll = true;
			chart.repaintAlways = true;

			gChart = chart;

			// The int cast truncates, so CHART_WIDTH=800.9 gives a virtual width of 800.
			chart.virtualWidth =
					(int)getDoubleParam("CHART_WIDTH",0, ref isNULL);

			chart.virtualHeight =
					(int)getDoubleParam("CHART_HEIGHT",0, ref isNULL);

			// Load target zones
			for(int i=1;getParameter("CHART_TARGET_ZONE_"+i,"").Length>0;i++)
			{
				chart.addTargetZone(TargetZone.createFromString(getParameter("CHART_TARGET_ZONE_"+i,"")));
			}	

 			chart.msecs = getIntParam("REALTIME_MSECS",2000, ref isNULL);
 			chart.reloadFrom = getstringParam("REALTIME_DATAFILE","");

			if (getstringParam("DOUBLE_BUFFERING","").ToUpper().CompareTo("NO")==0)
				chart.doubleBuffering = false;

			// A positive virtual size marks the chart interactive; otherwise both sizes are
			// zeroed, which also clears negative values, and paintDirect is forced true,
			// overriding PAINT_DIRECT=NO from build.
			if (chart.virtualWidth>0 || chart.virtualHeight>0)
			{
				interactive=true;
			}
			else
			{
				chart.virtualWidth=0;
				chart.virtualHeight=0;
				paintDirect = true;
			}

			int w=500;
			int h=500;
			try
			{
				// WIDTH and HEIGHT convert as Int16. If WIDTH converts but HEIGHT does not, say
				// 40000, the width keeps its value and the height stays 500.
				w = Convert.ToInt16(getstringParam("WIDTH","500"));
				h = Convert.ToInt16(getstringParam("HEIGHT","500"));
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine("Error reading WIDTH/HEIGHT "+e.Message);
			}
			chart.setSize(w, h);

			// The chart keeps a reference back to this loader.
			chart.loader = this;
			return chart;
		} // Fin buildChart

		/// <summary>
		/// Delegates to the chart from the latest build.
		/// </summary>
		public String getHTMLImageMap(String name)
		{
			return gChart.getHTMLImageMap(name);
		}

		/// <summary>
		/// Reads the whole file into one string, then splits it into lines and stores each
		/// NAME=value line in the parameter table. If the file cannot be opened the error is
		/// printed and passed to Util.writeException, and the table is left unchanged.
		/// </summary>
		private void loadDataFromFile(String sFile, String userpsw)
		{
			String fileData="";
			String pname="";
			String pvalue="";
			bool found;
			System.IO.StreamReader dataFile=null;
			try
			{
				dataFile=null;
				if (sFile.IndexOf("file://")==0)
					sFile = sFile.Substring(7);
				dataFile = new System.IO.StreamReader(sFile);
				String temp;
				// ReadLine strips each terminator and the loop re-adds CRLF, so every line stored
				// in fileData ends in CRLF.
				while((temp = dataFile.ReadLine()) != null)
                     			fileData += temp + '\r'+ '\n';

				dataFile.Close();
			}
			catch(Exception e)
			{
				System.Console.WriteLine("Could not read: "+sFile+" "+e.Message+"\n");
				Util.writeException("Could not read: "+sFile+" "+e.Message+"\n");
			}

			String currentLine="";
			int SaltoLinea;
			int SaltoLinea2;

			while(fileData.Length>0)
			{
				SaltoLinea = fileData.IndexOf("" + '\r' + '\n');
				SaltoLinea2 = fileData.IndexOf("" + '\n');

				// Cuts at whichever comes first, a CRLF or a bare LF, and drops the terminator;
				// when neither remains, the rest of the text is the last line.
				if (SaltoLinea<=SaltoLinea2 && SaltoLinea>=0)
				{
					currentLine = fileData.Substring(0, SaltoLinea);
					fileData = fileData.Substring(SaltoLinea + 2);
				}

				if (SaltoLinea>SaltoLinea2 && SaltoLinea2>=0)
				{
					currentLine = fileData.Substring(0, SaltoLinea2);
					fileData = fileData.Substring(SaltoLinea2 + 1);
				}

				if(SaltoLinea2==-1 && SaltoLinea==-1)
				{
					currentLine = fileData;
					fileData = "";
				}

				// Splits at the first "=", so "A=b=c" gives name A and value "b=c"; blank lines
				// and other text without "=" are skipped. The name is upper-cased but neither part
				// is trimmed, so "TITLE = x" stores the name "TITLE " with value " x".
				SaltoLinea = currentLine.IndexOf("=");

				if (SaltoLinea>-1)
				{
					pname = currentLine.Substring(0, SaltoLinea);
					pvalue = currentLine.Substring(SaltoLinea + 1);
					pname = pname.ToUpper();
					found = false;
					// A repeated name overwrites the stored value, so the last line in the file
					// wins, including over values set before loading.
					for(int i=0;i<loadedParametersCount;i++)
						if (loadedParameters[i].CompareTo(pname)==0)
						{
							loadedValues[i]=pvalue;
							found = true;
						}

					if (!found)
					{
						loadedParameters[loadedParametersCount] = pname;
						loadedValues[loadedParametersCount] = pvalue;
						loadedParametersCount = loadedParametersCount+1;
					}
				}
			}
		}

		public int getLoadedParametersCount()
		{
			return loadedParametersCount;
		}

		/// <summary>
		/// Valid indexes run from 0 to getLoadedParametersCount()-1; entries beyond that may still
		/// hold names left from before a clear.
		/// </summary>
		public String getLoadedParameter(int i)
		{
			return loadedParameters[i];
		}

		public String getLoadedValue(int i)
		{
			return loadedValues[i];
		}

		/// <summary>
		/// The stored path is what build reloads when reReadFile is true.
		/// </summary>
		public void setDataFile(String df)
		{
			dataFile = df;
		}

		/// <summary>
		/// Clear empties the table first; reReadFile then reloads the file given to setDataFile,
		/// without clearing again, when that path is non-empty. PAINT_DIRECT=NO switches
		/// paintDirect off before buildChart, though buildChart switches it back on when no virtual
		/// size is set.
		/// </summary>
		public Chart build(Chart currentChart, bool Clear, bool reReadFile)
		{
			if (Clear)
				loadedParametersCount=0;
			if (reReadFile)
			{
				String df = dataFile;
				if (df.Length>0)
					loadFromFile(df,false);
			}

			if (getstringParam("PAINT_DIRECT","").CompareTo("NO")==0)
				paintDirect=false;

			return buildChart(currentChart);
		}

		public Chart build(bool Clear, bool reReadFile)
		{
			return build(null,Clear,reReadFile);
		}

		/// <summary>
		/// Only the count is reset; the arrays keep their old strings until later loads overwrite
		/// them.
		/// </summary>
		public void clearParams()
		{
			loadedParametersCount=0;
		}

		/// <summary>
		/// Clear empties the table first; otherwise the file's values merge into it, overwriting
		/// names it already holds.
		/// </summary>
		public void loadFromFile(String psFile, bool Clear, String userpsw)
		{
			if (Clear)
			{
				loadedParametersCount=0;
			}

			loadDataFromFile(psFile,userpsw);
		}

		/// <summary>
		/// Same as the three-argument overload, passing an empty password.
		/// </summary>
		public void loadFromFile(String psFile, bool Clear)
		{
			if (Clear)
			{
				loadedParametersCount=0;
			}

			loadDataFromFile(psFile,"");
		}

		/// <summary>
		/// Stores the name exactly as given; because lookups are case-sensitive and buildChart asks
		/// for upper-case keys, names should be passed in upper case. An existing name has its
		/// value replaced; otherwise a new entry is appended, subject to the same 1000-entry limit.
		/// </summary>
		public void setParameter(String param, String value)
		{
			bool found = false;

			for(int i=0;i<loadedParametersCount;i++)
				if (loadedParameters[i].CompareTo(param)==0)
				{
					loadedValues[i]=value;
					found = true;
				}

			if (!found)
			{
				loadedParameters[loadedParametersCount] = param;
				loadedValues[loadedParametersCount] = value;
				loadedParametersCount++;
			}
		}
	}
}
