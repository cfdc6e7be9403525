using System;
using System.Windows.Input;

namespace OBDETIA.ViewModel
{
    /// <summary>
    /// A command that runs an action; whether it can run is asked of a delegate, and the owner
    /// announces a change of that answer with RaiseCanExecuteChanged.
    /// </summary>
    public class ActionCommand : ICommand
    {
        public delegate bool CanExecuteDelegate(object parameter);

        private readonly Action<object> m_execute;
        private readonly CanExecuteDelegate m_canExecute;

        public event EventHandler CanExecuteChanged;

        public ActionCommand(Action<object> execute, CanExecuteDelegate canExecute)
        {
            m_execute = execute;
            m_canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return m_canExecute == null || m_canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            m_execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
