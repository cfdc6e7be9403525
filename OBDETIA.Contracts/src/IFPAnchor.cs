/*
 * Anchor data, of which IPosition holds two as FPAnchorL and FPAnchorR. Positions, dimensions and
 * forces are measurement properties tied to a unit type, while Alpha, Cavity and the
 * customer-editable strings are plain values. Initialize takes a load type, the database service
 * and a number and reports success as a bool.
 */
using System.ComponentModel;
using SellaVia.Data;
using SellaVia.Measurement;

namespace OBDETIA.Contracts
{
    public interface IFPAnchor : INotifyPropertyChanged, IDataXMLValues
    {
        EAnchorType OBDETIA_type { get; set; }

        IMeasurementProperty<Linear> x { get; set; }

        IMeasurementProperty<Linear> y { get; set; }

        bool IsSpecialLength { get; set; }

        IMeasurementProperty<Pointload> LoadGroup { get; set; }

        IMeasurementProperty<Pointload> Fvrd { get; set; }

        IMeasurementProperty<Pointload> LoadFv { get; set; }

        double Alpha { get; set; }

        IMeasurementProperty<Linear> hx { get; set; }

        string Thread { get; set; }

        double Cavity { get; set; }

        string Name { get; }

        string NameWithLB { get; }

        EBasePt refPt { get; set; }

        string ObdetiaStr { get; }

        IMeasurementProperty<Linear> brmin { get; set; }

        IMeasurementProperty<Linear> crmin { get; set; }

        IMeasurementProperty<Linear> fmin { get; set; }

        IMeasurementProperty<Linear> z { get; set; }

        IMeasurementProperty<Linear> w { get; set; }

        IMeasurementProperty<Linear> ar { get; set; }

        IMeasurementProperty<Linear> sz { get; set; }

        IMeasurementProperty<Linear> zopt { get; set; }

        IMeasurementProperty<Linear> zsel { get; set; }

        bool IsTypeSL30 { get; }

        double AlphaN { get; }

        // editable by customer
        string lb { get; set; }
        string ebug { get; set; }
        string rbug { get; set; }


        /// <summary>
        /// An unset value here is HTA, not None, because None is the fourth member of EFixingArt.
        /// </summary>
        EFixingArt fixingType { get; set; } 
        string fixingThread { get; set; }

        string orderNo { get; set; }

        double FactorK { get; }

        bool Initialize(ELoadType loadtyp, IDataBaseService DataBaseService, double s2);
        void CalculateSzOf5AZ();
        void clearResults();

        void getComponetOrderNo(out string R_orderNoL, out string M_orderNoL, out string E_orderNoL);

        /// <summary>
        /// Takes a plain double. A caller holding IGeometry.sb_f reads it through the unit indexer,
        /// so the chosen unit decides the number passed in.
        /// </summary>
        string DTKey(double sb_f);

        /// <summary>
        /// This is an overload, not an override of object.Equals. List.Contains and dictionary keys
        /// use the default comparer, which never calls it because the interface does not implement
        /// IEquatable.
        /// </summary>
        bool Equals(IFPAnchor obj);
    }
}
