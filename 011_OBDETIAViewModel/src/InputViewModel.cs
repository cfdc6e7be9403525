using System.ComponentModel;
using System.Windows.Input;
using OBDETIA.Contracts;
using OBDETIA.Windows.Commands;
using SellaVia.Common;
using SellaVia.Measurement;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// Base of the input controls' view models: follows the view controller's position ("Position" is
    /// raised when the model is replaced) and offers the Apply and Calculation commands, both taking
    /// the position as parameter.
    /// </summary>
    public abstract class InputViewModel : ViewModelBase, IView, IMeasurementServiceListener
    {
        private ActionCommand m_calculationCommand;

        /// <summary>
        /// Writes the edited position back into the project.
        /// </summary>
        public ICommand ApplyCommand
        {
            get { return CommandProvider.cmdApply; }
        }

        /// <summary>
        /// Starts the calculation service for the position.
        /// </summary>
        public ICommand CalculationCommand
        {
            get
            {
                if (m_calculationCommand == null)
                    m_calculationCommand = new ActionCommand(p => CalculationService.Start(),
                        p => p is IPosition && CalculationService != null && !CalculationService.IsBusy);
                return m_calculationCommand;
            }
        }

        internal MeasurementUnit<Linear> LinearUnit
        {
            get { return MeasurementService != null ? MeasurementService.MainLinearUnit : Linear.cm; }
        }

        internal MeasurementUnit<Pointload> PointloadUnit
        {
            get { return MeasurementService != null ? MeasurementService.MainPointloadUnit : Pointload.kN; }
        }

        internal MeasurementUnit<Distributedload> DistributedloadUnit
        {
            get { return MeasurementService != null ? MeasurementService.MainDistributedloadUnit : Distributedload.kN_m2; }
        }

        protected internal override void OnLoaded()
        {
            base.OnLoaded();
            if (MeasurementService != null) MeasurementService.attach(this);
            firePropertyChangedEvent("Position");
        }

        protected internal override void OnUnLoaded()
        {
            base.OnUnLoaded();
            if (MeasurementService != null) MeasurementService.detach(this);
        }

        public virtual void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IModel")
            {
                firePropertyChangedEvent("Position");
                if (m_calculationCommand != null) m_calculationCommand.RaiseCanExecuteChanged();
            }
        }

        public virtual void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            firePropertyChangedEvent(string.Empty);
        }
    }

    /// <summary>
    /// The general input pane: its Apply and Calculation buttons.
    /// </summary>
    public class GeneralInputControlViewModel : InputViewModel
    {
    }

    /// <summary>
    /// The panes of the openings and the strengthenings: their Apply and Calculation buttons.
    /// </summary>
    public class OpeningStrentheningInputViewMode : InputViewModel
    {
    }

    /// <summary>
    /// The docking page of the client area.
    /// </summary>
    public class ClientPageViewModel : ViewModelBase
    {
    }

    /// <summary>
    /// The project pane.
    /// </summary>
    public class ProjectControlViewModel : ViewModelBase
    {
    }

    /// <summary>
    /// The DIN 1055-4 wind wizard.
    /// </summary>
    public class WindLoadViewModel : ViewModelBase
    {
    }
}
