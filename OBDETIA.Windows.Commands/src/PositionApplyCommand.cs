using System;
using System.Text;
using System.Windows;
using System.Windows.Input;
using OBDETIA.Contracts;
using OBDETIA.Services;
using SellaVia.Data;
using SellaVia.Measurement;

namespace OBDETIA.Windows.Commands
{
    /// <summary>
    /// Writes the edited position (the parameter) back into the project: the canvas drawing and the XML
    /// values go to the canvas, the canvas's export, centre of gravity and area to the position, and the
    /// position replaces the stored one of the same name in the current component, or is added to it.
    /// Afterwards the user is told, unless setSilence(true) was called before this run.
    /// </summary>
    public class PositionApplyCommand : ICommand
    {
        private bool m_silent = false;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Suppresses the message of the next run only.
        /// </summary>
        public void setSilence(bool silent)
        {
            m_silent = silent;
        }

        public bool CanExecute(object parameter)
        {
            return parameter is IPosition;
        }

        public void Execute(object parameter)
        {
            IPosition current = (IPosition)parameter;
            IViewController viewController = ApplicationServices.getService<IViewController>();
            IDataElementService dataService = ApplicationServices.getService<IDataElementService>();

            current.Graphic.GraphicString = viewController.drawingCanvas.SaveAsString();
            StringBuilder sb = new StringBuilder();
            sb.Append("<OBDETIA_CALCULATION>");
            sb.Append(current.GetXMLValues());
            sb.Append("</OBDETIA_CALCULATION>");
            viewController.drawingCanvas.PositionStr = sb.ToString();

            if (viewController.drawingCanvas.GetPanelGraphic() != null)
                viewController.drawingCanvas.GetPanelGraphic().RefreshDrawing();

            // The drawn panel's export, centre of gravity and area go into the position: canvas
            // lengths are in the main linear unit, the centre is taken from the panel's bottom-left
            // corner upwards (canvas y runs down), the centre in the thickness is half of it.
            MeasurementUnit<Linear> unit = ApplicationServices.getService<IMeasurementService>().MainLinearUnit;
            current.Geometry.XCanvas = viewController.drawingCanvas.ExportCanvas().ToString();
            if (viewController.drawingCanvas.GetPanelGraphic() != null)
            {
                Rect panel = viewController.drawingCanvas.GetPanelGraphic().GetBoundingRectangle();
                Point gravity = viewController.drawingCanvas.GetGravityPoint();
                current.Geometry.gravityX[unit] = gravity.X - panel.Left;
                current.Geometry.gravityY[unit] = panel.Bottom - gravity.Y;
                current.Geometry.area[Surface.m2] = viewController.drawingCanvas.GetArea() / (unit.Factor * unit.Factor);
            }
            current.Geometry.gravityZ[unit] = current.Geometry.sb_f[unit] / 2;

            // A position the current component does not hold yet is added to it.
            if (dataService.Constains(current as DataElement))
                dataService.ReplaceDataElement(dataService.GetCurrentComponentElement(current as DataElement), current as StructureElement);
            else
                dataService.Add(current as StructureElement);

            if (!m_silent)
                MessageBox.Show(string.Format("Position {0} has been applied.", current.Name), "OBDETIA Position", MessageBoxButton.OK, MessageBoxImage.Information);
            m_silent = false;
        }
    }
}
