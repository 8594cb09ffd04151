using TcPluginManager.Services;

namespace TcPluginManager.ViewModels
{
    public class SettingsViewModel : ObservableObject
    {
        public SettingsViewModel(MainViewModel main, AppSettings settings) { }
        public void OnTcChanged() { }
        public void OnSiteChanged() { }
    }
}
