// Stand-in for the receiver TTR4 ("Empfangsstation") and the radio modules it hears, playing its wire as
// the driver's header in src/Modbus.cs and TTR.cs, communicator.cs and Class_Telnet.cs use it:
//   Modbus/TCP, port 502: functions 3, 6, 16; station 1 (NV 2) is the receiver, stations 2.. the
//     modules of its address table 10000.. (command box 5000.., time of the last archive 5030/5031);
//     the registers as src/Modbus.cs lays them out; other stations: exception 0x0B.
//   Modbus RTU (CRC-16) on a pseudo-terminal linked under the given name (e.g. /dev/ttyUSB1, in the
//     program's port lists; a site with the TTR URL "COM7:" needs a link COM7 to it in the program's
//     working folder), and on the same line the text console
//     (a line that starts with a letter): Mono needs stubs/Serial/libserialpty.so to open it. On "res1"
//     there it restarts into its bootloader (Form_FirmwaredownloadTTx, 38400 Bd): "Waiting for
//     program...", then Intel-hex lines, each acknowledged with ACK (0x06) when its checksum is right
//     (none when not), a report after the end record; another line ends the bootloader.
//   Telnet, port 23: "Login: ", "Password: " (any user and password), "Logged in successfully", then
//     console lines ending in CR: NVR n, NVW n,v, DBR a, DBW a,v, RES0/Res 0 (restart: drops its
//     connections), NVP, VER, ERV; one reply line each, ending in CRLF, no echo. The same console
//     runs over Modbus (9000 command, 9100 output).
//   FTP, port 21 (FtpServer.cs): its folder, with LOG/cs<yyMMdd>.csv (UTC day) and ARCH/<n>.csv, which
//     it writes as it hears the modules; a day it has no log for is sent as an empty file.
// Start:  mono TTR.exe <address> <folder> <values file> <seconds> <FTP user> <FTP password> [<COM link>]
// The values file (format: Werte.cs) names the modules it hears; it hears each line without a time
// every <seconds> and each line with a time once, at start. After the serial come <signal> <quality>
// <battery> (as in its daily log), then the values by the module's type (the serial's first digit):
//   0 temperature, 4 temperature logger: <1/100 °C>       1 status: <bits: 1 DIG1, 2 DIG2>
//   2 counter: <count 1> [<count 2>]                       3 analog: <mV>
//   5 sensor/actor, 6 mixed-signal: <1/100 °C> <1/100 °C> <count 1> <count 2> <bits: 1 DIG1, 2 DIG2, 4 DIO1>
//   8 repeater: <fault status> <firmware> <hardware> <modules it hears directly>
// and as settings: log=<hex> the log configuration of a logging module (5, 6: rows in ARCH/<n>.csv),
// spannung=<1/100 V> its battery voltage in that log, anwendung=<hex> the application configuration of
// a mixed-signal module. While NV 0 bit 0 is set it writes a telegram line per reception onto its
// consoles: ID:<serial> S:<signal> R:0 nr:<0..255>. It prints what it is asked on its consoles and
// ends at the end of its input (Ctrl+D).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Stubs.Serial;

namespace Stubs.TTR
{
    static class Programm
    {
        static Empfaenger ttr;
        static readonly List<TcpClient> verbindungen = new List<TcpClient>();

        static int Main(string[] args)
        {
            if (args.Length < 6)
            {
                Console.Error.WriteLine("mono TTR.exe <address> <folder> <values file> <seconds> <FTP user> <FTP password> [<COM link>]");
                return 2;
            }
            string adresse = args[0], ordner = Path.GetFullPath(args[1]);
            List<Wertezeile> werte = Wertedatei.Lesen(args[2]);
            int takt = (int)(double.Parse(args[3], CultureInfo.InvariantCulture) * 1000);
            ttr = new Empfaenger(ordner, werte);
            ttr.Neustart += Trennen;
            foreach (Wertezeile m in werte.Where(w => w.Zeit != null)) ttr.Empfangen(m, m.Zeit.Value);

            Process ftp = FtpServer.Starten(adresse, ordner, args[4], args[5], @"^/LOG/cs\d{6}\.csv$");
            IPAddress ip = IPAddress.Parse(adresse);
            Annehmen(new TcpListener(ip, 502), ModbusTcp);
            Annehmen(new TcpListener(ip, 23), Telnet);
            Pty pty = args.Length > 6 ? new Pty(args[6]) : null;
            if (pty != null) Hintergrund(() => Seriell(pty));
            List<Wertezeile> laufend = werte.Where(w => w.Zeit == null).ToList();
            Hintergrund(() =>
            {
                for (; ; Thread.Sleep(takt))
                {
                    DateTime t = ttr.Uhr;
                    foreach (Wertezeile m in laufend) ttr.Empfangen(m, t);
                }
            });
            Console.WriteLine("TTR4 bereit: " + adresse + " (502, 23, 21" + (pty != null ? ", " + pty.Link : "") + "), "
                + laufend.Count + " Module alle " + args[3] + " s, Ordner " + ordner);

            Console.In.ReadToEnd();
            pty?.Dispose();
            ftp.StandardInput.Close();
            ftp.WaitForExit(2000);
            return 0;
        }

        static void Hintergrund(ThreadStart t) => new Thread(t) { IsBackground = true }.Start();

        static void Annehmen(TcpListener listener, Action<TcpClient> sitzung)
        {
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Hintergrund(() =>
            {
                for (; ; )
                {
                    TcpClient c = listener.AcceptTcpClient();
                    lock (verbindungen) verbindungen.Add(c);
                    Hintergrund(() =>
                    {
                        try { sitzung(c); }
                        catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException) { }
                        finally
                        {
                            lock (verbindungen) verbindungen.Remove(c);
                            c.Close();
                        }
                    });
                }
            });
        }

        /// <summary>Restart: every connection is dropped.</summary>
        static void Trennen()
        {
            lock (verbindungen)
                foreach (TcpClient c in verbindungen)
                    try { c.Client.Shutdown(SocketShutdown.Both); }
                    catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException) { }
        }

        static bool Lesen(Stream s, byte[] b, int n)
        {
            for (int i = 0, k; i < n; i += k)
                if ((k = s.Read(b, i, n - i)) <= 0) return false;
            return true;
        }

        /// <summary>Modbus/TCP: MBAP header (transaction, protocol 0, length, unit), then the PDU.</summary>
        static void ModbusTcp(TcpClient c)
        {
            NetworkStream s = c.GetStream();
            var kopf = new byte[7];
            while (Lesen(s, kopf, 7))
            {
                int laenge = kopf[4] << 8 | kopf[5];
                var pdu = new byte[Math.Max(0, laenge - 1)];
                if (kopf[2] != 0 || kopf[3] != 0 || pdu.Length == 0 || pdu.Length > 253 || !Lesen(s, pdu, pdu.Length)) return;
                byte[] antwort = ttr.Anfrage(kopf[6], pdu) ?? new byte[] { (byte)(pdu[0] | 0x80), 0x0B };
                var r = new byte[7 + antwort.Length];
                Array.Copy(kopf, r, 4);
                r[4] = (byte)((antwort.Length + 1) >> 8);
                r[5] = (byte)(antwort.Length + 1);
                r[6] = kopf[6];
                antwort.CopyTo(r, 7);
                s.Write(r, 0, r.Length);
            }
        }

        static void Telnet(TcpClient c)
        {
            NetworkStream s = c.GetStream();
            s.WriteTimeout = 2000;
            Action<string> senden = text =>
            {
                byte[] b = Encoding.ASCII.GetBytes(text);
                lock (s) s.Write(b, 0, b.Length);
            };
            Action<string> ausgabe = text =>
            {
                try { senden(text); }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException) { }
            };
            senden("Login: ");
            int schritt = 0, iac = 0;
            var zeile = new StringBuilder();
            try
            {
                var puffer = new byte[1024];
                for (int n; (n = s.Read(puffer, 0, puffer.Length)) > 0;)
                    for (int i = 0; i < n; i++)
                    {
                        byte b = puffer[i];
                        // IAC and the two bytes of an option (the client sends IAC WONT 45).
                        if (iac > 0 || b == 255)
                        {
                            iac = iac > 0 ? iac - 1 : 2;
                            continue;
                        }
                        if (b != '\r' && b != '\n')
                        {
                            zeile.Append((char)b);
                            continue;
                        }
                        if (zeile.Length == 0) continue;
                        string text = zeile.ToString();
                        zeile.Clear();
                        if (schritt == 0)
                            senden("Password: ");
                        else if (schritt == 1)
                        {
                            senden("Logged in successfully\r\n");
                            lock (ttr.Sperre) ttr.Konsolen.Add(ausgabe);
                        }
                        else
                        {
                            Console.WriteLine("Telnet: " + text);
                            senden(ttr.Befehl(text) + "\r\n");
                        }
                        schritt = Math.Min(schritt + 1, 2);
                    }
            }
            finally
            {
                lock (ttr.Sperre) ttr.Konsolen.Remove(ausgabe);
            }
        }

        /// <summary>The serial line: Modbus RTU frames, or console lines (they start with a letter).</summary>
        static void Seriell(Pty pty)
        {
            var senden = new BlockingCollection<byte[]>();
            Hintergrund(() =>
            {
                foreach (byte[] b in senden.GetConsumingEnumerable()) pty.Write(b, 0, b.Length);
            });
            // Telegram lines go out while the line is used as console; what nobody takes is dropped.
            Action<string> ausgabe = text =>
            {
                if (senden.Count < 50) senden.Add(Encoding.ASCII.GetBytes(text));
            };
            bool konsole = false;
            var puffer = new List<byte>();
            var gelesen = new byte[512];
            for (int n; (n = pty.Read(gelesen, 0, gelesen.Length)) > 0;)
            {
                puffer.AddRange(gelesen.Take(n));
                while (puffer.Count > 0)
                {
                    byte erstes = puffer[0];
                    if (erstes == '\r' || erstes == '\n' || erstes >= 0x20 && erstes < 0x7F)
                    {
                        int ende = puffer.FindIndex(b => b == '\r' || b == '\n');
                        if (ende < 0) break;
                        string text = Encoding.ASCII.GetString(puffer.Take(ende).ToArray()).Trim();
                        puffer.RemoveRange(0, ende + 1);
                        if (text == "") continue;
                        if (text.Equals("res1", StringComparison.OrdinalIgnoreCase) || firmware != null && text[0] == ':')
                        {
                            if (konsole)
                                lock (ttr.Sperre) ttr.Konsolen.Remove(ausgabe);
                            konsole = false;
                            Bootloader(text, senden);
                            continue;
                        }
                        firmware = null;
                        if (!konsole)
                            lock (ttr.Sperre) ttr.Konsolen.Add(ausgabe);
                        konsole = true;
                        Console.WriteLine("COM-Konsole: " + text);
                        senden.Add(Encoding.ASCII.GetBytes(ttr.Befehl(text) + "\r\n"));
                        continue;
                    }
                    int laenge = puffer.Count < 2 ? 0 : puffer[1] != 16 ? 8 : puffer.Count < 7 ? 0 : 9 + puffer[6];
                    if (laenge == 0 || puffer.Count < laenge) break;
                    byte[] rahmen = puffer.Take(laenge).ToArray();
                    if (Crc(rahmen, laenge - 2) != (rahmen[laenge - 2] | rahmen[laenge - 1] << 8))
                    {
                        puffer.RemoveAt(0);
                        continue;
                    }
                    puffer.RemoveRange(0, laenge);
                    if (konsole)
                        lock (ttr.Sperre) ttr.Konsolen.Remove(ausgabe);
                    konsole = false;
                    while (senden.TryTake(out _)) { }
                    byte[] antwort = ttr.Anfrage(rahmen[0], rahmen.Skip(1).Take(laenge - 3).ToArray());
                    if (antwort == null) continue;
                    var r = new byte[antwort.Length + 3];
                    r[0] = rahmen[0];
                    antwort.CopyTo(r, 1);
                    ushort crc = Crc(r, r.Length - 2);
                    r[r.Length - 2] = (byte)crc;
                    r[r.Length - 1] = (byte)(crc >> 8);
                    senden.Add(r);
                }
            }
        }

        /// <summary>The bootloader's records and program bytes so far, and its records with a wrong checksum (null: not in it).</summary>
        static int[] firmware;

        static void Bootloader(string text, BlockingCollection<byte[]> senden)
        {
            Console.WriteLine("COM-Bootloader: " + text);
            if (text[0] != ':')
            {
                firmware = new int[3];
                senden.Add(Encoding.ASCII.GetBytes("\r\nTTR4 Bootloader\r\nWaiting for program...\r\n"));
                return;
            }
            byte[] d = null;
            if (text.Length % 2 == 1)
                try { d = Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(1 + 2 * i, 2), 16)).ToArray(); }
                catch (FormatException) { }
            // Intel hex: count, address (2), type, data, checksum; all bytes add up to 0.
            if (d == null || d.Length < 5 || d[0] != d.Length - 5 || d.Sum(b => b) % 256 != 0)
            {
                firmware[2]++;
                Console.WriteLine("COM-Bootloader: Prüfsumme falsch");
                return;
            }
            firmware[0]++;
            if (d[3] == 0) firmware[1] += d[0];
            senden.Add(new byte[] { 6 });
            if (d[3] != 1) return;
            string bericht = firmware[2] > 0 ? "Program corrupted: " + firmware[2] + " records with a wrong checksum"
                : "Program OK: " + firmware[0] + " records, " + firmware[1] + " bytes";
            Console.WriteLine("COM-Bootloader: " + bericht);
            firmware = null;
            // The report after the check of the program, apart from the last ACK.
            Hintergrund(() =>
            {
                Thread.Sleep(300);
                senden.Add(Encoding.ASCII.GetBytes(bericht + "\r\nStarting program\r\n"));
            });
        }

        /// <summary>CRC-16 of Modbus RTU (polynomial 0xA001, start 0xFFFF), sent low byte first.</summary>
        static ushort Crc(byte[] d, int n)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < n; i++)
            {
                crc ^= d[i];
                for (int b = 0; b < 8; b++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }
    }
}
