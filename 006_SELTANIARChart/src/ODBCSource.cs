using System;
using System.Drawing.Drawing2D;
using System.Data;
using System.Data.Odbc;

namespace SELTANIA.RChart
{
	public class ODBCSource
	{
		/// <summary>
		/// Set only by open(); while it is null, close() and executeQuery() end up in their catch
		/// blocks and return false or "".
		/// </summary>
		private System.Data.Odbc.OdbcConnection Conn=null;
		public ODBCSource()
		{
		}

		/// <summary>
		/// Returns false instead of throwing when the connection string is rejected or the server
		/// cannot be reached; the message goes to the console.
		/// </summary>
		public bool open(String odbcString)
		{
			try
			{
				
				Conn=new System.Data.Odbc.OdbcConnection(odbcString);
				Conn.Open();
				return true;
			}
			catch(Exception e)
			{
				System.Console.WriteLine("Error opening DB: "+e.Message);
				return false;
			}
		}

		public bool close()
		{
			try
			{
				Conn.Close();
				return true;
			}
			catch(Exception e)
			{
				System.Console.WriteLine("Error closing db: "+e.Message);
				return false;
			}
		}

		public String executeQuery(String query)
		{
			OdbcDataReader r1=null;
			try
			{
				OdbcCommand c1=new OdbcCommand(query,this.Conn);
				// CloseConnection makes r1.Close() also close Conn, so open() must be called again
				// before another query.
				r1=c1.ExecuteReader(CommandBehavior.CloseConnection);
				// Only column 0 is read. Rows are joined with "|", and a NULL becomes an empty
				// entry, so three rows "a", NULL, "c" give "a||c".
				String results="";
				String s1="";
				int rcount=0;
				while(r1.Read())
				{
					if(rcount>0)results=results+"|";
					if(r1.IsDBNull(0))s1="";
					else
					{
						object o1=r1.GetValue(0);
						s1=Convert.ToString(o1);
					}
					results=results+s1;
					rcount++;
				}
				r1.Close();
				return results;
			}
			catch(Exception ex)
			{
				System.Console.WriteLine("Error executing query: "+ex.Message);
				if(r1!=null)r1.Close();
				// An empty string is returned both on failure and when there are no rows, so
				// callers cannot tell the two apart.
				return "";
			}
		}
	}
}
