/*
 * An observable, XML-valued list with AddRange and RemoveRange; items must be reference types that
 * are themselves observable and XML-valued.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SellaVia.Data;

namespace OBDETIA.Contracts
{
    public interface INotifyPropertyChangedList<T> : IList<T>, INotifyPropertyChanged, IDataXMLValues
        where T : class, INotifyPropertyChanged, IDataXMLValues
    {
        void AddRange(IEnumerable<T> items);
        void RemoveRange(IEnumerable<T> items);
    }
}
