/*
 * Binds the type, size, HFV_B and LD choices of two spacer bolts to list indexes: every Left
 * property works on Position.SpacerBoltBL and every Right property on Position.SpacerBoltBR. A
 * type index change writes the type into the bolt and lets
 * CalculationService.SelectedCalculationCore select and check it. It then derives the size index,
 * the LD list and index, and the Fix1 and Fix2 lists and indexes from the bolt, raises change
 * notifications and rebuilds Text. A size index change parses the chosen list entry, according to
 * the bolt type, into Thread, Length, Material, LoadGroup and Frd. An HFV_B change rebuilds the
 * HFV combination list and then assigns the size index, so the setters call one another in that
 * order. The cached lists in the m_ fields are shared between setters and list getters, and the
 * callfromcalculated flag suppresses most follow-up work in the type and size setters while it is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using OBDETIA;
using OBDETIA.Contracts;
using SellaVia.Common;
using SellaVia.Measurement;
using OBDETIA.Services;

namespace OBDETIA.ViewModel
{
    public partial class AnchorSelectionViewModel : ResultViewModelBase, IView, ICalculationClearedListener, ICalculationServiceListener, IServiceListener, ICalculationCalculatedListener, ICalculationStartedListener
    {
        /// <summary>
        /// Backing field for the selected type index. -1 means no selection, and because the setter
        /// compares against it, the first assignment of any other value counts as a change.
        /// </summary>
        int m_bottomDSLeft_Index = -1;
        public int BottomDSLeft_Index
        {
            get { return m_bottomDSLeft_Index; }
            // The value is stored even when it is out of range for m_availabeDSTypeBL. In that
            // case the bolt keeps its previous Type, and the follow-up work below still runs on
            // that previous Type whenever the index differs.
            set
            {
                // isChanged is computed before the field is overwritten; it is the only thing that
                // gates the selection and list refresh below.
                Boolean isChanged = false;
                if (m_bottomDSLeft_Index != value)
                    isChanged = true;

                m_bottomDSLeft_Index = value;

                // Only an index that isValidIndex accepts for m_availabeDSTypeBL reaches the
                // bolt's Type and raises the index notification.
                if (isValidIndex(value, m_availabeDSTypeBL))
                {
                    Position.SpacerBoltBL.Type = m_availabeDSTypeBL[value];
                    firePropertyChangedEvent("BottomDSLeft_Index");
                }

                // While callfromcalculated is true the setter only records the index and type. No
                // core selection, list rebuild, fixing choice or Text update happens.
                if (isChanged && !callfromcalculated)
                {
                    // A type of None takes the else branch, which clears LD and both fixings
                    // instead of choosing new ones.
                    if (Position.SpacerBoltBL.Type != EHorizontalAnchorType.None)
                    {
                        // m_bottomleftMList is rebuilt only when the BottomLeftM_List getter runs,
                        // so the IndexOf below searches that field as it was last built.
                        firePropertyChangedEvent("BottomLeftM_List");
                        // Without a CalculationService, the core selection, the size index and the
                        // LD list are skipped, but the fixing lists below are still rebuilt.
                        if (CalculationService != null && !callfromcalculated)
                        {
                            // The message list is emptied before the core selects the anchor and
                            // checks the new selection.
                            Position.Results.MessageList.Clear();
                            CalculationService.SelectedCalculationCore.selectHorizontalAnchor(Position.SpacerBoltBL);
                            CalculationService.SelectedCalculationCore.CheckSelection();
                            // The LD is captured before the size index is assigned, because the
                            // size setter can call selectLD and change it. The stored "LDOnSite"
                            // marker is swapped for the resource text, the form searched for in
                            // m_availabeLDBL.
                            var lastsellddin = Position.SpacerBoltBL.LD == "LDOnSite" ? ViewModel.Resources.GeneralResource.LDOnSite : Position.SpacerBoltBL.LD;

                            // Types ordered up to DS25, and DSSL30, appear in the size list by
                            // thread; every other type appears by name. BottomMLeft_Index receives
                            // -1 when the value is not in the list.
                            if (Position.SpacerBoltBL.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltBL.Type == EHorizontalAnchorType.DS13_SL30)
                                BottomMLeft_Index = m_bottomleftMList.IndexOf(Position.SpacerBoltBL.Thread);
                            else
                                BottomMLeft_Index = m_bottomleftMList.IndexOf(Position.SpacerBoltBL.Name);
                            // Raised here as well, because the size setter raises this
                            // notification only in branches whose index check passes, for example
                            // not when IndexOf returned -1.
                            firePropertyChangedEvent("BottomMLeft_Index");

                            // The LD list is rebuilt only for thread-based types with a non-empty
                            // LD. Otherwise m_availabeLDBL keeps its earlier content, and the
                            // index below is searched in that older list.
                            if ((Position.SpacerBoltBL.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltBL.Type == EHorizontalAnchorType.DS13_SL30) && Position.SpacerBoltBL.LD != "")
                                m_availabeLDBL = InitLDHKZList(Position.SpacerBoltBL);
                            firePropertyChangedEvent("LDBL_List");
                            // IndexOf yields -1 when the captured LD is not in the list, which
                            // leaves the LD selection empty.
                            BottomLDLeft_Index = m_availabeLDBL.IndexOf(lastsellddin);

                        }
                        // Both fixing lists are rebuilt for the new type whether or not a
                        // CalculationService exists. The indexes are reset to -1 so that a null or
                        // empty list leaves no stale selection.
                        m_validFix1BL = InitFix1List(Position.SpacerBoltBL);
                        m_validFix2BL = InitFix2List(Position.SpacerBoltBL);
                        m_bottomleftfix1index = -1;
                        m_bottomleftfix2index = -1;
                        firePropertyChangedEvent("BottomLeftFix1_List");
                        firePropertyChangedEvent("BottomLeftFix2_List");
                        firePropertyChangedEvent("Fix1Vis");
                        firePropertyChangedEvent("Fix2Vis");
                        firePropertyChangedEvent("BottomLeftFix1Vis");
                        firePropertyChangedEvent("BottomLeftFix2Vis");
                        // Fix1 is chosen in order: the bolt's current Fix1 if the new list
                        // contains it, otherwise the index from PreFixTypIndex for side "L".
                        if (m_validFix1BL != null && m_validFix1BL.Count > 0)
                        {
                            int loc_index = m_validFix1BL.IndexOf(Position.SpacerBoltBL.Fix1);
                            //Default Fixierung Gips vorhanden ?
                            if (loc_index == -1)
                                loc_index = PreFixTypIndex(Position.SpacerBoltBL, "L");

                            // An index past the end falls back to the first entry. For example,
                            // with 3 entries an index of 5 becomes 0, while an index of 2 stays 2.
                            loc_index = loc_index > m_validFix1BL.Count - 1 ? 0 : loc_index;
                            // Writing the chosen entry back keeps the bolt's Fix1 in step with
                            // m_bottomleftfix1index.
                            Position.SpacerBoltBL.Fix1 = m_validFix1BL[loc_index];
                            m_bottomleftfix1index = loc_index;
                        }

                        if (m_validFix2BL != null && m_validFix2BL.Count > 0)
                        {
                            // Fix2 follows the same order as Fix1: keep the current value if it is
                            // listed, otherwise use PreFixTypIndex for side "L", then clamp
                            // past-the-end indexes to 0.
                            int loc_index = m_validFix2BL.IndexOf(Position.SpacerBoltBL.Fix2);
                            //Default Fixierung Gips vorhanden ?
                            if (loc_index == -1)
                                loc_index = PreFixTypIndex(Position.SpacerBoltBL, "L");
                            loc_index = loc_index > m_validFix2BL.Count - 1 ? 0 : loc_index;
                            Position.SpacerBoltBL.Fix2 = m_validFix2BL[loc_index];
                            m_bottomleftfix2index = loc_index;
                        }
                        // The index notifications come after both fields are set, so a reading
                        // view sees the final indexes.
                        firePropertyChangedEvent("BottomLeftFix1_Index");
                        firePropertyChangedEvent("BottomLeftFix2_Index");
                        // Text is rebuilt from the bolt after type, size, LD and fixings are
                        // settled.
                        Text = getText();
                        firePropertyChangedEvent("Text");
                        firePropertyChangedEvent("SuctionHintVisBL");
                        firePropertyChangedEvent("SuctionHint");
                        firePropertyChangedEvent("BottomLeftLDVis");
                        firePropertyChangedEvent("BottomLDLeft_Index");
                        firePropertyChangedEvent("BottomLeftListMVis");
                    }
                    else
                    {
                        // For type None the LD and both fixings become empty strings. The size
                        // index, the LD index and the m_validFix lists are left as they were.
                        Position.SpacerBoltBL.LD = "";
                        Position.SpacerBoltBL.Fix1 = "";
                        Position.SpacerBoltBL.Fix2 = "";
                        firePropertyChangedEvent("BottomLeftListMVis");
                        firePropertyChangedEvent("Fix1Vis");
                        firePropertyChangedEvent("Fix2Vis");
                        firePropertyChangedEvent("BottomLeftFix1Vis");
                        firePropertyChangedEvent("BottomLeftFix2Vis");
                        Text = getText();
                        firePropertyChangedEvent("Text");
                        firePropertyChangedEvent("SuctionHintVisBL");
                        firePropertyChangedEvent("SuctionHint");
                        firePropertyChangedEvent("BottomLeftLDVis");
                    }

                }
            }
        }

        /// <summary>
        /// Backing field for the selected type index of SpacerBoltBR; -1 means no selection.
        /// </summary>
        int m_bottomDSRight_Index = -1;
        public int BottomDSRight_Index
        {
            get { return m_bottomDSRight_Index; }
            // Same sequence as BottomDSLeft_Index, but for SpacerBoltBR: it uses
            // m_availabeDSTypeBR, m_bottomrightMList, m_availabeLDBR, the Right fixing fields and
            // side "R" for PreFixTypIndex.
            set
            {
                Boolean isChanged = false;
                if (m_bottomDSRight_Index != value)
                    isChanged = true;

                m_bottomDSRight_Index = value;

                if (isValidIndex(value, m_availabeDSTypeBR))
                {
                    Position.SpacerBoltBR.Type = m_availabeDSTypeBR[value];
                    firePropertyChangedEvent("BottomDSRight_Index");
                }
                // While callfromcalculated is true only the index and type are recorded.
                if (isChanged && !callfromcalculated)
                {
                    if (Position.SpacerBoltBR.Type != EHorizontalAnchorType.None)
                    {
                        // m_bottomrightMList is refreshed only by the BottomRightM_List getter, so
                        // the IndexOf below uses whatever that getter last built.
                        firePropertyChangedEvent("BottomRightM_List");
                        if (CalculationService != null && !callfromcalculated)
                        {
                            Position.Results.MessageList.Clear();
                            CalculationService.SelectedCalculationCore.selectHorizontalAnchor(Position.SpacerBoltBR);
                            CalculationService.SelectedCalculationCore.CheckSelection();

                            // The LD is captured before BottomMRight_Index is assigned, because
                            // that setter can call selectLD. "LDOnSite" is mapped to the resource
                            // text held in the LD list.
                            var lastsellddin = Position.SpacerBoltBR.LD == "LDOnSite" ? ViewModel.Resources.GeneralResource.LDOnSite : Position.SpacerBoltBR.LD;

                            // Types ordered up to DS25, and DS13_SL30, are looked up by Thread;
                            // all others by Name. A miss yields -1.
                            if (Position.SpacerBoltBR.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltBR.Type == EHorizontalAnchorType.DS13_SL30)
                                BottomMRight_Index = m_bottomrightMList.IndexOf(Position.SpacerBoltBR.Thread);
                            else
                                BottomMRight_Index = m_bottomrightMList.IndexOf(Position.SpacerBoltBR.Name);
                            firePropertyChangedEvent("BottomMRight_Index");

                            // Only thread-based types with a non-empty LD get a fresh LD list;
                            // otherwise the earlier m_availabeLDBR is searched.
                            if ((Position.SpacerBoltBR.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltBR.Type == EHorizontalAnchorType.DS13_SL30) && Position.SpacerBoltBR.LD != "")
                                m_availabeLDBR = InitLDHKZList(Position.SpacerBoltBR);
                            firePropertyChangedEvent("LDBR_List");
                            BottomLDRight_Index = m_availabeLDBR.IndexOf(lastsellddin);

                        }
                        // The fixing lists are rebuilt and their indexes reset to -1 before a
                        // value is chosen, so an empty or null list leaves no selection.
                        m_validFix1BR = InitFix1List(Position.SpacerBoltBR);
                        m_validFix2BR = InitFix2List(Position.SpacerBoltBR);
                        m_bottomrightfix1index = -1;
                        m_bottomrightfix2index = -1;
                        firePropertyChangedEvent("BottomRightFix1_List");
                        firePropertyChangedEvent("BottomRightFix2_List");
                        firePropertyChangedEvent("Fix1Vis");
                        firePropertyChangedEvent("Fix2Vis");
                        firePropertyChangedEvent("BottomRightFix1Vis");
                        firePropertyChangedEvent("BottomRightFix2Vis");
                        if (m_validFix1BR != null && m_validFix1BR.Count > 0)
                        {
                            int loc_index = m_validFix1BR.IndexOf(Position.SpacerBoltBR.Fix1);
                            //Default Fixierung Gips vorhanden ?
                            if (loc_index == -1)
                                loc_index = PreFixTypIndex(Position.SpacerBoltBR, "R");

                            // Past-the-end indexes fall back to 0; for example, 4 with a two-entry
                            // list becomes 0.
                            loc_index = loc_index > m_validFix1BR.Count - 1 ? 0 : loc_index;
                            Position.SpacerBoltBR.Fix1 = m_validFix1BR[loc_index];
                            m_bottomrightfix1index = loc_index;
                        }

                        if (m_validFix2BR != null && m_validFix2BR.Count > 0)
                        {
                            // Fix2 is kept if it is listed, otherwise taken from PreFixTypIndex
                            // for side "R".
                            int loc_index = m_validFix2BR.IndexOf(Position.SpacerBoltBR.Fix2);
                            //Default Fixierung Gips vorhanden ?
                            if (loc_index == -1)
                                loc_index = PreFixTypIndex(Position.SpacerBoltBR, "R");
                            loc_index = loc_index > m_validFix2BR.Count - 1 ? 0 : loc_index;
                            Position.SpacerBoltBR.Fix2 = m_validFix2BR[loc_index];
                            m_bottomrightfix2index = loc_index;
                        }
                        firePropertyChangedEvent("BottomRightFix1_Index");
                        firePropertyChangedEvent("BottomRightFix2_Index");
                        // Text is regenerated only after all the bolt's fields for the new type
                        // are set.
                        Text = getText();
                        firePropertyChangedEvent("Text");
                        firePropertyChangedEvent("SuctionHintVisBR");
                        firePropertyChangedEvent("SuctionHint");
                        firePropertyChangedEvent("BottomRightLDVis");
                        firePropertyChangedEvent("BottomLDRight_Index");
                        firePropertyChangedEvent("BottomRightListMVis");
                    }
                    else
                    {
                        // Type None clears LD, Fix1 and Fix2 on SpacerBoltBR and notifies the
                        // dependent visibilities and the LD index.
                        Position.SpacerBoltBR.LD = "";
                        Position.SpacerBoltBR.Fix1 = "";
                        Position.SpacerBoltBR.Fix2 = "";
                        firePropertyChangedEvent("BottomRightListMVis");
                        firePropertyChangedEvent("Fix1Vis");
                        firePropertyChangedEvent("Fix2Vis");
                        firePropertyChangedEvent("BottomRightFix1Vis");
                        firePropertyChangedEvent("BottomRightFix2Vis");
                        Text = getText();
                        firePropertyChangedEvent("Text");
                        firePropertyChangedEvent("SuctionHintVisBR");
                        firePropertyChangedEvent("SuctionHint");
                        firePropertyChangedEvent("BottomRightLDVis");
                        firePropertyChangedEvent("BottomLDRight_Index");

                    }
                }
            }
        }
        /// <summary>
        /// Each read rebuilds the list from SpacerBoltBL's current state and caches it in
        /// m_bottomleftMList. The left setters read that cached field, so they see the list from
        /// the last read.
        /// </summary>
        public List<string> BottomLeftM_List
        {
            get
            {
                m_bottomleftMList = InitSpacerBoltMList(Position.SpacerBoltBL);
                return m_bottomleftMList;
            }
        }
        /// <summary>
        /// Each read rebuilds the list from SpacerBoltBR and stores it in m_bottomrightMList.
        /// BottomMRight_Index reads this property directly in its HKZ and SPV branches, so those
        /// branches rebuild the list on each access.
        /// </summary>
        public List<string> BottomRightM_List
        {
            get
            {
                m_bottomrightMList = InitSpacerBoltMList(Position.SpacerBoltBR);
                return m_bottomrightMList;
            }
        }

        /// <summary>
        /// Backing field for the selected size entry of SpacerBoltBL; -1 means none.
        /// </summary>
        int m_bottomleftM_Index = -1;
        public int BottomMLeft_Index
        {
            get { return m_bottomleftM_Index; }
            set
            {
                // isChanged only gates the Text refresh at the end. The type-specific parsing and
                // the fixing refresh run on every assignment that is not made during a calculation
                // callback, even with an unchanged index.
                Boolean isChanged = false;
                if (m_bottomleftM_Index != value)
                {
                    isChanged = true;
                }
                m_bottomleftM_Index = value;
                if (!callfromcalculated)
                {
                    // HFV entries come from m_availabeHFVKombi, which HFVBLeftBottom_Index fills,
                    // not from m_bottomleftMList.
                    if (Position.SpacerBoltBL.Type == EHorizontalAnchorType.HFV)
                    {
                        if (isValidIndex(value, m_availabeHFVKombi))
                        {
                            // With IsSL30ToUse set, the entry text only decides between one and
                            // two units: a "2 x " prefix gives Thread "SL30x2" and Frd 4.3 kN, any
                            // other entry gives "SL30" and 2.7 kN. LoadGroup is 2.5 kN in both
                            // cases.
                            if (Position.IsSL30ToUse)
                            {
                                if (m_availabeHFVKombi[value].StartsWith("2 x "))
                                    Position.SpacerBoltBL.Thread = "SL30x2";
                                else
                                    Position.SpacerBoltBL.Thread = "SL30";
                                
                                Position.SpacerBoltBL.LoadGroup[Pointload.kN] = 2.5;
                                Position.SpacerBoltBL.Frd[Pointload.kN] = 2.7;

                                if (Position.SpacerBoltBL.Thread == "SL30x2")
                                    Position.SpacerBoltBL.Frd[Pointload.kN] = 4.3;
                                
                                // CheckSelection runs after Thread, LoadGroup and Frd are all set,
                                // so the core checks the final values.
                                CalculationService.SelectedCalculationCore.CheckSelection();
                            }
                            else
                            {
                                // Otherwise the entry is read at fixed positions: characters 4 to
                                // 8 become Thread and characters 10 to 12 are parsed as LoadGroup
                                // in invariant culture. An entry shorter than 13 characters makes
                                // Substring throw ArgumentOutOfRangeException.
                                Position.SpacerBoltBL.Thread = m_availabeHFVKombi[value].Substring(4, 5);
                                Position.SpacerBoltBL.LoadGroup[Pointload.kN] = Double.Parse(m_availabeHFVKombi[value].Substring(10, 3),System.Globalization.CultureInfo.InvariantCulture);
                                // Frd is computed by UpdateHFVFrd from sb_f in millimetres, the
                                // live-load factor, whether HFVBL equals "HFVx2", and facConcrete,
                                // not set to a fixed value.
                                Position.SpacerBoltBL.UpdateHFVFrd(Position.Geometry.sb_f[Linear.mm], Position.Loads.LiveLoadFactor, Position.HFVBL.Equals("HFVx2"), facConcrete);
                            }
                            
                            // Both notifications are raised for either HFV path, so the view
                            // re-reads the index and the HFV_B list visibility, which depends on
                            // Thread.
                            firePropertyChangedEvent("BottomMLeft_Index");
                            firePropertyChangedEvent("HFVBListLeftVis");
                        }
                    }
                    else if (Position.SpacerBoltBL.Type == EHorizontalAnchorType.HKZ)
                    {
                        if (isValidIndex(value, m_bottomleftMList))
                        {
                            // HKZ entries are dash-separated: field 1 and 2 form the thread, 3 is
                            // the length (invariant culture), 4 is the material, and field 2
                            // chooses Frd. For example, "x-A-38/17-120-S" gives thread "A-38/17",
                            // length 120 and Frd 9.8 kN. Other values of field 2 leave Frd
                            // unchanged.
                            string[] liste = m_bottomleftMList[value].Split('-');
                            // Field 0 of the entry is not used; Thread joins fields 1 and 2 with a
                            // dash.
                            Position.SpacerBoltBL.Thread = liste[1] + "-" + liste[2];
                            Position.SpacerBoltBL.Length = Double.Parse(liste[3],System.Globalization.CultureInfo.InvariantCulture);
                            Position.SpacerBoltBL.Material = liste[4];
                            switch (liste[2])
                            {
                                case "28/15":
                                    Position.SpacerBoltBL.Frd[Pointload.kN] = 4.9;
                                    break;
                                case "38/17":
                                    Position.SpacerBoltBL.Frd[Pointload.kN] = 9.8;
                                    break;
                                case "50/30":
                                    Position.SpacerBoltBL.Frd[Pointload.kN] = 16.8;
                                    break;
                            }
                            firePropertyChangedEvent("BottomMLeft_Index");
                        }
                    }
                    else if (Position.SpacerBoltBL.Type == EHorizontalAnchorType.SPV)
                    {
                        if (isValidIndex(value, m_bottomleftMList))
                        {
                            // SPV entries are dash-separated. Field 1 is parsed as LoadGroup in
                            // invariant culture, field 3 becomes Material, and Thread is cleared.
                            string[] liste = m_bottomleftMList[value].Split('-');
                            Position.SpacerBoltBL.LoadGroup[Pointload.kN] = Double.Parse(liste[1],System.Globalization.CultureInfo.InvariantCulture);
                            Position.SpacerBoltBL.Material = liste[3];
                            Position.SpacerBoltBL.Thread = "";
                            // Frd is 1.5 times the load group; for example, a load group of 4 kN
                            // gives an Frd of 6 kN.
                            Position.SpacerBoltBL.Frd[Pointload.kN] = Position.SpacerBoltBL.LoadGroup[Pointload.kN] * 1.5;
                            firePropertyChangedEvent("BottomMLeft_Index");
                        }
                    }
                    else if (Position.SpacerBoltBL.Type == EHorizontalAnchorType.WDK)
                    {
                        // WDK entries come from m_availabeWDK, the same list used by the
                        // right-hand setter.
                        if (isValidIndex(value, m_availabeWDK))
                        {
                            // Field 2 is parsed as LoadGroup in invariant culture and field 5
                            // becomes Material, so an entry with fewer than six dash-separated
                            // fields throws IndexOutOfRangeException.
                            string[] liste = m_availabeWDK[value].Split('-');
                            Position.SpacerBoltBL.LoadGroup[Pointload.kN] = Double.Parse(liste[2],System.Globalization.CultureInfo.InvariantCulture);
                            // Frd is again 1.5 times the load group; for example, 2 kN gives 3 kN.
                            Position.SpacerBoltBL.Frd[Pointload.kN] = Position.SpacerBoltBL.LoadGroup[Pointload.kN] * 1.5;
                            Position.SpacerBoltBL.Material = liste[5];
                            Position.SpacerBoltBL.Thread = "";
                            firePropertyChangedEvent("BottomMLeft_Index");
                        }
                    }
                    else if (Position.SpacerBoltBL.Type == EHorizontalAnchorType.WDI)
                    {
                        // For WDI the entry text is never read; the index check alone leads to
                        // fixed values of 7 kN load group and 10.5 kN Frd, with Thread and
                        // Material cleared.
                        if (isValidIndex(value, m_availabeWDI))
                        {
                            Position.SpacerBoltBL.LoadGroup[Pointload.kN] = 7;
                            Position.SpacerBoltBL.Frd[Pointload.kN] = 10.5;
                            Position.SpacerBoltBL.Thread = "";
                            Position.SpacerBoltBL.Material = "";
                            firePropertyChangedEvent("BottomMLeft_Index");
                        }
                    }
                    else if (Position.SpacerBoltBL.Type == EHorizontalAnchorType.DS13_SL30)
                    {
                        // For DS13_SL30 only Thread is taken from m_availabeDSThreadSL30;
                        // Material, length and CheckSelection are not touched here.
                        if (isValidIndex(value, m_availabeDSThreadSL30))
                        {
                            Position.SpacerBoltBL.Thread = m_availabeDSThreadSL30[value];
                            firePropertyChangedEvent("BottomMLeft_Index");
                        }
                    }
                    else
                    {
                        // All remaining types are treated as thread-based anchors from
                        // m_availabeDSThread.
                        if (isValidIndex(value, m_availabeDSThread))
                        {
                            Position.SpacerBoltBL.Thread = m_availabeDSThread[value];
                            Position.SpacerBoltBL.Material = "BSt500";
                            // CalcDSLength runs after Thread is set and before CheckSelection, so
                            // the check sees the length derived from the new thread.
                            Position.SpacerBoltBL.CalcDSLength();
                            CalculationService.SelectedCalculationCore.CheckSelection();
                            firePropertyChangedEvent("BottomMLeft_Index");

                            // The LD refresh here covers types up to DS25 with a non-empty LD.
                            // DS13_SL30 is handled in its own branch and gets no LD refresh in
                            // this setter.
                            if (Position.SpacerBoltBL.Type <= EHorizontalAnchorType.DS25 && Position.SpacerBoltBL.LD != "")
                            {
                                m_availabeLDBL = InitLDHKZList(Position.SpacerBoltBL);
                                // selectLD is skipped while LD is the "LDOnSite" marker, which
                                // keeps that marker in place.
                                if(Position.SpacerBoltBL.LD != "LDOnSite") CalculationService.SelectedCalculationCore.selectLD(Position.SpacerBoltBL);
                                firePropertyChangedEvent("LDBL_List");
                                // The list index is searched with "LDOnSite" mapped to the
                                // resource text held in the LD list; a miss gives -1.
                                BottomLDLeft_Index = m_availabeLDBL.IndexOf(Position.SpacerBoltBL.LD == "LDOnSite" ? ViewModel.Resources.GeneralResource.LDOnSite : Position.SpacerBoltBL.LD);
                            }
                        }
                    }

                }
                // Fixings are refreshed for thread-based anchors with an LD and for HKZ and
                // SPV. This runs even when the index is unchanged, but never during a
                // calculation callback.
                if (((Position.SpacerBoltBL.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltBL.Type == EHorizontalAnchorType.DS13_SL30) && Position.SpacerBoltBL.LD != "") || Position.SpacerBoltBL.Type == EHorizontalAnchorType.HKZ || Position.SpacerBoltBL.Type == EHorizontalAnchorType.SPV)
                {
                    // The fixing refresh is skipped while callfromcalculated is true, even though
                    // the outer condition is evaluated.
                    if (!callfromcalculated)
                    {
                        // As in the type setter, the lists are rebuilt and the indexes reset to -1
                        // before a value is picked, so a null or empty list leaves no selection.
                        m_validFix1BL = InitFix1List(Position.SpacerBoltBL);
                        m_validFix2BL = InitFix2List(Position.SpacerBoltBL);
                        m_bottomleftfix1index = -1;
                        m_bottomleftfix2index = -1;
                        firePropertyChangedEvent("BottomLeftFix1_List");
                        firePropertyChangedEvent("BottomLeftFix2_List");
                        if (m_validFix1BL != null && m_validFix1BL.Count > 0)
                        {
                            // The current Fix1 is kept if it is still listed; otherwise
                            // PreFixTypIndex supplies the index for side "L".
                            int loc_index = m_validFix1BL.IndexOf(Position.SpacerBoltBL.Fix1);
                            //Default Fixierung Gips vorhanden ?
                            if (loc_index == -1)
                                loc_index = PreFixTypIndex(Position.SpacerBoltBL, "L");

                            // Past-the-end indexes become 0; for example, 3 in a three-entry list
                            // becomes 0, while 2 stays.
                            loc_index = loc_index > m_validFix1BL.Count - 1 ? 0 : loc_index;
                            Position.SpacerBoltBL.Fix1 = m_validFix1BL[loc_index];
                            m_bottomleftfix1index = loc_index;
                        }

                        if (m_validFix2BL != null && m_validFix2BL.Count > 0)
                        {
                            // Fix2 is picked with the same keep, default, clamp order as Fix1.
                            int loc_index = m_validFix2BL.IndexOf(Position.SpacerBoltBL.Fix2);
                            //Default Fixierung Gips vorhanden ?
                            if (loc_index == -1)
                                loc_index = PreFixTypIndex(Position.SpacerBoltBL, "L");
                            loc_index = loc_index > m_validFix2BL.Count - 1 ? 0 : loc_index;
                            Position.SpacerBoltBL.Fix2 = m_validFix2BL[loc_index];
                            m_bottomleftfix2index = loc_index;
                        }
                        firePropertyChangedEvent("BottomLeftFix1_Index");
                        firePropertyChangedEvent("BottomLeftFix2_Index");
                    }
                }
                // Text is rebuilt only when the index actually changed and no calculation callback
                // is running.
                if (isChanged && !callfromcalculated)
                {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }
        /// <summary>
        /// Backing field for the selected size entry of SpacerBoltBR; -1 means none.
        /// </summary>
        int m_bottomrightM_Index = -1;
        public int BottomMRight_Index
        {
            get { return m_bottomrightM_Index; }
            set
            {
                // isChanged gates only the final Text refresh; parsing and the fixing refresh run
                // on every assignment outside a calculation callback.
                Boolean isChanged = false;
                if (m_bottomrightM_Index != value)
                {
                    isChanged = true;
                }
                m_bottomrightM_Index = value;
                if (!callfromcalculated)
                {
                    if (Position.SpacerBoltBR.Type == EHorizontalAnchorType.HFV)
                    {
                        // HFV entries on this side come from m_availabeHFVKombiBR, filled by
                        // HFVBRightBottom_Index.
                        if (isValidIndex(value, m_availabeHFVKombiBR))
                        {
                            // With IsSL30ToUse, a "2 x " prefix selects "SL30x2" with Frd 4.3 kN,
                            // other entries select "SL30" with 2.7 kN; LoadGroup is 2.5 kN either
                            // way.
                            if (Position.IsSL30ToUse)
                            {
                                if (m_availabeHFVKombiBR[value].StartsWith("2 x "))
                                    Position.SpacerBoltBR.Thread = "SL30x2";
                                else
                                    Position.SpacerBoltBR.Thread = "SL30";

                                Position.SpacerBoltBR.LoadGroup[Pointload.kN] = 2.5;
                                Position.SpacerBoltBR.Frd[Pointload.kN] = 2.7;

                                if (Position.SpacerBoltBR.Thread == "SL30x2")
                                    Position.SpacerBoltBR.Frd[Pointload.kN] = 4.3;

                                CalculationService.SelectedCalculationCore.CheckSelection();
                            }
                            else
                            {
                                // Characters 4 to 8 give Thread and 10 to 12 the invariant-culture
                                // LoadGroup. Frd then comes from UpdateHFVFrd, using whether HFVBR
                                // equals "HFVx2".
                                Position.SpacerBoltBR.Thread = m_availabeHFVKombiBR[value].Substring(4, 5);
                                Position.SpacerBoltBR.LoadGroup[Pointload.kN] = Double.Parse(m_availabeHFVKombiBR[value].Substring(10, 3), System.Globalization.CultureInfo.InvariantCulture);
                                Position.SpacerBoltBR.UpdateHFVFrd(Position.Geometry.sb_f[Linear.mm], Position.Loads.LiveLoadFactor, Position.HFVBR.Equals("HFVx2"), facConcrete);
                                // On this side the index and HFVBListRightVis notifications are
                                // raised only in the path without SL30.
                                firePropertyChangedEvent("BottomMRight_Index");
                                firePropertyChangedEvent("HFVBListRightVis");
                            }

                        }
                    }

                    else if (Position.SpacerBoltBR.Type == EHorizontalAnchorType.HKZ)
                    {
                        // Both the index check and the element read go through BottomRightM_List,
                        // so the list is rebuilt from SpacerBoltBR twice in this branch.
                        if (isValidIndex(value, BottomRightM_List))
                        {
                            string[] liste = BottomRightM_List[value].Split('-');
                            // Fields 1 and 2 form Thread, field 3 is the invariant-culture length
                            // and field 4 the material. Field 2 also chooses Frd: "28/15" 4.9,
                            // "38/17" 9.8, "50/30" 16.8 kN, and any other value leaves Frd
                            // unchanged.
                            Position.SpacerBoltBR.Thread = liste[1] + "-" + liste[2];
                            Position.SpacerBoltBR.Length = Double.Parse(liste[3],System.Globalization.CultureInfo.InvariantCulture);
                            Position.SpacerBoltBR.Material = liste[4];
                            switch (liste[2])
                            {
                                case "28/15":
                                    Position.SpacerBoltBR.Frd[Pointload.kN] = 4.9;
                                    break;
                                case "38/17":
                                    Position.SpacerBoltBR.Frd[Pointload.kN] = 9.8;
                                    break;
                                case "50/30":
                                    Position.SpacerBoltBR.Frd[Pointload.kN] = 16.8;
                                    break;
                            }
                            firePropertyChangedEvent("BottomMRight_Index");
                        }
                    }
                    else if (Position.SpacerBoltBR.Type == EHorizontalAnchorType.SPV)
                    {
                        if (isValidIndex(value, BottomRightM_List))
                        {
                            // Field 1 is parsed as LoadGroup and field 3 becomes Material; Frd is
                            // 1.5 times the load group, so 5 kN gives 7.5 kN.
                            string[] liste = BottomRightM_List[value].Split('-');
                            Position.SpacerBoltBR.LoadGroup[Pointload.kN] = Double.Parse(liste[1],System.Globalization.CultureInfo.InvariantCulture);
                            Position.SpacerBoltBR.Material = liste[3];
                            Position.SpacerBoltBR.Thread = "";
                            Position.SpacerBoltBR.Frd[Pointload.kN] = Position.SpacerBoltBR.LoadGroup[Pointload.kN] * 1.5;
                            firePropertyChangedEvent("BottomMRight_Index");
                        }
                    }
                    else if (Position.SpacerBoltBR.Type == EHorizontalAnchorType.WDK)
                    {
                        if (isValidIndex(value, m_availabeWDK))
                        {
                            // Field 2 is the invariant-culture load group and field 5 the
                            // material; Frd is 1.5 times the load group.
                            string[] liste = m_availabeWDK[value].Split('-');
                            Position.SpacerBoltBR.LoadGroup[Pointload.kN] = Double.Parse(liste[2],System.Globalization.CultureInfo.InvariantCulture);
                            Position.SpacerBoltBR.Frd[Pointload.kN] = Position.SpacerBoltBR.LoadGroup[Pointload.kN] * 1.5;
                            Position.SpacerBoltBR.Material = liste[5];
                            Position.SpacerBoltBR.Thread = "";
                            firePropertyChangedEvent("BottomMRight_Index");
                        }
                    }
                    else if (Position.SpacerBoltBR.Type == EHorizontalAnchorType.WDI)
                    {
                        if (isValidIndex(value, m_availabeWDI))
                        {
                            // The WDI entry text is not read; only the index check decides, and
                            // fixed values of 7 kN and 10.5 kN follow.
                            Position.SpacerBoltBR.LoadGroup[Pointload.kN] = 7;
                            Position.SpacerBoltBR.Frd[Pointload.kN] = 10.5;
                            Position.SpacerBoltBR.Thread = "";
                            Position.SpacerBoltBR.Material = "";
                            firePropertyChangedEvent("BottomMRight_Index");
                        }
                    }
                    else if (Position.SpacerBoltBR.Type == EHorizontalAnchorType.DS13_SL30)
                    {
                        if (isValidIndex(value, m_availabeDSThreadSL30))
                        {
                            // Only Thread changes for DS13_SL30; no length calculation or
                            // CheckSelection follows here.
                            Position.SpacerBoltBR.Thread = m_availabeDSThreadSL30[value];
                            firePropertyChangedEvent("BottomMRight_Index");
                        }
                    }
                    else
                    {
                        if (isValidIndex(value, m_availabeDSThread))
                        {
                            Position.SpacerBoltBR.Thread = m_availabeDSThread[value];
                            Position.SpacerBoltBR.Material = "BSt500";                            
                            // The length is calculated from the new thread before CheckSelection,
                            // so the check sees both.
                            Position.SpacerBoltBR.CalcDSLength();
                            CalculationService.SelectedCalculationCore.CheckSelection();
                            firePropertyChangedEvent("BottomMRight_Index");

                            // The LD list is refreshed only for types up to DS25 with a non-empty
                            // LD; selectLD is skipped while LD holds "LDOnSite".
                            if (Position.SpacerBoltBR.Type <= EHorizontalAnchorType.DS25 && Position.SpacerBoltBR.LD != "")
                            {
                                m_availabeLDBR = InitLDHKZList(Position.SpacerBoltBR);
                                if (Position.SpacerBoltBR.LD != "LDOnSite") CalculationService.SelectedCalculationCore.selectLD(Position.SpacerBoltBR);
                                firePropertyChangedEvent("LDBR_List");
                                BottomLDRight_Index = m_availabeLDBR.IndexOf(Position.SpacerBoltBR.LD == "LDOnSite" ? ViewModel.Resources.GeneralResource.LDOnSite : Position.SpacerBoltBR.LD);
                            }

                        }
                    }
                }
                // The fixings are refreshed for thread-based anchors with an LD and for HKZ and
                // SPV, even when the index did not change.
                if (((Position.SpacerBoltBR.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltBR.Type == EHorizontalAnchorType.DS13_SL30) && Position.SpacerBoltBR.LD != "") || Position.SpacerBoltBR.Type == EHorizontalAnchorType.HKZ || Position.SpacerBoltBR.Type == EHorizontalAnchorType.SPV)
                {
                    if (!callfromcalculated)
                    {
                        m_validFix1BR = InitFix1List(Position.SpacerBoltBR);
                        m_validFix2BR = InitFix2List(Position.SpacerBoltBR);
                        m_bottomrightfix1index = -1;
                        m_bottomrightfix2index = -1;
                        firePropertyChangedEvent("BottomRightFix1_List");
                        firePropertyChangedEvent("BottomRightFix2_List");
                        if (m_validFix1BR != null && m_validFix1BR.Count > 0)
                        {
                            int loc_index = m_validFix1BR.IndexOf(Position.SpacerBoltBR.Fix1);
                            //Default Fixierung Gips vorhanden ?
                            if (loc_index == -1)
                                loc_index = PreFixTypIndex(Position.SpacerBoltBR, "R");

                            // Past-the-end indexes fall back to 0; an index of 1 in a one-entry
                            // list becomes 0.
                            loc_index = loc_index > m_validFix1BR.Count - 1 ? 0 : loc_index;
                            Position.SpacerBoltBR.Fix1 = m_validFix1BR[loc_index];
                            m_bottomrightfix1index = loc_index;
                        }

                        if (m_validFix2BR != null && m_validFix2BR.Count > 0)
                        {
                            // Fix2 keeps its value if listed, otherwise uses PreFixTypIndex for
                            // side "R", then the same clamp.
                            int loc_index = m_validFix2BR.IndexOf(Position.SpacerBoltBR.Fix2);
                            //Default Fixierung Gips vorhanden ?
                            if (loc_index == -1)
                                loc_index = PreFixTypIndex(Position.SpacerBoltBR, "R");
                            loc_index = loc_index > m_validFix2BR.Count - 1 ? 0 : loc_index;
                            Position.SpacerBoltBR.Fix2 = m_validFix2BR[loc_index];
                            m_bottomrightfix2index = loc_index;
                        }
                        firePropertyChangedEvent("BottomRightFix1_Index");
                        firePropertyChangedEvent("BottomRightFix2_Index");
                    }
                }
                // Text is rebuilt only after a real index change outside a calculation callback.
                if (isChanged && !callfromcalculated)
                {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }

        /// <summary>
        /// A single HFV_B list serves both bolts; the left and right index properties search the
        /// same m_availabeHFVB.
        /// </summary>
        public List<string> HFVB_List
        {
            get { return m_availabeHFVB; }
        }
        /// <summary>
        /// The index is not stored; it is derived from the bolt's HFV_B on each read and is -1 when
        /// HFV_B is not listed.
        /// </summary>
        public int HFVBLeftBottom_Index
        {
            get { return m_availabeHFVB.IndexOf(Position.SpacerBoltBL.HFV_B); }
            set
            {
                Boolean isChanged = false;
                // The change test reads the getter before HFV_B is written, so it compares against
                // the position of the old HFV_B. This setter does not consult callfromcalculated.
                if (HFVBLeftBottom_Index != value)
                    isChanged = true;
                if (isValidIndex(value, m_availabeHFVB))
                {
                    Position.SpacerBoltBL.HFV_B = m_availabeHFVB[value];
                    firePropertyChangedEvent("HFVBLeftBottom_Index");
                }
                // When the index differs, the combination list is rebuilt even if the new index
                // failed the check and HFV_B kept its old value.
                if (isChanged)
                {
                    // The left size list; the right side keeps its own in m_availabeHFVKombiBR.
                    m_availabeHFVKombi = CalculationService.SelectedCalculationCore.GetSuitableHFVList(Position, Position.SpacerBoltBL);
                    // The size index is set to the position of the bolt's Name in the new list, or
                    // to 0 if absent. That assignment runs the size setter, which re-parses the
                    // entry when the type is HFV.
                    int index = m_availabeHFVKombi.IndexOf(Position.SpacerBoltBL.Name);
                    if (index != -1)
                        BottomMLeft_Index = index;
                    else
                    {
                        BottomMLeft_Index = 0;
                    }
                    // The size list and Text are notified after the size setter has applied the
                    // chosen entry.
                    firePropertyChangedEvent("BottomLeftM_List");
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }
        /// <summary>
        /// Index of SpacerBoltBR's HFV_B in the shared list, derived on each read; -1 when not
        /// listed.
        /// </summary>
        public int HFVBRightBottom_Index
        {
            get { return m_availabeHFVB.IndexOf(Position.SpacerBoltBR.HFV_B); }
            set
            {
                Boolean isChanged = false;
                // The change test uses the position of the old HFV_B, and callfromcalculated is
                // not checked here.
                if (HFVBRightBottom_Index != value)
                    isChanged = true;
                if (isValidIndex(value, m_availabeHFVB))
                {
                    Position.SpacerBoltBR.HFV_B = m_availabeHFVB[value];
                    firePropertyChangedEvent("HFVBRightBottom_Index");
                }
                if (isChanged)
                {
                    // The right anchor's combinations, read by the right size setter and list.
                    m_availabeHFVKombiBR = CalculationService.SelectedCalculationCore.GetSuitableHFVList(Position, Position.SpacerBoltBR);
                    // The size index becomes the position of SpacerBoltBR's Name, or 0 when the
                    // Name is not in the new list. Assigning it runs BottomMRight_Index, which
                    // parses the entry for HFV bolts.
                    int index = m_availabeHFVKombiBR.IndexOf(Position.SpacerBoltBR.Name);                   
                    if (index != -1)
                        BottomMRight_Index = index;
                    else
                    {
                        BottomMRight_Index = 0;
                    }
                    firePropertyChangedEvent("BottomRightM_List");
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }
        /// <summary>
        /// Visible only when the bolt's Kat is WDVollstein and its Thread is one of the six listed
        /// strings; any other Kat or Thread, including an empty Thread, collapses the list.
        /// </summary>
        public Visibility HFVBListLeftVis
        {
            get
            {
                if ((Position.SpacerBoltBL.Kat == ESuportArt.WDVollstein && (
                    Position.SpacerBoltBL.Thread == "1/3/5" || Position.SpacerBoltBL.Thread == "1/3/9"
                    || Position.SpacerBoltBL.Thread == "2/3/5" || Position.SpacerBoltBL.Thread == "2/3/9"
                    || Position.SpacerBoltBL.Thread == "8/3/9" || Position.SpacerBoltBL.Thread == "5/3/9")))
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Same rule as HFVBListLeftVis, applied to SpacerBoltBR.
        /// </summary>
        public Visibility HFVBListRightVis
        {
            get
            {
                if ((Position.SpacerBoltBR.Kat == ESuportArt.WDVollstein && (
                    Position.SpacerBoltBR.Thread == "1/3/5" || Position.SpacerBoltBR.Thread == "1/3/9"
                    || Position.SpacerBoltBR.Thread == "2/3/5" || Position.SpacerBoltBR.Thread == "2/3/9"
                    || Position.SpacerBoltBR.Thread == "8/3/9" || Position.SpacerBoltBR.Thread == "5/3/9")))
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The setter replaces the list and raises its notification; no related index is adjusted
        /// here.
        /// </summary>
        public List<string> LDTL_List
        {
            get { return m_availabeLDTL; }
            set { m_availabeLDTL = value; firePropertyChangedEvent("LDTL_List"); }
        }

    }
}
