/*
 * Root model of one position: a name and get-only parts for common data, geometry, graphic, loads,
 * material and results, opening and strengthening lists, FPAnchorL and FPAnchorR, and four spacer
 * bolts. Because the parts are get-only, they change through their own properties, and IClonable
 * supplies a typed Clone.
 */
using System.ComponentModel;
using SellaVia.Common;
using SellaVia.Data;
using System.Collections.Generic;

namespace OBDETIA.Contracts
{
    public interface IPosition : IModel, INotifyPropertyChanged, IDataXMLValues, IClonable<IPosition>
    {
        string Name { get; set; }

        ICommon Common { get; }

        IGeometry Geometry { get; }

        INotifyPropertyChangedList<IOpening> OpeningList { get; }

        INotifyPropertyChangedList<IStrenthening> StrentheningList { get; }

        IGraphic Graphic { get; }

        ILoads Loads { get; }

        IMaterial Material { get; }

        IFPAnchor FPAnchorL { get; }

        IFPAnchor FPAnchorR { get; }

        ISpacerBolt SpacerBoltTL { get; }

        ISpacerBolt SpacerBoltTR { get; }

        ISpacerBolt SpacerBoltBL { get; }

        ISpacerBolt SpacerBoltBR { get; }

        IResults Results { get; }

        bool IsSL30ToUse { get; }

        /// <summary>
        /// These strings use the TL, TR, BL and BR suffixes of the SpacerBolt properties.
        /// </summary>
        string HFVTL { get; set; }
        string HFVTR { get; set; }
        string HFVBL { get; set; }
        string HFVBR { get; set; }

        bool Equals(IPosition obj);
    }

    /// <summary>
    /// IDesignCode.Concretes and the factories' createConcretes return this type, which offers
    /// lookup by name, by int index, and a Count.
    /// </summary>
    public interface IReadOnlyConcreteCollection : IEnumerable<IConcrete> {
        IConcrete this[string name] { get; }
        IConcrete this[int index] { get; }
        int Count { get; }
    }

}
