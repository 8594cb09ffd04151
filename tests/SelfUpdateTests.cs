/*
 * Exercises the app's self-update path: a catalog with an app entry makes MainViewModel announce a
 * newer version, and SelfUpdater.PrepareAsync fetches a release ZIP, checks it and unpacks it,
 * returning the path of the unpacked main executable. Release builds such ZIPs under the test
 * environment's site folder and records their real SHA-256, so each failing case differs from a
 * good release in one property only. Fails runs PrepareAsync without a progress reporter and
 * returns only the exception message, which is compared with the localized text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Threading.Tasks;
using TcPluginManager.Models;
using TcPluginManager.Services;
using TcPluginManager.ViewModels;
using Xunit;

namespace TcPluginManager.Tests
{
    public class SelfUpdateTests
    {
        [Fact]
        public async Task NoticeOfNewerVersion()
        {
            using var env = new TestEnv();
            // Three cases: a much higher version, the running version cut to three parts, and a
            // lower two-part version; only the first counts as newer, so an equal version is not
            // announced.
            foreach (var (v, newer) in new[] { ("9.0.0", true), (SelfUpdater.Current.ToString(3), false), ("0.9", false) })
            {
                var file = env.Write("cat.json", @"{""app"":{""version"":""" + v + @""",""url"":""https://totalcmd.net/files/tcpm.zip""}}");
                var vm = new MainViewModel(file, env.MakeTc(""));
                await vm.LoadAsync();
                // When no update is found, AppUpdate stays null, so the null-conditional yields
                // null and the text must be null too.
                Assert.Equal(newer ? v : null, vm.AppUpdate?.Version);
                Assert.Equal(newer ? Strings.F("AppUpdateAvail", v) : null, vm.AppUpdateText);
            }
        }

        /// <summary>
        /// Keeps every reported progress value in call order so the test can check the last one.
        /// </summary>
        class Rec : IProgress<double>
        {
            public readonly List<double> Values = new List<double>();
            public void Report(double v) => Values.Add(v);
        }

        // A release served by the site stand-in: a ZIP of the given entries and its checksum.
        static AppRelease Release(TestEnv env, string name, Dictionary<string, byte[]> entries)
        {
            // The ZIP is written under the site folder at files/name, the same relative path the
            // release URL carries.
            var path = Path.Combine(env.Site, "files", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
                foreach (var e in entries)
                    using (var s = zip.CreateEntry(e.Key).Open())
                        s.Write(e.Value, 0, e.Value.Length);
            // The hash is taken over the finished file after the archive is closed, as 64
            // lowercase hex characters with the dashes removed.
            using var sha = SHA256.Create();
            return new AppRelease
            {
                Version = "9.0.0",
                Url = "https://totalcmd.net/files/" + name,
                Sha256 = BitConverter.ToString(sha.ComputeHash(File.ReadAllBytes(path))).Replace("-", "").ToLowerInvariant(),
            };
        }

        static async Task<string> Fails(AppRelease r) =>
            (await Assert.ThrowsAnyAsync<Exception>(() => SelfUpdater.PrepareAsync(r, null))).Message;

        [Fact]
        public async Task PrepareChecksTheRelease()
        {
            using var env = new TestEnv();
            // The executable entry holds the app assembly's own bytes so the content check passes;
            // the last case swaps in the test assembly to make that check fail.
            var ours = File.ReadAllBytes(typeof(MainViewModel).Assembly.Location);
            var good = Release(env, "good.zip", new() { ["TcPluginManager.exe"] = ours, ["lib/readme.txt"] = new byte[] { 1 } });
            var progress = new Rec();
            var exe = await SelfUpdater.PrepareAsync(good, progress);
            Assert.Equal("TcPluginManager.exe", Path.GetFileName(exe));
            Assert.Equal(ours, File.ReadAllBytes(exe));
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(exe)!, "lib", "readme.txt")));
            // Progress must end at exactly 1.0 when preparation finishes.
            Assert.Equal(1.0, progress.Values[progress.Values.Count - 1]);
            // The unpacked folder is the caller's to remove once the good case is checked.
            Directory.Delete(Path.GetDirectoryName(exe)!, true);

            // A plain http URL is refused even though the checksum is right, a release without a
            // checksum is refused, and a checksum that does not match the file is refused.
            Assert.Equal(Strings.T("UpdHttps"), await Fails(new AppRelease { Url = "http://totalcmd.net/files/good.zip", Sha256 = good.Sha256 }));
            Assert.Equal(Strings.T("UpdNoChecksum"), await Fails(new AppRelease { Url = good.Url }));
            Assert.Equal(Strings.T("UpdChecksum"), await Fails(new AppRelease { Url = good.Url, Sha256 = new string('0', 64) }));
            // An entry whose path climbs out of the unpack folder with ../ makes the whole release
            // fail.
            Assert.Equal(Strings.T("UpdUnsafe"), await Fails(Release(env, "unsafe.zip",
                new() { ["TcPluginManager.exe"] = ours, ["../evil.txt"] = new byte[] { 1 } })));
            // A ZIP without the expected executable name fails, and the name is put into the
            // message.
            Assert.Equal(Strings.F("UpdNoExe", "TcPluginManager.exe"), await Fails(Release(env, "noexe.zip",
                new() { ["readme.txt"] = new byte[] { 1 } })));
            Assert.Equal(Strings.F("UpdNotOurs", "TcPluginManager.exe"), await Fails(Release(env, "other.zip",
                new() { ["TcPluginManager.exe"] = File.ReadAllBytes(typeof(SelfUpdateTests).Assembly.Location) })));
        }
    }
}
