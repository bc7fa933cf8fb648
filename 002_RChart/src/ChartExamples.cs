/*
 * Builds a set of sample charts. Each public static ExampleN method fills double arrays with
 * sample data and wraps them into RValue arrays through doubleArrayToRValue. It attaches them to
 * line, bar, pie or max/min series, configures a legend, title, axes, axis labels and one or more
 * plotters, and returns the assembled Chart. The methods share no state except the lbls array,
 * which only Example1 reads. None calls another example, so they can run in any order and each
 * call returns a newly built Chart. Background and marker images are loaded by file name through
 * Util.loadImage inside the methods that use them.
 */
using SELTANIA.RChart;
using System.Drawing;
/// <summary>
/// Holds only static members. Each example assembles its chart from locals declared in that method
/// and passes a title, a plotter and two axes to the Chart constructor; the pie and radar examples
/// pass null for both axes.
/// </summary>
public class ChartExamples
{
    /// <summary>
    /// Seven month labels, one per value in Example1's seven-point series. Example1 assigns this
    /// same static array instance to its x axis on every call instead of creating a new array, so
    /// anything that wrote into that tickLabels array would change it for later calls too.
    /// </summary>
    private static string[] lbls = { "June", "July", "Aug.", "Sept.", "Oct.", "Nov.", "Dec." };
    /// <summary>
    /// Wraps each double in its own RValue, keeping order and length, so {1, 3.5} gives two RValues
    /// built from 1 and 3.5. An empty array yields an empty result, and a null array throws
    /// NullReferenceException at GetLength. Every example routes its data through here because the
    /// series constructors and setMaxMinValues take RValue arrays.
    /// </summary>
    private static RValue[] doubleArrayToRValue(double[] d)
    {
        // GetLength(0) is the length of the array's single dimension, so the result has exactly
        // one slot per input value.
        RValue[] r = new RValue[d.GetLength(0)];
        for (int i = 0; i < d.GetLength(0); i++)
            r[i] = new RValue(d[i]);
        return r;
    }
    /// <summary>
    /// Builds a two-series line chart on a LinePlotter3D with month tick labels, a gray grid on the
    /// y axis and a yellow-to-white gradient background. Both series hide their points, and only
    /// the second gets a fill style.
    /// </summary>
    public static Chart Example9()
    {
        // Each array has seven values to match the seven month labels. The largest value across
        // both arrays is 6, and only the lower y limit is set, at 0.
        double[] d1 = { 1, 1, 3, 3.5, 5, 4, 2 };
        double[] d2 = { 2, 2, 5, 6, 5.4, 3.5, 3.1 };
        LineDataSerie graph1 = new LineDataSerie(doubleArrayToRValue(d1), new LineStyle(1, Color.Blue, LineStyle.LINE_NORMAL));
        graph1.drawPoint = false;

        graph1.valueFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
        LineDataSerie graph2 = new LineDataSerie(doubleArrayToRValue(d2), new LineStyle(1, Color.Green, LineStyle.LINE_NORMAL));
        graph2.drawPoint = false;
        graph2.valueFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
        graph2.fillStyle = new FillStyle(Color.Green);
        Legend legend = new Legend();
        // Legend entries are added separately from the series and pair with them only through
        // matching colours: Blue for d1 and Green for d2.
        legend.addItem("Products", new FillStyle(Color.Blue));
        legend.addItem("Services", new FillStyle(Color.Green));
        Title title = new Title("Sales (thousands $)");
        Axis xAxis = new Axis(Axis.HORIZONTAL, new Scale());
        Axis yAxis = new Axis(Axis.VERTICAL, new Scale());
        xAxis.tickAtBase = true;
        xAxis.scale.min = 0;
        yAxis.scale.min = 0;
        yAxis.scaleTickInterval = 1;
        xAxis.scaleTickInterval = 1;
        yAxis.bigTickInterval = 2;
        yAxis.gridStyle = new LineStyle(1, Color.Gray, LineStyle.LINE_NORMAL);
        string[] labels = { "June", "July", "Aug.", "Sept.", "Oct.", "Nov.", "Dec." };
        xAxis.tickLabels = labels;

        // The horizontal label text is empty, and the month names come from xAxis.tickLabels
        // instead.
        HAxisLabel xLabel = new HAxisLabel("", Color.Blue,
            new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular));
        VAxisLabel yLabel = new VAxisLabel("Brutto", Color.Black,
            new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular));
        LinePlotter3D plot = new LinePlotter3D();
        Chart lineCh = new Chart(title, plot, xAxis, yAxis);
        // plot still refers to the object passed to the Chart constructor, so these settings go on
        // that same instance even though they come after construction.
        plot.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        plot.back = new FillStyle(Color.White);
        // back starts as a plain Yellow fill. The colorFrom, colorUntil and gradientType lines
        // that follow change this same FillStyle object, so they must come after this assignment;
        // assigning a new back afterwards would discard them.
        lineCh.back = new FillStyle(Color.Yellow);
        lineCh.back.colorFrom = Color.Yellow;
        lineCh.back.colorUntil = Color.White;
        lineCh.back.gradientType = FillStyle.GRADIENT_HORIZONTAL;
        lineCh.XLabel = xLabel;
        lineCh.YLabel = yLabel;
        lineCh.legend = legend;
        // The Services series is added before the Products series, the reverse of the legend
        // order.
        lineCh.addSerie(graph2);
        lineCh.addSerie(graph1);
        return lineCh;
    }
    /// <summary>
    /// Builds a 3D bar chart comparing two seven-value series that include one negative value. Each
    /// bar has a raised border, and the chart has a boxed gray legend and a background image.
    /// </summary>
    public static Chart Example8()
    {

        double[] d1 = { 1, 2, 1, 4, 5, 4, 2 };
        BarDataSerie bar = new BarDataSerie(doubleArrayToRValue(d1), new FillStyle(Color.Orange));
        bar.borderType = BarDataSerie.BORDER_RAISED;

        bar.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        // d2 starts at -1, the only negative value in either series. A yAxis.scale.min of -2
        // leaves room below it, and the top value 6.4 sits under the max of 7.
        double[] d2 = { -1, 3, 4, 4.2, 6.4, 4.5, 6.1 };
        BarDataSerie bar2 = new BarDataSerie(doubleArrayToRValue(d2), new FillStyle(Color.Green));

        bar2.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        bar2.borderType = BarDataSerie.BORDER_RAISED;
        // The Red negative style is set on bar2 only, and d1 has no values below zero.
        bar2.negativeStyle = new FillStyle(Color.Red);
        Legend legend = new Legend();
        legend.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        legend.addItem("Company A", new FillStyle(Color.Orange));
        legend.addItem("Company B", new FillStyle(Color.Green));
        legend.background = new FillStyle(Color.LightGray);
        Title title = new Title("Benefits companies A & B");
        Axis xAxis = new Axis(Axis.HORIZONTAL, new Scale());
        Axis yAxis = new Axis(Axis.VERTICAL, new Scale());
        Axis yAxis2 = new Axis(Axis.VERTICAL, new Scale());
        xAxis.tickAtBase = true;
        // The x range 0 to 7 spans seven units, one per value in each series.
        xAxis.scale.min = 0;
        xAxis.scale.max = 7;
        yAxis.scale.min = -2;
        yAxis.scale.max = 7;
        yAxis.IntegerScale = true;
        yAxis2.scale.min = -2;
        yAxis2.scale.max = 7;
        yAxis2.IntegerScale = true;

        yAxis2.scaleTickInterval = 1;
        yAxis.scaleTickInterval = 1;
        xAxis.scaleTickInterval = 1;

        xAxis.gridStyle = new LineStyle(1, Color.LightGray, LineStyle.LINE_DOTS);
        yAxis.gridStyle = new LineStyle(1, Color.LightGray, LineStyle.LINE_DOTS);

        string[] labels = { "99", "00", "01", "02", "04", "03", "05", "06" };
        xAxis.tickLabels = labels;

        HAxisLabel xLabel = new HAxisLabel("Year", Color.Black,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        VAxisLabel yLabel = new VAxisLabel("million $", Color.Black,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        BarPlotter3D barPlot = new BarPlotter3D();
        Chart barCh = new Chart(title, barPlot, xAxis, yAxis);
        barPlot.interBarSpace = 1;
        barPlot.back = new FillStyle(Color.White);
        // depth and fullDepth are set on barPlot after the Chart constructor ran; barPlot is still
        // the same object that was passed to it.
        barPlot.depth = 20;
        barPlot.fullDepth = true;
        barCh.XLabel = xLabel;
        barCh.YLabel = yLabel;
        barCh.legend = legend;
        barCh.addSerie(bar2);
        barCh.addSerie(bar);
        barCh.legendMargin = 0.25;
        barCh.back = new FillStyle(Color.Yellow);
        barCh.backImage = Util.loadImage("back13.gif");
        return barCh;
    }
    /// <summary>
    /// Builds a bubble chart of two MaxMinDataSerie series on a plain LinePlotter. Each bubble
    /// series is paired with a dotted white LineDataSerie through the same points that carries the
    /// yellow value text. The chart has a LightSteelBlue background with white axes and text.
    /// </summary>
    public static Chart Example13()
    {
        double[] dY = { 2, 1, 2, 3, 4, 5, 4, 3 };
        // One radius per point, eight in all to match dY. A zero radius occurs at indices 1, 5 and
        // 7, and the largest, 1, is at index 6 where dY is 4.
        double[] dRadius = { 0.5, 0, 0.2, 0.1, 0.5, 0, 1, 0 };
        // The constructor gets only the centre values and null. The radii are supplied afterwards
        // by setMaxMinValues, again with a null second array.
        MaxMinDataSerie graph1 = new MaxMinDataSerie(
                    doubleArrayToRValue(dY), null);
        graph1.bubbleChart = true;
        graph1.fillBubble = true;
        graph1.drawPoint = true;
        // FromArgb with three components builds an opaque colour from Green's red, green and blue
        // values (0, 128, 0). It equals Color.Green in RGB but is not the named colour.
        graph1.pointColor = Color.FromArgb(Color.Green.R, Color.Green.G, Color.Green.B);
        graph1.setMaxMinValues(doubleArrayToRValue(dRadius), null);
        double[] d2 = { 2, 1, 2, 3, 4, 5, 4, 3 };
        // This dotted line uses the same values as graph1 (d2 equals dY), so it joins the tops
        // of the bubbles and carries the value text.
        LineDataSerie graph1a = new LineDataSerie(
            doubleArrayToRValue(d2),
            new LineStyle(1, Color.White, LineStyle.LINE_DOTS));

        graph1a.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        graph1a.valueColor = Color.Yellow;
        graph1a.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);

        // graph2 has its own eight centres and radii. Its largest radius, 0.3 at index 6, is
        // smaller than graph1's radius of 1 at the same index.
        double[] d2Y = { 1, 2, 3, 2, 3, 4, 1, 2 };
        double[] d2Radius = { 0, 0.2, 0.2, 0, 0.2, 0, 0.3, 0 };
        MaxMinDataSerie graph2 = new MaxMinDataSerie(
                    doubleArrayToRValue(d2Y), null);
        graph2.bubbleChart = true;
        // fillBubble is false here and true for graph1, and the point colour is White instead of
        // green, so the two series differ in both fill and point colour.
        graph2.fillBubble = false;
        graph2.drawPoint = true;
        graph2.pointColor = Color.White;
        graph2.setMaxMinValues(doubleArrayToRValue(d2Radius), null);

        // This array equals d2Y, so the dotted line traces graph2's highs.
        double[] d3 = { 1, 2, 3, 2, 3, 4, 1, 2 };
        LineDataSerie graph2a = new LineDataSerie(
            doubleArrayToRValue(d3),
            new LineStyle(1, Color.White, LineStyle.LINE_DOTS));

        graph2a.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        graph2a.valueColor = Color.Yellow;
        graph2a.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);

        Title title = new Title("Price");
        title.color = Color.White;
        Axis xAxis = new Axis(Axis.HORIZONTAL, new Scale());
        Axis yAxis = new Axis(Axis.VERTICAL, new Scale());
        xAxis.tickAtBase = true;
        // The x scale starts at -1 rather than 0. The tick label array below has nine entries with
        // a blank first one, one more than the eight data points.
        xAxis.scale.min = -1;
        // ceroAxis is switched off on both axes here; Example11 switches it off on the y axis
        // only.
        xAxis.ceroAxis = Axis.CEROAXIS_NO;
        yAxis.ceroAxis = Axis.CEROAXIS_NO;

        yAxis.scale.min = 0;
        // Adding each radius to its centre, graph1 reaches at most 5 (4 + 1 at index 6, 5 + 0 at
        // index 5), and graph2 at most 4. Both stay inside this 0 to 6 range.
        yAxis.scale.max = 6;
        yAxis.DescColor = Color.White;
        yAxis.scaleTickInterval = 1;
        xAxis.scaleTickInterval = 1;
        xAxis.bigTickInterval = 1;
        xAxis.DescColor = Color.White;

        string[] labels = { "", "8 Jan.", "9", "10", "11", "12", "13", "14", "15 Jan." };
        xAxis.tickLabels = labels;
        xAxis.style = new LineStyle(1, Color.White, LineStyle.LINE_NORMAL);
        yAxis.style = new LineStyle(1, Color.White, LineStyle.LINE_NORMAL);

        HAxisLabel xLabel = new HAxisLabel("Week", Color.White,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        VAxisLabel yLabel = new VAxisLabel("Value", Color.White,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        LinePlotter linePlot = new LinePlotter();
        Chart lineCh = new Chart(title, linePlot, xAxis, yAxis);
        lineCh.XLabel = xLabel;
        lineCh.YLabel = yLabel;
        lineCh.addSerie(graph1);
        lineCh.addSerie(graph1a);
        lineCh.addSerie(graph2a);
        lineCh.addSerie(graph2);
        lineCh.back = new FillStyle(Color.LightSteelBlue);
        return lineCh;
    }

    /// <summary>
    /// Builds a pie chart of four values on a PiePlotter with no axes. It has a boxed legend, a
    /// gray gradient background and a background image.
    /// </summary>
    public static Chart Example3()
    {

        // The four values total 69,892. The largest, 36,811, is about 52.7% of that, and the
        // smallest, 511, about 0.7%.
        double[] d1 = { 9918, 22652, 511, 36811 };
        // One fill per value, in value order: Cyan with 9918, Blue with 22652, Green with 511 and
        // Yellow with 36811. The legend below lists the same colours starting from Blue, so its
        // Cyan "Other 1" entry corresponds to the first value.
        FillStyle[] fStyles ={	new FillStyle(Color.Cyan),
							new FillStyle(Color.Blue),
							new FillStyle(Color.Green),
							new FillStyle(Color.Yellow)};
        PieDataSerie pie1 = new PieDataSerie(doubleArrayToRValue(d1), fStyles);
        // textDistanceToCenter is 1 here; Example4 uses 0.3 for the same setting.
        pie1.textDistanceToCenter = 1;
        pie1.valueFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);

        Legend legend = new Legend();
        legend.background = new FillStyle(Color.LightGray);
        legend.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        legend.addItem("Software", new FillStyle(Color.Blue));
        legend.addItem("Hardware", new FillStyle(Color.Green));
        legend.addItem("Services", new FillStyle(Color.Yellow));
        legend.addItem("Other 1", new FillStyle(Color.Cyan));

        Title title = new Title("Sales 2005"); ;
        PiePlotter p = new PiePlotter();
        p.radiusModifier = 0.7;
        p.labelLine = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        // Passing null for both axes is how the pie and radar examples build a Chart without axes.
        Chart pieCh = new Chart(title, p, null, null);

        pieCh.back = new FillStyle(Color.DarkGray);
        // Only gradientType is changed on this DarkGray fill. Unlike Example9, no colorFrom or
        // colorUntil is set.
        pieCh.back.gradientType = FillStyle.GRADIENT_VERTICAL;
        pieCh.legend = legend;
        pieCh.legendMargin = 0.3;
        pieCh.addSerie(pie1);
        pieCh.backImage = Util.loadImage("back16.gif");
        return pieCh;
    }
    /// <summary>
    /// Builds a 3D pie with per-slice labels, a keep-together flag array and a percentage label
    /// format. The chart layout is set to LAYOUT_LEGEND_BOTTOM, with a DarkGray gradient background
    /// and a background image.
    /// </summary>
    public static Chart Example4()
    {
        // Five equal values of 34 total 170, so each is one fifth, or 20%, of the whole.
        double[] d1 = { 34, 34, 34, 34, 34 };
        bool[] keepTogether = { true, false, true, true };
        string[] labels = {
        "Software",
        "Hardware",
        "Services",
        "Other"};


        FillStyle[] fStyles ={	new FillStyle(Color.Cyan),
							new FillStyle(Color.Blue),
							new FillStyle(Color.Green),
							new FillStyle(Color.Yellow),
                            new FillStyle(Color.Red)};
        PieDataSerie pie1 = new PieDataSerie(doubleArrayToRValue(d1), fStyles, keepTogether, labels);
        pie1.valueFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);

        Legend legend = new Legend();
        legend.background = new FillStyle(Color.LightGray);
        legend.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        legend.addItem(labels[0], new FillStyle(Color.Blue));
        legend.addItem(labels[1], new FillStyle(Color.Green));
        legend.addItem(labels[2], new FillStyle(Color.Yellow));
        legend.addItem(labels[3], new FillStyle(Color.Cyan));
        legend.addItem(labels[3], new FillStyle(Color.Green));

        Title title = new Title("Sales 2005"); ;
        PiePlotter p = new PiePlotter();
        p.effect3D = true;
        p.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        pie1.textDistanceToCenter = 0.3;
        // The label format is a template string holding the #PERCENTAGE# placeholder rather than a
        // numeric format.
        p.labelFormat = "#PERCENTAGE#";
        Chart pieCh = new Chart(title, p, null, null);

        pieCh.back = new FillStyle(Color.DarkGray);
        pieCh.back.gradientType = FillStyle.GRADIENT_VERTICAL;

        pieCh.layout = Chart.LAYOUT_LEGEND_BOTTOM;
        pieCh.bottomMargin = 0;
        pieCh.topMargin = 0.2;
        legend.verticalLayout = false;
        pieCh.addSerie(pie1);
        pieCh.backImage = Util.loadImage("back16.gif");
        return pieCh;
    }

    /// <summary>
    /// Builds a flat bar chart whose bars run horizontally, since verticalBars is false. The value
    /// range and the "million $" text therefore sit on the horizontal axis, and the year text on
    /// the vertical one.
    /// </summary>
    public static Chart Example2()
    {
        double[] d1 = { 1, 2, 3, 4, 5, 4, 2 };
        BarDataSerie bar = new BarDataSerie(doubleArrayToRValue(d1), new FillStyle(Color.Cyan));

        bar.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        bar.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);

        bar.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        // d2 starts at -2. The x scale from -3 to 7 is the value range here and covers -2 through
        // 6.4.
        double[] d2 = { -2, 3, 4, 4.2, 6.4, 4.5, 6.1 };
        BarDataSerie bar2 = new BarDataSerie(doubleArrayToRValue(d2), new FillStyle(Color.Green));

        bar2.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        bar2.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        bar2.negativeStyle = new FillStyle(Color.Red);
        Legend legend = new Legend();
        legend.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        legend.addItem("Company A", new FillStyle(Color.Cyan));
        legend.addItem("Company B", new FillStyle(Color.Green));
        Title title = new Title("Benefits companies A & B");
        Axis yAxis = new Axis(Axis.VERTICAL, new Scale());
        Axis xAxis = new Axis(Axis.HORIZONTAL, new Scale());
        xAxis.tickAtBase = true;
        xAxis.scale.min = -3;
        xAxis.scale.max = 7;
        // yAxis carries the category range 0 to 7, seven units for the seven bars in each series.
        yAxis.scale.min = 0;
        yAxis.scale.max = 7;
        yAxis.IntegerScale = true;
        yAxis.scaleTickInterval = 1;
        xAxis.scaleTickInterval = 1;

        xAxis.gridStyle = new LineStyle(1, Color.White, LineStyle.LINE_DOTS);
        yAxis.gridStyle = new LineStyle(1, Color.White, LineStyle.LINE_DOTS);

        string[] labels = { "99", "00", "01", "02", "04", "03", "05", "06" };
        yAxis.tickLabels = labels;
        HAxisLabel xLabel = new HAxisLabel("million $", Color.Black,
            new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular));
        VAxisLabel yLabel = new VAxisLabel("Year", Color.Black,
            new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular));
        BarPlotter barPlot = new BarPlotter();
        barPlot.verticalBars = false;
        // interBarSpace is 0 here, against 1 in Example6 and Example8.
        barPlot.interBarSpace = 0;
        Chart barCh = new Chart(title, barPlot, xAxis, yAxis);
        barCh.XLabel = xLabel;
        barCh.YLabel = yLabel;
        barCh.legend = legend;
        barCh.addSerie(bar2);
        barCh.addSerie(bar);
        barCh.back = new FillStyle(Color.LightGray);
        return barCh;
    }
    /// <summary>
    /// Builds a two-series line chart with visible points, whole-number value text, a translucent
    /// blue fill on the Services series, fixed y limits of 0 to 7 and a red gradient background.
    /// </summary>
    public static Chart Example1()
    {
        double[] d1 = { 1, 0, 3, 4, 5, 4, 2 };
        // d2 holds 8 and 9, which are above the yAxis.scale.max of 7 set below, and
        // linePlot.fixedLimits is also turned on. d1 stays within 0 to 5.
        double[] d2 = { 3, 8, 4, 3, 0, 9, 6.100002 };
        LineDataSerie graph1 = new LineDataSerie(doubleArrayToRValue(d1), new LineStyle(2, Color.Blue, LineStyle.LINE_NORMAL));
        graph1.drawPoint = true;
        // In .NET custom numeric format syntax, "0" shows a whole number, so a value such as
        // 6.100002 in d2 would read as 6.
        graph1.valueFormat = "0";
        graph1.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        LineDataSerie graph2 = new LineDataSerie(doubleArrayToRValue(d2), new LineStyle(2, Color.Green, LineStyle.LINE_NORMAL));
        graph2.drawPoint = true;
        // 1677721600 is 100 × 2^24, so adding Blue's R, G and B shifted into place gives an ARGB
        // integer with alpha 100 of 255. Worked through: 1677721600 + 0 + 0 + 255 = 1677721855, a
        // partly transparent blue. The fill is blue while graph2's line is green.
        graph2.fillStyle = new FillStyle(Color.FromArgb(1677721600 + (Color.Blue.R << 16) + (Color.Blue.G << 8) + Color.Blue.B));
        graph2.valueFormat = "0";
        graph2.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        Legend legend = new Legend();
        legend.background = new FillStyle(Color.White);
        legend.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        // These legend entries are given LineStyle objects, matching the line series. Across these
        // examples addItem is called with a FillStyle, a LineStyle or an Image.
        legend.addItem("Products", new LineStyle(1, Color.Blue, LineStyle.LINE_NORMAL));
        legend.addItem("Services", new LineStyle(1, Color.Green, LineStyle.LINE_NORMAL));
        Title title = new Title("Sales (thousands $)");
        Axis xAxis = new Axis(Axis.HORIZONTAL, new Scale());
        Axis yAxis = new Axis(Axis.VERTICAL, new Scale());
        xAxis.tickAtBase = true;
        xAxis.scale.min = 0;
        yAxis.scale.min = 0;
        yAxis.scale.max = 7;
        yAxis.scaleTickInterval = 1;
        xAxis.scaleTickInterval = 1;

        xAxis.gridStyle = new LineStyle(1, Color.White, LineStyle.LINE_DOTS);
        yAxis.gridStyle = new LineStyle(1, Color.White, LineStyle.LINE_DOTS);

        // Uses the shared static lbls array, whereas the other month-labelled examples declare a
        // local array.
        xAxis.tickLabels = lbls;
        HAxisLabel xLabel = new HAxisLabel("Date", Color.White,
            new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular));
        VAxisLabel yLabel = new VAxisLabel("Brutto", Color.White,
            new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular));
        // vertical is set on a VAxisLabel only in this example.
        yLabel.vertical = true;
        LinePlotter linePlot = new LinePlotter();
        linePlot.fixedLimits = true;
        Chart lineCh = new Chart(title, linePlot, xAxis, yAxis);
        // A Red fill with gradientType set and no colorFrom or colorUntil.
        lineCh.back = new FillStyle(Color.Red);
        lineCh.back.gradientType = FillStyle.GRADIENT_HORIZONTAL;
        lineCh.XLabel = xLabel;
        lineCh.YLabel = yLabel;
        lineCh.legend = legend;
        lineCh.addSerie(graph2);
        lineCh.addSerie(graph1);
        return lineCh;
    }
    /// <summary>
    /// Builds a radar chart from two five-value line series on a RadarPlotter with no axes. Each of
    /// the five factors is given a range of 0 to 6.
    /// </summary>
    public static Chart Example12()
    {
        double[] d1 = { 1, 2, 3, 4, 5 };
        double[] d2 = { 2, 3, 4, 4.2, 3 };
        // FromArgb with Blue's three components gives an opaque colour equal in RGB to Blue (0, 0,
        // 255). The same construction is used for the fill two lines below.
        LineDataSerie graph1 = new LineDataSerie(doubleArrayToRValue(d1), new LineStyle(2, Color.FromArgb(Color.Blue.R, Color.Blue.G, Color.Blue.B), LineStyle.LINE_NORMAL));
        graph1.drawPoint = true;
        graph1.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        graph1.fillStyle = new FillStyle(Color.FromArgb(Color.Blue.R, Color.Blue.G, Color.Blue.B));
        LineDataSerie graph2 = new LineDataSerie(doubleArrayToRValue(d2), new LineStyle(2, Color.Green, LineStyle.LINE_NORMAL));
        graph2.drawPoint = true;
        graph2.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        graph2.fillStyle = new FillStyle(Color.Green);
        Legend legend = new Legend();
        legend.background = new FillStyle(Color.White);
        legend.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        legend.addItem("Products", new LineStyle(1, Color.Blue, LineStyle.LINE_NORMAL));
        legend.addItem("Services", new LineStyle(1, Color.Green, LineStyle.LINE_NORMAL));
        Title title = new Title("Sales (thousands $)");

        RadarPlotter rPlot = new RadarPlotter();
        // Five maxima and five minima, one per series value. The highest value, 5 in d1, stays
        // under the maximum of 6 on every factor, and d2 peaks at 4.2.
        double[] maxs = { 6, 6, 6, 6, 6 };
        double[] mins = { 0, 0, 0, 0, 0 };
        string[] names = { "factor1", "factor2", "factor3", "factor4", "factor5", "factor6" };
        rPlot.factorMaxs = maxs;
        rPlot.factorMins = mins;
        rPlot.factorNames = names;
        rPlot.backStyle = new FillStyle(Color.Yellow);
        rPlot.gridStyle = new LineStyle(1, Color.Black, LineStyle.LINE_DASHED);
        rPlot.gridFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        // Null axes, as in the pie examples; the per-factor ranges are set on rPlot instead.
        Chart radarCh = new Chart(title, rPlot, null, null);
        radarCh.back = new FillStyle(Color.Red);
        radarCh.back.gradientType = FillStyle.GRADIENT_HORIZONTAL;
        radarCh.legend = legend;
        radarCh.addSerie(graph2);
        radarCh.addSerie(graph1);
        return radarCh;
    }
    /// <summary>
    /// Builds a two-series line chart with translucent blue and green fills. Its x axis is
    /// configured with autoNumberOfTicks and a list of candidate intervals, and no tick labels are
    /// set.
    /// </summary>
    public static Chart Example5()
    {
        double[] d1 = { 3, 4, 3, 4, 5, 4, 2 };
        double[] d2 = { 2, 3, 4, 6, 6.4, 4.5, 6.1 };
        LineDataSerie graph1 = new LineDataSerie(doubleArrayToRValue(d1), new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL));
        graph1.drawPoint = true;
        graph1.valueFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
        // Same alpha-100 construction as Example1. Blue's components give 1677721600 + 255 =
        // 1677721855.
        graph1.fillStyle = new FillStyle(Color.FromArgb(1677721600 + (Color.Blue.R << 16) + (Color.Blue.G << 8) + Color.Blue.B));
        LineDataSerie graph2 = new LineDataSerie(doubleArrayToRValue(d2), new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL));
        graph2.drawPoint = true;
        graph2.valueFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
        // With Color.Green's components (0, 128, 0), 128 << 8 is 32768, so the value is 1677721600
        // + 32768 = 1677754368, alpha 100 over a dark green.
        graph2.fillStyle = new FillStyle(Color.FromArgb(1677721600 + (Color.Green.R << 16) + (Color.Green.G << 8) + Color.Green.B));
        Legend legend = new Legend();
        legend.addItem("Products", new FillStyle(Color.Blue));
        legend.addItem("Services", new FillStyle(Color.Green));
        Title title = new Title("Sales (thousands $)");
        Axis xAxis = new Axis(Axis.HORIZONTAL, new Scale());
        Axis yAxis = new Axis(Axis.VERTICAL, new Scale());
        xAxis.tickAtBase = true;
        xAxis.scale.min = 0;
        yAxis.scale.min = 0;
        xAxis.autoNumberOfTicks = 5;
        // Twenty-one ascending candidate intervals, running from 0.1 up to 1,000,000.
        double[] d = {0.1,0.5,1,2,3,4,5,7,10,25,50,100,250,500,1000,5000,10000,50000,100000,500000,1000000};
        xAxis.ticks_preferred_Interval = d;
        yAxis.scaleTickInterval = 1;
        xAxis.scaleTickInterval = 1;
        yAxis.bigTickInterval = 2;
        yAxis.gridStyle = new LineStyle(1, Color.Gray, LineStyle.LINE_NORMAL);

        HAxisLabel xLabel = new HAxisLabel("", Color.Blue,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        VAxisLabel yLabel = new VAxisLabel("Brutto", Color.Black,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        LinePlotter linePlot = new LinePlotter();
        Chart lineCh = new Chart(title, linePlot, xAxis, yAxis);
        lineCh.back = new FillStyle(Color.Yellow);
        lineCh.back.colorFrom = Color.Yellow;
        lineCh.back.colorUntil = Color.White;
        lineCh.back.gradientType = FillStyle.GRADIENT_HORIZONTAL;
        lineCh.XLabel = xLabel;
        lineCh.YLabel = yLabel;
        lineCh.legend = legend;
        lineCh.addSerie(graph2);
        lineCh.addSerie(graph1);
        return lineCh;
    }
    /// <summary>
    /// Builds a flat bar chart of two seven-value series with raised borders, a boxed gray legend
    /// and a background image. It is the BarPlotter counterpart of Example8 with all values
    /// positive.
    /// </summary>
    public static Chart Example6()
    {

        double[] d1 = { 1, 2, 3, 4, 5, 4, 2 };
        BarDataSerie bar = new BarDataSerie(doubleArrayToRValue(d1), new FillStyle(Color.Orange));
        bar.borderType = BarDataSerie.BORDER_RAISED;

        bar.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        // All seven values are positive, so the Red negativeStyle set below has no value in this
        // data to apply to. The top value 6.4 fits the 0 to 7 y range.
        double[] d2 = { 2, 3, 4, 4.2, 6.4, 4.5, 6.1 };
        BarDataSerie bar2 = new BarDataSerie(doubleArrayToRValue(d2), new FillStyle(Color.Green));

        bar2.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        bar2.borderType = BarDataSerie.BORDER_RAISED;
        bar2.negativeStyle = new FillStyle(Color.Red);
        Legend legend = new Legend();
        legend.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        legend.addItem("Company A", new FillStyle(Color.Orange));
        legend.addItem("Company B", new FillStyle(Color.Green));
        legend.background = new FillStyle(Color.LightGray);
        Title title = new Title("Benefits companies A & B");
        Axis xAxis = new Axis(Axis.HORIZONTAL, new Scale());
        Axis yAxis = new Axis(Axis.VERTICAL, new Scale());
        xAxis.tickAtBase = true;
        xAxis.scale.min = 0;
        xAxis.scale.max = 7;
        yAxis.scale.min = 0;
        yAxis.scale.max = 7;
        yAxis.IntegerScale = true;
        yAxis.scaleTickInterval = 1;
        xAxis.scaleTickInterval = 1;

        xAxis.gridStyle = new LineStyle(1, Color.White, LineStyle.LINE_DOTS);
        yAxis.gridStyle = new LineStyle(1, Color.White, LineStyle.LINE_DOTS);

        string[] labels = { "99", "00", "01", "02", "04", "03", "05", "06" };
        xAxis.tickLabels = labels;

        HAxisLabel xLabel = new HAxisLabel("Year", Color.Black,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        VAxisLabel yLabel = new VAxisLabel("million $", Color.Black,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        BarPlotter barPlot = new BarPlotter();
        Chart barCh = new Chart(title, barPlot, xAxis, yAxis);
        barPlot.interBarSpace = 1;
        barCh.XLabel = xLabel;
        barCh.YLabel = yLabel;
        barCh.legend = legend;
        barCh.addSerie(bar2);
        barCh.addSerie(bar);
        barCh.back = new FillStyle(Color.LightGray);
        barCh.backImage = Util.loadImage("back13.gif");
        return barCh;
    }
    /// <summary>
    /// Builds a cumulative bar chart of two series on a BarPlotter. It has thick light-gray axes,
    /// dashed grids and blank labels at both ends of the x axis.
    /// </summary>
    public static Chart Example7()
    {

        double[] d1 = { 1, 2, 3, 4, 5, 4, 2 };
        BarDataSerie bar = new BarDataSerie(doubleArrayToRValue(d1), new FillStyle(Color.Blue));

        bar.borderType = BarDataSerie.BORDER_RAISED;
        // The column sums of d1 and d2 are 3, 5, 7, 5.2, 6.4, 5.5 and 5.1. The largest, 3 + 4 = 7
        // at index 2, equals the yAxis.scale.max of 7 set below.
        double[] d2 = { 2, 3, 4, 1.2, 1.4, 1.5, 3.1 };
        BarDataSerie bar2 = new BarDataSerie(doubleArrayToRValue(d2), new FillStyle(Color.Red));
        // Only bar2 gets a value font; bar keeps the series default.
        bar2.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        bar2.borderType = BarDataSerie.BORDER_RAISED;

        Legend legend = new Legend();
        // The first legend entry is Red, the colour of bar2, which matches the addSerie order
        // below where bar2 is added first.
        legend.addItem("Company A", new FillStyle(Color.Red));
        legend.addItem("Company B", new FillStyle(Color.Blue));
        Title title = new Title("Benefits companies A + B");
        Axis xAxis = new Axis(Axis.HORIZONTAL, new Scale());
        Axis yAxis = new Axis(Axis.VERTICAL, new Scale());
        xAxis.tickAtBase = true;
        xAxis.scale.min = 0;
        // x runs from 0 to 8, and the nine labels have a blank at each end. That leaves seven year
        // labels between them for the seven values.
        xAxis.scale.max = 8;
        yAxis.scale.min = 0;
        yAxis.scale.max = 7;
        yAxis.IntegerScale = true;
        yAxis.scaleTickInterval = 1;
        xAxis.scaleTickInterval = 1;

        xAxis.style = new LineStyle(2, Color.LightGray, LineStyle.LINE_NORMAL);
        yAxis.style = new LineStyle(2, Color.LightGray, LineStyle.LINE_NORMAL);
        xAxis.gridStyle = new LineStyle(1, Color.LightGray, LineStyle.LINE_DASHED);
        yAxis.gridStyle = new LineStyle(1, Color.LightGray, LineStyle.LINE_DASHED);

        string[] labels = { "", "00", "01", "02", "03", "04", "05", "06", "" };
        xAxis.tickLabels = labels;

        HAxisLabel xLabel = new HAxisLabel("Year", Color.Black,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        VAxisLabel yLabel = new VAxisLabel("million $", Color.Black,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        BarPlotter barPlot = new BarPlotter();
        Chart barCh = new Chart(title, barPlot, xAxis, yAxis);
        barCh.XLabel = xLabel;
        barCh.YLabel = yLabel;
        barCh.legend = legend;
        barCh.addSerie(bar2);
        barCh.addSerie(bar);
        barCh.back = new FillStyle(Color.LightGray);
        // cumulative and back are set after the Chart was built and the series were added. barPlot
        // still names the same object that was given to the constructor.
        barPlot.cumulative = true;
        barPlot.back = new FillStyle(Color.White);
        return barCh;
    }

    /// <summary>
    /// Builds a combined chart from two plotters. A BarPlotter is given to the Chart constructor
    /// and a LinePlotter is added with addPlotter. Each plotter receives its series directly
    /// through its own addSerie, not through the chart.
    /// </summary>
    public static Chart Example10()
    {
        double[] d1 = { 1, 2, 3, 4, 5, 3, 4 };
        // d2 is d1 with a 0 placed in front, so the line has eight points against seven bars. The
        // tick labels below also have eight entries, with a blank first one.
        double[] d2 = { 0, 1, 2, 3, 4, 5, 3, 4 };
        LineDataSerie graph1 = new LineDataSerie(doubleArrayToRValue(d2), new LineStyle(2, Color.Blue, LineStyle.LINE_NORMAL));
        graph1.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        BarDataSerie bar1 = new BarDataSerie(doubleArrayToRValue(d1), new FillStyle(Color.Orange));

        bar1.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);

        Legend legend = new Legend();
        legend.background = new FillStyle(Color.White);
        legend.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        // Only the line series has a legend entry; the bar series has none.
        legend.addItem("Products", new LineStyle(1, Color.Blue, LineStyle.LINE_NORMAL));
        legend.verticalLayout = false;
        Title title = new Title("Sales (thousands $)");
        Axis xAxis = new Axis(Axis.HORIZONTAL, new Scale());
        Axis yAxis = new Axis(Axis.VERTICAL, new Scale());
        xAxis.tickAtBase = true;
        xAxis.scale.min = 0;
        yAxis.scale.min = 0;
        yAxis.scale.max = 7;
        yAxis.scaleTickInterval = 1;
        xAxis.scaleTickInterval = 1;

        string[] labels = { "", "June", "July", "Aug.", "Sept.", "Oct.", "Nov.", "Dec." };
        xAxis.tickLabels = labels;

        HAxisLabel xLabel = new HAxisLabel("", Color.Blue,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        VAxisLabel yLabel = new VAxisLabel("Brutto", Color.White,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        LinePlotter linePlot = new LinePlotter();
        BarPlotter barPlot = new BarPlotter();
        Chart barLineCh = new Chart(title, barPlot, xAxis, yAxis);
        barLineCh.addPlotter(linePlot);
        barLineCh.back = new FillStyle(Color.LightGreen);
        // Here colorFrom is White and colorUntil is LightGreen. The yellow examples pair them the
        // other way, using the base colour as colorFrom.
        barLineCh.back.colorUntil = Color.LightGreen;
        barLineCh.back.colorFrom = Color.White;
        barLineCh.back.gradientType = FillStyle.GRADIENT_VERTICAL;
        barLineCh.XLabel = xLabel;
        barLineCh.YLabel = yLabel;
        barLineCh.legend = legend;
        barLineCh.layout = Chart.LAYOUT_LEGEND_BOTTOM;
        linePlot.addSerie(graph1);
        barPlot.addSerie(bar1);
        // barWidth is set after the series was added, on the same object that was passed to the
        // Chart constructor.
        barPlot.barWidth = 20;

        return barLineCh;
    }

    /// <summary>
    /// Builds a chart of one MaxMinDataSerie with a range at each of eight points, overlaid by a
    /// dotted white line through the same points that shows green value text. It has a black
    /// background and a background image.
    /// </summary>
    public static Chart Example14()
    {
        double[] d1 = { 2, 1, 2, 3, 4, 5, 4, 3 };
        // At every index dMin ≤ d1 ≤ dMax holds; for example, index 4 gives 3 ≤ 4 ≤ 4.4. The
        // widest spread, 1.4, is at index 4, and the narrowest, 0.3, at index 1.
        double[] dMin = { 1.5, 0.85, 1.5, 2.8, 3, 4.8, 3.5, 2.5 };
        double[] dMax = { 2.3, 1.15, 2.5, 3.2, 4.4, 5.3, 4.5, 3.3 };
        MaxMinDataSerie graph1 = new MaxMinDataSerie(
                    doubleArrayToRValue(d1), null);
        graph1.drawPoint = true;
        graph1.drawLineEnd = true;
        graph1.pointColor = Color.Green;
        // The second and third value sets go in here. The range runs from dMax down to dMin
        // around each d1 point.
        graph1.setMaxMinValues(doubleArrayToRValue(dMax), doubleArrayToRValue(dMin));
        graph1.maxminStyle = new LineStyle(1, Color.White, LineStyle.LINE_NORMAL);
        // d2 repeats d1's eight values, so the dotted line passes through graph1's points.
        double[] d2 = { 2, 1, 2, 3, 4, 5, 4, 3 };
        LineDataSerie graph1a = new LineDataSerie(
            doubleArrayToRValue(d2),
            new LineStyle(1, Color.White, LineStyle.LINE_DOTS));

        graph1a.valueFont = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
        graph1a.valueColor = Color.Green;

        Title title = new Title("Price");
        title.color = Color.White;
        Axis xAxis = new Axis(Axis.HORIZONTAL, new Scale());
        Axis yAxis = new Axis(Axis.VERTICAL, new Scale());
        xAxis.tickAtBase = true;
        xAxis.scale.min = 0;
        yAxis.scale.min = 0;
        // The y range of 0 to 6 sits above dMax's highest value of 5.3.
        yAxis.scale.max = 6;
        yAxis.DescColor = Color.White;
        yAxis.scaleTickInterval = 1;
        xAxis.scaleTickInterval = 1;
        xAxis.bigTickInterval = 1;
        xAxis.DescColor = Color.White;

        // Eight labels for eight points with x starting at 0. Example13 instead starts at -1 with
        // a leading blank label.
        string[] labels = { "8 Jan.", "9", "10", "11", "12", "13", "14", "15 Jan." };
        xAxis.tickLabels = labels;
        xAxis.style = new LineStyle(1, Color.White, LineStyle.LINE_NORMAL);
        yAxis.style = new LineStyle(1, Color.White, LineStyle.LINE_NORMAL);

        HAxisLabel xLabel = new HAxisLabel("Week", Color.White,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        VAxisLabel yLabel = new VAxisLabel("Value", Color.White,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        LinePlotter linePlot = new LinePlotter();
        Chart lineCh = new Chart(title, linePlot, xAxis, yAxis);
        lineCh.XLabel = xLabel;
        lineCh.YLabel = yLabel;
        // The dotted line is added before the range series, the reverse of the order used for
        // Example13's first pair.
        lineCh.addSerie(graph1a);
        lineCh.addSerie(graph1);
        lineCh.back = new FillStyle(Color.Black);
        lineCh.backImage = Util.loadImage("back5.jpg");
        return lineCh;
    }
    /// <summary>
    /// Builds a line chart on a CurvePlotter where each series draws an image at its points. The
    /// series use the line types TYPE_CUBIC_NATURAL and TYPE_LEAST_SQUARES_LINE, over a yellow
    /// gradient and a background image.
    /// </summary>
    public static Chart Example15()
    {
        // All three images are loaded once at the start. Each marker Image is used twice, as the
        // series icon and as its legend marker, so both uses refer to the same instance.
        Image logo = Util.loadImage("point.gif");
        Image logo2 = Util.loadImage("point2.gif");
        Image backImage = Util.loadImage("back19.jpg");
        double[] d1 = { 1, 4, 3, 4, 5, 4, 2 };
        double[] d2 = { 2, 3, 4, 6, 6.4, 4.5, 6.1 };
        LineDataSerie graph1 = new LineDataSerie(doubleArrayToRValue(d1), new LineStyle(1, Color.Blue, LineStyle.LINE_NORMAL));
        graph1.drawPoint = true;
        graph1.icon = logo;
        graph1.lineType = LinePlotter.TYPE_CUBIC_NATURAL;
        // Width 2 and dashed, against width 1 and solid for graph1.
        LineDataSerie graph2 = new LineDataSerie(doubleArrayToRValue(d2), new LineStyle(2, Color.Green, LineStyle.LINE_DASHED));

        graph2.drawPoint = true;
        graph2.icon = logo2;
        graph2.lineType = LinePlotter.TYPE_LEAST_SQUARES_LINE;

        Legend legend = new Legend();
        legend.background = new FillStyle(Color.LightGray);
        legend.border = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        legend.addItem("Products", logo);
        legend.addItem("Services", logo2);
        Title title = new Title("Sales (thousands $)");
        Axis xAxis = new Axis(Axis.HORIZONTAL, new Scale());
        Axis yAxis = new Axis(Axis.VERTICAL, new Scale());
        xAxis.tickAtBase = true;
        xAxis.scale.min = 0;
        yAxis.scale.min = 0;
        yAxis.scaleTickInterval = 1;
        xAxis.scaleTickInterval = 1;
        yAxis.bigTickInterval = 2;
        yAxis.gridStyle = new LineStyle(1, Color.Gray, LineStyle.LINE_NORMAL);

        string[] labels = { "June", "July", "Aug.", "Sept.", "Oct.", "Nov.", "Dec." };
        xAxis.tickLabels = labels;

        HAxisLabel xLabel = new HAxisLabel("", Color.Blue,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        VAxisLabel yLabel = new VAxisLabel("Brutto", Color.Black,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        CurvePlotter linePlot = new CurvePlotter();
        Chart lineCh = new Chart(title, linePlot, xAxis, yAxis);
        lineCh.back = new FillStyle(Color.Yellow);
        lineCh.back.colorFrom = Color.Yellow;
        lineCh.back.colorUntil = Color.White;
        lineCh.back.gradientType = FillStyle.GRADIENT_HORIZONTAL;
        lineCh.XLabel = xLabel;
        lineCh.YLabel = yLabel;
        lineCh.legend = legend;
        lineCh.addSerie(graph2);
        lineCh.addSerie(graph1);
        // The background image was loaded at the top of the method and is attached last.
        lineCh.backImage = backImage;
        return lineCh;
    }

    /// <summary>
    /// Builds a candlestick chart from one MaxMinDataSerie that carries open, close, low and high
    /// values for eight points. The candlestick style comes from a LinePlotter with MaxMinType set
    /// to MM_CANDLESTICK.
    /// </summary>
    public static Chart Example11()
    {
        // At every index the low and high values bracket both open and close; for example, index 4
        // has open 4.3 and close 4, both between 3 and 4.4. Close is above open at indices 0, 1,
        // 2, 5 and 7 and below it at 3, 4 and 6.
        double[] dOpen = { 2, 1, 2, 3, 4.3, 5, 4, 3 };
        double[] dClose = { 2.3, 1.15, 2.5, 2.8, 4, 5.1, 3.5, 3.2 };
        double[] dMin = { 1.5, 0.85, 1.5, 2.8, 3, 4.8, 3, 2.5 };
        double[] dMax = { 2.5, 1.5, 2.6, 3.2, 4.4, 5.3, 4.5, 3.3 };
        MaxMinDataSerie graph1 = new MaxMinDataSerie(
                    doubleArrayToRValue(dOpen),
                    doubleArrayToRValue(dClose),
                    doubleArrayToRValue(dMin),
                    doubleArrayToRValue(dMax),
                    null);
        graph1.drawLineEnd = false;
        // This call replaces the values that were passed to the constructor, using dMax and then
        // dMin.
        graph1.setMaxMinValues(doubleArrayToRValue(dMax), doubleArrayToRValue(dMin));
        graph1.maxminStyle = new LineStyle(1, Color.Black, LineStyle.LINE_NORMAL);
        graph1.drawPoint = false;
        // positiveValueColor is the only value colour set on this series.
        graph1.positiveValueColor = Color.Yellow;
        Title title = new Title("Price");
        title.color = Color.Black;
        Axis xAxis = new Axis(Axis.HORIZONTAL, new Scale());
        Axis yAxis = new Axis(Axis.VERTICAL, new Scale());
        // tickAtBase is false only in this example; every other x axis in these examples sets it
        // to true.
        xAxis.tickAtBase = false;
        yAxis.ceroAxis = Axis.CEROAXIS_NO;
        yAxis.gridStyle = new LineStyle(1, Color.White, LineStyle.LINE_DASHED);
        // x starts at -1 with eight labels and no leading blank, unlike Example13.
        xAxis.scale.min = -1;
        yAxis.scale.min = 0;
        yAxis.scale.max = 6;
        yAxis.DescColor = Color.Black;
        yAxis.scaleTickInterval = 1;
        xAxis.scaleTickInterval = 1;
        xAxis.bigTickInterval = 1;
        xAxis.gridStyle = new LineStyle(1, Color.White, LineStyle.LINE_DASHED);
        xAxis.DescColor = Color.Black;

        string[] labels = { "8 Jan.", "9", "10", "11", "12", "13", "14", "15 Jan." };
        xAxis.tickLabels = labels;
        xAxis.style = new LineStyle(2, Color.Black, LineStyle.LINE_NORMAL);
        yAxis.style = new LineStyle(2, Color.Black, LineStyle.LINE_NORMAL);

        HAxisLabel xLabel = new HAxisLabel("Week", Color.Black,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        VAxisLabel yLabel = new VAxisLabel("Value", Color.Black,
            new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular));
        LinePlotter linePlot = new LinePlotter();
        // MaxMinType is set on the plotter before the Chart is built, while the series itself
        // carries only the values and line styles.
        linePlot.MaxMinType = LinePlotter.MM_CANDLESTICK;
        Chart lineCh = new Chart(title, linePlot, xAxis, yAxis);
        lineCh.XLabel = xLabel;
        lineCh.YLabel = yLabel;
        lineCh.addSerie(graph1);
        lineCh.back = new FillStyle(Color.Black);
        lineCh.backImage = Util.loadImage("back13.gif");
        return lineCh;
    }
}
