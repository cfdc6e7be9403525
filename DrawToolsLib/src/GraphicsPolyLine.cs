using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace DrawToolsLib
{
    /// <summary>
    /// Closed outline through points[0], points[1] ... back to points[0]. Base of the panel
    /// polygons and itself the shape of the PolyLine tools and of elliptic openings. Handle i is
    /// points[i - 1]; a point hits the shape inside its area or on its stroke.
    /// </summary>
    public class GraphicsPolyLine : GraphicsBase
    {
        protected PathGeometry pathGeometry;
        protected Point[] points;
        /// <summary>
        /// Cursor of a handle that moves a single corner.
        /// </summary>
        protected static Cursor handleCursor = Cursors.Cross;

        public GraphicsPolyLine(Point[] points, double lineWidth, Color objectColor, double actualScale)
        {
            Fill(points, lineWidth, objectColor, actualScale);
        }

        /// <summary>
        /// For subclasses that call Fill from their own constructors.
        /// </summary>
        protected GraphicsPolyLine()
        {
            points = new Point[0];
            pathGeometry = new PathGeometry();
        }

        /// <summary>
        /// Stores the style, builds the geometry from the points and draws it.
        /// </summary>
        protected void Fill(Point[] points, double lineWidth, Color objectColor, double actualScale)
        {
            graphicsLineWidth = lineWidth;
            graphicsObjectColor = objectColor;
            graphicsActualScale = actualScale;
            MakeGeometryFromPoints(ref points);
            RefreshDrawing();
        }

        /// <summary>
        /// The corner points; setting them rebuilds the geometry and redraws.
        /// </summary>
        internal Point[] Points
        {
            get { return points; }
            set
            {
                Point[] newPoints = value;
                MakeGeometryFromPoints(ref newPoints);
                RefreshDrawing();
            }
        }

        internal PathGeometry Outline
        {
            get { return pathGeometry; }
        }

        /// <summary>
        /// One closed figure with a line segment to every further point. A null or empty array is
        /// replaced by a 100 x 50 triangle, handed back through ref.
        /// </summary>
        protected virtual void MakeGeometryFromPoints(ref Point[] points)
        {
            if (points == null || points.Length == 0)
                points = new Point[] { new Point(0, 0), new Point(100, 0), new Point(100, 50) };
            PathFigure figure = new PathFigure();
            figure.StartPoint = points[0];
            for (int i = 1; i < points.Length; i++)
                figure.Segments.Add(new LineSegment(points[i], true) { IsSmoothJoin = true });
            figure.IsClosed = true;
            pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(figure);
            MakePoints();
        }

        /// <summary>
        /// Rebuilds points from the geometry: the start point, then the end of each line segment.
        /// </summary>
        protected void MakePoints()
        {
            PathFigure figure = pathGeometry.Figures[0];
            points = new Point[figure.Segments.Count + 1];
            points[0] = figure.StartPoint;
            for (int i = 0; i < figure.Segments.Count; i++)
                points[i + 1] = ((LineSegment)figure.Segments[i]).Point;
        }

        /// <summary>
        /// Openings (category 2) are filled like their export, with a blue-to-white gradient at 40%
        /// opacity, strengthenings (3) with the hatch brush (dashed when hidden); other categories
        /// are drawn unfilled.
        /// </summary>
        public override void Draw(DrawingContext drawingContext)
        {
            if (drawingContext == null)
                throw new ArgumentNullException("drawingContext");
            Brush fill = null;
            Pen pen = new Pen(new SolidColorBrush(ObjectColor), ActualLineWidth);
            if (graphicCat == 2)
                fill = new LinearGradientBrush(Color.FromArgb(255, 0, 0, 255), Colors.White, new Point(0, 0), new Point(1, 1)) { Opacity = 0.4 };
            else if (graphicCat == 3)
            {
                fill = hatchBrush;
                if (IsHidden)
                    pen.DashStyle = new DashStyle(new double[] { 4, 2 }, 0);
            }
            drawingContext.DrawGeometry(fill, pen, pathGeometry);
            base.Draw(drawingContext);
        }

        public override int BasicHandleCount
        {
            get { return points.Length; }
        }

        public override int HandleCount
        {
            get { return points.Length; }
        }

        public override bool Contains(Point point)
        {
            return pathGeometry.FillContains(point) ||
                pathGeometry.StrokeContains(new Pen(Brushes.Black, LineHitTestWidth), point);
        }

        public override PropertiesGraphicsBase CreateSerializedObject()
        {
            return new PropertiesGraphicsPolyLine(this);
        }

        /// <summary>
        /// Numbers outside 1..HandleCount are clamped to the first or last point.
        /// </summary>
        public override Point GetHandle(int handleNumber)
        {
            return points[Math.Min(Math.Max(handleNumber, 1), points.Length) - 1];
        }

        /// <summary>
        /// -1 no hit, 0 hit on the shape, n hit on handle n (handles only while selected).
        /// </summary>
        public override int MakeHitTest(Point point)
        {
            if (IsSelected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandleRectangle(i).Contains(point))
                        return i;
                }
            }
            if (Contains(point))
                return 0;
            return -1;
        }

        public override bool IntersectsWith(Rect rectangle)
        {
            return pathGeometry.FillContainsWithDetail(new RectangleGeometry(rectangle)) != IntersectionDetail.Empty;
        }

        public override void Move(double deltaX, double deltaY)
        {
            Points = points.Select(p => new Point(p.X + deltaX, p.Y + deltaY)).ToArray();
        }

        /// <summary>
        /// Moves the one corner; the option is not used by the plain outline.
        /// </summary>
        public override void MoveHandleTo(Point point, int handleNumber, int option = 0)
        {
            if (handleNumber < 1 || handleNumber > points.Length)
                return;
            Point[] newPoints = (Point[])points.Clone();
            newPoints[handleNumber - 1] = point;
            Points = newPoints;
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            if (handleNumber < 1 || handleNumber > HandleCount)
                return HelperFunctions.DefaultCursor;
            return handleCursor;
        }

        /// <summary>
        /// Scales the outline about its bounding box's top-left corner so that the box becomes dB
        /// wide and dH high.
        /// </summary>
        public override void ResizePanelRect(double dB, double dH)
        {
            Rect rect = GetBoundingRectangle();
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            Points = points.Select(p => new Point(rect.Left + (p.X - rect.Left) * dB / rect.Width,
                rect.Top + (p.Y - rect.Top) * dH / rect.Height)).ToArray();
        }

        /// <summary>
        /// Writes the outline as a PathGeometry in path mini-language with "." decimals.
        /// </summary>
        protected override void ExportGeometry(XElement xParent)
        {
            NumberFormatInfo nfi = new NumberFormatInfo { NumberDecimalSeparator = "." };
            xParent.Add(new XElement("PathGeometry", new XAttribute("Figures", pathGeometry.Figures.ToString(nfi))));
        }

        /// <summary>
        /// The distinct X values of the points, ascending.
        /// </summary>
        public override void getDimPointsX(ref List<double> dimXArr)
        {
            dimXArr.Clear();
            dimXArr.AddRange(points.Select(p => p.X).Distinct().OrderBy(x => x));
        }

        public override void getDimPointsY(ref List<double> dimYArr)
        {
            dimYArr.Clear();
            dimYArr.AddRange(points.Select(p => p.Y).Distinct().OrderBy(y => y));
        }

        public override Rect GetBoundingRectangle()
        {
            return pathGeometry.Bounds;
        }
    }
}
