using OBDETIA.Contracts;
using OBDETIA.Project;
using SellaVia.Measurement;
using SellaVia.Z88;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;

namespace OBDETIA.Calculation
{
    /// <summary>
    /// The FEM design code (Z88). The anchors carry the vertical loads as in the classic code
    /// (CalculateAnchorForces: statics of the two anchors, their type and inclination α). The panel is then
    /// solved by Z88 as a solid (layered 8-node hexahedra) in millimetres and newtons: x from the left edge,
    /// y down from the top edge (so the dead weight acts in +y), z through the thickness from the back face
    /// (z = 0, towards the wall) to the front face. Supports: the anchors hold Uy at mid-thickness (the left
    /// one Ux as well), the spacer bolts hold Uz on the back face. The anchor rods pull the panel towards
    /// the wall with Fv · tan α, applied at the anchors. Load cases and combinations follow the classic
    /// spacer-bolt cases (G, G+Wd, G+Ws with the dowel loads' parts, each vertical load, each horizontal load, design
    /// factors included); the support reactions per combination become the anchor and spacer-bolt forces.
    /// The run goes on the background worker; a failed Z88 run ends with its message and no forces.
    /// </summary>
    internal class CalculationFEM : CalculationCore, ICalculationFEM
    {
        // Reactions of one homogeneous material on rigid supports do not depend on its modulus.
        private const double EConcrete = 30000, NuConcrete = 0.2;

        /// <summary>As CalculationService.IsSuccessful for FEM: both anchors selected, input and output written.</summary>
        public override bool IsSuccessful
        {
            get
            {
                return Position != null && Position.FPAnchorL.Alpha != 0 && Position.FPAnchorR.Alpha != 0
                    && !string.IsNullOrEmpty(Position.Results.Input) && !string.IsNullOrEmpty(Position.Results.Output);
            }
        }

        /// <summary>The Z88 project folder: FPAFEM\OBDETIAProject\tempPrj\1 beside the program, where the mesh viewer looks.</summary>
        public static string ProjectPath
        {
            get
            {
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return Path.Combine(dir, "FPAFEM", "OBDETIAProject", "tempPrj", "1") + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// The spacer-bolt (and anchor) forces from the Z88 run.
        /// </summary>
        protected override bool CalculateSpacerBolts()
        {
            return CalculateFEM();
        }

        /// <summary>
        /// Writes z88.xml, runs Z88 and reads the reactions. False, with the run's message, when Z88 fails.
        /// </summary>
        protected bool CalculateFEM()
        {
            string dir = ProjectPath;
            // A fresh folder each run: no result of an earlier run can be read as this one's.
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);

            List<string> names = new List<string>();
            XmlSerializationHelper model = BuildModel(names);
            using (FileStream fs = File.Create(dir + "z88.xml"))
                new XmlSerializer(typeof(XmlSerializationHelper)).Serialize(fs, model);

            Z88Calculation z88 = new Z88Calculation { ProjectPath = dir };
            z88.attach(new Z88Progress(this));
            string error = Run(z88);
            if (error != null || !z88.IsSuccessful)
            {
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.OBDETIA_Z88_FAILED,
                    string.Format("The FEM calculation (Z88) failed: {0}", error ?? "cancelled"));
                return false;
            }

            double t = Position.Geometry.sb_f[Linear.mm], h = Position.Geometry.sb_h[Linear.mm];
            ISpacerBolt[] bolts = { Position.SpacerBoltTL, Position.SpacerBoltTR, Position.SpacerBoltBL, Position.SpacerBoltBR };
            IList<IMeasurementProperty<Pointload>>[] lists = { Position.Results.SpacerBoltForcesTL, Position.Results.SpacerBoltForcesTR, Position.Results.SpacerBoltForcesBL, Position.Results.SpacerBoltForcesBR };
            GeoLib.C2DPoint[] anchorPts = { PanelPoint(Position.FPAnchorL), PanelPoint(Position.FPAnchorR) };
            foreach (var list in lists)
                list.Clear();
            Position.Results.SpacerBoltLoadCombiList.Clear();
            StringBuilder output = new StringBuilder();
            output.AppendLine("Support reactions [kN]: combination  anchor L  anchor R  bolt TL  bolt TR  bolt BL  bolt BR");

            // Combinations 1..n as written; the design total "G,d" repeats the first (G).
            int v = 0;
            for (int c = 1; c <= names.Count; c++)
            {
                Dictionary<int, double> uy = new Dictionary<int, double>(), uz = new Dictionary<int, double>();
                z88.GetReactionForcesZ88(c, 2, uy);
                z88.GetReactionForcesZ88(c, 3, uz);
                // Anchors: the support pushes up (-y) against the load; bolts: compression is the push off the wall (+z).
                double[] fv = anchorPts.Select(p => -Reaction(z88, uy, 2, p.x, h - p.y, t / 2) / 1000).ToArray();
                double[] fh = bolts.Select(b => PanelPoint(b)).Select(p => Reaction(z88, uz, 3, p.x, h - p.y, 0) / 1000).ToArray();
                for (int b = 0; b < 4; b++)
                {
                    IMeasurementProperty<Pointload> f = new MeasurementProperty<Pointload>("loadDs");
                    f[Pointload.kN] = fh[b];
                    lists[b].Add(f);
                }
                Position.Results.SpacerBoltLoadCombiList.Add(new LoadCombination(names[c - 1], c, names[c - 1], new List<int>() { c }));
                // The anchor forces of G and of each vertical load (the first entries of the statics' lists).
                int a = c == 1 ? 0 : names[c - 1][0] == 'v' ? ++v : -1;
                if (a >= 0)
                {
                    Position.Results.FPAnchorForcesL[a][Pointload.kN] = fv[0];
                    Position.Results.FPAnchorForcesR[a][Pointload.kN] = fv[1];
                }
                output.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}  {1:0.###}  {2:0.###}  {3:0.###}  {4:0.###}  {5:0.###}  {6:0.###}",
                    names[c - 1], fv[0], fv[1], fh[0], fh[1], fh[2], fh[3]));
            }
            for (int b = 0; b < 4; b++)
            {
                IMeasurementProperty<Pointload> f = new MeasurementProperty<Pointload>("loadDs");
                f[Pointload.kN] = lists[b][0][Pointload.kN];
                lists[b].Add(f);
            }
            Position.Results.SpacerBoltLoadCombiList.Add(new LoadCombination("G,d", names.Count + 1, "G,d", new List<int>() { 1 }));

            Position.Results.Input = File.ReadAllText(dir + "z88.xml");
            Position.Results.Output = output.ToString();
            return true;
        }

        /// <summary>The reaction of the support written at (x, y, z) on that freedom, from one combination's reactions by node.</summary>
        private static double Reaction(Z88Calculation z88, Dictionary<int, double> reactions, int freedom, double x, double y, double z)
        {
            SellaVia.Z88.Z88BoundaryConditon bc = z88.Boundaryconditions.First(b => b.Flag == 2 && b.FreedomIndex == freedom && b.LocationX == x && b.LocationY == y && b.LocationZ == z);
            return reactions[bc.NodeNr];
        }

        /// <summary>
        /// The model of the position: the concrete, the panel with its openings and strengthenings, the
        /// supports (load case 1, part of every combination) and the factored loads per load case, one
        /// combination per classic spacer-bolt case; names gets the combinations' names.
        /// </summary>
        private XmlSerializationHelper BuildModel(List<string> names)
        {
            double l = Position.Geometry.sb_l[Linear.mm], h = Position.Geometry.sb_h[Linear.mm], t = Position.Geometry.sb_f[Linear.mm];
            double gammaG = Position.Loads.DeadLoadFactor, gammaQ = Position.Loads.LiveLoadFactor;
            XmlSerializationHelper model = new XmlSerializationHelper();

            // Graphics: the body first, then openings and strengthenings (rectangles from their lower left corner).
            Func<ShapeCat, double, double, double, double, double, bool, FemGraphicsPolyLine> rect = (shape, x, y, b, hh, thick, hidden) => new FemGraphicsPolyLine
            {
                Shape = shape, Thick = thick, IsHidden = hidden, IsClosed = true, Material = "Concrete",
                Points = new[] { new Point(x, h - y - hh), new Point(x + b, h - y - hh), new Point(x + b, h - y), new Point(x, h - y) }
            };
            model.Graphics.Add(rect(ShapeCat.Body, 0, 0, l, h, t, false));
            double volume = l * h * t;
            foreach (IOpening o in Position.OpeningList)
            {
                model.Graphics.Add(rect(ShapeCat.Opening, o.x[Linear.mm], o.y[Linear.mm], o.b[Linear.mm], o.h[Linear.mm], t, false));
                volume -= o.b[Linear.mm] * o.h[Linear.mm] * t;
            }
            foreach (IStrenthening s in Position.StrentheningList)
            {
                // Strengthening on the back side (towards the wall) lies below the back face.
                model.Graphics.Add(rect(ShapeCat.Strenthening, s.x[Linear.mm], s.y[Linear.mm], s.b[Linear.mm], s.h[Linear.mm], s.d[Linear.mm], s.refSide == EBaseSide.BackSide));
                volume += s.b[Linear.mm] * s.h[Linear.mm] * s.d[Linear.mm];
            }
            // The density makes the model's dead weight the design dead weight G · γG (N/mm³).
            model.Materials.Add(new FemMaterial { Name = "Concrete", Description = Position.Material.Concrete, EModul = EConcrete, Poisonratio = NuConcrete,
                Density = Position.Loads.Weight.Fd[Pointload.N] * gammaG / volume });

            // Supports.
            GeoLib.C2DPoint al = PanelPoint(Position.FPAnchorL), ar = PanelPoint(Position.FPAnchorR);
            model.Displacements.Add(new FemDisplacement(1, EDegreeOfFreedom.Ux, al.x, h - al.y, t / 2, 0));
            model.Displacements.Add(new FemDisplacement(1, EDegreeOfFreedom.Uy, al.x, h - al.y, t / 2, 0));
            model.Displacements.Add(new FemDisplacement(1, EDegreeOfFreedom.Uy, ar.x, h - ar.y, t / 2, 0));
            foreach (ISpacerBolt bolt in new[] { Position.SpacerBoltTL, Position.SpacerBoltTR, Position.SpacerBoltBL, Position.SpacerBoltBR })
            {
                GeoLib.C2DPoint p = PanelPoint(bolt);
                model.Displacements.Add(new FemDisplacement(1, EDegreeOfFreedom.Uz, p.x, h - p.y, 0, 0));
            }

            // The anchor rods' pulls towards the wall (-z) of anchor-force entry i.
            double tanL = Math.Tan(Position.FPAnchorL.Alpha * Resources.CalcResource.DegToRad);
            double tanR = Math.Tan(Position.FPAnchorR.Alpha * Resources.CalcResource.DegToRad);
            Action<int, int> pulls = (lc, i) =>
            {
                model.Loads.Add(new FemPointLoad("pull L", "", lc, ELoadCat.Permanent, EDegreeOfFreedom.Uz, al.x, h - al.y, t / 2, -Position.Results.FPAnchorForcesL[i][Pointload.N] * tanL));
                model.Loads.Add(new FemPointLoad("pull R", "", lc, ELoadCat.Permanent, EDegreeOfFreedom.Uz, ar.x, h - ar.y, t / 2, -Position.Results.FPAnchorForcesR[i][Pointload.N] * tanR));
            };

            // 2: G; 3: wind pressure; 4: wind suction (N/mm², pressure on the front face pushes towards the wall).
            model.Loads.Add(new FemDeadWeightLoad("G", "dead weight", 2, ELoadCat.Permanent, EDegreeOfFreedom.Uy, Position.Loads.Weight.Fd[Pointload.N] * gammaG));
            pulls(2, 0);
            double wd = Position.Loads.Windload.Wd[Distributedload.kN_m2] * gammaQ / 1000, ws = -Position.Loads.Windload.Ws[Distributedload.kN_m2] * gammaQ / 1000;
            if (wd != 0)
                model.Loads.Add(new FemDistributedload("Wd", "wind pressure", 3, ELoadCat.Variable, EDegreeOfFreedom.Uz, wd));
            if (ws != 0)
                model.Loads.Add(new FemDistributedload("Ws", "wind suction", 4, ELoadCat.Variable, EDegreeOfFreedom.Uz, ws));
            // The dowel loads of slot 1 and 2 (design values) on the front face towards the wall, at the HFV points the
            // checks place (x from the left or right edge, 73 mm below y from the top): item 0 with G, 1 with the wind
            // pressure, 2 with the suction.
            for (int s = 0; s < 2; s++)
                for (int i = 0; i < 3; i++)
                {
                    IPointload load = (s == 0 ? Position.Loads.DowelFixing_1 : Position.Loads.DowelFixing_2)[i];
                    if (load.Fd[Pointload.N] != 0)
                        model.Loads.Add(new FemPointLoad(string.Format("d{0}.{1}", s + 1, i), "", 2 + i, i == 0 ? ELoadCat.Permanent : ELoadCat.Variable, EDegreeOfFreedom.Uz,
                            s == 0 ? load.x[Linear.mm] : l - load.x[Linear.mm], load.y[Linear.mm] + 73, t, -load.Fd[Pointload.N]));
                }
            Action<string, List<int>> combine = (name, cases) =>
            {
                names.Add(name);
                model.LoadCombinations.Add(new FemLoadCombination(name, names.Count, name, new List<int> { 1 }.Concat(cases).ToList()));
            };
            combine("G", new List<int> { 2 });
            combine("G+Wd", new List<int> { 2, 3 });
            combine("G+Ws", new List<int> { 2, 4 });

            // Each vertical load on the top edge at mid-thickness (x mirrored from the right as in the statics), with its pulls.
            int lcase = 5, k = 1;
            for (int i = 0; i < Position.Loads.VerticalLoads.Count; i++)
            {
                IPointload load = Position.Loads.VerticalLoads[i];
                if (load.Fd[Pointload.N] == 0)
                    continue;
                double x = load.refPt == EBasePt.TopRight || load.refPt == EBasePt.BottomRight ? l - load.x[Linear.mm] : load.x[Linear.mm];
                model.Loads.Add(new FemPointLoad(string.Format("v{0}", i + 1), "", lcase, ELoadCat.Variable, EDegreeOfFreedom.Uy, x, 0, t / 2, load.Fd[Pointload.N] * load.Gamma));
                pulls(lcase, k++);
                combine(string.Format("v{0}", i + 1), new List<int> { lcase++ });
            }
            // Each horizontal load on the front face, towards the wall.
            for (int i = 0; i < Position.Loads.HorizontalLoads.Count; i++)
            {
                IPointload load = Position.Loads.HorizontalLoads[i];
                if (load.Fd[Pointload.N] == 0)
                    continue;
                model.Loads.Add(new FemPointLoad(string.Format("h{0}", i + 1), "", lcase, ELoadCat.Variable, EDegreeOfFreedom.Uz, load.x[Linear.mm], h - load.y[Linear.mm], t, -load.Fd[Pointload.N] * load.Gamma));
                combine(string.Format("h{0}", i + 1), new List<int> { lcase++ });
            }
            return model;
        }

        /// <summary>
        /// Runs Z88 to its end and returns its error message, if any. Z88Calculation.Start blocks and hands its
        /// completion (and a failure, rethrown there) to the caller's synchronization context: this one runs it
        /// at once and keeps the failure.
        /// </summary>
        private static string Run(Z88Calculation z88)
        {
            CallerContext context = new CallerContext();
            SynchronizationContext caller = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try { z88.Start(); }
            catch (Exception ex) { context.Error = ex; }
            finally { SynchronizationContext.SetSynchronizationContext(caller); }
            // A failed run returns from Start before its completion has run.
            SpinWait.SpinUntil(() => !z88.IsBusy && context.Running == 0);
            return context.Error == null ? null : context.Error.Message;
        }

        private sealed class CallerContext : SynchronizationContext
        {
            public Exception Error;
            public int Running;

            public override void Post(SendOrPostCallback d, object state)
            {
                Interlocked.Increment(ref Running);
                try { d(state); }
                catch (Exception ex) { Error = ex; }
                finally { Interlocked.Decrement(ref Running); }
            }
        }

        /// <summary>Passes Z88's progress on to the calculation's listeners.</summary>
        private sealed class Z88Progress : IZ88CalculationProgressChangedListener
        {
            private readonly CalculationFEM core;
            public Z88Progress(CalculationFEM core) { this.core = core; }
            public void OnProgressChanged(object sender, ProgressChangedEventArgs e) { core.fireProgressChanged(e); }
        }
    }
}
