/*
 * Builds a totals report over TGIAHANTHE rows for each DLOAITHE type with STATUS 30, in SORTORDER
 * order, within the date range read from the query. Each type runs its own parameterised query.
 * Types with rows become a collapsible HTML group headed by their THANHTOAN sum and listing one
 * item per row, and each sum is also added to a grand total. The groups and the grand total fill
 * tonghopthe.php, and the shared connection is then disconnected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using No1Lib.Db;
using FirebirdSql.Data.FirebirdClient;
using No1Lib.Utils;

namespace WebProcessor
{
    class TongHopTheHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            DateTime fromDate, toDate;
            Utils.GetDateRangeByQuery(p, query, out fromDate, out toDate);
            Database database = Utils.Db;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            StringBuilder sbLoaiThe = new StringBuilder();
            decimal tongCong = 0;
            DataTable dt1 = database.GetTable("SELECT * FROM DLOAITHE WHERE STATUS = 30 ORDER BY SORTORDER");
            foreach (DataRow r in dt1.Rows)
            {
                // BETWEEN includes both bounds, and each bound is passed as FbDbType.Date.
                string sql = "SELECT NGAY, THANHTOAN, (SELECT NAME FROM DKHACHHANG WHERE ID = DKHACHHANGID) AS KHACHHANG FROM TGIAHANTHE\r\n"
                    + "WHERE NGAY BETWEEN @FromDate AND @ToDate AND DLOAITHEID= @DLOAITHEID";
                FbCommand cmd = database.GetCommand(sql);
                cmd.Parameters.Add("@FromDate", FbDbType.Date).Value = fromDate;
                cmd.Parameters.Add("@ToDate", FbDbType.Date).Value = toDate;
                cmd.Parameters.Add("@DLOAITHEID", FbDbType.VarChar).Value = r["ID"].ToString();
                DataTable dt = database.GetTable(cmd);
                // A type with no rows in the range emits no group and adds nothing to the grand
                // total.
                if (dt.Rows.Count == 0)
                    continue;
                else
                {
                    // DataTable.Compute sums THANHTOAN over the fetched rows. Rows of 100000 and
                    // 50000 give 150000, which is shown as "150,000" under n0 with comma grouping
                    // and added to tongCong.
                    decimal tong = ConvertTo.Decimal(dt.Compute("SUM(THANHTOAN)", ""));
                    tongCong += tong;
                    string templateGroup = "<div data-role='collapsible' data-theme='b'>\r\n"
                                    + "                                    <h3>LOẠI THẺ [NAME]: [TONG]</h3>\r\n"
                                    + "                                    <ul data-role=\"listview\" data-inset=\"true\">\r\n"
                                    + "                                    [DATA]\r\n"
                                    + "                                    </ul>\r\n"
                                    + "                                    </div>";
                    string templateListItem = "<li>\t\t                                \r\n"
                                        + "\t\t                                <h3>Khách hàng: [KHACHHANG]</h3><span class=\"ui-li-count\">Số tiền [THANHTOAN]</span>\r\n"
                                        + "\t\t                                <p>Ngày: [NGAY]</p>\t\t                                \r\n"
                                        + "\t\t                                </li>";
                    // The DataTable overload of Utils.Replace gets rows whose columns NGAY,
                    // THANHTOAN and KHACHHANG match the item template's placeholders.
                    string data = Utils.Replace(templateListItem, dt);

                    Dictionary<string, string> dic1 = new Dictionary<string, string>();
                    dic1.Add("NAME", r["NAME"].ToString());
                    dic1.Add("TONG", tong.ToString("n0"));
                    dic1.Add("DATA", data);
                    sbLoaiThe.AppendLine(Utils.Replace(templateGroup, dic1));
                }
            }
            dic.Add("DATA", sbLoaiThe.ToString());
            dic.Add("TONGCONG", tongCong.ToString("n0"));
            p.writeFile("tonghopthe.php", dic);
            database.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }
}
