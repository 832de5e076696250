using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using No1Lib.Db;
namespace WebProcessor
{
    /// <summary>
    /// Filter page for doanhthutheoloaithe; NGAY, THANG and NAM start at today's date.
    /// </summary>
    internal class LocDoanhThuTheoLoaiTheHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            // A true result means the refusal page is already written, so return without writing
            // more.
            if (p.ReturnIfNotAdmin()) return;


            Dictionary<string, string>
            result = new Dictionary<string, string>();

            // Server's local date; the fields go out unpadded, e.g. 5 rather than 05.
            var val = DateTime.Today;

            result.Add("NGAY", val.Day.ToString());
            result.Add("THANG", val.Month.ToString());
            result.Add("NAM", val.Year.ToString());
            p.writeFile("locdoanhthutheoloaithe.php", result);
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }

    /// <summary>
    /// Counts and sums TGIAHANTHE rows per DLOAITHE name between the two dates; TONGCONG is the sum
    /// of all shown rows.
    /// </summary>
    internal class DoanhThuTheoLoaiTheHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            DateTime fromDate, toDate;
            // BETWEEN below includes both fromDate and toDate.
            Utils.GetDateRangeByQuery(p, query, out fromDate, out toDate);
            Database db = Utils.Db;
            // Transaction types 9 and 5 are left out. Grouping also by DLOAIGIAODICHID gives a
            // card type one row per transaction type, so a name can appear more than once. The
            // LEFT JOIN keeps rows with no matching card type, under a null name.
            string sql = @"SELECT DLOAITHE.NAME AS DLOAITHENAME,
COUNT(*) AS THANHTOAN,
SUM(TGIAHANTHE.DOANHSO) AS DOANHSO 
FROM TGIAHANTHE LEFT OUTER JOIN DLOAITHE DLOAITHE ON DLOAITHE.ID = TGIAHANTHE.DLOAITHEID 
LEFT OUTER JOIN DLOAIGIAODICH DLOAIGIAODICH ON DLOAIGIAODICH.ID = TGIAHANTHE.DLOAIGIAODICHID 
WHERE (DLOAIGIAODICHID <>'9' AND DLOAIGIAODICHID <> '5') 
AND NGAY BETWEEN @FromDate AND @ToDate
GROUP BY DLOAITHE.NAME,TGIAHANTHE.DLOAIGIAODICHID";
            FbCommand cmd = db.GetCommand(sql);
            cmd.Parameters.Add("@FromDate", FbDbType.Date).Value = fromDate;
            cmd.Parameters.Add("@ToDate", FbDbType.Date).Value = toDate;
            DataTable thanhtoans = db.GetTable(cmd);
            cmd.Dispose();
            // SUM over no rows gives DBNull, so it goes through ConvertTo.Decimal; a plain cast
            // would throw.
            decimal tonggiatri = No1Lib.Utils.ConvertTo.Decimal(thanhtoans.Compute("SUM(DOANHSO)", ""));
            // The bracketed names must match the column aliases of the query.
            string replaceString = "<li>[DLOAITHENAME], Số lượt đk: [THANHTOAN]<span class=\"ui-li-count\">Doanh số: [DOANHSO]</span></li>";
            string result = Utils.Replace(replaceString, thanhtoans);
            Dictionary<string, string> infos = new Dictionary<string, string>();
            infos.Add("DATA", result);
            // n0 uses the thousands separator of the current culture and no decimals: 1234567.8
            // gives 1,234,568 under en-US.
            infos.Add("TONGCONG", tonggiatri.ToString("n0"));
            p.writeFile("doanhthutheoloaithe.php", infos);
            db.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }

    internal class LocDoanhThuTheoHinhThucHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;


            Dictionary<string, string>
            result = new Dictionary<string, string>();

            var val = DateTime.Today;

            result.Add("NGAY", val.Day.ToString());
            result.Add("THANG", val.Month.ToString());
            result.Add("NAM", val.Year.ToString());
            p.writeFile("locdoanhthutheohinhthuc.php", result);
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }

    /// <summary>
    /// Same as doanhthutheoloaithe but grouped by DLOAIGIAODICH name.
    /// </summary>
    internal class DoanhThuTheoHinhThucHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            DateTime fromDate, toDate;
            Utils.GetDateRangeByQuery(p, query, out fromDate, out toDate);
            Database db = Utils.Db;
            // Only type 9 is left out here, so type 5 counts, unlike the per-card-type report.
            // Grouping by name merges types that share a name.
            string sql = @"SELECT DLOAIGIAODICH.NAME AS DLOAIGIAODICHNAME,
SUM(TGIAHANTHE.DOANHSO) AS DOANHSO,
COUNT(*) AS THANHTOAN
FROM TGIAHANTHE LEFT OUTER JOIN DLOAIGIAODICH 
ON DLOAIGIAODICH.ID = TGIAHANTHE.DLOAIGIAODICHID 
WHERE (TGIAHANTHE.DLOAIGIAODICHID <>'9') 
AND TGIAHANTHE.NGAY BETWEEN @FromDate AND @ToDate
GROUP BY DLOAIGIAODICH.NAME";
            FbCommand cmd = db.GetCommand(sql);
            cmd.Parameters.Add("@FromDate", FbDbType.Date).Value = fromDate;
            cmd.Parameters.Add("@ToDate", FbDbType.Date).Value = toDate;
            DataTable thanhtoans = db.GetTable(cmd);
            cmd.Dispose();
            // Same DBNull handling as the per-card-type total.
            decimal tonggiatri = No1Lib.Utils.ConvertTo.Decimal(thanhtoans.Compute("SUM(DOANHSO)", ""));
            string replaceString = "<li>[DLOAIGIAODICHNAME], Số lượt đk: [THANHTOAN]<span class=\"ui-li-count\">Doanh số: [DOANHSO]</span></li>";
            string result = Utils.Replace(replaceString, thanhtoans);
            Dictionary<string, string> infos = new Dictionary<string, string>();
            infos.Add("DATA", result);
            infos.Add("TONGCONG", tonggiatri.ToString("n0"));
            p.writeFile("doanhthutheohinhthuc.php", infos);
            db.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }

    internal class LocChiTietBanTheHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;


            Dictionary<string, string>
            result = new Dictionary<string, string>();

            var val = DateTime.Today;

            result.Add("NGAY", val.Day.ToString());
            result.Add("THANG", val.Month.ToString());
            result.Add("NAM", val.Year.ToString());
            p.writeFile("locchitietbanthe.php", result);
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }

    /// <summary>
    /// Lists each TGIAHANTHE row between the dates under its transaction type, with per-group and
    /// overall TONGCONG totals.
    /// </summary>
    internal class ChiTietBanTheHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            DateTime fromDate, toDate;
            Utils.GetDateRangeByQuery(p, query, out fromDate, out toDate);
            // INNER JOINs drop rows whose customer or card type is missing. LOAITHE is the
            // customer's current card type through DKHACHHANG.DLOAITHEID, not one stored on the
            // row.
            string sql = @"SELECT NGAY, DKHACHHANG.NAME AS TENKHACH, DKHACHHANG.DIACHI, DKHACHHANG.DIENTHOAI,
DLOAITHE.NAME AS LOAITHE, TGIAHANTHE.TUNGAY, TGIAHANTHE.DENNGAY, TONGCONG,
DLOAIGIAODICHID
FROM TGIAHANTHE
INNER JOIN DKHACHHANG ON TGIAHANTHE.DKHACHHANGID = DKHACHHANG.ID
INNER JOIN DLOAITHE ON DKHACHHANG.DLOAITHEID = DLOAITHE.ID
WHERE NGAY BETWEEN @FromDate AND @ToDate";
            Dictionary<string, string>
            result = new Dictionary<string, string>();

            Database db = Utils.Db;
            FbCommand cmd = db.GetCommand(sql);
            cmd.Parameters.Add("@FromDate", FbDbType.Date).Value = fromDate;
            cmd.Parameters.Add("@ToDate", FbDbType.Date).Value = toDate;
            DataTable thanhtoans = db.GetTable(cmd);
            cmd.Dispose();
            // Only types with STATUS 30 get a section, in SORTORDER; rows of other types are
            // fetched but neither shown nor counted in the total.
            DataTable thanhtoanNhoms = db.GetTable("SELECT ID, NAME FROM DLOAIGIAODICH WHERE STATUS = 30 ORDER BY SORTORDER");
            StringBuilder sb = new StringBuilder();
            decimal tonggiatri = 0;
            foreach (DataRow thanhtoanNhom in thanhtoanNhoms.Rows)
            {
                DataRow[] datas = thanhtoans.Select("DLOAIGIAODICHID='" + thanhtoanNhom["ID"].ToString() + "'");
                // Types with no rows in the range produce no section.
                if (datas.Length > 0)
                {
                    // Clone copies the columns but no rows, so the template sees this group's rows
                    // alone.
                    DataTable tmp = thanhtoans.Clone();
                    foreach (DataRow dr in datas)
                    {
                        tmp.ImportRow(dr);
                    }

                    string replaceStringBig = @"<div data-role='collapsible' data-theme='b'>
                                        <h3>[NAME]<br> Tổng: [TONGGIATRI]</h3>
                                        <ul data-role=""listview"" data-inset=""true"">
                                        [DATA]
                                        </ul>
                                        </div>";


                    string replaceString = @"<li>			                                
			                                <h3>[TENKHACH]</h3><span class=""ui-li-count"">Đơn giá [TONGCONG]</span>
                                            <span class=""col1"">Ngày:</span><span class=""col1"">[NGAY]</span><span class=""col1"">Loại thẻ:</span><span class=""col1"">[LOAITHE]</span><br>
                                            <span class=""col1"">Địa chỉ:</span><span class=""col1"">[DIACHI] </span><span class=""col1"">Điện thoại:</span><span class=""col1"">[DIENTHOAI]</span><br>
                                            <span class=""col1"">Từ ngày:</span><span class=""col1"">[TUNGAY]</span><span class=""col1"">Đến ngày:</span><span class=""col1"">[DENNGAY]</span>                                            
			                                </li>";
                    // Group total; it is added into tonggiatri, so the page total covers only the
                    // shown groups.
                    decimal tm = No1Lib.Utils.ConvertTo.Decimal(tmp.Compute("SUM(TONGCONG)", ""));
                    string result2 = Utils.Replace(replaceString, tmp);
                    Dictionary<string, string> infos2 = new Dictionary<string, string>();
                    infos2.Add("TONGGIATRI", tm.ToString("n0"));
                    infos2.Add("DATA", result2);
                    infos2.Add("NAME", thanhtoanNhom["NAME"].ToString());
                    tonggiatri += tm;
                    sb.AppendLine(Utils.Replace(replaceStringBig, infos2));
                }
            }
            result.Add("DATA", sb.ToString());
            result.Add("TONGCONG", tonggiatri.ToString("n0"));
            p.writeFile("chitietbanthe.php", result);
            db.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }

    /// <summary>
    /// Filter page for thesaphethan, prefilled with today's date like the others.
    /// </summary>
    internal class LocTheSapHetHanHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;


            Dictionary<string, string>
            result = new Dictionary<string, string>();

            var val = DateTime.Today;

            result.Add("NGAY", val.Day.ToString());
            result.Add("THANG", val.Month.ToString());
            result.Add("NAM", val.Year.ToString());
            p.writeFile("locthesaphethan.php", result);
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }

    /// <summary>
    /// Customers whose DENNGAY falls between the dates, grouped by card type.
    /// </summary>
    internal class TheSapHetHanHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            DateTime fromDate, toDate;
            // The range applies to DENNGAY, not to a transaction date.
            Utils.GetDateRangeByQuery(p, query, out fromDate, out toDate);
            // SONGAYCON counts days from the database's CURRENT_DATE to DENNGAY: today the 10th
            // and DENNGAY the 15th gives 5; past dates give negatives.
            string sql = @"SELECT DKHACHHANG.NAME AS TENKHACH, DIACHI, DIENTHOAI, TUNGAY, DENNGAY, DLOAITHE.NAME AS LOAITHE,
DATEDIFF (DAY FROM CURRENT_DATE TO DENNGAY) AS SONGAYCON, DLOAITHEID
FROM DKHACHHANG
INNER JOIN DLOAITHE ON DKHACHHANG.DLOAITHEID = DLOAITHE.ID
WHERE DENNGAY BETWEEN @FromDate AND @ToDate";
            Dictionary<string, string>
            result = new Dictionary<string, string>();

            Database db = Utils.Db;
            FbCommand cmd = db.GetCommand(sql);
            cmd.Parameters.Add("@FromDate", FbDbType.Date).Value = fromDate;
            cmd.Parameters.Add("@ToDate", FbDbType.Date).Value = toDate;
            DataTable khachHangs = db.GetTable(cmd);
            cmd.Dispose();
            // Only card types with STATUS 30 get a section; customers of other types are dropped.
            DataTable loaiThes = db.GetTable("SELECT ID, NAME FROM DLOAITHE WHERE STATUS = 30 ORDER BY SORTORDER");
            StringBuilder sb = new StringBuilder();
            foreach (DataRow loaiThe in loaiThes.Rows)
            {
                DataRow[] datas = khachHangs.Select("DLOAITHEID='" + loaiThe["ID"].ToString() + "'");
                if (datas.Length > 0)
                {
                    DataTable tmp = khachHangs.Clone();
                    foreach (DataRow dr in datas)
                    {
                        tmp.ImportRow(dr);
                    }
                    string replaceStringBig = @"<div data-role='collapsible' data-theme='b'>
                                        <h3>[NAME]</h3>
                                        <ul data-role=""listview"" data-inset=""true"">
                                        [DATA]
                                        </ul>
                                        </div>";


                    string replaceString = @"<li>			                                
			                                <h3>[TENKHACH]</h3>                                            
                                            <span class=""col1"">Địa chỉ:</span><span class=""col1"">[DIACHI] </span><span class=""col1"">Điện thoại:</span><span class=""col1"">[DIENTHOAI]</span><br>
                                            <span class=""col1"">Từ ngày:</span><span class=""col1"">[TUNGAY]</span><span class=""col1"">Đến ngày:</span><span class=""col1"">[DENNGAY]</span>
                                            <span class=""col1"">Số ngày còn:</span><span class=""col1"">[SONGAYCON]</span>
			                                </li>";

                    string result2 = Utils.Replace(replaceString, tmp);
                    Dictionary<string, string> infos2 = new Dictionary<string, string>();
                    infos2.Add("DATA", result2);
                    infos2.Add("NAME", loaiThe["NAME"].ToString());
                    sb.AppendLine(Utils.Replace(replaceStringBig, infos2));
                }
            }
            result.Add("DATA", sb.ToString());
            p.writeFile("thesaphethan.php", result);
            db.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }

    /// <summary>
    /// Customers with DTRANGTHAIID '2', whatever their dates, grouped by card type.
    /// </summary>
    internal class TheBaoLuuHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            // The status test sits in the ON clause; for an INNER JOIN that filters as a WHERE
            // would.
            string sql = @"SELECT DKHACHHANG.NAME AS TENKHACH, DIACHI, DIENTHOAI, TUNGAY, DENNGAY, DLOAITHE.NAME AS LOAITHE,
DATEDIFF (DAY FROM CURRENT_DATE TO DENNGAY) AS SONGAYCON, DLOAITHEID
FROM DKHACHHANG
INNER JOIN DLOAITHE ON DKHACHHANG.DLOAITHEID = DLOAITHE.ID
AND DTRANGTHAIID = '2'";
            Dictionary<string, string>
            result = new Dictionary<string, string>();

            Database db = Utils.Db;
            FbCommand cmd = db.GetCommand(sql);
            DataTable khachHangs = db.GetTable(cmd);
            cmd.Dispose();
            DataTable loaiThes = db.GetTable("SELECT ID, NAME FROM DLOAITHE WHERE STATUS = 30 ORDER BY SORTORDER");
            StringBuilder sb = new StringBuilder();
            foreach (DataRow loaiThe in loaiThes.Rows)
            {
                DataRow[] datas = khachHangs.Select("DLOAITHEID='" + loaiThe["ID"].ToString() + "'");
                if (datas.Length > 0)
                {
                    DataTable tmp = khachHangs.Clone();
                    foreach (DataRow dr in datas)
                    {
                        tmp.ImportRow(dr);
                    }
                    string replaceStringBig = @"<div data-role='collapsible' data-theme='b'>
                                        <h3>[NAME]</h3>
                                        <ul data-role=""listview"" data-inset=""true"">
                                        [DATA]
                                        </ul>
                                        </div>";


                    string replaceString = @"<li>			                                
			                                <h3>[TENKHACH]</h3>                                            
                                            <span class=""col1"">Địa chỉ:</span><span class=""col1"">[DIACHI] </span><span class=""col1"">Điện thoại:</span><span class=""col1"">[DIENTHOAI]</span><br>
                                            <span class=""col1"">Từ ngày:</span><span class=""col1"">[TUNGAY]</span><span class=""col1"">Đến ngày:</span><span class=""col1"">[DENNGAY]</span>
                                            <span class=""col1"">Số ngày còn:</span><span class=""col1"">[SONGAYCON]</span>
			                                </li>";

                    string result2 = Utils.Replace(replaceString, tmp);
                    Dictionary<string, string> infos2 = new Dictionary<string, string>();
                    infos2.Add("DATA", result2);
                    infos2.Add("NAME", loaiThe["NAME"].ToString());
                    sb.AppendLine(Utils.Replace(replaceStringBig, infos2));
                }
            }
            result.Add("DATA", sb.ToString());
            p.writeFile("thebaoluu.php", result);
            db.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }

    internal class LocDanhMucKhachHangHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            Dictionary<string, string>
            result = new Dictionary<string, string>();

            // LOAITHE and TRANGTHAI get the choices Utils.GetNhom builds from DLOAITHE and
            // DTRANGTHAI.
            result.Add("LOAITHE", Utils.GetNhom("DLOAITHE"));
            result.Add("TRANGTHAI", Utils.GetNhom("DTRANGTHAI"));

            p.writeFile("locdanhmuckhachhang.php", result);
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }

    /// <summary>
    /// Customer list with optional card type and status filters, one section per card type.
    /// </summary>
    internal class DanhMucKhachHangHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            // An empty value means no filter; GetValue must give "" rather than null, as Length is
            // read.
            string loaiTheId = query.GetValue("loaithe");
            string trangThai = query.GetValue("trangthai");
            // No WHERE here: the filters are appended with AND to the ON clause, which for an
            // INNER JOIN narrows rows as WHERE would.
            string sql = @"SELECT DKHACHHANG.NAME AS TENKHACH, DIACHI, DIENTHOAI, TUNGAY, DENNGAY, DLOAITHE.NAME AS LOAITHE,
DATEDIFF (DAY FROM CURRENT_DATE TO DENNGAY) AS SONGAYCON, DLOAITHEID
FROM DKHACHHANG
INNER JOIN DLOAITHE ON DKHACHHANG.DLOAITHEID = DLOAITHE.ID";
            // Narrowed to the same card type, so only its section is drawn.
            string nhom = "SELECT ID, NAME FROM DLOAITHE WHERE STATUS = 30";
            if (loaiTheId.Length > 0)
            {
                sql = sql + " AND DLOAITHEID = @LoaiThe";
                nhom = nhom + " AND ID = @LoaiThe";
            }
            if (trangThai.Length > 0)
            {
                sql = sql + " AND DTRANGTHAIID = @TrangThai";
            }
            Database db = Utils.Db;
            FbCommand cmd = db.GetCommand(sql);
            // Parameters are added under the same conditions as their clauses, keeping
            // placeholders and parameters in step.
            if (loaiTheId.Length > 0)
                cmd.Parameters.Add("@LoaiThe", FbDbType.VarChar).Value = loaiTheId;
            if (trangThai.Length > 0)
                cmd.Parameters.Add("@TrangThai", FbDbType.VarChar).Value = trangThai;
            DataTable khachHangs = db.GetTable(cmd);
            cmd.Dispose();
            FbCommand cmdNhom = db.GetCommand(nhom);
            if (loaiTheId.Length > 0)
                cmdNhom.Parameters.Add("@LoaiThe", FbDbType.VarChar).Value = loaiTheId;
            DataTable loaiThes = db.GetTable(cmdNhom);
            cmdNhom.Dispose();
            StringBuilder sb = new StringBuilder();
            Dictionary<string, string>
            result = new Dictionary<string, string>();
            // Unlike the other reports, every listed card type gets a section, open by default,
            // even with no customers.
            foreach (DataRow loaiThe in loaiThes.Rows)
            {
                string replaceStringBig = @"<div data-role='collapsible' data-collapsed='false' data-theme='b'>
                                        <h3>[LOAITHE]</h3>
                                        <ul data-role=""listview"" data-inset=""true"">
                                        [DATA]
                                        </ul>
                                        </div>";
                Dictionary<string, string> cells = new Dictionary<string, string>();
                cells.Add("LOAITHE", loaiThe["NAME"].ToString());
                // Rows are sorted by TENKHACH within each section.
                DataRow[] datas = khachHangs.Select("DLOAITHEID='" + loaiThe["ID"].ToString() + "'", "TENKHACH");

                string replaceString = @"<li>			                                
			                                <h3>[TENKHACH]</h3>                                            
                                            <span class=""col1"">Địa chỉ:</span><span class=""col1"">[DIACHI] </span><span class=""col1"">Điện thoại:</span><span class=""col1"">[DIENTHOAI]</span><br>
                                            <span class=""col1"">Từ ngày:</span><span class=""col1"">[TUNGAY]</span><span class=""col1"">Đến ngày:</span><span class=""col1"">[DENNGAY]</span>
                                            <span class=""col1"">Số ngày còn:</span><span class=""col1"">[SONGAYCON]</span>
			                                </li>";
                DataTable tmp = khachHangs.Clone();
                foreach (DataRow dr in datas)
                {
                    tmp.ImportRow(dr);
                }
                cells.Add("DATA", Utils.Replace(replaceString, tmp));
               
                sb.AppendLine(Utils.Replace(replaceStringBig, cells));
            }
            
            result.Add("DATA", sb.ToString());
            p.writeFile("danhmuckhachhang.php", result);
            db.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }
}
