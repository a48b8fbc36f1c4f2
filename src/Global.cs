/*
 * Shared program state and services, held as static members and used from every form and driver.
 * StaticsInit runs first to reset flags and read the switches, InitCulture sets the culture for
 * threads and resources, and InitAlnoNex runs once the main form exists, creating the configurator
 * driver with its USB listener, the LVR manager and the repeater window. Telegrams raised by the
 * driver pass through Ttp_MessageReceived onto the main form's thread, where the parser given to
 * InitAlnoNex handles them, and a counter tracks how many are still waiting. Options are string
 * values under HKCU\Software\AlnoNex and are read from the registry on every property access. The
 * UI helpers post to the form's thread with BeginInvoke when called from another thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// The program's static hub: the single drivers (TTP, LVR, repeater window), the main form,
    /// the registry options, debug output, temperature units and the global flags.
    /// </summary>
    public static class Global
    {
        #region Types
        /// <summary>
        /// Any value other than None is written in brackets after the time stamp of a Debug mode
        /// line.
        /// </summary>
        public enum DebugRegion { None, Temp }
        /// <summary>Native/Debug go to the debug log; the TTR modes go to the receiver console box.</summary>
        public enum DebugMode { Native, Debug, TTR_Info, TTR_Kommunikationsoutput, TTR_ClearScreen }
        /// <summary>
        /// Type of Restart; EndApplication only closes the main form, and the caller reads this
        /// value afterwards.
        /// </summary>
        public enum RestartForm { None, Commissioning, LogIt }
        /// <summary>
        /// Signature of the telegram parser handed to InitAlnoNex; ParseQueued is also posted
        /// through it with BeginInvoke.
        /// </summary>
        public delegate void parseProtokol_delegate(MessageReceived_EventArgs Message);

        /// <summary>
        /// Registry value names stored in the program key; each constant's text is the value name
        /// itself.
        /// </summary>
        public static class RegKey
        {
            public const string LAST_SELECTED_ALARMWEITERLEITUNG_MODE = "LAST_SELECTED_ALARMWEITERLEITUNG_MODE";
            public const string LAST_SELECTED_ALARM_MODE = "LAST_SELECTED_ALARM_MODE";
            public const string LAST_SELECTED_CARPET_PLOT = "LAST_SELECTED_CARPET_PLOT";
            public const string LAST_SELECTED_CARPET_PLOT_TYPE = "LAST_SELECTED_CARPET_PLOT_TYPE";
            public const string LAST_SELECTED_CARPET_SHARPEN = "LAST_SELECTED_CARPET_SHARPEN";
            public const string LAST_SELECTED_DIRECT_LABELPRINT = "LAST_SELECTED_DIRECT_LABELPRINT";
            public const string LAST_SELECTED_EXPANDED_FILTER = "LAST_SELECTED_EXPANDED_FILTER";
            public const string LAST_SELECTED_FIRMWARE_PATH = "LAST_SELECTED_FIRMWARE_PATH";
            public const string LAST_SELECTED_MAIN_SPLITTERPOS = "LAST_SELECTED_MAIN_SPLITTERPOS";
            public const string LAST_SELECTED_MANIPULATIONSPRÜFUNG = "LAST_SELECTED_MANIPULATIONSPRÜFUNG";
            public const string LAST_SELECTED_ONLINE_MODE = "LAST_SELECTED_ONLINE_MODE";
            public const string LAST_SELECTED_PLACED_FILTER = "LAST_SELECTED_PLACED_FILTER";
            public const string LAST_SELECTED_RECEIVER_MODE = "LAST_SELECTED_RECEIVER_MODE";
            public const string LAST_SELECTED_RECEIVER_MONITORING = "LAST_SELECTED_RECEIVER_MONITORING";
            public const string LAST_SELECTED_UNKNOWN_FILTER = "LAST_SELECTED_UNKNOWN_FILTER";
            public const string LAST_SELECTED_ZEIGE_STAMMDATEN = "LAST_SELECTED_ZEIGE_STAMMDATEN";
        }

        /// <summary>
        /// True, False or Unknown. default(Tribool) is Unknown. As int (database value): False 0,
        /// True 1, Unknown 2; any other value read back counts as True (Jet stores true as -1).
        /// </summary>
        public struct Tribool
        {
            /// <summary>
            /// This order makes a fresh struct, whose byte is 0, mean Unknown.
            /// </summary>
            private readonly byte state; // 0 Unknown, 1 False, 2 True
            public static readonly Tribool Unknown = default(Tribool);
            /// <summary>
            /// Database value 2 gives Unknown and 0 gives False; every other int gives True, so a
            /// stored -1 becomes state 2.
            /// </summary>
            public Tribool(int value) { state = (byte)(value == 2 ? 0 : value == 0 ? 1 : 2); }
            private Tribool(bool value) { state = (byte)(value ? 2 : 1); }
            public static implicit operator Tribool(bool b) => new Tribool(b);
            /// <summary>
            /// Unknown converts to false, so "if (t)" cannot tell Unknown from False; compare with
            /// Tribool.Unknown for that.
            /// </summary>
            public static implicit operator bool(Tribool t) => t.state == 2;
            /// <summary>
            /// Reverses the int constructor: state 0 gives 2, state 1 gives 0, state 2 gives 1, so
            /// 0, 1 and 2 round-trip while -1 comes back as 1.
            /// </summary>
            public static explicit operator int(Tribool t) => t.state == 0 ? 2 : t.state - 1;
            public static bool operator ==(Tribool a, Tribool b) => a.state == b.state;
            public static bool operator !=(Tribool a, Tribool b) => a.state != b.state;
            /// <summary>
            /// Unknown equals neither bool, so for Unknown both t == true and t == false are false.
            /// </summary>
            public static bool operator ==(Tribool a, bool b) => a.state == (b ? 2 : 1);
            public static bool operator !=(Tribool a, bool b) => !(a == b);
            public static bool operator ==(bool a, Tribool b) => b == a;
            public static bool operator !=(bool a, Tribool b) => !(b == a);
            /// <summary>
            /// Equals and GetHashCode use only the state byte, matching the == operators.
            /// </summary>
            public override bool Equals(object obj) => obj is Tribool t && t.state == state;
            public override int GetHashCode() => state;
            /// <summary>
            /// Prints "Unknown" or bool's own "True" / "False".
            /// </summary>
            public override string ToString() => state == 0 ? "Unknown" : (state == 2).ToString();
        }
        #endregion

        #region Singletons, flags and settings
        /// <summary>
        /// All options live under this sub key of HKEY_CURRENT_USER; KeyPath appends further sub
        /// keys to it.
        /// </summary>
        const string REGISTRY_KEY = @"Software\AlnoNex";

        /// <summary>
        /// Set only by InitAlnoNex; until then it is null and the UI helpers return early.
        /// </summary>
        public static Form_LogIt Form_LogIt { get; private set; }
        public static Form_LogIt Form_Main => Form_LogIt;
        public static Class_TTP TTP { get; private set; }
        public static Class_LVR lvr { get; private set; }
        /// <summary>
        /// Replaced with a new window on every InitAlnoNex call.
        /// </summary>
        public static Form_Repeater form_repeater;
        /// <summary>
        /// Created by InitAlnoNex with Ttp_Attached and Ttp_Detached as its callbacks.
        /// </summary>
        private static TTP_Listener ttpListener;
        /// <summary>
        /// Called by ParseQueued on the main form's thread; null until InitAlnoNex.
        /// </summary>
        private static parseProtokol_delegate parseProtokol;
        /// <summary>
        /// debugTextBox is written only in Debug_Mode; konfigurationsdebugTextBox receives the TTR
        /// modes.
        /// </summary>
        private static TextBox debugTextBox, konfigurationsdebugTextBox;
        private static ToolStripStatusLabel ttpStatusLabel;
        private static WindowFlasher windowFlasher;
        /// <summary>
        /// Telegrams posted but not yet parsed: Ttp_MessageReceived raises it, ParseQueued lowers
        /// it, always through Interlocked because the driver's thread and the UI thread both change
        /// it.
        /// </summary>
        private static int messagequeueCount;

        /// <summary>
        /// These four are set only by StaticsInit.
        /// </summary>
        public static bool Master { get; private set; }
        public static bool Debug_Mode { get; private set; }
        public static bool InstallToolMode { get; private set; }
        public static bool UserParameterMode { get; private set; }
        /// <summary>
        /// Volatile because it is written and read on different threads; StaticsInit clears it.
        /// </summary>
        public static volatile bool Break;
        /// <summary>
        /// While true, ShowNonBlockingMessageBox buffers its text in bufferChangesMessageCome
        /// instead of showing it.
        /// </summary>
        public static bool StopMessages { get; set; }
        public static RestartForm Restart { get; set; }
        public static bool TTRTelegramOutput { get; set; }
        /// <summary>
        /// While true, TTR output is also appended to TTRFilePathName by Mitschnitt.
        /// </summary>
        public static bool TTR_Mitschnitt { get; set; }

        /// <summary>Names of the long actions running now; shown in the main form's status bar.</summary>
        public static readonly ObservableCollection<string> actionList = new ObservableCollection<string>();
        /// <summary>Messages that came while StopMessages was set; the caller logs them afterwards.</summary>
        public static readonly List<string> bufferChangesMessageCome = new List<string>();
        /// <summary>Characters not allowed in names (they become file names, registry keys and SSV lists).</summary>
        public static readonly List<char> NameExclusionList = new List<char> { '\\', '/', ':', '*', '?', '"', '<', '>', '|', '\'', ';' };

        /// <summary>The culture of the system, in which Jet reads date literals.</summary>
        public static CultureInfo SystemCulture = CultureInfo.CurrentCulture;
        /// <summary>
        /// InitCulture sets this to the chosen culture, while SystemCulture keeps the culture found
        /// at start-up.
        /// </summary>
        public static CultureInfo LogItCulture = CultureInfo.CurrentCulture;
        /// <summary>
        /// Index 0 is "", meaning the system culture; the order matches CULTURE_STRING, so one
        /// combo index selects both the name and the text.
        /// </summary>
        static readonly string[] CultureNames = { "", "de-DE", "en-GB", "en-US", "fr-FR", "pl-PL" };
        /// <summary>
        /// Built on every access, so the texts follow language.Culture after InitCulture.
        /// </summary>
        public static string[] CULTURE_STRING => new[] { language.CultureAutoDetect, language.Deutsch, language.Englisch, language.US_Englisch, language.Franzoesisch, language.Polnisch };

        public static int CurrentCultureIndex
        {
            // A missing, unparsable or out-of-range value reads as 0, the automatic choice.
            get { return int.TryParse(RegistryGetOption("Culture"), out int i) && i >= 0 && i < CultureNames.Length ? i : 0; }
            // Takes effect at the next start (InitCulture).
            set { if (value >= 0 && value < CultureNames.Length) RegistrySetOption("Culture", value.ToString()); }
        }

        public static bool Fahrenheit
        {
            // Only the exact stored text "True" selects Fahrenheit; a missing value means Celsius.
            get { return RegistryGetOption("Fahrenheit") == true.ToString(); }
            set { RegistrySetOption("Fahrenheit", value.ToString()); }
        }

        /// <summary>Hours of commissioning mode (index of the interval combo).</summary>
        public static byte InbetriebnahmeStunden
        {
            // A missing or unparsable value reads as 0.
            get { return byte.TryParse(RegistryGetOption("Inbetriebnahmeintervall"), out byte b) ? b : (byte)0; }
            set { RegistrySetOption("Inbetriebnahmeintervall", value.ToString()); }
        }

        /// <summary>Radio channel of the configurator (0, 1 or 7).</summary>
        public static byte RegistryRadioChannel
        {
            get { return byte.TryParse(RegistryGetOption("Funkkanal"), out byte b) ? b : (byte)0; }
            set
            {
                // The value is stored first; the channel is sent to the configurator only when its
                // port is open, otherwise only the registry changes.
                RegistrySetOption("Funkkanal", value.ToString());
                if (TTP != null && TTP.IsPortOpen) TTP.SetChannelRF(Funkkanal);
            }
        }
        /// <summary>
        /// Read-only alias that reads the registry on every access.
        /// </summary>
        public static byte Funkkanal => RegistryRadioChannel;

        /// <summary>Boost mode loads only the recent values: index 0 off, then the days below.</summary>
        static readonly int[] BoostModeTage = { 0, 7, 31, 92, 365 };
        public static int BoostModeIndex
        {
            // An out-of-range stored value reads as 0 (off); the setter rejects only negatives, so
            // a stored 5 reads back as 0.
            get { return int.TryParse(RegistryGetOption("BoostMode"), out int i) && i >= 0 && i < BoostModeTage.Length ? i : 0; }
            set { if (value >= 0) RegistrySetOption("BoostMode", value.ToString()); }
        }
        /// <summary>Oldest time stamp (UTC) to load, DateTime.MinValue when boost mode is off.</summary>
        public static DateTime BoostModeDate => BoostModeIndex == 0 ? DateTime.MinValue : DateTime.UtcNow.AddDays(-BoostModeTage[BoostModeIndex]);

        /// <summary>
        /// True only when the stored text is "True".
        /// </summary>
        public static bool DirectLabelPrint => RegistryGetOption(RegKey.LAST_SELECTED_DIRECT_LABELPRINT) == true.ToString();

        /// <summary>Today's date in UTC: archive send times (UTC minutes) are added to it and shown in local time.</summary>
        public static DateTime UtcDateInDaylightSavingTime => DateTime.UtcNow.Date;

        public static string MyDocuments => Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        /// <summary>
        /// The TTR recording file lies in the user's Documents folder.
        /// </summary>
        public static string TTRFilePathName => System.IO.Path.Combine(MyDocuments, "TTR_Mitschnitt.txt");
        /// <summary>
        /// Count of telegrams queued for the parser and not yet handled.
        /// </summary>
        public static int MessagequeueCount => messagequeueCount;
        /// <summary>
        /// False while no main form exists, so callers then run their code directly.
        /// </summary>
        public static bool InvokeRequired => Form_LogIt != null && Form_LogIt.InvokeRequired;
        public static Point MousePos => Control.MousePosition;
        /// <summary>
        /// Mouse position in the main form's client coordinates, or screen coordinates while there
        /// is no form.
        /// </summary>
        public static Point FormMousePos => Form_LogIt == null ? Control.MousePosition : Form_LogIt.PointToClient(Control.MousePosition);
        #endregion

        #region Start-up
        /// <summary>
        /// Resets the statics for a (re)start and reads the switches. A word on the command line
        /// (MASTER, DEBUG, INSTALLTOOL, USERPARAMETER) or the registry option of the same meaning
        /// ("Master", "Debug_Mode", "InstallToolMode", "UserParameterMode" = True) turns each on.
        /// </summary>
        public static bool StaticsInit()
        {
            try
            {
                // Creating the program key tests write access to HKCU; the returned key is closed
                // at once.
                Registry.CurrentUser.CreateSubKey(REGISTRY_KEY)?.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(language.Form_LogIt_Benutzerrechte_fehlen + "\r\n" + ex.Message, "AlnoNex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // False tells the caller that start-up cannot continue.
                return false;
            }
            // Both flags are reset so values left from an earlier run in the same process do not
            // carry over.
            Break = false;
            StopMessages = false;
            // Each switch checks the command line first, then the registry option.
            Master = Schalter("MASTER", "Master");
            Debug_Mode = Schalter("DEBUG", "Debug_Mode");
            InstallToolMode = Schalter("INSTALLTOOL", "InstallToolMode");
            UserParameterMode = Schalter("USERPARAMETER", "UserParameterMode");
            return true;
        }

        static bool Schalter(string wort, string option)
        {
            // Skip(1) drops the program path; leading '-' and '/' are stripped and case is
            // ignored, so "-debug", "/Debug" and "DEBUG" all match "DEBUG".
            foreach (string arg in Environment.GetCommandLineArgs().Skip(1))
                if (arg.TrimStart('-', '/').ToUpper() == wort) return true;
            // Without a matching argument the registry option must read exactly "True".
            return RegistryGetOption(option) == true.ToString();
        }

        public static void InitCulture()
        {
            string name = CultureNames[CurrentCultureIndex];
            // Index 0 ("") falls back to the start-up culture instead of a named one.
            CultureInfo ci = name == "" ? SystemCulture : CultureInfo.GetCultureInfo(name);
            // The current thread is set here, and the default culture below makes threads created
            // later format the same way.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = ci;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = ci;
            // The resource class then returns texts in the chosen language.
            language.Culture = ci;
            LogItCulture = ci;
        }

        /// <summary>
        /// Called once the main form is up: creates the configurator driver and its USB listener,
        /// the LVR manager and the repeater window, and routes the received telegrams to parse.
        /// </summary>
        public static bool InitAlnoNex(Form_LogIt main, parseProtokol_delegate parse, TextBox debug, ToolStripStatusLabel ttpStatus, TextBox konfigurationsdebug, Assembly assembly)
        {
            try
            {
                // References are stored before the first Debug call, because Debug writes to these
                // boxes.
                Form_LogIt = main;
                parseProtokol = parse;
                debugTextBox = debug;
                konfigurationsdebugTextBox = konfigurationsdebug;
                ttpStatusLabel = ttpStatus;

                if (Debug_Mode)
                {
                    // Removing the listener by name first keeps a second call from adding another
                    // one that writes to the same file.
                    Trace.Listeners.Remove("AlnoNex");
                    Trace.Listeners.Add(new TextWriterTraceListener(System.IO.Path.Combine(MyDocuments, "AlnoNex_Debug.txt"), "AlnoNex"));
                    // AutoFlush puts every line into the file immediately, so nothing is lost if
                    // the program ends abruptly.
                    Trace.AutoFlush = true;
                }
                Debug("------------------------------ LogIt " + assembly.GetName().Version + " started ------------------------------");

                // Unsubscribing before subscribing keeps exactly one handler across repeated
                // InitAlnoNex calls.
                actionList.CollectionChanged -= ActionList_CollectionChanged;
                actionList.CollectionChanged += ActionList_CollectionChanged;

                // Closes the port of a driver from an earlier call before it is replaced.
                TTP?.PortClose();
                TTP = new Class_TTP();
                TTP.MessageReceived += new MessageReceivedEventHandler(Ttp_MessageReceived);
                // The status shows "not connected" until Ttp_Attached reports a port.
                ttpStatus.Text = language.TTP_nicht_angeschlossen;
                ttpListener = new TTP_Listener(TTP, Ttp_Attached, Ttp_Detached);

                lvr = new Class_LVR();
                form_repeater = new Form_Repeater();
                return true;
            }
            catch (Exception ex)
            {
                Debug(ex);
                MessageBox.Show(ex.Message, "AlnoNex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// The "&lt;port&gt;" placeholder in the resource text is replaced with the port name from
        /// the event.
        /// </summary>
        static void Ttp_Attached(object sender, TTP_EventArgs e) => SetTtpStatus(language.TTP_über_Port.Replace("<port>", e.PortName));
        static void Ttp_Detached(object sender, TTP_EventArgs e) => SetTtpStatus(language.Class_TTP_ausgesteckt);

        static void SetTtpStatus(string text)
        {
            // Events before InitAlnoNex, or without a status label, are ignored.
            if (ttpStatusLabel == null || Form_LogIt == null) return;
            // Listener events may come on another thread, so the label is set through the form's
            // message loop.
            if (Form_LogIt.InvokeRequired) Form_LogIt.BeginInvoke(new Action(() => ttpStatusLabel.Text = text));
            else ttpStatusLabel.Text = text;
        }

        static void ActionList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // A local copy keeps the same form for the whole method even if Form_LogIt is replaced
            // meanwhile.
            Form_LogIt form = Form_LogIt;
            if (form == null || form.IsDisposed) return;
            string text;
            // If another thread changes the collection during the copy, this update is skipped;
            // the next change event writes the label again.
            try { text = string.Join(" | ", actionList.ToArray()); }
            catch (InvalidOperationException) { return; }
            if (form.InvokeRequired)
            {
                // Without a window handle BeginInvoke cannot post, so the update is dropped.
                if (form.IsHandleCreated) form.BeginInvoke(new Action(() => form.toolStripStatusLabel_action.Text = text));
            }
            else form.toolStripStatusLabel_action.Text = text;
        }

        /// <summary>Radio telegrams (TTP and TTR) are handed to the main form's parser on its thread.</summary>
        public static void Ttp_MessageReceived(object sender, MessageReceived_EventArgs e)
        {
            Form_LogIt form = Form_LogIt;
            // Telegrams are dropped while there is no live form with a handle or no parser.
            if (form == null || parseProtokol == null || form.IsDisposed || !form.IsHandleCreated) return;
            // Counted before posting, so MessagequeueCount includes the telegram while it waits in
            // the message queue.
            Interlocked.Increment(ref messagequeueCount);
            try
            {
                // BeginInvoke queues the call and returns, so the driver's thread never waits for
                // parsing; the message loop handles posted calls in order.
                form.BeginInvoke(new parseProtokol_delegate(ParseQueued), e);
            }
            catch (Exception ex)
            {
                // The count is lowered again when the post fails, since ParseQueued will never
                // run.
                Interlocked.Decrement(ref messagequeueCount);
                Debug(ex);
            }
        }

        static void ParseQueued(MessageReceived_EventArgs e)
        {
            // The finally block lowers the count even when the parser throws.
            try { parseProtokol(e); }
            finally { Interlocked.Decrement(ref messagequeueCount); }
        }

        /// <summary>Closes the main form, so Application.Run returns (Program restarts it when Restart is set).</summary>
        public static void EndApplication()
        {
            Form_LogIt form = Form_LogIt;
            // Without a live main form there is nothing to close, so the message loop is ended
            // directly.
            if (form == null || form.IsDisposed) { Application.Exit(); return; }
            // Close must run on the form's thread, so it is posted when called from another
            // thread.
            if (form.InvokeRequired) form.BeginInvoke(new MethodInvoker(form.Close));
            else form.Close();
        }
        #endregion

        #region Debug
        public static void Debug(string msg, DebugRegion region = DebugRegion.None) => Debug(DebugMode.Debug, msg, region);

        /// <summary>
        /// Logs the exception's type name, message and stack trace as one Debug entry.
        /// </summary>
        public static void Debug(Exception ex, DebugRegion region = DebugRegion.None)
            => Debug(DebugMode.Debug, ex.GetType().Name + ": " + ex.Message + "\r\n" + ex.StackTrace, region);

        /// <summary>
        /// Debug/Native: a line in the trace (file in debug mode) and the debug box. TTR modes: text
        /// in the receiver console box (a command and its reply as they come, an info text ended as a
        /// line), recorded with time stamp in TTRFilePathName while TTR_Mitschnitt.
        /// </summary>
        public static void Debug(DebugMode mode, string msg, DebugRegion region = DebugRegion.None, bool scrollToEnd = true)
        {
            // A null message is handled as empty text.
            msg = msg ?? "";
            switch (mode)
            {
                case DebugMode.Native:
                case DebugMode.Debug:
                    // Native writes the text unchanged; Debug prefixes the local time and region,
                    // e.g. "14:03:07.215 [Temp] text".
                    string line = mode == DebugMode.Native ? msg
                        : DateTime.Now.ToString("HH:mm:ss.fff") + (region == DebugRegion.None ? " " : " [" + region + "] ") + msg;
                    // Empty lines are not sent to the trace.
                    if (line != "") Trace.WriteLine(line);
                    // The debug box is written only in debug mode.
                    if (Debug_Mode) Ausgabe(debugTextBox, line == "" ? "" : line + "\r\n", scrollToEnd, false);
                    break;
                case DebugMode.TTR_Kommunikationsoutput:
                case DebugMode.TTR_Info:
                    if (TTR_Mitschnitt) Mitschnitt(msg);
                    // Communication output is appended unchanged so a command and its reply can
                    // join on one line; info text gets "\r\n" unless it is empty or already ends
                    // in "\n".
                    Ausgabe(konfigurationsdebugTextBox, mode == DebugMode.TTR_Kommunikationsoutput || msg == "" || msg.EndsWith("\n") ? msg : msg + "\r\n", scrollToEnd, false);
                    break;
                case DebugMode.TTR_ClearScreen:
                    // The box is cleared first, then the text is written as an ended line.
                    Ausgabe(konfigurationsdebugTextBox, msg == "" || msg.EndsWith("\n") ? msg : msg + "\r\n", scrollToEnd, true);
                    break;
            }
        }

        public static void debug(string msg, DebugRegion region = DebugRegion.None) => Debug(msg, region);
        public static void debug(Exception ex, DebugRegion region = DebugRegion.None) => Debug(ex, region);

        static void Mitschnitt(string msg)
        {
            try
            {
                // One time stamp is taken for all lines of a single call.
                string zeit = DateTime.Now.ToString();
                var sb = new StringBuilder();
                // Blank lines are dropped; each remaining line is written as "<time>    <line>".
                foreach (string l in msg.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    sb.Append(zeit + "    " + l + "\r\n");
                // Nothing is written when msg has no non-empty line.
                if (sb.Length > 0) File.AppendAllText(TTRFilePathName, sb.ToString());
            }
            catch (Exception ex) { Trace.WriteLine(ex.Message); }
        }

        static void Ausgabe(TextBox box, string text, bool scroll, bool clear)
        {
            // The boxes are null before InitAlnoNex, and output is then dropped.
            if (box == null || box.IsDisposed) return;
            if (box.InvokeRequired)
            {
                // Re-posts itself on the box's thread; the InvalidOperationException raised when
                // the handle is gone is ignored.
                try { box.BeginInvoke(new Action(() => Ausgabe(box, text, scroll, clear))); } catch (InvalidOperationException) { }
                return;
            }
            if (clear) box.Clear();
            // Beyond 200000 characters only the last 100000 are kept, e.g. 200050 characters
            // shrink to 100000 before the new text is appended.
            if (box.TextLength > 200000) box.Text = box.Text.Substring(box.TextLength - 100000);
            box.AppendText(text);
            if (!scroll) return;
            // Moving the caret to the end lets ScrollToCaret show the newest text.
            box.SelectionStart = box.TextLength;
            box.ScrollToCaret();
        }

        /// <summary>Writes a line to the change log (Aenderungsprotokoll.txt in the database folder).</summary>
        public static void LogChanges(string message)
        {
            try
            {
                // One tab-separated line of local time and message per call; a failure goes only
                // to the debug log.
                File.AppendAllText(System.IO.Path.Combine(DB.Path, "Aenderungsprotokoll.txt"), DateTime.Now + "\t" + message + "\r\n");
            }
            catch (Exception ex) { Debug(ex); }
        }
        #endregion

        #region Registry (HKCU\Software\AlnoNex)
        static string KeyPath(IEnumerable<string> subKeys)
        {
            // E.g. sub keys {"A", "B"} give Software\AlnoNex\A\B; null gives the program key
            // itself.
            string path = REGISTRY_KEY;
            if (subKeys != null)
                foreach (string s in subKeys) path += "\\" + s;
            return path;
        }

        static string RegistryGet(IEnumerable<string> subKeys, string name)
        {
            try
            {
                // A missing key makes OpenSubKey return null, and a missing value gives null; both
                // end as "".
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath(subKeys)))
                    return key?.GetValue(name)?.ToString() ?? "";
            }
            catch (Exception ex)
            {
                // Read errors are traced and also give "", so callers cannot tell them from a
                // missing value.
                Trace.WriteLine("Registry " + name + ": " + ex.Message);
                return "";
            }
        }

        static void RegistrySet(RegistryKey root, IEnumerable<string> subKeys, string name, string value)
        {
            try
            {
                // Without a root the path is built under the program key of HKCU; with a root the
                // sub keys are joined relative to that root, without the program key.
                string path = root == null ? KeyPath(subKeys) : string.Join("\\", subKeys ?? new string[0]);
                // CreateSubKey opens the key or creates it; values are always stored as strings,
                // null as "".
                using (RegistryKey key = (root ?? Registry.CurrentUser).CreateSubKey(path))
                    key.SetValue(name, value ?? "");
            }
            catch (Exception ex) { Debug(ex); }
        }

        /// <summary>The value, or "" when it is missing.</summary>
        public static string RegistryGetOption(string key, string[] subPath = null) => RegistryGet(subPath, key);
        /// <summary>Path: sub keys, the last element is the value name.</summary>
        public static string RegistryGetOption(string[] path) => RegistryGet(path.Take(path.Length - 1), path[path.Length - 1]);
        public static string registryGetOption(string key) => RegistryGetOption(key);

        /// <summary>
        /// Writes the value directly in the program key.
        /// </summary>
        public static void RegistrySetOption(string key, string value) => RegistrySet(null, null, key, value);
        /// <summary>Path: sub keys, the last element is the value name; root defaults to the program's key.</summary>
        public static void RegistrySetOption(string[] path, string value, RegistryKey root = null)
            => RegistrySet(root, path.Take(path.Length - 1), path[path.Length - 1], value);

        /// <summary>
        /// Gives false with default(T) when the value is missing or cannot be converted, e.g. "42"
        /// as int gives true and 42, "abc" gives false.
        /// </summary>
        public static bool RegistryGetOptionValue<T>(out T value, string key, string[] subPath = null)
        {
            value = default(T);
            string s = RegistryGetOption(key, subPath);
            if (s == "") return false;
            try
            {
                // ChangeType uses the current culture, so decimal separators are read in the
                // culture set by InitCulture.
                value = (T)Convert.ChangeType(s, typeof(T));
                return true;
            }
            catch (Exception) { return false; }
        }
        public static bool registryGetOptionValue<T>(out T value, string key) => RegistryGetOptionValue(out value, key);

        public static void RegistryDeleteSubKeyTree(string[] path)
        {
            // The false argument makes a missing key no error; an empty or null path names the
            // program key itself.
            try { Registry.CurrentUser.DeleteSubKeyTree(KeyPath(path), false); }
            catch (Exception ex) { Debug(ex); }
        }

        public static void RegistrySerializeObject(object obj, string name)
        {
            try
            {
                using (var writer = new StringWriter())
                {
                    // The serializer is built for the object's runtime type, and the XML text is
                    // stored as one string value.
                    new XmlSerializer(obj.GetType()).Serialize(writer, obj);
                    RegistrySetOption(name, writer.ToString());
                }
            }
            catch (Exception ex) { Debug(ex); }
        }

        /// <summary>Throws when the value is missing or unreadable.</summary>
        public static T RegistryDeserializeObject<T>(string name)
        {
            // A missing value reads as "", which the deserializer rejects with an exception.
            using (var reader = new StringReader(RegistryGetOption(name)))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        /// <summary>Applies the column widths saved under ColumnDividerWidth\&lt;column name&gt;.</summary>
        public static void RestoreColumnDividerWidth(DataGridView dgv)
        {
            // Widths are stored with the column's Name as value name; missing, unparsable, zero or
            // negative values keep the current width.
            foreach (DataGridViewColumn column in dgv.Columns)
                if (int.TryParse(RegistryGetOption(new[] { "ColumnDividerWidth", column.Name }), out int width) && width > 0)
                    column.Width = width;
        }
        #endregion

        #region User interface
        public static bool WaitCursor
        {
            set
            {
                Form_LogIt form = Form_LogIt;
                if (form == null || form.IsDisposed) return;
                // When called off the UI thread, the setter re-posts itself with the same value.
                if (form.InvokeRequired) { if (form.IsHandleCreated) form.BeginInvoke(new Action(() => WaitCursor = value)); return; }
                form.UseWaitCursor = value;
                // Cursor.Current changes the cursor at once, without waiting for the next mouse
                // move.
                Cursor.Current = value ? Cursors.WaitCursor : Cursors.Default;
            }
        }

        /// <summary>Progress of a long action in percent (0 = none).</summary>
        public static void SetProgressBar(double percent)
        {
            Form_LogIt form = Form_LogIt;
            if (form == null || form.IsDisposed || form.progressBar_main == null) return;
            if (form.InvokeRequired) { if (form.IsHandleCreated) form.BeginInvoke(new Action(() => SetProgressBar(percent))); return; }
            // NaN gives 0 and the value is clamped and truncated, e.g. 150 gives 100, -3 gives 0,
            // 42.9 gives 42.
            int value = double.IsNaN(percent) ? 0 : (int)Math.Max(0, Math.Min(100, percent));
            // An unchanged value skips the repaint.
            if (form.progressBar_main.Value == value) return;
            form.progressBar_main.Value = value;
            // Repaints the status strip at once, so progress shows while the UI thread is busy
            // with the long action.
            form.progressBar_main.GetCurrentParent()?.Update();
        }
        public static void setProgressBar(double percent) => SetProgressBar(percent);

        public static bool FlashTask
        {
            set
            {
                if (Form_LogIt == null) return;
                // The flasher is created once, on first use, with 500; later calls reuse it.
                if (windowFlasher == null) windowFlasher = new WindowFlasher(Form_LogIt, 500);
                if (value) windowFlasher.StartFlashing(); else windowFlasher.StopFlashing();
            }
        }

        /// <summary>Red signal on the configurator, message box; gives false for "return ...".</summary>
        public static bool MessageBoxKommunikationsfehler(string text, bool alleinentferntInfo = false)
        {
            // The configurator shows its red signal before the box opens.
            TTPSignalState(false);
            // The retry hint is appended on its own line, or stands alone when text is empty.
            if (alleinentferntInfo) text += (text == "" ? "" : "\r\n") + language.Form_LogIt_Modul_erneut_versuchen;
            MessageBox.Show(text == "" ? language.Form_LogIt_KeineKommunikationMitModul : text, language.Form_LogIt_Kommunikationsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Always false, so callers can write "return MessageBoxKommunikationsfehler(...)".
            return false;
        }

        public static void MessageBoxactionFailed(string text)
        {
            TTPSignalState(false);
            MessageBox.Show(text, language.Form_LogIt_Aktion_fehlgeschlagen, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Shown on its own thread; while StopMessages is set the text is buffered instead.</summary>
        public static void ShowNonBlockingMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (StopMessages)
            {
                // Locked because messages can come from several threads; each entry is "caption:
                // text".
                lock (bufferChangesMessageCome) bufferChangesMessageCome.Add(caption + ": " + text);
                return;
            }
            // A background thread lets the caller go on at once, and the box does not keep the
            // process alive at exit.
            new Thread(() => MessageBox.Show(text, caption, buttons, icon)) { IsBackground = true }.Start();
        }

        /// <summary>Asks for the password (registry option "Password"); a wrong one shows deniedText.</summary>
        public static bool CheckPassword(string caption, string prompt, string deniedText)
        {
            string passwort = "";
            // Input is limited to 50 characters; any result other than OK returns false without a
            // message.
            if (InputBox.ShowPassword(caption, prompt, ref passwort, 50, null) != DialogResult.OK) return false;
            // The input must equal the stored option exactly, with case.
            if (passwort == RegistryGetOption("Password")) return true;
            MessageBox.Show(deniedText, language.Form_LogIt_Falsches_Passwort, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }

        /// <summary>Removes the excluded characters (default NameExclusionList) and keeps the caret.</summary>
        public static void ClearName(TextBox textBox, List<char> exclusion)
        {
            exclusion = exclusion ?? NameExclusionList;
            string text = textBox.Text;
            // E.g. "a:b" with the caret at 3 becomes "ab" with the caret at 2, since one character
            // was removed.
            string clean = new string(text.Where(c => !exclusion.Contains(c)).ToArray());
            if (clean == text) return;
            // The caret moves back by the number of removed characters and is then kept within the
            // new text.
            int pos = Math.Max(0, textBox.SelectionStart - (text.Length - clean.Length));
            textBox.Text = clean;
            textBox.SelectionStart = Math.Min(pos, clean.Length);
        }

        /// <summary>The node of the main tree whose FullPath this is, or null.</summary>
        public static TreeNode GetNodeByPath(string fullPath)
        {
            TreeView tree = Form_LogIt?.treeView_Main;
            if (tree == null || string.IsNullOrEmpty(fullPath)) return null;
            TreeNodeCollection nodes = tree.Nodes;
            TreeNode node = null;
            // The path is split at the tree's own PathSeparator, one part per level.
            foreach (string text in fullPath.Split(new[] { tree.PathSeparator }, StringSplitOptions.None))
            {
                // With several siblings of the same text, the first one is taken.
                node = nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text);
                if (node == null) return null;
                nodes = node.Nodes;
            }
            return node;
        }

        public static void OpenInWin(string path)
        {
            // The shell opens the path with its associated program; failures go only to the debug
            // log.
            try { Process.Start(new ProcessStartInfo(path) { UseShellExecute = true }); }
            catch (Exception ex) { Debug(ex); }
        }

        public static void ProcessStart(string fileName, string arguments, bool wait)
        {
            try
            {
                // Runs without shell and window; with wait the caller blocks until the process
                // ends.
                using (Process p = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, CreateNoWindow = true }))
                    if (wait) p?.WaitForExit();
            }
            catch (Exception ex) { Debug(ex); }
        }

        public static bool IsExcelInstalled()
        {
            try
            {
                // Starting and quitting an Excel instance is the test; any failure, such as no COM
                // class, gives false.
                var excel = new Microsoft.Office.Interop.Excel.Application();
                excel.Quit();
                ReleaseObject(excel);
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>Frees an Excel COM object.</summary>
        public static void ReleaseObject(object obj)
        {
            try
            {
                // Only COM objects are released; GC.Collect in finally runs even for null or
                // non-COM objects.
                if (obj != null && Marshal.IsComObject(obj)) Marshal.ReleaseComObject(obj);
            }
            catch (Exception ex) { Debug(ex); }
            finally { GC.Collect(); }
        }
        public static void releaseObject(object obj) => ReleaseObject(obj);
        #endregion

        #region Configurator (TTP)
        /// <summary>
        /// Both calls do nothing while TTP is null, before InitAlnoNex.
        /// </summary>
        public static void TTPSignalState(bool OK) => TTP?.SignalState(OK);
        public static void TTPBeep() => TTP?.SetBeep();
        #endregion

        #region Temperature
        public static string LocalTemperatureUnit => Fahrenheit ? "°F" : "°C";
        /// <summary>
        /// E.g. 20 °C gives 68 °F and 212 °F gives 100 °C; 15 digits is the most Math.Round
        /// accepts.
        /// </summary>
        public static double CelsiusToFahrenheit(double celsius, int digits = 15) => Math.Round(celsius * 9 / 5 + 32, digits);
        public static double FahrenheitToCelsius(double fahrenheit, int digits = 15) => Math.Round((fahrenheit - 32) * 5 / 9, digits);
        /// <summary>
        /// In Celsius mode only the rounding is applied.
        /// </summary>
        public static double ToLocalTemperature(double celsius, int digits = 15) => Fahrenheit ? CelsiusToFahrenheit(celsius, digits) : Math.Round(celsius, digits);
        public static double ToCelsius(double local, int digits = 15) => Fahrenheit ? FahrenheitToCelsius(local, digits) : Math.Round(local, digits);
        /// <summary>
        /// NaN shows the "not defined" text, otherwise the value with the given decimals and the
        /// current unit.
        /// </summary>
        public static string ToLocalTemperatureString(double celsius, int digits)
            => double.IsNaN(celsius) ? language.Nicht_definiert : ToLocalTemperature(celsius, digits).ToString("F" + digits) + " " + LocalTemperatureUnit;
        #endregion

        #region Telegrams and formats
        /// <summary>Little-endian words and double words of the radio telegrams.</summary>
        public static ushort Uint16(byte[] data, int offset) => (ushort)(data[offset] | data[offset + 1] << 8);
        /// <summary>
        /// The word's bits are reinterpreted as signed, e.g. 0xFFFF gives -1.
        /// </summary>
        public static short ToInt16(byte[] data, int offset) => (short)Uint16(data, offset);
        /// <summary>
        /// E.g. bytes 78 56 34 12 give 0x12345678: the low word first, then the high word shifted
        /// up 16 bits.
        /// </summary>
        public static uint UInt32(byte[] data, int offset) => Uint16(data, offset) | (uint)Uint16(data, offset + 2) << 16;

        /// <summary>
        /// Keeps the last two decimal digits as nibbles, e.g. 47 gives 0x47 and 123 gives 0x23.
        /// </summary>
        public static int ToBCD(int value) => (value % 100 / 10) << 4 | value % 10;

        /// <summary>
        /// Module time stamp (UTC) from two words packed as the module's clock (Class_Modul, RTC):
        /// the date word (year-2000)*512 + month*32 + day, the time word minutes since midnight.
        /// </summary>
        public static bool DWort2Zeitstempel(ushort datum, ushort zeit, out DateTime zeitstempel)
        {
            // The out value is MinValue whenever false is returned.
            zeitstempel = DateTime.MinValue;
            try
            {
                // E.g. datum 2793 gives 2793/512 = 5, 233/32 = 7 and 2793%32 = 9 (year 2000+5,
                // month 7, day 9), and zeit 615 gives 10:15; month or day 0, or zeit of 1440 or
                // more, throw and give false.
                zeitstempel = new DateTime(2000 + datum / 512, datum % 512 / 32, datum % 32, zeit / 60, zeit % 60, 0, DateTimeKind.Utc);
                return true;
            }
            catch (ArgumentOutOfRangeException) { return false; }
        }

        /// <summary>A time stamp as Jet compares it in SQL text (system culture).</summary>
        public static string DbTime(DateTime utc) => utc.ToString(SystemCulture);

        public static bool IsValidIP4(string s)
        {
            string[] teile = (s ?? "").Split('.');
            return teile.Length == 4 && teile.All(t => t.Length > 0 && t.Length <= 3 && t.All(char.IsDigit) && int.Parse(t) <= 255);
        }

        public static bool IsValidEmail(string s)
        {
            // Empty text or surrounding spaces are rejected before parsing.
            if (string.IsNullOrWhiteSpace(s) || s.Trim() != s) return false;
            try { return new MailAddress(s).Address == s; }
            catch (FormatException) { return false; }
        }

        /// <summary>Addresses separated by ';'.</summary>
        public static bool IsValidEmailList(string s)
        {
            // Empty entries and spaces around ';' are ignored; at least one address must remain,
            // and all must be valid.
            string[] adressen = (s ?? "").Split(';').Select(a => a.Trim()).Where(a => a != "").ToArray();
            return adressen.Length > 0 && adressen.All(IsValidEmail);
        }

        /// <summary>Password in the receiver's ini files: each byte XOR the key, as hex.</summary>
        public static string Crypt(string plain)
        {
            // The key bytes are used cyclically, key[i % 7], over the plain text's UTF-8 bytes.
            byte[] key = Encoding.ASCII.GetBytes("AlnoNex");
            byte[] data = Encoding.UTF8.GetBytes(plain ?? "");
            var sb = new StringBuilder();
            // Each byte becomes two upper-case hex digits, e.g. "Al" gives "0000" because each
            // byte equals its key byte; the result is twice as long as the byte count.
            for (int i = 0; i < data.Length; i++) sb.Append((data[i] ^ key[i % key.Length]).ToString("X2"));
            return sb.ToString();
        }
        #endregion
    }
}
