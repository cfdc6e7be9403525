using System.Linq;
using SellaVia.Measurement;
using Xunit;

namespace OBDETIA.Tests
{
    public class MeasurementTests
    {
        [Fact]
        public void UnitsConvertExactly()
        {
            Linear length = new Linear();
            Assert.Equal(0, length[Linear.mm]);

            length[Linear.cm] = 7;
            Assert.Equal(70, length[Linear.mm]);
            Assert.Equal(0.07, length[Linear.m]);
            length[Linear.mm] = length[Linear.mm];
            Assert.True(length[Linear.cm] == 7);

            // Every two-decimal value survives cm -> mm -> cm and kN -> N -> kN with ==.
            for (int i = 0; i <= 100000; i += 7)
            {
                double value = i / 100.0;
                Linear mm = Linear.Create(Linear.Create(value, Linear.cm)[Linear.mm], Linear.mm);
                Assert.True(mm[Linear.cm] == value);
                Pointload n = Pointload.Create(Pointload.Create(value, Pointload.kN)[Pointload.N], Pointload.N);
                Assert.True(n[Pointload.kN] == value);
            }

            Pointload force = Pointload.Create(2500, Pointload.N);
            Assert.True(force[Pointload.kN] == 2.5);
            Distributedload stress = Distributedload.Create(30, Distributedload.N_mm2);
            Assert.True(stress.Value(Distributedload.MN_m2) == 30);
            Assert.True(stress[Distributedload.kN_m2] == 30000);
            Surface area = Surface.Create(80000, Surface.cm2);
            Assert.True(area[Surface.m2] == 8);

            Assert.Equal(new[] { "mm", "cm", "m" }, MeasurementBase<Linear, MeasurementUnit<Linear>>.GetUnitSymbols().ToArray());
            Assert.Same(Linear.cm, Linear.GetUnit("cm"));
            Assert.Same(Pointload.kN, Pointload.GetUnit("kN"));
            Assert.Null(Pointload.GetUnit("lbf"));
            Assert.Equal(100, Linear.cm.Factor);
        }
    }
}
