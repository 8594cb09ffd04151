/*
 * Wraps an asynchronous delegate as a WPF command that reports itself unavailable while its task
 * runs, so a bound button can't start it twice. Availability is refreshed through CommandManager's
 * shared requery event, not through an event of its own.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace TcPluginManager.ViewModels
{
    /// <summary>A command that runs a task and stays disabled until the task ends.</summary>
    public class AsyncCommand : ICommand
    {
        readonly Func<object?, Task> _execute;
        readonly Func<object?, bool>? _canExecute;
        /// <summary>
        /// True for the span of one Execute call. CanExecute reads it, so this flag is what
        /// disables the command while the task is pending.
        /// </summary>
        bool _running;

        public AsyncCommand(Func<object?, Task> execute, Func<object?, bool>? canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler? CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object? parameter) => !_running && (_canExecute?.Invoke(parameter) ?? true);

        public async void Execute(object? parameter)
        {
            _running = true;
            // Asks bound controls to call CanExecute again right away, so they grey out before the
            // await yields.
            CommandManager.InvalidateRequerySuggested();
            try
            {
                await _execute(parameter);
            }
            finally
            {
                // This runs in finally, so the command becomes available again even when the task
                // throws.
                _running = false;
                CommandManager.InvalidateRequerySuggested();
            }
        }
    }
}
