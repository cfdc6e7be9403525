/*
 * The loads part of an IPosition: load type, weight, wind load, four observable point-load lists,
 * and dead and live load factors.
 */
using System.ComponentModel;
using SellaVia.Data;

namespace OBDETIA.Contracts
{
    public interface ILoads : INotifyPropertyChanged, IDataXMLValues
    {
        ELoadType LoadType { get; set; }

        IPointload Weight { get; set; }

        /// <summary>
        /// The list properties have setters, so a list can be swapped out; handlers attached to the
        /// old list stay on the old object.
        /// </summary>
        INotifyPropertyChangedList<IPointload> HorizontalLoads { get; set; } 

        INotifyPropertyChangedList<IPointload> VerticalLoads { get; set; }

        IWindLoad Windload { get; set; }

        INotifyPropertyChangedList<IPointload> DowelFixing_1 { get; set; }

        INotifyPropertyChangedList<IPointload> DowelFixing_2 { get; set; }

        double DeadLoadFactor { get; set; }

        double LiveLoadFactor { get; set; }

        bool Equals(ILoads obj);
    }
}
