/*
 * The contract both downloaders share: start a download from a URL, poll its progress, speed,
 * completion and errors, then shut it down.
 */
using System;

namespace survarium_launcher
{
    public abstract class downloader_base
    {
        public abstract void start_download(String url);
        public abstract Boolean error();
        public abstract String error_message();
        public abstract void shutdown();
        public abstract Double get_download_speed();
        public abstract Int64 get_bytes_left();
        public abstract Double get_progress();
        public abstract Boolean is_download_completed();
        public abstract String get_file_to_launch();
    }
}
