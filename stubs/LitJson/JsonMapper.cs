// Stand-in for LitJson (JsonMapper, JsonData): a small working replacement, only the members the game calls.
// Parsing and writing are done by System.Text.Json.
using System;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace LitJson
{
    public static class JsonMapper
    {
        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        // Public fields and properties of plain classes, dictionaries, lists, numbers, strings.
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj == null ? typeof(object) : obj.GetType(), Options);
        }

        public static JsonData ToObject(string json)
        {
            return JsonData.Wrap(JsonNode.Parse(json));
        }
    }

    // A parsed JSON value. A missing key or a JSON null reads as C# null.
    public class JsonData
    {
        private readonly JsonNode node;

        private JsonData(JsonNode node)
        {
            this.node = node;
        }

        internal static JsonData Wrap(JsonNode node)
        {
            return node == null ? null : new JsonData(node);
        }

        public JsonData this[string key]
        {
            get
            {
                if (!(node is JsonObject obj))
                    throw new InvalidOperationException("JsonData is not an object");
                // A missing key gives null in this stub, unlike LitJson, which throws
                // KeyNotFoundException.
                return obj.TryGetPropertyValue(key, out JsonNode value) ? Wrap(value) : null;
            }
        }

        public JsonData this[int index]
        {
            get
            {
                if (!(node is JsonArray array))
                    throw new InvalidOperationException("JsonData is not an array");
                return Wrap(array[index]);
            }
        }

        public int Count
        {
            get
            {
                if (node is JsonArray array) return array.Count;
                if (node is JsonObject obj) return obj.Count;
                throw new InvalidOperationException("JsonData is not an array or object");
            }
        }

        // The plain value: numbers as written, strings without quotes, true/false; objects and arrays as JSON text.
        public override string ToString()
        {
            switch (node.GetValueKind())
            {
                case JsonValueKind.String: return node.GetValue<string>();
                case JsonValueKind.True: return "true";
                case JsonValueKind.False: return "false";
                default: return node.ToJsonString(JsonMapper.Options);
            }
        }
    }
}
