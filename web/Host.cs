namespace SELTANIA.RChart.Web
{
	using System;
	using System.IO;
	using System.Web;
	using System.Web.Hosting;

	/// <summary>
	/// Serves Default.aspx of the folder it is started in through Mono's own ASP.NET runtime and
	/// writes the page's HTML to the standard output. Paths in the page (the parameter file, the
	/// image directory) are relative to that folder.
	/// </summary>
	public class Host : MarshalByRefObject
	{
		public static void Main(string[] args)
		{
			// The runtime creates Host in a new application domain, which loads it from the bin
			// folder of the page's directory.
			Host host = (Host) ApplicationHost.CreateApplicationHost(typeof(Host), "/", Directory.GetCurrentDirectory());
			host.processRequest("Default.aspx");
		}

		public void processRequest(string page)
		{
			HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, "", Console.Out));
			Console.Out.Flush();
		}
	}
}
