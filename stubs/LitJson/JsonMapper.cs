// Stand-in for LitJson: not the real library. Only the members the game calls; parsing and writing hand on to Newtonsoft.Json.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public static class JsonMapper
    {
        public static JsonData ToObject(string json) =>
            JsonData.Wrap(JToken.ReadFrom(new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None }));
        public static T ToObject<T>(string json) => JsonConvert.DeserializeObject<T>(json);
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);
    }

    // A json value as LitJson gives it: json null is a null JsonData.
    public class JsonData
    {
        readonly JToken token;
        JsonData(JToken t) { token = t; }
        internal static JsonData Wrap(JToken t) => t == null || t.Type == JTokenType.Null ? null : new JsonData(t);

        public JsonData this[string key] => ((JObject)token).TryGetValue(key, out JToken v) ? Wrap(v) : throw new KeyNotFoundException(key);
        public JsonData this[int index] => Wrap(token is JArray a ? a[index] : ((JObject)token).Properties().ElementAt(index).Value);
        public int Count => token is JArray a ? a.Count : ((JObject)token).Count;
        public ICollection<string> Keys => ((JObject)token).Properties().Select(p => p.Name).ToList();

        public string ToJson() => token.ToString(Formatting.None);
        public override string ToString() => token is JValue v ? (v.Type == JTokenType.Boolean ? ((bool)v).ToString() : (string)v) : ToJson();

        public static explicit operator int(JsonData d) => (int)d.token;
        public static explicit operator bool(JsonData d) => (bool)d.token;
    }
}
