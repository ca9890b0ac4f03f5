// Stand-in for the MonoTorrent BitTorrent library, which no registry serves here: only the members
// that torrent_client calls, under the library's names. It reads a single-file .torrent, fetches the
// pieces from the torrent's web seed (url-list) over HTTP, checks each piece's SHA-1 and writes the
// file. It talks to no tracker and no peer.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using MonoTorrent.Common;

namespace MonoTorrent.Common
{
    /// <summary>
    /// Only four states here; the library's TorrentState also has others such as Hashing and
    /// Paused, so in this stub Seeding follows Downloading directly.
    /// </summary>
    public enum TorrentState
    {
        Stopped,
        Downloading,
        Seeding,
        Error
    }

    public class TorrentFile
    {
        internal TorrentFile(String path)
        {
            Path = path;
        }

        public String Path { get; private set; }
    }

    public class Torrent
    {
        /// <summary>
        /// Reads only single-file torrents that have a url-list; a torrent without info length or
        /// url-list throws KeyNotFoundException here, while the library also loads multi-file and
        /// tracker-only torrents.
        /// </summary>
        public static Torrent Load(Uri url, String location)
        {
            using (WebClient client = new WebClient())
            {
                client.DownloadFile(url, location);
            }
            Int32 position = 0;
            Dictionary<String, Object> root = (Dictionary<String, Object>) decode(File.ReadAllBytes(location), ref position);
            Dictionary<String, Object> info = (Dictionary<String, Object>) root["info"];
            Object url_list = root["url-list"];
            Torrent torrent = new Torrent();
            torrent.Files = new TorrentFile[] { new TorrentFile(Encoding.UTF8.GetString((Byte[]) info["name"])) };
            torrent.Size = (Int64) info["length"];
            torrent.piece_length = (Int64) info["piece length"];
            torrent.pieces = (Byte[]) info["pieces"];
            torrent.web_seed = Encoding.UTF8.GetString((Byte[]) (url_list is List<Object> ? ((List<Object>) url_list)[0] : url_list));
            return torrent;
        }

        public Int64 Size { get; private set; }
        public TorrentFile[] Files { get; private set; }

        internal Int64 piece_length;
        internal Byte[] pieces;
        internal String web_seed;

        // bencoding: d...e dictionaries, l...e lists, i<n>e integers, <length>:<bytes> strings
        private static Object decode(Byte[] data, ref Int32 position)
        {
            Byte kind = data[position];
            if (kind == 'd' || kind == 'l')
            {
                position++;
                List<Object> items = new List<Object>();
                while (data[position] != 'e')
                {
                    items.Add(decode(data, ref position));
                }
                position++;
                if (kind == 'l')
                {
                    return items;
                }
                Dictionary<String, Object> dictionary = new Dictionary<String, Object>();
                for (Int32 i = 0; i + 1 < items.Count; i += 2)
                {
                    dictionary[Encoding.UTF8.GetString((Byte[]) items[i])] = items[i + 1];
                }
                return dictionary;
            }
            Int32 end = Array.IndexOf(data, (Byte) (kind == 'i' ? 'e' : ':'), position);
            String number = Encoding.ASCII.GetString(data, position + (kind == 'i' ? 1 : 0), end - position - (kind == 'i' ? 1 : 0));
            position = end + 1;
            if (kind == 'i')
            {
                return Int64.Parse(number);
            }
            Byte[] bytes = new Byte[Int32.Parse(number)];
            Array.Copy(data, position, bytes, 0, bytes.Length);
            position += bytes.Length;
            return bytes;
        }
    }
}

namespace MonoTorrent.Client
{
    /// <summary>
    /// default_save_path is dropped as well; the library keeps it as the engine's default save
    /// path.
    /// </summary>
    public class EngineSettings
    {
        // no peer connects to this stand-in, so it listens on no port
        public EngineSettings(String default_save_path, Int32 listen_port)
        {
        }
    }

    public class TorrentSettings
    {
    }

    public class Error
    {
        public Error(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public class ConnectionMonitor
    {
        public Int32 DownloadSpeed
        {
            get { return m_clock.ElapsedMilliseconds == 0 ? 0 : (Int32) (m_bytes_downloaded * 1000 / m_clock.ElapsedMilliseconds); }
        }

        internal void data_downloaded(Int32 count)
        {
            m_clock.Start();
            Interlocked.Add(ref m_bytes_downloaded, count);
        }

        private readonly Stopwatch m_clock = new Stopwatch();
        private Int64 m_bytes_downloaded;
    }

    public class ClientEngine : IDisposable
    {
        public ClientEngine(EngineSettings settings)
        {
        }

        public void Register(TorrentManager manager)
        {
            m_managers.Add(manager);
        }

        public void Dispose()
        {
            foreach (TorrentManager manager in m_managers)
            {
                manager.Stop();
            }
        }

        private readonly List<TorrentManager> m_managers = new List<TorrentManager>();
    }

    public class TorrentManager
    {
        public TorrentManager(Torrent torrent, String save_path, TorrentSettings settings)
        {
            Torrent = torrent;
            Monitor = new ConnectionMonitor();
            m_save_path = save_path;
        }

        public Torrent Torrent { get; private set; }
        public ConnectionMonitor Monitor { get; private set; }
        public TorrentState State { get; private set; }
        public Error Error { get; private set; }

        public Double Progress
        {
            get { return m_pieces_done * 100.0 / (Torrent.pieces.Length / 20); }
        }

        /// <summary>
        /// Starts fetching at once into a freshly truncated file, without the library's hash check
        /// of data already on disk.
        /// </summary>
        public void Start()
        {
            State = TorrentState.Downloading;
            new Thread(download) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            State = TorrentState.Stopped;
            HttpWebRequest request = m_request;
            if (request != null)
            {
                request.Abort();
            }
        }

        private void download()
        {
            try
            {
                using (FileStream file = new FileStream(Path.Combine(m_save_path, Torrent.Files[0].Path), FileMode.Create))
                using (SHA1 sha1 = SHA1.Create())
                {
                    for (Int32 piece = 0; piece * 20 < Torrent.pieces.Length && State == TorrentState.Downloading; piece++)
                    {
                        Int64 begin = piece * Torrent.piece_length;
                        Byte[] data = fetch(begin, (Int32) Math.Min(Torrent.piece_length, Torrent.Size - begin));
                        if (!sha1.ComputeHash(data).SequenceEqual(Torrent.pieces.Skip(piece * 20).Take(20)))
                        {
                            throw new InvalidDataException("piece " + piece + " does not match its hash");
                        }
                        file.Write(data, 0, data.Length);
                        m_pieces_done++;
                    }
                }
                if (State == TorrentState.Downloading)
                {
                    State = TorrentState.Seeding;
                }
            }
            catch (Exception exception)
            {
                if (State == TorrentState.Downloading)
                {
                    Error = new Error(exception);
                    State = TorrentState.Error;
                }
            }
        }

        private Byte[] fetch(Int64 begin, Int32 length)
        {
            m_request = (HttpWebRequest) WebRequest.Create(Torrent.web_seed);
            m_request.AddRange(begin, begin + length - 1);
            using (WebResponse response = m_request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                Byte[] data = new Byte[length];
                for (Int32 read = 0, count; read < length; read += count)
                {
                    count = stream.Read(data, read, length - read);
                    if (count == 0)
                    {
                        throw new IOException("the web seed closed the connection");
                    }
                    Monitor.data_downloaded(count);
                }
                return data;
            }
        }

        private readonly String m_save_path;
        private volatile HttpWebRequest m_request;
        private volatile Int32 m_pieces_done;
    }
}
