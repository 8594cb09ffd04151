/*
 * Exercises how the main view model obtains the plugin catalogue. It can come from the site, with
 * a local copy kept for an hour, or from the other site when the preferred one is down. When both
 * are down it uses the saved copy or the registered files, and a catalogue file path can also be
 * passed to the constructor. Item details are loaded when an item is selected. Each test runs in
 * its own TestEnv, whose stub site records every request and can be told that a host is down.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TcPluginManager.Services;
using TcPluginManager.ViewModels;
using Xunit;

namespace TcPluginManager.Tests
{
    public class CatalogTests
    {
        /// <summary>
        /// Of the six entries, the tests expect only imagine, plain and tool to be listed. The view
        /// model's rules leave out rutool, other and tcpm.
        /// </summary>
        const string Json = @"{""app"":{""version"":""1.0.0"",""pageUrl"":""https://totalcmd.net/plugring/tcpm""},
 ""categories"":[{""slug"":""viewers"",""type"":""wlx"",""name"":{""en"":""Viewers"",""ru"":""Просмотр""},""sortOrder"":1}],
 ""items"":[{""slug"":""imagine"",""kind"":""plugin"",""name"":""Imagine"",""category"":""viewers""},
  {""slug"":""tool"",""kind"":""util"",""name"":""Tool"",""category"":""viewers"",""visibility"":""en""},
  {""slug"":""plain"",""name"":""Plain"",""category"":""viewers"",""visibility"":""all""},
  {""slug"":""rutool"",""name"":""RuTool"",""category"":""viewers"",""visibility"":""ru""},
  {""slug"":""other"",""kind"":""theme"",""name"":""Other"",""category"":""viewers""},
  {""slug"":""tcpm"",""kind"":""util"",""name"":""Manager"",""category"":""viewers""}]}";

        /// <summary>
        /// Creates a view model, loads it and then navigates to Discover, because Items reflects
        /// the current page. Passing force asks the site again even within the hour. Without a tc
        /// argument, an empty TC folder is made.
        /// </summary>
        static async Task<MainViewModel> Load(TestEnv env, string? file = null, bool force = false, string? tc = null)
        {
            var vm = new MainViewModel(file, tc ?? env.MakeTc(""));
            await vm.LoadAsync(force);
            vm.NavigateCommand.Execute("Discover");
            return vm;
        }

        /// <summary>
        /// Sorting makes the comparison independent of the list's display order.
        /// </summary>
        static string[] Slugs(MainViewModel vm) => vm.Items.Select(i => i.Slug).OrderBy(s => s).ToArray();

        [Fact]
        public async Task LoadsFromSiteAndKeepsItForAnHour()
        {
            using var env = new TestEnv();
            env.Write("site/tcpm/catalog.json", Json);
            var vm = await Load(env);
            Assert.Equal(new[] { "imagine", "plain", "tool" }, Slugs(vm));
            // The chip list starts with the two built-in chips, All and Recommended, before the
            // catalogue's own categories.
            Assert.Equal(new[] { Strings.T("ChipAll"), Strings.T("ChipRecommended"), "Viewers" }, vm.Categories.Select(c => c.Name));
            Assert.Equal(Strings.F("CatalogUpdated", Strings.T("JustNow")), vm.CatalogInfo);
            // The downloaded catalogue is kept under the data folder.
            Assert.True(File.Exists(Path.Combine(AppPaths.DataDir, "catalog.json")));

            // A second start within the hour doesn't ask the site; Refresh does.
            int asked = env.Stub.Requests.Count;
            vm = await Load(env);
            Assert.Equal(asked, env.Stub.Requests.Count);
            Assert.Equal(3, vm.Items.Count);
            // A forced load adds exactly one request to the count taken before.
            await Load(env, force: true);
            Assert.Equal(asked + 1, env.Stub.Requests.Count);
        }

        [Fact]
        public async Task PreferredSiteDownUsesTheOther()
        {
            using var env = new TestEnv();
            env.Write("site/tcpm/catalog.json", Json);
            // With the preferred host down, one failed request to it comes before the successful
            // one to the other host, and that host becomes SiteHost.Current.
            env.Stub.Down.Add(SiteHost.TotalcmdNet);
            var vm = await Load(env);
            Assert.Equal(3, vm.Items.Count);
            Assert.Equal(SiteHost.WincmdRu, SiteHost.Current);
            var id = LocalState.Load().InstallId;
            Assert.False(string.IsNullOrEmpty(id));
            Assert.Equal(new[] { SiteHost.TotalcmdNet, SiteHost.WincmdRu }, env.Stub.Requests.Select(r => r.Host));
            // The query sent carries the manager's own version and the install id that local state
            // holds after the load.
            Assert.Equal("?v=" + SelfUpdater.Current + "&id=" + id, env.Stub.Requests[1].Query);
        }

        [Fact]
        public async Task BothSitesDown()
        {
            using var env = new TestEnv();
            env.Write("site/tcpm/catalog.json", Json);
            await Load(env);
            // Both hosts go down only before a forced reload. The copy saved by the first load
            // still fills the list, and the info line puts an offline notice above that copy's
            // age.
            env.Stub.Down.UnionWith(new[] { SiteHost.TotalcmdNet, SiteHost.WincmdRu });
            var vm = await Load(env, force: true);
            Assert.Equal(3, vm.Items.Count);
            Assert.Equal(Strings.T("CatalogOffline") + "\n" + Strings.F("CatalogUpdated", Strings.T("JustNow")), vm.CatalogInfo);

            // Nothing saved: the error banner, and the registered files as local items.
            File.Delete(Path.Combine(AppPaths.DataDir, "catalog.json"));
            // The saved copy is gone and this TC's ini registers foo.wlx, so no catalogue exists
            // at all. The error banner shows, and the Installed page still lists the registered
            // file as a local item.
            var tc = env.MakeTc("[ListerPlugins]\r\n0=foo.wlx\r\n");
            env.Write("tc/foo.wlx", "x");
            vm = await Load(env, force: true, tc: tc);
            Assert.Contains("No connection", vm.CatalogError);
            Assert.True(vm.ShowCatalogError);
            vm.NavigateCommand.Execute("Installed");
            Assert.True(Assert.Single(vm.Items).IsLocal);
        }

        [Fact]
        public async Task CatalogFile()
        {
            using var env = new TestEnv();
            // A catalogue path given to the constructor is read directly. The site is never asked,
            // and the info line names the file.
            var vm = await Load(env, env.Write("cat.json", Json));
            Assert.Equal(Strings.F("CatalogFile", "cat.json"), vm.CatalogInfo);
            Assert.Equal(3, vm.Items.Count);
            Assert.Empty(env.Stub.Requests);

            // A missing file ends in CatalogError rather than in an exception.
            vm = await Load(env, Path.Combine(env.Dir, "missing.json"));
            Assert.NotNull(vm.CatalogError);
        }

        [Fact]
        public async Task DetailsFromSite()
        {
            using var env = new TestEnv();
            env.Write("site/tcpm/catalog.json", Json);
            env.Write("site/tcpm/en/imagine.json", @"{""description"":""Views images"",""whatsNew"":""Faster""}");
            var vm = await Load(env);
            var imagine = vm.Items.First(i => i.Slug == "imagine");
            // Selecting an item starts a background fetch of its details, so the test polls until
            // the description arrives.
            vm.Selected = imagine;
            await Until(() => imagine.Description == "Views images");
            Assert.Equal("Faster", imagine.WhatsNew);

            var plain = vm.Items.First(i => i.Slug == "plain");
            vm.Selected = plain;
            // No details file exists for plain yet, so the description changes from Loading to an
            // error text.
            await Until(() => plain.Description != Strings.T("Loading"));
            Assert.StartsWith(Strings.F("DescriptionError", ""), plain.Description);
            env.Write("site/tcpm/en/plain.json", @"{""description"":""Plain text""}");
            // Deselecting and reselecting fetches again, so a failed fetch is not kept.
            vm.Selected = null;
            vm.Selected = plain;
            await Until(() => plain.Description == "Plain text");
        }

        /// <summary>
        /// Polls every 25 ms for at most 200 rounds, about five seconds, then asserts once more so
        /// that a timeout fails the test.
        /// </summary>
        static async Task Until(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
                await Task.Delay(25);
            Assert.True(done());
        }
    }
}
