/*
 * Adapts delegates to WPF's ICommand: Execute forwards to ExecuteCommand, and CanExecute consults
 * the optional CanExecuteCommand predicate.
 */
namespace RenroTec
{
    using System;
    using System.Windows.Input;

    public class RelayCommand : ICommand
    {
        public Action<object> ExecuteCommand;
        /// <summary>
        /// The constructor does not set this; while it is null, CanExecute returns true for every
        /// parameter.
        /// </summary>
        public Func<object, bool> CanExecuteCommand;
        public RelayCommand(Action<object> action)
        {
            this.ExecuteCommand = action;
        }

        public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter)
        {
            return this.CanExecuteCommand == null ? true : this.CanExecuteCommand(parameter);
        }

        public void Execute(object parameter)
        {
            if (this.ExecuteCommand != null)
            {
                this.ExecuteCommand(parameter);
            }
        }

        /// <summary>
        /// CanExecuteChanged is raised only from here, so callers must call this after the
        /// predicate's inputs change.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            if (this.CanExecuteChanged != null)
            {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }
}
