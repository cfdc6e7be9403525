/*
 * An abstract base for the shapes drawn on a DrawingCanvas, built on DrawingVisual. It holds
 * stroke width, colour, scale, selection, hidden state and a category number, and each property
 * setter calls RefreshDrawing so the visual is redrawn at once. Draw paints the handles and
 * chained dimension lines of a selected shape. For category 1 it also draws anchor symbols, a
 * section view and index marks, using values read from the parent DrawingCanvas. Export writes the
 * same shape as a XAML-style Path element, with its stroke and fill brushes and the geometry
 * supplied by the subclass, and then adds category-specific extras. Subclasses supply the
 * geometry, handles, hit testing, bounding box and dimension points.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Diagnostics;
using System.Globalization;
using System.Security.Permissions;
using System.Xml.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using System.Xml;
using System.Windows.Converters;
using System.Windows.Shell;
using System.Windows.Annotations;
using DrawToolsLib;

namespace DrawToolsLib
{
    /// <summary>
    /// GraphicsBase class inherits DrawingVisual class
    /// </summary>
    public abstract partial class GraphicsBase : DrawingVisual
    {
        /// <summary>
        /// Stroke width in drawing units; Export writes it unscaled as StrokeThickness, while
        /// ActualLineWidth divides it by the current scale for on-screen drawing.
        /// </summary>
        protected double graphicsLineWidth;
        protected Color graphicsObjectColor;
        /// <summary>
        /// Divisor used by ActualLineWidth; zero or a negative value turns the division off.
        /// </summary>
        protected double graphicsActualScale;
        protected bool selected;
        /// <summary>
        /// Category number that picks behaviour in this file: 1 adds anchor symbols, gravity point
        /// and section drawing, 2 gets a gradient fill on export, 3 gets the hatch fill, and 4
        /// skips DrawTrackerDimLine; categories other than 1 export their dimensions.
        /// </summary>
        protected int graphicCat;
        protected bool hidden;
        /// <summary>
        /// Starts as the object's hash code in the constructor and can be replaced through Id.
        /// </summary>
        private int objectId;

        // Common constants
        //=================
        protected const double HitTestWidth = 8.0;
        /// <summary>
        /// Also used as the font size of the dimension labels in DrawTrackerDimLine.
        /// </summary>
        protected const double HandleSize = 12.0;
        /// <summary>
        /// Overwritten by Export with its dDimTextScale argument before ExportGeometry and the
        /// other export helpers run, so they can read the current text scale.
        /// </summary>
        protected double dimtextscale = 1.0;
        /// <summary>
        /// Read once per instance from a Button that is never shown, and passed to every
        /// FormattedText created for dimension labels.
        /// </summary>
        double pixelperdip = VisualTreeHelper.GetDpi(new System.Windows.Controls.Button()).PixelsPerDip;

        public abstract int BasicHandleCount { get; }

        /// <summary>
        /// DrawTracker draws handles numbered 1 through HandleCount inclusive, so handle numbers
        /// passed to GetHandle and MoveHandleTo are 1-based.
        /// </summary>
        public abstract int HandleCount { get; }

        public abstract bool Contains(Point point);

        public abstract PropertiesGraphicsBase CreateSerializedObject();

        public abstract Point GetHandle(int handleNumber);

        public abstract int MakeHitTest(Point point);

        public abstract bool IntersectsWith(Rect rectangle);

        public abstract void Move(double deltaX, double deltaY);

        /// <summary>
        /// The option argument defaults to 0 for callers that do not pass it.
        /// </summary>
        public abstract void MoveHandleTo(Point point, int handleNumber, int option = 0);

        //======================
        // Construction
        //======================
        protected GraphicsBase()
        {
            // collect info needed later
            objectId = GetHashCode();

            // Further initialize control
            handleBrush2.Opacity = 0.5;
            // Viewport and Viewbox are both a 10 by 10 absolute square, so the pattern canvas maps
            // one to one onto each tile and repeats every 10 units.
            hatchBrush.TileMode = TileMode.Tile;
            hatchBrush.Viewport = new Rect(0, 0, 10, 10);
            hatchBrush.ViewportUnits = BrushMappingMode.Absolute;
            hatchBrush.Viewbox = new Rect(0, 0, 10, 10);
            hatchBrush.ViewboxUnits = BrushMappingMode.Absolute;
            // This canvas becomes the brush's Visual at the end of the constructor; Export later
            // writes it out through XamlWriter when the hatch brush is used as a fill.
            Canvas canvasDrawingPattern = new Canvas();
            Rectangle backgroundRectangle = new Rectangle();
            backgroundRectangle.Width = 10;  // not to scale
            backgroundRectangle.Height = 10;  // not to scale
            backgroundRectangle.Fill = Brushes.LightGray;
            backgroundRectangle.Opacity = 0.5;
            canvasDrawingPattern.Children.Add(backgroundRectangle);
            // A full diagonal from the bottom-left to the top-right corner of the tile, so
            // neighbouring tiles join into continuous lines along x + y = 10, 20, 30 and so on.
            Path linePath1 = new Path();
            linePath1.Stroke = Brushes.Black;
            linePath1.StrokeThickness = 0.3;
            LineGeometry lineGeometry1 = new LineGeometry();
            lineGeometry1.StartPoint = new Point(0, 10);  // not to scale
            lineGeometry1.EndPoint = new Point(10, 0);  // not to scale
            linePath1.Data = lineGeometry1;
            canvasDrawingPattern.Children.Add(linePath1);
            Path linePath2 = new Path();
            linePath2.Stroke = Brushes.Black;
            linePath2.StrokeThickness = 0.3;
            linePath2.StrokeDashArray = new DoubleCollection() { 12d, 6d };
            LineGeometry lineGeometry2 = new LineGeometry();
            lineGeometry2.StartPoint = new Point(0, 5);  // not to scale
            lineGeometry2.EndPoint = new Point(5, 0);  // not to scale
            LineGeometry lineGeometry3 = new LineGeometry();
            lineGeometry3.StartPoint = new Point(5, 10);  // not to scale
            lineGeometry3.EndPoint = new Point(10, 5);  // not to scale
            GeometryGroup geometryGroup = new GeometryGroup();
            geometryGroup.Children.Add(lineGeometry2);
            geometryGroup.Children.Add(lineGeometry3);
            linePath2.Data = geometryGroup;
            canvasDrawingPattern.Children.Add(linePath2);
            hatchBrush.Visual = canvasDrawingPattern;
        }

        /// <summary>
        /// This setter and the others below each call RefreshDrawing, so changing several
        /// properties in a row redraws once per property.
        /// </summary>
        public bool IsSelected
        {
            get { return selected; }
            set { selected = value; RefreshDrawing(); }
        }

        public bool IsHidden
        {
            get { return hidden; }
            set { hidden = value; RefreshDrawing(); }
        }

        public double LineWidth
        {
            get { return graphicsLineWidth; }
            set { graphicsLineWidth = value; RefreshDrawing(); }
        }

        public Color ObjectColor
        {
            get { return graphicsObjectColor; }
            set { graphicsObjectColor = value; RefreshDrawing(); }
        }

        public double ActualScale
        {
            get { return graphicsActualScale; }
            set { graphicsActualScale = value; RefreshDrawing(); }
        }

        /// <summary>
        /// Does nothing by default; a subclass overrides it when its stored coordinates need
        /// reordering.
        /// </summary>
        public virtual void Normalize()
        {
        }

        /// <summary>
        /// Keeps the on-screen stroke the same size at any zoom. For example, width 2 at scale 4
        /// gives 0.5, which the scale then draws back at 2 screen units.
        /// </summary>
        protected double ActualLineWidth
        {
            get
            {
                // scale progressively (good to print)
                if (graphicsActualScale <= 0)
                    return graphicsLineWidth;

                // scale always in the same size (cool effect !)
                return (graphicsLineWidth / graphicsActualScale);
            }
        }

        /// <summary>
        /// Never narrower than 8 units, so thin lines can still be picked: an actual width of 0.5
        /// gives 8, and a width of 10 gives 10.
        /// </summary>
        protected double LineHitTestWidth
        {
            get { return Math.Max(HitTestWidth, ActualLineWidth); }
        }

        public abstract System.Windows.Input.Cursor GetHandleCursor(int handleNumber);

        public abstract void ResizePanelRect(double dB, double dH);

        protected abstract void ExportGeometry(XElement xParent);

        public abstract void getDimPointsX(ref List<double> dimXArr);

        public abstract void getDimPointsY(ref List<double> dimYArr);

        public abstract Rect GetBoundingRectangle();

        public int Id { get { return objectId; } set { objectId = value; } }

        /// <summary>
        /// Builds one Path element with fixed stroke settings, picks a fill by category, and lets
        /// the subclass write its geometry under Path.Data. It then appends the category-1 anchor
        /// and section output, or the dimensions for any other category, to the same parent.
        /// </summary>
        internal void Export(XElement xParent, double dDimTextScale=1.0)
        {
            try
            {
                // A "." decimal separator keeps exported numbers the same under any UI culture,
                // for example 1.5 rather than 1,5.
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." };

                dimtextscale = dDimTextScale;
                String strStrokeDashArray = "";
                Brush brushStr = null;
                // Category 2 gets a new blue-to-white linear gradient at 0.4 opacity on every
                // export; it is not shared with any on-screen brush.
                if (graphicCat == 2)
                {
                    var rg = new LinearGradientBrush();
                    rg.GradientStops.Add(new GradientStop() { Color = Color.FromArgb(255, 0, 0, 255), Offset = 0 });
                    rg.GradientStops.Add(new GradientStop() { Color = Color.FromArgb(255, 255, 255, 255), Offset = 1 });
                    rg.Opacity = 0.4;
                    brushStr = rg;
                }
                else if (graphicCat == 3)
                {
                    brushStr = hatchBrush;
                    // Only a hidden category-3 shape gets the "4,2" dash pattern; every other
                    // shape writes an empty StrokeDashArray attribute.
                    if (IsHidden)
                        strStrokeDashArray = "4,2";
                }
                else
                    brushStr = handleBrush1;
                var xssPath = new XElement("Path",
                    new XAttribute("StrokeThickness", graphicsLineWidth.ToString(nfi)),
                    new XAttribute("StrokeDashArray", strStrokeDashArray),
                    new XAttribute("StrokeDashCap", "Flat"),
                    new XAttribute("StrokeDashOffset", "0"),
                    new XAttribute("StrokeStartLineCap", "Flat"),
                    new XAttribute("StrokeEndLineCap", "Flat"),
                    new XAttribute("StrokeLineJoin", "Miter"),
                    new XAttribute("StrokeMiterLimit", "10")
                );
                // The stroke is always handleBrush1. ExportBrush adds nothing for a null brush, so
                // shapes outside categories 2 and 3 end up with no Fill at all.
                ExportBrush(xssPath, "Stroke", handleBrush1);
                if (graphicCat == 2 || graphicCat == 3)
                    ExportBrush(xssPath, "Fill", brushStr);
                else
                    ExportBrush(xssPath, "Fill", null);
                // The Path.Data property element is attached before ExportGeometry fills it, so
                // the geometry lands inside the Path already added to the tree.
                var xssPathData = new XElement("Path.Data");
                xssPath.Add(xssPathData);
                ExportGeometry(xssPathData);
                xParent.Add(xssPath);
                // The extra category-1 output needs the parent to be a DrawingCanvas; with any
                // other parent only the Path itself is written.
                if (graphicCat == 1)
                {
                    ExportGravityPt(xParent);
                    if (Parent is DrawingCanvas slab)
                    {
                        // Substring(4) drops the first four characters of the looked-up type
                        // string before it is used as the symbol name.
                        var nbL = slab.getDataFromPositionStr("FPAnchor", "FPAtype");
                        var ptAnchor = slab.PtL1;
                        // Y is measured from the slab's bottom edge: with SlabHeight 300 and
                        // PtL1.Y 40 the symbol is placed at Y 260. The right-side points are also
                        // mirrored across SlabWidth.
                        ptAnchor.Y = slab.SlabHeight - slab.PtL1.Y;
                        ExportAnchorVSymbol(xParent, ptAnchor, nbL.Substring(4));
                        var nbR = slab.getDataFromPositionStr("FPAnchor", "FPAtype", 1);
                        ptAnchor.X = slab.SlabWidth-slab.PtR1.X;
                        ptAnchor.Y = slab.SlabHeight - slab.PtR1.Y;
                        ExportAnchorVSymbol(xParent, ptAnchor, nbR.Substring(4));

                        // A slab thickness of 5 or less selects the "_SL30" symbol variants below.
                        bool bCorner = false;
                        if (slab.SlabThick <= 5)
                            bCorner = true;

                        ptAnchor.X = slab.PtL2.X;
                        ptAnchor.Y = slab.SlabHeight - slab.PtL2.Y;
                        string strLD = slab.getDataFromPositionStr("SpacerBolt", "ld", 0);
                        if (bCorner)
                            ExportAnchorHSymbol(xParent, ptAnchor, "SpacerBolt_SL30", strLD);
                        else
                            ExportAnchorHSymbol(xParent, ptAnchor, "SpacerBolt", strLD);
                        ptAnchor.X = slab.SlabWidth - slab.PtR2.X;
                        ptAnchor.Y = slab.SlabHeight - slab.PtR2.Y;
                        strLD = slab.getDataFromPositionStr("SpacerBolt", "ld", 1);
                        if (bCorner)
                            ExportAnchorHSymbol(xParent, ptAnchor, "SpacerBolt_SL30", strLD);
                        else
                            ExportAnchorHSymbol(xParent, ptAnchor, "SpacerBolt", strLD);

                        // Lookup index 2 holds the data for the anchor at PtL3 and index 3 the
                        // data for the anchor at PtR3, after indexes 0 and 1 were used for the
                        // PtL2 and PtR2 bolts.
                        var strBDLK = slab.getDataFromPositionStr("SpacerBolt", "kat", 2);
                        string strBDH_LD = slab.getDataFromPositionStr("SpacerBolt", "ld", 2);
                        string strBDH_Th = slab.getDataFromPositionStr("SpacerBolt", "thread", 2);
                        // PtL3 is taken as it is, without the height flip applied to the first two
                        // pairs of points.
                        ptAnchor = slab.PtL3;
                        if (bCorner)
                        {
                            // In the thin case a Dowelfixing anchor's symbol name carries its
                            // thread value as a suffix; any other kind gets "_SL30".
                            if (strBDLK == "Dowelfixing")
                                ExportAnchorHSymbol(xParent, ptAnchor, strBDLK + "_" + strBDH_Th, strBDH_LD);
                            else
                                ExportAnchorHSymbol(xParent, ptAnchor, strBDLK + "_SL30", strBDH_LD);
                        }
                        else
                        {
                            // In the thick case a HFVBL value of exactly "HFVx2" replaces the
                            // looked-up kind as the symbol name.
                            bool bHFVH = slab.getDataFromPositionStr("HFVBL").Equals("HFVx2");
                            if(bHFVH)
                                ExportAnchorHSymbol(xParent, ptAnchor, "HFVx2", strBDH_LD);
                            else
                                ExportAnchorHSymbol(xParent, ptAnchor, strBDLK, strBDH_LD);
                        }

                        var strBDRK = slab.getDataFromPositionStr("SpacerBolt", "kat", 3);
                        var strBDR_LD = slab.getDataFromPositionStr("SpacerBolt", "ld", 3);
                        var strBDR_Th = slab.getDataFromPositionStr("SpacerBolt", "thread", 3);
                        ptAnchor.X = slab.SlabWidth - slab.PtR3.X;
                        ptAnchor.Y = slab.PtR3.Y;
                        if (bCorner)
                        {
                            if (strBDRK == "Dowelfixing")
                                ExportAnchorHSymbol(xParent, ptAnchor, strBDRK + "_" + strBDR_Th, strBDR_LD);
                            else
                                ExportAnchorHSymbol(xParent, ptAnchor, strBDRK + "_SL30", strBDR_LD);
                        }
                        else
                        {
                            bool bHFVR = slab.getDataFromPositionStr("HFVBR").Equals("HFVx2");
                            if(bHFVR)
                                ExportAnchorHSymbol(xParent, ptAnchor, "HFVx2", strBDR_LD);
                            else
                                ExportAnchorHSymbol(xParent, ptAnchor, strBDRK, strBDR_LD);
                        }

                        ExportAnchorDimensions(xParent);

                        // Section base height scales with the text scale: 80 at scale 1, 40 at
                        // scale 0.5. Draw always uses 80.
                        var baseH = 80 * dDimTextScale;
                        var slabH = slab.SlabHeight;
                        // These values are parsed from strings with double.Parse under the current
                        // culture; a value that does not parse throws, and the exception leaves
                        // Export through the rethrow below.
                        var fSB = double.Parse(slab.getDataFromPositionStr("Geometry", "sb_f"));
                        var fBB = double.Parse(slab.getDataFromPositionStr("Geometry", "sb_b"));
                        var fHx1 = double.Parse(slab.getDataFromPositionStr("FPAnchor", "hx", 0));
                        var fHx2 = double.Parse(slab.getDataFromPositionStr("FPAnchor", "hx", 1));
                        // The ar values are divided by 10 before use, so a stored "125" becomes
                        // 12.5.
                        var fAR1 = double.Parse(slab.getDataFromPositionStr("FPAnchor", "ar", 0)) / 10.0;
                        var fAR2 = double.Parse(slab.getDataFromPositionStr("FPAnchor", "ar", 1)) / 10.0;
                        var fAL1 = slab.PtL1.Y;
                        var fAR3 = slab.PtR1.Y;
                        ExportSectionwithLoad2(xParent, baseH, fSB, slabH, fBB, fHx1, fAL1, fAR1, fHx2, fAR3, fAR2);
                        ExportIndexOfOpening(xParent);
                        ExportIndexOfStrenthening(xParent);
                    }
                }
                // Category-1 shapes write their own anchor dimensions above instead of these
                // generic ones.
                if (graphicCat != 1)
                    ExportDimensions(xParent);
            }
            catch (Exception)
            {
                // Rethrowing keeps the original stack trace. Elements already added to xParent
                // before a failure stay there.
                throw;
            }
        }

        /// <summary>
        /// A solid brush becomes a colour attribute. Gradient and visual brushes become a property
        /// element named after the target element and property, for example Path.Fill. A null brush
        /// or any other brush type adds nothing.
        /// </summary>
        private void ExportBrush(XElement xElement, string propertyName, Brush brush)
        {
            var nfi = new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." };
            if (brush != null)
            {
                if (brush is SolidColorBrush)
                {
                    // Color.ToString gives the #AARRGGBB hex form.
                    xElement.Add(new XAttribute(propertyName, (brush as SolidColorBrush).Color.ToString()));
                }
                else if (brush is GradientBrush)
                {
                    // The element is named after the brush's runtime type, for example
                    // LinearGradientBrush or RadialGradientBrush.
                    var xssGB = new XElement(brush.GetType().Name);
                    var gb = brush as GradientBrush;
                    // Each stop is written as a direct child of the brush element, with its offset
                    // in invariant number format.
                    foreach (GradientStop gbStops in gb.GradientStops)
                    {
                        xssGB.Add(new XElement("GradientStop",
                            new XAttribute("Offset", gbStops.Offset.ToString(nfi)),
                            new XAttribute("Color", gbStops.Color.ToString())));
                    }
                    if (brush is LinearGradientBrush)
                    {
                        LinearGradientBrush lgb = brush as LinearGradientBrush;
                        // Only the linear branch writes Opacity; a radial brush's opacity is not
                        // exported.
                        xssGB.Add(new XAttribute("Opacity", lgb.Opacity.ToString(nfi)));
                        xssGB.Add(new XAttribute("StartPoint", lgb.StartPoint.ToString(nfi)));
                        xssGB.Add(new XAttribute("EndPoint", lgb.EndPoint.ToString(nfi)));
                    }
                    else if (brush is RadialGradientBrush)
                    {
                        RadialGradientBrush rgb = brush as RadialGradientBrush;
                        xssGB.Add(new XAttribute("Center", rgb.Center.ToString(nfi)));
                        xssGB.Add(new XAttribute("GradientOrigin", rgb.GradientOrigin.ToString(nfi)));
                        xssGB.Add(new XAttribute("RadiusX", rgb.RadiusX.ToString(nfi)));
                        xssGB.Add(new XAttribute("RadiusY", rgb.RadiusY.ToString(nfi)));
                    }
                    // Joining the element name with "." and the property name gives the XAML
                    // property-element syntax, for example "Path.Stroke".
                    xElement.Add(new XElement(xElement.Name + "." + propertyName, xssGB));
                }
                else if (brush is VisualBrush)
                {
                    XElement xssVB = new XElement("VisualBrush");
                    VisualBrush vb = brush as VisualBrush;
                    xssVB.Add(new XAttribute("TileMode", vb.TileMode.ToString()));
                    xssVB.Add(new XAttribute("Viewbox", vb.Viewbox.ToString(nfi)));
                    xssVB.Add(new XAttribute("Viewport", vb.Viewport.ToString(nfi)));
                    xssVB.Add(new XAttribute("ViewboxUnits", vb.ViewboxUnits.ToString()));
                    xssVB.Add(new XAttribute("ViewportUnits", vb.ViewportUnits.ToString()));
                    XElement xvVB = new XElement("VisualBrush.Visual");
                    // XamlWriter turns the brush's visual, such as the hatch canvas built in the
                    // constructor, into XAML text. It is then parsed back into an XElement so it
                    // is embedded as real XML rather than as escaped text.
                    string strVisul = System.Windows.Markup.XamlWriter.Save(vb.Visual);
                    System.IO.StringReader stringReader = new System.IO.StringReader(strVisul);
                    var xmlReader = System.Xml.XmlReader.Create(stringReader);
                    var xElementVis = XElement.Load(xmlReader);
                    xvVB.Add(xElementVis);
                    xssVB.Add(xvVB);
                    xElement.Add(new XElement(xElement.Name + "." + propertyName, xssVB));
                }
            }

        }

        /// <summary>
        /// Selection extras are drawn first and the category-1 symbols afterwards, so the anchor
        /// symbols paint over the tracker handles.
        /// </summary>
        public virtual void Draw(DrawingContext drawingContext)
        {
            // paint tracker if object is selected
            if (IsSelected)
            {
                DrawTracker(drawingContext);
                // The gravity point and anchor dimensions appear only while a category-1 shape is
                // selected.
                if (graphicCat == 1)
                {
                    DrawGravityPt(drawingContext);
                    DrawAnchorDimensions(drawingContext);
                }

                DrawTrackerDimLine(drawingContext);

            }
            if(graphicCat==1)
            {
                DrawUcsSymbol(drawingContext);
                if (Parent is DrawingCanvas slab)
                {
                    var nbL = slab.getDataFromPositionStr("FPAnchor", "FPAtype");
                    var ptAnchor = slab.PtL1;
                    ptAnchor.Y = slab.SlabHeight - slab.PtL1.Y;
                    // Draw uses the canvas's AnchorVL and AnchorVR values as symbol names, while
                    // Export passes the looked-up type strings instead.
                    DrawAnchorVSymbol(drawingContext, ptAnchor, slab.AnchorVL);
                    var nbR = slab.getDataFromPositionStr("FPAnchor", "FPAtype", 1);
                    ptAnchor.X = slab.SlabWidth-slab.PtR1.X;
                    ptAnchor.Y = slab.SlabHeight-slab.PtR1.Y;
                    DrawAnchorVSymbol(drawingContext, ptAnchor, slab.AnchorVR);

                    bool bCorner = false;
                    if (slab.SlabThick <= 5)
                        bCorner = true;
                    ptAnchor.X = slab.PtL2.X;
                    ptAnchor.Y = slab.SlabHeight - slab.PtL2.Y;
                    string strLD = slab.getDataFromPositionStr("SpacerBolt", "ld", 0);
                    if(bCorner)
                        DrawAnchorHSymbol(drawingContext, ptAnchor, "SpacerBolt_SL30", strLD);
                    else
                        DrawAnchorHSymbol(drawingContext, ptAnchor, "SpacerBolt", strLD);
                    ptAnchor.X = slab.SlabWidth - slab.PtR2.X;
                    ptAnchor.Y = slab.SlabHeight - slab.PtR2.Y;
                    strLD = slab.getDataFromPositionStr("SpacerBolt", "ld", 1);
                    if (bCorner)
                        DrawAnchorHSymbol(drawingContext, ptAnchor, "SpacerBolt_SL30", strLD);
                    else
                        DrawAnchorHSymbol(drawingContext, ptAnchor, "SpacerBolt", strLD);

                    var strBDLK = slab.getDataFromPositionStr("SpacerBolt", "kat", 2);
                    string strBDH_LD = slab.getDataFromPositionStr("SpacerBolt", "ld", 2);
                    string strBDH_Th = slab.getDataFromPositionStr("SpacerBolt", "thread", 2);
                    ptAnchor = slab.PtL3;
                    if (bCorner)
                    {
                        // An empty thread value is replaced by "_SL30" before use, so the
                        // Dowelfixing symbol name always carries a suffix.
                        if (strBDH_Th == "")
                            strBDH_Th = "_SL30";
                        if (strBDLK == "Dowelfixing")
                            DrawAnchorHSymbol(drawingContext, ptAnchor, slab.AnchorHL + "_" + strBDH_Th, strBDH_LD);
                        else
                            DrawAnchorHSymbol(drawingContext, ptAnchor, slab.AnchorHL + "_SL30", strBDH_LD);
                    }
                    else
                    {
                        bool bHFVH = slab.getDataFromPositionStr("HFVBL").Equals("HFVx2");
                        if(bHFVH)
                            DrawAnchorHSymbol(drawingContext, ptAnchor, "HFVx2", strBDH_LD);
                        else
                            DrawAnchorHSymbol(drawingContext, ptAnchor, slab.AnchorHL, strBDH_LD);
                    }

                    var strBDRK = slab.getDataFromPositionStr("SpacerBolt", "kat", 3);
                    var strBDR_LD = slab.getDataFromPositionStr("SpacerBolt", "ld", 3);
                    var strBDR_Th = slab.getDataFromPositionStr("SpacerBolt", "thread", 3);
                    ptAnchor.X = slab.SlabWidth - slab.PtR3.X;
                    ptAnchor.Y = slab.PtR3.Y;
                    if (bCorner)
                    {
                        if (strBDR_Th == "")
                            strBDR_Th = "_SL30";
                        if (strBDRK == "Dowelfixing")
                            DrawAnchorHSymbol(drawingContext, ptAnchor, slab.AnchorHR + "_" + strBDR_Th, strBDR_LD);
                        else
                            DrawAnchorHSymbol(drawingContext, ptAnchor, slab.AnchorHR + "_SL30", strBDR_LD);
                    }
                    else
                    {
                        bool bHFVR = slab.getDataFromPositionStr("HFVBR").Equals("HFVx2");
                        if (bHFVR)
                            DrawAnchorHSymbol(drawingContext, ptAnchor, "HFVx2", strBDR_LD);
                        else
                            DrawAnchorHSymbol(drawingContext, ptAnchor, slab.AnchorHR, strBDR_LD);
                    }

                    // Fixed base height; Export scales the same value by the text scale.
                    var baseH = 80.0;
                    var slabH = slab.SlabHeight;
                    var slabD = slab.SlabThick;
                    var capL = slab.Cavity;
                    var hL = slab.Hx1;
                    var hR = slab.Hx2;
                    var ptL = slab.PtL1.Y;
                    var ptR = slab.PtR1.Y;
                    // The on-screen section takes its values from slab properties, whereas Export
                    // parses them from the canvas's position strings.
                    DrawSectionwithLoad(drawingContext, baseH, slabD, slabH, capL, hL, ptL, hR, ptR);
                    DrawIndexOfOpeninig(drawingContext);
                    DrawIndexOfStrenthening(drawingContext);
                }
            }
        }

        // draw the track rectangles
        public virtual void DrawTracker(DrawingContext drawingContext)
        {
            // Handles are numbered from 1, so the loop runs up to and including HandleCount.
            for (int handleNumber = 1; handleNumber <= HandleCount; handleNumber++)
            {
                DrawTrackerRectangle(drawingContext, GetHandleRectangle(handleNumber));
            }
        }

        // dump for debug
        [Conditional("DEBUG")]
        public virtual void Dump()
        {
            // Because of the Conditional attribute, calls to Dump are removed from builds without
            // the DEBUG symbol.
            Trace.WriteLine(GetType().Name);
            Trace.WriteLine("ID = " + objectId.ToString(CultureInfo.InvariantCulture) + "   Selected = " + selected.ToString(CultureInfo.InvariantCulture));
            Trace.WriteLine("objectColor = " + ColorToDisplay(graphicsObjectColor) + "  lineWidth = " + DoubleForDisplay(graphicsLineWidth));
        }

        // Create a path for an Arc including its rotation
        // since, regular arc segment doesn't have rotation.
        private PathGeometry CreateArcSegment(Point startPt, Point endPt, double xRadius, double yRadius, SweepDirection sDir, bool isLargeArc, double rotation = 0.0)
        {
            // Wraps one ArcSegment in a single PathFigure so the arc can be drawn as a geometry.
            // RotationAngle, in degrees, turns the ellipse's x axis, which a plain start and end
            // point cannot express.
            PathFigure pFigure = new PathFigure();

            pFigure.StartPoint = startPt;

            ArcSegment arcSegment = new ArcSegment();
            arcSegment.Point = endPt;
            arcSegment.Size = new Size(xRadius, yRadius);
            arcSegment.IsLargeArc = isLargeArc;
            arcSegment.SweepDirection = sDir;
            arcSegment.RotationAngle = rotation;

            PathSegmentCollection pSegmentCollection = new PathSegmentCollection();

            pSegmentCollection.Add(arcSegment);

            pFigure.Segments = pSegmentCollection;

            PathFigureCollection pFigures = new PathFigureCollection();

            pFigures.Add(pFigure);

            PathGeometry pGeometry = new PathGeometry();

            pGeometry.Figures = pFigures;

            return pGeometry;
        }

        public void DrawTrackerDimLine(DrawingContext drawingContext)
        {
            // Category 4 shapes never get tracker dimensions.
            if (graphicCat == 4)
                return;
            // These base offsets are multiplied by the canvas's DimCount below, so each further
            // set of dimensions sits farther out, for example 60 units when DimCount is 3.
            double baseX = 20;
            double baseY = 20;
            double subBaseX = 5;
            double subBaseY = 15;
            double diameter = 3;
            double subDia = diameter / 2;
            double fontSize = GraphicsBase.HandleSize;
            Typeface face = new Typeface(new FontFamily(Properties.Settings.Default.DefaultFontFamily), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);

            List<double> dimXArr = new List<double>();
            List<double> dimYArr = new List<double>();
            getDimPointsX(ref dimXArr);
            getDimPointsY(ref dimYArr);
            string strDim;
            FormattedText dimText;
            double textBackgroundWidth;
            Rect textBackgroundRect;

            if (Parent is DrawingCanvas canvas)
            {
                // DimCount grows by one per call until it exceeds SelectionCount. With
                // SelectionCount 2 and DimCount 0, it goes 1, 2, 3 and then stays at 3.
                if (canvas.DimCount <= canvas.SelectionCount)
                    canvas.DimCount += 1;
                var panel = canvas.GetPanelGraphic();
                baseX = baseX * canvas.DimCount;
                baseY = baseY * canvas.DimCount;
                // For categories 2 and 3 the panel's left/right and top/bottom edges are added at
                // both ends, so the chain runs from the panel edge through the shape to the
                // opposite edge.
                if (graphicCat == 2 || graphicCat == 3)
                {
                    if (panel != null)
                    {
                        var panelRect = panel.GetBoundingRectangle();
                        dimXArr.Insert(0, panelRect.Left);
                        dimXArr.Add(panelRect.Right);
                        dimYArr.Insert(0, panelRect.Top);
                        dimYArr.Add(panelRect.Bottom);
                    }
                }
            }
            else
                return;
            // From here on, element 0 and the last element of each list are read directly, so each
            // axis needs at least one point.
            int szDimXArr = dimXArr.Count;
            int szDimyArr = dimYArr.Count;

            // dim by base
            drawingContext.DrawLine(new Pen(handleBrush3, 0.5), new Point(dimXArr[0] - subBaseX, dimYArr[0] - baseY), new Point(dimXArr[szDimXArr - 1] + subBaseX, dimYArr[0] - baseY));
            // For each X point this draws a tick and a dot on the top dimension line, then labels
            // the distance to the previous point, centred above the line.
            for (int i = 0; i < dimXArr.Count; i++)
            {
                drawingContext.DrawLine(new Pen(handleBrush3, 0.5), new Point(dimXArr[i], dimYArr[0] - baseY - subBaseX), new Point(dimXArr[i], dimYArr[0] - baseY + subBaseY));
                drawingContext.DrawEllipse(handleBrush3, new Pen(handleBrush3, 0.5), new Point(dimXArr[i],  dimYArr[0] - baseY), subDia, subDia);
                if (i > 0)
                {
                    // Gaps smaller than 0.1, including negative ones where the points run
                    // backwards, get a tick but no label.
                    if ((dimXArr[i] - dimXArr[i - 1]) < 0.1)
                        continue;
                    double dist = Math.Abs(dimXArr[i] - dimXArr[i - 1]);
                    strDim = dist.ToString("F1");
                    // Whole-looking values drop the decimal: 250.04 rounds to 250.0, minus 250
                    // gives 0, so the label is "250". 12.5 gives 0.5 and keeps "12.5". 12.96
                    // rounds to 13.0, minus 12 gives 1, so it stays "13.0".
                    if ((Math.Round(dist, 1) - Math.Floor(dist)) < 0.1)
                        strDim = dist.ToString("F0");
                    dimText = new FormattedText(strDim, CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                        face, fontSize, handleBrush3, pixelperdip);

                    textBackgroundWidth = dimText.Width + 2;
                    // The label box is centred on the midpoint between the two ticks and sits
                    // fontSize + 2 above the dimension line.
                    textBackgroundRect = new Rect((dimXArr[i] + dimXArr[i - 1]) / 2 - textBackgroundWidth / 2,
                        dimYArr[0] - baseY - (fontSize + 2), textBackgroundWidth + 2, fontSize + 2);

                    drawingContext.DrawText(dimText, new Point(textBackgroundRect.Left, textBackgroundRect.Top));
                }
            }

            // dim by right
            drawingContext.DrawLine(new Pen(handleBrush3, 0.5), new Point(dimXArr[szDimXArr - 1] + baseX, dimYArr[0] - subBaseX), new Point(dimXArr[szDimXArr - 1] + baseX, dimYArr[szDimyArr - 1] + subBaseX));
            // Same chain down the right side, one tick per Y point, with the labels turned to run
            // vertically.
            for (int k = 0; k < dimYArr.Count; k++)
            {
                drawingContext.DrawLine(new Pen(handleBrush3, 0.5), new Point(dimXArr[szDimXArr - 1] + baseX - subBaseY, dimYArr[k]), new Point(dimXArr[szDimXArr - 1] + baseX + subBaseX, dimYArr[k]));
                drawingContext.DrawEllipse(handleBrush3, new Pen(handleBrush3, 0.5), new Point(dimXArr[szDimXArr - 1] + baseX,  dimYArr[k]), subDia, subDia);
                if (k > 0)
                {
                    if ((dimYArr[k] - dimYArr[k - 1]) < 0.1)
                        continue;
                    var dist = Math.Abs(dimYArr[k] - dimYArr[k - 1]);
                    strDim = dist.ToString("F1");
                    if ((Math.Round(dist,1) - Math.Floor(dist)) < 0.1)
                        strDim = dist.ToString("F0");
                    dimText = new FormattedText(strDim, CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                             face, fontSize, handleBrush3, pixelperdip);
                    textBackgroundWidth = dimText.Width + 2;
                    textBackgroundRect = new Rect(dimXArr[szDimXArr - 1] - textBackgroundWidth / 2,
                        (dimYArr[k] + dimYArr[k - 1]) / 2 - (fontSize / 2 + 1), textBackgroundWidth + 2, fontSize + 2);
                    // The label is rotated -90 degrees about the rightmost X at the gap's
                    // midpoint, then shifted right by baseX + fontSize/2 + 1, so it reads bottom
                    // to top beside the right dimension line.
                    var rt = new RotateTransform(-90, dimXArr[szDimXArr - 1], (dimYArr[k] + dimYArr[k - 1]) / 2);
                    var tt = new TranslateTransform(baseX+fontSize/2 + 1, 0);
                    var gt = new TransformGroup();
                    gt.Children.Add(rt);
                    gt.Children.Add(tt);
                    // Each PushTransform is matched by the Pop after DrawText; without it, every
                    // later drawing call in this context would stay rotated and shifted.
                    drawingContext.PushTransform(gt);

                    drawingContext.DrawText(dimText, new Point(textBackgroundRect.Left, textBackgroundRect.Top));
                    drawingContext.Pop();
                }
            }

            return;
        }

        /// <summary>
        /// Marks the canvas's gravity point with a small X and dimensions its height down to the
        /// panel's bottom edge; it needs category 1, a DrawingCanvas parent and a panel graphic.
        /// </summary>
        public virtual void DrawGravityPt(DrawingContext drawingContext)
        {
            if (graphicCat != 1)
                return;
            if (Parent is DrawingCanvas canvas)
            {
                GraphicsBase panel = canvas.GetPanelGraphic();
                if (panel == null)
                    return;
                Point ptCenter = canvas.GetGravityPoint();
                Point ptTL = ptCenter;
                Point ptBR = ptCenter;
                Point ptTR = ptCenter;
                Point ptBL = ptCenter;
                // Corners are offset by 3 each way. A centre of (100, 50) gives the strokes (97,
                // 47) to (103, 53) and (97, 53) to (103, 47).
                ptTL.X -= 3;
                ptTL.Y -= 3;
                ptBR.X += 3;
                ptBR.Y += 3;
                ptTR.X -= 3;
                ptTR.Y += 3;
                ptBL.X += 3;
                ptBL.Y -= 3;

                drawingContext.DrawLine(new Pen(handleBrush4, 1), ptTL, ptBR);
                drawingContext.DrawLine(new Pen(handleBrush4, 1), ptTR, ptBL);
                double baseXD = 15;
                var panelRect = panel.GetBoundingRectangle();

                double tY = ptCenter.Y;
                // Top plus height is the panel's bottom edge, which is the lower end of the
                // dimension.
                double bY = panelRect.Top + panelRect.Height;
                double dX = ptCenter.X + baseXD;
                // Dimensions from the gravity point's Y down to the panel bottom, placed 15 units
                // to the right of the point and passed an empty string.
                DrawYDimension(drawingContext, ptCenter, tY, bY, dX, 1, "");
            }
        }

    }

}
