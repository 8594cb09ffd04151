using System;
using System.Collections.Generic;
using System.Linq;
using TcPluginManager.Models;

namespace TcPluginManager.Services
{
    /// <summary>What the program remembers between runs, saved as state.json in the data folder.</summary>
    public class LocalState
    {
        public List<FileFingerprint> Files { get; set; } = new List<FileFingerprint>();
        public List<InstallRecord> Installs { get; set; } = new List<InstallRecord>();
        public List<DownloadRecord> Downloads { get; set; } = new List<DownloadRecord>();
        /// <summary>The random install id sent with the catalogue request; made once.</summary>
        public string? InstallId { get; set; }
        /// <summary>UTC time of the last successful catalogue check, and the site that answered.</summary>
        public DateTime? CatalogChecked { get; set; }
        public string? CatalogHost { get; set; }

        public static LocalState Load() => JsonFile.Load<LocalState>("state.json");

        public void Save() => JsonFile.Save("state.json", this);

        public InstallRecord? Find(string slug) =>
            Installs.FirstOrDefault(r => string.Equals(r.Slug, slug, StringComparison.OrdinalIgnoreCase));

        public DownloadRecord? FindDownload(string slug) =>
            Downloads.FirstOrDefault(r => string.Equals(r.Slug, slug, StringComparison.OrdinalIgnoreCase));

        /// <summary>Replaces the slug's install records.</summary>
        public void Record(InstallRecord rec)
        {
            Installs.RemoveAll(r => string.Equals(r.Slug, rec.Slug, StringComparison.OrdinalIgnoreCase));
            Installs.Add(rec);
        }

        /// <summary>Replaces the slug's download.</summary>
        public void RecordDownload(DownloadRecord rec)
        {
            Downloads.RemoveAll(r => string.Equals(r.Slug, rec.Slug, StringComparison.OrdinalIgnoreCase));
            Downloads.Add(rec);
        }
    }
}
