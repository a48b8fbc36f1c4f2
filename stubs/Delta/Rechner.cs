// Stand-in for a Delta computer: its configuration tables (the configuration file, see Program.cs) and its
// modules, which it passes commands to. SEND <sn>;<PTYPE>;<wp>;<bp> (sn decimal, PTYPE the number of
// Class_TTP.PTYPE), as the module answers (as in the header of src/Class_TTP.cs):
//   ecNVR (7)  -> OK;<NV cell bp>; with bp >= 128 first the blocks wp.. (bp - 128 of them, 0 = to the end)
//                 of its log memory, one line "TEL <eRDLOG telegram hex>" each, then OK
//   ecNVW (8)  -> NV cell bp = wp, OK;<wp>
//   ecOPR (9)  -> OK (mode bp 0x82 switches logging on, 0x80 off)
//   ecVER (10) -> OK;<firmware>;<0 if it logs, else 1>
// BUSY while it passes on another SEND; ERR for a module it doesn't hold, a cell or firmware it doesn't
// know, another PTYPE. The log memory (2048 blocks of 32 words, as Form_LogIt.ParseProtokol reads it) is
// erased (0xFFFF) but for its text: the module's Projekt/Standort/Modul in words 65408.. (two characters a
// word, high byte first, then 0), none in 65504.. (the user text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Stubs.Delta
{
    class Rechner
    {
        const int ecNVR = 7, ecNVW = 8, ecOPR = 9, ecVER = 10, eRDLOG = 6;

        class Modul
        {
            public uint Serial;
            public string Text;
            public readonly Dictionary<int, ushort> Nv = new Dictionary<int, ushort>();
            public ushort? Firmware;
            public bool Loggt;
        }

        readonly Dictionary<string, List<string>> tabellen = new Dictionary<string, List<string>>();
        readonly Dictionary<uint, Modul> module = new Dictionary<uint, Modul>();
        readonly object sendet = new object();

        /// <summary>Time of the newest reception (UTC), the time stamp of table IP.</summary>
        public DateTime Neueste = DateTime.UtcNow;

        public Rechner(string konfiguration, List<Wertezeile> werte)
        {
            List<string> tabelle = null;
            foreach (string roh in File.ReadAllLines(konfiguration))
            {
                string z = roh.Split('#')[0].Trim();
                if (z.StartsWith("[") && z.EndsWith("]"))
                    tabellen[z.Substring(1, z.Length - 2)] = tabelle = new List<string>();
                else if (z != "")
                    (tabelle ?? throw new FormatException(konfiguration + ": row before the first [table]: " + z)).Add(z);
            }
            foreach (string zeile in Tabelle("GS"))
            {
                string[] f = zeile.Split(';');
                var m = new Modul { Serial = uint.Parse(f[0]), Text = f.Length > 1 ? f[1].Replace('\\', '/') : "" };
                foreach (var a in werte.Where(w => w.Serial == m.Serial).SelectMany(w => w.Angaben))
                    if (a.Key.StartsWith("nv")) m.Nv[int.Parse(a.Key.Substring(2))] = (ushort)Wertezeile.Zahl(a.Value);
                    else if (a.Key == "ver") m.Firmware = Convert.ToUInt16(a.Value.Replace("0x", ""), 16);
                    else if (a.Key == "log") m.Loggt = true;
                module[m.Serial] = m;
            }
        }

        List<string> Tabelle(string name) => tabellen.TryGetValue(name, out List<string> t) ? t : new List<string>();

        public List<string> Antwort(string befehl)
        {
            if (befehl.StartsWith("SEND "))
                return Senden(befehl.Substring(5));
            if (befehl == "IP")
                lock (this) return Tabelle("IP").Select(z => z + ";" + Neueste.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture)).ToList();
            return tabellen.ContainsKey(befehl) ? Tabelle(befehl) : new List<string> { "ERR" };
        }

        List<string> Senden(string befehl)
        {
            if (!Monitor.TryEnter(sendet)) return new List<string> { "BUSY" };
            try
            {
                string[] f = befehl.Split(';');
                if (f.Length != 4 || !uint.TryParse(f[0], out uint sn) || !int.TryParse(f[1], out int ptype) || !ushort.TryParse(f[2], out ushort wp)
                    || !int.TryParse(f[3], out int bp) || !module.TryGetValue(sn, out Modul m))
                    return new List<string> { "ERR" };
                switch (ptype)
                {
                    case ecNVR when bp >= 128:
                        var zeilen = new List<string>();
                        for (int b = wp; b < 2048 && (bp == 128 || b < wp + bp - 128); b++)
                            zeilen.Add("TEL " + BitConverter.ToString(Block(m, b)).Replace("-", ""));
                        zeilen.Add("OK");
                        return zeilen;
                    case ecNVR:
                        return new List<string> { m.Nv.TryGetValue(bp, out ushort wert) ? "OK;" + wert : "ERR" };
                    case ecNVW:
                        m.Nv[bp] = wp;
                        return new List<string> { "OK;" + wp };
                    case ecOPR:
                        if (bp == 0x82 || bp == 0x80) m.Loggt = bp == 0x82;
                        return new List<string> { "OK" };
                    case ecVER:
                        return new List<string> { m.Firmware == null ? "ERR" : "OK;" + m.Firmware + ";" + (m.Loggt ? 0 : 1) };
                    default:
                        return new List<string> { "ERR" };
                }
            }
            finally { Monitor.Exit(sendet); }
        }

        /// <summary>eRDLOG telegram of a block: PTYPE, serial, block number, 4 bytes 0, 32 words (all low byte first).</summary>
        static byte[] Block(Modul m, int block)
        {
            var t = new byte[75];
            t[0] = eRDLOG;
            BitConverter.GetBytes(m.Serial).CopyTo(t, 1);
            t[5] = (byte)block;
            t[6] = (byte)(block >> 8);
            for (int i = 0; i < 32; i++)
            {
                int adresse = block * 32 + i, zeichen = (adresse - 65408) * 2;
                int wort = adresse >= 65504 ? 0 : adresse < 65408 ? 0xFFFF
                    : (zeichen < m.Text.Length ? m.Text[zeichen] & 0xFF : 0) << 8 | (zeichen + 1 < m.Text.Length ? m.Text[zeichen + 1] & 0xFF : 0);
                t[11 + 2 * i] = (byte)wort;
                t[12 + 2 * i] = (byte)(wort >> 8);
            }
            return t;
        }
    }
}
