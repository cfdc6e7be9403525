using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SellaVia.WPF.Controlls.XPSPrintPreview
{
    /// <summary>
    /// A modal preview of a document (e.g. an XPS report) with WPF's document viewer, which also prints it.
    /// </summary>
    public class XPSPrintPreviewDialog : Window
    {
        private readonly DocumentViewer m_viewer = new DocumentViewer();

        public XPSPrintPreviewDialog()
        {
            Title = "Print preview";
            Width = 900;
            Height = 700;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Content = m_viewer;
        }

        public IDocumentPaginatorSource Document
        {
            get { return m_viewer.Document; }
            set { m_viewer.Document = value; }
        }
    }
}
