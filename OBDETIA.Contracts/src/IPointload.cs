/*
 * One point load: force Fd and coordinates x, y, z are get-only measurement properties, while
 * refPt, loadGrp and Gamma are settable; loadGrp defaults to Permanent.
 */
using System.ComponentModel;
using SellaVia.Data;
using SellaVia.Measurement;

namespace OBDETIA.Contracts
{
    public interface IPointload : INotifyPropertyChanged, IDataXMLValues
    {
        IMeasurementProperty<Pointload> Fd { get; }

        IMeasurementProperty<Linear> x { get; }

        IMeasurementProperty<Linear> y { get; }

        IMeasurementProperty<Linear> z { get; }

        EBasePt refPt { get; set; }

        ELoadGroup loadGrp { get; set; }

        double Gamma { get; set; }
    }
}
