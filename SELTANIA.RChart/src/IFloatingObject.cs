/*
 * Contract for chart-placed objects: a layer id, a readable and writable position, and a bounds
 * polygon.
 */
namespace SELTANIA.RChart
{
	using System;
	
	internal interface IFloatingObject
	{
        String getLayerId();
		void  setLayerId(System.String id);
		
		int getX();
		void  setX(int x);
		
		int getY();
		void  setY(int y);
		
		Polygon getObjectBounds();
	}
}
