/*
 * Turns selections made in the anchor combo boxes into changes on the spacer bolts of Position:
 * type, size, LD and the two fixings of the top-left (TL) and top-right (TR) bolts. It also offers
 * the anchor types for the bottom bolts. Setting a type index writes the type, asks the selected
 * calculation core to select the anchor and check it, then sets the size and LD indexes from what
 * the core chose and rebuilds the fix lists. Setting a size index parses the chosen list entry
 * into thread, length, material, load group or Frd, depending on the anchor type. The index
 * setters look values up in the m_availabe* lists that the list getters last cached. The
 * callfromcalculated flag keeps writes made during a calculation callback from starting this chain
 * again.
 */
using OBDETIA.Calculation;
using OBDETIA.Contracts;
using OBDETIA.ViewModel.Resources;
using SellaVia.Common;
using SellaVia.Measurement;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace OBDETIA.ViewModel
{
    public partial class AnchorSelectionViewModel : ResultViewModelBase, IView, ICalculationClearedListener, ICalculationServiceListener, IServiceListener, ICalculationCalculatedListener, ICalculationStartedListener
    {
        #region Top

        /// <summary>
        /// The index points into m_availabeDSTypeTL, the list cached when the top-left type list
        /// was last read. The setter stores any value. Only a valid index changes the bolt type and
        /// raises a notification. Everything after that runs only when the value really changed and
        /// callfromcalculated is false. Setting the same index again, or setting it during a
        /// calculation callback, only updates the stored field.
        /// </summary>
        public int TopDSLeft_Index
        {
            get { return m_topDSLeft_Index; }
            set
            {
                // callcalc must be decided before the field is overwritten. Compared afterwards,
                // the old and new values would always be equal.
                bool callcalc = false;
                if (!(m_topDSLeft_Index == value))
                    callcalc = true;

                m_topDSLeft_Index = value;

                // An index outside the cached list, such as -1 from an empty selection, keeps the
                // previous type. The code below then works with that old type.
                if (isValidIndex(value, m_availabeDSTypeTL))
                {
                    Position.SpacerBoltTL.Type = m_availabeDSTypeTL[value];
                    firePropertyChangedEvent("TopDSLeft_Index");
                }


                if (callcalc && !callfromcalculated)
                {
                    // None means no anchor at all. That case goes to the else branch, which clears
                    // the LD and fixing values instead of rebuilding lists.
                    if (Position.SpacerBoltTL.Type != EHorizontalAnchorType.None)
                    {
                        // Raised before the size index is set, so the view re-reads TopLeftM_List.
                        // InitSpacerBoltMList rebuilds that list from the type that was just
                        // written.
                        firePropertyChangedEvent("TopLeftM_List");

                        if (CalculationService != null && !callfromcalculated)
                        {
                            // Old messages are cleared before the core selects the anchor again.
                            // Only messages produced by selectHorizontalAnchor and CheckSelection
                            // for the new type remain.
                            Position.Results.MessageList.Clear();
                            CalculationService.SelectedCalculationCore.selectHorizontalAnchor(Position.SpacerBoltTL);
                            CalculationService.SelectedCalculationCore.CheckSelection();

                            // ld is read after the core's selection, so it reflects the LD the
                            // core chose. The stored key "LDOnSite" appears in the LD list as the
                            // localized GeneralResource.LDOnSite text, so it is translated before
                            // the search in m_availabeLDTL.
                            var ld = Position.SpacerBoltTL.LD == "LDOnSite" ? GeneralResource.LDOnSite : Position.SpacerBoltTL.LD;
                            //update thread select
                            if (Position.SpacerBoltTL.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltTL.Type == EHorizontalAnchorType.DS13_SL30)
                                TopMLeft_Index = TopLeftM_List.IndexOf(Position.SpacerBoltTL.Thread);
                            else
                                TopMLeft_Index = TopLeftM_List.IndexOf(Position.SpacerBoltTL.Name);

                            // For DS types up to DS25 and for DSSL30, the size list is matched
                            // by thread; for other types it is matched by name. IndexOf returns -1
                            // when nothing matches, which leaves no size selected.
                            firePropertyChangedEvent("TopMLeft_Index");

                            // The LD list is rebuilt only for DS types up to DS25 and for DSSL30,
                            // and only when an LD is set. The LD index is looked up in
                            // m_availabeLDTL either way, and IndexOf gives -1 when ld is not in
                            // that list.
                            if ((Position.SpacerBoltTL.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltTL.Type == EHorizontalAnchorType.DS13_SL30) && Position.SpacerBoltTL.LD != "")
                                LDTL_List = InitLDHKZList(Position.SpacerBoltTL); 
                                //update LD
                            TopLDLeft_Index = m_availabeLDTL.IndexOf(ld);


                        }

                        // The fix lists are rebuilt for the new type even when no calculation
                        // service is present. Both indexes start at -1, so a list that comes back
                        // null or empty leaves nothing selected.
                        m_validFix1TL = InitFix1List(Position.SpacerBoltTL);
                        m_validFix2TL = InitFix2List(Position.SpacerBoltTL);

                        m_topleftfix1index = -1;
                        m_topleftfix2index = -1;

                        firePropertyChangedEvent("TopLeftFix1_List");
                        firePropertyChangedEvent("TopLeftFix2_List");
                        firePropertyChangedEvent("TopFix1Vis");
                        firePropertyChangedEvent("TopFix2Vis");
                        firePropertyChangedEvent("TopLeftFix1Vis");
                        firePropertyChangedEvent("TopLeftFix2Vis");

                        // The current Fix1 is kept if the new list still contains it. Otherwise
                        // PreFixTypIndex gives a preferred index for the left side ("L"). An index
                        // past the end falls back to 0: with two entries and a preferred index of
                        // 2, 2 > 1, so the first entry is chosen. The chosen entry is written back
                        // to the bolt.
                        if (m_validFix1TL != null && m_validFix1TL.Count > 0)
                        {
                            var index = m_validFix1TL.IndexOf(Position.SpacerBoltTL.Fix1);
                            if (index == -1)
                                index = PreFixTypIndex(Position.SpacerBoltTL, "L");

                            index = index > m_validFix1TL.Count - 1 ? 0 : index;
                            Position.SpacerBoltTL.Fix1 = m_validFix1TL[index];

                            m_topleftfix1index = index;
                            //fire event not needed here
                        }

                        
                        // Same choice as for Fix1, but for Fix2 against m_validFix2TL.
                        // PreFixTypIndex is again asked for the left side.
                        if (m_validFix2TL != null && m_validFix2TL.Count > 0)
                        {
                            var index = m_validFix2TL.IndexOf(Position.SpacerBoltTL.Fix2);
                            if (index == -1)
                                index = PreFixTypIndex(Position.SpacerBoltTL,"L");

                            index = index > m_validFix2TL.Count - 1 ? 0 : index;
                            Position.SpacerBoltTL.Fix2 = m_validFix2TL[index];

                            m_topleftfix2index = index;
                            //fire event not needed here
                        }


                        // The index notifications are raised once, after both fixing values are
                        // written. Text is recomputed because type, size, LD and fixings may all
                        // have changed.
                        firePropertyChangedEvent("TopLeftFix1_Index");
                        firePropertyChangedEvent("TopLeftFix2_Index");
                        Text = getText();
                        firePropertyChangedEvent("Text");
                        firePropertyChangedEvent("SuctionHintVisTL");
                        firePropertyChangedEvent("SuctionHint");
                        firePropertyChangedEvent("TopLeftLDVis");
                        firePropertyChangedEvent("TopLeftListMVis");
                    }
                    else
                    {
                        //Löschen der Fix1 und Fix2 wenn keine Verankerung vorliegt
                        Position.SpacerBoltTL.LD = "";
                        // Clearing these values is the only data change on this path. Size and fix
                        // lists are not rebuilt. Only visibility, text and hint notifications are
                        // raised, so the view can hide the controls that depend on an anchor.
                        Position.SpacerBoltTL.Fix1 = "";
                        Position.SpacerBoltTL.Fix2 = "";
                        
                        firePropertyChangedEvent("TopLeftListMVis");
                        firePropertyChangedEvent("TopFix1Vis");
                        firePropertyChangedEvent("TopFix2Vis");
                        firePropertyChangedEvent("TopLeftFix1Vis");
                        firePropertyChangedEvent("TopLeftFix2Vis");
                        Text = getText();
                        firePropertyChangedEvent("Text");
                        firePropertyChangedEvent("SuctionHintVisTL");
                        firePropertyChangedEvent("SuctionHint");
                        firePropertyChangedEvent("TopLeftLDVis");
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of TopDSLeft_Index for the top-right bolt. It uses SpacerBoltTR,
        /// m_availabeDSTypeTR, the TR LD and fix lists, and passes "R" to PreFixTypIndex. Changes
        /// made to one side need the same change here.
        /// </summary>
        public int TopDSRight_Index
        {
            get { return m_topDSRight_Index; }
            set
            {
                bool callcalc = false;
                if (!(m_topDSRight_Index == value))
                    callcalc = true;

                m_topDSRight_Index = value;

                // As on the left, an invalid index keeps the old type of SpacerBoltTR.
                if (isValidIndex(value, m_availabeDSTypeTR))
                {
                    Position.SpacerBoltTR.Type = m_availabeDSTypeTR[value];
                    firePropertyChangedEvent("TopDSRight_Index");
                }


                if (callcalc && !callfromcalculated)
                {
                    if (Position.SpacerBoltTR.Type != EHorizontalAnchorType.None)
                    {
                        firePropertyChangedEvent("TopRightM_List");

                        if (CalculationService != null && !callfromcalculated)
                        {
                            // Messages are cleared before the core selects the top-right anchor
                            // and checks it, so only messages for the new type remain.
                            Position.Results.MessageList.Clear();
                            CalculationService.SelectedCalculationCore.selectHorizontalAnchor(Position.SpacerBoltTR);
                            CalculationService.SelectedCalculationCore.CheckSelection();

                            // The LD is read after the core's selection. "LDOnSite" is mapped to
                            // its localized text so it can be found in m_availabeLDTR.
                            var ld = Position.SpacerBoltTR.LD == "LDOnSite" ? GeneralResource.LDOnSite : Position.SpacerBoltTR.LD;
                            //update thread select

                            if (Position.SpacerBoltTR.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltTR.Type == EHorizontalAnchorType.DS13_SL30)
                                TopMRight_Index = TopRightM_List.IndexOf(Position.SpacerBoltTR.Thread);
                            else
                                TopMRight_Index = TopRightM_List.IndexOf(Position.SpacerBoltTR.Name);

                            firePropertyChangedEvent("TopMRight_Index");

                            // The LD list is rebuilt only for DS types up to DS25 and for DSSL30
                            // with a non-empty LD. The index lookup in m_availabeLDTR runs either
                            // way.
                            if ((Position.SpacerBoltTR.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltTR.Type == EHorizontalAnchorType.DS13_SL30) && Position.SpacerBoltTR.LD != "")
                                LDTR_List = InitLDHKZList(Position.SpacerBoltTR);
                                //update LD
                            TopLDRight_Index = m_availabeLDTR.IndexOf(ld);
                        }

                        // Rebuilt even without a calculation service. Both indexes start at -1 so
                        // an empty list leaves no selection.
                        m_validFix1TR = InitFix1List(Position.SpacerBoltTR);
                        m_validFix2TR = InitFix2List(Position.SpacerBoltTR);

                        m_toprightfix1index = -1;
                        m_toprightfix2index = -1;

                        firePropertyChangedEvent("TopRightFix1_List");
                        firePropertyChangedEvent("TopRightFix2_List");
                        firePropertyChangedEvent("TopFix1Vis");
                        firePropertyChangedEvent("TopFix2Vis");
                        firePropertyChangedEvent("TopRightFix1Vis");
                        firePropertyChangedEvent("TopRightFix2Vis");

                        // The current Fix1 is kept when it is still offered. Otherwise the
                        // right-side preferred index is used, and an index past the end becomes 0.
                        if (m_validFix1TR != null && m_validFix1TR.Count > 0)
                        {
                            var index = m_validFix1TR.IndexOf(Position.SpacerBoltTR.Fix1);
                            if (index == -1)
                                index = PreFixTypIndex(Position.SpacerBoltTR, "R");

                            index = index > m_validFix1TR.Count - 1 ? 0 : index;
                            Position.SpacerBoltTR.Fix1 = m_validFix1TR[index];

                            m_toprightfix1index = index;
                            //fire event not needed here
                        }

                        // Same rule for Fix2 on the right side.
                        if (m_validFix2TR != null && m_validFix2TR.Count > 0)
                        {
                            var index = m_validFix2TR.IndexOf(Position.SpacerBoltTR.Fix2);
                            if (index == -1)
                                index = PreFixTypIndex(Position.SpacerBoltTR,"R");

                            index = index > m_validFix2TR.Count - 1 ? 0 : index;
                            Position.SpacerBoltTR.Fix2 = m_validFix2TR[index];

                            m_toprightfix2index = index;
                            //fire event not needed here
                        }

                        firePropertyChangedEvent("TopRightFix1_Index");
                        firePropertyChangedEvent("TopRightFix2_Index");
                        Text = getText();
                        firePropertyChangedEvent("Text");
                        firePropertyChangedEvent("SuctionHintVisTR");
                        firePropertyChangedEvent("SuctionHint");
                        firePropertyChangedEvent("TopRightLDVis");
                        firePropertyChangedEvent("TopRightListMVis");
                    }
                    else
                    {
                        //Löschen der Fix1 und Fix2 wenn keine Verankerung vorliegt
                        Position.SpacerBoltTR.LD = "";
                        Position.SpacerBoltTR.Fix1 = "";
                        Position.SpacerBoltTR.Fix2 = "";
                        
                        firePropertyChangedEvent("TopRightListMVis");
                        firePropertyChangedEvent("TopFix1Vis");
                        firePropertyChangedEvent("TopFix2Vis");
                        firePropertyChangedEvent("TopRightFix1Vis");
                        firePropertyChangedEvent("TopRightFix2Vis");
                        Text = getText();
                        firePropertyChangedEvent("Text");
                        firePropertyChangedEvent("SuctionHintVisTR");
                        firePropertyChangedEvent("SuctionHint");
                        firePropertyChangedEvent("TopRightLDVis");
                    }
                }
            }
        }

        /// <summary>
        /// Built fresh by InitSpacerBoltMList on every read, from the current state of
        /// SpacerBoltTL. Each access inside a setter rebuilds it, and what an index means depends
        /// on the bolt type at the time of reading.
        /// </summary>
        public List<string> TopLeftM_List
        {
            get
            {
                return InitSpacerBoltMList(Position.SpacerBoltTL);
            }
        }

        /// <summary>
        /// The stored index is interpreted by the current type of SpacerBoltTL. HFV, WDK, WDI,
        /// DSSL30 and DS each use their cached list. HKZ and SPV re-read TopLeftM_List. During a
        /// calculation callback only the field is stored.
        /// </summary>
        public int TopMLeft_Index
        {
            get
            {
                return m_topmleftindex;
            }
            set
            {
                // Compared through the getter, which returns the field before it is overwritten on
                // the next line.
                var callcalc = TopMLeft_Index != value;

                m_topmleftindex = value;

                if (!callfromcalculated)
                {
                    if (Position.SpacerBoltTL.Type == EHorizontalAnchorType.HFV)
                    {
                        if (isValidIndex(value, m_availabeHFVKombi))
                        {
                            // For HFV the thread is the five characters starting at offset 4 of
                            // the chosen entry. Each entry must therefore be at least nine
                            // characters long.
                            Position.SpacerBoltTL.Thread = m_availabeHFVKombi[value].Substring(4, 5);
                            firePropertyChangedEvent("TopMLeft_Index");
                        }
                    }

                    
                    else if (Position.SpacerBoltTL.Type == EHorizontalAnchorType.HKZ)
                    {
                        if (isValidIndex(value, TopLeftM_List))
                        {
                            // HKZ entries are split on '-' and need at least five parts. Parts 1
                            // and 2 are joined again as the thread, part 3 is the length in
                            // invariant-culture format, and part 4 is the material. For example,
                            // parts [p0, p1, p2, "120", p4] give thread "p1-p2" and length 120.0.
                            string[] temp = TopLeftM_List[value].Split('-');
                            Position.SpacerBoltTL.Thread = temp[1] + "-" + temp[2];
                            Position.SpacerBoltTL.Length = Double.Parse(temp[3], CultureInfo.InvariantCulture);
                            Position.SpacerBoltTL.Material = temp[4];

                            // Frd is set in kN only for these three values of the second thread
                            // part. Any other value leaves the Frd from the earlier selection in
                            // place.
                            if (temp[2] == "28/15") Position.SpacerBoltTL.Frd[Pointload.kN] = 4.9;
                            else if (temp[2] == "38/17") Position.SpacerBoltTL.Frd[Pointload.kN] = 9.8;
                            else if (temp[2] == "50/30") Position.SpacerBoltTL.Frd[Pointload.kN] = 16.8;
                            firePropertyChangedEvent("TopMLeft_Index");
                        }
                    }
                    else if (Position.SpacerBoltTL.Type == EHorizontalAnchorType.SPV)
                    {
                        if (isValidIndex(value, TopLeftM_List))
                        {
                            string[] temp = TopLeftM_List[value].Split('-');

                            // For SPV, part 1 of the entry is the load group in kN and part 3 is
                            // the material. The thread is cleared. Frd is 1.5 times the load
                            // group, so a load group of 4 kN gives Frd 6 kN.
                            Position.SpacerBoltTL.LoadGroup[Pointload.kN] = Double.Parse(temp[1], CultureInfo.InvariantCulture);

                            Position.SpacerBoltTL.Material = temp[3];
                            Position.SpacerBoltTL.Thread = "";
                            Position.SpacerBoltTL.Frd[Pointload.kN] = Position.SpacerBoltTL.LoadGroup[Pointload.kN] * 1.5;
                            firePropertyChangedEvent("TopMLeft_Index");
                        }
                    }
                    else if (Position.SpacerBoltTL.Type == EHorizontalAnchorType.WDK)
                    {
                        if (isValidIndex(value, m_availabeWDK))
                        {
                            // WDK entries come from m_availabeWDK. Part 2 is the load group and
                            // part 5 is the material, so each entry needs at least six
                            // dash-separated parts. Frd again uses the factor 1.5.
                            string[] temp = m_availabeWDK[value].Split('-');
                            Position.SpacerBoltTL.LoadGroup[Pointload.kN] = Double.Parse(temp[2], CultureInfo.InvariantCulture);

                            Position.SpacerBoltTL.Frd[Pointload.kN] = Position.SpacerBoltTL.LoadGroup[Pointload.kN] * 1.5;
                            Position.SpacerBoltTL.Material = temp[5];
                            Position.SpacerBoltTL.Thread = "";
                            firePropertyChangedEvent("TopMLeft_Index");
                        }
                    }
                    else if (Position.SpacerBoltTL.Type == EHorizontalAnchorType.WDI)
                    {
                        if (isValidIndex(value, m_availabeWDI))
                        {
                            // The text of the WDI entry is not read. Every valid index gives a
                            // load group of 7.0 kN and Frd 10.5 kN, which is 7.0 × 1.5, the same
                            // factor as SPV and WDK. Thread and material are cleared.
                            Position.SpacerBoltTL.LoadGroup[Pointload.kN] = 7.0;

                            Position.SpacerBoltTL.Frd[Pointload.kN] = 10.5;
                            Position.SpacerBoltTL.Thread = "";
                            Position.SpacerBoltTL.Material = "";
                            firePropertyChangedEvent("TopMLeft_Index");
                        }
                    }
                    else if (Position.SpacerBoltTL.Type == EHorizontalAnchorType.DS13_SL30)
                    {
                        if (isValidIndex(value, m_availabeDSThreadSL30))
                        {
                            // For DSSL30 only the thread changes. Length, material and LD are not
                            // touched on this path.
                            Position.SpacerBoltTL.Thread = m_availabeDSThreadSL30[value];
                            firePropertyChangedEvent("TopMLeft_Index");
                        }
                    }
                    else
                    {
                        // Every type not handled above lands here. The index is checked against
                        // m_availabeDSThread.
                        if (isValidIndex(value, m_availabeDSThread))
                        {
                            Position.SpacerBoltTL.Thread = m_availabeDSThread[value];
                            // DS anchors up to DS25 use BSt500. Their length is recalculated
                            // from the new thread before the selection is checked again.
                            Position.SpacerBoltTL.Material = "BSt500";
                            Position.SpacerBoltTL.CalcDSLength();
                            // The selection is checked after CalcDSLength, so the check sees the
                            // length for the new thread.
                            CalculationService.SelectedCalculationCore.CheckSelection();
                            firePropertyChangedEvent("TopMLeft_Index");

                            // Only DS types up to DS25 with an LD get their LD selected again. An
                            // "LDOnSite" LD is not passed to selectLD, so it stays as entered, and
                            // the list index is found through its localized text.
                            if (Position.SpacerBoltTL.Type <= EHorizontalAnchorType.DS25 && Position.SpacerBoltTL.LD != "")
                            {
                                LDTL_List = InitLDHKZList(Position.SpacerBoltTL);
                                if(Position.SpacerBoltTL.LD != "LDOnSite")
                                    CalculationService.SelectedCalculationCore.selectLD(Position.SpacerBoltTL);

                                //update LD
                                TopLDLeft_Index = m_availabeLDTL.IndexOf(Position.SpacerBoltTL.LD == "LDOnSite" ? GeneralResource.LDOnSite : Position.SpacerBoltTL.LD);
                            }
                        }
                    }
                }


                // Fix lists are refreshed after a size change only for DS/DSSL30 bolts that have
                // an LD, and for HKZ and SPV. HFV, WDK and WDI keep their current fixings.
                if(((Position.SpacerBoltTL.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltTL.Type == EHorizontalAnchorType.DS13_SL30) && Position.SpacerBoltTL.LD != "") 
                    || Position.SpacerBoltTL.Type == EHorizontalAnchorType.HKZ
                    || Position.SpacerBoltTL.Type == EHorizontalAnchorType.SPV)
                {
                    if (!callfromcalculated)
                    {
                        m_validFix1TL = InitFix1List(Position.SpacerBoltTL);
                        m_validFix2TL = InitFix2List(Position.SpacerBoltTL);

                        // The reset to -1 means a null or empty fix list leaves no fixing
                        // selected.
                        m_topleftfix1index = -1;
                        m_topleftfix2index = -1;

                        firePropertyChangedEvent("TopLeftFix1_List");
                        firePropertyChangedEvent("TopLeftFix2_List");

                        // Fix1 keeps its value if the rebuilt list still has it. Otherwise the
                        // left preferred index is used, with 0 when that index is past the end.
                        if (m_validFix1TL != null && m_validFix1TL.Count > 0)
                        {
                            var index = m_validFix1TL.IndexOf(Position.SpacerBoltTL.Fix1);
                            if (index == -1)
                                index = PreFixTypIndex(Position.SpacerBoltTL, "L");

                            index = index > m_validFix1TL.Count - 1 ? 0 : index;
                            Position.SpacerBoltTL.Fix1 = m_validFix1TL[index];

                            m_topleftfix1index = index;
                            //fire event not needed here
                        }


                        // Same rule for Fix2.
                        if (m_validFix2TL != null && m_validFix2TL.Count > 0)
                        {
                            var index = m_validFix2TL.IndexOf(Position.SpacerBoltTL.Fix2);
                            if (index == -1)
                                index = PreFixTypIndex(Position.SpacerBoltTL, "L");

                            index = index > m_validFix2TL.Count - 1 ? 0 : index;
                            Position.SpacerBoltTL.Fix2 = m_validFix2TL[index];

                            m_topleftfix2index = index;
                            //fire event not needed here
                        }

                        firePropertyChangedEvent("TopLeftFix1_Index");
                        firePropertyChangedEvent("TopLeftFix2_Index");
                    }
                }


                // Text is recomputed only when the index really changed. Choosing the same size
                // again still rebuilds the fix lists above, but keeps the text.
                if (callcalc && !callfromcalculated)
                {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }

            }
        }

        /// <summary>
        /// Rebuilt on every read from SpacerBoltTR, like TopLeftM_List.
        /// </summary>
        public List<string> TopRightM_List
        {
            get
            {
                return InitSpacerBoltMList(Position.SpacerBoltTR);
            }
        }

        /// <summary>
        /// Mirror of TopMLeft_Index for the top-right bolt. The entries are parsed with the same
        /// rules, and "R" is passed to PreFixTypIndex.
        /// </summary>
        public int TopMRight_Index
        {
            get { return m_topmrightindex; }
            set
            {
                bool callcalc = false;
                // Checked through the getter before the field is overwritten, so callcalc is true
                // only for a real change.
                if (!(TopMRight_Index == value))
                    callcalc = true;

                m_topmrightindex = value;

                if (!callfromcalculated)
                {
                    if (Position.SpacerBoltTR.Type == EHorizontalAnchorType.HFV)
                    {
                        if (isValidIndex(value, m_availabeHFVKombi))
                        {
                            // For HFV the thread is taken from offset 4 with length 5, so each
                            // entry needs nine or more characters.
                            Position.SpacerBoltTR.Thread = m_availabeHFVKombi[value].Substring(4, 5);
                            firePropertyChangedEvent("TopMRight_Index");
                        }
                    }
                    else if (Position.SpacerBoltTR.Type == EHorizontalAnchorType.HKZ)
                    {
                        if (isValidIndex(value, TopRightM_List))
                        {
                            // Same HKZ layout as on the left: thread from parts 1 and 2, length
                            // from part 3, material from part 4.
                            string[] temp = TopRightM_List[value].Split('-');
                            Position.SpacerBoltTR.Thread = temp[1] + "-" + temp[2];
                            Position.SpacerBoltTR.Length = Double.Parse(temp[3], CultureInfo.InvariantCulture);
                            Position.SpacerBoltTR.Material = temp[4];

                            // Only these three thread parts set Frd. Others keep the previous
                            // value.
                            if (temp[2] == "28/15") Position.SpacerBoltTR.Frd[Pointload.kN] = 4.9;
                            else if (temp[2] == "38/17") Position.SpacerBoltTR.Frd[Pointload.kN] = 9.8;
                            else if (temp[2] == "50/30") Position.SpacerBoltTR.Frd[Pointload.kN] = 16.8;
                            firePropertyChangedEvent("TopMRight_Index");
                        }
                    }
                    else if (Position.SpacerBoltTR.Type == EHorizontalAnchorType.SPV)
                    {
                        if (isValidIndex(value, TopRightM_List))
                        {
                            string[] temp = TopRightM_List[value].Split('-');

                            // For SPV, Frd is load group × 1.5. For example, 2 kN gives 3 kN.
                            Position.SpacerBoltTR.LoadGroup[Pointload.kN] = Double.Parse(temp[1], CultureInfo.InvariantCulture);

                            Position.SpacerBoltTR.Material = temp[3];
                            Position.SpacerBoltTR.Thread = "";
                            Position.SpacerBoltTR.Frd[Pointload.kN] = Position.SpacerBoltTR.LoadGroup[Pointload.kN] * 1.5;
                            firePropertyChangedEvent("TopMRight_Index");
                        }
                    }
                    else if (Position.SpacerBoltTR.Type == EHorizontalAnchorType.WDK)
                    {
                        if (isValidIndex(value, m_availabeWDK))
                        {
                            string[] temp = m_availabeWDK[value].Split('-');
                            Position.SpacerBoltTR.LoadGroup[Pointload.kN] = Double.Parse(temp[2], CultureInfo.InvariantCulture);

                            Position.SpacerBoltTR.Frd[Pointload.kN] = Position.SpacerBoltTR.LoadGroup[Pointload.kN] * 1.5;
                            Position.SpacerBoltTR.Material = temp[5];
                            Position.SpacerBoltTR.Thread = "";
                            firePropertyChangedEvent("TopMRight_Index");
                        }
                    }
                    else if (Position.SpacerBoltTR.Type == EHorizontalAnchorType.WDI)
                    {
                        // WDI uses fixed values: 7.0 kN load group and 10.5 kN Frd.
                        if (isValidIndex(value, m_availabeWDI))
                        {
                            Position.SpacerBoltTR.LoadGroup[Pointload.kN] = 7.0;

                            Position.SpacerBoltTR.Frd[Pointload.kN] = 10.5;
                            Position.SpacerBoltTR.Thread = "";
                            Position.SpacerBoltTR.Material = "";
                            firePropertyChangedEvent("TopMRight_Index");
                        }
                    }
                    else if (Position.SpacerBoltTR.Type == EHorizontalAnchorType.DS13_SL30)
                    {
                        if (isValidIndex(value, m_availabeDSThreadSL30))
                        {
                            Position.SpacerBoltTR.Thread = m_availabeDSThreadSL30[value];
                            firePropertyChangedEvent("TopMRight_Index");
                        }
                    }
                    else
                    {
                        if (isValidIndex(value, m_availabeDSThread))
                        {
                            Position.SpacerBoltTR.Thread = m_availabeDSThread[value];
                            Position.SpacerBoltTR.Material = "BSt500";
                            Position.SpacerBoltTR.CalcDSLength();
                            // Checked after the length is recalculated for the new thread.
                            CalculationService.SelectedCalculationCore.CheckSelection();
                            firePropertyChangedEvent("TopMRight_Index");

                            // As on the left, DSSL30 is excluded here. An "LDOnSite" LD is not
                            // sent to selectLD.
                            if (Position.SpacerBoltTR.Type <= EHorizontalAnchorType.DS25 && Position.SpacerBoltTR.LD != "")
                            {
                                LDTR_List = InitLDHKZList(Position.SpacerBoltTR);

                                if (Position.SpacerBoltTR.LD != "LDOnSite")
                                    CalculationService.SelectedCalculationCore.selectLD(Position.SpacerBoltTR);

                                //update LD
                                TopLDRight_Index = m_availabeLDTR.IndexOf(Position.SpacerBoltTR.LD == "LDOnSite" ? GeneralResource.LDOnSite : Position.SpacerBoltTR.LD);
                            }
                        }
                    }
                }


                // Same condition as on the left. HFV, WDK and WDI keep their fixings.
                if (((Position.SpacerBoltTR.Type <= EHorizontalAnchorType.DS25 || Position.SpacerBoltTR.Type == EHorizontalAnchorType.DS13_SL30) && Position.SpacerBoltTR.LD != "") || Position.SpacerBoltTR.Type == EHorizontalAnchorType.HKZ || Position.SpacerBoltTR.Type == EHorizontalAnchorType.SPV)
                {
                    if (!callfromcalculated)
                    {
                        m_validFix1TR = InitFix1List(Position.SpacerBoltTR);
                        m_validFix2TR = InitFix2List(Position.SpacerBoltTR);

                        m_toprightfix1index = -1;
                        m_toprightfix2index = -1;

                        firePropertyChangedEvent("TopRightFix1_List");
                        firePropertyChangedEvent("TopRightFix2_List");

                        // Fix1 is kept when it is still offered. Otherwise the right preferred
                        // index is used, and an index past the end becomes 0.
                        if (m_validFix1TR != null && m_validFix1TR.Count > 0)
                        {
                            var index = m_validFix1TR.IndexOf(Position.SpacerBoltTR.Fix1);
                            if (index == -1)
                                index = PreFixTypIndex(Position.SpacerBoltTR, "R");

                            index = index > m_validFix1TR.Count - 1 ? 0 : index;
                            Position.SpacerBoltTR.Fix1 = m_validFix1TR[index];

                            m_toprightfix1index = index;
                            //fire event not needed here
                        }

                        if (m_validFix2TR != null && m_validFix2TR.Count > 0)
                        {
                            var index = m_validFix2TR.IndexOf(Position.SpacerBoltTR.Fix2);
                            if (index == -1)
                                index = PreFixTypIndex(Position.SpacerBoltTR, "R");

                            index = index > m_validFix2TR.Count - 1 ? 0 : index;
                            Position.SpacerBoltTR.Fix2 = m_validFix2TR[index];

                            m_toprightfix2index = index;
                            //fire event not needed here
                        }

                        firePropertyChangedEvent("TopRightFix1_Index");
                        firePropertyChangedEvent("TopRightFix2_Index");
                    }
                }


                // Text is refreshed only on a real change outside a calculation callback.
                if (callcalc && !callfromcalculated)
                {
                    Text = getText();
                    firePropertyChangedEvent("Text");
                }
            }
        }

        #endregion Top

        #region Bottom

        /// <summary>
        /// Rebuilt on every read, and the field is replaced, so m_availabeDSTypeBL always matches
        /// the list last handed out. On concrete with SL30 the only offer is DSSL30. Otherwise the
        /// DS, SPV, WDI and HKZ types are offered, and None is added only when
        /// plusService is enabled. Any other substrate offers only HFVKombi.
        /// </summary>
        public List<EHorizontalAnchorType> DSBottomLeft_List
        {
            get
            {
                // Each read replaces the field, so the order and number of entries, and with them
                // what an index means, follow IsSL30ToUse and plusService.Enabled at the moment of
                // the last read. On concrete without SL30 and with plusService disabled there are
                // six entries, indexes 0 to 5, and index 3 is SPV. Enabling plusService adds None
                // at index 6.
                if (Position.SpacerBoltBL.Kat == ESuportArt.Beton)
                {
                    m_availabeDSTypeBL = new List<EHorizontalAnchorType>();


                    if (Position.IsSL30ToUse == true)
                    {
                        m_availabeDSTypeBL.Add(EHorizontalAnchorType.DS13_SL30);
                    }
                    else
                    {
                        m_availabeDSTypeBL.Add(EHorizontalAnchorType.DS13);
                        m_availabeDSTypeBL.Add(EHorizontalAnchorType.DS18);
                        m_availabeDSTypeBL.Add(EHorizontalAnchorType.DS25);
                        m_availabeDSTypeBL.Add(EHorizontalAnchorType.SPV);
                        m_availabeDSTypeBL.Add(EHorizontalAnchorType.WDI);
                        m_availabeDSTypeBL.Add(EHorizontalAnchorType.HKZ);
                        if (plusService.Enabled)
                            m_availabeDSTypeBL.Add(EHorizontalAnchorType.None);
                    }

                    return m_availabeDSTypeBL;
                }
                else //ESuportArt.Mauerwerk
                {
                    m_availabeDSTypeBL = new List<EHorizontalAnchorType>();
                    m_availabeDSTypeBL.Add(EHorizontalAnchorType.HFV);

                    return m_availabeDSTypeBL;
                }
            }
        }

        /// <summary>
        /// Same rule for SpacerBoltBR, cached in m_availabeDSTypeBR. Each bottom side is decided by
        /// its own bolt's Kat, so left and right can offer different lists. Only IsSL30ToUse and
        /// plusService are shared.
        /// </summary>
        public List<EHorizontalAnchorType> DSBottomRight_List
        {
            get
            {
                if (Position.SpacerBoltBR.Kat == ESuportArt.Beton)
                {
                    m_availabeDSTypeBR = new List<EHorizontalAnchorType>();

                    // With SL30 in use, a concrete right bolt is offered a single entry. Index 0
                    // is then the only valid selection.
                    if(Position.IsSL30ToUse == true)
                    {
                        m_availabeDSTypeBR.Add(EHorizontalAnchorType.DS13_SL30);
                    }
                    else
                    {
                        m_availabeDSTypeBR.Add(EHorizontalAnchorType.DS13);
                        m_availabeDSTypeBR.Add(EHorizontalAnchorType.DS18);
                        m_availabeDSTypeBR.Add(EHorizontalAnchorType.DS25);
                        m_availabeDSTypeBR.Add(EHorizontalAnchorType.SPV);
                        m_availabeDSTypeBR.Add(EHorizontalAnchorType.WDI);
                        m_availabeDSTypeBR.Add(EHorizontalAnchorType.HKZ);
                        if (plusService.Enabled)
                            m_availabeDSTypeBR.Add(EHorizontalAnchorType.None);
                    }
                    
                    return m_availabeDSTypeBR;
                }
                else  //ESuportArt.Mauerwerk
                {
                    m_availabeDSTypeBR = new List<EHorizontalAnchorType>();
                    m_availabeDSTypeBR.Add(EHorizontalAnchorType.HFV);

                    return m_availabeDSTypeBR;
                }
            }
        }

        #endregion Bottom

    }
}
