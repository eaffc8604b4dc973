// Stand-in for the MiniJSON helper bundled with the ad manager, written for this project; System.Text.Json does the work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace OGAdMgr_MiniJSON
{
    public static class Json
    {
        // Objects give Dictionary<string, object>, arrays List<object>, numbers long or double;
        // null or unparseable input gives null.
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (var doc = JsonDocument.Parse(json)) return From(doc.RootElement);
            }
            catch (JsonException) { return null; }
        }

        static object From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var d = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject()) d[p.Name] = From(p.Value);
                    return d;
                case JsonValueKind.Array:
                    var l = new List<object>();
                    foreach (var v in e.EnumerateArray()) l.Add(From(v));
                    return l;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number:
                    long n;
                    return e.TryGetInt64(out n) ? (object)n : e.GetDouble();
                default: return null;
            }
        }

        public static string Serialize(object obj)
        {
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(w, obj);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static void Write(Utf8JsonWriter w, object o)
        {
            if (o == null) { w.WriteNullValue(); return; }
            if (o is string s) { w.WriteStringValue(s); return; }
            if (o is bool b) { w.WriteBooleanValue(b); return; }
            if (o is char c) { w.WriteStringValue(c.ToString()); return; }
            if (o is IDictionary dict)
            {
                w.WriteStartObject();
                foreach (DictionaryEntry e in dict) { w.WritePropertyName(e.Key.ToString()); Write(w, e.Value); }
                w.WriteEndObject();
                return;
            }
            if (o is IEnumerable list)
            {
                w.WriteStartArray();
                foreach (var v in list) Write(w, v);
                w.WriteEndArray();
                return;
            }
            if (o is float || o is double)
            {
                double dbl = Convert.ToDouble(o, CultureInfo.InvariantCulture);
                // NaN and infinity become null here; MiniJSON appends the number's "R" text, such
                // as NaN, as it is.
                if (double.IsNaN(dbl) || double.IsInfinity(dbl)) w.WriteNullValue();
                else w.WriteRawValue(o is float ? ((float)o).ToString("R", CultureInfo.InvariantCulture) : dbl.ToString("R", CultureInfo.InvariantCulture));
                return;
            }
            if (o is IConvertible && (o is int || o is uint || o is long || o is ulong || o is short || o is ushort || o is byte || o is sbyte || o is decimal))
            {
                w.WriteRawValue(Convert.ToString(o, CultureInfo.InvariantCulture));
                return;
            }
            w.WriteStringValue(o.ToString());
        }
    }
}
