using System;
using System.IO;

namespace WebProcessor
{
    class IniFile
    {
        /// <summary>
        /// Reads key=value under [section]; names are compared without case. A missing file,
        /// section or key gives "".
        /// </summary>
        public static string GetString(string file, string section, string key)
        {
            if (!File.Exists(file))
                return "";
            string current = "";
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                int pos = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2).Trim();
                else if (pos > 0 && current.Equals(section, StringComparison.OrdinalIgnoreCase)
                    && line.Substring(0, pos).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(pos + 1).Trim();
            }
            return "";
        }
    }
}
