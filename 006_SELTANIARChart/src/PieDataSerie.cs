/*
 * Stores pie slices in four vectors kept at the same index: the value in yData, its fill style, a
 * keep-together flag and a label. total keeps a running sum of the values.
 */
using System.Drawing;

namespace SELTANIA.RChart
{
	/// <summary>
	/// Summary description for PieDataSerie.
	/// </summary>
	public class PieDataSerie : DataSerie
	{
		internal double total=0;
		public Vector Styles = new Vector();
		public Vector itemsTogether=new Vector();
		public Vector itemsLabel=new Vector();
		public Color valueColor =  Color.Black;
		public Font valueFont = new Font(new FontFamily("Arial"), 10);
		public double textDistanceToCenter=1.0;

		public bool drawPercentages=true;

		/// <summary>
		/// labels and keepTogether may be null or shorter than y, and missing entries become an
		/// empty label and true; s must be at least as long as y.
		/// </summary>
		public PieDataSerie(RValue[] y, FillStyle[] s,bool[] keepTogether, string[] labels) 
		{
			string label="";
			bool keepTog=true;
			this.valueFormat="0.00";
			for (int n = 0; n < y.GetLength(0); n++) 
			{
				label="";
				keepTog=true;
				if ((labels!=null) && (labels.GetLength(0)>n))
					label=labels[n];
				if ((keepTogether!=null) && (keepTogether.GetLength(0)>n))
					keepTog=keepTogether[n];
				addPieData(y[n], s[n],keepTog,label);
			}
		}

		public PieDataSerie(RValue[] y, FillStyle[] s) 
		{
			this.valueFormat="0.00";
			for (int n = 0; n < y.GetLength(0); n++) 
			{
				addPieData(y[n], s[n]);
			}
		}

		public void addPieData(RValue y, FillStyle s) 
		{
			yData.addElement(y);
			total+=y.getDouble();
			Styles.addElement(s);
			// This overload adds an empty label, so itemsLabel stays in step with yData.
			itemsTogether.addElement(true);
			itemsLabel.addElement("");
		}

		/// <summary>
		/// A null label is stored as an empty string, so every slice has a string label.
		/// </summary>
		public void addPieData(RValue y, FillStyle s,bool keepTogether, string label) 
		{
			yData.addElement(y);
			total+=y.getDouble();
			Styles.addElement(s);
			itemsTogether.addElement(keepTogether);
			if (label!=null)
				itemsLabel.addElement(label);
			else
				itemsLabel.addElement("");
		}
	}
}
