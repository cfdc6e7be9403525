/*
 * Holds a rectangle as four edge coordinates, plus the shape, thickness, closed and hidden flags
 * and material name that FemGraphicsBase declares abstract; each is a plain get/set property over
 * a protected field.
 */
namespace SellaVia.Z88
{
	public class FemGraphicsRectangle : FemGraphicsBase
	{
		protected double top;
		protected double left;
		protected double bottom;
		protected double right ;
		/// <summary>
		/// Sets nothing: Shape starts at the enum's zero value, Thick at 0, both flags false and
		/// Material null.
		/// </summary>
		public FemGraphicsRectangle()
		{
		}
		#region Properties
		public double Right
		{
			get {return right;}
			set  {right = value;}
		}
		public double Bottom
		{
			get {return bottom;}
			set  {bottom = value;}
		}
		public double Left
		{
			get {return left;}
			set  {left = value;}
		}
		public double Top
		{
			get {return top;}
			set  {top = value;}
		}

		public override ShapeCat Shape
		{
			get {return shape;}
			set { shape = value;}
		}

		public override double Thick
		{
			get {return thick;}
			set { thick = value;}
		}

		public override bool IsClosed
		{
			get {return isClosed;}
			set { isClosed = value;}
		}

		public override bool IsHidden
		{
			get {return isHidden;}
			set { isHidden = value;}
		}

		
		public override string Material
		{
			get	{return material;	}
			set	{ material = value;	}
		}
		#endregion

			
	}
}
