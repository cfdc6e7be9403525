/*
 * Builds printable reports as XPS files in the temp folder. Each report is first assembled as
 * FlowDocument XAML in the shared builder sb, through InitFlowDocument, the Write helpers and
 * ExitFlowDocument. The XAML is then parsed with XamlReader, wrapped in a DocumentPaginatorWrapper
 * for A4 pages and written with an XpsDocumentWriter. ReportFileName and PageCount are set for the
 * caller, and the open XpsDocument is returned. The background variants run the parse and write
 * steps through Dispatcher.Invoke. The detail-catalog table is laid out several times to learn how
 * many rows fit on each page. A separate DTK data file is loaded into DTKdata and queried by
 * element path.
 */
using OBDETIA.Contracts;
using OBDETIA.ViewModel.Resources;
using SellaVia.Measurement;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Xml;
using System.Xml.Linq;

namespace OBDETIA.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Builds the fallback sheet, with geometry, approvals, errors, remark and version, as a
        /// FlowDocument XAML string. It returns an empty string if there is no position.
        /// </summary>
        private string getNoResultText()
        {

            // In case no result is there, we generate a sheet with geometry and error messages etc.
            if (pos2report == null) return string.Empty;
            // res may be null. The message loop below tests it, so a null Results simply yields no
            // messages.
            IResults res = pos2report.Results;

            CultureInfo ci = CultureInfo.InvariantCulture;
            // Starts a new FlowDocument in sb. Everything appended until ExitFlowDocument belongs
            // to this fallback sheet.
            InitFlowDocument("Arial", "12", "650", "");

            // Zeichnung einfügen
            TextReader tr = new StringReader(pos2report.Geometry.XCanvas);
            // The canvas XAML is parsed here only to read its Height attribute. It must be
            // well-formed XML, and if the attribute is absent the .Value access throws.
            XElement canvasElement = XElement.Load(tr);
            tr.Close();
            string tmpHeight = canvasElement.Attribute("Height").Value;

            sb.Append("<Paragraph>");
            // The figure takes its height from the canvas and spans the content width
            // ("1Content").
            sb.Append(string.Format("<Figure HorizontalAnchor=\"ContentLeft\" VerticalAnchor=\"ContentTop\" Height=\"{0}\" Width=\"1Content\">", tmpHeight));
            sb.Append("<Paragraph>");
            // The canvas XAML is embedded verbatim, unlike the message texts, which go through
            // ReplaceXAMLSigns.
            sb.Append(pos2report.Geometry.XCanvas);
            sb.Append("</Paragraph>");
            sb.Append("</Figure>");
            sb.Append("</Paragraph>");

            WriteFLine(GeneralResource.RSApprovalNo, "black", true);		//"Allgemeine bauaufsichtliche Zulassung Nr. Z 14.3-652"
            WriteFLine(GeneralResource.RSQuali, "Black", false, "Left", "", true);
            WriteImage("/OBDETIA.Windows;component/Images/CE-TP-FB15.png", 135, 50);

            // Error messages. 
            List<string> statusMessages = new List<string>();
            // Messages of type Error go to statusMessages; every other message type goes to
            // warnMessages.
            List<string> warnMessages = new List<string>(1);
            // The res != null test in the loop condition keeps a missing Results from throwing
            // here.
            for (int i = 0; res != null && i < res.MessageList.Count; i++)
            {
                if (pos2report.Results.MessageList[i].Type == EValidationMessageType.Error)
                {
                    // Message text passes through ReplaceXAMLSigns before it is embedded in the
                    // XAML string.
                    statusMessages.Add(ReplaceXAMLSigns(pos2report.Results.MessageList[i].Message));
                }
                else
                    warnMessages.Add(ReplaceXAMLSigns(pos2report.Results.MessageList[i].Message));
            }

            // The red heading is written if any error message exists, if either anchor's Alpha is
            // 0, or if any of the four spacer bolts has Frd of 0 kN. With a zero value but no
            // error messages, the heading appears without an error list.
            if (statusMessages.Count > 0 || pos2report.FPAnchorL.Alpha == 0 || pos2report.FPAnchorR.Alpha == 0 ||
                    pos2report.SpacerBoltTL.Frd[SellaVia.Measurement.Pointload.kN] == 0 || pos2report.SpacerBoltTR.Frd[SellaVia.Measurement.Pointload.kN] == 0 ||
                        pos2report.SpacerBoltBL.Frd[SellaVia.Measurement.Pointload.kN] == 0 || pos2report.SpacerBoltBR.Frd[SellaVia.Measurement.Pointload.kN] == 0)
            {
                // The error block itself is written only when there is at least one error message.
                WriteFLine(GeneralResource.NotAllSingleProofsAreSuccessful, "Red", true);   //"Not all single proofs have been successful:"
                if (statusMessages.Count > 0)
                    WriteFTextBlock(GeneralResource.Errors, statusMessages, false);
            }

            // add Remark.
            if (pos2report.Common.Remark != "")
            {
                // The remark is written only when it differs from the empty string, and it is
                // escaped with ReplaceXAMLSigns like the messages.
                WriteFTextBlock(GeneralResource.Remark, new List<string>() { ReplaceXAMLSigns(pos2report.Common.Remark) }, false);
            }
            // static system
            WriteFTextBlock(GeneralResource.StaticSystem, new List<string>() { string.Format("{0}", ImageTextObjectProviderFactory.getDesignCodeString(DesignCodeService[pos2report.Common.DesignCode])) }, true);

            // The extra static-system warning is written only for the MerzDiss design code.
            if (pos2report.Common.DesignCode == EDesignCode.MerzDiss)
            {  // ETA-SW
                WriteFLine(GeneralResource.STATICSYSWARNING);
            }

            // Version number text.     
            string Version = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
            // Version is the Description of the entry assembly's AssemblyDescriptionAttribute.
            // Indexing [0] throws if that attribute is absent.
            WriteFLine(string.Format(GeneralResource.RSCalcWithVer, Version));
            WriteFLine();

            // The no-result notice is always the last line of this sheet.
            WriteFLine(GeneralResource.RSNoResult, "Blue", true);       //"No result - calculation failed"

            // Closes the document so that sb.ToString() returns complete XAML for XamlReader.
            ExitFlowDocument();

            return sb.ToString();
        }
        /// <summary>
        /// Builds the detailed report synchronously on the calling thread. DetailReport(null) is
        /// called without checking the results. The XAML goes through the same paginate-and-write
        /// steps as the background variant. The returned XpsDocument is still open, and its path is
        /// in ReportFileName.
        /// </summary>
        public XpsDocument CreateXpsReport()
        {
            try
            {
                // With no position, null is returned before any temp file is created.
                if (pos2report == null) return null;

                // GetRandomFileName already contains a dot, so the final name looks like
                // "abc12345.xyz.xps" inside the temp folder.
                string filename = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();
                filename += ".xps";
                // The package is created read/write and is not closed here; the caller receives it
                // open.
                XpsDocument xpsDocument = new XpsDocument(filename, FileAccess.ReadWrite);
                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                string _string = DetailReport(null);
                StringReader stringReader = new StringReader(_string);
                XmlReader xmlReader = XmlReader.Create(stringReader);
                // The XAML root must be a FlowDocument, because the next step casts it to
                // IDocumentPaginatorSource to get a paginator.
                FlowDocument tmpDoc = XamlReader.Load(xmlReader) as FlowDocument;

                DocumentPaginator paginatiorSource =
                    (tmpDoc as IDocumentPaginatorSource).DocumentPaginator;

                //always A4-Size/72Dpi * 2 margin
                paginatiorSource = new DocumentPaginatorWrapper(paginatiorSource,
                    new Size(794, 1123), new Size(24, 24), Pos2Report, bMatList, PageStartNr, PageNrPrefix, PageNrSuffix, Showwatermaker);
                // The wrapper gets page size 794 x 1123 and margins 24 x 24 in WPF units of 1/96
                // inch (about 210 x 297 mm). It also gets the position, the material-list flag,
                // the page numbering settings and the watermark flag. Write runs the whole
                // pagination.
                writer.Write(paginatiorSource);
                // PageCount is read after Write, when pagination has already run through every
                // page.
                PageCount = paginatiorSource.PageCount;

                // ReportFileName lets callers find the temp file behind the returned document.
                ReportFileName = filename;
                return xpsDocument;
            }
            catch (Exception)
            {
                // throw; hands the exception to the caller with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Chooses between the fallback sheet and DetailReport(cs), builds the XAML string on the
        /// calling thread, then parses, paginates and writes it on the Dispatcher thread.
        /// Dispatcher.Invoke is synchronous, so the file and PageCount are complete when the method
        /// returns.
        /// </summary>
        public XpsDocument CreateXpsReportBackground(ICalculationService cs)
        {
            try
            {
                // With no position, null is returned before any temp file is created.
                if (pos2report == null) return null;

                string filename = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();
                filename += ".xps";
                XpsDocument xpsDocument = new XpsDocument(filename, FileAccess.ReadWrite);
                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                string _string = "";
                // The null test comes first, so the two Count reads only run when Results exists.
                // For example, three OBDETIA combinations but zero spacer-bolt combinations still
                // produce the no-result sheet.
                if (pos2report.Results == null || pos2report.Results.OBDETIALoadCombiList.Count == 0 || pos2report.Results.SpacerBoltLoadCombiList.Count == 0)
                    _string = getNoResultText();

                else
                    _string = DetailReport(cs);

                StringReader stringReader = new StringReader(_string);
                XmlReader xmlReader = XmlReader.Create(stringReader);
                // This empty document is replaced inside the dispatcher delegate by the parsed
                // one.
                FlowDocument tmpDoc = new FlowDocument();
                // XamlReader.Load creates WPF objects tied to the thread that builds them, so
                // loading, paginating and writing all happen inside this one Invoke. The XmlReader
                // created above is consumed there.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    tmpDoc = XamlReader.Load(xmlReader) as FlowDocument;

                    DocumentPaginator paginatiorSource =
                        (tmpDoc as IDocumentPaginatorSource).DocumentPaginator;

                    //always A4-Size/72Dpi * 2 margin
                    paginatiorSource = new DocumentPaginatorWrapper(paginatiorSource,
                        new Size(794, 1123), new Size(24, 24), Pos2Report, bMatList, PageStartNr, PageNrPrefix, PageNrSuffix, Showwatermaker);
                    writer.Write(paginatiorSource);
                    PageCount = paginatiorSource.PageCount;
                }));
                // Invoke has returned here, so the file has been written before its name is
                // published.
                ReportFileName = filename;
                return xpsDocument;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Loads OBDETIA-DTK.dat from the application base directory into DTKdata. It must run
        /// before getDataFromDTKdata, which dereferences DTKdata.
        /// </summary>
        public void InitDTKData()
        {
            try
            {
                CultureInfo ci = Thread.CurrentThread.CurrentCulture;
                // The thread culture is en-GB while the file loads. It is restored from ci once
                // XElement.Load succeeds.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                string s = AppDomain.CurrentDomain.BaseDirectory + "OBDETIA-DTK.dat";
                DTKdata = XElement.Load(s);
                Thread.CurrentThread.CurrentCulture = ci;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the "value" attribute of the element path sNode/sChild/sAtt, or sNode/sAtt when
        /// sChild is empty. An empty string comes back as soon as any step is missing. Element()
        /// takes only the first match by name. For example, with &lt;root&gt;&lt;A&gt;&lt;B
        /// value="5"/&gt;&lt;/A&gt;&lt;/root&gt;, the call ("A", "", "B") returns "5", and ("A",
        /// "X", "B") returns "".
        /// </summary>
        public string getDataFromDTKdata(string sNode, string sChild, string sAtt)
        {
            XElement node = DTKdata.Element(sNode);
            if (node == null) return "";
            // A non-empty sChild adds one more level between sNode and sAtt.
            if (sChild != "")
            {
                XElement child = node.Element(sChild);
                if (child == null) return "";
                XElement att = child.Element(sAtt);
                if (att == null) return "";
                XAttribute val = att.Attribute("value");
                if (val == null) return "";
                return val.Value;
            }
            else
            {
                XElement att = node.Element(sAtt);
                if (att == null) return "";
                XAttribute val = att.Attribute("value");
                if (val == null) return "";
                return val.Value;
            }

        }

        /// <summary>
        /// ResourceManager.GetString returns null for a key that has no entry in the resources.
        /// </summary>
        public string GetGeneralResourceString(string key)
        {

            return (GeneralResource.ResourceManager.GetString(key, GeneralResource.Culture));
        }

        /// <summary>
        /// Builds the detail-catalog table, with one row per catposDic entry: running number,
        /// detail key, product from modkey2ProduktDic, and position. If the first layout spans more
        /// than one page, the rows are re-measured and split into per-page chunks. Each chunk is
        /// then written as its own table with title and headings. Parsing, measuring and writing
        /// run inside one Dispatcher.Invoke.
        /// </summary>
        public XpsDocument CreateXpsDTKTableBakckground(Dictionary<string, string> catposDic, Dictionary<string, string> modkey2ProduktDic, string catalognr)
        {
            try
            {

                #region create temporary report file
                //nötig zur voraus berechnung der Seitenanzahl - muss gespeichert werden
                string filename = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();
                filename += ".xps";
                XpsDocument xpsDocument = new XpsDocument(filename, FileAccess.ReadWrite);
                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);

                #endregion

                string fdString = "";
                CultureInfo ci = CultureInfo.InvariantCulture;
                // Starts the catalog document in sb. The title paragraph and the table are
                // appended before the first layout.
                InitFlowDocument("Arial", "12", "700", "");
                string titleBG = "SkyBlue";
                string headerBG = "lightgray";
                string titlecolor = "Black";
                string headercolor = "Black";
                List<string> headersMat2 = new List<string>() { "Nr.", "Detail", GeneralResource.ArticleName, GeneralResource.Position };
                // One width per header, four in all, summing to 678.
                List<int> colWidth = new List<int>() { 50, 150, 230, 248 };
                List<List<string>> linesCat = new List<List<string>>();

                // The catalog heading sits in a 20-pt paragraph, inside a figure spanning the
                // content width.
                sb.Append("<Paragraph FontSize=\"20\">");
                sb.Append("<Figure HorizontalAnchor=\"ContentLeft\" VerticalAnchor=\"ContentTop\" Width=\"1Content\">");
                WriteFLine(MenuResource.DetailKatalog, "Black", true, "Center", "", false); //Detail-Katalog
                sb.Append("</Figure>");
                sb.Append("</Paragraph>");

                #region create OBDETIA material table from data
                // nCat ends at the row count plus one. The splitting logic below relies on nCat -
                // 1 being the number of data rows.
                int nCat = 1; //Index of row.


                // OBDETIA details are listed first and all other details after them, so the Nr. column
                // numbers OBDETIA details first. modkey2ProduktDic must contain every key in
                // catposDic, otherwise the indexer throws.
                var cataposDic = from p in catposDic
                                 where p.Key.StartsWith("DT-OBDETIA")
                                 select p;
                foreach (var item in cataposDic)
                {
                    List<string> lineCat = new List<string>();
                    lineCat.Add(nCat.ToString());
                    lineCat.Add(item.Key.ToString());               //DetailName
                    // The product name is looked up by the same detail key.
                    lineCat.Add(modkey2ProduktDic[item.Key].ToString());     //BaugruppenName

                    lineCat.Add(item.Value.ToString());              //Position
                    linesCat.Add(lineCat);

                    nCat = nCat + 1;
                }
                // This is the complement of the first query, so every entry appears exactly once.
                // Within each group, rows follow the dictionary's enumeration order.
                var cataposDic2 = from p in catposDic
                                  where !p.Key.StartsWith("DT-OBDETIA")
                                  select p;
                foreach (var item in cataposDic2)
                {
                    List<string> lineCat = new List<string>();
                    lineCat.Add(nCat.ToString());
                    lineCat.Add(item.Key.ToString());               //DetailName                    
                    lineCat.Add(modkey2ProduktDic[item.Key].ToString());     //BaugruppenName
                    lineCat.Add(item.Value.ToString());              //Position
                    linesCat.Add(lineCat);
                    nCat = nCat + 1;
                }
                // The catalog number becomes the table title.
                string sTitle = catalognr; //No.Nr. 
                // Material list
                if (linesCat.Count > 0)
                {
                    // With no entries at all, no table is written and the document holds only the
                    // heading.
                    WriteTableBlock(4, sTitle, headersMat2, linesCat, titleBG, headerBG,
                        titlecolor, headercolor, true, colWidth, null, "Center", "Left", "Center", null, null, false, "0,5");
                }


                // This first, complete layout is only measured to see whether the table overflows
                // one page.
                ExitFlowDocument();
                //create flowdocument
                fdString = sb.ToString();
                StringReader stringReader = new StringReader(fdString);
                XmlReader xmlReader = XmlReader.Create(stringReader);
                FlowDocument tmpDoc = new FlowDocument();
                this.Dispatcher.Invoke(new Action(() =>
                {
                    tmpDoc = XamlReader.Load(xmlReader) as FlowDocument;

                    DocumentPaginator paginatiorSource = (tmpDoc as IDocumentPaginatorSource).DocumentPaginator;
                    Size rp = new Size(794, 1123);
                    Size rm = new Size(24, 24);
                    // The paginator gets the content area: 794 - 2*24 = 746 wide and 1123 - 2*24 =
                    // 1075 high.
                    paginatiorSource.PageSize = new Size(rp.Width - rm.Width * 2, rp.Height - rm.Height * 2);
                    // lines4pages collects, per page, the child count of the table visual that
                    // ends that page, header rows included.
                    List<int> lines4pages = new List<int>();
                    ContainerVisual tableVisual;
                    ContainerVisual headerVisual;

                    int pagenr = 0;
                    // GetPage returns DocumentPage.Missing past the last page, so pagenr ends as
                    // the page count.
                    while (paginatiorSource.GetPage(pagenr) != DocumentPage.Missing)
                    {
                        pagenr = pagenr + 1;
                        if (PageEndsWithTable((paginatiorSource.GetPage(pagenr - 1)).Visual, out tableVisual, out headerVisual))
                        {
                            // Each child of the table visual is one row on that page, so this
                            // counts the rows placed there.
                            int lines4Page = VisualTreeHelper.GetChildrenCount(tableVisual);//including headerline
                            lines4pages.Add(lines4Page);
                        }
                    }
                    // A single-page result keeps the first layout. Its paginator, with the page
                    // size already set, goes straight to the wrapper below.
                    if (pagenr > 1)
                    {
                        #region build second page..n
                        if (linesCat.Count > 0)
                        {
                            int ni = 0;
                            // Only the first page's count is kept; the counts of later pages are
                            // measured again chunk by chunk below.
                            int line2page = lines4pages[0];
                            lines4pages.Clear();
                            lines4pages.Add(line2page);
                            // Each pass re-lays out only the rows that did not fit so far and
                            // measures how many of them land on the first page. line2page is the
                            // running count of data rows placed plus the two header rows of the
                            // first page, and the loop ends once the data rows placed reach the
                            // data row count, which is nCat - 1 because nCat starts at 1.
                            while (line2page - 2 < nCat - 1)
                            {
                                // ni points at the first data row not yet placed. For example, 30
                                // rows on page one means 28 data rows, so copying starts at index
                                // 28.
                                ni = line2page - 2;//reserve 2 lines for hader on next page. First line is header and second is a empty string line.
                                // save data for this page to memroy
                                List<List<string>> linesCatTemp = new List<List<string>>();
                                // All remaining rows are copied at once; the trial layout then
                                // shows how many of them fit on one page.
                                while (ni < nCat - 1)
                                {
                                    linesCatTemp.Add(linesCat[ni]);
                                    ni = ni + 1;
                                }
                                // The trial document holds only the table, without the catalog
                                // heading, as on the second and later pages.
                                InitFlowDocument("Arial", "12", "700", "");
                                WriteTableBlock(4, sTitle, headersMat2, linesCatTemp, titleBG, headerBG, titlecolor, headercolor, true, colWidth, null, "Center", "Left", "Center", null, null, false, "0,5");

                                linesCatTemp.Clear(); ;
                                ExitFlowDocument();
                                //create flowdocument
                                fdString = sb.ToString();
                                stringReader = new StringReader(fdString);
                                xmlReader = XmlReader.Create(stringReader);
                                tmpDoc = XamlReader.Load(xmlReader) as FlowDocument;

                                paginatiorSource = (tmpDoc as IDocumentPaginatorSource).DocumentPaginator;
                                paginatiorSource.PageSize = new Size(rp.Width - rm.Width * 2, rp.Height - rm.Height * 2);
                                // Only page 0 of each trial layout is measured. The next pass
                                // either finds GetPage(1) Missing or reaches pagenr 2 and breaks,
                                // so each pass adds one entry.
                                pagenr = 0;
                                int lineonPage = 0;
                                while (paginatiorSource.GetPage(pagenr) != DocumentPage.Missing)
                                {
                                    pagenr = pagenr + 1;
                                    if (pagenr == 2)
                                    { //only check next page to find out remaining lines
                                        break;                               //>2 pages are impossible
                                    }
                                    if (PageEndsWithTable((paginatiorSource.GetPage(pagenr - 1)).Visual, out tableVisual, out headerVisual)
                                        )
                                    {
                                        lineonPage = VisualTreeHelper.GetChildrenCount(tableVisual);//including headerline +spave line are rows in
                                        // line2page advances by the data rows on this page.
                                        // Example with 40 data rows: page one holds 30, so
                                        // line2page is 30. The trial then holds the remaining 12
                                        // plus 2 headers, which is 14. line2page becomes 30 + 14 -
                                        // 2 = 42, and 42 - 2 = 40 ends the loop.
                                        line2page = line2page + lineonPage - 2;
                                        lines4pages.Add(lineonPage);
                                    }
                                }
                            }
                            #region Build pages for table
                            // The final document restarts with the catalog heading. Each measured
                            // page then gets its own chunk table, with its own title and headings.
                            InitFlowDocument("Arial", "12", "700", "");
                            sb.Append("<Paragraph FontSize=\"20\">");
                            sb.Append("<Figure HorizontalAnchor=\"ContentLeft\" VerticalAnchor=\"ContentTop\" Width=\"1Content\">");
                            WriteFLine(MenuResource.DetailKatalog, "Black", true, "Center", "", false); //Detail-Katalog
                            sb.Append("</Figure>");
                            sb.Append("</Paragraph>");
                            // From here, line2page counts data rows only. With lines4pages [30,
                            // 14], the chunks are rows 0–27 and then rows 28–39.
                            ni = 0;
                            line2page = 0;
                            for (int i = 0; i < lines4pages.Count; i++)
                            {
                                line2page = line2page + lines4pages[i] - 2;
                                List<List<string>> linesCatTemp = new List<List<string>>();
                                while (ni < line2page)
                                {
                                    // This stops a chunk at the end of the list, even if the
                                    // measured count runs past it.
                                    if (ni >= linesCat.Count)
                                        break;
                                    linesCatTemp.Add(linesCat[ni]);
                                    ni = ni + 1;
                                }
                                // Each chunk table is wrapped in its own centred figure, inside a
                                // 12-pt paragraph.
                                sb.Append("<Paragraph FontSize=\"12\">");
                                sb.Append("<Figure HorizontalAnchor=\"ContentCenter\" VerticalAnchor=\"ContentTop\" Width=\"1Content\">");
                                WriteTableBlock(4, sTitle, headersMat2, linesCatTemp, titleBG, headerBG, titlecolor, headercolor, true, colWidth, null, "Center", "Left", "Center", null, null, false, "0,5");
                                linesCatTemp.Clear();
                                sb.Append("</Figure>");
                                sb.Append("</Paragraph>");
                            }
                            #endregion
                        }
                        #endregion
                        // The final XAML is parsed again, and its paginator replaces the trial
                        // one. Its page size is not set here; the wrapper below receives the page
                        // and margin sizes.
                        ExitFlowDocument();
                        // The rows are no longer needed; sb already holds them as XAML.
                        linesCat.Clear();
                        //create flowdocument
                        fdString = sb.ToString();
                        stringReader = new StringReader(fdString);
                        xmlReader = XmlReader.Create(stringReader);
                        tmpDoc = XamlReader.Load(xmlReader) as FlowDocument;
                        paginatiorSource =
                        (tmpDoc as IDocumentPaginatorSource).DocumentPaginator;
                    }

                    //always A4-Size/72Dpi * 2 margin
                    paginatiorSource = new DocumentPaginatorWrapper(paginatiorSource,
                        new Size(794, 1123), new Size(24, 24), Pos2Report, false, PageStartNr, PageNrPrefix, PageNrSuffix, Showwatermaker);
                    writer.Write(paginatiorSource);
                    // PageCount is read after Write has paginated the final document.
                    PageCount = paginatiorSource.PageCount;
                }));

                // The file is complete at this point, because the Invoke above has returned.
                ReportFileName = filename;
                #endregion
                return xpsDocument;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Check whether page contains (as expected) a part of a table or not
        /// </summary>
        private bool PageEndsWithTable(DependencyObject element, out ContainerVisual tableVisual, out ContainerVisual headerVisual)
        {
            tableVisual = null;
            headerVisual = null;

            // A row is recognised by its runtime type name. Its parent is taken as the table, and
            // the parent's first child as the header row.
            if (element.GetType().Name == "RowVisual")
            {
                tableVisual = (ContainerVisual)VisualTreeHelper.GetParent(element);
                headerVisual = (ContainerVisual)VisualTreeHelper.GetChild(tableVisual, 0);
                return true;
            }
            int childCount = VisualTreeHelper.GetChildrenCount(element);
            // Only the exact type ContainerVisual gets the full backward search. For example, if
            // its last child is a footer without rows, the search falls back to the earlier
            // children.
            if (element.GetType() == typeof(ContainerVisual))
            {
                for (int childIndex = childCount - 1; childIndex >= 0; childIndex--)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(element, childIndex);
                    if (PageEndsWithTable(child, out tableVisual, out headerVisual))
                    {
                        return true;
                    }
                }
            }
            else if (childCount > 0)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, childCount - 1);
                if (PageEndsWithTable(child, out tableVisual, out headerVisual))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a one-detail sheet with a title line and the catalog number, an optional fixed
        /// product line, and the detail image. The tables follow, for whichever anchor or spacer
        /// bolt's DTKey matches DTKatVollName. The Add...Tables helpers append them to sb. Parsing
        /// and writing then run through Dispatcher.Invoke as in the other background reports.
        /// </summary>
        public XpsDocument CreateXpsDTKBakckground(string dtcatname, string imagePath, string catalognr, IPosition pos, string DTKatVollName, string DTProductName)
        {
            try
            {
                #region create temporary report file
                //needed to precalculat pagenumbers - has to be saved
                string filename = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();
                filename += ".xps";
                XpsDocument xpsDocument = new XpsDocument(filename, FileAccess.ReadWrite);
                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);

                #endregion

                string fdString = "";
                CultureInfo ci = CultureInfo.InvariantCulture;
                // This sheet starts with different layout arguments from the catalog table.
                InitFlowDocument("Arial", "12", "330", "0");

                #region create Tables
                string sTitle = catalognr;
                string sText = "";



                // An empty line comes first, so the title line follows below it.
                WriteFLine("", "Black", false, "Left", "1", false);
                // Title and catalog designation.               
                sb.Append("<Paragraph  FontSize=\"2\" TextAlignment=\"Left\">");
                // The detail name is written in 20 pt, followed by the catalog number in 12 pt in
                // parentheses. Both are inserted without escaping.
                sb.Append(string.Format("<Span Foreground=\"{0}\" FontSize=\"{1}\">", "Black", "20"));
                sb.Append(dtcatname);
                sb.Append("</Span>");
                sb.Append(string.Format("<Span Foreground=\"{0}\" FontSize=\"{1}\">", "Black", "12"));
                sb.Append(" (" + sTitle + ")");
                sb.Append("</Span>");

                sb.Append("</Paragraph>");
                #region for detail HFV(Protection disc) the text is fixed to MMF-11+ LD on site, no optional selection
                // The product line is added only when the image path contains "DT-NA.jpg". It
                // reads "<type label>: <product> + <fix label>(<on-site label>)".
                if (imagePath.Contains("DT-NA.jpg"))
                {
                    sText = string.Format("{0}: {1} + {2}({3})", GeneralResource.HAType_SC, DTProductName, GeneralResource.Fix2Label, GeneralResource.LDOnSite);
                    WriteFLine(sText, "Blue", true);
                }
                #endregion

                #region create detail image
                sb.Append("<Paragraph FontSize=\"2\">");
                sb.Append("<Figure HorizontalAnchor=\"ContentLeft\" Height=\"610\" Width=\"1Content\">");
                sb.Append("<Paragraph  FontSize=\"2\">");
                sb.Append("<InlineUIContainer>");
                // Both images are 700 wide. DT-HFV images are 590 tall and all others 600 tall,
                // inside a figure 610 tall.
                if (dtcatname.StartsWith("DT-HFV"))  //protection discs
                    sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Center\" Margin=\"10\"/>", imagePath, 700, 590));
                else
                    sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Center\" Margin=\"10\"/>", imagePath, 700, 600));
                sb.Append("</InlineUIContainer>");
                sb.Append("</Paragraph>");

                sb.Append("</Figure>");
                sb.Append("</Paragraph>");
                #endregion
                // The Detail   



                if (dtcatname.StartsWith("DT-OBDETIA"))
                {
                    // The key is computed from sb_f in millimetres, the same length passed to the
                    // table builders.
                    string DTc = pos.FPAnchorL.DTKey(pos.Geometry.sb_f[Linear.mm]); ;
                    // The left OBDETIA anchor is used when its key matches. Otherwise the right anchor
                    // is used without checking its key.
                    if (DTKatVollName == DTc)
                    {
                        // Only the DT-OBDETIA-3 and DT-OBDETIA-5 prefixes add tables; any other
                        // OBDETIA prefix adds none.
                        if (dtcatname.StartsWith("DT-OBDETIA-3"))
                            AddOBDETIA3Tables(pos.FPAnchorL, pos.Geometry.sb_f[Linear.mm]);
                        else if (dtcatname.StartsWith("DT-OBDETIA-5"))
                            AddOBDETIA5Tables(pos.FPAnchorL, pos.Geometry.sb_f[Linear.mm]);
                    }
                    else
                    {
                        if (dtcatname.StartsWith("DT-OBDETIA-3"))
                            AddOBDETIA3Tables(pos.FPAnchorR, pos.Geometry.sb_f[Linear.mm]);
                        else if (dtcatname.StartsWith("DT-OBDETIA-5"))
                            AddOBDETIA5Tables(pos.FPAnchorR, pos.Geometry.sb_f[Linear.mm]);
                    }
                }

                #endregion
                #region also for DS and HFV, create the tables for specific type
                else
                {
                    // All four bolt keys are computed first, from the same sb_f in millimetres.
                    string DTSimgL = pos.SpacerBoltTL.DTKey(pos.Geometry.sb_f[Linear.mm]);
                    string DTSimgR = pos.SpacerBoltTR.DTKey(pos.Geometry.sb_f[Linear.mm]);
                    string DTSimgUL = pos.SpacerBoltBL.DTKey(pos.Geometry.sb_f[Linear.mm]);
                    string DTSimgUR = pos.SpacerBoltBR.DTKey(pos.Geometry.sb_f[Linear.mm]);
                    // The first bolt whose key matches wins, checked in the order TL, TR, BL, BR.
                    // If none matches, no table is added, and prefixes other than DT-DS and DT-HFV
                    // add none either.
                    if (dtcatname.StartsWith("DT-DS"))
                    {
                        if (DTKatVollName == DTSimgL)
                            AddDSTables(pos.SpacerBoltTL, pos.Geometry.sb_f[Linear.mm]);
                        else if (DTKatVollName == DTSimgR)
                            AddDSTables(pos.SpacerBoltTR, pos.Geometry.sb_f[Linear.mm]);
                        else if (DTKatVollName == DTSimgUL)
                            AddDSTables(pos.SpacerBoltBL, pos.Geometry.sb_f[Linear.mm]);
                        else if (DTKatVollName == DTSimgUR)
                            AddDSTables(pos.SpacerBoltBR, pos.Geometry.sb_f[Linear.mm]);
                    }
                    else if (dtcatname.StartsWith("DT-HFV")) //Schutzscheibenstütze
                    {
                        if (DTKatVollName == DTSimgL)
                            AddHFVTables(pos.SpacerBoltTL, pos.Geometry.sb_f[Linear.mm]);
                        else if (DTKatVollName == DTSimgR)
                            AddHFVTables(pos.SpacerBoltTR, pos.Geometry.sb_f[Linear.mm]);
                        else if (DTKatVollName == DTSimgUL)
                            AddHFVTables(pos.SpacerBoltBL, pos.Geometry.sb_f[Linear.mm]);
                        else if (DTKatVollName == DTSimgUR)
                            AddHFVTables(pos.SpacerBoltBR, pos.Geometry.sb_f[Linear.mm]);
                    }
                }
                #endregion
                // Closes the document; the string is then parsed and written on the Dispatcher
                // thread.
                ExitFlowDocument();
                //create flowdocument
                fdString = sb.ToString();
                StringReader stringReader = new StringReader(fdString);
                XmlReader xmlReader = XmlReader.Create(stringReader);
                FlowDocument tmpDoc = new FlowDocument();
                this.Dispatcher.Invoke(new Action(() =>
                {
                    tmpDoc = XamlReader.Load(xmlReader) as FlowDocument;

                    DocumentPaginator paginatiorSource =
                        (tmpDoc as IDocumentPaginatorSource).DocumentPaginator;

                    //always A4-Size/72Dpi * 2 margin
                    paginatiorSource = new DocumentPaginatorWrapper(paginatiorSource,
                        new Size(794, 1123), new Size(24, 24), Pos2Report, false, PageStartNr, PageNrPrefix, PageNrSuffix, Showwatermaker);
                    // Write paginates through the wrapper, with the same A4 sizes and numbering
                    // settings as the position reports.
                    writer.Write(paginatiorSource);
                    PageCount = paginatiorSource.PageCount;
                }));
                // The file is complete here, because the Invoke above has returned.
                ReportFileName = filename;
                return xpsDocument;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
