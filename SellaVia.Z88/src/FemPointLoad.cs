namespace SellaVia.Z88
{
  /// <summary>
  /// Saves the load group category, direction, location, value and loadcase
  /// </summary>
  public class FemPointLoad : FemLoadBase
  {
    protected double locationX;
    protected double locationY;
    protected double locationZ;

    /// <summary>
    /// Location stays at zero, and the direction stays at the enum's default value.
    /// </summary>
    public FemPointLoad()
    {
      name = "";
      text = "";
      loadGrp = ELoadCat.Permanent;
      //load category - permanent
      value = 0.0;
    }

    /// <summary>
    /// This constructor sets no name or text.
    /// </summary>
    public FemPointLoad(int lc, ELoadCat lg, EDegreeOfFreedom dir, double x, double y, double z, double val)
    {
      loadcase = lc;
      loadGrp = lg;
      loadDir = dir;
      locationX = x;
      locationY = y;
      locationZ = z;
      value = val;
    }

    public FemPointLoad(string loadname, string description, int lc, ELoadCat lg, EDegreeOfFreedom dir, double x, double y, double z, double val)
    {
      name = loadname;
      text = description;
      loadcase = lc;
      loadGrp = lg;
      loadDir = dir;
      locationX = x;
      locationY = y;
      locationZ = z;
      value = val;
    }

    /// <summary>
    /// get/set the z location
    /// </summary>
    public double LocationZ
    {
      get { return locationZ; }
      set { locationZ = value; }
    }

    /// <summary>
    /// get/set the y location
    /// </summary>
    public double LocationY
    {
      get { return locationY; }
      set { locationY = value; }
    }

    /// <summary>
    /// get/set the x location
    /// </summary>
    public double LocationX
    {
      get { return locationX; }
      set { locationX = value; }
    }

    /// <summary>
    /// get/set the name of the Load
    /// </summary>
    public override string Name
    {
      get { return this.name; }
      set { name = value; }
    }

    /// <summary>
    /// get/set the comment of the load
    /// </summary>
    public override string Text
    {
      get { return this.text; }
      set { text = value; }
    }

    /// <summary>
    /// get/set the loadcase
    /// </summary>
    public override int Loadcase
    {
      get { return this.loadcase; }
      set { loadcase = value; }
    }

    /// <summary>
    /// get/set the load group category
    /// </summary>
    public override ELoadCat LoadGrp
    {
      get { return this.loadGrp; }
      set { loadGrp = value; }
    }

    /// <summary>
    /// get/set the load direction
    /// </summary>
    public override EDegreeOfFreedom LoadDir
    {
      get { return this.loadDir; }
      set { loadDir = value; }
    }

    /// <summary>
    /// get/set the value/coefficient
    /// </summary>
    public override double Value
    {
      get { return this.value; }
      set { this.value = value; }
    }
  }
}
