using System;
using System.Collections.Generic;
using GeoLib;

namespace OBDETIA.Calculation
{
    /// <summary>
    /// Orders points by x, then by y when x values round to the same 0.0001 step, so sweep-based
    /// triangulation sees ties in a stable order.
    /// </summary>
    public class PointLeftToRightThenBoottomToTop : IComparer<C2DPoint>
    {
        public int Compare(C2DPoint A, C2DPoint B)
        {
            double eps = 0.0001;
            if (ReferenceEquals(A, B))
                return 0;
            // Coordinates are snapped to steps of eps so that ties stay transitive.
            if (Math.Round(A.x / eps) == Math.Round(B.x / eps))  // var ==0
            {
                if (Math.Round(A.y / eps) == Math.Round(B.y / eps))  // var ==0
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
