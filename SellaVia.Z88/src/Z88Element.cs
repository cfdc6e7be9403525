using System;
using System.Collections.Generic;
using System.IO;
using GeoLib;

namespace SellaVia.Z88
{
	#region Element (Calculation) Code
	/// <summary>
	/// Code for all Element-Types, identical to z88
	/// </summary>
	enum EZ88_ElementCode
	{
		/// <summary>
		/// These numbers are the element codes written by StringLine1 and read by ReadFromLine1,
		/// which accepts only 1 to 24.
		/// </summary>
		Hexahedron8 = 1,
		Beam3D = 2,
		PlaneTriangle6 = 3,
		SpaceTruss = 4,
		Shaft = 5,
		TorusTriangle3 = 6,
		PlaneQuad8 = 7,
		TorusQuad8 = 8,
		PlaneTruss = 9,
		Hexahedron20 = 10,
		PlaneQuad12 = 11,
		TorusQuad12 = 12,
		PlaneBeam = 13,
		PlaneTriangle6Curved = 14,
		TorusTriangle6 = 15,
		Tetrahedron10 = 16,
		Tetrahedron4 = 17,
		Plate6 = 18,
		Plate16 = 19,
		Plate8 = 20,
		Shell16 = 21,
		Shell12 = 22,
		Shell8 = 23,
		Shell6 = 24
	}

	#endregion

	/// <summary>
	/// Represents an element in a z88 model
	/// </summary>
	internal class Z88Element
	{
		#region Protected Data
		// Internal data for string output to file
		private int nr;
		/// <summary>
		/// The raw element code as int; 0 means no valid type, since codes start at 1.
		/// </summary>
		private int type;
		/// <summary>
		/// nodeNrs holds the numbers as read. This class never fills nodes; GetXYCenter and
		/// CalculateNodalLoads need the caller to fill it in the same order as nodeNrs.
		/// </summary>
		private  List<int> nodeNrs;
		private List<Z88Node> nodes;
		/// <summary>
		/// Receives the dead-weight nodal loads appended by CalculateNodalLoads.
		/// </summary>
		private List<Z88BoundaryConditon> nodeloadg;
				
		// Assigned Material
		private Z88Material mat;
		#endregion

		#region Constructors

		public Z88Element()
		{
			Type = 0;
			nr = 0;
			nodeNrs = new List<int>();
			nodes = new List<Z88Node>();
			nodeloadg = new List<Z88BoundaryConditon>();
			mat = new Z88Material("");
		}

		/// <summary>
		/// Create an element based on Calculation Code, distinguishion is made between element types
		/// in subclasses
		/// </summary>
		/// <param name="typ"></param>
		public Z88Element(int typ)
		{
			nr = 0;
			type = typ;
			nodeNrs = null;
			// Capacities only pre-size the list for the node count of each code; Count stays 0
			// until ReadFromLine1 adds numbers.
			switch (type)
			{
				case (int)EZ88_ElementCode.Hexahedron8:
					nodeNrs = new List<int>(8);
					break;
				case (int)EZ88_ElementCode.Beam3D:
				case (int)EZ88_ElementCode.SpaceTruss:
				case (int)EZ88_ElementCode.Shaft:
				case (int)EZ88_ElementCode.PlaneTruss:
				case (int)EZ88_ElementCode.PlaneBeam:
					nodeNrs = new List<int>(2);
					break;
				case (int)EZ88_ElementCode.PlaneTriangle6:
				case (int)EZ88_ElementCode.PlaneTriangle6Curved:
				case (int)EZ88_ElementCode.TorusTriangle6:
				case (int)EZ88_ElementCode.Plate6:
				case (int)EZ88_ElementCode.Shell6:
					nodeNrs = new List<int>(6);
					break;
				case (int)EZ88_ElementCode.TorusTriangle3:
					nodeNrs = new List<int>(3);
					break;
				case (int)EZ88_ElementCode.PlaneQuad8:
				case (int)EZ88_ElementCode.TorusQuad8:
					nodeNrs = new List<int>(8);
					break;
				case (int)EZ88_ElementCode.Hexahedron20:
					nodeNrs = new List<int>(20);
					break;
				case (int)EZ88_ElementCode.PlaneQuad12:
				case (int)EZ88_ElementCode.TorusQuad12:
				case (int)EZ88_ElementCode.Shell12:
					nodeNrs = new List<int>(12);
					break;
				case (int)EZ88_ElementCode.Tetrahedron10:
					nodeNrs = new List<int>(10);
					break;
				case (int)EZ88_ElementCode.Tetrahedron4:
					nodeNrs = new List<int>(4);
					break;
				case (int)EZ88_ElementCode.Plate16:
				case (int)EZ88_ElementCode.Shell16:
					nodeNrs = new List<int>(16);
					break;
				case (int)EZ88_ElementCode.Plate8:
				case (int)EZ88_ElementCode.Shell8:
					nodeNrs = new List<int>(8);
					break;
				// Unknown codes get an unsized list; ReadFromLine1 rejects such codes anyway.
				default:
					nodeNrs = new List<int>();
					break;

			}
			nodeloadg = new List<Z88BoundaryConditon>();
			mat = new Z88Material("");
			nodes = new List<Z88Node>(nodeNrs.Count);
		}
		#endregion
		#region Properties
		public List<Z88BoundaryConditon> NodeLoadG
		{
			get { return nodeloadg; }
			set { nodeloadg = value; }
		}

		public List<Z88Node> Nodes
		{
			get { return nodes; }
			set { nodes = value; }
		}

		public Z88Material Mat
		{
			get { return mat; }
			set { mat = value; }
		}
		
		public int Nr
		{
			get { return nr; }
			set { nr = value; }
		}

		public int Type
		{
			get { return type; }
			set { type = value; }
		}

		public List<int> NodeNrs
		{
			get { return nodeNrs; }
			set { nodeNrs = value; }
		}

		public int NodeNum
		{
			get { return nodeNrs.Count; }
		}
		#endregion

		public string Comm
		{
			get { return String.Format("Element Nr.{0}", nr); }
		}

		/// <summary>
		/// Writes "nr  type", e.g. nr 5 and type 1 give "5  1". With addComm the result is "5  1
		/// Element Nr.5", which ReadFromLine1 rejects because it needs exactly two tokens.
		/// </summary>
		public string StringLine1(bool addComm = false)
		{
			string retVal;
			if (addComm)
				retVal = String.Format("{0}  {1}  {2}", nr, type, this.Comm);
			else
				retVal = String.Format("{0}  {1}", nr, type);
			return retVal;
		}

		public string StringLine2()
		{
			string retVal = "";
			for (int i = 0; i < NodeNrs.Count; i++)
			{
				// The "#####" pattern writes 0 as an empty string and does not cut numbers longer
				// than five digits; every number, the last included, is followed by one space.
				retVal += NodeNrs[i].ToString("#####");
				retVal += " ";
			}
			return retVal;
		}

		/// <summary>
		/// clears internal data
		/// </summary>
		public void Clear()
		{
			// Only nodeNrs is cleared; nodes, nodeloadg and mat keep their contents.
			type = 0;
			nr = 0;
			nodeNrs.Clear();
		}

		/// <summary>
		/// Read the element values from the next two lines of >sr<
		/// </summary>
		/// <param name="sr"></param>
		/// <returns>true if values could be read successfully</returns>
		public bool ReadFromLine(System.IO.StreamReader sr)
		{
			// Always consumes two lines, even when the first one fails to parse.
			string s1 = sr.ReadLine();
			string s2 = sr.ReadLine();
			return ReadFromLine1(s1, s2);
		}

		/// <summary>
		/// Read the element values from the next two lines of >sr<
		/// and determine the consistency between element-type and 
		/// given node numbers
		/// </summary>
		/// <param name="sLine1">first line</param>
		/// <param name="sLine2">second line</param>
		/// <returns>true if values could be read successfully</returns>
		public bool ReadFromLine1(string sLine1, string sLine2)
		{
			int dummy;
			// Only spaces split tokens, so "1\t2" stays one token and fails to parse.
			char[] delimChars = { ' ' };
			// die erste Zeile mit Nummer des Elementes und seinem Typ ansehen
			string[] sa = sLine1.Split(delimChars, StringSplitOptions.RemoveEmptyEntries);

			// Cleared first so numbers from an earlier read never mix in; on failure, Nr or Type
			// may already hold the new values.
			this.Clear();
			if (sa.GetLength(0) == 2)
			{
				if (Int32.TryParse(sa[0], out dummy))
					Nr = dummy;
				else return false;
				if (Int32.TryParse(sa[1], out dummy))
					Type = dummy;
				else return false;
				// Same range as EZ88_ElementCode, so the switch below never reaches its default.
				if (Type < 1 || Type > 24)
					return false;
			}
			else
				// Fehler wenn es nicht genau 2 Zahlen sind
				return false;


			// jetzt die 2. Zeile mit den Knotennummern ansehen
			string[] sn = sLine2.Split(delimChars, StringSplitOptions.RemoveEmptyEntries);
			// Any token that is not an int rejects the line; an empty line gives no numbers and
			// fails the count check below.
			for (int i = 0; i < sn.GetLength(0); i++)
			{
				if (Int32.TryParse(sn[i], out dummy))
					NodeNrs.Add(dummy);
				else return false;
			}

			// den jeweiligen Element Typ mit der Anzahl
			//   der zugehörigen Knoten vergleichen
			switch (type)
			{
				// 8-Knoten Elemente
				case (int)EZ88_ElementCode.Hexahedron8:
				case (int)EZ88_ElementCode.PlaneQuad8:
				case (int)EZ88_ElementCode.TorusQuad8:
				case (int)EZ88_ElementCode.Plate8:
				case (int)EZ88_ElementCode.Shell8:
					// The count must match exactly; extra node numbers are as much an error as
					// missing ones.
					if (nodeNrs.Count != 8) return false;
					break;

				// 2-Knoten Elemente
				case (int)EZ88_ElementCode.Beam3D:
				case (int)EZ88_ElementCode.SpaceTruss:
				case (int)EZ88_ElementCode.Shaft:
				case (int)EZ88_ElementCode.PlaneTruss:
				case (int)EZ88_ElementCode.PlaneBeam:
					if (nodeNrs.Count != 2) return false;
					break;

				// 6-Knoten Elemente
				case (int)EZ88_ElementCode.PlaneTriangle6:
				case (int)EZ88_ElementCode.PlaneTriangle6Curved:
				case (int)EZ88_ElementCode.TorusTriangle6:
				case (int)EZ88_ElementCode.Plate6:
				case (int)EZ88_ElementCode.Shell6:
					if (nodeNrs.Count != 6) return false;
					break;

				// 3-Knoten Elemente
				case (int)EZ88_ElementCode.TorusTriangle3:
					if (nodeNrs.Count != 3) return false;
					break;

				// 20-Knoten Elemente
				case (int)EZ88_ElementCode.Hexahedron20:
					if (nodeNrs.Count != 20) return false;
					break;

				// 12-Knoten Elemente
				case (int)EZ88_ElementCode.PlaneQuad12:
				case (int)EZ88_ElementCode.TorusQuad12:
				case (int)EZ88_ElementCode.Shell12:
					if (nodeNrs.Count != 12) return false;
					break;

				// 10-Knoten Elemente
				case (int)EZ88_ElementCode.Tetrahedron10:
					if (nodeNrs.Count != 10) return false;
					break;

				// 4-Knoten Elemente
				case (int)EZ88_ElementCode.Tetrahedron4:
					if (nodeNrs.Count != 4) return false;
					break;

				// 16-Knoten Elemente
				case (int)EZ88_ElementCode.Plate16:
				case (int)EZ88_ElementCode.Shell16:
					if (nodeNrs.Count != 16) return false;
					break;

				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// calculate the center point of the element
		/// for clipping calculations as crossing diagonals
		/// for bricks etc.
		/// </summary>
		public bool GetXYCenter(out C2DPoint midPt)
		{
			// Only X and Y are used, so the center is the projection on the XY plane.
			midPt = new C2DPoint();
			C2DPoint TL, TR, BL, BR, mLeft, mRight, mTop, mBottom;
			C2DLine lDiag1, lDiag2;
			List<C2DPoint> crossingPoints;

			switch (type)
			{
				// 8-Knoten Elemente
				case (int)EZ88_ElementCode.Hexahedron8:
				case (int)EZ88_ElementCode.PlaneQuad8:
				case (int)EZ88_ElementCode.TorusQuad8:
				case (int)EZ88_ElementCode.Plate8:
				case (int)EZ88_ElementCode.Shell8:
					// Checks nodes, not nodeNrs; only the first four nodes are used, taken as
					// corners in order around the face.
					if (nodes.Count != 8) return false;
					// Corner Points
					TL = new C2DPoint(Nodes[0].X, Nodes[0].Y);
					TR = new C2DPoint(Nodes[1].X, Nodes[1].Y);
					BR = new C2DPoint(Nodes[2].X, Nodes[2].Y);
					BL = new C2DPoint(Nodes[3].X, Nodes[3].Y);
					// Middle points of sides
					mLeft = new C2DPoint((TL.x + BL.x) / 2.0, (TL.y + BL.y) / 2.0);
					mTop = new C2DPoint((TL.x + TR.x) / 2.0, (TL.y + TR.y) / 2.0);
					mRight = new C2DPoint((TR.x + BR.x) / 2.0, (TR.y + BR.y) / 2.0);
					mBottom = new C2DPoint((BR.x + BL.x) / 2.0, (BR.y + BL.y) / 2.0);
					// Lines
					lDiag1 = new C2DLine(mTop, mBottom);
					lDiag2 = new C2DLine(mRight, mLeft);
					// intersection-point of the lines between opposite side middles is the center
					crossingPoints = new List<C2DPoint>();
					// The lines between opposite side midpoints cross at the mean of the four
					// corners, e.g. corners (0,0),(2,0),(2,2),(0,2) give (1,1).
					if (lDiag1.Crosses(lDiag2, crossingPoints))
						midPt = crossingPoints[0];
					break;

				// 2-Knoten Elemente
				case (int)EZ88_ElementCode.PlaneTruss:
				case (int)EZ88_ElementCode.PlaneBeam:
					if (nodes.Count != 2) return false;
					TL = new C2DPoint(Nodes[0].X, Nodes[0].Y);
					BR = new C2DPoint(Nodes[1].X, Nodes[1].Y);
					// Midpoint of the two end nodes, e.g. (0,0) and (4,2) give (2,1).
					midPt = new C2DPoint((TL.x + BR.x) / 2.0, (TL.y + BR.y) / 2.0);
					break;

				// 6-Knoten Elemente
				case (int)EZ88_ElementCode.PlaneTriangle6:
				case (int)EZ88_ElementCode.PlaneTriangle6Curved:
				case (int)EZ88_ElementCode.TorusTriangle6:
				case (int)EZ88_ElementCode.Plate6:
				case (int)EZ88_ElementCode.Shell6:
					// Only the first three nodes are corners; the mid-side nodes are not used.
					if (nodes.Count != 6) return false;
					// Corner Points
					TL = new C2DPoint(Nodes[0].X, Nodes[0].Y);
					TR = new C2DPoint(Nodes[1].X, Nodes[1].Y);
					BL = new C2DPoint(Nodes[2].X, Nodes[2].Y);
					// Middle points of sides
					mRight = new C2DPoint((TR.x + BL.x) / 2.0, (TR.y + BL.y) / 2.0);
					mLeft = new C2DPoint((BL.x + TL.x) / 2.0, (BL.y + TL.y) / 2.0);
					// Lines from corners to the opposite side middles
					lDiag1 = new C2DLine(TL, mRight);
					lDiag2 = new C2DLine(TR, mLeft);
					// intersection-point of the medians is the center
					crossingPoints = new List<C2DPoint>();
					// The medians meet at the centroid, e.g. corners (0,0),(3,0),(0,3) give (1,1).
					if (lDiag1.Crosses(lDiag2, crossingPoints))
						midPt = crossingPoints[0];
					break;

				// 3-Knoten Elemente
				case (int)EZ88_ElementCode.TorusTriangle3:
					if (nodes.Count != 3) return false;
					// Corner Points
					TL = new C2DPoint(Nodes[0].X, Nodes[0].Y);
					TR = new C2DPoint(Nodes[1].X, Nodes[1].Y);
					BL = new C2DPoint(Nodes[2].X, Nodes[2].Y);
					// Middle points of sides
					mRight = new C2DPoint((TR.x + BL.x) / 2.0, (TR.y + BL.y) / 2.0);
					mLeft = new C2DPoint((BL.x + TL.x) / 2.0, (BL.y + TL.y) / 2.0);
					// Lines from corners to the opposite side middles
					lDiag1 = new C2DLine(TL, mRight);
					lDiag2 = new C2DLine(TR, mLeft);
					crossingPoints = new List<C2DPoint>();
					if (lDiag1.Crosses(lDiag2, crossingPoints))
						midPt = crossingPoints[0];
					break;

				// 20-Knoten Elemente
				case (int)EZ88_ElementCode.Hexahedron20:
					if (nodes.Count != 20) return false;
					// Corner Points
					TL = new C2DPoint(Nodes[0].X, Nodes[0].Y);
					TR = new C2DPoint(Nodes[1].X, Nodes[1].Y);
					BR = new C2DPoint(Nodes[2].X, Nodes[2].Y);
					BL = new C2DPoint(Nodes[3].X, Nodes[3].Y);
					// Middle points of sides
					mTop = new C2DPoint((TL.x + TR.x) / 2.0, (TL.y + TR.y) / 2.0);
					mRight = new C2DPoint((TR.x + BR.x) / 2.0, (TR.y + BR.y) / 2.0);
					mBottom = new C2DPoint((BR.x + BL.x) / 2.0, (BR.y + BL.y) / 2.0);
					mLeft = new C2DPoint((BL.x + TL.x) / 2.0, (BL.y + TL.y) / 2.0);
					// Lines
					lDiag1 = new C2DLine(mTop, mBottom);
					lDiag2 = new C2DLine(mRight, mLeft);
					crossingPoints = new List<C2DPoint>();
					if (lDiag1.Crosses(lDiag2, crossingPoints))
						midPt = crossingPoints[0];
					break;

				// 12-Knoten Vierecke
				case (int)EZ88_ElementCode.PlaneQuad12:
				case (int)EZ88_ElementCode.TorusQuad12:
					if (nodes.Count != 12) return false;
					// Corner Points
					TL = new C2DPoint(Nodes[0].X, Nodes[0].Y);
					TR = new C2DPoint(Nodes[1].X, Nodes[1].Y);
					BR = new C2DPoint(Nodes[2].X, Nodes[2].Y);
					BL = new C2DPoint(Nodes[3].X, Nodes[3].Y);
					// Middle points of sides
					mTop = new C2DPoint((TL.x + TR.x) / 2.0, (TL.y + TR.y) / 2.0);
					mRight = new C2DPoint((TR.x + BR.x) / 2.0, (TR.y + BR.y) / 2.0);
					mBottom = new C2DPoint((BR.x + BL.x) / 2.0, (BR.y + BL.y) / 2.0);
					mLeft = new C2DPoint((BL.x + TL.x) / 2.0, (BL.y + TL.y) / 2.0);
					// Lines
					lDiag1 = new C2DLine(mTop, mBottom);
					lDiag2 = new C2DLine(mRight, mLeft);
					crossingPoints = new List<C2DPoint>();
					if (lDiag1.Crosses(lDiag2, crossingPoints))
						midPt = crossingPoints[0];
					break;

				// 12-Knoten Dreiecke
				case (int)EZ88_ElementCode.Shell12:
					// Shell12 is treated as a triangle from its first three nodes, unlike the
					// 12-node quads above.
					if (nodes.Count != 12) return false;
					// Corner Points
					TL = new C2DPoint(Nodes[0].X, Nodes[0].Y);
					TR = new C2DPoint(Nodes[1].X, Nodes[1].Y);
					BL = new C2DPoint(Nodes[2].X, Nodes[2].Y);
					// Middle points of sides
					mRight = new C2DPoint((TR.x + BL.x) / 2.0, (TR.y + BL.y) / 2.0);
					mLeft = new C2DPoint((BL.x + TL.x) / 2.0, (BL.y + TL.y) / 2.0);
					// Lines from corners to the opposite side middles
					lDiag1 = new C2DLine(TL, mRight);
					lDiag2 = new C2DLine(TR, mLeft);
					crossingPoints = new List<C2DPoint>();
					if (lDiag1.Crosses(lDiag2, crossingPoints))
						midPt = crossingPoints[0];
					break;

				// 16-Knoten Elemente
				case (int)EZ88_ElementCode.Shell16:
					if (nodes.Count != 16) return false;
					// Corner Points
					TL = new C2DPoint(Nodes[0].X, Nodes[0].Y);
					TR = new C2DPoint(Nodes[1].X, Nodes[1].Y);
					BR = new C2DPoint(Nodes[2].X, Nodes[2].Y);
					BL = new C2DPoint(Nodes[3].X, Nodes[3].Y);
					// Middle points of sides
					mTop = new C2DPoint((TL.x + TR.x) / 2.0, (TL.y + TR.y) / 2.0);
					mRight = new C2DPoint((TR.x + BR.x) / 2.0, (TR.y + BR.y) / 2.0);
					mBottom = new C2DPoint((BR.x + BL.x) / 2.0, (BR.y + BL.y) / 2.0);
					mLeft = new C2DPoint((BL.x + TL.x) / 2.0, (BL.y + TL.y) / 2.0);
					// Lines
					lDiag1 = new C2DLine(mTop, mBottom);
					lDiag2 = new C2DLine(mRight, mLeft);
					crossingPoints = new List<C2DPoint>();
					if (lDiag1.Crosses(lDiag2, crossingPoints))
						midPt = crossingPoints[0];
					break;

				// Beam3D, SpaceTruss, Shaft, both tetrahedra and Plate16 end here and get no
				// center.
				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// produce a dead weight loadcase G = spez weight
		/// for Z88 this is a nodal loadcase with Index GLoadG
		/// active element type is the 8-node hexahedron
		/// </summary>
		/// <param name="lcNr">associated loadcase number</param>
		/// <param name="fdIndex">free degree index 0..2</param>
		public void CalculateNodalLoads(int lcNr, int fdIndex)
		{
			C2DPoint TL, TR, BL, BR;
			C2DPointSet outer;
			C2DPolygon p;
			double height;
			double area;
			double loadval;

			// Only Hexahedron8 produces loads; every other type adds nothing, as does a hexahedron
			// whose nodes list does not hold exactly 8 entries.
			switch (type)
			{
				case ((int)EZ88_ElementCode.Hexahedron8):
					// Corner Points
					if (nodes.Count != 8) return;
					TL = new C2DPoint(Nodes[0].X, Nodes[0].Y);
					TR = new C2DPoint(Nodes[1].X, Nodes[1].Y);
					BR = new C2DPoint(Nodes[2].X, Nodes[2].Y);
					BL = new C2DPoint(Nodes[3].X, Nodes[3].Y);

					// create polygon and calculate the area
					outer = new C2DPointSet();
					outer.Add(TL);
					outer.Add(TR);
					outer.Add(BR);
					outer.Add(BL);
					p = new C2DPolygon(outer, false);
					// depth of element
					height = Math.Sqrt(
						Math.Pow(Nodes[0].X - Nodes[4].X, 2) +
						Math.Pow(Nodes[0].Y - Nodes[4].Y, 2) +
						Math.Pow(Nodes[0].Z - Nodes[4].Z, 2));
					// Abs keeps the area non-negative whichever way the corners wind.
					area = Math.Abs(p.GetArea());
					// The depth is the distance from node 0 to node 4. Weight = area × depth ×
					// density, e.g. a 2 × 3 face, depth 0.5 and density 25 give 75, so 9.375 per
					// node.
					loadval = area * height * mat.Density;
					// A zero or negative weight, e.g. from zero density, adds no loads.
					if (loadval > 0)
					{
						// Loads are appended, never replaced; calling again for the same load case
						// adds a second set.
						for (int i = 0; i < NodeNrs.Count; i++)
						{
							Z88BoundaryConditon zb = new Z88BoundaryConditon();
							zb.Flag = 1;
							// fdIndex 0, 1 or 2 maps to the one-based FreedomIndex 1, 2 or 3; any
							// other value leaves FreedomIndex at its default.
							if (fdIndex == 0)
								zb.FreedomIndex = 1;
							else
								if (fdIndex == 1)
									zb.FreedomIndex = 2;
								else
									if (fdIndex == 2)
										zb.FreedomIndex = 3;
							zb.Loadcase = lcNr;
							zb.Type = EAnalysisType.Linear;
							// Reads Nodes[i] while looping over NodeNrs.Count, so both lists must
							// have the same length.
							zb.NodeNr = Nodes[i].Nr;
							// each of the 8 nodes carries an eighth of the total load
							zb.Val = loadval / 8;
							NodeLoadG.Add(zb);
						}
					}
					break;
				default:
					// unhandled element
					break;
			}
		}
	}
}
