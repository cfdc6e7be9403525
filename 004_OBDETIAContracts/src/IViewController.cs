using SellaVia.Common;
using DrawToolsLib;

namespace OBDETIA.Contracts
{
    /// <summary>
    /// Extends the framework view controller with drawing-canvas access and position handling.
    /// </summary>
    public interface IViewController : SellaVia.Common.IViewController
    {
        void Clear();

        void CreateNewPos(string posName);

        bool IsDataWritingBack
        {
            get;
        }

        DrawingCanvas drawingCanvas { get; set; }

        void ResetPos();
    }
}
