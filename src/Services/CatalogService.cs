using System;
using System.Threading.Tasks;
using TcPluginManager.Models;

namespace TcPluginManager.Services
{
    public static class CatalogService
    {
        public static Task<CatalogResult> LoadAsync(string? overridePath, LocalState state, bool force, string host) => throw new NotImplementedException();
    }
}
