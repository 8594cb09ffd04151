namespace TcPluginManager.ViewModels
{
    /// <summary>The pages of the main window; NavigateCommand takes these names.</summary>
    public enum Page
    {
        Discover,
        Updates,
        New,
        Installed,
        Settings,
        About,
    }

    public enum PluginState
    {
        NotInstalled,
        Installed,
        UpdateAvailable,
        NotAvailable,
    }

    /// <summary>A category chip: All (no slug), Recommended, or one category.</summary>
    public class CategoryFilter
    {
        public string? Slug { get; set; }
        public string Name { get; set; } = "";
        public bool Recommended { get; set; }
    }

    /// <summary>A sort order; its name follows the interface language.</summary>
    public class SortOption : ObservableObject
    {
        public string Key { get; set; } = "";
        public string NameKey { get; set; } = "";
        public string Name => Services.Strings.T(NameKey);

        /// <summary>Re-reads the name after a language change.</summary>
        public void Refresh() => Raise(nameof(Name));
    }
}
