/*
 * Draws line series as radar charts. Point i sits on spoke i: the spokes are spread evenly,
 * starting straight up and going counterclockwise, and the point's distance from the center is its
 * value scaled between that factor's min and max. Shared decoration is split by series index: the
 * first series draws the background and factor names, and the last draws the spokes and grid
 * rings, so each appears once, below or above all the polygons. Every call draws its own series
 * polygon, hot areas, markers and value labels.
 */
namespace SELTANIA.RChart{
	using System;
	using System.Drawing;
	
	public class RadarPlotter: Plotter{
		
		public LineStyle border = new LineStyle(1,Color.Black,LineStyle.LINE_NORMAL);
		public bool drawCircle = false;
		
		public string[] factorNames;
		public Font factorFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10, System.Drawing.FontStyle.Regular); 
		public System.Drawing.Color factorColor= System.Drawing.Color.Black;
		public System.Drawing.Color[] factorColors;
		public double[] factorMins;
		public double[] factorMaxs;

		public System.Drawing.Color gridFontColor= System.Drawing.Color.Black;
		public LineStyle gridStyle;
		public Font gridFont;
		
		
		public FillStyle backStyle;
		public double radiusModifier = 0.9;
		public int ticks=5;
		public double[] pointColorScale=null;
		public Color[] pointColors=null;
		public RadarPlotter(){
			combinable=false;
			needsAxis = 0;
		}
		
		protected override void plotSerie(System.Drawing.Graphics g, DataSerie s, int serieSec) {

			LineDataSerie serie;

			if (s is LineDataSerie) serie = (LineDataSerie)s;
			else return;
			
			s.hotAreas.removeAllElements();
			double size= serie.getSize();
			double angle;
			int[] xPoints=new int[(int)size];
			int[] yPoints=new int[(int)size];
			double value;
			
			int a=0;
			if(width<height){
				a=width;
			}else {
				a=height;
			}
			// a is the chart's diameter, the smaller side times radiusModifier; the spokes use a/2
			// as their radius.
			a = (int)(a*radiusModifier);
			
			
			int xStart = (width - a)  /2 ;
			int yStart = (height - a)  /2;
			// Center of a square of side a, centred in the plotter's area and offset by its x and
			// y.
			int xCenter = xStart + x + a /2;
			int yCenter = yStart + y + a /2;
			
			if((serieSec==0 || serieSec>= this.Series.size()-1)){
				if(serieSec==0 && backStyle!=null && drawCircle)
					backStyle.drawArc(g, xStart+this.x,yStart+this.y,a,a, 0,360);
				if(serieSec==0 && backStyle!=null && !drawCircle){
					for(int i=0; i<size;i++){
						
						// size is a double, so 360/size is not truncated. Five factors give spokes
						// at 90, 162, 234 and 306 degrees, and at 378-360=18.
						angle = 360 / size*i;
						angle+=90;
						if(angle>360)
							angle-=360;
						
						double radians = angle * (3.1415 / 180.0);
                        
                        double sin = Math.Sin(radians);
                        double cos = Math.Cos(radians);
                        
                        // Screen y grows downward, so dy is negated: angle 90 points straight up.
                        int dy = (int)(sin * (a / 2));
                        int dx = (int)(cos * (a / 2));
                        
                        dy *= -1;
						
						xPoints[i]=xCenter+dx;
						yPoints[i]=yCenter+dy;
					}
					backStyle.drawPolygon(g,xPoints,yPoints,(int)size);
				}
                
				// Spokes are drawn only with the last series, on top of every polygon.
				if(serieSec== Series.size()-1 && border != null) {
					if(drawCircle)
						border.drawArc(g, xStart+this.x,yStart+this.y,a,a, 0,360);
					for(int i=0; i<size; i++){
						angle = 360 / size*i;
						angle+=90;
						if(angle>360)
							angle-=360;
						
						double radians = angle * (3.1415 / 180.0);
                        
                        double sin = Math.Sin(radians);
                        double cos = Math.Cos(radians);
                        
                        int dy = (int)(sin * (a / 2));
                        int dx = (int)(cos * (a / 2));
                        
                        dy *= -1;
						border.draw(g,xCenter,yCenter,xCenter+dx,yCenter+dy);
					}
				}
                
                if(serieSec==0 && factorFont!=null){
                    for(int i=0; i<size;i++){
						Brush fontBrush=new SolidBrush(this.factorColor);						
						if(this.factorColors!=null)
							if(this.factorColors.GetLength(0) > i)                                
							    fontBrush=new SolidBrush(this.factorColors[i]);
						angle = 360 / size*i;
						angle+=90;
						if(angle>360)
							angle-=360;
                        
                        // Names are placed 10% beyond the outer ring. On the left side (angles
                        // between 120 and 240) each name is shifted left by its own width so it
                        // ends at its spoke.
                        int r =(int)(a*1.1/2.0);    
                        int hp=0;
                            if(angle>120 && angle <240 && this.factorNames!=null && this.factorNames.GetLength(0)>i)
                                hp = (int)(g.MeasureString(factorNames[i], factorFont).Width);
                        
						double radians = angle * (3.1415 / 180.0);
                        
                        double sin = Math.Sin(radians);
                        double cos = Math.Cos(radians);
                        
                        int dy = (int)(sin * r);
                        int dx = (int)(cos * r);
                        
                        dy *= -1;
                        // Names containing @ go through ChartLabel; the per-factor color from
                        // factorColors applies only on the DrawString path.
                        if(this.factorNames!=null && this.factorNames.GetLength(0)>i)
                            if(this.factorNames[i].IndexOf("@")>=0){
                                ChartLabel l1=new	ChartLabel(this.factorNames[i], ""	,false,false);
                                l1.defaultColor=this.factorColor;
                                l1.defaultFont=this.factorFont;
                                l1.initialize(g, chart);
                                l1.paint(g, xCenter+dx-hp, yCenter+dy, -1, -1);
                            }
                            else
                                g.DrawString(factorNames[i], factorFont, fontBrush, xCenter+dx-hp , yCenter+dy);
					}                    
                }
                
                
			}
			for(int i=0; i<size;i++){
				angle = 360 / size*i;
				angle+=90;
				if(angle>360)
					angle-=360;
				
				int factorHeight=0;
				double f1=0;
				double f2=100;
				
				// The range defaults to 0..100 when the arrays are shorter. Both arrays are read
				// without a null check, so both must be set.
				if(factorMins.GetLength(0)>=i+1)
					f1=factorMins[i];
				if(factorMaxs.GetLength(0)>=i+1)
					f2=factorMaxs[i];
				
				
				// Gives an integer percent of the factor range, then scales it to the diameter and
				// halves it to a radius. Example: value 50 in 0..100 with a = 200 gives 50%, then
				// 100 px, then radius 50.
				factorHeight = (int)(((serie.getElementY(i).getDouble()-f1)*100)/(f2-f1));
				factorHeight = factorHeight * a /100;
				double radians = angle * (3.1415 / 180.0);
                double sin = Math.Sin(radians);
                double cos = Math.Cos(radians);
                int dy = (int)(sin * (factorHeight / 2));
                int dx = (int)(cos * (factorHeight / 2));
                dy *= -1;
				xPoints[i]=xCenter+dx;
				yPoints[i]=yCenter+dy;
			}
			
			// The outline is drawn first and the fill after it, on top of the outline.
			if(serie.style!=null)
				serie.style.drawPolygon(g,xPoints,yPoints,(int)size);
			
			if(serie.fillStyle!=null)
				serie.fillStyle.drawPolygon(g,xPoints,yPoints,(int)size);

			
			for(int i=0; i<size; i++){
				// Each vertex gets a 6x6 hot area whether or not markers are drawn.
				Polygon p = new Polygon();
				p.addPoint(xPoints[i]-3,yPoints[i]-3);
				p.addPoint(xPoints[i]-3,yPoints[i]+3);
				p.addPoint(xPoints[i]+3,yPoints[i]+3);
				p.addPoint(xPoints[i]+3,yPoints[i]-3);
				s.hotAreas.addElement(p);
				
				if (serie.drawPoint){
					Color c=serie.pointColor;
					value = serie.getElementY(i).getDouble();
					// pointColors[0] is the base color, and pointColors[r] takes over once the
					// value reaches pointColorScale[r-1]; the scan stops at the first threshold
					// above the value. Example: colors A,B,C with thresholds 10,20 and value 15
					// give B.
					if(this.pointColors!=null && this.pointColorScale!=null){
						if(this.pointColors.GetLength(0)>0)
							c = this.pointColors[0];
							for(int r=1;r<this.pointColors.GetLength(0);r++)
								if(this.pointColorScale.GetLength(0) >= r)
									if(this.pointColorScale[r-1] <=value)
										c = this.pointColors[r];
									else
										break;					
					}
					if(serie.icon==null)
                        g.FillRectangle(new SolidBrush(c), new Rectangle(xPoints[i]-3,yPoints[i]-3, 6, 6));
                    else
                        g.DrawImage(serie.icon,xPoints[i]-4,yPoints[i]-4);
                }
				
				if (serie.valueFont!=null){
					value = serie.getElementY(i).getDouble();
					string label = s.doubleToString(value);
					string ss=label;
					// dataLabels[i] wins over labelTemplate, which wins over the formatted value.
					if(serie.labelTemplate.Length>0)
						label=serie.labelTemplate;
					if(serie.dataLabels!=null)
						if(serie.dataLabels.GetLength(0) > i)
							label=serie.dataLabels[i];
					if(label.IndexOf("@")>=0){
						ChartLabel l1=new	ChartLabel(label, ss,false,false);
						l1.defaultFont=serie.valueFont;
						l1.defaultColor=serie.valueColor;
						l1.initialize(g, chart);
						l1.paint(g, xPoints[i]+7, yPoints[i], -1, -1);
					}
					else
						g.DrawString(label,serie.valueFont, new SolidBrush(serie.valueColor), xPoints[i]+7,yPoints[i]);
				}				
			}
			
			// The ring labels use the first factor's range, whatever the ranges of the other
			// factors.
			if(gridStyle!=null){
				double f1=0;
				double f2=100;
				
				if(factorMins.GetLength(0)>=1)
					f1=factorMins[0];
				if(factorMaxs.GetLength(0)>=1)
					f2=factorMaxs[0];
				// interval is an integer percent, so ticks = 3 puts rings at 33, 66 and 99
				// percent; the value labels step by the exact (f2-f1)/ticks.
				int interval = 100 / this.ticks;
				double intervalV = (f2-f1) / this.ticks;
				int factorHeight=0;
				double fs=f1;
				for(int t=0; t<this.ticks; t++){
					factorHeight += interval;
					fs+=intervalV;
					for(int i=0; i<size; i++){
						angle = 360 / size*i;
						angle+=90;
						if(angle>360)
							angle-=360;
			
						int tickHeight = a * factorHeight / 100;
						double radians = angle * (3.1415 / 180.0);
                        
                        double sin = Math.Sin(radians);
                        double cos = Math.Cos(radians);
                        
                        int dy = (int)(sin * (tickHeight / 2));
                        int dx = (int)(cos * (tickHeight / 2));
                        
                        dy *= -1;
                        
						xPoints[i]=xCenter+dx;
						yPoints[i]=yCenter+dy;
					}
                    // Rings and their labels are drawn only with the last series, over every
                    // polygon. xPoints and yPoints are overwritten here, after the series polygon
                    // and markers have used them.
                    if(!(serieSec < this.Series.size()-1))
						gridStyle.drawPolygon(g,xPoints,yPoints,(int)size);
					if(serieSec >= Series.size()-1 && gridFont!=null){
						double fv = fs;
						string gl="";
                        gl = ""+fv;
                        // Whole values are printed without decimals.
                        if(fv == (int)fv)
                            gl=""+(int)fv;
						
                        
						// The label goes beside the ring's first vertex, on the top spoke,
						// right-aligned 3 px to its left.
						g.DrawString(""+gl,gridFont,new SolidBrush(this.gridFontColor), xPoints[0]-3-g.MeasureString(""+gl, gridFont).Width, yPoints[0]);
					}
				}
			}
		}
	}
}
