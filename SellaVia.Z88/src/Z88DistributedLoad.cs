/*
 * Holds one distributed load entry (element number, element type, node numbers, three values ValP,
 * ValR, ValS and a load case) and writes it as one space-separated text line. The element type
 * picks the starting capacity of the node list in the constructor and, in StringLine, which values
 * and whether node numbers are written. Callers set the element number, values and nodes through
 * the properties before calling StringLine.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

namespace SellaVia.Z88
{
    public class Z88DistributedLoad
    {
        private int elementTyp;  //-> welches Element für TabVertices, TabPolygons verwenden

        private int elementNr;  // der Stab, die Fläche, die den Wert bekommt

        private List<int> nodeNrs; //->(ElementTyp, ElementNr) Knotennummern 

        private double valP;   //->(Element, Schlüssel)

        private double valR;

        private double valS;

        private int loadcase;

        /// <summary>
        /// Leaves every value zero and the node list empty, so ElementTyp 0 later takes the general
        /// branch of StringLine.
        /// </summary>
        public Z88DistributedLoad()
        {
            this.elementNr = 0;
            this.elementTyp = 0;
            nodeNrs = new List<int>();
            this.valP = 0;
            this.valR = 0;
            this.valS = 0;
        }
        /// <summary>
        /// Only the element type is taken from the argument; element number, values and load case
        /// stay zero.
        /// </summary>
        public Z88DistributedLoad(int typ)
        {
            this.elementNr = 0;
            this.elementTyp = typ;
            nodeNrs = new List<int>();
            this.valP = 0;
            this.valR = 0;
            this.valS = 0;

            // Each case sets only the list capacity, not its entries, so NodeNrs.Count stays 0
            // until the caller adds node numbers and StringLine writes no nodes until then.
            switch (this.elementTyp)
            {
                case 1: // 4 Knoten Scheibe
                    this.nodeNrs = new List<int>(4);
                    break;
                case 2:  // 2 Knoten Scheibe
                    this.nodeNrs = new List<int>(2);
                    break;
                case 3: // 3 Knoten, 6 Knoten
                    this.nodeNrs = new List<int>(3);
                    break;
                case 4:
                case 5:
                case 6:
                    this.nodeNrs = new List<int>(2);
                    break;
                case 7: case 8:
                    this.nodeNrs = new List<int>(3);
                    break;
                case 9: // 2 Knoten Stabstatik
                    this.nodeNrs = new List<int>(2);
                    break;
                case 10: /* 16 Knoten */
                    this.nodeNrs = new List<int>(8);
                    break;
                case 11: /* 8 Knoten komplexe Scheibe */
                case 12: /* 8 Knoten komplexe Scheibe */
                    this.nodeNrs = new List<int>(4);
                    break;
                case 13: /* 4 Knoten komplexe Scheibe */
                    this.nodeNrs = new List<int>(2);
                    break;
                case 14: /* 6 Knoten komplexe Scheibe */
                case 15: /* 6 Knoten komplexe Scheibe */
                    this.nodeNrs = new List<int>(3);
                    break;
                case 16: /* 12 Knoten komplexe Scheibe */
                    this.nodeNrs = new List<int>(6);
                    break;
                case 17: /* 6 Knoten komplexe Scheibe */
                    this.nodeNrs = new List<int>(3);
                    break;
                // Types 18 to 20 get an empty list; StringLine writes no node numbers for them
                // anyway.
                case 18: case 19: case 20: /* 1 Knoten Federelemente */
                    this.nodeNrs = new List<int>();
                    break;

                case 21: /* 1 Normalkraft*/
                case 23: /* alle Normalkräfte  im  Stab 21 8 Knoten */
                    this.nodeNrs = new List<int>(8);
                    break;

                case 22: /* 1 Spannung */
                case 24: /* alle Spannungen im Stab 22 6 Knoten */
                    this.nodeNrs = new List<int>(6);
                    break;

                default:
                    this.nodeNrs = new List<int>();
                    break;
            }
        }

        /// <summary>
        /// Stays 0 unless set; StringLine does not write it.
        /// </summary>
        public int Loadcase { get { return this.loadcase; } set { this.loadcase = value; } }

        /// <summary>
        /// The getter returns the stored list itself, so nodes added to it appear in the next
        /// StringLine; the setter replaces that list and with it the capacity chosen in the
        /// constructor.
        /// </summary>
        public List<int> NodeNrs { get { return this.nodeNrs; } set { this.nodeNrs = value; } }

        public int ElementNr { get { return elementNr; } set { elementNr = value; } }

        public int ElementTyp { get { return this.elementTyp; } set { this.elementTyp = value; } }

        public double ValP { get { return this.valP; } set { this.valP = value; } }

        public double ValR { get { return this.valR; } set { this.valR = value; } }

        public double ValS { get { return this.valS; } set { this.valS = value; } }

        /// <summary>
        /// Builds the line from the element number followed by a type-dependent set of values, with
        /// numbers written through InvariantCulture so the decimal separator is always a point.
        /// </summary>
        public string StringLine()
        {
            //    1      12   -0.9106897066E+03
            string s = String.Format("{0} ", this.elementNr);
            // For types 18 to 20 only ValP follows the element number and nothing ends the line,
            // e.g. number 5 with ValP 2.5 gives "5 2.5".
            if ((this.elementTyp == 18) ||
                (this.elementTyp == 19) ||
                (this.elementTyp == 20))
            {
                s += this.valP.ToString(CultureInfo.InvariantCulture);
                return s;
            }
            // Types 22 to 24 write ValP and the node numbers but skip ValR and ValS.
            if ((this.elementTyp == 22) ||
                (this.elementTyp == 23) ||
                (this.elementTyp == 24))
            {
                s += this.valP.ToString(CultureInfo.InvariantCulture);
                s += " ";
                for (int i = 0; i < nodeNrs.Count; i++)
                {
                    s += nodeNrs[i].ToString();
                    s += " ";
                }

                return s;
            }

            // All other types write ValR and ValS, preceded by ValP except for types 7, 8, 14 and
            // 15. For example, type 1 with number 12, values 5, 0, 1.5 and nodes 3, 4 gives "12 5
            // 0 1.5 3 4 ", while type 7 gives "12 0 1.5 3 4 ".
            if ((this.elementTyp != 7) &&
                (this.elementTyp != 14) && (this.elementTyp != 8) && (this.elementTyp != 15))
            {
                s += this.valP.ToString(CultureInfo.InvariantCulture);
                s += " ";
            }
            s += this.valR.ToString(CultureInfo.InvariantCulture);
            s += " ";
            s += this.valS.ToString(CultureInfo.InvariantCulture);
            s += " ";

            // Each node number is followed by a space, so these lines end with a trailing space.
            for (int i = 0; i < nodeNrs.Count; i++)
            {
                s += nodeNrs[i].ToString();
                s += " ";
            }

            return s;
        }
    }
}
