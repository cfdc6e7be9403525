/*
 * Turns a serialized project description into the inputs of a finite element model. Import reads
 * z88.xml from the project path and sorts its materials, outlines, supports, loads, temperature
 * loads and load combinations into the lists held here. Along the way it gathers the geometric
 * points it meets into one node set, which is cleared of repeated points at the end. A constructor
 * must run first so the lists exist, and Projectpath should be set before Import; callers then
 * read the results through the properties.
 */
using GeoLib;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Windows;
using System.IO;

namespace SellaVia.Z88
{
  public class Z88ImportDaten
  {
    C2DPointSet nodeSet; //list of nodes
    C2DHoledPolygon panelPolygon = null; //geometry pattern
    List<C2DPolygon> strentheningPolygonList; //strengthening polygons
    List<double> strentheningThickList; //strengthening thick
    List<string> strentheningMatList; //strengthening materials
    List<Z88Material> matList; //materials
    List<Z88BoundaryConditon> bcList; // fixed nodes 
    List<Z88DistributedLoad> disttributedLoadList; //distributed loads
    List<List<int>> loadCombinationList; //Loadcases
    List<Z88BoundaryConditon> tempbcList; //temperature fixed nodes, which need temperature values 
    List<Z88DistributedLoad> partdisLoadList; //part distributed loads
    List<C2DPolygon> partdisloadPolygonList; //part distributed loads polygons
    List<C2DPolygon> edgeloadPolygonList; //edge distributed loads polygons
    List<Z88DistributedLoad> edgeLoadList; // edge distributed loads
    Z88DeadWeightLoad deadweight = null; //dead weight load
    int elementType;
    double panelthick;
    string projectpath;
    string panelmat;

    /// <summary>
    /// Element type 20 is the default; Import copies it into every distributed load it creates. All
    /// lists start empty because Import only appends to them.
    /// </summary>
    public Z88ImportDaten()
    {
      nodeSet = new C2DPointSet();
      panelPolygon = new C2DHoledPolygon();
      elementType = 20;

      matList = new List<Z88Material>();
      bcList = new List<Z88BoundaryConditon>();
      tempbcList = new List<Z88BoundaryConditon>();
      disttributedLoadList = new List<Z88DistributedLoad>();
      loadCombinationList = new List<List<int>>();
      strentheningPolygonList = new List<C2DPolygon>();
      strentheningThickList = new List<double>();
      strentheningMatList = new List<string>();
      partdisLoadList = new List<Z88DistributedLoad>();
      partdisloadPolygonList = new List<C2DPolygon>();
      edgeLoadList = new List<Z88DistributedLoad>();
      edgeloadPolygonList = new List<C2DPolygon>();
    }

    /// <summary>
    /// Same as the default constructor, but with a caller-chosen element type.
    /// </summary>
    public Z88ImportDaten(int eletype)
    {
      nodeSet = new C2DPointSet();
      panelPolygon = new C2DHoledPolygon();
      partdisloadPolygonList = new List<C2DPolygon>();
      matList = new List<Z88Material>();
      bcList = new List<Z88BoundaryConditon>();
      tempbcList = new List<Z88BoundaryConditon>();
      disttributedLoadList = new List<Z88DistributedLoad>();
      loadCombinationList = new List<List<int>>();
      elementType = eletype;
      strentheningPolygonList = new List<C2DPolygon>();
      strentheningThickList = new List<double>();
      strentheningMatList = new List<string>();
      partdisLoadList = new List<Z88DistributedLoad>();
      partdisloadPolygonList = new List<C2DPolygon>();
      edgeLoadList = new List<Z88DistributedLoad>();
      edgeloadPolygonList = new List<C2DPolygon>();
    }

    public List<Z88Material> MatList
    {
      get { return matList; }
      set { matList = value; }
    }
    public string Panelmat
    {
      get { return panelmat; }
      set { panelmat = value; }
    }
    public string Projectpath
    {
      get { return projectpath; }
      set { projectpath = value; }
    }
    public List<Z88BoundaryConditon> TempbcList
    {
      get { return tempbcList; }
      set { tempbcList = value; }
    }
    public double Panelthick
    {
      get { return panelthick; }
      set { panelthick = value; }
    }
    public List<List<int>> LoadCombinationList
    {
      get { return loadCombinationList; }
      set { loadCombinationList = value; }
    }
    public List<Z88DistributedLoad> DisttributedLoadList
    {
      get { return disttributedLoadList; }
      set { disttributedLoadList = value; }
    }
    public Z88DeadWeightLoad DeadWeightLoad
    {
      get { return deadweight; }
      set { deadweight = value; }
    }
    public List<Z88BoundaryConditon> BcList
    {
      get { return bcList; }
      set { bcList = value; }
    }
    public C2DPointSet NodeSet
    {
      get { return nodeSet; }
      set { nodeSet = value; }
    }
    public C2DHoledPolygon PanelPolygon
    {
      get { return panelPolygon; }
      set { panelPolygon = value; }
    }
    /// <summary>
    /// The strengthening polygon, thickness and material lists are filled together, so entries at
    /// the same index belong to one strengthening. They have no setter, so callers can change their
    /// contents but not replace them.
    /// </summary>
    public List<C2DPolygon> StrentheningPolygonList
    {
      get { return strentheningPolygonList; }
    }
    public List<double> StrentheningThickList
    {
      get { return strentheningThickList; }
    }
    public List<string> StrentheningMatList
    {
      get { return strentheningMatList; }
    }
    public int ElementType
    {
      get { return elementType; }
      set { elementType = value; }
    }
    /// <summary>
    /// Edge loads and their polygons line up by index in the same way, as do the part loads and
    /// their polygons below.
    /// </summary>
    public List<Z88DistributedLoad> EdgeLoadList
    {
      get { return edgeLoadList; }
    }
    public List<C2DPolygon> EdgeloadPolygonList
    {
      get { return edgeloadPolygonList; }
    }
    public List<C2DPolygon> PartdisloadPolygonList
    {
      get { return partdisloadPolygonList; }
    }
    public List<Z88DistributedLoad> PartdisLoadList
    {
      get { return partdisLoadList; }
    }

    /// <summary>
    /// Reads "z88.xml" from the project path and fills the lists in the order they appear in the
    /// file. Repeated calls add to what is already held. Any exception is passed on to the caller,
    /// and a missing or malformed file leaves the lists with whatever had been read before the failure.
    /// </summary>
    public void Import()
    {
      try
      {
        XmlSerializationHelper xml = new XmlSerializationHelper();
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(XmlSerializationHelper));
        // An empty path falls back to the system temp folder. A null path passes this test, and
        // because null concatenates as an empty string, the file is then opened as a bare z88.xml
        // relative to the working directory.
        if (projectpath == "") projectpath = Path.GetTempPath();
        // This is plain concatenation, so the path must end with a separator: C:\proj\ gives
        // C:\proj\z88.xml, while C:\proj gives C:\projz88.xml.
        string filepath = projectpath + "z88.xml";
        // FileMode.Open throws when the file does not exist, before any list is touched.
        using (FileStream fs = new FileStream(filepath, FileMode.Open))
        {
          System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fs);
          xml = (XmlSerializationHelper)serializer.Deserialize(reader);
        }

        // Z88Material appends .txt to a name that does not already end with it, so a material
        // named Steel is stored as Steel.txt.
        for (int i = 0; i < xml.Materials.Count; i++)
        {
          Z88Material mat = new Z88Material(xml.Materials[i].Name);
          mat.Desc = xml.Materials[i].Description;
          mat.Emodul = xml.Materials[i].EModul;
          mat.Poissonratio = xml.Materials[i].Poisonratio;
          mat.Alpha = xml.Materials[i].AlphaT;
          mat.Lambda = xml.Materials[i].Lambda;
          mat.Density = xml.Materials[i].Density;
          matList.Add(mat);
        }

        for (int i = 0; i < xml.Graphics.Count; i++)
        {
          // Each graphics entry is read as a polyline, and its shape decides whether it becomes
          // the panel outline, a hole or a strengthening.
          FemGraphicsPolyLine polyline = xml.Graphics[i] as FemGraphicsPolyLine;
          if (polyline.Shape == ShapeCat.Body)
          {
            foreach (System.Windows.Point p in polyline.Points)
            {
              nodeSet.Add(new C2DPoint(p.X, p.Y));
            }
            // The rim is built from the whole node set as it stands, which also holds any points
            // added by earlier entries. The rim is replaced only when Create succeeds, and a later
            // Body entry overwrites the thickness and material.
            C2DPolygon rim = new C2DPolygon();
            if (rim.Create(nodeSet, false))
              panelPolygon.Rim = rim;
            panelthick = polyline.Thick;
            panelmat = polyline.Material;
          }
          else if (polyline.Shape == ShapeCat.Opening)
          {
            C2DPointSet openPointSet = new C2DPointSet();
            foreach (System.Windows.Point p in polyline.Points)
            {
              openPointSet.Add(new C2DPoint(p.X, p.Y));
            }
            // The hole's vertices are added to the node set too.
            nodeSet.AddCopy(openPointSet);
            C2DPolygon hole = new C2DPolygon(openPointSet, false);
            panelPolygon.AddHole(hole);
          }
          else if (polyline.Shape == ShapeCat.Strenthening)
          {
            // A hidden strengthening is stored with a negative thickness, so the sign carries the
            // hidden flag: a hidden thickness of 5 is stored as -5.
            double thick = polyline.IsHidden ? -polyline.Thick : polyline.Thick;
            C2DPointSet tempPointSet = new C2DPointSet();
            foreach (System.Windows.Point p in polyline.Points)
            {
              tempPointSet.Add(new C2DPoint(p.X, p.Y));
            }
            nodeSet.AddCopy(tempPointSet);
            C2DPolygon tempPolygon = new C2DPolygon(tempPointSet, false);
            strentheningPolygonList.Add(tempPolygon);
            strentheningThickList.Add(thick);
            StrentheningMatList.Add(polyline.Material);
          }
        }

        for (int i = 0; i < xml.Displacements.Count; i++)
        {
          FemDisplacement displacement = xml.Displacements[i];
          C2DPoint p = new C2DPoint(displacement.LocationX, displacement.LocationY);
          nodeSet.Add(p);
          // Prescribed displacements become boundary conditions with flag 2, and point loads below
          // use flag 1. NodeNr stays 0 and Type stays Noselect, so StringLine writes node, freedom
          // index, flag and value.
          Z88BoundaryConditon bc = new Z88BoundaryConditon();
          bc.Flag = 2;
          // The freedom index is the integer value of the direction enum.
          bc.FreedomIndex = (int)displacement.DispDir;
          bc.Val = displacement.Value;
          bc.LocationX = displacement.LocationX;
          bc.LocationY = displacement.LocationY;
          bc.LocationZ = displacement.LocationZ;
          bc.Loadcase = displacement.Loadcase;
          bcList.Add(bc);
        }

        for (int i = 0; i < xml.Loads.Count; i++)
        {
          FemLoadBase load = xml.Loads[i];

          // GetType comparisons match the exact class only, so a subclass of a handled load type
          // falls through every branch and is ignored.
          if (load.GetType() == typeof(FemPointLoad))
          {
            FemPointLoad temp = load as FemPointLoad;
            C2DPoint p = new C2DPoint(temp.LocationX, temp.LocationY);
            nodeSet.Add(p);
            Z88BoundaryConditon bc = new Z88BoundaryConditon();
            bc.Flag = 1;
            bc.FreedomIndex = (int)temp.LoadDir;
            bc.Val = temp.Value;
            bc.LocationX = temp.LocationX;
            bc.LocationY = temp.LocationY;
            bc.LocationZ = temp.LocationZ;
            bc.Loadcase = temp.Loadcase;
            bcList.Add(bc);
          }
          else if (load.GetType() == typeof(FemDistributedload))
          {
            FemDistributedload temp = load as FemDistributedload;
            // A part load carries its own outline. That outline goes into the edge list or the
            // part list depending on AsEdgeLoad, at the same index as its load, and its vertices
            // join the node set.
            if (temp.IsPartload)
            {
              C2DPointSet tempPointSet = new C2DPointSet();
              foreach (Point p in temp.Points)
              {
                tempPointSet.Add(new C2DPoint(p.X, p.Y));
              }
              Z88DistributedLoad dis = new Z88DistributedLoad();
              dis.ElementTyp = elementType;
              dis.Loadcase = temp.Loadcase;
              // Direction picks the component: Ux sets ValS, Uy sets ValR and Uz sets ValP. Any
              // other direction leaves all three at their defaults.
              if (temp.LoadDir == EDegreeOfFreedom.Ux) dis.ValS = temp.Value;
              else if (temp.LoadDir == EDegreeOfFreedom.Uy) dis.ValR = temp.Value;
              else if (temp.LoadDir == EDegreeOfFreedom.Uz) dis.ValP = temp.Value;
              if (temp.AsEdgeLoad)
              {
                edgeLoadList.Add(dis);
                edgeloadPolygonList.Add(new C2DPolygon(tempPointSet, false));
              }
              else
              {
                partdisLoadList.Add(dis);
                partdisloadPolygonList.Add(new C2DPolygon(tempPointSet, false));
              }
              nodeSet.AddCopy(tempPointSet);
            }
            else
            {
              // A distributed load without an outline is stored without a polygon.
              Z88DistributedLoad temp2 = new Z88DistributedLoad();
              temp2.ElementTyp = elementType;
              temp2.Loadcase = temp.Loadcase;
              if (temp.LoadDir == EDegreeOfFreedom.Ux) temp2.ValS = temp.Value;
              else if (temp.LoadDir == EDegreeOfFreedom.Uy) temp2.ValR = temp.Value;
              else if (temp.LoadDir == EDegreeOfFreedom.Uz) temp2.ValP = temp.Value;
              disttributedLoadList.Add(temp2);
            }
          }
          else if (load.GetType() == typeof(FemDeadWeightLoad))
          {
            FemDeadWeightLoad volumeLoad = load as FemDeadWeightLoad;
            // Only one dead weight is kept, so a later entry replaces an earlier one. Only its
            // load case and direction are carried over.
            deadweight = new Z88DeadWeightLoad();
            deadweight.Loadcase = volumeLoad.Loadcase;
            deadweight.LoadDir = (int)volumeLoad.LoadDir;
          }
        }

        for (int i = 0; i < xml.Temploads.Count; i++)
        {
          FemPanelTemperaturLoad pantemp = xml.Temploads[i];
          // A temperature load with value 0 is skipped. Otherwise it yields two thermal
          // conditions, TempO then TempU, each with flag 2 and freedom index -1. The Thermal type
          // makes StringLine leave the freedom index out, so node 0, flag 2 and value 20 give "
          // 0  2  20".
          if (pantemp.Value != 0)
          {
            Z88BoundaryConditon boundary1 = new Z88BoundaryConditon();
            boundary1.Loadcase = pantemp.Loadcase;
            boundary1.Flag = 2;
            boundary1.FreedomIndex = -1;
            boundary1.Val = pantemp.TempO;
            boundary1.Type = EAnalysisType.Thermal;
            tempbcList.Add(boundary1);
            Z88BoundaryConditon boundary2 = new Z88BoundaryConditon();
            boundary2.Loadcase = pantemp.Loadcase;
            boundary2.Flag = 2;
            boundary2.FreedomIndex = -1;
            boundary2.Val = pantemp.TempU;
            boundary2.Type = EAnalysisType.Thermal;
            tempbcList.Add(boundary2);
          }
        }

        for (int i = 0; i < xml.LoadCombinations.Count; i++)
        {
          FemLoadCombination temp = xml.LoadCombinations[i];
          // Only the load case lists are kept, each added as the same list object the deserializer
          // produced; names, ids and rules are dropped.
          loadCombinationList.Add(temp.Loadcases);
        }

        // Called once, after every source has added its points.
        nodeSet.RemoveRepeatedPoints();
      }
      catch (Exception ex)
      {
        string errmsg = ex.Message; 
        // A bare throw passes the original exception on with its stack trace intact.
        throw;
      }
    }
  }
}
