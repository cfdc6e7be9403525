/*
 * Writes dimension chains and anchor labels for a graphic into an XML tree as XAML-style Line,
 * Ellipse and Path elements. ExportDimensions gets X and Y positions from getDimPointsX and
 * getDimPointsY, can widen them to the panel graphic's bounding rectangle, and then draws a
 * horizontal chain above the topmost Y and a vertical chain right of the rightmost X. Each
 * dimension value is turned into glyph outlines with FormattedText.BuildGeometry, and
 * ExportGeometryGroup writes those outlines out recursively. ExportAnchorLabel places circled
 * numerals at points held by the parent DrawingCanvas, measured from the panel's bottom-left
 * corner, and then stacks caption lines below the panel. Counters and points are read from the
 * canvas but never changed here, and every coordinate is written with a "." decimal separator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Markup;
using System.Xml.Linq;
using System.Linq;
using DrawToolsLib;

namespace DrawToolsLib {
     public abstract partial class GraphicsBase : DrawingVisual {
          
          // Export dimension chains as markup elements
          public void ExportDimensions(XElement xParent) {
               // Coordinates go through this format so the decimal separator is always ".",
               // whatever the thread culture; 12.5 is written as "12.5" and not "12,5".
               var _nfi = new System.Globalization.NumberFormatInfo();
               _nfi.NumberDecimalSeparator = ".";
               // Category 4 graphics get no dimension output at all.
               if (graphicCat == 4) {
                    return;
               }
               // All offsets scale with dimtextscale: idstance1 is the gap above the top Y for the
               // horizontal chain, idstance2 the gap right of the last X for the vertical chain,
               // and idstance3 the overhang at line ends. At dimtextscale 2 they are 40, 40 and
               // 10, and tailLength is 30.
               double idstance1 = 20 * dimtextscale;
               double idstance2 = 20 * dimtextscale;
               double idstance3 = 5 * dimtextscale;
               double tailLength = 15 * dimtextscale;
               // The dot diameter is fixed and does not scale, unlike the offsets above.
               double HandleSizeS = 1.5;
               // Font size used for the dimension numbers on both chains.
               double smallHandleSize = HandleSize * dimtextscale;
               double strockThickness = 0.1;
               string str;
               Typeface typeface = new Typeface(new FontFamily(Properties.Settings.Default.DefaultFontFamily),
                  FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
               List<double> dimX = new List<double>();
               List<double> dimY = new List<double>();

               // The code below reads dimX[0], dimY[0] and the last entries, so each list needs at
               // least one value once the panel edges are added, or an ArgumentOutOfRangeException
               // is thrown.
               getDimPointsX(ref dimX);
               getDimPointsY(ref dimY); 
               int nx, ny;
               DrawingCanvas canvas = this.Parent as DrawingCanvas;
               if (canvas != null) {
                    var panelGr = canvas.GetPanelGraphic();
                    // Multiplying the offsets by the canvas count puts each later chain farther
                    // from the graphic. With scale 1 and nExportedDim 2 the chain lies 40 away,
                    // and with a count of 0 it lies on the edge.
                    idstance1 *= canvas.nExportedDim;
                    idstance2 *= canvas.nExportedDim;
                    // For opening and strengthening graphics, the panel's edges are added at both
                    // ends so the chain covers the whole panel. The right edge is added only if it
                    // is more than 0.1 from the last X, which avoids a zero-length end segment.
                    // Top and Bottom are always added, and the 0.1 check in the loop skips any
                    // duplicate.
                    if (graphicCat == 2 || graphicCat == 3) {
                         if (panelGr != null) {
                              Rect rect = panelGr.GetBoundingRectangle();
                              dimX.Insert(0, rect.Left);
                              if (Math.Abs(rect.Right - dimX[dimX.Count - 1]) > 0.1)
                                   dimX.Add(rect.Right);
                              dimY.Insert(0, rect.Top);
                              dimY.Add(rect.Bottom);
                         }
                    }
               } else return;
               // Counts are taken after any panel edges were inserted.
               nx = dimX.Count;
               ny = dimY.Count;
               // Baseline of the horizontal chain at dimY[0] - idstance1, running from the first X
               // to the last X and extended by idstance3 on each side.
               xParent.Add(new XElement("Line",
                   new XAttribute("X1", (dimX[0] - idstance3).ToString(_nfi)),
                   new XAttribute("Y1", (dimY[0] - idstance1).ToString(_nfi)),
                   new XAttribute("X2", (dimX[nx - 1] + idstance3).ToString(_nfi)),
                   new XAttribute("Y2", (dimY[0] - idstance1).ToString(_nfi)),
                   new XAttribute("Stroke", handleBrush3.Color.ToString()),
                   new XAttribute("StrokeThickness", "0.5")));
               // For each X this writes a tick crossing the baseline (idstance3 above it,
               // tailLength below it), a dot on the baseline and, from the second point on, the
               // distance to the previous X.
               for (int ix = 0; ix < dimX.Count; ix++) {
                    xParent.Add(new XElement("Line",
                        new XAttribute("X1", dimX[ix].ToString(_nfi)),
                        new XAttribute("Y1", (dimY[0] - idstance1 - idstance3).ToString(_nfi)),
                        new XAttribute("X2", dimX[ix].ToString(_nfi)),
                        new XAttribute("Y2", (dimY[0] - idstance1 + tailLength).ToString(_nfi)),
                        new XAttribute("Stroke", handleBrush3.Color.ToString()),
                        new XAttribute("StrokeThickness", "0.5")));
                    //Graphics head
                    var ellipse = new XElement("Ellipse",
                        new XAttribute("Height", HandleSizeS.ToString(_nfi)),
                        new XAttribute("Width", HandleSizeS.ToString(_nfi)),
                        new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                        new XAttribute("Fill", handleBrush3.Color.ToString()),
                        new XAttribute("Stroke", handleBrush3.Color.ToString()),
                        new XAttribute("StrokeThickness", "0.5")
                        );
                    // The Ellipse gets its position only through a TranslateTransform, shifted by
                    // half the diameter so the dot is centred on the tick and baseline crossing.
                    var ellipseRenderTransform = new XElement("Ellipse.RenderTransform");
                    var translateTransform = new XElement("TranslateTransform",
                       new XAttribute("X", (dimX[ix] - HandleSizeS / 2.0).ToString(_nfi)),
                       new XAttribute("Y", (dimY[0] - idstance1 - HandleSizeS / 2.0).ToString(_nfi)));
                    ellipseRenderTransform.Add(translateTransform);
                    ellipse.Add(ellipseRenderTransform);
                    xParent.Add(ellipse);
                    //Graphics head
                    if (ix > 0) {
                         // Gaps under 0.1, negative ones included, get no label. The continue also
                         // skips the O/V tag block below, so if the last point lies on the
                         // previous one no tag is written.
                         if ((dimX[ix] - dimX[ix - 1]) < 0.1) continue; // same position as above
                         double range = dimX[ix] - dimX[ix - 1];
                         str = range.ToString("F1");
                         // F1 is used by default and F0 when the rounded fractional part is under
                         // 0.1. For 250.04, Round gives 250.0 and Floor 250, so the text is "250";
                         // for 250.46 the difference is 0.5, so the text is "250.5".
                         if (Math.Round(range, 1) - Math.Floor(range) < 0.1) str = range.ToString("F0");
                         FormattedText formattedText = new FormattedText(
                         str,
                         System.Globalization.CultureInfo.InvariantCulture,
                         FlowDirection.LeftToRight,
                         typeface,
                         smallHandleSize,
                         handleBrush3, pixelperdip);
                         // The box is padded by 2, centred on the midpoint of the two X values,
                         // and its top sits smallHandleSize + 2 above the baseline, so the text
                         // rests on the line.
                         double textWidth = formattedText.Width + 2;
                         Rect rect = new Rect((dimX[ix] + dimX[ix - 1]) / 2d - textWidth / 2.0, dimY[0] - idstance1 - (smallHandleSize + 2),
                                                             textWidth + 2, smallHandleSize + 2);
                         formattedText.TextAlignment = TextAlignment.Left;
                         formattedText.Trimming = TextTrimming.CharacterEllipsis;
                         formattedText.MaxLineCount = int.MaxValue;
                         // The number is written as a filled Path of glyph outlines, not as a text
                         // element, so the output holds shapes and no font reference.
                         var path = new XElement("Path",
                            new XAttribute("StrokeThickness", strockThickness.ToString(_nfi)),
                            new XAttribute("StrokeDashArray", ""),
                            new XAttribute("StrokeDashCap", "Flat"),
                            new XAttribute("StrokeDashOffset", "0"),
                            new XAttribute("StrokeStartLineCap", "Flat"),
                            new XAttribute("StrokeEndLineCap", "Flat"),
                            new XAttribute("StrokeLineJoin", "Miter"),
                            new XAttribute("StrokeMiterLimit", "10"),
                            new XAttribute("Fill", handleBrush3.Color.ToString()),
                            new XAttribute("Stroke", handleBrush3.Color.ToString()));
                         var data = new XElement("Path.Data");
                         path.Add(data);
                         // The geometry is built at the box's top-left corner. Only a
                         // GeometryGroup result is written; any other result leaves Path.Data
                         // empty.
                         var geometry = formattedText.BuildGeometry(new Point(rect.Left, rect.Top));
                         if (geometry is GeometryGroup) {
                              this.ExportGeometryGroup(data, geometry as GeometryGroup);
                         }
                         xParent.Add(path);
                    }
                    // At the right end of the horizontal chain, opening graphics get "O" and
                    // strengthening graphics get "V", followed by the matching canvas counter plus
                    // one; with a counter of 0 the tag is "O1".
                    if (ix == dimX.Count - 1) {
                         Point tp = new Point(dimX[ix] + idstance3, dimY[0] - idstance1 + 4);
                         if (GetGraphicCat() == 2) {  // Opening dimensions
                              str = "O" + (canvas.nExportedOpeningDim + 1).ToString();
                              ExportText(xParent, tp, str, 8, false, handleBrush5, 0.1, null);
                         } else if (GetGraphicCat() == 3) { // Strengthening dimensions
                              str = "V" + (canvas.nExportedStrentheningDim + 1).ToString();
                              ExportText(xParent, tp, str, 8, false, handleBrush5, 0.1, null);
                         }
                    }
               }
               // Baseline of the vertical chain at the last X plus idstance2, from the first Y
               // minus idstance3 to the last Y plus idstance3.
               xParent.Add(new XElement("Line",
                   new XAttribute("X1", (dimX[nx - 1] + idstance2).ToString(_nfi)),
                   new XAttribute("Y1", (dimY[0] - idstance3).ToString(_nfi)),
                   new XAttribute("X2", (dimX[nx - 1] + idstance2).ToString(_nfi)),
                   new XAttribute("Y2", (dimY[ny - 1] + idstance3).ToString(_nfi)),
                   new XAttribute("Stroke", handleBrush3.Color.ToString()),
                   new XAttribute("StrokeThickness", "0.5")));
               for (int iy = 0; iy < dimY.Count; iy++) {
                    // Each Y gets a tick reaching tailLength left and idstance3 right of the
                    // vertical baseline, then a dot centred on the baseline.
                    xParent.Add(new XElement("Line",
                        new XAttribute("X1", (dimX[nx - 1] + idstance2 - tailLength).ToString(_nfi)),
                        new XAttribute("Y1", dimY[iy].ToString(_nfi)),
                        new XAttribute("X2", (dimX[nx - 1] + idstance2 + idstance3).ToString(_nfi)),
                        new XAttribute("Y2", dimY[iy].ToString(_nfi)),
                        new XAttribute("Stroke", handleBrush3.Color.ToString()),
                        new XAttribute("StrokeThickness", "0.5")));
                    //Graphics head
                    var ellipse = new XElement("Ellipse",
                        new XAttribute("Height", HandleSizeS.ToString(_nfi)),
                        new XAttribute("Width", HandleSizeS.ToString(_nfi)),
                        new XAttribute("RenderTransformOrigin", "0.5,0.5"),
                        new XAttribute("Fill", handleBrush3.Color.ToString()),
                        new XAttribute("Stroke", handleBrush3.Color.ToString()),
                        new XAttribute("StrokeThickness", "0.5")
                        );
                    var ellipseRenderTransform = new XElement("Ellipse.RenderTransform");
                    var translateTransform = new XElement("TranslateTransform",
                       new XAttribute("X", (dimX[nx - 1] + idstance2 - HandleSizeS / 2.0).ToString(_nfi)),
                       new XAttribute("Y", (dimY[iy] - HandleSizeS / 2.0).ToString(_nfi)));
                    ellipseRenderTransform.Add(translateTransform);
                    ellipse.Add(ellipseRenderTransform);
                    xParent.Add(ellipse);
                    //Graphics head
                    if (iy > 0) {
                         // Same 0.1 skip as the horizontal chain; here the continue only skips the
                         // label, since the tag block below runs for iy 0.
                         if ((dimY[iy] - dimY[iy - 1]) < 0.1) continue; // same position as above
                         double range = dimY[iy] - dimY[iy - 1];
                         str = range.ToString("F1");
                         // Same F1/F0 rule as the horizontal values.
                         if (Math.Round(range, 1) - Math.Floor(range) < 0.1) str = range.ToString("F0");
                         FormattedText formattedText = new FormattedText(
                         str,
                         System.Globalization.CultureInfo.InvariantCulture,
                         FlowDirection.LeftToRight,
                         typeface,
                         smallHandleSize,
                         handleBrush3, pixelperdip);
                         double textWidth = formattedText.Width + 2;
                         // The box is first centred on the last X and on the vertical midpoint of
                         // the two Y values. The rotation and translation below then move it onto
                         // the vertical baseline.
                         Rect rect = new Rect(dimX[nx - 1] - textWidth / 2.0, (dimY[iy] + dimY[iy - 1]) / 2d - (smallHandleSize / 2.0 + 1),
                                                             textWidth + 2, smallHandleSize + 2);
                         var path = new XElement("Path",
                            new XAttribute("StrokeThickness", strockThickness.ToString(_nfi)),
                            new XAttribute("StrokeDashArray", ""),
                            new XAttribute("StrokeDashCap", "Flat"),
                            new XAttribute("StrokeDashOffset", "0"),
                            new XAttribute("StrokeStartLineCap", "Flat"),
                            new XAttribute("StrokeEndLineCap", "Flat"),
                            new XAttribute("StrokeLineJoin", "Miter"),
                            new XAttribute("StrokeMiterLimit", "10"),
                            new XAttribute("Fill", handleBrush3.Color.ToString()),
                            new XAttribute("Stroke", handleBrush3.Color.ToString()));
                         var data = new XElement("Path.Data");
                         path.Add(data);
                         var geometry = formattedText.BuildGeometry(new Point(rect.Left, rect.Top));
                         if (geometry is GeometryGroup) {
                              this.ExportGeometryGroup(data, geometry as GeometryGroup);
                         }
                         // A TransformGroup applies its children in order. The text is turned -90
                         // degrees about (last X, midpoint) so it reads bottom to top, and is then
                         // moved right by idstance2 + smallHandleSize/2 + 1 to lie beside the
                         // baseline. With scale 1, a font size of 10 and nExportedDim 1 the shift
                         // is 26.
                         var transform = new XElement("Path.RenderTransform");
                         var transformGroup = new XElement("TransformGroup");
                         var rotateTransform = new XElement("RotateTransform",
                              new XAttribute("Angle", "-90"),
                              new XAttribute("CenterX", dimX[nx - 1].ToString(_nfi)),
                              new XAttribute("CenterY", ((dimY[iy] + dimY[iy - 1]) / 2d).ToString(_nfi)));
                         transformGroup.Add(rotateTransform);
                         var translateTransform2 = new XElement("TranslateTransform",
                              new XAttribute("X", (idstance2 + smallHandleSize / 2.0 + 1).ToString(_nfi)),
                              new XAttribute("Y", "0"));
                         transformGroup.Add(translateTransform2);
                         transform.Add(transformGroup);
                         path.Add(transform);
                         xParent.Add(path);
                    }
                    // The top end of the vertical chain gets the same O/V tag as the horizontal
                    // one, placed near the baseline's upper end, with -90.0 passed as the extra
                    // ExportText argument.
                    if (iy == 0) {
                         Point tp = new Point(dimX[nx - 1] + idstance2 - smallHandleSize, dimY[0] - idstance3 - 4);
                         if (GetGraphicCat() == 2) {  // Opening dimensions
                              string str1 = "O" + (canvas.nExportedOpeningDim + 1).ToString();
                              ExportText(xParent, tp, str1, 8, false, handleBrush5, 0.1, null, -90.0);
                         } else if (GetGraphicCat() == 3) { // Strengthening dimensions
                              string str1 = "V" + (canvas.nExportedStrentheningDim + 1).ToString();
                              ExportText(xParent, tp, str1, 8, false, handleBrush5, 0.1, null, -90.0);
                         }
                    }
               }
          }

          // Helper method to export GeometryGroup elements
          protected void ExportGeometryGroup(XElement xParent, GeometryGroup geometryGroup) {
               // Nested GeometryGroups are written as nested GeometryGroup elements through
               // recursion. Each PathGeometry becomes one element whose Figures attribute joins
               // every figure's path-markup string, formatted with ".", using spaces. Child
               // geometries of any other type are skipped without output.
               var _nfi = new System.Globalization.NumberFormatInfo();
               _nfi.NumberDecimalSeparator = ".";
               var geometryGroupElement = new XElement("GeometryGroup");
               xParent.Add(geometryGroupElement);
               foreach (Geometry geometry in geometryGroup.Children) {
                    if (geometry is GeometryGroup) {
                         this.ExportGeometryGroup(geometryGroupElement, geometry as GeometryGroup);
                    } else if (geometry is PathGeometry) {
                         var pathGeometry = geometry as PathGeometry;
                         var figuresBuilder = new StringBuilder();
                         foreach (PathFigure figure in pathGeometry.Figures) {
                              // PathFigure.ToString with a format provider gives mini-language
                              // path markup, so the figure can be read back as a Figures string.
                              figuresBuilder.Append(figure.ToString(_nfi));
                              figuresBuilder.Append(" ");
                         }
                         var pathGeometryElement = new XElement("PathGeometry",
                              new XAttribute("Figures", figuresBuilder.ToString()));
                         geometryGroupElement.Add(pathGeometryElement);
                    }
               }
          }

          // Export UCS symbol
          public void ExportUcsSymbol(XElement xParent) {
          }

          /// <summary>
          /// Only category 1 graphics get anchor labels, and only when the parent is a
          /// DrawingCanvas with a panel graphic; otherwise the method returns without output.
          /// </summary>
          public void ExportAnchorLabel(XElement xParent, List<string> labelText, double gcWidth) {
               if (graphicCat != 1) return;
               DrawingCanvas canvas = this.Parent as DrawingCanvas;
               if (canvas != null) {
                    GraphicsBase panelGr = canvas.GetPanelGraphic();
                    if (panelGr == null) return;
                    double eSize = 16;
                    double deltaX = 2;
                    double deltaY = 10;
                    var _nfi = new System.Globalization.NumberFormatInfo();
                    _nfi.NumberDecimalSeparator = ".";
                    // Anchor points are placed relative to the panel's bottom-left corner, and the
                    // Y values of points one to four are first flipped against SlabHeight. For
                    // example, with btmLeft (100,500), SlabHeight 300 and PtL1 (20,50), Pt.Y
                    // becomes 250, the point becomes (120,250), and the offsets move it to
                    // (122,260).
                    Rect rect = panelGr.GetBoundingRectangle();
                    Point btmLeft = rect.BottomLeft;
                    Point Pt = canvas.PtL1;
                    Pt.Y = canvas.SlabHeight - canvas.PtL1.Y;
                    Pt.X = btmLeft.X + Pt.X;
                    Pt.Y = btmLeft.Y - Pt.Y;
                    // Each numeral is moved by deltaX right and deltaY down from its anchor.
                    Pt.X += deltaX;
                    Pt.Y += deltaY;
                    this.ExportText(xParent, Pt, "①", eSize, false, handleBrush6, 0.1, null);

                    // Points on the right side take their X from the slab's right edge, SlabWidth
                    // minus the point's X, before moving into panel space.
                    Pt.X = canvas.SlabWidth - canvas.PtR1.X;
                    Pt.Y = canvas.SlabHeight - canvas.PtR1.Y;
                    Pt.X = btmLeft.X + Pt.X;
                    Pt.Y = btmLeft.Y - Pt.Y;
                    Pt.X += deltaX;
                    Pt.Y += deltaY;
                    this.ExportText(xParent, Pt, "②", eSize, false, handleBrush6, 0.1, null);

                    Pt.X = canvas.PtL2.X;
                    Pt.Y = canvas.SlabHeight - canvas.PtL2.Y;
                    Pt.X = btmLeft.X + Pt.X;
                    Pt.Y = btmLeft.Y - Pt.Y;
                    Pt.X += deltaX;
                    Pt.Y += deltaY;
                    string tst = canvas.getDataFromPositionStr("SpacerBolt", "ld", 0);
                    this.ExportText(xParent, Pt, "③", eSize, false, handleBrush6, 0.1, null);

                    Pt.X = canvas.SlabWidth - canvas.PtR2.X;
                    Pt.Y = canvas.SlabHeight - canvas.PtR2.Y;
                    Pt.X = btmLeft.X + Pt.X;
                    Pt.Y = btmLeft.Y - Pt.Y;
                    Pt.X += deltaX;
                    Pt.Y += deltaY;
                    string tst1 = canvas.getDataFromPositionStr("SpacerBolt", "ld", 1);
                    this.ExportText(xParent, Pt, "④", eSize, false, handleBrush6, 0.1, null);

                    // For the third pair the Y values are used as stored, with no SlabHeight flip,
                    // and the downward offset is eSize (16) rather than deltaY.
                    Pt = canvas.PtL3;
                    Pt.X = btmLeft.X + Pt.X;
                    Pt.Y = btmLeft.Y - Pt.Y;
                    Pt.X += deltaX;
                    Pt.Y += eSize;
                    this.ExportText(xParent, Pt, "⑤", eSize, false, handleBrush6, 0.1, null);

                    // PtR3 mirrors X against SlabWidth as in the other right-side points, but
                    // keeps its Y unflipped like PtL3.
                    Pt.X = canvas.SlabWidth - canvas.PtR3.X;
                    Pt.Y = canvas.PtR3.Y;
                    Pt.X = btmLeft.X + Pt.X;
                    Pt.Y = btmLeft.Y - Pt.Y;
                    Pt.X += deltaX;
                    Pt.Y += eSize;
                    this.ExportText(xParent, Pt, "⑥", eSize, false, handleBrush6, 0.1, null);

                    //Labeling
                    Typeface typeface = new Typeface(new FontFamily(Properties.Settings.Default.DefaultFontFamily),
                     FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                    double maxWidth = 0.0;
                    eSize = 14;
                    for (int ix = 0; ix < labelText.Count; ix++) {
                         FormattedText formattedText = new FormattedText(
                         labelText[ix],
                         System.Globalization.CultureInfo.InvariantCulture,
                         FlowDirection.LeftToRight,
                         typeface,
                         eSize,
                         handleBrush6);
                         maxWidth = Math.Max(formattedText.Width + 2, maxWidth);
                    }
                    // The caption column starts 30 * dimtextscale left of the panel's left edge
                    // and 100 below its bottom edge.
                    maxWidth = 30.0 * dimtextscale;
                    Pt = btmLeft;
                    Pt.X = btmLeft.X - maxWidth;
                    Pt.Y += 100;
                    // The first caption is written at size 18 and the rest at 14. Every step down
                    // is (14 + 5) * dimtextscale, so at scale 1 the lines are 19 apart, the first
                    // step included.
                    for (int ix = 0; ix < labelText.Count; ix++) {
                         if (ix == 0) this.ExportText(xParent, Pt, labelText[ix], 18, false, handleBrush6, 0.1, null);
                         else this.ExportText(xParent, Pt, labelText[ix], eSize, false, handleBrush6, 0.1, null);
                         Pt.Y += (eSize + 5) * dimtextscale;
                    }
               }
          }
     }
}
