using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace TcPluginManager.Services
{
    /// <summary>Looks into a downloaded package the way TC's plugin install would.</summary>
    public static class PackageInspector
    {
        /// <summary>The [plugininstall] section of pluginst.inf.</summary>
        public class PluginInf
        {
            public string File { get; set; } = "";
            public string Type { get; set; } = "";
            public string DefaultDir { get; set; } = "";
        }

        /// <summary>Whether TC can install the package, and why not.</summary>
        public class Result
        {
            public bool Installable { get; set; }
            public string? Problem { get; set; }
            public PluginInf? Inf { get; set; }
        }

        /// <summary>"zip", "rar", "7z", "exe", "html" or "unknown", from the first bytes.</summary>
        public static string DetectFormat(string file)
        {
            var b = new byte[512];
            int n;
            using (var s = System.IO.File.OpenRead(file)) n = s.Read(b, 0, b.Length);
            bool At(params byte[] sig) => n >= sig.Length && sig.Select((x, i) => b[i] == x).All(x => x);
            if (At(0x50, 0x4B, 3, 4) || At(0x50, 0x4B, 5, 6)) return "zip";
            if (At(0x52, 0x61, 0x72, 0x21, 0x1A, 0x07)) return "rar";
            if (At(0x37, 0x7A, 0xBC, 0xAF, 0x27, 0x1C)) return "7z";
            if (At(0x4D, 0x5A)) return "exe";
            // A site answering with a page instead of the file: '<' after a BOM and white space
            // (zero bytes skipped too, for UTF-16).
            int p = At(0xEF, 0xBB, 0xBF) ? 3 : At(0xFF, 0xFE) || At(0xFE, 0xFF) ? 2 : 0;
            while (p < n && (b[p] == 0 || b[p] == ' ' || b[p] == '\t' || b[p] == '\r' || b[p] == '\n')) p++;
            return p < n && b[p] == '<' ? "html" : "unknown";
        }

        /// <summary>Checks that TC can install the package: a ZIP with pluginst.inf and the plugin file for TC's bitness.</summary>
        public static Result Inspect(string file, TcInfo tc)
        {
            var format = DetectFormat(file);
            if (format != "zip") return new Result { Problem = Strings.F("ProbFormat", format) };
            try
            {
                using (var zip = ZipFile.OpenRead(file))
                {
                    var inf = ReadInf(zip);
                    if (inf == null) return new Result { Problem = Strings.T("ProbNoInf") };
                    if (inf.File.Length == 0) return new Result { Problem = Strings.T("ProbNoFile"), Inf = inf };
                    if (Find(zip, PluginFile(inf, tc)) == null)
                        return new Result { Problem = Strings.T(tc.Is64 ? "ProbNo64" : "ProbNo32"), Inf = inf };
                    return new Result { Installable = true, Inf = inf };
                }
            }
            catch (Exception e) when (e is InvalidDataException || e is IOException)
            {
                return new Result { Problem = Strings.T("ProbDamaged") };
            }
        }

        /// <summary>
        /// The package's settings files (as SettingsGuard.IsSettingsFile tells them), keyed by their
        /// path relative to the plugin folder, since TC unpacks the archive there as it is.
        /// </summary>
        public static Dictionary<string, byte[]> SettingsFiles(string archive, TcInfo tc)
        {
            var files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            using (var zip = ZipFile.OpenRead(archive))
                foreach (var e in zip.Entries)
                {
                    var name = Norm(e.FullName);
                    if (!SettingsGuard.IsSettingsFile(name) || name.Equals("pluginst.inf", StringComparison.OrdinalIgnoreCase))
                        continue;
                    files[name.Replace('/', Path.DirectorySeparatorChar)] = ReadAll(e);
                }
            return files;
        }

        /// <summary>True when the archive's plugin file for TC's bitness has the bytes of installedPath.</summary>
        public static bool SameAsInstalled(string archive, string installedPath, TcInfo tc)
        {
            try
            {
                using (var zip = ZipFile.OpenRead(archive))
                {
                    var inf = ReadInf(zip);
                    var e = inf == null ? null : Find(zip, PluginFile(inf, tc));
                    return e != null && ReadAll(e).SequenceEqual(System.IO.File.ReadAllBytes(installedPath));
                }
            }
            catch
            {
                return false;
            }
        }

        // 64-bit TC loads the file with "64" appended, unless file= already names the 64-bit one.
        static string PluginFile(PluginInf inf, TcInfo tc) =>
            tc.Is64 && !inf.File.EndsWith("64", StringComparison.OrdinalIgnoreCase) ? inf.File + "64" : inf.File;

        static string Norm(string name) => name.Replace('\\', '/');

        static ZipArchiveEntry? Find(ZipArchive zip, string name) =>
            zip.Entries.FirstOrDefault(e => string.Equals(Norm(e.FullName), Norm(name), StringComparison.OrdinalIgnoreCase));

        static byte[] ReadAll(ZipArchiveEntry e)
        {
            using (var s = e.Open())
            using (var m = new MemoryStream())
            {
                s.CopyTo(m);
                return m.ToArray();
            }
        }

        // pluginst.inf at the root; null when there is none
        static PluginInf? ReadInf(ZipArchive zip)
        {
            var entry = Find(zip, "pluginst.inf");
            if (entry == null) return null;
            var inf = new PluginInf();
            bool inSection = false;
            using (var r = new StreamReader(entry.Open(), Encoding.Default))
                for (string? line; (line = r.ReadLine()) != null;)
                {
                    line = line.Trim();
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        inSection = line.Equals("[plugininstall]", StringComparison.OrdinalIgnoreCase);
                        continue;
                    }
                    int eq = line.IndexOf('=');
                    if (!inSection || eq <= 0) continue;
                    var value = line.Substring(eq + 1).Trim();
                    switch (line.Substring(0, eq).Trim().ToLowerInvariant())
                    {
                        case "file": inf.File = value; break;
                        case "type": inf.Type = value; break;
                        case "defaultdir": inf.DefaultDir = value; break;
                    }
                }
            return inf;
        }
    }
}
