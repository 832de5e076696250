/*
 * Renders locdathang.php for admins with today's day, month and year under NGAY, THANG and NAM,
 * plus BAN built by Utils.GetNhom from DBAN; OnPost does nothing.
 */
using System;
using System.Collections.Generic;

namespace WebProcessor
{
    class LocDatHangHandler : IHandler
    {
        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            var m = new Dictionary<string, string>();
            var now = DateTime.Today;
            m.Add("NGAY", now.Day.ToString());
            m.Add("THANG", now.Month.ToString());
            m.Add("NAM", now.Year.ToString());
            m.Add("BAN", Utils.GetNhom("DBAN"));
            p.writeFile("locdathang.php", m);
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }
    }
}
