using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using TcPluginManager.Services;
using TcPluginManager.Stubs;

// Tests share the program's global state (SiteHost.Current, Strings.Instance, Http.Client, AppPaths), so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TcPluginManager.Tests
{
    /// <summary>
    /// A test's own world: a temporary data folder, the site stand-in behind the shared
    /// HttpClient (its files under Site), and English texts.
    /// </summary>
    public sealed class TestEnv : IDisposable
    {
        public string Dir { get; } = Path.Combine(Path.GetTempPath(), "tcpm-" + Guid.NewGuid().ToString("N"));
        public string Site => Path.Combine(Dir, "site");
        public SiteStub Stub { get; }

        public TestEnv()
        {
            Directory.CreateDirectory(Site);
            AppPaths.DataDir = Path.Combine(Dir, "data");
            Stub = new SiteStub(Site);
            Http.Client = new HttpClient(Stub);
            SiteHost.Current = SiteHost.TotalcmdNet;
            Strings.Instance.Lang = "en";
        }

        /// <summary>Writes a file under Dir and returns its full path.</summary>
        /// <summary>The lower-case hex SHA-256 of the text's UTF-8 bytes, as the catalogue writes it.</summary>
        public static string Sha(string text) =>
            string.Concat(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));

        public string Write(string rel, string text) => Write(rel, Encoding.UTF8.GetBytes(text));

        public string Write(string rel, byte[] data)
        {
            var path = Path.Combine(Dir, rel);
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>Makes a ZIP archive under Dir from entry name → text.</summary>
        public string Zip(string rel, Dictionary<string, string> entries)
        {
            var path = Path.Combine(Dir, rel);
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
                foreach (var e in entries)
                    using (var w = new StreamWriter(zip.CreateEntry(e.Key).Open()))
                        w.Write(e.Value);
            return path;
        }

        /// <summary>Makes a TC folder (an empty TOTALCMD64.EXE) with the given wincmd.ini text, or none.</summary>
        public string MakeTc(string? ini, string name = "tc")
        {
            var dir = Path.Combine(Dir, name);
            Write(Path.Combine(name, "TOTALCMD64.EXE"), new byte[0]);
            if (ini != null)
                Write(Path.Combine(name, "wincmd.ini"), ini);
            return dir;
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch { }
        }
    }
}
