using System;
using System.Data.Odbc;
using System.IO;
using SELTANIA.RChart;
using Xunit;

namespace RChart.Tests
{
	/// <summary>
	/// ODBCSource against a real ODBC driver: Debian's unixodbc with libsqliteodbc (driver SQLite3),
	/// on a temporary SQLite file.
	/// </summary>
	public class ODBCSourceTests : IDisposable
	{
		private String dbFile = Path.GetTempFileName();

		private String connectionString()
		{
			return "Driver=SQLite3;Database=" + dbFile;
		}

		/// <summary>
		/// Creates table t with one row for each value; the values go in as parameters.
		/// </summary>
		private void createTable(params object[] values)
		{
			using (OdbcConnection conn = new OdbcConnection(connectionString()))
			{
				conn.Open();
				new OdbcCommand("CREATE TABLE t (id INTEGER PRIMARY KEY, v REAL)", conn).ExecuteNonQuery();
				foreach (object value in values)
				{
					OdbcCommand insert = new OdbcCommand("INSERT INTO t (v) VALUES (?)", conn);
					insert.Parameters.Add(new OdbcParameter("v", value));
					insert.ExecuteNonQuery();
				}
			}
		}

		public void Dispose()
		{
			File.Delete(dbFile);
		}

		/// <summary>
		/// Column 0 of each row, joined by "|" with a NULL as an empty entry, feeds SERIE_DATA_1 of
		/// a line chart that builds with the three points.
		/// </summary>
		[Fact]
		public void queryFeedsSerieData()
		{
			createTable(1.5, DBNull.Value, 3.0);
			ODBCSource source = new ODBCSource();

			Assert.True(source.open(connectionString()));
			String data = source.executeQuery("SELECT v FROM t ORDER BY id");
			Assert.True(source.close());
			Assert.Equal("1.5||3", data);

			ChartLoader loader = new ChartLoader();
			loader.setParameter("TITLECHART", "ODBC");
			loader.setParameter("SERIE_1", "Values");
			loader.setParameter("SERIE_TYPE_1", "LINE");
			loader.setParameter("SERIE_DATA_1", data);
			Chart chart = loader.buildChart();
			DataSerie serie = chart.Plotters[0].getSerie(0);
			Assert.Equal(3, serie.getSize());
			Assert.Equal(1.5, serie.getElementY(0).getDouble());
			Assert.Equal(3.0, serie.getElementY(2).getDouble());
		}

		/// <summary>
		/// A connection string that fails gives false; with no connection opened, executeQuery
		/// gives "" and close gives false.
		/// </summary>
		[Fact]
		public void failedConnection()
		{
			Assert.False(new ODBCSource().open("Driver=NoSuchDriver;Database=" + dbFile));

			ODBCSource neverOpened = new ODBCSource();
			Assert.Equal("", neverOpened.executeQuery("SELECT 1"));
			Assert.False(neverOpened.close());
		}

		/// <summary>
		/// A second query after the first one's reader closed the connection
		/// (CommandBehavior.CloseConnection) gives "" until open is called again; a bad query
		/// gives "".
		/// </summary>
		[Fact]
		public void failedQueries()
		{
			createTable(7.0);
			ODBCSource source = new ODBCSource();
			Assert.True(source.open(connectionString()));
			Assert.Equal("7", source.executeQuery("SELECT v FROM t"));
			Assert.Equal("", source.executeQuery("SELECT v FROM t"));

			Assert.True(source.open(connectionString()));
			Assert.Equal("", source.executeQuery("SELECT v FROM no_such_table"));
			Assert.True(source.close());
		}
	}
}
