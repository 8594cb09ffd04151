using System;
using System.Collections.Generic;

namespace TcPluginManager.Models
{
    /// <summary>The plugin catalogue as the site serves it.</summary>
    public class Catalog
    {
        public AppRelease? App { get; set; }
        public List<Category>? Categories { get; set; }
        public List<CatalogItem>? Items { get; set; }
    }

    /// <summary>A plugin category; Type is the plugin type of its entries (wlx, wcx, wfx, wdx).</summary>
    public class Category
    {
        public string Slug { get; set; } = "";
        public string? Type { get; set; }
        /// <summary>Language code → name.</summary>
        public Dictionary<string, string>? Name { get; set; }
        public int SortOrder { get; set; }
    }

    /// <summary>One catalogue entry. Dates are ISO 8601 text, compared as given.</summary>
    public class CatalogItem
    {
        public string Slug { get; set; } = "";
        /// <summary>null or "plugin", "util"; "local" for an installed file the catalogue lacks.</summary>
        public string? Kind { get; set; }
        public string Name { get; set; } = "";
        /// <summary>Language code → summary.</summary>
        public Dictionary<string, string>? Summary { get; set; }
        public string? Category { get; set; }
        public string? Version { get; set; }
        public string? ReleasedAt { get; set; }
        public string? AddedAt { get; set; }
        /// <summary>null or "all" for everyone, else the one catalogue language ("en", "ru") that sees it.</summary>
        public string? Visibility { get; set; }
        public int? Downloads { get; set; }
        public bool IsRecommended { get; set; }
        public string? PageUrl { get; set; }
        public string? Author { get; set; }
        public string? License { get; set; }
        public List<Package>? Packages { get; set; }
    }

    /// <summary>A downloadable archive of an entry.</summary>
    public class Package
    {
        public string Url { get; set; } = "";
        public string? Sha256 { get; set; }
        /// <summary>"32", "64" or "both" (also when missing).</summary>
        public string? Arch { get; set; }
        /// <summary>The plugin files in the archive.</summary>
        public List<PackageDll>? Dlls { get; set; }
        /// <summary>Set when the archive is known not to install through TC.</summary>
        public bool KnownNotInstallable { get; set; }
    }

    public class PackageDll
    {
        public string Name { get; set; } = "";
        public string? Sha256 { get; set; }
    }

    /// <summary>The newest release of this program, as the catalogue announces it.</summary>
    public class AppRelease
    {
        public string Version { get; set; } = "";
        public string Url { get; set; } = "";
        public string? Sha256 { get; set; }
        public string? PageUrl { get; set; }
    }

    /// <summary>A loaded catalogue and where it came from.</summary>
    public class CatalogResult
    {
        public Catalog Catalog { get; set; } = new Catalog();
        /// <summary>"online", "cache", or the path of a catalogue file.</summary>
        public string Source { get; set; } = "online";
        /// <summary>UTC time of the last successful check; null for a file.</summary>
        public DateTime? Checked { get; set; }
        public string? Host { get; set; }
    }

    /// <summary>The texts of an entry's page on the site.</summary>
    public class PluginDetails
    {
        public string? Description { get; set; }
        public string? WhatsNew { get; set; }
    }

    /// <summary>Picks a text from a language map.</summary>
    public static class Loc
    {
        /// <summary>The text in lang, else English, else any, else "".</summary>
        public static string Get(Dictionary<string, string>? map, string lang)
        {
            if (map == null || map.Count == 0)
                return "";
            if (map.TryGetValue(lang, out var t) || map.TryGetValue("en", out t))
                return t;
            foreach (var v in map.Values)
                return v;
            return "";
        }
    }
}
