/*
 * Reads one typed value from settings.ini beside the program, tracking the latest [section] header
 * while scanning lines in order; the first matching trimmed key in that section decides, and a
 * missing file or key gives the default.
 */
using System;
using System.Globalization;
using System.IO;

namespace XMRMinerMonitor
{
    public class Settings
    {
        /// <summary>
        /// Key=Value under [section] in settings.ini beside the program, else the default.
        /// </summary>
        public static T GetSetting<T>(string section, string key, T defaultValue)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "settings.ini");
            if (!File.Exists(path)) { return defaultValue; }

            string current = "";
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }

                int equals = line.IndexOf('=');
                if (current != section || equals < 0 || line.Substring(0, equals).Trim() != key) { continue; }

                string value = line.Substring(equals + 1).Trim();
                // An empty value returns the default at once, so a later duplicate of the key is
                // never read.
                if (value == "") { return defaultValue; }
                // Conversion uses the invariant culture; an unconvertible value such as "abc" for
                // int throws instead of defaulting.
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            return defaultValue;
        }
    }
}
