/*
 * Position, bounds and layer access shared by chart floating objects.
 */
namespace SELTANIA.RChart
{
	internal interface IFloatingObject
	{
		string getLayerId();
		void setLayerId(string id);

		int getX();
		void setX(int x);

		int getY();
		void setY(int y);

		Polygon getObjectBounds();
	}
}
