using System.Net.Http;

namespace TcPluginManager.Services
{
    /// <summary>The one HttpClient that carries every request of the program.</summary>
    public static class Http
    {
        public static HttpClient Client { get; set; } = new HttpClient();
    }
}
