using System.Windows;

namespace TcPluginManager
{
    public partial class App : Application
    {
    }
}
