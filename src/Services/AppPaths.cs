using System;
using System.IO;

namespace TcPluginManager.Services
{
    /// <summary>Where this program keeps its settings, state and saved catalogue.</summary>
    public static class AppPaths
    {
        /// <summary>The per-user data folder; tests point it elsewhere.</summary>
        public static string DataDir { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TcPluginManager");
    }
}
