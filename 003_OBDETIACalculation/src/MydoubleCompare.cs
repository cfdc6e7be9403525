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
        /// Exact hash of the value, so 1.0 and 1.00005 compare equal yet usually hash apart; hashed
        /// lookups will not merge them.
        /// </summary>
        public int GetHashCode(double A)
        {
            return A.GetHashCode();
        }

	}
}
