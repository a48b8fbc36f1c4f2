// Treiber des USB-Konfigurators ("TTP"): serielle Schnittstelle (USB-CDC, 38400 8N1), Textprotokoll.
//
// PC -> TTP: eine Zeile, abgeschlossen mit "\r". TTP -> PC: Zeilen, abgeschlossen mit "\r\n".
// Jede Anfrage wird mit genau einer Zeile beantwortet, die mit demselben Befehlswort beginnt;
// "<WORT> ERR" heißt Fehler bzw. kein Modul hat geantwortet. Zahlen dezimal, Felder mit ',' getrennt.
//   VER                                  -> VER <TTP-Firmware>,<Funk-Firmware>
//   NVR <n>                              -> NVR <n>,<wert>          (eigene NV-Zellen des TTP; NV1 = Funkkanal)
//   NVW <n>,<wert>                       -> NVW <n>,<wert>
//   LED <LEDSTATE>,<dauer ms>            -> LED OK
//   BEEP                                 -> BEEP OK
//   BLED <LEDSTATE>                      -> BLED OK                 (an alle Module/Klammern)
//   BBEEP <dauer>,<anzahl>               -> BBEEP OK                (an alle Module/Klammern)
//   SEND <sn>,<KANAL>,<binär 0/1>,<PTYPE>,<wp>,<bp>[,<daten hex>]
//                                        -> SEND <sn des antwortenden Moduls>[,<w1>,<w2>,...]
//        Modulbefehl wie im Befehlsfach 5000..5002 des Empfängers. sn 0 = das Modul, das antwortet
//        (Induktivschnittstelle). Antwortworte: ecNVR (wp = Objekt, bp = NV-Index) -> w1 = Wert;
//        ecNVR mit bp >= 128 (wp = erster Block, bp - 128 = Blockzahl, 0 = alle) -> keine Worte,
//        die Blöcke folgen als eRDLOG-Telegramme; ecNVW (wp = Wert, bp = NV-Index) -> w1 = gespeicherter
//        Wert; ecOPR (wp = Minuten, bp = Modus) -> keine; ecVER -> w1 = Haupt<<8|Neben, w2 = 0 wenn das
//        Modul loggt; eAUX1 wp = 20000 -> w1 = Parameter bp, sonst wird Parameter bp = wp gesetzt;
//        eDATA -> w1 = Messwert, w2 = Versorgung in 20-mV-Schritten; ecFUINI/ecFUBL (TCB-Download)
//        -> keine, ecFUBL trägt 128 Datenbytes hex.
//   RTCW <sn>,<KANAL>,<binär>,<datum>,<zeit> -> RTCW <sn>          (Modul-Uhr, UTC)
//   RTCR <sn>,<KANAL>,<binär>            -> RTCR <sn>,<datum>,<zeit>
//        datum = Tag + Monat*32 + (Jahr-2000)*512, zeit = Sekunden des Tages / 2 (wie Register 6/7 des TTR)
// Unaufgefordert: TEL <signal>,<hintergrund>,<telegramm hex>   (Funktelegramm; Byte 0 = PTYPE,
//   Aufbau wie Form_LogIt.ParseProtokol; ecFUBL/ecFUINI-Telegramme eines Moduls: [1..4] sn, [5..6]
//   angeforderter Block = Blockanforderung beim TCB-Download).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public class Class_TTP
    {
        public enum TTX_DATA : int
        {
            NULL = 0, e_DT_TYP = 1, eDT_TMP1 = 2, eDT_TMP2 = 3, eDT_CNT1 = 4, eDT_CNT2 = 5,
            eDT_AUX1 = 6, eDT_AUX2 = 7, eDT_AUX3 = 8, eDT_AUX4 = 9, eDT_AUX5 = 10,
            eDT_DIG1 = 11, eDT_DIG2 = 12, eDT_DIO1 = 13, eDT_ANL1 = 14,
            eDT_SAK1 = 17, SAM1 = 17, SAM2 = 18,
            tcc00 = 100, TCB_TEMPLATE_1 = 200, PROFILLOG = 300, PROFILLOGMAX = 399
        }

        /// <summary>
        /// Each KANAL member is sent as its position number in SEND, RTCW and RTCR lines
        /// (INDUKTIVSCHNITTSTELLE 0 to FUNK 3), so reordering the members changes what goes over
        /// the line.
        /// </summary>
        public enum KANAL { INDUKTIVSCHNITTSTELLE, TRANSCEIVER, FUNKVERBINDUNG, FUNK }

        /// <summary>
        /// Each PTYPE member is sent as its position number in SEND and compared with byte 0 of
        /// received telegrams (for example ecNVR is 7, ecFUINI 11, ecFUBL 12), so inserting or
        /// reordering members changes the protocol values.
        /// </summary>
        public enum PTYPE
        {
            eDATA, eCONT, eINF, eBUTTON, eAUX1, eAUX2, eRDLOG, ecNVR, ecNVW, ecOPR, ecVER, ecFUINI, ecFUBL,
            MEM_READ_LD, MEM_READ_LD_BLOCK, ReadArchivSpan, ReadArchivBlocks
        }

        /// <summary>
        /// Each LEDSTATE member is sent as its integer in LED and BLED lines, so the member order
        /// is part of the protocol.
        /// </summary>
        public enum LEDSTATE
        {
            invalid, RED, GREEN, ORANGE, LED_GREEN_RED_ORANGE, LED_RED_GREENBLINK, LED_ORANGE_GREENBLINK,
            tLEDredFlashsingle, tLEDgreenFlashsingle, LEDAus_siehe_SETGREEN, Klammern_an_alle_gruen, Alle_Klammern_aus
        }

        /// <summary>
        /// Raised on the reader thread for each TEL line, after any TCB block request it carries
        /// has been recorded; handlers that touch controls must marshal to the UI thread
        /// themselves.
        /// </summary>
        public event MessageReceivedEventHandler MessageReceived;
        /// <summary>Der Port ist ausgefallen (Konfigurator ausgesteckt); TTP_Listener behandelt das wie ein Entfernen.</summary>
        public event EventHandler PortAusgefallen;

        /// <summary>
        /// Null while closed, and assigned only after Open succeeded, so IsPortOpen and Anfrage see
        /// either an opened port or none.
        /// </summary>
        private SerialPort port;
        private string portName = "";
        /// <summary>
        /// Set by PortClose before the port is closed, so the reader thread can tell a deliberate
        /// close from an unplugged device when its read throws.
        /// </summary>
        private bool schliessen;
        /// <summary>
        /// Held for a whole request in Anfrage, so only one command waits at a time and each answer
        /// line is matched to the command that sent it.
        /// </summary>
        private readonly object sendeLock = new object();
        /// <summary>
        /// Answer lines queued by the reader thread and taken by Anfrage; TEL lines never enter
        /// this queue.
        /// </summary>
        private readonly BlockingCollection<string> antworten = new BlockingCollection<string>();
        /// <summary>
        /// Latest TCB block request per module serial, with the block number and whether it came
        /// from ecFUINI; a newer request for the same serial overwrites an unread one. Telegramm
        /// and GetRequestedTcbBlock lock on this dictionary and use it for Monitor pulses.
        /// </summary>
        private readonly Dictionary<uint, KeyValuePair<ushort, bool>> tcbAnforderungen = new Dictionary<uint, KeyValuePair<ushort, bool>>();

        public string PortName { get { return portName; } }

        public bool IsPortOpen { get { return port != null && port.IsOpen; } }

        private static SerialPort NeuerPort(string name)
        {
            // Reads are done by polling ReadExisting, so the 500 ms timeouts mainly bound a Write
            // that cannot complete.
            return new SerialPort(name, 38400, Parity.None, 8, StopBits.One) { ReadTimeout = 500, WriteTimeout = 500, Encoding = Encoding.ASCII };
        }

        /// <summary>
        /// Closes any earlier port first, opens the new one, starts a reader thread for it, and
        /// then requires a VER answer within one second; without an answer the port is closed again
        /// and false is returned. portName is taken over even when opening fails.
        /// </summary>
        public bool PortOpen(string portName)
        {
            PortClose();
            this.portName = portName;
            try
            {
                var sp = NeuerPort(portName);
                sp.Open();
                // Cleared before the reader thread starts, so a failure of the new port is
                // reported rather than taken as a deliberate close.
                schliessen = false;
                port = sp;
                // The reader gets the SerialPort object itself, so it keeps working on this port
                // even after the field points to another one; a background thread does not keep
                // the process alive.
                new Thread(Lesen) { IsBackground = true, Name = "TTP " + portName }.Start(sp);
            }
            catch (Exception ex)
            {
                Global.Debug(language.Class_TTP_COM_Port_Fehler + " " + portName + ": " + ex.Message, Global.DebugRegion.None);
                port = null;
                return false;
            }
            // A port that opens but gives no VER answer is not taken as a configurator.
            if (Anfrage("VER", 1) != null)
                return true;
            PortClose();
            return false;
        }

        public void PortClose()
        {
            // Clearing the field before closing makes Anfrage refuse new requests and lets the
            // reader see that its port is no longer current.
            var sp = port;
            port = null;
            schliessen = true;
            // Closing makes the reader loop end or throw; the schliessen flag set above makes it
            // leave quietly.
            try { sp?.Close(); }
            catch (Exception ex) { Global.Debug(ex, Global.DebugRegion.None); }
        }

        /// <summary>Ohne Port: ob der offene Konfigurator antwortet; sonst wird der Port kurz geöffnet und VER gefragt.</summary>
        public bool IsPresent(string port = null)
        {
            // With no name, or the name of the port already held open, the open port is asked
            // through Anfrage instead of opening the device a second time.
            if (port == null || (IsPortOpen && string.Compare(port, portName, true) == 0))
                return IsPortOpen && Anfrage("VER", 1) != null;
            try
            {
                using (var sp = NeuerPort(port))
                {
                    sp.Open();
                    // Discards pending bytes so an earlier answer is not taken as the reply to
                    // this VER.
                    sp.DiscardInBuffer();
                    sp.Write("VER\r");
                    // Unasked telegram lines (TEL ...) may come before the answer.
                    string text = "", antwort = null;
                    // Polls every 20 ms for up to one second. Only a line that ends in "\r" is
                    // accepted, so a partly received answer is not used; for example "VER
                    // 1.2,3.4\r\n" yields "VER 1.2,3.4\r".
                    for (var ende = DateTime.Now.AddMilliseconds(1000); DateTime.Now < ende && antwort == null; Thread.Sleep(20))
                    {
                        text += sp.ReadExisting();
                        antwort = text.Split('\n').FirstOrDefault(z => z.StartsWith("VER") && z.EndsWith("\r"));
                    }
                    // A timeout and "VER ERR" both give false.
                    return antwort != null && !antwort.StartsWith("VER ERR");
                }
            }
            catch (Exception ex)
            {
                Global.Debug("TTP::IsPresent(" + port + "): " + ex.Message, Global.DebugRegion.None);
                return false;
            }
        }

        /// <summary>
        /// Reader loop: polls every 10 ms, splits the text into lines, sends TEL lines to Telegramm
        /// and queues all other non-empty lines as answers. It ends when the port closes. A read
        /// error raises PortAusgefallen only if the port was neither closed on purpose nor
        /// replaced.
        /// </summary>
        private void Lesen(object o)
        {
            var sp = (SerialPort)o;
            var puffer = new StringBuilder();
            try
            {
                while (sp.IsOpen)
                {
                    if (sp.BytesToRead == 0) { Thread.Sleep(10); continue; }
                    puffer.Append(sp.ReadExisting());
                    int i;
                    // Each '\n' ends a line; a partial line stays in the buffer for the next read.
                    // Trim removes the "\r" and any spaces.
                    while ((i = puffer.ToString().IndexOf('\n')) >= 0)
                    {
                        string zeile = puffer.ToString(0, i).Trim('\r', ' ');
                        puffer.Remove(0, i + 1);
                        if (zeile.StartsWith("TEL "))
                            Telegramm(zeile.Substring(4));
                        else if (zeile != "")
                            antworten.Add(zeile);
                    }
                }
            }
            catch (Exception ex)
            {
                // Closed on purpose, or a newer port has taken over: no failure is reported for
                // this one.
                if (schliessen || port != sp) return;
                Global.Debug(language.Class_TTP_ausgesteckt + " (" + portName + "): " + ex.Message, Global.DebugRegion.None);
                // PortClose and the event both run on this reader thread.
                PortClose();
                PortAusgefallen?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The text has the form "&lt;signal&gt;,&lt;hintergrund&gt;,&lt;hex&gt;". If a field fails
        /// to parse, the telegram is only logged and MessageReceived is not raised.
        /// </summary>
        private void Telegramm(string text)
        {
            try
            {
                string[] f = text.Split(',');
                byte[] daten = Hex2Bytes(f[2]);
                // Seven bytes hold PTYPE, the serial in bytes 1 to 4 and the block number in bytes
                // 5 and 6.
                if (daten.Length >= 7 && (daten[0] == (byte)PTYPE.ecFUBL || daten[0] == (byte)PTYPE.ecFUINI))
                    lock (tcbAnforderungen)
                    {
                        tcbAnforderungen[Global.UInt32(daten, 1)] = new KeyValuePair<ushort, bool>(Global.Uint16(daten, 5), daten[0] == (byte)PTYPE.ecFUINI);
                        // Wakes any GetRequestedTcbBlock call waiting for a request.
                        Monitor.PulseAll(tcbAnforderungen);
                    }
                MessageReceived?.Invoke(this, new MessageReceived_EventArgs(daten, byte.Parse(f[0]), byte.Parse(f[1])));
            }
            catch (Exception ex)
            {
                Global.Debug("TTP telegram '" + text + "': " + ex.Message, Global.DebugRegion.None);
            }
        }

        /// <summary>
        /// Spaces are removed, then every two hex digits become one byte; for example "0A 1F" gives
        /// {0x0A, 0x1F}. An odd last digit is ignored, and a non-hex character throws
        /// FormatException.
        /// </summary>
        internal static byte[] Hex2Bytes(string hex)
        {
            hex = hex.Replace(" ", "");
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
        }

        /// <summary>Sendet eine Befehlszeile und liefert den Rest der Antwortzeile nach dem Befehlswort, null bei Fehler.</summary>
        private string Anfrage(string befehl, double timeoutSekunden = 1)
        {
            // The port is read once into a local, so a concurrent PortClose cannot swap it during
            // this call.
            var sp = port;
            if (sp == null || !sp.IsOpen) return null;
            lock (sendeLock)
            {
                // Drops answers left over from earlier requests that timed out, so they are not
                // matched to this one.
                while (antworten.TryTake(out string alt)) { }
                try { sp.Write(befehl + "\r"); }
                catch (Exception ex)
                {
                    Global.Debug("TTP " + befehl + ": " + ex.Message, Global.DebugRegion.None);
                    return null;
                }
                // The command word is the text before the first space, for example "NVR" for "NVR
                // 1"; lines with another word are skipped until the deadline.
                string wort = befehl.Split(' ')[0];
                DateTime ende = DateTime.Now.AddSeconds(timeoutSekunden);
                while (true)
                {
                    // The remaining time is recomputed on each pass, so skipped lines do not
                    // extend the total wait.
                    int rest = (int)(ende - DateTime.Now).TotalMilliseconds;
                    if (rest <= 0 || !antworten.TryTake(out string antwort, rest))
                        return null;
                    if (antwort == wort || antwort.StartsWith(wort + " "))
                    {
                        // For the word "NVR", the line "NVR 1,42" gives "1,42", "NVR ERR" gives
                        // null and a bare "NVR" gives "".
                        antwort = antwort.Substring(wort.Length).Trim();
                        return antwort == "ERR" ? null : antwort;
                    }
                }
            }
        }

        /// <summary>Modulbefehl (SEND); liefert die Antwortworte oder null. serial wird auf das antwortende Modul gesetzt.</summary>
        private ushort[] Befehl(ref uint serial, PTYPE ptype, ushort wp, int bp, KANAL kanal, bool binaryMode, double timeout = 2, byte[] daten = null)
        {
            // For example serial 12345, FUNK, binary mode, ecNVR, wp 0 and bp 5 give "SEND
            // 12345,3,1,7,0,5".
            string befehl = "SEND " + serial + "," + (int)kanal + "," + (binaryMode ? 1 : 0) + "," + (int)ptype + "," + wp + "," + bp;
            if (daten != null)
                befehl += "," + BitConverter.ToString(daten).Replace("-", "");
            string a = Anfrage(befehl, timeout);
            if (a == null) return null;
            try
            {
                // RemoveEmptyEntries keeps a trailing comma from producing an empty word, which
                // would fail to parse.
                string[] f = a.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                uint antwortSn = uint.Parse(f[0]);
                // When a specific serial is given, an answer from another module counts as failure
                // and serial stays unchanged; with 0, the serial of the module that answered is
                // taken over.
                if (serial != 0 && antwortSn != serial) return null;
                serial = antwortSn;
                // Each word must fit a ushort; a word that does not parse makes the whole answer
                // count as failure.
                return f.Skip(1).Select(ushort.Parse).ToArray();
            }
            catch (Exception ex)
            {
                Global.Debug("TTP " + befehl + " -> " + a + ": " + ex.Message, Global.DebugRegion.None);
                return null;
            }
        }

        public bool ReadFirmwareVersionTTP(out string version)
        {
            string a = Anfrage("VER");
            // The part before the first comma is the TTP firmware; the radio firmware follows it.
            version = a == null ? "" : a.Split(',')[0];
            return a != null;
        }

        public string GetRadioFirmwareRevision()
        {
            string a = Anfrage("VER");
            return a != null && a.Contains(",") ? a.Substring(a.IndexOf(',') + 1) : language.Unknown_TTP_RadioVersion;
        }

        public bool SetChannelRF(int kanal)
        {
            // Succeeds only when the echo is exactly "1,<kanal>"; for example kanal 5 expects
            // "1,5".
            return Anfrage("NVW 1," + kanal) == "1," + kanal;
        }

        public void GetChannelRF()
        {
            string a = Anfrage("NVR 1");
            Global.Debug("TTP " + portName + " Funkkanal: " + (a == null ? "?" : a.Substring(a.IndexOf(',') + 1)), Global.DebugRegion.None);
        }

        public void SetLED(LEDSTATE state, ushort dauerMs)
        {
            // The answer is not checked; the timeout is half a second.
            Anfrage("LED " + (int)state + "," + dauerMs, 0.5);
        }

        public void SetBeep()
        {
            Anfrage("BEEP", 0.5);
        }

        public void BroadcastSetLED(LEDSTATE state)
        {
            Anfrage("BLED " + (int)state, 0.5);
        }

        public void BroadcastSetBeep(int dauer, int anzahl)
        {
            Anfrage("BBEEP " + dauer + "," + anzahl, 0.5);
        }

        /// <summary>Rückmeldung am Konfigurator: grün mit Ton bei Erfolg, sonst rot.</summary>
        public void SignalState(bool state)
        {
            // The LED stays on for 15000 ms, and the tone is given on success only.
            SetLED(state ? LEDSTATE.GREEN : LEDSTATE.RED, 15000);
            if (state) SetBeep();
        }

        public bool SendMessage(uint serial, PTYPE ptype, ref ushort wp, byte bp, KANAL kanal, double timeout = 2)
        {
            // Always sent in binary mode. Only the first answer word is written back into wp; with
            // no words, wp keeps its value.
            ushort[] w = Befehl(ref serial, ptype, wp, bp, kanal, true, timeout);
            if (w == null) return false;
            if (w.Length > 0) wp = w[0];
            return true;
        }

        public bool SendMessage(uint serial, PTYPE ptype, ushort wp, byte bp, KANAL kanal, double timeout = 2)
        {
            return SendMessage(serial, ptype, ref wp, bp, kanal, timeout);
        }

        public bool ReadNV(ushort objekt, byte index, out ushort value, ref uint serial, KANAL kanal, bool binaryMode)
        {
            ushort[] w = Befehl(ref serial, PTYPE.ecNVR, objekt, index, kanal, binaryMode);
            // Success needs at least one answer word, so a block read with bp of 128 or more,
            // which answers with no words, returns false here.
            value = w != null && w.Length > 0 ? w[0] : (ushort)0;
            return w != null && w.Length > 0;
        }

        /// <summary>Schreibt NV index; mit pruefen wird der Wert zurückgelesen und verglichen.</summary>
        public bool WriteNV(ushort value, byte index, ref uint serial, KANAL kanal, bool binaryMode, bool pruefen = false)
        {
            ushort[] w = Befehl(ref serial, PTYPE.ecNVW, value, index, kanal, binaryMode);
            // An answer without words counts as success; an echoed word that differs from value
            // counts as failure.
            if (w == null || (w.Length > 0 && w[0] != value)) return false;
            // The read-back uses the serial that answered the write, so with serial 0 it goes to
            // the same module.
            return !pruefen || (ReadNV(0, index, out ushort gelesen, ref serial, kanal, binaryMode) && gelesen == value);
        }

        /// <summary>Schreibt NV index; value erhält den vom Modul gemeldeten Wert.</summary>
        public bool WriteNV(ref ushort value, byte index, ref uint serial, KANAL kanal, bool binaryMode, int timeout)
        {
            ushort[] w = Befehl(ref serial, PTYPE.ecNVW, value, index, kanal, binaryMode, timeout);
            if (w == null) return false;
            if (w.Length > 0) value = w[0];
            return true;
        }

        public bool SetOPRMode(ushort minuten, byte modus, ref uint serial, KANAL kanal, bool binaryMode)
        {
            return Befehl(ref serial, PTYPE.ecOPR, minuten, modus, kanal, binaryMode) != null;
        }

        public bool ReadFirmwareVersionModul(ref uint serial, out string version, out bool logging, KANAL kanal, bool binaryMode, int versuche = 1, int pauseMs = 0)
        {
            version = "unknown";
            logging = false;
            // Makes at least one attempt even when versuche is zero or negative; the pause applies
            // only between attempts.
            for (int i = 0; i < Math.Max(1, versuche); i++)
            {
                if (i > 0 && pauseMs > 0) Thread.Sleep(pauseMs);
                ushort[] w = Befehl(ref serial, PTYPE.ecVER, 0, 0, kanal, binaryMode);
                if (w == null || w.Length == 0) continue;
                // The high byte is the major and the low byte the minor number; for example 0x0203
                // gives "2.3".
                version = (w[0] >> 8) + "." + (w[0] & 255);
                // Logging is reported only when a second word is present and is 0.
                logging = w.Length > 1 && w[1] == 0;
                return true;
            }
            return false;
        }

        public bool EAux1ReadParameter(byte code, out ushort value, ref uint serial, KANAL kanal)
        {
            // wp 20000 selects reading parameter code; any other wp would set the parameter to
            // that value.
            ushort[] w = Befehl(ref serial, PTYPE.eAUX1, 20000, code, kanal, true);
            value = w != null && w.Length > 0 ? w[0] : (ushort)0;
            return w != null && w.Length > 0;
        }

        /// <summary>Prüft, ob der Konfigurator induktiv auf dem Modul sitzt (das antwortende Modul hat dessen Seriennummer).</summary>
        public bool ConfiguratorIsPlacedOnNode(Class_Modul modul, bool showMessage)
        {
            uint serial = 0;
            // Serial 0 addresses whichever module sits under the inductive interface. The read of
            // object 0, index 0 serves only to learn that module's serial, which must equal the
            // module's own.
            bool ok = ReadNV(0, 0, out ushort dummy, ref serial, KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode) && serial == modul.Seriennummer;
            if (!ok && showMessage)
                MessageBox.Show(language.Form_LogIt_Configurator_Platziert, language.Form_LogIt_Kommunikationsfehler, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return ok;
        }

        /// <summary>Fordert so lange zum Aufsetzen auf das Modul auf, bis es antwortet oder der Benutzer abbricht.</summary>
        public bool SetConfiguratorOnModule(Class_Modul modul)
        {
            // Probes again after each confirmation and stops only when the module answers or the
            // user declines.
            while (!ConfiguratorIsPlacedOnNode(modul, false))
                if (!Form_Press_GO.GetGo(language.Form_LogIt_Configurator_Platziert))
                    return false;
            return true;
        }

        /// <summary>Batteriespannung in V, negativ wenn das Modul nicht antwortet.</summary>
        public double GetBatt(Class_Modul modul)
        {
            // Up to three attempts, each starting from the module's own serial.
            for (int i = 0; i < 3; i++)
            {
                uint serial = modul.Seriennummer;
                ushort[] w = Befehl(ref serial, PTYPE.eDATA, 0, 0, KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode);
                // The second word counts 20 mV steps; for example 150 gives 3.0 V.
                if (w != null && w.Length > 1) return w[1] * 0.02;
            }
            return -1;
        }

        public bool SetRTC(KANAL kanal, bool binaryMode, uint serial, bool pruefen)
        {
            DateTime t = DateTime.UtcNow;
            // The date is packed as day plus month times 32 plus (year minus 2000) times 512, so
            // 15 March 2024 gives 12399. The time is seconds of the UTC day divided by two, so
            // 12:00:00 gives 21600 and an odd second is dropped.
            string a = Anfrage("RTCW " + serial + "," + (int)kanal + "," + (binaryMode ? 1 : 0) + "," + (t.Day + t.Month * 32 + (t.Year - 2000) * 512) + "," + (int)(t.TimeOfDay.TotalSeconds / 2), 2);
            // The answer must be exactly the addressed serial; serial 0 accepts any module that
            // answers.
            if (a == null || (serial != 0 && a != serial.ToString())) return false;
            // The read-back clock must lie within 5 seconds of the current UTC time.
            return !pruefen || (GetRTC(out DateTime gelesen, kanal, binaryMode, serial) && Math.Abs((gelesen - DateTime.UtcNow).TotalSeconds) <= 5);
        }

        public bool GetRTC(out DateTime zeit, KANAL kanal, bool binaryMode, uint serial)
        {
            zeit = DateTime.MinValue;
            string a = Anfrage("RTCR " + serial + "," + (int)kanal + "," + (binaryMode ? 1 : 0), 2);
            if (a == null) return false;
            try
            {
                int[] f = a.Split(',').Select(int.Parse).ToArray();
                if (serial != 0 && (uint)f[0] != serial) return false;
                // Reverses the packing: 12399 gives year 24, month bits 5 to 8 gives 3 and the low
                // five bits give 15, so 2024-03-15. An invalid date throws and yields false.
                zeit = new DateTime(2000 + (f[1] >> 9), (f[1] >> 5) & 15, f[1] & 31, 0, 0, 0, DateTimeKind.Utc).AddSeconds(2 * f[2]);
                return true;
            }
            catch (Exception ex)
            {
                Global.Debug("TTP RTCR -> " + a + ": " + ex.Message, Global.DebugRegion.None);
                return false;
            }
        }

        /// <summary>
        /// Liefert die nächste Blockanforderung des Moduls beim TCB-Download (wartet bis 100 ms darauf).
        /// Seriennummer 0 verwirft alle noch anstehenden Anforderungen.
        /// </summary>
        public bool GetRequestedTcbBlock(uint serial, out ushort blockNr, out bool downloadStart)
        {
            // Waits at most once, for up to 100 ms. A pulse for another serial ends the wait
            // early, and false follows if this serial still has no entry. A request is removed
            // when read, so each one is delivered once.
            blockNr = 0;
            downloadStart = false;
            lock (tcbAnforderungen)
            {
                if (serial == 0)
                {
                    tcbAnforderungen.Clear();
                    return false;
                }
                if (!tcbAnforderungen.ContainsKey(serial))
                    Monitor.Wait(tcbAnforderungen, 100);
                if (!tcbAnforderungen.TryGetValue(serial, out var anforderung)) return false;
                tcbAnforderungen.Remove(serial);
                blockNr = anforderung.Key;
                downloadStart = anforderung.Value;
                return true;
            }
        }

        public void BinarySendCommand(PTYPE ptype, uint serial, ushort wordPar, int bytePar, KANAL kanal)
        {
            // Failure is only logged; the caller gets no result.
            if (Befehl(ref serial, ptype, wordPar, bytePar, kanal, true) == null)
                Global.Debug("TTP " + ptype + " @" + serial + " failed", Global.DebugRegion.None);
        }

        public void BinarySendCommandPutblock(PTYPE ptype, uint serial, ushort blockNr, int bytePar, byte[] daten, KANAL kanal, bool binaryMode, int timeout)
        {
            // The block number travels in wp and the data bytes as the hex field of SEND.
            if (Befehl(ref serial, ptype, blockNr, bytePar, kanal, binaryMode, timeout, daten) == null)
                Global.Debug("TTP " + ptype + " block " + blockNr + " @" + serial + " failed", Global.DebugRegion.None);
        }
    }
}
