// Stand-in for the game's installer and for the game itself, both host programs.
// Started with /sp (first install) or /silent (patch), it records an installation of the
// stand-ins' latest version (STUBS_LATEST_VERSION, default 1.0) in the local machine's key
// that the launcher reads, with a copy of itself as the game. Started otherwise, it is the game.
using System;
using System.IO;
using Microsoft.Win32;

namespace stubs
{
    static class game
    {
        static void Main(String[] args)
        {
            if (args.Length > 0 && (args[0] == "/sp" || args[0] == "/silent"))
            {
                String version = Environment.GetEnvironmentVariable("STUBS_LATEST_VERSION") ?? "1.0";
                String folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");
                String exe = Path.Combine(folder, "game.exe");
                RegistryKey key = Registry.LocalMachine.CreateSubKey("Software\\Vostok Games\\Survarium");
                key.SetValue("version", version);
                key.SetValue("file to execute", exe);
                key.SetValue("working folder", folder);
                key.SetValue("arguments", "-game");
                key.Close();
                Directory.CreateDirectory(folder);
                File.Copy(typeof(game).Assembly.Location, exe, true);
                Console.WriteLine("installer " + args[0] + ": installed version " + version + ", game " + exe);
            }
            else
            {
                Console.WriteLine("game started with \"" + String.Join(" ", args) + "\" in " + Environment.CurrentDirectory);
            }
        }
    }
}
