using System;
using System.Globalization;

namespace SellaVia.Z88
{
  /// <summary>
  /// Solver material keyed by a file name ending in ".txt".
  /// </summary>
  public class Z88Material
  {
    int id;
    string name,  desc;
    double emodul, poissonratio, density, lambda, alpha;

    public Z88Material(string name)
    {
      if (name != null)
      {
        // The check ignores case, so "Steel.TXT" is kept as is and "steel" becomes "steel.txt". A
        // name of exactly ".txt" is not long enough to pass and gets a second ".txt". A null name
        // gives "defaultMat.txt".
        if (name.Length > 4 && name.Substring(name.Length - 4).ToLower() == ".txt")
          Name = name;
        else
          Name = name + ".txt";
      }
      else
        Name = "defaultMat.txt";
    }

    /// <summary>
    /// Copies every field as it is. Name is assigned directly, so the ".txt" rule is not applied
    /// again.
    /// </summary>
    public Z88Material(Z88Material mat)
    {
      Name = mat.Name;
      Desc = mat.Desc;
      Emodul = mat.Emodul;
      Poissonratio = mat.Poissonratio;
      Density = mat.Density;
      Lambda = mat.Lambda;
      Alpha = mat.Alpha;
      Id = mat.Id;
    }
    
    ///<summary>
    ///Id of the material
    ///</summary>
    public int Id
    {
      get { return id;}
      set { id = value;}
    }

    ///<summary>
    ///Description of the material
    ///</summary>
    public string Desc
    {
      get { return desc;}
      set { desc = value;}
    }

    ///<summary>
    ///Name of the material
    ///</summary>
    public string Name
    {
      get { return name;}
      set { name = value;}
    }

    ///<summary>
    ///Module of elasticity of the material
    ///</summary>
    public double Emodul
    {
      get { return emodul;}
      set { emodul = value;}
    }

    ///<summary>
    ///Poissonratio of the material
    ///</summary>
    public double Poissonratio
    {
      get { return poissonratio;}
      set { poissonratio = value;}
    }

    ///<summary>
    ///Density of the material
    ///</summary>
    public double Density
    {
      get { return density;}
      set { density = value;}
    }

    ///<summary>
    ///lambd of the material
    ///</summary>
    public double Lambda
    {
      get { return lambda;}
      set { lambda = value;}
    }

    ///<summary>
    ///alpha of the material
    ///</summary>
    public double Alpha
    {
      get { return alpha;}
      set { alpha = value;}
    }

    /// <summary>
    /// The order is E-modulus, Poisson ratio, Lambda, Alpha. Name, Id and Density are not written.
    /// </summary>
    public string StringLine()
    {
      string line = String.Format(CultureInfo.InvariantCulture, "{0}  {1}  {2}  {3}",
        Emodul, Poissonratio, Lambda, Alpha);
      return line;
    }
  }
}
