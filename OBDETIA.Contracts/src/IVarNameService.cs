/*
 * Looks up an IVarNameWrapper by property name; IVarNameServiceListener clients attach to it.
 */
namespace OBDETIA.Contracts
{
    public interface IVarNameService : IAttachableService<IVarNameServiceListener>
    {
        IVarNameWrapper this[string propertyName] { get; }
    }
}
