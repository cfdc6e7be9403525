using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Xml.Linq;

namespace DrawToolsLib
{
	/// <summary>
	/// Dimension drawn between lineStart and lineEnd. It has a line running past both ends by
	/// dDimExt, a tick across each end, a dot on each measured point and the length as text near
	/// the middle. If Start equals End the direction has no length, and normalizing it puts NaN
	/// into every derived point.
	/// </summary>
	public class GraphicsDimLineBase : GraphicsBase
	{
		protected Point lineStart;
		protected Point lineEnd;
		protected Point lineLocation;
		/// <summary>
		/// Used as the overshoot past each end and as the tick length on one side of the line. The
		/// other side of each tick is twice as long.
		/// </summary>
		protected double dDimExt = 5.0;
		protected double dDotSize = 1.5;
		protected double dTextSize = 12.0;
		// Create a typeface:
		protected Typeface typeface = new Typeface(
			new FontFamily(Properties.Settings.Default.DefaultFontFamily),
			FontStyles.Normal,
			FontWeights.Normal, FontStretches.Normal);

		/// <summary>
		/// Initializes a new instance of the GraphicsDimLineBase class.
		/// </summary>
		/// <param name="start">Coordinates of the line start point.</param>
		/// <param name="end">Coordinates of the line end point.</param>
		/// <param name="location">Location of the dimension line.</param>
		/// <param name="lineWidth">Line width (pen size) used to draw an objects.</param>
		/// <param name="objectColor">Color of an object.</param>
		/// <param name="actualScale">Scale in which an object is drawn.</param>
		public GraphicsDimLineBase(
			Point start,
			Point end,
			Point location,
			double lineWidth,
			Color objectColor,
			double actualScale)
		{
			lineStart = start;
			lineEnd = end;
			lineLocation = location;
			graphicsLineWidth = lineWidth;
			graphicsObjectColor = objectColor;
			graphicsActualScale = actualScale;
		}

		/// <summary>
		/// Initializes a new instance of the GraphicsDimLineBase class.
		/// </summary>
		public GraphicsDimLineBase() : this(
			new Point(0, 0), new Point(100, 100), new Point(100, 100),
			1.0, Colors.Black, 1.0)
		{
		}

		/// <summary>
		/// Gets or sets the start point of the line.
		/// </summary>
		public Point Start { get { return lineStart; } set { lineStart = value; } }

		/// <summary>
		///  Gets or sets the end point of the line.
		/// </summary>
		public Point End { get { return lineEnd; } set { lineEnd = value; } }

		/// <summary>
		/// Gets or sets the location of the line.
		/// </summary>
		public Point Location { get { return lineLocation; } set { lineLocation = value; } }
		/// <summary>
		/// Gets or sets the text size.
		/// </summary>
		public double TextSize { get { return dTextSize; } set { dTextSize = value; } }

		/// <summary>
		/// Gets or sets the length of the dimension extensions.
		/// </summary>
		public double DimExt { get { return dDimExt; } set { dDimExt = value; } }

		/// <summary>
		/// Gets or sets the dot size.
		/// </summary>
		public double DotSize { get { return dDotSize; } set { dDotSize = value; } }

		/// <summary>
		///  Gets the start point of the line.
		/// </summary>
		public Point StartEx {
			get
			{ 
				Point pt = new Point(lineStart.X, lineStart.Y);
				// Steps back along the line direction: start (0,0), end (100,0) and dDimExt 5 give
				// (-5,0).
				pt -= Vec * dDimExt;

				return pt;
			}
		}

		/// <summary>
		///  Gets the end point of the line.
		/// </summary>
		public Point EndEx {
			get {
				Point pt = new Point(lineEnd.X, lineEnd.Y);
				// With the same values this gives (105,0).
				pt += Vec * dDimExt;

				return pt;
			}
		}

		/// <summary>
		///  Gets the start point 1 of the line.
		/// </summary>
		public Point StartEx1 {
			get {

				Point pt = new Point(lineStart.X, lineStart.Y);
				// Ticks run across the line, dDimExt to one side and 2 * dDimExt to the other.
				// Start (0,0) with LotVec (0,1) gives a tick from (0,-5) to (0,10).
				pt -= LotVec * dDimExt;

				return pt;
			}
		}

		/// <summary>
		///  Gets the start point 2 of the line.
		/// </summary>
		public Point StartEx2 {
			get {

				Point pt = new Point(lineStart.X, lineStart.Y);
				pt += LotVec * dDimExt * 2.0;

				return pt;
			}
		}

		/// <summary>
		///  Gets the end point 1 of the line.
		/// </summary>
		public Point EndEx1 {
			get {

				Point pt = new Point(lineEnd.X, lineEnd.Y);
				pt -= LotVec * dDimExt;

				return pt;
			}
		}

		/// <summary>
		///  Gets the end point 2 of the line.
		/// </summary>
		public Point EndEx2 {
			get {

				Point pt = new Point(lineEnd.X, lineEnd.Y);
				pt += LotVec * dDimExt * 2.0;

				return pt;
			}
		}

		/// <summary>
		///  Gets the line's length.
		/// </summary>
		public double Dist {
			get {
				// Length of the measured segment only, without the overshoots: (0,0) to (100,100)
				// gives 141.42.
				return Math.Sqrt(Math.Pow(lineEnd.X - lineStart.X, 2.0) + Math.Pow(lineEnd.Y - lineStart.Y, 2.0));
			}
		}

		public string DistStr { get {

				// One decimal with the current culture's decimal separator, so 141.42 becomes
				// "141.4". The InvariantCulture later passed to FormattedText does not change this
				// string.
				return Dist.ToString("F1");

			} }

		/// <summary>
		///  Gets the normalized Vector.
		/// </summary>
		public Vector Vec {
			get {

				Vector pt = new Vector(lineEnd.X - lineStart.X, lineEnd.Y - lineStart.Y);
				pt.Normalize();
				return pt;
			}
		}

		/// <summary>
		///  Gets the normalized normal Vector.
		/// </summary>
		public Vector LotVec
		{
			get
			{

				Vector pt = new Vector(lineEnd.X - lineStart.X, lineEnd.Y - lineStart.Y);
				pt.Normalize();

				// A +90 degree RotateTransform maps (x, y) to (-y, x). A line along +X therefore
				// gets (0,1), which points down on screen because the WPF Y axis grows downward.
				RotateTransform transform = new RotateTransform(90.0);
				pt *= transform.Value;
				pt.Normalize();
				return pt;
			}
		}

		/// <summary>
		///  Gets the mid point.
		/// </summary>
		public Point MidPt
		{
			get
			{
				Vector v = new Vector(lineEnd.X - lineStart.X, lineEnd.Y - lineStart.Y);
				v = Vector.Divide(v, 2);
				Point midpoint = new Point();
				midpoint = Vector.Add(v, lineStart);

				return midpoint;
			}
		}

		/// <summary>
		///  Gets the angle.
		/// </summary>
		public double Angle
		{
			get
			{
				Vector v = new Vector(lineEnd.X - lineStart.X, lineEnd.Y - lineStart.Y);
				// Only the direction of the reference vector matters. AngleBetween returns signed
				// degrees in (-180, 180], so a line from (0,0) to (0,100) gives 90.
				Vector ax = new Vector(10, 0);
				double ang = Vector.AngleBetween(ax, v);

				return ang;
			}
		}

		/// <summary>
		///  Gets the transforms.
		/// </summary>
		public TransformGroup TransGroup
		{
			get
			{
				// The text is rotated about MidPt so it runs along the line, then shifted against
				// LotVec by dTextSize/2 + 1 (7 units for size 12). Children apply in order, so the
				// shift stays perpendicular to the line in world coordinates.
				RotateTransform ta = new RotateTransform(Angle, MidPt.X, MidPt.Y);
				Vector trans = LotVec * (dTextSize/2 + 1);
				trans.Negate();
				TranslateTransform tt = new TranslateTransform(trans.X, trans.Y);

				TransformGroup group = new TransformGroup();
				group.Children.Add(ta);
				group.Children.Add(tt);
				return group;
			}
		}
		/// <summary>
		/// Draws the line.
		/// </summary>
		/// <param name="drawingContext">Drawing context to draw the line on.</param>
		public override void Draw(DrawingContext drawingContext)
		{
			if (drawingContext == null)
			{
				throw new ArgumentNullException("drawingContext");
			}

			drawingContext.DrawLine(new Pen(new SolidColorBrush(ObjectColor), ActualLineWidth),
						StartEx, EndEx);

			drawingContext.DrawLine(new Pen(new SolidColorBrush(ObjectColor), ActualLineWidth),
						StartEx1, StartEx2);

			drawingContext.DrawLine(new Pen(new SolidColorBrush(ObjectColor), ActualLineWidth),
						EndEx1, EndEx2);

			// Draw line points aka dots
			drawingContext.DrawEllipse(new SolidColorBrush(ObjectColor),
							new Pen(new SolidColorBrush(ObjectColor), ActualLineWidth),
							lineStart, dDotSize, dDotSize);
			drawingContext.DrawEllipse(new SolidColorBrush(ObjectColor),
						new Pen(new SolidColorBrush(ObjectColor), ActualLineWidth),
						lineEnd, dDotSize, dDotSize);

			FormattedText formatedStr = new FormattedText(DistStr, System.Globalization.CultureInfo.InvariantCulture,
				FlowDirection.LeftToRight, typeface, dTextSize, new SolidColorBrush(ObjectColor));

			double textWidth = formatedStr.Width + 2; // 1px empty area around
			// Only the top-left corner is read. It centres the text horizontally on MidPt and puts
			// its top dTextSize + 2 above it, before the rotation.
			Rect r = new Rect(MidPt.X - textWidth / 2, MidPt.Y - (dTextSize + 2), textWidth + 2, dTextSize + 2);

			drawingContext.PushTransform(TransGroup);
			drawingContext.DrawText(formatedStr, new Point(r.Left, r.Top));
			// Each PushTransform needs this Pop, or the base drawing and anything drawn later on
			// this context would be rotated too.
			drawingContext.Pop();

			base.Draw(drawingContext);
		}

		/// <summary>
		/// Determines whether a line contains the specified point.
		/// </summary>
		/// <param name="point">Point to check.</param>
		/// <returns>True, if an object contains the specified point.</returns>
		public override bool Contains( Point point )
		{
			LineGeometry geometry = new LineGeometry(lineStart, lineEnd);
			// Hit testing uses only the segment between the measured points, widened to
			// LineHitTestWidth. The overshoots, ticks and text do not count.
			return geometry.StrokeContains(new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, LineHitTestWidth), point);
		}

		/// <summary>
		/// Creates an object that contains only information describing an object.
		/// It can be serialized to XML file.
		/// </summary>
		/// <returns>Object that contains only information describing an object.</returns>
		public override PropertiesGraphicsBase CreateSerializedObject()
		{ 
			return new PropertiesGraphicsDimLineBase(this);
		}

		/// <summary>
		/// Gets a number of handles that defines an object.
		/// </summary>
		public override int BasicHandleCount
		{
			get { return 2; }
		}

		/// <summary>
		/// Gets a number of handles that defines an object with Move Handle i.e.
		/// location handle.
		/// </summary>
		public override int HandleCount
		{
			// Handle 3 is the midpoint handle that moves the line sideways.
			get { return 2+1; }
		}

		/// <summary>
		/// Returns a handle position in the local logical coordinate system.
		/// </summary>
		/// <param name="handleNumber">Number that identifies the handle.</param>
		public override Point GetHandle( int handleNumber )
		{
			// Any number other than 1 or 2 yields the midpoint.
			if (handleNumber == 1)
				return lineStart;
			else if (handleNumber == 2)
				return lineEnd;
			else
				return MidPt;
		}

		/// <summary>
		/// Hit test.
		/// Return value: -1 - no hit
		///                0 - hit anywhere
		///                1 - hit on handle number 1, and so on...
		/// </summary>
		/// <param name="point">Point to perform hit test on.</param>
		public override int MakeHitTest(Point point)
		{
			// Hit test for handles works only if an object is selected
			if (IsSelected)
			{
				// Check point hits on handle
				for (int i = 1; i <= HandleCount; i++)
				{
					// Handles are tested in order, so where an end handle overlaps the midpoint
					// handle on a short line, 1 or 2 wins.
					if (GetHandleRectangle(i).Contains(point))
						return i;
				}
			}

			// Check point hits on object
			if (Contains( point ))
				return 0;

			// Missed hit test
			return -1;
		}

		/// <summary>
		/// Determines whether an object intersects the specified rectangle.
		/// </summary>
		/// <param name="rectangle">Rectangle to check.</param>
		/// <returns>True, if an object intersects the rectangle.</returns>
		public override bool IntersectsWith( Rect rectangle )
		{
			RectangleGeometry rg = new RectangleGeometry(rectangle);
			// Create the line geometry
			LineGeometry lg = new LineGeometry(lineStart, lineEnd);
			// Widen it to pen size
			PathGeometry pg2 = lg.GetWidenedPathGeometry(new Pen(Brushes.Black, LineHitTestWidth));
			// Make their combined geometry
			PathGeometry cg = Geometry.Combine(rg, pg2, GeometryCombineMode.Intersect, null);
			// Is there any intersection with rectangle?
			return (cg.IsEmpty() == false);
		}

		/// <summary>
		/// Gets a cursor for the handle.
		/// </summary>
		/// <param name="handleNumber">Number that identifies the handle.</param>
		/// <returns>Cursor object.</returns>
		public override Cursor GetHandleCursor( int handleNumber )
		{
			switch (handleNumber)
			{
				case 1:
				case 2:
				case 3:
					return Cursors.SizeAll;
				default:
					return HelperFunctions.DefaultCursor;
			}
		}

		/// <summary>
		/// Moves a handle to the new coordinates.
		/// </summary>
		/// <param name="point">New position (coordinates) of the handle.</param>
		/// <param name="handleNumber">Number that identifies the handle.</param>
		public override void MoveHandleTo(Point point, int handleNumber, int option = 0)
		{
			if (handleNumber == 1)
				lineStart = point;
			else if (handleNumber == 2)
				lineEnd = point;
			else
			{
				// calc new line vector based on the mouse position
				Vector v = new Vector(point.X- MidPt.X, point.Y- MidPt.Y);

				// Vector of the line - hypotenuse
				Vector vl = new Vector(lineEnd.X - lineStart.X, lineEnd.Y - lineStart.Y);

				// calc angle between old and new vector
				double ang = Vector.AngleBetween(v, vl);

				// calc length of the right angle triangle 
				// sin = opposite / hypotenuse
				// opposite = sin * hypotenuse
				double len = Math.Sin(Math.PI*ang/180.0) * v.Length;

				// len is the signed distance of the mouse from the line, measured along the
				// normal; movement along the line is ignored. Dragging (0,0)-(100,0) by its
				// midpoint to (80,10) gives v = (30,10), angle -18.43 and len = -10. Both ends
				// move to y = 10, and length and direction stay unchanged.
				Vector trans = LotVec * len;

				// Both ends shift by the same vector, so the new midpoint lies on the normal
				// through the old one.
				lineStart -= trans;
				lineEnd -= trans;
			}
			// Refresh drawing
			RefreshDrawing();
		}

		/// <summary>
		/// Moves a shape for the new distance.
		/// </summary>
		/// <param name="deltaX">Distance to move in X direction.</param>
		/// <param name="deltaY">Distance to move in Y direction</param>
		public override void Move(double deltaX, double deltaY)
		{
			lineStart.X += deltaX;
			lineStart.Y += deltaY;

			lineEnd.X += deltaX;
			lineEnd.Y += deltaY;

			// Refresh drawing
			RefreshDrawing();
		}

		/// <summary>
		/// Gets a shape's bounding rectangle expressed in the logical units.
		/// </summary>
		public override Rect GetBoundingRectangle()
		{
			return new Rect(lineStart, lineEnd);
		}

		/// <summary>
		/// Gets the object's dimension values.
		/// </summary>
		public override void getDimPointsX(ref System.Collections.Generic.List<double> dimXArr) 
		{
			// start the array new
			dimXArr.Clear();

			// The caller's list is cleared first, so afterwards it holds exactly the two X values,
			// start first.
			dimXArr.Add(lineStart.X);
			dimXArr.Add(lineEnd.X);
		}

		/// <summary>
		/// Gets the object's dimension values.
		/// </summary>
		public override void getDimPointsY(ref System.Collections.Generic.List<double> dimYArr) 
		{
			// start the array new
			dimYArr.Clear();

			dimYArr.Add(lineStart.Y);
			dimYArr.Add(lineEnd.Y);
		}

		public override void ResizePanelRect(double dB, double dH) 
		{
		}

		/// <summary>
		/// Write geometry to xml file.
		/// </summary>
		protected override void ExportGeometry(XElement xParent)
		{
		}
	}
}
