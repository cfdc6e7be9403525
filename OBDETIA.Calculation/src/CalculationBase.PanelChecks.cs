using OBDETIA.Contracts;
using OBDETIA.Calculation.Resources;
using SellaVia.Measurement;
using GeoLib;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace OBDETIA.Calculation
{
    /// <summary>
    /// Geometry checks, the spacer-bolt proofs and the selection of bolts, LDs and fixings.
    /// All points lie on one panel grid in mm: origin at the bottom-left corner, y upwards. As in
    /// CheckSelection, anchors and top bolts keep y from the top edge, bottom bolts from the bottom edge,
    /// and the right-hand parts keep x from the right edge. Openings are the rectangles (x, y) to
    /// (x + b, y + h) from the left and bottom edges, like the strengthening rectangles.
    /// </summary>
    internal abstract partial class CalculationBase : System.ComponentModel.INotifyPropertyChanged, ICalculationBase
    {
        #region Panel grid

        protected C2DPoint PanelPoint(IFPAnchor anchor)
        {
            double x = anchor == Position.FPAnchorR ? Position.Geometry.sb_l[Linear.mm] - anchor.x[Linear.mm] : anchor.x[Linear.mm];
            return new C2DPoint(x, Position.Geometry.sb_h[Linear.mm] - anchor.y[Linear.mm]);
        }

        protected C2DPoint PanelPoint(ISpacerBolt bolt)
        {
            bool right = bolt == Position.SpacerBoltTR || bolt == Position.SpacerBoltBR;
            bool bottom = bolt == Position.SpacerBoltBL || bolt == Position.SpacerBoltBR;
            double x = right ? Position.Geometry.sb_l[Linear.mm] - bolt.x[Linear.mm] : bolt.x[Linear.mm];
            double y = bottom ? bolt.y[Linear.mm] : Position.Geometry.sb_h[Linear.mm] - bolt.y[Linear.mm];
            return new C2DPoint(x, y);
        }

        private static C2DPolygon Rectangle(double x, double y, double b, double h)
        {
            return new C2DPolygon(new List<C2DPoint> { new C2DPoint(x, y), new C2DPoint(x + b, y), new C2DPoint(x + b, y + h), new C2DPoint(x, y + h) }, false);
        }

        protected C2DPolygon PanelOutline()
        {
            return Rectangle(0, 0, Position.Geometry.sb_l[Linear.mm], Position.Geometry.sb_h[Linear.mm]);
        }

        protected IEnumerable<C2DPolygon> OpeningOutlines()
        {
            return Position.OpeningList.Select(o => Rectangle(o.x[Linear.mm], o.y[Linear.mm], o.b[Linear.mm], o.h[Linear.mm]));
        }

        /// <summary>Distance to the nearest opening, negative inside one; MaxValue without openings.</summary>
        protected double DistanceToOpening(C2DPoint pt)
        {
            double dist = double.MaxValue;
            foreach (C2DPolygon opening in OpeningOutlines())
                dist = Math.Min(dist, opening.Distance(pt));
            return dist;
        }

        /// <summary>-1 inside an opening, 1 closer to one than mindist, else 0.</summary>
        private int OpeningCheck(C2DPoint pt, double mindist)
        {
            double dist = DistanceToOpening(pt);
            if (dist < 0)
                return -1;
            return dist < mindist ? 1 : 0;
        }

        private Druckschraube TableDS(ISpacerBolt bolt)
        {
            return availableDS.FirstOrDefault(ds => ds.Thread.ToString() == bolt.Thread);
        }

        /// <summary>Depth in mm below the bolt's plate: thickness minus cover, bar diameter and plate thickness t.</summary>
        private double EffectiveDepth(Druckschraube ds)
        {
            return Position.Geometry.sb_f[Linear.mm] - Position.Geometry.sb_c[Linear.mm] - Position.Material.ReinforcementD - ds.t;
        }

        /// <summary>fck in N/mm² from the class name, e.g. 30 from "C30/37".</summary>
        private double Fck()
        {
            string concrete = Position.Material.Concrete;
            return double.Parse(concrete.Substring(1, concrete.IndexOf('/') - 1), CultureInfo.InvariantCulture);
        }

        /// <summary>The larger compression of the bolt in kN (Do or Du).</summary>
        private static double Compression(ISpacerBolt bolt)
        {
            return Math.Max(bolt.LoadDwd[Pointload.kN], bolt.LoadDws[Pointload.kN]);
        }

        #endregion

        #region Position checks

        public bool IsOBDETIAInPanel(IFPAnchor anchor)
        {
            return PanelOutline().Distance(PanelPoint(anchor)) <= 0;
        }

        public bool IsDSInPanel(ISpacerBolt bolt)
        {
            return PanelOutline().Distance(PanelPoint(bolt)) <= 0;
        }

        /// <summary>Distance in mm from the bolt to the nearest panel edge.</summary>
        public double GetMinEdgeDistanceToPanel(ISpacerBolt bolt)
        {
            return -PanelOutline().Distance(PanelPoint(bolt));
        }

        /// <summary>-1 inside an opening, 1 within the anchor's edge distance crmin of one, else 0.</summary>
        public int IsOBDETIATooCloseToOpening(IFPAnchor anchor)
        {
            return OpeningCheck(PanelPoint(anchor), anchor.crmin[Linear.mm]);
        }

        /// <summary>
        /// The cast-in part hangs hx below the anchor point: 1 when an opening lies on it or within its edge
        /// distance brmin, -1 when the anchor point lies in an opening, else 0.
        /// </summary>
        public int IsOBDETIAEinbauteilTooCloseToOpening(IFPAnchor anchor)
        {
            C2DPoint top = PanelPoint(anchor);
            if (DistanceToOpening(top) < 0)
                return -1;
            C2DLine part = new C2DLine(top, new C2DPoint(top.x, top.y - anchor.hx[Linear.mm]));
            foreach (C2DPolygon opening in OpeningOutlines())
            {
                List<C2DPoint> corners = new List<C2DPoint>();
                opening.GetPointsCopy(corners);
                double dist = Math.Min(opening.Distance(part.GetPointFrom()), opening.Distance(part.GetPointTo()));
                foreach (C2DPoint corner in corners)
                    dist = Math.Min(dist, part.Distance(corner));
                if (opening.Crosses(part, new List<C2DPoint>()) || dist < anchor.brmin[Linear.mm])
                    return 1;
            }
            return 0;
        }

        /// <summary>With SL30 the foot of the cast-in part (hx below the anchor) keeps brmin to the bottom edge.</summary>
        public bool IsDist2BottomEdgeOK(IFPAnchor anchor)
        {
            return PanelPoint(anchor).y - anchor.hx[Linear.mm] >= anchor.brmin[Linear.mm];
        }

        /// <summary>With SL30 an anchor inside an opening or within crmin of one cannot be placed.</summary>
        public bool IsFPASL30TooCloseToOpening(IFPAnchor anchor)
        {
            return OpeningCheck(PanelPoint(anchor), anchor.crmin[Linear.mm]) != 0;
        }

        /// <summary>An HFV-SL30 unit keeps 250 mm to openings, as to the panel edges.</summary>
        public bool IsHFVSL30TooCloseToOpening(C2DPoint pt)
        {
            return OpeningCheck(pt, 250) != 0;
        }

        public bool IsDSSL30TooCloseToOpening(ISpacerBolt SpacerBolt, double mindist)
        {
            return OpeningCheck(PanelPoint(SpacerBolt), mindist) != 0;
        }

        /// <summary>
        /// -1 inside an opening; 1 when an opening cuts the punching perimeter (radius e/2 + 2·d around the
        /// bolt, d the effective depth below its plate); else 0 (also for a thread the table lacks).
        /// </summary>
        public int IsDSTooCloseToOpening(ISpacerBolt SpacerBolt)
        {
            Druckschraube ds = TableDS(SpacerBolt);
            double radius = ds == null ? 0 : ds.e / 2 + 2 * EffectiveDepth(ds);
            return OpeningCheck(PanelPoint(SpacerBolt), radius);
        }

        /// <summary>As IsDSTooCloseToOpening for the concrete cone (radius 1.5·Hef).</summary>
        public int IsDSHefTooCloseToOpening(ISpacerBolt SpacerBolt)
        {
            Druckschraube ds = TableDS(SpacerBolt);
            return OpeningCheck(PanelPoint(SpacerBolt), ds == null ? 0 : 1.5 * ds.Hef);
        }

        /// <summary>
        /// One flag per cast-in DS bolt (TL, TR, BL, BR): true while its punching perimeter (e + 4·d) and its
        /// spacing Smin keep clear of every other cast-in DS bolt. Returns true when any bolt is too close.
        /// </summary>
        public bool IsDSTooCloseToDS(out bool[] distOK)
        {
            ISpacerBolt[] bolts = { Position.SpacerBoltTL, Position.SpacerBoltTR, Position.SpacerBoltBL, Position.SpacerBoltBR };
            distOK = new bool[] { true, true, true, true };
            for (int i = 0; i < 4; i++)
                for (int j = i + 1; j < 4; j++)
                {
                    Druckschraube di = TableDS(bolts[i]), dj = TableDS(bolts[j]);
                    if (bolts[i].Kat != ESuportArt.SpacerBolt || bolts[j].Kat != ESuportArt.SpacerBolt || di == null || dj == null)
                        continue;
                    double required = Math.Max(Math.Max(di.e + 4 * EffectiveDepth(di), dj.e + 4 * EffectiveDepth(dj)), Math.Max(di.Smin, dj.Smin));
                    if (PanelPoint(bolts[i]).Distance(PanelPoint(bolts[j])) < required)
                        distOK[i] = distOK[j] = false;
                }
            return distOK.Contains(false);
        }

        #endregion

        #region Spacer-bolt proofs

        /// <summary>
        /// Punching shear after EN 1992-1-1 6.4.4 around the bolt's plate (width e): vrdct = vRd,c · u1 · d in kN
        /// with u1 = π (e + 4 d), vRd,c = 0.18/1.5 · k · (100 ρ fck)^(1/3) ≥ 0.035 k^1.5 fck^0.5, k = 1 + √(200/d) ≤ 2,
        /// ρ = reinforcement (cm²/m) / d ≤ 0.02; ved is the bolt's compression.
        /// </summary>
        public bool DruckschraubeDurchstanzNachweisEC(ISpacerBolt SpacerBolt, out double vrdct, out double ved)
        {
            ved = Compression(SpacerBolt);
            vrdct = 0;
            Druckschraube ds = TableDS(SpacerBolt);
            double d = ds == null ? 0 : EffectiveDepth(ds);
            if (d <= 0)
                return false;
            double fck = Fck();
            double k = Math.Min(1 + Math.Sqrt(200 / d), 2.0);
            double rho = Math.Min(Position.Material.Reinforcement / 10 / d, 0.02);
            double vrdc = Math.Max(0.18 / 1.5 * k * Math.Pow(100 * rho * fck, 1.0 / 3.0), 0.035 * Math.Pow(k, 1.5) * Math.Sqrt(fck));
            vrdct = vrdc * Math.PI * (ds.e + 4 * d) * d / 1000;
            return ved <= vrdct;
        }

        /// <summary>
        /// Buckling of the bolt across the cavity (pinned ends, length = cavity) after EN 1993-1-1 6.3.1 with
        /// curve c: Nedbk = χ · A · fyk / 1.1 in kN on the core diameter DSC.
        /// </summary>
        public bool DruckschraubeKnickNachweis(ISpacerBolt SpacerBolt, out double Nedbk)
        {
            Nedbk = 0;
            Druckschraube ds = TableDS(SpacerBolt);
            if (ds == null)
                return false;
            double area = Math.PI * ds.DSC * ds.DSC / 4;
            double inertia = Math.PI * Math.Pow(ds.DSC, 4) / 64;
            double length = Math.Max(SpacerBolt.Cavity, 1);
            double ncr = Math.PI * Math.PI * ds.EMODUL * inertia / (length * length);
            double lambda = Math.Sqrt(area * ds.FYK / ncr);
            double phi = 0.5 * (1 + 0.49 * (lambda - 0.2) + lambda * lambda);
            double chi = Math.Min(1.0, 1 / (phi + Math.Sqrt(phi * phi - lambda * lambda)));
            Nedbk = chi * area * ds.FYK / 1.1 / 1000;
            return Compression(SpacerBolt) <= Nedbk;
        }

        /// <summary>
        /// Partial-area pressure under the bolt's head (diameter DK) after EN 1992-1-1 6.7:
        /// Nedtfp = Ac0 · fcd · d1 / DK ≤ 3 · fcd · Ac0 in kN, d1 = min(3 DK, DK + 2 · depth), fcd = 0.85 fck / 1.5.
        /// </summary>
        public bool DruckschraubeTeilflaechenpressungNachweis(ISpacerBolt SpacerBolt, out double Nedtfp)
        {
            Nedtfp = 0;
            Druckschraube ds = TableDS(SpacerBolt);
            if (ds == null)
                return false;
            double fcd = 0.85 * Fck() / 1.5;
            double ac0 = Math.PI * ds.DK * ds.DK / 4;
            double d1 = Math.Min(3 * ds.DK, ds.DK + 2 * Math.Max(EffectiveDepth(ds), 0));
            Nedtfp = ac0 * fcd * d1 / ds.DK / 1000;
            return Compression(SpacerBolt) <= Nedtfp;
        }

        /// <summary>
        /// The cast-in socket carries the bolt's load up to the table's Nrd_g. Sets the bolt's socket
        /// resistances Nrdg, Nrdw and its concrete cone Nrdc = 7.7 · √fck · Hef^1.5 / 1.5 (EN 1992-4, cracked).
        /// </summary>
        public bool CheckResistanceValueOfSocket(ISpacerBolt SpacerBolt)
        {
            Druckschraube ds = TableDS(SpacerBolt);
            if (ds == null)
                return false;
            SpacerBolt.Nrdg[Pointload.kN] = ds.Nrd_g;
            SpacerBolt.Nrdw[Pointload.kN] = ds.Nrd_w;
            SpacerBolt.Nrdc[Pointload.kN] = 7.7 * Math.Sqrt(Fck()) * Math.Pow(ds.Hef, 1.5) / 1.5 / 1000;
            return Math.Max(Math.Abs(SpacerBolt.LoadDwd[Pointload.kN]), Math.Abs(SpacerBolt.LoadDws[Pointload.kN])) <= ds.Nrd_g;
        }

        /// <summary>The bolt in the SL30 system carries its load up to the table's Nrd_w.</summary>
        public bool CheckResistanceValueOfDSSL30(ISpacerBolt SpacerBolt)
        {
            Druckschraube ds = TableDS(SpacerBolt);
            return ds != null && Math.Max(Math.Abs(SpacerBolt.LoadDwd[Pointload.kN]), Math.Abs(SpacerBolt.LoadDws[Pointload.kN])) <= ds.Nrd_w;
        }

        #endregion

        #region Selection

        /// <summary>
        /// HFV bolts get their combination from selectHFV. DS bolts take the smallest thread of their series
        /// (DS13, DS18, DS25 columns of TAB_DS) whose Nrd_g carries Do and Du, their length, and an LD when
        /// they lift off. Returns false when nothing fits.
        /// </summary>
        public bool selectHorizontalAnchor(ISpacerBolt spacerBolt)
        {
            if (spacerBolt.Type == EHorizontalAnchorType.HFV)
                return selectHFV(spacerBolt);

            Func<Druckschraube, bool> series;
            switch (spacerBolt.Type)
            {
                case EHorizontalAnchorType.DS13: series = ds => ds.DS13; break;
                case EHorizontalAnchorType.DS18: series = ds => ds.DS18; break;
                case EHorizontalAnchorType.DS25: series = ds => ds.DS25; break;
                default: return false;
            }
            double load = Math.Max(Math.Abs(spacerBolt.LoadDwd[Pointload.kN]), Math.Abs(spacerBolt.LoadDws[Pointload.kN]));
            Druckschraube selected = availableDS.FirstOrDefault(ds => series(ds) && ds.Nrd_g >= load);
            if (selected == null)
            {
                spacerBolt.Thread = "";
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_NOTAVAILABLE, CalcResource.DS_NOTAVAILABLE);
                return false;
            }
            spacerBolt.Thread = selected.Thread.ToString();
            spacerBolt.Frd[Pointload.kN] = selected.Nrd_g;
            spacerBolt.CalcDSLength();
            if (spacerBolt.LiftOffLoad[Pointload.kN] < 0)
                return selectLD(spacerBolt);
            return true;
        }

        private static readonly string[] ldSizes = { "LD-2.0", "LD-3.5", "LD-6.0" };

        /// <summary>The smallest LD whose LDFrd holds the suction Du; an LD overload message when none does.</summary>
        public bool selectLD(ISpacerBolt SpacerBolt)
        {
            foreach (string ld in ldSizes)
            {
                SpacerBolt.LD = ld;
                if (SpacerBolt.LDFrd[Pointload.kN] >= -SpacerBolt.LoadDws[Pointload.kN])
                    return true;
            }
            SpacerBolt.LD = "";
            Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.LD_OVERLOAD, CalcResource.LD_OVERLOAD);
            return false;
        }

        /// <summary>The anchor's fixing as "type thread", empty without a fixing.</summary>
        public string selectFixing(IFPAnchor FPAnchor)
        {
            if (FPAnchor.fixingType == EFixingArt.None || FPAnchor.fixingType == EFixingArt.Max)
                return "";
            return string.Format("{0} {1}", FPAnchor.fixingType, FPAnchor.fixingThread).Trim();
        }

        /// <summary>Selects all four spacer bolts for the current loads, then checks the rules.</summary>
        public void autoselection()
        {
            selectHorizontalAnchor(Position.SpacerBoltTL);
            selectHorizontalAnchor(Position.SpacerBoltTR);
            selectHorizontalAnchor(Position.SpacerBoltBL);
            selectHorizontalAnchor(Position.SpacerBoltBR);
            CheckSelection();
        }

        /// <summary>
        /// The names of the HFV combinations that carry the bolt's loads as favourite (in the order of
        /// availabeHFVKombi). Each is tried with selectHFV; the bolt, the side marks and the messages are
        /// restored afterwards.
        /// </summary>
        public List<string> GetSuitableHFVList(IPosition Position, ISpacerBolt spacerBolt)
        {
            List<string> suitable = new List<string>();
            string fav = spacerBolt.FavHFV, thread = spacerBolt.Thread, hfvB = spacerBolt.HFV_B, ld = spacerBolt.LD;
            string hfvBL = Position.HFVBL, hfvBR = Position.HFVBR;
            double group = spacerBolt.LoadGroup[Pointload.kN], frd = spacerBolt.Frd[Pointload.kN];
            int messages = Position.Results.MessageList.Count;
            foreach (string kombi in availabeHFVKombi)
            {
                spacerBolt.FavHFV = kombi;
                spacerBolt.HFV_B = hfvB;
                if (selectHFV(spacerBolt) && spacerBolt.Thread == kombi)
                    suitable.Add(spacerBolt.Name);
                Position.HFVBL = hfvBL;
                Position.HFVBR = hfvBR;
            }
            while (Position.Results.MessageList.Count > messages)
                Position.Results.MessageList.RemoveAt(Position.Results.MessageList.Count - 1);
            spacerBolt.FavHFV = fav; spacerBolt.Thread = thread; spacerBolt.HFV_B = hfvB; spacerBolt.LD = ld;
            spacerBolt.LoadGroup[Pointload.kN] = group; spacerBolt.Frd[Pointload.kN] = frd;
            return suitable;
        }

        #endregion
    }
}
