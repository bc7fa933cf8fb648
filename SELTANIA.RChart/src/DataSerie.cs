using System;

namespace SELTANIA.RChart
{
/// <summary>
/// This class represents a data serie byte of the set of points to be plotted in a plotter.
/// </summary>
	public class DataSerie: Object
	{
		/// <summary>
		/// if labels are shown, they are stored here
		/// </summary>
		public string[] dataLabels;
		/// <summary>
		/// x points of the serie.
		/// </summary>
		public Vector xData=new Vector();
		/// <summary>
		/// Y points of the serie.
		/// </summary>
		public Vector yData=new Vector();
		/// <summary>
		/// serie name.
		/// </summary>
		public string name="";
		/// <summary>
		/// format used to draw values.Default to'0'.
		/// </summary>
		public string valueFormat="0";
		/// <summary>
		/// stores the hot areas of the serie
		/// </summary>
		public Vector hotAreas=new Vector();
		/// <summary>
		/// switch to enable if the values of the DataSerie are to be shown in the second Y Axis
		/// </summary>
		public bool secondYAxis=false;
		/// <summary>
		/// label template that represents this serie
		/// </summary>
		public string labelTemplate="";
		/// <summary>
		/// secondary Xaxis used in this serie
		/// </summary>
		public Axis secondaryXAxis=null;
		/// <summary>
		/// secondary Y axis used in this serie
		/// </summary>
		public Axis secondaryYAxis=null;
		/// <summary>
		/// array of tips to be shown for each point of chart.
		/// </summary>
		public string[] tips=new string[0];
		/// <summary>
		/// array of html href links to be associated for each point of a chart
		/// </summary>
		public string[] htmlLinks=new string[0];
		/// <summary>
		/// create a void data serie
		/// </summary>
		public DataSerie()
		{
		}
		/// <summary>
		/// create a new serie with the specified data
		/// </summary>
		/// <param name="x">x data series</param>
		/// <param name="y">y data series</param>
		public DataSerie(RValue[] x,RValue[] y)
		{
			// x and y are paired by index; a y array shorter than x throws, and extra y values are
			// ignored.
			for(int i=0;i<x.GetLength(0);i++)
			{
				addData(x[i],y[i]);
			}	
		}
		/// <summary>
		/// create a new serie with the number of data values specified
		/// </summary>
		/// <param name="y">y values</param>
		public DataSerie(RValue[] y)
		{
			for(int i=0;i<y.GetLength(0);i++)
			{
				// X values are the indexes 0, 1, 2 and so on.
				addData(new RValue(i),y[i]);
			}	
		}
		/// <summary>
		/// create a new serie with the specified datay and starting value
		/// </summary>
		/// <param name="y">y values of the serie</param>
		/// <param name="startingXValue">starting value for X variables</param>
		public DataSerie(RValue[] y,int startingXValue)
		{
			for(int i=0;i<y.GetLength(0);i++)
			{
				addData(new RValue(startingXValue+i),y[i]);
			}	
		}
		/// <summary>
		/// adds a new data value to the serie
		/// </summary>
		/// <param name="x">x value to add</param>
		/// <param name="y">y value to add</param>
		public void addData(RValue x,RValue y)
		{
				// xData and yData are kept the same length, because getSize counts only yData.
				this.xData.addElement(x);
				this.yData.addElement(y);
		}
		/// <summary>
		/// size of the series
		/// </summary>
		/// <returns>number of points of the serie</returns>
		public int getSize()
		{
			return yData.size();
		}
		/// <summary>
		/// sets x series data to the values given
		/// </summary>
		/// <param name="x">new x value for the serie points</param>
		public void setDatax(RValue[] x)
		{
			// Only existing points are overwritten; extra values in x are ignored and the series
			// never grows.
			for(int i=0;i<x.GetLength(0);i++)
				if(i<xData.size())
					xData.setElementAt(x[i],i);			
		}
		/// <summary>
		/// gets the x value for the i-nth data value of the serie
		/// </summary>
		/// <param name="i">element index</param>
		/// <returns>x value</returns>
		public RValue getElementX(int i)
		{
			return (RValue)xData.elementAt(i);
		}
		/// <summary>
		/// gets the y value for the i-nth data value of the serie
		/// </summary>
		/// <param name="i">element index</param>
		/// <returns>y value</returns>
		public RValue getElementY(int i)
		{
			return(RValue)yData.elementAt(i);
		}
		/// <summary>
		/// converts a decimal value to a string representation by applying the valueFormat string
		/// </summary>
		/// <param name="d">value to be converted</param>
		/// <returns>string representation according to the valueFormat</returns>
		public string doubleToString(double d)
		{
			//no decimal conversion
			if(this.valueFormat.CompareTo("")==0)
				return ""+d;
			//decimap conversion
			else
				return d.ToString(this.valueFormat);
		}
		/// <summary>
		/// sets a new Y value to the data value specified by the index
		/// </summary>
		/// <param name="index">index of the value</param>
		/// <param name="newValue">new value to replace</param>
		public void replaceYValueAt(int index,double newValue)
		{	
			// A fresh list is built and replaces the field, so a Vector fetched through yData
			// before the call still holds the old value; a negative index matches no element and
			// changes nothing.
			if(index<this.yData.size())
			{
				Vector newData=new Vector();
				for(int i=0;i<this.yData.size();i++)
					if(index==i)
						newData.addElement(new RValue(newValue));
					else
						newData.addElement(this.yData.elementAt(i));
				this.yData=newData;
			}
		}
		/// <summary>
		/// sets a new X value to the data value specified by the index
		/// </summary>
		/// <param name="index">index of the value</param>
		/// <param name="newValue">new value to replace</param>
		public void replaceXValueAt(int index,double newValue)
		{	
			if(index<this.xData.size())
			{
				Vector newData=new Vector();
				for(int i=0;i<this.xData.size();i++)
					if(index==i)
						newData.addElement(new RValue(newValue));
					else
						newData.addElement(this.xData.elementAt(i));
				this.xData=newData;
			}
		}
		/// <summary>
		/// sets a new X value and a new Y value at the specified index
		/// </summary>
		/// <param name="index">value index</param>
		/// <param name="newValueX">new X value</param>
		/// <param name="newValueY">new Y value</param>
		public void replaceXYValueAt(int index,double newValueX,double newValueY)
		{
			// X is replaced before Y; an index beyond either list changes nothing in that list.
			this.replaceXValueAt(index,newValueX);
			this.replaceYValueAt(index,newValueY);		
		}
	}
}
