using System;
using System.Globalization;
using System.Threading;
using System.Windows.Input;

namespace OBDETIA.Windows.Commands
{
    /// <summary>
    /// Switches the language of the program to the CultureInfo given as parameter and keeps it in the
    /// setting Culture/CurrentCulture, from which the next start preselects it. CanExecuteChanged tells
    /// the windows that their texts are to be read again.
    /// </summary>
    internal class CultureChangeCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// True for a culture other than the current UI culture.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            CultureInfo culture = parameter as CultureInfo;
            return culture != null && !culture.Equals(Thread.CurrentThread.CurrentUICulture);
        }

        public void Execute(object parameter)
        {
            CultureInfo culture = (CultureInfo)parameter;
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            SellaVia.Setting.SetValue<string>("Culture", "CurrentCulture", culture.Name);
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
