using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using TcPluginManager.Models;

namespace TcPluginManager.Services
{
    /// <summary>Reads the plugins registered in wincmd.ini and matches them to catalogue entries.</summary>
    public static class InstalledScanner
    {
        // ini section → plugin type
        private static readonly Dictionary<string, string> Sections = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["ListerPlugins"] = "wlx",
            ["PackerPlugins"] = "wcx",
            ["FileSystemPlugins"] = "wfx",
            ["ContentPlugins"] = "wdx",
        };

        /// <summary>
        /// The existing plugin files registered in tc's ini, one per file; empty when TC or its
        /// ini is missing.
        /// </summary>
        public static List<InstalledPlugin> Scan(TcInfo? tc)
        {
            var result = new List<InstalledPlugin>();
            if (tc == null || !tc.Found || tc.IniPath == null)
                return result;

            string[] lines;
            try { lines = ReadLines(tc.IniPath); }
            catch { return result; } // an unreadable ini lists nothing, like a missing one

            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            string? type = null;
            foreach (var raw in lines)
            {
                var line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    Sections.TryGetValue(line.Substring(1, line.Length - 2).Trim(), out type);
                    continue;
                }
                int eq = line.IndexOf('=');
                if (type == null || eq <= 0 || line[0] == ';')
                    continue;
                var key = line.Substring(0, eq).Trim();
                var value = line.Substring(eq + 1).Trim();

                if (type == "wcx")
                {
                    // "flags,path"; the same packer is listed once per extension.
                    int comma = value.IndexOf(',');
                    if (comma > 0 && int.TryParse(value.Substring(0, comma).Trim(), out _))
                        value = value.Substring(comma + 1).Trim();
                }
                else if (type != "wfx" && !key.All(char.IsDigit))
                    continue; // "0_detect" and the like hold no path

                if (value.Length == 0)
                    continue;
                string path;
                try { path = Path.GetFullPath(TcEnvironment.ExpandTcPath(value, tc.InstallDir)); }
                catch { continue; }
                if (!seen.Add(path))
                    continue;

                var effective = tc.Is64 && File.Exists(path + "64") ? path + "64" : path;
                if (!File.Exists(effective))
                    continue;
                result.Add(new InstalledPlugin
                {
                    Path = path,
                    EffectivePath = effective,
                    Type = type,
                    IniName = type == "wfx" ? key : null,
                    DllBaseName = Path.GetFileNameWithoutExtension(path),
                    FileVersion = VersionOf(effective),
                });
            }
            return result;
        }

        /// <summary>
        /// The catalogue entry of the plugin's type that lists its file, else the one named like
        /// it (letters and digits, any case); null when none.
        /// </summary>
        public static CatalogItem? Match(InstalledPlugin plugin, List<CatalogItem> items, Func<string?, string?> typeOfCategory)
        {
            var ofType = items.Where(i => string.Equals(typeOfCategory(i.Category), plugin.Type, StringComparison.OrdinalIgnoreCase)).ToList();

            var file = Path.GetFileName(plugin.Path);
            var byDll = ofType.FirstOrDefault(i => i.Packages != null && i.Packages.Any(p => p.Dlls != null && p.Dlls.Any(d =>
                string.Equals(Path.GetFileName(d.Name), file, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileName(d.Name), file + "64", StringComparison.OrdinalIgnoreCase))));
            if (byDll != null)
                return byDll;

            var name = Normalize(plugin.Type == "wfx" ? plugin.IniName : plugin.DllBaseName);
            if (name.Length == 0)
                return null;
            return ofType.FirstOrDefault(i => Normalize(i.Slug) == name || Normalize(i.Name) == name);
        }

        // "Total-Commander_FTP" and "totalcommanderftp" compare equal.
        private static string Normalize(string? s) =>
            new string((s ?? "").Where(char.IsLetterOrDigit).Select(char.ToLowerInvariant).ToArray());

        // TC writes its ini in the ANSI code page, or in UTF-16/UTF-8 with a BOM.
        private static string[] ReadLines(string path)
        {
            var b = File.ReadAllBytes(path);
            Encoding enc = Encoding.Default;
            int skip = 0;
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) { enc = Encoding.UTF8; skip = 3; }
            else if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE) { enc = Encoding.Unicode; skip = 2; }
            else if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF) { enc = Encoding.BigEndianUnicode; skip = 2; }
            return enc.GetString(b, skip, b.Length - skip).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        }

        private static string? VersionOf(string file)
        {
            try
            {
                var v = FileVersionInfo.GetVersionInfo(file).FileVersion;
                return string.IsNullOrWhiteSpace(v) ? null : v;
            }
            catch { return null; }
        }
    }
}
