using System;
using System.Windows.Input;

namespace DrawToolsLib
{
    /// <summary>
    /// What a mouse press on the DrawingCanvas creates. The names are the ribbon's Tag and
    /// converter strings (parsed with Enum.Parse), the numbers those of the comments in
    /// GraphicsBase.SetGraphicCat. Ring deletes every graphic.
    /// </summary>
    public enum ToolType
    {
        Pointer = 0,
        Rectangle = 1,
        RectangleOpen = 3,
        EllipseOpen = 4,
        PolyLine = 6,
        PolyLineOpen = 8,
        RectangleSup = 10,
        PolyLineSup = 12,
        DimLine = 18,
        DimLineX = 20,
        DimLineY = 21,
        PolygonR,
        PolygonL,
        PolygonT,
        PolygonU,
        Ring
    }

    public static class HelperFunctions
    {
        /// <summary>
        /// Cursor shown where no handle is, and for invalid handle numbers.
        /// </summary>
        public static Cursor DefaultCursor
        {
            get { return Cursors.Arrow; }
        }
    }

    /// <summary>
    /// Raised when a graphic string or position string given to the canvas cannot be read.
    /// </summary>
    [Serializable]
    public class DrawingCanvasException : Exception
    {
        public DrawingCanvasException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
