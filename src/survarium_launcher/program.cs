/*
 * Opens the launcher window on an STA thread, passing it the command-line arguments and a named
 * mutex that is not initially owned.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace survarium_launcher
{
    static class program
    {
        [STAThread]
        static void Main(String[] args)
        {
            Mutex app_mutex = new Mutex(false, "game_launcher");
            Application.Run(new launcher_form(args, app_mutex));
        }
    }
}
