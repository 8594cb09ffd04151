using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using Microsoft.Win32;

namespace TcPluginManager.Services
{
    /// <summary>
    /// Finds TC on this computer: its folder and bitness, the wincmd.ini it uses, and whether it
    /// runs (elevated). Every Windows-only call fails soft, so detection also runs under Mono.
    /// </summary>
    public static class TcEnvironment
    {
        private const string RegKey = @"Software\Ghisler\Total Commander";

        /// <summary>True when this process runs with administrator rights.</summary>
        public static bool SelfElevated
        {
            get
            {
                try { return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator); }
                catch { return false; }
            }
        }

        /// <summary>
        /// TC in dir when given; else the running one, the registry's, or %COMMANDER_PATH%'s.
        /// The ini is iniPath when that file exists, else the one TC uses; null when none exists.
        /// </summary>
        public static TcInfo Detect(string? dir, string? iniPath)
        {
            var info = new TcInfo();
            string? runningExe = RunningTc(out bool running, out bool elevated);
            info.IsRunning = running;
            info.RunningElevated = elevated;

            bool os64 = Environment.Is64BitOperatingSystem;
            string? exe = !string.IsNullOrEmpty(dir)
                ? ExeIn(dir, true)
                : runningExe
                  ?? ExeIn(RegValue(Registry.CurrentUser, "InstallDir"), os64)
                  ?? ExeIn(RegValue(Registry.LocalMachine, "InstallDir"), os64)
                  ?? ExeIn(Environment.GetEnvironmentVariable("COMMANDER_PATH"), os64);
            if (exe != null)
            {
                info.Found = true;
                info.ExePath = exe;
                info.InstallDir = Path.GetDirectoryName(exe);
                info.Is64 = string.Equals(Path.GetFileName(exe), "TOTALCMD64.EXE", StringComparison.OrdinalIgnoreCase);
            }
            info.IniPath = FindIni(iniPath, info.InstallDir);
            return info;
        }

        // The TC executable in a folder; names are written as TC ships them (Linux is case-sensitive).
        private static string? ExeIn(string? dir, bool first64)
        {
            if (string.IsNullOrEmpty(dir))
                return null;
            try
            {
                dir = Environment.ExpandEnvironmentVariables(dir);
                foreach (var name in first64 ? new[] { "TOTALCMD64.EXE", "TOTALCMD.EXE" } : new[] { "TOTALCMD.EXE", "TOTALCMD64.EXE" })
                {
                    var path = Path.Combine(dir, name);
                    if (File.Exists(path))
                        return Path.GetFullPath(path);
                }
            }
            catch { } // a malformed folder name finds nothing
            return null;
        }

        private static string? FindIni(string? iniPath, string? tcDir)
        {
            if (!string.IsNullOrEmpty(iniPath) && File.Exists(iniPath))
                return iniPath;
            var reg = RegValue(Registry.CurrentUser, "IniFileName") ?? RegValue(Registry.LocalMachine, "IniFileName");
            var candidates = new[]
            {
                reg != null ? ExpandTcPath(reg, tcDir) : null,
                tcDir != null ? Path.Combine(tcDir, "wincmd.ini") : null,
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GHISLER", "wincmd.ini"),
            };
            foreach (var c in candidates)
            {
                try
                {
                    if (c != null && File.Exists(c))
                        return Path.GetFullPath(c);
                }
                catch { }
            }
            return null;
        }

        /// <summary>
        /// A path as TC writes it: %COMMANDER_PATH% is TC's folder, other variables are expanded,
        /// and a relative path is taken against TC's folder.
        /// </summary>
        internal static string ExpandTcPath(string path, string? tcDir)
        {
            const string Var = "%COMMANDER_PATH%";
            int i;
            while (tcDir != null && (i = path.IndexOf(Var, StringComparison.OrdinalIgnoreCase)) >= 0)
                path = path.Substring(0, i) + tcDir.TrimEnd('\\', '/') + path.Substring(i + Var.Length);
            path = Environment.ExpandEnvironmentVariables(path);
            if (tcDir != null && !Path.IsPathRooted(path))
                path = Path.Combine(tcDir, path);
            return path;
        }

        private static string? RegValue(RegistryKey root, string name)
        {
            try
            {
                using (var key = root.OpenSubKey(RegKey))
                {
                    var value = key?.GetValue(name) as string;
                    return string.IsNullOrEmpty(value) ? null : value;
                }
            }
            catch { return null; }
        }

        // The exe path of a running TC (null when it can't be read), and whether it runs elevated.
        private static string? RunningTc(out bool running, out bool elevated)
        {
            running = elevated = false;
            string? path = null;
            foreach (var name in new[] { "TOTALCMD64", "TOTALCMD" })
            {
                Process[] list;
                try { list = Process.GetProcessesByName(name); }
                catch { continue; }
                foreach (var p in list)
                {
                    using (p)
                    {
                        // The first TC whose path can be read is the one reported.
                        if (path != null)
                            continue;
                        running = true;
                        path = Inspect(p.Id, out elevated);
                    }
                }
            }
            return path;
        }

        // Opens the process with the least right that works across bitness and integrity levels,
        // since MainModule fails for a 64-bit or elevated TC seen from this process.
        private static string? Inspect(int pid, out bool elevated)
        {
            elevated = false;
            IntPtr h = IntPtr.Zero;
            try
            {
                h = OpenProcess(ProcessQueryLimitedInformation, false, pid);
                if (h == IntPtr.Zero)
                    return null;
                if (OpenProcessToken(h, TokenQuery, out var token))
                {
                    try
                    {
                        elevated = GetTokenInformation(token, TokenElevation, out int value, sizeof(int), out _) && value != 0;
                    }
                    finally { CloseHandle(token); }
                }
                else
                {
                    // An elevated process denies its token to a non-elevated one.
                    elevated = Marshal.GetLastWin32Error() == 5 && !SelfElevated;
                }
                var sb = new StringBuilder(1024);
                int size = sb.Capacity;
                return QueryFullProcessImageName(h, 0, sb, ref size) ? sb.ToString() : null;
            }
            catch { return null; } // Mono off Windows has no kernel32
            finally
            {
                if (h != IntPtr.Zero)
                    try { CloseHandle(h); } catch { }
            }
        }

        private const int ProcessQueryLimitedInformation = 0x1000;
        private const int TokenQuery = 0x0008;
        private const int TokenElevation = 20;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr OpenProcess(int access, bool inherit, int pid);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool QueryFullProcessImageName(IntPtr process, int flags, StringBuilder name, ref int size);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr process, int access, out IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool GetTokenInformation(IntPtr token, int infoClass, out int info, int length, out int returned);
    }
}
