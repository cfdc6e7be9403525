using System;

namespace SellaVia.Common
{
    /// <summary>
    /// A named, disposable service of the application.
    /// </summary>
    public interface IService : IDisposable
    {
        string Name { get; }
    }

    /// <summary>
    /// Creates a service; named in the configuration and created with its parameterless constructor.
    /// </summary>
    public interface IServiceFactory
    {
        IService CreateService();
    }

    /// <summary>
    /// The registry of the application's services, looked up by type.
    /// </summary>
    public interface IApplicationServices
    {
        void AddService(IService service);

        void AddService(Type serviceType);

        IService GetService(Type serviceType);

        void RemoveService(Type serviceType);
    }
}
