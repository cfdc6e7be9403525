/*
 * Listener for IVarNameService, told through OnVarNameChanged which property name changed.
 */
namespace OBDETIA.Contracts
{
    public interface IVarNameServiceListener : IServiceListener
    {
        void OnVarNameChanged(object sender, string propertyName);
    }
}
