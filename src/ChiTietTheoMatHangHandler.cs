/*
 * Builds an admin report of paid sales per item over a date range, grouped by item group. OnGet
 * picks one of three SQL texts by Utils.Module, may swap the cost column and add a group filter,
 * then runs the query once and splits the rows by group in memory. It renders a collapsible HTML
 * section with totals for each group. A second query on the same command adds the discount and
 * service-fee figures, and the grand totals fill the chitiettheomathang.php template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace WebProcessor
{
    class ChiTietTheoMatHangHandler : IHandler
    {
        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            DateTime fromDate, toDate;
            Utils.GetDateRangeByQuery(p, query, out fromDate, out toDate);
            string laitheo = query.GetValue("laitheo");
            string nhom = query.GetValue("nhom");

            // Default layout: one row per item, unit price, cost and group, so the same item sold
            // at two prices gives two rows. When nhom is set, the group filter goes into the ON
            // clause of the DMATHANG join. TILEDOANHTHU is the margin on the selling price: a
            // price of 100 and a cost of 80 give 100 * 20 / 100 = 20. A null or zero price gives
            // 0.
            string sql = @"SELECT TENHANG, DNHOMMATHANGID, (SELECT NAME FROM DDONVITINH WHERE ID = DDONVITINHID), TDONHANGCHITIET.DONGIA, SUM(TDONHANGCHITIET.SOLUONG) AS SOLUONG, SUM(TDONHANGCHITIET.THANHTIEN) AS TIENBAN, 
	                        TDONHANGCHITIET.GIAVON AS GIANHAP,
	                        SUM(TDONHANGCHITIET.SOLUONG * TDONHANGCHITIET.GIAVON) AS TIENNHAP,
	                        SUM((TDONHANGCHITIET.DONGIA - TDONHANGCHITIET.GIAVON) * TDONHANGCHITIET.SOLUONG) AS LAI,
	                        CASE WHEN (TDONHANGCHITIET.DONGIA IS NULL OR TDONHANGCHITIET.DONGIA = 0) THEN 0 ELSE 100 * (TDONHANGCHITIET.DONGIA - TDONHANGCHITIET.GIAVON) / TDONHANGCHITIET.DONGIA END AS TILEDOANHTHU
	                        FROM TDONHANGCHITIET INNER JOIN TDONHANG ON TDONHANG.ID = TDONHANGCHITIET.TDONHANGID
	                        INNER JOIN DMATHANG ON DMATHANG.ID = TDONHANGCHITIET.DMATHANGID
                            " + (nhom.Length == 0 ? "" : " AND DNHOMMATHANGID = @NHOM ") + @"
	                        WHERE TDONHANG.STATUS = 30 AND DATHANHTOAN = 30 AND TDONHANG.NGAY BETWEEN @TUNGAY AND @DENNGAY
	                        AND DATHANHTOAN = 30
	                        GROUP BY TENHANG, TDONHANGCHITIET.DONGIA, TDONHANGCHITIET.GIAVON, DDONVITINHID, DNHOMMATHANGID";
            if (Utils.Module == MODULE.Shop)
            {
                // Shop layout: quantity is SLXUAT minus SLNHAP, with nulls taken as 0, and the
                // shown price applies the line discount, so DONGIA 200 with GIAMGIA 10 shows 180.
                // GIAMGIA is in the GROUP BY, so lines with different discounts stay apart.
                sql = @"SELECT DMATHANG.NAME AS TENHANG, DNHOMMATHANGID, (SELECT NAME FROM DDONVITINH WHERE ID = DDONVITINHID), TDONHANGCHITIET.DONGIA * (1 - COALESCE(TDONHANGCHITIET.GIAMGIA, 0) / 100) AS DONGIA, SUM(COALESCE(SLXUAT, 0) - COALESCE(SLNHAP, 0)) AS SOLUONG, SUM(TDONHANGCHITIET.THANHTIEN) AS TIENBAN, 
	                        TDONHANGCHITIET.GIAVON AS GIANHAP,
 	                        SUM((COALESCE(SLXUAT, 0) - COALESCE(SLNHAP, 0)) * TDONHANGCHITIET.GIAVON) AS TIENNHAP,
	                        SUM((TDONHANGCHITIET.DONGIA - TDONHANGCHITIET.GIAVON) * (COALESCE(SLXUAT, 0) - COALESCE(SLNHAP, 0))) AS LAI,
	                        CASE WHEN (TDONHANGCHITIET.DONGIA IS NULL OR TDONHANGCHITIET.DONGIA = 0) THEN 0 ELSE 100 * (TDONHANGCHITIET.DONGIA - TDONHANGCHITIET.GIAVON) / TDONHANGCHITIET.DONGIA END AS TILEDOANHTHU
	                        FROM TDONHANGCHITIET INNER JOIN TDONHANG ON TDONHANG.ID = TDONHANGCHITIET.TDONHANGID
	                        INNER JOIN DMATHANG ON DMATHANG.ID = TDONHANGCHITIET.DMATHANGID
                            " + (nhom.Length == 0 ? "" : " AND DNHOMMATHANGID = @NHOM ") + @"
	                        WHERE TDONHANG.STATUS = 30 AND DATHANHTOAN = 30 AND TDONHANG.NGAY BETWEEN @TUNGAY AND @DENNGAY
	                        AND DATHANHTOAN = 30
	                        GROUP BY TENHANG, TDONHANGCHITIET.GIAMGIA, TDONHANGCHITIET.DONGIA, TDONHANGCHITIET.GIAVON, DDONVITINHID, DNHOMMATHANGID";
            }
            else if (Utils.Module == MODULE.NewSM)
            {
                // NewSM uses the Shop columns but filters on LOAIPHIEU = 0 instead of DATHANHTOAN
                // = 30.
                sql = @"SELECT DMATHANG.NAME AS TENHANG, DNHOMMATHANGID, (SELECT NAME FROM DDONVITINH WHERE ID = DDONVITINHID), TDONHANGCHITIET.DONGIA * (1 - COALESCE(TDONHANGCHITIET.GIAMGIA, 0) / 100) AS DONGIA, SUM(COALESCE(SLXUAT, 0) - COALESCE(SLNHAP, 0)) AS SOLUONG, SUM(TDONHANGCHITIET.THANHTIEN) AS TIENBAN, 
	                        TDONHANGCHITIET.GIAVON AS GIANHAP,
 	                        SUM((COALESCE(SLXUAT, 0) - COALESCE(SLNHAP, 0)) * TDONHANGCHITIET.GIAVON) AS TIENNHAP,
	                        SUM((TDONHANGCHITIET.DONGIA - TDONHANGCHITIET.GIAVON) * (COALESCE(SLXUAT, 0) - COALESCE(SLNHAP, 0))) AS LAI,
	                        CASE WHEN (TDONHANGCHITIET.DONGIA IS NULL OR TDONHANGCHITIET.DONGIA = 0) THEN 0 ELSE 100 * (TDONHANGCHITIET.DONGIA - TDONHANGCHITIET.GIAVON) / TDONHANGCHITIET.DONGIA END AS TILEDOANHTHU
	                        FROM TDONHANGCHITIET INNER JOIN TDONHANG ON TDONHANG.ID = TDONHANGCHITIET.TDONHANGID
	                        INNER JOIN DMATHANG ON DMATHANG.ID = TDONHANGCHITIET.DMATHANGID
                            " + (nhom.Length == 0 ? "" : " AND DNHOMMATHANGID = @NHOM ") + @"
	                        WHERE TDONHANG.STATUS = 30 AND LOAIPHIEU = 0 AND TDONHANG.NGAY BETWEEN @TUNGAY AND @DENNGAY
	                        AND LOAIPHIEU = 0
	                        GROUP BY TENHANG, TDONHANGCHITIET.GIAMGIA, TDONHANGCHITIET.DONGIA, TDONHANGCHITIET.GIAVON, DDONVITINHID, DNHOMMATHANGID";
            }
            // Plain text replacement hits every use of GIAVON: the select list, the sums and the
            // GROUP BY. Cost, import value, profit and margin then all come from the item's
            // DMATHANG.GIANHAP rather than from the cost stored on the order line.
            if (laitheo == "GIANHAP")
            {
                sql = sql.Replace("TDONHANGCHITIET.GIAVON", "DMATHANG.GIANHAP");
            }
            Dictionary<string, string> dicData = new Dictionary<string, string>();
            No1Lib.Db.Database db = Utils.Db;
            FirebirdSql.Data.FirebirdClient.FbCommand cmd = db.GetCommand(sql);
            // Bound in every case, though the SQL names @NHOM only when nhom is non-empty. All
            // three parameters stay on cmd and are reused by the second query.
            cmd.Parameters.Add("@NHOM", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar).Value = nhom;
            cmd.Parameters.Add("@TUNGAY", FirebirdSql.Data.FirebirdClient.FbDbType.Date).Value = fromDate;
            cmd.Parameters.Add("@DENNGAY", FirebirdSql.Data.FirebirdClient.FbDbType.Date).Value = toDate;
            DataTable dt = db.GetTable(cmd);
            // Active groups, sorted by name, set the order of the sections. Report rows whose
            // group is not in this list appear nowhere and add nothing to the totals.
            DataTable dtNhom = db.GetTable("SELECT ID, NAME FROM DNHOMMATHANG WHERE STATUS = 30 ORDER BY NAME");

            StringBuilder builder = new StringBuilder();
            decimal totalImport = 0, totalSales = 0, totalQuantity = 0;
            foreach (DataRow dr in dtNhom.Rows)
            {
                // The group ID is compared as a quoted string in the DataTable filter.
                DataRow[] rows = dt.Select("DNHOMMATHANGID='" + dr["ID"].ToString() + "'");
                if (rows.Length > 0)
                {
                    // Clone copies only the columns, so the imported rows form a table holding one
                    // group, which Compute and Utils.Replace then work on alone.
                    DataTable dtNhom2 = dt.Clone();
                    foreach (DataRow dr2 in rows)
                    {
                        dtNhom2.ImportRow(dr2);
                    }
                    string rowHtml = @"<div data-role='collapsible' data-theme='b'>
                                        <h3>[TENNHOM]<br> SL: [TONGSOLUONG], GT nhập: [GIATRINHAP], GT bán: [GIATRIBAN], Lãi: [TILE]</h3>                                        
                                        <ul data-role=""listview"" data-inset=""true"">
                                        [DATA]
                                        </ul>
                                        </div>";
                    string itemHtml = @"<li>			                                
			                                <h3>[TENHANG]</h3><span class=""ui-li-count"">Số lượng [SOLUONG]</span>
                                            <span class=""col1"">Giá nhập:</span><span class=""col1"">[GIANHAP]</span><span class=""col1"">GT nhập:</span><span class=""col1"">[TIENNHAP]</span><br>
                                            <span class=""col1"">Giá bán:</span><span class=""col1"">[DONGIA] </span><span class=""col1"">GT bán:</span><span class=""col1"">[TIENBAN]</span><br>
                                            <span class=""col1"">Lãi:</span><span class=""col1"">[LAI]</span><span class=""col1"">Tỉ lệ lãi:</span><span class=""col1"">[TILEDOANHTHU]%</span>			                                
			                                </li>";

                    // Compute returns DBNull when no rows have a value, and ConvertTo.Decimal
                    // turns that into 0.
                    decimal giatrinhap = No1Lib.Utils.ConvertTo.Decimal(dtNhom2.Compute("SUM(TIENNHAP)", ""));
                    decimal giatriban = No1Lib.Utils.ConvertTo.Decimal(dtNhom2.Compute("SUM(TIENBAN)", ""));
                    decimal soluong = No1Lib.Utils.ConvertTo.Decimal(dtNhom2.Compute("SUM(SOLUONG)", ""));
                    // Group markup over import value, truncated by the int cast: an import value
                    // of 800 and sales of 1000 give 200 * 100 / 800 = 25%. A zero import value
                    // shows 100%.
                    string tile = giatrinhap == 0 ? "100%" : (int)((giatriban - giatrinhap) * 100 / giatrinhap) + "%";
                    string items = Utils.Replace(itemHtml, dtNhom2);
                    Dictionary<string, string> dicData2 = new Dictionary<string, string>();
                    dicData2.Add("TONGSOLUONG", soluong.ToString("n0"));
                    dicData2.Add("GIATRINHAP", giatrinhap.ToString("n0"));
                    dicData2.Add("GIATRIBAN", giatriban.ToString("n0"));
                    dicData2.Add("TILE", tile);
                    dicData2.Add("DATA", items);
                    dicData2.Add("TENNHOM", dr["NAME"].ToString());
                    // The grand totals add only groups that had rows.
                    totalImport += giatrinhap;
                    totalSales += giatriban;
                    totalQuantity += soluong;
                    builder.AppendLine(Utils.Replace(rowHtml, dicData2));
                }
            }
            sql = "SELECT SUM(TONGCONGGIAMGIA), SUM(PHIDICHVU) FROM TDONHANG WHERE NGAY BETWEEN @TUNGAY AND @DENNGAY";
            // Shop and NewSM sum TONGGIAMGIA, other modules TONGCONGGIAMGIA. The second column is
            // 0 in both branches, so phidichvu is always 0. These sums use only the date range,
            // with no status or group condition.
            if (Utils.Module == MODULE.Shop || Utils.Module == MODULE.NewSM)
            {
                sql = "SELECT SUM(TONGGIAMGIA), 0 FROM TDONHANG WHERE NGAY BETWEEN @TUNGAY AND @DENNGAY";
            }
            else
            {
                sql = "SELECT SUM(TONGCONGGIAMGIA), 0 FROM TDONHANG WHERE NGAY BETWEEN @TUNGAY AND @DENNGAY";
            }
            // Reusing cmd keeps @TUNGAY and @DENNGAY bound for this query.
            cmd.CommandText = sql;
            DataRow dr1 = db.GetFirstRow(cmd);
            cmd.Dispose();
            decimal giamgia = No1Lib.Utils.ConvertTo.Decimal(dr1[0]);
            decimal phidichvu = No1Lib.Utils.ConvertTo.Decimal(dr1[1]);
            dicData.Add("DATA", builder.ToString());
            dicData.Add("GIAMGIA", giamgia.ToString("n0"));
            dicData.Add("PHIDICHVU", phidichvu.ToString("n0"));
            dicData.Add("TIENNHAP", totalImport.ToString("n0"));
            dicData.Add("TIENBAN", totalSales.ToString("n0"));
            dicData.Add("TONGSOLUONG", totalQuantity.ToString("n0"));
            // Net profit subtracts the discounts and adds the fee. Sales 1000, import 800,
            // discount 50 and fee 0 give 150, and TILELAI is then 150 * 100 / 800 = 18.75, cut to
            // 18%.
            decimal totalProfit = totalSales - totalImport - giamgia + phidichvu;
            dicData.Add("TONGLAI", totalProfit.ToString("n0"));
            dicData.Add("TILELAI", totalImport == 0 ? "100%" : ((int)(totalProfit * 100 / totalImport)).ToString("n0") + "%");
            p.writeFile("chitiettheomathang.php", dicData);
            // Closes the connection once both queries and the render are done.
            db.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }
    }
}
