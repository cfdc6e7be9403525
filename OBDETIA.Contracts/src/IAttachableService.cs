using SellaVia.Common;

namespace OBDETIA.Contracts
{
    /// <summary>
    /// Observer registration for the listeners that the service notifies.
    /// </summary>
    public interface IAttachableService<ServiceListener> : IService where ServiceListener : IServiceListener
    {
        /// <summary>
        /// Attach a new client to the Service.
        /// </summary>
        /// <param name="client">the client</param>
        /// <returns>true, if client successfully attached</returns>
        bool attach(ServiceListener client);

        /// <summary>
        /// Detach an existing client from the Service.
        /// </summary>
        /// <param name="client">the client</param>
        /// <returns>true, if client successfully detached, given Client was not attached</returns>
        bool detach(ServiceListener client);
    }
}
