// Stand-in for a device's FTP server: Debian's python3-pyftpdlib (run with /usr/bin/python3) on port 21
// (or the port given) of the device's address, over the device's folder, with one user and password that
// may read, write and delete. A file that doesn't exist and whose path matches 'leerWennFehlend' is sent as an empty
// file, as the device answers a day it has no log for. The server's output goes on to this process's
// output; the server ends when this process ends (it waits for the end of its input).
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace Stubs
{
    public static class FtpServer
    {
        const string Skript = @"
import os, re, sys, threading, logging
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.filesystems import AbstractedFS
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer
adresse, ordner, benutzer, passwort, leer, port = sys.argv[1:7]
class Dateien(AbstractedFS):
    def open(self, filename, mode):
        if leer and 'r' in mode and not os.path.exists(filename) and re.search(leer, self.fs2ftp(filename)):
            return open(os.devnull, mode)
        return AbstractedFS.open(self, filename, mode)
zugang = DummyAuthorizer()
zugang.add_user(benutzer, passwort, ordner, perm='elradfmw')
FTPHandler.authorizer = zugang
FTPHandler.abstracted_fs = Dateien
FTPHandler.use_sendfile = False
logging.basicConfig(level=logging.INFO, stream=sys.stdout, format='FTP %(message)s')
threading.Thread(target=lambda: (sys.stdin.read(), os._exit(0)), daemon=True).start()
FTPServer((adresse, int(port)), FTPHandler).serve_forever()
";

        /// <summary>Starts the server and returns once it accepts connections.</summary>
        public static Process Starten(string adresse, string ordner, string benutzer, string passwort, string leerWennFehlend = "", int port = 21)
        {
            var start = new ProcessStartInfo("/usr/bin/python3")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.Arguments = string.Join(" ", new[] { "-c", Skript, adresse, ordner, benutzer, passwort, leerWennFehlend, port.ToString() }
                .Select(a => "\"" + a.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""));
            var python = Process.Start(start);
            python.OutputDataReceived += (s, e) => { if (e.Data != null) Console.WriteLine(e.Data); };
            python.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.WriteLine(e.Data); };
            python.BeginOutputReadLine();
            python.BeginErrorReadLine();
            for (DateTime ende = DateTime.Now.AddSeconds(10); ; Thread.Sleep(100))
            {
                try { using (new TcpClient(adresse, port)) return python; }
                catch (SocketException) when (DateTime.Now < ende && !python.HasExited) { }
            }
        }
    }
}
