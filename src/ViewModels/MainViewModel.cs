/*
 * Drives the plugin manager's main window. LoadAsync detects the Tc installation and loads the
 * catalog through CatalogService, turning each visible catalog entry into a PluginItemViewModel in
 * _all. RefreshInstalledAsync then scans installed plugins and ties each one to a catalog entry.
 * It matches by file hash, by a previously downloaded archive, by a saved install record, or
 * through InstalledScanner.Match, and ApplyFilter projects the result into Items for the current
 * page, category, search and sort. OnAction lets one item action run at a time: RunActionAsync
 * downloads the package, saves a copy, hands it to TcInstaller, waits and records the install.
 * _state holds install records, download records and file fingerprints and is saved after each
 * refresh, while _settings persists sort, window and behaviour options on change.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using TcPluginManager.Models;
using TcPluginManager.Services;

namespace TcPluginManager.ViewModels
{
    public class MainViewModel : ObservableObject
    {
        /// <summary>
        /// Fallback display names for the four plugin type codes. LocalItem reads them only when
        /// the catalog has no category of an installed plugin's type, and only these four codes
        /// have entries.
        /// </summary>
        static readonly Dictionary<string, string> TypeNames = new()
        {
            ["wlx"] = "Lister Plugins (WLX)",
            ["wcx"] = "Packer Plugins (WCX)",
            ["wfx"] = "File System Plugins (WFX)",
            ["wdx"] = "Content Plugins (WDX)",
        };

        /// <summary>
        /// Ordinal and case-insensitive, so SHA-256 hex strings and slugs that differ only in
        /// letter case compare equal. Two nulls are equal; null against text is not.
        /// </summary>
        internal static bool EqualsIgnoreCase(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Passed to CatalogService on every load to select the catalog source.
        /// </summary>
        readonly string? _catalogOverride;
        /// <summary>
        /// Takes precedence over the saved TcDir setting in DetectTc.
        /// </summary>
        readonly string? _tcDirOverride;
        /// <summary>
        /// Loaded once at construction. Refreshes and actions mutate it, and it is written back
        /// through Save.
        /// </summary>
        readonly LocalState _state = LocalState.Load();
        readonly AppSettings _settings = AppSettings.Load();
        /// <summary>
        /// Caches PackageInspector.SameAsInstalled results keyed by "archive path|installed hash",
        /// so repeated refreshes do not reopen the same archive. It is concurrent because ByFile
        /// runs inside Task.Run.
        /// </summary>
        readonly ConcurrentDictionary<string, bool> _archiveChecks = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Built in LoadAsync from the catalog; RefreshInstalledAsync fills in the install state of
        /// each entry.
        /// </summary>
        List<PluginItemViewModel> _all = new();
        /// <summary>
        /// Installed plugins that matched no catalog entry; ApplyFilter adds them only on the
        /// Installed page.
        /// </summary>
        List<PluginItemViewModel> _local = new();
        List<Category> _categories = new();
        /// <summary>
        /// Catalog language code taken from Strings.Instance.CatalogLang at each load. It is used
        /// for localized names, visibility filtering and details requests.
        /// </summary>
        string _lang;
        TcInfo? _tc;
        string? _catalogInfo;
        CatalogResult? _catalogResult;
        string? _catalogError;
        bool _isLoading;
        Page _page = Page.Installed;
        CategoryFilter? _category;
        string _search = "";
        int _updatesCount;
        int _installedCount;
        string? _emptyText;
        PluginItemViewModel? _selected;
        /// <summary>
        /// While set, ActionCommand is enabled only for this item and SelfUpdateCommand is
        /// disabled; _cts cancels its action.
        /// </summary>
        PluginItemViewModel? _running;
        CancellationTokenSource? _cts;
        AppRelease? _appUpdate;
        string? _selfUpdateStatus;

        public MainViewModel(string? catalogOverride, string? tcDirOverride)
        {
            _catalogOverride = catalogOverride;
            _tcDirOverride = tcDirOverride;

            // The parameter must be a string spelling a Page member exactly, since Enum.Parse is
            // case-sensitive here; for example "Updates" gives Page.Updates.
            NavigateCommand = new RelayCommand(p => CurrentPage = (Page)Enum.Parse(typeof(Page), (string)p!));
            // With nothing running, any item can start an action. While one runs, only that same
            // item stays enabled, so a second click reaches OnAction and cancels it.
            ActionCommand = new RelayCommand(p => OnAction((PluginItemViewModel)p!),
                p => p is PluginItemViewModel vm && (_running == null || _running == vm));
            OpenSiteCommand = new RelayCommand(p => OpenUrl(((PluginItemViewModel)p!).PageUrl),
                p => (p as PluginItemViewModel)?.HasPage ?? false);
            ShowFileCommand = new RelayCommand(p => Reveal(((PluginItemViewModel)p!).DownloadedPath, clicked: true),
                p => (p as PluginItemViewModel)?.DownloadedPath != null);
            SelfUpdateCommand = new AsyncCommand(_ => SelfUpdateAsync(), _ => AppUpdate != null && _running == null);
            RefreshCommand = new AsyncCommand(_ => LoadAsync(force: true));
            CloseDetailsCommand = new RelayCommand(_ => Selected = null);

            // Settings must exist before the Tc setter and LoadAsync call Settings.OnTcChanged and
            // OnSiteChanged.
            Settings = new SettingsViewModel(this, _settings);
            // Attached before Lang is assigned below, so any language change re-renders sort
            // names, titles, Tc texts and catalog info.
            Strings.Instance.LanguageChanged += () =>
            {
                foreach (var o in SortOptions)
                    o.Refresh();
                Raise(nameof(WindowTitle));
                Raise(nameof(PageTitle));
                Raise(nameof(TcText));
                Raise(nameof(TcWarning));
                Raise(nameof(AppUpdateText));
                UpdateCatalogInfo();
            };
            Strings.Instance.Lang = Strings.Pick(_settings.Language);

            // Re-renders CatalogInfo every 30 seconds so its relative "updated ... ago" text keeps
            // ageing while the window stays open.
            new DispatcherTimer(TimeSpan.FromSeconds(30), DispatcherPriority.Background,
                (_, _) => UpdateCatalogInfo(), Dispatcher.CurrentDispatcher).Start();
        }

        public ICommand NavigateCommand { get; }
        public ICommand ActionCommand { get; }
        public ICommand OpenSiteCommand { get; }
        public ICommand ShowFileCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand SelfUpdateCommand { get; }
        public ICommand CloseDetailsCommand { get; }

        public SettingsViewModel Settings { get; }
        public string? TcDirOverride => _tcDirOverride;

        public TcInfo? Tc
        {
            get => _tc;
            // Dependent texts and Settings are notified on every assignment, because Set's result
            // is not checked.
            private set
            {
                Set(ref _tc, value);
                Raise(nameof(TcText));
                Raise(nameof(TcWarning));
                Settings.OnTcChanged();
            }
        }

        /// <summary>
        /// Reads the file system, so LoadAsync runs it on the thread pool, while RunActionAsync and
        /// ShowInTc call it inline to get a fresh state.
        /// </summary>
        TcInfo DetectTc() => TcEnvironment.Detect(_tcDirOverride ?? _settings.TcDir, _settings.IniPath);

        /// <summary>
        /// Empty before detection has run (Tc is null); shows the not-found text only once
        /// detection has actually failed.
        /// </summary>
        public string TcText => Tc is { Found: true } t
            ? Strings.F("TcText", Strings.T(t.Is64 ? "Bit64" : "Bit32"), t.InstallDir!)
            : (Tc == null ? "" : Strings.T("TcNotFound"));

        /// <summary>
        /// The elevation warning wins: it appears when the detected instance runs elevated and this
        /// process is not. Otherwise, a found install with no ini path gets the ini warning.
        /// </summary>
        public string? TcWarning
        {
            get
            {
                if (Tc is { Found: true } t && t.RunningElevated && !TcEnvironment.SelfElevated)
                    return Strings.T("TcWarnAdmin");
                if (Tc is { Found: true, IniPath: null })
                    return Strings.T("TcWarnIni");
                return null;
            }
        }

        public string? CatalogInfo
        {
            get => _catalogInfo;
            private set => Set(ref _catalogInfo, value);
        }

        /// <summary>
        /// Chooses the text by catalog source. "online" shows only the age of the last check, and
        /// "cache" adds the offline note on the line before it. Any other Source is treated as a
        /// file path and shown by file name. Example: Source "cache" with Checked two hours ago
        /// gives the offline text, a newline, then the updated-ago text. With no result, text
        /// appears only if CatalogError is set.
        /// </summary>
        void UpdateCatalogInfo()
        {
            var r = _catalogResult;
            if (r == null) { CatalogInfo = CatalogError != null ? Strings.T("CatalogError") : null; return; }
            if (r.Source != "online" && r.Source != "cache")
            {
                CatalogInfo = Strings.F("CatalogFile", Path.GetFileName(r.Source));
                return;
            }
            string? dt = r.Checked is { } c ? Strings.F("CatalogUpdated", Strings.Ago(DateTime.UtcNow - c)) : null;
            CatalogInfo = r.Source == "cache" ? Strings.T("CatalogOffline") + (dt != null ? "\n" + dt : "") : dt;
        }

        public string? CatalogError
        {
            get => _catalogError;
            private set
            {
                if (Set(ref _catalogError, value))
                    Raise(nameof(ShowCatalogError));
            }
        }

        /// <summary>
        /// Depends on Items.Count, so ApplyFilter raises it after each rebuild.
        /// </summary>
        public bool ShowCatalogError => CatalogError != null && Items.Count == 0;

        public bool IsLoading
        {
            get => _isLoading;
            private set => Set(ref _isLoading, value);
        }

        /// <summary>
        /// Entering a list page resets search and category to the first chip before one refilter.
        /// The fields are written directly so the property setters do not run ApplyFilter twice.
        /// Leaving for Settings or About clears Selected, which closes the details pane.
        /// </summary>
        public Page CurrentPage
        {
            get => _page;
            set
            {
                if (!Set(ref _page, value))
                    return;
                Raise(nameof(PageTitle));
                Raise(nameof(IsSettingsPage));
                Raise(nameof(IsAboutPage));
                Raise(nameof(IsListPage));
                Raise(nameof(CanSort));
                if (IsListPage)
                {
                    _search = "";
                    Raise(nameof(SearchText));
                    _category = Categories.FirstOrDefault();
                    Raise(nameof(SelectedCategory));
                    ApplyFilter();
                }
                else
                    Selected = null;
            }
        }

        public bool IsSettingsPage => CurrentPage == Page.Settings;
        public bool IsAboutPage => CurrentPage == Page.About;
        public bool IsListPage => !IsSettingsPage && !IsAboutPage;
        /// <summary>
        /// The New page has its own fixed order (newest AddedAt first), so sorting is disabled
        /// there.
        /// </summary>
        public bool CanSort => IsListPage && CurrentPage != Page.New;

        public ObservableCollection<CategoryFilter> Categories { get; } = new();

        public IReadOnlyList<SortOption> SortOptions { get; } = new[]
        {
            new SortOption { Key = "updated", NameKey = "SortUpdated" },
            new SortOption { Key = "name", NameKey = "SortName" },
            new SortOption { Key = "downloads", NameKey = "SortDownloads" },
        };

        /// <summary>
        /// An unknown or missing saved key falls back to the first option, "updated". The setter
        /// ignores null and the current key, and persists before refiltering.
        /// </summary>
        public SortOption Sort
        {
            get => SortOptions.FirstOrDefault(o => o.Key == _settings.Sort) ?? SortOptions[0];
            set
            {
                if (value == null || value.Key == Sort.Key)
                    return;
                _settings.Sort = value.Key;
                _settings.Save();
                Raise(nameof(Sort));
                ApplyFilter();
            }
        }

        /// <summary>
        /// Every assignment writes the settings file.
        /// </summary>
        public WindowBounds WindowBounds
        {
            get => _settings.Window;
            set { _settings.Window = value; _settings.Save(); }
        }

        public string WindowTitle => Strings.T("AppTitle") + " " + SelfUpdater.Current.ToString(3);

        /// <summary>
        /// Any page value not listed gets the Discover title.
        /// </summary>
        public string PageTitle => CurrentPage switch
        {
            Page.Updates => Strings.T("PageUpdates"),
            Page.New => Strings.T("PageNew"),
            Page.Installed => Strings.T("PageInstalled"),
            Page.Settings => Strings.T("PageSettings"),
            Page.About => Strings.T("PageAbout"),
            _ => Strings.T("PageDiscover"),
        };

        public ObservableCollection<PluginItemViewModel> Items { get; } = new();

        public string SearchText
        {
            get => _search;
            set
            {
                if (Set(ref _search, value ?? ""))
                    ApplyFilter();
            }
        }

        public CategoryFilter? SelectedCategory
        {
            get => _category;
            set
            {
                if (Set(ref _category, value))
                    ApplyFilter();
            }
        }

        public int UpdatesCount
        {
            get => _updatesCount;
            private set => Set(ref _updatesCount, value);
        }

        public int InstalledCount
        {
            get => _installedCount;
            private set => Set(ref _installedCount, value);
        }

        public string? EmptyText
        {
            get => _emptyText;
            private set => Set(ref _emptyText, value);
        }

        /// <summary>
        /// A non-null selection starts loading details without awaiting them. LoadDetailsAsync
        /// catches its own errors and skips items already loaded.
        /// </summary>
        public PluginItemViewModel? Selected
        {
            get => _selected;
            set
            {
                if (Set(ref _selected, value))
                {
                    Raise(nameof(HasSelection));
                    if (value != null)
                        _ = LoadDetailsAsync(value);
                }
            }
        }

        public bool HasSelection => Selected != null;

        /// <summary>
        /// Steps run in a fixed order. The language comes first because CatalogLang and
        /// SiteHost.Preferred depend on it. Tc is detected before the items are built because their
        /// bitness depends on it. The installed scan runs last because it matches against _all. The
        /// refresh button passes force: true.
        /// </summary>
        public async Task LoadAsync(bool force = false)
        {
            IsLoading = true;
            CatalogError = null;

            try
            {
                Strings.Instance.Lang = Strings.Pick(_settings.Language);
                _lang = Strings.Instance.CatalogLang;
                Tc = await Task.Run(DetectTc);

                var result = await CatalogService.LoadAsync(_catalogOverride, _state, force,
                    SiteHost.Preferred(_settings.Server, Strings.Instance.Lang));
                // Falls back to TotalcmdNet when the result names no host.
                SiteHost.Current = result.Host ?? SiteHost.TotalcmdNet;
                Settings.OnSiteChanged();
                var catalog = result.Catalog;
                // The catalog also describes this application's own release; it is offered as an
                // update only when newer than the running version.
                AppUpdate = SelfUpdater.IsNewer(catalog.App) ? catalog.App : null;
                _catalogResult = result;
                UpdateCatalogInfo();

                // A catalog without categories yields an empty list; categories are ordered by
                // SortOrder for the chips below.
                _categories = (catalog.Categories ?? new()).OrderBy(c => c.SortOrder).ToList();
                var catBySlug = _categories.ToDictionary(c => c.Slug, StringComparer.OrdinalIgnoreCase);

                // Without a detected Tc, the operating system's bitness decides which package each
                // item uses.
                bool is64 = Tc is { Found: true } t ? t.Is64 : Environment.Is64BitOperatingSystem;
                // Keeps kinds null, "plugin" and "util". It drops the entry whose slug ends
                // App.PageUrl: with PageUrl ".../x", slug "x" is excluded. It keeps entries
                // visible to all or to the current language. An unknown category leaves the item
                // without one.
                _all = (catalog.Items ?? new())
                    .Where(i => i.Kind is null or "plugin" or "util")
                    .Where(i => catalog.App?.PageUrl == null || !catalog.App.PageUrl.EndsWith("/" + i.Slug, StringComparison.OrdinalIgnoreCase))
                    .Where(i => i.Visibility is null or "all" || i.Visibility == _lang)
                    .Select(i => new PluginItemViewModel(
                        i, catBySlug.TryGetValue(i.Category ?? "", out var c) ? c : null, is64, _lang))
                    .ToList();

                // Chip order is All (null Slug, no filtering), Recommended, then catalog
                // categories; the selection returns to All after each load.
                Categories.Clear();
                Categories.Add(new CategoryFilter { Slug = null, Name = Strings.T("ChipAll") });
                Categories.Add(new CategoryFilter { Recommended = true, Name = Strings.T("ChipRecommended") });
                foreach (var c in _categories)
                    Categories.Add(new CategoryFilter { Slug = c.Slug, Name = Loc.Get(c.Name, _lang) });
                _category = Categories[0];
                Raise(nameof(SelectedCategory));

                await RefreshInstalledAsync();
            }
            catch (Exception ex)
            {
                // On failure the catalog result is cleared and an error shown. The installed scan
                // is still attempted so local plugins appear, and its own errors are swallowed.
                _catalogResult = null;
                CatalogError = Strings.T("CatalogError") + "\n" + ex.Message;
                UpdateCatalogInfo();
                // If an earlier load filled _all, the previous EmptyText is left as it was.
                if (_all.Count == 0)
                    EmptyText = null;
                try { await RefreshInstalledAsync(); } catch { }
            }
            finally
            {
                IsLoading = false;
            }
        }

        async Task RefreshInstalledAsync()
        {
            var tc = Tc;
            // The fingerprint list is copied on the UI thread. The scan and fingerprint update run
            // on the pool, and the new list is stored back after the await.
            var known = _state.Files.ToList();
            List<FileFingerprint>? files = null;
            var installed = await Task.Run(() =>
            {
                var scan = InstalledScanner.Scan(tc);
                files = Fingerprints.Update(scan, known);
                return scan;
            });
            _state.Files = files!;

            // Включая установленные плагины без записи в каталоге
            // (снятый с регистрации, нет карточки) — подберём по файлу.
            var catalogued = _all.Where(a => !a.IsUtil).ToList();
            // Utilities take no part in matching. catType maps a category slug to the Type of the
            // first item in it, for InstalledScanner.Match to look up.
            var catType = catalogued.GroupBy(a => a.Item.Category ?? "")
                .ToDictionary(g => g.Key, g => g.First().Type);
            var items = catalogued.Select(a => a.Item).ToList();
            var bySlug = catalogued.ToDictionary(a => a.Slug, StringComparer.OrdinalIgnoreCase);
            var unmatched = new List<InstalledPlugin>();

            var index = await Task.Run(() =>
            {
                var r = new Dictionary<string, InstalledPlugin>(StringComparer.OrdinalIgnoreCase);
                foreach (var p in installed)
                {
                    // Match priority is file hash or archive first (ByFile), then a saved record
                    // whose slug is still a catalog plugin, then InstalledScanner.Match. The first
                    // installed file per slug wins. Later files for the same slug are neither
                    // indexed nor listed as local.
                    var rec = _state.Installs.FirstOrDefault(x => string.Equals(x.PluginPath, p.Path, StringComparison.OrdinalIgnoreCase));
                    var item = ByFile(p, bySlug)?.Item
                        ?? ((rec == null || !bySlug.ContainsKey(rec.Slug))
                            ? InstalledScanner.Match(p, items, s => catType.TryGetValue(s ?? "", out var t) ? t : null)
                            : bySlug[rec.Slug].Item);
                    if (item == null) { unmatched.Add(p); continue; }
                    if (!r.ContainsKey(item.Slug)) r[item.Slug] = p;
                }
                return r;
            });
            foreach (var vm in _all)
            {
                index.TryGetValue(vm.Slug, out var fit);
                var rec = _state.Find(vm.Slug);
                // When an ini path is known, a saved record is dropped unless it points at the
                // same file found for that slug. A record for a removed or moved plugin then no
                // longer counts.
                if (rec != null && Tc.IniPath != null &&
                    (fit == null || !string.Equals(rec.PluginPath, fit.Path, StringComparison.OrdinalIgnoreCase)))
                    rec = null;
                // Only files with a hash are rechecked; otherwise the record found above is kept.
                if (fit?.Sha256 != null)
                    rec = CheckFile(vm, fit, rec);
                vm.Record = rec;
                vm.Installed = fit;
                vm.Download = _state.FindDownload(vm.Slug);
                vm.DownloadOnly = _settings.DownloadOnly;
            }

            // Unmatched files become local items. InstalledCount includes them, while UpdatesCount
            // counts catalog items only.
            _local = unmatched.Select(LocalItem).ToList();
            // Saved here because CheckFile may have added, replaced or removed install records.
            _state.Save();
            UpdatesCount = _all.Count(a => a.HasUpdate);
            InstalledCount = _all.Count(a => a.IsInstalled) + _local.Count;
            ApplyFilter();
        }

        /// <summary>
        /// Uses the catalog category of the same plugin type if one exists, else a synthetic one
        /// with an English name from TypeNames. The "local:" + path slug cannot collide with
        /// catalog slugs. File system plugins are named by IniName, others by DLL base name.
        /// </summary>
        PluginItemViewModel LocalItem(InstalledPlugin p)
        {
            var cat = _categories.FirstOrDefault(c => c.Type == p.Type) ?? new Category
            {
                Slug = p.Type, Type = p.Type, Name = new() { ["en"] = TypeNames[p.Type] },
            };
            var item = new CatalogItem
            {
                Slug = "local:" + p.Path,
                Kind = "local",
                Name = p.Type == "wfx" ? p.IniName : p.DllBaseName,
                Category = cat.Slug,
                Version = p.FileVersion,
            };
            bool is64 = Tc is { Found: true } t ? t.Is64 : Environment.Is64BitOperatingSystem;
            return new PluginItemViewModel(item, cat, is64, _lang)
            {
                Installed = p,
                NoCatalog = _catalogResult == null,
            };
        }

        // Установленный файл по отпечатку: сначала сверка с модулями
        // из каталога, потом с архивом, который скачивали ранее.
        PluginItemViewModel? ByFile(InstalledPlugin p, Dictionary<string, PluginItemViewModel> bySlug)
        {
            if (p.Sha256 == null)
                return null;

            var exact = bySlug.Values.FirstOrDefault(a => a.Package?.Dlls?.Any(d =>
                string.Equals(d.Sha256, p.Sha256, StringComparison.OrdinalIgnoreCase)) == true);
            if (exact != null)
                return exact;

            foreach (var d in _state.Downloads)
            {
                if (!bySlug.TryGetValue(d.Slug ?? "", out var vm) || vm.Type != p.Type)
                    continue;
                if (ArchiveHasFile(vm, p))
                    return vm;
            }
            return null;
        }

        /// <summary>
        /// Only an archive whose recorded version equals the current catalog version and which
        /// still exists can vouch for an installed file. The check itself is cached per archive
        /// path and file hash.
        /// </summary>
        bool ArchiveHasFile(PluginItemViewModel vm, InstalledPlugin p)
        {
            var d = _state.FindDownload(vm.Slug);
            if (d == null || d.Version != vm.Item.Version || !File.Exists(d.Path))
                return false;
            var key = d.Path + "|" + p.Sha256;
            if (!_archiveChecks.TryGetValue(key, out var same))
                _archiveChecks[key] = same = PackageInspector.SameAsInstalled(d.Path, p.EffectivePath, Tc);
            return same;
        }

        /// <summary>
        /// Outcomes: an up-to-date record is kept. A file matching the current package or archive
        /// gets a fresh record replacing all records for the slug. No record gives null, and a
        /// record without a hash adopts this file's hash. A record whose hash differs is deleted.
        /// Example: record hash A, installed hash B not in the package gives removal and null.
        /// </summary>
        InstallRecord? CheckFile(PluginItemViewModel vm, InstalledPlugin p, InstallRecord? rec)
        {
            var item = vm.Item;
            // Запись, сверенная с этим файлом и той же версией из каталога, остаётся.
            if (rec != null && EqualsIgnoreCase(rec.FileSha256, p.Sha256) && rec.Version == item.Version &&
                rec.ReleasedAt == item.ReleasedAt)
                return rec;
            if (vm.Package?.Dlls?.Any(d => EqualsIgnoreCase(d.Sha256, p.Sha256)) == true || ArchiveHasFile(vm, p))
            {
                var fresh = new InstallRecord
                {
                    Slug = vm.Slug, Version = item.Version, ReleasedAt = item.ReleasedAt,
                    InstalledAt = rec?.InstalledAt ?? DateTime.UtcNow.ToString("s") + "Z",
                    PluginPath = p.Path, FileSha256 = p.Sha256,
                };
                _state.Installs.RemoveAll(r => EqualsIgnoreCase(r.Slug, vm.Slug));
                _state.Installs.Add(fresh);
                return fresh;
            }
            if (rec == null)
                return null;
            if (rec.FileSha256 == null)
            {
                rec.FileSha256 = p.Sha256;
                return rec;
            }
            if (EqualsIgnoreCase(rec.FileSha256, p.Sha256))
                return rec;
            _state.Installs.Remove(rec);
            return null;
        }

        public void Refilter() => ApplyFilter();

        /// <summary>
        /// Only catalog items are updated; local items are left untouched.
        /// </summary>
        public void OnDownloadModeChanged()
        {
            foreach (var vm in _all)
                vm.DownloadOnly = _settings.DownloadOnly;
        }

        public void SaveState() => _state.Save();

        /// <summary>
        /// An empty setting gives null, so Downloader.SaveCopy picks its own folder. Environment
        /// variables such as %USERPROFILE% are expanded.
        /// </summary>
        string? DownloadFolder =>
            string.IsNullOrEmpty(_settings.DownloadDir) ? null : Environment.ExpandEnvironmentVariables(_settings.DownloadDir);

        /// <summary>
        /// Copies the temporary download and records it under the current catalog version, which
        /// ArchiveHasFile later requires. The caller still deletes the temporary file.
        /// </summary>
        string SaveDownload(PluginItemViewModel vm, string file)
        {
            var saved = Downloader.SaveCopy(file, DownloadFolder);
            _state.RecordDownload(new DownloadRecord
            {
                Slug = vm.Slug, Version = vm.Item.Version, ReleasedAt = vm.Item.ReleasedAt, Path = saved,
            });
            vm.Download = _state.FindDownload(vm.Slug);
            return saved;
        }

        // clicked — кнопка «Показать файл», открывается всегда.
        void Reveal(string file, bool clicked = false)
        {
            if (!clicked && _settings.AfterDownload == "none")
                return;
            if (_settings.AfterDownload == "tc" && ShowInTc(file))
                return;
            try { Process.Start("explorer.exe", $"/select,\"{file}\""); } catch { }
        }

        // Тотал, запущенный с повышенными правами, без прав администратора
        // не используем — тогда файл показывает проводник.
        bool ShowInTc(string file)
        {
            // Detection is repeated so the running and elevation state is current. A false result
            // makes Reveal fall back to Explorer.
            var tc = DetectTc();
            if (!tc.Found || string.IsNullOrEmpty(tc.ExePath) || !File.Exists(tc.ExePath))
                return false;
            if (tc.IsRunning && tc.RunningElevated &&
                !new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
                return false;
            try { Process.Start(tc.ExePath, $"/O /T /S /L=\"{file}\""); return true; }
            catch { return false; }
        }

        /// <summary>
        /// The pipeline runs in a fixed order: source list, hiding of unavailable items (utilities
        /// exempt), page filter, chip, search, sort, then Items rebuilt in one pass. On New, the
        /// 100 newest are taken before chip and search apply, so a category shows only its members
        /// among those 100.
        /// </summary>
        void ApplyFilter()
        {
            IEnumerable<PluginItemViewModel> q = CurrentPage == Page.Installed ? _all.Concat(_local) : _all;

            if (_settings.HideUnavailable)
                q = q.Where(a => a.State != PluginState.NotAvailable || a.IsUtil);

            switch (CurrentPage)
            {
                case Page.Updates:
                    q = q.Where(a => a.HasUpdate);
                    break;
                case Page.Installed:
                    q = q.Where(a => a.IsInstalled);
                    break;
                case Page.New:
                    q = q.Where(a => a.AddedAt != null).OrderByDescending(a => a.AddedAt).Take(100);
                    break;
            }

            if (SelectedCategory?.Recommended == true)
                q = q.Where(a => a.Item.IsRecommended);
            else if (SelectedCategory?.Slug != null)
                q = q.Where(a => a.Item.Category == SelectedCategory.Slug);

            string s = SearchText.Trim();
            // Case-insensitive substring match on name, slug or summary; the text is trimmed
            // first, so spaces alone do not filter.
            if (s.Length > 0)
                q = q.Where(a => a.Name.IndexOf(s, StringComparison.OrdinalIgnoreCase) >= 0
                              || a.Slug.IndexOf(s, StringComparison.OrdinalIgnoreCase) >= 0
                              || (a.Summary ?? "").IndexOf(s, StringComparison.OrdinalIgnoreCase) >= 0);

            // "downloads" treats missing counts as 0, and the default order treats missing release
            // dates as oldest. Both fall back to name, ignoring case.
            if (CanSort)
                q = Sort.Key switch
                {
                    "name" => q.OrderBy(a => a.Name, StringComparer.CurrentCultureIgnoreCase),
                    "downloads" => q.OrderByDescending(a => a.Item.Downloads ?? 0).ThenBy(a => a.Name, StringComparer.CurrentCultureIgnoreCase),
                    _ => q.OrderByDescending(a => a.ReleasedAt ?? DateTime.MinValue).ThenBy(a => a.Name, StringComparer.CurrentCultureIgnoreCase),
                };

            Items.Clear();
            foreach (var v in q)
                Items.Add(v);

            Raise(nameof(ShowCatalogError));
            // No empty text while items exist, or while a failed catalog left nothing loaded,
            // because the error panel shows then. Otherwise the text is chosen by page, with the
            // Recommended chip without search getting its own text.
            EmptyText = Items.Count > 0 || (_all.Count == 0 && CatalogError != null) ? null :
                CurrentPage == Page.Updates ? Strings.T("EmptyUpdates") :
                CurrentPage == Page.Installed ? Strings.T("EmptyInstalled") :
                SelectedCategory?.Recommended == true && SearchText.Trim().Length == 0 ? Strings.T("EmptyRecommended") : Strings.T("EmptySearch");
        }

        async Task LoadDetailsAsync(PluginItemViewModel vm)
        {
            // The flag is set before the request, so reselecting during loading does not start a
            // second one. The catch clears it so the next selection retries.
            if (vm.DetailsLoaded)
                return;
            vm.DetailsLoaded = true;

            if (vm.IsLocal)
            {
                vm.Description = Strings.F(vm.NoCatalog ? "LocalDetailsNoCatalog" : "LocalDetails", vm.Installed?.Path);
                return;
            }

            vm.Description = Strings.T("Loading");
            try
            {
                var d = await PluginDetailsService.GetAsync(vm.Slug, _lang);
                vm.Description = string.IsNullOrEmpty(d.Description) ? Strings.T("NoDescription") : d.Description;
                vm.WhatsNew = d.WhatsNew;
            }
            catch (Exception ex)
            {
                vm.DetailsLoaded = false;
                vm.Description = Strings.F("DescriptionError", ex.Message);
            }
        }

        /// <summary>
        /// Runs from the command, so it is async void. A click while an action runs only requests
        /// cancellation. InvalidateRequerySuggested makes buttons re-evaluate CanExecute at start
        /// and end.
        /// </summary>
        async void OnAction(PluginItemViewModel vm)
        {
            if (_running != null)
            {
                _cts?.Cancel();
                return;
            }
            _running = vm;
            _cts = new CancellationTokenSource();
            CommandManager.InvalidateRequerySuggested();
            try
            {
                await RunActionAsync(vm, _cts.Token);
            }
            finally
            {
                _running = null;
                _cts.Dispose();
                _cts = null;
                CommandManager.InvalidateRequerySuggested();
            }
        }

        async Task RunActionAsync(PluginItemViewModel vm, CancellationToken ct)
        {
            // An already installed item only opens its details; an item with no package opens its
            // web page.
            if (vm.State == PluginState.Installed)
            {
                Selected = vm;
                return;
            }
            if (vm.Package == null)
            {
                OpenUrl(vm.PageUrl);
                return;
            }

            // Utilities are always only downloaded. The missing-Tc check is skipped for packages
            // known not to be installable, since those only get saved.
            bool downloadOnly = _settings.DownloadOnly || vm.IsUtil;

            if (!downloadOnly && !Tc.Found && !vm.Package.KnownNotInstallable)
            {
                MessageBox.Show(Strings.T("TcNotFoundBox"), Strings.T("AppTitle"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            vm.IsBusy = true;
            vm.Progress = 0;
            vm.Status = Strings.T("Downloading");
            try
            {
                // Downloads to a temporary file checked against the package hash. Each early exit
                // below deletes it or saves a copy first.
                var file = await Downloader.DownloadAsync(vm.Package.Url, vm.Package.Sha256,
                    new Progress<double>(p => vm.Progress = p), ct);

                // Ссылка ведёт на страницу, а не на файл — открываем страницу.
                if (PackageInspector.DetectFormat(file) == "html")
                {
                    Downloader.DeleteTemp(file);
                    vm.Status = Strings.T("LinkIsPage");
                    OpenUrl(vm.PageUrl);
                    return;
                }

                // Label for status messages: the configured folder, or the localized name of the
                // default one.
                string savedSource = DownloadFolder ?? Strings.T("DownloadsFolder");

                if (downloadOnly)
                {
                    var saved = SaveDownload(vm, file);
                    Downloader.DeleteTemp(file);
                    vm.Status = Strings.F("SavedTo", savedSource);
                    Reveal(saved);
                    return;
                }

                var insp = PackageInspector.Inspect(file, Tc);
                if (!insp.Installable)
                {
                    var saved = SaveDownload(vm, file);
                    Downloader.DeleteTemp(file);
                    vm.Status = Strings.F("SavedManual", savedSource, insp.Problem);
                    Reveal(saved);
                    return;
                }

                // Настройки плагина сохраняем перед установкой и возвращаем после.
                SettingsGuard? guard = null;
                // Settings are protected only when updating an already installed plugin.
                // Preparation gets the new archive, the previous archive and the plugin directory.
                // If it fails, installation proceeds unprotected.
                if (vm.Installed != null && _settings.KeepPluginSettings)
                {
                    var prev = _state.FindDownload(vm.Slug);
                    try
                    {
                        guard = SettingsGuard.Prepare(file, prev?.Path,
                            Path.GetDirectoryName(vm.Installed.Path)!, vm.Slug, Tc);
                    }
                    catch { }
                }

                // A copy is kept for later archive matching even when installing; a failure here
                // does not stop installation.
                try { SaveDownload(vm, file); } catch { }

                // If the new archive holds the same file as the installed one, the installer is
                // skipped and only the record is rewritten.
                if (vm.Installed != null &&
                    PackageInspector.SameAsInstalled(file, vm.Installed.EffectivePath, Tc))
                {
                    RecordInstall(vm, vm.Installed.Path);
                    Downloader.DeleteTemp(file);
                    vm.Status = Strings.T("SameFile");
                    await RefreshInstalledAsync();
                    return;
                }

                vm.Status = Strings.T("ConfirmInTc");
                // Redetected just before launch, since Tc may have been started or closed since
                // loading.
                Tc = DetectTc();
                var started = TcInstaller.Start(Tc, file, out var how);
                if (started == TcInstaller.StartResult.Cancelled)
                {
                    Downloader.DeleteTemp(file);
                    vm.Status = Strings.T("Cancelled");
                    return;
                }
                if (started == TcInstaller.StartResult.Failed)
                {
                    Downloader.DeleteTemp(file);
                    vm.Status = Strings.F("TcContactFailed", how);
                    return;
                }

                List<string>? notRestored = null;
                TcInstaller.WaitResult result;
                string? pluginPath;
                try
                {
                    (result, pluginPath) = await TcInstaller.WaitForInstallAsync(Tc, insp.Inf!.File, TimeSpan.FromMinutes(5), ct);
                }
                finally
                {
                    // Настройки возвращаются и при прерванной установке.
                    if (guard != null && !guard.Empty)
                        notRestored = await Task.Run(() => guard.Restore());
                }
                if (result == TcInstaller.WaitResult.TcClosed)
                {
                    vm.Status = Strings.T("NotInstalledClosed");
                    return;
                }
                if (result == TcInstaller.WaitResult.TimedOut)
                {
                    vm.Status = Strings.T("NotInstalledTimeout");
                    return;
                }

                // The status is chosen after RecordInstall but before the refresh, from the item's
                // state at that point.
                RecordInstall(vm, pluginPath!);
                Downloader.DeleteTemp(file);
                vm.Status = Strings.T(vm.State == PluginState.UpdateAvailable ? "DoneUpdated" : "DoneInstalled");
                // Appends either the settings that could not be restored with the backup folder,
                // or the names of those kept.
                if (guard != null && !guard.Empty)
                    vm.Status += " " + (notRestored?.Count > 0
                        ? Strings.F("SettingsNotRestored", string.Join(", ", notRestored), guard.BackupDir!)
                        : Strings.F("SettingsKept", string.Join(", ", guard.Names)));
                await RefreshInstalledAsync();
            }
            catch (OperationCanceledException)
            {
                vm.Status = Strings.T("Cancelled");
            }
            catch (Exception ex)
            {
                vm.Status = Strings.F("Failed", ex.Message);
            }
            finally
            {
                vm.IsBusy = false;
                vm.Progress = 0;
            }
        }

        /// <summary>
        /// No file hash is stored here. On the next refresh CheckFile either builds a fresh record
        /// from a package match or fills in the hash.
        /// </summary>
        void RecordInstall(PluginItemViewModel vm, string pluginPath) => _state.Record(new InstallRecord
        {
            Slug = vm.Slug,
            Version = vm.Item.Version,
            ReleasedAt = vm.Item.ReleasedAt,
            InstalledAt = DateTime.UtcNow.ToString("s") + "Z",
            PluginPath = pluginPath,
        });

        public AppRelease? AppUpdate
        {
            get => _appUpdate;
            private set { if (Set(ref _appUpdate, value)) Raise(nameof(AppUpdateText)); }
        }
        public string? AppUpdateText => AppUpdate != null ? Strings.F("AppUpdateAvail", AppUpdate.Version) : null;

        public string? SelfUpdateStatus
        {
            get => _selfUpdateStatus;
            private set => Set(ref _selfUpdateStatus, value);
        }

        /// <summary>
        /// Downloads a copy of the new version, launches it and shuts this process down. A
        /// Win32Exception with native code 1223 gets the admin message instead of the generic
        /// failure.
        /// </summary>
        async Task SelfUpdateAsync()
        {
            var r = AppUpdate!;
            try
            {
                SelfUpdateStatus = Strings.T("Downloading");
                var copy = await SelfUpdater.PrepareAsync(r,
                    new Progress<double>(p => SelfUpdateStatus = Strings.F("DownloadingP", p)));
                SelfUpdateStatus = Strings.T("Restarting");
                SelfUpdater.Launch(copy);
                Application.Current.Shutdown();
            }
            catch (System.ComponentModel.Win32Exception e) when (e.NativeErrorCode == 1223)
            {
                SelfUpdateStatus = Strings.T("SelfUpdateAdmin");
            }
            catch (Exception ex)
            {
                SelfUpdateStatus = Strings.F("SelfUpdateFailed", ex.Message);
            }
        }

        /// <summary>
        /// Shell execution opens the URL with the default handler; any failure to start is ignored.
        /// </summary>
        static void OpenUrl(string? url)
        {
            try { Process.Start(new ProcessStartInfo(url!) { UseShellExecute = true }); }
            catch { }
        }
    }
}
