/*
 * Covers the install path outside the view model. One part hands a package to TC and waits for the
 * install to be registered. Another downloads a package with progress reports and a checksum
 * check, and falls back to the other site when the current one is down. A third inspects a zip
 * before install for a root inf, a DLL of the right bitness and a readable format. Each test works
 * inside a TestEnv whose stub site serves files written under site.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TcPluginManager.Services;
using Xunit;

namespace TcPluginManager.Tests
{
    public class InstallTests
    {
        /// <summary>
        /// The minimal inf used by the packages: a wlx plugin whose file is imagine.wlx, installed
        /// under the default folder Imagine.
        /// </summary>
        const string Inf = "[plugininstall]\r\ndescription=Imagine\r\ntype=wlx\r\nfile=imagine.wlx\r\ndefaultdir=Imagine\r\n";

        /// <summary>
        /// Every package gets the inf. Each named file's content is "bytes of " plus its name,
        /// which SameAsInstalled later compares against.
        /// </summary>
        static Dictionary<string, string> Package(params string[] files)
        {
            var d = new Dictionary<string, string> { ["pluginst.inf"] = Inf };
            foreach (var f in files) d[f] = "bytes of " + f;
            return d;
        }

        /// <summary>
        /// Collects every reported progress value so the whole sequence can be checked.
        /// </summary>
        class Recorder : IProgress<double>
        {
            public readonly List<double> Values = new List<double>();
            public void Report(double value) => Values.Add(value);
        }

        /// <summary>
        /// Temporary download folders share this prefix, so comparing the lists before and after
        /// shows whether a failed download left one behind.
        /// </summary>
        static string[] TempDownloads() => Directory.GetDirectories(Path.GetTempPath(), "tcpm-dl-*");

        [Fact]
        public async Task TcInstaller_InstallsThroughTcAndNoticesTcClosing()
        {
            using var env = new TestEnv();
            var dir = env.MakeTc("[Configuration]\r\nLanguage=en\r\n");
            var exe = Path.Combine(dir, "TOTALCMD64.EXE");
            // Copies the executable that sits beside the test assembly into the TC folder, so
            // Start has a program to launch.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TOTALCMD64.exe"), exe, true);
            var ini = Path.Combine(dir, "wincmd.ini");
            var tc = new TcInfo { Found = true, Is64 = true, InstallDir = dir, ExePath = exe, IniPath = ini };
            var zip = env.Zip("imagine.zip", Package("imagine.wlx", "imagine.wlx64"));

            // Start only reports whether the launch worked. WaitForInstallAsync then watches for
            // the plugin to be registered and returns the installed path under plugins, type and
            // default folder.
            Assert.Equal(TcInstaller.StartResult.Started, TcInstaller.Start(tc, zip, out var how));
            var (result, path) = await TcInstaller.WaitForInstallAsync(tc, "imagine.wlx", TimeSpan.FromSeconds(60), CancellationToken.None);
            Assert.Equal(TcInstaller.WaitResult.Installed, result);
            var expected = Path.Combine(dir, "plugins", "wlx", "Imagine", "imagine.wlx");
            Assert.Equal(expected, path);
            // The 64-bit DLL is installed next to the 32-bit one.
            Assert.True(File.Exists(expected + "64"));
            Assert.Contains("[ListerPlugins]", File.ReadAllText(ini));

            // Right after that install, a start that TC doesn't carry out: the old registration is no update.
            Assert.Equal(TcInstaller.StartResult.Started, TcInstaller.Start(tc, Path.Combine(env.Dir, "missing.zip"), out how));
            (result, path) = await TcInstaller.WaitForInstallAsync(tc, "imagine.wlx", TimeSpan.FromSeconds(20), CancellationToken.None);
            // The launched TC exits without writing a newer registration. The wait therefore ends
            // with TcClosed and no path instead of returning the earlier install's path.
            Assert.Equal((TcInstaller.WaitResult.TcClosed, null), (result, path));

            // The registration is older than the last start and TC has gone: not an update.
            File.SetLastWriteTimeUtc(ini, DateTime.UtcNow.AddHours(-1));
            (result, path) = await TcInstaller.WaitForInstallAsync(tc, "imagine.wlx", TimeSpan.FromSeconds(60), CancellationToken.None);
            // Even with a long timeout, the backdated registration never counts as Installed.
            Assert.Equal((TcInstaller.WaitResult.TcClosed, null), (result, path));
        }

        [Fact]
        public async Task Downloader_SavesFileWithProgressAndChecksum()
        {
            using var env = new TestEnv();
            // The 200,000 bytes are enough for the download to report progress more than once.
            var data = Encoding.UTF8.GetBytes(new string('x', 200000));
            env.Write("site/files/imagine.zip", data);
            string sha;
            // The expected checksum is upper-case hex without dashes, the form BitConverter
            // produces.
            using (var h = SHA256.Create()) sha = BitConverter.ToString(h.ComputeHash(data)).Replace("-", "");
            var progress = new Recorder();

            // The stub serves this link from the env's site/files folder.
            var file = await Downloader.DownloadAsync("https://totalcmd.net/files/imagine.zip", sha, progress, CancellationToken.None);
            Assert.Equal("imagine.zip", Path.GetFileName(file));
            Assert.Equal(data, File.ReadAllBytes(file));
            Assert.Equal(1.0, progress.Values.Last());
            // Every reported value lies in the range from 0 (exclusive) to 1, and the last one is
            // exactly 1.
            Assert.True(progress.Values.Count > 1 && progress.Values.All(v => v > 0 && v <= 1));

            // SaveCopy copies into the given folder and returns the new path. DeleteTemp removes
            // the file's whole temporary folder, not only the file.
            var saved = Downloader.SaveCopy(file, Path.Combine(env.Dir, "saved"));
            Assert.Equal(data, File.ReadAllBytes(saved));
            Downloader.DeleteTemp(file);
            Assert.False(Directory.Exists(Path.GetDirectoryName(file)));

            var before = TempDownloads();
            // A checksum that isn't the data's makes the download throw the localized mismatch
            // message, and no temporary folder is left behind.
            var ex = await Assert.ThrowsAnyAsync<Exception>(() =>
                Downloader.DownloadAsync("https://totalcmd.net/files/imagine.zip", new string('0', 64), null, CancellationToken.None));
            Assert.Equal(Strings.T("ChecksumMismatch"), ex.Message);
            Assert.Equal(before, TempDownloads());
        }

        [Fact]
        public async Task Downloader_CurrentSiteDown_OtherServes()
        {
            using var env = new TestEnv();
            env.Write("site/files/imagine.zip", "zip");
            env.Stub.Down.Add(SiteHost.TotalcmdNet);

            // A wincmd.ru link is asked of the current site first.
            var file = await Downloader.DownloadAsync("https://wincmd.ru/files/imagine.zip", null, null, CancellationToken.None);
            // The file still arrives. The first request went to the current host, which is down,
            // and the second went to the link's own host.
            Assert.Equal("zip", File.ReadAllText(file));
            Assert.Equal(new[] { SiteHost.TotalcmdNet, SiteHost.WincmdRu }, env.Stub.Requests.Select(u => u.Host));
            Downloader.DeleteTemp(file);
        }

        [Fact]
        public void PackageInspector_InspectsPackages()
        {
            using var env = new TestEnv();
            var tc64 = new TcInfo { Is64 = true };
            var tc32 = new TcInfo();
            // A local shorthand that keeps only the problem text of an inspection.
            string? Problem(string zip, TcInfo tc) => PackageInspector.Inspect(zip, tc).Problem;

            // File names are compared without case, so Imagine.WLX64 counts. Extra files such as a
            // language file don't block installation.
            var good = PackageInspector.Inspect(env.Zip("good.zip", Package("imagine.wlx", "Imagine.WLX64", "lang\\en.lng")), tc64);
            Assert.True(good.Installable);
            Assert.Equal(("imagine.wlx", "wlx", "Imagine"), (good.Inf!.File, good.Inf.Type, good.Inf.DefaultDir));

            // Bitness rules: a 64-bit TC needs the wlx64 file and a 32-bit TC needs the plain wlx.
            // Each case has its own problem text.
            var only32 = env.Zip("only32.zip", Package("imagine.wlx"));
            Assert.Equal(Strings.T("ProbNo64"), Problem(only32, tc64));
            Assert.True(PackageInspector.Inspect(only32, tc32).Installable);
            var only64 = env.Zip("only64.zip", Package("imagine.wlx64"));
            Assert.Equal(Strings.T("ProbNo32"), Problem(only64, tc32));

            // The inf must sit at the zip's root, so one in a subfolder counts as missing.
            var subInf = env.Zip("sub.zip", new Dictionary<string, string> { ["sub/pluginst.inf"] = Inf, ["imagine.wlx64"] = "" });
            Assert.Equal(Strings.T("ProbNoInf"), Problem(subInf, tc64));
            // An inf without a file entry is rejected.
            var noFile = env.Zip("nofile.zip", new Dictionary<string, string> { ["pluginst.inf"] = "[plugininstall]\r\ntype=wlx\r\n" });
            Assert.Equal(Strings.T("ProbNoFile"), Problem(noFile, tc64));
            // The format is judged from content, not from the name. This file is reported as rar,
            // bad.zip as damaged rather than of another format, and an HTML page saved as .zip is
            // found as html even after a BOM and blank lines.
            Assert.Equal(Strings.F("ProbFormat", "rar"), Problem(env.Write("a.rar", Encoding.ASCII.GetBytes("Rar!\x1A\x07\0 rest")), tc64));
            Assert.Equal(Strings.T("ProbDamaged"), Problem(env.Write("bad.zip", Encoding.ASCII.GetBytes("PK\x03\x04 not really a zip")), tc64));
            Assert.Equal("html", PackageInspector.DetectFormat(env.Write("page.zip", "\uFEFF \r\n<!DOCTYPE html><html></html>")));

            // SameAsInstalled compares the installed file with the package's DLL for the given
            // bitness. For a 64-bit TC that is Imagine.WLX64, whose content matches. For a 32-bit
            // TC it is imagine.wlx, whose content differs.
            var installed = env.Write("installed.wlx64", "bytes of Imagine.WLX64");
            Assert.True(PackageInspector.SameAsInstalled(Path.Combine(env.Dir, "good.zip"), installed, tc64));
            Assert.False(PackageInspector.SameAsInstalled(Path.Combine(env.Dir, "good.zip"), installed, tc32));
        }
    }
}
