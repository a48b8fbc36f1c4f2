/*
 * Shows a dialog that gathers the settings for a report on one tree node: the period, the time
 * selection and grid, six daily start times, the channel types or an Excel channel definition,
 * limit violations, the carpet plot and a repeat interval. On OK it asks for a target file or
 * folder and builds a Report from those values; with a repeat choice it then adds itself to the
 * SeriesReports it was given. Once the Load handler clears preventSave, each change handler writes
 * its control's value as a project option. Load reads these options back when the last report was
 * for the same node, or deletes them otherwise. When no SeriesReports is passed, the dialog edits
 * a series report instead, and its buttons only set DialogResult for the caller to read. The Excel
 * channel definition is read from a workbook into ExcelMkList, and a right click on the load
 * button writes a template workbook that lists the project's modules.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Linq;


namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Die Klasse zum erstellen einer Monatsberichtsabfrage
    /// </summary>
    public class Form_Bericht : Form
    {
        /// <summary>
        /// The node the report is for. It may sit at any level of the project tree, and
        /// EnableChannels, the Load handler and the branches in Button_ok_Click all depend on its
        /// type.
        /// </summary>
        private readonly TreeNode m_Node;
        /// <summary>
        /// The level-0 ancestor of m_Node, found in the constructor. Every option of this dialog is
        /// read and written through it.
        /// </summary>
        private readonly Class_Projekt m_Project;
        /// <summary>
        /// Null puts the dialog into edit mode for an existing series report. Otherwise OK builds a
        /// report and, with a repeat choice, adds this form here, and the series button opens the
        /// series editor.
        /// </summary>
        private readonly SeriesReports serienBerichte;
        /// <summary>
        /// Set only in Button_ok_Click, to the chosen file or folder; SavePath returns it.
        /// </summary>
        private string path;
        /// <summary>
        /// Compositions of channels read from an Excel channel definition. Filled by LoadChannelDef
        /// or from the stored serialized form, and passed to every Report built in Button_ok_Click.
        /// </summary>
        public Report.MKList ExcelMkList;
        /// <summary>
        /// Stays true through the constructor and the Load handler, so the change events raised
        /// while defaults and stored values go into the controls do not write them back as options.
        /// In edit mode Load returns before clearing it, so nothing is written at all.
        /// </summary>
        private bool preventSave = true;
        /// <summary>
        /// True while the six slots are filled in order, so UserTime_ValueChanged does not clamp a
        /// slot against the next one, which still holds its old value.
        /// </summary>
        private bool preventClamp;
        /// <summary>
        /// The six daily start-time slots built in the constructor. UserTime_ValueChanged keeps
        /// their order non-decreasing.
        /// </summary>
        private readonly QTimeSpan[] userTime = new QTimeSpan[6];
        /// <summary>
        /// Starts at Cancel. Save, Next, Pprevious and Delete are set by the save, arrow and delete
        /// buttons, and the DialogResult property returns the value.
        /// </summary>
        private DialogResults dialogResult = DialogResults.Cancel;
        /// <summary>
        /// One check box per channel type except UNKNOWN, keyed by type, so EnableChannels can
        /// reach a type's box directly.
        /// </summary>
        public Dictionary<Class_Messkanal.KANALTYP, CheckBox> checkbox = new Dictionary<Class_Messkanal.KANALTYP, CheckBox>();

        private System.ComponentModel.IContainer components;
        private Label label_from;
        private Button button_ok;
        private Button button_cancel;
        private Label label_to;
        private Label label_Zeiten;
        private GroupBox groupBox_Time;
        private Label label_Header;
        private SaveFileDialog saveFileDialog;
        private Label label_Zeitraster;
        private OpenFileDialog openFileDialog_ExcelKanaldefinitionen;
        private GroupBox groupBox_Messkanäle;
        private Button button_LoadChannelDefinition;
        private ToolTip toolTip;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel_Kanaldef;
        private Panel panel_Carpet;
        private GroupBox groupBox_Type;
        private GroupBox groupBox_Repeat;
        /// <summary>
        /// These controls are internal, so other code in the assembly can read and set them as well
        /// as this form.
        /// </summary>
        internal DateTimePicker dateTimePicker_from;
        internal DateTimePicker dateTimePicker_to;
        internal ComboBox comboBox_time;
        internal CheckBox checkBox_Grenzwertverletzung;
        internal ComboBox comboBox_Zeitraster;
        internal CheckBox checkBox_ExcelChannelDef;
        internal CheckBox checkBox_CarpetPlot;
        internal RadioButton radioButton_Jahresbericht;
        internal RadioButton radioButton_Zeitfenster;
        internal RadioButton radioButton_RepaetYearly;
        internal RadioButton radioButton_RepeatNone;
        internal RadioButton radioButton_RepeatMonthly;
        private Button button_SeriesReport;
        private Button button_NextSeries;
        private Button button_PreviousSeries;
        internal RadioButton radioButton_RepeatWeekly;
        private FolderBrowserDialog folderBrowserDialog;

        /// <summary>
        /// Das Ergebnis des Dialoges bei der Bearbeitung eines Serienberichtes
        /// </summary>
        public enum DialogResults
        {
            /// <summary>
            /// Save comes from button_ok and Delete from button_SeriesReport, both only in edit
            /// mode. Next and Pprevious come from the arrow buttons, which only edit mode makes
            /// visible. Cancel is the start value and is set again by button_cancel.
            /// </summary>
            Save,
            Cancel,
            Next,
            Pprevious,
            Delete
        }

        /// <summary>
        /// Der Standardkonstruktor
        /// </summary>
        /// <param Name="Node">Knoten für den der Bericht erstellt werden soll.</param>
        /// <param Name="serienBerichte">wenn null, wird ein Serienbericht bearbeitet</param>
        public Form_Bericht(TreeNode Node, SeriesReports serienBerichte)
            : base()
        {
            // Must run first, because the loop below adds to groupBox_Messkanäle and the later
            // steps use toolTip, the status label and groupBox_Time, all of which are created
            // there.
            InitializeComponent();
            m_Node = Node;
            this.serienBerichte = serienBerichte;
            // Adds one disabled check box per channel type, stacked 23 pixels apart by the enum's
            // numeric value; for a type whose value is 2, the box sits at y = 2 * 23 + 19 = 65.
            // EnableChannels later enables only the types found below the node.
            foreach (Class_Messkanal.KANALTYP typ in Enum.GetValues(typeof(Class_Messkanal.KANALTYP)))
            {
                if (typ == Class_Messkanal.KANALTYP.UNKNOWN)
                    continue;
                var chkbx = new CheckBox()
                {
                    AutoSize = true,
                    Location = new System.Drawing.Point(6, (int)typ * 23 + 19),
                    Name = "CheckBox_Messkanaltyp" + typ.ToString(),
                    Text = Class_Messkanal.KanalTypToString(typ),
                    Enabled = false
                };
                // The box is added to the group box under the name built above, which
                // EnabledChannels and CheckBox_ExcelChannelDef_CheckedChanged use to look it up
                // again.
                groupBox_Messkanäle.Controls.Add(chkbx);
                checkbox.Add(typ, chkbx);
            }

            // Climbs to the level-0 node and casts it. The root of any node passed in must be a
            // Class_Projekt, or the cast throws.
            TreeNode n = m_Node;
            while (n.Level > 0)
                n = n.Parent;
            m_Project = (Class_Projekt)n;
            // ExcelMkList exists from the start, so CheckBox_ExcelChannelDef_CheckedChanged can
            // test its Count before any workbook is loaded.
            ExcelMkList = new Report.MKList(m_Project, "");
            // The tooltip gets the extra text only when the dialog is opened on the project node
            // itself.
            toolTip.SetToolTip(button_LoadChannelDefinition, language.MonthReport_LoadChannelDefinition + (m_Node is Class_Projekt ? language.MonthReport_SavePreChannelDefinition : ""));

            // Shows the file name of the last used channel-definition workbook in the status
            // label, cut at its first dot. A stored path ending in Kanaele.v2.xls appends "
            // Kanaele", and a name without a dot adds nothing.
            string s = DB.DbGetOption(m_Project, "MonthReportExcelPath");
            if (s != "")
            {
                string cap = Path.GetFileName(s);
                if (cap.Contains("."))
                    toolStripStatusLabel_Kanaldef.Text += " " + cap.Substring(0, cap.IndexOf('.'));
            }

            // Builds the six slots 26 pixels apart in groupBox_Time, with starting intervals 0,
            // 16, 32, 48, 64 and 80, already in the order the clamp keeps. Each name ends in "_T"
            // and the slot number, which is the pattern the two handlers parse from their sender's
            // name.
            for (int i = 0; i < 6; i++)
            {
                userTime[i] = new QTimeSpan(groupBox_Time, 6, (19 + i * 26), "userTime_T" + i.ToString(), true);
                userTime[i].QTimeIntervall = i * 16;
                userTime[i].ValueChanged += UserTime_ValueChanged;
                userTime[i].CheckedChanged += UserTime_CheckedChanged;
            }

            // Edit mode: OK becomes Save, the series button becomes Delete, and the previous and
            // next buttons appear.
            if (serienBerichte == null)
            {
                button_ok.Text = language.Save;
                button_SeriesReport.Text = language.Loeschen;
                button_PreviousSeries.Visible = button_NextSeries.Visible = true;
            }
        }

        /// <summary>
        /// Stores a slot's state when its check box changes. The value packs the interval and the
        /// checked flag into one number: interval 32 checked gives 32 + 0x80 = 160, and unchecked
        /// gives 32. Load decodes it with % 0x80 and &amp; 0x80, which holds only while the
        /// interval stays below 0x80.
        /// </summary>
        void UserTime_CheckedChanged(object sender, EventArgs e)
        {
            if (!(sender is CheckBox)) return;
            CheckBox box = (CheckBox)sender;
            if (box == null) return;
            if (!box.Name.Contains("_T")) return;
            int nr;
            // The slot number is the text after the last "_T" in the sender's name; a name that
            // does not parse is ignored.
            if (!int.TryParse(box.Name.Substring(box.Name.LastIndexOf("_T") + 2), out nr)) return;
            if (!preventSave)
                DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_userTime_T" + nr.ToString(), ((userTime[nr].QTimeIntervall) + (userTime[nr].Checked ? 0x80 : 0)).ToString());
        }

        /// <summary>
        /// Runs when a slot's number box changes. It clamps the slot into order and stores it in
        /// the same packed form as UserTime_CheckedChanged.
        /// </summary>
        void UserTime_ValueChanged(object sender, EventArgs e)
        {
            if (!(sender is NumericUpDown)) return;
            NumericUpDown box = (NumericUpDown)sender;
            if (box == null) return;
            if (!box.Name.Contains("_T")) return;
            int nr;
            if (!int.TryParse(box.Name.Substring(box.Name.LastIndexOf("_T") + 2), out nr)) return;
            // Keeps the six start times in non-decreasing order by clamping a changed slot between
            // its neighbours. For example, if T0 is 16 and T1 is set to 10, T1 is raised to 16; if
            // T2 is 32 and T1 is set to 40, T1 is lowered to 32. While UserTimeList or Load fills
            // the slots in order, the next slot is not yet set and does not bound this one.
            if (nr > 0)
                if (userTime[nr - 1].QTimeIntervall > userTime[nr].QTimeIntervall)
                    userTime[nr].QTimeIntervall = userTime[nr - 1].QTimeIntervall;
            if (nr < 5 && !preventClamp)
                if (userTime[nr + 1].QTimeIntervall < userTime[nr].QTimeIntervall)
                    userTime[nr].QTimeIntervall = userTime[nr + 1].QTimeIntervall;

            if (!preventSave)
                DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_userTime_T" + nr.ToString(), ((userTime[nr].QTimeIntervall) + (userTime[nr].Checked ? 0x80 : 0)).ToString());
        }

        /// <summary>
        /// Der TreeNode für den der Bericht erstellt wird
        /// </summary>
        public TreeNode ReportNode { get { return m_Node; } }
        /// <summary>
        /// Das Ergebnis des Dialoges
        /// </summary>
        public DialogResults DialogResult { get { return dialogResult; } }
        /// <summary>
        /// Das Dateiverzeichnis in dem die Berichte gespeichert werden.
        /// </summary>
        public String SavePath { get { return path; } }

        /// <summary>
        /// Die Liste wepche Messkanäle im Bericht enthalten sind.
        /// </summary>
        internal List<Class_Messkanal.KANALTYP> EnabledChannels
        {
            get
            {
                // Returns the checked channel types in enum order, found by the box names given in
                // the constructor. A disabled or hidden box still counts if it is checked.
                List<Class_Messkanal.KANALTYP> chs = new List<Class_Messkanal.KANALTYP>();
                foreach (Class_Messkanal.KANALTYP typ in Enum.GetValues(typeof(Class_Messkanal.KANALTYP)))
                    if ((typ != Class_Messkanal.KANALTYP.UNKNOWN) && ((CheckBox)groupBox_Messkanäle.Controls["CheckBox_Messkanaltyp" + typ.ToString()]).Checked)
                        chs.Add(typ);
                return chs;
            }
            set
            {
                // Checks exactly the types in value and unchecks the rest. UNKNOWN is skipped, and
                // Enabled is left as it is.
                foreach (Class_Messkanal.KANALTYP typ in Enum.GetValues(typeof(Class_Messkanal.KANALTYP)))
                    if (typ != Class_Messkanal.KANALTYP.UNKNOWN)
                        ((CheckBox)groupBox_Messkanäle.Controls["CheckBox_Messkanaltyp" + typ.ToString()]).Checked = value.Contains(typ);
            }
        }
        /// <summary>
        /// Die Liste der Anfangszeiten der Zeitfenster auf Tagesbasis
        /// </summary>

        public List<TimeSpan> UserTimeList
        {
            get {
                // Lists the intervals of the checked slots only, in slot order, so the clamp makes
                // the list non-decreasing; with no slot checked, the list is empty.
                List<TimeSpan> userTimeList = new List<TimeSpan>();
                foreach (QTimeSpan ts in userTime)
                    if (ts.Checked)
                        userTimeList.Add(ts.TimeSpanIntervall);
                return userTimeList;
            }
            set
            {
                // The time-selection index is read before the slots are filled and written back
                // afterwards, so filling them leaves that selection as it was.
                int timeframe = comboBox_time.SelectedIndex;
                preventClamp = true;
                // The first value.Count slots are checked and set in order, and values past the
                // sixth are ignored. With two values, slots 0 and 1 take them and slots 2 to 5 are
                // unchecked.
                for (int i = 0; i < userTime.Length; i++)
                {
                    if (value.Count > i)
                    {
                        userTime[i].Checked = true;
                        userTime[i].TimeSpanIntervall = value[i];
                    }
                    else
                    {
                        userTime[i].Checked = false;
                        // Unused slots stay in the order the clamp expects.
                        userTime[i].QTimeIntervall = Math.Max(userTime[i].QTimeIntervall, i > 0 ? userTime[i - 1].QTimeIntervall : 0);
                    }
                }
                // Clamping against the next slot applies again from here on.
                preventClamp = false;

                comboBox_time.SelectedIndex = timeframe;
            }
        }

        /// <summary>
        /// Runs once when the form loads. It sets the header; outside edit mode it also sets
        /// default dates and selections, then either restores the options stored for this node or
        /// deletes those left by another node, and finally lets the handlers store changes.
        /// </summary>
        private void Form_Monatsbericht_Load(object sender, EventArgs e)
        {
            label_Header.Text += " " + m_Node.FullPath;
            // Edit mode stops here: the controls keep what the caller set, preventSave stays true,
            // and the annual-only rule below is not applied.
            if (serienBerichte == null)
                return;

            // From is moved to its minimum first, so setting To to the previous month's end cannot
            // fall before it and make DateTimePicker_to_ValueChanged move From. On any day of
            // month M, these steps give To the last second of month M-1, both MaxDates the last
            // second of M, and From the first day of M-1.
            dateTimePicker_from.Value = dateTimePicker_from.MinDate;
            dateTimePicker_to.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0).AddSeconds(-1);
            dateTimePicker_from.MaxDate = dateTimePicker_to.MaxDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddSeconds(-1);
            dateTimePicker_from.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0).AddMonths(-1);
            // Index 0 enables the slot group through its change handler, which also sets the grid
            // to its first entry if none is chosen.
            comboBox_time.SelectedIndex = 0;
            // Enables and checks the box of each channel type found below the node.
            EnableChannels(m_Node);

            // Stored settings are reused only when the last report was made for this very node,
            // compared by full tree path.
            if (DB.DbGetOption(m_Project, "LastMonthReport_Node") == m_Node.FullPath)
            {
                // Dates are stored with the default ToString format and parsed back with TryParse,
                // so a value that no longer parses is skipped and the default stays.
                string s = DB.DbGetOption(m_Project, "LastMonthReport_dateTimePicker_from");
                DateTime dt;
                if ((s != "") && DateTime.TryParse(s, out dt))
                    dateTimePicker_from.Value = dt;
                s = DB.DbGetOption(m_Project, "LastMonthReport_dateTimePicker_to");
                // A stored To is used only if it ends at 23:59:59, the end-of-day time the code
                // itself sets.
                if (s.EndsWith("23:59:59") && DateTime.TryParse(s, out dt))
                    dateTimePicker_to.Value = dt;
                s = DB.DbGetOption(m_Project, "LastMonthReport_comboBox_time");
                int i;
                if ((s != "") && int.TryParse(s, out i))
                    comboBox_time.SelectedIndex = i;
                s = DB.DbGetOption(m_Project, "LastMonthReport_comboBox_Zeitraster");
                if ((s != "") && int.TryParse(s, out i))
                    comboBox_Zeitraster.SelectedIndex = i;
                s = DB.DbGetOption(m_Project, "LastMonthReport_checkBox_ExcelChannelDef");
                bool b;
                if ((s != "") && bool.TryParse(s, out b))
                    checkBox_ExcelChannelDef.Checked = b;
                // Slots are restored in order with the clamp against the next slot switched off. A
                // stored 160, for example, gives interval 32 and checked.
                preventClamp = true;
                for (int t = 0; t < 6; t++)
                {
                    s = DB.DbGetOption(m_Project, "LastMonthReport_userTime_T" + t.ToString());
                    if ((s != "") && int.TryParse(s, out i))
                    {
                        userTime[t].QTimeIntervall = i % 0x80;
                        userTime[t].Checked = (i & 0x80) != 0;
                    }
                }
                preventClamp = false;
                // The stored value is the name of the checked report-type radio button; a name not
                // found in groupBox_Type leaves the current choice.
                s = DB.DbGetOption(m_Project, "LastMonthReport_radioButton_Monatsbereich");
                if (groupBox_Type.Controls[s] != null)
                {
                    RadioButton rb = groupBox_Type.Controls[s] as RadioButton;
                    if (rb != null)
                        rb.Checked = true;
                }
                s = DB.DbGetOption(m_Project, "LastMonthReport_checkBox_Grenzwertverletzung");
                if ((s != "") && bool.TryParse(s, out b))
                    checkBox_Grenzwertverletzung.Checked = b;
                s = DB.DbGetOption(m_Project, "LastMonthReport_checkBox_CarpetPlot");
                if ((s != "") && bool.TryParse(s, out b))
                    checkBox_CarpetPlot.Checked = b;
            }
            else
            {
                // Another node's settings are dropped and this node becomes the remembered one.
                // The workbook path, the stored channel definition and the last folder are
                // project-wide and are kept.
                DB.DbDeleteOption(m_Project, "LastMonthReport_dateTimePicker_from");
                DB.DbDeleteOption(m_Project, "LastMonthReport_dateTimePicker_to");
                DB.DbDeleteOption(m_Project, "LastMonthReport_comboBox_time");
                DB.DbDeleteOption(m_Project, "LastMonthReport_comboBox_Zeitraster");
                DB.DbDeleteOption(m_Project, "LastMonthReport_checkBox_ExcelChannelDef");
                DB.DbDeleteOption(m_Project, "LastMonthReport_checkBox_Grenzwertverletzung");
                DB.DbDeleteOption(m_Project, "LastMonthReport_checkBox_CarpetPlot");
                for (int t = 0; t < 6; t++)
                    DB.DbDeleteOption(m_Project, "LastMonthReport_userTime_T" + t.ToString());
                DB.DbDeleteOption(m_Project, "LastMonthReport_radioButton_Monatsbereich");
                DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_Node", m_Node.FullPath);
            }
            // From here on, every change handler writes its control's value back.
            preventSave = false;

            // Without Excel only the annual report is possible, because the time-frame report is
            // written as an Excel file. Report writes the time-frame report only for a project or
            // a site.
            if (!Global.IsExcelInstalled() || m_Node is Class_Modul || m_Node is Class_Messkanal)
            {
                // Checking the annual button here runs its handler, which stores the choice and
                // sets the period to the last year.
                radioButton_Zeitfenster.Enabled = false;
                radioButton_Jahresbericht.Checked = true;
            }
        }

        /// <summary>
        /// Eine statische Prozedur die den Dialog lädt und zeigt.
        /// </summary>
        /// <param Name="owner">Das Objekt der Mainform</param>
        /// <param Name="node">Der TreeNode für den der Bericht erstellt werden soll.</param>
        /// <param Name="serienBerichte">wenn null, wird ein Serienbericht bearbeitet</param>
        public static void Show(Form_LogIt owner, TreeNode node, SeriesReports serienBerichte)
        {
            // Shows the dialog modelessly with the main form as owner and returns at once; the
            // report is built later in Button_ok_Click.
            Form_Bericht form = new Form_Bericht(node, serienBerichte);
            form.Show(owner);
        }

        /// <summary>
        /// Walks the subtree of node. A channel enables and checks the box of its own type, and any
        /// other node recurses into its children. A node with no channels below it leaves all boxes
        /// as they are.
        /// </summary>
        private void EnableChannels(TreeNode node)
        {
            if (node is Class_Messkanal)
            {
                checkbox[((Class_Messkanal)node).Kanaltyp].Enabled = true;
                checkbox[((Class_Messkanal)node).Kanaltyp].Checked = true;
            }
            else foreach (TreeNode n in node.Nodes)
                    EnableChannels(n);
        }

        /// <summary>
        /// Wird aufgerufen wenn dateTimePicker_from verändert wird.
        /// Liegt dateTimePicker_to davor, wird er auf das Ende
        /// des Tages von dateTimePicker_from gesetzt.
        /// </summary>
        private void DateTimePicker_from_ValueChanged(object sender, EventArgs e)
        {
            // Setting To here raises DateTimePicker_to_ValueChanged, which finds From no later
            // than To and changes nothing more. For example, setting From to day 10 at 08:00 while
            // To is day 1 moves To to day 10 at 23:59:59.
            if (dateTimePicker_from.Value > dateTimePicker_to.Value)
                dateTimePicker_to.Value = dateTimePicker_from.Value.Date.AddDays(1).AddSeconds(-1);
            if (!preventSave)
                DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_dateTimePicker_from", dateTimePicker_from.Value.ToString());
        }

        //Wird aufgerufen wenn dateTimePicker_to verändert wird.
        //Liegt dateTimePicker_from danach, wird er auf den
        //Monatsersten von dateTimePicker_to gesetzt.
        private void DateTimePicker_to_ValueChanged(object sender, EventArgs e)
        {
            // For example, setting To to day 5 of a month while From is day 20 moves From to day 1
            // of that month at 00:00. From's handler then finds the order kept and only stores the
            // value.
            if (dateTimePicker_from.Value > dateTimePicker_to.Value)
                dateTimePicker_from.Value = new DateTime(dateTimePicker_to.Value.Year, dateTimePicker_to.Value.Month, 1);
            if (!preventSave)
                DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_dateTimePicker_to", dateTimePicker_to.Value.ToString());
        }

        /// <summary>
        /// True for index 0, the only choice under which groupBox_Time is enabled.
        /// </summary>
        private bool Benutzerzeiten { get { return (comboBox_time.SelectedIndex == 0); } }
        private void ComboBox_time_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!preventSave)
                DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_comboBox_time", comboBox_time.SelectedIndex.ToString());
            groupBox_Time.Enabled = Benutzerzeiten;
            // These indexes are compared with Report.TimeSelect here and cast to it in
            // Button_ok_Click, so the item order must match that enum. The grid is offered only
            // for the hourly and half-hourly choices.
            label_Zeitraster.Enabled = comboBox_Zeitraster.Enabled = (comboBox_time.SelectedIndex == (int)Report.TimeSelect.Stündlich) || (comboBox_time.SelectedIndex == (int)Report.TimeSelect.Alle_30_Minuten);
            // The report indexes its interval tables with the grid even where the grid is off.
            if (comboBox_Zeitraster.SelectedIndex < 0)
                comboBox_Zeitraster.SelectedIndex = 0;
            // The carpet plot is offered only for the hourly choice and is unchecked otherwise.
            // The Excel channel definition follows the grid, and unchecking it runs its own
            // handler.
            checkBox_CarpetPlot.Enabled = (comboBox_time.SelectedIndex == (int)Report.TimeSelect.Stündlich);
            if (!checkBox_CarpetPlot.Enabled)
                checkBox_CarpetPlot.Checked = false;
            checkBox_ExcelChannelDef.Enabled = comboBox_Zeitraster.Enabled;
            if (!checkBox_ExcelChannelDef.Enabled)
                checkBox_ExcelChannelDef.Checked = false;
        }

        /// <summary>
        /// TimeFrame when the time-frame radio button is checked, Annual otherwise.
        /// </summary>
        private Report.ReportType ReportType { get {
                return ((radioButton_Zeitfenster.Checked) ? Report.ReportType.TimeFrame : Report.ReportType.Annual); } }
        /// <summary>
        /// In edit mode the click only records Save. When the form is shown modally, the button's
        /// designer DialogResult of OK then closes it, and the caller reads the values from the
        /// form.
        /// </summary>
        private void Button_ok_Click(object sender, EventArgs e)
        {
            if (serienBerichte == null)
            {
                dialogResult = DialogResults.Save;
                return;
            }

            // OK stays disabled and the wait cursor stays on while a dialog and the report run.
            // The finally block restores both, also when a file or folder dialog is cancelled and
            // the method returns early.
            button_ok.Enabled = false;
            Global.WaitCursor = true;

            try
            {
                // The last chosen folder seeds both the folder browser and the file dialogs.
                string selPath = DB.DbGetOption(m_Project, "LastMonthReport_folderBrowserDialog_SelectedPath");
                if (selPath != string.Empty)
                {
                    folderBrowserDialog.Description = this.Text;
                    folderBrowserDialog.SelectedPath = selPath;
                    saveFileDialog.InitialDirectory = selPath;
                }
                // Any repeat choice other than none makes the report a series.
                bool serie = !radioButton_RepeatNone.Checked;
                // Annual report: a new save dialog asks for a PDF file. The Report is built from
                // the dialog values with the times converted to UTC; all four branches pass the
                // same arguments and differ only in the path.
                if (radioButton_Jahresbericht.Checked)
                {
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog()
                    {
                        DefaultExt = "pdf",
                        Filter = "PDF|*.pdf",
                        InitialDirectory = selPath
                    };
                    if (saveFileDialog1.ShowDialog(button_ok) == System.Windows.Forms.DialogResult.Cancel)
                        return;
                    // The folder of the chosen file becomes the remembered folder for the next
                    // run.
                    DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_folderBrowserDialog_SelectedPath", Path.GetDirectoryName(saveFileDialog1.FileName));
                    path = saveFileDialog1.FileName;
                    object t = new Report(m_Node, path, ReportType, EnabledChannels, serie,
                            dateTimePicker_from.Value.ToUniversalTime(), dateTimePicker_to.Value.ToUniversalTime(),
                            (Report.TimeSelect)comboBox_time.SelectedIndex, (Report.TimeFrame)comboBox_Zeitraster.SelectedIndex, UserTimeList,
                            checkBox_ExcelChannelDef.Checked, ExcelMkList, checkBox_Grenzwertverletzung.Checked, checkBox_CarpetPlot.Checked);
                }
                else if (m_Node is Class_Projekt)
                {
                    if (folderBrowserDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
                        return;
                    DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_folderBrowserDialog_SelectedPath", folderBrowserDialog.SelectedPath);
                    button_ok.Enabled = false;
                    path = folderBrowserDialog.SelectedPath;
                    object t = new Report(m_Node, path, ReportType, EnabledChannels, serie,
                            dateTimePicker_from.Value.ToUniversalTime(), dateTimePicker_to.Value.ToUniversalTime(),
                            (Report.TimeSelect)comboBox_time.SelectedIndex, (Report.TimeFrame)comboBox_Zeitraster.SelectedIndex, UserTimeList,
                            checkBox_ExcelChannelDef.Checked, ExcelMkList, checkBox_Grenzwertverletzung.Checked, checkBox_CarpetPlot.Checked);
                }
                else if (m_Node is Class_Standort)
                {
                    if (checkBox_ExcelChannelDef.Checked)
                    {
                        if (folderBrowserDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
                            return;
                        DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_folderBrowserDialog_SelectedPath", folderBrowserDialog.SelectedPath);
                        button_ok.Enabled = false;
                        path = folderBrowserDialog.SelectedPath;
                        object t = new Report(m_Node, path, ReportType, EnabledChannels, serie,
                                dateTimePicker_from.Value.ToUniversalTime(), dateTimePicker_to.Value.ToUniversalTime(),
                                (Report.TimeSelect)comboBox_time.SelectedIndex, (Report.TimeFrame)comboBox_Zeitraster.SelectedIndex, UserTimeList,
                                checkBox_ExcelChannelDef.Checked, ExcelMkList, checkBox_Grenzwertverletzung.Checked, checkBox_CarpetPlot.Checked);
                    }
                    else
                    {
                        if (saveFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
                            return;
                        DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_folderBrowserDialog_SelectedPath", Path.GetDirectoryName(saveFileDialog.FileName));
                        button_ok.Enabled = false;
                        path = saveFileDialog.FileName;
                        object t = new Report(m_Node, path, ReportType, EnabledChannels, serie,
                                dateTimePicker_from.Value.ToUniversalTime(), dateTimePicker_to.Value.ToUniversalTime(),
                                (Report.TimeSelect)comboBox_time.SelectedIndex, (Report.TimeFrame)comboBox_Zeitraster.SelectedIndex, UserTimeList,
                                checkBox_ExcelChannelDef.Checked, ExcelMkList, checkBox_Grenzwertverletzung.Checked, checkBox_CarpetPlot.Checked);
                    }
                }
            }
            finally
            {
                button_ok.Enabled = true;
                Global.WaitCursor = false;
            }
            // Reached only if no file or folder dialog was cancelled. With a repeat choice, the
            // form itself is added to the series.
            if (!radioButton_RepeatNone.Checked)
                serienBerichte.Add(this);
            Close();
        }


        //Wird aufgerufen wenn der Dialog abgebrochen wird.
        //Laufende Berichte werden abgebrochen und der Dialog geschlossen.
        private void Button_cancel_Click(object sender, EventArgs e)
        {
            dialogResult = DialogResults.Cancel;
            Report.Cancel();
            Close();
        }

        /// <summary>
        /// Rebuilds ExcelMkList from the first worksheet of the given workbook, where row 1 is a
        /// header. If the first header cell is not "Standort", column 1 holds a designation and
        /// each four-column group (site, serial, module, channels) starts at column 2, as in the
        /// template; otherwise the groups start at column 1 and the designation stays empty. With a
        /// designation column, group 1 reads its site from column 6, its serial from column 7 and
        /// its channels from column 9.
        /// </summary>
        void LoadChannelDef(string FileName)
        {
            bool MKBKexists = File.Exists(FileName);
            List<string> usedAlias = new List<string>();
            string Err = "";
            // The list is cleared first, so a missing file leaves it empty.
            ExcelMkList.Clear();
            Microsoft.Office.Interop.Excel.Application excelapp = null;
            Microsoft.Office.Interop.Excel.Workbook excelworkbook = null;
            Microsoft.Office.Interop.Excel.Worksheet excelworksheet = null;

            try
            {
                if (MKBKexists)
                {
                    excelapp = new Microsoft.Office.Interop.Excel.ApplicationClass();

                    excelworkbook = excelapp.Workbooks.Open(FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                       Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);


                    excelworksheet = (Microsoft.Office.Interop.Excel.Worksheet)excelworkbook.Worksheets.get_Item(1);
                    Microsoft.Office.Interop.Excel.Range CellRange = excelworksheet.UsedRange;
                    bool ohneBeznung = ((Microsoft.Office.Interop.Excel.Range)CellRange.Cells[1, 1]).Value2.ToString() != "Standort";
                    // Data starts in row 2; a row with an empty first cell is skipped.
                    for (int r = 2; r <= CellRange.Rows.Count; r++)
                        if (((Microsoft.Office.Interop.Excel.Range)CellRange.Cells[r, 1]).Value2 != null)
                        {
                            Report.MkComposition mkc = new Report.MkComposition()
                            {
                                Bezeichnung = ((ohneBeznung) ? ((Microsoft.Office.Interop.Excel.Range)CellRange.Cells[r, 1]).Value2.ToString() : "")
                            };
                            // Walks the four-column groups while a group's channel cell lies
                            // inside the used range; an empty channel cell skips the group.
                            for (int c = 0; ((c * 4 + (ohneBeznung ? 5 : 4)) <= excelworksheet.UsedRange.Columns.Count); c++)
                            {
                                var cv = ((Microsoft.Office.Interop.Excel.Range)CellRange.Cells[r, c * 4 + (ohneBeznung ? 5 : 4)]).Value2;
                                if (cv == null) continue;
                                string cell = cv.ToString();
                                if ((cell == null) || (cell == "")) continue;

                                Class_Standort standort = null;
                                string s = ((Microsoft.Office.Interop.Excel.Range)CellRange.Cells[r, c * 4 + (ohneBeznung ? 2 : 1)]).Value2.ToString();
                                // The site is looked up by key among the project's child nodes. If
                                // it is missing, the group is skipped and a message is collected.
                                if ((s == "") || (!m_Project.Nodes.ContainsKey(s)) || ((standort = (Class_Standort)m_Project.Nodes[s]) == null))
                                {
                                    Global.Debug(language.MonthReport_ExcelDef + " " + language.Standort + m_Project.Bezeichnung + "/"
                                        + ((Microsoft.Office.Interop.Excel.Range)CellRange.Cells[r, c * 4 + (ohneBeznung ? 2 : 1)]).Value2.ToString()
                                        + " " + language.MonthReport_ExcelDefNotFound);
                                    Err += language.Standort + " " + m_Project.Bezeichnung + "/"
                                        + ((Microsoft.Office.Interop.Excel.Range)CellRange.Cells[r, c * 4 + (ohneBeznung ? 2 : 1)]).Value2.ToString()
                                        + " " + language.MonthReport_ExcelDefNotFound + Environment.NewLine;
                                    continue;
                                }

                                // The module is found by the serial as the cell displays it. The
                                // template formats that column as text, so the serial keeps its
                                // written form.
                                Class_Modul modul = standort.GetModule(Class_Modul.StringToSeriennummer(((Microsoft.Office.Interop.Excel.Range)CellRange.Cells[r, c * 4 + (ohneBeznung ? 3 : 2)]).Text.ToString()));
                                if (modul == null)
                                {
                                    Global.Debug(language.MonthReport_ExcelDef + " " + language.MonthReport_ExcelDefSerialNotFound.Replace("<seriennummer>", ((Microsoft.Office.Interop.Excel.Range)CellRange.Cells[r, c * 4 + (ohneBeznung ? 3 : 2)]).Value2.ToString()).Replace("<standort>", standort.FullSlashName));
                                    Err += language.MonthReport_ExcelDefSerialNotFound.Replace("<seriennummer>", ((Microsoft.Office.Interop.Excel.Range)CellRange.Cells[r, c * 4 + (ohneBeznung ? 3 : 2)]).Value2.ToString()).Replace("<standort>", standort.FullSlashName) + Environment.NewLine;
                                    continue;
                                }

                                // Channels are separated by ';' and trimmed, and a leading '*'
                                // marks the master: "*T1; T2" yields T1 as master and T2 as plain.
                                // An unknown channel name is reported and skipped, while the rest
                                // of the cell still counts.
                                foreach(string chn in cell.Split(';'))
                                {
                                    string cn = chn.Trim();
                                    if (cn == "") continue;
                                    bool master = cn.StartsWith("*");
                                    if (master)
                                        cn = cn.Substring(1).Trim();
                                        

                                    Class_Messkanal mk = modul.GetMesskanal(cn);
                                    if (mk == null)
                                    {
                                        Global.Debug(language.MonthReport_ExcelDef + " " + language.MonthReport_ExcelDefChannelNotFound.Replace("<channel>", cn).Replace("<modul>", modul.FullSlashName));
                                        Err += language.MonthReport_ExcelDefChannelNotFound.Replace("<channel>", cn).Replace("<modul>", modul.FullSlashName) + Environment.NewLine;
                                        continue;
                                    }
                                    Report.MkMaster mkm = new Report.MkMaster()
                                    {
                                        messkanal = mk,
                                        master = master
                                    };

                                    mkc.mkmList.Add(mkm);
                                    if (!usedAlias.Contains(cn)) usedAlias.Add(cn);
                                }
                            }

                            // A row enters the list only if at least one of its channels was
                            // found.
                            if (mkc.mkmList.Count > 0)
                                ExcelMkList.Add(mkc);
                        }
                    // All collected problems are shown in one message, separated by blank lines.
                    if (Err != "")
                        MessageBox.Show(Err.Replace(Environment.NewLine, Environment.NewLine + Environment.NewLine).TrimEnd(new char[] { '\r', '\n' }),
                                        language.MonthReport_ExcelDef, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                // Any exception stops reading; the entries added so far stay in the list.
                Global.Debug(ex);
                MessageBox.Show(ex.Message, language.Class_Standort_TCP_load_failed, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                // Closes the workbook without saving and without prompts, quits Excel and releases
                // the COM objects, whether reading succeeded or not.
                if (excelapp != null) excelapp.DisplayAlerts = false;
                if (excelworkbook != null) excelworkbook.Close(false, Type.Missing, Type.Missing);
                if (excelapp != null) excelapp.Quit();
                Global.ReleaseObject(excelworksheet);
                Global.ReleaseObject(excelworkbook);
                Global.ReleaseObject(excelapp);
            }
        }

        private void Button_LoadChannelDefinition_Click(object sender, EventArgs e)
        {
            // Preselects the last workbook, then stores the new choice, loads it, and stores the
            // result in serialized form as MonthReportChannelDefinition, which
            // CheckBox_ExcelChannelDef_CheckedChanged reads back.
            string s = DB.DbGetOption(m_Project, "MonthReportExcelPath");
            if (s != "")
                openFileDialog_ExcelKanaldefinitionen.FileName = s;
            if (openFileDialog_ExcelKanaldefinitionen.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return;
            // The path is stored before loading, so it is kept even if the workbook cannot be
            // read.
            DB.DbSetOption(m_Project.Bezeichnung, "MonthReportExcelPath", openFileDialog_ExcelKanaldefinitionen.FileName);

            string cap = Path.GetFileName(openFileDialog_ExcelKanaldefinitionen.FileName);
            // Keeps the label text up to and including the first ':' and appends the file name cut
            // at its first dot, so "Label: old" and neu.xls give "Label:neu". Without a ':', only
            // the name remains.
            if (cap.Contains("."))
                toolStripStatusLabel_Kanaldef.Text = toolStripStatusLabel_Kanaldef.Text.Substring(0, toolStripStatusLabel_Kanaldef.Text.IndexOf(':') + 1) + cap.Substring(0, cap.IndexOf('.'));

            LoadChannelDef(openFileDialog_ExcelKanaldefinitionen.FileName);
            DB.DbSetOption(m_Project.Bezeichnung, "MonthReportChannelDefinition", ExcelMkList.ToSSV());
        }

        private void Button_LoadChannelDefinition_MouseUp(object sender, MouseEventArgs e)
        {
            // A right click writes a template workbook for the channel definition instead of
            // loading one.
            if (e.Button == MouseButtons.Right)
            {
                Microsoft.Office.Interop.Excel.Workbook excelworkbook = null;
                Microsoft.Office.Interop.Excel.Worksheet excelworksheet = null;

                SaveFileDialog saveFileDialog1 = new SaveFileDialog();

                string s = DB.DbGetOption(m_Project, "MonthReportExcelPath");
                if (s != "")
                    saveFileDialog1.InitialDirectory = Path.GetDirectoryName(s);
                saveFileDialog1.Filter = "Excel|*.xls"; //excel
                saveFileDialog1.DefaultExt = ".xls";
                saveFileDialog1.Title = language.VorlageSpeichern;

                if (saveFileDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
                    return;

                // The template's path becomes the stored workbook path, so the next load
                // preselects it.
                DB.DbSetOption(m_Project.Bezeichnung, "MonthReportExcelPath", saveFileDialog1.FileName);
                Microsoft.Office.Interop.Excel.Application excelapp = new Microsoft.Office.Interop.Excel.ApplicationClass
                {
                    SheetsInNewWorkbook = 1
                };
                excelworkbook = excelapp.Workbooks.Add(Type.Missing);
                excelworksheet = (Microsoft.Office.Interop.Excel.Worksheet)excelworkbook.Worksheets.get_Item(1);
                excelworksheet.get_Range(excelworksheet.Cells[1, 1], excelworksheet.Cells[1, 1]).EntireRow.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                excelworksheet.get_Range(excelworksheet.Cells[1, 1], excelworksheet.Cells[1, 1]).EntireRow.Font.Bold = true;
                excelworksheet.Cells[1, 1] = language.Bezeichnung;
                excelworksheet.get_Range(excelworksheet.Cells[1, 1], excelworksheet.Cells[1, 1]).EntireColumn.ColumnWidth = 30;
                // Header row: column 1 holds the designation, followed by three groups of four
                // columns (site, serial, module, channels) at columns 2 to 5, 6 to 9 and 10 to 13,
                // matching the layout LoadChannelDef reads. The widths per group are 30, 17, 40
                // and 60, and each serial column is formatted as text.
                for (int i = 0; i < 12; i += 4)
                {
                    excelworksheet.Cells[1, i + 2] = language.Standort;
                    excelworksheet.Cells[1, i + 3] = language.Form_LogIt_Seriennummer;
                    excelworksheet.Cells[1, i + 4] = language.Form_LogIt_Modulbezeichnung;
                    excelworksheet.Cells[1, i + 5] = language.Messkanäle;
                    for (int j = 0; j < 4; j++)
                    {
                        excelworksheet.get_Range(excelworksheet.Cells[1, j + i + 2], excelworksheet.Cells[1, j + i + 2]).EntireColumn.ColumnWidth = new int[] { 30, 17, 40, 60 }[j];
                    }
                    excelworksheet.get_Range(excelworksheet.Cells[1, i + 3], excelworksheet.Cells[1, i + 3]).EntireColumn.NumberFormat = "@";
                }

                try
                {
                    int r = 2;
                    List<string> usedAlias = new List<string>();
                    // Writes the module rows from row 2 on, all in the first group of columns.
                    foreach (Class_Modul modul in Class_Modul.ChildModules(m_Project))
                    {
                        // A TCHECKMODUL module that is a data module gets one row per channel and
                        // no designation; other TCHECKMODUL modules get no row.
                        if (modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
                        { if (((Class_TCheckModul)modul).IsDataModul) foreach (Class_Messkanal mk in Class_Messkanal.ChildChannels(modul)) { excelworksheet.Cells[r, 2] = modul.Standort.Bezeichnung; excelworksheet.Cells[r, 3] = modul.SeriennummerToString(false); excelworksheet.Cells[r, 4] = modul.Bezeichnung; excelworksheet.Cells[r++, 5] = mk.Bezeichnung; }; }
                        else
                        {
                            // Other modules get one row listing all their channels joined by ';',
                            // with a designation unique within the sheet: three modules named
                            // Pumpe get Pumpe, Pumpe_00 and Pumpe_01.
                            string mp = modul.Bezeichnung;
                            for (int i = 0; usedAlias.Contains(mp); mp = modul.Bezeichnung + "_" + (i++).ToString("00"))
                                ;
                            usedAlias.Add(mp);
                            excelworksheet.Cells[r, 1] = mp; excelworksheet.Cells[r, 2] = modul.Standort.Bezeichnung; excelworksheet.Cells[r, 3] = modul.SeriennummerToString(false); excelworksheet.Cells[r, 4] = modul.Bezeichnung; excelworksheet.Cells[r++, 5] = string.Join(";", Class_Messkanal.ChildChannels(modul).Select(delegate (Class_Messkanal channel)
                            {
                                return channel.Bezeichnung;
                            }));
                        }
                    }

                    // Saves in the classic workbook format with prompts off, retrying until the
                    // save succeeds or the user cancels the error message.
                    bool saved = false;
                    excelapp.DisplayAlerts = false;
                    while (!saved)
                        try { excelworkbook.SaveAs(saveFileDialog1.FileName, Microsoft.Office.Interop.Excel.XlFileFormat.xlWorkbookNormal, Type.Missing, Type.Missing, false, false, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Microsoft.Office.Interop.Excel.XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing, Type.Missing, Type.Missing, Type.Missing); saved = true; }
                        catch (Exception ex) { Global.Debug(ex); if (MessageBox.Show(ex.Message, language.Form_LogIt_Open_File_Error, MessageBoxButtons.RetryCancel, MessageBoxIcon.Stop) == System.Windows.Forms.DialogResult.Cancel) saved = true; }
                    // Excel is quit and released only after the save loop; an exception while
                    // filling the sheet is only logged.
                    excelapp.Quit();
                    Global.ReleaseObject(excelworksheet);
                    Global.ReleaseObject(excelworkbook);
                    Global.ReleaseObject(excelapp);
                }
                catch (Exception ex)
                {
                    Global.Debug(ex);
                }
            }
        }

        private void CheckBox_ExcelChannelDef_CheckedChanged(object sender, EventArgs e)
        {
            // While the Excel definition is in use, the per-type boxes are hidden and the status
            // label is shown; clearing the box reverses this.
            foreach (Class_Messkanal.KANALTYP channelTyp in Enum.GetValues(typeof(Class_Messkanal.KANALTYP)))
            {
                if (Class_Messkanal.KANALTYP.UNKNOWN != channelTyp)
                    ((CheckBox)groupBox_Messkanäle.Controls["CheckBox_Messkanaltyp" + channelTyp.ToString()]).Visible = !checkBox_ExcelChannelDef.Checked;
            }
            toolStripStatusLabel_Kanaldef.Visible = checkBox_ExcelChannelDef.Checked;
            if (!preventSave)
                DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_checkBox_ExcelChannelDef", checkBox_ExcelChannelDef.Checked.ToString());
            // If no definition is loaded yet, the stored serialized one is used, or, if there is
            // none, the user is asked for a workbook. If the list is still empty, the box is
            // unchecked again, which re-enters this handler and shows the type boxes.
            if (checkBox_ExcelChannelDef.Checked && ExcelMkList.Count == 0)
            {
                string s = DB.DbGetOption(m_Project, "MonthReportChannelDefinition");
                if (s == "") Button_LoadChannelDefinition_Click(sender, e);
                else ExcelMkList.FromSSV(s);
                if (ExcelMkList.Count == 0)
                {
                    checkBox_ExcelChannelDef.Checked = false;
                }
            }
        }

        private void ComboBox_Zeitraster_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!preventSave)
                DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_comboBox_Zeitraster", comboBox_Zeitraster.SelectedIndex.ToString());
        }

        /// <summary>
        /// True disables every control that only the time-frame report uses; false enables them all
        /// again.
        /// </summary>
        private bool JahresberichtEnabled
        {
            set
            {
                checkBox_CarpetPlot.Enabled = groupBox_Time.Enabled
                = checkBox_Grenzwertverletzung.Enabled
                = comboBox_Zeitraster.Enabled
                = label_Zeitraster.Enabled
                = comboBox_time.Enabled
                = label_Zeiten.Enabled = !value;
            }
        }

        private void RadioButton_Jahresbericht_CheckedChanged(object sender, EventArgs e)
        {
            // Re-enables those controls on any change, so leaving the annual report undoes the
            // lock; only a newly checked button goes further.
            JahresberichtEnabled = false;
            if (!radioButton_Jahresbericht.Checked) return;
            if (!preventSave)
                DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_radioButton_Monatsbereich", radioButton_Jahresbericht.Name);
            // To is set first, to the end of today, so that From, set to the same day one year
            // earlier at 00:00, is never after it and neither date handler moves the other. Both
            // handlers store the new dates.
            dateTimePicker_to.Value = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            dateTimePicker_from.Value = DateTime.Now.Date.AddYears(-1);
            JahresberichtEnabled = true;
        }

        private void RadioButton_Zeitfenster_CheckedChanged(object sender, EventArgs e)
        {
            // Only the newly checked button is stored, not the one being unchecked.
            if (!radioButton_Zeitfenster.Checked) return;
            if (!preventSave)
                DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_radioButton_Monatsbereich", radioButton_Zeitfenster.Name);
        }

        private void CheckBox_Grenzwertverletzung_CheckedChanged(object sender, EventArgs e)
        {
            if (!preventSave)
                DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_checkBox_Grenzwertverletzung", checkBox_Grenzwertverletzung.Checked.ToString());
        }

        private void CheckBox_CarpetPlot_CheckedChanged(object sender, EventArgs e)
        {
            if (!preventSave)
                DB.DbSetOption(m_Project.Bezeichnung, "LastMonthReport_checkBox_CarpetPlot", checkBox_CarpetPlot.Checked.ToString());
        }

        private void Button_SeriesReport_Click(object sender, EventArgs e)
        {
            // Edit mode records Delete; otherwise the dialog closes and the series editor opens.
            if (serienBerichte == null)
            {
                dialogResult = DialogResults.Delete;
                return;
            }
            Close();
            serienBerichte.Edit();
        }

        private void Button_PreviousSeries_Click(object sender, EventArgs e)
        {
            // The designer gives the arrow buttons a DialogResult of Cancel, so a modal display
            // ends after this value is set.
            dialogResult = DialogResults.Pprevious;
        }

        private void Button_NextSeries_Click(object sender, EventArgs e)
        {
            dialogResult = DialogResults.Next;
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates the controls, applies the localized resources and wires the
        /// change handlers, which therefore also fire for every value the constructor and Load set.
        /// The time-frame and no-repeat radio buttons start checked, and comboBox_time gets five
        /// items whose indexes map to Report.TimeSelect.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Bericht));
            this.dateTimePicker_from = new DateTimePicker();
            this.label_from = new Label();
            this.button_ok = new Button();
            this.button_cancel = new Button();
            this.label_to = new Label();
            this.dateTimePicker_to = new DateTimePicker();
            this.comboBox_time = new ComboBox();
            this.label_Zeiten = new Label();
            this.groupBox_Time = new GroupBox();
            this.checkBox_Grenzwertverletzung = new CheckBox();
            this.label_Header = new Label();
            this.saveFileDialog = new SaveFileDialog();
            this.comboBox_Zeitraster = new ComboBox();
            this.label_Zeitraster = new Label();
            this.openFileDialog_ExcelKanaldefinitionen = new OpenFileDialog();
            this.groupBox_Messkanäle = new GroupBox();
            this.checkBox_ExcelChannelDef = new CheckBox();
            this.button_LoadChannelDefinition = new Button();
            this.toolTip = new ToolTip(this.components);
            this.statusStrip = new StatusStrip();
            this.toolStripStatusLabel_Kanaldef = new ToolStripStatusLabel();
            this.checkBox_CarpetPlot = new CheckBox();
            this.panel_Carpet = new Panel();
            this.groupBox_Repeat = new GroupBox();
            this.radioButton_RepeatWeekly = new RadioButton();
            this.radioButton_RepaetYearly = new RadioButton();
            this.radioButton_RepeatNone = new RadioButton();
            this.radioButton_RepeatMonthly = new RadioButton();
            this.groupBox_Type = new GroupBox();
            this.radioButton_Jahresbericht = new RadioButton();
            this.radioButton_Zeitfenster = new RadioButton();
            this.button_SeriesReport = new Button();
            this.button_NextSeries = new Button();
            this.button_PreviousSeries = new Button();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.groupBox_Messkanäle.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.groupBox_Repeat.SuspendLayout();
            this.groupBox_Type.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateTimePicker_from
            // 
            resources.ApplyResources(this.dateTimePicker_from, "dateTimePicker_from");
            this.dateTimePicker_from.Format = DateTimePickerFormat.Short;
            this.dateTimePicker_from.MinDate = new DateTime(2010, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker_from.Name = "dateTimePicker_from";
            this.dateTimePicker_from.ValueChanged += new EventHandler(this.DateTimePicker_from_ValueChanged);
            // 
            // label_from
            // 
            resources.ApplyResources(this.label_from, "label_from");
            this.label_from.Name = "label_from";
            // 
            // button_ok
            // 
            resources.ApplyResources(this.button_ok, "button_ok");
            this.button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_ok.Name = "button_ok";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new EventHandler(this.Button_ok_Click);
            // 
            // button_cancel
            // 
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new EventHandler(this.Button_cancel_Click);
            // 
            // label_to
            // 
            resources.ApplyResources(this.label_to, "label_to");
            this.label_to.Name = "label_to";
            // 
            // dateTimePicker_to
            // 
            resources.ApplyResources(this.dateTimePicker_to, "dateTimePicker_to");
            this.dateTimePicker_to.Format = DateTimePickerFormat.Short;
            this.dateTimePicker_to.MinDate = new DateTime(2010, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker_to.Name = "dateTimePicker_to";
            this.dateTimePicker_to.ValueChanged += new EventHandler(this.DateTimePicker_to_ValueChanged);
            // 
            // comboBox_time
            // 
            this.comboBox_time.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_time.FormattingEnabled = true;
            this.comboBox_time.Items.AddRange(new object[] {
                resources.GetString("comboBox_time.Items"),
                resources.GetString("comboBox_time.Items1"),
                resources.GetString("comboBox_time.Items2"),
                resources.GetString("comboBox_time.Items3"),
                resources.GetString("comboBox_time.Items4")});
            resources.ApplyResources(this.comboBox_time, "comboBox_time");
            this.comboBox_time.Name = "comboBox_time";
            this.comboBox_time.SelectedIndexChanged += new EventHandler(this.ComboBox_time_SelectedIndexChanged);
            // 
            // label_Zeiten
            // 
            resources.ApplyResources(this.label_Zeiten, "label_Zeiten");
            this.label_Zeiten.Name = "label_Zeiten";
            // 
            // groupBox_Time
            // 
            resources.ApplyResources(this.groupBox_Time, "groupBox_Time");
            this.groupBox_Time.Name = "groupBox_Time";
            this.groupBox_Time.TabStop = false;
            // 
            // checkBox_Grenzwertverletzung
            // 
            resources.ApplyResources(this.checkBox_Grenzwertverletzung, "checkBox_Grenzwertverletzung");
            this.checkBox_Grenzwertverletzung.Name = "checkBox_Grenzwertverletzung";
            this.checkBox_Grenzwertverletzung.UseVisualStyleBackColor = true;
            this.checkBox_Grenzwertverletzung.CheckedChanged += new EventHandler(this.CheckBox_Grenzwertverletzung_CheckedChanged);
            // 
            // label_Header
            // 
            resources.ApplyResources(this.label_Header, "label_Header");
            this.label_Header.Name = "label_Header";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "xls";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // comboBox_Zeitraster
            // 
            this.comboBox_Zeitraster.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_Zeitraster.FormattingEnabled = true;
            this.comboBox_Zeitraster.Items.AddRange(new object[] {
                resources.GetString("comboBox_Zeitraster.Items"),
                resources.GetString("comboBox_Zeitraster.Items1"),
                resources.GetString("comboBox_Zeitraster.Items2"),
                resources.GetString("comboBox_Zeitraster.Items3"),
                resources.GetString("comboBox_Zeitraster.Items4")});
            resources.ApplyResources(this.comboBox_Zeitraster, "comboBox_Zeitraster");
            this.comboBox_Zeitraster.Name = "comboBox_Zeitraster";
            this.comboBox_Zeitraster.SelectedIndexChanged += new EventHandler(this.ComboBox_Zeitraster_SelectedIndexChanged);
            // 
            // label_Zeitraster
            // 
            resources.ApplyResources(this.label_Zeitraster, "label_Zeitraster");
            this.label_Zeitraster.Name = "label_Zeitraster";
            // 
            // openFileDialog_ExcelKanaldefinitionen
            // 
            resources.ApplyResources(this.openFileDialog_ExcelKanaldefinitionen, "openFileDialog_ExcelKanaldefinitionen");
            // 
            // groupBox_Messkanäle
            // 
            resources.ApplyResources(this.groupBox_Messkanäle, "groupBox_Messkanäle");
            this.groupBox_Messkanäle.Controls.Add(this.checkBox_ExcelChannelDef);
            this.groupBox_Messkanäle.Name = "groupBox_Messkanäle";
            this.groupBox_Messkanäle.TabStop = false;
            // 
            // checkBox_ExcelChannelDef
            // 
            resources.ApplyResources(this.checkBox_ExcelChannelDef, "checkBox_ExcelChannelDef");
            this.checkBox_ExcelChannelDef.Name = "checkBox_ExcelChannelDef";
            this.checkBox_ExcelChannelDef.UseVisualStyleBackColor = true;
            this.checkBox_ExcelChannelDef.CheckedChanged += new EventHandler(this.CheckBox_ExcelChannelDef_CheckedChanged);
            // 
            // button_LoadChannelDefinition
            // 
            resources.ApplyResources(this.button_LoadChannelDefinition, "button_LoadChannelDefinition");
            this.button_LoadChannelDefinition.Name = "button_LoadChannelDefinition";
            this.button_LoadChannelDefinition.UseVisualStyleBackColor = true;
            this.button_LoadChannelDefinition.Click += new EventHandler(this.Button_LoadChannelDefinition_Click);
            this.button_LoadChannelDefinition.MouseUp += new MouseEventHandler(this.Button_LoadChannelDefinition_MouseUp);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabel_Kanaldef});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.SizingGrip = false;
            // 
            // toolStripStatusLabel_Kanaldef
            // 
            this.toolStripStatusLabel_Kanaldef.Name = "toolStripStatusLabel_Kanaldef";
            resources.ApplyResources(this.toolStripStatusLabel_Kanaldef, "toolStripStatusLabel_Kanaldef");
            // 
            // checkBox_CarpetPlot
            // 
            resources.ApplyResources(this.checkBox_CarpetPlot, "checkBox_CarpetPlot");
            this.checkBox_CarpetPlot.Name = "checkBox_CarpetPlot";
            this.checkBox_CarpetPlot.UseVisualStyleBackColor = true;
            this.checkBox_CarpetPlot.CheckedChanged += new EventHandler(this.CheckBox_CarpetPlot_CheckedChanged);
            // 
            // panel_Carpet
            // 
            resources.ApplyResources(this.panel_Carpet, "panel_Carpet");
            this.panel_Carpet.Name = "panel_Carpet";
            // 
            // groupBox_Repeat
            // 
            this.groupBox_Repeat.Controls.Add(this.radioButton_RepeatWeekly);
            this.groupBox_Repeat.Controls.Add(this.radioButton_RepaetYearly);
            this.groupBox_Repeat.Controls.Add(this.radioButton_RepeatNone);
            this.groupBox_Repeat.Controls.Add(this.radioButton_RepeatMonthly);
            resources.ApplyResources(this.groupBox_Repeat, "groupBox_Repeat");
            this.groupBox_Repeat.Name = "groupBox_Repeat";
            this.groupBox_Repeat.TabStop = false;
            // 
            // radioButton_RepeatWeekly
            // 
            resources.ApplyResources(this.radioButton_RepeatWeekly, "radioButton_RepeatWeekly");
            this.radioButton_RepeatWeekly.Name = "radioButton_RepeatWeekly";
            this.radioButton_RepeatWeekly.UseVisualStyleBackColor = true;
            // 
            // radioButton_RepaetYearly
            // 
            resources.ApplyResources(this.radioButton_RepaetYearly, "radioButton_RepaetYearly");
            this.radioButton_RepaetYearly.Name = "radioButton_RepaetYearly";
            this.radioButton_RepaetYearly.UseVisualStyleBackColor = true;
            // 
            // radioButton_RepeatNone
            // 
            resources.ApplyResources(this.radioButton_RepeatNone, "radioButton_RepeatNone");
            this.radioButton_RepeatNone.Checked = true;
            this.radioButton_RepeatNone.Name = "radioButton_RepeatNone";
            this.radioButton_RepeatNone.TabStop = true;
            this.radioButton_RepeatNone.UseVisualStyleBackColor = true;
            // 
            // radioButton_RepeatMonthly
            // 
            resources.ApplyResources(this.radioButton_RepeatMonthly, "radioButton_RepeatMonthly");
            this.radioButton_RepeatMonthly.Name = "radioButton_RepeatMonthly";
            this.radioButton_RepeatMonthly.UseVisualStyleBackColor = true;
            // 
            // groupBox_Type
            // 
            this.groupBox_Type.Controls.Add(this.radioButton_Jahresbericht);
            this.groupBox_Type.Controls.Add(this.radioButton_Zeitfenster);
            resources.ApplyResources(this.groupBox_Type, "groupBox_Type");
            this.groupBox_Type.Name = "groupBox_Type";
            this.groupBox_Type.TabStop = false;
            // 
            // radioButton_Jahresbericht
            // 
            resources.ApplyResources(this.radioButton_Jahresbericht, "radioButton_Jahresbericht");
            this.radioButton_Jahresbericht.Name = "radioButton_Jahresbericht";
            this.radioButton_Jahresbericht.UseVisualStyleBackColor = true;
            this.radioButton_Jahresbericht.CheckedChanged += new EventHandler(this.RadioButton_Jahresbericht_CheckedChanged);
            // 
            // radioButton_Zeitfenster
            // 
            resources.ApplyResources(this.radioButton_Zeitfenster, "radioButton_Zeitfenster");
            this.radioButton_Zeitfenster.Checked = true;
            this.radioButton_Zeitfenster.Name = "radioButton_Zeitfenster";
            this.radioButton_Zeitfenster.TabStop = true;
            this.radioButton_Zeitfenster.UseVisualStyleBackColor = true;
            this.radioButton_Zeitfenster.CheckedChanged += new EventHandler(this.RadioButton_Zeitfenster_CheckedChanged);
            // 
            // button_SeriesReport
            // 
            resources.ApplyResources(this.button_SeriesReport, "button_SeriesReport");
            this.button_SeriesReport.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_SeriesReport.Name = "button_SeriesReport";
            this.button_SeriesReport.UseVisualStyleBackColor = true;
            this.button_SeriesReport.Click += new EventHandler(this.Button_SeriesReport_Click);
            // 
            // button_NextSeries
            // 
            resources.ApplyResources(this.button_NextSeries, "button_NextSeries");
            this.button_NextSeries.BackgroundImage = global::Seldarel.AlnoNex.Properties.Resources.forward_icon;
            this.button_NextSeries.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_NextSeries.Name = "button_NextSeries";
            this.button_NextSeries.UseVisualStyleBackColor = true;
            this.button_NextSeries.Click += new EventHandler(this.Button_NextSeries_Click);
            // 
            // button_PreviousSeries
            // 
            resources.ApplyResources(this.button_PreviousSeries, "button_PreviousSeries");
            this.button_PreviousSeries.BackgroundImage = global::Seldarel.AlnoNex.Properties.Resources.back_icon;
            this.button_PreviousSeries.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_PreviousSeries.Name = "button_PreviousSeries";
            this.button_PreviousSeries.UseVisualStyleBackColor = true;
            this.button_PreviousSeries.Click += new EventHandler(this.Button_PreviousSeries_Click);
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            // 
            // Form_Bericht
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.button_PreviousSeries);
            this.Controls.Add(this.button_NextSeries);
            this.Controls.Add(this.button_SeriesReport);
            this.Controls.Add(this.label_from);
            this.Controls.Add(this.checkBox_CarpetPlot);
            this.Controls.Add(this.groupBox_Repeat);
            this.Controls.Add(this.dateTimePicker_from);
            this.Controls.Add(this.groupBox_Time);
            this.Controls.Add(this.dateTimePicker_to);
            this.Controls.Add(this.groupBox_Type);
            this.Controls.Add(this.label_to);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.comboBox_time);
            this.Controls.Add(this.button_LoadChannelDefinition);
            this.Controls.Add(this.label_Zeiten);
            this.Controls.Add(this.groupBox_Messkanäle);
            this.Controls.Add(this.checkBox_Grenzwertverletzung);
            this.Controls.Add(this.label_Header);
            this.Controls.Add(this.label_Zeitraster);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.comboBox_Zeitraster);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.panel_Carpet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Bericht";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.Form_Monatsbericht_Load);
            this.groupBox_Messkanäle.ResumeLayout(false);
            this.groupBox_Messkanäle.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.groupBox_Repeat.ResumeLayout(false);
            this.groupBox_Repeat.PerformLayout();
            this.groupBox_Type.ResumeLayout(false);
            this.groupBox_Type.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
