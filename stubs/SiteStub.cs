// Stand-in for the two plugin sites (totalcmd.net and wincmd.ru), which can't be reached here.
// An HttpMessageHandler for the program's shared HttpClient: both hosts serve the files of one
// folder that the test fills (catalogue, details, packages, releases), by the request's path;
// what isn't there is a 404. A host in Down fails as an unreachable site does. Every request is
// recorded in Requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace TcPluginManager.Stubs
{
    public class SiteStub : HttpMessageHandler
    {
        readonly string _root;

        public SiteStub(string root) { _root = root; }

        /// <summary>Hosts that don't answer.</summary>
        public HashSet<string> Down { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Every address asked for, in order.</summary>
        public List<Uri> Requests { get; } = new List<Uri>();

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
        {
            var uri = request.RequestUri!;
            lock (Requests) Requests.Add(uri);
            if (Down.Contains(uri.Host))
                throw new HttpRequestException("No connection to " + uri.Host);
            var path = Path.Combine(_root, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
            if (!File.Exists(path))
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.NotFound) { RequestMessage = request });
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new ByteArrayContent(File.ReadAllBytes(path)),
                RequestMessage = request,
            });
        }
    }
}
