/*
 * Builds a dictionary keyed by concrete name and exposes it read-only by count, position, name and
 * enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using OBDETIA.Contracts;
using SellaVia.Measurement;
namespace OBDETIA.Project
{
    internal class ReadOnlyConcreteCollection : IReadOnlyConcreteCollection
    {
        public ReadOnlyConcreteCollection(IEnumerable<IConcrete> concretes)
        {
            Values = new Dictionary<string, IConcrete>();
            // Names must be unique, because Dictionary.Add throws ArgumentException on a repeated
            // key.
            foreach (var item in concretes) Values.Add(item.Name, item);
        }

        public int Count
        {
            get { return Values.Count; }
        }

        public IConcrete this[int index]
        {
            // Copies the values into a new list on each call; position follows the dictionary's
            // enumeration order.
            get { return new List<IConcrete>(Values.Values)[index]; }
        }

        public IConcrete this[string name]
        {
            get
            {
                IConcrete concrete = null;
                // A name that is not found returns null instead of throwing.
                Values.TryGetValue(name, out concrete);
                return concrete;
            }
        }

        private Dictionary<string, IConcrete> Values { get; set; }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.Values.Values.GetEnumerator();
        }

        public IEnumerator<IConcrete> GetEnumerator()
        {
            return this.Values.Values.GetEnumerator();
        }
    }
}
