using System;
using System.Threading.Tasks;
using TcPluginManager.Models;

namespace TcPluginManager.Services
{
    public static class SelfUpdater
    {
        public static Version Current => typeof(SelfUpdater).Assembly.GetName().Version;
        public static bool IsNewer(AppRelease? release) => throw new NotImplementedException();
        public static Task<string> PrepareAsync(AppRelease release, IProgress<double>? progress) => throw new NotImplementedException();
        public static void Launch(string path) => throw new NotImplementedException();
    }
}
