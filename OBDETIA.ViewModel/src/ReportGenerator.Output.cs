/*
 * Turns report markup into a temporary XPS file and then shows, prints or exports that file.
 * CreateXpsAssemblyInstructionBakckground fills the shared sb builder with FlowDocument XAML made
 * of full-page images. It parses that XAML on the dispatcher, paginates it through
 * DocumentPaginatorWrapper into a new temporary .xps file, and records the file path and page
 * count. showReport takes the held xpsReport and reportFileName and acts on the
 * Report/ExportFormat setting: it converts to PDF for preview or for the default PDF handler,
 * prints, or opens the XPS viewer. Clear drops the held report state and deletes the temporary
 * file.
 */
using OBDETIA.Windows.Commands;
using OBDETIA.Contracts;
using OBDETIA.ViewModel.Resources;
using System;
using System.Windows.Controls;
using SellaVia;
using System.IO;
using System.Diagnostics;
using SellaVia.PdfViewer;
using PdfSharp.Xps;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using System.Linq;
using System.Windows.Xps;
using System.Windows;
using System.Windows.Markup;
using System.Globalization;
using System.Threading;
using System.Windows.Threading;
using System.Text;
using SellaVia.Globalization;
using System.Xml;

namespace OBDETIA.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        #region Clear
        /// <summary>
        /// Resets the report state to that of a fresh generator: page numbering starts again at 1
        /// with no prefix or suffix, the page count goes back to 0, and the file named by
        /// reportFileName is deleted if it still exists.
        /// </summary>
        public void Clear()
        {
            pos2report = null;
            xpsReport = null;
            // The existence check keeps a blank or already removed name from ever reaching
            // File.Delete.
            if (File.Exists(reportFileName)) File.Delete(reportFileName);
            reportFileName = "";
            pagestartnr = 1;
            pagecount = 0;
            pagenrprefix = "";
            pagenrsuffix = "";
        }
        #endregion

        #region public methods
        #region CreateFlowDocumentBackground

        #region CreateXpsAssemblyInstructionBakckground
        /// <summary>
        /// Builds a page-per-image instruction document, writes it to a new temporary XPS file and
        /// returns the open XpsDocument. With all three flags set the document has 5 + 3 + 12 = 20
        /// pages. It returns null without creating any file when bMatList is false.
        /// </summary>
        public XpsDocument CreateXpsAssemblyInstructionBakckground(bool addOBDETIA, bool addHFV, bool addSL30)
        {

            try
            {
                if (!bMatList) return null;

                    // GetRandomFileName already yields a name with an extension, so the result
                    // looks like name.ext.xps; showReport relies on the path ending in xps when it
                    // derives the PDF name.
                    string fullName = Path.GetTempPath() + Path.GetRandomFileName();
                fullName += ".xps";
                // Opened for read and write so the writer can fill it here and the same open
                // instance can be returned to the caller.
                XpsDocument newDoc = new XpsDocument(fullName, FileAccess.ReadWrite);
                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(newDoc);

                string bodyContent = "";
                string letter = "D";
                // Get the current culture.
                System.Threading.Thread thread = System.Threading.Thread.CurrentThread;
                // Only the exact de-DE culture selects the D image variants; every other culture,
                // other German cultures included, selects E.
                letter = thread.CurrentCulture.Name == "de-DE" ? "D" : "E";
                CultureInfo cInvariantCulture = CultureInfo.InvariantCulture;

                // Empties the shared builder and opens the FlowDocument element with Arial, size
                // 12 and a column width of 330; the empty gap argument leaves ColumnGap unset. All
                // sections below are appended after this opening tag.
                InitFlowDocument("Arial", "12", "330", "");
              
                if (addOBDETIA)
                {
                    string imName = string.Format("/OBDETIA.DetailKatalog;component/DT-Images/INS_OBDETIA.jpg");
                    // Five pages: the first uses the language-neutral cover image, pages 1 to 4
                    // use INS_OBDETIA_{i}_{letter}, e.g. INS_OBDETIA_2_D.jpg.
                    for (int i = 0; i < 5; i++)
                    {
                        // BreakPageBefore puts each image on its own page, and the size 2 font on
                        // the wrapping paragraphs keeps their line height small around the 700 by
                        // 1000 image.
                        sb.Append("<Section BreakPageBefore=\"true\">");
                        sb.Append("<Paragraph FontSize=\"2\">");
                        sb.Append("<Figure HorizontalAnchor=\"ContentCenter\" VerticalAnchor=\"ContentTop\" Width=\"1Content\" Margin=\"0\" Padding=\"0,0\" HorizontalOffset=\"0\">");
                        sb.Append("<Paragraph  FontSize=\"2\">");
                        sb.Append("<InlineUIContainer>");

                        if (i > 0) imName = string.Format("/OBDETIA.DetailKatalog;component/DT-Images/INS_OBDETIA_{0}_{1}.jpg",i, letter);
                            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Center\" Margin=\"10\"/>",
                                imName, 700, 1000));

                            sb.Append("</InlineUIContainer>");
                        sb.Append("</Paragraph>");
                        sb.Append("</Figure>");
                        sb.Append("</Paragraph>");
                        sb.Append("</Section>");

                    }

                    // The HFV pages are written only when OBDETIA pages are also requested, because
                    // this block sits inside the addOBDETIA branch.
                    if (addHFV)
                    {
                        imName = string.Format("/OBDETIA.DetailKatalog;component/DT-Images/INS_HFV.jpg");
                        
                        for (int i = 0; i < 3; i++)
                        {
                            sb.Append("<Section BreakPageBefore=\"true\">");
                            sb.Append("<Paragraph FontSize=\"2\">");
                            // Unlike the OBDETIA pages, these figures anchor to the content's left
                            // edge and carry a fixed height of 1000.
                            sb.Append("<Figure HorizontalAnchor=\"ContentLeft\" Height=\"1000\" Width=\"1Content\">");
                            sb.Append("<Paragraph  FontSize=\"2\">");
                            sb.Append("<InlineUIContainer>");

                            // Same cover-then-numbered scheme as above: i = 1 and 2 give
                            // INS_HFV_1_{letter} and INS_HFV_2_{letter}.
                            if (i > 0) imName = string.Format("/OBDETIA.DetailKatalog;component/DT-Images/INS_HFV_{0}_{1}.jpg", i, letter);
                            sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Center\" Margin=\"10\"/>",
                                imName, 700, 1000));

                            sb.Append("</InlineUIContainer>");
                            sb.Append("</Paragraph>");
                            sb.Append("</Figure>");
                            sb.Append("</Paragraph>");
                            sb.Append("</Section>");

                        }

                    }

                }

              

                // Independent of addOBDETIA, so the SL30 pages can form the whole document on
                // their own; when both flags are set they follow the OBDETIA and HFV pages.
                if (addSL30) {
                    string imName = string.Format("/OBDETIA.DetailKatalog;component/DT-Images/INS_OBDETIA_SL30.jpg");
                    // Twelve pages: the neutral SL30 cover plus INS_OBDETIA_SL30_1_{letter} through
                    // INS_OBDETIA_SL30_11_{letter}.
                    for (int i = 0; i < 12; i++)
                    {
                        sb.Append("<Section BreakPageBefore=\"true\">");
                        sb.Append("<Paragraph FontSize=\"2\">");
                        sb.Append("<Figure HorizontalAnchor=\"ContentLeft\" Height=\"1000\" Width=\"1Content\">");
                        sb.Append("<Paragraph  FontSize=\"2\">");
                        sb.Append("<InlineUIContainer>");

                        if (i > 0) imName = string.Format("/OBDETIA.DetailKatalog;component/DT-Images/INS_OBDETIA_SL30_{0}_{1}.jpg",i, letter);
                        sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Center\" Margin=\"10\"/>",
                            imName, 700, 1000));

                        sb.Append("</InlineUIContainer>");
                        sb.Append("</Paragraph>");
                        sb.Append("</Figure>");
                        sb.Append("</Paragraph>");
                        sb.Append("</Section>");

                    }


                }

                // Closing the root element must come after every section, otherwise the XAML
                // string is not well-formed and the load below fails.
                ExitFlowDocument();
                bodyContent = sb.ToString();

                // Parse the XAML
                StringReader stringReader = new StringReader(bodyContent);
                XmlReader xmlReader = XmlReader.Create(stringReader);
                FlowDocument tmpDoc = new FlowDocument();
                // FlowDocument is a dispatcher-bound object, so loading, paginating and writing
                // all run on the Dispatcher thread. Invoke blocks until they finish, so PageCount
                // is set before the file name is stored and the document is returned.
                Dispatcher.Invoke(new Action(() =>
                {
                    tmpDoc = XamlReader.Load(xmlReader) as FlowDocument;

                // Make a DocumentPaginator-wrapper for the FlowDocument
                DocumentPaginator paginatorSource = ((IDocumentPaginatorSource)tmpDoc).DocumentPaginator;
                    // Pages are laid out at 794 by 1123 with a 24 by 24 margin, and the wrapper is
                    // handed the current position, page numbering start, prefix, suffix and
                    // watermark setting.
                    paginatorSource = new DocumentPaginatorWrapper(
                     paginatorSource, new Size(794, 1123), new Size(24, 24), Pos2Report, false, PageStartNr, PageNrPrefix, PageNrSuffix, Showwatermaker);
                // Write the DocumentPaginator into the XpsDocument
                writer.Write(paginatorSource);
                    // Read after writing, once the whole document has been paginated.
                    PageCount = paginatorSource.PageCount;
                }));
                // Storing the path lets Clear and showReport find, convert and delete the
                // temporary file later.
                ReportFileName = fullName;


                return newDoc;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #endregion

        #region showReport
        /// <summary>
        /// Outputs the held XPS report according to the Report/ExportFormat setting. Pdf opens a
        /// converted PDF with the default handler. Preview shows the PDF in a modal PdfPreview and
        /// then deletes it. Printer sends the XPS to a print dialog. Any other value opens the XPS
        /// viewer and waits for it to close. Nothing happens when no report is held. On the Pdf,
        /// Preview and viewer paths the package is closed, the field cleared and the temporary XPS
        /// deleted at the end.
        /// </summary>
        public void showReport()
        {
            try
            {
                //show here
                if (xpsReport == null) return;


                String exp = SellaVia.Setting.GetValue<string>("Report", "ExportFormat", "");
                string pdfPath = reportFileName;

                // Swaps the three-letter extension, e.g. ...\abcd1234.efg.xps becomes
                // ...\abcd1234.efg.pdf; this assumes reportFileName ends in xps.
                pdfPath = pdfPath.Substring(0, pdfPath.Length - 3);
                pdfPath += "pdf";

                try
                {
                    if (exp == "Pdf" || exp == "Preview")
                    {
                        // The package is closed before conversion so its content is written out
                        // and the converter can read the file.
                        xpsReport.Close();
                        // in both cases generate the pdf from the xps
                        if (File.Exists(reportFileName) && !File.Exists(pdfPath))
                            XpsConverter.Convert(reportFileName, pdfPath, 0);
                        // If no PDF exists after conversion, the throw lands in the catch below,
                        // which still opens the preview dialog on that path.
                        if (File.Exists(pdfPath))
                        {
                            if (exp == "Preview")
                            {
                                PdfPreview dialog = new PdfPreview(pdfPath);

                                dialog.Title = MenuResource.BtNamePreview;
                                dialog.ShowDialog();
                                // ShowDialog is modal, so the PDF is deleted only after the
                                // preview window closes.
                                File.Delete(pdfPath);
                            }
                            else
                            {
                                // Opens the PDF with whatever the shell associates with .pdf and
                                // does not wait; the PDF file stays in place.
                                Process.Start(pdfPath);

                            }

                        }
                        else throw new Exception("file(" + pdfPath + ") not found.");


                    }
                    else
                    {
                        if (exp == "Printer")
                        {
                            // Printing reads from the still-open package, so Close comes only
                            // after InvokePrint returns.
                            InvokePrint(xpsReport);
                            // delete the tmp-File
                            xpsReport.Close();
                            xpsReport = null;
                            return;
                        }
                        else
                        {
                            xpsReport.Close();
                            ProcessStartInfo startInfo = new ProcessStartInfo();
                            // The temporary XPS path is quoted so paths with spaces reach the
                            // viewer as one argument; the package was closed above so the viewer
                            // can open the file.
                            startInfo.FileName = "xpsrchvw.exe";
                            startInfo.Arguments = "\"" + reportFileName + "\"";
                            startInfo.Verb = "open";
                            if (File.Exists(reportFileName))
                            {
                                using (Process process = Process.Start(startInfo))
                                {
                                    // Process.Start can return null when no new process is
                                    // started, hence the null check. Waiting keeps the file in
                                    // place until the viewer exits, because it is deleted right
                                    // after this block.
                                    process?.WaitForExit();
                                }
                            }
                            else throw new Exception(string.Format("file({0}) not found.", reportFileName));
                        }
                    }
                }
                catch
                {
                    // Pdf not generated or error, so show a simple preview
                    PdfPreview dialog = new PdfPreview(pdfPath);
                    dialog.ShowDialog();

                    xpsReport.Close();
                    xpsReport = null;
                    return;
                }
                xpsReport.Close();
                // delete the tmp-File
                File.Delete(reportFileName);

                xpsReport = null;
            }
            catch (Exception ex)
            {
                // Any failure, including one from the fallback preview, is rethrown as a plain
                // Exception that carries the method name and only the original message.
                throw new Exception("unexpected Exception in ReportGenerator::showReport(): " + ex.Message);
            }
        }
        #endregion

        #region InvokePrint
        /// <summary>
        /// Shows a print dialog and prints the report's fixed pages only when the user confirms; a
        /// cancelled or closed dialog prints nothing.
        /// </summary>
        private void InvokePrint(XpsDocument xpsDocument)
        {
            // Configure a print dialog to provide user with print options including
            // number of copies and print quality. 
            PrintDialog printDialog = new PrintDialog();
            printDialog.PageRangeSelection = PageRangeSelection.AllPages;
            // Enabling user page ranges lets the dialog come back with UserPages and a PageRange,
            // which is handled below.
            printDialog.UserPageRangeEnabled = true;
            var finByUserDialog = printDialog.ShowDialog();



            // ShowDialog returns a nullable bool, so only an explicit true counts as confirmation.
            if (finByUserDialog == true)
            {
                // get the fixed document
                var doc = xpsDocument.GetFixedDocumentSequence();

                if (printDialog.PageRangeSelection == PageRangeSelection.UserPages)
                {
                    // pagerange
                    DocumentPaginator paginator = new PageRangeDocumentPaginator(
                                        doc.DocumentPaginator, printDialog.PageRange);
                    printDialog.PrintDocument(paginator, "print report");
                }
                else
                    printDialog.PrintDocument(doc.DocumentPaginator, "print report");
            }
        }
        #endregion

        #region StartPdfConvertion
        /// <summary>
        /// Converts an XPS file to PDF by running the converter named in the first start info in a
        /// hidden window and waiting for it. It then launches the reader named in the second start
        /// info on the result without waiting. A failure to start either process propagates to the
        /// caller.
        /// </summary>
        private void StartPdfConvertion(string pdfPath, string xpsPath)
        {



            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.UseShellExecute = true;
            startInfo.FileName = "gxps.exe";
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // The composed arguments read, e.g., -sDEVICE=pdfwrite -dNOPAUSE
            // -sOutputFile="out.pdf" "in.xps", with both paths quoted for spaces.
            startInfo.Arguments = "-sDEVICE=pdfwrite -dNOPAUSE -sOutputFile=";
            startInfo.Arguments += "\"" + pdfPath + "\"";
            startInfo.Arguments += " ";
            startInfo.Arguments += "\"" + xpsPath + "\"";
            try
            {
                using (Process process = Process.Start(startInfo))
                {
                    // Waiting ensures the PDF is complete before the second process is asked to
                    // open it.
                    process.WaitForExit();
                }
            }
            catch
            {
                throw;
            }

            startInfo = new ProcessStartInfo();
            startInfo.FileName = "AcroRd32.exe";
            startInfo.Arguments = "\"" + pdfPath + "\"";
            startInfo.Verb = "open";

            try
            {
                Process.Start(startInfo);
            }
            catch
            {
                throw;

            }
        }
        #endregion
        #endregion
    }
}
