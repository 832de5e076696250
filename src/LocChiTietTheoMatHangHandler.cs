/*
 * After the admin check, fills locchitiettheomathang.php with today's day, month and year as
 * unpadded numbers (5 March gives "5" and "3") and the list Utils.GetNhom returns for
 * DNHOMMATHANG.
 */
using System;
using System.Collections.Generic;

namespace WebProcessor
{
    class LocChiTietTheoMatHangHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            DateTime now = DateTime.Today;
            dic.Add("NGAY", now.Day.ToString());
            dic.Add("THANG", now.Month.ToString());
            dic.Add("NAM", now.Year.ToString());
            dic.Add("NHOMHANG", Utils.GetNhom("DNHOMMATHANG"));
            p.writeFile("locchitiettheomathang.php", dic);
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }
}
