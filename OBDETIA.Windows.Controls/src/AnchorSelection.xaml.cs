/*
 * Displays the view model's Text, parsed as FlowDocument XAML, in the Document pane, and rebuilds
 * it whenever Text or all properties are reported changed. The print handler serves two buttons.
 * It copies the shown document through a XAML round trip and paginates the copy through
 * DocumentPaginatorWrapper, using the view model's page-number settings. It writes the pages to a
 * temporary XPS file, then either opens that file in the external XPS viewer or shows a preview
 * dialog, and finally deletes the file.
 */
using OBDETIA.ViewModel;
using SellaVia.WPF.Controlls.XPSPrintPreview;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.IO.Packaging;
using System;
using System.Diagnostics;

namespace OBDETIA.Windows.Controls
{
    public partial class AnchorSelection : InputControlBase<AnchorSelectionViewModel>
    {
        public AnchorSelection()
        {
            // The DataContext is set before InitializeComponent so that bindings created while the
            // XAML loads resolve against the view model straight away.
            DataContext = ViewModel;
            InitializeComponent();
        }

        /// <summary>
        /// The view model's Text is the result as FlowDocument XAML; the pane shows it as a document.
        /// </summary>
        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // An empty PropertyName means every property changed, so it also triggers a rebuild.
            // Null or empty Text clears the pane, and any other text must parse to a FlowDocument
            // root or the cast throws.
            if (e.PropertyName == "Text" || e.PropertyName == string.Empty)
                Document.Document = string.IsNullOrEmpty(ViewModel.Text) ? null : (FlowDocument)XamlReader.Parse(ViewModel.Text);
        }

        #region Browsefunctions

        /// <summary>
        /// A sender named "bnXPS" takes the external viewer path, and any other Button takes the
        /// preview dialog path.
        /// </summary>
        private void bnPrint_Click(object sender, RoutedEventArgs e)
        {
            FlowDocumentControl document = GetFlowDocumentControl();

            // Nothing happens when no element named Document exists or when it is not a
            // FlowDocumentControl.
            if (document != null)
            {
                //Clone the source document's content into a new FlowDocument.
                //This is because the pagination for the printer needs to be
                //done differently than the pagination for the displayed page.
                //We print the copy, rather than the original FlowDocument.
                string tmpFileName = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();
                // A random name such as "abc.xyz" becomes "abc.xyz.xps" in the temp folder.
                tmpFileName = tmpFileName + ".xps";

                System.Windows.Xps.Packaging.XpsDocument doc = new XpsDocument(tmpFileName, FileAccess.ReadWrite);

                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(doc);

                // Convert to a deep flow document for correct pegination
                // Note: Cannot pass the given document as its part of UI Tree
                string s = XamlWriter.Save(document.Document);

                //Copy the flow
                StringReader strReader = new StringReader(s);
                XmlReader xmlReader = XmlReader.Create(strReader);
                // Reloading the saved XAML gives a separate FlowDocument outside the visual tree,
                // so it can be paginated for print without disturbing the shown one.
                FlowDocument flowDoc = (FlowDocument) XamlReader.Load(xmlReader);

                // Page cconfiguration
                DocumentPaginator paginator = ((IDocumentPaginatorSource) flowDoc).DocumentPaginator;
                // IsChecked is a nullable bool, and Value throws if the box is indeterminate.
                bool isProofList = MatList.IsChecked.Value;

                paginator = new DocumentPaginatorWrapper(paginator, 
                    new Size(794, 1123), 
                    new Size(24, 24),
                    ViewModel.Position, 
                    isProofList, 
                    ViewModel.PageStartNr,
                    ViewModel.PageNrPrefix,
                    ViewModel.PageNrSuffix,
                    true);

                // Writing fills the XPS package, and the fixed document sequence read afterwards
                // is what the preview dialog shows.
                writer.Write(paginator);
                FixedDocumentSequence fixedDocSequence = doc.GetFixedDocumentSequence();

                if ((sender as Button).Name == "bnXPS")
                {
                    ProcessStartInfo xpsInfo = new ProcessStartInfo();
                    xpsInfo.FileName = "xpsrchvw.exe";
                    xpsInfo.Arguments = "\"" + tmpFileName + "\"";
                    xpsInfo.Verb = "open";
                    try
                    {
                        // The package is closed before the viewer starts, so the file is complete
                        // on disk.
                        doc.Close();
                        if (File.Exists(tmpFileName)) {
                            using (var process = Process.Start(xpsInfo))
                            {
                                // The UI thread waits until the viewer exits, so the delete below
                                // runs only after the file is no longer in use.
                                process.WaitForExit();
                            }
                        }
                        else
                            throw new Exception(string.Format("file({0}) not found.", tmpFileName));                         
                    }
                    catch {
                        // Any failure returns early, and the temporary file then stays on disk.
                        doc = null;
                        return;
                    }
                }
                else { 
                    // Show printdialog box
                    XPSPrintPreviewDialog dialog = new XPSPrintPreviewDialog();
                    dialog.Document = fixedDocSequence;
                    dialog.ShowDialog();
                    // The dialog is modal, so the package is closed only after the user dismisses
                    // it.
                    doc.Close();
                    doc = null;
                }
                
                // Delete temporal file
                File.Delete(tmpFileName);
                doc = null;
            }
        }

        /// <summary>
        /// Sets the padding to 40 on the left and right, 10 at the top and 20 at the bottom, and
        /// returns the same instance.
        /// </summary>
        private FlowDocument SetMargin(FlowDocument tmpDoc)
        {            
            double left = 40;
            double right = 40;
            double up = 10;
            double bottom = 20;
            
            tmpDoc.PagePadding = new Thickness(left, up, right, bottom);

            return tmpDoc;
        }

        void CopyFlowDocument(FlowDocument from, FlowDocument to)
        {
            // Saves the source's full content range into a memory stream, then loads that stream
            // into an empty range at the target's end.
            TextRange range = new TextRange(from.ContentStart, from.ContentEnd);
            MemoryStream stream = new MemoryStream();
            XamlWriter.Save(range, stream);
            range.Save(stream, DataFormats.XamlPackage);
            TextRange range2 = new TextRange(to.ContentEnd, to.ContentEnd);
            range2.Load(stream, DataFormats.XamlPackage);
        }

        private FlowDocumentControl GetFlowDocumentControl()
        {
            FlowDocumentControl tmpFDocControl = null;

            // FindName searches this control's XAML namescope, and the `as` cast returns null for
            // a missing element or one of another type.
            tmpFDocControl = this.FindName("Document") as FlowDocumentControl;
            return tmpFDocControl;
        }

        #endregion
    }
}
