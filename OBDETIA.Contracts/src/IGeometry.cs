/*
 * The geometry part of an IPosition: five sb_ measurements, gravity coordinates, an area, and two
 * strings, XCanvas and XElementPlan.
 */
using System.ComponentModel;
using SellaVia.Data;
using SellaVia.Measurement;

namespace OBDETIA.Contracts
{
    public interface IGeometry : INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// The sb_ properties are get-only, so the property object stays fixed and its value
        /// changes only through the unit indexer, whereas the gravity properties and area can be
        /// replaced whole.
        /// </summary>
        IMeasurementProperty<Linear> sb_l { get; }

        IMeasurementProperty<Linear> sb_h { get; }

        IMeasurementProperty<Linear> sb_f { get; }

        IMeasurementProperty<Linear> sb_b { get; }

        IMeasurementProperty<Linear> sb_c { get; }

        IMeasurementProperty<Linear> gravityX { get; set; }

        IMeasurementProperty<Linear> gravityY { get; set; }

        IMeasurementProperty<Linear> gravityZ { get; set; }

        IMeasurementProperty<Surface> area { get; set; }

        string XCanvas { get; set; }

        string XElementPlan { get; set; }

        bool Equals(IGeometry obj);
    }
}
