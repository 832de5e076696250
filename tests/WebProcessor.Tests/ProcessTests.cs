using System.IO;
using Xunit;
using static WebProcessor.Tests.Behind;
using Processor = WebProcessor.WebProcessor;

namespace WebProcessor.Tests
{
    public class ProcessTests
    {
        /// <summary>
        /// Runs a GET with no body and returns the whole answer text, status line and headers
        /// included.
        /// </summary>
        static string Process(string url)
        {
            Processor processor = new Processor();
            processor.Process(url, true, "");
            return processor.GetOutput();
        }

        /// <summary>
        /// Calls the login handler directly, skipping the redirects of Process. OutputHelper.Login
        /// is static, and new OutputHelper instances still see its result afterwards.
        /// </summary>
        static string PostLogin(string data)
        {
            Queries postData = new Queries();
            postData.SetData(data);
            OutputHelper output = new OutputHelper();
            Utils.CreateHandler("login").OnPost(output, new Queries(), postData);
            return output.GetOutput();
        }

        [Fact]
        public void ProcessAnswersTheRefusalWhenTheComponentFailsItsChecksum()
        {
            // A good login does not get past the startup refusal.
            OutputHelper.Login("admin", "admin");
            Assert.Contains("Hệ thống không thể khởi động, có thể máy của bạn bị nhiễm virus, mời bạn kiểm tra lại", Process("/main"));
        }

        [Fact]
        public void AnAddressWithNoHandlerHasNoHandler()
        {
            // Unknown names give null rather than throwing; lookup ignores case, as TRANGTHAI
            // shows.
            Assert.Null(Utils.CreateHandler("khongco"));
            Assert.Null(Utils.CreateHandler("i"));
            Assert.IsType<TrangThaiHandler>(Utils.CreateHandler("TRANGTHAI"));
        }

        [Fact]
        public void TheModuleFollowsTheApplicationOfSconfig()
        {
            OutputHelper.Login("admin", "admin");
            string appFile = Path.Combine(Utils.GetAppPath(), "Data", "app.dat");
            Directory.CreateDirectory(Path.GetDirectoryName(appFile));
            // Removed first so that SCONFIG alone decides inside the loop; an unknown Application
            // falls back to Billiards.
            File.Delete(appFile);
            foreach (var (application, module) in new[] { ("DORVIZO-PATIN", MODULE.Patin), ("OTHER", MODULE.Billiards), ("DORVIZO-COFFE", MODULE.Coffee) })
            {
                Clear("SCONFIG");
                Insert("SCONFIG", "NAME,TEXTVALUE", "Application", application);
                Process("/main");
                Assert.Equal(module, Utils.Module);
            }
            // A present app.dat wins over the SCONFIG value left by the loop; the module name is
            // stored encrypted.
            File.WriteAllText(appFile, "[Application]\nModule=" + CryptService.Encrypt("POS", "PRIVATE_KEY_PLACEHOLDER"));
            Process("/main");
            Assert.Equal(MODULE.Pos, Utils.Module);
            File.Delete(appFile);
            Clear("SCONFIG");
            // Module is static; reset it for the other tests.
            Utils.Module = MODULE.Billiards;
        }

        [Fact]
        public void MainLinksTheReportsAndLoginShowsItsForm()
        {
            InOrder(Get("main"), "href=\"trangthai\"", "href=\"locthuchi\"", "href=\"tonghopcongnoncc\"", "href=\"locdanhmuckhachhang\"");
            string page = Get("login");
            InOrder(page, "<form action=\"login\" method=\"post\">", "name=\"user\"", "name=\"password\"");
            // An empty message must still replace the placeholder.
            Assert.DoesNotContain("[MESSAGE]", page);
        }

        [Fact]
        public void LoginChecksThePasswordOfTheUser()
        {
            Assert.Contains("302 Found\r\nLocation: /main", PostLogin("user=admin&password=admin"));
            Assert.True(new OutputHelper().IsValidLogin(true));
            Assert.Contains("Sai tên đăng nhập hoặc mật khẩu", PostLogin("user=admin&password=wrong"));
            Assert.False(new OutputHelper().IsValidLogin(false));
            Assert.Contains("Sai tên đăng nhập hoặc mật khẩu", PostLogin("user=&password=admin"));
        }

        [Fact]
        public void LoginAnswersWhenTheDatabaseIsUnreachable()
        {
            string connectionString = Utils.ConnectionString;
            // Port 1 makes the connection fail, giving the third login status.
            Utils.ConnectionString = connectionString.Replace("Port=3050", "Port=1");
            // Restored in finally, since ConnectionString is static and every other test depends
            // on it.
            try
            {
                Assert.Contains("Không thể kết nối tới cơ sở dữ liệu", PostLogin("user=admin&password=admin"));
            }
            finally
            {
                Utils.ConnectionString = connectionString;
            }
        }

        [Fact]
        public void ReportsRefuseAUserWhoIsNoAdmin()
        {
            // Keeps only user 1, then adds a non-admin whose password is stored as its SHA256
            // hash.
            Execute("DELETE FROM SUSER WHERE ID <> @P0", "1");
            Insert("SUSER", "ID,NAME,PASSWORD,ISADMIN", "u2", "staff", Hash.ComputeHash("staff", HASH_ALGORITHM.SHA256, null), 0);
            Assert.Contains("Location: /main", PostLogin("user=staff&password=staff"));
            foreach (string url in new[] { "thuchi", "locdoanhthutheoloaithe", "doanhthutheoloaithe", "doanhthutheohinhthuc" })
            {
                OutputHelper output = new OutputHelper();
                Utils.CreateHandler(url).OnGet(output, new Queries());
                Assert.Contains("BẠN KHÔNG CÓ QUYỀN TRUY CẬP CHỨC NĂNG NÀY", output.GetOutput());
            }
            Assert.True(new OutputHelper().IsValidLogin(false));
        }

        [Fact]
        public void ProcessRedirects()
        {
            Assert.Contains("Location: /main", Process("/"));
            OutputHelper.Login("admin", "wrong");
            Assert.Contains("Location: /login", Process("/trangthai"));
            OutputHelper.Login("admin", "admin");
            Assert.Contains("Location: /main", Process("/login"));
        }

        [Fact]
        public void CacheJoinsTheStylesheetsOfTheCssFolderAlone()
        {
            File.WriteAllText(Utils.GetRealPath("css/extra.css"), "b { color: red; }");
            File.WriteAllText(Utils.GetRealPath("secret.css"), "secret");
            // The ../secret name must not reach outside the css folder.
            string page = Get("cache?css=site,extra,../secret");
            InOrder(page, "Content-Type: text/css", "Cache-Control: public, max-age=31536000", "\r\n\r\n", "body {", "b { color: red; }");
            Assert.DoesNotContain("secret", page);
            Assert.Contains("function openBill", Get("cache?script=site"));
            // If-Modified-Since is passed as a query value; the answer is 304 with no 200 status.
            page = Get("cache?css=site&If-Modified-Since=2026-01-01");
            Assert.StartsWith("HTTP/1.1 304 Not Modified\r\n", page);
            Assert.DoesNotContain("200 OK", page);
        }
    }
}
