using TcPluginManager.Models;

namespace TcPluginManager.Services
{
    /// <summary>The user's settings, saved as settings.json in the data folder.</summary>
    public class AppSettings
    {
        /// <summary>Interface language; null follows Windows.</summary>
        public string? Language { get; set; }
        public string? Sort { get; set; }
        public WindowBounds Window { get; set; } = new WindowBounds();
        public string? TcDir { get; set; }
        public string? IniPath { get; set; }
        /// <summary>Download server; null picks it by the language.</summary>
        public string? Server { get; set; }
        public bool HideUnavailable { get; set; }
        public bool DownloadOnly { get; set; }
        public bool KeepPluginSettings { get; set; } = true;
        /// <summary>"explorer", "tc" or "none".</summary>
        public string AfterDownload { get; set; } = "explorer";
        public string? DownloadDir { get; set; }

        public static AppSettings Load() => JsonFile.Load<AppSettings>("settings.json");

        public void Save() => JsonFile.Save("settings.json", this);
    }
}
