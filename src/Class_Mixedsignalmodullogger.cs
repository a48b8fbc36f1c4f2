/*
 * Decodes a mixed-signal module's logger memory into measurement values, from a raw ring buffer of
 * 16-bit words or from CSV rows, and writes them to a measurement recordset through AddMesswert.
 * The buffer paths use FindTimestamp to locate a timestamp header. They derive the channel list
 * and log interval from its configuration word via GetChannelConfig, then read the following data
 * words in that channel order, moving the time forward by one interval per complete row. A second
 * buffer variant walks the memory the same way but renders it as semicolon-separated text instead
 * of storing it. The CSV variant reads timestamp, configuration, battery and value fields as a
 * small state machine and remembers which row times it has already handled. Static fields thin out
 * repeated debug messages, and after an import each affected channel's ReduktionsIntervall is
 * raised to cover the longest interval seen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ADODB;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// All decoding is done by static members; the instance only supplies FirstTimestamp to the
    /// base logger for its module.
    /// </summary>
    public class Class_Mixedsignalmodullogger : Class_Logger
    {
        /// <summary>
        /// Minutes per log interval, indexed by the top three bits (13..15) of a configuration
        /// word; code 3 gives 10 minutes and code 7 gives 120.
        /// </summary>
        public static readonly byte[] LogIntervall = { 1, 2, 5, 10, 15, 30, 60, 120 };

        /// <summary>
        /// Shared by all instances and by the DateTime variant of FindTimestamp: the time of the
        /// last invalid header date and how many invalid dates followed each other within 10 s.
        /// Both are used only to thin out debug output.
        /// </summary>
        private static DateTime FindTimestampExpeptionTime = DateTime.MinValue;
        private static uint FindTimestampExpeptionCount = 0;

        /// <summary>
        /// Works for any ushort, because &gt;&gt; 13 always yields 0..7; for example 0x6000
        /// &gt;&gt; 13 = 3 gives 10 minutes.
        /// </summary>
        public static byte LogIntervallMinuten(ushort Logkonfiguration)
        { return LogIntervall[Logkonfiguration >> 13]; }
        /// <summary>
        /// Reverse lookup of LogIntervall that returns the index of the matching entry, so 30
        /// minutes gives code 5; minutes that are not in the table fall back to code 4, which is 15
        /// minutes.
        /// </summary>
        public static byte LogIntervallCode(byte LogIntervallMinuten)
        { byte inx = 0; foreach (byte lki in Class_Mixedsignalmodullogger.LogIntervall) { if (lki == LogIntervallMinuten) { return inx; } inx++; } return 4; }

        public Class_Mixedsignalmodullogger(Class_Modul Modul) : base(Modul) { }

        /// <summary>
        /// Searches from the base class's analysis start up to the write pointer Speicherzeiger.
        /// DateTime.MaxValue means there is nothing to analyse or no header with a valid date, so
        /// it sorts after any real time. The channel and interval outputs are discarded.
        /// </summary>
        public override DateTime FirstTimestamp(ReadLogData logData)
        {
            List<Class_RealerMesskanal> unusedVarBeschreibeMessdaten = new List<Class_RealerMesskanal>();
            int start = FirstTimestampAnalyseStart(logData);
            if (start == logData.Speicherzeiger) { return DateTime.MaxValue; }
            DateTime timestamp;
            List<Class_RealerMesskanal> unusedVarLogConfig;
            int unusedVarLogIntervall;
            if (FindTimestamp(logData, start, logData.Speicherzeiger, out timestamp, out unusedVarLogConfig, out unusedVarLogIntervall, ref unusedVarBeschreibeMessdaten) != -1) { return timestamp; }

            return DateTime.MaxValue;
        }

        /// <summary>
        /// Walks the ring buffer from Start, wrapping by LogdatenSpeicherWords, until it reaches
        /// Stopp, and returns the index of the first header. A header is four words with bit 0 set,
        /// the first of them not 0xFFFF, followed by a word with bit 0 clear. On success it writes
        /// the time as "dd.MM.yyyy HH:mm" text without checking that the fields form a real date.
        /// It also sets LogConfig and LogIntervall from the fourth word and refills Kanalliste. On
        /// failure it returns -1 with "" text, an empty list and LogIntervall 0.
        /// </summary>
        internal static int FindTimestamp(ReadLogData logData, int Start, int Stopp, out string Timestamp, out List<Class_RealerMesskanal> LogConfig, out int LogIntervall, ref List<Class_RealerMesskanal> Kanalliste)
        {
            int inx;
            ushort[] share = new ushort[4];
            LogIntervall = 0;
            // When Start equals Stopp the caller wants a full lap, so Stopp is moved one word
            // back. For Start 0, C#'s % keeps the sign and gives -1, which the next line maps to
            // the fixed index 65407.
            if (Stopp == Start) { Stopp = (Stopp - 1) % LogdatenSpeicherWords; }
            if (Stopp == -1) { Stopp = 65407; }
            // A negative Start ends the loop at once, so the method returns -1.
            for (inx = Start; (inx >= 0) && (inx != Stopp); inx = (inx + 1) % LogdatenSpeicherWords)
            {
                // Bit 0 separates header words (set) from data words (clear), so a data word
                // directly after four set bits marks where the header ends.
                if ((logData.Buffer[inx] != 0xFFFF) && ((logData.Buffer[inx] & 0x0001) == 0x0001) && ((logData.Buffer[inx + 1] & 0x0001) == 0x0001) && ((logData.Buffer[inx + 2] & 0x0001) == 0x0001) && ((logData.Buffer[inx + 3] & 0x0001) == 0x0001) && ((logData.Buffer[inx + 4] & 0x0001) == 0x0000))
                {
                    Array.Copy(logData.Buffer, inx, share, 0, share.Length);
                    // Bits 12, 13 and 14 of the first word say whether bit 0 of words 1, 2 and 3
                    // is payload. When a flag is clear, that bit was only the marker and is
                    // zeroed.
                    if ((share[0] & 0x1000) == 0) { share[1] &= 0xFFFE; }
                    if ((share[0] & 0x2000) == 0) { share[2] &= 0xFFFE; }
                    if ((share[0] & 0x4000) == 0) { share[3] &= 0xFFFE; }
                    // The first word then keeps 11 bits of minutes since midnight: a raw value of
                    // 1501 becomes 750, which gives 12:30 below.
                    share[0] = (ushort)((share[0] >> 1) & 0x7FF);

                    byte hour, minute, day, month;
                    ushort year;
                    // The date word holds the year offset from 2000 in bits 9..15, the month in
                    // bits 5..8 and the day in bits 0..4. For example, low bits 233 split into
                    // month 233 >> 5 = 7 and day 233 & 31 = 9.
                    ushort date = share[2];
                    year = (ushort)((date >> 9) + 2000);
                    ushort monthday = (ushort)(date & 0x01FF);
                    month = (byte)(monthday >> 5);
                    day = (byte)(monthday & 0x001F);
                    // Because 11 bits allow up to 2047 minutes, the hour can reach 34, and this
                    // text variant does not reject it.
                    hour = (byte)(share[0] / 60);
                    minute = (byte)(share[0] % 60);
                    Timestamp = day.ToString("00") + "." + month.ToString("00") + "." + year.ToString("0000") + " " + hour.ToString("00") + ":" + minute.ToString("00");

                    // The configuration comes from payload word 3: its low bits select the
                    // channels, and its top three bits select the interval.
                    LogConfig = Class_Mixedsignalmodullogger.GetChannelConfig(share[3], logData.Modul);
                    LogIntervall = Class_Mixedsignalmodullogger.LogIntervall[share[3] >> 13];
                    // Kanalliste is replaced, not extended, so after each successful scan it holds
                    // only the distinct, module-bound channels of the header just found.
                    Kanalliste.Clear();
                    foreach (Class_RealerMesskanal channel in LogConfig) { if (!Kanalliste.Contains(channel) && (channel.Modul != null)) { Kanalliste.Add(channel); } }

                    return inx;
                }
            }
            Timestamp = "";
            LogConfig = new List<Class_RealerMesskanal>();
            return -1;
        }
        /// <summary>
        /// Uses the same scan and decoding as the text variant, but builds a DateTime. A header
        /// whose fields are no valid date and time (month 0, day 31 in a 30-day month, hour above
        /// 23) is skipped, and the search goes on from the next word. On failure the time is
        /// DateTime.MinValue.
        /// </summary>
        internal static int FindTimestamp(ReadLogData logData, int Start, int Stopp, out DateTime Timestamp, out List<Class_RealerMesskanal> LogConfig, out int LogIntervall, ref List<Class_RealerMesskanal> Kanalliste)
        {
            int inx;
            ushort[] share = new ushort[4];
            LogIntervall = 0;
            if (Stopp == Start) { Stopp = (Stopp - 1) % LogdatenSpeicherWords; }
            if (Stopp == -1) { Stopp = 65407; }
            for (inx = Start; (inx >= 0) && (inx != Stopp); inx = (inx + 1) % LogdatenSpeicherWords)
            {
                if ((logData.Buffer[inx] != 0xFFFF) && ((logData.Buffer[inx] & 0x0001) == 0x0001) && ((logData.Buffer[inx + 1] & 0x0001) == 0x0001) && ((logData.Buffer[inx + 2] & 0x0001) == 0x0001) && ((logData.Buffer[inx + 3] & 0x0001) == 0x0001) && ((logData.Buffer[inx + 4] & 0x0001) == 0x0000))
                {
                    Array.Copy(logData.Buffer, inx, share, 0, share.Length);
                    if ((share[0] & 0x1000) == 0) { share[1] &= 0xFFFE; }
                    if ((share[0] & 0x2000) == 0) { share[2] &= 0xFFFE; }
                    if ((share[0] & 0x4000) == 0) { share[3] &= 0xFFFE; }
                    share[0] = (ushort)((share[0] >> 1) & 0x7FF);

                    byte hour, minute, day, month;
                    ushort year;
                    ushort date = share[2];
                    year = (ushort)((date >> 9) + 2000);
                    ushort monthday = (ushort)(date & 0x01FF);
                    month = (byte)(monthday >> 5);
                    day = (byte)(monthday & 0x001F);
                    hour = (byte)(share[0] / 60);
                    minute = (byte)(share[0] % 60);
                    try
                    {
                        Timestamp = new DateTime(year, month, day, hour, minute, 0);
                    }
                    catch
                    {
                        // Invalid dates less than 10 s apart count up, and a longer gap resets the
                        // count to 0. The first 50 are each logged. After that a message appears
                        // only when the count is a multiple of 50 × floor(log10(count)): every
                        // 50th up to 99, every 100th from 100, and every 150th from 1000.
                        if ((DateTime.Now - FindTimestampExpeptionTime).TotalSeconds < 10) FindTimestampExpeptionCount++;
						else FindTimestampExpeptionCount = 0;
                        if (FindTimestampExpeptionCount < 50) Global.Debug("Exception in FindTimestamp: new DateTime(" + year + ", " + month + ", " + day + ", " + hour + ", " + minute + ", 0)");
						else
						{
							UInt32 timeout = 50 * (UInt32)Math.Log10(FindTimestampExpeptionCount);
							if (FindTimestampExpeptionCount % timeout == 0) Global.Debug(FindTimestampExpeptionCount.ToString() + " or more Exceptions in FindTimestamp");
						}
						FindTimestampExpeptionTime = DateTime.Now;
						// continue moves inx to the next word, so an invalid header is passed over
						// instead of ending the search.
						continue;
                    }

                    LogConfig = Class_Mixedsignalmodullogger.GetChannelConfig(share[3], logData.Modul);
                    LogIntervall = Class_Mixedsignalmodullogger.LogIntervall[share[3] >> 13];
                    Kanalliste.Clear();
                    foreach (Class_RealerMesskanal channel in LogConfig) { if (!Kanalliste.Contains(channel) && (channel.Modul != null)) { Kanalliste.Add(channel); } }

                    return inx;
                }
            }
            Timestamp = new DateTime();
            LogConfig = new List<Class_RealerMesskanal>();
            return -1;
        }

        /// <summary>
        /// Builds the channel list for a configuration word in the fixed order TMP1, TMP2, DIG1,
        /// DIG2, CNT1, CNT2, keeping only the types IsWanted accepts for cfg. Existing channels of
        /// the module are reused. A missing channel is created from the type and cfg, added to the
        /// module and saved, so this call can write to the database. The decoders consume data
        /// words in exactly this order, and DIG2 directly after DIG1 lets both share one word.
        /// </summary>
        internal static List<Class_RealerMesskanal> GetChannelConfig(ushort cfg, Class_Modul ReadNode)
        {
            List<Class_TTP.TTX_DATA> Channels = new List<Class_TTP.TTX_DATA> { Class_TTP.TTX_DATA.eDT_TMP1, Class_TTP.TTX_DATA.eDT_TMP2, Class_TTP.TTX_DATA.eDT_DIG1, Class_TTP.TTX_DATA.eDT_DIG2, Class_TTP.TTX_DATA.eDT_CNT1, Class_TTP.TTX_DATA.eDT_CNT2 };
            List<Class_RealerMesskanal> LogConfig = new List<Class_RealerMesskanal>();
            foreach (Class_TTP.TTX_DATA Channel in Channels)
            {
                if (Class_Mixedsignalmodul.IsWanted(Channel, cfg))
                {
                    Class_RealerMesskanal channel = ReadNode.GetRealenMesskanal(Channel, cfg);
                    if (channel == null) { channel = new Class_RealerMesskanal(ReadNode, Class_Mixedsignalmodul.Kanalbezeichnung(Channel, cfg), Channel, Class_Mixedsignalmodul.KanalTyp(Channel, cfg), Class_Mixedsignalmodul.Initialeinheit(Channel, cfg), -1, -1); ReadNode.AddAndSaveNewMesskanal(channel); }
                    LogConfig.Add(channel);
                }
            }
            return LogConfig;
        }

        /// <summary>
        /// Decodes the buffer from the oldest word (FirstWord) up to Speicherzeiger into
        /// T_LogMessdaten, then post-processes the channels and saves the module. Kanalliste is
        /// created if null; on return it holds the channels of the last header found. Progress runs
        /// from 87.5 to 100 percent.
        /// </summary>
        internal static void AnalyseLogData(Form_LogIt Main, ReadLogData logData, byte signalstärke, ref List<Class_RealerMesskanal> Kanalliste)
        {
            Recordset Rs = new Recordset();

            int timestampInx;
            bool timeInOrden = true;
            int OldestFirstWord = logData.FirstWord();
            // Counts the words from the oldest word to the write pointer, adding one buffer length
            // when the pointer has wrapped behind the oldest word.
            int datencount = logData.Speicherzeiger - OldestFirstWord;
            if (datencount < 0) { datencount += LogdatenSpeicherWords; }
            if (Kanalliste == null) { Kanalliste = new List<Class_RealerMesskanal>(); }
            // MaxValue lets AddMesswert lower Korrekturzeitstempel to the earliest timestamp
            // stored per channel during this run.
            foreach (Class_RealerMesskanal Channel in logData.Modul.GetRealeMesskanäle()) { Channel.Korrekturzeitstempel = DateTime.MaxValue; }
            List<Class_RealerMesskanal> LogConfig;
            DateTime timestamp = DateTime.MinValue;
            int LogIntervall;
            int LogIntervallMax;
            timestampInx = FindTimestamp(logData, OldestFirstWord, logData.Speicherzeiger, out timestamp, out LogConfig, out LogIntervall, ref Kanalliste);
            // LogIntervallMax keeps the longest interval of all headers and later sizes
            // ReduktionsIntervall.
            LogIntervallMax = LogIntervall;
            if (timestampInx == -1) { Global.SetProgressBar(0); return; }

            // Steps from the header index to the first data word at index + 4. Reaching the write
            // pointer first means the header has no data, and nothing is stored.
            for (int i = 0; i < 4; i++)
            { timestampInx = (timestampInx + 1) % LogdatenSpeicherWords; if (timestampInx == logData.Speicherzeiger) { return; } }
            // The database and recordset are checked only once there is data. Either failure shows
            // an error box and stores nothing.
            if (logData.Modul.Datenbank == null) { MessageBox.Show(language.Form_LogIt_AnalyseLogdata_Fehler + "\r\n(Open Database)", language.Form_LogIt_AnalyseLogdata_kein_Speichern_möglich, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
            if (!DB.RsOpen(logData.Modul.Datenbank, Rs, "T_LogMessdaten")) { MessageBox.Show(language.Form_LogIt_AnalyseLogdata_Fehler + "\r\n(Open recordset)", language.Form_LogIt_AnalyseLogdata_kein_Speichern_möglich, MessageBoxButtons.OK, MessageBoxIcon.Error); return; }

            int LogConfigIndex = 0;
            // Each pass consumes one word. A word with bit 0 set leads to a new header; any other
            // word is the next value of the current row, matched to LogConfig[LogConfigIndex].
            do
            {
                // Ignore marker
                if((logData.Buffer[timestampInx] & 0x0001) == 0x0001)
                {
                    // Searches again from this marker word, so the header found may lie further
                    // on. On success timestampInx moves to the header's fourth word (+3), and the
                    // step below lands it on the first data word; crossing the write pointer on
                    // the way ends the loop. ReadOutDate only ever increases. After a failed
                    // search the time is MinValue and LogConfig is empty, so later words store
                    // nothing until the next marker.
                    int newTimestampInx = FindTimestamp(logData, timestampInx, logData.Speicherzeiger, out timestamp, out LogConfig, out LogIntervall, ref Kanalliste);
                    if (LogIntervall > LogIntervallMax) { LogIntervallMax = LogIntervall; }
                    if (newTimestampInx != -1)
                    {
                        bool IncrementTimestampFoundBeginning = false;
                        while (timestampInx != newTimestampInx + 3) // Timestamp Buffer transmitts 3 words. Only interesting for debug
                        { timestampInx = (timestampInx + 1) % LogdatenSpeicherWords; if (timestampInx == logData.Speicherzeiger) { IncrementTimestampFoundBeginning = true; } }
                        if (IncrementTimestampFoundBeginning) { break; }
                        else if (timestamp > logData.Modul.logger.ReadOutDate) { logData.Modul.logger.ReadOutDate = timestamp; }
                    }
                    LogConfigIndex = 0;
                    timestampInx = (timestampInx + 1) % LogdatenSpeicherWords;
                    // In a do-while, continue jumps to the loop condition, so reaching the write
                    // pointer here still ends the loop.
                    continue;
                }

                if (LogConfig.Count > 0)
                {
                    if (LogConfig[LogConfigIndex] != null)
                    {
                        switch (LogConfig[LogConfigIndex].Datentyp)
                        {
                            case Class_TTP.TTX_DATA.eDT_AUX1:
                            case Class_TTP.TTX_DATA.eDT_AUX2:
                            case Class_TTP.TTX_DATA.eDT_AUX3:
                            case Class_TTP.TTX_DATA.eDT_AUX4:
                            case Class_TTP.TTX_DATA.eDT_AUX5:
                            case Class_TTP.TTX_DATA.NULL:
                                break;

                            case Class_TTP.TTX_DATA.eDT_TMP1:
                            case Class_TTP.TTX_DATA.eDT_TMP2:
                                {
                                    // A temperature word is read as signed 16 bits in hundredths:
                                    // 2150 gives 21.50 and 0xF830 (-2000) gives -20.00.
                                    float wert = (short)logData.Buffer[timestampInx] * 0.01f;

                                    AddMesswert(Rs, timestamp, LogConfig[LogConfigIndex], wert, timeInOrden);
                                    break;
                                }

                            case Class_TTP.TTX_DATA.eDT_CNT1:
                            case Class_TTP.TTX_DATA.eDT_CNT2:
                                // For a counter, >> 1 drops the marker bit, so a word of 200 gives
                                // 100.
                                float messwert = logData.Buffer[timestampInx] >> 1;
                                AddMesswert(Rs, timestamp, LogConfig[LogConfigIndex], messwert, timeInOrden);
                                break;

                            case Class_TTP.TTX_DATA.eDT_DIG1:
                                {
                                    // One word carries both digital inputs. Status, without its
                                    // marker bit, goes to AddStatusMessdaten as input 0. If DIG2
                                    // is the next configuration entry, the same Status goes as
                                    // input 1, and the word consumes both slots.
                                    int Status = logData.Buffer[timestampInx] >> 1;
                                    int DIinx = 0;
                                    AddStatusMessdaten(Rs, timestamp, LogIntervall, LogConfig[LogConfigIndex], timeInOrden, Status, DIinx);
                                    if ((LogConfigIndex + 1 < LogConfig.Count) && (LogConfig[LogConfigIndex + 1].Datentyp == Class_TTP.TTX_DATA.eDT_DIG2))
                                    {
                                        LogConfigIndex++;
                                        AddStatusMessdaten(Rs, timestamp, LogIntervall, LogConfig[LogConfigIndex], timeInOrden, Status, DIinx + 1); // AddStatusMessdaten() shifts Status right
                                    }
                                    break;
                                }

                            case Class_TTP.TTX_DATA.eDT_DIG2:
                                {
                                    // A DIG2 without a DIG1 before it reads its own word as input
                                    // 1.
                                    int Status = logData.Buffer[timestampInx] >> 1;
                                    int DIinx = 0;
                                    AddStatusMessdaten(Rs, timestamp, LogIntervall, LogConfig[LogConfigIndex], timeInOrden, Status, DIinx + 1);// AddStatusMessdaten() shifts Status right)
                                    break;
                                }
                        }
                    }
                    // LogConfigIndex wrapping to 0 marks a complete row, and the time then
                    // advances by LogIntervall minutes. With an empty LogConfig the index stays 0,
                    // so the time advances on every word.
                    LogConfigIndex = (LogConfigIndex + 1) % LogConfig.Count;
                }
                if (LogConfigIndex == 0)
                {
                    timestamp = timestamp.AddMinutes(LogIntervall);
                }

                int datenInMessdatenWords = timestampInx - OldestFirstWord; if (datenInMessdatenWords < 0) { datenInMessdatenWords += LogdatenSpeicherWords; }
                // Maps the position between the oldest word and the write pointer to 87.5..100
                // percent.
                Global.SetProgressBar(87.5 + 12.5 * datenInMessdatenWords / datencount);
                timestampInx = (timestampInx + 1) % LogdatenSpeicherWords;
            }
            while (timestampInx != logData.Speicherzeiger);
            Rs.Close();

            // Counter data are recalculated per channel. ReduktionsIntervall is raised in steps of
            // 1 until 15 times it reaches LogIntervallMax, so 1 with a maximum of 60 becomes 4. It
            // is saved only when it changed.
            foreach (Class_RealerMesskanal Channel in Kanalliste)
            {
                Channel.RecalculateLogCounterMesurementData(Main);
                if ((Channel.ReduktionsIntervall * 15) < LogIntervallMax)
                {
                    while ((Channel.ReduktionsIntervall * 15) < LogIntervallMax) { Channel.ReduktionsIntervall++; }
                    Channel.Save("ReduktionsIntervall", Channel.ReduktionsIntervall);
                }
            }
            // Once all values are written, DbKillDoubles runs for the module, the view refreshes
            // if this module is selected, a nonzero signal strength is stored, and the module is
            // saved.
            logData.Modul.DbKillDoubles();
            Global.SetProgressBar(0);
            if (logData.Modul == Main.treeView_Main.SelectedNode) Main.RenewVisibleScreen(1000);
            if (signalstärke != 0) logData.Modul.Feldstärke = signalstärke;
            logData.Modul.Save();
        }

        /// <summary>
        /// Status packs six samples per input, the newest in the lowest bit: input 0 uses bits 0,
        /// 2, ..., 10 and input 1 uses bits 1, 3, ..., 11, which the shift for Kanal != 0 aligns.
        /// Sample i is stamped i × logIntervall × 10 seconds before zeitstempel, six equal steps
        /// across one interval. With 5 minutes that is 0, 50, ..., 250 s back. Each sample is
        /// stored as 0 or 1.
        /// </summary>
        internal static void AddStatusMessdaten(Recordset messdaten, DateTime zeitstempel, int logIntervall, Class_RealerMesskanal Messkanal, bool timeInOrden, int Status, int Kanal, string Bemerkung = "")
        {
            if (Kanal != 0) { Status >>= 1; }
            for (int i = 0; i < 6; i++) { AddMesswert(messdaten, zeitstempel.AddSeconds(-i * logIntervall * 10), Messkanal, Status & 0x0001, timeInOrden, Bemerkung); Status >>= 2; }
        }

        /// <summary>
        /// Shared by all calls, so the "recordset is not from project" message appears at most once
        /// per 15 s.
        /// </summary>
        static DateTime lastAddMesswertDebugTime = DateTime.MinValue;
        /// <summary>
        /// Adds one row (KanalID, Zeitstempel, Wert, HashString, Bemerkung) to messdaten once the
        /// value passes the filters below. It returns without storing when the channel has no
        /// module, the recordset belongs to another project, or the time lies in the future, in the
        /// reduced range, or in an avoided timetable slot.
        /// </summary>
        internal static void AddMesswert(Recordset messdaten, DateTime zeitstempel, Class_RealerMesskanal Messkanal, double wert, bool timeInOrden, string Bemerkung = "")
        {
            if (Messkanal.Modul == null) return;

            if (!Messkanal.Modul.Standort.Projekt.RecorsetIsFromProject(messdaten))
            {
                if ((DateTime.Now - lastAddMesswertDebugTime).TotalSeconds >= 15)
                {
                    Global.Debug("ERROR: Class_Mixedsignalmodullogger::addMesswert(..., " + Messkanal.FullSlashName + ", ...) failed: Recordset is not from Project.");
                    lastAddMesswertDebugTime = DateTime.Now;
                }
                return;
            }
            // Rejects times more than 5 minutes after DateTime.UtcNow. After one message per
            // channel, further future values stay silent until one reaches that time plus a day.
            // Any value that is not in the future resets the gate to MinValue, so the next future
            // value is reported again.
            if (zeitstempel > DateTime.UtcNow.AddMinutes(5))
            {
                if (zeitstempel < Messkanal.rejectTimeStampDebugOutput) return;
                Messkanal.rejectTimeStampDebugOutput = zeitstempel.AddDays(1);
                Global.Debug("Class_Mixedsignalmodullogger::addMesswert(" + zeitstempel + ") Value rejected because the time stamp is in the future. No more debug message till " + zeitstempel.AddDays(1), Global.DebugRegion.None);
                return;
            }
            else Messkanal.rejectTimeStampDebugOutput = DateTime.MinValue;

            // Values at or before DateDatenreduziert are dropped.
            if (zeitstempel <= Messkanal.DateDatenreduziert) return;

            if (Messkanal.IsTimeTableAvoided(zeitstempel)) return;

            if (!timeInOrden) { if (Bemerkung != "") { Bemerkung += " | "; } Bemerkung += language.Form_LogIt_AnalyseLogdata_vermutlich_falsche_Systemzeit; }
            // The value is rounded before hashing, so HashString and the stored Wert agree.
            wert = Math.Round(wert, Messkanal.Dezimals);
            // AddNew is tried up to six times with 100 ms pauses. After six failures the value is
            // lost and only the exceptions are logged.
            byte tryCount = 6; // If the normal add did not work after 600 ms then this is something special
            do { try { messdaten.AddNew(new object[] { "KanalID", "Zeitstempel", "Wert", "HashString", "Bemerkung" }, new object[] { Messkanal.ID, zeitstempel, wert, Messkanal.HashString(zeitstempel, wert), Bemerkung }); tryCount = 0; }
                catch (Exception e) { Global.Debug(e, Global.DebugRegion.None); System.Threading.Thread.Sleep(100); tryCount--; } }
            while (tryCount > 0);

            // Korrekturzeitstempel tracks the earliest timestamp written to this channel.
            if (Messkanal.Korrekturzeitstempel > zeitstempel) { Messkanal.Korrekturzeitstempel = zeitstempel; }

            // Counter and operating-hours channels keep their current value; all other types take
            // the newest value.
            if ((zeitstempel > Messkanal.Zeitstempel) && (Messkanal.Kanaltyp != Class_Messkanal.KANALTYP.ZÄHLER) && (Messkanal.Kanaltyp != Class_Messkanal.KANALTYP.BETRIEBSSTUNDENZAEHLER)) { Messkanal.Zeitstempel = zeitstempel; Messkanal.Wert = wert; }
        }

        /// <summary>
        /// Walks the whole ring, starting just after Speicherzeiger, and returns a text listing.
        /// Each header starts a "Block" line (word index / 32) with a column header of channel
        /// names, followed by one line per row: the time plus an offset, then the decoded values.
        /// It returns "No Timestamp found" when there is no header and "" when the first header has
        /// no data. Nothing is stored, but GetChannelConfig may still create channels.
        /// </summary>
        internal static string AnalyseLogData(ReadLogData logData, List<Class_RealerMesskanal> Kanalliste)
        {
            System.Text.StringBuilder csvData = new System.Text.StringBuilder();
            int timestampInx;
            uint datencount = 0;
            // With Speicherzeiger 0, the stop index becomes -1, which FindTimestamp maps to its
            // fixed index.
            timestampInx = FindTimestamp(logData, (logData.Speicherzeiger + 1) % LogdatenSpeicherWords, (logData.Speicherzeiger - 1) % LogdatenSpeicherWords, out string Timestamp, out List<Class_RealerMesskanal> LogConfig, out int LogIntervall, ref Kanalliste);
            int LogzeitMinuten = 0;
            if (timestampInx == -1) { return "No Timestamp found"; }
            csvData.Append("\r\nBlock " + (timestampInx / 32).ToString() + "\r\nTimestamp");
            foreach (Class_RealerMesskanal channel in LogConfig) { csvData.Append(";" + channel.Bezeichnung); }
            for (int i = 0; i < 4; i++)
            { timestampInx = (timestampInx + 1) % LogdatenSpeicherWords; if (timestampInx == logData.Speicherzeiger) { return ""; } }

            int LogConfigIndex = 0;
            do
            {
                // Ignore marker
                if ((logData.Buffer[timestampInx] & 0x0001) == 0x0001)
                {
                    // Searches for a new header from this marker word. LogzeitMinuten restarts at
                    // 0, so rows count from the new header's time. After a failed search the time
                    // text is "" and LogConfig is empty.
                    int noarm = FindTimestamp(logData, timestampInx, logData.Speicherzeiger, out Timestamp, out LogConfig, out LogIntervall, ref Kanalliste);
                    LogzeitMinuten = 0;
                    if (noarm != -1)
                    {
                        csvData.Append("\r\n\r\nBlock " + (timestampInx / 32).ToString() + "\r\nTimestamp");
                        foreach (Class_RealerMesskanal channel in LogConfig) { csvData.Append(";" + channel.Bezeichnung); }
                        while (timestampInx != noarm + 3) // Timestamp Buffer transmitts 3 words. Only interesting for debug
                        { timestampInx = (timestampInx + 1) % LogdatenSpeicherWords; if (timestampInx == logData.Speicherzeiger) { return csvData.ToString(); } }
                    }
                    LogConfigIndex = 0;
                    timestampInx = (timestampInx + 1) % LogdatenSpeicherWords; datencount++;
                    continue;
                }

                if (LogConfigIndex == 0)
                {
                    // The time text is parsed with the current culture. If that fails, for example
                    // on "" or a culture that does not read dd.MM.yyyy, the raw text is shown with
                    // a "+hh:mm" offset, whose hh omits whole days.
                    if (DateTime.TryParse(Timestamp, out DateTime zeitstempel)) csvData.Append("\r\n" + zeitstempel.AddMinutes(LogzeitMinuten).ToString());
                    else csvData.Append("\r\n" + Timestamp + " +" + new TimeSpan(0, LogzeitMinuten, 0).ToString(@"hh\:mm"));
                }

                if (LogConfig.Count > 0)
                {
                    if (LogConfig[LogConfigIndex] != null)
                    {
                        switch (LogConfig[LogConfigIndex].Datentyp)
                        {
                            case Class_TTP.TTX_DATA.eDT_AUX1:
                            case Class_TTP.TTX_DATA.eDT_AUX2:
                            case Class_TTP.TTX_DATA.eDT_AUX3:
                            case Class_TTP.TTX_DATA.eDT_AUX4:
                            case Class_TTP.TTX_DATA.eDT_AUX5:
                            case Class_TTP.TTX_DATA.NULL:
                                break;

                            case Class_TTP.TTX_DATA.eDT_TMP1:
                            case Class_TTP.TTX_DATA.eDT_TMP2:
                                {
                                    // Uses the same hundredths scaling as the storing path,
                                    // printed with two decimals.
                                    float wert = (short)logData.Buffer[timestampInx] * 0.01f;
                                    csvData.Append(";" + wert.ToString("0.00"));
                                    break;
                                }

                            case Class_TTP.TTX_DATA.eDT_CNT1:
                            case Class_TTP.TTX_DATA.eDT_CNT2:
                                csvData.Append(";" + (logData.Buffer[timestampInx] >> 1));
                                break;

                            case Class_TTP.TTX_DATA.eDT_DIG1:
                            case Class_TTP.TTX_DATA.eDT_DIG2:
                                {
                                    // A DIG1/DIG2 pair writes its shared word, without the marker
                                    // bit, once and consumes the DIG2 slot.
                                    csvData.Append(";" + (logData.Buffer[timestampInx] >> 1));
                                    if ((LogConfigIndex + 1 < LogConfig.Count) && (LogConfig[LogConfigIndex + 1].Datentyp == Class_TTP.TTX_DATA.eDT_DIG2))
                                    {
                                        LogConfigIndex++;
                                    }
                                    break;
                                }
                        }
                    }
                    LogConfigIndex = (LogConfigIndex + 1) % LogConfig.Count;
                }
                if (LogConfigIndex == 0)
                {
                    // The offset grows by one interval only after a complete row.
                    LogzeitMinuten += LogIntervall;
                }
                timestampInx = (timestampInx + 1) % LogdatenSpeicherWords; datencount++;
            }
            while (timestampInx != logData.Speicherzeiger);
            return csvData.ToString();
        }

        /// <summary>
        /// Each CSV row starts with a block number, followed by a field stream. A field containing
        /// ':' is a timestamp, the next field the hexadecimal configuration, the next a battery
        /// reading in hundredths. Data fields then follow in LogConfig order, and each complete row
        /// advances the time by the interval. Any malformed field sets the time to MinValue, and
        /// fields are skipped until the next timestamp. Writes into the caller's recordset; on
        /// Global.Break it returns without post-processing or saving.
        /// </summary>
        internal static void AnalyseLogData(Class_Mixedsignalmodul Modul, string[][] csvData, int progressBar_from, int progressBar_span, ref List<Class_RealerMesskanal> AffectedChannels, bool initialauslesung, ref DateTime checkDate, Recordset T_LogMessdaten)
        {
            List<Class_RealerMesskanal> LogConfig = null;
            long lineCount = 0;
            DateTime timestamp = DateTime.MinValue;
            // Captured at the start so the battery update at the end can tell whether the module's
            // Zeitstempel moved forward.
            DateTime BatterieKapazitätsZeitstempel = Modul.Zeitstempel;
            float Motorakku = float.MaxValue;
            // Fixed at the start: values at or before this time are stored only when
            // initialauslesung is set, while Modul.TTRFtpARCHPollDoneDate itself rises during the
            // loop.
            DateTime datenBisEinschließlichDatum = Modul.TTRFtpARCHPollDoneDate;
            // Row times already completed in this call. A matching timestamp field sets skipAdd,
            // and the per-value check also skips matching derived row times.
            List<DateTime> triedDates = new List<DateTime>();
            bool skipAdd = false;
            int LogBlock = -1;
            int LogIntervall = 0;
            int HighestLogIntervall = 0;
            int LogConfigIndex = 0;
            bool timeInOrden = true;
            float battSpannung = -1;
            List<Class_RealerMesskanal> KanalMitZählerwerten = new List<Class_RealerMesskanal>();
            foreach (Class_RealerMesskanal Channel in Modul.GetRealeMesskanäle()) { Channel.Korrekturzeitstempel = DateTime.MaxValue; }
            foreach (string[] csvTimeBlock in csvData)
            {
                lineCount++;
                int nextLogBlock;
                // Rows with a non-numeric first field or a block number of LogdatenSpeicherBlocks
                // or more are ignored entirely, without a progress update.
                if (int.TryParse(csvTimeBlock[0], out nextLogBlock) && (nextLogBlock < LogdatenSpeicherBlocks))
                {
                    byte TimestampScount = 0;
                    // Only a row whose block follows the previous one, with wrapping, keeps the
                    // running time: block 7 after 6 continues, 9 after 6 does not. Otherwise the
                    // fields up to the row's first timestamp are skipped.
                    if (nextLogBlock != ((LogBlock + 1) % LogdatenSpeicherBlocks))
                    { timestamp = DateTime.MinValue; }
                    LogBlock = nextLogBlock;
                    for (int csvTimeBlockIndex = 1; csvTimeBlockIndex < csvTimeBlock.Length; csvTimeBlockIndex++)
                    {
                        // While there is no valid time, every field without ':' is skipped.
                        // Timestamps must match "dd.MM.yyyy HH:mm" in the invariant culture.
                        // Setting LogConfig to null makes the next field the configuration.
                        if ((timestamp == DateTime.MinValue) || (csvTimeBlock[csvTimeBlockIndex].Contains(':')))
                        {
                            if (csvTimeBlock[csvTimeBlockIndex].Contains(':'))
                            {
                                TimestampScount++;
                                if (!DateTime.TryParseExact(csvTimeBlock[csvTimeBlockIndex], "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out timestamp))
                                {
                                    timestamp = DateTime.MinValue;
                                }
                                else
                                {
                                    if (timestamp > DateTime.UtcNow.AddMinutes(5))
                                    {
                                        Global.Debug("AnalyseLogData (" + Modul.SeriennummerToString() + ", " + Modul.FullSlashName + ", " + timestamp + ") Value rejected because the time stamp is in the future");
                                        timestamp = DateTime.MinValue;
                                    }
                                    skipAdd = triedDates.Contains(timestamp);
                                }
                            }
                            LogConfig = null;
                            continue;
                        }

                        if (LogConfig == null)
                        {
                            try
                            {
                                // Non-hexadecimal text or values above 0xFFFF throw here and are
                                // caught below, invalidating the time.
                                ushort Logkonfiguration = Convert.ToUInt16(csvTimeBlock[csvTimeBlockIndex], 16);
                                // Only bits 0..12 must match the module; the interval bits may
                                // differ.
                                if ((Modul.Logkonfiguration & 0x1FFF) != (Logkonfiguration & 0x1FFF))
                                {
                                    timestamp = DateTime.MinValue;
                                    continue;
                                }
                                LogConfig = GetChannelConfig(Logkonfiguration, Modul);
                                LogIntervall = Class_Mixedsignalmodullogger.LogIntervall[Logkonfiguration >> 13];
                                if (LogIntervall > HighestLogIntervall) { HighestLogIntervall = LogIntervall; }
                                LogConfigIndex = 0;
                                // An empty channel list invalidates the time, so the value step,
                                // whose modulo divides by LogConfig.Count, is never reached with
                                // zero channels.
                                if (LogConfig.Count == 0) { timestamp = DateTime.MinValue; }
                            }
                            catch (Exception e) { Global.Debug(e); timestamp = DateTime.MinValue; }
                            // -1 marks the next field as the battery reading.
                            battSpannung = -1;
                            continue;
                        }

                        if (battSpannung == -1)
                        {
                            // The battery value is parsed with the current culture, and the lowest
                            // raw reading of the whole import is kept in Motorakku. A failed parse
                            // leaves 0 and invalidates the time. After scaling the value is no
                            // longer -1, so the following fields count as data.
                            if (!float.TryParse(csvTimeBlock[csvTimeBlockIndex], out battSpannung)) { timestamp = DateTime.MinValue; }
                            else if (Motorakku > battSpannung) { Motorakku = battSpannung; }
                            battSpannung *= 0.01F;
                            continue;
                        }

                        // A "0x" prefix marks hexadecimal. Digital channels require it, while
                        // temperature and counter channels require decimal. The wrong form
                        // invalidates the time and skips the LogConfigIndex step.
                        bool binary = csvTimeBlock[csvTimeBlockIndex].StartsWith("0x");
                        int DatenWert;
                        try { DatenWert = Convert.ToInt32(csvTimeBlock[csvTimeBlockIndex], binary ? 16 : 10); }
                        catch (Exception e) { Global.Debug(e); timestamp = DateTime.MinValue; continue; }

                        if (LogConfig[LogConfigIndex] == null || triedDates.Contains(timestamp)) { }
                        else
                        {
                            switch (LogConfig[LogConfigIndex].Datentyp)
                            {
                                case Class_TTP.TTX_DATA.eDT_AUX1:
                                case Class_TTP.TTX_DATA.eDT_AUX2:
                                case Class_TTP.TTX_DATA.eDT_AUX3:
                                case Class_TTP.TTX_DATA.eDT_AUX4:
                                case Class_TTP.TTX_DATA.eDT_AUX5:
                                case Class_TTP.TTX_DATA.NULL:
                                    break;

                                case Class_TTP.TTX_DATA.eDT_TMP1:
                                case Class_TTP.TTX_DATA.eDT_TMP2:
                                    if (binary) { timestamp = DateTime.MinValue; continue; }
                                    // Values are stored only when newer than the starting
                                    // poll-done date, or on initialauslesung, and not in a row
                                    // that was already handled.
                                    if ((timestamp > datenBisEinschließlichDatum) || initialauslesung) if (!skipAdd) { AddMesswert(T_LogMessdaten, timestamp, LogConfig[LogConfigIndex], DatenWert * 0.01F, timeInOrden); }
                                    break;

                                case Class_TTP.TTX_DATA.eDT_CNT1:
                                case Class_TTP.TTX_DATA.eDT_CNT2:
                                    if (binary) { timestamp = DateTime.MinValue; continue; }
                                    if ((timestamp > datenBisEinschließlichDatum) || initialauslesung) if (!skipAdd) { AddMesswert(T_LogMessdaten, timestamp, LogConfig[LogConfigIndex], DatenWert, timeInOrden); }
                                    break;

                                case Class_TTP.TTX_DATA.eDT_DIG1:
                                    if (!binary) { timestamp = DateTime.MinValue; continue; }
                                    // Unlike the buffer path, the value is passed as read, with no
                                    // marker bit to drop. A DIG1 followed by DIG2 feeds both
                                    // inputs from the same field.
                                    if ((timestamp > datenBisEinschließlichDatum) || initialauslesung) if (!skipAdd) { AddStatusMessdaten(T_LogMessdaten, timestamp, LogIntervall, LogConfig[LogConfigIndex], timeInOrden, DatenWert, 0); }
                                    if ((LogConfigIndex + 1 < LogConfig.Count) && (LogConfig[LogConfigIndex + 1].Datentyp == Class_TTP.TTX_DATA.eDT_DIG2))
                                    {
                                        LogConfigIndex++;
                                        if ((timestamp > datenBisEinschließlichDatum) || initialauslesung) if (!skipAdd) { AddStatusMessdaten(T_LogMessdaten, timestamp, LogIntervall, LogConfig[LogConfigIndex], timeInOrden, DatenWert, 1); }
                                    }
                                    break;

                                case Class_TTP.TTX_DATA.eDT_DIG2:
                                    if (!binary) { timestamp = DateTime.MinValue; continue; }
                                    if ((timestamp > datenBisEinschließlichDatum) || initialauslesung) if (!skipAdd) { AddStatusMessdaten(T_LogMessdaten, timestamp, LogIntervall, LogConfig[LogConfigIndex], timeInOrden, DatenWert, 1); }
                                    break;
                            }
                        }
                        LogConfigIndex = (LogConfigIndex + 1) % LogConfig.Count;
                        // At a complete row that is not skipped, the time is recorded in
                        // triedDates and the module's poll-done date is raised. For new data the
                        // caller's checkDate is lowered and the row's channels are remembered. The
                        // time advances by the interval even for skipped rows.
                        if (LogConfigIndex == 0)
                        {
                            if (!skipAdd)
                            {
                                triedDates.Add(timestamp);
                                if (timestamp > Modul.TTRFtpARCHPollDoneDate) { Modul.TTRFtpARCHPollDoneDate = timestamp; }
                                if ((timestamp > datenBisEinschließlichDatum) || initialauslesung)
                                {
                                    if (timestamp < checkDate) { checkDate = timestamp; }
                                    foreach (Class_RealerMesskanal chan in LogConfig) { if (!KanalMitZählerwerten.Contains(chan)) { KanalMitZählerwerten.Add(chan); } }
                                }
                            }
                            timestamp = timestamp.AddMinutes(LogIntervall);
                        }
                    }
                    // Rows with fewer than 33 fields, counting each timestamp field twice, break
                    // continuity. A block number plus 30 fields with one timestamp gives 31 + 1 =
                    // 32 < 33, so the next row must bring its own timestamp.
                    if ((csvTimeBlock.Length + TimestampScount) < 33)
                    {
						timestamp = DateTime.MinValue;
                    }
                    Global.SetProgressBar(progressBar_from + (float)progressBar_span * lineCount / csvData.Length);
                    // Application.DoEvents runs every 100 rows. Global.Break is checked after each
                    // row, and when it is set the method returns before the channel and battery
                    // updates and Modul.Save.
                    if ((lineCount % 100) == 0) { Application.DoEvents(); }
                    if (Global.Break) { return; }
                }
            }
            // Applies the same ReduktionsIntervall rule as the buffer path, and the channels are
            // added to AffectedChannels without duplicates.
            foreach (Class_RealerMesskanal channel in KanalMitZählerwerten)
            {
                if ((channel.ReduktionsIntervall * 15) < HighestLogIntervall)
                {
                    while ((channel.ReduktionsIntervall * 15) < HighestLogIntervall) { channel.ReduktionsIntervall++; }
                    channel.Save("ReduktionsIntervall", channel.ReduktionsIntervall);
                }
                if (!AffectedChannels.Contains(channel)) { AffectedChannels.Add(channel); }
            }
            // The battery capacity is set only when a reading was parsed and Modul.Zeitstempel is
            // later than at the start, using the lowest raw value × 0.01: 362 gives 3.62.
            if (Motorakku != float.MaxValue)
            {
                if (Modul.Zeitstempel > BatterieKapazitätsZeitstempel)
                {
                    Modul.SetBatteriekapazität(Motorakku * 0.01F);
                }
            }
            Modul.Save();
        }
    }

}
