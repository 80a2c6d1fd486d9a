// Stand-in for UnityEngine.Networking and UnityEngine.WWW (Unity engine): UnityWebRequest,
// DownloadHandler and WWW over file:// and http(s):// via HttpClient. A request
// is done on a later frame; error is null on success.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    // Fetches a url: a file at once, http(s) in the background; done no earlier than the next frame.
    internal sealed class Fetch
    {
        static readonly HttpClient http = new HttpClient();
        readonly int frame = Time.frameCount;
        readonly Task<(byte[] data, string error)> task;

        internal Fetch(string url)
        {
            if (url.StartsWith("http://") || url.StartsWith("https://")) task = Task.Run(() => Http(url));
            else if (url.StartsWith("file://")) task = Task.FromResult(ReadFile(new Uri(url).LocalPath));
            // As in Unity, a url without a scheme is no file: "/a/b" is taken as https://localhost/a/b.
            else task = Task.FromResult((new byte[0], "Cannot connect to destination host"));
        }

        static (byte[], string) ReadFile(string path)
        {
            try { return (File.ReadAllBytes(path), null); }
            catch (Exception e) { return (new byte[0], e.Message); }
        }

        static async Task<(byte[], string)> Http(string url)
        {
            try
            {
                using (HttpResponseMessage r = await http.GetAsync(url))
                {
                    byte[] data = await r.Content.ReadAsByteArrayAsync();
                    return (data, r.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)r.StatusCode + " " + r.ReasonPhrase);
                }
            }
            catch (Exception e) { return (new byte[0], e.Message); }
        }

        internal bool isDone => Time.frameCount > frame && task.IsCompleted;
        internal byte[] data => isDone ? task.Result.data : null;
        internal string error => isDone ? task.Result.error : null;
    }

    public partial class DownloadHandler
    {
        internal Fetch m_Fetch;
        public byte[] data => m_Fetch?.data;
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
    }

    public partial class UnityWebRequest
    {
        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
        public UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            downloadHandler.m_Fetch = new Fetch(url);
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }

        public bool isDone => downloadHandler.m_Fetch?.isDone ?? false;
        public string error => downloadHandler.m_Fetch?.error;
    }

    public partial class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone => webRequest.isDone;
        /// <summary>
        /// Progress is only ever 0 or 1 in this stub, while in Unity it passes through values in
        /// between as the download runs.
        /// </summary>
        public override float progress => isDone ? 1 : 0;
    }
}

namespace UnityEngine
{
    public partial class WWW
    {
        readonly Fetch m_Fetch;
        public WWW(string url) { m_Fetch = new Fetch(url); }
        public bool isDone => m_Fetch.isDone;
        public float progress => isDone ? 1 : 0;
        public byte[] bytes => m_Fetch.data ?? new byte[0];
        public void Dispose() { }
    }
}
