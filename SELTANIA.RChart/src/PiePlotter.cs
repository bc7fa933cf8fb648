/*
 * Draws a PieDataSerie as a flat or stacked-layer 3D pie and ignores any other serie. A first loop
 * turns each value into a percentage, an integer start angle and a sweep, and a sort builds two
 * slice orders from sine extents. Three passes then walk those orders. Passes 0 and 1 paint the
 * slices layer by layer. Pass 2 draws the borders, fills the clickable hot-area polygons and
 * places the value labels. The labels share lblPositions, so a label that would overlap an earlier
 * one is pushed below it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SELTANIA.RChart
{
	public class PiePlotter:Plotter
	{
		/// <summary>
		/// Pen for the connector from each value label to its slice; when it is null, no connectors
		/// are drawn.
		/// </summary>
		public LineStyle labelLine=null;

		/// <summary>
		/// Radius modifier of the pie. Value between 0 to 1
		/// </summary>
		public double radiusModifier=1;

		/// <summary>
		/// If true draws a limit around the slice
		/// </summary>
		public LineStyle border=new LineStyle(1,Color.Black, LineStyle.LINE_NORMAL);

		/// <summary>
		/// Draw a line from the center to the exterior
		/// of the slice
		/// </summary>
		public bool drawRadius=false;

		/// <summary>
		/// If true draws the slice with a 3D effect
		/// </summary>
		public bool effect3D=false;

		/// <summary>
		/// Format of the labels
		/// (#VALUE# | #PERCENTAGE#)
		/// </summary>
		public string labelFormat="";
		/// <summary>
		/// The space between the pie and the center of the plotter
		/// </summary>
		public int space=20;

		/// <summary>
		/// Rectangles of the labels already placed in the current plotSerie call. plotSerie clears
		/// it at the start, and drawLabel reads it to move overlapping labels down.
		/// </summary>
		Vector lblPositions=new Vector();
		/// <summary>
		/// Constructor
		/// </summary>
		public PiePlotter()
		{
			combinable=false;
			needsAxis = 0;
		}
		/// <summary>
		/// Replaces only the first occurrence of a. With value 12, "#VALUE#/#VALUE#" becomes
		/// "12/#VALUE#". A string without a comes back unchanged.
		/// </summary>
		string subStr(string s,string a,string b){
			int pos=s.IndexOf(a);
			if (pos>=0){
				s=s.Substring(0,pos)+b+s.Substring(pos+a.Length);
			}
			return s;
		}

		bool inRectangle(Rectangle r,Rectangle r2){
			return r.IntersectsWith(r2);	
		} 
		/// <summary>
		/// Width of the widest line after splitText. It is used to center the lines and to shift
		/// labels on the left side of the pie.
		/// </summary>
		int lenLabel(Graphics g,string t,Font font)
      {
			
			string[] text=splitText(t);
			int maxlen=0;
			for (int i=0;i<text.GetLength(0);i++){
				int aux=(int)g.MeasureString(text[i],font).Width;
				if (aux > maxlen)	maxlen=aux;
			}
			return maxlen;
		}
		/// <summary>
		/// Before drawing, the box moves below any earlier label it overlaps. Each move restarts
		/// the scan at i=-1, because the new spot may hit a box checked before. Text with "@" goes
		/// to ChartLabel with v as its second text.
		/// </summary>
		void drawLabel(Graphics g,string t,string v,int x, int y, Font font,Color color)
      {
         ChartLabel l;
         Rectangle r;
         Rectangle pos;
         if (t.IndexOf("@")>-1){
				l=new ChartLabel(t,v,false,true);
				l.defaultFont=font;
				l.defaultColor=color;
				l.initialize(g,chart);
				r=new Rectangle(x,y,l.requiredWidth,l.requiredHeight);
				for (int i=0;i<lblPositions.size();i++){
					pos=(Rectangle)lblPositions.elementAt(i);
					if (inRectangle(pos,r)){
						r=new Rectangle(r.Left,pos.Top+pos.Height,l.requiredWidth,l.requiredHeight);	
						i=-1;
					}
				}
				lblPositions.addElement(r);
				l.paint(g,r.Left,r.Top,l.requiredWidth,l.requiredHeight);
				return;
			}

			string[] text=splitText(t);
			//calcular el max lenght
			int maxlen=lenLabel(g,t,font);
			int lineX,len;
			int blockHeight=(int)g.MeasureString(t,font).Height*text.GetLength(0);
			int ph=(int)g.MeasureString(t,font).Height;
			int rWidth= maxlen;
			r=new Rectangle(x,y,rWidth,blockHeight);
			for (int i=0;i<lblPositions.size();i++){
				pos=(Rectangle)lblPositions.elementAt(i);
				if (inRectangle(pos,r)){
					r=new Rectangle(r.X,pos.Y+pos.Height,rWidth,blockHeight);	
					i=-1;
				}
			}
			lblPositions.addElement(r);
			lineX=r.X;
			len=(int)g.MeasureString(text[0],font).Width;
			// Each line is centered in the widest line. With maxlen 60 and a 40 pixel line, the
			// indent is 10.
			lineX=lineX+maxlen/2-len/2;
			g.DrawString(text[0],font,new SolidBrush(color),lineX,r.Y);
			for (int i=1;i<text.GetLength(0);i++){
				lineX=r.X;
				len=(int)g.MeasureString(text[i],font).Width;
				lineX=lineX+maxlen/2-len/2;
				g.DrawString(text[i],font,new SolidBrush(color),lineX,r.Y+ph*i);
			}
		}
		/// <summary>
		/// Splits on the two-character sequence backslash-n, not on a newline character, and keeps
		/// up to 100 parts. Text without that sequence yields one element.
		/// </summary>
		string[] splitText(string s){

			string [] res=new string[100];
			int i=0;
			while (s.IndexOf("\\n")>-1){
				res[i]=s.Substring(0,s.IndexOf("\\n"));
				s=s.Substring(s.IndexOf("\\n")+2);
				i++;
				if (i>=res.GetLength(0)) break;
			}
			res[i]=s;
			string [] ret=new string[i+1];
			for (int j=0;j<=i;j++) ret[j]=res[j];
			return ret;
		}	
		/// <summary>
		/// Draws the serie
		/// </summary>
		/// <param name="g"></param>
		/// <param name="s"></param>
		protected override void plotSerie(Graphics g, DataSerie s, int serieSec) {
			Polygon p=null;
			PieDataSerie serie;
			int max;
			int i;
			double totalPercentage=0;
			double lowAngle=0;
			int h=y;
         int depth=1;

         // Both lists are rebuilt on every paint, so the labels and hot areas match only the
         // latest layout.
         lblPositions.removeAllElements();
         s.hotAreas.removeAllElements();

			//Obtener los elementos
			if (s is PieDataSerie)
				serie=(PieDataSerie)s;
			else
				return;

			max=serie.getSize();

			FillStyle st;
			double val;
			double per;
         double angle;
			double [] lowx;
			double [] highx;
			int [] vals;
			int [] vals2;
			double [] rangleini;
			double [] rangle;
			double [] rper;
			double [] ract;
			double [] radad;
			double [] radsin;

			lowx=new double[max];
			highx=new double[max];
			vals=new int[max];
			vals2=new int[max];
			rangleini=new double[max];
			rangle=new double[max];
			rper=new double[max];
			ract=new double[max];
			radad=new double[max];
			radsin=new double[max];

			// A zero total is replaced by the item count, so each value becomes a share of that
			// count. Three items of 1 then fill the pie.
			if (serie.total==0)
				serie.total=max;
			//Obtener los rangos
			lowAngle=0;
			totalPercentage=0;
			// Sweeps are whole degrees, and the last slice takes whatever is left of 360. Seven
			// equal items get 51 degrees each, and the last one gets 360-306=54, so the pie always
			// closes.
			for (i=0;i<max;i++){
				val=serie.getElementY(i).getDouble();
				per=val*100/serie.total;
				angle=(per/100)*360;
				angle=Math.Round(lowAngle+angle)-lowAngle;
				if (i==max-1)
					angle=360-lowAngle;

				rper[i]=per;
				rangle[i]=angle;
				ract[i]=totalPercentage;
				rangleini[i]=lowAngle;

				//calcula el minimo y maximo X para cada elemento
				radsin[i]=0.017452777777777778*lowAngle;
				radad[i]=Math.Sin(radsin[i]);
				lowx[i]=radad[i]*1;
				highx[i]=radad[i]*1;

				radsin[i]=0.017452777777777778*(lowAngle+angle);
				radad[i]=Math.Sin(radsin[i]);
				double pos=radad[i]*1;
				if (pos>highx[i]) 
					highx[i]=pos;
				if (pos<lowx[i]) 
					lowx[i]=pos;
				if (lowAngle<=270 && angle>=270)
					lowx[i]=-1;
				if (lowAngle<=90 && angle>=90)
					highx[i]=1;

				lowAngle+=angle;
				totalPercentage+=per;
            p = new Polygon();
            serie.hotAreas.addElement(p);

			
			}

			//Ordenar
			int m;
			double max2;
			int maxIndex;
			double min2;
			int minIndex;
			// Selection sort of indices: vals orders slices by descending highx, and vals2 by
			// descending lowx. Each chosen key is set to -2 so it is not picked again, and ties go
			// to the lower index.
			for (i=0;i<max;i++){
				max2=-2;
				maxIndex=0;
				min2=-2;
				minIndex=0;
				for (m=0;m<max;m++){
					if (highx[m]>max2){
						max2=highx[m];
						maxIndex=m;
					}
					if (lowx[m]>min2){
						min2=lowx[m];
						minIndex=m;
					}
				}

				vals[i]=maxIndex;
				vals2[i]=minIndex;
				lowx[minIndex]=-2;
				highx[maxIndex]=-2;

			}


		
		
			int dimPie=0;
			int depthPie=0;
			
			// The pie fits the smaller side, scaled by radiusModifier, and is centered. A 400x300
			// area with modifier 0.8 gives a 240 pixel pie at offsets 80 and 30.
			dimPie=width;
			if (height<dimPie) dimPie=height;

			dimPie=(int)(dimPie*radiusModifier);

			int posLeft=(width-dimPie)/2;
			int poxTop=(height-dimPie)/2;

			depthPie=dimPie;

			// In 3D the ellipse is half as tall as it is wide, with a side made of layers
			// numbering 15% of the diameter. A 240 pixel pie is 120 high, has 36 layers and moves
			// down 60.
			if (effect3D){
				depthPie=(int)(dimPie*0.5);
				depth=(int)(dimPie*0.15);
				h+=depthPie/2;
			}
			
				
			int centerPx=posLeft+x+(dimPie/2);
			int centerPy=poxTop+h+(dimPie/2);
			int r=0;
			// Pass 0 walks vals, and passes 1 and 2 walk vals2. Passes 0 and 1 paint every layer
			// from the deepest offset up. Pass 2 runs only for the top layer.
			for (r=0;r<3;r++){
				for (int j=depth-1;j>=0;j--){
					if (r==2 && j!=depth-1)
						break;
					for (i=0;i<max;i++){
						if (r==0)
							m=vals[i];
						else
							m=vals2[i];
                     bool together = true;
                
                  if (m < serie.itemsTogether.size()) together = (bool)serie.itemsTogether.elementAt(m);
                  // A slice that is not together is drawn without the border.

						int space2=0;
						int space3=0;
	
						val=serie.getElementY(m).getDouble();
						st=(FillStyle)serie.Styles.elementAt(m);
                  
						if (st==null) st = new FillStyle(Color.White);

						// Layers with j above 2 use the color darkened twice. With Util.Darken, a
						// channel of 200 becomes 180 and then 170.
						LineStyle whiteBorder = new LineStyle(1, Util.Darken(st.color), LineStyle.LINE_NORMAL);
						if (j>2){
							st=new FillStyle(Util.Darken(Util.Darken(st.color)));
								
						}
						double ang;
						double sinAng;
						double cosAng;
						int heigth;
						int widthPos;
						//CALCULAR LA POSICION PARA EL FOCO
                  if (!together)
                  {
						   // A slice marked not together is pushed out along its middle angle by
						   // space. With space 20 and a middle angle of 90, it moves 0 across and
						   // 20 down, or 10 down in 3D.
						   ang=rangleini[m]+(rangle[m]/2);
						   radsin[i]=0.017452777777777778*ang;
                     sinAng=Math.Sin(radsin[i]);
						   cosAng=Math.Cos(radsin[i]);

						   space3=(int)(sinAng*space);
						   space2=(int)(cosAng*space); 
						   if (effect3D)
							   space3/=2;
                  }
                  

						//PINTAR LATERAL
						if (r==0 || r==1){
							// Pass 0 paints the part of a slice from 180 onward, and pass 1 the
							// part ending by 180. A slice starting at 150 with a 60-degree sweep
							// is drawn as 180-210 in pass 0 and 150-180 in pass 1.
							bool pintar=false;
							double prangle=rangleini[m];
							double prrangle=rangle[m];
							if (r==1 && rangleini[m]+rangle[m]<=180)
								pintar=true;
							if (r==0 && rangleini[m]>=180 && rangleini[m]+rangle[m]>=180)
								pintar=true;
							if (r==0 && rangleini[m]<=180 && rangleini[m]+rangle[m]>=180){
								pintar=true;
								prrangle=prrangle+prangle-180;
								prangle=180;
							}
							if (r==1 && rangleini[m]<180 && rangleini[m]+rangle[m]>180){
								pintar=true;
								prrangle=180-prangle;
							}
							if (pintar){
								st.drawArc(g,posLeft+x+space2,	poxTop+space3+h	+j,dimPie,depthPie,(int)prangle,(int)prrangle);
								if (j>0)	
									whiteBorder.drawArc(g,posLeft+x+space2,	poxTop+space3+h	+j,dimPie,depthPie,(int)prangle,(int)prrangle);
							}
						}

						// Borders are drawn only on together slices. In 3D they add the lower
						// front rim and both vertical side edges.
						if (border!=null && together && r==2){						
							border.drawArc(g,posLeft+x,	poxTop+h,dimPie,depthPie,(int)rangleini[m],(int)rangle[m]);
							if (effect3D){
								border.drawArc(g,posLeft+x,	poxTop+h+(depth-1),dimPie,depthPie,0,180);
								border.draw(g,posLeft+x,poxTop+h+(depthPie/2),posLeft+x,poxTop+h+(depthPie/2)+depth);
								border.draw(g,posLeft+x+dimPie,poxTop+h+(depthPie/2),posLeft+x+dimPie,poxTop+h+(depthPie/2)+depth);
							}

							radsin[m]=0.017452777777777778*(rangleini[m]+rangle[m]);
							sinAng=Math.Sin(radsin[m]);
							cosAng=Math.Cos(radsin[m]);
							heigth=(int)(sinAng*(dimPie/2));
							widthPos=(int)(cosAng*(dimPie/2));
							heigth=(heigth);
							// The line from the center to the slice's end angle is drawn only on a
							// flat pie.
							if (drawRadius && !effect3D) border.draw(g,centerPx,centerPy,centerPx+widthPos,centerPy+heigth);

						}

						//HOTAREAS
						if (r==2){
							j=depth-1;
							// Fills slice m's polygon with five points: the center, then the end,
							// two-thirds, one-third and start points of the arc. It uses the same
							// ellipse and offsets as the drawing, so a moved slice is hit where it
							// appears.
							p=(Polygon)s.hotAreas.elementAt(m);
							p.addPoint(space2+centerPx,	poxTop+h	+space3+depthPie/2);

							int signoX=1;
							int signoY=1;

							ang=rangleini[m]+(rangle[m]);

							radsin[m]=0.017452777777777778*ang;
							sinAng=Math.Sin(radsin[m]);
							cosAng=Math.Cos(radsin[m]);
							heigth=(int)(sinAng*(depthPie/2));
							widthPos=(int)(cosAng*(dimPie/2));
							widthPos*=signoX;
							heigth*=signoY;
							p.addPoint(widthPos+space2+centerPx,	poxTop+h	+space3+depthPie/2+heigth);

							signoX=1;
							signoY=1;

							ang=rangleini[m]+(rangle[m]*2/3);
							radsin[m]=0.017452777777777778*ang;
							sinAng=Math.Sin(radsin[m]);
							cosAng=Math.Cos(radsin[m]);
							heigth=(int)(sinAng*(depthPie/2));
							widthPos=(int)(cosAng*(dimPie/2));
							widthPos*=signoX;
							heigth*=signoY;
							p.addPoint(widthPos+space2+centerPx,	poxTop+h	+space3+depthPie/2+heigth);

							signoX=1;
							signoY=1;
			
							ang=rangleini[m]+(rangle[m]/3);
							radsin[m]=0.017452777777777778*ang;
							sinAng=Math.Sin(radsin[m]);
							cosAng=Math.Cos(radsin[m]);
							heigth=(int)(sinAng*(depthPie/2));
							widthPos=(int)(cosAng*(dimPie/2));
							widthPos*=signoX;
							heigth*=signoY;
							p.addPoint(widthPos+space2+centerPx,	poxTop+h	+space3+depthPie/2+heigth);

							signoX=1;
							signoY=1;
			
							ang=rangleini[m];
							radsin[m]=0.017452777777777778*ang;
							sinAng=Math.Sin(radsin[m]);
							cosAng=Math.Cos(radsin[m]);
							heigth=(int)(sinAng*(depthPie/2));
							widthPos=(int)(cosAng*(dimPie/2));
							widthPos*=signoX;
							heigth*=signoY;
							p.addPoint(widthPos+space2+centerPx,	poxTop+h	+space3+depthPie/2+heigth);
						}

						//VALOR
						if (r==2 && serie.valueFont!=null){
							// The text defaults to the percentage with " %", or to the value when
							// drawPercentages is false. A labelFormat then fills #PERCENTAGE#,
							// #VALUE# and #LABEL#. orValPer keeps this text before labelTemplate
							// or dataLabels[m] replace it.
							string valper=""+serie.doubleToString(rper[m]);
							if (valper.CompareTo("")==0)
								valper="0";
							valper=valper+" %";
							string realValPer=valper;

							string valpos = serie.doubleToString(val);
							if (valpos.CompareTo("")==0)	
								valpos="0";

							if (!serie.drawPercentages)
								valper=valpos;

							if (labelFormat.Length>0){
									valper=labelFormat;
									valper=subStr(valper,"#PERCENTAGE#",realValPer);
									valper=subStr(valper,"#VALUE#",valpos);
									if (m < serie.itemsLabel.size())								
										valper=subStr(valper,"#LABEL#",(string)serie.itemsLabel.elementAt(m));
							}
							string orValPer=valper;
							


							if (serie.labelTemplate.Length>0)
								valper= serie.labelTemplate;

							if (serie.dataLabels!=null)
							if (serie.dataLabels.GetLength(0)>m){
								valper=serie.dataLabels[m];
							}

							int signoX=1;
							int signoY=1;

							ang=rangleini[m]+(rangle[m]/2);

							int width2=0;
							int heigth2=0;
							radsin[m]=0.017452777777777778*ang;
							sinAng=Math.Sin(radsin[m]);
							cosAng=Math.Cos(radsin[m]);
							// The label sits at the middle angle, textDistanceToCenter radii from
							// the center. On the left half it moves left by its width plus 5, and
							// on the upper half up by a text height plus 5, so it grows away from
							// the pie.
							heigth2=(int)(sinAng*(depthPie/2)*serie.textDistanceToCenter);
							width2=(int)(cosAng*(dimPie/2)*serie.textDistanceToCenter);
							width2*=signoX;
							heigth2*=signoY;
							int offset=5;
							if (cosAng<0)
								offset=((lenLabel(g,valper,serie.valueFont))+5)*-1;
							int offset2=5;
							if (sinAng<0)
								offset2=(int)((5+g.MeasureString("X",serie.valueFont).Height)*-1);							
							int px=0;
							int py=0;
							if (effect3D){
								px=centerPx+space2+width2+offset;
								py=poxTop+h	+space3+depthPie/2+heigth2+offset2;
							}else{
								px=	centerPx+width2+offset;
								py=	heigth2+centerPy+offset2;
							}

							//CALCULAR LINEA
							int itemsLinex=0;
							int itemsLiney=0;
							double ang2=rangleini[m]+(rangle[m]/2);
							signoX=1;
							signoY=1;
							ang=ang2;
							radsin[m]=0.017452777777777778*ang;
							sinAng=Math.Sin(radsin[m]);
							cosAng=Math.Cos(radsin[m]);
							heigth=(int)(sinAng*(depthPie/2));
							widthPos=(int)(cosAng*(dimPie/2));
							widthPos*=signoX;
							heigth*=signoY;
							itemsLinex=space2+widthPos+centerPx;
							itemsLiney=poxTop+h	+space3+depthPie/2+heigth;
							if (labelLine!=null){
								int xi,yi,xf,yf,mid,altura;
								xi=px;
								yi=py;
								xf=px;
								yf=py;
								mid=(int)g.MeasureString(valper,serie.valueFont).Width;
								altura=(int)g.MeasureString(valper,serie.valueFont).Height ;

								// The middle angle picks where the short line meets the label. Up
								// to 45 or from 315 it is on the label's left, from 45 to 135
								// above, from 135 to 225 on the right, and from 225 to 315 below.
								// A boundary angle matches two cases, and the later one wins.
								if (ang2<=45 || ang2>=315){
									xi=px-10;
									yi=py;
									xf=px-1;
									yf=py;
								}
								if (ang2>=45 && ang2<=135){
									xi=px+mid/2;
									yi=py-10;
									xf=px+mid/2;
									yf=py-2;
								}
								if (ang2<=225 && ang2>=135){
									xi=px+mid+10;
									yi=py;
									xf=px+mid;
									yf=py;
								}
								if (ang2>=225 && ang2<=315){
									xi=px+mid/2;
									yi=py+altura+10;
									xf=px+mid/2;
									yf=py+altura+2;
								}

								// The connector runs from the outer end of the short line to the
								// slice edge at the middle angle.
								labelLine.draw(g,xi,yi,itemsLinex,itemsLiney);
								labelLine.draw(g,xi,yi,xf,yf);

							}

							drawLabel(g,valper,orValPer,px,py,serie.valueFont,serie.valueColor);
						}
					}//FOR i
				}//FOR j
			}//FOR r

		}
		/// <summary>
		/// Returns multiples of 90 up to 360 unchanged. Other angles are reduced to their offset
		/// inside a 90-degree quarter, turned into a vector from w and h, and converted back from
		/// the arccos, with 180 added beyond 180.
		/// </summary>
		float getEllipseAngle( float angle,int w,int h)
		{
			float ra=angle;
			if (ra == 0) return ra;
			else if (ra == 90) return ra;
			else if (ra == 180) return ra;
			else if (ra == 270) return ra;
			else if (ra == 360) return ra;

			if (angle>270) 
				ra=angle-270;
			else if (angle>180) 
				ra=angle-180;
			else if (angle>90)
				ra=angle-90;
			double widthDist=w*(1-(ra/90));
			double heigthDist=h*((ra)/90);

			if (angle>270){
				widthDist=-1*(w*((ra)/90));
				heigthDist=h*(1-(ra/90));
			}else if (angle>180){

			}else if (angle>90){
				widthDist=-1*(w*((ra)/90));
				heigthDist=h*(1-(ra/90));
			}

			double dist2=Math.Sqrt(widthDist*widthDist+heigthDist*heigthDist);
			double res=(Math.Acos(widthDist/dist2))/0.01745;
			if (angle>180) res+=180;
			return (float)res;

		}

	}
}
