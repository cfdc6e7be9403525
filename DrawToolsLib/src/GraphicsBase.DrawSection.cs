/*
 * Draws a dimensioned cross-section of a panel next to its facade drawing, with small helpers for
 * the graphic category, redrawing, handle hit boxes and display strings. DrawSectionwithLoad first
 * reads loads, connector positions, strengthening pieces and anchor settings from the parent
 * DrawingCanvas. It then draws in layers: wall rectangle, opening lines, strengthening rectangles,
 * anchor line, slab gaps, connectors, anchor dimensions, load markers on the facade and labelled
 * leaders beside the section. It draws nothing unless the graphicCat field is 1, which
 * SetGraphicCat sets for panel tools.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace DrawToolsLib
{
    /// <summary>
    /// Represents a GraphicsBase rectangle, which is a Graphics object drawn according to the properties in penColor, penWidth and fillBrush.
    /// </summary>
    public abstract partial class GraphicsBase : DrawingVisual
    {
        /// <summary>
        /// Everything is placed from point p, right of the facade's top-right corner. Canvas y
        /// grows downward, so p.Y is the section top and p.Y + height its bottom. An hxL or hxR of
        /// 0 means "use the default", worked out below.
        /// </summary>
        public void DrawSectionwithLoad(DrawingContext drawingContext, double dist, double thick, double height, double cavity, double hxL, double brL, double hxR, double brR)
        {
            // Category 1 is what SetGraphicCat(ToolType) assigns to Rectangle, PolyLine and the
            // Polygon tools, so other graphics return at once.
            if (graphicCat != 1) return;

            // The section needs the owning DrawingCanvas for all its data, so a graphic not on a
            // canvas draws nothing.
            DrawingCanvas Parent = this.Parent as DrawingCanvas;
            if (Parent == null) return;

            // The panel graphic's bounding box sets where the section goes and where the connector
            // markers go on the facade.
            GraphicsBase PanelGraph = Parent.GetPanelGraphic();
            if (PanelGraph == null) return;


            // The canvas fills these index-aligned string lists. Below, Q2 gives distances, Q3
            // gives the corner name for the same index, and Q5 gives x offsets.
            List<String> Q1 = new List<String>();
            List<String> Q2 = new List<String>();
            List<String> Q3 = new List<String>();
            List<String> Q4 = new List<String>();
            List<String> Q5 = new List<String>();
            List<String> Q6 = new List<String>();
            // get listes with loads on connectors
            List<String> QC1 = new List<String>();
            // Argument order matters: QC1 receives x offsets, QC3 heights and QC2 corner names,
            // all index-aligned with one entry per connector.
            List<String> QC2 = new List<String>();
            List<String> QC3 = new List<String>();
            // get loads on connectors
            // x, annotation, height: the canvas fills x, height, annotation (as in ExportSectionwithLoad2 and ExportSectionwithLoad).
            Parent.getDowelFixingLoadFromPositionStr(QC1, QC3, QC2);

            //get Extraloads
            Parent.getExtraloadsFromPositionStr(Q1, Q2, Q3, Q4, Q5, Q6);
            // These labels go on the anchor dimensions, so a defaulted hx is shown as "hx" rather
            // than left blank.
            string hxLstr = "";
            string hxRstr = "";
            if (hxL == 0)
            {
                // Default anchor height from the cavity at 25 degrees: for cavity 40, tan 25° ≈
                // 0.466, so hxL ≈ 85.8.
                hxL = cavity / Math.Tan(25 * Math.PI / 180);
                hxLstr = "hx";
            }
            if (hxR == 0)
            {
                hxR = cavity / Math.Tan(25 * Math.PI / 180);
                hxRstr = "hx";
            }

            // The section shares its top y with the facade, so load positions taken from the
            // facade line up with the section.
            Rect PGbb = PanelGraph.GetBoundingRectangle();                  //boundingbox of facade graph
            Point TR = PGbb.TopRight;                                       //set object point on top right of wall
            Point p = TR;
            // With 3 graphics on the canvas and dist 0, the section starts 15 × 4 = 60 right of
            // the facade's right edge.
            p.X += 15 * (Parent.GraphicsList.Count + 1) + dist;              //draw 15mm right of wall (offset 15 by 2nd wall)                   
            Rect PanelRect = new Rect(p.X, p.Y, thick, height);

            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            // hDim spaces the vertical dimensions and the Zv labels; vDim is the leader length and
            // the gap of the cavity dimension below the panel.
            double hDim = 20;
            double vDim = 20;



            //main rectangle
            Pen penqpbody = new Pen(new SolidColorBrush(ObjectColor), ActualLineWidth);
            // The wall section is drawn first, so every later line lies on top of the hatch.
            drawingContext.DrawRectangle(hatchBrush, penqpbody, PanelRect);


            //dimensions
            Point BL = PanelRect.BottomLeft;
            double x1 = PanelRect.Left;
            double x2 = PanelRect.Right;
            double y = BL.Y - height / 2;
            // Thickness dimension from the left to the right face, placed at mid-height of the
            // section.
            DrawXDimension(drawingContext, BL, x1, x2, y, 2, "");

            //draw forced line for facade openings
            PropertiesGraphicsBase[] opGraphList = Parent.GetListOfOpeningGraphicObjects();

            // Each opening gets two dashed lines across the wall thickness, at its top and bottom.
            // Its absolute BB_Top is used, which relies on the section and facade sharing vertical
            // coordinates.
            foreach (PropertiesGraphicsBase PGO in opGraphList)
            {
                if (PGO == null) continue;
                Point fp;
                fp = p;                                                 //start as first point
                fp.Y = PGO.BB_Top;
                Point lp = fp;                                          //start as last point
                lp.X += thick;
                Pen pen1 = new Pen(handleBrush1, 1);
                // A single dash value of 4 gives equal dash and gap lengths.
                DashStyle ds = new DashStyle();
                ds.Dashes.Add(4);
                pen1.DashStyle = ds;
                drawingContext.DrawLine(pen1, fp, lp);
                fp.Y += PGO.BB_Height;
                lp.Y += PGO.BB_Height;
                drawingContext.DrawLine(pen1, fp, lp);
            }

            //draw realised Strentheningrectangles
            List<Rect> SGList = new List<Rect>();        //location for rectangle strentheningObjects 
            List<bool> SGL_TR = new List<bool>();        //bool = true if object is located in TopRight
            List<Double> SGL_X = new List<Double>();     //X-offset for object: if <0 object is located outside of wall
            List<Double> SGL_Y = new List<Double>();     //Y-offset for object: if <Y out of Panel
            Parent.GetListOfStrentheningRectFromPositionStr(SGList, SGL_TR, SGL_X, SGL_Y);
            // The four lists filled by the canvas are read in step by index i.
            for (int i = 0; i < SGList.Count; i++)
            {
                Rect SGRect = SGList[i];
                bool SG_TR = SGL_TR[i];
                Point sgEXT = p;
                // SGRect.Top counts up from the panel bottom: with height 300, piece height 50 and
                // Top 20, the piece's top is at p.Y + 230, so its bottom sits 20 above the panel
                // bottom.
                sgEXT.Y += height - SGRect.Height - SGRect.Top;
                // A top-right piece is placed against the right face; any other piece is moved its
                // own width to the left, so it touches the left face.
                if (SG_TR) sgEXT.X += thick;
                else sgEXT.X -= SGRect.Width;
                // A negative offset moves the piece into the wall: for offset −10, a right-side
                // piece moves 10 left and a left-side piece moves 10 right.
                if (SGL_X[i] < 0) sgEXT.X = SG_TR ? sgEXT.X + SGL_X[i] : sgEXT.X - SGL_X[i];
                Rect sgr = new Rect(sgEXT.X, sgEXT.Y, SGRect.Width, SGRect.Height);
                drawingContext.DrawRectangle(hatchBrush, penqpbody, sgr);
            }

            //draw Anker lines and Dimension lines
            string FPAlineL = "OBDETIA_" + Parent.AnchorVL;
            // The anchor names get a prefix so they can be compared against the four 5A variants
            // below, which change how far the anchor line reaches upward.
            string FPAlineR = "OBDETIA_" + Parent.AnchorVR;
            Point pARL = p;
            pARL.X += thick + cavity;
            // Top end of the vertical anchor line at the cavity's outer edge. With hxL 85.8 and
            // brL 20, a 5A variant starts 65.8 above the panel top; other types start 10 higher,
            // at 75.8. When hx ≤ br, other types start 10 above the top.
            if (FPAlineL == "OBDETIA_5A" || FPAlineL == "OBDETIA_5AZ" || FPAlineL == "OBDETIA_5A_SL30" || FPAlineL == "OBDETIA_5AZ_SL30") pARL.Y = p.Y - (hxL - brL);
            else
            {
                if (hxL > brL) pARL.Y = p.Y - (hxL - brL) - 10;
                else pARL.Y = p.Y - 10;
            }
            // Math.Min keeps the higher of the left and right starts, because smaller y is higher,
            // so one line covers both anchors.
            if (FPAlineR == "OBDETIA_5A" || FPAlineR == "OBDETIA_5AZ" || FPAlineR == "OBDETIA_5A_SL30" || FPAlineR == "OBDETIA_5AZ_SL30") pARL.Y = Math.Min(p.Y - (hxR - brR), pARL.Y);
            else
            {
                if (hxR > brR) pARL.Y = Math.Min(p.Y - (hxR - brR) - 10, pARL.Y);
                else pARL.Y = Math.Min(p.Y - 10, pARL.Y);
            }

            Point pARR = p;
            pARR.X += thick + cavity;
            // The anchor line runs down to 20 below the panel bottom.
            pARR.Y += height + 20;
            drawingContext.DrawLine(new Pen(handleBrush1, 1), pARL, pARR);

            // 5A variants get a 20-long horizontal tick to the right at their own anchor top. It
            // is worked out again, because pARL.Y may hold the other side's value.
            if (FPAlineL == "OBDETIA_5A" || FPAlineL == "OBDETIA_5AZ" || FPAlineL == "OBDETIA_5A_SL30" || FPAlineL == "OBDETIA_5AZ_SL30")
            {
                pARL.Y = p.Y - (hxL - brL);
                pARR.X = pARL.X + 20;
                pARR.Y = pARL.Y;
                drawingContext.DrawLine(new Pen(handleBrush1, 1), pARL, pARR);
            }
            if (FPAlineR == "OBDETIA_5A" || FPAlineR == "OBDETIA_5AZ" || FPAlineR == "OBDETIA_5A_SL30" || FPAlineR == "OBDETIA_5AZ_SL30")
            {
                pARL.Y = p.Y - (hxR - brR);
                pARR.X = pARL.X + 20;
                pARR.Y = pARL.Y;
                drawingContext.DrawLine(new Pen(handleBrush1, 1), pARL, pARR);
            }


            BL = PanelRect.BottomRight;
            x1 = PanelRect.Right;
            x2 = BL.X + cavity;
            y = BL.Y + vDim;
            // The cavity width is dimensioned from the wall's right face to the anchor line, vDim
            // below the panel.
            DrawXDimension(drawingContext, BL, x1, x2, y, -3, "");


            bool isL1 = false;
            // A slab thickness of 5 or less switches every gap and connector to the small bracket
            // style drawn below.
            if (Parent.SlabThick <= 5) isL1 = true;//if slabThick would be used, no gap is visible
            //Quellplatenspalt
            pARL = p;
            pARL.X += thick;
            // PtL2.Y is measured down from the section top.
            pARL.Y = pARL.Y + Parent.PtL2.Y;
            pARR = pARL;
            pARR.X += cavity;
            // The gap line starts 3 right of the face. The three thin strokes trace (x, y−3)→(x+3,
            // y−2)→(x+3, y+2)→(x, y+3), a 3-wide bracket open toward the wall.
            if (isL1)
            {
                double DX = 3;
                double DXT = 6;
                pARL.X += DX;
                drawingContext.DrawLine(new Pen(handleBrush1, 1), pARL, pARR);
                pARL = p;
                pARL.X += thick;
                pARL.Y = pARL.Y + Parent.PtL2.Y;
                pARL.Y -= DXT / 2;
                pARR.X = pARL.X + DX;
                pARR.Y = pARL.Y + 1;
                drawingContext.DrawLine(new Pen(handleBrush1, .5), pARL, pARR);
                pARL.X = pARR.X;
                pARL.Y = pARR.Y + 4;
                drawingContext.DrawLine(new Pen(handleBrush1, .5), pARL, pARR);
                pARR.X = pARL.X - DX;
                pARR.Y = pARL.Y + 1;
                drawingContext.DrawLine(new Pen(handleBrush1, .5), pARL, pARR);
            }
            else drawingContext.DrawLine(new Pen(handleBrush1, 1.5), pARL, pARR);

            // A second gap line is drawn only when the right gap height differs, so equal heights
            // are not drawn twice.
            if (Parent.PtR2.Y != Parent.PtL2.Y)
            {
                pARL = p;
                pARL.X += thick;
                pARL.Y = p.Y + Parent.PtR2.Y;
                pARR = pARL;
                pARR.X += cavity;
                if (isL1)
                {
                    double DX = 3;
                    double DXT = 6;
                    pARL.X += DX;
                    drawingContext.DrawLine(new Pen(handleBrush1, 1), pARL, pARR);
                    pARL = p;
                    pARL.X += thick;
                    pARL.Y = p.Y + Parent.PtR2.Y;
                    pARL.Y -= DXT / 2;
                    pARR.X = pARL.X + DX;
                    pARR.Y = pARL.Y + 1;
                    drawingContext.DrawLine(new Pen(handleBrush1, .5), pARL, pARR);
                    pARL.X = pARR.X;
                    pARL.Y = pARR.Y + 4;
                    drawingContext.DrawLine(new Pen(handleBrush1, .5), pARL, pARR);
                    pARR.X = pARL.X - DX;
                    pARR.Y = pARL.Y + 1;
                    drawingContext.DrawLine(new Pen(handleBrush1, .5), pARL, pARR);

                }
                else drawingContext.DrawLine(new Pen(handleBrush1, 1.5), pARL, pARR);
            }


            //left connector 
            if (Parent.AnchorHL == "SpacerBolt")
            {
                // PtL3.Y counts up from the bottom. A SpacerBolt is a horizontal line across the
                // cavity at that height.
                pARL = p;
                pARL.X += thick;
                pARL.Y = pARL.Y + (height - Parent.PtL3.Y);
                pARR = pARL;
                pARR.X += cavity;
            }
            else
            {
                // Other connector types are a short vertical stroke: in mid-wall, 20 long starting
                // 10 above the connector height, or, with isL1, 15 long, 2 into the cavity and
                // starting at the connector height.
                pARL = p;
                pARL.X += thick / 2;
                if (isL1) pARL.X += thick / 2 + 2;
                if (isL1) pARL.Y = pARL.Y + (height - Parent.PtL3.Y);
                else pARL.Y = pARL.Y + (height - Parent.PtL3.Y - 10);
                pARR = pARL;
                if (isL1) pARR.Y += 15;
                else pARR.Y += 20;
            }
            if (isL1)
            {
                double DX = 3;
                double DXT;


                if (Parent.AnchorHL == "SpacerBolt")
                {
                    // With isL1 the spacer line is redrawn starting 3 right of the face, and the
                    // same bracket glyph as the slab gap is added.
                    DXT = 6;
                    pARL = p;
                    pARL.X += thick;
                    pARL.Y = pARL.Y + (height - Parent.PtL3.Y);
                    pARL.X += DX;
                    drawingContext.DrawLine(new Pen(handleBrush1, 1), pARL, pARR);
                    pARL.X -= DX;
                    pARL.Y -= DXT / 2;
                    pARR.X = pARL.X + DX;
                    pARR.Y = pARL.Y + 1;
                    drawingContext.DrawLine(new Pen(handleBrush1, .5), pARL, pARR);
                    pARL.X = pARR.X;
                    pARL.Y = pARR.Y + 4;
                    drawingContext.DrawLine(new Pen(handleBrush1, .5), pARL, pARR);
                    pARR.X = pARL.X - DX;
                    pARR.Y = pARL.Y + 1;
                    drawingContext.DrawLine(new Pen(handleBrush1, .5), pARL, pARR);

                }
                else
                {
                    // Non-spacer connectors with isL1 also get a filled 3 × 10 block on the wall
                    // face, centred on the connector height.
                    drawingContext.DrawLine(new Pen(handleBrush1, 1), pARL, pARR);
                    DXT = 10;
                    pARL = p;
                    pARL.X += thick;
                    pARL.Y = pARL.Y + (height - Parent.PtL3.Y);
                    pARL.Y -= DXT / 2;
                    Rect r1 = new Rect(pARL.X, pARL.Y, DX, DXT);
                    drawingContext.DrawRectangle(handleBrush7, new Pen(handleBrush1, .5), r1);
                }

            }
            else drawingContext.DrawLine(new Pen(handleBrush1, 1.5), pARL, pARR);



            //right connector 
            if (Parent.AnchorHR == "SpacerBolt" && Parent.PtL3.Y != Parent.PtR3.Y)
            {
                // The right connector is drawn on its own only when it differs from the left: a
                // SpacerBolt at another height, or a different type.
                pARL = p;
                pARL.X += thick;
                pARL.Y = pARL.Y + (height - Parent.PtR3.Y);
                pARR = pARL;
                pARR.X += cavity;
                if (isL1)
                {
                    double DXT = 6;
                    double DX = 3;
                    pARL.X += DX;
                    drawingContext.DrawLine(new Pen(handleBrush1, 1), pARL, pARR);
                    pARL = p;
                    pARL.X += thick;
                    pARL.Y = pARL.Y + (height - Parent.PtR3.Y);
                    pARL.Y -= DXT / 2;
                    pARR.X = pARL.X + DX;
                    pARR.Y = pARL.Y + 1;
                    drawingContext.DrawLine(new Pen(handleBrush1, .5), pARL, pARR);
                    pARL.X = pARR.X;
                    pARL.Y = pARR.Y + 4;
                    drawingContext.DrawLine(new Pen(handleBrush1, .5), pARL, pARR);
                    pARR.X = pARL.X - DX;
                    pARR.Y = pARL.Y + 1;
                    drawingContext.DrawLine(new Pen(handleBrush1, .5), pARL, pARR);


                }
                else drawingContext.DrawLine(new Pen(handleBrush1, 1.5), pARL, pARR);
            }
            else if (Parent.AnchorHR != Parent.AnchorHL)
            {
                // This branch also runs for a right SpacerBolt at the left's height when the left
                // type is not SpacerBolt; it then draws the stroke and a 6-high block.
                pARL = p;
                pARL.X += thick / 2;
                if (isL1) pARL.X += thick / 2 + 2;
                if (isL1) pARL.Y = pARL.Y + (height - Parent.PtR3.Y);
                else pARL.Y = pARL.Y + (height - Parent.PtR3.Y - 10);
                pARR = pARL;
                if (isL1) pARR.Y += 15;
                else pARR.Y += 20;
                drawingContext.DrawLine(new Pen(handleBrush1, 1.5), pARL, pARR);
                if (isL1)
                {
                    double DX = 3;
                    double DXT = 6;
                    pARL = p;
                    pARL.X += thick;
                    pARL.Y = pARL.Y + (height - Parent.PtR3.Y);
                    if (Parent.AnchorHR == "SpacerBolt") DXT = 6;
                    else DXT = 10;
                    pARL.Y -= DXT / 2;
                    Rect r1 = new Rect(pARL.X, pARL.Y, DX, DXT);
                    drawingContext.DrawRectangle(handleBrush7, new Pen(handleBrush1, .5), r1);
                }
            }



            //left anchor dimensions
            pARL = p;
            // Anchor diagonal from the wall face at depth brL up across the cavity. With brL 20
            // and hxL 85.8 it ends 65.8 above the panel top.
            pARL.X += thick;
            pARL.Y += brL;
            pARR = pARL;
            pARR.X += cavity;
            pARR.Y -= hxL;
            drawingContext.DrawLine(new Pen(handleBrush1, 1.5), pARL, pARR);
            if (FPAlineL == "OBDETIA_5A" || FPAlineL == "OBDETIA_5AZ" || FPAlineL == "OBDETIA_5A_SL30" || FPAlineL == "OBDETIA_5AZ_SL30")
            {
                Point pTemp = pARR;
                pTemp.X += 20;

                drawingContext.DrawLine(new Pen(handleBrush1, 1.5), pARR, pTemp);
            }
            // The vertical dimension spans hxL, from the diagonal's start up to its end height,
            // placed hDim outside the cavity.
            BL = pARL;
            x1 = BL.Y - hxL;
            x2 = pARL.Y;
            y = BL.X + cavity + hDim;
            DrawYDimension(drawingContext, BL, x1, x2, y, 1, hxLstr);


            //draw right anchor dimension only if necessary
            if (hxL != hxR || brL != brR)
            {
                // This only runs when height or depth differs, so identical anchors share one
                // dimension. Its dimension sits one more hDim out, so the two do not overlap.
                pARL = p;
                pARL.X += thick;
                pARL.Y += brR;
                pARR = pARL;
                pARR.X += cavity;
                pARR.Y -= hxR;
                drawingContext.DrawLine(new Pen(handleBrush1, 1.5), pARL, pARR);
                if (FPAlineR == "OBDETIA_5A" || FPAlineR == "OBDETIA_5AZ" || FPAlineR == "OBDETIA_5A_SL30" || FPAlineR == "OBDETIA_5AZ_SL30")
                {
                    Point pTemp = pARR;
                    pTemp.X += 20;
                    drawingContext.DrawLine(new Pen(handleBrush1, 1.5), pARR, pTemp);
                }
                BL = pARL;
                x1 = BL.Y - hxR;
                x2 = pARL.Y;
                y = BL.X + cavity + hDim + hDim;
                DrawYDimension(drawingContext, BL, x1, x2, y, 1, hxRstr);
            }




            //extraneous profiles

            string[] yMark = new string[Q2.Count + QC1.Count];
            // One slot per Zh load and one per connector. Zh entries come first, and connector
            // entries start at index Q2.Count.
            string[] yMarkT = new string[Q2.Count + QC1.Count];

            for (int n = 0; n < Q2.Count; n++)
            {
                // Top corners measure from the section top and bottom corners from its bottom.
                // With height 300 and distance 40, TopLeft gives p.Y + 40 and BottomRight gives
                // p.Y + 260.
                double q1 = double.Parse(Q2[n]);
                string q2 = Q3[n];
                yMarkT[n] = string.Format("Zh{0}", n + 1);
                switch (q2)
                {
                    case "TopLeft":
                    case "TopRight":
                        yMark[n] = (p.Y + q1).ToString();
                        break;
                    case "BottomLeft":
                    case "BottomRight":
                        yMark[n] = (p.Y + height - q1).ToString();
                        break;
                }
            }



            // This comparer is used for both Q5 and the yMark/yMarkT pair, so positions are
            // ordered by comp's comparison of their strings.
            IComparer<string> comp = new StringAsDoubleSort();

            //x- extraneous profile
            Q5.Sort(comp);

            string[] xMark = new string[QC1.Count];
            int zvCHT = Q2.Count;
            for (int i = 0; i < QC1.Count; i++)
            {
                //anchor and offset
                double q1 = double.Parse(QC3[i]) > 0 ? height - double.Parse(QC3[i]) : 0;
                double q2 = double.Parse(QC1[i]);
                string q3 = QC2[i];
                yMarkT[i + zvCHT] = string.Format("HFV{0}", i + 1);
                switch (q3)
                {
                    case "TopLeft":
                        // Connector x positions refer to the facade box, not the section. Left
                        // corners add the offset and right corners subtract it.
                        xMark[i] = (PGbb.Left + q2).ToString();
                        yMark[i + zvCHT] = (p.Y + q1).ToString();
                        break;
                    case "TopRight":
                        xMark[i] = (PGbb.Right - q2).ToString();
                        yMark[i + zvCHT] = (p.Y + q1).ToString();
                        break;
                    case "BottomLeft":
                        xMark[i] = (PGbb.Left + q2).ToString();
                        yMark[i + zvCHT] = (p.Y + height - q1).ToString();
                        break;
                    case "BottomRight":
                        xMark[i] = (PGbb.Right - q2).ToString();
                        yMark[i + zvCHT] = (p.Y + height - q1).ToString();
                        break;
                }
            }

            //y-extraneous profile
            Array.Sort(yMark, yMarkT, comp);




            //x-txt

            double yHFV = PGbb.Top;
            // xMark is not sorted, so index i still matches QC2 and QC3 for the same connector.
            for (int i = 0; i < xMark.Length; i++)
            {
                // Same height rule as q1, measured from the facade top: with QC3 250 and height
                // 300, the marker sits 50 below PGbb.Top.
                yHFV = double.Parse(QC3[i]) > 0 ? PGbb.Top + height - double.Parse(QC3[i]) : PGbb.Top;



                if (isL1)
                {
                    // isL true, only height of connector is shown in AxL2!
                    // to show the position of the lowest connector a marker is drawn
                    string HFVLeft = Parent.getDataFromPositionStr("HFVTL", "");
                    string HFVRight = Parent.getDataFromPositionStr("HFVTR", "");
                    double dHFV = 7.3;

                    if (HFVLeft == "HFV-SL30x2" && QC2[i] == "TopLeft")
                    {
                        double x0 = double.Parse(xMark[i]);

                        // Double marker: two 5-wide, 10-long strokes at x0 ± 9.5, centred 7.3
                        // below the connector height.
                        Point P1 = new Point(x0 - 9.5, yHFV + dHFV - 5);
                        Point P2 = new Point(x0 - 9.5, yHFV + dHFV + 5);
                        drawingContext.DrawLine(new Pen(handleBrush7, 5), P1, P2);

                        P1 = new Point(x0 + 9.5, yHFV + dHFV - 5);
                        P2 = new Point(x0 + 9.5, yHFV + dHFV + 5);
                        drawingContext.DrawLine(new Pen(handleBrush7, 5), P1, P2);


                    }     //Left
                    else if (HFVRight == "HFV-SL30x2" && QC2[i] == "TopRight")
                    {
                        double x0 = double.Parse(xMark[i]);

                        Point P1 = new Point(x0 - 9.5, yHFV + dHFV - 5);
                        Point P2 = new Point(x0 - 9.5, yHFV + dHFV + 5);
                        drawingContext.DrawLine(new Pen(handleBrush7, 5), P1, P2);

                        P1 = new Point(x0 + 9.5, yHFV + dHFV - 5);
                        P2 = new Point(x0 + 9.5, yHFV + dHFV + 5);
                        drawingContext.DrawLine(new Pen(handleBrush7, 5), P1, P2);


                    }      //Right
                    else if (HFVLeft == "HFV-SL30" && QC2[i] == "TopLeft")
                    {
                        double x0 = double.Parse(xMark[i]);
                        Point P1 = new Point(x0, yHFV + dHFV - 5);
                        Point P2 = new Point(x0, yHFV + dHFV + 5);
                        drawingContext.DrawLine(new Pen(handleBrush7, 5), P1, P2);

                    }     //Left
                    else if (HFVRight == "HFV-SL30" && QC2[i] == "TopRight")
                    {
                        double x0 = double.Parse(xMark[i]);
                        Point P1 = new Point(x0, yHFV + dHFV - 5);
                        Point P2 = new Point(x0, yHFV + dHFV + 5);
                        drawingContext.DrawLine(new Pen(handleBrush7, 5), P1, P2);

                    }      //Right
                    else
                    {
                        // Any other connector, with isL1, gets one 5-long stroke hanging from
                        // yHFV.
                        double x = double.Parse(xMark[i]);
                        Point p1 = new Point(x, yHFV);
                        Point p2 = new Point(x, yHFV + 5);
                        drawingContext.DrawLine(new Pen(handleBrush7, 5), p1, p2);
                    }

                }
                else
                {

                    // Without isL1 markers are 10 long and 4 wide.
                    double x = double.Parse(xMark[i]);
                    Point p1 = new Point(x, yHFV);
                    Point p2 = new Point(x, yHFV + 10);

                    bool isHFV_Left = Parent.getDataFromPositionStr("HFVTL", "").Equals("HFVx2");
                    bool isHFV_Right = Parent.getDataFromPositionStr("HFVTR", "").Equals("HFVx2");

                    double dHFV = 20;
                    // && binds tighter than ||, so this is a match on either side. A match gives
                    // two strokes 20 apart, centred on x.
                    if (isHFV_Left && QC2[i] == "TopLeft" || isHFV_Right && QC2[i] == "TopRight")
                    {
                        //.1line
                        p1.X -= dHFV / 2;
                        p2.X -= dHFV / 2;
                        drawingContext.DrawLine(new Pen(handleBrush7, 4), p1, p2);

                        //.2line
                        p1.X += dHFV;
                        p2.X += dHFV;
                        drawingContext.DrawLine(new Pen(handleBrush7, 4), p1, p2);
                    }
                    else
                    {
                        //.1line
                        drawingContext.DrawLine(new Pen(handleBrush7, 4), p1, p2);
                    }
                }


            }





            //y-txt

            double yTxTh = 10;
            // Font family comes from application settings. The text size is yTxTh, 10.
            Typeface typeface = new Typeface(new System.Windows.Media.FontFamily(Properties.Settings.Default.DefaultFontFamily), System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal);

            Point BLp = p;
            Point pLO = p;
            Point position = new Point();
            // position holds the last leader drawn, and prunning counts labels already stacked at
            // that position.
            int prunning = 0;

            // yMark and yMarkT have been sorted together, so labels keep their positions and equal
            // positions are adjacent.
            for (int i = 0; i < yMark.Length; i++)
            {
                double y0 = double.Parse(yMark[i]);
                BLp.X = p.X;
                BLp.Y = y0;
                pLO = BLp;
                pLO.X -= vDim;


                Point ptxt = pLO;
                // A new position gets a vDim-long leader to the left of the wall and a 5 × 5
                // arrowhead pointing at the face.
                if (position != BLp)
                {
                    position = BLp;
                    prunning = 0;
                    drawingContext.DrawLine(new Pen(handleBrush6, 1), BLp, pLO);
                    pLO = BLp;
                    pLO.X -= 5;
                    pLO.Y -= 5;
                    Point pLML = pLO;
                    pLML.Y += 10;
                    drawingContext.DrawLine(new Pen(handleBrush6, 1), BLp, pLO);
                    drawingContext.DrawLine(new Pen(handleBrush6, 1), pLML, BLp);
                }
                ptxt.X -= 5;
                // Always true after the block above, so each label stacks. Three labels at one y
                // in the upper half have text tops at y, y+12 and y+24; in the lower half they
                // stack upward instead.
                if (position == BLp)
                {
                    if (ptxt.Y < p.Y + height / 2) ptxt.Y += 12 * prunning;
                    else ptxt.Y -= 12 * prunning;
                    prunning++;
                }

                string text = yMarkT[i];
                System.Windows.Media.FormattedText formatTextval = new System.Windows.Media.FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, typeface, yTxTh, handleBrush6);
                var wquad = formatTextval.Width + 2;
                var hquad = yTxTh + 2;
                // The label is centred horizontally on a point 25 left of the wall face, with its
                // top at ptxt.Y.
                Rect te = new Rect(ptxt.X - wquad / 2, ptxt.Y, wquad, hquad);
                drawingContext.DrawText(formatTextval, new Point(te.Left, te.Top));
            }





            // Reset so the first Zv position always counts as new.
            position = new Point(0, 0);
            prunning = 0;
            for (int i = 0; i < Q5.Count; i++)
            {
                double x0 = double.Parse(Q5[i]);
                // Zv offsets are measured leftward from the wall's right face along the section
                // top.
                BLp.X = p.X + thick - x0;
                BLp.Y = p.Y;
                pLO = BLp;
                pLO.Y -= vDim;


                Point ptxt = BLp;
                // Vertical leader of length vDim above the top, with a 5 × 5 arrowhead pointing
                // down at the top edge.
                if (position != BLp)
                {
                    position = BLp;
                    prunning = 0;
                    drawingContext.DrawLine(new Pen(handleBrush6, 1), BLp, pLO);
                    pLO = BLp;
                    pLO.X -= 5;
                    pLO.Y -= 5;
                    Point pLML = pLO;
                    pLML.X += 10;
                    drawingContext.DrawLine(new Pen(handleBrush6, 1), BLp, pLO);
                    drawingContext.DrawLine(new Pen(handleBrush6, 1), pLML, BLp);

                }
                ptxt.Y -= vDim;
                if (position == BLp)
                {
                    // Labels at one x step right by hDim (20) each; their numbers follow the
                    // sorted order of Q5.
                    ptxt.X += hDim * prunning;
                    prunning++;
                }

                string text = string.Format("Zv{0}", i + 1);
                System.Windows.Media.FormattedText formatTextval = new System.Windows.Media.FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, typeface, yTxTh, handleBrush6);
                var wquad = formatTextval.Width + 2;
                var hquad = yTxTh + 2;
                Rect te = new Rect(ptxt.X, ptxt.Y, wquad, hquad);
                drawingContext.DrawText(formatTextval, new Point(te.Left, te.Top));

            }


        }

        private static void DrawTrackerRectangle(DrawingContext drawingContext, Rect rectangle)
        {
            // Marks the rectangle with a filled circle of radius 4 at its centre, not with a
            // rectangle.
            drawingContext.DrawEllipse(handleBrush2, new Pen(handleBrush3, .5), new Point((rectangle.Left + rectangle.Right) / 2, (rectangle.Top + rectangle.Bottom) / 2), 4, 4);

        }

        /// <summary>
        /// tell that somthing has changed and to be re-drawn
        /// </summary>
        public void RefreshDrawing()
        {
            // RenderOpen starts new content for this visual. Draw fills it, and Close commits it,
            // replacing what was shown before.
            DrawingContext ctx = RenderOpen();
            Draw(ctx);
            ctx.Close();
        }



        /// <summary>
        /// get Graphic Object Category
        /// </summary>        
        public int GetGraphicCat()
        {
            return graphicCat;
        }

        /// <summary>
        /// Set Graphic Object Category  GraphicsBase/Panel/Opening
        /// </summary>
        public void SetGraphicCat(int typ)
        {
            // Only 1 to 3 are kept and anything else becomes 0, so this overload cannot set
            // category 4, which the ToolType overload can.
            if (typ > 0 && typ < 4) graphicCat = typ;
            else graphicCat = 0;
        }



        /// <summary>
        /// Set Graphic Object Category on Drawingtool 
        /// </summary>
        /// <param name="typ">Drawingtool</param>
        public void SetGraphicCat(ToolType typ)
        {
            // Panel tools map to 1, opening tools to 2, strengthening tools to 3 and
            // dimension-line tools to 4. Any other tool gets 0, which DrawSectionwithLoad skips.
            switch (typ)
            {
                //GraphicsBase
                case ToolType.Rectangle:            //1	Rechteck
                case ToolType.PolyLine:             //6	Polygonzug
                case ToolType.PolygonR:
                case ToolType.PolygonL:
                case ToolType.PolygonU:
                case ToolType.PolygonT:
                    graphicCat = 1;                 // Panel
                    break;
                //Openings Category
                case ToolType.RectangleOpen:        //3	Öffnung-Rechteck
                case ToolType.EllipseOpen:          //4	Öffnung-Ellipse 
                case ToolType.PolyLineOpen:         //8	Öffnung-Polygonzug
                    graphicCat = 2;                 //Opening
                    break;
                //Strentheningobjects Category                               
                case ToolType.RectangleSup:         //10 Aussteifung-Rechteck
                case ToolType.PolyLineSup:          //12 Aussteifung-Polygonzug
                    graphicCat = 3;
                    break;
                //Draw Realated Objekte DimLine,Polygon, Circle,Arrow,Text                  
                case ToolType.DimLine: //18
                case ToolType.DimLineX: //20
                case ToolType.DimLineY: //21
                    graphicCat = 4; //hasslinien - DrawRealated
                    break;

                default:
                    graphicCat = 0;                 //undefined
                    break;
            }
        }




        /// <summary>
        /// Returns a rectangular handle appropriate for GDI+ PaintHandles and hit testing.
        /// </summary>
        /// <param name="handleNumber">An number from 1 to HandleCount.</param>
        /// <returns>A rectangle representing the area in document Graphics units that the 
        ///  handle can respond to.</returns>
        /// <remarks>This is a convenience function for Hit testing and drawing, but haveing it in world units
        /// means that it changes size as the view is zoomed.</remarks>
        public Rect GetHandleRectangle(int handleNumber)
        {
            Point point = GetHandle(handleNumber);
            // With ActualLineWidth 10 and a smaller HandleSize, the square is 11 wide and centred
            // on the handle point.
            double size = Math.Max(HandleSize, ActualLineWidth * 1.1); //this rsults in either size constant
                                                                       //or a rectangle just larger than the pen width
            return new Rect(point.X - size / 2, point.Y - size / 2, size, size);
        }



        #region Utility

        private static string DoubleForDisplay(double value)
        {
            // Converts to float before formatting with two decimals in the invariant culture, so
            // 3.14159 becomes "3.14".
            return ((float)value).ToString("f2", CultureInfo.InvariantCulture);
        }

        private static string ColorToDisplay(Color value)
        {
            // Gives e.g. "R:255 G:0 B:0", with invariant digits and no alpha.
            return "R:" + value.R.ToString(CultureInfo.InvariantCulture) + " G:" + value.G.ToString(CultureInfo.InvariantCulture) + " B:" + value.B.ToString(CultureInfo.InvariantCulture);
        }
        #endregion Utility
    }
}
