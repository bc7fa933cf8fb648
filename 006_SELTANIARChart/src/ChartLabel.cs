/*
 * Builds and draws a text annotation from a tagged format string that mixes plain text with tags
 * for line breaks, fonts, colours, images, alignment, background, border, rotation, position,
 * anchor line and size. The constructor folds the rotation and centering flags into the format and
 * substitutes the value. initialize parses the tags and measures each line with preProcessTags.
 * paint then applies the position, anchor and size tags for a given box, passes the label to the
 * chart, and render draws it. The per-line arrays, lineCount and requiredWidth/requiredHeight are
 * filled during measuring and read while drawing, so initialize must run before paint; objects
 * stays null until then.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SELTANIA.RChart.Tags;
namespace SELTANIA.RChart
{
    /// <summary>
    /// Text object used to anotate chart.
    /// </summary>
    public class ChartLabel: IFloatingObject
	{
		internal const int ALIGN_LEFT     =0;
        internal const int ALIGN_CENTER   =1;
        internal const int ALIGN_RIGHT    =2;

		/// <summary>
		/// Chosen by the SHAPE attribute of the border tag; it decides how both the background and
		/// the border are drawn.
		/// </summary>
		internal int borderShape=BORDER_RECT;
        internal const int BORDER_RECT    =0;
        internal const int BORDER_ROUNDRECT=1;
        internal const int BORDER_OVAL     =2;

		/// <summary>
		/// Set by render only for unrotated labels; it is null after a rotated render.
		/// </summary>
		internal Polygon clickableArea=null;

		public string getLayerId()
		{
			return layerId;
		}

		public void setLayerId(string id)
		{
			layerId=id;
		}

		/// <summary>
		/// Only 0, ±90, 180, 270 and ±45 survive parsing; any other value is reset to 0.
		/// </summary>
		internal int rotation=0;
		internal int rotationAlign=ROTATE_CENTER;
		internal const int ROTATE_CENTER  =0;
		internal const int ROTATE_LEFTTOP =1;

		protected Chart chart=null;

        private string sFormat="";
		/// <summary>
		/// Indexed by line number (0..lineCount); ensureLineCapacity grows both arrays together
		/// when line-feed tags exceed 100 lines.
		/// </summary>
		private int[] lineWidths=new int[100];
		private int[] lineHeights=new int[100];
		private int lineCount=0;

		/// <summary>
		/// Size of the label box in pixels, which includes the margins and is never smaller than
		/// the measured text.
		/// </summary>
		internal int requiredWidth=0; 
		internal int requiredHeight=0;
        
        /// <summary>
        /// Font used in Chart.
        /// </summary>
        public Font defaultFont=new Font(new FontFamily("Arial"),10);
        /// <summary>
        /// Color used in Chart.
        /// </summary>
        public Color defaultColor=Color.Black;


        /// <summary>
        /// Tracks font changes made by tags while measuring or drawing; both passes start again
        /// from defaultFont.
        /// </summary>
        private Font currentFont=null;
        private Color currentColor=Color.Black;

        private TagObject[] objects=null;

		internal FillStyle background=null;
		internal LineStyle border=null;

		internal string clickInfo="";

		internal int positionX=0;
        internal int positionY=0;
		internal int align=ALIGN_LEFT;

		/// <summary>
		/// Target point of the leader line drawn by render, taken from the anchor tag.
		/// </summary>
		internal int anchorX=0;
        internal int anchorY=0;
		internal int marginX=2;
        internal int marginY=2;
		internal LineStyle lineToAnchor=null;

		internal string name="";
		internal string tip="";

		/// <summary>
		/// Once true it stays true and disables the position, anchor and size tags that follow.
		/// </summary>
		internal bool ignorePosition=false;

		protected string layerId="";
        /// <summary>
        /// ChartLabel object use to Anotate chart as string.
        /// </summary>
        /// <param name="pformat">Format the specifies ChartLebl.</param>
        /// <param name="pvalue">String Value.</param>
        /// <param name="pvertical">if true must be drawed as vertical text.</param>
        /// <param name="pCenter">if true the text is centered.</param>
        public ChartLabel(string pformat,string pvalue,bool pvertical,bool pCenter)
		{
			// An empty format falls back to the value itself, so ("", "12", false, false) simply
			// shows "12".
			if(pformat.Length==0)
				pformat=pvalue;
			
			if(pvertical)
				pformat="@rotation value='90'@"+pformat;

			// The align prefix is added after the rotation prefix, so with both flags set the
			// format begins "@align value='CENTER'@@rotation value='90'@".
			if(pCenter)
				pformat="@align value='CENTER'@"+pformat;

            // Only the first "#value#" is replaced (7 is its length): "Total: #value# kg" with "5"
            // becomes "Total: 5 kg".
            int p=pformat.IndexOf("#value#");
			if(p>=0)
				pformat=pformat.Substring(0,p)+pvalue+pformat.Substring(p+7);

            sFormat=pformat;
		}
	
		/// <summary>
		/// Quarter turns swap width and height; 180 and ±45 return the unrotated width.
		/// </summary>
		internal int getRotatedWidth()
		{
			if(rotation==90||rotation==-90||rotation==270)
				return requiredHeight;
			return requiredWidth;
		}

		internal int getRotatedHeight()
		{
			if(rotation==90||rotation==-90||rotation==270)
				return requiredWidth;
			return requiredHeight;
		}

        /// <summary>
        /// Initialize the object.
        /// </summary>
        /// <param name="g">Graphic object use to draw.</param>
        /// <param name="c">Chart containing the object.</param>
		public void initialize(Graphics g,Chart c)
		{
			// The chart must be stored before measuring, because calcX and calcY read its width,
			// height and axes.
			chart=c;
            TagParser parser=new TagParser();
            objects=parser.parseTags(sFormat);

			currentColor=defaultColor;
            currentFont=defaultFont;

			preProcessTags(g);
		}

        /// <summary>
        /// Paint the Object.
        /// </summary>
        /// <param name="g">Graphic object.</param>
        /// <param name="x">X position.</param>
        /// <param name="y">Y position.</param>
        /// <param name="width">Object Width.</param>
        /// <param name="height">Object Height.</param>
		public void paint(Graphics g,int x,int y,int width,int height)
		{
            // Position and size are resolved first, then the label is handed to
            // placeFloatingObject and addFloationgObject, and render draws at positionX/positionY
            // as they stand after both calls.
            preProcessPositionTags(g,x,y,width,height);
			if(chart!=null)
				chart.placeFloatingObject(this);
			if(chart!=null)
				chart.addFloationgObject(this);

			render(g);
        }

        /// <summary>
        /// Process tags, without position tags.
        /// </summary>
        /// <param name="g"></param>
		protected void preProcessTags(Graphics g)
        { 
		// Font tags change currentFont during measuring, so the starting font is saved and
		// restored at the end.
		Font f=currentFont;
		positionX=0;
		positionY=0;
		// Starts at 1x1 and is raised to the measured size and to any size tag.
		requiredWidth=1;
		requiredHeight=1;

		ensureLineCapacity(lineCount);
		// A line's height comes from the height of "H" in the font active when that line starts.
		lineHeights[lineCount]=(int)g.MeasureString("H",currentFont).Height;

		for(int i=0;i<objects.GetLength(0);i++)
		{    
			// A line feed opens a new line whose height is measured with the font in effect at
			// that point.
			if(objects[i].compareAtt(TagObject.ATT_TYPE,TagObject.TAG_LF))
            {
				lineCount++;
				ensureLineCapacity(lineCount);
 				lineHeights[lineCount]=(int)g.MeasureString("H",currentFont).Height;
            }

			// Text widths add up per line using the current font, so font tags earlier on the line
			// affect later widths.
			if(objects[i].compareAtt(TagObject.ATT_TYPE,TagObject.TAG_STRING))
				lineWidths[lineCount]=lineWidths[lineCount]+
										(int)g.MeasureString(objects[i].getAttribute(TagObject.ATT_VALUE),currentFont).Width;


			if(objects[i].compareAtt(TagObject.ATT_TYPE,TagObject.TAG_OBJECT))
			{   
				if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_ALIGN))
                {
					if(objects[i].compareAtt(TagObject.ATT_VALUE,"CENTER")) align=ALIGN_CENTER;
					if(objects[i].compareAtt(TagObject.ATT_VALUE,"LEFT"))   align=ALIGN_LEFT;
					if(objects[i].compareAtt(TagObject.ATT_VALUE,"RIGHT"))  align=ALIGN_RIGHT;
                }

                if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_BACKGROUND))
					background=ChartLoader.convertFillStyle(objects[i].getAttribute(TagObject.ATT_VALUE));
                
				if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_BORDER))
                {
					border=LineStyle.createFromString(objects[i].getAttribute(TagObject.ATT_VALUE));
					// The SHAPE attribute selects the border outline; anything else keeps the
					// rectangle.
					if(objects[i].compareAtt("SHAPE","ROUNDRECT")) borderShape=BORDER_ROUNDRECT;
					if(objects[i].compareAtt("SHAPE","OVAL")) borderShape=BORDER_OVAL;
				}
				if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_ROTATION))
                {
					rotation=parseInt(objects[i].getAttribute(TagObject.ATT_VALUE));
					if(rotation!=90&&rotation!=-90&&rotation!=180&&rotation!=270	&& rotation!=45&&rotation!=-45)
						rotation=0;
					// LEFTTOP given as the CENTER attribute turns a rotation about the box centre
					// into one about the top-left corner.
					if(objects[i].compareAtt("CENTER","LEFTTOP"))
						rotationAlign=ROTATE_LEFTTOP;
				}

				if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_CLICKINFO))
					clickInfo=objects[i].getAttribute(TagObject.ATT_VALUE);				

				if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_TIP))
					tip=objects[i].getAttribute(TagObject.ATT_VALUE);			
				
				// The ignore flag only affects size tags that come after it in the format.
				if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_POSITION)
					&& objects[i].compareAtt("IGNORE","TRUE"))
				ignorePosition=true;
				
                // A size tag can only enlarge the box; values go through calcX/calcY, so "120px",
                // "50%" of the chart or an axis value are all accepted.
                if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_SIZE) && !ignorePosition)
                {
					string[] list=ChartLoader.convertList(objects[i].getAttribute(TagObject.ATT_VALUE),",");
                    if(list==null)
                        list=new string[0];
                    if(list.GetLength(0)>0)
                    {
                        int ax=calcX(list[0]);
                        if(ax>requiredWidth)
                            requiredWidth=ax;                                       
                    }    
                    if(list.GetLength(0)>1)
                    {
                        int ay=calcY(list[1]);
                        if(ay>requiredHeight)
                            requiredHeight=ay;
                    }
                }     

                if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_MARGIN))
                {
					string[] list=ChartLoader.convertList(objects[i].getAttribute(TagObject.ATT_VALUE),",");
                    if(list==null)
                        list=new string[0];
                    if(list.GetLength(0)>0)
                        marginX=calcX(list[0]);
                    if(list.GetLength(0)>1)
                        marginY=calcY(list[1]);
                }

                // A taller font raises the current line's height; a shorter one leaves it
                // unchanged.
                if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_FONT))
                {
					Font nf=ChartLoader.convertFont(objects[i].getAttribute(TagObject.ATT_VALUE));
                    if(nf!=null)
					{
						currentFont=nf;
	    				if(g.MeasureString("H",currentFont).Height> lineHeights[lineCount])
		    				lineHeights[lineCount]=(int)g.MeasureString("H",currentFont).Height;
					}
				}


                // Only the image width is counted; its height does not change the line height.
                if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_IMAGE))
				{
					Image img=getImage(objects[i].getAttribute(TagObject.ATT_VALUE));
					if(img!=null)
						lineWidths[lineCount]=lineWidths[lineCount]+img.Width;
				}

			}
            
		}

		int maxWidth=0;
		int maxHeight=marginY*2;

		for(int i=0;i<=lineCount;i++)
        {
			int nWidth=lineWidths[i]+marginX*2;
			if(maxWidth<nWidth)
				maxWidth=nWidth;

			maxHeight=maxHeight+lineHeights[i];
        }

		if(maxWidth>requiredWidth)
			requiredWidth=maxWidth;
		if(maxHeight>requiredHeight)
			requiredHeight=maxHeight;

		currentFont=f;
        }

		/// <summary>
		/// Grows to double the current length, or to index+1 if that is larger: at length 100,
		/// index 100 gives 200.
		/// </summary>
		private void ensureLineCapacity(int index)
		{
			if(index>=lineHeights.Length || index>=lineWidths.Length)
			{
				int size=Math.Max(Math.Max(lineHeights.Length,lineWidths.Length)*2,index+1);
				Array.Resize(ref lineHeights,size);
				Array.Resize(ref lineWidths,size);
			}
		}

		private Image getImage(string imageStr)
		{
			Image image=null;
			try
			{
				if(imageStr.IndexOf("http://")==0)
				{
					System.Net.WebClient wClient=new System.Net.WebClient();
					image=Image.FromStream(wClient.OpenRead(imageStr));
				}
				else
				{
					if(imageStr.IndexOf("file://")==0)
						imageStr=imageStr.Substring(7);

					image=Image.FromFile(imageStr);
				}
			}
			catch(Exception err)
			{
				Console.WriteLine("Error getImage():  "+err.Message);
			}
			return image;
		}

        /// <summary>
        /// Process the tags regarding the object's position.
        /// </summary>
        /// <param name="g">Graphics object.</param>
        /// <param name="x">X position.</param>
        /// <param name="y">Y position.</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
	    protected void preProcessPositionTags(Graphics g,int x,int y,int width,int height)
        { 
		// Position defaults to the given x,y and the size starts from the given box; both may be
		// overridden or enlarged by tags.
		positionX=x;
        positionY=y;
        requiredWidth=width;
        requiredHeight=height;

		for(int i=0;i<objects.GetLength(0);i++)
            if(objects[i].compareAtt(TagObject.ATT_TYPE,TagObject.TAG_OBJECT))
            {   
                // Position values may be relative: "+10px" or "-5%" offset from the given x,y,
                // while plain values are absolute.
                if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_POSITION))
                {
					if(objects[i].compareAtt("IGNORE","TRUE"))
						ignorePosition=true;
					if(!ignorePosition)
					{
						string[] list=ChartLoader.convertList(objects[i].getAttribute(TagObject.ATT_VALUE),",");
						if(list==null)
							list=new string[0];
						if(list.GetLength(0)>0)
							positionX=calcRelativeX(list[0],x);
						if(list.GetLength(0)>1)
							positionY=calcRelativeY(list[1],y);
					}					
                }

				// The LINE attribute gives the leader line style; anchor coordinates are absolute,
				// never relative to x,y.
				if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_ANCHOR) && !ignorePosition)
				{
					lineToAnchor=LineStyle.createFromString(objects[i].getAttribute("LINE"));
					string[] list=ChartLoader.convertList(objects[i].getAttribute(TagObject.ATT_VALUE),",");
                    if(list==null)
                        list=new string[0];
                    if(list.GetLength(0)>0)
                    {
                        anchorX=calcX(list[0]);
                    }    
                    if(list.GetLength(0)>1)
                    {
                        anchorY=calcY(list[1]);
                    }
                }     
                
				if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_SIZE) && !ignorePosition)
                {
					string[] list=ChartLoader.convertList(objects[i].getAttribute(TagObject.ATT_VALUE),",");
                    if(list==null)
                        list=new string[0];
                    if(list.GetLength(0)>0)
                    {
                        int ax=calcX(list[0]);
                        if(ax>requiredWidth)
                            requiredWidth=ax;                                       
                    }    
                    if(list.GetLength(0)>1)
                    {
                        int ay=calcY(list[1]);
                        if(ay>requiredHeight)
                            requiredHeight=ay;
                    }
                }     
            }      

		// The measured content size is applied again because requiredWidth/requiredHeight were
		// just reset to the given box.
		int maxWidth=0;
		int maxHeight=marginY*2;

		for(int i=0;i<=lineCount;i++)
        {
			int nWidth=lineWidths[i]+marginX*2;
			if(maxWidth<nWidth)
				maxWidth=nWidth;

			maxHeight=maxHeight+lineHeights[i];
        }

		if(maxWidth>requiredWidth)
			requiredWidth=maxWidth;
		if(maxHeight>requiredHeight)
			requiredHeight=maxHeight;
		}

		protected void render(Graphics g2)
        { 
		// Drawing replays the tags from the same defaults used while measuring, so widths match
		// the measured layout.
		currentColor=defaultColor;
		currentFont=defaultFont;

		Graphics g=g2;

		// Saved because a rotated label is drawn at 0,0 inside a bitmap and moved back afterwards.
		int originalX=positionX;
		int originalY=positionY;

		// The leader line runs to a bottom corner when the anchor lies below the label's top and
		// to a top corner otherwise, and to the left edge when the anchor is at or left of
		// positionX; a label at (100,50) sized 80x30 with anchor (300,200) gets a line to
		// (180,79). Rotated labels get no line.
		if(lineToAnchor!=null && rotation==0)
		if(anchorY>positionY)
		{
			if(anchorX<=positionX)
				lineToAnchor.draw(g2,anchorX,anchorY,positionX,positionY+requiredHeight-1);
			else
				lineToAnchor.draw(g2,anchorX,anchorY,positionX+requiredWidth,positionY+requiredHeight-1);
		}
		else
		{
			if(anchorX<=positionX)
				lineToAnchor.draw(g2,anchorX,anchorY,positionX,positionY);
			else
				lineToAnchor.draw(g2,anchorX,anchorY,positionX+requiredWidth,positionY);
		}

		Image img=null;
		// The bitmap is filled with this colour and then made transparent, so only the drawn
		// content shows once rotated.
		Color transparentColor=Color.FromArgb(1,1,1);

		if(rotation!=0)
		{
			// The bitmap has the unrotated box size; rotation is applied only when it is copied to
			// the target graphics.
			img=new Bitmap(requiredWidth,requiredHeight,System.Drawing.Imaging.PixelFormat.Format16bppRgb565);
			((Bitmap)img).MakeTransparent(transparentColor);
			g=Graphics.FromImage(img);
			g.FillRectangle(new SolidBrush(transparentColor),0,0,requiredWidth,requiredHeight);
			positionX=0;
			positionY=0;
		}
  
        int lineNo=0;
        int cursorX=positionX;
        // Text starts below the top margin.
        int cursorY=positionY+marginY;
        
		int initialX=0;

		Color lastColor;
        if(background!=null)
        {     
		   lastColor=currentColor;
           // The rounded rectangle is filled as two overlapping rectangles inset 5px, plus four
           // 10px circles in the corners.
           if(borderShape==BORDER_RECT)
              background.draw(g,positionX,positionY,positionX+requiredWidth-1,positionY+requiredHeight-1);
           if(borderShape==BORDER_ROUNDRECT)
           {
              background.draw(g,positionX+5,positionY,positionX+requiredWidth-6,positionY+requiredHeight-1);
              background.draw(g,positionX,positionY+5,positionX+requiredWidth-1,positionY+requiredHeight-6);
              background.drawArc(g,positionX,positionY,10,10,0,360);
              background.drawArc(g,positionX+requiredWidth-11,positionY,10,10,0,360);
              background.drawArc(g,positionX,positionY+requiredHeight-11,10,10,0,360);
              background.drawArc(g,positionX+requiredWidth-11,positionY+requiredHeight-11,10,10,0,360);
           }
           // The oval starts 10% left of and above the box and is 120% as wide and 130% as tall.
           if(borderShape==BORDER_OVAL)
                background.drawArc(g,
						   (int)(positionX-requiredWidth*0.1),(int)(positionY-requiredHeight*0.1),
						   (int)(requiredWidth+requiredWidth*0.2-1),(int)(requiredHeight+requiredHeight*0.3-1),0,360);

		   currentColor=lastColor;
		}

		if(align==ALIGN_CENTER)
           cursorX=cursorX + (requiredWidth-marginX*2-lineWidths[0])/2;			
     	if(align==ALIGN_RIGHT)
           cursorX=cursorX + requiredWidth-marginX*2-lineWidths[0];

		//drawing
		initialX=cursorX+marginX;

		cursorX=initialX;
        //tags
		for(int i=0;i<objects.GetLength(0);i++)
        {
            //LF
            if(objects[i].compareAtt(TagObject.ATT_TYPE,TagObject.TAG_LF))
            {
				// The cursor moves down by the height of the line just finished, and alignment is
				// worked out again for the new line's width.
				lineNo++;
				cursorX=positionX;
				cursorY=cursorY+lineHeights[lineNo-1];

 				if(align==ALIGN_CENTER)
					cursorX=cursorX + (requiredWidth-marginX*2-lineWidths[lineNo])/2;			
     			if(align==ALIGN_RIGHT)
					cursorX=cursorX + requiredWidth-marginX*2-lineWidths[lineNo];

				initialX=cursorX+marginX;
            }
            // A backspace moves left by the width of one space in the current font.
            if(objects[i].compareAtt(TagObject.ATT_TYPE,TagObject.TAG_BACKSPACE))			
				cursorX=cursorX-(int)g.MeasureString(" ",currentFont).Width;
            if(objects[i].compareAtt(TagObject.ATT_TYPE,TagObject.TAG_CR))
                cursorX=initialX;
            if(objects[i].compareAtt(TagObject.ATT_TYPE,TagObject.TAG_STRING))
			{
				string s=objects[i].getAttribute(TagObject.ATT_VALUE);
				// Text is aligned to the bottom of its line (y = cursorY + lineHeight - text
				// height), so runs in different fonts share a bottom edge.
				g.DrawString(s,currentFont,new SolidBrush(currentColor),
								cursorX,
								cursorY+lineHeights[lineNo]-(int)g.MeasureString(s,currentFont).Height);                
				cursorX=cursorX+(int)g.MeasureString(s,currentFont).Width;
			}

			//Objects
			if(objects[i].compareAtt(TagObject.ATT_TYPE,TagObject.TAG_OBJECT))
            {   
                //Font
                if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_FONT))
                {
					Font nf=ChartLoader.convertFont(objects[i].getAttribute(TagObject.ATT_VALUE));
				    if(nf!=null)
                       currentFont=nf;
                }
                if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_COLOR))
                {
                    currentColor=ChartLoader.convertColor(objects[i].getAttribute(TagObject.ATT_VALUE));
                }
                if(objects[i].compareAtt(TagObject.ATT_OBJECT_NAME,TagObject.OBJ_IMAGE))
                {
					Image imgn=getImage(objects[i].getAttribute(TagObject.ATT_VALUE));
                    if(imgn!=null)
					{
						// Images are drawn with their top at the line's top and advance the cursor
						// by their width.
						g.DrawImage(imgn,cursorX,cursorY);
						cursorX=cursorX+imgn.Width;
					}
                }
            }
        }
        //border 
        if(border!=null)
        { 
          // The rounded border is four straight edges shortened by 5px plus four quarter arcs in
          // 10px corner boxes, starting at 180, 270, 0 and 90 degrees for top-left, top-right,
          // bottom-right and bottom-left.
          if(borderShape==BORDER_RECT)
             border.drawRect(g,positionX,positionY,positionX+requiredWidth-1,positionY+requiredHeight-1);
          if(borderShape==BORDER_ROUNDRECT)
          {
             border.draw(g,positionX+5,positionY,positionX+requiredWidth-6,positionY);
             border.draw(g,positionX+5,positionY+requiredHeight-1,positionX+requiredWidth-6,positionY+requiredHeight-1);
             border.draw(g,positionX,positionY+5,positionX,positionY+requiredHeight-6);
             border.draw(g,positionX+requiredWidth-1,positionY+5,positionX+requiredWidth-1,positionY+requiredHeight-6);
             border.drawArc(g,positionX,positionY,10,10,180,90);
             border.drawArc(g,positionX+requiredWidth-11,positionY,10,10,270,90);
             border.drawArc(g,positionX+requiredWidth-11,positionY+requiredHeight-11,10,10,0,90);
             border.drawArc(g,positionX,positionY+requiredHeight-11,10,10,90,90);
          }
          if(borderShape==BORDER_OVAL)
                border.drawArc(g,
                                   (int)(positionX-requiredWidth*0.1),(int)(positionY-requiredHeight*0.1),
                                   (int)(requiredWidth+requiredWidth*0.2-1),(int)(requiredHeight+requiredHeight*0.3-1),
                                   0,360);        
        }

		// Only unrotated labels get a clickable rectangle and are added to the chart's hot areas.
		clickableArea=null;

		if(rotation!=0)
		{
			((Bitmap)img).MakeTransparent(transparentColor);

			positionX=originalX;
			positionY=originalY;

			// Rotation is about the box centre or its top-left corner; the graphics transform is
			// replaced only while the bitmap is drawn and then restored, so later drawing is
			// unaffected.
			Matrix t2=new Matrix();
			if(rotationAlign==ROTATE_CENTER)
                t2.RotateAt(rotation,new Point(positionX+img.Width/2,positionY+img.Height/2));                
			else
                t2.RotateAt(rotation,new Point(positionX,positionY));
			
			Matrix t1=g2.Transform;	  
            g2.Transform=t2; 
			
			g2.DrawImage(img,positionX,positionY);
			
			g2.Transform=t1;
		} 
		else
		{
			// Corners use inclusive pixel edges (width-1, height-1).
			clickableArea=new Polygon();

			clickableArea.addPoint(positionX,positionY);
			clickableArea.addPoint(positionX,positionY+requiredHeight-1);
			clickableArea.addPoint(positionX+requiredWidth-1,positionY+requiredHeight-1);
			clickableArea.addPoint(positionX+requiredWidth-1,positionY);

			if(chart!=null)
				chart.chartHotAreas.addElement(this);
		}
        }

		/// <summary>
		/// An empty string keeps x; "+"/"-" prefixes offset x by calcX of the rest, so "+10px"
		/// gives x+10; anything else is absolute.
		/// </summary>
		protected int calcRelativeX(string s,int x)
        {
            if(s.Length==0)
				return x;
            else  
                if(s.IndexOf("+")==0) 
					return x+calcX(s.Substring(1));
                else
                    if(s.IndexOf("-")==0) 
						return x-calcX(s.Substring(1));
                    else 
						return calcX(s);
        }

        protected int calcRelativeY(string s,int y)
        {
			if(s.Length==0)
				return y;
            else  
                if(s.IndexOf("+")==0) 
					return y+calcY(s.Substring(1));
                else
                    if(s.IndexOf("-")==0) 
						return y-calcY(s.Substring(1));
                    else 
						return  calcY(s);
        }

        /// <summary>
        /// "px" values are plain pixels, "%" values are a share of chart.width using integer
        /// division (width 400 with "25%" gives 100), and other values are mapped through the X
        /// axis scale, or give 0 without an axis.
        /// </summary>
        protected int calcX(string s)
        {    
           if(s.IndexOf("px")>0)
			return  parseInt(s.Substring(0,s.IndexOf("px")));
           else
               if(s.IndexOf("%")>0)
					return chart.width*parseInt(s.Substring(0,s.IndexOf("%")))/100;
           else
			   if(chart.XAxis==null)
				   return 0;
			   else
					return chart.XAxis.scale.getScreenCoord(Util.ToDouble(s));
        }

        /// <summary>
        /// Same rules as calcX, using chart.height and the Y axis.
        /// </summary>
        protected int calcY(string s)
        {    
   if(s.IndexOf("px")>0)
			return  parseInt(s.Substring(0,s.IndexOf("px")));
           else
               if(s.IndexOf("%")>0)
					return chart.height*parseInt(s.Substring(0,s.IndexOf("%")))/100;
           else
			   if(chart.YAxis==null)
				   return 0;
			   else
					return chart.YAxis.scale.getScreenCoord(Util.ToDouble(s));
        }
       
        /// <summary>
        /// Any conversion failure is logged and yields 0, so bad tag values fall back to zero.
        /// </summary>
        private int parseInt(string s)
        { 
            try
            {
                return Convert.ToInt32(s);
            }
            catch(Exception e)
            {
                Console.WriteLine("Error parseInt "+s+" "+e.Message);
            }
            return 0;
        }

        
		public string getName()
		{
			return name;
		}

		public string getClickInfo()
		{
			return clickInfo;
		}

		public string getTip()
		{
			return tip;
		}
		
		public int getX() 
		{
			return positionX;
		}
		
		public void setX(int x) 
		{
			positionX = x;
		}

		public int getY() 
		{
			return positionY;
		}
		
		public void setY(int y) 
		{
			positionY=y;
		}

		
		/// <summary>
		/// Unlike clickableArea, these corners use exclusive edges, making the bounds one pixel
		/// wider and taller.
		/// </summary>
		public Polygon getObjectBounds() 
		{
			Polygon p=new Polygon();
			p.addPoint(positionX,positionY);
			p.addPoint(positionX+requiredWidth,positionY);
			p.addPoint(positionX+requiredWidth,positionY+requiredHeight);
			p.addPoint(positionX,positionY+requiredHeight);
			return p;
		}
    }

}
