/*
 * Builds Excel monthly report workbooks for a tree node of the project by reading logged values
 * from the T_LogMessdaten table through ADODB and writing them with Excel interop. The dialog
 * collects a date range (whole months or a free day window), a time mode in comboBox_time, a time
 * grid, the channel types or an Excel channel definition, and limit and carpet options. Every
 * setting is stored per project through DB.dbSetOption, but only once Form_Monatsbericht_Load has
 * cleared preventSave. Load restores the settings only when the last report was made for the same
 * node. button_ok_Click then chooses a target file or folder and calls CreateReport or
 * CreateMonthReportExcelList. Those hand off to one of three generators: daily statistics per
 * channel (CreateMonthReport with doCreateMonthReport and getVal), raw averaged time series per
 * module (CreateMonthReportAllData), or series per composition from the channel definition
 * (CreateMonthReportExcelList).
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using Excel  = Microsoft.Office.Interop.Excel;
using ADODB;
using ADOX;
using System.Runtime.InteropServices;
using System.Windows.Forms.DataVisualization.Charting;

namespace Seldarel.AlnoNex
{
	/// <summary>
	/// Modeless dialog built for one tree node; callers normally use the static Show method, which
	/// owns it to the main form.
	/// </summary>
	public class Form_Monatsbericht :  Form
	{
        /// <summary>
        /// Last accepted picker values. The ValueChanged handlers compare against them to detect a
        /// field that wrapped around without carrying into the next field, and they update them
        /// only after a value has been accepted.
        /// </summary>
        System.DateTime last_from = new System.DateTime();
        System.DateTime last_to = new System.DateTime();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DateTimePicker dateTimePicker_from;
		private System.Windows.Forms.Label label_from;
		private System.Windows.Forms.Button button_ok;
		private System.Windows.Forms.Button button_cancel;
		private System.Windows.Forms.Label label_to;
		private System.Windows.Forms.DateTimePicker dateTimePicker_to;
		private System.Windows.Forms.ComboBox comboBox_time;
		private System.Windows.Forms.Label label_Zeiten;
		private System.Windows.Forms.GroupBox groupBox_Time;
		private System.Windows.Forms.CheckBox checkBox_Grenzwertverletzung;
		private System.Windows.Forms.Label label_Header;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.ComboBox comboBox_Zeitraster;
		private System.Windows.Forms.Label label_Zeitraster;
		private System.Windows.Forms.OpenFileDialog openFileDialog_ExcelKanaldefinitionen;
		private System.Windows.Forms.GroupBox groupBox_Messkanäle;
		private System.Windows.Forms.CheckBox checkBox_ExcelChannelDef;
        /// <summary>
        /// Node the report is made for. A Class_Projekt node makes button_ok_Click write one file
        /// per site into a folder, and any other node gives a single save file unless the Excel
        /// channel definition is used.
        /// </summary>
        private TreeNode m_Node;
        /// <summary>
        /// Set only by the Cancel button. The export loops call Application.DoEvents so the click
        /// can be handled, then test this flag and stop early.
        /// </summary>
        private bool cancel = false;
		private System.Windows.Forms.Button button_LoadChannelDefinition;
		private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// Root of m_Node's tree; its Bezeichnung is the key under which every option of this
        /// dialog is read and written in the database.
        /// </summary>
        Class_Projekt m_Project;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Kanaldef;
		/// <summary>
		/// Stays true while the designer, the constructor and Load assign control values, so the
		/// change handlers those assignments trigger neither store anything nor clamp the time
		/// slots. Load sets it to false as its last step.
		/// </summary>
		private bool preventSave = true;
        private System.Windows.Forms.RadioButton radioButton_AllgemeinesZeitfenster;
        private System.Windows.Forms.RadioButton radioButton_Monatsbereich;
		private System.Windows.Forms.CheckBox checkBox_CarpetPlot;
		private System.Windows.Forms.Panel panel_Carpet;
        /// <summary>
        /// Six user time slots shown in groupBox_Time; only the checked ones are used, and they
        /// define the windows that time mode 0 of doCreateMonthReport evaluates each day.
        /// </summary>
        qTimeSpan[] userTime = new qTimeSpan[6];

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer-generated layout. Texts, positions and the items of both combo boxes come from
		/// the form's resources, so the code that tests SelectedIndex depends on the item order
		/// given here. Both pickers refuse dates before 2010-01-01 through MinDate.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Monatsbericht));
            this.dateTimePicker_from = new System.Windows.Forms.DateTimePicker();
            this.label_from = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.label_to = new System.Windows.Forms.Label();
            this.dateTimePicker_to = new System.Windows.Forms.DateTimePicker();
            this.comboBox_time = new System.Windows.Forms.ComboBox();
            this.label_Zeiten = new System.Windows.Forms.Label();
            this.groupBox_Time = new System.Windows.Forms.GroupBox();
            this.checkBox_Grenzwertverletzung = new System.Windows.Forms.CheckBox();
            this.label_Header = new System.Windows.Forms.Label();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.comboBox_Zeitraster = new System.Windows.Forms.ComboBox();
            this.label_Zeitraster = new System.Windows.Forms.Label();
            this.openFileDialog_ExcelKanaldefinitionen = new System.Windows.Forms.OpenFileDialog();
            this.groupBox_Messkanäle = new System.Windows.Forms.GroupBox();
            this.checkBox_ExcelChannelDef = new System.Windows.Forms.CheckBox();
            this.button_LoadChannelDefinition = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_Kanaldef = new System.Windows.Forms.ToolStripStatusLabel();
            this.radioButton_AllgemeinesZeitfenster = new System.Windows.Forms.RadioButton();
            this.radioButton_Monatsbereich = new System.Windows.Forms.RadioButton();
            this.checkBox_CarpetPlot = new System.Windows.Forms.CheckBox();
            this.panel_Carpet = new System.Windows.Forms.Panel();
            this.groupBox_Messkanäle.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateTimePicker_from
            // 
            resources.ApplyResources(this.dateTimePicker_from, "dateTimePicker_from");
            this.dateTimePicker_from.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_from.MinDate = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker_from.Name = "dateTimePicker_from";
            this.dateTimePicker_from.ShowUpDown = true;
            this.dateTimePicker_from.ValueChanged += new System.EventHandler(this.dateTimePicker_from_ValueChanged);
            // 
            // label_from
            // 
            resources.ApplyResources(this.label_from, "label_from");
            this.label_from.Name = "label_from";
            // 
            // button_ok
            // 
            resources.ApplyResources(this.button_ok, "button_ok");
            this.button_ok.Name = "button_ok";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // label_to
            // 
            resources.ApplyResources(this.label_to, "label_to");
            this.label_to.Name = "label_to";
            // 
            // dateTimePicker_to
            // 
            resources.ApplyResources(this.dateTimePicker_to, "dateTimePicker_to");
            this.dateTimePicker_to.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_to.MinDate = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker_to.Name = "dateTimePicker_to";
            this.dateTimePicker_to.ShowUpDown = true;
            this.dateTimePicker_to.ValueChanged += new System.EventHandler(this.dateTimePicker_to_ValueChanged);
            // 
            // comboBox_time
            // 
            resources.ApplyResources(this.comboBox_time, "comboBox_time");
            this.comboBox_time.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_time.FormattingEnabled = true;
            this.comboBox_time.Items.AddRange(new object[] {
            resources.GetString("comboBox_time.Items"),
            resources.GetString("comboBox_time.Items1"),
            resources.GetString("comboBox_time.Items2"),
            resources.GetString("comboBox_time.Items3"),
            resources.GetString("comboBox_time.Items4")});
            this.comboBox_time.Name = "comboBox_time";
            this.comboBox_time.SelectedIndexChanged += new System.EventHandler(this.comboBox_time_SelectedIndexChanged);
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
            this.checkBox_Grenzwertverletzung.CheckedChanged += new System.EventHandler(this.checkBox_Grenzwertverletzung_CheckedChanged);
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
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // comboBox_Zeitraster
            // 
            resources.ApplyResources(this.comboBox_Zeitraster, "comboBox_Zeitraster");
            this.comboBox_Zeitraster.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Zeitraster.FormattingEnabled = true;
            this.comboBox_Zeitraster.Items.AddRange(new object[] {
            resources.GetString("comboBox_Zeitraster.Items"),
            resources.GetString("comboBox_Zeitraster.Items1"),
            resources.GetString("comboBox_Zeitraster.Items2"),
            resources.GetString("comboBox_Zeitraster.Items3"),
            resources.GetString("comboBox_Zeitraster.Items4")});
            this.comboBox_Zeitraster.Name = "comboBox_Zeitraster";
            this.comboBox_Zeitraster.SelectedIndexChanged += new System.EventHandler(this.comboBox_Zeitraster_SelectedIndexChanged);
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
            this.checkBox_ExcelChannelDef.CheckedChanged += new System.EventHandler(this.checkBox_ExcelChannelDef_CheckedChanged);
            // 
            // button_LoadChannelDefinition
            // 
            resources.ApplyResources(this.button_LoadChannelDefinition, "button_LoadChannelDefinition");
            this.button_LoadChannelDefinition.Name = "button_LoadChannelDefinition";
            this.button_LoadChannelDefinition.UseVisualStyleBackColor = true;
            this.button_LoadChannelDefinition.Click += new System.EventHandler(this.button_LoadChannelDefinition_Click);
            this.button_LoadChannelDefinition.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_LoadChannelDefinition_MouseUp);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
            // radioButton_AllgemeinesZeitfenster
            // 
            resources.ApplyResources(this.radioButton_AllgemeinesZeitfenster, "radioButton_AllgemeinesZeitfenster");
            this.radioButton_AllgemeinesZeitfenster.Name = "radioButton_AllgemeinesZeitfenster";
            this.radioButton_AllgemeinesZeitfenster.UseVisualStyleBackColor = true;
            this.radioButton_AllgemeinesZeitfenster.CheckedChanged += new System.EventHandler(this.radioButton_AllgemeinesZeitfenster_CheckedChanged);
            // 
            // radioButton_Monatsbereich
            // 
            resources.ApplyResources(this.radioButton_Monatsbereich, "radioButton_Monatsbereich");
            this.radioButton_Monatsbereich.Checked = true;
            this.radioButton_Monatsbereich.Name = "radioButton_Monatsbereich";
            this.radioButton_Monatsbereich.TabStop = true;
            this.radioButton_Monatsbereich.UseVisualStyleBackColor = true;
            this.radioButton_Monatsbereich.CheckedChanged += new System.EventHandler(this.radioButton_Monatsbereich_CheckedChanged);
            // 
            // checkBox_CarpetPlot
            // 
            resources.ApplyResources(this.checkBox_CarpetPlot, "checkBox_CarpetPlot");
            this.checkBox_CarpetPlot.Name = "checkBox_CarpetPlot";
            this.checkBox_CarpetPlot.UseVisualStyleBackColor = true;
            this.checkBox_CarpetPlot.CheckedChanged += new System.EventHandler(this.checkBox_CarpetPlot_CheckedChanged);
            // 
            // panel_Carpet
            // 
            resources.ApplyResources(this.panel_Carpet, "panel_Carpet");
            this.panel_Carpet.Name = "panel_Carpet";
            // 
            // Form_Monatsbericht
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_Time);
            this.Controls.Add(this.checkBox_CarpetPlot);
            this.Controls.Add(this.radioButton_Monatsbereich);
            this.Controls.Add(this.radioButton_AllgemeinesZeitfenster);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.button_LoadChannelDefinition);
            this.Controls.Add(this.groupBox_Messkanäle);
            this.Controls.Add(this.label_Zeitraster);
            this.Controls.Add(this.comboBox_Zeitraster);
            this.Controls.Add(this.label_Header);
            this.Controls.Add(this.checkBox_Grenzwertverletzung);
            this.Controls.Add(this.label_Zeiten);
            this.Controls.Add(this.comboBox_time);
            this.Controls.Add(this.label_to);
            this.Controls.Add(this.dateTimePicker_to);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.label_from);
            this.Controls.Add(this.dateTimePicker_from);
            this.Controls.Add(this.panel_Carpet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Monatsbericht";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Form_Monatsbericht_Load);
            this.groupBox_Messkanäle.ResumeLayout(false);
            this.groupBox_Messkanäle.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        /// <summary>
        /// One generated check box per channel type except UNKNOWN, keyed by type so enableChannels
        /// can reach the box for a channel's Kanaltyp directly.
        /// </summary>
        public Dictionary<Class_Messkanal.KANALTYP, CheckBox> checkbox = new Dictionary<Class_Messkanal.KANALTYP, CheckBox>();
        /// <summary>
        /// Builds the type check boxes, finds the project, loads the stored channel definition and
        /// places the six time slots. Stored settings are applied later in Load, not here.
        /// </summary>
        public Form_Monatsbericht(TreeNode Node)
        {
            InitializeComponent();
            m_Node = Node;
            foreach (Class_Messkanal.KANALTYP kt in Enum.GetValues(typeof(Class_Messkanal.KANALTYP)))
                if (kt != Class_Messkanal.KANALTYP.UNKNOWN)
                {
                    CheckBox c = new CheckBox();
                    c.AutoSize = true;
                    // The vertical position follows the enum value, 23 pixels per step: a type
                    // with value 2 sits at y 65. The name set on the next line is what
                    // enabledChannels and checkBox_ExcelChannelDef_CheckedChanged use to find the
                    // box again.
                    c.Location = new System.Drawing.Point(6, (int)kt * 23 + 19);
                    c.Name = "CheckBox_Messkanaltyp" + kt;
                    c.Text = Class_Messkanal.KanalTypToString(kt);
                    // Boxes stay disabled until enableChannels finds a channel of that type below
                    // m_Node, so only types that actually occur can be chosen.
                    c.Enabled = false;
                    groupBox_Messkanäle.Controls.Add(c);
                    checkbox.Add(kt, c);
                }
            // Climbs to the level-0 ancestor and casts it to Class_Projekt, so the node passed in
            // must belong to a tree whose root is a project.
            TreeNode n = m_Node;
            while (n.Level > 0)
                n = n.Parent;
            m_Project = (Class_Projekt)n;
			// The channel definition is read from the stored option here, so an earlier Excel
			// import is available without reloading the file.
			ExcelMkList = new MKList(m_Project);

            // When the report is made for the whole project the tooltip gets an extra sentence;
            // its text comes from the language resources.
            toolTip.SetToolTip(button_LoadChannelDefinition, language.MonthReport_LoadChannelDefinition + (m_Node is Class_Projekt ? language.MonthReport_SavePreChannelDefinition : ""));

            // Shows the name of the last imported definition file in the status label, cut at the
            // first dot: "plant.v2.xls" shows as "plant".
            string excelPath = DB.dbGetOption(m_Project.Bezeichnung, "MonthReportExcelPath");
            if (excelPath != "")
            {
                string filename = System.IO.Path.GetFileName(excelPath);
                if (filename.Contains("."))
                    toolStripStatusLabel_Kanaldef.Text += " " + filename.Substring(0, filename.IndexOf('.'));
            }
			// Each slot receives a name ending in "_T" plus its index, which the two handlers
			// below parse back out of the sender's Name to find the slot.
			for (int i = 0; i < 6; i++)
					{
						userTime[i] = new qTimeSpan(groupBox_Time, 6, 19 + i * 26, "userTime_T" + i, true);
						// Start values 0, 16, 32, 48, 64, 80 rise with the index, so the order
						// that userTime_ValueChanged keeps already holds before any stored value
						// is applied.
						userTime[i].qTimeIntervall = i * 16;
						userTime[i].ValueChanged += new EventHandler(userTime_ValueChanged);
                        userTime[i].CheckedChanged += new EventHandler(userTime_CheckedChanged);
					}
        }

        /// <summary>
        /// Stores a slot's state when its check box changes. Senders that are not check boxes, or
        /// whose names carry no "_T" index, are ignored.
        /// </summary>
        void userTime_CheckedChanged(object sender, EventArgs e)
		{
			if (!(sender is CheckBox))return;
			CheckBox t = (CheckBox)sender;
			if(t == null) return;
			if (!t.Name.Contains("_T")) return;
			int userTimeIndex;
			// Takes the text after the last "_T" as the slot index, so a name ending in "_T3"
			// selects userTime[3]; a non-numeric tail ends the handler.
			if (!(int.TryParse(t.Name.Substring(t.Name.LastIndexOf("_T") + 2), out userTimeIndex))) return;
			// Interval and checked state share one stored integer: the interval plus 128 when
			// checked. Interval 32 checked is stored as 160, and Load splits it back with % 128
			// and & 128.
			if (!preventSave) DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_userTime_T" + userTimeIndex, (userTime[userTimeIndex].qTimeIntervall + (userTime[userTimeIndex].Checked ? 128 : 0)).ToString());
        }

        /// <summary>
        /// Runs when a slot's number changes: it keeps the slots in order and then stores the same
        /// combined value as userTime_CheckedChanged.
        /// </summary>
        void userTime_ValueChanged(object sender, EventArgs e)
        {
            if (!(sender is NumericUpDown)) return;
            NumericUpDown t = (NumericUpDown)sender;
            if (t == null) return;
            if (!t.Name.Contains("_T")) return;
            int userTimeIndex;
            if (!(int.TryParse(t.Name.Substring(t.Name.LastIndexOf("_T") + 2), out userTimeIndex))) return;

            // Keeps the six slots in non-decreasing order by clamping a slot between its
            // neighbours. Example: if T1 is 32 and T2 is set to 20, T2 goes back to 32.
            // Values restored during load are not clamped, since their neighbours still hold
            // start values then.
            if (!preventSave && userTimeIndex > 0 && userTime[userTimeIndex - 1].qTimeIntervall > userTime[userTimeIndex].qTimeIntervall)
                userTime[userTimeIndex].qTimeIntervall = userTime[userTimeIndex - 1].qTimeIntervall;
            if (!preventSave && userTimeIndex < 5 && userTime[userTimeIndex + 1].qTimeIntervall < userTime[userTimeIndex].qTimeIntervall)
                userTime[userTimeIndex].qTimeIntervall = userTime[userTimeIndex + 1].qTimeIntervall;

            // Stores the value after clamping, so the database never holds a slot that is out of
            // order against its neighbours.
            if (!preventSave) DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_userTime_T" + userTimeIndex, (userTime[userTimeIndex].qTimeIntervall + (userTime[userTimeIndex].Checked ? 128 : 0)).ToString());
        }

        /// <summary>
        /// Channel types whose generated check box is ticked, found by the control name given in
        /// the constructor. CreateMonthReportAllData uses it to pick the channels of each module.
        /// </summary>
        private List<Class_Messkanal.KANALTYP> enabledChannels
        {
            get
            {
                List<Class_Messkanal.KANALTYP> kal = new List<Class_Messkanal.KANALTYP>();
                foreach (Class_Messkanal.KANALTYP kt in Enum.GetValues(typeof(Class_Messkanal.KANALTYP)))
                    if (kt != Class_Messkanal.KANALTYP.UNKNOWN)
                        if (((CheckBox)groupBox_Messkanäle.Controls["CheckBox_Messkanaltyp" + kt]).Checked)
                            kal.Add(kt);
                return kal;
            }
        }

		/// <summary>
		/// Sets default dates, marks the channel types that exist, and then either restores the
		/// stored settings of the last report for this node or clears them and records this node as
		/// the last one.
		/// </summary>
		private void Form_Monatsbericht_Load(object sender, EventArgs e)
		{
            // The order matters: from goes to MinDate first so that it cannot lie after the new to
            // value, to becomes the first day of the previous month, and then from follows it.
            // Opened on 15 March 2021, both show 1 February 2021.
            dateTimePicker_from.Value = dateTimePicker_from.MinDate;
            dateTimePicker_to.Value = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1).AddMonths(-1);
			dateTimePicker_to.MaxDate = System.DateTime.Now;
            dateTimePicker_from.Value = dateTimePicker_to.Value;
            // The baselines are taken only after both pickers are set, so the wrap detection in
            // the ValueChanged handlers compares later user steps against these defaults.
            last_from = dateTimePicker_from.Value;
            last_to = dateTimePicker_to.Value;
			label_Header.Text += " " + m_Node.FullPath;
			// Assigning the index raises comboBox_time_SelectedIndexChanged, which enables or
			// disables the dependent controls before any stored setting is applied.
			comboBox_time.SelectedIndex = 0;
            enableChannels(m_Node);

            string s;
            DateTime ds;
            // Settings are restored only if the stored node path equals this node's full path; a
            // report for another node starts from the defaults.
            if (DB.dbGetOption(m_Project.Bezeichnung, "LastMonthReport_Node") == m_Node.FullPath)
            {
                s = DB.dbGetOption(m_Project.Bezeichnung, "LastMonthReport_dateTimePicker_from");
                if (s != "" && System.DateTime.TryParse(s, out ds))
                    dateTimePicker_from.Value = ds;
                s = DB.dbGetOption(m_Project.Bezeichnung, "LastMonthReport_dateTimePicker_to");
                if (s != "" && System.DateTime.TryParse(s, out ds))
                    dateTimePicker_to.Value = ds;
                int i;
                s = DB.dbGetOption(m_Project.Bezeichnung, "LastMonthReport_comboBox_time");
                if (s != "" && int.TryParse(s, out i))
                    comboBox_time.SelectedIndex = i;
                s = DB.dbGetOption(m_Project.Bezeichnung, "LastMonthReport_comboBox_Zeitraster");
                if (s != "" && int.TryParse(s, out i))
                    comboBox_Zeitraster.SelectedIndex = i;
                bool b;
                s = DB.dbGetOption(m_Project.Bezeichnung, "LastMonthReport_checkBox_ExcelChannelDef");
                if (s != "" && bool.TryParse(s, out b))
                    checkBox_ExcelChannelDef.Checked = b;

                int userTimeValue;
                for (i = 0; i < 6; i++)
                {
                    s = DB.dbGetOption(m_Project.Bezeichnung, "LastMonthReport_userTime_T" + i);
                    if (s != "" && int.TryParse(s, out userTimeValue))
                    {
                        // Splits the stored value from userTime_CheckedChanged: 160 gives interval
                        // 32 and a checked slot. No clamping happens here because preventSave is
                        // still true.
                        userTime[i].qTimeIntervall = userTimeValue % 128;
                        userTime[i].Checked = (userTimeValue & 128) != 0;
                    }
                }

                s = DB.dbGetOption(m_Project.Bezeichnung, "LastMonthReport_radioButton_Monatsbereich");
                if (s != "" && bool.TryParse(s, out b))
                    radioButton_Monatsbereich.Checked = b;
                // Only the month radio button's state is stored, so when it comes back unchecked
                // the other button of the pair is checked explicitly.
                if (!radioButton_Monatsbereich.Checked)
                    radioButton_AllgemeinesZeitfenster.Checked = true;

                s = DB.dbGetOption(m_Project.Bezeichnung, "LastMonthReport_checkBox_Grenzwertverletzung");
                if (s != "" && bool.TryParse(s, out b))
                    checkBox_Grenzwertverletzung.Checked = b;

                s = DB.dbGetOption(m_Project.Bezeichnung, "LastMonthReport_checkBox_CarpetPlot");
                if (s != "" && bool.TryParse(s, out b))
                    checkBox_CarpetPlot.Checked = b;
            }
            else
            {
                // A different node is being reported, so every stored dialog setting of the
                // previous node is removed; the chosen folder and the definition file path are
                // kept.
                DB.dbDeleteOption(m_Project, "LastMonthReport_dateTimePicker_from");
                DB.dbDeleteOption(m_Project, "LastMonthReport_dateTimePicker_to");
                DB.dbDeleteOption(m_Project, "LastMonthReport_comboBox_time");
                DB.dbDeleteOption(m_Project, "LastMonthReport_comboBox_Zeitraster");
                DB.dbDeleteOption(m_Project, "LastMonthReport_checkBox_ExcelChannelDef");
                DB.dbDeleteOption(m_Project, "LastMonthReport_checkBox_Grenzwertverletzung");
                DB.dbDeleteOption(m_Project, "LastMonthReport_checkBox_CarpetPlot");
                for (int i = 0; i < 6; i++)
                    DB.dbDeleteOption(m_Project, "LastMonthReport_userTime_T" + i);
                DB.dbDeleteOption(m_Project, "LastMonthReport_radioButton_Monatsbereich");
                DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_Node", m_Node.FullPath);
            }

            // From here on every control change is written back to the database, and
            // userTime_ValueChanged starts clamping.
            preventSave = false;
		}

		/// <summary>
		/// Shows the dialog modeless, owned by the main form, and returns at once; the report runs
		/// later from button_ok_Click.
		/// </summary>
		public static void Show(Form_LogIt owner, TreeNode node)
		{
			Form_Monatsbericht fmb = new Form_Monatsbericht(node);
			fmb.Show(owner);
		}

		/// <summary>
		/// Walks the subtree depth first. Non-channel nodes only pass the call on to their
		/// children, and each channel found enables and ticks the check box of its type.
		/// </summary>
		private void enableChannels(TreeNode node)
        {
            if (!(node is Class_Messkanal))
            {
                foreach (TreeNode n in node.Nodes)
                    enableChannels(n);
                return;
            }
            checkbox[((Class_Messkanal)node).Kanaltyp].Enabled = true;
            checkbox[((Class_Messkanal)node).Kanaltyp].Checked = true;
        }

        /// <summary>
        /// A named group of channels from the channel definition. The first channel's site decides
        /// which site file the group goes into, and channels flagged as master drive the row
        /// filtering in CreateMonthReportExcelList.
        /// </summary>
        public class MkComposition
        {
            public string Bezeichnung;
            public List<MkMaster> mkmList = new List<MkMaster>();
            /// <summary>
            /// Builds a new list of the bare channels on every access, in the same order as
            /// mkmList.
            /// </summary>
            public List<Class_Messkanal> mkList
            {
                get
                { return mkmList.Select(k => k.messkanal).ToList(); }
            }
        }
        /// <summary>
        /// The channel definition: a list of compositions for one project that can be stored as
        /// text, one line per composition.
        /// </summary>
        public class MKList : List<MkComposition>
        {
            Class_Projekt project;
            /// <summary>
            /// Restores the list from the project's "MonthReportChannelDefinition" option; when
            /// that option is empty the list stays empty.
            /// </summary>
            public MKList(Class_Projekt Projekt)
            {
                project = Projekt;
                string s = DB.dbGetOption(project.Bezeichnung, "MonthReportChannelDefinition");
                if (s != "")
                    FromSSV(s);
            }

            /// <summary>
            /// Writes one line per composition: the name, then channel ID and master flag pairs,
            /// each field followed by ";". A group "Hall" with channel 12 as master gives
            /// "Hall;12;True;".
            /// </summary>
            public string ToSSV()
            {
                StringBuilder r = new StringBuilder();
                foreach (MkComposition mkc in this)
                {
                    r.Append(mkc.Bezeichnung).Append(";");
                    foreach (MkMaster mkm in mkc.mkmList)
                        r.Append(mkm.messkanal.ID).Append(";").Append(mkm.master).Append(";");
                    r.AppendLine();
                }
                return r.ToString();
            }
            /// <summary>
            /// Rebuilds the list from text written by ToSSV. Empty fields are dropped when
            /// splitting, so an empty name disappears and the field count alone tells whether a
            /// name is present.
            /// </summary>
            internal void FromSSV(string mkListSSV)
            {
                Clear();
                foreach (string line in mkListSSV.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] fields = line.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                    MkComposition mkc = new MkComposition();
                    if (fields.Length >= 1)
                    {
                        // An odd count means a leading name: "Hall;12;True;15;False" has five
                        // fields, giving name "Hall" and the pairs (12, True) and (15, False).
                        // ";12;True" keeps two fields, so the name is empty.
                        bool namefield = fields.Length % 2 == 1;
                        mkc.Bezeichnung = namefield ? fields[0] : "";
                        // Reads ID and flag pairs. A pair with an unparsable ID, an ID the project
                        // does not know, or an unparsable flag is logged and skipped while the
                        // rest of the line is still read.
                        for (int i = namefield ? 1 : 0; i < fields.Length - 1; i += 2)
                        {
                            MkMaster mkm = new MkMaster();
                            long ID;
                            if (!long.TryParse(fields[i], out ID))
                                Global.debug("MKList.FromSSV(): Faild to parse ID '" + fields[i] + "' in line '" + line + "'");
                            else
                            {
                                mkm.messkanal = project.GetChannel(ID);
                                if (mkm.messkanal == null)
                                    Global.debug("MKList.FromSSV(): Can't find channel with ID = " + ID + " in Project " + project.Bezeichnung + " from line '" + line + "'");
                                else if (!bool.TryParse(fields[i + 1], out mkm.master))
                                    Global.debug("MKList.FromSSV(): Faild to parse master ='" + fields[i + 1] + "' in line '" + line + "'");
                                else
                                    mkc.mkmList.Add(mkm);
                            }
                        }
                        // Lines in which no pair survived add no composition, so every composition
                        // in the list has at least one channel.
                        if (mkc.mkmList.Count > 0)
                            Add(mkc);
                    }
                }
            }
            /// <summary>
            /// Selects the compositions whose first channel's module belongs to a site with the
            /// given site's name; the remaining channels of a composition are not checked.
            /// </summary>
            public List<MkComposition> SiteList(Class_Standort Site)
            {
                List<MkComposition> siteList = new List<MkComposition>();
                foreach (MkComposition mkc in this)
                    if (mkc.mkmList[0].messkanal.Modul.Standort.Bezeichnung == Site.Bezeichnung)
                        siteList.Add(mkc);
                return siteList;
            }

            /// <summary>
            /// Returns the channels of the first composition with the given name, or null when no
            /// composition has that name.
            /// </summary>
            internal IEnumerable<Class_Messkanal> getMesskanalListe(string Bezeichnung)
            {
                foreach (MkComposition k in this)
                    if (k.Bezeichnung == Bezeichnung)
                        return k.mkmList.Select(x => x.messkanal);
                return null;
            }
        }
        /// <summary>
        /// Channel definition used when checkBox_ExcelChannelDef is ticked; filled from the
        /// database in the constructor or from an Excel file by LoadChannelDef.
        /// </summary>
        private MKList ExcelMkList;

		/// <summary>
		/// One channel in a composition, with the flag set by a leading "*" in the definition file.
		/// </summary>
		public struct MkMaster
		{
			public Class_Messkanal messkanal;
			public bool master;
		}

		/// <summary>
		/// Corrects up-down steps on the start picker that changed one field without carrying into
		/// the next one, then keeps the start not later than the end and stores the value.
		/// </summary>
		private void dateTimePicker_from_ValueChanged(object sender, System.EventArgs e)
		{
            // Values outside the picker's own range are ignored and the baseline is left
            // unchanged.
            if (dateTimePicker_from.Value < dateTimePicker_from.MinDate || dateTimePicker_from.Value > dateTimePicker_from.MaxDate) return;
            // Changed from December
            if (last_from.Month == 12 && dateTimePicker_from.Value.Month == 1 && last_from.Year == dateTimePicker_from.Value.Year)
            {
                // A step from December to January that kept the year is turned into a step into
                // the next year. Setting Value raises this handler again, and that second call
                // stores the result and updates last_from.
                dateTimePicker_from.Value = dateTimePicker_from.Value.AddYears(1); return;
            }
            // Changed to December
            if (last_from.Month == 1 && dateTimePicker_from.Value.Month == 12 && last_from.Year == dateTimePicker_from.Value.Year)
            {
                // The reverse step, January to December in the same year, goes back one year,
                // except when the old value was MinDate, which has no earlier year; then the
                // picker stays at MinDate.
                if (last_from == dateTimePicker_from.MinDate) dateTimePicker_from.Value = dateTimePicker_from.MinDate; else dateTimePicker_from.Value = dateTimePicker_from.Value.AddYears(-1);
                return;
            }
            // Changed to new month
            if (last_from.Day >= 20 && dateTimePicker_from.Value.Day <= 10 && last_from.Month == dateTimePicker_from.Value.Month)
            {
                // A day that wrapped from late in a month to early in the same month moves on to
                // the next month: 31 March stepped to 1 March becomes 1 April.
                dateTimePicker_from.Value = dateTimePicker_from.Value.AddMonths(1); return;
            }
            // Changed from new month
            if (last_from.Day <= 10 && dateTimePicker_from.Value.Day >= 20 && last_from.Month == dateTimePicker_from.Value.Month)
            {
                // A day that wrapped backwards becomes the last day of the previous month: 1 March
                // stepped to 31 March becomes 28 or 29 February, built as the first of the month
                // minus one day.
                if (last_from == dateTimePicker_from.MinDate) dateTimePicker_from.Value = dateTimePicker_from.MinDate;
                else dateTimePicker_from.Value = new System.DateTime(last_from.Year, last_from.Month, 1).AddDays(-1);
                return;
            }

            // A start later than the end pulls the end along; if even the end's maximum is too
            // early, both pickers are set to that maximum.
            if (dateTimePicker_from.Value > dateTimePicker_to.Value)
                if (dateTimePicker_from.Value <= dateTimePicker_to.MaxDate)
                    dateTimePicker_to.Value = dateTimePicker_from.Value;
                else
                    dateTimePicker_to.Value = dateTimePicker_from.Value = dateTimePicker_to.MaxDate;

            // The baseline is updated only here, after all corrections, so the next step is
            // compared with an accepted value.
            last_from = dateTimePicker_from.Value;
            if (!preventSave) DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_dateTimePicker_from", dateTimePicker_from.Value.ToString());
         }

		/// <summary>
		/// Applies the same wrap corrections to the end picker, except that the step into the next
		/// year is taken only if it stays within MaxDate. It then limits the end to today and keeps
		/// the start not later than the end.
		/// </summary>
		private void dateTimePicker_to_ValueChanged(object sender, System.EventArgs e)
		{
            // Changed from December
            if (last_to.Month == 12 && dateTimePicker_to.Value.Month == 1)
                if(last_to.Year == dateTimePicker_to.Value.Year)
                    { if(dateTimePicker_to.Value.AddYears(1)<=dateTimePicker_to.MaxDate) dateTimePicker_to.Value = dateTimePicker_to.Value.AddYears(1); return; }
            // Changed to December
            if (last_to.Month == 1 && dateTimePicker_to.Value.Month == 12)
                if (last_to.Year == dateTimePicker_to.Value.Year)
                {
                    { if (last_to == dateTimePicker_to.MinDate) dateTimePicker_to.Value = dateTimePicker_to.MinDate; else dateTimePicker_to.Value = dateTimePicker_to.Value.AddYears(-1); return; }
                }
            // Changed to new month
            if (last_to.Day >= 20 && dateTimePicker_to.Value.Day <= 10)
                if (last_to.Month == dateTimePicker_to.Value.Month)
                { dateTimePicker_to.Value = dateTimePicker_to.Value.AddMonths(1); return; }
            // Changed from new month
            if (last_to.Day <= 10 && dateTimePicker_to.Value.Day >= 20)
                if (last_to.Month == dateTimePicker_to.Value.Month)
                {
                    if (last_to == dateTimePicker_to.MinDate) dateTimePicker_to.Value = dateTimePicker_to.MinDate;
                    else dateTimePicker_to.Value = new System.DateTime(last_to.Year, last_to.Month, 1).AddDays(-1);
                    return;
                }

			// Any end value after today is cut back to today's midnight, even though MaxDate
			// itself was set to the current time in Load.
			if(dateTimePicker_to.Value>new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day))
                dateTimePicker_to.Value=new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
			// A start later than the new end is moved back to it, which again runs the start
			// picker's own checks.
			if(dateTimePicker_from.Value>dateTimePicker_to.Value)
				 dateTimePicker_from.Value = dateTimePicker_to.Value;

            last_to = dateTimePicker_to.Value;
            if(!preventSave) DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_dateTimePicker_to", dateTimePicker_to.Value.ToString());
        }

		/// <summary>
		/// Stores the chosen time mode and enables only the controls that mode uses: the time slots
		/// for index 0, the time grid and the Excel definition for indexes 1 and 2, and the carpet
		/// plot for index 1 only.
		/// </summary>
		private void comboBox_time_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (!preventSave) DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_comboBox_time", comboBox_time.SelectedIndex.ToString());
			groupBox_Time.Enabled = benutzerzeiten;

			// The grid gets a default selection when it becomes usable, because the export methods
			// use its index directly to pick a minute step.
			label_Zeitraster.Enabled = comboBox_Zeitraster.Enabled = comboBox_time.SelectedIndex == 1 || comboBox_time.SelectedIndex == 2;
			if (comboBox_Zeitraster.Enabled && comboBox_Zeitraster.SelectedIndex < 0)
				comboBox_Zeitraster.SelectedIndex = 0;
			checkBox_CarpetPlot.Enabled = comboBox_time.SelectedIndex == 1;
			if (!(checkBox_CarpetPlot.Enabled)) checkBox_CarpetPlot.Checked = false;
			checkBox_ExcelChannelDef.Enabled = comboBox_Zeitraster.Enabled;
			// Unchecking the definition box here runs its own handler, which shows the type boxes
			// again.
			if (!(checkBox_ExcelChannelDef.Enabled)) checkBox_ExcelChannelDef.Checked = false;
		}

		/// <summary>
		/// True for time mode 0, the user-defined time slots.
		/// </summary>
		private bool benutzerzeiten { get { return comboBox_time.SelectedIndex == 0; } }
		private bool grenzwertverletzungen { get { return comboBox_time.SelectedIndex == 5; } }

		/// <summary>
		/// Puts the logo on the clipboard for pasting into each sheet, asks for a target and starts
		/// the export. Cancelling a dialog leaves the form open; after an export the form closes.
		/// </summary>
		private void button_ok_Click(object sender, System.EventArgs e)
		{
            Clipboard.SetImage(Properties.Resources.Logo);

			string path;
			// The last chosen folder is preselected when one is stored.
			if((path = DB.dbGetOption(m_Project.Bezeichnung, "LastMonthReport_folderBrowserDialog_SelectedPath")) != string.Empty)
				folderBrowserDialog.SelectedPath = path;
            // For a project node each site gets its own file in the chosen folder, either per
            // composition of the channel definition or per site node.
            if (m_Node is Class_Projekt)
            {
				if(folderBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
					return;

				DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_folderBrowserDialog_SelectedPath", folderBrowserDialog.SelectedPath);

				button_ok.Enabled = false;
				if(checkBox_ExcelChannelDef.Checked)
					CreateMonthReportExcelList(folderBrowserDialog.SelectedPath);
				else
					foreach (Class_Standort node in m_Node.Nodes)
					{
						// File names follow project_site.xls; the loop stops after a site if
						// Cancel was pressed meanwhile.
						CreateReport(folderBrowserDialog.SelectedPath + "\\" + ((Class_Projekt)m_Node).Bezeichnung + "_" + node.Bezeichnung + ".xls", node);
						if (cancel)
							break;
					}
            }
			else if(checkBox_ExcelChannelDef.Checked)
			{
				if(folderBrowserDialog.ShowDialog(this) == DialogResult.Cancel)
					return;
				DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_folderBrowserDialog_SelectedPath", folderBrowserDialog.SelectedPath);
				button_ok.Enabled = false;
				CreateMonthReportExcelList(folderBrowserDialog.SelectedPath);
			}
            else
            {
                // Any other node without the definition writes one workbook to a file chosen by
                // the user.
                if (saveFileDialog.ShowDialog(((Button)sender).Parent) == DialogResult.Cancel)
                    return;

                button_ok.Enabled = false;
                CreateReport(saveFileDialog.FileName, m_Node);
            }
            // Closes the dialog once the report is written, whether it succeeded or not.
            Close();
		}

        /// <summary>
        /// Starts Excel and calls the generator for the current mode: CreateMonthReportAllData for
        /// indexes 1 and 2, CreateMonthReport for the rest. The generators quit Excel themselves;
        /// this method quits it only when an exception is raised.
        /// </summary>
        private void CreateReport(string FileName, TreeNode Node)
        {
            Excel.Application excelApp = null;
            try
            {
                Cursor = Cursors.WaitCursor;
                excelApp = new Excel.Application();
                if (comboBox_time.SelectedIndex == 1 || comboBox_time.SelectedIndex == 2)
                    CreateMonthReportAllData(FileName, excelApp, Node);
                else
                    CreateMonthReport(FileName, excelApp, Node);
            }
            catch (System.Exception ex)
            {
                Global.debug(ex);
                MessageBox.Show(ex.Message, language.Exception, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After a failure Excel is quit and its COM object released here, because the
                // generator did not get to do it.
                if (excelApp != null)
                    excelApp.Quit();
                Global.releaseObject(excelApp);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

		/// <summary>
		/// Runs the definition-based export for every site of the project, or only for m_Node when
		/// it is a site, sharing one database connection and one Excel instance across all sites.
		/// </summary>
		private void CreateMonthReportExcelList(string Path)
		{
			ADODB.Connection db = new ADODB.Connection();
			Excel.Application excelApp = new Excel.Application();
			// If the database cannot be opened the method reports this and ends before any
			// workbook is created.
			if(!DB.dbOpen(db, m_Project))
			{
				MessageBox.Show(language.DBOpen_Failed);
				return;
			}
			Cursor = Cursors.WaitCursor;
			foreach (Class_Standort node in m_Project.Nodes)
			{
				if (m_Node is Class_Standort && node != m_Node)
					continue;
				m_Project.PreventDoubleKill = true;
				// PreventDoubleKill stays set for the whole run and is reset after the connection
				// is closed.
				CreateMonthReportExcelList(Path, node, db, excelApp, m_Node.Nodes.IndexOf(node));
				if (cancel)
					break;
			}
			Cursor = Cursors.Default;

			// Connection, Excel instance and progress bar are released only after all sites are
			// done, since every site call reuses them.
			db.Close();
			m_Project.PreventDoubleKill = false;

			excelApp.Quit();
			Global.releaseObject(excelApp);
			Global.setProgressBar(0);
		}

		/// <summary>
		/// Writes one workbook for one site: for each composition of that site it queries the
		/// values, averages them into rows on the chosen time grid, can drop rows far from master
		/// readings, and adds a chart with limit bands when there are no masters.
		/// </summary>
		private void CreateMonthReportExcelList(string Path, Class_Standort Standort, ADODB.Connection db, Excel.Application ExcelApp, int ProgressSliceNum)
		{
			// Each site gets an equal share of the progress bar: with 4 sites, the site with slice
			// number 2 covers 50 % to 75 %.
			double ProgressSlice = 1d / m_Project.Nodes.Count;
			double ProgressStart = 100d * ProgressSliceNum * ProgressSlice;

			List<MkComposition> siteList = ExcelMkList.SiteList(Standort);
			// Sites without compositions produce no file at all.
			if(siteList.Count == 0)return;

			string filename = Path + "\\" + m_Project.Bezeichnung + "_" + Standort.Bezeichnung + ".xls";
			string action = "";

			// The time grid in minutes by comboBox_Zeitraster index; 0 means records are not
			// grouped into grid steps.
			var qTimeSpan = (new int[] { 0, 5, 15, 30, 60 })[comboBox_Zeitraster.SelectedIndex];
			List<string> xlWorksheetNames = new List<string>();
			// Number of months from start to end, both included: November 2020 to February 2021
			// gives 2 − 11 + 12 + 1 = 4.
			int monthCount = (dateTimePicker_to.Value.Month - dateTimePicker_from.Value.Month + 12*(dateTimePicker_to.Value.Year - dateTimePicker_from.Value.Year)) + 1;
			Excel.Workbook xlBook = ExcelApp.Workbooks.Add(Type.Missing);
			Excel.Worksheet xlWorksheet = null;
			int xlWsNum = 0;

			ADODB.Recordset showDatenRs = new ADODB.Recordset();
			// The clipboard is cleared so that the check before each paste puts the logo back on
			// it.
			Clipboard.Clear();
			foreach (MkComposition mkc in siteList)
			{
				double ProgressSliceModul = ProgressSlice / (siteList.Count);
				double ProgressModul = ProgressStart + 100d * siteList.IndexOf(mkc) * ProgressSliceModul;

				// IDs of master channels; their readings decide which rows survive the filter
				// further down.
				List<long> masterIDs = new List<long>();
				foreach (MkMaster mkm in mkc.mkmList)
					if (mkm.master)
						masterIDs.Add(mkm.messkanal.ID);

				// Index 2 queries the whole range once and writes one sheet per composition; index
				// 1 queries and writes one sheet per month inside the loop below.
				if (comboBox_time.SelectedIndex == 2)
				{
                    string qry = "";
                    foreach (MkMaster mkm in mkc.mkmList)
						qry += (qry == "" ? "" : " or ") + "KanalID = " + mkm.messkanal.ID.ToString();

					// DateDiff("s", Zeitstempel, t) <= 0 keeps records at or after t, and > 0
					// keeps records before it, so the range runs from the start up to one month
					// after the end. Local picker times are converted to UTC for the query.
					if (!DB.rsOpen(db, showDatenRs,
						"T_LogMessdaten WHERE (" + qry + ") AND (DateDiff(\"s\",[Zeitstempel], '" + dateTimePicker_from.Value.ToUniversalTime() + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" + dateTimePicker_to.Value.AddMonths(1).ToUniversalTime() + "') > 0) order by Zeitstempel"))
					{
						Global.debug("Unable to open " + qry);
						continue;
					}
					if (showDatenRs.RecordCount == 0)
					{
						showDatenRs.Close();
						continue;
					}
					// Sheets are counted only when a composition has data, so the workbook's first
					// existing sheet is reused before new ones are added.
					xlWsNum++;
					if (xlWsNum > 1)
						xlWorksheet = (Excel.Worksheet)xlBook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
					else
						xlWorksheet = (Excel.Worksheet)xlBook.Worksheets.get_Item(xlWsNum);
				}
				else
					ProgressSliceModul = ProgressSliceModul / monthCount;

				// Outside index 2 each composition's share is split again by the number of months,
				// so every month advances the bar by an equal step.
				int monthNum = 0;
				for (DateTime month = dateTimePicker_from.Value; month <= dateTimePicker_to.Value; month = month.AddMonths(1))
				{
					if (comboBox_time.SelectedIndex == 2)
					{
						// Setting month to the end value lets the loop body run once, using the
						// recordset opened above for the whole range.
						month = dateTimePicker_to.Value; //Ausstieg aus Schleife
						Global.setProgressBar(ProgressModul + ProgressSliceModul);
					}
					else
					{
						// The month's base position is its number within all composition and month
						// steps of this site.
						ProgressModul = ProgressStart + 100d * (siteList.IndexOf(mkc) * monthCount + monthNum++) * ProgressSliceModul;
						string qry = "";
                        foreach (MkMaster mkm in mkc.mkmList)
                            qry += (qry == "" ? "" : " or ") + "KanalID = " + mkm.messkanal.ID.ToString();

						if (!DB.rsOpen(db, showDatenRs,
							"T_LogMessdaten WHERE (" + qry + ") AND (DateDiff(\"s\",[Zeitstempel], '" + month.ToUniversalTime() + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" + month.AddMonths(1).ToUniversalTime() + "') > 0) order by Zeitstempel"))
						{
							Global.debug("Unable to open " + qry);
							continue;
						}
						Global.setProgressBar(ProgressModul + ProgressSliceModul * 2);
						
						if (showDatenRs.RecordCount == 0)
						{
							showDatenRs.Close();
							continue;
						}
					}
					// Lets the UI handle clicks, so Cancel can take effect between months.
					System.Windows.Forms.Application.DoEvents();
					if (cancel)
						break;

					try
					{
						var Rows = new List<object[]>();
                        var mkmWarnings = new List<bool[]>();
                        if (comboBox_time.SelectedIndex == 1)
						{
							xlWsNum++;
							if (xlWsNum > 1)
								xlWorksheet = (Excel.Worksheet)xlBook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
							else
								xlWorksheet = (Excel.Worksheet)xlBook.Worksheets.get_Item(xlWsNum);
						}
						// Excel limits sheet names to 31 characters; in month mode a "MMM yy "
						// prefix of 7 characters leaves 24 for the module path.
						int maxChars = comboBox_time.SelectedIndex == 1 ? 24 : 31;
                        string name = mkc.mkmList[0].messkanal.Modul.FullSlashName;
                        // Keeps the end of the module path, which is the most specific part, and
                        // replaces "/" because Excel does not allow it in sheet names.
                        string shortName = (comboBox_time.SelectedIndex == 1 ? month.ToString("MMM yy") + " " : "") + (name.Length > maxChars ? name.Substring(name.Length - maxChars) : name).Replace("/", "_");
						int xlWorksheetNameNum = 1;
						maxChars -= 3;
						// Repeated names get a three-digit counter and three fewer path
						// characters, so "Jan 21 " plus "001" plus the path still fit in 31
						// characters.
						while (xlWorksheetNames.Contains(shortName))
							shortName = (comboBox_time.SelectedIndex == 1 ? month.ToString("MMM yy") + " " : "") + (xlWorksheetNameNum++).ToString("000") + (name.Length > maxChars ? name.Substring(name.Length - maxChars) : name).Replace("/", "_");
						xlWorksheetNames.Add(shortName);
						xlWorksheet.Name = shortName;
						Global.actionList.Add(action = "Export " + xlWorksheet.Name);
						// Channels defines the column order: the n-th channel of the composition
						// goes to column n + 1, below its name in row 9, and is listed with its
						// full path in row n + 3.
						List<long> Channels = new List<long>();

                        foreach (MkMaster mkm in mkc.mkmList)
                        { 
                            Channels.Add(mkm.messkanal.ID);
                            // Channels of a TCheck module that are Class_RealerMesskanal get a
                            // "TCM: " prefix; the chart code later finds their series by this
                            // prefix.
                            string modName = (mkm.messkanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && mkm.messkanal is Class_RealerMesskanal ? "TCM: " : "");
                            xlWorksheet.Cells[9, Channels.Count + 1] = modName + mkm.messkanal.Bezeichnung;
                            xlWorksheet.Cells[Channels.Count + 3, 4] = language.Messkanal;
                            xlWorksheet.Cells[Channels.Count + 3, 6] = mkm.messkanal.FullSlashName;
                        }
						try
						{
							// Another process may have replaced the clipboard, so the logo is put
							// back before pasting; a failed paste is only logged.
							if (!Clipboard.ContainsImage())
								Clipboard.SetImage(Properties.Resources.Logo);
							xlWorksheet.Paste(xlWorksheet.Cells[1, 1], Type.Missing);
						}
						catch (Exception ex)
						{
							Global.debug(ex);
						}
						xlWorksheet.get_Range(xlWorksheet.Cells[1, 1], xlWorksheet.Cells[1, 1]).EntireColumn.ColumnWidth = 20;
						xlWorksheet.get_Range(xlWorksheet.Cells[1, 2], xlWorksheet.Cells[1, 16]).EntireColumn.ColumnWidth = 15;
						xlWorksheet.Cells[2, 4] = language.MonthReport + ": " + name;
						xlWorksheet.Cells[3, 4] = language.Messzeiten + ":";
						xlWorksheet.Cells[3, 6] = comboBox_time.SelectedItem;

                        // Collects the local timestamp of every record that comes from a master
                        // channel, in record order and so in time order.
                        List<DateTime> qualGVs = new List<DateTime>(); //Liste mit Zeiten in denen ein Grenzwert überschritten wurde

						showDatenRs.MoveFirst();

						DateTime checkTime = DateTime.MinValue;
						int count = 0;
						// The bar is updated about every 1 % of the records; fewer than 100
						// records would give 0, so the step is at least 1.
						int progressModulo = showDatenRs.RecordCount / 100;
                        if (progressModulo == 0)
                            progressModulo = 1;
						int i = 0;

						// Row holds the time in element 0 and one averaged value per channel; the
						// sum and count arrays collect the readings of the current grid step.
						var Row = new object[Channels.Count + 1];
						var valueSum = new double[Channels.Count];
						var valueCount = new int[Channels.Count];
                        var warnings = new bool[Channels.Count];
						Array.Clear(valueSum, 0, valueSum.Length);
						Array.Clear(valueCount, 0, valueCount.Length);
                        Array.Clear(warnings, 0, valueCount.Length);

                        // The first record's time is floored to the grid without adding a step, so
                        // the first record already opens a row that holds no values and is
                        // therefore not kept.
                        checkTime = (DateTime)showDatenRs.Fields["Zeitstempel"].Value;
                        if (qTimeSpan > 0)
                        {
                            i = checkTime.Minute / qTimeSpan;
                            checkTime = checkTime.Date.AddHours((int)checkTime.TimeOfDay.TotalHours).AddMinutes(i * qTimeSpan);
                        }

                        // Records arrive ordered by time. Readings are summed per channel until a
                        // record reaches checkTime, the end of the current grid step; then a row
                        // is closed and a new step begins.
                        while (!showDatenRs.EOF && !cancel)
						{
                            Int64 kanalID = (Int32)showDatenRs.Fields["KanalID"].Value;
							DateTime zeitstempel = (DateTime)showDatenRs.Fields["Zeitstempel"].Value;
							// With grid 0, checkTime equals the last record's time, so every
							// record opens a new row, including records with the same timestamp.
							if ((DateTime)showDatenRs.Fields["Zeitstempel"].Value >= checkTime) // Neue Zeile in Excel
							{
                                bool zeileMitDaten = false;
                                for (int j = 0; j < valueSum.Length; j++)
								{
									if (valueCount[j] > 0)
                                    {
                                        // Each channel's value is the scaled mean of its raw
                                        // readings in the step; channels without readings get an
                                        // empty cell.
                                        Row[j + 1] = mkc.mkmList[j].messkanal.SkalierterWert(valueSum[j] / valueCount[j]);
                                        zeileMitDaten = true;
                                    }
									else
										Row[j + 1] = "";
								}
                                if (zeileMitDaten)
                                {
                                    // The row is stamped with the start of its step in local time:
                                    // with a 15-minute grid, the step ending at 10:45 is stamped
                                    // 10:30.
                                    Row[0] = checkTime.AddMinutes(-qTimeSpan).ToLocalTime();
                                    Rows.Add(Row);
									// Fresh arrays are needed because the filled ones are now held
									// by Rows and mkmWarnings; overwriting them would change rows
									// already stored.
									Row = new object[Channels.Count + 1];
                                    mkmWarnings.Add(warnings);
                                    warnings = new bool[Channels.Count];
                                    Array.Clear(warnings, 0, valueCount.Length);
                                }
                                Array.Clear(valueSum, 0, valueSum.Length);
								Array.Clear(valueCount, 0, valueCount.Length);
                                // When the step had no data, nothing was stored and the same Row
                                // array is cleared and reused.
                                Array.Clear(Row, 0, Row.Length);

                                // The new step starts from the current record, floored to the grid
                                // and then moved one step on: 10:37 on a 15-minute grid gives i =
                                // 2, floor 10:30, end 10:45.
                                checkTime = (DateTime)showDatenRs.Fields["Zeitstempel"].Value;
                                if (qTimeSpan > 0)
                                {
                                    i = checkTime.Minute / qTimeSpan;
                                    checkTime = checkTime.Date.AddHours((int)checkTime.TimeOfDay.TotalHours).AddMinutes(i * qTimeSpan);
                                }

								checkTime = checkTime.AddMinutes(qTimeSpan);
							}
                            
                            // Only records with a non-negative KanalID are added; the query only
                            // returns the composition's channels, so IndexOf finds a column.
                            if(kanalID >= 0)
                            {
                                try
                                {
                                    double dzWert = (double)showDatenRs.Fields["Wert"].Value;
                                    int X = Channels.IndexOf(kanalID);
                                    valueSum[X] = valueSum[X] + dzWert;
                                    valueCount[X] = valueCount[X] + 1;
                                    if (masterIDs.Contains(kanalID))
                                        qualGVs.Add(zeitstempel.ToLocalTime());

									// A reading that violates its channel's limits marks that cell
									// for red colouring, but only when the limit option is
									// checked.
									if (checkBox_Grenzwertverletzung.Checked && mkc.mkmList[X].messkanal.Grenzwertverletzung(dzWert, true))
                                        warnings[X] = true;
                                }
								catch (Exception ex)
								{
									Global.debug(ex);
								}
							}
							showDatenRs.MoveNext();
							// The reading phase moves this step's bar from 3 to 10 of its 100
							// parts.
							if (count++ % progressModulo == 0)
							{
								Global.setProgressBar(ProgressModul + ProgressSliceModul * (3 + 7d * count / showDatenRs.RecordCount));
								System.Windows.Forms.Application.DoEvents();
							}
						}

                        // Letzten Wert als neue Zeile rausschreiben
                        {
                            {
                                // The last step is never closed inside the loop, so its row is
                                // built here with the same rules.
                                bool zeileMitDaten = false;
                                for (int j = 0; j < valueSum.Length; j++)
                                {
                                    if (valueCount[j] > 0)
                                    {
                                        Row[j + 1] = mkc.mkmList[j].messkanal.SkalierterWert(valueSum[j] / valueCount[j]);
                                        zeileMitDaten = true;
                                    }
                                    else
                                        Row[j + 1] = "";
                                }
                                if (zeileMitDaten)
                                {
                                    Row[0] = checkTime.AddMinutes(-qTimeSpan).ToLocalTime();
                                    Rows.Add(Row);
                                    mkmWarnings.Add(warnings);
                                }
                            }
                        }

                        //Zeilen die keine Grenzwertverletzungen beinhalten löschen
                        if (masterIDs.Count > 0 && qualGVs.Count > 0)
                        {
                            // Half-width in minutes of the time window kept around each master
                            // reading, chosen by the grid index: a 15-minute grid keeps rows
                            // within 45 minutes either side.
                            int intervall = new int[] { 15, 15, 45, 90, 180 }[comboBox_Zeitraster.SelectedIndex];
                            int qgvCounter = 0;
                            DateTime von = qualGVs[qgvCounter].AddMinutes(-intervall);
                            DateTime bis = qualGVs[qgvCounter].AddMinutes(intervall);

                            int keepCounter = 0;
                            int deleteCounterN = Rows.Count;
                            int progressModuloDel = deleteCounterN / 10;
                            if (progressModuloDel == 0)
                                progressModuloDel = 1;

                            // One pass over the time-ordered rows: the window moves on to later
                            // master readings while a row lies after the current window, rows
                            // inside the window are kept, and all others are removed with their
                            // warning flags.
                            for (int j = 0; j < Rows.Count; )
                            {
                                keepCounter++;
                                DateTime row = (DateTime)Rows[j][0];
                                // Master times are ascending, so the index only moves forward;
                                // after the last master time every later row lies outside and is
                                // removed.
                                while (row > bis && qgvCounter < qualGVs.Count - 1)
                                {
                                    qgvCounter++;
                                    von = qualGVs[qgvCounter].AddMinutes(-intervall);
                                    bis = qualGVs[qgvCounter].AddMinutes(intervall);
                                }

                                if (row >= von && row <= bis)
                                    j++;
                                else
                                {
                                    Rows.RemoveAt(j);
                                    mkmWarnings.RemoveAt(j);
                                }

                                if (keepCounter % progressModuloDel == 0)
                                {
                                    Global.setProgressBar(ProgressModul + ProgressSliceModul * (10 + 10d * keepCounter / deleteCounterN));
                                    System.Windows.Forms.Application.DoEvents();
                                }
                            }
                        }

                        if (Rows.Count > 0)
						{
							// All rows are copied into one two-dimensional array and written to
							// the sheet in a single Range assignment starting at row 10 instead of
							// cell by cell.
							object[,] excelRows = new object[Rows.Count, Row.Length];
							int xlRowNr = 0;
							foreach (var Row2 in Rows)
							{
								int xlColNr = 0;
								foreach (var xlCell in Row2)
									excelRows[xlRowNr, xlColNr++] = xlCell;
								xlRowNr++;
							}

							var xlRange = xlWorksheet.get_Range(xlWorksheet.Cells[10, 1], xlWorksheet.Cells[9 + Rows.Count, Row.Length]);
							xlRange.Value = excelRows;

                            // Red fill marks each cell whose step contained a limit violation;
                            // data starts at row 10 and column 2, matching the array written
                            // above.
                            for (int j = 0; j < mkmWarnings.Count; j++)
                            {
                                for (int k = 0; k < mkmWarnings[j].Length; k++)
                                    if (mkmWarnings[j][k])
                                        xlWorksheet.get_Range(xlWorksheet.Cells[10 + j, 2 + k], xlWorksheet.Cells[10 + j, 2 + k]).Interior.Color = (int)Excel.XlRgbColor.rgbRed;

                                if (j % 100 == 0)
							        Global.setProgressBar(ProgressModul + ProgressSliceModul * (20 + 60d * j / mkmWarnings.Count));
                            }
						}

						Global.setProgressBar(ProgressModul + ProgressSliceModul * 80);

						// Font size and the date format cover the header row 9 through the data
						// rows; column 1 holds the timestamps.
						xlWorksheet.get_Range(xlWorksheet.Cells[1, 1], xlWorksheet.Cells[10 + Rows.Count, 16]).Font.Size = 8;
						xlWorksheet.get_Range(xlWorksheet.Cells[9, 1], xlWorksheet.Cells[10 + Rows.Count, 1]).NumberFormat = "dd/mm/yyyy hh:mm:ss";

						// A chart is only drawn for compositions without master channels and with
						// at least three rows.
						if (masterIDs.Count == 0 && Rows.Count > 2)
						{
							double alarmMin, alarmMax, warnMin, warnMax;
							Form_Vergleichsgrafik.GraphInfo gi;
							// Combines the limits of all channels in the composition; a limit that
							// is unset or differs between channels counts as missing.
							getGwGiValues(mkc, out gi, out alarmMin, out alarmMax, out warnMin, out warnMax);

							bool isamin = !(double.IsNaN(alarmMin)) && !(double.IsInfinity(alarmMin));
							bool isamax = !(double.IsNaN(alarmMax)) && !(double.IsInfinity(alarmMax));
							bool iswmin = !(double.IsNaN(warnMin)) && !(double.IsInfinity(warnMin));
							bool iswmax = !(double.IsNaN(warnMax)) && !(double.IsInfinity(warnMax));
							bool isgw = isamin || isamax || iswmin || iswmax;
							// The band heights go into the column after the channel columns, with
							// one more column of spacing when bands exist.
							int gwOffset = mkc.mkmList.Count + (isgw ? 1 : 0);

							var XlObjects = xlWorksheet.ChartObjects(Type.Missing);
							// The chart starts 112 points from the left, moves 84 points further
							// right per channel (5.6 × 15), and is 1000 × 500 points in size.
							var XlObject = XlObjects.Add(112 + mkc.mkmList.Count * 5.6 * 15, 130, 1000, 500);
							var XlChart = XlObject.Chart;
							var xlAxis = xlWorksheet.get_Range(xlWorksheet.Cells[9, 1], xlWorksheet.Cells[10 + Rows.Count, 1 + mkc.mkmList.Count]);
							XlChart.SetSourceData(xlAxis);
							// Row 9 gives the series names and column 1 the X values; empty cells
							// are bridged by interpolated lines.
							XlChart.ChartType = Excel.XlChartType.xlXYScatterLinesNoMarkers;
							XlChart.DisplayBlanksAs = Excel.XlDisplayBlanksAs.xlInterpolated;
							var XlSeries = XlChart.SeriesCollection(Type.Missing);

							// Series of TCheck module channels are switched to markers only,
							// matched by the "TCM: " name prefix written into row 9.
							foreach (var mkm in mkc.mkmList)
								if (mkm.messkanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
									try
									{
										foreach (Excel.Series serie in XlSeries)
											if (serie.Name == "TCM: " + mkm.messkanal.Bezeichnung)
												serie.ChartType = Excel.XlChartType.xlXYScatter;
									}
									catch (Exception ex)
									{
										Global.debug(ex);
									}

							// Draws the limit zones as five stacked, partly transparent columns on
							// the secondary axis. Each column's value is the height of one zone,
							// stored in rows 11 to 15 of the spare column.
							if (isgw)
							{
								var ws = xlWorksheet;
								ws.Cells[10, gwOffset + 2] = language.Grenzwerte;
								int[] colors = new int[] { 255, 8421504, 16777215, 8421504, 255 };
								// Every existing legend entry is marked with a shadow before the
								// band series are added, so the new entries can be told apart
								// afterwards.
								foreach (Excel.LegendEntry le in XlChart.Legend.LegendEntries(Type.Missing))
									le.LegendKey.Shadow = true;

								for (int i2 = 0; i2 < 5; i2++)
								{
									Global.setProgressBar(ProgressModul + ProgressSliceModul * (80 + 10d * (i2 + 1) / 5));
									var XlSerie = XlSeries.NewSeries();
									XlSerie.AxisGroup = Excel.XlAxisGroup.xlSecondary;
									XlSerie.Name = "GW_" + (new string[] { "AlarmMin", "WarnMin", "Good", "WarnMax", "AlarmMax" })[i2];
									XlSerie.Values = ws.get_Range(ws.Cells[11 + i2, gwOffset + 2], ws.Cells[11 + i2, gwOffset + 2]);
									XlSerie.ChartType = Excel.XlChartType.xlColumnStacked;
									XlSerie.Format.Fill.ForeColor.RGB = colors[i2];
									XlSerie.Format.Fill.Transparency = (2f / 3f);
								}

								// Entries without the mark, or whose key cannot be read, belong to
								// the band series and are deleted, which keeps the bands out of
								// the legend; the marks are removed again.
								var attachedShadows = new List<Excel.LegendEntry>();
								foreach (Excel.LegendEntry le in XlChart.Legend.LegendEntries(Type.Missing))
								{
									try
									{
										if (!le.LegendKey.Shadow)
											attachedShadows.Add(le);
										le.LegendKey.Shadow = false;
									}
									catch
									{
										attachedShadows.Add(le);
									}
								}
								attachedShadows.ForEach(le => le.Delete());

								// The secondary axis spans exactly the height of the primary
								// range, so stacked heights that start at 0 line up with primary
								// values that start at GraphMin.
								var xlAxisSecondary = XlChart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlSecondary);
								xlAxisSecondary.MaximumScale = gi.GraphMax - gi.GraphMin;
								xlAxisSecondary.MinimumScale = 0;
								xlAxisSecondary.TickLabelPosition = Excel.XlTickLabelPosition.xlTickLabelPositionNone;
								XlChart.ChartGroups(1).GapWidth = 0;
								// Each zone height is the distance from the running top to the
								// next limit. With range 0 to 40 and limits 5, 10, 25 and 30 the
								// five cells get 5, 5, 15, 5 and 10, which add up to 40.
								double pos = gi.GraphMin;
								double value = isamin ? (alarmMin > pos) ? (alarmMin - pos) : 0 : 0;
								ws.Cells[11, gwOffset + 2] = value;
								pos += value;

								value = iswmin ? (warnMin > pos) ? (warnMin - pos) : 0 : 0;
								ws.Cells[12, gwOffset + 2] = value;
								pos += value;
								// Without a maximum warning limit the good zone reaches up to the
								// maximum alarm limit, or without one to the top of the range.
								value = iswmax ? (warnMax > pos) ? (warnMax - pos) : 0 : isamax ? (alarmMax > pos) ? (alarmMax - pos) : 0 : gi.GraphMax - pos;
								ws.Cells[13, gwOffset + 2] = value;
								pos += value;
								value = isamax ? (alarmMax > pos) ? (alarmMax - pos) : 0 : gi.GraphMax - pos;
								ws.Cells[14, gwOffset + 2] = value;
								pos += value;
								// The top zone fills whatever is left up to GraphMax, and never
								// becomes negative.
								ws.Cells[15, gwOffset+2] = (gi.GraphMax) > pos ? gi.GraphMax - pos : 0;
							}
							var xlAxisPrymary = XlChart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary);
							// The category axis crosses at the shared base line when all channels
							// have the same one, otherwise at the axis minimum.
							if (gi.GraphBaseEqual)
								xlAxisPrymary.CrossesAt = gi.GraphBase;
							else
								xlAxisPrymary.CrossesAt = xlAxisPrymary.MinimumScale;
							xlAxisPrymary.MaximumScale = gi.GraphMax;
							xlAxisPrymary.MinimumScale = gi.GraphMin;

							var xlAxisCategory = XlChart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
							xlAxisCategory.TickLabels.NumberFormat = "dd/MM/yy";

							// The carpet images are placed below the chart's left edge;
							// doCarpetPlot returns at once unless the carpet option is checked.
							doCarpetPlot(showDatenRs, mkc.mkList, xlWorksheet, 112 + mkc.mkmList.Count * 5.6f * 15);
						}

						// The recordset is closed here after the carpet plot has also read it; the
						// next month or composition opens it again.
						showDatenRs.Close();
						Global.releaseObject(xlWorksheet);
					}
					catch (Exception ex)
					{
						// An error only skips this month or composition; the finally block still
						// removes its entry from the action list.
						Global.debug(ex);
						continue;
					}
					finally
					{
						Global.actionList.Remove(action);

					}
				}
			}

			// The site's bar is set to 97 % of its slice before saving.
			Global.setProgressBar(ProgressStart + 97 * ProgressSlice);
			Global.actionList.Add("Save " + filename);
            ExcelApp.DisplayAlerts = false;

            bool succ = false;
            // Saving repeats until it works or the user chooses Cancel in the error box, for
            // example while the file is open elsewhere.
            while (!succ)
            {
                try
                {
                    xlBook.SaveAs(filename, Excel.XlFileFormat.xlWorkbookNormal, Type.Missing, Type.Missing, false, false, Excel.XlSaveAsAccessMode.xlNoChange, Excel.XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    succ = true;
                }
                catch (Exception e)
                {
                    Global.debug(e);
                    if (MessageBox.Show(e.Message, language.Form_LogIt_Open_File_Error, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                        succ = true;
                }
            }

			Global.releaseObject(xlBook);
			Global.actionList.Remove("Save " + filename);
			Global.setProgressBar(ProgressStart + 97 * ProgressSlice);
		}

		/// <summary>
		/// Quarter-hour of the day, 0 to 95: 13:40 is 820 minutes, 820 / 15 gives 54.
		/// </summary>
		private static byte QHour(DateTime zeitstempel)
		{
			return (byte)(zeitstempel.TimeOfDay.TotalMinutes / 15);
		}

		/// <summary>
		/// For each Celsius channel in the list it averages the recordset's values per quarter hour
		/// of each local day, renders them with Class_Carpet on the hidden panel, and inserts the
		/// picture into the sheet, one image below the other.
		/// </summary>
		private void doCarpetPlot(ADODB.Recordset showDatenRs, List<Class_Messkanal> mkl, Excel.Worksheet Worksheet, float xPos)
		{
			try
			{
			if (!checkBox_CarpetPlot.Checked)
				return;

			if (mkl.Count == 0)
				return;

			// Each image is placed height plus 10 points lower than the previous one, so the first
			// one lands at 50 plus the panel height.
			float CarpetPlot_yPos = 40;
			Seldarel.AlnoNex.Class_Carpet carpet = new Class_Carpet(panel_Carpet);
			int defaultSharpen = 0;
			// Sharpen level and scale type come from the registry; without a stored value the
			// sharpen level is 0 and the scale is LimitScale.
			if (!Global.registryGetOptionValue<int>(out defaultSharpen, Global.RegKey.LAST_SELECTED_CARPET_SHARPEN))
				defaultSharpen = 0;

			Class_Carpet.ScaleType st = Class_Carpet.ScaleType.LimitScale;
			if (Global.registryGetOption(Global.RegKey.LAST_SELECTED_CARPET_PLOT_TYPE) == "Anzeigenskala")
				st = Class_Carpet.ScaleType.DisplayScale;

			foreach (Class_Messkanal k in mkl)
			{
				if (k.Einheit == Class_Messkanal.EINHEIT.GradCelsius)
				{
					// The filter limits the shared recordset to this channel's records, so its
					// RecordCount is the count for this channel alone.
					showDatenRs.Filter = "KanalID = " + k.ID;
					if (showDatenRs.RecordCount == 0)
						continue;

					double avgValue = 0;
					DateTime avgChecktime = DateTime.MinValue, zeitstempel;
					byte avgChecktimeQHour = 0;
					DateTime avgChecktimeHDayOnly = DateTime.MinValue;
					ushort avgValueCount = 0;

					showDatenRs.MoveFirst();
					zeitstempel = (DateTime)showDatenRs.Fields["Zeitstempel"].Value;
					// The carpet is initialised with the channel's first timestamp before any
					// quarter-hour value is added.
					carpet.Init(zeitstempel, k, st, (byte)defaultSharpen, true);
					while (!showDatenRs.EOF)
					{
						if(cancel)
							break;
						try
						{
							zeitstempel = ((DateTime)showDatenRs.Fields["Zeitstempel"].Value).ToLocalTime();
						}
						catch (Exception ex)
						{
							Global.debug(ex);
							showDatenRs.MoveNext();
							continue;
						}
						// The first readable record sets the first quarter hour and day to
						// average.
						if (avgChecktimeHDayOnly == DateTime.MinValue)
						{
							avgChecktimeQHour = QHour(zeitstempel);
							avgChecktimeHDayOnly = new DateTime(zeitstempel.Year, zeitstempel.Month, zeitstempel.Day);
						}

						// A new quarter hour or a new day closes the current average: readings at
						// 13:40 and 13:44 share slot 54, and 13:45 starts slot 55.
						if (avgChecktimeQHour != QHour(zeitstempel) || avgChecktimeHDayOnly != zeitstempel.Date)
						{
							carpet.Add(avgChecktimeHDayOnly, avgChecktimeQHour, avgValue / avgValueCount);
							avgValueCount = 0;
							avgValue = 0;
							avgChecktimeQHour = QHour(zeitstempel);
							avgChecktimeHDayOnly = new DateTime(zeitstempel.Year, zeitstempel.Month, zeitstempel.Day);
						}

						// The mean is taken over scaled values, not raw ones.
						avgValue += k.SkalierterWert((double)showDatenRs.Fields["Wert"].Value);
						avgValueCount += 1;
						showDatenRs.MoveNext();
					}
					// Letzten Wert noch rausschreiben
					carpet.Add(avgChecktimeHDayOnly, avgChecktimeQHour, avgValue / avgValueCount);

					{
						// The panel is shown only while the image is drawn and saved, then hidden
						// again; the temporary carpet.jpg in the documents folder is inserted and
						// deleted.
						panel_Carpet.Visible = true;
						carpet.Refresh();
						carpet.Save(Global.MyDocuments + "\\carpet");
						Worksheet.Shapes.AddPicture(Global.MyDocuments + "\\carpet.jpg", 
							Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoCTrue, 
							xPos, CarpetPlot_yPos += (panel_Carpet.Height + 10), panel_Carpet.Width, panel_Carpet.Height);
						panel_Carpet.Visible = false;
						System.IO.File.Delete(Global.MyDocuments + "\\carpet.jpg");

						if (cancel)
							return;

						// Clears the carpet before the next channel; from here on the scale passed
						// is DisplayScale.
						carpet.Clear(k, Class_Carpet.ScaleType.DisplayScale);
					}
				}
			}
			}
			catch (Exception ex)
			{
				Global.debug(ex);
			}
		}

		/// <summary>
		/// Resets the limit outputs to NaN and creates an empty GraphInfo, then merges every
		/// channel of the composition into them through getGwVGialues.
		/// </summary>
		private static void getGwGiValues(MkComposition mkc, out Form_Vergleichsgrafik.GraphInfo gi, out double alarmMin, out double alarmMax, out double warnMin, out double warnMax)
		{
			alarmMin = double.NaN;
			alarmMax = double.NaN;
			warnMin = double.NaN;
			warnMax = double.NaN;
			gi = new Form_Vergleichsgrafik.GraphInfo();
			foreach (MkMaster mkm in mkc.mkmList)
				getGwVGialues(mkm.messkanal, ref gi, ref alarmMin, ref alarmMax, ref warnMin, ref warnMax);
		}

		/// <summary>
		/// Same merge as above for a plain channel list, as used by CreateMonthReportAllData.
		/// </summary>
		private static void getGwGiValues(List<Class_Messkanal> mkl, out Form_Vergleichsgrafik.GraphInfo gi, out double alarmMin, out double alarmMax, out double warnMin, out double warnMax)
		{
			alarmMin = double.NaN;
			alarmMax = double.NaN;
			warnMin = double.NaN;
			warnMax = double.NaN;
			gi = new Form_Vergleichsgrafik.GraphInfo();
			foreach (Class_Messkanal mk in mkl)
				getGwVGialues(mk, ref gi, ref alarmMin, ref alarmMax, ref warnMin, ref warnMax);
		}

        /// <summary>
        /// Merges one channel into the combined limits and graph range. NaN means no limit seen
        /// yet; once two active channels report different limits, the value becomes negative
        /// infinity, and the callers then treat that limit as missing.
        /// </summary>
        private static void getGwVGialues(Class_Messkanal mk, ref Form_Vergleichsgrafik.GraphInfo gi, ref double alarmMin, ref double alarmMax, ref double warnMin, ref double warnMax)
		{
			Alarm warning = mk.alarmList[AlarmTyp.Warning];
			Alarm alarm = mk.alarmList[AlarmTyp.Alarm];

			if (warning.Active)
			{
                // The first active channel takes over its limit as is. A later channel with a
                // different, non-NaN limit marks the combined limit as conflicting: minimum
                // warning limits 5 and 8 give negative infinity.
                if (double.IsNaN(warnMin)) warnMin = warning.MinGrenzwert;
                else if (!double.IsNaN(warning.MinGrenzwert) && warnMin != warning.MinGrenzwert) warnMin = double.NegativeInfinity;

                if (double.IsNaN(warnMax)) warnMax = warning.MaxGrenzwert;
                else if (!double.IsNaN(warning.MaxGrenzwert) && warnMax != warning.MaxGrenzwert) warnMax = double.NegativeInfinity;
			}

			if (alarm.Active)
			{
                if (double.IsNaN(alarmMin)) alarmMin = alarm.MinGrenzwert;
                else if (!double.IsNaN(alarm.MinGrenzwert) && alarmMin != alarm.MinGrenzwert) alarmMin = double.NegativeInfinity;

                if (double.IsNaN(alarmMax)) alarmMax = alarm.MaxGrenzwert;
                else if (!double.IsNaN(alarm.MaxGrenzwert) && alarmMax != alarm.MaxGrenzwert) alarmMax = double.NegativeInfinity;
			}

			// The graph range widens to include every channel's Y scale.
			if (gi.GraphMax < mk.graphScale.MaxYValue) gi.GraphMax = mk.graphScale.MaxYValue;
			if (gi.GraphMin > mk.graphScale.MinYValue) gi.GraphMin = mk.graphScale.MinYValue;
            // The first channel sets the base line; any later channel with another base line
            // clears GraphBaseEqual.
            if (!gi.GraphBaseInitialized)
            {
                gi.GraphBase = mk.graphScale.BaseYLine;
                gi.GraphBaseInitialized = true;
            }
            else if (gi.GraphBase != mk.graphScale.BaseYLine) gi.GraphBaseEqual = false;
        }

        /// <summary>
        /// Writes one or more sheets per module under Node with the enabled channel types as
        /// columns and time rows averaged on the chosen grid, adds a chart with limit bands and
        /// optionally carpet plots, saves the workbook and quits Excel.
        /// </summary>
        private void CreateMonthReportAllData(string FileName, Excel.Application ExcelApp, TreeNode Node)
        {
            string action = "";
            int progressModulSum = 0;
            // Minutes per grid step, by the same index table as in CreateMonthReportExcelList.
            var qTimeSpan = (new int[] { 0, 5, 15, 30, 60 })[comboBox_Zeitraster.SelectedIndex];
            int lineCounter;
            List<String> xlWorksheetNames = new List<String>();
            foreach (Class_Modul modul in Class_Modul.GetModules(Node))
            {
                // Receivers, repeaters, unknown modules and TCheck modules flagged IsRealModul are
                // left out, both in this count and in the export loop.
                if (modul.Modultyp != Class_Modul.MODULTYP.RECEIVER && modul.Modultyp != Class_Modul.MODULTYP.REPEATER && modul.Modultyp != Class_Modul.MODULTYP.UNBEKANNT)
                    if (!(modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && ((Class_TCheckModul)modul).IsRealModul))
                        progressModulSum++;
            }
            int monatAnzahl = (dateTimePicker_to.Value.Month - dateTimePicker_from.Value.Month + 12*(dateTimePicker_to.Value.Year - dateTimePicker_from.Value.Year)) + 1;

            Excel.Workbook xlBook = ExcelApp.Workbooks.Add(Type.Missing);
            Excel.Worksheet xlWorksheet = null;
            int xlWsNum = 0;
            ADODB.Connection db = new ADODB.Connection();
            // The connection is opened for the report node; on failure the method ends with a
            // message before anything is written.
            if (!DB.dbOpen(db, Node))
            {
                MessageBox.Show(language.DBOpen_Failed);
                return;
            }
            ADODB.Recordset showDatenRs = new ADODB.Recordset();
            Clipboard.Clear();
            foreach (Class_Modul modul in Class_Modul.GetModules(Node))
            {
                if (modul.Modultyp != Class_Modul.MODULTYP.RECEIVER && modul.Modultyp != Class_Modul.MODULTYP.REPEATER && modul.Modultyp != Class_Modul.MODULTYP.UNBEKANNT)
                    if (!(modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && ((Class_TCheckModul)modul).IsRealModul))
                    {
                        // Index 2 queries all values of the whole range once per module and writes
                        // one sheet per module; modules without data get no sheet.
                        if (comboBox_time.SelectedIndex == 2)
                        {
						    string qry = "";
						    foreach (Class_Messkanal mk in modul.Nodes)
							    if (enabledChannels.Contains(mk.Kanaltyp))
								    qry += (qry == "" ? "" : " or ") + "KanalID = " + mk.ID.ToString();

                            if (!DB.rsOpen(db, showDatenRs,
                                "T_LogMessdaten WHERE (" + qry + ") AND (DateDiff(\"s\",[Zeitstempel], '" + dateTimePicker_from.Value.ToUniversalTime() + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" + dateTimePicker_to.Value.AddMonths(1).ToUniversalTime() + "') > 0) order by Zeitstempel"))
                            {
                                Global.debug("Unable to open " + qry);
                                continue;
                            }
                            if (showDatenRs.RecordCount == 0)
                            {
                                showDatenRs.Close();
                                continue;
                            }
                            xlWsNum++;
                            if (xlWsNum == 1)
                                xlWorksheet = (Excel.Worksheet)xlBook.Worksheets.get_Item(xlWsNum);
                            else
                                xlWorksheet = (Excel.Worksheet)xlBook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        }
						// The month loop runs once for index 2 (see the assignment below) and once
						// per month for index 1.
						for (DateTime dtMonth = dateTimePicker_from.Value; dtMonth <= dateTimePicker_to.Value; dtMonth = dtMonth.AddMonths(1))
                        {
                            if (comboBox_time.SelectedIndex == 2)
                                dtMonth = dateTimePicker_to.Value; //Ausstieg aus Schleife
                            System.Windows.Forms.Application.DoEvents();

                            if (cancel)
                                break;

                            // PreventDoubleKill is held on the module's project for each month and
                            // reset in finally, even if the month fails.
                            modul.Standort.Projekt.PreventDoubleKill = true;

                            try
                            {
                                // Index 1 queries one calendar month from dtMonth and adds a sheet
                                // only when that month holds data.
                                if (comboBox_time.SelectedIndex == 1)
                                {
                                    string qry = "";
                                    List<long> Kanäle = new List<Int64>();
                                    foreach (Class_Messkanal mk in modul.Nodes)
                                        if (enabledChannels.Contains(mk.Kanaltyp))
                                            qry += (qry == "" ? "" : " or ") + "KanalID = " + mk.ID.ToString();

                                    if (!DB.rsOpen(db, showDatenRs,
                                        "T_LogMessdaten WHERE (" + qry + ") AND (DateDiff(\"s\",[Zeitstempel], '" + dtMonth.ToUniversalTime() + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" + dtMonth.AddMonths(1).ToUniversalTime() + "') > 0) order by Zeitstempel"))
                                    {
                                        Global.debug("Unable to open " + qry);
                                        continue;
                                    }
                                    if (showDatenRs.RecordCount == 0)
                                    {
                                        showDatenRs.Close();
                                        continue;
                                    }
                                    xlWsNum++;
                                    if (xlWsNum == 1)
                                        xlWorksheet = (Excel.Worksheet)xlBook.Worksheets.get_Item(xlWsNum);
                                    else
                                        xlWorksheet = (Excel.Worksheet)xlBook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                }

                                int maxChars = comboBox_time.SelectedIndex == 1 ? 24 : 31; //Anzahl wiederkehrender Buchstaben im Blattnamen
                                string name = modul.FullSlashName;
                                // Sheet names are built as in CreateMonthReportExcelList: month
                                // prefix, end of the module path, and a three-digit counter when a
                                // name is already taken.
                                string shortName = (comboBox_time.SelectedIndex == 1 ? dtMonth.ToString("MMM yy") + " " : "") + (name.Length > maxChars? name.Substring(name.Length - maxChars) : name).Replace("/", "_");
                                int xlWorksheetNameNum=1;
                                maxChars -= 3;//3eindeutige Ziffern im Blattnamen
                                while (xlWorksheetNames.Contains(shortName))
                                    shortName = (comboBox_time.SelectedIndex == 1 ? dtMonth.ToString("MMM yy") + " " : "") + (xlWorksheetNameNum++).ToString("000") + (name.Length > maxChars ? name.Substring(name.Length - maxChars) : name).Replace("/", "_");
                                xlWorksheetNames.Add(shortName);
                                xlWorksheet.Name = shortName;
                                Global.actionList.Add(action = "Export " + xlWorksheet.Name);

                                try
                                {
                                    if (!Clipboard.ContainsImage())
                                        Clipboard.SetImage(Seldarel.AlnoNex.Properties.Resources.Logo);
                                    xlWorksheet.Paste(xlWorksheet.Cells[1, 1], Type.Missing);
                                }
                                catch (Exception e)
                                {
                                    Global.debug(e);
                                }

                                xlWorksheet.get_Range(xlWorksheet.Cells[1, 1], xlWorksheet.Cells[1, 1]).EntireColumn.ColumnWidth = 20;
                                xlWorksheet.get_Range(xlWorksheet.Cells[1, 2], xlWorksheet.Cells[1, 16]).EntireColumn.ColumnWidth = 15;

                                // Alignment
                                xlWorksheet.get_Range(xlWorksheet.Cells[2, 14], xlWorksheet.Cells[7, 20]).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;

                                // Info block: report title in row 2, module in row 3, time mode in
                                // row 5; the double step in the row counter leaves row 4 empty.
                                lineCounter = 2;

                                //Infotafel erstellen

                                xlWorksheet.Cells[lineCounter, 4] = language.MonthReport + ":";
                                lineCounter++;
                                xlWorksheet.Cells[lineCounter, 4] = language.Form_LogIt_Modul;
                                xlWorksheet.Cells[lineCounter++, 6] = modul.FullSlashName;
                                xlWorksheet.Cells[lineCounter = lineCounter + 1, 4] = language.Messzeiten + ":";
                                xlWorksheet.Cells[lineCounter++, 6] = comboBox_time.SelectedItem;

                                List<Class_Messkanal> mkl = new List<Class_Messkanal>();
                                if (modul.Nodes.Count > 0)
                                {
                                    // Row 9 holds the channel names from column 2; nonHeader maps
                                    // each channel ID to its column index.
                                    lineCounter = 9;
                                    List<long> nonHeader = new List<long>();
                                    foreach (Class_Messkanal mk in modul.Nodes)
                                        if (enabledChannels.Contains(mk.Kanaltyp))
                                        {
                                            nonHeader.Add(mk.ID);

                                            mkl.Add(mk);
                                            string modName = (mk.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && mk is Class_RealerMesskanal ? "TCM: " : "");
                                            xlWorksheet.Cells[lineCounter, nonHeader.Count + 1] = modName + mk.Bezeichnung;
                                        }
                                    lineCounter++;
                                    // checkTime starts at DateTime.MinValue, so the first record
                                    // opens a row. Since nothing has been summed yet, no values
                                    // are written, and the first timestamp goes to row 11.
                                    DateTime checkTime = DateTime.MinValue;
                                    showDatenRs.MoveFirst();

                                    int progressCounter = 0;
                                    // Progress is reported about every 1 % of the records, at
                                    // least every record.
                                    int progressModulo = showDatenRs.RecordCount / 100;
                                    if (progressModulo == 0)
                                        progressModulo = 1;
                                    int xlTimeAdd = 0;
                                    int i = 0;
                                    var warnings = new bool[mkl.Count];
                                    var valueSum = new Double[mkl.Count];
                                    var valueCount = new Int32[mkl.Count];
                                    Array.Clear(valueSum, 0, valueSum.Length);
                                    Array.Clear(valueCount, 0, valueCount.Length);
                                    while (!showDatenRs.EOF && !cancel)
                                    {
                                        // Only a record later than checkTime starts a new row, so
                                        // with grid 0 records with the same timestamp share a row.
                                        if ((DateTime)showDatenRs.Fields["Zeitstempel"].Value > checkTime)
                                        {
                                            // The finished step's scaled means are written into
                                            // the current row, red where a reading broke a limit,
                                            // and the accumulators are reset for the next step.
                                            for (int j = 0; j < valueSum.Length; j++)
                                            {
                                                if (valueCount[j] > 0)
                                                {
                                                    xlWorksheet.Cells[lineCounter, xlTimeAdd + j + 2] = mkl[j].SkalierterWert(valueSum[j] / valueCount[j]);
                                                    if (warnings[j])
                                                        xlWorksheet.get_Range(xlWorksheet.Cells[lineCounter, xlTimeAdd + j + 2], xlWorksheet.Cells[lineCounter, xlTimeAdd + j + 2]).Interior.Color = (int)Excel.XlRgbColor.rgbRed;
                                                }
                                                valueSum[j] = 0;
                                                valueCount[j] = 0;
                                                warnings[j] = false;
                                            }

                                            lineCounter++;
                                            // Beyond row 65520 the output continues in a new
                                            // column block to the right, shifted by the channel
                                            // count plus 2 columns, starting again at row 11, so
                                            // the .xls limit of 65,536 rows is not reached.
                                            if (lineCounter > 65520)
                                            {
                                                xlTimeAdd = xlTimeAdd + nonHeader.Count + 2;
                                                lineCounter = 11;
                                            }

                                            // The row's time is the grid step's start in local
                                            // time: 10:37 on a 15-minute grid is written as 10:30,
                                            // and the next step starts at 10:45.
                                            checkTime = (DateTime)showDatenRs.Fields["Zeitstempel"].Value;
                                            if (qTimeSpan > 0)
                                            {
                                                i = checkTime.Minute / qTimeSpan;
                                                checkTime = checkTime.Date.AddHours((int)checkTime.TimeOfDay.TotalHours).AddMinutes(i * qTimeSpan);
                                            }
                                            xlWorksheet.Cells[lineCounter, xlTimeAdd + 1] = checkTime.ToLocalTime();
                                            checkTime = checkTime.AddMinutes(qTimeSpan);
                                        }
                                        Int64 kanalID = (Int32)showDatenRs.Fields["KanalID"].Value;
                                        if(kanalID >= 0)
                                        try
                                        {
                                            double dblWert = (double)showDatenRs.Fields["Wert"].Value;
                                            // The channel's position in nonHeader is also its
                                            // position in mkl and in the accumulator arrays; limit
                                            // violations are checked here regardless of the limit
                                            // option.
                                            valueSum[nonHeader.IndexOf(kanalID)] = valueSum[nonHeader.IndexOf(kanalID)] + dblWert;
                                            valueCount[nonHeader.IndexOf(kanalID)] = valueCount[nonHeader.IndexOf(kanalID)] + 1;
                                            if (mkl[nonHeader.IndexOf(kanalID)].Grenzwertverletzung(dblWert, true))
                                                warnings[nonHeader.IndexOf(kanalID)] = true;
                                        }
										catch (Exception ex)
										{
											Global.debug(ex);
										}

                                        showDatenRs.MoveNext();
                                        if (progressCounter++ % progressModulo == 0)
                                        {
                                            // The reading phase moves the bar from 0 to 80 %; the
                                            // chart steps later move it on to 100 %.
                                            Global.setProgressBar(80d * progressCounter / showDatenRs.RecordCount);
                                            System.Windows.Forms.Application.DoEvents();
                                        }
                                    }
                                    // Letzten Wert noch rausschreiben
                                    for (int j = 0; j < valueSum.Length; j++)
                                    {
                                        // Writes the last step, which the loop above never closes.
                                        if (valueCount[j] > 0)
                                        {
                                            xlWorksheet.Cells[lineCounter, xlTimeAdd + j + 2] = mkl[j].SkalierterWert(valueSum[j] / valueCount[j]);
                                            if (warnings[j])
                                                xlWorksheet.get_Range(xlWorksheet.Cells[lineCounter, xlTimeAdd + j + 2], xlWorksheet.Cells[lineCounter, xlTimeAdd + j + 2]).Interior.Color = (int)Excel.XlRgbColor.rgbRed;
                                        }
                                        valueSum[j] = 0;
                                        valueCount[j] = 0;
                                        warnings[j] = false;
                                    }
                                    Global.setProgressBar(0);
                                }

                                xlWorksheet.get_Range(xlWorksheet.Cells[1, 1], xlWorksheet.Cells[lineCounter, 16]).Font.Size = 8;
                                xlWorksheet.get_Range(xlWorksheet.Cells[9, 1], xlWorksheet.Cells[lineCounter, 1]).NumberFormat = "dd/mm/yyyy hh:mm:ss";

                                double alarmMin, alarmMax, warnMin, warnMax;
                                Form_Vergleichsgrafik.GraphInfo gi;
                                // Limits and graph range come from all exported channels of this
                                // module, combined as in getGwVGialues.
                                getGwGiValues(mkl, out gi, out alarmMin, out alarmMax, out warnMin, out warnMax);

                                bool isamin = !(double.IsNaN(alarmMin)) && !(double.IsInfinity(alarmMin));
                                bool isamax = !(double.IsNaN(alarmMax)) && !(double.IsInfinity(alarmMax));
                                bool iswmin = !(double.IsNaN(warnMin)) && !(double.IsInfinity(warnMin));
                                bool iswmax = !(double.IsNaN(warnMax)) && !(double.IsInfinity(warnMax));
                                bool isgw = isamin || isamax || iswmin || iswmax;
                                int gwOffset = mkl.Count + (isgw ? 1 : 0);

                                var XlObjects = xlWorksheet.ChartObjects(Type.Missing);
                                // The chart position and data range follow the same scheme as in
                                // CreateMonthReportExcelList, with the rows ending at the last row
                                // counter.
                                var XlObject = XlObjects.Add(112 + mkl.Count * 5.6 * 15, 130, 1000, 500);
                                var XlChart = XlObject.Chart;
                                var xlAxis = xlWorksheet.get_Range(xlWorksheet.Cells[9, 1], xlWorksheet.Cells[lineCounter, 1 + mkl.Count]);
                                XlChart.SetSourceData(xlAxis);
                                XlChart.ChartType = Excel.XlChartType.xlXYScatterLinesNoMarkers;
                                XlChart.DisplayBlanksAs = Excel.XlDisplayBlanksAs.xlInterpolated;
                                var XlSeries = XlChart.SeriesCollection(Type.Missing);
                                Global.setProgressBar(82);

								foreach (var mkm in mkl)
									if (mkm.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
										try
										{
											foreach (Excel.Series serie in XlSeries)
												if (serie.Name == "TCM: " + mkm.Bezeichnung)
													serie.ChartType = Excel.XlChartType.xlXYScatter;
										}
										catch (Exception ex)
										{
											Global.debug(ex);
										}

                                if (isgw)
                                {
                                    var ws = xlWorksheet;
                                    ws.Cells[10, gwOffset + 2] = language.Grenzwerte;
                                    // Fill colours of the five zones from AlarmMin to AlarmMax,
                                    // the same values that CreateMonthReportExcelList writes as
                                    // plain numbers.
                                    int[] colors = new int[] { 255, 128*256*256+128*256+128, 255*256*256+255*256+255, 128*256*256+128*256+128, 255 };
                                    foreach (Excel.LegendEntry le in XlChart.Legend.LegendEntries(Type.Missing))
                                        le.LegendKey.Shadow = true;
                                        
                                    for (int i = 0; i < 5; i++)
                                    {
                                        Global.setProgressBar(84 + i*2);
                                        var XlSerie = XlSeries.NewSeries();
                                        XlSerie.AxisGroup = Excel.XlAxisGroup.xlSecondary;
                                        XlSerie.Name = "GW_" + (new string[] { "AlarmMin", "WarnMin", "Good", "WarnMax", "AlarmMax" })[i];
                                        XlSerie.Values = ws.get_Range(ws.Cells[11 + i, gwOffset + 2], ws.Cells[11 + i, gwOffset+2]);
                                        XlSerie.ChartType = Excel.XlChartType.xlColumnStacked;
                                        XlSerie.Format.Fill.ForeColor.RGB = colors[i];
                                        XlSerie.Format.Fill.Transparency = (2f / 3f);
                                    }
                                    Global.setProgressBar(94);

                                    var attachedShadows = new List<Excel.LegendEntry>();
                                    foreach (Excel.LegendEntry le in XlChart.Legend.LegendEntries(Type.Missing))
                                    {
                                        try
                                        {
                                            if (!le.LegendKey.Shadow)
                                                attachedShadows.Add(le);
                                            le.LegendKey.Shadow = false;
                                        }
                                        catch
                                        {
                                             attachedShadows.Add(le);
                                        }
                                    }
                                    attachedShadows.ForEach(le => le.Delete());

                                    Global.setProgressBar(96);

                                    var xlAxisSecondary = XlChart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlSecondary);
                                    xlAxisSecondary.MaximumScale = gi.GraphMax - gi.GraphMin;
                                    xlAxisSecondary.MinimumScale = 0;
                                    xlAxisSecondary.TickLabelPosition = Excel.XlTickLabelPosition.xlTickLabelPositionNone;
                                    XlChart.ChartGroups(1).GapWidth = 0;
                                    double pos = gi.GraphMin;
                                    double value = isamin ? (alarmMin > pos) ? (alarmMin - pos) : 0 : 0;
                                    ws.Cells[11, gwOffset + 2] = value;
                                    pos += value;

                                    value = iswmin ? (warnMin > pos) ? (warnMin - pos) : 0 : 0;
                                    ws.Cells[12, gwOffset + 2] = value;
                                    pos += value;
                                    value=iswmax? (warnMax > pos) ? (warnMax - pos) : 0 : isamax ? (alarmMax > pos) ? (alarmMax - pos) : 0 : gi.GraphMax - pos; 
                                    ws.Cells[13,gwOffset+2]= value;
                                    pos += value;
                                    value = isamax ? (alarmMax > pos) ? (alarmMax - pos) : 0 : gi.GraphMax - pos; 
                                    ws.Cells[14,gwOffset+2]= value;
                                    pos += value;
                                    ws.Cells[15, gwOffset + 2] = (gi.GraphMax) > pos ? gi.GraphMax - pos : 0;

                                    Global.setProgressBar(98);
                                }
                                var xlAxisPrymary = XlChart.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary);
                                if (gi.GraphBaseEqual)
                                    xlAxisPrymary.CrossesAt = gi.GraphBase;
                                else
                                    xlAxisPrymary.CrossesAt = xlAxisPrymary.MinimumScale;
                                xlAxisPrymary.MaximumScale = gi.GraphMax;
                                xlAxisPrymary.MinimumScale = gi.GraphMin;

                                var xlAxisCategory = XlChart.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
                                xlAxisCategory.TickLabels.NumberFormat = "dd/MM/yy";

                                // Carpet plots are drawn after the chart from the same recordset,
                                // before it is closed.
                                doCarpetPlot(showDatenRs, mkl, xlWorksheet, 112 + mkl.Count * 5.6f * 15);

                                showDatenRs.Close();
                                Global.releaseObject(xlWorksheet);
                                Global.setProgressBar(100);
                            }
                            catch (Exception e)
                            {
                                Global.debug(e);
                                continue;
                            }
                            finally
                            {
                                // Runs after every month, including failed or skipped ones, so the
                                // project flag and the action list do not keep stale entries.
                                modul.Standort.Projekt.PreventDoubleKill = false;
                                Global.actionList.Remove(action);
                                Global.setProgressBar(0);
                            }

                        }
                    }
            }
            Global.setProgressBar(0);
            db.Close();
            ExcelApp.DisplayAlerts = false;
            // The workbook is saved without a retry; a failure raises an exception to
            // CreateReport, which reports it and quits Excel.
            xlBook.SaveAs(FileName, Excel.XlFileFormat.xlWorkbookNormal, Type.Missing, Type.Missing, false, false, Excel.XlSaveAsAccessMode.xlNoChange, Excel.XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            ExcelApp.Quit();
            Global.releaseObject(ExcelApp);
            Global.releaseObject(xlBook);
        }

        /// <summary>
        /// Writes one sheet per month from the start month to the end, with an info block and the
        /// statistics from doCreateMonthReport; months without any data lose their sheet again.
        /// </summary>
        private void CreateMonthReport(string FileName, Excel.Application ExcelApp, TreeNode Node)
        {
            Excel.Workbook xlBook = ExcelApp.Workbooks.Add(Type.Missing);
            int xlMonthAdd = 0;
            // Share of the progress bar per month: 4 months give 25 % each.
            double progressStart = 100d / (dateTimePicker_to.Value.Month - dateTimePicker_from.Value.Month + 12*(dateTimePicker_to.Value.Year - dateTimePicker_from.Value.Year) + 1);
            ADODB.Connection db = new ADODB.Connection();
            if (!DB.dbOpen(db, Node))
            {
                MessageBox.Show(language.DBOpen_Failed);
                return;
            }
            // Starts at the first day of the start month so that every month in the range gets
            // exactly one sheet.
            for (DateTime dtMonth = new DateTime(dateTimePicker_from.Value.Year, dateTimePicker_from.Value.Month, 1); dtMonth <= dateTimePicker_to.Value; dtMonth = dtMonth.AddMonths(1))
            {
                // The first month uses the workbook's existing first sheet; later months are added
                // after the last sheet, which keeps the months in order.
                Excel.Worksheet xlWorksheet = (xlMonthAdd == 0) ? (Excel.Worksheet)xlBook.Worksheets.get_Item(1) : (Excel.Worksheet)xlBook.Worksheets.Add(Type.Missing, xlBook.Worksheets[xlBook.Worksheets.Count], Type.Missing, Type.Missing);
                xlWorksheet.Name = dtMonth.ToString("MMM yyyy");

                try
                {
                    if (!Clipboard.ContainsImage())
                        Clipboard.SetImage(Seldarel.AlnoNex.Properties.Resources.Logo);
                    xlWorksheet.Paste(xlWorksheet.Cells[1, 1], Type.Missing);
                }
                catch (Exception ex)
                {
                    Global.debug(ex);
                }

                // Spalten Breite
                xlWorksheet.get_Range(xlWorksheet.Cells[1, 1], xlWorksheet.Cells[1, 32]).EntireColumn.ColumnWidth = 3.2;
                // Text Größe
                xlWorksheet.get_Range(xlWorksheet.Cells[1, 1], xlWorksheet.Cells[32000, 32]).Font.Size = 7;
                // Text alignment
                xlWorksheet.get_Range(xlWorksheet.Cells[2, 14], xlWorksheet.Cells[7, 20]).HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;

                int lineCounter = 2;

                //Infotafel erstellen

                xlWorksheet.Cells[lineCounter, 11] = language.MonthReport + ":";
                ((Excel.Range)xlWorksheet.Cells[lineCounter, 14]).HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                xlWorksheet.Cells[lineCounter++, 14] = Node.FullPath;

                xlWorksheet.Cells[lineCounter = lineCounter + 1, 11] = language.Messzeiten + ":";
                // In time mode 0 the checked slot times are listed side by side from column 14,
                // formatted hh:mm.
                if (benutzerzeiten) // Benutzerdefinierte Zeiten
                {
					int userColumn = 14;
					for (int i = 0; i < 6; i++)
						if (userTime[i].Checked)
							xlWorksheet.Cells[lineCounter, userColumn++] = userTime[i].TimeSpanIntervall.ToString("hh\\:mm");
                    lineCounter++;
                }
                else
                    xlWorksheet.Cells[lineCounter++, 14] = comboBox_time.SelectedItem;

				
                lineCounter = 9;
                // The statistics start below row 9; a month without any value has its sheet
                // deleted with Excel alerts turned off so no confirmation box appears.
                if(!doCreateMonthReport(Node, db, dtMonth, xlWorksheet, ref lineCounter, xlMonthAdd * progressStart, progressStart))
                {
                    ExcelApp.DisplayAlerts = false;
                    xlWorksheet.Delete();
                    ExcelApp.DisplayAlerts = true;
                }
                xlMonthAdd++;
                Global.releaseObject(xlWorksheet);
            }
            Global.setProgressBar(0);
            db.Close();
            ExcelApp.DisplayAlerts = false;
            xlBook.SaveAs(FileName, Excel.XlFileFormat.xlWorkbookNormal, Type.Missing, Type.Missing, false, false, Excel.XlSaveAsAccessMode.xlNoChange, Excel.XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            ExcelApp.Quit();
            Global.releaseObject(ExcelApp);
            Global.releaseObject(xlBook);
        }

        /// <summary>
        /// For each channel below Node it opens that channel's records ordered by time and writes
        /// per-day statistics for the month in the layout of the chosen time mode. It returns true
        /// when at least one window held data.
        /// </summary>
        private bool doCreateMonthReport(TreeNode Node, ADODB.Connection db, DateTime month, Excel.Worksheet Worksheet, ref int row, double ProgressStart, double ProgressSpan)
        {
            bool dataAdded = false;
            double avg;
            double min;
            double max;
            bool fail;
            Class_Modul modul = null;
            ADODB.Recordset showDatenRs = new ADODB.Recordset();
            TimeSpan[] dtDiff = new TimeSpan[6];
            // For each checked slot, dtDiff holds the time up to the next checked slot, wrapping
            // past midnight. With slots at 06:00 and 18:00 both windows last 12 hours; a single
            // checked slot gives a 24-hour window.
            for (int i = 0; i < 6; i++)
            {
                if (userTime[i].Checked)
                {
                    int j = (i + 1) % 6;
                    for (; !userTime[j].Checked; j = (j + 1) % 6) ;
                    dtDiff[i] = userTime[j].TimeSpanIntervall - userTime[i].TimeSpanIntervall;
                    // When the next checked slot lies at or before this one in the list, the
                    // window runs into the next day, so one day is added: 06:00 minus 18:00 is −12
                    // hours, plus one day gives 12 hours.
                    if (j <= i) dtDiff[i] = dtDiff[i].Add(TimeSpan.FromDays(1));
                }
            }
            var mkl = Class_Messkanal.GetChannels(Node);
            foreach (Class_Messkanal mk in mkl)
            {
                Global.setProgressBar(ProgressStart + ProgressSpan * (mkl.IndexOf(mk)+1) / mkl.Count);

                // The query has no time limit; getVal only moves forward through the records, so
                // the windows must be requested in rising time order.
                if (!(DB.rsOpen(db, showDatenRs, "T_LogMessdaten WHERE KanalID = " + mk.ID + " order by Zeitstempel")))
                {
                    Global.debug("Unable to open ADODB.Recordset T_LogMessdaten WHERE KanalID = " + mk.ID + " order by Zeitstempel in " + mk.FullSlashName);
                    continue;
                }
                if (showDatenRs.RecordCount == 0)
                    showDatenRs.Close();
                else
                {
                    showDatenRs.MoveFirst();
                    // A module heading row is written whenever a channel's module differs from the
                    // previous channel's module.
                    if (mk.Modul != modul)
                    {
                        row++;
                        modul = mk.Modul;

                        Worksheet.Cells[row, 1] = language.Form_LogIt_Modul;
                        Worksheet.Cells[row++, 3] = modul.FullSlashName;
                    }

                    Worksheet.Cells[row, 2] = language.Messkanal;
                    Worksheet.Cells[row++, 4] = mk.Bezeichnung;


                    // Layouts by mode: 0 has days as columns with Min, Max and Avg rows per slot;
                    // 3 has hours as columns with three rows per day; 4 has half hours with six
                    // rows per day; 5 writes no values.
                    switch (comboBox_time.SelectedIndex)
                    {
                        case 0:
                            // titlePos is the row with the day numbers; each day later starts
                            // again from it and fills its column downwards.
                            int titlePos = row++;
                            for (int i = 0; i < 6; i++)
                            {
                                if (userTime[i].Checked)
                                {
                                    Worksheet.Cells[row++, 1] = "Min";
                                    Worksheet.Cells[row++, 1] = "Max";
                                    Worksheet.Cells[row++, 1] = "Avg";
                                }
                            }
                            if (mk.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR)
                                Worksheet.get_Range(Worksheet.Cells[titlePos + 1, 2], Worksheet.Cells[row, 32]).NumberFormat = "0.0";
                            // Day d goes into column d + 1, so a 31-day month fills columns 2 to
                            // 32.
                            for (int day = 1; day <= DateTime.DaysInMonth(month.Year, month.Month); day++)
                            {
                                DateTime dtDay = new DateTime(month.Year, month.Month, day);
                                // In free window mode days outside the picked dates stay empty; in
                                // month mode the whole month is written.
                                if (radioButton_AllgemeinesZeitfenster.Checked)
                                {
                                    if (dtDay < dateTimePicker_from.Value.Date)
                                        continue;
                                    if (dtDay > dateTimePicker_to.Value.Date)
                                        continue;
                                }
                                row = titlePos;
                                Worksheet.Cells[row++, day + 1] = day;
                                for (int i = 0; i < 6; i++)
                                {
                                    if (userTime[i].Checked)
                                    {
                                        // Each slot window starts at the slot time on that day;
                                        // empty windows still advance three rows, so the rows stay
                                        // aligned with their labels.
                                        DateTime dtUserStart = dtDay.Add(userTime[i].TimeSpanIntervall);
                                        if (getVal(mk, showDatenRs, dtUserStart, dtUserStart + dtDiff[i], out min, out max, out avg, out fail))
                                        {
                                            dataAdded = true;
                                            Worksheet.Cells[row++, day + 1] = mk.SkalierterWert(min);
                                            Worksheet.Cells[row++, day + 1] = mk.SkalierterWert(max);
                                            Worksheet.Cells[row, day + 1] = mk.SkalierterWert(avg);
                                            if (fail)
                                                Worksheet.get_Range(Worksheet.Cells[row, day + 1], Worksheet.Cells[row, day + 1]).Interior.Color = (int)Excel.XlRgbColor.rgbRed;
                                            row++;
                                        }
                                        else
                                            row += 3;
                                    }
                                }
                            }
                            row++;
                            break;
                        // Hourly mode: hours go to columns 3 to 26, and only the Avg cell is
                        // coloured red for a limit violation.
                        case 3:
                            for (int hour = 0; hour < 24; hour++)
                                Worksheet.Cells[row, hour + 3] = new TimeSpan(hour, 0, 0).ToString("hh\\:mm");
                            row++;
                            for (int day = 1; day <= DateTime.DaysInMonth(month.Year, month.Month); day++)
                            {
                                DateTime dtDay = new DateTime(month.Year, month.Month, day);
                                if (radioButton_AllgemeinesZeitfenster.Checked)
                                {
                                    if (dtDay < dateTimePicker_from.Value.Date)
                                        continue;
                                    if (dtDay > dateTimePicker_to.Value.Date)
                                        continue;
                                }
                                Worksheet.Cells[row, 1] = day;
                                Worksheet.Cells[row, 2] = "Min";
                                Worksheet.Cells[row + 1, 2] = "Max";
                                Worksheet.Cells[row + 2, 2] = "Avg";
                                if (mk.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR)
                                    Worksheet.get_Range(Worksheet.Cells[row, 3], Worksheet.Cells[row + 2, 26]).NumberFormat = "0.0";
                                for (int hour = 0; hour < 24; hour++)
                                {
                                    DateTime dtHour = dtDay.AddHours(hour);
                                    if (getVal(mk, showDatenRs, dtHour, dtHour.AddHours(1), out min, out max, out avg, out fail))
                                    {
                                        dataAdded = true;
                                        Worksheet.Cells[row, hour + 3] = mk.SkalierterWert(min);
                                        Worksheet.Cells[row + 1, hour + 3] = mk.SkalierterWert(max);
                                        Worksheet.Cells[row + 2, hour + 3] = mk.SkalierterWert(avg);
                                        if (fail)
                                            Worksheet.get_Range(Worksheet.Cells[row + 2, hour + 3], Worksheet.Cells[row + 2, hour + 3]).Interior.Color = (int)Excel.XlRgbColor.rgbRed;
                                    }
                                }
                                row += 3;
                            }
                            row++;
                            break;
                        // Half-hour mode: the first three rows of a day hold the windows from :00
                        // to :30, the next three the windows from :30 to the full hour.
                        case 4:
                            for (int hour = 0; hour < 24; hour++)
                            {
                                Worksheet.Cells[row, hour + 3] = new TimeSpan(hour, 0, 0).ToString("hh\\:mm");
                                Worksheet.Cells[row + 1, hour + 3] = new TimeSpan(hour, 30, 0).ToString("hh\\:mm");
                            }
                            row = row + 2;
                            for (int day = 1; day <= DateTime.DaysInMonth(month.Year, month.Month); day++)
                            {
                                DateTime dtDay = new DateTime(month.Year, month.Month, day);
                                if (radioButton_AllgemeinesZeitfenster.Checked)
                                {
                                    if (dtDay < dateTimePicker_from.Value.Date)
                                        continue;
                                    if (dtDay > dateTimePicker_to.Value.Date)
                                        continue;
                                }
                                Worksheet.Cells[row, 1] = day;
                                Worksheet.Cells[row, 2] = "Min";
                                Worksheet.Cells[row + 1, 2] = "Max";
                                Worksheet.Cells[row + 2, 2] = "Avg";
                                Worksheet.Cells[row + 3, 2] = "Min";
                                Worksheet.Cells[row + 4, 2] = "Max";
                                Worksheet.Cells[row + 5, 2] = "Avg";
                                if (mk.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR)
                                    Worksheet.get_Range(Worksheet.Cells[row, 3], Worksheet.Cells[row + 5, 26]).NumberFormat = "0.0";
                                for (int hour = 0; hour < 24; hour++)
                                {
                                    DateTime dtHour = dtDay.AddHours(hour);
                                    if (getVal(mk, showDatenRs, dtHour, dtHour.AddMinutes(30), out min, out max, out avg, out fail))
                                    {
                                        dataAdded = true;
                                        Worksheet.Cells[row, hour + 3] = mk.SkalierterWert(min);
                                        Worksheet.Cells[row + 1, hour + 3] = mk.SkalierterWert(max);
                                        Worksheet.Cells[row + 2, hour + 3] = mk.SkalierterWert(avg);
                                        if (fail)
                                            Worksheet.get_Range(Worksheet.Cells[row + 2, hour + 3], Worksheet.Cells[row + 2, hour + 3]).Interior.Color = (int)Excel.XlRgbColor.rgbRed;
                                    }
                                    if (getVal(mk, showDatenRs, dtHour.AddMinutes(30), dtHour.AddHours(1), out min, out max, out avg, out fail))
                                    {
                                        dataAdded = true;
                                        Worksheet.Cells[row + 3, hour + 3] = mk.SkalierterWert(min);
                                        Worksheet.Cells[row + 4, hour + 3] = mk.SkalierterWert(max);
                                        Worksheet.Cells[row + 5, hour + 3] = mk.SkalierterWert(avg);
                                        if (fail)
                                            Worksheet.get_Range(Worksheet.Cells[row + 5, hour + 3], Worksheet.Cells[row + 5, hour + 3]).Interior.Color = (int)Excel.XlRgbColor.rgbRed;
                                    }
                                }
                                row+=6;
                            }
                            row++;
                            break;
                        // Only a row of spacing is written below the channel heading.
                        case 5:
                            row++;
                            break;
                    }
                    showDatenRs.Close();
                }
            }
            return dataAdded;
        }

        /// <summary>
        /// Scans forward from the recordset's current position: it skips records before From, then
        /// collects minimum, maximum and mean of the raw values until To (excluding To). It returns
        /// false when the end is reached or the window holds no record; local times are compared in
        /// UTC.
        /// </summary>
        private bool getVal(Class_Messkanal mk, ADODB.Recordset rs, DateTime From, DateTime To, out double Min, out double Max, out double Avg, out bool GwFail)
        {
            DateTime from = From.ToUniversalTime();
            DateTime to = To.ToUniversalTime();
            uint i = 0;
            Min = double.MaxValue;
            Max = double.MinValue;
            Avg = 0;
            GwFail = false;
            // Records passed here stay passed, because the next call continues from the current
            // position; an earlier window asked for later finds nothing.
            while (!rs.EOF && (DateTime)rs.Fields["Zeitstempel"].Value < from)
                rs.MoveNext();
            if (rs.EOF)
                return false;
            while (!rs.EOF && (DateTime)rs.Fields["Zeitstempel"].Value < to)
            {
                double mw = (double)rs.Fields["Wert"].Value;
                i++;
                Avg += mw;
                if (mw<Min)
                    Min=mw;
                if (mw>Max)
                    Max=mw;
                // GwFail is set only when the limit option is checked and at least one reading in
                // the window violates the channel's limits.
                if (checkBox_Grenzwertverletzung.Checked && mk.Grenzwertverletzung(mw, true))
                    GwFail = true;
                rs.MoveNext();
            }
            if(i == 0)
                return false;
            // Mean of the raw values: 20, 22 and 24 give Min 20, Max 24 and Avg 22, which the
            // caller scales.
            Avg = Avg / i;
            return true;
        }

		/// <summary>
		/// Sets the flag that running loops check after DoEvents, then closes the form.
		/// </summary>
		private void button_cancel_Click(object sender, System.EventArgs e)
		{
			cancel = true;
			Close();
		}

		/// <summary>
		/// Rebuilds ExcelMkList from the first sheet of a definition workbook. Row 1 is a header,
		/// and each later row gives one composition with groups of four columns: site, serial
		/// number, module name and a channel list. Problems are collected and shown in one message
		/// box.
		/// </summary>
		private void LoadChannelDef(string FileName)
		{
            bool success = System.IO.File.Exists(FileName);
            var Bezeichnungen = new List<string>();
			string logMessage = "";

			// The old definition is cleared first, so a missing or unreadable file leaves the list
			// empty.
			ExcelMkList.Clear();
			// Excel initialisieren
			Excel.Application xlApp = null;
			Excel.Workbook xlWorkBook = null;
			Excel.Worksheet xlWorkSheet = null;
            try
            {
                if (success)
                {
                    xlApp = new Excel.Application();
                    xlWorkBook = xlApp.Workbooks.Open(FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    xlWorkSheet = (Excel.Worksheet)xlWorkBook.Worksheets.get_Item(1);
                    Excel.Range xlRange = xlWorkSheet.UsedRange;

					// NoSite is true when A1 is anything other than "Standort"; then column 1
					// holds the composition name and the groups start at column 2, otherwise the
					// groups start at column 1 and the name is empty.
					bool NoSite = ((xlRange.Cells[1, 1] as Excel.Range).Value2).ToString() != "Standort";
                    // Zeile durchgehen
                    for (int i = 2; i <= xlRange.Rows.Count; i++)
                    {
                        // Rows with an empty first cell are skipped.
                        if ((xlRange.Cells[i, 1] as Excel.Range).Value2 == null)
                            continue;
						MkComposition mkc = new MkComposition();
						mkc.Bezeichnung = NoSite ? ((xlRange.Cells[i, 1] as Excel.Range).Value2).ToString() : "";

						int item = 0; 
						// Groups are read in steps of four columns while the channel column is
						// still inside the used range; a group with an empty channel cell is
						// skipped.
						while (item * 4 + (NoSite ? 5 : 4) <= xlWorkSheet.UsedRange.Columns.Count)
						{ 
							object channelCell = (xlRange.Cells[i, item * 4 + (NoSite ? 5 : 4)] as Excel.Range).Value2;
							if (channelCell == null || channelCell.ToString() == "")
							{
								item++;
								continue;
							}
							string channels = channelCell.ToString();
							Class_Standort site = null;
							// The site is looked up by the name in the group's site cell in the
							// project's child nodes; an unknown site is logged and the group
							// skipped.
							string std = ((xlRange.Cells[i, item*4+(NoSite ? 2 : 1)] as Excel.Range).Value2).ToString();
							if (std == "" || !m_Project.Nodes.ContainsKey(std) || (site = (Class_Standort)m_Project.Nodes[std]) == null)
							{
								Global.debug(language.MonthReport_ExcelDef + " " + language.Standort + m_Project.Bezeichnung + "/" + ((xlRange.Cells[i, item * 4 + (NoSite ? 2 : 1)] as Excel.Range).Value2).ToString() + " " + language.MonthReport_ExcelDefNotFound);
								logMessage += language.Standort + " " + m_Project.Bezeichnung + "/" + ((xlRange.Cells[i, item * 4 + (NoSite ? 2 : 1)] as Excel.Range).Value2).ToString() + " " + language.MonthReport_ExcelDefNotFound + Environment.NewLine;
								item++;
								continue;
							}

							// The serial number is read from the cell's displayed text, so its
							// formatting in Excel is kept for StringToSeriennummer.
							Class_Modul modul = site.GetModule(Class_Modul.StringToSeriennummer(((xlRange.Cells[i, item*4+(NoSite ? 3 : 2)] as Excel.Range).Text).ToString()));
							if (modul == null)
							{
								Global.debug(language.MonthReport_ExcelDef + " " + language.MonthReport_ExcelDefSerialNotFound.Replace("<seriennummer>", ((xlRange.Cells[i, item*4+(NoSite ? 3 : 2)] as Excel.Range).Value2).ToString()).Replace("<standort>", site.FullSlashName));
								logMessage += language.MonthReport_ExcelDefSerialNotFound.Replace("<seriennummer>", ((xlRange.Cells[i, item*4+(NoSite ? 3 : 2)] as Excel.Range).Value2).ToString()).Replace("<standort>", site.FullSlashName) + Environment.NewLine;
								item++;
								continue;
							}
							// Channel names are separated by ";" and trimmed. A leading "*" flags
							// the channel as master, for example "*Supply; Return" makes Supply a
							// master and Return a normal channel.
							foreach (string cs in channels.Split(';'))
							{
								string cn = cs.Trim();
								if (cn == "")
									continue;
								bool master = cn.StartsWith("*");
								if (master)
									cn = cn.Substring(1).Trim();
								var ma = modul.GetMesskanal(cn);
								if (ma == null)
								{
									Global.debug(language.MonthReport_ExcelDef + " " + language.MonthReport_ExcelDefChannelNotFound.Replace("<channel>", cn).Replace("<modul>", modul.FullSlashName));
									logMessage += language.MonthReport_ExcelDefChannelNotFound.Replace("<channel>", cn).Replace("<modul>", modul.FullSlashName) + Environment.NewLine;
									continue;
								}
								var mkm = new MkMaster() { messkanal = ma, master = master };
								mkc.mkmList.Add(mkm);
								if (!Bezeichnungen.Contains(cn))
									Bezeichnungen.Add(cn);
							}
							item++;
						}
						if(mkc.mkmList.Count > 0)
							ExcelMkList.Add(mkc);
                    }

					// Each collected message is followed by an empty line in the box; the trailing
					// line breaks are removed.
					if (logMessage != "")
						MessageBox.Show(  logMessage.Replace(Environment.NewLine, Environment.NewLine + Environment.NewLine).TrimEnd('\r','\n'), language.MonthReport_ExcelDef, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (System.Exception ex)
            {
                Global.debug(ex);
                MessageBox.Show(ex.Message, language.Class_Standort_TCP_load_failed, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Excel is always closed without saving and its COM objects released, also after
                // an error.
                if (xlApp != null)
                    xlApp.DisplayAlerts = false;
                if (xlWorkBook != null)
                    xlWorkBook.Close(false, Type.Missing, Type.Missing);
                if (xlApp != null)
                    xlApp.Quit();
                Global.releaseObject(xlWorkSheet);
                Global.releaseObject(xlWorkBook);
                Global.releaseObject(xlApp);
            }
		}

		/// <summary>
		/// Asks for the definition file, starting from the last one, and stores its path. It shows
		/// the file name in the status label, loads the definition, and stores it as text so the
		/// constructor can restore it next time.
		/// </summary>
		private void button_LoadChannelDefinition_Click(object sender, System.EventArgs e)
		{
			string excelPath = DB.dbGetOption(m_Project.Bezeichnung, "MonthReportExcelPath");
			if(excelPath != "")
				openFileDialog_ExcelKanaldefinitionen.FileName = excelPath;
			if(openFileDialog_ExcelKanaldefinitionen.ShowDialog() == DialogResult.Cancel)
				return;
			DB.dbSetOption(m_Project.Bezeichnung, "MonthReportExcelPath", openFileDialog_ExcelKanaldefinitionen.FileName);
			string filename = System.IO.Path.GetFileName(openFileDialog_ExcelKanaldefinitionen.FileName);
			// Keeps the label text up to and including its first colon and appends the file name
			// up to its first dot: "plant.v2.xls" gives "plant".
			if (filename.Contains(@"."))
				toolStripStatusLabel_Kanaldef.Text = toolStripStatusLabel_Kanaldef.Text.Substring(0, toolStripStatusLabel_Kanaldef.Text.IndexOf(':') + 1) + filename.Substring(0, filename.IndexOf('.'));
			LoadChannelDef(openFileDialog_ExcelKanaldefinitionen.FileName);
			// The text is stored even when the import found nothing, which also replaces an
			// earlier definition with an empty one.
			DB.dbSetOption(m_Project.Bezeichnung, "MonthReportChannelDefinition", ExcelMkList.ToSSV());
		}

		/// <summary>
		/// A right click writes a definition template for the project and stores its path as the
		/// definition path.
		/// </summary>
		private void button_LoadChannelDefinition_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				SaveFileDialog sfd = new SaveFileDialog();
				
				string excelPath = DB.dbGetOption(m_Project.Bezeichnung, "MonthReportExcelPath");
				if (excelPath != "")
					sfd.InitialDirectory = System.IO.Path.GetDirectoryName(excelPath);
				
				sfd.Filter = "Excel|*.xls";
				sfd.DefaultExt = ".xls";
				sfd.Title = language.VorlageSpeichern;

				if (sfd.ShowDialog(this) == DialogResult.Cancel)
					return;

				DB.dbSetOption(m_Project.Bezeichnung, "MonthReportExcelPath", sfd.FileName);
				Excel.Application xlApp = new Excel.Application();
				// The new workbook starts with one sheet, which receives the whole template.
				xlApp.SheetsInNewWorkbook = 1;
				Excel.Workbook xlWorkBook = xlApp.Workbooks.Add(Type.Missing);
				Excel.Worksheet xlWorkSheet = (Excel.Worksheet)xlWorkBook.Worksheets.get_Item(1);
				xlWorkSheet.get_Range(xlWorkSheet.Cells[1, 1], xlWorkSheet.Cells[1, 1]).EntireRow.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
				xlWorkSheet.get_Range(xlWorkSheet.Cells[1, 1], xlWorkSheet.Cells[1, 1]).EntireRow.Font.Bold = true;
				xlWorkSheet.Cells[1, 1] = language.Bezeichnung;
				xlWorkSheet.get_Range(xlWorkSheet.Cells[1, 1], xlWorkSheet.Cells[1, 1]).EntireColumn.ColumnWidth = 30;
				// Header groups for three sites at columns 2, 6 and 10, each with site, serial
				// number, module name and channels; this is the layout that LoadChannelDef reads
				// when A1 is not "Standort".
				for (int item = 0; item < 12; item += 4)
				{
					xlWorkSheet.Cells[1, item + 2] = language.Standort;
					xlWorkSheet.Cells[1, item + 3] = language.Form_LogIt_Seriennummer;
					xlWorkSheet.Cells[1, item + 4] = language.Form_LogIt_Modulbezeichnung;
					xlWorkSheet.Cells[1, item + 5] = language.Messkanäle;
					for(int i=0;i <4; i++)
						xlWorkSheet.get_Range(xlWorkSheet.Cells[1, i+item + 2], xlWorkSheet.Cells[1, i+item + 2]).EntireColumn.ColumnWidth = (new int[] { 30, 17, 40, 60 })[i];
				}

				try
				{
					int Reihe = 2;
					var Modulnamen = new List<string>();
					// TCheck modules give one row per channel and only when they are data modules,
					// with no name in column 1. Any other module gives one row with all its
					// channel names joined by ";".
					foreach (Class_Modul modul in Class_Modul.ChildModules(m_Project))
						if (modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
						{
							if (((Class_TCheckModul)modul).IsDataModul)
								foreach (Class_Messkanal mk in Class_Messkanal.ChildChannels(modul))
								{
									xlWorkSheet.Cells[Reihe, 2] = modul.Standort.Bezeichnung;
									xlWorkSheet.Cells[Reihe, 3] = modul.SeriennummerToPointedString();
									xlWorkSheet.Cells[Reihe, 4] = modul.Bezeichnung;
									xlWorkSheet.Cells[Reihe++, 5] = mk.Bezeichnung;
								}
						}
						else
						{
							string name = modul.Bezeichnung;
							int num = 0;
							// Repeated module names get a two-digit suffix: a second "AHU" becomes
							// "AHU_00", a third "AHU_01".
							while (Modulnamen.Contains(name))
								name = modul.Bezeichnung + "_" + (num++).ToString("00");
							Modulnamen.Add(name);
							xlWorkSheet.Cells[Reihe, 1] = name;
							xlWorkSheet.Cells[Reihe, 2] = modul.Standort.Bezeichnung;
							xlWorkSheet.Cells[Reihe, 3] = modul.SeriennummerToPointedString();
							xlWorkSheet.Cells[Reihe, 4] = modul.Bezeichnung;
							xlWorkSheet.Cells[Reihe++, 5] = string.Join(";", Class_Messkanal.ChildChannels(modul).Select(r => r.Bezeichnung));
						}

					xlApp.DisplayAlerts = false;
					// Saving repeats until it works or the user chooses Cancel.
					bool succ = false;
					while (!succ)
					{
						try
						{
							xlWorkBook.SaveAs(sfd.FileName, Excel.XlFileFormat.xlWorkbookNormal, Type.Missing, Type.Missing, false, false, Excel.XlSaveAsAccessMode.xlNoChange, Excel.XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
							succ = true;
						}
						catch (Exception ex)
						{
							Global.debug(ex);
							if (MessageBox.Show(ex.Message, language.Form_LogIt_Open_File_Error, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
								succ = true;
						}
					}
					xlApp.Quit();
					Global.releaseObject(xlWorkSheet);
					Global.releaseObject(xlWorkBook);
					Global.releaseObject(xlApp);
				}
				catch (Exception ex)
				{
                    Global.debug(ex);
				}
			}
		}

		/// <summary>
		/// Hides the type boxes while the Excel definition is used and shows the definition file in
		/// the status bar.
		/// </summary>
		private void checkBox_ExcelChannelDef_CheckedChanged(object sender, EventArgs e)
		{
			foreach (Class_Messkanal.KANALTYP kt in Enum.GetValues(typeof(Class_Messkanal.KANALTYP)))
				if (kt != Class_Messkanal.KANALTYP.UNKNOWN)
					((CheckBox)groupBox_Messkanäle.Controls["CheckBox_Messkanaltyp" + kt]).Visible = !checkBox_ExcelChannelDef.Checked;
			toolStripStatusLabel_Kanaldef.Visible = checkBox_ExcelChannelDef.Checked;
			if(!preventSave) DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_checkBox_ExcelChannelDef", checkBox_ExcelChannelDef.Checked.ToString());
			// Ticking the box with an empty definition loads the stored text or, if there is none,
			// starts the file import; if that still gives no compositions the box is unchecked
			// again, which runs this handler once more with the box unchecked.
			if (checkBox_ExcelChannelDef.Checked && ExcelMkList.Count == 0)
			{
				string excelChannelDef = DB.dbGetOption(m_Project.Bezeichnung, "MonthReportChannelDefinition");
				if (excelChannelDef == "")
					button_LoadChannelDefinition_Click(sender, e);
				else ExcelMkList.FromSSV(excelChannelDef);
				if (ExcelMkList.Count == 0)
					checkBox_ExcelChannelDef.Checked = false;
			}
		}

		/// <summary>
		/// Stores the chosen grid; the export methods read the index directly when they run.
		/// </summary>
		private void comboBox_Zeitraster_SelectedIndexChanged(object sender, EventArgs e)
		{
            if (!preventSave) DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_comboBox_Zeitraster", comboBox_Zeitraster.SelectedIndex.ToString());
        }

        /// <summary>
        /// Month mode: both pickers show only month and year. Only this button's state is stored,
        /// because the two buttons always toggle together.
        /// </summary>
        private void radioButton_Monatsbereich_CheckedChanged(object sender, EventArgs e)
        {
            if (!preventSave) DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_radioButton_Monatsbereich", radioButton_Monatsbereich.Checked.ToString());
            dateTimePicker_from.CustomFormat = dateTimePicker_to.CustomFormat = "MMM yyyy";                
        }
        /// <summary>
        /// Free window mode shows the day as well, so doCreateMonthReport can limit the output to
        /// the picked days.
        /// </summary>
        private void radioButton_AllgemeinesZeitfenster_CheckedChanged(object sender, EventArgs e)
        {
            dateTimePicker_from.CustomFormat = dateTimePicker_to.CustomFormat = "dd MMM yyyy";
        }

		/// <summary>
		/// Stores the limit option; getVal and CreateMonthReportExcelList read the check box itself
		/// while exporting.
		/// </summary>
		private void checkBox_Grenzwertverletzung_CheckedChanged(object sender, EventArgs e)
		{
            if (!preventSave) DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_checkBox_Grenzwertverletzung", checkBox_Grenzwertverletzung.Checked.ToString());
        }

		/// <summary>
		/// Stores the carpet option; doCarpetPlot checks the box itself and returns at once when it
		/// is not ticked.
		/// </summary>
		private void checkBox_CarpetPlot_CheckedChanged(object sender, EventArgs e)
		{
            if (!preventSave) DB.dbSetOption(m_Project.Bezeichnung, "LastMonthReport_checkBox_CarpetPlot", checkBox_CarpetPlot.Checked.ToString());
        }
	}
}
