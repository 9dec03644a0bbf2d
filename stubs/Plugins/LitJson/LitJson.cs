// Stand-in for LitJson (JsonData, JsonMapper), written from the callers; the work is handed to Newtonsoft.Json.
// JsonData is a view of a JSON value: the string indexer reads and writes members, explicit conversions read
// bool/int/long/double/string values, implicit conversions make values. Typed mapping reads public fields.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public class JsonData
    {
        JToken token; // null until the first member is set

        public JsonData() { }
        public JsonData(string value) { token = value == null ? JValue.CreateNull() : new JValue(value); }
        internal JsonData(JToken value) { token = value; }

        public JsonData this[string name]
        {
            get
            {
                // A JsonData with no member set yet throws InvalidOperationException here when
                // read; LitJson first turns such an empty value into an empty dictionary, so the
                // same read throws KeyNotFoundException there.
                if (!(token is JObject obj)) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
                if (!obj.TryGetValue(name, out var child)) throw new KeyNotFoundException("The given key '" + name + "' was not present in the JsonData.");
                return child.Type == JTokenType.Null ? null : new JsonData(child);
            }
            set
            {
                if (token == null) token = new JObject();
                if (!(token is JObject obj)) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
                obj[name] = value?.token ?? JValue.CreateNull();
            }
        }

        public string ToJson() { return token == null ? string.Empty : token.ToString(Formatting.None); }

        /// <summary>
        /// An object or array gives its JSON text here, unlike LitJson, which gives the fixed text
        /// "JsonData object" or "JsonData array".
        /// </summary>
        public override string ToString()
        {
            if (token is JValue v) return v.Value == null ? string.Empty : Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture);
            return ToJson();
        }

        static JValue Scalar(JsonData data, string what, params JTokenType[] types)
        {
            if (data?.token is JValue v && Array.IndexOf(types, v.Type) >= 0) return v;
            throw new InvalidCastException("Instance of JsonData doesn't hold " + what);
        }

        public static explicit operator bool(JsonData data) { return Scalar(data, "a boolean", JTokenType.Boolean).Value<bool>(); }
        public static explicit operator int(JsonData data) { return checked((int)Scalar(data, "an int", JTokenType.Integer).Value<long>()); }
        public static explicit operator string(JsonData data) { return data == null ? null : Scalar(data, "a string", JTokenType.String).Value<string>(); }

        public static implicit operator JsonData(string value) { return new JsonData(value); }
    }

    public class JsonMapper
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            DateParseHandling = DateParseHandling.None,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        public static string ToJson(object value)
        {
            if (value is JsonData data) return data.ToJson();
            return JsonConvert.SerializeObject(value, Formatting.None, Settings);
        }

        public static JsonData ToObject(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return new JsonData(JToken.ReadFrom(reader));
        }
    }
}
