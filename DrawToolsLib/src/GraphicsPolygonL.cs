/*
 * Defines an L-shaped polygon with exactly six corners, built as one closed path figure: its start
 * point is the first corner and its five line segments hold the rest. Handles 1–6 are the corners.
 * Handles 7–12 are the midpoints of the six edges, where edge k runs from corner k to the next
 * corner and the last edge wraps back to the first. Dragging a handle rewrites the path figure
 * directly, then calls MakePoints and redraws. In the default move mode, neighbouring corners
 * follow the drag so that horizontal and vertical edges stay horizontal and vertical.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;

namespace DrawToolsLib
{
	public class GraphicsPolygonL : GraphicsPolyLine
	{
		/// <summary>
		/// Initializes a new instance of the GraphicsPolygonL class.
		/// </summary>
		/// <param name="points">Array of points that defines the polygon.</param>
		/// <param name="lineWidth">Line width (pen size) used to draw an object.</param>
		/// <param name="objectColor">Color of an object.</param>
		/// <param name="actualScale">Scale in which an object is drawn.</param>
		public GraphicsPolygonL(Point[] points, double lineWidth, Color objectColor, double actualScale)
		{
			Fill(points, lineWidth, objectColor, actualScale);
		}
		public GraphicsPolygonL(double slabWidth, double slabHeight, 
								int variant )
		{
			Point[] points= null;
			// Each variant lists the six corners of a w×h rectangle with one w/2 by h/2 quarter
			// removed (y grows downward). The default case cuts the bottom-right quarter, 1 the
			// top-right, 2 the top-left and 3 the bottom-left. For example, 400×200 with the
			// default case gives the same corners as the parameterless constructor.
			switch (variant)
			{
				case (1):
					points = new Point[] {
						new Point(0, slabHeight),
						new Point(0,0), new Point(slabWidth * 0.5,0),
						new Point(slabWidth*0.5,slabHeight * 0.5),
						new Point(slabWidth, slabHeight * 0.5),
						new Point(slabWidth, slabHeight)
					};
				break;
				case (2):
					points = new Point[] {
						new Point(slabWidth, slabHeight),
						new Point(0,slabHeight),
						new Point(0, slabHeight * 0.5), new Point(slabWidth * 0.5, slabHeight*0.5),
						new Point(slabWidth *0.5, 0), new Point(slabWidth,0)
					};
				break;
				case (3):
					points = new Point[] {
						new Point(slabWidth, 0),
						new Point(slabWidth, slabHeight),
						new Point(slabWidth *0.5,slabHeight), new Point(slabWidth *0.5,slabHeight * 0.5),
						new Point(0, slabHeight*0.5),
						new Point(0,0)
					};
				break;
				default:
					points = new Point[] {
						new Point(0, 0), new Point(slabWidth, 0),
						new Point(slabWidth,slabHeight * 0.5),
						new Point(slabWidth*0.5, slabHeight * 0.5),
						new Point(slabWidth*0.5,slabHeight),
						new Point(0, slabHeight)
					};
					break;
			}
			Fill(points, 1.0, Colors.Black, 1.0);
		}

			/// <summary>
			/// Initializes a new instance of the GraphicsPolygonL class.
			/// </summary>
		public GraphicsPolygonL() : this( new Point[] {
				new Point(0, 0), new Point(400,0), new Point(400,100),
				new Point(200,100), new Point(200,200), new Point(0,200)
			}, 1.0, Colors.Black, 1.0)
		{
		}
		/// <summary>
		/// Makes the geometry from points.
		/// </summary>
		/// <param name="points">Array of points.</param>
		protected override void MakeGeometryFromPoints(ref Point[] points)
		{
			if (points == null)
			{
				points = new Point[] {
						new Point(0, 0), new Point(100,0), new Point(100,30),
						new Point(50,30), new Point(50,50), new Point(0,50) };
			}
			// Create a figure and set it to the figure collection
			PathFigure myPathFigure;

			myPathFigure = new PathFigure();
			if( points.Length >= 1 )
				myPathFigure.StartPoint = points[0];

			// The loop reads points[1] to points[5], so the array must hold at least six points,
			// and only the first six are used.
			for (int i = 1; i < 6; ++i)
			{
				LineSegment l = new LineSegment(points[i], true);
				l.IsSmoothJoin = true;
				myPathFigure.Segments.Add(l);
			}

			pathGeometry = new PathGeometry();
			pathGeometry.Figures.Add(myPathFigure);
			// Closing the figure draws the sixth edge back to points[0], which is why only five
			// segments are stored.
			pathGeometry.Figures[0].IsClosed = true;
			MakePoints();
		}

		/// <summary>
		/// Gets a number of handles that defines an object.
		/// </summary>
		public override int HandleCount
		{
			// Six corners plus six edge midpoints.
			get { return 12; }
		}

		public override PropertiesGraphicsBase CreateSerializedObject()
		{
			return new PropertiesGraphicsPolygonL(this);
		}

		/// <summary>
		/// Returns a handle position: the corner points first, then the
		/// mid points of the edges.
		/// </summary>
		public override Point GetHandle(int handleNumber)
		{
			// Numbers below 1 or above 12 fall back to the first corner. Any number beyond
			// points.Length is treated as an edge midpoint; for example, handle 7 of the default
			// shape averages (0,0) and (400,0) to give (200,0).
			if (handleNumber < 1)
				handleNumber = 1;
			if( handleNumber > 12)
				handleNumber = 1;
			else if (handleNumber > (points.Length))
			{
				Point pt = new Point();
				pt.X = 0.0; pt.Y = 0.0;
				switch (handleNumber)
				{
					case (7):
						pt.X = (points[0].X + points[1].X) / 2;
						pt.Y = (points[0].Y + points[1].Y) / 2;
						break;
					case (8):
						pt.X = (points[1].X + points[2].X) / 2;
						pt.Y = (points[1].Y + points[2].Y) / 2;
						break;
					case (9):
						pt.X = (points[2].X + points[3].X) / 2;
						pt.Y = (points[2].Y + points[3].Y) / 2;
						break;
					case (10):
						pt.X = (points[3].X + points[4].X) / 2;
						pt.Y = (points[3].Y + points[4].Y) / 2;
						break;
					case (11):
						pt.X = (points[4].X + points[5].X) / 2;
						pt.Y = (points[4].Y + points[5].Y) / 2;
						break;
					case (12):
						pt.X = (points[5].X + points[0].X) / 2;
						pt.Y = (points[5].Y + points[0].Y) / 2;
						break;
				}
				return pt;
			}

			return points[handleNumber - 1];
		}

		/// <summary>
		/// Moves a handle to the new point.
		/// </summary>
		/// <param name="point">A new handle position.</param>
		/// <param name="handleNumber">A number of the handle to move.</param>
		public override void MoveHandleTo(Point point, int handleNumber, int option = 0)
		{
			// Out-of-range numbers are ignored. Corner 1 is the figure's StartPoint, and corner k
			// (2–6) is Segments[k-2].
			if( handleNumber > 12 || handleNumber < 1)
				return;

			// Move
			if (handleNumber == 1)
				pathGeometry.Figures[0].StartPoint = point;
			else if( handleNumber < 7)
				((LineSegment)pathGeometry.Figures[0].Segments[handleNumber - 2]).Point = point;

			// Midpoint handles always take this branch, because the block above moves only
			// corners. With a nonzero option, a dragged corner moves alone.
			if (option == 0 || handleNumber > 6 )
			{
				// move adjacent points
				Point pt;
				// handle 6 - last pt
				// handle 12 - first pt
				int first = handleNumber;
				// The first pass adjusts points[first], the far end of the edge leaving the
				// dragged corner; for a midpoint handle it is the end of the dragged edge. second
				// is the other end of that edge.
				int second = handleNumber-1;
				if (handleNumber == 6)
					first = 0;
				if (handleNumber > 6)
				{
					first = handleNumber - 6;
					second = handleNumber - 7;
					if (first > 5)
						first = 0;
				}
				pt = points[first];

				// For a horizontal edge, the neighbour keeps its X and takes the new Y; for a
				// vertical edge, it keeps its Y and takes the new X, so the edge stays
				// axis-parallel.
				if (points[second].Y == points[first].Y)
				{
					pt.Y = point.Y;
				}
				else if (points[second].X == points[first].X)
				{
					pt.X = point.X;
				}
				else
				{
					// Only midpoint handles move a diagonal edge, shifting the end by the
					// pointer's offset from the edge's midpoint. The shift is limited to Y or to X
					// when a neighbouring edge is vertical or horizontal.
					if ( handleNumber > 6 )
					{
						double diffX = point.X - (points[second].X + points[first].X) / 2;
						double diffY = point.Y - (points[second].Y + points[first].Y) / 2;
						int next = second - 1 > 0 ? second - 1 : 5;
						int prev = first + 1 < 6 ? first + 1 : 0;

						if (points[next].X == points[second].X || points[first].X == points[prev].X )
						{
							pt.Y += diffY;
						}
						else if (points[next].Y == points[second].Y || points[first].Y == points[prev].Y )
						{
							pt.X += diffX;
						}
						else
						{
							pt.X += diffX;
							pt.Y += diffY;
						}
					}
				}

				// points[0] lives in StartPoint, and every other points[i] lives in Segments[i-1].
				if (handleNumber == 6 || handleNumber == 12 )
					pathGeometry.Figures[0].StartPoint = pt;
				else
					((LineSegment)pathGeometry.Figures[0].Segments[second]).Point = pt;

				// handle 1 - first pt
				// handle 7 - first pt
				 first = handleNumber - 1;
				// The second pass adjusts the corner before the dragged one, or the start of the
				// dragged edge; for handle 1 it wraps to points[5].
				second = handleNumber-2;
				if (handleNumber == 1)
					second = 5;
				if (handleNumber > 6)
				{
					first = handleNumber - 6;
					second = handleNumber - 7;
					if (first > 5)
						first = 0;
				}
				pt = points[second];
				if (points[second].Y == points[first].Y)
				{
					pt.Y = point.Y;
				}
				else if (points[second].X == points[first].X)
				{
					pt.X = point.X;
				}
				else
				{
					if (handleNumber > 6)
					{
						double diffX = point.X - (points[second].X + points[first].X)/2;
						double diffY = point.Y - (points[second].Y + points[first].Y)/2;
						int next = second - 1 > 0 ? second - 1 : 5;
						int prev = first + 1 < 6 ? first+1 : 0;

					if (points[next].X == points[second].X || points[first].X == points[prev].X)
					{
						pt.Y += diffY;
					}
					else if (points[next].Y == points[second].Y || points[first].Y == points[prev].Y)
					{
						pt.X += diffX;
					}
					else
					{
						pt.X += diffX;
						pt.Y += diffY;
					}
				}
				}
				// For example, dragging handle 3 of the default L from (400,100) to (420,120)
				// makes the first pass move points[3] to (200,120) and this pass move points[1] to
				// (420,0), so the L keeps its right angles.
				if (handleNumber == 1)
				{
					((LineSegment)pathGeometry.Figures[0].Segments[4]).Point = pt;
				}
				else if (handleNumber == 2 || handleNumber == 7)
					pathGeometry.Figures[0].StartPoint = pt;
				else
					((LineSegment)pathGeometry.Figures[0].Segments[second-1]).Point = pt;
			}

			MakePoints();

			// Refresh drawing
			RefreshDrawing();
		}

		public override Cursor GetHandleCursor(int handleNumber)
		{
			if (handleNumber > 12 || handleNumber < 1)
				return HelperFunctions.DefaultCursor;
			else
			{
				// For midpoint handles, first and second are the two ends of the edge, while prev
				// and next are the corners on either side of it.
				int first = handleNumber > 6 ? handleNumber - 7 : handleNumber - 1;
				int second = first + 1 < 6 ? first + 1 : 0;
				int prev = first - 1 > 0 ? first - 1 : 5;
				int next = second + 1 < 6 ? second + 1 : 0;

				// A midpoint cursor shows SizeNS when a neighbouring edge is vertical and SizeWE
				// when one is horizontal. Corner handles show the polyline handle cursor while
				// Shift is held, and SizeAll otherwise.
				if (handleNumber > 6)
				{
					if (points[prev].X == points[first].X || points[second].X == points[next].X)
						return Cursors.SizeNS;
					else if (points[prev].Y == points[first].Y || points[second].Y == points[next].Y)
						return Cursors.SizeWE;
					else
						return GraphicsPolyLine.handleCursor;
				}
				else
				{
					// Resizing only;
					if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
						return GraphicsPolyLine.handleCursor;
					else
						return Cursors.SizeAll;
				}
			}
		}
	}
}
