// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP GET through HttpClient, finished on
// the player's frame loop. The setting WEB_HOSTS ("host=http://127.0.0.1:PORT;...", like a hosts file)
// points a host the game names at a server on this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Requests give up after 10 seconds here. A UnityWebRequest has no timeout unless its
        /// timeout property is set.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string url { get; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isHttpError { get; private set; }
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }

        public UnityWebRequest(string url) => this.url = url;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        /// <summary>Where the request really goes: the host's entry in WEB_HOSTS, if any.</summary>
        public static string Resolve(string uri)
        {
            var u = new Uri(uri);
            foreach (string entry in (Environment.GetEnvironmentVariable("WEB_HOSTS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = entry.Split('=', 2);
                if (kv.Length == 2 && kv[0].Trim() == u.Host) return kv[1].Trim().TrimEnd('/') + u.PathAndQuery;
            }
            return uri;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            Task<HttpResponseMessage> task = client.GetAsync(Resolve(url));
            Engine.EveryFrame(() =>
            {
                if (!task.IsCompleted) return true;
                if (task.IsFaulted || task.IsCanceled)
                {
                    isNetworkError = true;
                    error = task.Exception?.GetBaseException().Message ?? "Request timeout";
                }
                else
                {
                    HttpResponseMessage r = task.Result;
                    downloadHandler.text = r.Content.ReadAsStringAsync().Result;
                    if (!r.IsSuccessStatusCode)
                    {
                        isHttpError = true;
                        error = $"HTTP/1.1 {(int)r.StatusCode} {r.ReasonPhrase}";
                    }
                }
                op.isDone = true;
                return false;
            });
            return op;
        }

        /// <summary>
        /// Dispose does nothing here, while Unity's frees the request's native resources.
        /// </summary>
        public void Dispose() { }
    }
}
