using System;
using TcPluginManager.Models;

namespace TcPluginManager.ViewModels
{
    public class PluginItemViewModel : ObservableObject
    {
        public PluginItemViewModel(CatalogItem item, Category? category, bool is64, string lang) { Item = item; }
        public CatalogItem Item { get; }
        public string Slug => Item.Slug;
        public string Name => Item.Name;
        public string? Summary => null;
        public string? Type => null;
        public bool IsUtil => false;
        public bool IsLocal => false;
        public bool NoCatalog { get; set; }
        public DateTime? AddedAt => null;
        public DateTime? ReleasedAt => null;
        public Package? Package => null;
        public string? PageUrl => null;
        public bool HasPage => false;
        public InstalledPlugin? Installed { get; set; }
        public InstallRecord? Record { get; set; }
        public DownloadRecord? Download { get; set; }
        public string? DownloadedPath => null;
        public bool DownloadOnly { get; set; }
        public PluginState State => PluginState.NotInstalled;
        public bool HasUpdate => false;
        public bool IsInstalled => false;
        public bool IsBusy { get; set; }
        public double Progress { get; set; }
        public string? Status { get; set; }
        public string? Description { get; set; }
        public string? WhatsNew { get; set; }
        public bool DetailsLoaded { get; set; }
    }
}
