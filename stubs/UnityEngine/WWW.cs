// Stand-in for UnityEngine.WWW: it really reads its URL. A file:// URL is read from disk at once; an
// http(s) URL is fetched by .NET's HttpClient in a task started at construction, which the frame
// never waits on: isDone turns true once the task has ended, and a coroutine that yields the WWW
// (a CustomYieldInstruction) resumes on the first frame after that.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient();

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        readonly Task fetch;
        byte[] data;
        string err;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                try { data = File.ReadAllBytes(FilePath(url)); }
                catch (Exception e) { err = "Couldn't open file " + FilePath(url) + ": " + e.Message; }
            }
            else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                fetch = Fetch(url, cancel.Token);
            else
                err = "<url> malformed";
        }

        async Task Fetch(string address, CancellationToken token)
        {
            try
            {
                using (var response = await http.GetAsync(address, token).ConfigureAwait(false))
                {
                    var body = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
                    data = body;
                }
            }
            catch (Exception e)
            {
                err = e is OperationCanceledException ? "Request aborted" : e.Message;
            }
        }

        static string FilePath(string url)
        {
            var path = Uri.UnescapeDataString(url.Substring("file://".Length));
            while (path.StartsWith("//")) path = path.Substring(1);
            // file:///C:/x names C:/x on Windows.
            if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
            return path;
        }

        public string url { get; }
        public bool isDone => fetch == null || fetch.IsCompleted;
        /// <summary>Null while it goes well, else what went wrong (read once done).</summary>
        public string error => isDone ? err : null;
        public byte[] bytes => isDone && data != null ? data : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public override bool keepWaiting => !isDone;

        public void Dispose() => cancel.Cancel();
    }
}
