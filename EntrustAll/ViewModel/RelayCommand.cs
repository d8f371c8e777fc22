/*
 * Command that forwards Execute to the given delegate, with its parameter, and is always
 * executable.
 */
using System;
using System.Windows.Input;

namespace EntrustAll.ViewModel
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;

        public RelayCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            // The event is never raised, because CanExecute always returns true.
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
