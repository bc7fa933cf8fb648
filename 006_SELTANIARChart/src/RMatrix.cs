/*
 * A dense matrix of doubles. add, mult, transpose and invert each return a new matrix and leave
 * this one unchanged. The row and column counts come from the caller and are not read from the
 * array.
 */
namespace SELTANIA.RChart
{
	public class RMatrix
	{
		private int rows;
		private int columns;
		private double[,] data;

		/// <summary>
		/// Keeps the passed array itself, so later writes to that array show up in the matrix.
		/// </summary>
		public RMatrix(double[,] d, int r, int c) 
		{
			rows = r;
			columns = c;
			data = d;
		}

		public RMatrix(int[,] d, int r, int c) 
		{
			rows = r;
			columns = c;
			data = new double[rows, columns];
			for (int n = 0; n < rows; n++) 
			{
				for (int i = 0; i < columns; i++) 
				{
					data[n, i] = d[n, i];
				}
			}
		}

		public RMatrix(int prows , int pcolumns) 
		{
			rows = prows;
			columns = pcolumns;
			data = new double[rows, columns];
			for (int n = 0; n < rows; n++) 
			{
				for (int i = 0; i < columns; i++) 
				{
					data[n, i] = 0.0;
				}
			}
		}

		/// <summary>
		/// When the sizes differ, the result is a zero matrix of this matrix's size.
		/// </summary>
		public RMatrix add(RMatrix m2) 
		{
			RMatrix mat = new RMatrix(rows, columns);
			if (rows == m2.rows && columns == m2.columns) 
			{
				for (int n = 0; n < rows; n++) 
				{
					for (int a = 0; a < columns; a++) 
					{
						mat.data[n, a] = data[n, a] + m2.data[n, a];
					}
				}
			}
			return mat;
		}

		/// <summary>
		/// Gauss-Jordan elimination without row swaps on a 1-based array [A | I]; the right half
		/// ends up as the inverse. n comes from rows, so the matrix must be square. Example:
		/// [[2,0],[0,4]] has its rows scaled by 1/2 and 1/4, giving [[0.5,0],[0,0.25]]. A zero
		/// pivot stops the elimination, and the partly reduced right half is returned.
		/// </summary>
		public RMatrix invert() 
		{
			double cum, mli, maux;
			/* counters */
			int i, j, k;
			/* size of square array */
			int n = rows;
			double[,] aaug = new double[n + 1, 2 * n + 2];
			for (i =0; i < rows; i++) 
			{
				for (j=0; j < columns; j++) 
				{
					aaug[i + 1, j + 1] = data[i, j];
				}
			}

			maux=2.0*n;
			/* make the increased identity matrix */
			for (i =1; i <= n; i++) 
			{
				for (j = 1; j <= n; j++) 
				{
					aaug[i, j + n] = 0.0;
				}
				aaug[i, i + n] = 1.0;
			}
			for (i =1; i <= n; i++) 
			{
				cum = aaug[i, i];
				if (cum == 0.0) 
				{
					break;
				}
				for (j = 1; j <= 2 * n; j++) 
				{
					aaug[i, j] = aaug[i, j] / cum;
				}
				for (k = 1; k <= n; k++) 
				{
					if (k - i != 0) 
					{
						mli = aaug[k, i];
						for (j = 1; j <= maux; j++) 
						{
							aaug[k, j] = aaug[k, j] - mli * aaug[i, j];
						}
					}
				}
			}
			RMatrix mat = new RMatrix(rows, columns);
			for (i = 0; i < rows; i++) 
			{
				for (j = 0; j < columns; j++) 
				{
					mat.data[i, j] = aaug[i + 1, j + 1 + n];
				}
			}
			return mat;
		}

		public RMatrix mult(double v) 
		{
			RMatrix mat = new RMatrix(rows, columns);
			for (int n = 0; n < rows; n++) 
			{
				for (int i = 0; i < columns; i++) 
				{
					mat.data[n, i] = v * data[n, i];
				}
			}
			return mat;
		}

		public void setValue(int r, int c, double v) 
		{
			data[r, c] = v;
		}

		public double getValue(int r, int c) 
		{
			return data[r, c];
		}

		public RMatrix transpose() 
		{
			RMatrix mat = new RMatrix(columns, rows);
			for (int n = 0; n < rows; n++) 
			{
				for (int i = 0; i < columns; i++) 
				{
					mat.data[i, n] = data[n, i];
				}
			}
			return mat;
		}
	}


}
