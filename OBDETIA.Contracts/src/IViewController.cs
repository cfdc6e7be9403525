/*
 * Extends the common view controller and service contracts with clearing, creating and resetting
 * positions, a write-back flag and a settable drawing canvas.
 */
using SellaVia.Common;
using DrawToolsLib;

namespace OBDETIA.Contracts
{
    public interface IViewController : SellaVia.Common.IViewController, IService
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
