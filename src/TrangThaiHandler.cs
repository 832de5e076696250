/*
 * Builds a status page of unpaid TDONHANG rows in trangthai.php, or writes a failure message when
 * db.Connected is false. When Utils.Module is Patin, open orders are grouped by DBANGGIA row.
 * Otherwise, DBAN rows are grouped by DKHUVUC, and each DBAN row gets its first open order, a
 * disabled or normal image, and a click handler. Each group fills an outer template whose DATA is
 * the filled item template, and the groups are joined. Disconnect runs on both paths.
 */
using No1Lib.Db;
using System.Data;
using System.Text;
using No1Lib.Utils;
using System.Collections.Generic;

namespace WebProcessor
{
    class TrangThaiHandler : IHandler
    {
        public void OnGet(OutputHelper p, Queries query)
        {
            var db = Utils.Db;
            // Disconnect is still called after this branch when the connection is not open.
            if(db.Connected)
            {
                if (Utils.Module == MODULE.Patin)
                {
                    var str = new StringBuilder();
                    // Each DBANGGIA row with STATUS 30 becomes one listview section, in SORTORDER
                    // order.
                    string sql = @"SELECT NAME, ID FROM DBANGGIA WHERE STATUS = 30 ORDER BY SORTORDER";
                    var t = db.GetTable(sql);
                    foreach (DataRow dr in t.Rows)
                    {
                        var stemp = @"<ul style=""margin-top:20px;"" data-role=""listview"" data-inset=""true"">
                                       <li data-role=""list-divider"">[NAME]</li>
                                       [DATA]
                                       </ul>
                                        ";
                        // An order counts as open when DATHANHTOAN is NULL or 0 and
                        // USERTHANHTOANID is NULL, and the highest SO comes first. BATDAU is
                        // rebuilt as hour:minute text without zero padding, so 09:05 appears as
                        // 9:5.
                        sql = "SELECT ID, SO, (SELECT NOTE FROM DTHE WHERE ID = DTHEID) AS MATHE, EXTRACT(HOUR FROM BATDAU) || ':' || EXTRACT(MINUTE FROM BATDAU) AS BATDAU, TONGCONG, TIENBAN, TIENNUOC, TONGCONGGIAMGIA FROM TDONHANG WHERE DBANGGIAID = '" + dr["ID"].ToString() + @"' AND (DATHANHTOAN IS NULL OR DATHANHTOAN = 0) AND USERTHANHTOANID IS NULL ORDER BY SO DESC";
                        var tBanGia = db.GetTable(sql);
                        var temp = @"<li><a href=""#"" onclick=""openBill('[ID]');"">                                                    
                                                    <h3>Số [SO], Mã thẻ: [MATHE]</h3><span class=""ui-li-count"">Tổng [TONGCONG]</span><div>
                                                    <span class=""col1"">Bắt đầu:</span><span class=""colTong"">[BATDAU]</span><br>
                                                    <span class=""col1"">Tiền giờ</span><span class=""colTong"">[TIENBAN]</span><br>
                                                    <span class=""col1"">Tiền đồ</span><span class=""colTong"">[TIENNUOC]</span><br>
                                                    <span class=""col1"">Giảm giá</span><span class=""colTong"">[TONGCONGGIAMGIA]</span></div>
                                                 </a></li>
                                                 ";
                        var mBanGia = new Dictionary<string, string>();
                        mBanGia.Add("NAME", dr["NAME"].ToString());
                        // A section is appended even when no orders in it are open.
                        mBanGia.Add("DATA", Utils.Replace(temp, tBanGia));

                        str.AppendLine(Utils.Replace(stemp, mBanGia));
                    }

                    var m = new Dictionary<string, string>();
                    m.Add("DATA", str.ToString());

                    p.writeFile("trangthai.php", m);
                }
                else
                {
                    var str = new StringBuilder();
                    string sql = @"SELECT NAME, ID, IMAGENAME FROM DKHUVUC WHERE STATUS = 30 ORDER BY NAME";
                    // Barber and Karaoke read IMAGENAME; every other module aliases IMAGE to the
                    // same name so the shared code below can read it.
                    if (Utils.Module != MODULE.Barber && Utils.Module != MODULE.Karaoke)
                    {
                        sql = @"SELECT NAME, ID, IMAGE AS IMAGENAME FROM DKHUVUC WHERE STATUS = 30 ORDER BY NAME";
                    }
                    var t = db.GetTable(sql);
                    foreach(DataRow dr in t.Rows)
                    {
                        var stemp = @"<ul style=""margin-top:20px;"" data-role=""listview"" data-inset=""true"">
                                       <li data-role=""list-divider"">[NAME]</li>
                                       [DATA]
                                       </ul>
                                        ";
                        // Each subquery picks its own FIRST 1 open order with no ORDER BY, so the
                        // fields are not tied to one order by the query itself. All four are null
                        // for a DBAN row with no open order. Here the open test is DATHANHTOAN =
                        // 0, so a NULL value does not match, unlike the Patin query.
                        sql = @"SELECT NAME, 
						(SELECT FIRST 1  EXTRACT(HOUR FROM BATDAU) || ':' || EXTRACT(MINUTE FROM BATDAU) FROM TDONHANG WHERE STATUS = 30 AND DATHANHTOAN = 0 AND DBANID = DBAN.ID AND USERTHANHTOANID IS NULL) AS NGAY,						
						(SELECT FIRST 1 ID FROM TDONHANG WHERE STATUS = 30 AND DATHANHTOAN = 0 AND USERTHANHTOANID IS NULL AND DBANID = DBAN.ID) AS ID,	
						(SELECT FIRST 1 TONGCONG FROM TDONHANG WHERE STATUS = 30 AND DATHANHTOAN = 0 AND DBANID = DBAN.ID AND USERTHANHTOANID IS NULL) AS TONGCONG,	
						(SELECT FIRST 1 BATDAU FROM TDONHANG WHERE STATUS = 30 AND DATHANHTOAN = 0 AND DBANID = DBAN.ID AND USERTHANHTOANID IS NULL) AS BATDAU
					    FROM DBAN WHERE DKHUVUCID = '" + dr["ID"] + @"' AND STATUS = 30";
                        var tBan = db.GetTable(sql);
                        // These columns are filled row by row below and match the placeholders in
                        // the item template.
                        tBan.Columns.Add("HREF", typeof(string));
                        tBan.Columns.Add("IMGSRC", typeof(string));
                        tBan.Columns.Add("BATDAUSTR", typeof(string));
                        tBan.Columns.Add("ONCLICK", typeof(string));
                        var temp = @"<li><a href=""#"" onclick=""[ONCLICK]"">
                                                <img style=""margin:6px;"" src=""[IMGSRC]"">
                                                <h3>[NAME]</h3><span class=""ui-li-count"">Tổng [TONGCONG]</span>
                                                <p>[BATDAUSTR]</p>
                                             </a></li>
                                             ";
                        foreach (DataRow drBan in tBan.Rows)
                        {
                            // An empty NGAY marks a DBAN row with no open order. It gets the
                            // disabled image and no start text, so an IMAGENAME of x gives
                            // img/disabled/x.png.
                            var bEmpty = drBan["NGAY"].ToString().Length == 0;
                            var hasBill = drBan["ID"].ToString().Length > 0;
                            // A row with no open order leaves ONCLICK unset.
                            if (hasBill)
                            {
                                drBan["ONCLICK"] = "openBill('" + drBan["ID"].ToString() + "');";
                            }
                            drBan["IMGSRC"] = "img/" + (bEmpty ? "disabled" : "normal") + "/" + dr["IMAGENAME"].ToString() + ".png";
                            drBan["BATDAUSTR"] = bEmpty ? "" : "Bắt đầu " + drBan["NGAY"].ToString();
                        }
                        var mKhuVuc = new Dictionary<string, string>();
                        mKhuVuc.Add("NAME", dr["NAME"].ToString());
                        mKhuVuc.Add("DATA", Utils.Replace(temp, tBan));

                        str.AppendLine(Utils.Replace(stemp, mKhuVuc));
                    }
                
                    var m = new Dictionary<string, string>();
                    m.Add("DATA", str.ToString());

                    p.writeFile("trangthai.php", m);
                }
            }
            else
            {
                p.writeFailure("Không thể kết nối tới cơ sở dữ liệu");
            }
            db.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }
    }
}
