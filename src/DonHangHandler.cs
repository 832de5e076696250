/*
 * Renders one TDONHANGRow, chosen by the "id" query value, into donhang.php. Header fields go into
 * a dictionary whose keys and sources depend on Utils.Module. The TDONHANGCHITIET lines joined
 * with DMATHANG are then read, each filled into an HTML list-item template, and the joined items
 * are added under CHITIET. The connection from Utils.Db is disconnected on both the not-found path
 * and the normal path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using No1Lib.Db;
using No1Lib.Utils;
using DbMapping;
using FirebirdSql.Data.FirebirdClient;

namespace WebProcessor
{
    class DonHangHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            string id = query.GetValue("id");
            Database database = Utils.Db;
            // This is assigned before any row object is constructed, so TDONHANGRow, SUSERRow,
            // DKHACHHANGRow and DBANRow below are all built after DbConfig.Database points at this
            // connection.
            DbConfig.Database = database;
            TDONHANGRow row = new TDONHANGRow(id);

            // A missing record writes a failure and returns early, so the connection is
            // disconnected here because the Disconnect at the end is never reached.
            if (row.IsNull)
            {
                p.writeFailure("Record không tồn tại");
                database.Disconnect();
                return;
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("NGAY", row.NGAY.ToString("dd/MM/yyyy"));

            // NewSM takes THUNGAN from the creating user and KHACHHANG from the raw TENKHACH
            // column. Every other module uses the paying user and a DKHACHHANGRow lookup, and an
            // empty id gives a fixed text instead of a lookup.
            if (Utils.Module == MODULE.NewSM)
            {
                dic.Add("THUNGAN", row.USERCREATEDID.Length == 0 ? "chưa" : new SUSERRow(row.USERCREATEDID).NAME);
                dic.Add("KHACHHANG", row["TENKHACH"].ToString());
                dic.Add("TIENHANG", ConvertTo.Decimal(row["TIENHANG"]).ToString("n0"));
                dic.Add("GIAMGIA", row.TONGGIAMGIA.ToString("n0"));
            }
            else
            {
                dic.Add("SO", row.SO.ToString());
                dic.Add("THUNGAN", row.USERTHANHTOANID.Length == 0 ? "chưa" : new SUSERRow(row.USERTHANHTOANID).NAME);
                dic.Add("KHACHHANG", row.DKHACHHANGID.Length == 0 ? "không chọn" : new DKHACHHANGRow(row.DKHACHHANGID).NAME);
                dic.Add("GIAMGIA", row.TONGCONGGIAMGIA.ToString("n0"));
                dic.Add("THUNGANTAO", new SUSERRow(row.USERCREATEDID).NAME);
                dic.Add("NHANVIEN", "");

                // Shop only adds TIENHANG. The remaining modules add start and end times and the
                // TIENNUOC and TIENBAN amounts, and all but Patin also add the BAN name.
                if (Utils.Module == MODULE.Shop)
                {
                    dic.Add("TIENHANG", ConvertTo.Decimal(row["TIENHANG"]).ToString("n0"));
                }
                else
                {
                    if (Utils.Module != MODULE.Patin)
                    {
                        dic.Add("BAN", new DBANRow(row.DBANID).NAME);
                    }
                    dic.Add("BATDAU", row.BATDAU.ToString("HH:mm"));
                    dic.Add("KETTHUC", row.IsNullValue(TDONHANGInfo.KETTHUC) ? "chưa" : row.KETTHUC.ToString("HH:mm"));
                    dic.Add("TIENNUOC", row.TIENNUOC.ToString("n0"));
                    dic.Add("TIENBAN", row.TIENBAN.ToString("n0"));
                }

                if (Utils.Module == MODULE.Coffee || Utils.Module == MODULE.Pos)
                {
                    dic.Add("PHIDICHVU", ConvertTo.Decimal(row["PHIDICHVU"]).ToString("n0"));
                    // GIAMGIA was already added in the non-NewSM branch, so the indexer is used
                    // here, because Add with a duplicate key would throw ArgumentException.
                    dic["GIAMGIA"] = row.TONGCONGGIAMGIA.ToString("n0");
                }
                else if (Utils.Module == MODULE.Patin)
                {
                    dic["GIAMGIA"] = row.TONGCONGGIAMGIA.ToString("n0");
                    // MATHE falls back to an empty string when DTHEID is empty, when no DTHE row
                    // matches, or when NOTE is null, because DBNull.ToString returns an empty
                    // string.
                    string mathe = row["DTHEID"].ToString();
                    if (mathe.Length == 0) dic.Add("MATHE", "");
                    else
                    {
                        FbCommand cmdThe = database.GetCommand("SELECT NOTE FROM DTHE WHERE ID = @ID");
                        cmdThe.Parameters.Add("@ID", FbDbType.VarChar).Value = mathe;
                        System.Data.DataTable dtThe = database.GetTable(cmdThe);
                        object note = dtThe.Rows.Count == 0 ? null : dtThe.Rows[0][0];
                        dic.Add("MATHE", note == null ? "" : note.ToString());
                    }
                }
            }

            dic.Add("TONGCONG", row.TONGCONG.ToString("n0"));

            string sql = "SELECT SOLUONG, TDONHANGCHITIET.DONGIA, THANHTIEN, DMATHANG.NAME AS TENHANG, (SELECT NAME FROM DDONVITINH WHERE ID = DDONVITINHID) AS DVT FROM TDONHANGCHITIET "
                +"INNER JOIN DMATHANG ON TDONHANGCHITIET.DMATHANGID = DMATHANG.ID "
                +"AND TDONHANGID = @TDONHANGID";

            // Shop and NewSM replace the plain SOLUONG column with SLXUAT minus SLNHAP, with nulls
            // counted as 0. For example, SLXUAT 5 and SLNHAP 2 give 3, and SLXUAT null with SLNHAP
            // 1 gives -1. The TDONHANGID filter sits in the inner join's ON clause, which filters
            // the same as a WHERE would.
            if (Utils.Module == MODULE.Shop)
            {
                sql = "SELECT COALESCE(SLXUAT, 0) - COALESCE(SLNHAP, 0) AS SOLUONG, TDONHANGCHITIET.DONGIA, TDONHANGCHITIET.THANHTIEN, DMATHANG.NAME AS TENHANG, (SELECT NAME FROM DDONVITINH WHERE ID = DDONVITINHID) AS DVT FROM TDONHANGCHITIET "
                + "INNER JOIN DMATHANG ON TDONHANGCHITIET.DMATHANGID = DMATHANG.ID "
                + "AND TDONHANGID = @TDONHANGID";
            }
            else if (Utils.Module == MODULE.NewSM)
            {
                sql = "SELECT COALESCE(SLXUAT, 0) - COALESCE(SLNHAP, 0) AS SOLUONG, TDONHANGCHITIET.DONGIA, TDONHANGCHITIET.THANHTIEN, DMATHANG.NAME AS TENHANG, (SELECT NAME FROM DDONVITINH WHERE ID = DDONVITINHID) AS DVT FROM TDONHANGCHITIET "
                + "INNER JOIN DMATHANG ON TDONHANGCHITIET.DMATHANGID = DMATHANG.ID "
                + "AND TDONHANGID = @TDONHANGID";
            }

            FbCommand cmd = database.GetCommand(sql);
            cmd.Parameters.Add("@TDONHANGID", FbDbType.VarChar).Value = id;
            System.Data.DataTable dt = database.GetTable(cmd);
            string template = "<li><h3>[TENHANG]</h3>\r\n                                <p>[SOLUONG] [DVT] x [DONGIA]</p><span class='ui-li-count'>[THANHTIEN]</span>\r\n                                </li>";
            StringBuilder sb = new StringBuilder();
            
            Dictionary<string, string> dic1;
            TDONHANGCHITIETRow detail;
            foreach (System.Data.DataRow rw in dt.Rows)
            {
                dic1 = new Dictionary<string, string>();
                detail = new TDONHANGCHITIETRow(rw);
                // Every digit in this custom format is optional, so a quantity of 0 becomes an
                // empty string, and 1234.5 becomes "1,234.5" in a culture that groups with commas.
                dic1.Add("SOLUONG", detail.SOLUONG.ToString("###,###.##"));
                dic1.Add("TENHANG", detail["TENHANG"].ToString());
                dic1.Add("DVT", detail["DVT"].ToString());
                dic1.Add("DONGIA", detail.DONGIA.ToString("n0"));
                dic1.Add("THANHTIEN", detail.THANHTIEN.ToString("n0"));
                sb.AppendLine(Utils.Replace(template, dic1));
            }
            
            dic.Add("CHITIET", sb.ToString());
            p.writeFile("donhang.php", dic);
            database.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {
            
        }

        #endregion
    }
}
