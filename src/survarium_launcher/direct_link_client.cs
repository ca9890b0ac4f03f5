/*
 * Downloads a file from a plain URL into a folder with WebClient's asynchronous download, and
 * reports progress, speed, bytes left and errors through downloader_base. start_download must run
 * first, because it creates the WebClient and stopwatch that shutdown and get_download_speed use.
 * WebClient's two events fill the byte counts and the completion fields, and the getters read them
 * without locking.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace survarium_launcher
{
    public class direct_link_client : downloader_base
    {
        public direct_link_client(String folder, launcher_form owner)
        {
            m_folder = folder;
        }

        public override void start_download(String url)
        {
            Uri uri = new Uri(url);
            m_file_name = Path.GetFileName(uri.LocalPath);
            m_web_client = new WebClient();
            m_web_client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(download_progress_changed);
            m_web_client.DownloadFileCompleted += new AsyncCompletedEventHandler(download_file_completed);
            m_clock = Stopwatch.StartNew();
            m_web_client.DownloadFileAsync(uri, m_folder + "\\" + m_file_name);
        }

        private void download_progress_changed(Object sender, DownloadProgressChangedEventArgs args)
        {
            m_bytes_received = args.BytesReceived;
            m_bytes_total = args.TotalBytesToReceive;
        }

        private void download_file_completed(Object sender, AsyncCompletedEventArgs args)
        {
            // A cancelled download, such as one ended by shutdown, leaves m_completed false, so it
            // counts neither as finished nor as failed.
            if (!args.Cancelled)
            {
                m_error = args.Error;
                m_completed = true;
            }
        }

        public override Boolean error()
        {
            return m_error != null;
        }

        public override String error_message()
        {
            // Only valid once error() is true; m_error is null otherwise and this line would
            // throw.
            return m_error.Message;
        }

        public override void shutdown()
        {
            m_web_client.CancelAsync();
            m_web_client.Dispose();
        }

        public override Double get_download_speed()
        {
            // Average speed since start in bytes per second: 2,000,000 bytes after 4000 ms gives
            // 500,000.
            return m_clock.ElapsedMilliseconds == 0 ? 0 : m_bytes_received * 1000.0 / m_clock.ElapsedMilliseconds;
        }

        public override Int64 get_bytes_left()
        {
            // WebClient reports a total of -1 when the server sends no length; then bytes left
            // clamp to 0 and get_progress stays 0.
            return Math.Max(0, m_bytes_total - m_bytes_received);
        }

        public override Double get_progress()
        {
            return m_bytes_total > 0 ? m_bytes_received * 100.0 / m_bytes_total : 0;
        }

        public override Boolean is_download_completed()
        {
            return m_completed && m_error == null;
        }

        public override String get_file_to_launch()
        {
            return m_file_name;
        }

        private String m_folder;
        private String m_file_name;
        private WebClient m_web_client;
        private Stopwatch m_clock;
        private Int64 m_bytes_received;
        private Int64 m_bytes_total;
        private Boolean m_completed;
        private Exception m_error;
    }
}
