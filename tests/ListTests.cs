/*
 * Drives the view model's list pages through navigation and property changes. It covers sorting,
 * search, category chips, and the New, Updates and Installed pages with their empty-list texts. It
 * also checks each item's state, button and status texts, a language switch at run time, plural
 * and time-ago wording, and the rules that pick and swap site hosts. Catalog, Pkg and Load are
 * internal so that other test classes can build catalogues the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
    /// <summary>The list pages, the item states and texts, and the language and site rules they show.</summary>
    public class ListTests
    {
        /// <summary>A catalogue file with the categories "viewers" (wlx) and "packers" (wcx) and the given items.</summary>
        internal static string Catalog(TestEnv env, params object[] items) => env.Write("catalog.json", JsonConvert.SerializeObject(new
        {
            categories = new[]
            {
                new { slug = "viewers", type = "wlx", name = new { en = "Viewers" }, sortOrder = 1 },
                new { slug = "packers", type = "wcx", name = new { en = "Packers" }, sortOrder = 2 },
            },
            items,
        }));

        /// <summary>
        /// One package for the given arch, such as "both" or "32", listing a single DLL with an
        /// optional hash.
        /// </summary>
        internal static object[] Pkg(string arch, string dll = "x.wlx", string? sha = null) =>
            new object[] { new { url = "https://totalcmd.net/files/p.zip", arch, dlls = new[] { new { name = dll, sha256 = sha } } } };

        /// <summary>
        /// Loads without forcing and then navigates, because Items always shows the current page.
        /// </summary>
        internal static async Task<MainViewModel> Load(string catalog, string? tc, string page = "Discover")
        {
            var vm = new MainViewModel(catalog, tc);
            await vm.LoadAsync();
            vm.NavigateCommand.Execute(page);
            return vm;
        }

        /// <summary>
        /// Joins the names in display order, so the expected string also checks the sort.
        /// </summary>
        static string Names(MainViewModel vm) => string.Join(",", vm.Items.Select(i => i.Name));

        [Fact]
        public async Task SearchChipsSortsNewPageAndEmptyTexts()
        {
            using var env = new TestEnv();
            var cat = Catalog(env,
                new { slug = "alpha", name = "Alpha", summary = new { en = "image viewer" }, category = "viewers", releasedAt = "2026-01-01", addedAt = "2025-06-01", downloads = 5, packages = Pkg("both") },
                new { slug = "zip-b", name = "Beta", summary = new { en = "archive" }, category = "packers", releasedAt = "2026-03-01", addedAt = "2025-09-01", downloads = 5, packages = Pkg("both") },
                new { slug = "gamma", name = "Gamma", summary = new { en = "FTP client" }, category = "packers", releasedAt = "2026-03-01", downloads = 9, isRecommended = true, packages = Pkg("both") },
                new { slug = "delta", name = "Delta", kind = "util", category = "packers", packages = Pkg("both") });
            // The default sort, by release date, puts Beta and Gamma first, ordered by name
            // because their dates are the same, then Alpha, and Delta last because it has no date.
            var vm = await Load(cat, env.MakeTc(""));

            // Updated (missing date last), name, downloads (missing = 0); ties by name.
            Assert.Equal("Beta,Gamma,Alpha,Delta", Names(vm));
            vm.Sort = vm.SortOptions.First(o => o.Key == "name");
            Assert.Equal("Alpha,Beta,Delta,Gamma", Names(vm));
            // By downloads, Gamma's 9 comes first, Alpha and Beta tie at 5 and go by name, and
            // Delta's missing count counts as 0.
            vm.Sort = vm.SortOptions.First(o => o.Key == "downloads");
            Assert.Equal("Gamma,Alpha,Beta,Delta", Names(vm));

            // Search is trimmed and looks at name, slug and summary.
            vm.SearchText = "  ZIP ";
            Assert.Equal("Beta", Names(vm));
            vm.SearchText = "ftp";
            Assert.Equal("Gamma", Names(vm));
            vm.SearchText = "alp";
            Assert.Equal("Alpha", Names(vm));
            // EmptyText stays null while the list has items.
            Assert.Null(vm.EmptyText);
            vm.SearchText = "nothing";
            Assert.Equal(Strings.T("EmptySearch"), vm.EmptyText);

            vm.SearchText = "";
            // The Recommended chip keeps only isRecommended entries. A category chip keeps that
            // category's entries, still in the downloads order chosen above.
            vm.SelectedCategory = vm.Categories.First(c => c.Recommended);
            Assert.Equal("Gamma", Names(vm));
            vm.SelectedCategory = vm.Categories.First(c => c.Slug == "packers");
            Assert.Equal("Gamma,Beta,Delta", Names(vm));

            // New: newest added first, entries without the date left out, no sort.
            vm.NavigateCommand.Execute("New");
            // Only Beta and Alpha carry addedAt, and the newer comes first. Alpha appears even
            // though the packers chip was chosen before navigating.
            Assert.False(vm.CanSort);
            Assert.Equal("Beta,Alpha", Names(vm));
            // Recommended on New is empty, because Gamma, the only recommended entry, has no
            // addedAt.
            vm.SelectedCategory = vm.Categories.First(c => c.Recommended);
            Assert.Equal(Strings.T("EmptyRecommended"), vm.EmptyText);

            // Each page has its own empty text. This TC registers nothing, so Updates and
            // Installed are both empty.
            vm.NavigateCommand.Execute("Updates");
            Assert.Equal(Strings.T("EmptyUpdates"), vm.EmptyText);
            vm.NavigateCommand.Execute("Installed");
            Assert.Equal(Strings.T("EmptyInstalled"), vm.EmptyText);

            // Nothing loaded: the error banner, no empty text.
            vm = await Load(Path.Combine(env.Dir, "missing.json"), env.MakeTc(""));
            Assert.True(vm.ShowCatalogError);
            Assert.Null(vm.EmptyText);
        }

        [Fact]
        public async Task ItemStatesAndTheirTexts()
        {
            using var env = new TestEnv();
            var cur = env.Write(Path.Combine("tc", "plugins", "cur.wlx"), "cur");
            var old = env.Write(Path.Combine("tc", "plugins", "old.wlx"), "old");
            var tc = env.MakeTc($"[ListerPlugins]\r\n0={cur}\r\n1={old}\r\n");
            var st = new LocalState();
            // old's record names version 1 and a hash the catalogue's package doesn't list, so old
            // is an update. cur's file matches its catalogue hash.
            st.Record(new InstallRecord { Slug = "old", Version = "1", ReleasedAt = "2025-01-01", PluginPath = old, FileSha256 = Sha("old") });
            // A download record with no install marks fresh as downloaded but not installed.
            st.RecordDownload(new DownloadRecord { Slug = "fresh", Version = "2", Path = env.Write("dl/fresh.zip", "z") });
            st.Save();
            var cat = Catalog(env,
                new { slug = "cur", name = "Cur", category = "viewers", version = "2", releasedAt = "2026-01-01", packages = Pkg("both", "cur.wlx", Sha("cur")) },
                new { slug = "old", name = "Old", category = "viewers", version = "2", releasedAt = "2026-01-01", packages = Pkg("both", "old.wlx", Sha("new")) },
                new { slug = "x32", name = "X32", category = "viewers", packages = Pkg("32") },
                new { slug = "nopkg", name = "NoPkg", category = "viewers", pageUrl = "https://wincmd.ru/plugring/nopkg.html" },
                new { slug = "fresh", name = "Fresh", category = "viewers", version = "2", packages = Pkg("both") });
            var vm = await Load(cat, tc);
            var items = vm.Items.ToDictionary(i => i.Slug);

            // Each line joins the state, the button text and the status text.
            string Line(string slug) => $"{items[slug].State}|{items[slug].ButtonText}|{items[slug].StateText}";
            Assert.Equal("Installed|Installed|Installed · 2", Line("cur"));
            Assert.Equal("UpdateAvailable|Update|Update available · installed 1", Line("old"));
            // A package only for 32-bit can't serve the x64 TC in use, so the button falls back to
            // the site page.
            Assert.Equal("NotAvailable|Open on site|Not available for x64 version", Line("x32"));
            // With no packages, the button opens the site page and there is no status text.
            Assert.Equal("NotInstalled|Open on site|", Line("nopkg"));
            Assert.Equal("NotInstalled|Install|Downloaded 2 · not installed", Line("fresh"));
            // The page link is moved onto the preferred host, TotalcmdNet here.
            Assert.Equal("https://totalcmd.net/plugring/nopkg.html", items["nopkg"].PageUrl);
            // fresh has no pageUrl, so HasPage is false.
            Assert.False(items["fresh"].HasPage);
            Assert.Equal(1, vm.UpdatesCount);
        }

        [Fact]
        public async Task LanguageChangeRereadsTheTexts()
        {
            using var env = new TestEnv();
            var vm = await Load(Catalog(env, new { slug = "a", name = "A", category = "viewers", packages = Pkg("both") }), env.MakeTc(""));
            // Records change notifications from the view model, one sort option and one item, to
            // show that the language switch reaches all three.
            var raised = new List<string?>();
            vm.PropertyChanged += (_, e) => raised.Add(e.PropertyName);
            vm.SortOptions[1].PropertyChanged += (_, e) => raised.Add("sort." + e.PropertyName);
            vm.Items[0].PropertyChanged += (_, e) => raised.Add("item." + e.PropertyName);

            // Setting Lang on the shared Strings instance is enough; no reload is needed.
            Strings.Instance.Lang = "ru";
            Assert.Equal("Обзор плагинов", vm.PageTitle);
            Assert.Equal("Название", vm.SortOptions[1].Name);
            Assert.Equal("Установить", vm.Items[0].ButtonText);
            Assert.Contains("PageTitle", raised);
            Assert.Contains("sort.Name", raised);
            Assert.Contains("item.ButtonText", raised);
        }

        [Fact]
        public void AgoAndPluralForms()
        {
            using var env = new TestEnv();
            // Ago reads the current language, so each call sets it first.
            string Ago(string lang, double minutes)
            {
                Strings.Instance.Lang = lang;
                return Strings.Ago(TimeSpan.FromMinutes(minutes));
            }
            // Under a minute reads as just now. Hours and minutes are both given unless the
            // minutes are zero, and 47 hours reads as one day, so only whole days are counted.
            Assert.Equal("just now", Ago("en", 0.5));
            Assert.Equal("1 minute ago", Ago("en", 1));
            Assert.Equal("2 hours 5 minutes ago", Ago("en", 125));
            Assert.Equal("2 hours ago", Ago("en", 120));
            Assert.Equal("1 day ago", Ago("en", 47 * 60));
            // Russian picks among three forms by the final digits: 11 takes the many form, while
            // 21 takes the singular form.
            Assert.Equal(new[] { "1 минуту", "2 минуты", "5 минут", "11 минут", "21 минуту", "22 минуты" },
                new[] { 1, 2, 5, 11, 21, 22 }.Select(n => Ago("ru", n).Replace(" назад", "")));
            Assert.Equal(new[] { "1 minutę", "22 minuty", "25 minut" }, new[] { 1, 22, 25 }.Select(n => Ago("pl", n).Replace(" temu", "")));
            // Czech puts před before the count instead of a word after it.
            Assert.Equal("před 3 minutami", Ago("cs", 3));

            // Ago never counts 0, so French's singular zero is checked on the rule itself.
            Strings.Instance.Lang = "fr";
            // Plural is private and static, so the test reaches it by reflection; in French, 0
            // takes the singular form.
            var plural = typeof(Strings).GetMethod("Plural", BindingFlags.NonPublic | BindingFlags.Static)!;
            Assert.Equal("minute", plural.Invoke(null, new object[] { 0, new[] { "minute", "minutes" } }));
        }

        [Fact]
        public void PreferredSiteAndTheOtherHost()
        {
            // An exact host choice is kept whatever the language, and with no choice Russian gets
            // WincmdRu. The upper-case WINCMD.RU isn't taken as a choice and ru-RU isn't treated
            // as ru, so that case gives TotalcmdNet.
            Assert.Equal(SiteHost.WincmdRu, SiteHost.Preferred(SiteHost.WincmdRu, "en"));
            Assert.Equal(SiteHost.TotalcmdNet, SiteHost.Preferred(SiteHost.TotalcmdNet, "ru"));
            Assert.Equal(SiteHost.WincmdRu, SiteHost.Preferred(null!, "ru"));
            Assert.Equal(SiteHost.TotalcmdNet, SiteHost.Preferred("WINCMD.RU", "ru-RU"));

            Assert.Equal("https://wincmd.ru/plugring/x.html?a=1", SiteHost.OnOtherHost("https://www.totalcmd.net/plugring/x.html?a=1"));
            Assert.Equal("https://totalcmd.net/x", SiteHost.OnOtherHost("https://wincmd.ru:443/x"));
            Assert.Null(SiteHost.OnOtherHost("https://example.com/x"));
            Assert.Null(SiteHost.OnOtherHost("not a url"));
        }
    }
}
