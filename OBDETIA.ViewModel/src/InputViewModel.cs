using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using OBDETIA.Contracts;
using OBDETIA.Windows.Commands;
using SellaVia.Common;
using SellaVia.Measurement;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// Base of the input controls' view models: follows the view controller's position ("Position" and
    /// every property are raised when the model is replaced or the pane is loaded again) and offers the Apply and Calculation commands, both taking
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
        /// Starts the calculation service for the position, written back silently first as the bill
        /// of materials does, so the cores read its centre of gravity and the report its canvas.
        /// </summary>
        public ICommand CalculationCommand
        {
            get
            {
                if (m_calculationCommand == null)
                    m_calculationCommand = new ActionCommand(p => { applySilently(p); CalculationService.Start(); },
                        p => p is IPosition && CalculationService != null && !CalculationService.IsBusy);
                return m_calculationCommand;
            }
        }

        internal static void applySilently(object position)
        {
            ((PositionApplyCommand)CommandProvider.cmdApply).setSilence(true);
            CommandProvider.cmdApply.Execute(position);
        }

        public MeasurementUnit<Linear> LinearUnit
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

        protected internal static string text<T>(IMeasurementProperty<T> property, MeasurementUnit<T> unit) where T : MeasurementBase, new()
        {
            return property[unit].ToString(CultureInfo.CurrentCulture);
        }

        protected void parse<T>(IMeasurementProperty<T> property, MeasurementUnit<T> unit, string value, string name) where T : MeasurementBase, new()
        {
            double d;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
            {
                property[unit] = d;
                firePropertyChangedEvent(name);
            }
        }

        protected internal override void OnLoaded()
        {
            base.OnLoaded();
            if (MeasurementService != null) MeasurementService.attach(this);
            firePropertyChangedEvent("Position");
            firePropertyChangedEvent(string.Empty);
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
                firePropertyChangedEvent(string.Empty);
                if (m_calculationCommand != null) m_calculationCommand.RaiseCanExecuteChanged();
            }
        }

        public virtual void OnMeasurementUnitChanged(object sender, string propertyName, MeasurementUnit unit)
        {
            firePropertyChangedEvent(string.Empty);
        }
    }

    /// <summary>
    /// The general input pane: the position's name, the design code (one of the design-code service's codes), the panel's
    /// length, height, thickness and cavity (Position.Geometry.sb_l/sb_h/sb_f/sb_b) as text in the main
    /// linear unit, the concrete (Position.Material.Concrete) of the design code's concretes, and its
    /// Apply and Calculation buttons.
    /// </summary>
    public class GeneralInputControlViewModel : InputViewModel
    {
        public string Name
        {
            get { return Position != null ? Position.Name : null; }
            set { if (Position != null) Position.Name = value; }
        }

        public IEnumerable<IDesignCode> DesignCodes
        {
            get { return DesignCodeService; }
        }

        public IDesignCode DesignCode
        {
            get { return Position != null && DesignCodeService != null ? DesignCodeService[Position.Common.DesignCode] : null; }
            set { if (Position != null && value != null) Position.Common.DesignCode = value.ID; }
        }

        public IEnumerable<IConcrete> Concretes
        {
            get { return DesignCode != null ? DesignCode.Concretes : null; }
        }

        public string Concrete
        {
            get { return Position != null ? Position.Material.Concrete : null; }
            set { if (Position != null) Position.Material.Concrete = value; }
        }

        public string Length
        {
            get { return Position != null ? text(Position.Geometry.sb_l, LinearUnit) : null; }
            set { if (Position != null) parse(Position.Geometry.sb_l, LinearUnit, value, "Length"); }
        }

        public string Height
        {
            get { return Position != null ? text(Position.Geometry.sb_h, LinearUnit) : null; }
            set { if (Position != null) parse(Position.Geometry.sb_h, LinearUnit, value, "Height"); }
        }

        public string Thickness
        {
            get { return Position != null ? text(Position.Geometry.sb_f, LinearUnit) : null; }
            set { if (Position != null) parse(Position.Geometry.sb_f, LinearUnit, value, "Thickness"); }
        }

        public string Cavity
        {
            get { return Position != null ? text(Position.Geometry.sb_b, LinearUnit) : null; }
            set { if (Position != null) parse(Position.Geometry.sb_b, LinearUnit, value, "Cavity"); }
        }

        public override void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.ModelPropertyChanged(sender, e);
            if (e.PropertyName.StartsWith("Common.") || e.PropertyName.StartsWith("Geometry.") || e.PropertyName.StartsWith("Material."))
                firePropertyChangedEvent(string.Empty);
        }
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
