/*
 * One entry of IPosition.OpeningList: x, y, b and h measured from an EBasePt reference, a
 * bWindload flag, weights and an int ID.
 */
using System.ComponentModel;
using SellaVia.Data;
using SellaVia.Measurement;

namespace OBDETIA.Contracts
{
    public interface IOpening : INotifyPropertyChanged, IDataXMLValues
    {
        IMeasurementProperty<Linear> x { get; set; }

        IMeasurementProperty<Linear> y { get; set; }

        IMeasurementProperty<Linear> b { get; set; }

        IMeasurementProperty<Linear> h { get; set; }

        EBasePt refPt { get; set; }

        bool bWindload { get; set; }

        /// <summary>
        /// This is a Distributedload measurement here, whereas IStrenthening keeps specificweight
        /// as a plain double.
        /// </summary>
        IMeasurementProperty<Distributedload> specificweight { get; set; }

        IMeasurementProperty<Pointload> weight { get; set; }

        int ID { get; set; }

        bool Equals(IOpening obj);
    }
}
