using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using FirebirdSql.Data.FirebirdClient;

namespace WebProcessor
{
    /// <summary>
    /// Builds the whole raw HTTP response, status line and headers included. The login state is
    /// static, since a request carries no cookie to Process: the last login holds for every phone.
    /// </summary>
    class OutputHelper
    {
        public StringBuilder builder = new StringBuilder();

        static string userId;
        static bool isAdmin;

        public string GetOutput()
        {
            return builder.ToString();
        }

        public void writeSuccess(string contentType = "text/html", string extraHeader = "")
        {
            builder.Append("HTTP/1.1 200 OK\r\n");
            builder.Append("Content-Type: " + contentType + "; charset=utf-8\r\n");
            if (extraHeader.Length > 0)
                builder.Append(extraHeader + "\r\n");
            builder.Append("Connection: close\r\n\r\n");
        }

        public void writeFailure(string message)
        {
            writeSuccess();
            builder.Append("<!DOCTYPE html><html><head><meta charset=\"utf-8\"></head><body><h3>" + message + "</h3></body></html>");
        }

        public void redirect(string url)
        {
            builder.Append("HTTP/1.1 302 Found\r\nLocation: " + url + "\r\nConnection: close\r\n\r\n");
        }

        /// <summary>A template line keeps only if the handler filled each of its placeholders.</summary>
        public void writeFile(string name, Dictionary<string, string> values)
        {
            string template = string.Join("\n", File.ReadAllLines(Utils.GetRealPath(name))
                .Where(line => Regex.Matches(line, Utils.Placeholder).All(m => values.ContainsKey(m.Groups[1].Value))));
            writeSuccess();
            builder.Append(Utils.Replace(template, values));
        }

        public bool IsValidLogin(bool admin)
        {
            return userId != null && (isAdmin || !admin);
        }

        public bool ReturnIfNotAdmin()
        {
            if (!IsValidLogin(true))
            {
                writeFailure("BẠN KHÔNG CÓ QUYỀN TRUY CẬP CHỨC NĂNG NÀY");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks the user up by SUSER.NAME and checks the password against its SHA-256 hash;
        /// ISADMIN = 30 makes an admin. Any attempt first logs the last user out.
        /// </summary>
        public static LoginStatus Login(string user, string password)
        {
            userId = null;
            No1Lib.Db.Database db = Utils.Db;
            if (!db.Connected)
                return LoginStatus.ErrorConnection;
            FbCommand cmd = db.GetCommand("SELECT ID, PASSWORD, ISADMIN FROM SUSER WHERE NAME = @NAME");
            cmd.Parameters.Add("@NAME", FbDbType.VarChar).Value = user;
            DataRow row = db.GetFirstRow(cmd);
            cmd.Dispose();
            db.Disconnect();
            if (row == null || !Hash.VerifyHash(password, HASH_ALGORITHM.SHA256, row["PASSWORD"].ToString()))
                return LoginStatus.Failed;
            userId = row["ID"].ToString();
            isAdmin = No1Lib.Utils.ConvertTo.Int(row["ISADMIN"]) == 30;
            return LoginStatus.Ok;
        }
    }
}
