namespace SellaVia.Z88
{
	/// <summary>
	/// Element to store a calculated displacement Uz, Ux or Uy
	/// </summary>
	public class FemDisplacement
	{
		// Internal data
		protected int loadcase;
		/// <summary>
		/// One result per load case, direction and point; the point is stored with the value itself
		/// and no node number is kept.
		/// </summary>
		protected EDegreeOfFreedom dispDir;
		protected double value;
		protected double locationX;
		protected double locationY;
		protected double locationZ;
		
		/// <summary>
		/// Standard ctor
		/// </summary>
		public FemDisplacement()
		{
			
		}
		
		/// <summary>
		/// ctor with all parameters
		/// </summary>
		/// <param name="lc"></param>
		/// <param name="dir"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="z"></param>
		/// <param name="val"></param>
		public FemDisplacement(int lc, EDegreeOfFreedom dir, double x, double y, double z, double val)
		{
			loadcase=lc;
			dispDir=dir;
			this.locationX=x;
			this.locationY=y;
			this.locationZ=z;
			this.value = val;
		}

		#region Properties
		/// <summary>
		/// Public read/write properties and the parameterless ctor let XmlSerializer write and read
		/// this type in the FemModel document.
		/// </summary>
		public int Loadcase
		{
			get { return loadcase; }
			set { loadcase = value; }
		}


		public EDegreeOfFreedom DispDir
		{
			get { return dispDir; }
			set { dispDir = value;}
		}

		public double Value
		{
			get { return value; }
			set { this.value = value; }
		}

		
		public double LocationX
		{
			get { return locationX; }
			set { locationX = value; }
		}

		public double LocationY
		{
			get { return locationY; }
			set { locationY = value; }
		}

		public double LocationZ
		{
			get { return locationZ; }
			set { locationZ = value; }
		}
		#endregion
	}
}
