// Stand-in for UnityEngine.PlayerPrefs: typed keys kept in PlayerPrefs.txt in Application.persistentDataPath, one
// "i key=value" (int) or "s key=value" (string) a line, '\' escaping '\', '=' and line breaks; written on each change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values().TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values().TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        /// <summary>
        /// Each set rewrites the file at once; Unity keeps changes in memory until PlayerPrefs.Save
        /// or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values()[key] = value; Write(); }

        public static void SetString(string key, string value) { Values()[key] = value ?? ""; Write(); }

        public static void DeleteKey(string key) { if (Values().Remove(key)) Write(); }

        /// <summary>
        /// Unity keeps prefs in a platform store, such as the registry on Windows, not in a file
        /// under persistentDataPath.
        /// </summary>
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        // Loaded on first use, and again when the host points persistentDataPath elsewhere.
        static Dictionary<string, object> Values()
        {
            if (values != null && loadedFrom == Application.persistentDataPath) return values;
            loadedFrom = Application.persistentDataPath;
            values = new Dictionary<string, object>();
            if (File.Exists(FilePath))
                foreach (string line in File.ReadAllLines(FilePath)) Read(line);
            return values;
        }

        static void Read(string line)
        {
            if (line.Length < 2) return;
            var key = new StringBuilder();
            var value = new StringBuilder();
            StringBuilder into = key;
            for (int i = 2; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '\\' && i + 1 < line.Length) { c = line[++i]; into.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
                else if (c == '=' && into == key) into = value;
                else into.Append(c);
            }
            if (line[0] == 's') values[key.ToString()] = value.ToString();
            else if (line[0] == 'i' && int.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int n)) values[key.ToString()] = n;
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\="); }

        static void Write()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(p => (p.Value is int ? "i " : "s ") + Escape(p.Key) + "="
                + Escape(System.Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }
    }
}
