// Stand-in for the USB configurator TTP (src/Class_TTP.cs) and the modules placed on it or in its
// radio range, playing the wire as the top of src/Class_TTP.cs describes it: 38400 8N1, a command
// line ends in "\r", each is answered by one line in "\r\n" starting with the command word, radio
// telegrams come unasked as "TEL <signal>,<hintergrund>,<hex>". Intel hex lines (":...") are the
// configurator's firmware download (Form_FirmwaredownloadTTx): each valid record is acknowledged
// with ACK (0x06), a bad one with NAK (0x15); a 0x00 byte ends the download.
//
// What stands in for Windows' USB serial driver: at start it opens a pseudo-terminal, links it as
// the port name given (default /dev/ttyUSB0, which Mono's SerialPort.GetPortNames lists) and
// enters the port as Windows' usbser driver does in the registry that TTP_Listener reads
// (HKLM\SYSTEM\CurrentControlSet\services\usbser\Enum: Count, "0" = device path, and
// Enum\<path>\Device Parameters\PortName; Mono keeps HKLM under /etc/mono/registry or
// $MONO_REGISTRY_PATH). Both are removed when it ends ("ende" on its input, Ctrl+C or SIGTERM).
// The program opens the pty only with LD_PRELOAD=.../libserialpty.so (stubs/Serial).
//
//   mono TTP.exe <modules file> [port]
//
// Modules file, one statement a line, '#' starts a comment, numbers decimal or 0x hex, serial
// numbers 0x hex or <class>.<running number> (4.1234 = 0x400004D2):
//   konfigurator <firmware> <radio firmware>     answer to VER
//   konfigurator-nv <n>=<value> ...              the configurator's own NV cells (NV1 = radio channel)
//   telegrammtakt <seconds>                      how often modules in range send (default 5)
//   modul <serial>                               a module; the lines below describe it:
//     aufgelegt                                  placed on the configurator (inductive interface)
//     funk <signal> <background> [aus]           in radio range (aus: not yet), its telegrams carry these levels
//     version <major>.<minor>                    firmware (ecVER)
//     nv <n>=<value> ...                         NV cells (Modul.cs says which the program uses)
//     aux <n>=<value> ...                        eAUX1 parameters
//     uhr <yyyy-MM-dd HH:mm:ss>                  module clock (UTC) at start
//     wert <value> <byte 7> <number>             eDATA telegram: value word, supply in 20 mV (or
//                                                type nibble), packet number (counts on with each
//                                                telegram); SEND eDATA answers value, supply
//     zusatztext <text> / benutzertext <text>    NV128.. / NV224..
//     log <yyyy-MM-dd HH:mm> <battery> <w> ...   a log memory record: header, date, the words logged
//                                                (one per channel every 15 minutes), after the last
//     profil ja                                  a T-Checker that has its profile (else it asks for one)
// Input lines while it runs: "auflegen <serial>" / "abnehmen" (module on the configurator),
// "reichweite <serial> ja|nein" (module in or out of radio range), "go" (GO button: eBUTTON),
// "quittieren <serial>" (a module's eAUX2), "ende".
// Every line received and sent is echoed on standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Mono.Unix;
using Mono.Unix.Native;
using Stubs.Serial;

namespace Stubs.TTP
{
    public class Konfigurator
    {
        enum PTYPE { eDATA, eCONT, eINF, eBUTTON, eAUX1, eAUX2, eRDLOG, ecNVR, ecNVW, ecOPR, ecVER, ecFUINI, ecFUBL }

        const string UsbSer = @"SYSTEM\CurrentControlSet\services\usbser\Enum";

        public string Firmware = "", Funkfirmware = "";
        public readonly Dictionary<int, ushort> Nv = new Dictionary<int, ushort>();
        public int Takt = 5;
        public Modul Aufgelegt;
        List<Modul> module;
        Pty pty;
        string geraetepfad;
        readonly object schreibLock = new object();
        int hexZeilen;

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("mono TTP.exe <Moduldatei> [/dev/ttyUSB0]");
                return 2;
            }
            var k = new Konfigurator();
            k.module = Modul.Lies(args[0], k);
            return k.Laufen(args.Length > 1 ? args[1] : "/dev/ttyUSB0");
        }

        int Laufen(string port)
        {
            pty = new Pty(port);
            Eintragen(port);
            var ende = new ManualResetEvent(false);
            new Thread(() => { UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) }); ende.Set(); }) { IsBackground = true }.Start();
            new Thread(() => Eingabe(ende)) { IsBackground = true }.Start();
            new Thread(Lesen) { IsBackground = true }.Start();
            new Thread(Funk) { IsBackground = true }.Start();
            Console.WriteLine("bereit: Konfigurator an " + port + " (" + module.Count + " Module)");
            ende.WaitOne();
            Austragen();
            pty.Dispose();
            Console.WriteLine("beendet");
            return 0;
        }

        /// <summary>The registry entries Windows' usbser driver makes for an attached port.</summary>
        void Eintragen(string port)
        {
            geraetepfad = @"USB\TTP\" + port.Trim('/').Replace('/', '_');
            using (RegistryKey e = Registry.LocalMachine.CreateSubKey(UsbSer))
            {
                int n = e.GetValue("Count") is int c ? c : 0;
                if (!Enumerable.Range(0, n).Any(i => e.GetValue(i.ToString()) as string == geraetepfad))
                {
                    e.SetValue(n.ToString(), geraetepfad);
                    e.SetValue("Count", n + 1);
                }
            }
            using (RegistryKey p = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Enum\" + geraetepfad + @"\Device Parameters"))
                p.SetValue("PortName", port);
        }

        void Austragen()
        {
            using (RegistryKey e = Registry.LocalMachine.OpenSubKey(UsbSer, true))
            {
                if (e != null)
                {
                    int n = e.GetValue("Count") is int c ? c : 0;
                    var pfade = Enumerable.Range(0, n).Select(i => e.GetValue(i.ToString()) as string).Where(p => p != null && p != geraetepfad).ToList();
                    for (int i = 0; i < n; i++) e.DeleteValue(i.ToString(), false);
                    for (int i = 0; i < pfade.Count; i++) e.SetValue(i.ToString(), pfade[i]);
                    e.SetValue("Count", pfade.Count);
                }
            }
            Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Enum\" + geraetepfad, false);
        }

        void Eingabe(ManualResetEvent ende)
        {
            string zeile;
            while ((zeile = Console.ReadLine()) != null)
            {
                string[] f = zeile.Trim().Split(' ');
                lock (schreibLock)
                {
                    if (f[0] == "ende") { ende.Set(); return; }
                    if (f[0] == "auflegen") Aufgelegt = Finde(Modul.ParseSeriennummer(f[1]));
                    if (f[0] == "abnehmen") Aufgelegt = null;
                    if (f[0] == "reichweite" && Finde(Modul.ParseSeriennummer(f[1])) is Modul r) r.InReichweite = f[2] == "ja";
                    if (f[0] == "go") Telegramm(0, 0, new byte[] { (byte)PTYPE.eBUTTON, 1 });
                    if (f[0] == "quittieren" && Finde(Modul.ParseSeriennummer(f[1])) is Modul m)
                        Telegramm(m.Signal, m.Hintergrund, Kopf(PTYPE.eAUX2, m, 9));
                    Console.WriteLine("# " + zeile + (Aufgelegt == null ? "" : " (aufgelegt: 0x" + Aufgelegt.Seriennummer.ToString("X8") + ")"));
                }
            }
        }

        Modul Finde(uint sn) => module.FirstOrDefault(m => m.Seriennummer == sn);

        /// <summary>Reads the wire byte by byte: lines end in \r (or \n), a lone 0x00 ends a firmware download.</summary>
        void Lesen()
        {
            var puffer = new byte[256];
            var zeile = new StringBuilder();
            int n;
            while ((n = pty.Read(puffer, 0, puffer.Length)) > 0)
                for (int i = 0; i < n; i++)
                {
                    byte b = puffer[i];
                    if (b == '\r' || b == '\n')
                    {
                        if (zeile.Length > 0) Befehl(zeile.ToString());
                        zeile.Clear();
                    }
                    else if (b == 0 && zeile.Length == 0)
                    {
                        Console.WriteLine("<- 0x00: Firmware-Download beendet, " + hexZeilen + " Zeilen");
                        hexZeilen = 0;
                    }
                    else zeile.Append((char)b);
                }
        }

        void Senden(string zeile)
        {
            byte[] b = Encoding.ASCII.GetBytes(zeile + "\r\n");
            lock (schreibLock)
            {
                pty.Write(b, 0, b.Length);
                Console.WriteLine("-> " + zeile);
            }
        }

        void Telegramm(byte signal, byte hintergrund, byte[] daten)
            => Senden("TEL " + signal + "," + hintergrund + "," + BitConverter.ToString(daten).Replace("-", ""));

        static byte[] Kopf(PTYPE typ, Modul m, int laenge)
        {
            var d = new byte[laenge];
            d[0] = (byte)typ;
            BitConverter.GetBytes(m.Seriennummer).CopyTo(d, 1);
            return d;
        }

        void Befehl(string zeile)
        {
            lock (schreibLock)
            {
                Console.WriteLine("<- " + zeile);
                if (zeile[0] == ':')
                {
                    byte[] b = Hex(zeile.Substring(1)) is byte[] h && h.Length >= 5 && h.Length == h[0] + 5 && h.Sum(x => x) % 256 == 0 ? h : null;
                    if (b != null) hexZeilen++;
                    pty.Write(new[] { (byte)(b != null ? 6 : 0x15) }, 0, 1);
                    return;
                }
                string wort = zeile.Split(' ')[0];
                string[] f = zeile.Length > wort.Length ? zeile.Substring(wort.Length + 1).Split(',') : new string[0];
                string antwort;
                try { antwort = Antwort(wort, f); }
                catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is OverflowException) { antwort = null; }
                Senden(wort + " " + (antwort ?? "ERR"));
                Nachher?.Invoke();
                Nachher = null;
            }
        }

        /// <summary>Telegrams that follow the answer (log blocks, download block requests).</summary>
        Action Nachher;

        static byte[] Hex(string s)
        {
            try { return Enumerable.Range(0, s.Length / 2).Select(i => Convert.ToByte(s.Substring(2 * i, 2), 16)).ToArray(); }
            catch (FormatException) { return null; }
        }

        string Antwort(string wort, string[] f)
        {
            switch (wort)
            {
                case "VER": return Firmware + "," + Funkfirmware;
                case "NVR": return f[0] + "," + (Nv.TryGetValue(int.Parse(f[0]), out ushort v) ? v : 0xFFFF);
                case "NVW": Nv[int.Parse(f[0])] = Modul.Zahl(f[1]); return f[0] + "," + Nv[int.Parse(f[0])];
                case "LED": case "BEEP": case "BLED": case "BBEEP": return "OK";
                case "SEND": return Modulbefehl(f);
                case "RTCW":
                case "RTCR":
                    Modul m = Ziel(uint.Parse(f[0]), int.Parse(f[1]));
                    if (m == null) return null;
                    if (wort == "RTCR")
                    {
                        DateTime? t = m.Zeit;
                        return m.Seriennummer + "," + (t.HasValue ? Modul.Datum(t.Value) + "," + (int)t.Value.TimeOfDay.TotalSeconds / 2 : "65535,65535");
                    }
                    int datum = int.Parse(f[3]);
                    m.SetzeUhr(new DateTime(2000 + (datum >> 9), (datum >> 5) & 15, datum & 31, 0, 0, 0).AddSeconds(2 * int.Parse(f[4])));
                    return m.Seriennummer.ToString();
                default: return null;
            }
        }

        /// <summary>The module addressed: on the inductive interface the one placed (sn 0 = whichever), by radio one in range.</summary>
        Modul Ziel(uint sn, int kanal)
        {
            if (kanal == 0) return Aufgelegt != null && (sn == 0 || sn == Aufgelegt.Seriennummer) ? Aufgelegt : null;
            return module.FirstOrDefault(m => m.InReichweite && m.Seriennummer == sn);
        }

        string Modulbefehl(string[] f)
        {
            Modul m = Ziel(uint.Parse(f[0]), int.Parse(f[1]));
            if (m == null) return null;
            var typ = (PTYPE)int.Parse(f[3]);
            ushort wp = ushort.Parse(f[4]);
            int bp = int.Parse(f[5]);
            string sn = m.Seriennummer.ToString();
            switch (typ)
            {
                case PTYPE.ecNVR when bp >= 128:
                    int anzahl = bp == 128 ? Modul.Bloecke : bp - 128;
                    Nachher = () => { for (int i = 0; i < anzahl; i++) Block(m, (wp + i) % Modul.Bloecke); };
                    return sn;
                case PTYPE.ecNVR: return sn + "," + m.LeseNv(bp);
                case PTYPE.ecNVW: return sn + "," + m.SchreibeNv(bp, wp);
                case PTYPE.ecOPR: m.Betriebsart(bp); return sn;
                case PTYPE.ecVER: return m.Haupt < 0 ? null : sn + "," + (m.Haupt << 8 | m.Neben) + "," + (m.Laeuft ? 0 : 1);
                case PTYPE.eAUX1:
                    if (wp != 20000) m.Aux[bp] = wp;
                    return sn + "," + (m.Aux.TryGetValue(bp, out ushort a) ? a : 0xFFFF);
                case PTYPE.eDATA: return m.Wert == null ? null : sn + "," + (ushort)(short)m.Wert[0] + "," + m.Wert[1];
                case PTYPE.ecFUINI:
                    // Profile (bit 15: its blocks from 432 on) or firmware (blocks from 0 on).
                    m.DownloadErster = (wp & 0x8000) != 0 ? 432 : 0;
                    m.DownloadAnzahl = wp & 0x7FFF;
                    m.DownloadNaechster = m.DownloadErster;
                    m.Empfangen.Clear();
                    Nachher = () => Anfordern(m);
                    return sn;
                case PTYPE.ecFUBL:
                    if (m.DownloadNaechster < 0 || wp != m.DownloadNaechster || f.Length < 7) return null;
                    m.Empfangen.AddRange(Hex(f[6]));
                    m.DownloadNaechster++;
                    Nachher = () => Anfordern(m);
                    return sn;
                default: return null;
            }
        }

        /// <summary>eRDLOG: [1..4] serial, [5..6] block, [11..74] its 32 words, all little-endian.</summary>
        void Block(Modul m, int block)
        {
            byte[] d = Kopf(PTYPE.eRDLOG, m, 75);
            d[5] = (byte)block;
            d[6] = (byte)(block >> 8);
            for (int i = 0; i < 32; i++)
            {
                ushort w = m.Speicherwort(block * 32 + i);
                d[11 + 2 * i] = (byte)w;
                d[12 + 2 * i] = (byte)(w >> 8);
            }
            Telegramm(m.Signal, m.Hintergrund, d);
        }

        /// <summary>The T-Checker asks for its next block, or reports the download complete (0xFFFF).</summary>
        void Anfordern(Modul m)
        {
            int block = m.DownloadNaechster;
            if (block >= m.DownloadErster + m.DownloadAnzahl)
            {
                Console.WriteLine((m.DownloadErster == 432 ? "Profil" : "Firmware") + " empfangen: 0x" + m.Seriennummer.ToString("X8") + ", " + m.Empfangen.Count + " Bytes");
                if (m.DownloadErster == 432) m.ProfilVorhanden = true;
                m.DownloadNaechster = -1;
                block = 0xFFFF;
            }
            byte[] d = Kopf(PTYPE.ecFUBL, m, 7);
            d[5] = (byte)block;
            d[6] = (byte)(block >> 8);
            Telegramm(m.Signal, m.Hintergrund, d);
        }

        /// <summary>
        /// The modules in range send every few seconds: eDATA with their value, repeaters eINF
        /// (firmware, repeater number NV7), a T-Checker without its profile asks for it (ecFUINI,
        /// block 2).
        /// </summary>
        void Funk()
        {
            int slave = open(pty.Link, 2 | 0x100 | 0x800);
            while (true)
            {
                Thread.Sleep(Takt * 1000);
                lock (schreibLock)
                {
                    // Lines the program has not read within a moment: no one has the port open,
                    // and as a USB device's data they are dropped.
                    if (ioctl(slave, 0x541B, out int wartend) == 0 && wartend > 0)
                    {
                        Thread.Sleep(500);
                        if (ioctl(slave, 0x541B, out wartend) == 0 && wartend > 0) tcflush(slave, 0);
                    }
                    // In the firmware download (between its first line and the 0x00) it sends nothing else.
                    foreach (Modul m in module.Where(x => x.InReichweite && hexZeilen == 0))
                    {
                        if (m.Typ == 8)
                        {
                            byte[] d = Kopf(PTYPE.eINF, m, 22);
                            d[5] = (byte)m.Neben;
                            d[6] = (byte)m.Haupt;
                            d[7] = (byte)m.LeseNv(7);
                            Telegramm(m.Signal, m.Hintergrund, d);
                        }
                        else if (m.Typ == 7 && !m.ProfilVorhanden && m.DownloadNaechster < 0)
                        {
                            byte[] d = Kopf(PTYPE.ecFUINI, m, 7);
                            d[5] = 2;
                            Telegramm(m.Signal, m.Hintergrund, d);
                        }
                        if (m.Wert != null)
                        {
                            byte[] d = Kopf(PTYPE.eDATA, m, 9);
                            d[5] = (byte)m.Wert[0];
                            d[6] = (byte)(m.Wert[0] >> 8);
                            d[7] = (byte)m.Wert[1];
                            d[8] = (byte)m.Wert[2]++;
                            Telegramm(m.Signal, m.Hintergrund, d);
                        }
                    }
                }
            }
        }

        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int ioctl(int fd, ulong request, out int wert);
        [DllImport("libc")] static extern int tcflush(int fd, int queue);
    }
}
