using OBDETIA.Contracts;
using OBDETIA.Services;
using SellaVia.Common;
using SellaVia.Measurement;
using System.Collections.Generic;
using IService = SellaVia.Common.IService;
using IViewController = OBDETIA.Contracts.IViewController;

namespace OBDETIA.Project
{
    /// <summary>
    /// A concrete implemented <see cref="SellaVia.Common.IServiceFactory"/> for <see cref="IFactoryService"/>.
    /// </summary>
    public class FactoryServiceFactory : IServiceFactory
    {
        /// <summary>
        /// Create a <see cref="IFactoryService"/>
        /// </summary>
        /// <returns></returns>
        public IService CreateService()
        {
            return new FactoryService();
        }
    }

    /// <summary>
    /// A concrete implemented <see cref="SellaVia.Common.IServiceFactory"/> for <see cref="IViewController"/>.
    /// </summary>
    public class ViewControllerFactory : IServiceFactory
    {
        /// <summary>
        /// Create a concrete implemented <see cref="IViewController"/>
        /// </summary>
        /// <returns></returns>
        public IService CreateService()
        {
            return new ViewController();
        }
    }

    /// <summary>
    /// A concrete implemented <see cref="IService"/> that manages the <see cref="IDataBaseService"/> and <see cref="IViewController"/>.
    /// </summary>
    internal class FactoryService : IFactoryService
    {
        private IViewController m_viewController = null;

        /// <summary>
        /// Create a <see cref="FactoryService"/>
        /// </summary>
        public FactoryService()
        {
            DesignCodeFactory = new DesignCodeFactory();
        }

        /// <summary>
        /// Get the factory service name
        /// </summary>
        public string Name => GetType().FullName;

        /// <summary>
        /// Get a <see cref="IDesignCodeFactory"/>
        /// </summary>
        public IDesignCodeFactory DesignCodeFactory { get; private set; }

        private IViewController ViewController
        {
            get { return m_viewController; }
            set
            {
                // Assigning the same controller again is ignored, so the handler is never attached
                // twice.
                if (value != ViewController)
                {
                    // Unsubscribing from the previous controller before replacing it keeps an
                    // outgoing controller from still raising OnPropertyChanged here and from being
                    // held alive by this subscription.
                    if (ViewController != null) ViewController.PropertyChanged -= OnPropertyChanged;
                    m_viewController = value;
                    if (ViewController != null) ViewController.PropertyChanged += OnPropertyChanged;
                }
            }
        }

        private IDataBaseService DataBaseService { get; set; }
        private IPosition Position { get; set; }
        /// <summary>
        /// The factory holds no unmanaged resources, and Dispose leaves the controller subscription
        /// attached.
        /// </summary>
        public void Dispose()
        {
        }

        /// <inheritdoc/>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            // Both services are resolved only after the application finishes loading; until then
            // ViewController and DataBaseService are null.
            ViewController = sender.GetService<IViewController>();
            DataBaseService = sender.GetService<IDataBaseService>();
        }

        /// <summary>
        /// Create an instance of <see cref="IReadOnlyConcreteCollection"/> defined by an <see cref="EDesignCode"/>
        /// </summary>
        /// <param name="designCode"></param>
        /// <returns></returns>
        public IReadOnlyConcreteCollection createConcretes(EDesignCode designCode)
        {
            // The database service is cast to IDataBaseConnection; calling this before
            // OnApplicationServiceLoadFinished passes null, and a service not implementing that
            // interface makes the cast throw.
            return DesignCodeFactory.createConcretes((IDataBaseConnection)DataBaseService, designCode);
        }

        /// <summary>
        /// Create an instance of <see cref="IMeasurementProperty{ConcreteMeasurementType}"/>.
        /// </summary>
        /// <typeparam name="MeasurementType">Must be derived from <see cref="MeasurementBase"/> </typeparam>
        /// <param name="propertyName">Name of the measurement property</param>
        /// <returns></returns>
        public IMeasurementProperty<MeasurementType> createMeasurementProperty<MeasurementType>(string propertyName) where MeasurementType : MeasurementBase, new()
        {
            // The new() constraint and MeasurementBase base type are required by
            // MeasurementProperty and are passed straight through.
            return new MeasurementProperty<MeasurementType>(propertyName);
        }

        /// <summary>
        /// Create a list of <see cref="IDesignCode"/> from <see cref="IDataBaseService"/>
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IDesignCode> createDesignCodes()
        {
            // This relies on the same cast and initialisation order as createConcretes.
            return DesignCodeFactory.createDesignCodes((IDataBaseConnection)DataBaseService);
        }

        /// <summary>
        /// Create a list of <see cref="ILoads"/> belongs to a <see cref="IPosition"/>
        /// </summary>
        /// <returns></returns>
        public ILoads createPositionLoads()
        {
            return new PositionLoads();
        }

        /// <summary>
        /// Create a horizontal point load <see cref="IPointload"/>
        /// </summary>
        /// <returns></returns>
        public IPointload createHorizontalLoad()
        {
            return new HorizontalLoad();
        }

        /// <summary>
        /// Create a vertical point load <see cref="IPointload"/>
        /// </summary>
        /// <returns></returns>
        public IPointload createVerticalLoad()
        {
            return new VerticalLoad();
        }

        /// <summary>
        /// Create <see cref="IWindLoad"/>
        /// </summary>
        /// <returns></returns>
        public IWindLoad createWindLoad()
        {
            return new WindLoad();
        }

        /// <summary>
        /// Create <see cref="IOpening"/>
        /// </summary>
        /// <returns></returns>
        public IOpening createOpening()
        {
            return new Opening();
        }

        /// <summary>
        /// Create <see cref="IStrenthening"/>
        /// </summary>
        /// <returns></returns>
        public IStrenthening createStrenthening()
        {
            return new Strenthening();
        }

        /// <summary>
        /// Create <see cref="INotifyPropertyChangedList{IOpening}"/>
        /// </summary>
        /// <returns></returns>
        public INotifyPropertyChangedList<IOpening> createOpeningList()
        {
            return new NotifyPropertyChangedList<IOpening>();
        }

        /// <summary>
        /// Create <see cref="INotifyPropertyChangedList{IStrenthening}"/>
        /// </summary>
        /// <returns></returns>
        public INotifyPropertyChangedList<IStrenthening> createStrentheningList()
        {
            return new NotifyPropertyChangedList<IStrenthening>();
        }

        /// <summary>
        /// Create <see cref="ISpacerBolt"/>
        /// </summary>
        /// <returns></returns>
        public ISpacerBolt createSpacerBolt()
        {
            return new SpacerBolt();
        }

        /// <summary>
        /// Create <see cref="IFPAnchor"/>
        /// </summary>
        /// <returns></returns>
        public IFPAnchor createFPAnchor()
        {
            return new FPAnchor();
        }

        /// <summary>
        /// Create <see cref="IConcrete"/>
        /// </summary>
        /// <param name="Description">Name of the concrete</param>
        /// <param name="EModul">E-Modulous of the concrete</param>
        /// <param name="FckCyl">Characteristic cylinder-strenth of the concrete</param>
        /// <param name="FckCube">Characteristic cube-strenth of the concrete</param>
        /// <returns></returns>
        public IConcrete createConcrete(string Description, double EModul, double FckCyl, double FckCube)
        {
            return new Concrete(Description, EModul, FckCyl, FckCube);
        }

        #region Event handling
        /// <summary>
        /// Position follows the model shown in the view, updated whenever the controller reports an
        /// "IModel" change.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case "IModel":
                    // The controller is cast to IController to reach its Model; a model that is
                    // not an IPosition sets Position to null rather than throwing.
                    Position = ((IController)ViewController).Model as IPosition;
                    break;

                // A design code change is recognised but currently triggers nothing.
                case "Common.DesignCode":
                    break;
            }
        }
        #endregion
    }
}
