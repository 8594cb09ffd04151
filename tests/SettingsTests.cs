/*
 * Drives MainViewModel.Settings with catalogs built by the imported ListTests helpers and reads
 * AppSettings.Load back after each change to prove it was stored. An invalid TC folder only sets
 * an error text and stores nothing; a valid one is stored and starts a reload that the test waits
 * for. A folder given on the command line overrides the field.
 */
using System.IO;
using System.Threading.Tasks;
using TcPluginManager.Services;
using TcPluginManager.ViewModels;
using Xunit;
using static TcPluginManager.Tests.ListTests;

namespace TcPluginManager.Tests
{
    /// <summary>The Settings page through MainViewModel.Settings: checked, saved at once, applied.</summary>
    public class SettingsTests
    {
        [Fact]
        public async Task TcFolderIsCheckedThenSavedAndLoaded()
        {
            using var env = new TestEnv();
            var cat = Catalog(env);
            var vm = await Load(cat, null);

            // A missing folder gives ErrNoFolder; the site folder exists but has no TC executable,
            // so it gives ErrNoTcExe, and neither value is saved.
            vm.Settings.TcDir = Path.Combine(env.Dir, "nowhere");
            Assert.Equal(Strings.T("ErrNoFolder"), vm.Settings.TcDirErrorText);
            vm.Settings.TcDir = env.Site;
            Assert.Equal(Strings.T("ErrNoTcExe"), vm.Settings.TcDirErrorText);
            Assert.Null(AppSettings.Load().TcDir);

            var tc = env.MakeTc("");
            vm.Settings.TcDir = tc;
            Assert.Null(vm.Settings.TcDirErrorText);
            Assert.Equal(tc, AppSettings.Load().TcDir);
            // The reload after a valid folder runs asynchronously, so the test polls IsLoading
            // before checking the new install folder.
            while (vm.IsLoading)
                await Task.Delay(10);
            Assert.Equal(tc, vm.Tc!.InstallDir);

            // --tc-dir fixes the folder.
            vm = await Load(cat, tc);
            // Passing tc to Load makes it the command-line folder, so clearing the field only
            // shows a note and the stored folder stays.
            vm.Settings.TcDir = "";
            Assert.Equal(Strings.T("TcDirFromCmd"), vm.Settings.TcDirNote);
            Assert.Equal(tc, AppSettings.Load().TcDir);
        }

        [Fact]
        public async Task HideUnavailableKeepsUtilities()
        {
            using var env = new TestEnv();
            var vm = await Load(Catalog(env,
                new { slug = "p32", name = "P32", category = "viewers", packages = Pkg("32") },
                new { slug = "u32", name = "U32", kind = "util", category = "viewers", packages = Pkg("32") }), env.MakeTc(""));
            Assert.Equal(2, vm.Items.Count);

            // With HideUnavailable on, P32 drops out while U32, marked as a utility with the same
            // 32-bit package, stays listed.
            vm.Settings.HideUnavailable = true;
            Assert.Equal("u32", Assert.Single(vm.Items).Slug);
            Assert.True(AppSettings.Load().HideUnavailable);
        }

        [Fact]
        public async Task DownloadOnlyChangesEveryButton()
        {
            using var env = new TestEnv();
            var vm = await Load(Catalog(env,
                new { slug = "a", name = "A", category = "viewers", packages = Pkg("both") },
                new { slug = "b", name = "B", category = "packers", packages = Pkg("64") }), env.MakeTc(""));
            Assert.All(vm.Items, i => Assert.Equal(Strings.T("BtnInstall"), i.ButtonText));

            // DownloadOnly is pushed to every item at once, turning each install button into a
            // download button, and InstallMode reads as its opposite.
            vm.Settings.DownloadOnly = true;
            Assert.All(vm.Items, i => Assert.True(i.DownloadOnly));
            Assert.All(vm.Items, i => Assert.Equal(Strings.T("BtnDownload"), i.ButtonText));
            Assert.True(AppSettings.Load().DownloadOnly);
            Assert.False(vm.Settings.InstallMode);
        }
    }
}
