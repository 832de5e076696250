/*
 * Builds a receipts-and-payments summary for a date range, for admins only. The range is today
 * unless a fromDay query value is present, in which case Utils.GetDateRangeByQuery supplies both
 * ends. It lists slips with a payer and slips with a recipient as HTML rows, totals paid orders by
 * payment type and nets the slips against each other. Everything is written to the thuchi.php
 * template before the connection is closed.
 */
using No1Lib.Db;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
using No1Lib.Utils;
using System;
using System.Collections.Generic;

namespace WebProcessor
{
    class ThuChiHandler : IHandler
    {
        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin())
                return;

            DateTime fromDay = DateTime.Today;
            DateTime toDay = fromDay;
            if (query.GetValue("fromDay").Length > 0)
            {
                Utils.GetDateRangeByQuery(p, query, out fromDay, out toDay);
            }

            string sql = "SELECT NAME AS SOPHIEU, (SELECT NAME FROM SUSER WHERE ID = TTHUCHI.USERCREATEDID) AS TAOBOI, TENDOITUONG, SOTIEN, DIENGIAI FROM TTHUCHI WHERE NGAY BETWEEN @FromDate AND @ToDate AND LAPHIEUTHU = 30";
            Database db = Utils.Db;
            DbConfig.Database = db;
            FbCommand command = db.GetCommand(sql);
            command.Parameters.Add("@FromDate", FbDbType.Date).Value = fromDay;
            command.Parameters.Add("@ToDate", FbDbType.Date).Value = toDay;
            var dtThu = db.GetTable(command);

            var dic = new Dictionary<string, string>();
            string template = "<li><h3>Số phiếu: [SOPHIEU]</h3><span class=\"ui-li-count\">Số tiền: [SOTIEN]</span><p>Người nộp: [TENDOITUONG]</p><p>Diễn giải: [DIENGIAI]</p><p>Tạo bởi: [TAOBOI]</p></li>";
            dic.Add("THUCHITIET", Utils.Replace(template, dtThu));

            sql = "SELECT NAME AS SOPHIEU, TENDOITUONG, (SELECT NAME FROM SUSER WHERE ID = TTHUCHI.USERCREATEDID) AS TAOBOI, SOTIEN, DIENGIAI FROM TTHUCHI WHERE NGAY BETWEEN @FromDate AND @ToDate AND LAPHIEUTHU = 0";
            // Only the text changes; the two date parameters stay bound on the same command for
            // every later query.
            command.CommandText = sql;
            var dtChi = db.GetTable(command);
            template = "<li><h3>Số phiếu: [SOPHIEU]</h3><span class=\"ui-li-count\">Số tiền: [SOTIEN]</span><p>Người nhận: [TENDOITUONG]</p><p>Diễn giải: [DIENGIAI]</p><p>Tạo bởi: [TAOBOI]</p></li>";
            dic.Add("CHICHITIET", Utils.Replace(template, dtChi));

            //trong ngay
            sql = @"SELECT SUM(TIENTHANHTOANNGAY) FROM TDONHANG WHERE NGAY BETWEEN @FromDate AND @ToDate AND DATHANHTOAN = 30 AND COALESCE(LOAITHANHTOAN, 0) = 0";
            // COALESCE makes a missing LOAITHANHTOAN count as 0, so those orders join this first
            // sum.
            command.CommandText = sql;
            decimal ddhTienMat = ConvertTo.Decimal(db.GetFirstField(command));

            //tien the
            sql = @"SELECT SUM(TIENTHANHTOANNGAY) FROM TDONHANG WHERE NGAY BETWEEN @FromDate AND @ToDate AND DATHANHTOAN = 30 AND COALESCE(LOAITHANHTOAN, 0) = 2";
            command.CommandText = sql;
            decimal ddhTienThe = ConvertTo.Decimal(db.GetFirstField(command));


            //tong don hang trong ngay (uoc gia)
            sql = @"SELECT SUM(TIENTHANHTOANNGAY) FROM TDONHANG WHERE NGAY BETWEEN @FromDate AND @ToDate AND DATHANHTOAN = 30";
            command.CommandText = sql;
            decimal ddh = ConvertTo.Decimal(db.GetFirstField(command));
            // n0 rounds to whole numbers and uses the current culture's group separators.
            dic.Add("THUDONHANG", ddh.ToString("n0"));
            dic.Add("TIENMAT", ddhTienMat.ToString("n0"));
            dic.Add("TIENTHE", ddhTienThe.ToString("n0"));
            // The remainder is every paid order not of type 0 or 2. For example, a total of
            // 1,000,000 with 600,000 of type 0 and 300,000 of type 2 leaves 100,000.
            dic.Add("NGANHANG", (ddh - ddhTienMat - ddhTienThe).ToString("n0"));

            // Each row of the first table adds its SOTIEN and each row of the second subtracts it.
            // Slips of 200,000 and 50,000 give 150,000, so with the figures above TONG is
            // 1,150,000 and TONGTIENMAT is 750,000.
            decimal ttc = 0;
            foreach (DataRow dr in dtThu.Rows)
            {
                ttc += ConvertTo.Decimal(dr["SOTIEN"]);
            }
            foreach (DataRow dr in dtChi.Rows)
            {
                ttc -= ConvertTo.Decimal(dr["SOTIEN"]);
            }
            dic.Add("TONGTHUCHI", ttc.ToString("n0"));
            dic.Add("TONG", (ddh + ttc).ToString("n0"));
            dic.Add("TONGTIENMAT", (ddhTienMat + ttc).ToString("n0"));

            p.writeFile("thuchi.php", dic);
            db.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {
        }
    }
}
