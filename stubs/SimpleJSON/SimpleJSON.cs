// Stand-in for the SimpleJSON library, written for this project: a small node tree; parsing and writing go to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        // A missing key or index gives a node of this base class: Value "", implicit string null.
        public virtual JSONNode this[string key] { get { return new JSONNode(); } set { } }
        public virtual string Value { get { return ""; } }
        public virtual void Add(string key, JSONNode item) { }
        public virtual void Add(JSONNode item) { Add("", item); }

        public int AsInt
        {
            get { double d; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0; }
        }

        internal bool IsMissing { get { return GetType() == typeof(JSONNode); } }

        public static implicit operator string(JSONNode d) { return d == null || d.IsMissing ? null : d.Value; }

        public static JSONNode Parse(string aJSON)
        {
            using (var doc = JsonDocument.Parse(aJSON ?? ""))
                return From(doc.RootElement);
        }

        static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var c = new JSONClass();
                    foreach (var p in e.EnumerateObject()) c.Add(p.Name, From(p.Value));
                    return c;
                case JsonValueKind.Array:
                    var a = new JSONArray();
                    foreach (var v in e.EnumerateArray()) a.Add(From(v));
                    return a;
                case JsonValueKind.String: return new JSONData(e.GetString());
                case JsonValueKind.Null: return new JSONData(null) { kind = JSONData.Kind.Null };
                case JsonValueKind.True:
                case JsonValueKind.False: return new JSONData(e.GetRawText()) { kind = JSONData.Kind.Bool };
                default: return new JSONData(e.GetRawText()) { kind = JSONData.Kind.Number };
            }
        }

        internal virtual void Write(Utf8JsonWriter w) { w.WriteNullValue(); }

        public override string ToString()
        {
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(w);
            return Encoding.UTF8.GetString(ms.ToArray());
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> list = new List<JSONNode>();

        public JSONNode this[int index]
        {
            get { return index >= 0 && index < list.Count ? list[index] : new JSONNode(); }
        }
        public int Count { get { return list.Count; } }
        public override void Add(string key, JSONNode item) { list.Add(item); }

        internal override void Write(Utf8JsonWriter w)
        {
            w.WriteStartArray();
            foreach (var n in list) (n ?? new JSONNode()).Write(w);
            w.WriteEndArray();
        }
    }

    public class JSONClass : JSONNode
    {
        readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();

        int IndexOf(string key) { return items.FindIndex(p => p.Key == key); }

        public override JSONNode this[string key]
        {
            get { int i = IndexOf(key); return i >= 0 ? items[i].Value : new JSONNode(); }
            set { int i = IndexOf(key); if (i >= 0) items[i] = new KeyValuePair<string, JSONNode>(key, value); else items.Add(new KeyValuePair<string, JSONNode>(key, value)); }
        }
        public override void Add(string key, JSONNode item)
        {
            if (string.IsNullOrEmpty(key)) key = Guid.NewGuid().ToString();
            this[key] = item;
        }

        internal override void Write(Utf8JsonWriter w)
        {
            w.WriteStartObject();
            foreach (var p in items) { w.WritePropertyName(p.Key); (p.Value ?? new JSONNode()).Write(w); }
            w.WriteEndObject();
        }
    }

    public class JSONData : JSONNode
    {
        internal enum Kind { String, Number, Bool, Null }
        internal Kind kind;
        string data;

        public JSONData(string aData) { data = aData; }

        public override string Value { get { return data ?? ""; } }

        internal override void Write(Utf8JsonWriter w)
        {
            switch (kind)
            {
                case Kind.Null: w.WriteNullValue(); break;
                case Kind.Number:
                case Kind.Bool: w.WriteRawValue(data); break;
                default: w.WriteStringValue(data ?? ""); break;
            }
        }
    }
}
