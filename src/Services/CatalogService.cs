using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TcPluginManager.Models;

namespace TcPluginManager.Services
{
    /// <summary>Loads the plugin catalogue: from a given file, the site (either host), or the saved copy.</summary>
    public static class CatalogService
    {
        // A saved catalogue younger than this is used without asking the site.
        static readonly TimeSpan MaxAge = TimeSpan.FromHours(1);

        static string SavedPath => Path.Combine(AppPaths.DataDir, "catalog.json");

        /// <summary>
        /// The catalogue from overridePath when given (a missing or bad file throws); else the
        /// recent saved copy unless force; else from host, then the other host; else the saved
        /// copy as "cache". Throws when nothing can be had.
        /// </summary>
        public static async Task<CatalogResult> LoadAsync(string? overridePath, LocalState state, bool force, string host)
        {
            if (overridePath != null)
                return new CatalogResult { Catalog = Parse(File.ReadAllText(overridePath)), Source = overridePath };

            if (!force && state.CatalogChecked is { } c && DateTime.UtcNow - c < MaxAge && File.Exists(SavedPath))
            {
                try
                {
                    return new CatalogResult { Catalog = Parse(File.ReadAllText(SavedPath)), Checked = c, Host = state.CatalogHost };
                }
                catch { } // a damaged copy is fetched again
            }

            if (state.InstallId == null)
            {
                state.InstallId = Guid.NewGuid().ToString("N");
                state.Save();
            }

            Exception? error = null;
            foreach (var h in new[] { host, SiteHost.Other(host) })
            {
                try
                {
                    var url = SiteHost.Url(h, "/tcpm/catalog.json?v=" + SelfUpdater.Current + "&id=" + state.InstallId);
                    using (var resp = await Http.Client.GetAsync(url).ConfigureAwait(false))
                    {
                        resp.EnsureSuccessStatusCode();
                        var json = await resp.Content.ReadAsStringAsync().ConfigureAwait(false);
                        var catalog = Parse(json);
                        Directory.CreateDirectory(AppPaths.DataDir);
                        File.WriteAllText(SavedPath, json);
                        state.CatalogChecked = DateTime.UtcNow;
                        state.CatalogHost = h;
                        state.Save();
                        return new CatalogResult { Catalog = catalog, Checked = state.CatalogChecked, Host = h };
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }

            // Both sites failed: the saved copy, marked offline.
            if (File.Exists(SavedPath))
                return new CatalogResult
                {
                    Catalog = Parse(File.ReadAllText(SavedPath)),
                    Source = "cache",
                    Checked = state.CatalogChecked,
                    Host = state.CatalogHost,
                };
            throw new InvalidOperationException(error?.Message, error);
        }

        // A file that holds no JSON object ("null", empty) counts as bad.
        static Catalog Parse(string json) =>
            JsonConvert.DeserializeObject<Catalog>(json) ?? throw new JsonException("The catalog is empty.");
    }
}
