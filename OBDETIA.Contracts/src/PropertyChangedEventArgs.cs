/*
 * Extends the standard PropertyChangedEventArgs with the old and new values of type T, so handlers
 * get both without reading the source. The private setters fix the values after construction. Both
 * Clone methods copy the values by assignment, so for a reference type T the copies share the same
 * objects.
 */
using System;

namespace OBDETIA.Contracts
{
    public class PropertyChangedEventArgs<T> : System.ComponentModel.PropertyChangedEventArgs, ICloneable
    {
        public PropertyChangedEventArgs(string propertyName, T oldValue, T newValue)
            : base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; private set; }
        public T NewValue { get; private set; }

        /// <summary>
        /// This is an explicit ICloneable implementation, reachable only through an ICloneable
        /// reference, and it keeps the original PropertyName.
        /// </summary>
        object ICloneable.Clone()
        {
            return new PropertyChangedEventArgs<T>(PropertyName, OldValue, NewValue);
        }

        public System.ComponentModel.PropertyChangedEventArgs Clone(string propertyName)
        {
            return new PropertyChangedEventArgs<T>(propertyName, OldValue, NewValue);
        }
    }
}
