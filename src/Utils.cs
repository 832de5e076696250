using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using No1Lib.Utils;

namespace WebProcessor
{
    static class Utils
    {
        /// <summary>The business module; Process sets it from SCONFIG before every request.</summary>
        public static MODULE Module = MODULE.Billiards;

        public static string ConnectionString = IniFile.GetString(SettingsFile, "Database", "ConnectionString");

        public static string SettingsFile
        {
            get { return Path.Combine(GetAppPath(), "WebProcessor.ini"); }
        }

        /// <summary>A new connection on every call; the caller disconnects it.</summary>
        public static No1Lib.Db.Database Db
        {
            get { return new No1Lib.Db.Database(ConnectionString); }
        }

        /// <summary>The handler of an address is the class named address + "Handler", case ignored.</summary>
        public static IHandler CreateHandler(string url)
        {
            Type type = Assembly.GetExecutingAssembly().GetTypes().FirstOrDefault(t => t.IsClass && typeof(IHandler).IsAssignableFrom(t)
                && t.Name.Equals(url + "Handler", StringComparison.OrdinalIgnoreCase));
            return type == null ? null : (IHandler)Activator.CreateInstance(type);
        }

        public static string GetAppPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>Templates, stylesheets and scripts stand in the web folder beside the program.</summary>
        public static string GetRealPath(string path)
        {
            return Path.Combine(GetAppPath(), "web", path);
        }

        public const string Placeholder = @"\[([A-Z]+)\]";

        /// <summary>Each [KEY] of the dictionary is replaced in one pass; other placeholders are left.</summary>
        public static string Replace(string template, Dictionary<string, string> values)
        {
            return Regex.Replace(template, Placeholder, m => values.ContainsKey(m.Groups[1].Value) ? values[m.Groups[1].Value] : m.Value);
        }

        public static string Replace(string template, DataTable dt)
        {
            return new Replacer().Replace(template, dt);
        }

        /// <summary>
        /// Reads fromDay/fromMonth/fromYear and toDay/toMonth/toYear; a date that does not form
        /// gives today.
        /// </summary>
        public static void GetDateRangeByQuery(OutputHelper p, Queries query, out DateTime fromDate, out DateTime toDate)
        {
            fromDate = GetDate(query, "from");
            toDate = GetDate(query, "to");
        }

        static DateTime GetDate(Queries query, string prefix)
        {
            try
            {
                return new DateTime(ConvertTo.Int(query.GetValue(prefix + "Year")), ConvertTo.Int(query.GetValue(prefix + "Month")), ConvertTo.Int(query.GetValue(prefix + "Day")));
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.Today;
            }
        }

        /// <summary>The options of a select: the active rows of a table, by name.</summary>
        public static string GetNhom(string table)
        {
            No1Lib.Db.Database db = Db;
            DataTable t = db.GetTable("SELECT ID, NAME FROM " + table + " WHERE STATUS = 30 ORDER BY NAME");
            db.Disconnect();
            StringBuilder sb = new StringBuilder();
            foreach (DataRow dr in t.Rows)
            {
                sb.Append("<option value=\"" + WebUtility.HtmlEncode(dr["ID"].ToString()) + "\">" + WebUtility.HtmlEncode(dr["NAME"].ToString()) + "</option>");
            }
            return sb.ToString();
        }
    }
}
