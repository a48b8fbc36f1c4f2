/*
 * Decodes logged measurements of a sensor-actuator module into the T_LogMessdaten recordset,
 * either from the raw word ring buffer read from the device or from CSV rows, and also renders the
 * ring buffer as semicolon-separated text. The buffer walkers run from a start word to
 * Speicherzeiger, wrapping at LogdatenSpeicherWords. A word with bit 0 set starts a four-word
 * header that FindTimestamp parses into a timestamp, the channel list for the following data words
 * and a log interval in minutes. Data words are assigned to those channels in turn, and the
 * timestamp moves on by one interval after each full round of channels. A completed store raises
 * each channel's ReduktionsIntervall to fit the longest interval seen and saves the module.
 */
namespace Seldarel.AlnoNex
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Forms;
    using ADODB;

    /// <summary>
    /// Logger for sensor-actuator modules; its decoding methods are static and take the module from
    /// the log data or as a parameter.
    /// </summary>
    public class Class_Sensoraktormodullogger : Class_Mixedsignalmodullogger
    {
        public Class_Sensoraktormodullogger(Class_Modul Modul)
            : base(Modul)
        {
        }

        /// <summary>
        /// Same signature as the CSV overload of AnalyseLogData, so that call can be marshalled to
        /// the UI thread with Control.Invoke; the ref checkDate travels in the argument array.
        /// </summary>
        private delegate void AnalyseLogData_delegate(
            Class_Sensoraktormodul Modul,
            string[][] csvData,
            Form_LogIt Main,
            int progressBar_from,
            int progressBar_span,
            List<Class_RealerMesskanal> thisAffectedChannels,
            bool initialauslesung,
            ref DateTime checkDate,
            Recordset T_LogMessdaten);


        /// <summary>
        /// Walks the buffer from the first header to the write pointer and writes every decoded
        /// value through AddMesswert into T_LogMessdaten, then post-processes the channels in
        /// Kanalliste. Any early return (no module, no header, nothing after the header, no
        /// database) stores nothing.
        /// </summary>
        internal static void AnalyseLogData(
            Form_LogIt Main,
            Class_Logger.ReadLogData logData,
            byte signalstärke,
            ref List<Class_RealerMesskanal> Kanalliste)
        {
            Recordset T_LogMessdaten = new Recordset();
            int block;
            float messwert;
            int firstWord = logData.FirstWord();
            // Word count to decode, measured around the ring: with firstWord 100 and
            // Speicherzeiger 40 the difference -60 is lifted by LogdatenSpeicherWords. It is the
            // denominator of the progress bar below.
            int lenLogData = logData.Speicherzeiger - firstWord;
            if (lenLogData < 0)
            {
                lenLogData += Class_Logger.LogdatenSpeicherWords;
            }

            if (logData.Modul == null)
            {
                return;
            }

            int pos = 0;
            // Bit 2 of each DIG1 data word is written to this DIO1 channel, independent of the
            // header's channel list.
            Class_RealerMesskanal messkanal4 = logData.Modul.GetRealenMesskanal(
                Class_TTP.TTX_DATA.eDT_DIO1,
                0);
            bool Sichten = true;
            // Kanalliste is passed by ref to every FindTimestamp call and iterated after decoding,
            // so a null list is replaced by an empty one.
            if (Kanalliste == null)
            {
                Kanalliste = new List<Class_RealerMesskanal>();
            }

            DateTime timestamp;
            List<Class_RealerMesskanal> thisChannels;

            // ReSharper disable once TooManyChainedReferences
            foreach (Class_RealerMesskanal messkanal2 in logData.Modul.GetRealeMesskanäle())
            {
                // Every real channel of the module gets Korrekturzeitstempel reset to MaxValue
                // before any value of this readout is added.
                messkanal2.Korrekturzeitstempel = DateTime.MaxValue;
            }

            int logIntervall;
            pos = FindTimestamp(
                logData,
                firstWord,
                logData.Speicherzeiger,
                out timestamp,
                out thisChannels,
                out logIntervall,
                ref Kanalliste);
            // The largest interval seen across all headers is kept in highestLogIntervall and later
            // used to raise the reduction interval.
            int highestLogIntervall = logIntervall;
            // No header anywhere in the range: clear the progress bar and store nothing.
            if (pos == -1)
            {
                Global.SetProgressBar(0);
                return;
            }

            // Headers take four words. This moves pos from the header start onto the first data
            // word, and stops if the write pointer comes first, meaning nothing follows the
            // header.
            for (int i = 0; i < 4; i++)
            {
                pos = (pos + 1) % Class_Logger.LogdatenSpeicherWords;
                if (pos == logData.Speicherzeiger)
                {
                    return;
                }
            }

            // ReSharper disable once ConvertIfStatementToConditionalTernaryExpression
            if (logData.Modul.Datenbank == null)
            {
                MessageBox.Show(
                    language.Form_LogIt_AnalyseLogdata_Fehler + "\r\n(Open Database)",
                    language.Form_LogIt_AnalyseLogdata_kein_Speichern_möglich,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }

            if (DB.RsOpen(logData.Modul.Datenbank, T_LogMessdaten, "T_LogMessdaten") == false)
            {
                MessageBox.Show(
                    language.Form_LogIt_AnalyseLogdata_Fehler + "\r\n(Open recordset)",
                    language.Form_LogIt_AnalyseLogdata_kein_Speichern_möglich,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }

            // block is the index into thisChannels for the current data word; it restarts at 0
            // after every header.
            block = 0;
            do
            {
                // Bit 0 set marks a header word; data words have it clear, which is why data
                // values are read from the upper bits.
                if ((logData.Buffer[pos] & 1) != 0)
                {
                    // A new header replaces timestamp, thisChannels and logIntervall for the words
                    // that follow it.
                    int InitialPos = FindTimestamp(
                        logData,
                        pos,
                        logData.Speicherzeiger,
                        out timestamp,
                        out thisChannels,
                        out logIntervall,
                        ref Kanalliste);
                    if (logIntervall > highestLogIntervall)
                    {
                        highestLogIntervall = logIntervall;
                    }

                    // If parsing fails, pos stays on this word and the loop tail moves on by one,
                    // so the following words are decoded as data.
                    if (InitialPos != -1)
                    {
                        bool breakdo = false;
                        // Advances to the header's last word (InitialPos + 3); the loop tail then
                        // lands on the first data word. Reaching the write pointer here means the
                        // header is cut off, and decoding ends.
                        while (pos != (InitialPos + 3) % Class_Logger.LogdatenSpeicherWords)
                        {
                            pos = (pos + 1) % Class_Logger.LogdatenSpeicherWords;
                            if (pos == logData.Speicherzeiger)
                            {
                                breakdo = true;
                                break;
                            }
                        }

                        if (breakdo)
                        {
                            break;
                        }

                        // ReadOutDate keeps the latest header timestamp found in this buffer.
                        if (timestamp > logData.Modul.logger.ReadOutDate)
                        {
                            logData.Modul.logger.ReadOutDate = timestamp;
                        }
                    }

                    block = 0;
                }
                else
                {
                    // With an empty channel list nothing is stored and block stays 0, so the
                    // timestamp advances on every data word.
                    if (thisChannels.Count > 0)
                    {
                        if (thisChannels[block] != null)
                        {
                            // ReSharper disable once SwitchStatementMissingSomeCases
                            switch (thisChannels[block].Datentyp)
                            {
                                case Class_TTP.TTX_DATA.eDT_TMP1:
                                case Class_TTP.TTX_DATA.eDT_TMP2:
                                    // Temperatures are the word read as a signed 16-bit value in
                                    // hundredths: 2150 gives 21.5.
                                    messwert = (short)logData.Buffer[pos] * 0.01f;
                                    AddMesswert(
                                        T_LogMessdaten,
                                        timestamp,
                                        thisChannels[block],
                                        messwert,
                                        Sichten,
                                        "");
                                    break;

                                case Class_TTP.TTX_DATA.eDT_CNT1:
                                case Class_TTP.TTX_DATA.eDT_CNT2:
                                    // The shift drops the header-flag bit: word 100 gives counter
                                    // value 50.
                                    messwert = logData.Buffer[pos] >> 1;
                                    AddMesswert(
                                        T_LogMessdaten,
                                        timestamp,
                                        thisChannels[block],
                                        messwert,
                                        Sichten,
                                        "");
                                    break;

                                case Class_TTP.TTX_DATA.eDT_DIG1:
                                    // One DIG1 word carries up to three bits after the shift: bit
                                    // 0 for this channel, bit 1 for a following DIG2 channel, bit
                                    // 2 for messkanal4. Word 0x000A gives 5, so DIG1 = 1, DIG2 =
                                    // 0, DIO1 = 1.
                                    int temp2 = logData.Buffer[pos] >> 1;
                                    AddMesswert(
                                        T_LogMessdaten,
                                        timestamp,
                                        thisChannels[block],
                                        temp2 & 1,
                                        Sichten,
                                        "");
                                    AddMesswert(
                                        T_LogMessdaten,
                                        timestamp,
                                        messkanal4,
                                        (temp2 >> 2) & 1,
                                        Sichten,
                                        "");
                                    // When DIG2 comes next in the list it is served by this same
                                    // word, so block skips past it and the next data word goes to
                                    // the channel after DIG2.
                                    if (block + 1 < thisChannels.Count
                                        && thisChannels[block + 1].Datentyp == Class_TTP.TTX_DATA.eDT_DIG2)
                                    {
                                        block++;
                                        AddMesswert(
                                            T_LogMessdaten,
                                            timestamp,
                                            thisChannels[block],
                                            (temp2 >> 1) & 1,
                                            Sichten,
                                            "");
                                    }

                                    break;
                            }
                        }

                        // block wraps around the channel list; back at 0 means one full round of
                        // values shares the current timestamp.
                        block = (block + 1) % thisChannels.Count;
                    }

                    if (block == 0)
                    {
                        // After each full round the timestamp moves on by the header's interval,
                        // e.g. 15 minutes per row.
                        timestamp = timestamp.AddMinutes(logIntervall);
                    }

                    int bufferLen = pos - firstWord;
                    if (bufferLen < 0)
                    {
                        bufferLen += Class_Logger.LogdatenSpeicherWords;
                    }

                    // The progress bar covers 87.5 to 100 percent here: at half of lenLogData it
                    // shows 93.75.
                    Global.SetProgressBar(87.5 + (12.5 * bufferLen) / lenLogData);
                }

                pos = (pos + 1) % Class_Logger.LogdatenSpeicherWords;
            }
            while (pos != logData.Speicherzeiger);

            // The recordset is closed once all values are written and before the per-channel
            // post-processing.
            T_LogMessdaten.Close();
            foreach (Class_RealerMesskanal thisChannel in Kanalliste)
            {
                // Every channel in Kanalliste is recalculated and checked, whether or not this log
                // held values for it.
                thisChannel.RecalculateLogCounterMesurementData(Main);

                // ReduktionsIntervall is raised in steps of one until ReduktionsIntervall * 15
                // reaches the longest log interval: from 1 with an interval of 40, 15 and 30 are
                // too small, so it ends at 3 (45) and is saved. Channels already large enough are
                // not saved.
                if (thisChannel.ReduktionsIntervall * 15 < highestLogIntervall)
                {
                    while (thisChannel.ReduktionsIntervall * 15 < highestLogIntervall)
                    {
                        thisChannel.ReduktionsIntervall++;
                    }

                    thisChannel.Save("ReduktionsIntervall", thisChannel.ReduktionsIntervall, null);
                }
            }

            logData.Modul.DbKillDoubles();
            Global.SetProgressBar(0);
            // The visible screen is refreshed only when this module is the node selected in the
            // tree.
            if (logData.Modul == Main.treeView_Main.SelectedNode)
            {
                Main.RenewVisibleScreen(1000, false);
            }

            // A signal strength of 0 leaves Feldstärke unchanged.
            if (signalstärke != 0 && logData.Modul != null)
            {
                logData.Modul.Feldstärke = signalstärke;
            }

            logData.Modul.Save();
        }

        /// <summary>
        /// Builds a text dump of the whole ring buffer without touching the database: a heading per
        /// header block, then one row per round of channels with a time and semicolon-separated
        /// values. readingOrder is the column index within a round, and k counts minutes since the
        /// last header.
        /// </summary>
        internal static string AnalyseLogData(Class_Logger.ReadLogData logData, List<Class_RealerMesskanal> Kanalliste)
        {
            int readingOrder;
            string ergVerbose;
            List<Class_RealerMesskanal> thisChannels;
            int logIntervall;
            int k = 0;
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            byte statusKanäle = 0;
            // The search covers the ring starting just after the write pointer, so the oldest data
            // is read first.
            int arrayPos = FindTimestamp(
                logData,
                (logData.Speicherzeiger + 1) % Class_Logger.LogdatenSpeicherWords,
                (logData.Speicherzeiger - 1) % Class_Logger.LogdatenSpeicherWords,
                out ergVerbose,
                out thisChannels,
                out logIntervall,
                ref Kanalliste);
            // With no header at all the result is this message instead of a table.
            if (arrayPos == -1)
            {
                return "No Timestamp found";
            }

            // The block number is the word position divided by 32: a header at word 70 is shown as
            // Block 2.
            result.Append("\r\nBlock " + arrayPos / 32 + "\r\nTimestamp");
            // All STATUS channels share one column; statusKanäle counts them and later sets the
            // width of the binary value printed there.
            foreach (Class_RealerMesskanal messkanal in thisChannels)
            {
                if (messkanal.Kanaltyp == Class_Messkanal.KANALTYP.STATUS)
                {
                    statusKanäle = (byte)(statusKanäle + 1);
                }
                else
                {
                    result.Append(";" + messkanal.Bezeichnung);
                }
            }

            if (statusKanäle > 0)
            {
                result.Append(";" + language.Class_TTLNode_Status);
            }
            
            // Same four-word header skip as in the storing overload; if nothing follows the header
            // the result is an empty string and the heading built so far is dropped.
            for (int i = 0; i < 4; i++)
            {
                arrayPos = (arrayPos + 1) % Class_Logger.LogdatenSpeicherWords;
                if (arrayPos == logData.Speicherzeiger)
                {
                    return "";
                }
            }

            readingOrder = 0;
            do
            {
                if ((logData.Buffer[arrayPos] & 1) != 0)
                {
                    int InitialPos = FindTimestamp(
                        logData,
                        arrayPos,
                        logData.Speicherzeiger,
                        out ergVerbose,
                        out thisChannels,
                        out logIntervall,
                        ref Kanalliste);
                    // k restarts at 0 so row times count from the new header's timestamp.
                    k = 0;
                    if (InitialPos != -1)
                    {
                        result.Append("\r\n\r\nBlock " + arrayPos / 32 + "\r\nTimestamp");
                        statusKanäle = 0;
                        foreach (Class_RealerMesskanal messkanal in thisChannels)
                        {
                            if (messkanal.Kanaltyp == Class_Messkanal.KANALTYP.STATUS)
                            {
                                statusKanäle = (byte)(statusKanäle + 1);
                            }
                            else
                            {
                                result.Append(";" + messkanal.Bezeichnung);
                            }
                        }

                        if (statusKanäle > 0)
                        {
                            result.Append(";" + language.Class_TTLNode_Status);
                        }

                        // Moves onto the header's last word; a cut-off header ends the dump with
                        // what was built so far.
                        while (arrayPos != InitialPos + 3)
                        {
                            arrayPos = (arrayPos + 1) % Class_Logger.LogdatenSpeicherWords;
                            if (arrayPos == logData.Speicherzeiger)
                            {
                                return result.ToString();
                            }
                        }
                    }

                    readingOrder = 0;
                }
                else
                {
                    // A new row starts at each round: the header time plus k minutes, or, if
                    // ergVerbose does not parse as a date, the raw text with an offset such as "
                    // +01:30" for k = 90.
                    if (readingOrder == 0)
                    {
                        result.Append("\r\n");
                        if (DateTime.TryParse(ergVerbose, out DateTime outoutDate))
                        {
                            result.Append(outoutDate.AddMinutes(k).ToString());
                        }
                        else
                        {
                            result.Append(ergVerbose + " +" + new TimeSpan(0, k, 0).ToString(@"hh\:mm"));
                        }
                    }

                    if (thisChannels.Count > 0)
                    {
                        if (thisChannels[readingOrder] != null)
                        {
                            // ReSharper disable once SwitchStatementMissingSomeCases
                            switch (thisChannels[readingOrder].Datentyp)
                            {
                                case Class_TTP.TTX_DATA.eDT_TMP1:
                                case Class_TTP.TTX_DATA.eDT_TMP2:
                                    // Same hundredths scaling as the storing overload: 2150 is
                                    // shown as 21.5.
                                    result.Append(";" + ((short)logData.Buffer[arrayPos] * 0.01f));
                                    break;

                                case Class_TTP.TTX_DATA.eDT_CNT1:
                                case Class_TTP.TTX_DATA.eDT_CNT2:
                                    result.Append(";" + (logData.Buffer[arrayPos] >> 1).ToString());
                                    break;

                                case Class_TTP.TTX_DATA.eDT_DIG1:
                                case Class_TTP.TTX_DATA.eDT_DIG2:
                                    // The status bits are shown as one binary string padded to the
                                    // number of status columns: value 1 with three status channels
                                    // prints 001. readingOrder then skips the other status
                                    // channels, since this one word covers them all.
                                    result.Append(";" + Convert.ToString(logData.Buffer[arrayPos] >> 1, 2).PadLeft(statusKanäle, '0'));
                                    readingOrder += statusKanäle - 1;
                                    break;
                            }
                        }

                        readingOrder = (readingOrder + 1) % thisChannels.Count;
                    }

                    if (readingOrder == 0)
                    {
                        // k grows by the interval after each full round, giving the next row's
                        // time offset.
                        k += logIntervall;
                    }
                }

                arrayPos = (arrayPos + 1) % Class_Logger.LogdatenSpeicherWords;
            }
            while (arrayPos != logData.Speicherzeiger);

            return result.ToString();
        }

        /// <summary>
        /// Returns the timestamp of the first header from the analysis start point, or
        /// DateTime.MaxValue when the log is empty (start equals the write pointer) or holds no
        /// header. The channel list and interval found along the way are discarded.
        /// </summary>
        public override DateTime FirstTimestamp(Class_Logger.ReadLogData logData)
        {
            DateTime Zeitstempel;
            List<Class_RealerMesskanal> thisChannels;

            List<Class_RealerMesskanal> messkanalListe = new List<Class_RealerMesskanal>();
            int firstTimestampAnalyseStart = FirstTimestampAnalyseStart(logData);
            if (firstTimestampAnalyseStart == logData.Speicherzeiger)
            {
                return DateTime.MaxValue;
            }

            return FindTimestamp(
                       logData,
                       firstTimestampAnalyseStart,
                       logData.Speicherzeiger,
                       out Zeitstempel,
                       out thisChannels,
                       out _,
                       ref messkanalListe) == -1
                       ? DateTime.MaxValue
                       : Zeitstempel;
        }

        /// <summary>
        /// Imports CSV rows, each starting with a block number followed by cells in the order
        /// timestamp, hex configuration word, battery value, then one data cell per channel. Values
        /// newer than the module's last poll date (or all, when initialauslesung is set) go through
        /// AddMesswert into the caller's recordset. checkDate is only ever lowered, to the earliest
        /// new timestamp stored.
        /// </summary>
        internal static void AnalyseLogData(
            Class_Sensoraktormodul Modul,
            string[][] csvData,
            Form_LogIt Main,
            int progressBar_from,
            int progressBar_span,
            List<Class_RealerMesskanal> AffectedChannels,
            bool initialauslesung,
            ref DateTime checkDate,
            Recordset T_LogMessdaten)
        {
            // Recordset and UI access must run on the UI thread. The ref checkDate is passed
            // through the argument array and read back after Invoke.
            if (Main.treeView_Main.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the call, and writes the new value of
                // the ref parameter back into this array at index 7, which is read back below.
                object[] invokeArgs = new object[]
                {
                    Modul,
                    csvData,
                    Main,
                    progressBar_from,
                    progressBar_span,
                    AffectedChannels,
                    initialauslesung,
                    checkDate,
                    T_LogMessdaten
                };
                Main.treeView_Main.Invoke(
                    new AnalyseLogData_delegate(AnalyseLogData),
                    invokeArgs);
                checkDate = (DateTime)invokeArgs[7];
                return;
            }

            List<Class_RealerMesskanal> messchannelAffected = new List<Class_RealerMesskanal>();
            List<Class_RealerMesskanal> MesskanalList = null;
            long csvLine = 0L;
            DateTime zeitstempel = DateTime.MinValue;
            // lastReadOut is a snapshot taken before the loop, so raising TTRFtpARCHPollDoneDate
            // during the import does not filter out later rows of the same file.
            DateTime lastReadOut = Modul.TTRFtpARCHPollDoneDate;
            // DoneZeitstempel holds the timestamps whose full round was handled in this call;
            // alreadyDone suppresses a second write when the same time appears again.
            List<DateTime> DoneZeitstempel = new List<DateTime>();
            bool alreadyDone = false;
            int blocknummer_last = -1;
            int blocknummer;
            int gap = 0;
            int intervall = 0;
            bool Sichten = true;
            // -1 marks that the battery cell is still expected for the current section; halfsec is
            // the index into MesskanalList for the next data cell.
            float batvoltage = -1f;
            int halfsec = 0;

            // ReSharper disable once TooManyChainedReferences
            foreach (Class_RealerMesskanal item in Modul.GetRealeMesskanäle())
            {
                item.Korrekturzeitstempel = DateTime.MaxValue;
            }

            foreach (string[] zeile in csvData)
            {
                csvLine += 1L;
                int hexval;
                int value;
                // Rows whose first cell is not a number, such as a heading, are skipped.
                if (int.TryParse(zeile[0], out blocknummer) == false)
                {
                    continue;
                }

                if (blocknummer >= Class_Logger.LogdatenSpeicherBlocks)
                {
                    continue;
                }

                // A block that does not follow the previous one makes the time unknown until the
                // next timestamp cell. The check wraps: block 0 after the last block counts as
                // consecutive.
                if (blocknummer != (blocknummer_last + 1) % Class_Logger.LogdatenSpeicherBlocks)
                {
                    zeitstempel = DateTime.MinValue;
                }

                blocknummer_last = blocknummer;

                for (int zeilencounter = 1; zeilencounter < zeile.Length; zeilencounter++)
                {
                    bool isHexval;
                    // While the time is unknown, every cell without ":" is skipped; a cell with
                    // ":" always starts a new section.
                    if (zeitstempel == DateTime.MinValue || zeile[zeilencounter].Contains(":"))
                    {
                        if (zeile[zeilencounter].Contains(":"))
                        {
                            if (!DateTime.TryParseExact(
                                    zeile[zeilencounter],
                                    "dd.MM.yyyy HH:mm",
                                    CultureInfo.InvariantCulture,
                                    DateTimeStyles.None,
                                    out zeitstempel))
                            {
                                zeitstempel = DateTime.MinValue;
                            }
                            else
                            {
                                // Timestamps more than five minutes ahead of DateTime.UtcNow are
                                // logged and rejected, so the following cells are skipped.
                                if (zeitstempel > DateTime.UtcNow.AddMinutes(5))
                                {
                                    Global.Debug(
                                        "AnalyseLogData ("
                                        + Modul.SeriennummerToString(false)
                                        + ", "
                                        + Modul.FullSlashName
                                        + ", "
                                        + zeitstempel
                                        + ") Value rejected because the time stamp is in the future",
                                        Global.DebugRegion.None);
                                    zeitstempel = DateTime.MinValue;
                                }
                                alreadyDone = DoneZeitstempel.Contains(zeitstempel);
                            }
                        }

                        // Clearing the list makes the next cell be read as the configuration word.
                        MesskanalList = null;
                        continue;
                    }

                    if (MesskanalList == null)      // first read from string csvData[zeile][spalte]
                    {
                        try
                        {
                            // The configuration word is hex; a value that is not hex or exceeds 16
                            // bits throws, and the catch makes the time unknown.
                            hexval = Convert.ToUInt16(zeile[zeilencounter], 16);
                            MesskanalList = Class_Mixedsignalmodullogger.GetChannelConfig(
                                (ushort)hexval,
                                Modul);
                            // DIO1 is appended as the last entry, receiving bit 2 of a DIG1 word.
                            MesskanalList.Add(
                                Modul.GetRealenMesskanal(Class_TTP.TTX_DATA.eDT_DIO1, 0));
                            // The top three bits of the word select the log interval: 0x4000 >> 13
                            // = 2. intervall keeps the largest interval of the whole import.
                            gap = Class_Mixedsignalmodullogger.LogIntervall[hexval >> 13];
                            if (gap > intervall)
                            {
                                intervall = gap;
                            }

                            halfsec = 0;
                            if (MesskanalList.Count == 0)
                            {
                                zeitstempel = DateTime.MinValue;
                            }
                        }
                        catch (Exception ex)
                        {
                            Global.Debug(ex, Global.DebugRegion.None);
                            zeitstempel = DateTime.MinValue;
                        }

                        batvoltage = -1f;
                        continue;
                    }

                    if (batvoltage == -1f)      // second read from csv
                    {
                        // The battery cell is in hundredths: "365" gives 3.65. A value that does
                        // not parse makes the time unknown.
                        if (float.TryParse(zeile[zeilencounter], out batvoltage) == false)
                        {
                            zeitstempel = DateTime.MinValue;
                        }
                        else
                        {
                            batvoltage *= 0.01f;
                        }
                        continue;
                    }

                    // Cells starting with "0x" are parsed as hex, others as decimal;
                    // Convert.ToInt32 with base 16 accepts the prefix.
                    isHexval = zeile[zeilencounter].StartsWith("0x");
                    try
                    {
                        value = Convert.ToInt32(zeile[zeilencounter], isHexval ? 16 : 10);
                    }
                    catch (Exception ex2)
                    {
                        Global.Debug(ex2, Global.DebugRegion.None);
                        zeitstempel = DateTime.MinValue;
                        continue;
                    }

                    // ReSharper disable once TooManyChainedReferences
                    if (MesskanalList[halfsec] != null)
                    {
                        // ReSharper disable once SwitchStatementMissingSomeCases
                        switch (MesskanalList[halfsec].Datentyp)
                        {
                            case Class_TTP.TTX_DATA.eDT_TMP1:
                            case Class_TTP.TTX_DATA.eDT_TMP2:
                                // TMP, CNT and DIG2 cells must be decimal and DIG1 cells hex. A
                                // mismatch makes the time unknown, and continue skips the halfsec
                                // advance, so the rest of the section is ignored.
                                if (isHexval)
                                {
                                    zeitstempel = DateTime.MinValue;
                                    continue;
                                }

                                // Values are written only when newer than the last poll date or on
                                // an initial readout, and never for a time already handled in this
                                // call.
                                if (zeitstempel > lastReadOut || initialauslesung)
                                {
                                    if (alreadyDone == false)
                                    {
                                        // Temperatures are in hundredths: 2150 is stored as 21.5.
                                        AddMesswert(
                                            T_LogMessdaten,
                                            zeitstempel,
                                            MesskanalList[halfsec],
                                            value / 100f,
                                            Sichten);
                                    }
                                }

                                break;

                            case Class_TTP.TTX_DATA.eDT_CNT1:
                            case Class_TTP.TTX_DATA.eDT_CNT2:
                                if (isHexval)
                                {
                                    zeitstempel = DateTime.MinValue;
                                    continue;
                                }

                                if (zeitstempel > lastReadOut || initialauslesung)
                                {
                                    if (alreadyDone == false)
                                    {
                                        AddMesswert(
                                            T_LogMessdaten,
                                            zeitstempel,
                                            MesskanalList[halfsec],
                                            value,
                                            Sichten);
                                    }
                                }

                                break;

                            case Class_TTP.TTX_DATA.eDT_DIG1:
                                if (!isHexval)
                                {
                                    zeitstempel = DateTime.MinValue;
                                    continue;
                                }

                                if (zeitstempel > lastReadOut || initialauslesung)
                                {
                                    if (alreadyDone == false)
                                    {
                                        AddMesswert(
                                            T_LogMessdaten,
                                            zeitstempel,
                                            MesskanalList[halfsec],
                                            value & 1,
                                            Sichten);
                                    }
                                }

                                // A hex DIG1 cell also carries the following DIG2 (bit 1) and DIO1
                                // (bit 2) entries, which are consumed from the list here: 0x5
                                // stores DIG1 = 1, DIG2 = 0, DIO1 = 1.
                                if (halfsec + 1 >= MesskanalList.Count)
                                {
                                    break;
                                }

                                if (MesskanalList[halfsec + 1].Datentyp != Class_TTP.TTX_DATA.eDT_DIG2)
                                {
                                    break;
                                }

                                halfsec++;
                                if (zeitstempel > lastReadOut || initialauslesung)
                                {
                                    if (alreadyDone == false)
                                    {
                                        AddMesswert(
                                            T_LogMessdaten,
                                            zeitstempel,
                                            MesskanalList[halfsec],
                                            (value >> 1) & 1,
                                            Sichten);
                                    }
                                }

                                if (MesskanalList[halfsec + 1].Datentyp != Class_TTP.TTX_DATA.eDT_DIO1)
                                {
                                    break;
                                }

                                halfsec++;
                                if (zeitstempel > lastReadOut || initialauslesung)
                                {
                                    if (alreadyDone == false)
                                    {
                                            AddMesswert(
                                                T_LogMessdaten,
                                                zeitstempel,
                                                MesskanalList[halfsec],
                                                (value >> 2) & 1,
                                                Sichten);
                                    }
                                }

                                break;

                            case Class_TTP.TTX_DATA.eDT_DIG2:
                                if (isHexval)
                                {
                                    zeitstempel = DateTime.MinValue;
                                    continue;
                                }

                                if (zeitstempel > lastReadOut || initialauslesung)
                                {
                                    if (alreadyDone == false)
                                    {
                                        AddMesswert(
                                            T_LogMessdaten,
                                            zeitstempel,
                                            MesskanalList[halfsec],
                                            (value >> 1) & 1,
                                            Sichten);
                                    }
                                }
                                break;
                        }
                    }

                    // halfsec back at 0 means every channel of the section got its cell for this
                    // timestamp.
                    halfsec = (halfsec + 1) % MesskanalList.Count;
                    if (halfsec == 0)
                    {
                        // A completed round records its time and raises the module's poll date;
                        // when it was new, checkDate and the affected channel list are updated.
                        if (alreadyDone == false)
                        {
                            DoneZeitstempel.Add(zeitstempel);
                            if (zeitstempel > Modul.TTRFtpARCHPollDoneDate)
                            {
                                Modul.TTRFtpARCHPollDoneDate = zeitstempel;
                            }

                            if (zeitstempel > lastReadOut || initialauslesung)
                            {
                                if (zeitstempel < checkDate)
                                {
                                    checkDate = zeitstempel;
                                }

                                foreach (Class_RealerMesskanal messkanal in MesskanalList)
                                {
                                    if (messchannelAffected.Contains(messkanal) == false)
                                    {
                                        messchannelAffected.Add(messkanal);
                                    }
                                }
                            }
                        }

                        // The next round's time is one section interval later, and alreadyDone is
                        // checked again for it.
                        zeitstempel = zeitstempel.AddMinutes(gap);
                        alreadyDone = DoneZeitstempel.Contains(zeitstempel);
                    }
                }

                // The progress bar spans progressBar_from to progressBar_from + progressBar_span
                // in proportion to the rows read.
                Global.SetProgressBar(progressBar_from + (progressBar_span * (float)csvLine) / csvData.Length);
                if ((csvLine % 100L) == 0L)
                {
                    // Every 100 rows the UI thread processes pending messages, which also lets
                    // Global.Break be set.
                    Application.DoEvents();
                }

                // Cancelling returns before the reduction intervals, affected channels and module
                // are saved.
                if (Global.Break)
                {
                    return;
                }
            }

            foreach (Class_RealerMesskanal messkanal2 in messchannelAffected)
            {
                // Same rule as the buffer path: ReduktionsIntervall * 15 must reach the largest
                // interval seen; 1 with an interval of 40 becomes 3.
                if (messkanal2.ReduktionsIntervall * 15 < intervall)
                {
                    while (messkanal2.ReduktionsIntervall * 15 < intervall)
                    {
                        messkanal2.ReduktionsIntervall++;
                    }

                    messkanal2.Save("ReduktionsIntervall", messkanal2.ReduktionsIntervall);
                }

                // Channels are added to the caller's list without duplicates, so repeated imports
                // accumulate into it.
                if (AffectedChannels.Contains(messkanal2) == false)
                {
                    AffectedChannels.Add(messkanal2);
                }
            }

            // The last battery value is applied only when it is positive and the final running
            // time equals the module's Zeitstempel.
            if ((batvoltage > 0f) && (zeitstempel == Modul.Zeitstempel))
            {
                Modul.SetBatteriekapazität(batvoltage);
            }

            Modul.Save();
        }

    }
}
