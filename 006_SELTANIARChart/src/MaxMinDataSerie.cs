/*
 * A line series for high-low and open-high-low-close data. The open values go through addData as
 * the Y data. maxData, minData and closeData hold the high, low and close values at the same
 * index. The public fields carry drawing options for this series.
 */
using System.Drawing;

namespace SELTANIA.RChart
{
	/// <summary>
	/// Summary description for MaxMinDataSerie.
	/// </summary>
	public class MaxMinDataSerie: LineDataSerie
	{

		internal Vector maxData = new Vector();
		internal Vector minData = new Vector();
		internal Vector closeData = new Vector();
		public bool drawLineEnd=true;
		public LineStyle maxminStyle = new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);

		// support for bubble charts
		public bool bubbleChart = false;
		public bool fillBubble = true;
		public Color positiveValueColor = Color.White;
		public Color negativeValueColor = Color.Red;
				
		public int openCloseWidth = 7;

		public MaxMinDataSerie(LineStyle s)
		{
			style = s;
		}

		/// <summary>
		/// y must have at least as many elements as x, or indexing y throws.
		/// </summary>
		public MaxMinDataSerie(RValue[] x, RValue[] y, LineStyle s) 
		{
			for (int n = 0; n < x.GetLength(0); n++) 
			{
				addData(x[n], y[n]);
			}
			style = s;
		}


		public MaxMinDataSerie(RValue[] y, LineStyle s) 
		{
			for (int n = 0; n < y.GetLength(0); n++) 
			{
				addData(new RValue(LineDataSerie.startingXValue + n), y[n]);
			}
			style = s;
		}

		/// <summary>
		/// X values are startingXValue plus the index, and cl, hi and lo must be at least as long
		/// as op.
		/// </summary>
		public MaxMinDataSerie(RValue[] op,RValue[] cl, RValue[] hi, RValue[] lo, LineStyle s) 
		{
			for (int n = 0; n < op.GetLength(0); n++) 
			{
				addData(new RValue(LineDataSerie.startingXValue + n), op[n]);
			}
			style = s;
			for (int n = 0; n < op.GetLength(0); n++) 
			{
				maxData.addElement(hi[n]);
				minData.addElement(lo[n]);
				closeData.addElement(cl[n]);
			}
		}

		/// <summary>
		/// The x value is the point count before adding plus 1, so the first OHLC point gets x 1.
		/// </summary>
		public void addOHLCData(RValue op ,RValue cl ,RValue max, RValue min) 
		{
			maxData.addElement(max);
			minData.addElement(min);
			closeData.addElement(cl);
			addData(new RValue(xData.size() + 1), op);
		}


		/// <summary>
		/// This adds no x or y point, so it is up to the caller to keep these values in step with
		/// the Y data by index.
		/// </summary>
		public void addMaxMinData(RValue max, RValue min) 
		{
			maxData.addElement(max);
			minData.addElement(min);
		}

		public void setMaxMinValues(RValue[] Max, RValue[] Min) 
		{
			for (int n = 0; n < Max.GetLength(0); n++) 
			{
				// A null Min array stores a null low for each high.
				if (Min != null)
					addMaxMinData(Max[n], Min[n]);
				else 
					addMaxMinData(Max[n], null);

			}
		}
		}
}
