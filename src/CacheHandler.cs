/*
 * Serves CSS or JavaScript bundles. OnGet answers 304 to any request whose If-Modified-Since value
 * parses as a date. Otherwise it reads each comma-separated name from the css or script query
 * value, keeps only files that resolve inside the matching folder, and returns their joined text
 * with long-lived caching headers. IsInsideFolder does the path check, and OnPost is not
 * supported.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace WebProcessor
{
    class CacheHandler : IHandler
    {
        public void OnGet(OutputHelper p, Queries query)
        {
            // Any date that parses answers 304 with no content.
            string ifModified = query.GetValue("If-Modified-Since");
            if (ifModified.Length > 0)
            {
                try
                {
                    DateTime.Parse(ifModified);
                    p.builder.Append("HTTP/1.1 304 Not Modified\r\nConnection: close\r\n\r\n");
                    return;
                }
                catch
                {

                }
            }
            string files = query.GetValue("css");
            // The css value wins when both are given; script is read only when css is empty.
            bool isCss = true;
            if (files.Length == 0)
            {
                isCss = false;
                files = query.GetValue("script");
            }
            string[] arrFiles = files.Split(',');
            DateTime maxModified = DateTime.MinValue;
            StringBuilder builderAll = new StringBuilder();
            foreach (string fileName in arrFiles)
            {
                string folder = Utils.GetRealPath(isCss ? "css" : "js");
                string fullFileName = Utils.GetRealPath((isCss ? "css" : "js") + "//" + fileName + (isCss ? ".css" : ".js"));
                // Names that climb out of the folder, such as ../x, and names that don't exist are
                // skipped silently, so the response may hold fewer files than were asked for.
                if (IsInsideFolder(folder, fullFileName) && File.Exists(fullFileName))
                {
                    FileInfo info = new FileInfo(fullFileName);
                    if (maxModified < info.LastWriteTimeUtc) maxModified = info.LastWriteTimeUtc;
                    string content = File.ReadAllText(fullFileName);
                    builderAll.Append(content);
                }
            }
            // Last-Modified is the newest write time of the files, in UTC. If no file matched, the
            // value is DateTime.MinValue.
            string extraHeader = "Cache-Control: public, max-age=31536000" + Environment.NewLine + "Last-Modified: " + maxModified.ToString("ddd, dd MMM yyyy HH':'mm':'ss 'GMT'");
            p.writeSuccess(isCss ? "text/css" : "text/javascript", extraHeader);
            p.builder.Append(builderAll.ToString());
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            try
            {
                // The added trailing separator makes the check match whole folder names: with
                // folder css, a path in a sibling folder cssold fails. Case is ignored, and any
                // exception while resolving the paths counts as outside.
                string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(path);
                return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }
    }
}
