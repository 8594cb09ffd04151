/*
 * Preserves a plugin's user-edited settings files across an update of its package. Prepare runs
 * while the old files are still installed. It compares each settings file the new package ships
 * with the installed copy and with the old package's copy, keeps only files the user changed, and
 * writes them under a timestamped backup folder. Restore is then called on the same instance once
 * the new version is in place. It writes each kept file back, merges new keys into .ini files,
 * puts the new default beside it as *.new, and falls back to an elevated run of this program for
 * files it is not allowed to write.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace TcPluginManager.Services
{
    /// <summary>
    /// Keeps the settings files of plugins across an update. We snapshot the user-modified
    /// copies (vs. the package default) BEFORE removal, restore them after the new version is
    /// installed, and merge new default keys into .ini files. The new package's default always
    /// lands in a neighbouring *.new when the user's copy is restored.
    /// </summary>
    public class SettingsGuard
    {
        /// <summary>
        /// Extension list used by IsSettingsFile; the lookup ignores case, so "Plugin.INI" matches
        /// ".ini".
        /// </summary>
        private static readonly string[] Extensions = { ".ini", ".cfg", ".conf", ".config", ".xml", ".json" };

        public static bool IsSettingsFile(string name)
        {
            // A null name becomes empty, whose extension is empty and never matches.
            return Extensions.Contains(Path.GetExtension(name ?? ""), StringComparer.OrdinalIgnoreCase);
        }

        public string BackupDir { get; }

        /// <summary>
        /// True when Prepare kept no user-modified file, so Restore has nothing to write.
        /// </summary>
        public bool Empty => _kept.Count == 0;
        public IEnumerable<string> Names => _kept.Select(k => k.Rel);

        /// <summary>
        /// Filled only by Prepare; Restore reads it but never changes it.
        /// </summary>
        private readonly List<Kept> _kept = new List<Kept>();
        private readonly string _dir;

        private SettingsGuard(string dir, string backupDir) { _dir = dir; BackupDir = backupDir; }

        /// <summary>Snapshot the user-modified settings of the installed plugin into a backup dir.</summary>
        public static SettingsGuard Prepare(string newArchive, string oldArchive, string pluginDir, string slug, TcInfo tc)
        {
            // The backup folder is named by slug and local time in yyyyMMdd-HHmmss form, so two
            // calls for one slug in the same second share a folder; it is created only when a kept
            // file is written below.
            var guard = new SettingsGuard(pluginDir,
                Path.Combine(AppPaths.DataDir, "SettingsBackup", slug, DateTime.Now.ToString("yyyyMMdd-HHmmss")));

            if (string.IsNullOrEmpty(pluginDir) || !Directory.Exists(pluginDir)) return guard;
            var newDef = PackageInspector.SettingsFiles(newArchive, tc);
            if (newDef.Count == 0) return guard;
            // The old package is optional; without it, only the new default can rule out an
            // unchanged file.
            var oldDef = oldArchive != null && File.Exists(oldArchive)
                ? PackageInspector.SettingsFiles(oldArchive, tc) : null;
            foreach (var kv in newDef)
            {
                // Each relative key is later combined with the plugin folder, the backup folder
                // and the restore staging folder, so it must resolve inside all three; a rooted
                // key or one like "..\x.ini" is skipped.
                if (!IsUnder(pluginDir, kv.Key) || !IsUnder(guard.BackupDir, kv.Key)
                    || !IsUnder(Path.Combine(guard.BackupDir, "restore"), kv.Key)) continue;
                var cur = Path.Combine(pluginDir, kv.Key);
                if (!File.Exists(cur)) continue;               // didn't exist locally → restore won't recreate it
                byte[] user;
                // An unreadable file is skipped rather than failing the update.
                try { user = File.ReadAllBytes(cur); } catch { continue; }
                if (user.SequenceEqual(kv.Value)) continue;    // unchanged from the package default
                byte[] oldBytes = null;
                // oldBytes stays null when the old package lacks this file, which MergeIni treats
                // as an old default with no keys.
                if (oldDef != null && oldDef.TryGetValue(kv.Key, out oldBytes) && user.SequenceEqual(oldBytes))
                    continue;                                  // identical to what the previous package shipped
                // A file is kept only if it differs from both defaults; the new default is stored
                // for the *.new copy and the INI merge.
                guard._kept.Add(new Kept { Rel = kv.Key, User = user, OldDefault = oldBytes, NewDefault = kv.Value });
            }
            foreach (var k in guard._kept)
            {
                var bp = Path.Combine(guard.BackupDir, k.Rel);
                Directory.CreateDirectory(Path.GetDirectoryName(bp));
                // Unlike the read above, a write failure here is not caught and ends Prepare with
                // an exception.
                File.WriteAllBytes(bp, k.User);
            }
            return guard;
        }

        // true if the relative path resolves to a location inside baseDir
        private static bool IsUnder(string baseDir, string rel)
        {
            // Rooted paths are rejected first because Path.Combine would let a rooted rel replace
            // baseDir entirely.
            if (string.IsNullOrEmpty(rel) || Path.IsPathRooted(rel)) return false;
            // The appended separator stops a sibling such as "Plugin2" from matching base
            // "Plugin".
            var root = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(Path.Combine(baseDir, rel));
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Put the preserved files back (with relative paths). Returns the paths that could NOT be restored.</summary>
        public List<string> Restore()
        {
            var failed = new List<string>();
            // files blocked by a permission error are copied in one elevated batch, after the loop
            var elevated = new List<(Kept k, string rel, byte[] data)>();
            foreach (var k in _kept)
            {
                var cur = Path.Combine(_dir, k.Rel);
                try
                {
                    byte[] nowCur = File.Exists(cur) ? File.ReadAllBytes(cur) : null;
                    // If the new install already holds the user's bytes, neither the file nor its
                    // *.new is written.
                    if (nowCur != null && nowCur.SequenceEqual(k.User))
                        continue; // already identical to the user's copy
                    // .ini keeps the user's values, but also gets any NEW plugin options added in this version
                    byte[] toWrite = string.Equals(Path.GetExtension(k.Rel), ".ini", StringComparison.OrdinalIgnoreCase)
                        ? MergeIni(k.User, k.OldDefault, k.NewDefault) : k.User;
                    // Writes the merged or user copy under the original name, then the new default
                    // as name.new; each write is tried on its own so one can succeed while the
                    // other is queued.
                    foreach (var (target, data) in new[] { (k.Rel, toWrite), (k.Rel + ".new", k.NewDefault) })
                    {
                        // Only access-denied errors are queued for elevation; any other exception
                        // reaches the outer catch and marks the file failed.
                        try { File.WriteAllBytes(Path.Combine(_dir, target), data); }
                        catch (UnauthorizedAccessException) { elevated.Add((k, target, data)); }
                    }
                }
                catch { failed.Add(k.Rel); }
            }

            if (elevated.Count > 0)
            {
                string restoreDir = Path.Combine(BackupDir, "restore");
                bool copied;
                try
                {
                    foreach (var e in elevated)
                    {
                        // Staged files mirror their target's relative path, so one tree copy of
                        // restoreDir puts each in place.
                        string restoreTmp = Path.Combine(restoreDir, e.rel);
                        Directory.CreateDirectory(Path.GetDirectoryName(restoreTmp));
                        File.WriteAllBytes(restoreTmp, e.data);
                    }
                    copied = CopyElevated(restoreDir, _dir);
                }
                catch { copied = false; }
                // On any staging or elevation failure every queued file is reported; a file queued
                // for both its main copy and *.new appears twice until the Distinct below.
                if (!copied) failed.AddRange(elevated.Select(e => e.k.Rel));
            }
            return failed.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        }

        // runs this program elevated in its --copy-files mode to copy the staged files into place
        private static bool CopyElevated(string from, string to)
        {
            try
            {
                // Trailing backslashes are trimmed because a backslash before the closing quote
                // would escape it in Windows argument parsing.
                var psi = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName,
                    "--copy-files \"" + from.TrimEnd('\\') + "\" \"" + to.TrimEnd('\\') + "\"");
                psi.UseShellExecute = true;
                // With shell execute, the runas verb asks for elevation; if the user declines,
                // Process.Start throws and the catch returns false.
                psi.Verb = "runas";
                using (var p = Process.Start(psi))
                {
                    // Waits at most 60 seconds; a timeout counts as failure even though the child
                    // may still be copying.
                    if (p == null || !p.WaitForExit(60000)) return false;
                    return p.ExitCode == 0;
                }
            }
            catch { return false; }
        }

        // Copies a directory tree, overwriting existing files. Returns 0 on success, 1 on any failure.
        public static int CopyTree(string from, string to)
        {
            try
            {
                var files = Directory.GetFiles(from, "*", SearchOption.AllDirectories);
                foreach (var f in files)
                {
                    // The relative part is the file path minus the source prefix, e.g. from
                    // "C:\b\restore" and file "C:\b\restore\sub\a.ini" it is "sub\a.ini".
                    var rel = f.Substring(from.Length).TrimStart('\\');
                    var dstPath = Path.Combine(to, rel);
                    Directory.CreateDirectory(Path.GetDirectoryName(dstPath));
                    File.Copy(f, dstPath, overwrite: true);
                }
                return 0;
            }
            catch { return 1; }
        }

        /// <summary>
        /// Adds each key of the new default that is in neither the user file nor the old default,
        /// so keys the user deleted from the old default stay deleted; returns the original array
        /// when nothing is added.
        /// </summary>
        public static byte[] MergeIni(byte[] user, byte[] oldDefault, byte[] newDefault)
        {
            // The user file's encoding is used to decode and re-encode, and its BOM bytes are
            // copied back unchanged at the end.
            int bl; var enc = DetectEncoding(user, out bl);
            var uLines = enc.GetString(user, bl, user.Length - bl).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList();
            var have = Keys(uLines);
            var old = oldDefault == null ? new HashSet<string>(StringComparer.OrdinalIgnoreCase) : Keys(Lines(oldDefault));
            bool changed = false;
            string sec = "";
            foreach (var raw in Lines(newDefault))
            {
                var line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]")) { sec = line.Substring(1, line.Length - 2).Trim(); continue; }
                var k = KeyOf(line);
                if (k == null) continue;
                // A key is identified by section and name joined with a newline and compared
                // ignoring case; keys before any header use the empty section.
                var id = sec + "\n" + k;
                if (have.Contains(id) || old.Contains(id)) continue;
                // The default's whole line is inserted, so its value comes along with the key.
                InsertKey(uLines, sec, raw.TrimStart());
                have.Add(id);  // identical keys that land in the same section would otherwise slip through twice
                changed = true;
            }
            if (!changed) return user;
            // Lines are rejoined with CRLF even if the user's file used LF only.
            string merged = string.Join("\r\n", uLines);
            return user.Take(bl).Concat(enc.GetBytes(merged)).ToArray();
        }

        static List<string> Lines(byte[] data) { int bl; var enc = DetectEncoding(data, out bl); return enc.GetString(data, bl, data.Length - bl).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList(); }

        static HashSet<string> Keys(List<string> lines)
        {
            var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            string sec = "";
            foreach (var raw in lines)
            {
                var line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]")) { sec = line.Substring(1, line.Length - 2).Trim(); continue; }
                var k = KeyOf(line); if (k != null) set.Add(sec + "\n" + k);
            }
            return set;
        }

        static string KeyOf(string trimmed)
        {
            // Lines starting with ';' or '#' are comments; a line with no '=' or starting with '='
            // has no key, while "Color = 5" gives "Color".
            if (trimmed.Length == 0 || trimmed[0] == ';' || trimmed[0] == '#') return null;
            int eq = trimmed.IndexOf('=');
            return eq <= 0 ? null : trimmed.Substring(0, eq).Trim();
        }

        // insert at the end of its section (before the next [section] and its trailing blank lines)
        static void InsertKey(List<string> lines, string section, string line)
        {
            int secStart = -1;
            // Keys outside any section go into the region from the file start up to the first
            // header.
            if (section.Length == 0) { secStart = 0; }
            else for (int i = 0; i < lines.Count; i++)
            {
                var t = lines[i].Trim();
                if (t.StartsWith("[") && t.EndsWith("]") && string.Equals(t.Substring(1, t.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                { secStart = i + 1; break; }
            }
            if (secStart < 0) // no such section: append at the end
            {
                while (lines.Count > 0 && lines[lines.Count - 1].Trim().Length == 0) lines.RemoveAt(lines.Count - 1);
                // A blank line separates the new section from existing content.
                if (lines.Count > 0) lines.Add("");
                lines.Add("[" + section + "]");
                lines.Add(line);
                return;
            }
            int end = secStart;
            while (end < lines.Count && !lines[end].TrimStart().StartsWith("[")) end++;
            int insert = end;
            while (insert > secStart && lines[insert - 1].Trim().Length == 0) insert--;
            lines.Insert(insert, line);
        }

        static Encoding DetectEncoding(byte[] b, out int bomLength)
        {
            // The UTF-8 encoding emits no BOM because the original BOM bytes are copied
            // separately; FF FE and FE FF mark UTF-16 little- and big-endian.
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) { bomLength = 3; return new UTF8Encoding(false); }
            if (b.Length >= 2 && b[0] == 0xFF && b[1] == 0xFE) { bomLength = 2; return new UnicodeEncoding(false, false); }
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF) { bomLength = 2; return new UnicodeEncoding(true, false); }
            // Without a BOM, Encoding.Default decodes and re-encodes the text and no prefix bytes
            // are kept.
            bomLength = 0; return Encoding.Default;
        }

        /// <summary>
        /// One preserved file: its relative path, the user's bytes and both package defaults, where
        /// OldDefault is null when the old package lacked the file or was absent.
        /// </summary>
        private class Kept
        {
            public string Rel;
            public byte[] User;
            public byte[] OldDefault;
            public byte[] NewDefault;
        }
    }
}
