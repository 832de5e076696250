// Stand-in for the maker's No1Lib.Db.Database, which is not in the sources: the members the
// project calls, done on a FirebirdSql.Data.FirebirdClient connection.
using System;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace No1Lib.Db
{
    public class Database
    {
        FbConnection connection;

        public bool Connected { get; private set; }

        /// <summary>
        /// Opens the connection at once; Connected stays false when it cannot, and every query
        /// then gives an empty table.
        /// </summary>
        public Database(string connectionString)
        {
            try
            {
                connection = new FbConnection(connectionString);
                connection.Open();
                Connected = true;
            }
            catch (Exception)
            {
                Connected = false;
            }
        }

        public void Disconnect()
        {
            if (connection != null) connection.Close();
        }

        public FbCommand GetCommand(string sql)
        {
            return new FbCommand(sql, connection);
        }

        public DataTable GetTable(string sql)
        {
            using (FbCommand command = GetCommand(sql))
            {
                return GetTable(command);
            }
        }

        public DataTable GetTable(FbCommand command)
        {
            DataTable table = new DataTable();
            if (Connected)
            {
                using (FbDataAdapter adapter = new FbDataAdapter(command))
                {
                    adapter.Fill(table);
                }
            }
            return table;
        }

        public DataRow GetFirstRow(FbCommand command)
        {
            DataTable table = GetTable(command);
            return table.Rows.Count == 0 ? null : table.Rows[0];
        }

        public object GetFirstField(FbCommand command)
        {
            DataRow row = GetFirstRow(command);
            return row == null ? null : row[0];
        }

        public object GetFirstField(string sql)
        {
            using (FbCommand command = GetCommand(sql))
            {
                return GetFirstField(command);
            }
        }
    }
}
