using System.Collections;
namespace SELTANIA.RChart
{
	/// <summary>
	/// The Vector class creates an auxiliar list type which can be derived from IList.
	/// </summary>
    public class Vector : ArrayList
    {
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
            return this.Count;
        }

        public void removeAllElements()
        {
            this.Clear();
        }
    }
}
