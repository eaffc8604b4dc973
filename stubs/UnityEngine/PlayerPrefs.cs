// Stand-in for Unity's PlayerPrefs, written for this project: kept in the file PlayerPrefs.txt under
// Application.persistentDataPath (lines "i|s<TAB>key<TAB>value", escaped), loaded lazily, reloaded when
// that folder changes, written on every change and on Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        public static int GetInt(string key) => Load().TryGetValue(key, out object v) && v is int i ? i : 0;
        /// <summary>
        /// Writes the file on every Set; Unity writes only on Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Load()[key] = value; Save(); }

        public static string GetString(string key, string defaultValue) => Load().TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) { Load()[key] = value; Save(); }

        public static void Save()
        {
            Load();
            var sb = new StringBuilder();
            foreach (var kv in values)
                sb.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t')
                  .Append(Escape(System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture))).Append('\n');
            File.WriteAllText(FilePath(loadedFrom), sb.ToString());
        }

        static string FilePath(string dir) => Path.Combine(dir, "PlayerPrefs.txt");

        static Dictionary<string, object> Load()
        {
            string dir = Application.persistentDataPath;
            if (dir == loadedFrom) return values;
            values.Clear();
            loadedFrom = dir;
            string path = FilePath(dir);
            if (!File.Exists(path)) return values;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), val = Unescape(p[2]);
                if (p[0] == "i") { if (int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i; }
                else values[key] = val;
            }
            return values;
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
