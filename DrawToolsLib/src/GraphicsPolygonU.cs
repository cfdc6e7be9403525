/*
 * Models an editable eight-vertex closed outline shaped like a U: a block with a rectangular
 * notch, which the constructors can lay out in four orientations. The constructors pass a vertex
 * array to the inherited Fill. MakeGeometryFromPoints turns the first eight vertices into one
 * closed PathFigure held in pathGeometry, then calls MakePoints. Handles 1 to 8 are the vertices
 * and 9 to 16 the edge midpoints, all read from the points array. MoveHandleTo edits the figure's
 * StartPoint and LineSegments, shifting neighbouring vertices so horizontal and vertical edges
 * keep their direction, then calls MakePoints and RefreshDrawing.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;

namespace DrawToolsLib
{
    /// <summary>
    /// Eight-point polygon shaped like a U
    /// </summary>
    public class GraphicsPolygonU : GraphicsPolyLine
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicsPolygonU"/> class.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <param name="lineWidth">Width of the line.</param>
        /// <param name="objectColor">Color of the object.</param>
        /// <param name="actualScale">The actual scale.</param>
        public GraphicsPolygonU(Point[] points, double lineWidth, Color objectColor, double actualScale)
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
        /// Lays out the U in a slabWidth by slabHeight box, with Y growing downward as in WPF, as a
        /// block with a notch cut in from one side. In variant 1, the notch runs from the right
        /// edge in to half the width, between 0.4 and 0.6 of the height. In variant 2, it runs from
        /// the top edge down to half the height, between 0.4 and 0.6 of the width. In variant 3, it
        /// runs from the left edge. With any other value, it rises from the bottom edge to half the
        /// height.
        /// </summary>
        public GraphicsPolygonU(double slabWidth, double slabHeight, int variant)
        {
            Point[] pt = null;
            switch (variant)
            {
                case 1:
                    pt = new Point[] { new Point(0.0, slabHeight),
                                       new Point(0.0, 0.0),
                                       new Point(slabWidth, 0.0),
                                       new Point(slabWidth, slabHeight * 0.4),
                                       new Point(slabWidth * 0.5, slabHeight * 0.4),
                                       new Point(slabWidth * 0.5,slabHeight * 0.6),
                                       new Point(slabWidth , slabHeight * 0.6),
                                       new Point(slabWidth , slabHeight)};
                    break;
                case 2:
                    pt = new Point[] { new Point(slabWidth, slabHeight),
                                       new Point(0.0,slabHeight),
                                       new Point(0.0, 0.0),
                                       new Point(slabWidth * 0.4, 0.0),
                                       new Point(slabWidth * 0.4, slabHeight * 0.5),
                                       new Point(slabWidth * 0.6, slabHeight * 0.5),
                                       new Point(slabWidth * 0.6, 0.0),
                                       new Point(slabWidth, 0.0)};
                    break;
                case 3:
                    pt = new Point[] { new Point(slabWidth, 0.0),
                                       new Point(slabWidth,slabHeight),
                                       new Point(0.0, slabHeight),
                                       new Point(0.0,slabHeight * 0.6),
                                       new Point(slabWidth * 0.5, slabHeight * 0.6),
                                       new Point(slabWidth * 0.5, slabHeight * 0.4),
                                       new Point(0.0, slabHeight * 0.4),
                                       new Point(0.0, 0.0)};
                    break;
                default:
                    pt = new Point[] { new Point(0.0, 0.0),
                                       new Point(slabWidth, 0.0),
                                       new Point(slabWidth, slabHeight ),
                                       new Point(slabWidth * 0.6, slabHeight ),
                                       new Point(slabWidth * 0.6,slabHeight * 0.5),
                                       new Point(slabWidth * 0.4, slabHeight * 0.5),
                                       new Point(slabWidth * 0.4, slabHeight),
                                       new Point(0.0, slabHeight)};
                    break;
            }

            // Every variant is drawn 1.0 wide in black at scale 1.0.
            Fill(pt, 1.0, Colors.Black, 1.0);
        }

        /// <summary>
        /// A 300 by 150 block whose notch spans x 120 to 180 and rises from the bottom to y 75.
        /// </summary>
        public GraphicsPolygonU() : this(new Point[] { new Point(0.0, 0.0),
                        new Point(300.0, 0.0),
                        new Point(300.0, 150.0),
                        new Point(180.0, 150.0),
                        new Point(180.0,75.0),
                        new Point(120.0, 75.0),
                        new Point(120.0, 150.0),
                        new Point(0.0, 150.0)},
                        1.0, Colors.Black, 1.0)
        {

        }

        /// <summary>
        /// Makes the geometry from points. Must be redefined in descendants
        /// </summary>
        protected override void MakeGeometryFromPoints(ref Point[] points)
        {
            // Through the ref parameter, null is also replaced for the caller, by the same 300 by
            // 150 outline the parameterless constructor uses.
            if (points == null)
            {

                points = new Point[] {new Point(0.0, 0.0),
                        new Point(300.0, 0.0),
                        new Point(300.0, 150.0),
                        new Point(180.0, 150.0),
                        new Point(180.0, 75.0),
                        new Point(120.0,75.0),
                        new Point(120.0, 150.0),
                        new Point(0.0, 150.0)
                };
            }


            PathFigure myPathFigure = new PathFigure();
            if (points.Length >= 1)
            {
                myPathFigure.StartPoint = points[0];
            }
            // Exactly points[0] to points[7] are used, so Segments[k] holds points[k+1];
            // MoveHandleTo depends on that mapping. The closed figure supplies the edge from
            // points[7] back to points[0].
            for (int i = 1; i < 8; i++)
            {
                LineSegment myLineSegment = new LineSegment(points[i], true);
                myLineSegment.IsSmoothJoin = true;
                myPathFigure.Segments.Add(myLineSegment);
            }
            pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(myPathFigure);
            pathGeometry.Figures[0].IsClosed = true;

            MakePoints();
        }

        public override int HandleCount
        {
            get
            {
                // Eight vertices plus eight edge midpoints.
                return 16;
            }
        }
        /// <summary>
        /// Creation of graphic object for serialization storing.
        /// 
        /// </summary>
        public override PropertiesGraphicsBase CreateSerializedObject()
        {
            return new PropertiesGraphicsPolygonU(this);
        }

        /// <summary>
        /// Computing and forming serial number of graphics handle for drawing
        /// </summary>
        /// <param name="handleNumber">serial number of graphics handle</param>
        public override Point GetHandle(int handleNumber)
        {
            // Out-of-range numbers fall back to the first vertex.
            if (handleNumber < 1)
                handleNumber = 1;
            if (handleNumber > 16)
                handleNumber = 1;
            else if (handleNumber > points.Length)
            {
                Point pt = new Point();
                // Handle h from 9 to 16 is the midpoint of points[h-9] and points[h-8], with 16
                // wrapping to points[0]. On the default U, handle 13 averages (180, 75) and (120,
                // 75) to (150, 75), the centre of the notch's inner end.
                int correctIndex = (handleNumber - 9);
                int nextIndex = ((handleNumber - 8) > 7 ? 0 : handleNumber - 8);
                pt.X = (points[correctIndex].X + points[nextIndex].X) / 2;
                pt.Y = (points[correctIndex].Y + points[nextIndex].Y) / 2;

                return pt;

            }
            return points[handleNumber - 1];
        }

        public override void MoveHandleTo(Point point, int handleNumber, int option = 0)
        {

            // Out-of-range numbers leave both the geometry and the drawing untouched.
            if (handleNumber > 16 || handleNumber < 1)
                return;
            // A vertex handle moves its own vertex at once: handle 1 is the StartPoint, and
            // handles 2 to 8 are Segments[0] to [6]. Midpoint handles 9 to 16 move nothing here.
            if (handleNumber == 1)
                pathGeometry.Figures[0].StartPoint = point;
            else if (handleNumber < 9)
                ((LineSegment)(pathGeometry.Figures[0].Segments[handleNumber - 2])).Point = point;

            // Neighbours follow on every midpoint drag, but on a vertex drag only when option is
            // 0; otherwise the vertex moves alone.
            if (option == 0 || handleNumber > 8)
            {
                
                Point point1;
                // First step: adjust points[index], the far end of the edge starting at
                // points[preceived]. For a vertex handle, that edge leaves the dragged vertex (8
                // wraps to 0). For a midpoint handle h, it is the edge from h-9 to h-8 (16 wraps
                // to 0). The comparisons read points, which this method refreshes only in its
                // closing MakePoints call.
                int index = handleNumber;
                int preceived = handleNumber - 1;
                if (handleNumber == 8)
                    index = 0;
                if (handleNumber > 8)
                {
                    index = handleNumber - 8;
                    preceived = handleNumber - 9;
                    if (index > 7)
                        index = 0;

                       
                }

                point1 = points[index];

                // A horizontal edge takes the cursor's Y and a vertical edge the cursor's X, so it
                // keeps its direction.
                if (points[preceived].Y == points[index].Y)
                    point1.Y = point.Y;

                else if (points[preceived].X == points[index].X)
                    point1.X = point.X;
                else {
                    // A slanted edge moves only for a midpoint drag, by the cursor's offset from
                    // the edge midpoint (dltX, dltY). The edges on either side pick the axis. If
                    // either is vertical, the move is along Y only; otherwise, if either is
                    // horizontal, along X only. With both sides slanted, the vertex takes both
                    // offsets.
                    if(handleNumber > 8)
                    {
                        double dltX = (point.X - (points[preceived].X + points[index].X) / 2);
                        double dltY = (point.Y - (points[preceived].Y + points[index].Y) / 2);

                        int testIndex1 = (preceived - 1 >= 0 ? preceived - 1 : 7);
                        int testIndex2 = (index + 1 < 8 ? index + 1 : 0);

                        if (points[testIndex1].X == points[preceived].X || points[index].X == points[testIndex2].X)
                            point1.Y = point1.Y + dltY;
                        else if (points[testIndex1].Y == points[preceived].Y || points[index].Y == points[testIndex2].Y)
                            point1.X = point1.X + dltX;
                        else
                        {
                            point1.X = point1.X + dltX;
                            point1.Y = point1.Y + dltY;
                        }
                        
                    }
           
                }
                // Vertex 0 lives in StartPoint, and any other vertex k lives in Segments[k-1],
                // here Segments[preceived].
                if (handleNumber == 8 || handleNumber == 16)
                {
                    pathGeometry.Figures[0].StartPoint = point1;
                }
                else
                    ((LineSegment)(pathGeometry.Figures[0].Segments[preceived])).Point = point1;

                // Second step, same rules, for the near end of the edge. For a vertex handle, that
                // is the vertex before the dragged one (handle 1 wraps to points[7]). For a
                // midpoint handle, it is the edge's start, so both ends of the edge move together.
                index = handleNumber - 1;
                preceived = handleNumber - 2;
                if (handleNumber == 1)
                    preceived = 7;
                if (handleNumber > 8)
                {
                    index = handleNumber - 8;
                    preceived = handleNumber - 9;
                    if (index > 7)
                        index = 0;
                }

                // Example on the default U: dragging handle 13 to (150, 50) finds edge 4–5
                // horizontal. The first step sets points[5] to (120, 50), and this step sets
                // points[4] to (180, 50), deepening the notch. Dragging vertex handle 4 from (180,
                // 150) to (170, 160) with option 0 instead gives points[4] = (170, 75) and
                // points[2] = (300, 160).
                point1 = points[preceived];

                if (points[preceived].Y == points[index].Y)
                    point1.Y = point.Y;

                else if (points[preceived].X == points[index].X)
                    point1.X = point.X;
                else
                {
                    if (handleNumber > 8)
                    {
                        double dltX = (point.X - (points[preceived].X + points[index].X) / 2);
                        double dltY = (point.Y - (points[preceived].Y + points[index].Y) / 2);
                       
                        int testIndex1 = (preceived - 1 >= 0 ? preceived - 1 : 7);
                        int testIndex2 = (index + 1 < 8 ? index + 1 : 0);

                        if (points[testIndex1].X == points[preceived].X || points[index].X == points[testIndex2].X)
                            point1.Y = point1.Y + dltY;
                        else if (points[testIndex1].Y == points[preceived].Y || points[index].Y == points[testIndex2].Y)
                            point1.X = point1.X + dltX;
                        else
                        {
                            point1.X = point1.X + dltX;
                            point1.Y = point1.Y + dltY;
                        }

                    }
                }
                // Handle 1's previous vertex, points[7], is Segments[6]. Handles 2 and 9 reach
                // points[0] through StartPoint. Any other vertex k is Segments[k-1].
                if (handleNumber == 1)
                    ((LineSegment)(pathGeometry.Figures[0].Segments[6])).Point = point1;
               
                else if (handleNumber == 2 || handleNumber == 9)
                {
                    pathGeometry.Figures[0].StartPoint = point1;

                }
                else
                    ((LineSegment)(pathGeometry.Figures[0].Segments[preceived - 1])).Point = point1;


            }
            // Runs after all geometry edits and before the redraw, the same order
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
            // Numbers outside 1 to 16 get the shared default cursor.
            if (handleNumber > 16 || handleNumber < 1)
                return HelperFunctions.DefaultCursor;
            else
            {
                // correctIndex is the vertex a handle belongs to; for a midpoint, that is the
                // start of its edge. The other three indices step one vertex back, one forward and
                // two forward, wrapping around all eight.
                int correctIndex = (handleNumber > 8 ? handleNumber - 9 : (handleNumber - 1));
                int nextIndex = correctIndex + 1 < 8 ? correctIndex + 1 : 0;
                int preceivedIndex = correctIndex - 1 >= 0 ? correctIndex - 1 : 7;
                int furtherIndex = nextIndex + 1 < 8 ? nextIndex + 1 : 0;
                // A midpoint's cursor is chosen from the edges beside its own, by the same tests
                // MoveHandleTo applies to slanted edges. A vertical neighbour gives north-south, a
                // horizontal one east-west, and neither gives the polyline handle cursor. On the
                // default U, handle 13 has the vertical neighbour 3–4 and shows SizeNS.
                if (handleNumber > 8)
                {
                    if (points[preceivedIndex].X == points[correctIndex].X || points[nextIndex].X == points[furtherIndex].X)
                        return Cursors.SizeNS;
                    else if (points[preceivedIndex].Y == points[correctIndex].Y || points[nextIndex].Y == points[furtherIndex].Y)
                        return Cursors.SizeWE;
                    else
                        return GraphicsPolyLine.handleCursor;
                }
                else {
                    // Vertex handles show the polyline handle cursor while Shift is held,
                    // otherwise the move-all cursor.
                    if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
                        return GraphicsPolyLine.handleCursor;
                    else
                        return Cursors.SizeAll;
                }
            }


        }
    }
}
