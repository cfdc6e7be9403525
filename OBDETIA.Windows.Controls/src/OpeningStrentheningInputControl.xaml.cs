/*
 * Code-behind for the combined opening and strengthening input view. The constructor runs after
 * the XAML has loaded, then sets the view model's Position as the command parameter of the
 * calculation and apply buttons. A "Position" change sets it again.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using OBDETIA.ViewModel;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// Interaction logic for OpeningStrentheningInputControl.xaml
    /// </summary>
    public partial class OpeningStrentheningInputControl : InputControlBase<OpeningStrentheningInputViewMode>
    {
        public OpeningStrentheningInputControl()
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
        /// Clearing and restoring the command makes the button call CanExecute again with the
        /// parameter just set; changing the parameter alone would not.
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
