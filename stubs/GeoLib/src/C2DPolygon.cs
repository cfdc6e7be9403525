// Stand-in for GeoLib's polygons (see GeoLib.cs): a closed outline of points, and an outline with holes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GeoLib
{
    public class C2DPolygon
    {
        private List<C2DPoint> points = new List<C2DPoint>();

        public C2DPolygon() { }

        public C2DPolygon(List<C2DPoint> pts, bool reorderIfNeeded) { Create(pts, reorderIfNeeded); }

        /// <summary>
        /// Builds the outline from copies of the points. With reorderIfNeeded, a crossing outline is put in
        /// order around its centre. Returns false, leaving the polygon empty, for fewer than three points or
        /// an outline whose edges cross.
        /// </summary>
        public bool Create(List<C2DPoint> pts, bool reorderIfNeeded)
        {
            points = pts.Select(p => new C2DPoint(p.x, p.y)).ToList();
            if (points.Count >= 3 && reorderIfNeeded && SelfCrossing())
            {
                double cx = points.Average(p => p.x), cy = points.Average(p => p.y);
                points = points.OrderBy(p => Math.Atan2(p.y - cy, p.x - cx)).ToList();
            }
            if (points.Count < 3 || SelfCrossing()) { points = new List<C2DPoint>(); return false; }
            return true;
        }

        private List<C2DLine> Lines()
        {
            List<C2DLine> lines = new List<C2DLine>();
            for (int i = 0; i < points.Count; i++) lines.Add(new C2DLine(points[i], points[(i + 1) % points.Count]));
            return lines;
        }

        private bool SelfCrossing()
        {
            List<C2DLine> lines = Lines();
            int n = lines.Count;
            for (int i = 0; i < n; i++)
                for (int j = i + 2; j < n; j++)
                {
                    if (i == 0 && j == n - 1) continue;
                    if (lines[i].Crosses(lines[j], new List<C2DPoint>())) return true;
                }
            return false;
        }

        /// <summary>Signed area: positive when the points run counter-clockwise.</summary>
        public double GetArea()
        {
            double a = 0;
            for (int i = 0; i < points.Count; i++)
            {
                C2DPoint p = points[i], q = points[(i + 1) % points.Count];
                a += p.x * q.y - q.x * p.y;
            }
            return a / 2.0;
        }

        public C2DRect BoundingRect
        {
            get { C2DRect rect = new C2DRect(); GetBoundingRect(rect); return rect; }
        }

        public void GetBoundingRect(C2DRect rect)
        {
            if (points.Count == 0) return;
            rect.Set(points[0]);
            foreach (C2DPoint p in points) rect.ExpandToInclude(p);
        }

        public void GetPointsCopy(List<C2DPoint> pts) { pts.AddRange(points.Select(p => new C2DPoint(p.x, p.y))); }

        /// <summary>Distance to the nearest edge, negative for a point inside.</summary>
        public double Distance(C2DPoint pt)
        {
            if (points.Count == 0) return double.MaxValue;
            double d = Lines().Min(l => l.Distance(pt));
            return Contains(pt) ? -d : d;
        }

        private bool Contains(C2DPoint pt)
        {
            bool inside = false;
            for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
                if ((points[i].y > pt.y) != (points[j].y > pt.y)
                    && pt.x < (points[j].x - points[i].x) * (pt.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
                    inside = !inside;
            return inside;
        }

        /// <summary>All crossing points of this outline with the other one are appended; true if any.</summary>
        public bool Crosses(C2DPolygon other, List<C2DPoint> intersections)
        {
            bool result = false;
            foreach (C2DLine line in other.Lines()) result |= Crosses(line, intersections);
            return result;
        }

        /// <summary>All crossing points of this outline with the line are appended; true if any.</summary>
        public bool Crosses(C2DLineBase line, List<C2DPoint> intersections)
        {
            bool result = false;
            foreach (C2DLine edge in Lines()) result |= edge.Crosses(line, intersections);
            return result;
        }
    }

    public class C2DHoledPolygon
    {
        private readonly List<C2DPolygon> holes = new List<C2DPolygon>();

        public C2DPolygon Rim { get; set; } = new C2DPolygon();

        public int HoleCount { get { return holes.Count; } }

        public void AddHole(C2DPolygon hole) { holes.Add(hole); }

        public C2DPolygon GetHole(int index) { return holes[index]; }
    }
}
