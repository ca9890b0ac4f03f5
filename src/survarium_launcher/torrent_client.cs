/*
 * Downloads the installer with MonoTorrent. start_download fetches the .torrent file from the URL
 * into the folder, registers a TorrentManager with the engine built in the constructor and starts
 * it; the other members read that manager. A failure while loading or starting is kept as a
 * message, and later failures come from the manager's Error state.
 */
using System;
using System.IO;
using MonoTorrent.Client;
using MonoTorrent.Common;

namespace survarium_launcher
{
    public class torrent_client : downloader_base
    {
        public const Int32 listen_port = 6881;

        public torrent_client(String folder)
        {
            m_folder = folder;
            m_engine = new ClientEngine(new EngineSettings(folder, listen_port));
        }

        public override void start_download(String url)
        {
            // the engine works on its own threads: the timer's messages raise Application.Idle, which polls it
            m_timer = new System.Windows.Forms.Timer();
            // 250 ms between ticks, about four polls a second.
            m_timer.Interval = 250;
            m_timer.Start();
            try
            {
                Uri uri = new Uri(url);
                Torrent torrent = Torrent.Load(uri, m_folder + "\\" + Path.GetFileName(uri.LocalPath));
                m_manager = new TorrentManager(torrent, m_folder, new TorrentSettings());
                m_engine.Register(m_manager);
                m_manager.Start();
            }
            catch (Exception exception)
            {
                // m_manager stays null when Load or the constructor throws, so every getter that
                // reads m_manager needs a successful start.
                m_error_message = exception.Message;
            }
        }

        public override Boolean error()
        {
            // The message is tested first, and || short-circuits, so a null m_manager is never
            // read after a failed start.
            return m_error_message != null || m_manager.State == TorrentState.Error;
        }

        public override String error_message()
        {
            // Same order: a start failure's message wins, otherwise the manager's recorded
            // exception.
            return m_error_message ?? m_manager.Error.Exception.Message;
        }

        public override void shutdown()
        {
            m_timer.Dispose();
            m_engine.Dispose();
        }

        public override Double get_download_speed()
        {
            return m_manager.Monitor.DownloadSpeed;
        }

        public override Int64 get_bytes_left()
        {
            // Progress is a percentage, so a 10,000,000-byte torrent at 25 % leaves 7,500,000
            // bytes.
            return (Int64) (m_manager.Torrent.Size * (100 - m_manager.Progress) / 100);
        }

        public override Double get_progress()
        {
            return m_manager.Progress;
        }

        public override Boolean is_download_completed()
        {
            // Seeding means every piece is present, which is what counts as finished here.
            return m_manager.State == TorrentState.Seeding;
        }

        public override String get_file_to_launch()
        {
            // The first file of the torrent is taken as the installer to run.
            return m_manager.Torrent.Files[0].Path;
        }

        private String m_folder;
        private ClientEngine m_engine;
        private TorrentManager m_manager;
        private System.Windows.Forms.Timer m_timer;
        private String m_error_message;
    }
}
