/*
 * An ArrayList with Java-style method names. Each method passes straight to the ArrayList indexer,
 * Add, Count or Clear, so bounds and null handling are those of ArrayList.
 */
namespace SELTANIA.RChart
{
	/// <summary>
	/// Summary description for Vector.
	/// </summary>
	public class
	Vector : System.Collections.ArrayList
	{
		public Vector()
		{
		}
		public object elementAt(int i) 
		{
			return this[i];
		}

		public void setElementAt(object o, int i) 
		{
			this[i] = o;
		}

		public void addElement(object o) 
		{
			this.Add(o);
		}

		public int size() 
		{
			return  this.Count;
		}

		public void removeAllElements() 
		{
			this.Clear();
		}
	}
}
