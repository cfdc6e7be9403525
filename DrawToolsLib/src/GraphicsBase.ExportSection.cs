/*
 * Writes a cross-section of the panel, as WPF shape elements (Path, Line), into an XML element
 * placed to the right of the canvas's panel planform. ExportSectionwithLoad draws a hatched
 * rectangle for the section, then dashed lines and side rectangles for reinforcements read from
 * the parent DrawingCanvas. It adds a vertical line, level lines and diagonals across a cavity to
 * the section's right, with dimensions through ExportXDimension and ExportYDimension. It then
 * reads load and fixing descriptions from the canvas as strings, turns them into coordinates,
 * sorts them and adds arrows and labels through ExportText. All positions derive from one origin,
 * and the local points startY, EndY and Start are mutated and reused, so the order of steps
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
namespace DrawToolsLib
{
 public abstract partial class GraphicsBase : DrawingVisual
        {
           

 /// <summary>
 /// Appends the section drawing to xParent. thick and height size the section rectangle, dist
 /// widens its gap from the planform, and cavity is the width of the zone drawn right of the
 /// section. Each hx, br, ar triple sets one side (L or R): the diagonal starts br below the
 /// section top, rises hx across the cavity, and ar is the length of the horizontal line drawn from
 /// its top.
 /// </summary>
 public void ExportSectionwithLoad(System.Xml.Linq.XElement xParent, double dist,double thick, double height,double cavity, double hxL,double brL, double arL,double hxR,double brR, double arR)
            {
                // Only graphics whose graphicCat is 1 produce a section; any other category
                // returns without adding anything.
                if (graphicCat != 1) return; //not appropriate for this graphic
                // The as-cast yields null when the parent is not a DrawingCanvas, and the whole
                // method then adds nothing.
                DrawingCanvas myParent = this.Parent as DrawingCanvas;

                if (myParent != null) // should never be null, but...
                {
                    //use the planform to position the section graphic

                    GraphicsBase myPanelGraphic = myParent.GetPanelGraphic();
                    // The planform's bounding rectangle is the reference for every position below,
                    // so without a panel graphic nothing is exported.
                    if (myPanelGraphic == null) return;

                    //space between section drawings
                    double dimheight = 20; //draw height for dims
                    // linesep is multiplied by the canvas's graphics count to leave room for one
                    // dimension line per graphic between the planform and the section.
                    double linesep = 20;//space for additional lines
                    // RefOrig is used for the whole method: it sets currentOrigin here, and the
                    // fixing ticks further down are placed on its top edge.
                    System.Windows.Rect RefOrig = myPanelGraphic.GetBoundingRectangle();
                    Point currentOrigin = RefOrig.TopRight;
                   
                    
                    // Example: with 3 graphics on the canvas and dist 50, the section starts
                    // 20*(3+2)+50 = 150 units right of the planform's top-right corner; its Y
                    // stays at the planform top.
                    currentOrigin.X += linesep * (myParent.GraphicsList.Count + 2)+dist; // to the right of planform and place of dimensions
                   

                    // The section's top-left corner is currentOrigin; later code measures levels
                    // down from its top (currentOrigin.Y) or up from its bottom (currentOrigin.Y +
                    // height).
                    Rect myLocalRect = new Rect(currentOrigin.X,currentOrigin.Y, thick, height);
                    NumberFormatInfo doubleFormatProvider = new NumberFormatInfo();

                    // A fixed dot separator keeps every number written into the XML attributes the
                    // same in any culture; the intermediate string lists further down do not use
                    // it.
                    doubleFormatProvider.NumberDecimalSeparator = ".";
                    // Solid-stroke path settings; the same attribute set is rebuilt for each
                    // reinforcement rectangle in the loop below.
                    System.Xml.Linq.XElement pth = 
                        new System.Xml.Linq.XElement("Path", new System.Xml.Linq.XAttribute("StrokeThickness", graphicsLineWidth.ToString(doubleFormatProvider)), 
                        new System.Xml.Linq.XAttribute("StrokeDashArray", ""), 
                        new System.Xml.Linq.XAttribute("StrokeDashCap", "Flat"),
                        new System.Xml.Linq.XAttribute("StrokeDashOffset", "0"),
                        new System.Xml.Linq.XAttribute("StrokeStartLineCap", "Flat"), 
                        new System.Xml.Linq.XAttribute("StrokeEndLineCap","Flat"),
                        new System.Xml.Linq.XAttribute("StrokeLineJoin", "Miter"),
                        new System.Xml.Linq.XAttribute("StrokeMiterLimit", "10"));


                    // ExportBrush adds the brush under the given attribute name: handleBrush1 for
                    // the outline, hatchBrush for the fill.
                    ExportBrush(pth, "Stroke", handleBrush1);
                    ExportBrush(pth, "Fill", hatchBrush);

                    // The geometry goes into a Path.Data child element, holding one
                    // RectangleGeometry with square corners.
                    System.Xml.Linq.XElement pthData = new System.Xml.Linq.XElement("Path.Data");
                    pth.Add(pthData);
                    pthData.Add(new System.Xml.Linq.XElement("RectangleGeometry", 
                        new System.Xml.Linq.XAttribute("Rect", myLocalRect.ToString(doubleFormatProvider)), 
                        new System.Xml.Linq.XAttribute("RadiusX", "0"), 
                        new System.Xml.Linq.XAttribute("RadiusY", "0")));
                    
  
                    // The section path is added first, so everything added after it comes later in
                    // the document.
                    xParent.Add(pth);


                    //Dimension de l'element

                    Point Start = myLocalRect.BottomLeft;

                    double XDimStart = myLocalRect.Left;
                    double XDimEnd = myLocalRect.Right;
                    double YDimVal = Start.Y - height / 2;
                    // The thickness dimension spans the section from its left to its right edge at
                    // mid-height (bottom minus height/2).
                    ExportXDimension(xParent, Start, XDimStart, XDimEnd, YDimVal, 2, "");

                    //-------Ajout de rectangles des panneaux renfort-----------
                    PropertiesGraphicsBase[] renforts = myParent.GetListOfOpeningGraphicObjects();

                    // Each opening object from the canvas becomes two dashed lines across the
                    // section width, one at its bounding-box top and one at top plus height; the Y
                    // comes straight from BB_Top, without adding currentOrigin.Y, and null entries
                    // are skipped.
                    foreach (var item in renforts)
                    {
                        if (item == null) continue;

                        //Point start pour les ligne
                        Point startPoint = currentOrigin;

                        //ajustement pour hauteur
                        startPoint.Y = item.BB_Top;

                        //stockage du point final
                        Point endPoint = startPoint;

                        //Decalage ligne
                        endPoint.X += thick;
                        //ajout de la ligne
                        xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startPoint.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startPoint.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", endPoint.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", endPoint.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeDashArray", "4"), new System.Xml.Linq.XAttribute("StrokeThickness", "0.5")));

                        //decalage ligne
                        startPoint.Y += item.BB_Height;
                        // Both ends move down by the same amount, so the second line stays
                        // horizontal over the same X range as the first.
                        endPoint.Y += item.BB_Height;

                        //ajout de la ligne
                        xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startPoint.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startPoint.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", endPoint.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", endPoint.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeDashArray", "4"), new System.Xml.Linq.XAttribute("StrokeThickness", "0.5")));
                    }

                    // The canvas call below fills these lists in parallel; list, islistSymetric
                    // and listofOffsetX1 are all indexed by the same i, so they need at least
                    // list.Count entries each.
                    List<Rect> list = new List<Rect>();//rect liste des points a cote du pfp
                    List<bool> islistSymetric = new List<bool>();//symetrie des points
                    List<double> listofOffsetX1 = new List<double>();//offset par rapport au x
                    List<double> listofOffsetX2 = new List<double>();//offset par rapport au x

                    //recuperation des rectangles
                    myParent.GetListOfStrentheningRectFromPositionStr(list, islistSymetric, listofOffsetX1, listofOffsetX2);

                    //Dessin des rectangles a cote du panel

                    //Itteration pour compter le numero
                    for (int i = 0; i < list.Count; i++)
                    {
                        //Rectangle
                        Rect temp = list[i];
                        //Check des symetrie
                        bool isSymetric = islistSymetric[i];
                        //Point start pour les ligne
                        Point startPoint = currentOrigin;

                        //ajustement pour hauteur
                        startPoint.Y +=  (height - temp.Height)-temp.Top;

                        //ajustement symetrie droite
                        if (isSymetric) startPoint.X += thick;
                        //ajustement symetrie gauche reduit de la largeur
                        else startPoint.X -= temp.Width;

                        //ajustement avec litteration de la liste OffsetX1
                        if (listofOffsetX1[i] < 0) startPoint.X = isSymetric ? startPoint.X+ listofOffsetX1[i]: startPoint.X - listofOffsetX1[i];


                        // The rectangle's bottom sits temp.Top above the section bottom: with
                        // height 300, temp height 50 and top 20, Y is origin+230 and the bottom is
                        // origin+280. Symmetric rectangles start at the right face, the others end
                        // at the left face, and a negative OffsetX1 moves either one by its
                        // magnitude toward and into the section.
                        Rect Po = new Rect(startPoint.X, startPoint.Y, temp.Width, temp.Height);


                        // A new path element is built for each rectangle; pth and pthData are
                        // reassigned, and the section path added earlier stays unchanged in
                        // xParent.
                        pth = new System.Xml.Linq.XElement("Path", new System.Xml.Linq.XAttribute("StrokeThickness", graphicsLineWidth.ToString(doubleFormatProvider)),
                        new System.Xml.Linq.XAttribute("StrokeDashArray", ""),
                        new System.Xml.Linq.XAttribute("StrokeDashCap", "Flat"),
                        new System.Xml.Linq.XAttribute("StrokeDashOffset", "0"),
                        new System.Xml.Linq.XAttribute("StrokeStartLineCap", "Flat"),
                        new System.Xml.Linq.XAttribute("StrokeEndLineCap", "Flat"),
                        new System.Xml.Linq.XAttribute("StrokeLineJoin", "Miter"),
                        new System.Xml.Linq.XAttribute("StrokeMiterLimit", "10"));

                        //creation des brush
                        ExportBrush(pth, "Stroke", handleBrush1);
                        ExportBrush(pth, "Fill", hatchBrush);

                        pthData = new System.Xml.Linq.XElement("Path.Data");
                        pth.Add(pthData);
                        pthData.Add(new System.Xml.Linq.XElement("RectangleGeometry",
                            new System.Xml.Linq.XAttribute("Rect", Po.ToString(doubleFormatProvider)),
                            new System.Xml.Linq.XAttribute("RadiusX", "0"),
                            new System.Xml.Linq.XAttribute("RadiusY", "0")));


                        // Each reinforcement path is added right after its geometry, so rectangles
                        // appear in list order.
                        xParent.Add(pth);

                    }

                    // The vertical anchor names drive the anchor-specific drawing below. Only
                    // OBDETIA_5A and OBDETIA_5AZ get a projecting anchor line and its extra dimensions.
                    string nameOpeningLeft = "OBDETIA_" + myParent.AnchorVL;
                    string nameOpeningRight = "OBDETIA_" + myParent.AnchorVR;
                    
                    //Dimension maximum vertical
                    Point startY = currentOrigin;
                    // The vertical line runs along the outer edge of the cavity, thick + cavity
                    // right of the section's left edge.
                    startY.X += thick + cavity;

                    // The top of the vertical cavity line sits at hx-br above the origin for the
                    // OBDETIA_5A types. For other types it sits 10 units higher, or just 10 above the
                    // origin when hx does not exceed br. Example: hxL 120, brL 40 gives
                    // origin.Y-90.
                    if (nameOpeningLeft == "OBDETIA_5A" || nameOpeningLeft == "OBDETIA_5AZ") startY.Y = currentOrigin.Y - (hxL - brL);
                    else startY.Y = hxL > brL ? currentOrigin.Y - (hxL - brL) - 10 : currentOrigin.Y - 10;
                       

                   // Math.Min keeps the smaller Y, which is the higher point because Y grows
                   // downward, so the line reaches the taller of the two sides. Example: left top
                   // at origin-90 and right top at origin-70 keeps origin-90.
                   if (nameOpeningRight == "OBDETIA_5A" || nameOpeningRight == "OBDETIA_5AZ") startY.Y = Math.Min(currentOrigin.Y - (hxR - brR), startY.Y);
                   else startY.Y = hxR > brR ? Math.Min(currentOrigin.Y - (hxR - brR) - 10, startY.Y) : Math.Min(currentOrigin.Y - 10, startY.Y);

                    Point EndY = currentOrigin;
                    EndY.X += thick + cavity;
                    // The line ends dimheight (20) below the section bottom, the level where the
                    // cavity-width dimension is placed.
                    EndY.Y += height + dimheight;

                    // Drawn with a 0.5 stroke; the level and diagonal lines below use 1.5.
                    xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeThickness", "0.5")));

                    //CoteMax du Gauche
                    if (nameOpeningLeft == "OBDETIA_5A" || nameOpeningLeft == "OBDETIA_5AZ")
                    {
                        // For the OBDETIA_5A types a tick dimheight long leaves the vertical line
                        // to the right at the left anchor's top, origin minus (hxL - brL); startY
                        // and EndY are overwritten here and reset before their next use.
                        startY.Y = currentOrigin.Y - (hxL - brL);
                        EndY.X = startY.X + dimheight;
                        EndY.Y = startY.Y;

                        xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeThickness", "0.5")));
                    }
                    //CoteMax du Droit
                    if (nameOpeningRight == "OBDETIA_5A" || nameOpeningRight == "OBDETIA_5AZ")
                    {
                        // Same tick for the right anchor; when both sides have the same top, the
                        // two ticks coincide.
                        startY.Y = currentOrigin.Y - (hxR - brR);
                        EndY.X = startY.X + dimheight;
                        EndY.Y = startY.Y;

                        xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeThickness", "0.5")));
                    }
                    //Dimension de l'element
                    Start = myLocalRect.BottomRight;
                    // The cavity width is dimensioned from the section's right edge to the
                    // vertical line, dimheight below the section bottom.
                    XDimStart = myLocalRect.Right;
                    XDimEnd = Start.X + cavity;
                    YDimVal = Start.Y + dimheight;

                    ExportXDimension(xParent, Start, XDimStart, XDimEnd, YDimVal, -3, "");

                

                    //--------Ajout des etage de panel cassette--------
                    startY = currentOrigin;
                    startY.X += thick;
                    // PtL2.Y is taken as an offset down from the section top, and the level line
                    // spans the cavity from the section's right face; e.g. PtL2.Y 50 puts it at
                    // origin.Y + 50.
                    startY.Y = startY.Y + myParent.PtL2.Y;
                    EndY = startY;
                    EndY.X += cavity;
                    xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()),new System.Xml.Linq.XAttribute("StrokeThickness", "1.5")));

                    // A second level is drawn only when the right value differs; the X range of
                    // startY and EndY carries over from the left line, so only Y changes.
                    if (myParent.PtR2.Y != myParent.PtL2.Y)
                    {
                        startY.Y = currentOrigin.Y + myParent.PtR2.Y;
                        EndY.Y = startY.Y;

                        xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()),new System.Xml.Linq.XAttribute("StrokeThickness", "1.5")));
                    }

                    //Droit haut
                    if (myParent.AnchorHL == "SpacerBolt")
                    {
                        // With a SpacerBolt, PtL3.Y is measured up from the section bottom, giving
                        // a line across the cavity at origin.Y + height - PtL3.Y; otherwise the
                        // short vertical mark below is drawn instead.
                        startY = currentOrigin;
                        startY.X += thick;
                        startY.Y = startY.Y + (height - myParent.PtL3.Y);
                        EndY = startY;
                        EndY.X += cavity;

                        xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()),new System.Xml.Linq.XAttribute("StrokeThickness", "1.5")));
                    }
                    else//ajout de la vis de pointage
                    {
                        startY = currentOrigin;
                        startY.X += thick/2;
                        // The mark is 20 long and centred on the section's bottom edge at
                        // mid-thickness, from height-10 to height+10.
                        startY.Y += height - 10;
                        EndY = startY;
                        EndY.Y += 20;

                        xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeThickness", "1.5")));
                    }

                    //Gauche haut
                    if (myParent.AnchorHR == "SpacerBolt" && myParent.PtL3.Y != myParent.PtR3.Y)
                    {
                        // The right SpacerBolt line is added only when its height differs from
                        // PtL3.Y. Any other case with differing anchor names, including a right
                        // SpacerBolt at the left's height, falls to the next branch, which draws a
                        // mark at the same spot as the left mark; equal anchor names add nothing
                        // here.
                        startY = currentOrigin;
                        startY.X += thick;
                        startY.Y = startY.Y + (height - myParent.PtR3.Y);
                        EndY = startY;
                        EndY.X += cavity;

                        xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeThickness", "1.5")));
                    }
                    else if (myParent.AnchorHR != myParent.AnchorHL)//ajout d'une vis de pointage
                    {
                        //ajout de la vis de pointage
                        startY = currentOrigin;
                        startY.X += thick / 2;
                        startY.Y += height - 10;
                        EndY = startY;
                        EndY.Y += 20;

                        xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeThickness", "1.5")));
                    }

                    //Gauche bas
                    startY = currentOrigin;
                    startY.X += thick;
                    // The left diagonal starts on the section's right face brL below the top and
                    // rises hxL across the cavity. Example: brL 40 and hxL 120 run from
                    // origin.Y+40 to origin.Y-80.
                    startY.Y += brL;
                    EndY = startY;
                    EndY.X += cavity;
                    EndY.Y -= hxL;

                    // EndY keeps this upper end for the anchor line below. The dimension rows
                    // defined next sit dimheight above each side's diagonal top; e.g. brL 40 and
                    // hxL 120 give origin.Y-100.
                    xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()),new System.Xml.Linq.XAttribute("StrokeThickness", "1.5")));


                    //-----------Ajoute cote sur le cote gauche-----------
                    double YDimRow1 = currentOrigin.Y + brL-hxL-dimheight, YDimRow2 = currentOrigin.Y + brR-hxR-dimheight;

                    //ajustement si les cotes sont a moins de dimheight
                    if(YDimRow1 >= YDimRow2 && YDimRow1-YDimRow2 < dimheight)
                    {
                        // Rows closer than dimheight are spread: the lower row moves to the higher
                        // row's level and the higher row moves a further dimheight up. Example:
                        // rows at -100 and -110 become -110 and -130, leaving them exactly
                        // dimheight apart.
                        YDimRow1 = YDimRow2;
                        YDimRow2 -= dimheight;
                    }
                    else if(YDimRow1 < YDimRow2 && YDimRow2-YDimRow1 < dimheight)
                    {
                        // Mirror case when the right row is the lower one; Row1 ends up dimheight
                        // above Row2.
                        YDimRow2 = YDimRow1;
                        YDimRow1 -= dimheight;
                    }

                    // OBDETIA_5A types add a horizontal line arL long from the diagonal's top end,
                    // plus a dimension of arL on row 1.
                    if (nameOpeningLeft == "OBDETIA_5A" || nameOpeningLeft == "OBDETIA_5AZ")
                    {
                        var tmp = EndY;
                        tmp.X += arL;
                        xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", tmp.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", tmp.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeThickness", "1.5")));

                        XDimStart = EndY.X;
                        XDimEnd = EndY.X + arL;
                        YDimVal = YDimRow1;
                        // Start still holds myLocalRect.BottomRight here; it is reassigned just
                        // after this block.
                        ExportXDimension(xParent, Start, XDimStart, XDimEnd, YDimVal, 3, "");//OK
                    }

                    // startY is still the diagonal's lower end, so this vertical dimension spans
                    // the hxL rise and sits dimheight right of the vertical line.
                    Start = startY;
                    double YDimStart = Start.Y - hxL;
                    double YDimEnd = startY.Y;
                    double XDimVal = Start.X+cavity+dimheight;

                    ExportYDimension(xParent, Start, YDimStart, YDimEnd, XDimVal, 1, "");


                    //-----------Ajoute cote sur le cote droit-----------
                    Start = myLocalRect.TopRight;
                    YDimStart = myLocalRect.Top;
                    YDimEnd = Start.Y + brL;
                    // Dimensions brL down from the section top, on the section's left: Start.X -
                    // thick is its left edge, and the dimension sits 10 further left. Y labels
                    // that fall inside this range are moved left further down to clear it.
                    XDimVal = Start.X - thick-10;

                    ExportYDimension(xParent, Start, YDimStart, YDimEnd, XDimVal, -1, "");

                    //---------Modif pour cavite (29)----
                    //OK-cote
                    if (hxL != hxR || brL != brR)
                    {
                        //OK
                        startY = currentOrigin;
                        // The right diagonal and its extras are drawn only when the right side
                        // differs in hx or br. With equal values the left diagonal already shows
                        // it, EndY keeps the left diagonal's top, which then matches the right
                        // one, and Start keeps myLocalRect.TopRight.
                        startY.X += thick;
                        startY.Y += brR;
                        EndY = startY;
                        EndY.X += cavity;
                        EndY.Y -= hxR;

                        xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeThickness", "1.5")));



                        if (nameOpeningRight == "OBDETIA_5A" || nameOpeningRight == "OBDETIA_5AZ")
                        {
                            //OK
                            var tmp = EndY;
                            // The arR line is drawn only inside this block, so with equal hx and
                            // br no right anchor line is added.
                            tmp.X += arR;
                            xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", tmp.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", tmp.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush1.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeThickness", "1.5")));
                        }
                        //set la premiere cote du cote droit
                        Start = startY;
                        YDimStart = Start.Y - hxR;
                        YDimEnd = startY.Y;
                        // Placed two dimheights beyond the vertical line, 20 right of the left hx
                        // dimension, so the two do not overlap.
                        XDimVal = Start.X + cavity + dimheight + dimheight;
                        ExportYDimension(xParent, Start, YDimStart, YDimEnd, XDimVal, 1, "");
                    }

                    // For a right OBDETIA_5A type the arR dimension goes on row 2 only if arL
                    // differs from arR or the two diagonal tops differ by more than dimheight;
                    // e.g. tops 80 and 110 above the origin differ by 30, so it is drawn even with
                    // equal ar values.
                    if (nameOpeningRight == "OBDETIA_5A" || nameOpeningRight == "OBDETIA_5AZ")
                    {
                        //Afficher la cote seulement si les rai de porte ont une longueur differente
                        if (arL != arR || Math.Abs((hxL-brL)-(hxR-brR)) > dimheight)
                        {
                            // EndY is the right diagonal's top when the block above ran, otherwise
                            // the left diagonal's top.
                            XDimStart = EndY.X;
                            XDimEnd = EndY.X + arR;
                            YDimVal = YDimRow2;
                            ExportXDimension(xParent, Start, XDimStart, XDimEnd, YDimVal, 3, "");//OK
                        }
                    }
                    //********Ajout des fixation Dowel et Vertical*********

                    //pour recuperer les valeur en string
                    List<string> listOfExtraLoadStr = new List<string>(); //liste des charges supplementaires
                    List<string> listOfFixingStr = new List<string>(); //lsite de la fixation horizontal
                    List<string> listOfDowelStr = new List<string>();  //liste des posi diamond plate
                    List<string> locationsOfDowelStr = new List<string>();//position du diamond plate
                    List<string> locationsOfFixingStr = new List<string>();//position des fixation horizontal
                    List<string> xOfVar = new List<string>();//location en x de la fixation horizontal
                    List<string> xOfVarLoad = new List<string>(); //location en x de la charge horizontal
                    List<string> yOfVar = new List<string>();//location en y de la charge horizontal
                    List<string> locationsOfVarLoadStr = new List<string>();//position en str
                    //Get descriptions
                    myParent.getDowelFixingLoadFromPositionStr(xOfVar, listOfFixingStr, locationsOfFixingStr);
                    myParent.getExtraloadsFromPositionStr(listOfExtraLoadStr, listOfDowelStr, locationsOfDowelStr, yOfVar, xOfVarLoad, locationsOfVarLoadStr);

                    // Both arrays hold the dowel entries first and the fixing entries after them,
                    // offset by startingIndiceOffset; a name and its Y text share each index.
                    string[] yOfVarLoadText = new string[listOfDowelStr.Count + listOfFixingStr.Count]; // liste de long horizontal
                    string[] yOfVarLoadName = new string[listOfDowelStr.Count + listOfFixingStr.Count];// liste de titre horizontal Argument

                    //Dessine les cote horizontal pour les arguments Zh
                    //Itteration sur liste des longueurs du LIP
                    for (int i = 0; i < listOfDowelStr.Count; i++)
                    {
                        // double.Parse and the ToString calls below use the current culture, so
                        // these intermediate strings round-trip within one run; a non-numeric
                        // entry throws a FormatException.
                        double ofs = double.Parse(listOfDowelStr[i]); //longueur
                        string position = locationsOfDowelStr[i];//position
                        yOfVarLoadName[i] = $"Zh{i + 1}";//name
                        // Top positions are measured down from the section top, Bottom positions
                        // up from its bottom. Example: height 300 and ofs 50 give origin.Y+50 for
                        // TopLeft and origin.Y+250 for BottomLeft; an unknown position leaves the
                        // entry null.
                        switch (position)
                        {
                            case "TopLeft":
                                yOfVarLoadText[i] = (currentOrigin.Y + ofs).ToString();
                                break;
                            case "TopRight":
                                yOfVarLoadText[i] = (currentOrigin.Y + ofs).ToString();
                                break;
                            case "BottomLeft":
                                yOfVarLoadText[i] = (currentOrigin.Y + height - ofs).ToString();
                                break;
                            case "BottomRight":
                                yOfVarLoadText[i] = (currentOrigin.Y + height - ofs).ToString();
                                break;
                            default:
                                break;
                        }
                    }

                    // The comparer c orders xOfVarLoad here and, after the fixing loop,
                    // yOfVarLoadText together with yOfVarLoadName: Array.Sort with a keys array
                    // moves each name with its Y, so Zh and HFV names keep the numbers given
                    // before sorting.
                    StringAsDoubleSort c = new StringAsDoubleSort();
                    xOfVarLoad.Sort(c);//Trie des valeurs en x des charge horizontal
                    // One planform X per fixing, filled in fixing order and not sorted.
                    string[] xVarLoad = new string[listOfFixingStr.Count];//var de la vrai string pour dimension
                    int startingIndiceOffset = listOfDowelStr.Count;//

                    //itteration pour trouver la distance en y a afficher
                    for (int i = 0; i < listOfFixingStr.Count; i++)
                    {

                        double ofs = double.Parse(listOfFixingStr[i]);//position en y
                        // xOfVar and locationsOfFixingStr are indexed by the same i, so they need
                        // at least as many entries as listOfFixingStr.
                        double xOfset = double.Parse(xOfVar[i]);//distance en x
                        string pos = locationsOfFixingStr[i];//position
                        yOfVarLoadName[i + startingIndiceOffset] = $"HFV{i + 1}";//nom
                        // Left positions measure X from the planform's left edge, Right positions
                        // back from its right edge; Y follows the same Top/Bottom rule as the
                        // dowels. An unknown position leaves both entries null.
                        switch (pos)
                        {
                            case "TopLeft":
                                yOfVarLoadText[i + startingIndiceOffset] = (currentOrigin.Y + ofs).ToString();
                                xVarLoad[i] = (RefOrig.Left + xOfset).ToString();
                                break;
                            case "TopRight":
                                xVarLoad[i] = (RefOrig.Right - xOfset).ToString();
                                yOfVarLoadText[i + startingIndiceOffset] = (currentOrigin.Y + ofs).ToString();
                                break;
                            case "BottomLeft":
                                xVarLoad[i] = (RefOrig.Left + xOfset).ToString();
                                yOfVarLoadText[i + startingIndiceOffset] = (currentOrigin.Y + height - ofs).ToString();
                                break;
                            case "BottomRight":
                                xVarLoad[i] = (RefOrig.Right - xOfset).ToString();
                                yOfVarLoadText[i + startingIndiceOffset] = (currentOrigin.Y + height - ofs).ToString();
                                break;
                        }
                    }

                    //Trie
                    Array.Sort(yOfVarLoadText, yOfVarLoadName, c);

                    //itteration pour charge en x
                    for (int i = 0; i < xVarLoad.Length; i++)
                    {

                        // Each fixing gets a 4-wide, 10-unit dark gray tick hanging down from the
                        // planform's top edge at its X.
                        double ofs = double.Parse(xVarLoad[i]);

                        Point startPoint = new Point(ofs, RefOrig.Top);
                        Point endPoint = new Point(ofs, RefOrig.Top + 10);
                        xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startPoint.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startPoint.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", endPoint.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", endPoint.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", System.Windows.Media.Colors.DarkGray.ToString()), new System.Xml.Linq.XAttribute("StrokeThickness", "4")));
                    }
                    //Itterations pour texte Y
                    Point checker = new Point();
                    // checker holds the last point that got a leader and arrow, and count holds
                    // how many labels already share it; both start at zero.
                    int count = 0;
                    for (int i = 0; i < yOfVarLoadName.Length; i++)
                    {
                        // A null entry, left by an unmatched position, makes double.Parse throw an
                        // ArgumentNullException here.
                        double ofs = double.Parse(yOfVarLoadText[i]);
                        startY.X = currentOrigin.X;
                        startY.Y = ofs;

                        // Points within brL of the section top start 25 further left, clearing the
                        // brL dimension drawn left of the section.
                        if (startY.Y - currentOrigin.Y < brL)
                            startY.X -= 25;
                        EndY = startY;
                        EndY.X -= 20;
                        Point textOrigin = EndY;
                        // Sorting put equal Y values next to each other, so a repeated point,
                        // compared exactly, only gets another label, without its leader and arrow
                        // being drawn again.
                        if (checker != startY)
                        {
                            checker = startY;
                            count = 0;
                            xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush6.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeThickness", "1.5")));

                            //Ajout arrows
                            EndY = startY;
                            // The arrowhead is a filled triangle with its tip at startY and its
                            // base 5 units left, from Y-5 to Y+5, so it points right at the
                            // section.
                            EndY.X -= 5;
                            EndY.Y -= 5;

                            Point diagonal = EndY;
                            diagonal.Y += 10;
                            //Diagnal                     
                            xParent.Add(new System.Xml.Linq.XElement("Path", new System.Xml.Linq.XAttribute("Fill", handleBrush6.Color.ToString()), new System.Xml.Linq.XAttribute("Data", $"M{startY.X.ToString(doubleFormatProvider)},{startY.Y.ToString(doubleFormatProvider)} L{EndY.X.ToString(doubleFormatProvider)},{EndY.Y.ToString(doubleFormatProvider)} L{diagonal.X.ToString(doubleFormatProvider)},{diagonal.Y.ToString(doubleFormatProvider)} L{startY.X.ToString(doubleFormatProvider)},{startY.Y.ToString(doubleFormatProvider)}")));

                        }
                        textOrigin.X -= 5;
                        // checker equals startY here in every case, so only the half decides:
                        // labels in the upper half of the section stack downward by
                        // 12*dimtextscale per earlier label, those in the lower half upward.
                        // Example: three labels at one upper point with dimtextscale 1 get offsets
                        // 0, 12 and 24.
                        if (checker == startY && startY.Y < currentOrigin.Y + height / 2)
                        {
                            textOrigin.Y += 12 * count * dimtextscale;
                            count++;
                        }
                        else if (checker == startY)
                        {
                            textOrigin.Y -= 12 * count * dimtextscale;
                            count++;
                        }
                        string tmpName = yOfVarLoadName[i];
                        // Before stacking, textOrigin sits 25 left of startY: 20 for the leader
                        // and 5 more.
                        ExportText(xParent, textOrigin, tmpName);
                    }
                    // Resets the shared-point tracking so the vertical-load pass starts fresh.
                    checker.X = 0;
                    checker.Y = 0;
                    count = 0;

                    for (int i = 0; i < xOfVarLoad.Count; i++)
                    {
                        double ofs = double.Parse(xOfVarLoad[i]);
                        // Each vertical load sits ofs back from the section's right face on its
                        // top edge; xOfVarLoad was sorted above, so the Zv numbers follow this
                        // sorted order.
                        startY.X = currentOrigin.X + thick - ofs;
                        startY.Y = currentOrigin.Y;
                        EndY = startY;
                        EndY.Y -= 20;
                        Point textOrigin = startY;
                        if (checker != startY)
                        {
                            checker = startY;
                            count = 0;
                            xParent.Add(new System.Xml.Linq.XElement("Line", new System.Xml.Linq.XAttribute("X1", startY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y1", startY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("X2", EndY.X.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Y2", EndY.Y.ToString(doubleFormatProvider)), new System.Xml.Linq.XAttribute("Stroke", handleBrush6.Color.ToString()), new System.Xml.Linq.XAttribute("StrokeThickness", "1.5")));

                            //Ajout arrows
                            EndY = startY;
                            // Here the triangle's base runs from X-5 to X+5, five units above the
                            // tip, so the arrow points down onto the section top.
                            EndY.X -= 5;
                            EndY.Y -= 5;

                            Point diagonal = EndY;
                            diagonal.X += 10;
                            //Diagnal                     
                            xParent.Add(new System.Xml.Linq.XElement("Path", new System.Xml.Linq.XAttribute("Fill", handleBrush6.Color.ToString()), new System.Xml.Linq.XAttribute("Data", $"M{startY.X.ToString(doubleFormatProvider)},{startY.Y.ToString(doubleFormatProvider)} L{EndY.X.ToString(doubleFormatProvider)},{EndY.Y.ToString(doubleFormatProvider)} L{diagonal.X.ToString(doubleFormatProvider)},{diagonal.Y.ToString(doubleFormatProvider)} L{startY.X.ToString(doubleFormatProvider)},{startY.Y.ToString(doubleFormatProvider)}")));

                        }
                        // Labels start 20 above the section top; labels at the same point are
                        // spread 20 to the right per earlier label.
                        textOrigin.Y -= 20;
                        if (checker == startY)
                        {
                            textOrigin.X += 20 * count;
                            count++;
                        }

                        string tmpName = $"Zv{i + 1}";
                        
                        ExportText(xParent, textOrigin, tmpName);
                    }

                }
            }
        }
}
