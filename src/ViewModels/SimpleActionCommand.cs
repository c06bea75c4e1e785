/*
 * Wraps an Action as an ICommand whose enabled state is a plain settable flag. Each change to
 * CanAction raises CanExecuteChanged, so bound controls query CanExecute again.
 */
using System;
using System.Windows.Input;

namespace mvvm.ViewModels
{
    public class SimpleActionCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;
        private bool _canAction;
        public bool CanAction
        {
            get
            {
                return _canAction;
            }
            set
            {
                _canAction = value;
                // Raised on every set, even when the value is unchanged.
                CanExecuteChanged?.Invoke(this, new EventArgs());
            }
        }
        public Action Action { get; } // Couldn't name this one Execute due to the ICommand interface.
        public SimpleActionCommand(Action action)
        {
            Action = action;
        }
        public bool CanExecute(object parameter)
        {
            return CanAction;
        }
        public void Execute(object parameter)
        {
            // The command parameter is ignored, and a null action makes Execute do nothing.
            Action?.Invoke();
        }
    }
}
