namespace SELTANIA.RChart
{
	using System;
	using System.Drawing;

	/// <summary>
	/// The legend of the chart. Each item is a sample (a line in a LineStyle, a square in a
	/// FillStyle or an image) beside its name. The chart's layout sets the box it is drawn in.
	/// </summary>
	public class Legend : ChartComponent
	{
		public FillStyle background = null;
		public LineStyle border = null;
		public Color color = Color.Black;
		public Font font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
		/// <summary>
		/// Items are drawn one under another when true, else in a row.
		/// </summary>
		public bool verticalLayout = true;
		/// <summary>
		/// When not empty, it heads the items.
		/// </summary>
		public string legendLabel = "";

		private Vector names = new Vector();
		// a LineStyle, a FillStyle or an Image for each name
		private Vector samples = new Vector();

		private const int margin = 5;
		private const int sampleWidth = 20;

		public void addItem(string name, LineStyle s)
		{
			addSample(name, s);
		}

		public void addItem(string name, FillStyle s)
		{
			addSample(name, s);
		}

		public void addItem(string name, Image s)
		{
			addSample(name, s);
		}

		private void addSample(string name, object s)
		{
			names.addElement(name);
			samples.addElement(s);
		}

		/// <summary>
		/// Width of the sample of item i.
		/// </summary>
		private int getSampleWidth(int i)
		{
			if (samples.elementAt(i) is Image)
				return ((Image)samples.elementAt(i)).Width;
			return sampleWidth;
		}

		/// <summary>
		/// Height of the row of item i: the text height or the image height, whichever is larger.
		/// </summary>
		private int getItemHeight(Graphics g, int i)
		{
			int h = (int)g.MeasureString("X", font).Height;
			if (samples.elementAt(i) is Image)
				h = Math.Max(h, ((Image)samples.elementAt(i)).Height);
			return h;
		}

		/// <summary>
		/// Draws the sample of item i in the box px, py, pw, ph.
		/// </summary>
		private void drawSample(Graphics g, int i, int px, int py, int pw, int ph)
		{
			object s = samples.elementAt(i);
			if (s is LineStyle)
				((LineStyle)s).draw(g, px, py + ph / 2, px + pw, py + ph / 2);
			if (s is FillStyle)
			{
				int size = Math.Min(pw, ph) - 2;
				int sy = py + (ph - size) / 2;
				((FillStyle)s).draw(g, px, sy, px + size, sy + size);
			}
			if (s is Image)
				g.DrawImage((Image)s, px, py + (ph - ((Image)s).Height) / 2, ((Image)s).Width, ((Image)s).Height);
		}

		public void draw(Graphics g)
		{
			if (background != null)
				background.draw(g, x, y, x + width, y + height);
			if (border != null)
				border.drawRect(g, x, y, x + width - 1, y + height - 1);

			Brush brush = new SolidBrush(color);
			int px = x + margin;
			int py = y + margin;
			if (legendLabel != null && legendLabel.Length > 0)
			{
				g.DrawString(legendLabel, font, brush, px, py);
				py += (int)g.MeasureString(legendLabel, font).Height + margin;
			}
			for (int i = 0; i < names.size(); i++)
			{
				string name = (string)names.elementAt(i);
				int h = getItemHeight(g, i);
				int sw = getSampleWidth(i);
				drawSample(g, i, px, py, sw, h);
				g.DrawString(name, font, brush, px + sw + margin, py + (h - (int)g.MeasureString(name, font).Height) / 2);
				if (verticalLayout)
					py += h + margin;
				else
					px += sw + margin + (int)g.MeasureString(name, font).Width + 2 * margin;
			}
		}
	}
}
