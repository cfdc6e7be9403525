/*
 * Connects the load-distribution (LD) and fixing (Fix1, Fix2) choices of the four spacer bolts on
 * Position (TL, TR, BL, BR) to bindable lists, indices and visibility values. Each LD index setter
 * writes the chosen distribution into its bolt. It then rebuilds that corner's Fix1 and Fix2
 * option lists through InitFix1List and InitFix2List, picks a default for each, and raises change
 * events so the bound lists, indices and visibility getters refresh. The Fix index setters each
 * write a single choice into the bolt. The visibility getters hold no state: they read the bolt's
 * Type and LD on every call, so the UI only sees a change when a setter raises their names. While
 * callfromcalculated is set, the LD setters leave the bolt alone and no index setter rebuilds
 * Text. IsDoppelHFVLeft switches the bottom-left HFV between "HFV" and "HFVx2" and reselects the
 * matching bottom-left list entry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using OBDETIA.Contracts;
using SellaVia.Common;
using SellaVia.Measurement;

namespace OBDETIA.ViewModel {
    public partial class AnchorSelectionViewModel : ResultViewModelBase, IView, ICalculationClearedListener, ICalculationServiceListener, IServiceListener, ICalculationCalculatedListener, ICalculationStartedListener {

        #region Lastabtrag

        /// <summary>
        /// Options for the top-right load distribution, read by TopLDRight_Index. The setter only
        /// swaps the list reference and notifies. It neither resets nor re-checks
        /// m_topldrightindex, so that index can point past the end of a shorter new list until it
        /// is set again.
        /// </summary>
        public List<string> LDTR_List {
            get {
                return m_availabeLDTR;
            }
            set {
                m_availabeLDTR = value;
                firePropertyChangedEvent("LDTR_List");
            }
        }

        /// <summary>
        /// Options for the bottom-left load distribution, read by BottomLDLeft_Index. The text at
        /// position 0 never reaches the bolt, because that setter turns index 0 into "LDOnSite".
        /// </summary>
        public List<string> LDBL_List {
            get {
                return m_availabeLDBL;

            }

            set {
                m_availabeLDBL = value;
                firePropertyChangedEvent("LDBL_List");
            }
        }

        /// <summary>
        /// Options for the bottom-right load distribution, read by BottomLDRight_Index. Replacing
        /// the list does not touch the selected index or the bolt's LD.
        /// </summary>
        public List<string> LDBR_List {
            get {
                return m_availabeLDBR;

            }

            set {
                m_availabeLDBR = value;
                firePropertyChangedEvent("LDBR_List");
            }
        }



        /// <summary>
        /// Selected top-left load distribution. The index is stored in every case, but the bolt is
        /// changed only when its type takes a distribution, the index is valid for m_availabeLDTL
        /// and no calculation is feeding values back.
        /// </summary>
        public int TopLDLeft_Index {
            get {
                return m_topldleftindex;
            }
            set {

                // Compared with the stored field before it is overwritten. Assigning the same
                // index again still re-runs the bolt update below, but does not rebuild Text.
                bool needUpdate = false;

                if (TopLDLeft_Index != value) {
                    needUpdate = true;
                }

                // Stored before the type and range checks, so the field can hold an index that was
                // never applied to the bolt.
                m_topldleftindex = value;

                // Comparing the anchor type with "<= DS25" relies on the declared order of
                // EHorizontalAnchorType, so every type declared up to DS25, plus HFVorner, gets a
                // load distribution choice. Reordering the enum changes which anchors land here.
                if (Position.SpacerBoltTL.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltTL.Type == EHorizontalAnchorType.HFVorner) {

                    // An index rejected by isValidIndex leaves LD, Fix1, Fix2 and both fixing
                    // lists exactly as they were.
                    if (isValidIndex(value, m_availabeLDTL) && !callfromcalculated) {

                        // Index 0 is the on-site choice: whatever text sits at list position 0,
                        // the bolt stores the literal "LDOnSite". For example, value 2 stores
                        // m_availabeLDTL[2].
                        Position.SpacerBoltTL.LD = value == 0 ? "LDOnSite" : m_availabeLDTL[value];
                        firePropertyChangedEvent("TopLDLeft_Index");

                        // On-site distribution carries no fixings, so both are blanked. The Fix2
                        // rebuild below runs anyway and reassigns Fix2 whenever InitFix2List
                        // returns entries for this bolt.
                        if (Position.SpacerBoltTL.LD == "LDOnSite") {
                            Position.SpacerBoltTL.Fix1 = "";
                            Position.SpacerBoltTL.Fix2 = "";
                        }

                        if (!callfromcalculated) {


                            // Fix1 is rebuilt only for an LD that starts with "HKZ" and has more
                            // characters after it. "HKZ" alone, or any other LD, keeps the
                            // previous Fix1 list and index.
                            if (Position.SpacerBoltTL.LD.Length > 3 && Position.SpacerBoltTL.LD.Substring(0, 3) == "HKZ") {
                                m_validFix1TL = InitFix1List(Position.SpacerBoltTL);
                                // Reset to -1 so that a null or empty new list leaves no
                                // selection. It becomes 0 when the list has entries, and the first
                                // entry is written to the bolt.
                                m_topleftfix1index = -1;
                                firePropertyChangedEvent("TopLeftFix1_List");
                                if (m_validFix1TL != null && m_validFix1TL.Count > 0) {
                                    Position.SpacerBoltTL.Fix1 = m_validFix1TL[0];
                                    m_topleftfix1index = 0;
                                }
                                firePropertyChangedEvent("TopLeftFix1_Index");
                            }

                            // Fix2 is rebuilt on every applied LD change, including "LDOnSite".
                            m_validFix2TL = InitFix2List(Position.SpacerBoltTL);
                            m_topleftfix2index = -1;
                            firePropertyChangedEvent("TopLeftFix2_List");
                            if (m_validFix2TL != null && m_validFix2TL.Count > 0) {

                                // Keeps the bolt's current Fix2 when the new list still offers it.
                                // Otherwise PreFixTypIndex supplies a default for the left side.
                                int index = m_validFix2TL.IndexOf(Position.SpacerBoltTL.Fix2);

                                if (index == -1)
                                    index = PreFixTypIndex(Position.SpacerBoltTL, "L");

                                // Only the upper end is clamped: with three entries, index 5 falls
                                // back to 0, while index 2 is kept.
                                index = index > m_validFix2TL.Count - 1 ? 0 : index;
                                Position.SpacerBoltTL.Fix2 = m_validFix2TL[index];
                                m_topleftfix2index = index;
                                firePropertyChangedEvent("TopLeftFix2_Index");

                            }
                            // Both the top-row aggregates and this corner's own visibility are
                            // raised, since all four getters read the LD just written.
                            firePropertyChangedEvent("TopFix1Vis");
                            firePropertyChangedEvent("TopFix2Vis");

                            firePropertyChangedEvent("TopLeftFix1Vis");
                            firePropertyChangedEvent("TopLeftFix2Vis");

                        }

                    }
                }
                // Text is rebuilt only when the index actually changed and the assignment does not
                // come from a calculation.
                if (needUpdate && !callfromcalculated) {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }

            }
        }

        /// <summary>
        /// Same flow as TopLDLeft_Index for the top-right bolt. It uses m_availabeLDTR and the
        /// right-side default "R" when the current Fix2 is not in the new list.
        /// </summary>
        public int TopLDRight_Index {
            get {
                return m_topldrightindex;
            }
            set {

                bool needUpdate = false;

                if (TopLDRight_Index != value) {
                    needUpdate = true;
                }

                m_topldrightindex = value;

                if (Position.SpacerBoltTR.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltTR.Type == EHorizontalAnchorType.HFVorner) {

                    if (isValidIndex(value, m_availabeLDTR) && !callfromcalculated) {

                        // For example, value 0 stores "LDOnSite" and clears both fixings, while
                        // value 1 stores m_availabeLDTR[1].
                        Position.SpacerBoltTR.LD = value == 0 ? "LDOnSite" : m_availabeLDTR[value];
                        firePropertyChangedEvent("TopLDRight_Index");

                        if (Position.SpacerBoltTR.LD == "LDOnSite") {
                            Position.SpacerBoltTR.Fix1 = "";
                            Position.SpacerBoltTR.Fix2 = "";
                        }
                        if (!callfromcalculated) {


                            // The "HKZ" prefix test with length above three decides whether Fix1
                            // is rebuilt, as for the top-left corner.
                            if (Position.SpacerBoltTR.LD.Length > 3 && Position.SpacerBoltTR.LD.Substring(0, 3) == "HKZ") {
                                m_validFix1TR = InitFix1List(Position.SpacerBoltTR);
                                m_toprightfix1index = -1;
                                firePropertyChangedEvent("TopRightFix1_List");
                                if (m_validFix1TR != null && m_validFix1TR.Count > 0) {
                                    Position.SpacerBoltTR.Fix1 = m_validFix1TR[0];
                                    m_toprightfix1index = 0;
                                }
                                firePropertyChangedEvent("TopRightFix1_Index");
                            }

                            m_validFix2TR = InitFix2List(Position.SpacerBoltTR);

                            m_toprightfix2index = -1;
                            firePropertyChangedEvent("TopRightFix2_List");
                            if (m_validFix2TR != null && m_validFix2TR.Count > 0) {

                                int index = m_validFix2TR.IndexOf(Position.SpacerBoltTR.Fix2);

                                firePropertyChangedEvent("TopRightFix2_List");

                                // "R" asks PreFixTypIndex for the right-side default. The result
                                // is then clamped to 0 if it lies past the list end.
                                if (index == -1)
                                    index = PreFixTypIndex(Position.SpacerBoltTR, "R");

                                index = index > m_validFix2TR.Count - 1 ? 0 : index;
                                Position.SpacerBoltTR.Fix2 = m_validFix2TR[index];
                                m_toprightfix2index = index;
                                firePropertyChangedEvent("TopRightFix2_Index");

                            }

                            // Raises the top-row aggregates and the top-right corner's own
                            // visibility so they reflect the new LD.
                            firePropertyChangedEvent("TopFix1Vis");
                            firePropertyChangedEvent("TopFix2Vis");

                            firePropertyChangedEvent("TopRightFix1Vis");
                            firePropertyChangedEvent("TopRightFix2Vis");



                        }
                    }
                }

                // A repeated assignment of the same index skips this Text rebuild even though the
                // bolt update above ran.
                if (needUpdate && !callfromcalculated) {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }

        /// <summary>
        /// Same flow as TopLDLeft_Index for the bottom-left bolt, using m_availabeLDBL and the
        /// left-side Fix2 default.
        /// </summary>
        public int BottomLDLeft_Index {
            get {
                return m_bottomldleftindex;
            }
            set {


                bool needUpdate = false;

                if (BottomLDLeft_Index != value) {
                    needUpdate = true;
                }

                m_bottomldleftindex = value;

                if (Position.SpacerBoltBL.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltBL.Type == EHorizontalAnchorType.HFVorner) {

                    if (isValidIndex(value, m_availabeLDBL) && !callfromcalculated) {

                        // Index 0 again maps to "LDOnSite" rather than to the text at
                        // m_availabeLDBL[0].
                        Position.SpacerBoltBL.LD = value == 0 ? "LDOnSite" : m_availabeLDBL[value];
                        firePropertyChangedEvent("BottomLDLeft_Index");

                        if (Position.SpacerBoltBL.LD == "LDOnSite") {
                            Position.SpacerBoltBL.Fix1 = "";
                            Position.SpacerBoltBL.Fix2 = "";
                        }

                        if (!callfromcalculated) {

                            // Fix1 for the bottom-left bolt is rebuilt and defaulted to its first
                            // entry only for LDs starting with "HKZ" that are longer than three
                            // characters.
                            if (Position.SpacerBoltBL.LD.Length > 3 && Position.SpacerBoltBL.LD.Substring(0, 3) == "HKZ") {
                                m_validFix1BL = InitFix1List(Position.SpacerBoltBL);
                                m_bottomleftfix1index = -1;
                                firePropertyChangedEvent("BottomLeftFix1_List");
                                if (m_validFix1BL != null && m_validFix1BL.Count > 0) {
                                    Position.SpacerBoltBL.Fix1 = m_validFix1BL[0];
                                    m_bottomleftfix1index = 0;
                                }
                                firePropertyChangedEvent("BottomLeftFix1_Index");
                            }


                            m_validFix2BL = InitFix2List(Position.SpacerBoltBL);
                            m_bottomleftfix2index = -1;
                            firePropertyChangedEvent("BottomLeftFix2_List");
                            if (m_validFix2BL != null && m_validFix2BL.Count > 0) {

                                // The current Fix2 wins when still offered. Otherwise the
                                // left-side default from PreFixTypIndex is used, clamped to 0 if
                                // it lies past the end.
                                int index = m_validFix2BL.IndexOf(Position.SpacerBoltBL.Fix2);
                                if (index == -1)
                                    index = PreFixTypIndex(Position.SpacerBoltBL, "L");

                                index = index > m_validFix2BL.Count - 1 ? 0 : index;
                                Position.SpacerBoltBL.Fix2 = m_validFix2BL[index];
                                m_bottomleftfix2index = index;
                                firePropertyChangedEvent("BottomLeftFix2_Index");

                            }


                            // Bottom corners raise Fix1Vis and Fix2Vis, the bottom-row aggregates,
                            // rather than TopFix1Vis and TopFix2Vis.
                            firePropertyChangedEvent("Fix1Vis");
                            firePropertyChangedEvent("Fix2Vis");

                            firePropertyChangedEvent("BottomLeftFix1Vis");
                            firePropertyChangedEvent("BottomLeftFix2Vis");

                        }

                    }
                }
                if (needUpdate && !callfromcalculated) {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }


            }
        }

        /// <summary>
        /// Same flow as TopLDLeft_Index for the bottom-right bolt, using m_availabeLDBR and the
        /// right-side Fix2 default "R".
        /// </summary>
        public int BottomLDRight_Index {
            get {
                return m_bottomldrightindex;
            }
            set {

                bool needUpdate = false;

                if (BottomLDRight_Index != value) {
                    needUpdate = true;
                }

                m_bottomldrightindex = value;

                if (Position.SpacerBoltBR.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltBR.Type == EHorizontalAnchorType.HFVorner) {

                    if (isValidIndex(value, m_availabeLDBR) && !callfromcalculated) {

                        Position.SpacerBoltBR.LD = value == 0 ? "LDOnSite" : m_availabeLDBR[value];
                        firePropertyChangedEvent("BottomLDRight_Index");

                        if (Position.SpacerBoltBR.LD == "LDOnSite") {
                            Position.SpacerBoltBR.Fix1 = "";
                            Position.SpacerBoltBR.Fix2 = "";
                        }

                        if (!callfromcalculated) {


                            // An LD starting with "HKZ" that has more characters after it rebuilds
                            // Fix1 for this bolt. Any other LD keeps the old Fix1 list and index.
                            if (Position.SpacerBoltBR.LD.Length > 3 && Position.SpacerBoltBR.LD.Substring(0, 3) == "HKZ") {
                                m_validFix1BR = InitFix1List(Position.SpacerBoltBR);
                                m_bottomrightfix1index = -1;
                                firePropertyChangedEvent("BottomRightFix1_List");
                                if (m_validFix1BR != null && m_validFix1BR.Count > 0) {
                                    Position.SpacerBoltBR.Fix1 = m_validFix1BR[0];
                                    m_bottomrightfix1index = 0;
                                }
                                firePropertyChangedEvent("BottomRightFix1_Index");
                            }

                            m_validFix2BR = InitFix2List(Position.SpacerBoltBR);

                            m_bottomrightfix2index = -1;
                            firePropertyChangedEvent("BottomRightFix2_List");
                            if (m_validFix2BR != null && m_validFix2BR.Count > 0) {

                                // For example, if the bolt's Fix2 sits at position 1 of the new
                                // list, index 1 is kept. If it is absent, PreFixTypIndex(…, "R")
                                // decides.
                                int index = m_validFix2BR.IndexOf(Position.SpacerBoltBR.Fix2);
                                if (index == -1)
                                    index = PreFixTypIndex(Position.SpacerBoltBR, "R");

                                index = index > m_validFix2BR.Count - 1 ? 0 : index;
                                Position.SpacerBoltBR.Fix2 = m_validFix2BR[index];
                                m_bottomrightfix2index = index;
                                firePropertyChangedEvent("BottomRightFix2_Index");

                            }


                            // Notifies the bottom-row aggregates and the bottom-right corner's
                            // visibility after the LD and fixings change.
                            firePropertyChangedEvent("Fix1Vis");
                            firePropertyChangedEvent("Fix2Vis");

                            firePropertyChangedEvent("BottomRightFix1Vis");
                            firePropertyChangedEvent("BottomRightFix2Vis");





                        }
                    }
                }

                // Text follows the same rule as the other LD setters: it is rebuilt only on a real
                // index change outside a calculation callback.
                if (needUpdate && !callfromcalculated) {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }

            }
        }

        #endregion


        /// <summary>
        /// Visible only when the bolt has no load distribution at all (an empty LD, which is not
        /// "LDOnSite") and its lift-off load in kN is below zero, unless the type is HFVK, HFV,
        /// HZVM or HZVL. For example, LD "" with -2.5 kN on a DS25 bolt shows the hint, and LD
        /// "LDOnSite" hides it.
        /// </summary>
        public Visibility SuctionHintVisTL {
            get {
                if (Position.SpacerBoltTL.LD == "" && Position.SpacerBoltTL.LiftOffLoad[Pointload.kN] < 0
                    && Position.SpacerBoltTL.Type != EHorizontalAnchorType.HFVK
                    && Position.SpacerBoltTL.Type != EHorizontalAnchorType.HFV
                    && Position.SpacerBoltTL.Type != EHorizontalAnchorType.HZVM
                    && Position.SpacerBoltTL.Type != EHorizontalAnchorType.HZVL)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same test as SuctionHintVisTL, applied to the top-right bolt.
        /// </summary>
        public Visibility SuctionHintVisTR {
            get {
                if (Position.SpacerBoltTR.LD == "" && Position.SpacerBoltTR.LiftOffLoad[Pointload.kN] < 0
                    && Position.SpacerBoltTR.Type != EHorizontalAnchorType.HFVK
                    && Position.SpacerBoltTR.Type != EHorizontalAnchorType.HFV
                    && Position.SpacerBoltTR.Type != EHorizontalAnchorType.HZVM
                    && Position.SpacerBoltTR.Type != EHorizontalAnchorType.HZVL)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same test as SuctionHintVisTL, applied to the bottom-left bolt. A lift-off load of
        /// exactly 0 kN keeps the hint hidden.
        /// </summary>
        public Visibility SuctionHintVisBL {
            get {
                if (Position.SpacerBoltBL.LD == "" && Position.SpacerBoltBL.LiftOffLoad[Pointload.kN] < 0
                    && Position.SpacerBoltBL.Type != EHorizontalAnchorType.HFVK
                    && Position.SpacerBoltBL.Type != EHorizontalAnchorType.HFV
                    && Position.SpacerBoltBL.Type != EHorizontalAnchorType.HZVM
                    && Position.SpacerBoltBL.Type != EHorizontalAnchorType.HZVL)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same test as SuctionHintVisTL, applied to the bottom-right bolt.
        /// </summary>
        public Visibility SuctionHintVisBR {
            get {
                if (Position.SpacerBoltBR.LD == "" && Position.SpacerBoltBR.LiftOffLoad[Pointload.kN] < 0
                    && Position.SpacerBoltBR.Type != EHorizontalAnchorType.HFVK
                    && Position.SpacerBoltBR.Type != EHorizontalAnchorType.HFV
                    && Position.SpacerBoltBR.Type != EHorizontalAnchorType.HZVM
                    && Position.SpacerBoltBR.Type != EHorizontalAnchorType.HZVL)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Uses the same type test as the LD setters and also needs a non-empty LD. "LDOnSite"
        /// counts as non-empty, so the selector stays visible after choosing on-site.
        /// </summary>
        public Visibility TopLeftLDVis {
            get {
                if (Position.SpacerBoltTL.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltTL.Type == EHorizontalAnchorType.HFVorner) {
                    if (Position.SpacerBoltTL.LD != "") {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same rule as TopLeftLDVis for the top-right bolt. Types above DS25 other than HFVorner
        /// never show it.
        /// </summary>
        public Visibility TopRightLDVis {
            get {
                if (Position.SpacerBoltTR.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltTR.Type == EHorizontalAnchorType.HFVorner) {
                    if (Position.SpacerBoltTR.LD != "") {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same rule as TopLeftLDVis for the bottom-left bolt.
        /// </summary>
        public Visibility BottomLeftLDVis {
            get {
                if (Position.SpacerBoltBL.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltBL.Type == EHorizontalAnchorType.HFVorner) {
                    if (Position.SpacerBoltBL.LD != "") {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same rule as TopLeftLDVis for the bottom-right bolt.
        /// </summary>
        public Visibility BottomRightLDVis {
            get {
                if (Position.SpacerBoltBR.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltBR.Type == EHorizontalAnchorType.HFVorner) {
                    if (Position.SpacerBoltBR.LD != "") {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Visible when either top corner shows Fix1. The top LD setters raise this name after each
        /// change so this shared value follows.
        /// </summary>
        public Visibility TopFix1Vis {
            get {
                if (TopLeftFix1Vis == Visibility.Visible || TopRightFix1Vis == Visibility.Visible)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Visible when either top corner shows Fix2.
        /// </summary>
        public Visibility TopFix2Vis {
            get {
                if (TopLeftFix2Vis == Visibility.Visible || TopRightFix2Vis == Visibility.Visible)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Bottom-row counterpart of TopFix1Vis, combining the two bottom corners. It is raised by
        /// the bottom LD setters.
        /// </summary>
        public Visibility Fix1Vis {
            get {
                if (BottomLeftFix1Vis == Visibility.Visible || BottomRightFix1Vis == Visibility.Visible)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Bottom-row counterpart of TopFix2Vis, combining BottomLeftFix2Vis and
        /// BottomRightFix2Vis.
        /// </summary>
        public Visibility Fix2Vis {
            get {
                if (BottomLeftFix2Vis == Visibility.Visible || BottomRightFix2Vis == Visibility.Visible)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Fix1 appears for "HKZ" load distributions on types up to DS25, and always for HFV and
        /// HZVM. HFVorner never gets a Fix1, even with an HKZ distribution.
        /// </summary>
        public Visibility TopLeftFix1Vis {
            get {
                // Checked first, so "LDOnSite" hides Fix1 for HFV and HZVM bolts as well.
                if (Position.SpacerBoltTL.LD == "LDOnSite")
                    return Visibility.Collapsed;

                if ((Position.SpacerBoltTL.Type <= EHorizontalAnchorType.DS25 && Position.SpacerBoltTL.LD.Length > 3 && Position.SpacerBoltTL.LD.Substring(0, 3) == "HKZ")
                    || Position.SpacerBoltTL.Type == EHorizontalAnchorType.HFV
                    || Position.SpacerBoltTL.Type == EHorizontalAnchorType.HZVM)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Fix2 appears for any non-empty load distribution on types up to DS25 or HFVorner, and
        /// always for HFV and HZVM.
        /// </summary>
        public Visibility TopLeftFix2Vis {
            get {
                // Checked first, so "LDOnSite" also overrides the HFV and HZVM cases below.
                if (Position.SpacerBoltTL.LD == "LDOnSite")
                    return Visibility.Collapsed;

                if (((Position.SpacerBoltTL.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltTL.Type == EHorizontalAnchorType.HFVorner) && Position.SpacerBoltTL.LD != "")
                    || Position.SpacerBoltTL.Type == EHorizontalAnchorType.HFV
                    || Position.SpacerBoltTL.Type == EHorizontalAnchorType.HZVM)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same rule as TopLeftFix1Vis for the top-right bolt. A DS25 bolt with an LD starting with
        /// "HKZ" and longer than three characters shows Fix1, while an HFVorner bolt with the same
        /// LD does not.
        /// </summary>
        public Visibility TopRightFix1Vis {
            get {
                if (Position.SpacerBoltTR.LD == "LDOnSite")
                    return Visibility.Collapsed;

                if ((Position.SpacerBoltTR.Type <= EHorizontalAnchorType.DS25 && Position.SpacerBoltTR.LD.Length > 3 && Position.SpacerBoltTR.LD.Substring(0, 3) == "HKZ")
                    || Position.SpacerBoltTR.Type == EHorizontalAnchorType.HFV
                    || Position.SpacerBoltTR.Type == EHorizontalAnchorType.HZVM)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same rule as TopLeftFix2Vis for the top-right bolt. An empty LD hides Fix2 unless the
        /// type is HFV or HZVM.
        /// </summary>
        public Visibility TopRightFix2Vis {
            get {
                if (Position.SpacerBoltTR.LD == "LDOnSite")
                    return Visibility.Collapsed;

                if (((Position.SpacerBoltTR.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltTR.Type == EHorizontalAnchorType.HFVorner) && Position.SpacerBoltTR.LD != "")
                    || Position.SpacerBoltTR.Type == EHorizontalAnchorType.HFV
                    || Position.SpacerBoltTR.Type == EHorizontalAnchorType.HZVM)
                    return Visibility.Visible;



                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Collapsed only for HZVK bolts. Every other type, including those above DS25, keeps it
        /// visible.
        /// </summary>
        public Visibility TopLeftListMVis {
            get {
                if (Position.SpacerBoltTL.Type == EHorizontalAnchorType.HZVK)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// Top-right counterpart of TopLeftListMVis.
        /// </summary>
        public Visibility TopRightListMVis {
            get {
                if (Position.SpacerBoltTR.Type == EHorizontalAnchorType.HZVK)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// Bottom-left counterpart of TopLeftListMVis.
        /// </summary>
        public Visibility BottomLeftListMVis {
            get {
                if (Position.SpacerBoltBL.Type == EHorizontalAnchorType.HZVK)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// Bottom-right counterpart of TopLeftListMVis.
        /// </summary>
        public Visibility BottomRightListMVis {
            get {
                if (Position.SpacerBoltBR.Type == EHorizontalAnchorType.HZVK)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }
        

        /// <summary>
        /// Same Fix1 rule as TopLeftFix1Vis, applied to the bottom-left bolt.
        /// </summary>
        public Visibility BottomLeftFix1Vis {
            get {
                if (Position.SpacerBoltBL.LD == "LDOnSite")
                    return Visibility.Collapsed;

                if ((Position.SpacerBoltBL.Type <= EHorizontalAnchorType.DS25 && Position.SpacerBoltBL.LD.Length > 3 && Position.SpacerBoltBL.LD.Substring(0, 3) == "HKZ")
                    || Position.SpacerBoltBL.Type == EHorizontalAnchorType.HFV
                    || Position.SpacerBoltBL.Type == EHorizontalAnchorType.HZVM)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same Fix2 rule as TopLeftFix2Vis, applied to the bottom-left bolt.
        /// </summary>
        public Visibility BottomLeftFix2Vis {
            get {
                if (Position.SpacerBoltBL.LD == "LDOnSite")
                    return Visibility.Collapsed;

                if (((Position.SpacerBoltBL.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltBL.Type == EHorizontalAnchorType.HFVorner) && Position.SpacerBoltBL.LD != "")
                    || Position.SpacerBoltBL.Type == EHorizontalAnchorType.HFV
                    || Position.SpacerBoltBL.Type == EHorizontalAnchorType.HZVM)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same Fix1 rule as TopLeftFix1Vis, applied to the bottom-right bolt.
        /// </summary>
        public Visibility BottomRightFix1Vis {
            get {

                if (Position.SpacerBoltBR.LD == "LDOnSite")
                    return Visibility.Collapsed;

                if ((Position.SpacerBoltBR.Type <= EHorizontalAnchorType.DS25 && Position.SpacerBoltBR.LD.Length > 3 && Position.SpacerBoltBR.LD.Substring(0, 3) == "HKZ")
                    || Position.SpacerBoltBR.Type == EHorizontalAnchorType.HFV
                    || Position.SpacerBoltBR.Type == EHorizontalAnchorType.HZVM)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same Fix2 rule as TopLeftFix2Vis, applied to the bottom-right bolt.
        /// </summary>
        public Visibility BottomRightFix2Vis {
            get {
                if (Position.SpacerBoltBR.LD == "LDOnSite")
                    return Visibility.Collapsed;

                if (((Position.SpacerBoltBR.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltBR.Type == EHorizontalAnchorType.HFVorner) && Position.SpacerBoltBR.LD != "")
                    || Position.SpacerBoltBR.Type == EHorizontalAnchorType.HFV
                    || Position.SpacerBoltBR.Type == EHorizontalAnchorType.HZVM)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Returns the list built by InitFix1List in TopLDLeft_Index. That setter replaces the list
        /// rather than editing it, which is why it raises this name after each rebuild.
        /// </summary>
        public List<string> TopLeftFix1_List {
            get {
                return m_validFix1TL;
            }
        }

        /// <summary>
        /// List built by InitFix1List in TopLDRight_Index for the top-right bolt.
        /// </summary>
        public List<string> TopRightFix1_List {
            get {
                return m_validFix1TR;
            }
        }

        /// <summary>
        /// List rebuilt by TopLDLeft_Index on every applied LD change.
        /// </summary>
        public List<string> TopLeftFix2_List {
            get {
                return m_validFix2TL;
            }
        }

        /// <summary>
        /// List rebuilt by TopLDRight_Index on every applied LD change.
        /// </summary>
        public List<string> TopRightFix2_List {
            get {
                return m_validFix2TR;
            }
        }

        /// <summary>
        /// List built by InitFix1List in BottomLDLeft_Index for "HKZ" distributions.
        /// </summary>
        public List<string> BottomLeftFix1_List {
            get {
                return m_validFix1BL;
            }
        }

        /// <summary>
        /// List built by InitFix1List in BottomLDRight_Index for "HKZ" distributions.
        /// </summary>
        public List<string> BottomRightFix1_List {
            get {
                return m_validFix1BR;
            }
        }

        /// <summary>
        /// List rebuilt by BottomLDLeft_Index on every applied LD change.
        /// </summary>
        public List<string> BottomLeftFix2_List {
            get {
                return m_validFix2BL;
            }
        }

        /// <summary>
        /// List rebuilt by BottomLDRight_Index on every applied LD change.
        /// </summary>
        public List<string> BottomRightFix2_List {
            get {
                return m_validFix2BR;
            }
        }

        /// <summary>
        /// Applies only an index that is valid for m_validFix1BL and differs from the current one.
        /// Anything else, including -1, is ignored and leaves the field and the bolt untouched.
        /// Unlike the LD setters, it writes Fix1 even while callfromcalculated is set and only
        /// skips the Text rebuild then.
        /// </summary>
        public int BottomLeftFix1_Index {
            get {
                return m_bottomleftfix1index;
            }
            set {
                bool updateText = false;
                if (isValidIndex(value, m_validFix1BL)) {

                    if (BottomLeftFix1_Index != value) {
                        Position.SpacerBoltBL.Fix1 = m_validFix1BL[value];
                        m_bottomleftfix1index = value;
                        firePropertyChangedEvent("BottomLeftFix1_Index");
                        updateText = true;
                    }

                }
                if (updateText && !callfromcalculated) {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }

        /// <summary>
        /// Same pattern for the bottom-left Fix2. Choosing the entry already selected raises
        /// nothing and leaves Text as it is.
        /// </summary>
        public int BottomLeftFix2_Index {
            get {
                return m_bottomleftfix2index;
            }
            set {
                bool updateText = false;
                if (isValidIndex(value, m_validFix2BL)) {
                    if (BottomLeftFix2_Index != value) {
                        Position.SpacerBoltBL.Fix2 = m_validFix2BL[value];
                        m_bottomleftfix2index = value;
                        firePropertyChangedEvent("BottomLeftFix2_Index");
                        updateText = true;
                    }
                }
                if (updateText && !callfromcalculated) {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }


        /// <summary>
        /// Same pattern for the bottom-right Fix1, checked against m_validFix1BR.
        /// </summary>
        public int BottomRightFix1_Index {
            get {
                return m_bottomrightfix1index;
            }
            set {
                bool updateText = false;
                if (isValidIndex(value, m_validFix1BR)) {
                    if (BottomRightFix1_Index != value) {
                        Position.SpacerBoltBR.Fix1 = m_validFix1BR[value];
                        m_bottomrightfix1index = value;
                        firePropertyChangedEvent("BottomRightFix1_Index");
                        updateText = true;
                    }

                }
                if (updateText && !callfromcalculated) {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }

        /// <summary>
        /// Same pattern for the bottom-right Fix2, checked against m_validFix2BR.
        /// </summary>
        public int BottomRightFix2_Index {
            get {
                return m_bottomrightfix2index;
            }
            set {
                bool updateText = false;
                if (isValidIndex(value, m_validFix2BR)) {
                    if (BottomRightFix2_Index != value) {
                        Position.SpacerBoltBR.Fix2 = m_validFix2BR[value];
                        m_bottomrightfix2index = value;
                        firePropertyChangedEvent("BottomRightFix2_Index");
                        updateText = true;
                    }
                }
                if (updateText && !callfromcalculated) {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }

        /// <summary>
        /// Same pattern for the top-left Fix1. The bolt is written before the index field and the
        /// change event.
        /// </summary>
        public int TopLeftFix1_Index {
            get {
                return m_topleftfix1index;
            }
            set {
                bool updateText = false;
                if (isValidIndex(value, m_validFix1TL)) {
                    if (TopLeftFix1_Index != value) {
                        Position.SpacerBoltTL.Fix1 = m_validFix1TL[value];
                        m_topleftfix1index = value;
                        firePropertyChangedEvent("TopLeftFix1_Index");
                        updateText = true;
                    }

                }
                if (updateText && !callfromcalculated) {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }

        /// <summary>
        /// Same pattern for the top-left Fix2, checked against m_validFix2TL.
        /// </summary>
        public int TopLeftFix2_Index {
            get {
                return m_topleftfix2index;
            }
            set {
                bool updateText = false;
                if (isValidIndex(value, m_validFix2TL)) {
                    if (TopLeftFix2_Index != value) {
                        Position.SpacerBoltTL.Fix2 = m_validFix2TL[value];
                        m_topleftfix2index = value;
                        firePropertyChangedEvent("TopLeftFix2_Index");
                        updateText = true;
                    }

                }
                if (updateText && !callfromcalculated) {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }

        /// <summary>
        /// Same pattern for the top-right Fix1, checked against m_validFix1TR.
        /// </summary>
        public int TopRightFix1_Index {
            get {
                return m_toprightfix1index;
            }
            set {
                bool updateText = false;
                if (isValidIndex(value, m_validFix1TR)) {
                    if (TopRightFix1_Index != value) {
                        Position.SpacerBoltTR.Fix1 = m_validFix1TR[value];
                        m_toprightfix1index = value;
                        firePropertyChangedEvent("TopRightFix1_Index");
                        updateText = true;
                    }

                }
                if (updateText && !callfromcalculated) {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }

        /// <summary>
        /// Same pattern for the top-right Fix2, checked against m_validFix2TR.
        /// </summary>
        public int TopRightFix2_Index {
            get {
                return m_toprightfix2index;
            }
            set {
                bool updateText = false;
                if (isValidIndex(value, m_validFix2TR)) {
                    if (TopRightFix2_Index != value) {
                        Position.SpacerBoltTR.Fix2 = m_validFix2TR[value];
                        m_toprightfix2index = value;
                        firePropertyChangedEvent("TopRightFix2_Index");
                        updateText = true;
                    }

                }
                if (updateText && !callfromcalculated) {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }

        #region Gui Anzeigen
        /// <summary>
        /// Reads hx of the left anchor in centimetres and formats it with one decimal, so 12.34
        /// becomes "hx = 12.3 cm". The decimal separator follows the current culture.
        /// </summary>
        public string HxLeft {
            get {
                return string.Format("hx = {0:0.0} cm", Position.FPAnchorL.hx[Linear.cm]);
            }
        }

        /// <summary>
        /// Right-anchor counterpart of HxLeft, using the same unit and format.
        /// </summary>
        public string HxRight {
            get {
                return string.Format("hx = {0:0.0} cm", Position.FPAnchorR.hx[Linear.cm]);
            }
        }

        /// <summary>
        /// Alpha is formatted as a plain number, not through a unit indexer, so 30 becomes "alpha =
        /// 30.0°".
        /// </summary>
        public string AlphaLeft {
            get {
                return string.Format("alpha = {0:0.0}°", Position.FPAnchorL.Alpha);
            }
        }

        /// <summary>
        /// Right-anchor counterpart of AlphaLeft.
        /// </summary>
        public string AlphaRight {
            get {
                return string.Format("alpha = {0:0.0}°", Position.FPAnchorR.Alpha);
            }
        }

        #endregion

        /// <summary>
        /// The getter reads Position.HFVBL, not m_doppelLeft. Setting true while PlusServiceEnabled
        /// is false stores "HFV", and the getter keeps returning false.
        /// </summary>
        public bool IsDoppelHFVLeft {
            get {
                return Position.HFVBL.Equals("HFVx2");
            }
            set {
                // Compared with the derived getter, so a doubled request that was turned down
                // earlier is tried again each time true is assigned.
                if (IsDoppelHFVLeft != value) {
                    m_doppelLeft = value;

                    if (m_doppelLeft && PlusServiceEnabled)
                        Position.HFVBL = "HFVx2";
                    else
                        Position.HFVBL = "HFV";

                    // Recomputes the bottom-left bolt with the new doubled flag, passing sb_f in
                    // millimetres. This runs before GetSuitableHFVList, which receives this same
                    // bolt.
                    Position.SpacerBoltBL.UpdateHFVFrd(Position.Geometry.sb_f[Linear.mm], Position.Loads.LiveLoadFactor, Position.HFVBL.Equals("HFVx2"), facConcrete);

                    firePropertyChangedEvent("IsDoppelHFVLeft");

                    // The list is replaced and then searched for the bolt's current name.
                    // BottomMLeft_Index is set to that position, or to 0 if the name is absent,
                    // and its own setter runs either way.
                    m_availabeHFVKombi = CalculationService.SelectedCalculationCore.GetSuitableHFVList(Position, Position.SpacerBoltBL);


                    int index = m_availabeHFVKombi.IndexOf(Position.SpacerBoltBL.Name);
                    if (index != -1)
                        BottomMLeft_Index = index;
                    else {
                        BottomMLeft_Index = 0;
                    }

                    // Unlike the index setters, this rebuilds Text whenever the value changes,
                    // even while callfromcalculated is set.
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }

            }
        }

    }
}
