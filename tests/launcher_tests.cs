/*
 * Drives launcher_form end to end on the test thread's message loop with xunit, pointing every web
 * request at update_server through WebRequest.DefaultWebProxy. Tests run one at a time because
 * they share process-wide state: environment variables, registry keys, the default proxy,
 * Application events and the console. run does the core work: it records each status and progress
 * width, lets a test act on statuses, answers dialogs from a queue and ends on a matching status
 * or after 30 s. The other helpers seed the registry, read the installed version and poll for the
 * game's install.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using survarium_launcher;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace launcher_tests
{
    // Each test runs launcher_form as program.Main does, against the update server stand-in on
    // 127.0.0.1, with the registry and the Downloads folder in a temporary HOME.
    public class launcher_tests
    {
        /// <summary>
        /// One key path for both the launcher's settings under CurrentUser and the installation
        /// record under LocalMachine.
        /// </summary>
        const String key = "Software\\Vostok Games\\Survarium";
        const Int32 port = 8932;
        /// <summary>
        /// The file the server hands out as the installer; downloads are compared byte for byte
        /// against it.
        /// </summary>
        static readonly String installer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "game.exe");

        static launcher_tests()
        {
            // Runs before any key is opened, so the whole run uses a fresh registry in a random
            // temp folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            // One server for the whole run, on port 8932; failed_download_is_reported adds a
            // second one on 8933.
            start_server(port, installer);
        }

        static stubs.update_server start_server(Int32 server_port, String server_installer)
        {
            // Throttled to 16384 bytes per second, so the server sleeps 1024 * 1000 / 16384 = 62
            // ms per 1024-byte chunk, and downloads last long enough to show progress and
            // remaining time.
            stubs.update_server result = new stubs.update_server(server_port, server_installer, 16384);
            result.start();
            return result;
        }

        /// <summary>
        /// xunit creates a new instance for each test, so every test gets fresh random folders and
        /// an empty width list.
        /// </summary>
        readonly String m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly String m_home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly List<Int32> m_progress_widths = new List<Int32>();

        public launcher_tests()
        {
            // HOME decides where the installer places the game, which wait_for_installer checks.
            Environment.SetEnvironmentVariable("HOME", m_home);
            Environment.SetEnvironmentVariable("STUBS_LATEST_VERSION", "1.0");
            // Removes anything an earlier test recorded; false means a missing key is not an
            // error.
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
            Registry.LocalMachine.DeleteSubKeyTree(key, false);
            // Reset for each test because some tests redirect the proxy to another port.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        static void save_settings(String folder, downloader_type type)
        {
            RegistryKey settings = Registry.CurrentUser.CreateSubKey(key);
            settings.SetValue("path_to_download", folder);
            // Stored as the enum's integer: 0 for direct, 1 for torrent.
            settings.SetValue("download_type", (Int32) type);
            settings.Close();
        }

        static void install(String version)
        {
            RegistryKey installed = Registry.LocalMachine.CreateSubKey(key);
            installed.SetValue("version", version);
            installed.Close();
        }

        static String installed_version()
        {
            RegistryKey installed = Registry.LocalMachine.OpenSubKey(key);
            // null means nothing is installed.
            return installed == null ? null : (String) installed.GetValue("version");
        }

        static T find<T>(Form form, String name) where T : Control
        {
            // Searches child controls at every depth; if no control has the name, indexing the
            // empty result throws IndexOutOfRangeException.
            return (T) form.Controls.Find(name, true)[0];
        }

        static void raise(Control control, String on_event)
        {
            // Calls Control's protected On... method by reflection, which raises the event as user
            // input would, e.g. OnClick fires Click.
            typeof(Control).GetMethod(on_event, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new Object[] { EventArgs.Empty });
        }

        // Runs the launcher with Application.Run until a status starts with `until`, the launcher exits, or 30 s pass.
        // `on_status` may act on the form; each dialog that it shows is answered by the next of `answers`.
        List<String> run(launcher_form form, String until, Action<String> on_status = null, params Action<Form>[] answers)
        {
            List<String> statuses = new List<String>();
            Label status_label = find<Label>(form, "status_label");
            // Each status change is logged together with the progress picture's width at that
            // moment, into the instance list the tests inspect.
            status_label.TextChanged += delegate
            {
                statuses.Add(status_label.Text);
                m_progress_widths.Add(find<PictureBox>(form, "download_progress").Width);
                String status = status_label.Text;
                if (on_status != null)
                {
                    // BeginInvoke queues the callback, so on_status, and the close below, run only
                    // after the launcher's code that set the status has returned.
                    form.BeginInvoke(on_status, status);
                }
                if (until != null && status.StartsWith(until))
                {
                    // Closing the main form ends Application.Run below.
                    form.BeginInvoke(new MethodInvoker(form.Close));
                }
            };
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            // Dialogs are answered on Application.Idle, which also fires inside a modal dialog's
            // loop. Tag marks a dialog as answered until it is hidden, so one showing never takes
            // two answers, while a dialog shown again gets the next one.
            EventHandler answer = delegate
            {
                foreach (Form dialog in Application.OpenForms)
                {
                    if (dialog != form && dialog.Visible && dialog.Tag == null)
                    {
                        dialog.Tag = queue;
                        dialog.VisibleChanged += delegate { dialog.Tag = null; };
                        queue.Dequeue()(dialog);
                        return;
                    }
                }
            };
            Exception error = null;
            ThreadExceptionEventHandler on_error = delegate (Object sender, ThreadExceptionEventArgs args) { error = args.Exception; };
            Application.Idle += answer;
            Application.ThreadException += on_error;
            // After 30 s it posts Application.Exit to the form's thread, which ends Run even if
            // the until status never comes; as a background thread it does not keep the process
            // alive.
            Thread watchdog = new Thread(delegate () { Thread.Sleep(30000); form.BeginInvoke(new MethodInvoker(Application.Exit)); });
            watchdog.IsBackground = true;
            watchdog.Start();
            Application.Run(form);
            // Handles messages still queued when Run returns, before the handlers are removed.
            Application.DoEvents();
            Application.Idle -= answer;
            Application.ThreadException -= on_error;
            // An exception on the UI thread fails the test, and so does any answer that no dialog
            // used.
            Assert.Null(error);
            Assert.Empty(queue);
            return statuses;
        }

        static Action<Form> settings_answer(String folder, downloader_type type, Boolean ok)
        {
            return delegate (Form dialog)
            {
                find<TextBox>(dialog, "folder_text_box").Text = folder;
                find<RadioButton>(dialog, type == downloader_type.direct ? "direct_radio_button" : "torrent_radio_button").Checked = true;
                // The designer gives OK and Cancel a DialogResult, so PerformClick closes the
                // dialog with that result.
                find<Button>(dialog, ok ? "ok_button" : "cancel_button").PerformClick();
            };
        }

        static void wait_for(Func<Boolean> condition)
        {
            // Polls up to 200 times at 50 ms, about 10 s, then asserts once more, so a timeout
            // fails the test.
            for (Int32 i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }

        // the installer stand-in copies the game last, after it has recorded the installation
        void wait_for_installer()
        {
            // With HOME replaced, Mono's LocalApplicationData resolves to HOME/.local/share, where
            // the installer puts game.exe.
            wait_for(() => File.Exists(Path.Combine(m_home, ".local/share/game/game.exe")));
        }

        static launcher_form new_launcher(params String[] args)
        {
            // A new unnamed mutex for each form, unlike program.Main's named one, so forms within
            // one test never share it.
            return new launcher_form(args, new Mutex());
        }

        [Fact]
        public void window_opens_with_caption_buttons()
        {
            install("1.0");
            launcher_form form = new_launcher();
            PictureBox close_button = find<PictureBox>(form, "close_button");
            List<Color> colors = new List<Color>();
            run(form, null, delegate (String status)
            {
                if (!status.StartsWith("Status: the latest"))
                {
                    return;
                }
                // The pixel at (9, 9) is sampled before hover, during hover and after leaving:
                // hover must change it and leaving must restore it. The click must then close and
                // dispose the form.
                colors.Add(((Bitmap) close_button.Image).GetPixel(9, 9));
                raise(close_button, "OnMouseEnter");
                colors.Add(((Bitmap) close_button.Image).GetPixel(9, 9));
                raise(close_button, "OnMouseLeave");
                colors.Add(((Bitmap) close_button.Image).GetPixel(9, 9));
                raise(close_button, "OnClick");
            });
            Assert.NotEqual(colors[0], colors[1]);
            Assert.Equal(colors[0], colors[2]);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void up_to_date_version_enables_play()
        {
            install("1.0");
            launcher_form form = new_launcher();
            PictureBox play_button = find<PictureBox>(form, "play_button");
            List<String> statuses = run(form, "Status: the latest");
            Assert.Equal("Status: the latest version of the game is installed ( v1.0 )", statuses[statuses.Count - 1]);
            Assert.True(play_button.Enabled);
            Assert.Equal(754, m_progress_widths[m_progress_widths.Count - 1]);
        }

        [Fact]
        public void test_argument_asks_the_test_version_check()
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            install("1.0");
            run(new_launcher("-test"), "Status: the latest");
            // Through a proxy the request line carries the absolute URL, and the server prints it,
            // so the log shows the test check path with the installed version as v.
            Assert.Contains("GET http://updates.example/ver-check_test/?v=1.0", output.ToString());
        }

        [Fact]
        public void server_down_is_reported()
        {
            // Nothing normally listens on loopback port 1, so every request through this proxy
            // fails to connect.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            List<String> statuses = run(new_launcher(), "Servers");
            Assert.Equal("Servers are not available at the moment. Please, try again later.", statuses[statuses.Count - 1]);
        }

        [Fact]
        public void first_start_asks_for_settings_and_saves_them()
        {
            // Cancelling the first dialog leaves the launcher asking for configuration. The second
            // run confirms a direct download and must save both values, fetch the installer into
            // the http subfolder and run it.
            List<String> statuses = run(new_launcher(), "Please configure", null, settings_answer(m_folder, downloader_type.direct, false));
            Assert.Equal("Please configure download settings", statuses[statuses.Count - 1]);
            run(new_launcher(), null, null, settings_answer(m_folder, downloader_type.direct, true));
            RegistryKey settings = Registry.CurrentUser.OpenSubKey(key);
            Assert.Equal(m_folder, settings.GetValue("path_to_download"));
            Assert.Equal((Int32) downloader_type.direct, settings.GetValue("download_type"));
            Assert.True(File.Exists(Path.Combine(m_folder, "http", "game.exe")));
            wait_for_installer();
        }

        [Fact]
        public void settings_button_restarts_the_download_only_on_a_change()
        {
            // A plain file, so blocker/folder cannot be created beneath it, and choosing that
            // folder must produce the no-access status.
            String blocker = m_folder + "_file";
            File.WriteAllText(blocker, "");
            // Created in advance, so the test can see that changing the settings removes the old
            // method's subfolder.
            Directory.CreateDirectory(Path.Combine(m_folder, "torrent"));
            save_settings(m_folder, downloader_type.torrent);
            install("1.0");
            launcher_form form = new_launcher();
            Int32 checks = 0;
            List<String> statuses = run(form, null, delegate (String status)
            {
                // ++checks runs only on up-to-date statuses: the first opens settings twice, and
                // the second makes checks 2 and closes the form.
                if (status.StartsWith("Status: the latest") && ++checks == 1)
                {
                    raise(find<PictureBox>(form, "settings_button"), "OnClick");
                    raise(find<PictureBox>(form, "settings_button"), "OnClick");
                }
                else if (checks == 2)
                {
                    form.Close();
                }
            },
                settings_answer(m_folder, downloader_type.torrent, true),
                settings_answer(blocker + "/folder", downloader_type.direct, true),
                settings_answer(m_folder + "_new", downloader_type.direct, true));
            String checking = "Status: checking game version...";
            String latest = "Status: the latest version of the game is installed ( v1.0 )";
            String restarting = "Status: Restarting downloading...";
            // The unchanged first choice adds no status; each changed choice restarts, and only
            // the valid one leads to a new version check.
            Assert.Equal(new String[] { checking, latest, restarting, "No access to folder \"" + blocker + "/folder\"!", restarting, checking, latest }, statuses);
            Assert.False(Directory.Exists(Path.Combine(m_folder, "torrent")));
            Assert.True(Directory.Exists(Path.Combine(m_folder + "_new", "http")));
            RegistryKey settings = Registry.CurrentUser.OpenSubKey(key);
            Assert.Equal(m_folder + "_new", settings.GetValue("path_to_download"));
            Assert.Equal((Int32) downloader_type.direct, settings.GetValue("download_type"));
        }

        [Theory]
        [InlineData(downloader_type.direct, "http")]
        [InlineData(downloader_type.torrent, "torrent")]
        public void download_installs_the_game_and_play_follows(downloader_type type, String subfolder)
        {
            save_settings(m_folder, type);
            List<String> statuses = run(new_launcher(), null);
            // The throttle keeps the download running long enough for at least one downloading
            // status with remaining time and a progress width above 0.
            Assert.Contains(statuses, status => status.StartsWith("Status: downloading game installer...  ") && status.Contains("Remaining time"));
            Assert.Contains(m_progress_widths, width => width > 0);
            Assert.Equal("Status: installing game...", statuses[statuses.Count - 1]);
            // Each method saves into its own subfolder of the download folder: http for direct,
            // torrent for torrent.
            Assert.Equal(File.ReadAllBytes(installer), File.ReadAllBytes(Path.Combine(m_folder, subfolder, "game.exe")));
            wait_for_installer();
            Assert.Equal("1.0", installed_version());
            // A new launcher must find the version the installer recorded; index 1 is the status
            // that follows the checking status.
            Assert.StartsWith("Status: the latest", run(new_launcher(), "Status: the latest")[1]);
        }

        [Fact]
        public void older_version_is_patched()
        {
            // 0.9 differs from the server's 1.0, so the server answers with a link, and with a
            // version already installed the launcher reports a patch.
            install("0.9");
            save_settings(m_folder, downloader_type.torrent);
            List<String> statuses = run(new_launcher(), null);
            Assert.Contains(statuses, status => status.StartsWith("Status: downloading patch...  "));
            Assert.Equal("Status: installing patch...", statuses[statuses.Count - 1]);
            wait_for_installer();
        }

        // the server's installer is deleted (a missing file), or zeroed after the .torrent was built from it
        [Theory]
        [InlineData(downloader_type.direct, "The remote server returned an error: (404) Not Found.")]
        [InlineData(downloader_type.torrent, "piece 0 does not match its hash")]
        public void failed_download_is_reported(downloader_type type, String message)
        {
            String copy = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".exe");
            File.Copy(installer, copy);
            // The constructor builds the .torrent from the copy while it is still intact, before
            // the branch below changes it.
            stubs.update_server broken = start_server(port + 1, copy);
            if (type == downloader_type.direct)
            {
                // With the file gone, the server's File.Exists check fails and it answers 404.
                File.Delete(copy);
            }
            else
            {
                // Keeping the length keeps every range request in bounds, so the failure is the
                // hash mismatch and not a short read.
                File.WriteAllBytes(copy, new Byte[new FileInfo(copy).Length]);
            }
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + (port + 1));
            save_settings(m_folder, type);
            List<String> statuses = run(new_launcher(), "An error");
            // Frees port 8933 for this theory's next case.
            broken.stop();
            Assert.Equal("An error has occured: " + message, statuses[statuses.Count - 1]);
            // The progress width must be back to 0 when the error is shown.
            Assert.Equal(0, m_progress_widths[m_progress_widths.Count - 1]);
        }

        [Fact]
        public void play_starts_the_recorded_game_or_asks_for_a_reinstall()
        {
            install("1.0");
            launcher_form form = new_launcher();
            run(form, null, delegate (String status)
            {
                if (!status.StartsWith("Status: the latest"))
                {
                    return;
                }
                // The first click comes before any file to execute is recorded, so a dialog
                // appears and the single answer closes it. The second click follows once the
                // entries are written, and the form must end up disposed.
                raise(find<PictureBox>(form, "play_button"), "OnClick");
                RegistryKey installed = Registry.LocalMachine.CreateSubKey(key);
                installed.SetValue("file to execute", installer);
                installed.SetValue("working folder", Path.GetTempPath());
                installed.SetValue("arguments", "-game");
                installed.Close();
                raise(find<PictureBox>(form, "play_button"), "OnClick");
            },
                dialog => dialog.Close());
            Assert.True(form.IsDisposed);
        }
    }
}
