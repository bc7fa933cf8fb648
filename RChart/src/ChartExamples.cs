/*
 * Builds fifteen ready-made demonstration charts, each from scratch and with every value
 * hard-coded. Each ExampleN follows the same path. Plain double arrays go through
 * doubleArrayToRValue into data series, and each series gets its line, fill, font and value
 * styles. A Legend, Title, axes and axis labels are then assembled, and a plotter is chosen.
 * Everything is joined in a Chart, which is constructed with the title, the plotter and the axes,
 * or null axes for pie and radar plotters; the series and backgrounds are then attached. Nothing
 * is drawn or cached here, and several examples read image files from disk at call time.
 */
using SELTANIA.RChart;
using System.Drawing;

/// <summary>
/// Holds only static members. Every ExampleN call constructs a new Chart with new series, styles
/// and fonts, so two calls never share chart objects.
/// </summary>
public class ChartExamples
{
	/// <summary>
	/// Only Example1 reads this field. Every other method that uses the name declares a local lbls,
	/// which hides the field, so editing these seven labels changes Example1 alone. The seven
	/// labels line up with the seven values in each Example1 array.
	/// </summary>
	private static string[] lbls=new string[]{"June","July","Aug.","Sept.","Oct.","Nov.","Dec."};

	private static RValue[] doubleArrayToRValue(double[] d)
	{
		// The result is sized from the input's first dimension, which for a one-dimensional array
		// is its length. An empty input gives an empty RValue array. A null input throws
		// NullReferenceException here, before any allocation.
		RValue[] v=new RValue[d.GetLength(0)];
		// Each double is wrapped in its own RValue at the same index, so order is preserved; {1,
		// 0, 3} becomes three RValues holding 1, 0 and 3.
		for(int n=0;n<d.GetLength(0);n++)v[n]=new RValue(d[n]);
		return v;
	}

	/// <summary>
	/// Lines with points and values, filled area,  
	/// font for axis
	/// </summary>
	/// <returns>Chart</returns>
	public static Chart Example1()
	{
		double[] val2={1,  0  , 3,   4, 5,  4,   2};
		double[] val3={3,   8  , 4,   3    ,   0,  9,   6.100002};

		LineDataSerie ds2=new LineDataSerie(doubleArrayToRValue(val2),
             new LineStyle(2,Color.Blue,LineStyle.LINE_NORMAL));
			  ds2.drawPoint=true;
			  // "0" is a .NET custom numeric pattern that rounds to a whole number, so under it a
			  // value such as 6.100002 in val3 reads as 6.
			  ds2.valueFormat="0";
			  ds2.valueFont=new Font(new FontFamily("Arial"),10);


		LineDataSerie ds3=new LineDataSerie(doubleArrayToRValue(val3),new
             LineStyle(2,Color.Green,LineStyle.LINE_NORMAL));
	          ds3.drawPoint=true;
			  // Alpha 100 out of 255 keeps Blue's RGB channels but makes the fill about 39 percent
			  // opaque, so whatever is drawn beneath it stays visible.
			  ds3.fillStyle=new FillStyle(Color.FromArgb(100,Color.Blue.R,Color.Blue.G,Color.Blue.B));
			  ds3.valueFormat="0";
			  ds3.valueFont=new Font(new FontFamily("Arial"),10);
         
		// Legend entries are built separately from the series. Only the label text and the style
		// passed to addItem tie an entry to a series, so changing a series color means changing
		// the matching addItem as well.
		Legend lg=new Legend();
        lg.background=new FillStyle(Color.White);
		lg.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
        lg.addItem("Products",new LineStyle(1,Color.Blue,LineStyle.LINE_NORMAL));
        lg.addItem("Services",new LineStyle(1,Color.Green,LineStyle.LINE_NORMAL));
        
        Title gt=new Title("Sales (thousands $)");

        Axis ax=new Axis(Axis.HORIZONTAL,new Scale());
        Axis ay=new Axis(Axis.VERTICAL,new Scale());
		ax.tickAtBase=true;
		ax.scale.min=0.0;
		ay.scale.min=0.0;
		ay.scale.max=7;
		ay.scaleTickInterval=1;
		ax.scaleTickInterval=1;
		ax.gridStyle=new LineStyle(1,Color.White,LineStyle.LINE_DOTS);
		ay.gridStyle=new LineStyle(1,Color.White,LineStyle.LINE_DOTS);
		ax.tickLabels=lbls;

		HAxisLabel xlab=new HAxisLabel("Date",Color.White,new Font(new FontFamily("Arial"),14));
		VAxisLabel ylab=new VAxisLabel("Brutto",Color.White,new Font(new FontFamily("Arial"),14));
				 ylab.vertical=true;
		LinePlotter fp=new LinePlotter();
		fp.fixedLimits=true;
        Chart ch=new Chart(gt,fp, ax,ay);
		// Only the gradient type is set on this red fill; no colorFrom or colorUntil is assigned,
		// unlike Example5.
		ch.back=new FillStyle(Color.Red);
		ch.back.gradientType=FillStyle.GRADIENT_HORIZONTAL;
		ch.XLabel=xlab;
		ch.YLabel=ylab;
		ch.legend=lg;
        // Series are added as ds3, then ds2, which is the reverse of the legend order of Products
        // and then Services.
        ch.addSerie(ds3);
		ch.addSerie(ds2);
		return ch;
	}
	/// <summary>
	/// Horizontal bars with negative values,  
	/// font for axis
	/// </summary>
	/// <returns>Chart</returns>
	public static Chart Example2()
	{
		double[] val2={1,  2  , 3,   4,  5,    4,   2};
		BarDataSerie ds2=new BarDataSerie(doubleArrayToRValue(val2),new
			FillStyle(Color.Cyan));
		ds2.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		ds2.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		ds2.valueFont=new Font(new FontFamily("Arial"),10);

		// Across both series the values run from -2 to 6.4. The horizontal limits of -3 to 7 set
		// below therefore leave at least one unit beyond each extreme.
		double[] val3={-2,    3,   4,  4.2,   6.4,    4.5,   6.1};
		BarDataSerie ds3=new BarDataSerie(doubleArrayToRValue(val3),new
			FillStyle(Color.Green));
		ds3.valueFont=new Font(new FontFamily("Arial"),10);
	    ds3.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
	    // The -2 at the first index is the only negative value in either series of this example.
	    ds3.negativeStyle=new FillStyle(Color.Red);

		Legend lg=new Legend();
		lg.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		lg.addItem("Company A",new FillStyle(Color.Cyan));
		lg.addItem("Company B",new FillStyle(Color.Green));
		Title gt=new Title("Benefits companies A & B");

		Axis ax=new Axis(Axis.HORIZONTAL,new Scale());
		Axis ay=new Axis(Axis.VERTICAL,new Scale());
		ax.tickAtBase=true;
		ax.scale.min=-3;
		ax.scale.max=7;
				
		ay.scale.min=0;
		ay.scale.max=7;
		ay.IntegerScale=true;
		ay.scaleTickInterval=1;
		ax.scaleTickInterval=1;
		
		ax.gridStyle=new LineStyle(1,Color.White,LineStyle.LINE_DOTS);
		ay.gridStyle=new LineStyle(1,Color.White,LineStyle.LINE_DOTS);

		// This local array hides the static lbls field. It goes to the vertical axis because the
		// bars are laid out horizontally below.
		string[] lbls={"1992","1993","1994","1995","1996","1997","1998",
		"1999"};

        ay.tickLabels=lbls;

		HAxisLabel xlab=new HAxisLabel("million $",Color.Black,new Font(new FontFamily("Arial"),12));
		VAxisLabel ylab=new VAxisLabel("Year",Color.Black,new Font(new FontFamily("Arial"),12));
		
		BarPlotter fp=new BarPlotter();

		// Turning verticalBars off is what makes this a horizontal bar chart, and it is why the
		// years sit on ay and the money scale on ax.
		fp.verticalBars=false;
		fp.interBarSpace=0;
		Chart ch=new Chart(gt,fp, ax,ay);
		ch.XLabel=xlab;
		ch.YLabel=ylab;
		ch.legend=lg;
		ch.addSerie(ds3);
		ch.addSerie(ds2);
		ch.back=new FillStyle(Color.LightGray);
		return ch;
	}

	/// <summary>
	/// pie chart with labels outside, background image
	/// </summary>
	/// <returns>Chart</returns>
	public static Chart Example3()
	{
		// The four values total 69892: 36811 is about 52.7 percent of that total, 22652 about
		// 32.4, 9918 about 14.2 and 511 about 0.7.
		double[] val={9918,  22652 ,   511,      36811};
		// Fill styles pair with values by index: cyan with 9918, blue with 22652, green with 511
		// and yellow with 36811. The legend below lists them in a different order and matches them
		// only by color.
		FillStyle[] st={new FillStyle(Color.Cyan),new FillStyle(Color.Blue),new
			FillStyle(Color.Green),new FillStyle(Color.Yellow)};
			
		PieDataSerie ds=new PieDataSerie(doubleArrayToRValue(val),st);
		// Compare 0.3 in Example4; this example uses the larger value of 1.2.
		ds.textDistanceToCenter=1.2;		
		ds.valueFont=new Font(new FontFamily("Arial"),14);

		Legend lg=new Legend();
		lg.background=new FillStyle(Color.LightGray);
		lg.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		lg.addItem("Software",new FillStyle(Color.Blue));
		lg.addItem("Hardware",new FillStyle(Color.Green));
		lg.addItem("Services",new FillStyle(Color.Yellow));
		lg.addItem("Other 1",new FillStyle(Color.Cyan));
		
		Title gt=new Title("Sales 1999");

		PiePlotter fp=new PiePlotter();
		fp.radiusModifier=0.7;
		
		fp.labelLine=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		
		// Both axes are null because a pie chart has no axes; only the title and the plotter are
		// passed.
		Chart ch=new Chart(gt,fp, null,null);
	    
        ch.back=new FillStyle(Color.DarkGray);
		ch.back.gradientType=FillStyle.GRADIENT_VERTICAL;
     	ch.legend=lg;
		ch.addSerie(ds);	
		// Image.FromFile resolves a relative path against the process's current directory and
		// throws FileNotFoundException if the file is absent. In that case the method fails at
		// this line even though the chart is otherwise complete.
		ch.backImage=Image.FromFile("back16.gif");
		return ch;
	}
	/// <summary>
	/// pie chart
	/// </summary>
	/// <returns>Chart</returns>
	public static Chart Example4()
	{
		// Five equal values of 34 make a total of 170, so each value is exactly one fifth, or 20
		// percent.
		double[] val={34,34,34,34,34};
		bool[] keepTogether={true,false,true,true};
		string[] lbl={"Software","Hardware","Services","Other"};
		// There is one fill style per value, five in all, paired by index with val.
		FillStyle[] st={new FillStyle(Color.Cyan),new FillStyle(Color.Blue),new
						   FillStyle(Color.Green),new FillStyle(Color.Yellow),new FillStyle(Color.Red)};
			
		PieDataSerie ds=new PieDataSerie(doubleArrayToRValue(val),st,keepTogether,lbl);
		ds.valueFont=new Font(new FontFamily("Arial"),14);

		Legend lg=new Legend();
		lg.background=new FillStyle(Color.LightGray);
		lg.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		lg.addItem(lbl[0],new FillStyle(Color.Blue));
		lg.addItem(lbl[1],new FillStyle(Color.Green));
		lg.addItem(lbl[2],new FillStyle(Color.Yellow));
		lg.addItem(lbl[3],new FillStyle(Color.Cyan));
		lg.addItem(lbl[3],new FillStyle(Color.Green));
		
		
		Title gt=new Title("Sales 1999");

		PiePlotter fp=new PiePlotter();
		fp.effect3D=true;
		fp.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		ds.textDistanceToCenter=0.3;
		fp.labelFormat="#PERCENTAGE#";
		Chart ch=new Chart(gt,fp, null,null);
		ch.back=new FillStyle(Color.DarkGray);
		ch.back.gradientType=FillStyle.GRADIENT_VERTICAL;
		ch.legend=lg;
		// The legend is placed at the bottom. With verticalLayout switched off further down, its
		// entries are arranged horizontally rather than stacked.
		ch.layout=Chart.LAYOUT_LEGEND_BOTTOM;
		ch.bottomMargin=0.0;
		ch.topMargin=0.2;
		lg.verticalLayout=false;
		ch.addSerie(ds);
	    ch.backImage=Image.FromFile("back16.gif");	
		return ch;
	}


	/// <summary>
	/// Lines with filled areas, gradient back, preferred tick intervals
	/// </summary>
	/// <returns>Chart</returns>
	public static Chart Example5()
	{
		double[] val2={3,  4  , 3,  4,    5,  4,   2};
		double[] val3={2,   3  , 4,   6    ,   6.4,  4.5,   6.1};

		LineDataSerie ds2=new LineDataSerie(doubleArrayToRValue(val2),
			new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL));
		ds2.drawPoint=true;
		ds2.valueFont=new Font(new FontFamily("Arial"),10);
		ds2.fillStyle=new FillStyle(Color.FromArgb(100,Color.Blue.R,Color.Blue.G,Color.Blue.B));


		LineDataSerie ds3=new LineDataSerie(doubleArrayToRValue(val3),new
			LineStyle(1,Color.Black,LineStyle.LINE_NORMAL));
		ds3.drawPoint=true;
		ds3.valueFont=new Font(new FontFamily("Arial"),10);
		ds3.fillStyle=new FillStyle(Color.FromArgb(100,Color.Green.R,Color.Green.G,Color.Green.B));
         
		Legend lg=new Legend();
		lg.addItem("Products",new FillStyle(Color.Blue));
		lg.addItem("Services",new FillStyle(Color.Green));
		
		Title gt=new Title("Sales (thousands $)");

		Axis ax=new Axis(Axis.HORIZONTAL,new Scale());
		Axis ay=new Axis(Axis.VERTICAL,new Scale());
		ax.tickAtBase=true;
		ax.scale.min=0.0;
		ay.scale.min=0.0;
		// Together with the list below, this configures ticks for the horizontal axis, while
		// scaleTickInterval is also set to 1 on the same axis.
		ax.autoNumberOfTicks=5;
		// There are 21 candidate interval sizes, listed in ascending order from 0.1 to 1000000.
		double [] inter= {0.1,0.5,1,2,3,4,5,7,10,25,50,100,250,
			500,1000,5000,10000,50000,100000,500000,1000000};
		ax.ticks_preferred_Interval=inter;
		ay.scaleTickInterval=1;
		ax.scaleTickInterval=1;
		// Here bigTickInterval is 2 and scaleTickInterval is 1 on the same vertical axis.
		ay.bigTickInterval=2;
		ay.gridStyle=new LineStyle(1,Color.Gray,LineStyle.LINE_NORMAL);

		HAxisLabel xlab=new HAxisLabel("",Color.Blue,new Font(new FontFamily("Arial"),14));
		VAxisLabel ylab=new VAxisLabel("Brutto",Color.Black,new Font(new FontFamily("Arial"),14));
				
		LinePlotter fp=new LinePlotter();

        Chart ch=new Chart(gt,fp, ax,ay);
		// The fill is created as yellow, and both gradient endpoints are then set explicitly,
		// yellow to white, with a horizontal gradient type.
		ch.back=new FillStyle(Color.Yellow);
		ch.back.colorFrom=Color.Yellow;
		ch.back.colorUntil=Color.White;
		ch.back.gradientType=FillStyle.GRADIENT_HORIZONTAL;
		ch.XLabel=xlab;
		ch.YLabel=ylab;
		ch.legend=lg;
        ch.addSerie(ds3);
		ch.addSerie(ds2);
		return ch;
	}



	/// <summary>
	/// raised bars, background image
	/// </summary>
	/// <returns>Chart</returns>
	public static Chart Example6()
	{
		double[] val2={1,  2  , 3,  4,    5,   4,  2};
		BarDataSerie ds2=new BarDataSerie(doubleArrayToRValue(val2),new
			FillStyle(Color.Orange));
		// Raised borders are set by borderType, in place of the border LineStyle used in Example2.
		ds2.borderType=BarDataSerie.BORDER_RAISED;
		ds2.valueFont=new Font(new FontFamily("Arial"),10);

		double[] val3={2,    3,   4,  4.2,   6.4,    4.5,   6.1};
		BarDataSerie ds3=new BarDataSerie(doubleArrayToRValue(val3),new
			FillStyle(Color.Green));
		ds3.valueFont=new Font(new FontFamily("Arial"),10);
	    ds3.borderType=BarDataSerie.BORDER_RAISED;


	    ds3.negativeStyle=new FillStyle(Color.Red);

		Legend lg=new Legend();
		lg.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		lg.addItem("Company A",new FillStyle(Color.Orange));
		lg.addItem("Company B",new FillStyle(Color.Green));
        lg.background=new FillStyle(Color.LightGray);
		
		Title gt=new Title("Benefits companies A & B");

		Axis ax=new Axis(Axis.HORIZONTAL,new Scale());
		Axis ay=new Axis(Axis.VERTICAL,new Scale());
		ax.tickAtBase=true;
		ax.scale.min=0;
		ax.scale.max=7;
				
		ay.scale.min=0;
		ay.scale.max=7;
		ay.IntegerScale=true;
		ay.scaleTickInterval=1;
		ax.scaleTickInterval=1;
		
		ax.gridStyle=new LineStyle(1,Color.White,LineStyle.LINE_DOTS);

		ay.gridStyle=new LineStyle(1,Color.White,LineStyle.LINE_DOTS);

		// There are eight year labels for the seven values of each series.
		string[] lbls={"1992","1993","1994","1995","1996","1997","1998","1999"};

        ax.tickLabels=lbls;

		HAxisLabel xlab=new HAxisLabel("Year",Color.Black,new Font(new FontFamily("Arial"),12));
		VAxisLabel ylab=new VAxisLabel("million $",Color.Black,new Font(new FontFamily("Arial"),12));
		
		BarPlotter fp=new BarPlotter();

		// The spacing between bars is 1 here, compared with 0 in Example2.
		fp.interBarSpace=1;
		Chart ch=new Chart(gt,fp, ax,ay);
		ch.XLabel=xlab;
		ch.YLabel=ylab;
		ch.legend=lg;
		ch.addSerie(ds3);
		ch.addSerie(ds2);
		ch.back=new FillStyle(Color.LightGray);
        // This is a relative path, resolved against the current directory as in Example3, and a
        // missing file throws here.
        ch.backImage=Image.FromFile("back13.gif");
		return ch;
	}
	/// <summary>
	/// cumulative bars determined by plotter
	/// </summary>
	/// <returns>Chart</returns>
	public static Chart Example7()
	{
		double[] val2={1,  2  , 3,   4,  5,  4,  2};
		BarDataSerie ds2=new BarDataSerie(doubleArrayToRValue(val2),new
			FillStyle(Color.Blue));
		ds2.borderType=BarDataSerie.BORDER_RAISED;
		// Summed index by index with val2, the totals are 3, 5, 7, 5.2, 6.4, 5.5 and 5.1. The peak
		// of 7, from 3+4, equals the vertical maximum set below.
		double[] val3={2,    3,   4,  1.2,   1.4,    1.5,  3.1};
		BarDataSerie ds3=new BarDataSerie(doubleArrayToRValue(val3),new
			FillStyle(Color.Red));
		ds3.valueFont=new Font(new FontFamily("Arial"),10);
	    ds3.borderType=BarDataSerie.BORDER_RAISED;


		Legend lg=new Legend();
		lg.addItem("Company A",new FillStyle(Color.Red));
		lg.addItem("Company B",new FillStyle(Color.Blue));
		
		Title gt=new Title("Benefits companies A + B");

		Axis ax=new Axis(Axis.HORIZONTAL,new Scale());
		Axis ay=new Axis(Axis.VERTICAL,new Scale());
		ax.tickAtBase=true;
		ax.scale.min=0;
		ax.scale.max=8;
		ay.scale.min=0;
		ay.scale.max=7;
		ay.IntegerScale=true;
		ay.scaleTickInterval=1;
		ax.scaleTickInterval=1;
		// The axis lines themselves are drawn 2 wide in light gray, separate from the dashed grid
		// styles that follow.
		ax.style=new LineStyle(2,Color.LightGray,LineStyle.LINE_NORMAL);
		ay.style=new LineStyle(2,Color.LightGray,LineStyle.LINE_NORMAL);
        ax.gridStyle=new LineStyle(1,Color.LightGray,LineStyle.LINE_DASHED);
		ay.gridStyle=new LineStyle(1,Color.LightGray,LineStyle.LINE_DASHED);
		// From 0 to 8 in steps of 1 there are nine tick positions, matching these nine labels. The
		// blank first and last entries leave both ends of the axis unlabeled.
		string[] lbls={"","1993","1994","1995","1996","1997","1998","1999",""};

        ax.tickLabels=lbls;

		HAxisLabel xlab=new HAxisLabel("Year",Color.Black,new Font(new FontFamily("Arial"),12));
		VAxisLabel ylab=new VAxisLabel("million $",Color.Black,new Font(new FontFamily("Arial"),12));
		
		BarPlotter fp=new BarPlotter();

		Chart ch=new Chart(gt,fp, ax,ay);
		ch.XLabel=xlab;
		ch.YLabel=ylab;
		ch.legend=lg;
		ch.addSerie(ds3);
		ch.addSerie(ds2);
		ch.back=new FillStyle(Color.LightGray);
		fp.cumulative=true;
		// This white back is set on the plotter, separate from the light gray ch.back on the
		// chart.
		fp.back=new FillStyle(Color.White);

		return ch;
	}

	/// <summary>
	/// 3D bars plotter
	/// </summary>
	/// <returns>Chart</returns>
	public static Chart Example8()
	{
		double[] val2={1,  2  , 1,  4,    5,  4,  2};
		BarDataSerie ds2=new BarDataSerie(doubleArrayToRValue(val2),new
			FillStyle(Color.Orange));
		ds2.borderType=BarDataSerie.BORDER_RAISED;
		ds2.valueFont=new Font(new FontFamily("Arial"),10);


		double[] val3={-1,   3,   4,  4.2,   6.4,    4.5,   6.1};
		BarDataSerie ds3=new BarDataSerie(doubleArrayToRValue(val3),new
			FillStyle(Color.Green));
		ds3.valueFont=new Font(new FontFamily("Arial"),10);
	    ds3.borderType=BarDataSerie.BORDER_RAISED;
        ds3.negativeStyle=new FillStyle(Color.Red);

		Legend lg=new Legend();
		lg.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		lg.addItem("Company A",new FillStyle(Color.Orange));
		lg.addItem("Company B",new FillStyle(Color.Green));
		lg.background=new FillStyle(Color.LightGray);
		
		Title gt=new Title("Benefits companies A & B");

		Axis ax=new Axis(Axis.HORIZONTAL,new Scale());
		Axis ay=new Axis(Axis.VERTICAL,new Scale());
        Axis ay2=new Axis(Axis.VERTICAL,new Scale());
		ax.tickAtBase=true;
		ax.scale.min=0;
		ax.scale.max=7;
				
		// The range of -2 to 7 covers the -1 at the first index of val3 and its highest value of
		// 6.4.
		ay.scale.min=-2;
		ay.scale.max=7;
		ay.IntegerScale=true;
		ay2.scale.min=-2;
		ay2.scale.max=7;
        ay2.IntegerScale=true;
		ay2.scaleTickInterval=1;		
		ay.scaleTickInterval=1;
		ax.scaleTickInterval=1;
		ax.gridStyle=new LineStyle(1,Color.LightGray,LineStyle.LINE_DOTS);
		ay.gridStyle=new LineStyle(1,Color.LightGray,LineStyle.LINE_DOTS);
		string[] lbls={"1992","1993","1994","1995","1996","1997","1998","1999"};

        ax.tickLabels=lbls;

		HAxisLabel xlab=new HAxisLabel("Year",Color.Black,new Font(new FontFamily("Arial"),12));
		VAxisLabel ylab=new VAxisLabel("million $",Color.Black,new Font(new FontFamily("Arial"),12));
		
		BarPlotter3D fp=new BarPlotter3D();
		Chart ch=new Chart(gt,fp, ax,ay);
		fp.interBarSpace=1;
		fp.back=new FillStyle(Color.White);
		// Depth is 20 and fullDepth is on for the 3D bar plotter; both are set after the plotter
		// is handed to the Chart.
		fp.depth=20;
		fp.fullDepth=true;
		ch.XLabel=xlab;
		ch.YLabel=ylab;
		ch.legend=lg;
		ch.addSerie(ds3);
		ch.addSerie(ds2);
		// The legend margin is widened to 0.25 for this chart.
		ch.legendMargin=0.25;
		ch.back=new FillStyle(Color.Yellow);
        ch.backImage=Image.FromFile("back13.gif");
		
		return ch;
	}
	
	/// <summary>
	/// 3D lines plotter
	/// </summary>
	/// <returns>Chart</returns>
	public static Chart Example9()
	{
		double[] val2={1,  1  , 3,  3.5,    5,  4,   2};
		double[] val3={2,   2  , 5,   6    ,   5.4,  3.5,   3.1};

		LineDataSerie ds2=new LineDataSerie(doubleArrayToRValue(val2),new
			LineStyle(1,Color.Blue,LineStyle.LINE_NORMAL));
		ds2.drawPoint=false;
        
		ds2.valueFont=new Font(new FontFamily("Arial"),11);


		LineDataSerie ds3=new LineDataSerie(doubleArrayToRValue(val3),new
			LineStyle(1,Color.Green,LineStyle.LINE_NORMAL));
		ds3.drawPoint=false;
        ds3.valueFont=new Font(new FontFamily("Arial"),11);
		// Only ds3 gets a fill style; ds2 stays an unfilled line with its points hidden.
		ds3.fillStyle=new FillStyle(Color.Green);
         
		Legend lg=new Legend();
        lg.addItem("Products",new FillStyle(Color.Blue));
        lg.addItem("Services",new FillStyle(Color.Green));
        
		Title gt=new Title("Sales (thousands $)");

		Axis ax=new Axis(Axis.HORIZONTAL,new Scale());
		Axis ay=new Axis(Axis.VERTICAL,new Scale());
		ax.tickAtBase=true;
		ax.scale.min=0.0;
		ay.scale.min=0.0;
		ay.scaleTickInterval=1;
		ax.scaleTickInterval=1;
		ay.bigTickInterval=2;
	    ay.gridStyle=new LineStyle(1,Color.Gray,LineStyle.LINE_NORMAL);

		string[] lbls={"June","July","Aug.","Sept.","Oct.","Nov.","Dec."};

        ax.tickLabels=lbls;

		HAxisLabel xlab=new HAxisLabel("",Color.Blue,
            new Font(new FontFamily("Arial"),14));
		VAxisLabel ylab=new VAxisLabel("Brutto",Color.Black,
            new Font(new FontFamily("Arial"),14));
		
		// This example uses LinePlotter3D. Its border and back are set on the plotter, while the
		// yellow-to-white gradient is set on the chart.
		LinePlotter3D lp=new LinePlotter3D();
		Chart ch=new Chart(gt,lp, ax,ay);
		lp.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		lp.back=new FillStyle(Color.White);
		ch.back=new FillStyle(Color.Yellow);
		ch.back.colorFrom=Color.Yellow;
		ch.back.colorUntil=Color.White;
		ch.back.gradientType=FillStyle.GRADIENT_HORIZONTAL;
		ch.XLabel=xlab;
		ch.YLabel=ylab;
		ch.legend=lg;
		ch.addSerie(ds3);
		ch.addSerie(ds2);

		return ch;
	}
	/// <summary>
	/// lines and bars plotters
	/// </summary>
	/// <returns>Chart</returns>
	public static Chart Example10()
	{
		double[] val2={1,  2  , 3,  4,    5,  3,   4};
		// The line series has eight values, while the bar series above has seven.
		double[] val3={0,  1  , 2,  3,    4,  5,   3,   4};

		LineDataSerie ds3=new LineDataSerie(doubleArrayToRValue(val3),new
			LineStyle(2,Color.Blue,LineStyle.LINE_NORMAL));
		ds3.valueFont=new Font(new FontFamily("Arial"),10);
         
		BarDataSerie ds2=new BarDataSerie(doubleArrayToRValue(val2),new
			FillStyle(Color.Orange));
		ds2.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
	
		
		Legend lg=new Legend();
		lg.background=new FillStyle(Color.White);
		lg.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
        // The legend has a single entry for the line series. The orange bar series has no legend
        // item.
        lg.addItem("Products",new LineStyle(1,Color.Blue,LineStyle.LINE_NORMAL));
		lg.verticalLayout=false;
		

		Title gt=new Title("Sales (thousands $)");

		Axis ax=new Axis(Axis.HORIZONTAL,new Scale());
		Axis ay=new Axis(Axis.VERTICAL,new Scale());
		ax.tickAtBase=true;
		ax.scale.min=0.0;
		ay.scale.min=0.0;
		ay.scale.max=7;
		ay.scaleTickInterval=1;
		ax.scaleTickInterval=1;
		// There are eight labels, a blank one followed by the seven months.
		string[] lbls={"","June","July","Aug.","Sept.","Oct.","Nov.","Dec."};

        ax.tickLabels=lbls;

		HAxisLabel xlab=new HAxisLabel("",Color.Blue,
            new Font(new FontFamily("Arial"),14));
		VAxisLabel ylab=new VAxisLabel("Brutto",Color.White,
            new Font(new FontFamily("Arial"),14));
		
		LinePlotter lp=new LinePlotter();
		BarPlotter bp=new BarPlotter();
		// The chart is built around the bar plotter, and the line plotter is attached as a second
		// plotter.
		Chart ch=new Chart(gt,bp, ax,ay);
		ch.addPlotter(lp);
		ch.back=new FillStyle(Color.Green);
		ch.back.colorUntil=Color.Green;
		ch.back.colorFrom=Color.White;
		ch.back.gradientType=FillStyle.GRADIENT_VERTICAL;
		ch.XLabel=xlab;
		ch.YLabel=ylab;
		ch.legend=lg;
		ch.layout=Chart.LAYOUT_LEGEND_BOTTOM;
        // Each series is added to a specific plotter rather than through ch.addSerie, which keeps
        // the bars on bp and the line on lp.
        lp.addSerie(ds3);
 	    bp.addSerie(ds2);
		bp.barWidth=20;
		return ch;
	}

/// <summary>
/// Candlestick chart
/// </summary>
/// <returns>Chart</returns>
public static Chart Example11()
{
	// Every index keeps low ≤ open, close ≤ high when min2 and max2 are compared with open and
	// close. For example, the fourth day has open 3, close 2.8, low 2.8 and high 3.2. Keep this
	// holding when editing any of the four arrays.
	double[] open={2,   1 ,  2,   3,   4.3, 5,    4,   3};

	double[] close={2.3, 1.15 ,  2.5, 2.8,    4,  5.1, 3.5, 3.2};
	double[] min2={1.5, 0.85 , 1.5, 2.8,    3,  4.8, 3, 2.5};
	double[] max2={2.5, 1.5  , 2.6, 3.2,    4.4,  5.3, 4.5, 3.3};

	// The arrays are passed in the order open, close, min2, max2, followed by null as the fifth
	// argument.
	MaxMinDataSerie ds1=new MaxMinDataSerie(doubleArrayToRValue(open),doubleArrayToRValue(close),
		doubleArrayToRValue(min2),doubleArrayToRValue(max2),null);
	ds1.drawLineEnd=false;
	// Highs go first and lows second; Example14 uses the same order.
	ds1.setMaxMinValues(doubleArrayToRValue(max2),doubleArrayToRValue(min2));
	ds1.maxminStyle=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
	ds1.drawPoint=false;
    // Close exceeds open on five of the eight days, the 1st, 2nd, 3rd, 6th and 8th. Close is lower
    // on the 4th, 5th and 7th.
    ds1.positiveValueColor=Color.Yellow;

	Title gt=new Title("Price");
	gt.color=Color.Black;

	Axis ax=new Axis(Axis.HORIZONTAL,new Scale());
	Axis ay=new Axis(Axis.VERTICAL,new Scale());
	
	ax.tickAtBase=false;
	
    ay.ceroAxis=Axis.CEROAXIS_NO;
	ay.gridStyle=new LineStyle(1,Color.White,LineStyle.LINE_DASHED);

	ax.scale.min=-1.0;
	ay.scale.min=0.0;
	ay.scale.max=6;
	ay.DescColor=Color.Black;
	ay.scaleTickInterval=1;
	ax.scaleTickInterval=1;
	ax.bigTickInterval=1;
	ax.gridStyle=new LineStyle(1,Color.White,LineStyle.LINE_DASHED);
	ax.DescColor=Color.Black;
	string[] lbls={"8 Jan.","9 Jan.","10 Jan.","11 Jan.",
		"12 Jan.","13 Jan.","14 Jan.","15 Jan."};


	ax.tickLabels=lbls;
	ax.style=new LineStyle(2,Color.Black,LineStyle.LINE_NORMAL);
	ay.style=new LineStyle(2,Color.Black,LineStyle.LINE_NORMAL);
	


	HAxisLabel xlab=new HAxisLabel("Week",Color.Black,
		new Font(new FontFamily("Arial"),12));
	VAxisLabel ylab=new VAxisLabel("Value",Color.Black,
		new Font(new FontFamily("Arial"),12));
	
	LinePlotter lp=new LinePlotter();
	// The candlestick mode is chosen on the plotter, not on the series.
	lp.MaxMinType=LinePlotter.MM_CANDLESTICK;
	Chart ch=new Chart(gt,lp, ax,ay);
	ch.XLabel=xlab;
	ch.YLabel=ylab;
	ch.addSerie(ds1);
	ch.back=new FillStyle(Color.Black);
	ch.backImage=Image.FromFile("back13.gif");
	return ch;
}	
/// <summary>
/// Radar plotter with filled lines
/// </summary>
/// <returns>Chart</returns>
public static Chart Example12()
{
	double[] val2={1,  2  , 3,  4,    5};
	double[] val3={2,    3,   4,  4.2, 3};
	LineDataSerie ds3=new LineDataSerie(doubleArrayToRValue(val2),new
		LineStyle(2,Color.FromArgb(100,Color.Blue.R,Color.Blue.G,Color.Blue.B),LineStyle.LINE_NORMAL));
	ds3.drawPoint=true;
    ds3.valueFont=new Font(new FontFamily("Arial"),10);
	ds3.fillStyle=new FillStyle(Color.FromArgb(100,Color.Blue.R,Color.Blue.G,Color.Blue.B));

	LineDataSerie ds2=new LineDataSerie(doubleArrayToRValue(val3),new
		LineStyle(2,Color.Green,LineStyle.LINE_NORMAL));
	ds2.drawPoint=true;

	ds2.valueFont=new Font(new FontFamily("Arial"),10);
	ds2.fillStyle=new FillStyle(Color.Green);

	Legend lg=new Legend();
	lg.background=new FillStyle(Color.White);
	lg.border=new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
	lg.addItem("Products",new LineStyle(1,Color.Blue,LineStyle.LINE_NORMAL));
	lg.addItem("Services",new LineStyle(1,Color.Green,LineStyle.LINE_NORMAL));
	
	Title gt=new Title("Sales (thousands $)");

	RadarPlotter  rp=new RadarPlotter();
	// Every factor has a maximum of 6. The series values, 1 to 5 and 2 to 4.2, all fall inside it.
	double[]maxs={6,6,6,6,6};
	// new double[5] starts as five zeros, so every factor minimum is 0.
	double[]mins=new double[5];
	string[] lbs={"factor1","factor2","factor3","factor4","factor5","factor6"};
	
	rp.factorMaxs=maxs;
	rp.factorMins=mins;
	rp.factorNames=lbs;
	rp.backStyle=new FillStyle(Color.Yellow);
	rp.gridStyle=new LineStyle(1,Color.Black,LineStyle.LINE_DASHED);
	rp.gridFont=new Font(new FontFamily("Arial"),10);
				 
	// A radar chart takes no axes, so both are null.
	Chart ch=new Chart(gt,rp, null,null);
	ch.back=new FillStyle(Color.Red);
	ch.back.gradientType=FillStyle.GRADIENT_HORIZONTAL;
	ch.legend=lg;
	ch.addSerie(ds2);
	ch.addSerie(ds3);
	return ch;
}

	
/// <summary>
/// bubbles
/// </summary>
/// <returns>Chart</returns>
public static Chart Example13()
{
	double[] val1= {2,1,2,3,4,5,4,3};
	// val2 and val4 are each passed to setMaxMinValues with null as the second argument. Several
	// of their entries are 0.
	double[] val2={0.5,0,0.2,0.1,0.5,0,1,0};
	double[] val4={0,0.2,0.2,0,0.2,0,0.3,0};
	MaxMinDataSerie ds1=new MaxMinDataSerie(doubleArrayToRValue(val1),null);
	ds1.bubbleChart=true;
	ds1.fillBubble=true;
	ds1.drawPoint=true;
	ds1.pointColor=Color.FromArgb(100,Color.Green.R,Color.Green.G,Color.Green.B);
	ds1.setMaxMinValues(doubleArrayToRValue(val2),null);
	
	double[] val3={2,1,2,3,4,5,4,3};
	// val3 equals val1 entry for entry, so this dotted line carries the same values as the filled
	// bubble series ds1.
	LineDataSerie ds2=new LineDataSerie(doubleArrayToRValue(val3),new LineStyle(1,Color.White,
		LineStyle.LINE_DOTS));
	ds2.valueFont=new Font(new FontFamily("Arial"),10);
    ds2.valueColor=Color.Yellow;

	ds2.valueFont=new Font(new FontFamily("Arial"),10);
	
	double[] val5={1,2,3,2,3,4,1,2};
	MaxMinDataSerie ds3=new MaxMinDataSerie(doubleArrayToRValue(val5),null);
	ds3.bubbleChart=true;
	ds3.fillBubble=false;
	ds3.drawPoint=true;
	ds3.pointColor=Color.White;
	ds3.setMaxMinValues(doubleArrayToRValue(val4),null);

	double[] val6={1,2,3,2,3,4,1,2};
	// val6 equals val5 entry for entry, pairing this dotted line with the unfilled bubble series
	// ds3.
	LineDataSerie ds4=new LineDataSerie(doubleArrayToRValue(val6),new LineStyle(1,Color.White,
		LineStyle.LINE_DOTS));
	ds4.valueFont=new Font(new FontFamily("Arial"),10);
	ds4.valueColor=Color.Yellow;
	ds4.valueFont=new Font(new FontFamily("Arial"),10);
	
	Title gt=new Title("Price");
	gt.color=Color.White;
	
	Axis ax=new Axis(Axis.HORIZONTAL,new Scale());
	Axis ay=new Axis(Axis.VERTICAL,new Scale());

	ax.tickAtBase=true;
	ax.scale.min=-1.0;
	ax.ceroAxis=Axis.CEROAXIS_NO;
	ay.scale.min=0;
	ay.ceroAxis=Axis.CEROAXIS_NO;

	ay.scale.max=6;
	ay.DescColor=Color.White;
	ay.scaleTickInterval=1;
	ax.scaleTickInterval=1;
	ax.bigTickInterval=1;
	ax.DescColor=Color.White;
	// The explicit size of 9 must match the number of initializer entries, or the code does not
	// compile. Here a blank label comes first, then the eight dates.
	string[] lbls=new string[9]{"","8 Jan.","9 Jan.","10 Jan.","11 Jan.",
				"12 Jan.","13 Jan.","14 Jan.","15 Jan."};


	ax.tickLabels=lbls;
	ax.style=new LineStyle(1,Color.White,LineStyle.LINE_NORMAL);
	ay.style=new LineStyle(1,Color.White,LineStyle.LINE_NORMAL);
	


	HAxisLabel xlab=new HAxisLabel("Week",Color.White,
		new Font(new FontFamily("Arial"),12));
	VAxisLabel ylab=new VAxisLabel("Value",Color.White,
		new Font(new FontFamily("Arial"),12));
	
	LinePlotter lp=new LinePlotter();
	

	Chart ch=new Chart(gt,lp, ax,ay);
	ch.XLabel=xlab;
	ch.YLabel=ylab;
	ch.addSerie(ds1);
	ch.addSerie(ds2);
	ch.addSerie(ds4);
	ch.addSerie(ds3);
	ch.back=new FillStyle(Color.BlueViolet);
    return ch;
}

	
	/// <summary>
	/// Builds a max-min chart on a black background with an image. Green points with line ends mark
	/// val1, and white vertical lines run from val2 up to val3. A dotted white line series repeats
	/// val1's values with green value text.
	/// </summary>
	public static Chart Example14()
	{
		double[] val1= {2,1,2,3,4,5,4,3};
		double[] val2={1.5,0.85 , 1.5,2.8,    3,  4.8, 3.5, 2.5};
		double[] val3={2.3,  1.15 ,  2.5, 3.2,    4.4,  5.3, 4.5, 3.3};
		
		MaxMinDataSerie ds1=new MaxMinDataSerie(doubleArrayToRValue(val1),null);
		ds1.drawPoint=true;
		ds1.drawLineEnd=true;
		ds1.pointColor=Color.Green;
		// Highs come first and lows second, matching Example11. At every index val2 ≤ val1 ≤ val3;
		// for example, the sixth is 4.8 ≤ 5 ≤ 5.3.
		ds1.setMaxMinValues(doubleArrayToRValue(val3),
			doubleArrayToRValue(val2));
		ds1.maxminStyle=new LineStyle(1,Color.White,LineStyle.LINE_NORMAL);


		double[] val4={2,1,2,3,4,5,4,3};
		LineDataSerie ds2=new LineDataSerie(doubleArrayToRValue(val4),new
		 LineStyle(1,Color.White, LineStyle.LINE_DOTS));
		 ds2.valueFont=new Font(new FontFamily("Arial"),10);
		 ds2.valueColor=Color.Green;

		

		Title gt=new Title("Price");
		gt.color=Color.White;

		Axis ax=new Axis(Axis.HORIZONTAL,new Scale());
		Axis ay=new Axis(Axis.VERTICAL,new Scale());
		ax.tickAtBase=true;
		ax.scale.min=0;
		ay.scale.min=0;
		ay.scale.max=6;
		ay.DescColor=Color.White;
		ay.scaleTickInterval=1;
		ax.scaleTickInterval=1;
		ax.bigTickInterval=1;
		ax.DescColor=Color.White;
		// There are eight dates for the eight values, with no blank leading entry, unlike
		// Example13.
		string[] lbls={"8 Jan.","9 Jan.","10 Jan.","11 Jan.",
						  "12 Jan.","13 Jan.","14 Jan.","15 Jan."};


		ax.tickLabels=lbls;
		ax.style=new LineStyle(1,Color.White,LineStyle.LINE_NORMAL);
		ay.style=new LineStyle(1,Color.White,LineStyle.LINE_NORMAL);
		


		HAxisLabel xlab=new HAxisLabel("Week",Color.White,
			new Font(new FontFamily("Arial"),12));
			VAxisLabel ylab=new VAxisLabel("Value",Color.White,
			new Font(new FontFamily("Arial"),12));
		
		LinePlotter lp=new LinePlotter();
		Chart ch=new Chart(gt,lp, ax,ay);
		ch.XLabel=xlab;
		ch.YLabel=ylab;
		ch.addSerie(ds2);
		ch.addSerie(ds1);
		ch.back=new FillStyle(Color.Black);
        // This loads back5.jpg from the current directory, and a missing file throws here.
        ch.backImage=Image.FromFile("back5.jpg");
		return ch;
	}

	/// <summary>
	/// Builds a curve chart in which two series are drawn with image icons at their points and
	/// fitted differently. The same two images also serve as the legend entries. All three images
	/// load first, so a missing file throws before any chart object is created.
	/// </summary>
	public static Chart Example15()
	{
		// img1 and img2 are each used twice, as a series icon and as that series' legend item, so
		// one Image object backs both.
		Image img1=Image.FromFile("point.gif");
		Image img2=Image.FromFile("point2.gif");
		Image img3=Image.FromFile("back19.jpg");

		double[] val2={1,  4  , 3,  4,    5,  4,   2};
		double[] val3={2,   3  , 4,   6    ,   6.4,  4.5,   6.1};

		LineDataSerie ds2=new LineDataSerie(doubleArrayToRValue(val2),
			new LineStyle(1,Color.Blue,LineStyle.LINE_NORMAL));
		ds2.drawPoint=true;
		ds2.icon=img1;
		// The blue series is given a natural cubic line type.
		ds2.lineType=LinePlotter.TYPE_CUBIC_NATURAL;


		LineDataSerie ds3=new LineDataSerie(doubleArrayToRValue(val3),new
			LineStyle(2,Color.Green,LineStyle.LINE_DASHED));
		ds3.drawPoint=true;
		ds3.icon=img2;
		// The green dashed series is given a least-squares line type instead of a cubic one.
		ds3.lineType=LinePlotter.TYPE_LEAST_SQUARES_LINE;
		
		Legend lg=new Legend();
		lg.addItem("Products",img1);
		lg.addItem("Services",img2);
		
		Title gt=new Title("Sales (thousands $)");

		Axis ax=new Axis(Axis.HORIZONTAL,new Scale());
		Axis ay=new Axis(Axis.VERTICAL,new Scale());
		ax.tickAtBase=true;
		ax.scale.min=0.0;
		ay.scale.min=0.0;
		ay.scaleTickInterval=1;
		ax.scaleTickInterval=1;
		ay.bigTickInterval=2;
		ay.gridStyle=new LineStyle(1,Color.Gray,LineStyle.LINE_NORMAL);

		string[] lbls={"June","July","Aug.","Sept.","Oct.","Nov.","Dec."};

		ax.tickLabels=lbls;

		HAxisLabel xlab=new HAxisLabel("",Color.Blue,new Font(new FontFamily("Arial"),14));
		VAxisLabel ylab=new VAxisLabel("Brutto",Color.Black,new Font(new FontFamily("Arial"),14));
				
		// CurvePlotter is the plotter here, not the LinePlotter used in the other line examples.
		CurvePlotter fp=new CurvePlotter();

		Chart ch=new Chart(gt,fp, ax,ay);
		
		ch.back=new FillStyle(Color.Yellow);
		ch.back.colorFrom=Color.Yellow;
		ch.back.colorUntil=Color.White;
		ch.back.gradientType=FillStyle.GRADIENT_HORIZONTAL;
		ch.XLabel=xlab;
		ch.YLabel=ylab;
		ch.legend=lg;
		ch.addSerie(ds3);
		ch.addSerie(ds2);
		// img3 becomes the chart background over the yellow-to-white gradient fill set above.
		ch.backImage=img3;
		return ch;
	}

}
