/*
 * Builds the proof-details section of a position's result report as flow-document markup, and
 * along the way recomputes several design values and refreshes the position's validation messages.
 * getProofText first derives the reduction factor κ and the reduced shear resistance for the left
 * and right anchors, and writes them back to each anchor's Fvrd. It then walks the four corner
 * spacer bolts in top-left, top-right, bottom-left, bottom-right order. For each bolt it runs the
 * checks that fit its type, stores results such as Frd on the bolt and collects one row list per
 * check table. The pressure and tension tables that follow read the Frd values set in that loop,
 * so that loop must run first; the markup is collected in the inherited sb builder and returned as
 * one string.
 */
using OBDETIA.Calculation.Resources;
using OBDETIA.Contracts;
using OBDETIA.Services;
using OBDETIA.ViewModel.Resources;
using SellaVia.Measurement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// Report view model for one position: HeaderText titles the report with the position name and
    /// getProofText produces the body.
    /// </summary>
    public class ProofDetailsViewModel : ResultViewModelBase
    {
        /// <summary>
        /// Position being reported. getProofText reads its geometry, loads and bolts, and also
        /// writes into it: anchor Fvrd, bolt Frd and Designation, and Results messages.
        /// </summary>
        private OBDETIA.Contracts.IPosition pos2report = null;
        /// <summary>
        /// Supplies SelectedCalculationCore, which runs the spacer bolt checks and the distance
        /// tests used in getProofText.
        /// </summary>
        private OBDETIA.Contracts.ICalculationService calcService = null;

        /// <summary>
        /// Captures the inherited Position and CalculationService once, at construction; pointing
        /// those members at other objects later does not affect this instance.
        /// </summary>
        public ProofDetailsViewModel()
        {
            this.pos2report = Position;
            this.calcService = CalculationService;
        }
        /// <summary>
        /// Reports the given position; when cs is null the inherited CalculationService is captured
        /// instead.
        /// </summary>
        public ProofDetailsViewModel(OBDETIA.Contracts.IPosition pos, OBDETIA.Contracts.ICalculationService cs = null)
        {
            this.pos2report = pos;
            if (cs == null)
                cs = CalculationService;
            this.calcService = cs;
        }

        /// <summary>
        /// Returns the whole proof section as markup. It is not a pure read: it overwrites
        /// FPAnchorL/R.Fvrd, each checked bolt's Frd and, for numeric DS threads, Designation, and
        /// it removes and re-adds messages on pos2report.Results. Any exception is caught and
        /// thrown again.
        /// </summary>
        public string getProofText()
        {
            try
            {
                double livelf = pos2report.Loads.LiveLoadFactor; // Factor for design action (partial safety factor)
                string tblbordercolor1 = "Black";
                string tblbordercolor2 = "Black";
                string vEd = Subscript("Ed");
                string vRd = Subscript("Rd,ct");

                // Proof details obdetia
                sb.Append("<Section BreakPageBefore=\"true\">");
                // The heading goes inside the Section opened just above, which requests a page
                // break before it; the matching close is appended just before the string is
                // returned.
                WriteFTextBlock(GeneralResource.ProofDetailsOBDETIA);

                // Header row of the anchor table: an empty corner cell, the design load, κ, the
                // reduced resistance V'Rd and the utilization. The list is copied into dataList1,
                // so the table does not share the header list.
                var headerList1 = new List<string>() { "", "V<Run Typography.Variants=\"Subscript\">Ed</Run>" + " [kN]", "κ", "V'<Run Typography.Variants=\"Subscript\">Rd</Run>" + " [kN]", GeneralResource.RSUtilizationRate };
                var dataList1 = new List<List<string>>();
                dataList1.Add(new List<string>(headerList1));
                

                // OBDETIA left
                double vrd = pos2report.FPAnchorL.LoadGroup[Pointload.kN] * pos2report.Loads.DeadLoadFactor; // kN

                // κ for the left anchor. It stays 1.0 when the SL30 new-condition branch finds an
                // angle outside 25° to 45°, and any computed value of 1 or more is clamped back to
                // 1 below.
                double kLeft = 1.0;
                // Clear length between the two anchors: sb_l minus both anchor x offsets, all in
                // mm. Example: sb_l 1600 with offsets of 300 each gives 1000 mm. It is computed
                // once here and used for both anchors.
                double lplt = pos2report.Geometry.sb_l[Linear.mm] - pos2report.FPAnchorL.x[Linear.mm] - pos2report.FPAnchorR.x[Linear.mm];
                // neue festigkeitsparameter SL30 vom 19.12.2024
                if (pos2report.IsSL30ToUse)
                {
                    // yLeft adds 40 to the anchor y and xLeft subtracts 100 from its x. All later
                    // thresholds (650, 200, 1300, 160, 200) apply to these shifted values, not to
                    // the raw coordinates.
                    double yLeft = pos2report.FPAnchorL.y[Linear.mm] + 40; // 40 ist die Blechstärke
                    double xLeft = pos2report.FPAnchorL.x[Linear.mm] - 100;
                    // Both shifted distances must reach their minimum and their sum must be at
                    // least 1300 mm for the new conditions. Example: raw y 960 and x 400 give 1000
                    // and 300, sum 1300, so this branch runs. Raw y 660 and x 300 give 700 and
                    // 200, sum 900, so the else branch runs.
                    if (yLeft >= 650 && xLeft >= 200 && yLeft + xLeft >= 1300)
                    {// neue bedingungen verwenden
                        // Piecewise linear κ over four 5° bands, with values 1.0, 0.96, 0.90, 0.83
                        // and 0.73 at 25°, 30°, 35°, 40° and 45°. Example: α 32 lies in the 30–35
                        // band, so κ = 0.06 / 5 × (35 − 32) + 0.90 = 0.936. Angles below 25° or
                        // above 45° match no band and keep κ at 1.0.
                        if (pos2report.FPAnchorL.Alpha >= 25 && pos2report.FPAnchorL.Alpha < 30)
                            kLeft = (1.0 - 0.96) / 5 * (30 - pos2report.FPAnchorL.Alpha) + 0.96;
                        else if (pos2report.FPAnchorL.Alpha >= 30 && pos2report.FPAnchorL.Alpha < 35)
                            kLeft = (0.96 - 0.9) / 5 * (35 - pos2report.FPAnchorL.Alpha) + 0.9;
                        else if (pos2report.FPAnchorL.Alpha >= 35 && pos2report.FPAnchorL.Alpha < 40)
                            kLeft = (0.9 - 0.83) / 5 * (40 - pos2report.FPAnchorL.Alpha) + 0.83;
                        else if (pos2report.FPAnchorL.Alpha >= 40 && pos2report.FPAnchorL.Alpha <= 45)
                            kLeft = (0.83 - 0.73) / 5 * (45 - pos2report.FPAnchorL.Alpha) + 0.73;
                        // In this branch vrd is replaced outright, so the load-group value set
                        // above does not matter here, and the result is capped at 6.75 kN. Example
                        // with shifted y 1000, x 300 and lplt 1000: 300 + 186 + min(1000, 407) =
                        // 893; × 0.35 × 30 / 1000 = 9.38; / 1.4 / 1.5 = 4.47 kN, which is below
                        // the cap. κ is still applied to this value below.
                        vrd = Math.Min(6.75, 0.35 * (Math.Min(yLeft, xLeft) + 186 + Math.Min(1.0 * yLeft, lplt / 2 - 93)) * 30.0 / 1000 / 1.4 / 1.5);
                    }
                    else
                    {
                        // valH is a dimensionless ratio, because the capacity term is divided by
                        // 6.75 at the end; here the distances are capped at 160 and 200 and the
                        // factor is 0.58. Example with shifted y 400, x 150 and lplt 1000:
                        // min(150, 160) + 186 + min(200, 407) = 536; × 0.58 × 0.03 / 1.4 / 1.5 /
                        // 6.75 ≈ 0.658.
                        double valH = 0.58 * (Math.Min(Math.Min(yLeft, xLeft), 160) + 186 + Math.Min(1.0 * Math.Min(yLeft, 200), lplt / 2 - 93)) * 30.0 / 1000 / 1.4 / 1.5 / 6.75;
                        // When IPlusService is available and enabled, the uncapped 0.35 formula is
                        // also evaluated and the larger ratio is kept, so enabling it can only
                        // raise valH. With the numbers above that formula gives about 0.545, so
                        // 0.658 remains.
                        var iPlus = ApplicationServices.getService<IPlusService>();
                        if (iPlus != null && iPlus.Enabled)
                        {
                            valH = Math.Max(valH, 0.35 * (Math.Min(yLeft, xLeft) + 186 + Math.Min(1.0 * yLeft, lplt / 2 - 93)) * 30.0 / 1000 / 1.4 / 1.5 / 6.75);
                        }
                        // Here κ is the ratio times cos α, with α converted from degrees to
                        // radians. Example: 0.658 × cos 30° ≈ 0.570. Unlike the new-condition
                        // branch, vrd keeps its load-group value and is only scaled by this κ.
                        kLeft = valH * Math.Cos(pos2report.FPAnchorL.Alpha * (Math.PI / 180.0));
                    }
                }
                else
                {
                    // Load groups 22 and 34 lower the limit angle to 22.5°, and 46 and 56 lower it
                    // to 20°; any other group keeps 25°. The groups are matched with exact
                    // equality on the kN value.
                    double tanEnde = 25; // grenzwinkel von obdetia
                    if (pos2report.FPAnchorL.LoadGroup[Pointload.kN] == 22.0 || pos2report.FPAnchorL.LoadGroup[Pointload.kN] == 34)
                        tanEnde = 22.5;
                    else if (pos2report.FPAnchorL.LoadGroup[Pointload.kN] == 46.0 || pos2report.FPAnchorL.LoadGroup[Pointload.kN] == 56)
                        tanEnde = 20;
                    // κ = tan(limit) / tan(α). Example: a limit of 25° and α of 30° give 0.4663 /
                    // 0.5774 ≈ 0.808. An α at or below the limit gives 1 or more, which is clamped
                    // to 1 below.
                    kLeft = Math.Tan(tanEnde * (Math.PI / 180.0)) / Math.Tan(pos2report.FPAnchorL.Alpha * (Math.PI / 180.0));
                }
                // Only a κ below 1 reduces the resistance; a larger value leaves vrd untouched and
                // is shown as 1.00. Example: vrd 20 kN with κ 0.808 becomes 16.16 kN.
                if (kLeft < 1)
                    vrd *= kLeft;
                else
                    kLeft = 1;
                // Stores the reduced resistance on the anchor itself, so calling getProofText
                // changes the position.
                pos2report.FPAnchorL.Fvrd[Pointload.kN] = vrd;


                //OBDETIA right
                double vrd1 = pos2report.FPAnchorR.LoadGroup[Pointload.kN] * pos2report.Loads.DeadLoadFactor; // kN
                // κ for the right anchor is derived from FPAnchorR exactly as for the left. The
                // local names yLeft and xLeft are reused here for the right anchor's shifted
                // distances, and lplt is the same shared clear length.
                double kRight = 1.0;
                // neue festigkeitsparameter SL30 vom 19.12.2024
                if (pos2report.IsSL30ToUse)
                {
                    double yLeft = pos2report.FPAnchorR.y[Linear.mm] + 40; // 40 ist die Blechstärke
                    double xLeft = pos2report.FPAnchorR.x[Linear.mm] - 100;
                    if (yLeft >= 650 && xLeft >= 200 && yLeft + xLeft >= 1300)
                    {// neue bedingungen verwenden
                        if (pos2report.FPAnchorR.Alpha >= 25 && pos2report.FPAnchorR.Alpha < 30)
                            kRight = (1.0 - 0.96) / 5 * (30 - pos2report.FPAnchorR.Alpha) + 0.96;
                        else if (pos2report.FPAnchorR.Alpha >= 30 && pos2report.FPAnchorR.Alpha < 35)
                            kRight = (0.96 - 0.9) / 5 * (35 - pos2report.FPAnchorR.Alpha) + 0.9;
                        else if (pos2report.FPAnchorR.Alpha >= 35 && pos2report.FPAnchorR.Alpha < 40)
                            kRight = (0.9 - 0.83) / 5 * (40 - pos2report.FPAnchorR.Alpha) + 0.83;
                        else if (pos2report.FPAnchorR.Alpha >= 40 && pos2report.FPAnchorR.Alpha <= 45)
                            kRight = (0.83 - 0.73) / 5 * (45 - pos2report.FPAnchorR.Alpha) + 0.73;
                        // As on the left, vrd1 is replaced and capped at 6.75 kN in this branch.
                        vrd1 = Math.Min(6.75, 0.35 * (Math.Min(yLeft, xLeft) + 186 + Math.Min(1.0 * yLeft, lplt / 2 - 93)) * 30.0 / 1000 / 1.4 / 1.5);
                    }
                    else
                    {
                        double valH = 0.58 * (Math.Min(Math.Min(yLeft, xLeft), 160) + 186 + Math.Min(1.0 * Math.Min(yLeft, 200), lplt / 2 - 93)) * 30.0 / 1000 / 1.4 / 1.5 / 6.75;
                        var iPlus = ApplicationServices.getService<IPlusService>();
                        if (iPlus != null && iPlus.Enabled)
                        {
                            valH = Math.Max(valH, 0.35 * (Math.Min(yLeft, xLeft) + 186 + Math.Min(1.0 * yLeft, lplt / 2 - 93)) * 30.0 / 1000 / 1.4 / 1.5 / 6.75);
                        }
                        kRight = valH * Math.Cos(pos2report.FPAnchorR.Alpha * (Math.PI / 180.0));
                    }
                }
                else
                {
                    // The limit angle for the right anchor is chosen from the right anchor's own
                    // load group.
                    double tanEnde = 25; // grenzwinkel von obdetia
                    if (pos2report.FPAnchorR.LoadGroup[Pointload.kN] == 22.0 || pos2report.FPAnchorR.LoadGroup[Pointload.kN] == 34)
                        tanEnde = 22.5;
                    else if (pos2report.FPAnchorR.LoadGroup[Pointload.kN] == 46.0 || pos2report.FPAnchorR.LoadGroup[Pointload.kN] == 56)
                        tanEnde = 20;
                    kRight = Math.Tan(tanEnde * (Math.PI / 180.0)) / Math.Tan(pos2report.FPAnchorR.Alpha * (Math.PI / 180.0));
                }
                // Same clamp as on the left: a κ below 1 scales vrd1, anything else is reported as
                // 1.
                if (kRight < 1)
                    vrd1 *= kRight;
                else
                    kRight = 1;
                // The right-anchor result is written back in the same way as the left one.
                pos2report.FPAnchorR.Fvrd[Pointload.kN] = vrd1;


                // Utilization per anchor is the design load LoadFv divided by the reduced
                // resistance. Example: 3.0 kN over 4.18 kN gives 0.72. Above 1.0 the cell is
                // wrapped in a red span.
                double tmpFPAL = pos2report.FPAnchorL.LoadFv[Pointload.kN] / vrd;
                double tmpFPAR = pos2report.FPAnchorR.LoadFv[Pointload.kN] / vrd1;

                // Each data row holds the side label, the load and κ, then either the resistance
                // and the ratio, or the marker "(*)" and "-".
                List<string> lst = new List<string>();
                lst.Add(GeneralResource.Left_Label);
                lst.Add(pos2report.FPAnchorL.LoadFv[Pointload.kN].ToString("0.00"));
                lst.Add(kLeft.ToString("0.00"));

                // For an anchor flagged InvalidPt_FPAL, neither the resistance nor the ratio is
                // printed, although vrd has already been stored on the anchor above.
                if (pos2report.Results.InvalidPt_FPAL)
                {
                    lst.Add("(*)");
                    lst.Add("-");
                }
                else
                {
                    lst.Add(vrd.ToString("0.00"));
                    if (tmpFPAL > 1.0)
                        lst.Add(string.Format("<Span Foreground=\"Red\">{0}</Span>", tmpFPAL.ToString("0.00")));
                    else
                        lst.Add(tmpFPAL.ToString("0.00"));
                }

                dataList1.Add(lst);

                lst = new List<string>();
                lst.Add(GeneralResource.Right_Label);
                lst.Add(pos2report.FPAnchorR.LoadFv[Pointload.kN].ToString("0.00"));
                lst.Add(kRight.ToString("0.00"));

                if (pos2report.Results.InvalidPt_FPAR)
                {
                    lst.Add("(*)");
                    lst.Add("-");
                }
                else
                {
                    lst.Add(vrd1.ToString("0.00"));
                    if (tmpFPAR > 1.0)
                        lst.Add(string.Format("<Span Foreground=\"Red\">{0}</Span>", tmpFPAR.ToString("0.00")));
                    else
                        lst.Add(tmpFPAR.ToString("0.00"));
                }

                dataList1.Add(lst);
                WriteTableBlock(4, "", null, dataList1, null, null, tblbordercolor1, tblbordercolor2, false);
                // Formula line for the classic κ. The less-than sign is written as &lt; because
                // the text becomes markup. For SL30 positions it is replaced by the k2 or k3 × cos
                // α form.
                string htmlText = string.Format(" κ = tan {0} / tan {0}<Run Typography.Variants=\"Subscript\">vorh.</Run> &lt;= 1.0", SymbolCodes.aplha);
                if (pos2report.IsSL30ToUse)
                    htmlText = string.Format(" κ = k{0} bzw. k{1} * cos{2}<Run Typography.Variants=\"Subscript\">vorh.</Run> &lt;= 1.0", 2, 3, SymbolCodes.aplha);
                // Exactly one legend follows the table: the invalid-distance hint takes
                // precedence, then the imbalance hint, then the plain formula lines.
                if (pos2report.Results.InvalidPt_FPAL || pos2report.Results.InvalidPt_FPAR)
                {
                    WriteFTextBlock("", new List<string>()
                            {
                                "V'<Run Typography.Variants=\"Subscript\">Rd</Run> = V<Run Typography.Variants=\"Subscript\">Rd</Run> * κ",
                                htmlText,
                                "",
                                GeneralResource.RSInvalidDistHint
                            });
                }
                // Ist bei so geringen Unterschieden normal, dass die OBDETIA-Abstände dadurch leicht inbalanciert, aber gewollt sind
                else if ((tmpFPAL / tmpFPAR > 1.35) || (tmpFPAR / tmpFPAL > 1.35))
                {
                    // Reached when one anchor's utilization exceeds the other's by more than 35 %.
                    // Example: 0.80 and 0.50 give 1.6, so this hint is written; 0.60 and 0.50 give
                    // 1.2 and fall through to the plain legend.
                    WriteFTextBlock("", new List<string>()
                            {
                                "V'<Run Typography.Variants=\"Subscript\">Rd</Run> = V<Run Typography.Variants=\"Subscript\">Rd</Run> * κ",
                                htmlText,
                                "",
                                GeneralResource.FPASETZUNG
                            });
                }
                else
                {
                    WriteFTextBlock("", new List<string>()
                            {
                                "V<Run Typography.Variants=\"Subscript\">Rd</Run> = V<Run Typography.Variants=\"Subscript\">Rd</Run> * κ",
                                htmlText
                            });
                }

                //Proof details ds
                string strDSN = GeneralResource.DSN_label;
                // Row lists for the spacer bolt tables, each starting with a copied header:
                // dataList2 punching, dataList3 buckling, dataList4 partial-area pressure,
                // dataList5 concrete cone, dataList6 HFV dowel fixing and dataList7 lift-off.
                // Tables 2 to 5 are printed further down only when rows follow their header.
                var headerList2 = new List<string>() { "", "H<Run Typography.Variants=\"Subscript\">Ed</Run> [kN]", "H<Run Typography.Variants=\"Subscript\">Rd</Run> [kN]", GeneralResource.RSUtilizationRate }; // Zugkräfte
                var dataList2 = new List<List<string>>();
                dataList2.Add(new List<string>(headerList2));

                string strDSBK = GeneralResource.BKN_label;
                var headerList3 = new List<string>() { "", "H<Run Typography.Variants=\"Subscript\">Ed</Run> [kN]", "H<Run Typography.Variants=\"Subscript\">Rd</Run> [kN]", GeneralResource.RSUtilizationRate }; // Baufuge
                var dataList3 = new List<List<string>>();
                dataList3.Add(new List<string>(headerList3));

                string strDSTFP = GeneralResource.TFP_label;
                var headerList4 = new List<string>() { "", "H<Run Typography.Variants=\"Subscript\">Ed</Run> [kN]", "H<Run Typography.Variants=\"Subscript\">Rd</Run> [kN]", GeneralResource.RSUtilizationRate }; // Druck
                var dataList4 = new List<List<string>>();
                dataList4.Add(new List<string>(headerList4));

                string strDSCCF = GeneralResource.CCF_label;
                var headerList5 = new List<string>() { "", "H<Run Typography.Variants=\"Subscript\">Ed</Run> [kN]", "H<Run Typography.Variants=\"Subscript\">Rd</Run> [kN]", GeneralResource.RSUtilizationRate }; // Betonkegel
                var dataList5 = new List<List<string>>();
                dataList5.Add(new List<string>(headerList5));

                string strDowelFixing = GeneralResource.Dowelfixing;
                var headerList6 = new List<string>() { "", "F<Run Typography.Variants=\"Subscript\">Ed</Run> [kN]", "F<Run Typography.Variants=\"Subscript\">Rd</Run> [kN]", GeneralResource.RSUtilizationRate }; // Stütze Dübelbefestigung
                var dataList6 = new List<List<string>>();
                dataList6.Add(new List<string>(headerList6));

                string strDowelTension = GeneralResource.SOG_label;
                var headerList7 = new List<string>() { "", "S<Run Typography.Variants=\"Subscript\">Ed</Run> [kN]", "S<Run Typography.Variants=\"Subscript\">Rd</Run> [kN]", GeneralResource.RSUtilizationRate }; // Stütze Grenzsoglast
                var dataList7 = new List<List<string>>();
                dataList7.Add(new List<string>(headerList7));


                // Footnote flags collected during the loop and read when the DS tables and hints
                // are written at the end.
                bool rememberDS_TooCloseToOpening = false;
                bool[] invalidDistance = new bool[4];
                // Checks the DS distances between bolts. The out array replaces the one just
                // allocated and is read by loop index, so its entries are taken in TL, TR, BL, BR
                // order. The return value also seeds the minimum-distance footnote flag, which the
                // punching branch may set later.
                bool rememberDS_DSFinalTooClose = calcService.SelectedCalculationCore.IsDSTooCloseToDS(out invalidDistance);
                bool rememberDSP_Required = false;
                // One pass per corner, in TL, TR, BL, BR order. Every cell starts as "-" or "-/-",
                // so a check that does not run leaves a placeholder in its table.
                for (int loop = 0; loop < 4; loop++)
                {
                    // This local sb is the spacer bolt; it hides the inherited markup builder for
                    // the rest of the loop body.
                    ISpacerBolt sb = null;
                    string lPos = "";
                    string rkFpAn = "-";
                    string re = "-";
                    string reStr = "-/-";
                    string rb = "-";
                    string rbEd = "-";
                    string rbStr = "-/-";
                    string rt = "-";
                    string rtStr = "-/-";
                    string rk = "-";
                    string rkStr = "-/-";
                    string rdk = "-";
                    // rt_Pelreza and rt_fpAn hold the lift-off load and the service load. Every
                    // branch that builds a lift-off row overwrites their defaults.
                    string rt_Pelreza = "> 0";
                    string rt_fpAn = "0";

                    // Maps the loop index to a corner. A corner without a bolt leaves sb null and
                    // is skipped.
                    switch (loop)
                    {
                        case 0:
                            sb = pos2report.SpacerBoltTL;
                            lPos = GeneralResource.TopLeft;
                            break;
                        case 1:
                            sb = pos2report.SpacerBoltTR;
                            lPos = GeneralResource.TopRight;
                            break;
                        case 2:
                            sb = pos2report.SpacerBoltBL;
                            lPos = GeneralResource.BottomLeft;
                            break;
                        case 3:
                            sb = pos2report.SpacerBoltBR;
                            lPos = GeneralResource.BottomRight;
                            break;
                        default:
                            break;
                    }
                    if (sb == null)
                        continue;
                    // This branch relies on the enum ordering: every type that sorts at or below
                    // DS25 (the DS types) goes through the full spacer bolt proof set.
                    if (sb.Type <= EHorizontalAnchorType.DS25)
                    {
                        // Localized corner name, looked up from refPt and inserted into each
                        // message text so that the messages of different corners stay distinct.
                        string strLoc = CalcResource.ResourceManager.GetString(sb.refPt.ToString(), CalcResource.Culture);
                        // A DS bolt with an empty Thread skips all four strength checks. It still
                        // gets the lift-off check and its table rows, whose resistance cells then
                        // keep their placeholders.
                        if (sb.Thread != "")
                        {
                            // Frd is zeroed here and overwritten with the minimum of the three
                            // resistances once the checks have run.
                            sb.Frd[Pointload.kN] = 0.0;

                            // The socket message is removed first and added back only when
                            // CheckResistanceValueOfSocket returns false. The same remove-then-add
                            // pattern, with the same ID and text on both calls, is used for the
                            // messages below.
                            pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.DS_SOCKET, string.Format(CalcResource.DS_SOCKET, strLoc));
                            if (!calcService.SelectedCalculationCore.CheckResistanceValueOfSocket(sb))
                                pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_SOCKET, string.Format(CalcResource.DS_SOCKET, strLoc));

                            // Nachweisart Punching shear ec1992
                            string msg = string.Format(CalcResource.PunchingShearCheckFailed, strLoc);
                            // Both the punching message and the opening message are cleared before
                            // the punching check, since this check can raise either of them.
                            pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.DS_DURCHSTANZ, msg);
                            pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.DS_CLOSETOOPENING, string.Format(CalcResource.TooCloseToOpening, strLoc));

                            // The check reports pass or fail and returns two values through out
                            // parameters. lff_Nrd_tot is printed as the load HEd and
                            // elteza_Nrdp_tot as the resistance HRd; their quotient is the
                            // utilization.
                            if (calcService.SelectedCalculationCore.DruckschraubeDurchstanzNachweisEC(sb, out double elteza_Nrdp_tot, out double lff_Nrd_tot))
                            {
                                // When this corner's entry in invalidDistance is false, the
                                // resistance cell shows the marker, the ratio shows "-", and the
                                // DS minimum-distance footnote is turned on.
                                if (!invalidDistance[loop])
                                {
                                    re = lff_Nrd_tot.ToString("0.00");
                                    // The format "(*)" has no digit placeholders, so the value's
                                    // digits are not printed; the cell shows the marker.
                                    rkFpAn = elteza_Nrdp_tot.ToString("(*)");
                                    reStr = "-";
                                    rememberDS_DSFinalTooClose = true;
                                }
                                else
                                {
                                    // A result of 0 from IsDSTooCloseToOpening means the normal
                                    // ratio is shown; any other result switches to the cone
                                    // resistance Nrdc.
                                    int checkDSTooCloseToOpening = calcService.SelectedCalculationCore.IsDSTooCloseToOpening(sb);
                                    if (checkDSTooCloseToOpening == 0)
                                    {
                                        re = lff_Nrd_tot.ToString("0.00");
                                        rkFpAn = elteza_Nrdp_tot.ToString("0.00");
                                        // Example: a 6.0 kN load against an 8.0 kN resistance
                                        // gives 0.75. A negative load replaces the ratio with "-".
                                        reStr = (lff_Nrd_tot / elteza_Nrdp_tot).ToString("0.00");
                                        if (lff_Nrd_tot < 0.0)
                                            reStr = "-";
                                    }
                                    else
                                    {
                                        // Near an opening the cone resistance Nrdc is used
                                        // instead, but only if it covers the load and
                                        // IsDSHefTooCloseToOpening also returns 0. Otherwise the
                                        // marker is shown and the opening error is raised.
                                        if (sb.Nrdc[Pointload.kN] >= lff_Nrd_tot && calcService.SelectedCalculationCore.IsDSHefTooCloseToOpening(sb) == 0)
                                        {
                                            re = lff_Nrd_tot.ToString("0.00");
                                            rkFpAn = sb.Nrdc[Pointload.kN].ToString("0.00");
                                            reStr = (lff_Nrd_tot / sb.Nrdc[Pointload.kN]).ToString("0.00");
                                            if (lff_Nrd_tot < 0.0)
                                                reStr = "-";
                                        }
                                        else
                                        {
                                            re = lff_Nrd_tot.ToString("0.00");
                                            rkFpAn = elteza_Nrdp_tot.ToString("(*)");
                                            reStr = "-";

                                            pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_CLOSETOOPENING, string.Format(CalcResource.TooCloseToOpening, strLoc));
                                            // Turns on the opening footnote that is printed under
                                            // the punching table.
                                            rememberDS_TooCloseToOpening = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // On a failed punching check the ratio is still computed, but it
                                // is wrapped in a red span and the punching error is added.
                                re = lff_Nrd_tot.ToString("0.00");
                                rkFpAn = elteza_Nrdp_tot.ToString("0.00");
                                reStr = (lff_Nrd_tot / elteza_Nrdp_tot).ToString("0.00");

                                reStr = string.Format("<Span Foreground=\"Red\">{0}</Span>", reStr);
                                pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_DURCHSTANZ, msg);
                            }

                            // Nachweisart Bucklingsnachweis
                            double elteza_Frdb_tot = Math.Max(sb.LoadDwd[Pointload.kN], sb.LoadDws[Pointload.kN]);
                            // Design compression is the larger of LoadDwd and LoadDws; with 5.0
                            // and −2.0 it is 5.0. The same value is shown in both the buckling row
                            // and the partial-area-pressure row.
                            rbEd = elteza_Frdb_tot.ToString("0.00");
                            msg = string.Format(CalcResource.BucklingAnalysisFailed, strLoc);
                            pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.DS_KNICK, msg);
                            // If the larger load is negative the bolt is only in tension, so a
                            // passing buckling check prints "-" instead of a ratio. A failing
                            // check always prints the red ratio.
                            if (calcService.SelectedCalculationCore.DruckschraubeKnickNachweis(sb, out double elteza_Frdb))
                            {
                                rb = elteza_Frdb.ToString("0.00");
                                rbStr = (elteza_Frdb_tot / elteza_Frdb).ToString("0.00");
                                if (elteza_Frdb_tot < 0.0)
                                    rbStr = "-";
                            }
                            else
                            {
                                rb = elteza_Frdb.ToString("0.00");
                                rbStr = (elteza_Frdb_tot / elteza_Frdb).ToString("0.00");

                                rbStr = string.Format("<Span Foreground=\"Red\">{0}</Span>", rbStr);
                                pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_KNICK, msg);
                            }

                            // Nachweisart Teilflaechenpressung
                            msg = string.Format(CalcResource.TFPAnalysisFailed, strLoc);
                            pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.DS_TFP, msg);
                            // Partial-area pressure uses the same compression value as buckling,
                            // but with its own resistance elteza_Frdcc.
                            if (calcService.SelectedCalculationCore.DruckschraubeTeilflaechenpressungNachweis(sb, out double elteza_Frdcc))
                            {
                                rt = elteza_Frdcc.ToString("0.00");
                                rtStr = (elteza_Frdb_tot / elteza_Frdcc).ToString("0.00");
                                if (elteza_Frdb_tot < 0.0)
                                    rtStr = "-";
                            }
                            else
                            {
                                rt = elteza_Frdcc.ToString("0.00");
                                rtStr = (elteza_Frdb_tot / elteza_Frdcc).ToString("0.00");

                                rtStr = string.Format("<Span Foreground=\"Red\">{0}</Span>", rtStr);
                                pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_TFP, msg);
                            }

                            // Frd uses elteza_Nrdp_tot even when the punching check failed, so a
                            // failed check still contributes its computed value.
                            sb.Frd[Pointload.kN] = Math.Min(elteza_Nrdp_tot, Math.Min(elteza_Frdb, elteza_Frdcc));

                            // Nachweisart Kegelbruch
                            msg = string.Format(CalcResource.ConcreteConeFailureFailed, strLoc);
                            // Tension for the cone check is the more negative of the two loads,
                            // clamped to at most 0, so compression alone yields 0. Example: loads
                            // of 4.0 and −3.0 give −3.0, shown as 3.00.
                            double elteza_LoadDwsFinal = Math.Min(sb.LoadDwd[Pointload.kN], sb.LoadDws[Pointload.kN]);
                            if (elteza_LoadDwsFinal > 0.0)
                                elteza_LoadDwsFinal = 0.0;
                            rdk = Math.Abs(elteza_LoadDwsFinal).ToString("0.00");
                            // Nrdc is compared with the magnitude of the tension load.
                            if (sb.Nrdc[Pointload.kN] > Math.Abs(elteza_LoadDwsFinal))
                            {
                                // Passing case: ratio = |tension| / Nrdc; for example 3.0 / 10.0 =
                                // 0.30.
                                rk = sb.Nrdc[Pointload.kN].ToString("0.00");
                                rkStr = (Math.Abs(elteza_LoadDwsFinal) / sb.Nrdc[Pointload.kN]).ToString("0.00");
                            }
                            else
                            {
                                // The failing case divides the absolute LoadDws, not the clamped
                                // minimum, by Nrdc, marks the result red and adds the cone error.
                                rk = sb.Nrdc[Pointload.kN].ToString("0.00");
                                rkStr = (Math.Abs(sb.LoadDws[Pointload.kN]) / sb.Nrdc[Pointload.kN]).ToString("0.00");

                                rkStr = string.Format("<Span Foreground=\"Red\">{0}</Span>", rkStr);
                                pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_CCF, msg);
                            }
                        }

                        // LD-Check
                        string rkLD = sb.LD;
                        // The lift-off check is triggered by a LiftOffLoad below zero. Its LD
                        // overload message is cleared only inside that case, so a LiftOffLoad of
                        // zero or above leaves that message as it is.
                        double rkLD_Last = sb.LiftOffLoad[Pointload.kN];
                        double rkLD_Over = sb.LoadDws[Pointload.kN];
                        rt_Pelreza = rkLD_Last.ToString("0.00");
                        rt_fpAn = rkLD_Over.ToString("0.00");
                        if (rkLD_Last < 0)
                        {
                            pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.LD_OVERLOAD, string.Format(CalcResource.LD_FRDOVERLOAD, strLoc));
                            // With a named LD that is not "LDOnSite", an LDFrd whose negation
                            // exceeds LoadDws raises the overload error. An empty LD or "LDOnSite"
                            // gives the red "required" text instead, without adding an error.
                            if (sb.LD != "" && sb.LD != "LDOnSite")
                            {
                                if (-sb.LDFrd[Pointload.kN] > rkLD_Over)
                                {
                                    rkLD = string.Format("<Span Foreground=\"Red\">{0}</Span>", rkLD);
                                    pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.LD_OVERLOAD, string.Format(CalcResource.LD_FRDOVERLOAD, strLoc));
                                }
                            }
                            else
                            {
                                rkLD = string.Format("<Span Foreground=\"Red\">{0}</Span>", GeneralResource.Required);
                            }
                        }
                        // The LD resistance is printed with its sign flipped. If it is 0, the
                        // ratio cell shows the red overload text only when lift-off occurs and LD
                        // is not "LDOnSite"; otherwise the cell stays empty. If it is non-zero,
                        // the ratio is LoadDws divided by this value, shown red above 1.0.
                        double rkLD_Erf = -sb.LDFrd[Pointload.kN];
                        string rkLD_Erf_str = rkLD_Erf.ToString("0.00");
                        string rkLD_Erf_ratio = "";
                        if (rkLD_Erf == 0.0)
                        {
                            if (rkLD_Last < 0 && sb.LD != "LDOnSite")
                                rkLD_Erf_ratio = string.Format("<Span Foreground=\"Red\">{0}</Span>", GeneralResource.OVERLOAD);
                        }
                        else
                        {
                            rkLD_Erf_ratio = (rkLD_Over / rkLD_Erf).ToString("0.00");
                            if (rkLD_Over / rkLD_Erf > 1.0)
                                rkLD_Erf_ratio = string.Format("<Span Foreground=\"Red\">{0}</Span>", rkLD_Erf_ratio);
                        }


                        // For every DS bolt, one row goes to each of the punching, buckling,
                        // partial-pressure and cone tables, whether or not its checks ran.
                        var listTmp = new List<string>();
                        listTmp.Add(lPos);
                        listTmp.Add(re);
                        listTmp.Add(rkFpAn);
                        listTmp.Add(reStr);
                        dataList2.Add(listTmp);

                        listTmp = new List<string>();
                        listTmp.Add(lPos);
                        listTmp.Add(rbEd);
                        listTmp.Add(rb);
                        listTmp.Add(rbStr);
                        dataList3.Add(listTmp);

                        listTmp = new List<string>();
                        listTmp.Add(lPos);
                        listTmp.Add(rbEd);
                        listTmp.Add(rt);
                        listTmp.Add(rtStr);
                        dataList4.Add(listTmp);

                        listTmp = new List<string>();
                        listTmp.Add(lPos);
                        listTmp.Add(rdk);
                        listTmp.Add(rk);
                        listTmp.Add(rkStr);
                        dataList5.Add(listTmp);

                        // A lift-off row is added only when LoadDws is negative.
                        if (rkLD_Over < 0)
                        {
                            listTmp = new List<string>();
                            listTmp.Add(lPos);
                            listTmp.Add(rt_fpAn);
                            listTmp.Add(rkLD_Erf_str);
                            listTmp.Add(rkLD_Erf_ratio);
                            dataList7.Add(listTmp);
                        }

                        // For a numeric Thread, the cavity sets a minimum thread: above 240 needs
                        // at least 20, above 160 at least 16, above 100 at least 12. A thread
                        // below that minimum sets Designation to ConsMSelected; otherwise
                        // Designation is cleared. Example: thread 14 with cavity 180 is flagged,
                        // while thread 16 with cavity 180 is cleared. A non-numeric Thread leaves
                        // Designation unchanged.
                        double tmpGrenzwert = 0.0;
                        if (sb.Type <= EHorizontalAnchorType.DS25 && double.TryParse(sb.Thread, out tmpGrenzwert))
                        {
                            if (sb.Cavity > 240 && tmpGrenzwert < 20)
                            {
                                sb.Designation = CalcResource.ConsMSelected;
                            }
                            else if (sb.Cavity > 160 && tmpGrenzwert < 16)
                            {
                                sb.Designation = CalcResource.ConsMSelected;
                            }
                            else if (sb.Cavity > 100 && tmpGrenzwert < 12)
                            {
                                sb.Designation = CalcResource.ConsMSelected;
                            }
                            else
                                sb.Designation = "";
                        }
                    }

                    // This is a separate if, not an else if, so a DS13_SL30 type that does not match the
                    // first branch is still handled, and its own else-if chain continues from
                    // here.
                    if (sb.Type == EHorizontalAnchorType.DS13_SL30)
                    {
                        // DS13_SL30 gets only the buckling check, the partial-area-pressure check
                        // and its own overload check; it has no punching or cone row.
                        string strLoc = CalcResource.ResourceManager.GetString(sb.refPt.ToString(), CalcResource.Culture);
                        if (sb.Thread != "")
                        {
                            sb.Frd[Pointload.kN] = 0.0;

                            // Uses the same compression value and the same buckling check as the
                            // DS bolts, and its row goes to dataList3.
                            double elteza_Frdb_tot = Math.Max(sb.LoadDwd[Pointload.kN], sb.LoadDws[Pointload.kN]);
                            rbEd = elteza_Frdb_tot.ToString("0.00");
                            string msg = string.Format(CalcResource.BucklingAnalysisFailed, strLoc);
                            pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.DS_KNICK, msg);
                            if (calcService.SelectedCalculationCore.DruckschraubeKnickNachweis(sb, out double elteza_Frdb))
                            {
                                rb = elteza_Frdb.ToString("0.00");
                                rbStr = (elteza_Frdb_tot / elteza_Frdb).ToString("0.00");
                                if (elteza_Frdb_tot < 0.0)
                                    rbStr = "-";
                            }
                            else
                            {
                                rb = elteza_Frdb.ToString("0.00");
                                rbStr = (elteza_Frdb_tot / elteza_Frdb).ToString("0.00");

                                rbStr = string.Format("<Span Foreground=\"Red\">{0}</Span>", rbStr);
                                pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_KNICK, msg);
                            }

                            // Nachweisart Teilflaechenpressung
                            msg = string.Format(CalcResource.TFPAnalysisFailed, strLoc);
                            pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.DS_TFP, msg);
                            if (calcService.SelectedCalculationCore.DruckschraubeTeilflaechenpressungNachweis(sb, out double elteza_Frdcc))
                            {
                                rt = elteza_Frdcc.ToString("0.00");
                                rtStr = (elteza_Frdb_tot / elteza_Frdcc).ToString("0.00");
                                if (elteza_Frdb_tot < 0.0)
                                    rtStr = "-";
                            }
                            else
                            {
                                rt = elteza_Frdcc.ToString("0.00");
                                rtStr = (elteza_Frdb_tot / elteza_Frdcc).ToString("0.00");

                                rtStr = string.Format("<Span Foreground=\"Red\">{0}</Span>", rtStr);
                                pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_TFP, msg);
                            }

                            // Überlastung hinzugefügt und überprüfung vom sb ergebnis
                            pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.DSSL30_OVERLOAD, string.Format(CalcResource.DSSL30_OVERLOAD, strLoc));
                            // Overload for DS13_SL30 is judged by CheckResistanceValueOfDSSL30
                            // alone; a failure adds the DSSL30 error.
                            if (!calcService.SelectedCalculationCore.CheckResistanceValueOfDSSL30(sb))
                                pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DSSL30_OVERLOAD, string.Format(CalcResource.DSSL30_OVERLOAD, strLoc));

                            // Frd was set to 0 just above, so this minimum always gives 0 for DS13_SL30
                            // bolts unless the resistance check writes to Frd.
                            sb.Frd[Pointload.kN] = Math.Min(sb.Frd[Pointload.kN], Math.Min(elteza_Frdb, elteza_Frdcc));
                        }

                        // LD-Check
                        string rkLD = sb.LD;
                        // The lift-off handling below repeats the DS version, including the
                        // "LDOnSite" exceptions.
                        double rkLD_Last = sb.LiftOffLoad[Pointload.kN];
                        double rkLD_Over = sb.LoadDws[Pointload.kN];
                        rt_Pelreza = rkLD_Last.ToString("0.00");
                        rt_fpAn = rkLD_Over.ToString("0.00");
                        if (rkLD_Last < 0)
                        {
                            pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.LD_OVERLOAD, string.Format(CalcResource.LD_FRDOVERLOAD, strLoc));
                            if (sb.LD != "" && sb.LD != "LDOnSite")
                            {
                                if (-sb.LDFrd[Pointload.kN] > rkLD_Over)
                                {
                                    rkLD = string.Format("<Span Foreground=\"Red\">{0}</Span>", rkLD);
                                    pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.LD_OVERLOAD, string.Format(CalcResource.LD_FRDOVERLOAD, strLoc));
                                }
                            }
                            else
                            {
                                rkLD = string.Format("<Span Foreground=\"Red\">{0}</Span>", GeneralResource.Required);
                            }
                        }
                        double rkLD_Erf = -sb.LDFrd[Pointload.kN];
                        string rkLD_Erf_str = rkLD_Erf.ToString("0.00");
                        string rkLD_Erf_ratio = "";
                        if (rkLD_Erf == 0.0)
                        {
                            if (rkLD_Last < 0 && sb.LD != "LDOnSite")
                                rkLD_Erf_ratio = string.Format("<Span Foreground=\"Red\">{0}</Span>", GeneralResource.OVERLOAD);
                        }
                        else
                        {
                            rkLD_Erf_ratio = (rkLD_Over / rkLD_Erf).ToString("0.00");
                            if (rkLD_Over / rkLD_Erf > 1.0)
                                rkLD_Erf_ratio = string.Format("<Span Foreground=\"Red\">{0}</Span>", rkLD_Erf_ratio);
                        }

                        // For this type only the buckling row, the partial-pressure row and, when
                        // LoadDws is negative, the lift-off row are added.
                        var listTmp = new List<string>();
                        listTmp.Add(lPos);
                        listTmp.Add(rbEd);
                        listTmp.Add(rb);
                        listTmp.Add(rbStr);
                        dataList3.Add(listTmp);

                        listTmp = new List<string>();
                        listTmp.Add(lPos);
                        listTmp.Add(rbEd);
                        listTmp.Add(rt);
                        listTmp.Add(rtStr);
                        dataList4.Add(listTmp);

                        if (rkLD_Over < 0)
                        {
                            listTmp = new List<string>();
                            listTmp.Add(lPos);
                            listTmp.Add(rt_fpAn);
                            listTmp.Add(rkLD_Erf_str);
                            listTmp.Add(rkLD_Erf_ratio);
                            dataList7.Add(listTmp);
                        }
                    }
                    else if (sb.Type == EHorizontalAnchorType.HFV)
                    {
                        // For HFV the overload text embeds the localized corner in parentheses.
                        // Both the overload error and the preferred-failed note are cleared before
                        // checking.
                        string loc = CalcResource.ResourceManager.GetString(sb.refPt.ToString(), CalcResource.Culture);
                        string overLoadHintText = CalcResource.HFV_OVERLOAD + "(" + loc + ")";

                        pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.HFV_OVERLOAD, overLoadHintText);
                        pos2report.Results.RemoveMsg(EValidationMessageType.Note, EValidationMessageID.HFV_PREFERREDFAILED, CalcResource.HFV_PREFERREDFAILED);

                        // The load is the larger absolute value of the two load cases, so tension
                        // and compression count alike; 2.0 and −3.5 give 3.5.
                        double rdb = Math.Max(Math.Abs(sb.LoadDwd[Pointload.kN]), Math.Abs(sb.LoadDws[Pointload.kN]));
                        double Frd = sb.Frd[Pointload.kN];
                        bool show = false;
                        // The asterisk case needs load group exactly 5.0, sb_f of at least 120 mm,
                        // an HFV_B other than the two listed, and one of the five listed threads.
                        // It sets show, which appends a superscript asterisk to the resistance,
                        // and rememberDSP_Required, which later adds the HFV note and footnote.
                        if (sb.LoadGroup[Pointload.kN] == 5.0 && pos2report.Geometry.sb_f[Linear.mm] >= 120.0 && sb.HFV_B != "HFV-B-WB" && sb.HFV_B != "HFV-B-A4")
                        {
                            switch (sb.Thread)
                            {
                                case "5/3/4":
                                case "2/3/5":
                                case "5/3/9":
                                case "2/3/9":
                                case "8/3/9":
                                    rememberDSP_Required = true;
                                    show = true;
                                    break;
                            }
                        }
                        // For SL30 positions the resistance is fixed at 2.7 kN, or 4.3 kN for
                        // thread "SL30x2". Only the local Frd changes; sb.Frd keeps its value, and
                        // the pressure table below reads sb.Frd.
                        if (pos2report.IsSL30ToUse)
                        {
                            Frd = 2.7;
                            if (sb.Thread == "SL30x2")
                                Frd = 4.3;
                        }
                        string rt_Last = rdb.ToString("0.00");
                        string rt_Over = show ? string.Format("{0:F2}{1}", Frd, Superscript("*")) : Frd.ToString("0.00");
                        // Example: a 3.0 kN load with Frd 2.7 gives 1.11, which is printed red and
                        // adds the overload error.
                        string tt_Over = (rdb / Frd).ToString("0.00");
                        if (Math.Abs(rdb) / Frd > 1.0)
                        {
                            tt_Over = string.Format("<Span Foreground=\"Red\">{0}</Span>", tt_Over);

                            pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.HFV_OVERLOAD, overLoadHintText);
                        }

                        // For lift-off, HFV reuses Frd as the resistance and compares the absolute
                        // LoadDws against it. Its error shares the HFV_OVERLOAD ID but uses the
                        // LIFTOFFFAILD text, so it is cleared and added separately from the
                        // overload message.
                        double rkLD_Last = sb.LiftOffLoad[Pointload.kN];
                        rt_Pelreza = rkLD_Last.ToString("0.00");
                        double rkLD_Over = sb.LoadDws[Pointload.kN];
                        rt_fpAn = rkLD_Over.ToString("0.00");
                        double rkLD_Erf = Frd;
                        string rkLD_Erf_str = show ? string.Format("{0:F2}{1}", rkLD_Erf, Superscript("*")) : rkLD_Erf.ToString("0.00");
                        string rkLD_Erf_ratio = "";

                        pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.HFV_OVERLOAD, GeneralResource.LIFTOFFFAILD);
                        // A zero Frd always puts the red overload text in the ratio cell, but adds
                        // the error only when LiftOffLoad is negative.
                        if (rkLD_Erf == 0.0)
                        {
                            rkLD_Erf_ratio = string.Format("<Span Foreground=\"Red\">{0}</Span>", GeneralResource.OVERLOAD);
                            if (rkLD_Last < 0)
                                pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.HFV_OVERLOAD, GeneralResource.LIFTOFFFAILD);
                        }
                        else
                        {
                            rkLD_Erf_ratio = (Math.Abs(rkLD_Over) / rkLD_Erf).ToString("0.00");
                            if (Math.Abs(rkLD_Over) / rkLD_Erf > 1.0)
                            {
                                rkLD_Erf_ratio = string.Format("<Span Foreground=\"Red\">{0}</Span>", rkLD_Erf_ratio);

                                pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.HFV_OVERLOAD, GeneralResource.LIFTOFFFAILD);
                            }
                        }


                        // HFV rows go to the dowel-fixing list and, when LoadDws is negative, also
                        // to the lift-off list.
                        var listTmp = new List<string>();
                        listTmp.Add(lPos);
                        listTmp.Add(rt_Last);
                        listTmp.Add(rt_Over);
                        listTmp.Add(tt_Over);
                        dataList6.Add(listTmp);

                        if (rkLD_Over < 0)
                        {
                            listTmp = new List<string>();
                            listTmp.Add(lPos);
                            listTmp.Add(rt_fpAn);
                            listTmp.Add(rkLD_Erf_str);
                            listTmp.Add(rkLD_Erf_ratio);
                            dataList7.Add(listTmp);
                        }
                    }


                    // Spv des Herstellers nur fuer obdetia Befestigung
                    else if (sb.Type == EHorizontalAnchorType.SPV)
                    {
                        double maxLoad = Math.Max(sb.LoadDwd[Pointload.kN], Math.Abs(sb.LoadDws[Pointload.kN]));
                        // SPV, HKZ and WDI add no table rows and only refresh messages. Their
                        // RemoveMsg calls pass an empty text rather than the text that AddMsg
                        // adds.
                        pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.SPV_OVERLOAD, "");
                        // 15 kN is the load limit applied to SPV. The larger of the pressure and
                        // the absolute service load is checked against it.
                        if (maxLoad > 15.0)
                        {
                            pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.SPV_OVERLOAD, CalcResource.SPV_OVERLOAD);
                        }
                        pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.SPV_CAVITY, "");
                        // The SPV cavity must be within 100 to 200; values outside this range
                        // raise a message.
                        if (sb.Cavity < 100 || sb.Cavity > 200)
                        {
                            pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.SPV_CAVITY, CalcResource.SPV_CAVITY);
                        }
                    }
                    // HKZ / WDI
                    else if (sb.Type == EHorizontalAnchorType.HKZ)
                    {
                        // HKZ limits are 16.8 kN on the larger of LoadDwd and |LoadDws|, and a
                        // cavity between 25 and 150 inclusive. Example: loads of 10 and −18 give
                        // 18 > 16.8, so the overload error is added.
                        double maxLoad = Math.Max(sb.LoadDwd[Pointload.kN], Math.Abs(sb.LoadDws[Pointload.kN]));
                        pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.HKZ_OVERLOAD, "");
                        if (maxLoad > 16.8)
                        {
                            pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.HKZ_OVERLOAD, CalcResource.HKZ_OVERLOAD);
                        }
                        pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.HKZ_CAVITY, "");
                        if (sb.Cavity < 25 || sb.Cavity > 150)
                        {
                            pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.HKZ_CAVITY, CalcResource.HKZ_CAVITY);
                        }
                    }
                    else if (sb.Type == EHorizontalAnchorType.WDI)
                    {
                        // WDI uses the same 16.8 kN limit but has no cavity check. Its note is
                        // added when sb_b + 0.5 × sb_f exceeds 270 mm; for example 200 + 80 = 280.
                        double maxLoad = Math.Max(sb.LoadDwd[Pointload.kN], Math.Abs(sb.LoadDws[Pointload.kN]));
                        pos2report.Results.RemoveMsg(EValidationMessageType.Error, EValidationMessageID.WDI_OVERLOAD, "");
                        if (maxLoad > 16.8)
                            pos2report.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.WDI_OVERLOAD, CalcResource.WDI_OVERLOAD);
                        pos2report.Results.RemoveMsg(EValidationMessageType.Note, EValidationMessageID.WDIWDK_HINT, "");
                        if (pos2report.Geometry.sb_b[Linear.mm] + 0.5 * pos2report.Geometry.sb_f[Linear.mm] > 270)
                            pos2report.Results.AddMsg(EValidationMessageType.Note, EValidationMessageID.WDIWDK_HINT, CalcResource.WDIWDK_HINT);
                    }
                }
                // The HFV note is cleared once after all corners and re-added if any HFV corner
                // met the asterisk case.
                pos2report.Results.RemoveMsg(EValidationMessageType.Note, EValidationMessageID.HFV_RERQD, GeneralResource.HintHFVReRqd);
                if (rememberDSP_Required)
                    pos2report.Results.AddMsg(EValidationMessageType.Note, EValidationMessageID.HFV_RERQD, GeneralResource.HintHFVReRqd);


                // Pressures and max tension Forces
                WriteFTextBlock(GeneralResource.ProofDetails);

                // Pressures
                var headerList9 = new List<string>() { GeneralResource.Presssure, "H<Run Typography.Variants=\"Subscript\">Ed</Run> [kN]" , "H<Run Typography.Variants=\"Subscript\">Rd</Run> [kN]", GeneralResource.RSUtilizationRate }; //trägt die Spalte bzw. Zeilenüberschriften
                // The pressure table has one row per corner with fixed labels. It reads the four
                // bolts directly rather than through the loop.
                var dataList9 = new List<List<string>>(); //sind die Spalteninhalte und reihen
                dataList9.Add(new List<string>(headerList9));
                bool spezial = false, invalidDistanceFinal = false;
                double rb9;
                List<string> l;
                // Compression is the larger load, clamped at 0, so a bolt in pure tension shows
                // 0.00. Example: 4.5 and −1.0 give 4.50.
                rb9 = Math.Max(pos2report.SpacerBoltTL.LoadDwd[Pointload.kN], pos2report.SpacerBoltTL.LoadDws[Pointload.kN]);
                if (rb9 < 0.0)
                    rb9 = 0.0;
                l = new List<string>();
                l.Add(GeneralResource.TopLeft);
                l.Add(rb9.ToString("0.00"));
                // Cell priority: a DBT bolt shows two markers and turns on the
                // special-construction note. An invalid corner shows the marker and "-" and turns
                // on the invalid-distance hint. A DS bolt without a thread or length shows the
                // marker and "-". Only otherwise are Frd and the ratio printed.
                if(pos2report.SpacerBoltTL.Type == EHorizontalAnchorType.DBT)
                {
                    l.Add("(*)");
                    l.Add("(*)");
                    spezial = true;
                } 
                else if (pos2report.Results.InvalidPt_DSTL)
                {
                    l.Add("(*)");
                    l.Add("-");
                    invalidDistanceFinal = true;
                }
                else if (pos2report.SpacerBoltTL.TypeStr.Contains("DS") && (pos2report.SpacerBoltTL.Thread == "" || pos2report.SpacerBoltTL.Length == 0))
                {
                    l.Add("(*)");
                    l.Add("-");
                }
                else
                {
                    // Frd is the value the loop stored, such as the minimum of the DS resistances;
                    // for other types it is whatever the bolt already holds. Example: 4.5 over 6.0
                    // gives 0.75.
                    l.Add(pos2report.SpacerBoltTL.Frd[Pointload.kN].ToString("0.00"));
                    // Frd can be 0 here, for example after the DS13_SL30 minimum above, which gives an
                    // infinite or NaN ratio.
                    if (rb9 / pos2report.SpacerBoltTL.Frd[Pointload.kN] > 1.0)
                        l.Add(string.Format("<Span Foreground=\"Red\">{0}</Span>", (rb9 / pos2report.SpacerBoltTL.Frd[Pointload.kN]).ToString("0.00")));
                    else
                        l.Add((rb9 / pos2report.SpacerBoltTL.Frd[Pointload.kN]).ToString("0.00"));
                }
                dataList9.Add(l);
                

                // The top-right row is built the same way as the top-left row.
                rb9 = Math.Max(pos2report.SpacerBoltTR.LoadDwd[Pointload.kN], pos2report.SpacerBoltTR.LoadDws[Pointload.kN]);
                if (rb9 < 0.0)
                    rb9 = 0.0;
                l = new List<string>();
                l.Add(GeneralResource.TopRight);
                l.Add(rb9.ToString("0.00"));
                if (pos2report.SpacerBoltTR.Type == EHorizontalAnchorType.DBT)
                {
                    l.Add("(*)");
                    l.Add("(*)");
                    spezial = true;
                }
                else if (pos2report.Results.InvalidPt_DSTR)
                {
                    l.Add("(*)");
                    l.Add("-");
                    invalidDistanceFinal = true;
                }
                else if (pos2report.SpacerBoltTR.TypeStr.Contains("DS") && (pos2report.SpacerBoltTR.Thread == "" || pos2report.SpacerBoltTR.Length == 0))
                {
                    l.Add("(*)");
                    l.Add("-");
                }
                else
                {
                    l.Add(pos2report.SpacerBoltTR.Frd[Pointload.kN].ToString("0.00"));
                    if (rb9 / pos2report.SpacerBoltTR.Frd[Pointload.kN] > 1.0)
                        l.Add(string.Format("<Span Foreground=\"Red\">{0}</Span>", (rb9 / pos2report.SpacerBoltTR.Frd[Pointload.kN]).ToString("0.00")));
                    else
                        l.Add((rb9 / pos2report.SpacerBoltTR.Frd[Pointload.kN]).ToString("0.00"));
                }
                dataList9.Add(l);

                rb9 = Math.Max(pos2report.SpacerBoltBL.LoadDwd[Pointload.kN], pos2report.SpacerBoltBL.LoadDws[Pointload.kN]);
                if (rb9 < 0.0)
                    rb9 = 0.0;
                l = new List<string>();
                l.Add(GeneralResource.BottomLeft);
                l.Add(rb9.ToString("0.00"));
                if (pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.DBT)
                {
                    l.Add("(*)");
                    l.Add("(*)");
                    spezial = true;
                }
                else if (pos2report.Results.InvalidPt_DSBL)
                {
                    l.Add("(*)");
                    l.Add("-");
                    invalidDistanceFinal = true;
                }
                else if (pos2report.SpacerBoltBL.TypeStr.Contains("DS") && (pos2report.SpacerBoltBL.Thread == "" || pos2report.SpacerBoltBL.Length == 0))
                {
                    l.Add("(*)");
                    l.Add("-");
                }
                else
                {
                    // The bottom rows also repeat the loop's HFV asterisk rule, so a starred
                    // resistance can appear only in the bottom-left and bottom-right rows of this
                    // table.
                    double chrX = pos2report.SpacerBoltBL.Frd[Pointload.kN];
                    // Update HFV for Handout
                    if (pos2report.SpacerBoltBL.Type == EHorizontalAnchorType.HFV && pos2report.SpacerBoltBL.HFV_B != "HFV-B-WB" && pos2report.SpacerBoltBL.HFV_B != "HFV-B-A4" && pos2report.SpacerBoltBL.LoadGroup[Pointload.kN] == 5.0 && pos2report.Geometry.sb_f[Linear.mm] >= 120.0)
                    {
                        switch (pos2report.SpacerBoltBL.Thread)
                        {
                            case "5/3/4":
                            case "2/3/5":
                            case "5/3/9":
                            case "2/3/9":
                            case "8/3/9":
                                l.Add(string.Format("{0:F2}{1}", chrX, Superscript("*")));
                                break;
                            default:
                                l.Add(chrX.ToString("0.00"));
                                break;
                        }
                    }
                    else
                        l.Add(chrX.ToString("0.00"));

                    if (rb9 / chrX > 1.0)
                        l.Add(string.Format("<Span Foreground=\"Red\">{0}</Span>", (rb9 / chrX).ToString("0.00")));
                    else
                        l.Add((rb9 / chrX).ToString("0.00"));

                }
                dataList9.Add(l);

                // The bottom-right row has the same structure as the bottom-left row.
                rb9 = Math.Max(pos2report.SpacerBoltBR.LoadDwd[Pointload.kN], pos2report.SpacerBoltBR.LoadDws[Pointload.kN]);
                if (rb9 < 0.0)
                    rb9 = 0.0;
                l = new List<string>();
                l.Add(GeneralResource.BottomRight);
                l.Add(rb9.ToString("0.00"));
                if (pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.DBT)
                {
                    l.Add("(*)");
                    l.Add("(*)");
                    spezial = true;
                }
                else if (pos2report.Results.InvalidPt_DSBR)
                {
                    l.Add("(*)");
                    l.Add("-");
                    invalidDistanceFinal = true;
                }
                else if (pos2report.SpacerBoltBR.TypeStr.Contains("DS") && (pos2report.SpacerBoltBR.Thread == "" || pos2report.SpacerBoltBR.Length == 0))
                {
                    l.Add("(*)");
                    l.Add("-");
                }
                else
                {
                    double chrX = pos2report.SpacerBoltBR.Frd[Pointload.kN];
                    // Update HFV for Handout
                    if (pos2report.SpacerBoltBR.Type == EHorizontalAnchorType.HFV && pos2report.SpacerBoltBR.HFV_B != "HFV-B-WB" && pos2report.SpacerBoltBR.HFV_B != "HFV-B-A4" && pos2report.SpacerBoltBR.LoadGroup[Pointload.kN] == 5.0 && pos2report.Geometry.sb_f[Linear.mm] >= 120.0)
                    {
                        switch (pos2report.SpacerBoltBR.Thread)
                        {
                            case "5/3/4":
                            case "2/3/5":
                            case "5/3/9":
                            case "2/3/9":
                            case "8/3/9":
                                l.Add(string.Format("{0:F2}{1}", chrX, Superscript("*")));
                                break;
                            default:
                                l.Add(chrX.ToString("0.00"));
                                break;
                        }
                    }
                    else
                        l.Add(chrX.ToString("0.00"));

                    if (rb9 / chrX > 1.0)
                        l.Add(string.Format("<Span Foreground=\"Red\">{0}</Span>", (rb9 / chrX).ToString("0.00")));
                    else
                        l.Add((rb9 / chrX).ToString("0.00"));
                }
                dataList9.Add(l);
                WriteTableBlock(4, "", null, dataList9, null, null, tblbordercolor1, tblbordercolor2, false);
                // Legend: HEd in this table is the maximum design compression.
                WriteFLine(string.Format("H<Run Typography.Variants=\"Subscript\">Ed</Run> = D<Run BaselineAlignment=\"Subscript\" FontSize=\"8\">o/u,d,max</Run>"));
                // The special-construction note is printed once when any corner is DBT.
                if (spezial)
                   WriteFLine(GeneralResource.DSSpecialConstProof);

                // Ist der maximaler Zugkraft im Bodenbolzen
                dataList9.Clear();
                // dataList9 is cleared and reused for the tension table, and this header is added
                // without copying it.
                var headerList10 = new List<string>() { GeneralResource.Tension, "H<Run Typography.Variants=\"Subscript\">Ed</Run> [kN]", "H<Run Typography.Variants=\"Subscript\">Rd</Run> [kN]", GeneralResource.RSUtilizationRate }; //trägt die Spalte bzw. Zeilenüberschriften
                dataList9.Add(headerList10);
                // Set when any printed tension row carries an on-site LD or a DBT marker; it
                // triggers the LDOnSite note.
                bool ldOnSiteUsed = false;
                // A second pass over the corners, after the first loop has updated Frd, builds the
                // tension rows.
                for (int loop = 0; loop < 4; loop++)
                {
                    ISpacerBolt sb = null;
                    string lPos = "";

                    switch (loop)
                    {
                        case 0:
                            sb = pos2report.SpacerBoltTL;
                            lPos = GeneralResource.TopLeft;
                            break;
                        case 1:
                            sb = pos2report.SpacerBoltTR;
                            lPos = GeneralResource.TopRight;
                            break;
                        case 2:
                            sb = pos2report.SpacerBoltBL;
                            lPos = GeneralResource.BottomLeft;
                            break;
                        case 3:
                            sb = pos2report.SpacerBoltBR;
                            lPos = GeneralResource.BottomRight;
                            break;
                        default:
                            break;
                    }
                    if (sb == null)
                        continue;
                    // Tension is the more negative load taken as a positive magnitude;
                    // compression-only bolts give 0 and produce no row. Example: 3.0 and −2.5 give
                    // 2.5.
                    double pull = Math.Min(sb.LoadDwd[Pointload.kN], sb.LoadDws[Pointload.kN]);
                    if (pull > 0.0)
                        pull = 0.0;
                    else
                    {
                        pull = Math.Abs(pull);
                        if (sb.Type <= EHorizontalAnchorType.DS25 || sb.Type == EHorizontalAnchorType.DS13_SL30)
                        {
                            // For DS and DS13_SL30 types without lift-off, any tension is ignored.
                            if (sb.LiftOffLoad[Pointload.kN] >= 0.0)
                                pull = 0.0;
                        }
                    }
                    // Tension resistance depends on the type. DS types start from LDFrd, fall back
                    // to Nrdc if it is 0, then take the minimum with Nrdc, Nrdg and Nrdw.
                    // DS13_SL30 takes the minimum of LDFrd and Zrd. Every other type uses Frd.
                    // Example: LDFrd 0, Nrdc 12, Nrdg 9 and Nrdw 15 give 9.
                    double pulld = 0.0;
                    if (sb.Type <= EHorizontalAnchorType.DS25 || sb.Type == EHorizontalAnchorType.DS13_SL30)
                    {
                        pulld = sb.LDFrd[Pointload.kN];
                        if (sb.Type <= EHorizontalAnchorType.DS25)
                        {
                            if (pulld == 0.0)
                                pulld = sb.Nrdc[Pointload.kN];
                            pulld = Math.Min(pulld, sb.Nrdc[Pointload.kN]);
                            pulld = Math.Min(pulld, sb.Nrdg[Pointload.kN]);
                            pulld = Math.Min(pulld, sb.Nrdw[Pointload.kN]);
                        }
                        if (sb.Type == EHorizontalAnchorType.DS13_SL30)
                        {
                            pulld = Math.Min(pulld, sb.Zrd[Pointload.kN]);
                        }
                    }
                    else
                        pulld = sb.Frd[Pointload.kN];

                    // A row is written only for bolts with positive tension.
                    if (pull > 0.0)
                    {
                        l = new List<string>();
                        l.Add(lPos);
                        l.Add(pull.ToString("0.00"));
                        // The resistance text is adjusted in order: an on-site LD appends the
                        // marker, DBT replaces the text, an invalid corner replaces it and turns
                        // on the hint, and a DS bolt without a thread or length replaces it.
                        string tst6_B6ld = pulld.ToString("0.00");
                        if (sb.LD == "LDOnSite")
                        {
                            tst6_B6ld = tst6_B6ld + "(*)";
                            ldOnSiteUsed = true;
                        }
                        if (sb.Type == EHorizontalAnchorType.DBT)
                        {
                            tst6_B6ld = "(*)";
                            ldOnSiteUsed = true;
                        }
                        // The bolt is matched to its invalid-distance flag through refPt, not
                        // through the loop index.
                        if ((sb.refPt == EBasePt.TopLeft && pos2report.Results.InvalidPt_DSTL) || (sb.refPt == EBasePt.TopRight && pos2report.Results.InvalidPt_DSTR) ||
                            (sb.refPt == EBasePt.BottomLeft && pos2report.Results.InvalidPt_DSBL) || (sb.refPt == EBasePt.BottomRight && pos2report.Results.InvalidPt_DSBR))
                        {
                            tst6_B6ld = "(*)";
                            invalidDistanceFinal = true;
                        }
                        if (sb.TypeStr.Contains("DS") && (sb.Thread == "" || sb.Length == 0))
                        {
                            tst6_B6ld = "(*)";
                        }
                        // Update HFV for Handout
                        if (sb.Type == EHorizontalAnchorType.HFV && sb.HFV_B != "HFV-B-WB" && sb.HFV_B != "HFV-B-A4" && sb.LoadGroup[Pointload.kN] == 5.0 && pos2report.Geometry.sb_f[Linear.mm] >= 120.0)
                        {
                            // In the HFV asterisk case the cell is built from pulld directly, so
                            // the markers collected in tst6_B6ld are not used for this row.
                            switch (sb.Thread)
                            {
                                case "5/3/4":
                                case "2/3/5":
                                case "5/3/9":
                                case "2/3/9":
                                case "8/3/9":
                                    l.Add(string.Format("{0:F2}{1}", pulld, Superscript("*")));
                                    break;
                                default:
                                    l.Add(pulld.ToString("0.00"));
                                    break;
                            }
                        }
                        else
                            l.Add(tst6_B6ld);
                        string tst7_Verh;
                        // The ratio is "-" when the resistance is 0 or the cell is exactly the
                        // marker. An on-site cell such as "12.00(*)" does not match, so its ratio
                        // is computed and the marker is then appended; for example 2.5 over 10.0
                        // gives "0.25(*)".
                        if (pulld == 0.0 || tst6_B6ld == "(*)")
                            tst7_Verh = "-";
                        else if (pull /  pulld > 1.0)
                            tst7_Verh = string.Format("<Span Foreground=\"Red\">{0}</Span>", (pull / pulld).ToString("0.00"));
                        else
                            tst7_Verh = (pull / pulld).ToString("0.00");
                        if (sb.LD == "LDOnSite")
                            tst7_Verh += "(*)";
                        // For DBT the ratio cell always ends up holding only the marker.
                        if (sb.Type == EHorizontalAnchorType.DBT)
                            tst7_Verh = "(*)";
                        l.Add(tst7_Verh);
                        dataList9.Add(l);
                    }
                }
                // A count above 1 means at least one row besides the header.
                if (dataList9.Count > 1)
                {
                    WriteTableBlock(4, "", null, dataList9, null, null, tblbordercolor1, tblbordercolor2, false);
                    // Legend: HEd here is the minimum design value, that is, the tension side.
                    WriteFLine(string.Format("H<Run Typography.Variants=\"Subscript\">Ed</Run> = D<Run BaselineAlignment=\"Subscript\" FontSize=\"8\">o/u,d,min</Run>"));
                    if (ldOnSiteUsed)
                        WriteFLine(GeneralResource.LDOnSiteProof);
                }

                // If HFV show comment from the calculation
                if (rememberDSP_Required)
                    WriteFLine("* " + GeneralResource.HintHFVReRqd);
                // The invalid-distance hint is printed once if any pressure or tension row showed
                // an invalid corner.
                if (invalidDistanceFinal)
                    WriteFLine(GeneralResource.RSInvalidDistHint);

                // Heading for the DS tables; it is written even when none of the following tables
                // has rows.
                WriteFTextBlock(GeneralResource.ProofDetailsDS);

                // Ist der maximaler Durckkraft im Bodenbolzen
                if (dataList2.Count > 1)
                {
                    // The punching table is written together with its two footnotes, which are
                    // printed only with this table.
                    WriteTableBlock(4, strDSN, null, dataList2, null, null, tblbordercolor1, tblbordercolor2, false);
                    // Hinzugefügt wegen der DS min Abstände verletzung
                    if (rememberDS_DSFinalTooClose)
                    {
                        // The superscript marker is argument 1, so it is placed before the
                        // minimum-distance text.
                        WriteFTextBlock("", new List<string>()
                                {
                                    string.Format("{1} {0}", GeneralResource.DS_MinDist_DS, "<Run Typography.Variants=\"Superscript\">(*)</Run>")
                                });
                    }
                    if (rememberDS_TooCloseToOpening)
                    {
                        // RSTooCloseToOpening receives the superscript marker as its format
                        // argument.
                        WriteFTextBlock("", new List<string>()
                                {
                                    string.Format(GeneralResource.RSTooCloseToOpening, "<Run Typography.Variants=\"Superscript\">(*)</Run>")
                                });
                    }
                }

                // The buckling and partial-pressure tables are each written only when they have
                // rows; those rows come from both DS and DS13_SL30 bolts.
                if (dataList3.Count > 1)
                    WriteTableBlock(4, strDSBK, null, dataList3, null, null, tblbordercolor1, tblbordercolor2, false);

                if (dataList4.Count > 1)
                    WriteTableBlock(4, strDSTFP, null, dataList4, null, null, tblbordercolor1, tblbordercolor2, false);

                // The cone table is written with extra arguments that the other tables do not
                // pass.
                if (dataList5.Count > 1)
                    WriteTableBlock(4, strDSCCF, null, dataList5, null, null, tblbordercolor1, tblbordercolor2, false, null, null, "Left", "Right", "Left", null, null, true, "0,5");

                // Closes the Section opened at the start. The builder is not cleared in this
                // method, so the result holds everything it contains.
                sb.Append("</Section>");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Title text: ResultTitle with the position's Name inserted.
        /// </summary>
        public override string HeaderText => string.Format(GeneralResource.ResultTitle, pos2report.Name);
    }
}
