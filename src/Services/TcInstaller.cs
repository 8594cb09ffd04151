using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TcPluginManager.Services
{
    /// <summary>Hands a plugin archive to TC, which offers the install, and waits until TC registers the plugin.</summary>
    public static class TcInstaller
    {
        public enum StartResult { Started, Cancelled, Failed }
        public enum WaitResult { Installed, TcClosed, TimedOut }

        // The TC that Start launched: under Mono it can't be found by its process name.
        static Process? _launched;
        // The ini's write time when Start ran, so that an update (the plugin already registered)
        // is noticed only once TC writes the ini again.
        static DateTime _iniWrittenUtc;

        /// <summary>
        /// Makes TC (started if it doesn't run) open the archive, which offers the install. An
        /// elevated TC is asked through an elevation prompt; a declined prompt is Cancelled.
        /// </summary>
        public static StartResult Start(TcInfo tc, string file, out string how)
        {
            how = "";
            var psi = new ProcessStartInfo(tc.ExePath, "/O /S \"" + file + "\"") { UseShellExecute = false };
            if (tc.RunningElevated && !TcEnvironment.SelfElevated)
            {
                psi.UseShellExecute = true;
                psi.Verb = "runas";
            }
            try
            {
                _iniWrittenUtc = tc.IniPath == null ? DateTime.MinValue : File.GetLastWriteTimeUtc(tc.IniPath);
                _launched = Process.Start(psi);
                return StartResult.Started;
            }
            catch (Win32Exception e) when (e.NativeErrorCode == 1223)
            {
                return StartResult.Cancelled;
            }
            catch (Exception e)
            {
                how = e.Message;
                return StartResult.Failed;
            }
        }

        /// <summary>
        /// Polls tc's ini until it lists infFile (or its 64-bit name), written again since Start →
        /// Installed with the expanded path; TC gone first → TcClosed; timeout → TimedOut.
        /// </summary>
        public static async Task<(WaitResult, string?)> WaitForInstallAsync(TcInfo tc, string infFile, TimeSpan timeout, CancellationToken ct)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                ct.ThrowIfCancellationRequested();
                var path = Registered(tc, infFile);
                if (path != null) return (WaitResult.Installed, path);
                if (!TcRunning())
                {
                    // TC may have written the ini just before it closed.
                    path = Registered(tc, infFile);
                    return path != null ? (WaitResult.Installed, path) : (WaitResult.TcClosed, null);
                }
                if (watch.Elapsed >= timeout) return (WaitResult.TimedOut, null);
                await Task.Delay(300, ct);
            }
        }

        static string? Registered(TcInfo tc, string infFile)
        {
            if (tc.IniPath == null || File.GetLastWriteTimeUtc(tc.IniPath) <= _iniWrittenUtc) return null;
            return InstalledScanner.Scan(tc).Select(p => p.Path).FirstOrDefault(p =>
                string.Equals(Path.GetFileName(p), infFile, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileName(p), infFile + "64", StringComparison.OrdinalIgnoreCase));
        }

        static bool TcRunning()
        {
            foreach (var name in new[] { "TOTALCMD", "TOTALCMD64" })
            {
                var found = Process.GetProcessesByName(name);
                foreach (var p in found) p.Dispose();
                if (found.Length > 0) return true;
            }
            try { return _launched != null && !_launched.HasExited; }
            catch { return false; }
        }
    }
}
