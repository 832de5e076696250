using System.Collections.Generic;
using System.Net;

namespace WebProcessor
{
    class LoginHandler : IHandler
    {
        public void OnGet(OutputHelper p, Queries query)
        {
            writeForm(p, "");
        }

        /// <summary>The form posts user and password, URL-encoded.</summary>
        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {
            // UrlDecode turns + into a space and %XX escapes back into characters.
            string user = WebUtility.UrlDecode(postData.GetValue("user"));
            string password = WebUtility.UrlDecode(postData.GetValue("password"));
            // Any status other than Ok or Failed means the database could not be reached.
            switch (OutputHelper.Login(user, password))
            {
                case LoginStatus.Ok:
                    p.redirect("/main");
                    break;
                case LoginStatus.Failed:
                    writeForm(p, "Sai tên đăng nhập hoặc mật khẩu");
                    break;
                default:
                    p.writeFailure("Không thể kết nối tới cơ sở dữ liệu");
                    break;
            }
        }

        /// <summary>
        /// Fills [MESSAGE] of login.php; GET passes "" so no placeholder text shows.
        /// </summary>
        void writeForm(OutputHelper p, string message)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("MESSAGE", message);
            p.writeFile("login.php", dic);
        }
    }
}
