/*
 * Runs the construction-rule checks for one position and records the outcome as messages in
 * Position.Results. CheckSelection works through fixed sections in order: cast-in part lengths and
 * sb_b limits, panel thickness, edge and gravity distances of FPAnchorL and FPAnchorR, opening
 * distances, spacing between anchors, the four spacer bolts and dowel fixings, bolt table data
 * from availableDS, strengthening clashes, concrete class, alpha and load factors. Nearly every
 * check first removes its earlier message by type and ID and then adds it again if the condition
 * still holds, so repeated calls replace results rather than stack them. IsSL30ToUse switches
 * between SL30 rules, which also set InvalidPt_ flags for the parts involved, and HFV-DS rules,
 * which only report. Some removals clear an ID that later sections add to, so the order of the
 * sections must be kept.
 */
using OBDETIA.Contracts;
using OBDETIA.Calculation.Resources;
using SellaVia.Measurement;
using GeoLib;
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace OBDETIA.Calculation
{
    internal abstract partial class CalculationBase : System.ComponentModel.INotifyPropertyChanged, ICalculationBase
    {
        /// <summary>
        /// Prüfung üblicher Konstruktionsregeln und Randbedingungen
        /// </summary>
        public void CheckSelection()
        {

            #region Prüfung Länge des Approbationsbereiches
            // The left message is cleared before its check, so a position that no longer breaks
            // the rule loses the message on the next call. Only a return value of exactly 1 from
            // IsOBDETIAEinbauteilTooCloseToOpening raises the rule; any other value leaves it
            // absent.
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CastInPartLength_L);
            if (this.IsOBDETIAEinbauteilTooCloseToOpening(this.Position.FPAnchorL) == 1)
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CastInPartLength_L, CalcResource.OBDETIA_CastInPartLength_L);

            // The right anchor uses its own message ID, so both sides can be reported at once and
            // clearing one side never touches the other.
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CastInPartLength_R);
            if (this.IsOBDETIAEinbauteilTooCloseToOpening(this.Position.FPAnchorR) == 1)
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CastInPartLength_R, CalcResource.OBDETIA_CastInPartLength_R);

            #endregion

            #region "Prüfung Abstand Einheit HFV-SL30-Technologie von Abschalungskante Fugentiefe >= 6 cm"
            // sb_b is read in centimetres and compared strictly, so a value of 5.5 raises
            // OBDETIA_CavityMin while exactly 6.0 does not.
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CavityMin);
            if (this.Position.Geometry.sb_b[Linear.cm] < 6)
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CavityMin, CalcResource.OBDETIA_CavityMin);


            
            #endregion

            #region "Prüfung Tiefe der Fuge"

            // Prüfung Verstärkungselemente sind zu tief
            this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.STRENTHENING_CAVITY);
            // The STRENTHENING_CAVITY warning was cleared just above by type and ID, so the loop
            // below can only add it back and never leaves a stale entry from an earlier run.
            foreach (IStrenthening strenth in this.Position.StrentheningList)
            {
                // Items on FrontSide take no part in this depth test, and the later clash check
                // skips them the same way.
                if (strenth.refSide == EBaseSide.FrontSide)
                    continue;

                // Both values are read in centimetres; for example an item with d of 7 against
                // sb_b of 6 raises the warning, while d equal to sb_b does not.
                if (strenth.d[Linear.cm] > this.Position.Geometry.sb_b[Linear.cm])
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.STRENTHENING_CAVITY, CalcResource.StrentheningCavity);
                    // Leaving the loop after the first hit keeps the warning to a single entry
                    // however many items are too deep.
                    break;
                }
            }

            // Prüfung SL30 Einheit zu tief
            if (this.Position.IsSL30ToUse)
            {
                // Warnings and rule messages under this ID are removed here, since the messages
                // added below share the ID with both types.
                this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.NotPossible_SL30);
                // Both removals sit inside the IsSL30ToUse branch, so they run only when the SL30
                // rules apply; the warning and rule entries under NotPossible_SL30 are cleared
                // together because the blocks below add both types under this one ID.
                this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.NotPossible_SL30);
                // The comparison uses centimetres and runs the StartsWith tests only when sb_b is
                // below 12; the || chain stops at the first bolt whose LD starts with "LD-A", and
                // every LD value reached must be non-null for StartsWith to run.
                if (this.Position.Geometry.sb_b[Linear.cm] < 12 &&
                   ( this.Position.SpacerBoltBL.LD.StartsWith("LD-A") || // Nur für langes SL30-System prüfen (LD-A), weil langes SL30-System nur für LD-A vorgesehen ist.
                     this.Position.SpacerBoltBR.LD.StartsWith("LD-A") ||
                     this.Position.SpacerBoltTL.LD.StartsWith("LD-A") ||
                     this.Position.SpacerBoltTR.LD.StartsWith("LD-A")))
                {
                    // The rule is added at most once by this block, whichever of the four bolts
                    // matched first.
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.NotPossible_SL30, CalcResource.SL30_CavityMinLD);
                }

                // Every LD starting with "LD-A" also starts with "LD-", so with sb_b of 9 and one
                // LD-A bolt both this block and the one above add SL30_CavityMinLD.
                if (this.Position.Geometry.sb_b[Linear.cm] < 10 &&
                    (this.Position.SpacerBoltBL.LD.StartsWith("LD-") ||
                     this.Position.SpacerBoltBR.LD.StartsWith("LD-") ||
                     this.Position.SpacerBoltTL.LD.StartsWith("LD-") ||
                     this.Position.SpacerBoltTR.LD.StartsWith("LD-")))
                {
                    // The warning that follows this block is tested with exact equality, so only
                    // an sb_b of exactly 8 cm adds it; 8.1 or 7.9 give no warning.
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.NotPossible_SL30, CalcResource.SL30_CavityMinLD);
                }

                // Hinweis auf Prüfung TZA nach DIN EN 1994-1-2 falls Fugentiefe = 8cm wegen SL30-System ist.
                if (this.Position.Geometry.sb_b[Linear.cm] == 8)
                    this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.NotPossible_SL30, CalcResource.SL30_Cavity);
            }

            #endregion

            #region "Prüfung Plattendicke"

            // The rule fires when either anchor's fmin exceeds sb_f, both in centimetres, yet the
            // message text is always formatted with FPAnchorL's fmin.
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_PanelThickMin );
            if ((this.Position.FPAnchorL.fmin[Linear.cm] > this.Position.Geometry.sb_f[Linear.cm]) ||
                (this.Position.FPAnchorR.fmin[Linear.cm] > this.Position.Geometry.sb_f[Linear.cm]))
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_PanelThickMin, string.Format(CalcResource.OBDETIA_PanelThickMin, this.Position.FPAnchorL.fmin[Linear.cm]));

            #endregion

            #region "Prüfung Randabstände"

            // brmin is compared with the anchor's y; for example brmin 15 against y 12 raises the
            // rule. Under SL30 the whole left anchor is also marked invalid, which this method
            // only ever sets and never clears.
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_BrMin_L );
            if (this.Position.FPAnchorL.brmin[Linear.cm] > this.Position.FPAnchorL.y[Linear.cm])
            {
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_BrMin_L, string.Format(CalcResource.OBDETIA_BrMin_L, this.Position.FPAnchorL.brmin[Linear.cm]));

                // Wenn wegen SL30-System nicht mehr möglich ist, ist die ganze Einheit ungültig.
                if (this.Position.IsSL30ToUse)
                    this.Position.Results.InvalidPt_FPAL = true;
            }

            // Mirror of the left brmin check for FPAnchorR; under SL30 it sets InvalidPt_FPAR
            // instead.
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_BrMin_R);
            if (this.Position.FPAnchorR.brmin[Linear.cm] > this.Position.FPAnchorR.y[Linear.cm])
            {
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_BrMin_R, string.Format(CalcResource.OBDETIA_BrMin_R, this.Position.FPAnchorR.brmin[Linear.cm]));

                // Wenn wegen SL30-System nicht mehr möglich ist, ist die ganze Einheit ungültig.
                if (this.Position.IsSL30ToUse)
                    this.Position.Results.InvalidPt_FPAR = true;
            }

            // crmin is compared with the anchor's x rather than y, giving the horizontal
            // counterpart of the brmin check above.
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CrMin_L);
            if (this.Position.FPAnchorL.crmin[Linear.cm] > this.Position.FPAnchorL.x[Linear.cm])
            {
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CrMin_L, string.Format(CalcResource.OBDETIA_CrMin_L, this.Position.FPAnchorL.crmin[Linear.cm]));

                // Wenn wegen SL30-System nicht mehr möglich ist, ist die ganze Einheit ungültig.
                if (this.Position.IsSL30ToUse)
                    this.Position.Results.InvalidPt_FPAL = true;
            }

            // Mirror of the left crmin check for FPAnchorR, again invalidating only the right
            // anchor under SL30.
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CrMin_R );
            if (this.Position.FPAnchorR.crmin[Linear.cm] > this.Position.FPAnchorR.x[Linear.cm])
            {
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CrMin_R, string.Format(CalcResource.OBDETIA_CrMin_R, this.Position.FPAnchorR.crmin[Linear.cm]));

                // Wenn wegen SL30-System nicht mehr möglich ist, ist die ganze Einheit ungültig.
                if (this.Position.IsSL30ToUse)
                    this.Position.Results.InvalidPt_FPAR = true;
            }

            // The removal runs before the branch so that switching between SL30 and non-SL30 rules
            // also drops a message left by the other mode.
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CrMin_LR );
            // crmini is only assigned in the SL30 branch; the other branch computes its limit
            // inline from the anchors' crmin.
            double crmini;
            if (this.Position.IsSL30ToUse)
            {
                crmini = 20;
                // The free span between the anchors is sb_l minus both x values, since the right
                // anchor's x is measured from the right edge (as ptFPLR below confirms). For
                // example sb_l 120, left x 45 and right x 60 leave 15 cm, below the fixed 20, so
                // the rule fires.
                if (crmini > this.Position.Geometry.sb_l[Linear.cm] - this.Position.FPAnchorL.x[Linear.cm] - this.Position.FPAnchorR.x[Linear.cm])
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CrMin_LR, string.Format(CalcResource.OBDETIA_CrMin_LR, crmini));
                    // A span that is too short is blamed on both anchors at once, so both invalid
                    // flags are set together.
                    this.Position.Results.InvalidPt_FPAL = true;
                    this.Position.Results.InvalidPt_FPAR = true;
                }
            }
            else
            {
                // Each anchor's crmin is doubled and compared with the same span; the message
                // always shows the left value times two. For example a left crmin of 25 requires
                // at least 50 cm between the anchors.
                if (this.Position.FPAnchorL.crmin[Linear.cm] * 2 > this.Position.Geometry.sb_l[Linear.cm] - this.Position.FPAnchorL.x[Linear.cm] - this.Position.FPAnchorR.x[Linear.cm] ||
                    this.Position.FPAnchorR.crmin[Linear.cm] * 2 > this.Position.Geometry.sb_l[Linear.cm] - this.Position.FPAnchorL.x[Linear.cm] - this.Position.FPAnchorR.x[Linear.cm])
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_CrMin_LR, string.Format(CalcResource.OBDETIA_CrMin_LR, this.Position.FPAnchorL.crmin[Linear.cm] * 2));
                }
            }

            // Abstandskontrolle bei SL30-System ist ungültig, falls OBDETIA an den unteren Plattenrand ist.
            if (this.Position.IsSL30ToUse)
            {
                // This removal only runs under SL30, the only mode in which the bottom-edge rule
                // is added.
                this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_SL30_BOTTOMDIST);
                // A false result from IsDist2BottomEdgeOK adds the rule with the left-anchor label
                // and invalidates only that anchor.
                if (!this.IsDist2BottomEdgeOK(this.Position.FPAnchorL))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_SL30_BOTTOMDIST, string.Format(CalcResource.OBDETIA_SL30_BottomEdge, CalcResource.LeftAnchor));
                    this.Position.Results.InvalidPt_FPAL = true;
                }

                // Both sides share OBDETIA_SL30_BOTTOMDIST and differ only in the label formatted
                // into the text, so both can appear together.
                if (!this.IsDist2BottomEdgeOK(this.Position.FPAnchorR))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_SL30_BOTTOMDIST, string.Format(CalcResource.OBDETIA_SL30_BottomEdge, CalcResource.RightAnchor));
                    this.Position.Results.InvalidPt_FPAR = true;
                }
            }
            
            // The left anchor may not lie beyond gravityX from the left edge; for example gravityX
            // 140 with left x 150 raises OBDETIA_Gravity_L.
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_Gravity_L  );
            if (this.Position.FPAnchorL.x[Linear.cm] > this.Position.Geometry.gravityX[Linear.cm])
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_Gravity_L  , string.Format(CalcResource.OBDETIA_Gravity_L, this.Position.Geometry.gravityX[Linear.cm]));

            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_Gravity_R );
            // The right anchor's x counts from the right edge, so its limit is sb_l minus
            // gravityX; with sb_l 300 and gravityX 140 the limit is 160 and the message shows 160.
            if (this.Position.FPAnchorR.x[Linear.cm] > this.Position.Geometry.sb_l[Linear.cm] - this.Position.Geometry.gravityX[Linear.cm])
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_Gravity_R, string.Format(CalcResource.OBDETIA_Gravity_R, this.Position.Geometry.sb_l[Linear.cm] - this.Position.Geometry.gravityX[Linear.cm]));

            #endregion

            #region "Prüfung SL30-Technologie ist möglich Teil1: mit einzubaunden Teilen"
            // Under SL30 an anchor too close to an opening becomes a rule with invalidation;
            // otherwise the same situation only produces warnings.
            if (this.Position.IsSL30ToUse)
            {
                // This clears all rule-type OBDETIA_OPEN_DIST messages by ID. The later SL30
                // checks for HFV-SL30 bolts, dowel fixings and DS13_SL30 bolts add rule messages
                // under this ID without clearing it, so this removal must stay ahead of them.
                this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_OPEN_DIST);
                // A true result adds the rule labelled with LeftAnchor and marks only the left
                // anchor invalid.
                if (this.IsFPASL30TooCloseToOpening(this.Position.FPAnchorL))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, CalcResource.LeftAnchor));
                    this.Position.Results.InvalidPt_FPAL = true;
                }

                // Same check for the right anchor, sharing the ID but with the RightAnchor label
                // and its own invalid flag.
                if (this.IsFPASL30TooCloseToOpening(this.Position.FPAnchorR))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, CalcResource.RightAnchor));
                    this.Position.Results.InvalidPt_FPAR = true;
                }
            }
            else
            {
                // IsOBDETIATooCloseToOpening returns an int: 1 leads to the distance warning, -1
                // to the inside-opening warning, and any other value adds nothing.
                int ret = this.IsOBDETIATooCloseToOpening(this.Position.FPAnchorL);
                if (ret == 1)
                {
                    // Unlike most removals here, this one is keyed by the same formatted text that
                    // is added next, so the right anchor's message under the same ID is not
                    // addressed by it.
                    this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, CalcResource.LeftAnchor));
                    this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, CalcResource.LeftAnchor));
                }

                // The inside-opening text is formatted with an empty second argument, and the
                // removal uses the identical string so that both calls refer to the same message.
                if (ret == -1)
                {
                    this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_OPEN_INSIDE, string.Format(CalcResource.InsideOpening, CalcResource.LeftAnchor, ""));
                    this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_OPEN_INSIDE, string.Format(CalcResource.InsideOpening, CalcResource.LeftAnchor, ""));
                }

                // ret is reused for the right anchor, so the left result must be fully handled
                // before this call overwrites it.
                ret = this.IsOBDETIATooCloseToOpening(this.Position.FPAnchorR);
                if (ret == 1)
                {
                    this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, CalcResource.RightAnchor));
                    this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, CalcResource.RightAnchor));
                }

                if (ret == -1)
                {
                    this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_OPEN_INSIDE, string.Format(CalcResource.InsideOpening, CalcResource.RightAnchor, ""));
                    this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_OPEN_INSIDE, string.Format(CalcResource.InsideOpening, CalcResource.RightAnchor, ""));
                }
            }
            #endregion

            #region "Prüfung Abstandsabstände Einbauteil - Einbauteil"
            // From here on the coordinates are read in millimetres. The value chosen here offsets
            // the two halves of a twin unit from its stored position: 95 mm under SL30, 100 mm
            // otherwise.
            double mindistzwischen_OBDETIA_SL30 = (this.Position.IsSL30ToUse) ? 95 : 100; // Abstand für 2xHFV-SL30 auf 95 geändert, wegen Error-E106.
            // plattenhoe and plattenbreite are used to mirror coordinates measured from the
            // opposite edge into one common frame.
            double plattenhoe = this.Position.Geometry.sb_h[Linear.mm];
            double plattenbreite = this.Position.Geometry.sb_l[Linear.mm];
            // The left anchor point keeps its x and y unchanged, so the frame has its x origin at
            // the left edge.
            GeoLib.C2DPoint ptFPAL = new GeoLib.C2DPoint(this.Position.FPAnchorL.x[Linear.mm], this.Position.FPAnchorL.y[Linear.mm]);
            // The right anchor's x counts from the right edge and is mirrored; for example
            // plattenbreite 3000 and x 400 give a point at x 2600.
            GeoLib.C2DPoint ptFPLR = new GeoLib.C2DPoint(plattenbreite - this.Position.FPAnchorR.x[Linear.mm], this.Position.FPAnchorR.y[Linear.mm]);
            // Top bolts keep their y like the anchors do, while the right one is mirrored in x
            // like the right anchor.
            GeoLib.C2DPoint ptSTL = new GeoLib.C2DPoint(this.Position.SpacerBoltTL.x[Linear.mm], this.Position.SpacerBoltTL.y[Linear.mm]);
            GeoLib.C2DPoint ptSTR = new GeoLib.C2DPoint(plattenbreite - this.Position.SpacerBoltTR.x[Linear.mm], this.Position.SpacerBoltTR.y[Linear.mm]);
            // Bottom bolts have y flipped to plattenhoe minus y; for example plattenhoe 2000 and y
            // 300 give y 1700 in the common frame.
            GeoLib.C2DPoint ptSBL = new GeoLib.C2DPoint(this.Position.SpacerBoltBL.x[Linear.mm], plattenhoe - this.Position.SpacerBoltBL.y[Linear.mm]);
            // A twin unit (thread containing "SL30x2") is modelled as two points,
            // mindistzwischen_OBDETIA_SL30 to the left and right of the stored position. Checks
            // against a twin test both points instead of the centre.
            GeoLib.C2DPoint ptSBLl = new GeoLib.C2DPoint(this.Position.SpacerBoltBL.x[Linear.mm] - mindistzwischen_OBDETIA_SL30, plattenhoe - this.Position.SpacerBoltBL.y[Linear.mm]);
            // With SL30 and a stored x of 400 the twin points lie at 305 and 495; the y value
            // stays the same as the centre.
            GeoLib.C2DPoint ptSBLr = new GeoLib.C2DPoint(this.Position.SpacerBoltBL.x[Linear.mm] + mindistzwischen_OBDETIA_SL30, plattenhoe - this.Position.SpacerBoltBL.y[Linear.mm]);
            // These strings only feed message texts and are not used in any distance comparison.
            string stypstl = this.Position.SpacerBoltTL.TypeStr;
            string stypstr = this.Position.SpacerBoltTR.TypeStr;
            string styp1 = this.Position.SpacerBoltBL.TypeStr;
            string styp2 = this.Position.SpacerBoltBR.TypeStr;
            // A thread containing "SL30" appends "-SL30" to the type string, for example "HFV"
            // becomes "HFV-SL30"; a thread containing "SL30x2" instead replaces the whole string.
            // Thread must be non-null for Contains to run.
            if (this.Position.SpacerBoltBL.Thread.Contains("SL30"))
            {
                styp1 += "-SL30";
                if (this.Position.SpacerBoltBL.Thread.Contains("SL30x2"))
                    styp1 = "2xHFV-SL30";
            }

            // The bottom-right bolt is mirrored in x and flipped in y; its twin points sit the
            // offset to either side of the mirrored x.
            GeoLib.C2DPoint ptSBR = new GeoLib.C2DPoint(plattenbreite - this.Position.SpacerBoltBR.x[Linear.mm], plattenhoe - this.Position.SpacerBoltBR.y[Linear.mm]);
            GeoLib.C2DPoint ptSBRl = new GeoLib.C2DPoint(plattenbreite - this.Position.SpacerBoltBR.x[Linear.mm] - mindistzwischen_OBDETIA_SL30, plattenhoe - this.Position.SpacerBoltBR.y[Linear.mm]);
            GeoLib.C2DPoint ptSBRr = new GeoLib.C2DPoint(plattenbreite - this.Position.SpacerBoltBR.x[Linear.mm] + mindistzwischen_OBDETIA_SL30, plattenhoe - this.Position.SpacerBoltBR.y[Linear.mm]);
            // Same naming rule as for the bottom-left bolt, producing styp2.
            if (this.Position.SpacerBoltBR.Thread.Contains("SL30"))
            {
                styp2 += "-SL30";
                if (this.Position.SpacerBoltBR.Thread.Contains("SL30x2"))
                    styp2 = "2xHFV-SL30";
            }


            // DS_MinR0 is cleared by ID here, before both branches, and the later edge-distance
            // rules in the SL30 and HFV-DS branches add to it without clearing, so this line must
            // stay ahead of them.
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0);
            // All spacing limits below are in millimetres and compared with the straight-line
            // Distance between points in the common frame.
            if (this.Position.IsSL30ToUse)
            {
                // Abstände der Einbauteile gemäß Z88_Regeln_Samples_fur_SL30_alle_Falle.xlsx
                double mind = 220, mind2 = 240;
                // An HFV bottom bolt needs 240 mm from an anchor, any other type 220 mm.
                double mind2BL = (this.Position.SpacerBoltBL.Type == EHorizontalAnchorType.HFV) ? mind2 : mind;
                double mind2BR = (this.Position.SpacerBoltBR.Type == EHorizontalAnchorType.HFV) ? mind2 : mind;

                // mind3 and mind4 hold the bolt-to-bolt limits and dstdist the limit between two
                // SL30 bottom bolts.
                double mind3 = 200;
                double mind4 = 200;
                double dstdist = 400;

                // Prüfung OBDETIA-HFV-SL30
                this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST);

                // Distance is compared strictly. For example the left anchor at (400, 300) and the
                // top-left bolt at (550, 420) are about 192.1 mm apart, below 220, so the rule
                // fires and both parts become invalid.
                if (ptFPAL.Distance(ptSTL) < mind)
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST, string.Format(CalcResource.OBDETIA_DS_SL30_DIST, stypstl, mind.ToString("F1")));
                    this.Position.Results.InvalidPt_FPAL = true;
                    this.Position.Results.InvalidPt_DSTL = true;
                }

                // Checks the left anchor against the top-right bolt with the same limit,
                // invalidating the left anchor and the top-right bolt.
                if (ptFPAL.Distance(ptSTR) < mind)
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST, string.Format(CalcResource.OBDETIA_DS_SL30_DIST, stypstl, mind.ToString("F1")));
                    this.Position.Results.InvalidPt_FPAL = true;
                    this.Position.Results.InvalidPt_DSTR = true;
                }

                // A single bolt is tested at its centre; a twin is tested only at its two offset
                // points, and the rule fires when either of them is closer than mind2BL.
                if ((!this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && ptFPAL.Distance(ptSBL) < mind2BL) ||
                    (this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && (ptFPAL.Distance(ptSBLl) < mind2BL || ptFPAL.Distance(ptSBLr) < mind2BL)))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST, string.Format(CalcResource.OBDETIA_DS_SL30_DIST, styp1, mind2BL.ToString("F1")));
                    this.Position.Results.InvalidPt_FPAL = true;
                    this.Position.Results.InvalidPt_DSBL = true;
                }

                // Same test against the bottom-right bolt, using mind2BR and that bolt's twin
                // points.
                if ((!this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && ptFPAL.Distance(ptSBR) < mind2BR) ||
                    (this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && (ptFPAL.Distance(ptSBRl) < mind2BR || ptFPAL.Distance(ptSBRr) < mind2BR)))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST, string.Format(CalcResource.OBDETIA_DS_SL30_DIST, styp1, mind2BR.ToString("F1")));
                    this.Position.Results.InvalidPt_FPAL = true;
                    this.Position.Results.InvalidPt_DSBR = true;
                }

                // The right anchor is checked against the top bolts in the same way, so each pair
                // of anchor and bolt sets its own two invalid flags.
                if (ptFPLR.Distance(ptSTL) < mind)
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST, string.Format(CalcResource.OBDETIA_DS_SL30_DIST, stypstr, mind.ToString("F1")));
                    this.Position.Results.InvalidPt_FPAR = true;
                    this.Position.Results.InvalidPt_DSTL = true;
                }

                if (ptFPLR.Distance(ptSTR) < mind)
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST, string.Format(CalcResource.OBDETIA_DS_SL30_DIST, stypstr, mind.ToString("F1")));
                    this.Position.Results.InvalidPt_FPAR = true;
                    this.Position.Results.InvalidPt_DSTR = true;
                }

                // Right anchor against the bottom-left bolt, using its centre or its twin points
                // as above.
                if ((!this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && ptFPLR.Distance(ptSBL) < mind2BL) ||
                    (this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && (ptFPLR.Distance(ptSBLl) < mind2BL || ptFPLR.Distance(ptSBLr) < mind2BL)))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST, string.Format(CalcResource.OBDETIA_DS_SL30_DIST, styp2, mind2BL.ToString("F1")));
                    this.Position.Results.InvalidPt_FPAR = true;
                    this.Position.Results.InvalidPt_DSBL = true;
                }

                // Right anchor against the bottom-right bolt with mind2BR.
                if ((!this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && ptFPLR.Distance(ptSBR) < mind2BR) ||
                    (this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && (ptFPLR.Distance(ptSBRl) < mind2BR || ptFPLR.Distance(ptSBRr) < mind2BR)))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST, string.Format(CalcResource.OBDETIA_DS_SL30_DIST, styp2, mind2BR.ToString("F1")));
                    this.Position.Results.InvalidPt_FPAR = true;
                    this.Position.Results.InvalidPt_DSBR = true;
                }

                // Prüfung DS-DS-HFV-SL30
                this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST);

                // The two top bolts are never treated as twins, so only their centres are
                // compared.
                if (ptSTL.Distance(ptSTR) < mind3)
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, stypstl, styp1, mind3.ToString("F1")));
                    this.Position.Results.InvalidPt_DSTL = true;
                    this.Position.Results.InvalidPt_DSTR = true;
                }

                // A single bottom bolt is compared with mind3 at its centre, a twin with mind4 at
                // both offset points; both limits are currently 200.
                if ((!this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && ptSTL.Distance(ptSBL) < mind3) ||
                    (this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && (ptSTL.Distance(ptSBLl) < mind4 || ptSTL.Distance(ptSBLr) < mind4)))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, stypstl, styp1, mind3.ToString("F1")));
                    this.Position.Results.InvalidPt_DSTL = true;
                    this.Position.Results.InvalidPt_DSBL = true;
                }

                // Top-left bolt against the bottom-right bolt, same single-or-twin rule.
                if ((!this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && ptSTL.Distance(ptSBR) < mind3) ||
                    (this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && (ptSTL.Distance(ptSBRl) < mind4 || ptSTL.Distance(ptSBRr) < mind4)))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, stypstl, styp1, mind3.ToString("F1")));
                    this.Position.Results.InvalidPt_DSTL = true;
                    this.Position.Results.InvalidPt_DSBR = true;
                }

                // Top-right bolt against the bottom-left bolt.
                if ((!this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && ptSTR.Distance(ptSBL) < mind3) ||
                    (this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && (ptSTR.Distance(ptSBLl) < mind4 || ptSTR.Distance(ptSBLr) < mind4)))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, stypstr, styp2, mind3.ToString("F1")));
                    this.Position.Results.InvalidPt_DSTR = true;
                    this.Position.Results.InvalidPt_DSBL = true;
                }

                // Top-right bolt against the bottom-right bolt.
                if ((!this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && ptSTR.Distance(ptSBR) < mind3) ||
                    (this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && (ptSTR.Distance(ptSBRl) < mind4 || ptSTR.Distance(ptSBRr) < mind4)))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, stypstr, styp2, mind3.ToString("F1")));
                    this.Position.Results.InvalidPt_DSTR = true;
                    this.Position.Results.InvalidPt_DSBR = true;
                }

                // When both bottom bolts are SL30 they are compared with dstdist at their nearest
                // points: centre to centre for two singles, a single to the near offset point of a
                // twin, and for two twins the left bolt's right point to the right bolt's left
                // point.
                if (this.Position.SpacerBoltBL.Thread.Contains("SL30") && this.Position.SpacerBoltBR.Thread.Contains("SL30"))
                {
                    if ((!this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && !this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && ptSBL.Distance(ptSBR) < dstdist) ||
                        (!this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && ptSBL.Distance(ptSBRl) < dstdist) ||
                        (this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && !this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && ptSBR.Distance(ptSBLr) < dstdist) ||
                        (this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && ptSBLr.Distance(ptSBRl) < dstdist))
                    {
                        // mind5 is only the number shown in the message: "590" when both are
                        // twins, "495" when exactly one is, "400" otherwise; the comparison itself
                        // always used dstdist.
                        string mind5 = "400";
                        if (this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && this.Position.SpacerBoltBR.Thread.Contains("SL30x2"))
                            mind5 = "590";
                        else if ((!this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && this.Position.SpacerBoltBR.Thread.Contains("SL30x2")) || (this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && !this.Position.SpacerBoltBR.Thread.Contains("SL30x2")))
                            mind5 = "495";
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, styp1, styp2, mind5));
                        this.Position.Results.InvalidPt_DSBL = true;
                        this.Position.Results.InvalidPt_DSBR = true;
                    }
                }
                else
                {
                    // Here at most one bottom bolt is SL30, and since "SL30x2" contains "SL30" the
                    // case of two twins cannot reach this branch. A twin is compared at both
                    // offset points with mind4.
                    if ((!this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && !this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && ptSBL.Distance(ptSBR) < mind4) ||
                        (!this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && ((ptSBL.Distance(ptSBRl) < mind4) || (ptSBL.Distance(ptSBRr) < mind4))) ||
                        (this.Position.SpacerBoltBL.Thread.Contains("SL30x2") && !this.Position.SpacerBoltBR.Thread.Contains("SL30x2") && (ptSBLl.Distance(ptSBR) < mind4 || ptSBLr.Distance(ptSBR) < mind4)))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, styp1, styp2, mind3.ToString("F1")));
                        this.Position.Results.InvalidPt_DSBL = true;
                        this.Position.Results.InvalidPt_DSBR = true;
                    }
                }

                // Prüfung Abstand Plattenrand-Dübel- und DS-Mittelpunkt LD-A-Dübel-DS, LD-C-Dübel-DS und HFV-DS-Mittelpunkt: 345mm
                if (this.Position.SpacerBoltBL.Thread.Contains("SL30"))
                {
                    // x2 marks a twin unit, which adds its offset points to the opening and edge
                    // tests below.
                    bool x2 = this.Position.SpacerBoltBL.Thread.Contains("SL30x2");
                    // ResourceManager.GetString returns null for an unknown key, which
                    // string.Format renders as empty text in the messages below.
                    string EdgeBehTypBL = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltBL.refPt.ToString(), CalcResource.Culture);
                    // Checks the centre and, for a twin, also both offset points against openings;
                    // any hit adds the rule and invalidates the bottom-left bolt.
                    if (this.IsHFVSL30TooCloseToOpening(ptSBL) || (x2 && (this.IsHFVSL30TooCloseToOpening(ptSBLl) || this.IsHFVSL30TooCloseToOpening(ptSBLr))))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, this.Position.SpacerBoltBL.Type.ToString() + EdgeBehTypBL));
                        this.Position.Results.InvalidPt_DSBL = true;
                    }

                    // Distance to the left edge is the x in the common frame. For a twin at x 320
                    // the left point lies at 225, below 250, so the rule fires even though the
                    // centre does not.
                    if (ptSBL.x < 250 ||
                        (x2 && ptSBLl.x < 250))
                    {
                        string strdist = (x2) ? "345" : "250";
                        // The shown minimum is "345" for a twin and "250" otherwise, while the
                        // comparison itself always uses 250. The removal uses the same text as the
                        // addition that follows.
                        this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0, string.Format(CalcResource.DistanceToEdgeTooSmallHFV, EdgeBehTypBL, strdist));
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0, string.Format(CalcResource.DistanceToEdgeTooSmallHFV, EdgeBehTypBL, strdist));
                        this.Position.Results.InvalidPt_DSBL = true;
                    }
                }

                // Mirror of the bottom-left SL30 checks for the bottom-right bolt.
                if (this.Position.SpacerBoltBR.Thread.Contains("SL30"))
                {
                    bool x2 = this.Position.SpacerBoltBR.Thread.Contains("SL30x2");
                    string EdgeBehTypBR = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltBR.refPt.ToString(), CalcResource.Culture);
                    if (this.IsHFVSL30TooCloseToOpening(ptSBR) || (x2 && (this.IsHFVSL30TooCloseToOpening(ptSBRl) || this.IsHFVSL30TooCloseToOpening(ptSBRr))))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, this.Position.SpacerBoltBR.Type.ToString() + EdgeBehTypBR));
                        this.Position.Results.InvalidPt_DSBR = true;
                    }

                    // plattenbreite minus ptSBR.x gives back the stored x from the right edge; for
                    // a twin the outer point is the right offset point, so a stored x of 320 with
                    // offset 95 yields 225 and fails.
                    if (plattenbreite - ptSBR.x < 250 || (x2 && plattenbreite - ptSBRr.x < 250))
                    {
                        string strdist = (x2) ? "345" : "250";
                        this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0, string.Format(CalcResource.DistanceToEdgeTooSmallHFV, EdgeBehTypBR, strdist));
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0, string.Format(CalcResource.DistanceToEdgeTooSmallHFV, EdgeBehTypBR, strdist));
                        this.Position.Results.InvalidPt_DSBR = true;
                    }
                }

                // Prüfung Dübel-DS-Abstände
                if (this.Position.Loads.DowelFixing_1.Count > 2 && this.Position.Loads.DowelFixing_1[0].Fd[Pointload.kN] != 0)
                {
                    // This block runs only when DowelFixing_1 holds more than two entries and the
                    // first has a nonzero Fd; only element [0] is used. lasmitzwei needs HFVTL to
                    // equal "HFVx2" exactly.
                    bool lasmitzwei = this.Position.HFVTL.Equals("HFVx2");
                    // The dowel point keeps its x and takes plattenhoe minus y minus 73; for
                    // example plattenhoe 2000 and y 300 give y 1627.
                    GeoLib.C2DPoint ptHFVDstL = new GeoLib.C2DPoint(this.Position.Loads.DowelFixing_1[0].x[Linear.mm], plattenhoe - this.Position.Loads.DowelFixing_1[0].y[Linear.mm] - 73);
                    GeoLib.C2DPoint ptHFVDstLl = new GeoLib.C2DPoint(this.Position.Loads.DowelFixing_1[0].x[Linear.mm] - mindistzwischen_OBDETIA_SL30, plattenhoe - this.Position.Loads.DowelFixing_1[0].y[Linear.mm] - 73);
                    GeoLib.C2DPoint ptHFVDstLr = new GeoLib.C2DPoint(this.Position.Loads.DowelFixing_1[0].x[Linear.mm] + mindistzwischen_OBDETIA_SL30, plattenhoe - this.Position.Loads.DowelFixing_1[0].y[Linear.mm] - 73);

                    // For the left anchor only the dowel centre and its left offset point are
                    // tested, while the right anchor below tests the centre and the right offset
                    // point.
                    if (ptFPAL.Distance(ptHFVDstL) < mind2 || (lasmitzwei && ptFPAL.Distance(ptHFVDstLl) < mind2))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST, string.Format(CalcResource.OBDETIA_DS_SL30_DIST, "HFV-SL30", mind2.ToString("F1")));
                        this.Position.Results.InvalidPt_FPAL = true;
                    }

                    // Right anchor against the dowel centre and, for a twin, its right offset
                    // point, invalidating only the right anchor.
                    if (ptFPLR.Distance(ptHFVDstL) < mind2 || (lasmitzwei && ptFPLR.Distance(ptHFVDstLr) < mind2))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST, string.Format(CalcResource.OBDETIA_DS_SL30_DIST, "HFV-SL30", mind2.ToString("F1")));
                        this.Position.Results.InvalidPt_FPAR = true;
                    }

                    // Each bolt is checked against the dowel centre and, for a twin, both offset
                    // points with mind4; only the bolt is marked invalid.
                    if (ptHFVDstL.Distance(ptSTL) < mind4 || (lasmitzwei && (ptSTL.Distance(ptHFVDstLl) < mind4 || ptSTL.Distance(ptHFVDstLr) < mind4)))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, "HFV-SL30", stypstl, mind4.ToString("F1")));
                        this.Position.Results.InvalidPt_DSTL = true;
                    }

                    // Dowel against the top-right bolt, marking that bolt invalid on a hit.
                    if (ptHFVDstL.Distance(ptSTR) < mind4 || (lasmitzwei && (ptSTR.Distance(ptHFVDstLl) < mind4 || ptSTR.Distance(ptHFVDstLr) < mind4)))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, "HFV-SL30", stypstl, mind4.ToString("F1")));
                        this.Position.Results.InvalidPt_DSTR = true;
                    }

                    // Dowel against the bottom-left bolt, compared with the bolt's centre only.
                    if (ptHFVDstL.Distance(ptSBL) < mind4 || (lasmitzwei && (ptSBL.Distance(ptHFVDstLl) < mind4 || ptSBL.Distance(ptHFVDstLr) < mind4)))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, "HFV-SL30", stypstl, mind4.ToString("F1")));
                        this.Position.Results.InvalidPt_DSBL = true;
                    }

                    // Dowel against the bottom-right bolt, again using the bolt's centre only.
                    if (ptHFVDstL.Distance(ptSBR) < mind4 || (lasmitzwei && (ptSBR.Distance(ptHFVDstLl) < mind4 || ptSBR.Distance(ptHFVDstLr) < mind4)))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, "HFV-SL30", stypstl, mind4.ToString("F1")));
                        this.Position.Results.InvalidPt_DSBR = true;
                    }

                    // A hit near an opening adds the rule without setting any invalid flag; the
                    // text is built from SpacerBoltTL's Type and refPt.
                    if (this.IsHFVSL30TooCloseToOpening(ptHFVDstL) || (lasmitzwei && (this.IsHFVSL30TooCloseToOpening(ptHFVDstLl) || this.IsHFVSL30TooCloseToOpening(ptHFVDstLr))))
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, this.Position.SpacerBoltTL.Type.ToString() + CalcResource.ResourceManager.GetString(this.Position.SpacerBoltTL.refPt.ToString(), CalcResource.Culture)));
                }


                // The second dowel set needs only one entry with nonzero Fd, and its x counts from
                // the right edge, so it is mirrored like the right-hand parts.
                if (this.Position.Loads.DowelFixing_2.Count > 0 && this.Position.Loads.DowelFixing_2[0].Fd[Pointload.kN] != 0)
                {
                    // lasmitzwei here reads HFVTR, not HFVTL.
                    bool lasmitzwei = this.Position.HFVTR.Equals("HFVx2");
                    GeoLib.C2DPoint ptHFVDstR = new GeoLib.C2DPoint(plattenbreite - this.Position.Loads.DowelFixing_2[0].x[Linear.mm], plattenhoe - this.Position.Loads.DowelFixing_2[0].y[Linear.mm] - 73);
                    GeoLib.C2DPoint ptHFVDstRl = new GeoLib.C2DPoint(plattenbreite - this.Position.Loads.DowelFixing_2[0].x[Linear.mm] - mindistzwischen_OBDETIA_SL30, plattenhoe - this.Position.Loads.DowelFixing_2[0].y[Linear.mm] - 73);
                    GeoLib.C2DPoint ptHFVDstRr = new GeoLib.C2DPoint(plattenbreite - this.Position.Loads.DowelFixing_2[0].x[Linear.mm] + mindistzwischen_OBDETIA_SL30, plattenhoe - this.Position.Loads.DowelFixing_2[0].y[Linear.mm] - 73);

                    // Left anchor against the mirrored dowel centre and, for a twin, its left
                    // offset point.
                    if (ptFPAL.Distance(ptHFVDstR) < mind2 || (lasmitzwei && ptFPAL.Distance(ptHFVDstRl) < mind2))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST, string.Format(CalcResource.OBDETIA_DS_SL30_DIST, "HFV-SL30", mind2.ToString("F1")));
                        this.Position.Results.InvalidPt_FPAL = true;
                    }

                    // Right anchor against the dowel centre and, for a twin, its right offset
                    // point.
                    if (ptFPLR.Distance(ptHFVDstR) < mind2 || (lasmitzwei && ptFPLR.Distance(ptHFVDstRr) < mind2))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_DS_SL30_DIST, string.Format(CalcResource.OBDETIA_DS_SL30_DIST, "HFV-SL30", mind2.ToString("F1")));
                        this.Position.Results.InvalidPt_FPAR = true;
                    }

                    // The comparison uses mind4 while the message prints mind3; both are 200.
                    if (ptHFVDstR.Distance(ptSTL) < mind4 || (lasmitzwei && (ptSTL.Distance(ptHFVDstRl) < mind4 || ptSTL.Distance(ptHFVDstRr) < mind4)))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, "HFV-SL30", stypstr, mind3.ToString("F1")));
                        this.Position.Results.InvalidPt_DSTL = true;
                    }

                    // Dowel against the top-right bolt, marking that bolt invalid on a hit.
                    if (ptHFVDstR.Distance(ptSTR) < mind4 || (lasmitzwei && (ptSTR.Distance(ptHFVDstRl) < mind4 || ptSTR.Distance(ptHFVDstRr) < mind4)))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, "HFV-SL30", stypstr, mind3.ToString("F1")));
                        this.Position.Results.InvalidPt_DSTR = true;
                    }

                    // Dowel against the bottom-left bolt.
                    if (ptHFVDstR.Distance(ptSBL) < mind4 || (lasmitzwei && (ptSBL.Distance(ptHFVDstRl) < mind4 || ptSBL.Distance(ptHFVDstRr) < mind4)))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, "HFV-SL30", stypstr, mind3.ToString("F1")));
                        this.Position.Results.InvalidPt_DSBL = true;
                    }

                    // Dowel against the bottom-right bolt.
                    if (ptHFVDstR.Distance(ptSBR) < mind4 || (lasmitzwei && (ptSBR.Distance(ptHFVDstRl) < mind4 || ptSBR.Distance(ptHFVDstRr) < mind4)))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_DS_SL30_DIST, string.Format(CalcResource.DS_DS_SL30_DIST, "HFV-SL30", stypstr, mind3.ToString("F1")));
                        this.Position.Results.InvalidPt_DSBR = true;
                    }

                    // Same opening test as for the first dowel set, labelled with SpacerBoltTR's
                    // Type and refPt.
                    if (this.IsHFVSL30TooCloseToOpening(ptHFVDstR) || (lasmitzwei && (this.IsHFVSL30TooCloseToOpening(ptHFVDstRl) || this.IsHFVSL30TooCloseToOpening(ptHFVDstRr))))
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, this.Position.SpacerBoltTR.Type.ToString() + CalcResource.ResourceManager.GetString(this.Position.SpacerBoltTR.refPt.ToString(), CalcResource.Culture)));
                }
            }
            else // HFV-DS
            {
                #region "Prüfung OBDETIA - DS bei HFV-DS-System"
                // OBDETIA - DS TL

                this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_CrMin_TL, CalcResource.OBDETIA_CrMin_TL);
                // In the HFV-DS system only parts with Kat SpacerBolt are compared with the
                // anchor, and the result is a warning, not a rule.
                if (this.Position.SpacerBoltTL.Kat == ESuportArt.SpacerBolt)
                {
                    // The horizontal window is crmin divided by 1.5, in centimetres; a crmin of 30
                    // gives a window of 20, so bolts with |dx| of 20 or more are ignored.
                    if (Math.Abs(this.Position.FPAnchorL.x[Linear.cm] - this.Position.SpacerBoltTL.x[Linear.cm]) < this.Position.FPAnchorL.crmin[Linear.cm] / 1.5)
                    {
                        // The vertical window is anchor y minus 5 to anchor y plus 15, both open;
                        // with an anchor y of 40 a bolt y between 35 and 55 warns.
                        if (this.Position.FPAnchorL.y[Linear.cm] + 15 > this.Position.SpacerBoltTL.y[Linear.cm] && this.Position.FPAnchorL.y[Linear.cm] - 5 < this.Position.SpacerBoltTL.y[Linear.cm])
                            this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_CrMin_TL, CalcResource.OBDETIA_CrMin_TL);
                    }
                }

                // OBDETIA - DS TR

                this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_CrMin_TR, CalcResource.OBDETIA_CrMin_TR);
                // Same test for the top-right bolt against the right anchor, both x values counted
                // from the right edge.
                if (this.Position.SpacerBoltTR.Kat == ESuportArt.SpacerBolt)
                {
                    if (Math.Abs(this.Position.FPAnchorR.x[Linear.cm] - this.Position.SpacerBoltTR.x[Linear.cm]) < this.Position.FPAnchorR.crmin[Linear.cm] / 1.5)
                    {
                        if (this.Position.FPAnchorR.y[Linear.cm] + 15 > this.Position.SpacerBoltTR.y[Linear.cm] && this.Position.FPAnchorR.y[Linear.cm] - 5 < this.Position.SpacerBoltTR.y[Linear.cm])
                            this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_CrMin_TR, CalcResource.OBDETIA_CrMin_TR);
                    }
                }

                // OBDETIA - DS BL

                this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_CrMin_BL, CalcResource.OBDETIA_CrMin_BL);
                // Bottom bolts are flipped to sb_h minus y before the same window test, matching
                // the frame of the anchors.
                if (this.Position.SpacerBoltBL.Kat == ESuportArt.SpacerBolt)
                {
                    if (Math.Abs(this.Position.FPAnchorL.x[Linear.cm] - this.Position.SpacerBoltBL.x[Linear.cm]) < this.Position.FPAnchorL.crmin[Linear.cm] / 1.5)
                    {
                        // With sb_h 200 and a bolt y of 160 the flipped value is 40, which falls
                        // inside the window of an anchor at y 40.
                        if (this.Position.FPAnchorL.y[Linear.cm] + 15 > this.Position.Geometry.sb_h[Linear.cm] - this.Position.SpacerBoltBL.y[Linear.cm] &&
                            this.Position.FPAnchorL.y[Linear.cm] - 5 < this.Position.Geometry.sb_h[Linear.cm] - this.Position.SpacerBoltBL.y[Linear.cm])
                            this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_CrMin_BL, CalcResource.OBDETIA_CrMin_BL);
                    }
                }

                // OBDETIA - DS BR

                this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_CrMin_BR, CalcResource.OBDETIA_CrMin_BR);
                // Same flipped test for the bottom-right bolt against the right anchor.
                if (this.Position.SpacerBoltBR.Kat == ESuportArt.SpacerBolt)
                {
                    if (Math.Abs(this.Position.FPAnchorR.x[Linear.cm] - this.Position.SpacerBoltBR.x[Linear.cm]) < this.Position.FPAnchorR.crmin[Linear.cm] / 1.5)
                    {
                        if (this.Position.FPAnchorR.y[Linear.cm] + 15 > this.Position.Geometry.sb_h[Linear.cm] - this.Position.SpacerBoltBR.y[Linear.cm] &&
                            this.Position.FPAnchorR.y[Linear.cm] - 5 < this.Position.Geometry.sb_h[Linear.cm] - this.Position.SpacerBoltBR.y[Linear.cm])
                            this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_CrMin_BR, CalcResource.OBDETIA_CrMin_BR);
                    }
                }
                #endregion
            }

            #region "Prüfung DS - DS"

            // edist defaults to 12.2 and is replaced by exact matches on SpacerBoltTL's load
            // group; for example 16 kN gives 17.0. Any other load group keeps 12.2.
            double edist = 12.2;

            // Only the top-left bolt's load group chooses edist, and the result is used for all
            // four checks below.
            if (this.Position.SpacerBoltTL.LoadGroup[Pointload.kN] == 8)
                edist = 13.7;
            else if (this.Position.SpacerBoltTL.LoadGroup[Pointload.kN] == 11.5)
                edist = 14.2;
            else if (this.Position.SpacerBoltTL.LoadGroup[Pointload.kN] == 16)
                edist = 17.0;
            else if (this.Position.SpacerBoltTL.LoadGroup[Pointload.kN] == 22)
                edist = 17.0;
            else if (this.Position.SpacerBoltTL.LoadGroup[Pointload.kN] == 34)
                edist = 21.0;
            else if (this.Position.SpacerBoltTL.LoadGroup[Pointload.kN] == 46)
                edist = 21.3;
            else if (this.Position.SpacerBoltTL.LoadGroup[Pointload.kN] == 56)
                edist = 21.8;


            // DS - DS TL

            #region TL2

            this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_LBDSTL, CalcResource.OBDETIA_LBDSTL);
            // Warns when a SpacerBolt's y lies strictly between anchor y minus hx and anchor y and
            // the horizontal gap is under edist/2. For example with edist 17.0 the gap must be
            // below 8.5 cm.
            if (this.Position.SpacerBoltTL.Kat == ESuportArt.SpacerBolt &&
                this.Position.FPAnchorL.y[Linear.cm] > this.Position.SpacerBoltTL.y[Linear.cm] &&
                this.Position.FPAnchorL.y[Linear.cm] - this.Position.FPAnchorL.hx[Linear.cm] < this.Position.SpacerBoltTL.y[Linear.cm] &&
                Math.Abs(this.Position.FPAnchorL.x[Linear.cm] - this.Position.SpacerBoltTL.x[Linear.cm]) < edist / 2)
            {
                this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_LBDSTL, CalcResource.OBDETIA_LBDSTL);
            }
            #endregion

            #region TR2

            // Same test for the top-right bolt against the right anchor.
            this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_LBDSTR, CalcResource.OBDETIA_LBDSTR);
            if (this.Position.SpacerBoltTR.Kat == ESuportArt.SpacerBolt &&
                this.Position.FPAnchorR.y[Linear.cm] > this.Position.SpacerBoltTR.y[Linear.cm] &&
                this.Position.FPAnchorR.y[Linear.cm] - this.Position.FPAnchorR.hx[Linear.cm] < this.Position.SpacerBoltTR.y[Linear.cm] &&
                Math.Abs(this.Position.FPAnchorR.x[Linear.cm] - this.Position.SpacerBoltTR.x[Linear.cm]) < edist / 2)
            {
                this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_LBDSTR, CalcResource.OBDETIA_LBDSTR);
            }
            #endregion


            // DS - DS BL

            #region BL2

            this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_LBDSBL, CalcResource.OBDETIA_LBDSBL);

            // Bottom-left bolt, flipped to sb_h minus y before comparing with the left anchor.
            if (this.Position.SpacerBoltBL.Kat == ESuportArt.SpacerBolt &&
                this.Position.FPAnchorL.y[Linear.cm] > this.Position.Geometry.sb_h[Linear.cm] - this.Position.SpacerBoltBL.y[Linear.cm] &&
                this.Position.FPAnchorL.y[Linear.cm] - this.Position.FPAnchorL.hx[Linear.cm] < this.Position.Geometry.sb_h[Linear.cm] - this.Position.SpacerBoltBL.y[Linear.cm] &&
                Math.Abs(this.Position.FPAnchorL.x[Linear.cm] - this.Position.SpacerBoltBL.x[Linear.cm]) < edist / 2)
            {
                this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_LBDSBL, CalcResource.OBDETIA_LBDSBL);
            }
            #endregion

            // DS - DS BR

            #region BR2

            this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_LBDSBR, CalcResource.OBDETIA_LBDSBR);
            // Bottom-right bolt, flipped the same way and compared with the right anchor.
            if (this.Position.SpacerBoltBR.Kat == ESuportArt.SpacerBolt &&
                this.Position.FPAnchorR.y[Linear.cm] > this.Position.Geometry.sb_h[Linear.cm] - this.Position.SpacerBoltBR.y[Linear.cm] &&
                this.Position.FPAnchorR.y[Linear.cm] - this.Position.FPAnchorR.hx[Linear.cm] < this.Position.Geometry.sb_h[Linear.cm] - this.Position.SpacerBoltBR.y[Linear.cm] &&
                Math.Abs(this.Position.FPAnchorR.x[Linear.cm] - this.Position.SpacerBoltBR.x[Linear.cm]) < edist / 2)
            {
                this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_LBDSBR, CalcResource.OBDETIA_LBDSBR);
            }
            #endregion
            #endregion
            #region "Prüfung Abstände Druckschrauben (DS) in x,y-Richtung"
            // -1 marks a bolt that no entry in availableDS has matched yet; the later edge and
            // thickness checks guard their values with > 0, so an unmatched bolt skips them.
            double etl = -1, etr = -1, ebl = -1, ebr = -1;
            // Abstände Stahlteile-Dübel: cmin, Abstände Stahlteile-HFV-DS: 150
            double ctl = -1, ctr = -1, cbl = -1, cbr = -1;
            double stl = -1, str = -1, sbl = -1, sbr = -1;
            double htl = -1, htr = -1, hbl = -1, hbr = -1;
            double tl = -1, tr = -1, bl = -1, br = -1;
            // Entries are matched by comparing their Thread text with each bolt's Thread, so one
            // entry can fill several bolts in the same pass.
            foreach (var item in availableDS)
            {
                if (item.Thread.ToString() == this.Position.SpacerBoltTL.Thread)
                {
                    // e, Smin and t are divided by 10, while Cmin and Hmin stay as in the table;
                    // the later code compares Cmin and Hmin with millimetre values and the others
                    // with centimetre values.
                    etl = item.e / 10;
                    ctl = item.Cmin;
                    stl = item.Smin / 10;
                    htl = item.Hmin;
                    tl = item.t / 10;
                    // DS13_SL30 bolts replace the table values with fixed ones: edge distance 150 mm,
                    // spacing 200 and minimum thickness 30 mm.
                    if (this.Position.SpacerBoltTL.Type == EHorizontalAnchorType.DS13_SL30)
                    {
                        ctl = 150;
                        stl = 200;
                        htl = 30;
                    }
                }

                // Same lookup for the top-right bolt.
                if (item.Thread.ToString() == this.Position.SpacerBoltTR.Thread)
                {
                    etr = item.e / 10;
                    ctr = item.Cmin;
                    str = item.Smin / 10;
                    htr = item.Hmin;
                    tr = item.t / 10;
                    if (this.Position.SpacerBoltTR.Type == EHorizontalAnchorType.DS13_SL30)
                    {
                        ctr = 150;
                        str = 200;
                        htr = 30;
                    }
                }

                // Same lookup for the bottom-left bolt.
                if (item.Thread.ToString() == this.Position.SpacerBoltBL.Thread)
                {
                    ebl = item.e / 10;
                    cbl = item.Cmin;
                    sbl = item.Smin / 10;
                    hbl = item.Hmin;
                    bl = item.t / 10;
                    if (this.Position.SpacerBoltBL.Type == EHorizontalAnchorType.DS13_SL30)
                    {
                        cbl = 150;
                        sbl = 200;
                        hbl = 30;
                    }
                }

                // Same lookup for the bottom-right bolt.
                if (item.Thread.ToString() == this.Position.SpacerBoltBR.Thread)
                {
                    ebr = item.e / 10;
                    cbr = item.Cmin;
                    sbr = item.Smin / 10;
                    hbr = item.Hmin;
                    br = item.t / 10;
                    if (this.Position.SpacerBoltBR.Type == EHorizontalAnchorType.DS13_SL30)
                    {
                        cbr = 150;
                        sbr = 200;
                        hbr = 30;
                    }
                }

                // The loop stops once every bolt has been given table values. One table entry can
                // match several bolts, and matching is by thread, not by Kat.
                if (etl != -1 && etr != -1 && ebl != -1 && ebr != -1)
                    break;
            }

            // dvergleich is sb_f minus sb_c minus ReinforcementD/10, in centimetres; for example
            // 20 - 3 - 10/10 gives 16.
            double dvergleich = this.Position.Geometry.sb_f[Linear.cm] - this.Position.Geometry.sb_c[Linear.cm] - this.Position.Material.ReinforcementD / 10;

            #region Prüfung DS - Geometrie

            // DS_MinF warnings and DS_MinDist_LR warnings are cleared by type here; the HFV-DS
            // branch also clears DS_MinF rules because it adds them as rules.
            this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinF);
            this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinDist_LR);
            if (this.Position.IsSL30ToUse)
            {
                // Each bolt is checked on its own, and only when its type is DS13_SL30, so the
                // values forced to 150 and 30 apply here.
                if (this.Position.SpacerBoltTL.Type == EHorizontalAnchorType.DS13_SL30)
                {
                    // Edge, thickness and opening checks for SL30 apply only to DS13_SL30 bolts. Edge and
                    // opening failures mark the bolt as not placeable, while thickness only warns.
                    string EdgeBehTypTL = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltTL.refPt.ToString(), CalcResource.Culture);
                    // Error09
                    if ((ctl > 0 && ctl > this.Position.SpacerBoltTL.x[Linear.mm]) || (ctl > 0 && ctl > this.Position.SpacerBoltTL.y[Linear.mm]))
                    {
                        // The rule fires when either the x or y in millimetres is below ctl; for
                        // example an x of 120 against 150 fails.
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0, string.Format(CalcResource.DistanceToEdgeTooSmall, EdgeBehTypTL, ctl.ToString()));
                        this.Position.Results.InvalidPt_DSTL = true;
                    }

                    // Error07
                    if (htl > 0 && htl > this.Position.Geometry.sb_f[Linear.mm])
                        this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinF, string.Format(CalcResource.DS_MinThick, htl.ToString()));

                    // The opening check is skipped when ctl is not positive, that is when no table
                    // value was found.
                    if (ctl > 0 && this.IsDSSL30TooCloseToOpening(this.Position.SpacerBoltTL, ctl))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, this.Position.SpacerBoltTL.Type.ToString() + EdgeBehTypTL));
                        this.Position.Results.InvalidPt_DSTL = true;
                    }
                }

                // Same three checks for the top-right bolt.
                if (this.Position.SpacerBoltTR.Type == EHorizontalAnchorType.DS13_SL30)
                {
                    string EdgeBehTypTR = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltTR.refPt.ToString(), CalcResource.Culture);
                    // Error09
                    if ((ctr > 0 && ctr > this.Position.SpacerBoltTR.x[Linear.mm]) || (ctr > 0 && ctr > this.Position.SpacerBoltTR.y[Linear.mm]))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0, string.Format(CalcResource.DistanceToEdgeTooSmall, EdgeBehTypTR, ctr.ToString()));
                        this.Position.Results.InvalidPt_DSTR = true;
                    }

                    // Error07
                    if (htr > 0 && htr > this.Position.Geometry.sb_f[Linear.mm])
                        this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinF, string.Format(CalcResource.DS_MinThick, htr.ToString()));

                    if (ctr > 0 && this.IsDSSL30TooCloseToOpening(this.Position.SpacerBoltTR, ctr))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, this.Position.SpacerBoltTR.Type.ToString() + EdgeBehTypTR));
                        this.Position.Results.InvalidPt_DSTR = true;
                    }
                }

                // Same three checks for the bottom-left bolt.
                if (this.Position.SpacerBoltBL.Type == EHorizontalAnchorType.DS13_SL30)
                {
                    string EdgeBehTypBL = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltBL.refPt.ToString(), CalcResource.Culture);
                    // Error09
                    if ((cbl > 0 && cbl > this.Position.SpacerBoltBL.x[Linear.mm]) || (cbl > 0 && cbl > this.Position.SpacerBoltBL.y[Linear.mm]))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0, string.Format(CalcResource.DistanceToEdgeTooSmall, EdgeBehTypBL, cbl.ToString()));
                        this.Position.Results.InvalidPt_DSBL = true;
                    }

                    // Error07
                    if (hbl > 0 && hbl > this.Position.Geometry.sb_f[Linear.mm])
                        this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinF, string.Format(CalcResource.DS_MinThick, hbl.ToString()));

                    if (cbl > 0 && this.IsDSSL30TooCloseToOpening(this.Position.SpacerBoltBL, cbl))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, this.Position.SpacerBoltBL.Type.ToString() + EdgeBehTypBL));
                        this.Position.Results.InvalidPt_DSBL = true;
                    }
                }

                // Same three checks for the bottom-right bolt.
                if (this.Position.SpacerBoltBR.Type == EHorizontalAnchorType.DS13_SL30)
                {
                    string EdgeBehTypBR = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltBR.refPt.ToString(), CalcResource.Culture);
                    // Error09
                    if ((cbr > 0 && cbr > this.Position.SpacerBoltBR.x[Linear.mm]) || (cbr > 0 && cbr > this.Position.SpacerBoltBR.y[Linear.mm]))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0, string.Format(CalcResource.DistanceToEdgeTooSmall, EdgeBehTypBR, cbr.ToString()));
                        this.Position.Results.InvalidPt_DSBR = true;
                    }

                    // Error07
                    if (hbr > 0 && hbr > this.Position.Geometry.sb_f[Linear.mm])
                        this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinF, string.Format(CalcResource.DS_MinThick, hbr.ToString()));

                    if (cbr > 0 && this.IsDSSL30TooCloseToOpening(this.Position.SpacerBoltBR, cbr))
                    {
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.OBDETIA_OPEN_DIST, string.Format(CalcResource.OBDETIAOpeningDist, this.Position.SpacerBoltBR.Type.ToString() + EdgeBehTypBR));
                        this.Position.Results.InvalidPt_DSBR = true;
                    }
                }
            }
            else // Abstandsprüfung bei HFV-DS
            {
                // The array created here is replaced by the out argument of the next call.
                bool[] blnCRasterPossible = new bool[4];
                // The four flags are read in the order TL, TR, BL, BR, as the e and s values
                // paired in each message below show.
                IsDSTooCloseToDS(out blnCRasterPossible);
                // Abstand Stahlteile und Außenkante, wichtig für CRaster
                this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinF);
                string EdgeBehTypTL = "", EdgeBehTypTR = "", EdgeBehTypBL = "", EdgeBehTypBR = "";
                // Only types whose enum value is at most 3 are checked; in this branch edge and
                // thickness failures are rules without invalid flags.
                if (((int)this.Position.SpacerBoltTL.Type) <= 3)
                {
                    EdgeBehTypTL = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltTL.refPt.ToString(), CalcResource.Culture);
                    if ((ctl > 0 && ctl > this.Position.SpacerBoltTL.x[Linear.mm]) || (ctl > 0 && ctl > this.Position.SpacerBoltTL.y[Linear.mm]))
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0, string.Format(CalcResource.DistanceToEdgeTooSmall, EdgeBehTypTL, ctl.ToString()));

                    if (htl > 0 && htl > this.Position.Geometry.sb_f[Linear.mm])
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinF, string.Format(CalcResource.DS_MinThick, htl.ToString()));

                    // The warning fires when neither bolt of the pair has its flag set; it shows
                    // the larger of e + 4·(dvergleich − t) and the larger Smin. For example e
                    // 12.2, t 4 and dvergleich 16 give 60.2.
                    if (!blnCRasterPossible[0] && !blnCRasterPossible[1])
                        this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinDist_LR, string.Format(CalcResource.DS_MinDist_LR, Math.Max((etl + 4 * (dvergleich - tl)), (etr + 4 * (dvergleich - tr))), Math.Max(stl, str)));

                    if (!blnCRasterPossible[0] && !blnCRasterPossible[2])
                        this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinDist_LR, string.Format(CalcResource.DS_MinDist_LR, Math.Max((etl + 4 * (dvergleich - tl)), (ebl + 4 * (dvergleich - bl))), Math.Max(stl, sbl)));

                    if (!blnCRasterPossible[0] && !blnCRasterPossible[3])
                        this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinDist_LR, string.Format(CalcResource.DS_MinDist_LR, Math.Max((etl + 4 * (dvergleich - tl)), (ebr + 4 * (dvergleich - br))), Math.Max(stl, sbr)));
                }

                // Top-right pairs with the two bottom bolts; its pair with top-left is already
                // covered above.
                if (((int)this.Position.SpacerBoltTR.Type) <= 3)
                {
                    EdgeBehTypTR = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltTR.refPt.ToString(), CalcResource.Culture);
                    if ((ctr > 0 && ctr > this.Position.SpacerBoltTR.x[Linear.mm]) || (ctr > 0 && ctr > this.Position.SpacerBoltTR.y[Linear.mm]))
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0, string.Format(CalcResource.DistanceToEdgeTooSmall, EdgeBehTypTR, ctr.ToString()));

                    if (htr > 0 && htr > this.Position.Geometry.sb_f[Linear.mm])
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinF, string.Format(CalcResource.DS_MinThick, htr.ToString()));

                    if (!blnCRasterPossible[1] && !blnCRasterPossible[2])
                        this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinDist_LR, string.Format(CalcResource.DS_MinDist_LR, Math.Max((etr + 4 * (dvergleich - tr)), (ebl + 4 * (dvergleich - bl))), Math.Max(str, sbl)));

                    if (!blnCRasterPossible[1] && !blnCRasterPossible[3])
                        this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinDist_LR, string.Format(CalcResource.DS_MinDist_LR, Math.Max((etr + 4 * (dvergleich - tr)), (ebr + 4 * (dvergleich - br))), Math.Max(str, sbr)));
                }

                // Bottom-left adds only its pair with bottom-right, completing all six pairs.
                if (((int)this.Position.SpacerBoltBL.Type) <= 3)
                {
                    EdgeBehTypBL = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltBL.refPt.ToString(), CalcResource.Culture);
                    if ((cbl > 0 && cbl > this.Position.SpacerBoltBL.x[Linear.mm]) || (cbl > 0 && cbl > this.Position.SpacerBoltBL.y[Linear.mm]))
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0, string.Format(CalcResource.DistanceToEdgeTooSmall, EdgeBehTypBL, cbl.ToString()));

                    if (hbl > 0 && hbl > this.Position.Geometry.sb_f[Linear.mm])
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinF, string.Format(CalcResource.DS_MinThick, hbl.ToString()));

                    if (!blnCRasterPossible[2] && !blnCRasterPossible[3])
                        this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinDist_LR, string.Format(CalcResource.DS_MinDist_LR, Math.Max((ebl + 4 * (dvergleich - bl)), (ebr + 4 * (dvergleich - br))), Math.Max(sbl, sbr)));
                }

                // Bottom-right has no pair left to check, so only its edge and thickness rules
                // run.
                if (((int)this.Position.SpacerBoltBR.Type) <= 3)
                {
                    EdgeBehTypBR = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltBR.refPt.ToString(), CalcResource.Culture);
                    if ((cbr > 0 && cbr > this.Position.SpacerBoltBR.x[Linear.mm]) || (cbr > 0 && cbr > this.Position.SpacerBoltBR.y[Linear.mm]))
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinR0, string.Format(CalcResource.DistanceToEdgeTooSmall, EdgeBehTypBR, cbr.ToString()));

                    if (hbr > 0 && hbr > this.Position.Geometry.sb_f[Linear.mm])
                        this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_MinF, string.Format(CalcResource.DS_MinThick, hbr.ToString()));
                }
            }
            #endregion


            #region Prüfung Abstände nach links/rechts

            // All four gravity IDs are cleared together before the checks that may add them back.
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.DS_Gravity_TL);
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.DS_Gravity_TR);
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.DS_Gravity_BL);
            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.DS_Gravity_BR);
            // Left bolts are compared with gravityX and right bolts with sb_l minus gravityX,
            // since their x counts from the right edge.
            if (this.Position.SpacerBoltTL.x[Linear.cm] > this.Position.Geometry.gravityX[Linear.cm])
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_Gravity_TL, string.Format(CalcResource.DS_Gravity_TL, this.Position.Geometry.gravityX[Linear.cm]));

            if (this.Position.SpacerBoltTR.x[Linear.cm] > this.Position.Geometry.sb_l[Linear.cm] - this.Position.Geometry.gravityX[Linear.cm])
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_Gravity_TR, string.Format(CalcResource.DS_Gravity_TR, this.Position.Geometry.gravityX[Linear.cm]));

            if (this.Position.SpacerBoltBL.x[Linear.cm] > this.Position.Geometry.gravityX[Linear.cm])
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_Gravity_BL, string.Format(CalcResource.DS_Gravity_BL, this.Position.Geometry.gravityX[Linear.cm]));

            if (this.Position.SpacerBoltBR.x[Linear.cm] > this.Position.Geometry.sb_l[Linear.cm] - this.Position.Geometry.gravityX[Linear.cm])
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.DS_Gravity_BR, string.Format(CalcResource.DS_Gravity_BR, this.Position.Geometry.gravityX[Linear.cm]));

            #endregion

            #region Prüfung Strenthening

            // Each flag collects a hit from any strengthening item, so a bolt inside several items
            // still gets one warning.
            bool bTL1 = false;
            bool bTR1 = false;
            bool bBL1 = false;
            bool bBR1 = false;

            // Front-side items are skipped here too.
            foreach (IStrenthening strenth in this.Position.StrentheningList)
            {
                if (strenth.refSide == EBaseSide.FrontSide)
                    continue;

                // Each item spans a box from x to x+b and from y to y+h, in centimetres.
                double xstart = strenth.x[Linear.cm];
                double ystart = strenth.y[Linear.cm];
                double xmax = strenth.x[Linear.cm] + strenth.b[Linear.cm];
                double ymax = strenth.y[Linear.cm] + strenth.h[Linear.cm];
                double plH = this.Position.Geometry.sb_h[Linear.cm];
                double plW = this.Position.Geometry.sb_l[Linear.cm];

                #region TL

                // Only DS13, DS18 and DS25 bolts are tested for clashes.
                if (this.Position.SpacerBoltTL.Type == EHorizontalAnchorType.DS13 ||
                    this.Position.SpacerBoltTL.Type == EHorizontalAnchorType.DS18 ||
                    this.Position.SpacerBoltTL.Type == EHorizontalAnchorType.DS25)
                {
                    double xpt1 = this.Position.SpacerBoltTL.x[Linear.cm];
                    // In this box frame top bolts are flipped to plH minus y, while bottom bolts
                    // below keep their y, the reverse of the distance checks above.
                    double ypt1 = plH - this.Position.SpacerBoltTL.y[Linear.cm];

                    // The test is strict, so a bolt exactly on a box edge does not count.
                    if (xpt1 > xstart && xpt1 < xmax && ypt1 > ystart && ypt1 < ymax)
                        bTL1 = true;
                }

                #endregion
                #region TR
                if (this.Position.SpacerBoltTR.Type == EHorizontalAnchorType.DS13 ||
                    this.Position.SpacerBoltTR.Type == EHorizontalAnchorType.DS18 ||
                    this.Position.SpacerBoltTR.Type == EHorizontalAnchorType.DS25)
                {
                    // The top-right bolt is mirrored in x and flipped in y.
                    double xpt1 = plW - this.Position.SpacerBoltTR.x[Linear.cm];
                    double ypt1 = plH - this.Position.SpacerBoltTR.y[Linear.cm];

                    if (xpt1 > xstart && xpt1 < xmax && ypt1 > ystart && ypt1 < ymax)
                        bTR1 = true;
                }

                #endregion

                #region BL
                if (this.Position.SpacerBoltBL.Type == EHorizontalAnchorType.DS13 ||
                    this.Position.SpacerBoltBL.Type == EHorizontalAnchorType.DS18 ||
                    this.Position.SpacerBoltBL.Type == EHorizontalAnchorType.DS25)
                {
                    double xpt1 = this.Position.SpacerBoltBL.x[Linear.cm];
                    // The bottom-left bolt keeps both its x and y.
                    double ypt1 = this.Position.SpacerBoltBL.y[Linear.cm];

                    if (xpt1 > xstart && xpt1 < xmax && ypt1 > ystart && ypt1 < ymax)
                        bBL1 = true;
                }
                #endregion

                #region BR

                if (this.Position.SpacerBoltBR.Type == EHorizontalAnchorType.DS13 ||
                    this.Position.SpacerBoltBR.Type == EHorizontalAnchorType.DS18 ||
                    this.Position.SpacerBoltBR.Type == EHorizontalAnchorType.DS25)
                {
                    // The bottom-right bolt is mirrored in x and keeps its y.
                    double xpt1 = plW - this.Position.SpacerBoltBR.x[Linear.cm];
                    double ypt1 = this.Position.SpacerBoltBR.y[Linear.cm];

                    if (xpt1 > xstart && xpt1 < xmax && ypt1 > ystart && ypt1 < ymax)
                        bBR1 = true;
                }
                #endregion
            }
            // Clash messages share one ID and differ by bolt label; the removal uses the same text
            // as the addition, so at most one copy per bolt is left.
            if (bTL1)
            {
                string EdgeBehTypTL = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltTL.refPt.ToString(), CalcResource.Culture);
                this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.DS_Strenthening_Clash, string.Format(CalcResource.DS_Strenthening_Clash, EdgeBehTypTL));

                this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_Strenthening_Clash, string.Format(CalcResource.DS_Strenthening_Clash, EdgeBehTypTL));
            }
            // Same removal and addition for the top-right bolt's label.
            if (bTR1)
            {
                string EdgeBehTypTR = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltTR.refPt.ToString(), CalcResource.Culture);
                this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.DS_Strenthening_Clash, string.Format(CalcResource.DS_Strenthening_Clash, EdgeBehTypTR));

                this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_Strenthening_Clash, string.Format(CalcResource.DS_Strenthening_Clash, EdgeBehTypTR));
            }
            // Same removal and addition for the bottom-left bolt's label.
            if (bBL1)
            {
                string EdgeBehTypBL = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltBL.refPt.ToString(), CalcResource.Culture);
                this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.DS_Strenthening_Clash, string.Format(CalcResource.DS_Strenthening_Clash, EdgeBehTypBL));

                this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_Strenthening_Clash, string.Format(CalcResource.DS_Strenthening_Clash, EdgeBehTypBL));
            }
            // Same removal and addition for the bottom-right bolt's label.
            if (bBR1)
            {
                string EdgeBehTypBR = CalcResource.ResourceManager.GetString(this.Position.SpacerBoltBR.refPt.ToString(), CalcResource.Culture);
                this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.DS_Strenthening_Clash, string.Format(CalcResource.DS_Strenthening_Clash, EdgeBehTypBR));

                this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_Strenthening_Clash, string.Format(CalcResource.DS_Strenthening_Clash, EdgeBehTypBR));
            }
            #endregion

            #endregion

            #endregion

            #region Prüfung "Beton und Lastkategorie"

            // Concrete must contain a '/' with a number on both sides; for example "C30/37" gives
            // 30 and 37. Without a '/', Substring or double.Parse throws, and double.Parse follows
            // the current culture.
            int maxIndex = this.Position.Material.Concrete.IndexOf('/');
            double concreteStrength1 = double.Parse(this.Position.Material.Concrete.Substring(1, maxIndex - 1));     // zB "20" bei "B20/25"
            double concreteStrength2 = double.Parse(this.Position.Material.Concrete.Substring(maxIndex + 1));       // zB "25" bei "B20/25"

            this.Position.Results.RemoveMsg(EValidationMessageType.Rule, EValidationMessageID.CONCRET_OVERLOAD);

            // Either anchor with a load group of 22 kN or more raises the requirement to the
            // higher class.
            if (this.Position.FPAnchorL.LoadGroup[Pointload.kN] >= 22 || this.Position.FPAnchorR.LoadGroup[Pointload.kN] >= 22)
            {
                // Both parts must reach their minimum; for example C30/30 fails on the second
                // value.
                if (concreteStrength1 < 30 || concreteStrength2 < 37)    // zB C30/37
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.CONCRET_OVERLOAD, CalcResource.CONCRET_OVERLOAD_C37);
                }
            }
            else
            {
                // Lower load groups need at least 25 and 30.
                if (concreteStrength1 < 25 || concreteStrength2 < 30)    // zB "C25/30"
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.CONCRET_OVERLOAD, CalcResource.CONCRET_OVERLOAD_C30);
                }
            }

            // SL30-System
            if ((this.Position.FPAnchorL.IsTypeSL30 || this.Position.FPAnchorR.IsTypeSL30)
                && (concreteStrength1 < 50 || concreteStrength2 < 60)) // "B50/60" und "B55/67"
            {
                // SL30 anchors add a second CONCRET_OVERLOAD message with the C60 text,
                // independent of the load-group check above.
                this.Position.Results.AddMsg(EValidationMessageType.Rule, EValidationMessageID.CONCRET_OVERLOAD, CalcResource.CONCRET_OVERLOAD_C60);
            }

            #endregion

            #region Prüfung ALPHA

            // Only one alpha warning is added, since the branches below exclude each other.
            this.Position.Results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_ALPHA);

            // SL30 anchors must lie within 25 to 45 inclusive; when this holds for both, the
            // load-group limits below are still checked.
            if ((this.Position.FPAnchorL.IsTypeSL30 && (this.Position.FPAnchorL.Alpha < 25 || this.Position.FPAnchorL.Alpha > 45)) || 
                (this.Position.FPAnchorR.IsTypeSL30 && (this.Position.FPAnchorR.Alpha < 25 || this.Position.FPAnchorR.Alpha > 45)))
            {
                this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_ALPHA, string.Format(CalcResource.FPASL30_ALPHA, "25° ≤ α ≤ 45°"));
            }
            else
            {
                // The limits are tested from strictest to loosest; for example a 34 kN anchor with
                // alpha 23 misses the first branch and hits the 22.5 branch.
                if ((this.Position.FPAnchorL.LoadGroup[Pointload.kN] >= 46 && this.Position.FPAnchorL.Alpha > 20) ||
                    (this.Position.FPAnchorR.LoadGroup[Pointload.kN] >= 46 && this.Position.FPAnchorR.Alpha > 20))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_ALPHA, string.Format(CalcResource.OBDETIA_ALPHA, "20"));
                }
                else if ((this.Position.FPAnchorL.LoadGroup[Pointload.kN] >= 22 && this.Position.FPAnchorL.Alpha > 22.5) ||
                    (this.Position.FPAnchorR.LoadGroup[Pointload.kN] >= 22 && this.Position.FPAnchorR.Alpha > 22.5))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_ALPHA, string.Format(CalcResource.OBDETIA_ALPHA, "22.5"));
                }
                else if ((!this.Position.FPAnchorL.IsTypeSL30 && this.Position.FPAnchorL.Alpha > 25) ||
                    (!this.Position.FPAnchorR.IsTypeSL30 && this.Position.FPAnchorR.Alpha > 25))
                {
                    this.Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_ALPHA, string.Format(CalcResource.OBDETIA_ALPHA, "25"));
                }
            }
            #endregion

            #region "Prüfung Lastfaktoren"

            // Exact comparison with 1.35, so any other value, even one off only by rounding, adds
            // the note with the actual factor.
            if (this.Position.Loads.DeadLoadFactor != 1.35)
                this.Position.Results.AddMsg(EValidationMessageType.Note, EValidationMessageID.DEADSAFTYFACTOR, string.Format(CalcResource.DEADSAFTYFACTOR, this.Position.Loads.DeadLoadFactor));

            // Exact comparison with 1.5, adding a note with the live-load factor that was used.
            if (this.Position.Loads.LiveLoadFactor != 1.5)
                this.Position.Results.AddMsg(EValidationMessageType.Note, EValidationMessageID.LIVESAFTYFACTOR, string.Format(CalcResource.LIVESAFTYFACTOR, this.Position.Loads.LiveLoadFactor));
            #endregion
        }
    }
}
