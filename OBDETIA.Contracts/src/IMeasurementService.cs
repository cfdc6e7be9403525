/*
 * Holds the settable main linear, point-load and distributed-load units; attached
 * IMeasurementServiceListener clients have OnMeasurementUnitChanged.
 */
using SellaVia.Common;
using SellaVia.Measurement;

namespace OBDETIA.Contracts
{
    public interface IMeasurementService : IMeasurementBaseService, IAttachableService<IMeasurementServiceListener> {

        MeasurementUnit<Linear> MainLinearUnit { get; set; }
        MeasurementUnit<Pointload> MainPointloadUnit { get; set; }
        MeasurementUnit<Distributedload> MainDistributedloadUnit { get; set; }
    }

}
