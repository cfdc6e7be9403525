/*
 * Supplies the status bar with unit symbols, the active design code, a version string and
 * calculation progress. OnLoaded attaches the instance as a listener to the view controller,
 * measurement service and calculation service, and OnUnLoaded detaches it from the same three, so
 * the two calls belong together. Calculation callbacks drive the progress bar: OnStarted shows it,
 * OnProgressChanged updates its value, and OnCalculated or OnCleared hide it. Unit and model
 * change callbacks turn service property names into change notifications for the matching bound
 * properties.
 */
using OBDETIA.Contracts;
using SellaVia.Common;
using SellaVia.Measurement;
using SellaVia.Z88;
using System.ComponentModel;
using System.Reflection;
using System.Windows;

namespace OBDETIA.ViewModel
{
    /// <summary> 
    /// Represents a viewmodel for status bar.
    /// </summary>
    public class StatusBarViewModel : ViewModelBase, IMeasurementServiceListener, ICalculationStartedListener, ICalculationClearedListener, ICalculationCalculatedListener, ICalculationProgressChangedListener, IZ88CalculationProgressChangedListener, IView
    {
        /// <summary>
        /// Hidden until a calculation starts, and changed only by the calculation callbacks.
        /// </summary>
        private Visibility progressBarVisibility = Visibility.Hidden;
        private double progressBarValue = 0;

        /// <summary>
        /// Constructs an instance of StatusBarViewModel class.
        /// </summary>
        public StatusBarViewModel()
        {
        }

        /// <summary>
        /// Uses the cm symbol while MeasurementService is null. OnMeasurementUnitChanged raises the
        /// notification that refreshes it.
        /// </summary>
        public string MainLinearUnitSymbol { get { if (MeasurementService != null) return MeasurementService.MainLinearUnit.Symbol; else return Linear.cm.Symbol; } }
        public string DesignCode_ToolTip
        {
            get
            {
                return OBDETIA.ViewModel.Resources.GeneralResource.ToolTipStaticSystem;
            }
        }
        public string MainPointloadUnitSymbol { get { if (MeasurementService != null) return MeasurementService.MainPointloadUnit.Symbol; else return Pointload.kN.Symbol; } }
        /// <summary>
        /// Reads the design code entry from DesignCodeService and formats it as text.
        /// ModelPropertyChanged raises its notification when the model or the design code changes.
        /// </summary>
        public string DesignCode { get { return ImageTextObjectProviderFactory.getDesignCodeString(DesignCodeService[Position.Common.DesignCode]); } }

        /// <summary>
        /// Gets the progress bar visibilty.
        /// </summary>
        public Visibility ProgressBarVisibility
        {
            get { return progressBarVisibility; }
        }

        /// <summary>
        /// Gets the progress bar value.
        /// </summary>
        public double ProgressBarValue
        {
            get { return progressBarValue; }
        }

        public string Version
        {
            get 
            {
                // Takes the first AssemblyDescriptionAttribute of the entry assembly, so a
                // description X yields "OBDETIA X".
                var v = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
                return "OBDETIA " + v;
            }
        }

        /// <summary>
        /// Each service is attached only when it is present. The listener interfaces implemented by
        /// this class are what those services call back.
        /// </summary>
        protected internal override void OnLoaded()
        {
            //attach to controller to get servivce!
            if (ViewController != null) ViewController.Attach(this);
            if (MeasurementService != null) MeasurementService.attach(this);

            if (CalculationService != null) CalculationService.attach(this);
        }

        /// <summary>
        /// Reverses OnLoaded, so the instance gets no more callbacks after it is unloaded.
        /// </summary>
        protected internal override void OnUnLoaded()
        {
            //detach to controller to get servivce!
            if (ViewController != null) ViewController.Detach(this);

            if (MeasurementService != null) MeasurementService.detach(this);

            if (CalculationService != null) CalculationService.detach(this);
        }

        public override void Dispose()
        {
        }

        void IMeasurementServiceListener.OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            // Compares the service's property name exactly and raises the notification for the
            // symbol property bound to that unit. Other names are ignored.
            if (string.Equals(propertyName, "MainLinearUnit"))
                firePropertyChangedEvent("MainLinearUnitSymbol");
            else if (string.Equals(propertyName, "MainLineloadUnit"))
                firePropertyChangedEvent("MainLineloadUnitSymbol");
            else if (string.Equals(propertyName, "MainPointloadUnit"))
                firePropertyChangedEvent("MainPointloadUnitSymbol");
        }

        public void OnStarted(object sender, System.EventArgs e)
        {
            progressBarVisibility = Visibility.Visible;
            firePropertyChangedEvent("ProgressBarVisibility");
        }

        public void OnCalculated(object sender, IResults result)
        {
            // The result itself is not read; completion only hides the progress bar.
            progressBarVisibility = Visibility.Hidden;
            firePropertyChangedEvent("ProgressBarVisibility");
        }

        public void OnCleared(object sender, System.EventArgs e)
        {
            // Resets the stored progress to 0, so a later run starts from an empty bar.
            progressBarValue = 0;
            progressBarVisibility = Visibility.Hidden;
            firePropertyChangedEvent("ProgressBarVisibility");
        }

        #region ICalculationProgressChangedListener Members

        public void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Stores ProgressPercentage, an integer percentage, as the bar value.
            progressBarValue = e.ProgressPercentage;
            firePropertyChangedEvent("ProgressBarValue");
        }

        #endregion

        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Replacing the whole model and changing the design code can both alter the design
            // code text, so each one raises DesignCode.
            if (string.Equals(e.PropertyName, "IModel"))
                firePropertyChangedEvent("DesignCode");
            else if (string.Equals(e.PropertyName, "Common.DesignCode"))
                firePropertyChangedEvent("DesignCode");
        }
    }
}
