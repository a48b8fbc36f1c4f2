// Stand-in for a radio module as the configurator TTP reaches it (inductively when it is placed on
// the configurator, by radio when it is in range): its NV cells, eAUX1 parameters, clock, value and
// log memory, read from the modules file (format: Konfigurator.cs). The meaning of the cells is
// the one src/ reads and writes:
//   NV0      option bits: 0x04 = stopped, 0x02 = logging (ecOPR sets them: mode 0 stop, other modes
//            below 0x80 run, 0x82/0x80 logging on/off)
//   NV65/66  read: module clock, minutes of the day / date (day + month*32 + (year-2000)*512)
//   NV66/68/71 written: clock in BCD, minute<<8|second, day<<8|hour, year<<8|month (Class_Modul.WriteRTC)
//   NV67     log memory pointer (next word to write); NV80 = low 16 bits of the serial erases the log
//   NV128..223 / 224..255  info text / user text, two characters a word, high byte first; they are
//            also log memory blocks 2044..2047 (words 65408..65535)
//   NV7      of a repeater: its repeater number, sent in its eINF telegrams (Form_Repeater)
// Cells not given in the file read 0xFFFF (erased), as does log memory not written.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Stubs.TTP
{
    public class Modul
    {
        public const int Bloecke = 2048, TextWort = 2044 * 32;

        public uint Seriennummer;
        public int Typ => (int)(Seriennummer >> 28);
        public int Haupt = -1, Neben;
        public bool InReichweite;
        public byte Signal, Hintergrund;
        public readonly Dictionary<int, ushort> Nv = new Dictionary<int, ushort>();
        public readonly Dictionary<int, ushort> Aux = new Dictionary<int, ushort>();
        /// <summary>eDATA: value word, byte 7 (supply in 20 mV or type), packet number.</summary>
        public int[] Wert;
        /// <summary>Module clock minus the host's UTC; null while the clock is not set.</summary>
        public TimeSpan? Uhr;
        public readonly ushort[] Log = new ushort[TextWort];
        public int Zeiger;

        // T-Checker download: blocks still wanted, the next one and what arrived.
        public bool ProfilVorhanden;
        public int DownloadErster, DownloadAnzahl, DownloadNaechster = -1;
        public readonly List<byte> Empfangen = new List<byte>();

        public Modul(uint seriennummer)
        {
            Seriennummer = seriennummer;
            for (int i = 0; i < Log.Length; i++) Log[i] = 0xFFFF;
        }

        public static uint ParseSeriennummer(string s)
        {
            if (s.StartsWith("0x")) return uint.Parse(s.Substring(2), NumberStyles.HexNumber);
            int punkt = s.IndexOf('.');
            if (punkt > 0) return uint.Parse(s.Substring(0, punkt)) << 28 | uint.Parse(s.Substring(punkt + 1));
            return uint.Parse(s);
        }

        public static ushort Zahl(string s)
            => s.StartsWith("0x") ? ushort.Parse(s.Substring(2), NumberStyles.HexNumber) : (ushort)int.Parse(s);

        public static ushort Datum(DateTime t) => (ushort)(t.Day + t.Month * 32 + (t.Year - 2000) * 512);

        public DateTime? Zeit => Uhr.HasValue ? DateTime.UtcNow + Uhr.Value : (DateTime?)null;

        public void SetzeUhr(DateTime t) => Uhr = t - DateTime.UtcNow;

        public ushort LeseNv(int n)
        {
            DateTime? t = Zeit;
            if (n == 65) return t.HasValue ? (ushort)(t.Value.Hour * 60 + t.Value.Minute) : (ushort)0xFFFF;
            if (n == 66) return t.HasValue ? Datum(t.Value) : (ushort)0xFFFF;
            if (n == 67) return (ushort)Zeiger;
            return Nv.TryGetValue(n, out ushort v) ? v : (ushort)0xFFFF;
        }

        public ushort SchreibeNv(int n, ushort wert)
        {
            if (n == 66 || n == 68 || n == 71)
            {
                DateTime t = Zeit ?? new DateTime(2000, 1, 1);
                int hoch = Bcd(wert >> 8), tief = Bcd(wert & 0xFF);
                try
                {
                    if (n == 66) t = new DateTime(t.Year, t.Month, t.Day, t.Hour, hoch, tief);
                    if (n == 68) t = new DateTime(t.Year, t.Month, hoch, tief, t.Minute, t.Second);
                    if (n == 71) t = new DateTime(2000 + hoch, tief, Math.Min(t.Day, DateTime.DaysInMonth(2000 + hoch, tief)), t.Hour, t.Minute, t.Second);
                    SetzeUhr(t);
                }
                catch (ArgumentException) { }
                return wert;
            }
            if (n == 80 && wert == (ushort)(Seriennummer & 0xFFFF))
            {
                for (int i = 0; i < Log.Length; i++) Log[i] = 0xFFFF;
                Zeiger = 0;
            }
            Nv[n] = wert;
            return wert;
        }

        static int Bcd(int b) => (b >> 4) * 10 + (b & 15);

        /// <summary>Option bits as ecOPR sets them.</summary>
        public void Betriebsart(int modus)
        {
            ushort o = LeseNv(0) == 0xFFFF ? (ushort)0 : LeseNv(0);
            if (modus >= 0x80) o = (ushort)((o & ~0x02) | (modus & 0x02));
            else if (modus == 0) o |= 0x04;
            else o = (ushort)(o & ~0x04);
            Nv[0] = o;
        }

        public bool Laeuft => (LeseNv(0) & 0x04) == 0;

        /// <summary>One word of the memory image: log area, then the texts from NV128..255.</summary>
        public ushort Speicherwort(int i) => i < TextWort ? Log[i] : LeseNv(128 + i - TextWort);

        /// <summary>A log record: header (quarter hour of the day, battery in 20 mV), date, the words.</summary>
        public void Protokolliere(DateTime t, int batterie, IEnumerable<ushort> worte)
        {
            Schreibe((ushort)(batterie << 8 | (t.Hour * 4 + t.Minute / 15) << 1 | 1));
            Schreibe(Datum(t));
            foreach (ushort w in worte) Schreibe(w);
        }

        void Schreibe(ushort w)
        {
            Log[Zeiger] = w;
            Zeiger = (Zeiger + 1) % Log.Length;
        }

        public void Text(int erstesNv, int worte, string text)
        {
            text += "\0";
            if (text.Length % 2 == 1) text += "\0";
            for (int i = 0; i < text.Length && i / 2 < worte; i += 2)
                Nv[erstesNv + i / 2] = (ushort)(text[i] << 8 | text[i + 1]);
        }

        /// <summary>
        /// Reads the modules file: "modul" opens a module, the lines after it describe it; the
        /// configurator's lines may stand anywhere.
        /// </summary>
        public static List<Modul> Lies(string datei, Konfigurator ttp)
        {
            var module = new List<Modul>();
            Modul m = null;
            int nr = 0;
            foreach (string roh in System.IO.File.ReadAllLines(datei))
            {
                nr++;
                string zeile = roh.Split('#')[0].Trim();
                if (zeile == "") continue;
                string[] f = zeile.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string rest = zeile.Substring(f[0].Length).Trim();
                try
                {
                    switch (f[0])
                    {
                        case "konfigurator": ttp.Firmware = f[1]; ttp.Funkfirmware = f[2]; break;
                        case "konfigurator-nv": Zellen(f, ttp.Nv); break;
                        case "telegrammtakt": ttp.Takt = int.Parse(f[1]); break;
                        case "modul": module.Add(m = new Modul(ParseSeriennummer(f[1]))); break;
                        case "aufgelegt": ttp.Aufgelegt = m; break;
                        case "funk": m.InReichweite = f.Length < 4 || f[3] != "aus"; m.Signal = byte.Parse(f[1]); m.Hintergrund = byte.Parse(f[2]); break;
                        case "version": string[] v = f[1].Split('.'); m.Haupt = int.Parse(v[0]); m.Neben = int.Parse(v[1]); break;
                        case "nv": Zellen(f, m.Nv); break;
                        case "aux": Zellen(f, m.Aux); break;
                        case "uhr": m.SetzeUhr(DateTime.ParseExact(rest, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); break;
                        case "wert": m.Wert = new[] { int.Parse(f[1]), int.Parse(f[2]), int.Parse(f[3]) }; break;
                        case "zusatztext": m.Text(128, 96, rest); break;
                        case "benutzertext": m.Text(224, 32, rest); break;
                        case "profil": m.ProfilVorhanden = f[1] == "ja"; break;
                        case "log":
                            var worte = new List<ushort>();
                            for (int i = 4; i < f.Length; i++) worte.Add(Zahl(f[i]));
                            m.Protokolliere(DateTime.ParseExact(f[1] + " " + f[2], "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture), int.Parse(f[3]), worte);
                            break;
                        default: throw new FormatException("unbekanntes Wort " + f[0]);
                    }
                }
                catch (Exception ex) when (ex is FormatException || ex is IndexOutOfRangeException || ex is NullReferenceException || ex is OverflowException)
                {
                    throw new FormatException(datei + ":" + nr + ": " + ex.Message + " (" + roh + ")");
                }
            }
            return module;
        }

        static void Zellen(string[] f, Dictionary<int, ushort> zellen)
        {
            for (int i = 1; i < f.Length; i++)
            {
                string[] nw = f[i].Split('=');
                zellen[int.Parse(nw[0])] = Zahl(nw[1]);
            }
        }
    }
}
