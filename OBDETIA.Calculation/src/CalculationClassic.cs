using OBDETIA.Contracts;
using OBDETIA.Project;
using SellaVia.Measurement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace OBDETIA.Calculation
{
    /// <summary>
    /// The classic design code. The anchors carry the vertical loads (CalculateAnchorForces); their inclined
    /// rods pull the panel towards the wall with Fh = Fv · tan α. The four spacer bolts carry everything
    /// normal to the panel: those pulls, wind pressure and suction on the panel area, the dowel loads and the
    /// horizontal loads. The panel is a rigid plate on four equally stiff bolts, so each load case gives bolt forces
    /// F = a + b·x + c·y (compression positive) that balance the loads in force and in both moments.
    /// The run goes on the background worker; Cancel ends it and clears the results.
    /// </summary>
    internal class CalculationClassic : CalculationCore, ICalculationClassic
    {
        public override bool IsSuccessful
        {
            get { return Position != null && Position.FPAnchorL.Alpha != 0 && Position.FPAnchorR.Alpha != 0; }
        }

        /// <summary>
        /// The spacer-bolt forces by the statics of the rigid panel.
        /// </summary>
        protected override bool CalculateSpacerBolts()
        {
            CalculateSpacerBoltForces();
            return true;
        }

        /// <summary>
        /// Fills Results.SpacerBoltForcesTL/TR/BL/BR (kN, design values) and SpacerBoltLoadCombiList in the
        /// order CalculateMinMaxDoDuandSuctionload reads: G, G+Wd, G+Ws (the dowel loads' dead part with G, their
        /// wind parts with their wind), each non-zero vertical load, each non-zero horizontal load, and last the
        /// permanent total G again.
        /// </summary>
        protected void CalculateSpacerBoltForces()
        {
            double gammaQ = Position.Loads.LiveLoadFactor;
            double tanL = Math.Tan(Position.FPAnchorL.Alpha * Resources.CalcResource.DegToRad);
            double tanR = Math.Tan(Position.FPAnchorR.Alpha * Resources.CalcResource.DegToRad);
            GeoLib.C2DPoint ptL = PanelPoint(Position.FPAnchorL), ptR = PanelPoint(Position.FPAnchorR);

            // The rods' pulls of one load case, from its entry in the anchor force lists.
            Func<int, List<double[]>> anchorPulls = i => new List<double[]> {
                new[] { Position.Results.FPAnchorForcesL[i][Pointload.kN] * tanL, ptL.x, ptL.y },
                new[] { Position.Results.FPAnchorForcesR[i][Pointload.kN] * tanR, ptR.x, ptR.y } };

            // Wind on the panel area without the openings plus the openings flagged for wind (bWindload) at their
            // own centres, acting at the centre of that area (kN, mm).
            double l = Position.Geometry.sb_l[Linear.mm], h = Position.Geometry.sb_h[Linear.mm];
            double area = l * h, ax = area * l / 2, ay = area * h / 2;
            foreach (IOpening o in Position.OpeningList.Where(o => !o.bWindload))
            {
                double a = o.b[Linear.mm] * o.h[Linear.mm];
                area -= a;
                ax -= a * (o.x[Linear.mm] + o.b[Linear.mm] / 2);
                ay -= a * (o.y[Linear.mm] + o.h[Linear.mm] / 2);
            }
            double[] centre = { ax / area, ay / area };
            double wd = Position.Loads.Windload.Wd[Distributedload.kN_m2] * area / 1e6 * gammaQ;
            double ws = -Position.Loads.Windload.Ws[Distributedload.kN_m2] * area / 1e6 * gammaQ;

            // The dowel loads' item i (0 dead load, 1 wind pressure, 2 wind suction; design values, kN) of slot 1 and 2
            // at the HFV points the checks place: x from the left (1) or right (2) edge, 73 mm below y from the top.
            Func<int, IEnumerable<double[]>> dowels = i => new[] { Position.Loads.DowelFixing_1, Position.Loads.DowelFixing_2 }.Select((d, s) =>
                new[] { d[i].Fd[Pointload.kN], s == 0 ? d[i].x[Linear.mm] : l - d[i].x[Linear.mm], h - d[i].y[Linear.mm] - 73 });

            List<string> names = new List<string>();
            List<List<double[]>> cases = new List<List<double[]>>();
            List<double[]> g = anchorPulls(0).Concat(dowels(0)).ToList();
            names.Add("G"); cases.Add(g);
            names.Add("G+Wd"); cases.Add(g.Concat(new[] { new[] { wd, centre[0], centre[1] } }).Concat(dowels(1)).ToList());
            names.Add("G+Ws"); cases.Add(g.Concat(new[] { new[] { ws, centre[0], centre[1] } }).Concat(dowels(2)).ToList());
            int k = 1;
            for (int i = 0; i < Position.Loads.VerticalLoads.Count; i++)
                if (Position.Loads.VerticalLoads[i].Fd[Pointload.N] != 0)
                {
                    names.Add(string.Format("v{0}", i + 1));
                    cases.Add(anchorPulls(k++));
                }
            for (int i = 0; i < Position.Loads.HorizontalLoads.Count; i++)
            {
                IPointload load = Position.Loads.HorizontalLoads[i];
                if (load.Fd[Pointload.N] != 0)
                {
                    names.Add(string.Format("h{0}", i + 1));
                    cases.Add(new List<double[]> { new[] { load.Fd[Pointload.kN] * load.Gamma, load.x[Linear.mm], load.y[Linear.mm] } });
                }
            }
            names.Add("G,d"); cases.Add(g);

            ISpacerBolt[] bolts = { Position.SpacerBoltTL, Position.SpacerBoltTR, Position.SpacerBoltBL, Position.SpacerBoltBR };
            IList<IMeasurementProperty<Pointload>>[] lists = { Position.Results.SpacerBoltForcesTL, Position.Results.SpacerBoltForcesTR, Position.Results.SpacerBoltForcesBL, Position.Results.SpacerBoltForcesBR };
            GeoLib.C2DPoint[] pts = bolts.Select(b => PanelPoint(b)).ToArray();
            foreach (var list in lists)
                list.Clear();
            Position.Results.SpacerBoltLoadCombiList.Clear();
            for (int c = 0; c < cases.Count; c++)
            {
                double[] forces = RigidPlate(pts, cases[c]);
                for (int b = 0; b < 4; b++)
                {
                    IMeasurementProperty<Pointload> f = new MeasurementProperty<Pointload>("loadDs");
                    f[Pointload.kN] = forces[b];
                    lists[b].Add(f);
                }
                Position.Results.SpacerBoltLoadCombiList.Add(new LoadCombination(names[c], c + 1, names[c], new List<int>() { c + 1 }));
            }
        }

        /// <summary>
        /// Forces of equally stiff supports under a rigid plate: F = a + b·(x - x̄) + c·(y - ȳ) with the
        /// supports' centre (x̄, ȳ), solved from ΣF = ΣP, ΣF·x = ΣP·x, ΣF·y = ΣP·y. loads are {P, x, y}.
        /// </summary>
        private static double[] RigidPlate(GeoLib.C2DPoint[] pts, List<double[]> loads)
        {
            int n = pts.Length;
            double xm = pts.Average(p => p.x), ym = pts.Average(p => p.y);
            double sxx = 0, syy = 0, sxy = 0;
            foreach (var p in pts)
            {
                sxx += (p.x - xm) * (p.x - xm);
                syy += (p.y - ym) * (p.y - ym);
                sxy += (p.x - xm) * (p.y - ym);
            }
            double sum = loads.Sum(q => q[0]);
            double mx = loads.Sum(q => q[0] * (q[1] - xm));
            double my = loads.Sum(q => q[0] * (q[2] - ym));
            double det = sxx * syy - sxy * sxy;
            double b = det == 0 ? 0 : (mx * syy - my * sxy) / det;
            double c = det == 0 ? 0 : (my * sxx - mx * sxy) / det;
            return pts.Select(p => sum / n + b * (p.x - xm) + c * (p.y - ym)).ToArray();
        }
    }
}
