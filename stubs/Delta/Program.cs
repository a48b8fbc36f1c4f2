// Stand-in for a Delta computer ("Delta-Rechner", LVR, machine type Delta2000) and the radio modules it
// hears, playing its wire as the header of src/Class_LVR.cs describes it and the code there uses it:
//   Configuration port (TCP, 5050 unless given): one command line in (CRLF), the reply lines (UTF-8, CRLF),
//     then "END"; fields separated by ';'. GS, GS_CHANNEL, GW, SUBSYS, GS_REPEATER: the rows of that table
//     of its configuration file; IP: the rows of table IP, each with the UTC time of its newest reception
//     added (dd.MM.yyyy HH:mm:ss), so the time stamp changes when new values arrive; SEND <sn>;<PTYPE>;<wp>;<bp>:
//     a command to a module of table GS, answered as Rechner.cs says. Another command: ERR.
//   FTP (FtpServer.cs, Debian's python3-pyftpdlib) on the FTP port (21 unless given), over its folder:
//     LOG/cs<yyMMdd>.csv (UTC day), written as it hears the modules, one line per reception as in a TTR4's
//     daily log: HH:mm:ss,<serial>,<signal>,<quality>,<battery>,<values...>; the program deletes them (DELE)
//     and stores and reads meldeMail.ini, gsemail.ini and B1ppApp.ini there.
// Start:  mono Delta.exe <address> <folder> <configuration file> <values file> <seconds> <FTP user> <FTP password> [<FTP port> [<configuration port>]]
// The configuration file is plain text, '#' starts a comment; a line "[<table>]" starts a table, the lines
// after it are its rows as the configuration port sends them:
//   [GS]          <module ID = serial, decimal>;<Projekt\Standort\Modul>;<module type>;<repeater ID>
//   [GS_CHANNEL]  <channel ID = serial * 100 + channel>;<module ID>;<data type (Class_TTP.TTX_DATA)>;<name>
//                 (channel < 90: its data type; 90..95: signal, transmission quality and battery of the
//                 module, the repeater's strength, error status and the modules it hears directly)
//   [GW]          <channel ID>;<limit>;<'<' or '>'>;<priority (Class_Receiver.PrioMap: 2 LogIt warning,
//                 3 LogIt alarm, 4..7 extern and SMS)>;<delay in s>
//   [SUBSYS]      <subsystem ID>;<repeater plus>;<repeater minus>;<TLS format>
//   [GS_REPEATER] <repeater ID>;<name>;<subsystem ID>
//   [IP]          <packet ID>;<name>;<port>;<configuration port>   (the program takes the first row's ports
//                 as the FTP and configuration port of the sites it builds)
// The values file (format: stubs/TTR/Werte.cs, the values by module type as stubs/TTR/Program.cs says)
// names what the modules send: each line without a time every <seconds>, each line with a time once, at
// start. Settings of a module (on any of its lines): nv<n>=<value> its NV cell n, ver=<hex> its firmware
// (major << 8 | minor), log=<hex> a module that logs. It prints what it is asked and ends at the end of its
// input (Ctrl+D).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Delta
{
    static class Programm
    {
        static Rechner rechner;
        static string ordner;

        static int Main(string[] args)
        {
            if (args.Length < 7)
            {
                Console.Error.WriteLine("mono Delta.exe <address> <folder> <configuration file> <values file> <seconds> <FTP user> <FTP password> [<FTP port> [<configuration port>]]");
                return 2;
            }
            string adresse = args[0];
            ordner = Path.GetFullPath(args[1]);
            List<Wertezeile> werte = Wertedatei.Lesen(args[3]);
            rechner = new Rechner(args[2], werte);
            int takt = (int)(double.Parse(args[4], CultureInfo.InvariantCulture) * 1000);
            int ftpPort = args.Length > 7 ? int.Parse(args[7]) : 21, konfigurationsport = args.Length > 8 ? int.Parse(args[8]) : 5050;
            Directory.CreateDirectory(Path.Combine(ordner, "LOG"));
            foreach (Wertezeile m in werte.Where(w => w.Zeit != null)) Empfangen(m, m.Zeit.Value);

            var ftp = FtpServer.Starten(adresse, ordner, args[5], args[6], "", ftpPort);
            var listener = new TcpListener(IPAddress.Parse(adresse), konfigurationsport);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Hintergrund(() =>
            {
                for (; ; )
                {
                    TcpClient c = listener.AcceptTcpClient();
                    Hintergrund(() =>
                    {
                        try { Sitzung(c); }
                        catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException) { }
                        finally { c.Close(); }
                    });
                }
            });
            List<Wertezeile> laufend = werte.Where(w => w.Zeit == null).ToList();
            Hintergrund(() =>
            {
                for (; ; Thread.Sleep(takt))
                {
                    DateTime t = DateTime.UtcNow;
                    t = t.AddTicks(-(t.Ticks % TimeSpan.TicksPerSecond));
                    foreach (Wertezeile m in laufend) Empfangen(m, t);
                }
            });
            Console.WriteLine("Delta bereit: " + adresse + " (FTP " + ftpPort + ", Konfigurationsport " + konfigurationsport + "), "
                + laufend.Count + " Module alle " + args[4] + " s, Ordner " + ordner);

            Console.In.ReadToEnd();
            ftp.StandardInput.Close();
            ftp.WaitForExit(2000);
            return 0;
        }

        static void Hintergrund(ThreadStart t) => new Thread(t) { IsBackground = true }.Start();

        /// <summary>One reception of a module at time t (UTC): a line in the day's log, the newest time for table IP.</summary>
        static void Empfangen(Wertezeile m, DateTime t)
        {
            lock (rechner)
            {
                m.Protokollieren(ordner, t);
                if (t > rechner.Neueste) rechner.Neueste = t;
            }
        }

        /// <summary>One command line, its reply lines, "END".</summary>
        static void Sitzung(TcpClient c)
        {
            NetworkStream s = c.GetStream();
            string befehl = new StreamReader(s, new UTF8Encoding(false)).ReadLine();
            if (befehl == null) return;
            List<string> antwort = rechner.Antwort(befehl.Trim());
            Console.WriteLine("Konfigurationsport: " + befehl + (befehl.StartsWith("SEND ") ? " -> " + antwort.Last() : ""));
            byte[] b = Encoding.UTF8.GetBytes(string.Concat(antwort.Select(z => z + "\r\n")) + "END\r\n");
            s.Write(b, 0, b.Length);
        }
    }
}
