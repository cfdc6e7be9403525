/*
 * Code-behind for the strengthening input view. It sets the view model's Position as the command
 * parameter of the calculation and apply buttons, first after the XAML loads and again on each
 * "Position" change.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using OBDETIA.ViewModel;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// Interaction logic for StrentheningInputControl.xaml
    /// </summary>
    public partial class StrentheningInputControl : InputControlBase<OpeningStrentheningInputViewMode>
    {
        public StrentheningInputControl()
        {
            InitializeComponent();
            refreshButtonCommand(this.btnCalculation, this.ViewModel.Position);
            refreshButtonCommand(this.btnApply, this.ViewModel.Position);
        }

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
        /// Clearing and re-setting the same command makes the button re-evaluate CanExecute for the
        /// updated parameter.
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
