/*
 * Appends XAML-style Line and Path elements to a caller-supplied parent XElement, as marker
 * symbols for a graphic whose graphicCat is 1. ExportGravityPt writes a small X centred on the
 * canvas gravity point. ExportAnchorVSymbol writes a cross offset from the bottom-left corner of
 * the panel graphic's bounding rectangle, extra strokes chosen by the type string, and that string
 * as outlined text. Both add nothing unless this visual's Parent is a DrawingCanvas that returns a
 * panel graphic.
 */
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using System.IO;
using DrawToolsLib.Properties;
using System.Xml.Linq;

namespace DrawToolsLib
{
    // Class GraphicsBase contains the properties, methods, and data of
    // a base graphic object. It is an abstract class

    public abstract partial class GraphicsBase : DrawingVisual
    {
        #region Polygon XML Export
        // export parameter gravity point
        public void ExportGravityPt(XElement xParent)
        {
            // Graphics of any other category return at once and add no elements.
            if (graphicCat != 1) return;
            DrawingCanvas draw = this.Parent as DrawingCanvas;
            if (draw != null)
            {
                // The panel graphic is only checked for null here, and its geometry is not used;
                // without a panel no marker is written.
                GraphicsBase par = draw.GetPanelGraphic();
                if (par == null) return;
                // With "." as the separator, 12.5 is written as "12.5" whatever the thread culture
                // is.
                NumberFormatInfo NumberFormat = new NumberFormatInfo();
                NumberFormat.NumberDecimalSeparator = ".";
                Point ppt = draw.GetGravityPoint();
                
                // Point is a struct, so each copy can be offset without moving ppt. For gravity
                // point (100,50) the lines run (97,47)-(103,53) and (97,53)-(103,47), the two
                // diagonals of a 6x6 square.
                Point x11 = ppt;
                Point x12 = ppt;
                Point x21 = ppt;
                Point x22 = ppt;
                x11.X -= 3.0;
                x11.Y -= 3.0;
                x12.X += 3.0;
                x12.Y += 3.0;
                x21.X -= 3.0;
                x21.Y += 3.0;
                x22.X += 3.0;
                x22.Y -= 3.0;

                // Color.ToString gives the stroke colour of handleBrush4 as a hex string.
                xParent.Add(new XElement("Line",
                                    new XAttribute("X1", x11.X.ToString(NumberFormat)),
                                    new XAttribute("Y1", x11.Y.ToString(NumberFormat)),
                                    new XAttribute("X2", x12.X.ToString(NumberFormat)),
                                    new XAttribute("Y2", x12.Y.ToString(NumberFormat)),
                                    new XAttribute("Stroke", handleBrush4.Color.ToString()),
                                    new XAttribute("StrokeThickness", "1.0")));
                xParent.Add(new XElement("Line",
                                    new XAttribute("X1", x21.X.ToString(NumberFormat)),
                                    new XAttribute("Y1", x21.Y.ToString(NumberFormat)),
                                    new XAttribute("X2", x22.X.ToString(NumberFormat)),
                                    new XAttribute("Y2", x22.Y.ToString(NumberFormat)),
                                    new XAttribute("Stroke", handleBrush4.Color.ToString()),
                                    new XAttribute("StrokeThickness", "1.0")));
            }
        }

        // export anchor view symbol
        public void ExportAnchorVSymbol(XElement xParent, Point pt, string sTyp)
        {
            if (graphicCat != 1) return;
            // The type string selects the extra strokes and becomes the label, so a null or empty
            // type writes nothing.
            if (sTyp == null || sTyp == "") return;
            DrawingCanvas draw = this.Parent as DrawingCanvas;
            if (draw != null)
            {
                GraphicsBase par = draw.GetPanelGraphic();
                if (par == null) return;
                // Positions are measured from the panel graphic's bounds, not from this graphic's
                // own bounds.
                Rect r = par.GetBoundingRectangle();

                Point ppt = r.BottomLeft;
                Point kpt = ppt;
                // pt is an offset from the bottom-left corner with Y pointing up, so Y is
                // subtracted in screen coordinates. For BottomLeft (10,200) and pt (30,40), kpt is
                // (40,160).
                kpt.X += pt.X;
                kpt.Y -= pt.Y;
                // DRAW_MARK
                Point x11 = kpt;
                Point x12 = kpt;
                Point x21 = kpt;
                Point x22 = kpt;
                // With kpt (40,160) the vertical stem runs from (40,135) to (40,170) and the
                // horizontal bar from (35,160) to (45,160).
                x11.Y -= 25.0;
                x12.Y += 10.0;
                x21.X -= 5.0;
                x22.X += 5.0;
                // y11 and y12 lie 5 left or right of the stem top and 5 above it, so with a top at
                // (40,135) they are (35,130) and (45,130). z11 and z12 span 20 units across the
                // top, from (30,135) to (50,135).
                Point y11 = x11;
                Point y12 = x11;
                y11.X -= 5.0;
                y12.X += 5.0;
                y11.Y -= 5.0;
                y12.Y -= 5.0;
                Point z11 = x11;
                Point z12 = x11;
                z11.X -= 10.0;
                z12.X += 10.0;

                NumberFormatInfo NumberFormat = new NumberFormatInfo();
                NumberFormat.NumberDecimalSeparator = ".";
                string lineWidh = "2.0";

                // Vertical stem, drawn for every non-empty type.
                xParent.Add(new XElement("Line",
                                    new XAttribute("X1", x11.X.ToString(NumberFormat)),
                                    new XAttribute("Y1", x11.Y.ToString(NumberFormat)),
                                    new XAttribute("X2", x12.X.ToString(NumberFormat)),
                                    new XAttribute("Y2", x12.Y.ToString(NumberFormat)),
                                    new XAttribute("Stroke", handleBrush5.Color.ToString()),
                                    new XAttribute("StrokeThickness", lineWidh)));

                // Horizontal cross bar through kpt.
                xParent.Add(new XElement("Line",
                                new XAttribute("X1", x21.X.ToString(NumberFormat)),
                                new XAttribute("Y1", x21.Y.ToString(NumberFormat)),
                                new XAttribute("X2", x22.X.ToString(NumberFormat)),
                                new XAttribute("Y2", x22.Y.ToString(NumberFormat)),
                                new XAttribute("Stroke", handleBrush5.Color.ToString()),
                                new XAttribute("StrokeThickness", lineWidh)));

                // Only these four exact strings add two short strokes rising from the stem top to
                // y11 and y12. Any other string, with a different case or spelling, gets no such
                // strokes.
                if (sTyp == "5Z" || sTyp == "5AZ" || sTyp == "5Z_SL30" || sTyp == "5AZ_SL30")
                {
                    xParent.Add(new XElement("Line",
                                    new XAttribute("X1", x11.X.ToString(NumberFormat)),
                                    new XAttribute("Y1", x11.Y.ToString(NumberFormat)),
                                    new XAttribute("X2", y11.X.ToString(NumberFormat)),
                                    new XAttribute("Y2", y11.Y.ToString(NumberFormat)),
                                    new XAttribute("Stroke", handleBrush5.Color.ToString()),
                                    new XAttribute("StrokeThickness", lineWidh)));
                    xParent.Add(new XElement("Line",
                                    new XAttribute("X1", x11.X.ToString(NumberFormat)),
                                    new XAttribute("Y1", x11.Y.ToString(NumberFormat)),
                                    new XAttribute("X2", y12.X.ToString(NumberFormat)),
                                    new XAttribute("Y2", y12.Y.ToString(NumberFormat)),
                                    new XAttribute("Stroke", handleBrush5.Color.ToString()),
                                    new XAttribute("StrokeThickness", lineWidh)));
                }
                // The "5AZ" strings meet both conditions, so they get the strokes above and this
                // bar across the stem top.
                if (sTyp == "5A" || sTyp == "5AZ" || sTyp == "5A_SL30" || sTyp == "5AZ_SL30")
                {
                    xParent.Add(new XElement("Line",
                                    new XAttribute("X1", z11.X.ToString(NumberFormat)),
                                    new XAttribute("Y1", z11.Y.ToString(NumberFormat)),
                                    new XAttribute("X2", z12.X.ToString(NumberFormat)),
                                    new XAttribute("Y2", z12.Y.ToString(NumberFormat)),
                                    new XAttribute("Stroke", handleBrush5.Color.ToString()),
                                    new XAttribute("StrokeThickness", lineWidh)));
                }

                // The label size follows dimtextscale; a scale of 1.5 gives 15.
                double FontSize = 10 * this.dimtextscale;
                Typeface tf = new Typeface(new FontFamily(Settings.Default.DefaultFontFamily),
                    FontStyles.Normal,
                    FontWeights.Normal,
                    FontStretches.Normal);
                FormattedText ft = new FormattedText(sTyp,
                            CultureInfo.InvariantCulture,
                            FlowDirection.LeftToRight,
                            tf,
                            FontSize,
                            handleBrush5);


                // The label box is the measured text width plus 2 by the font size plus 2.
                double hs = ft.Width + 2;
                double vs = FontSize + 2;

                // The box is centred under the stem's lower end. For text width 20, hs is 22 and
                // x12 is (40,170), so the box starts at (29,170).
                Rect tr = new Rect(x12.X - (hs / 2.0), x12.Y, hs, vs);

                double maxLineWidh = 0.1;

                // The label is written as glyph outlines in a Path, filled and stroked with the
                // colour of handleBrush5, not as a text element.
                XElement xg = new XElement("Path",
                                new XAttribute("StrokeThickness", maxLineWidh.ToString(NumberFormat)),
                                new XAttribute("StrokeDashArray", ""),
                                new XAttribute("StrokeDashCap", "Flat"),
                                new XAttribute("StrokeDashOffset", "0"),
                                new XAttribute("StrokeStartLineCap", "Flat"),
                                new XAttribute("StrokeEndLineCap", "Flat"),
                                new XAttribute("StrokeLineJoin", "Miter"),
                                new XAttribute("StrokeMiterLimit", "10"),
                                new XAttribute("Fill", handleBrush5.Color.ToString()),
                                new XAttribute("Stroke", handleBrush5.Color.ToString()));
                // The Path.Data property element is attached first and filled afterwards.
                XElement xsg = new XElement("Path.Data");
                xg.Add(xsg);
                // The glyph origin is placed at the top-left of the label box. ExportGeometryGroup
                // fills Path.Data only when the built geometry is a GeometryGroup; otherwise the
                // Path is added with Path.Data left empty.
                Geometry gr = ft.BuildGeometry(new Point(tr.Left, tr.Top));
                if (gr is GeometryGroup)
                    ExportGeometryGroup(xsg, gr as GeometryGroup);
                xParent.Add(xg);
            }
        }
        #endregion
    }
}
