namespace SELTANIA.RChart
{
	/// <summary>
	/// The PieDataSerie class defines a set of values that can be plot on a pie chart.
	/// </summary>
	public class PieDataSerie : DataSerie
	{
		/// <summary>
		/// Running sum of slice values, used to work out each slice's share. Every add updates it,
		/// and nothing subtracts from it.
		/// </summary>
		internal double total = 0;
		public  System.Drawing.Color valueColor= System.Drawing.Color.Black;
	    public  System.Drawing.Font  valueFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Regular); 
		public Vector Styles = new Vector();
		public Vector itemsTogether = new Vector();
		public Vector itemsLabel = new Vector();
		public double textDistanceToCenter=1;
		public bool drawPercentages=true;
		
		/// <summary>
		/// Creates a PieDataSerie with the information provided.
		/// </summary>
		/// <param name="y">An array defining the values of the pie regions.</param>
		/// <param name="s">An array defining the fill style to use in each region in the pie.</param>
		/// <param name="keepTogether">An array of boolean indicating if each portion should be kept together when laying out pie chart labels.</param>
		/// <param name="labels">An array defining the label of each region in the pie.</param>
		public PieDataSerie(RValue[] y, FillStyle[] s, bool[] keepTogether, string[] labels)
		{	
			string ss="";
			bool k=true;
			valueFormat = "0.00";
			// Missing or short label and keepTogether arrays fall back to an empty label and true.
			// s must hold at least as many styles as y.
			for(int i=0 ; i<y.GetLength(0); i++){
				ss="";
				k=true;
				if(labels!=null)
					if(labels.GetLength(0) > i)
						ss=labels[i];
				if(keepTogether!=null)
					if(keepTogether.GetLength(0) > i)
						k=keepTogether[i];
				this.addPieData(y[i], s[i], k, ss);
			}
		}
		
		/// <summary>
		/// Creates a PieDataSerie with the information provided.
		/// </summary>
		/// <param name="y">An array defining the values of the pie regions.</param>
		/// <param name="s">An array defining the fill style to use in each region in the pie.</param>
		public PieDataSerie(RValue[] y, FillStyle[] s){
		
			valueFormat = "0.00";
			for(int i=0 ; i<y.GetLength(0); i++){
				this.addPieData(y[i], s[i]);
			}
		}		
		
		/// <summary>
		/// This overload adds an empty label, so itemsLabel stays aligned with yData.
		/// </summary>
		public void addPieData(RValue y, FillStyle s){
		
			yData.addElement(y);
			// y must not be null, because its value is read at once.
			total += y.getDouble();
			Styles.addElement(s);
			itemsTogether.addElement(true);
			itemsLabel.addElement("");
		}
		
		public void addPieData(RValue y, FillStyle s, bool keepTogether, string label){
		
			yData.addElement(y);
			total += y.getDouble();
			Styles.addElement(s);
			itemsTogether.addElement(keepTogether);
			// A null label is stored as an empty string so labels stay aligned with values by
			// index.
			if(label!=null)
				itemsLabel.addElement(label);
			else itemsLabel.addElement("");
		}
	}
}
