/*
 * Writes locdanhmuchanghoa.php with the NHOMHANG list from Utils.GetNhom("DNHOMMATHANG"), and
 * returns without rendering it when ReturnIfNotAdmin reports true.
 */
using System.Collections.Generic;

namespace WebProcessor
{
    class LocDanhMucHangHoaHandler : IHandler
    {
        #region IHandler Members

        public void OnGet(OutputHelper p, Queries query)
        {
            if (p.ReturnIfNotAdmin()) return;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("NHOMHANG", Utils.GetNhom("DNHOMMATHANG"));
            p.writeFile("locdanhmuchanghoa.php", dic);
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {

        }

        #endregion
    }
}
