using System;
using System.Threading.Tasks;
using TcPluginManager.Models;

namespace TcPluginManager.Services
{
    public static class PluginDetailsService
    {
        public static Task<PluginDetails> GetAsync(string slug, string lang) => throw new NotImplementedException();
    }
}
