/*
 * Declares the state and controls of the Form_LogIt window: menus, context menus, grids and their
 * columns, timers, background workers, file and print dialogs, a chart and status-bar labels.
 * Alongside them it keeps the form's own working state: a TTR reference, print paging fields, an
 * int counter starting at zero, guard flags that stop text and menu handlers from reacting to
 * their own changes, and readout timeout constants. The Feiertage and Class_Carpet fields are
 * static, so every instance of the form shares them. Two Win32 functions are imported. SendMessage
 * sends a message straight to a window handle. SetThreadExecutionState is driven by the two flag
 * constants at the top and keeps Windows from idling into sleep.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : Form
    {
        /// <summary>
        /// The value sits in the high bit, so it needs uint, because 0x80000000 does not fit in an
        /// int. Passed to SetThreadExecutionState, this flag makes the requested state persist
        /// until the next call that also carries ES_CONTINUOUS. Without it the call only resets the
        /// idle timer once. Calling with ES_CONTINUOUS alone clears an earlier continuous request.
        /// As a public const, its value is copied into every caller when compiled.
        /// </summary>
        public const uint ES_CONTINUOUS = 0x80000000;
        /// <summary>
        /// Asks Windows not to put the system to sleep for idleness; it does not keep the display
        /// on. Combined with ES_CONTINUOUS by bitwise OR it gives 0x80000000 | 0x00000001 =
        /// 0x80000001, a request that holds until it is cleared.
        /// </summary>
        public const uint ES_SYSTEM_REQUIRED = 0x00000001;

        /// <summary>
        /// The explicit null shows TTR is a reference type, and the field stays null until
        /// something assigns it. Any code that reads it before assignment has to check for null
        /// first.
        /// </summary>
        private TTR ttr = null;

        /// <summary>
        /// A public mutable field rather than a property, so any class holding the form can read or
        /// replace it without the form being notified.
        /// </summary>
        public SeriesReports seriesReport;

        /// <summary>
        /// Null until an array is assigned, and printPageNumber next to it starts at zero. Wherever
        /// that number indexes this array, it has to stay below printPages.Length.
        /// </summary>
        private string[] printPages;
        private int printPageNumber;
        /// <summary>
        /// An instance field, so each open form keeps its own count. The explicit zero is the same
        /// as the default value for an int.
        /// </summary>
        private int notReceiptedAlarms = 0;

        private Class_Standort schablone;
        /// <summary>
        /// Being static, one value is shared by all Form_LogIt instances and is reachable as
        /// Form_LogIt.feiertage from any class. It is not tied to a form's lifetime, so it survives
        /// closing the window. Readers have to cope with null until something assigns it.
        /// </summary>
        public static Feiertage feiertage = null;
        /// <summary>
        /// The type matches the Chart control's GetToolTipText event. Removing a handler with -=
        /// needs a delegate equal to the one that was added. Keeping it in a field makes that
        /// instance available later, whereas writing the same lambda again would create a different
        /// method and leave the first one subscribed.
        /// </summary>
        private System.EventHandler<ToolTipEventArgs> chartToolTipEventHandler;
        private Class_Messkanal chartToolTipNode;

        /// <summary>
        /// Static, so every form instance and any other class see the same object through
        /// Form_LogIt.carpet, and a change made through one reference is visible to all.
        /// </summary>
        public static Class_Carpet carpet;

        /// <summary>
        /// Null until a thread is created. A Thread object can be started only once; calling Start
        /// again throws ThreadStateException, so each run needs a new instance. Code running on it
        /// must reach controls through Invoke or BeginInvoke, because WinForms controls belong to
        /// the thread that created their handles.
        /// </summary>
        private System.Threading.Thread renewStatistikThread = null;
 
        /// <summary>
        /// A private const enum value, compiled directly into each use inside this class. Changing
        /// it here changes the LED state used everywhere in the class after recompiling.
        /// </summary>
        const Class_TTP.LEDSTATE ALARM_LED = Class_TTP.LEDSTATE.RED;

        /// <summary>
        /// The guard works only if every code path that sets it true also sets it back to false. A
        /// flag left at true keeps the click handler suppressed from then on, including for real
        /// user clicks.
        /// </summary>
        private bool prevent_SetTTRLogdatenEchtzeitabfrageToolStripMenuItemChecked = false; // needed to prevent double invokation of event SetTTRLogdatenEchtzeitabfrageToolStripMenuItem_Click()
        /// <summary>
        /// 9000 ms is 9 s. Being a const int, it lets the derived constant below be computed at
        /// compile time.
        /// </summary>
        const int READOUT_TRANSCEIVER_TIMEOUT = 9000; // msec, 1 sec longer than expected readout, for Readout of TTRE, FunkTransceiver // GsS 2.0.263
        /// <summary>
        /// Integer division gives 9000 / 3 = 3000 ms. Changing the base value changes this one too.
        /// A base that is not divisible by 3 is truncated, for example 10000 / 3 = 3333.
        /// </summary>
        const int READOUT_INDUKTIVSCHNITTSTELLE_TIMEOUT = READOUT_TRANSCEIVER_TIMEOUT / 3; // msec, 1 sec longer than expected readout, for Readout of TTRE, Induktivschnittstelle // GsS 2.0.263
        /// <summary>
        /// TextChanged also fires when Text is assigned in code and the value differs, which is the
        /// double invocation the flag guards against. It is only effective while the assigning code
        /// holds it at true and clears it afterwards.
        /// </summary>
        private bool prevent_textBox_TTR_URL_TextChanged = false; // needed to prevent double invokation of event textBox_TTR_URL_TextChanged()
        /// <summary>
        /// Same rule as the URL guard: set it before writing Text from code, and reset it
        /// afterwards, or later user typing will be ignored by the handler.
        /// </summary>
        private bool prevent_TextBox_Analysestandort_TextChanged = false; // needed to prevent double invokation of event textBox_Analysestandort_TextChanged()
        /// <summary>
        /// Declared with its full namespace, apart from the other menu items, and without an
        /// initializer, so it is null until assigned.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem vorlageLöschen;
        /// <summary>
        /// Has no initializer and is readonly, so only a constructor can set it; otherwise it stays
        /// false for the life of the form.
        /// </summary>
        private readonly bool ttpDebug;

        /// <summary>
        /// An IContainer disposes the components added to it when it is itself disposed, which ties
        /// non-visual parts such as timers and tooltips to the form's lifetime.
        /// </summary>
        private IContainer components;
        private MenuStrip menuStrip_Main;
        private ToolStripMenuItem dateiToolStripMenuItem;
        private ToolStripMenuItem projektToolStripMenuItem;
        private ToolStripMenuItem standortToolStripMenuItem;
        private ToolStripMenuItem StandortNeuToolStripMenuItem;
        private ToolStripMenuItem StandortLoeschenToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem_trenn2;
        private ToolStripMenuItem beendenToolStripMenuItem;
        private ToolStripMenuItem messdatenToolStripMenuItem;
        private ToolStripMenuItem exportierenToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolTip toolTip_Main;
        private SaveFileDialog saveFileDialog_Main;
        /// <summary>
        /// Timer resolves to System.Windows.Forms.Timer, because that is the only imported
        /// namespace containing a Timer; System.Threading is used only fully qualified. Its Tick
        /// event runs on the UI thread, so handlers may touch controls directly, but long work
        /// inside a tick freezes the window.
        /// </summary>
        private Timer timer_renewVisibleScreen;
        private ToolStripMenuItem löschenToolStripMenuItem;
        private ToolStripMenuItem neuerStandortToolStripMenuItem;
        private ToolStripMenuItem standortLöschenToolStripMenuItem;
        private ToolStripMenuItem modulToolStripMenuItem;
        private ToolStripMenuItem modulNeuToolStripMenuItem;
        private ToolStripMenuItem modulLoeschenToolStripMenuItem;
        private ToolStripMenuItem modulLöschenToolStripMenuItem;
        private ToolStripMenuItem modulAnlegenToolStripMenuItem;
        private ToolStripMenuItem messdatenExportierenToolStripMenuItem;
        private ToolStripMenuItem messdatenExportierenToolStripMenuItem1;
        private ToolStripMenuItem messdatenExportierenToolStripMenuItem2;
        private ToolStripMenuItem rTCSetzenToolStripMenuItem;
        private ToolStripMenuItem platziertToolStripMenuItem;
        private ToolStripMenuItem statusanzeigeToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem_trenn1;
        private ToolStripMenuItem grafikDruckenToolStripMenuItem;
        private ToolStripMenuItem tabelleDruckenToolStripMenuItem;
        /// <summary>
        /// A PrintPreviewDialog previews whatever PrintDocument is assigned to its Document
        /// property; with none assigned, it has nothing to show.
        /// </summary>
        private PrintPreviewDialog printPreviewDialog;
        private ToolStripMenuItem übersichtDruckenToolStripMenuItem;
        private ToolStripMenuItem reduzierenToolStripMenuItem;
        private ToolStripMenuItem logspeicherLöschenToolStripMenuItem;
        private ToolStripMenuItem logdatenspeicherLöschenToolStripMenuItem;
        private ToolStripMenuItem datenReduzierenToolStripMenuItem1;
        private ToolStripMenuItem datenReduzierenToolStripMenuItem;
        private ToolStripMenuItem datenReduzierenToolStripMenuItem2;
        private ToolStripMenuItem debugauslesungToolStripMenuItem;
        /// <summary>
        /// TreeView nodes choose their pictures by index or key from the ImageList assigned to the
        /// tree. An index with no matching image shows no picture for that node.
        /// </summary>
        private ImageList imageList_treeView;
        private ToolStripMenuItem repeaterToolStripMenuItem;
        private ToolStripMenuItem modusToolStripMenuItem;
        private ToolStripMenuItem onlineToolStripMenuItem;
        private Timer timer_Grenzwertcheck;
        private ToolStripMenuItem meldungenDruckenToolStripMenuItem;
        private ToolStripMenuItem schreibeZusatzinformationenToolStripMenuItem;
        private ToolStripMenuItem schreibeBenutzerinformationenToolStripMenuItem;
        /// <summary>
        /// When a ContextMenuStrip opens, its SourceControl property tells the handler which
        /// control it was opened on, so one strip can serve several controls.
        /// </summary>
        private ContextMenuStrip contextMenuStrip_Meldungen;
        private ToolStripMenuItem toolStripMenuItem_Meldungen_Loeschen;
        private Timer timer_signalqualität;
        private ToolStripMenuItem aktivToolStripMenuItem;
        private ToolStripMenuItem grenzwerteEingebenToolStripMenuItem3;
        private ToolStripMenuItem MesskanalLoeschenToolStripMenuItem;
        private ToolStripMenuItem neuAbfrageToolStripMenuItem;
        private ToolStripMenuItem modulAnlegenAbfrageToolStripMenuItem;
        private ToolStripMenuItem modulumbenennenToolStripMenuItem;
        private ToolStripMenuItem umbenennenToolStripMenuItem;
        private ToolStripMenuItem anzeigeToolStripMenuItem;
        private ToolStripMenuItem übersichtToolStripMenuItem;
        private ToolStripMenuItem AnzeigeÜbersichtPlatziertToolStripMenuItem;
        private ToolStripMenuItem unbekanntToolStripMenuItem;
        private ToolStripMenuItem vergleichsgrafikToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip_Tabelle;
        private ToolStripMenuItem TabelleLoeschenToolStripMenuItem;
        /// <summary>
        /// ShowDialog returns DialogResult.OK only when the user confirms a file. After a cancel,
        /// FileName still holds any earlier value, so the result has to be checked first.
        /// </summary>
        private OpenFileDialog openFileDialog_Speicherkarte;
        private ToolStripMenuItem updateToolStripMenuItem;
        private ToolStripMenuItem firmwareReceiverUndRepeaterToolStripMenuItem;
        private ToolStripMenuItem firmwareConfiguratorToolStripMenuItem;
        private ToolStripMenuItem softwareAlnoNexLogItToolStripMenuItem;
        private ToolStripMenuItem ProjektAktivToolStripMenuItem;
        private OpenFileDialog openFileDialog_DB_Import;
        private ToolStripMenuItem logdatenspeicherEinlsesenToolStripMenuItem;
        private Timer timer_dbCheckFillLevel;
        private OpenFileDialog openFileDialog_Einlagerung;
        private ToolStripMenuItem auslagernToolStripMenuItem1;
        public ToolStripMenuItem alarmToolStripMenuItem;
        private ToolStripMenuItem lVRToolStripMenuItem;
        private ToolStripMenuItem automatischeAuslesungToolStripMenuItem;
        private ToolStripMenuItem LVRkonfigurierenToolStripMenuItem;
        private Timer timer_pollLVR;
        private ToolStripMenuItem konfigurationAuslesenToolStripMenuItem;
        private ToolStripMenuItem neuerStandortWieSchabloneToolStripMenuItem;
        private ToolStripMenuItem alsSchabloneVerwendenToolStripMenuItem;
        private ToolStripMenuItem standortImportierenToolStripMenuItem;
        private ToolStripMenuItem projektExportierenToolStripMenuItem;
        private ToolStripMenuItem werteAuslesenToolStripMenuItem;
        private ToolStripMenuItem initialauslesungToolStripMenuItem;
        private ToolStripMenuItem regelparameterToolStripMenuItem;
        private Timer timer_StartApplication;
        private ToolStripMenuItem modulzustandToolStripMenuItem;
        private ToolStripMenuItem ModulRunToolStripMenuItem;
        private ToolStripMenuItem ModulStopToolStripMenuItem;
        private ToolStripMenuItem logOnToolStripMenuItem;
        private ToolStripMenuItem logOffToolStripMenuItem;
        /// <summary>
        /// A ToolStripComboBox reports SelectedIndex -1 when no item is selected, so code reading
        /// the choice needs to handle that case.
        /// </summary>
        private ToolStripComboBox sendeintervallToolStripMenuItem;
        private ToolStripMenuItem regelparameterToolStripMenuItemStandort;
        private ToolStripMenuItem regelparameterToolStripMenuItemProjekt;
        private SplitContainer splitContainer_Main;
        /// <summary>
        /// This field and other public or internal controls here can be reached from other classes.
        /// Calls from worker threads still have to be marshalled onto the UI thread with Invoke.
        /// </summary>
        public TreeView treeView_Main;
        private TabPage tabPage_Graph;
        private TabPage tabPage_Tabelle;
        private TabPage tabPage_Übersicht;
        private DataGridView dataGridView_Übersicht;
        private TabPage tabPage_Meldungen;
        private TabPage tabPage_Statistik;
        private DateTimePicker dateTimePicker_Statistik_bis;
        private Label label_Betrachtungszeitraum_bis;
        private Label label_Betrachtungszeitraum_von;
        private DateTimePicker dateTimePicker_Statistik_von;
        private TabPage tabPage_TTRE;
        private Button button_SendTTRCommand;
        private TextBox textBox_TTRCommand;
        private SplitContainer splitContainer_TTRE;
        public DataGridView dataGridView_TTRE;
        private Label label_Befehl;
        private ComboBox comboBox_Befehl;
        private RadioButton radioButton_open;
        private Button button_Übertragung_abbrechen;
        private Label label_COMport;
        private ToolStripMenuItem empfangsstationToolStripMenuItem;
        private ToolStripMenuItem TTRkonfigurierenToolStripMenuItem;
        private ToolStripMenuItem feiertagslisteToolStripMenuItem;
        private ToolStripMenuItem manupulationsprüfungToolStripMenuItem;
        private TabPage tabPage_Debug;
        private TextBox textBox_debug;
        private LinkLabel linkLabel_debugreport;
        private ToolStripMenuItem datenbankpflegeToolStripMenuItem;
        private ToolStripContainer toolStripContainer1;
        private ToolStripContainer toolStripContainer2;
        private StatusStrip statusStrip_Action;
        private ToolStripStatusLabel toolStripStatusLabel_space1;
        private ToolStripMenuItem ordinatenachseParametrierenToolStripMenuItem;
        public CheckBox checkBox_Telegram;
        public CheckBox checkBox_Analyse;
        private ToolStripMenuItem ModulArchivLöschenToolStripMenuItem;
        private ToolStripMenuItem alarmweiterleitungToolStripMenuItem;
        /// <summary>
        /// Its five columns are declared right after it. Cell values set in code are not checked
        /// against any column type, so readers of the cells have to convert them themselves.
        /// </summary>
        private DataGridView dataGridView_Statistic;
        private DataGridViewTextBoxColumn Column_Statistik_Projekt;
        private DataGridViewTextBoxColumn Column_Statistik_Standort;
        private DataGridViewTextBoxColumn Column_Statistik_Modul;
        private DataGridViewTextBoxColumn Column_Statistik_Signalstärke;
        private DataGridViewTextBoxColumn Column_Statistik_Telegrammanalyse;
        private ToolStripMenuItem ZaehlerParametrierenToolStripMenuItem;
        private ToolStripMenuItem analogeingangParametrierenToolStripMenuItem;
        private ToolStripMenuItem virtuellenKanalAnlegenToolStripMenuItem;
        public ContextMenuStrip contextMenuStrip_Modul;
        internal ContextMenuStrip contextMenuStrip_Messkanal;
        internal ContextMenuStrip contextMenuStrip_treeViewMain_Projekt;
        internal ContextMenuStrip contextMenuStrip_treeViewMain_Standort;
        internal DataGridView dataGridView_meldungen;
        private ToolStripMenuItem AlarmKonfigurationToolStripMenuItem;
        private ToolStripMenuItem StandortAlleAufklappenToolStripMenuItem;
        private ToolStripMenuItem StandortAlleZuklappenToolStripMenuItem;
        private ToolStripMenuItem ProjektAlleAufklappenToolStripMenuItem;
        private ToolStripMenuItem ProjektAlleZuklappenToolStripMenuItem;
        private ToolStripMenuItem templateAnwendenToolStripMenuItem;
        private ToolStripMenuItem ModulVergleichsgrafikToolStripMenuItem;
        private ToolStripMenuItem automatischeAuslesungTTRToolStripMenuItem1;
        public CheckBox checkBox_ModbusDebug;
        private ToolStripMenuItem speicherkarteEinlesenToolStripMenuItem;
        private ToolStripMenuItem initialeinlesungToolStripMenuItem;
        private ToolStripMenuItem ProjektArchivLöschenToolStripMenuItem;
        private ToolStripMenuItem receiverToolStripMenuItem;
        private ToolStripMenuItem zeitkorrekturDerMessdatenToolStripMenuItem;
        private ToolStripMenuItem moduleinstellungenZwischenspeichernToolStripMenuItem;
        private ToolStripComboBox spontanmeldungToolStripMenuItem;
        private ToolStripMenuItem logdatenabfrageanalyseToolStripMenuItem;
        /// <summary>
        /// Switching tabs raises SelectedIndexChanged. A tab page that has never been shown may not
        /// have created its child controls' handles yet.
        /// </summary>
        private TabControl tabControl_Main;
        private DataGridView dataGridView_Tabellenansicht;
        public ToolStripStatusLabel toolStripStatusLabel_action;
        /// <summary>
        /// Value must stay between Minimum and Maximum. Setting it outside that range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal ToolStripProgressBar progressBar_main;
        /// <summary>
        /// DoWork runs on a thread-pool thread and must not touch controls. ProgressChanged and
        /// RunWorkerCompleted are raised back on the UI thread when the worker was started from it.
        /// </summary>
        private BackgroundWorker BackgroundShowTable;
        /// <summary>
        /// Calling RunWorkerAsync while IsBusy is true throws InvalidOperationException, so a
        /// second request has to wait for, or cancel, the running one.
        /// </summary>
        private BackgroundWorker BackgroundShowGraph;
        private ToolStripTextBox toolStripTextBox_Spontanmeldung;
        private ToolStripTextBox toolStripTextBox_Sendeintervall;
        private Timer timerAddChartToolTip;
        private ToolStripMenuItem StammdatenToolStripMenuItem;
        private ToolStripMenuItem passwortÄndernToolStripMenuItem;
        public CheckBox checkBox_mitschnitt;
        private TextBox textBox_Konfigurationsdebug;
        private ToolStripMenuItem analyseSpeichernToolStripMenuItem;
        private Button button_AnalyseSpeichern;
        private SaveFileDialog saveFileDialog_Analyse;
        private ToolStripStatusLabel toolStripStatusLabel_Infos;
        public StatusStrip statusStrip_main;
        private ToolStripStatusLabel toolStripStatusLabel_online;
        private ToolStripStatusLabel toolStripStatusLabel_alarm;
        private ToolStripStatusLabel toolStripStatusLabel_Manupulationsprüfung;
        private ToolStripStatusLabel toolStripStatusLabel_TTPstatus;
        private ToolStripStatusLabel toolStripStatusLabel_TTRPoll;
        private ToolStripStatusLabel toolStripStatusLabel_DeltaRechnerPoll;
        /// <summary>
        /// A split button raises ButtonClick for its main face and separate Click events for each
        /// drop-down item, such as the day, week, month and all entries declared below it.
        /// </summary>
        private ToolStripSplitButton toolStripSplitButton_Zoom;
        private ToolStripMenuItem tagToolStripMenuItem;
        private ToolStripMenuItem wocheToolStripMenuItem;
        private ToolStripMenuItem monatToolStripMenuItem;
        private ToolStripMenuItem allesToolStripMenuItem;
        /// <summary>
        /// The Chart comes from System.Windows.Forms.DataVisualization.Charting. Its GetToolTipText
        /// event is raised with ToolTipEventArgs, the same argument type the stored chart tooltip
        /// handler takes.
        /// </summary>
        private Chart chart_main;
        private ToolStripMenuItem zoomToolStripMenuItem;
        private ToolStripMenuItem ZoomTag;
        private ToolStripMenuItem ZoomWoche;
        private ToolStripMenuItem ZoomMonat;
        private ToolStripMenuItem ZoomAlles;
        private ToolStripMenuItem quarterToolStripMenuItem;
        private ToolStripMenuItem quarterZoomToolStripMenuItem;
        private ToolStripMenuItem inbetriebnahmeToolStripMenuItem;
        private Button button_ResetNettest;
        private ToolStripMenuItem messdatenAnalysierenToolStripMenuItem;
        private ToolStripMenuItem ausfallanalyseToolStripMenuItem;
        private ToolStripMenuItem resetanalyseToolStripMenuItem;
        private ToolStripMenuItem modulAustauschenToolStripMenuItem;
        private ToolStripMenuItem messdatenExportierenToolStripMenuItem3;
        private ToolStripMenuItem modbusregisterToolStripMenuItem;
        private ToolStripMenuItem gradFahrenheitToolStripMenuItem;
        private ToolStripMenuItem nuraufgeklapptToolStripMenuItem;
        private ToolStripMenuItem verschiebenToolStripMenuItem;
        private ToolStripMenuItem ProjektmedlungenDruckenToolStripMenuItem;
        private ToolStripMenuItem ModulmeldungenDruckenToolStripMenuItem;
        private ToolStripMenuItem StandortmeldungenDruckenToolStripMenuItem;
        private ToolStripMenuItem MesskanalmeldungenDruckenToolStripMenuItem;
        private ToolStripMenuItem mioMessdatenErzeugenToolStripMenuItem;
        private DataGridViewTextBoxColumn Projekt;
        private DataGridViewTextBoxColumn Standort;
        private DataGridViewTextBoxColumn Seriennummer;
        private DataGridViewTextBoxColumn Modulbezeichnung;
        private DataGridViewTextBoxColumn Zeitstempel;
        private DataGridViewTextBoxColumn Messwert_Kanal_0;
        private DataGridViewTextBoxColumn Messwert_Kanal_1;
        private DataGridViewTextBoxColumn Feldstärke;
        private DataGridViewTextBoxColumn Column_Grenzwerte;
        private DataGridViewTextBoxColumn Column_Startdatum;
        private DataGridViewTextBoxColumn Column_Batterie;
        private DataGridViewTextBoxColumn Column_Übertragungsqualität;
        private DataGridViewTextBoxColumn Column_ModulID;
        private ToolStripTextBox toolStripTextBox_HilfstextLVRIpAdresse;
        private ToolStripTextBox toolStripTextBox_automatischeLVRAuslesungIpAdresse;
        private DataGridViewTextBoxColumn Column_Seriennummer;
        private DataGridViewTextBoxColumn Column_Modulbezeichnung;
        private DataGridViewTextBoxColumn Column_Empfanfsstation;
        private DataGridViewTextBoxColumn Column_Repeater1;
        private DataGridViewTextBoxColumn Column_Repeater2;
        private DataGridViewTextBoxColumn ColumnRepeater3;
        private DataGridViewTextBoxColumn Column_Repeater4;
        private DataGridViewTextBoxColumn Column_Repeater5;
        private DataGridViewTextBoxColumn Column_Repeater6;
        private DataGridViewTextBoxColumn Column_Repeater7;
        private ToolStripComboBox toolStripComboBox_Repeater;
        private ToolStripMenuItem logdatenLöschenToolStripMenuItem;
        /// <summary>
        /// RadioButtons that share a parent container and have AutoCheck on uncheck each other.
        /// Checking this one in code therefore also clears radioButton_open if both sit in the same
        /// container.
        /// </summary>
        public RadioButton radioButton_Close;
        private ToolStripMenuItem receiverüberwachungToolStripMenuItem;
        private ToolStripMenuItem MesskanalUmbenennenToolStripMenuItem;
        private ToolStripMenuItem messkanalanlegenToolStripMenuItem;
        private ToolStripMenuItem erzeugeTestMailsToolStripMenuItem;
        private DataGridViewTextBoxColumn Column_Meldung_Zeitstempel;
        private DataGridViewTextBoxColumn Column_Meldung_Projekt;
        private DataGridViewTextBoxColumn Column_Meldung_Standort;
        private DataGridViewTextBoxColumn Column_Meldung_Modulbezeichnung;
        private DataGridViewTextBoxColumn Column_Meldung_Seriennummer;
        private DataGridViewTextBoxColumn Column_Meldung_Kanal;
        private DataGridViewTextBoxColumn Column_Meldung_Meldung;
        private DataGridViewTextBoxColumn Column_Meldung_Wert;
        private DataGridViewTextBoxColumn Column_Einheit;
        private DataGridViewTextBoxColumn Column_Meldung_GwMin;
        private DataGridViewTextBoxColumn Column_Meldung_GwMax;
        private DataGridViewTextBoxColumn Column_Meldung_Quittiert;
        /// <summary>
        /// Clicks on a button column do not raise a Button Click event. They arrive through the
        /// grid's CellContentClick or CellClick with the row and column index.
        /// </summary>
        private DataGridViewButtonColumn Column_Meldung_Quittieren;
        private DataGridViewTextBoxColumn Column_Meldung_Bemerkung;
        private DataGridViewTextBoxColumn Column_ID;
        /// <summary>
        /// A change in a check box cell stays pending until the grid commits the edit.
        /// CellValueChanged for this column therefore fires only after the commit, not at the click
        /// itself.
        /// </summary>
        private DataGridViewCheckBoxColumn Column_Alarm;
        private ToolStripMenuItem mailboxabfrageToolStripMenuItem;
        private ToolStripMenuItem ZeigeStammdatenToolStripMenuItem;
        private ToolStripComboBox toolStripComboBox_Sprache;
        private ToolStripMenuItem vergleichstabelleToolStripMenuItem;
        private ToolStripMenuItem KontextVergleichstabelleToolStripMenuItem;
        private ToolStripMenuItem TCBProfildefinitionToolStripMenuItem;
        private OpenFileDialog openFileDialog_TCBtemplate;
        private ToolStripMenuItem profiluebertragenToolStripMenuItem;
        private ToolStripMenuItem firmwareTCheckerToolStripMenuItem;
        private OpenFileDialog openFileDialog_TCBFirmware;
        internal ToolStripMenuItem LVRLogdatenEchtzeitabfrageToolStripMenuItem;
        internal ToolStripMenuItem TTRLogdatenEchtzeitabfrageToolStripMenuItem;
        private ToolStripMenuItem vergleichsgrafikVorlageToolStripMenuItem;
        private ToolStripMenuItem vergleichstabelleVorlageToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip_VergleichsVorlage;
        private ToolStripMenuItem toolStripMenuItem_DeleteVorlage;
        private ToolStripMenuItem MesskanalArchivLöschenToolStripMenuItem;
        private ToolStripMenuItem virtuellenKanalEditierenToolStripMenuItem;
        private ToolStripMenuItem StandortArchivlöschenToolStripMenuItem;
        private ToolStripMenuItem virtuelleParameterKopierenToolStripMenuItem;
        private ToolStripMenuItem virtuelleParameterEinfügenToolStripMenuItem;
        private ToolStripTextBox toolStripTextBox_Inbetriebnahmeintervall;
        private ToolStripComboBox toolStripComboBox_Inbetriebnahmeintervall;
        private ToolStripMenuItem alarmmeldungenErzeugenToolStripMenuItem;
        private ToolStripMenuItem berichtToolStripMenuItem;
        private ToolStripMenuItem ModulBerichtToolStripMenuItem;
        private ToolStripMenuItem berichtToolStripMenuItem1;
        private ToolStripMenuItem BerichtToolStripMenuItem3;
        private ToolStripMenuItem anzeigenskalaToolStripMenuItem;
        private ToolStripMenuItem grenzwertskalaToolStripMenuItem;
        private ToolStripMenuItem farbGrenzSchärfeToolStripMenuItem;
        private ToolStripComboBox toolStripComboBox_CarpetSharpen;
        private ToolStripMenuItem standortUmbenennenToolStripMenuItem;
        private ToolStripMenuItem virtuelleParameterToolStripMenuItem;
        private ToolStripMenuItem virtuelleTPexportierenToolStripMenuItem;
        private ToolStripMenuItem virtuelleTPimportierenToolStripMenuItem;
        private Timer timer_Sort_Uebersicht;
        private ToolStripMenuItem firmwareÜbertragenToolStripMenuItem;
        private ToolStripMenuItem grafikspeichernToolStripMenuItem;
        private ToolStripMenuItem grafikSpeichernunterToolStripMenuItem;
        private ToolStripMenuItem meldungenSpeichernToolStripMenuItem;
        internal ToolStripMenuItem carpetPlotToolStripMenuItem;
        private ToolStripMenuItem kalibriedatumToolStripMenuItem;
        private ToolStripComboBox toolStripComboBox_automatischeTTRAuslesungModbusadresse;
        private ToolStripTextBox toolStripTextBox_HilfstextModbusAdresse;
        private ToolStripComboBox toolStripComboBox_automatischeTTRAuslesungBaudrate;
        private ToolStripTextBox toolStripTextBox_HilfstextBaudrate;
        private ToolStripComboBox toolStripComboBox_automatischeTTRAuslesungCOMPort;
        private ToolStripTextBox toolStripTextBox_HilfstextComPort;
        private ToolStripTextBox toolStripTextBox_automatischeTTRAuslesungIpAdresse;
        private ToolStripTextBox toolStripTextBox_HilfstextIpAdresse;
        private ToolStripMenuItem abbrechenToolStripMenuItem;
        private ToolStripMenuItem ZeitplanToolStripMenuItem;
        private ToolStripMenuItem ZeitplanAnlegenToolStripMenuItem;
        private ToolStripMenuItem ProjektZeitplanZuordnenToolStripMenuItem;
        private ToolStripMenuItem StandortZeitplanZuordnenToolStripMenuItem;
        private ToolStripMenuItem ModulZeitplanZuordnenToolStripMenuItem;
        private ToolStripMenuItem MesskanalZeitplanZuordnenToolStripMenuItem;
        private ToolStripMenuItem ZeitplanBearbeitenToolStripMenuItem;
        private ToolStripMenuItem ZeitplanÜbersichtToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItem_Meldungen_Quittieren;
        private ToolStripMenuItem datenbankToolStripMenuItem;
        private ToolStripMenuItem backupAnlegenToolStripMenuItem;
        private ToolStripMenuItem datenbankReduzierenToolStripMenuItem;
        private ToolStripMenuItem projektdatenArchivierenToolStripMenuItem;
        private ToolStripTextBox toolStripTextBox_DeleteOlderData;
        private ToolStripComboBox toolStripComboBox_DeleteOlderData;
        /// <summary>
        /// An internal ComboBox, so other classes in the assembly can fill or read its items.
        /// Changing its items from a worker thread still needs Invoke.
        /// </summary>
        internal ComboBox comboBox_Ports;
        private ToolStripMenuItem ProjektNeuToolStripMenuItem;
        private ToolStripMenuItem ProjektLoeschenToolStripMenuItem;
        private ToolStripMenuItem einlagernToolStripMenuItem;
        private ToolStripMenuItem auslagernToolStripMenuItem;
        private ToolStripMenuItem importierenToolStripMenuItem;
        private ToolStripMenuItem ProjektExportierenMenue;
        private ToolStripMenuItem erstellenDurchAuslesungAusDeltaRechnerToolStripMenuItem;
        private ToolStripMenuItem exportFürDenAlnoNexAnalyzerToolStripMenuItem;
        private ToolStripMenuItem datenbankverzeichnisToolStripMenuItem;
        private ToolStripTextBox toolStripTextBox_Datenbankverzeichnis;
        private ToolStripSplitButton toolStripSplitButton_Aktualisieren;
        private ToolStripMenuItem importStartdatenToolStripMenuItem;
        private ToolStripMenuItem installationToolToolStripMenuItem;
        private ToolStripMenuItem installationToolExportToolStripMenuItem;
        private ToolStripMenuItem etikettenFürAlleStandorteDruckenToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem_SiteInstalllTool;
        private ToolStripMenuItem exportFürInstallationstoolToolStripMenuItem;
        private ToolStripMenuItem etikettenDruckenToolStripMenuItem;
        private ToolStripMenuItem etikettenDirektruckToolStripMenuItem;
        private ToolStripMenuItem etikettenDirektruckToolStripMenuItemProjekt;
        private ToolStripMenuItem etikettDruckenToolStripMenuItem;
        private ToolStripTextBox toolStripTextBox_Funkkanal;
        private ToolStripComboBox toolStripComboBox_Funkkanal;
        private ToolStripMenuItem createStartDatesFileToolStripMenuItem;
        private ToolStripMenuItem testToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusLabel_Timeplan;
        private ToolStripMenuItem toolStripMenuItem_Modul_Batteriewechsel;
        private ToolStripMenuItem toolStripMenuItem_InternalStartDate;
        private ToolStripMenuItem erweiterteÜbersichtDruckenToolStripMenuItem;
        private ToolStripComboBox toolStripComboBox_Boost;
        /// <summary>
        /// Public, so other classes can start or stop it. A WinForms timer ticks through the
        /// message loop of the thread that started it, so starting it on a thread without one gives
        /// no ticks.
        /// </summary>
        public Timer timer_scrollToEnd;
        public CheckBox checkBox_Analyse_Unbekannt;
        private Label label_Baud;
        private ComboBox comboBox_TTR_Baud;
        private Label label_URL;
        /// <summary>
        /// TextChanged fires on every keystroke and on every programmatic change, which is why
        /// prevent_textBox_TTR_URL_TextChanged exists.
        /// </summary>
        private TextBox textBox_TTR_URL;
        private Label label_Analysestandort;
        private TextBox textBox_Analysestandort;
        private ToolStripMenuItem nullwerteLöschenToolStripMenuItem;
        private ToolStripMenuItem ausreißerLöschenToolStripMenuItem;

        /// <summary>
        /// SendMessage is synchronous: it returns only after the target window procedure has
        /// handled the message, so a hung target thread blocks the caller. What the int result
        /// means depends on the message sent.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// Public and static, so it can be called as Form_LogIt.SetThreadExecutionState from
        /// anywhere. It returns the previous state, or 0 on failure. The requirement belongs to the
        /// calling thread and ends when that thread exits. Passing 0x80000001 keeps the system
        /// awake, and passing ES_CONTINUOUS alone releases the request.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetThreadExecutionState")]
        public static extern uint SetThreadExecutionState(uint esFlags);
    }
}
