// Stand-in for I2's SimpleJSON: read-only JSON nodes over System.Text.Json; a missing key gives an empty node (string null, AsInt 0).
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace I2.Loc.SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            try { return JSONNode.Of(JsonNode.Parse(text)); } catch { return null; }
        }
    }

    public class JSONNode
    {
        protected JsonNode _node;

        internal static JSONNode Of(JsonNode n)
        {
            JSONNode r = n is JsonObject ? new JSONClass() : new JSONNode();
            r._node = n;
            return r;
        }

        /// <summary>
        /// This indexer has only a getter, while SimpleJSON's nodes can also be assigned by key.
        /// </summary>
        public JSONNode this[string key]
        {
            get { return Of(_node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode v) ? v : null); }
        }

        public JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= Count) return Of(null);
                return Of(_node is JsonArray a ? a[index] : ((JsonObject)_node).ElementAt(index).Value);
            }
        }

        public int Count { get { return _node is JsonObject o ? o.Count : _node is JsonArray a ? a.Count : 0; } }

        public string Value
        {
            get
            {
                if (_node == null) return "";
                return _node is JsonValue v && v.TryGetValue(out string s) ? s : _node.ToJsonString();
            }
        }

        public int AsInt
        {
            get
            {
                double d;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
            }
        }

        public JSONClass AsObject { get { return this as JSONClass; } }

        public static implicit operator string(JSONNode n) { return n == null || n._node == null ? null : n.Value; }

        public override string ToString() { return Value; }
    }

    public class JSONClass : JSONNode { }
}
