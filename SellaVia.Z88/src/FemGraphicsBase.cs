using System;
using System.Xml.Serialization;
using GeoLib;


namespace SellaVia.Z88
{
	#region Shape Type
	/// <summary>
	/// Type of Shape in this case Rectangle
	/// </summary>
#if DUPLICATE_SHAPECAT // built from IZ88Calculation.cs
	public enum ShapeCat { Rectangle }
#endif
	#endregion	

	
	/// <summary>
	/// Base class for all building model graphics classes
	/// </summary>
	public abstract class FemGraphicsBase
	{
		/// <summary>
		/// ID is excluded from the model XML, so it does not survive a save and load.
		/// </summary>
		[ XmlIgnore]
		internal int ID = 0;
		protected ShapeCat shape;
		protected double thick;
		protected bool isClosed ;
		protected bool isHidden ;
		protected string material ;

		/// <summary>
		/// Only subclasses can be created.
		/// </summary>
		protected FemGraphicsBase() { }

		#region Properties		
		public abstract  ShapeCat Shape {get; set;}
		
		public abstract double Thick {get; set;}
		
		public abstract bool IsClosed {get; set;}
		
		public abstract bool IsHidden {get; set;}
		
		public abstract string Material { get; set; }
		#endregion

	}
}
