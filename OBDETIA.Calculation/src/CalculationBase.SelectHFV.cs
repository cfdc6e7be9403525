/*
 * Picks the fastener combination and design resistance for one spacer bolt, and writes Thread,
 * LoadGroup, Frd and HFV_B back onto the bolt. The largest absolute bolt load is divided by the
 * live load factor and compared with tiered limits. The limits depend on the chosen thread, the
 * slab thickness sb_f, the concrete class and whether the bolt's B part is a vertical type. The
 * resulting Frd is multiplied by the same factor again. Position carries the per-side HFVBL/HFVBR
 * flags, which are read at the start and may be set to "HFVx2" by the plus-service fallback. That
 * flag raises every limit by 1.6 for later calls on the same side. Failures post an error to
 * Position.Results and return false.
 */
using OBDETIA.Contracts;
using SellaVia.Measurement;
using System;
using System.Linq;

namespace OBDETIA.Calculation
{
    internal abstract partial class CalculationBase : System.ComponentModel.INotifyPropertyChanged, ICalculationBase
    {
        /// <summary>
        /// Returns true when a non-zero Frd was found and false after an error message was added.
        /// The bolt is changed in place either way, so callers should read Thread, Frd, LoadGroup
        /// and HFV_B only after this call.
        /// </summary>
        protected Boolean selectHFV(ISpacerBolt SpacerBolt)
        {
            // A side already marked "HFVx2" on Position, for example by the plus-service block
            // further down in an earlier call, makes this bolt count as odd.
            Boolean odd = (SpacerBolt.refPt == EBasePt.Left && Position.HFVBL.Equals("HFVx2")) || (SpacerBolt.refPt == EBasePt.Right && Position.HFVBR.Equals("HFVx2"));
            // Faktor scales both the tier thresholds and the stored Frd. With odd set, a 2.5 tier
            // becomes a 4.0 limit and an Frd of 4.0.
            double Faktor = odd ? 1.6 : 1.0;
            // preferred stays true only when the favourite combination is offered. When false, the
            // 5/3/9 branches may switch to 8/3/4, and a failed table lookup is retried with 8/3/4
            // instead of being reported at once.
            bool preferred = true;
            // IndexOf returns -1 when FavHFV is absent from availabeHFVKombi. An absent favourite
            // sends the bolt through the 5/3/9 table.
            if (availabeHFVKombi.IndexOf(SpacerBolt.FavHFV)==-1)
            {
                SpacerBolt.Thread = "5/3/9"; //Wenn Favorite nicht in der Liste ist, Kombiset 5/3/9
                preferred = false;
            }
            else
                SpacerBolt.Thread = SpacerBolt.FavHFV;
            double dLf = Position.Loads.DeadLoadFactor;
            // Loads are divided by lLf before comparison, and Frd is multiplied by lLf near the
            // end, so the tier tables work on the divided scale.
            double lLf = Position.Loads.LiveLoadFactor;

            // Takes the largest magnitude of the two load cases and the suction load, each divided
            // by lLf. Example: LoadDwd -3.0, LoadDws 2.0, SuctionLoad 4.5 and lLf 1.5 give
            // max(3,2)/1.5 = 2.0 first. Suction then gives 4.5/1.5 = 3.0, so LowerForce becomes
            // 3.0.
            Double LowerForce = Math.Max(Math.Abs(SpacerBolt.LoadDwd[Pointload.kN]), Math.Abs(SpacerBolt.LoadDws[Pointload.kN])) / lLf;//Bemessungswert Querkraft
            if (Math.Abs(SpacerBolt.SuctionLoad[Pointload.kN] / lLf) > LowerForce) LowerForce = Math.Abs(SpacerBolt.SuctionLoad[Pointload.kN] / lLf);


            // VerticalB is fixed here from the incoming HFV_B. Branches that later set HFV_B to
            // "HFV-B-A4" do not change which tiers this call tests.
            double VReduction = 1.0; bool VerticalB = false;
            if (SpacerBolt.HFV_B == "HFV-B-WB" || SpacerBolt.HFV_B == "HFV-B-A4") VerticalB = true;
            // VReduction raises limits for the listed concrete classes; any other class string
            // keeps 1.0. Example: C40/50 gives 1.16, so a 3.2 tier becomes 3.712.
            if (Position.Material.Concrete == "C35/45") VReduction = 1.1;
            else if (Position.Material.Concrete == "C40/50") VReduction = 1.16;
            else if (Position.Material.Concrete == "C45/55") VReduction = 1.22;
            else if (Position.Material.Concrete == "C50/60") VReduction = 1.27;
            SpacerBolt.LD = "";
            double soll_frdH = 0.0;
            // Slab thickness in millimetres selects the band (140, 120, 100 or 80 and up). Below
            // 80 every table branch yields zero.
            double thickness = Position.Geometry.sb_f[Linear.mm];
            // SL30 ignores the favourite and the thickness. Its limits are divided by lLf here. An
            // overload here is reported once and ends the selection, keeping the SL30 thread.
            if (Position.IsSL30ToUse)
            {
                SpacerBolt.Thread = "SL30";
                // Up to 2.7/lLf a single SL30 is used and Frd is 2.7. Up to 4.3/lLf the thread
                // becomes SL30x2 and Frd is 4.3. Both use LoadGroup 2.5. These Frd values are
                // stored as they stand, because the return below comes before the multiplication
                // by lLf.
                if (LowerForce <= 2.7 / lLf)
                {
                    SpacerBolt.LoadGroup[Pointload.kN] = 2.5;
                    SpacerBolt.Frd[Pointload.kN] = 2.7;
                }
                else if (LowerForce <= 4.3 / lLf)
                {
                    SpacerBolt.Thread = "SL30x2";
                    SpacerBolt.LoadGroup[Pointload.kN] = 2.5;
                    SpacerBolt.Frd[Pointload.kN] = 4.3; //Frd = Zulässige Belastung
                }
                else
                    SpacerBolt.Frd[Pointload.kN] = 0;

                // A zero Frd here means LowerForce exceeded 4.3/lLf.
                if (SpacerBolt.Frd[Pointload.kN] == 0)
                {
                    Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.HFV_OVERLOAD, Resources.CalcResource.HFV_OVERLOAD);
                    return false;
                }
                else
                    return true;
            }
            else
            {
                // Each case group is a tier table for its thread. Each tier test compares
                // LowerForce with a limit times Faktor, stores the limit in soll_frdH and sets
                // LoadGroup to 2.5 or 5. A thread that matches no case lands in default with Frd
                // 0.
                switch (SpacerBolt.Thread)
                {
                    case "8/3/4"://global Kombiset=7
                    case "2/3/4"://lokal Kombiset=3
                    case "2/3/8"://lokal Kombiset=5
                    case "2/-/7"://lokal Kombiset=4
                        // This group ignores the concrete class by forcing VReduction to 1.0. That
                        // value also feeds the plus-service limits after the switch.
                        VReduction = 1.0;
                        // Only two tiers exist for this group, independent of thickness above 80.
                        // Example: Faktor 1 and LowerForce 3.0 fail the 2.5 test but pass the 5.0
                        // test, so soll_frdH is 5.0 and LoadGroup is 5.
                        if (thickness >= 80)
                        {
                            if (LowerForce <= 2.5 * Faktor) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if (LowerForce <= 5.0 * Faktor) { soll_frdH = 5.0; SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else soll_frdH = 0;
                        // Frd here is still on the divided scale; the multiplication by lLf
                        // happens after the switch.
                        SpacerBolt.Frd[Pointload.kN] = soll_frdH * Faktor;
                        break;

                    // Every limit and stored value in this group is multiplied by VReduction
                    // without a cap. A vertical B part unlocks an extra, higher tier in each band.
                    case "1/3/9"://global Kombiset=36
                    case "1/3/5"://global Kombiset=37
                        if (thickness >= 140)
                        {
                            // Example: thickness 150, C40/50 (1.16), Faktor 1, LowerForce 3.5. The
                            // first test fails at 2.9 and the second passes at 3.712. A
                            // non-vertical part gets soll_frdH 3.712, and a vertical one gets
                            // 4.4*1.16 = 5.104. Both get LoadGroup 5.
                            if (LowerForce <= 2.5 * VReduction * Faktor) { soll_frdH = 2.5 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if (LowerForce <= 3.2 * VReduction * Faktor) { SpacerBolt.LoadGroup[Pointload.kN] = 5; if (VerticalB) { soll_frdH = 4.4 * VReduction; } else { soll_frdH = 3.2 * VReduction; } }
                            else if ((LowerForce <= 4.4 * VReduction * Faktor) && VerticalB) { soll_frdH = 4.4 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else if (thickness >= 120)
                        {
                            // In this band the first test uses 2.4, but a vertical part is
                            // credited 2.5 for it. Only vertical parts reach the 3.5 tier with
                            // LoadGroup 5.
                            if (LowerForce <= 2.4 * VReduction * Faktor) { SpacerBolt.LoadGroup[Pointload.kN] = 2.5; if (VerticalB) { soll_frdH = 2.5 * VReduction; } else { soll_frdH = 2.4 * VReduction; } }
                            else if ((LowerForce <= 2.5 * VReduction * Faktor) && VerticalB) { soll_frdH = 2.5 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if ((LowerForce <= 3.5 * VReduction * Faktor) && VerticalB) { soll_frdH = 3.5 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else if (thickness >= 100)
                        {
                            if (LowerForce <= 1.7 * VReduction * Faktor) { SpacerBolt.LoadGroup[Pointload.kN] = 2.5; if (VerticalB) { soll_frdH = 2.5 * VReduction; } else { soll_frdH = 1.7 * VReduction; } }
                            else if ((LowerForce <= 2.5 * VReduction * Faktor) && VerticalB) { soll_frdH = 2.5 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if ((LowerForce <= 2.7 * VReduction * Faktor) && VerticalB) { soll_frdH = 2.7 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else if (thickness >= 80)
                        {
                            // In the lowest band a vertical part that passes the 1.0 test is
                            // credited 1.9. This band's other vertical tiers stop at 1.8 and 1.9.
                            if (LowerForce <= 1.0 * VReduction * Faktor) { SpacerBolt.LoadGroup[Pointload.kN] = 2.5; if (VerticalB) { soll_frdH = 1.9 * VReduction; } else { soll_frdH = 1.0 * VReduction; } }
                            else if ((LowerForce <= 1.8 * VReduction * Faktor) && VerticalB) { soll_frdH = 1.8 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if ((LowerForce <= 1.9 * VReduction * Faktor) && VerticalB) { soll_frdH = 1.9 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else soll_frdH = 0;
                        SpacerBolt.Frd[Pointload.kN] = soll_frdH * Faktor;
                        break;

                    // Same band and tier layout as the 1/3/9 group, but each value is capped by
                    // Math.Min at 2.5 for LoadGroup 2.5 and 5.0 for LoadGroup 5. Example: C50/60
                    // (1.27) gives 4.4*1.27 = 5.588, which is capped to 5.0.
                    case "1/3/4"://global Kombiset=8
                    case "1/-/7"://global Kombiset=9
                    case "1/3/8"://global Kombiset=27
                        if (thickness >= 140)
                        {
                            // At 140 mm and more the first tier is a plain 2.5, unaffected by
                            // VReduction.
                            if (LowerForce <= 2.5 * Faktor) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if (LowerForce <= Math.Min(3.2 * VReduction, 5.0) * Faktor) { SpacerBolt.LoadGroup[Pointload.kN] = 5; if (VerticalB) { soll_frdH = Math.Min(4.4 * VReduction, 5.0); } else { soll_frdH = Math.Min(3.2 * VReduction, 5.0); } }
                            else if ((LowerForce <= Math.Min(4.4 * VReduction, 5.0) * Faktor) && VerticalB) { soll_frdH = Math.Min(4.4 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else if (thickness >= 120)
                        {
                            // A vertical part passing the first test gets a flat 2.5 rather than
                            // the capped 2.4*VReduction.
                            if (LowerForce <= Math.Min(2.4 * VReduction, 2.5) * Faktor) { SpacerBolt.LoadGroup[Pointload.kN] = 2.5; if (VerticalB) { soll_frdH = 2.5; } else { soll_frdH = Math.Min(2.4 * VReduction, 2.5); } }
                            else if ((LowerForce <= Math.Min(2.5 * VReduction, 2.5) * Faktor) && VerticalB) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if ((LowerForce <= Math.Min(3.5 * VReduction, 5.0) * Faktor) && VerticalB) { soll_frdH = Math.Min(3.5 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else if (thickness >= 100)
                        {
                            // The second vertical tier compares against a flat 2.5*Faktor rather
                            // than a VReduction-scaled limit.
                            if (LowerForce <= Math.Min(1.7 * VReduction, 2.5) * Faktor) { SpacerBolt.LoadGroup[Pointload.kN] = 2.5; if (VerticalB) { soll_frdH = 2.5; } else { soll_frdH = Math.Min(1.7 * VReduction, 2.5); } }
                            else if ((LowerForce <= 2.5 * Faktor) && VerticalB) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if ((LowerForce <= Math.Min(2.7 * VReduction, 5.0) * Faktor) && VerticalB) { soll_frdH = Math.Min(2.7 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else if (thickness >= 80)
                        {
                            // For a vertical part the first tier is credited min(1.9*VReduction,
                            // 2.5) while the test uses the 1.0 limit.
                            if (LowerForce <= Math.Min(1.0 * VReduction, 2.5) * Faktor) { SpacerBolt.LoadGroup[Pointload.kN] = 2.5; if (VerticalB) { soll_frdH = Math.Min(1.9 * VReduction, 2.5); } else { soll_frdH = Math.Min(1.0 * VReduction, 2.5); } }
                            else if ((LowerForce <= Math.Min(1.8 * VReduction, 2.5) * Faktor) && VerticalB) { soll_frdH = Math.Min(1.8 * VReduction, 2.5); SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if ((LowerForce <= Math.Min(1.9 * VReduction, 5.0) * Faktor) && VerticalB) { soll_frdH = Math.Min(1.9 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else soll_frdH = 0;
                        SpacerBolt.Frd[Pointload.kN] = soll_frdH * Faktor;
                        break;

                    // At 100 and 80 mm a non-vertical part may reach the top tier only by having
                    // HFV_B set to "HFV-B-A4". That value counts as vertical in later calls.
                    case "5/3/4"://global Kombiset=14
                    case "2/3/5"://lokal Kombiset=6
                        if (thickness >= 120)
                        {
                            if (LowerForce <= 2.5 * Faktor) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if (LowerForce <= 5.0) { soll_frdH = 5.0; SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else if (thickness >= 100)
                        {
                            if (VerticalB)
                            {
                                if (LowerForce <= 2.5 * Faktor) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                                else if (LowerForce <= Math.Min(4.5 * VReduction, 5.0) * Faktor) { soll_frdH = Math.Min(4.5 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                                else soll_frdH = 0;
                            }
                            else
                            {
                                // Example: thickness 110, VReduction 1.0, Faktor 1, non-vertical,
                                // LowerForce 3.0. The 2.2 and 2.4 tests fail and the 4.5 test
                                // passes, so soll_frdH is 4.5, LoadGroup is 5 and HFV_B becomes
                                // "HFV-B-A4".
                                if (LowerForce <= Math.Min(2.2 * VReduction, 2.5) * Faktor) { soll_frdH = Math.Min(2.2 * VReduction, 2.5); SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                                else if (LowerForce <= Math.Min(2.4 * VReduction, 5.0) * Faktor) { soll_frdH = Math.Min(2.4 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                                else if (LowerForce <= Math.Min(4.5 * VReduction, 5.0) * Faktor) { soll_frdH = Math.Min(4.5 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; SpacerBolt.HFV_B = "HFV-B-A4"; }
                                else soll_frdH = 0;
                            }
                        }
                        else if (thickness >= 80)
                        {
                            if (VerticalB)
                            {
                                if (LowerForce <= 2.5 * Faktor) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                                else if (LowerForce <= Math.Min(3.7 * VReduction, 5.0) * Faktor) { soll_frdH = Math.Min(3.7 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                                else soll_frdH = 0;
                            }
                            else
                            {
                                // The 80 mm band mirrors the 100 mm band with 1.6, 1.7 and 3.7 as
                                // limits.
                                if (LowerForce <= Math.Min(1.6 * VReduction, 2.5) * Faktor) { soll_frdH = Math.Min(1.6 * VReduction, 2.5); SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                                else if (LowerForce <= Math.Min(1.7 * VReduction, 5.0) * Faktor) { soll_frdH = Math.Min(1.7 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                                else if (LowerForce <= Math.Min(3.7 * VReduction, 5.0) * Faktor) { soll_frdH = Math.Min(3.7 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; SpacerBolt.HFV_B = "HFV-B-A4"; }
                                else soll_frdH = 0;
                            }
                        }
                        else soll_frdH = 0;
                        SpacerBolt.Frd[Pointload.kN] = soll_frdH * Faktor;
                        break;

                    // This is also the table used when the favourite is unavailable. Limits scale
                    // with VReduction without a cap. For a non-preferred bolt whose load exceeds
                    // them, up to 5.0*Faktor, the thread switches to 8/3/4 with flat 5.0 and an
                    // empty HFV_B.
                    case "5/3/9"://global Kombiset=15
                        if (thickness >= 120)
                        {
                            if (LowerForce <= 2.5 * VReduction * Faktor) { soll_frdH = 2.5 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if (LowerForce <= 5.0 * VReduction * Faktor) { soll_frdH = 5.0 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else if (thickness >= 100)
                        {
                            if (VerticalB)
                            {
                                // Example: vertical, VReduction 1.0, Faktor 1, preferred false,
                                // LowerForce 4.5. The 2.5 and 4.1 tests fail and the 5.0 test
                                // passes, so the thread becomes 8/3/4 with soll_frdH 5.0.
                                if (LowerForce <= 2.5 * VReduction * Faktor) { soll_frdH = 2.5 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                                else if (LowerForce <= 4.1 * VReduction * Faktor) { soll_frdH = 4.1 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                                else if ((LowerForce <= 5.0 * Faktor) && !preferred) { soll_frdH = 5.0; SpacerBolt.Thread = "8/3/4"; SpacerBolt.LoadGroup[Pointload.kN] = 5; SpacerBolt.HFV_B = ""; VReduction = 1.0; }
                                else soll_frdH = 0;
                            }
                            else
                            {
                                // Within 2.5*VReduction*Faktor, finer steps apply. Up to 2.2 gives
                                // 2.2 with LoadGroup 2.5, and up to 2.4 gives 2.4 with LoadGroup
                                // 5. Otherwise 2.5 is credited with HFV_B set to "HFV-B-A4".
                                // Example: VReduction 1, Faktor 1, LowerForce 2.3 gives soll_frdH
                                // 2.4 and LoadGroup 5.
                                if (LowerForce <= 2.5 * VReduction * Faktor) { soll_frdH = 2.5 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; if (SpacerBolt.Thread == "5/3/9") { if (LowerForce <= 2.2 * VReduction * Faktor) soll_frdH = 2.2 * VReduction; else if (LowerForce <= 2.4 * VReduction * Faktor) { soll_frdH = 2.4 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; } else if (LowerForce <= 2.5 * VReduction * Faktor) { soll_frdH = 2.5 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; SpacerBolt.HFV_B = "HFV-B-A4"; } else if (LowerForce <= 4.1 * VReduction * Faktor) { soll_frdH = 4.1 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; SpacerBolt.HFV_B = "HFV-B-A4"; } else soll_frdH = 0; } }
                                else
                                {
                                    // Above the 2.5 tier a non-vertical part gets 4.1 by switching
                                    // HFV_B to "HFV-B-A4". A non-preferred bolt may otherwise fall
                                    // back to 8/3/4. The Frd assigned in that fallback is
                                    // overwritten by the assignment after this case.
                                    if (LowerForce <= 4.1 * VReduction * Faktor) { soll_frdH = 4.1 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; SpacerBolt.HFV_B = "HFV-B-A4"; }
                                    else if ((LowerForce <= 5.0 * Faktor) && !preferred) { soll_frdH = 5.0; SpacerBolt.Thread = "8/3/4"; SpacerBolt.LoadGroup[Pointload.kN] = 5; SpacerBolt.Frd[Pointload.kN] = 5.0 * Faktor; SpacerBolt.HFV_B = ""; }
                                    else soll_frdH = 0;
                                }
                            }
                        }
                        else if (thickness >= 80)
                        {
                            // The 80 mm band uses 3.3 as the upper vertical limit instead of 4.1.
                            if (VerticalB)
                            {
                                if (LowerForce <= 2.5 * VReduction * Faktor) { soll_frdH = 2.5 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                                else if (LowerForce <= 3.3 * VReduction * Faktor) { soll_frdH = 3.3 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                                else if ((LowerForce <= 5.0 * Faktor) && !preferred) { soll_frdH = 5.0; SpacerBolt.Thread = "8/3/4"; SpacerBolt.LoadGroup[Pointload.kN] = 5; SpacerBolt.HFV_B = ""; VReduction = 1.0; }
                                else soll_frdH = 0;
                            }
                            else
                            {
                                // Within 1.8*VReduction*Faktor, up to 1.6 gives 1.6 and up to 1.7
                                // gives 1.7 with LoadGroup 5. Otherwise 2.5 is credited with HFV_B
                                // "HFV-B-A4". Example: VReduction 1, Faktor 1, LowerForce 1.75
                                // gives soll_frdH 2.5 and an A4 B part.
                                if (LowerForce <= 1.8 * VReduction * Faktor) { soll_frdH = 1.8 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; if (SpacerBolt.Thread == "5/3/9") { if (LowerForce <= 1.6 * VReduction * Faktor) { soll_frdH = 1.6 * VReduction; } else if (LowerForce <= 1.7 * VReduction * Faktor) { soll_frdH = 1.7 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; } else if (LowerForce <= 2.5 * VReduction * Faktor) { soll_frdH = 2.5 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; SpacerBolt.HFV_B = "HFV-B-A4"; } else if (LowerForce <= 3.3 * VReduction * Faktor) { soll_frdH = 3.3 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; SpacerBolt.HFV_B = "HFV-B-A4"; } else soll_frdH = 0; } }
                                else
                                {
                                    // Every tier here for a non-vertical part switches HFV_B to
                                    // "HFV-B-A4", except the non-preferred 8/3/4 fallback, which
                                    // clears it.
                                    if (LowerForce <= 2.5 * VReduction * Faktor) { soll_frdH = 2.5 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; SpacerBolt.HFV_B = "HFV-B-A4"; }
                                    else if (LowerForce <= 3.3 * VReduction * Faktor) { soll_frdH = 3.3 * VReduction; SpacerBolt.LoadGroup[Pointload.kN] = 5; SpacerBolt.HFV_B = "HFV-B-A4"; }
                                    else if ((LowerForce <= 5.0 * Faktor) && !preferred) { soll_frdH = 5.0; SpacerBolt.Thread = "8/3/4"; SpacerBolt.LoadGroup[Pointload.kN] = 5; SpacerBolt.HFV_B = ""; VReduction = 1.0; }
                                    else soll_frdH = 0;
                                }
                            }
                        }
                        else soll_frdH = 0;
                        SpacerBolt.Frd[Pointload.kN] = soll_frdH * Faktor;
                        break;

                    // At 120 mm and more the tiers are a flat 2.5 and 5.0. In the thinner bands,
                    // values scaled by VReduction are capped by Math.Min, and a non-vertical part
                    // reaches LoadGroup 5 only by switching to "HFV-B-A4".
                    case "2/3/9"://global Kombiset=31 
                    case "8/3/9"://global Kombiset=32
                        if (thickness >= 120)
                        {
                            if (LowerForce <= 2.5 * Faktor) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if (LowerForce <= 5.0 * Faktor) { soll_frdH = 5; SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else if (thickness >= 100)
                        {
                            if (VerticalB)
                            {
                                if (LowerForce <= 2.5 * Faktor) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                                else if (LowerForce <= Math.Min(4.1 * VReduction, 5.0) * Faktor) { soll_frdH = Math.Min(4.1 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                                else soll_frdH = 0;
                            }
                            else
                            {
                                // Unlike the vertical path, passing the second tier here changes
                                // HFV_B to "HFV-B-A4".
                                if (LowerForce <= 2.5 * Faktor) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                                else if (LowerForce <= Math.Min(4.1 * VReduction, 5.0) * Faktor) { soll_frdH = Math.Min(4.1 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; SpacerBolt.HFV_B = "HFV-B-A4"; }
                                else soll_frdH = 0;
                            }
                        }
                        else if (thickness >= 80)
                        {
                            if (VerticalB)
                            {
                                if (LowerForce <= 2.5 * Faktor) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                                else if (LowerForce <= Math.Min(3.3 * VReduction, 5.0) * Faktor) { soll_frdH = Math.Min(3.3 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                                else soll_frdH = 0;
                            }
                            else
                            {
                                // Beyond min(1.8*VReduction, 2.5) a non-vertical part is moved to
                                // "HFV-B-A4" for both remaining tiers.
                                if (LowerForce <= Math.Min(1.8 * VReduction, 2.5) * Faktor) { soll_frdH = Math.Min(1.8 * VReduction, 2.5); SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                                else
                                {
                                    if (LowerForce <= 2.5 * Faktor) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; SpacerBolt.HFV_B = "HFV-B-A4"; }
                                    else if (LowerForce <= Math.Min(3.3 * VReduction, 5.0) * Faktor) { soll_frdH = Math.Min(3.3 * VReduction, 5.0); SpacerBolt.LoadGroup[Pointload.kN] = 5; SpacerBolt.HFV_B = "HFV-B-A4"; }
                                    else soll_frdH = 0;
                                }
                            }
                        }
                        else soll_frdH = 0;
                        SpacerBolt.Frd[Pointload.kN] = soll_frdH * Faktor;
                        break;
                    // soll_frdH stays 0 for an unlisted thread, so the plus-service check below
                    // can still apply.
                    default:
                        SpacerBolt.Frd[Pointload.kN] = 0;
                        break;
                }
                // The plus-service fallback runs only when plusService is enabled, this side is
                // not yet "HFVx2" and the slab is at least 80 mm.
                if (plusService.Enabled && !odd && thickness >= 80)
                {
                    // The fallback applies only when the table gave no value, up to
                    // 5*VReduction*1.6 (8.0 with VReduction 1.0).
                    if (soll_frdH <= 0 && LowerForce <= 5.0 * VReduction * 1.6)
                    {
                        // Example: VReduction 1.0 and LowerForce 4.5 exceed 2.5*1.6 = 4.0, so
                        // LoadGroup is 5 and Frd is 8.0. A LowerForce of 3.0 would give LoadGroup
                        // 2.5 and Frd 4.0.
                        SpacerBolt.LoadGroup[Pointload.kN] = LowerForce <= 2.5 * VReduction * 1.6 ? 2.5 : 5;
                        SpacerBolt.Frd[Pointload.kN] = LowerForce <= 2.5 * VReduction * 1.6 ? 2.5 * VReduction * 1.6 : 5 * VReduction * 1.6;
                        // Marking the side changes Position, so later calls for bolts on this side
                        // compute odd as true, use Faktor 1.6 and skip this block.
                        if (SpacerBolt.refPt == EBasePt.Left) Position.HFVBL = "HFVx2";
                        else if (SpacerBolt.refPt == EBasePt.Right) Position.HFVBR = "HFVx2";

                    }
                }

                // These four threads, including 8/3/4 reached through a 5/3/9 fallback, always
                // leave with an empty HFV_B.
                if ((SpacerBolt.Thread == "8/3/4") || (SpacerBolt.Thread == "2/3/4") || (SpacerBolt.Thread == "2/-/7") || (SpacerBolt.Thread == "2/3/8"))
                    SpacerBolt.HFV_B = "";//global Kombiset=716 und lokan Kombiset=4 und lokan Kombiset=3 und lokan Kombiset=5
            }
            // Returns Frd to the load scale. Example: Frd 5.0 with lLf 1.5 becomes 7.5.
            SpacerBolt.Frd[Pointload.kN] *= lLf;

            // A zero Frd means neither the table nor the plus-service fallback found a tier.
            if (SpacerBolt.Frd[Pointload.kN] == 0)
            {
                // A preferred favourite is not replaced; the failure is reported and the method
                // returns false below.
                if (preferred)
                    Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.HFV_PREFERREDFAILED, Resources.CalcResource.HFV_PREFERREDFAILED);
                else
                {
                    if (!preferred)
                    {
                        // The retry uses the 8/3/4 tiers, flat 2.5 and 5.0 times Faktor, with
                        // VReduction reset to 1.0.
                        SpacerBolt.Thread = "8/3/4"; //Wenn Favorite nicht in der Liste ist, Kombiset 8/3/4
                        SpacerBolt.HFV_B = "";
                        VReduction = 1.0;
                        // Thickness below 80 mm gives zero here as well, so the retry cannot
                        // succeed on thin slabs.
                        if (thickness >= 80)
                        {
                            if (LowerForce <= 2.5 * Faktor) { soll_frdH = 2.5; SpacerBolt.LoadGroup[Pointload.kN] = 2.5; }
                            else if (LowerForce <= 5.0 * Faktor) { soll_frdH = 5.0; SpacerBolt.LoadGroup[Pointload.kN] = 5; }
                            else soll_frdH = 0;
                        }
                        else soll_frdH = 0;

                        // This block sets LoadGroup, Frd and possibly the side flag, but Frd is
                        // assigned again right after it.
                        if (plusService.Enabled && !odd && thickness >= 80)
                        {
                            if (soll_frdH <= 0 && LowerForce <= 5 * VReduction * 1.6)
                            {
                                SpacerBolt.LoadGroup[Pointload.kN] = LowerForce <= 2.5 * VReduction * 1.6 ? 2.5 : 5;
                                SpacerBolt.Frd[Pointload.kN] = LowerForce <= 2.5 * VReduction * 1.6 ? 2.5 * VReduction * 1.6 : 5 * VReduction * 1.6;
                                if (SpacerBolt.refPt == EBasePt.Left) Position.HFVBL = "HFVx2";
                                else if (SpacerBolt.refPt == EBasePt.Right) Position.HFVBR = "HFVx2";

                            }
                        }

                        // Frd is rebuilt from soll_frdH, then multiplied by lLf. Example:
                        // soll_frdH 5.0, Faktor 1 and lLf 1.35 give 6.75.
                        SpacerBolt.Frd[Pointload.kN] = soll_frdH * Faktor;
                        SpacerBolt.Frd[Pointload.kN] *= lLf;
                    }

                    // A retry that still yields zero is reported as an overload. A non-zero result
                    // returns true with the thread set to 8/3/4.
                    if (SpacerBolt.Frd[Pointload.kN] == 0)
                        Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.HFV_OVERLOAD, Resources.CalcResource.HFV_OVERLOAD);
                    else
                        return true;


                }
                // Reached after either error message; the bolt keeps whatever thread and values
                // were last written.
                return false;
            }



            // Reached only by a non-SL30 selection whose Frd is non-zero after the multiplication
            // by lLf.
            return true;
        }
    }
}
