/*
 * Turns one calculated position, pos2report, into a single FlowDocument XAML report string.
 * DetailReport reads geometry, material, loads, anchors and results from that position and writes
 * them through the writer helpers WriteFLine, WriteFTextBlock and WriteTableBlock, in one fixed
 * sequence from top to bottom. Class flags choose the optional parts: detailreport adds proof text
 * from ProofDetailsViewModel, IsPlusVersionEnabled adds an extra anchor row, bMatList adds a bill
 * of materials built from BomData, and bElementPlan adds the element plan on its own page. Most
 * tables are collected row by row in one shared list, which is written and then cleared before the
 * next table begins.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using OBDETIA.Contracts;
using OBDETIA.ViewModel.Resources;
using SellaVia.Measurement;

namespace OBDETIA.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Builds the detailed calculation report as one FlowDocument XAML string in the shared
        /// builder sb. Sections are written in a fixed order: figure, approval, logos, warnings,
        /// remark, input data, design code, input tables, anchor choice, hints, load cases, fixing
        /// loads, proof text, bill of materials, element plan. Later tables reuse the loadState
        /// list, so each block must be written and cleared before the next one starts. cs is handed
        /// only to the proof-details view model.
        /// </summary>
        public string DetailReport(ICalculationService cs = null)
        {
            #region -- DetailReport --

            // Every step runs inside this try block. An exception from parsing the canvas, reading
            // the position or formatting a value ends the method through the catch at the bottom,
            // and the caller gets no string.
            try
            {
                // With no position or no results there is nothing to report, so an empty string is
                // returned rather than a half-built document.
                if (pos2report == null) return string.Empty;

                // The local results serves only this null check. All later reads go through
                // pos2report.Results again rather than through this variable.
                IResults results = pos2report.Results;
                if (results == null) return string.Empty;

                CultureInfo ci = CultureInfo.InvariantCulture;

                // The document must be opened here, before anything is appended to sb;
                // ExitFlowDocument near the end closes it.
                InitFlowDocument("Arial", "12", "330", "");

                // The canvas markup is parsed only to read its Height attribute, which sizes the
                // figure. The raw string is then embedded as is. A canvas that is not well-formed
                // XML or has no Height attribute throws here, before any content is written.
                TextReader tr = new StringReader(pos2report.Geometry.XCanvas);
                XElement x = XElement.Load(tr);
                // The reader is closed as soon as the element has loaded. Only x is used
                // afterwards, and only to read the height.
                tr.Close();

                // The attribute text is copied verbatim into the Figure's Height, so the figure
                // takes whatever number notation the canvas itself uses. Example: a canvas with
                // Height="420" gives a figure with Height="420".
                String strHigh = x.Attribute("Height").Value;
                // In a WPF FlowDocument a Figure is an anchored inline element, so it sits inside
                // an outer Paragraph. The canvas markup then goes into an inner Paragraph within
                // the figure. Width "1Content" makes the figure span one full content width.
                sb.Append("<Paragraph>");
                sb.Append(String.Format("<Figure HorizontalAnchor=\"ContentLeft\" VerticalAnchor=\"ContentTop\" Height=\"{0}\" Width=\"1Content\">", strHigh));
                sb.Append("<Paragraph>");
                // The canvas markup is inserted as received, without escaping. It has just been
                // parsed as XML, so its tags are balanced within the surrounding markup.
                sb.Append(pos2report.Geometry.XCanvas);
                sb.Append("</Paragraph>");
                sb.Append("</Figure>");
                sb.Append("</Paragraph>");

                // SL30 panels name an extra approval number after the standard one.
                if (pos2report.IsSL30ToUse)
                    WriteFLine(GeneralResource.RSApprovalNo + " + Z-21.8-2067", "black", true);
                else
                    WriteFLine(GeneralResource.RSApprovalNo, "black", true);

                // The qualification line uses the longer WriteFLine overload, which also takes an
                // alignment and further flags, unlike the approval line written just before it.
                WriteFLine(GeneralResource.RSQuali, "Black", false, "Left", "", true);

                // A two-column table with two widths of 150 places the two logos side by side in a
                // single row. Its row group holds only that one row.
                sb.Append("<Table>");
                sb.Append("<Table.Columns>");
                sb.Append("<TableColumn Width=\"150\"/>");
                sb.Append("<TableColumn Width=\"150\"/>");
                sb.Append("</Table.Columns>");
                sb.Append("<TableRowGroup>");

                sb.Append("<TableRow>");
                sb.Append("<TableCell>");
                // Pack URIs of the form application:,,,/Assembly;component/path point at image
                // resources compiled into the OBDETIA.Windows assembly. The logos therefore appear
                // only where that assembly and these resource paths are available when the markup
                // is loaded.
                string imgstr = "pack://application:,,,/OBDETIA.Windows;component/Images/Dalnono.png";
                sb.Append("<BlockUIContainer>");
                // An Image is a UIElement and a TableCell holds only blocks, so each image is
                // wrapped in a BlockUIContainer. Both logos are drawn 135 by 50 with a margin of
                // 10, left aligned and vertically centred in their cell.
                sb.Append(String.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\" VerticalAlignment=\"Center\" Margin=\"10\"/>", imgstr, 135, 50));
                sb.Append("</BlockUIContainer>");
                sb.Append("</TableCell>");
                sb.Append("<TableCell>");
                // The second logo depends on the SL30 choice. The first logo is always the same.
                imgstr = pos2report.IsSL30ToUse ? "pack://application:,,,/OBDETIA.Windows;component/Images/TP-FB15-SL30.png" : "pack://application:,,,/OBDETIA.Windows;component/Images/CE-TP-FB15.png";
                sb.Append("<BlockUIContainer>");
                sb.Append(String.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Left\"  VerticalAlignment=\"Center\" Margin=\"10\"/>", imgstr, 135, 50));
                sb.Append("</BlockUIContainer>");
                sb.Append("</TableCell>");
                sb.Append("</TableRow>");

                sb.Append("</TableRowGroup>");
                sb.Append("</Table>");

                string strPrSt = "";

                #region -- Proof Details --

                // Proof text is built here but appended only near the end (sb.Append(strPrSt)), so
                // it follows all the tables. When detailreport is off it stays empty and nothing
                // is added.
                if (detailreport) // show proof details
                {
                    // A new ProofDetailsViewModel is built from the same position on each call. cs
                    // is passed on as received, so it is null whenever the caller relied on the
                    // default argument.
                    ProofDetailsViewModel pdvm = new ProofDetailsViewModel(pos2report, cs);
                    strPrSt = pdvm.getProofText();
                }

                #endregion

                #region -- calculation Message --

                // Warnings go to the error block at the top. All other message types are kept for
                // the general info block further down. Messages are escaped for XAML because they
                // are inserted into markup.
                List<string> warnL = new List<string>();
                // The capacity of 1 is only an initial size. The list grows as messages arrive,
                // and later two general texts are inserted at its front.
                List<string> infoL = new List<string>(1);
                // The loop walks MessageList by index from the first entry, so messages keep their
                // original order inside warnL and inside infoL.
                for (int j = 0; j < pos2report.Results.MessageList.Count; j++)
                {
                    if (pos2report.Results.MessageList[j].Type == EValidationMessageType.Warning)
                    {
                        // Escaping happens once, here. From then on warnL and infoL hold text that
                        // is ready to insert, and later code passes them on without further
                        // treatment.
                        warnL.Add(ReplaceXAMLSigns(pos2report.Results.MessageList[j].Message));
                    }
                    else infoL.Add(ReplaceXAMLSigns(pos2report.Results.MessageList[j].Message));
                }

                // A zero anchor angle or a zero design resistance on any horizontal anchor counts
                // as a failed proof, even when the calculation raised no warning. In that case the
                // red line is shown without an error list.
                if ((warnL.Count > 0 || pos2report.FPAnchorL.Alpha == 0 ||
                    pos2report.FPAnchorR.Alpha == 0 ||
                    pos2report.SpacerBoltTL.Frd[Pointload.kN] == 0 ||
                    pos2report.SpacerBoltTR.Frd[Pointload.kN] == 0 ||
                    pos2report.SpacerBoltBL.Frd[Pointload.kN] == 0 ||
                    pos2report.SpacerBoltBR.Frd[Pointload.kN] == 0))
                {
                    // The red line is written before the remark and the input data, so it appears
                    // directly under the logos at the top of the report.
                    WriteFLine(GeneralResource.NotAllSingleProofsAreSuccessful, "Red", true);
                    if (warnL.Count > 0) WriteFTextBlock(GeneralResource.Errors, warnL, false);
                }

                #endregion
                #region -- remark --

                // An empty remark writes no block at all.
                if (pos2report.Common.Remark != "")
                {
                    // The test compares with "" only, so a remark that is null also passes it and
                    // is handed on to ReplaceXAMLSigns.
                    string strTitle = GeneralResource.Remark;
                    List<string> remarkList = new List<string>();
                    // WriteFTextBlock takes a list of lines, so the single remark is wrapped in a
                    // one-entry list before the block is written.
                    remarkList.Add(ReplaceXAMLSigns(pos2report.Common.Remark));
                    WriteFTextBlock(strTitle, remarkList, false);
                }

                #endregion // remark

                #region -- General Input Data --

                // The SL30 branch replaces concrete cover and steel reinforcement with the grid
                // description and a fixed bending tensile strength. Reinforcement code 1 means
                // single layer and 2 means three layer; any other value reads as none. The grid
                // name is appended in every case.
                if (pos2report.IsSL30ToUse)
                {
                    string r0 = GeneralResource.None;
                    if (pos2report.Material.Reinforcement == 1) r0 = GeneralResource.SingleLayer;
                    else if (pos2report.Material.Reinforcement == 2) r0 = GeneralResource.ThreeLayer;
                    r0 += "(solidian GRID Q121/Q121-AAE-38)";
                    // The SL30 geometry lines match the ordinary branch line for line. Only the
                    // material lines after the first blank entry differ.
                    string st0 = GeneralResource.RSLoadandGeometry;
                    List<string> list0 = new List<string>();
                    // Each size is read through its cm indexer to match the cm label.
                    // String.Format is called without a provider, so decimal separators follow the
                    // current culture. Example: l = 250.5 prints as "l = 250.5 cm" under an
                    // English culture.
                    list0.Add(String.Format("{0} l = {1} cm", GeneralResource.RSLength, pos2report.Geometry.sb_l[Linear.cm]));
                    list0.Add(String.Format("{0} h = {1} cm", GeneralResource.RSHeight, pos2report.Geometry.sb_h[Linear.cm]));
                    list0.Add(String.Format("{0} f = {1} cm", GeneralResource.RSThick, pos2report.Geometry.sb_f[Linear.cm]));
                    list0.Add(String.Format("{0} b = {1} cm", GeneralResource.RSCavity, pos2report.Geometry.sb_b[Linear.cm]));
                    // The gravity coordinates use the 0.0 pattern and are rounded to one decimal,
                    // while the sizes above print with default formatting. Example: Xs = 124.96 cm
                    // prints as 125.0 cm.
                    list0.Add(String.Format("{0}: Xs= {1:0.0} cm, Ys = {2:0.0} cm, Zs = {3:0.0} cm", GeneralResource.RSGravity, pos2report.Geometry.gravityX[Linear.cm], pos2report.Geometry.gravityY[Linear.cm], pos2report.Geometry.gravityZ[Linear.cm]));
                    // SpecWeight is printed without a unit indexer, so the stored number is shown
                    // as is next to the kN/m³ label.
                    list0.Add(String.Format("{0} = {1} kN/m³", GeneralResource.RSSpecW, pos2report.Material.SpecWeight));
                    // Empty strings act as blank spacer lines inside the text block.
                    list0.Add("");
                    // In this branch the concrete line names the concrete class and the grain size
                    // resource. The concrete cover c is not printed.
                    list0.Add(String.Format("{0}: {1}, {2}", GeneralResource.RSConcreteStrength, pos2report.Material.Concrete, GeneralResource.GrainSize8));
                    list0.Add(String.Format("{0} ≥ 6.4 N/mm²", GeneralResource.BendingTensileStrength));
                    list0.Add(String.Format("{0}: {1}", GeneralResource.ConcreteCondition, GeneralResource.ConcreteCracked));
                    list0.Add("");
                    list0.Add(GeneralResource.RSWindLoad);
                    // The subscript indices come from resources at {2} and {3}. The two load
                    // values at {0} and {1} are rounded to two decimals. Example: Wd = 0.5 and Ws
                    // = 0.8 kN/m² print as 0.50 and 0.80 kN/m².
                    list0.Add(String.Format("w<Run Typography.Variants=\"Subscript\">{2}</Run> = {0:0.00} kN/m², w<Run Typography.Variants=\"Subscript\">{3}</Run> = {1:0.00} kN/m²", pos2report.Loads.Windload.Wd[Distributedload.kN_m2], pos2report.Loads.Windload.Ws[Distributedload.kN_m2], GeneralResource.wd_index, GeneralResource.ws_index));
                    // This block is written with the false flag, as are the remark and error
                    // blocks. The design code block and the general info block pass true.
                    WriteFTextBlock(st0, list0, false);
                }
                else
                {
                    // Apart from the material lines, this branch builds the same list as the SL30
                    // branch. A change to a geometry or wind line therefore has to be made in both
                    // places to keep the two reports aligned.
                    string st0 = GeneralResource.RSLoadandGeometry;
                    List<string> list0 = new List<string>();
                    list0.Add(String.Format("{0} l = {1} cm", GeneralResource.RSLength, pos2report.Geometry.sb_l[Linear.cm]));
                    list0.Add(String.Format("{0} h = {1} cm", GeneralResource.RSHeight, pos2report.Geometry.sb_h[Linear.cm]));
                    list0.Add(String.Format("{0} f = {1} cm", GeneralResource.RSThick, pos2report.Geometry.sb_f[Linear.cm]));
                    list0.Add(String.Format("{0} b = {1} cm", GeneralResource.RSCavity, pos2report.Geometry.sb_b[Linear.cm]));
                    list0.Add(String.Format("{0}: Xs= {1:0.0} cm, Ys = {2:0.0} cm, Zs = {3:0.0} cm", GeneralResource.RSGravity, pos2report.Geometry.gravityX[Linear.cm], pos2report.Geometry.gravityY[Linear.cm], pos2report.Geometry.gravityZ[Linear.cm]));
                    list0.Add(String.Format("{0} = {1} kN/m³", GeneralResource.RSSpecW, pos2report.Material.SpecWeight));
                    list0.Add("");
                    // Here the concrete cover c is printed in cm after the concrete class, which
                    // the SL30 branch leaves out.
                    list0.Add(String.Format("{0}: {1}, c={2} cm", GeneralResource.RSConcreteStrength, pos2report.Material.Concrete, pos2report.Geometry.sb_c[Linear.cm]));
                    // Reinforcement is printed as a number with two decimals and ReinforcementD
                    // with one, both through ToString with the current culture. Example: 1.5 and 8
                    // print as 1.50 and 8.0.
                    list0.Add(String.Format("{0}: {1}, {2}: {3}", GeneralResource.ConcretReinforce, pos2report.Material.Reinforcement.ToString("0.00"), GeneralResource.ConcretReinforceD, pos2report.Material.ReinforcementD.ToString("0.0")));
                    list0.Add(String.Format("{0}: {1}", GeneralResource.ConcreteCondition, GeneralResource.ConcreteCracked));
                    // The component B concrete line is added only when at least one load-bearing
                    // anchor is OBDETIA_Z86. For other anchors the list gets a null entry at this
                    // position instead.
                    list0.Add((pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_Z86 || pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_Z86) ? GeneralResource.RSConcreteStrength + " (" + GeneralResource.ComponentB + "): ≥ C30/37" : null);
                    list0.Add("");
                    list0.Add(GeneralResource.RSWindLoad);
                    list0.Add(String.Format("w<Run Typography.Variants=\"Subscript\">{2}</Run> = {0:0.00} kN/m², w<Run Typography.Variants=\"Subscript\">{3}</Run> = {1:0.00} kN/m²", pos2report.Loads.Windload.Wd[Distributedload.kN_m2], pos2report.Loads.Windload.Ws[Distributedload.kN_m2], GeneralResource.wd_index, GeneralResource.ws_index));
                    WriteFTextBlock(st0, list0, false);
                }

                #endregion // general input data

                #region -- general --

                // st and list are reassigned later for the static load case block. In this first
                // use they hold only the design code title and its single line.
                string st = GeneralResource.StaticSystem; // "Used design code:";
                List<string> list = new List<string>();
                // The design code text is looked up through the design code service for the code
                // stored on the position.
                list.Add(String.Format("{0}", ImageTextObjectProviderFactory.getDesignCodeString(DesignCodeService[pos2report.Common.DesignCode])));
                WriteFTextBlock(st, list, true);

                // This design code gets an extra static-system warning line.
                if (pos2report.Common.DesignCode == EDesignCode.ZulAlt)
                {
                    WriteFLine(GeneralResource.STATICSYSWARNING);
                }
                #region -- Application name and Version --

                // The application name is read from the description attribute of the entry
                // assembly. The [0] index assumes that attribute is present; without it the call
                // throws.
                string appName = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;

                // RSCalcWithVer serves as a format string with the application name at {0}. Stray
                // braces in the resource text would make String.Format throw a FormatException,
                // and a resource without {0} would leave the name out.
                WriteFLine(String.Format(GeneralResource.RSCalcWithVer, appName));

                #endregion

                #endregion // general

                #region -- tables --

                // These style values go unchanged to every table below. strDesc is reassigned to
                // each table's title just before that table is written, so its first empty value
                // is overwritten at once.
                string strDesc = "";
                string color = "lightgray";
                string rowColBackColor = "Black";
                string rowColForeColor = "Black";
                strDesc = GeneralResource.Opening_label;

                // The header cells use <LineBreak/> so that each unit appears under its symbol.
                // The eight entries match the 8 passed with this table.
                List<String> open1 = new List<string>();
                {
                    open1.Add(GeneralResource.RSNr);
                    open1.Add("X<LineBreak/>[cm]");
                    open1.Add("Y<LineBreak/>[cm]");
                    open1.Add("B<LineBreak/>[cm]");
                    open1.Add("H<LineBreak/>[cm]");
                    open1.Add("g<LineBreak/>[kN/m²]");
                    open1.Add("G<LineBreak/>[kN]");
                    open1.Add(GeneralResource.Wind);
                }

                // The header row is the first entry, so data rows sit at index 1 onward in openl,
                // which is also the number printed in their first cell.
                List<List<string>> openl = new List<List<string>>();
                openl.Add(open1);
                // Row numbers start at 1. The wind column shows a check mark for openings whose
                // area counts toward the wind area (see AWind below).
                for (int i = 0; i < pos2report.OpeningList.Count; i++)
                {
                    List<String> open0 = new List<String>();
                    // Sizes use the 0.0 pattern and weights 0.00, all formatted with the current
                    // culture. Example: an opening at x = 45 cm prints as 45.0.
                    open0.Add((i + 1).ToString());
                    open0.Add(pos2report.OpeningList[i].x[Linear.cm].ToString("0.0"));
                    open0.Add(pos2report.OpeningList[i].y[Linear.cm].ToString("0.0"));
                    open0.Add(pos2report.OpeningList[i].b[Linear.cm].ToString("0.0"));
                    open0.Add(pos2report.OpeningList[i].h[Linear.cm].ToString("0.0"));
                    // The specific weight is read in kN/m² and the weight in kN, matching the
                    // units in the g and G headers.
                    open0.Add(pos2report.OpeningList[i].specificweight[Distributedload.kN_m2].ToString("0.00"));
                    open0.Add(pos2report.OpeningList[i].weight[Pointload.kN].ToString("0.00"));
                    // bWindload decides both this check mark and whether the opening's area is
                    // added to AWind later, so the column shows exactly which openings the wind
                    // forces include.
                    open0.Add(pos2report.OpeningList[i].bWindload? "✓": "-"); 
                    openl.Add(open0);
                }
                List<int> op = new List<int>();
                {
                    op.Add(20);
                    op.Add(0);
                    op.Add(0);
                    op.Add(0);
                    op.Add(0);
                    op.Add(0);
                    op.Add(0);
                    op.Add(0);
                    op.Add(0);
                }
                // The table is written only when at least one opening exists. The header row alone
                // keeps the count at 1.
                if (openl.Count > 1) WriteTableBlock(8, strDesc, null, openl, null, null, rowColBackColor, rowColForeColor, false, op, null);

                // The strengthening table follows the same pattern with nine columns, and the 9
                // passed to WriteTableBlock matches its nine header cells.
                strDesc = GeneralResource.Strengthening_label;

                List<String> stren1 = new List<String>();
                {
                    stren1.Add(GeneralResource.RSNr);
                    stren1.Add(GeneralResource.BaseSide);
                    stren1.Add("X<LineBreak/>[cm]");
                    stren1.Add("Y<LineBreak/>[cm]");
                    stren1.Add("B<LineBreak/>[cm]");
                    stren1.Add("H<LineBreak/>[cm]");
                    stren1.Add("D<LineBreak/>[cm]");
                    // The gamma column header combines SymbolCodes.gamma with the kN/m³ unit on a
                    // second line.
                    stren1.Add(SymbolCodes.gamma+"<LineBreak/>[kN/m³]");
                    stren1.Add("G<LineBreak/>[kN]");
                }

                List<List<string>> strenl = new List<List<string>>();
                strenl.Add(stren1);
                // Rows are numbered from 1 in the order StrentheningList holds them. No sorting or
                // filtering happens here.
                for (int i = 0; i < pos2report.StrentheningList.Count; i++)
                {
                    List<String> stren0 = new List<String>();
                    stren0.Add((i + 1).ToString());
                    // BackSide prints the back-side label. Any other refSide value prints the
                    // front-side label.
                    stren0.Add(pos2report.StrentheningList[i].refSide == EBaseSide.BackSide ? GeneralResource.BackSide : GeneralResource.FrontSide);
                    stren0.Add(pos2report.StrentheningList[i].x[Linear.cm].ToString("0.0"));
                    stren0.Add(pos2report.StrentheningList[i].y[Linear.cm].ToString("0.0"));
                    stren0.Add(pos2report.StrentheningList[i].b[Linear.cm].ToString("0.0"));
                    stren0.Add(pos2report.StrentheningList[i].h[Linear.cm].ToString("0.0"));
                    stren0.Add(pos2report.StrentheningList[i].d[Linear.cm].ToString("0.0"));
                    // specificweight is formatted directly with 0.00 and no unit indexer, unlike
                    // the specific weight of the openings.
                    stren0.Add(pos2report.StrentheningList[i].specificweight.ToString("0.00"));
                    stren0.Add(pos2report.StrentheningList[i].weight[Pointload.kN].ToString("0.00"));
                    strenl.Add(stren0);
                }
                // The widths pair up with the nine headers: 20 for the number, 35 for the side, 50
                // for the gamma column and 0 for all others.
                List<int> stw = new List<int>();
                {
                    stw.Add(20);
                    stw.Add(35);
                    stw.Add(0);
                    stw.Add(0);
                    stw.Add(0);
                    stw.Add(0);
                    stw.Add(0);
                    stw.Add(50);
                    stw.Add(0);
                }
                // Same rule as for openings: a header-only list writes no table.
                if (strenl.Count > 1) WriteTableBlock(9, strDesc, null, strenl, null, null, rowColBackColor, rowColForeColor, false, stw, null);

                // The asterisk in the title pairs with the footnote that starts with * and is
                // written right after this table.
                strDesc = GeneralResource.RSDowelLoad + "*";

                List<String> dow1 = new List<String>();
                {
                    // The header has three cells, the load case caption and one cell for each
                    // fixing, so this table is written with 3 columns.
                    dow1.Add(GeneralResource.RSLoadCase + " [kN]");
                    // The left fixing X is taken as stored, while the right one is shown as panel
                    // length minus its stored x. Example: l = 300 cm and x = 25 cm give X = 275
                    // cm.
                    dow1.Add(GeneralResource.Left_Label + " (X = " + pos2report.Loads.DowelFixing_1[0].x[Linear.cm].ToString() + "cm)");
                    dow1.Add(GeneralResource.Right_Label + " (X = " + (pos2report.Geometry.sb_l[Linear.cm] - pos2report.Loads.DowelFixing_2[0].x[Linear.cm]).ToString() + "cm)");
                }

                // DowelFixing_1 and DowelFixing_2 are read at indices 0, 1 and 2 with no count
                // check, so both must hold at least three entries when the report is built.
                List<List<string>> dowl = new List<List<string>>();
                dowl.Add(dow1);
                // Index 0 of each dowel fixing list is the dead-load force, 1 is wind pressure and
                // 2 is wind suction. A row is shown only if either side is non-zero, so an
                // all-zero load case is left out.
                if (pos2report.Loads.DowelFixing_1[0].Fd[Pointload.kN] != 0 || pos2report.Loads.DowelFixing_2[0].Fd[Pointload.kN] != 0)
                {
                    List<String> dow0 = new List<String>();
                    // The dowel forces print with plain ToString and no fixed decimals, so they
                    // show every stored digit. Example: 1.2345 kN prints as 1.2345.
                    dow0.Add("F<Run Typography.Variants=\"Subscript\">h,g,d</Run>");
                    dow0.Add(pos2report.Loads.DowelFixing_1[0].Fd[Pointload.kN].ToString());
                    dow0.Add(pos2report.Loads.DowelFixing_2[0].Fd[Pointload.kN].ToString());
                    dowl.Add(dow0);
                }
                if (pos2report.Loads.DowelFixing_1[1].Fd[Pointload.kN] != 0 || pos2report.Loads.DowelFixing_2[1].Fd[Pointload.kN] != 0)
                {
                    List<String> dow0 = new List<String>();
                    dow0.Add("F<Run Typography.Variants=\"Subscript\">h,wd,d</Run>");
                    dow0.Add(pos2report.Loads.DowelFixing_1[1].Fd[Pointload.kN].ToString());
                    dow0.Add(pos2report.Loads.DowelFixing_2[1].Fd[Pointload.kN].ToString());
                    dowl.Add(dow0);
                }
                if (pos2report.Loads.DowelFixing_1[2].Fd[Pointload.kN] != 0 || pos2report.Loads.DowelFixing_2[2].Fd[Pointload.kN] != 0)
                {
                    List<String> dow0 = new List<String>();
                    dow0.Add("F<Run Typography.Variants=\"Subscript\">h,ws,d</Run>");
                    dow0.Add(pos2report.Loads.DowelFixing_1[2].Fd[Pointload.kN].ToString());
                    dow0.Add(pos2report.Loads.DowelFixing_2[2].Fd[Pointload.kN].ToString());
                    dowl.Add(dow0);
                }
                // dw has five entries and sizes the two five-column extra-load tables. The dowel
                // table uses the short overload and receives no widths.
                List<int> dw = new List<int>();
                {
                    dw.Add(20);
                    dw.Add(80);
                    dw.Add(0);
                    dw.Add(0);
                    dw.Add(0);
                }
                // The footnote marked with * is written only together with the table its asterisk
                // belongs to.
                if (dowl.Count > 1)
                {
                    // Example: a dead-load row of 0.8 and 0.0 kN and two all-zero wind rows give a
                    // header plus one data row, so the table and its footnote are written. Three
                    // all-zero cases leave only the header, and neither the table nor the footnote
                    // appears.
                    WriteTableBlock(3, strDesc, null, dowl, null, null, rowColBackColor, rowColForeColor);
                    WriteFLine("*" + GeneralResource.DowelLoadInfo);
                }

                // The extra horizontal load table lists X, Y, the characteristic force and the
                // entry's own gamma factor for each load.
                strDesc = GeneralResource.extraHLoad_label;

                List<String> addh1 = new List<String>();
                {
                    addh1.Add(GeneralResource.RSNr);
                    addh1.Add("X [cm]");
                    addh1.Add("Y [cm]");
                    addh1.Add("Z<Run Typography.Variants=\"Subscript\">h,k</Run> [kN]");
                    addh1.Add(SymbolCodes.gamma);
                }

                List<List<string>> addhl = new List<List<string>>();
                addhl.Add(addh1);
                // Each load becomes one row numbered from 1. Positions and forces use plain
                // ToString, so they keep every stored digit.
                for (int i = 0; i < pos2report.Loads.HorizontalLoads.Count; i++)
                {
                    List<String> addh0 = new List<String>();
                    addh0.Add((i + 1).ToString());
                    addh0.Add(pos2report.Loads.HorizontalLoads[i].x[Linear.cm].ToString());
                    addh0.Add(pos2report.Loads.HorizontalLoads[i].y[Linear.cm].ToString());
                    addh0.Add(pos2report.Loads.HorizontalLoads[i].Fd[Pointload.kN].ToString());
                    // Gamma is printed as stored. This method applies no factor to these loads; it
                    // only lists them.
                    addh0.Add(pos2report.Loads.HorizontalLoads[i].Gamma.ToString());
                    addhl.Add(addh0);
                }
                // The extra horizontal and vertical load tables share the dw width list and appear
                // only when they have rows.
                if (addhl.Count > 1) WriteTableBlock(5, strDesc, null, addhl, null, null, rowColBackColor, rowColForeColor, false, dw);

                // The extra vertical load table has the same layout, but its second coordinate is
                // Z instead of Y.
                strDesc = GeneralResource.extraVLoad_label;

                List<String> addv1 = new List<String>();
                {
                    addv1.Add(GeneralResource.RSNr);
                    addv1.Add("X [cm]");
                    addv1.Add("Z [cm]");
                    addv1.Add("Z<Run Typography.Variants=\"Subscript\">v,k</Run> [kN]");
                    addv1.Add(SymbolCodes.gamma);
                }

                List<List<string>> addvl = new List<List<string>>();
                addvl.Add(addv1);
                for (int i = 0; i < pos2report.Loads.VerticalLoads.Count; i++)
                {
                    List<String> addv0 = new List<String>();
                    addv0.Add((i + 1).ToString());
                    addv0.Add(pos2report.Loads.VerticalLoads[i].x[Linear.cm].ToString());
                    // The second coordinate is read from z, which matches the Z header of this
                    // table.
                    addv0.Add(pos2report.Loads.VerticalLoads[i].z[Linear.cm].ToString());
                    addv0.Add(pos2report.Loads.VerticalLoads[i].Fd[Pointload.kN].ToString());
                    addv0.Add(pos2report.Loads.VerticalLoads[i].Gamma.ToString());
                    addvl.Add(addv0);
                }
                if (addvl.Count > 1) WriteTableBlock(5, strDesc, null, addvl, null, null, rowColBackColor, rowColForeColor, false, dw);

                #region -- Dead Load --

                // FGk is read here but not used further down; the weight row below reads the same
                // value again.
                double FGk = pos2report.Loads.Weight.Fd[Pointload.kN];
                // AWind starts from the panel area in m² and grows in the loop that follows. It
                // feeds only the two wind rows of the load-per-panel table.
                Double AWind = pos2report.Geometry.area[Surface.m2];
                // The wind area is the panel area plus the full area of each opening flagged for
                // wind, in m². Example: 12.0 m² panel and one 1.2 m × 1.5 m opening give AWind =
                // 13.8 m².
                for (int i = 0; i < pos2report.OpeningList.Count; i++)
                {
                    if (pos2report.OpeningList[i].bWindload)
                    {
                        // Width and height are read in metres, so their product in m² adds
                        // directly to the panel area.
                        double b = pos2report.OpeningList[i].b[Linear.m];
                        double h = pos2report.OpeningList[i].h[Linear.m];
                        AWind += b * h;
                    }
                }

                // loadState holds the rows of the table being built. Each row is a list of cells,
                // and a row may have one, two or three cells.
                List<List<string>> loadState = new List<List<string>>();
                List<List<string>> table = loadState;
                // The weight row prints the same Fd value as FGk, with two decimals. Each row of
                // this table has a label cell, a symbol cell and a value cell.
                table.Add(new List<string>() { GeneralResource.Weight + ":", "G<Run Typography.Variants=\"Subscript\">k</Run>  = ", string.Format("{0:0.00} kN", pos2report.Loads.Weight.Fd[Pointload.kN]) });
                // The wind force per panel is pressure times wind area. Example: Wd = 0.50 kN/m²
                // on 13.8 m² gives 6.90 kN. Suction uses Ws in the same way.
                table.Add(new List<string>() { GeneralResource.WindP + ":", string.Format("W<Run Typography.Variants=\"Subscript\">{0}</Run> = ", GeneralResource.wd_index), string.Format("{0:0.00} kN", pos2report.Loads.Windload.Wd[Distributedload.kN_m2] * AWind) });
                // Example: Ws = 0.80 kN/m² on 13.8 m² gives 11.04 kN. The sign of Ws is kept as
                // stored.
                table.Add(new List<string>() { GeneralResource.WindS + ":", string.Format("W<Run Typography.Variants=\"Subscript\">{0}</Run> = ", GeneralResource.ws_index), string.Format("{0:0.00} kN", pos2report.Loads.Windload.Ws[Distributedload.kN_m2] * AWind) });

                // This table uses the long overload, which also passes the lightgray color, three
                // column alignments, the true flag and "0,5". Several later tables use the same
                // argument pattern.
                WriteTableBlock(3, GeneralResource.RSLoadPerPanel, null, loadState, null, color, rowColBackColor, rowColForeColor, false, null, null, "Left", "Right", "Left", null, null, true, "0,5");

                // From here on, loadState is emptied and refilled for each table. table is only a
                // second name for the same list.
                loadState.Clear();

                table = loadState;
                // The header row has an empty first cell, so the Left and Right labels sit over
                // the two value columns.
                table.Add(new List<string>() { "", GeneralResource.Left_Label, GeneralResource.Right_Label });

                table = loadState;
                // A one-cell row serves as the load case caption across the table.
                table.Add(new List<string>() { GeneralResource.Loadcase + " G" });

                // st1 holds the symbol markup for the row being built and is reassigned before
                // each following row.
                var st1 = "F<Run Typography.Variants=\"Subscript\">v,g,k</Run>";
                table = loadState;
                // Results hold design forces, so dividing by the dead-load factor gives the
                // characteristic value. Example: 13.50 kN with γG = 1.35 gives 10.00 kN. A factor
                // of 0 gives infinity, not an exception.
                table.Add(new List<string>() { st1 + " = ", string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesL[0][Pointload.kN] / pos2report.Loads.DeadLoadFactor), string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesR[0][Pointload.kN] / pos2report.Loads.DeadLoadFactor) });

                st1 = "F<Run Typography.Variants=\"Subscript\">h,g,k</Run>";
                table = loadState;
                // The horizontal share is the vertical force times tan(alpha), with alpha in
                // degrees converted to radians. Example: 10.00 kN at 10° gives 1.76 kN. At alpha =
                // 0 it is 0.
                table.Add(new List<string>() { st1 + " = ", string.Format("{0:0.00} kN", (pos2report.Results.FPAnchorForcesL[0][Pointload.kN] / pos2report.Loads.DeadLoadFactor) * Math.Tan(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad)), string.Format("{0:0.00} kN", (pos2report.Results.FPAnchorForcesR[0][Pointload.kN] / pos2report.Loads.DeadLoadFactor) * Math.Tan(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad)) });

                st1 = "R<Run Typography.Variants=\"Subscript\">z,g,k</Run>";
                table = loadState;
                // The force along the anchor is the vertical force divided by cos(alpha). Example:
                // 10.00 kN at 10° gives 10.15 kN. At alpha = 0 it equals the vertical force.
                table.Add(new List<string>() { st1 + " = ", string.Format("{0:0.00} kN", (pos2report.Results.FPAnchorForcesL[0][Pointload.kN] / pos2report.Loads.DeadLoadFactor) / Math.Cos(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad)), string.Format("{0:0.00} kN", (pos2report.Results.FPAnchorForcesR[0][Pointload.kN] / pos2report.Loads.DeadLoadFactor) / Math.Cos(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad)) });

                // base.WriteTableBlock calls the ResultViewModelBase version directly, bypassing
                // any WriteTableBlock declared in this class. This short form passes no widths or
                // alignments.
                base.WriteTableBlock(3, GeneralResource.RSLoadPerOBDETIAAnchor, null, loadState, null, color, rowColBackColor, rowColForeColor);

                // The list is cleared rather than replaced, so table and loadState still refer to
                // the same object for the next block.
                loadState.Clear();

                table = loadState;
                table.Add(new List<string>() { "", GeneralResource.Left_Label, GeneralResource.Right_Label });

                table = loadState;
                // The anchor names come from NameWithLB and are wrapped in Bold. The name text
                // goes into the markup as is.
                table.Add(new List<string>() { GeneralResource.OBDETIAAnchor, String.Format("<Bold>{0}</Bold>", pos2report.FPAnchorL.NameWithLB), String.Format("<Bold>{0}</Bold>", pos2report.FPAnchorR.NameWithLB) });

                table = loadState;
                // hx is shown in cm with one decimal, alpha in degrees with one decimal and Z in
                // mm with no decimals. Example: zsel = 87.6 mm prints as 88 mm.
                table.Add(new List<string>() { "hx =", string.Format("{0:0.0} cm", pos2report.FPAnchorL.hx[Linear.cm]), string.Format("{0:0.0} cm", pos2report.FPAnchorR.hx[Linear.cm]) });

                table = loadState;
                table.Add(new List<string>() { "alpha =", string.Format("{0:0.0}°", pos2report.FPAnchorL.Alpha), string.Format("{0:0.0}°", pos2report.FPAnchorR.Alpha) });

                table = loadState;
                table.Add(new List<string>() { "Z =", string.Format("{0:0} mm", pos2report.FPAnchorL.zsel[Linear.mm]), string.Format("{0:0} mm", pos2report.FPAnchorR.zsel[Linear.mm]) });

                // The optimised Z row is shown only in the plus version.
                if (IsPlusVersionEnabled)
                {
                    table = loadState;
                    // Zopt is read in mm and rounded to whole millimetres, like Z.
                    table.Add(new List<string>() { "Zopt =", string.Format("{0:0} mm", pos2report.FPAnchorL.zopt[Linear.mm]), string.Format("{0:0} mm", pos2report.FPAnchorR.zopt[Linear.mm]) });
                }

                // s and s1 hold the left and right cells, and "-" marks a side where the value
                // does not apply. Example: a left XT_ET_1 with sz = 25 mm and a right Z86 give the
                // row "sz = | 25 mm | -". An sz of -1 on the left would show the OnRequest text
                // instead.
                string s = "-";
                // sz applies only to these anchor types; every other type shows "-". A negative sz
                // is the marker for "on request" rather than a length.
                if (pos2report.FPAnchorL.OBDETIA_type == EAnchorType.XT_ET_1 ||
                    pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_US10_12 ||
                    pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_EU15 || pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_TM15_SL32)
                {
                    // The value is formatted first and replaced afterwards when it is negative, so
                    // the OnRequest text takes precedence over any negative number.
                    s = string.Format("{0:0} mm", pos2report.FPAnchorL.sz[Linear.mm]);
                    if (pos2report.FPAnchorL.sz[Linear.mm] < 0) s = GeneralResource.OnRequest;
                }

                string s1 = "-";
                if (pos2report.FPAnchorR.OBDETIA_type == EAnchorType.XT_ET_1 ||
                    pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_US10_12 ||
                    pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_EU15 || pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_TM15_SL32)
                {
                    s1 = string.Format("{0:0} mm", pos2report.FPAnchorR.sz[Linear.mm]);
                    if (pos2report.FPAnchorR.sz[Linear.mm] < 0) s1 = GeneralResource.OnRequest;
                }

                // The sz row is left out when neither side uses it. The ar row below follows the
                // same rule.
                if (s != "-" || s1 != "-")
                {
                    table = loadState;
                    table.Add(new List<string>() { "sz =", s, s1 });
                }

                // s and s1 are reset to "-", so the sz results do not carry over into the ar row.
                s = "-";
                // The ar type set differs from the sz set: T_ET_1 and OBDETIA_EU10_SL36 take the place
                // of XT_ET_1 and OBDETIA_EU15.
                if (pos2report.FPAnchorL.OBDETIA_type == EAnchorType.T_ET_1 ||
                    pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_US10_12 ||
                    pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_EU10_SL36 || pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_TM15_SL32)
                {
                    // Same pattern as for sz: ar is printed in whole millimetres, and negative
                    // values show the OnRequest text.
                    s = string.Format("{0:0} mm", pos2report.FPAnchorL.ar[Linear.mm]);
                    if (pos2report.FPAnchorL.ar[Linear.mm] < 0) s = GeneralResource.OnRequest;
                }

                s1 = "-";
                if (pos2report.FPAnchorR.OBDETIA_type == EAnchorType.T_ET_1 ||
                    pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_US10_12 ||
                    pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_EU10_SL36 || pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_TM15_SL32)
                {
                    s1 = string.Format("{0:0} mm", pos2report.FPAnchorR.ar[Linear.mm]);
                    if (pos2report.FPAnchorR.ar[Linear.mm] < 0) s1 = GeneralResource.OnRequest;
                }

                if (s != "-" || s1 != "-")
                {
                    table = loadState;
                    table.Add(new List<string>() { "ar =", s, s1 });
                }

                // fix1 and fix2 are always set by one of three branches. Example: a left anchor
                // with an empty fixingThread shows the LDOnSite text, and a Z86_SL30 anchor shows
                // "-".
                string fix1 = "-";
                // Z86 anchors show no fixing thread. Otherwise an empty thread means the fixing is
                // decided on site.
                if (pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_Z86 || pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_Z86_SL30) fix1 = "-";
                else if (pos2report.FPAnchorL.fixingThread != "") fix1 = pos2report.FPAnchorL.fixingThread;
                else fix1 = GeneralResource.LDOnSite;

                string fix2 = "-";
                if (pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_Z86 || pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_Z86_SL30) fix2 = "-";
                else if (pos2report.FPAnchorR.fixingThread != "") fix2 = pos2report.FPAnchorR.fixingThread;
                else fix2 = GeneralResource.LDOnSite;

                table = loadState;
                // The FixingWith row is added for every anchor pair, unlike the sz and ar rows,
                // which depend on the types.
                table.Add(new List<string>() { GeneralResource.FixingWith, fix1, fix2 });

                // The first column is fixed at 90 and the value columns get 0. The same list is
                // passed again to the horizontal anchor table.
                List<Int32> width = new List<int>();
                width.Add(90);
                width.Add(0);
                width.Add(0);

                // This width list (90, 0, 0) is reused for the horizontal anchor table below.
                WriteTableBlock(3, GeneralResource.AnchorSelection, null, loadState, null, color, rowColBackColor, rowColForeColor, false, width, null, "Left", "Right", "Left", null, null, true, "0,5");
                // The list is cleared right after writing, so the horizontal anchor table starts
                // from an empty list.
                loadState.Clear();

                // The stirrup reinforcement note applies only without SL30. SL30 gets its own note
                // later.
                if (!pos2report.IsSL30ToUse)
                    WriteFLine(GeneralResource.RSReinforcementStirrup);

                table = loadState;
                // The horizontal anchor table starts with the same Left and Right header, then
                // groups the top anchors under Top_Label.
                table.Add(new List<string>() { "", GeneralResource.Left_Label, GeneralResource.Right_Label });

                table = loadState;
                table.Add(new List<string>() { GeneralResource.Top_Label, "", "" });

                // Each label starts as the bold name and is then extended or replaced by three
                // checks in a fixed order: HFV extras, length-based types, SC. Example: an HFV
                // anchor whose name starts with HFV-1, with HFV_B "B" and a LoadGroup of 3.5 kN,
                // shows the name, then B, then HFV-K-3.5 on separate lines.
                string h0L = String.Format("<Bold>{0}</Bold>", pos2report.SpacerBoltTL.Name);
                // For HFV anchors the name is extended line by line: the B part if present, a
                // load-group suffix for HFV-1 names, and a fixed suffix for HFV-SL30 names.
                if (pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.HFV)
                {
                    // An HFV_B of "-" or "" adds no line to the label.
                    if (pos2report.SpacerBoltTL.HFV_B != "-" && pos2report.SpacerBoltTL.HFV_B != "") h0L += "<LineBreak/>" + pos2report.SpacerBoltTL.HFV_B;
                    // The load group is read in kN and printed with one decimal after the HFV-K-
                    // prefix.
                    if (pos2report.SpacerBoltTL.Name.StartsWith("HFV-1")) h0L += "<LineBreak/>" + string.Format("HFV-K-{0:0.0}", pos2report.SpacerBoltTL.LoadGroup[Pointload.kN]);
                    if (pos2report.SpacerBoltTL.Name.Contains("HFV-SL30")) h0L += "<LineBreak/>HFV-K-SL30";

                }
                // This relies on enum order: every type up to DS25, plus DS13_SL30, is a
                // length-based type. For those the HFV text is replaced by name and length.
                // Reordering EHorizontalAnchorType changes this test.
                if (pos2report.SpacerBoltTL.Type <= EHorizontalAnchorType.DS25 || pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.DS13_SL30)
                    h0L = string.Format("<Bold>{0}</Bold><LineBreak/>l = {1:0} mm", pos2report.SpacerBoltTL.Name, pos2report.SpacerBoltTL.Length);

                // SC replaces the label entirely with the SC type text, overriding both earlier
                // branches.
                if (pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.SC)
                    h0L = string.Format("<Bold>{0}</Bold><LineBreak/>{1}", GeneralResource.HAType_SC, "");


                // The top right label follows exactly the same rules as the top left one, in the
                // same order.
                string h0R = String.Format("<Bold>{0}</Bold>", pos2report.SpacerBoltTR.Name);
                if (pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.HFV)
                {
                    if (pos2report.SpacerBoltTR.HFV_B != "-" && pos2report.SpacerBoltTR.HFV_B != "") h0R += "<LineBreak/>" + pos2report.SpacerBoltTR.HFV_B;
                    if (pos2report.SpacerBoltTR.Name.StartsWith("HFV-1")) h0R += "<LineBreak/>" + string.Format("HFV-K-{0:0.0}", pos2report.SpacerBoltTR.LoadGroup[Pointload.kN]);
                    if (pos2report.SpacerBoltTR.Name.Contains("HFV-SL30")) h0R += "<LineBreak/>HFV-K-SL30";
                }
                if (pos2report.SpacerBoltTR.Type <= EHorizontalAnchorType.DS25 || pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.DS13_SL30)
                    h0R = string.Format("<Bold>{0}</Bold><LineBreak/>l = {1:0} mm", pos2report.SpacerBoltTR.Name, pos2report.SpacerBoltTR.Length);

                if (pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.SC)
                    h0R = string.Format("<Bold>{0}</Bold><LineBreak/>{1}", GeneralResource.HAType_SC, "");


                // The bottom left label checks for doubling on HFVBL before adding the other HFV
                // extras.
                string h1L = String.Format("<Bold>{0}</Bold>", pos2report.SpacerBoltBL.Name);
                if (pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.HFV)
                {
                    // Only the bottom anchors can be doubled. "HFVx2" prefixes the name with 2x,
                    // and the HFV_B and HFV-K lines are appended after it.
                    if (pos2report.HFVBL == "HFVx2") h1L = String.Format("<Bold>2x{0}</Bold>", pos2report.SpacerBoltBL.Name);
                    if (pos2report.SpacerBoltBL.HFV_B != "-" && pos2report.SpacerBoltBL.HFV_B != "") h1L += "<LineBreak/>" + pos2report.SpacerBoltBL.HFV_B;
                    if (pos2report.SpacerBoltBL.Name.StartsWith("HFV-1")) h1L += "<LineBreak/>" + string.Format("HFV-K-{0:0.0}", pos2report.SpacerBoltBL.LoadGroup[Pointload.kN]);
                    if (pos2report.SpacerBoltBL.Name.Contains("HFV-SL30")) h1L += "<LineBreak/>HFV-K-SL30";
                }
                if (pos2report.SpacerBoltBL.Type <= EHorizontalAnchorType.DS25 || pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.DS13_SL30)
                    h1L = string.Format("<Bold>{0}</Bold><LineBreak/>l = {1:0} mm", pos2report.SpacerBoltBL.Name, pos2report.SpacerBoltBL.Length);

                if (pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.SC)
                    h1L = string.Format("<Bold>{0}</Bold><LineBreak/>{1}", GeneralResource.HAType_SC, "");


                // The bottom right label mirrors the bottom left one, with the doubling read from
                // HFVBR.
                string h1R = String.Format("<Bold>{0}</Bold>", pos2report.SpacerBoltBR.Name);
                if (pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.HFV)
                {
                    if (pos2report.HFVBR == "HFVx2") h1R = String.Format("<Bold>2x{0}</Bold>", pos2report.SpacerBoltBR.Name);
                    if (pos2report.SpacerBoltBR.HFV_B != "-" && pos2report.SpacerBoltBR.HFV_B != "") h1R += "<LineBreak/>" + pos2report.SpacerBoltBR.HFV_B;
                    if (pos2report.SpacerBoltBR.Name.StartsWith("HFV-1")) h1R += "<LineBreak/>" + string.Format("HFV-K-{0:0.0}", pos2report.SpacerBoltBR.LoadGroup[Pointload.kN]);
                    if (pos2report.SpacerBoltBR.Name.Contains("HFV-SL30")) h1R += "<LineBreak/>HFV-K-SL30";
                }
                if (pos2report.SpacerBoltBR.Type <= EHorizontalAnchorType.DS25 || pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.DS13_SL30)
                    h1R = string.Format("<Bold>{0}</Bold><LineBreak/>l = {1:0} mm", pos2report.SpacerBoltBR.Name, pos2report.SpacerBoltBR.Length);

                if (pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.SC)
                    h1R = string.Format("<Bold>{0}</Bold><LineBreak/>{1}", GeneralResource.HAType_SC, "");

                table = loadState;
                // The name row has an empty first cell, so the anchor labels line up under Left
                // and Right.
                table.Add(new List<string>() { "", h0L, h0R });
                // The MatCat3 row appears only when a side has negative lift-off (suction) and a
                // chosen LD part. The stored key "LDOnSite" is shown as the localized text.
                if (pos2report.SpacerBoltTL.LiftOffLoad[Pointload.kN] < 0 && pos2report.SpacerBoltTL.LD != "" ||
                    pos2report.SpacerBoltTR.LiftOffLoad[Pointload.kN] < 0 && pos2report.SpacerBoltTR.LD != "")
                {
                    table = loadState;
                    // Both cells are written even if only one side meets the test. A side whose LD
                    // is empty then shows an empty bold cell.
                    table.Add(new List<string>() { GeneralResource.MatCat3, String.Format("<Bold>{0}</Bold>", pos2report.SpacerBoltTL.LD == "LDOnSite" ? GeneralResource.LDOnSite : pos2report.SpacerBoltTL.LD), String.Format("<Bold>{0}</Bold>", pos2report.SpacerBoltTR.LD == "LDOnSite" ? GeneralResource.LDOnSite : pos2report.SpacerBoltTR.LD) });
                }
                // Fix1 and Fix2 rows appear when either side has a value, and then show both
                // sides.
                if (pos2report.SpacerBoltTL.Fix1 != "" || pos2report.SpacerBoltTR.Fix1 != "")
                {
                    table = loadState;
                    // A side without a Fix1 value shows an empty cell in this row.
                    table.Add(new List<string>() { GeneralResource.Fix1Label, pos2report.SpacerBoltTL.Fix1, pos2report.SpacerBoltTR.Fix1 });
                }
                if (pos2report.SpacerBoltTL.Fix2 != "" || pos2report.SpacerBoltTR.Fix2 != "")
                {
                    table = loadState;
                    // The Fix2 row is labelled with the MatCat5 resource rather than with a Fix2
                    // label.
                    table.Add(new List<string>() { GeneralResource.MatCat5, pos2report.SpacerBoltTL.Fix2, pos2report.SpacerBoltTR.Fix2 });
                }

                table = loadState;
                // A blank row separates the top and bottom groups inside the same table.
                table.Add(new List<string>() { "", "", "" });
                table = loadState;
                // The bottom group repeats the top structure: caption, name row, then the optional
                // LD, Fix1 and Fix2 rows.
                table.Add(new List<string>() { GeneralResource.Bottom_Label, "", "" });

                table = loadState;
                table.Add(new List<string>() { "", h1L, h1R });
                if (pos2report.SpacerBoltBL.LiftOffLoad[Pointload.kN] < 0 && pos2report.SpacerBoltBL.LD != "" ||
                    pos2report.SpacerBoltBR.LiftOffLoad[Pointload.kN] < 0 && pos2report.SpacerBoltBR.LD != "")
                {
                    table = loadState;
                    table.Add(new List<string>() { GeneralResource.MatCat3, String.Format("<Bold>{0}</Bold>", pos2report.SpacerBoltBL.LD == "LDOnSite" ? GeneralResource.LDOnSite : pos2report.SpacerBoltBL.LD), String.Format("<Bold>{0}</Bold>", pos2report.SpacerBoltBR.LD == "LDOnSite" ? GeneralResource.LDOnSite : pos2report.SpacerBoltBR.LD) });
                }
                if (pos2report.SpacerBoltBL.Fix1 != "" || pos2report.SpacerBoltBR.Fix1 != "")
                {
                    table = loadState;
                    table.Add(new List<string>() { GeneralResource.Fix1Label, pos2report.SpacerBoltBL.Fix1, pos2report.SpacerBoltBR.Fix1 });
                }
                if (pos2report.SpacerBoltBL.Fix2 != "" || pos2report.SpacerBoltBR.Fix2 != "")
                {
                    table = loadState;
                    table.Add(new List<string>() { GeneralResource.MatCat5, pos2report.SpacerBoltBL.Fix2, pos2report.SpacerBoltBR.Fix2 });
                }

                // The top and bottom groups go out as one table, written with the 90, 0, 0 width
                // list.
                WriteTableBlock(3, GeneralResource.HorAnchor, null, loadState, null, color, rowColBackColor, rowColForeColor, false, width, null, "Left", "Right", "Left", null, null, true, "0,5");
                loadState.Clear();

                //Write Suction advice
                if (pos2report.SpacerBoltTL.LiftOffLoad[Pointload.kN] < 0 && pos2report.SpacerBoltTL.LD == ""
                    && (pos2report.SpacerBoltTL.Type <= EHorizontalAnchorType.DS25 || pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.DS13_SL30))
                    WriteFLine(string.Format("{0} {1} ({2} kN)", GeneralResource.TopLeft, GeneralResource.SuctionAdvice1, pos2report.SpacerBoltTL.LoadDws[Pointload.kN]));
                // As for the top left corner, each corner gets its own advice line when its
                // lift-off is negative, no LD part is chosen and its type is length-based. The
                // value shown is LoadDws with plain formatting. Example: top right with lift-off
                // -0.40 kN and LoadDws -2.5 kN writes the TopRight text, the advice and "(-2.5
                // kN)".
                if (pos2report.SpacerBoltTR.LiftOffLoad[Pointload.kN] < 0 && pos2report.SpacerBoltTR.LD == ""
                    && (pos2report.SpacerBoltTR.Type <= EHorizontalAnchorType.DS25 || pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.DS13_SL30))
                    WriteFLine(string.Format("{0} {1} ({2} kN)", GeneralResource.TopRight, GeneralResource.SuctionAdvice1, pos2report.SpacerBoltTR.LoadDws[Pointload.kN]));
                if (pos2report.SpacerBoltBL.LiftOffLoad[Pointload.kN] < 0 && pos2report.SpacerBoltBL.LD == ""
                    && (pos2report.SpacerBoltBL.Type <= EHorizontalAnchorType.DS25 || pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.DS13_SL30))
                    WriteFLine(string.Format("{0} {1} ({2} kN)", GeneralResource.BottomLeft, GeneralResource.SuctionAdvice1, pos2report.SpacerBoltBL.LoadDws[Pointload.kN]));
                if (pos2report.SpacerBoltBR.LiftOffLoad[Pointload.kN] < 0 && pos2report.SpacerBoltBR.LD == ""
                    && (pos2report.SpacerBoltBR.Type <= EHorizontalAnchorType.DS25 || pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.DS13_SL30))
                    WriteFLine(string.Format("{0} {1} ({2} kN)", GeneralResource.BottomRight, GeneralResource.SuctionAdvice1, pos2report.SpacerBoltBR.LoadDws[Pointload.kN]));

                //  Write HVW-Kinckel
                if (pos2report.Geometry.sb_b[Linear.mm] + 0.5 * pos2report.Geometry.sb_f[Linear.mm] > 270)
                {
                    // The test runs on millimetre values: cavity b plus half the thickness f must
                    // exceed 270. Example: b = 200 mm and f = 160 mm give 280, so the hint is
                    // written once if any of the four corners uses WDI.
                    if (pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.WDI || pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.WDI ||
                        pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.WDI || pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.WDI)
                        WriteFLine(GeneralResource.WDIHINTKINCK);

                }

                // Anchor infos:
                if (pos2report.SpacerBoltTL.Designation == Calculation.Resources.CalcResource.ConsMSelected ||
                    pos2report.SpacerBoltTR.Designation == Calculation.Resources.CalcResource.ConsMSelected ||
                    pos2report.SpacerBoltBL.Designation == Calculation.Resources.CalcResource.ConsMSelected ||
                    pos2report.SpacerBoltBR.Designation == Calculation.Resources.CalcResource.ConsMSelected)
                {
                    // ConsMSelected serves both as the designation compared above and as a format
                    // string. It is filled with the cavity in cm and a text chosen from the cavity
                    // in mm. Example: b = 180 mm is above 160 and at most 240, so "16" is used. At
                    // 100 mm or less no line is written.
                    if (pos2report.Geometry.sb_b[Linear.mm] > 240) WriteFLine(string.Format(Calculation.Resources.CalcResource.ConsMSelected, pos2report.Geometry.sb_b[Linear.cm], "20"));
                    else if (pos2report.Geometry.sb_b[Linear.mm] > 160) WriteFLine(string.Format(Calculation.Resources.CalcResource.ConsMSelected, pos2report.Geometry.sb_b[Linear.cm], "16"));
                    else if (pos2report.Geometry.sb_b[Linear.mm] > 100) WriteFLine(string.Format(Calculation.Resources.CalcResource.ConsMSelected, pos2report.Geometry.sb_b[Linear.cm], "12"));
                }

                // Only SL30 positions get this note, in place of the stirrup note written for
                // other positions after the anchor choice table.
                if (pos2report.IsSL30ToUse)
                    WriteFLine(GeneralResource.RSSupReinforcement);

                // The general info text always goes first, and the Z86 text is second when any
                // side uses a Z86 type. Calculation info messages follow, so the block is never
                // empty at this point.
                infoL.Insert(0, GeneralResource.GeneralInfo2);
                // Example: a right anchor of type Z86_SL30 and two calculation info messages give
                // GeneralInfo2, then GeneralInfo1, then both messages in their original order.
                if (pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_Z86 ||
                    pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_Z86 ||
                    pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_Z86_SL30 || pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_Z86_SL30)
                    infoL.Insert(1, GeneralResource.GeneralInfo1);
                if (infoL.Count > 0)
                {
                    // The block title is GeneralInfo0, and the entries of infoL follow in list
                    // order.
                    WriteFTextBlock(GeneralResource.GeneralInfo0, infoL, true);
                }

                // Allgemeine Hinweise:
                string st2 = GeneralResource.FixingAdvice0;
                // The fixing advice block is always written with the same two resource lines,
                // whatever the position holds.
                List<string> list2 = new List<string>();
                list2.Add(GeneralResource.FixingAdvice1);
                list2.Add(GeneralResource.FixingAdvice2);
                WriteFTextBlock(st2, list2, true);
                #endregion // dead load

                #endregion // tables

                #region -- calculated maximum load --

                // st and list get new values here. list is a new instance, so the list handed to
                // the design code block earlier is left unchanged.
                st = GeneralResource.RSStaticLoadCases;
                list = new List<string>();
                list.Add(GeneralResource.RSSafeFactor);
                // Safety factors printed here are the same γG used above to turn design values
                // into characteristic ones.
                list.Add(String.Format("{0}<Run Typography.Variants=\"Subscript\">G</Run> = {1:0.00}, {0}<Run Typography.Variants=\"Subscript\">Q</Run> = {2:0.00}", SymbolCodes.gamma, pos2report.Loads.DeadLoadFactor, pos2report.Loads.LiveLoadFactor));
                // The empty entry ends the block with a blank line.
                list.Add("");

                WriteFTextBlock(st, list, false);

                #endregion // calculated maximum load

                #region -- Single Fixing Load --

                // This header row is written as its own small table so the load case tables below
                // line up under Left and Right.
                table = loadState;
                table.Add(new List<string>() { "", GeneralResource.Left_Label, GeneralResource.Right_Label });

                // The header table reuses the RSLoadPerOBDETIAAnchor title of the characteristic
                // table. The load case tables that follow it have no title.
                base.WriteTableBlock(3, GeneralResource.RSLoadPerOBDETIAAnchor, null, loadState, null, color, rowColBackColor, rowColForeColor);
                loadState.Clear();

                table = loadState;
                // Load case G is read from index 0 of both force lists.
                table.Add(new List<string>() { GeneralResource.Loadcase + " G" });

                var l2 = "<Run Typography.Variants=\"Subscript\">v,g,d</Run>";
                table = loadState;
                // These are design values, printed as stored, while the characteristic table
                // divided the same values by DeadLoadFactor. Example: 13.50 kN shows as 13.50 kN
                // here and as 10.00 kN there with a factor of 1.35.
                table.Add(new List<string>() { "F" + l2 + " = ", string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesL[0][Pointload.kN]), string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesR[0][Pointload.kN]) });

                l2 = "<Run Typography.Variants=\"Subscript\">h,g,d</Run>";
                table = loadState;
                // The horizontal share uses tan(alpha), as in the characteristic table. Example:
                // 13.50 kN at 10° gives 2.38 kN.
                table.Add(new List<string>() { "F" + l2 + " = ", string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesL[0][Pointload.kN] * Math.Tan(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad)), string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesR[0][Pointload.kN] * Math.Tan(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad)) });

                l2 = "<Run Typography.Variants=\"Subscript\">z,g,d</Run>";
                table = loadState;
                // The resultant divides by cos(alpha). Example: 13.50 kN at 10° gives 13.50 /
                // 0.985 = 13.71 kN.
                table.Add(new List<string>() { "R" + l2 + " = ", string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesL[0][Pointload.kN] / Math.Cos(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad)), string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesR[0][Pointload.kN] / Math.Cos(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad)) });

                // The empty title keeps each load case table under the single header table written
                // before it.
                base.WriteTableBlock(3, "", null, loadState, null, color, rowColBackColor, rowColForeColor);
                loadState.Clear();

                // Index 0 is load case G, written above. The last three combination entries are
                // skipped: Count-2 is the minimum and Count-1 the maximum, written separately
                // below. Each remaining i indexes both force lists in the same way.
                for (int i = 1; i < pos2report.Results.OBDETIALoadCombiList.Count - 3; i++)
                {
                    // The combination name becomes the subscript of Z in the caption and part of
                    // each symbol. Example: the name "1" gives the subscripts v,z1,d, h,z1,d and
                    // z,z1,d. With seven combinations the loop runs for i = 1, 2 and 3. With four
                    // or fewer it writes nothing.
                    var z = "Z<Run Typography.Variants=\"Subscript\">" + pos2report.Results.OBDETIALoadCombiList[i].Name + "</Run>";
                    var l3 = String.Format("<Run Typography.Variants=\"Subscript\">v,z{0},d</Run>", pos2report.Results.OBDETIALoadCombiList[i].Name);

                    table = loadState;
                    table.Add(new List<string>() { GeneralResource.Loadcase + " " + z });

                    table = loadState;
                    // The force lists are indexed with i and no count check, so they must hold an
                    // entry for every combination index the loop reaches.
                    table.Add(new List<string>() { "F" + l3 + " = ", string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesL[i][Pointload.kN]), string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesR[i][Pointload.kN]) });

                    l3 = String.Format("<Run Typography.Variants=\"Subscript\">h,z{0},d</Run>", pos2report.Results.OBDETIALoadCombiList[i].Name);
                    table = loadState;
                    table.Add(new List<string>() { "F" + l3 + " = ", string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesL[i][Pointload.kN] * Math.Tan(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad)), string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesR[i][Pointload.kN] * Math.Tan(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad)) });

                    l3 = String.Format("<Run Typography.Variants=\"Subscript\">z,z{0},d</Run>", pos2report.Results.OBDETIALoadCombiList[i].Name);
                    table = loadState;
                    table.Add(new List<string>() { "R" + l3 + " = ", string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesL[i][Pointload.kN] / Math.Cos(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad)), string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesR[i][Pointload.kN] / Math.Cos(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad)) });

                    // Each combination is written as its own untitled table, and the list is
                    // cleared right after.
                    base.WriteTableBlock(3, "", null, loadState, null, color, rowColBackColor, rowColForeColor);
                    loadState.Clear();
                }

                // l2 is reassigned row by row in the minimum block, and l2Min becomes that table's
                // title.
                l2 = "<Run Typography.Variants=\"Subscript\">v,d,min</Run>";
                string l2Min = GeneralResource.MinV_G_Z + "<Run Typography.Variants=\"Subscript\">v</Run>";

                // Minimum and maximum are read from the fixed positions Count-2 and Count-1 of the
                // combination list. The force lists must reach those indices, otherwise the block
                // is skipped.
                int n = pos2report.Results.OBDETIALoadCombiList.Count - 2;
                if (pos2report.Results.FPAnchorForcesL.Count > n && pos2report.Results.FPAnchorForcesR.Count > n)
                {
                    // Example: seven combinations give n = 5, so both force lists need at least
                    // six entries. Otherwise the minimum table is left out.
                    double v1aMin = pos2report.Results.FPAnchorForcesL[n][Pointload.kN];
                    double v2aMin = pos2report.Results.FPAnchorForcesR[n][Pointload.kN];

                    table = loadState;
                    table.Add(new List<string>() { "F" + l2 + " = ", string.Format("{0:0.00} kN", v1aMin), string.Format("{0:0.00} kN", v2aMin) });

                    l2 = "<Run Typography.Variants=\"Subscript\">h,d,min</Run>";
                    table = loadState;
                    table.Add(new List<string>() { "F" + l2 + " = ", string.Format("{0:0.00} kN", v1aMin * Math.Tan(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad)), string.Format("{0:0.00} kN", v2aMin * Math.Tan(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad)) });

                    l2 = "<Run Typography.Variants=\"Subscript\">z,d,min</Run>";
                    table = loadState;
                    table.Add(new List<string>() { "R" + l2 + " = ", string.Format("{0:0.00} kN", v1aMin / Math.Cos(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad)), string.Format("{0:0.00} kN", v2aMin / Math.Cos(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad)) });

                    base.WriteTableBlock(3, l2Min, null, loadState, null, color, rowColBackColor, rowColForeColor);
                    loadState.Clear();
                }

                // l2Max titles the maximum table in the same way l2Min titles the minimum one.
                string l2Max = GeneralResource.MaxV_G_Z + "<Run Typography.Variants=\"Subscript\">v</Run>";

                l2 = "<Run Typography.Variants=\"Subscript\">v,d,max</Run>";
                // nMax is also used for the fixing loads further down, so both tables read the
                // same combination. Example: seven combinations give nMax = 6, and each force list
                // then needs seven entries.
                int nMax = pos2report.Results.OBDETIALoadCombiList.Count - 1;
                if (pos2report.Results.FPAnchorForcesL.Count > nMax && pos2report.Results.FPAnchorForcesR.Count > nMax)
                {
                    double v1aMax = pos2report.Results.FPAnchorForcesL[nMax][Pointload.kN];
                    double v2aMax = pos2report.Results.FPAnchorForcesR[nMax][Pointload.kN];

                    table = loadState;
                    table.Add(new List<string>() { "F" + l2 + " = ", string.Format("{0:0.00} kN", v1aMax), string.Format("{0:0.00} kN", v2aMax) });

                    l2 = "<Run Typography.Variants=\"Subscript\">h,d,max</Run>";
                    table = loadState;
                    table.Add(new List<string>() { "F" + l2 + " = ", string.Format("{0:0.00} kN", v1aMax * Math.Tan(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad)), string.Format("{0:0.00} kN", v2aMax * Math.Tan(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad)) });

                    l2 = "<Run Typography.Variants=\"Subscript\">z,d,max</Run>";
                    table = loadState;
                    table.Add(new List<string>() { "R" + l2 + " = ", string.Format("{0:0.00} kN", v1aMax / Math.Cos(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad)), string.Format("{0:0.00} kN", v2aMax / Math.Cos(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad)) });

                    base.WriteTableBlock(3, l2Max, null, loadState, null, color, rowColBackColor, rowColForeColor);
                    loadState.Clear();
                }

                table = loadState;
                // The header row is added first. It ends up either in the same table as the G rows
                // or, when the checks fail, in a table of its own.
                table.Add(new List<string>() { "", GeneralResource.Left_Label, GeneralResource.Right_Label });

                // The G row for horizontal anchors is read at the last combination index. The
                // force lists must hold more than two entries beyond it; otherwise only the header
                // table is written.
                n = pos2report.Results.SpacerBoltLoadCombiList.Count - 1;
                // Example: six combinations give n = 5, so each of the four spacer force lists
                // needs at least eight entries for the G rows to appear. With fewer than two
                // combinations the test n > 0 fails.
                if (n > 0 && n < pos2report.Results.SpacerBoltForcesTL.Count - 2 &&
                    n < pos2report.Results.SpacerBoltForcesTR.Count - 2 &&
                    n < pos2report.Results.SpacerBoltForcesBL.Count - 2 &&
                    n < pos2report.Results.SpacerBoltForcesBR.Count - 2)
                {
                    loadState.Add(new List<string>() { GeneralResource.Loadcase + " G:" });

                    l2 = "<Run Typography.Variants=\"Subscript\">o,g,d</Run>";
                    // The top anchors share one row, D with subscript o, holding left and right
                    // values. The bottom anchors share the next row with subscript u.
                    loadState.Add(new List<string>() { "D" + l2 + " = ", string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesTL[n][Pointload.kN]), string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesTR[n][Pointload.kN]) });

                    l2 = "<Run Typography.Variants=\"Subscript\">u,g,d</Run>";
                    loadState.Add(new List<string>() { "D" + l2 + " = ", string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesBL[n][Pointload.kN]), string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesBR[n][Pointload.kN]) });

                    WriteTableBlock(3, GeneralResource.RSLoadPerHAnchor, null, loadState, null, color, rowColBackColor, rowColForeColor, false, null, null, "Left", "Right", "Left", null, null, true, "0,5");
                    loadState.Clear();
                }
                else
                {
                    // The else branch still writes the header, so the Left and Right labels appear
                    // even without G rows.
                    base.WriteTableBlock(3, GeneralResource.RSLoadPerHAnchor, null, loadState, null, color, rowColBackColor, rowColForeColor);
                    loadState.Clear();
                }

                // Entries 0, 1 and 2 of each spacer force list are G, G+Wd and G+Ws. The wind-only
                // share is the difference to entry 0. Example: 3.20 kN with wind and 1.10 kN
                // without gives 2.10 kN.
                if (pos2report.Results.SpacerBoltForcesTL.Count > 2 &&
                    pos2report.Results.SpacerBoltForcesTR.Count > 2 &&
                    pos2report.Results.SpacerBoltForcesBL.Count > 2 &&
                    pos2report.Results.SpacerBoltForcesBR.Count > 2)
                {
                    // The Wd and Ws blocks appear only when all four lists hold at least three
                    // entries, because indices 0 to 2 are read.
                    loadState.Add(new List<string>() { GeneralResource.Loadcase + " Wd:" });

                    l2 = "<Run Typography.Variants=\"Subscript\">o,wd,d</Run>";
                    loadState.Add(new List<string>() { "D" + l2 + " = ", string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesTL[1][Pointload.kN] - pos2report.Results.SpacerBoltForcesTL[0][Pointload.kN]), string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesTR[1][Pointload.kN] - pos2report.Results.SpacerBoltForcesTR[0][Pointload.kN]) });

                    l2 = "<Run Typography.Variants=\"Subscript\">u,wd,d</Run>";
                    loadState.Add(new List<string>() { "D" + l2 + " = ", string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesBL[1][Pointload.kN] - pos2report.Results.SpacerBoltForcesBL[0][Pointload.kN]), string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesBR[1][Pointload.kN] - pos2report.Results.SpacerBoltForcesBR[0][Pointload.kN]) });

                    base.WriteTableBlock(3, "", null, loadState, null, color, rowColBackColor, rowColForeColor);
                    loadState.Clear();

                    // Ws uses entry 2 against entry 0. Example: 0.40 kN with suction and 1.10 kN
                    // without give -0.70 kN, printed with its sign.
                    loadState.Add(new List<string>() { GeneralResource.Loadcase + " Ws:" });

                    l2 = "<Run Typography.Variants=\"Subscript\">o,ws,d</Run>";
                    loadState.Add(new List<string>() { "D" + l2 + " = ", string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesTL[2][Pointload.kN] - pos2report.Results.SpacerBoltForcesTL[0][Pointload.kN]), string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesTR[2][Pointload.kN] - pos2report.Results.SpacerBoltForcesTR[0][Pointload.kN]) });

                    l2 = "<Run Typography.Variants=\"Subscript\">u,ws,d</Run>";
                    loadState.Add(new List<string>() { "D" + l2 + " = ", string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesBL[2][Pointload.kN] - pos2report.Results.SpacerBoltForcesBL[0][Pointload.kN]), string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesBR[2][Pointload.kN] - pos2report.Results.SpacerBoltForcesBR[0][Pointload.kN]) });

                    base.WriteTableBlock(3, "", null, loadState, null, color, rowColBackColor, rowColForeColor);
                    loadState.Clear();
                }

                // Extra load combinations start at index 3, after G, Wd and Ws, and stop before
                // the last entry, which is the G case read above. Rows are added only where each
                // force list reaches i.
                for (int i = 3; i < pos2report.Results.SpacerBoltLoadCombiList.Count - 1; i++)
                {
                    // Example: six combinations run i = 3 and 4. Index 5 is the last entry and is
                    // skipped here.
                    var z = "Z<Run Typography.Variants=\"Subscript\">" + pos2report.Results.SpacerBoltLoadCombiList[i].Name + "</Run>";
                    var l3o = String.Format("D<Run Typography.Variants=\"Subscript\">o,z{0},d</Run>", pos2report.Results.SpacerBoltLoadCombiList[i].Name);
                    var l3u = String.Format("D<Run Typography.Variants=\"Subscript\">u,z{0},d</Run>", pos2report.Results.SpacerBoltLoadCombiList[i].Name);

                    loadState.Add(new List<string>() { GeneralResource.Loadcase + " " + z });
                    // Each row is guarded on its own. A combination whose forces are missing still
                    // gets its caption row, standing alone.
                    if (pos2report.Results.SpacerBoltForcesTL.Count > i && pos2report.Results.SpacerBoltForcesTR.Count > i)
                        loadState.Add(new List<string>() { l3o, string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesTL[i][Pointload.kN]), string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesTR[i][Pointload.kN]) });
                    if (pos2report.Results.SpacerBoltForcesBL.Count > i && pos2report.Results.SpacerBoltForcesBR.Count > i)
                        loadState.Add(new List<string>() { l3u, string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesBL[i][Pointload.kN]), string.Format("{0:0.00} kN", pos2report.Results.SpacerBoltForcesBR[i][Pointload.kN]) });

                    base.WriteTableBlock(3, "", null, loadState, null, color, rowColBackColor, rowColForeColor);
                    loadState.Clear();
                }

                // Min holds the suction design values (LoadDws) and max the pressure values
                // (LoadDwd).
                string hMax = GeneralResource.MaxH_G_Z; // Druck
                string hMin = GeneralResource.MinH_G_Z; // Zug

                // The subscripts o and u mark the top and bottom anchors, matching the rows of the
                // earlier per-anchor tables.
                string l4 = "D<Run Typography.Variants=\"Subscript\">o,d,max</Run>";
                string l5 = "D<Run Typography.Variants=\"Subscript\">u,d,max</Run>";

                string l4Min = "D<Run Typography.Variants=\"Subscript\">o,d,min</Run>";
                string l5Min = "D<Run Typography.Variants=\"Subscript\">u,d,min</Run>";

                // The minimum and maximum rows read LoadDws and LoadDwd from the anchors
                // themselves, not from the Results force lists.
                loadState.Add(new List<string>() { l4Min + " = ", string.Format("{0:0.00} kN", pos2report.SpacerBoltTL.LoadDws[Pointload.kN]), string.Format("{0:0.00} kN", pos2report.SpacerBoltTR.LoadDws[Pointload.kN]) });
                loadState.Add(new List<string>() { l5Min + " = ", string.Format("{0:0.00} kN", pos2report.SpacerBoltBL.LoadDws[Pointload.kN]), string.Format("{0:0.00} kN", pos2report.SpacerBoltBR.LoadDws[Pointload.kN]) });
                WriteTableBlock(3, hMin, null, loadState, null, color, rowColBackColor, rowColForeColor, false, null, null, "Left", "Right", "Left", null, null, true, "0,5");
                loadState.Clear();

                loadState.Add(new List<string>() { l4 + " = ", string.Format("{0:0.00} kN", pos2report.SpacerBoltTL.LoadDwd[Pointload.kN]), string.Format("{0:0.00} kN", pos2report.SpacerBoltTR.LoadDwd[Pointload.kN]) });
                loadState.Add(new List<string>() { l5 + " = ", string.Format("{0:0.00} kN", pos2report.SpacerBoltBL.LoadDwd[Pointload.kN]), string.Format("{0:0.00} kN", pos2report.SpacerBoltBR.LoadDwd[Pointload.kN]) });
                // The maximum table uses the short overload, unlike the minimum table before it.
                base.WriteTableBlock(3, hMax, null, loadState, null, color, rowColBackColor, rowColForeColor);
                loadState.Clear();

                // Lift-off is the characteristic dead load minus 1.2 times wind and extra loads. A
                // negative result means the anchor is pulled, which decides the suction hint
                // below.
                strDesc = GeneralResource.RSLiftOffLoad + " (D<Run Typography.Variants=\"Subscript\">g,k</Run>-1.2D<Run Typography.Variants=\"Subscript\">wd/s+zi,k</Run>):";

                string l6 = "D<Run Typography.Variants=\"Subscript\">o,s,k</Run>";
                string l7 = "D<Run Typography.Variants=\"Subscript\">u,s,k</Run>";

                // LiftOffLoad is printed as stored. The formula in the title is text only and is
                // not evaluated here.
                loadState.Add(new List<string>() { l6 + " = ", string.Format("{0:0.00} kN", pos2report.SpacerBoltTL.LiftOffLoad[Pointload.kN]), string.Format("{0:0.00} kN", pos2report.SpacerBoltTR.LiftOffLoad[Pointload.kN]) });
                loadState.Add(new List<string>() { l7 + " = ", string.Format("{0:0.00} kN", pos2report.SpacerBoltBL.LiftOffLoad[Pointload.kN]), string.Format("{0:0.00} kN", pos2report.SpacerBoltBR.LiftOffLoad[Pointload.kN]) });

                base.WriteTableBlock(3, strDesc, null, loadState, null, color, rowColBackColor, rowColForeColor);
                loadState.Clear();

                // Any negative lift-off writes the suction advice; otherwise the no-suction text
                // is written.
                if (pos2report.SpacerBoltTL.LiftOffLoad[Pointload.kN] < 0 || pos2report.SpacerBoltTR.LiftOffLoad[Pointload.kN] < 0 ||
                    pos2report.SpacerBoltBL.LiftOffLoad[Pointload.kN] < 0 || pos2report.SpacerBoltBR.LiftOffLoad[Pointload.kN] < 0)
                {
                    // This single advice line is in addition to the per-corner lines written after
                    // the horizontal anchor table.
                    WriteFLine(GeneralResource.SuctionAdvice1);
                }
                else
                    WriteFLine(GeneralResource.SuctionAdvice3);

                strDesc = GeneralResource.RSFixingLoads;

                table = loadState;
                table.Add(new List<string>() { "", GeneralResource.Left_Label, GeneralResource.Right_Label });

                table = loadState;
                // The anchor row uses ObdetiaStr, not NameWithLB as in the anchor choice table.
                table.Add(new List<string>() { GeneralResource.OBDETIAAnchor, pos2report.FPAnchorL.ObdetiaStr, pos2report.FPAnchorR.ObdetiaStr });

                // The fixing loads use the maximum combination at nMax.
                bool hasMax = pos2report.Results.FPAnchorForcesL.Count > nMax && pos2report.Results.FPAnchorForcesR.Count > nMax;
                // Without the maximum combination, all six value cells fall back to "-" and the
                // asterisk step is skipped.
                string fv1Max = hasMax ? string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesL[nMax][Pointload.kN]) : "-";
                string fv2Max = hasMax ? string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesR[nMax][Pointload.kN]) : "-";
                string fh1Max = hasMax ? string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesL[nMax][Pointload.kN] * Math.Tan(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad)) : "-";
                string fh2Max = hasMax ? string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesR[nMax][Pointload.kN] * Math.Tan(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad)) : "-";
                string fr1Max = hasMax ? string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesL[nMax][Pointload.kN] / Math.Cos(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad)) : "-";
                string fr2Max = hasMax ? string.Format("{0:0.00} kN", pos2report.Results.FPAnchorForcesR[nMax][Pointload.kN] / Math.Cos(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad)) : "-";
                // These types get an asterisk on their values, which HintVEd5Z5AZ explains later.
                if (hasMax && (pos2report.FPAnchorL.OBDETIA_type == EAnchorType.XT_ET_1 ||
                    pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_US10_12 ||
                    pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_EU15 || pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_TM15_SL32))
                {
                    // The asterisk is built by Superscript and placed between the number and the
                    // unit. Example: 12.345 kN becomes 12.35, then the raised *, then kN.
                    fv1Max = string.Format("{0:0.00}{1} kN", pos2report.Results.FPAnchorForcesL[nMax][Pointload.kN], Superscript("*", "", false));
                    fh1Max = string.Format("{0:0.00}{1} kN", pos2report.Results.FPAnchorForcesL[nMax][Pointload.kN] * Math.Tan(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad), Superscript("*", "", false));
                    fr1Max = string.Format("{0:0.00}{1} kN", pos2report.Results.FPAnchorForcesL[nMax][Pointload.kN] / Math.Cos(pos2report.FPAnchorL.Alpha * Calculation.Resources.CalcResource.DegToRad), Superscript("*", "", false));
                }
                if (hasMax && (pos2report.FPAnchorR.OBDETIA_type == EAnchorType.XT_ET_1 ||
                    pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_US10_12 ||
                    pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_EU15 || pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_TM15_SL32))
                {
                    fv2Max = string.Format("{0:0.00}{1} kN", pos2report.Results.FPAnchorForcesR[nMax][Pointload.kN], Superscript("*", "", false));
                    fh2Max = string.Format("{0:0.00}{1} kN", pos2report.Results.FPAnchorForcesR[nMax][Pointload.kN] * Math.Tan(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad), Superscript("*", "", false));
                    fr2Max = string.Format("{0:0.00}{1} kN", pos2report.Results.FPAnchorForcesR[nMax][Pointload.kN] / Math.Cos(pos2report.FPAnchorR.Alpha * Calculation.Resources.CalcResource.DegToRad), Superscript("*", "", false));
                }

                // Which values a type reports: T_ET_1, US10_12, EU10_SL36 and TM15_SL32 keep only
                // the resultant, Z86 types keep none, and all others keep vertical and horizontal
                // but not the resultant.
                if (pos2report.FPAnchorL.OBDETIA_type == EAnchorType.T_ET_1 ||
                    pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_US10_12 ||
                    pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_EU10_SL36 || pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_TM15_SL32)
                {
                    // These rules run after the asterisk step, so they can overwrite starred
                    // values. Example: a left US10_12 keeps only its starred resultant, while a
                    // left EU15 keeps starred V and H and loses the resultant in the else branch.
                    fv1Max = "-";
                    fh1Max = "-";
                }
                else if (pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_Z86 || pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_Z86_SL30)
                {
                    fv1Max = "-";
                    fh1Max = "-";
                    fr1Max = "-";
                }
                else
                {
                    // The else branch covers every type not named in the two tests above,
                    // including types that got no asterisk.
                    fr1Max = "-";
                }


                if (pos2report.FPAnchorR.OBDETIA_type == EAnchorType.T_ET_1 ||
                    pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_US10_12 ||
                    pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_EU10_SL36 || pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_TM15_SL32)
                {
                    fv2Max = "-";
                    fh2Max = "-";
                }
                else if (pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_Z86 || pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_Z86_SL30)
                {
                    fv2Max = "-";
                    fh2Max = "-";
                    fr2Max = "-";
                }
                else
                {
                    fr2Max = "-";
                }

                // l8Title and l10Title both begin with V Ed. They differ in the second symbol: F
                // v,d,max against R z,d,max.
                string l8Title = "V<Run Typography.Variants=\"Subscript\">Ed</Run> = F<Run Typography.Variants=\"Subscript\">v,d,max</Run> = ";
                string l9Title = "N<Run Typography.Variants=\"Subscript\">Ed</Run> = F<Run Typography.Variants=\"Subscript\">h,d,max</Run> = ";
                string l10Title = "V<Run Typography.Variants=\"Subscript\">Ed</Run> = R<Run Typography.Variants=\"Subscript\">z,d,max</Run> = ";

                // Separate copies per side let each switch blank a title for one side without
                // touching the other.
                string l8Title1 = l8Title;
                string l9Title1 = l9Title;
                string l10Title1 = l10Title;

                string l8Title2 = l8Title;
                string l9Title2 = l9Title;
                string l10Title2 = l10Title;

                #region -- Beratung --

                // A blank title hides that row for the side. Z86 hides all three rows, EU10 and
                // EU15 hide the resultant, and T_ET_1 and US10_12 hide V and N. Other types keep
                // all rows, even where the values above are "-".
                switch (pos2report.FPAnchorL.OBDETIA_type)
                {
                    // Z86_SL30 is not a case here. It keeps all three titles while its values were
                    // set to "-", so its rows show dashes.
                    case EAnchorType.OBDETIA_Z86:
                        l8Title1 = "";
                        l9Title1 = "";
                        l10Title1 = "";
                        break;
                    case EAnchorType.OBDETIA_EU10:
                        l10Title1 = "";
                        break;
                    case EAnchorType.OBDETIA_EU15:
                        l10Title1 = "";
                        break;
                    case EAnchorType.T_ET_1:
                        l8Title1 = "";
                        l9Title1 = "";
                        break;
                    case EAnchorType.OBDETIA_US10_12:
                        l8Title1 = "";
                        l9Title1 = "";
                        break;
                    default:
                        break;
                }

                // The right switch repeats the left one case for case.
                switch (pos2report.FPAnchorR.OBDETIA_type)
                {
                    case EAnchorType.OBDETIA_Z86:
                        l8Title2 = "";
                        l9Title2 = "";
                        l10Title2 = "";
                        break;
                    case EAnchorType.OBDETIA_EU10:
                        l10Title2 = "";
                        break;
                    case EAnchorType.OBDETIA_EU15:
                        l10Title2 = "";
                        break;
                    case EAnchorType.T_ET_1:
                        l8Title2 = "";
                        l9Title2 = "";
                        break;
                    case EAnchorType.OBDETIA_US10_12:
                        l8Title2 = "";
                        l9Title2 = "";
                        break;
                    default:
                        break;
                }

                // When both sides keep the same title, one row carries both values. Otherwise each
                // side gets its own row with "-" in the other column. The N and resultant rows
                // below follow the same rule.
                if (l8Title1 != "")
                {
                    // Example: a left EU15 and a right T_ET_1 give l8Title1 set and l8Title2
                    // blank, so the V row shows the left value and "-". The resultant row later
                    // shows "-" on the left and the right value.
                    if (l8Title1 == l8Title2)
                    {
                        loadState.Add(new List<string>() { l8Title1, fv1Max, fv2Max });
                    }
                    else
                    {
                        loadState.Add(new List<string>() { l8Title1, fv1Max, "-" });
                        if (l8Title2 != "")
                            loadState.Add(new List<string>() { l8Title2, "-", fv2Max });
                    }
                }
                else
                {
                    if (l8Title2 != "")
                        loadState.Add(new List<string>() { l8Title2, "-", fv2Max });
                }
                if (l9Title1 != "")
                {
                    if (l9Title1 == l9Title2)
                    {
                        loadState.Add(new List<string>() { l9Title1, fh1Max, fh2Max });
                    }
                    else
                    {
                        loadState.Add(new List<string>() { l9Title1, fh1Max, "-" });
                        if (l9Title2 != "")
                            loadState.Add(new List<string>() { l9Title2, "-", fh2Max });
                    }
                }
                else
                {
                    if (l9Title2 != "")
                        loadState.Add(new List<string>() { l9Title2, "-", fh2Max });
                }
                if (l10Title1 != "")
                {
                    if (l10Title1 == l10Title2)
                    {
                        loadState.Add(new List<string>() { l10Title1, fr1Max, fr2Max });
                    }
                    else
                    {
                        loadState.Add(new List<string>() { l10Title1, fr1Max, "-" });
                        if (l10Title2 != "")
                            loadState.Add(new List<string>() { l10Title2, "-", fr2Max });
                    }
                }
                else
                {
                    if (l10Title2 != "")
                        loadState.Add(new List<string>() { l10Title2, "-", fr2Max });
                }

                // Only when both sides are the same Z86 variant are dash rows added, so the table
                // is not left without V and N.
                if ((pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_Z86 && pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_Z86) ||
                    (pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_Z86_SL30 && pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_Z86_SL30))
                {
                    // A mixed pair of Z86 and Z86_SL30 gets no dash rows here, but the Z86_SL30
                    // side still shows the three dash rows kept by its titles.
                    loadState.Add(new List<string>() { "V<Run Typography.Variants=\"Subscript\">Ed</Run> = ", "-", "-" });
                    loadState.Add(new List<string>() { "N<Run Typography.Variants=\"Subscript\">Ed</Run> = ", "-", "-" });
                }

                #endregion

                // The fixing load table and the support table share width0, with 120 for the label
                // column.
                List<Int32> width0 = new List<int>();
                width0.Add(120);
                width0.Add(0);
                width0.Add(0);

                WriteTableBlock(3, strDesc, null, loadState, null, color, rowColBackColor, rowColForeColor, false, width0, null, "Left", "Right", "Left", null, null, false, "0,5");
                loadState.Clear();

                // The footnote is written if any side carries the asterisk set at the fixing
                // loads.
                if (pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_EU15 ||
                    pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_US10_12 ||
                    pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_EU15 ||
                    pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_US10_12 ||
                    pos2report.FPAnchorL.OBDETIA_type == EAnchorType.XT_ET_1 || pos2report.FPAnchorL.OBDETIA_type == EAnchorType.OBDETIA_TM15_SL32 ||
                    pos2report.FPAnchorR.OBDETIA_type == EAnchorType.XT_ET_1 || pos2report.FPAnchorR.OBDETIA_type == EAnchorType.OBDETIA_TM15_SL32)
                {
                    // This test does not depend on hasMax, so the note appears for these types
                    // even when no asterisk was set.
                    WriteFLine(GeneralResource.HintVEd5Z5AZ);
                }


                // Length-based types show as "DS". A chosen LD part replaces the type name in the
                // caption.
                string BT1 = (pos2report.SpacerBoltTL.Type <= EHorizontalAnchorType.DS25 || pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.DS13_SL30) ? "DS" : pos2report.SpacerBoltTL.Type.ToString();
                // Example: DS25 prints as DS, and HB2_12x60 prints as its enum name. Any non-empty
                // LD replaces either.
                string BT2 = (pos2report.SpacerBoltTR.Type <= EHorizontalAnchorType.DS25 || pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.DS13_SL30) ? "DS" : pos2report.SpacerBoltTR.Type.ToString();

                if (pos2report.SpacerBoltTL.LD != "") BT1 = pos2report.SpacerBoltTL.LD;
                if (pos2report.SpacerBoltTR.LD != "") BT2 = pos2report.SpacerBoltTR.LD;

                // The top support header is always added, while the bottom header depends on the
                // anchor types.
                loadState.Add(new List<string>() { GeneralResource.SupportTop_Header, "", "" });

                // The LD factor is 1.9 and rises to 2.1 for LD-A parts. Example: D = -3.00 kN with
                // LD-A gives NEd = 6.30 kN.
                double f_LD_1 = 1.9;
                // Both sides start at 1.9, and each is raised on its own to 2.1 for an LD-A part.
                double f_LD_2 = 1.9;

                if (pos2report.SpacerBoltTL.LD.StartsWith("LD-A")) f_LD_1 = 2.1;
                if (pos2report.SpacerBoltTR.LD.StartsWith("LD-A")) f_LD_2 = 2.1;

                // When neither top side has an LD, the LD and HKZ rows are skipped, leaving only
                // the type-based blocks and the dash row.
                if (pos2report.SpacerBoltTL.LD != "" || pos2report.SpacerBoltTR.LD != "")
                {
                    // A side whose LD starts with LD- shows a value, and the other side shows "-".
                    // Example: a left LD-A with LoadDws -3.00 kN gives 6.30 kN and f = 2.1.
                    if (pos2report.SpacerBoltTL.LD.StartsWith("LD-") || pos2report.SpacerBoltTR.LD.StartsWith("LD-"))
                    {
                        loadState.Add(new List<string>() { "<Underline>LD/LD-A</Underline>" });
                        // Suction forces are negative, so they are negated to give a positive
                        // tension value.
                        loadState.Add(new List<string>() { "N<Run Typography.Variants=\"Subscript\">Ed</Run> = f * D<Run Typography.Variants=\"Subscript\">o,d,min</Run> =",
                            pos2report.SpacerBoltTL.LD.StartsWith("LD-")? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]*f_LD_1): "-",
                               pos2report.SpacerBoltTR.LD.StartsWith("LD-")? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]* f_LD_2): "-" });
                        // f is printed with ToString, so under a culture with a decimal comma 1.9
                        // appears as 1,9.
                        loadState.Add(new List<string>() { "f =",
                            pos2report.SpacerBoltTL.LD.StartsWith("LD-")? f_LD_1.ToString() : "-",
                               pos2report.SpacerBoltTR.LD.StartsWith("LD-")? f_LD_2.ToString() : "-" });
                    }
                    // The left cell always shows the negated LoadDws. The right cell needs an HKZ
                    // LD and a negative LoadDws, otherwise it shows "-". Example: a left LoadDws
                    // of -1.50 kN prints 1.50 kN.
                    if (pos2report.SpacerBoltTL.LD.StartsWith("HKZ-"))
                    {
                        loadState.Add(new List<string>() { String.Format("<Underline>{0}</Underline>", "HKZ"), "", "" });
                        loadState.Add(new List<string>() { String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentF),
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]),
                            (pos2report.SpacerBoltTR.LD.StartsWith("HKZ-") && pos2report.SpacerBoltTR.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]): "-" });
                        // The V row prints the same negated value as the N row, under the
                        // ComponentB label.
                        loadState.Add(new List<string>() { String.Format("V<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentB),
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]),
                            (pos2report.SpacerBoltTR.LD.StartsWith("HKZ-") && pos2report.SpacerBoltTR.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]) : "-" });
                    }
                    // The right-only HKZ block runs only when the left side is not HKZ; otherwise
                    // the left block above already holds both columns.
                    if (!pos2report.SpacerBoltTL.LD.StartsWith("HKZ-") && pos2report.SpacerBoltTR.LD.StartsWith("HKZ-"))
                    {
                        // Here the left cell shows "-" unless the left side qualifies, and the
                        // right cell is the negated right LoadDws.
                        loadState.Add(new List<string>() { String.Format("<Underline>{0}</Underline>", "HKZ"), "", "" });
                        loadState.Add(new List<string>() { String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentF),
                            (pos2report.SpacerBoltTL.LD.StartsWith("HKZ-") && pos2report.SpacerBoltTL.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]) : "-",
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]) });
                        loadState.Add(new List<string>() { String.Format("V<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentB),
                            (pos2report.SpacerBoltTL.LD.StartsWith("HKZ-") && pos2report.SpacerBoltTL.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]) : "-",
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]) });
                    }
                }

                #region -- other types --

                //Tension (Hook anchor/Deck Support type)

                if (pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.HB2_12x60 &&
                    pos2report.SpacerBoltTL.LoadDws[Pointload.kN] < 0)
                {
                    // The caption is BT1, the type name or LD chosen earlier. Example: a left
                    // LoadDws of -2.40 kN prints 2.40 kN in both rows.
                    loadState.Add(new List<string>() { String.Format("<Underline>{0}</Underline>", BT1), "", "" });
                    loadState.Add(new List<string>() { String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">o,d,min</Run> =", GeneralResource.ComponentF),
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]),
                            (pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.HB2_12x60 && pos2report.SpacerBoltTR.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]) : "-",
                        });
                    loadState.Add(new List<string>()
                    {
                        String.Format("V<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">o,d,min</Run> =", GeneralResource.ComponentB),
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]),
                            (pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.HB2_12x60 && pos2report.SpacerBoltTR.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]) : "-",
                    });
                }

                //Tension (fixed transomhook anchor/Cranked support type)
                if (pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.HA_KQZ &&
                    pos2report.SpacerBoltTL.LoadDws[Pointload.kN] < 0)
                {
                    // This block has the same layout as the HB2_12x60 block, for HA_KQZ anchors
                    // under suction.
                    loadState.Add(new List<string>() { String.Format("<Underline>{0}</Underline>", BT1), "", "" });
                    loadState.Add(new List<string>() { String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">o,d,min</Run> =", GeneralResource.ComponentF),
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]),
                            (pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.HA_KQZ && pos2report.SpacerBoltTR.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]) : "-",
                        });
                    loadState.Add(new List<string>()
                    {
                        String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">o,d,min</Run> =", GeneralResource.ComponentB),
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]),
                            (pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.HA_KQZ && pos2report.SpacerBoltTR.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]) : "-",
                    });
                }

                #endregion // other

                if (pos2report.SpacerBoltTL.Type != EHorizontalAnchorType.HB2_12x60 &&
                pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.HB2_12x60 &&
                    pos2report.SpacerBoltTR.LoadDws[Pointload.kN] < 0)
                {
                    // This block runs when only the right top anchor is HB2_12x60 under suction,
                    // and its caption is BT2.
                    loadState.Add(new List<string>() { String.Format("<Underline>{0}</Underline>", BT2), "", "" });
                    loadState.Add(new List<string>() { String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">o,d,min</Run> =", GeneralResource.ComponentF),
                            (pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.HB2_12x60 && pos2report.SpacerBoltTL.LoadDws[Pointload.kN] < 0) ? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]) : "-",
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]),
                        });
                    loadState.Add(new List<string>()
                    {
                        String.Format("V<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">o,d,min</Run> =", GeneralResource.ComponentB),
                            (pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.HB2_12x60 && pos2report.SpacerBoltTL.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]) : "-",
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]),
                    });
                }

                if (pos2report.SpacerBoltTL.Type != EHorizontalAnchorType.HA_KQZ &&
                pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.HA_KQZ &&
                    pos2report.SpacerBoltTR.LoadDws[Pointload.kN] < 0)
                {
                    // This is the HA_KQZ counterpart for a right-only top anchor, also captioned
                    // with BT2.
                    loadState.Add(new List<string>() { String.Format("<Underline>{0}</Underline>", BT2), "", "" });
                    loadState.Add(new List<string>() { String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">o,d,min</Run> =", GeneralResource.ComponentF),
                            (pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.HA_KQZ && pos2report.SpacerBoltTL.LoadDws[Pointload.kN] < 0) ? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]) : "-",
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]),
                        });
                    loadState.Add(new List<string>()
                    {
                        String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">o,d,min</Run> =", GeneralResource.ComponentB),
                            (pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.HA_KQZ && pos2report.SpacerBoltTL.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltTL.LoadDws[Pointload.kN]) : "-",
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltTR.LoadDws[Pointload.kN]),
                    });
                }

                // When neither top anchor takes suction, a single dash row stands in for the
                // tension line.
                if (pos2report.SpacerBoltTL.LoadDws[Pointload.kN] >= 0 && pos2report.SpacerBoltTR.LoadDws[Pointload.kN] >= 0)
                {
                    // Example: top LoadDws values of 0.5 and 1.2 kN give this row with two dashes.
                    // Any negative top value leaves it out.
                    loadState.Add(new List<string>() { "N<Run Typography.Variants=\"Subscript\">Ed</Run> = D<Run Typography.Variants=\"Subscript\">o,d,min</Run> =", "-", "-" });
                }

                // A one-cell empty row separates the top and bottom supports in the same table.
                loadState.Add(new List<string>() { "" });

                // BT1 and BT2 are rebuilt from the bottom anchors by the same rules as for the
                // top.
                BT1 = (pos2report.SpacerBoltBL.Type <= EHorizontalAnchorType.DS25 || pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.DS13_SL30) ? "DS" : pos2report.SpacerBoltBL.Type.ToString();
                BT2 = (pos2report.SpacerBoltBR.Type <= EHorizontalAnchorType.DS25 || pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.DS13_SL30) ? "DS" : pos2report.SpacerBoltBR.Type.ToString();
                if (pos2report.SpacerBoltBL.LD != "") BT1 = pos2report.SpacerBoltBL.LD;
                if (pos2report.SpacerBoltBR.LD != "") BT2 = pos2report.SpacerBoltBR.LD;

                // The bottom support header is left out when either bottom anchor is HFV.
                if (pos2report.SpacerBoltBL.Type != EHorizontalAnchorType.HFV &&
                    pos2report.SpacerBoltBR.Type != EHorizontalAnchorType.HFV)
                {
                    loadState.Add(new List<string>() { GeneralResource.SupportBottom_Header, "", "" });
                }

                // The factors are set again for the bottom side, so a value set for the top
                // side does not carry over.
                f_LD_1 = pos2report.SpacerBoltBL.LD.StartsWith("LD-A") ? 2.1 : 1.9;
                f_LD_2 = pos2report.SpacerBoltBR.LD.StartsWith("LD-A") ? 2.1 : 1.9;

                // The bottom LD and HKZ rows follow the top rules, read from the bottom anchors.
                if (pos2report.SpacerBoltBL.LD != "" || pos2report.SpacerBoltBR.LD != "")
                {
                    if (pos2report.SpacerBoltBL.LD.StartsWith("LD-") || pos2report.SpacerBoltBR.LD.StartsWith("LD-"))
                    {
                        loadState.Add(new List<string>() { "<Underline>LD/LD-A</Underline>" });
                        // Example: a bottom left LD starting with LD- but not LD-A, with LoadDws
                        // -2.00 kN and factor 1.9, gives 3.80 kN.
                        loadState.Add(new List<string>() { "N<Run Typography.Variants=\"Subscript\">Ed</Run> = f * D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =",
                            pos2report.SpacerBoltBL.LD.StartsWith("LD-")? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]*f_LD_1): "-",
                               pos2report.SpacerBoltBR.LD.StartsWith("LD-")? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]* f_LD_2): "-" });
                        loadState.Add(new List<string>() { "f =",
                            pos2report.SpacerBoltBL.LD.StartsWith("LD-")? f_LD_1.ToString() : "-",
                               pos2report.SpacerBoltBR.LD.StartsWith("LD-")? f_LD_2.ToString() : "-" });
                    }
                    if (pos2report.SpacerBoltBL.LD.StartsWith("HKZ-"))
                    {
                        loadState.Add(new List<string>() { String.Format("<Underline>{0}</Underline>", "HKZ"), "", "" });
                        loadState.Add(new List<string>() { String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentF),
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]),
                            (pos2report.SpacerBoltBR.LD.StartsWith("HKZ-") && pos2report.SpacerBoltBR.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]) : "-" });
                        loadState.Add(new List<string>() { String.Format("V<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentB),
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]),
                            (pos2report.SpacerBoltBR.LD.StartsWith("HKZ-") && pos2report.SpacerBoltBR.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]) : "-" });
                    }
                    if (!pos2report.SpacerBoltBL.LD.StartsWith("HKZ-") && pos2report.SpacerBoltBR.LD.StartsWith("HKZ-"))
                    {
                        loadState.Add(new List<string>() { String.Format("<Underline>{0}</Underline>", "HKZ"), "", "" });
                        loadState.Add(new List<string>() { String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentF),
                            (pos2report.SpacerBoltBL.LD.StartsWith("HKZ-") && pos2report.SpacerBoltBL.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]) : "-",
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]) });
                        loadState.Add(new List<string>() { String.Format("V<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentB),
                            (pos2report.SpacerBoltBL.LD.StartsWith("HKZ-") && pos2report.SpacerBoltBL.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]) : "-",
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]) });
                    }
                }

                #region -- other types --

                //Tension (Hook anchor/Deck Support type)

                if (pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.HB2_12x60 &&
                    pos2report.SpacerBoltBL.LoadDws[Pointload.kN] < 0)
                {
                    // This is the bottom HB2_12x60 block, with the same layout as on top but with
                    // the u subscript.
                    loadState.Add(new List<string>() { String.Format("<Underline>{0}</Underline>", BT1), "", "" });
                    loadState.Add(new List<string>() { String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentF),
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]),
                            (pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.HB2_12x60 && pos2report.SpacerBoltBR.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]) : "-"
                        });
                    loadState.Add(new List<string>()
                    {
                        String.Format("V<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentB),
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]),
                            (pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.HB2_12x60 && pos2report.SpacerBoltBR.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]) : "-"
                    });
                }

                //Tension (fixed transomhook anchor/Cranked support type)
                if (pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.HA_KQZ &&
                    pos2report.SpacerBoltBL.LoadDws[Pointload.kN] < 0)
                {
                    // This is the bottom HA_KQZ block for a left anchor under suction, captioned
                    // with BT1.
                    loadState.Add(new List<string>() { String.Format("<Underline>{0}</Underline>", BT1), "", "" });
                    loadState.Add(new List<string>() { String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentF),
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]),
                            (pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.HA_KQZ && pos2report.SpacerBoltBR.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]) : "-"
                        });
                    loadState.Add(new List<string>()
                    {
                        String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentB),
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]),
                            (pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.HA_KQZ && pos2report.SpacerBoltBR.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]) : "-"
                    });
                }

                #endregion // other

                if (pos2report.SpacerBoltBL.Type != EHorizontalAnchorType.HB2_12x60 &&
                pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.HB2_12x60 &&
                    pos2report.SpacerBoltBR.LoadDws[Pointload.kN] < 0)
                {
                    // This is the right-only bottom HB2_12x60 block, captioned with BT2.
                    loadState.Add(new List<string>() { String.Format("<Underline>{0}</Underline>", BT2), "", "" });
                    loadState.Add(new List<string>() { String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentF),
                            (pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.HB2_12x60 && pos2report.SpacerBoltBL.LoadDws[Pointload.kN] < 0) ? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]) : "-",
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]),
                        });
                    loadState.Add(new List<string>()
                    {
                        String.Format("V<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentB),
                            (pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.HB2_12x60 && pos2report.SpacerBoltBL.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]) : "-",
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]),
                    });
                }

                if (pos2report.SpacerBoltBL.Type != EHorizontalAnchorType.HA_KQZ &&
                pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.HA_KQZ &&
                    pos2report.SpacerBoltBR.LoadDws[Pointload.kN] < 0)
                {
                    // This is the right-only bottom HA_KQZ block, captioned with BT2.
                    loadState.Add(new List<string>() { String.Format("<Underline>{0}</Underline>", BT2), "", "" });
                    loadState.Add(new List<string>() { String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentF),
                            (pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.HA_KQZ && pos2report.SpacerBoltBL.LoadDws[Pointload.kN] < 0) ? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]) : "-",
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]),
                        });
                    loadState.Add(new List<string>()
                    {
                        String.Format("N<Run Typography.Variants=\"Subscript\">Ed,{0}</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", GeneralResource.ComponentB),
                            (pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.HA_KQZ && pos2report.SpacerBoltBL.LoadDws[Pointload.kN] < 0)? string.Format("{0:0.00} kN", -pos2report.SpacerBoltBL.LoadDws[Pointload.kN]) : "-",
                            string.Format("{0:0.00} kN", -pos2report.SpacerBoltBR.LoadDws[Pointload.kN]),
                    });
                }

                // As with the top, a dash row is shown when neither bottom anchor takes suction.
                if (pos2report.SpacerBoltBL.LoadDws[Pointload.kN] >= 0 && pos2report.SpacerBoltBR.LoadDws[Pointload.kN] >= 0)
                {
                    loadState.Add(new List<string>() { "N<Run Typography.Variants=\"Subscript\">Ed</Run> = D<Run Typography.Variants=\"Subscript\">u,d,min</Run> =", "-", "-" });
                }

                // The top and bottom parts go out as one untitled table, and then the list is
                // cleared.
                WriteTableBlock(3, "", null, loadState, null, color, rowColBackColor, rowColForeColor, false, width0, null, "Left", "Right", "Left", null, null, false, "0,5");
                loadState.Clear();

                #endregion

                // The proof text is appended with no further processing, so it must already be
                // valid FlowDocument markup at this point in the document.
                sb.Append(strPrSt);

                // The bill of materials is added only when the calculation produced no warnings
                // and the option is set.
                if (warnL.Count == 0 && bMatList)
                {
                    // Only warnL blocks the list. A failed proof found only through a zero alpha
                    // or a zero Frd does not. The rows from GetBillOfMaterialData go to
                    // getMaterialListText2, and nothing else here uses them.
                    List<BomData> ret = BomData.GetBillOfMaterialData(pos2report);
                    getMaterialListText2(ret);
                }

                if (bElementPlan)
                {
                    // The element plan starts on a new page, in a figure of fixed height 1000.
                    sb.Append("<Section BreakPageBefore=\"true\">");

                    // The plan markup is inserted raw and is not parsed like the canvas, so no
                    // height is read from it. The figure uses the fixed 1000 instead.
                    sb.Append("<Paragraph>");
                    sb.Append("<Figure HorizontalAnchor=\"ContentLeft\" VerticalAnchor=\"ContentTop\" Height=\"1000\" Width=\"1Content\">");
                    sb.Append("<Paragraph>");
                    sb.Append(pos2report.Geometry.XElementPlan); // element plan
                    sb.Append("</Paragraph>");
                    sb.Append("</Figure>");
                    sb.Append("</Paragraph>");

                    // The section is closed before ExitFlowDocument runs, which keeps the markup
                    // nesting balanced.
                    sb.Append("</Section>");
                }

                // Closes what InitFlowDocument opened; it must run before sb is returned.
                ExitFlowDocument();

                // The string is taken after ExitFlowDocument has run. The early returns at the top
                // give an empty string instead.
                return sb.ToString();
            }
            catch (Exception ee)
            {
                throw ee;
            }

            #endregion
        }
    }
}
