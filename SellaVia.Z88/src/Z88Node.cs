/*
 * Represents a numbered node with three coordinates and a freedom count. It can compare itself
 * with another node within a relative tolerance and write itself as a line of text. Both text
 * forms use the freedom count to decide whether Z is written.
 */
using System;
using System.Globalization;

namespace SellaVia.Z88
{
    public class Z88Node
    {
        /// <summary>
        /// PointEqualTo treats two coordinates as matching when their difference, divided by this
        /// node's coordinate, is below this value.
        /// </summary>
        public const double ConEqualityTolerance = 1E-10;

        int nr, freedom;
        double xCoord, yCoord, zCoord;

        public Z88Node()
        {
            xCoord = 0.0;
            yCoord = 0.0;
            // Z defaults to NaN, so PointEqualTo returns false for such a node even against
            // itself, because every comparison involving NaN fails.
            zCoord = double.NaN;
            nr = 0;
            freedom = 3;
        }

        public Z88Node(double dx, double dy, double dz, int num, int fd)
        {
            xCoord = dx;
            yCoord = dy;
            zCoord = dz;
            nr = num;
            freedom = fd;
        }

        ///<summary>
        ///Koordinate in X
        ///</summary>
        public double X 
        { 
            get{ return xCoord;}
            set{ xCoord = value;}
        }

        ///<summary>
        ///Koordinate in Y
        ///</summary>
        public double Y
        {
            get { return yCoord; }
            set { yCoord = value; }
        }

        ///<summary>
        ///Koordinate in Z
        ///</summary>
        public double Z
        {
            get { return zCoord; }
            set { zCoord = value; }
        }

        ///<summary>
        ///Nodenumber as in real object
        ///</summary>
        public int Nr
        {
            get { return nr; }
            set { nr = value; }
        }

        ///<summary>
        ///Number of degrees of freedom of the node
        ///</summary>
        public int Freedom
        {
            get { return freedom; }
            set { freedom = value; }
        }

        public string Comm
        {
            get { return string.Format("Node Nr.{0}", nr); }
        }

        /// <summary>
        /// compare two points
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool PointEqualTo(Z88Node other)
        {
            // Only this node's coordinate is the divisor, so the test is not symmetric, and a zero
            // coordinate requires the other to be exactly zero. For example, x = 2 against
            // 2.0000000000002 gives a relative difference of 1e-13, so they match.
            if ((xCoord == 0 ? other.xCoord != 0 :
                !(Math.Abs((other.xCoord - xCoord) / xCoord) < ConEqualityTolerance)))
                return false;
            if ((yCoord == 0 ? other.yCoord != 0 :
                !(Math.Abs((other.yCoord - yCoord) / yCoord) < ConEqualityTolerance)))
                return false;
            if ((zCoord == 0 ? other.zCoord != 0 :
                !(Math.Abs((other.zCoord - zCoord) / zCoord) < ConEqualityTolerance)))
                return false;
            return true;
        }

      /// <summary>
      /// Get the string line of the node
      /// </summary>
      public string StringLine()
      {
        string line;
        // With more than two freedoms Z is written too. With freedom 2, nr 5, x 1.5 and y 2 the
        // line is "5  2  1.5  2"; the invariant culture keeps the dot as decimal separator.
        if (freedom > 2)
        {
          line = String.Format(CultureInfo.InvariantCulture, "{0}  {1}  {2}  {3}  {4}",
            nr, freedom, xCoord, yCoord, zCoord);
        }
        else
        {
          line = String.Format(CultureInfo.InvariantCulture, "{0}  {1}  {2}  {3}",
            nr, freedom, xCoord, yCoord);
        }
        return line;
      }

      /// <summary>
      /// Get the string line of the node, with comment
      /// </summary>
      public string StringLineComm()
      {
        // Uses the StringLine layout with the Comm text, such as "Node Nr.5", appended.
        string line;
        if (freedom > 2)
        {
          line = String.Format(CultureInfo.InvariantCulture, "{0}  {1}  {2}  {3}  {4}  {5}",
            nr, freedom, xCoord, yCoord, zCoord, Comm);
        }
        else
        {
          line = String.Format(CultureInfo.InvariantCulture, "{0}  {1}  {2}  {3}  {4}",
            nr, freedom, xCoord, yCoord, Comm);
        }
        return line;
      }
    }
}
