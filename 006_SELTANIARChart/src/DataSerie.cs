using System;
using System.Drawing.Drawing2D;
namespace SELTANIA.RChart 
{
	/// <summary>
	/// Represents a dataserie and all information related with the plot
	/// </summary>
	public class DataSerie
	{
		
		public string[] dataLabels;
		/// <summary>
		/// Collection of x values
		/// </summary>
		public Vector xData = new Vector();
		/// <summary>
		/// Collection of y values
		/// </summary>
		public Vector yData = new Vector();
		public Vector hotAreas = new Vector();

		/// <summary>
		/// Name of the Serie
		/// </summary>
		public string name="";

		/// <summary>
		/// Format of the values (used in production of labels too)
		/// </summary>
		public string valueFormat="0";
		/// <summary>
		/// If true, this serie will be plotted with values of the second Y axis
		/// </summary>
		public bool secondYAxis = false;
		/// <summary>
		/// Template for labels
		/// </summary>
		public string labelTemplate = "";
		/// <summary>
		/// Is the Serie plotted with values from another x Axis
		/// </summary>
		public Axis secondaryXAxis = null;
		/// <summary>
		/// Is the Serie plotted with values from a Y Axis other than the base Y axis
		/// </summary>
		public Axis secondaryYAxis = null;

		/// <summary>
		/// Collection of tip string
		/// </summary>
		public string [] tips = new string[0];
		/// <summary>
		/// Collection of links for rendering the chart as a map
		/// </summary>
		public string [] htmlLinks = new string[0];




		/// <summary>
		/// Default constructor
		/// </summary>
		public DataSerie()
		{
		}
		/// <summary>
		/// Constructor with initial set of xy values
		/// </summary>
		public DataSerie(RValue[] x, RValue[] y)
		{
			// x and y must have the same length; a shorter y throws when indexed.
			for (int i=0; i < x.GetLength(0); i++)
				addData(x[i], y[i]);		
		}
		/// <summary>
		/// Constructor with initial set of y values
		/// </summary>
		public DataSerie(RValue[] y)
		{
			// X values default to the positions 0, 1, 2 and so on.
			for (int i=0; i < y.GetLength(0); i++)
				addData(new RValue(i), y[i]);
		}

		/// <summary>
		/// Constructor with initial set of y values from initial value X
		/// </summary>
		public DataSerie(RValue[] y, int startingXValue)
		{
			// For example, startingXValue 5 with three values gives X values 5, 6 and 7.
			for (int i=0; i < y.GetLength(0); i++)
				addData(new RValue(startingXValue+i), y[i]);
		}
		/// <summary>
		/// Adds an xy value to the Serie
		/// </summary>
		public void addData(RValue x, RValue y)
		{
			xData.addElement(x);
			yData.addElement(y);
		}


		/// <summary>
		/// Returns the number of elements in the serie
		/// </summary>
		public int getSize() 
		{
			// The count comes from yData; xData is expected to have the same length.
			return yData.size();
		}

		/// <summary>
		/// Redefines the x values of the serie
		/// </summary>
		public void setDatax(RValue [] x)
		{
			// Entries past the current size are ignored, so this never grows the serie.
			for (int i=0; i < x.GetLength(0); i++)
				if (i< xData.size())
					xData.setElementAt(x[i], i);
		}
		/// <summary>
		/// Returns element x at index i
		/// </summary>
		public RValue getElementX(int i) { return (RValue)xData.elementAt(i);}
		/// <summary>
		/// Returns element y at index i
		/// </summary>
		public RValue getElementY(int i) { return (RValue)yData.elementAt(i);}



		/// <summary>
		/// Converts a double to a String using valueFormat property
		/// </summary>
		public string doubleToString(double d) 
		{
			// An empty format falls back to the default double-to-string conversion.
			if (valueFormat.CompareTo("") == 0) 
				return ""+d;
			else 
				return d.ToString(valueFormat);
		}

		/// <summary>
		/// Substitutes the value at the specified index 
		/// </summary>
		public void replaceYValueAt(int index, double newValue) 
		{
			// The vector is rebuilt rather than changed in place, so yData becomes a new object.
			// Any earlier reference to the old vector keeps the old values. An index past the end
			// does nothing.
			if (index < yData.size()) 
			{
				Vector d = new Vector();
				for (int i=0; i < yData.size(); i++)
					if (index == i)
						d.addElement(new RValue(newValue));
					else
						d.addElement(yData.elementAt(i));
				yData = d;
			}
		}

		/// <summary>
		/// Substitutes the x value at the specified index
		/// </summary>
		public void replaceXValueAt(int index, double newValue) 
		{
			// Same as replaceYValueAt: an index past the end is ignored and xData is replaced by a
			// new vector.
			if (index < xData.size()) 
			{
				Vector d = new Vector();
				for (int i=0; i < xData.size(); i++)
					if (index == i)
						d.addElement(new RValue(newValue));
					else
						d.addElement(xData.elementAt(i));
				xData = d;
			}
		}

		/// <summary>
		/// Substitutes the xy value at the specified index  
		/// </summary>
		public void replaceXYValueAt(int index, double newValueX, double newValueY) 
		{
			replaceXValueAt(index, newValueX);
			replaceYValueAt(index, newValueY);
		}

	}

}
