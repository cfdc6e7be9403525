/*
 * Code-behind for the opening input view. It passes the view model's Position to the calculation
 * and apply buttons as their command parameter, first after the XAML loads and again each time
 * Position changes. Unlike the load view, it does not set the data context itself.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using OBDETIA.ViewModel;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// Interaction logic for OpeningInputControl.xaml
    /// </summary>
    public partial class OpeningInputControl : InputControlBase<OpeningStrentheningInputViewMode>
    {

        public OpeningInputControl()
        {
            InitializeComponent();
            refreshButtonCommand(this.btnCalculation, this.ViewModel.Position);
            refreshButtonCommand(this.btnApply, this.ViewModel.Position);
        }

        /// <summary>
        /// Any property other than "Position" is ignored.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Position":
                    refreshButtonCommand(this.btnCalculation, this.ViewModel.Position);
                    refreshButtonCommand(this.btnApply, this.ViewModel.Position);
                    break;

                default:
                    break;
            }

        }


        /// <summary>
        /// Re-assigning the same command makes the button query CanExecute again using the new
        /// parameter.
        /// </summary>
        private void refreshButtonCommand(Button target, object parameter)
        {
            target.CommandParameter = parameter;
            var command = target.Command;
            target.Command = null;
            target.Command = command;
        }
    }
}
