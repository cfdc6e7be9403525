/*
 * Builds WPF XAML shape elements (Path, Line, RectangleGeometry) for two cross sections of a
 * panel, "A - A" and "B - B", and appends them all to a caller-supplied XElement. Geometry and
 * load data come from the hosting DrawingCanvas through its section, side and strengthening
 * rectangle lists and its position-string lookups. The section bodies are emitted first, then the
 * cut markers at the gravity point, then fixing marks, labelled leaders and load lines with
 * dimensions beside each section. Local state links the stages: rcAllLeft keeps the first
 * section's bounds after rcAll is reused for the second, and ptLine/ytextStep group labels that
 * fall on the same spot. The stages must run in this order because later stages read bounds and
 * lists filled by earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using Point = System.Windows.Point;

namespace DrawToolsLib
{
    public abstract partial class GraphicsBase : DrawingVisual
    {
        /// <summary>
        /// Emits the complete section drawing into xParent. thick offsets positions from a
        /// section's edge to the wall face, height is the vertical extent used to mirror top and
        /// bottom positions, and cavity is the horizontal gap bridged by load lines and dimensions.
        /// hxL/brL/arL and hxR/brR/arR set the left and right lowest-load line and its optional
        /// horizontal extension. Nothing is returned; the result is the elements added to xParent
        /// in emission order.
        /// </summary>
        public void ExportSectionwithLoad2(XElement xParent, double dist, double thick, double height, double cavity, double hxL, double brL, double arL, double hxR, double brR, double arR)
        {

            // The method only works when this graphic is hosted directly in a DrawingCanvas that
            // can supply a panel graphic. In either null case it returns before touching xParent,
            // so the caller gets no elements and no error.
            DrawingCanvas panel = this.Parent as DrawingCanvas;
            if (panel == null) return;
            GraphicsBase gBase = panel.GetPanelGraphic();
            if (gBase == null) return;

            // Everything below may throw: list indexing, double.Parse on looked-up strings and the
            // canvas lookups. Any exception is rethrown to the caller, and elements already added
            // to xParent stay there, so a failure can leave a partly built drawing.
            try
            {

                // gapTW places the cut markers 20 units beyond the top and bottom of rc, and it is
                // added again to the offset of the lowest-load Y dimensions. upDim (20) sets how
                // far labels, extension lines and dimensions sit below the section, and the length
                // of the short horizontal ticks.
                double gapTW = 20.0;
                double upDim = 20.0;

                // rc is the panel graphic's bounds and serves as the origin for most positions
                // below. pt1 is its top-right corner, but every later use of pt1 overwrites X, so
                // in effect only rc.Top is taken from it.
                Rect rc = gBase.GetBoundingRectangle();
                Point gp = rc.TopRight;
                Point pt1 = gp;

                // Every number written into an XAML attribute through this provider uses '.' as
                // its decimal separator, whatever the current culture is. Values that go through
                // plain ToString() and double.Parse use the current culture instead, and they
                // round-trip because formatting and parsing use the same culture.
                var provider = new NumberFormatInfo();
                provider.NumberDecimalSeparator = ".";

                // Rect is a struct, so rcAll is a copy of the first section rectangle and the
                // Union calls below grow only this local, never the list entry. This index throws
                // if secrcList is empty, and the method then rethrows.
                Rect rcAll = panel.secrcList[0];

                // rcList records every rectangle emitted for section A: first the section
                // rectangles, then each side rectangle as it is processed. Later side rectangles
                // are therefore also tested against earlier side rectangles when deciding whether
                // they lie inside something already drawn.
                List<Rect> rcList = new List<Rect>();

                for (int mm = 0; mm < panel.secrcList.Count; mm++)
                {
                    // Each section rectangle becomes a solid-stroked Path with the hatch brush as
                    // fill. An empty StrokeDashArray gives a continuous outline.
                    XElement xPath = new XElement("Path",
                            new XAttribute("Stroke", handleBrush1.Color.ToString()),
                            new XAttribute("StrokeThickness", graphicsLineWidth.ToString(provider)),
                            new XAttribute("StrokeDashArray", "")
                        );
                    ExportBrush(xPath, "Fill", hatchBrush);
                    XElement xPathData = new XElement("Path.Data");
                    xPath.Add(xPathData);
                    // Rect.ToString(provider) writes "x,y,width,height", which
                    // RectangleGeometry.Rect parses back; radii of 0 keep the corners square.
                    xPathData.Add(new XElement("RectangleGeometry",
                             new XAttribute("Rect", panel.secrcList[mm].ToString(provider)),
                             new XAttribute("RadiusX", "0"),
                             new XAttribute("RadiusY", "0")
                            ));
                    xParent.Add(xPath);

                    rcList.Add(panel.secrcList[mm]);
                    // After this loop rcAll is the union of all section rectangles, e.g.
                    // rectangles at Y 100–200 and 200–350 with equal X and width give one rect
                    // from 100 to 350.
                    rcAll.Union(panel.secrcList[mm]);
                }
                // Side rectangles from leftrcList are classified as inside or outside the section
                // and drawn with matching styles. Zero-height entries are horizontal lines that
                // may be stretched into rectangles.
                for (int mm = 0; mm < panel.leftrcList.Count; mm++)
                {
                    Rect tempSR = panel.leftrcList[mm];
                    // tempSR is a struct copy, so stretching it below does not alter leftrcList.
                    // bInside stays false unless one of the already collected rectangles matches
                    // the test for this entry's kind.
                    bool bInside = false;
                    for (int nn = 0; nn < rcList.Count; nn++)
                    {
                        // A zero-height entry counts as inside when an already collected rectangle
                        // fully contains it.
                        if (panel.leftrcList[mm].Height == 0.0)
                        {
                            if (rcList[nn].Contains(panel.leftrcList[mm]))
                            {
                                bInside = true;
                                break;
                            }
                        }
                        else
                        {
                            // For entries with height, Intersect turns rcTest into Rect.Empty when
                            // there is no overlap; its Height is negative infinity, so the 0.1
                            // test fails. Example: collected rect Y 100–200 and side rect Y
                            // 150–300 overlap by 50, so the side rect is inside unless it fully
                            // contains the collected rect.
                            Rect rcTest = rcList[nn];
                            rcTest.Intersect(panel.leftrcList[mm]);
                            if ((rcTest.Height > 0.1) && (panel.leftrcList[mm].Contains(rcList[nn]) == false))
                            {
                                bInside = true;
                                break;
                            }
                        }
                    }
                    // A zero-height line not covered by the section is stretched to reach it. The
                    // first section rectangle is treated as the topmost and the last as the
                    // bottommost. Example: a line at Y 50 with the first section top at 120
                    // becomes a rect from Y 50 with height 70. A line between those bounds keeps
                    // zero height.
                    if ((panel.leftrcList[mm].Height == 0.0) && (bInside == false))
                    {
                        if (panel.leftrcList[mm].Bottom < panel.secrcList[0].Top)
                        {
                            tempSR.Y = panel.leftrcList[mm].Bottom;
                            tempSR.Height = panel.secrcList[0].Top - panel.leftrcList[mm].Bottom;
                        }
                        else if (panel.leftrcList[mm].Top > panel.secrcList[panel.secrcList.Count - 1].Bottom)
                        {
                            tempSR.Y = panel.secrcList[panel.secrcList.Count - 1].Bottom;
                            tempSR.Height = panel.leftrcList[mm].Top - panel.secrcList[panel.secrcList.Count - 1].Bottom;
                        }
                    }

                    // Side rectangles get no fill. Outside ones use the normal line width with a
                    // solid stroke.
                    XElement xPath;
                    xPath = new XElement("Path",
                            new XAttribute("Stroke", handleBrush1.Color.ToString()),
                            new XAttribute("StrokeThickness", graphicsLineWidth.ToString(provider)),
                            new XAttribute("StrokeDashArray", "")
                        );
                    // Inside rectangles are replaced with a thin 0.5 stroke dashed at "4" so that
                    // they read as hidden edges over the hatched section.
                    if (bInside)
                    {
                        xPath = new XElement("Path",
                                new XAttribute("Stroke", handleBrush1.Color.ToString()),
                                new XAttribute("StrokeThickness", 0.5.ToString(provider)),
                                new XAttribute("StrokeDashArray", "4")
                            );
                    }
                    XElement xPathData = new XElement("Path.Data");
                    xPath.Add(xPathData);
                    xPathData.Add(new XElement("RectangleGeometry",
                             new XAttribute("Rect", tempSR.ToString(provider)),
                             new XAttribute("RadiusX", "0"),
                             new XAttribute("RadiusY", "0")
                            ));
                    xParent.Add(xPath);

                    // The processed rectangle, stretched or not, joins rcList so later side
                    // rectangles are tested against it, and it widens rcAll for the dimension.
                    rcList.Add(tempSR);
                    rcAll.Union(tempSR);
                }

                // The horizontal dimension spans the full width of section A, and its offset sits
                // at half the combined height above the bottom. Example: bottom 600 and height 200
                // give an offset Y of 500.
                Point pt2 = rcAll.BottomLeft;
                double ptStartX = rcAll.Left;
                double ptEndX = rcAll.Right;
                double ptOffsetY = pt2.Y - rcAll.Height / 2;
                ExportXDimension(xParent, pt2, ptStartX, ptEndX, ptOffsetY, 2);
                // The section title sits 15 units left of the bottom-left corner and upDim + 30 =
                // 50 units below it.
                Point pt3 = rcAll.BottomLeft;
                pt3.X -= 15.0;
                pt3.Y += upDim + 30.0;
                ExportText(xParent, pt3, "A - A", 14, false);

                // The lookup fills four parallel lists. bIsLeft, hList and wList are read at the
                // same index as rcList2, so all must hold at least as many entries as rcList2.
                List<Rect> rcList2 = new List<Rect>();
                List<bool> bIsLeft = new List<bool>();
                List<double> hList = new List<double>();
                List<double> wList = new List<double>();
                panel.GetListOfStrentheningRectFromPositionStr(rcList2, bIsLeft, hList, wList);

                // gravityPoint.X - rc.Left is the split value used by every left/right choice
                // below. Example: gravity X 500 and rc.Left 100 give a threshold of 400.
                var gravityPoint = panel.GetGravityPoint();
                for (int ii = 0; ii < rcList2.Count; ii++)
                {
                    Rect rcL2 = rcList2[ii];
                    bool is2Left = bIsLeft[ii];
                    XElement xPath;
                    bool bFill = true;

                    // Section A takes only strengthening rectangles that start at or before the
                    // threshold. Those ending at or before it are drawn unfilled. With threshold
                    // 400: Left 420 is skipped, Left 300 with width 50 (end 350) is outlined, Left
                    // 380 with width 50 (end 430) is hatched.
                    if (rcL2.Left > gravityPoint.X - rc.Left)
                    {
                        continue;
                    }
                    if (rcL2.Left + wList[ii] <= (gravityPoint.X - rc.Left))
                    {
                        bFill = false;
                    }

                    // The piece is placed from section A's top-left corner. Its Y is rc.Bottom -
                    // rcL2.Bottom, so rc.Bottom 800 and rcL2.Bottom 250 give a top of 550.
                    Point pointL2 = rcAll.TopLeft;
                    pointL2.Y = rc.Bottom - rcL2.Bottom;
                    // Pieces flagged left sit past the wall thickness; the others sit their own
                    // width before the section's left edge.
                    if (is2Left)
                    {
                        pointL2.X += thick;
                    }
                    else
                    {
                        pointL2.X -= rcL2.Width;
                    }
                    // A negative hList value moves the piece by its magnitude: pieces not flagged
                    // left move right (X - h), pieces flagged left move left (X + h). Example: h =
                    // -5 moves them 5 units right or left respectively.
                    if (hList[ii] < 0.0)
                    {
                        pointL2.X = (is2Left == false) ? pointL2.X - hList[ii] : pointL2.X + hList[ii];
                    }
                    Rect subRC = new Rect(pointL2.X, pointL2.Y, rcL2.Width, rcL2.Height);

                    xPath = new XElement("Path",
                                new XAttribute("Stroke", handleBrush1.Color.ToString()),
                                new XAttribute("StrokeThickness", graphicsLineWidth.ToString(provider)),
                                new XAttribute("StrokeDashArray", "")
                            );
                    if (bFill) ExportBrush(xPath, "Fill", hatchBrush);
                    XElement xPathData = new XElement("Path.Data");
                    xPath.Add(xPathData);
                    xPathData.Add(new XElement("RectangleGeometry",
                             new XAttribute("Rect", subRC.ToString(provider)),
                             new XAttribute("RadiusX", "0"),
                             new XAttribute("RadiusY", "0")
                            ));
                    xParent.Add(xPath);
                }

                // rcAllLeft keeps section A's bounds for the markers, leaders and load lines
                // placed later. rcAll is then restarted for section B from the first section
                // rectangle moved to rightrcList[0].X, which throws if rightrcList is empty.
                Rect rcAllLeft = rcAll;
                rcAll = panel.secrcList[0];
                rcAll.X = panel.rightrcList[0].X;

                rcList.Clear();

                // Section B reuses the same section rectangles with identical Y and size, only
                // shifted to rightrcList[0].X, and hatches them as before. rcList is rebuilt from
                // these so the inside tests below see only section B's shapes.
                for (int mm = 0; mm < panel.secrcList.Count; mm++)
                {

                    Rect tempSR = panel.secrcList[mm];
                    tempSR.X = panel.rightrcList[0].X;
                    XElement xPath;

                    xPath = new XElement("Path",
                           new XAttribute("Stroke", handleBrush1.Color.ToString()),
                           new XAttribute("StrokeThickness", graphicsLineWidth.ToString(provider)),
                           new XAttribute("StrokeDashArray", "")
                         );

                    ExportBrush(xPath, "Fill", hatchBrush);
                    XElement xPathData = new XElement("Path.Data");
                    xPath.Add(xPathData);
                    xPathData.Add(new XElement("RectangleGeometry",
                             new XAttribute("Rect", tempSR.ToString(provider)),
                             new XAttribute("RadiusX", "0"),
                             new XAttribute("RadiusY", "0")
                            ));
                    xParent.Add(xPath);
                    rcList.Add(tempSR);
                    rcAll.Union(tempSR);
                }
                // The right side rectangles go through the same inside/outside test, stretching
                // and styling as the left ones, now against section B's collected rectangles.
                for (int mm = 0; mm < panel.rightrcList.Count; mm++)
                {
                    Rect tempSR = panel.rightrcList[mm];
                    bool bInside = false;
                    for (int nn = 0; nn < rcList.Count; nn++)
                    {
                        if (panel.rightrcList[mm].Height == 0.0)
                        {
                            if (rcList[nn].Contains(panel.rightrcList[mm]))
                            {
                                bInside = true;
                                break;
                            }
                        }
                        else
                        {
                            Rect rcTest = rcList[nn];
                            rcTest.Intersect(panel.rightrcList[mm]);
                            if ((rcTest.Height > 0.1) && (panel.rightrcList[mm].Contains(rcList[nn]) == false))
                            {
                                bInside = true;
                                break;
                            }
                        }
                    }
                    if ((panel.rightrcList[mm].Height == 0.0) && (bInside == false))
                    {
                        if (panel.rightrcList[mm].Bottom < panel.secrcList[0].Top)
                        {
                            tempSR.Y = panel.rightrcList[mm].Bottom;
                            tempSR.Height = panel.secrcList[0].Top - panel.rightrcList[mm].Bottom;
                        }
                        else if (panel.rightrcList[mm].Top > panel.secrcList[panel.secrcList.Count - 1].Bottom)
                        {
                            tempSR.Y = panel.secrcList[panel.secrcList.Count - 1].Bottom;
                            tempSR.Height = panel.rightrcList[mm].Top - panel.secrcList[panel.secrcList.Count - 1].Bottom;
                        }
                    }

                    XElement xPath;
                    xPath = new XElement("Path",
                            new XAttribute("Stroke", handleBrush1.Color.ToString()),
                            new XAttribute("StrokeThickness", graphicsLineWidth.ToString(provider)),
                            new XAttribute("StrokeDashArray", "")
                        );
                    if (bInside)
                    {
                        xPath = new XElement("Path",
                                new XAttribute("Stroke", handleBrush1.Color.ToString()),
                                new XAttribute("StrokeThickness", 0.5.ToString(provider)),
                                new XAttribute("StrokeDashArray", "4")
                            );
                    }
                    XElement xPathData = new XElement("Path.Data");
                    xPath.Add(xPathData);
                    xPathData.Add(new XElement("RectangleGeometry",
                             new XAttribute("Rect", tempSR.ToString(provider)),
                             new XAttribute("RadiusX", "0"),
                             new XAttribute("RadiusY", "0")
                            ));
                    xParent.Add(xPath);
                    rcList.Add(tempSR);
                    rcAll.Union(tempSR);
                }

                // The dimension and "B - B" title for section B are placed the same way as for A,
                // except the title is shifted 10 units left instead of 15.
                pt2 = rcAll.BottomLeft;
                ptStartX = rcAll.Left;
                ptEndX = rcAll.Right;
                ptOffsetY = pt2.Y - rcAll.Height / 2;
                ExportXDimension(xParent, pt2, ptStartX, ptEndX, ptOffsetY, 3);
                pt3 = rcAll.BottomLeft;
                pt3.X -= 10.0;
                pt3.Y += upDim + 30.0;
                ExportText(xParent, pt3, "B - B", 14, false);

                // center and center2 are the ends of the cut line on the panel: at the gravity
                // point's X, gapTW above rc.Top and gapTW below rc.Bottom.
                Point center = new Point();
                Point center2 = new Point();
                center = gravityPoint;
                center.Y = rc.Top - gapTW;
                center2 = gravityPoint;
                center2.Y = rc.Bottom + gapTW;

                #region -- Zebu acuu line --
                // A dash-dot line (pattern 10,4,1,4) is drawn through the gravity point and
                // extends 5 units past each end point.
                XElement xElem = xParent;
                xElem.Add(new XElement("Line",
                   new XAttribute("X1", (center.X).ToString(provider)),
                   new XAttribute("Y1", (center.Y - 5.0).ToString(provider)),
                   new XAttribute("X2", (center2.X).ToString(provider)),
                   new XAttribute("Y2", (center2.Y + 5.0).ToString(provider)),
                   new XAttribute("Stroke", handleBrush1.Color.ToString()),
                   new XAttribute("StrokeThickness", 0.5.ToString(provider)),
                   new XAttribute("StrokeDashArray", "10,4,1,4")
                 ));
                #endregion

                // This builds a filled triangle. Its tip is 7 units left of the cut line, and its
                // vertical base runs 2 units left of the line from Y - 5 to Y + 5, so it points
                // left. The path closes by returning to the tip.
                Point ptCenter1 = center;
                ptCenter1.X -= 7.0;
                Point ptCenter2 = ptCenter1;
                ptCenter2.X += 5.0;
                ptCenter2.Y += 5;
                Point ptCenter3 = ptCenter2;
                ptCenter3.Y -= 10;
                xElem.Add(new XElement("Path",
                    new XAttribute("Fill", handleBrush1.Color.ToString()),
                    new XAttribute("Data",
                    String.Format("M{0},{1} L{2},{3} L{4},{5} L{6},{7}",
                    ptCenter1.X.ToString(provider),
                    ptCenter1.Y.ToString(provider),
                    ptCenter2.X.ToString(provider),
                    ptCenter2.Y.ToString(provider),
                    ptCenter3.X.ToString(provider),
                    ptCenter3.Y.ToString(provider),
                    ptCenter1.X.ToString(provider),
                    ptCenter1.Y.ToString(provider)))
                ));

                // The "A" label sits HandleSize left of the left tip and 6 units lower, in
                // handleBrush3.
                Point ptTemp = ptCenter1;
                ptTemp.X -= HandleSize;
                ptTemp.Y += 6.0;
                ExportText(xParent, ptTemp, "A", 10, false, handleBrush3, 0.1, null, 0.0);

                // Moving the tip by 14 to 7 units right of the line, with the base 5 back toward
                // it, mirrors the triangle so it points right; "B" goes 3 units past that tip.
                ptCenter1.X += 14.0;
                ptCenter2 = ptCenter1;
                ptCenter2.X -= 5.0;
                ptCenter2.Y += 5;
                ptCenter3 = ptCenter2;
                ptCenter3.Y -= 10;
                xElem.Add(new XElement("Path",
                    new XAttribute("Fill", handleBrush1.Color.ToString()),
                    new XAttribute("Data",
                    String.Format("M{0},{1} L{2},{3} L{4},{5} L{6},{7}",
                    ptCenter1.X.ToString(provider),
                    ptCenter1.Y.ToString(provider),
                    ptCenter2.X.ToString(provider),
                    ptCenter2.Y.ToString(provider),
                    ptCenter3.X.ToString(provider),
                    ptCenter3.Y.ToString(provider),
                    ptCenter1.X.ToString(provider),
                    ptCenter1.Y.ToString(provider)))
                ));

                ptTemp = ptCenter1;
                ptTemp.X += 3;
                ptTemp.Y += 6.0;
                ExportText(xParent, ptTemp, "B", 10, false, handleBrush3, 0.1, null, 0.0);

                // The same pair of arrows and labels is repeated at the lower end of the cut line.
                ptCenter1 = center2;
                ptCenter1.X -= 7.0;
                ptCenter2 = ptCenter1;
                ptCenter2.X += 5.0;
                ptCenter2.Y += 5;
                ptCenter3 = ptCenter2;
                ptCenter3.Y -= 10;
                xElem.Add(new XElement("Path",
                    new XAttribute("Fill", handleBrush1.Color.ToString()),
                    new XAttribute("Data",
                    String.Format("M{0},{1} L{2},{3} L{4},{5} L{6},{7}",
                    ptCenter1.X.ToString(provider),
                    ptCenter1.Y.ToString(provider),
                    ptCenter2.X.ToString(provider),
                    ptCenter2.Y.ToString(provider),
                    ptCenter3.X.ToString(provider),
                    ptCenter3.Y.ToString(provider),
                    ptCenter1.X.ToString(provider),
                    ptCenter1.Y.ToString(provider)))
                ));

                ptTemp = ptCenter1;
                ptTemp.X -= HandleSize;
                ptTemp.Y += 6.0;
                ExportText(xParent, ptTemp, "A", 10, false, handleBrush3, 0.1, null, 0.0);

                ptCenter1.X += 14.0;
                ptCenter2 = ptCenter1;
                ptCenter2.X -= 5.0;
                ptCenter2.Y += 5;
                ptCenter3 = ptCenter2;
                ptCenter3.Y -= 10;
                xElem.Add(new XElement("Path",
                    new XAttribute("Fill", handleBrush1.Color.ToString()),
                    new XAttribute("Data",
                    String.Format("M{0},{1} L{2},{3} L{4},{5} L{6},{7}",
                    ptCenter1.X.ToString(provider),
                    ptCenter1.Y.ToString(provider),
                    ptCenter2.X.ToString(provider),
                    ptCenter2.Y.ToString(provider),
                    ptCenter3.X.ToString(provider),
                    ptCenter3.Y.ToString(provider),
                    ptCenter1.X.ToString(provider),
                    ptCenter1.Y.ToString(provider)))
                ));

                ptTemp = ptCenter1;
                ptTemp.X += 3;
                ptTemp.Y += 6.0;
                ExportText(xParent, ptTemp, "B", 10, false, handleBrush3, 0.1, null, 0.0);

                // Section B takes strengthening rectangles that end at or after the threshold, and
                // those starting at or after it are drawn unfilled. With threshold 400: a piece
                // from 300 to 350 is skipped, 380–430 is hatched, and one starting at 420 is
                // outlined. A piece crossing the threshold is drawn in both sections.
                for (int ii = 0; ii < rcList2.Count; ii++)
                {

                    Rect rcL2 = rcList2[ii];
                    bool is2Left = bIsLeft[ii];
                    XElement xPath;
                    bool bFill = true;

                    if ((rcL2.Left + wList[ii]) < (gravityPoint.X - rc.Left))
                    {
                        continue;
                    }
                    if (rcL2.Left >= (gravityPoint.X - rc.Left))
                    {
                        bFill = false;
                    }

                    // rcAll now holds section B's bounds, and the left/right offsets are swapped
                    // relative to section A, so the layout is mirrored.
                    Point pointL2 = rcAll.TopLeft;
                    pointL2.Y = rc.Bottom - rcL2.Bottom;
                    if (is2Left)
                    {
                        pointL2.X -= rcL2.Width;
                    }
                    else
                    {
                        pointL2.X += thick;
                    }
                    // The negative-hList shift is mirrored as well: pieces not flagged left move
                    // left by |h| and flagged pieces move right.
                    if (hList[ii] < 0.0)
                    {
                        pointL2.X = (is2Left == false) ? pointL2.X + hList[ii] : pointL2.X - hList[ii];
                    }
                    Rect subRC = new Rect(pointL2.X, pointL2.Y, rcL2.Width, rcL2.Height);
                    xPath = new XElement("Path",
                            new XAttribute("Stroke", handleBrush1.Color.ToString()),
                                new XAttribute("StrokeThickness", graphicsLineWidth.ToString(provider)),
                                new XAttribute("StrokeDashArray", "")
                            );
                    if (bFill) ExportBrush(xPath, "Fill", hatchBrush);
                    XElement xPathData = new XElement("Path.Data");
                    xPath.Add(xPathData);
                    xPathData.Add(new XElement("RectangleGeometry",
                             new XAttribute("Rect", subRC.ToString(provider)),
                             new XAttribute("RadiusX", "0"),
                             new XAttribute("RadiusY", "0")
                            ));
                    xParent.Add(xPath);
                }

                #region -- export HFV information using SpacerBolt part --
                // Hole and load positions are gathered from two sources into parallel string
                // arrays: pointXList holds a vertical position and pointZList holds its label.
                string[] pointXList;
                string[] pointZList;
                List<string> pointHzList = new List<string>();
                List<string> pointZ2List = new List<string>();
                List<string> pointAnotList = new List<string>();
                List<string> pointHsList = new List<string>();
                List<string> pointVL2List = new List<string>();
                List<string> pointULTList = new List<string>();

                List<string> hfvZList = new List<string>();
                List<string> hfvDList = new List<string>();
                List<string> hfvAnotationList = new List<string>();

                // Both lookups fill their lists by index. hfvZList and hfvAnotationList must hold
                // at least as many entries as hfvDList, and pointAnotList as many as pointZ2List.
                // The extra-load lookup also fills pointHzList, which is read alongside these
                // lists when splitting them into two groups.
                panel.getDowelFixingLoadFromPositionStr(hfvZList, hfvDList, hfvAnotationList);
                panel.getExtraloadsFromPositionStr(pointHzList, pointZ2List, pointAnotList, pointHsList, pointVL2List, pointULTList);

                // The arrays are sized for both sources: extra loads fill slots 0 to
                // pointZ2List.Count - 1, and HFV entries follow from startIndex.
                pointXList = new String[pointZ2List.Count + hfvDList.Count];
                pointZList = new String[pointZ2List.Count + hfvDList.Count];
                for (int ii = 0; ii < pointZ2List.Count; ii++)
                {
                    // Parsing uses the current culture, so the looked-up strings must be in that
                    // culture's number format or a FormatException is rethrown.
                    double zTmp = double.Parse(pointZ2List[ii]);
                    string hAnot = pointAnotList[ii];
                    // Labels are numbered in input order (Zh1, Zh2, …), and they keep those
                    // numbers after sorting.
                    pointZList[ii] = string.Format("Zh{0}", ii + 1);
                    string tempStr = hAnot;
                    // Top annotations measure z down from rc.Top, and bottom ones measure it up
                    // from rc.Top + height. Example: rc.Top 100, height 300, z 40 gives 140 for
                    // top and 360 for bottom. An unrecognised annotation leaves the slot null, and
                    // the drawing loops skip null slots.
                    switch (tempStr)
                    {
                        case "TopLeft":
                        case "TopRight":
                            // String.Format given a single argument treats it as the format
                            // string; a plain number string contains no braces, so it comes back
                            // unchanged.
                            pointXList[ii] = String.Format((pt1.Y + zTmp).ToString());
                            break;
                        case "BottomLeft":
                        case "BottomRight":
                            pointXList[ii] = String.Format((pt1.Y + height - zTmp).ToString());
                            break;
                    }

                }

                #region -- hfv --
                // strSort is passed as the comparer to all four Array.Sort calls below.
                StringAsDoubleSort strSort = new StringAsDoubleSort();
                string[] pointX3List = new String[hfvDList.Count];
                int startIndex = pointZ2List.Count;
                for (int ii = 0; ii < hfvDList.Count; ii++)
                {
                    // A positive value is turned into a distance from the other end; zero or less
                    // gives 0. Example: height 300 and value 80 give d = 220.
                    double d = (double.Parse(hfvDList[ii]) > 0.0) ? height - double.Parse(hfvDList[ii]) : 0.0;
                    double z = double.Parse(hfvZList[ii]);
                    string hAnot = hfvAnotationList[ii];
                    pointZList[ii + startIndex] = string.Format("HFV{0}", ii + 1);
                    double xPt = 0.0;
                    string tempStr = hAnot;
                    // Left annotations measure z in from rc.Left and right ones in from rc.Right,
                    // e.g. rc.Right 900 and z 60 give X 840. Vertically, top uses rc.Top + d and
                    // bottom uses rc.Top + height - d. An unrecognised annotation leaves xPt at 0
                    // and the vertical slot null.
                    switch (tempStr)
                    {
                        case "TopLeft":
                            pointXList[ii + startIndex] = String.Format((pt1.Y + d).ToString());
                            xPt = rc.Left + z;
                            break;
                        case "TopRight":
                            xPt = rc.Right - z;
                            pointXList[ii + startIndex] = String.Format((pt1.Y + d).ToString());
                            break;
                        case "BottomLeft":
                            xPt = rc.Left + z;
                            pointXList[ii + startIndex] = String.Format((pt1.Y + height - d).ToString());
                            break;
                        case "BottomRight":
                            xPt = rc.Right - z;
                            pointXList[ii + startIndex] = String.Format((pt1.Y + height - d).ToString());
                            break;
                    }
                    // pointX3List keeps the absolute X for the marks drawn later. The X relative
                    // to rc is appended to pointHzList, so it sits at the same index as this entry
                    // in pointXList only if the lookup added exactly one entry per extra load.
                    pointX3List[ii] = xPt.ToString();
                    pointHzList.Add((xPt - rc.X).ToString());
                }
                #endregion

                #region -- sort --
                // Each group array has the full length, so slots beyond the last filled index stay
                // null and are skipped when drawing.
                string[] pointXListTop = new String[pointXList.Length];
                string[] pointXListBottom = new String[pointXList.Length];
                string[] pointZListTop = new String[pointZList.Length];
                string[] pointZListBottom = new String[pointZList.Length];

                int idxTop = 0;
                int idxBottom = 0;

                // Entries whose X relative to rc is below the threshold go to the first group,
                // drawn at section A's left edge. The rest go to the second group, drawn at
                // section B's right edge. Example: threshold 400 with positions 350 and 450 puts
                // one entry in each.
                for (int ii = 0; ii < pointXList.Length; ii++)
                {
                    if (double.Parse(pointHzList[ii]) < (gravityPoint.X - rc.Left))
                    {
                        pointXListTop[idxTop] = pointXList[ii];
                        pointZListTop[idxTop] = pointZList[ii];
                        idxTop++;
                    }
                    else
                    {
                        pointXListBottom[idxBottom] = pointXList[ii];
                        pointZListBottom[idxBottom] = pointZList[ii];
                        idxBottom++;
                    }
                }

                // Each Array.Sort call orders the position strings with strSort and moves the
                // labels in step, so every name stays attached to its position.
                Array.Sort(pointXListTop, pointZListTop, strSort);
                Array.Sort(pointXListBottom, pointZListBottom, strSort);
                #endregion

                // isSL3 switches to a different set of mark shapes and load-line details whenever
                // SlabThick is 5.0 or less.
                bool isSL3 = false;
                if (panel.SlabThick <= 5.0) isSL3 = true;

                double pointY1 = rc.Top;
                for (int pid = 0; pid < pointX3List.Length; pid++)
                {
                    // pointY1 mirrors the HFV distance from rc.Top, e.g. rc.Top 100, height 300
                    // and value 80 give 320. A value of 0 or less puts the mark at rc.Top.
                    pointY1 = (double.Parse(hfvDList[pid]) > 0.0) ? rc.Top + height - double.Parse(hfvDList[pid]) : rc.Top;

                    if (isSL3)
                    {
                        // The settings for the two top fixings are read again for each mark. Only
                        // marks annotated TopLeft or TopRight can match the specific shapes;
                        // everything else falls through to the final branch.
                        string fixing1 = panel.getDataFromPositionStr("HFVTL", "");
                        string fixing2 = panel.getDataFromPositionStr("HFVTR", "");
                        double offsetY = 7.3;
                        // This variant draws two dark-grey marks 9.5 units either side of the
                        // stored X. Each is 10 units tall and centred 7.3 units below pointY1.
                        if ((fixing1 == "HFV-SL30x2") && (hfvAnotationList[pid] == "TopLeft"))
                        {
                            double pXOld = double.Parse(pointX3List[pid]);
                            Point pMove = new Point(pXOld - 9.5, pointY1 + offsetY - 5);
                            Point pMove2 = new Point(pXOld - 9.5, pointY1 + offsetY + 5);
                            XElement xElem2 = xParent;
                            xElem2.Add(new XElement("Line",
                               new XAttribute("X1", (pMove.X).ToString(provider)),
                               new XAttribute("Y1", (pMove.Y).ToString(provider)),
                               new XAttribute("X2", (pMove2.X).ToString(provider)),
                               new XAttribute("Y2", (pMove2.Y).ToString(provider)),
                               new XAttribute("Stroke", Colors.DarkGray.ToString()),
                               new XAttribute("StrokeThickness", 4.ToString())
                             ));

                            pMove = new Point(pXOld + 9.5, pointY1 + offsetY - 5);
                            pMove2 = new Point(pXOld + 9.5, pointY1 + offsetY + 5);
                            xElem2.Add(new XElement("Line",
                              new XAttribute("X1", (pMove.X).ToString(provider)),
                              new XAttribute("Y1", (pMove.Y).ToString(provider)),
                              new XAttribute("X2", (pMove2.X).ToString(provider)),
                              new XAttribute("Y2", (pMove2.Y).ToString(provider)),
                              new XAttribute("Stroke", Colors.DarkGray.ToString()),
                              new XAttribute("StrokeThickness", 5.ToString())
                            ));
                        }
                        else if ((fixing2 == "HFV-SL30x2") && (hfvAnotationList[pid] == "TopRight"))
                        {
                            double pXOld = double.Parse(pointX3List[pid]);

                            Point pMove = new Point(pXOld - 9.5, pointY1 + offsetY - 5);
                            Point pMove2 = new Point(pXOld - 9.5, pointY1 + offsetY + 5);

                            XElement xElem2 = xParent;
                            xElem2.Add(new XElement("Line",
                              new XAttribute("X1", (pMove.X).ToString(provider)),
                              new XAttribute("Y1", (pMove.Y).ToString(provider)),
                              new XAttribute("X2", (pMove2.X).ToString(provider)),
                              new XAttribute("Y2", (pMove2.Y).ToString(provider)),
                              new XAttribute("Stroke", Colors.DarkGray.ToString()),
                              new XAttribute("StrokeThickness", 5.ToString())
                            ));

                            pMove = new Point(pXOld + 9.5, pointY1 + offsetY - 5);
                            pMove2 = new Point(pXOld + 9.5, pointY1 + offsetY + 5);

                            xElem2 = xParent;
                            xElem2.Add(new XElement("Line",
                              new XAttribute("X1", (pMove.X).ToString(provider)),
                              new XAttribute("Y1", (pMove.Y).ToString(provider)),
                              new XAttribute("X2", (pMove2.X).ToString(provider)),
                              new XAttribute("Y2", (pMove2.Y).ToString(provider)),
                              new XAttribute("Stroke", Colors.DarkGray.ToString()),
                              new XAttribute("StrokeThickness", 5.ToString())
                            ));
                        }
                        else if ((fixing1 == "HFV-SL30") && (hfvAnotationList[pid] == "TopLeft"))
                        {
                            // This variant draws a single mark of the same size and height,
                            // centred on the stored X.
                            double pXOld = double.Parse(pointX3List[pid]);
                            Point pMove = new Point(pXOld, pointY1 + offsetY - 5);
                            Point pMove2 = new Point(pXOld, pointY1 + offsetY + 5);
                            XElement xElem2 = xParent;

                            xElem2.Add(new XElement("Line",
                              new XAttribute("X1", (pMove.X).ToString(provider)),
                              new XAttribute("Y1", (pMove.Y).ToString(provider)),
                              new XAttribute("X2", (pMove2.X).ToString(provider)),
                              new XAttribute("Y2", (pMove2.Y).ToString(provider)),
                              new XAttribute("Stroke", Colors.DarkGray.ToString()),
                              new XAttribute("StrokeThickness", 5.ToString())
                            ));
                        }
                        else if ((fixing2 == "HFV-SL30") && (hfvAnotationList[pid] == "TopRight"))
                        {
                            double pXOld = double.Parse(pointX3List[pid]);
                            Point pMove = new Point(pXOld, pointY1 + offsetY - 5);
                            Point pMove2 = new Point(pXOld, pointY1 + offsetY + 5);
                            XElement xElem2 = xParent;
                            xElem2.Add(new XElement("Line",
                              new XAttribute("X1", (pMove.X).ToString(provider)),
                              new XAttribute("Y1", (pMove.Y).ToString(provider)),
                              new XAttribute("X2", (pMove2.X).ToString(provider)),
                              new XAttribute("Y2", (pMove2.Y).ToString(provider)),
                              new XAttribute("Stroke", Colors.DarkGray.ToString()),
                              new XAttribute("StrokeThickness", 5.ToString())
                            ));
                        }
                        else
                        {
                            // Any other SL3 case draws a short 5-unit mark that starts at pointY1
                            // and runs down.
                            double pXOld = double.Parse(pointX3List[pid]);
                            Point pS = new Point(pXOld, pointY1);
                            Point pE = new Point(pXOld, pointY1 + 5);
                            XElement xElem2 = xParent;
                            xElem2.Add(new XElement("Line",
                              new XAttribute("X1", (pS.X).ToString(provider)),
                              new XAttribute("Y1", (pS.Y).ToString(provider)),
                              new XAttribute("X2", (pE.X).ToString(provider)),
                              new XAttribute("Y2", (pE.Y).ToString(provider)),
                              new XAttribute("Stroke", Colors.DarkGray.ToString()),
                              new XAttribute("StrokeThickness", 5.ToString())
                            ));
                        }
                    }
                    else
                    {
                        #region -- normal hfv --
                        // Without SL3 each mark is a 10-unit vertical stroke that starts at
                        // pointY1 and runs down from the stored X.
                        double pXOld = double.Parse(pointX3List[pid]);
                        Point pMove = new Point(pXOld, pointY1);
                        Point pMove2 = new Point(pXOld, pointY1 + 10);

                        bool topLeftHFVCheck = panel.getDataFromPositionStr("HFVTL", "").Equals("HFVx2");
                        bool topRightHFVCheck = panel.getDataFromPositionStr("HFVTR", "").Equals("HFVx2");
                        double offsetpt = 20.0;

                        // When the matching top fixing is set to "HFVx2", the mark is doubled: the
                        // first stroke is moved 10 units left, then both ends move 20 right,
                        // giving strokes at X - 10 and X + 10.
                        if (
                            ((topLeftHFVCheck == true) && (hfvAnotationList[pid] == "TopLeft"))
                            ||
                            ((topRightHFVCheck == true) && (hfvAnotationList[pid] == "TopRight"))
                            )
                        {
                            pMove.X -= offsetpt / 2;
                            pMove2.X -= offsetpt / 2;
                            XElement xElem2 = xParent;
                            xElem2.Add(new XElement("Line",
                              new XAttribute("X1", (pMove.X).ToString(provider)),
                              new XAttribute("Y1", (pMove.Y).ToString(provider)),
                              new XAttribute("X2", (pMove2.X).ToString(provider)),
                              new XAttribute("Y2", (pMove2.Y).ToString(provider)),
                              new XAttribute("Stroke", Colors.DarkGray.ToString()),
                              new XAttribute("StrokeThickness", 4.ToString())
                            ));
                            pMove.X += offsetpt;
                            pMove2.X += offsetpt;
                            xElem2 = xParent;

                            xElem2.Add(new XElement("Line",
                              new XAttribute("X1", (pMove.X).ToString(provider)),
                              new XAttribute("Y1", (pMove.Y).ToString(provider)),
                              new XAttribute("X2", (pMove2.X).ToString(provider)),
                              new XAttribute("Y2", (pMove2.Y).ToString(provider)),
                              new XAttribute("Stroke", Colors.DarkGray.ToString()),
                              new XAttribute("StrokeThickness", 4.ToString())
                            ));
                        }
                        else
                        {
                            XElement xElem2 = xParent;
                            xElem2.Add(new XElement("Line",
                              new XAttribute("X1", (pMove.X).ToString(provider)),
                              new XAttribute("Y1", (pMove.Y).ToString(provider)),
                              new XAttribute("X2", (pMove2.X).ToString(provider)),
                              new XAttribute("Y2", (pMove2.Y).ToString(provider)),
                              new XAttribute("Stroke", Colors.DarkGray.ToString()),
                              new XAttribute("StrokeThickness", 4.ToString())
                            ));
                        }
                        #endregion
                    }
                }
                #endregion

                #region export holes for SpacerBolt
                // ptLine remembers where the last leader was drawn. Consecutive entries at the
                // same spot share one leader and arrow, and their labels are spread apart by
                // ytextStep.
                Point ptLine = new Point();
                int ytextStep = 0;
                for (int ii = 0; ii < pointXListTop.Length; ii++)
                {
                    if (pointXListTop[ii] == null) continue;
                    double y = double.Parse(pointXListTop[ii]);
                    // First-group positions are anchored on section A's left edge. The leader runs
                    // 20 units further left, and the label starts from its far end.
                    center.X = rcAllLeft.Left;
                    center.Y = y;
                    center2 = center;
                    center2.X -= 20.0;
                    Point ptText;
                    ptText = center2;

                    // A leader and arrow are drawn only for a new position, and the label step
                    // restarts at 0 there.
                    if (ptLine != center)
                    {
                        ptLine = center;
                        ytextStep = 0;
                        xElem = xParent;
                        xElem.Add(new XElement("Line",
                           new XAttribute("X1", (center.X).ToString(provider)),
                           new XAttribute("Y1", (center.Y).ToString(provider)),
                           new XAttribute("X2", (center2.X).ToString(provider)),
                           new XAttribute("Y2", (center2.Y).ToString(provider)),
                           new XAttribute("Stroke", handleBrush6.Color.ToString()),
                           new XAttribute("StrokeThickness", "1.5")
                         ));
                        // The arrow's tip is on the section edge and its base is 5 units left,
                        // spanning Y ± 5, so it points right at the section.
                        center2 = center;
                        center2.X -= 5.0;
                        center2.Y -= 5.0;
                        ptCenter2 = center2;
                        ptCenter2.Y += 10.0;
                        xElem.Add(new XElement("Path",
                            new XAttribute("Fill", handleBrush6.Color.ToString()),
                            new XAttribute("Data",
                            String.Format("M{0},{1} L{2},{3} L{4},{5} L{6},{7}",
                            center.X.ToString(provider),
                            center.Y.ToString(provider),
                            center2.X.ToString(provider),
                            center2.Y.ToString(provider),
                            ptCenter2.X.ToString(provider),
                            ptCenter2.Y.ToString(provider),
                            center.X.ToString(provider),
                            center.Y.ToString(provider)))
                        ));
                    }

                    // By now ptLine equals center, so every label is offset by the current step:
                    // downward in the upper half of rc and upward in the lower half. Example:
                    // three labels at one Y in the upper half with dimtextscale 1 sit 0, 12 and 24
                    // units below the first position.
                    ptText.X -= 25.0;
                    if (ptLine == center)
                    {
                        if (ptText.Y < (rc.Y + height * 0.5))
                        {
                            ptText.Y += (12.0 * ytextStep) * dimtextscale;
                        }
                        else
                        {
                            ptText.Y -= (12.0 * ytextStep) * dimtextscale;
                        }
                        ytextStep++;
                    }
                    string tempStr = pointZListTop[ii];
                    ExportText(xParent, ptText, tempStr, 10, false);
                }

                // Second-group positions use section B's right edge, with the leader running 20
                // units to the right and the arrow pointing left. ptLine carries over from the
                // first group.
                for (int ii = 0; ii < pointXListBottom.Length; ii++)
                {
                    if (pointXListBottom[ii] == null) continue;
                    double y = double.Parse(pointXListBottom[ii]);
                    center.X = rcAll.Right;
                    center.Y = y;
                    center2 = center;
                    center2.X += 20.0;
                    Point ptText;
                    ptText = center2;
                    if (ptLine != center)
                    {
                        ptLine = center;
                        ytextStep = 0;
                        xElem = xParent;
                        xElem.Add(new XElement("Line",
                           new XAttribute("X1", (center.X).ToString(provider)),
                           new XAttribute("Y1", (center.Y).ToString(provider)),
                           new XAttribute("X2", (center2.X).ToString(provider)),
                           new XAttribute("Y2", (center2.Y).ToString(provider)),
                           new XAttribute("Stroke", handleBrush6.Color.ToString()),
                           new XAttribute("StrokeThickness", "1.5")
                         ));
                        center2 = center;
                        center2.X += 5.0;
                        center2.Y -= 5.0;
                        ptCenter2 = center2;
                        ptCenter2.Y += 10.0;
                        xElem.Add(new XElement("Path",
                            new XAttribute("Fill", handleBrush6.Color.ToString()),
                            new XAttribute("Data",
                            String.Format("M{0},{1} L{2},{3} L{4},{5} L{6},{7}",
                            center.X.ToString(provider),
                            center.Y.ToString(provider),
                            center2.X.ToString(provider),
                            center2.Y.ToString(provider),
                            ptCenter2.X.ToString(provider),
                            ptCenter2.Y.ToString(provider),
                            center.X.ToString(provider),
                            center.Y.ToString(provider)))
                        ));
                    }
                    // The label ends up 15 units right of the edge (20 out, 5 back).
                    ptText.X -= 5.0;
                    if (ptLine == center)
                    {
                        if (ptText.Y < (rc.Y + height * 0.5))
                        {
                            ptText.Y += (12.0 * ytextStep) * dimtextscale;
                        }
                        else
                        {
                            ptText.Y -= (12.0 * ytextStep) * dimtextscale;
                        }
                        ytextStep++;
                    }
                    string tempStr = pointZListBottom[ii];
                    ExportText(xParent, ptText, tempStr, 10, false);
                }
                #endregion

                #region Draw DESDIMB values in section drawing (x-axis)
                // These arrays are sized by pointVL2List, and pointHsList is read at the same
                // index, so it must hold at least as many entries.
                string[] pointXList4DimTop = new String[pointVL2List.Count];
                string[] pointXList4DimBottom = new String[pointVL2List.Count];
                string[] pointZList4DimTop = new String[pointVL2List.Count];
                string[] pointZList4DimBottom = new String[pointVL2List.Count];

                idxTop = 0;
                idxBottom = 0;
                // The split uses the same threshold as for the holes. Labels are named Zv1, Zv2, …
                // by input order before sorting.
                for (int ii = 0; ii < pointVL2List.Count; ii++)
                {
                    double x = double.Parse(pointVL2List[ii]);
                    if (double.Parse(pointHsList[ii]) < (gravityPoint.X - rc.Left))
                    {
                        pointXList4DimTop[idxTop] = pointVL2List[ii];
                        pointZList4DimTop[idxTop] = String.Format("Zv{0}", ii + 1);
                        idxTop++;
                    }
                    else
                    {
                        pointXList4DimBottom[idxBottom] = pointVL2List[ii];
                        pointZList4DimBottom[idxBottom] = String.Format("Zv{0}", ii + 1);
                        idxBottom++;
                    }
                }
                Array.Sort(pointXList4DimTop, pointZList4DimTop, strSort);
                Array.Sort(pointXList4DimBottom, pointZList4DimBottom, strSort);

                // ptLine and ytextStep are reset so the leaders along the top edge do not inherit
                // state from the hole labels.
                ptLine.X = 0.0;
                ptLine.Y = 0.0;
                ytextStep = 0;
                for (int ii = 0; ii < pointXList4DimTop.Length; ii++)
                {
                    if (pointXList4DimTop[ii] == null) continue;
                    double x = double.Parse(pointXList4DimTop[ii]);
                    // First-group marks are measured leftward from section A's left edge plus
                    // thick. Example: X 100, thick 30 and value 10 give 120. All of them sit on
                    // rc.Top, with a leader rising 20 units.
                    center.X = rcAllLeft.X + thick - x;
                    center.Y = pt1.Y;
                    center2 = center;
                    center2.Y -= 20.0;
                    Point ptText;

                    ptText = center;
                    ptText.X -= 10.0;
                    // The arrow's tip is on the top edge and its base is 5 units above, spanning X
                    // ± 5, so it points down at the section.
                    if (ptLine != center)
                    {
                        ptLine = center;
                        xElem = xParent;
                        xElem.Add(new XElement("Line",
                           new XAttribute("X1", (center.X).ToString(provider)),
                           new XAttribute("Y1", (center.Y).ToString(provider)),
                           new XAttribute("X2", (center2.X).ToString(provider)),
                           new XAttribute("Y2", (center2.Y).ToString(provider)),
                           new XAttribute("Stroke", handleBrush6.Color.ToString()),
                           new XAttribute("StrokeThickness", "1.5")
                         ));
                        center2 = center;
                        center2.X -= 5.0;
                        center2.Y -= 5.0;
                        ptCenter2 = center2;
                        ptCenter2.X += 10.0;
                        xElem.Add(new XElement("Path",
                            new XAttribute("Fill", handleBrush6.Color.ToString()),
                            new XAttribute("Data",
                            String.Format("M{0},{1} L{2},{3} L{4},{5} L{6},{7}",
                            center.X.ToString(provider),
                            center.Y.ToString(provider),
                            center2.X.ToString(provider),
                            center2.Y.ToString(provider),
                            ptCenter2.X.ToString(provider),
                            ptCenter2.Y.ToString(provider),
                            center.X.ToString(provider),
                            center.Y.ToString(provider)))
                        ));

                    }
                    // center.Y is always rc.Top here, so after the first mark the Y test always
                    // passes and each label rises 20 units more than the last. Example: labels at
                    // 20, 40 and 60 units above the edge, even when their X values differ.
                    ptText.Y -= 20.0;

                    if ((ptLine.X == center.X) || (ptLine.Y == center.Y))
                    {
                        ptText.Y -= (20.0 * ytextStep);
                        ytextStep++;
                    }
                    string tempStr = pointZList4DimTop[ii];
                    ExportText(xParent, ptText, tempStr, 10, false);
                }
                // The step restarts for the second group, but ptLine keeps the last first-group
                // position, so a leader is drawn for any mark that does not coincide with it.
                ytextStep = 0;
                for (int ii = 0; ii < pointXList4DimBottom.Length; ii++)
                {
                    if (pointXList4DimBottom[ii] == null) continue;
                    double x = double.Parse(pointXList4DimBottom[ii]);
                    // Second-group marks are measured rightward from section B's left edge, e.g.
                    // left edge 500 and value 40 give 540. Their labels are not shifted left.
                    center.X = rcAll.Left + x;
                    center.Y = pt1.Y;
                    center2 = center;
                    center2.Y -= 20.0;
                    Point ptText;

                    ptText = center;
                    if (ptLine != center)
                    {
                        ptLine = center;
                        xElem = xParent;
                        xElem.Add(new XElement("Line",
                           new XAttribute("X1", (center.X).ToString(provider)),
                           new XAttribute("Y1", (center.Y).ToString(provider)),
                           new XAttribute("X2", (center2.X).ToString(provider)),
                           new XAttribute("Y2", (center2.Y).ToString(provider)),
                           new XAttribute("Stroke", handleBrush6.Color.ToString()),
                           new XAttribute("StrokeThickness", "1.5")
                         ));
                        center2 = center;
                        center2.X -= 5.0;
                        center2.Y -= 5.0;
                        ptCenter2 = center2;
                        ptCenter2.X += 10.0;
                        xElem.Add(new XElement("Path",
                            new XAttribute("Fill", handleBrush6.Color.ToString()),
                            new XAttribute("Data",
                            String.Format("M{0},{1} L{2},{3} L{4},{5} L{6},{7}",
                            center.X.ToString(provider),
                            center.Y.ToString(provider),
                            center2.X.ToString(provider),
                            center2.Y.ToString(provider),
                            ptCenter2.X.ToString(provider),
                            ptCenter2.Y.ToString(provider),
                            center.X.ToString(provider),
                            center.Y.ToString(provider)))
                        ));
                    }
                    ptText.Y -= 20.0;
                    if ((ptLine.X == center.X) || (ptLine.Y == center.Y))
                    {
                        ptText.Y -= (20.0 * ytextStep);
                        ytextStep++;
                    }
                    string tempStr = pointZList4DimBottom[ii];
                    ExportText(xParent, ptText, tempStr, 10, false);
                }
                #endregion

                #region -- export add loads besides section --
                // The fixing names combine a fixed prefix with the canvas anchor values. Four
                // particular results switch several blocks below to a variant that adds a tick, an
                // extension and a dimension.
                string tempLeftFixing = "OBDETIA_" + panel.AnchorVL;
                string tempRightFixing = "OBDETIA_" + panel.AnchorVR;

                // A thin vertical line is placed one cavity to the right of section A's wall face.
                // It runs down to upDim below the panel bottom, and its top depends on the fixing.
                // Example for the other fixings: rc.Top 100, hxL 60, brL 40 give a top of 100 - 20
                // - 10 = 70. If hxL ≤ brL the top is rc.Top - 10.
                center = pt1;
                center.X = rcAllLeft.Left + thick + cavity;
                if (
                    (tempLeftFixing == "OBDETIA_5A")
                    || (tempLeftFixing == "OBDETIA_5AZ")
                    || (tempLeftFixing == "OBDETIA_5A_SL30")
                    || (tempLeftFixing == "OBDETIA_5AZ_SL30")
                  )
                {
                    center.Y = pt1.Y - (hxL - brL);
                }
                else
                {
                    center.Y = (hxL > brL) ? pt1.Y - (hxL - brL) - 10.0 : pt1.Y - 10.0;
                }

                center2 = pt1;
                center2.X = rcAllLeft.Left + thick + cavity;
                center2.Y += height + upDim;
                XElement xElemTemp = xParent;
                xElemTemp.Add(new XElement("Line",
                    new XAttribute("X1", (center.X).ToString(provider)),
                    new XAttribute("Y1", (center.Y).ToString(provider)),
                    new XAttribute("X2", (center2.X).ToString(provider)),
                    new XAttribute("Y2", (center2.Y).ToString(provider)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()),
                    new XAttribute("StrokeThickness", "0.5")
                    ));

                // For the four listed fixings, a short horizontal tick of length upDim is added at
                // the top of that line.
                if (
                    (tempLeftFixing == "OBDETIA_5A")
                    || (tempLeftFixing == "OBDETIA_5AZ")
                    || (tempLeftFixing == "OBDETIA_5A_SL30")
                    || (tempLeftFixing == "OBDETIA_5AZ_SL30")
                    )
                {
                    center.Y = pt1.Y - (hxL - brL);
                    center2.X = center.X + upDim;
                    center2.Y = center.Y;

                    xElemTemp = xParent;
                    xElemTemp.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "0.5")
                        ));
                }
                // This dimension measures the cavity from section A's right edge to the line,
                // upDim below the section bottom.
                pt2 = rcAllLeft.BottomRight;
                ptStartX = rcAllLeft.Right;
                ptEndX = pt2.X + cavity;
                ptOffsetY = pt2.Y + upDim;
                ExportXDimension(xParent, pt2, ptStartX, ptEndX, ptOffsetY, -3);

                // The right line is placed one cavity left of section B. Math.Min with rc.Top
                // keeps its top at or above the panel top. Example for a listed fixing: hxR 30,
                // brR 50 give 100 + 20 = 120, clamped to 100.
                center = pt1;
                center.X = rcAll.Left - cavity;
                if (
                    (tempRightFixing == "OBDETIA_5A")
                    || (tempRightFixing == "OBDETIA_5AZ")
                    || (tempRightFixing == "OBDETIA_5A_SL30")
                    || (tempRightFixing == "OBDETIA_5AZ_SL30")
                    )
                {
                    center.Y = Math.Min(pt1.Y - (hxR - brR), center.Y);
                }
                else
                {
                    center.Y = (hxR > brR) ? Math.Min(pt1.Y - (hxR - brR) - 10.0, center.Y) : Math.Min(pt1.Y - 10.0, center.Y);
                }

                center2 = pt1;
                center2.X = rcAll.Left - cavity;
                center2.Y += height + upDim;

                xElemTemp = xParent;
                xElemTemp.Add(new XElement("Line",
                    new XAttribute("X1", (center.X).ToString(provider)),
                    new XAttribute("Y1", (center.Y).ToString(provider)),
                    new XAttribute("X2", (center2.X).ToString(provider)),
                    new XAttribute("Y2", (center2.Y).ToString(provider)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()),
                    new XAttribute("StrokeThickness", "0.5")
                    ));

                if (
                    (tempRightFixing == "OBDETIA_5A")
                    || (tempRightFixing == "OBDETIA_5AZ")
                    || (tempRightFixing == "OBDETIA_5A_SL30")
                    || (tempRightFixing == "OBDETIA_5AZ_SL30")
                    )
                {
                    center.Y = pt1.Y - (hxR - brR);
                    center2.X = center.X + upDim;
                    center2.Y = center.Y;

                    xElemTemp = xParent;
                    xElemTemp.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "0.5")
                        ));
                }
                // The matching dimension measures the cavity from the line to section B's left
                // edge.
                pt2 = rcAll.BottomLeft;
                ptEndX = rcAll.Left;
                ptStartX = pt2.X - cavity;
                ptOffsetY = pt2.Y + upDim;
                ExportXDimension(xParent, pt2, ptStartX, ptEndX, ptOffsetY, -2);

                #region -- export upper loads --
                // The upper load line bridges the cavity at rc.Top + PtL2.Y, starting at section
                // A's wall face.
                center = pt1;
                center.X = rcAllLeft.Left + thick;
                center.Y += panel.PtL2.Y;
                center2 = center;
                center2.X += cavity;

                // With SL3 the line starts 3 units in and is drawn thinner. A small bracket fills
                // the gap: it goes from (x, y-3) to (x+3, y-2), down the gap edge to (x+3, y+2),
                // and back to (x, y+3), where x is the wall face and y the load height.
                if (isSL3)
                {
                    double lineGap = 3.0;
                    double lineHeight = 6.0;
                    center.X += lineGap;
                    XElement xElemTemp2 = xParent;
                    xElemTemp2.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")
                      ));

                    center = pt1;
                    center.X = rcAllLeft.Left + thick;
                    center.Y += panel.PtL2.Y;
                    center.Y -= (lineHeight / 2);

                    center2.X = center.X + lineGap;
                    center2.Y = center.Y + 1.0;

                    XElement xElemTemp3 = xParent;
                    xElemTemp3.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")
                      ));

                    center.X = center2.X;
                    center.Y = center2.Y + 4.0;

                    XElement xElemTemp4 = xParent;
                    xElemTemp4.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")
                      ));

                    center2.X = center.X - lineGap;
                    center2.Y = center.Y + 1.0;
                    XElement xElemTemp5 = xParent;
                    xElemTemp5.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")
                      ));
                }
                else
                {
                    XElement XElemTemp6 = xParent;
                    XElemTemp6.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.5")
                      ));
                }

                // With a "SpacerBolt" anchor the lower load is another cavity-wide line at rc.Top
                // + height - PtL3.Y, also starting 3 units in for SL3.
                if (panel.AnchorHL == "SpacerBolt")
                {
                    center = pt1;
                    center.X = rcAllLeft.Left + thick;
                    center.Y += height - panel.PtL3.Y;
                    center2 = center;
                    center2.X += cavity;
                    if (isSL3)
                    {
                        center.X += 3;
                    }
                    XElement xElemTemp7 = xParent;
                    xElemTemp7.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.5")
                        ));
                }
                else
                {
                    // Other anchors get a short vertical stroke in handleBrush5. It sits at
                    // mid-thickness of section A, or 2 units past the wall face for SL3, and is 15
                    // (SL3) or 20 units long. Without SL3 it starts 10 units higher than the load
                    // position.
                    center = pt1;
                    center.X = rcAllLeft.Left + thick / 2;
                    if (isSL3)
                    {
                        center.X += (thick / 2 + 2.0);
                    }
                    if (isSL3)
                    {
                        center.Y += (height - panel.PtL3.Y);
                    }
                    else
                    {
                        center.Y += (height - panel.PtL3.Y - 10.0);
                    }

                    center2 = center;
                    if (isSL3)
                    {
                        center2.Y += 15.0;
                    }
                    else
                    {
                        center2.Y += 20.0;
                    }
                    XElement xElemTemp7 = xParent;
                    xElemTemp7.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush5.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.5")
                        ));
                }

                // For SL3 the lower load gets a gap detail as well: the same bracket when the
                // anchor is "SpacerBolt", otherwise a small filled rectangle.
                if (isSL3)
                {
                    double lineGap = 3.0;
                    double lineHeight = 6.0;
                    center = pt1;
                    center.X = rcAllLeft.Left + thick;
                    center.Y += height - panel.PtL3.Y;
                    if (panel.AnchorHL == "SpacerBolt")
                    {
                        lineHeight = 6.0;
                        center.Y -= lineHeight / 2;
                        center2.X = center.X + lineGap;
                        center2.Y = center.Y + 1.0;
                        XElement xElemTemp10 = xParent;
                        xElemTemp10.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")
                      ));
                        center.X = center2.X;
                        center.Y = center2.Y + 4.0;
                        XElement xElemTemp11 = xParent;
                        xElemTemp11.Add(new XElement("Line",
                            new XAttribute("X1", (center.X).ToString(provider)),
                            new XAttribute("Y1", (center.Y).ToString(provider)),
                            new XAttribute("X2", (center2.X).ToString(provider)),
                            new XAttribute("Y2", (center2.Y).ToString(provider)),
                            new XAttribute("Stroke", handleBrush1.Color.ToString()),
                            new XAttribute("StrokeThickness", "1.0")
                          ));
                        center2.X = center.X - lineGap;
                        center2.Y = center.Y + 1.0;
                        XElement xElemTemp12 = xParent;
                        xElemTemp12.Add(new XElement("Line",
                            new XAttribute("X1", (center.X).ToString(provider)),
                            new XAttribute("Y1", (center.Y).ToString(provider)),
                            new XAttribute("X2", (center2.X).ToString(provider)),
                            new XAttribute("Y2", (center2.Y).ToString(provider)),
                            new XAttribute("Stroke", handleBrush1.Color.ToString()),
                            new XAttribute("StrokeThickness", "1.0")
                          ));
                    }
                    else
                    {
                        lineHeight = 10.0;
                        center.Y -= lineHeight / 2;
                        // The rectangle is 3 wide and 10 tall, centred on the load height against
                        // the wall face, e.g. a load at Y 360 gives Y 355–365. It is outlined with
                        // handleBrush1 and filled with handleBrush7.
                        Rect rcTempMore = new Rect(center.X, center.Y, lineGap, lineHeight);
                        XElement xPathMore = new XElement("Path",
                            new XAttribute("StrokeThickness", graphicsLineWidth.ToString(provider)),
                            new XAttribute("StrokeDashArray", ""),
                            new XAttribute("StrokeDashCap", "Flat"),
                            new XAttribute("StrokeDashOffset", "0"),
                            new XAttribute("StrokeStartLineCap", "Flat"),
                            new XAttribute("StrokeEndLineCap", "Flat"),
                            new XAttribute("StrokeLineJoin", "Miter"),
                            new XAttribute("StrokeMiterLimit", "10")
                            );
                        ExportBrush(xPathMore, "Stroke", handleBrush1);
                        ExportBrush(xPathMore, "Fill", handleBrush7);
                        XElement xPathDataMore = new XElement("Path.Data");
                        xPathMore.Add(xPathDataMore);
                        xPathDataMore.Add(new XElement("RectangleGeometry",
                                 new XAttribute("Rect", rcTempMore.ToString(provider)),
                                 new XAttribute("RadiusX", "0"),
                                 new XAttribute("RadiusY", "0")
                                ));
                        xParent.Add(xPathMore);
                    }

                }

                // The right upper load mirrors the left one from section B's left edge into the
                // cavity, using PtR2. Here the SL3 line keeps the thicker 1.5 stroke.
                center.X = rcAll.Left;
                center.Y = pt1.Y;
                center.Y += panel.PtR2.Y;
                center2 = center;
                center2.X -= cavity;
                if (isSL3)
                {
                    double lineGap = 3.0;
                    double lineHeight = 6.0;
                    center.X -= lineGap;
                    XElement xElemTemp2 = xParent;
                    xElemTemp2.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.5")
                      ));

                    center.X = rcAll.Left;
                    center.Y = pt1.Y;
                    center.Y += panel.PtR2.Y;
                    center.Y -= (lineHeight / 2);
                    center2.X = center.X - lineGap;
                    center2.Y = center.Y + 1.0;
                    XElement xElemTemp3 = xParent;
                    xElemTemp3.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")
                      ));
                    center.X = center2.X;
                    center.Y = center2.Y + 4.0;
                    XElement xElemTemp4 = xParent;
                    xElemTemp4.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")
                      ));
                    center2.X = center.X + lineGap;
                    center2.Y = center.Y + 1.0;
                    XElement xElemTemp5 = xParent;
                    xElemTemp5.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")
                      ));
                }
                else
                {
                    XElement xElemTemp6 = xParent;
                    xElemTemp6.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.5")
                      ));
                }
                // The right lower load mirrors the left logic using PtR3 and AnchorHR, with
                // offsets subtracted instead of added.
                if (panel.AnchorHR == "SpacerBolt")
                {
                    center.X = rcAll.Left;
                    center.Y = pt1.Y;
                    center.Y += height - panel.PtR3.Y;
                    center2 = center;
                    center2.X -= cavity;
                    if (isSL3)
                    {
                        center.X -= 3;
                    }
                    XElement xElemTemp7 = xParent;
                    xElemTemp7.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.5")
                        ));

                }
                else
                {
                    center = pt1;
                    center.X = rcAll.Left + thick / 2;
                    if (isSL3)
                    {
                        center.X -= (thick / 2 + 2.0);
                    }
                    if (isSL3)
                    {
                        center.Y += (height - panel.PtR3.Y);
                    }
                    else
                    {
                        center.Y += (height - panel.PtR3.Y - 10.0);
                    }

                    center2 = center;
                    if (isSL3)
                    {
                        center2.Y += 15.0;
                    }
                    else
                    {
                        center2.Y += 20.0;
                    }
                    XElement xElemTemp7 = xParent;
                    xElemTemp7.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush5.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.5")
                        ));
                }


                // center.X starts one gap left of section B, which places the filled rectangle in
                // the gap. For "SpacerBolt" it is reset to the edge so the bracket runs leftward.
                if (isSL3)
                {
                    double lineGap = 3.0;
                    double lineHeight = 6.0;
                    center = pt1;
                    center.X = rcAll.Left - lineGap;
                    center.Y += height - panel.PtR3.Y;
                    if (panel.AnchorHR == "SpacerBolt")
                    {
                        lineHeight = 6.0;
                        center.Y -= lineHeight / 2;
                        center.X = rcAll.Left;
                        center2.X = center.X - lineGap;
                        center2.Y = center.Y + 1.0;
                        XElement xElemTemp10 = xParent;
                        xElemTemp10.Add(new XElement("Line",
                        new XAttribute("X1", (center.X).ToString(provider)),
                        new XAttribute("Y1", (center.Y).ToString(provider)),
                        new XAttribute("X2", (center2.X).ToString(provider)),
                        new XAttribute("Y2", (center2.Y).ToString(provider)),
                        new XAttribute("Stroke", handleBrush1.Color.ToString()),
                        new XAttribute("StrokeThickness", "1.0")
                      ));
                        center.X = center2.X;
                        center.Y = center2.Y + 4.0;
                        XElement xElemTemp11 = xParent;
                        xElemTemp11.Add(new XElement("Line",
                            new XAttribute("X1", (center.X).ToString(provider)),
                            new XAttribute("Y1", (center.Y).ToString(provider)),
                            new XAttribute("X2", (center2.X).ToString(provider)),
                            new XAttribute("Y2", (center2.Y).ToString(provider)),
                            new XAttribute("Stroke", handleBrush1.Color.ToString()),
                            new XAttribute("StrokeThickness", "1.0")
                          ));
                        center2.X = center.X + lineGap;
                        center2.Y = center.Y + 1.0;
                        XElement xElemTemp12 = xParent;
                        xElemTemp12.Add(new XElement("Line",
                            new XAttribute("X1", (center.X).ToString(provider)),
                            new XAttribute("Y1", (center.Y).ToString(provider)),
                            new XAttribute("X2", (center2.X).ToString(provider)),
                            new XAttribute("Y2", (center2.Y).ToString(provider)),
                            new XAttribute("Stroke", handleBrush1.Color.ToString()),
                            new XAttribute("StrokeThickness", "1.0")
                          ));
                    }
                    else
                    {
                        lineHeight = 10.0;
                        center.Y -= lineHeight / 2;
                        Rect rcTempMore = new Rect(center.X, center.Y, lineGap, lineHeight);
                        XElement xPathMore = new XElement("Path",
                            new XAttribute("StrokeThickness", graphicsLineWidth.ToString(provider)),
                            new XAttribute("StrokeDashArray", ""),
                            new XAttribute("StrokeDashCap", "Flat"),
                            new XAttribute("StrokeDashOffset", "0"),
                            new XAttribute("StrokeStartLineCap", "Flat"),
                            new XAttribute("StrokeEndLineCap", "Flat"),
                            new XAttribute("StrokeLineJoin", "Miter"),
                            new XAttribute("StrokeMiterLimit", "10")
                            );
                        ExportBrush(xPathMore, "Stroke", handleBrush1);
                        ExportBrush(xPathMore, "Fill", handleBrush7);
                        XElement xPathDataMore = new XElement("Path.Data");
                        xPathMore.Add(xPathDataMore);
                        xPathDataMore.Add(new XElement("RectangleGeometry",
                             new XAttribute("Rect", rcTempMore.ToString(provider)),
                             new XAttribute("RadiusX", "0"),
                             new XAttribute("RadiusY", "0")
                            ));
                        xParent.Add(xPathMore);
                    }
                }
                #endregion

                #region -- lowest load --
                // The lowest left load is a diagonal across the cavity from the wall face at
                // rc.Top + brL, rising by hxL. Example: rc.Top 100, brL 40, hxL 60, face X 130,
                // cavity 50 draws from (130,140) to (180,80).
                center = pt1;
                center.X = rcAllLeft.Left + thick;
                center.Y += brL;
                center2 = center;
                center2.X += cavity;
                center2.Y -= hxL;
                XElement xElemT = xParent;
                xElemT.Add(new XElement("Line",
                    new XAttribute("X1", (center.X).ToString(provider)),
                    new XAttribute("Y1", (center.Y).ToString(provider)),
                    new XAttribute("X2", (center2.X).ToString(provider)),
                    new XAttribute("Y2", (center2.Y).ToString(provider)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()),
                    new XAttribute("StrokeThickness", "1.5")
                    ));
                // The dimension height for a left extension sits upDim above the diagonal's upper
                // end (100 + 40 - 60 - 20 = 60 in that example).
                double tempLeftDimY = pt1.Y + brL - hxL - upDim;
                if (
                    (tempLeftFixing == "OBDETIA_5A")
                    || (tempLeftFixing == "OBDETIA_5AZ")
                    || (tempLeftFixing == "OBDETIA_5A_SL30")
                    || (tempLeftFixing == "OBDETIA_5AZ_SL30")
                    )
                {
                    // For the listed fixings the diagonal is extended horizontally by arL, or by
                    // 15 when arL is negative.
                    ptCenter1 = center2;
                    if (arL < 0.0)
                    {
                        ptCenter1.X += 15.0;
                    }
                    else
                    {
                        ptCenter1.X += arL;
                    }

                    XElement xElemTemp10 = xParent;
                    xElemTemp10.Add(new XElement("Line",
                    new XAttribute("X1", (center2.X).ToString(provider)),
                    new XAttribute("Y1", (center2.Y).ToString(provider)),
                    new XAttribute("X2", (ptCenter1.X).ToString(provider)),
                    new XAttribute("Y2", (ptCenter1.Y).ToString(provider)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()),
                    new XAttribute("StrokeThickness", "1.5")
                    ));

                    ptStartX = center2.X;
                    ptEndX = center2.X + (ptCenter1.X - center2.X);
                    ptOffsetY = tempLeftDimY;
                    if (arL < 0.0)
                    {
                        // A negative arL means the extension length is a fallback, so the
                        // dimension is tagged "(?)" instead of showing plain.
                        ExportXDimension(xParent, pt2, ptStartX, ptEndX, ptOffsetY, 2, "(?)");
                    }
                    else
                    {
                        ExportXDimension(xParent, pt2, ptStartX, ptEndX, ptOffsetY, 2, "");
                    }
                }
                // This vertical dimension spans the diagonal's rise from center.Y - hxL to
                // center.Y. It sits gapTW beyond the cavity: 80 to 140 at X 200 in the example.
                pt2 = center;
                ptStartX = pt2.Y - hxL;
                ptEndX = center.Y;
                ptOffsetY = pt2.X + cavity + gapTW;
                ExportYDimension(xParent, pt2, ptStartX, ptEndX, ptOffsetY, 1);

                // Left
                pt2 = rcAllLeft.TopLeft;
                // The wall-side dimension measures brL down from rc.Top, placed thick + 10 units
                // left of section A's left edge.
                ptStartX = rc.Top;
                ptEndX = ptStartX + brL;
                ptOffsetY = pt2.X - thick - 10;
                ExportYDimension(xParent, pt2, ptStartX, ptEndX, ptOffsetY, -1);

                // The right lowest load mirrors the left one from section B's left edge, rising by
                // hxR toward the cavity side.
                double tempRightDimY = pt1.Y + brR - hxR - upDim;
                center = pt1;
                center.X = rcAll.Left;
                center.Y += brR;
                center2 = center;
                center2.X -= cavity;
                center2.Y -= hxR;
                XElement xElemT1 = xParent;
                xElemT1.Add(new XElement("Line",
                    new XAttribute("X1", (center.X).ToString(provider)),
                    new XAttribute("Y1", (center.Y).ToString(provider)),
                    new XAttribute("X2", (center2.X).ToString(provider)),
                    new XAttribute("Y2", (center2.Y).ToString(provider)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()),
                    new XAttribute("StrokeThickness", "1.5")
                    ));
                if (
                    (tempRightFixing == "OBDETIA_5A")
                    || (tempRightFixing == "OBDETIA_5AZ")
                    || (tempRightFixing == "OBDETIA_5A_SL30")
                    || (tempRightFixing == "OBDETIA_5AZ_SL30")
                    )
                {
                    // The right extension goes leftward by arR, or by 15 when arR is negative.
                    // ptCenter1 set here is also read by the final dimension block.
                    ptCenter1 = center2;
                    if (arR < 0.0)
                    {
                        ptCenter1.X -= 15.0;
                    }
                    else
                    {
                        ptCenter1.X -= arR;
                    }
                    XElement xElemTemp10 = xParent;
                    xElemTemp10.Add(new XElement("Line",
                    new XAttribute("X1", (center2.X).ToString(provider)),
                    new XAttribute("Y1", (center2.Y).ToString(provider)),
                    new XAttribute("X2", (ptCenter1.X).ToString(provider)),
                    new XAttribute("Y2", (ptCenter1.Y).ToString(provider)),
                    new XAttribute("Stroke", handleBrush1.Color.ToString()),
                    new XAttribute("StrokeThickness", "1.5")
                    ));
                }
                // The right rise dimension sits gapTW beyond the cavity on the left, and the brR
                // dimension thick + 10 units right of section B.
                pt2 = center;
                ptStartX = pt2.Y - hxR;
                ptEndX = center.Y;
                ptOffsetY = pt2.X - cavity - gapTW;
                ExportYDimension(xParent, pt2, ptStartX, ptEndX, ptOffsetY, -1);

                pt2 = rcAll.TopRight;
                ptStartX = rc.Top;
                ptEndX = ptStartX + brR;
                ptOffsetY = pt2.X + thick + 10;
                ExportYDimension(xParent, pt2, ptStartX, ptEndX, ptOffsetY, 1);

                // This repeats the condition of the extension block so ptCenter1 is the right
                // extension's end. The dimension runs from that end to the diagonal's top, tagged
                // "(?)" for a negative arR.
                if (
                    (tempRightFixing == "OBDETIA_5A")
                    || (tempRightFixing == "OBDETIA_5AZ")
                    || (tempRightFixing == "OBDETIA_5A_SL30")
                    || (tempRightFixing == "OBDETIA_5AZ_SL30")
                    )
                {
                    ptEndX = center2.X;
                    ptStartX = center2.X - (center2.X - ptCenter1.X);
                    ptOffsetY = tempRightDimY;
                    if (arR < 0.0)
                    {
                        ExportXDimension(xParent, pt2, ptStartX, ptEndX, ptOffsetY, -3, "(?)");
                    }
                    else
                    {
                        ExportXDimension(xParent, pt2, ptStartX, ptEndX, ptOffsetY, -3, "");
                    }
                }
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                // The exception is passed on to the caller unchanged in type; nothing is removed
                // from xParent first.
                throw ex;

            }
        }
    }
}
