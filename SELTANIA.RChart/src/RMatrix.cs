/*
 * A dense matrix of doubles with element access, element-wise addition, scalar and matrix
 * multiplication, transpose and Gauss-Jordan inversion. Every operation returns a new RMatrix and
 * leaves its operands unchanged.
 */
namespace SELTANIA.RChart
{
	public class RMatrix
	{
		private int rows;
		private int columns;
		private double[,] data;
        
        /// <summary>
        /// Keeps the passed array itself rather than a copy, so later writes to d show through. r
        /// and c must not exceed the array's bounds.
        /// </summary>
        public RMatrix(double[,] d, int r, int c){
            rows = r;
            columns = c;
            data=d;
        }
        
        public RMatrix(int[,] d, int r, int c){
            rows = r;
            columns = c;
            
            data = new double[rows,columns];
            for(int i=0; i<rows; i++)
                for(int j=0; j<columns; j++)
                    data[i,j]=d[i,j];
        }
		
		public RMatrix(int prows, int pcolumns)
		{
			rows = prows;
			columns = pcolumns;
			data = new double[rows,columns];
			for(int i=0; i<rows; i++)
				for(int j=0; j<columns; j++)
					data[i,j]=0;
		}
		
		public RMatrix add(RMatrix m2)
		{
			RMatrix result = new RMatrix(rows, columns);
			// If the sizes differ, the result is left as the all-zero matrix of this size.
			if((rows==m2.rows) && (columns ==m2.columns))
			{
				for (int i = 0; i<rows; i++)
					for (int j = 0; j<columns; j++)
						result.data[i,j]=data[i,j]+m2.data[i,j];
			}
			return result;
		}
		
		/// <summary>
		/// Gauss-Jordan elimination on a 1-based augmented array [A | I]. Each row is divided by
		/// its diagonal pivot, then that column is cleared from every other row, which leaves the
		/// inverse of A in the right half. No rows are swapped, and a zero pivot stops the
		/// elimination. Example: diag(2,4) gives diag(0.5,0.25).
		/// </summary>
		public RMatrix invert()
		{
			double alpha, aliq;
			int i, j, k;
			int n =rows;
			
			double[,] a=new double[n+1,2*n+2];

			
			i=0;
			while(i<rows){
				j=0;
				while(j<columns){
					a[i+1,j+1]=data[i,j];
					j++;
				}
				i++;
			}
			
	      
			int c=2*n;
			
			for(i=1;i<=n;i++){
				for(j=1;j<=n;j++) 
	                a[i,j+n]= 0.0;
	           a[i,i+n ]= 1.0;
	        }
	      
			
			   

			for(i=1;i<=n;i++)   {
				alpha=a[i,i];
				if(alpha==0) {
					break;
				}
				for(j=1;j<=c;j++) 
					a[i,j]=a[i,j]/alpha;
				
				for(k=1;k<=n;k++){
					if( k-i !=0){               
						aliq=a[k,i];
				              
						for(j=1;j<=c;j++) 
							a[k,j]=a[k,j]-aliq*a[i,j];
					} 
				}
			}

			RMatrix result = new RMatrix(rows, columns);
			i=0;
			while(i<rows){
				j=0;
				while(j<columns){
					result.data[i,j]=a[i+1,j+1+n];
					j++;
				}
				i++;
			}
			return result;
		}
		
		public RMatrix mult(double v)
		{
			RMatrix result = new RMatrix(rows, columns);
			
			for (int i = 0; i<rows; i++)
				for (int j = 0; j<columns; j++)
					result.data[i,j]=v*data[i,j];
					
			return result;
		}
        
        public void setValue(int r, int c, double v){
            this.data[r,c]=v;
        }

        public double getValue(int r, int c){ 
            return this.data[r,c];
        }
        
		/// <summary>
		/// Requires columns == m2.rows. The result starts at zero and each cell adds up the
		/// row-by-column products.
		/// </summary>
		public RMatrix mult(RMatrix m2)
		{
			int i, j, k;
			RMatrix result = new RMatrix(rows, m2.columns);
			for(i=0; i<rows; i++)
				for(j=0; j<m2.columns; j++)
					for(k=0; k<columns; k++)
						result.data[i,j] +=  data[i,k]*m2.data[k,j];
			return result;
		}
		
		public RMatrix transpose()
		{
			RMatrix result = new RMatrix(columns, rows);
			for(int i=0; i<rows; i++)
				for(int j=0; j<columns; j++)
					result.data[j,i]=data[i,j];
			return result;
		}
	}
}
