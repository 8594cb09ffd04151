using System;
using System.Collections.Generic;
using TcPluginManager.Models;

namespace TcPluginManager.Services
{
    public static class Fingerprints
    {
        public static List<FileFingerprint> Update(List<InstalledPlugin> scan, List<FileFingerprint> known) => throw new NotImplementedException();
    }
}
