/*
 * Sits between the application's view model and a calculation engine that can be swapped out for
 * the current position. OnApplicationServiceLoadFinished stores the application service and view
 * controller. SetCalculationCore then creates a Classic or FEM engine matching the position's
 * design code, attaches this service to it and forwards its PropertyChanged. Engine notifications
 * return through OnStarted, OnCalculated, OnCleared and OnProgressChanged, which re-raise them to
 * listeners added with attach and to the public Started, Calculated and Cleared events. Model
 * changes reported by the view controller either swap the engine, are ignored or clear the engine,
 * and the static CancellationPending flag links Start, Cancel and fireCalculated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using SellaVia.Common;
using OBDETIA.Contracts;
using SellaVia.Services;
using SellaVia.Measurement;
using SellaVia.Z88;
using SellaVia.Data;
using IViewController = OBDETIA.Contracts.IViewController;

namespace OBDETIA.Calculation
{
    // ------------------------------------------------------------------------
    // -- Cascading Service Locator - Interface Proxy
    // ------------------------------------------------------------------------
    // Events: <EventName>Event : private events for static service
    //         fire<EventName>   : helper function to invoke the event
    // ------------------------------------------------------------------------
    internal class CalculationService : OBDETIA.Contracts.ICalculationService, OBDETIA.Contracts.IAttachableService<ICalculationServiceListener>, OBDETIA.Contracts.IService, SellaVia.Common.IService, IDisposable, INotifyPropertyChanged, ICalculationServiceListener, OBDETIA.Contracts.IServiceListener, ICalculationClearedListener, ICalculationStartedListener, ICalculationCalculatedListener, ICalculationProgressChangedListener, IZ88CalculationServiceListener, SellaVia.Z88.IServiceListener, IZ88CalculationProgressChangedListener, SellaVia.Services.ICalculationService
    {
        #region Fields
        /// <summary>
        /// Set only in OnApplicationServiceLoadFinished; until then Position and every path that
        /// reads it cannot be used.
        /// </summary>
        private IViewController viewController;
        /// <summary>
        /// Reset and started in fireStarted and stopped in fireCalculated, so the logged time runs
        /// from the engine's start notification to its calculated notification.
        /// </summary>
        private System.Diagnostics.Stopwatch stopWatch;
        /// <summary>
        /// Static, so the flag is shared by every instance of this class; Start clears it, Cancel
        /// sets it and fireCalculated reads it to suppress result notifications after a cancel.
        /// </summary>
        internal static bool CancellationPending;
        #endregion

        #region Private fields

        /// <summary>
        /// Keeps the attached clients so attach can refuse duplicates and detach can refuse unknown
        /// ones; the actual callbacks live in the private events below.
        /// </summary>
        private List<ICalculationServiceListener> CalculationServiceListenerList = new List<ICalculationServiceListener>();

        /// <summary>
        /// Handed to each newly created engine through InitServices, so it must be set before
        /// SetCalculationCore builds an engine.
        /// </summary>
        private IApplicationService applicationService = null;
        /// <summary>
        /// The engine for the current design code; it stays null until SetCalculationCore meets
        /// Classic or FEM and is replaced only when the design code needs a different engine type.
        /// </summary>
        private ICalculationBase calculationCore = null;
        #endregion


        #region Construction
        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationService()
        {
            // A single stopwatch is reused for every run and reset in fireStarted.
            stopWatch = new System.Diagnostics.Stopwatch();
        }
        #endregion

        #region Implementation of IService

        #region Implementation of INamedEntityService
        public string Name
        {
            // The full type name serves as the service name, for example
            // "OBDETIA.Calculation.CalculationService".
            get { return GetType().FullName; }
        }
        #endregion

        #region Implementation of IService2
        /// <summary>
        /// Republishes the stored state without running a calculation: valid results bring the
        /// engine in line and raise the calculated notifications, otherwise the cleared path runs,
        /// which may also empty the position's results.
        /// </summary>
        public void ShowResults()
        {
            if (IsSuccessful)
            {
                SetCalculationCore();
                fireCalculated();
            }
            else
                fireCleared();
        }
        /// <summary>
        /// Judges success from the stored position data only, not from the engine's state.
        /// </summary>
        public bool IsSuccessful
        {
            get { 
                // Classic needs only both anchor angles to be non-zero; FEM, Hellmich and
                // Hoehenings also need non-empty Input and Output result strings. Any other design
                // code counts as failed.
                switch (Position.Common.DesignCode)
                {
                    case EDesignCode.Classic:
                        if (Position.FPAnchorL.Alpha == 0 || Position.FPAnchorR.Alpha == 0)
                            return false;
                        break;
                    case EDesignCode.FEM:
                    case EDesignCode.Hellmich:
                    case EDesignCode.Hoehenings:
                        // Start empties Input and Output, so for these design codes the result
                        // reads as failed until the engine writes both strings back.
                        if (Position.Results.Output == "" || Position.Results.Input == "" || Position.FPAnchorL.Alpha == 0 || Position.FPAnchorR.Alpha == 0)
                            return false;
                        break;
                    default:
                        return false;
                }
                return true; 
            }
        }
        #endregion

        #region ICalculationService members

        /// <summary>
        /// Creates the engine on first access if none exists yet; for design codes other than
        /// Classic and FEM this still returns null.
        /// </summary>
        public ICalculationBase SelectedCalculationCore
        {
            get 
            {
                if (calculationCore == null)
                    SetCalculationCore();
                return calculationCore;
            }
        }

        public IApplicationService GetApplicationService
        {
            get
            {
                return this.applicationService;
            }
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
        }
        #endregion

        #region Implementation of IApplicationServicesListener
        /// <summary>
        /// Initializes the service.
        /// </summary>
        /// <param name="sender">The application service calling this method.</param>
        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            applicationService = sender;

            viewController = sender.GetService<IViewController>();
            viewController.PropertyChanged += new PropertyChangedEventHandler(viewController_PropertyChanged);
        }

        #endregion

        #endregion

        #region Members
        /// <summary>
        /// The value of the current position.
        /// </summary>
        public IPosition Position
        {
            // Reads the view controller's current model on every access, so it follows model
            // swaps; it yields null when the model is not an IPosition.
            get { 
                return viewController.Model as IPosition; 
            }
        }
        #endregion

        #region Implementation of IAttachable

        #region Implementation of IAttachableService<ICalculationListener>
        /// <summary>
        /// Attaches a listener to this service.
        /// </summary>
        /// <param name="client">The listener to attach.</param>
        /// <returns>True if the listener was attached.</returns>
        public bool attach(ICalculationServiceListener client)
        {
            // A client already in the list is not subscribed again and the call returns false.
            if (!CalculationServiceListenerList.Contains(client))
            {
                CalculationServiceListenerList.Add(client);

                // check if the client listener interface fot the calculation events is implemented...
                ICalculationCalculatedListener calculatedClient = client as ICalculationCalculatedListener;
                if (calculatedClient != null)
                    // ...connect the client listener with the event
                    calculatedEvent += new CalculatedEventHandler(calculatedClient.OnCalculated);

                ICalculationStartedListener startedClient = client as ICalculationStartedListener;
                if (startedClient != null)
                    startedEvent += new EventHandler(startedClient.OnStarted);

                ICalculationClearedListener clearedClient = client as ICalculationClearedListener;
                if (clearedClient != null)
                    clearedEvent += new EventHandler(clearedClient.OnCleared);

                ICalculationProgressChangedListener progressChangedClient = client as ICalculationProgressChangedListener;
                if (progressChangedClient != null)
                    progressChangedEvent += new ProgressChangedEventHandler(progressChangedClient.OnProgressChanged);

                IZ88CalculationProgressChangedListener z88progressChangedClient = client as IZ88CalculationProgressChangedListener;
                if (z88progressChangedClient != null)
                    progressChangedEvent += new ProgressChangedEventHandler(z88progressChangedClient.OnProgressChanged);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Detaches a listener from this service.
        /// </summary>
        /// <param name="client">The listener to detach.</param>
        /// <returns>True if the listener was detached.</returns>
        public bool detach(ICalculationServiceListener client) 
        {
            {
                // Only clients added through attach are unsubscribed; anything else returns false
                // and changes nothing.
                if (CalculationServiceListenerList.Contains(client))
                {
                    CalculationServiceListenerList.Remove(client);

                    // check if the client listener interface fot the calcaultion events is implemented...
                    ICalculationCalculatedListener calculatedClient = client as ICalculationCalculatedListener;
                    if (calculatedClient != null)
                        // ...disconnect the client listener from the event
                        calculatedEvent -= new CalculatedEventHandler(calculatedClient.OnCalculated);

                    ICalculationStartedListener startedClient = client as ICalculationStartedListener;
                    if (startedClient != null)
                        startedEvent -= new EventHandler(startedClient.OnStarted);

                    ICalculationClearedListener clearedClient = client as ICalculationClearedListener;
                    if (clearedClient != null)
                        clearedEvent -= new EventHandler(clearedClient.OnCleared);

                    ICalculationProgressChangedListener progressChangedClient = client as ICalculationProgressChangedListener;
                    if (progressChangedClient != null)
                        progressChangedEvent -= new ProgressChangedEventHandler(progressChangedClient.OnProgressChanged);

                    IZ88CalculationProgressChangedListener z88progressChangedClient = client as IZ88CalculationProgressChangedListener;
                    if (z88progressChangedClient != null)
                        progressChangedEvent -= new ProgressChangedEventHandler(z88progressChangedClient.OnProgressChanged);
                    return true;
                }
            }
            return false;
        }
        #endregion

        #endregion

        #region Implementation of ICalculationService

        /// <summary>
        /// Clears the calculation engine.
        /// </summary>
        public void Clear()
        {
            // Does nothing before an engine exists.
            if (calculationCore != null)
                calculationCore.Clear();
        }

        public bool IsBusy
        {
            get
            {
                // With no engine the service reports not busy.
                return calculationCore != null && calculationCore.IsBusy;
            }
        }
        /// <summary>
        /// Starts the anchor position plan calcytion.
        /// </summary>
        public void Start()
        {
            // Par-2721: Clear gespeicherte Fail-Meldungen, wenn Pos zum wiederholten mal berechnet wird
            Position.Results.Input = "";
            // Emptying both strings makes IsSuccessful fail for FEM, Hellmich and Hoehenings until
            // new results arrive.
            Position.Results.Output = "";

            // Cleared before the run so that a cancel from an earlier run does not suppress this
            // run's results in fireCalculated.
            CancellationPending = false;

            // Start always makes sure the engine matches the current design code before it is
            // used. If there is no engine yet and the design code makes none (only Classic and FEM
            // do), Start does nothing.
            SetCalculationCore();
            if (calculationCore == null)
                return;

            // Cancel the calculation if it is in busy state, otherwise start calculation.
            if (calculationCore.IsBusy)
            {
                Cancel();
            }
            else
                calculationCore.Calculate(Position);
        }
        public void CheckSelection()
        {
            // Cancel the calculation if it is in busy state, otherwise start calculation.
            if (calculationCore.IsBusy)
            {
                Cancel();
            }
            else
                calculationCore.CheckSelection();
        }
        public void Autoselection()
        {
            // Cancel the calculation if it is in busy state, otherwise start calculation.
            if (calculationCore.IsBusy)
            {
                Cancel();
            }
            else
                calculationCore.autoselection();
        }
        /// <summary>
        /// Cancels an already started calculation.
        /// </summary>
        public void Cancel()
        {
            // The flag is set before the engine is told to cancel, so a calculated notification
            // raised during the cancel is already logged as aborted.
            CancellationPending = true;

            // Cancel the calculation in the background thread.
            calculationCore.Cancel();
        }
        #endregion

        #region event handler
        /// <summary>
        /// Builds a new engine only when the current one has the wrong type for the design code.
        /// For example, with a Classic engine and the design code changed to FEM, the Classic
        /// engine is detached and a new FEM engine is created; changing later to Hellmich keeps the
        /// FEM engine.
        /// </summary>
        private void SetCalculationCore()
        {
            switch (Position.Common.DesignCode)
            {
                case EDesignCode.Classic:
                    if (!(calculationCore is ICalculationClassic))
                    {
                        // The old engine is detached and its PropertyChanged handler removed
                        // first, so it can no longer reach this service or its listeners after it
                        // is replaced.
                        if (calculationCore != null)
                        {
                            ((CalculationBase)calculationCore).detach(this);
                            ((CalculationBase)calculationCore).PropertyChanged -= new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                        }

                        // The order is create, InitServices with the stored application service,
                        // attach this service, then subscribe PropertyChanged.
                        calculationCore = new CalculationClassic();
                        ((CalculationBase)calculationCore).InitServices(applicationService);
                        ((CalculationBase)calculationCore).attach(this);
                        ((CalculationBase)calculationCore).PropertyChanged += new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                    }
                    break;
                case EDesignCode.FEM:
                    if (!(calculationCore is ICalculationFEM))
                    {
                        if (calculationCore != null)
                        {
                            ((CalculationBase)calculationCore).detach(this);
                            ((CalculationBase)calculationCore).PropertyChanged -= new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                        }

                        calculationCore = new CalculationFEM();
                        ((CalculationBase)calculationCore).InitServices(applicationService);
                        ((CalculationFEM)calculationCore).attach(this);
                        ((CalculationBase)calculationCore).PropertyChanged += new PropertyChangedEventHandler(CalculationService_PropertyChanged);
                    }
                    break;
                // Design codes without an engine leave the current engine, or null, unchanged.
                default:
                    break;
            }
        }

        private void  CalculationService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Engine property changes are passed on unchanged with the same event arguments, so
            // subscribers see this service as sender.
            firePropertyChanged(e);
        }

        private void viewController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property names arrive as dotted paths into the model and are matched exactly,
            // case included.
            switch (e.PropertyName)
            {
                // A new model only brings the engine in line and returns without clearing.
                case "IModel":
                    SetCalculationCore();
                    return;
                // A design code change swaps the engine if needed and, unlike the default branch,
                // does not clear.
                case "Common.DesignCode":
                    SetCalculationCore();
                    break;
                case "SpacerBolt.Type":
                case "SpacerBolt.Thread":
                case "SpacerBolt.Length":
                case "SpacerBolt.LD":
                case "SpacerBolt.Fix1":
                case "SpacerBolt.Fix2":
                case "SpacerBolt.LoadGroup":
                case "SpacerBolt.Frd":
                case "SpacerBolt.Material":
                case "SpacerBolt.Cavity":
                case "SpacerBolt.orderNo":
                case "SpacerBolt.orderNoHFVB":
                case "SpacerBolt.orderNoLD":
                case "SpacerBolt.Designation":

                case "SpacerBoltBL.Type":
                case "SpacerBoltBL.Thread":
                case "SpacerBoltBL.Length":
                case "SpacerBoltBL.HFV_B":
                case "SpacerBoltBL.Fix1":
                case "SpacerBoltBL.Fix2":
                case "SpacerBoltBL.LD":
                case "SpacerBoltBL.LoadGroup":
                case "SpacerBoltBL.Frd":
                case "SpacerBoltBL.Material":
                case "SpacerBoltBL.Cavity":
                case "SpacerBoltBL.orderNo":
                case "SpacerBoltBL.orderNoHFVB":
                case "SpacerBoltBL.orderNoLD":

                case "SpacerBoltBR.Type":
                case "SpacerBoltBR.Thread":
                case "SpacerBoltBR.Length":
                case "SpacerBoltBR.LD":
                case "SpacerBoltBR.HFV_B":
                case "SpacerBoltBR.Fix1":
                case "SpacerBoltBR.Fix2":
                case "SpacerBoltBR.LoadGroup":
                case "SpacerBoltBR.Frd":
                case "SpacerBoltBR.Material":
                case "SpacerBoltBR.Cavity":
                case "SpacerBoltBR.orderNo":
                case "SpacerBoltBR.orderNoHFVB":
                case "SpacerBoltBR.orderNoLD":

                case "SpacerBoltBL.Designation":
                case "SpacerBoltBR.Designation":
                case "SpacerBoltTL.Designation":
                case "SpacerBoltTR.Designation":
                case "FPAnchorL.Alpha":
                case "FPAnchorL.Cavity":
                case "FPAnchorL.hx":
                case "FPAnchorL.loadgroup":
                case "FPAnchorL.Thread":
                case "FPAnchorL.fixingType":
                case "FPAnchorL.fixingThread":
                case "FPAnchorL.ebug":
                case "FPAnchorL.rbug":
                case "FPAnchorL.orderNo":
                case "FPAnchorL.ar":
                case "FPAnchorL.sz":
                case "FPAnchorL.fvrd":
                case "FPAnchorL.zopt":
                case "FPAnchorL.zsel":
                case "FPAnchorL.lb":
                case "FPAnchorL.AlphaN":

                case "FPAnchorR.Alpha":
                case "FPAnchorR.Cavity":
                case "FPAnchorR.hx":
                case "FPAnchorR.loadgroup":
                case "FPAnchorR.Thread":
                case "FPAnchorR.fixingType":
                case "FPAnchorR.fixingThread":
                case "FPAnchorR.ebug":
                case "FPAnchorR.rbug":
                case "FPAnchorR.orderNo":
                case "FPAnchorR.ar":
                case "FPAnchorR.sz":
                case "FPAnchorR.fvrd":
                case "FPAnchorR.zopt":
                case "FPAnchorR.zsel":
                case "FPAnchorR.lb":
                case "FPAnchorR.AlphaN":

                case "Graphic.GraphicString":

                case "Results.ValidationMessages":
                case "Common.Count":

                case "Geometry.area":
                case "Geometry.XCanvas":

                case "PageNrPrefix":
                case "PageStartNr":
                case "PageNrSuffix":
                case "ShowProofDetail":
                case "ShowMatList":
                case "ShowOverview":
                case "Geometry.XElementPlan":

                case "HFVBL":
                case "HFVBR":
                    // The properties listed above leave the current engine state untouched.
                    break;
                default:
                    // All other model properties must not have an influence
                    // on an already carried out selection.
                    Clear();
                    break;
            }
        }
        #endregion


        #region events

        private delegate void CalculatedEventHandler(object sender, IResults result);

        public event PropertyChangedEventHandler PropertyChanged;

        /// <param name="propertyName"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            // Wraps the old and new values in the typed event arguments so subscribers can read
            // both.
            if (PropertyChanged != null)
                PropertyChanged(this, new OBDETIA.Contracts.PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
        }

        /// <param name="e"></param>
        protected virtual void firePropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        /// <param name="e"></param>
        private void fireProgressChanged(ProgressChangedEventArgs e)
        {
            // Progress goes only to attached listeners through the private event; there is no
            // public progress event.
            if (progressChangedEvent != null)
                progressChangedEvent(this, e);
        }

        private void fireCleared()
        {
            // Nur die Ergebnisse Löschen, wenn nicht ins Tragwerk zurück geschrieben wird. Beim zurückschreiben in ‘Pos löschen’ erscheinen sonst die Zeilen im Überblick nicht mehr bzw. sie verschwinden.
            if (viewController != null)
            {
                // The view controller is null before OnApplicationServiceLoadFinished, in which
                // case only the events are raised.
                if (!viewController.IsDataWritingBack)
                    (viewController.Model as IPosition).Results.Clear();
            }

            // Attached listeners are notified first, then subscribers of the public Cleared event.
            if (clearedEvent != null)
                clearedEvent(this, EventArgs.Empty);
            if (Cleared != null)
                Cleared(this, EventArgs.Empty);
        }

        private void fireStarted()
        {
            System.Diagnostics.Trace.WriteLine(
                "---- Berechnung gestartet", "Calculation");
            // Reset before Start so each run measures from zero.
            stopWatch.Reset();
            stopWatch.Start();

            if (startedEvent != null)
                startedEvent(this, EventArgs.Empty);
            if (Started != null)
                Started(this, EventArgs.Empty);
        }

        private void fireCalculated()
        {
            stopWatch.Stop();
            // When the static flag is set the run ends with a log entry only, and no calculated
            // event is raised to any listener.
            if (!CalculationService.CancellationPending)
            {
                // Elapsed milliseconds are divided by 1000 and shown with one to three decimals,
                // for example 1234 ms gives "1.234 s" and 1500 ms gives "1.5 s".
                System.Diagnostics.Trace.WriteLine(
                    string.Format("---- Berechnung beendet {0:0.0##} s", stopWatch.ElapsedMilliseconds / 1000f),
                    "Calculation");
                // Attached listeners receive a null result, so they read results from the position
                // rather than from the argument.
                if (calculatedEvent != null)
                    calculatedEvent(this, null);
                // The public event carries IsSuccessful as evaluated against the position at this
                // moment.
                if (Calculated != null)
                    Calculated(this, new CalculationEventArgs { IsSuccessful = IsSuccessful });
            }
            else
            {
                System.Diagnostics.Trace.WriteLine(
                    string.Format("---- Berechnung abgebrochen {0:0.0##} s", stopWatch.ElapsedMilliseconds / 1000f),
                    "Calculation");
            }
        }

        /// <summary>
        /// The event to register, if someone wants to be 
        /// informed about calculation start
        /// </summary>
        public event EventHandler Started;

        /// <summary>
        /// The event to register, if someone wants to be 
        /// informed about calculations
        /// </summary>
        public event EventHandler<CalculationEventArgs> Calculated;


        /// <summary>
        /// The event to register, if someone wants to be 
        /// informed about cleared results
        /// </summary>
        public event EventHandler Cleared;

        /// <summary>
        /// The private event, which invokes every registered 
        /// client listener object
        /// </summary>
        private event CalculatedEventHandler calculatedEvent;

        /// <summary>
        /// The private event, which invokes every registered 
        /// client listener object
        /// </summary>
        private event EventHandler startedEvent;

        /// <summary>
        /// The private event, which invokes every registered 
        /// client listener object
        /// </summary>
        private event EventHandler clearedEvent;
        /// <summary>
        /// Holds the progress callbacks of clients implementing either progress listener interface.
        /// </summary>
        private event ProgressChangedEventHandler progressChangedEvent;


        #endregion

        #region event methods

        /// <summary>
        /// Called by the attached engine; re-raised to this service's own listeners through
        /// fireCleared.
        /// </summary>
        public void OnCleared(object sender, EventArgs e)
        {
            fireCleared();
        }

        public void OnStarted(object sender, EventArgs e)
        {
            // The engine's start notification also starts the timing of the run.
            fireStarted();
        }

        /// <summary>
        /// The engine's result argument is not passed on; fireCalculated decides from the cancel
        /// flag and the position what to publish.
        /// </summary>
        public void OnCalculated(object sender, OBDETIA.Contracts.IResults result)
        {
            
            fireCalculated();
        }

        public void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Forwards the engine's progress arguments unchanged to attached progress listeners.
            fireProgressChanged(e);
        }

        #endregion
    }
}
