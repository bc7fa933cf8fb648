using System;
using System.Drawing;


namespace SELTANIA.RChart
{
	/// <summary>
	/// Poligono para el mapa
	/// </summary>
	public class Polygon:SELTANIA.RChart.Vector
	{
		/// <summary>
		/// Contructor
		/// </summary>
		public Polygon()
		{
		}

		/// <summary>
		/// Adiciona un punto al poligono
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public void addPoint(int x,int y){
			this.addElement(new Point(x,y));
		}

		/// <summary>
		/// Obtiene la posicion X del elemento i
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public int getX(int i){
			return ((Point)this.elementAt(i)).X;
		}


		/// <summary>
		/// Obtiene la posicion Y del elemento i
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public int getY(int i){
			return ((Point)this.elementAt(i)).Y;
		}
           
		/// <summary>
		/// Retorna true si el poligono contiene esta posicion
		/// </summary>
		/// <param name="x">posicion x</param>
		/// <param name="y">posicion y</param>
		/// <returns></returns>
		public bool contains(int x, int y){
	
			return contains1(x,y);
		}

		/// <summary>
		/// Even-odd ray casting. Each edge that crosses the horizontal line at y to the right of x
		/// flips the result. The half-open y test counts a shared vertex only once, and skips
		/// horizontal edges so the division never sees zero.
		/// </summary>
		bool contains1(int x, int y) {
			int i,j;
			bool c = false;
			int VertexCount=this.size();
			for (i = 0, j = VertexCount - 1; i < VertexCount; j = i++) {
				// Integer division, so the crossing x is truncated.
				if ((((getY(i) <= y) && (y < getY(j))) ||
					((getY(j) <= y) && (y < getY(i)))) &&
					(x <
					((getX(j) - getX(i)) * (y - getY(i)) / (getY(j) - getY(i))	+ getX(i)))
					)
					c = !c;
			}
			return c;
		}

       /// <summary>
       /// Alternative crossing-count test that first rejects points outside the bounding box.
       /// </summary>
       private bool contains2(int x, int y) {
        if (size() <= 2) {
            return false;
        }

        if (!calculateRect().Contains(x,y)) {
            return false;
        }

        int hits = 0;

        int lastPointX = getX(size() - 1);
        int lastPointY = getY(size() - 1);
        int currentPointX;
        int currentPointY;

        int pointCount=this.size();

        // Walk the edges of the polygon
        for (int i = 0; i < pointCount; lastPointX = currentPointX, lastPointY = currentPointY, i++) {

            currentPointX = getX(i);
            currentPointY = getY(i);

            if (currentPointY == lastPointY) {
                continue;
            }

            int leftPointX;
            if(currentPointX < lastPointX) {
				if(x >= lastPointX) {
				  continue;
                } else {
				  leftPointX = currentPointX;
				}
            }else {
                if(x >= currentPointX) {
                    continue;
				} else {
					leftPointX = lastPointX;
                }
            }

            double test1 = (x - currentPointX);
            double test2 = (y - currentPointY);

            if (currentPointY < lastPointY) {
                if (y < currentPointY || y >= lastPointY) {
                    continue;
                }

                if (x < leftPointX ) {
                    hits++;
                    continue;
                }
					
                test1 = (x - currentPointX);
                test2 = (y - currentPointY);
            } else {
                if (y < lastPointY || y >= currentPointY) {
                    continue;
                }
                if (x < leftPointX ) {
                    hits++;
                    continue;
                }
                test1 = (x - lastPointX);
                test2 = (y - lastPointY);
            }

            if (test1 < (test2 / (lastPointY - currentPointY) * (lastPointX - currentPointX))) {
                hits++;
            }

        }

        return ((hits & 1) != 0);
   
   
       }//contains

           
		/// <summary>
		/// Calcula el border que encierra el poligono
		/// </summary>
		/// <returns></returns>
		private System.Drawing.Rectangle calculateRect() {
        int minX = 999999;
        int minY = 999999;
        int maxX = -999999;
        int maxY = -999999;
        for (int i = 0; i < this.size(); i++) {
            int x = this.getX(i);
            minX = System.Math.Min(minX, x);
            maxX = System.Math.Max(maxX, x);
            int y = getY(i);
            minY = System.Math.Min(minY, y);
            maxY = System.Math.Max(maxY, y);
        }
		return new Rectangle(minX, minY, maxX - minX, maxY - minY);
     }




	}
}
