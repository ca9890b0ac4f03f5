// Stand-in for the launcher's update server, reached through the http_proxy environment variable.
// It answers the version check, serves a small /launcher page, the installer (throttled, with
// Range requests for the web seed) and a single-file .torrent built from the installer at start.
// Its latest version is the STUBS_LATEST_VERSION environment variable (default 1.0).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace stubs
{
    public class update_server
    {
        private const Int32 piece_length = 4096;

        public update_server(Int32 port, String installer, Int32 bytes_per_second)
        {
            m_installer = installer;
            m_installer_name = Path.GetFileName(installer);
            m_bytes_per_second = bytes_per_second;
            m_torrent = build_torrent(File.ReadAllBytes(installer));
            m_listener.Prefixes.Add("http://*:" + port + "/");
        }

        private static String latest_version()
        {
            return Environment.GetEnvironmentVariable("STUBS_LATEST_VERSION") ?? "1.0";
        }

        public void start()
        {
            m_listener.Start();
            new Thread(serve) { IsBackground = true }.Start();
        }

        public void stop()
        {
            m_listener.Close();
        }

        static void Main(String[] args)
        {
            update_server server = new update_server(Int32.Parse(args[0]), args[1], args.Length > 2 ? Int32.Parse(args[2]) : 0);
            server.start();
            Console.WriteLine("update server on port " + args[0] + ", latest version " + latest_version());
            Thread.Sleep(Timeout.Infinite);
        }

        private void serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { answer(context); });
            }
        }

        private void answer(HttpListenerContext context)
        {
            Console.WriteLine(context.Request.HttpMethod + " " + context.Request.RawUrl);
            String path = context.Request.Url.AbsolutePath;
            HttpListenerResponse response = context.Response;
            try
            {
                if (path == "/ver-check/" || path == "/ver-check_test/")
                {
                    String version = context.Request.QueryString["v"] ?? "";
                    Boolean direct = version.EndsWith("_direct");
                    if (version.Replace("_direct", "") == latest_version())
                    {
                        write(response, Encoding.ASCII.GetBytes("unable to determine"));
                    }
                    else
                    {
                        write(response, Encoding.ASCII.GetBytes(m_files_url + m_installer_name + (direct ? "" : ".torrent")));
                    }
                }
                else if (path == "/launcher")
                {
                    write(response, Encoding.ASCII.GetBytes("<html><body><h1>Launcher news</h1></body></html>"));
                }
                else if (path == "/files/" + m_installer_name + ".torrent")
                {
                    write(response, m_torrent);
                }
                else if (path == "/files/" + m_installer_name && File.Exists(m_installer))
                {
                    send_installer(context.Request.Headers["Range"], response);
                }
                else
                {
                    response.StatusCode = 404;
                }
                response.Close();
            }
            catch (Exception exception)
            {
                Console.WriteLine("  dropped: " + exception.Message);
                response.Abort();
            }
        }

        private static void write(HttpListenerResponse response, Byte[] data)
        {
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
        }

        private void send_installer(String range, HttpListenerResponse response)
        {
            Byte[] data = File.ReadAllBytes(m_installer);
            Int64 begin = 0;
            Int64 end = data.Length - 1;
            // Only a single bytes=first-last or bytes=first- range is honoured; the suffix form
            // bytes=-n or a list of ranges, both allowed by HTTP, make Int64.Parse throw, and
            // answer then aborts the response.
            if (range != null && range.StartsWith("bytes="))
            {
                String[] bounds = range.Substring(6).Split('-');
                begin = Int64.Parse(bounds[0]);
                end = bounds[1] == "" ? end : Math.Min(end, Int64.Parse(bounds[1]));
                response.StatusCode = 206;
                response.AddHeader("Content-Range", "bytes " + begin + "-" + end + "/" + data.Length);
            }
            response.ContentLength64 = end - begin + 1;
            for (Int64 offset = begin; offset <= end; offset += 1024)
            {
                response.OutputStream.Write(data, (Int32) offset, (Int32) Math.Min(1024, end + 1 - offset));
                if (m_bytes_per_second > 0)
                {
                    Thread.Sleep(1024 * 1000 / m_bytes_per_second);
                }
            }
        }

        private Byte[] build_torrent(Byte[] installer)
        {
            MemoryStream pieces = new MemoryStream();
            using (SHA1 sha1 = SHA1.Create())
            {
                for (Int32 offset = 0; offset < installer.Length; offset += piece_length)
                {
                    Byte[] hash = sha1.ComputeHash(installer, offset, Math.Min(piece_length, installer.Length - offset));
                    pieces.Write(hash, 0, hash.Length);
                }
            }
            MemoryStream torrent = new MemoryStream();
            bencode(torrent, "d4:info");
            bencode(torrent, "d6:lengthi" + installer.Length + "e4:name" + m_installer_name.Length + ":" + m_installer_name);
            bencode(torrent, "12:piece lengthi" + piece_length + "e6:pieces" + pieces.Length + ":");
            pieces.WriteTo(torrent);
            String seed = m_files_url + m_installer_name;
            bencode(torrent, "e8:url-list" + seed.Length + ":" + seed + "e");
            return torrent.ToArray();
        }

        private static void bencode(MemoryStream stream, String text)
        {
            Byte[] data = Encoding.UTF8.GetBytes(text);
            stream.Write(data, 0, data.Length);
        }

        private const String m_files_url = "http://updates.example/files/";
        private readonly HttpListener m_listener = new HttpListener();
        private readonly String m_installer;
        private readonly String m_installer_name;
        private readonly Int32 m_bytes_per_second;
        private readonly Byte[] m_torrent;
    }
}
