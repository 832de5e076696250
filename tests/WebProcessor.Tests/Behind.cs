using System;
using System.Globalization;
using System.Reflection;
using FirebirdSql.Data.FirebirdClient;
using WebProcessor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebProcessor.Tests
{
    /// <summary>
    /// Begins behind the licence check: a routine standing for the native component is set into
    /// Replacer and calls back every row; handlers are then reached through Utils.CreateHandler.
    /// </summary>
    static class Behind
    {
        static Behind()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            FieldInfo field = typeof(Replacer).GetField("DllRegisterServer", BindingFlags.NonPublic | BindingFlags.Static);
            field.SetValue(null, Delegate.CreateDelegate(field.FieldType, typeof(Behind).GetMethod("Component", BindingFlags.NonPublic | BindingFlags.Static)));
        }

        static void Component(string machineCode, uint key, int count, Delegate callback, Delegate callbackError)
        {
            for (int i = 0; i < count; i++)
                callback.DynamicInvoke(i);
        }

        /// <summary>Logs the admin of the schema in and answers the page of an address.</summary>
        public static string Get(string url)
        {
            Assert.Equal(LoginStatus.Ok, OutputHelper.Login("admin", "admin"));
            int pos = url.IndexOf('?');
            Queries query = new Queries();
            query.SetData(pos < 0 ? "" : url.Substring(pos + 1));
            OutputHelper output = new OutputHelper();
            Utils.CreateHandler(pos < 0 ? url : url.Substring(0, pos)).OnGet(output, query);
            return output.GetOutput();
        }

        /// <summary>Each part stands in the page after the one before it.</summary>
        public static void InOrder(string page, params string[] parts)
        {
            int pos = 0;
            foreach (string part in parts)
            {
                pos = page.IndexOf(part, pos);
                Assert.True(pos >= 0, "Not in order: " + part);
            }
        }

        /// <summary>Empties the tables.</summary>
        public static void Clear(params string[] tables)
        {
            foreach (string table in tables)
                Execute("DELETE FROM " + table);
        }

        /// <summary>Inserts one row for each group of values, as many as the columns.</summary>
        public static void Insert(string table, string columns, params object[] values)
        {
            int count = columns.Split(',').Length;
            string names = "";
            for (int i = 0; i < count; i++)
                names += (i == 0 ? "@P" : ", @P") + i;
            for (int row = 0; row < values.Length; row += count)
                Execute("INSERT INTO " + table + " (" + columns + ") VALUES (" + names + ")", values[row..(row + count)]);
        }

        public static void Execute(string sql, params object[] values)
        {
            using (FbConnection connection = new FbConnection(Utils.ConnectionString))
            using (FbCommand command = new FbCommand(sql, connection))
            {
                connection.Open();
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@P" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }
    }
}
