/*
 * Renders DataTable rows through an HTML template whose [NAME] placeholders are filled from
 * matching columns, with the row loop driven by a native library. Init must run first: it writes
 * an embedded byte resource to data\temp.dat if absent, checks the file's SHA-256 against a fixed
 * value, then loads it and binds its DllRegisterServer export. Replace passes the machine code,
 * key and row count to that export. The export calls back CallBack with each row index to render
 * and CallBackError to append a notice row. Key, MachineCode, isRegistered and the bound export
 * are static and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using No1Lib.Utils;
using Microsoft.Win32;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Net;

namespace WebProcessor
{
    class Replacer
    {
        List<string> lst;
        StringBuilder builder;
        string template;
        DataTable dt;

        #region DLL

        private class NativeMethods
        {
            [DllImport("kernel32.dll")]
            public static extern IntPtr LoadLibrary(string dllToLoad);

            [DllImport("kernel32.dll")]
            public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

            [DllImport("kernel32.dll")]
            public static extern bool FreeLibrary(IntPtr hModule);
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void DllRegisterServerHanlder(string machineCode, uint key, int count, CallBackHandler callback, CallBackErrorHandler callbackerror);

        delegate void CallBackHandler(int i);
        delegate void CallBackErrorHandler();

        private static uint Key = 0;
        public static string MachineCode = "";
        private static bool isRegistered = false;

        static DllRegisterServerHanlder DllRegisterServer;

        #endregion

        /// <summary>
        /// Expects "code-check", split at the first dash. The code part must parse as an unsigned
        /// integer and the check part must equal the string form of Crc32.Computer(code). A key
        /// with no dash, or a non-numeric code, returns false.
        /// </summary>
        public static bool checkKey(string key)
        {
            int pos = key.IndexOf("-");
            if (pos < 0)
                return false;
            string code = key.Substring(0, pos);
            string check = key.Substring(pos + 1);

            uint tmp;
            if (!uint.TryParse(code, out tmp))
                return false;

            return check == Crc32.Computer(code).ToString();
        }

        public static string KeyCode
        {
            // Only the part before the first dash is kept as Key, and a parse failure leaves Key
            // unchanged. A value with no dash, or one starting with a dash, resets Key to 0 and
            // clears the registered flag.
            set
            {
                int pos = value.IndexOf("-");
                if (pos > 0)
                {
                    string code = value.Substring(0, pos);
                    string check = value.Substring(pos + 1);
                    try
                    {
                        Key = uint.Parse(code);
                    }
                    catch
                    { }
                }
                else
                {
                    isRegistered = false;
                    Key = 0;
                }
            }
        }

        public static bool Init(OutputHelper output)
        {
            try
            {
                // The resource is written only when the file is absent, so an existing file is
                // hashed as it stands.
                string file = Utils.GetAppPath() + @"\data\temp.dat";
                if (!File.Exists(file))
                {
                    File.WriteAllBytes(file, DoiMatKhauRes.data);
                }

                string hash = Gcs(file);
                if (hash != "e504018aa7e491158caae05cf12b315abdf9fd213745433d9e2b3cb1f05cd73d".ToUpper())
                {
                    output.writeFailure("Hệ thống không thể khởi động, có thể máy của bạn bị nhiễm virus, mời bạn kiểm tra lại");                    
                    return false;
                }

                IntPtr pDll = NativeMethods.LoadLibrary(file);
                if (pDll == IntPtr.Zero)
                {
                    output.writeFailure("Hệ thống không thể khởi động, có thể máy của bạn bị nhiễm virus");
                    return false;
                }

                IntPtr pAddressOfFunctionToCall = NativeMethods.GetProcAddress(pDll, "DllRegisterServer");
                if (pAddressOfFunctionToCall == IntPtr.Zero)
                {
                    output.writeFailure("Hệ thống không thể khởi động, có thể máy của bạn bị nhiễm virus");
                    return false;
                }

                // Without this binding Replace has nothing to call, so Init must return true
                // before any Replace.
                DllRegisterServer = (DllRegisterServerHanlder)Marshal.GetDelegateForFunctionPointer(pAddressOfFunctionToCall, typeof(DllRegisterServerHanlder));
                return true;
            }
            catch
            {
                output.writeFailure("Hệ thống không thể khởi động, có thể bạn chưa chạy dưới quyền Admin");
                return false;
            }
        }

        /// <summary>
        /// Returns the file's SHA-256 as uppercase hex without dashes, which is why the expected
        /// value is uppercased before comparing.
        /// </summary>
        internal static string Gcs(string file)
        {
            using (FileStream fs = File.OpenRead(file))
            {
                SHA256Managed sha = new SHA256Managed();
                byte[] checksum = sha.ComputeHash(fs);
                return BitConverter.ToString(checksum).Replace("-", String.Empty);
            }
        }

        public static bool IsRegistered()
        {
            return isRegistered;
        }

        public string Replace(string template, DataTable dt)
        {
            this.template = template;
            this.dt = dt;
            // Captures runs of capital letters inside brackets, so [NGAY] yields NGAY while [So]
            // or [SO_PHIEU] are not collected.
            string re = @"\[([A-Z][A-Z]*)\]";
            MatchCollection matches = Regex.Matches(template, re);
            this.lst = new List<string>();
            foreach (Match m in matches)
            {
                lst.Add(m.Groups[1].Value);
            }
            // The fields set here are read by the callbacks, so one instance serves one Replace
            // call at a time.
            this.builder = new StringBuilder();

            DllRegisterServer(MachineCode, Key, dt.Rows.Count, new CallBackHandler(CallBack), new CallBackErrorHandler(CallBackError));           

            return this.builder.ToString();
        }

        public void CallBackError()
        {
            builder.AppendLine("<li style=\"font-weight:bold\">PHIÊN BẢN DÙNG THỬ CHỈ HIỂN THỊ 5 DÒNG DỮ LIỆU, ĐĂNG KÝ ĐỂ XEM ĐẦY ĐỦ</li>");            
        }

        public void CallBack(int i)
        {
            DataRow row = dt.Rows[i];
            Dictionary<string, string> lst = new Dictionary<string, string>();
            foreach (string s in this.lst)
            {
                // Placeholders with no matching column are left out of the map.
                if (row.Table.Columns[s] == null)
                    continue;
                var column = row.Table.Columns[s];
                string val;
                if (column.DataType == typeof(DateTime))
                {
                    if (row[column] == DBNull.Value)
                        val = "";
                    else
                    {
                        val = ConvertTo.Date(row[column]).ToString("dd/MM/yyyy");
                    }
                }
                else if (column.DataType == typeof(decimal) || column.DataType == typeof(int))
                {
                    // This pattern prints zero as an empty string, hence the fallback. For
                    // example, 1234.5 becomes 1,234.5, with separators taken from the current
                    // culture.
                    val = ConvertTo.Decimal(row[column]).ToString("###,###,###.##");
                    if (val.Length == 0)
                        val = "0";
                }
                else
                {
                    val = WebUtility.HtmlEncode(row[column].ToString());
                }
                // A placeholder repeated in the template gets the same value each time.
                lst[s] = val;
            }
            builder.AppendLine(Utils.Replace(this.template, lst));
        }
    }
}
