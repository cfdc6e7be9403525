using System;
using SellaVia.Data;
using SellaVia.Measurement;
using OBDETIA.Project.Resources;
using OBDETIA.Contracts;
namespace OBDETIA.Project
{
    /// <summary>
    /// Represents a property that can be expressed in multiple <see cref="MeasurementUnit{MeasurementType}"/> of types specified by <see cref="MeasurementType"/>
    /// </summary>
    /// <typeparam name="MeasurementType">the type of <see cref="MeasurementUnit{MeasurementType}"/> associated with this property</typeparam>
    [Serializable]
    public class MeasurementProperty<MeasurementType> : NotifyPropertyChanged, IMeasurementProperty<MeasurementType> where MeasurementType : MeasurementBase, new()
    {
        /// <summary>
        /// The <see cref="MeasurementBase{MeasurementType, UnitType}"/> stored by this property. This object contains the value of the property in all of the <see cref="MeasurementUnit{MeasurementType}"/> types
        /// available. 
        /// Essentially, this object is a key-ed dictionary of values mapping the value to a specific <see cref="MeasurementUnit{MeasurementType}"/> of type <see cref="MeasurementType"/>.
        /// </summary>
        private MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>> m_value = null;

        private string propertyName = string.Empty;

        /// <summary>
        /// Change threshold; the setter overwrites it per measurement type before each comparison,
        /// so this initial value only holds until the first set.
        /// </summary>
        private double eps = 1E-4;

        /// <summary>
        /// Instantiates a <see cref="MeasurementProperty{MeasurementType}"/> object
        /// </summary>
        /// <param name="propertyName">the name of the measurement property</param>
        public MeasurementProperty(string propertyName)
        {
            this.propertyName = propertyName;
            // The double cast through object is needed because the compiler cannot prove
            // MeasurementType derives from MeasurementBase<MeasurementType,
            // MeasurementUnit<MeasurementType>>; a type that does not will throw
            // InvalidCastException here.
            m_value = (MeasurementBase<MeasurementType, MeasurementUnit<MeasurementType>>)(object)new MeasurementType(); 
        }

        /// <summary>
        /// Gets or sets the value of the property to the specified <see cref="MeasurementUnit{MeasurementType}"/> unit
        /// </summary>
        /// <param name="unit">the measurement unit associated with the value. The measurement collection will convert this value to all other measurements 
        /// so that it can be retrieved</param>
        public double this[MeasurementUnit<MeasurementType> unit]
        {
            get
            {
                return m_value[unit];
            }
            set
            {
                Type type = this.GetType();
                // The threshold depends on the concrete property type: 1e-4 for Linear and Mass,
                // 1e-5 for Distributedload, 1e-7 for Surface and Volume, 1e-1 for anything else.
                if (type == typeof(MeasurementProperty<Linear>) || type == typeof(MeasurementProperty<Mass>)) eps = 1e-4;
                else if (type == typeof(MeasurementProperty<Distributedload>)) eps = 1e-5;
                else if (type == typeof(MeasurementProperty<Surface>) || type == typeof(MeasurementProperty<Volume>)) eps = 1e-7;
                else eps = 1E-1;
                //factor eps by that unit
                double factor = unit.Factor;
                // The threshold is scaled by the unit's factor, so with eps 1e-4 and a factor of
                // 10 a change smaller than 1e-3 is ignored and raises no notification.
                if (Math.Abs(m_value[unit] - value) >= eps * factor)
                {
                    // The old value is read before the assignment so the notification carries both
                    // the previous and the new value.
                    var oldvalue = m_value[unit];
                    var newvalue = value;
                    m_value[unit] = value;
                    firePropertyChanged(propertyName, oldvalue, newvalue);
                }
            }
        }

        /// <summary>
        /// Returns a <see cref="String"/> representation of the property in the specified <see cref="MeasurementUnit{MeasurementType}"/>
        /// </summary>
        /// <param name="unit">the measurement unit to use</param>
        public string ToString(MeasurementUnit<MeasurementType> unit)
        {
            return m_value.ToString(unit);
        }
    }
}
