using System;
using System.Linq;
using OBDETIA.Project.Resources;
using OBDETIA.Contracts;
using SellaVia.Measurement;
namespace OBDETIA.Project
{
    /// <summary>
    /// Represents one of the design codes available to modules and projects
    /// </summary>
    internal class DesignCode : IDesignCode
    {
        /// <summary>
        /// Instantiates a <see cref="DesignCode"/> object
        /// </summary>
        /// <param name="id">the design code</param>
        /// <param name="name">the displayed text of the design code</param>
        /// <param name="countryCode">the country associated with the design code</param>
        /// <param name="mainLinearUnitSymbol">the main linear unit's symbol for the country</param>
        /// <param name="mainPointUnitSymbol">the main pointload unit's symbol for the country</param>
        internal DesignCode(EDesignCode id, string name, int countryCode, string mainLinearUnitSymbol, string mainPointUnitSymbol)
        {
            ID = id;
            Name = name;
            CountryCode = countryCode;
            // An unrecognised linear symbol leaves MainLinearUnit unset here; the fallback below
            // then applies, so the constructor never throws on an unknown symbol.
            if (MeasurementBase<Linear, MeasurementUnit<Linear>>.GetUnitSymbols().Contains(mainLinearUnitSymbol)) MainLinearUnit = Linear.GetUnit(mainLinearUnitSymbol);
            // Same rule for the pointload symbol: only a symbol listed by GetUnitSymbols is
            // resolved, anything else, including null or empty, is left for the fallback.
            if (MeasurementBase<Pointload, MeasurementUnit<Pointload>>.GetUnitSymbols().Contains(mainPointUnitSymbol)) MainPointloadUnit = Pointload.GetUnit(mainPointUnitSymbol);
            // These fallbacks must run after the lookups above, so every design code ends with
            // non-null units, centimetres and kilonewtons when the given symbols are not
            // recognised.
            if (MainLinearUnit == null) MainLinearUnit = Linear.cm;
            if (MainPointloadUnit == null) MainPointloadUnit = Pointload.kN;
        }
        #region Public Prpoperties
        /// <summary>
        /// Gets the read-only collection of concretes specific to this design code
        /// </summary>
        public IReadOnlyConcreteCollection Concretes { get; internal set; }
        /// <summary>
        /// Gets the country code associated with this design code
        /// </summary>
        public int CountryCode { get; private set; }
        /// <summary>
        /// Gets the enumeration value for this design code
        /// </summary>
        public EDesignCode ID { get; private set; }
        /// <summary>
        /// Gets the displayed text of the design code
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets the main linear unit associated with this design code
        /// </summary>
        public MeasurementUnit<Linear> MainLinearUnit { get; private set; }
        /// <summary>
        /// Gets the main pointload unit associated with this design code
        /// </summary>
        public MeasurementUnit<Pointload> MainPointloadUnit { get; private set; }
        #endregion
        /// <summary>
        /// Returns a <see cref="String"/> representation of this design code
        /// </summary>
        public override string ToString()
        {
            // Name is the display text, so lists bound to design codes show it directly.
            return Name;
        }
    }
}
