/*
 * Wraps one ODBC connection: open() connects with the given connection string, executeQuery()
 * reads only the first column of each row and joins the values with '|', and close() closes the
 * connection. Failures are printed to the console and returned as false or an empty string instead
 * of being thrown.
 */
using System;
using System.Drawing.Drawing2D;
using System.Data;
using System.Data.Odbc;

namespace SELTANIA.RChart
{
	public class ODBCSource
	{
		private System.Data.Odbc.OdbcConnection Conn=null;
		public ODBCSource()
		{
		}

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
			OdbcDataReader reader=null;
			try
			{
				OdbcCommand command=new OdbcCommand(query,this.Conn);
				// CloseConnection makes reader.Close() also close Conn, so open() must be called again
				// before another query.
				reader=command.ExecuteReader(CommandBehavior.CloseConnection);
				String results="";
				String value="";
				int rcount=0;
				while(reader.Read())
				{
					if(rcount>0)results=results+"|";
					// A NULL gives an empty entry, so rows 5, NULL, 7 yield "5||7"; no rows also
					// yields "", like a failure.
					if(reader.IsDBNull(0))value="";
					else
					{
						value=Convert.ToString(reader.GetValue(0));
					}
					results=results+value;
					rcount++;
				}
				reader.Close();
				return results;
			}
			catch(Exception ex)
			{
				System.Console.WriteLine("Error executing query: "+ex.Message);
				if(reader!=null)reader.Close();
				return "";
			}
		}
	}
}
