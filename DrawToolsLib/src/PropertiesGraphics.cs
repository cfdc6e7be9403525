/*
 * Converts drawing graphics into plain property objects that XmlSerializer can write and read, and
 * turns those objects back into graphics. Each Properties class copies the shared fields through
 * the base constructor and then copies its own geometry. The parameterless constructors give the
 * serializer an empty object, and it fills the properties afterwards. CreateGraphics builds a new
 * graphic from the stored geometry, width and parsed colour, with a constant last argument of 1.0,
 * and then Restore puts the id and category back. SerializationHelper lists every concrete
 * subclass so that the serializer can tell the elements of the Graphics array apart.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;

namespace DrawToolsLib
{
    /// <summary>
    /// XML-serialisable description of one graphic: id, style, category as Shape ("Panel",
    /// "Opening", "Strenthening", "DimLine") and bounding box. CreateGraphics rebuilds the graphic.
    /// </summary>
    public abstract class PropertiesGraphicsBase
    {
        /// <summary>
        /// The position in this array is the graphic category number, and entry 0 is the name
        /// written for category 0 or any out-of-range value. The order must stay fixed, because
        /// Restore maps names back to positions.
        /// </summary>
        private static readonly string[] shapes = { "Graphic", "Panel", "Opening", "Strenthening", "DimLine" };

        public int ID { get; set; }
        public double LineWidth { get; set; }
        /// <summary>
        /// Colour as "#AARRGGBB".
        /// </summary>
        public string ObjectColor { get; set; }
        public string Shape { get; set; }
        public double BB_Left { get; set; }
        public double BB_Top { get; set; }
        public double BB_Width { get; set; }
        public double BB_Height { get; set; }

        protected PropertiesGraphicsBase()
        {
            // Default for a bare instance; the serializer overwrites it when the element carries
            // ObjectColor.
            ObjectColor = Colors.Black.ToString();
        }

        protected PropertiesGraphicsBase(GraphicsBase graphic)
        {
            ID = graphic.Id;
            LineWidth = graphic.LineWidth;
            // Kept as text so that it round-trips through the Color property below.
            ObjectColor = graphic.ObjectColor.ToString();
            int cat = graphic.GetGraphicCat();
            // Example: category 3 stores "Strenthening", while 0, a negative value or 5 and above
            // store "Graphic".
            Shape = shapes[cat > 0 && cat < shapes.Length ? cat : 0];
            // Stored only for the XML output; nothing in CreateGraphics or Restore reads it back.
            Rect bb = graphic.GetBoundingRectangle();
            BB_Left = bb.Left;
            BB_Top = bb.Top;
            BB_Width = bb.Width;
            BB_Height = bb.Height;
        }

        protected Color Color
        {
            // Parses the stored text on every read, so an unrecognised string raises an exception
            // here and therefore in CreateGraphics.
            get { return (Color)ColorConverter.ConvertFromString(ObjectColor); }
        }

        /// <summary>
        /// A new graphic as described here.
        /// </summary>
        public abstract GraphicsBase CreateGraphics();

        /// <summary>
        /// Gives the rebuilt graphic its id and category back.
        /// </summary>
        protected GraphicsBase Restore(GraphicsBase graphic)
        {
            graphic.Id = ID;
            // Reverse lookup of the name: "Graphic" gives 0, and a name not in the array gives -1,
            // which goes to SetGraphicCat unchanged.
            int cat = Array.IndexOf(shapes, Shape);
            // Index 4 is the dimension line, which is set through the ToolType overload instead of
            // the integer one.
            if (cat == 4)
                graphic.SetGraphicCat(ToolType.DimLine);
            else
                graphic.SetGraphicCat(cat);
            return graphic;
        }
    }

    /// <summary>
    /// A GraphicsPolyLine: its corner points, rounded to 4 decimals so that they are written
    /// without exponent (OBDETIA.Project Graphic.GetPanelVertexes reads them back).
    /// </summary>
    public class PropertiesGraphicsPolyLine : PropertiesGraphicsBase
    {
        public Point[] Points { get; set; }

        public PropertiesGraphicsPolyLine()
        {
            // Empty rather than null, so an element read without points still yields a usable
            // array.
            Points = new Point[0];
        }

        public PropertiesGraphicsPolyLine(GraphicsPolyLine graphic) : base(graphic)
        {
            // Example: 12.345678 is stored as 12.3457.
            Points = graphic.Points.Select(p => new Point(Math.Round(p.X, 4), Math.Round(p.Y, 4))).ToArray();
        }

        public override GraphicsBase CreateGraphics()
        {
            return Restore(new GraphicsPolyLine(Points, LineWidth, Color, 1.0));
        }
    }

    /// <summary>
    /// Stores the same data as the polyline and differs only in the graphic type that
    /// CreateGraphics builds, a pattern the other polygon classes repeat.
    /// </summary>
    public class PropertiesGraphicsPolygonR : PropertiesGraphicsPolyLine
    {
        public PropertiesGraphicsPolygonR()
        {
        }

        public PropertiesGraphicsPolygonR(GraphicsPolygonR graphic) : base(graphic)
        {
        }

        public override GraphicsBase CreateGraphics()
        {
            return Restore(new GraphicsPolygonR(Points, LineWidth, Color, 1.0));
        }
    }

    public class PropertiesGraphicsPolygonL : PropertiesGraphicsPolyLine
    {
        public PropertiesGraphicsPolygonL()
        {
        }

        public PropertiesGraphicsPolygonL(GraphicsPolygonL graphic) : base(graphic)
        {
        }

        public override GraphicsBase CreateGraphics()
        {
            return Restore(new GraphicsPolygonL(Points, LineWidth, Color, 1.0));
        }
    }

    public class PropertiesGraphicsPolygonT : PropertiesGraphicsPolyLine
    {
        public PropertiesGraphicsPolygonT()
        {
        }

        public PropertiesGraphicsPolygonT(GraphicsPolygonT graphic) : base(graphic)
        {
        }

        public override GraphicsBase CreateGraphics()
        {
            return Restore(new GraphicsPolygonT(Points, LineWidth, Color, 1.0));
        }
    }

    public class PropertiesGraphicsPolygonU : PropertiesGraphicsPolyLine
    {
        public PropertiesGraphicsPolygonU()
        {
        }

        public PropertiesGraphicsPolygonU(GraphicsPolygonU graphic) : base(graphic)
        {
        }

        public override GraphicsBase CreateGraphics()
        {
            return Restore(new GraphicsPolygonU(Points, LineWidth, Color, 1.0));
        }
    }

    /// <summary>
    /// A dimension line: measured start and end and the location of the line.
    /// </summary>
    public class PropertiesGraphicsDimLineBase : PropertiesGraphicsBase
    {
        public Point Start { get; set; }
        public Point End { get; set; }
        public Point Location { get; set; }

        public PropertiesGraphicsDimLineBase()
        {
        }

        public PropertiesGraphicsDimLineBase(GraphicsDimLineBase graphic) : base(graphic)
        {
            // The three points are copied unrounded, unlike the polyline points.
            Start = graphic.Start;
            End = graphic.End;
            Location = graphic.Location;
        }

        public override GraphicsBase CreateGraphics()
        {
            return Restore(new GraphicsDimLineBase(Start, End, Location, LineWidth, Color, 1.0));
        }
    }

    /// <summary>
    /// Root of DrawingCanvas.SaveAsString: &lt;Graphics&gt;&lt;Graphics&gt; one element per graphic
    /// &lt;/Graphics&gt;&lt;/Graphics&gt;, the layout OBDETIA.Project Graphic reads (root.Element("Graphics")).
    /// </summary>
    [XmlRoot("Graphics")]
    public class SerializationHelper
    {
        /// <summary>
        /// Each attribute lets the serializer read and write that subclass inside the array, so a
        /// Properties subclass that is not listed here cannot be serialised as part of Graphics.
        /// </summary>
        [XmlArrayItem(typeof(PropertiesGraphicsPolyLine))]
        [XmlArrayItem(typeof(PropertiesGraphicsPolygonR))]
        [XmlArrayItem(typeof(PropertiesGraphicsPolygonL))]
        [XmlArrayItem(typeof(PropertiesGraphicsPolygonT))]
        [XmlArrayItem(typeof(PropertiesGraphicsPolygonU))]
        [XmlArrayItem(typeof(PropertiesGraphicsDimLineBase))]
        public PropertiesGraphicsBase[] Graphics { get; set; }
    }
}
