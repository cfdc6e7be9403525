/*
 * Tests the Z88 import and calculation on models that each test builds in code. The model is
 * serialized as z88.xml into a fresh temp folder and read back by Z88ImportDaten or
 * Z88Calculation. Other tests check the text formats of nodes, boundary conditions and elements,
 * and how reaction forces are read from a prepared output file. Run serializes the model, makes an
 * inline synchronization context current only while Start is called, and then polls IsBusy. No
 * test shares a folder or objects with another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;
using SellaVia.Z88;
using Xunit;

namespace OBDETIA.Tests
{
    public class Z88Tests
    {
        /// <summary>
        /// Path.GetRandomFileName gives each call its own folder. The trailing separator is added
        /// because callers append file names directly, as in dir + "z88.xml".
        /// </summary>
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The corners run (x0,y0), (x1,y0), (x1,y1), (x0,y1), so Rect(Body, 0, 0, 1000, 500)
        /// encloses 1000 * 500 = 500000, the area asserted below. The fixed Thick of 60 is what the
        /// import reports as the panel thickness.
        /// </summary>
        private static FemGraphicsPolyLine Rect(ShapeCat shape, double x0, double y0, double x1, double y1)
        {
            return new FemGraphicsPolyLine { Shape = shape, Thick = 60, Material = "Concrete", IsClosed = true,
                Points = new[] { new Point(x0, y0), new Point(x1, y0), new Point(x1, y1), new Point(x0, y1) } };
        }

        [Fact]
        public void ImportReadsPanelOpeningLoadAndSupportsFromZ88Xml()
        {
            // The model is a 1000 x 500 panel with a 200 x 200 opening, a point load of -5 on Uz
            // at (700, 250), Uz supports at the two bottom corners, and one combination of load
            // case 1.
            string dir = NewFolder();
            XmlSerializationHelper model = new XmlSerializationHelper();
            model.Materials.Add(new FemMaterial { Name = "Concrete", EModul = 30000, Poisonratio = 0.2, Density = 2.5e-9 });
            model.Graphics.Add(Rect(ShapeCat.Body, 0, 0, 1000, 500));
            model.Graphics.Add(Rect(ShapeCat.Opening, 200, 100, 400, 300));
            model.Loads.Add(new FemPointLoad(1, ELoadCat.Permanent, EDegreeOfFreedom.Uz, 700, 250, 0, -5));
            model.Displacements.Add(new FemDisplacement(1, EDegreeOfFreedom.Uz, 0, 0, 0, 0));
            model.Displacements.Add(new FemDisplacement(1, EDegreeOfFreedom.Uz, 1000, 0, 0, 0));
            model.LoadCombinations.Add(new FemLoadCombination("LC1", 1, "1.35G", new List<int> { 1 }));
            using (FileStream fs = File.Create(dir + "z88.xml"))
                new XmlSerializer(typeof(XmlSerializationHelper)).Serialize(fs, model);

            Z88ImportDaten import = new Z88ImportDaten { Projectpath = dir };
            import.Import();

            // The material is stored as "Concrete" but is expected back as "Concrete.txt", the
            // name of its material file.
            Assert.Equal("Concrete.txt", import.MatList[0].Name);
            Assert.Equal(30000, import.MatList[0].Emodul);
            Assert.Equal(60, import.Panelthick);
            // The rim keeps the full outline area, 500000 to six decimals; the opening is counted
            // as a hole and not subtracted.
            Assert.Equal(500000, import.PanelPolygon.Rim.GetArea(), 6);
            Assert.Equal(1, import.PanelPolygon.HoleCount);
            // 4 panel corners, 4 opening corners, the load point; the supports are panel corners.
            Assert.Equal(9, import.NodeSet.Count);
            Assert.Equal(3, import.BcList.Count);
            // The two supports (Flag 2) come before the load (Flag 1), so index 2 is the point
            // load carrying its -5 on Uz.
            Assert.Equal(new[] { 2, 2, 1 }, import.BcList.ConvertAll(b => b.Flag));
            Assert.Equal(-5, import.BcList[2].Val);
            Assert.Equal((int)EDegreeOfFreedom.Uz, import.BcList[2].FreedomIndex);
            // The combination comes back as its plain list of load case numbers.
            Assert.Equal(new List<int> { 1 }, import.LoadCombinationList[0]);

            // A folder without z88.xml fails the import instead of leaving the lists empty.
            Assert.Throws<FileNotFoundException>(() => new Z88ImportDaten { Projectpath = NewFolder() }.Import());
        }

        /// <summary>Runs the worker's completion on the worker, as the FEM core's context does, and keeps its error.</summary>
        private class Inline : SynchronizationContext
        {
            /// <summary>
            /// The callback runs synchronously on the posting thread, and any exception it throws
            /// is caught here.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { try { d(state); } catch (Exception) { } }
        }

        private static void Run(Z88Calculation calc, XmlSerializationHelper model)
        {
            using (FileStream fs = File.Create(calc.ProjectPath + "z88.xml"))
                new XmlSerializer(typeof(XmlSerializationHelper)).Serialize(fs, model);
            // The caller's context is saved so the finally block can restore it even if Start
            // throws. Inline is current only for the duration of Start.
            SynchronizationContext caller = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new Inline());
            try { calc.Start(); }
            finally { SynchronizationContext.SetSynchronizationContext(caller); }
            // The test polls for up to 300000 ms, five minutes, and fails if the calculation is
            // still busy then.
            Assert.True(SpinWait.SpinUntil(() => !calc.IsBusy, 300000));
        }

        [Fact]
        public void StartWritesEachRunsTemperaturesAndMaterialsAnew()
        {
            // A 200 x 100 x 60 mm panel of a material named with its file's extension, on six supports, pressed in
            // its middle; load cases 1 and 2 each warm its top, and one combination takes both.
            XmlSerializationHelper model = new XmlSerializationHelper();
            model.Materials.Add(new FemMaterial { Name = "Concrete.txt", EModul = 30000, Poisonratio = 0.2, Density = 2.5e-9 });
            FemGraphicsPolyLine body = Rect(ShapeCat.Body, 0, 0, 200, 100);
            body.Material = "Concrete.txt";
            model.Graphics.Add(body);
            // Uz at the four corners, Ux at the origin and Uy at both bottom corners give the six
            // supports: vertical bearing plus in-plane restraint.
            foreach (Point p in new[] { new Point(0, 0), new Point(200, 0), new Point(0, 100), new Point(200, 100) })
                model.Displacements.Add(new FemDisplacement(1, EDegreeOfFreedom.Uz, p.X, p.Y, 0, 0));
            model.Displacements.Add(new FemDisplacement(1, EDegreeOfFreedom.Ux, 0, 0, 0, 0));
            model.Displacements.Add(new FemDisplacement(1, EDegreeOfFreedom.Uy, 0, 0, 0, 0));
            model.Displacements.Add(new FemDisplacement(1, EDegreeOfFreedom.Uy, 200, 0, 0, 0));
            // The load acts at the panel centre (100, 50) at z = 60, the top face of the 60 mm
            // panel.
            model.Loads.Add(new FemPointLoad(1, ELoadCat.Permanent, EDegreeOfFreedom.Uz, 100, 50, 60, -5));
            model.Temploads.Add(new FemPanelTemperaturLoad(1, ELoadCat.Permanent, 20, 5));
            model.Temploads.Add(new FemPanelTemperaturLoad(2, ELoadCat.Variable, 30, 5));
            model.LoadCombinations.Add(new FemLoadCombination("LC1", 1, "1+2", new List<int> { 1, 2 }));
            Z88Calculation calc = new Z88Calculation { ProjectPath = NewFolder() };

            // Debian has no thermal solver, so the run fails after its input is written: the temperature file counts
            // the lines of both cases, and the material table names the material file written.
            Run(calc, model);
            // The single combination yields exactly one analysis type, and the temperature loads
            // make it Thermal.
            Assert.Equal(EAnalysisType.Thermal, Assert.Single(calc.AnalyseTypeOfLC));
            string[] temperatures = File.ReadAllLines(calc.ProjectPath + "z88ti2.lc1");
            // The first line holds a count that must equal the number of lines following it.
            Assert.Equal(temperatures.Length - 1, int.Parse(temperatures[0]));
            // After the header, the third space-separated field of each line names a file that
            // must exist in the project folder. The line itself is passed as the failure message.
            Assert.All(File.ReadAllLines(calc.ProjectPath + "z88Mat.txt").Skip(1), line => Assert.True(File.Exists(calc.ProjectPath + line.Split(' ')[2]), line));

            // Without the temperatures the next run on the same calculation is linear and succeeds.
            model.Temploads.Clear();
            // The same calculation and folder are reused, so this run overwrites the previous
            // run's files.
            Run(calc, model);
            Assert.Equal(EAnalysisType.Linear, Assert.Single(calc.AnalyseTypeOfLC));
            Assert.True(calc.IsSuccessful);
        }

        [Fact]
        public void LineFormatsAndElementParser()
        {
            // The constructor takes x, y, z, node number and degree count. With 2 degrees the line
            // is "number degrees x y"; with 3, z is appended.
            Assert.Equal("3  2  1.5  2", new Z88Node(1.5, 2, 0, 3, 2).StringLine());
            Assert.Equal("3  3  1.5  2  7", new Z88Node(1.5, 2, 7, 3, 3).StringLine());
            // The node number is right-aligned in five characters, followed by freedom index, flag
            // and value. The thermal form drops the freedom index.
            Assert.Equal("   12  1  2  0.5", new Z88BoundaryConditon { NodeNr = 12, FreedomIndex = 1, Flag = 2, Val = 0.5 }.StringLine());
            Assert.Equal("   12  2  20", new Z88BoundaryConditon { NodeNr = 12, Flag = 2, Val = 20, Type = EAnalysisType.Thermal }.StringLine());

            Z88Element element = new Z88Element();
            // Element 5 of type 1 reads its eight node numbers from the second line.
            Assert.True(element.ReadFromLine1("5  1", "1 2 3 4 5 6 7 8"));
            Assert.Equal("5  1", element.StringLine1());
            // Each node number is followed by a space, including the last, and the parser accepts
            // this form back.
            Assert.Equal("1 2 3 4 5 6 7 8 ", element.StringLine2());
            Z88Element copy = new Z88Element();
            Assert.True(copy.ReadFromLine1(element.StringLine1(), element.StringLine2()));
            Assert.Equal(element.NodeNrs, copy.NodeNrs);

            Assert.False(copy.ReadFromLine1("5  1", "1 2 3"));                       // a hexahedron needs 8 nodes
            // The header written by StringLine1(true) is rejected even with a full set of nodes.
            Assert.False(copy.ReadFromLine1(element.StringLine1(true), "1 2 3 4 5 6 7 8"));
            Assert.False(copy.ReadFromLine1("5  25", "1 2"));                         // no such element type
            // A non-numeric node number makes the parser return false rather than throw.
            Assert.False(copy.ReadFromLine1("5  1", "1 2 3 4 5 6 7 x"));
        }

        [Fact]
        public void ReactionForcesAreReadForSupportedNodesOfOneFreedom()
        {
            string dir = NewFolder();
            Directory.CreateDirectory(dir + "lc1");
            // The output sits in the lc1 subfolder. Six header lines precede rows of node number
            // and three force components.
            File.WriteAllLines(Path.Combine(dir + "lc1", "z88O4.txt"), new[] {
                "Ausgabedatei Z88O4.TXT: Knotenkraefte",
                "Die aufsummierten Knotenkraefte je Knoten",
                "",
                "Knoten     U(1)          U(2)          U(3)",
                "",
                "",
                "    1  +1.000E+000  +2.000E+000  +1.250E+001",
                "    2  +0.000E+000  +0.000E+000  -3.000E+000",
                "    3  +0.000E+000  +0.000E+000  -4.000E+000" });

            Z88Calculation calc = new Z88Calculation { ProjectPath = dir };
            calc.AnalyseTypeOfLC = new List<EAnalysisType> { EAnalysisType.Linear };
            calc.Nodelist = new List<Z88Node> { new Z88Node(0, 0, 0, 1, 3), new Z88Node(1, 0, 0, 2, 3), new Z88Node(2, 0, 0, 3, 3) };
            calc.Boundaryconditions.Add(new Z88BoundaryConditon { NodeNr = 1, Flag = 2, FreedomIndex = 3 });
            calc.Boundaryconditions.Add(new Z88BoundaryConditon { NodeNr = 2, Flag = 1, FreedomIndex = 3 });
            calc.Boundaryconditions.Add(new Z88BoundaryConditon { NodeNr = 3, Flag = 2, FreedomIndex = 3 });
            calc.Boundaryconditions.Add(new Z88BoundaryConditon { NodeNr = 3, Flag = 2, FreedomIndex = 1 });
            // Node 1 is supported in a second load case too: its one reaction is read once.
            calc.Boundaryconditions.Add(new Z88BoundaryConditon { NodeNr = 1, Flag = 2, FreedomIndex = 3, Loadcase = 2 });

            Dictionary<int, double> forces = new Dictionary<int, double>();
            // The call asks for load case 1 and freedom 3. Node 1 (Flag 2) gives 12.5 and node 3
            // gives -4. Node 2 is skipped because its Flag is 1, and node 3's freedom 1 condition
            // is not the freedom asked for.
            calc.GetReactionForcesZ88(1, 3, forces);

            Assert.Equal(new Dictionary<int, double> { { 1, 12.5 }, { 3, -4 } }, forces);
        }
    }
}
