/*
 * Shows a RadDocument in a window for print preview: the constructor loads the caller's document
 * into the rich text box, Print sends it to the printer in native mode, and Cancel closes the
 * window.
 */
using System.Windows;

namespace OBDETIA.Windows
{
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.UI;

    public partial class PrintPreview : RadWindow
    {
        public PrintPreview(RadDocument document)
        {
            this.InitializeComponent();
            this.RichTextBox.Document = document;
        }
        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            this.RichTextBox.Print("Test", PrintMode.Native);
        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
