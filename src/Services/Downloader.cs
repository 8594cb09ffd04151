using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace TcPluginManager.Services
{
    /// <summary>Downloads packages into temporary files and keeps copies of them.</summary>
    public static class Downloader
    {
        /// <summary>
        /// Downloads into a fresh temporary folder, keeping the file name of the URL. Files on the
        /// plugin sites come from the current site first, then from the other one. A checksum that
        /// doesn't match, a failure or a cancel leaves no file behind.
        /// </summary>
        public static async Task<string> DownloadAsync(string url, string? sha256, IProgress<double>? progress, CancellationToken ct)
        {
            var dir = Path.Combine(Path.GetTempPath(), "tcpm-dl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var name = Path.GetFileName(Uri.UnescapeDataString(new Uri(url).AbsolutePath));
            var file = Path.Combine(dir, string.IsNullOrEmpty(name) ? "download" : name);
            try
            {
                using (var resp = await FetchAsync(url, ct))
                using (var src = await resp.Content.ReadAsStreamAsync())
                using (var dst = File.Create(file))
                {
                    var total = resp.Content.Headers.ContentLength;
                    var buf = new byte[81920];
                    long done = 0;
                    int n;
                    while ((n = await src.ReadAsync(buf, 0, buf.Length, ct)) > 0)
                    {
                        await dst.WriteAsync(buf, 0, n, ct);
                        done += n;
                        if (total > 0) progress?.Report((double)done / total.Value);
                    }
                }
                if (!string.IsNullOrEmpty(sha256) && !string.Equals(Sha256Of(file), sha256, StringComparison.OrdinalIgnoreCase))
                    throw new InvalidDataException(Strings.T("ChecksumMismatch"));
                return file;
            }
            catch
            {
                DeleteTemp(file);
                throw;
            }
        }

        // The sites mirror each other, so a site URL is asked of the current site first.
        static async Task<HttpResponseMessage> FetchAsync(string url, CancellationToken ct)
        {
            var other = SiteHost.OnOtherHost(url);
            if (other == null) return (await GetAsync(url, ct)).EnsureSuccessStatusCode();
            var host = new Uri(url).Host;
            if (host.StartsWith("www.", StringComparison.OrdinalIgnoreCase)) host = host.Substring(4);
            bool onCurrent = string.Equals(host, SiteHost.Current, StringComparison.OrdinalIgnoreCase);
            var first = onCurrent ? url : other;
            try
            {
                var resp = await GetAsync(first, ct);
                if (resp.IsSuccessStatusCode) return resp;
                resp.Dispose();
            }
            catch (Exception) when (!ct.IsCancellationRequested) { }
            return (await GetAsync(onCurrent ? other : url, ct)).EnsureSuccessStatusCode();
        }

        static Task<HttpResponseMessage> GetAsync(string url, CancellationToken ct) =>
            Http.Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, ct);

        /// <summary>The file's SHA-256 as hex.</summary>
        internal static string Sha256Of(string file)
        {
            using (var sha = SHA256.Create())
            using (var s = File.OpenRead(file))
                return BitConverter.ToString(sha.ComputeHash(s)).Replace("-", "").ToLowerInvariant();
        }

        /// <summary>Removes a temporary download and its folder; never throws.</summary>
        public static void DeleteTemp(string file)
        {
            try
            {
                if (File.Exists(file)) File.Delete(file);
                var dir = Path.GetDirectoryName(file);
                // Not recursive, so a folder that holds anything else is left alone.
                if (dir != null && Directory.Exists(dir)) Directory.Delete(dir);
            }
            catch { }
        }

        /// <summary>Copies the file into folder (or the user's Downloads folder), overwriting; returns the copy's path.</summary>
        public static string SaveCopy(string file, string? folder)
        {
            var dir = folder ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
            Directory.CreateDirectory(dir);
            var saved = Path.Combine(dir, Path.GetFileName(file));
            File.Copy(file, saved, true);
            return saved;
        }
    }
}
