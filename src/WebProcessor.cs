/*
 * Routes one HTTP request to a handler and collects the response text. Process splits the path
 * from the query string and enforces login by redirect. It then reads the Application setting from
 * SCONFIG to set the shared Utils.Module, which handlers such as the reports consult. Finally it
 * calls OnGet or OnPost on the handler that Utils.CreateHandler returns. GetOutput returns what
 * the OutputHelper gathered, so it is read after Process.
 */
using System;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using System.IO;
using System.Reflection;

namespace WebProcessor
{
    class WebProcessor
    {
        OutputHelper output;
        public WebProcessor()
        {
            output = new OutputHelper();
        }
        public string GetOutput()
        {
            return output.GetOutput();
        }
        public void Process(string http_url, bool get, string data)
        {
            int pos = http_url.IndexOf("?");
            string url = http_url;
            Queries query = new Queries();
            // Because the test is pos > 0, a '?' as the very first character is not treated as a
            // separator.
            if (pos > 0)
            {
                url = http_url.Substring(0, pos);
                string queryString = http_url.Substring(pos + 1);
                query.SetData(queryString);
            }
            if (url.StartsWith("/")) url = url.Substring(1);
            if (url.Length == 0)
            {
                output.redirect("/main");
                return;
            }
            // cache is served without login, and so is a POST to login so the form can be checked.
            // A logged-out user is sent to /login unless already there, and a logged-in user
            // asking for login goes to /main.
            if (url != "cache" && (url != "login" || get))
            {
                if (!output.IsValidLogin(false))
                {
                    if (url != "login")
                    {
                        output.redirect("/login");
                        return;
                    }
                }
                else if (url == "login")
                {
                    output.redirect("/main");
                    return;
                }
            }

            No1Lib.Db.Database db = Utils.Db;
            object o = db.GetFirstField("SELECT TEXTVALUE FROM SCONFIG WHERE NAME = 'Application'");
            string s = o == null ? "" : o.ToString();
            // Matching ignores case. A missing setting becomes an empty string and falls to
            // Billiards.
            switch (s.ToUpper())
            {
                case "DORVIZO-PATIN":
                    Utils.Module = MODULE.Patin;
                    break;
                case "DORVIZO-COFFE":
                case "DORVIZO-COFFE-TS":
                        Utils.Module = MODULE.Coffee;
                        // app.dat is read from beside the running assembly. Only a decrypted value
                        // of POS turns the coffee module into Pos; an empty entry or a failed
                        // decryption leaves it as Coffee.
                        string appFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Data/app.dat");
                        if (File.Exists(appFile))
                        {
                            string m = IniFile.GetString(appFile, "Application", "Module");
                            if (m.Length == 0) m = "BILLARDS";
                            else
                            {
                                try
                                {
                                    CryptService.Decrypt(m, "PRIVATE_KEY_PLACEHOLDER", out m);
                                }
                                catch { m = "BILLARDS"; }
                            }
                            if (m == "POS") Utils.Module = MODULE.Pos;
                        }
                    break;
                case "DORVIZO-SS":
                    Utils.Module = MODULE.Shop;
                    break;
                case "DORVIZO-MOBILE":
                case "DORVIZO-NEWSM":
                    Utils.Module = MODULE.NewSM;
                    break;
                default:
                    Utils.Module = MODULE.Billiards;
                    break;
            }
            // The connection closes before the handler runs; the report handler gets its own
            // through Utils.Db.
            db.Disconnect();
            // If Init fails, no handler runs.
            if (!Replacer.Init(output)) return;
            IHandler handler = Utils.CreateHandler(url);
            // Unknown paths still get a success status, with a not-found message as the body.
            if (handler == null)
            {
                output.writeSuccess();
                output.builder.AppendLine("Rất tiếc, không tìm thấy nội dung bạn cần");
            }
            else
            {
                if (get) handler.OnGet(output, query);
                else
                {
                    // The body may start with the request URL. This strips it and the "?" after it,
                    // whether the body starts with the full URL or with the path alone (the leading
                    // slash was removed earlier).
                    if (data.StartsWith(http_url)) data = data.Substring(http_url.Length).TrimStart('?');
                    else if (data.StartsWith(url + "?"))
                    {
                        data = data.Substring(url.Length + 1);
                    }
                    Queries postData = new Queries();
                    postData.SetData(data);
                    handler.OnPost(output, query, postData);
                }
            }
        }
    }
}
