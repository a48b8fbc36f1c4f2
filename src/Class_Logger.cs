/*
 * Runs timed readouts of a module's log memory and decodes the words read into timestamped
 * measurements. Class_Logger drives a WinForms timer: DoReadOut arms it, and each tick either
 * sends a memory-read request through the station's TTR receiver or raises the static readout
 * callback. ReadOutDone or the fourth tick stops it. ReadLogData holds one readout's word buffer,
 * its per-block received flags and Speicherzeiger, and FirstBlock, FirstWord and FirstTimestamp
 * find where the oldest contiguous data begins. The two AnalyseLogData overloads walk that ring
 * from the first timestamp marker up to Speicherzeiger. One stores values in the T_LogMessdaten
 * recordset through AddNewMesswert; the other builds semicolon-separated text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// The readout state lives in ReadOutTimer: IsReadingOut is just ReadOutTimer.Enabled, so
    /// DoReadOut, ReadOutDone and the tick handler coordinate only by enabling and disabling that
    /// timer.
    /// </summary>
    public class Class_Logger
    {
        /// <summary>
        /// 2048 blocks of 32 words give MemoryWords = 65536, the size of ReadLogData.Buffer.
        /// </summary>
        public const int MemoryBlocks = 2048;
        public const int MemoryWords = MemoryBlocks * 32;
        /// <summary>
        /// The log ring is 4 blocks shorter: 2044 blocks, or 65408 words. The word scans in
        /// ModulHasMoreData, FirstTimestamp and AnalyseLogData wrap at these values, while
        /// FirstBlock wraps its block flags at MemoryBlocks.
        /// </summary>
        public const int LogdatenSpeicherBlocks = MemoryBlocks - 4;
        public const int LogdatenSpeicherWords = LogdatenSpeicherBlocks * 32;
        public delegate void readOutCallback(object sender, ReadOut_EventArgs e);
        /// <summary>
        /// Static handler shared by all instances. Each logger subscribes it to DoReadOutEvent, in
        /// the constructor if it is already set, otherwise in DoReadOut; if it is still null there,
        /// DoReadOut does nothing.
        /// </summary>
        public static readOutCallback ReadOutCallback = null;
        public Class_Modul Modul;
        public DateTime ReadOutDate = DateTime.MinValue;

        /// <summary>
        /// Set only by ReadOutDone(true); DoReadOut without force is ignored until six hours after
        /// it.
        /// </summary>
        private DateTime AutoReadOutDate = DateTime.MinValue;
        private readonly Timer ReadOutTimer = new Timer();
        /// <summary>
        /// Ticks of the current readout: reset by DoReadOut, raised by each tick, lowered by
        /// ReadOutBusy; the fourth tick ends the readout as a timeout.
        /// </summary>
        private byte             ReadOutFailCounter;
        /// <summary>
        /// Query config of the current readout; while it is null, the TTR branch of the tick
        /// handler is never taken.
        /// </summary>
        private LogdatenabfrageConfig? mLogdatenabfrageConfig = null;

        private event ReadOut_EventHandler DoReadOutEvent;

        public Class_Logger(Class_Modul Modul)
        {
            this.Modul = Modul;
            if (ReadOutCallback != null)
            {
                // DoReadOut subscribes again only when the event has no handler, so the callback
                // is not added twice.
                DoReadOutEvent += new ReadOut_EventHandler(ReadOutCallback);
            }
            ReadOutTimer.Tick += ReadOutTimer_Tick;
        }
        ~Class_Logger() { }

        /// <summary>
        /// Starts a readout unless one is running. Without force it is ignored within six hours of
        /// the last success; e.g. a success at 08:00 UTC makes DoReadOut(false) a no-op until 14:00
        /// UTC. The first attempt runs at the first tick, 500 ms later.
        /// </summary>
        public void DoReadOut(bool force, LogdatenabfrageConfig? AbfrageConfig = null)
        {
            if (ReadOutTimer.Enabled) return;
            if (!force && AutoReadOutDate.AddHours(6) > DateTime.UtcNow) return;
            if (DoReadOutEvent == null)
            {
                if (ReadOutCallback != null)
                {
                    DoReadOutEvent += new ReadOut_EventHandler(ReadOutCallback);
                }
                else
                {
                    return;
                }
            }
            // Stored even when null, so the config of an earlier readout never carries over.
            mLogdatenabfrageConfig = AbfrageConfig;
            ReadOutFailCounter = 0;
            ReadOutTimer.Interval = 500;
            ReadOutTimer.Enabled = true;
        }

        /// <summary>
        /// Never null for callers: without a stored config it returns a default with interface
        /// none, date MinValue and date range type, which fails the TTR4 test in the tick handler.
        /// </summary>
        public LogdatenabfrageConfig LogdatenabfrageConfig
        {
            get
            {
                if (mLogdatenabfrageConfig != null)
                {
                    return (LogdatenabfrageConfig)mLogdatenabfrageConfig;
                }
                return new LogdatenabfrageConfig()
                {
                    Abfrageschnittstelle = Logdatenabfrageschnittstelle.none,
                    Abfragedatum = DateTime.MinValue,
                    AbfrageTyp = Logdatenabfragebereichstyp.Datum,
                };
            }
        }
        /// <summary>
        /// Returns false when no readout is running, so a late or duplicate completion is ignored.
        /// Only success refreshes AutoReadOutDate, so after a failure the six-hour gate stays open.
        /// </summary>
        public bool ReadOutDone(bool success)
        {
            if (!ReadOutTimer.Enabled) return false;
            ReadOutTimer.Enabled = false;
            if (success) AutoReadOutDate = DateTime.UtcNow;
            return true;
        }
        public bool IsReadingOut { get { return ReadOutTimer.Enabled; } }
        /// <summary>
        /// Undoes one tick's increment so a busy module gets another try before the fourth-tick
        /// timeout; it never goes below zero.
        /// </summary>
        public void ReadOutBusy()
        {
            if (ReadOutFailCounter > 0) ReadOutFailCounter--;
        }

        /// <summary>
        /// Each tick is one attempt. The first tick comes after 500 ms and later ones every 2
        /// minutes, so without ReadOutBusy the timeout fires on the fourth tick, about 6.5 minutes
        /// after DoReadOut.
        /// </summary>
        private void ReadOutTimer_Tick(object sender, EventArgs e)
        {
            var args = new ReadOut_EventArgs(false);
            // While this tick runs, including the Application.DoEvents call below, the interval is
            // 30 minutes; every path that reaches the end of the method sets it back to 2 minutes.
            ReadOutTimer.Interval = 1800000;
            // Only a Global.Master instance reads out; elsewhere the timer just stops without
            // raising the event or calling ReadOutDone, so AutoReadOutDate stays unchanged.
            if (!Global.Master)
            {
                ReadOutTimer.Enabled = false;
                return;
            }
            ReadOutFailCounter++;
            // The timer is disabled directly, not through ReadOutDone, so a timeout never updates
            // AutoReadOutDate. The callback learns of it from args.Timeout.
            if (ReadOutFailCounter == 4)
            {
                ReadOutTimer.Enabled = false;
                args.Timeout = true;
                DoReadOutEvent?.Invoke(this, args);
            }
            else if (Modul.Funkverbindung && Modul.Standort != null
                && Modul.Standort.HasTTR
                && Modul.Standort.ReceiverTyp == Class_Standort.ReceiverType.TTR
                && Modul.Standort.AssignedTTR.Poll
                && Modul.Standort.AssignedTTR.Url != ""
                && mLogdatenabfrageConfig != null
                && this.LogdatenabfrageConfig.Abfrageschnittstelle == Logdatenabfrageschnittstelle.TTR4)
            {
                // The TTR branch runs only when the module has a radio link, its location's
                // assigned TTR receiver polls a non-empty URL, and the caller passed a config
                // asking for the TTR4 interface. Every other case raises the callback instead.
                bool useDate = this.LogdatenabfrageConfig.AbfrageTyp == Logdatenabfragebereichstyp.Datum;
                // In date mode the start value is the whole minutes between Abfragedatum and now,
                // cast to ushort, and the end argument is 0; e.g. a date 2 hours ago gives 120. In
                // block mode BlockBegin and BlockEnd go with the block-range request type.
                ushort block = useDate ? (ushort)(DateTime.Now - this.LogdatenabfrageConfig.Abfragedatum).TotalMinutes :
                    this.LogdatenabfrageConfig.BlockBegin;
                if (Modul.SendModulMessage(useDate ? Class_TTP.PTYPE.MEM_READ_LD : Class_TTP.PTYPE.MEM_READ_LD_BLOCK, ref block, useDate ? (ushort)0 :
                    this.LogdatenabfrageConfig.BlockEnd, false))
                {
                    System.Threading.Thread.Sleep(1000);
                    Application.DoEvents();
                    Global.Debug("ReadOut " + Modul.FullSlashName + " success (try " + ReadOutFailCounter.ToString() + ")");
                    // Register 5010 of the assigned receiver is written with 0 for this module's
                    // Modbus address in both the success and the failure branch.
                    Modul.Standort.AssignedTTR.WriteDataEx(5010, 0, Modul.ModbusAdresse);
                    // The query date is passed to SetReadOutDate when it is older than the
                    // module's ReadOutDate, or, for mixed-signal and sensor-actuator modules,
                    // older than their TTRFtpARCHPollDoneDate. E.g. a ReadOutDate of today and a
                    // query for last week sets last week.
                    if (this.LogdatenabfrageConfig.Abfragedatum < Modul.logger.ReadOutDate ||
                        (Modul.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL &&
                        this.LogdatenabfrageConfig.Abfragedatum < ((Class_Mixedsignalmodul)Modul).TTRFtpARCHPollDoneDate) ||
                        (Modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL &&
                        this.LogdatenabfrageConfig.Abfragedatum < ((Class_Sensoraktormodul)Modul).TTRFtpARCHPollDoneDate))
                    {
                        Modul.SetReadOutDate(this.LogdatenabfrageConfig.Abfragedatum);
                    }
                    // The receiver's FTP poll runs before the readout is marked successful;
                    // ReadOutDone(true) then stops the timer and records the time for the six-hour
                    // gate.
                    Modul.Standort.AssignedTTR.PollFtp(500, Modul);
                    ReadOutDone(true);
                }
                else
                {
                    // A failed send leaves the timer running, so the next tick two minutes later
                    // retries until the fourth tick reports a timeout.
                    Modul.Standort.AssignedTTR.WriteDataEx(5010, 0, Modul.ModbusAdresse);
                    Global.Debug("ReadOut " + Modul.FullSlashName + " failed (try " + ReadOutFailCounter.ToString() + ")");
                }
            }
            else
            {
                // The callback gets Timeout false; the timer keeps running until ReadOutDone stops
                // it or the fourth tick times out.
                DoReadOutEvent?.Invoke(this, args);
            }
            ReadOutTimer.Interval = 120000;
        }

        /// <summary>
        /// DbFields and DbValues are parallel lists, the column name and the value persisted for
        /// this logger; new lists are built on each access.
        /// </summary>
        internal List<object> DbFields { get { return new List<object>() { "ReadOutDate" }; } }
        internal List<object> DbValues { get { return new List<object>() { ReadOutDate }; } }



        /// <summary>
        /// One readout's copy of module log memory. Buffer holds the words and mBlockReceived marks
        /// which 32-word blocks have arrived. Speicherzeiger is the word index where the scans
        /// stop; the scans walk backwards from it to find the oldest received data.
        /// </summary>
        public class ReadLogData : ICloneable
        {
            public ushort[] Buffer = new ushort[MemoryWords];
            private bool[] mBlockReceived = new bool[MemoryBlocks];
            public Class_TTP.KANAL Kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;
            public byte ReadoutFailCounter;
            public int Speicherzeiger;
            public int RequestTrigger = -1;
            public Class_Modul Modul;
            public bool ShowMessageBox;
            public bool Debugauslesung;
            /// <summary>
            /// Distinct blocks marked received; ModulHasMoreData compares it with
            /// LogdatenSpeicherBlocks.
            /// </summary>
            private int mBlockReadCount;


            public ReadLogData() { ResetBlockReceived(); }

            public bool this[int index] { get { return mBlockReceived[index]; } }

            /// <summary>
            /// A duplicate returns false and leaves the count unchanged, so mBlockReadCount counts
            /// each block once; a BlockNum outside 0 to 2047 throws.
            /// </summary>
            public bool SetBlockReceived(int BlockNum)
            {
                if (mBlockReceived[BlockNum]) return false;
                mBlockReadCount++;
                mBlockReceived[BlockNum] = true;
                return true;
            }
            public void ResetBlockReceived()
            {
                for (int i = 0; i < MemoryBlocks; i++)
                {
                    mBlockReceived[i] = false;
                }
                mBlockReadCount = 0;
            }

            /// <summary>
            /// Buffer and the block flags are copied so the clone can change independently; Modul
            /// is shared by reference.
            /// </summary>
            public object Clone()
            {
                return new ReadLogData()
                {
                    Buffer = (ushort[])this.Buffer.Clone(),
                    mBlockReceived = (bool[])this.mBlockReceived.Clone(),
                    Kanal = this.Kanal,
                    Speicherzeiger = this.Speicherzeiger,
                    ReadoutFailCounter = this.ReadoutFailCounter,
                    Modul = this.Modul,
                    ShowMessageBox = this.ShowMessageBox,
                    Debugauslesung = this.Debugauslesung,
                    RequestTrigger = this.RequestTrigger,
                    mBlockReadCount = this.mBlockReadCount
                };
            }

            /// <summary>
            /// Goes through the module's logger, so an override of FirstTimestamp decides the
            /// decoding; MaxValue means no module, no logger or no timestamp.
            /// </summary>
            public DateTime FirstTimeStamp()
            {
                if (Modul != null && Modul.logger != null)
                {
                    return Modul.logger.FirstTimestamp(this);
                }
                return DateTime.MaxValue;
            }
            /// <summary>
            /// Returns -1 when FirstBlock finds nothing. If the oldest block differs from the
            /// pointer's block, its first word is returned; e.g. Speicherzeiger 100 (block 3) with
            /// blocks 1 to 3 received gives 32. Otherwise, including when every block was received,
            /// the word after the pointer is returned, here 101.
            /// </summary>
            public int FirstWord()
            {
                int firstBlock = FirstBlock();
                if (firstBlock == -1) return -1;
                if (firstBlock != Speicherzeiger / 32)
                {
                    return firstBlock * 32;
                }
                else
                {
                    return (Speicherzeiger + 1) % LogdatenSpeicherWords;
                }
            }
            /// <summary>
            /// Walks backwards over received blocks from the pointer's block, wrapping from 0 to
            /// 2047, then steps one forward to the oldest block of that run. Coming back to the
            /// start means every block is received, and the pointer's block is returned.
            /// </summary>
            public int FirstBlock()
            {
                int startBlock = Speicherzeiger / 32;
                int block = startBlock;
                while (mBlockReceived[block])
                {
                    if (--block < 0) block += MemoryBlocks;
                    if (block == startBlock) return startBlock;
                }
                if (++block >= MemoryBlocks) block -= MemoryBlocks;
                // If the pointer's block was not received, the loop never ran and this tests the
                // block after it; if that is missing too, -1 is returned.
                if (mBlockReceived[block]) return block;
                return -1;
            }

            /// <summary>
            /// False when all 2044 log blocks were counted, or when an erased word 0xFFFF turns up
            /// in a received block while scanning back from just before Speicherzeiger, which marks
            /// the start of written data. True once the scan reaches a block not yet received.
            /// </summary>
            public bool ModulHasMoreData()
            {
                if (mBlockReadCount == LogdatenSpeicherBlocks) return false;
                int pos = Speicherzeiger - 1;
                if (pos < 0) pos = LogdatenSpeicherWords - 1;
                // The inner loop steps down until pos reaches word 31 of the previous block, so
                // the outer test checks one block at a time; wrapping from 0 gives 65407, which
                // also ends in 31. E.g. from 99 it checks words 99 to 96, then tests block 2 at
                // word 95.
                while (mBlockReceived[pos / 32])
                {
                    do
                    {
                        if (Buffer[pos] == 0xFFFF) return false;
                        if (--pos < 0) pos = LogdatenSpeicherWords - 1;
                    } while (pos % 32 != 31);
                }
                return true;
            }
        }

        /// <summary>
        /// Same backward walk as FirstBlock, but over the 2044 log blocks, returning the first word
        /// of the oldest block in the run. It returns Speicherzeiger itself when every log block is
        /// received or the block after the walk is missing; FirstTimestamp treats that as nothing
        /// to analyse.
        /// </summary>
        protected static int FirstTimestampAnalyseStart(ReadLogData logData)
        {
            int pos = logData.Speicherzeiger / 32;
            while (logData[pos])
            {
                if (--pos < 0) pos += LogdatenSpeicherBlocks;
                if (pos == logData.Speicherzeiger / 32) return logData.Speicherzeiger;
            }
            pos = (pos + 1) % LogdatenSpeicherBlocks;
            if (logData[pos]) return pos * 32;
            return logData.Speicherzeiger;
        }
        /// <summary>
        /// A marker is an odd word (bit 0 set) right after an even word; an erased 0xFFFF before it
        /// counts as even, and 0xFFFF and 0x8080 are never markers. The word after the marker holds
        /// the date. Returns DateTime.MaxValue when the scan reaches Speicherzeiger first.
        /// </summary>
        public virtual DateTime FirstTimestamp(ReadLogData logData)
        {
            int pos = FirstTimestampAnalyseStart(logData);

            if (pos == logData.Speicherzeiger) return DateTime.MaxValue;
            int oldArchiv = logData.Buffer[pos];
            // Skips forward to the first marker; oldArchiv holds the previous word so the
            // even-to-odd change can be seen.
            while ((oldArchiv & 1) != 0 || ((logData.Buffer[pos] & 1) != 1 || logData.Buffer[pos] == 65535 || logData.Buffer[pos] == 32896))
            {
                oldArchiv = logData.Buffer[pos];
                if (oldArchiv == 65535) oldArchiv = 0;
                pos = (pos + 1) % LogdatenSpeicherWords;
                if (pos == logData.Speicherzeiger) return DateTime.MaxValue;
            }
            if (pos == logData.Speicherzeiger) return DateTime.MaxValue;


            do
            {
                int thisArchiv = logData.Buffer[pos];
                if (thisArchiv == 65535 || thisArchiv == 32896)
                {
                    pos = (pos + 1) % LogdatenSpeicherWords;
                    if (pos == logData.Speicherzeiger) return DateTime.MaxValue;
                    oldArchiv = thisArchiv;
                }
                else if ((oldArchiv & 1) == 0 && (thisArchiv & 1) == 1)
                {
                    if ((pos + 1) % LogdatenSpeicherWords == logData.Speicherzeiger) return DateTime.MaxValue;
                    // Date word: year = 2000 + date/512, month = bits 5 to 8, day = bits 0 to 4.
                    // Bits 1 to 7 of the marker give the time in quarter hours. E.g. date 10863 is
                    // 2021-03-15, and a marker low byte of 77 gives 38, i.e. 09:30.
                    int myDate = logData.Buffer[(pos + 1) % LogdatenSpeicherWords];
                    int myTime = (thisArchiv & 0xFF) >> 1;
                    try
                    {
                        return new DateTime(2000 + myDate / 512, myDate % 512 / 32, myDate % 32, myTime / 4, (myTime % 4) * 15, 0);
                    }
                    catch
                    {
                        // An impossible date or time, such as month 0 or an hour above 23, throws.
                        // The marker and date word are then skipped, and oldArchiv = 1 keeps the
                        // following word from counting as a marker.
                        pos = (pos + 1) % LogdatenSpeicherWords;
                        if (pos == logData.Speicherzeiger) return DateTime.MaxValue;
                        pos = (pos + 1) % LogdatenSpeicherWords;
                        if (pos == logData.Speicherzeiger) return DateTime.MaxValue;
                        oldArchiv = 1;
                    }
                }

                pos = (pos + 1) % LogdatenSpeicherWords;

            } while (pos != logData.Speicherzeiger);
            return DateTime.MaxValue;
        }

        /// <summary>
        /// Decodes the ring from FirstWord to Speicherzeiger into measurement records. After each
        /// marker, data words go to the channels of Kanalliste in order; after the last channel the
        /// time moves on 15 minutes and the next word belongs to the first channel again. A null
        /// Kanalliste is replaced by an empty list.
        /// </summary>
        internal static void AnalyseLogData(Form_LogIt Main, ReadLogData logData, byte signalstärke, ref List<Class_RealerMesskanal> Kanalliste)
        {
            ADODB.Recordset messdaten = new ADODB.Recordset();
            ushort oldArchiv;
            DateTime myDateTime = new DateTime(2000, 1, 1);
            bool timeInOrder = true;
            bool timeInFuture = false;
            DateTime currentTimeUtc;
            {
                // Limit for plausible timestamps: local now plus five minutes, converted to UTC.
                DateTime date = DateTime.Now;
                date = date.AddMinutes(5);
                currentTimeUtc = date.ToUniversalTime();
            }
            bool useTimeInfo = true;

            // Ring distance from the first word to the pointer, wrapped at 65408, used to scale
            // the progress bar; e.g. first word 65000 and pointer 200 give 608.
            int firstWord = logData.FirstWord();
            int lenLogData = logData.Speicherzeiger - firstWord;
            if (lenLogData < 0) lenLogData += LogdatenSpeicherWords;

            if (Kanalliste == null)
            {
                Kanalliste = new List<Class_RealerMesskanal>();
            }

            // Same marker search as in FirstTimestamp; if no marker comes before the pointer, the
            // method returns before the database is opened.
            uint archiv = (uint)logData.FirstWord();
            oldArchiv = logData.Buffer[archiv];
            while (((oldArchiv & 1) != 0 || (logData.Buffer[archiv] & 1) != 1 || logData.Buffer[archiv] == 65535 || logData.Buffer[archiv] == 32896) && archiv != logData.Speicherzeiger)
            {
                oldArchiv = logData.Buffer[archiv];
                if (oldArchiv == 65535) oldArchiv = 0;
                archiv = (archiv + 1) % LogdatenSpeicherWords;
            }
            if (archiv == logData.Speicherzeiger) return;

            foreach (Class_RealerMesskanal Messkanal in Kanalliste) //die Zeitstempel, die für die Kanäle gesetzt waren, werden rückgesetzt
            {
                // Starting at MaxValue lets AddNewMesswert keep the earliest timestamp written in
                // this run.
                Messkanal.Korrekturzeitstempel = DateTime.MaxValue;
            }

            // Index into Kanalliste of the channel that the next data word belongs to.
            int archiv2 = 0;
            if (logData.Modul.Datenbank == null)
            {
                MessageBox.Show(language.Form_LogIt_AnalyseLogdata_Fehler + "\r\n(Open Database)", language.Form_LogIt_AnalyseLogdata_kein_Speichern_möglich, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (!DB.RsOpen(logData.Modul.Datenbank, messdaten, "T_LogMessdaten"))
            {
                MessageBox.Show(language.Form_LogIt_AnalyseLogdata_Fehler + "\r\n(Open recordset)", language.Form_LogIt_AnalyseLogdata_kein_Speichern_möglich, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            while (true)
            {
                ushort thisArchiv = logData.Buffer[archiv];
                // The fillers 0xFFFF and 0x8080 move neither the channel index nor the time. They
                // still become oldArchiv, so an odd word after 0xFFFF is no marker here, but one
                // after 0x8080 is.
                if (thisArchiv == 65535 || thisArchiv == 32896)
                {
                    archiv = (archiv + 1) % LogdatenSpeicherWords;
                    if (archiv == logData.Speicherzeiger) break;
                    oldArchiv = thisArchiv;
                }
                else if ((oldArchiv & 1) == 0 && (thisArchiv & 1) == 1)
                {
                    int myDate = logData.Buffer[(archiv + 1) % LogdatenSpeicherWords];
                    int myTime = (thisArchiv & 0xFF) >> 1;
                    // The marker's high byte times 0.02 feeds the battery capacity calculation;
                    // e.g. 150 gives 3.0.
                    int mySignal = thisArchiv >> 8;
                    try
                    {
                        myDateTime = new DateTime(2000 + myDate / 512, myDate % 512 / 32, myDate % 32, myTime / 4, (myTime % 4) * 15, 0);
                        logData.Modul.Batteriekapazität = Class_Modul.BerechneBatteriekapazität(logData.Modul.Startdatum, mySignal * 0.02f);
                        Global.Debug("timestamp: " + myDateTime.ToString());
                        // Marker and date word are both consumed, and archiv2 = 0 assigns the next
                        // data word to the first channel.
                        archiv = (archiv + 1) % LogdatenSpeicherWords;
                        if (archiv == logData.Speicherzeiger) break;
                        archiv = (archiv + 1) % LogdatenSpeicherWords;
                        if (archiv == logData.Speicherzeiger) break;
                        oldArchiv = thisArchiv;
                        archiv2 = 0;
                    }
                    catch
                    {
                        Global.Debug("Error in timestamp @ " + archiv.ToString() + ". Date = " + myDate.ToString() + "    Time = " + myTime.ToString());
                        // A bad timestamp clears useTimeInfo for the rest of the run, so later
                        // timestamps no longer raise ReadOutDate. The scan then resyncs to the
                        // next even-to-odd marker and skips the data words in between; myDateTime
                        // keeps its last value.
                        useTimeInfo = false;
                        archiv = (archiv + 1) % LogdatenSpeicherWords;
                        if (archiv == logData.Speicherzeiger) break;
                        archiv = (archiv + 1) % LogdatenSpeicherWords;
                        if (archiv == logData.Speicherzeiger) break;
                        oldArchiv = 1;
                        while (((oldArchiv & 1) != 0 || (logData.Buffer[archiv % LogdatenSpeicherWords] & 1) != 1 || logData.Buffer[archiv % LogdatenSpeicherWords] == 65535 || logData.Buffer[archiv % LogdatenSpeicherWords] == 32896) && archiv != logData.Speicherzeiger)
                        {
                            oldArchiv = logData.Buffer[archiv];
                            archiv = (archiv + 1) % LogdatenSpeicherWords;
                        }
                        if (archiv == logData.Speicherzeiger)
                            break;
                    }
                }
                else
                {
                    // The word is not stored, and since archiv2 and myDateTime do not advance,
                    // every data word up to the next valid marker is rejected the same way. The
                    // message box appears once per run.
                    if (myDateTime > currentTimeUtc)
                    {
                        Global.Debug("timestamp " + myDateTime.ToString() + " rejected");
                        if (!timeInFuture)
                        {
                            MessageBox.Show(
                                language.Form_LogIt_AnalyseLogdata_Zeitstempel_in_Zukunft.Replace("<zeitstempel>", myDateTime.ToLocalTime().ToString()),
                                language.Form_LogIt_Fehlerhafter_Zeitstempel, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            timeInFuture = true;
                        }
                    }
                    else
                    {
                        // ReadOutDate follows the newest timestamp that carried data, unless a bad
                        // timestamp came earlier.
                        if (myDateTime > logData.Modul.logger.ReadOutDate && useTimeInfo)
                        {
                            logData.Modul.logger.ReadOutDate = myDateTime;
                        }
                        if (archiv2 < Kanalliste.Count) switch (Kanalliste[archiv2].Kanaltyp)
                        {
                            case Class_Messkanal.KANALTYP.TEMPERATUR:
                            case Class_Messkanal.KANALTYP.FEUCHTE:
                                {
                                    // Temperature and humidity words are signed hundredths; e.g.
                                    // 0xFF38 is -200 and gives -2.00. Counter words are used
                                    // unsigned.
                                    double _wert = (short)thisArchiv * 0.01;
                                    AddNewMesswert(Kanalliste[archiv2], messdaten, myDateTime, timeInOrder, _wert);
                                }
                                break;
                            case Class_Messkanal.KANALTYP.ZÄHLER:
                                {
                                    double _wert = thisArchiv;
                                    AddNewMesswert(Kanalliste[archiv2], messdaten, myDateTime, timeInOrder, _wert);
                                }
                                break;
                            case Class_Messkanal.KANALTYP.STATUS:
                                {
                                    // Status channels share one word. The bit tested is 0x02
                                    // shifted left by the Datentyp value minus 11; the subtraction
                                    // binds before the shift, so 11 tests 0x02 and 12 tests 0x04.
                                    // A following status channel reads the same word, and a third
                                    // of type eDT_DIO1 reads bit 0x08; archiv2 advances for each,
                                    // so up to three status channels use one word.
                                    double _wert = ((thisArchiv & (0x02 << (int)Kanalliste[archiv2].Datentyp - 11)) == 0) ? 0 : 1;
                                    AddNewMesswert(Kanalliste[archiv2], messdaten, myDateTime, timeInOrder, _wert);
                                    if (Kanalliste.Count - 1 > archiv2 && Kanalliste[archiv2 + 1].Kanaltyp == Class_Messkanal.KANALTYP.STATUS)
                                    {
                                        archiv2++;
                                        _wert = ((thisArchiv & (0x02 << (int)Kanalliste[archiv2].Datentyp - 11)) == 0) ? 0 : 1;
                                        AddNewMesswert(Kanalliste[archiv2], messdaten, myDateTime, timeInOrder, _wert);
                                        if (Kanalliste.Count - 1 > archiv2 && Kanalliste[archiv2 + 1].Kanaltyp == Class_Messkanal.KANALTYP.STATUS
                                            && Kanalliste[archiv2 + 1].Datentyp == Class_TTP.TTX_DATA.eDT_DIO1)
                                        {
                                            archiv2++;
                                            _wert = ((thisArchiv & 0x08) == 0) ? 0 : 1;
                                            AddNewMesswert(Kanalliste[archiv2], messdaten, myDateTime, timeInOrder, _wert);
                                        }
                                    }
                                }
                                break;
                        }
                        // After the last channel the row is complete: the index wraps and the next
                        // row is 15 minutes later.
                        archiv2++;
                        if (archiv2 == Kanalliste.Count)
                        {
                            archiv2 = 0;
                            myDateTime = myDateTime.AddMinutes(15);
                        }
                    }
                    archiv = (archiv + 1) % LogdatenSpeicherWords;
                    if (archiv == logData.Speicherzeiger) break;
                    oldArchiv = thisArchiv;
                }
                // Progress runs from 87.5 to 100 percent in proportion to the ring distance walked
                // so far.
                int bufferLen = (int)archiv - firstWord;
                if (bufferLen < 0) bufferLen += LogdatenSpeicherWords;
                Global.SetProgressBar((int)(87.5 + 12.5 * bufferLen / lenLogData));
            }
            messdaten.Close();

            foreach (Class_RealerMesskanal Messkanal in Kanalliste)
                Messkanal.RecalculateLogCounterMesurementData(Main);

            logData.Modul.DbKillDoubles();
            Global.SetProgressBar(0);
            if (logData.Modul == Main.treeView_Main.SelectedNode)
            {
                Main.RenewVisibleScreen(1000, false);
            }
            // Save comes after every change made to the module during decoding, including battery
            // capacity and field strength.
            logData.Modul.Feldstärke = signalstärke;
            logData.Modul.Save();
            Main.UpdateÜbersicht(logData.Modul, true);
        }

        /// <summary>
        /// Skips a value more than five minutes past UtcNow or not later than the channel's
        /// DateDatenreduziert. Time and value are passed as ToString strings, so their format
        /// follows the current culture. The channel's Wert follows the newest timestamp written,
        /// and Korrekturzeitstempel keeps the oldest.
        /// </summary>
        private static void AddNewMesswert(Class_RealerMesskanal Messkanal, ADODB.Recordset messdaten, DateTime zeitstempel, bool timeInOrden, double wert)
        {
            if (zeitstempel > DateTime.UtcNow.AddMinutes(5))
            {
                Global.Debug("Class_Logger::AddNewMesswert(" + zeitstempel.ToString() + ") Value rejected because the time stamp is in the future");
                return;
            }
            if (zeitstempel <= Messkanal.DateDatenreduziert)
            {
                return;
            }
            messdaten.AddNew(new object[]
            {
                "KanalID",
                "Zeitstempel",
                "Wert",
                "HashString",
                "Bemerkung"
            }, new object[]
            {
                Messkanal.ID,
                zeitstempel.ToString(),
                wert.ToString(),
                Messkanal.HashString(zeitstempel, wert),
                timeInOrden ? "" : language.Form_LogIt_AnalyseLogdata_vermutlich_falsche_Systemzeit
            });
            if (zeitstempel > Messkanal.Zeitstempel)
            {
                Messkanal.Wert = wert;
                Messkanal.Zeitstempel = zeitstempel;
            }
            if (zeitstempel < Messkanal.Korrekturzeitstempel)
            {
                Messkanal.Korrekturzeitstempel = zeitstempel;
            }
        }

        /// <summary>
        /// Builds semicolon-separated text instead of writing to the database: a header of
        /// Timestamp, Batt and each channel's Bezeichnung, then one line per 15-minute row. Returns
        /// an empty string for a null or empty channel list, when FirstWord equals Speicherzeiger,
        /// or when no marker exists.
        /// </summary>
        internal static string AnalyseLogData(Class_Logger.ReadLogData logData, List<Class_RealerMesskanal> Kanalliste)
        {
            string toRetour = "Timestamp;Batt";
            ushort oldArchiv;
            DateTime myDateTime = new DateTime(2000, 1, 1);
            uint archiv;
            int archiv2 = 0;
            int batt = 0;

            if (Kanalliste == null)
            {
                return "";
            }
            if (Kanalliste.Count == 0)
            {
                return "";
            }
            foreach (Class_RealerMesskanal Messkanal in Kanalliste)
            {
                toRetour += ";" + Messkanal.Bezeichnung;
            }
            toRetour += "\r\n";
            if (logData.FirstWord() == logData.Speicherzeiger)
            {
                return "";
            }
            // Unlike the database overload, the marker search starts at the word after
            // Speicherzeiger, not at FirstWord.
            archiv = (uint)(logData.Speicherzeiger + 1) % LogdatenSpeicherWords;
            oldArchiv = logData.Buffer[archiv];
            while ((oldArchiv & 1) != 0 || ((logData.Buffer[archiv] & 1) != 1 || (logData.Buffer[archiv] == 65535 || logData.Buffer[archiv] == 32896)))
            {
                oldArchiv = logData.Buffer[archiv];
                if (oldArchiv == 65535) oldArchiv = 0;
                archiv = (archiv + 1) % LogdatenSpeicherWords;
                if (archiv == logData.Speicherzeiger) return "";
            }

            while (true)
            {
                ushort thisArchiv = logData.Buffer[archiv];
                if (thisArchiv == 65535 || thisArchiv == 32896)
                {
                    archiv = (archiv + 1) % LogdatenSpeicherWords;
                    if (archiv == logData.Speicherzeiger) break;
                    oldArchiv = thisArchiv;
                }
                else if ((oldArchiv & 1) == 0 && (thisArchiv & 1) == 1)
                {
                    int myDate = logData.Buffer[(archiv + 1) % LogdatenSpeicherWords];
                    int myTime = (thisArchiv & 0xFF) >> 1;
                    // The battery byte is kept until the next row starts and then reset, so e.g.
                    // 150 shows as 3 in the Batt column of the first row after the marker only.
                    batt = thisArchiv >> 8;
                    try
                    {
                        myDateTime = new DateTime(2000 + myDate / 512, myDate % 512 / 32, myDate % 32, myTime / 4, (myTime % 4) * 15, 0);
                        for (int i = 0; i < 2; i++)
                        {
                            archiv = (archiv + 1) % LogdatenSpeicherWords;
                            if (archiv == logData.Speicherzeiger) break;
                        }
                        if (archiv == logData.Speicherzeiger) break;
                        oldArchiv = thisArchiv;
                        archiv2 = 0;
                    }
                    catch
                    {
                        // The error goes into the output text, and later timestamps are still
                        // used, since this overload has no useTimeInfo flag.
                        toRetour += "\r\nError in timestamp @ " + archiv.ToString() + ". Date = " + myDate.ToString() + "    Time = " + myTime.ToString();
                        for (int i = 0; i < 2; i++)
                        {
                            archiv = (archiv + 1) % LogdatenSpeicherWords;
                            if (archiv == logData.Speicherzeiger) break;
                        }
                        oldArchiv = 1;
                        thisArchiv = logData.Buffer[archiv];
                        // Resyncs to the next even-to-odd marker, skipping the data words in
                        // between; reaching the pointer ends the text.
                        while (((oldArchiv & 1) != 0 || (thisArchiv & 1) != 1 || thisArchiv == 65535 || thisArchiv == 32896) && archiv != logData.Speicherzeiger)
                        {
                            oldArchiv = thisArchiv;
                            archiv = (archiv + 1) % LogdatenSpeicherWords;
                            thisArchiv = logData.Buffer[archiv];
                        }
                        if (archiv == logData.Speicherzeiger)
                            break;
                    }
                }
                else
                {
                    // A row starts with the first channel's word: the timestamp, then the battery
                    // value or an empty Batt field.
                    if (archiv2 == 0)
                    {
                        if (batt != 0)
                        {
                            toRetour += "\r\n" + myDateTime.ToString() + ";" + (batt * 0.02f).ToString();
                            batt = 0;
                        }
                        else
                        {
                            toRetour += "\r\n" + myDateTime.ToString() + ";";
                        }
                    }

                    // Same decoding as the database overload: signed hundredths, raw counters and
                    // shared status bits, one field per channel.
                    switch (Kanalliste[archiv2].Kanaltyp)
                    {
                        case Class_Messkanal.KANALTYP.TEMPERATUR:
                        case Class_Messkanal.KANALTYP.FEUCHTE:
                            {
                                toRetour += ";" + ((short)thisArchiv * 0.01).ToString();
                            }
                            break;
                        case Class_Messkanal.KANALTYP.ZÄHLER:
                            {
                                toRetour += ";" + thisArchiv;
                            }
                            break;
                        case Class_Messkanal.KANALTYP.STATUS:
                            {
                                toRetour += ";" + ((thisArchiv & (0x02 << (int)Kanalliste[archiv2].Datentyp - 11)) == 0 ? "0" : "1");
                                if (Kanalliste.Count - 1 > archiv2 && Kanalliste[archiv2 + 1].Kanaltyp == Class_Messkanal.KANALTYP.STATUS)
                                {
                                    archiv2++;
                                    toRetour += ";" + ((thisArchiv & (0x02 << (int)Kanalliste[archiv2].Datentyp - 11)) == 0 ? "0" : "1");
                                    if (Kanalliste.Count - 1 > archiv2 && Kanalliste[archiv2 + 1].Kanaltyp == Class_Messkanal.KANALTYP.STATUS
                                        && Kanalliste[archiv2 + 1].Datentyp == Class_TTP.TTX_DATA.eDT_DIO1)
                                    {
                                        archiv2++;
                                        toRetour += ";" + ((thisArchiv & 0x08) == 0 ? "0" : "1");
                                    }
                                }
                            }
                            break;
                    }
                    archiv2++;
                    if (archiv2 == Kanalliste.Count)
                    {
                        archiv2 = 0;
                        myDateTime = myDateTime.AddMinutes(15);
                    }
                    archiv = (archiv + 1) % LogdatenSpeicherWords;
                    if (archiv == logData.Speicherzeiger) break;
                    oldArchiv = thisArchiv;
                }
            }
            return toRetour;
        }
    }
}
