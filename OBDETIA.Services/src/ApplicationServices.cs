/*
 * Builds and holds a process-wide registry of services. The first read of Instance creates a
 * level-0 container, reads the "Services" configuration section, and creates each listed service
 * through its factory type. It then instantiates the other types in this assembly that implement
 * IService. Once everything is registered, each service's OnApplicationServiceLoadFinished handler
 * runs once with the container, so services can look each other up only after all of them exist.
 * Lookups return the first registered service that is assignable to the requested type.
 * CreateNewRuntime builds a separate, non-singleton container one level higher.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Threading;

using OBDETIA.Contracts;
using SellaVia.Common;
using IService = OBDETIA.Contracts.IService;

namespace OBDETIA.Services
{
    /// <summary>
    /// Implements both the OBDETIA and SellaVia container contracts, so callers of either contract
    /// see the same service list.
    /// </summary>
    public class ApplicationServices : IApplicationService, IApplicationServices, IService, SellaVia.Common.IService, IDisposable
    {
        private delegate void LoadFinishedEventHandler(IApplicationService sender);
        /// <summary>
        /// Collects each registered service's OnApplicationServiceLoadFinished handler.
        /// LoadAssemblyServices raises it once after loading and then detaches the handlers.
        /// </summary>
        private event LoadFinishedEventHandler m_loadFinishedEvent;
        
        /// <summary>
        /// Volatile, so the unlocked null check in Instance sees a fully published reference.
        /// </summary>
        private static volatile ApplicationServices m_singleton = null;
        private static object m_lock = new object();
        private static Mutex m_mutex = new Mutex();
        /// <summary>
        /// The singleton is level 0, so CreateNewRuntime can add only level 1.
        /// </summary>
        private static readonly int m_maxRuntimeLevel = 1;

        #region Fields

        /// <summary>
        /// Order matters: GetService returns the first match, so configured services win over those
        /// found by scanning this assembly.
        /// </summary>
        private List<IService> m_serviceContainer = null;
        private bool isBatchModus = false;

        #endregion

        #region Constructor

        private ApplicationServices(int runtimeLevel)
        {
            m_serviceContainer = new List<IService>();
            CurrentRuntime = runtimeLevel;

            // GetCommandLineArgs puts the executable at index 0, so args[1] is the first real
            // argument; for example "-batch" upper-cases to "-BATCH" and turns batch mode on.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 1)
            {
                isBatchModus = args[1].ToUpper().Contains("BATCH");
            }
        }
        
        #endregion

        #region Singleton

        public int CurrentRuntime
        {
            private set;
            get;
        }

        /// <summary>
        /// Creation is double-checked under both the mutex and the lock, and every later call
        /// returns the same loaded object.
        /// </summary>
        protected static IApplicationService Instance
        {
            get
            {
                m_mutex.WaitOne();
                try
                {
                    if (m_singleton == null)
                    {
                        lock (m_lock)
                        {
                            if (m_singleton == null)
                            {
                                m_singleton = new ApplicationServices(0);
                                // Runs inside the lock; if loading throws, m_singleton is reset
                                // so the next caller loads again.
                                try
                                {
                                    m_singleton.LoadAssemblyServices();
                                }
                                catch
                                {
                                    m_singleton = null;
                                    throw;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    m_mutex.ReleaseMutex();
                }
                return m_singleton;
            }
        }

        /// <summary>
        /// Returns the container itself when it is a T, for example when T is an interface
        /// ApplicationServices implements. Otherwise it returns the first registered T, or null.
        /// </summary>
        public static T getService<T>()
            where T : class, IService
        {
            if (Instance is T)
                return Instance as T;
            return Instance.GetService<T>();
        }

        /// <summary>
        /// The service is chosen by T but typed as R, which T must derive from or implement.
        /// </summary>
        public static R getService<T, R>()
            where T : class, IService, R
            where R : class
        {
            if (Instance is T && Instance is R)
                return Instance as R;

            return Instance.GetService<T, R>();
        }

        /// <summary>
        /// Only the local variable is cleared, so m_singleton keeps pointing at this object, now
        /// with an empty container.
        /// </summary>
        private static void Destroy(IApplicationService obj)
        {
            ApplicationServices appService = obj as ApplicationServices;
            if (appService != null)
            {
                appService.Dispose();
                appService = null;
            }
        }

        public static void Destroy()
        {
            Destroy(Instance);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates each IService type except this class through its parameterless constructor, and
        /// skips instances that Contains reports as already registered.
        /// </summary>
        private void Load(Assembly assembly)
        {
            // IService instanzieren & initialisieren
            foreach(Type type in assembly.GetTypes())
            {
                if (type == this.GetType() || type.GetInterface(typeof(IService).FullName) == null)
                    continue;

                IService service = Activator.CreateInstance(type) as IService;
                if (service != null && !m_serviceContainer.Contains( service ))
                {
                    m_loadFinishedEvent += new LoadFinishedEventHandler(service.OnApplicationServiceLoadFinished);
                    m_serviceContainer.Add(service);
                }
            }
        }

        /// <summary>
        /// Order: configured services, then the assembly scan, then the load-finished event. A
        /// missing section, or one that is not a List&lt;ServiceReference&gt;, returns before the
        /// scan and leaves the container empty.
        /// </summary>
        private  void LoadAssemblyServices()
        {
            try
            {
                List<ServiceReference> services = ConfigurationManager.GetSection("Services") as List<ServiceReference>;
                if (services == null)
                    return;
                for (int i = 0; i < services.Count; i++)
                {
                    string factoryType = string.Empty;
                    try
                    {
                        // ServiceReference defaults batch to true, so only entries with
                        // batch="false" are skipped in batch mode.
                        if (isBatchModus && !services[i].Batch)
                            continue;

                        LoadService(services[i],out factoryType);
                    }
                    catch(Exception ex)
                    {
                        // factoryType is still empty if the failure came before LoadService set
                        // it.
                        Console.WriteLine(ex.Message + " by Type " + factoryType);
                        // A single failing entry aborts the whole load, and Instance then resets
                        // the singleton.
                        throw ex;
                    }
                }

                Load(typeof(ApplicationServices).Assembly);

                if (m_loadFinishedEvent != null)
                {
                    m_loadFinishedEvent(this);
                }
                // Each handler is removed again after the single raise; removal works because
                // delegates to the same method and target compare equal.
                foreach (IService service in m_serviceContainer)
                    m_loadFinishedEvent -= new LoadFinishedEventHandler(service.OnApplicationServiceLoadFinished);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        private void LoadService(ServiceReference reference, out string factoryType)
        {
            factoryType = string.Empty;
            if (reference == null)
                throw new ArgumentNullException("Service reference is null.");

            // With the default level 0, a service loads only in the singleton; maxRunTimeLevel="1"
            // also loads it in the runtime created by CreateNewRuntime.
            if (CurrentRuntime > reference.MaximalRuntimeLevel)
                return;

            // Set before loading so that the caller's error message can name the failing type.
            factoryType = reference.ImplementationTypename;
            // implementationType names a factory type, not the service itself. An unknown name
            // gives a null type, which the overload below rejects.
            IService service  = LoadService(Assembly.Load(reference.AssemblyName).GetType(reference.ImplementationTypename));
            if (service != null)
            {
                m_loadFinishedEvent += new LoadFinishedEventHandler(service.OnApplicationServiceLoadFinished);
                m_serviceContainer.Add(service);
            }
        }

        /// <summary>
        /// A type that is not an IServiceFactory fails inside the try and is logged and rethrown. A
        /// created service that does not implement the OBDETIA IService comes back as null and is
        /// not registered.
        /// </summary>
        private IService LoadService(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("Type is null.");

            string typeName = type.FullName;
            try
            {
                typeName = type.FullName;
                IServiceFactory factory = Activator.CreateInstance(type) as IServiceFactory;
                return factory.CreateService() as IService;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + " by Type " + typeName);
                throw ex;
            }
        }

        #endregion

        #region IApplicationServices Members

        /// <summary>
        /// Linear search in registration order; returns null when nothing matches.
        /// </summary>
        public T GetService<T>()
            where T : class, IService
        {
            foreach (IService service in m_serviceContainer)
            {
                if (service is T)
                    return service as T;
            }
            return null;
        }

        public R GetService<T, R>()
            where T : class, IService, R
            where R : class
        {
            return GetService<T>();
        }

        /// <summary>
        /// The new container is loaded fully, including its own load-finished round, and only the
        /// caller holds it. From the singleton this gives level 1; calling it again on that
        /// container gives 2 and throws.
        /// </summary>
        public IApplicationService CreateNewRuntime()
        {
            int increasedRuntime = this.CurrentRuntime + 1;

            if (increasedRuntime > m_maxRuntimeLevel)
                throw new InvalidOperationException("Maximum Runtime exceeded.");
            ApplicationServices secondRuntime = new ApplicationServices(increasedRuntime);

            secondRuntime.LoadAssemblyServices();

            return secondRuntime;
        }

        #endregion
        #region IApplicationServices Members

        /// <summary>
        /// Non-OBDETIA services and duplicates are ignored, and added services receive no
        /// load-finished call.
        /// </summary>
        void IApplicationServices.AddService(SellaVia.Common.IService service)
        {
            IService obdetiaService = service as IService;
            if( obdetiaService != null )
                if( !m_serviceContainer.Contains( obdetiaService ) )
                    m_serviceContainer.Add( obdetiaService );
        }

        void IApplicationServices.AddService(Type serviceType)
        {
            throw new NotSupportedException();
        }

        SellaVia.Common.IService IApplicationServices.GetService(Type serviceType)
        {
            foreach( IService service in m_serviceContainer )
            {
                // Matches the exact type, or any implemented interface by full name, ignoring
                // case; base classes do not match.
                if( service.GetType().Equals( serviceType ) || service.GetType().GetInterface( serviceType.FullName, true ) != null ) return service;
                
            }

            return null;
        }

        /// <summary>
        /// Removes every service whose exact type matches, without disposing it. The i-- makes the
        /// loop re-check the slot that the next item shifts into.
        /// </summary>
        void IApplicationServices.RemoveService(Type serviceType)
        {
            for( int i = 0; i < m_serviceContainer.Count; i++ )
            {
                if (m_serviceContainer[i].GetType().Equals(serviceType))
                {
                    m_serviceContainer.RemoveAt( i );
                    i--;
                }
            }
        }

        #endregion

        #region IService

        public string Name
        {
            get { return this.GetType().FullName; }
        }

        #endregion
        
        #region IDisposable Members

        /// <summary>
        /// A second call finds an empty list and does nothing.
        /// </summary>
        public void Dispose()
        {
            foreach (IService item in m_serviceContainer)
                item.Dispose();

            m_serviceContainer.Clear();
        }

        #endregion

        #region IService Members

        /// <summary>
        /// The container handles its own load-finished call as a no-op.
        /// </summary>
        void IService.OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            return;
        }

        #endregion
    }
}
