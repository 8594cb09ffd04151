using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using TcPluginManager.Models;

namespace TcPluginManager.Services
{
    /// <summary>
    /// Updates this program: fetches and checks a release, starts the new copy in its finishing
    /// mode (--finish-update), which replaces the old files once this process has ended.
    /// </summary>
    public static class SelfUpdater
    {
        const string ExeName = "TcPluginManager.exe";

        /// <summary>The running program's version.</summary>
        public static Version Current => typeof(SelfUpdater).Assembly.GetName().Version;

        // The program's own exe (under Mono the process is "mono", so not MainModule).
        static string ExePath => typeof(SelfUpdater).Assembly.Location;

        /// <summary>True when the release's version is greater than Current; false when it can't be read.</summary>
        public static bool IsNewer(AppRelease? release) =>
            release != null && Version.TryParse(release.Version, out var v) && v > Current;

        /// <summary>
        /// Downloads the release, checks it and unpacks it into a fresh temporary folder; returns
        /// the path of the new TcPluginManager.exe there. Each failure throws with its text.
        /// </summary>
        public static async Task<string> PrepareAsync(AppRelease release, IProgress<double>? progress)
        {
            if (!Uri.TryCreate(release.Url, UriKind.Absolute, out var uri) || uri.Scheme != Uri.UriSchemeHttps)
                throw new InvalidOperationException(Strings.T("UpdHttps"));
            if (string.IsNullOrEmpty(release.Sha256))
                throw new InvalidOperationException(Strings.T("UpdNoChecksum"));

            // The download's own checksum check is left out so that a mismatch gets this text.
            var zip = await Downloader.DownloadAsync(release.Url, null, progress, CancellationToken.None).ConfigureAwait(false);
            // Only the program's files go in here: the finishing mode copies this whole folder.
            var app = Path.Combine(Path.GetTempPath(), "tcpm-update-" + Guid.NewGuid().ToString("N"));
            try
            {
                if (!string.Equals(Downloader.Sha256Of(zip), release.Sha256!.Trim(), StringComparison.OrdinalIgnoreCase))
                    throw new InvalidOperationException(Strings.T("UpdChecksum"));

                Directory.CreateDirectory(app);
                Unpack(zip, app);
                var exe = Path.Combine(app, ExeName);
                if (!File.Exists(exe))
                    throw new InvalidOperationException(Strings.F("UpdNoExe", ExeName));
                string? name;
                try { name = AssemblyName.GetAssemblyName(exe).Name; }
                catch { name = null; } // not a .NET assembly at all
                if (name != typeof(SelfUpdater).Assembly.GetName().Name)
                    throw new InvalidOperationException(Strings.F("UpdNotOurs", ExeName));
                return exe;
            }
            catch
            {
                try { Directory.Delete(app, true); } catch { }
                throw;
            }
            finally
            {
                Downloader.DeleteTemp(zip);
            }
        }

        // Refuses the whole archive when any entry would land outside dir ("../", rooted paths).
        static void Unpack(string zip, string dir)
        {
            var rootFull = Path.GetFullPath(dir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            using (var a = ZipFile.OpenRead(zip))
            {
                foreach (var e in a.Entries)
                    if (!Path.GetFullPath(Path.Combine(dir, e.FullName)).StartsWith(rootFull, StringComparison.OrdinalIgnoreCase))
                        throw new InvalidOperationException(Strings.T("UpdUnsafe"));
                foreach (var e in a.Entries)
                {
                    var dest = Path.GetFullPath(Path.Combine(dir, e.FullName));
                    Directory.CreateDirectory(Path.GetDirectoryName(dest)!);
                    if (e.Name.Length > 0) // folder entries have no name
                        e.ExtractToFile(dest, true);
                }
            }
        }

        /// <summary>
        /// Starts the new copy in its finishing mode with this exe's path and process id, elevated
        /// when this program's folder isn't writable. A declined prompt throws Win32Exception 1223.
        /// </summary>
        public static void Launch(string path)
        {
            var exe = ExePath;
            var psi = new ProcessStartInfo(path,
                "--finish-update \"" + exe + "\" " + Process.GetCurrentProcess().Id);
            if (!CanWrite(Path.GetDirectoryName(exe)!))
            {
                psi.UseShellExecute = true;
                psi.Verb = "runas";
            }
            else
                psi.UseShellExecute = false;
            Process.Start(psi)?.Dispose();
        }

        static bool CanWrite(string dir)
        {
            try
            {
                var probe = Path.Combine(dir, "tcpm-" + Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllBytes(probe, new byte[0]);
                File.Delete(probe);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// The finishing mode, run by the new copy: waits for process pid (the old program) to
        /// end, copies this copy's folder over target's folder, starts target and returns 0.
        /// Throws on failure; the message goes into "UpdateInstallFailed".
        /// </summary>
        public static int Finish(string target, int pid)
        {
            try
            {
                using (var old = Process.GetProcessById(pid))
                    old.WaitForExit();
            }
            catch (ArgumentException) { } // already gone
            catch (InvalidOperationException) { }

            // The trailing separator keeps CopyTree's relative paths unrooted on every platform.
            var from = Path.GetDirectoryName(ExePath)!.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            var to = Path.GetDirectoryName(Path.GetFullPath(target))!;
            if (SettingsGuard.CopyTree(from, to) != 0)
                throw new IOException(to);
            Process.Start(new ProcessStartInfo(target) { UseShellExecute = false })?.Dispose();
            return 0;
        }
    }
}
