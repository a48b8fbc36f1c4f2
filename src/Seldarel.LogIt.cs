/*
 * Holds part of a Windows Forms form together with its nested helper types and delegate
 * signatures, plus a small borderless, topmost prompt dialog. ChartSeries builds a measured-value
 * series and a gray "Manipulated" point series for the channel held in the static showMesskanal,
 * and adds both to a chart when Assign is called. PrinterData collects text lines into
 * fixed-length pages and repeats a headline on each page it starts. SendMailData and
 * Class_SendMessage only bundle values. Form_Press_GO is shown modally and closes through its
 * buttons, or as soon as its static waiting flag is set to false, which a 200 ms timer polls.
 */
namespace Seldarel.AlnoNex {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Net.Mail;
    using System.Threading;
    using System.Windows.Forms;
    using Excel = Microsoft.Office.Interop.Excel;
    using PdfSharp.Pdf;
    using PdfSharp.Drawing;
    using System.Resources;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Runtime.InteropServices;
    using ADOX;
    using System.Security.Permissions;
    using ADODB;
    using Seldarel.AlnoNex.Properties;
    using System.Runtime.CompilerServices;
    public partial class Form_LogIt : Form {
        private delegate DateTime CsvLogdatenSpeichernDatumsarchiv_delegate(List<Class_RealerMesskanal> affectedChannels, Class_Standort Standort, DateTime FileDate, string[] csvLines, int progressBar_from, int progressBar_span, ref DateTime checkDate, bool initialauslesung = false, bool allowNewUnknownModul = true, ADODB.Recordset T_LogMessdaten = null, Class_Mixedsignalmodul VorlageModul = null, List<ulong> noCreateList = null);
        private delegate void ReadOutCallback_delegate(object sender, ReadOut_EventArgs e);
        /// <summary>
        /// Static, so one ReadLogData instance, created at type initialization, is shared by every
        /// Form_LogIt.
        /// </summary>
        public static Class_Logger.ReadLogData logData = new Class_Logger.ReadLogData();
        public static object logDataReadCriticalSection = new object();
        enum ShowTab {
            Graph,
            Table,
            Both
        }
        private delegate void proceedSpeicherkarteEinlesenAffectedChannels_delegate(List<Class_RealerMesskanal> affectedChannels, DateTime checkBegin);
        /// <summary>
        /// Wraps two series: Messwert takes the measured points and Manipulated takes gray circle
        /// markers that stay out of the legend. Neither series is on the chart until Assign runs;
        /// points can be added before or after that.
        /// </summary>
        class ChartSeries {
            private readonly System.Windows.Forms.DataVisualization.Charting.Chart mChart;
            readonly System.Windows.Forms.DataVisualization.Charting.Series Messwert = new System.Windows.Forms.DataVisualization.Charting.Series("Messwert");
            readonly System.Windows.Forms.DataVisualization.Charting.Series Manipulated = new System.Windows.Forms.DataVisualization.Charting.Series("Manipulated");
            public int TotalHours;
            /// <summary>
            /// Reads the static showMesskanal and its Modul, so both must be set before
            /// construction. Otherwise a NullReferenceException is thrown. The chart type is picked
            /// in priority order, so a carpet plot on a TCHECKMODUL channel still gets FastPoint
            /// circles.
            /// </summary>
            public ChartSeries(System.Windows.Forms.DataVisualization.Charting.Chart Chart, bool carpet_plot) {
                mChart = Chart;
                if (showMesskanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL) {
                    Messwert.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastPoint;
                    Messwert.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
                }
                else if (showMesskanal.Kanaltyp == Class_Messkanal.KANALTYP.ZÄHLER && !showMesskanal.IsRealerMesskanal()) {
                    Messwert.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column;
                    Messwert["PointWidth"] = "0.98";
                }
                else if (carpet_plot) {
                    Messwert.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
                    Messwert.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Square;
                    System.Windows.Forms.DataVisualization.Charting.ChartArea ca = mChart.ChartAreas[0];
                    // Position.Height and InnerPlotPosition.Height are percentages, so this is the
                    // plot height in pixels divided by 96, plus 1. For example, 100 × 80 × 600 /
                    // 960000 = 5, which gives a marker size of 6.
                    Messwert.MarkerSize = (int)((ca.Position.Height * ca.InnerPlotPosition.Height * mChart.Height) / (10 * 96000f)) + 1;
                }
                else Messwert.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
                // The chained assignment sets X and Y together, turning off mouse range selection
                // for carpet plots and turning it on otherwise.
                mChart.ChartAreas[0].CursorX.IsUserSelectionEnabled = mChart.ChartAreas[0].CursorY.IsUserSelectionEnabled = !carpet_plot;
                Messwert.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
                Messwert.IsVisibleInLegend = true;
                Messwert.LegendText = language.Form_LogIt_Kanal;
                Messwert.BorderWidth = 2;
                // Empty points are drawn dotted in the series color instead of leaving a gap.
                Messwert.EmptyPointStyle.Color = Messwert.Color;
                Messwert.EmptyPointStyle.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
                Manipulated.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastPoint;
                Manipulated.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
                Manipulated.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
                Manipulated.IsVisibleInLegend = false;
                Manipulated.Color = System.Drawing.Color.Gray;
            }

            public void Assign() {
                mChart.Series.Add(Messwert);
                mChart.Series.Add(Manipulated);
            }

            public void AddMesswert(System.Windows.Forms.DataVisualization.Charting.DataPoint dp) {
                Messwert.Points.Add(dp);
            }

            public void AddManipulated(System.Windows.Forms.DataVisualization.Charting.DataPoint dp) {
                Manipulated.Points.Add(dp);
            }
        }

        public static string DATENBANKVERSION = "db version";

        static TabControl_Main_SelectedEnum tabControl_Main_Selected = TabControl_Main_SelectedEnum.Übersicht;

        private static bool FormIsClosing = false;

        static string dataGridView_Tabellenansicht_Column_Bemerkung = "";
        private static Class_Messkanal lastShownMesskanal = null;
        private static Class_Messkanal showMesskanal = null;
        private static Class_MesswerteRecordset showMesswerte = null;
        private enum TabControl_Main_SelectedEnum {
            Übersicht,
            Grafik,
            Tabelle,
            Meldungen,
            Statistik,
            ReceiverUndRepeater,
            Debug
        }

        private delegate void contData_delegate(MessageReceived_EventArgs Message);

        private delegate void debugAnalyseLogData_delegate(Class_Logger.ReadLogData ReadLogData, Byte signalstärke);

        private delegate void eInfData_delegate(MessageReceived_EventArgs Message);

        private delegate void modulData_delegate(MessageReceived_EventArgs Message);

        public delegate void renewVisibleScreen_delgate(Class_Messkanal Messkanal, string Bemerkung);

        private delegate void modulNode_doParameterFailed_delegate(object sender, System.EventArgs e);

        public delegate void updateÜbersicht_delgate(Class_Modul Modul, bool sort = true);

        private delegate void quittiereMeldungen_delgate();

        private delegate void addAlarmMeldung_delgate1(Class_Messkanal Messkanal, Alarm Alarm, DateTime zeitstempel, double wert, string meldung, bool kommend);

        private delegate void addAlarmMeldung_delgate2(Class_Modul modul, DateTime zeitstempel, double wert, string meldung, bool kommend, double grenzwert, string messkanal, string einheit, bool checkTimeTable = true);

        private delegate void addAlarmMeldung_delgate3(Class_Standort Standort, DateTime Zeitstempel, string Meldung, bool? Alarm = null);

        private delegate void addAlarmMeldung_delgate4(DateTime ZeitstempelUTC, Class_Standort Standort, string Modulbezeichnung, uint ModulID, string Kanal, string Meldung, double Wert, Class_Messkanal.EINHEIT Einheit, double GwMin, double GwMax, bool AlarmInfo);

        public delegate void timed_renewVisibleScreen_delgate(int delay, bool forceGraphRedraw = false);

        private delegate void stn_ExportCsvEvent_delgate(object sender, Class_Standort.ExportCsv_EventArgs e);

        /// <summary>
        /// The first page gets no headline from the constructor. A headline appears only on pages
        /// begun by NewPage, and changing Headline affects only pages started afterwards.
        /// </summary>
        class PrinterData {
            private readonly int _MaxLinesPerPage;
            private readonly List<string> _Pages = new List<string>();
            private string _Headline = "";
            private readonly System.Text.StringBuilder _Page = new System.Text.StringBuilder();

            public PrinterData(string Headline = "", int MaxLinesPerPage = 59) {
                _MaxLinesPerPage = MaxLinesPerPage;
                _Headline = Headline;
            }

            public string Headline {
                set {
                    _Headline = value;
                }
            }

            public void NewPage() {
                // Stores the finished page as a string, clears the buffer and starts the next page
                // with the headline line when one is set.
                _Pages.Add(_Page.ToString());
                _Page.Clear();
                if (_Headline != string.Empty)
                    _Page.AppendLine(_Headline);
            }

            public int PageLines {
                get {
                    // Counts Environment.NewLine occurrences, so text added with Append and not
                    // yet ended by a line break does not count. The whole page is rescanned on
                    // each call.
                    return Regex.Matches(_Page.ToString(), System.Environment.NewLine).Count;
                }
            }

            public void AppendLine(string Line = "", bool ForceNewPage = false) {
                _Page.AppendLine(Line);
                // The check runs after the line is added. With the default of 59, the page is
                // closed at its 59th line break. ForceNewPage lowers the limit to 54, so it closes
                // the page only if at least 54 lines are already there.
                if (PageLines >= _MaxLinesPerPage - (ForceNewPage ? 5 : 0))
                    NewPage();
            }

            public void Append(string Text = "") {
                _Page.Append(Text);
            }

            public string[] ToArray() {
                List<string> list_1 = new List<string>(_Pages);
                // The current page is added to the copy only if it has more line breaks than the
                // headline contains. An untouched page with an empty headline has 0 and is
                // dropped. The internal lists are left unchanged.
                if (PageLines > Regex.Matches(_Headline, System.Environment.NewLine).Count)
                    list_1.Add(_Page.ToString());
                return list_1.ToArray();
            }
        }

        private class SendMailData {
            public Class_Projekt Projekt;
            public List<string> ExportedSiteList = new List<string>();
            public MailMessage Email = new MailMessage();
            public string ZipFile;

            public SendMailData(Class_Projekt Projekt, List<string> ExportedSiteList, string ZipFile) {
                this.Projekt = Projekt;
                // Keeps the caller's list reference and replaces the empty list from the field
                // initializer.
                this.ExportedSiteList = ExportedSiteList;
                this.ZipFile = ZipFile;
            }
        }

        /// <summary>
        /// wird benutzt, um Daten für Messagecenter vorzubereiten, die anschließend abgesendet werden
        /// </summary>
        class Class_SendMessage {
            public Class_Standort Standort;
            public Class_TTP.PTYPE Ptype;
            public ushort Wp;
            public byte Bp;
            public uint Serialnumber;
            public Class_TTP.KANAL Kanal;

            public Class_SendMessage(Class_Standort standort, Class_TTP.PTYPE ptype, ushort wp, byte bp, uint serialnumber, Class_TTP.KANAL kanal) {
                Standort = standort;
                Ptype = ptype;
                Wp = wp;
                Bp = bp;
                Serialnumber = serialnumber;
                Kanal = kanal;
            }
        }
    }
    public class Form_Press_GO : Form {
        /// <summary>
        /// Static, so it is shared by all instances. Setting it to false closes whichever prompt is
        /// open, within one timer tick.
        /// </summary>
        public static bool waiting;
        private System.ComponentModel.IContainer components;
        private Button button_GO;
        private Button button_cancel;
        private System.Windows.Forms.Timer timer_isWaiting;
        private Button button_OK;
        private MaskedTextBox maskedTextBox_Seriennummer;
        private Label label_Platz;
        public Form_Press_GO(string meldung = "") {
            InitializeComponent();
            // With an empty message, the label keeps the text loaded from resources.
            if (meldung != "")
                label_Platz.Text = meldung;
        }

        public Form_Press_GO(string meldung, Class_Modul Modul) {
            InitializeComponent();
            label_Platz.Text = meldung;
            this.button_OK.Visible = true;
            this.maskedTextBox_Seriennummer.Visible = true;
            // The first character of the serial-number string is escaped with a backslash, so it
            // is a literal. Each 0 needs a digit, and commas are group separators. For 'A' the box
            // shows "A,___,___,___", 13 characters.
            this.maskedTextBox_Seriennummer.Mask = "\\" + Modul.SeriennummerToString(true)[0] + ",000,000,000";
        }

        /// <summary>
        /// Uses the constructor without the serial box, so only GO, the timer or Cancel can end it.
        /// True is returned only for DialogResult.Yes; Cancel or Escape gives false. The LED state
        /// is set before showing and again depending on the result.
        /// </summary>
        public static bool GetGo(string meldung = "") {
            Global.TTP.SetLED(Class_TTP.LEDSTATE.ORANGE, 15000);
            Form_Press_GO fpg = new Form_Press_GO(meldung);
            if (fpg.ShowDialog() == System.Windows.Forms.DialogResult.Yes) {
                Global.TTP.SetLED(Class_TTP.LEDSTATE.LEDAus_siehe_SETGREEN, 15000);
                return true;
            }
            else {
                Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, 15000);
                return false;
            }
        }

        private void Form_Press_GO_Load(object sender, EventArgs e) {
            // Arms the flag before the timer starts, so the first tick does not close the dialog
            // at once.
            waiting = true;
            timer_isWaiting.Start();
        }

        private void Button_GO_Click(object sender, EventArgs e) {
            // Each button handler stops the timer first, so a tick cannot close the dialog a
            // second time.
            timer_isWaiting.Stop();
            waiting = false;
            DialogResult = System.Windows.Forms.DialogResult.Yes;
            Close();
        }

        private void Button_OK_Click(object sender, EventArgs e) {
            timer_isWaiting.Stop();
            waiting = false;
            // The designer gives button_OK a DialogResult of Cancel, but this handler assigns OK
            // afterwards, so callers see OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void Button_cancel_Click(object sender, EventArgs e) {
            timer_isWaiting.Stop();
            waiting = false;
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void Timer_isWaiting_Tick(object sender, EventArgs e) {
            // Treats waiting being set to false by other code as if GO had been pressed, returning
            // Yes.
            if (waiting == false) {
                DialogResult = System.Windows.Forms.DialogResult.Yes;
                Close();
            }
        }

        private void MaskedTextBox_Seriennummer_TextChanged(object sender, EventArgs e) {
            uint Seriennummer = Class_Modul.StringToSeriennummer(FormatSeriennummer(maskedTextBox_Seriennummer.Text));
            // OK is enabled only when the padded and converted text passes
            // Class_Modul.IsSerialnumberValid. It is checked again on every keystroke.
            button_OK.Enabled = Class_Modul.IsSerialnumberValid(Seriennummer);
            Global.Debug("Seriennummer = " + Seriennummer, Global.DebugRegion.None);
        }

        static private string FormatSeriennummer(string Seriennummer) {
            // Unfilled prompt characters '_' and spaces become '0', and commas become the current
            // culture's currency group separator. For example, "A,12_,___,___" becomes
            // "A,120,000,000" under en-US. Text shorter than 13 characters, such as the empty text
            // of a box without a mask, is padded with trailing zeros.
            Seriennummer = Seriennummer.Replace('_', '0').Replace(' ', '0').Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator);
            //auf 13 Stellen auffüllen
            while (Seriennummer.Length < 13)
                Seriennummer = Seriennummer + "0";
            return Seriennummer;
        }
        /// <summary>
        /// Gibt die Seriennummer zurück, die im MaskedTextBox dargestellt wird
        /// </summary>
        public uint Seriennummer {
            // Uses the same conversion as the TextChanged check, so the returned value matches
            // what enabled the OK button.
            get {
                return Class_Modul.StringToSeriennummer(FormatSeriennummer(maskedTextBox_Seriennummer.Text));
            }
        }

        protected override void Dispose(bool disposing) {
            // The timer is registered in components, so it is disposed here too.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter triggers button_GO and Escape triggers button_cancel. The timer ticks every 200
        /// ms. The form has no border, stays topmost and shows no taskbar entry. The serial box
        /// uses the invariant culture, so mask commas display as commas.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Press_GO));
            this.button_GO = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.label_Platz = new System.Windows.Forms.Label();
            this.timer_isWaiting = new System.Windows.Forms.Timer(this.components);
            this.button_OK = new System.Windows.Forms.Button();
            this.maskedTextBox_Seriennummer = new System.Windows.Forms.MaskedTextBox();
            this.SuspendLayout();
            // 
            // button_GO
            // 
            resources.ApplyResources(this.button_GO, "button_GO");
            this.button_GO.Name = "button_GO";
            this.button_GO.UseVisualStyleBackColor = true;
            this.button_GO.Click += new System.EventHandler(this.Button_GO_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
            // 
            // label_Platz
            // 
            this.label_Platz.AutoEllipsis = true;
            resources.ApplyResources(this.label_Platz, "label_Platz");
            this.label_Platz.Name = "label_Platz";
            // 
            // timer_isWaiting
            // 
            this.timer_isWaiting.Interval = 200;
            this.timer_isWaiting.Tick += new System.EventHandler(this.Timer_isWaiting_Tick);
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.Button_OK_Click);
            // 
            // maskedTextBox_Seriennummer
            // 
            this.maskedTextBox_Seriennummer.Culture = new System.Globalization.CultureInfo("");
            resources.ApplyResources(this.maskedTextBox_Seriennummer, "maskedTextBox_Seriennummer");
            this.maskedTextBox_Seriennummer.Name = "maskedTextBox_Seriennummer";
            this.maskedTextBox_Seriennummer.TextChanged += new System.EventHandler(this.MaskedTextBox_Seriennummer_TextChanged);
            // 
            // Form_Press_GO
            // 
            this.AcceptButton = this.button_GO;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.CancelButton = this.button_cancel;
            this.Controls.Add(this.maskedTextBox_Seriennummer);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.label_Platz);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_GO);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form_Press_GO";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_Press_GO_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
} // end namespace Seldarel.AlnoNex
