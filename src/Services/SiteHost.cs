using System;

namespace TcPluginManager.Services
{
    /// <summary>Which of the two co-hosted plugin sites (totalcmd.net / wincmd.ru) URLs point to — a user setting.</summary>
    public static class SiteHost
    {
        public const string TotalcmdNet = "totalcmd.net";
        public const string WincmdRu = "wincmd.ru";

        /// <summary>Current global host.</summary>
        public static string Current { get; set; } = TotalcmdNet;

        /// <summary>Display name of the current host.</summary>
        public static string DisplayName => Current == WincmdRu ? "WINCMD.ru" : "TOTALCMD.net";

        // path only — the host always comes from Current
        public static string Url(string path) { return Url(Current, path); }
        public static string Url(string host, string path) { return "https://" + host + path; }

        /// <summary>The setting if it names a known host, else the language default (ru → wincmd.ru, else totalcmd.net).</summary>
        public static string Preferred(string setting, string uiLang)
        {
            // The comparison is exact and case-sensitive. Any other value falls back to the
            // language.
            if (setting == TotalcmdNet || setting == WincmdRu) return setting;
            // Only the exact value "ru" selects wincmd.ru, so "ru-RU" gets totalcmd.net.
            return uiLang == "ru" ? WincmdRu : TotalcmdNet;
        }

        /// <summary>
        /// Any host other than wincmd.ru maps to wincmd.ru.
        /// </summary>
        public static string Other(string host) { return host == WincmdRu ? TotalcmdNet : WincmdRu; }

        /// <summary>URL to the other page — null if the URL does not point to one of the two sites.</summary>
        public static string OnOtherHost(string url)
        {
            Uri u;
            if (!Uri.TryCreate(url, UriKind.Absolute, out u)) return null;
            var h = u.Host.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? u.Host.Substring(4) : u.Host;
            if (!h.Equals(TotalcmdNet, StringComparison.OrdinalIgnoreCase) && !h.Equals(WincmdRu, StringComparison.OrdinalIgnoreCase)) return null;
            // UriBuilder with explicit -1 port: clears a potential :80/:443
            return new UriBuilder(u) { Host = Other(h.ToLowerInvariant()), Port = -1 }.Uri.ToString();
        }
    }
}
