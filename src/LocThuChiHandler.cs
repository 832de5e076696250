/*
 * Renders the locthuchi.php template for admins only, passing today's date as separate day, month
 * and year values.
 */
using System;
using System.Collections.Generic;

namespace WebProcessor
{
    class LocThuChiHandler : IHandler
    {
        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin())
                return;

            var data = new Dictionary<string, string>();
            DateTime d = DateTime.Today;
            // Values are unpadded, so 5 March gives 5 and 3.
            data.Add("NGAY", d.Day.ToString());
            data.Add("THANG", d.Month.ToString());
            data.Add("NAM", d.Year.ToString());
            p.writeFile("locthuchi.php", data);
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {
        }
    }
}
