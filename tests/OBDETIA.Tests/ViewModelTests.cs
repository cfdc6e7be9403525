using System.Collections.Generic;
using System.Linq;
using OBDETIA.Contracts;
using OBDETIA.Project;
using OBDETIA.Services;
using OBDETIA.ViewModel;
using OBDETIA.ViewModel.Resources;
using SellaVia.Common;
using SellaVia.Measurement;
using Xunit;

namespace OBDETIA.Tests
{
    /// <summary>
    /// The view models' plain logic (OBDETIA.ViewModel): the bill of materials of a project, order numbers from the database.
    /// </summary>
    public class ViewModelTests
    {
        private static Position NewPosition(int count)
        {
            Position position = new Position();
            position.Common.Count = count;
            foreach (IFPAnchor anchor in new[] { position.FPAnchorL, position.FPAnchorR })
            {
                anchor.OBDETIA_type = EAnchorType.OBDETIA_3;
                anchor.LoadGroup[Pointload.kN] = 8;
                anchor.lb = "M";
            }
            foreach (ISpacerBolt bolt in new[] { position.SpacerBoltTL, position.SpacerBoltTR, position.SpacerBoltBL, position.SpacerBoltBR })
                bolt.Type = EHorizontalAnchorType.None;
            position.SpacerBoltTL.Type = EHorizontalAnchorType.DS13;
            position.SpacerBoltTL.Thread = "12";
            position.SpacerBoltTL.Cavity = 100;
            return position;
        }

        [Fact]
        public void BillOfMaterialsListsEachArticleOnceWithItsCountAndOrderNumber()
        {
            IDataBaseService db = DataBaseTests.Registry().GetService<IDataBaseService>();
            ApplicationServices.getService<IApplicationService>().AddService(db);

            // A project of two positions: 2 and 3 panels, each with two OBDETIA-3 anchors and one DS-13 bolt.
            Position first = NewPosition(2), second = NewPosition(3);
            List<BomData> rows = BomData.GetBillOfMaterialData(first).Concat(BomData.GetBillOfMaterialData(second)).ToList();

            // Per position the two anchors are one article each of E, M and R; the bolt is one article.
            Assert.Equal(8, rows.Count);
            var expected = new[] {
                new { Product = "OBDETIA-3-E-8.0", Component = GeneralResource.ComponentE, OrderNo = "0240.250.00002" },
                new { Product = "OBDETIA-3-M-8.0-M", Component = GeneralResource.ComponentM, OrderNo = "0240.220.00005" },
                new { Product = "OBDETIA-3-R-8.0", Component = GeneralResource.ComponentR, OrderNo = "0240.110.00002" } };
            foreach (var part in expected)
            {
                BomData[] same = rows.Where(r => r.Product == part.Product).ToArray();
                Assert.Equal(2, same.Length);
                Assert.True(same[0].Equals(same[1]));
                Assert.Equal(new[] { 2 * 2, 2 * 3 }, same.Select(r => r.Quantity));
                Assert.Equal(GeneralResource.MatCat1, same[0].Categorie);
                Assert.Equal(part.Component, same[0].Component);
                Assert.Equal(part.OrderNo, same[0].OrderNo);
            }
            BomData[] bolts = rows.Where(r => r.Categorie == GeneralResource.MatCat2).ToArray();
            Assert.Equal(new[] { 2, 3 }, bolts.Select(r => r.Quantity));
            Assert.All(bolts, r => Assert.Equal("0250.130.012.100", r.OrderNo));

            // An article the database does not know keeps the number it had.
            string orderNo = "preset";
            BomData.CalcOBDETIAOrderNo(db, "OBDETIA-5-E-8.0", ref orderNo);
            Assert.Equal("preset", orderNo);
        }
    }
}
