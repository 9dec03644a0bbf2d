// Stand-in for JsonFx (JsonFx.Json JsonReader/JsonWriter), written from the callers; the work is handed to
// Newtonsoft.Json. Public fields and properties of the game's data classes are read and written by name;
// the untyped Deserialize gives Dictionary<string, object> for objects and object[] for arrays.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
    public class JsonReader
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        public static T Deserialize<T>(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return default(T);
            return JsonConvert.DeserializeObject<T>(value, Settings);
        }

        public static object Deserialize(string value, Type type)
        {
            if (string.IsNullOrWhiteSpace(value)) return null;
            return JsonConvert.DeserializeObject(value, type, Settings);
        }
    }

    public class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.None, JsonReader.Settings);
        }
    }
}
