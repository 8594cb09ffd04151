using System;
using System.Windows.Input;

namespace TcPluginManager.ViewModels
{
    /// <summary>
    /// A command that runs a delegate. CommandManager is named only inside the event accessors, so
    /// a view model that creates commands can be built without PresentationCore.
    /// </summary>
    public class RelayCommand : ICommand
    {
        readonly Action<object?> _execute;
        readonly Func<object?, bool>? _canExecute;

        public RelayCommand(Action<object?> execute, Func<object?, bool>? canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler? CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object? parameter) => _canExecute?.Invoke(parameter) ?? true;

        public void Execute(object? parameter) => _execute(parameter);
    }
}
