/*
 * Builds an admin-only page that lists one day's TDATHANG bookings, grouped by DBAN row. OnGet
 * reads day, month, year and an optional ban id from the query. It loads the matching bookings and
 * the DBAN rows with STATUS 30, and adds hour:minute text columns through GetGio. For each DBAN
 * row it gathers that row's bookings into a cloned table and fills the group and item templates.
 * Groups with no bookings are dropped. The joined HTML goes into dathang.php under DATA, and then
 * the connection is closed.
 */
using No1Lib.Db;
using No1Lib.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace WebProcessor
{
    class DatHangHandler : IHandler
    {
        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            var fromDay = ConvertTo.Int(query.GetValue("fromDay"));
            var fromMonth = ConvertTo.Int(query.GetValue("fromMonth"));
            var fromYear = ConvertTo.Int(query.GetValue("fromYear"));
            // Single quotes are doubled because ban is spliced inside quoted literals in both SQL
            // statements below.
            var ban = query.GetValue("ban").Replace("'", "''");
            // The literal text undefined counts as no filter, so an empty ban lists every DBAN row
            // with STATUS 30 and all of that day's bookings.
            if (ban == "undefined")ban = "";
            // Matching on EXTRACT of day, month and year selects every booking on that calendar
            // date, whatever its time of day.
            string sqlDatHang = "SELECT GIOSUDUNG AS TUGIO, DENGIO, NGUOIDAT, DBANID, (SELECT NAME FROM DBAN WHERE ID = DBANID) AS BAN FROM TDATHANG WHERE EXTRACT(DAY FROM NGAYSUDUNG) = " + fromDay + " AND EXTRACT(MONTH FROM NGAYSUDUNG) = " + fromMonth + " AND EXTRACT(YEAR FROM NGAYSUDUNG) = " + fromYear;
            string sqlBan = "SELECT ID, NAME FROM DBAN WHERE STATUS = 30" ;
            if (ban.Length > 0)
            {
                sqlDatHang += " AND DBANID = '"+ban+"'";
                sqlBan += " AND ID = '" + ban + "'";
            }
            sqlBan += " ORDER BY DKHUVUCID";
            var db = Utils.Db;
            var t = db.GetTable(sqlDatHang);
            // The text columns carry the formatted times for the template, while TUGIO keeps the
            // raw value that the per-group Select sorts on.
            t.Columns.Add("TUGIOSTR", typeof(string));
            t.Columns.Add("DENGIOSTR", typeof(string));
            foreach (DataRow dr in t.Rows)
            {
                dr["TUGIOSTR"] = GetGio(dr["TUGIO"]);
                dr["DENGIOSTR"] = GetGio(dr["DENGIO"]);
            }
            var tBan=db.GetTable(sqlBan);
            var str = new StringBuilder();
            var m = new Dictionary<string, string>();
            foreach (DataRow dr in tBan.Rows)
            {
                var stemp = @"<div data-role='collapsible' data-theme='b'>
                                        <h3>[TENNHOM], Đã đặt: [TONG]</h3>
                                        <ul data-role=""listview"" data-inset=""true"">
                                        [DATA]
                                        </ul>
                                        </div>";
                var m1 = new Dictionary<string, string>();
                m1.Add("TENNHOM", dr["NAME"].ToString());
                // Select returns rows that still belong to t, so they are imported into a Clone,
                // which has the same columns and no rows, to give Utils.Replace a table of only
                // this group.
                var rows = t.Select("DBANID='" + dr["ID"].ToString() + "'", "TUGIO");
                var temp = @"<li>			                                
			                                <h3>[NGUOIDAT]</h3><span class=""ui-li-count"">[TUGIOSTR]-[DENGIOSTR]</span>
			                                </li>";
                var tDtl = t.Clone();
                foreach (DataRow r in rows)
                {
                    tDtl.ImportRow(r);
                }
                // TONG is the group's booking count, shown in the heading.
                m1.Add("TONG", tDtl.Rows.Count.ToString());
                m1.Add("DATA", Utils.Replace(temp, tDtl));
                if(tDtl.Rows.Count > 0){
                str.AppendLine(Utils.Replace(stemp, m1));
                }
            }
            m.Add("DATA", str.ToString());
            p.writeFile("dathang.php", m);
            db.Disconnect();
        }

        /// <summary>
        /// Formats the hour and minute with two digits each, so 9:05 becomes 09:05.
        /// </summary>
        private string GetGio(object date)
        {
            var d = ConvertTo.Date(date);
            return PadZero(d.Hour) + ":" + PadZero(d.Minute);
        }

        /// <summary>
        /// Pads only 0 to 9 with one leading zero: 7 gives 07, and 12 stays 12.
        /// </summary>
        private string PadZero(int val)
        {
            return (val < 10 ? "0" : "") + val.ToString(); 
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {}
    }
}
