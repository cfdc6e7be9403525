namespace SellaVia.Z88
{
	/// <summary>
	/// Temperatur difference between outside and inside
	/// </summary>
	public  class FemPanelTemperaturLoad: FemLoadBase
	{
		// internal 
		private double tempO;		
		private double tempU;

		/// <summary>
		/// Standard ctor
		/// </summary>
		public FemPanelTemperaturLoad() 
		{
			// Loadcase and both temperatures stay 0 here.
			this.name = "";
			this.text = ""; 
			this.loadGrp = ELoadCat.Permanent; 
			this.loadDir = EDegreeOfFreedom.Undefined;
			this.value = 0;
		}
		/// <summary>
		/// ctor with all needed information
		/// </summary>
		/// <param name="lc">associated load case number</param>
		/// <param name="lg">load category (ELoadCat)</param>
		/// <param name="to">top (outside) temperatur</param>
		/// <param name="tu">bottom (inside) temperatur</param>
		public FemPanelTemperaturLoad(int lc, ELoadCat lg, double to, double tu) 
		{
			// Name and Text are left null by this ctor.
			this.loadcase = lc;
			this.loadGrp = lg;
			// A temperature load carries no degree of freedom.
			this.loadDir = EDegreeOfFreedom.Undefined;
			this.value = to-tu;
			this.tempO = to;
			this.tempU = tu;
		}

		#region Properties

		public override string Name
		{
			get { return name; }
			set { name = value;}
		}

		public override string Text
		{
			get { return text; }
			set { text = value; }
		}

		public override int Loadcase
		{
			get { return loadcase; }
			set { loadcase = value; }
		}

		public override ELoadCat LoadGrp
		{
			get { return loadGrp; }
			set { loadGrp = value; }
		}

		public override EDegreeOfFreedom LoadDir
		{
			get { return loadDir; }
			set { loadDir = value; }
		}

		public override double Value
		{
			// Always derived from the two temperatures, e.g. TempO 20 and TempU 5 give 15; a
			// negative result means the bottom is warmer.
			get { return tempO-tempU; }
			set { this.value = value; }
		}

		public double TempO
		{
			get { return tempO; }
			set { this.tempO = value;}
		}
		
		public double TempU
		{
			get { return tempU; }
			set { this.tempU = value; }
		}
		#endregion

	}
}
