/*
 * Builds the option lists behind the spacer bolt selection and saves the drawing canvas as a PNG.
 * Choice lists come from the bolt's Type. SPV and HKZ items are filtered by the hole width
 * Position.Geometry.sb_b and a load. LD items are filtered by suction load, thread and cavity.
 * Fixing lists are keyed by the chosen LD, by Thread or by LoadGroup. The methods share Position,
 * the m_availabeSPV and m_availabeHKZ fields and PlusServiceEnabled, which adds extra lengths. The
 * fixing lists read Spacerbolt.LD, so their LD-specific entries only appear once LD holds a value
 * like those InitLDHKZList produces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using DrawToolsLib;
using OBDETIA.Calculation;
using OBDETIA.Contracts;
using OBDETIA.Services;
using OBDETIA.Windows.Commands;
using SellaVia.Common;
using SellaVia.Measurement;
using SellaVia.SoftReg;
using OBDETIA.ViewModel.Resources;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using System.Linq;
using JetBrains.Annotations;
using GeoLib;

namespace OBDETIA.ViewModel
{
    public partial class AnchorSelectionViewModel : ResultViewModelBase, IView,
                                            ICalculationClearedListener, ICalculationServiceListener, IServiceListener, ICalculationCalculatedListener, ICalculationStartedListener
    {
        /// <summary>
        /// Builds the choice list for one spacer bolt from its Type. DS13, DS18, DS25, WDK and WDI
        /// copy their m_availabe* lists. HFV, HKZ and SPV are worked out below. Any type not tested
        /// here yields an empty list, never null, and callers receive a fresh list rather than the
        /// field it copied from.
        /// </summary>
        private List<string> InitSpacerBoltMList(ISpacerBolt Spacerbolt)
        {
            List<string> strList = new List<string>();
            if (Spacerbolt.Type == EHorizontalAnchorType.MUnten)
            {
                // MUnten stands outside the else-if chain that follows, but it matches none of
                // those types, so its list ends up holding only "12".
                strList.Add("12");
            }
            if (Spacerbolt.Type == EHorizontalAnchorType.DS13)
            {
                strList.AddRange(m_availabeDSThread);
            }
            else if (Spacerbolt.Type == EHorizontalAnchorType.DS18)
            {
                strList.AddRange(m_availabeDSThread18);
            }
            else if (Spacerbolt.Type == EHorizontalAnchorType.DS25)
            {
                strList.AddRange(m_availabeDSThread25);
            }
            else if (Spacerbolt.Type == EHorizontalAnchorType.HFV)
            {
                // With IsSL30ToUse set, the two SL30 entries replace the HFV lists entirely.
                // Otherwise the BR variant list is used only when Spacerbolt is
                // Position.SpacerBoltBR, and every other bolt gets the general HFV list.
                if (Position.IsSL30ToUse)
                {
                    strList.Add("HFV-SL30");
                    strList.Add("2 x HFV-SL30");
                }
                else
                    strList.AddRange(Spacerbolt == Position.SpacerBoltBR ? m_availabeHFVKombiBR : m_availabeHFVKombi);
            }
            else if (Spacerbolt.Type == EHorizontalAnchorType.HKZ)
            {
                // The Type was already checked, so InitHKZList and InitSPVList cannot take their
                // null return on this path; AddRange would throw on null.
                strList.AddRange(InitHKZList(Spacerbolt));
            }
            else if (Spacerbolt.Type == EHorizontalAnchorType.SPV)
            {
                strList.AddRange(InitSPVList(Spacerbolt));
            }
            else if (Spacerbolt.Type == EHorizontalAnchorType.WDK)
            {
                strList.AddRange(m_availabeWDK);
            }
            else if (Spacerbolt.Type == EHorizontalAnchorType.WDI)
            {
                strList.AddRange(m_availabeWDI);
            }

            return strList;
        }

        /// <summary>
        /// Lists the SPV items whose hole range contains the hole width and whose load limit covers
        /// the governing load. It returns null for any non-SPV bolt.
        /// </summary>
        private List<string> InitSPVList(ISpacerBolt Spacerbolt)
        {
            if (Spacerbolt.Type != EHorizontalAnchorType.SPV)
                return null;
            // Each call replaces m_availabeSPV, so the field always holds the result for the last
            // bolt passed in.
            m_availabeSPV = new List<string>();

            // The hole width comes from the position's geometry rather than the bolt, so every
            // bolt of the position sees the same value. The load is the larger of LoadDwd, taken
            // with its sign, and the absolute value of LoadDws.
            double hole = Position.Geometry.sb_b[Linear.mm];
            double fDwd = System.Math.Max(Spacerbolt.LoadDwd[Pointload.kN], System.Math.Abs(Spacerbolt.LoadDws[Pointload.kN]));
            // The hole windows overlap: 90–110, 105–135, 125–155 and so on. A width such as 130 mm
            // therefore falls in both the 120 and the 140 window. With fDwd 8 that gives 7.0-120,
            // 10.0-120, 7.0-140 and 10.0-140. Widths under 90 or over 215 give an empty list.
            if (hole >= 90 && hole <= 110)
            {
                // The load tests are cumulative rather than exclusive. Up to 7.0 kN all three
                // capacities are listed, up to 9.8 kN only the 7.0 and 10.0 variants, up to 14.0
                // kN only 10.0, and above that none.
                if (fDwd <= 7.0)
                    m_availabeSPV.Add("SPV-5.0-100-A4");
                if (fDwd <= 9.8)
                    m_availabeSPV.Add("SPV-7.0-100-A4");
                if (fDwd <= 14.0)
                    m_availabeSPV.Add("SPV-10.0-100-A4");
            }
            if (hole >= 105 && hole <= 135)
            {
                if (fDwd <= 7.0)
                    m_availabeSPV.Add("SPV-5.0-120-A4");
                if (fDwd <= 9.8)
                    m_availabeSPV.Add("SPV-7.0-120-A4");
                if (fDwd <= 14.0)
                    m_availabeSPV.Add("SPV-10.0-120-A4");
            }
            if (hole >= 125 && hole <= 155)
            {
                if (fDwd <= 7.0)
                    m_availabeSPV.Add("SPV-5.0-140-A4");
                if (fDwd <= 9.8)
                    m_availabeSPV.Add("SPV-7.0-140-A4");
                if (fDwd <= 14.0)
                    m_availabeSPV.Add("SPV-10.0-140-A4");
            }
            if (hole >= 145 && hole <= 175)
            {
                if (fDwd <= 7.0)
                    m_availabeSPV.Add("SPV-5.0-160-A4");
                if (fDwd <= 9.8)
                    m_availabeSPV.Add("SPV-7.0-160-A4");
                if (fDwd <= 14.0)
                    m_availabeSPV.Add("SPV-10.0-160-A4");
            }
            if (hole >= 165 && hole <= 195)
            {
                if (fDwd <= 7.0)
                    m_availabeSPV.Add("SPV-5.0-180-A4");
                if (fDwd <= 9.8)
                    m_availabeSPV.Add("SPV-7.0-180-A4");
                if (fDwd <= 14.0)
                    m_availabeSPV.Add("SPV-10.0-180-A4");
            }
            if (hole >= 185 && hole <= 215)
            {
                if (fDwd <= 7.0)
                    m_availabeSPV.Add("SPV-5.0-200-A4");
                if (fDwd <= 9.8)
                    m_availabeSPV.Add("SPV-7.0-200-A4");
                if (fDwd <= 14.0)
                    m_availabeSPV.Add("SPV-10.0-200-A4");
            }
            return m_availabeSPV;
        }

        /// <summary>
        /// Lists the HKZ items for the position's hole width, grouped into three profile tiers by
        /// load limit. It returns null for any non-HKZ bolt.
        /// </summary>
        private List<string> InitHKZList(ISpacerBolt Spacerbolt)
        {
            if (Spacerbolt.Type != EHorizontalAnchorType.HKZ)
                return null;
            // Replaced on every call, like m_availabeSPV, so the field mirrors the most recent HKZ
            // result.
            m_availabeHKZ = new List<string>();

            // Hole width and load are derived exactly as in InitSPVList.
            double hole = Position.Geometry.sb_b[Linear.mm];
            double fDwd = Math.Max(Spacerbolt.LoadDwd[Pointload.kN], Math.Abs(Spacerbolt.LoadDws[Pointload.kN]));
            // The tiers add up: a low load qualifies for all three profiles. Example: hole 60 mm
            // with fDwd 3 gives 28/15-100, 28/15-125, 38/17-125, 38/17-150, 50/30-200 and
            // 50/30-225, in that order.
            if (fDwd <= 4.9)
            {
                // Each window is 40 mm wide and advances by 25 mm. A width inside a tier's covered
                // span therefore matches one or two lengths; 40 mm matches the 75 and the 100.
                if (hole >= 5 && hole <= 45)
                {
                    m_availabeHKZ.Add("HKZ-GF-28/15-75-A4");
                }
                if (hole >= 30 && hole <= 70)
                {
                    m_availabeHKZ.Add("HKZ-GF-28/15-100-A4");
                }
                if (hole >= 55 && hole <= 95)
                {
                    m_availabeHKZ.Add("HKZ-GF-28/15-125-A4");
                }
                if (hole >= 80 && hole <= 120)
                {
                    m_availabeHKZ.Add("HKZ-GF-28/15-150-A4");
                }
                if (hole >= 105 && hole <= 145)
                {
                    m_availabeHKZ.Add("HKZ-GF-28/15-175-A4");
                }
            }
            // The 38/17 tier reaches up to 195 mm; its three longest items use the GU prefix
            // instead of GF.
            if (fDwd <= 9.8)
            {
                if (hole >= 5 && hole <= 45)
                {
                    m_availabeHKZ.Add("HKZ-GF-38/17-100-A4");
                }
                if (hole >= 30 && hole <= 70)
                {
                    m_availabeHKZ.Add("HKZ-GF-38/17-125-A4");
                }
                if (hole >= 55 && hole <= 95)
                {
                    m_availabeHKZ.Add("HKZ-GF-38/17-150-A4");
                }
                if (hole >= 80 && hole <= 120)
                {
                    m_availabeHKZ.Add("HKZ-GF-38/17-175-A4");
                }
                if (hole >= 105 && hole <= 145)
                {
                    m_availabeHKZ.Add("HKZ-GU-38/17-200-A4");
                }
                if (hole >= 130 && hole <= 170)
                {
                    m_availabeHKZ.Add("HKZ-GU-38/17-225-A4");
                }
                if (hole >= 155 && hole <= 195)
                {
                    m_availabeHKZ.Add("HKZ-GU-38/17-250-A4");
                }
            }
            // The 50/30 tier begins at 30 mm, so holes under 30 mm get nothing from it. Holes over
            // 195 mm, or a load above 16.8 kN, leave the whole list empty.
            if (fDwd <= 16.8)
            {
                if (hole >= 30 && hole <= 70)
                {
                    m_availabeHKZ.Add("HKZ-GU-50/30-200-A4");
                }
                if (hole >= 55 && hole <= 95)
                {
                    m_availabeHKZ.Add("HKZ-GU-50/30-225-A4");
                }
                if (hole >= 80 && hole <= 120)
                {
                    m_availabeHKZ.Add("HKZ-GU-50/30-250-A4");
                }
                if (hole >= 105 && hole <= 145)
                {
                    m_availabeHKZ.Add("HKZ-GU-50/30-275-A4");
                }
                if (hole >= 130 && hole <= 170)
                {
                    m_availabeHKZ.Add("HKZ-GU-50/30-300-A4");
                }
            }
            return m_availabeHKZ;
        }
        /// <summary>
        /// Builds the LD choices for DS-type and MUnten bolts. The plain LD, LD-A and HKZ items are
        /// filtered by absolute suction load, numeric thread, hole width and cavity. As a side
        /// effect it may fill in Spacerbolt.Cavity.
        /// </summary>
        private List<string> InitLDHKZList(ISpacerBolt Spacerbolt)
        {
            // Relies on the enum's declaration order: types declared after DS25 are rejected
            // unless they are MUnten. A null bolt also yields null rather than an empty list.
            if (Spacerbolt == null || Spacerbolt.Type > EHorizontalAnchorType.DS25 && !(Spacerbolt.Type == EHorizontalAnchorType.MUnten))
                return null;
            List<string> ldList = new List<string>();

            // The on-site entry always comes first, so a non-null result is never empty.
            ldList.Add(GeneralResource.LDOnSite);

            double thread = 10;
            // Thread is read as a number so that it can be compared with the 12, 16 and 20 limits
            // below.
            double.TryParse(Spacerbolt.Thread, out thread);

            if (Spacerbolt.Type == EHorizontalAnchorType.DS13 ||
                Spacerbolt.Type == EHorizontalAnchorType.MUnten)
            {
                // This check uses sb_b in centimetres, whereas the HKZ code uses millimetres. An
                // MUnten bolt in a hole under 10 cm is offered only the on-site option.
                if (Spacerbolt.Type == EHorizontalAnchorType.MUnten && Position.Geometry.sb_b[Linear.cm] < 10)
                    return ldList;
                // Example: suction −4 kN with thread 12 gives |−4| = 4. That misses LD-2.0 but
                // adds LD-3.5 and LD-6.0.
                if (Math.Abs(Spacerbolt.SuctionLoad[Pointload.kN]) <= 3 && thread <= 16)
                    ldList.Add("LD-2.0");
                if (Math.Abs(Spacerbolt.SuctionLoad[Pointload.kN]) <= 5.25 && thread <= 16)
                    ldList.Add("LD-3.5");
                if (Math.Abs(Spacerbolt.SuctionLoad[Pointload.kN]) <= 9 && thread <= 16)
                    ldList.Add("LD-6.0");
                // MUnten bolts with sb_b from 10 up to 12 cm stop after the plain LD items and
                // never reach the LD-A or cavity steps.
                if (Spacerbolt.Type == EHorizontalAnchorType.MUnten && Position.Geometry.sb_b[Linear.cm] < 12)
                    return ldList;
                // The 16 and 20 LD-A variants exclude MUnten, so MUnten can only receive the -12
                // variants. Continuing the example for DS13: 4 kN with thread 12 adds LD-A-3.5-12,
                // -16 and -20, then LD-A-6.0-16 and -20.
                if (Math.Abs(Spacerbolt.SuctionLoad[Pointload.kN]) <= 2.7)
                {
                    if (thread <= 12)
                        ldList.Add("LD-A-1.8-12");
                    if (thread <= 16 && Spacerbolt.Type != EHorizontalAnchorType.MUnten)
                        ldList.Add("LD-A-1.8-16");
                }
                if (Math.Abs(Spacerbolt.SuctionLoad[Pointload.kN]) <= 5.25)
                {
                    if (thread <= 12)
                        ldList.Add("LD-A-3.5-12");
                    if (thread <= 16 && Spacerbolt.Type != EHorizontalAnchorType.MUnten)
                        ldList.Add("LD-A-3.5-16");
                    if (thread <= 20 && Spacerbolt.Type != EHorizontalAnchorType.MUnten)
                        ldList.Add("LD-A-3.5-20");
                }
                if (Math.Abs(Spacerbolt.SuctionLoad[Pointload.kN]) <= 9)
                {
                    if (thread <= 16 && Spacerbolt.Type != EHorizontalAnchorType.MUnten)
                        ldList.Add("LD-A-6.0-16");
                    if (thread <= 20 && Spacerbolt.Type != EHorizontalAnchorType.MUnten)
                        ldList.Add("LD-A-6.0-20");
                }
            }
            // This writes back into the bolt, so a missing cavity becomes the hole width in mm. It
            // happens for DS13, DS18, DS25 and for MUnten that got this far.
            if (Spacerbolt.Cavity <= 0)
                Spacerbolt.Cavity = Position.Geometry.sb_b[Linear.mm];

            // MUnten gets no HKZ items; only DS types continue to the HKZ suggestions.
            if (Spacerbolt.Type == EHorizontalAnchorType.MUnten)
                return ldList;

            // Snaps the cavity to a 25 mm grid using Math.Round's default round-half-to-even, so
            // 62.5 / 25 = 2.5 rounds to 2, giving 50. Example: a cavity of 80 gives 3.2, which
            // rounds to 3, giving 75.
            double nHoleCentreSpacing = Math.Round(Spacerbolt.Cavity / 25) * 25;
            if (Math.Abs(Spacerbolt.SuctionLoad[Pointload.kN]) <= 4.9)
            {
                // The 28/15 suggestion sits 50 mm above the snapped cavity. With 75 that is 125,
                // which is at most 250 and at most 225, so both HKZ-28/15-125-A4 and
                // HKZ-28/15-150-A4 are added.
                nHoleCentreSpacing = nHoleCentreSpacing + 50;
                if (nHoleCentreSpacing <= 250)
                {
                    // The {0:0} format prints the spacing without decimals. The result begins with
                    // "HKZ-28/15", which is the 9-character prefix the fixing lists compare
                    // against.
                    ldList.Add(string.Format("HKZ-28/15-{0:0}-A4", nHoleCentreSpacing));

                    if (nHoleCentreSpacing <= 225)
                        ldList.Add(string.Format("HKZ-28/15-{0:0}-A4", nHoleCentreSpacing + 25));
                }
            }
            // The spacing is reset here so that the 38/17 offset starts from the snapped cavity,
            // not from the value already raised for 28/15.
            nHoleCentreSpacing = Math.Round(Spacerbolt.Cavity / 25) * 25;
            if (Math.Abs(Spacerbolt.SuctionLoad[Pointload.kN]) <= 9.8)
            {
                // The 38/17 suggestion sits 75 mm above the snapped cavity. With 75 that is 150,
                // giving HKZ-38/17-150-A4 and HKZ-38/17-175-A4.
                nHoleCentreSpacing = nHoleCentreSpacing + 75;
                if (nHoleCentreSpacing <= 300)
                {
                    ldList.Add(string.Format("HKZ-38/17-{0:0}-A4", nHoleCentreSpacing));

                    if (nHoleCentreSpacing <= 275)
                        ldList.Add(string.Format("HKZ-38/17-{0:0}-A4", nHoleCentreSpacing + 25));
                }
            }
            return ldList;
        }

        /// <summary>
        /// Lists the fixing bodies without screws. Only DS13, DS18, DS25, HKZ and SPV bolts can get
        /// entries; any other type gets an empty list.
        /// </summary>
        private List<string> InitFix1List(ISpacerBolt Spacerbolt)
        {
            List<string> fixType1List = new List<string>();

            if (Spacerbolt.Type != EHorizontalAnchorType.DS13 &&
                Spacerbolt.Type != EHorizontalAnchorType.DS18 &&
                Spacerbolt.Type != EHorizontalAnchorType.DS25 &&
                Spacerbolt.Type != EHorizontalAnchorType.HKZ &&
                Spacerbolt.Type != EHorizontalAnchorType.SPV)
                return fixType1List;

            // This branch is tested first. A DS-range bolt whose LD starts with "HKZ" is matched
            // on LD's first nine characters, the form InitLDHKZList writes. Its fixing therefore
            // follows the chosen HKZ profile rather than the bolt type.
            if (Spacerbolt.Type <= EHorizontalAnchorType.DS25 && (Spacerbolt.LD.Length > 3) && Spacerbolt.LD.Substring(0, 3) == "HKZ")
            {
                if (Spacerbolt.LD.Substring(0, 9) == "HKZ-28/15")
                {
                    fixType1List.Add("HTA-CE 28/15-200-D4");
                    // The 200-length item is added before the PlusServiceEnabled extras, so it
                    // stays first whether or not the extras are shown.
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 28/15-100-D4");
                        fixType1List.Add("HTA-CE 28/15-150-D4");
                        fixType1List.Add("HTA-CE 28/15-250-D4");
                    }

                }
                else if (Spacerbolt.LD.Substring(0, 9) == "HKZ-38/17")
                {
                    fixType1List.Add("HTA-CE 38/17-200-D4");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 38/17-100-D4");
                        fixType1List.Add("HTA-CE 38/17-150-D4");
                        fixType1List.Add("HTA-CE 38/17-250-D4");
                    }
                }
                else if (Spacerbolt.LD.Substring(0, 9) == "HKZ-50/30")
                {
                    fixType1List.Add("HTA-CE 49/30-200-D4");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 49/30-150-A4");
                        fixType1List.Add("HTA-CE 49/30-250-A4");
                    }
                }
            }
            else if (Spacerbolt.Type == EHorizontalAnchorType.HKZ)
            {
                // An HKZ-type bolt is matched on the five characters of Thread from index 3. The
                // Length > 7 guard ensures at least eight characters, so Substring(3, 5) stays in
                // range. Thread values without a known profile there give an empty list.
                if (Spacerbolt.Thread.Length > (7) && Spacerbolt.Thread.Substring(3, 5) == "28/15")
                {
                    fixType1List.Add("HTA-CE 28/15-200-D4");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 28/15-100-D4");
                        fixType1List.Add("HTA-CE 28/15-150-D4");
                        fixType1List.Add("HTA-CE 28/15-250-D4");
                    }
                }
                else if (Spacerbolt.Thread.Length > (7) && Spacerbolt.Thread.Substring(3, 5) == "38/17")
                {
                    fixType1List.Add("HTA-CE 38/17-200-D4");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 38/17-100-D4");
                        fixType1List.Add("HTA-CE 38/17-150-D4");
                        fixType1List.Add("HTA-CE 38/17-250-D4");
                    }
                }
                else if (Spacerbolt.Thread.Length > (7) && Spacerbolt.Thread.Substring(3, 5) == "50/30")
                {
                    fixType1List.Add("HTA-CE 49/30-200-D4");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 49/30-150-A4");
                        fixType1List.Add("HTA-CE 49/30-250-A4");
                    }
                }
            }
            else if (Spacerbolt.Type == EHorizontalAnchorType.SPV)
            {
                // LoadGroup is compared for exact equality in kN. Groups 5 and 7 share the 38/17
                // items and group 10 maps to 49/30; any other value leaves the list empty.
                if (Spacerbolt.LoadGroup[Pointload.kN] == 5)
                {
                    fixType1List.Add("HTA-CE 38/17-200-D4");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 38/17-100-D4");
                        fixType1List.Add("HTA-CE 38/17-150-D4");
                        fixType1List.Add("HTA-CE 38/17-250-D4");
                    }
                }
                else if (Spacerbolt.LoadGroup[Pointload.kN] == 7)
                {
                    fixType1List.Add("HTA-CE 38/17-200-D4");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 38/17-100-D4");
                        fixType1List.Add("HTA-CE 38/17-150-D4");
                        fixType1List.Add("HTA-CE 38/17-250-D4");
                    }
                }
                else if (Spacerbolt.LoadGroup[Pointload.kN] == 10)
                {
                    fixType1List.Add("HTA-CE 49/30-200-D4");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 49/30-150-A4");
                        fixType1List.Add("HTA-CE 49/30-250-A4");
                    }
                }
            }

            return fixType1List;
        }

        /// <summary>
        /// Same decision order as InitFix1List, but each HTA-CE item carries its HS screw, and
        /// anchor items follow it. This method also accepts MUnten and adds a branch keyed by the
        /// exact LD strings InitLDHKZList produces.
        /// </summary>
        private List<string> InitFix2List(ISpacerBolt Spacerbolt)
        {
            List<string> fixType1List = new List<string>();

            if (Spacerbolt.Type != EHorizontalAnchorType.DS13 &&
                Spacerbolt.Type != EHorizontalAnchorType.MUnten &&
                Spacerbolt.Type != EHorizontalAnchorType.DS18 &&
                Spacerbolt.Type != EHorizontalAnchorType.DS25 &&
                Spacerbolt.Type != EHorizontalAnchorType.HKZ &&
                Spacerbolt.Type != EHorizontalAnchorType.SPV)
                return fixType1List;

            // Because the HKZ-LD branch comes first, a DS13 bolt with an HKZ LD never reaches the
            // LD-string branch further down.
            if (Spacerbolt.Type <= EHorizontalAnchorType.DS25 && (Spacerbolt.LD.Length > 3) && (Spacerbolt.LD.Substring(0, 3)) == "HKZ")
            {
                if (Spacerbolt.LD.Substring(0, 9) == "HKZ-28/15")
                {
                    fixType1List.Add("HTA-CE 28/15-200-D4 + HS 28/15 M10x30-A4-70");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 28/15-100-D4 + HS 28/15 M10x30-A4-70");
                        fixType1List.Add("HTA-CE 28/15-150-D4 + HS 28/15 M10x30-A4-70");
                        fixType1List.Add("HTA-CE 28/15-250-D4 + HS 28/15 M10x30-A4-70");
                    }
                    // The two HB anchor items are appended after all HTA-CE items, including the
                    // PlusServiceEnabled ones.
                    fixType1List.Add("HB-BZ-10-10-30/90-A4");
                    fixType1List.Add("HB-VMZ-A 60 M10-20/95-A4");
                }
                else if (Spacerbolt.LD.Substring(0, 9) == "HKZ-38/17")
                {
                    fixType1List.Add("HTA-CE 38/17-200-D4 + HS 38/17 M12x40-A4-70");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 38/17-100-D4 + HS 38/17 M12x40-A4-70");
                        fixType1List.Add("HTA-CE 38/17-150-D4 + HS 38/17 M12x40-A4-70");
                        fixType1List.Add("HTA-CE 38/17-250-D4 + HS 38/17 M12x40-A4-70");
                    }
                    fixType1List.Add("HB-BZ-12-15-35/110-A4");
                    fixType1List.Add("HB-VMZ-A 80 M12-10/110-A4");
                }
                else if (Spacerbolt.LD.Substring(0, 9) == "HKZ-50/30")
                {
                    fixType1List.Add("HTA-CE 49/30-200-D4 + HS 50/30 M16x50-A4-50");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 49/30-150-A4 + HS 50/30 M16x50-A4-50");
                        fixType1List.Add("HTA-CE 49/30-250-A4 + HS 50/30 M16x50-A4-50");
                    }

                    fixType1List.Add("HB-BZ-16-25-45/145-A4");
                    fixType1List.Add("HB-VMZ-A 125 M16-30/180-A4");
                }
            }
            else if (Spacerbolt.Type == EHorizontalAnchorType.HKZ)
            {
                if (Spacerbolt.Thread.Length > (7) && Spacerbolt.Thread.Substring(3, 5) == "28/15")
                {
                    fixType1List.Add("HTA-CE 28/15-200-D4 + HS 28/15 M10x30-A4-70");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 28/15-100-D4 + HS 28/15 M10x30-A4-70");
                        fixType1List.Add("HTA-CE 28/15-150-D4 + HS 28/15 M10x30-A4-70");
                        fixType1List.Add("HTA-CE 28/15-250-D4 + HS 28/15 M10x30-A4-70");
                    }
                    fixType1List.Add("HB-BZ-10-10-30/90-A4");
                    fixType1List.Add("HB-VMZ-A 60 M10-20/95-A4");
                }
                else if (Spacerbolt.Thread.Length > (7) && Spacerbolt.Thread.Substring(3, 5) == "38/17")
                {
                    fixType1List.Add("HTA-CE 38/17-200-D4 + HS 38/17 M12x40-A4-70");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 38/17-100-D4 + HS 38/17 M12x40-A4-70");
                        fixType1List.Add("HTA-CE 38/17-150-D4 + HS 38/17 M12x40-A4-70");
                        fixType1List.Add("HTA-CE 38/17-250-D4 + HS 38/17 M12x40-A4-70");
                    }
                    fixType1List.Add("HB-BZ-12-15-35/110-A4");
                    fixType1List.Add("HB-VMZ-A 80 M12-10/110-A4");
                }
                else if (Spacerbolt.Thread.Length > (7) && Spacerbolt.Thread.Substring(3, 5) == "50/30")
                {
                    fixType1List.Add("HTA-CE 49/30-200-D4 + HS 50/30 M16x50-A4-50");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 49/30-150-A4 + HS 50/30 M16x50-A4-50");
                        fixType1List.Add("HTA-CE 49/30-250-A4 + HS 50/30 M16x50-A4-50");
                    }
                    fixType1List.Add("HB-BZ-16-25-45/145-A4");
                    fixType1List.Add("HB-VMZ-A 125 M16-30/180-A4");
                }
            }
            else if ((Spacerbolt.Type == EHorizontalAnchorType.DS13 || Spacerbolt.Type == EHorizontalAnchorType.MUnten) && Spacerbolt.LD != "")
            {
                // This branch is reached only for DS13 or MUnten with a non-empty LD. The on-site
                // text, or any LD not matched below, leaves the list empty.
                if (Spacerbolt.LD == "LD-2.0")
                {
                    // LD-2.0 offers both the 28/15 and 38/17 profiles with the same M10x50 screw
                    // length. The LD-A-1.8 variants below use M10x60 on 38/17.
                    fixType1List.Add("HTA-CE 28/15-200-D4 + HS 28/15 M10x50-A4-70");
                    fixType1List.Add("HTA-CE 38/17-200-D4 + HS 38/17 M10x50-A4-70");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 28/15-100-D4 + HS 28/15 M10x50-A4-70");
                        fixType1List.Add("HTA-CE 28/15-150-D4 + HS 28/15 M10x50-A4-70");
                        fixType1List.Add("HTA-CE 28/15-250-D4 + HS 28/15 M10x50-A4-70");
                        fixType1List.Add("HTA-CE 38/17-100-D4 + HS 38/17 M10x50-A4-70");
                        fixType1List.Add("HTA-CE 38/17-150-D4 + HS 38/17 M10x50-A4-70");
                        fixType1List.Add("HTA-CE 38/17-250-D4 + HS 38/17 M10x50-A4-70");
                    }
                    fixType1List.Add("HB-BZ-10-50-70/130-A4");
                    fixType1List.Add("HB-VMZ-A 60 M10-60/135-A4");
                }
                else if (Spacerbolt.LD == "LD-A-1.8-12" || Spacerbolt.LD == "LD-A-1.8-16")
                {
                    fixType1List.Add("HTA-CE 28/15-200-D4 + HS 28/15 M10x50-A4-70");
                    fixType1List.Add("HTA-CE 38/17-200-D4 + HS 38/17 M10x60-A4-70");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 28/15-100-D4 + HS 28/15 M10x50-A4-70");
                        fixType1List.Add("HTA-CE 28/15-150-D4 + HS 28/15 M10x50-A4-70");
                        fixType1List.Add("HTA-CE 28/15-250-D4 + HS 28/15 M10x50-A4-70");
                        fixType1List.Add("HTA-CE 38/17-100-D4 + HS 38/17 M10x60-A4-70");
                        fixType1List.Add("HTA-CE 38/17-150-D4 + HS 38/17 M10x60-A4-70");
                        fixType1List.Add("HTA-CE 38/17-250-D4 + HS 38/17 M10x60-A4-70");
                    }
                    fixType1List.Add("HB-BZ-10-50-70/130-A4");
                    fixType1List.Add("HB-VMZ-A 60 M10-60/135-A4");
                }
                else if (Spacerbolt.LD == "LD-3.5")
                {
                    fixType1List.Add("HTA-CE 38/17-200-D4 + HS 38/17 M12x50-A4-70");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 38/17-100-D4 + HS 38/17 M12x50-A4-70");
                        fixType1List.Add("HTA-CE 38/17-150-D4 + HS 38/17 M12x50-A4-70");
                        fixType1List.Add("HTA-CE 38/17-250-D4 + HS 38/17 M12x50-A4-70");
                    }

                    fixType1List.Add("HB-BZ-12-50-70/145-A4");
                    fixType1List.Add("HB-VMZ-A 80 M12-50/150-A4");
                }
                else if (Spacerbolt.LD == "LD-A-3.5-12" || Spacerbolt.LD == "LD-A-3.5-16" || Spacerbolt.LD == "LD-A-3.5-20")
                {
                    // All three LD-A-3.5 thread variants share one list; only the screw length
                    // differs from plain LD-3.5, M12x80 against M12x50.
                    fixType1List.Add("HTA-CE 38/17-200-D4 + HS 38/17 M12x80-A4-70");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 38/17-100-D4 + HS 38/17 M12x80-A4-70");
                        fixType1List.Add("HTA-CE 38/17-150-D4 + HS 38/17 M12x80-A4-70");
                        fixType1List.Add("HTA-CE 38/17-250-D4 + HS 38/17 M12x80-A4-70");
                    }

                    fixType1List.Add("HB-BZ-12-50-70/145-A4");
                    fixType1List.Add("HB-VMZ-A 80 M12-50/150-A4");
                }
                else if (Spacerbolt.LD == "LD-6.0")
                {
                    // Both 6.0 branches end with a single HB-BZ anchor and no HB-VMZ item.
                    fixType1List.Add("HTA-CE 49/30-200-D4 + HS 50/30 M16x60-A4-50");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 49/30-150-A4 + HS 50/30 M16x60-A4-50");
                        fixType1List.Add("HTA-CE 49/30-250-A4 + HS 50/30 M16x60-A4-50");
                    }
                    fixType1List.Add("HB-BZ-16-65-85/185-A4");
                }
                else if (Spacerbolt.LD == "LD-A-6.0-16" || Spacerbolt.LD == "LD-A-6.0-20")
                {
                    // Only the LD-A-6.0 branch also offers the 54/33 profile, with the same M16x80
                    // screw.
                    fixType1List.Add("HTA-CE 49/30-200-D4 + HS 50/30 M16x80-A4-50");
                    fixType1List.Add("HTA-CE 54/33-200-A4 + HS 50/30 M16x80-A4-50");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 49/30-150-A4 + HS 50/30 M16x80-A4-50");
                        fixType1List.Add("HTA-CE 49/30-250-A4 + HS 50/30 M16x80-A4-50");
                        fixType1List.Add("HTA-CE 54/33-150-A4 + HS 50/30 M16x80-A4-50");
                        fixType1List.Add("HTA-CE 54/33-250-A4 + HS 50/30 M16x80-A4-50");
                    }
                    fixType1List.Add("HB-BZ-16-65-85/185-A4");
                }
            }
            else if (Spacerbolt.Type == EHorizontalAnchorType.SPV)
            {
                // The SPV branch matches InitFix1List, with no screw or anchor items added.
                if (Spacerbolt.LoadGroup[Pointload.kN] == 5)
                {
                    fixType1List.Add("HTA-CE 38/17-200-D4");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 38/17-100-D4");
                        fixType1List.Add("HTA-CE 38/17-150-D4");
                        fixType1List.Add("HTA-CE 38/17-250-D4");
                    }
                }
                else if (Spacerbolt.LoadGroup[Pointload.kN] == 7)
                {
                    fixType1List.Add("HTA-CE 38/17-200-D4");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 38/17-100-D4");
                        fixType1List.Add("HTA-CE 38/17-150-D4");
                        fixType1List.Add("HTA-CE 38/17-250-D4");
                    }

                }
                else if (Spacerbolt.LoadGroup[Pointload.kN] == 10)
                {
                    fixType1List.Add("HTA-CE 49/30-200-D4");
                    if (PlusServiceEnabled)
                    {
                        fixType1List.Add("HTA-CE 49/30-150-A4");
                        fixType1List.Add("HTA-CE 49/30-250-A4");
                    }
                }
            }

            return fixType1List;
        }

        /// <summary>
        /// Gives the fixing-type index to preselect for one side: the anchor's stored fixingType,
        /// or 0 where no fixing choice applies.
        /// </summary>
        public int PreFixTypIndex(ISpacerBolt Spacerbolt, [NotNull] string side)
        {
            int fixTypIndex = 0;
            // Only "R" selects the right anchor; any other string, including "L", reads the left
            // anchor.
            if (side == "R")
                fixTypIndex = (int)Position.FPAnchorR.fixingType;
            else
                fixTypIndex = (int)Position.FPAnchorL.fixingType;
            // Returns 0 for types declared after DS25 other than MUnten, or for an empty LD. HKZ
            // bolts are exempt from both tests and always fall through to the stored index.
            if (((Spacerbolt.Type > EHorizontalAnchorType.DS25 &&
                Spacerbolt.Type != EHorizontalAnchorType.MUnten) ||
               Spacerbolt.LD == "") && Spacerbolt.Type != EHorizontalAnchorType.HKZ)
            {
                return 0;
            }
            // Stored indices above 2 fall back to 0, so the result is limited to the first three
            // fixing types.
            return fixTypIndex > 2 ? 0 : fixTypIndex;
        }


        /// <summary>
        /// Renders ViewController's drawing canvas into a fixed 550 × 350 PNG at the given path,
        /// then puts the canvas zoom back.
        /// </summary>
        public void ExportToPng([NotNull] string path)
        {
            if (path == null) return;

            Canvas surface = ViewController.drawingCanvas;

            // Temporarily remove the LayoutTransform so the image will be the original size
            Transform savedLayoutTransform = surface.LayoutTransform;
            surface.LayoutTransform = null; // Clear the LayoutTransform property

            // Get the size of the surface and re-measure/lay it out
            Size size = new Size(550, 350);
            // The fixed size ignores the canvas's real size, so content beyond 550 × 350 is cut
            // off. Measure and Arrange must run before Render, or the bitmap would still show the
            // old layout.
            surface.Measure(size);
            surface.Arrange(new Rect(size));

            // Create a render bitmap and push the surface to it
            RenderTargetBitmap renderBitmap =
                  new RenderTargetBitmap((int)size.Width,
                        (int)size.Height, 96,
                        96, PixelFormats.Pbgra32);
            // At 96 DPI one WPF unit equals one pixel, so the image is exactly 550 × 350 pixels,
            // with premultiplied alpha.
            renderBitmap.Render(surface);

            // Save the bitmap to the file
            using (FileStream outStream = new FileStream(path, FileMode.Create))
            {
                // FileMode.Create replaces any existing file at the path; the encoder writes the
                // single rendered frame.
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(renderBitmap));
                encoder.Save(outStream);
            }

            // Finally restore the original/saved LayoutTransform
            surface.LayoutTransform = savedLayoutTransform;
        }
    }
}
