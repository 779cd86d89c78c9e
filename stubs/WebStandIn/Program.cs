// Stand-in for the installer's web services, for running and testing on this machine:
// the geolocation service, the download server and the statistics servers.
//
//   mono WebStandIn.exe PORT GEO_TABLE FOLDER
//
// Listens on 127.0.0.1:PORT.
// - A request that reaches it as a proxy (http_proxy) for another host is answered as the
//   geolocation service: the body is the country that GEO_TABLE (lines "address country") names
//   for the caller's address, or 404 when the table has no entry for it. The requested address is
//   neither printed nor stored.
// - A path that names a file under FOLDER is served: HEAD with Content-Length and
//   Accept-Ranges: bytes, GET whole or, with a Range header, 206 with just those bytes.
// - Any other request gets an empty 200, and its method and path are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WebStandIn
{
    static class Program
    {
        static int _port;
        static readonly Dictionary<string, string> _countries = new Dictionary<string, string>();
        static string _folder;

        static void Main(string[] args)
        {
            _port = int.Parse(args[0]);
            foreach (string line in File.ReadAllLines(args[1]))
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2)
                    _countries[parts[0]] = parts[1];
            }
            _folder = Path.GetFullPath(args[2]);

            var listener = new TcpListener(IPAddress.Loopback, _port);
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:" + _port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(state => Serve((TcpClient)state), client);
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string[] request = ReadLine(stream).Split(' ');
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0)
                            headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }

                    string method = request[0], target = request[1];
                    if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                    {
                        var uri = new Uri(target);
                        if (!(uri.IsLoopback && uri.Port == _port))
                        {
                            AnswerGeo(stream, ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString());
                            return;
                        }
                        target = uri.PathAndQuery;
                    }

                    string path = Path.GetFullPath(Path.Combine(_folder, Uri.UnescapeDataString(target.Split('?')[0]).TrimStart('/')));
                    if (path.StartsWith(_folder + Path.DirectorySeparatorChar) && File.Exists(path))
                    {
                        string range;
                        headers.TryGetValue("Range", out range);
                        ServeFile(stream, method, path, range);
                        return;
                    }

                    Console.WriteLine(method + " " + target);
                    Respond(stream, "200 OK", "", new byte[0], method != "HEAD");
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error - " + e.Message);
                }
            }
        }

        static void AnswerGeo(Stream stream, string caller)
        {
            string country;
            if (_countries.TryGetValue(caller, out country))
                Respond(stream, "200 OK", "", Encoding.ASCII.GetBytes(country), true);
            else
                Respond(stream, "404 Not Found", "", new byte[0], true);
        }

        static void ServeFile(Stream stream, string method, string path, string range)
        {
            byte[] data = File.ReadAllBytes(path);
            long begin = 0, end = data.Length - 1;
            string status = "200 OK", extra = "Accept-Ranges: bytes\r\n";

            // "bytes=begin-end", end inclusive and cut to the file's last byte.
            if (range != null && range.StartsWith("bytes="))
            {
                string[] bounds = range.Substring(6).Split('-');
                begin = long.Parse(bounds[0]);
                if (bounds[1].Length > 0)
                    end = Math.Min(end, long.Parse(bounds[1]));
                if (begin > end)
                {
                    Respond(stream, "416 Range Not Satisfiable", "Content-Range: bytes */" + data.Length + "\r\n", new byte[0], true);
                    return;
                }
                status = "206 Partial Content";
                extra += string.Format("Content-Range: bytes {0}-{1}/{2}\r\n", begin, end, data.Length);
            }

            var body = new byte[end - begin + 1];
            Array.Copy(data, begin, body, 0, body.Length);
            Respond(stream, status, extra, body, method != "HEAD");
        }

        static void Respond(Stream stream, string status, string extraHeaders, byte[] body, bool sendBody)
        {
            string head = "HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\n" + extraHeaders + "Connection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            if (sendBody)
                stream.Write(body, 0, body.Length);
        }

        static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            for (int b = stream.ReadByte(); b != -1 && b != '\n'; b = stream.ReadByte())
                if (b != '\r')
                    line.Append((char)b);
            return line.ToString();
        }
    }
}
