using System;
using System.Text;
using System.Windows;
using System.Windows.Input;
using OBDETIA.Contracts;
using OBDETIA.Services;
using SellaVia.Data;

namespace OBDETIA.Windows.Commands
{
    /// <summary>
    /// Writes the edited position (the parameter) back into the project: the canvas drawing and the XML
    /// values go to the canvas, and the position replaces the stored one of the same name in the current
    /// component. Afterwards the user is told, unless setSilence(true) was called before this run.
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

            dataService.ReplaceDataElement(dataService.GetCurrentComponentElement(current as DataElement), current as StructureElement);

            if (!m_silent)
                MessageBox.Show(string.Format("Position {0} has been applied.", current.Name), "OBDETIA Position", MessageBoxButton.OK, MessageBoxImage.Information);
            m_silent = false;
        }
    }
}
