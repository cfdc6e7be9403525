// Stand-in for the GeoLib 2-D geometry library, which no registry serves: a small working replacement
// with only the members this program calls (points, point sets, lines, rectangles, polygons, holed
// polygons), written from its callers. Coordinates are y up.
using System;
using System.Collections.Generic;

namespace GeoLib
{
    public class C2DPoint
    {
        public double x;
        public double y;

        public C2DPoint() { }
        public C2DPoint(double x, double y) { this.x = x; this.y = y; }

        public double Distance(C2DPoint other) { return Math.Sqrt((x - other.x) * (x - other.x) + (y - other.y) * (y - other.y)); }

        /// <summary>Each coordinate compared relatively (exact when it is 0).</summary>
        public bool PointEqualTo(C2DPoint other) { return Equal(x, other.x) && Equal(y, other.y); }

        private static bool Equal(double a, double b) { return a == 0 ? b == 0 : Math.Abs((a - b) / a) < 1e-10; }
    }

    public class C2DPointSet : List<C2DPoint>
    {
        public void AddCopy(C2DPoint pt) { Add(new C2DPoint(pt.x, pt.y)); }

        public void AddCopy(List<C2DPoint> pts) { foreach (C2DPoint pt in pts) AddCopy(pt); }

        /// <summary>Removes every point equal to an earlier one.</summary>
        public void RemoveRepeatedPoints()
        {
            for (int i = Count - 1; i > 0; i--)
                for (int j = 0; j < i; j++)
                    if (this[i].PointEqualTo(this[j])) { RemoveAt(i); break; }
        }
    }

    public abstract class C2DLineBase
    {
        public abstract C2DPoint GetPointFrom();
        public abstract C2DPoint GetPointTo();

        /// <summary>Segment–segment intersection; the crossing point is appended to the list.</summary>
        public bool Crosses(C2DLineBase other, List<C2DPoint> intersections)
        {
            C2DPoint p = GetPointFrom(), r = GetPointTo(), q = other.GetPointFrom(), s = other.GetPointTo();
            double dx1 = r.x - p.x, dy1 = r.y - p.y, dx2 = s.x - q.x, dy2 = s.y - q.y;
            double den = dx1 * dy2 - dy1 * dx2;
            if (den == 0) return false;
            double t = ((q.x - p.x) * dy2 - (q.y - p.y) * dx2) / den;
            double u = ((q.x - p.x) * dy1 - (q.y - p.y) * dx1) / den;
            const double eps = 1e-12;
            if (t < -eps || t > 1 + eps || u < -eps || u > 1 + eps) return false;
            intersections.Add(new C2DPoint(p.x + t * dx1, p.y + t * dy1));
            return true;
        }

        /// <summary>Shortest distance from a point to the segment.</summary>
        public double Distance(C2DPoint pt)
        {
            C2DPoint a = GetPointFrom(), b = GetPointTo();
            double dx = b.x - a.x, dy = b.y - a.y, len2 = dx * dx + dy * dy;
            double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((pt.x - a.x) * dx + (pt.y - a.y) * dy) / len2));
            return pt.Distance(new C2DPoint(a.x + t * dx, a.y + t * dy));
        }
    }

    public class C2DLine : C2DLineBase
    {
        private readonly C2DPoint from, to;

        public C2DLine(C2DPoint from, C2DPoint to) { this.from = new C2DPoint(from.x, from.y); this.to = new C2DPoint(to.x, to.y); }
        public C2DLine(double x1, double y1, double x2, double y2) : this(new C2DPoint(x1, y1), new C2DPoint(x2, y2)) { }

        public override C2DPoint GetPointFrom() { return from; }
        public override C2DPoint GetPointTo() { return to; }
    }

    public class C2DLineBaseSet : List<C2DLineBase> { }

    public class C2DRect
    {
        private double left, right, bottom, top;

        public void Set(C2DPoint pt) { left = right = pt.x; bottom = top = pt.y; }

        public void ExpandToInclude(C2DPoint pt)
        {
            left = Math.Min(left, pt.x); right = Math.Max(right, pt.x);
            bottom = Math.Min(bottom, pt.y); top = Math.Max(top, pt.y);
        }

        public double Width() { return right - left; }
        public double Height() { return top - bottom; }
        public double GetLeft() { return left; }
        public double GetBottom() { return bottom; }

        /// <summary>Edges count as inside.</summary>
        public bool Contains(C2DPoint pt) { return pt.x >= left && pt.x <= right && pt.y >= bottom && pt.y <= top; }
    }
}
