/*
 * Lays out and draws a chart label from a tag-marked format string. The constructor builds that
 * string. initialize parses it into tag objects and measures each line's width and height. paint
 * then resolves position, anchor and size tags, hands the label to the chart for placement and
 * renders it: text, images, background, border and an optional line to an anchor. The measured
 * line arrays and the required size are shared between these steps, so initialize must run before
 * paint. Rendering records a clickable rectangle and passes the label to the chart's hot areas.
 */
namespace SELTANIA.RChart
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using SELTANIA.RChart.Tags;
	public class ChartLabel : IFloatingObject
	{
		/// <summary>
		/// Values for align. render shifts each line by its spare width for centre and right.
		/// </summary>
		internal const int ALIGN_LEFT = 0;
		internal const int ALIGN_CENTER = 1;
		internal const int ALIGN_RIGHT = 2;
		/// <summary>
		/// Values for borderShape, used by both the background fill and the border drawing in
		/// render.
		/// </summary>
		internal const int BORDER_RECT = 0;
		internal const int BORDER_ROUNDRECT = 1;
		internal const int BORDER_OVAL = 2;
		/// <summary>
		/// Values for rotationAlign: the pivot is the bitmap centre or the label's top left corner.
		/// </summary>
		internal const int ROTATE_CENTER = 0;
		internal const int ROTATE_LEFTTOP = 1;
		
		public System.String getLayerId()
		{
			return layerId;
		}
		
		public void  setLayerId(System.String id)
		{
			layerId = id;
		}
		
		/// <summary>
		/// Rectangle built at the end of render, whose right and bottom corners sit one pixel
		/// inside the required size.
		/// </summary>
		internal Polygon clickableArea = null;
		
		protected Chart chart = null;
		private System.String sFormat = "";
		/// <summary>
		/// Per-line measured width and height, indexed by line number. preProcessTags doubles both
		/// arrays when line feeds reach their length, and render reads them by the same index.
		/// </summary>
		private System.Int32[] lineWidths = new System.Int32[100];
		private System.Int32[] lineHeights = new System.Int32[100];
		/// <summary>
		/// Index of the last line, so lineCount + 1 lines exist.
		/// </summary>
		private int lineCount = 0;
		/// <summary>
		/// Label size in pixels. It grows to the widest line plus margins and to the summed line
		/// heights plus margins, or to a larger size tag.
		/// </summary>
		internal int requiredWidth = 0;
		internal int requiredHeight = 0;
		public System.Drawing.Font defaultFont = new System.Drawing.Font(FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Regular);
		public System.Drawing.Color defaultColor = System.Drawing.Color.Black;
		private System.Drawing.Font currentFont = null;
		private System.Drawing.Color currentColor = System.Drawing.Color.Black;
		/// <summary>
		/// Tag objects parsed from sFormat, null until initialize. Every later pass walks them in
		/// order.
		/// </summary>
		private TagObject[] objects = null;
		
		internal FillStyle background = null;
		internal LineStyle border = null;
		internal int borderShape = BORDER_RECT;
		internal System.String clickInfo = "";
		/// <summary>
		/// Rotation in degrees. Only 90, -90, 180, 270, 45 and -45 are kept; any other value
		/// becomes 0. render sets it back to 0 after drawing.
		/// </summary>
		internal int rotation = 0;
		internal int rotationAlign = ROTATE_CENTER;
		internal int positionX = 0;
		internal int positionY = 0;
		internal int align = ALIGN_LEFT;
		internal int anchorX = 0;
		internal int anchorY = 0;
		/// <summary>
		/// Inner padding in pixels on each side. Both size calculations add it twice per axis.
		/// </summary>
		internal int marginX = 2;
		internal int marginY = 2;
		internal LineStyle lineToAnchor = null;
		internal System.String name = "";
		internal System.String tip = "";
		/// <summary>
		/// Set by a position tag's IGNORE=TRUE attribute. Nothing here resets it, and once true it
		/// blocks later position, anchor and size tags.
		/// </summary>
		internal bool ignorePosition = false;
		protected System.String layerId = "";
		
		
		public ChartLabel(System.String pformat, System.String pvalue, bool pvertical, bool pCenter)
		{
			// erstelle ein Label
			if (pformat.Length == 0)
				pformat = pvalue;
			if (pvertical)
				pformat = "@rotation value='90'@" + pformat;
			if (pCenter)
				pformat = "@align value='CENTER'@" + pformat;
			int pos = pformat.IndexOf("#value#");
			if (pos >= 0)
			{
				// 7 is the length of "#value#". Only its first occurrence is replaced.
				pformat = pformat.Substring(0, pos) + pvalue + pformat.Substring(pos + 7);
			}
			this.sFormat = pformat;
		}
		
		/// <summary>
		/// A quarter turn swaps the label's width and height. 180 and 45 degree turns keep the
		/// unrotated size.
		/// </summary>
		internal int getRotatedWidth()
		{
			if (rotation == 90 || rotation == - 90 || rotation == 270)
				return requiredHeight;
			return requiredWidth;
		}
		internal int getRotatedHeight()
		{
			if (rotation == 90 || rotation == - 90 || rotation == 270)
				return requiredWidth;
			return requiredHeight;
		}
		
		/// <summary>
		/// Parses the format into objects, which paint walks, and fills the line measures; both
		/// must exist before paint. Colour and font start from the defaults.
		/// </summary>
		public void  initialize(System.Drawing.Graphics g, Chart c)
		{
			chart = c;
			TagParser parser = new TagParser();
			objects = parser.parseTags(sFormat);
			
			currentColor = defaultColor;
			currentFont = defaultFont;
			
			preProcessTags(g);
		}
		
		/// <summary>
		/// Position and size tags are resolved first, so the chart gets the label with its final
		/// size for placement. Only then does the label register itself and render.
		/// </summary>
		public void  paint(System.Drawing.Graphics g, int x, int y, int width, int height)
		{
			preProcessPositionTags(g, x, y, width, height);
			
			// bei chart Labels ist die Position erst hier zu bestimmen!
			if (chart != null)
				chart.placeFloatingObject(this);
			
			if (chart != null)
				chart.addFloationgObject(this);
			render(g);
		}
		
		/// <summary>
		/// Adds the width of each text and image to the current line and records the tallest font
		/// per line. The line arrays grow when the line feeds outnumber them.
		/// lineCount and lineWidths are never reset here, so calling this twice adds to the old
		/// totals.
		/// </summary>
		protected void  preProcessTags(System.Drawing.Graphics g)
		{
			
			// Font tags change currentFont while measuring. The saved font is restored at the end.
			Font savedFont = currentFont;
			
			positionX = positionY = 0;
			// Both start at 1 so the size is never zero. A size tag can only raise them, and the
			// measured text raises them again after the loop.
			requiredWidth = 1;
			requiredHeight = 1;
			
			// The height of "H" in the current font is the baseline line height. A later font tag
			// on the same line can only raise it.
			lineHeights[lineCount] = (int) (g.MeasureString("H", currentFont).Height);
			
			for (int i = 0; i < objects.GetLength(0); i++)
			{
				// A line feed starts a new line. Both arrays double when lineCount reaches their
				// length, e.g. at 100 they become 200 long.
				if (objects[i].compareAtt(TagObject.ATT_TYPE, TagObject.TAG_LF))
				{
					lineCount++;
					if (lineCount >= lineHeights.Length)
					{
						System.Array.Resize(ref lineHeights, lineCount * 2);
						System.Array.Resize(ref lineWidths, lineCount * 2);
					}
					lineHeights[lineCount] = (int) (g.MeasureString("H", currentFont).Height);
				}
				if (objects[i].compareAtt(TagObject.ATT_TYPE, TagObject.TAG_STRING))
				{
					// Text widths add up per line, each measured with the font active at that
					// point in the tags.
					lineWidths[lineCount] = lineWidths[lineCount] + (int) (g.MeasureString(objects[i].getAttribute(TagObject.ATT_VALUE), currentFont).Width);
				}
				if (objects[i].compareAtt(TagObject.ATT_TYPE, TagObject.TAG_OBJECT))
				{
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_ALIGN))
					{
						if (objects[i].compareAtt(TagObject.ATT_VALUE, "CENTER"))
							align = ALIGN_CENTER;
						if (objects[i].compareAtt(TagObject.ATT_VALUE, "LEFT"))
							align = ALIGN_LEFT;
						if (objects[i].compareAtt(TagObject.ATT_VALUE, "RIGHT"))
							align = ALIGN_RIGHT;
					}
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_BACKGROUND))
					{
						// Background fill style. render draws a background only when this is set.
						background = ChartLoader.convertFillStyle(objects[i].getAttribute(TagObject.ATT_VALUE));
					}
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_BORDER))
					{
						border = LineStyle.createFromString(objects[i].getAttribute(TagObject.ATT_VALUE));
                        // The SHAPE attribute picks the outline. Without it borderShape keeps its
                        // value, BORDER_RECT by default.
                        if (objects[i].compareAtt("SHAPE", "ROUNDRECT"))
                        {
                            borderShape = BORDER_ROUNDRECT;
                        }
                        if (objects[i].compareAtt("SHAPE", "OVAL"))
                        {
                            borderShape = BORDER_OVAL;
                        }

					}
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_ROTATION))
					{
						rotation = parseInt(objects[i].getAttribute(TagObject.ATT_VALUE));
						if (rotation != 90 && rotation != - 90 && rotation != 180 && rotation != 270 && rotation != 45 && rotation != - 45)
							rotation = 0;
						if (objects[i].compareAtt("CENTER", "LEFTTOP"))
							rotationAlign = ROTATE_LEFTTOP;
					}
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_CLICKINFO))
					{
						clickInfo = objects[i].getAttribute(TagObject.ATT_VALUE);
					}
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_TIP))
					{
						tip = objects[i].getAttribute(TagObject.ATT_VALUE);
					}
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_POSITION))
						if (objects[i].compareAtt("IGNORE", "TRUE"))
							ignorePosition = true;
					// A size tag sets a minimum size. Its values go through calcX and calcY, so
					// they may be pixels, a percent of the chart or axis values.
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_SIZE))
						if (!ignorePosition)
						{
							System.String[] str = ChartLoader.convertList(objects[i].getAttribute(TagObject.ATT_VALUE), ",");
							// A missing list is treated as empty, so absent values leave the size
							// untouched.
							if (str == null)
								str = new System.String[0];
							if (str.GetLength(0) > 0)
							{
								int clx = calcX(str[0]);
								if (clx > requiredWidth)
									requiredWidth = clx;
							}
							if (str.GetLength(0) > 1)
							{
								int cly = calcY(str[1]);
								if (cly > requiredHeight)
									requiredHeight = cly;
							}
						}
					// Margins replace the default of 2 pixels per axis.
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_MARGIN))
					{
						System.String[] str = ChartLoader.convertList(objects[i].getAttribute(TagObject.ATT_VALUE), ",");
						if (str == null)
							str = new System.String[0];
						if (str.GetLength(0) > 0)
							marginX = calcX(str[0]);
						if (str.GetLength(0) > 1)
							marginY = calcY(str[1]);
					}
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_FONT))
					{
						Font f2 = ChartLoader.convertFont(objects[i].getAttribute(TagObject.ATT_VALUE));
						if (f2 != null)
						{
							currentFont = f2;
							// A larger font raises the current line's height; a smaller one leaves
							// it unchanged.
							if (g.MeasureString("H", currentFont).Height > lineHeights[lineCount])
								lineHeights[lineCount] = (int) (g.MeasureString("H", currentFont).Height);
						}
					}
					// Images add their pixel width to the line but not to its height.
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_IMAGE))
					{
						System.Drawing.Image img = getImage(objects[i].getAttribute(TagObject.ATT_VALUE));
						if (img != null)
							lineWidths[lineCount] = lineWidths[lineCount] + img.Width;
					}
				}
			}
			
			// calculate the required size 
			
			int w = 0;
			int h = marginY * 2;
			for (System.Int32 ic = 0; ic <= lineCount; ic++)
			{
				int lw = lineWidths[ic] + marginX * 2;
				if (w < lw)
					w = lw;
				h += lineHeights[ic];
			}
			if (w > requiredWidth)
				requiredWidth = w;
			if (h > requiredHeight)
				requiredHeight = h;
			currentFont = savedFont;
		}
		
		
		
		/// <summary>
		/// Returns null when Util.loadImage throws, after writing the message to the console.
		/// Callers then skip the image.
		/// </summary>
		private System.Drawing.Image getImage(System.String imageStr)
		{
			System.Drawing.Image image = null;
			try
			{
				image = Util.loadImage(imageStr);
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine("Error getImage():  " + e.Message);
			}
			return image;
		}
		
		/// <summary>
		/// Starts from the area handed in by paint as both position and minimum size, then applies
		/// position, anchor and size tags and redoes the line-based size. The result replaces the
		/// size found by preProcessTags.
		/// </summary>
		protected void  preProcessPositionTags(System.Drawing.Graphics g, int x, int y, int width, int height)
		{
			positionX = x;
			positionY = y;
			requiredWidth = width;
			requiredHeight = height;
			
			
			for (int i = 0; i < objects.GetLength(0); i++)
			{
				if (objects[i].compareAtt(TagObject.ATT_TYPE, TagObject.TAG_OBJECT))
				{
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_POSITION))
					{
						if (objects[i].compareAtt("IGNORE", "TRUE"))
							ignorePosition = true;
						if (!ignorePosition)
						{
							System.String[] str = ChartLoader.convertList(objects[i].getAttribute(TagObject.ATT_VALUE), ",");
							if (str == null)
								str = new System.String[0];
							// Position values may be relative: a leading + or - offsets from the
							// passed x or y.
							if (str.GetLength(0) > 0)
								positionX = calcRelativeX(str[0], x);
							if (str.GetLength(0) > 1)
								positionY = calcRelativeY(str[1], y);
						}
					}
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_ANCHOR) && !ignorePosition)
					{
						// The anchor tag's LINE attribute gives the style of the line drawn from
						// the anchor point to the label.
						lineToAnchor = LineStyle.createFromString(objects[i].getAttribute("LINE"));
						System.String[] str = ChartLoader.convertList(objects[i].getAttribute(TagObject.ATT_VALUE), ",");
						if (str == null)
							str = new System.String[0];
						if (str.GetLength(0) > 0)
						{
							// Anchor coordinates are absolute and use calcX and calcY without the
							// relative forms.
							anchorX = calcX(str[0]);
						}
						if (str.GetLength(0) > 1)
						{
							anchorY = calcY(str[1]);
						}
					}
					// Size tags here again raise requiredWidth and requiredHeight above the passed
					// area.
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_SIZE) && !ignorePosition)
					{
						System.String[] str = ChartLoader.convertList(objects[i].getAttribute(TagObject.ATT_VALUE), ",");
						if (str == null)
							str = new System.String[0];
						if (str.GetLength(0) > 0)
						{
							int obw = calcX(str[0]);
							if (obw > requiredWidth)
								requiredWidth = obw;
						}
						if (str.GetLength(0) > 1)
						{
							int obh = calcY(str[1]);
							if (obh > requiredHeight)
								requiredHeight = obh;
						}
					}
				}
			}
			
			// calculate the required size 
			int w = 0;
			int h = marginY * 2;
			// Same line-based size as in preProcessTags. The larger of this size and the tag or
			// area size wins.
			for (int i = 0; i <= lineCount; i++)
			{
				int lw = lineWidths[i] + marginX * 2;
				if (w < lw)
					w = lw;
				h += lineHeights[i];
			}
			if (w > requiredWidth)
				requiredWidth = w;
			if (h > requiredHeight)
				requiredHeight = h;
			
		}
		
		/// <summary>
		/// Draws in a fixed order: anchor line, background, tag contents, then border. Rotated
		/// labels go through a bitmap, which is drawn turned at the end.
		/// </summary>
		protected void  render(System.Drawing.Graphics g2)
		{
			currentColor = defaultColor;
			currentFont = defaultFont;
			
			System.Drawing.Graphics g = g2;
			int aktx = positionX;
			int akty = positionY;
			
			// The anchor line is drawn only for unrotated labels. It ends at the bottom edge when
			// the anchor lies below the top, else at the top edge. It meets the left corner when
			// the anchor is at or left of positionX, else the right corner.
			if ((lineToAnchor != null) && (rotation == 0))
			{
				if (anchorY > positionY)
				{
					if (anchorX <= positionX)
						lineToAnchor.draw(g2, anchorX, anchorY, positionX, positionY + requiredHeight - 1);
					else
						lineToAnchor.draw(g2, anchorX, anchorY, positionX + requiredWidth, positionY + requiredHeight - 1);
				}
				else
				{
					if (anchorX <= positionX)
						lineToAnchor.draw(g2, anchorX, anchorY, positionX, positionY);
					else
						lineToAnchor.draw(g2, anchorX, anchorY, positionX + requiredWidth, positionY);
				}
			}
			
			System.Drawing.Image img = null;
			Color imgColor = Color.FromArgb(1, 1, 1);
			
			// A rotated label is drawn into an offscreen bitmap at 0,0. The fill colour 1,1,1 is
			// used as the bitmap background, made transparent when the bitmap is drawn below.
			if (rotation != 0)
			{
				img = new System.Drawing.Bitmap(requiredWidth, requiredHeight);
				g = Graphics.FromImage(img);
				g.FillRectangle(new SolidBrush(imgColor), 0, 0, requiredWidth, requiredHeight);
				
				// Drawing inside the bitmap starts at its origin. The real position was saved in
				// aktx and akty.
				positionX = 0;
				positionY = 0;
			}
			
			int lc = 0;
			int xpos = positionX;
			// Text starts one margin below the top. Each line feed moves down by the height of the
			// finished line.
			int ypos = positionY + marginY;
			
			int posx0 = 0;
			if (background != null)
			{
				System.Drawing.Color savedColor = currentColor;
				
				if (borderShape == BORDER_RECT)
					background.draw(g, positionX, positionY, positionX + requiredWidth - 1, positionY + requiredHeight - 1);
				// The round rect is two crossing rectangles and a circle of diameter 10 in each corner.
				if (borderShape == BORDER_ROUNDRECT)
				{
					background.draw(g, positionX + 5, positionY, positionX + requiredWidth - 6, positionY + requiredHeight - 1);
					background.draw(g, positionX, positionY + 5, positionX + requiredWidth - 1, positionY + requiredHeight - 6);
					background.drawArc(g, positionX, positionY, 10, 10, 0, 360);
					background.drawArc(g, positionX + requiredWidth - 11, positionY, 10, 10, 0, 360);
					background.drawArc(g, positionX, positionY + requiredHeight - 11, 10, 10, 0, 360);
					background.drawArc(g, positionX + requiredWidth - 11, positionY + requiredHeight - 11, 10, 10, 0, 360);
				}
				// The oval reaches past the label. For 100 by 20 it starts 10 and 2 pixels before
				// the position and is 119 by 25.
				if (borderShape == BORDER_OVAL)
					background.drawArc(g, (int) (positionX - (requiredWidth * 0.1)), (int) (positionY - (requiredHeight * 0.1)), (int) (requiredWidth + (requiredWidth * 0.2) - 1), (int) (requiredHeight + (requiredHeight * 0.3) - 1), 0, 360);
				
				currentColor = savedColor;
			}
			
			if (align == ALIGN_CENTER)
				xpos += (requiredWidth - marginX * 2 - lineWidths[0]) / 2;
			if (align == ALIGN_RIGHT)
				xpos += requiredWidth - marginX * 2 - lineWidths[0];
			// posx0 is the left edge of the current line's text, to which a CR tag returns.
			posx0 = xpos + marginX;
			xpos = posx0;
			
			// output
			for (int i = 0; i < objects.GetLength(0); i++)
			{
				if (objects[i].compareAtt(TagObject.ATT_TYPE, TagObject.TAG_LF))
				{
					lc++;
					// A new line restarts from positionX and is realigned using that line's own
					// width.
					xpos = positionX;
					ypos += lineHeights[lc - 1];
					if (align == ALIGN_CENTER)
						xpos += (requiredWidth - marginX * 2 - lineWidths[lc]) / 2;
					if (align == ALIGN_RIGHT)
						xpos += requiredWidth - marginX * 2 - lineWidths[lc];
					posx0 = xpos + marginX;
				}
				if (objects[i].compareAtt(TagObject.ATT_TYPE, TagObject.TAG_BACKSPACE))
				{
					// A backspace moves left by the width of one space in the current font.
					xpos = xpos - (int) (g.MeasureString(" ", currentFont).Width);
				}
				if (objects[i].compareAtt(TagObject.ATT_TYPE, TagObject.TAG_CR))
				{
					xpos = posx0;
				}
				System.String outStr;
				System.Drawing.Font fct;
				System.Drawing.Image imgt;
				
				if (objects[i].compareAtt(TagObject.ATT_TYPE, TagObject.TAG_STRING))
				{
					outStr = objects[i].getAttribute(TagObject.ATT_VALUE);
					// Each string is bottom-aligned in its line. It is drawn at the line's top
					// plus the line height minus the string's own height, so mixed fonts share a
					// bottom edge.
					g.DrawString(outStr, currentFont, new SolidBrush(currentColor), xpos, ypos + lineHeights[lc] - (int) (g.MeasureString(outStr, currentFont).Height));
					xpos = xpos + (int) (g.MeasureString(outStr, currentFont).Width);
				}
				
				if (objects[i].compareAtt(TagObject.ATT_TYPE, TagObject.TAG_OBJECT))
				{
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_FONT))
					{
						if (null != (fct = ChartLoader.convertFont(objects[i].getAttribute(TagObject.ATT_VALUE))))
							currentFont = fct;
					}
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_COLOR))
					{
						// Colour tags are read only here, since colour does not change the
						// measured size.
						currentColor = ChartLoader.convertColor(objects[i].getAttribute(TagObject.ATT_VALUE));
					}
					if (objects[i].compareAtt(TagObject.ATT_OBJECT_NAME, TagObject.OBJ_IMAGE))
					{
						imgt = getImage(objects[i].getAttribute(TagObject.ATT_VALUE));
						
						if (imgt != null)
						{
							// Images are drawn from the line's top and advance xpos by their
							// width.
							g.DrawImage(imgt, xpos, ypos);
							xpos += imgt.Width;
						}
					}
				}
			}
			
			if (border != null)
			{
				if (borderShape == BORDER_RECT)
					border.drawRect(g, positionX, positionY, positionX + requiredWidth - 1, positionY + requiredHeight - 1);
				if (borderShape == BORDER_ROUNDRECT)
				{
					// The round-rect border is four straight sides inset 5 pixels, plus four
					// quarter arcs of a 10-pixel circle at the corners.
					border.draw(g, positionX + 5, positionY, positionX + requiredWidth - 6, positionY);
					border.draw(g, positionX + 5, positionY + requiredHeight - 1, positionX + requiredWidth - 6, positionY + requiredHeight - 1);
					border.draw(g, positionX, positionY + 5, positionX, positionY + requiredHeight - 6);
					border.draw(g, positionX + requiredWidth - 1, positionY + 5, positionX + requiredWidth - 1, positionY + requiredHeight - 6);
					border.drawArc(g, positionX, positionY, 10, 10, 180, 90);
					border.drawArc(g, positionX + requiredWidth - 11, positionY, 10, 10, 270, 90);
					border.drawArc(g, positionX + requiredWidth - 11, positionY + requiredHeight - 11, 10, 10, 0, 90);
					border.drawArc(g, positionX, positionY + requiredHeight - 11, 10, 10, 90, 90);
				}
				if (borderShape == BORDER_OVAL)
					border.drawArc(g, (int) (positionX - (requiredWidth * 0.1)), (int) (positionY - (requiredHeight * 0.1)), (int) (requiredWidth + (requiredWidth * 0.2) - 1), (int) (requiredHeight + (requiredHeight * 0.3) - 1), 0, 360);
			}
			
			if (rotation != 0)
			{
				// The bitmap goes onto the target turned about its centre or its top left corner,
				// at the position the label had before drawing.
				((System.Drawing.Bitmap) img).MakeTransparent(imgColor);
				positionX = aktx;
				positionY = akty;
				// The rotation replaces g2's transform only for this one draw. The old transform
				// is put back afterwards, so later drawing is not turned.
				Matrix t2 = new Matrix();
				if (rotationAlign == ROTATE_CENTER)
					t2.RotateAt(rotation, new Point(positionX + img.Width / 2, positionY + img.Height / 2));
				else
					t2.RotateAt(rotation, new Point(positionX, positionY));
				Matrix t1 = g2.Transform;
				g2.Transform = t2;
				g2.DrawImage(img, positionX, positionY);
				g2.Transform = t1;
			}
			
			clickableArea = null;
			// With rotation cleared, a later render draws unrotated unless rotation is set again.
			rotation = 0;
			
			// The hot area is the unrotated rectangle at the label's position, even for rotated
			// labels.
			clickableArea = new Polygon();
			clickableArea.addPoint(positionX, positionY);
			clickableArea.addPoint(positionX, positionY + requiredHeight - 1);
			clickableArea.addPoint(positionX + requiredWidth - 1, positionY + requiredHeight - 1);
			clickableArea.addPoint(positionX + requiredWidth - 1, positionY);
			// Each render passes the label to chart.chartHotAreas.addElement.
			if (chart != null)
				chart.chartHotAreas.addElement(this);
		}
		
		
		
		
		
		
		
		/// <summary>
		/// An empty string keeps x. A leading + or - offsets x by calcX of the rest, and anything
		/// else is absolute. Example: x 50 and "+10px" give 60.
		/// </summary>
		protected int calcRelativeX(System.String s, int x)
		{
			// relativ Angabe -x abc
			if (s.Length == 0)
				return x;
			else if (s.IndexOf("+") == 0)
				return x + calcX(s.Substring(1));
			else if (s.IndexOf("-") == 0)
				return x - calcX(s.Substring(1));
			else
				return calcX(s);
		}
		
		/// <summary>
		/// Same rules as calcRelativeX on the vertical axis, using calcY.
		/// </summary>
		protected int calcRelativeY(System.String s, int y)
		{
			// relativ Angabe -x abc
			if (s.Length == 0)
				return y;
			else if (s.IndexOf("+") == 0)
				return y + calcY(s.Substring(1));
			else if (s.IndexOf("-") == 0)
				return y - calcY(s.Substring(1));
			else
				return calcY(s);
		}
		
		/// <summary>
		/// Uses pixels if "px" follows a number, or a percent of chart.width if "%" does, with
		/// integer division. Otherwise it maps an X axis value to a screen coordinate, or returns 0
		/// when the chart has no X axis. Example: chart width 400 and "25%" give 100.
		/// </summary>
		protected int calcX(System.String s)
		{
			// wenn ein 'px' angegeben ist verwende es
			if (s.IndexOf("px") > 0)
				return parseInt(s.Substring(0, (s.IndexOf("px")) - (0)));
			// wenn ein '%' angegeben ist verwende es
			else if (s.IndexOf("%") > 0)
				return ((chart.width * parseInt(s.Substring(0, (s.IndexOf("%")) - (0)))) / 100);
				// sonst rufe den corrector zur Bestimmung auf
			else if (chart.XAxis == null)
				return 0;
			else
				return chart.XAxis.scale.getScreenCoord(Util.ToDouble(s));
		}
		
		/// <summary>
		/// Same as calcX but uses chart.height and the Y axis. For example, height 300 and "10%"
		/// give 30.
		/// </summary>
		protected int calcY(System.String s)
		{
			// wenn ein 'px' angegeben ist verwende es
			if (s.IndexOf("px") > 0)
				return parseInt(s.Substring(0, (s.IndexOf("px")) - (0)));
			// wenn ein '%' angegeben ist verwende es
			else if (s.IndexOf("%") > 0)
				return ((chart.height * parseInt(s.Substring(0, (s.IndexOf("%")) - (0)))) / 100);
				// sonst rufe den corrector zur Bestimmung auf
			else if (chart.YAxis == null)
				return 0;
			else
				return chart.YAxis.scale.getScreenCoord(Util.ToDouble(s));
		}
		
		/// <summary>
		/// Returns 0 for text that Convert.ToInt32 rejects, after logging it to the console.
		/// </summary>
		private int parseInt(System.String s)
		{
			try
			{
				return System.Convert.ToInt32(s);
			}
			catch (System.Exception e)
			{
				System.Console.WriteLine("Error parseInt " + s + " " + e.Message);
			}
			return 0;
		}
		
		public System.String getName()
		{
			return name;
		}
		
		public System.String getClickInfo()
		{
			return clickInfo;
		}
		
		public System.String getTip()
		{
			return tip;
		}
		
		public int getX()
		{
			return positionX;
		}
		
		public void  setX(int x)
		{
			positionX = x;
		}
		
		public int getY()
		{
			return positionY;
		}
		
		public void  setY(int y)
		{
			positionY = y;
		}
		
		/// <summary>
		/// The bounds span the full required size, one pixel wider and taller than the corners of
		/// clickableArea.
		/// </summary>
		public Polygon getObjectBounds()
		{
			Polygon bounds = new Polygon();
			bounds.addPoint(positionX, positionY);
			bounds.addPoint(positionX + requiredWidth, positionY);
			bounds.addPoint(positionX + requiredWidth, positionY + requiredHeight);
			bounds.addPoint(positionX, positionY + requiredHeight);
			return bounds;
		}
	}
}
