using SellaVia.Data;
using SellaVia.Common;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace OBDETIA.Contracts {
    /// <summary>
    /// Every service is told when the application has finished loading.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public interface IService : SellaVia.Common.IService {

        ///<summary>
        /// Load Finished event method
        /// correspond with IApplicationService.LoadFinished
        ///</summary>
        void OnApplicationServiceLoadFinished(IApplicationService sender);
    }

    /// <summary>
    /// IApplicationService Interface
    /// </summary>
    public interface IApplicationService : IApplicationServices, IService {

        /// <summary>
        /// return the service object of the specific service type 
        /// along with interface type. it represents that the
        /// service with R interface will be returned with T class type
        /// </summary>
        T GetService<T>() where T : class, IService;

        /// <summary>
        /// gets a service instance of type R, but as service class T
        /// </summary>
        /// <typeparam name="T">service class type</typeparam>
        /// <typeparam name="R">service interface or class type</typeparam>
        /// <returns>the service instance</returns>
        R GetService<T, R>() where T : class, IService, R where R : class;

        /// <summary>
        /// create a new instance of this runtime.
        /// will effect all running services
        /// </summary>
        /// <returns>an instance to the service</returns>
        IApplicationService CreateNewRuntime();

        /// <summary>
        /// gets the current runtime id
        /// </summary>
        int CurrentRuntime { get; }
    }
}
