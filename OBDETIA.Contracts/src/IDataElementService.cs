using SellaVia.Data;

namespace OBDETIA.Contracts
{
    /// <summary>
    /// Holds the element tree under Root and tracks the selected element; it is ISerializable, so
    /// its data must stay serializable.
    /// </summary>
    public interface IDataElementService : IService, IDataSelectedElementHandling, System.Runtime.Serialization.ISerializable
    {
        void ReplaceDataElement(StructureElement oldElement, StructureElement newElement);
        void Add(StructureElement element);
        /// <summary>
        /// Checks whether the tree holds the given element.
        /// </summary>
        bool Constains(DataElement element);
        /// <summary>
        /// Returns the latest version of current component (NO_BIT / NEW_BIT).
        /// if currentElement is compoundElement => return the current component  
        /// if currentElement is deletedElement   => return null
        /// if currentElement is originalElement   => return currentElement (may update based on file version)
        /// </summary>
        StructureElement GetCurrentComponentElement(DataElement element);

        StructureData Root { get; }
    }
}
