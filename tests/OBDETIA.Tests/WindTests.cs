using System;
using SellaVia.Measurement;
using WindDIN1055_4_2005_03;
using Xunit;
using static WindDIN1055_4_2005_03.WindOnVerticalWall;

namespace OBDETIA.Tests
{
    /// <summary>
    /// The wind wizard's calculation (OBDETIA.Windows.Controls Wind/FrontWindow, WindWizard) through WindOnVerticalWall, against
    /// DIN 1055-4:2005-03 table 2 (velocity pressure) and table 3 (cpe of vertical walls).
    /// </summary>
    public class WindTests
    {
        static WindOnVerticalWall Wall(WindZoneType zone, GeneralRuleGroundCategoryType location, double h)
        {
            WindOnVerticalWall wind = new WindOnVerticalWall { WindZone = zone, GeneralRuleGroundCategory = location };
            wind.set_h(Linear.m, h);
            return wind;
        }

        static double Q(WindOnVerticalWall wind, double h)
        {
            return wind.qzCalculation(Linear.Create(h, Linear.m), Distributedload.kN_m2);
        }

        [Fact]
        public void VelocityPressureFollowsTable2()
        {
            // Zone 2, coast: 0.85 / 1.00 / 1.10 kN/m² for h <= 10 / 18 / 25 m.
            WindOnVerticalWall coast = Wall(WindZoneType.Z1, GeneralRuleGroundCategoryType.II, 12);
            Assert.Equal(0.85, Q(coast, 10), 9);
            Assert.Equal(1.00, Q(coast, 10.5), 9);
            Assert.Equal(1.00, coast.get_qz(Distributedload.kN_m2), 9);
            Assert.Equal(1.00 / 1000, coast.get_qz(Distributedload.N_mm2), 12);
            // Zone 4, inland: 0.95 / 1.15 / 1.30.
            WindOnVerticalWall inland = Wall(WindZoneType.Z3, GeneralRuleGroundCategoryType.I, 25);
            Assert.Equal(1.30, inland.get_qz(Distributedload.kN_m2), 9);
            Assert.Equal(1.15, Q(inland, 18), 9);
        }

        [Fact]
        public void HeightsBeyondTable2AreRefused()
        {
            // North Sea islands (zone 4) have a value only up to 10 m: 1.40 kN/m²; the wizard caps h there.
            WindOnVerticalWall islands = Wall(WindZoneType.Z3, GeneralRuleGroundCategoryType.III, 10);
            Assert.Equal(1.40, islands.get_qz(Distributedload.kN_m2), 9);
            Assert.Throws<ArgumentOutOfRangeException>(() => Q(islands, 10.5));
            // Every zone ends at 25 m.
            Assert.Throws<ArgumentOutOfRangeException>(() => Q(Wall(WindZoneType.Z0, GeneralRuleGroundCategoryType.I, 0), 25.5));
            // Zone 1 has no coast column.
            Assert.Throws<InvalidOperationException>(() => Q(Wall(WindZoneType.Z0, GeneralRuleGroundCategoryType.II, 0), 5));
        }

        [Fact]
        public void CpeFollowsTable3ByHeightDepthAndLoadArea()
        {
            // Region A, h/d = 15/5 = 3: halfway between h/d = 1 (-1.2 / -1.4) and h/d >= 5 (-1.4 / -1.7);
            // load area 5 m²: cpe = cpe,1 + (cpe,10 - cpe,1) lg 5.
            WindOnVerticalWall wind = Wall(WindZoneType.Z1, GeneralRuleGroundCategoryType.I, 15);
            wind.set_d(Linear.m, 5);
            wind.set_A(Surface.m2, 5);
            wind.WallRegion = WallRegionType.A;
            double cpe10 = (-1.2 + -1.4) / 2, cpe1 = (-1.4 + -1.7) / 2;
            double expected = cpe1 + (cpe10 - cpe1) * Math.Log10(5);
            Assert.Equal(expected, wind.cpe, 9);
            // we = cpe * q, zone 2 inland, 10 m < h <= 18 m: 0.80 kN/m².
            Assert.Equal(expected * 0.80, wind.weCalculation(Linear.Create(15, Linear.m), Distributedload.kN_m2), 9);

            // Region D (windward), h/d = 0.5 between 0.25 (+0.7) and 1 (+0.8) for cpe,10; cpe,1 = +1.0 in both rows.
            wind.WallRegion = WallRegionType.windowardDeep;
            wind.set_h(Linear.m, 5);
            wind.set_d(Linear.m, 10);
            wind.set_A(Surface.m2, 1);
            Assert.Equal(1.0, wind.cpe, 9);
            wind.set_A(Surface.m2, 20);
            Assert.Equal(0.7 + 0.1 * (0.5 - 0.25) / 0.75, wind.cpe, 9);
        }
    }
}
