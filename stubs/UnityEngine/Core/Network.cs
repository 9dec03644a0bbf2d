// Unity engine stand-in: WWW and WWWForm (real HTTP and file URLs; a host in Engine.HostRedirects goes to a stand-in on
// this machine: a server, or a folder of files laid out as its URLs), AssetBundle (a bundle is a folder of that name whose files are its assets) and Caching.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); }
        }
        public Hashtable headers { get { return new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        byte[] data;
        string failure;
        AssetBundle bundle;
        Texture2D tex;

        public WWW(string url) : this(url, (byte[])null, (IDictionary)null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, (IDictionary)headers) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, (IDictionary)headers) { }
        WWW(string url, byte[] postData, IDictionary headers)
        {
            this.url = url;
            var local = LocalPath(url);
            var served = local == null ? LocalPath(Redirect(url)) : null;   // a host redirected to a folder
            if (local != null) { ReadLocal(local); task = Task.CompletedTask; }
            else if (served != null) { ReadLocal(served); if (failure != null) failure = "404 Not Found"; task = Task.CompletedTask; }
            else task = Task.Run(() => Fetch(Redirect(url), postData, headers));
            startTime = Time.unscaledTime;
        }

        // Time is simulated and may run ahead of the clock: a request isn't seen as pending for longer in game time
        // than it has really taken, so it ends at the same game time as it would in Unity (e.g. a host that can't be
        // resolved fails before a splash screen ends).
        readonly float startTime;
        readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        bool Completed()
        {
            if (!task.IsCompleted)
            {
                double ahead = (Time.unscaledTime - startTime) - clock.Elapsed.TotalSeconds;
                if (ahead > 0) task.Wait(TimeSpan.FromSeconds(ahead));
            }
            return task.IsCompleted;
        }

        public string url { get; }
        public override bool keepWaiting { get { return !isDone; } }
        public bool isDone { get { return Completed(); } }
        /// <summary>
        /// Progress is only ever 0 or 1 here, jumping to 1 when the request ends, unlike Unity,
        /// which reports the fraction received so far.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone ? data ?? new byte[0] : null; } }
        public string text { get { return isDone && data != null ? Encoding.UTF8.GetString(data) : ""; } }
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
        public Texture2D texture { get { if (tex == null && data != null) { tex = new Texture2D(2, 2); tex.LoadImage(data); } return tex; } }
        /// <summary>
        /// Both arguments are ignored and the clip is empty, carrying only the URL's file name;
        /// Unity decodes the downloaded audio into the clip.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream) { return failure == null && isDone ? new AudioClip { name = Path.GetFileNameWithoutExtension(url) } : null; }
        public AssetBundle assetBundle { get { return isDone ? bundle : null; } }
        /// <summary>
        /// Disposing does nothing in this stub, so a running request goes on; Unity aborts the
        /// request and frees its data.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e) { return string.Concat(e.GetBytes(s ?? "").Select(b => char.IsAsciiLetterOrDigit((char)b) || "-_.".IndexOf((char)b) >= 0 ? ((char)b).ToString() : b == ' ' ? "+" : "%" + b.ToString("x2"))); }

        /// <summary>
        /// Nothing is read from the cache here: each call loads the URL again. The version is
        /// recorded only if the request has already ended when the constructor returns, as for file
        /// URLs and redirected folders. Unity takes a cached bundle of that version instead.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            var w = new WWW(url);
            if (w.isDone && w.failure == null) Caching.Mark(url, version);
            return w;
        }

        /// <summary>The local file or folder of a file: URL (jar:file://dataPath!/assets/X is StreamingAssets/X).</summary>
        internal static string LocalPath(string url)
        {
            if (url.StartsWith("jar:file://"))
            {
                int bang = url.IndexOf("!/assets/");
                return bang < 0 ? null : Path.Combine(Application.streamingAssetsPath, url.Substring(bang + "!/assets/".Length));
            }
            if (url.StartsWith("file://")) return Uri.UnescapeDataString(url.Substring("file://".Length));
            return null;
        }

        void ReadLocal(string path)
        {
            if (Directory.Exists(path)) { bundle = new AssetBundle(path); data = new byte[0]; }
            else if (File.Exists(path)) data = File.ReadAllBytes(path);
            else failure = "Couldn't open file " + path;
        }

        static string Redirect(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) return url;
            return Engine.HostRedirects.TryGetValue(uri.Host, out var to) ? to.TrimEnd('/') + uri.PathAndQuery : url;
        }

        void Fetch(string target, byte[] postData, IDictionary headers)
        {
            try
            {
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
                if (postData != null) req.Content = new ByteArrayContent(postData);
                if (headers != null)
                    foreach (DictionaryEntry h in headers)
                    {
                        var k = h.Key.ToString(); var v = h.Value?.ToString() ?? "";
                        if (req.Content != null && k.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) req.Content.Headers.TryAddWithoutValidation(k, v);
                        else if (!req.Headers.TryAddWithoutValidation(k, v) && req.Content != null) req.Content.Headers.TryAddWithoutValidation(k, v);
                    }
                var resp = http.SendAsync(req).GetAwaiter().GetResult();
                data = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                responseHeaders = resp.Headers.Concat(resp.Content.Headers).ToDictionary(p => p.Key.ToUpperInvariant(), p => string.Join(",", p.Value));
                responseHeaders["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                if (!resp.IsSuccessStatusCode) failure = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e) { failure = e is TaskCanceledException ? "Timed out" : "Couldn't resolve host or connect: " + e.Message; data = null; }
        }
    }

    public class AssetBundle : Object
    {
        readonly string folder;
        internal AssetBundle(string folder) { this.folder = folder; name = Path.GetFileName(folder); }

        string FileOf(string assetName)
        {
            if (!Directory.Exists(folder)) return null;
            return Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(assetName, StringComparison.OrdinalIgnoreCase)
                || Path.GetFileName(f).Equals(assetName, StringComparison.OrdinalIgnoreCase));
        }

        public Object LoadAsset(string assetName) { return LoadAsset(assetName, typeof(Object)); }
        public Object LoadAsset(string assetName, Type type)
        {
            var file = FileOf(assetName);
            // A name the folder lacks yields a placeholder for most types rather than null, unlike
            // Unity, which gives null for an asset the bundle doesn't hold.
            if (file == null)
            {
                // Art that the bundle held and the tree hasn't is a blank placeholder; absent data is null.
                var t = type == null || type == typeof(Object) ? Resources.GuessType(assetName) : type;
                return t == typeof(TextAsset) || t == typeof(GameObject) ? null : Resources.Placeholder(t, assetName);
            }
            var ext = Path.GetExtension(file).ToLowerInvariant();
            var n = Path.GetFileNameWithoutExtension(file);
            if (ext == ".png" || ext == ".jpg" || ext == ".jpeg") return type == typeof(TextAsset) ? new TextAsset(File.ReadAllBytes(file)) { name = n } : Resources.FromFile(file, n);
            if (ext == ".ogg" || ext == ".wav" || ext == ".mp3") return new AudioClip { name = n };
            if (ext == ".mat") return new Material(Shader.Find("Diffuse")) { name = n };
            if (ext == ".prefab") return Engine.MakePlaceholderPrefab(n);
            var asset = new TextAsset(File.ReadAllBytes(file)) { name = n };
            if (type != null && type != typeof(Object) && !type.IsInstanceOfType(asset)) return Resources.Placeholder(type, n);
            return asset;
        }
        public Object[] LoadAllAssets() { return Directory.GetFiles(folder).Select(f => LoadAsset(Path.GetFileNameWithoutExtension(f))).Where(a => a != null).ToArray(); }
        public Object mainAsset { get { return LoadAllAssets().FirstOrDefault(); } }
        /// <summary>
        /// The argument is ignored and only the bundle is marked destroyed; Unity, given true, also
        /// destroys every object loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    /// <summary>The downloaded bundles' versions, in memory: a fresh start (Engine.Reset) has none.</summary>
    public static class Caching
    {
        static readonly HashSet<string> cached = new HashSet<string>();
        internal static void Mark(string url, int version) { lock (cached) cached.Add(url + "#" + version); }
        public static bool ready { get { return true; } }
        public static bool IsVersionCached(string url, int version) { lock (cached) return cached.Contains(url + "#" + version); }
        public static bool CleanCache() { lock (cached) cached.Clear(); return true; }
    }
}
