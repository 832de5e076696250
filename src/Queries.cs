/*
 * Parses a query-style string into a case-insensitive key/value map. SetData splits on the
 * separator character, which is '&' unless the constructor sets another. GetValue looks keys up
 * and returns an empty string for unknown keys or before SetData has run.
 */
using System;
using System.Collections.Generic;

namespace WebProcessor
{
    public class Queries
    {
        Dictionary<string, string> dic;
        char splitChar = '&';
        public Queries(char splitChar)
        {
            this.splitChar = splitChar;
        }

        public Queries()
        {
        }

        public void SetData(string url)
        {
            dic = new Dictionary<string, string>();
            string[] parts = url.Split(splitChar);

            foreach (string s in parts)
            {
                int p = s.IndexOf('=');
                // Pieces without '=', or starting with it, are skipped. Keys are lowercased and
                // trimmed, values are kept raw, and a repeated key keeps its last value:
                // "ID=5&x&=3&id=7" gives only id = 7.
                if (p > 0)
                {
                    string key = s.Substring(0, p).ToLower().Trim();
                    string val = p == s.Length ? "" : s.Substring(p + 1);
                    if (dic.ContainsKey(key))
                        dic[key] = val;
                    else
                        dic.Add(key, val);
                }
            }
        }

        public string GetValue(string key)
        {
            key = key.ToLower();
            if (dic == null)
                return "";
            if (dic.ContainsKey(key))
                return dic[key];

            return "";
        }
    }
}
