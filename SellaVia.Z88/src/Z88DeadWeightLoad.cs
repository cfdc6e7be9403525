using GeoLib;

namespace SellaVia.Z88
{
	/// <summary>
	/// One Z88 internal load case of the calculation
	/// </summary>
	public class Z88DeadWeightLoad
	{
		private int loadcase;
		/// <summary>
		/// The direction is stored as a plain int with no range check.
		/// </summary>
		private int loadDir;

		public Z88DeadWeightLoad() { }

		#region Properties
		public int Loadcase
		{
			get { return loadcase; }
			set { loadcase = value; }
		}
		public int LoadDir
		{
			get { return loadDir; }
			set { loadDir = value; }
		}
		#endregion
	}
}
