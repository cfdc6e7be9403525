/*
 * Builds report tables for one spacer bolt and turns a stored element plan into a temporary XPS
 * document. AddDSTables and AddHFVTables each collect rows as lists of strings: a geometry table
 * from the bolt and catalogue values, and a numbered parts list with order numbers. Each then
 * appends a two-cell XAML figure to the shared builder sb through WriteTableBlock. Catalogue
 * values come from getDataFromDTKdata, keyed by type, thread and LD text; order numbers come from
 * BomData, from the bolt or from fixed literals. CreateXpsDTKElementPlanBakckground fills sb
 * between InitFlowDocument and ExitFlowDocument, parses the result and writes it through
 * DocumentPaginatorWrapper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Xml;
using OBDETIA.Contracts;
using SellaVia.Common;
using SellaVia.Measurement;
using OBDETIA.ViewModel.Resources;
using System.Drawing.Printing;
using OBDETIA.Project;

namespace OBDETIA.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Исформация по распорным болтам
        /// </summary>
        public void AddDSTables(ISpacerBolt spacerBolt, double thickness)
        {
            // All rows are built before anything is appended, so a lookup that throws before the
            // writing stage adds nothing to sb.
            try
            {
                string hrattr = "Black";
                string headerattr = "Black";

                //Распорный болт EN 1992-4
                string headerStr = GeneralResource.DT_GEOTITLE_DS;

                // Four cells per row: a symbol and value from the bolt, then a symbol and a
                // catalogue value looked up with the row key "M" + Thread, e.g. Thread "12" gives
                // "M12".
                List<List<string>> leftTable1 = new List<List<string>>
                {
                    new List<string>{"f", String.Format("{0:0.0}", thickness),"s",getDataFromDTKdata( spacerBolt.TypeStr, "M" + spacerBolt.Thread,"s")},
                    new List<string>{"b", String.Format("{0:0.0}", spacerBolt.Cavity),"M", spacerBolt.Thread},
                    new List<string>{"d","","h",getDataFromDTKdata( spacerBolt.TypeStr, "M" + spacerBolt.Thread,"h")}
                };

                // LD-A is tested before LD- because it also starts with LD-. Substring(5) drops
                // five characters, so an LD of "LD-A-6.0" gives the key "LF6.0" in the LD-A table.
                if (spacerBolt.LD.StartsWith("LD-A"))
                {
                    leftTable1.Add(new List<string> { "L", String.Format("{0:0.0}", spacerBolt.Length), "L" + Superscript("*", "", false), getDataFromDTKdata("LD-A", "LF" + spacerBolt.LD.Substring(5), "L") });
                    leftTable1.Add(new List<string> { "a", getDataFromDTKdata("LD-A", "LF" + spacerBolt.LD.Substring(5), "a"), "x", getDataFromDTKdata("LD-A", "LF" + spacerBolt.LD.Substring(5), "x") });
                    leftTable1.Add(new List<string> { "t", getDataFromDTKdata("LD-A", "LF" + spacerBolt.LD.Substring(5), "t"), "y", getDataFromDTKdata("LD-A", "LF" + spacerBolt.LD.Substring(5), "y") });
                }
                else if (spacerBolt.LD.StartsWith("LD-"))
                {
                    // Substring(3) drops "LD-", so "LD-6.0" gives the key "LF6.0" in the LD table.
                    leftTable1.Add(new List<string> { "L", String.Format("{0:0.0}", spacerBolt.Length), "L" + Superscript("*", "", false), getDataFromDTKdata("LD", "LF" + spacerBolt.LD.Substring(3), "L") });
                    leftTable1.Add(new List<string> { "a", getDataFromDTKdata("LD", "LF" + spacerBolt.LD.Substring(3), "a"), "x", getDataFromDTKdata("LD", "LF" + spacerBolt.LD.Substring(3), "x") });
                    leftTable1.Add(new List<string> { "t", getDataFromDTKdata("LD", "LF" + spacerBolt.LD.Substring(3), "t"), "y", getDataFromDTKdata("LD", "LF" + spacerBolt.LD.Substring(3), "y") });
                    // Only the plain LD branch has a Ø row, looked up with a lower-case ø column.
                    leftTable1.Add(new List<string> { "Ø", getDataFromDTKdata("LD", "LF" + spacerBolt.LD.Substring(3), "ø"), "", "" });
                }
                else
                {
                    // Without an LD, DS13_SL30 shows only L; DS18 shows e* from the catalogue
                    // column e7; every other type shows e* as "-".
                    if (spacerBolt.Type != EHorizontalAnchorType.DS13_SL30)
                        leftTable1.Add(spacerBolt.Type == EHorizontalAnchorType.DS18 ? new List<string> { "L", String.Format("{0:0.0}", spacerBolt.Length), "e" + Superscript("*", "", false), getDataFromDTKdata(spacerBolt.TypeStr, "M" + spacerBolt.Thread, "e7") } : new List<string> { "L", String.Format("{0:0.0}", spacerBolt.Length), "e" + Superscript("*", "", false), "-" });
                    else
                        leftTable1.Add(new List<string> { "L", String.Format("{0:0.0}", spacerBolt.Length), "", "" });
                }
                // Every type except DS13_SL30 ends with the e and LH rows, whatever its LD.
                if (spacerBolt.Type != EHorizontalAnchorType.DS13_SL30)
                    leftTable1.Add(new List<string> { "e", getDataFromDTKdata(spacerBolt.TypeStr, "M" + spacerBolt.Thread, "e"),"LH", getDataFromDTKdata(spacerBolt.TypeStr, "M" + spacerBolt.Thread,"LH")});

                List<int> tableColumnWidth1 = new List<int> { 100, 65, 100, 65 };
                //Листинг комплектующих
                string strDS1 = "", strDS2 = "", strDS3 = "";
                // Order numbers come back through the ref arguments; strDS1 and strDS2 fill the
                // order cells of the M and E component rows below.
                BomData.CalcDSOrderNo(DataBaseService, spacerBolt, ref strDS1, ref strDS2, ref strDS3);
                List<string> headerBom = new List<string>
                {
                    GeneralResource.RSNr,
                    GeneralResource.ArticleName,
                    GeneralResource.DT_ArticalNr,
                    GeneralResource.Number
                };
                // Five widths for the five cells of each parts row: item number, sub-item number,
                // article text, order number and quantity.
                List<int> bomtableColumnWidth = new List<int> { 15, 25, 160, 95, 45 };
                List<int> bomtableColumnType = new List<int> { 2, 1, 1, 1 };

                // Top-level rows carry their number in the first cell; sub-items leave it empty
                // and put "n.m" in the second.
                List<List<string>> allTable1 = new List<List<string>>();

                // For DS13 and DS13_SL30 with an LD, item 1 is the fixing, item 2 the LD and item
                // 3 the DS-13 set; without an LD, the DS-13 set alone is item 1.
                if (spacerBolt.Type == EHorizontalAnchorType.DS13 || spacerBolt.Type == EHorizontalAnchorType.DS13_SL30)
                {
                    if (spacerBolt.LD.StartsWith("LD-"))
                    {
                        string strH, strM, strHOrderNo, strMuOrderNo, strUSOrderNo, strAnchor, MT;

                        strH = strM = strHOrderNo = strMuOrderNo = strUSOrderNo = strAnchor = "";

                        MT = "M";
                        int Pos = 1;

                        // An empty Fix2 leaves the fixing text and order numbers empty and MT as
                        // "M".
                        if (spacerBolt.Fix2 != "")
                        {
                            string[] tmpFix = spacerBolt.Fix2.Split('+'); //"HB-BZ-12x65-A4 + US-M12-A4-DIN125 + MU-M12-A4-DIN934"

                            // At first the whole first part is taken as the fixing, and strM gets
                            // its order number after trailing spaces are trimmed.
                            strH = tmpFix[0];
                            BomData.CalcFixingOrderNo(DataBaseService, tmpFix[0].TrimEnd(' '), ref strM);

                            // With two or more parts, the first becomes the anchor, whose order
                            // number stays in strM, and the second becomes the fixing. MT is the
                            // text from 'M' to the next 'x', else to the next '-', else to the
                            // end: for "US-M12-A4-DIN125 ", s = 3, there is no 'x', d = 6 and MT =
                            // "M12".
                            if (tmpFix.Length > 1)
                            {
                                strAnchor = tmpFix[0];
                                strH = tmpFix[1].TrimStart(' ');
                                int s = strH.IndexOf('M');
                                int d = strH.IndexOf('x');
                                if (d < 0) d = strH.IndexOf('-', s);
                                if (d < 0) d = strH.Length;
                                MT = strH.Substring(s, d - s);

                                BomData.CalcFixingOrderNo(DataBaseService, strH, ref strHOrderNo);
                            }
                            else
                            {
                                // For a single fixing: with HB-BZ, the two characters at index 6
                                // follow "M", so "HB-BZ-12x65-A4" gives "M12"; with HB-VMZ, MT is
                                // three characters from the first 'M' after index 6; any other
                                // prefix keeps "M".
                                if (strH.StartsWith("HB-BZ"))
                                    MT = "M" + strH.Substring(6, 2);
                                else if (strH.StartsWith("HB-VMZ"))
                                {
                                    int s = strH.Substring(6).IndexOf('M');
                                    MT = strH.Substring(6).Substring(s, 3);
                                }

                            }

                            // Nut and washer order numbers are looked up by names built from MT,
                            // e.g. MU-M12-DIN934-A4 and US-M12-DIN125-A4.
                            strMuOrderNo = getDataFromDTKdata("Mutter", string.Format("MU-{0}-DIN934-A4", MT), "OrderNo");
                            strUSOrderNo = getDataFromDTKdata("Unterscheibe", string.Format("US-{0}-DIN125-A4", MT), "OrderNo");

                        }

                        // With an anchor, it is item 1 and the fixing, washer and nut are 1.1 to
                        // 1.3; otherwise the fixing is item 1, with washer and nut as 1.1 and 1.2.
                        if (strAnchor != "")
                        {
                            allTable1.Add(new List<string> { "1", "", strAnchor, strM, "1" });
                            allTable1.Add(new List<string> { "", "1.1", strH, strHOrderNo, string.Format("{0}",  Pos) });
                            allTable1.Add(new List<string> { "", "1.2", string.Format("US-{0}-DIN125-A4", MT), strUSOrderNo, "1" });
                            allTable1.Add(new List<string> { "", "1.3", string.Format("MU-{0}-DIN934-A4", MT), strMuOrderNo, "1" });
                        }
                        else
                        {
                            allTable1.Add(new List<string> { "1", "", strH, strM, string.Format("{0}", Pos) });
                            allTable1.Add(new List<string> { "", "1.1", string.Format("US-{0}-DIN125-A4", MT), strUSOrderNo, "1" });
                            allTable1.Add(new List<string> { "", "1.2", string.Format("MU-{0}-DIN934-A4", MT), strMuOrderNo, "1" });
                        }

                        // Item 2 is the LD text with "-A4" appended, together with the bolt's LD
                        // order number.
                        allTable1.Add(new List<string> { "2", "", string.Format("{0}-A4", spacerBolt.LD, spacerBolt.Length), spacerBolt.orderNoLD, "1" });

                        // Every LD variant except LD-A gets a screw row 2.1: M12 x 40 for LD-6.0
                        // and M12 x 30 for the rest.
                        if (!spacerBolt.LD.StartsWith("LD-A"))
                        {
                            if (spacerBolt.LD.StartsWith("LD-6.0"))
                                allTable1.Add(new List<string> { "", "2.1", "HSK - M12 x 40 - A4 - DIN933", "7000002305", "1" });
                            else
                                allTable1.Add(new List<string> { "", "2.1", "HSK - M12 x 30 - A4 - DIN933", "7000200323", "1" });
                        }

                        if (spacerBolt.Type == EHorizontalAnchorType.DS13_SL30)
                        {
                            // Thread is text and is inserted as it is, while the 0 format rounds
                            // Cavity and Length to whole numbers; e.g. Thread "12" with Cavity
                            // 30.0 gives DS-13-SL30-12-30-A4.
                            allTable1.Add(new List<string> { "3", "", string.Format("DS-13-SL30-{0:0}-{1:0}-A4", spacerBolt.Thread, spacerBolt.Cavity), "", "1" });
                            allTable1.Add(new List<string> { "", "3.1", string.Format("DS-1-M{0:0}-{1:0}-A4-{2}", spacerBolt.Thread, spacerBolt.Length, GeneralResource.ComponentM), strDS1, "1" });
                            allTable1.Add(new List<string> { "", "3.2", string.Format("DS-3-SL30-M{0:0}-A4-{1}", spacerBolt.Thread, GeneralResource.ComponentE), strDS2, "1" });
                        }
                        else
                        {
                            allTable1.Add(new List<string> { "3", "", string.Format("DS-13-{0:0}-{1:0}-A4", spacerBolt.Thread, spacerBolt.Cavity), "", "1" });
                            allTable1.Add(new List<string> { "", "3.1", string.Format("DS-1-M{0:0}-{1:0}-A4-{2}", spacerBolt.Thread, spacerBolt.Length, GeneralResource.ComponentM), strDS1, "1" });
                            allTable1.Add(new List<string> { "", "3.2", string.Format("DS-3-M{0:0}-A4-{1}", spacerBolt.Thread, GeneralResource.ComponentE), strDS2, "1" });
                            // Thread "10" adds a washer as 3.3; other threads keep a 3.3 row
                            // filled with dashes.
                            if (spacerBolt.Thread == "10")
                                allTable1.Add(new List<string> { "", "3.3", string.Format("US-M{0}-A4-DIN9021", spacerBolt.Thread, GeneralResource.ComponentM), "3000020543", "1" });
                            else
                                allTable1.Add(new List<string> { "", "3.3", "-", "-", "-" });
                        }
                    }
                    else
                    {
                        // Without an LD, the DS-13 set is item 1, with the same component rows
                        // numbered 1.1 and 1.2.
                        if (spacerBolt.Type == EHorizontalAnchorType.DS13_SL30)
                        {
                            allTable1.Add(new List<string> { "1", "", string.Format("DS-13-SL30-{0:0}-{1:0}-A4", spacerBolt.Thread, spacerBolt.Cavity), "", "1" });
                            allTable1.Add(new List<string> { "", "1.1", string.Format("DS-1-M{0:0}-{1:0}-A4-{2}", spacerBolt.Thread, spacerBolt.Length, GeneralResource.ComponentM), strDS1, "1" });
                            allTable1.Add(new List<string> { "", "1.2", string.Format("DS-3-SL30-M{0:0}-A4-{1}", spacerBolt.Thread, GeneralResource.ComponentE), strDS2, "1" });
                        }
                        else
                        {
                            allTable1.Add(new List<string> { "1", "", string.Format("DS-13-{0:0}-{1:0}-A4", spacerBolt.Thread, spacerBolt.Cavity), "", "1" });
                            allTable1.Add(new List<string> { "", "1.1", string.Format("DS-1-M{0:0}-{1:0}-A4-{2}", spacerBolt.Thread, spacerBolt.Length, GeneralResource.ComponentM), strDS1, "1" });
                            allTable1.Add(new List<string> { "", "1.2", string.Format("DS-3-M{0:0}-A4-{1}", spacerBolt.Thread, GeneralResource.ComponentE), strDS2, "1" });
                        }
                    }
                }
                else if (spacerBolt.Type == EHorizontalAnchorType.DS18)
                {
                    //DS-7-M10-PV;3000023352
                    //DS-7-M12-PV;3000023353
                    //DS-7-M16-PV;3000020832
                    //DS-7-M20-PV;3000020833
                    Dictionary<string, string> DSPV = new Dictionary<string, string>() { { "DS-7-M10-PVC", "3000023352" }, { "DS-7-M12-PVC", "3000023353" }, { "DS-7-M16-PVC", "3000020832" }, { "DS-7-M20-PVC", "3000020833" } };
                    // The E component order number comes from the table above, keyed by thread:
                    // Thread "16" gives the key DS-7-M16-PVC. Only threads 10, 12, 16 and 20 have
                    // an entry.
                    string strDS7 = DSPV[string.Format("DS-7-M{0:0}-PVC", spacerBolt.Thread)];
                    // The DS18 set is item 1, followed by the M component with strDS1 and then the
                    // PVC, plate and nut E components as 1.2 to 1.4.
                    allTable1.Add(new List<string> { "1", "", string.Format("DS-18-M{0:0}-{1:0}-A4", spacerBolt.Thread, spacerBolt.Length), "", "1" });
                    allTable1.Add(new List<string> { "", "1.1", string.Format("DS-1-M{0:0}-{1:0}-A4-{2}", spacerBolt.Thread, spacerBolt.Length, GeneralResource.ComponentM), strDS1, "1" });
                    allTable1.Add(new List<string> { "", "1.2", string.Format("DS-7-M{0:0}-PVC-{1}", spacerBolt.Thread, GeneralResource.ComponentE), strDS7, "1" });
                    allTable1.Add(new List<string> { "", "1.3", string.Format("DS-8-M{0:0}-A4-{1}-{2}", spacerBolt.Thread, GeneralResource.DT_DRUCKPLATTE, GeneralResource.ComponentE), strDS2, "1" });
                    allTable1.Add(new List<string> { "", "1.4", string.Format("DS-8-M{0:0}-A4-{1}-{2}", spacerBolt.Thread, GeneralResource.DT_MUTTER, GeneralResource.ComponentE), strDS2, "1" });
                }
                else if ((int)spacerBolt.Type <= 3)
                {
                    allTable1.Add(new List<string> { "1", "", string.Format("DS-25-M{0:0}-{1:0}-A4", spacerBolt.Thread, spacerBolt.Length), "", "1" });
                    allTable1.Add(new List<string> { "", "1.1", string.Format("DS-2-M{0:0}-{1:0}-A4-{2}", spacerBolt.Thread, spacerBolt.Length, GeneralResource.ComponentM), strDS1, "1" });
                    allTable1.Add(new List<string> { "", "1.2", string.Format("DS-5-M{0:0}-A4-{1}", spacerBolt.Thread, GeneralResource.ComponentE), strDS2, "1" });
                }

                // Two 341-wide cells in one figure, kept together on a page: geometry on the left,
                // parts list on the right.
                sb.Append("<Paragraph  KeepTogether=\"True\">");
                sb.Append("<Figure HorizontalAnchor=\"ContentCenter\" VerticalAnchor=\"ContentTop\" Width=\"1Content\" Margin=\"0\" Padding=\"0,0\" HorizontalOffset=\"0\">");
                sb.Append("<Table CellSpacing=\"5\">");
                sb.Append("<Table.Columns>");
                sb.Append("<TableColumn Width=\"341\"/>"); //341
                sb.Append("<TableColumn Width=\"341\"/>"); //341
                sb.Append("</Table.Columns>");
                sb.Append("<TableRowGroup>");
                sb.Append("<TableRow>");
                sb.Append("<TableCell>");
                // A four-column geometry table under headerStr; the parts call instead passes
                // headerBom and bomtableColumnType for its header and cell types.
                WriteTableBlock(4, headerStr, null, leftTable1, null, null, headerattr, hrattr, true, tableColumnWidth1, null, "Center", "Left", "Left", null, null, true, "0, 10, 0, 0");
                sb.Append("</TableCell>");
                sb.Append("<TableCell>");
                WriteTableBlock(5, "", null, allTable1, null, null, headerattr, hrattr, true, bomtableColumnWidth, null, "Center", "Center", "Left", headerBom, bomtableColumnType, true, "0, 10, 0, 0");
                sb.Append("</TableCell>");
                sb.Append("</TableRow>");
                sb.Append("</TableRowGroup>");
                sb.Append("</Table>");
                sb.Append("</Figure>");
                sb.Append("</Paragraph>");
                leftTable1.Clear();
                allTable1.Clear();
            }
            catch (Exception ex)
            {
                string mes = ex.Message;
                throw;
            }
        }

        /// <summary>
        /// Writes the HFV variant. Thread is either a code containing "SL30" or three parts
        /// separated by '/'. In the second case the first part chooses the article text of row 1,
        /// the second that of the dowel row 3 and the third that of row 2. orderNo holds the
        /// matching order numbers, separated by '/'.
        /// </summary>
        public void AddHFVTables(ISpacerBolt spacerBolt, double thickness)
        {
            try
            {
                string hrattr = "Black";
                string headerattr = "Black";

                //Таблица HFV
                List<List<string>> rightTable1 = new List<List<string>>();
                // Invariant culture with one decimal, so the text compares as "2.5" below whatever
                // the user's culture; SL30 codes show Frd with two decimals instead.
                string loadGroup = spacerBolt.LoadGroup[Pointload.kN].ToString("0.0", CultureInfo.InvariantCulture);
                if (spacerBolt.Thread.Contains("SL30"))
                    loadGroup = spacerBolt.Frd[Pointload.kN].ToString("0.00", CultureInfo.InvariantCulture);
                // A small table of the HFV code and the load group in kN, drawn above the geometry
                // table.
                rightTable1.Add(new List<string> { "HFV", String.Format("{0}", spacerBolt.Thread) });
                //Нагрузочная группа
                rightTable1.Add(new List<string> { GeneralResource.DT_LOADGROUP, String.Format("{0} kN", loadGroup) });

                List<int> tableColumnWidth3 = new List<int> { 215, 125 };

                string headerStr = GeneralResource.DT_GEOTITLE_DS;

                List<List<string>> leftTable1 = new List<List<string>>();

                // SL30 shows thickness f, cavity b and a fixed r1,min of 250; other codes show f,
                // f/2 and the bend values.
                if (spacerBolt.Thread.Contains("SL30"))
                {
                    leftTable1.Add(new List<string> { "f", thickness.ToString("F1", CultureInfo.InvariantCulture), "b", spacerBolt.Cavity.ToString("F1", CultureInfo.InvariantCulture) });
                    leftTable1.Add(new List<string> { "r" + Subscript("1,min", "", false), "250", "", "" });
                }
                else
                {
                    //спиральная арматура f/2
                    leftTable1.Add(new List<string> { "f", thickness.ToString("F1", CultureInfo.InvariantCulture), "f/2", (thickness / 2).ToString("F1", CultureInfo.InvariantCulture) });
                    //Места отгиба d(5)
                    //1) D = 16, L = 170 (LG = 2.5 kN)
                    //2) D = 20, L = 170
                    if (loadGroup == "2.5")
                        leftTable1.Add(new List<string> { "D", "16", "L", "170" });
                    else
                        leftTable1.Add(new List<string> { "D", "20", "L", "170" });
                }

                List<int> tableColumnWidth1 = new List<int> { 100, 70, 100, 70 };
                //Листинг комплектующих
                string[] strParts = spacerBolt.Thread.Split('/');

                // Defaults used when a part matches none of the cases below; row 3 always uses
                // dorn.
                string hls = GeneralResource.DT_Passhuelse;
                string dorn = GeneralResource.DT_Dorn;
                string feds = GeneralResource.DT_Passhuelse;
                string kappeM = GeneralResource.DT_HFVKappeM;
                // Spiral reinforcement count: one for each of the first and third parts that is 1,
                // 5 or 9, and only when HFV_B is HFV-B-WB or HFV-B-A4, so the result is 0, 1 or 2.
                int spirale = 0;

                // SL30 uses the two cap texts for rows 3 and 4 and counts no spiral.
                if (spacerBolt.Thread.Contains("SL30"))
                {
                    hls = GeneralResource.DT_HFVKappeO;
                    feds = GeneralResource.DT_HFVKappeU;
                }
                else
                {
                    if (strParts[0] == "1") hls = GeneralResource.DT_Ovalhuelse;
                    else if (strParts[0] == "2") hls = GeneralResource.DT_Langlochplatte;

                    if (strParts[2] == "4") feds = GeneralResource.DT_Moertelhuelse;
                    else if (strParts[2] == "7") feds = GeneralResource.DT_FesterDorn;
                    else if (strParts[2] == "9") feds = GeneralResource.DT_Moertelhuelse;

                    if ((spacerBolt.HFV_B == "HFV-B-WB" || spacerBolt.HFV_B == "HFV-B-A4")
                        && (strParts[0] == "1" || strParts[0] == "5" || strParts[0] == "9"))
                        spirale += 1;
                    if ((spacerBolt.HFV_B == "HFV-B-WB" || spacerBolt.HFV_B == "HFV-B-A4")
                        && (strParts[2] == "1" || strParts[2] == "5" || strParts[2] == "9"))
                        spirale += 1;
                }

                string[] strings = spacerBolt.orderNo.Split('/');

                // When orderNo does not have exactly three '/'-separated parts, it is recalculated
                // once; a result that is still short leaves the missing numbers empty.
                if (strings.Count() != 3)
                {
                    spacerBolt.CalcDSOrderNo(DataBaseService);
                    strings = spacerBolt.orderNo.Split('/');
                }

                string strH = "", strM = "", strF = "";
                if (strings.Count() > 0)
                    strH = strings[0];
                if (strings.Count() > 1)
                    strM = strings[1];
                if (strings.Count() > 2)
                    strF = strings[2];

                // A nine-character number is completed with the first five characters of strH,
                // e.g. strH "abcde12345" and strM "123456789" give "abcde123456789"; strH then
                // needs at least five characters.
                if (strM.Length == 9)
                    strM = strM.Insert(0, strH.Substring(0, 5));
                if (strF.Length == 9)
                    strF = strF.Insert(0, strH.Substring(0, 5));

                string VZ03, VZ04;

                // The cap order number depends on whether the load group is exactly 2.5 kN, and
                // the spiral order number on HFV-B-WB versus any other HFV_B.
                VZ03 = spacerBolt.LoadGroup[Pointload.kN] == 2.5 ? "7000001632" : "7000001633";
                VZ04 = spacerBolt.HFV_B == "HFV-B-WB" ? "7000200223" : "7000200224";

                //Листинг комплектующих HFV
                List<string> headerBom = new List<string>
                {
                    GeneralResource.RSNr,
                    GeneralResource.ArticleName,
                    GeneralResource.DT_ArticalNr,
                    GeneralResource.Number
                };
                List<int> bomtableColumnWidth = new List<int> { 15, 25, 160, 95, 45 };
                List<int> bomtableColumnType = new List<int> { 2, 1, 1, 1 };

                List<List<string>> allTable1 = new List<List<string>>();

                if (spacerBolt.Thread.Contains("SL30"))
                {
                    int k = 1;
                    // k is 2 for SL30x2 codes and 1 otherwise; quantities scale with it, so k = 2
                    // gives 4, 2, 2, 2 and 8 pieces for rows 1 to 5.
                    if (spacerBolt.Thread.Contains("SL30x2")) k = 2;
                    allTable1.Add(new List<string> { "1", "", string.Format("HFV-SL30-{0}", GeneralResource.ComponentE), strH, (k * 2).ToString() });
                    allTable1.Add(new List<string> { "2", "", string.Format("HFV-3-2.5-16x200-A4-{0}-{1}", dorn, GeneralResource.ComponentM), strM, String.Format("{0}", k) });
                    allTable1.Add(new List<string> { "3", "", string.Format("HFV-O-SL30-{0}-{1}", hls, GeneralResource.ComponentE), "7000201595", String.Format("{0}", k) });
                    allTable1.Add(new List<string> { "4", "", string.Format("HFV-U-SL30-{0}-{1}", feds, GeneralResource.ComponentE), "7000201596", String.Format("{0}", k) });
                    allTable1.Add(new List<string> { "5", "", string.Format("HFV-M2-SL30-{0}-{1}", kappeM, GeneralResource.ComponentM), "7000201597", (k * 4).ToString() });
                }
                else
                {
                    allTable1.Add(new List<string> { "1", "", string.Format("HFV-{0}-{1}-{2}", strParts[0], hls, GeneralResource.ComponentE), strH, "1" });
                    allTable1.Add(new List<string> { "2", "", string.Format("HFV-{0}-{1}-{2}", strParts[2], feds, GeneralResource.ComponentE), strF, "1" });
                    // When the third part is 7, row 2 already takes the DT_FesterDorn text and the
                    // dowel row 3 is left out.
                    if (strParts[2] != "7")
                        allTable1.Add(new List<string> { "3", "", string.Format("HFV-{0}-{1}-{2}", strParts[1], dorn, GeneralResource.ComponentM), strM, "1" });

                    // Row 4 is listed when any of the three parts is 1, 5 or 9, but its order
                    // number and count are filled only when spirale is above zero; otherwise both
                    // are dashes.
                    if ((strParts.Contains("1") || strParts.Contains("5") || strParts.Contains("9")))
                    {
                        allTable1.Add(new List<string>
                            {
                                "4", "",
                                string.Format("HFV-B-{0}", GeneralResource.DT_Spiralbewehrung,
                                    GeneralResource.ComponentE),
                                spirale != 0 ? VZ04 : "-",
                                spirale != 0 ? spirale.ToString() : "-"
                            }
                        );
                    }

                    // The cap row 5 appears only for first part 1.
                    if (strParts[0] == "1")
                        allTable1.Add(new List<string> { "5", "", string.Format("HFV-K-{0}-{1}", GeneralResource.DT_Kappe, GeneralResource.ComponentM), VZ03, "1" });
                }

                sb.Append("<Paragraph  KeepTogether=\"True\">");
                sb.Append("<Figure HorizontalAnchor=\"ContentCenter\" VerticalAnchor=\"ContentTop\" Width=\"1Content\" Margin=\"0\" Padding=\"0,0\" HorizontalOffset=\"0\">");
                sb.Append("<Table CellSpacing=\"5\">");
                sb.Append("<Table.Columns>");
                sb.Append("<TableColumn Width=\"341\"/>"); //341
                sb.Append("<TableColumn Width=\"341\"/>"); //341
                sb.Append("</Table.Columns>");
                sb.Append("<TableRowGroup>");
                sb.Append("<TableRow>");
                sb.Append("<TableCell>");
                // The left cell stacks the two-column code and load group table above the
                // four-column geometry table.
                WriteTableBlock(2, "", null, rightTable1, null, null, headerattr, hrattr, true, tableColumnWidth3, null, "Left", "Left", "Left", null, null, true, "0, 10, 0, 0");
                WriteTableBlock(4, headerStr, null, leftTable1, null, null, headerattr, hrattr, true, tableColumnWidth1, null, "Center", "Left", "Left", null, null, true, "0, 10, 0, 0");
                sb.Append("</TableCell>");
                sb.Append("<TableCell>");
                WriteTableBlock(5, "", null, allTable1, null, null, headerattr, hrattr, true, bomtableColumnWidth, null, "Center", "Center", "Left", headerBom, bomtableColumnType, true, "0, 10, 0, 0");
                sb.Append("</TableCell>");
                sb.Append("</TableRow>");
                sb.Append("</TableRowGroup>");
                sb.Append("</Table>");
                sb.Append("</Figure>");
                sb.Append("</Paragraph>");
                rightTable1.Clear();
                leftTable1.Clear();
                allTable1.Clear();
            }
            catch (Exception ex)
            {
                string mes = ex.Message;
                throw;
            }
        }

        /// <summary>
        /// Puts the position's stored element plan XAML into a one-section flow document and writes
        /// it, paginated, into a new XPS file in the temp folder. Returns the document still open,
        /// with ReportFileName set to its path; returns null when there is no position or no plan.
        /// </summary>
        public XpsDocument CreateXpsDTKElementPlanBakckground()
        {
            try
            {
                if (pos2report == null) return null;

                // The temp folder path plus a random name and .xps gives a fresh file on each
                // call.
                string strFileName = Path.GetTempPath() + Path.GetRandomFileName();
                strFileName += ".xps";

                XpsDocument xpsDoc = new XpsDocument(strFileName, FileAccess.ReadWrite);

                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDoc);

                string content = "";

                // An empty plan string returns null without building the flow document.
                if (pos2report.Geometry.XElementPlan == "")
                    return null;

                var cultureInfo = CultureInfo.InvariantCulture;

                // sb is filled between InitFlowDocument and ExitFlowDocument. The plan text is
                // inserted unchanged, so it must be valid XAML inside a Paragraph, or
                // XamlReader.Load fails.
                InitFlowDocument("Arial", "12", "330", "");
                // The plan starts on a new page, in a top-left figure 1000 high.
                sb.Append("<Section BreakPageBefore=\"true\">");
                sb.Append("<Paragraph>");
                sb.Append("<Figure HorizontalAnchor=\"ContentLeft\" VerticalAnchor=\"ContentTop\" Height=\"1000\" Width=\"1Content\">");
                sb.Append("<Paragraph>");
                sb.Append(pos2report.Geometry.XElementPlan);
                sb.Append("</Paragraph>");
                sb.Append("</Figure>");
                sb.Append("</Paragraph>");
                sb.Append("</Section>");
                ExitFlowDocument();

                content = sb.ToString();

                StringReader stringReader = new StringReader(content);
                XmlReader xmlReader = XmlReader.Create(stringReader);
                FlowDocument tmpDoc = new FlowDocument();


                // Parsing the XAML and writing the pages run synchronously through
                // Dispatcher.Invoke, so the FlowDocument and its visuals are created and used on
                // the dispatcher's thread.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    tmpDoc = XamlReader.Load(xmlReader) as FlowDocument;
                    DocumentPaginator docpag = ((IDocumentPaginatorSource)tmpDoc).DocumentPaginator;
                    // A page of 794 x 1123 with 24 on each side; header, numbering and watermark
                    // follow this generator's current settings.
                    docpag = new DocumentPaginatorWrapper(docpag, new Size(794, 1123), new Size(24, 24), Pos2Report, bMatList, PageStartNr, PageNrPrefix, PageNrSuffix, Showwatermaker);
                    writer.Write(docpag);
                    // Read after Write, when every page has been laid out.
                    PageCount = docpag.PageCount;
                }));


                ReportFileName = strFileName;
                return xpsDoc;
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
