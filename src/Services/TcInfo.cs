namespace TcPluginManager.Services
{
    /// <summary>What was found of TC on this computer.</summary>
    public class TcInfo
    {
        public bool Found { get; set; }
        public bool Is64 { get; set; }
        public string? InstallDir { get; set; }
        public string? ExePath { get; set; }
        /// <summary>The wincmd.ini TC uses; null when none exists.</summary>
        public string? IniPath { get; set; }
        public bool IsRunning { get; set; }
        public bool RunningElevated { get; set; }
    }
}
