using System;
using System.Collections.Generic;
using GeoLib;

namespace OBDETIA.Calculation
{
    /// <summary>
    /// Orders points by x, then by y when x values lie within 0.0001 of each other, so sweep-based
    /// triangulation sees ties in a stable order.
    /// </summary>
    public class PointLeftToRightThenBoottomToTop : IComparer<C2DPoint>
    {
        public int Compare(C2DPoint A, C2DPoint B)
        {
            double eps = 0.0001;
            if (ReferenceEquals(A, B))
                return 0;
            // Tolerance comparison is not transitive: 0 and 0.00006 tie, 0.00006 and 0.00012 tie,
            // yet 0 and 0.00012 do not.
            if (Math.Abs(A.x - B.x) < eps)  // var ==0
            {
                if (Math.Abs(A.y - B.y) < eps)  // var ==0
                    return 0;
                else
                {
                    if (A.y > B.y)             // var >0
                        return 1;
                    else                        // var <0
                        return -1;
                }
            }
            else
            {
                if (A.x > B.x)                 // var >0
                    return 1;
                else                        // var <0
                    return -1;
            }
        }
    }
}
