/*
 * Keeps the CommandParameter of the calculation and apply buttons equal to ViewModel.Position,
 * both at construction and whenever the view model reports a Position change.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace OBDETIA.Windows.Controls;

/// <summary>
/// Interaction logic for GeneralInputControl.xaml
/// </summary>
public partial class GeneralInputControl : InputControlBase<OBDETIA.ViewModel.GeneralInputControlViewModel>
{
    public GeneralInputControl()
    {
        InitializeComponent();
        refreshButtonCommand(btnCalculation, ViewModel.Position);
        refreshButtonCommand(btnApply, ViewModel.Position);
    }

    protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only "Position" is handled; changes to any other property are ignored.
        switch (e.PropertyName)
        {
            case "Position":
                refreshButtonCommand(btnCalculation, ViewModel.Position);
                refreshButtonCommand(btnApply, ViewModel.Position);
                break;
        }
    }

    /// <summary>
    /// Detaching and reattaching the same command makes the button query CanExecute again, now with
    /// the new parameter, so its enabled state follows the position.
    /// </summary>
    void refreshButtonCommand(Button target, object parameter)
    {
        target.CommandParameter = parameter;
        ICommand _cmd = target.Command;
        target.Command = null;
        target.Command = _cmd;
    }
}
