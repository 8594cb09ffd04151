using System;
using System.Threading;
using System.Threading.Tasks;

namespace TcPluginManager.Services
{
    public static class TcInstaller
    {
        public enum StartResult { Started, Cancelled, Failed }
        public enum WaitResult { Installed, TcClosed, TimedOut }

        public static StartResult Start(TcInfo tc, string file, out string how) => throw new NotImplementedException();
        public static Task<(WaitResult, string?)> WaitForInstallAsync(TcInfo tc, string infFile, TimeSpan timeout, CancellationToken ct) => throw new NotImplementedException();
    }
}
