<%@ Page Language="C#" %>
<%@ Register TagPrefix="rchart" Namespace="SELTANIA.RChart" Assembly="SELTANIA.RChart" %>
<script runat="server">
	// The control writes its GIF into LocalImageDirectory, a folder of the server: the page's images/.
	void Page_Load(object sender, EventArgs e)
	{
		chart.LocalImageDirectory = Server.MapPath("images");
	}
</script>
<html>
<head><title>RChart web controls</title></head>
<body>
<!-- Both controls read the same parameter file and have the same size, so the map fits the image. -->
<rchart:ChartWebControl id="chart" runat="server" paramFile="chart.txt" ImageHTMLPrefix="images/" Width="500" Height="350" />
<rchart:ChartMapWebControl id="chartMap" runat="server" paramFile="chart.txt" Width="500" Height="350" />
</body>
</html>
