/*
 * Computes design loads for four spacer bolts from per-load force rows, and picks an anchor's
 * setting position and order-number suffix from geometry tables. CalculateMinMaxDoDuandSuctionload
 * reads the force lists in Position.Results together with the load factors and gammas in
 * Position.Loads. It writes the bolt values back and appends summary rows to each list. getAlpha
 * passes a load type and a free length to the anchor's Initialize. CalculateZopt queries
 * DataBaseService tables keyed by the anchor's load group and sets zopt, zsel, lb and orderNo on
 * the anchor. Both calculating methods catch every exception, log it through Trace and add an
 * error message to Position.Results instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using OBDETIA.Contracts;
using OBDETIA.Calculation.Resources;
using System.Linq;
using OBDETIA.Project;
using SellaVia.Measurement;
using System.Data;
using SellaVia.Common;
using System.Globalization;

namespace OBDETIA.Calculation
{
    abstract partial class CalculationBase : INotifyPropertyChanged, ICalculationBase
    {
        /// <summary>
        /// Runs the same steps for the TL, TR, BL and BR spacer bolts in that order. Each corner
        /// list needs at least three rows. Row 0 is a base that rows 1 and 2 are measured against.
        /// Rows from 3 up to the second-to-last are single loads, and the last row is the total T.
        /// Do collects the push side, Du the pull side, and DoU a factored pull value. They end up
        /// in LoadDwd, LoadDws/SuctionLoad and LiftOffLoad.
        /// </summary>
        public void CalculateMinMaxDoDuandSuctionload()
        {
            try
            {
                // C_Dead divides the total T on the side opposite its sign, and C_Live divides a
                // negative variant from rows 1 and 2. C_safty starts at 1 but is always
                // overwritten with a gamma before it is used.
                double C_Dead = Position.Loads.DeadLoadFactor;
                double C_Live = Position.Loads.LiveLoadFactor;
                double C_safty = 1;

                // gamma gets the Gamma of each vertical load, then of each horizontal load, but
                // only where the N component is nonzero, in list order. Entry k is later paired
                // with force row k+3 in every corner list, so those rows must follow the same
                // order and the same filtering.
                List<double> gamma = new List<double>();
                int count = 0;
                for (int i =0; i< Position.Loads.VerticalLoads.Count;i++)
                {
                    if(Position.Loads.VerticalLoads[i].Fd[Pointload.N] != 0)
                    {
                        count++;
                        gamma.Add(Position.Loads.VerticalLoads[i].Gamma);
                    }
                }
                int count1 = 0;
                for (int i = 0; i < Position.Loads.HorizontalLoads.Count; i++)
                {
                    if (Position.Loads.HorizontalLoads[i].Fd[Pointload.N] != 0)
                    {
                        count1++;
                        gamma.Add(Position.Loads.HorizontalLoads[i].Gamma);
                    }
                }
                // n is reused for every corner as the index of that list's last row, which holds
                // the total T.
                int n = 0;

                //TL
                n = Position.Results.SpacerBoltForcesTL.Count-1;
                double T = Position.Results.SpacerBoltForcesTL[n][Pointload.kN];
                // Both variants are taken relative to row 0. Either one may be the larger despite
                // the names, so Math.Max and Math.Min choose between them below.
                double Tmax = Position.Results.SpacerBoltForcesTL[1][Pointload.kN] - Position.Results.SpacerBoltForcesTL[0][Pointload.kN];
                double Tmin = Position.Results.SpacerBoltForcesTL[2][Pointload.kN] - Position.Results.SpacerBoltForcesTL[0][Pointload.kN];
                
                //calculate Do.d
                double Do = T >= 0 ? T : T/C_Dead;
                // Together with Do just above, the total T goes in full to whichever of Do or Du
                // matches its sign, and divided by C_Dead to the other one. DoU always starts from
                // T / C_Dead. Example with C_Dead 1.35 and T = 20: Do = 20, Du = DoU ≈ 14.81. With
                // T = -20 it would be Do ≈ -14.81 and Du = -20.
                double Du = T < 0 ? T : T/C_Dead;
                double DoU = T / C_Dead;
                // Only a positive larger variant raises Do, and only a negative smaller one lowers
                // Du and DoU. DoU takes that value times 1.2 over C_Live. Continuing with Tmax =
                // 5, Tmin = -3 and C_Live 1.5: Do = 25, Du ≈ 11.81, and DoU ≈ 14.81 - 2.4 = 12.41.
                // If both variants are positive, only Do changes.
                if (Math.Max(Tmax, Tmin) > 0)
                    Do += Math.Max(Tmax, Tmin);
                if (Math.Min(Tmax, Tmin) < 0)
                {
                    Du += Math.Min(Tmax, Tmin);
                    DoU += 1.2 * Math.Min(Tmax, Tmin) / C_Live;
                }
                // Walks the single-load rows. The bound n keeps the total row out. A non-negative
                // row adds to Do. A negative row adds to Du and adds 1.2 times its value over its
                // own gamma to DoU. Continuing the example, a row of -4 with gamma 1.5 gives Du ≈
                // 7.81 and DoU ≈ 12.41 - 3.2 = 9.21.
                for (int i = 3; i < n; i++)
                {
                    if (Position.Results.SpacerBoltForcesTL[i][Pointload.kN] >= 0)
                        Do += Position.Results.SpacerBoltForcesTL[i][Pointload.kN];
                    else
                    {
                        Du += Position.Results.SpacerBoltForcesTL[i][Pointload.kN];
                        // The index i - 3 must exist in gamma. If it does not,
                        // ArgumentOutOfRangeException ends the method in the catch below, and
                        // corners already processed keep their results.
                        C_safty = gamma[i-3];
                        DoU += 1.2 * Position.Results.SpacerBoltForcesTL[i][Pointload.kN] / C_safty;
                    }
                }

                // The two summary rows are appended min first, then max, both in kN. The total is
                // read from the list's last row, so a second call on the same lists would take the
                // appended "Do,d,max" row as T. This method must therefore run once on freshly
                // filled lists.
                IMeasurementProperty<Pointload> temp1 = new MeasurementProperty<Pointload>("Do,d,min");
                temp1[Pointload.kN] = Du;
                IMeasurementProperty<Pointload> temp = new MeasurementProperty<Pointload>("Do,d,max");
                temp[Pointload.kN] = Do;

                Position.Results.SpacerBoltForcesTL.Add(temp1);
                Position.Results.SpacerBoltForcesTL.Add(temp);

                // LoadDws and SuctionLoad both receive Du. LiftOffLoad receives DoU, which weights
                // the negative parts by 1.2 and divides them by their factors.
                Position.SpacerBoltTL.LoadDwd[Pointload.kN] = Do;
                Position.SpacerBoltTL.LoadDws[Pointload.kN] = Du;
                Position.SpacerBoltTL.LiftOffLoad[Pointload.kN] = DoU;
                Position.SpacerBoltTL.SuctionLoad[Pointload.kN] = Du;

                //TR
                n = Position.Results.SpacerBoltForcesTR.Count - 1;
                double T1 = Position.Results.SpacerBoltForcesTR[n][Pointload.kN];
                double Tmax1 = Position.Results.SpacerBoltForcesTR[1][Pointload.kN] - Position.Results.SpacerBoltForcesTR[0][Pointload.kN];
                double Tmin1 = Position.Results.SpacerBoltForcesTR[2][Pointload.kN] - Position.Results.SpacerBoltForcesTR[0][Pointload.kN];

                //calculate Do.d
                double Do1 = T1 >= 0 ? T1 : T1 / C_Dead;
                double Du1 = T1 < 0 ? T1 : T1 / C_Dead;
                double DoU1 = T1 / C_Dead;
                if (Math.Max(Tmax1, Tmin1) > 0)
                    Do1 += Math.Max(Tmax1, Tmin1);
                if (Math.Min(Tmax1, Tmin1) < 0)
                {
                    Du1 += Math.Min(Tmax1, Tmin1);
                    DoU1 += 1.2 * Math.Min(Tmax1, Tmin1) / C_Live;
                }
                for (int i = 3; i < n; i++)
                {
                    if (Position.Results.SpacerBoltForcesTR[i][Pointload.kN] >= 0)
                        Do1 += Position.Results.SpacerBoltForcesTR[i][Pointload.kN];
                    else
                    {
                        Du1 += Position.Results.SpacerBoltForcesTR[i][Pointload.kN];
                        C_safty = gamma[i - 3];
                        DoU1 += 1.2 * Position.Results.SpacerBoltForcesTR[i][Pointload.kN] / C_safty;
                    }
                }

                IMeasurementProperty<Pointload> temp3 = new MeasurementProperty<Pointload>("Do,d,min");
                temp3[Pointload.kN] = Du1;
                IMeasurementProperty<Pointload> temp2 = new MeasurementProperty<Pointload>("Do,d,max");
                temp2[Pointload.kN] = Do1;

                Position.Results.SpacerBoltForcesTR.Add(temp3);
                Position.Results.SpacerBoltForcesTR.Add(temp2);

                Position.SpacerBoltTR.LoadDwd[Pointload.kN] = Do1;
                Position.SpacerBoltTR.LoadDws[Pointload.kN] = Du1;
                Position.SpacerBoltTR.LiftOffLoad[Pointload.kN] = DoU1;
                Position.SpacerBoltTR.SuctionLoad[Pointload.kN] = Du1;

                //BL
                n = Position.Results.SpacerBoltForcesBL.Count - 1;
                double T2 = Position.Results.SpacerBoltForcesBL[n][Pointload.kN];
                double Tmax2 = Position.Results.SpacerBoltForcesBL[1][Pointload.kN] - Position.Results.SpacerBoltForcesBL[0][Pointload.kN];
                double Tmin2 = Position.Results.SpacerBoltForcesBL[2][Pointload.kN] - Position.Results.SpacerBoltForcesBL[0][Pointload.kN];

                //calculate Do.d
                double Do2 = T2 >= 0 ? T2 : T2 / C_Dead;
                double Du2 = T2 < 0 ? T2 : T2 / C_Dead;
                double DoU2 = T2 / C_Dead;
                if (Math.Max(Tmax2, Tmin2) > 0)
                    Do2 += Math.Max(Tmax2, Tmin2);
                if (Math.Min(Tmax2, Tmin2) < 0)
                {
                    Du2 += Math.Min(Tmax2, Tmin2);
                    DoU2 += 1.2 * Math.Min(Tmax2, Tmin2) / C_Live;
                }
                for (int i = 3; i < n; i++)
                {
                    if (Position.Results.SpacerBoltForcesBL[i][Pointload.kN] >= 0)
                        Do2 += Position.Results.SpacerBoltForcesBL[i][Pointload.kN];
                    else
                    {
                        Du2 += Position.Results.SpacerBoltForcesBL[i][Pointload.kN];
                        C_safty = gamma[i - 3];
                        DoU2 += 1.2 * Position.Results.SpacerBoltForcesBL[i][Pointload.kN] / C_safty;
                    }
                }

                IMeasurementProperty<Pointload> temp5 = new MeasurementProperty<Pointload>("Do,d,min");
                temp5[Pointload.kN] = Du2;
                IMeasurementProperty<Pointload> temp4 = new MeasurementProperty<Pointload>("Do,d,max");
                temp4[Pointload.kN] = Do2;

                Position.Results.SpacerBoltForcesBL.Add(temp5);
                Position.Results.SpacerBoltForcesBL.Add(temp4);

                Position.SpacerBoltBL.LoadDwd[Pointload.kN] = Do2;
                Position.SpacerBoltBL.LoadDws[Pointload.kN] = Du2;
                Position.SpacerBoltBL.LiftOffLoad[Pointload.kN] = DoU2;
                Position.SpacerBoltBL.SuctionLoad[Pointload.kN] = Du2;
                
                //BR
                n = Position.Results.SpacerBoltForcesBR.Count - 1;
                double T3 = Position.Results.SpacerBoltForcesBR[n][Pointload.kN];
                double Tmax3 = Position.Results.SpacerBoltForcesBR[1][Pointload.kN] - Position.Results.SpacerBoltForcesBR[0][Pointload.kN];
                double Tmin3 = Position.Results.SpacerBoltForcesBR[2][Pointload.kN] - Position.Results.SpacerBoltForcesBR[0][Pointload.kN];
                
                //calculate Do.d
                double Do3 = T3 >= 0 ? T3 : T3 / C_Dead;
                double Du3 = T3 < 0 ? T3 : T3 / C_Dead;
                double DoU3 = T3 / C_Dead;
                if (Math.Max(Tmax3, Tmin3) > 0)
                    Do3 += Math.Max(Tmax3, Tmin3);
                if (Math.Min(Tmax3, Tmin3) < 0)
                {
                    Du3 += Math.Min(Tmax3, Tmin3);
                    DoU3 += 1.2 * Math.Min(Tmax3, Tmin3) / C_Live;
                }

                for (int i = 3; i < n; i++)
                {
                    if (Position.Results.SpacerBoltForcesBR[i][Pointload.kN] >= 0)
                        Do3 += Position.Results.SpacerBoltForcesBR[i][Pointload.kN];
                    else
                    {
                        Du3 += Position.Results.SpacerBoltForcesBR[i][Pointload.kN];
                        C_safty = gamma[i - 3];
                        DoU3 += 1.2 * Position.Results.SpacerBoltForcesBR[i][Pointload.kN] / C_safty;
                    }
                }

                IMeasurementProperty<Pointload> temp7 = new MeasurementProperty<Pointload>("Do,d,min");
                temp7[Pointload.kN] = Du3;
                IMeasurementProperty<Pointload> temp6 = new MeasurementProperty<Pointload>("Do,d,max");
                temp6[Pointload.kN] = Do3;

                Position.Results.SpacerBoltForcesBR.Add(temp7);
                Position.Results.SpacerBoltForcesBR.Add(temp6);

                Position.SpacerBoltBR.LoadDwd[Pointload.kN] = Do3;
                Position.SpacerBoltBR.LoadDws[Pointload.kN] = Du3;
                Position.SpacerBoltBR.LiftOffLoad[Pointload.kN] = DoU3;
                Position.SpacerBoltBR.SuctionLoad[Pointload.kN] = Du3;
            }

            catch (Exception except)
            {
                // Reached from a failure in any corner. Corners handled before it keep their
                // appended rows and bolt values, while later corners keep whatever values they
                // held. The error is only logged and recorded as a result message, so the caller
                // sees no exception.
                Trace.WriteLine($"Unexpected Exception in CalculateAnchorForces: {except.Message}");
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.UNEXPETED,
                    CalcResource.Unexpected_Error_DS);
            }
        }

        /// <summary>
        /// Chooses the load type from the dead load factor and computes the length left between the
        /// two anchors. The result is whatever the anchor's Initialize reports, and exceptions are
        /// not caught here.
        /// </summary>
        public bool getAlpha(IFPAnchor Anchor)
        {
            // StaticLoad is chosen only when DeadLoadFactor is exactly 1.0; any other value, such
            // as 1.35, selects design.
            ELoadType loadType = (Position.Loads.DeadLoadFactor == 1.0 ? ELoadType.StaticLoad : ELoadType.design);

            // Everything is in mm. Example: sb_l 1000 with anchor x values of 150 and 120 gives
            // 730.
            double parallelLength = Position.Geometry.sb_l[Linear.mm] - Position.FPAnchorL.x[Linear.mm] - Position.FPAnchorR.x[Linear.mm];

            return (Anchor.Initialize(loadType, DataBaseService, parallelLength));
        }


        /// <summary>
        /// Computes the optimal setting depth zopt from load-group geometry tables, then looks for
        /// a hole position zsel in the TAB_LB_GEO rows. It sets lb and appends an order-number
        /// suffix for the category found. The result is true only when a hole was matched. It is
        /// false when the fill condition fails, when no hole matches, or when any exception is
        /// caught, including failed casts, missing rows or columns, and null tables.
        /// </summary>
        public bool CalculateZopt(IFPAnchor Anchor)
        {
            try
            {
                
                double zopt = 0;
                bool fill = false;
                // The load group is formatted with one decimal and the invariant culture, so 11.5
                // becomes 11.5 and 5 becomes 5.0 with a dot regardless of the UI culture. Every
                // query here uses the same form, and every row returned is reused later in the
                // hole search.
                string query = $"select * from TAB_LB_GEO where Laststufe_kN = {Anchor.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}";
                DataTable tbl_tld_geo = DataBaseService.readDataTable(query, "TAB_LB_GEO");
                // A null table throws and reaches the catch. An empty table throws on Rows[0]
                // there as well.
                if (tbl_tld_geo == null)
                    throw new ApplicationException("OBDETIA Geodata access failed!");

                // Row 0 supplies D_VB, L_GWS and M, and the cast requires these columns to hold
                // integers. Row 1 must exist and supplies D_FB.
                DataRow False_XL = tbl_tld_geo.Rows[0];

                double D_VB = (int)False_XL["D_VB"];
                double LGWS = (int)False_XL["L_GWS"];
                double LGWS_MU_BO = (int)False_XL["M"];

                DataRow False_XS = tbl_tld_geo.Rows[1];
                double D_FB = (int)False_XS["L_GWS"];

                // These four types take their geometry from TAB_OBDETIA3_GEO. All other types use
                // TAB_STB_GEO rows chosen by a type string.
                if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M || Anchor.OBDETIA_type == EAnchorType.FP3S ||
                    Anchor.OBDETIA_type == EAnchorType.OBDETIA_3 || Anchor.OBDETIA_type == EAnchorType.OBDETIA_3_SL30)
                {
                    query = $"select * from TAB_OBDETIA3_GEO where Laststufe_kN = {Anchor.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}";
                    DataTable tbl_obdetia3_geo = DataBaseService.readDataTable(query, "TAB_OBDETIA3_GEO");
                    if (tbl_obdetia3_geo == null)
                        throw new ApplicationException("OBDETIA Geodata access failed!");

                    DataRow OBDETIA3 = tbl_obdetia3_geo.Rows[0];
                    // These columns are unboxed as double, so they must be stored as double or an
                    // InvalidCastException reaches the catch.
                    double bRT = (double)OBDETIA3["bRT"];
                    double P = (double)OBDETIA3["P"];
                    double t0 = (double)OBDETIA3["t0"];
                    double OBDETIA3R_MU_US_PB = (double)OBDETIA3["R_MU_US_PB"];
                    double OBDETIA3_H_ULW = (double)OBDETIA3["H_ULW"];

                    // Anchor.Alpha is taken in degrees. Example: bRT 10 at Alpha 45 gives d_F =
                    // 10, and P = 4 then gives d_F_0 = 6.
                    double d_F = bRT / (Math.Tan(Anchor.Alpha * Math.PI / 180.0));
                    double d_F_0 = d_F - P;

                    // alpha_OBDETIA3 is in degrees, measured from the cavity against hx reduced by
                    // d_F_0, and x1 is the hypotenuse of the same triangle. When hx equals d_F_0,
                    // Atan of infinity gives 90°.
                    double alpha_OBDETIA3 = Math.Atan(Anchor.Cavity / (Anchor.hx[Linear.mm] - d_F_0)) / Math.PI * 180;
                    double x1 = Math.Sqrt(Math.Pow(Anchor.Cavity, 2) + Math.Pow(Anchor.hx[Linear.mm] - d_F_0, 2));
                    // xP and x2 carry P and d_F_0 onto the slanted line by dividing by the cosine
                    // of alpha_OBDETIA3.
                    double xP = P / Math.Cos(alpha_OBDETIA3 * Math.PI / 180.0);
                    double x2 = d_F_0 / Math.Cos(alpha_OBDETIA3 * Math.PI / 180.0);

                    // f_10 is half of the M column from row 0 divided by the tangent of
                    // alpha_OBDETIA3.
                    double f_10 = LGWS_MU_BO / 2 / Math.Tan(alpha_OBDETIA3 * Math.PI / 180.0);

                    // x3 is half of what remains of t0, measured along the slant, after f_10, xP
                    // and R_MU_US_PB are taken off.
                    double x3 = (t0 / Math.Cos(alpha_OBDETIA3 * Math.PI / 180.0) - f_10 - xP - OBDETIA3R_MU_US_PB) / 2;

                    // zopt adds the slanted lengths, the table offsets H_ULW and R_MU_US_PB, and
                    // half of D_VB.
                    zopt = x1 + x2 + xP + OBDETIA3R_MU_US_PB + x3 + OBDETIA3_H_ULW + D_VB / 2;

                    double tVO = zopt - OBDETIA3_H_ULW - D_VB / 2 - D_FB;
                    // Substituting zopt into tVO gives Fdy = D_FB - xP - R_MU_US_PB - x3. Fill is
                    // therefore set when D_FB covers those three lengths.
                    double Fdy = x1 + x2 - tVO;

                    if (Fdy >= 0)
                        fill = true;
                }
                else
                {
                    // The type key is taken from ObdetiaStr with any "-SL30" removed and the
                    // "OBDETIA-" prefix dropped. ObdetiaStr must be longer than eight characters after
                    // the removal, or Substring throws.
                    string test_str = Anchor.ObdetiaStr.Replace("-SL30", "").Substring(8);

                    // By default the row is chosen by the type key itself. Example: "5Z" with load
                    // group 16 asks for TYP "5Z" and Laststufe_kN 16.0.
                    query = $"select * from TAB_STB_GEO where TYP = \"{test_str }\" AND Laststufe_kN = {Anchor.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}";
                    // For key "5AZ", load groups up to 34 read the "5A" row instead. Above 34 the
                    // "5AZ" row is used.
                    if (test_str =="5AZ" && Anchor.LoadGroup[Pointload.kN] <=34)
                        query = $"select * from TAB_STB_GEO where TYP = \"5A\" AND Laststufe_kN = {Anchor.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}";
                    else if (test_str=="5AZ" )
                        query = $"select * from TAB_STB_GEO where TYP = \"5AZ\" AND Laststufe_kN = {Anchor.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}";
                    DataTable tbl_stb_geo = DataBaseService.readDataTable(query, "TAB_STB_GEO");
                    if (tbl_stb_geo == null)
                        throw new ApplicationException("OBDETIA Geodata access failed!");

                    DataRow D5 = tbl_stb_geo.Rows[0];
                    double D5_Hxv = (double)D5["Hxv_m"];
                    double D5_RSTB = (double)D5["R_STB"];
                    double D5_H_ULW = (double)D5["H_ULW"];
                    double D5_R_Rohr = (double)D5["R_Rohr"];
                    double D5_H_MU_US = (double)D5["H_MU_US"];

                    // x1 is the hypotenuse of Cavity and hx reduced by the row's Hxv_m.
                    double x1 = Math.Sqrt(Math.Pow(Anchor.Cavity, 2) + Math.Pow(Anchor.hx[Linear.mm] - D5_Hxv, 2));
                    // T_temp is R_STB minus R_Rohr, H_MU_US, and half of M divided by the tangent
                    // of Alpha.
                    double T_temp = D5_RSTB - D5_R_Rohr - D5_H_MU_US - LGWS_MU_BO / 2 / Math.Tan(Anchor.Alpha * Math.PI / 180.0);
                    // zopt takes x1 plus H_ULW and half of D_VB, then subtracts the same half-M
                    // term and half of T_temp.
                    zopt = x1 + D5_H_ULW + D_VB / 2 - LGWS_MU_BO / 2 / Math.Tan(Anchor.Alpha * Math.PI / 180.0) - T_temp / 2;

                    // Substituting zopt gives tVO = M/2/tan(Alpha) + T_temp/2, so Fdy = tVO +
                    // L_GWS - R_STB. Fill is set when Fdy is at least zero.
                    double tVO = x1 - (zopt - D5_H_ULW - D_VB / 2);
                    double Fdy = tVO + LGWS - D5_RSTB;

                    // Keys "5" and "5Z" are each checked against the other's row. Every other key
                    // leaves the query empty and skips that comparison.
                    if (test_str == "5")
                        query = $"select * from TAB_STB_GEO where TYP = \"5Z\" AND Laststufe_kN = {Anchor.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}";
                    else if (test_str == "5Z")
                        query = $"select * from TAB_STB_GEO where TYP = \"5\" AND Laststufe_kN = {Anchor.LoadGroup[Pointload.kN].ToString("F1", CultureInfo.InvariantCulture)}";
                    else
                        query = "";
                    if (query != "")
                    {
                        DataTable tbl_stb5z_geo = DataBaseService.readDataTable(query, "TAB_STB_GEO");

                        // A null companion table is ignored. An empty one throws on Rows[0] and
                        // reaches the catch.
                        if (tbl_stb5z_geo != null)
                        {
                            DataRow D5z = tbl_stb5z_geo.Rows[0];
                            double D5z_Hxv = (double)D5z["Hxv_m"];
                            double D5z_RSTB = (double)D5z["R_STB"];
                            double D5z_H_ULW = (double)D5z["H_ULW"];
                            double D5z_R_Rohr = (double)D5z["R_Rohr"];
                            double D5z_H_MU_US = (double)D5z["H_MU_US"];

                            double x1_5z = Math.Sqrt(Math.Pow(Anchor.Cavity, 2) + Math.Pow(Anchor.hx[Linear.mm] - D5z_Hxv, 2));
                            double T_temp_5z = D5z_RSTB - D5z_R_Rohr - D5z_H_MU_US - LGWS_MU_BO / 2 / Math.Tan(Anchor.Alpha * Math.PI / 180.0);
                            // When the companion's T_temp is smaller, zopt is rebuilt with that
                            // T_temp but with this key's x1, H_ULW and D_VB. Example: T_temp 8
                            // against 6 raises zopt by (8 - 6) / 2 = 1. Fdy is not recomputed, so
                            // the fill decision still rests on the first row.
                            if (T_temp_5z < T_temp)
                                zopt = x1 + D5_H_ULW + D_VB / 2 - LGWS_MU_BO / 2 / Math.Tan(Anchor.Alpha * Math.PI / 180.0) - T_temp_5z / 2;
                        }
                    }
                    if (Fdy >= 0)
                        fill = true;
                }



                // minRange and maxRange track the lowest first hole and the highest last hole over
                // the rows visited. interval keeps the spacing "a" of the last row visited.
                double zsel = 0;
                int timesTD = 0;
                int minRange = Int32.MaxValue;
                int maxRange = 0;
                string CL = "";
                double interval = 0;

                // Without fill, the method goes straight to returning false and leaves the anchor
                // unchanged.
                if (fill)
                {
                    // zopt is stored here rounded to two decimals. A successful match overwrites
                    // it with the unrounded value, while the no-match path keeps the rounded one.
                    Anchor.zopt[Linear.mm] = Math.Round(zopt, 2);

                    // Rows are checked in table order, and the first row that yields an acceptable
                    // hole ends the search.
                    foreach (DataRow row in tbl_tld_geo.Rows)
                    {

                        // For FPB_SL30_M and FP3S, rows of category "S" are never considered.
                        if ((Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M || Anchor.OBDETIA_type == EAnchorType.FP3S) && (string)row["L_Kat"] == "S")
                            continue;
                        // Each row must have int columns Z1 up to Z{nHoles}; a missing column or
                        // another type throws into the catch.
                        int holes = (int)row["nHoles"];

                        string strsel = $"Z{holes - 1}";
                        string strsel1 = $"Z{holes}";

                        int startZ = (int)row["Z1"];
                        int endZ = (int)row["Z2"];
                        int startZ2 = (int)row[strsel];
                        int endZ2 = (int)row[strsel1];

                        // The cast truncates toward zero, so 152.7 becomes 152. That truncated
                        // value is used both for the distance test and for the bound against the
                        // last hole.
                        int zopt1 = (int)zopt;

                        if (startZ < minRange)
                            minRange = startZ;

                        if (endZ2 > maxRange)
                            maxRange = endZ2;


                        // The first threshold is the hole spacing "a", so a hole qualifies only if
                        // it lies less than one spacing from the truncated zopt. Each later hole
                        // must then be closer than the best found so far.
                        interval = (double)row["a"];
                        double durmin = (double)row["a"];

                        zsel = 0;
                        timesTD = 0;
                        // Example with a = 10, holes 100, 110, 120, 130 and zopt 123.6 (truncated
                        // to 123). Distances 23 and 13 fail. Hole 120 at distance 3 passes and
                        // sets durmin to 3.6. Hole 130 at 7 fails. Result: zsel = 120 and timesTD
                        // = 3.
                        for (int holesino = 1; holesino < holes + 1; holesino++)
                        {
                            string Zc = $"Z{holesino}";
                            int Z_ch = (int)row[Zc];
                            // Requiring zopt1 to be below the row's last hole means a zopt at or
                            // beyond that hole never matches in this row. The stored distance uses
                            // the unrounded zopt.
                            if (Math.Abs(zopt1 - Z_ch) < durmin && zopt1 < endZ2)
                            {
                                durmin = Math.Abs(zopt - Z_ch);
                                zsel = Z_ch;
                                timesTD = holesino;
                            }
                        }

                        // A hole strictly between the first and the last takes the row's L_Kat as
                        // the category.
                        if (timesTD > 1 && timesTD < holes)
                        {
                            CL = (string)row["L_Kat"];
                            break;
                        }
                        else if (timesTD == holes && (string)row["L_Kat"] == "XL")
                        {
                            // Matching the last hole is accepted only in an XL row, with the
                            // category marked as reduced adjustability.
                            CL = "reduced adjustability";

                            zsel = endZ2;
                            timesTD = holes;
                            break;
                        }
                        else if (timesTD == 1 && (string)row["L_Kat"] == "S")
                        {
                            // Matching the first hole is accepted only in an S row, again marked
                            // as reduced adjustability.
                            CL = "reduced adjustability";
                            zsel = startZ;
                            timesTD = 1;
                            break;
                        }
                        else
                        {
                            // Any other outcome, including no hole within range, is cleared so
                            // that the next row is tried.
                            zsel = 0;
                            timesTD = 0;
                        }
                    }

                    // No row produced an accepted hole.
                    if (timesTD == 0)
                    {
                        // Above every row's last hole, zsel steps up from maxRange by the last
                        // interval until it reaches zopt. Example: maxRange 300, interval 10 and
                        // zopt 317.2 give 310, then 320, so zsel = 320.
                        if (zopt > maxRange)
                        {
                            CL = "on request";
                            Anchor.orderNo = CalcResource.OnRequest;
                            zsel = maxRange;
                            if (interval != 0)
                            {
                                while (zsel < zopt)
                                    zsel += interval;
                            }
                            else
                                zsel = Math.Ceiling(zopt);

                            Anchor.zsel[Linear.mm] = zsel;
                        }

                        // If zopt is inside the overall range but no hole matched, neither branch
                        // runs and lb is set to an empty category.
                        if (zopt < minRange)
                        {
                            CL = "not availabe";
                            Anchor.orderNo = "";
                        }

                        // zsel is written only in the case above the range. The method still
                        // returns false in every no-match case.
                        Anchor.lb = CL;
                        return false;
                    }

                    // lb keeps "reduced adjustability" as it is. For the order suffix, that case
                    // becomes S when it came from the first hole and XL when it came from the
                    // last.
                    Anchor.lb = CL;

                    if (CL == "reduced adjustability")
                    {
                        if (timesTD == 1)
                            CL = "S";
                        else
                            CL = "XL";
                    }



                    // A five-character suffix is appended to orderNo, so each successful call adds
                    // another one to whatever it already holds. Load groups are compared for exact
                    // equality, and a group not listed here appends nothing.
                    if (Anchor.LoadGroup[Pointload.kN] == 5)
                    {
                        if (CL == "S")
                        {
                            // In load group 5, FPB_SL30_M and FP3S share their own codes. From
                            // group 8 upward, only FPB_SL30_M does, and FP3S takes the general
                            // codes.
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M || Anchor.OBDETIA_type == EAnchorType.FP3S)
                                Anchor.orderNo += "-----";
                            else
                                Anchor.orderNo += "00001";
                        }
                        else if (CL == "M")
                        {
                            // Example: load group 5, category M, type FP3S appends "00001", while
                            // other types append "00002".
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M || Anchor.OBDETIA_type == EAnchorType.FP3S)
                                Anchor.orderNo += "00001";
                            else
                                Anchor.orderNo += "00002";
                        }
                        else if (CL == "L")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M || Anchor.OBDETIA_type == EAnchorType.FP3S)
                                Anchor.orderNo += "00002";
                            else
                                Anchor.orderNo += "00003";
                        }
                        else if (CL == "XL")
                            Anchor.orderNo += "000XL";
                        else if (CL == "XK")
                            Anchor.orderNo += "000XK";
                        else
                            Anchor.orderNo += "-----";
                    }
                    else if (Anchor.LoadGroup[Pointload.kN] == 8)
                    {
                        // Example: load group 8, category M, a type other than FPB_SL30_M appends
                        // "00005".
                        if (CL == "S")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "-----";
                            else
                                Anchor.orderNo += "00004";
                        }
                        else if (CL == "M")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "00003";
                            else
                                Anchor.orderNo += "00005";
                        }
                        else if (CL == "L")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "00004";
                            else
                                Anchor.orderNo += "00006";
                        }
                        else if (CL == "XL")
                            Anchor.orderNo += "000XL";
                        else if (CL == "XK")
                            Anchor.orderNo += "000XK";
                        else
                            Anchor.orderNo += "-----";
                    }
                    else if (Anchor.LoadGroup[Pointload.kN] == 11.5)
                    {
                        if (CL == "S")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "-----";
                            else
                                Anchor.orderNo += "00007";
                        }
                        else if (CL == "M")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "00005";
                            else
                                Anchor.orderNo += "00008";
                        }
                        else if (CL == "L")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "00006";
                            else
                                Anchor.orderNo += "00009";
                        }
                        else if (CL == "XL")
                            Anchor.orderNo += "000XL";
                        else if (CL == "XK")
                            Anchor.orderNo += "000XK";
                        else
                            Anchor.orderNo += "-----";
                    }
                    else if (Anchor.LoadGroup[Pointload.kN] == 16)
                    {
                        if (CL == "S")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "-----";
                            else
                                Anchor.orderNo += "00010";
                        }
                        else if (CL == "M")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "00007";
                            else
                                Anchor.orderNo += "00011";
                        }
                        else if (CL == "L")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "00008";
                            else
                                Anchor.orderNo += "00012";
                        }
                        else if (CL == "XL")
                            Anchor.orderNo += "000XL";
                        else if (CL == "XK")
                            Anchor.orderNo += "000XK";
                        else
                            Anchor.orderNo += "-----";
                    }
                    else if (Anchor.LoadGroup[Pointload.kN] == 22)
                    {
                        if (CL == "S")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "-----";
                            else
                                Anchor.orderNo += "00013";
                        }
                        else if (CL == "M")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "00009";
                            else
                                Anchor.orderNo += "00014";
                        }
                        else if (CL == "L")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "00010";
                            else
                                Anchor.orderNo += "00015";
                        }
                        else if (CL == "XL")
                            Anchor.orderNo += "000XL";
                        else if (CL == "XK")
                            Anchor.orderNo += "000XK";
                        else
                            Anchor.orderNo += "-----";
                    }
                    else if (Anchor.LoadGroup[Pointload.kN] == 34)
                    {
                        if (CL == "S")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "-----";
                            else
                                Anchor.orderNo += "00016";
                        }
                        else if (CL == "M")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "00011";
                            else
                                Anchor.orderNo += "00017";
                        }
                        else if (CL == "L")
                        {
                            if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                Anchor.orderNo += "00012";
                            else
                                Anchor.orderNo += "00018";
                        }
                        else if (CL == "XL")
                            Anchor.orderNo += "000XL";
                        else if (CL == "XK")
                            Anchor.orderNo += "000XK";
                        else
                            Anchor.orderNo += "-----";
                    }
                    else if (Anchor.LoadGroup[Pointload.kN] == 46)
                    {
                        // In load groups 46 and 56, only these four types get a suffix; every
                        // other type leaves orderNo unchanged.
                        if ((Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M ||
                            Anchor.OBDETIA_type == EAnchorType.OBDETIA_SL30 ||
                            Anchor.OBDETIA_type == EAnchorType.FPL) ||
                            Anchor.OBDETIA_type == EAnchorType.FPL_SL30)
                        {
                            if (CL == "S")
                            {
                                if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                    Anchor.orderNo += "-----";
                                else
                                    Anchor.orderNo += "00019";
                            }
                            else if (CL == "M")
                            {
                                if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                    Anchor.orderNo += "00013";
                                else
                                    Anchor.orderNo += "00020";
                            }
                            else if (CL == "L")
                            {
                                if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                    Anchor.orderNo += "00014";
                                else
                                    Anchor.orderNo += "00021";
                            }
                            else if (CL == "XL")
                                Anchor.orderNo += "000XL";
                            else if (CL == "XK")
                                Anchor.orderNo += "000XK";
                            else
                                Anchor.orderNo += "-----";
                        }
                    }
                    else if (Anchor.LoadGroup[Pointload.kN] == 56)
                    {
                        if ((Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M ||
                            Anchor.OBDETIA_type == EAnchorType.OBDETIA_SL30 ||
                            Anchor.OBDETIA_type == EAnchorType.FPL) ||
                            Anchor.OBDETIA_type == EAnchorType.FPL_SL30)
                        {
                            if (CL == "S")
                            {
                                if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                    Anchor.orderNo += "-----";
                                else
                                    Anchor.orderNo += "00022";
                            }
                            else if (CL == "M")
                            {
                                if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                    Anchor.orderNo += "00015";
                                else
                                    Anchor.orderNo += "00023";
                            }
                            else if (CL == "L")
                            {
                                if (Anchor.OBDETIA_type == EAnchorType.FPB_SL30_M)
                                    Anchor.orderNo += "00016";
                                else
                                    Anchor.orderNo += "00024";
                            }
                            else if (CL == "XL")
                                Anchor.orderNo += "000XL";
                            else if (CL == "XK")
                                Anchor.orderNo += "000XK";
                            else
                                Anchor.orderNo += "-----";
                        }
                    }

                    // zopt replaces the rounded value stored earlier, and zsel is the matched hole
                    // position, or the row's first or last hole for reduced adjustability.
                    Anchor.zopt[Linear.mm] = zopt;
                    Anchor.zsel[Linear.mm] = zsel;
                    return true;



                }
                // Only reached when the fill condition failed.
                return (false);

            }
            catch (Exception except)
            {
                // The message is both logged and stored with the exception text. Anchor values set
                // before the failure, such as the rounded zopt, remain in place.
                Trace.WriteLine($"Unexpected Exception in getZopt: {except.Message}");
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.UNEXPETED,
                    $"Unexpected Exception in getZopt: {except.Message}");
                return (false);
            }
        }
    }
}
