// Stand-in for the maker's DbMapping library, which is not in the sources: one row of a table by
// its ID, read through DbConfig.Database, with the columns the handlers read. A row that is not
// there gives "" and 0.
using System;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using No1Lib.Db;
using No1Lib.Utils;

namespace DbMapping
{
    public class TableRow
    {
        DataRow row;

        public TableRow(DataRow row)
        {
            this.row = row;
        }

        public TableRow(string table, string id)
        {
            using (FbCommand command = DbConfig.Database.GetCommand("SELECT * FROM " + table + " WHERE ID = @ID"))
            {
                command.Parameters.Add("@ID", FbDbType.VarChar).Value = id;
                row = DbConfig.Database.GetFirstRow(command);
            }
        }

        public bool IsNull
        {
            get { return row == null; }
        }

        public object this[string column]
        {
            get { return row == null ? "" : row[column]; }
        }

        public bool IsNullValue(string column)
        {
            return row == null || row[column] == DBNull.Value;
        }

        protected string Text(string column)
        {
            return this[column].ToString();
        }

        protected decimal Number(string column)
        {
            return ConvertTo.Decimal(this[column]);
        }

        protected DateTime Date(string column)
        {
            return ConvertTo.Date(this[column]);
        }
    }

    public static class TDONHANGInfo
    {
        public const string KETTHUC = "KETTHUC";
    }

    public class TDONHANGRow : TableRow
    {
        public TDONHANGRow(string id) : base("TDONHANG", id) { }
        public int SO { get { return ConvertTo.Int(this["SO"]); } }
        public DateTime NGAY { get { return Date("NGAY"); } }
        public DateTime BATDAU { get { return Date("BATDAU"); } }
        public DateTime KETTHUC { get { return Date("KETTHUC"); } }
        public string USERCREATEDID { get { return Text("USERCREATEDID"); } }
        public string USERTHANHTOANID { get { return Text("USERTHANHTOANID"); } }
        public string DKHACHHANGID { get { return Text("DKHACHHANGID"); } }
        public string DBANID { get { return Text("DBANID"); } }
        public decimal TIENNUOC { get { return Number("TIENNUOC"); } }
        public decimal TIENBAN { get { return Number("TIENBAN"); } }
        public decimal TONGGIAMGIA { get { return Number("TONGGIAMGIA"); } }
        public decimal TONGCONGGIAMGIA { get { return Number("TONGCONGGIAMGIA"); } }
        public decimal TONGCONG { get { return Number("TONGCONG"); } }
    }

    public class TDONHANGCHITIETRow : TableRow
    {
        public TDONHANGCHITIETRow(DataRow row) : base(row) { }
        public decimal SOLUONG { get { return Number("SOLUONG"); } }
        public decimal DONGIA { get { return Number("DONGIA"); } }
        public decimal THANHTIEN { get { return Number("THANHTIEN"); } }
    }

    public class NamedRow : TableRow
    {
        public NamedRow(string table, string id) : base(table, id) { }
        public string NAME { get { return Text("NAME"); } }
    }

    public class SUSERRow : NamedRow
    {
        public SUSERRow(string id) : base("SUSER", id) { }
    }

    public class DKHACHHANGRow : NamedRow
    {
        public DKHACHHANGRow(string id) : base("DKHACHHANG", id) { }
    }

    public class DBANRow : NamedRow
    {
        public DBANRow(string id) : base("DBAN", id) { }
    }

    public class DMATHANGRow : NamedRow
    {
        public DMATHANGRow(string id) : base("DMATHANG", id) { }
    }
}
