/*
 * Models an editable four-cornered closed polygon for a WPF drawing surface; every constructor
 * here builds it as a rectangle. The constructors pass a vertex array to the inherited Fill.
 * MakeGeometryFromPoints turns the first four vertices into one closed PathFigure held in
 * pathGeometry, then calls MakePoints. GetHandle reads eight drag handles from the points array:
 * the four corners and the four edge midpoints. MoveHandleTo edits the figure's StartPoint and
 * LineSegments directly, shifts neighbouring corners so horizontal and vertical edges keep their
 * direction, then calls MakePoints and RefreshDrawing, in that order.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;

namespace DrawToolsLib
{
    public class GraphicsPolygonR : GraphicsPolyLine
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicsPolygonR"/> class.
        /// </summary>
        /// <param name="points">Points array.</param>
        /// <param name="lineWidth">Used line width.</param>
        /// <param name="objectColor">Used color.</param>
        /// <param name="actualScale">Actual drawing scale.</param>
        public GraphicsPolygonR(Point[] points, double lineWidth, Color objectColor, double actualScale)
        {
            //
            // Gets the object points.
            // Gets the object line thickness.
            // Gets the object color.
            // Gets the drawing actual scale.
            //
            Fill(points, lineWidth, objectColor, actualScale);
        }

        /// <summary>
        /// Builds a slabWidth by slabHeight rectangle with its top-left corner at the origin (WPF Y
        /// grows downward), drawn 1.0 wide in black at scale 1.0.
        /// </summary>
        public GraphicsPolygonR(double slabWidth, double slabHeight) :
            this(new Point[] { new Point(0.0, 0.0),
                new Point(slabWidth, 0.0),
                new Point(slabWidth, slabHeight),
                new Point(0.0, slabHeight) },
                1.0, Colors.Black, 1.0)
        {

        }

        public GraphicsPolygonR() : this(new Point[] { new Point(0.0, 0.0),
                        new Point(400.0, 0.0),
                        new Point(400.0, 200.0),
                        new Point(0.0, 200.0) },
                        1.0, Colors.Black, 1.0)
        {

        }

        /// <summary>
        /// Makes the geometry from points. Must be redefined in descendants
        /// </summary>
        protected override void MakeGeometryFromPoints(ref Point[] points)
        {
            // Because points is passed by ref, the 100 by 50 rectangle that replaces null also
            // replaces the caller's array.
            if (points == null)
            {

                points = new Point[4] {new Point(0.0, 0.0),
                        new Point(100.0, 0.0),
                        new Point(100.0, 50.0),
                        new Point(0.0, 50.0)};
            }


            PathFigure myPathFigure = new PathFigure();
            if (points.Length >= 1)
            {
                myPathFigure.StartPoint = points[0];
            }
            // Exactly points[0] to points[3] are used, so Segments[k] holds points[k+1].
            // MoveHandleTo relies on that mapping, and any entries past the fourth are ignored.
            for (int i = 1; i < 4; i++)
            {
                LineSegment myLineSegment = new LineSegment(points[i], true);
                myLineSegment.IsSmoothJoin = true;
                myPathFigure.Segments.Add(myLineSegment);
            }
            pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(myPathFigure);
            // Closing the figure draws the edge from points[3] back to points[0] without a fourth
            // segment.
            pathGeometry.Figures[0].IsClosed = true;

            MakePoints();
        }

        public override int HandleCount
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Creation of graphic object for serialization storing.
        /// 
        /// </summary>
        public override PropertiesGraphicsBase CreateSerializedObject()
        {
            return new PropertiesGraphicsPolygonR(this);
        }

        /// <summary>
        /// Computing and forming serial number of graphics handle for drawing
        /// </summary>
        /// <param name="handleNumber">serial number of graphics handle</param>
        public override Point GetHandle(int handleNumber)
        {
            // Numbers below 1 or above 8 fall back to handle 1, the first corner.
            if (handleNumber < 1)
                handleNumber = 1;
            if (handleNumber > 8)
                handleNumber = 1;
            else if (handleNumber > points.Length)
            {
                // With four points, this branch serves handles 5 to 8, each the average of one
                // edge's two ends. For the 400 by 200 default, handle 6 is ((400+400)/2,
                // (0+200)/2) = (400, 100).
                Point pt = new Point();
                switch (handleNumber)
                {

                    case 5:
                        pt.X = (points[0].X + points[1].X) / 2;
                        pt.Y = (points[0].Y + points[1].Y) / 2;
                        break;
                    case 6:
                        pt.X = (points[1].X + points[2].X) / 2;
                        pt.Y = (points[1].Y + points[2].Y) / 2;
                        break;
                    case 7:
                        pt.X = (points[2].X + points[3].X) / 2;
                        pt.Y = (points[2].Y + points[3].Y) / 2;
                        break;
                    case 8:
                        pt.X = (points[3].X + points[0].X) / 2;
                        pt.Y = (points[3].Y + points[0].Y) / 2;
                        break;
                }
                return pt;

            }
            return points[handleNumber - 1];
        }

        public override void MoveHandleTo(Point point, int handleNumber, int option = 0)
        {

            if (handleNumber > 8 || handleNumber < 1)
                return;
            // A corner handle moves its own vertex at once: handle 1 is the StartPoint, and
            // handles 2 to 4 are Segments[0] to [2]. Midpoint handles move only through the
            // neighbour steps below.
            if (handleNumber == 1)
                pathGeometry.Figures[0].StartPoint = point;
            else if (handleNumber < 5)
                ((LineSegment)(pathGeometry.Figures[0].Segments[handleNumber - 2])).Point = point;

            // Neighbours follow on every midpoint drag, but on a corner drag only when option is
            // 0. With any other option the corner moves alone, and the right angles can be lost.
            if (option == 0 || handleNumber > 4)
            {

                Point point1;
                // First step: adjust points[index], the far end of the edge starting at
                // points[preceived]. For a corner handle, that edge leaves the dragged corner (4
                // wraps to 0). For a midpoint handle h, it is the edge from h-5 to h-4 (8 wraps to
                // 0).
                int index = handleNumber;
                int preceived = handleNumber - 1;
                if (handleNumber == 4)
                    index = 0;
                if (handleNumber > 4)
                {
                    index = handleNumber - 4;
                    preceived = handleNumber - 5;
                    if (index > 3)
                        index = 0;
                }

                point1 = points[index];

                // A horizontal edge takes the cursor's Y and a vertical edge the cursor's X, so
                // the edge keeps its direction. The comparisons read points, which this method
                // refreshes only in its final MakePoints call.
                if (points[preceived].Y == points[index].Y)
                    point1.Y = point.Y;

                else if (points[preceived].X == points[index].X)
                    point1.X = point.X;
                else {
                    // A slanted edge moves only for a midpoint drag. It shifts by the cursor's
                    // offset from the edge midpoint: along X for handles 6 and 8, along Y for 5
                    // and 7.
                    if (handleNumber == 6 || handleNumber == 8)
                        point1.X = point1.X + point.X - (points[preceived].X + points[index].X) / 2;
                    else if (handleNumber == 5 || handleNumber == 7)
                        point1.Y = point1.Y + point.Y - (points[preceived].Y + points[index].Y) / 2;
                }
                // Vertex 0 lives in StartPoint, and any other vertex k lives in Segments[k-1],
                // which here is Segments[preceived].
                if (handleNumber == 4 || handleNumber == 8)
                {
                    pathGeometry.Figures[0].StartPoint = point1;
                }
                else
                    ((LineSegment)(pathGeometry.Figures[0].Segments[preceived])).Point = point1;

                // Second step, same rules, for the near end: the corner before the dragged one
                // (handle 1 wraps to points[3]), or the edge's start for a midpoint handle. Both
                // ends of a dragged edge therefore move together. On the 400 by 200 default,
                // dragging handle 5 to (200, -50) moves points[1] to (400, -50) and points[0] to
                // (0, -50).
                index = handleNumber - 1;
                preceived = handleNumber - 2;
                if (handleNumber == 1)
                    preceived = 3;
                if (handleNumber > 4)
                {
                    index = handleNumber - 4;
                    preceived = handleNumber - 5;
                    if (index > 3)
                        index = 0;


                }

                point1 = points[preceived];

                // Example for a corner: dragging handle 3 from (400, 200) to (450, 250) with
                // option 0 sets points[3] to (0, 250) in the first step. Edge 1–2 is vertical, so
                // here points[1] becomes (450, 0), and the shape stays a rectangle.
                if (points[preceived].Y == points[index].Y && points[preceived].X != points[index].X)
                    point1.Y = point.Y;

                else if (points[preceived].X == points[index].X)
                    point1.X = point.X;
                else
                {
                    if (handleNumber == 6 || handleNumber == 8)
                        point1.X = point1.X + point.X - (points[preceived].X + points[index].X) / 2;
                    else if (handleNumber == 5 || handleNumber == 7)
                        point1.Y = point1.Y + point.Y - (points[preceived].Y + points[index].Y) / 2;
                }
                // Handle 1's previous corner, points[3], is Segments[2]. Handles 2 and 5 reach
                // points[0] through StartPoint. Any other corner k is Segments[k-1].
                if (handleNumber == 1)
                    ((LineSegment)(pathGeometry.Figures[0].Segments[2])).Point = point1;

                else if (handleNumber == 2 || handleNumber == 5)
                {
                    pathGeometry.Figures[0].StartPoint = point1;

                }
                else
                    ((LineSegment)(pathGeometry.Figures[0].Segments[preceived - 1])).Point = point1;


            }
            // Runs after every geometry edit and before the redraw, the same order
            // MakeGeometryFromPoints uses.
            MakePoints();
            this.RefreshDrawing();

        }

        /// <summary>
        /// Gets the handle cursor.
        /// </summary>
        /// <param name="handleNumber">The handle number.</param>
        public override Cursor GetHandleCursor(int handleNumber)
        {


            // The cursor depends on the handle number alone, not on the current edge directions.
            switch (handleNumber)
            {

                case 5:
                case 7:
                case 11:
                    return Cursors.SizeNS;
                case 6:
                case 8:
                    return Cursors.SizeWE;
                default:

                    // Corner handles, and any unlisted number, show the polyline handle cursor
                    // while Shift is held and the move-all cursor otherwise.
                    if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
                        return GraphicsPolyLine.handleCursor;
                    else
                        return Cursors.SizeAll;

            }


        }
    }
}
