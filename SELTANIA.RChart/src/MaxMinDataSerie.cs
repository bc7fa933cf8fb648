namespace SELTANIA.RChart
{
	/// <summary>
	/// The MaxMinDataSerie class defines a set of XY values, each with corresponding max and min values.
	/// </summary>
	public class MaxMinDataSerie : LineDataSerie
	{
		/// <summary>
		/// This is a line series with parallel lists for max, min and close values. These lists
		/// line up with the XY points by index, so every add path must keep them the same length.
		/// </summary>
		public bool drawLineEnd=true;
		public LineStyle maxminStyle = new LineStyle(1,System.Drawing.Color.Black, LineStyle.LINE_NORMAL);
		internal Vector maxData = new Vector();
		internal Vector minData = new Vector();
		internal Vector closeData=new Vector();
		public bool bubbleChart=false;
		public bool fillBubble=true;
		public System.Drawing.Color positiveValueColor=System.Drawing.Color.White;
		public System.Drawing.Color negativeValueColor=System.Drawing.Color.Red;
		public int openCloseWidth=7;
		
		/// <summary>
		/// Creates an empty MaxMinDataSerie.
		/// </summary>
		/// <param name="s">LineStyle object defining how to plot the line styles.</param>
		public  MaxMinDataSerie(LineStyle s){
			style = s;
		}
		
		/// <summary>
		/// Creates a MaxMinDataSerie with the XY data provided.
		/// </summary>
		/// <param name="x">Vector containing the X coordinates of the points.</param>
		/// <param name="y">Vector containing the Y coordinates of the points.</param>
		/// <param name="s">LineStyle object defining how to plot the line styles.</param>
		public MaxMinDataSerie(RValue[] x, RValue[] y, LineStyle s){

			// x and y must be at least as long as each other. Extra y entries are ignored, and a
			// shorter y throws.
			for(int i=0 ; i<x.GetLength(0); i++){
				addData(x[i], y[i]);
			}
			style = s;

		}
		/// <summary>
		/// Creates a MaxMinDataSerie with the XY data provided.
		/// Data X is calculated from initial constant startingXValue.
		/// </summary>
		/// <param name="y">Vector containing the Y coordinates of the points.</param>
		/// <param name="s">LineStyle object defining how to plot the line styles.</param>
		public MaxMinDataSerie(RValue[] y, LineStyle s){

			for(int i=0 ; i<y.GetLength(0); i++){
				addData(new RValue(LineDataSerie.startingXValue + i), y[i]);
			}
			
			style = s;
		}		
		
		/// <summary>
		/// Open/high/low/close constructor. X is startingXValue + i, and the open value is the Y.
		/// hi, lo and cl must be at least as long as op.
		/// </summary>
		public MaxMinDataSerie(RValue[] op, RValue[] cl, RValue[] hi, RValue[] lo, LineStyle s){

			for(int i=0 ; i<op.GetLength(0); i++){
				addData(new RValue(LineDataSerie.startingXValue + i), op[i]);
			}
			
			style = s;
			for(int i=0 ; i<op.GetLength(0); i++){
				maxData.addElement(hi[i]);
				minData.addElement(lo[i]);
				closeData.addElement(cl[i]);
				}
		}
		
		/// <summary>
		/// Adds an open-close and a max and min value to this serie.
		/// </summary>
		/// <param name="op">Open value.</param>
		/// <param name="cl">Close value.</param>
		/// <param name="max">Max value.</param>
		/// <param name="min">Min value.</param>
		public void addOHLCData(RValue op, RValue cl, RValue max, RValue min){

			// X here is count + 1, starting at 1, and ignores startingXValue. Mixing this with the
			// constructors can therefore give X values that are inconsistent.
			maxData.addElement(max);
			minData.addElement(min);
			closeData.addElement(cl);
			addData(new RValue(xData.size()+1),op);
		}		
		/// <summary>
		/// Adds a max and a min value to this serie.
		/// </summary>
		/// <param name="max">Max value.</param>
		/// <param name="min">Min value.</param>
		public void addMaxMinData(RValue max, RValue min){
			
			maxData.addElement(max);
			minData.addElement(min);
		}
		
		/// <summary>
		/// Sets the max and min values.
		/// </summary>
		/// <param name="Max">An array of max values.</param>
		/// <param name="Min">An array of min values.</param>
		public void setMaxMinValues(RValue[] Max, RValue[] Min){
		
			// When Min is null, each max is paired with a null min.
			for(int i=0 ; i<Max.GetLength(0); i++){
				if (Min!=null)
					addMaxMinData(Max[i], Min[i]);
				else addMaxMinData(Max[i], null);
			}
		}
		
	}
}
