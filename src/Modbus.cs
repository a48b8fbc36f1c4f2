// Modbus-Master für den Empfänger TTR über Communicator: Modbus RTU (CRC-16, Tief-Byte zuerst) bei einer
// "COMn:"-Url, Modbus/TCP (MBAP-Kopf, Port 502) sonst. Funktionen 3 (Holding Register lesen, höchstens
// 125 je Anfrage), 6 (ein Register schreiben, Antwort = Echo) und 16 (mehrere Register schreiben).
// Station 1 bzw. ModbusAddress = der Empfänger selbst, Stationen >= 2 = je ein Modul (Tabelle ab 10000).
//
// Register des Empfängers (Station ModbusAddress), zusätzlich zu denen, die TTR.cs schreibt/liest
// (3, 4, 6, 7, 79..83, Steckplätze 200.., 1000.., 2000.., 2300.., 2700.., 3000.., 7000.., 10000..10299):
//   Messzeit = UTC-Sekunden des Tages / 2 (Datum = Datum des Empfängers aus Register 7, liegt die Zeit
//   nach seiner Uhr, ist es der Vortag). Startdatum = Tag + Monat*32 + (Jahr-2000)*512.
//   Signal-, Übertragungsqualität und Batteriezustand in %.
//   Temperaturfühler 200+10i:  +2 Messwert (int16, 1/100 °C), +3 Messzeit, +4 Signal, +5 Übertragung, +6 Batterie
//   Statusmodule    2000+10i:  +2 Messwert (Bit 0 DIG1, Bit 1 DIG2), +3 Messzeit, +4 Signal, +5 Übertr., +6 Batterie
//   Zählermodule    2300+11i:  +2 Zählwert 1, +3 Zählwert 2, +4 Messzeit, +5 Signal, +6 Übertr., +7 Batterie
//   Analogmodule    2700+10i:  +2 Messwert (mV), +3 Messzeit, +4 Signal, +5 Übertr., +6 Batterie
//   Universalmodule 3000+20i:  +3 Messwert 1, +4 Messwert 2 (int16, 1/100 °C), +5 Zählwert 1, +6 Zählwert 2,
//                              +7 Digitalwerte (Bit 0 DIG1, Bit 1 DIG2), +8 Modultyp (Anwendungskonfiguration),
//                              +9 Messzeit, +10 Signal, +11 Übertr., +12 Batterie
//   Repeater        1100+10i (i < 7): +0/+1 Seriennummer, +2 Systemnummer, +3 Startdatum, +4 Sendestärke,
//                              +5 Fehlerstatus, +6 Firmware, +7 Hardware, +8 direkt empfangene Fühler
//   Unbekannte Module 8000 = Anzahl (<= 40), ab 8001+7k: +0/+1 Seriennummer, +2 Messwert, +3 Messzeit,
//                              +4 Signal, +5 Übertr., +6 Batterie
//   Konsole: 9000 = Zeichenzahl n (<= 120), ab 9001 der Befehl (2 Zeichen je Register, erstes im hohen
//   Byte), mit Funktion 16 geschrieben; der Empfänger führt ihn aus wie eine Konsolenzeile (NVR, NVW, RES0 ...).
//   9100 = Zahl n (<= 120) der anstehenden Ausgabezeichen, ab 9101 die Zeichen (gleich gepackt); der PC
//   schreibt 9100 = 0, wenn er sie gelesen hat, dann legt der Empfänger die nächsten bereit.
// Befehlsfach an der Station des Moduls (wie Class_Modul.SendModulMessage): 5010 muss 0 sein; 5000 = PTYPE,
//   5001 = Wortparameter, 5002 = Byteparameter, 5003 = 1 startet; der Empfänger setzt 5003 = 0 bei
//   Übernahme, 5010 = 1 fertig, 0x8001 wiederholen, 0x2000 beschäftigt. Antwort ab 5011: [0] = Länge
//   einschließlich 2 Kopfworten (0 = ohne Daten, bis 125), [1] = Anzahl Bytes eines mitgelieferten
//   Funktelegramms (0 = keins), ab [2] die Datenworte; ein Telegramm steht darin mit 2 Bytes je Wort,
//   Tief-Byte zuerst (z.B. ein eRDLOG-Block auf ecNVR mit bp >= 128). Danach setzt der PC 5010 = 0.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Modbus master for the receiver. Transaktion sends each request, framing a PDU as RTU or as
    /// Modbus/TCP depending on the communicator URL, and one lock keeps requests on the bus one at
    /// a time. Lesen, Schreiben and WriteRegister build requests with function codes 3, 16 and 6 on
    /// top of it. The console methods pack text into the registers at 9000 and 9100, and Fach runs
    /// the handshake of a module's command slot at 5000..5011. PollLoop reads the receiver clock,
    /// then every occupied slot group and the repeater block, and raises one event per occupied
    /// slot.
    /// </summary>
    public static class TTR_Modbus
    {
        public enum FUNKT_CODE
        {
            ModbusReadHoldingRegisters = 3
        }
    }

    public class Modbus
    {
        /// <summary>
        /// Results of Fach: KeineAdresse when the serial has no module station (below 2), Belegt
        /// when 5010 never reads 0, Wiederholen when the receiver answers 0x8001, Fehler when a
        /// read or write of the slot fails.
        /// </summary>
        public enum Ergebnis { OK = 0, KeineAdresse, Belegt, Zeitüberschreitung, Wiederholen, Fehler }

        public event MesswertEventHandler MesswertReceivedEvent;
        public event RepeaterEventHandler RepeaterReceivedEvent;
        public event MessageReceivedEventHandler MessageReceived;

        /// <summary>Echtzeitabfrage erlaubt; wird während einer Konfigurationsübertragung abgeschaltet.</summary>
        public bool doPoll = true;
        /// <summary>Stationsadresse des Empfängers selbst.</summary>
        public byte ModbusAddress = 1;

        /// <summary>
        /// Start registers of the console input area (count, then packed text) and the console
        /// output area.
        /// </summary>
        private const ushort KonsoleEin = 9000, KonsoleAus = 9100;
        private readonly Communicator com;
        private readonly TTR ttr;
        /// <summary>
        /// Held for one whole request and reply, so replies from different threads cannot
        /// interleave on the shared bus.
        /// </summary>
        private readonly object busLock = new object();
        /// <summary>
        /// Monitor locks are reentrant, so ReadNV can hold this lock while it calls SendConsole and
        /// ActiveReadConsole, which take it again.
        /// </summary>
        private readonly object konsoleLock = new object();
        /// <summary>
        /// MBAP transaction id, incremented per TCP request (wraps from 65535 to 0) and compared
        /// with the reply header.
        /// </summary>
        private ushort transaktion;
        /// <summary>
        /// Poll round counter; every 20th round, starting with the first, resets the occupancy
        /// flags.
        /// </summary>
        private int pollRunde;
        /// <summary>
        /// Last measurement time seen per serial number; it decides the "new" flag in Steckplatz.
        /// </summary>
        private readonly Dictionary<uint, DateTime> messzeiten = new Dictionary<uint, DateTime>();

        /// <summary>
        /// One block of equally sized slots in the receiver's register map.
        /// </summary>
        private class Gruppe
        {
            public string Name;
            /// <summary>
            /// Breite is the register count per slot; AnzahlRegister, when not -1, is a register
            /// holding how many slots are filled.
            /// </summary>
            public int Basis, Anzahl, Breite, AnzahlRegister = -1;
            /// <summary>
            /// Offsets inside a slot; -1 means the group has no such field and Steckplatz reports 0
            /// for it.
            /// </summary>
            public int Start = -1, Mw1 = -1, Mw2 = -1, Zw1 = -1, Zw2 = -1, Dig = -1, Typ = -1, Zeit, Sig, Ue, Batt;
            /// <summary>
            /// Cached occupancy; a group found empty is skipped until ResetPollFlags sets this
            /// again.
            /// </summary>
            public bool Belegt = true;
        }

        /// <summary>
        /// For example, the Universalmodule group spans 100 × 20 = 2000 registers from 3000.
        /// Zählermodule report their two counters both as measured values and as counts.
        /// </summary>
        private readonly Gruppe[] gruppen =
        {
            new Gruppe { Name = "Temperaturfühler", Basis = 200, Anzahl = 80, Breite = 10, Start = 7, Mw1 = 2, Zeit = 3, Sig = 4, Ue = 5, Batt = 6 },
            new Gruppe { Name = "Statusmodule", Basis = 2000, Anzahl = 30, Breite = 10, Start = 8, Mw1 = 2, Zeit = 3, Sig = 4, Ue = 5, Batt = 6 },
            new Gruppe { Name = "Zählermodule", Basis = 2300, Anzahl = 30, Breite = 11, Start = 10, Mw1 = 2, Mw2 = 3, Zw1 = 2, Zw2 = 3, Zeit = 4, Sig = 5, Ue = 6, Batt = 7 },
            new Gruppe { Name = "Analogmodule", Basis = 2700, Anzahl = 30, Breite = 10, Start = 7, Mw1 = 2, Zeit = 3, Sig = 4, Ue = 5, Batt = 6 },
            new Gruppe { Name = "Universalmodule", Basis = 3000, Anzahl = 100, Breite = 20, Start = 2, Mw1 = 3, Mw2 = 4, Zw1 = 5, Zw2 = 6, Dig = 7, Typ = 8, Zeit = 9, Sig = 10, Ue = 11, Batt = 12 },
            new Gruppe { Name = "Unbekannte Module", Basis = 8001, Anzahl = 40, Breite = 7, AnzahlRegister = 8000, Mw1 = 2, Zeit = 3, Sig = 4, Ue = 5, Batt = 6 }
        };

        public Modbus(Communicator com, TTR ttr)
        {
            this.com = com;
            this.ttr = ttr;
        }

        #region Rahmen

        /// <summary>
        /// Modbus RTU CRC-16: starts at 0xFFFF, processes each byte bit by bit from the low bit,
        /// and is sent low byte first.
        /// </summary>
        private static ushort Crc(byte[] d, int len)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= d[i];
                for (int b = 0; b < 8; b++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        /// <summary>Sendet eine PDU an station und liefert die Antwort-PDU (Funktionscode zuerst) oder null.</summary>
        private byte[] Transaktion(byte station, byte[] pdu)
        {
            lock (busLock)
            {
                try
                {
                    // An empty URL is passed when reconnecting; a failed connect ends the request
                    // without an exception.
                    if (!com.IsOpen && !com.Connect("", true)) return null;
                    bool rtu = com.IsRS485Url();
                    // Clears stale bytes so that the next bytes read belong to this request's
                    // reply.
                    com.DiscardInBuffer();
                    byte[] rahmen;
                    if (rtu)
                    {
                        // RTU frame: station byte, PDU, two CRC bytes.
                        rahmen = new byte[pdu.Length + 3];
                        rahmen[0] = station;
                        pdu.CopyTo(rahmen, 1);
                        ushort crc = Crc(rahmen, rahmen.Length - 2);
                        rahmen[rahmen.Length - 2] = (byte)crc;
                        rahmen[rahmen.Length - 1] = (byte)(crc >> 8);
                    }
                    else
                    {
                        transaktion++;
                        rahmen = new byte[pdu.Length + 7];
                        rahmen[0] = (byte)(transaktion >> 8);
                        rahmen[1] = (byte)transaktion;
                        // MBAP bytes 2..3 (protocol id) stay 0. The length counts the unit id byte
                        // plus the PDU.
                        rahmen[4] = (byte)((pdu.Length + 1) >> 8);
                        rahmen[5] = (byte)(pdu.Length + 1);
                        rahmen[6] = station;
                        pdu.CopyTo(rahmen, 7);
                    }
                    com.Write(rahmen, 0, rahmen.Length);

                    byte[] antwort;
                    if (rtu)
                    {
                        var a = new List<byte> { com.ReadByte(), com.ReadByte() };
                        // RTU replies carry no length field, so the size follows from the function
                        // code. An exception reply has 3 more bytes (code and CRC). Function 3 or
                        // 4 has a byte-count byte followed by that many bytes plus the CRC.
                        // Functions 6 and 16 echo 4 bytes plus the CRC. Example: reading 2
                        // registers gives a count of 4, so 6 more bytes and a 9-byte frame.
                        int rest = (a[1] & 0x80) != 0 ? 3 : (a[1] == 3 || a[1] == 4) ? -1 : 6;
                        if (rest < 0)
                        {
                            a.Add(com.ReadByte());
                            rest = a[2] + 2;
                        }
                        for (int i = 0; i < rest; i++) a.Add(com.ReadByte());
                        byte[] r = a.ToArray();
                        ushort crc = Crc(r, r.Length - 2);
                        if (r[0] != station || r[r.Length - 2] != (byte)crc || r[r.Length - 1] != (byte)(crc >> 8))
                            throw new Exception("RTU frame invalid");
                        // Strips the station and CRC, so both transports return a PDU that starts
                        // with the function code.
                        antwort = r.Skip(1).Take(r.Length - 3).ToArray();
                    }
                    else
                    {
                        byte[] kopf = new byte[7];
                        for (int i = 0; i < 7; i++) kopf[i] = com.ReadByte();
                        // The MBAP length includes the unit id, which was already read with the
                        // header, so 1 is subtracted.
                        int len = (kopf[4] << 8) + kopf[5] - 1;
                        antwort = new byte[Math.Max(0, len)];
                        for (int i = 0; i < antwort.Length; i++) antwort[i] = com.ReadByte();
                        if (kopf[0] != rahmen[0] || kopf[1] != rahmen[1] || kopf[6] != station || antwort.Length == 0)
                            throw new Exception("MBAP frame invalid");
                    }
                    // The high bit of the function code marks a Modbus exception reply; it is
                    // logged and treated like no reply.
                    if ((antwort[0] & 0x80) != 0)
                    {
                        Global.Debug("Modbus @" + station + " FC " + pdu[0] + ": exception " + (antwort.Length > 1 ? antwort[1] : 0), Global.DebugRegion.None);
                        return null;
                    }
                    // A reply to a different function code is discarded.
                    return antwort[0] == pdu[0] ? antwort : null;
                }
                catch (Exception ex)
                {
                    Global.Debug("Modbus " + com.Url + " @" + station + " FC " + pdu[0] + ": " + ex.Message, Global.DebugRegion.None);
                    return null;
                }
            }
        }

        /// <summary>
        /// Splits the read into requests of at most 125 registers, so the quantity high byte is
        /// always 0. For example, 300 registers become requests of 125, 125 and 50. One failed
        /// request makes the whole result null.
        /// </summary>
        private ushort[] Lesen(int adr, int anzahl, byte station, byte fc = 3)
        {
            var werte = new ushort[anzahl];
            for (int pos = 0; pos < anzahl; pos += 125)
            {
                int n = Math.Min(125, anzahl - pos);
                int a = adr + pos;
                byte[] r = Transaktion(station, new byte[] { fc, (byte)(a >> 8), (byte)a, 0, (byte)n });
                // The reply must carry exactly 2 bytes per requested register; the values are
                // big-endian.
                if (r == null || r.Length < 2 + 2 * n || r[1] != 2 * n) return null;
                for (int i = 0; i < n; i++)
                    werte[pos + i] = (ushort)((r[2 + 2 * i] << 8) + r[3 + 2 * i]);
            }
            return werte;
        }

        /// <summary>
        /// Function 16. Success means the echoed quantity low byte matches the number of written
        /// registers.
        /// </summary>
        private bool Schreiben(int adr, ushort[] werte, byte station)
        {
            var pdu = new byte[6 + 2 * werte.Length];
            pdu[0] = 16;
            pdu[1] = (byte)(adr >> 8);
            pdu[2] = (byte)adr;
            pdu[4] = (byte)werte.Length;
            pdu[5] = (byte)(2 * werte.Length);
            for (int i = 0; i < werte.Length; i++)
            {
                pdu[6 + 2 * i] = (byte)(werte[i] >> 8);
                pdu[7 + 2 * i] = (byte)werte[i];
            }
            byte[] r = Transaktion(station, pdu);
            return r != null && r.Length >= 5 && r[4] == werte.Length;
        }

        #endregion

        #region Register

        /// <summary>
        /// On failure this returns a zeroed array of len values, so callers never get null.
        /// </summary>
        public bool ReadData(ushort adr, out ushort[] value, byte len, byte station, byte functionCode)
        {
            value = Lesen(adr, len, station, functionCode);
            if (value != null) return true;
            value = new ushort[len];
            return false;
        }

        public bool ReadData(ushort adr, out ushort value, byte station)
        {
            ushort[] r = Lesen(adr, 1, station);
            value = r == null ? (ushort)0 : r[0];
            return r != null;
        }

        /// <summary>
        /// Function 6 answers with an echo; success requires the echoed value bytes to match.
        /// </summary>
        public bool WriteRegister(ushort adr, ushort value, byte station)
        {
            byte[] r = Transaktion(station, new byte[] { 6, (byte)(adr >> 8), (byte)adr, (byte)(value >> 8), (byte)value });
            return r != null && r.Length >= 5 && r[3] == (byte)(value >> 8) && r[4] == (byte)value;
        }

        #endregion

        #region Konsole

        public bool SendConsole(string cmd)
        {
            // Trailing CR/LF are removed. Characters outside ASCII become '?'. The text is cut at
            // 120 characters.
            byte[] text = Encoding.ASCII.GetBytes(cmd.TrimEnd('\r', '\n'));
            int n = Math.Min(text.Length, 120);
            var regs = new ushort[1 + (n + 1) / 2];
            regs[0] = (ushort)n;
            // Two characters per register, the first in the high byte. For example, "NVR 12" gives
            // a count of 6 followed by 3 text registers.
            for (int i = 0; i < n; i++)
                regs[1 + i / 2] |= (ushort)(i % 2 == 0 ? text[i] << 8 : text[i]);
            lock (konsoleLock)
                return Schreiben(KonsoleEin, regs, ModbusAddress);
        }

        /// <summary>Holt die anstehende Konsolenausgabe des Empfängers ab; "" wenn keine ansteht.</summary>
        public string ActiveReadConsole()
        {
            var sb = new StringBuilder();
            lock (konsoleLock)
                for (int runde = 0; runde < 20; runde++)
                {
                    // Reads the count and 60 text registers, which cover the maximum of 120
                    // characters.
                    ushort[] r = Lesen(KonsoleAus, 61, ModbusAddress);
                    if (r == null || r[0] == 0) break;
                    int n = Math.Min((int)r[0], 120);
                    for (int i = 0; i < n; i++)
                        sb.Append((char)(i % 2 == 0 ? r[1 + i / 2] >> 8 : r[1 + i / 2] & 0xFF));
                    // Writing 0 acknowledges the chunk so the receiver can provide the next one.
                    // There are at most 20 rounds, so one call collects at most 2400 characters.
                    if (!WriteRegister(KonsoleAus, 0, ModbusAddress)) break;
                }
            return sb.ToString();
        }

        /// <summary>Liest NV adr über die Konsole ("NVR adr" -> "NVR adr,wert"), 3 Versuche.</summary>
        public bool ReadNV(int adr, out ushort value)
        {
            value = 0;
            lock (konsoleLock)
                for (int versuch = 0; versuch < 3; versuch++)
                {
                    // Reads and discards pending output first, so an older reply cannot be taken
                    // for this request.
                    ActiveReadConsole();
                    if (!SendConsole("NVR " + adr)) continue;
                    string text = "";
                    // Checks every 100 ms for up to 2 seconds, searching the whole text collected
                    // so far each time.
                    for (var ende = DateTime.Now.AddSeconds(2); DateTime.Now < ende; Thread.Sleep(100))
                    {
                        text += ActiveReadConsole();
                        foreach (string s in text.Split('\n'))
                            if (s.Contains("NVR") && s.Contains(",") && s.Contains(adr.ToString())
                                && int.TryParse(s.Substring(s.IndexOf(",") + 1).Trim(), out int wert))
                            {
                                // Negative values are mapped onto the 16-bit range; for example,
                                // "-1" gives 65535.
                                value = (ushort)(wert < 0 ? wert + 65536 : wert);
                                return true;
                            }
                    }
                }
            return false;
        }

        #endregion

        #region Befehlsfach

        /// <summary>
        /// The order is fixed. Wait until 5010 is 0, write the parameters, then start with 5003 =
        /// 1, wait until the receiver clears 5003, wait for 5010 to report a result, read the reply
        /// from 5011, and finally reset 5010.
        /// </summary>
        private Ergebnis Fach(Class_TTP.PTYPE ptype, uint serial, ushort wp, ushort bp, out ushort[] daten)
        {
            daten = new ushort[0];
            byte st = ttr.ModbusAdresse(serial);
            if (st < 2) return Ergebnis.KeineAdresse;
            ushort v;
            for (int i = 0; ; i++)
            {
                // Reads 5010 at most four times, writing 0 between the reads; only after the
                // fourth failed read is the slot reported busy.
                if (ReadData(5010, out v, st) && v == 0) break;
                if (i == 3) return Ergebnis.Belegt;
                WriteRegister(5010, 0, st);
                Thread.Sleep(100);
            }
            // The parameters must be in 5000..5002 before 5003 starts the command. The byte
            // parameter is sent as a whole register.
            if (!Schreiben(5000, new[] { (ushort)ptype, wp, bp }, st) || !WriteRegister(5003, 1, st)) return Ergebnis.Fehler;
            for (int i = 0; ; i++)
            {
                // Waits 10, 60, 110 … 660 ms, about 4.7 seconds over 14 reads, for the receiver to
                // accept the command.
                Thread.Sleep(10 + i * 50);
                if (ReadData(5003, out v, st) && v == 0) break;
                if (i == 13)
                {
                    WriteRegister(5010, 0, st);
                    return Ergebnis.Zeitüberschreitung;
                }
            }
            v = 0;
            // Any other value, such as 0x2000 (busy) or a failed read counted as 0, keeps the 150
            // ms polling going for up to 15 seconds.
            for (var ende = DateTime.Now.AddSeconds(15); DateTime.Now < ende && v != 1 && v != 0x8001;)
            {
                Thread.Sleep(150);
                if (!ReadData(5010, out v, st)) v = 0;
            }
            if (v != 1)
            {
                WriteRegister(5010, 0, st);
                return v == 0x8001 ? Ergebnis.Wiederholen : Ergebnis.Zeitüberschreitung;
            }
            // Sixteen words cover most replies; longer ones, up to 125 words, are read again in
            // full.
            ushort[] a = Lesen(5011, 16, st);
            if (a != null && a[0] > 16 && a[0] <= 125) a = Lesen(5011, a[0], st);
            // The slot is freed before the reply is checked, so a malformed reply does not block
            // it.
            WriteRegister(5010, 0, st);
            if (a == null) return Ergebnis.Fehler;
            if (a[0] == 0) return Ergebnis.OK;
            if (a[0] < 2 || a[0] > a.Length) return Ergebnis.Fehler;
            // Skips the length word and the telegram word. Example: [5, 5, 0x3412, 0x7856, 0x009A]
            // gives 3 data words. These become the bytes 12 34 56 78 9A 00, and the event carries
            // the first 5 of them.
            daten = a.Skip(2).Take(a[0] - 2).ToArray();
            if (a[1] > 0 && a[1] <= 2 * daten.Length)
                MessageReceived?.Invoke(this, new MessageReceived_EventArgs(WorteZuBytes(daten).Take(a[1]).ToArray(), 0, 0));
            return Ergebnis.OK;
        }

        private static byte[] WorteZuBytes(ushort[] w)
        {
            // Low byte first, the same order the receiver uses for telegrams.
            return w.SelectMany(x => new[] { (byte)x, (byte)(x >> 8) }).ToArray();
        }

        public Ergebnis RemoteSend(Class_TTP.PTYPE ptype, uint serial, ushort wp, byte bp)
        {
            return Fach(ptype, serial, wp, bp, out ushort[] daten);
        }

        /// <summary>wp erhält das erste Antwortwort des Moduls.</summary>
        public Ergebnis RemoteSend(Class_TTP.PTYPE ptype, uint serial, ref ushort wp, byte bp)
        {
            Ergebnis e = Fach(ptype, serial, wp, bp, out ushort[] daten);
            if (e == Ergebnis.OK && daten.Length > 0) wp = daten[0];
            return e;
        }

        /// <summary>buff erhält die Antwortworte, 2 Bytes je Wort, Tief-Byte zuerst.</summary>
        public Ergebnis RemoteSend(Class_TTP.PTYPE ptype, uint serial, ushort wp, byte bp, out byte[] buff)
        {
            Ergebnis e = Fach(ptype, serial, wp, bp, out ushort[] daten);
            buff = WorteZuBytes(daten);
            return e;
        }

        #endregion

        #region Echtzeitabfrage

        private static DateTime Datum(ushort d)
        {
            // Inverts Tag + Monat*32 + (Jahr-2000)*512. For example, 12399 becomes 2024-03-15. An
            // invalid value such as 0 (month 0) gives DateTime.MinValue.
            try { return new DateTime(2000 + (d >> 9), (d >> 5) & 15, d & 31, 0, 0, 0, DateTimeKind.Utc); }
            catch { return DateTime.MinValue; }
        }

        public void ResetPollFlags()
        {
            foreach (Gruppe g in gruppen) g.Belegt = true;
        }

        public void ResetTimestamps()
        {
            lock (messzeiten) messzeiten.Clear();
        }

        /// <summary>Eine vollständige Abfrage aller belegten Steckplätze und Repeater; liefert die Dauer in ms.</summary>
        public long PollLoop()
        {
            if (!doPoll) return 0;
            var sw = Stopwatch.StartNew();
            byte st = ModbusAddress;
            // Each read counts for the receiver's communication watchdog, as TTR's own reads do.
            Func<int, int, ushort[]> Abfrage = (adr, anzahl) =>
            {
                ushort[] r = Lesen(adr, anzahl, st);
                ttr.SetLastModbusCommunicationTime(r != null);
                return r;
            };
            // Register 6 holds the time of day in 2-second steps; register 7 holds the date.
            ushort[] uhr = Abfrage(6, 2);
            if (uhr == null) return sw.ElapsedMilliseconds;
            DateTime jetzt = Datum(uhr[1]);
            // If the receiver date is invalid, the PC's UTC time is used instead.
            jetzt = jetzt == DateTime.MinValue ? DateTime.UtcNow : jetzt.AddSeconds(2 * uhr[0]);
            if (pollRunde++ % 20 == 0) ResetPollFlags();

            foreach (Gruppe g in gruppen)
            {
                if (!doPoll) break;
                if (!g.Belegt) continue;
                int anzahl = g.Anzahl;
                // For unknown modules, a count register tells how many slots are filled; it is
                // capped at the group size of 40.
                if (g.AnzahlRegister >= 0)
                {
                    ushort[] n = Abfrage(g.AnzahlRegister, 1);
                    if (n == null) continue;
                    anzahl = Math.Min(anzahl, n[0]);
                    if (anzahl == 0) { g.Belegt = false; continue; }
                }
                // One read for the whole group; Lesen splits it into blocks of 125 registers.
                ushort[] r = Abfrage(g.Basis, anzahl * g.Breite);
                if (r == null) continue;
                bool belegt = false;
                for (int i = 0; i < anzahl; i++)
                    belegt |= Steckplatz(g, r, i * g.Breite, jetzt);
                // A group with a count register stays active, because its count register decides
                // on the next round.
                g.Belegt = belegt || g.AnzahlRegister >= 0;
            }

            // doPoll is checked again so that a configuration transfer started during the loop
            // stops the repeater read too.
            ushort[] rep = doPoll ? Abfrage(1100, 70) : null;
            if (rep != null)
                for (int o = 0; o < 70; o += 10)
                {
                    uint sn = rep[o] + ((uint)rep[o + 1] << 16);
                    if (sn != 0)
                        RepeaterReceivedEvent?.Invoke(this, new Repeater_EventArgs("Repeater " + rep[o + 2], (byte)rep[o + 2], sn,
                            Datum(rep[o + 3]), rep[o + 4], rep[o + 5], rep[o + 6], rep[o + 7], rep[o + 8]));
                }
            return sw.ElapsedMilliseconds;
        }

        private bool Steckplatz(Gruppe g, ushort[] r, int o, DateTime jetzt)
        {
            // The serial number's low word is at +0 and its high word at +1; 0 marks an empty
            // slot.
            uint sn = r[o] + ((uint)r[o + 1] << 16);
            if (sn == 0) return false;
            Func<int, ushort> R = k => k < 0 ? (ushort)0 : r[o + k];
            Class_Modul.MODULTYP typ = Class_Modul.GetModulTyp(sn);
            bool vorzeichen = typ == Class_Modul.MODULTYP.TEMPERATURMODUL || typ == Class_Modul.MODULTYP.TEMPERATURLOGMODUL
                || typ == Class_Modul.MODULTYP.SENSORAKTORMODUL || typ == Class_Modul.MODULTYP.MIXEDSIGNALMODUL;
            // Temperature and mixed-signal module types carry signed values (int16, 1/100 °C); all
            // others are unsigned.
            Func<int, float> W = k => vorzeichen ? (short)R(k) : R(k);

            DateTime messzeit = jetzt.Date.AddSeconds(2 * R(g.Zeit));
            // A time more than one minute after the receiver's clock belongs to the day before.
            // Example: at 00:05, a register value of 43000 is 23:53:20, so the previous day is
            // used.
            if (messzeit > jetzt.AddMinutes(1)) messzeit = messzeit.AddDays(-1);
            bool neu;
            lock (messzeiten)
            {
                // A reading is new when the serial is unknown or its measurement time changed
                // since the last poll.
                neu = !messzeiten.TryGetValue(sn, out DateTime alt) || alt != messzeit;
                messzeiten[sn] = messzeit;
            }
            MesswertReceivedEvent?.Invoke(this, new Messwert_EventArgs(g.Name, sn, g.Start < 0 ? DateTime.MinValue : Datum(R(g.Start)),
                g.Typ < 0 ? (ushort)(sn >> 28) : R(g.Typ), R(g.Sig), R(g.Ue), (byte)R(g.Batt), neu, messzeit,
                W(g.Mw1), W(g.Mw2), R(g.Zw1), R(g.Zw2), R(g.Dig)));
            return true;
        }

        #endregion
    }
}
