using System.Windows;

namespace TcPluginManager
{
    /// <summary>The WPF application; Program.Main creates it.</summary>
    public partial class App : Application
    {
    }
}
