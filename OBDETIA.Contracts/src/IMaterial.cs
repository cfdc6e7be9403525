/*
 * The material part of an IPosition. Concrete is a plain string, not an IConcrete.
 * ExpandableObjectConverter lets a PropertyGrid expand its members.
 */
using System.ComponentModel;
using SellaVia.Data;

namespace OBDETIA.Contracts
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IMaterial : INotifyPropertyChanged, IDataXMLValues
    {
        string Concrete { get; set; }

        bool IsDenseReinforced { get; set; }

        double Reinforcement { get; set; }

        double ReinforcementD { get; set; }

        double SpecWeight { get; set; }

        bool Equals(IMaterial obj);
    }
}
