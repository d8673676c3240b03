// Stand-in for the SimpleJSON library, which no registry serves: the nodes, conversions and
// parsing that the game's data scripts call. Parsing and writing are handed on to System.Text.Json.
using System.Collections;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        internal readonly JsonNode node;

        internal JSONNode(JsonNode node)
        {
            this.node = node;
        }

        /// <summary>
        /// The value under a key; a missing key gives a node that reads as 0 or false.
        /// </summary>
        public virtual JSONNode this[string key]
        {
            get => new JSONNode(node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode value) ? value : null);
        }

        public override string ToString() => node == null ? "null" : node.ToJsonString();

        public static implicit operator JSONNode(int value) => new JSONNode(JsonValue.Create(value));
        public static implicit operator JSONNode(float value) => new JSONNode(JsonValue.Create(value));
        public static implicit operator JSONNode(bool value) => new JSONNode(JsonValue.Create(value));

        public static implicit operator int(JSONNode n) => (int)Number(n);
        public static implicit operator float(JSONNode n) => (float)Number(n);

        public static implicit operator bool(JSONNode n)
        {
            return n?.node is JsonValue v && v.GetValueKind() == JsonValueKind.True;
        }

        static double Number(JSONNode n)
        {
            return n?.node is JsonValue v && v.GetValueKind() == JsonValueKind.Number ? v.GetValue<double>() : 0;
        }
    }

    public class JSONObject : JSONNode, IEnumerable
    {
        public JSONObject() : base(new JsonObject())
        {
        }

        internal JSONObject(JsonObject node) : base(node)
        {
        }

        public void Add(string key, JSONNode value)
        {
            ((JsonObject)node)[key] = value?.node?.DeepClone();
        }

        IEnumerator IEnumerable.GetEnumerator() => ((IEnumerable)node).GetEnumerator();
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            JsonNode node = JsonNode.Parse(text);
            return node is JsonObject o ? new JSONObject(o) : new JSONNode(node);
        }
    }
}
