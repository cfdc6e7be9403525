/*
 * One entry of IPosition.StrentheningList: like IOpening it has x, y, b, h and refPt, and it adds
 * d, a refSide, a double specificweight, a weight and an int ID, but has no wind flag.
 */
using System.ComponentModel;
using SellaVia.Data;
using SellaVia.Measurement;

namespace OBDETIA.Contracts
{
    public interface IStrenthening : INotifyPropertyChanged, IDataXMLValues
    {
        IMeasurementProperty<Linear> x { get; set; }

        IMeasurementProperty<Linear> y { get; set; }

        IMeasurementProperty<Linear> b { get; set; }

        IMeasurementProperty<Linear> h { get; set; }

        IMeasurementProperty<Linear> d { get; set; }

        EBasePt refPt { get; set; }

        /// <summary>
        /// An unset refSide is BackSide, the 0 member of EBaseSide.
        /// </summary>
        EBaseSide refSide { get; set; }

        double specificweight { get; set; }

        IMeasurementProperty<Pointload> weight { get; set; }

        int ID { get; set; }

        bool Equals(IStrenthening obj);
    }
}
