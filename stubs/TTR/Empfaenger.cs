// Stand-in for the receiver TTR4 itself (see Program.cs): its registers, non-volatile cells (NV),
// clock and console, and what it does with each reception of a module: the values go into its
// registers, a line into its daily log, a row into the module's archive and, while NV 0 bit 0 is set,
// a telegram line onto its consoles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Stubs.TTR
{
    public class Empfaenger
    {
        /// <summary>Register 3 (firmware) and 4 (hardware flags: 0x100 = TTR4) of the receiver it stands for.</summary>
        const ushort Firmware = 122, Hardware = 0x100;
        const int KonsoleEin = 9000, KonsoleAus = 9100, Unbekannte = 8000;
        // PTYPE of the command box (Class_TTP.PTYPE): module NV read/write, archive to FTP.
        const int ecNVR = 7, ecNVW = 8, MEM_READ_LD = 13, MEM_READ_LD_BLOCK = 14;

        /// <summary>A slot table as src/Modbus.cs lays it out: Werte = offsets of the values in file order, then time, signal, quality, battery.</summary>
        class Gruppe
        {
            public int Basis, Anzahl, Breite, Zeit, Typ = -1;
            public int[] Werte;
        }

        static readonly Gruppe Temperatur = new Gruppe { Basis = 200, Anzahl = 80, Breite = 10, Werte = new[] { 2 }, Zeit = 3 };
        static readonly Dictionary<int, Gruppe> Gruppen = new Dictionary<int, Gruppe>
        {
            [0] = Temperatur,
            [4] = Temperatur,
            [1] = new Gruppe { Basis = 2000, Anzahl = 30, Breite = 10, Werte = new[] { 2 }, Zeit = 3 },
            [2] = new Gruppe { Basis = 2300, Anzahl = 30, Breite = 11, Werte = new[] { 2, 3 }, Zeit = 4 },
            [3] = new Gruppe { Basis = 2700, Anzahl = 30, Breite = 10, Werte = new[] { 2 }, Zeit = 3 },
            [5] = new Gruppe { Basis = 3000, Anzahl = 100, Breite = 20, Werte = new[] { 3, 4, 5, 6, 7 }, Typ = 8, Zeit = 9 },
        };
        static readonly Gruppe Unbekannt = new Gruppe { Basis = 8001, Anzahl = 40, Breite = 7, Werte = new[] { 2 }, Zeit = 3 };
        // Register ranges the PC fills in a configuration transfer; "79 = 2" clears them.
        static readonly int[][] Konfiguration = { new[] { 200, 1000 }, new[] { 1000, 1035 }, new[] { 2000, 5000 }, new[] { 7000, 7120 } };

        public readonly object Sperre = new object();
        readonly ushort[] reg = new ushort[65536];
        readonly ushort[] nv = new ushort[256];
        readonly Dictionary<byte, ushort[]> stationen = new Dictionary<byte, ushort[]>();
        readonly Dictionary<byte, Wertezeile> modulAnStation = new Dictionary<byte, Wertezeile>();
        readonly Dictionary<string, ushort> modulNv = new Dictionary<string, ushort>();
        readonly Dictionary<uint, Tuple<Wertezeile, DateTime>> letzte = new Dictionary<uint, Tuple<Wertezeile, DateTime>>();
        readonly Dictionary<uint, int> paketnummer = new Dictionary<uint, int>();
        readonly StringBuilder modbusAusgabe = new StringBuilder();
        readonly string ordner;
        TimeSpan gang = TimeSpan.Zero;

        /// <summary>Outputs of the text consoles (Telnet sessions, the serial line) for telegram lines.</summary>
        public readonly List<Action<string>> Konsolen = new List<Action<string>>();
        /// <summary>Raised on RES0: the receiver restarts and drops its connections.</summary>
        public event Action Neustart;

        public Empfaenger(string ordner, IEnumerable<Wertezeile> module)
        {
            this.ordner = ordner;
            Directory.CreateDirectory(Path.Combine(ordner, "LOG"));
            Directory.CreateDirectory(Path.Combine(ordner, "ARCH"));
            nv[2] = 1;
            // Address table "CHGW.CFG": every module it hears gets a station from 2 on, 25 entries per 75 registers.
            byte station = 2;
            foreach (Wertezeile m in module.GroupBy(m => m.Serial).Select(g => g.First()).Take(100))
            {
                int a = 10000 + (station - 2) / 25 * 75 + (station - 2) % 25 * 3;
                reg[a] = (ushort)m.Serial;
                reg[a + 1] = (ushort)(m.Serial >> 16);
                reg[a + 2] = station;
                stationen[station] = new ushort[65536];
                modulAnStation[station++] = m;
            }
        }

        public DateTime Uhr => DateTime.UtcNow + gang;

        static ushort Datum(DateTime t) => (ushort)(t.Day + t.Month * 32 + (t.Year - 2000) * 512);

        #region Modbus

        /// <summary>The answer PDU to a request PDU at this station; null if no such station (it stays silent).</summary>
        public byte[] Anfrage(byte station, byte[] pdu)
        {
            lock (Sperre)
            {
                bool selbst = station == nv[2];
                if (!selbst && !stationen.ContainsKey(station)) return null;
                ushort[] r = selbst ? reg : stationen[station];
                int fc = pdu[0], adr = pdu.Length >= 3 ? pdu[1] << 8 | pdu[2] : 0, n = pdu.Length >= 5 ? pdu[3] << 8 | pdu[4] : 0;
                switch (fc)
                {
                    case 3:
                        if (pdu.Length < 5 || n < 1 || n > 125) return Ausnahme(fc, 3);
                        if (adr + n > 65536) return Ausnahme(fc, 2);
                        var a = new byte[2 + 2 * n];
                        a[0] = 3;
                        a[1] = (byte)(2 * n);
                        for (int i = 0; i < n; i++)
                        {
                            ushort v = selbst ? Lesen(adr + i) : r[adr + i];
                            a[2 + 2 * i] = (byte)(v >> 8);
                            a[3 + 2 * i] = (byte)v;
                        }
                        return a;
                    case 6:
                        if (pdu.Length < 5) return Ausnahme(fc, 3);
                        Schreiben(selbst, r, station, adr, (ushort)n);
                        return pdu.Take(5).ToArray();
                    case 16:
                        if (pdu.Length < 6 || n < 1 || n > 123 || pdu.Length < 6 + 2 * n) return Ausnahme(fc, 3);
                        if (adr + n > 65536) return Ausnahme(fc, 2);
                        for (int i = 0; i < n; i++)
                            Schreiben(selbst, r, station, adr + i, (ushort)(pdu[6 + 2 * i] << 8 | pdu[7 + 2 * i]));
                        // A command written to 9000.. runs as a console line.
                        if (selbst && adr == KonsoleEin) ModbusKonsole();
                        return pdu.Take(5).ToArray();
                    default:
                        return Ausnahme(fc, 1);
                }
            }
        }

        static byte[] Ausnahme(int fc, byte code) => new[] { (byte)(fc | 0x80), code };

        ushort Lesen(int adr)
        {
            switch (adr)
            {
                case 3: return Firmware;
                case 4: return Hardware;
                case 6: return (ushort)(Uhr.TimeOfDay.TotalSeconds / 2);
                case 7: return Datum(Uhr);
                default: return reg[adr];
            }
        }

        void Schreiben(bool selbst, ushort[] r, byte station, int adr, ushort v)
        {
            if (!selbst)
            {
                r[adr] = v;
                if (adr == 5003 && v == 1) Befehlsfach(r, modulAnStation[station]);
                return;
            }
            DateTime uhr = Uhr;
            switch (adr)
            {
                case 6:
                    gang = uhr.Date.AddSeconds(2 * v) - DateTime.UtcNow;
                    return;
                case 7:
                    try { gang = new DateTime(2000 + (v >> 9), (v >> 5) & 15, v & 31) + uhr.TimeOfDay - DateTime.UtcNow; }
                    catch (ArgumentOutOfRangeException) { }
                    return;
                case 79:
                    if (v == 2)
                        foreach (int[] b in Konfiguration) Array.Clear(reg, b[0], b[1] - b[0]);
                    break;
                case KonsoleAus:
                    if (v == 0)
                    {
                        reg[KonsoleAus] = 0;
                        KonsoleAusgeben("");
                    }
                    return;
            }
            reg[adr] = v;
        }

        /// <summary>Command box at a module's station: 5000 PTYPE, 5001 word, 5002 byte parameter; 5003 = 1 starts.</summary>
        void Befehlsfach(ushort[] r, Wertezeile modul)
        {
            r[5003] = 0;
            Array.Clear(r, 5011, 16);
            string nvSchluessel = modul.Serial + "/" + r[5002];
            switch (r[5000])
            {
                case MEM_READ_LD:
                case MEM_READ_LD_BLOCK:
                    // The receiver keeps the module's archive on its FTP (ARCH/<n>.csv) as it hears it.
                    r[5010] = 1;
                    return;
                case ecNVW:
                    modulNv[nvSchluessel] = r[5001];
                    r[5011] = 3;
                    r[5013] = r[5001];
                    r[5010] = 1;
                    return;
                case ecNVR when modulNv.ContainsKey(nvSchluessel):
                    r[5011] = 3;
                    r[5013] = modulNv[nvSchluessel];
                    r[5010] = 1;
                    return;
                default:
                    // What it doesn't know of the module it can't answer: "repeat".
                    r[5010] = 0x8001;
                    return;
            }
        }

        void ModbusKonsole()
        {
            int n = Math.Min((int)reg[KonsoleEin], 240);
            var sb = new StringBuilder();
            for (int i = 0; i < n; i++)
                sb.Append((char)(i % 2 == 0 ? reg[KonsoleEin + 1 + i / 2] >> 8 : reg[KonsoleEin + 1 + i / 2] & 0xFF));
            Console.WriteLine("Modbus-Konsole: " + sb);
            string antwort = Befehl(sb.ToString());
            if (antwort != null) KonsoleAusgeben(antwort + "\r\n");
        }

        /// <summary>Adds text to the console output of 9100 and lays the next part out if the PC has taken the last.</summary>
        void KonsoleAusgeben(string text)
        {
            modbusAusgabe.Append(text);
            // Nobody reads it: keep the newest part only.
            if (modbusAusgabe.Length > 4000) modbusAusgabe.Remove(0, modbusAusgabe.Length - 2000);
            if (reg[KonsoleAus] != 0 || modbusAusgabe.Length == 0) return;
            int n = Math.Min(120, modbusAusgabe.Length);
            Array.Clear(reg, KonsoleAus + 1, 60);
            for (int i = 0; i < n; i++)
                reg[KonsoleAus + 1 + i / 2] |= (ushort)(i % 2 == 0 ? (modbusAusgabe[i] & 0xFF) << 8 : modbusAusgabe[i] & 0xFF);
            modbusAusgabe.Remove(0, n);
            reg[KonsoleAus] = (ushort)n;
        }

        #endregion

        #region Konsole

        /// <summary>Runs one console line and gives its one reply line (without CRLF).</summary>
        public string Befehl(string zeile)
        {
            lock (Sperre)
            {
                string z = zeile.Trim();
                string befehl = z.Length >= 3 ? z.Substring(0, 3).ToUpperInvariant() : z.ToUpperInvariant();
                string[] p = z.Substring(befehl.Length).Split(',').Select(s => s.Trim()).ToArray();
                try
                {
                    switch (befehl)
                    {
                        case "NVR":
                            return "NVR " + int.Parse(p[0]) + "," + nv[int.Parse(p[0])];
                        case "NVW":
                            nv[int.Parse(p[0])] = (ushort)int.Parse(p[1]);
                            return "NVW " + int.Parse(p[0]) + "," + nv[int.Parse(p[0])];
                        case "DBR":
                            return "DBR " + int.Parse(p[0]) + "," + Lesen(int.Parse(p[0]));
                        case "DBW":
                            Schreiben(true, reg, 1, int.Parse(p[0]), (ushort)int.Parse(p[1]));
                            return "DBW " + int.Parse(p[0]) + "," + Lesen(int.Parse(p[0])) + " OK";
                        case "NVP":
                            return "NVP " + string.Join(" ", Enumerable.Range(0, 16).Select(i => i + ":" + nv[i]));
                        case "VER":
                            return "VER " + Firmware;
                        case "ERV":
                            return "ERV 0";
                        case "RES":
                            if (p[0].Replace(" ", "") != "0" && p[0] != "") break;
                            Console.WriteLine("Neustart");
                            System.Threading.ThreadPool.QueueUserWorkItem(_ => { System.Threading.Thread.Sleep(200); Neustart?.Invoke(); });
                            return "RES0 OK";
                    }
                }
                catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is OverflowException) { }
                return "? " + z;
            }
        }

        bool Telegramme => (nv[0] & 1) != 0;

        #endregion

        #region Empfang

        /// <summary>One reception of a module at time t (the receiver's clock): log, archive, registers, telegram line.</summary>
        public void Empfangen(Wertezeile m, DateTime t)
        {
            lock (Sperre)
            {
                m.Protokollieren(ordner, t);
                Archivieren(m, t);
                if (m.Zeit != null) return;

                letzte[m.Serial] = Tuple.Create(m, t);
                Eintragen(m, t);
                int nr = paketnummer.TryGetValue(m.Serial, out int n) ? (n + 1) % 256 : 0;
                paketnummer[m.Serial] = nr;
                if (Telegramme)
                {
                    string telegramm = "ID:" + m.Seriennummer + " S:" + m.Wert(0) + " R:0 nr:" + nr + "\r\n";
                    foreach (Action<string> k in Konsolen.ToList()) k(telegramm);
                    KonsoleAusgeben(telegramm);
                }
            }
        }

        /// <summary>Values of a module into its configured slot, or into the table of unknown modules.</summary>
        void Eintragen(Wertezeile m, DateTime t)
        {
            Gruppe g;
            int o = -1;
            if (Gruppen.TryGetValue(m.Typ == 6 ? 5 : m.Typ, out g))
                for (int i = 0; i < g.Anzahl && o < 0; i++)
                    if (reg[g.Basis + i * g.Breite] == (ushort)m.Serial && reg[g.Basis + i * g.Breite + 1] == (ushort)(m.Serial >> 16))
                        o = g.Basis + i * g.Breite;
            if (o >= 0) Fuellen(g, o, m, t);
            // Repeaters it hears, in that order (at most 7), from 1100 on.
            int r = letzte.Values.Where(e => e.Item1.Typ == 8).Select(e => e.Item1.Serial).ToList().IndexOf(m.Serial);
            if (m.Typ == 8 && r < 7)
            {
                o = 1100 + 10 * r;
                reg[o] = (ushort)m.Serial;
                reg[o + 1] = (ushort)(m.Serial >> 16);
                reg[o + 2] = (ushort)(r + 1);
                reg[o + 4] = (ushort)m.Wert(0);
                for (int i = 0; i < 4; i++) reg[o + 5 + i] = (ushort)m.Wert(3 + i);
            }
            // Unknown modules: all it hears that have no slot (but repeaters), the newest reception each.
            var unbekannt = letzte.Values.Where(e => e.Item1.Typ != 8 && !Konfiguriert(e.Item1)).Take(Unbekannt.Anzahl).ToList();
            Array.Clear(reg, Unbekannte, 1 + Unbekannt.Anzahl * Unbekannt.Breite);
            reg[Unbekannte] = (ushort)unbekannt.Count;
            for (int i = 0; i < unbekannt.Count; i++)
            {
                o = Unbekannt.Basis + i * Unbekannt.Breite;
                reg[o] = (ushort)unbekannt[i].Item1.Serial;
                reg[o + 1] = (ushort)(unbekannt[i].Item1.Serial >> 16);
                Fuellen(Unbekannt, o, unbekannt[i].Item1, unbekannt[i].Item2);
            }
        }

        bool Konfiguriert(Wertezeile m)
        {
            if (!Gruppen.TryGetValue(m.Typ == 6 ? 5 : m.Typ, out Gruppe g)) return false;
            for (int i = 0; i < g.Anzahl; i++)
                if (reg[g.Basis + i * g.Breite] == (ushort)m.Serial && reg[g.Basis + i * g.Breite + 1] == (ushort)(m.Serial >> 16))
                    return true;
            return false;
        }

        void Fuellen(Gruppe g, int o, Wertezeile m, DateTime t)
        {
            for (int i = 0; i < g.Werte.Length; i++) reg[o + g.Werte[i]] = (ushort)m.Wert(3 + i);
            if (g.Typ >= 0) reg[o + g.Typ] = (ushort)m.Angabe("anwendung");
            reg[o + g.Zeit] = (ushort)(t.TimeOfDay.TotalSeconds / 2);
            for (int i = 0; i < 3; i++) reg[o + g.Zeit + 1 + i] = (ushort)m.Wert(i);
        }

        /// <summary>
        /// A logging module (type 5, 6 with log=) gets a row in ARCH/&lt;n&gt;.csv per minute it is
        /// heard: block, time, log configuration, battery (1/100 V), then its channels as the
        /// configuration wants them; the time goes into 5030/5031 at its station.
        /// </summary>
        void Archivieren(Wertezeile m, DateTime t)
        {
            int cfg = m.Angabe("log", -1);
            if ((m.Typ != 5 && m.Typ != 6) || cfg < 0) return;
            string pfad = Path.Combine(ordner, "ARCH", (m.Serial & 0x0FFFFFFF) + ".csv");
            string[] alt = File.Exists(pfad) ? File.ReadAllLines(pfad) : new string[0];
            string zeit = t.ToString("dd.MM.yyyy HH:mm");
            if (alt.Any(z => z.Split(',').ElementAtOrDefault(1) == zeit)) return;
            int dig = m.Wert(7), msm = 0;
            for (int k = 0; k < 6; k++) msm |= (dig & 1) << 2 * k | (dig >> 1 & 1) << 2 * k + 1;
            var kanaele = new[] { "TMP1", "TMP2", "DIG1", "DIG2", "CNT1", "CNT2" }.Where(k => Gewollt(k, cfg)).ToList();
            if (m.Typ == 5) kanaele.Add("DIO1");
            var zellen = new List<string>();
            for (int i = 0; i < kanaele.Count; i++)
            {
                switch (kanaele[i])
                {
                    case "TMP1": zellen.Add(m.Wert(3).ToString()); break;
                    case "TMP2": zellen.Add(m.Wert(4).ToString()); break;
                    case "CNT1": zellen.Add(m.Wert(5).ToString()); break;
                    case "CNT2": zellen.Add(m.Wert(6).ToString()); break;
                    default:
                        // One hex cell carries the inputs: DIG2 (and DIO1) after DIG1 go with it.
                        zellen.Add("0x" + (m.Typ == 5 ? dig : msm).ToString("X"));
                        if (kanaele[i] == "DIG1" && kanaele.ElementAtOrDefault(i + 1) == "DIG2")
                        {
                            i++;
                            if (kanaele.ElementAtOrDefault(i + 1) == "DIO1") i++;
                        }
                        break;
                }
            }
            File.AppendAllText(pfad, alt.Length % 2044 + "," + zeit + ",0x" + cfg.ToString("X4") + "," + m.Angabe("spannung") + "," + string.Join(",", zellen) + "\r\n");
            if (m.Zeit != null) return;
            foreach (var s in modulAnStation.Where(s => s.Value.Serial == m.Serial))
            {
                stationen[s.Key][5030] = Datum(t);
                stationen[s.Key][5031] = (ushort)(t.TimeOfDay.TotalSeconds / 2);
            }
        }

        /// <summary>Which channels a log configuration wants (as the module logs them).</summary>
        static bool Gewollt(string kanal, int cfg)
        {
            int temperaturen = (cfg & 1) + (cfg >> 1 & 1) + (cfg >> 4 & 1), de1 = cfg & 0x380, de2 = cfg & 0x1C00;
            bool z1 = de1 == 0x100 || de1 == 0x180, z2 = de2 == 0x800 || de2 == 0xC00;
            switch (kanal)
            {
                case "TMP1": return temperaturen > 0;
                case "TMP2": return temperaturen + ((cfg & 0xE) == 6 ? 1 : 0) > 1;
                case "DIG1": return de1 == 0x80;
                case "DIG2": return de2 == 0x400;
                case "CNT1": return z1 || z2;
                default: return z1 && z2;
            }
        }

        #endregion
    }
}
