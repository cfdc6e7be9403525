/*
 * Exports dimension annotations and text labels as XAML-style XML (Line, Ellipse and Path
 * elements) under a caller-supplied XElement. Text is not written as text elements.
 * FormattedText.BuildGeometry turns it into outline geometry, and ExportGeometryGroup writes that
 * geometry into the Path.Data of a filled and stroked Path. Dimension offsets and text sizes are
 * multiplied by the instance's dimtextscale, and every number is written with a "." decimal
 * separator. The shorter ExportText overloads supply defaults and call the full overload, and
 * exportArcSegment writes one elliptical arc in path markup.
 */
namespace DrawToolsLib
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Xml.Linq;
    using DrawToolsLib.Properties;

    /// <summary>
    /// Base class for all graphical objects.
    /// </summary>
    public abstract partial class GraphicsBase : DrawingVisual
    {
        /// <summary>
        /// Shared static brushes. handleBrush3 (opaque blue) colours the dimensions and the default
        /// text, and handleBrush1 (opaque black) draws underlines. Color.ToString() gives the
        /// "#AARRGGBB" string that is written into the Stroke and Fill attributes.
        /// </summary>
        private static SolidColorBrush handleBrush1 = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
        private static SolidColorBrush handleBrush2 = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        private static SolidColorBrush handleBrush3 = new SolidColorBrush(Color.FromArgb(255, 0, 0, 255));
        private static SolidColorBrush handleBrush4 = new SolidColorBrush(Colors.Red);
        private static SolidColorBrush handleBrush5 = new SolidColorBrush(Colors.DarkCyan);
        private static SolidColorBrush handleBrush6 = new SolidColorBrush(Colors.DarkGreen);
        private static SolidColorBrush handleBrush7 = new SolidColorBrush(Colors.DarkGray);
        public static VisualBrush hatchBrush = new VisualBrush();

        #region Public methods

        /// <summary>
        /// Draws a horizontal dimension along y = dLocate between x = dStart and x = dEnd. It
        /// emits, in order, the dimension line, the start extension line and dot, the end extension
        /// line and dot, and the text Path. Only the sign of xDir sets which side the extension
        /// lines run toward, while its magnitude (2 or 3) picks where the text goes.
        /// </summary>
        public virtual void ExportXDimension(XElement xParent, Point dimPt, double dStart, double dEnd, double dLocate, int xDir, string dimtext = "")
        {

            // Spans under 0.05 add no elements, so zero-length or reversed-but-equal ends leave
            // xParent unchanged.
            if (Math.Abs(dEnd - dStart) < 0.05) return;
            // A fresh NumberFormatInfo with "." as decimal separator keeps the output parseable
            // whatever the thread culture is.
            var nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            // The dimension line overshoots both ends by 5 scaled units.
            var dExtend = 5 * this.dimtextscale;
            // The int expression 5 * xDir / Math.Abs(xDir) keeps only the sign of xDir, so xDir
            // must be nonzero or the integer division throws. For example, with xDir = -3 and
            // dimtextscale 2, dExtline = -10 and dExt2 = -30, so each extension line runs from
            // dLocate + 10 to dLocate - 30.
            var dExtline = 5 * xDir / Math.Abs(xDir) * this.dimtextscale;
            var dExt2 = 15 * xDir / Math.Abs(xDir) * this.dimtextscale;
            // handleSize is the fixed diameter of the end dots, while textSize comes from the
            // HandleSize property scaled by dimtextscale.
            var handleSize = 1.5;
            var textSize = HandleSize * this.dimtextscale;
            var typeface = new Typeface(new FontFamily(Settings.Default.DefaultFontFamily),
                FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            xParent.Add(new XElement("Line",
                new XAttribute("X1", (dStart - dExtend).ToString(nfi)),
                new XAttribute("Y1", dLocate.ToString(nfi)),
                new XAttribute("X2", (dEnd + dExtend).ToString(nfi)),
                new XAttribute("Y2", dLocate.ToString(nfi)),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5")
            ));
            xParent.Add(new XElement("Line",
                new XAttribute("X1", (dStart).ToString(nfi)),
                new XAttribute("Y1", (dLocate - dExtline).ToString(nfi)),
                new XAttribute("X2", dStart.ToString(nfi)),
                new XAttribute("Y2", (dLocate + dExt2).ToString(nfi)),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5")
            ));

            // The dot is drawn at the origin and moved by a TranslateTransform offset by half its
            // size, so its centre lands on (dStart, dLocate).
            var xelli = new XElement("Ellipse",
                new XAttribute("Height", handleSize.ToString(nfi)),
                new XAttribute("Width", handleSize.ToString(nfi)),
                new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                new XAttribute("Fill", handleBrush3.Color.ToString()),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5")
            );
            var embTransform1 = new XElement("Ellipse.RenderTransform");
            var embTranslate1 = new XElement("TranslateTransform",
                new XAttribute("X", (dStart - handleSize / 2d).ToString(nfi)),
                new XAttribute("Y", (dLocate - handleSize / 2d).ToString(nfi)));
            embTransform1.Add(embTranslate1);
            xelli.Add(embTransform1);
            xParent.Add(xelli);


            xParent.Add(new XElement("Line",
                new XAttribute("X1", (dEnd).ToString(nfi)),
                new XAttribute("Y1", (dLocate - dExtline).ToString(nfi)),
                new XAttribute("X2", (dEnd).ToString(nfi)),
                new XAttribute("Y2", (dLocate + dExt2).ToString(nfi)),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5")
            ));
            var xelli2 = new XElement("Ellipse",
                new XAttribute("Height", handleSize.ToString(nfi)),
                new XAttribute("Width", handleSize.ToString(nfi)),
                new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                new XAttribute("Fill", handleBrush3.Color.ToString()),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5")
            );
            var embTransform2 = new XElement("Ellipse.RenderTransform");
            var embTranslate2 = new XElement("TranslateTransform",
                new XAttribute("X", (dEnd - handleSize / 2d).ToString(nfi)),
                new XAttribute("Y", (dLocate - handleSize / 2d).ToString(nfi)));
            embTransform2.Add(embTranslate2);
            xelli2.Add(embTransform2);
            xParent.Add(xelli2);

            // text
            var dLength = Math.Abs(dEnd - dStart);
            // Whole-looking lengths drop the decimal. For 12.04, Round gives 12.0 and Floor gives
            // 12, the difference is 0 < 0.1, so the label is "12". For 12.34 the difference is
            // 0.3, so the label is "12.3". A non-empty dimtext replaces the computed label.
            var sLength = dLength.ToString("F1");
            if (Math.Round(dLength, 1) - Math.Floor(dLength) < 0.1) sLength = dLength.ToString("F0");
            if(dimtext!="") sLength = dimtext;
            FormattedText formattedText = new FormattedText(sLength,
                    new CultureInfo(CultureInfo.InvariantCulture.Name),
                    FlowDirection.LeftToRight, typeface, textSize, handleBrush3, this.pixelperdip);
            var textWidth = formattedText.Width + 2;
            // The default text box is centred between dStart and dEnd, with its bottom edge on the
            // dimension line (top = dLocate - textSize - 2).
            Rect textBounds = new Rect((dStart+dEnd - textWidth) / 2, dLocate - (textSize + 2), textWidth + 2, textSize + 2);
            // xDir of ±2 puts the text box to the left of dStart, and ±3 puts it just right of
            // dEnd.
            if (xDir == 2 || xDir == -2) textBounds = new Rect(dStart - textWidth - 2, dLocate - (textSize + 2), textWidth + 2, textSize + 2);
            else if (xDir == 3 || xDir == -3) textBounds = new Rect(dEnd +2, dLocate - (textSize + 2), textWidth + 2, textSize + 2);

            var thickness = 0.1;

            #region export text
            var xTextPath5 = new XElement("Path",
                new XAttribute("StrokeThickness", thickness.ToString(nfi)),
                new XAttribute("StrokeDashArray", ""),
                new XAttribute("StrokeDashCap", "Flat"),
                new XAttribute("StrokeDashOffset", "0"),
                new XAttribute("StrokeStartLineCap", "Flat"),
                new XAttribute("StrokeEndLineCap", "Flat"),
                new XAttribute("StrokeLineJoin", "Miter"),
                new XAttribute("StrokeMiterLimit", "10"),
                new XAttribute("Fill", handleBrush3.Color.ToString()),
                new XAttribute("Stroke", handleBrush3.Color.ToString()));
            var xTextPathData5 = new XElement("Path.Data");
            xTextPath5.Add(xTextPathData5);
            // The glyph outlines are built with the box's top-left corner as origin. Only a
            // GeometryGroup result is passed to ExportGeometryGroup; any other geometry leaves
            // Path.Data empty.
            var tGeo5 = formattedText.BuildGeometry(new Point(textBounds.Left, textBounds.Top));
            if (tGeo5 is GeometryGroup)
            {
                ExportGeometryGroup(xTextPathData5, tGeo5 as GeometryGroup);
            }
            xParent.Add(xTextPath5);
            #endregion
        }
        /// <summary>
        /// Vertical counterpart of ExportXDimension: the dimension line is at x = dLocate between y
        /// = dStart and y = dEnd, and the extension lines are horizontal. The label is laid out
        /// horizontally around dimPt.X and then rotated and shifted by a RenderTransform.
        /// </summary>
        public virtual void ExportYDimension(XElement xParent, Point dimPt, double dStart, double dEnd, double dLocate, int yDir, string dimtext = "")
        {
            if (Math.Abs(dEnd - dStart) < 0.05) return;
            var dExtend = 5 * this.dimtextscale;
            // Unlike the X variant, yDir is used as is, so its magnitude scales the extension
            // lengths and the text shift. A yDir of 0 gives zero-length extension stubs and no
            // shift.
            var dExtline = 5 * yDir * this.dimtextscale;
            var dExt2 = 15 * yDir * this.dimtextscale;
            var handleSize = 1.5;
            var textSize = HandleSize * this.dimtextscale;
            var typeface = new Typeface(new FontFamily(Settings.Default.DefaultFontFamily),
                FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            xParent.Add(new XElement("Line",
                new XAttribute("X1", dLocate.ToString(nfi)),
                new XAttribute("Y1", (dStart - dExtend).ToString(nfi)),
                new XAttribute("X2", dLocate.ToString(nfi)),
                new XAttribute("Y2", (dEnd + dExtend).ToString(nfi)),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5")
            ));
            // Each extension line runs horizontally from dLocate - dExt2 to dLocate + dExtline at
            // its end's y value. The dots are centred on (dLocate, dStart) and (dLocate, dEnd) in
            // the same way as in the X variant.
            xParent.Add(new XElement("Line",
                new XAttribute("X1", (dLocate - dExt2).ToString(nfi)),
                new XAttribute("Y1", dStart.ToString(nfi)),
                new XAttribute("X2", (dLocate + dExtline).ToString(nfi)),
                new XAttribute("Y2", dStart.ToString(nfi)),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5")
            ));

            var xelli = new XElement("Ellipse",
                new XAttribute("Height", handleSize.ToString(nfi)),
                new XAttribute("Width", handleSize.ToString(nfi)),
                new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                new XAttribute("Fill", handleBrush3.Color.ToString()),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5")
            );
            var embTransform1 = new XElement("Ellipse.RenderTransform");
            var embTranslate1 = new XElement("TranslateTransform",
                new XAttribute("X", (dLocate - handleSize / 2d).ToString(nfi)),
                new XAttribute("Y", (dStart - handleSize / 2d).ToString(nfi)));
            embTransform1.Add(embTranslate1);
            xelli.Add(embTransform1);
            xParent.Add(xelli);

            xParent.Add(new XElement("Line",
                new XAttribute("X1", (dLocate - dExt2).ToString(nfi)),
                new XAttribute("Y1", dEnd.ToString(nfi)),
                new XAttribute("X2", (dLocate + dExtline).ToString(nfi)),
                new XAttribute("Y2", dEnd.ToString(nfi)),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5")
            ));

            var xelli2 = new XElement("Ellipse",
                new XAttribute("Height", handleSize.ToString(nfi)),
                new XAttribute("Width", handleSize.ToString(nfi)),
                new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                new XAttribute("Fill", handleBrush3.Color.ToString()),
                new XAttribute("Stroke", handleBrush3.Color.ToString()),
                new XAttribute("StrokeThickness", "0.5")
            );
            var embTransform2 = new XElement("Ellipse.RenderTransform");
            var embTranslate2 = new XElement("TranslateTransform",
                new XAttribute("X", (dLocate - handleSize / 2d).ToString(nfi)),
                new XAttribute("Y", (dEnd - handleSize / 2d).ToString(nfi)));
            embTransform2.Add(embTranslate2);
            xelli2.Add(embTransform2);
            xParent.Add(xelli2);

            var dLength = Math.Abs(dEnd - dStart);
            var sLength = dLength.ToString("F1");
            if (Math.Round(dLength, 1) - Math.Floor(dLength) < 0.1) sLength = dLength.ToString("F0");
            if (dimtext != "") sLength = dimtext;
            FormattedText formattedText = new FormattedText(sLength,
                    new CultureInfo(CultureInfo.InvariantCulture.Name),
                    FlowDirection.LeftToRight, typeface, textSize, handleBrush3, this.pixelperdip);
            var textWidth = formattedText.Width + 2;
            // Before rotation, the text box is centred horizontally on dimPt.X and vertically on
            // the midpoint of dStart and dEnd.
            Rect textBounds = new Rect(dimPt.X - textWidth / 2, (dStart + dEnd) / 2 - (textSize / 2 + 1), textWidth+2, textSize + 2);
            var thickness = 0.1;

            #region export text
            var xTextPath5 = new XElement("Path",
                new XAttribute("StrokeThickness", thickness.ToString(nfi)),
                new XAttribute("StrokeDashArray", ""),
                new XAttribute("StrokeDashCap", "Flat"),
                new XAttribute("StrokeDashOffset", "0"),
                new XAttribute("StrokeStartLineCap", "Flat"),
                new XAttribute("StrokeEndLineCap", "Flat"),
                new XAttribute("StrokeLineJoin", "Miter"),
                new XAttribute("StrokeMiterLimit", "10"),
                new XAttribute("Fill", handleBrush3.Color.ToString()),
                new XAttribute("Stroke", handleBrush3.Color.ToString()));

            var xTextPathData5 = new XElement("Path.Data");
            xTextPath5.Add(xTextPathData5);
            var tGeo5 = formattedText.BuildGeometry(new Point(textBounds.Left, textBounds.Top));
            if (tGeo5 is GeometryGroup)
            {
                ExportGeometryGroup(xTextPathData5, tGeo5 as GeometryGroup);
            }
            var xTextPathrt5 = new XElement("Path.RenderTransform");
            var xtransgp5= new XElement("TransformGroup");
            // A -90° rotation about (dimPt.X, midpoint) turns the label to read bottom to top
            // while keeping it centred on the dimension's midpoint.
            var xrotationtrans = new XElement("RotateTransform",
                new XAttribute("Angle", "-90"),
                new XAttribute("CenterX", dimPt.X.ToString(nfi)),
                new XAttribute("CenterY", ((dStart+dEnd)/2.0).ToString(nfi))
                );
            xtransgp5.Add(xrotationtrans);
            // The translation comes after the rotation in the TransformGroup, so it moves the
            // rotated label along canvas X. For example, with dimPt.X = 100, dLocate = 130,
            // textSize = 10 and yDir = 1, X = (30 + 5 + 1) × 1 = 36, so the label's centre moves
            // to x = 136, just past the line. Because of the absolute value, the direction comes
            // from yDir alone.
            var xtranstrans = new XElement("TranslateTransform", 
                new XAttribute("X", ((Math.Abs(dLocate-dimPt.X)+textSize/2+1)*yDir).ToString(nfi)), new XAttribute("Y", "0"));
            xtransgp5.Add(xtranstrans);
            xTextPathrt5.Add(xtransgp5);
            xTextPath5.Add(xTextPathrt5);
            xParent.Add(xTextPath5);
            #endregion
        }

        /// <summary>
        /// Creates text elemet.
        /// </summary>
        public virtual void ExportText(XElement xParent, Point insPt, string text)
        {
            // Defaults are HandleSize as the size, blue fill, a 0.1 outline stroke, no underline,
            // the default typeface and no rotation.
            double dTextSize = HandleSize;
            var txtBrush = handleBrush3;
            double txtThick = 0.1;
            bool underline = false;
            ExportText(xParent, insPt, text, dTextSize, underline,txtBrush, txtThick, null, 0);
        }
        /// <summary>
        /// Same defaults as the overload above, except that the caller chooses the size and the
        /// underline.
        /// </summary>
        public virtual void ExportText(XElement xParent, Point insPt, string text, double dTextSize, bool underline = false)
        {
            var txtBrush = handleBrush3;
            double txtThick = 0.1;
            ExportText(xParent, insPt, text, dTextSize, underline, txtBrush, txtThick, null, 0);
        }
        /// <summary>
        /// Underlines the whole FormattedText, using black when no brush is given.
        /// </summary>
        private void SetUnderline(ref FormattedText formattedText, SolidColorBrush lineBrush=null, int thick = 1)
        {
            TextDecoration textDecoration = new TextDecoration();
            if (lineBrush==null) lineBrush= Brushes.Black;
            textDecoration.Pen =
                new Pen(lineBrush,thick);
            // FontRecommended makes the pen thickness a multiple of the font's recommended
            // underline thickness, not a value in device units.
            textDecoration.PenThicknessUnit = TextDecorationUnit.FontRecommended;
            textDecoration.Location = TextDecorationLocation.Underline;
            TextDecorationCollection collection = new TextDecorationCollection();
            collection.Add(textDecoration);
            formattedText.SetTextDecorations(collection);
        }

        /// <summary>
        /// Creates text elemet.
        /// </summary>
        public virtual void ExportText(XElement xParent, Point insPt, string text, double dTextSize, bool underline, SolidColorBrush txtBrush, double dTextThick, Typeface typeface, double rotate=0)
        {
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            // Callers pass unscaled sizes, and the scaling by dimtextscale happens here, so a
            // value passed through is scaled once.
            dTextSize = dTextSize*dimtextscale;

            // A null typeface falls back to the font family in application settings, with normal
            // style, weight and stretch.
            if (typeface == null) typeface = new Typeface(new FontFamily(Settings.Default.DefaultFontFamily),
                    FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            FormattedText formattedText = new FormattedText(text,
                    new CultureInfo(CultureInfo.InvariantCulture.Name),
                    FlowDirection.LeftToRight, typeface, dTextSize, txtBrush);
            if (underline)
                SetUnderline(ref formattedText, handleBrush1);
            var textWidth = formattedText.Width + 2;


            // insPt is the bottom-left corner of the text box: the box extends dTextSize + 2
            // upward from insPt.Y.
            Rect textBounds = new Rect(insPt.X, insPt.Y - (dTextSize + 2), textWidth + 2, dTextSize + 2);

            #region export text
            var xTextPath5 = new XElement("Path",
                new XAttribute("StrokeThickness", dTextThick.ToString(nfi)),
                new XAttribute("StrokeDashArray", ""),
                new XAttribute("StrokeDashCap", "Flat"),
                new XAttribute("StrokeDashOffset", "0"),
                new XAttribute("StrokeStartLineCap", "Flat"),
                new XAttribute("StrokeEndLineCap", "Flat"),
                new XAttribute("StrokeLineJoin", "Miter"),
                new XAttribute("StrokeMiterLimit", "10"),
                new XAttribute("Fill", txtBrush.Color.ToString()),
                new XAttribute("Stroke", txtBrush.Color.ToString()));
            var xTextPathData5 = new XElement("Path.Data");
            xTextPath5.Add(xTextPathData5);
            var tGeo5 = formattedText.BuildGeometry(new Point(textBounds.Left, textBounds.Top));
            if (tGeo5 is GeometryGroup)
            {
                ExportGeometryGroup(xTextPathData5, tGeo5 as GeometryGroup);
            }
            // Rotation is about the centre of the text box. A rotate value of exactly 0 writes no
            // RenderTransform.
            if (rotate != 0)
            {
                var xPath5rt = new XElement("Path.RenderTransform");
                var xPath5rttrans = new XElement("RotateTransform",
                    new XAttribute("Angle", rotate.ToString(nfi)),
                    new XAttribute("CenterX", (textBounds.Left + textBounds.Width / 2).ToString(nfi)),
                    new XAttribute("CenterY", (textBounds.Top + textBounds.Height / 2).ToString(nfi))
                    );
                xPath5rt.Add(xPath5rttrans);
                xTextPath5.Add(xPath5rt);
            }
            xParent.Add(xTextPath5);
            #endregion
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Adds a path holding a single elliptical arc to <paramref name="xParent"/>.
        /// </summary>
        private void exportArcSegment(XElement xParent, string strokeThick,
            string fillColor, string strokeColor, Point startPt, Point endPt,
            double xRadius, double yRadius, SweepDirection sDir, bool isLargeArc, double rotation = 0)
        {
            // Builds the Figures string in path markup, so the decimal separator must be "." for
            // the markup to parse.
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            var xPath3 = new XElement("Path",
                new XAttribute("StrokeThickness", strokeThick),
                new XAttribute("StrokeDashArray", ""),
                new XAttribute("StrokeDashCap", "Flat"),
                new XAttribute("StrokeDashOffset", "0"),
                new XAttribute("StrokeStartLineCap", "Flat"),
                new XAttribute("StrokeEndLineCap", "Flat"),
                new XAttribute("StrokeLineJoin", "Miter"),
                new XAttribute("StrokeMiterLimit", "10"),
                new XAttribute("Fill", fillColor),
                new XAttribute("Stroke", strokeColor));
            var xPath3Pathdata = new XElement("Path.Data");
            xPath3.Add(xPath3Pathdata);
            var xPath3Pathdatafigure = new XElement("PathGeometry");
            var sFigure = new System.Text.StringBuilder();
            // With this provider, Point and Size format as comma-separated pairs, such as "0,0".
            sFigure.AppendFormat(nfi, "M {0} ", startPt);
            // The arc command is "A radii rotation largeArcFlag,sweepFlag endPoint", with sweep
            // flag 1 for clockwise.
            sFigure.AppendFormat(nfi, "A {0} {1} {2},{3} {4} ",
                       new Size(xRadius, yRadius),
                       rotation,
                       isLargeArc ? "1" : "0",
                       sDir == SweepDirection.Clockwise ? "1" : "0",
                       endPt);

            // For example, a start point of (0,0), radii (5,5), rotation 0, a small clockwise arc
            // and an end point of (10,0) give "M 0,0 A 5,5 0 0,1 10,0". Trim removes the trailing
            // space.
            xPath3Pathdatafigure.Add(new XAttribute("Figures", sFigure.ToString().Trim()));
            xPath3Pathdata.Add(xPath3Pathdatafigure);
            xParent.Add(xPath3);
        }
        #endregion
    }
}
