using System;
using System.Globalization;

namespace SellaVia.Z88
{
  /// <summary>
  /// Saves the node number, index of the freedom degree, flag, value of boundary condition and loadcase
  /// </summary>
  public class Z88BoundaryConditon
  {
    int nodeNr, freedomIndex, flag;
    double val, locationX, locationY, locationZ;
    int loadcase;
    EAnalysisType type;

    /// <summary>
    /// Location and loadcase start at zero.
    /// </summary>
    public Z88BoundaryConditon()
    {
      nodeNr = 0; //no node number, not an input for boundary condition, it is an ouput after mapping.
      freedomIndex = 0; //first degree
      flag = 0;
      val = 0.0; 
      type = EAnalysisType.Noselect;
    }

    /// <summary>
    /// Get or set the loadcase
    /// </summary>
    public int Loadcase
    {
      get { return loadcase; }
      set { loadcase = value; }
    }

    /// <summary>
    /// 载荷作用点 的X坐标
    /// Get or set the x coordinate of load location
    /// </summary>
    public double LocationX
    {
      get { return locationX; }
      set { locationX = value; }
    }

    /// <summary>
    /// 载荷作用点 的Y坐标
    /// Get or set the y coordinate of load location
    /// </summary>
    public double LocationY
    {
      get { return locationY; }
      set { locationY = value; }
    }

    /// <summary>
    /// 载荷作用点 的Z坐标
    /// Get or set the z coordinate of load location
    /// </summary>
    public double LocationZ
    {
      get { return locationZ; }
      set { locationZ = value; }
    }

    /// <summary>
    /// get/set the boundary condition type
    /// </summary>
    public EAnalysisType Type
    {
      get { return type; }
      set { type = value; }
    }

    /// <summary>
    /// get/set the value of the boundary condition
    /// </summary>
    public double Val
    {
      get { return val; }
      set { val = value; }
    }

    /// <summary>
    /// get/set the node number
    /// </summary>
    public int NodeNr
    {
      get { return nodeNr; }
      set { nodeNr = value; }
    }

    /// <summary>
    /// get/set the Flag
    /// </summary>
    public int Flag
    {
      get { return flag; }
      set { flag = value; }
    }

    /// <summary>
    /// get/set the index of the freedom degree
    /// </summary>
    public int FreedomIndex
    {
      get { return freedomIndex; }
      set { freedomIndex = value; }
    }

    /// <summary>
    /// Gets the string line of the boundary condition
    /// </summary>
    public string StringLine()
    {
      // Thermal lines drop the freedom index. Every other type, including Noselect, writes all
      // four fields. The node number is right-aligned to width 5: node 12, index 1, flag 2, value
      // 0.5 gives "   12  1  2  0.5".
      string line = "";
      switch (type)
      {
        case EAnalysisType.Linear:
        case EAnalysisType.Nonlinear:
          line = String.Format(CultureInfo.InvariantCulture, "{0,5}  {1}  {2}  {3}",
            nodeNr, freedomIndex, flag, val);
          break;
        case EAnalysisType.Thermal:
          line = String.Format(CultureInfo.InvariantCulture, "{0,5}  {1}  {2}",
            nodeNr, flag, val);
          break;
        default:
          line = String.Format(CultureInfo.InvariantCulture, "{0,5}  {1}  {2}  {3}",
            nodeNr, freedomIndex, flag, val);
          break;
      }
      return line;
    }
  }
}
