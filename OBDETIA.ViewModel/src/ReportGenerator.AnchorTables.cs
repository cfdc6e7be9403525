/*
 * Builds three report tables for an OBDETIA-3 or OBDETIA-5 anchor: load data (colour coding,
 * tightening torque, wrench sizes), a geometry table in mm, and a numbered parts list with order
 * numbers. Both methods turn the load group into a one-decimal invariant string. That string is
 * the "LF…" row key for every getDataFromDTKdata lookup and the case label of the nut-size switch.
 * Assembly order numbers come from BomData.CalcOBDETIAOrderNo, and OBDETIA-5 fixing numbers from
 * BomData.CalcFixingOrderNo, each through a ref string. Each table is built as rows of string
 * cells and passed to WriteTableBlock, so the call order sets the order of the tables in the
 * report.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SellaVia.Measurement;
using OBDETIA.Contracts;
using System.Windows;
using Microsoft.Win32;
using OBDETIA.ViewModel.Resources;
using System.Globalization;


namespace OBDETIA.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Writes the OBDETIA-3 tables for one anchor; thickness is printed as the "f" dimension.
        /// The parts list has a support-arm group (1), a body group (2), the embedded part (3) and,
        /// except for SL30 variants, a stirrup row (4).
        /// </summary>
        public void AddOBDETIA3Tables(IFPAnchor FPAnchore, double thickness)
        {
            try 
            {
                string TitleColor = "Black";
                string TablesColor = "Black";
                // The "0.0" format with invariant culture gives keys such as "8.0" or "11.5"
                // whatever the user's locale. The "LF{loadgroup}" lookups and the switch labels
                // below only match in this form.
                string loadgroup = FPAnchore.LoadGroup[Pointload.kN].ToString("0.0", CultureInfo.InvariantCulture);

                // colorCoding is a key, not display text; it is passed through
                // GetGeneralResourceString before it goes in the table.
                string colorCoding = getDataFromDTKdata("OBDETIA-3", $"LF{loadgroup}", "ColorCoding");
                string dmin = getDataFromDTKdata("OBDETIA-3", $"LF{loadgroup}", "dmin");
                string armin = getDataFromDTKdata("OBDETIA-3", $"LF{loadgroup}", "armin");

                List<List<string>> obdetiaTable = new List<List<string>>();

                // Table containing the load 
                obdetiaTable.Add(new List<string> { GeneralResource.DT_LOADGROUP, $"{loadgroup} kN" });
                // Each row is a label/value pair, matching the two columns declared in the first
                // WriteTableBlock call.
                obdetiaTable.Add(new List<string> { GeneralResource.DT_COLORCODING, GetGeneralResourceString(colorCoding) });
                // Torque and wrench sizes are read as strings from the same "OBDETIA-3" row and
                // printed unchanged.
                obdetiaTable.Add(new List<string> { GeneralResource.DT_TIGHTENINGTORQUE, getDataFromDTKdata("OBDETIA-3", $"LF{loadgroup}", "TighteningTorque")});
                obdetiaTable.Add(new List<string> { GeneralResource.DT_WRENCH_E, getDataFromDTKdata("OBDETIA-3", $"LF{loadgroup}", "WrenchE") });
                obdetiaTable.Add(new List<string> { GeneralResource.DT_WRENCH_M, getDataFromDTKdata("OBDETIA-3", $"LF{loadgroup}", "WrenchM") });

                // Widths for the two columns: label, then value.
                List<int> coloumsize = new List<int> { 210, 120 };

                // The leading 2 matches the two cells in every row of obdetiaTable; the title is
                // empty, so the block prints without a heading.
                WriteTableBlock(2, "", null, obdetiaTable, null, null,
                                TitleColor, TablesColor, true, coloumsize,
                                null, "Left", "Left");


                // Geo Table for dimensions
                obdetiaTable.Clear();
                string strTitle = GeneralResource.DT_GEOTITLE;
                // Each row holds two symbol/value pairs for the four-column layout. ΔU is the
                // absolute gap between hx and y in mm; for example, hx 150 and y 120 give "30.0".
                // string.Format uses the current culture, so the decimal separator here can differ
                // from the invariant load group.
                obdetiaTable.Add(new List<string> { "f", string.Format("{0:0.0}", thickness), "ΔU", string.Format("{0:0.0}", Math.Abs(FPAnchore.hx[Linear.mm] - FPAnchore.y[Linear.mm])) });
                obdetiaTable.Add(new List<string> { "b", string.Format("{0:0.0}", FPAnchore.Cavity), "c" + Subscript("r,min"), string.Format("{0:0.0}", FPAnchore.crmin[Linear.mm]) });
                obdetiaTable.Add(new List<string> { "br", string.Format("{0:0.0}", FPAnchore.y[Linear.mm]), "b" + Subscript("r,min"), string.Format("{0:0.0}", FPAnchore.brmin[Linear.mm]) });
                // a_r,min and d_min come from the load-group row read above, as stored text rather
                // than formatted numbers.
                obdetiaTable.Add(new List<string> { "hx/hxA", string.Format("{0:0.0}", FPAnchore.hx[Linear.mm]), "a" + Subscript("r,min"), armin });
                obdetiaTable.Add(new List<string> { SymbolCodes.aplha, string.Format("{0:0.0}", FPAnchore.Alpha), "d" + Subscript("min"), dmin });
                // In OBDETIA-3 the a_r and S_z values always print as "-", and d and d_r are left
                // blank.
                obdetiaTable.Add(new List<string> { "a" + Subscript("r"), "-", "d", "" });
                obdetiaTable.Add(new List<string> { "S" + Subscript("z"), "-", "d" + Subscript("r"), "" });
                // Four widths, one per cell of each geometry row.
                coloumsize = new List<int> { 100, 65, 100, 65 };

                // The geometry block takes four columns and the DT_GEOTITLE heading.
                WriteTableBlock(4, strTitle, null, obdetiaTable, null, null,
                                                TitleColor, TablesColor, true, coloumsize,
                                                null, "Center", "Left");

                // Standartbauteile
                obdetiaTable.Clear();
                // The header has four labels; the data rows below have five cells, led by a
                // position and a sub-position.
                List<string> headerRow = new List<string> { GeneralResource.RSNr, GeneralResource.ArticleName, GeneralResource.DT_ArticalNr, GeneralResource.Number };
                List<int> coloumWith = new List<int> { 15, 25, 160, 95, 45 };
                // One alignment code for each header label.
                List<int> alignment = new List<int> { 2, 1, 1, 1};

                List<List<string>> standardPartsTable = new List<List<string>>();
                // Order number keys for the anchor body (-M-, including the perforated band type),
                // the support arm part (-R-) and the embedded part (-E-). For example, a ObdetiaStr of
                // "OBDETIA-3" with load group 8 and lb "LB" gives "OBDETIA-3-M-8.0-LB".
                string orderno = $"{FPAnchore.ObdetiaStr}-M-{FPAnchore.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}-{FPAnchore.lb}";
                // The support-arm key has no band-type suffix; for example, "OBDETIA-3" at 8 kN
                // gives "OBDETIA-3-R-8.0".
                string orderno2 = $"{FPAnchore.ObdetiaStr}-R-{FPAnchore.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}";
                // The embedded-part key keeps the full ObdetiaStr, so "-SL30" stays in it even for
                // SL30 variants.
                string orderno3 = $"{FPAnchore.ObdetiaStr}-E-{FPAnchore.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}";
                string orderno3arcm = "";
                string orderno3full = "";
                string orderno3Parent = "";

                // For an SL30 variant, "-SL30" is dropped from the body and arm keys. For example,
                // "OBDETIA-3-SL30" at 8 kN with lb "LB" gives "OBDETIA-3-M-8.0-LB".
                if(FPAnchore.ObdetiaStr.Contains("SL30"))
                {
                    orderno = $"{FPAnchore.ObdetiaStr.Replace("-SL30","")}-M-{FPAnchore.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}-{FPAnchore.lb}";
                    orderno2 = $"{FPAnchore.ObdetiaStr.Replace("-SL30", "")}-R-{FPAnchore.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}";
                    orderno3full = "4000200084";
                }

                // CalcOBDETIAOrderNo fills the ref string from the database. The preset SL30 value is
                // passed in as the starting value.
                BomData.CalcOBDETIAOrderNo(DataBaseService, orderno2, ref orderno3arcm);
                BomData.CalcOBDETIAOrderNo(DataBaseService, orderno3, ref orderno3full);

                // Band type "SK" shows the OnRequest text in place of a body order number, and no
                // database lookup is made for it.
                if (FPAnchore.lb == "SK") 
                    orderno3Parent = GeneralResource.OnRequest;
                else
                    BomData.CalcOBDETIAOrderNo(DataBaseService, orderno, ref orderno3Parent);

                // StirrupsR names the stirrup in the support-arm group (row 1.3); StirrupsE feeds
                // row 4.
                string SteigbuegelType = getDataFromDTKdata("OBDETIA-3", $"LF{loadgroup}", "StirrupsR");
                string M = "M";

                // Maps the load-group text to a thread size for the nut and washer keys. For
                // example, "11.5" gives "M12" and the key "MU-M12-DIN934-A4". A load group not
                // listed keeps the bare "M", giving "MU-M-DIN934-A4".
                switch (loadgroup)
                {
                    case "5.0":
                        M = "M8";
                        break;
                    case "8.0":
                        M = "M10";
                        break;
                    case "11.5":
                        M = "M12";
                        break;
                    case "16.0":
                        M = "M14";
                        break;
                    case "22.0":
                        M = "M16";
                        break;
                    case "34.0":
                        M = "M20";
                        break;
                    case "46.0":
                        M = "M27";
                        break;
                    case "54.0":
                        M = "M30";
                        break;
                    default:
                        break;
                }
                // Nut and washer order numbers are read by the key built from the thread size,
                // each from its own table.
                string mutter = getDataFromDTKdata("Mutter", $"MU-{M}-DIN934-A4", "OrderNo");

                string unterct = getDataFromDTKdata("Unterscheibe", $"US-{M}-DIN125-A4", "OrderNo");


                string[] temp = FPAnchore.ObdetiaStr.Split('-');
                // The locking bolt, band, support arm and recess former are all looked up per load
                // group. The band column is picked by lb, for example "OrderNo-LB".
                string VBolzenOrderno = getDataFromDTKdata("Verriegelungsbolzen", $"LF{loadgroup}", "OrderNo");
                // The second dash-separated segment of ObdetiaStr picks the stirrup column. A ObdetiaStr
                // without a '-' throws here.
                string steigbgOrderno = getDataFromDTKdata("Steigbuegel", $"LF{loadgroup}", $"OrderNo-{temp[1]}");
                string LBandOrderno = getDataFromDTKdata("Lochband", $"LF{loadgroup}", $"OrderNo-{FPAnchore.lb}");
                string TragArmOrderno = getDataFromDTKdata("Tragarm", $"LF{loadgroup}", "OrderNo");
                string AussCKrOrderno = getDataFromDTKdata("Aussparungskoerper", $"LF{loadgroup}", "OrderNo");


                // geschosshohe Anker 

                standardPartsTable.Add(new List<string> { "1", "", $"{FPAnchore.ObdetiaStr}-R-{loadgroup}-A4", orderno3arcm, "1" });
                // Rows are position, sub-position, article text, order number and quantity.
                // Sub-rows leave the position cell empty so they print under their parent row.
                standardPartsTable.Add(new List<string> { "", "1.1", $"{FPAnchore.ObdetiaStr}-{GeneralResource.DT_TRAGARM}-{loadgroup}-A4", TragArmOrderno, "1" });
                standardPartsTable.Add(new List<string> { "", "1.2", $"{FPAnchore.ObdetiaStr}-{GeneralResource.DT_AUSSPARUNGSKOERPER}-{loadgroup}-A4", AussCKrOrderno, "1" });
                // The stirrup is not ordered, so its order cell holds the DT_ROHBAUSEITIG resource
                // text.
                standardPartsTable.Add(new List<string> { "", "1.3", $"{GeneralResource.DT_STIRRUP}-{SteigbuegelType}-B500A(B500B)", GeneralResource.DT_ROHBAUSEITIG, "1" });

                // normale Anker
                standardPartsTable.Add(new List<string> { "2", "", $"{FPAnchore.ObdetiaStr}-M-{loadgroup}-{FPAnchore.Cavity.ToString("F0", CultureInfo.InvariantCulture)}-A4", orderno3Parent, "1" });
                // Row 2.1 is labelled with DT_PENDELBOLZEN but holds the order number read from
                // the "Steigbuegel" table.
                standardPartsTable.Add(new List<string> { "", "2.1", $"{FPAnchore.ObdetiaStr}-{GeneralResource.DT_PENDELBOLZEN}", steigbgOrderno, "1" });
                standardPartsTable.Add(new List<string> { "", "2.2", $"{FPAnchore.ObdetiaStr}-{GeneralResource.DT_LOCHBAND}", LBandOrderno, "1" });
                // Nut and washer names repeat the lookup keys, so the printed size always matches
                // the order number's key.
                standardPartsTable.Add(new List<string> { "", "2.3", $"MU-{M}-DIN934-A4", mutter, "1" });
                standardPartsTable.Add(new List<string> { "", "2.4", $"US-{M}-DIN125-A4", unterct, "1" });
                standardPartsTable.Add(new List<string> { "", "2.5", $"{GeneralResource.DT_VERRIEGELUNGSBOLZEN}-{loadgroup}-A4", VBolzenOrderno, "1" });

                // The embedded part uses the shared "OBDETIA-3/5" name, whatever ObdetiaStr is.
                standardPartsTable.Add(new List<string> { "3", "", $"OBDETIA-3/5-E-{loadgroup}-A4", orderno3full, "1" });

                string steigBuegelType2 = getDataFromDTKdata("OBDETIA-3", $"LF{loadgroup}", "StirrupsE");
                // SL30 variants have no row 4; for the others, two stirrups of the StirrupsE type
                // are listed.
                if (!FPAnchore.ObdetiaStr.Contains("SL30"))
                    standardPartsTable.Add(new List<string> { "4", "", $"{GeneralResource.DT_STIRRUP}-{steigBuegelType2}-B500A(B500B)", GeneralResource.DT_ROHBAUSEITIG, "2" });

                // Five columns, with the header row and per-column alignment; the trailing
                // arguments are passed the same way in both methods.
                WriteTableBlock(5, "", null, standardPartsTable, null, null,
                                TitleColor, TablesColor, true, coloumWith,
                                null, "Center", "Center", "Left", headerRow, alignment, true, "0,20");
                // The list is local, so clearing it here has no effect outside this call.
                standardPartsTable.Clear();
            }
            catch (Exception e)
            {
                // The exception is rethrown with "throw;", which keeps its original stack trace,
                // so the caller sees any lookup or parsing failure.
                string test = e.Message;
                throw;
            }
        }

        /// <summary>
        /// Writes the OBDETIA-5 tables. Unlike OBDETIA-3, group 1 of the parts list comes from the
        /// anchor's fixingThread text in place of a support arm. Group 2 adds spacer rows for some
        /// variants.
        /// </summary>
        public void AddOBDETIA5Tables(IFPAnchor FPAnchore, double thickness)
        {
            try
            {
                string TitleColor = "Black";
                string TablesColor = "Black";
                // Same invariant "0.0" load-group key as in AddOBDETIA3Tables; here the rows are
                // read from "OBDETIA-5".
                string loadgroup = FPAnchore.LoadGroup[Pointload.kN].ToString("0.0", CultureInfo.InvariantCulture);
                string colorCoding = getDataFromDTKdata("OBDETIA-5", $"LF{loadgroup}", "ColorCoding");
                // OBDETIA-5 reads the stirrup type from the StirrupsE column.
                string steigBuegelType = getDataFromDTKdata("OBDETIA-5", $"LF{loadgroup}", "StirrupsE");

                List<List<string>> obdetiaTable = new List<List<string>>();

                // Table containing the load 
                obdetiaTable.Add(new List<string> { GeneralResource.DT_LOADGROUP, $"{loadgroup} kN" });
                // As in OBDETIA-3, the colour-coding value is a resource key resolved for display.
                obdetiaTable.Add(new List<string> { GeneralResource.DT_COLORCODING, GetGeneralResourceString(colorCoding) });
                obdetiaTable.Add(new List<string> { GeneralResource.DT_TIGHTENINGTORQUE, getDataFromDTKdata("OBDETIA-5", $"LF{loadgroup}", "TighteningTorque") });
                obdetiaTable.Add(new List<string> { GeneralResource.DT_WRENCH_E, getDataFromDTKdata("OBDETIA-5", $"LF{loadgroup}", "WrenchE") });
                obdetiaTable.Add(new List<string> { GeneralResource.DT_WRENCH_M, getDataFromDTKdata("OBDETIA-5", $"LF{loadgroup}", "WrenchM") });

                List<int> coloumsize = new List<int> { 210, 120 };

                // Two-column load block, laid out the same way as the OBDETIA-3 one.
                WriteTableBlock(2, "", null, obdetiaTable, null, null,
                                TitleColor, TablesColor, true, coloumsize,
                                null, "Left", "Left");


                // Geo Table for dimensions
                obdetiaTable.Clear();
                string strTitle = GeneralResource.DT_GEOTITLE;
                // A local copy is normalised for the geometry lookups; the parts list below reads
                // FPAnchore.fixingThread again, unchanged.
                string fixingThread = FPAnchore.fixingThread;

                // Spaces and slashes become dashes to form a table row key; for example, "HB-BZ
                // 12/20" becomes "HB-BZ-12-20".
                if (fixingThread.StartsWith("HB-BZ") || fixingThread.StartsWith("HB-VMZ"))
                    fixingThread = fixingThread.Replace(' ', '-').Replace('/', '-');
                else if (fixingThread.StartsWith("HTA-CE"))
                {
                    // HTA-CE names are cut back to start at "HS". A name without "HS" gives -1,
                    // and Substring then throws.
                    int indx = fixingThread.IndexOf("HS");
                    fixingThread = fixingThread.Substring(indx).Replace(' ', '-').Replace('/', '-');
                }

                string dmin = getDataFromDTKdata("HB-BZ", fixingThread, "dmin");
                string drmin = getDataFromDTKdata("HB-BZ", fixingThread, "drmin");
                string armin = getDataFromDTKdata("HB-BZ", fixingThread, "armin");


                
                if (fixingThread.StartsWith("HTA-CE"))
                {
                    dmin = getDataFromDTKdata("HTA-CE", fixingThread, "dmin");
                    drmin = getDataFromDTKdata("HTA-CE", fixingThread, "drmin");
                    armin = getDataFromDTKdata("HTA-CE", fixingThread, "armin");
                }

                // The geometry rows match OBDETIA-3, except for the a_r and S_z rows below, which
                // print real values for some anchor types.
                obdetiaTable.Add(new List<string> { "f", string.Format("{0:0.0}", thickness), "ΔU", string.Format("{0:0.0}", Math.Abs(FPAnchore.hx[Linear.mm] - FPAnchore.y[Linear.mm])) });
                obdetiaTable.Add(new List<string> { "b", string.Format("{0:0.0}", FPAnchore.Cavity), "c" + Subscript("r,min"), string.Format("{0:0.0}", FPAnchore.crmin[Linear.mm]) });
                obdetiaTable.Add(new List<string> { "br", string.Format("{0:0.0}", FPAnchore.y[Linear.mm]), "b" + Subscript("r,min"), string.Format("{0:0.0}", FPAnchore.brmin[Linear.mm]) });
                // a_r,min and d_min are printed as "-" in this table.
                obdetiaTable.Add(new List<string> { "hx/hxA", string.Format("{0:0.0}", FPAnchore.hx[Linear.mm]), "a" + Subscript("r,min"), "-" });
                obdetiaTable.Add(new List<string> { SymbolCodes.aplha, string.Format("{0:0.0}", FPAnchore.Alpha), "d" + Subscript("min"), "-" });
                // a_r is printed only for OBDETIA_5, OBDETIA_5A, OBDETIA_5AZ and SL30; other types
                // show "-".
                if (FPAnchore.OBDETIA_type == EAnchorType.OBDETIA_5 || FPAnchore.OBDETIA_type == EAnchorType.OBDETIA_5A || 
                    FPAnchore.OBDETIA_type == EAnchorType.OBDETIA_5AZ || FPAnchore.OBDETIA_type == EAnchorType.SL30)
                    obdetiaTable.Add(new List<string> { "a" + Subscript("r"), $"{FPAnchore.ar[Linear.mm]:0.0}", "d", "" });
                else
                    obdetiaTable.Add(new List<string> { "a" + Subscript("r"), "-", "d", "" });
                // S_z is printed only for OBDETIA_3, OBDETIA_5, OBDETIA3A and SL30; this set
                // differs from the a_r set above.
                if (FPAnchore.OBDETIA_type == EAnchorType.OBDETIA_3 || FPAnchore.OBDETIA_type == EAnchorType.OBDETIA_5 || 
                    FPAnchore.OBDETIA_type == EAnchorType.OBDETIA3A || FPAnchore.OBDETIA_type == EAnchorType.SL30)
                    obdetiaTable.Add(new List<string> { "S" + Subscript("z"), $"{FPAnchore.sz[Linear.mm]:0.0}", "d" + Subscript("r"), "" });
                else
                    obdetiaTable.Add(new List<string> { "S" + Subscript("z"), "-", "d" + Subscript("r"), "" });
                // Four columns, matching the geometry row width.
                coloumsize = new List<int> { 100, 65, 100, 65 };

                // Written with the DT_GEOTITLE heading, as in OBDETIA-3.
                WriteTableBlock(4, strTitle, null, obdetiaTable, null, null,
                                                TitleColor, TablesColor, true, coloumsize,
                                                null, "Center", "Left");

                // Standartbauteile
                obdetiaTable.Clear();
                // Same header, widths and alignment as the OBDETIA-3 parts list.
                List<string> headerRow = new List<string> { GeneralResource.RSNr, GeneralResource.ArticleName, GeneralResource.DT_ArticalNr, GeneralResource.Number };
                List<int> coloumWith = new List<int> { 15, 25, 160, 95, 45 };
                List<int> alignment = new List<int> { 2, 1, 1, 1 };

                List<List<string>> standardPartsTable = new List<List<string>>();
                // Unlike OBDETIA-3, there is no support-arm (-R-) part here, so only the body and
                // embedded order numbers are resolved.
                string orderno = $"{FPAnchore.ObdetiaStr}-M-{FPAnchore.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}-{FPAnchore.lb}";
                string orderno3 = $"{FPAnchore.ObdetiaStr}-E-{FPAnchore.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}";
                string orderno3full = "";
                string orderno3Parent = "";

                // SL30 handling matches OBDETIA-3: "-SL30" is dropped from the body key only, and
                // the embedded number starts from its preset.
                if(FPAnchore.ObdetiaStr.Contains("SL30"))
                {
                    orderno = $"{FPAnchore.ObdetiaStr.Replace("-SL30", "")}-M-{FPAnchore.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}-{FPAnchore.lb}";
                    orderno3full = "4000200084";
                }
                BomData.CalcOBDETIAOrderNo(DataBaseService, orderno3, ref orderno3full);

                // Band type "SK" again prints OnRequest in place of a looked-up body number.
                if (FPAnchore.lb == "SK")
                    orderno3Parent = GeneralResource.OnRequest;
                else
                    BomData.CalcOBDETIAOrderNo(DataBaseService, orderno, ref orderno3Parent);



                // With an empty fixingThread these stay empty and the sizes stay "M", so group 1
                // prints blank order numbers and keys such as "US-M-DIN125-A4".
                string fixingThreadOrderNo = "";
                string VMuttOrderno = "";
                string VUnterScheibeOrderno = "";
                string tempOrderno = "";
                string FTOrderno = "";
                string FT = "";
                string MuttType = "M";
                string MuttType1 = "M";

                // Quantity printed for each fixing row; it starts at 1 and is set by the parsing
                // below.
                int multiplicationFactor = 1;

                if (FPAnchore.fixingThread != "")
                {
                    // Text before '+' is the main fixing, and text after it is a sub-part with its
                    // own nut and washer.
                    string[] FTTemp = FPAnchore.fixingThread.Split('+');
                    FT = FTTemp[0];
                    
                    // The main fixing's order number is read with trailing spaces trimmed.
                    BomData.CalcFixingOrderNo(DataBaseService, FTTemp[0].TrimEnd(' '), ref fixingThreadOrderNo);

                    // With a '+', the first part becomes the parent row and the second part
                    // becomes row 1.1.
                    if (FTTemp.Length > 1)
                    {
                        tempOrderno = FTTemp[0];
                        FT = FTTemp[1].TrimStart(' ');
                        // The second part must contain at least one 'x'; without one, FTTemp1[1]
                        // throws.
                        string[] FTTemp1 = FTTemp[1].TrimStart(' ').Split('x');

                        string FT1 = FTTemp1[0].TrimStart(' ') + "x" + FTTemp1[1].TrimEnd(' ');

                        // Three 'x'-separated pieces mean a leading count. For example,
                        // "2xM12x160" sets the factor to 2 and FT1 to "M12x160". A non-numeric
                        // count makes int.Parse throw.
                        if (FTTemp1.Length > 2)
                        {
                            multiplicationFactor *= int.Parse(FTTemp1[0].TrimStart(' ').TrimEnd(' '));
                            FT1 = FTTemp1[1].TrimStart(' ') + "x" + FTTemp1[2].TrimEnd(' ');
                        }

                        FT = FT1;
                        int indx = FT.IndexOf('M');
                        int x = FT.IndexOf('x');
                        // The nut size runs from the first 'M' to the first 'x'; for "M12x160"
                        // this is "M12". The 'M' must come before the 'x'.
                        MuttType = FT.Substring(indx, x - indx);

                        BomData.CalcFixingOrderNo(DataBaseService, FT1, ref FTOrderno);
                    }
                    else
                    {                        

                        // With no '+', the nut size is read from the fixing name by position. For
                        // example, "HB-BZ 8-…" gives "M8-", trimmed to "M8", and "HB-BZ 12…" gives
                        // "M12".
                        if(FT.StartsWith("HB-BZ"))
                        {
                            MuttType = "M" + FT.Substring(6, 2);
                            MuttType = MuttType.TrimEnd('-');
                        }
                        else if (FT.StartsWith("HB-VMZ"))
                        {
                            // For HB-VMZ, the first 'M' after the six-character prefix starts a
                            // three-character size, such as "M12".
                            int indx2 = FT.Substring(6).IndexOf('M');
                            MuttType = FT.Substring(6).Substring(indx2, 3);
                        }

                        // With no '+', these four anchor types list two of each fixing part; other
                        // types keep one.
                        if (FPAnchore.OBDETIA_type == EAnchorType.OBDETIA_3 || 
                            FPAnchore.OBDETIA_type == EAnchorType.OBDETIA_5 || 
                            FPAnchore.OBDETIA_type == EAnchorType.OBDETIA3A || 
                            FPAnchore.OBDETIA_type == EAnchorType.SL30)
                            multiplicationFactor = 2;

                    }



                    // The fixing nut and washer use MuttType, taken from the fixing name, not from
                    // the load group.
                    VMuttOrderno = getDataFromDTKdata("Mutter", $"MU-{MuttType}-DIN934-A4", "OrderNo");
                    VUnterScheibeOrderno = getDataFromDTKdata("Unterscheibe", $"US-{MuttType}-DIN125-A4", "OrderNo");
                }
                // HL can vary independently, mutter type also varies
                switch (loadgroup)
                {
                    case "5.0":
                        MuttType1 = "M8";
                        break;
                    case "8.0":
                        MuttType1 = "M10";
                        break;
                    case "11.5":
                        MuttType1 = "M12";
                        break;
                    case "16.0":
                        MuttType1 = "M14";
                        break;
                    case "22.0":
                        MuttType1 = "M16";
                        break;
                    case "34.0":
                        MuttType1 = "M20";
                        break;
                    case "46.0":
                        MuttType1 = "M27";
                        break;
                    case "54.0":
                        MuttType1 = "M30";
                        break;
                    default:
                        break;
                }
                // The body's nut and washer use MuttType1 from the load-group switch, so they can
                // differ in size from the fixing's nut and washer.
                string mutter = getDataFromDTKdata("Mutter", $"MU-{MuttType1}-DIN934-A4", "OrderNo");

                string unterct = getDataFromDTKdata("Unterscheibe", $"US-{MuttType1}-DIN125-A4", "OrderNo");


                string[] temp = FPAnchore.ObdetiaStr.Split('-');
                string VBolzenOrderno = getDataFromDTKdata("Verriegelungsbolzen", $"LF{loadgroup}", "OrderNo");
                // As in OBDETIA-3, the second dash-separated segment of ObdetiaStr picks the
                // stirrup column, and a string without '-' throws.
                string steigbgOrderno = getDataFromDTKdata("Steigbuegel", $"LF{loadgroup}", $"OrderNo-{temp[1]}");
                string LBandOrderno = getDataFromDTKdata("Lochband", $"LF{loadgroup}", $"OrderNo-{FPAnchore.lb}");


                // tempOrderno is set only when fixingThread contains '+'. That case prints a
                // parent row with three sub-rows; otherwise the fixing itself is row 1, with
                // washer and nut under it.
                if(tempOrderno != "")
                {
                    standardPartsTable.Add(new List<string> { "1", "", tempOrderno, fixingThreadOrderNo, "1" });
                    // The sub-part, washer and nut all carry the multiplication factor as their
                    // quantity.
                    standardPartsTable.Add(new List<string> { "", "1.1", FT, FTOrderno, $"{multiplicationFactor}" });
                    standardPartsTable.Add(new List<string> { "", "1.2", $"US-{MuttType}-DIN125-A4", VUnterScheibeOrderno, multiplicationFactor.ToString() });
                    standardPartsTable.Add(new List<string> { "", "1.3", $"MU-{MuttType}-DIN934-A4", VMuttOrderno, multiplicationFactor.ToString() });
                }
                else
                {
                    // Without a sub-part, the fixing's own quantity is the multiplication factor.
                    standardPartsTable.Add(new List<string> { "1", "", FT, fixingThreadOrderNo, $"{multiplicationFactor}" });
                    standardPartsTable.Add(new List<string> { "", "1.1", $"US-{MuttType}-DIN125-A4", VUnterScheibeOrderno, multiplicationFactor.ToString() });
                    standardPartsTable.Add(new List<string> { "", "1.2", $"MU-{MuttType}-DIN934-A4", VMuttOrderno, multiplicationFactor.ToString() });
                }
                // Cavity is printed with no decimals; for example, 40.0 gives "-40-A4".
                standardPartsTable.Add(new List<string> { "2", "", $"{FPAnchore.ObdetiaStr}-M-{loadgroup}-{FPAnchore.Cavity.ToString("F0", CultureInfo.InvariantCulture)}-A4", orderno3Parent, "1" });
                // Here row 2.1 is labelled DT_STEIGBUEGEL, with the number from the "Steigbuegel"
                // table.
                standardPartsTable.Add(new List<string> { "", "2.1", $"{FPAnchore.ObdetiaStr}-{GeneralResource.DT_STEIGBUEGEL}", steigbgOrderno, "1" });
                standardPartsTable.Add(new List<string> { "", "2.2", $"{FPAnchore.ObdetiaStr}-{GeneralResource.DT_LOCHBAND}", LBandOrderno, "1" });
                standardPartsTable.Add(new List<string> { "", "2.3", $"MU-{MuttType1}-DIN934-A4", mutter, "1" });
                standardPartsTable.Add(new List<string> { "", "2.4", $"US-{MuttType1}-DIN125-A4", unterct, "1" });
                standardPartsTable.Add(new List<string> { "", "2.5", $"{GeneralResource.DT_VERRIEGELUNGSBOLZEN}-{loadgroup}-A4", VBolzenOrderno, "1" });
                
                
                

                // Distanzstuecken for OBDETIA-5A
                if (FPAnchore.ObdetiaStr.Length > 6 && FPAnchore.ObdetiaStr.Substring(0, 7) == "OBDETIA-5AZ")
                    standardPartsTable.Add(new List<string> { "", "2.6", "OBDETIA-KW-30x30x3 l=100", "4000003349", "2" });
                else if (FPAnchore.ObdetiaStr.Length > 5 && FPAnchore.ObdetiaStr.Substring(0, 6) == "OBDETIA-5A")
                    standardPartsTable.Add(new List<string> { "", "2.6", "OBDETIA-KW-30x30x3 l=100", "4000003349", "1" });
                // Embedded part, named as in OBDETIA-3.
                standardPartsTable.Add(new List<string> { "3", "", $"OBDETIA-3/5-E-{loadgroup}-A4", orderno3full, "1" });
                // Non-SL30 variants add two stirrups of the StirrupsE type read at the start.
                if(!FPAnchore.ObdetiaStr.Contains("SL30"))
                    standardPartsTable.Add(new List<string> { "4", "", $"{GeneralResource.DT_STIRRUP}-{steigBuegelType}-B500A(B500B)", GeneralResource.DT_ROHBAUSEITIG, "2" });

                // Five-column parts block with the header row, written last.
                WriteTableBlock(5, "", null, standardPartsTable, null, null,
                                TitleColor, TablesColor, true, coloumWith,
                                null, "Center", "Center", "Left", headerRow, alignment, true, "0,20");
                // Clears a local list, as at the end of AddOBDETIA3Tables.
                standardPartsTable.Clear();
            }
            catch (Exception e)
            {
                // Rethrown with "throw;", which keeps the original stack trace.
                string test = e.Message;
                throw;
            }
        }
    }
}
