/*
 * Covers SettingsGuard around a plugin reinstall: Prepare compares the new package, the old
 * package and the installed plugin folder, backs up the files the user changed, and Restore is
 * called after TC has written the new defaults. It also starts the app's own executable in its
 * --copy-files mode, and calls MergeIni directly to check how INI keys are combined. The order
 * that matters is Prepare, then the install overwriting files, then Restore.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using TcPluginManager.Services;
using Xunit;

namespace TcPluginManager.Tests
{
    public class SettingsGuardTests
    {
        [Fact]
        public void PrepareKeepsUserChanges_RestorePutsThemBack()
        {
            using var env = new TestEnv();
            // The new default INI adds only key C to the old one, so a merge should bring in C and
            // nothing else.
            const string oldIni = "[Main]\r\nA=1\r\nB=1\r\n", newIni = "[Main]\r\nA=1\r\nB=1\r\nC=1\r\n";
            var oldZip = env.Zip("old.zip", new Dictionary<string, string>
            {
                ["pluginst.inf"] = "[plugininstall]\r\nfile=imagine.wlx\r\n", ["imagine.ini"] = oldIni, ["same.cfg"] = "v1",
            });
            var newZip = env.Zip("new.zip", new Dictionary<string, string>
            {
                ["pluginst.inf"] = "[plugininstall]\r\nfile=imagine.wlx\r\n", ["imagine.ini"] = newIni, ["same.cfg"] = "v2",
                ["lang\\en.xml"] = "<new/>", ["b.conf"] = "n", ["../x.ini"] = "[X]\r\nk=1\r\n",
            });
            // The user changed A and removed B, changed en.xml; same.cfg is the old default,
            // b.conf the new one, and x.ini lies outside the plugin folder.
            var dir = Path.Combine(env.Dir, "tc", "plugins", "wlx", "imagine");
            env.Write("tc/plugins/wlx/imagine/imagine.ini", "[Main]\r\nA=2\r\n");
            env.Write("tc/plugins/wlx/imagine/same.cfg", "v1");
            env.Write("tc/plugins/wlx/imagine/lang/en.xml", "<mine/>");
            env.Write("tc/plugins/wlx/imagine/b.conf", "n");
            env.Write("tc/plugins/wlx/x.ini", "[X]\r\nk=mine\r\n");

            // Only the 64-bit flag is set on the TcInfo given to Prepare.
            var guard = SettingsGuard.Prepare(newZip, oldZip, dir, "imagine", new TcInfo { Is64 = true });
            var en = Path.Combine("lang", "en.xml");
            // Names holds paths relative to the plugin folder, so en.xml carries its lang folder;
            // same.cfg, b.conf and x.ini are not guarded.
            Assert.Equal(new[] { "imagine.ini", en }, guard.Names.OrderBy(n => n));
            Assert.Equal("<mine/>", File.ReadAllText(Path.Combine(guard.BackupDir, en)));
            // The backup folder mirrors that tree and holds nothing but the two guarded entries.
            Assert.Equal(new[] { "imagine.ini", "lang" }, Directory.GetFileSystemEntries(guard.BackupDir).Select(Path.GetFileName).OrderBy(n => n));

            // TC's install puts the new defaults in place.
            File.WriteAllText(Path.Combine(dir, "imagine.ini"), newIni);
            File.WriteAllText(Path.Combine(dir, en), "<new/>");
            // Restore returns an empty collection for this run.
            Assert.Empty(guard.Restore());
            // The merge keeps the user's A=2, leaves the removed B out and adds the new key C; the
            // installed default is kept beside it with a .new suffix.
            Assert.Equal("[Main]\r\nA=2\r\nC=1\r\n", File.ReadAllText(Path.Combine(dir, "imagine.ini")));
            Assert.Equal(newIni, File.ReadAllText(Path.Combine(dir, "imagine.ini.new")));
            // Files that are not INI are put back whole from the backup, with the new default
            // saved as .new.
            Assert.Equal("<mine/>", File.ReadAllText(Path.Combine(dir, en)));
            Assert.Equal("<new/>", File.ReadAllText(Path.Combine(dir, en + ".new")));
        }

        [Fact]
        public void CopyFilesMode_CopiesTreeOverTarget_MissingSourceFails()
        {
            using var env = new TestEnv();
            env.Write("from/sub/x.ini", "[X]\r\nk=mine\r\n");
            env.Write("from/y.txt", "new");
            env.Write("to/y.txt", "old");
            // The app executable is looked up next to the test assembly in the base directory.
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TcPluginManager.exe");
            // Started as SettingsGuard.CopyElevated starts it: FROM and TO quoted, no trailing separator.
            int CopyFiles(string from)
            {
                var args = "--copy-files \"" + Path.Combine(env.Dir, from) + "\" \"" + Path.Combine(env.Dir, "to") + "\"";
                using var p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false })!;
                // The test fails if the child process has not exited within 60 seconds.
                Assert.True(p.WaitForExit(60000));
                return p.ExitCode;
            }

            // Exit code 0 means the tree was copied: subfolders are created and existing files in
            // the target are overwritten.
            Assert.Equal(0, CopyFiles("from"));
            Assert.Equal("[X]\r\nk=mine\r\n", File.ReadAllText(Path.Combine(env.Dir, "to", "sub", "x.ini")));
            Assert.Equal("new", File.ReadAllText(Path.Combine(env.Dir, "to", "y.txt")));
            // A source folder that does not exist gives exit code 1.
            Assert.Equal(1, CopyFiles("missing"));
        }

        [Fact]
        public void MergeIni_AddsNewKeysInTheirSection_KeepsBomAndUnchangedFiles()
        {
            byte[] Utf8(string s) => Encoding.UTF8.GetBytes(s);
            var bom = new byte[] { 0xEF, 0xBB, 0xBF };
            var user = bom.Concat(Utf8("[A]\r\nx=1\r\n\r\n[B]\r\ny=1\r\n")).ToArray();
            // With no old defaults, keys of the new file missing from the user file are added at
            // the end of their section, before the blank line: z=0 goes after x=1 in [A], y is
            // already there, and the byte order mark stays first.
            var merged = SettingsGuard.MergeIni(user, null!, Utf8("[A]\r\nx=0\r\nz=0\r\n[B]\r\ny=0\r\n"));
            Assert.Equal(bom.Concat(Utf8("[A]\r\nx=1\r\nz=0\r\n\r\n[B]\r\ny=1\r\n")), merged);

            var unchanged = Utf8("[A]\nx=1\n");
            // Here y was in the old defaults, so the user removed it and it is not added back, and
            // the changed default x=5 does not override x=1; the user bytes come back unchanged,
            // LF line endings included.
            Assert.Equal(unchanged, SettingsGuard.MergeIni(unchanged, Utf8("[A]\r\nx=0\r\ny=0\r\n"), Utf8("[A]\r\ny=0\r\nx=5\r\n")));
        }
    }
}
