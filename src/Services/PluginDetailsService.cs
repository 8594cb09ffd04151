using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TcPluginManager.Models;

namespace TcPluginManager.Services
{
    /// <summary>Fetches the texts of an entry's page from the current site.</summary>
    public static class PluginDetailsService
    {
        /// <summary>The description and what's new of slug in the catalogue language lang; failures throw.</summary>
        public static async Task<PluginDetails> GetAsync(string slug, string lang)
        {
            var url = SiteHost.Url("/tcpm/" + lang + "/" + Uri.EscapeDataString(slug) + ".json");
            using (var resp = await Http.Client.GetAsync(url).ConfigureAwait(false))
            {
                resp.EnsureSuccessStatusCode();
                var json = await resp.Content.ReadAsStringAsync().ConfigureAwait(false);
                return JsonConvert.DeserializeObject<PluginDetails>(json) ?? new PluginDetails();
            }
        }
    }
}
