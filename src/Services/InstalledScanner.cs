using System;
using System.Collections.Generic;
using TcPluginManager.Models;

namespace TcPluginManager.Services
{
    public static class InstalledScanner
    {
        public static List<InstalledPlugin> Scan(TcInfo tc) => throw new NotImplementedException();
        public static CatalogItem? Match(InstalledPlugin plugin, List<CatalogItem> items, Func<string?, string?> typeOfCategory) => throw new NotImplementedException();
    }
}
