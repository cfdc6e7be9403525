/*
 * Computes the vertical forces on a left and a right anchor by treating the position as a beam on
 * two supports. The moments of the factored self-weight and of each nonzero vertical load are
 * taken about the right anchor to give the left reaction, and the right reaction is the remainder.
 * The split is done once for all loads together and once per load. Those results fill a
 * load-combination list and two force lists whose entries line up by index. From the per-load
 * shares it derives a governing and a minimum force per side, sizes both anchors through getAlpha,
 * aligns their load groups and checks them with CalculateZopt. Warnings go to the results, and
 * false is returned if either side fails.
 */
using OBDETIA.Contracts;
using OBDETIA.Project;
using SellaVia.Z88;
using SellaVia.Measurement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace OBDETIA.Calculation
{
  /// <summary>
  /// Base class for calculation
  /// </summary>
  abstract partial class CalculationBase : INotifyPropertyChanged, ICalculationBase
  {
    #region internal methods

    /// <summary>
    /// Calculation of anchor forces
    /// </summary>
    /// <returns>true if calculation succeeded</returns>
    public bool CalculateAnchorForces()
    {
      try
      {
        // Because its x is subtracted from the length, L is the right anchor's position measured
        // from the left edge, and l is the left anchor's position from that same edge. For
        // example, a length of 1000 mm with both x values at 100 mm gives L = 900 and l = 100, a
        // lever arm of 800 mm.
        double L = Position.Geometry.sb_l[Linear.mm] - Position.FPAnchorR.x[Linear.mm];
        double l = Position.FPAnchorL.x[Linear.mm];

        double gamma_d = Position.Loads.DeadLoadFactor;
        double gamma_l = Position.Loads.LiveLoadFactor;

        // The factored self-weight starts both the total and the moment sum about the right
        // anchor. For example, 1000 N with a factor of 1.35 at gravityX 500 gives sum = (500 -
        // 900) * 1350 = -540000 Nmm.
        totalFv[Pointload.N] = Position.Loads.Weight.Fd[Pointload.N] * gamma_d;
        double sum = (gravityX[Linear.mm] - L) * Position.Loads.Weight.Fd[Pointload.N] * gamma_d;
        double gamma = 1.0;
        for (int i = 0; i < Position.Loads.VerticalLoads.Count; i++)
        {
          // Zero loads are skipped here and in both loops below, so every list gets exactly one
          // entry per nonzero load and their indexes stay aligned.
          if (Position.Loads.VerticalLoads[i].Fd[Pointload.N] != 0.0)
          {
            // Each variable load carries its own partial factor instead of the live-load factor
            // read above.
            gamma = Position.Loads.VerticalLoads[i].Gamma;
            totalFv[Pointload.N] += Position.Loads.VerticalLoads[i].Fd[Pointload.N] * gamma;
            double x_i = Position.Loads.VerticalLoads[i].x[Linear.mm];
            if (Position.Loads.VerticalLoads[i].refPt == EBasePt.TopRight ||
              Position.Loads.VerticalLoads[i].refPt == EBasePt.BottomRight)
            {
              // Loads referenced to the top-right or bottom-right corner are measured from the right
              // edge, so they are mirrored onto the axis from the left edge that the other positions use.
              x_i = Position.Geometry.sb_l[Linear.mm] - x_i;
            }
            sum += Position.Loads.VerticalLoads[i].Fd[Pointload.N] * (x_i - L) * gamma;
          }
        }
        // Moment balance about the right anchor gives the left reaction, and the right one is the
        // remainder. In the example, 540000 / 800 = 675 N on the left and 1350 - 675 = 675 N on
        // the right. L - l must not be zero.
        Position.FPAnchorL.LoadFv[Pointload.N] = -sum / (L - l);
        Position.FPAnchorR.LoadFv[Pointload.N] = totalFv[Pointload.N] - Position.FPAnchorL.LoadFv[Pointload.N];
        // The combined totals are read in kN now, before LoadFv is overwritten further down, and
        // are stored later as the G+Zv entries.
        double LCminV = Position.FPAnchorL.LoadFv[Pointload.kN];
        double minV = Position.FPAnchorR.LoadFv[Pointload.kN];

        //Ergebnisstruktur der Lagerkraft-Lastkombinationen belegen
        Position.Results.OBDETIALoadCombiList.Clear();
        string combiDescr = "1";
        List<int> index = new List<int>();
        index.Add(1);
        int nOGD = 0;
        // G is number 1 and each nonzero load gets the next number from 2. These are followed by
        // G+Zv, whose description chains all the numbers (for example "1+2+3" for two loads), then
        // min Fv and max Fv. With n loads the list has n + 4 entries.
        Position.Results.OBDETIALoadCombiList.Add(new LoadCombination("G", 1, "1", new List<int>() {
          1
        }));
        for (int i = 0; i < Position.Loads.VerticalLoads.Count; i++)
        {
          if (Position.Loads.VerticalLoads[i].Fd[Pointload.N] != 0.0)
          {
            Position.Results.OBDETIALoadCombiList.Add(new LoadCombination(string.Format("v{0}", i + 1), nOGD + 2, (nOGD + 2).ToString(), new List<int>() {
              nOGD + 2
            }));
            index.Add(nOGD + 2);
            combiDescr = combiDescr + "+" + (nOGD + 2).ToString();
            nOGD++;
          }
        }
        Position.Results.OBDETIALoadCombiList.Add(new LoadCombination("G+Zv", 1, combiDescr, index));
        Position.Results.OBDETIALoadCombiList.Add(new LoadCombination("min Fv", nOGD + 3, "min Fv", new List<int>() {
          1
        }));
        Position.Results.OBDETIALoadCombiList.Add(new LoadCombination("max Fv", nOGD + 2, "max Fv", new List<int>() {
          1
        }));

        // Both force lists are rebuilt in the combination order: gravity only, one share per load,
        // combined totals, minimum force and governing force.
        Position.Results.FPAnchorForcesL.Clear();
        Position.Results.FPAnchorForcesR.Clear();

        // This is the same lever rule as above but with the self-weight alone, giving the gravity
        // entry at index 0 of each list.
        double gravity_n = Position.Loads.Weight.Fd[Pointload.N] * gamma_d;
        double sum_n = (gravityX[Linear.mm] - L) * gravity_n;
        double minV_n = -sum_n / (L - l);
        IMeasurementProperty<Pointload> LCmin_n = new MeasurementProperty<Pointload>("loadFv");
        LCmin_n[Pointload.N] = minV_n;
        Position.Results.FPAnchorForcesL.Add(LCmin_n);
        IMeasurementProperty<Pointload> minV_n2 = new MeasurementProperty<Pointload>("loadFv");
        minV_n2[Pointload.N] = gravity_n - minV_n;
        Position.Results.FPAnchorForcesR.Add(minV_n2);
        // Each load is split on its own with the same rule. Because the split is linear, the
        // gravity entry plus all per-load shares add up to the combined totals.
        for (int i = 0; i < Position.Loads.VerticalLoads.Count; i++)
        {
          if (Position.Loads.VerticalLoads[i].Fd[Pointload.N] != 0.0)
          {
            gamma = Position.Loads.VerticalLoads[i].Gamma;
            double loadFv_n = Position.Loads.VerticalLoads[i].Fd[Pointload.N] * gamma;
            double x_i = Position.Loads.VerticalLoads[i].x[Linear.mm];
            if (Position.Loads.VerticalLoads[i].refPt == EBasePt.TopRight ||
              Position.Loads.VerticalLoads[i].refPt == EBasePt.BottomRight)
            {
              x_i = Position.Geometry.sb_l[Linear.mm] - x_i;
            }
            double sum_i = Position.Loads.VerticalLoads[i].Fd[Pointload.N] * (x_i - L) * gamma;
            double minV_i = -sum_i / (L - l);
            IMeasurementProperty<Pointload> LCminV_i = new MeasurementProperty<Pointload>("loadFv");
            LCminV_i[Pointload.N] = minV_i;
            Position.Results.FPAnchorForcesL.Add(LCminV_i);
            IMeasurementProperty<Pointload> minV2 = new MeasurementProperty<Pointload>("loadFv");
            minV2[Pointload.N] = loadFv_n - minV_i;
            Position.Results.FPAnchorForcesR.Add(minV2);
          }
        }
        IMeasurementProperty<Pointload> LCG = new MeasurementProperty<Pointload>("loadFv");
        LCG[Pointload.kN] = LCminV;
        IMeasurementProperty<Pointload> G = new MeasurementProperty<Pointload>("loadFv");
        G[Pointload.kN] = minV;
        Position.Results.FPAnchorForcesL.Add(LCG);
        Position.Results.FPAnchorForcesR.Add(G);

        //minimale G-Lagerkraft, #A017 ohne Sicherheitsfaktor 
        double LCminV_g = LCmin_n[Pointload.kN] >= 0.0 ? LCmin_n[Pointload.kN] : LCmin_n[Pointload.kN] / gamma_d;
        double LCminV_l = LCmin_n[Pointload.kN] < 0.0 ? LCmin_n[Pointload.kN] : LCmin_n[Pointload.kN] / gamma_d;
        double minV_g = minV_n2[Pointload.kN] >= 0.0 ? minV_n2[Pointload.kN] : minV_n2[Pointload.kN] / gamma_d;
        double minV_l = minV_n2[Pointload.kN] < 0.0 ? minV_n2[Pointload.kN] : minV_n2[Pointload.kN] / gamma_d;

        // Count - 3 equals n + 1, so only the per-load shares at indexes 1 to n are visited.
        // Positive shares are added to _g and negative ones to _l, so _g becomes the largest and
        // _l the smallest force per side. In the example, a left share of -0.2 kN lowers _l to
        // 0.3.
        for (int i = 1; i < Position.Results.OBDETIALoadCombiList.Count - 3; i++)
        {
          if (Position.Results.FPAnchorForcesL[i][Pointload.kN] >= 0.0)
            LCminV_g += Position.Results.FPAnchorForcesL[i][Pointload.kN];
          else
            LCminV_l += Position.Results.FPAnchorForcesL[i][Pointload.kN];
          if (Position.Results.FPAnchorForcesR[i][Pointload.kN] >= 0.0)
            minV_g += Position.Results.FPAnchorForcesR[i][Pointload.kN];
          else
            minV_l += Position.Results.FPAnchorForcesR[i][Pointload.kN];

        }
        //  minimale Lagerkraft aus Verkehr: #A018
        IMeasurementProperty<Pointload> minVk_LC = new MeasurementProperty<Pointload>("Fv,d,min");
        minVk_LC[Pointload.kN] = LCminV_l;
        IMeasurementProperty<Pointload> minVk = new MeasurementProperty<Pointload>("Fv,d,min");
        minVk[Pointload.kN] = minV_l;
        Position.Results.FPAnchorForcesL.Add(minVk_LC);
        Position.Results.FPAnchorForcesR.Add(minVk);

        //  Maßgebende Lagerlasten:
        Position.FPAnchorL.LoadFv[Pointload.kN] = LCminV_g;
        Position.FPAnchorR.LoadFv[Pointload.kN] = minV_g;
        Position.Results.FPAnchorForcesL.Add(Position.FPAnchorL.LoadFv);
        Position.Results.FPAnchorForcesR.Add(Position.FPAnchorR.LoadFv);

        //notwendige Hohlraumtiefe berechnen
        double max_minV_g = Math.Max(LCminV_g, minV_g);

        // The cavity available to each anchor is taken from the position's sb_b dimension in mm.
        Position.FPAnchorL.Cavity = Position.Geometry.sb_b[Linear.mm];
        // Unless either anchor has a special length, both are checked against the common maximum.
        // An SL30 anchor is still checked with its own force. Afterwards LoadFv is set back to the
        // side's own force.
        if (!Position.FPAnchorL.IsSpecialLength && !Position.FPAnchorR.IsSpecialLength)
          Position.FPAnchorL.LoadFv[Pointload.kN] = max_minV_g;
        if (Position.FPAnchorL.IsTypeSL30)
          Position.FPAnchorL.LoadFv[Pointload.kN] = LCminV_g;
        bool result_L = getAlpha(Position.FPAnchorL);
        Position.FPAnchorL.LoadFv[Pointload.kN] = LCminV_g;

        Position.FPAnchorR.Cavity = Position.Geometry.sb_b[Linear.mm];
        if (!Position.FPAnchorL.IsSpecialLength && !Position.FPAnchorR.IsSpecialLength)
          Position.FPAnchorR.LoadFv[Pointload.kN] = max_minV_g;
        if (Position.FPAnchorR.IsTypeSL30)
          Position.FPAnchorR.LoadFv[Pointload.kN] = minV_g;
        bool result_R = getAlpha(Position.FPAnchorR);
        Position.FPAnchorR.LoadFv[Pointload.kN] = minV_g;

        if (result_L && result_R)
        {
          // When both anchors fit, the lower load group is raised to the higher one and getAlpha
          // is rerun for that side, so both anchors end with the same load group.
          if (Position.FPAnchorL.LoadGroup[Pointload.kN] > Position.FPAnchorR.LoadGroup[Pointload.kN])
          {
            Position.FPAnchorR.LoadGroup[Pointload.kN] = Position.FPAnchorL.LoadGroup[Pointload.kN];
            result_R = getAlpha(Position.FPAnchorR);
          }
          else if (Position.FPAnchorL.LoadGroup[Pointload.kN] < Position.FPAnchorR.LoadGroup[Pointload.kN])
          {
            Position.FPAnchorL.LoadGroup[Pointload.kN] = Position.FPAnchorR.LoadGroup[Pointload.kN];
            result_L = getAlpha(Position.FPAnchorL);
          }
        }
        if (!result_L)
        {
          // The force limit in kN scales with gamma_d and depends on the anchor type. For SL30 it
          // is also scaled by FactorK.
          double maxF_n = (Position.FPAnchorL.OBDETIA_type == EAnchorType.HiLoad420 || Position.FPAnchorL.OBDETIA_type == EAnchorType.HiLoad600) ?
            34.0 * gamma_d : 56.0 * gamma_d;
          if (Position.FPAnchorL.IsTypeSL30)
            maxF_n = 5.0 * gamma_d * Position.FPAnchorL.FactorK;

          // Above the limit, the failure is reported as overload. Otherwise the load group did not
          // fit the cavity, which is reported with the cavity divided by 10. In both cases the
          // load group is cleared to 0.
          if (Position.FPAnchorL.LoadFv[Pointload.kN] > maxF_n)
          {
            // The SL30-specific overload text is used only while the force still lies within 5 *
            // gamma_d.
            if (Position.FPAnchorL.IsTypeSL30 && Position.FPAnchorL.LoadFv[Pointload.kN] <= 5.0 * gamma_d)
              Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_OVERLOAD, string.Format(Resources.CalcResource.OBDETIA_OVERLOAD_SL30, Resources.CalcResource.LeftAnchor, Position.FPAnchorL.LoadFv[Pointload.kN]));
            else
              Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_OVERLOAD, string.Format(Resources.CalcResource.OBDETIA_OVERLOAD, Resources.CalcResource.LeftAnchor, Position.FPAnchorL.LoadFv[Pointload.kN]));
            Position.FPAnchorL.LoadGroup[Pointload.kN] = 0.0;
          }
          else
          {
            Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.INVALIDCAVITYLG, string.Format(Resources.CalcResource.INVALIDCAVITYLG, Resources.CalcResource.LeftAnchor, Position.FPAnchorL.OBDETIA_type.ToString(), Position.FPAnchorL.LoadFv[Pointload.kN], Position.FPAnchorL.LoadGroup[Pointload.kN], Position.FPAnchorL.Cavity / 10.0));
            Position.FPAnchorL.LoadGroup[Pointload.kN] = 0.0;
          }
        }
        if (!result_R)
        {
          double maxF_n = (Position.FPAnchorR.OBDETIA_type == EAnchorType.HiLoad420 || Position.FPAnchorR.OBDETIA_type == EAnchorType.HiLoad600) ?
            34.0 * gamma_d : 56.0 * gamma_d;
          if (Position.FPAnchorR.IsTypeSL30)
            maxF_n = 5.0 * gamma_d * Position.FPAnchorR.FactorK;

          if (Position.FPAnchorR.LoadFv[Pointload.kN] > maxF_n)
          {
            if (Position.FPAnchorR.IsTypeSL30 && Position.FPAnchorR.LoadFv[Pointload.kN] <= 5.0 * gamma_d)
              Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_OVERLOAD, string.Format(Resources.CalcResource.OBDETIA_OVERLOAD_SL30, Resources.CalcResource.RightAnchor, Position.FPAnchorR.LoadFv[Pointload.kN]));
            else
              Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_OVERLOAD, string.Format(Resources.CalcResource.OBDETIA_OVERLOAD, Resources.CalcResource.RightAnchor, Position.FPAnchorR.LoadFv[Pointload.kN]));
            Position.FPAnchorR.LoadGroup[Pointload.kN] = 0.0;
          }
          else
          {
            Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.INVALIDCAVITYLG, string.Format(Resources.CalcResource.INVALIDCAVITYLG, Resources.CalcResource.RightAnchor, Position.FPAnchorR.OBDETIA_type.ToString(), Position.FPAnchorR.LoadFv[Pointload.kN], Position.FPAnchorR.LoadGroup[Pointload.kN], Position.FPAnchorR.Cavity / 10.0));
            Position.FPAnchorR.LoadGroup[Pointload.kN] = 0.0;
          }
        }
        // Both sides are checked before returning, so a failure on one side does not hide the
        // message for the other.
        if (!result_L || !result_R) return false;

        //Prüfen Zweckmäßigkeit ohne und mit Z-Versatz
        if (!CalculateZopt(Position.FPAnchorL))
        {
          // When CalculateZopt fails, "on request" becomes "SK" with an informational message and
          // the calculation still succeeds. "not availabe" adds a warning and fails that side.
          if (Position.FPAnchorL.lb == "on request")
          {
            Position.FPAnchorL.lb = "SK";
            Position.Results.AddMsg(EValidationMessageType.CheckedInformation, EValidationMessageID.OBDETIA_LBLONG, string.Format(Resources.CalcResource.OBDETIA_LBLONG, Resources.CalcResource.LeftAnchor, Position.FPAnchorL.zopt[Linear.mm]));
          }
          else if (Position.FPAnchorL.lb == "not availabe")
          {
            Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_LBSHORT, string.Format(Resources.CalcResource.OBDETIA_LBSHORT, Resources.CalcResource.LeftAnchor, Position.FPAnchorL.zopt[Linear.mm]));
            result_L = false;
          }
        }
        else if (Position.FPAnchorL.lb == "reduced adjustability")
        {
          // After a successful check, "reduced adjustability" becomes "S". It becomes "XL" instead
          // when the order number's characters from index 9 on are exactly "000XL". The length
          // test keeps Substring from throwing on short order numbers.
          Position.FPAnchorL.lb = "S";
          if (Position.FPAnchorL.orderNo.Length > 9 && Position.FPAnchorL.orderNo.Substring(9) == "000XL")
            Position.FPAnchorL.lb = "XL";
        }
        // The right anchor follows the same rules as the left one above.
        if (!CalculateZopt(Position.FPAnchorR))
        {
          if (Position.FPAnchorR.lb == "on request")
          {
            Position.FPAnchorR.lb = "SK";
            Position.Results.AddMsg(EValidationMessageType.CheckedInformation, EValidationMessageID.OBDETIA_LBLONG, string.Format(Resources.CalcResource.OBDETIA_LBLONG, Resources.CalcResource.RightAnchor, Position.FPAnchorR.zopt[Linear.mm]));
          }
          else if (Position.FPAnchorR.lb == "not availabe")
          {
            Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_LBSHORT, string.Format(Resources.CalcResource.OBDETIA_LBSHORT, Resources.CalcResource.RightAnchor, Position.FPAnchorR.zopt[Linear.mm]));
            result_R = false;
          }
        }
        else if (Position.FPAnchorR.lb == "reduced adjustability")
        {
          Position.FPAnchorR.lb = "S";
          if (Position.FPAnchorR.orderNo.Length > 9 && Position.FPAnchorR.orderNo.Substring(9) == "000XL")
            Position.FPAnchorR.lb = "XL";
        }
        // A side that failed in the CalculateZopt checks makes the whole calculation fail.
        if (!result_L || !result_R) return false;

        // Lageranordnung OK
        return true;
      }
      catch (Exception e)
      {
        // Any exception in the steps above is only traced, and the method then reports failure by
        // returning false.
        Trace.WriteLine(string.Format("Unexpected Exception in CalculateAnchorForces: {0}", e.Message, "Calculation"));
      }
      return false;
    }

    #endregion internal methods
  }
}
