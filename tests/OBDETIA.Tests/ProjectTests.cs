/*
 * Round-trips project data through its XML and file formats. NewPosition fills every part of a
 * position: geometry, loads, openings, strengthenings, anchors and results. The tests then read
 * its GetXMLValues output back into a fresh object, or save and load a whole project, and compare
 * with Equals. Further tests check unit conversion and the change threshold of
 * MeasurementProperty, adding and removing validation messages, and the rule that load
 * combinations are written only together with anchor forces.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using OBDETIA.Contracts;
using OBDETIA.Project;
using SellaVia.Data;
using SellaVia.Measurement;
using Xunit;

namespace OBDETIA.Tests
{
    public class ProjectTests
    {
        /// <summary>
        /// For equal arguments this always builds an equal position, so later tests can compare a
        /// loaded position with a freshly built one instead of keeping the original.
        /// </summary>
        private static Position NewPosition(string name, double length)
        {
            Position position = new Position { Name = name };
            position.Geometry.sb_l[Linear.cm] = length;
            position.Geometry.sb_h[Linear.cm] = 250;
            position.Geometry.sb_f[Linear.cm] = 8;
            position.Common.Remark = "north facade";
            position.Material.Concrete = "C35/45";

            VerticalLoad vertical = new VerticalLoad();
            vertical.Fd[Pointload.kN] = 4.5;
            vertical.x[Linear.cm] = 120;
            position.Loads.VerticalLoads.Add(vertical);
            HorizontalLoad horizontal = new HorizontalLoad(EBasePt.TopLeft);
            horizontal.Fd[Pointload.kN] = 1.25;
            position.Loads.HorizontalLoads.Add(horizontal);
            position.Loads.Windload.Wd[Distributedload.kN_m2] = 1.1;

            Opening opening = new Opening();
            opening.x[Linear.cm] = 100; opening.y[Linear.cm] = 60; opening.b[Linear.cm] = 80; opening.h[Linear.cm] = 120;
            position.OpeningList.Add(opening);
            Strenthening strengthening = new Strenthening();
            strengthening.x[Linear.cm] = 30; strengthening.b[Linear.cm] = 40; strengthening.h[Linear.cm] = 20; strengthening.d[Linear.cm] = 6;
            strengthening.refSide = EBaseSide.FrontSide;
            strengthening.weight[Pointload.N] = 120;   // 0.4 m x 0.2 m x 0.06 m x 25 kN/m3
            position.StrentheningList.Add(strengthening);

            position.FPAnchorL.OBDETIA_type = EAnchorType.OBDETIA_5A;
            position.FPAnchorL.x[Linear.cm] = 90;
            position.FPAnchorR.OBDETIA_type = EAnchorType.OBDETIA_5AZ_SL30;
            position.SpacerBoltBL.Type = EHorizontalAnchorType.DS18;
            position.SpacerBoltBL.x[Linear.cm] = 44;
            position.HFVBL = "HFVx2";

            Results results = (Results)position.Results;
            results.OBDETIALoadCombiList.Add(new LoadCombination("LC1", 1, "1.35 G + 1.5 Q", new List<int> { 1, 2 }));
            IMeasurementProperty<Pointload> force = new MeasurementProperty<Pointload>("Fv");
            force[Pointload.N] = 5230.5;
            results.FPAnchorForcesL.Add(force);
            return position;
        }

        /// <summary>
        /// Wraps a fragment such as GetXMLValues output in a Position root so it parses as one
        /// document; LoadXml throws if the fragment is not well-formed.
        /// </summary>
        private static XmlNode Element(string values)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Position>" + values + "</Position>");
            return doc.DocumentElement;
        }

        [Fact]
        public void PositionXmlReadsBackEqual()
        {
            Position original = NewPosition("P1", 420);
            // The name is set by hand, so the checks below hold whether or not the name travels in
            // the XML.
            Position copy = new Position { Name = "P1" };
            copy.SetXMLValues(Element(original.GetXMLValues()));

            // Equal strings after writing the copy again mean that every value written was also
            // read back.
            Assert.Equal(original.GetXMLValues(), copy.GetXMLValues());
            Assert.True(original.Equals(copy));
            Assert.Equal(EAnchorType.OBDETIA_5AZ_SL30, copy.FPAnchorR.OBDETIA_type);
            Assert.Equal(EBaseSide.FrontSide, copy.StrentheningList[0].refSide);
            Assert.Equal(new List<int> { 1, 2 }, copy.Results.OBDETIALoadCombiList[0].Loadcases);
            Assert.Equal(5230.5, copy.Results.FPAnchorForcesL[0][Pointload.N]);

            // Editing a loaded opening or strengthening is a change of the position.
            List<string> changes = new List<string>();
            // The expected names are those of the lists, not of the edited measurement, so a
            // change inside a loaded item must be passed up as a change of the list that holds it,
            // once per edit.
            copy.PropertyChanged += (s, e) => changes.Add(e.PropertyName);
            copy.OpeningList[0].x[Linear.cm] = 101;
            copy.StrentheningList[0].d[Linear.cm] = 7;
            Assert.Equal(new[] { "Opening_List", "Strenthening_List" }, changes);

            copy.SpacerBoltBL.x[Linear.cm] = 45;
            Assert.False(original.Equals(copy));
        }

        [Fact]
        public void ProjectFileSavesAndLoadsBothPositions()
        {
            // A random name in the temp folder keeps separate runs from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".OBDETIA");
            OBDETIAData project = new OBDETIAData();
            project.AddElement(NewPosition("P1", 420), false);
            project.AddElement(NewPosition("P2", 615), false);
            project.Save(file);

            OBDETIAData loaded = new OBDETIAData();
            loaded.Load(file);
            // Only Position elements are taken, and they are expected in the order they were
            // added.
            List<Position> positions = loaded.RootComponent.List.OfType<Position>().ToList();
            Assert.Equal(new[] { "P1", "P2" }, positions.Select(p => p.Name).ToArray());
            // A newly built P1 stands in for the saved one; this works because NewPosition gives
            // equal positions for equal arguments.
            Assert.True(NewPosition("P1", 420).Equals(positions[0]));
            Assert.True(NewPosition("P2", 615).Equals(positions[1]));
            Assert.Equal(615, positions[1].Geometry.sb_l[Linear.cm]);
        }

        [Fact]
        public void MeasurementPropertyConvertsAndIgnoresTinyChanges()
        {
            MeasurementProperty<Linear> length = new MeasurementProperty<Linear>("sb_l");
            List<string> changes = new List<string>();
            length.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            // 7 cm reads back as 70 mm, which shows the value converts to whatever unit it is read
            // in.
            length[Linear.cm] = 7;
            Assert.Equal(70, length[Linear.mm]);
            // The change is 0.00001 mm, so neither the value nor the event is expected; the two
            // entries checked below come from the 7 cm and the 1.5 m writes.
            length[Linear.mm] = 70.00001;          // below the threshold: kept as it was
            Assert.True(length[Linear.cm] == 7);
            // 1.5 m reads back as 150 cm.
            length[Linear.m] = 1.5;
            Assert.Equal(150, length[Linear.cm]);
            // Each event carries the name given to the constructor, not the unit.
            Assert.Equal(new[] { "sb_l", "sb_l" }, changes);
            Assert.Equal("150 cm", length.ToString(Linear.cm));
        }

        [Fact]
        public void ResultMessagesAreAddedAndRemoved()
        {
            Results results = new Results();
            // The second call repeats type, ID and text exactly, so four adds are expected to
            // leave three messages.
            results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_ALPHA, "alpha 20");
            results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_ALPHA, "alpha 20");
            results.AddMsg(EValidationMessageType.Error, EValidationMessageID.OBDETIA_ALPHA, "alpha 25");
            results.AddMsg(EValidationMessageType.Note, EValidationMessageID.UNEXPETED, "note");
            Assert.Equal(3, results.MessageList.Count);

            // The text differs, so nothing is removed; a message is matched on its text as well as
            // on type and ID.
            results.RemoveMsg(EValidationMessageType.Note, EValidationMessageID.UNEXPETED, "other text");
            Assert.Equal(3, results.MessageList.Count);
            results.RemoveMsg(EValidationMessageType.Warning, EValidationMessageID.OBDETIA_ALPHA, "alpha 20");
            Assert.Equal(new[] { "alpha 25", "note" }, results.MessageList.Select(m => m.Message).ToArray());
            // "alpha 25" is still there after this, and Clear is expected to remove it.
            results.RemoveMsg(EValidationMessageType.Note, EValidationMessageID.UNEXPETED, "note");
            results.Clear();
            Assert.Empty(results.MessageList);
        }

        [Fact]
        public void LoadCombinationResultsNeedAnchorForces()
        {
            Results results = new Results();
            results.OBDETIALoadCombiList.Add(new LoadCombination("LC2", 2, "G + Q", new List<int> { 3 }));
            Results copy = new Results();
            // The copy is read twice; after the second read its single combination must match,
            // which shows that the combination now travels with the force.
            copy.SetXMLValues(Element(results.GetXMLValues()));
            // Without anchor forces the combinations are not written.
            Assert.Empty(copy.OBDETIALoadCombiList);

            IMeasurementProperty<Pointload> force = new MeasurementProperty<Pointload>("Fv");
            force[Pointload.kN] = 2;
            results.FPAnchorForcesL.Add(force);
            copy.SetXMLValues(Element(results.GetXMLValues()));
            ILoadCombination combination = copy.OBDETIALoadCombiList.Single();
            Assert.Equal("LC2", combination.Name);
            Assert.Equal("G + Q", combination.Rule);
            Assert.Equal(new List<int> { 3 }, combination.Loadcases);
            // The force was written as 2 kN and is expected back as 2000 N.
            Assert.Equal(2000, copy.FPAnchorForcesL[0][Pointload.N]);
        }
    }
}
