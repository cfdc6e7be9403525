using OBDETIA.Contracts;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace OBDETIA.Project
{
    /// <summary>
    /// Provides a basic notification support for
    /// <see cref="INotifyPropertyChanged"/> class objects.
    /// Use for class objects wich handle types.
    /// For class objects wich handle generic types, please
    /// pass the EventObject explicitly.
    /// </summary>
    [Serializable]
    public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
        /// <summary>
        /// The event's backing field is not serialized, so a deserialized object starts with no
        /// subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public NotifyPropertyChanged()
        { }

        /// <summary>
        /// Fires the PropertyChanged event with a <see cref="PropertyChangedEventArgs{T}"/> Argument.
        /// </summary>
        /// <typeparam name="T">
        /// T is the type of the new and old value for the specified property.
        /// </typeparam>
        /// <param name="propertyName">
        /// The name of the property for wich to call the event with the specified argument.
        /// </param>
        /// <param name="oldValue">
        /// The old value of the property.
        /// </param>
        /// <param name="newValue">
        /// The new value of the property.
        /// </param>
        /// <remarks>
        /// Be careful when using this method.
        /// It only reports the PropertyChanged event and does not take
        /// any other reisponsibilitys.
        /// </remarks>
        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            // Subscribers receive typed event args that carry both the old and the new value.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
        }

        /// <summary>
        /// Fires the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property on class wich the event is designed.
        /// </param>
        /// <param name="args">
        /// The Argument wich describes the specific event.
        /// Passinge a <see cref="PropertyChangedEventArgs{T}"/> - Object is also valid.
        /// </param>
        protected virtual void firePropertyChanged( string propertyName, PropertyChangedEventArgs args)
        {
            if ( PropertyChanged != null )
            {
                // Plain args are replaced by a new object holding only propertyName, so any other
                // data they carry is dropped.
                if ( !args.GetType().IsGenericType )
                    PropertyChanged( this, new PropertyChangedEventArgs(propertyName));
                else
                {
                    // Generic args must expose a public Clone(string) method. Otherwise GetMethod
                    // returns null and the Invoke call throws a NullReferenceException.
                    MethodInfo method = args.GetType().GetMethod("Clone", new Type[] { typeof( string )} );
                    PropertyChangedEventArgs clone = (PropertyChangedEventArgs)method.Invoke(args, new object[] { propertyName });
                    if ( PropertyChanged != null )
                        PropertyChanged(this, clone);
                }
            }
        }

        /// <summary>
        /// The name of the member the expression reads, e.g. "LoadType" for () => this.LoadType.
        /// </summary>
        protected static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }
    }
}
