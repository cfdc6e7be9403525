/*
 * Writes vector elements ("Line", "Path", "Ellipse") as XElements into a caller-supplied parent,
 * for anchor graphics placed on a panel. ExportAnchorHSymbol draws the marker symbols for one
 * anchor point, positioned from the panel's bottom-left corner. ExportAnchorDimensions writes a
 * set of X and Y dimensions from the panel edges to the anchor offsets held by the canvas. Both
 * methods act only when graphicCat is 1, the graphic's parent is a DrawingCanvas and that canvas
 * returns a panel graphic. The canvas counter nExportedDim is read and incremented by the
 * dimension export, so it is state shared between successive calls.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Xml.Linq;
using GeoLib;
using System.Windows.Annotations;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Globalization;
using System.Windows.Ink;
using System.IO;
using System.Windows.Media.Media3D;

namespace DrawToolsLib
{
    public abstract partial class GraphicsBase : DrawingVisual
    {
        /// <summary>
        /// Appends up to two markers for one point: at most one base marker chosen by the prefix of
        /// TypLD, then exactly one detail marker chosen by sTyp. The two if-chains are independent,
        /// so a matching TypLD adds its marker in addition to the sTyp shape. pt is measured from
        /// the panel's bottom-left corner with Y pointing up.
        /// </summary>
        public void ExportAnchorHSymbol(XElement xParent, System.Windows.Point pt, String sTyp, String TypLD)
        {
            // Only graphics with graphicCat 1 export a symbol; any other value returns without
            // adding to xParent.
            if (graphicCat != 1) return;
            // A null or empty sTyp returns before anything is written, so even a valid TypLD
            // produces no marker in that case.
            if (sTyp == null || sTyp=="") return;
            // The panel is reached through the parent canvas; a graphic whose parent is not a
            // DrawingCanvas writes nothing.
            DrawingCanvas dc = this.Parent as DrawingCanvas;
            if (dc != null)
            {
                GraphicsBase panel = dc.GetPanelGraphic();
                if (panel == null) return;
                Rect bounds = panel.GetBoundingRectangle();
                Point ptOrg = bounds.BottomLeft;
                // Y is subtracted because screen Y grows downward while pt counts upward from the
                // bottom edge; e.g. bottom-left (100, 500) and pt (30, 40) give ptOrg (130, 460).
                ptOrg.X += pt.X; ptOrg.Y -= pt.Y;
                Point pt1 = ptOrg;
                Point pt2 = pt1;
                // w sizes the spacer and dowel shapes; h is the half-width of the TypLD markers.
                double w = 5; double h = 4;
                // A fixed "." decimal separator makes every exported number, including
                // Rect.ToString output, independent of the current thread culture.
                NumberFormatInfo provider = new NumberFormatInfo();
                provider.NumberDecimalSeparator = ".";
                // TypLD must not be null here because its Length is read, and it must be longer
                // than 4 characters for any branch to match, so exactly "LD-A" matches none. This
                // test runs before the generic "LD-" test, so a TypLD starting with "LD-A" never
                // reaches the rectangle branch.
                if (TypLD.Length > 4 && TypLD.Substring(0, 4) == "LD-A")
                {
                    // The arc endpoints lie 3 units above the origin and h (4) to either side; the
                    // arc is exported with radius h in both directions.
                    Point pttext1 = new Point(pt1.X - h, pt1.Y -3);
                    Point pttext2 = new Point(pt1.X + h, pt1.Y -3);
                    exportArcSegment(xParent, "0.5", handleBrush7.Color.ToString(), "Black", pttext1, pttext2, h, h, SweepDirection.Clockwise, false, 0.0);
                    pt1 = ptOrg;
                    pt2 = pt1;
                    pt1.Y -= 3;
                    // The line is drawn h*2 = 8 thick, so it acts as a filled bar as wide as the
                    // arc. It runs from 3 above the origin to HandleSize below it.
                    pt2.Y += HandleSize;
                    xParent.Add(new XElement("Line",
                        new XAttribute("X1", pt1.X.ToString(provider)),
                        new XAttribute("Y1", pt1.Y.ToString(provider)),
                        new XAttribute("X2", pt2.X.ToString(provider)),
                        new XAttribute("Y2", pt2.Y.ToString(provider)),
                        new XAttribute("Stroke", handleBrush7.Color.ToString()),
                        new XAttribute("StrokeThickness", (h*2).ToString(provider))));
                    // Two thin lines drop 15 units from the arc endpoints and outline the bar's
                    // sides in handleBrush1.
                    pt1 = pttext1;
                    pt2 = pt1;
                    pt2.Y += 15;
                    xParent.Add(new XElement("Line",
                        new XAttribute("X1", pt1.X.ToString(provider)),
                        new XAttribute("Y1", pt1.Y.ToString(provider)),
                        new XAttribute("X2", pt2.X.ToString(provider)),
                        new XAttribute("Y2", pt2.Y.ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "0.5")));
                    pt1 = pttext2;
                    pt2 = pt1;
                    pt2.Y += 15;
                    xParent.Add(new XElement("Line",
                        new XAttribute("X1", pt1.X.ToString(provider)),
                        new XAttribute("Y1", pt1.Y.ToString(provider)),
                        new XAttribute("X2", pt2.X.ToString(provider)),
                        new XAttribute("Y2", pt2.Y.ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "0.5")));
                }
                // Wandflosung  LD-
                else if (TypLD.Length > 4 && TypLD.Substring(0, 3) == "LD-")
                {
                    pt1 = ptOrg;
                    pt2 = pt1;
                    pt1.Y -= 6;
                    pt2.Y += 9;
                    pt1.X -= h;
                    // With ptOrg (130, 460), this gives Rect(126, 454, 8, 15): 8 wide, reaching 6
                    // above and 9 below the origin.
                    Rect rect = new Rect(pt1.X, pt1.Y, h*2, 15);
                    XElement handleGraphics = new XElement("Path", 
                        new XAttribute("StrokeThickness", "0.5"),
                        new XAttribute("Fill", handleBrush7.Color.ToString()),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()));

                    XElement handleGraphicsData = new XElement("Path.Data");
                    handleGraphics.Add(handleGraphicsData);
                    handleGraphicsData.Add(new XElement("RectangleGeometry", new XAttribute("Rect", rect.ToString(provider)),
                        new XAttribute("RadiusX", "0"),
                        new XAttribute("RadiusY", "0")));
                    xParent.Add(handleGraphics);
                }  

                else if (TypLD.Length > 4 && TypLD.Substring(0, 3) == "HKZ")
                {
                    // The line is horizontal, 12 units long, centred on the origin X and 6 units
                    // below it.
                    pt1 = ptOrg;
                    pt2 = pt1;
                    pt1.X -= 6; pt1.Y += 6;
                    pt2.X += 6; pt2.Y += 6;
                    xParent.Add(new XElement("Line",
                        new XAttribute("X1", pt1.X.ToString(provider)),
                        new XAttribute("Y1", pt1.Y.ToString(provider)),
                        new XAttribute("X2", pt2.X.ToString(provider)),
                        new XAttribute("Y2", pt2.Y.ToString(provider)),
                        new XAttribute("Stroke", handleBrush5.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")));
                }
                // Spacer - Bohrung 
                if (sTyp == "SpacerBolt")
                {
                    // This is a 5×5 circle filled and stroked in handleBrush1. The
                    // TranslateTransform moves it by the origin minus w/2 so that its centre falls
                    // on ptOrg; e.g. (130, 460) gives X 127.5 and Y 457.5.
                    XElement elli = new XElement("Ellipse",
                        new XAttribute("Height", w.ToString(provider)),
                        new XAttribute("Width", w.ToString(provider)),
                        new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                        new XAttribute("Fill", handleBrush1.Color.ToString()),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "0.5"));
                    XElement ellirt = new XElement("Ellipse.RenderTransform");
                    XElement e3 = new XElement("TranslateTransform",
                        new XAttribute("X", (ptOrg.X - w / 2).ToString(provider)),
                        new XAttribute("Y", (ptOrg.Y - w / 2).ToString(provider)));
                    ellirt.Add(e3);
                    elli.Add(ellirt);
                    xParent.Add(elli);
                }
                else if (sTyp == "SpacerBolt_SL30")
                {
                    // It draws the same 5×5 circle as SpacerBolt but with no Fill, then a 10×10
                    // square centred on the origin around it.
                    XElement elli = new XElement("Ellipse",
                        new XAttribute("Height", w.ToString(provider)),
                        new XAttribute("Width", w.ToString(provider)),
                        new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "0.5"));
                    XElement ellirt = new XElement("Ellipse.RenderTransform");
                    XElement e3 = new XElement("TranslateTransform",
                        new XAttribute("X", (ptOrg.X - w / 2).ToString(provider)),
                        new XAttribute("Y", (ptOrg.Y - w / 2).ToString(provider)));
                    ellirt.Add(e3);
                    elli.Add(ellirt);
                    xParent.Add(elli);
                    pt1 = ptOrg;
                    pt1.X -= w; pt1.Y -= w;
                    Rect rect = new Rect(pt1.X, pt1.Y, w * 2, w * 2);
                    // The square's stroke width comes from graphicsLineWidth. Its stroke brush is
                    // added by ExportBrush as a "Stroke" member rather than as a colour attribute.
                    XElement handleGraphics = new XElement("Path", new XAttribute("StrokeThickness", graphicsLineWidth.ToString(provider)), new XAttribute("StrokeDashArray", ""),
                    new XAttribute("StrokeDashCap", "Flat"),
                    new XAttribute("StrokeDashOffset", "0"),
                    new XAttribute("StrokeStartLineCap", "Flat"),
                    new XAttribute("StrokeEndLineCap", "Flat"),
                    new XAttribute("StrokeLineJoin", "Miter"),
                    new XAttribute("StrokeMiterLimit", "10"));
                    ExportBrush(handleGraphics, "Stroke", handleBrush1);
                    XElement handleGraphicsData = new XElement("Path.Data");
                    handleGraphics.Add(handleGraphicsData);
                    handleGraphicsData.Add(new XElement("RectangleGeometry", new XAttribute("Rect", rect.ToString(provider)),
                        new XAttribute("RadiusX", "0"),
                        new XAttribute("RadiusY", "0")));
                    xParent.Add(handleGraphics);
                } 
                else if (sTyp == "Dowelfixing_SL30")
                {
                    // A 15-unit line runs down from the origin. After it comes a 5-wide, 10-tall
                    // rectangle whose corner is moved by w/2 left and w up, which centres it on
                    // the origin.
                    pt1 = ptOrg;
                    pt2 = pt1;
                    pt2.Y += 15;
                    xParent.Add(new XElement("Line",
                        new XAttribute("X1", pt1.X.ToString(provider)),
                        new XAttribute("Y1", pt1.Y.ToString(provider)),
                        new XAttribute("X2", pt2.X.ToString(provider)),
                        new XAttribute("Y2", pt2.Y.ToString(provider)),
                        new XAttribute("Stroke", handleBrush5.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")));
                    pt1.X -= w / 2; pt1.Y -= w;
                    Rect rect = new Rect(pt1.X, pt1.Y, w, w * 2);
                    XElement handleGraphics = new XElement("Path", new XAttribute("StrokeThickness", graphicsLineWidth.ToString(provider)), new XAttribute("StrokeDashArray", ""),
                    new XAttribute("StrokeDashCap", "Flat"),
                    new XAttribute("StrokeDashOffset", "0"),
                    new XAttribute("StrokeStartLineCap", "Flat"),
                    new XAttribute("StrokeEndLineCap", "Flat"),
                    new XAttribute("StrokeLineJoin", "Miter"),
                    new XAttribute("StrokeMiterLimit", "10"));
                    ExportBrush(handleGraphics, "Stroke", handleBrush1);
                    XElement handleGraphicsData = new XElement("Path.Data");
                    handleGraphics.Add(handleGraphicsData);
                    handleGraphicsData.Add(new XElement("RectangleGeometry", new XAttribute("Rect", rect.ToString(provider)),
                        new XAttribute("RadiusX", "0"),
                        new XAttribute("RadiusY", "0")));
                    xParent.Add(handleGraphics);
                }
                else if (sTyp == "Dowelfixing_SL30x2")
                {
                    // This repeats the Dowelfixing_SL30 line-and-rectangle pair twice, at X − 9.5
                    // and X + 9.5 (19 units apart).
                    pt1 = ptOrg;
                    pt2 = pt1;
                    pt1.X -= 9.5; pt2.X -= 9.5;
                    pt2.Y += 15;
                    xParent.Add(new XElement("Line",
                        new XAttribute("X1", pt1.X.ToString(provider)),
                        new XAttribute("Y1", pt1.Y.ToString(provider)),
                        new XAttribute("X2", pt2.X.ToString(provider)),
                        new XAttribute("Y2", pt2.Y.ToString(provider)),
                        new XAttribute("Stroke", handleBrush5.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")));
                    pt1.X -= w / 2; pt1.Y -= w;
                    Rect rect = new Rect(pt1.X, pt1.Y, w, w * 2);
                    XElement handleGraphics = new XElement("Path", new XAttribute("StrokeThickness", graphicsLineWidth.ToString(provider)), new XAttribute("StrokeDashArray", ""),
                    new XAttribute("StrokeDashCap", "Flat"),
                    new XAttribute("StrokeDashOffset", "0"),
                    new XAttribute("StrokeStartLineCap", "Flat"),
                    new XAttribute("StrokeEndLineCap", "Flat"),
                    new XAttribute("StrokeLineJoin", "Miter"),
                    new XAttribute("StrokeMiterLimit", "10"));
                    ExportBrush(handleGraphics, "Stroke", handleBrush1);
                    XElement handleGraphicsData = new XElement("Path.Data");
                    handleGraphics.Add(handleGraphicsData);
                    handleGraphicsData.Add(new XElement("RectangleGeometry", new XAttribute("Rect", rect.ToString(provider)),
                        new XAttribute("RadiusX", "0"),
                        new XAttribute("RadiusY", "0")));
                    xParent.Add(handleGraphics);
                    // pt1 is reset from ptOrg before the second pair, so the −9.5 shift and the
                    // rectangle offset of the first pair do not carry over.
                    pt1 = ptOrg;
                    pt2 = pt1;
                    pt1.X += 9.5; pt2.X += 9.5;
                    pt2.Y += 15;
                    xParent.Add(new XElement("Line",
                        new XAttribute("X1", pt1.X.ToString(provider)),
                        new XAttribute("Y1", pt1.Y.ToString(provider)),
                        new XAttribute("X2", pt2.X.ToString(provider)),
                        new XAttribute("Y2", pt2.Y.ToString(provider)),
                        new XAttribute("Stroke", handleBrush5.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")));
                    pt1.X -= w / 2; pt1.Y -= w;
                    rect = new Rect(pt1.X, pt1.Y, w, w * 2);
                    handleGraphics = new XElement("Path", new XAttribute("StrokeThickness", graphicsLineWidth.ToString(provider)), new XAttribute("StrokeDashArray", ""),
                    new XAttribute("StrokeDashCap", "Flat"),
                    new XAttribute("StrokeDashOffset", "0"),
                    new XAttribute("StrokeStartLineCap", "Flat"),
                    new XAttribute("StrokeEndLineCap", "Flat"),
                    new XAttribute("StrokeLineJoin", "Miter"),
                    new XAttribute("StrokeMiterLimit", "10"));
                    ExportBrush(handleGraphics, "Stroke", handleBrush1);
                    handleGraphicsData = new XElement("Path.Data");
                    handleGraphics.Add(handleGraphicsData);
                    handleGraphicsData.Add(new XElement("RectangleGeometry", new XAttribute("Rect", rect.ToString(provider)),
                        new XAttribute("RadiusX", "0"),
                        new XAttribute("RadiusY", "0")));
                    xParent.Add(handleGraphics);
                } else
                    if(sTyp == "HFVx2")
                {
                    // BBHK
                    double w1 = 20; 
                    // Two vertical lines, each 20 long and centred on the origin Y, are drawn w1 =
                    // 20 apart, at X − 10 and X + 10.
                    pt1 = ptOrg;
                    pt2 = pt1;
                    pt1.X -= w1/2; pt2.X -= w1/2;
                    pt1.Y -= 10; pt2.Y += 10;
                    xParent.Add(new XElement("Line",
                        new XAttribute("X1", pt1.X.ToString(provider)),
                        new XAttribute("Y1", pt1.Y.ToString(provider)),
                        new XAttribute("X2", pt2.X.ToString(provider)),
                        new XAttribute("Y2", pt2.Y.ToString(provider)),
                        new XAttribute("Stroke", handleBrush5.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")));
                    pt1.X += w1; pt2.X += w1;
                    xParent.Add(new XElement("Line",
                        new XAttribute("X1", pt1.X.ToString(provider)),
                        new XAttribute("Y1", pt1.Y.ToString(provider)),
                        new XAttribute("X2", pt2.X.ToString(provider)),
                        new XAttribute("Y2", pt2.Y.ToString(provider)),
                        new XAttribute("Stroke", handleBrush5.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")));
                }

                else
                {
                    // Any other sTyp value falls through to a single vertical line, 20 long and
                    // centred on the origin.
                    pt1 = ptOrg;
                    pt2 = pt1;
                    pt1.Y -= 10; pt2.Y += 10;
                    xParent.Add(new XElement("Line",
                        new XAttribute("X1", pt1.X.ToString(provider)),
                        new XAttribute("Y1", pt1.Y.ToString(provider)),
                        new XAttribute("X2", pt2.X.ToString(provider)),
                        new XAttribute("Y2", pt2.Y.ToString(provider)),
                        new XAttribute("Stroke", handleBrush5.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")));
                }
            }
        }

        /// <summary>
        /// Writes dimensions for the left and right anchor offsets PtL1–PtL3 and PtR1–PtR3,
        /// measured against the panel's bounding rectangle and the canvas gravity point. In each
        /// ExportXDimension call, p1 and p2 are X coordinates and d2 a Y coordinate; in each
        /// ExportYDimension call, p1 and p2 are Y coordinates and d2 an X coordinate. The sign
        /// argument matches the side of the point on which d2 lies.
        /// </summary>
        public void ExportAnchorDimensions(XElement xParent)
        {
            // Only graphics with graphicCat 1 write dimensions; the canvas counter is also left
            // unchanged otherwise.
            if (graphicCat != 1) return;
            DrawingCanvas dc = this.Parent as DrawingCanvas;
            if (dc != null)
            {
                GraphicsBase panel = dc.GetPanelGraphic();
                if (panel == null) return;
                // Both spacings scale with dimtextscale; at scale 1 each is 20.
                double vmaas = 20 * dimtextscale;
                double vmaasquer = 20 * dimtextscale;
                Rect rect = panel.GetBoundingRectangle();
                Point pt = rect.TopLeft;
                // The PtL1 offset is added to the panel's top-left corner, so its X is measured
                // inward from the left edge and its Y downward from the top edge.
                pt.X += dc.PtL1.X; pt.Y += dc.PtL1.Y;
                double p1 = rect.Left; double p2 = pt.X;
                // This X dimension runs from the panel's left edge to the point and is placed two
                // spacings below the point.
                double d2 = pt.Y + 2*vmaas;
                // links oben : x Ausdehnung und Abstand
                ExportXDimension(xParent, pt, p1, p2, d2, -1, "");
                // A second X dimension, at the same level, runs from the point to the gravity
                // point's X.
                Point gr = dc.GetGravityPoint();
                p1 = pt.X; p2 = gr.X;
                ExportXDimension(xParent, pt, p1, p2, d2, -1, "");
                // links oben : y Ausdehnung und Abstand
                p1 = rect.Top; p2 = pt.Y; 
                // The test is the panel width minus both top insets compared with 2*vmaasquer +
                // 20. With width 300, insets of 50 each and spacing 20, 200 > 60, so the dimension
                // goes inward, to the right of the left point. Otherwise it is placed outward, to
                // the left.
                if (rect.TopRight.X-rect.TopLeft.X- dc.PtR1.X-dc.PtL1.X > vmaasquer*2+20)
                {
                    d2 = pt.X + vmaasquer;
                    ExportYDimension(xParent, pt, p1, p2, d2, 1, "");
                }
                else
                {
                    d2 = pt.X - vmaasquer;
                    ExportYDimension(xParent, pt, p1, p2, d2, -1, "");
                }
                pt = rect.TopRight;
                // The PtR1 X is subtracted, so right-side offsets are measured inward from the
                // right edge.
                pt.X -= dc.PtR1.X; pt.Y += dc.PtR1.Y;
                p1 = pt.X; p2 = rect.Right;
                d2 = pt.Y + 2 * vmaas;
                ExportXDimension(xParent, pt, p1, p2, d2, -1, "");
                // recht oben : x Ausdehnung und Abstand
                p1 = gr.X; p2 = pt.X;
                ExportXDimension(xParent, pt, p1, p2, d2, -1, "");
                // recht oben : y Ausdehnung und Abstand
                p1 = rect.Top; p2 = pt.Y;
                // The same width test decides this placement, so the right Y dimension goes inward
                // exactly when the left one does, on the mirrored side.
                if (rect.TopRight.X - rect.TopLeft.X - dc.PtR1.X - dc.PtL1.X > vmaasquer * 2 + 20)
                {
                    d2 = pt.X - vmaasquer;
                    ExportYDimension(xParent, pt, p1, p2, d2, -1, "");
                }
                else
                {
                    d2 = pt.X + vmaasquer;
                    ExportYDimension(xParent, pt, p1, p2, d2, 1, "");
                }
                pt = rect.TopLeft;
                pt.X += dc.PtL2.X; pt.Y += dc.PtL2.Y;
                p1 = rect.Left; p2 = pt.X;
                // This row sits vmaas*nExportedDim above the panel top and so moves one spacing
                // further out on each call; e.g. a counter of 2 and a spacing of 20 give rect.Top
                // − 40, while a counter of 0 places it on the top edge.
                d2 = rect.Top - vmaas* dc.nExportedDim;
                // links unten : x Ausdehnung und Abstand
                ExportXDimension(xParent, pt, p1, p2, d2, 1, "");
                // links unten : y Ausdehnung und Abstand
                p1 = rect.Top; p2 = pt.Y;
                // This Y dimension, from the top edge to the PtL2 point, is placed one spacing to
                // the left of the panel.
                d2 = rect.Left - vmaasquer;
                ExportYDimension(xParent, pt, p1, p2, d2, -1, "");
                p1 = pt.Y; p2 = rect.Bottom- dc.PtL3.Y;
                d2 = rect.Left - vmaasquer;
                pt = rect.TopRight;
                // PtR2 is applied to the top-right corner in the same way as PtR1.
                pt.X -= dc.PtR2.X; pt.Y += dc.PtR2.Y;
                p1 = pt.X; p2 = rect.Right;
                d2 = rect.Top - vmaas* dc.nExportedDim;
                // rechts unten : x Ausdehnung und Abstand
                ExportXDimension(xParent, pt, p1, p2, d2, 1, "");
                // gesamt : x Ausdehnung Abstand
                p1 = rect.Left+ dc.PtL2.X; p2 = pt.X;
                d2 = rect.Top - vmaas* dc.nExportedDim;
                // rechts unten : y Ausdehnung und Abstand
                p1 = rect.Top; p2 = pt.Y;
                // To the right of the panel, the offset also grows with nExportedDim, so repeated
                // exports do not overlap.
                d2 = rect.Right + vmaasquer * dc.nExportedDim;
                ExportYDimension(xParent, pt, p1, p2, d2, 1, "");
                // rechts Oben: y Ausdehnung und Abstand
                p1 = pt.Y; p2 = rect.Bottom - dc.PtR3.Y;
                d2 = rect.Right + vmaasquer * dc.nExportedDim;
                pt = rect.BottomLeft;
                // PtL3 is applied from the bottom-left corner: its X goes inward and its Y upward
                // from the bottom edge.
                pt.X += dc.PtL3.X; pt.Y -= dc.PtL3.Y;
                p1 = rect.Left; p2 = pt.X;
                d2 = rect.Bottom + vmaas;
                // Math.Max keeps this row at least three spacings below the PtL1 level; e.g. Top
                // 0, PtL1.Y 400, spacing 20 and Bottom 420 give max(460, 440) = 460.
                d2 = Math.Max(rect.Top + dc.PtL1.Y + vmaas*3, d2);

                // links unten : x Ausdehnung und Abstand
                ExportXDimension(xParent, pt, p1, p2, d2, -1, "");
                // When the canvas stores "HFVx2" for "HFVBL", an extra 20-unit X dimension centred
                // on the point is added. It matches the X − 10 to X + 10 spacing of the two lines
                // that ExportAnchorHSymbol draws for sTyp "HFVx2".
                if (dc.getDataFromPositionStr("HFVBL", "").Equals("HFVx2")) {
                    ExportXDimension(xParent, pt, pt.X - 10, pt.X + 10 , rect.Bottom - 10 -vmaas,  1, "");
                }
                // links unten : y Ausdehnung und Abstand
                p1 = pt.Y; p2 = rect.Bottom;
                d2 = rect.Left - vmaasquer;
                ExportYDimension(xParent, pt, p1, p2, d2, -1, "");
                pt = rect.BottomRight;
                // PtR3 is applied from the bottom-right corner, with X inward from the right edge
                // and Y upward from the bottom.
                pt.X -= dc.PtR3.X; pt.Y -= dc.PtR3.Y;
                p1 = rect.Left + dc.PtL3.X; p2 = pt.X;
                d2 = rect.Bottom + vmaas;
                // rechts unten : x Ausdehnung und Abstand
                p1 = pt.X; p2 = rect.Right;
                d2 = rect.Bottom + vmaas;
                // As on the left, this row is kept at least three spacings below the PtR1 level.
                d2 = Math.Max(rect.Top + dc.PtR1.Y + vmaas * 3, d2);

                ExportXDimension(xParent, pt, p1, p2, d2, -1, "");
                // This is the right-side counterpart of the "HFVx2" check, keyed by "HFVBR".
                if (dc.getDataFromPositionStr("HFVBR", "").Equals("HFVx2"))
                {
                    ExportXDimension(xParent, pt, pt.X - 10, pt.X + 10, rect.Bottom - 10 - vmaas, 1, "");
                }
                // rechts unten : y Ausdehnung und Abstand
                p1 = pt.Y; p2 = rect.Bottom;
                // This Y dimension, from the PtR3 point to the bottom edge, also moves outward
                // with nExportedDim.
                d2 = rect.Right + vmaasquer * dc.nExportedDim;
                ExportYDimension(xParent, pt, p1, p2, d2, 1, "");
                // The counter is incremented only after all rows are written. It lives on the
                // canvas, so every later call places its top and right rows one spacing further
                // out; this method never resets it.
                dc.nExportedDim++;
            }
        }
    }
}
