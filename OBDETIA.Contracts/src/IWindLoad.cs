/*
 * Describes an object holding two distributed-load measurements, Wd and Ws, that raises
 * property-change notifications and also implements the XML values contract.
 */
using SellaVia.Common;
using SellaVia.Data;
using SellaVia.Measurement;
using System.ComponentModel;

namespace OBDETIA.Contracts
{
    public interface IWindLoad : System.ComponentModel.INotifyPropertyChanged, IDataXMLValues
    {
        IMeasurementProperty<Distributedload> Wd { get; set; }
        IMeasurementProperty<Distributedload> Ws { get; set; }
    }
}
