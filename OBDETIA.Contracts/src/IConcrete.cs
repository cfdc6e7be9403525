/*
 * One concrete: a name, four read-only Distributedload values and a settable Gamma;
 * IReadOnlyConcreteCollection serves these by name or index.
 */
using SellaVia.Measurement;

namespace OBDETIA.Contracts
{
    public interface IConcrete
    {
        string Name { get; }

        Distributedload EModul { get; }

        Distributedload FckCube { get; }

        Distributedload FckCyl { get; }

        Distributedload Fbd { get; }

        double Gamma { get; set; }
    }
}
