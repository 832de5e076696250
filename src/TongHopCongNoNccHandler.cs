/*
 * For admins, lists each CNHACUNGCAP row that has TNHAPXUAT rows paid below TONGTIEN, with the
 * unpaid sum as CONNO. It writes the list and the grand total into tonghopcongno.php.
 */
using No1Lib.Db;
using No1Lib.Utils;
using System.Collections.Generic;

namespace WebProcessor
{
    class TongHopCongNoNccHandler : IHandler
    {
        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            // Only rows paid short of their total are summed, so each group's CONNO is positive
            // and overpaid rows cannot offset debts.
            string sql = @"SELECT CNHACUNGCAP.NAME, CNHACUNGCAP.DIACHI, CNHACUNGCAP.DIENTHOAI, SUM(TONGTIEN - TIENTHANHTOAN) AS CONNO FROM TNHAPXUAT INNER JOIN CNHACUNGCAP ON TNHAPXUAT.CNHACUNGCAPID = CNHACUNGCAP.ID WHERE TIENTHANHTOAN < TONGTIEN
GROUP BY CNHACUNGCAP.NAME, CNHACUNGCAP.DIACHI, CNHACUNGCAP.DIENTHOAI
ORDER BY CNHACUNGCAP.NAME";
            var temp = @"<li>
			                                <h3>[NAME]</h3><span class=""ui-li-count"">Nợ [CONNO]</span>
                                            <span>Địa chỉ: [DIACHI]</span><br>
                                            <span>Điện thoại: [DIENTHOAI]</span>
			                                </li>";
            var db = Utils.Db;
            var t = db.GetTable(sql);
            var str = Utils.Replace(temp, t);
            var m = new Dictionary<string, string>();
            m.Add("DATA", str);
            // When no rows qualify, Compute returns DBNull, which goes to ConvertTo.Decimal. The
            // n0 format adds group separators and drops decimals, so 1234567 shows as 1,234,567 in
            // en-US.
            var tong = ConvertTo.Decimal(t.Compute("SUM(CONNO)", ""));
            m.Add("TONGCONG", tong.ToString("n0"));
            p.writeFile("tonghopcongno.php", m);
            db.Disconnect();
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }
    }
}
