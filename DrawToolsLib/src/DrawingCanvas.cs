using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace DrawToolsLib
{
    /// <summary>
    /// Canvas for one facade panel. The graphics are its visual children (GraphicsBase finds the
    /// canvas as its Parent): the panel (category 1), openings (2), strengthenings (3) and
    /// dimension lines (4). It holds the position data the graphics draw from (slab sizes, anchor
    /// and spacer-bolt points, anchor names, PositionStr), creates and edits graphics with the
    /// mouse according to Tool, keeps an undo history of SaveAsString snapshots and exports the
    /// drawing as XAML for the reports. Lengths are in the unit of SlabWidth; the points
    /// PtL*/PtR* are measured from the panel corners as GraphicsBase reads them.
    /// </summary>
    public class DrawingCanvas : Canvas, INotifyPropertyChanged
    {
        public static readonly DependencyProperty ToolProperty = DependencyProperty.Register("Tool", typeof(ToolType),
            typeof(DrawingCanvas), new FrameworkPropertyMetadata(ToolType.Pointer, (d, e) => ((DrawingCanvas)d).CancelCreation()));

        private const string xamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(SerializationHelper));
        private readonly VisualCollection graphicsList;
        private readonly Stack<string> undoList = new Stack<string>();
        private readonly Stack<string> redoList = new Stack<string>();
        private string positionStr = "";
        private XElement position;
        private Point? totalGravityPt;
        // Mouse state: the graphic being created or dragged, the dragged handle (0 = whole
        // selection), the last mouse point and the drawing before the gesture for undo.
        private GraphicsBase created;
        private bool creatingPolyLine;
        private GraphicsBase dragged;
        private int dragHandle;
        private Point startPoint, lastPoint;
        private string before;

        /// <summary>
        /// Section layers for the export's two cuts (filled by ExportCanvas): secrcList holds the
        /// panel material on the cut at the gravity X (cut A position, top to bottom), leftrcList
        /// and rightrcList the material beyond the cut on either side with zero-height lines at
        /// its horizontal edges, drawn at cut A and cut B.
        /// </summary>
        public List<Rect> secrcList = new List<Rect>();
        public List<Rect> leftrcList = new List<Rect>();
        public List<Rect> rightrcList = new List<Rect>();

        public DrawingCanvas()
        {
            graphicsList = new VisualCollection(this);
            Background = Brushes.White;
            Focusable = true;
            ActualScale = 1.0;
            SnapValue = 1;
            IsSnapEnabled = true;
            AnchorVL = AnchorVR = AnchorHL = AnchorHR = "";
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties
        public ToolType Tool
        {
            get { return (ToolType)GetValue(ToolProperty); }
            set { SetValue(ToolProperty, value); }
        }

        /// <summary>
        /// Variant 0..3 of the L, T and U panels created by the panel tools.
        /// </summary>
        public int ToolIndex { get; set; }
        public VisualCollection GraphicsList
        {
            get { return graphicsList; }
        }
        public double SlabWidth { get; set; }
        public double SlabHeight { get; set; }
        public double SlabThick { get; set; }
        public double Cavity { get; set; }
        public double Hx1 { get; set; }
        public double Hx2 { get; set; }
        public Point PtL1 { get; set; }
        public Point PtL2 { get; set; }
        public Point PtL3 { get; set; }
        public Point PtR1 { get; set; }
        public Point PtR2 { get; set; }
        public Point PtR3 { get; set; }
        public string AnchorVL { get; set; }
        public string AnchorVR { get; set; }
        public string AnchorHL { get; set; }
        public string AnchorHR { get; set; }
        public bool IsSnapEnabled { get; set; }
        /// <summary>
        /// Grid step that mouse points are rounded to while IsSnapEnabled.
        /// </summary>
        public int SnapValue { get; set; }
        public double ActualScale { get; private set; }
        /// <summary>
        /// Dimension chains drawn in the current paint; reset before every full redraw.
        /// </summary>
        public int DimCount { get; set; }
        public int nExportedDim { get; set; }
        public int nExportedOpeningDim { get; private set; }
        public int nExportedStrentheningDim { get; private set; }

        /// <summary>
        /// Gravity point of the whole element, X from the panel's left edge and Y up from its
        /// bottom edge. Used instead of the computed one while it lies inside the panel.
        /// </summary>
        public Point TotalGravityPt
        {
            get { return totalGravityPt ?? new Point(); }
            set { totalGravityPt = value; }
        }

        public bool CanUndo
        {
            get { return undoList.Count > 0; }
        }

        public bool CanRedo
        {
            get { return redoList.Count > 0; }
        }

        public bool CanDeleteAll
        {
            get { return graphicsList.Count > 0; }
        }

        public int SelectionCount
        {
            get { return Graphics.Count(g => g.IsSelected); }
        }

        /// <summary>
        /// "&lt;OBDETIA_CALCULATION&gt;" + position XML values + "&lt;/OBDETIA_CALCULATION&gt;"; the
        /// graphics are redrawn with it.
        /// </summary>
        public string PositionStr
        {
            get { return positionStr; }
            set
            {
                positionStr = value ?? "";
                try
                {
                    position = positionStr.Trim() == "" ? null : XElement.Parse(positionStr);
                }
                catch (XmlException ex)
                {
                    position = null;
                    throw new DrawingCanvasException("The position data is not well-formed XML.", ex);
                }
                finally
                {
                    RefreshAll();
                }
            }
        }

        private IEnumerable<GraphicsBase> Graphics
        {
            get { return graphicsList.Cast<GraphicsBase>(); }
        }
        #endregion

        #region Visual children
        protected override int VisualChildrenCount
        {
            get { return graphicsList.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= graphicsList.Count)
                throw new ArgumentOutOfRangeException("index");
            return graphicsList[index];
        }
        #endregion

        #region Position string
        /// <summary>
        /// The "value" attribute of child "child" of the index-th "element" of the position, or of
        /// the element itself when child is "". "" when any of them is missing.
        /// </summary>
        public string getDataFromPositionStr(string element, string child = "", int index = 0)
        {
            XElement node = position == null ? null : position.Elements(element).ElementAtOrDefault(index);
            if (node != null && child != "")
                node = node.Element(child);
            return node == null ? "" : (string)node.Attribute("value") ?? "";
        }

        /// <summary>
        /// Loaded dowel fixings (HFV, Fd not 0): x from the side edge, D = y above the bottom edge
        /// and the corner, "TopLeft" for DowelFixing_1 and "TopRight" for DowelFixing_2.
        /// </summary>
        public void getDowelFixingLoadFromPositionStr(List<string> x, List<string> d, List<string> annotation)
        {
            for (int i = 1; i <= 2; i++)
            {
                foreach (XElement load in Loads("DowelFixing_" + i).Where(l => Number(l, "Fd") != 0))
                {
                    x.Add(Value(load, "x"));
                    d.Add(Value(load, "y"));
                    annotation.Add(i == 1 ? "TopLeft" : "TopRight");
                }
            }
        }

        /// <summary>
        /// Extra loads. Horizontal loads: x from the left edge (hz), y from the corner's edge (z2)
        /// and the corner (refPt); vertical loads: x from the left edge (hs), z depth from the back
        /// face (vl2) and the corner (ult).
        /// </summary>
        public void getExtraloadsFromPositionStr(List<string> hz, List<string> z2, List<string> annotation,
            List<string> hs, List<string> vl2, List<string> ult)
        {
            foreach (XElement load in Loads("HorizontalLoads"))
            {
                hz.Add(FromLeft(load).ToString());
                z2.Add(Value(load, "y"));
                annotation.Add(Value(load, "refPt"));
            }
            foreach (XElement load in Loads("VerticalLoads"))
            {
                hs.Add(FromLeft(load).ToString());
                vl2.Add(Value(load, "z"));
                ult.Add(Value(load, "refPt"));
            }
        }

        /// <summary>
        /// Strengthenings of the position: rectangle (X from the left edge, Top = lower edge above
        /// the panel bottom, Width = depth |d|, Height = h), true for the back (wall) side, the
        /// offset into the panel (d when negative) and the length b along the panel.
        /// </summary>
        public void GetListOfStrentheningRectFromPositionStr(List<Rect> rects, List<bool> backSide, List<double> offset, List<double> length)
        {
            if (position == null)
                return;
            foreach (XElement s in position.Elements("Strenthening"))
            {
                double x = Number(s, "x"), y = Number(s, "y"), b = Number(s, "b"), h = Number(s, "h"), d = Number(s, "d");
                string refPt = Value(s, "refPt");
                if (refPt.Contains("Right"))
                    x = SlabWidth - x - b;
                if (refPt.Contains("Top"))
                    y = SlabHeight - y - h;
                rects.Add(new Rect(x, y, Math.Abs(d), Math.Max(h, 0)));
                backSide.Add(Value(s, "refSide") == "BackSide");
                offset.Add(Math.Min(d, 0));
                length.Add(b);
            }
        }

        private IEnumerable<XElement> Loads(string list)
        {
            XElement loads = position == null ? null : position.Element("Loads");
            XElement items = loads == null ? null : loads.Element(list);
            return items == null ? Enumerable.Empty<XElement>() : items.Elements("Load");
        }

        private static string Value(XElement parent, string name)
        {
            XElement node = parent.Element(name);
            return node == null ? "" : (string)node.Attribute("value") ?? "";
        }

        /// <summary>
        /// Numbers are written in the current culture by the position, so they are read in it.
        /// </summary>
        private static double Number(XElement parent, string name)
        {
            double value;
            return double.TryParse(Value(parent, name), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value) ? value : 0;
        }

        private double FromLeft(XElement load)
        {
            double x = Number(load, "x");
            return Value(load, "refPt").Contains("Right") ? SlabWidth - x : x;
        }
        #endregion

        #region Graphics
        /// <summary>
        /// The panel (first category-1 graphic) or null.
        /// </summary>
        public GraphicsBase GetPanelGraphic()
        {
            return Graphics.FirstOrDefault(g => g.GetGraphicCat() == 1);
        }

        public PropertiesGraphicsBase[] GetListOfOpeningGraphicObjects()
        {
            return Graphics.Where(g => g.GetGraphicCat() == 2).Select(g => g.CreateSerializedObject()).ToArray();
        }

        public PropertiesGraphicsBase[] GetListOfStrentheningGraphicObjects()
        {
            return Graphics.Where(g => g.GetGraphicCat() == 3).Select(g => g.CreateSerializedObject()).ToArray();
        }

        /// <summary>
        /// Centre of gravity in canvas coordinates: TotalGravityPt when it lies inside the panel,
        /// else the centroid of the panel outline less its openings.
        /// </summary>
        public Point GetGravityPoint()
        {
            GraphicsBase panel = GetPanelGraphic();
            if (panel == null)
                return new Point();
            Rect rc = panel.GetBoundingRectangle();
            if (totalGravityPt.HasValue)
            {
                Point t = totalGravityPt.Value;
                if (t.X > 0 && t.Y > 0 && t.X < rc.Width && t.Y < rc.Height)
                    return new Point(rc.Left + t.X, rc.Bottom - t.Y);
            }
            double sx, sy;
            double area = PanelMoments(out sx, out sy);
            return area > 0 ? new Point(sx / area, sy / area) : new Point(rc.Left + rc.Width / 2, rc.Top + rc.Height / 2);
        }

        /// <summary>
        /// Area of the panel outline less its openings, in the square of the canvas unit.
        /// </summary>
        public double GetArea()
        {
            double sx, sy;
            return PanelMoments(out sx, out sy);
        }

        /// <summary>
        /// Area of the panel outline less its openings, and its first moments sx, sy (area times the
        /// centroid's canvas coordinates).
        /// </summary>
        private double PanelMoments(out double sx, out double sy)
        {
            double area = 0;
            sx = 0;
            sy = 0;
            foreach (GraphicsPolyLine g in Graphics.OfType<GraphicsPolyLine>().Where(g => g.GetGraphicCat() == 1 || g.GetGraphicCat() == 2))
            {
                Point[] p = g.Points;
                double a = 0, cx = 0, cy = 0;
                for (int i = 0; i < p.Length; i++)
                {
                    Point q = p[(i + 1) % p.Length];
                    double cross = p[i].X * q.Y - q.X * p[i].Y;
                    a += cross / 2;
                    cx += (p[i].X + q.X) * cross;
                    cy += (p[i].Y + q.Y) * cross;
                }
                if (a == 0)
                    continue;
                // The centroid is cx / 6a, whatever the orientation; openings count negative.
                double weight = (g.GetGraphicCat() == 1 ? 1 : -1) * Math.Abs(a);
                area += weight;
                sx += weight * cx / (6 * a);
                sy += weight * cy / (6 * a);
            }
            return area;
        }

        /// <summary>
        /// Union of the graphics' bounding rectangles (mode 0) or of everything they draw,
        /// dimensions, symbols and section included (any other mode).
        /// </summary>
        public Rect GetGraphicsBounding(int mode)
        {
            Rect bounds = Rect.Empty;
            foreach (GraphicsBase g in Graphics)
            {
                bounds.Union(g.GetBoundingRectangle());
                if (mode != 0)
                    bounds.Union(g.ContentBounds);
            }
            return bounds;
        }

        /// <summary>
        /// Replaces the panel by a new one of SlabWidth x SlabHeight in the shape of Tool
        /// (PolygonL/T/U, variant k; a rectangle otherwise) at the old panel's place.
        /// </summary>
        public void ReplacePanel(int k)
        {
            string state = SaveAsString();
            GraphicsBase old = GetPanelGraphic();
            GraphicsBase panel = NewPanel(k);
            if (old != null)
            {
                Rect r = old.GetBoundingRectangle();
                panel.Move(r.Left, r.Top);
                int index = graphicsList.IndexOf(old);
                graphicsList.RemoveAt(index);
                graphicsList.Insert(index, panel);
            }
            else
                graphicsList.Insert(0, panel);
            Commit(state);
        }

        private GraphicsBase NewPanel(int k)
        {
            GraphicsBase panel;
            switch (Tool)
            {
                case ToolType.PolygonL:
                    panel = new GraphicsPolygonL(SlabWidth, SlabHeight, k);
                    break;
                case ToolType.PolygonT:
                    panel = new GraphicsPolygonT(SlabWidth, SlabHeight, k);
                    break;
                case ToolType.PolygonU:
                    panel = new GraphicsPolygonU(SlabWidth, SlabHeight, k);
                    break;
                default:
                    panel = new GraphicsPolygonR(SlabWidth, SlabHeight);
                    break;
            }
            panel.SetGraphicCat(ToolType.PolygonR);
            panel.ActualScale = ActualScale;
            return panel;
        }

        public void DeleteAll()
        {
            string state = SaveAsString();
            graphicsList.Clear();
            Commit(state);
        }

        public void DeleteSelection()
        {
            string state = SaveAsString();
            foreach (GraphicsBase g in Graphics.Where(g => g.IsSelected).ToList())
                graphicsList.Remove(g);
            Commit(state);
        }

        /// <summary>
        /// Scales the panel to SlabWidth x SlabHeight when both are set and it differs.
        /// </summary>
        private void FitPanel()
        {
            GraphicsBase panel = GetPanelGraphic();
            if (panel == null || SlabWidth <= 0 || SlabHeight <= 0)
                return;
            Rect r = panel.GetBoundingRectangle();
            if (Math.Abs(r.Width - SlabWidth) > 1e-6 || Math.Abs(r.Height - SlabHeight) > 1e-6)
                panel.ResizePanelRect(SlabWidth, SlabHeight);
        }

        /// <summary>
        /// Applies the current slab sizes and anchor points to the loaded graphics and redraws.
        /// </summary>
        public void RefreshLoadedGraphics()
        {
            FitPanel();
            RefreshAll();
        }

        private void RefreshAll()
        {
            DimCount = 0;
            foreach (GraphicsBase g in Graphics)
                g.RefreshDrawing();
            RefreshClip();
            OnPropertyChanged();
        }

        private void OnPropertyChanged()
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(""));
        }
        #endregion

        #region Zoom and size
        /// <summary>
        /// Sets the zoom factor (0.1 .. 20): the canvas is scaled by it and every graphic draws
        /// its lines at constant screen width.
        /// </summary>
        public void ZoomAuto(double scale)
        {
            if (double.IsNaN(scale) || double.IsInfinity(scale))
                return;
            ActualScale = Math.Max(0.1, Math.Min(20, scale));
            LayoutTransform = new ScaleTransform(ActualScale, ActualScale);
            foreach (GraphicsBase g in Graphics)
                g.ActualScale = ActualScale;
            RefreshAll();
        }

        /// <summary>
        /// Re-sizes the canvas to its drawing, at least filling the ScrollViewer around it, and
        /// clips the drawing to that area.
        /// </summary>
        public void RefreshClip()
        {
            Size size = Extent();
            Clip = new RectangleGeometry(new Rect(size));
            InvalidateMeasure();
        }

        private Size Extent()
        {
            Rect r = GetGraphicsBounding(1);
            Size size = r.IsEmpty ? new Size() : new Size(Math.Max(0, r.Right) + 20, Math.Max(0, r.Bottom) + 20);
            ScrollViewer viewer = Parent as ScrollViewer;
            if (viewer != null)
            {
                size.Width = Math.Max(size.Width, viewer.ViewportWidth / ActualScale);
                size.Height = Math.Max(size.Height, viewer.ViewportHeight / ActualScale);
            }
            return size;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            base.MeasureOverride(constraint);
            return Extent();
        }
        #endregion

        #region Serialization and undo
        /// <summary>
        /// The graphics as XML (see SerializationHelper), "" for an empty canvas.
        /// </summary>
        public string SaveAsString()
        {
            if (graphicsList.Count == 0)
                return "";
            SerializationHelper helper = new SerializationHelper { Graphics = Graphics.Select(g => g.CreateSerializedObject()).ToArray() };
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
                serializer.Serialize(writer, helper, ns);
            return sb.ToString();
        }

        /// <summary>
        /// Replaces the graphics by those of a SaveAsString text ("" empties the canvas) and
        /// clears the undo history. Throws DrawingCanvasException when the text cannot be read;
        /// the canvas is then left unchanged.
        /// </summary>
        public void LoadFromString(string graphics)
        {
            Restore(graphics);
            undoList.Clear();
            redoList.Clear();
            OnPropertyChanged();
        }

        private void Restore(string graphics)
        {
            List<GraphicsBase> list = new List<GraphicsBase>();
            if (!string.IsNullOrWhiteSpace(graphics))
            {
                try
                {
                    using (StringReader reader = new StringReader(graphics))
                    {
                        SerializationHelper helper = (SerializationHelper)serializer.Deserialize(reader);
                        foreach (PropertiesGraphicsBase p in helper.Graphics ?? new PropertiesGraphicsBase[0])
                            list.Add(p.CreateGraphics());
                    }
                }
                catch (Exception ex)
                {
                    throw new DrawingCanvasException("The graphic string cannot be read: " + ex.Message, ex);
                }
            }
            CancelCreation();
            graphicsList.Clear();
            foreach (GraphicsBase g in list)
            {
                g.ActualScale = ActualScale;
                graphicsList.Add(g);
            }
            RefreshAll();
        }

        public void Undo()
        {
            if (undoList.Count == 0)
                return;
            redoList.Push(SaveAsString());
            Restore(undoList.Pop());
        }

        public void Redo()
        {
            if (redoList.Count == 0)
                return;
            undoList.Push(SaveAsString());
            Restore(redoList.Pop());
        }

        /// <summary>
        /// Ends a change: the state before it goes on the undo stack if the drawing changed.
        /// </summary>
        private void Commit(string state)
        {
            if (state != null && state != SaveAsString())
            {
                undoList.Push(state);
                redoList.Clear();
            }
            RefreshAll();
        }
        #endregion

        #region Export
        /// <summary>
        /// XAML of the whole drawing for the report: panel with anchors, dimensions and the two
        /// section cuts, then openings, strengthenings and dimension lines, scaled into a Viewbox
        /// whose Height the report reads.
        /// </summary>
        public XElement ExportCanvas()
        {
            FitPanel();
            GraphicsBase panel = GetPanelGraphic();
            double textScale = 1.0;
            if (panel != null)
            {
                Rect rc = panel.GetBoundingRectangle();
                textScale = Math.Max(1.0, Math.Max(rc.Width, rc.Height) / 600);
                UpdateSections(rc, 80 * textScale);
            }
            nExportedDim = 1;
            nExportedOpeningDim = 0;
            nExportedStrentheningDim = 0;
            XElement content = new XElement("Canvas");
            foreach (GraphicsBase g in Graphics.OrderBy(g => g.GetGraphicCat() == 1 ? 0 : 1).ToList())
            {
                g.Export(content, textScale);
                if (g.GetGraphicCat() == 2)
                    nExportedOpeningDim++;
                else if (g.GetGraphicCat() == 3)
                    nExportedStrentheningDim++;
                if (g.GetGraphicCat() == 2 || g.GetGraphicCat() == 3)
                    nExportedDim++;
            }
            return Frame(content, 900);
        }

        /// <summary>
        /// XAML of the element plan: outlines of panel, openings and strengthenings, the anchor
        /// markers 1-6 and the label lines (heading first) below the panel.
        /// </summary>
        public XElement ExportPlanCanvas(List<string> labelText)
        {
            FitPanel();
            XElement content = new XElement("Canvas");
            foreach (GraphicsBase g in Graphics.Where(g => g.GetGraphicCat() != 4))
                g.ExportOutline(content);
            GraphicsBase panel = GetPanelGraphic();
            if (panel != null)
                panel.ExportAnchorLabel(content, labelText ?? new List<string>(), panel.GetBoundingRectangle().Width);
            return Frame(content, 1000);
        }

        /// <summary>
        /// Measures the exported elements by loading them, then puts them into
        /// Viewbox (700 wide, at most maxHeight high) / Canvas (the measured size) / Canvas
        /// (shifted to the measured origin).
        /// </summary>
        private static XElement Frame(XElement content, double maxHeight)
        {
            XNamespace ns = xamlNamespace;
            XElement xaml = new XElement(content);
            foreach (XElement e in xaml.DescendantsAndSelf().Where(e => e.Name.Namespace == XNamespace.None))
                e.Name = ns + e.Name.LocalName;
            UIElement loaded = (UIElement)XamlReader.Parse(xaml.ToString());
            loaded.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            loaded.Arrange(new Rect(loaded.DesiredSize));
            Rect b = VisualTreeHelper.GetDescendantBounds(loaded);
            if (b.IsEmpty || b.Width <= 0 || b.Height <= 0)
                b = new Rect(0, 0, 1, 1);
            double width = 700, height = width * b.Height / b.Width;
            if (height > maxHeight)
            {
                width *= maxHeight / height;
                height = maxHeight;
            }
            NumberFormatInfo nfi = new NumberFormatInfo { NumberDecimalSeparator = "." };
            content.Add(new XAttribute("RenderTransform", string.Format(nfi, "1,0,0,1,{0},{1}", -b.Left, -b.Top)));
            return new XElement("Viewbox",
                new XAttribute("Width", width.ToString(nfi)),
                new XAttribute("Height", height.ToString(nfi)),
                new XAttribute("Stretch", "Uniform"),
                new XElement("Canvas",
                    new XAttribute("Width", b.Width.ToString(nfi)),
                    new XAttribute("Height", b.Height.ToString(nfi)),
                    content));
        }

        /// <summary>
        /// Fills the section lists. Cut A stands left of the panel and cut B right of it, each
        /// gap + cavity away with the wall side facing the panel; the cut runs at the gravity X.
        /// </summary>
        private void UpdateSections(Rect rc, double gap)
        {
            secrcList.Clear();
            leftrcList.Clear();
            rightrcList.Clear();
            double gx = GetGravityPoint().X;
            double ax = rc.Left - gap - Cavity - SlabThick, bx = rc.Right + gap + Cavity;
            Geometry body = new RectangleGeometry(rc);
            GraphicsPolyLine panel = GetPanelGraphic() as GraphicsPolyLine;
            if (panel != null)
                body = panel.Outline;
            foreach (GraphicsPolyLine opening in Graphics.OfType<GraphicsPolyLine>().Where(g => g.GetGraphicCat() == 2))
                body = Geometry.Combine(body, opening.Outline, GeometryCombineMode.Exclude, null);
            Cut(body, new Rect(gx - 0.01, rc.Top - 1, 0.02, rc.Height + 2), ax, secrcList, false);
            Cut(body, new Rect(rc.Left - 1, rc.Top - 1, Math.Max(0, gx - rc.Left + 1), rc.Height + 2), ax, leftrcList, true);
            Cut(body, new Rect(gx, rc.Top - 1, Math.Max(0, rc.Right - gx + 1), rc.Height + 2), bx, rightrcList, true);
            if (secrcList.Count == 0)
                secrcList.Add(new Rect(ax, rc.Top, SlabThick, rc.Height));
            if (rightrcList.Count == 0)
                rightrcList.Add(new Rect(bx, rc.Top, SlabThick, rc.Height));
            secrcList.Sort((r1, r2) => r1.Top.CompareTo(r2.Top));
        }

        /// <summary>
        /// For every piece of the body inside part: its vertical extent as a layer rectangle at x,
        /// and with edges also a zero-height line for each of its horizontal edges.
        /// </summary>
        private void Cut(Geometry body, Rect part, double x, List<Rect> list, bool edges)
        {
            PathGeometry cut = Geometry.Combine(body, new RectangleGeometry(part), GeometryCombineMode.Intersect, null).GetFlattenedPathGeometry();
            foreach (PathFigure figure in cut.Figures)
            {
                List<Point> p = new List<Point> { figure.StartPoint };
                foreach (PathSegment segment in figure.Segments)
                {
                    if (segment is LineSegment)
                        p.Add(((LineSegment)segment).Point);
                    else if (segment is PolyLineSegment)
                        p.AddRange(((PolyLineSegment)segment).Points);
                }
                double top = p.Min(q => q.Y), bottom = p.Max(q => q.Y);
                if (bottom - top < 1e-6)
                    continue;
                list.Add(new Rect(x, top, SlabThick, bottom - top));
                for (int i = 0; edges && i < p.Count; i++)
                {
                    Point q = p[(i + 1) % p.Count];
                    if (Math.Abs(p[i].Y - q.Y) < 1e-6 && Math.Abs(p[i].X - q.X) > 1e-6)
                        list.Add(new Rect(x, q.Y, SlabThick, 0));
                }
            }
        }
        #endregion

        #region Mouse and keyboard
        private Point Snap(Point p)
        {
            if (!IsSnapEnabled || SnapValue <= 0)
                return p;
            return new Point(Math.Round(p.X / SnapValue) * SnapValue, Math.Round(p.Y / SnapValue) * SnapValue);
        }

        /// <summary>
        /// Pointer: selects (Ctrl toggles), starts moving the selection or a handle, a double click
        /// on a handle opens the CoordEditor. Panel tools create the panel at the point or replace
        /// it; Ring deletes everything; the other tools start a new graphic.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Focus();
            Point p = Snap(e.GetPosition(this));
            if (creatingPolyLine)
            {
                GraphicsPolyLine line = (GraphicsPolyLine)created;
                if (e.ClickCount > 1)
                    FinishCreation();
                else
                    line.Points = line.Points.Concat(new[] { p }).ToArray();
                return;
            }
            before = SaveAsString();
            startPoint = lastPoint = p;
            switch (Tool)
            {
                case ToolType.Pointer:
                    Select(p, e.ClickCount);
                    break;
                case ToolType.Ring:
                    DeleteAll();
                    Tool = ToolType.Pointer;
                    return;
                case ToolType.PolygonR:
                case ToolType.PolygonL:
                case ToolType.PolygonT:
                case ToolType.PolygonU:
                    if (GetPanelGraphic() == null)
                    {
                        GraphicsBase panel = NewPanel(ToolIndex);
                        panel.Move(p.X, p.Y);
                        graphicsList.Insert(0, panel);
                        Commit(before);
                    }
                    else
                        ReplacePanel(ToolIndex);
                    Tool = ToolType.Pointer;
                    return;
                default:
                    StartCreation(p);
                    break;
            }
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Point p = Snap(e.GetPosition(this));
            if (created != null)
            {
                Shape(p);
                return;
            }
            if (!IsMouseCaptured || e.LeftButton != MouseButtonState.Pressed)
            {
                Cursor = Tool == ToolType.Pointer ? CursorAt(p) : Cursors.Cross;
                return;
            }
            if (dragged == null)
                return;
            if (dragHandle > 0)
                dragged.MoveHandleTo(p, dragHandle, (Keyboard.Modifiers & ModifierKeys.Shift) != 0 ? 1 : 0);
            else
            {
                // Moving the panel carries everything on it along.
                bool all = Graphics.Any(g => g.IsSelected && g.GetGraphicCat() == 1);
                foreach (GraphicsBase g in Graphics.Where(g => all || g.IsSelected).ToList())
                    g.Move(p.X - lastPoint.X, p.Y - lastPoint.Y);
            }
            lastPoint = p;
            RefreshAll();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (created != null && !creatingPolyLine)
                FinishCreation();
            else if (dragged != null)
            {
                dragged = null;
                Commit(before);
            }
            ReleaseMouseCapture();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Escape)
                CancelCreation();
            else if (e.Key == Key.Enter && creatingPolyLine)
                FinishCreation();
        }

        private Cursor CursorAt(Point p)
        {
            foreach (GraphicsBase g in Graphics.Reverse())
            {
                int hit = g.MakeHitTest(p);
                if (hit > 0)
                    return g.GetHandleCursor(hit);
                if (hit == 0)
                    return Cursors.SizeAll;
            }
            return HelperFunctions.DefaultCursor;
        }

        private void Select(Point p, int clickCount)
        {
            dragged = null;
            dragHandle = 0;
            foreach (GraphicsBase g in Graphics.Reverse())
            {
                int hit = g.MakeHitTest(p);
                if (hit >= 0)
                {
                    dragged = g;
                    dragHandle = hit;
                    break;
                }
            }
            bool control = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            if (dragged == null || (!control && !dragged.IsSelected))
            {
                foreach (GraphicsBase g in Graphics.Where(g => g != dragged && g.IsSelected))
                    g.IsSelected = false;
            }
            if (dragged != null)
                dragged.IsSelected = !(control && dragHandle == 0 && dragged.IsSelected);
            if (dragged != null && dragHandle > 0 && clickCount > 1)
            {
                EditHandle(dragged, dragHandle);
                dragged = null;
                Commit(before);
            }
            RefreshAll();
        }

        /// <summary>
        /// Edits a handle's coordinates in the panel's system (origin at its bottom-left corner,
        /// Y up) with the CoordEditor.
        /// </summary>
        private void EditHandle(GraphicsBase graphic, int handle)
        {
            GraphicsBase panel = GetPanelGraphic();
            Rect rc = panel == null ? new Rect() : panel.GetBoundingRectangle();
            Point h = graphic.GetHandle(handle);
            CoordEditor editor = new CoordEditor(new Point(h.X - rc.Left, rc.Bottom - h.Y));
            editor.Location = PointToScreen(h);
            editor.Owner = Window.GetWindow(this);
            if (editor.ShowDialog() == true)
                graphic.MoveHandleTo(new Point(rc.Left + editor.CoordX, rc.Bottom - editor.CoordY), handle, 0);
        }

        private void StartCreation(Point p)
        {
            ToolType tool = Tool;
            creatingPolyLine = tool == ToolType.PolyLine || tool == ToolType.PolyLineOpen || tool == ToolType.PolyLineSup;
            if (tool == ToolType.DimLine || tool == ToolType.DimLineX || tool == ToolType.DimLineY)
                created = new GraphicsDimLineBase(p, p, p, 1.0, Colors.Black, ActualScale);
            else if (tool == ToolType.Rectangle || tool == ToolType.RectangleOpen || tool == ToolType.RectangleSup)
                created = new GraphicsPolygonR(new[] { p, p, p, p }, 1.0, Colors.Black, ActualScale);
            else
                created = new GraphicsPolyLine(new[] { p, p }, 1.0, Colors.Black, ActualScale);
            created.SetGraphicCat(tool);
            graphicsList.Add(created);
            Shape(p);
        }

        /// <summary>
        /// Follows the mouse while creating: the moving end of a dimension line (only X or only Y
        /// changes for DimLineX/DimLineY), the free corner of a rectangle, the ellipse in the
        /// dragged box (24 corners) or the last point of a poly line.
        /// </summary>
        private void Shape(Point p)
        {
            Point s = startPoint;
            switch (Tool)
            {
                case ToolType.DimLine:
                case ToolType.DimLineX:
                case ToolType.DimLineY:
                    Point end = new Point(Tool == ToolType.DimLineY ? s.X : p.X, Tool == ToolType.DimLineX ? s.Y : p.Y);
                    ((GraphicsDimLineBase)created).End = end;
                    ((GraphicsDimLineBase)created).Location = end;
                    created.RefreshDrawing();
                    break;
                case ToolType.EllipseOpen:
                    Point c = new Point((s.X + p.X) / 2, (s.Y + p.Y) / 2);
                    ((GraphicsPolyLine)created).Points = Enumerable.Range(0, 24).Select(i => new Point(
                        c.X + Math.Abs(p.X - s.X) / 2 * Math.Cos(i * Math.PI / 12), c.Y + Math.Abs(p.Y - s.Y) / 2 * Math.Sin(i * Math.PI / 12))).ToArray();
                    break;
                default:
                    GraphicsPolyLine line = (GraphicsPolyLine)created;
                    if (creatingPolyLine)
                        line.MoveHandleTo(p, line.Points.Length);
                    else
                        line.Points = new[] { s, new Point(p.X, s.Y), p, new Point(s.X, p.Y) };
                    break;
            }
        }

        /// <summary>
        /// Keeps the new graphic unless it has no extent (a poly line needs 3 corners after its
        /// trailing mouse point is dropped); a new panel replaces the old one. Tool returns to
        /// Pointer.
        /// </summary>
        private void FinishCreation()
        {
            GraphicsBase graphic = created;
            if (creatingPolyLine)
            {
                GraphicsPolyLine line = (GraphicsPolyLine)graphic;
                line.Points = line.Points.Take(line.Points.Length - 1).ToArray();
            }
            created = null;
            Rect r = graphic.GetBoundingRectangle();
            bool keep = creatingPolyLine ? ((GraphicsPolyLine)graphic).Points.Length >= 3 : r.Width + r.Height > 1;
            creatingPolyLine = false;
            if (!keep)
                graphicsList.Remove(graphic);
            else if (graphic.GetGraphicCat() == 1)
            {
                foreach (GraphicsBase old in Graphics.Where(g => g != graphic && g.GetGraphicCat() == 1).ToList())
                    graphicsList.Remove(old);
                graphicsList.Remove(graphic);
                graphicsList.Insert(0, graphic);
            }
            Commit(before);
            Tool = ToolType.Pointer;
        }

        private void CancelCreation()
        {
            if (created == null)
                return;
            graphicsList.Remove(created);
            created = null;
            creatingPolyLine = false;
            ReleaseMouseCapture();
            RefreshAll();
        }
        #endregion
    }
}
