/*
 * Builds the text records of a Z88 model: boundary conditions, nodes and elements each format
 * themselves as space-separated lines, and elements can also be parsed back from a pair of lines.
 * Z88Element ties an element type code from 1 to 24 to a fixed node count, which the constructor
 * uses as list capacity and readFromLine enforces when parsing. Parsing resets the element first
 * and fills it field by field, so a call that returns false can leave part of the new values
 * behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using GeoLib;

namespace OBDETIA.Calculation
{
    /// <summary>
    /// One prescribed degree of freedom at a node; every field starts at zero and is filled through
    /// the properties before StringLine is called.
    /// </summary>
    public class Z88BoundaryConditon
    {
        private int nodeNr;	// node nr.
        private int freedomIndex;	// freedom index (i.e. degree of freedom index)
        private int flag;	        // 1 -- the freedom is specified
        private double val;	        // value of the freedom

        public Z88BoundaryConditon()
        {
            nodeNr = 0;
            freedomIndex = 0;
            flag = 0;
            val = 0;
        }

        public double Val
        {
            get { return val; }
            set { val = value; }
        }

        public int NodeNr
        {
            get { return nodeNr; }
            set { nodeNr = value; }
        }

        public int Flag
        {
            get { return flag; }
            set { flag = value; }
        }

        public int FreedomIndex
        {
            get { return freedomIndex; }
            set { freedomIndex = value; }
        }

        /// <summary>
        /// The node number is right-aligned in five characters and the invariant culture keeps a
        /// dot as decimal separator, so node 12, freedom 2, flag 1 and value 0.5 give "   12  2  1
        /// 0.5".
        /// </summary>
        public string StringLine()
        {
            string sLine = String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0,5}  {1}  {2}  {3}", nodeNr, freedomIndex, flag, val);
            return sLine;
        }
    }

    /// <summary>
    /// One node record; a new node has freedom 3 and all coordinates at 0.
    /// </summary>
    public class Z88Node
    {
        private int nr;             // Nr. der Knoten
        private int freedom;        // 3 -- 2D elastische; 4 -- 2D elastische
                                    // 4 -- 2D temperatur; 5 -- 3D elastische
                                    // 6 -- 2D elasto-plastische; 7 -- 3D elasto-plastische(not recommended)
        private double xCoord;      // x-Koodinaten
        private double yCoord;      // y-Koodinaten
        private double zCoord;      // z-Koodinaten

        public Z88Node()
        {
            xCoord = 0;
            yCoord = 0;
            zCoord = 0;
            nr = 0;
            freedom = 3;
        }

        public double X
        {
            get { return xCoord; }
            set { xCoord = value; }
        }

        public double Y
        {
            get { return yCoord; }
            set { yCoord = value; }
        }

        public int Nr
        {
            get { return nr; }
            set { nr = value; }
        }

        public int Freedom
        {
            get { return freedom; }
            set { freedom = value; }
        }

        public string Comm
        {
            get { return String.Format("Node Nr.{0}", nr); }
        }

        /// <summary>
        /// Formats with the invariant culture, like the boundary condition line, so decimals
        /// always use a dot.
        /// </summary>
        public string StringLine()
        {
            string sLine;
            // Freedom above 2 adds zCoord as a fifth field; only the constructor sets zCoord, so
            // it prints 0, and node 4 with freedom 3 at (1.5, 2) gives "4  3  1.5  2  0".
            if(freedom>2)
                sLine = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}  {1}  {2}  {3}  {4}", nr, freedom, xCoord, yCoord, zCoord);
            else 
                sLine = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}  {1}  {2}  {3}", nr, freedom, xCoord, yCoord);
            return sLine;
        }

        /// <summary>
        /// Same fields as StringLine with "Node Nr.n" appended as the last field, formatted without
        /// an explicit culture.
        /// </summary>
        public string StringLineComm()
        {
            string sLine;
            if (freedom > 2)
                sLine = String.Format("{0}  {1}  {2}  {3}  {4}  {5}", nr, freedom, xCoord, yCoord, zCoord,Comm);
            else
                sLine = String.Format("{0}  {1}  {2}  {3}  {4}", nr, freedom, xCoord, yCoord, Comm);
            return sLine;
        }
    }

    /// <summary>
    /// One element record: its number, its type code, the node numbers it connects and a list of
    /// points that parsing does not fill.
    /// </summary>
    class Z88Element
    {
        private int nr;			        // Element Nr.
        private int type;			    // Element types
        private List<int> nodeNrs;		// List of nodes
        private List<C2DPoint> points;

        private Z88Element()
        {
            type = 0;
            nr = 0;
            nodeNrs = new List<int>();
            points = new List<C2DPoint>();
        }


        /// <summary>
        /// The capacities only size the list, which still starts empty, so NodeNum stays 0 until
        /// node numbers are added; for example type 6 reserves 3 slots, and unknown types get the
        /// default capacity.
        /// </summary>
        public Z88Element(int typ)
        {
            nr = 0;
            type = typ;
            nodeNrs = null;
            switch (type)
            {
                case 1:
                    nodeNrs = new List<int>(8);
                    break;
                case 2:
                case 4:
                case 5:
                case 9:
                case 13:
                    nodeNrs = new List<int>(2);
                    break;
                case 3:
                case 14:
                case 15:
                case 18:
                case 24:
                    nodeNrs = new List<int>(6);
                    break;
                case 6:
                    nodeNrs = new List<int>(3);
                    break;
                case 7:
                case 8:
                    nodeNrs = new List<int>(8);
                    break;
                case 10:
                    nodeNrs = new List<int>(20);
                    break;
                case 11:
                case 12:
                case 22:
                    nodeNrs = new List<int>(12);
                    break;
                case 16:
                    nodeNrs = new List<int>(10);
                    break;
                case 17:
                    nodeNrs = new List<int>(4);
                    break;
                case 19:
                case 21:
                    nodeNrs = new List<int>(16);
                    break;
                case 20:
                case 23:
                    nodeNrs = new List<int>(8);
                    break;
                default:
                    nodeNrs = new List<int>();
                    break;
            }
            // nodeNrs is still empty here, so Count is 0 and the points list gets zero initial
            // capacity, not the node count.
            points = new List<C2DPoint>(nodeNrs.Count);
        }


        public int Nr
        {
            get { return nr;}
            set { nr = value;}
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

        public List<C2DPoint> NodePoints
        {
            get { return points; }
            set { points = value; }
        }

        /// <summary>
        /// Counts node numbers actually added, not the capacity chosen in the constructor.
        /// </summary>
        public int NodeNum
        {
            get { return nodeNrs.Count; }
        }

        public string Comm
        {
            get {  return String.Format("Element Nr.{0}", nr); }
        }
        
        /// <summary>
        /// First record line; with addComm set, element 5 of type 3 gives "5  3  Element Nr.5".
        /// </summary>
        public string StringLine1(bool addComm=false)
        {
            string sLine1;
            if (addComm)
                sLine1 = String.Format("{0}  {1}  {2}", nr, type, Comm);
            else
                sLine1 = String.Format("{0}  {1}", nr, type);

            return sLine1;

        }
        public string StringLine2()
        {
            string sLine2 = "";

            // Each number gets a trailing space, so nodes 3 and 17 give "3 17 "; the "#####"
            // format prints no digits for 0, leaving only the space.
            for (int iN = 0; iN < NodeNrs.Count; iN++)
            {
                sLine2 += NodeNrs[iN].ToString("#####");
                sLine2 += " ";
            }
            return sLine2;
        }

        /// <summary>
        /// Keeps the same list instance and leaves the points list unchanged.
        /// </summary>
        public void clear()
        {
            type = 0;
            nr = 0;
            nodeNrs.Clear();
        }

        /// <summary>
        /// Consumes exactly two lines from the reader; at end of stream ReadLine yields null and
        /// the string overload then throws on Split.
        /// </summary>
        public bool readFromLine(StreamReader sr)
        {
            var sLine1 = sr.ReadLine();
            var sLine2 = sr.ReadLine();
            return readFromLine(sLine1, sLine2);
        }


        public bool readFromLine(string sLine1, string sLine2)
        {
            int num;
            char[] delimiterChars = { ' ' };
            string[] words;

            words = sLine1.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
            // Reset happens only after the first line is split, so any later early return leaves
            // the element partly filled, for example with Nr set but Type not yet set.
            clear();

            // The first line must hold exactly two integers, number then type; "5  3" sets Nr 5
            // and Type 3, while a third token or a type outside 1 to 24 is rejected.
            if (words.GetLength(0) == 2)    // nr and type
            {
                if (int.TryParse(words[0], out num)) Nr = num; else return false;
                if (int.TryParse(words[1], out num)) Type = num; else return false;
                if ((type < 1) || (type > 24)) return false;
            }
            else
                return false;

            // Every token must parse as an integer; a bad token returns false with the numbers
            // before it still in NodeNrs.
            words = sLine2.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
            // add nodes
            for (int iN = 0; iN < words.GetLength(0); iN++)
            {
                if (int.TryParse(words[iN], out num)) NodeNrs.Add(num); else return false;
            }

            // The node count must match the type, using the same counts as the constructor; type 6
            // with "1 2 3" passes, while type 6 with four numbers returns false.
            switch (type)
            {
                case 1:
                case 7:
                case 8:
                case 20:
                case 23:
                    if (nodeNrs.Count != 8) return false;
                    break;
                case 2:
                case 4:
                case 5:
                case 9:
                case 13:
                    if (nodeNrs.Count != 2) return false;
                    break;
                case 3:
                case 14:
                case 15:
                case 18:
                case 24:
                    if (nodeNrs.Count != 6) return false;
                    break;
                case 6:
                    if (nodeNrs.Count != 3) return false;
                    break;
                case 10:
                    if (nodeNrs.Count != 20) return false;
                    break;
                case 11:
                case 12:
                case 22:
                    if (nodeNrs.Count != 12) return false;
                    break;
                case 16:
                    if (nodeNrs.Count != 10) return false;
                    break;
                case 17:
                    if (nodeNrs.Count != 4) return false;
                    break;
                case 19:
                case 21:
                    if (nodeNrs.Count != 16) return false;
                    break;
                default:
                    return false;
            }
            return true;
        }
    }
}
