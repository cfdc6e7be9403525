namespace SellaVia.Z88
{
	/// <summary>
	/// Material as read from the XML file. Import copies it field by field into a Z88Material, with
	/// Poisonratio going to Poissonratio and AlphaT to Alpha.
	/// </summary>
	public class FemMaterial 
	{
		string name, description;
		protected double eModul, poisonratio, alphaT, lambda, density;

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to read the file.
		/// </summary>
		public FemMaterial(){}

    ///<summary>
    ///Material Name
    ///</summary>
    public string Name
    {
      get { return name;}
      set { name = value;}
    }

    ///<summary>
    ///Material Description
    ///</summary>
    public string Description
    {
      get { return description;}
      set { description = value;}
    }

    ///<summary>
    ///EModul
    ///</summary>
    public double EModul
    {
      get { return eModul;}
      set { eModul = value;}
    }

    ///<summary>
    ///Poisonratio
    ///</summary>
    public double Poisonratio
    {
      get { return poisonratio;}
      set { poisonratio = value;}
    }

    ///<summary>
    ///AlphaT
    ///</summary>
    public double AlphaT
    {
      get { return alphaT;}
      set { alphaT = value;}
    }

    ///<summary>
    ///Lambda
    ///</summary>
    public double Lambda
    {
      get { return lambda;}
      set { lambda = value;}
    }

    ///<summary>
    ///Density
    ///</summary>
    public double Density
    {
      get { return density;}
      set { density = value;}
    }
  }
}
