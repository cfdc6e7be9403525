/*
 * Wraps an inner element named FlowDocument and forwards the Document dependency property to it
 * whenever that property changes.
 */
using System.Windows;
using System.Windows.Documents;

namespace OBDETIA.Windows.Controls;

/// <summary>
/// Interaction logic for FlowDocumentControl.xaml
/// </summary>
public partial class FlowDocumentControl
{
    public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register(
   "Document",
   typeof(FlowDocument),
   typeof(FlowDocumentControl), new PropertyMetadata(OnDocumentChanged));
    public FlowDocument Document
    {
        get { return (FlowDocument)this.GetValue(DocumentProperty); }
        set { this.SetValue(DocumentProperty, value); }
    }

    public FlowDocumentControl()
    {
        this.InitializeComponent();
    }

    private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        FlowDocumentControl flowDocument = (FlowDocumentControl)d;
        // When the new value is null, an empty FlowDocument is passed on instead, so the inner
        // element never receives a null document.
        flowDocument.FlowDocument.Document = e.NewValue == null ? new FlowDocument() : (FlowDocument)e.NewValue;
    }
}
