/*
 * Builds a stock-movement page for one item: after the admin check it looks the item up by the id
 * query value and reports a failure if it is absent. Otherwise it lists every sale, stock import
 * and material issue for that item, then renders the rows, the encoded item name and the remaining
 * stock into chitiettonkho.php. The connection is closed on both paths.
 */
using No1Lib.Db;
using No1Lib.Utils;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
using System.Collections.Generic;
using System.Net;

namespace WebProcessor
{
    class ChiTietTonKhoHandler : IHandler
    {
        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin())
                return;

            string id = query.GetValue("id");
            Database db = Utils.Db;
            DbConfig.Database = db;
            var m = new DbMapping.DMATHANGRow(id);
            if (m.IsNull)
                p.writeFailure("Không tìm thấy mặt hàng");
            else
            {
                // Each branch yields one signed movement. Sales and material issues fill SLXUAT
                // and imports fill SLNHAP, so SOLUONG = SLNHAP - SLXUAT is positive for stock in
                // and negative for stock out. Rows are ordered by date, then by creation time
                // within a day.
                string sql = @"SELECT A.*, A.SLNHAP - A.SLXUAT AS SOLUONG FROM
                            (
                                SELECT NGAY, TDONHANG.TIMECREATED, 'Bán hàng' AS DIENGIAI, SO, SOLUONG AS SLXUAT, 0 AS SLNHAP FROM TDONHANG INNER JOIN TDONHANGCHITIET ON TDONHANG.ID = TDONHANGCHITIET.TDONHANGID AND DMATHANGID = @DMATHANGID
                                UNION ALL
                                SELECT NGAY, TNHAPXUAT.TIMECREATED, 'Nhập kho' AS DIENGIAI, SO, 0, SOLUONG FROM TNHAPXUAT INNER JOIN TNHAPXUATCHITIET ON TNHAPXUAT.ID = TNHAPXUATCHITIET.TNHAPXUATID AND DMATHANGID = @DMATHANGID
                                UNION ALL
                                SELECT NGAY, TDONHANG.TIMECREATED, 'Xuất vật tư' AS DIENGIAI, SO, SOLUONG, 0 FROM TDONHANG INNER JOIN TXUATVATTU ON TDONHANG.ID = TXUATVATTU.TDONHANGID AND DMATHANGID = @DMATHANGID
                            ) A ORDER BY A.NGAY, A.TIMECREATED";
                FbCommand command = db.GetCommand(sql);
                // One binding serves all three @DMATHANGID occurrences in the query.
                command.Parameters.Add("@DMATHANGID", FbDbType.VarChar).Value = id;

                var dt = db.GetTable(command);
                command.Dispose();

                string template = @"<li>
	                                <h3>Ngày: [NGAY]</h3><span class=""ui-li-count"">[SOLUONG]</span>
	                                <p>Số phiếu [SO], [DIENGIAI]</p>
	                                </a>
	                                </li>";

                var data = new Dictionary<string, string>();
                data.Add("DATA", Utils.Replace(template, dt));
                data.Add("MATHANG", WebUtility.HtmlEncode(m.NAME));

                // Sums SOLUONG over all rows. For example, an import of 10, a sale of 3 and an
                // issue of 2 give +10, -3 and -2, so TON is 5.
                decimal ton = ConvertTo.Decimal(dt.Compute("SUM(SOLUONG)", ""));
                data.Add("TON", ton.ToString());

                p.writeFile("chitiettonkho.php", data);
            }
            db.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {
        }
    }
}
