using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TcPluginManager.ViewModels
{
    /// <summary>Base of the view models: raises PropertyChanged for the bindings.</summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>Stores the value and raises the property; false when nothing changed.</summary>
        protected bool Set<T>(ref T field, T value, [CallerMemberName] string? name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            Raise(name!);
            return true;
        }

        /// <summary>Tells the bindings that a property changed.</summary>
        protected void Raise(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
