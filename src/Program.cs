using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace WebProcessor
{
    class Program
    {
        /// <summary>
        /// Serves one request at a time on the port of the settings: request line, headers, then
        /// a body of Content-Length; the answer of Process is written back and the connection closed.
        /// </summary>
        static void Main()
        {
            // A missing Port gives "", so int.Parse throws before anything listens.
            int port = int.Parse(IniFile.GetString(Utils.SettingsFile, "Server", "Port"));
            TcpListener listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            Console.WriteLine("Listening on port " + port);
            while (true)
            {
                // One client at a time; disposing the client closes the connection, which ends the
                // answer.
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        NetworkStream stream = client.GetStream();
                        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                        string[] request = reader.ReadLine().Split(' ');
                        int length = 0;
                        string line;
                        // Headers end at the first empty line; a stream closed early gives null
                        // here and lands in the catch.
                        while ((line = reader.ReadLine()).Length > 0)
                        {
                            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                                length = int.Parse(line.Substring(15).Trim());
                        }
                        char[] body = new char[length];
                        int read = 0, count = 1;
                        // Read may return fewer chars than asked; loop until length is reached or
                        // it returns 0 at end of stream.
                        while (read < length && count > 0)
                            read += count = reader.Read(body, read, length - read);
                        WebProcessor processor = new WebProcessor();
                        // Every method other than GET is handled as a post.
                        processor.Process(request[1], request[0] == "GET", new string(body));
                        byte[] output = Encoding.UTF8.GetBytes(processor.GetOutput());
                        stream.Write(output, 0, output.Length);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                }
            }
        }
    }
}
