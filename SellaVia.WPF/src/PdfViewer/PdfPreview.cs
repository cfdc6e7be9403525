using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace SellaVia.PdfViewer
{
    /// <summary>
    /// A modal window showing a PDF file through the system's browser control (and its PDF reader);
    /// when the file does not exist, it says so.
    /// </summary>
    public class PdfPreview : Window
    {
        public PdfPreview(string pdfFile)
        {
            Title = Path.GetFileName(pdfFile);
            Width = 900;
            Height = 700;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (!string.IsNullOrEmpty(pdfFile) && File.Exists(pdfFile))
            {
                WebBrowser browser = new WebBrowser();
                Content = browser;
                browser.Navigate(new Uri(Path.GetFullPath(pdfFile)));
            }
            else
                Content = new TextBlock { Text = "The file " + pdfFile + " does not exist.", Margin = new Thickness(12), TextWrapping = TextWrapping.Wrap };
        }
    }
}
