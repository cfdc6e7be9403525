using System.Globalization;
using System.Windows.Media;
using System.Xml.Linq;

namespace DrawToolsLib
{
    public abstract partial class GraphicsBase : DrawingVisual
    {
        /// <summary>
        /// The anchor distances labelled by DrawAnchorDimensions, in the order MakeHitDimTextTest
        /// tries them. L1/L2/L3: horizontal distance of anchor point 1/2/3 from the panel edge; BR:
        /// vertical distance of the fixing anchor; HO/HU: height of the upper/lower spacer bolt;
        /// _L/_R: the side. Max means "none" and stays last.
        /// </summary>
        public enum DimDistType
        {
            L1_L, BR_L, L1_R, BR_R, L2_L, HO_L, L2_R, HO_R, L3_L, HU_L, L3_R, HU_R, Max
        }

        /// <summary>
        /// Writes the bare outline (no fill, dimensions or symbols) as a Path for the element plan.
        /// Strengthenings are dashed.
        /// </summary>
        internal void ExportOutline(XElement xParent)
        {
            var xPath = new XElement("Path",
                new XAttribute("Stroke", handleBrush1.Color.ToString()),
                new XAttribute("StrokeThickness", graphicsLineWidth.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("StrokeDashArray", graphicCat == 3 ? "4,2" : ""));
            var xPathData = new XElement("Path.Data");
            xPath.Add(xPathData);
            ExportGeometry(xPathData);
            xParent.Add(xPath);
        }
    }
}
