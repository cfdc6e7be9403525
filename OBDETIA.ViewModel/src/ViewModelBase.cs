using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;
using OBDETIA.Contracts;
using OBDETIA.Services;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// Base of the view models: property-change notification, the position being edited (the view
    /// controller's model) and the services, fetched from the application services on first use.
    /// It is a DispatcherObject, so background report work can hand its results to the UI thread.
    /// </summary>
    public abstract class ViewModelBase : DispatcherObject, INotifyPropertyChanged, IDisposable
    {
        private IViewController m_viewController;
        private ICalculationService m_calculationService;
        private IDesignCodeService m_designCodeService;
        private IMeasurementService m_measurementService;
        private IDataBaseService m_dataBaseService;

        public event PropertyChangedEventHandler PropertyChanged;

        #region Services

        /// <summary>
        /// The view controller; taken from the application services unless one was set.
        /// </summary>
        public IViewController ViewController
        {
            get
            {
                if (m_viewController == null)
                    m_viewController = ApplicationServices.getService<IViewController>();
                return m_viewController;
            }
            set
            {
                m_viewController = value;
                firePropertyChangedEvent("Position");
            }
        }

        /// <summary>
        /// The position being edited: the view controller's model, or null without a controller or
        /// when the model is no position.
        /// </summary>
        public IPosition Position
        {
            get { return ViewController != null ? ViewController.Model as IPosition : null; }
        }

        public ICalculationService CalculationService
        {
            get { return m_calculationService ?? (m_calculationService = ApplicationServices.getService<ICalculationService>()); }
        }

        public IDesignCodeService DesignCodeService
        {
            get { return m_designCodeService ?? (m_designCodeService = ApplicationServices.getService<IDesignCodeService>()); }
        }

        public IMeasurementService MeasurementService
        {
            get { return m_measurementService ?? (m_measurementService = ApplicationServices.getService<IMeasurementService>()); }
        }

        public IDataBaseService DataBaseService
        {
            get { return m_dataBaseService ?? (m_dataBaseService = ApplicationServices.getService<IDataBaseService>()); }
        }

        /// <summary>
        /// The project's positions in tree order: the components are flattened depth first on a clone
        /// of the root list, so the project's own lists stay as they are.
        /// </summary>
        protected static List<IPosition> ProjectPositions()
        {
            List<IPosition> positions = new List<IPosition>();
            SellaVia.Data.StructureCollection elements = ApplicationServices.getService<IDataElementService>().Root.RootComponent.List.Clone();
            for (int i = 0; i < elements.Count; i++)
            {
                SellaVia.Data.StructureComponent component = elements[i] as SellaVia.Data.StructureComponent;
                if (elements[i] is IPosition)
                    positions.Add((IPosition)elements[i]);
                else if (component != null)
                {
                    int n = 1;
                    foreach (SellaVia.Data.StructureElement element in component.List)
                        elements.Insert(i + n++, element);
                }
            }
            return positions;
        }

        #endregion

        #region Notification

        protected void firePropertyChangedEvent(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            firePropertyChangedEvent(propertyName);
        }

        #endregion

        #region Helpers

        protected bool isValidIndex(int index, int count)
        {
            return index >= 0 && index < count;
        }

        protected bool isValidIndex(int index, ICollection list)
        {
            return list != null && isValidIndex(index, list.Count);
        }

        #endregion

        #region Life cycle

        /// <summary>
        /// The view was loaded: a view model that is an IView listens to the view controller.
        /// </summary>
        protected internal virtual void OnLoaded()
        {
            SellaVia.Common.IView view = this as SellaVia.Common.IView;
            if (view != null && ViewController != null)
                ViewController.Attach(view);
        }

        /// <summary>
        /// The view was unloaded: stop listening to the view controller.
        /// </summary>
        protected internal virtual void OnUnLoaded()
        {
            SellaVia.Common.IView view = this as SellaVia.Common.IView;
            if (view != null && ViewController != null)
                ViewController.Detach(view);
        }

        /// <summary>
        /// The UI culture changed: every text property is read again (an empty name refreshes all
        /// bindings).
        /// </summary>
        protected internal virtual void OnCultureChanged()
        {
            firePropertyChangedEvent(string.Empty);
        }

        public virtual void Dispose()
        {
            OnUnLoaded();
        }

        #endregion
    }
}
