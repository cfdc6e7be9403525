/*
 * Wraps a List<T> so that each change to its membership raises a ".Count" property change carrying
 * the old and new counts. Any property change on a contained item is raised again with a path of
 * the form "[index].Name". Add, Insert, AddRange, the indexer setter and the serialization
 * constructor subscribe the list's handler to the item's PropertyChanged event, and the removal
 * paths unsubscribe it, so forwarding follows membership. XML output joins each item's own XML in
 * list order, and reading XML throws NotSupportedException.
 */
using System;
using System.Xml;
using SellaVia.Data;
using System.Text;
using System.Linq;
using OBDETIA.Project.Resources;
using OBDETIA.Contracts;
using SellaVia.Measurement;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace OBDETIA.Project
{
    /// <summary>
    /// Represents a list which fires a <see cref="PropertyChangedEventHandler"/> when the list changes.
    /// </summary>
    /// <typeparam name="T">A class type which implements <see cref="INotifyPropertyChanged"/> and <see cref="IDataXMLValues"/></typeparam>
    [Serializable]
    internal class NotifyPropertyChangedList<T> : NotifyPropertyChanged, INotifyPropertyChangedList<T> where T : class, INotifyPropertyChanged, IDataXMLValues
    {
        /// <summary>
        /// Backing store for every member; items enter it with their PropertyChanged subscribed so
        /// that item_PropertyChanged can forward their changes.
        /// </summary>
        private List<T> internalList = new List<T>();

        /// <summary>
        /// Instantiates a <see cref="NotifyPropertyChangedList{T}"/> object
        /// </summary>
        public NotifyPropertyChangedList() { }

        /// <summary>
        /// Instantiates a <see cref="NotifyPropertyChangedList{T}"/> object <see cref="SerializationInfo"/></summary>
        /// <param name="info">the content of this object</param>
        protected NotifyPropertyChangedList(SerializationInfo info, StreamingContext context)
        {
            // Walks every stored entry without parsing its name and adds only values of type T
            // through Add, so each one is subscribed and raises a ".Count" change; items arrive in
            // the order the SerializationInfo enumerates them.
            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                if(entry.Value is T) Add(entry.Value as T);
            }
        }

        #region IList<T> methods
        public int IndexOf(T item)
        {
            return internalList.IndexOf(item);
        }

        /// <summary>
        /// The notification is raised after insertion, so the old count is Count - 1; for example,
        /// inserting into 3 items reports (3, 4).
        /// </summary>
        public void Insert(int index, T item)
        {
            internalList.Insert(index, item);
            item.PropertyChanged += item_PropertyChanged;
            firePropertyChanged(".Count", internalList.Count - 1, internalList.Count);
        }

        /// <summary>
        /// An out-of-range index returns silently, unlike the indexer; the handler is detached
        /// before removal so the item's later changes are no longer forwarded.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (index < 0 || index > internalList.Count - 1) return;
            var item = internalList[index];
            item.PropertyChanged -= item_PropertyChanged;
            internalList.RemoveAt(index);
            firePropertyChanged(".Count", internalList.Count + 1, internalList.Count);
        }

        public T this[int index]
        {
            get
            {
                return internalList[index];
            }
            set
            {
                // The setter moves the PropertyChanged subscription from the replaced item to the new
                // one and raises no notification.
                var oldItem = internalList[index];
                if (oldItem != null) oldItem.PropertyChanged -= item_PropertyChanged;
                internalList[index] = value;
                if (value != null) value.PropertyChanged += item_PropertyChanged;
            }
        }
        #endregion
        #region ICollection<T> methods
        /// <summary>
        /// Notifies after appending, so handlers that read Count see the new value; the old value
        /// is reported as Count - 1.
        /// </summary>
        public void Add(T item)
        {
            internalList.Add(item);
            item.PropertyChanged += item_PropertyChanged;
            firePropertyChanged(".Count", internalList.Count - 1, internalList.Count);
        }

        public void Clear()
        {
            // An empty list returns without notifying; otherwise every item's handler is detached
            // and one notification reports the whole drop, for example (5, 0).
            if (internalList.Count == 0) return;
            for (int i = 0; i < internalList.Count; i++)
            {
                var item = internalList[i];
                item.PropertyChanged -= item_PropertyChanged;
            }
            var removedCount = internalList.Count;
            internalList.Clear();
            firePropertyChanged(".Count", removedCount, internalList.Count);
        }

        public bool Contains(T item)
        {
            return internalList.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            internalList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return internalList.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public bool Remove(T item)
        {
            // An item that is absent returns false with no notification; List.Remove takes only
            // the first equal occurrence.
            if (!internalList.Contains(item)) return false;
            item.PropertyChanged -= item_PropertyChanged;
            var wasRemoved = internalList.Remove(item);
            if (wasRemoved) firePropertyChanged(".Count", internalList.Count + 1, internalList.Count);
            return wasRemoved;
        }
        #endregion
        #region IEnumerable methods
        public IEnumerator<T> GetEnumerator()
        {
            return internalList.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return internalList.GetEnumerator();
        }
        #endregion
        #region IDataXMLValues Methods
        public string GetXMLValues()
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < internalList.Count; i++)
            {
                builder.Append(internalList[i].GetXMLValues());
            }
            return builder.ToString();
        }

        public void SetXMLValues(XmlNode xmlNode)
        {
            throw new NotSupportedException();
        }
        #endregion
        #region Public Methods
        public void AddRange(IEnumerable<T> items)
        {
            if (items == null) return;
            // Both counters start at the current count and addedCount grows for each item, nulls
            // included; one notification is raised only if something was added, so 2 existing plus
            // 3 new reports (2, 5), and an empty sequence reports nothing.
            int removedCount = Count;//we use the model of removing and adding objects
            int addedCount = Count;
            foreach (var item in items)
            {
                internalList.Add(item);
                addedCount++;
                if (item != null) item.PropertyChanged += item_PropertyChanged;
            }
            if (addedCount != removedCount) firePropertyChanged(".Count", removedCount, addedCount);//note this property change is fired without the index
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            if (items == null) return;
            // addedCount drops only for items that were really removed, so items not in the list
            // are ignored; removing 2 of 3 requested items from 5 reports (5, 3).
            int removedCount = Count;//we use the model of removing and adding objects
            int addedCount = Count;
            foreach (var item in items)
            {
                if (internalList.Remove(item))
                {
                    addedCount--;
                    if (item != null) item.PropertyChanged -= item_PropertyChanged;
                }                  
            }
            if (addedCount != removedCount) firePropertyChanged(".Count", removedCount, addedCount);
        }
        #endregion
        /// <summary>
        /// Records the runtime type so that deserialization goes through this class's protected
        /// constructor, then stores each item under its position as the entry name, such as "0" or
        /// "1".
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(GetType());
            foreach (var item in this)info.AddValue(IndexOf(item).ToString(), item);
        }


        /// <summary>
        /// Looks up the sender's position when the event fires, so the prefix follows later moves;
        /// for example, a Name change on the third item becomes "[2].Name", and the original event
        /// args are passed along.
        /// </summary>
        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var index = internalList.IndexOf(sender as T);
            firePropertyChanged(string.Format("[{0}].{1}", index, e.PropertyName),  e);
        }
    }
}
