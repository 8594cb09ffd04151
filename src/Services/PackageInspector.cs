using System;
using System.Collections.Generic;

namespace TcPluginManager.Services
{
    public static class PackageInspector
    {
        public class PluginInf
        {
            public string File { get; set; } = "";
        }

        public class Result
        {
            public bool Installable { get; set; }
            public string? Problem { get; set; }
            public PluginInf? Inf { get; set; }
        }

        public static string DetectFormat(string file) => throw new NotImplementedException();
        public static Result Inspect(string file, TcInfo tc) => throw new NotImplementedException();
        public static Dictionary<string, byte[]> SettingsFiles(string archive, TcInfo tc) => throw new NotImplementedException();
        public static bool SameAsInstalled(string archive, string installedPath, TcInfo tc) => throw new NotImplementedException();
    }
}
