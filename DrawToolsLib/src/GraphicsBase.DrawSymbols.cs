/*
 * Draws panel annotation symbols and dimension chains into a WPF DrawingContext, and writes index
 * labels to XML, placing everything relative to the owning DrawingCanvas. Most methods cast Parent
 * to DrawingCanvas, fetch the panel graphic through GetPanelGraphic and use its bounding rectangle
 * as the reference frame. They draw nothing when the parent is not a canvas or no panel exists.
 * The UCS, anchor and dimension methods run only when graphicCat is 1. DrawAnchorDimensions draws
 * the dimension lines, and GetDimTextRectangle recomputes where their text lands so
 * MakeHitDimTextTest can map a click back to a dimension type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace DrawToolsLib
{
    public abstract partial class GraphicsBase : System.Windows.Media.DrawingVisual
    {
        /// <summary>
        /// Draws a coordinate-axis marker at the bottom-left corner of the panel's bounding
        /// rectangle: a small square at the origin, an X arrow to the right, a Y arrow upward, and
        /// their letters. It draws only for graphicCat 1 and only when a panel graphic exists.
        /// </summary>
        public virtual void DrawUcsSymbol(DrawingContext drawingContext)
        { // to draw Ucs
            if (this.graphicCat != 1) return;
            DrawingCanvas pDC = this.Parent as DrawingCanvas;
            if (pDC != null)
            {
                GraphicsBase pGrp = pDC.GetPanelGraphic();
                if (pGrp == null) return;

                Rect rect;
                rect = pGrp.GetBoundingRectangle();

                // This is the origin of the marker. WPF y grows downward, so the Y axis is drawn
                // by subtracting from pt.Y.
                Point pt = rect.BottomLeft;

                double d = 2;
                drawingContext.DrawRectangle(handleBrush6, new System.Windows.Media.Pen(handleBrush6, 0.5), new System.Windows.Rect(pt.X - d / 2, pt.Y - d / 2, d, d));

                // Each axis is 40 units long. The arrowhead starts 10 units back from the tip and
                // is 3 units wide to each side: with the origin at (0,100), the X tip is (40,100)
                // and the head's base runs from (30,97) to (30,103).
                double btextH = 40;
                double bCuts = 3;
                double barrowH = 10;
                double btextSize = HandleSize;

                Typeface wTypeFace = new Typeface(new FontFamily(Properties.Settings.Default.DefaultFontFamily),
                                    System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal);
                // Draw an X-axis
                drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush6, 0.3), pt, new Point(pt.X + btextH, pt.Y));
                // These two slanted lines and the vertical line after them outline a triangular
                // arrowhead at the X tip.
                drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush6, 0.3), new Point(pt.X + btextH, pt.Y), new Point(pt.X + btextH - barrowH, pt.Y + bCuts));
                drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush6, 0.3), new Point(pt.X + btextH, pt.Y), new Point(pt.X + btextH - barrowH, pt.Y - bCuts));
                drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush6, 0.3), new Point(pt.X + btextH - barrowH, pt.Y - bCuts), new Point(pt.X + btextH - barrowH, pt.Y + bCuts));

                // Draw a Y-axis
                drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush6, 0.3), pt, new Point(pt.X, pt.Y - btextH));
                // The same triangle for the Y tip; its base is horizontal, 10 units below the tip.
                drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush6, 0.3), new Point(pt.X, pt.Y - btextH), new Point(pt.X - bCuts, pt.Y - (btextH - barrowH)));
                drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush6, 0.3), new Point(pt.X, pt.Y - btextH), new Point(pt.X + bCuts, pt.Y - (btextH - barrowH)));
                drawingContext.DrawLine(new System.Windows.Media.Pen(handleBrush6, 0.3), new Point(pt.X - bCuts, pt.Y - (btextH - barrowH)), new Point(pt.X + bCuts, pt.Y - (btextH - barrowH)));

                // Draw the caption
                string caption = "X";
                FormattedText wText = new FormattedText(caption, System.Globalization.CultureInfo.InvariantCulture,
                            FlowDirection.LeftToRight, wTypeFace, btextSize, handleBrush6);
                double wTextWith = wText.Width + 2;
                // Only the top-left of this rectangle is used: the X letter starts at the tip's x,
                // 2 units below the axis.
                System.Windows.Rect wRect = new System.Windows.Rect(pt.X + btextH, pt.Y + 2, wTextWith + 2, btextSize + 2);

                drawingContext.DrawText(wText, new Point(wRect.Left, wRect.Top));

                // Draw the caption
                caption = "Y";
                wText = new FormattedText(caption, System.Globalization.CultureInfo.InvariantCulture,
                            FlowDirection.LeftToRight, wTypeFace, btextSize, handleBrush6);
                wTextWith = wText.Width + 2;
                // The Y letter is placed left of the axis by its own width and one text height
                // above the tip, so it clears the arrow.
                wRect = new System.Windows.Rect(pt.X - wTextWith, pt.Y - btextH - btextSize, wTextWith + 2, btextSize + 2);

                drawingContext.DrawText(wText, new Point(wRect.Left, wRect.Top));
            }
        }
        /// <summary>
        /// Labels each opening object from the canvas list as O1, O2 and so on, in list order. Each
        /// label is drawn 10 units right of and below the object's bounding-box top-left, centred
        /// horizontally on that x. A null entry ends the whole loop, so later entries stay
        /// unlabelled.
        /// </summary>
        public virtual void DrawIndexOfOpeninig(DrawingContext drawingContext)
        {
            DrawingCanvas pDC = this.Parent as DrawingCanvas;
            if (pDC != null)
            {
                PropertiesGraphicsBase[] pWQList = pDC.GetListOfOpeningGraphicObjects();
                for (int i = 0; i < pWQList.Length; i++)
                {
                    PropertiesGraphicsBase pWQ = pWQList[i];
                    if (pWQ == null) return;
                    Point pt1 = new Point(pWQ.BB_Left, pWQ.BB_Top);

                    Point pt = pt1;
                    pt.X += 10;
                    pt.Y += 10;

                    // The number is the one-based list position, so removing or reordering objects
                    // renumbers the labels.
                    string caption = "O" + (i + 1).ToString();
                    double fontsize = 10;
                    Typeface wTypeFace = new Typeface(new FontFamily(Properties.Settings.Default.DefaultFontFamily),
                                        System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal);
                    FormattedText wText = new FormattedText(caption, System.Globalization.CultureInfo.InvariantCulture,
                                FlowDirection.LeftToRight, wTypeFace, fontsize, handleBrush1);
                    double wTextWith = wText.Width + 2;
                    double wTextHeight = fontsize + 2;
                    // Shifting left by half the text width centres the label on pt.X: a
                    // 14-unit-wide label at pt.X 110 starts at 103.
                    System.Windows.Rect wRect = new System.Windows.Rect(pt.X - wTextWith/2, pt.Y, wTextWith, wTextHeight);

                    drawingContext.DrawText(wText, new Point(wRect.Left, wRect.Top));
                }
            }
        }
        /// <summary>
        /// Same labelling as DrawIndexOfOpeninig, but for the strengthening list and with prefix V.
        /// The two methods must stay in step if label placement changes.
        /// </summary>
        public virtual void DrawIndexOfStrenthening(DrawingContext drawingContext)
        {
            
            DrawingCanvas pDC = this.Parent as DrawingCanvas;
            if (pDC != null)
            {
                PropertiesGraphicsBase[] pWQList = pDC.GetListOfStrentheningGraphicObjects();
                for (int i = 0; i < pWQList.Length; i++)
                {
                    PropertiesGraphicsBase pWQ = pWQList[i];
                    if (pWQ == null) return;
                    Point pt1 = new Point(pWQ.BB_Left, pWQ.BB_Top);

                    Point pt = pt1;
                    pt.X += 10;
                    pt.Y += 10;

                    string caption = "V" + (i + 1).ToString();
                    double fontsize = 10;
                    Typeface wTypeFace = new Typeface(new FontFamily(Properties.Settings.Default.DefaultFontFamily),
                                        System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal);
                    FormattedText wText = new FormattedText(caption, System.Globalization.CultureInfo.InvariantCulture,
                                FlowDirection.LeftToRight, wTypeFace, fontsize, handleBrush1);
                    double wTextWith = wText.Width + 2;
                    double wTextHeight = fontsize + 2;
                    System.Windows.Rect wRect = new System.Windows.Rect(pt.X - wTextWith / 2, pt.Y, wTextWith, wTextHeight);

                    drawingContext.DrawText(wText, new Point(wRect.Left, wRect.Top));
                }
            }
        }
        /// <summary>
        /// Writes the same O-numbered labels into xParent through ExportText. It anchors each label
        /// at the bounding box's centre rather than at the offset top-left, so exported and drawn
        /// label positions differ. Both this method and DrawIndexOfOpeninig number by position in
        /// the list GetListOfOpeningGraphicObjects returns.
        /// </summary>
        public virtual void ExportIndexOfOpening(XElement xParent)
        {
            DrawingCanvas pDC = this.Parent as DrawingCanvas;
            if (pDC != null)
            {
                PropertiesGraphicsBase[] pWQList = pDC.GetListOfOpeningGraphicObjects();
                for (int i = 0; i < pWQList.Length; i++)
                {
                    PropertiesGraphicsBase pWQ = pWQList[i];
                    if (pWQ == null) return;
                    Point pt1 = new Point(pWQ.BB_Left, pWQ.BB_Top);

                    Point pt = pt1;
                    // Centre of the bounding box: BB_Left 100 and BB_Width 60 give x 130.
                    pt.X += pWQ.BB_Width / 2;
                    pt.Y += pWQ.BB_Height / 2;

                    string caption = "O" + (i + 1).ToString();

                    this.ExportText(xParent, pt, caption);
                }
            }
        }
        /// <summary>
        /// Export counterpart of DrawIndexOfStrenthening, writing V labels at bounding-box centres.
        /// </summary>
        public virtual void ExportIndexOfStrenthening(XElement xParent)
        {
            DrawingCanvas pDC = this.Parent as DrawingCanvas;
            if (pDC != null)
            {
                PropertiesGraphicsBase[] pWQList = pDC.GetListOfStrentheningGraphicObjects();
                for (int i = 0; i < pWQList.Length; i++)
                {
                    PropertiesGraphicsBase pWQ = pWQList[i];
                    if (pWQ == null) return;
                    Point pt1 = new Point(pWQ.BB_Left, pWQ.BB_Top);

                    Point pt = pt1;
                    pt.X += pWQ.BB_Width / 2;
                    pt.Y += pWQ.BB_Height / 2;

                    string caption = "V" + (i + 1).ToString();

                    this.ExportText(xParent, pt, caption);
                }
            }
        }
        /// <summary>
        /// Draws a vertical anchor symbol at pt and writes sTyp beneath it. The coordinates of pt
        /// are measured from the panel's bottom-left corner, with y pointing up. A null or empty
        /// sTyp draws nothing, and the listed type names decide which extra strokes appear.
        /// </summary>
        public virtual void DrawAnchorVSymbol(DrawingContext drawingContext, Point pt, string sTyp)
        {
            if (this.graphicCat != 1) return;
            if (sTyp == null || sTyp == "") return;

            DrawingCanvas pDC = this.Parent as DrawingCanvas;
            if (pDC != null)
            {
                GraphicsBase pGrp = pDC.GetPanelGraphic();
                if (pGrp == null) return;

                Rect rect;
                rect = pGrp.GetBoundingRectangle();

                Point pt1 = rect.BottomLeft;

                Point pt2 = pt1;
                // Converts panel coordinates to canvas coordinates: x is added and y subtracted
                // because the canvas y axis points down. A bottom-left of (50,400) and pt (30,20)
                // give (80,380).
                pt2.X += pt.X;
                pt2.Y -= pt.Y;

                Point pts;
                Point pte;
                Point ptf;
                Point ptg;

                pts = pt2;
                pte = pt2;
                ptf = pt2;
                ptg = pt2;

                // The stem runs from 25 units above the anchor point to 10 below it. It is crossed
                // at the point by a 10-unit horizontal tick.
                pts.Y -= 25;
                pte.Y += 10;
                ptf.X -= 5;
                ptg.X += 5;

                Point pth;
                Point pti;
                pth = pts;
                pti = pts;
                // pth and pti lie 5 units left and right of the stem top and 5 units higher, so
                // the two strokes from the stem top form a fork opening upward.
                pth.X -= 5;
                pti.X += 5;
                pth.Y -= 5;
                pti.Y -= 5;

                Point pt1i;
                Point pt1j;
                pt1i = pts;
                pt1j = pts;
                // pt1i and pt1j span a 20-unit bar across the stem top.
                pt1i.X -= 10;
                pt1j.X += 10;


                drawingContext.DrawLine(new Pen(handleBrush5, 2), pts, pte);

                drawingContext.DrawLine(new Pen(handleBrush5, 2), ptf, ptg);
                // The four listed Z types get the fork. The next check also matches the AZ types,
                // so fork and bar can appear together.
                if (sTyp == "5Z" ||
                    sTyp == "5AZ" ||
                    sTyp == "5Z_SL30" ||
                    sTyp == "5AZ_SL30" )
                {
                    drawingContext.DrawLine(new Pen(handleBrush5, 2), pts, pth);

                    drawingContext.DrawLine(new Pen(handleBrush5, 2), pts, pti);
                }
                if (sTyp == "5A" ||
                    sTyp == "5AZ" ||
                    sTyp == "5A_SL30" ||
                    sTyp == "5AZ_SL30" )
                {
                    drawingContext.DrawLine(new Pen(handleBrush5, 2), pt1i, pt1j);
                }

                double fontsize = 10;
                Typeface wTypeFace = new Typeface(new FontFamily(Properties.Settings.Default.DefaultFontFamily),
                                    System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal);
                
                FormattedText wText = new FormattedText(sTyp, System.Globalization.CultureInfo.InvariantCulture,
                            FlowDirection.LeftToRight, wTypeFace, fontsize, handleBrush5);
                double wTextWith = wText.Width + 2;
                double wTextHeight = fontsize + 2;
                // The type text is centred under the stem's lower end, pte.
                System.Windows.Rect wRect = new System.Windows.Rect(pte.X - wTextWith / 2, pte.Y, wTextWith, wTextHeight);

                drawingContext.DrawText(wText, new Point(wRect.Left, wRect.Top));
            }
        }

        /// <summary>
        /// Draws a horizontal-direction anchor at pt (panel coordinates, y up) in two independent
        /// layers. First comes a device shape chosen by the TypLD prefix, then a fixing shape
        /// chosen by the exact sTyp value. TypLD must be non-null because its Length is read
        /// directly. A TypLD of four characters or fewer skips the first layer.
        /// </summary>
        public virtual void DrawAnchorHSymbol(DrawingContext drawingContext, Point pt, string sTyp, string TypLD)
        {
            if (this.graphicCat != 1) return;
            if (sTyp == null || sTyp == "") return;

            DrawingCanvas pDC = this.Parent as DrawingCanvas;
            if (pDC != null)
            {
                GraphicsBase pGrp = pDC.GetPanelGraphic();
                if (pGrp == null) return;

                Rect rect;
                rect = pGrp.GetBoundingRectangle();

                Point pt1 = rect.BottomLeft;

                Point pt2 = pt1;
                pt2.X += pt.X;
                pt2.Y -= pt.Y;

                Point p1mi;
                Point p1pl;

                p1mi = pt2;
                p1pl = pt2;
                // sld_presH is a half-height and sld_G a half-width. Some later branches reassign
                // sld_presH to their own sizes.
                double sld_presH = 3.0;
                double sld_G = 4.0;

                // The LD-A test comes first, so TypLD values starting with LD-A never reach the
                // general LD- branch below.
                if (TypLD.Length > 4 && TypLD.Substring(0, 4) == "LD-A")
                { //LD-A
                    // The arc ends sit 4 units left and right of the point and 3 units above it,
                    // forming a cap of radius 4 over the bar drawn next.
                    Point p1 = new Point(p1mi.X - sld_G, p1mi.Y - sld_presH);
                    Point p2 = new Point(p1pl.X + sld_G, p1pl.Y - sld_presH);
                    PathGeometry Geometry1 = CreateArcSegment(p1, p2, sld_G, sld_G, System.Windows.Media.SweepDirection.Clockwise, false, 0);
                    drawingContext.DrawGeometry(handleBrush7, new System.Windows.Media.Pen(handleBrush1,0.5), Geometry1);
                    p1mi.Y -= 3;
                    p1pl.Y += HandleSize;
                    
                    // A pen 8 units thick (3·2+2), drawn from 3 above the point to HandleSize
                    // below it, fills the body. The two thin lines after it outline its edges at
                    // x−4 and x+4.
                    drawingContext.DrawLine(new Pen(handleBrush7, sld_presH*2 + 2), p1mi, p1pl);

                    p1mi.X -= sld_G;
                    p1pl.X -= sld_G;
                    drawingContext.DrawLine(new Pen(handleBrush1, 0.5), p1mi, p1pl);

                    // The points were shifted 4 left, so adding 8 moves them to 4 right of the
                    // anchor for the second outline.
                    p1mi.X += sld_G * 2;
                    p1pl.X += sld_G * 2;
                    drawingContext.DrawLine(new Pen(handleBrush1, 0.5), p1mi, p1pl);
                }
                else if(TypLD.Length > 4 && TypLD.Substring(0, 3) == "LD-")
                { //Loop-Dyn
                    p1mi = pt2;
                    p1pl = pt2;
                    p1mi.Y -= 6;
                    p1pl.Y += 9;

                    p1mi.X -= sld_G;
                    // The rectangle is 8 wide and 15 tall, spanning from 6 above to 9 below the
                    // anchor point.
                    Rect rect1 = new Rect(p1mi.X , p1mi.Y, sld_G * 2, 15);
                    drawingContext.DrawRectangle(handleBrush7,new System.Windows.Media.Pen(handleBrush1, 0.5), rect1);
                }
                else if (TypLD.Length > 4 && TypLD.Substring(0, 3) == "HKZ")
                {
                    p1mi = pt2;
                    p1pl = pt2;
                    p1mi.X -= 6;
                    p1mi.Y += 6;
                    p1pl.X += 6;
                    p1pl.Y += 6;
                    // A 12-unit horizontal line, 6 units below the anchor point.
                    drawingContext.DrawLine(new Pen(handleBrush5, 1), p1mi, p1pl);
                }
                // In this second layer exactly one branch runs. Any sTyp not listed falls to the
                // default 20-unit vertical line.
                if (sTyp == "SpacerBolt")
                {
                    drawingContext.DrawEllipse(handleBrush5, new System.Windows.Media.Pen(handleBrush1, 0.5), pt2, sld_presH, sld_presH);
                }
                else if(sTyp == "SpacerBolt_SL30")
                {
                    // An outlined circle of radius 3 inside a 10 by 10 square centred on the
                    // point.
                    drawingContext.DrawEllipse(null, new System.Windows.Media.Pen(handleBrush1, 0.5), pt2, sld_presH, sld_presH);
                    sld_presH = 5;
                    p1mi = pt2;
                    p1mi.X -= sld_presH;
                    p1mi.Y -= sld_presH;
                    Rect rect1 = new Rect(p1mi.X, p1mi.Y, sld_presH*2, sld_presH*2);
                    drawingContext.DrawRectangle(null, new System.Windows.Media.Pen(handleBrush1, 0.5), rect1);
                }
                else if (sTyp == "Dowelfixing_SL30")
                {

                    p1mi = pt2;
                    p1pl = pt2;

                    p1pl.Y += 15;
                    drawingContext.DrawLine(new Pen(handleBrush5, 1), p1mi, p1pl);

                    sld_presH = 2.5;
                    p1mi = pt2;
                    p1mi.X -= sld_presH;
                    p1mi.Y -= 5;
                    // The dowel body is 5 wide and 10 tall, starting 5 above the point. It is
                    // drawn over a 15-unit line that runs down from the point.
                    Rect rect1 = new Rect(p1mi.X, p1mi.Y, sld_presH * 2, sld_presH * 4);
                    drawingContext.DrawRectangle(null, new System.Windows.Media.Pen(handleBrush1, 0.5), rect1);
                }
                else if (sTyp == "Dowelfixing_SL30x2")
                {

                    p1mi = pt2;
                    p1pl = pt2;

                    // Two dowels, each built like the single one, sit 9.5 units left and right of
                    // the anchor point, so their centres are 19 apart.
                    p1mi.X -= 9.5;
                    p1pl.X -= 9.5;
                    p1pl.Y += 15;
                    drawingContext.DrawLine(new Pen(handleBrush5, 1), p1mi, p1pl);

                    sld_presH = 2.5;
                    p1mi.X -= sld_presH;
                    p1mi.Y -= 5;
                    Rect rect1 = new Rect(p1mi.X, p1mi.Y, sld_presH * 2, sld_presH * 4);
                    drawingContext.DrawRectangle(null, new System.Windows.Media.Pen(handleBrush1, 0.5), rect1);

                    p1mi = pt2;
                    p1pl = pt2;

                    p1mi.X += 9.5;
                    p1pl.X += 9.5;
                    p1pl.Y += 15;
                    drawingContext.DrawLine(new Pen(handleBrush5, 1), p1mi, p1pl);

                    p1mi.X -= sld_presH;
                    p1mi.Y -= 5;
                    Rect rect2 = new Rect(p1mi.X, p1mi.Y, sld_presH * 2, sld_presH * 4);
                    drawingContext.DrawRectangle(null, new System.Windows.Media.Pen(handleBrush1, 0.5), rect2);
                }
                else if (sTyp == "HFVx2")
                {
                    // Two 20-unit vertical lines sit half of fvdist to either side, that is 10
                    // left and 10 right of the point. DrawAnchorDimensions uses the same 20-unit
                    // spacing for its extra dimension.
                    double fvdist = 20.0; //Abstand 20cm bei Hilti HZA-K70x4
                    p1mi = pt2;
                    p1pl = pt2;

                    p1mi.X -= fvdist / 2.0;
                    p1pl.X -= fvdist / 2.0;
                    p1mi.Y -= 10;
                    p1pl.Y += 10;
                    drawingContext.DrawLine(new Pen(handleBrush5, 1), p1mi, p1pl);

                    p1mi.X += fvdist;
                    p1pl.X += fvdist;
                    drawingContext.DrawLine(new Pen(handleBrush5, 1), p1mi, p1pl);
                }
                else
                {
                    p1mi = pt2;
                    p1pl = pt2;
                    p1mi.Y -= 10;
                    p1pl.Y += 10;
                    drawingContext.DrawLine(new Pen(handleBrush5, 1), p1mi, p1pl);
                }
            }
        }

        /// <summary>
        /// Draws the dimension chain around the panel unless more than one object is selected. For
        /// three anchor points per side (PtL1–PtL3 on the left, PtR1–PtR3 on the right), it draws
        /// horizontal distances from the panel edge and vertical distances from the panel top or
        /// bottom. GetDimTextRectangle repeats this geometry case by case, so any position change
        /// here must be copied there or hit testing of dimension text goes wrong.
        /// </summary>
        public virtual void DrawAnchorDimensions(DrawingContext drawingContext)
        {
            if (this.graphicCat != 1) return;

            DrawingCanvas pDC = this.Parent as DrawingCanvas;
            if (pDC != null)
            {
                // Nothing is drawn when more than one object is selected; GetDimTextRectangle
                // returns an empty rectangle in the same case.
                if (pDC.SelectionCount > 1) return;
                GraphicsBase pGrp = pDC.GetPanelGraphic();
                if (pGrp == null) return;

                double dim1 = 20;
                double dim2 = 20;

                Point pGPoint = pDC.GetGravityPoint();

                Rect rect;
                rect = pGrp.GetBoundingRectangle();
                double XL, XR, YL, YR;
                // Left offsets are added from the top-left corner and right offsets subtracted
                // from the top-right, so each Pt value is a positive inset from its own edge.
                Point pt1 = rect.TopLeft;
                pt1.X += pDC.PtL1.X;
                pt1.Y += pDC.PtL1.Y;
                XL = rect.Left;
                XR = pt1.X;
                YL = pt1.Y + dim1 * 2;
                // The arguments are the reference point, the two ends of the distance, the line
                // position across it, a ±1 flag and an empty text. GetDimTextRectangle mirrors the
                // flag values as z or u.
                DrawXDimension(drawingContext, pt1, XL, XR, YL,-1,"");

                XL = pt1.X;
                // A second dimension on the same line runs from the anchor point to the canvas
                // gravity point.
                XR = pGPoint.X;
                DrawXDimension(drawingContext, pt1, XL, XR, YL,-1,"");

                YL = rect.Top;
                YR = pt1.Y;
                // Chooses where the vertical dimension goes. If the panel width minus both top
                // insets exceeds 100 (4·20+20), it is drawn 40 units right of the anchor with flag
                // 1; otherwise it goes 40 units left with flag −1. A width of 300 with PtL1.X 80
                // and PtR1.X 80 leaves 140, so it goes right.
                if(rect.TopRight.X - rect.TopLeft.X - pDC.PtR1.X - pDC.PtL1.X > dim2 * 4 + 20)
                {
                    XL = pt1.X + dim2 * 2;
                    DrawYDimension(drawingContext, pt1, YL, YR, XL,1,"");
                }
                else
                {
                    XL = pt1.X - dim2 * 2;
                    DrawYDimension(drawingContext, pt1, YL, YR, XL,-1,"");
                }

                pt1 = rect.TopRight;
                pt1.X -= pDC.PtR1.X;
                pt1.Y += pDC.PtR1.Y;
                XL = pt1.X;
                XR = rect.Right;
                YL = pt1.Y + 2*dim1;
                DrawXDimension(drawingContext, pt1, XL, XR, YL,-1,"");

                XL = pGPoint.X;
                XR = pt1.X;
                DrawXDimension(drawingContext, pt1, XL, XR, YL,-1,"");

                YL = rect.Top;
                YR = pt1.Y;
                // The same width test as on the left side, with left and right swapped.
                if(rect.TopRight.X - rect.TopLeft.X - pDC.PtR1.X - pDC.PtL1.X > dim2 * 4 + 20)
                {
                    XL = pt1.X - dim2 * 2;
                    DrawYDimension(drawingContext, pt1, YL, YR, XL,-1,"");
                }
                else
                {
                    XL = pt1.X + dim2 * 2;
                    DrawYDimension(drawingContext, pt1, YL, YR, XL,1,"");
                }

                pt1 = rect.TopLeft;
                pt1.X += pDC.PtL2.X;
                pt1.Y += pDC.PtL2.Y;
                XL = rect.Left;
                XR = pt1.X;
                // The second-level horizontal dimensions sit 20 units above the panel top. Their
                // vertical partners sit 20 units outside the left or right edge.
                YL = rect.Top - dim1;
                DrawXDimension(drawingContext, pt1, XL, XR, YL,1,"");

                YL = rect.Top;
                YR = pt1.Y;
                XL = rect.Left - dim2;
                DrawYDimension(drawingContext, pt1, YL, YR, XL, -1,"");

                pt1 = rect.TopRight;
                pt1.X -= pDC.PtR2.X;
                pt1.Y += pDC.PtR2.Y;
                XL = pt1.X;
                XR = rect.Right;
                YL = rect.Top - dim1;
                DrawXDimension(drawingContext, pt1, XL, XR, YL,1,"");

                YL = rect.Top;
                YR = pt1.Y;
                XL = rect.Right + dim2;
                DrawYDimension(drawingContext, pt1, YL, YR, XL, 1,"");

                pt1 = rect.BottomLeft;
                pt1.X += pDC.PtL3.X;
                // Bottom anchors are measured up from the bottom corner, so the y inset is
                // subtracted.
                pt1.Y -= pDC.PtL3.Y;
                XL = rect.Left;
                XR = pt1.X;
                YL = rect.Bottom + dim1;
                DrawXDimension(drawingContext, pt1, XL, XR, YL,-1,"");
                // When the stored HFVBL value is HFVx2, an extra 20-unit dimension is drawn
                // centred on the anchor. It matches the two lines DrawAnchorHSymbol draws for that
                // type.
                if (pDC.getDataFromPositionStr("HFVBL","").Equals("HFVx2"))
                {
                    double fvdist = 20.0; //Abstand 20cm bei Hilti HZA-K70x4
                    DrawXDimension(drawingContext, pt1, pt1.X - fvdist / 2, pt1.X + fvdist / 2, rect.Bottom - fvdist/2 - dim1, 1, "");
                }

                YL = pt1.Y;
                YR = rect.Bottom;
                XL = rect.Left - dim2;
                DrawYDimension(drawingContext, pt1, YL, YR, XL, -1, "");

                pt1 = rect.BottomRight;
                pt1.X -= pDC.PtR3.X;
                pt1.Y -= pDC.PtR3.Y;
                XL = pt1.X;
                XR = rect.Right;
                YL = rect.Bottom + dim1;
                DrawXDimension(drawingContext, pt1, XL, XR, YL,-1,"");
                if (pDC.getDataFromPositionStr("HFVBR", "").Equals("HFVx2"))
                {
                    double fvdist = 20.0; //Abstand 20cm bei Hilti HZA-K70x4
                    DrawXDimension(drawingContext, pt1, pt1.X - fvdist / 2, pt1.X + fvdist / 2, rect.Bottom - fvdist / 2 - dim1, 1, "");
                }

                YL = pt1.Y;
                YR = rect.Bottom;
                XL = rect.Right + dim2;
                DrawYDimension(drawingContext, pt1, YL, YR, XL, 1,"");

                // DimCount grows by one per call until it exceeds SelectionCount.
                if (pDC.DimCount <= pDC.SelectionCount) pDC.DimCount++;
            }
        }
        /// <summary>
        /// Tests every DimDistType in enum order. For the first type whose text rectangle contains
        /// point, it returns 1 with dimtxt and acttype set; otherwise it returns −1 with dimtxt
        /// empty. On a miss, acttype is left at the last enum value tried, not at Max.
        /// </summary>
        public int MakeHitDimTextTest(Point point, out string dimtxt, out DimDistType acttype)
        {
            try
            {
                // Прошо по всем возможным объектам
                System.Array Val = System.Enum.GetValues(typeof(DimDistType));
                dimtxt = "";
                Rect r= new Rect();
                acttype = DimDistType.Max;
                foreach (DimDistType name in Val)
                {
                    dimtxt = "";
                    acttype = name;
                    r = this.GetDimTextRectangle(name, out dimtxt);
                    // Types without a case yield Rect.Empty, which contains no point, so they
                    // never match.
                    if (r.Contains(point)) // Contains must be enough
                    { //richtigen Typ gefunden
                        break;
                    }
                    // Clearing dimtxt here means only a matching type leaves it non-empty, which
                    // is what the return test below relies on.
                    dimtxt = "";
                }
                if (dimtxt != "") return 1;
            }
            catch (Exception)
            {
                throw;
            }
            return -1;
        }
        /// <summary>
        /// Recomputes the caption and on-screen bounds of one dimension's text as
        /// DrawAnchorDimensions lays it out. X and Y are the two ends of the measured distance
        /// along its axis, YP is the position of the dimension line across it, and pt1 is the
        /// anchor point. Returns Rect.Empty when the parent is not a canvas, more than one object
        /// is selected, no panel exists or the type has no case.
        /// </summary>
        public Rect GetDimTextRectangle(GraphicsBase.DimDistType dimtyp, out string dimtxt)
        {   //transfered from HitTest
            double X, Y, YP;
            string text = "";
            int z = 1, u = 1;
            dimtxt = "";
            DrawingCanvas pDC = this.Parent as DrawingCanvas;
            if (pDC != null)
            {
                if (pDC.SelectionCount > 1) return Rect.Empty;
                GraphicsBase pGrp = pDC.GetPanelGraphic();
                if (pGrp == null) return Rect.Empty;

                double dim1 = 20;//!dimension value for X
                double dim2 = 20;//!dimension value for Y

                Rect rect;
                rect = pGrp.GetBoundingRectangle();

                Point pt1 = rect.TopLeft;
                switch (dimtyp)
                {
                    // Each case copies the arguments of one DrawXDimension or DrawYDimension call
                    // in DrawAnchorDimensions. The gravity-point and HFVx2 dimensions have no case
                    // here.
                    case DimDistType.L1_L:
                        {
                            pt1.X += pDC.PtL1.X;
                            pt1.Y += pDC.PtL1.Y;
                            X = rect.Left;
                            Y = pt1.X;
                            YP = pt1.Y + dim1 * 2;
                            z = -1;
                            break;
                        }
                    case DimDistType.BR_L:
                        {
                            pt1.X += pDC.PtL1.X;
                            pt1.Y += pDC.PtL1.Y;
                            X = rect.Top;
                            Y = pt1.Y;
                            // The same left/right test as in DrawAnchorDimensions; u records which
                            // side the vertical text is shifted to.
                            if (rect.TopRight.X - rect.TopLeft.X - pDC.PtR1.X - pDC.PtL1.X > dim2 * 4 + 20)
                            {
                                YP = pt1.X + dim2 * 2;
                                u = 1;
                            }
                            else
                            {
                                YP = pt1.X - dim2 * 2;
                                u = -1;
                            }
                            break;
                        }
                    case DimDistType.L1_R:
                        {
                            pt1 = rect.TopRight;
                            pt1.X -= pDC.PtR1.X;
                            pt1.Y += pDC.PtR1.Y;
                            X = pt1.X;
                            Y = rect.Right;
                            YP = pt1.Y + 2 * dim1; z = -1;
                            break;
                        }
                    case DimDistType.BR_R:
                        {
                            pt1 = rect.TopRight;
                            pt1.X -= pDC.PtR1.X;
                            pt1.Y += pDC.PtR1.Y;
                            X = rect.Top;
                            Y = pt1.Y;
                            if (rect.TopRight.X - rect.TopLeft.X - pDC.PtR1.X - pDC.PtL1.X > dim2 * 4 + 20)
                            {
                                YP = pt1.X - dim2 * 2;
                                u = -1;
                            }
                            else
                            {
                                YP = pt1.X + dim2 * 2;
                                u = 1;
                            }
                            break;
                        }
                    case DimDistType.L2_L:
                        {
                            pt1 = rect.TopLeft;
                            pt1.X += pDC.PtL2.X;
                            pt1.Y += pDC.PtL2.Y;
                            X = rect.Left;
                            Y = pt1.X;
                            YP = rect.Top - dim1;
                            z = 1;
                            break;
                        }
                    case DimDistType.HO_L:
                        {
                            pt1 = rect.TopLeft;
                            pt1.X += pDC.PtL2.X;
                            pt1.Y += pDC.PtL2.Y;
                            X = rect.Top;
                            Y = pt1.Y;
                            YP = rect.Left - dim2;
                            u = -1;
                            break;
                        }
                    case DimDistType.L2_R:
                        {
                            pt1 = rect.TopRight;
                            pt1.X -= pDC.PtR2.X;
                            pt1.Y += pDC.PtR2.Y;
                            X = pt1.X;
                            Y = rect.Right;
                            YP = rect.Top - dim1;
                            z = 1;
                            break;
                        }
                    case DimDistType.HO_R:
                        {
                            pt1 = rect.TopRight;
                            pt1.X -= pDC.PtR2.X;
                            pt1.Y += pDC.PtR2.Y;
                            X = rect.Top;
                            Y = pt1.Y;
                            YP = rect.Right + dim2;
                            u = 1;
                            break;
                        }
                    case DimDistType.L3_L:
                        {
                            pt1 = rect.BottomLeft;
                            pt1.X += pDC.PtL3.X;
                            pt1.Y -= pDC.PtL3.Y;
                            X = rect.Left;
                            Y = pt1.X;
                            YP = rect.Bottom + dim1;
                            z = -1;
                            break;
                        }
                    case DimDistType.HU_L:
                        {
                            pt1 = rect.BottomLeft;
                            pt1.X += pDC.PtL3.X;
                            pt1.Y -= pDC.PtL3.Y;
                            // For bottom anchors the measured span runs from the anchor up to the
                            // panel bottom, so X and Y take the anchor's y and rect.Bottom.
                            X = pt1.Y;
                            Y = rect.Bottom;
                            YP = rect.Left - dim2; u = -1;
                            break;
                        }
                    case DimDistType.L3_R:
                        {
                            pt1 = rect.BottomRight;
                            pt1.X -= pDC.PtR3.X;
                            pt1.Y -= pDC.PtR3.Y;
                            X = pt1.X;
                            Y = rect.Right;
                            YP = rect.Bottom + dim1;
                            z = -1;
                            break;
                        }
                    case DimDistType.HU_R:
                        {
                            pt1 = rect.BottomRight;
                            pt1.X -= pDC.PtR3.X;
                            pt1.Y -= pDC.PtR3.Y;
                            X = pt1.Y;
                            Y = rect.Bottom;
                            YP = rect.Right + dim2;
                            u = 1;
                            break;
                        }
                    default:
                        return Rect.Empty;
                }

                double wHandleSize = HandleSize;
                Typeface wTypeFace = new Typeface(new FontFamily(Properties.Settings.Default.DefaultFontFamily),
                                    System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal);
                // The caption is the absolute span, so the order of X and Y does not matter.
                double wdist = System.Math.Abs(Y - X);
                string wcaption = wdist.ToString("F1");
                // The value is shown as a whole number when, rounded to one decimal, it is less
                // than 0.1 above its floor. 12.04 gives 12.0−12 = 0, shown as "12"; 12.46 gives
                // 0.5, shown as "12.5"; 12.97 rounds to 13.0, giving 1.0, shown as "13.0".
                if (System.Math.Round(wdist, 1) - System.Math.Floor(wdist) < 0.1)
                    wcaption = wdist.ToString("F0");
                if (text != "") wcaption = text;
                FormattedText wText = new FormattedText(wcaption, System.Globalization.CultureInfo.InvariantCulture,
                            FlowDirection.LeftToRight, wTypeFace, wHandleSize, handleBrush3, pixelperdip);
                double wTextWith = wText.Width + 2;
                // Default placement for horizontal dimensions: the text is centred on the span
                // midpoint and sits just above the dimension line YP, one HandleSize plus 2 high.
                System.Windows.Rect wRect = new System.Windows.Rect((X + Y) / 2 - wTextWith / 2, YP - (wHandleSize + 2), wTextWith + 2, wHandleSize + 2);
                switch (dimtyp)
                {
                    case DimDistType.L1_L:
                    case DimDistType.L2_L:
                    case DimDistType.L3_L:
                    case DimDistType.L1_R:
                    case DimDistType.L2_R:
                    case DimDistType.L3_R:
                        {
                            if (z == 2 || z == -2)
                                wRect = new Rect(X - wTextWith - 2, YP - (wHandleSize + 2), wTextWith + 2, wHandleSize + 2);
                            else if (z == 3 || z == -3)
                                wRect = new Rect(Y + 2, YP - (wHandleSize + 2), wTextWith + 2, wHandleSize + 2);
                            break;
                        }
                    case DimDistType.BR_L:
                    case DimDistType.HO_L:
                    case DimDistType.HU_L:
                    case DimDistType.BR_R:
                    case DimDistType.HO_R:
                    case DimDistType.HU_R:
                        {
                            // Vertical dimensions start from a horizontal text box centred on the
                            // anchor x and the span midpoint.
                            wRect = new System.Windows.Rect(pt1.X - wTextWith / 2, (X + Y) / 2 - (wHandleSize / 2 + 1), wTextWith + 2, wHandleSize + 2);

                            // Rotating by −90° about that centre turns the box upright. It then
                            // moves sideways, in direction u, by the gap to YP plus half a text
                            // height plus 1. An anchor x of 100, YP of 140 and HandleSize of 10
                            // give a shift of 46 to the right.
                            System.Windows.Media.RotateTransform rotate = new System.Windows.Media.RotateTransform(-90.0, pt1.X, (X + Y) / 2);
                            System.Windows.Media.TranslateTransform move = new System.Windows.Media.TranslateTransform((System.Math.Abs(YP - pt1.X) + wHandleSize / 2 + 1) * u, 0);
                            System.Windows.Media.TransformGroup myTransformGroup = new System.Windows.Media.TransformGroup();
                            myTransformGroup.Children.Add(rotate);
                            myTransformGroup.Children.Add(move);
                            // Rect.Transform replaces the box with the axis-aligned bounds of the
                            // transformed box, and Contains in MakeHitDimTextTest tests against
                            // those bounds.
                            wRect.Transform(myTransformGroup.Value);
                        }
                        break;
                }
                dimtxt = wcaption;
                return wRect;
            }
            else
                return Rect.Empty;
        }
    }
}
