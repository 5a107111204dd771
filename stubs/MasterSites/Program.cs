// stubs/MasterSites: a local stand-in for the master and photo download sites (see SiteServer.cs).
//   mono MasterSites.exe PORT [FOLDER]
// serves FOLDER (default: the folder "site" beside the program) on http://localhost:PORT/ until
// Ctrl+C, and prints the address of each page it holds.
using System;
using System.IO;
using System.Threading;

namespace MasterSites
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: MasterSites.exe PORT [FOLDER]");
                return 2;
            }
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site");
            if (!Directory.Exists(folder))
            {
                Console.Error.WriteLine($"MasterSites: no folder {folder}");
                return 1;
            }

            using (var server = new SiteServer(folder, port))
            {
                server.Start();
                Console.WriteLine($"MasterSites: serving {Path.GetFullPath(folder)} on {server.BaseUri}");
                foreach (string page in server.Pages())
                {
                    Console.WriteLine($"  {page}");
                }
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
