/*
 * Runs a borderless launcher window that asks an update server whether the installed game is
 * current, downloads an installer or patch by torrent or direct link, and then runs it; when
 * nothing is needed, the play button starts the game instead. Loading the form calls
 * start_download, which sends the local version asynchronously. version_loaded then either enables
 * play or builds a downloader and hooks on_idle to Application.Idle. on_idle polls that downloader
 * for errors and progress, formats them through set_download_statistic, and on completion calls
 * apply_version, which starts the downloaded file and exits. Download folder and method live under
 * the current-user registry key, and the installed version and launch details under the
 * local-machine key; settings_button_Click edits the former and restarts the sequence.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;
using System.Security.Cryptography;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using MonoTorrent;
using MonoTorrent.Client;
using MonoTorrent.Common;

namespace survarium_launcher
{
    public partial class launcher_form : Form
    {
        /// <summary>
        /// Posting WM_NCLBUTTONDOWN with HTCAPTION makes Windows treat a mouse press as a press on
        /// the title bar, so the borderless window can be dragged.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HTCAPTION = 0x2;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        [DllImport("user32")]
        public static extern int ReleaseCapture(IntPtr hwnd);

        /// <summary>
        /// InitializeComponent must run before any control or image list is touched below. Settings
        /// are set to defaults first, and only then overwritten by any values saved in the
        /// current-user key.
        /// </summary>
        public launcher_form(String[] args, Mutex app_mutex)
        {
            m_app_mutex = app_mutex;
            InitializeComponent();

            initialize_default_options();

            // The key is missing on first run, and then the defaults from
            // initialize_default_options stay in force.
            RegistryKey path_to_download_key = Registry.CurrentUser.OpenSubKey("Software\\Vostok Games\\Survarium", false);
            if (path_to_download_key != null)
            {
                m_path_to_download_to = path_to_download_key.GetValue("path_to_download", m_path_to_download_to).ToString();
                m_downloader_type = (downloader_type) path_to_download_key.GetValue("download_type", (int) m_downloader_type);
            }

            // Only a first argument equal to "-test", in any letter case, selects the test
            // version-check address.
            m_test = (args.Length > 0 ? args[0].ToLowerInvariant().Equals("-test") : false);
            m_play_button_image_index = 0;
            // Play images: index 0 is shown while play is disabled, index 1 once the game is
            // current. Caption images come in normal/hover pairs: 0/1 close, 2/3 minimize, 4/5
            // settings, which the MouseEnter/MouseLeave handlers swap.
            play_button.Image = play_button_image_list.Images[0];
            play_button.Enabled = false;
            close_button.Image = caption_buttons_image_list.Images[0];
            minimize_button.Image = caption_buttons_image_list.Images[2];
            settings_button.Image = caption_buttons_image_list.Images[4];
        }

        /// <summary>
        /// The status label itself is hidden; both progress picture boxes draw its text in their
        /// Paint handlers, so both are invalidated to repaint the new text.
        /// </summary>
        private void set_status(String text)
        {
            status_label.Text = text;
            download_progress_substrate.Invalidate();
            download_progress.Invalidate();
        }

        private System.Threading.Mutex m_app_mutex;
        /// <summary>
        /// Prefix that set_download_statistic puts before every speed, size and time line; chosen
        /// in version_loaded as installer or patch.
        /// </summary>
        private String m_status_header;
        private String m_path_to_download_to;
        /// <summary>
        /// Server reply to the version check, handed unchanged to the downloader.
        /// </summary>
        private String m_file_to_download;
        /// <summary>
        /// File name reported by the finished downloader, relative to the "http" or "torrent"
        /// subfolder.
        /// </summary>
        private String m_file_to_launch;
        private downloader_base m_downloader;
        /// <summary>
        /// Exists only while a version check is in flight; version_loaded disposes it and sets it
        /// to null.
        /// </summary>
        private WebClient m_web_client;
        private Boolean m_test;
        private downloader_type m_downloader_type;

        /// <summary>
        /// Wired to the header, footer, status label and progress bar, so a left-button drag on any
        /// of them moves the window. Capture is released from the pressed control first so the
        /// window can take the simulated caption press.
        /// </summary>
        private void move_window_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                launcher_form.ReleaseCapture((sender as Control).Handle);
                launcher_form.SendMessage(this.Handle, launcher_form.WM_NCLBUTTONDOWN, launcher_form.HTCAPTION, 0);
            }
        }

        /// <summary>
        /// Default settings are the torrent method and a "Survarium" folder inside the user's
        /// Downloads known folder. This also serves as the fallback when a saved folder cannot be
        /// created.
        /// </summary>
        private void initialize_default_options()
        {
            m_downloader_type = downloader_type.torrent;
            string path;
            SHGetKnownFolderPath(KnownFolder.Downloads, 0, IntPtr.Zero, out path);
            m_path_to_download_to = path + "\\Survarium";
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, UInt32 dwFlags, IntPtr hToken, out string pszPath);

        /// <summary>
        /// Holds the identifier of the Downloads known folder, passed to SHGetKnownFolderPath.
        /// </summary>
        public static class KnownFolder
        {
            public static readonly Guid Downloads = new Guid("374DE290-123F-4565-9164-39C4925E467B");
        }

        /// <summary>
        /// Clears the bar, makes sure the download folder exists, then sends the local version to
        /// the server and returns at once. The reply is handled by version_loaded.
        /// </summary>
        private void start_download()
        {
            download_progress.Width = 0;

            // If the folder cannot be created, settings are reset to defaults and the settings
            // dialog opens with a null sender, i.e. in first-run mode. That dialog saves the
            // choice and calls start_download again itself, so this call stops here.
            try
            {
                Directory.CreateDirectory(m_path_to_download_to);
            }
            catch (Exception)
            {
                initialize_default_options();
                settings_button_Click(null, null);
                return;
            }

            m_web_client = new WebClient();
            set_status("Status: checking game version...");
            String request;
            // Direct-link downloads add a suffix to the version sent, e.g. local version 1.2
            // becomes "1.2_direct", so the reply can name a file for that method.
            if (m_downloader_type == downloader_type.direct)
            {
                request = get_local_version() + "_direct";
            }
            else
            {
                request = get_local_version();
            }
            Uri version_uri;
            if (m_test)
            {
                version_uri = new Uri("http://updates.example/ver-check_test/?v=" + request);
            }
            else
            {
                version_uri = new Uri("http://updates.example/ver-check/?v=" + request);
            }
            m_web_client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(version_loaded);
            m_web_client.DownloadStringAsync(version_uri);
        }

        /// <summary>
        /// Runs when the version request ends. The client is released first, because every later
        /// branch returns or starts a new phase.
        /// </summary>
        void version_loaded(Object obj, DownloadStringCompletedEventArgs args)
        {
            m_web_client.Dispose();
            m_web_client = null;

            // On a network failure play stays disabled, and only a status message tells the user.
            if (args.Error != null)
            {
                set_status("Servers are not available at the moment. Please, try again later.");
                return;
            }

            m_file_to_download = args.Result;
            // This exact reply is treated as "already up to date": play is enabled, the bar is
            // filled to its full 754-pixel width, and no downloader is started. Setting the index
            // to 1 also keeps on_idle from treating a download as finished.
            if (m_file_to_download == "unable to determine")
            {
                m_play_button_image_index = 1;
                play_button.Image = play_button_image_list.Images[1];
                play_button.Enabled = true;
                download_progress.Width = 754;
                set_status("Status: the latest version of the game is installed ( v" + get_local_version() + " )");
                return;
            }

            RegistryKey hkcu_key = Registry.CurrentUser.OpenSubKey("Software\\Vostok Games\\Survarium");
            // With no saved settings, the settings dialog opens in first-run mode (null sender).
            // It saves the choice and restarts start_download, so this download attempt is
            // dropped.
            if (hkcu_key == null || hkcu_key.ValueCount == 0)
            {
                settings_button_Click(null, null);
                return;
            }

            // "0.0" is what get_local_version returns when no usable install is found, so a full
            // installer is expected rather than a patch.
            if (get_local_version().Equals("0.0"))
            {
                m_status_header = "Status: downloading game installer...";
            }
            else
            {
                m_status_header = "Status: downloading patch...";
            }

            set_status(m_status_header);

            // Each method downloads into its own subfolder. apply_version later rebuilds the same
            // path to find the file to run.
            switch (m_downloader_type)
            {
                case downloader_type.direct:
                    Directory.CreateDirectory(m_path_to_download_to + "\\http");
                    m_downloader = new direct_link_client(m_path_to_download_to + "\\http", this);
                    break;

                case downloader_type.torrent:
                    Directory.CreateDirectory(m_path_to_download_to + "\\torrent");
                    m_downloader = new torrent_client(m_path_to_download_to + "\\torrent");
                    break;

                default:
                    throw new System.NotImplementedException("no default");
            }

            // Polling is hooked before the download starts, so on_idle sees the downloader from
            // its first state onward.
            Application.Idle += new EventHandler(on_idle);
            m_downloader.start_download(m_file_to_download);
        }

        /// <summary>
        /// Reads the installed version from the local-machine key. It returns "0.0" when the key is
        /// missing, when a "launcher" path is recorded but the file is gone, or when no "version"
        /// value exists. A missing "launcher" value alone does not force "0.0".
        /// </summary>
        private string get_local_version()
        {
            RegistryKey hklm_key = Registry.LocalMachine.OpenSubKey("Software\\Vostok Games\\Survarium", false);
            if (hklm_key == null)
            {
                return "0.0";
            }
            else
            {
                Object exe = hklm_key.GetValue("launcher");
                if (exe != null)
                {
                    String launcher = exe.ToString().ToLower();
                    if (!File.Exists(launcher))
                    {
                        hklm_key.Close();
                        return "0.0";
                    }
                }
                Object version = hklm_key.GetValue("version");
                hklm_key.Close();
                if (version != null)
                {
                    return version.ToString();
                }
                return "0.0";
            }
        }
 
        /// <summary>
        /// speed is in bytes per second and progress is a percentage. A zero or negative speed
        /// leaves the old text in place, which also keeps the remaining-time division below from
        /// dividing by zero.
        /// </summary>
        public void set_download_statistic(double progress, double speed, long bytes_left)
        {
            if (speed <= 0)
            {
                return;
            }
            // 754 pixels is the full width of the substrate box, so 50% progress gives a 377-pixel
            // bar.
            download_progress.Width = (int)(progress * 754 / 100);
 
            // Each unit is kept below 100 with one decimal and shown whole at 100 or more. For
            // example, 1,572,864 bytes/s is at least 1 MiB but under 100 MiB, so it prints "1.5
            // MB/s; ".
            if (speed >= 1024.0 * 1024.0)
            {
                if (speed >= 100.0 * 1024.0 * 1024.0)
                {
                    set_status(m_status_header + "  " + String.Format("{0:f0} MB/s; ", speed / 1024.0 / 1024.0));
                }
                else
                {
                    set_status(m_status_header + "  " + String.Format("{0:f1} MB/s; ", speed / 1024.0 / 1024.0));
                }
            }
            else if (speed >= 1024.0)
            {
                if (speed >= 100.0 * 1024.0)
                {
                    set_status(m_status_header + "  " + String.Format("{0:f0} KB/s; ", speed / 1024.0));
                }
                else
                {
                    set_status(m_status_header + "  " + String.Format("{0:f1} KB/s; ", speed / 1024.0));
                }
            }
            else
            {
                set_status(m_status_header + "  " + String.Format("{0:f0} bytes/s; ", speed));
            }
            // Each call below appends to the label's current text, so the line is built step by
            // step: speed, then amount left, then time. 3,221,225,472 bytes left prints "Left 3.0
            // GB, ".
            if (bytes_left >= 1024 * 1024 * 1024)
            {
                if (bytes_left >= ((long)1024) * 1024 * 1024 * 100)
                {
                    set_status(status_label.Text + String.Format("Left {0:f0} GB, ", bytes_left / 1024.0 / 1024.0 / 1024.0));
                }
                else
                {
                    set_status(status_label.Text + String.Format("Left {0:f1} GB, ", bytes_left / 1024.0 / 1024.0 / 1024.0));
                }
            }
            else if (bytes_left >= 1024 * 1024)
            {
                if (bytes_left >= 1024 * 1024 * 100)
                {
                    set_status(status_label.Text + String.Format("Left {0:f0} MB, ", bytes_left / 1024.0 / 1024.0));
                }
                else
                {
                    set_status(status_label.Text + String.Format("Left {0:f1} MB, ", bytes_left / 1024.0 / 1024.0));
                }
            }
            else if (bytes_left >= 1024)
            {
                if (bytes_left >= 1024 * 100)
                {
                    set_status(status_label.Text + String.Format("Left {0:f0} KB, ", bytes_left / 1024.0));
                }
                else
                {
                    set_status(status_label.Text + String.Format("Left {0:f1} KB, ", bytes_left / 1024.0));
                }
            }
            else
            {
                set_status(status_label.Text + String.Format("Left {0:f0} bytes, ", bytes_left));
            }

            set_status(status_label.Text + "Remaining time: ");

            // The time is split greedily into 365-day years, 31-day months, weeks, days, hours and
            // minutes; a unit appears only when it is nonzero. The example above, 3,221,225,472 /
            // 1,572,864, gives 2048 s, shown as "34m 8s".
            int seconds = (int)(bytes_left / speed);
            if (seconds >= 365 * 24 * 3600)
            {
                set_status(status_label.Text + String.Format("{0:f0}y ", seconds / (365 * 24 * 3600)));
                seconds %= 365 * 24 * 3600;
            }
            if (seconds >= 31 * 24 * 3600)
            {
                set_status(status_label.Text + String.Format("{0:f0}m ", seconds / (31 * 24 * 3600)));
                seconds %= 31 * 24 * 3600;
            }
            if (seconds >= 7 * 24 * 3600)
            {
                set_status(status_label.Text + String.Format("{0:f0}w ", seconds / (7 * 24 * 3600)));
                seconds %= 7 * 24 * 3600;
            }
            if (seconds >= 24 * 3600)
            {
                set_status(status_label.Text + String.Format("{0:f0}d ", seconds / (24 * 3600)));
                seconds %= 24 * 3600;
            }
            if (seconds >= 3600)
            {
                set_status(status_label.Text + String.Format("{0:f0}h ", seconds / ( 3600)));
                seconds %= 3600;
            }
            if (seconds >= 60)
            {
                set_status(status_label.Text + String.Format("{0:f0}m ", seconds / (60)));
                seconds %= 60;
            }
            // After the minute step seconds is always below 60, so the seconds part is always
            // printed, even when it is 0s.
            if (seconds < 60)
            {
                set_status(status_label.Text + String.Format("{0:f0}s", seconds));
            }
        }

        /// <summary>
        /// Called on every Application.Idle while a downloader exists. It checks for errors first,
        /// then updates the statistics, then checks for completion.
        /// </summary>
        public void on_idle(Object sender, EventArgs e)
        {
            if (m_downloader == null)
            {
                return;
            }

            // On error the handler unhooks itself and drops the downloader. The message is read
            // before shutdown so it is still available.
            if (m_downloader.error())
            {
                download_progress.Width = 0;
                Application.Idle -= new EventHandler(this.on_idle);
                String message = m_downloader.error_message();
                m_downloader.shutdown();
                m_downloader = null;
                set_status(String.Format("An error has occured: {0}", message));
                return;
            }
 
            Double speed = m_downloader.get_download_speed();
            Int64 bytes_left = m_downloader.get_bytes_left();
            set_download_statistic(m_downloader.get_progress(), speed, bytes_left);
            // The file name is read before shutdown releases the downloader. Unhooking before
            // apply_version stops later idle ticks from running installation twice.
            if (m_play_button_image_index == 0 && m_downloader.is_download_completed())
            {
                m_file_to_launch = m_downloader.get_file_to_launch();
                m_downloader.shutdown();
                m_downloader = null;
                Application.Idle -= new EventHandler(this.on_idle);
                apply_version();
            }
        }

        /// <summary>
        /// The downloaded file is run from the subfolder of the current method. It gets "/sp" for a
        /// fresh install and "/silent" for a patch, with the same "0.0" test as the status text.
        /// </summary>
        private void apply_version()
        {
            if (get_local_version().Equals("0.0"))
            {
                set_status("Status: installing game...");
            }
            else
            {
                set_status("Status: installing patch...");
            }

            String file_path = "";
            switch (m_downloader_type)
            {
                case downloader_type.direct:
                    file_path = m_path_to_download_to + "\\http\\" + m_file_to_launch;
                    break;

                case downloader_type.torrent:
                    file_path = m_path_to_download_to + "\\torrent\\" + m_file_to_launch;
                    break;

                default:
                    break;
            }

            // The mutex handed in at construction is closed before the child process starts, so
            // this process no longer holds it while the installer runs.
            m_app_mutex.Close();
            Process p = Process.Start(file_path, get_local_version().Equals("0.0") ? "/sp" : "/silent");
            // Waits until the installer's message loop is ready for input before the launcher
            // exits.
            p.WaitForInputIdle();
            Application.Exit();
        }

        /// <summary>
        /// All launch details (executable, working folder, arguments) come from the local-machine
        /// key. If any required value is missing, the user is asked to reinstall instead of
        /// starting the game.
        /// </summary>
        private void play_button_click(object sender, EventArgs e)
        {
            RegistryKey hklm_key = Registry.LocalMachine.OpenSubKey("Software\\Vostok Games\\Survarium", false);

            if ((hklm_key == null) ||
                (hklm_key.GetValue("file to execute") == null) ||
                (hklm_key.GetValue("working folder") == null) ||
                (hklm_key.GetValue("arguments") == null) ||
                (hklm_key.GetValue("version") == null) ||
                (hklm_key.GetValue("file to execute") == null))
            {
                MessageBox.Show("Please reinstall Survarium and try again");
                return;
            }

            ProcessStartInfo p_info = new ProcessStartInfo();
            p_info.WorkingDirectory = hklm_key.GetValue("working folder").ToString();
            p_info.FileName = hklm_key.GetValue("file to execute").ToString();
            p_info.Arguments = hklm_key.GetValue("arguments").ToString();

            // The mutex is closed before the game starts, and the launcher exits right after.
            m_app_mutex.Close();
            Process.Start(p_info);
            Application.Exit();
        }

        /// <summary>
        /// The bar sits over the substrate at the same position and draws the same text in black.
        /// Where the bar has grown, its black text covers the substrate's white text.
        /// </summary>
        private void download_progress_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawString(status_label.Text, status_label.Font, Brushes.Black, new Point(2, 16), StringFormat.GenericTypographic);
        }

        private void download_progress_substrate_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawString(status_label.Text, status_label.Font, Brushes.White, new Point(2, 16), StringFormat.GenericTypographic);
        }

        private void close_button_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void minimize_button_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void launcher_form_Load(object sender, EventArgs e)
        {
            start_download();
        }

        /// <summary>
        /// Pop-up windows from the embedded browser are always cancelled. The link under the mouse,
        /// taken from StatusText, is opened through the shell instead, and only when it is an
        /// absolute http or https address.
        /// </summary>
        private void web_browser_NewWindow(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            String target = (sender as WebBrowser).StatusText.ToString();
            Uri target_uri;
            if (!Uri.TryCreate(target, UriKind.Absolute, out target_uri) ||
                (target_uri.Scheme != Uri.UriSchemeHttp && target_uri.Scheme != Uri.UriSchemeHttps))
            {
                return;
            }
            ProcessStartInfo p_info = new ProcessStartInfo { FileName = target };
            Process.Start(p_info);
        }

        /// <summary>
        /// A null sender means the call came from code (first run or an unusable folder). In that
        /// case the choice is saved even if unchanged and the download always restarts. A user
        /// click with unchanged settings does nothing.
        /// </summary>
        private void settings_button_Click(object sender, EventArgs e)
        {
            settings_form form = new settings_form(m_path_to_download_to, m_downloader_type);
            do
            {
                // The launcher is dimmed to half opacity while the modal dialog is open.
                Opacity = 0.5;
                DialogResult result = form.ShowDialog(this);
                Opacity = 1.0;
                if (result != DialogResult.OK)
                {
                    if (sender == null)
                    {
                        set_status("Please configure download settings");
                    }
                    return;
                }
                // In first-run mode the choice is written at once, so version_loaded finds a
                // non-empty current-user key on the next check.
                if (sender == null)
                {
                    RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Vostok Games\\Survarium");
                    key.SetValue("path_to_download", form.downloads_folder);
                    key.SetValue("download_type", (int) form.download_type);
                    key.Close();

                }
                else if (m_path_to_download_to == form.downloads_folder &&
                         m_downloader_type == form.download_type)
                {
                    return;
                }

                // Any running download is stopped before its folders are deleted under it.
                if (m_downloader != null)
                {
                    m_downloader.shutdown();
                    m_downloader = null;
                }

                set_status("Status: Restarting downloading...");
                // Both old subfolders are removed from the old path. Failures, such as a folder
                // that does not exist, are ignored on purpose.
                try
                {
                    Directory.Delete(m_path_to_download_to + "\\http", true);
                }
                catch (Exception)
                {
                }
                try
                {
                    Directory.Delete(m_path_to_download_to + "\\torrent", true);
                }
                catch (Exception)
                {
                }
                // If the new folder cannot be created, an error is shown and the loop reopens the
                // same dialog so another folder can be picked.
                try
                {
                    switch (form.download_type)
                    {
                        case downloader_type.direct:
                            Directory.CreateDirectory(form.downloads_folder + "\\http");
                            break;

                        case downloader_type.torrent:
                            Directory.CreateDirectory(form.downloads_folder + "\\torrent");
                            break;

                        default:
                            throw new System.NotImplementedException("no default");
                    }
                }
                catch (Exception)
                {
                    set_status("No access to folder \"" + form.downloads_folder + "\"!");
                    continue;
                }
                break;
            } while (true);
            // Settings are committed only after the new folder exists. They are stored in the
            // current-user key and read back by the constructor on the next start.
            m_downloader_type = form.download_type;
            m_path_to_download_to = form.downloads_folder;
            RegistryKey settings_key = Registry.CurrentUser.CreateSubKey("Software\\Vostok Games\\Survarium");
            settings_key.SetValue("path_to_download", m_path_to_download_to);
            settings_key.SetValue("download_type", (int) m_downloader_type);
            settings_key.Close();
            start_download();
        }

        private void close_button_MouseEnter(object sender, EventArgs e)
        {
            // The count check skips the image swap when the image list holds no images.
            if (caption_buttons_image_list.Images.Count != 0)
            {
                (sender as PictureBox).Image = caption_buttons_image_list.Images[1];
            }
        }

        private void close_button_MouseLeave(object sender, EventArgs e)
        {
            if (caption_buttons_image_list.Images.Count != 0)
            {
                (sender as PictureBox).Image = caption_buttons_image_list.Images[0];
            }
        }

        private void minimize_button_MouseEnter(object sender, EventArgs e)
        {
            if (caption_buttons_image_list.Images.Count != 0)
            {
                (sender as PictureBox).Image = caption_buttons_image_list.Images[3];
            }
        }

        private void minimize_button_MouseLeave(object sender, EventArgs e)
        {
            if (caption_buttons_image_list.Images.Count != 0)
            {
                (sender as PictureBox).Image = caption_buttons_image_list.Images[2];
            }
        }

        private void settings_button_MouseEnter(object sender, EventArgs e)
        {
            if (caption_buttons_image_list.Images.Count != 0)
            {
                (sender as PictureBox).Image = caption_buttons_image_list.Images[5];
            }
        }

        private void settings_button_MouseLeave(object sender, EventArgs e)
        {
            if (caption_buttons_image_list.Images.Count != 0)
            {
                (sender as PictureBox).Image = caption_buttons_image_list.Images[4];
            }
        }
    }
}
