/*
 * Stores points in order as a closed outline and tests whether a pixel lies inside it with the
 * even-odd crossing rule. contains uses contains1, while contains2 with crossesEdge and
 * calculateRect counts crossings too but first rejects points outside the bounding box.
 */
using System;
using System.Drawing;

namespace SELTANIA.RChart {
	/**
	 * This is a class that provides a simple Polygon class which contains 2 methods: addPoint() and contains()
	 **/
	public class Polygon : Vector {
		public void addPoint(int x, int y) {
			addElement(new Point(x, y));
		}

		public int getX(int i) {
			return ((Point) elementAt(i)).X;
		}

		public int getY(int i) {
			return ((Point) elementAt(i)).Y;
		}

		// does this polygon contains a point (x, y) ?
		public bool contains(int x, int y) {
			return contains1(x, y);
		}

		/// <summary>
		/// Casts a ray to the right of (x, y) and flips the flag for each edge it crosses. Edges
		/// are half-open in y, so a vertex on the ray counts once and horizontal edges never count;
		/// an empty polygon gives false.
		/// </summary>
		private bool contains1(int x, int y) {
			bool flag = false;
			for (int k = 0, j = size() - 1; k < size(); j = k++)
				if (getY(k) <= y && y < getY(j) || getY(j) <= y && y < getY(k))
					if (x < (getX(j) - getX(k)) * (y - getY(k)) / (getY(j) - getY(k)) + getX(k))
						flag = !flag;


			return flag;
		}

		/// <summary>
		/// Fewer than three points never contain anything.
		/// </summary>
		private bool contains2(int x, int y) {
			if (size() <= 2)
				return false;
			if (!calculateRect().Contains(x, y))
				return false;
			int crossings = 0;
			int prevX = getX(size() - 1);
			int prevY = getY(size() - 1);
			for (int n = 0; n < size(); n++) {
				int curX = getX(n);
				int curY = getY(n);
				if (curY != prevY && crossesEdge(x, y, curX, curY, prevX, prevY))
					crossings++;
				prevX = curX;
				prevY = curY;
			}

			return crossings % 2 != 0;
		}

		// does a ray from (x, y) to the left cross the edge between the two points ?
		private bool crossesEdge(int x, int y, int curX, int curY, int prevX, int prevY) {
			int minX;
			if (curX < prevX) {
				if (x >= prevX)
					return false;
				minX = curX;
			} else {
				if (x >= curX)
					return false;
				minX = prevX;
			}
			double dx;
			double dy;
			if (curY < prevY) {
				if (y < curY || y >= prevY)
					return false;
				if (x < minX)
					return true;
				dx = x - curX;
				dy = y - curY;
			} else {
				if (y < prevY || y >= curY)
					return false;
				if (x < minX)
					return true;
				dx = x - prevX;
				dy = y - prevY;
			}
			return dx < dy / (prevY - curY) * (prevX - curX);
		}

		/// <summary>
		/// Bounding box of all points; Rectangle.Contains excludes the right and bottom edges, so
		/// points lying on them fail the early check.
		/// </summary>
		private Rectangle calculateRect() {
			int minX = 999999;
			int minY = 999999;
			int maxX = -999999;
			int maxY = -999999;
			for (int n = 0; n < size(); n++) {
				int px = getX(n);
				minX = Math.Min(minX, px);
				maxX = Math.Max(maxX, px);
				int py = getY(n);
				minY = Math.Min(minY, py);
				maxY = Math.Max(maxY, py);
			}

			return new Rectangle(minX, minY, maxX - minX, maxY - minY);
		}
	}
}
