// Unity engine stand-in: Resources (the files under the tree's Resources folders; placeholders for absent prefabs and art)
// and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public byte[] bytes { get { return data; } }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static Dictionary<string, string> index;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };

        internal static void Reset() { lock (loaded) { loaded.Clear(); index = null; } }

        /// <summary>The files of every folder named Resources under the game's source folders, by path without extension.</summary>
        static Dictionary<string, string> Index()
        {
            if (index != null) return index;
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var top in new[] { "001_Assets", "002_Assets" })
            {
                var dir = Path.Combine(Engine.ProjectRoot, top);
                if (!Directory.Exists(dir)) continue;
                foreach (var res in Directory.GetDirectories(dir, "Resources", SearchOption.AllDirectories))
                    foreach (var file in Directory.GetFiles(res, "*", SearchOption.AllDirectories))
                    {
                        if (file.EndsWith(".cs") || file.EndsWith(".meta")) continue;
                        var rel = Path.GetRelativePath(res, file).Replace('\\', '/');
                        rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                        if (!map.ContainsKey(rel)) map[rel] = file;
                    }
            }
            return index = map;
        }

        internal static Object FromFile(string file, string name)
        {
            var bytes = File.ReadAllBytes(file);
            var ext = Path.GetExtension(file).ToLowerInvariant();
            if (imageExtensions.Contains(ext)) { var tex = new Texture2D(2, 2); tex.LoadImage(bytes); tex.name = name; return tex; }
            return new TextAsset(bytes) { name = name };
        }

        /// <summary>For an absent asset loaded without a type: what its path names (art is a placeholder, data is null,
        /// anything else a prefab).</summary>
        internal static Type GuessType(string path)
        {
            var last = path.Substring(path.LastIndexOf('/') + 1);
            var first = path.Split('/')[0];
            if (last.StartsWith("Material")) return typeof(Material);
            if (first == "Fonts") return typeof(Font);
            if (first == "bgm" || first == "Sounds" || first == "Sound" || last.StartsWith("Sound")) return typeof(AudioClip);
            if (first == "Help" || first == "Grandprix" || last.StartsWith("btn_GPstageselect")) return typeof(ImageBytes);   // help screens, GP art, GP skin thumbnails
            if (first == "Textures" || first == "Boss" || last.StartsWith("Texture")) return typeof(Texture2D);
            if (first == "Data" || first == "Texts" || first == "stage") return typeof(TextAsset);
            return typeof(GameObject);
        }

        /// <summary>Art kept as the bytes of an image file (the help screens, the Grand Prix's art, the skin thumbnail bundles' thumbnails:
        /// Helper.TextureFromByte reads them as a TextAsset): its placeholder is a TextAsset holding a blank image.</summary>
        sealed class ImageBytes { }

        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = Engine.MakePlaceholderPrefab(name);
                return type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
            }
            if (type == typeof(ImageBytes)) return new TextAsset(new Texture2D(2, 2).EncodeToPNG()) { name = name };
            if (type == typeof(TextAsset) || type.IsAbstract || !typeof(Object).IsAssignableFrom(type) || type == typeof(Object)) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            path = path.Replace('\\', '/').Trim('/');
            string key = path + "|" + (type == null ? "" : type.FullName);
            lock (loaded)
            {
                if (loaded.TryGetValue(key, out var cached) && cached) return cached;
                var name = path.Substring(path.LastIndexOf('/') + 1);
                Object result;
                if (Index().TryGetValue(path, out var file))
                {
                    result = FromFile(file, name);
                    if (type != null && !type.IsInstanceOfType(result)) result = Placeholder(type, name);
                }
                else result = Placeholder(type ?? GuessType(path), name);
                if (result != null) loaded[key] = result;
                return result;
            }
        }

        /// <summary>
        /// Does nothing: the asset stays loaded and cached, unlike Unity, which frees it from
        /// memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        /// <summary>
        /// The operation is complete at once and nothing is freed, unlike Unity, which unloads
        /// unreferenced assets asynchronously.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
    }
}
