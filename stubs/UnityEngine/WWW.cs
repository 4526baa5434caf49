// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
// WWW does a real GET (http(s) with System.Net.Http, file:// from disk) in the background; a coroutine can yield it.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> download;
        volatile float got;

        public WWW(string url)
        {
            this.url = url;
            download = Task.Run(() => Fetch(url));
        }

        async Task<byte[]> Fetch(string url)
        {
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { var b = File.ReadAllBytes(new Uri(url).LocalPath); got = 1; return b; }
            using var resp = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
            resp.EnsureSuccessStatusCode();
            long? total = resp.Content.Headers.ContentLength;
            using var src = await resp.Content.ReadAsStreamAsync();
            var mem = new MemoryStream(); var buf = new byte[81920]; int n;
            while ((n = await src.ReadAsync(buf, 0, buf.Length)) > 0) { mem.Write(buf, 0, n); if (total > 0) got = (float)mem.Length / total.Value; }
            got = 1;
            return mem.ToArray();
        }

        /// <summary>
        /// The version is ignored and nothing is cached: each call starts a new download, where
        /// Unity keeps asset bundles in its cache by version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);

        public string url { get; }
        public bool isDone => download.IsCompleted;
        public float progress => isDone ? 1f : got;
        public override bool keepWaiting => !isDone;
        public string error => !isDone ? null : download.IsFaulted ? download.Exception.GetBaseException().Message : null;
        public byte[] bytes => isDone && !download.IsFaulted ? download.Result : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        public AssetBundle assetBundle => isDone && !download.IsFaulted ? new AssetBundle(bytes) { name = url } : null;
        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        internal AssetBundle() { }
        internal AssetBundle(byte[] data) { this.data = data; }
        byte[] data;
        public void Unload(bool unloadAllLoadedObjects) => data = null;
    }
}
