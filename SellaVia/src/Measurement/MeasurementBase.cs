using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace SellaVia.Measurement
{
    /// <summary>
    /// A quantity (length, force ...) holding one value.
    /// </summary>
    [Serializable]
    public abstract class MeasurementBase
    {
    }

    /// <summary>
    /// A quantity holding one value that is read and written in any of its units. The value is kept in
    /// the unit it was last written in, so reading it in that unit gives it back unchanged; another unit
    /// is converted through decimal, so values that look decimal convert exactly (7 cm = 70 mm = 0.07 m).
    /// A new quantity holds 0.
    /// </summary>
    [Serializable]
    public abstract class MeasurementBase<TMeasurement, TUnit> : MeasurementBase
        where TMeasurement : MeasurementBase, new()
        where TUnit : MeasurementUnit<TMeasurement>
    {
        private static TUnit[] s_units;
        private double m_value;
        /// <summary>
        /// Factor of the unit m_value is given in; 0 while nothing was written.
        /// </summary>
        private decimal m_factor;

        public double this[TUnit unit]
        {
            get { return Convert(m_value, m_factor, unit.DecimalFactor); }
            set
            {
                m_value = value;
                m_factor = unit.DecimalFactor;
            }
        }

        public double Value(TUnit unit)
        {
            return this[unit];
        }

        /// <summary>
        /// The value in the unit with its symbol, e.g. "7 cm".
        /// </summary>
        public string ToString(TUnit unit)
        {
            return this[unit].ToString(CultureInfo.CurrentCulture) + " " + unit.Symbol;
        }

        /// <summary>
        /// A new quantity holding the value given in the unit.
        /// </summary>
        public static TMeasurement Create(double value, TUnit unit)
        {
            TMeasurement measurement = new TMeasurement();
            ((MeasurementBase<TMeasurement, TUnit>)(object)measurement)[unit] = value;
            return measurement;
        }

        /// <summary>
        /// The symbols of the quantity's units.
        /// </summary>
        public static IEnumerable<string> GetUnitSymbols()
        {
            return Units.Select(unit => unit.Symbol);
        }

        /// <summary>
        /// The unit with this symbol, or null.
        /// </summary>
        public static TUnit GetUnit(string symbol)
        {
            return Units.FirstOrDefault(unit => unit.Symbol == symbol);
        }

        /// <summary>
        /// The public static unit fields of TMeasurement (reading them runs its static initialiser).
        /// </summary>
        private static TUnit[] Units
        {
            get
            {
                if (s_units == null)
                    s_units = typeof(TMeasurement).GetFields(BindingFlags.Public | BindingFlags.Static)
                        .Where(info => typeof(TUnit).IsAssignableFrom(info.FieldType))
                        .Select(info => (TUnit)info.GetValue(null)).ToArray();
                return s_units;
            }
        }

        private static double Convert(double value, decimal from, decimal to)
        {
            if (from == to || from == 0 || value == 0)
                return value;
            decimal ratio = to / from;
            double size = Math.Abs(value);
            // decimal keeps 15 significant digits of a double; outside this range (and for NaN and
            // infinities) plain double arithmetic is used.
            if (size >= 1e-9 && size <= 1e15)
                return (double)((decimal)value * ratio);
            return value * (double)ratio;
        }
    }
}
