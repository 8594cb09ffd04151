using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TcPluginManager.Models;

namespace TcPluginManager.Services
{
    /// <summary>Hashes installed plugin files, reusing the hash of a file that hasn't changed.</summary>
    public static class Fingerprints
    {
        /// <summary>
        /// Sets each plugin's Sha256 (null when unreadable) from its EffectivePath and returns the
        /// fingerprints of the scanned files only.
        /// </summary>
        public static List<FileFingerprint> Update(List<InstalledPlugin> scan, List<FileFingerprint> known)
        {
            var result = new List<FileFingerprint>();
            foreach (var p in scan)
            {
                p.Sha256 = null;
                try
                {
                    var fi = new FileInfo(p.EffectivePath);
                    long size = fi.Length;
                    var time = fi.LastWriteTimeUtc;
                    var same = known.FirstOrDefault(k => k.Sha256 != null && k.Size == size && k.WriteTimeUtc == time
                        && string.Equals(k.Path, p.EffectivePath, StringComparison.OrdinalIgnoreCase));
                    p.Sha256 = same?.Sha256 ?? Downloader.Sha256Of(p.EffectivePath);
                    result.Add(new FileFingerprint { Path = p.EffectivePath, Size = size, WriteTimeUtc = time, Sha256 = p.Sha256 });
                }
                catch { } // unreadable: no hash, no fingerprint
            }
            return result;
        }
    }
}
