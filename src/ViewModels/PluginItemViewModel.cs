using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TcPluginManager.Models;
using TcPluginManager.Services;

namespace TcPluginManager.ViewModels
{
    /// <summary>
    /// One catalogue entry (or a registered file the catalogue lacks) as a tile and in the details
    /// panel: its installed file, install record and saved download, the state they give, and the
    /// texts shown for it. Uses no WPF types, so tests run it under Mono.
    /// </summary>
    public class PluginItemViewModel : ObservableObject
    {
        readonly bool _is64;
        InstalledPlugin? _installed;
        InstallRecord? _record;
        DownloadRecord? _download;
        bool _downloadOnly;
        bool _isBusy;
        double _progress;
        string? _status;
        string? _description;
        string? _whatsNew;
        bool _detailsLoaded;

        public PluginItemViewModel(CatalogItem item, Category? category, bool is64, string lang)
        {
            Item = item;
            _is64 = is64;
            Summary = Loc.Get(item.Summary, lang) is { Length: > 0 } s ? s : null;
            Type = category?.Type;
            AddedAt = ParseDate(item.AddedAt);
            ReleasedAt = ParseDate(item.ReleasedAt);
            string arch = is64 ? "64" : "32";
            Package = item.Packages?.FirstOrDefault(p => p.Arch is null or "both" || p.Arch == arch);

            // Items are rebuilt on every load, so a strong handler on the global Strings would keep
            // each old generation alive; the weak one drops itself once its item is gone.
            var weak = new WeakReference<PluginItemViewModel>(this);
            Action? h = null;
            h = () =>
            {
                if (weak.TryGetTarget(out var vm))
                    vm.RaiseTexts();
                else
                    Strings.Instance.LanguageChanged -= h;
            };
            Strings.Instance.LanguageChanged += h;
        }

        /// <summary>The catalogue entry.</summary>
        public CatalogItem Item { get; }
        public string Slug => Item.Slug;
        public string Name => Item.Name;
        /// <summary>The summary in the catalogue language; null when there is none.</summary>
        public string? Summary { get; }
        /// <summary>The plugin type of the entry's category (wlx, wcx, wfx, wdx).</summary>
        public string? Type { get; }
        public bool IsUtil => Item.Kind == "util";
        /// <summary>A registered file that no catalogue entry matches.</summary>
        public bool IsLocal => Item.Kind == "local";
        /// <summary>Set on a local item when the catalogue couldn't be loaded at all.</summary>
        public bool NoCatalog { get; set; }
        public DateTime? AddedAt { get; }
        public DateTime? ReleasedAt { get; }
        /// <summary>The first package that serves this bitness; null when none does.</summary>
        public Package? Package { get; }

        /// <summary>
        /// The entry's page on the site in use: a link to the other of the two sites is turned to
        /// the current one, other links stay as they are.
        /// </summary>
        public string? PageUrl
        {
            get
            {
                if (IsLocal || string.IsNullOrEmpty(Item.PageUrl))
                    return null;
                var other = SiteHost.OnOtherHost(Item.PageUrl!);
                return other != null && string.Equals(new Uri(other).Host, SiteHost.Current, StringComparison.OrdinalIgnoreCase)
                    ? other : Item.PageUrl;
            }
        }

        public bool HasPage => PageUrl != null;

        public InstalledPlugin? Installed
        {
            get => _installed;
            set { if (Set(ref _installed, value)) RaiseDerived(); }
        }

        public InstallRecord? Record
        {
            get => _record;
            set { if (Set(ref _record, value)) RaiseDerived(); }
        }

        public DownloadRecord? Download
        {
            get => _download;
            set { if (Set(ref _download, value)) RaiseDerived(); }
        }

        /// <summary>The saved archive, when its file still exists.</summary>
        public string? DownloadedPath => Download is { } d && File.Exists(d.Path) ? d.Path : null;

        /// <summary>The download-only setting; only the button text depends on it.</summary>
        public bool DownloadOnly
        {
            get => _downloadOnly;
            set { if (Set(ref _downloadOnly, value)) RaiseDerived(); }
        }

        public PluginState State
        {
            get
            {
                if (IsLocal)
                    return PluginState.Installed;
                if (Installed != null)
                    return Record != null && Record.Version == Item.Version && Record.ReleasedAt == Item.ReleasedAt
                        ? PluginState.Installed : PluginState.UpdateAvailable;
                return Item.Packages?.Count > 0 && Package == null ? PluginState.NotAvailable : PluginState.NotInstalled;
            }
        }

        public bool HasUpdate => State == PluginState.UpdateAvailable;
        public bool IsInstalled => Installed != null;

        public bool IsBusy
        {
            get => _isBusy;
            set { if (Set(ref _isBusy, value)) Raise(nameof(ButtonText)); }
        }

        /// <summary>0…1 while a download runs.</summary>
        public double Progress
        {
            get => _progress;
            set => Set(ref _progress, value);
        }

        /// <summary>The last action's progress or outcome.</summary>
        public string? Status
        {
            get => _status;
            set => Set(ref _status, value);
        }

        public string? Description
        {
            get => _description;
            set => Set(ref _description, value);
        }

        public string? WhatsNew
        {
            get => _whatsNew;
            set => Set(ref _whatsNew, value);
        }

        /// <summary>Set once the details were fetched (or are being fetched).</summary>
        public bool DetailsLoaded
        {
            get => _detailsLoaded;
            set => Set(ref _detailsLoaded, value);
        }

        /// <summary>The version of the installed file: the recorded one, else the file's own.</summary>
        string? InstalledVersion => Record?.Version ?? Installed?.FileVersion;

        /// <summary>The text of the tile's button; it follows RunActionAsync's choice.</summary>
        public string ButtonText => Strings.T(
            IsBusy ? "BtnCancel" :
            State == PluginState.Installed ? "BtnInstalled" :
            State == PluginState.UpdateAvailable ? "BtnUpdate" :
            Package == null ? "BtnOpenOnSite" :
            IsUtil || DownloadOnly ? "BtnDownload" : "BtnInstall");

        /// <summary>The tile's state line; null when there is nothing to say.</summary>
        public string? StateText
        {
            get
            {
                if (IsLocal)
                    return Strings.T(NoCatalog ? "RegisteredInTc" : "NotInCatalog");
                switch (State)
                {
                    case PluginState.UpdateAvailable:
                        return Strings.F("StateUpdate", InstalledVersion ?? "");
                    case PluginState.Installed:
                        return InstalledVersion is { } v ? Strings.F("StateInstalledV", v) : Strings.T("StateInstalled");
                    case PluginState.NotAvailable:
                        return Strings.T(_is64 ? "NotAvail64" : "NotAvail32");
                }
                return DownloadedPath != null
                    ? Strings.F(IsUtil ? "DownloadedUtil" : "DownloadedNotInstalled", Download!.Version ?? "")
                    : null;
            }
        }

        /// <summary>The details panel's facts, one per line: version and author, date, installed version, licence.</summary>
        public string DetailsText
        {
            get
            {
                var lines = new List<string>();
                if (Item.Version != null || Item.Author != null)
                    lines.Add((Item.Version != null ? Strings.T("DetVersion") + ": " + Item.Version : "") +
                        (Item.Author != null ? Strings.F("ByAuthor", Item.Author) : ""));
                if (ReleasedAt is { } r)
                    lines.Add(Strings.T("DetUpdated") + ": " + r.ToString("d", Strings.Instance.Culture));
                if (Installed != null)
                    lines.Add(Strings.T("DetInstalled") + (InstalledVersion is { } v ? ": " + v : ""));
                if (!string.IsNullOrEmpty(Item.License))
                    lines.Add(Strings.T("DetLicense") + ": " + Item.License);
                return string.Join("\n", lines);
            }
        }

        void RaiseDerived()
        {
            Raise(nameof(State));
            Raise(nameof(HasUpdate));
            Raise(nameof(IsInstalled));
            Raise(nameof(DownloadedPath));
            RaiseTexts();
        }

        void RaiseTexts()
        {
            Raise(nameof(ButtonText));
            Raise(nameof(StateText));
            Raise(nameof(DetailsText));
        }

        static DateTime? ParseDate(string? s) =>
            DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d) ? d : null;
    }
}
