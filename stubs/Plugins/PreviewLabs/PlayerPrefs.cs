// Stand-in for PreviewLabs.PlayerPrefs (a file-backed preference store), written from its callers (SaveData,
// AudioManager). Values live in memory and go to a file under UnityEngine.Application.persistentDataPath on
// Flush. The file is read lazily on first access, and read again whenever persistentDataPath changes or the game starts afresh (Engine.Reset);
// values not flushed are lost, as on a quit without Flush. The file format is
// the one DX2SuccessionData reads: entries "key : value : System.Type" joined with " ; ", with ':' and ';'
// in keys and values escaped as "\:" and "\;".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        const string FileName = "PreviewLabs.PlayerPrefs.txt";
        static Dictionary<string, object> values;
        static string loadedFolder;
        static int loadedStart;

        static Dictionary<string, object> Values
        {
            get
            {
                var folder = Application.persistentDataPath;
                if (values == null || loadedFolder != folder || loadedStart != Engine.Starts) Load(folder);
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            if (!Values.TryGetValue(key, out var v)) return defaultValue;
            try { return Convert.ToInt32(v, CultureInfo.InvariantCulture); } catch (Exception) { return defaultValue; }
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            if (!Values.TryGetValue(key, out var v)) return defaultValue;
            try { return Convert.ToBoolean(v, CultureInfo.InvariantCulture); } catch (Exception) { return defaultValue; }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            if (!Values.TryGetValue(key, out var v)) return defaultValue;
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetBool(string key, bool value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; }

        public static void Flush()
        {
            var folder = Application.persistentDataPath;
            var text = Serialize(Values);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, FileName), text);
        }

        // The serialized store (the succession code's source), also written to the log.
        public static string Output()
        {
            var text = Serialize(Values);
            Debug.Log(text);
            return text;
        }

        static void Load(string folder)
        {
            values = new Dictionary<string, object>();
            loadedFolder = folder;
            loadedStart = Engine.Starts;
            var file = Path.Combine(folder, FileName);
            if (!File.Exists(file)) return;
            var text = File.ReadAllText(file);
            if (text.Length == 0) return;
            foreach (var entry in text.Split(new[] { " ; " }, StringSplitOptions.None))
            {
                var parts = entry.Split(new[] { " : " }, StringSplitOptions.None);
                if (parts.Length != 3) { Debug.LogWarning("PreviewLabs.PlayerPrefs: bad entry in " + file + ": " + entry); continue; }
                var value = Parse(parts[2], Unescape(parts[1]));
                if (value != null) values[Unescape(parts[0])] = value;
            }
        }

        static object Parse(string typeName, string text)
        {
            try
            {
                switch (typeName)
                {
                    case "System.String": return text;
                    case "System.Int32": return int.Parse(text, CultureInfo.InvariantCulture);
                    case "System.Boolean": return bool.Parse(text);
                    case "System.Single": return float.Parse(text, CultureInfo.InvariantCulture);
                }
            }
            catch (FormatException) { }
            Debug.LogWarning("PreviewLabs.PlayerPrefs: unreadable value " + text + " of type " + typeName);
            return null;
        }

        static string Serialize(Dictionary<string, object> map)
        {
            return string.Join(" ; ", map.Select(kv =>
                Escape(kv.Key) + " : " + Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)) + " : " + kv.Value.GetType().FullName));
        }

        static string Escape(string s) { return s.Replace(":", "\\:").Replace(";", "\\;"); }
        static string Unescape(string s) { return s.Replace("\\:", ":").Replace("\\;", ";"); }
    }
}
