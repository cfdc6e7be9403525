using System;
using System.Collections.Generic;

namespace OBDETIA.Calculation
{
    /// <summary>
    /// Treats two doubles as equal when they differ by less than eps.
    /// </summary>
    public class mydoubleCompare : IEqualityComparer<double>
    {
        double eps = 0.0001;

        /// <summary>
        /// Hidden so callers must choose a tolerance explicitly.
        /// </summary>
        private mydoubleCompare() { }

        public mydoubleCompare(double dE) { eps = dE; }

        public bool Equals(double A, double B)
        {
            if (Math.Abs(A - B) < eps)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Constant hash, since values equal within eps must hash alike and tolerance equality is
        /// not transitive; hashed lookups fall back to Equals.
        /// </summary>
        public int GetHashCode(double A)
        {
            return 0;
        }

	}
}
