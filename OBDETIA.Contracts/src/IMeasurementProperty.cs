/*
 * A value read and written per unit: the indexer takes a MeasurementUnit of the same type, and
 * ToString formats the value in a given unit.
 */
using System.ComponentModel;
using SellaVia.Measurement;

namespace OBDETIA.Contracts
{
    public interface IMeasurementProperty<MeasurementType> : INotifyPropertyChanged where MeasurementType : MeasurementBase, new()
    {
        double this[MeasurementUnit<MeasurementType> unit] { get; set; }

        string ToString(MeasurementUnit<MeasurementType> unit);
    }
}
