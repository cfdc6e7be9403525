/*
 * Tests the detail catalogue on two positions built by one helper. GetDetailKatalogData turns the
 * positions into rows. GetDetails then groups equal parts under one numbered key and fills the two
 * dictionaries it is given: position names and product texts per key.
 */
using System.Collections.Generic;
using OBDETIA.Contracts;
using OBDETIA.DetailKatalog;
using OBDETIA.Project;
using SellaVia.Measurement;
using Xunit;

namespace OBDETIA.Tests
{
    /// <summary>
    /// The detail catalogue's data for a project of two positions. The report position lists
    /// (ReportPos, ProjectToReport) hold System.Windows.Automation.ToggleState, which Mono lacks.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Both anchors get fixed types, and only the right anchor's hx comes from the argument.
        /// The top spacer bolts are None and the bottom ones DS18, so each position yields two bolt
        /// rows.
        /// </summary>
        private static Position NewPosition(string name, double hxRight)
        {
            Position position = new Position { Name = name };
            position.FPAnchorL.OBDETIA_type = EAnchorType.OBDETIA_3;
            position.FPAnchorR.OBDETIA_type = EAnchorType.OBDETIA_5;
            position.FPAnchorR.hx[Linear.mm] = hxRight;
            position.SpacerBoltTL.Type = EHorizontalAnchorType.None;
            position.SpacerBoltTR.Type = EHorizontalAnchorType.None;
            position.SpacerBoltBL.Type = EHorizontalAnchorType.DS18;
            position.SpacerBoltBR.Type = EHorizontalAnchorType.DS18;
            return position;
        }

        [Fact]
        public void DetailCatalogueJoinsEqualPartsAndNumbersTheOthers()
        {
            // The right anchors differ only in hx (300 and 350 mm). They must therefore get two
            // numbers, -1 and -2, while the identical left anchors share -1.
            Position p1 = NewPosition("P1", 300), p2 = NewPosition("P2", 350);
            // Setting LD on one bottom bolt makes it differ from the otherwise equal DS18 bolts,
            // which forces a second DS-18 key for P2 only.
            p2.SpacerBoltBR.LD = "LD-A 1.5";
            Dictionary<string, string> positions = new Dictionary<string, string>();
            Dictionary<string, string> products = new Dictionary<string, string>();

            List<DetailKatalogData> rows = DetailKatalogService.GetDetailKatalogData(new IPosition[] { p1, p2 });
            Dictionary<string, DetailKatalogData> details = DetailKatalogService.GetDetails(rows, positions, products);

            // Two anchors and the two typed spacer bolts of each position.
            Assert.Equal(8, rows.Count);
            // A value joins the names of all positions sharing the key with ", ". P2's plain
            // bottom-left bolt joins P1 under DT-DS-18-1.
            Assert.Equal(new Dictionary<string, string> {
                { "DT-OBDETIA-3-1", "P1, P2" }, { "DT-OBDETIA-5-1", "P1" }, { "DT-DS-18-1", "P1, P2" },
                { "DT-OBDETIA-5-2", "P2" }, { "DT-DS-18-2", "P2" } }, positions);
            Assert.Equal(p2.FPAnchorR.NameWithLB, products["DT-OBDETIA-5-2"]);
            // Only "LD-A", the part of "LD-A 1.5" before the space, is appended to the bolt name.
            Assert.Equal(p2.SpacerBoltBR.Name + "+LD-A", products["DT-DS-18-2"]);
            Assert.Equal("P2", details["DT-DS-18-2"].PosNo);
        }
    }
}
