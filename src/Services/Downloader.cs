using System;
using System.Threading;
using System.Threading.Tasks;

namespace TcPluginManager.Services
{
    public static class Downloader
    {
        public static Task<string> DownloadAsync(string url, string? sha256, IProgress<double>? progress, CancellationToken ct) => throw new NotImplementedException();
        public static void DeleteTemp(string file) => throw new NotImplementedException();
        public static string SaveCopy(string file, string? folder) => throw new NotImplementedException();
    }
}
