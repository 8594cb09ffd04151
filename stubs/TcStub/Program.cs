// Stand-in for TC (TOTALCMD64.EXE), a Windows program that can't run here. Started the way
// TcInstaller starts TC (`/O /S "archive.zip"`), it installs the plugin archive as TC does: reads
// pluginst.inf, unpacks the archive into plugins/<type>/<defaultdir or file name> under its own
// folder, registers the plugin file in the wincmd.ini beside it, then exits.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

static class Program
{
    static readonly Dictionary<string, string> Sections = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        ["wlx"] = "ListerPlugins", ["wcx"] = "PackerPlugins", ["wfx"] = "FileSystemPlugins", ["wdx"] = "ContentPlugins",
    };

    static int Main(string[] args)
    {
        // On Linux the archive's path starts with '/' like a switch, so the archive is the last
        // argument that names a file.
        var archive = args.LastOrDefault(File.Exists);
        if (archive == null) return 1;
        var tcDir = AppDomain.CurrentDomain.BaseDirectory;
        using (var zip = ZipFile.OpenRead(archive))
        {
            var infEntry = zip.Entries.FirstOrDefault(e => e.FullName.Equals("pluginst.inf", StringComparison.OrdinalIgnoreCase));
            if (infEntry == null) return 1;
            var inf = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            using (var r = new StreamReader(infEntry.Open()))
                for (string line; (line = r.ReadLine()) != null;)
                    if (line.IndexOf('=') > 0)
                        inf[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
            string Inf(string key) => inf.TryGetValue(key, out var v) ? v : "";
            var type = Inf("type").ToLowerInvariant();
            var file = Inf("file");
            var dirName = Inf("defaultdir").Length > 0 ? Inf("defaultdir") : Path.GetFileNameWithoutExtension(file);
            var rel = Path.Combine("plugins", type, dirName);
            foreach (var e in zip.Entries.Where(e => e.Name.Length > 0))
            {
                var dst = Path.Combine(tcDir, rel, e.FullName.Replace('\\', '/'));
                Directory.CreateDirectory(Path.GetDirectoryName(dst));
                e.ExtractToFile(dst, true);
            }

            var path = "%COMMANDER_PATH%" + Path.DirectorySeparatorChar + Path.Combine(rel, file);
            string key, value = path;
            var lines = File.Exists(Ini) ? File.ReadAllLines(Ini).ToList() : new List<string>();
            var section = Sections[type];
            if (type == "wcx")
            {
                key = Inf("defaultextension").Length > 0 ? Inf("defaultextension") : Path.GetFileNameWithoutExtension(file);
                value = "31," + path;
            }
            else if (type == "wfx")
                key = Inf("description").Length > 0 ? Inf("description") : Path.GetFileNameWithoutExtension(file);
            else
            {
                // The same file keeps its number; a new one gets the next free number.
                var numbered = Entries(lines, section).Where(kv => kv.Key.All(char.IsDigit)).ToList();
                key = numbered.FirstOrDefault(kv => kv.Value.Equals(path, StringComparison.OrdinalIgnoreCase)).Key
                    ?? (numbered.Count == 0 ? 0 : numbered.Max(kv => int.Parse(kv.Key)) + 1).ToString();
            }
            Set(lines, section, key, value);
            File.WriteAllLines(Ini, lines);
        }
        return 0;
    }

    static string Ini => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wincmd.ini");

    // the key=value lines of a section
    static IEnumerable<KeyValuePair<string, string>> Entries(List<string> lines, string section)
    {
        int i = lines.FindIndex(l => l.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase));
        for (i++; i > 0 && i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
            if (lines[i].IndexOf('=') > 0)
                yield return new KeyValuePair<string, string>(lines[i].Substring(0, lines[i].IndexOf('=')).Trim(), lines[i].Substring(lines[i].IndexOf('=') + 1).Trim());
    }

    // replaces the key's line in the section, else adds it at the section's end (the section too)
    static void Set(List<string> lines, string section, string key, string value)
    {
        int start = lines.FindIndex(l => l.Trim().Equals("[" + section + "]", StringComparison.OrdinalIgnoreCase));
        if (start < 0)
        {
            lines.Add("[" + section + "]");
            lines.Add(key + "=" + value);
            return;
        }
        int end = start + 1;
        for (; end < lines.Count && !lines[end].TrimStart().StartsWith("["); end++)
            if (lines[end].IndexOf('=') > 0 && lines[end].Substring(0, lines[end].IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
            {
                lines[end] = key + "=" + value;
                return;
            }
        while (end > start + 1 && lines[end - 1].Trim().Length == 0) end--;
        lines.Insert(end, key + "=" + value);
    }
}
