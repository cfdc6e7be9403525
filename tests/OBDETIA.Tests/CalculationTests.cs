using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Threading;
using OBDETIA.Calculation;
using OBDETIA.Contracts;
using OBDETIA.Project;
using OBDETIA.Services;
using OBDETIA.ViewModel;
using OBDETIA.ViewModel.Resources;
using SellaVia.Common;
using SellaVia.Data;
using SellaVia.Measurement;
using Xunit;

namespace OBDETIA.Tests
{
    /// <summary>
    /// The Classic and FEM cores as the calculation service starts them (InitServices on the registry with the
    /// database, factory and design-code services, attach of a listener, Calculate), on a Position of OBDETIA.Project.
    /// The service itself does not run under Mono (it calls members of the view controller, below).
    /// The view controller's contract names the WPF DrawingCanvas, so no class implementing it loads under
    /// Mono; the core reads only IController.Model from it, so it gets a model holder through that base
    /// contract (Unsafe.As, no member of OBDETIA.Contracts.IViewController is called).
    /// </summary>
    public class CalculationTests
    {
        private interface IHeld { void Hold(IPosition position); }

        /// <summary>The calculation service as the proof texts use it: it answers the core that calculated.</summary>
        private class CoreService : RealProxy
        {
            private readonly ICalculationBase m_core;
            public CoreService(ICalculationBase core) : base(typeof(ICalculationService)) { m_core = core; }
            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                return new ReturnMessage(call.MethodName == "get_SelectedCalculationCore" ? m_core : null, null, 0, call.LogicalCallContext, call);
            }
        }

        private class Core : CalculationClassic, IHeld
        {
            public void Hold(IPosition position)
            {
                viewController = new ModelHolder(position).AsViewController();
            }

            public bool SelectHFV(ISpacerBolt bolt) => selectHFV(bolt);
        }

        private class FemCore : CalculationFEM, IHeld
        {
            public void Hold(IPosition position)
            {
                viewController = new ModelHolder(position).AsViewController();
            }
        }

        /// <summary>The project as the program's element service (the view controller, which Mono cannot load) holds it.</summary>
        private class ProjectService : IDataElementService
        {
            public static readonly ProjectService Instance = new ProjectService();
            public StructureData Root { get; set; }
            public string Name => "ProjectService";
            public bool IsDialogRequestEnabled { get; set; }
            public void Dispose() { }
            public void OnApplicationServiceLoadFinished(IApplicationService sender) { }
            public void DataSelectedElementChanging(object sender, EventArgs e) { }
            public void DataSelectedElementChanged(object sender, EventArgs e) { }
            public void GetObjectData(SerializationInfo info, StreamingContext context) { }
            public void ReplaceDataElement(StructureElement oldElement, StructureElement newElement) { }
            public void Add(StructureElement element) { }
            public bool Constains(DataElement element) => false;
            public StructureElement GetCurrentComponentElement(DataElement element) => null;
        }

        private class Listener : ICalculationCalculatedListener, ICalculationClearedListener, ICalculationStartedListener
        {
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
            public Action Started = () => { };
            public void OnCalculated(object sender, IResults result) { Done.Set(); }
            public void OnCleared(object sender, EventArgs e) { }
            public void OnStarted(object sender, EventArgs e) { Started(); }
        }

        // Panel 3.00 x 2.00 m, 14 cm thick, 12 cm cavity; anchors 50 cm from the sides, 20 cm below the top;
        // DS-18 bolts at the top and HFV bolts at the bottom, 40 cm from the sides and 30 cm from their edges.
        private const double L = 3000, H = 2000, G = 21, V1 = 2, XV1 = 1000, H1 = 1.5, XH1 = 1200, YH1 = 900, Wd = 0.8, Ws = 0.88;

        private static Position NewPosition(string concrete, double length = L, double height = H)
        {
            Position position = new Position();
            position.Geometry.sb_l[Linear.mm] = length;
            position.Geometry.sb_h[Linear.mm] = height;
            position.Geometry.sb_f[Linear.mm] = 140;
            position.Geometry.sb_b[Linear.mm] = 120;
            position.Geometry.sb_c[Linear.mm] = 30;
            position.Geometry.gravityX[Linear.mm] = length / 2;
            position.Material.Concrete = concrete;
            position.Material.ReinforcementD = 10;
            position.Material.Reinforcement = 5;
            foreach (IFPAnchor anchor in new[] { position.FPAnchorL, position.FPAnchorR })
            {
                anchor.OBDETIA_type = EAnchorType.OBDETIA_5;
                anchor.x[Linear.mm] = 500;
                anchor.y[Linear.mm] = 200;
            }
            foreach (ISpacerBolt bolt in new[] { position.SpacerBoltTL, position.SpacerBoltTR, position.SpacerBoltBL, position.SpacerBoltBR })
            {
                bolt.x[Linear.mm] = 400;
                bolt.y[Linear.mm] = 300;
                bolt.Kat = ESuportArt.SpacerBolt;
                bolt.Type = EHorizontalAnchorType.DS18;
                bolt.Cavity = 120;
            }
            foreach (ISpacerBolt bolt in new[] { position.SpacerBoltBL, position.SpacerBoltBR })
            {
                bolt.Type = EHorizontalAnchorType.HFV;
                bolt.FavHFV = "5/3/9";
            }
            position.SpacerBoltBL.refPt = EBasePt.Left;
            position.SpacerBoltBR.refPt = EBasePt.Right;
            position.Loads.DeadLoadFactor = 1.35;
            position.Loads.LiveLoadFactor = 1.5;
            position.Loads.Weight.Fd[Pointload.kN] = G;
            position.Loads.Windload.Wd[Distributedload.kN_m2] = Wd;
            position.Loads.Windload.Ws[Distributedload.kN_m2] = Ws;
            IPointload v = new VerticalLoad();
            v.Fd[Pointload.kN] = V1;
            v.x[Linear.mm] = XV1;
            v.Gamma = 1.5;
            position.Loads.VerticalLoads.Add(v);
            IPointload h = new HorizontalLoad();
            h.Fd[Pointload.kN] = H1;
            h.x[Linear.mm] = XH1;
            h.y[Linear.mm] = YH1;
            h.Gamma = 1.5;
            position.Loads.HorizontalLoads.Add(h);
            return position;
        }

        private static T Calculate<T>(IPosition position, Listener listener) where T : CalculationBase, IHeld, new()
        {
            IApplicationServices statics = ApplicationServices.getService<IApplicationService>();
            if (ApplicationServices.getService<IPlusService>() == null)
                statics.AddService(new PlusService());
            T core = new T();
            core.InitServices(DataBaseTests.Registry());
            core.Hold(position);
            core.attach(listener);
            core.Calculate(position);
            Assert.True(listener.Done.Wait(600000));
            return core;
        }

        private static double Sum(IPosition p, int i) => new[] { p.Results.SpacerBoltForcesTL, p.Results.SpacerBoltForcesTR, p.Results.SpacerBoltForcesBL, p.Results.SpacerBoltForcesBR }.Sum(f => f[i][Pointload.kN]);

        // Moment about the panel's left edge (x) and bottom edge (y) of the four bolt forces of case i.
        private static double[] Moments(IPosition p, int i)
        {
            double[] x = { 400, L - 400, 400, L - 400 }, y = { H - 300, H - 300, 300, 300 };
            var f = new[] { p.Results.SpacerBoltForcesTL, p.Results.SpacerBoltForcesTR, p.Results.SpacerBoltForcesBL, p.Results.SpacerBoltForcesBR };
            return new[] { Enumerable.Range(0, 4).Sum(b => f[b][i][Pointload.kN] * x[b]), Enumerable.Range(0, 4).Sum(b => f[b][i][Pointload.kN] * y[b]) };
        }

        [Fact]
        public void ClassicCalculationBalancesTheLoadsAndSelectsTheBolts()
        {
            Position position = NewPosition("C30/37");
            position.FPAnchorR.OBDETIA_type = EAnchorType.OBDETIA_3;
            Listener listener = new Listener();
            Core core = Calculate<Core>(position, listener);
            IResults results = position.Results;

            Assert.True(core.IsSuccessful);
            // Lengths (OBDETIA-5 left, OBDETIA-3 right, load class 16 kN): the TAB_LB_GEO hole next to zopt inside a
            // length class, and the class in the order number.
            Assert.Equal(new[] { "M", "XL" }, new[] { position.FPAnchorL.lb, position.FPAnchorR.lb });
            Assert.Equal(new[] { 275.0, 450.0 }, new[] { position.FPAnchorL.zsel[Linear.mm], position.FPAnchorR.zsel[Linear.mm] });
            Assert.Equal(new[] { "0240.030.00011", "0240.080.000XL" }, new[] { position.FPAnchorL.orderNo, position.FPAnchorR.orderNo });
            // Anchors: self weight and v1 by the lever rule between the anchors (500 mm from each side).
            double span = L - 1000;
            Assert.Equal(G * 1.35 * (L - 500 - L / 2) / span, results.FPAnchorForcesL[0][Pointload.kN], 6);
            Assert.Equal(G * 1.35, results.FPAnchorForcesL[0][Pointload.kN] + results.FPAnchorForcesR[0][Pointload.kN], 6);
            Assert.Equal(V1 * 1.5 * (L - 500 - XV1) / span, results.FPAnchorForcesL[1][Pointload.kN], 6);
            Assert.Equal(V1 * 1.5, results.FPAnchorForcesL[1][Pointload.kN] + results.FPAnchorForcesR[1][Pointload.kN], 6);

            // Spacer bolts, cases G, G+Wd, G+Ws, v1, h1, G: the pulls of the anchor rods (Fv tan α, anchors at
            // 500 mm from the sides, 200 mm below the top), the wind on the panel centre, h1 at its point.
            Assert.Equal(new[] { "G", "G+Wd", "G+Ws", "v1", "h1", "G,d" }, results.SpacerBoltLoadCombiList.Select(c => c.Name));
            double tanL = Math.Tan(position.FPAnchorL.Alpha * Math.PI / 180), tanR = Math.Tan(position.FPAnchorR.Alpha * Math.PI / 180);
            for (int i = 0; i < 2; i++)
            {
                int c = i == 0 ? 0 : 3;
                double pl = results.FPAnchorForcesL[i][Pointload.kN] * tanL, pr = results.FPAnchorForcesR[i][Pointload.kN] * tanR;
                Assert.Equal(pl + pr, Sum(position, c), 6);
                Assert.Equal(pl * 500 + pr * (L - 500), Moments(position, c)[0], 4);
                Assert.Equal((pl + pr) * (H - 200), Moments(position, c)[1], 4);
            }
            double wind = Wd * L * H / 1e6 * 1.5, suction = -Ws * L * H / 1e6 * 1.5, h1 = H1 * 1.5;
            Assert.Equal(wind, Sum(position, 1) - Sum(position, 0), 6);
            Assert.Equal(wind * L / 2, Moments(position, 1)[0] - Moments(position, 0)[0], 4);
            Assert.Equal(suction * H / 2, Moments(position, 2)[1] - Moments(position, 0)[1], 4);
            Assert.Equal(h1, Sum(position, 4), 6);
            Assert.Equal(h1 * XH1, Moments(position, 4)[0], 4);
            Assert.Equal(h1 * YH1, Moments(position, 4)[1], 4);

            // Do/Du of the bottom left bolt from its cases: G by γG, the worse wind, then v1 and h1 by sign.
            var bl = results.SpacerBoltForcesBL.Select(f => f[Pointload.kN]).ToArray();
            double g = bl[5], w1 = bl[1] - bl[0], w2 = bl[2] - bl[0];
            double expectedDo = (g >= 0 ? g : g / 1.35) + Math.Max(0, Math.Max(w1, w2)) + new[] { bl[3], bl[4] }.Where(f => f >= 0).Sum();
            double expectedDu = (g < 0 ? g : g / 1.35) + Math.Min(0, Math.Min(w1, w2)) + new[] { bl[3], bl[4] }.Where(f => f < 0).Sum();
            Assert.Equal(expectedDo, position.SpacerBoltBL.LoadDwd[Pointload.kN], 6);
            Assert.Equal(expectedDu, position.SpacerBoltBL.LoadDws[Pointload.kN], 6);

            // The favourite HFV carries the larger of Do and Du; the DS-18 bolts get a thread of their series.
            Assert.Equal("5/3/9", position.SpacerBoltBL.Thread);
            Assert.True(position.SpacerBoltBL.Frd[Pointload.kN] >= Math.Max(Math.Abs(expectedDo), Math.Abs(expectedDu)));
            double tl = Math.Max(Math.Abs(position.SpacerBoltTL.LoadDwd[Pointload.kN]), Math.Abs(position.SpacerBoltTL.LoadDws[Pointload.kN]));
            var ds18 = DataBaseTests.Registry().GetService<IDataBaseService>().readDataTable("select Thread, Nrd_g from TAB_DS where Enabled and DS18 order by Thread", "TAB_DS").Rows.Cast<System.Data.DataRow>();
            Assert.Equal(ds18.First(r => (double)r["Nrd_g"] >= tl)["Thread"].ToString(), position.SpacerBoltTL.Thread);
        }

        [Fact]
        public void PositionEnteredInThePanesIsAddedToTheProjectAndCalculated()
        {
            // The panes edit the view controller's position with the program's design-code service.
            IApplicationServices statics = ApplicationServices.getService<IApplicationService>();
            if (ApplicationServices.getService<IDesignCodeService>() == null)
                statics.AddService(DataBaseTests.Registry().GetService<IDesignCodeService>());
            Position position = NewPosition("C30/37");
            OBDETIA.Contracts.IViewController viewController = new ModelHolder(position).AsViewController();

            // General pane: design code, a 2.40 x 1.50 m panel 100 mm thick, C35/45; loads pane: the computed dead weight.
            GeneralInputControlViewModel general = new GeneralInputControlViewModel { ViewController = viewController };
            general.DesignCode = general.DesignCodes.Single(code => code.ID == EDesignCode.Classic);
            Func<double, string> text = mm => (mm / 1000 * general.LinearUnit.Factor).ToString(System.Globalization.CultureInfo.CurrentCulture);
            const double l = 2400;
            general.Length = text(l);
            general.Height = text(1500);
            general.Thickness = text(100);
            general.Concrete = general.Concretes.Single(concrete => concrete.Name == "C35/45").Name;
            // The computed dead weight takes the area (less openings) that Apply writes.
            position.Geometry.area[Surface.m2] = 2.4 * 1.5 - 0.8 * 1.0;
            new LoadInputViewModel { ViewController = viewController }.AutoWeight = true;
            double g = (2.4 * 1.5 - 0.8 * 1.0) * 0.1 * position.Material.SpecWeight;
            Assert.Equal(g, position.Loads.Weight.Fd[Pointload.kN], 9);
            Assert.Equal("C35/45", position.Material.Concrete);

            // Apply: the rectangle's centre of gravity, and the position the new project does not hold is added.
            position.Geometry.gravityX[Linear.mm] = l / 2;
            OBDETIAData project = new OBDETIAData();
            Assert.Null(project.CurrentComponentContains(position.Text));
            project.AddElement(position, true);
            Assert.Same(position, project.CurrentComponentContains(position.Text));

            Core core = Calculate<Core>(position, new Listener());
            Assert.True(core.IsSuccessful);
            Assert.Equal(g * 1.35 * (l - 500 - l / 2) / (l - 1000), position.Results.FPAnchorForcesL[0][Pointload.kN], 6);
        }

        [Fact]
        public void NewPositionWithTheAnchorPanesTypeAndBottomSupportGetsItsLengthClassAndOrderNumber()
        {
            // A new position as the program creates it, its centre of gravity as Apply writes it; the anchor pane
            // writes the anchors' types and the bottom bolts' support (concrete: the DS types, its DS-13 kept).
            Position position = new Position();
            position.Geometry.gravityX[Linear.mm] = position.Geometry.sb_l[Linear.mm] / 2;
            position.FPAnchorL.OBDETIA_type = EAnchorType.OBDETIA_5S;
            position.FPAnchorR.OBDETIA_type = EAnchorType.OBDETIA_ST;
            position.SpacerBoltBL.Kat = ESuportArt.Beton;
            position.SpacerBoltBR.Kat = ESuportArt.Beton;
            Core core = Calculate<Core>(position, new Listener());

            Assert.True(core.IsSuccessful);
            // zopt from the type's TAB_STB_GEO row; the length an inner hole of the TAB_LB_GEO row of its class,
            // within the row's spacing of zopt; the class ends the order number after the type's prefix.
            var lengths = DataBaseTests.Registry().GetService<IDataBaseService>().readDataTable("select * from TAB_LB_GEO", "TAB_LB_GEO").Rows.Cast<System.Data.DataRow>();
            foreach (IFPAnchor anchor in new[] { position.FPAnchorL, position.FPAnchorR })
            {
                System.Data.DataRow row = lengths.Single(r => (double)r["Laststufe_kN"] == anchor.LoadGroup[Pointload.kN] && (string)r["L_Kat"] == anchor.lb);
                Assert.Contains(anchor.zsel[Linear.mm], Enumerable.Range(2, (int)row["nHoles"] - 2).Select(z => (double)(int)row["Z" + z]));
                Assert.True(Math.Abs(anchor.zsel[Linear.mm] - anchor.zopt[Linear.mm]) < (double)row["a"]);
            }
            Assert.Equal(16, position.FPAnchorL.LoadGroup[Pointload.kN]);
            Assert.Equal(new[] { "0240.050.00011", "0240.100.00011" }, new[] { position.FPAnchorL.orderNo, position.FPAnchorR.orderNo });
        }

        [Fact]
        public void DowelLoadsTakenFromAnotherPositionsBottomHfvBoltsLoadTheSpacerBolts()
        {
            // The position above, calculated, in the project: the dowel-loads wizard offers its bottom HFV bolts' forces.
            Position above = NewPosition("C30/37");
            Calculate<Core>(above, new Listener());
            OBDETIAData project = new OBDETIAData();
            project.AddElement(above, true);
            ProjectService.Instance.Root = project;
            ApplicationServices.getService<IApplicationService>().AddService(ProjectService.Instance);

            // Its left side chosen goes to slot 1, as the loads pane's left dowel button takes it.
            Position position = NewPosition("C30/37"), plain = NewPosition("C30/37");
            DowelLoadsViewModel wizard = new DowelLoadsViewModel { UseLeftHFV = true };
            wizard.SelectedPos = wizard.PosLeft.Single();
            LoadInputViewModel loads = new LoadInputViewModel { ViewController = new ModelHolder(position).AsViewController() };
            loads.Fhg_1 = wizard.Fhg1; loads.Fhwd_1 = wizard.Fhwd1; loads.Fhws_1 = wizard.Fhws1; loads.Dist_1 = wizard.Dist1;
            Calculate<Core>(position, new Listener());
            Calculate<Core>(plain, new Listener());

            // G takes the dead part, G+Wd the pressure part, G+Ws the suction part, at the HFV point 400 mm from the
            // left edge and 73 mm below the top.
            ISpacerBolt bolt = above.SpacerBoltBL;
            double[] parts = { bolt.LoadDg[Pointload.kN], bolt.LoadDwd[Pointload.kN], bolt.LoadDws[Pointload.kN] };
            Assert.NotEqual(0, parts[1]);
            for (int c = 0; c < 3; c++)
            {
                Assert.Equal(parts[c], Sum(position, c) - Sum(plain, c), 6);
                Assert.Equal(parts[c] * 400, Moments(position, c)[0] - Moments(plain, c)[0], 4);
                Assert.Equal(parts[c] * (H - 73), Moments(position, c)[1] - Moments(plain, c)[1], 4);
            }
        }

        [Fact]
        public void AnOpeningFlaggedForWindAddsItsWindToTheWindCases()
        {
            // A 0.6 x 0.4 m opening with its centre at x 900, y 1200 mm; the first unflagged, the second flagged.
            Position[] positions = { NewPosition("C30/37"), NewPosition("C30/37") };
            foreach (Position p in positions)
            {
                IOpening opening = new Opening();
                opening.x[Linear.mm] = 600; opening.y[Linear.mm] = 1000; opening.b[Linear.mm] = 600; opening.h[Linear.mm] = 400;
                opening.bWindload = p == positions[1];
                p.OpeningList.Add(opening);
                Calculate<Core>(p, new Listener());
            }
            Position unflagged = positions[0], flagged = positions[1];
            double a = 0.6 * 0.4, wind = Wd * a * 1.5, suction = -Ws * a * 1.5;
            // Unflagged: the wind on the panel less the opening; flagged: the opening's wind besides, at its centre.
            Assert.Equal(Wd * (L * H / 1e6 - a) * 1.5, Sum(unflagged, 1) - Sum(unflagged, 0), 6);
            Assert.Equal(wind, Sum(flagged, 1) - Sum(unflagged, 1), 6);
            Assert.Equal(wind * 900, Moments(flagged, 1)[0] - Moments(unflagged, 1)[0], 4);
            Assert.Equal(suction * 1200, Moments(flagged, 2)[1] - Moments(unflagged, 2)[1], 4);
        }

        [Fact]
        public void ProofTextsSetTheAnchorsAgainstTheirResistance()
        {
            Position position = NewPosition("C30/37");
            Core core = Calculate<Core>(position, new Listener());
            string text = new ProofDetailsViewModel(position, (ICalculationService)new CoreService(core).GetTransparentProxy()).getProofText();

            foreach (IFPAnchor anchor in new[] { position.FPAnchorL, position.FPAnchorR })
            {
                // OBDETIA-5: V'Rd = load class x γG, reduced by κ = tan(limit angle) / tan α when that is below 1.
                double group = anchor.LoadGroup[Pointload.kN];
                double limit = group == 22 || group == 34 ? 22.5 : group == 46 || group == 56 ? 20 : 25;
                double k = Math.Min(1, Math.Tan(limit * Math.PI / 180) / Math.Tan(anchor.Alpha * Math.PI / 180));
                double vrd = group * 1.35 * k;
                Assert.Equal(vrd, anchor.Fvrd[Pointload.kN], 9);
                foreach (double value in new[] { anchor.LoadFv[Pointload.kN], k, vrd, anchor.LoadFv[Pointload.kN] / vrd })
                    Assert.Contains(value.ToString("0.00"), text);
            }
        }

        [Fact]
        public void ProofTextsTakeHfvBoltsThroughTheHfvProofsAndDsBoltsThroughTheDsProofs()
        {
            // DS-18 at the top, HFV 5/3/9 at the bottom; a wind of 2 kN/m² puts the HFV bolts in load group 5.
            Position position = NewPosition("C30/37");
            position.Loads.Windload.Wd[Distributedload.kN_m2] = 2.0;
            Core core = Calculate<Core>(position, new Listener());
            double hfvFrd = position.SpacerBoltBL.Frd[Pointload.kN];
            string text = new ProofDetailsViewModel(position, (ICalculationService)new CoreService(core).GetTransparentProxy()).getProofText();

            // The DS bolts get the DS proofs (socket resistances, the DS table); none of them fails.
            Assert.All(new[] { position.SpacerBoltTL, position.SpacerBoltTR }, b => Assert.True(b.Nrdg[Pointload.kN] > 0));
            Assert.Contains(GeneralResource.DSN_label, text);
            var dsProofs = new[] { EValidationMessageID.DS_SOCKET, EValidationMessageID.DS_DURCHSTANZ, EValidationMessageID.DS_KNICK, EValidationMessageID.DS_TFP };
            Assert.DoesNotContain(position.Results.MessageList, m => dsProofs.Contains((EValidationMessageID)m.ID));
            // The DS bolts stand 2.2 m apart: no too-close marker.
            Assert.DoesNotContain(GeneralResource.DS_MinDist_DS, text);

            // The HFV bolts get the HFV proofs: no DS resistances, their Frd kept, and for load group 5 at
            // sb_f >= 120 mm the HFV-RE hint.
            Assert.All(new[] { position.SpacerBoltBL, position.SpacerBoltBR }, b => Assert.Equal(0, b.Nrdg[Pointload.kN]));
            Assert.Equal(hfvFrd, position.SpacerBoltBL.Frd[Pointload.kN]);
            Assert.Contains(position.Results.MessageList, m => m.ID == (int)EValidationMessageID.HFV_RERQD && m.Type == EValidationMessageType.Note);
            Assert.Contains("* " + GeneralResource.HintHFVReRqd, text);

            // A suction of 10 kN/m² pulls the top DS bolts (M20) with 17.29 kN, beyond their cone resistance of 16.47 kN.
            position = NewPosition("C30/37");
            position.Loads.Windload.Ws[Distributedload.kN_m2] = 10.0;
            core = Calculate<Core>(position, new Listener());
            new ProofDetailsViewModel(position, (ICalculationService)new CoreService(core).GetTransparentProxy()).getProofText();
            Assert.Contains(position.Results.MessageList, m => m.ID == (int)EValidationMessageID.DS_CCF);
        }

        [Fact]
        public void HfvSelectionTakesTheTabulatedRowAndEndsAnSl30Overload()
        {
            Position position = NewPosition("C30/37");
            Core core = Calculate<Core>(position, new Listener());
            ISpacerBolt bolt = position.SpacerBoltBL;
            bolt.SuctionLoad[Pointload.kN] = bolt.LoadDws[Pointload.kN] = 0;
            // 1/3/4 at 100 mm with a vertical bracket: 2.6 kN takes the 2.7 kN row of load group 5.
            position.Geometry.sb_f[Linear.mm] = 100;
            bolt.HFV_B = "HFV-B-WB"; bolt.FavHFV = "1/3/4"; bolt.LoadDwd[Pointload.kN] = 2.6 * 1.5;
            Assert.True(core.SelectHFV(bolt));
            Assert.Equal(2.7 * 1.5, bolt.Frd[Pointload.kN], 9);
            Assert.Equal(5, bolt.LoadGroup[Pointload.kN]);
            // 1/3/9 at 120 mm on C35/45: 2.7 kN takes the 2.5 kN row raised by 1.1.
            position.Geometry.sb_f[Linear.mm] = 120; position.Material.Concrete = "C35/45";
            bolt.FavHFV = "1/3/9"; bolt.LoadDwd[Pointload.kN] = 2.7 * 1.5;
            Assert.True(core.SelectHFV(bolt));
            Assert.Equal(2.5 * 1.1 * 1.5, bolt.Frd[Pointload.kN], 9);
            // A 4 cm panel takes SL30: beyond SL30x2 it is overloaded once, and the thread stays SL30.
            position.Geometry.sb_f[Linear.mm] = 40; position.Results.MessageList.Clear();
            bolt.FavHFV = "none"; bolt.LoadDwd[Pointload.kN] = 5 * 1.5;
            Assert.False(core.SelectHFV(bolt));
            Assert.Equal("SL30", bolt.Thread);
            Assert.Single(position.Results.MessageList, m => m.ID == (int)EValidationMessageID.HFV_OVERLOAD);
        }

        [Fact]
        public void InputChecksAndRulesRaiseTheirMessages()
        {
            // A bottom bolt inside an opening (x 300..600 mm, y 200..500 mm) stops the run before the statics.
            Position inside = NewPosition("C30/37");
            IOpening opening = new Opening();
            opening.x[Linear.mm] = 300; opening.y[Linear.mm] = 200; opening.b[Linear.mm] = 300; opening.h[Linear.mm] = 300;
            inside.OpeningList.Add(opening);
            Calculate<Core>(inside, new Listener());
            // The message names the bolt by its type and reference point (Left).
            string message = string.Format(Calculation.Resources.CalcResource.InsideOpening, EHorizontalAnchorType.HFV, Calculation.Resources.CalcResource.Left);
            Assert.Contains(inside.Results.MessageList, m => m.ID == (int)EValidationMessageID.GENERICDS && m.Type == EValidationMessageType.Error && m.Message == message);
            Assert.Empty(inside.Results.SpacerBoltForcesBL);

            // A 6.5 cm panel, thicker than SL30's 3 to 5 cm, is below the 7 cm minimum and is not calculated.
            Position thin = NewPosition("C30/37");
            thin.Geometry.sb_f[Linear.mm] = 65;
            Calculate<Core>(thin, new Listener());
            Assert.Contains(thin.Results.MessageList, m => m.Type == EValidationMessageType.Warning && m.Message == string.Format(Calculation.Resources.CalcResource.OBDETIA_PanelThickMin, 7.0));
            Assert.Empty(thin.Results.SpacerBoltForcesBL);

            // Concrete below C25/30 for the load classes under 22 kN.
            Position weak = NewPosition("C20/25");
            Calculate<Core>(weak, new Listener());
            Assert.Contains(weak.Results.MessageList, m => m.ID == (int)EValidationMessageID.CONCRET_OVERLOAD && m.Type == EValidationMessageType.Rule);

            // DS-13 bolts on concrete at the bottom (thread 12); the anchor pane puts the top bolts on thread 16 and
            // the check runs again: the top left bolt 70 mm from the side lies inside its Cmin of 80 mm; moved back,
            // the next check drops the rule.
            Position edge = NewPosition("C30/37");
            foreach (ISpacerBolt bolt in new[] { edge.SpacerBoltBL, edge.SpacerBoltBR }) { bolt.Kat = ESuportArt.Beton; bolt.Type = EHorizontalAnchorType.DS13; }
            Core core = Calculate<Core>(edge, new Listener());
            Assert.Equal("12", edge.SpacerBoltBL.Thread);
            edge.SpacerBoltTL.Thread = edge.SpacerBoltTR.Thread = "16";
            edge.SpacerBoltTL.x[Linear.mm] = 70;
            core.CheckSelection();
            Func<IValidationMessage, bool> edgeRule = m => m.ID == (int)EValidationMessageID.DS_MinR0 && m.Type == EValidationMessageType.Rule;
            Assert.Contains(edge.Results.MessageList, m => edgeRule(m) && m.Message.Contains("80"));
            edge.SpacerBoltTL.x[Linear.mm] = 400;
            core.CheckSelection();
            Assert.DoesNotContain(edge.Results.MessageList, m => edgeRule(m));
        }

        // FEM (Z88): the panel under its dead weight, wind and v1 on its top edge, without horizontal loads.
        private static Position FemPosition(double l, double h)
        {
            Position position = NewPosition("C30/37", l, h);
            position.Loads.HorizontalLoads.Clear();
            return position;
        }

        [Fact]
        public void FemCalculationReactionsBalanceTheLoadsPerCombination()
        {
            Position position = FemPosition(L, H);
            FemCore core = Calculate<FemCore>(position, new Listener());
            IResults results = position.Results;

            Assert.True(core.IsSuccessful, string.Join("; ", results.MessageList.Select(m => m.Message)));
            Assert.Contains("<FemModel", results.Input);
            Assert.NotEmpty(results.Output);
            Assert.Equal(new[] { "G", "G+Wd", "G+Ws", "v1", "G,d" }, results.SpacerBoltLoadCombiList.Select(c => c.Name));
            // The anchors (500 mm from the sides) carry G and v1; their rods pull the panel onto the bolts with Fv tan α;
            // the wind pressure and suction on the whole face add to G's, centred on the panel.
            double tanL = Math.Tan(position.FPAnchorL.Alpha * Math.PI / 180), tanR = Math.Tan(position.FPAnchorR.Alpha * Math.PI / 180);
            double span = L - 1000, g = G * 1.35, v = V1 * 1.5, pull = g / 2 * (tanL + tanR);
            double wind = Wd * L * H / 1e6 * 1.5, suction = -Ws * L * H / 1e6 * 1.5;
            double[] loads = { g, g, g, v, g };
            double[] pushes = { pull, pull + wind, pull + suction, v * ((L - 500 - XV1) / span * tanL + (XV1 - 500) / span * tanR), pull };
            for (int c = 0; c < 5; c++)
            {
                int a = c == 3 ? 1 : 0;
                // Loads on the anchors' own nodes go straight into the supports, so the sums miss a mesh-sized share.
                Assert.Equal(loads[c], results.FPAnchorForcesL[a][Pointload.kN] + results.FPAnchorForcesR[a][Pointload.kN], 0.01 * loads[c]);
                Assert.Equal(pushes[c], Sum(position, c), 0.001 * Math.Abs(pushes[c]));
            }
            Assert.Equal(wind * L / 2, Moments(position, 1)[0] - Moments(position, 0)[0], 0.001 * wind * L / 2);
            Assert.Equal(suction * H / 2, Moments(position, 2)[1] - Moments(position, 0)[1], 0.001 * -suction * H / 2);
        }

        [Fact]
        public void FemCalculationMeshesAThinStrengthening()
        {
            // A strengthening of 20 mm, under half the mesh thickness of 50 mm, is still one element layer.
            Position position = FemPosition(1200, 800);
            IStrenthening strengthening = new Strenthening();
            strengthening.x[Linear.mm] = 200; strengthening.y[Linear.mm] = 100; strengthening.b[Linear.mm] = 800; strengthening.h[Linear.mm] = 200;
            strengthening.d[Linear.mm] = 20;
            position.StrentheningList.Add(strengthening);
            FemCore core = Calculate<FemCore>(position, new Listener());

            Assert.True(core.IsSuccessful, string.Join("; ", position.Results.MessageList.Select(m => m.Message)));
        }

        [Fact]
        public void FemRunTheSolverRefusesEndsUnsuccessfulWithItsMessage()
        {
            // 12 x 4 m meshed at 50 mm exceeds the mesher's memory (z88.dyn).
            Position position = FemPosition(12000, 4000);
            FemCore core = Calculate<FemCore>(position, new Listener());

            Assert.False(core.IsSuccessful);
            Assert.Contains(position.Results.MessageList, m => m.ID == (int)EValidationMessageID.OBDETIA_Z88_FAILED && m.Message.Contains("dynamic memory exhausted"));
            Assert.Empty(position.Results.Output);
            Assert.Empty(position.Results.SpacerBoltForcesTL);
        }

        [Fact]
        public void CancelAndClearResetTheResults()
        {
            Position position = NewPosition("C30/37");
            Listener listener = new Listener();
            Core core = null;
            // Started is raised on the caller's thread before the worker runs; the run is cancelled while it runs.
            Thread started = null;
            listener.Started = () => started = Thread.CurrentThread;
            IApplicationServices statics = ApplicationServices.getService<IApplicationService>();
            if (ApplicationServices.getService<IPlusService>() == null)
                statics.AddService(new PlusService());
            core = new Core();
            core.InitServices(DataBaseTests.Registry());
            core.Hold(position);
            core.attach(listener);
            core.Calculate(position);
            Assert.Same(Thread.CurrentThread, started);
            core.Cancel();
            Assert.True(listener.Done.Wait(30000));
            Assert.False(core.IsSuccessful);
            Assert.Empty(position.Results.FPAnchorForcesL);

            listener.Done.Reset();
            core.Calculate(position);
            Assert.True(listener.Done.Wait(30000));
            Assert.True(core.IsSuccessful);
            core.Clear();
            Assert.False(core.IsSuccessful);
            Assert.Empty(position.Results.SpacerBoltForcesTL);
        }
    }
}
