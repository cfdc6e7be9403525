/*
 * Sets up and checks panel calculations before passing control to a subclass's Start. InitServices
 * must run before anything that reads Position, because Position goes through the view controller
 * that InitServices fetches. InitServices also loads the enabled Druckschraube rows from table
 * TAB_DS. Calculate calls Clear, then adds thickness warnings and placement errors to
 * Position.Results. If any message is present at that point, the run ends with Cancel and the
 * calculated event; otherwise edge-distance warnings are added and Start is called. Listeners join
 * through attach, which hooks them to the started, cleared, progress and calculated events by the
 * listener interfaces they implement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Data;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using OBDETIA.Contracts;
using SellaVia.Measurement;
using Linear = SellaVia.Measurement.Linear;


namespace OBDETIA.Calculation
{
    internal abstract partial class CalculationBase : INotifyPropertyChanged, ICalculationBase
    {

        #region Properties
        /// <summary>
        /// Set by InitServices from the application service; they stay null until then.
        /// </summary>
        protected IFactoryService factoryService;
        protected IViewController viewController;
        protected BackgroundWorker backgroundWorker;
        IPlusService plusService;
        protected IApplicationService applicationService;

        /// <summary>
        /// Panel centre-of-gravity values, created in InitServices and filled from the geometry by
        /// CalculatePanelGravity.
        /// </summary>
        protected IMeasurementProperty<Linear> gravityX;
        protected IMeasurementProperty<Linear> gravityY;
        protected IMeasurementProperty<Linear> gravityZ;
        #endregion

        /// <summary>
        /// Calculate reaches this only when the validation pass left no message in
        /// Position.Results.
        /// </summary>
        public abstract void Start();

        public CalculationBase()
        {
            // Both progress reporting and cancellation are switched on, so Cancel can call
            // CancelAsync and ReportProgress without an InvalidOperationException.
            backgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            // Starts empty and is filled by InitServices, which appends on each call.
            availableDS = new List<Druckschraube>();
            // A fixed set of 14 slash-separated combinations; the two entries with '-' in the
            // middle position have no middle value.
            availabeHFVKombi = new List<string>();
            availabeHFVKombi.Add("8/3/4");
            availabeHFVKombi.Add("2/3/4");
            availabeHFVKombi.Add("5/3/4");
            availabeHFVKombi.Add("1/3/4");
            availabeHFVKombi.Add("5/3/9");
            availabeHFVKombi.Add("1/3/9");
            availabeHFVKombi.Add("1/3/5");
            availabeHFVKombi.Add("1/3/8");
            availabeHFVKombi.Add("2/3/5");
            availabeHFVKombi.Add("2/3/8");
            availabeHFVKombi.Add("2/3/9");
            availabeHFVKombi.Add("8/3/9");
            availabeHFVKombi.Add("2/-/7");
            availabeHFVKombi.Add("1/-/7");
        }

        /// <summary>
        /// Precondition for Position and for every measurement property of this class: until this
        /// has run, viewController is null and reading Position throws a NullReferenceException.
        /// </summary>
        public void InitServices(IApplicationService applicationService)
        {
            try
            {
                this.applicationService = applicationService;
                viewController = applicationService.GetService<IViewController>();
                factoryService = applicationService.GetService<IFactoryService>();
                // This service is fetched through the static Services.ApplicationServices, not
                // through the applicationService argument.
                plusService = Services.ApplicationServices.getService<IPlusService>();

                gravityX = factoryService.createMeasurementProperty<Linear>("gravityX");
                gravityY = factoryService.createMeasurementProperty<Linear>("gravityY");
                gravityZ = factoryService.createMeasurementProperty<Linear>("gravityZ");


                totalFv = factoryService.createMeasurementProperty<Pointload>("totalFv");

                panelPolygonGravityX = factoryService.createMeasurementProperty<Linear>("panelPolygonGravityX");
                panelPolygonGravityY = factoryService.createMeasurementProperty<Linear>("panelPolygonGravityY");

                DataBaseService = applicationService.GetService<IDataBaseService>();

                // Ordering by Thread means availableDS keeps ascending Thread order, since rows
                // are appended as read.
                DataTable dt = DataBaseService.readDataTable("select * from TAB_DS order by Thread", "TAB_DS");

                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // The casts unbox, so each column must hold exactly that type (int for
                        // Thread, bool for the flags, double for the rest). Any mismatch or DBNull
                        // throws InvalidCastException, which the catch below reports and rethrows.
                        // Disabled rows are skipped.
                        if ((bool)dr["Enabled"])
                            availableDS.Add(new Druckschraube((int)dr["Thread"], (double)dr["DS"], (double)dr["DK"], (double)dr["DSC"], (double)dr["FYK"], (double)dr["EMODUL"],
                                                                (double)dr["e"], (double)dr["t"], (double)dr["LH"], (bool)dr["DS13"], (bool)dr["DS18"], (bool)dr["DS25"],
                                                                (double)dr["Hef"], (double)dr["Nrd_g"], (double)dr["Nrd_w"], (double)dr["Hmin"], (double)dr["Cmin"], (double)dr["Smin"]));
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is traced, also added to Position.Results as a warning so the user
                // sees it, and then rethrown so the caller still learns that initialisation
                // failed.
                Trace.WriteLine(string.Format("Unexpected Exception in InitServices: {0}", ex.Message, "Calculation"));
                Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.UNEXPETED, string.Format("Unexpected Exception in InitServices: {0}", ex.Message));
                throw;
            }
        }

        #region Utility

        /// <summary>
        /// Null when the view controller's model is not an IPosition; every check in Calculate
        /// reads through this.
        /// </summary>
        public IPosition Position
        {
            get
            {
                return viewController.Model as IPosition;
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Wired and unwired per listener by attach and detach, and raised only through the fire
        /// methods.
        /// </summary>
        protected event CalculatedEventHandler calculatedEvent;
        protected event EventHandler startedEvent;
        protected event EventHandler clearedEvent;
        protected event ProgressChangedEventHandler progressChangedEvent;

        /// <summary>
        /// Holds each attached listener once; attach and detach use it to refuse duplicates and
        /// unknown clients.
        /// </summary>
        protected List<ICalculationServiceListener> calculationServiceListenerList = new List<ICalculationServiceListener>();
        #endregion

        #region Properties
        public List<Druckschraube> AvailableDS
        {
            get
            {
                return availableDS;
            }
        }
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
        }
        /// <summary>
        /// Always false here; subclasses override it to report their own outcome.
        /// </summary>
        public virtual bool IsSuccessful
        {
            get
            {
                return false;
            }
        }

        private IDataBaseService DataBaseService { get; set; }

        protected IMeasurementProperty<Pointload> totalFv = null;
        protected IMeasurementProperty<Linear> panelPolygonGravityX = null;
        protected IMeasurementProperty<Linear> panelPolygonGravityY = null;

        /// <summary>
        /// Backing fields for the Selected* properties; SelectedAnchorTL and SelectedAnchorTR use
        /// the selectedFPAT* fields.
        /// </summary>
        protected string selectedFPATL = null;
        protected string selectedFPATR = null;
        protected string selectedBoltTL = null;
        protected string selectedBoltTR = null;
        protected string selectedBoltBL = null;
        protected string selectedBoltBR = null;

        protected List<Druckschraube> availableDS = null;

        protected List<string> availabeHFVKombi = null;

        /// <summary>
        /// isBusy is reset to false by Calculate when validation stops the run, isCleared is set by
        /// Clear, and isCanceled stops Cancel from requesting cancellation twice.
        /// </summary>
        protected bool isBusy = false;
        protected bool isCleared = false;
        protected bool isCanceled = false;

        public string SelectedAnchorTL
        {
            get
            {
                return selectedFPATL;
            }
            set
            {
                // String inequality compares by value, so assigning an equal string raises no
                // change event; the event carries the old and new value.
                if (selectedFPATL != value)
                {
                    var oldValue = selectedFPATL;
                    selectedFPATL = value;
                    firePropertyChanged("SelectedAnchorTL", oldValue, selectedFPATL);
                }
            }
        }
        public string SelectedAnchorTR
        {
            get
            {
                return selectedFPATR;
            }
            set
            {
                if (selectedFPATR != value)
                {
                    var oldValue = selectedFPATR;
                    selectedFPATR = value;
                    firePropertyChanged("SelectedAnchorTR", oldValue, selectedFPATR);
                }
            }
        }
        public string SelectedBoltTL
        {
            get
            {
                return selectedBoltTL;
            }
            set
            {
                if (selectedBoltTL != value)
                {
                    var oldValue = selectedBoltTL;
                    selectedBoltTL = value;
                    firePropertyChanged("SelectedBoltTL", oldValue, selectedBoltTL);
                }
            }
        }
        public string SelectedBoltTR
        {
            get
            {
                return selectedBoltTR;
            }
            set
            {
                if (selectedBoltTR != value)
                {
                    var oldValue = selectedBoltTR;
                    selectedBoltTR = value;
                    firePropertyChanged("SelectedBoltTR", oldValue, selectedBoltTR);
                }
            }
        }
        public string SelectedBoltBL
        {
            get
            {
                return selectedBoltBL;
            }
            set
            {
                if (selectedBoltBL != value)
                {
                    var oldValue = selectedBoltBL;
                    selectedBoltBL = value;
                    firePropertyChanged("SelectedBoltBL", oldValue, selectedBoltBL);
                }
            }
        }
        public string SelectedBoltBR
        {
            get
            {
                return selectedBoltBR;
            }
            set
            {
                if (selectedBoltBR != value)
                {
                    var oldValue = selectedBoltBR;
                    selectedBoltBR = value;
                    firePropertyChanged("SelectedBoltBR", oldValue, selectedBoltBR);
                }
            }
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Overrides the dead and live load factors on Position.Loads from a config file in the Z88
        /// folder next to the running assembly. If the file is absent, the factors keep their
        /// current values.
        /// </summary>
        protected void InitGammaParameter()
        {
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            path = Path.Combine(path, "Z88", "FPAFEM.cfg");

            if (!File.Exists(path))
                return;

            using (StreamReader sr = File.OpenText(path))
            {
                string s = "";
                while ((s = sr.ReadLine()) != null)
                {
                    // Empty lines and lines whose very first character is '#' are skipped.
                    if (string.IsNullOrEmpty(s) || s[0] == '#')
                        continue;

                    // Empty pieces are dropped, so "GAMMAG=" and "=1.35" both yield one piece and
                    // are skipped below. Pieces after the second are ignored.
                    string[] attr = s.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (attr.GetLength(0) < 2)
                        continue;

                    string var = attr[0];
                    string sVal = attr[1];

                    // An empty char array makes TrimStart and TrimEnd strip whitespace, so "GAMMAG
                    // = 1.35" yields the key "GAMMAG" and the value "1.35".
                    var = var.TrimStart(new char[] { });
                    var = var.TrimEnd(new char[] { });

                    sVal = sVal.TrimStart(new char[] { });
                    sVal = sVal.TrimEnd(new char[] { });

                    // Keys match case-sensitively; a later line with the same key overwrites an
                    // earlier one. Invariant culture means '.' is the decimal separator, and a
                    // value that is not a number throws FormatException, which this method does
                    // not catch.
                    if (String.Compare(var, "GAMMAG") == 0)
                        Position.Loads.DeadLoadFactor = double.Parse(sVal, CultureInfo.InvariantCulture);
                    else if (String.Compare(var, "GAMMAQ") == 0)
                        Position.Loads.LiveLoadFactor = double.Parse(sVal, CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Each fire method invokes its event only when at least one handler is attached.
        /// </summary>
        protected void fireProgressChanged(ProgressChangedEventArgs e)
        {
            if (progressChangedEvent != null)
                progressChangedEvent(this, e);
        }

        protected void fireCleared()
        {
            if (clearedEvent != null)
                clearedEvent(this, EventArgs.Empty);
        }

        protected void fireStarted()
        {
            if (startedEvent != null)
                startedEvent(this, EventArgs.Empty);
        }
        /// <summary>
        /// Calculated listeners receive null event arguments.
        /// </summary>
        protected void fireCalculated()
        {
            if (calculatedEvent != null)
                calculatedEvent(this, null);
        }

        /// <summary>
        /// Listeners get the generic args type with the old and new values, not only the property
        /// name.
        /// </summary>
        protected virtual void firePropertyChanged<T>(string propertyName, T oldValue, T newValue)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs<T>(propertyName, oldValue, newValue));
        }

        /// <summary>
        /// Does nothing unless the worker is running and no cancellation was requested yet. The
        /// progress report of 0 lets progress listeners reset their display.
        /// </summary>
        public void Cancel()
        {
            if (backgroundWorker.IsBusy && !isCanceled)
            {
                backgroundWorker.CancelAsync();
                backgroundWorker.ReportProgress(0);
                isCanceled = true;
            }
        }
        /// <summary>
        /// Sets isCleared, clears the results of each present anchor and spacer bolt and the result
        /// list, then raises the cleared event even when Position is null.
        /// </summary>
        public void Clear()
        {
            isCleared = true;

            if (Position != null)
            {
                if (Position.FPAnchorL != null)
                    Position.FPAnchorL.clearResults();

                if (Position.FPAnchorR != null)
                    Position.FPAnchorR.clearResults();

                if (Position.SpacerBoltTL != null)
                    Position.SpacerBoltTL.clearResults();

                if (Position.SpacerBoltTR != null)
                    Position.SpacerBoltTR.clearResults();

                if (Position.SpacerBoltBL != null)
                    Position.SpacerBoltBL.clearResults();

                if (Position.SpacerBoltBR != null)
                    Position.SpacerBoltBR.clearResults();

                if (Position.Results != null)
                    Position.Results.Clear();


            }

            fireCleared();
        }

        /// <summary>
        /// Validation happens before any work starts. For example, with sb_f at 6 cm the first
        /// check adds a warning citing 7.0, at 2 cm the second adds one citing 3.0, and at 5 cm
        /// neither fires.
        /// </summary>
        public void Calculate(IPosition position)
        {
            Clear();

            /* Results Evaluation */
            // Panels from 3 to 5 cm take SL30 (IsSL30ToUse); thicker ones below 7 cm are too thin.
            if (Position.Geometry.sb_f[Linear.cm] > 5 && Position.Geometry.sb_f[Linear.cm] < 7)
                Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.GENERIC, string.Format(Resources.CalcResource.OBDETIA_PanelThickMin, 7.0));
            if (Position.Geometry.sb_f[Linear.cm] < 3)  // HFV-S dicke correktur
                Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.GENERIC, string.Format(Resources.CalcResource.OBDETIA_PanelThickMin, 3.0));
            if (Position.IsSL30ToUse)
            {
                if (Position.Geometry.sb_b[Linear.cm] < 8)
                    Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.SL30_CavityMin, Resources.CalcResource.SL30_CavityMin);
            }
            else
            {
                // Outside SL30 use, a thickness under 8 cm is flagged only when a bottom spacer
                // bolt is of kind HFV_tsch.
                if (Position.Geometry.sb_f[Linear.cm] < 8 && (Position.SpacerBoltBL.Kat == ESuportArt.HFV_tsch || Position.SpacerBoltBR.Kat == ESuportArt.HFV_tsch))
                    Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.HFV_THICKINVALID, Resources.CalcResource.HFV_THICKINVALID);
            }


            // Compared directly with the value GetMinEdgeDistanceToPanel returns, in whatever unit
            // that method uses.
            double edgeDist = 50;

            int idx = 0;

            // A return of -1 is treated as the anchor lying inside an opening; other return values
            // raise nothing here.
            if ((idx = IsOBDETIATooCloseToOpening(Position.FPAnchorL)) == -1)
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.OBDETIA_OPEN_INSIDE, string.Format(Resources.CalcResource.InsideOpening, Resources.CalcResource.LeftAnchor, ""));

            if (!IsOBDETIAInPanel(Position.FPAnchorL))
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.OBDETIA_OUTSIDEPANEL, string.Format(Resources.CalcResource.OutsidePanel, Resources.CalcResource.LeftAnchor, ""));

            if ((idx = IsOBDETIATooCloseToOpening(Position.FPAnchorR)) == -1)
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.OBDETIA_OPEN_INSIDE, string.Format(Resources.CalcResource.InsideOpening, Resources.CalcResource.RightAnchor, ""));

            if (!IsOBDETIAInPanel(Position.FPAnchorR))
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.OBDETIA_OUTSIDEPANEL, string.Format(Resources.CalcResource.OutsidePanel, Resources.CalcResource.RightAnchor, ""));





            // The reference point's enum name is looked up as a resource key in the resource
            // culture. A key with no entry gives null, which string.Format renders as empty text.
            string refpt = Resources.CalcResource.ResourceManager.GetString(this.Position.SpacerBoltTL.refPt.ToString(), Resources.CalcResource.Culture);

            if ((idx = IsDSTooCloseToOpening(Position.SpacerBoltTL)) == -1)
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.GENERICDS, string.Format(Resources.CalcResource.InsideOpening, Position.SpacerBoltTL.Type, refpt));

            if (!IsDSInPanel(Position.SpacerBoltTL))
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_OUTSIDEPANEL, string.Format(Resources.CalcResource.OutsidePanel, Position.SpacerBoltTL.Type, refpt));

            refpt = Resources.CalcResource.ResourceManager.GetString(this.Position.SpacerBoltTR.refPt.ToString(), Resources.CalcResource.Culture);

            if ((idx = IsDSTooCloseToOpening(Position.SpacerBoltTR)) == -1)
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.GENERICDS, string.Format(Resources.CalcResource.InsideOpening, Position.SpacerBoltTR.Type, refpt));

            if (!IsDSInPanel(Position.SpacerBoltTR))
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_OUTSIDEPANEL, string.Format(Resources.CalcResource.OutsidePanel, Position.SpacerBoltTR.Type, refpt));

            refpt = Resources.CalcResource.ResourceManager.GetString(this.Position.SpacerBoltBL.refPt.ToString(), Resources.CalcResource.Culture);

            if ((idx = IsDSTooCloseToOpening(Position.SpacerBoltBL)) == -1)
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.GENERICDS, string.Format(Resources.CalcResource.InsideOpening, Position.SpacerBoltBL.Type, refpt));

            if (!IsDSInPanel(Position.SpacerBoltBL))
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_OUTSIDEPANEL, string.Format(Resources.CalcResource.OutsidePanel, Position.SpacerBoltBL.Type, refpt));

            refpt = Resources.CalcResource.ResourceManager.GetString(this.Position.SpacerBoltBR.refPt.ToString(), Resources.CalcResource.Culture);

            if ((idx = IsDSTooCloseToOpening(Position.SpacerBoltBR)) == -1)
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.GENERICDS, string.Format(Resources.CalcResource.InsideOpening, Position.SpacerBoltBR.Type, refpt));

            if (!IsDSInPanel(Position.SpacerBoltBR))
                Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.DS_OUTSIDEPANEL, string.Format(Resources.CalcResource.OutsidePanel, Position.SpacerBoltBR.Type, refpt));

            // Warnings from the thickness checks count too, so any message added so far stops the
            // run without calling Start, and listeners still receive the calculated event.
            if (Position.Results.MessageList.Count > 0)
            {
                Cancel();
                isBusy = false;
                fireCalculated();
            }
            else
            {
                // These edge-distance warnings are added only after the check above, so they never
                // block Start.
                refpt = Resources.CalcResource.ResourceManager.GetString(this.Position.SpacerBoltTL.refPt.ToString(), Resources.CalcResource.Culture);

                if (GetMinEdgeDistanceToPanel(Position.SpacerBoltTL) < edgeDist)
                    Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinR0, string.Format(Resources.CalcResource.DistanceToEdgeTooSmall, refpt, edgeDist.ToString()));

                refpt = Resources.CalcResource.ResourceManager.GetString(this.Position.SpacerBoltTR.refPt.ToString(), Resources.CalcResource.Culture);

                if (GetMinEdgeDistanceToPanel(Position.SpacerBoltTR) < edgeDist)
                    Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinR0, string.Format(Resources.CalcResource.DistanceToEdgeTooSmall, refpt, edgeDist.ToString()));

                refpt = Resources.CalcResource.ResourceManager.GetString(this.Position.SpacerBoltBL.refPt.ToString(), Resources.CalcResource.Culture);

                // The bottom bolts are exempt from the edge-distance warning when their type is
                // Ankerschellt.
                if (GetMinEdgeDistanceToPanel(Position.SpacerBoltBL) < edgeDist && Position.SpacerBoltBL.Type != EHorizontalAnchorType.Ankerschellt)
                    Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinR0, string.Format(Resources.CalcResource.DistanceToEdgeTooSmall, refpt, edgeDist.ToString()));

                refpt = Resources.CalcResource.ResourceManager.GetString(this.Position.SpacerBoltBR.refPt.ToString(), Resources.CalcResource.Culture);

                if (GetMinEdgeDistanceToPanel(Position.SpacerBoltBR) < edgeDist && Position.SpacerBoltBR.Type != EHorizontalAnchorType.Ankerschellt)
                    Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.DS_MinR0, string.Format(Resources.CalcResource.DistanceToEdgeTooSmall, refpt, edgeDist.ToString()));



                this.Start();
            }


        }

        public void Dispose()
        {

        }

        /// <summary>
        /// Returns true only for a client not yet attached, and subscribes it to each event whose
        /// listener interface it implements. Because duplicates are refused, each handler is
        /// subscribed once, and a single detach removes it.
        /// </summary>
        public bool attach(ICalculationServiceListener client)
        {
            if (!calculationServiceListenerList.Contains(client))
            {
                calculationServiceListenerList.Add(client);

                if (client is ICalculationCalculatedListener)
                    calculatedEvent += (client as ICalculationCalculatedListener).OnCalculated;

                if (client is ICalculationStartedListener)
                    startedEvent += (client as ICalculationStartedListener).OnStarted;

                if (client is ICalculationClearedListener)
                    clearedEvent += (client as ICalculationClearedListener).OnCleared;

                if (client is ICalculationProgressChangedListener)
                    progressChangedEvent += (client as ICalculationProgressChangedListener).OnProgressChanged;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirrors attach: it unsubscribes the same handlers and returns false for a client that
        /// was never attached.
        /// </summary>
        public bool detach(ICalculationServiceListener client)
        {
            if (calculationServiceListenerList.Contains(client))
            {
                calculationServiceListenerList.Remove(client);

                if (client is ICalculationCalculatedListener)
                    calculatedEvent -= (client as ICalculationCalculatedListener).OnCalculated;

                if (client is ICalculationStartedListener)
                    startedEvent -= (client as ICalculationStartedListener).OnStarted;

                if (client is ICalculationClearedListener)
                    clearedEvent -= (client as ICalculationClearedListener).OnCleared;

                if (client is ICalculationProgressChangedListener)
                    progressChangedEvent -= (client as ICalculationProgressChangedListener).OnProgressChanged;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the geometry's centre of gravity into this object's properties, reading and
        /// writing in millimetres. Position must be set.
        /// </summary>
        public void CalculatePanelGravity()
        {
            gravityX[Linear.mm] = Position.Geometry.gravityX[Linear.mm];
            gravityY[Linear.mm] = Position.Geometry.gravityY[Linear.mm];
            gravityZ[Linear.mm] = Position.Geometry.gravityZ[Linear.mm];
        }
        #endregion

        #region Framwork Necessity
        /// <summary>
        /// Raised by firePropertyChanged, from the Selected* setters, only when a value actually
        /// changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
