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

        public static object Deserialize(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return null;
            using (var reader = new JsonTextReader(new StringReader(value)) { DateParseHandling = DateParseHandling.None })
                return ToGraph(JToken.ReadFrom(reader));
        }

        static object ToGraph(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var map = new Dictionary<string, object>();
                    foreach (var p in ((JObject)token).Properties()) map[p.Name] = ToGraph(p.Value);
                    return map;
                case JTokenType.Array:
                    return token.Select(ToGraph).ToArray();
                case JTokenType.Integer:
                    var n = token.Value<long>();
                    return n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n;
                case JTokenType.Float: return token.Value<double>();
                case JTokenType.Boolean: return token.Value<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined: return null;
                default: return token.ToString();
            }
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
