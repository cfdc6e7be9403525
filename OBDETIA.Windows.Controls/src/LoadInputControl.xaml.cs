/*
 * Code-behind for the load input view: the constructor makes the base class's LoadInputViewModel
 * the data context and hands the view model's Position to the calculation and apply buttons as
 * their command parameter, re-sending it whenever Position changes. Click and command handlers
 * open modal wind and dowel wizards and, only when a dialog returns true, copy its results into
 * the view model. GridViewWidthConverter shrinks a bound width by a fixed amount given as the
 * converter parameter.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using OBDETIA.ViewModel;
using OBDETIA.Windows.Controls.Wind;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// Interaction logic for LoadInputControl.xaml
    /// </summary>
    public partial class LoadInputControl : InputControlBase<LoadInputViewModel>
    {

        public LoadInputControl()
        {
            // The data context is set before InitializeComponent, so bindings created while the
            // XAML loads already resolve against the view model.
            this.DataContext = this.ViewModel;
            InitializeComponent();
            // Runs after InitializeComponent because the named buttons are only assigned while the
            // XAML loads.
            refreshButtonCommand(this.btnCalculation, this.ViewModel.Position);
            refreshButtonCommand(this.btnApply, this.ViewModel.Position);
            
        }


        /// <summary>
        /// Only a "Position" change needs work here, since both buttons take Position as their
        /// command parameter.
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
        /// Changing only CommandParameter does not make a WPF button ask its command's CanExecute
        /// again; clearing Command and restoring the same instance makes the button re-hook the
        /// command and re-check it with the new parameter.
        /// </summary>
        private void refreshButtonCommand(Button target, object parameter)
        {
            target.CommandParameter = parameter;
            var command = target.Command;
            target.Command = null;
            target.Command = command;
        }

        /// <summary>
        /// The dialog result is nullable, so only an explicit true writes values; a cancelled or
        /// closed dialog leaves Wd and Ws unchanged.
        /// </summary>
        private void WindWizardCmd_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            LoadInputViewModel vm = this.DataContext as LoadInputViewModel;

            WindWizard wind = new WindWizard();

            wind.ShowInTaskbar = false;
            wind.SizeToContent = SizeToContent.WidthAndHeight;
            wind.ResizeMode = ResizeMode.NoResize;
            
            wind.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Owning the dialog by the main window keeps it in front of that window while it is
            // modal.
            wind.Owner = Application.Current.MainWindow;
            var result = wind.ShowDialog();
            if (result == true)
            {
                vm.Wd = wind.WD.ToString();
                // Ws stores the text of the negated wizard value, so a wizard value of 2 is stored
                // as "-2".
                vm.Ws = (-wind.WS).ToString();
            }
        }

        /// <summary>
        /// A single wizard side, left or right, always fills load slot 1; only when both sides are
        /// chosen are slots 1 and 2 both filled. With neither side chosen, nothing is copied.
        /// </summary>
        private void LeftDowel_Click(object sender, RoutedEventArgs e)
        {
            LoadInputViewModel loadInput = this.DataContext as LoadInputViewModel;

            DowelLoadsWizard dowelWindow = new DowelLoadsWizard();

            var result = dowelWindow.ShowDialog();
            
            if (result ==true)
            {
                // If the dialog's data context is not a DowelLoadsViewModel, the as-cast yields
                // null and nothing is copied.
                DowelLoadsViewModel   dowelVM = dowelWindow.DataContext as DowelLoadsViewModel;
                if (loadInput != null && dowelVM != null)
                {
                    if (dowelVM.UseLeftHFV && !dowelVM.UseRightHFV)
                    {
                        loadInput.Fhg_1 = dowelVM.Fhg1;
                        loadInput.Fhwd_1 = dowelVM.Fhwd1;
                        loadInput.Fhws_1 = dowelVM.Fhws1;
                        loadInput.Dist_1 = dowelVM.Dist1;
                    }

                    if (dowelVM.UseRightHFV && !dowelVM.UseLeftHFV)
                    {
                        loadInput.Fhg_1 = dowelVM.Fhg2;
                        loadInput.Fhwd_1 = dowelVM.Fhwd2;
                        loadInput.Fhws_1 = dowelVM.Fhws2;
                        loadInput.Dist_1 = dowelVM.Dist2;
                    }

                    if (dowelVM.UseLeftHFV && dowelVM.UseRightHFV)
                    {
                        loadInput.Fhg_1 = dowelVM.Fhg1;
                        loadInput.Fhwd_1 = dowelVM.Fhwd1;
                        loadInput.Fhws_1 = dowelVM.Fhws1;
                        loadInput.Dist_1 = dowelVM.Dist1;
                        loadInput.Fhg_2 = dowelVM.Fhg2;
                        loadInput.Fhwd_2 = dowelVM.Fhwd2;
                        loadInput.Fhws_2 = dowelVM.Fhws2;
                        loadInput.Dist_2 = dowelVM.Dist2;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors LeftDowel_Click, but a single chosen side fills load slot 2; choosing both sides
        /// fills both slots exactly as the left handler does.
        /// </summary>
        private void RightDowel_Click(object sender, RoutedEventArgs e)
        {
            LoadInputViewModel loadInput = this.DataContext as LoadInputViewModel;

            DowelLoadsWizard dowelWindow = new DowelLoadsWizard();

            var result = dowelWindow.ShowDialog();

            if (result == true)
            {
                DowelLoadsViewModel dowelVM = dowelWindow.DataContext as DowelLoadsViewModel;
                if (loadInput != null && dowelVM != null)
                {
                    if (dowelVM.UseLeftHFV && !dowelVM.UseRightHFV)
                    {
                        loadInput.Fhg_2 = dowelVM.Fhg1;
                        loadInput.Fhwd_2 = dowelVM.Fhwd1;
                        loadInput.Fhws_2 = dowelVM.Fhws1;
                        loadInput.Dist_2 = dowelVM.Dist1;
                    }

                    if (dowelVM.UseRightHFV && !dowelVM.UseLeftHFV)
                    {
                        loadInput.Fhg_2 = dowelVM.Fhg2;
                        loadInput.Fhwd_2 = dowelVM.Fhwd2;
                        loadInput.Fhws_2 = dowelVM.Fhws2;
                        loadInput.Dist_2 = dowelVM.Dist2;
                    }

                    if (dowelVM.UseLeftHFV && dowelVM.UseRightHFV)
                    {
                        loadInput.Fhg_1 = dowelVM.Fhg1;
                        loadInput.Fhwd_1 = dowelVM.Fhwd1;
                        loadInput.Fhws_1 = dowelVM.Fhws1;
                        loadInput.Dist_1 = dowelVM.Dist1;
                        loadInput.Fhg_2 = dowelVM.Fhg2;
                        loadInput.Fhwd_2 = dowelVM.Fhwd2;
                        loadInput.Fhws_2 = dowelVM.Fhws2;
                        loadInput.Dist_2 = dowelVM.Dist2;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the view model's extra load text and title in a plain information box.
        /// </summary>
        private void ExtraLoadInfo_Click(object sender, RoutedEventArgs e)
        {
            LoadInputViewModel loadInput = this.DataContext as LoadInputViewModel;
            MessageBox.Show(loadInput.extraLoadInfo_Text, loadInput.extraLoadInfo_Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

    }


    /// <summary>
    /// Works one way only: it subtracts the numeric parameter from a bound double and clamps the
    /// result at zero.
    /// </summary>
    public class GridViewWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter is parsed with the current culture, so it must be a number string in
            // that culture's format; the bound value must be a boxed double or the cast throws.
            double parValue = double.Parse(parameter as string);
            double val = (double)value;
            // Both branches yield a double, so 0 becomes 0.0. For example, value 300 with
            // parameter "120" gives 180, while value 100 gives 0.
            return (val > parValue) ? val - parValue : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any binding that writes back through this converter throws, so it suits only one-way
            // bindings.
            throw new NotSupportedException();
        }

    }
}
