/*
 * Tests how the view model decides which catalogue entries are installed. It reads TC's ini for
 * registered plugin files and matches each file to an entry by its stored install record, its hash
 * in the catalogue, its DLL name or its normalised name. Install records, file fingerprints and
 * settings are kept in LocalState and read back by the next view model. Sha comes from TestEnv and
 * gives the hash of a text, so a file's hash is fixed by the text written into it. Files named
 * nothing like the entry leave only hash or record matching.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TcPluginManager.Models;
using TcPluginManager.Services;
using TcPluginManager.ViewModels;
using Xunit;
using static TcPluginManager.Tests.TestEnv;

namespace TcPluginManager.Tests
{
    /// <summary>TC detection, installed plugins matched to the catalogue, local state and settings.</summary>
    public class InstalledTests
    {
        /// <summary>A catalogue file with one wlx entry "imagine" whose package lists one DLL.</summary>
        static string Catalog(TestEnv env, string dllSha) => env.Write("catalog.json", JsonConvert.SerializeObject(new
        {
            categories = new[] { new { slug = "viewers", type = "wlx", name = new { en = "Viewers" }, sortOrder = 1 } },
            items = new[]
            {
                new
                {
                    // The catalogue version and release that install records are compared against.
                    // The package's only DLL is imagine.wlx, carrying the given hash.
                    slug = "imagine", kind = "plugin", name = "Imagine", category = "viewers", version = "1.2", releasedAt = "2026-05-01",
                    packages = new[] { new { url = "https://totalcmd.net/files/imagine.zip", arch = "both", dlls = new[] { new { name = "imagine.wlx", sha256 = dllSha } } } },
                },
            },
        }));

        /// <summary>A TC folder whose ini registers plugins/x1.wlx (text "v1"), a name the catalogue doesn't use.</summary>
        static string MakeTc(TestEnv env, out string plugin)
        {
            // x1.wlx holds "v1", so Sha("v1") is the hash that matches it by content.
            plugin = env.Write(Path.Combine("tc", "plugins", "x1.wlx"), "v1");
            return env.MakeTc("[ListerPlugins]\r\n0=" + plugin + "\r\n");
        }

        [Fact]
        public async Task FileWithCatalogueHashIsInstalledAndRecorded()
        {
            using var env = new TestEnv();
            var tc = MakeTc(env, out var file);
            // Only the hash can tie x1.wlx to imagine here, because the names differ.
            var vm = new MainViewModel(Catalog(env, Sha("v1")), tc);
            await vm.LoadAsync();

            var item = Assert.Single(vm.Items);
            Assert.Equal("imagine", item.Slug);
            Assert.Equal(PluginState.Installed, item.State);
            // Matching also writes an install record holding the catalogue version, the path and
            // the file's hash.
            var rec = LocalState.Load().Find("imagine")!;
            Assert.Equal(("1.2", file, Sha("v1")), (rec.Version, rec.PluginPath, rec.FileSha256));
        }

        [Fact]
        public async Task OlderRecordIsAnUpdateUntilCurrentVersionRecorded()
        {
            using var env = new TestEnv();
            var tc = MakeTc(env, out var file);
            var st = new LocalState();
            // The record names an older version, and the catalogue now lists the v2 hash, which
            // the file doesn't have, so imagine is an update.
            st.Record(new InstallRecord { Slug = "imagine", Version = "1.0", ReleasedAt = "2025-01-01", PluginPath = file, FileSha256 = Sha("v1") });
            st.Save();
            var cat = Catalog(env, Sha("v2"));
            var vm = new MainViewModel(cat, tc);
            await vm.LoadAsync();
            Assert.Equal(1, vm.UpdatesCount);
            vm.CurrentPage = Page.Updates;
            Assert.Equal("imagine", Assert.Single(vm.Items).Slug);

            // As RecordInstall writes it after TC installed the current version: no hash yet.
            st = LocalState.Load();
            // With the record at the catalogue's version, the hash difference no longer counts:
            // the entry is Installed and the update count drops to zero.
            st.Record(new InstallRecord { Slug = "imagine", Version = "1.2", ReleasedAt = "2026-05-01", PluginPath = file });
            st.Save();
            vm = new MainViewModel(cat, tc);
            await vm.LoadAsync();
            Assert.Equal(0, vm.UpdatesCount);
            Assert.Equal(PluginState.Installed, Assert.Single(vm.Items).State);
        }

        [Fact]
        public async Task UnknownPluginIsLocalOnInstalledPageOnly()
        {
            using var env = new TestEnv();
            var fs = env.Write(Path.Combine("tc", "fs.wfx"), "fs");
            // A file-system plugin registered in the ini with no catalogue match becomes a local
            // item named by its ini key.
            var vm = new MainViewModel(Catalog(env, Sha("v1")), env.MakeTc("[FileSystemPlugins]\r\nMy FS=" + fs + "\r\n"));
            await vm.LoadAsync();

            var local = Assert.Single(vm.Items);
            Assert.True(local.IsLocal);
            Assert.Equal("My FS", local.Name);
            // Before any navigation Items holds the local item; after moving to Discover it is
            // gone.
            Assert.Equal(1, vm.InstalledCount);
            vm.CurrentPage = Page.Discover;
            Assert.DoesNotContain(vm.Items, i => i.IsLocal);
        }

        [Fact]
        public async Task TcNotFoundAndNoIniAreShown()
        {
            using var env = new TestEnv();
            var cat = Catalog(env, Sha("v1"));
            // Passing the site folder as the TC path, where no TC is expected, makes TcText the
            // not-found text.
            var vm = new MainViewModel(cat, env.Site);
            await vm.LoadAsync();
            Assert.Equal(Strings.T("TcNotFound"), vm.TcText);

            // A TC folder without an ini is still shown by its path, but with the ini warning.
            var tc = env.MakeTc(null);
            vm = new MainViewModel(cat, tc);
            await vm.LoadAsync();
            Assert.Contains(tc, vm.TcText);
            Assert.Equal(Strings.T("TcWarnIni"), vm.TcWarning);
        }

        [Fact]
        public async Task UnchangedFileKeepsItsHashChangedFileIsHashedAgain()
        {
            using var env = new TestEnv();
            var tc = MakeTc(env, out var file);
            var fi = new FileInfo(file);
            // A stored hash that isn't the file's: only reuse can make the file match the catalogue.
            var st = new LocalState();
            // Size and write time match the file, but the stored hash is v2. The file can only
            // match the catalogue's v2 hash if this stored hash is reused instead of computed.
            st.Files.Add(new FileFingerprint { Path = file, Size = fi.Length, WriteTimeUtc = fi.LastWriteTimeUtc, Sha256 = Sha("v2") });
            // A fingerprint for a file that doesn't exist; only one fingerprint is expected after
            // the load.
            st.Files.Add(new FileFingerprint { Path = Path.Combine(env.Dir, "gone.wlx"), Sha256 = Sha("v0") });
            st.Save();
            var cat = Catalog(env, Sha("v2"));
            var vm = new MainViewModel(cat, tc);
            await vm.LoadAsync();
            Assert.Equal(PluginState.Installed, Assert.Single(vm.Items).State);
            Assert.Equal(Sha("v2"), Assert.Single(LocalState.Load().Files).Sha256);

            // The new content has the same length, and even an earlier write time is enough for
            // the fingerprint to differ, so the file is hashed again.
            File.WriteAllText(file, "v3");
            File.SetLastWriteTimeUtc(file, fi.LastWriteTimeUtc.AddMinutes(-5));
            await new MainViewModel(cat, tc).LoadAsync();
            Assert.Equal(Sha("v3"), Assert.Single(LocalState.Load().Files).Sha256);
        }

        [Fact]
        public async Task StateAndSettingsAreReadBackByTheNextViewModel()
        {
            using var env = new TestEnv();
            var tc = MakeTc(env, out _);
            var vm = new MainViewModel(Catalog(env, Sha("v1")), tc);
            await vm.LoadAsync();
            // Changing the sort is stored as a setting that the next view model reads.
            vm.Sort = vm.SortOptions.First(o => o.Key == "name");

            // The package now lists other hashes, and x1.wlx isn't named like the entry: only the
            // saved install record ties the file to "imagine".
            vm = new MainViewModel(Catalog(env, Sha("other")), tc);
            await vm.LoadAsync();
            Assert.Equal("name", vm.Sort.Key);
            // The record written by the first load is what still marks imagine as installed.
            var item = Assert.Single(vm.Items);
            Assert.Equal(("imagine", PluginState.Installed), (item.Slug, item.State));
        }

        [Fact]
        public void ScanListsEachRegisteredFileOnce()
        {
            using var env = new TestEnv();
            var tc = env.MakeTc(null);
            // Each file holds its own name as content, so no two files are alike.
            string P(string name) => env.Write(Path.Combine("tc", "plugins", name), name);
            P("a.wlx"); P("b.wlx"); P("c.wdx"); P("c.wdx64");
            var wcx = P("p.wcx");
            var wfx = P("fs.wfx");
            // The ini below uses this variable inside a path, which checks that variables are
            // expanded.
            Environment.SetEnvironmentVariable("TCPM_PLUGINS", Path.Combine(tc, "plugins"));
            var sep = Path.DirectorySeparatorChar;
            // With a UTF-8 BOM, which TC may write; a packer for two extensions; keys that hold no path.
            env.Write(Path.Combine("tc", "wincmd.ini"), "\uFEFF[ListerPlugins]\r\n"
                + "0=%commander_path%" + sep + "plugins" + sep + "a.wlx\r\n0_detect=\"MULTIMEDIA\"\r\n"
                + "1=" + Path.Combine("plugins", "b.wlx") + "\r\n"
                + "[PackerPlugins]\r\nzip=279," + Path.Combine("%TCPM_PLUGINS%", "p.wcx") + "\r\n7z=279," + wcx + "\r\n"
                + "[FileSystemPlugins]\r\nMy FS=" + wfx + "\r\n"
                + "[ContentPlugins]\r\n0=" + Path.Combine(tc, "plugins", "c.wdx") + "\r\n1=" + Path.Combine(tc, "missing.wdx") + "\r\n");

            // The scan keeps ini order and resolves %commander_path% and relative paths against
            // the TC folder. It lists p.wcx once although two packer keys name it. It skips the
            // _detect key and the missing file. c.wdx keeps its registered Path but has c.wdx64 as
            // its effective file.
            var list = InstalledScanner.Scan(TcEnvironment.Detect(tc, null));
            Assert.Equal(new[] { "wlx a.wlx", "wlx b.wlx", "wcx p.wcx", "wfx fs.wfx My FS", "wdx c.wdx64" },
                list.Select(p => $"{p.Type} {Path.GetFileName(p.EffectivePath)} {p.IniName}".Trim()));
            Assert.Equal((Path.Combine(tc, "plugins", "c.wdx"), "c"), (list[4].Path, list[4].DllBaseName));
            // A TcInfo with nothing found scans to an empty list.
            Assert.Empty(InstalledScanner.Scan(new TcInfo()));
        }

        [Fact]
        public void MatchByDllNameThenByNormalisedNameOfSameType()
        {
            // Builds an entry whose package lists one DLL name, or an entry with no packages at
            // all.
            CatalogItem Item(string slug, string name, string cat, string? dll = null) => new CatalogItem
            {
                Slug = slug, Name = name, Category = cat,
                Packages = dll == null ? null : new List<Package> { new Package { Dlls = new List<PackageDll> { new PackageDll { Name = dll } } } },
            };
            var items = new List<CatalogItem>
            {
                Item("imgx", "Imgx", "view"), Item("alpha", "Alpha", "view", "IMGX.WLX64"),
                Item("secure-ftp", "SFTP", "fs"), Item("pic", "Image viewer 2", "view"),
            };
            // Category fs maps to type wfx and every other category to wlx, so the category alone
            // decides an entry's type.
            string? Match(string file, string type, string? ini = null) => InstalledScanner.Match(new InstalledPlugin
            {
                Path = Path.Combine("x", file), Type = type, IniName = ini, DllBaseName = Path.GetFileNameWithoutExtension(file),
            }, items, c => c == "fs" ? "wfx" : "wlx")?.Slug;

            // A DLL listed in a package wins over a name match. IMGX.WLX64 counts as the same DLL
            // as imgx.wlx, so alpha is chosen over the entry named Imgx.
            Assert.Equal("alpha", Match("imgx.wlx", "wlx"));
            // Names are normalised before they are compared, so Image_Viewer2 equals Image viewer
            // 2.
            Assert.Equal("pic", Match("Image_Viewer2.wlx", "wlx"));
            // For a wfx, the ini name Secure FTP finds secure-ftp through its slug, since that
            // entry's name is SFTP.
            Assert.Equal("secure-ftp", Match("sftpplug.wfx", "wfx", "Secure FTP"));
            // The same normalised name gives nothing as a wlx, because secure-ftp's category maps
            // to wfx.
            Assert.Null(Match("secureftp.wlx", "wlx"));
        }
    }
}
