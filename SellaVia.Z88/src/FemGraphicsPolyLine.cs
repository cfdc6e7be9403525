using System.Windows;

namespace SellaVia.Z88
{
  /// <summary>
  /// This class describes a graphic polyline. 
  /// Polyline has its points, shape category, thick and close situation.
  /// </summary>
  public class FemGraphicsPolyLine : FemGraphicsBase
  {
    /// <summary>
    /// Import reads every point as a panel, opening or strengthening corner. It reads them without
    /// a null check, so a polyline without points ends the import.
    /// </summary>
    protected Point[] points;

    public FemGraphicsPolyLine()
    {
    }

    /// <summary>
    /// get/set the points
    /// </summary>
    public Point[] Points
    {
      get { return this.points; }
      set { points = value; }
    }

    /// <summary>
    /// get/set the shape category
    /// </summary>
    public override ShapeCat Shape
    {
      get { return this.shape; }
      set { shape = value; }
    }

    /// <summary>
    /// get/set the thick
    /// </summary>
    public override double Thick
    {
      get { return this.thick; }
      set { thick = value; }
    }

    /// <summary>
    /// get/set the close situation
    /// </summary>
    public override bool IsClosed
    {
      get { return this.isClosed; }
      set { isClosed = value; }
    }

    /// <summary>
    /// get/set the IsHidden
    /// </summary>
    public override bool IsHidden
    {
      get { return this.isHidden; }
      set { isHidden = value; }
    }

    /// <summary>
    /// get/set the material name
    /// </summary>
    public override string Material
    {
      get { return material; }
      set { material = value; }
    }
  }
}
