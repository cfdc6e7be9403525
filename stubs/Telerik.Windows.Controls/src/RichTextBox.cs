// Stand-in for Telerik UI for WPF's rich text box: it holds a document and prints what it shows
// through the WPF print dialog.
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.UI;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>A document of the rich text box.</summary>
    public class RadDocument
    {
    }
}

namespace Telerik.Windows.Documents.UI
{
    public enum PrintMode
    {
        /// <summary>Printed through the system's print dialog.</summary>
        Native
    }
}

namespace Telerik.Windows.Controls
{
    public class RadRichTextBox : Control
    {
        public RadDocument Document { get; set; }

        /// <summary>Asks for a printer and prints the box under the job name.</summary>
        public void Print(string documentName, PrintMode printMode)
        {
            PrintDialog dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
                dialog.PrintVisual(this, documentName);
        }
    }
}
