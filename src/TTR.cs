/*
 * Drives one receiver unit over a Modbus link, a raw serial console or Telnet, and feeds a desktop
 * logging form with what it receives. Register and console traffic goes through Send, ReadData,
 * ReadNV and WriteDataEx, which pick their path by comMode and report each outcome to
 * SetLastModbusCommunicationTime; that method can escalate repeated failures to Telnet NVP and
 * reset commands. One threading timer runs the periodic Modbus poll, another the FTP poll that
 * pulls daily log and per-module archive CSV files into the project database, and a third drains
 * the console while active reading is on. Configuration transfer packs the site's modules into
 * fixed register blocks, clears the device, writes the blocks, saves and restarts it. Console
 * telegram lines are also turned into per-node, per-receiver reception statistics that a grid on
 * the main form shows and colours; the shared flags mIsFtpPolling and breakTTRconfig let other
 * threads cut long loops short.
 */
using ADODB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public class TTR : IDisposable
    {
        #region Variablen

        // FTP
        private static string activeDownloadUrl = "";

        /// <summary>
        /// Background of the module-name cell while a node has no receiver statistics.
        /// NetStatTimer_Tick compares against this exact colour to tell whether the node colour is
        /// still undecided, and ClearAnalyse resets rows to it.
        /// </summary>
        private readonly Color unknownAnalyseStateColor = Color.LightGray;
        private bool disposed = false;

        /// <summary>
        /// Static switch read by AnalyseTTrInput: while false, telegrams whose ID has no active
        /// name on the form are skipped. AnalyseLogFile turns it on for the duration of a file
        /// analysis and restores the previous value afterwards.
        /// </summary>
        public static bool AnalyseUnknownModules = false;

        /// <summary>
        /// Static abort flag set by Übertragungsabbruch. Transfer and read-out loops check it after
        /// each slot and leave early; each run resets it to false at its start, so an abort
        /// requested between runs is lost.
        /// </summary>
        protected static bool breakTTRconfig = false;
        /// <summary>
        /// Static gate for the Telnet recovery steps in SetLasFtpCommunicationTime and
        /// SetLastModbusCommunicationTime; while false, failures only update the Modbus failure
        /// counter and alarms.
        /// </summary>
        public static bool DoCommunicationMonitoring = false;
        /// <summary>
        /// Static; when false, ReadParameter, ReadFirmwareVersionModul, the FTP poll tick,
        /// TestFtpConnection, IsModbusPolling and the Url setter's auto-connect all refuse to talk
        /// to the device.
        /// </summary>
        public static bool Online = true;
        /// <summary>
        /// Tick divider for Updatemanager_activeReadTimer_Tick. It starts at 4 so ReadRepeaterInfo
        /// runs on the fourth 500 ms tick, then reloads with 599, giving roughly 599 × 0.5 s ≈ 5
        /// minutes between later calls.
        /// </summary>
        private ushort readRepeaterStateDiv = 4;

        /// <summary>
        /// One entry per serial number seen in analysed telegrams, looked up by seriennummer;
        /// ClearAnalyse either empties it or clears the statistics of each entry.
        /// </summary>
        protected List<NodeInfoType> nodeInfo = new List<NodeInfoType>();

        /// <summary>
        /// Milliseconds between the start of two Modbus poll loops. -1 means not yet set; TTR_Init
        /// fills it from the command line or with the 3-minute default, and ModbusPoll_Tick
        /// subtracts the loop time from it.
        /// </summary>
        private int modbusPollDelay = -1;
        public Global.DebugMode TTR_Debug = Global.DebugMode.TTR_Info;
        public TTRType type = TTRType.Unknown;
        /// <summary>
        /// Read from holding register 3 during configuration transfer; 122 or higher enables the
        /// extra limit registers of the mixed-signal block and the NV 11 alarm-delay write.
        /// </summary>
        public ushort firmwareVersion;

        /// <summary>
        /// Transport object for serial, RS485 and TCP traffic; TTR_Init replaces any instance
        /// created earlier, so handlers must be wired after that point.
        /// </summary>
        protected Communicator com;
        public Form Form_Main;
        /// <summary>
        /// When true, console traffic is logged under the communication-output debug mode. Send
        /// sets it from its argument for a single call and clears it again on every exit path.
        /// </summary>
        protected bool kommunikationsoutput = false;
        /// <summary>
        /// Set true by the serial and Telnet receive handlers. Send and SendAndWaitForReply clear
        /// it before writing, and Answerwait polls it to end the wait.
        /// </summary>
        protected bool answerPresent = false;
        protected string inputStringBuffer = "";
        /// <summary>
        /// Accumulates everything received since the last command was sent; Answerwait ends early
        /// once it holds a line feed, and SendAndWaitForReply returns its content as the reply.
        /// </summary>
        protected string inputComBuffer = "";
        /// <summary>
        /// Holds an incomplete trailing line between AnalyseTTrInput calls so a telegram split
        /// across chunks is only analysed once its line end arrives; guarded by
        /// AnalyseBufferLocker.
        /// </summary>
        protected string inputAnalyseBuffer = "";
        /// <summary>
        /// Null selects stand-alone serial console mode in TTR_Init; most polling, saving and FTP
        /// paths dereference it and therefore need a site.
        /// </summary>
        internal Class_Standort standort = null;

        public enum ComMode
        {
            COM,
            Modbus,
            Telnet
        }

        /// <summary>
        /// Selects the transport used by Send, ReadData, ReadNV and WriteDataEx; Modbus calls go
        /// through the modbus object, COM and Telnet send text commands and parse the replies.
        /// </summary>
        public ComMode comMode = ComMode.Modbus;

        public class PollCountChanged_EventArgs : EventArgs
        {
            public int pollCount;
            public bool poll;

            public PollCountChanged_EventArgs(int pollCount)
            {
                this.pollCount = pollCount;
                // A count of 0 or less means polling is off, e.g. pollCount 3 gives poll true, 0
                // gives false.
                poll = pollCount > 0;
            }
        }

        public delegate void PollCountChangedEventHandler(object sender, PollCountChanged_EventArgs e);

        public class ConsoleReadOutput_EventArgs : EventArgs
        {
            public string Message;

            public ConsoleReadOutput_EventArgs(string Message)
            {
                this.Message = Message;
            }
        }

        public delegate void ConsoleReadOutputEventHandler(object sender, ConsoleReadOutput_EventArgs e);

        public event MessageReceivedEventHandler MessageReceived;

        public event ConsoleReadOutputEventHandler ConsoleReadOutput;

        public Class_Telnet telnet;

        private DateTime analyseStart = DateTime.Now;
        /// <summary>
        /// Per channel (Modbus and FTP) the last successful communication time, the last Telnet
        /// recovery time and a flag whether NVP was already sent form the state of the escalation
        /// in the two SetLast... methods.
        /// </summary>
        private DateTime lastModbusCommunicationTime = DateTime.Now;
        private DateTime lastModbusTelnetActionTime = DateTime.MinValue;
        private bool modbusNvpSent = false;
        private DateTime lastFtpCommunicationTime = DateTime.Now;
        private DateTime lastFtpTelnetActionTime = DateTime.MinValue;
        private bool ftpNvpSent = false;
        /// <summary>
        /// Raw poll request; the Poll getter only reports it while this program is the master
        /// instance.
        /// </summary>
        private bool mPoll = false;
        /// <summary>
        /// One-shot timer: each ModbusPoll_Tick reschedules the next run itself, so a slow loop
        /// never overlaps the next one.
        /// </summary>
        protected System.Threading.Timer modbusPollTimer;
        /// <summary>
        /// Windows Forms timer, so its ticks run on the UI thread and may touch the grid. It
        /// normally ticks every 10 s; a newly analysed telegram sets 250 ms for a quick refresh and
        /// the tick sets 10 s back.
        /// </summary>
        public System.Windows.Forms.Timer netStatTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// One-shot timer rearmed for 500 ms by its own tick while activeReadTimer_Enabled is true;
        /// clearing the flag stops it after the current tick.
        /// </summary>
        protected System.Threading.Timer activeReadTimer;
        protected bool activeReadTimer_Enabled = false;
        public Modbus modbus;
        /// <summary>
        /// Created lazily by FtpPoll or PollFtp and never recreated; its period is FtpPollzyklus
        /// minutes, or none for a single requested poll.
        /// </summary>
        protected System.Threading.Timer timer_FtpPoll = null;
        /// <summary>
        /// FTP poll cycle in minutes; multiplied by 60000 for the timer. Zero disables cyclic
        /// polling.
        /// </summary>
        protected uint FtpPollzyklus = 0;
        /// <summary>
        /// Compared with the current UTC time after each FTP poll: a past value is written to the
        /// site database, otherwise it is set to now.
        /// </summary>
        public DateTime FtpPollDoneDate = DateTime.MinValue;

        /// <summary>
        /// When set, the next FTP poll skips the daily log files and only fetches the archive file
        /// of this module; Timer_FtpPoll_Tick resets it to null after every run.
        /// </summary>
        protected Class_Modul FtpPollModul = null;

        /// <summary>
        /// Cache from module serial number to Modbus station address, filled by ModbusAdresse from
        /// the device's table and valid for 5 minutes after ModbusAddressDictionaryDate.
        /// </summary>
        private readonly Dictionary<uint, byte> ModbusAddressDictionary = new Dictionary<uint, byte>();
        private DateTime ModbusAddressDictionaryDate = DateTime.MinValue;
        public Class_Zeitplan AlarmPlan = new Class_Zeitplan();

        public uint FailLogPollCounter = 0;
        public uint FailModbusPollCounter = 0;

        /// <summary>
        /// Cooperative stop flag for all FTP work: download, archive and test loops check it
        /// between steps and return when it turns false.
        /// </summary>
        private bool mIsFtpPolling = false;
        /// <summary>
        /// Lock only around splitting inputAnalyseBuffer into lines, since serial, Telnet and timer
        /// threads can all deliver input.
        /// </summary>
        private readonly object AnalyseBufferLocker = new object();
        /// <summary>
        /// True while Timer_FtpPoll_Tick runs; a second tick arriving meanwhile returns at once,
        /// and FtpPollStop waits for it to drop.
        /// </summary>
        private bool FtpPollingActive = false;
        /// <summary>
        /// Default analysis range for AnalyseLogFile: from today's local midnight converted to UTC
        /// up to DateTime.MaxValue; the range dialog edits these by reference and keeps the choice
        /// for the next run.
        /// </summary>
        private DateTime analyseLogFileFromUtc = DateTime.Now.Date.ToUniversalTime();
        private DateTime analyseLogFileToUtc = DateTime.MaxValue;

        #endregion Variablen

        #region Struct
        /// <summary>
        /// Reception statistics of one module: eight receiver slots indexed by the R: value of a
        /// telegram, the estimated send interval in seconds and the display name.
        /// </summary>
        protected class NodeInfoType
        {
            public string modulBezeichnung;

            public ushort intervall;

            public RepeaterInfoType[] repeaterInfo;
            public uint seriennummer;

            public NodeInfoType(uint Seriennummer = 0)
            {
                seriennummer = Seriennummer;
                // RepeaterInfoType is a struct, so the array starts with eight zeroed elements
                // that Clear then sets to their start values.
                repeaterInfo = new RepeaterInfoType[8];
                Clear();
            }

            /// <summary>
            /// Resets the statistics but keeps the serial number and name; succession is not
            /// touched.
            /// </summary>
            internal void Clear()
            {
                // 900 s is the assumed send interval until UpdateAnalyseInfo derives one from two
                // telegrams; NetStatTimer_Tick divides by intervall + 15.
                intervall = 900;
                for (int i = 0; i < 8; i++)
                {
                    repeaterInfo[i].count = 0;
                    repeaterInfo[i].failCount = 0;
                    repeaterInfo[i].goodCount = 0;
                    repeaterInfo[i].lastProtNr = -1;
                    repeaterInfo[i].avgSignal = 0;
                    // Starting at 100 lets the first received signal value up to 100 become the
                    // minimum; maxSignal starts at 0 for the same reason.
                    repeaterInfo[i].minSignal = 100;
                    repeaterInfo[i].maxSignal = 0;
                    repeaterInfo[i].good15 = 0;
                    repeaterInfo[i].fail15 = 0;
                    // DateTime.MinValue marks that no 15-minute window has started;
                    // UpdateAnalyseInfo starts the first window at the next telegram.
                    repeaterInfo[i].window15 = DateTime.MinValue;
                    repeaterInfo[i].lastProtTime = DateTime.UtcNow;
                }
            }
        }

        /// <summary>
        /// Value type: the code always changes fields through the array element
        /// (repeaterInfo[i].x), because changes made to a copied local would be lost.
        /// </summary>
        protected struct RepeaterInfoType
        {
            // Anzahl Telegramme
            public ushort count;

            // Anzahl falsche
            public ushort failCount;

            // Anzahl gute
            public ushort goodCount;

            // Anzahl der Wiederholungen
            public ushort succession;

            // Letzte richtige Paketnummer
            public int lastProtNr;

            // Letzter Empfangszeitpunkt
            public DateTime lastProtTime;

            // Minimales Signal
            public float minSignal;

            // Durchschnittliches Signal
            public float avgSignal;

            // Maximales Signal
            public float maxSignal;

            /// <summary>
            /// fail15 counts 15-minute windows that passed without a telegram and good15 windows in
            /// which one arrived; NetStatTimer_Tick turns them into the percentage shown in the
            /// third value of the lower line.
            /// </summary>
            public ushort fail15;
            public ushort good15;

            // 15-Minuten Fenster
            public DateTime window15;
        }

        /// <summary>
        /// One device slot: ModulAdr is the 32-bit serial number later split into two 16-bit
        /// registers, StartDate the packed date, gwMin and gwMax alarm limits in hundredths,
        /// defaulting to -9999 and 9999.
        /// </summary>
        private struct SensorAssignmentType
        {
            public uint ModulAdr;
            public int StartDate;
            public short gwMin;
            public short gwMax;
        }

        /// <summary>
        /// One of the seven repeater slots; Routing is always written as 0 by the transfer.
        /// </summary>
        private struct ReapeaterAssignmentType
        {
            public uint ModulAdr;
            public int Routing;
        }

        /// <summary>
        /// Decided by the value-256 bit of holding register 4: bit clear gives TTR, bit set gives
        /// TTR4. Unknown makes ReadType query the device.
        /// </summary>
        public enum TTRType
        {
            Unknown = 0,
            TTR = 1,
            TTR4 = 2
        }

        #endregion Struct

        #region Events

        /// <summary>
        /// Modbus-only setup at 19200 baud without form or site: no poll timer and no serial
        /// handler are created. Its active-read timer uses Updatemanager_activeReadTimer_Tick,
        /// which forwards console text to ConsoleReadOutput instead of analysing it; Url is
        /// assigned last because its setter needs com.
        /// </summary>
        public TTR(string Url, ConsoleReadOutputEventHandler ConsoleReadOutput = null)
        {
            TTR_Debug = Global.DebugMode.Debug;
            com = new Communicator(this);
            comMode = ComMode.Modbus;
            com.BaudRate = 19200;
            modbus = new Modbus(com, this);
            modbus.MesswertReceivedEvent += new MesswertEventHandler(Modbus_MesswertReceived);
            modbus.RepeaterReceivedEvent += new RepeaterEventHandler(Modbus_RepeaterReceived);
            modbus.MessageReceived += new MessageReceivedEventHandler(Modbus_MessageReceived);
            MessageReceived += new MessageReceivedEventHandler(Global.Ttp_MessageReceived);
            if (ConsoleReadOutput != null)
            {
                this.ConsoleReadOutput += ConsoleReadOutput;
            }
            // Created unstarted; the ActiveReadTimer property starts it.
            activeReadTimer = new System.Threading.Timer(new System.Threading.TimerCallback(Updatemanager_activeReadTimer_Tick));
            this.Url = Url;
        }

        /// <summary>
        /// Dispose(false) only marks the object disposed; timers are stopped only through
        /// Dispose().
        /// </summary>
        ~TTR()
        {
            Dispose(false);
        }

        public TTR(Form main, Class_Standort standort)
        {
            TTR_Init(main, standort);
        }

        public TTR(string portName, Form main, Class_Standort standort)
        {
            TTR_Init(main, standort);
            Url = portName;
        }

        public Communicator COM { get { return com; } }

        /// <summary>
        /// Shared setup of the form-based constructors. The poll delay comes from the command line:
        /// e.g. "app.exe modbuspolldelay = 45 /x" is upper-cased, the text after the keyword is " =
        /// 45 /X", leading blanks and '=' are trimmed to "45 /X", the first word "45" parses to 45
        /// s and is stored as 45000 ms.
        /// </summary>
        private void TTR_Init(Form main, Class_Standort standort)
        {
            this.Form_Main = main;
            this.standort = standort;

            // Runs only while the delay is still -1, so a second initialisation keeps the first
            // result.
            if (modbusPollDelay == -1 && Environment.CommandLine.ToUpper()
                .Contains("MODBUSPOLLDELAY"))
            {
                string s = Environment.CommandLine.ToUpper()
                    .Substring(Environment.CommandLine.ToUpper()
                    .IndexOf("MODBUSPOLLDELAY") + "MODBUSPOLLDELAY".Length)
                    .TrimStart(' ', '=').Split(' ')[0];
                if (int.TryParse(s, out int d))
                {
                    Global.Debug("modbusPollDelay = " + d + "s");
                    modbusPollDelay = d * 1000;
                }
                else
                {
                    Global.Debug("err modbusPollDelay: " +
                        $"int.TryParse(\"{s}\", ...) failed");
                }
            }
            // No or unparsable command-line value: fall back to 180000 ms.
            if (modbusPollDelay == -1)
            {
                modbusPollDelay = 180000; // 3 min
            }

            com = new Communicator(this);
            activeReadTimer = new System.Threading.Timer(
                new System.Threading.TimerCallback(ActiveReadTimer_Tick));
            netStatTimer.Tick +=
                new EventHandler(NetStatTimer_Tick);
            netStatTimer.Interval = 10000;
            // Without a site the unit talks as a plain serial console at 38400 baud and receives
            // through SerialPort_TTR_DataReceived; with a site it uses Modbus at 19200, wires the
            // value events and creates the poll timer unstarted until Poll is set.
            if (standort == null)
            {
                comMode = ComMode.COM;
                com.BaudRate = 38400;
                modbus = new Modbus(com, this);

                com.DataReceived = new System.IO.Ports.SerialDataReceivedEventHandler(
                    SerialPort_TTR_DataReceived);
            }
            else
            {
                comMode = ComMode.Modbus;
                com.BaudRate = 19200;
                modbus = new Modbus(com, this);
                modbus.MesswertReceivedEvent += new MesswertEventHandler(Modbus_MesswertReceived);
                modbus.RepeaterReceivedEvent += new RepeaterEventHandler(Modbus_RepeaterReceived);
                modbus.MessageReceived += new MessageReceivedEventHandler(Modbus_MessageReceived);

                MessageReceived += new MessageReceivedEventHandler(Global.Ttp_MessageReceived);
                modbusPollTimer = new System.Threading.Timer(new System.Threading.TimerCallback(ModbusPoll_Tick));
            }
        }

        /// <summary>
        /// Console drain for the URL-only constructor: text read over Modbus goes to
        /// ConsoleReadOutput subscribers, then the divider decides whether repeater info is due,
        /// and the one-shot timer is rearmed only while enabled.
        /// </summary>
        private void Updatemanager_activeReadTimer_Tick(object state)
        {
            string message;
            message = modbus.ActiveReadConsole();
            if (message != "")
            {
                ConsoleReadOutput?.Invoke(this, new ConsoleReadOutput_EventArgs(message));
            }

            // ushort countdown: 4 → 3 → 2 → 1 → 0 triggers the read and reloads 599.
            readRepeaterStateDiv--;
            if (readRepeaterStateDiv == 0)
            {
                readRepeaterStateDiv = 599;
                ReadRepeaterInfo();
            }
            if (activeReadTimer_Enabled)
            {
                activeReadTimer.Change(500, Timeout.Infinite);
            }
        }

        private void ReadRepeaterInfo()
        {
        }

        /// <summary>
        /// Console drain for the form-based constructors: text read over Modbus is fed to
        /// AnalyseTTrInput, then the timer rearms itself for 500 ms while enabled.
        /// </summary>
        private void ActiveReadTimer_Tick(object state)
        {
            DoModbusActiveReadConsole();

            if (activeReadTimer_Enabled)
            {
                activeReadTimer.Change(500, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Skipped while the timer already drains the console, so Send with showCommunication does
        /// not read alongside it.
        /// </summary>
        private void ModbusActiveReadConsole()
        {
            if (activeReadTimer_Enabled)
                return;
            DoModbusActiveReadConsole();
        }

        private void DoModbusActiveReadConsole()
        {
            string result = modbus.ActiveReadConsole();
            if (result != "")
            {
                AnalyseTTrInput(result);
            }
        }

        /// <summary>
        /// Write-only switch; setting the current value again does nothing, so the timer is never
        /// started twice.
        /// </summary>
        public bool ActiveReadTimer
        {
            set
            {
                if (activeReadTimer_Enabled == value)
                    return;

                // First read comes after 250 ms; the divider is reset so repeater info is read on
                // the fourth tick of each run.
                if (value)
                {
                    // Timer einmalig starten
                    activeReadTimer.Change(250, Timeout.Infinite);
                    readRepeaterStateDiv = 4;
                }
                else
                {
                    activeReadTimer.Change(Timeout.Infinite, Timeout.Infinite);
                }
                activeReadTimer_Enabled = value;
            }
        }

        /// <summary>
        /// The new rate is saved to the site before it is applied, and only when auto-save is on
        /// and the rate changes.
        /// </summary>
        public int BaudRate
        {
            get
            {
                return com.BaudRate;
            }
            set
            {
                if (standort != null && standort.AutoSave && com.BaudRate != value)
                {
                    standort.Save("TTRComBaud", value);
                }
                com.BaudRate = value;
            }
        }

        /// <summary>
        /// Relays Modbus messages through this object's MessageReceived, which both site
        /// constructors subscribe to a global handler before wiring this one.
        /// </summary>
        private void Modbus_MessageReceived(object sender,
            MessageReceived_EventArgs e)
        {
            MessageReceived(sender, e);
        }

        /// <summary>
        /// Changing the address briefly clears mIsFtpPolling so running FTP loops notice and leave,
        /// waits 100 ms, then restores the previous state. The read timeout is 750 ms for RS485
        /// addresses and 1500 ms otherwise; the receiver config takes the new address unless a
        /// global break is pending.
        /// </summary>
        public string Url
        {
            get
            {
                return com.Url;
            }
            set
            {
                // FTP-Poll für Url beenden?
                bool wasFtpPolling = mIsFtpPolling;

                if (com.Url != value && mIsFtpPolling)
                {
                    mIsFtpPolling = false;
                    Thread.Sleep(100);
                }

                com.Url = value;
                // The communicator judges RS485 from the URL just assigned, so this line must
                // follow the assignment.
                com.ReadTimeout = com.IsRS485Url() ? 750 : 1500;

                if (standort != null && standort.Receiver.TTRUrl != value && !Global.Break)
                {
                    standort.Receiver.TTRUrl = value;
                }

                // FTP-Poll-Status wiederherstellen
                mIsFtpPolling = wasFtpPolling;

                // Auto-connect only when polling, not yet open, a non-empty address, active, not
                // assigned to another receiver and online; the connect error is shown in a message
                // box.
                if (Poll && !COM.IsOpen && Url != ""
                    && Active && !standort.IsReceiverAssigned && Online && !Connect(Url, out string connectErrorMessage))
                {
                    MessageBox.Show(language.Class_TTR_Verbindungsfehler.Replace("<url>", Url) + Environment.NewLine + connectErrorMessage,
                      language.Verbindugnsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Only the master instance may change polling. Enabling connects if needed, disabling
        /// disconnects; the first poll run is scheduled 10 s later, and the value is saved and the
        /// status label refreshed.
        /// </summary>
        public bool Poll
        {
            get
            {
                return mPoll && Global.Master;
            }
            set
            {
                if (!Global.Master)
                    return;
                if (mPoll != value)
                {
                    mPoll = value;
                    modbus.doPoll = Poll;
                    if (Poll)
                    {
                        if (!COM.IsOpen && Url != "")
                        {
                            if (!Connect(Url, out string errMsg)) MessageBox.Show(errMsg, "Connect " + Url);
                        }
                    }
                    else
                    {
                        Disconnect();
                    }

                    // -1 stops the one-shot timer; otherwise ModbusPoll_Tick takes over the
                    // rescheduling.
                    modbusPollTimer.Change(Poll ? 10000 : -1, Timeout.Infinite);

                    if (standort != null && standort.AutoSave)
                    {
                        standort.Save("TTRPoll", value);
                    }

                    Global.Form_LogIt?.CheckStatusLabelTTRPoll();
                }
            }
        }

        /// <summary>
        /// Recovery ladder for FTP failures: success resets the clock and the NVP flag. Traced with
        /// Telnet idle: a failure 11 min after the last success sends NVP and marks it; failures
        /// within the next 5 min do nothing; from 16 min on, once more than 5 min passed since NVP,
        /// "Res 0" is sent and then again after each further gap of more than 5 min until a
        /// success.
        /// </summary>
        public void SetLasFtpCommunicationTime(bool ok)
        {
            if (ok)
            {
                lastFtpCommunicationTime = DateTime.Now;
                ftpNvpSent = false;
                return;
            }

            // With monitoring off, FTP failures change no state at all.
            if (DoCommunicationMonitoring)
            {
                if ((DateTime.Now - lastFtpCommunicationTime).TotalMinutes > 10)
                {
                    // Lastes Telnet-Event muss auch mindestens 5 min her sein
                    if ((DateTime.Now - lastFtpTelnetActionTime).TotalMinutes > 5)
                    {
                        // Auch jetzt muss kommunikationsausfall bestehen
                        if ((DateTime.Now - lastFtpCommunicationTime).TotalMinutes > 15 && ftpNvpSent)
                        {
                            // reset
                            bool telnetResult = Class_Telnet.Send("Res 0", Url, "<telnet-user>", "<telnet-password>");
                            Global.Debug($"FTP: Telnet reset {Url}" + (telnetResult ? " done" : " failed"));
                            lastFtpTelnetActionTime = DateTime.Now;
                            return;
                        }
                        // NVP is tried only once per outage; ftpNvpSent stays true until the next
                        // success.
                        if (!ftpNvpSent)
                        {
                            // NVP, 10 min nach Kommunikationsausfall noch kein Erfolg
                            bool telnetResult = Class_Telnet.Send("NVP", Url, "<telnet-user>", "<telnet-password>");
                            Global.Debug($"FTP: Telnet NVP-try @ {Url}" + (telnetResult ? " done" : " failed"));
                            lastFtpTelnetActionTime = DateTime.Now;
                            ftpNvpSent = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same ladder as the FTP variant plus an outage alarm: the 10th consecutive failure raises
        /// a "kommend" alarm once, and the first success after more than 9 failures raises the
        /// matching "gehend" alarm before the counter goes back to 0.
        /// </summary>
        public void SetLastModbusCommunicationTime(bool ok)
        {
            if (ok)
            {
                lastModbusCommunicationTime = DateTime.Now;
                modbusNvpSent = false;
                // Alarm text uses the menu item caption with its '&' accelerator removed.
                if (FailModbusPollCounter > 9 && Form_Main is Form_LogIt main_LogIt)
                {
                    standort?.AddAlarmMeldung(DateTime.UtcNow,
                        $"{language.Class_StandortNode_Kommunikationsfehler}: {language.Form_LogIt_Meldungen_gehend}" +
                        $"{main_LogIt.TTRLogdatenEchtzeitabfrageToolStripMenuItem.Text.Replace("&", "")}");
                }
                FailModbusPollCounter = 0;
                return;
            }

            // Unlike the FTP variant, reset and NVP are alternatives in one if/else, and the
            // failure counter below still runs after either.
            if (DoCommunicationMonitoring)
            {
                if ((DateTime.Now - lastModbusCommunicationTime).TotalMinutes > 10)
                {
                    // Lastes Telnet-Event muss auch mindestens 5 min her sein
                    if ((DateTime.Now - lastModbusTelnetActionTime).TotalMinutes > 5)
                    {
                        // Auch jetzt muss kommunikationsausfall bestehen
                        if ((DateTime.Now - lastModbusCommunicationTime).TotalMinutes > 15 && modbusNvpSent)
                        {
                            // reset
                            bool telnetResult = Class_Telnet.Send("Res 0", Url, "<telnet-user>", "<telnet-password>");
                            Global.Debug($"Modbus: Telnet reset {Url}" + (telnetResult ? " done" : " failed"));
                            lastModbusTelnetActionTime = DateTime.Now;
                        }
                        else if (!modbusNvpSent)
                        {
                            // NVP, 10 min nach Kommunikationsausfall noch kein Erfolg
                            bool telnetResult = Class_Telnet.Send("NVP", Url, "<telnet-user>", "<telnet-password>");
                            Global.Debug($"Modbus: Telnet NVP-try @ {Url}" + (telnetResult ? " done" : " failed"));
                            lastModbusTelnetActionTime = DateTime.Now;
                            modbusNvpSent = true;
                        }
                    }
                }
            }
            // Counts every failed call, so one failed poll loop with many register reads can reach
            // 10 quickly.
            FailModbusPollCounter++;
            // Equality, not greater-or-equal, so the alarm is raised only when the counter passes
            // 10 once per outage.
            if (FailModbusPollCounter == 10 && Form_Main is Form_LogIt main_LogItKommend)
            {
                standort?.AddAlarmMeldung(
                    DateTime.UtcNow,
                    $"{language.Class_StandortNode_Kommunikationsfehler}: {language.Form_LogIt_Meldungen_kommend}" +
                    $"{main_LogItKommend.TTRLogdatenEchtzeitabfrageToolStripMenuItem.Text}".Replace("&", ""),
                    true);
            }
        }

        /// <summary>
        /// Without a site the unit is always considered active; with one it must be the site's
        /// receiver type TTR in an active project. Any exception while reading those, such as a
        /// missing project, counts as inactive.
        /// </summary>
        public bool Active
        {
            get
            {
                if (standort == null)
                {
                    return true;
                }
                else
                {
                    try
                    {
                        return (standort.ReceiverTyp == Class_Standort.ReceiverType.TTR &&
                        standort.Projekt.Active);
                    }
                    catch { }
                }
                return false;
            }
        }

        /// <summary>
        /// Asynchronous connect is only used for non-RS485 addresses; otherwise the blocking
        /// overload runs. The outcome is reported to the Modbus communication monitor.
        /// </summary>
        public bool Connect(string Url, bool async = false, bool quiet = false)
        {
            if (!Active)
                return false;

            bool erg;
            // Static IsRS485Url here judges the passed address, not com's current one.
            if (async && !Communicator.IsRS485Url(Url))
            {
                erg = com.BeginConnect(Url);
            }
            else
            {
                bool res = Connect(Url, out string connectErrorMessage, quiet);
                erg = res;
            }
            SetLastModbusCommunicationTime(erg);
            return erg;
        }

        /// <summary>
        /// Telnet counterpart of the serial handler: ignored unless in Telnet mode, it appends to
        /// the reply buffer, analyses the text and flags that an answer arrived.
        /// </summary>
        private void TelnetMessage(object sender, string Message)
        {
            if (comMode != ComMode.Telnet)
                return;
            inputStringBuffer = Message;
            inputComBuffer += Message;
            AnalyseTTrInput(inputStringBuffer);
            answerPresent = true;
        }

        public uint ConnectFailCnt {
            get {
                if (comMode == ComMode.Telnet && telnet != null)
                    return telnet.ConnectFailCnt;
                return com.ConnectFailCnt;
            }
        }

        /// <summary>
        /// Telnet mode reuses a connected client for the same address, closes and reconnects it for
        /// a new one, or creates the client on first use with TelnetMessage as receiver. Other
        /// modes connect through the communicator and report the result to the Modbus monitor.
        /// </summary>
        public bool Connect(string Url, out string errorText, bool quiet = false)
        {
            if (!Active)
            {
                errorText = "TTR not connected (is not active)";
                return false;
            }
            if (comMode == ComMode.Telnet)
            {
                // telnet.Connect is reached both after closing a client for another address and
                // when the existing client is not connected.
                if (telnet != null)
                {
                    if (telnet.Connected)
                    {
                        errorText = "";
                        if (telnet.Url == Url)
                            return true;
                        telnet.Close();
                    }
                    return telnet.Connect(Url, out errorText, "<telnet-user>", "<telnet-password>");
                }
                else
                {
                    telnet = new Class_Telnet(Url,
                        out errorText,
                        TelnetMessage, true, "<telnet-user>", "<telnet-password>");
                    telnet.TelnetConnectionStateChanged += Telnet_connectionStateChanged;
                    return telnet.Connected;
                }
            }

            if (com.Connect(Url, out errorText, quiet))
            {
                SetLastModbusCommunicationTime(true);
                return true;
            }

            SetLastModbusCommunicationTime(false);
            return false;
        }

        private void Telnet_connectionStateChanged(object sender, Class_Telnet.ConnectionState state)
        {
            if (Global.Form_LogIt != null)
            {
                Global.Debug(TTR_Debug, "Telnet " + state.ToString());
            }
        }

        /// <summary>
        /// Both timers are stopped before the link is closed so no tick tries to read from a closed
        /// port.
        /// </summary>
        public bool Disconnect(bool setPort = false)
        {
            // Auch telegram timer sofort stoppen
            netStatTimer.Stop();

            // Auch vorher ausschalten
            ActiveReadTimer = false;

            if (telnet != null)
            {
                telnet.Close();
            }
            return com.Disconnect(setPort);
        }

        public bool IsFtpPolling { get { return mIsFtpPolling; } }

        /// <summary>
        /// Connects only if closed; the return value reflects the port state afterwards, so an
        /// earlier open port counts as success.
        /// </summary>
        internal bool Open(bool showErrMsg = false)
        {
            if (!IsOpen)
            {
                if (!Connect(Url, out string errMsg))
                {
                    if (showErrMsg)
                    {
                        MessageBox.Show(errMsg);
                    }
                }
            }
            return IsOpen;
        }

        public bool IsOpen { get { return com.IsOpen; } }

        public bool TcpConnected { get { return com.TcpConnected; } }

        public static void Übertragungsabbruch()
        {
            breakTTRconfig = true;
        }

        /// <summary>
        /// Waits in 50 ms steps while pumping UI messages; ends on an answer, a global break, or a
        /// line feed in the reply buffer. The result is only answerPresent, so a line feed without
        /// the handler having set the flag returns false. DoEvents allows re-entrant UI handlers
        /// during the wait.
        /// </summary>
        private bool Answerwait(int seconds, int ms = 0)
        {
            // 20 steps per second plus one per 50 ms: seconds 2, ms 120 gives 40 + 2 = 42 steps,
            // about 2.1 s.
            int countdown = (seconds * 20) + (ms / 50);
            while (!answerPresent && countdown > 0 && !Global.Break && !inputComBuffer.Contains("\n"))
            {
                countdown--;
                Thread.Sleep(50);
                Application.DoEvents();
            }
            return answerPresent;
        }

        /// <summary>
        /// Read-modify-write of NV 0: bit 0 is set or cleared, the other bits are kept; e.g. 6
        /// becomes 7 when enabling and 7 becomes 6 when disabling. Returns false when the read
        /// fails.
        /// </summary>
        public bool SetDebugMode(bool DebugMode)
        {
            if (ReadNV(0, out ushort wert))
            {
                if (DebugMode)
                {
                    // Only the lowest bit changes; the mask below clears just that bit.
                    wert = (ushort)(wert | 1);
                }
                else
                {
                    wert = (ushort)(wert & 0xFFFFFFFE);
                }
                return (Send("NVW 0," + wert, 2));
            }
            return false;
        }

        /// <summary>
        /// Modbus mode returns SendConsole's result and, with showCommunication, triggers a single
        /// console read. Serial and Telnet modes clear the reply state and the input buffer, append
        /// CR, wait up to responseWaitSeconds and return whether any answer arrived, not whether it
        /// was positive.
        /// </summary>
        public bool Send(string msg, int responseWaitSeconds, bool showCommunication = false)
        {
            kommunikationsoutput = showCommunication;
            if (kommunikationsoutput)
                Global.Debug(Global.DebugMode.TTR_Kommunikationsoutput, "Send " + msg + "\t");

            // kommunikationsoutput is reset on every exit path so later background output is not
            // logged as communication.
            if (comMode == ComMode.Modbus)
            {
                bool erg = modbus.SendConsole(msg);
                if (!erg && kommunikationsoutput)
                    Global.Debug(Global.DebugMode.TTR_Kommunikationsoutput, "\t+++ Failed");
                if (showCommunication)
                {
                    ModbusActiveReadConsole();
                }
                kommunikationsoutput = false;
                return erg;
            }
            try
            {
                answerPresent = false;
                inputComBuffer = "";
                com.DiscardInBuffer();
                // Telnet gets a 300 ms pause before sending.
                if (comMode == ComMode.Telnet)
                {
                    Thread.Sleep(300); // Pause vor dem Senden
                    telnet.Send(msg + "\r");
                }
                else com.Write(msg + "\r");
                Answerwait(responseWaitSeconds);
            }
            catch (Exception xxx)
            {
                Global.Debug(xxx);
                if (kommunikationsoutput)
                    Global.Debug(Global.DebugMode.TTR_Kommunikationsoutput, "\t+++ Failed");
                kommunikationsoutput = false;
                return false;
            }

            if (kommunikationsoutput && !answerPresent)
            {
                Global.Debug(Global.DebugMode.TTR_Kommunikationsoutput, "");
            }
            kommunikationsoutput = false;

            // An empty debug line ends the open "Send ..." line when no answer came.
            return answerPresent;
        }

        /// <summary>
        /// Serial console round trip that always writes through the communicator: clears the
        /// buffers, sends msg with CR, waits up to 4 s and on success replaces msg with the
        /// collected reply minus a trailing CRLF, e.g. "DBR 12" becomes "DBR 12,345".
        /// </summary>
        public bool SendAndWaitForReply(ref string msg)
        {
            try
            {
                if (kommunikationsoutput)
                {
                    Global.Debug(Global.DebugMode.TTR_Kommunikationsoutput, "Send " + msg.PadRight(20));
                }
                com.DiscardInBuffer();
                inputComBuffer = "";
                answerPresent = false;
                com.Write(msg + "\r");
                // On timeout answerPresent is set true before returning false.
                if (!Answerwait(4))
                {
                    answerPresent = true;
                    if (kommunikationsoutput)
                    {
                        Global.Debug(Global.DebugMode.TTR_Kommunikationsoutput, "\t+++ Failed");
                    }
                    return false;
                }
                // inputComBuffer can hold more than one line if the device sent several; only the
                // last CRLF is removed.
                msg = inputComBuffer;
                if (msg.EndsWith("\r\n"))
                    msg = msg.Remove(msg.LastIndexOf("\r\n"));

                return true;
            }
            catch (Exception eee)
            {
                Global.Debug("SendAndWaitForReply: " + eee.Message);
                return false;
            }
        }

        /// <summary>
        /// Cached lookup of a module's station address. When the serial is not cached or the cache
        /// is older than 5 minutes, the table is reloaded from four blocks of 75 holding registers
        /// at 10000, 10075, 10150 and 10225 of station 1, each tried up to 3 times. Returns 0 when
        /// Modbus is missing or the serial is not in the table.
        /// </summary>
        public byte ModbusAdresse(uint Seriennummer)
        {
            if (ModbusAddressDictionary.ContainsKey(Seriennummer))
            {
                // A serial missing from the cache triggers a full reload even when the cache is
                // fresh.
                if ((DateTime.Now - ModbusAddressDictionaryDate).TotalMinutes < 5) // 5 Minuten konstant
                    return ModbusAddressDictionary[Seriennummer];
            }
            if (modbus == null)
                return 0;
            // Cleared before reading, so a failed block simply leaves its 25 entries out.
            ModbusAddressDictionary.Clear();
            for (int i = 0; i < 4; i++)
            {
                for (int ii = 0; ii < 3; ii++)
                {
                    // Function code is the Modbus read-holding-registers code from the TTR_Modbus
                    // enum.
                    if (modbus.ReadData((ushort)(10000 + (i * 75)), out ushort[] result,
                        75, 1, (byte)(int)TTR_Modbus.FUNKT_CODE.ModbusReadHoldingRegisters))
                    {
                        for (int j = 0; j < 25; j++)
                        {
                            // Each block holds 25 triplets of low word, high word, address:
                            // result[0]=0x5678, result[1]=0x1234, result[2]=7 maps serial
                            // 0x12345678 to address 7. A repeated serial keeps its first address.
                            uint k = ((uint)result[j * 3 + 1] << 16) + result[j * 3];
                            if (!ModbusAddressDictionary.ContainsKey(k))
                                ModbusAddressDictionary.Add(k, (byte)result[j * 3 + 2]);
                        }
                        break;
                    }
                }
            }
            ModbusAddressDictionaryDate = DateTime.Now;
            if (!ModbusAddressDictionary.ContainsKey(Seriennummer))
                return 0;
            return ModbusAddressDictionary[Seriennummer];
        }

        /// <summary>
        /// Block read. Modbus mode reads all registers in one request; console mode reads word by
        /// word through the single-register overload, stops at the first failure and reports the
        /// outcome once.
        /// </summary>
        public bool ReadData(ushort adr, out ushort[] value, byte len, byte station, bool quiet = false)
        {
            bool erg;
            if (comMode == ComMode.Modbus)
            {
                erg = modbus.ReadData(adr, out value, len, station, (byte)(int)TTR_Modbus.FUNKT_CODE.ModbusReadHoldingRegisters);
            }
            else
            {
                // The action-list entry uses the same text to add and remove, e.g. "DBR 60 - 71"
                // for adr 60, len 12.
                if (!quiet)
                    Global.actionList.Add("DBR " + adr + " - " + (adr + len - 1));
                value = new ushort[len];
                erg = true;
                for (ushort i = 0; i < len; i++)
                {
                    if (!quiet)
                        Global.SetProgressBar(len > 1 ? (int)(100 * i / (len - 1)) : 0);
                    ushort j = (ushort)(i + adr);
                    // Addresses 66 to 69 are never read in console mode; their slots keep 0 while
                    // erg stays true, e.g. adr 60, len 12 reads 60–65 and 70–71.
                    if (j <= 65 || j >= 70)
                    {
                        if (!ReadData(j, out value[i], station, true))
                        {
                            erg = false;
                            break;
                        }
                    }
                }
                if (!quiet)
                {
                    Global.SetProgressBar(0);
                    Global.actionList.Remove("DBR " + adr + " - " + (adr + len - 1));
                }
            }
            SetLastModbusCommunicationTime(erg);
            return erg;
        }

        /// <summary>
        /// Single register. Console mode sends "DBR adr" up to 4 times; the reply must contain
        /// "DBR", a comma and the address text, and the number after the first comma is parsed,
        /// with negative replies mapped to unsigned, e.g. -2 becomes 65534.
        /// </summary>
        public bool ReadData(ushort adr, out ushort value, byte station, bool Quiet = true)
        {
            bool erg;
            if (comMode == ComMode.Modbus)
            {
                erg = modbus.ReadData(adr, out value, station);
                if (!Quiet)
                {
                    Global.Debug(TTR_Debug, "DBR " + adr + " @" + station + " --> " + (erg ? value.ToString() : "failed"));
                }
            }
            else
            {
                string s = "";
                int i = 0;
                value = 0;
                do
                {
                    i++;
                    s = "DBR " + adr;
                    if (SendAndWaitForReply(ref s))
                    {
                        // A reply for another address means the exchange is out of step: wait 500
                        // ms, pump messages and discard pending input before the next attempt.
                        if (s.Contains("DBR") && s.Contains(","))
                        {
                            if (s.Contains(adr.ToString()))
                            {
                                if (int.TryParse(s.Substring(s.IndexOf(",") + 1), out int wert))
                                {
                                    Global.Debug(s);
                                    // Negative console values are the signed view of the 16-bit
                                    // register, so adding 65536 gives the raw word.
                                    if (wert < 0) wert = wert + 65536;
                                    value = (ushort)wert;
                                    erg = true;
                                    break;
                                }
                            }
                            else
                            {
                                // The discard runs with communication output switched on and the
                                // previous setting restored afterwards.
                                bool b = kommunikationsoutput;
                                kommunikationsoutput = true;
                                Application.DoEvents();
                                Thread.Sleep(500);
                                Application.DoEvents();
                                com.DiscardInBuffer();
                                kommunikationsoutput = b;
                            }
                        }
                    }
                    if (i == 4)
                    {
                        Global.Debug("DBR " + adr + " failed: " + s);
                        erg = false;
                        break;
                    }
                    Thread.Sleep(10);
                } while (true);
            }
            SetLastModbusCommunicationTime(erg);
            return erg;
        }

        public Class_Modul GetModule(uint seriennummer)
        {
            if (standort != null)
            {
                return standort.GetModule(seriennummer);
            }
            return null;
        }

        /// <summary>
        /// Non-volatile parameter read. Modbus mode delegates directly; console mode tries "NVR
        /// adr" up to 3 times with the same reply rules and sign handling as the register read.
        /// Unlike ReadData it does not update the communication monitor.
        /// </summary>
        public bool ReadNV(int adr, out ushort value)
        {
            if (comMode == ComMode.Modbus)
            {
                return modbus.ReadNV(adr, out value);
            }

            string s = "";
            int i = 0;
            value = 0;
            do
            {
                i++;
                s = "NVR " + adr;
                if (SendAndWaitForReply(ref s))
                {
                    if (s.Contains("NVR") && s.Contains(","))
                    {
                        if (s.Contains(adr.ToString()))
                        {
                            if (int.TryParse(s.Substring(s.IndexOf(",") + 1), out int wert))
                            {
                                if (wert < 0)
                                    wert = wert + 65536;
                                value = (ushort)wert;
                                return true;
                            }
                        }
                        else
                        {
                            bool b = kommunikationsoutput;
                            kommunikationsoutput = true;
                            Thread.Sleep(500);
                            com.DiscardInBuffer();
                            kommunikationsoutput = b;
                        }
                    }
                }
            } while (i != 3);
            return false;
        }

        /// <summary>
        /// Throwing form of the single-register read, used where a failed read should abort a whole
        /// sequence through one catch.
        /// </summary>
        public void ReadDataEx(int adr, out ushort value, byte station)
        {
            if (!ReadData((ushort)adr, out value, station, true))
            {
                throw new Exception("No answer from TTR");
            }
        }

        public bool WriteData(int adr, ushort value, byte station = 1)
        {
            try
            {
                WriteDataEx(adr, value, station);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Register write with up to 3 attempts. Modbus success is WriteRegister returning true;
        /// console mode sends "DBW adr,value" and needs "OK" in the reply. After the third failure
        /// the monitor is told and an exception is thrown, so callers such as DoAssignment stop at
        /// the first unwritten register.
        /// </summary>
        public void WriteDataEx(int adr, ushort value, byte station = 1)
        {
            string s = "";
            Global.Debug(TTR_Debug, "DBW " + adr + ", " + value + " @" + station);
            // i runs 0, 1, 2: three attempts.
            for (int i = 0; i <= 2; i++)
            {
                if (comMode == ComMode.Modbus)
                {
                    if (modbus.WriteRegister((ushort)adr, value, station))
                    {
                        SetLastModbusCommunicationTime(true);
                        return;
                    }
                }
                else
                {
                    s = "DBW " + adr + "," + value;
                    // Console mode sleeps 500 ms after a reply and again after every failed
                    // attempt, so a failing write takes several seconds.
                    if (SendAndWaitForReply(ref s))
                    {
                        Thread.Sleep(500);
                        if (s.Contains("OK"))
                        {
                            SetLastModbusCommunicationTime(true);
                            return;
                        }
                    }
                    Thread.Sleep(500);
                }
            }
            SetLastModbusCommunicationTime(false);
            Global.Debug(TTR_Debug, "Failed: DBW " + adr + ", " + value);
            throw new Exception("Ok not returned");
        }

        public bool TTRKonfigurationÜbertragen(string Url)
        {
            if (!Connect(Url))
                return false;

            // Background Modbus polling is paused for the whole transfer; TerminateKonfiguration
            // turns it back on.
            modbus.doPoll = false;
            int countTemp = 0;
            int countStatus = 0;
            int countAnalog = 0;
            int countSensorAktor = 0;
            int countMixed = 0;
            int countTCheck = 0;

            breakTTRconfig = false;

            Global.Debug(Global.DebugMode.TTR_ClearScreen, language.Class_TTR_Übertrage + " \"" + standort.Bezeichnung + "\"");
            Global.SetProgressBar(0);

            SensorAssignmentType[] SensorAssignment = new SensorAssignmentType[274];
            ReapeaterAssignmentType[] RepeaterAssignment = new ReapeaterAssignmentType[7];
            CsvMetaData csvMetaData = new CsvMetaData(this, Url);

            // NV 6 must be 0 before the transfer; a non-zero value is cleared and given 1.5 s to
            // take effect. A failed read aborts the transfer without TerminateKonfiguration, so
            // polling stays paused.
            ushort status;
            if (ReadNV(6, out status))
            {
                if (status != 0)
                {
                    Send("NVW 6,0", 2);
                    Thread.Sleep(1500);
                }
            }
            else
            {
                MessageBox.Show(language.Class_TTR_übertragung_fehlgeschlagen,
                  language.Class_TTR_Übertragungsfehler,
                  MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Register 4 gives the unit type and register 3 the firmware version; either read
            // failing aborts with an error box.
            if (ReadData(4, out ushort wert, 1))
            {
                type = (wert & 256) == 0 ? TTRType.TTR : TTRType.TTR4;
            }
            else
            {
                MessageBox.Show(language.Class_TTR_übertragung_fehlgeschlagen,
                  language.Class_TTR_Übertragungsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            Thread.Sleep(100);
            if (ReadData(3, out wert, 1))
            {
                firmwareVersion = wert;
            }
            else
            {
                MessageBox.Show(language.Class_TTR_übertragung_fehlgeschlagen,
                  language.Class_TTR_Übertragungsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Empty slots keep serial 0, which DoAssignment skips; repeater slots are written
            // anyway.
            for (int i = 0; i < SensorAssignment.Length; i++)
            {
                SensorAssignment[i].ModulAdr = 0;
                SensorAssignment[i].StartDate = 0;
                SensorAssignment[i].gwMax = 9999;
                SensorAssignment[i].gwMin = -9999;
            }
            for (int i = 0; i < RepeaterAssignment.Length; i++)
            {
                RepeaterAssignment[i].ModulAdr = 0;
                RepeaterAssignment[i].Routing = 0;
            }
            // Slot layout by module type: temperature 0–79, status 80–109, ZÄHLERMODUL 110–139,
            // ANALOGMODUL 140–169, sensor-actor and mixed-signal 170–269, TCheck 270–273;
            // repeaters go to their own seven slots.
            if (standort.AssignedModuleCount(false, false) > 0)
            {
                // slot is declared once outside the loop; each counted module sets it anew before
                // it is used.
                int slot = -1;
                foreach (Class_Modul Modul in standort.AssignedModules(false, false))
                {
                    // Modules whose name starts with "~~ ohne Zuordnung" and ends with "~~" are
                    // neither sent nor listed in the meta data.
                    if (Modul.Bezeichnung.StartsWith("~~ ohne Zuordnung")
                        && Modul.Bezeichnung.EndsWith("~~"))
                    {
                        continue;
                    }
                    uint seriennummer = Modul.Seriennummer;
                    csvMetaData.Add(Modul);
                    switch (Modul.Modultyp)
                    {
                        case Class_Modul.MODULTYP.TEMPERATURMODUL:
                        case Class_Modul.MODULTYP.TEMPERATURLOGMODUL:
                            slot = countTemp;
                            countTemp++;
                            break;
                        case Class_Modul.MODULTYP.REPEATER:
                            Class_Repeatermodul rm = (Class_Repeatermodul)Modul;
                            int r = rm.RepeaterNummer;
                            // Repeater numbers outside 1..7 are ignored; a valid number n fills
                            // index n−1, so two repeaters with the same number keep the later one.
                            if (r < 1 || r > 7)
                            {
                                continue;
                            }
                            RepeaterAssignment[r - 1].ModulAdr = Modul.Seriennummer;
                            // checksum unbenutzt
                            RepeaterAssignment[r - 1].Routing = 0;
                            continue;
                        case Class_Modul.MODULTYP.STATUSMODUL:
                            slot = countStatus + 80;
                            countStatus++;
                            break;
                        case Class_Modul.MODULTYP.ZÄHLERMODUL:
                            slot = countAnalog + 110;
                            countAnalog++;
                            break;
                        case Class_Modul.MODULTYP.ANALOGMODUL:
                            slot = countSensorAktor + 140;
                            countSensorAktor++;
                            break;
                        case Class_Modul.MODULTYP.SENSORAKTORMODUL:
                        case Class_Modul.MODULTYP.MIXEDSIGNALMODUL:
                            slot = countMixed + 170;
                            countMixed++;
                            break;
                        // TCheck modules marked as data modules get no slot.
                        case Class_Modul.MODULTYP.TCHECKMODUL:
                            if (((Class_TCheckModul)Modul).IsDataModul)
                                continue;
                            slot = countTCheck + 270;
                            countTCheck++;
                            break;
                    }
                    // Counters are checked after the increment, so the 81st temperature module,
                    // the 31st status module or the 5th TCheck module aborts the whole transfer
                    // with a warning; the mixed limit is 100 on TTR4 and 50 otherwise.
                    if (slot != -1)
                    {
                        if (countTemp > 80 || countStatus > 30 || countAnalog > 30
                            || countSensorAktor > 30 || countMixed >
                            (type == TTRType.TTR4 ? 100 : 50) || countTCheck > 4)
                        {
                            Global.WaitCursor = false;
                            string s = Class_Modul.ModultypenToString(
                              Class_Modul.GetModulTyp(seriennummer));
                            MessageBox.Show(language.Class_TTR_max_Module_überschritten.Replace("<typ>", s),
                              language.Class_TTR_Modullimit_überschritten, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            TerminateKonfiguration();
                            return false;
                        }
                        SensorAssignment[slot].ModulAdr = seriennummer;
                        DateTime date = Modul.Startdatum;
                        // Packed date, 5 bits day, 4 bits month, year since 2000 above: 5 April
                        // 2023 gives 5 + 4×32 + 23×512 = 5 + 128 + 11776 = 11909.
                        SensorAssignment[slot].StartDate = date.Day + date.Month * 32 + (date.Year - 2000) * 512;
                        if (Modul.Messkanäle.Count > 0)
                        {
                            // Only the first measuring channel's active alarm supplies limits; NaN
                            // limits keep the ±9999 defaults.
                            Alarm alarm = Modul.Messkanäle[0].alarmList[AlarmTyp.Alarm];
                            if (alarm != null && alarm.Active)
                            {
                                if (!double.IsNaN(alarm.MinGrenzwert))
                                {
                                    // Limits are sent in hundredths, truncated toward zero by the
                                    // cast: -12.5 becomes -1250, 8.25 becomes 825.
                                    SensorAssignment[slot].gwMin = (short)(alarm.MinGrenzwert * 100);
                                }
                                if (!double.IsNaN(alarm.MaxGrenzwert))
                                {
                                    SensorAssignment[slot].gwMax = (short)(alarm.MaxGrenzwert * 100);
                                }
                            }
                        }
                    }
                }
            }
            return DoAssignment(SensorAssignment, RepeaterAssignment, csvMetaData);
        }

        /// <summary>
        /// Common exit of every transfer path: resets the UI feedback, clears the Modbus poll flags
        /// and timestamps so the next poll starts fresh, and re-enables polling paused at the
        /// start.
        /// </summary>
        private void TerminateKonfiguration()
        {
            Global.WaitCursor = false;
            Global.SetProgressBar(0);
            if (modbus != null)
            {
                modbus.ResetPollFlags();
                modbus.ResetTimestamps();
                modbus.doPoll = true;
            }
        }

        /// <summary>
        /// Fixed order: debug mode off, write 2 to register 79 and restart, write every block,
        /// clock and settings, on firmware 122+ the alarm delay to NV 11, then save by writing to
        /// register 79 and restart again. Afterwards polling resumes, the meta data CSV is uploaded
        /// and NV 5 is checked as start date. Any failure stops here with TerminateKonfiguration.
        /// </summary>
        private bool DoAssignment(SensorAssignmentType[] SensorAssignment, ReapeaterAssignmentType[] RepeaterAssignment, CsvMetaData csvMetaData)
        {
            Global.Debug(TTR_Debug, language.Class_TTR_Debugmodus_ausschalten);
            if (!SetDebugMode(false))
            {
                Global.Debug(TTR_Debug, language.Class_TTR_Debugmodus_ausschalten + " " + language.Class_TTR_Vorgang_fehlgeschlagen);
                TerminateKonfiguration();
                return false;
            }
            Thread.Sleep(1500);

            Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_Konfiguration_löschen);
            try
            {
                // Clearing the configuration and restarting happen before any slot is written, so
                // an abort later leaves the device with only a partial configuration.
                WriteDataEx(79, 2);
            }
            catch
            {
                Global.Debug(TTR_Debug, language.Class_TTR_Konfiguration_löschen + " " + language.Class_TTR_Vorgang_fehlgeschlagen);
                TerminateKonfiguration();
                return false;
            }
            Thread.Sleep(1500);

            // Restart already calls TerminateKonfiguration on failure.
            if (!Restart())
                return false;

            Global.WaitCursor = true;

            ushort wert;
            try
            {
                Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_Übertragung_der + " " + language.Class_TTR_Temperatursensoren);
                // Temperature slot i uses registers 200+10i, words 0, 1, 7, 8, 9: slot 3 writes
                // serial low and high word to 230 and 231, start date to 237 and limits to 238 and
                // 239.
                for (int i = 0; i < 80; i++)
                {
                    if (SensorAssignment[i].ModulAdr != 0)
                    {
                        // Serial split: 0x12345678 is sent as low word 0x5678 and high word
                        // 0x1234; the ushort cast keeps the two's-complement bits of negative
                        // limits.
                        WriteDataEx(200 + (i * 10), (ushort)SensorAssignment[i].ModulAdr);
                        WriteDataEx(201 + (i * 10), (ushort)(SensorAssignment[i].ModulAdr >> 16));
                        WriteDataEx(207 + (i * 10), (ushort)SensorAssignment[i].StartDate);
                        WriteDataEx(208 + (i * 10), (ushort)SensorAssignment[i].gwMin);
                        WriteDataEx(209 + (i * 10), (ushort)SensorAssignment[i].gwMax);
                    }
                    Global.SetProgressBar((int)(100 * (0f + i) / 270));
                    if (breakTTRconfig)
                    {
                        Global.WaitCursor = false;
                        Global.SetProgressBar(0);
                        TerminateKonfiguration();
                        return false;
                    }
                }

                Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_Übertragung_der + " "
                    + language.Class_TTR_Digitalmodule);
                // Status slots 80–109 go to 2000+10i, words 0, 1 and 8; no limits.
                for (int i = 0; i < 30; i++)
                {
                    if (SensorAssignment[i + 80].ModulAdr != 0)
                    {
                        WriteDataEx(2000 + (i * 10), (ushort)SensorAssignment[i + 80].ModulAdr);
                        WriteDataEx(2001 + (i * 10), (ushort)(SensorAssignment[i + 80].ModulAdr >> 16));
                        WriteDataEx(2008 + (i * 10), (ushort)SensorAssignment[i + 80].StartDate);
                    }
                    Global.SetProgressBar((int)(100 * (0f + i + 80) / 270));
                    if (breakTTRconfig)
                    {
                        Global.WaitCursor = false;
                        Global.SetProgressBar(0);
                        TerminateKonfiguration();
                        return false;
                    }
                }

                Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_Übertragung_der + " "
                    + language.Class_TTR_Zählermodule);
                // ZÄHLERMODUL slots 110–139 use a stride of 11: 2300+11i, words 0, 1 and 10.
                for (int i = 0; i < 30; i++)
                {
                    if (SensorAssignment[i + 110].ModulAdr != 0)
                    {
                        WriteDataEx(2300 + (i * 11), (ushort)SensorAssignment[i + 110].ModulAdr);
                        WriteDataEx(2301 + (i * 11), (ushort)(SensorAssignment[i + 110].ModulAdr >> 16));
                        WriteDataEx(2310 + (i * 11), (ushort)SensorAssignment[i + 110].StartDate);
                    }
                    Global.SetProgressBar((int)(100 * (0f + i + 110) / 270));
                    if (breakTTRconfig)
                    {
                        Global.WaitCursor = false;
                        Global.SetProgressBar(0);
                        TerminateKonfiguration();
                        return false;
                    }
                }

                Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_Übertragung_der + " "
                    + language.Class_TTR_Analogmodule);
                // ANALOGMODUL slots 140–169 go to 2700+10i, words 0, 1 and 7.
                for (int i = 0; i < 30; i++)
                {
                    if (SensorAssignment[i + 140].ModulAdr != 0)
                    {
                        WriteDataEx(2700 + (i * 10), (ushort)SensorAssignment[i + 140].ModulAdr);
                        WriteDataEx(2701 + (i * 10), (ushort)(SensorAssignment[i + 140].ModulAdr >> 16));
                        WriteDataEx(2707 + (i * 10), (ushort)SensorAssignment[i + 140].StartDate);
                    }
                    Global.SetProgressBar((int)(100 * (0f + i + 140) / 270));
                    if (breakTTRconfig)
                    {
                        Global.WaitCursor = false;
                        Global.SetProgressBar(0);
                        TerminateKonfiguration();
                        return false;
                    }
                }

                Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_Übertragung_der + " "
                    + language.Class_TTR_UVM_und_MFM);
                // Slots 170–269 go to 3000+20i, words 0, 1 and 2; all 100 are visited even on
                // plain TTR, where only 50 can be filled.
                for (int i = 0; i < 100; i++)
                {
                    if (SensorAssignment[i + 170].ModulAdr != 0)
                    {
                        WriteDataEx(3000 + (i * 20), (ushort)SensorAssignment[i + 170].ModulAdr);
                        WriteDataEx(3001 + (i * 20), (ushort)(SensorAssignment[i + 170].ModulAdr >> 16));
                        WriteDataEx(3002 + (i * 20), (ushort)SensorAssignment[i + 170].StartDate);
                        // Limits at words 15 and 16 are written only on firmware 122 or later.
                        if (firmwareVersion >= 122)
                        {
                            WriteDataEx(3015 + (i * 20), (ushort)SensorAssignment[i + 170].gwMin);
                            WriteDataEx(3016 + (i * 20), (ushort)SensorAssignment[i + 170].gwMax);
                        }
                    }
                    Global.SetProgressBar((int)(100 * (0f + i + 170) / 270));
                    if (breakTTRconfig)
                    {
                        Global.WaitCursor = false;
                        Global.SetProgressBar(0);
                        TerminateKonfiguration();
                        return false;
                    }
                }

                Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_Übertragung_der + " "
                    + language.Class_Modul_Modultyp_TCHECKER);
                // TCheck slots 270–273 go to 7000+30i, words 0, 1 and 7, without progress update.
                for (int i = 0; i < 4; i++)
                {
                    if (SensorAssignment[i + 270].ModulAdr != 0)
                    {
                        WriteDataEx(7000 + (i * 30), (ushort)SensorAssignment[i + 270].ModulAdr);
                        WriteDataEx(7001 + (i * 30), (ushort)(SensorAssignment[i + 270].ModulAdr >> 16));
                        WriteDataEx(7007 + (i * 30), (ushort)SensorAssignment[i + 270].StartDate);
                    }
                    if (breakTTRconfig)
                    {
                        Global.WaitCursor = false;
                        Global.SetProgressBar(0);
                        TerminateKonfiguration();
                        return false;
                    }
                }

                Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_Übertragung_der + " "
                    + language.Repeater);
                // All seven repeater slots are written, so unused ones are explicitly set to zero
                // at 1000+5i.
                for (int i = 0; i < 7; i++)
                {
                    WriteDataEx(1000 + (i * 5), (ushort)RepeaterAssignment[i].ModulAdr);
                    WriteDataEx(1001 + (i * 5), (ushort)(RepeaterAssignment[i].ModulAdr >> 16));
                    // The repeater number is i+1 for an assigned slot and 0 for an empty one.
                    WriteDataEx(1002 + (i * 5), (ushort)((RepeaterAssignment[i].ModulAdr != 0 ? i + 1 : 0)));
                    WriteDataEx(1003 + (i * 5), (ushort)RepeaterAssignment[i].Routing);
                    if (breakTTRconfig)
                    {
                        Global.WaitCursor = false;
                        Global.SetProgressBar(0);
                        TerminateKonfiguration();
                        return false;
                    }
                }

                Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_Übertragung_der + " " + language.Class_TTR_Systemzeit);
                DateTime utcNow = DateTime.UtcNow;
                // Clock in 2-second units of the UTC day: 14:30:10 is 52210 s, written as 26105.
                WriteDataEx(6, (ushort)(utcNow.TimeOfDay.TotalSeconds / 2));
                // Same packed date format as the module start dates, using today's UTC date.
                WriteDataEx(7, (ushort)(utcNow.Day + utcNow.Month * 32 + (utcNow.Year - 2000) * 512));

                // Registers 80, 81 and, on TTR4 only, 83 take site settings; 81 is 1 when
                // auto-configuration is on, else 0.
                WriteDataEx(80, standort.TTRLogdatenabfrage);

                WriteDataEx(81, (ushort)(standort.TTRAutoConfig ? 1 : 0));

                if (type == TTRType.TTR4)
                {
                    WriteDataEx(83, standort.TTRWiederbeschaffungsintervall);
                }

                // A failed alarm-delay write throws into the catch below like a failed register
                // write.
                if (firmwareVersion >= 122 && !Send(
                    $"NVW 11,{standort.Receiver.TTR_NV11_AlarmDelay}", 2))
                {
                    throw new Exception("Set alarm delay (NVW 11, " +
                        $"{standort.Receiver.TTR_NV11_AlarmDelay}) failed");
                }

                Thread.Sleep(1500);
                Global.Debug(TTR_Debug, "\r\n"
                    + language.Class_TTR_sichern);
                // Save command value is 1 plus the auto-config save interval when auto-config is
                // on: interval 5 writes 6, auto-config off writes 1.
                WriteDataEx(79, (ushort)(1 + (standort.TTRAutoConfig ? standort.TTRAutoConfigSaveInterval : 0)));

                Thread.Sleep(1500);

                if (!Restart())
                    return false;
            }
            catch (Exception xxx)
            {
                Global.Debug(xxx);
                Global.WaitCursor = false;
                Global.SetProgressBar(0);
                MessageBox.Show(
                    language.Class_TTR_übertragung_fehlgeschlagen + Environment.NewLine + xxx.Message,

                  language.Class_TTR_Übertragungsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                TerminateKonfiguration();
                return false;
            }
            // Polling resumes before the upload and the start-date check.
            TerminateKonfiguration();

            // A failed meta data upload reports the transfer as failed although the device is
            // already configured.
            if (!csvMetaData.Upload())
            {
                MessageBox.Show(language.Class_TTR_übertragung_fehlgeschlagen,
                  language.Class_TTR_Übertragungsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // NV 5 decoded as year = value >> 9, month = bits 5–8, day = bits 0–4; the DateTime
            // constructor throwing, e.g. for 0 with month 0 and day 0, marks it invalid and
            // today's packed UTC date is written.
            if (ReadNV(5, out wert))
            {
                bool dateOK = false;
                try
                {
                    // The decoded year is not offset by 2000 here; only the constructor's range
                    // check matters.
                    DateTime temp = new DateTime(wert >> 9, ((wert & 480) >> 5), wert & 31);
                    dateOK = true;
                }
                catch { }
                if (!dateOK)
                {
                    wert = (ushort)(DateTime.UtcNow.Day + DateTime.UtcNow.Month * 32 + (DateTime.UtcNow.Year - 2000) * 512);
                    if (Send("NVW 5, " + wert, 2))
                    {
                        Global.Debug("Set start date for TTR " + standort.FullSlashName);
                    }
                    else
                    {
                        Global.Debug("Set start date for TTR " + standort.FullSlashName + " failed");
                    }
                }
            }
            else
            {
                Global.Debug("Read start date from TTR " + standort.FullSlashName + " failed");
            }
            MessageBox.Show(language.Class_TTR_Übertragung_erfolgreich,
              language.Class_TTR_Bestätigung, MessageBoxButtons.OK, MessageBoxIcon.Information);

            return true;
        }

        /// <summary>
        /// Builds a semicolon separated list, one line per module: pointed serial, name, then each
        /// real channel name, and uploads it as MetaData.csv to the device over FTP.
        /// </summary>
        private class CsvMetaData
        {
            private readonly TTR ttr;
            private readonly string url = "";
            private readonly StringBuilder csvMetaData = new StringBuilder();

            public CsvMetaData(TTR ttr, string Url)
            {
                this.ttr = ttr;
                url = Url;
            }

            /// <summary>
            /// Fields are appended as they are; a semicolon inside a name is not escaped.
            /// </summary>
            public void Add(Class_Modul Modul)
            {
                csvMetaData.Append(Modul.SeriennummerToPointedString());
                csvMetaData.Append(";");
                csvMetaData.Append(Modul.Bezeichnung);
                foreach (Class_Messkanal m in Modul.GetRealeMesskanäle())
                {
                    csvMetaData.Append(";");
                    csvMetaData.Append(m.Bezeichnung);
                }
                csvMetaData.AppendLine();
            }

            /// <summary>
            /// Skipped for plain TTR units and RS485 addresses, which return true at once.
            /// </summary>
            public bool Upload()
            {
                if (ttr.type == TTRType.TTR)
                    return true;
                if (ttr.com.IsRS485Url())
                    return true;
                string ftpUrl = "ftp://" + url + "/MetaData.csv";
                // Up to 3 attempts, each preceded by 4 s of waiting; only the third failure is
                // logged.
                for (int retry = 0; retry < 3; retry++)
                {
                    Thread.Sleep(2000);
                    Global.Debug("Sending meta data to " + ftpUrl);
                    Thread.Sleep(2000);
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpUrl);
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(ttr.standort.FtpUser, ttr.standort.FtpPassword);
                    request.Timeout = 20000;
                    // Encoded with the system's default code page, not UTF-8.
                    byte[] fileContents = Encoding.Default.GetBytes(csvMetaData.ToString());
                    request.ContentLength = fileContents.Length;
                    try
                    {
                        Stream requestStream = request.GetRequestStream();
                        requestStream.Write(fileContents, 0, fileContents.Length);
                        requestStream.Close();

                        FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                        Global.Debug("Upload File status: " + response.StatusDescription);

                        response.Close();
                        return true;
                    }
                    catch (Exception e)
                    {
                        if (retry > 1)
                        {
                            Global.Debug(e);
                        }
                        continue;
                    }
                    finally
                    {
                        request.Abort();
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Reschedules the cyclic FTP poll to fire after delaySeconds and then every FtpPollzyklus
        /// minutes; does nothing without an address or timer, with a zero cycle, or when the site's
        /// receiver is not a TTR.
        /// </summary>
        internal void RestartFtpPoll(UInt16 delaySeconds)
        {
            if (Url == "")
                return;
            if (timer_FtpPoll == null)
                return;
            if (FtpPollzyklus == 0 || standort.ReceiverTyp != Class_Standort.ReceiverType.TTR)
                return;
            timer_FtpPoll.Change(delaySeconds * 1000, FtpPollzyklus * 60000);
        }

        /// <summary>
        /// Sends "RES0" and reconnects according to mode: Modbus disconnects, waits 4 s and
        /// connects, retrying once after 3 s; Telnet builds a new client after 4 s and retries once
        /// after 3 s; serial console just waits 3 s.
        /// </summary>
        public bool Restart()
        {
            Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_neu_starten);
            // A send without answer aborts only on RS485 addresses; on other links the unit may
            // reset before replying, so the reconnect is tried anyway.
            if (!Send("RES0", 10) && com.IsRS485Url())
            {
                Global.Debug(TTR_Debug, language.Class_TTR_neu_starten + " " + language.Class_TTR_Vorgang_fehlgeschlagen);
                TerminateKonfiguration();
                return false;
            }
            // com.Connect receives an empty address here.
            if (comMode == ComMode.Modbus)
            {
                com.Disconnect(false);
                Thread.Sleep(4000);
                if (!com.Connect(""))
                {
                    Thread.Sleep(3000);
                    if (!com.Connect(""))
                    {
                        Global.Debug(TTR_Debug, language.Class_TTR_neu_starten + " " + language.Class_TTR_Vorgang_fehlgeschlagen);
                        TerminateKonfiguration();
                        return false;
                    }
                }
            }
            else if (comMode == ComMode.Telnet)
            {
                // The new client is built directly and, unlike Connect, does not subscribe
                // Telnet_connectionStateChanged.
                telnet?.Close();
                Thread.Sleep(4000);
                telnet = new Class_Telnet(Url,
                  out string errorText,
                  TelnetMessage, true, "<telnet-user>", "<telnet-password>");

                if (!telnet.Connected)
                {
                    Thread.Sleep(3000);
                    if (!Connect(Url, out string connectErrorMessage))
                    {
                        Global.Debug(TTR_Debug, language.Class_TTR_neu_starten + " " + language.Class_TTR_Vorgang_fehlgeschlagen);
                        TerminateKonfiguration();
                        return false;
                    }
                }
            }
            else
            {
                Thread.Sleep(3000);
            }
            return true;
        }

        /// <summary>
        /// Poll-loop precondition checked by each tick: Modbus mode, online, site receiver is a TTR
        /// in an active project, an address is set and Poll is on.
        /// </summary>
        public bool IsModbusPolling
        {
            get
            {
                return comMode == ComMode.Modbus && Online && standort.ReceiverTyp == Class_Standort.ReceiverType.TTR &&
                  standort.Projekt.Active && Url != "" && Poll;
            }
        }

        /// <summary>
        /// Runs one poll loop and measures it in t (ms, as returned by PollLoop). The next start is
        /// the poll delay minus the loop time, but never less than 30 s.
        /// </summary>
        private void ModbusPoll_Tick(object state)
        {
            long t = 0;
            try
            {
                if (IsModbusPolling)
                {
                    if (!COM.IsOpen)
                    {
                        Connect(Url, out string connectErrorMessage);
                    }
                    Global.Debug("Modbus poll TTR @ " + Url);
                    t = modbus.PollLoop();
                }
            }
            catch (Exception eee)
            {
                Global.Debug(eee);
            }

            // Example with the 180000 ms default: a 150000 ms loop gives 30000; 165000 gives
            // 15000, raised to 30000 with a warning; 200000 gives −20000, raised to 30000 with an
            // error note.
            long newPollDelay = modbusPollDelay - t;
            string computerTooSlow = "";

            if (newPollDelay < 30000)
            {
                computerTooSlow = (newPollDelay < 0 ? "Error: The system is too slow. " : "Warning: The system is almost too slow ");
                newPollDelay = 30000;
            }

            // Rescheduled only while Poll is still on; otherwise the one-shot timer simply ends.
            if (Poll)
            {
                modbusPollTimer.Change(newPollDelay, -1);
            }

            if (t > 0)
            {
                Global.Debug("Modbus poll TTR @ " + Url + ": "
                    + computerTooSlow + "Loop time = " + ((double)t / 1000).ToString("0")
                    + " sec. Restart in " + ((double)newPollDelay / 1000).ToString("0") + " sec.");
            }
        }

        /// <summary>
        /// Reads one module parameter with an NVR message routed by the module itself; needs an
        /// open link and Online, and returns the first word of the answer.
        /// </summary>
        internal bool ReadParameter(Class_Modul Modul, ushort wordPar, byte bytePar, out ushort result)
        {
            result = 0;
            if (!com.IsOpen)
                return false;
            if (!Online)
                return false;
            if (!Modul.SendModulMessage(Class_TTP.PTYPE.ecNVR,
                                                    wordPar, bytePar, out ushort[] erg, true))
            {
                return false;
            }
            result = erg[0];
            return true;
        }

        /// <summary>
        /// Sends an OPR message up to 3 times; a return code of 0 is success.
        /// </summary>
        internal bool SetOPRMode(ushort pWortparameter, byte pByteparameter, ref uint pSerialnumber)
        {
            if (!com.IsOpen)
                return false;
            for (int i = 0; i < 3; i++)
            {
                if ((int)modbus.RemoteSend(Class_TTP.PTYPE.ecOPR, pSerialnumber, pWortparameter, pByteparameter) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Version is the high byte and low byte of the first answer word, e.g. 0x0203 gives "2.3";
        /// run is true when the second word is 0. Up to 3 attempts.
        /// </summary>
        internal bool ReadFirmwareVersionModul(Class_Modul Modul, out string version, out bool run)
        {
            version = "unknown";
            run = false;
            if (!com.IsOpen)
                return false;
            if (!Online)
                return false;
            for (int i = 0; i < 3; i++) {
                if (Modul.SendModulMessage(Class_TTP.PTYPE.ecVER, 0, 0, out ushort[] result, true)) {
                    // result[0] >> 8 is the major and & 255 the minor part.
                    version = (result[0] >> 8).ToString() + "." + (result[0] & 255).ToString();
                    run = result[1] == 0;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Three overloads with the same rule: open link required, up to 3 attempts, return code 0
        /// is success. This one lets the device change wp, the last returns the raw answer buffer.
        /// </summary>
        public bool RemoteSend(Class_TTP.PTYPE pTYPE, uint serialnumber, ref ushort wp, byte bp)
        {
            if (!com.IsOpen)
                return false;
            for (int i = 0; i < 3; i++) {
                if ((int)modbus.RemoteSend(pTYPE, serialnumber, ref wp, bp) == 0)
                    return true;
            }
            return false;
        }

        public bool RemoteSend(Class_TTP.PTYPE pTYPE, uint serialnumber, ushort wp, byte bp)
        {
            if (!com.IsOpen)
                return false;
            for (int i = 0; i < 3; i++) {
                if ((int)modbus.RemoteSend(pTYPE, serialnumber, wp, bp) == 0)
                    return true;
            }
            return false;
        }

        public bool RemoteSend(Class_TTP.PTYPE pTYPE, uint serialnumber, ushort wp, byte bp, out byte[] buff)
        {
            buff = null;
            if (!com.IsOpen)
                return false;
            for (int i = 0; i < 3; i++) {
                if ((int)modbus.RemoteSend(pTYPE, serialnumber, wp, bp, out buff) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// An NVW write counts as done only when the word parameter comes back unchanged, e.g.
        /// sending 300 and getting 300 back.
        /// </summary>
        public bool WriteParameter(ushort wordPar, byte bytePar, uint seriennummer)
        {
            ushort p = wordPar;
            return RemoteSend(Class_TTP.PTYPE.ecNVW, seriennummer, ref p, bytePar) && (p == wordPar);
        }

        /// <summary>
        /// Sets the address (which may auto-connect) and cycle, then either stops FTP polling or
        /// starts it: a new timer fires after 15 s and then every cycle, e.g. 60 minutes gives a
        /// period of 3600000 ms.
        /// </summary>
        internal void FtpPoll(string Url, uint Pollzyklus)
        {
            this.Url = Url;
            FtpPollzyklus = Pollzyklus;

            // Not master, a zero cycle, an RS485 address or an inactive unit disable FTP polling.
            if (!Global.Master || FtpPollzyklus == 0 || Communicator.IsRS485Url(Url) || !Active)
            {
                mIsFtpPolling = false;
                timer_FtpPoll?.Change(Timeout.Infinite, Timeout.Infinite);
            }
            else
            {
                mIsFtpPolling = true;
                if (timer_FtpPoll == null)
                {
                    timer_FtpPoll = new System.Threading.Timer(
                        new System.Threading.TimerCallback(Timer_FtpPoll_Tick), null, 15000,
                        FtpPollzyklus * 60000);
                }
                else
                {
                    // Teste Verbindung in separatem Thread
                    Thread testFtp = new Thread(new ThreadStart(TestFtpConnection));
                    // An existing timer means settings changed: the connection test runs on its
                    // own thread while the timer is reset to the same 15 s start.
                    testFtp.Start();
                    timer_FtpPoll.Change(15000, FtpPollzyklus * 60000);
                }
            }
        }

        /// <summary>
        /// Lists the device's LOG folder once to check FTP access, polling the asynchronous request
        /// every 100 ms; errors are shown to the user through the form's thread.
        /// </summary>
        private void TestFtpConnection()
        {
            if (!(Form_Main is Form_LogIt form_LogIt))
                return;

            if (!Active || !Online)
                return;

            if (Url.Contains("<assigned>"))
                return;

            string ftpUrl = "ftp://" + Url + "/LOG/";
            Global.Debug("Testing TTR @ " + ftpUrl);

            // WaitCursor is only touched when running on the UI thread.
            if (!Global.InvokeRequired)
                Global.WaitCursor = true;

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(ftpUrl);
            try
            {
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                request.UsePassive = true;
                request.Timeout = 20000;
                request.KeepAlive = false;
                request.Credentials = new NetworkCredential(
                    standort.FtpUser, standort.FtpPassword);
                // 20000 ms timeout divided into 100 ms polls gives 200 checks.
                int cnt = request.Timeout / 100;
                IAsyncResult result = request.BeginGetResponse(
                    new AsyncCallback(EndFtpPollArchFilesGetResponseCallback),
                    $"Testing TTR @ {ftpUrl}");
                // The loop also ends when FTP polling is stopped or a break is requested; the
                // request is then aborted without an error.
                do
                {
                    if ((cnt--) == 0)
                    {
                        if (result.IsCompleted)
                            request.EndGetResponse(result);
                        request.Abort();
                        Global.Debug($"Timeout testing TTR @ {ftpUrl}");
                        throw new WebException("Timeout in FtpWebRequest " + ftpUrl);
                    }
                    Thread.Sleep(100);
                } while (!result.IsCompleted && mIsFtpPolling && !Global.Break);

                // EndGetResponse raises FTP errors such as wrong credentials, which the catch
                // reports.
                if (result.IsCompleted)
                {
                    FtpWebResponse response = (FtpWebResponse)request.EndGetResponse(result);
                    Global.Debug($"TTR test @ {ftpUrl} successfully completed");
                    response.Close();
                }
                else
                {
                    request.Abort();
                }
            }
            catch (Exception ex)
            {
                // Invoke blocks this worker thread until the user closes the message box.
                form_LogIt.Invoke((MethodInvoker)delegate ()
                {
                    MessageBox.Show(form_LogIt,
                        language.Class_TTR_Verbindungsfehler.Replace("<url>", Url) + "\r\n" + ex.Message,
                        language.Form_LogIt_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                });
                Global.Debug(language.Class_TTR_Verbindungsfehler.Replace("<url>", Url) + "\r\n" + ex.Message);
            }
            finally
            {
                request.Abort();
                if (!Global.InvokeRequired)
                    Global.WaitCursor = false;
            }
        }

        /// <summary>
        /// Clears the stop flag, halts the timer, then waits up to 100 × 100 ms = 10 s for a
        /// running poll tick to finish, logging once if it does not.
        /// </summary>
        public void FtpPollStop()
        {
            mIsFtpPolling = false;
            timer_FtpPoll?.Change(Timeout.Infinite, Timeout.Infinite);

            // War irgendwo ein Thread in FtpPollLogFiles?
            int timeout = 100;
            // timeout-- > 0 checks before decrementing, so the debug line appears when one step
            // remains.
            while (FtpPollingActive && timeout-- > 0)
            {
                Thread.Sleep(100);
                if (timeout == 1)
                {
                    Global.Debug("ftpPollingActive blocking failed");
                }
            }
        }

        /// <summary>
        /// Stores one received sample on the form's module tree. Serial 0 and empty real-time
        /// samples are dropped, the module is found or created, and values are routed to channels
        /// by module type; global warnings are checked afterwards even for samples without a new
        /// time.
        /// </summary>
        private void InsertMesswert(Messwert_EventArgs e)
        {
            if (!(Form_Main is Form_LogIt logIt))
                return;

            try
            {
                // Serial 0 never identifies a module.
                if (e.seriennummer == 0)
                {
                    return;
                }

                // bei Echtzeitanfrage und Batteriezustand = OK, aber Zeitstempel = 0:00:00 --> Nichts speichern
                if (e.newTime && e.batteriezustand == 0)
                {
                    // Battery OK with midnight timestamp and zero signal and transmission quality
                    // is treated as an empty real-time answer.
                    if (e.messzeit.TimeOfDay.TotalSeconds == 0 && e.signalqualität == 0
                        && e.übertragungsqualität == 0)
                    {
                        Global.Debug("Real-time query null values detected for "
                            + $"{Class_Modul.SeriennummerToString(e.seriennummer, false)}."
                            + " Insert rejected");
                        return;
                    }
                }

                // Modules whose label contains "Unbekannte Module" only get their first value for
                // counter, sensor-actor and mixed-signal types.
                bool unknownModule = e.bezeichnung.Contains(@"Unbekannte Module");
                Class_Modul.MODULTYP modultyp = Class_Modul.GetModulTyp(e.seriennummer);
                // Mixed-signal modules are looked up with false as the last argument; all other
                // types with true.
                Class_Modul m = Class_Modul.GetOrBuildModule(logIt, e.seriennummer, (modultyp != Class_Modul.MODULTYP.MIXEDSIGNALMODUL));

                if (m == null)
                {
                    Global.Debug("Real-time query modul not found for"
                        + $"{Class_Modul.SeriennummerToString(e.seriennummer, false)}."
                        + " Insert rejected");
                    return;
                }

                try
                {
                    // Without a new timestamp no value is stored.
                    if (e.newTime)
                    {
                        switch (modultyp)
                        {
                            case Class_Modul.MODULTYP.ANALOGMODUL:
                                m.AddMesswert(e.messwert1, e.messzeit, Class_TTP.TTX_DATA.eDT_ANL1,
                                  logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                  -1, "");
                                break;

                            case Class_Modul.MODULTYP.TEMPERATURMODUL:
                            case Class_Modul.MODULTYP.TEMPERATURLOGMODUL:
                                m.AddMesswert(e.messwert1, e.messzeit, Class_TTP.TTX_DATA.eDT_TMP1,
                                  logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                  -1, "");
                                break;

                            // Two digital inputs in bits 0 and 1 of the first value: 3 gives 1 and
                            // 1, 2 gives 0 and 1.
                            case Class_Modul.MODULTYP.STATUSMODUL:
                                m.AddMesswert((byte)e.messwert1 & 1, e.messzeit, Class_TTP.TTX_DATA.eDT_DIG1,
                                  logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                  -1, "");
                                m.AddMesswert(((byte)e.messwert1 >> 1) & 1, e.messzeit, Class_TTP.TTX_DATA.eDT_DIG2,
                                  logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                  -1, "");
                                break;

                            case Class_Modul.MODULTYP.ZÄHLERMODUL:
                                m.AddMesswert(e.messwert1, e.messzeit, Class_TTP.TTX_DATA.eDT_CNT1,
                                  logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                  -1, "");
                                // Unknown counter modules stop after the first counter.
                                if (unknownModule)
                                    break;
                                m.AddMesswert(e.messwert2, e.messzeit, Class_TTP.TTX_DATA.eDT_CNT2,
                                  logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                  -1, "");
                                break;

                            case Class_Modul.MODULTYP.SENSORAKTORMODUL:
                                m.AddMesswert(e.messwert1, e.messzeit, Class_TTP.TTX_DATA.eDT_TMP1,
                                  logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                  -1, "");
                                if (unknownModule)
                                {
                                    break;
                                }
                                m.AddMesswert((ushort)(e.digitalwerte & 1), e.messzeit, Class_TTP.TTX_DATA.eDT_DIG1,
                                  logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                  -1, "");
                                m.AddMesswert(e.messwert2, e.messzeit, Class_TTP.TTX_DATA.eDT_TMP2,
                                  logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                  -1, "");
                                m.AddMesswert((ushort)((e.digitalwerte & 2) / 2), e.messzeit, Class_TTP.TTX_DATA.eDT_DIG2,
                                  logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                  -1, "");
                                break;

                            // Each mixed-signal channel is stored only when IsWanted accepts that
                            // data type for the reported module type.
                            case Class_Modul.MODULTYP.MIXEDSIGNALMODUL:
                                if (Class_Mixedsignalmodul.IsWanted(Class_TTP.TTX_DATA.eDT_TMP1, e.modultyp))
                                {
                                    m.AddMesswert(e.messwert1, e.messzeit, Class_TTP.TTX_DATA.eDT_TMP1,
                                      logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                      -1, "");
                                }
                                else
                                {
                                    Global.Debug("Real-time query eDT_TMP1 not wanted for " + m.Bezeichnung + ". Insert rejected");
                                }
                                if (!unknownModule)
                                {
                                    if (Class_Mixedsignalmodul.IsWanted(Class_TTP.TTX_DATA.eDT_DIG1, e.modultyp))
                                    {
                                        m.AddMesswert((ushort)(e.digitalwerte & 1), e.messzeit, Class_TTP.TTX_DATA.eDT_DIG1,
                                          logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                          -1, "");
                                    }
                                    if (Class_Mixedsignalmodul.IsWanted(Class_TTP.TTX_DATA.eDT_TMP2, e.modultyp))
                                    {
                                        m.AddMesswert(e.messwert2, e.messzeit, Class_TTP.TTX_DATA.eDT_TMP2,
                                          logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                          -1, "");
                                    }
                                    if (Class_Mixedsignalmodul.IsWanted(Class_TTP.TTX_DATA.eDT_DIG2, e.modultyp))
                                    {
                                        m.AddMesswert((ushort)((e.digitalwerte & 2) / 2), e.messzeit, Class_TTP.TTX_DATA.eDT_DIG2,
                                          logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                          -1, "");
                                    }
                                    if (Class_Mixedsignalmodul.IsWanted(Class_TTP.TTX_DATA.eDT_CNT1, e.modultyp))
                                    {
                                        m.AddMesswert(e.zählwert1, e.messzeit, Class_TTP.TTX_DATA.eDT_CNT1,
                                          logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                          -1, "");
                                    }
                                    if (Class_Mixedsignalmodul.IsWanted(Class_TTP.TTX_DATA.eDT_CNT2, e.modultyp))
                                    {
                                        m.AddMesswert(e.zählwert2, e.messzeit, Class_TTP.TTX_DATA.eDT_CNT2,
                                          logIt.alarmToolStripMenuItem.Checked, (byte)e.signalqualität, e.batteriezustand,
                                          -1, "");
                                    }
                                }
                                break;
                        }
                    }

                    // Aktuell wertspezifische Warnungen ausgeben
                    m.CheckGlobalWarnings(e);
                }
                catch (Exception xxx)
                {
                    Global.Debug("insert TTR Messwert (switch): " + xxx.Message);
                }
                Application.DoEvents();
            }
            catch (Exception xxx)
            {
                Global.Debug("insert TTR Messwert (global): " + xxx.Message);
            }
        }

        /// <summary>
        /// Prints the device's assigned modules with start dates to the debug output: debug mode is
        /// turned off first, then each register block is read. Temperature, analog and mixed blocks
        /// use throwing reads, so one failure ends the read-out with an error box; digital and
        /// counter blocks tolerate up to 3 errors.
        /// </summary>
        public void TTRKonfigurationLesen()
        {
            breakTTRconfig = false;
            Global.Debug(Global.DebugMode.TTR_ClearScreen, "");
            ushort adr_Wort;
            ushort adr_Datum;
            byte errorCnt = 0;
            kommunikationsoutput = false;
            Global.SetProgressBar(0);
            Global.WaitCursor = true;
            // Debug mode off keeps telegram output from mixing with the register replies; it is
            // turned back on at the end only if telegram or analysis display is checked.
            SetDebugMode(false);
            Thread.Sleep(500);
            Global.Debug(Global.DebugMode.TTR_ClearScreen, "");

            try
            {
                ReadType();

                Global.Debug(Global.DebugMode.TTR_ClearScreen, "\r\n" + language.Class_TTR_Temperatursensoren + ":\r\n" + language.Class_TTR_Seriennummer + "\t" + language.Class_TTR_Startdatum + "\r\n");
                int i;
                // Decoding the packed date: 11909 gives day 11909 % 32 = 5, month (11909 >> 5) %
                // 16 = 372 % 16 = 4, year (11909 >> 9) + 2000 = 2023.
                for (i = 0; i < 80; i++)
                {
                    ReadDataEx(200 + i * 10, out adr_Wort, 1);
                    ReadDataEx(201 + i * 10, out ushort adr_Wort_LW, 1);
                    if (adr_Wort != 0 || adr_Wort_LW != 0)
                    {
                        ReadDataEx(207 + i * 10, out adr_Datum, 1);
                        Global.Debug(TTR_Debug,
                          Class_Modul.SeriennummerToString(((uint)adr_Wort_LW << 16) + adr_Wort, false) + "\t"
                        + string.Format("{0:00}.{1:00}.{2:0000}", (adr_Datum % 32), (adr_Datum >> 5) % 16, ((adr_Datum >> 9) + 2000)));
                    }
                    Global.SetProgressBar((int)(100 * (0f + i) / 270));
                    if (breakTTRconfig)
                    {
                        Global.WaitCursor = false;
                        Global.SetProgressBar(0);
                        return;
                    }
                }

                Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_Digitalmodule + ":\r\n" + language.Class_TTR_Seriennummer + "\t" + language.Class_TTR_Startdatum);
                // errorCnt is not reset before this block, but it starts at 0 from the
                // declaration.
                for (i = 0; i < 30 && errorCnt < 3; i++)
                {
                    if (!ReadData((ushort)(2000 + i * 10), out adr_Wort, 1, true))
                    {
                        errorCnt++;
                        continue;
                    }
                    if (!ReadData((ushort)(2001 + i * 10), out ushort adr_Wort_LW, 1, true))
                    {
                        errorCnt++;
                        continue;
                    }
                    if (adr_Wort != 0 || adr_Wort_LW != 0)
                    {
                        if (ReadData((ushort)(2008 + i * 10), out adr_Datum, 1, true))
                        {
                            Global.Debug(TTR_Debug,
                              Class_Modul.SeriennummerToString(((uint)adr_Wort_LW << 16) + adr_Wort, false)
                              + "\t"
                            + string.Format("{0:00}.{1:00}.{2:0000}", (adr_Datum % 32), (adr_Datum >> 5) % 16,
                             ((adr_Datum >> 9) + 2000)));
                        }
                        else
                        {
                            errorCnt++;
                        }
                    }
                    Global.SetProgressBar((int)(100 * (0f + i + 80) / 270));
                    if (breakTTRconfig)
                    {
                        Global.WaitCursor = false;
                        Global.SetProgressBar(0);
                        return;
                    }
                }

                Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_Zählermodule + ":\r\n" + language.Class_TTR_Seriennummer + "\t" + language.Class_TTR_Startdatum);
                // Counter block gets a fresh error budget of 3.
                errorCnt = 0;
                for (i = 0; i < 30 && errorCnt < 3; i++)
                {
                    if (!ReadData((ushort)(2300 + i * 11), out adr_Wort, 1, true))
                    {
                        errorCnt++;
                        continue;
                    }
                    if (!ReadData((ushort)(2301 + i * 11), out ushort adr_Wort_LW, 1, true))
                    {
                        errorCnt++;
                        continue;
                    }
                    if (adr_Wort != 0 || adr_Wort_LW != 0)
                    {
                        if (ReadData((ushort)(2310 + i * 11), out adr_Datum, 1, true))
                        {
                            Global.Debug(TTR_Debug,
                              Class_Modul.SeriennummerToString(((uint)adr_Wort_LW << 16) + adr_Wort, false) +
                              "\t"
                            + string.Format("{0:00}.{1:00}.{2:0000}", (adr_Datum % 32), (adr_Datum >> 5) % 16,
                             ((adr_Datum >> 9) + 2000)));
                        }
                        else
                        {
                            errorCnt++;
                        }
                    }
                    Global.SetProgressBar((int)(100 * (0f + i + 110) / 270));
                    if (breakTTRconfig)
                    {
                        Global.WaitCursor = false;
                        Global.SetProgressBar(0);
                        return;
                    }
                }

                Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_Analogmodule + ":\r\n" + language.Class_TTR_Seriennummer + "\t" + language.Class_TTR_Startdatum);
                // Analog block uses the throwing read again, so any failure goes to the outer
                // catch.
                for (i = 0; i < 30; i++)
                {
                    ReadDataEx((ushort)(2700 + i * 10), out adr_Wort, 1);
                    ReadDataEx((ushort)(2701 + i * 10), out ushort adr_Wort_LW, 1);
                    if (adr_Wort != 0 || adr_Wort_LW != 0)
                    {
                        ReadDataEx((ushort)(2707 + i * 10), out adr_Datum, 1);
                        Global.Debug(TTR_Debug,
                          Class_Modul.SeriennummerToString(((uint)adr_Wort_LW << 16) + adr_Wort, false) +
                          "\t"
                        + string.Format("{0:00}.{1:00}.{2:0000}", (adr_Datum % 32), (adr_Datum >> 5) % 16, ((adr_Datum >> 9) + 2000)));
                    }
                    Global.SetProgressBar((int)(100 * (0f + i + 140) / 270));
                    if (breakTTRconfig)
                    {
                        Global.WaitCursor = false;
                        Global.SetProgressBar(0);
                        return;
                    }
                }

                Global.Debug(TTR_Debug, "\r\n" + language.Class_TTR_UVM_und_MFM + ":\r\n" + language.Class_TTR_Seriennummer + "\t" + language.Class_TTR_Startdatum);
                i = 0;

                // 50 mixed entries on plain TTR, 100 otherwise.
                while (i < (type == TTRType.TTR ? 50 : 100))
                {
                    try
                    {
                        ReadDataEx(3000 + i * 20, out adr_Wort, 1);
                    }
                    catch (Exception xxx)
                    {
                        // A failed read of entry 50 ends the block quietly; a failure at any other
                        // index is rethrown to the outer catch.
                        if (i == 50)
                        {
                            i = 100;
                            break;
                        }
                        throw xxx;
                    }
                    ReadDataEx(3001 + i * 20, out ushort adr_Wort_LW, 1);
                    if (adr_Wort != 0 || adr_Wort_LW != 0)
                    {
                        ReadDataEx(3002 + i * 20, out adr_Datum, 1);
                        Global.Debug(TTR_Debug,
                          Class_Modul.SeriennummerToString(((uint)adr_Wort_LW << 16) + adr_Wort, false) +
                          "\t"
                        + string.Format("{0:00}.{1:00}.{2:0000}", (adr_Datum % 32), (adr_Datum >> 5) % 16,
                                    ((adr_Datum >> 9) + 2000)));
                    }
                    Global.SetProgressBar((int)(100 * (0f + i + 170) / 270));
                    if (breakTTRconfig)
                    {
                        Global.WaitCursor = false;
                        Global.SetProgressBar(0);
                        return;
                    }
                    i++;
                }
            }
            catch (Exception xxx)
            {
                Global.Debug(xxx);
                Global.WaitCursor = false;
                Global.SetProgressBar(0);
                MessageBox.Show(language.Class_TTR_auslesen_fehlgeschlagen,
                  language.Class_TTR_Übertragungsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Restores debug mode if the user wants telegrams or analysis, since it was switched
            // off at the start.
            if (Form_Main is Form_LogIt logIt && (logIt.checkBox_Telegram.Checked || logIt.checkBox_Analyse.Checked))
            {
                Send("NVW0,1", 2);
            }

            Global.WaitCursor = false;
            Global.SetProgressBar(0);
            MessageBox.Show(language.Class_TTR_auslesen_erfolgreich,
              language.Class_TTR_Bestätigung, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Queries register 4 only while the type is unknown; afterwards the cached value is kept.
        /// Throws when the register cannot be read.
        /// </summary>
        public void ReadType()
        {
            if (type == TTRType.Unknown)
            {
                ReadDataEx(4, out ushort hwFlag, 1);
                type = (hwFlag & 256) == 0 ? TTRType.TTR : TTRType.TTR4;
            }
        }

        /// <summary>
        /// Writes UTC time and date to registers 6 and 7 in the same formats as the transfer and
        /// reports the result in a message box.
        /// </summary>
        public bool SetRTC()
        {
            Global.Debug(Global.DebugMode.TTR_ClearScreen, "");
            try
            {
                DateTime utcNow = DateTime.UtcNow;
                // Two writes in sequence: a date change between them would pair the new date with
                // the old time.
                WriteDataEx(6, (ushort)(utcNow.TimeOfDay.TotalSeconds / 2));
                WriteDataEx(7, (ushort)(utcNow.Day + utcNow.Month * 32 + (utcNow.Year - 2000) * 512));
                MessageBox.Show(language.Class_TTR_Systemzeit_erfolgreich_übertragen,
                  language.Class_TTR_Bestätigung, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception xxx)
            {
                Global.Debug(xxx);
                MessageBox.Show(language.Class_TTR_Systemzeit_übertragung_fehlgeschlagen,
                  language.Class_TTR_Übertragungsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private delegate void analyseTTrInput_delegate(string input, DateTime? UtcTimestamp = default, bool ScrollToEnd = true);

        /// <summary>
        /// Finds the first space-separated token starting with the identifier and a colon and
        /// returns what follows: in "ID:3.1234 S:87 R:1 nr:12", "S" gives "87". Returns "" when
        /// absent.
        /// </summary>
        private static string ConsoleSubString(string Telegramm, string SubStringIdent)
        {
            string[] sSubstrings;

            sSubstrings = Telegramm.Split(' ');

            foreach (string sSubstring in sSubstrings)
            {
                if (sSubstring.StartsWith(SubStringIdent + ":"))
                {
                    return sSubstring.Substring(SubStringIdent.Length + 1);
                }
            }

            return "";
        }

        /// <summary>
        /// Entry point for all console text. Runs on the grid's thread via BeginInvoke, splits
        /// buffered text into complete lines, logs each non-empty line, then, if analysis is
        /// checked or port index 2 is selected, parses telegram lines into NodeInfoType statistics
        /// and grid rows. A bad line is logged and skipped without affecting the others.
        /// </summary>
        private void AnalyseTTrInput(string input, DateTime? UtcTimestamp = default,
            bool ScrollToEnd = true)
        {
            if (!(Form_Main is Form_LogIt mainLogIt))
                return;

            // BeginInvoke queues the call and returns, so the caller does not wait for the grid
            // update.
            if (mainLogIt.dataGridView_TTRE.InvokeRequired)
            {
                mainLogIt.dataGridView_TTRE.BeginInvoke(
                  new analyseTTrInput_delegate(AnalyseTTrInput), new object[] { input, UtcTimestamp, ScrollToEnd });
                return;
            }
            List<string> lines = new List<string>();
            // Only the buffer handling is locked; the grid work below uses the local line list.
            lock (AnalyseBufferLocker)
            {
                inputAnalyseBuffer += input;
                // CR and LF both end a line; CRLF produces an empty second line, which is skipped.
                int pos = inputAnalyseBuffer.IndexOfAny(new char[] { '\r', '\n' });
                while (pos != -1)
                {
                    string line = inputAnalyseBuffer.Substring(0, pos);

                    inputAnalyseBuffer = inputAnalyseBuffer.Substring(pos + 1);
                    if (line != "")
                    {
                        Global.Debug(
                            kommunikationsoutput ? Global.DebugMode.TTR_Kommunikationsoutput : Global.DebugMode.TTR_Info,
                            line + Environment.NewLine,
                            Global.DebugRegion.None,
                            ScrollToEnd);
                        lines.Add(line);
                    }
                    pos = inputAnalyseBuffer.IndexOfAny(new char[] { '\r', '\n' });
                }
            }
            // Lines are logged above even when analysis is off.
            if (!mainLogIt.checkBox_Analyse.Checked && mainLogIt.comboBox_Ports.SelectedIndex != 2)
                return;

            // Analyser Output
            foreach (string line in lines)
            {
                try
                {
                    // Register replies and lines lacking any of ID:, S:, R: or nr: are not
                    // telegrams.
                    if (line.Contains("DBR") || line.Contains("DBW"))
                        continue;
                    // All four markers must be present; their values are parsed below and a failed
                    // parse skips the line.
                    if (!line.Contains("ID:") || !line.Contains("S:") ||
                      !line.Contains("R:") || !line.Contains("nr:"))
                    {
                        continue;
                    }
                    // ID
                    string idString = ConsoleSubString(line, "ID");
                    uint id;
                    // An ID like "3.1234" puts the digit before the dot into the top 4 bits: (3 <<
                    // 28) + 1234 = 805306368 + 1234 = 805307602; an ID without a dot is parsed as
                    // a plain number.
                    if (idString[1] == '.')
                    {
                        id = (((uint)idString[0] - 48) << 28) + uint.Parse(idString.Substring(2));
                    }
                    else
                    {
                        id = uint.Parse(idString);
                    }
                    StringBuilder sb = new StringBuilder();
                    sb.Append(Class_Modul.SeriennummerToString(id, false));

                    string name = mainLogIt.GetAktiveName(id);

                    // Sender
                    if (!byte.TryParse(ConsoleSubString(line, "S"), out byte s))
                        continue;

                    // Receiver
                    if (!byte.TryParse(ConsoleSubString(line, "R"), out byte r))
                        continue;

                    // Nr
                    if (!int.TryParse(ConsoleSubString(line, "nr"), out int nr))
                        continue;

                    // Packet numbers above 255 are rejected; UpdateAnalyseInfo counts them modulo
                    // 256.
                    if (nr > 255)
                        continue;

                    // Unnamed modules are analysed only when AnalyseUnknownModules is set.
                    if (!AnalyseUnknownModules && name == "")
                    {
                        continue;
                    }
                    // The receiver number is used as an index into eight slots; an R of 8 or more
                    // makes UpdateAnalyseInfo throw, which the per-line catch logs.
                    NodeInfoType nodeInfo = this.nodeInfo.Find(sn => sn.seriennummer == id);
                    if (nodeInfo != null)
                    {
                        // node already exists
                        foreach (DataGridViewRow row in mainLogIt.dataGridView_TTRE.Rows)
                        {
                            if ((uint)row.Cells["Column_Seriennummer"].Value == id)
                            {
                                if (name != "")
                                {
                                    row.Cells["Column_Modulbezeichnung"].Value = name;
                                    nodeInfo.modulBezeichnung = name;
                                }
                                else
                                {
                                    row.Cells["Column_Modulbezeichnung"].Value = sb.ToString();
                                    nodeInfo.modulBezeichnung = sb.ToString();
                                }

                                // Timer required to prevent exception while browser is initilializing
                                netStatTimer.Stop();
                                // The refresh timer is stopped around the update and restarted at
                                // 250 ms only while analysis is checked.
                                UpdateAnalyseInfo(nodeInfo, s, r, nr, UtcTimestamp);
                                // The next tick runs after 250 ms and sets the interval back to 10
                                // s.
                                netStatTimer.Interval = 250;
                                if (!mainLogIt.checkBox_Analyse.Checked)
                                    break;
                                netStatTimer.Start();
                                break;
                            }
                        }
                    }
                    else
                    {
                        // New node: one grid row with serial and name, tooltips on each cell, then
                        // the list is re-sorted by the name column.
                        nodeInfo = new NodeInfoType(id);

                        if (name == "")
                        {
                            mainLogIt.dataGridView_TTRE.Rows.Add(id, sb.ToString());
                            nodeInfo.modulBezeichnung = sb.ToString();
                        }
                        else
                        {
                            mainLogIt.dataGridView_TTRE.Rows.Add(id, name);
                        }

                        foreach (DataGridViewCell cell in mainLogIt.dataGridView_TTRE.Rows[mainLogIt.dataGridView_TTRE.Rows.Count - 1].Cells)
                        {
                            cell.ToolTipText = language.RuR_TooltipText;
                        }

                        nodeInfo.modulBezeichnung = name;
                        this.nodeInfo.Add(nodeInfo);

                        // Timer required to prevent exception while browser is initilializing
                        netStatTimer.Stop();
                        UpdateAnalyseInfo(nodeInfo, s, r, nr, UtcTimestamp);
                        // Sorting after the update keeps rows ordered by module name.
                        mainLogIt.dataGridView_TTRE.Sort(mainLogIt.dataGridView_TTRE.Columns[1], ListSortDirection.Ascending);
                        netStatTimer.Interval = 250;
                        if (mainLogIt.checkBox_Analyse.Checked)
                            netStatTimer.Start();
                    }
                    mainLogIt.dataGridView_TTRE.CurrentCell.Selected = false;

                }
                catch (Exception xxx)
                {
                    Global.Debug("TTR::analyseTTrInput(\"" + line + "\"): " + xxx.Message);
                }
            }
        }

        /// <summary>
        /// Updates one receiver slot from one telegram: signal statistics, lost packets from gaps
        /// in the 8-bit packet number, the send interval, the 15-minute window counts and a reset
        /// of poor history after a run of consecutive packets. A repeated packet number only
        /// updates the signal values.
        /// </summary>
        private void UpdateAnalyseInfo(NodeInfoType ni, byte signal, byte receiver, int packetNr, DateTime? UtcTimestamp = default)
        {
            DateTime time = UtcTimestamp ?? DateTime.UtcNow;

            // Exponential average with weight 0.1 for the new value: average 60 and signal 80 give
            // 60 × 0.9 + 80 × 0.1 = 62. The first value is taken as it is.
            if (ni.repeaterInfo[receiver].avgSignal == 0)
                ni.repeaterInfo[receiver].avgSignal = signal;
            else
                ni.repeaterInfo[receiver].avgSignal =
                    ni.repeaterInfo[receiver].avgSignal * 0.9f + signal * 0.1f;
            if (signal < ni.repeaterInfo[receiver].minSignal)
                ni.repeaterInfo[receiver].minSignal = signal;
            if (signal > ni.repeaterInfo[receiver].maxSignal)
                ni.repeaterInfo[receiver].maxSignal = signal;

            // Packet -1 updates only the signal values.
            if (packetNr != -1)
            {
                if (ni.repeaterInfo[receiver].goodCount > 0)
                {
                    double timeDif = (time - ni.repeaterInfo[receiver].lastProtTime).TotalSeconds;
                    // The same packet number again is a repetition and is not counted.
                    if (ni.repeaterInfo[receiver].lastProtNr == packetNr)
                    {
                        return;
                    }
                    // Missing packets modulo 256: last 250, now 2 gives 2 − 250 − 1 = −249, plus
                    // 256 = 7 lost.
                    int nrDif = packetNr - ni.repeaterInfo[receiver].lastProtNr - 1;
                    if (nrDif < 0)
                        nrDif += 256;
                    ni.repeaterInfo[receiver].failCount += (ushort)nrDif;
                    // When the sum exceeds 100 it is reduced by one.
                    if (ni.repeaterInfo[receiver].failCount > 100)
                        ni.repeaterInfo[receiver].failCount--;
                    if (nrDif == 0)
                    {
                        ni.repeaterInfo[receiver].succession++;
                    }
                    else
                    {
                        ni.repeaterInfo[receiver].succession = 0;
                    }
                    // Interval is the time per packet rounded to 15 s: 1800 s since the last
                    // packet with 1 lost (nrDif 1) gives 1800 / 2 = 900 → 60 × 15 = 900 s.
                    ni.intervall = (ushort)(Math.Round(timeDif / (nrDif + 1) / 15) * 15);
                }

                // For the first message since previous update
                if (time >= ni.repeaterInfo[receiver].window15)
                {
                    // The first telegram starts the window series.
                    if (ni.repeaterInfo[receiver].window15 == DateTime.MinValue)
                    {
                        ni.repeaterInfo[receiver].window15 = time;
                    }
                    ni.repeaterInfo[receiver].good15++;
                    ni.repeaterInfo[receiver].window15 = ni.repeaterInfo[receiver].window15.AddMinutes(15);

                    // Example: window ended 10:15, telegram 10:47: good15++ and window 10:30;
                    // 10:47 is past it, so fail15++ and 10:45; past again, so fail15++ and 11:00.
                    while (time > ni.repeaterInfo[receiver].window15)
                    {
                        ni.repeaterInfo[receiver].fail15++;
                        ni.repeaterInfo[receiver].window15 = ni.repeaterInfo[receiver].window15.AddMinutes(15);
                    }
                }

                // count and goodCount both rise for each new packet; only failCount and the
                // second-chance reset differ.
                ni.repeaterInfo[receiver].count++;
                ni.repeaterInfo[receiver].goodCount++;
                ni.repeaterInfo[receiver].lastProtNr = packetNr;
                ni.repeaterInfo[receiver].lastProtTime = time;

                // Second chance for RC1000 at last successful receive
                if (ni.repeaterInfo[receiver].succession > 0)
                {
                    // If the consecutive-run ratio beats the overall ratio, history is replaced:
                    // good 10, fail 10 is 50 %; succession 3 gives 3/4 = 75 %, so the counts
                    // become fail 1, good 3.
                    double knownFail = 100.0 * ni.repeaterInfo[receiver].goodCount /
                        (ni.repeaterInfo[receiver].goodCount +
                        ni.repeaterInfo[receiver].failCount);
                    if (knownFail < 100.0 * ni.repeaterInfo[receiver].succession /
                        (ni.repeaterInfo[receiver].succession + 1))
                    {
                        Global.Debug("Second chance for " + ni.modulBezeichnung + " Receiver "
                            + receiver + ": Fail count = 1 and good count = "
                            + ni.repeaterInfo[receiver].succession + " --> Eqq = "
                            + (100.0 * ni.repeaterInfo[receiver].succession / (ni.repeaterInfo[receiver].succession + 1)).ToString("0.00")
                            + "\t(Eqq was " + knownFail.ToString("0.00") + " with Fail count = "
                            + ni.repeaterInfo[receiver].failCount
                            + " and good count = " + ni.repeaterInfo[receiver].goodCount + ")");
                        ni.repeaterInfo[receiver].failCount = 1;
                        ni.repeaterInfo[receiver].goodCount = ni.repeaterInfo[receiver].succession;
                    }
                }
            }
        }

        /// <summary>
        /// Serial console receiver: reads up to 1024 bytes, then up to 5 times waits 32 ms and then
        /// 16 ms for more data until the text ends in CRLF. The text is added to the reply buffer,
        /// analysed and flagged as an answer for Send.
        /// </summary>
        private void SerialPort_TTR_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (comMode != ComMode.COM)
                return;
            int len = 0;
            SerialPort comPort = (SerialPort)sender;
            // Only character events are handled; EOF events are ignored.
            if (e.EventType != SerialData.Chars)
                return;

            byte[] buffer = new byte[1024];
            if (comPort.BytesToRead > 0)
            {
                len = comPort.Read(buffer, 0, Math.Min(1024, comPort.BytesToRead));
            }
            if (len > 0)
            {
                inputStringBuffer = Encoding.UTF8.GetString(buffer, 0, len);

                // At most 32 + 4 × 16 = 96 ms of extra waiting per event.
                for (int i = 0; i < 5; i++)
                {
                    if (inputStringBuffer.EndsWith("\r\n"))
                        break;

                    Thread.Sleep(i == 0 ? 32 : 16);
                    if (comPort.BytesToRead > 0)
                    {
                        len = comPort.Read(buffer, 0, Math.Min(1024, comPort.BytesToRead));
                        if (len > 0)
                        {
                            inputStringBuffer += Encoding.UTF8.GetString(buffer, 0, len);
                        }
                    }
                }
                // Each chunk is decoded separately, so a UTF-8 character split across two reads
                // would not decode correctly.
                inputComBuffer += inputStringBuffer;
                AnalyseTTrInput(inputStringBuffer);
                answerPresent = true;

                Thread.Sleep(20);
            }
        }

        // #### FTP ####
        internal void PollFtp(int Verzögerung, Class_Modul Modul = null)
        {
            // Requests a single FTP poll after Verzögerung ms, optionally for one module's archive
            // file only; an existing timer keeps its cycle when cyclic polling applies to this
            // site, and a new timer runs once.
            FtpPollModul = Modul;
            if (Url == "")
                return;
            if (timer_FtpPoll == null)
            {
                timer_FtpPoll = new System.Threading.Timer(
                    new System.Threading.TimerCallback(Timer_FtpPoll_Tick), null, Verzögerung, Timeout.Infinite);
            }
            else
            {
                // No cycle or not a TTR receiver: run only once.
                if (FtpPollzyklus == 0 || standort.ReceiverTyp != Class_Standort.ReceiverType.TTR)
                {
                    timer_FtpPoll.Change(Verzögerung, Timeout.Infinite);
                }
                else
                {
                    timer_FtpPoll.Change(Verzögerung, FtpPollzyklus * 60000);
                }
            }
        }

        /// <summary>
        /// One FTP poll run: guarded against overlap and stop requests, it downloads the daily log
        /// files (unless a single module is requested) and the archive files, writes them through
        /// an empty recordset, tracks failures with alarms and backoff, saves state, lets the form
        /// process affected channels and finally checks the device clock.
        /// </summary>
        private void Timer_FtpPoll_Tick(object state)
        {
            if (!(Form_Main is Form_LogIt logIt))
                return;

            if (!Active || !Online)
                return;
            if (Url.Contains("<assigned>"))
                return;

            // Ticks that overlap a running poll are only logged.
            if (FtpPollingActive)
            {
                Global.Debug("FTP-Poll still active for " + standort.FullSlashName + " @ " + Url);
                return;
            }

            if (standort.Projekt.Disposed)
                return;
            if (!mIsFtpPolling)
                return;

            // Set before the try so the finally always clears it, including the early returns
            // below.
            FtpPollingActive = true;
            Global.Debug("FTP-Poll for " + standort.FullSlashName + " @ " + Url);

            try
            {
                List<Class_RealerMesskanal> AffectedDataChannels = new List<Class_RealerMesskanal>();

                // "where false" opens an empty recordset that only serves to add new rows.
                Recordset T_LogMessdaten = new RecordsetClass();
                if (standort.Datenbank == null)
                    return;

                // Early returns here happen before the action-list entry is added.
                if (!DB.RsOpen(standort.Datenbank, T_LogMessdaten, "T_LogMessdaten where false"))
                {
                    Global.Debug("Recordset open failed in timer_FtpPoll_Tick");
                    return;
                }

                string actionString = language.Class_TTR_FTPPoll + " " +
                  standort.Projekt.Bezeichnung + "/" + standort.Bezeichnung;
                Global.actionList.Add(actionString);

                DateTime CheckDate = DateTime.MaxValue; // kleineres Datum im aktuellen Aktualisierungszyklus
                bool kommunikationsfehler_aufgetreten = true;

                // kommunikationsfehler_aufgetreten holds true when the poll went through and false
                // after a failure; log files are only fetched for a full poll.
                if (FtpPollModul == null)
                {
                    kommunikationsfehler_aufgetreten = FtpPollLogFiles(ref AffectedDataChannels, ref CheckDate, T_LogMessdaten);
                }
                // A failed archive poll overrides a successful log poll.
                if (!FtpPollArchFiles(ref AffectedDataChannels, ref CheckDate, T_LogMessdaten))
                    kommunikationsfehler_aufgetreten = false;

                // nach Aufruf aus Moduldetails zurücksetzen
                FtpPollModul = null;
                // Feeds the FTP recovery ladder with this run's outcome.
                SetLasFtpCommunicationTime(kommunikationsfehler_aufgetreten);
                if (kommunikationsfehler_aufgetreten)
                {
                    // Success after 3 or more failed runs raises the "gehend" alarm that matches
                    // the one raised at the third failure.
                    if (FailLogPollCounter > 2)
                    {
                        standort.AddAlarmMeldung(DateTime.UtcNow, $"{language.Class_StandortNode_Kommunikationsfehler}: {language.Form_LogIt_Meldungen_gehend}{language.Class_TTR_FTPPoll}");
                    }
                    FailLogPollCounter = 0;
                }
                else
                {
                    FailLogPollCounter++;
                    if (FailLogPollCounter == 3)
                    {
                        standort.AddAlarmMeldung(DateTime.UtcNow, $"{language.Class_StandortNode_Kommunikationsfehler}: {language.Form_LogIt_Meldungen_kommend}{language.Class_TTR_FTPPoll}", true);
                    }
                    // Backoff after n failed runs is (n+1)² minutes, capped at the cycle: with a
                    // 10-minute cycle the first failure retries after 4, the second after 9, later
                    // ones after 10 minutes.
                    int neuerIntervall = ((int)Math.Pow(FailLogPollCounter + 1, 2) <= FtpPollzyklus) ? (int)Math.Pow(FailLogPollCounter + 1, 2) : (int)FtpPollzyklus;
                    if (mIsFtpPolling && FtpPollzyklus > 0)
                    {
                        timer_FtpPoll.Change(neuerIntervall * 60000, FtpPollzyklus * 60000);
                    }
                }

                try
                {
                    T_LogMessdaten.Close();
                }
                catch (Exception ee)
                {
                    Global.Debug(ee);
                }

                // A past date is stored in the site database; a date not in the past is replaced
                // by now.
                if (FtpPollDoneDate < DateTime.UtcNow)
                {
                    standort.UpdateDB("TTRFtpPollDoneDate", FtpPollDoneDate);
                }
                else
                {
                    FtpPollDoneDate = DateTime.UtcNow;
                }

                if (standort != null && standort.Receiver != null)
                {
                    standort.Receiver.Save();
                }

                // The form processes all channels touched by this poll, starting from the earliest
                // date seen (CheckDate).
                logIt.ProceedSpeicherkarteEinlesenAffectedChannels(AffectedDataChannels, CheckDate);

                // The clock check reconnects over the register link, so an FTP poll also keeps the
                // device time in step.
                CheckRTC();
                Global.SetProgressBar(0);
                Global.actionList.Remove(actionString);
            }
            finally
            {
                FtpPollingActive = false;
            }
        }

        /// <summary>
        /// Reads the device clock and, if it differs from UTC by more than 5 s, writes the current
        /// UTC time and date. An invalid date in the device makes the DateTime constructor throw,
        /// and false is returned.
        /// </summary>
        private bool CheckRTC()
        {
            if (!Connect(Url))
                return false;

            try
            {
                ushort hour;
                ushort tmpDate;
                DateTime utcTime;

                DateTime t;

                // Reads repeat while the time is below 1 or above 43198 units, i.e. within 2 s of
                // midnight, where date and time could belong to different days.
                do
                {
                    ReadDataEx(7, out tmpDate, 1);
                    ReadDataEx(6, out hour, 1);
                    t = new DateTime((tmpDate >> 9) + 2000, (tmpDate >> 5) & 15, (tmpDate) & 31);
                    utcTime = t.AddSeconds(hour * 2);
                    t = DateTime.UtcNow;
                }
                while (hour < 1 || hour > 43198);

                Global.Debug("Time deviation RTC " + standort.FullSlashName + ": "
                    + (utcTime - t).ToString("c"));

                // wenn Abweichung größer als 5s RTC setzen
                if (Math.Abs((utcTime - t).TotalSeconds) > 5)
                {
                    // Before setting, wait until the UTC day has more than 5 s left, so time and
                    // date written one after the other match.
                    Global.Debug("\t--> Setting the RTC");
                    do
                    {
                        t = DateTime.UtcNow;
                    } while (t.TimeOfDay.TotalSeconds > 86395);
                    t = DateTime.UtcNow;

                    // One second is added before halving: 10:00:00 gives (36000 + 1) / 2 =
                    // 18000.5, truncated to 18000.
                    WriteDataEx(6, (ushort)((t.TimeOfDay.TotalSeconds + 1) / 2));
                    WriteDataEx(7, (ushort)(t.Day + t.Month * 32 + (t.Year - 2000) * 512));
                }
            }
            catch (Exception e)
            {
                Global.Debug(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Downloads the daily cs&lt;yyMMdd&gt;.csv log files that the receiver's done-days list
        /// asks for, passes their lines to the form for storage and records each day as done or
        /// not. Files newer than the last export are also copied to the CSV export folder, and days
        /// on the delete list are saved locally and removed from the device. Returns false after an
        /// exception or a stop during the delete phase.
        /// </summary>
        private bool FtpPollLogFiles(ref List<Class_RealerMesskanal> affectedChannels,
            ref DateTime checkDate, Recordset T_LogMessdaten)
        {
            if (!mIsFtpPolling)
                return true;
            if (!(Form_Main is Form_LogIt logIt))
                return true;
            if (standort.Projekt.Disposed)
                return true;
            DateTime lastCsvDate = DateTime.MinValue;
            try
            {
                // The newest date among exported files, ignoring future dates, decides which
                // downloads are exported again.
                if (standort.Receiver.CsvExportFolder != "")
                {
                    string[] csvFiles = Directory.EnumerateFiles(standort.Receiver.CsvExportFolder,
                        "cs??????.csv", SearchOption.TopDirectoryOnly).ToArray();
                    foreach (string csvFile in csvFiles)
                    {
                        // The date is taken from the 6 characters before ".csv":
                        // "...\cs240315.csv" yields "240315", 15 March 2024.
                        if (DateTime.TryParseExact(csvFile.Substring(csvFile.Length - 10, 6),
                            "yyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None,
                            out DateTime date))
                        {
                            if (date > lastCsvDate && date <= DateTime.Now)
                                lastCsvDate = date;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                Global.Debug(ee);
            }
            try
            {
                int n = 0;
                string ftpContent = "";

                string ftpUrl = "ftp://" + Url + "/LOG/";

                // logFileList holds days still to fetch, deleteList days to archive locally and
                // remove from the device.
                standort.Receiver.pollDoneDays.GetLogFileList(out List<DateTime> logFileList,
                    out List<DateTime> deleteList);
                foreach (DateTime logFileDate in logFileList)
                {
                    string filename = "cs" + logFileDate.ToString("yyMMdd") + ".csv";
                    // FtpDownload retries internally; a false result marks the day as not done.
                    if (FtpDownload(ftpUrl + filename, out ftpContent))
                    {
                        if (ftpContent.Length > 0)
                        {
                            Global.Debug("\tAnalysing " + ftpUrl + filename);

                            string[] zeilen = ftpContent.Split
                              (new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                            // Progress uses the first 45 %: with 3 files the second (n = 1) starts
                            // at 15 % and spans 15 %.
                            logIt.CsvLogdatenSpeichernDatumsarchiv(
                              affectedChannels, standort, logFileDate,
                              zeilen, (int)(45.0 * n / logFileList.Count),
                              (int)(45.0 / logFileList.Count), ref checkDate, false,
                              standort.Receiver.ModuleAutoDefine, T_LogMessdaten);
                            if (!mIsFtpPolling)
                                return true;

                            // Datum als abgearbeitet akzeptieren
                            standort.Receiver.pollDoneDays.SetDownloadDateFlag(logFileDate, true);
                        }
                        else
                        {
                            standort.Receiver.pollDoneDays.SetDownloadDateFlag(logFileDate, false);
                        }

                        n++;

                        // Export to CSV directory
                        if (standort.Receiver.CsvExportFolder != "" && logFileDate >= lastCsvDate
                            && ftpContent.Length > 0)
                        {
                            // Export errors are only logged and do not affect the poll result.
                            try
                            {
                                Global.Debug("\tExport " + ftpUrl + filename + " to "
                                    + standort.Receiver.CsvExportFolder);
                                Directory.CreateDirectory(standort.Receiver.CsvExportFolder);
                                StreamWriter sw = new StreamWriter(
                                    standort.Receiver.CsvExportFolder + "\\" + filename,
                                    false);
                                sw.Write(ftpContent);
                                sw.Close();
                            }
                            catch (Exception ee)
                            {
                                Global.Debug(ee);
                            }
                        }
                    }
                    else
                    {
                        standort.Receiver.pollDoneDays.SetDownloadDateFlag(logFileDate, false);
                    }
                }

                // Deleted on the device only after the content was written locally; an empty file
                // is neither saved nor deleted.
                foreach (DateTime deleteDate in deleteList)
                {
                    string logFilePath = DB.Path + "\\" + standort.Projekt.Bezeichnung + "\\"
                        + standort.Bezeichnung + "\\LOG";
                    string filename = "cs" + deleteDate.ToString("yyMMdd") + ".csv";
                    // The local copy overwrites an existing file of the same name.
                    if (FtpDownload(ftpUrl + filename, out ftpContent))
                    {
                        try
                        {
                            if (ftpContent.Length > 0)
                            {
                                // store content to file
                                Global.Debug("\tSaving " + ftpUrl + filename);
                                Directory.CreateDirectory(logFilePath);
                                StreamWriter sw = new StreamWriter(logFilePath + "\\" + filename, false);
                                sw.Write(ftpContent);
                                sw.Close();
                                // delete at TTR
                                FtpDelete(ftpUrl + filename);
                            }
                        }
                        catch (Exception ee)
                        {
                            Global.Debug(ee);
                        }
                    }
                    if (!mIsFtpPolling)
                        return false;
                }
            }
            catch (Exception ee)
            {
                Global.Debug(ee);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes one file over FTP with the site credentials unless others are given; success
        /// requires a status description starting with "2". Errors are logged and yield false.
        /// </summary>
        public bool FtpDelete(string ftpUrl, string FtpUser = null, string FtpPassword = null)
        {
            FtpWebRequest request = null;
            FtpWebResponse response = null;
            bool erg = true;
            try
            {
                Global.Debug("\tDeleting " + ftpUrl);

                // A null site leaves the credentials unset, and the request then goes without
                // them.
                if (FtpUser == null && standort != null)
                {
                    FtpUser = standort.FtpUser;
                }
                if (FtpPassword == null && standort != null)
                {
                    FtpPassword = standort.FtpPassword;
                }

                request = (FtpWebRequest)WebRequest.Create(ftpUrl);
                request.Method = WebRequestMethods.Ftp.DeleteFile;

                if (FtpUser != null && FtpPassword != null)
                {
                    request.Credentials = new NetworkCredential(FtpUser, FtpPassword);
                }

                response = (FtpWebResponse)request.GetResponse();
                // FTP success replies are 2xx codes, which the status description starts with.
                if (!response.StatusDescription.StartsWith("2"))
                {
                    erg = false;
                }

                if (response != null)
                {
                    response.Close();
                }
                if (request != null)
                {
                    request.Abort();
                }

                return erg;
            }
            catch (WebException e)
            {
                // For a WebException the server's status code is logged, or an empty value if
                // there was no response.
                response = (FtpWebResponse)e.Response;
                Global.Debug(("\tDeleting " + ftpUrl + " --> " + response?.StatusCode));
            }
            catch (Exception e)
            {
                if (response != null)
                {
                    response.Close();
                }
                if (request != null)
                {
                    request.Abort();
                }
                Global.Debug(e);
            }
            return false;
        }

        /// <summary>
        /// Downloads one file into data as UTF-8 text with up to 3 attempts 2 s apart. The wait is
        /// polled every 100 ms for up to 30 minutes and ends early when FTP polling stops or the
        /// project is disposed. Returns mIsFtpPolling after reading, so a stop during the read
        /// yields false with partial data.
        /// </summary>
        public bool FtpDownload(string ftpUrl, out string data)
        {
            // The check and the assignment are separate steps, so two threads can still both pass
            // it.
            if (activeDownloadUrl == ftpUrl)
                Global.Debug("WARNING: more than one thread is accesing " + ftpUrl);
            activeDownloadUrl = ftpUrl;
            // Only the third failure is logged in full.
            for (int n = 0; n < 3; n++)
            {
                List<byte> bytes = new List<byte>();
                data = "";
                if (!mIsFtpPolling)
                    return false;
                try
                {
                    FtpWebRequest request =
                        (FtpWebRequest)WebRequest.Create(ftpUrl);
                    request.Method = WebRequestMethods.Ftp.DownloadFile;
                    request.Credentials =
                        new NetworkCredential(standort.FtpUser, standort.FtpPassword);
                    request.UseBinary = true;
                    request.Proxy = null;
                    request.KeepAlive = false;
                    request.Timeout = 1800000;   // 30 min

                    // 1800000 ms / 100 = 18000 polls of 100 ms.
                    int cnt = request.Timeout / 100;
                    IAsyncResult result = request.BeginGetResponse(null, null);
                    do
                    {
                        if ((cnt--) == 0)
                        {
                            if (result.IsCompleted)
                                request.EndGetResponse(result);
                            request.Abort();
                            throw new WebException("Timeout in FtpWebRequest " + ftpUrl);
                        }
                        Thread.Sleep(100);
                        // Every 600 polls (one minute) the remaining minutes are logged, e.g. cnt
                        // 12000 shows 20 min.
                        if ((cnt % 600) == 0)
                        {
                            Global.Debug("\tLoading " + ftpUrl + " (Timeout = " + cnt / 600 + " min.)");
                            Global.WaitCursor = false;
                        }
                    } while (!result.IsCompleted && mIsFtpPolling && !standort.Projekt.Disposed);

                    if (!mIsFtpPolling || standort.Projekt.Disposed)
                    {
                        request.Abort();
                        return false;
                    }
                    FtpWebResponse response =
                    (FtpWebResponse)request.EndGetResponse(result);
                    Stream responseStream = response.GetResponseStream();
                    int bufferSize = 2048;
                    int readCount;
                    byte[] buffer = new byte[bufferSize];
                    readCount = responseStream.Read(buffer, 0, bufferSize);
                    // The read stops when polling stops, leaving a partial file.
                    while (readCount > 0 && mIsFtpPolling)
                    {
                        bytes.AddRange(buffer.Take((int)readCount));
                        readCount = responseStream.Read(buffer, 0, bufferSize);
                    }

                    responseStream.Close();
                    response.Close();
                    data = Encoding.UTF8.GetString(bytes.ToArray());
                    Global.Debug("\tFTP-Download " + ftpUrl + ": " +
                        bytes.Count + " Byte");
                    // Returning the flag rather than true reports a stop during the read as a
                    // failure.
                    return mIsFtpPolling;
                }
                catch (Exception xxx)
                {
                    // Any exception, including the timeout, falls through to the next attempt.
                    if (n == 2)
                    {
                        Global.Debug("\tERROR: Loading " + ftpUrl + ":");
                        Global.Debug(xxx);
                    }
                    if (mIsFtpPolling)
                        Thread.Sleep(2000);
                    continue;
                }
                finally
                {
                    activeDownloadUrl = "";
                }
            }
            data = "";
            return false;
        }

        /// <summary>
        /// Downloads the ARCH/&lt;serial&gt;.csv file of each logger module, splits it into
        /// comma-separated rows and lets the module store them. Returns false if any module failed;
        /// a stop or disposed project returns true.
        /// </summary>
        private bool FtpPollArchFiles(ref List<Class_RealerMesskanal> affectedChannels, ref DateTime checkDate, Recordset T_LogMessdaten)
        {
            bool kommunikationsfehler_aufgetreten = true;
            if (!mIsFtpPolling)
                return true;
            if (!(Form_Main is Form_LogIt logIt))
                return true;

            if (standort.Projekt.Disposed)
                return true;

            try
            {

                string ftpUrl = "ftp://" + Url + "/ARCH/";
                int n = 0;
                List<Class_Modul> muListe = standort.AssignedModules(true, false);
                foreach (Class_Modul m in muListe)
                {
                    if (!mIsFtpPolling)
                        return true;
                    // Only logger modules that are sensor-actor modules or have the 16384 bit set
                    // in Anwendungskonfiguration are fetched.
                    if (!m.IsLogger)
                        continue;
                    if (m.Modultyp != Class_Modul.MODULTYP.SENSORAKTORMODUL &&
                        (m.Anwendungskonfiguration & 16384) == 0)
                        continue;
                    // With FtpPollModul set only that module's file is fetched.
                    if (FtpPollModul != null && FtpPollModul != m)
                        continue;
                    // File name from the lower 28 bits of the serial: 0x30000ABC gives 0xABC =
                    // 2748, "2748.csv".
                    string filename = (m.Seriennummer & 0x0FFFFFFF).ToString() + ".csv";
                    try
                    {
                        Global.Debug("\tLoading " + ftpUrl + filename);
                        FtpWebRequest request =
                          (FtpWebRequest)WebRequest.Create(ftpUrl + filename);
                        request.Method = WebRequestMethods.Ftp.DownloadFile;
                        request.Credentials =
                          new NetworkCredential(standort.FtpUser, standort.FtpPassword);
                        request.UseBinary = true;
                        request.Proxy = null;
                        request.KeepAlive = false;

                        // Timeout is the library default here; the 100 ms polls count down from
                        // that value divided by 100.
                        int cnt = request.Timeout / 100;
                        IAsyncResult result = request.BeginGetResponse(
                            new AsyncCallback(EndFtpPollArchFilesGetResponseCallback),
                            $"\tLoading {ftpUrl}{filename}");
                        do
                        {
                            if ((cnt--) == 0)
                            {
                                if (result.IsCompleted)
                                    request.EndGetResponse(result);
                                request.Abort();
                                throw new WebException("Timeout in FtpWebRequest " + ftpUrl);
                            }
                            Thread.Sleep(100);
                        } while (mIsFtpPolling && !result.IsCompleted && !standort.Projekt.Disposed);

                        if (!mIsFtpPolling || standort.Projekt.Disposed)
                        {
                            request.Abort();
                            return true;
                        }

                        FtpWebResponse response =
                        (FtpWebResponse)request.EndGetResponse(result);
                        Stream responseStream = response.GetResponseStream();
                        int bufferSize = 2048;
                        int readCount;
                        byte[] buffer = new byte[bufferSize];
                        List<byte> bytes = new List<byte>();
                        readCount = responseStream.Read(buffer, 0, bufferSize);

                        while (readCount > 0 && mIsFtpPolling)
                        {
                            bytes.AddRange(buffer.Take(readCount));
                            readCount = responseStream.Read(buffer, 0, bufferSize);
                        }

                        responseStream.Close();
                        response.Close();
                        // An empty file is skipped without advancing n, so later progress steps
                        // move back by one.
                        if (bytes.Count == 0)
                            continue;

                        string[] ftpArchivContent = Encoding.UTF8.GetString(bytes.ToArray()).Split(
                          new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                        string[][] columns = new String[ftpArchivContent.Length][];
                        for (int z = 0; z < ftpArchivContent.Length; z++)
                        {
                            columns[z] = ftpArchivContent[z].Split(',');
                        }
                        if (!mIsFtpPolling)
                            return true;
                        // Progress uses the range 45–90 %: with 4 modules the third (n = 2) starts
                        // at 67 % and spans 11 %.
                        m.AnalyseLogData(columns, logIt,
                          (int)(45.0 + 45.0 * n / muListe.Count), (int)(45.0 / muListe.Count),
                          ref affectedChannels, false, ref checkDate, T_LogMessdaten);
                        // The archive file is deleted on the device only after it was stored and
                        // only if the receiver is set to delete.
                        if (standort.Receiver.DeleteArchFiles && mIsFtpPolling)
                        {
                            FtpDelete(ftpUrl + filename);
                        }
                    }
                    catch (Exception xxx)
                    {
                        Global.Debug(xxx);
                        // One module's failure marks the poll as failed but the loop continues
                        // with the next module.
                        kommunikationsfehler_aufgetreten = false;
                    }
                    n++;
                }
            }
            catch (Exception xxx)
            {
                Global.Debug(xxx);
                return false;
            }
            return kommunikationsfehler_aufgetreten;
        }

        public DateTime AnalyseStart { get { return analyseStart; } }

        /// <summary>
        /// Resets the analysis: with deleteNodes all nodes and grid rows are removed; otherwise
        /// statistics are cleared, receiver cells blanked and name cells reset to the unknown
        /// colour. The partial line buffer and start time are reset in both cases.
        /// </summary>
        public void ClearAnalyse(bool deleteNodes)
        {
            if (!(Form_Main is Form_LogIt logIt))
                return;

            // Called by AnalyseLogFile with true before replaying a file.
            if (deleteNodes)
            {
                nodeInfo.Clear();
                logIt.dataGridView_TTRE.Rows.Clear();
            }
            else
            {
                foreach (NodeInfoType node in nodeInfo)
                {
                    node.Clear();
                }

                foreach (DataGridViewRow row in logIt.dataGridView_TTRE.Rows)
                {
                    row.Cells["Column_Modulbezeichnung"].Style.BackColor = unknownAnalyseStateColor;
                    for (int i = 2; i < row.Cells.Count; i++)
                    {
                        row.Cells[i].Value = "";
                        row.Cells[i].Style.BackColor = SystemColors.Window;
                    }
                }
            }
            // Dropping the partial line avoids gluing old text to the next input.
            inputAnalyseBuffer = "";
            analyseStart = DateTime.UtcNow;
        }

        /// <summary>
        /// Linear search by serial number; returns null when not found.
        /// </summary>
        private NodeInfoType GetNodeInfo(uint id)
        {
            foreach (NodeInfoType state in nodeInfo)
            {
                if (state.seriennummer == id)
                {
                    return state;
                }
            }
            return null;
        }

        /// <summary>
        /// Refreshes every grid row from its node statistics: text values, receiver cell colours
        /// and the node colour, then updates changed names. The sender may be a DateTime, as passed
        /// by AnalyseLogFile, so statistics of a replayed log are judged at the replay's end
        /// instead of now.
        /// </summary>
        private void NetStatTimer_Tick(object sender, EventArgs e)
        {
            if (!(Form_Main is Form_LogIt logIt))
                return;

            // A DateTime sender replaces the current time.
            DateTime utcNow = (sender is DateTime) ? (DateTime)sender : DateTime.UtcNow;
            // Interval goes back to 10 s after a 250 ms quick refresh.
            netStatTimer.Interval = 10000;
            foreach (DataGridViewRow row in logIt.dataGridView_TTRE.Rows)
            {
                UInt32 id = UInt32.Parse(row.Cells["Column_Seriennummer"].Value.ToString());
                NodeInfoType nodeInfo = this.nodeInfo.Find(sn => sn.seriennummer == id);
                if (nodeInfo == null)
                {
                    nodeInfo = GetNodeInfo(id);
                }
                if (nodeInfo == null)
                {
                    Global.Debug("TTR::netStatTimer_Tick(): NodeInfo not found");
                    continue;
                }

                DataGridViewCellStyle nodeStyle =
                  new DataGridViewCellStyle { BackColor = unknownAnalyseStateColor };

                for (int i = 0; i < 8; i++)
                {
                    if (nodeInfo.repeaterInfo[i].goodCount > 0)
                    {
                        // Berechnen Eqq_15
                        byte knownFail15 = 255;
                        // Windows elapsed since the current window end count as missed; a time
                        // before that end truncates toward zero.
                        int timeDif = (int)((long)(utcNow - nodeInfo.repeaterInfo[i].window15).TotalSeconds / 900);
                        int dif = nodeInfo.repeaterInfo[i].good15 + nodeInfo.repeaterInfo[i].fail15 + timeDif;
                        if (dif != 0)
                        {
                            // Percentage of windows with reception, rounded: good 9, fail 1 and
                            // 2100 s past the window end gives 2100 / 900 = 2 → 9 / 12 = 75 % →
                            // 75.5 → 75.
                            knownFail15 = (byte)(100.0 * nodeInfo.repeaterInfo[i].good15 / dif + 0.5);
                        }

                        // Missed packets since the last one are estimated from the interval plus
                        // 15 s slack: 1000 s at interval 900 gives 1000 / 915 = 1.
                        timeDif = (int)((long)(utcNow - nodeInfo.repeaterInfo[i].lastProtTime).TotalSeconds / (nodeInfo.intervall + 15));
                        // Percentage received: good 90, fail 10 and 1 missed gives 9000 / 101 =
                        // 89.
                        long found = nodeInfo.repeaterInfo[i].goodCount * 100 / (nodeInfo.repeaterInfo[i].goodCount + nodeInfo.repeaterInfo[i].failCount + timeDif);

                        // Cell text: "min | avg | max" on the first line and "count | found |
                        // 15-min %" on the second; "------" when no window was counted.
                        string s = nodeInfo.repeaterInfo[i].minSignal.ToString("000") + " | " +
                          nodeInfo.repeaterInfo[i].avgSignal.ToString("000") + " | " + nodeInfo.repeaterInfo[i].maxSignal.ToString("000") +
                          Environment.NewLine + nodeInfo.repeaterInfo[i].count.ToString("000") + " | " + found.ToString("000") + " | " +
                          (knownFail15 == 255 ? "------" : knownFail15.ToString("000"));

                        if (s != (string)row.Cells[i + 2].Value)
                        {
                            row.Cells[i + 2].Value = s;
                        }
                        // Green by default; average signal below 50 gives yellow, below 25 red;
                        // otherwise a 15-minute value below 90 gives yellow; below 70 always red.
                        // The 255 marker never lowers the colour.
                        DataGridViewCellStyle style =
                          new DataGridViewCellStyle { BackColor = Color.LightGreen };
                        if (nodeInfo.repeaterInfo[i].avgSignal < 50)
                            style.BackColor = Color.Yellow;
                        if (nodeInfo.repeaterInfo[i].avgSignal < 25)
                        {
                            style.BackColor = Color.Red;
                        }
                        else if (knownFail15 < 90)
                        {
                            style.BackColor = Color.Yellow;
                        }
                        if (knownFail15 < 70)
                        {
                            style.BackColor = Color.Red;
                        }
                        row.Cells[i + 2].Style = style;

                        // The node cell takes the best receiver colour: unknown or red is replaced
                        // by any receiver colour and any green receiver makes the node green.
                        if ((nodeStyle.BackColor == unknownAnalyseStateColor) ||
                          (nodeStyle.BackColor == Color.Red))
                        {
                            nodeStyle.BackColor = style.BackColor;
                        }
                        else if (style.BackColor == Color.LightGreen)
                        {
                            nodeStyle.BackColor = Color.LightGreen;
                        }
                    }
                }
                row.Cells[1].Style = nodeStyle;
                // Names that changed on the form are copied to the row and the list is re-sorted.
                string name = logIt.GetAktiveName(nodeInfo.seriennummer);
                if (name != "" && nodeInfo.modulBezeichnung != name)
                {
                    row.Cells[1].Value = name;
                    nodeInfo.modulBezeichnung = name;
                    logIt.dataGridView_TTRE.Sort(logIt.dataGridView_TTRE.Columns[1], ListSortDirection.Ascending);
                }
            }
            logIt.dataGridView_TTRE.ClearSelection();
        }

        #region TTR Events

        /// <summary>
        /// Measured values arrive on the Modbus thread; Invoke runs InsertMesswert synchronously on
        /// the tree view's UI thread.
        /// </summary>
        private void Modbus_MesswertReceived(object sender, Messwert_EventArgs e)
        {
            if (!(Form_Main is Form_LogIt logIt))
                return;

            // Invoke waits for the UI thread, so the Modbus thread blocks until the value is
            // stored.
            if (logIt.treeView_Main.InvokeRequired)
            {
                logIt.treeView_Main.Invoke(new modbus_MesswertReceived_delegate
                    (Modbus_MesswertReceived), new object[] { sender, e });
                return;
            }
            InsertMesswert(e);
        }

        private delegate void modbus_MesswertReceived_delegate(
            object sender, Messwert_EventArgs e);

        /// <summary>
        /// Repeater status is marshalled the same way and only checked for warnings on modules of
        /// type REPEATER.
        /// </summary>
        private void Modbus_RepeaterReceived(object sender, Repeater_EventArgs e)
        {
            if (!(Form_Main is Form_LogIt logIt))
                return;

            if (logIt.treeView_Main.InvokeRequired)
            {
                logIt.treeView_Main.Invoke(new modbus_RepeaterReceived_delegate
                    (Modbus_RepeaterReceived), new object[] { sender, e });
                return;
            }
            try
            {
                // GetOrBuildModule is called with false for the last argument here.
                Class_Modul m = Class_Modul.GetOrBuildModule(logIt, e.seriennummer, false);
                if (m == null || m.Modultyp != Class_Modul.MODULTYP.REPEATER)
                    return;
                ((Class_Repeatermodul)m).CheckGlobalWarnings(e);
            }
            catch (Exception xxx)
            {
                Global.Debug(xxx);
            }
        }

        private delegate void modbus_RepeaterReceived_delegate(
            object sender, Repeater_EventArgs e);

        #endregion TTR Events

        /// <summary>
        /// Only logs the completion state; the polling loops call EndGetResponse themselves.
        /// </summary>
        private static void EndFtpPollArchFilesGetResponseCallback(IAsyncResult result)
        {
            Global.Debug($"\t{result.AsyncState}: IsCompleted = {result.IsCompleted} / CompletedSynchronously = {result.CompletedSynchronously}");
        }

        #region IDisposable

        /// <summary>
        /// Public dispose: releases and prevents the finalizer, which would only mark the object
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs once; the flag is set first, so a second call returns at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            disposed = true;
            // Only an explicit Dispose stops Modbus and FTP polling; FtpPollStop may block up to
            // 10 s for a running FTP tick.
            if (disposing)
            {
                mPoll = false;// Modbus polling deaktivieren
                modbusPollTimer?.Change(-1, -1);
                FtpPollStop();      // FTP polling deaktivieren
            }
        }

        #endregion IDisposable

        #region  Log Analyse

        /// <summary>
        /// Replays the telegram log file through the analysis: after a range dialog, nodes are
        /// cleared, telegram output and unknown-module analysis are switched on, each line inside
        /// the UTC range is fed to AnalyseTTrInput with its timestamp, and the grid is refreshed as
        /// of the range end. Both switches are restored afterwards.
        /// </summary>
        internal void AnalyseLogFile()
        {
            bool ttrTelegramOutput = Global.TTRTelegramOutput;
            // The chosen range is kept in the fields for the next run; cancel leaves everything
            // unchanged.
            if (Form_Zeitraum.ShowDialog(Global.Form_LogIt, language.Analysezeitraum,
                ref analyseLogFileFromUtc, ref analyseLogFileToUtc, true, true) == DialogResult.Cancel)
            {
                return;
            }
            // Full clear so nodes from live analysis do not mix with replayed ones.
            ClearAnalyse(true);
            Global.TTRTelegramOutput = true;
            bool analyseUnknownModules = AnalyseUnknownModules;
            AnalyseUnknownModules = true;
            // The whole file is read into memory at once.
            string[] lines = File.ReadAllLines(Global.TTRFilePathName);
            uint lineCounter = 0;
            foreach (string line in lines)
            {
                lineCounter++;
                // A line's timestamp ends at the first run of four spaces; the position must lie
                // between 15 and 25, otherwise the line is skipped.
                int pos = line.IndexOf("    ");
                if (pos < 15 || pos > 25)
                    continue;
                DateTime utc;
                // Timestamps are parsed in the current culture and converted to UTC before the
                // range check.
                if (DateTime.TryParse(line.Substring(0, pos), out utc))
                {
                    utc = utc.ToUniversalTime();
                    if (utc < analyseLogFileFromUtc || utc > analyseLogFileToUtc)
                        continue;
                    // A CR is appended so AnalyseTTrInput sees a complete line; the grid scrolls
                    // only on every 1000th line.
                    AnalyseTTrInput($"{line.Substring(pos + 4)}\r", utc, lineCounter % 1000 == 0);
                }
            }
            // The range end is passed as sender, so the 15-minute and missed-packet values are
            // computed at that time rather than now.
            NetStatTimer_Tick(analyseLogFileToUtc, new EventArgs());
            Global.TTRTelegramOutput = ttrTelegramOutput;
            AnalyseUnknownModules = analyseUnknownModules;
        }

        #endregion  Log Analyse

        #endregion Events
    }
}
