using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Input;
using TcPluginManager.Services;

namespace TcPluginManager.ViewModels
{
    /// <summary>An entry of a settings list: the value stored and the name shown.</summary>
    public class Choice : ObservableObject
    {
        readonly Func<string> _name;

        public Choice(string? value, Func<string> name)
        {
            Value = value;
            _name = name;
        }

        public string? Value { get; }
        public string Name => _name();

        /// <summary>Re-reads the name after a language or site change.</summary>
        public void Refresh() => Raise(nameof(Name));
    }

    /// <summary>
    /// The Settings page. Every change is saved at once; those that change where the catalogue or
    /// TC comes from reload through MainViewModel. The About page reads the site and version texts
    /// here too, since OnSiteChanged is where the current site becomes known.
    /// </summary>
    public class SettingsViewModel : ObservableObject
    {
        readonly MainViewModel _main;
        readonly AppSettings _settings;
        string _tcDirText;
        string _iniText;
        string? _tcDirError;
        string? _iniError;

        public SettingsViewModel(MainViewModel main, AppSettings settings)
        {
            _main = main;
            _settings = settings;
            _tcDirText = main.TcDirOverride ?? settings.TcDir ?? "";
            _iniText = settings.IniPath ?? "";

            Languages = new[] { new Choice(null, () => Strings.T("SameAsWindows")) }
                .Concat(Strings.Codes.Select(c => new Choice(c, () => NativeName(c)))).ToList();
            Servers = new List<Choice>
            {
                new(null, () => Strings.T("ServerAuto")),
                new(SiteHost.TotalcmdNet, () => "TOTALCMD.net"),
                new(SiteHost.WincmdRu, () => "WINCMD.ru"),
            };
            AfterDownloadOptions = new List<Choice>
            {
                new("explorer", () => Strings.T("AfterExplorer")),
                new("tc", () => Strings.T("AfterTc")),
                new("none", () => Strings.T("AfterNothing")),
            };

            // The dialogs live in methods of their own, so building this view model never loads
            // the WPF or WinForms types (tests run it under Mono).
            BrowseTcDirCommand = new RelayCommand(_ => BrowseTcDir(), _ => TcDirEditable);
            ResetTcDirCommand = new RelayCommand(_ => TcDir = "", _ => TcDirEditable);
            BrowseIniCommand = new RelayCommand(_ => BrowseIni());
            ResetIniCommand = new RelayCommand(_ => IniPath = "");
            ShowIniCommand = new RelayCommand(_ => ShowFile(_main.Tc?.IniPath), _ => _main.Tc?.IniPath != null);
            BrowseDownloadDirCommand = new RelayCommand(_ => BrowseDownloadDir());
            ResetDownloadDirCommand = new RelayCommand(_ => DownloadDir = "");
            OpenHomeCommand = new RelayCommand(_ => Open(SiteHost.Url("/")));

            Strings.Instance.LanguageChanged += Refresh;
        }

        public ICommand BrowseTcDirCommand { get; }
        public ICommand ResetTcDirCommand { get; }
        public ICommand BrowseIniCommand { get; }
        public ICommand ResetIniCommand { get; }
        public ICommand ShowIniCommand { get; }
        public ICommand BrowseDownloadDirCommand { get; }
        public ICommand ResetDownloadDirCommand { get; }
        /// <summary>Opens the current site's home page (About page).</summary>
        public ICommand OpenHomeCommand { get; }

        public IReadOnlyList<Choice> Languages { get; }
        public IReadOnlyList<Choice> Servers { get; }
        public IReadOnlyList<Choice> AfterDownloadOptions { get; }

        /// <summary>Called by MainViewModel after each TC detection.</summary>
        public void OnTcChanged() => Refresh();

        /// <summary>Called by MainViewModel once the catalogue named the site in use.</summary>
        public void OnSiteChanged() => Refresh();

        /// <summary>
        /// An empty property name tells WPF that every property changed, so all texts of the page
        /// are read again.
        /// </summary>
        void Refresh()
        {
            foreach (var c in Languages.Concat(Servers).Concat(AfterDownloadOptions))
                c.Refresh();
            Raise("");
        }

        /// <summary>The interface language; the choice reloads so that the catalogue follows it.</summary>
        public Choice Language
        {
            get => Languages.FirstOrDefault(c => c.Value == _settings.Language) ?? Languages[0];
            set
            {
                if (value == null || value.Value == _settings.Language)
                    return;
                _settings.Language = value.Value;
                _settings.Save();
                Raise(nameof(Language));
                _ = _main.LoadAsync();
            }
        }

        public Choice Server
        {
            get => Servers.FirstOrDefault(c => c.Value == _settings.Server) ?? Servers[0];
            set
            {
                if (value == null || value.Value == _settings.Server)
                    return;
                _settings.Server = value.Value;
                _settings.Save();
                Raise(nameof(Server));
                Raise(nameof(ServerAutoText));
                // Forced: a catalogue checked in the last hour would otherwise come back as it is.
                _ = _main.LoadAsync(force: true);
            }
        }

        /// <summary>The site the automatic choice ended on; shown only while the choice is automatic.</summary>
        public string? ServerAutoText => _settings.Server == null ? Strings.F("AutoX", SiteHost.DisplayName) : null;

        /// <summary>The TC folder field. An empty one detects TC again.</summary>
        public string TcDir
        {
            get => _tcDirText;
            set
            {
                if (!TcDirEditable)
                    return;
                Set(ref _tcDirText, value ?? "");
                var dir = _tcDirText.Trim();
                TcDirError = dir.Length == 0 ? null
                    : !Directory.Exists(dir) ? "ErrNoFolder"
                    : !File.Exists(Path.Combine(dir, "TOTALCMD64.EXE")) && !File.Exists(Path.Combine(dir, "TOTALCMD.EXE")) ? "ErrNoTcExe"
                    : null;
                if (TcDirError != null)
                    return;
                _settings.TcDir = dir.Length == 0 ? null : dir;
                _settings.Save();
                _ = _main.LoadAsync();
            }
        }

        /// <summary>The key of the folder's error, shown through TcDirErrorText.</summary>
        string? TcDirError
        {
            get => _tcDirError;
            set { _tcDirError = value; Raise(nameof(TcDirErrorText)); }
        }

        public string? TcDirErrorText => _tcDirError != null ? Strings.T(_tcDirError) : null;

        /// <summary>--tc-dir on the command line fixes the folder.</summary>
        public bool TcDirEditable => _main.TcDirOverride == null;
        public string? TcDirNote => TcDirEditable ? null : Strings.T("TcDirFromCmd");

        /// <summary>What automatic detection found; shown while the field is empty.</summary>
        public string? TcAutoText => !TcDirEditable || _tcDirText.Trim().Length > 0 || _main.Tc == null ? null
            : _main.Tc.Found ? Strings.F("AutoX", _main.Tc.InstallDir!) : Strings.T("AutoNotFound");

        /// <summary>The detected TC: running or not, its wincmd.ini, its plugins folder.</summary>
        public string? TcSummary
        {
            get
            {
                var tc = _main.Tc;
                if (tc == null)
                    return null;
                if (!tc.Found)
                    return Strings.T("TcNotFoundChoose");
                return Strings.T(!tc.IsRunning ? "NotRunning" : tc.RunningElevated ? "RunningAdmin" : "Running") + "\n" +
                    Strings.F("SummarySettings", tc.IniPath ?? Strings.T("NotFound")) + "\n" +
                    Strings.F("PluginsFolder", Path.Combine(tc.InstallDir!, "plugins"));
            }
        }

        /// <summary>The wincmd.ini field. An empty one lets detection find the ini.</summary>
        public string IniPath
        {
            get => _iniText;
            set
            {
                Set(ref _iniText, value ?? "");
                var path = _iniText.Trim();
                _iniError = path.Length > 0 && !File.Exists(path) ? "ErrNoFile" : null;
                Raise(nameof(IniErrorText));
                if (_iniError != null)
                    return;
                _settings.IniPath = path.Length == 0 ? null : path;
                _settings.Save();
                _ = _main.LoadAsync();
            }
        }

        public string? IniErrorText => _iniError != null ? Strings.T(_iniError) : null;

        public bool HideUnavailable
        {
            get => _settings.HideUnavailable;
            set
            {
                _settings.HideUnavailable = value;
                _settings.Save();
                Raise(nameof(HideUnavailable));
                _main.Refilter();
            }
        }

        public bool DownloadOnly
        {
            get => _settings.DownloadOnly;
            set
            {
                _settings.DownloadOnly = value;
                _settings.Save();
                Raise(nameof(DownloadOnly));
                Raise(nameof(InstallMode));
                _main.OnDownloadModeChanged();
            }
        }

        /// <summary>The other radio button of DownloadOnly.</summary>
        public bool InstallMode
        {
            get => !DownloadOnly;
            set => DownloadOnly = !value;
        }

        /// <summary>Where downloads are saved; empty means the user's Downloads folder.</summary>
        public string DownloadDir
        {
            get => _settings.DownloadDir ?? "";
            set
            {
                _settings.DownloadDir = string.IsNullOrWhiteSpace(value) ? null : value.Trim();
                _settings.Save();
                Raise(nameof(DownloadDir));
            }
        }

        public bool KeepPluginSettings
        {
            get => _settings.KeepPluginSettings;
            set
            {
                _settings.KeepPluginSettings = value;
                _settings.Save();
                Raise(nameof(KeepPluginSettings));
            }
        }

        public Choice AfterDownload
        {
            get => AfterDownloadOptions.FirstOrDefault(c => c.Value == _settings.AfterDownload) ?? AfterDownloadOptions[0];
            set
            {
                if (value?.Value == null)
                    return;
                _settings.AfterDownload = value.Value;
                _settings.Save();
                Raise(nameof(AfterDownload));
            }
        }

        /// <summary>The About page's link text and version.</summary>
        public string SiteName => SiteHost.DisplayName;
        public string OpenHomeText => Strings.F("OpenHome", SiteHost.DisplayName);
        public string VersionText => Strings.F("VersionX", SelfUpdater.Current.ToString(3));

        static string NativeName(string code)
        {
            var n = CultureInfo.GetCultureInfo(code).NativeName;
            return n.Length > 0 ? char.ToUpper(n[0], CultureInfo.GetCultureInfo(code)) + n.Substring(1) : code;
        }

        void BrowseTcDir()
        {
            using var d = new System.Windows.Forms.FolderBrowserDialog { Description = Strings.T("PickTcFolder"), SelectedPath = TcDir };
            if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                TcDir = d.SelectedPath;
        }

        void BrowseDownloadDir()
        {
            using var d = new System.Windows.Forms.FolderBrowserDialog { Description = Strings.T("PickDownload"), SelectedPath = DownloadDir };
            if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                DownloadDir = d.SelectedPath;
        }

        void BrowseIni()
        {
            var d = new Microsoft.Win32.OpenFileDialog { Title = Strings.T("PickIni"), Filter = Strings.T("IniFilter") };
            if (d.ShowDialog() == true)
                IniPath = d.FileName;
        }

        /// <summary>Selects the file in Explorer.</summary>
        static void ShowFile(string? file)
        {
            try { Process.Start("explorer.exe", $"/select,\"{file}\""); } catch { }
        }

        static void Open(string url)
        {
            try { Process.Start(new ProcessStartInfo(url) { UseShellExecute = true }); } catch { }
        }
    }
}
