using SellaVia.Common;
using SellaVia.Measurement;

namespace OBDETIA.Contracts
{
    /// <summary>
    ///  Measurement service event listener.
    /// </summary>
    public interface IMeasurementServiceListener : IServiceListener
    {
        /// <summary>
        ///  <paramref name="sender"/>
        ///  <paramref name="propertyName"/>
        /// </summary>
        void OnMeasurementUnitChanged(object sender, string propertyName,MeasurementUnit unit);
    }
}
