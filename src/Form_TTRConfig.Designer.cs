namespace Seldarel.AlnoNex
{
    partial class Form_TTRConfig
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_TTRConfig));
            this.label_Url = new System.Windows.Forms.Label();
            this.textBox_Url = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.dateTimePicker_AutoConfig_Hour = new System.Windows.Forms.NumericUpDown();
            this.dateTimePicker_AutoConfig_Day = new System.Windows.Forms.NumericUpDown();
            this.label_AutoConfig = new System.Windows.Forms.Label();
            this.checkBox_AutoConfig = new System.Windows.Forms.CheckBox();
            this.label_Wiederbeschaffungseinheit = new System.Windows.Forms.Label();
            this.textBox_Wiederbeschaffungsintervall = new System.Windows.Forms.TextBox();
            this.numericUpDown_Wiederbeschaffungsintervall = new System.Windows.Forms.NumericUpDown();
            this.label_Wiederbeschaffungseinheit_is = new System.Windows.Forms.Label();
            this.label_Wiederbeschaffung = new System.Windows.Forms.Label();
            this.label_FtpBenutzer = new System.Windows.Forms.Label();
            this.textBox_FtpBenutzer = new System.Windows.Forms.TextBox();
            this.textBox_FtpPasswort = new System.Windows.Forms.TextBox();
            this.label_FtpPasswort = new System.Windows.Forms.Label();
            this.button_Speichern = new System.Windows.Forms.Button();
            this.groupBox_GlobalWarningsModule = new System.Windows.Forms.GroupBox();
            this.label_ModulGrenzBatteriezustandEinheit = new System.Windows.Forms.Label();
            this.label_ModulVerzUebertragungsqualitaetEinheit = new System.Windows.Forms.Label();
            this.label_ModulVerzSignalstaerkeEinheit = new System.Windows.Forms.Label();
            this.label_ModulVerzoegerung = new System.Windows.Forms.Label();
            this.label_ModulGrenzwert = new System.Windows.Forms.Label();
            this.label_ModulGrenzBatteriezustand = new System.Windows.Forms.Label();
            this.label_ModulGrenzUebertragungsqualitaet = new System.Windows.Forms.Label();
            this.label_ModulGrenzSignalstaerke = new System.Windows.Forms.Label();
            this.numericUpDown_ModulVerzBatteriezustand = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_ModulGrenzBatteriezustand = new System.Windows.Forms.NumericUpDown();
            this.label_ModulBatteriezustand = new System.Windows.Forms.Label();
            this.numericUpDown_ModulVerzUebertragungsqualitaet = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_ModulGrenzUebertragungsqualitaet = new System.Windows.Forms.NumericUpDown();
            this.label_ModulUebertragungsqualitaet = new System.Windows.Forms.Label();
            this.numericUpDown_ModulVerzSignalstaerke = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_ModulGrenzSignalstaerke = new System.Windows.Forms.NumericUpDown();
            this.label_ModulSignalstaerke = new System.Windows.Forms.Label();
            this.groupBox_GlobalWarningsRepeater = new System.Windows.Forms.GroupBox();
            this.label_RepVerzModleEinheit = new System.Windows.Forms.Label();
            this.label_RepVerzFehlerEinheit = new System.Windows.Forms.Label();
            this.label_RepVerzSignalEinheit = new System.Windows.Forms.Label();
            this.label_RepVerzoegerung = new System.Windows.Forms.Label();
            this.label_RepGrenzwerte = new System.Windows.Forms.Label();
            this.label_RepGrenzModule = new System.Windows.Forms.Label();
            this.label_RepGrenzFehler = new System.Windows.Forms.Label();
            this.label_RepGrenzSignal = new System.Windows.Forms.Label();
            this.numericUpDown_RepVerzModule = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_RepModule = new System.Windows.Forms.NumericUpDown();
            this.label_RepModule = new System.Windows.Forms.Label();
            this.numericUpDown_RepVerzFehler = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_RepFehler = new System.Windows.Forms.NumericUpDown();
            this.label_RepFehlerstatus = new System.Windows.Forms.Label();
            this.numericUpDown_RepVerzSignal = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_RepSignal = new System.Windows.Forms.NumericUpDown();
            this.label_RepSignalstaerke = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage_Receiver = new System.Windows.Forms.TabPage();
            this.label_Bezeichung = new System.Windows.Forms.Label();
            this.textBox_Bezeichnung = new System.Windows.Forms.TextBox();
            this.label_validID = new System.Windows.Forms.Label();
            this.maskedtextBox_Seriennummer = new System.Windows.Forms.MaskedTextBox();
            this.label_Seriennummer = new System.Windows.Forms.Label();
            this.label_AlarmDelayEinheit = new System.Windows.Forms.Label();
            this.numericUpDown_AlarmDelay = new System.Windows.Forms.NumericUpDown();
            this.label_AlarmDelay = new System.Windows.Forms.Label();
            this.label_Assigned = new System.Windows.Forms.Label();
            this.comboBox_Assigned = new System.Windows.Forms.ComboBox();
            this.comboBox_Ports = new System.Windows.Forms.ComboBox();
            this.label_Port = new System.Windows.Forms.Label();
            this.tabPage_Logdatenauslesung = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.label_Verögerungszeit = new System.Windows.Forms.Label();
            this.dateTimePicker_Logdatenabfrage = new System.Windows.Forms.DateTimePicker();
            this.radioButton_Logdatenabfrage_DE1 = new System.Windows.Forms.RadioButton();
            this.radioButton_Logdatenabfrage_NachMitternacht = new System.Windows.Forms.RadioButton();
            this.radioButton_Logdatenabfrage_Funkstille = new System.Windows.Forms.RadioButton();
            this.radioButton_Logdatenabfrage_01 = new System.Windows.Forms.RadioButton();
            this.radioButton_Logdatenabfrage_Off = new System.Windows.Forms.RadioButton();
            this.tabPage_Alarmmelder = new System.Windows.Forms.TabPage();
            this.checkBox_Werktag = new System.Windows.Forms.CheckBox();
            this.checkBox_Feiertag = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.dateTimePicker_WerktagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_WerktagVon = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.dateTimePicker_FeiertagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_FeiertagVon = new System.Windows.Forms.DateTimePicker();
            this.checkBox_Sontag = new System.Windows.Forms.CheckBox();
            this.checkBox_Samstag = new System.Windows.Forms.CheckBox();
            this.checkBox_Freitag = new System.Windows.Forms.CheckBox();
            this.checkBox_Donnerstag = new System.Windows.Forms.CheckBox();
            this.checkBox_Mittwoch = new System.Windows.Forms.CheckBox();
            this.checkBox_Dienstag = new System.Windows.Forms.CheckBox();
            this.checkBox_Montag = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.dateTimePicker_SontagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_SontagVon = new System.Windows.Forms.DateTimePicker();
            this.label11 = new System.Windows.Forms.Label();
            this.dateTimePicker_SamstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_SamstagVon = new System.Windows.Forms.DateTimePicker();
            this.label9 = new System.Windows.Forms.Label();
            this.dateTimePicker_FreitagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_FreitagVon = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.dateTimePicker_DonnerstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_DonnerstagVon = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.dateTimePicker_MittwochBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_MittwochVon = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePicker_DienstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_DienstagVon = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePicker_MontagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_MontagVon = new System.Windows.Forms.DateTimePicker();
            this.checkBox_Alarmmelder = new System.Windows.Forms.CheckBox();
            this.tabPage_Warnungen = new System.Windows.Forms.TabPage();
            this.checkBox_SysWarn = new System.Windows.Forms.CheckBox();
            this.toolTip_modulID = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePicker_AutoConfig_Hour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePicker_AutoConfig_Day)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Wiederbeschaffungsintervall)).BeginInit();
            this.groupBox_GlobalWarningsModule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModulVerzBatteriezustand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModulGrenzBatteriezustand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModulVerzUebertragungsqualitaet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModulGrenzUebertragungsqualitaet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModulVerzSignalstaerke)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModulGrenzSignalstaerke)).BeginInit();
            this.groupBox_GlobalWarningsRepeater.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RepVerzModule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RepModule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RepVerzFehler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RepFehler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RepVerzSignal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RepSignal)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPage_Receiver.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AlarmDelay)).BeginInit();
            this.tabPage_Logdatenauslesung.SuspendLayout();
            this.tabPage_Alarmmelder.SuspendLayout();
            this.tabPage_Warnungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_Url
            // 
            resources.ApplyResources(this.label_Url, "label_Url");
            this.label_Url.Name = "label_Url";
            // 
            // textBox_Url
            // 
            resources.ApplyResources(this.textBox_Url, "textBox_Url");
            this.textBox_Url.Name = "textBox_Url";
            this.textBox_Url.TextChanged += new System.EventHandler(this.TextBox_Url_TextChanged);
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.Button_OK_Click);
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.Button_Cancel_Click);
            // 
            // dateTimePicker_AutoConfig_Hour
            // 
            resources.ApplyResources(this.dateTimePicker_AutoConfig_Hour, "dateTimePicker_AutoConfig_Hour");
            this.dateTimePicker_AutoConfig_Hour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.dateTimePicker_AutoConfig_Hour.Name = "dateTimePicker_AutoConfig_Hour";
            this.dateTimePicker_AutoConfig_Hour.ValueChanged += new System.EventHandler(this.DateTimePicker_AutoConfig_ValueChanged);
            // 
            // dateTimePicker_AutoConfig_Day
            // 
            resources.ApplyResources(this.dateTimePicker_AutoConfig_Day, "dateTimePicker_AutoConfig_Day");
            this.dateTimePicker_AutoConfig_Day.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.dateTimePicker_AutoConfig_Day.Name = "dateTimePicker_AutoConfig_Day";
            this.dateTimePicker_AutoConfig_Day.ValueChanged += new System.EventHandler(this.DateTimePicker_AutoConfig_ValueChanged);
            // 
            // label_AutoConfig
            // 
            resources.ApplyResources(this.label_AutoConfig, "label_AutoConfig");
            this.label_AutoConfig.Name = "label_AutoConfig";
            // 
            // checkBox_AutoConfig
            // 
            resources.ApplyResources(this.checkBox_AutoConfig, "checkBox_AutoConfig");
            this.checkBox_AutoConfig.Name = "checkBox_AutoConfig";
            this.checkBox_AutoConfig.UseVisualStyleBackColor = true;
            // 
            // label_Wiederbeschaffungseinheit
            // 
            resources.ApplyResources(this.label_Wiederbeschaffungseinheit, "label_Wiederbeschaffungseinheit");
            this.label_Wiederbeschaffungseinheit.Name = "label_Wiederbeschaffungseinheit";
            // 
            // textBox_Wiederbeschaffungsintervall
            // 
            this.textBox_Wiederbeschaffungsintervall.BackColor = System.Drawing.SystemColors.Window;
            this.textBox_Wiederbeschaffungsintervall.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBox_Wiederbeschaffungsintervall, "textBox_Wiederbeschaffungsintervall");
            this.textBox_Wiederbeschaffungsintervall.Name = "textBox_Wiederbeschaffungsintervall";
            this.textBox_Wiederbeschaffungsintervall.ReadOnly = true;
            // 
            // numericUpDown_Wiederbeschaffungsintervall
            // 
            resources.ApplyResources(this.numericUpDown_Wiederbeschaffungsintervall, "numericUpDown_Wiederbeschaffungsintervall");
            this.numericUpDown_Wiederbeschaffungsintervall.Maximum = new decimal(new int[] {
            168,
            0,
            0,
            0});
            this.numericUpDown_Wiederbeschaffungsintervall.Minimum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.numericUpDown_Wiederbeschaffungsintervall.Name = "numericUpDown_Wiederbeschaffungsintervall";
            this.numericUpDown_Wiederbeschaffungsintervall.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.numericUpDown_Wiederbeschaffungsintervall.ValueChanged += new System.EventHandler(this.NumericUpDown_Wiederbeschaffungsintervall_ValueChanged);
            // 
            // label_Wiederbeschaffungseinheit_is
            // 
            resources.ApplyResources(this.label_Wiederbeschaffungseinheit_is, "label_Wiederbeschaffungseinheit_is");
            this.label_Wiederbeschaffungseinheit_is.Name = "label_Wiederbeschaffungseinheit_is";
            // 
            // label_Wiederbeschaffung
            // 
            resources.ApplyResources(this.label_Wiederbeschaffung, "label_Wiederbeschaffung");
            this.label_Wiederbeschaffung.Name = "label_Wiederbeschaffung";
            // 
            // label_FtpBenutzer
            // 
            resources.ApplyResources(this.label_FtpBenutzer, "label_FtpBenutzer");
            this.label_FtpBenutzer.Name = "label_FtpBenutzer";
            // 
            // textBox_FtpBenutzer
            // 
            resources.ApplyResources(this.textBox_FtpBenutzer, "textBox_FtpBenutzer");
            this.textBox_FtpBenutzer.Name = "textBox_FtpBenutzer";
            // 
            // textBox_FtpPasswort
            // 
            resources.ApplyResources(this.textBox_FtpPasswort, "textBox_FtpPasswort");
            this.textBox_FtpPasswort.Name = "textBox_FtpPasswort";
            // 
            // label_FtpPasswort
            // 
            resources.ApplyResources(this.label_FtpPasswort, "label_FtpPasswort");
            this.label_FtpPasswort.Name = "label_FtpPasswort";
            // 
            // button_Speichern
            // 
            resources.ApplyResources(this.button_Speichern, "button_Speichern");
            this.button_Speichern.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.button_Speichern.Name = "button_Speichern";
            this.button_Speichern.UseVisualStyleBackColor = true;
            this.button_Speichern.Click += new System.EventHandler(this.Button_Speichern_Click);
            // 
            // groupBox_GlobalWarningsModule
            // 
            this.groupBox_GlobalWarningsModule.Controls.Add(this.label_ModulGrenzBatteriezustandEinheit);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.label_ModulVerzUebertragungsqualitaetEinheit);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.label_ModulVerzSignalstaerkeEinheit);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.label_ModulVerzoegerung);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.label_ModulGrenzwert);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.label_ModulGrenzBatteriezustand);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.label_ModulGrenzUebertragungsqualitaet);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.label_ModulGrenzSignalstaerke);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.numericUpDown_ModulVerzBatteriezustand);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.numericUpDown_ModulGrenzBatteriezustand);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.label_ModulBatteriezustand);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.numericUpDown_ModulVerzUebertragungsqualitaet);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.numericUpDown_ModulGrenzUebertragungsqualitaet);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.label_ModulUebertragungsqualitaet);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.numericUpDown_ModulVerzSignalstaerke);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.numericUpDown_ModulGrenzSignalstaerke);
            this.groupBox_GlobalWarningsModule.Controls.Add(this.label_ModulSignalstaerke);
            resources.ApplyResources(this.groupBox_GlobalWarningsModule, "groupBox_GlobalWarningsModule");
            this.groupBox_GlobalWarningsModule.Name = "groupBox_GlobalWarningsModule";
            this.groupBox_GlobalWarningsModule.TabStop = false;
            // 
            // label_ModulGrenzBatteriezustandEinheit
            // 
            resources.ApplyResources(this.label_ModulGrenzBatteriezustandEinheit, "label_ModulGrenzBatteriezustandEinheit");
            this.label_ModulGrenzBatteriezustandEinheit.Name = "label_ModulGrenzBatteriezustandEinheit";
            // 
            // label_ModulVerzUebertragungsqualitaetEinheit
            // 
            resources.ApplyResources(this.label_ModulVerzUebertragungsqualitaetEinheit, "label_ModulVerzUebertragungsqualitaetEinheit");
            this.label_ModulVerzUebertragungsqualitaetEinheit.Name = "label_ModulVerzUebertragungsqualitaetEinheit";
            // 
            // label_ModulVerzSignalstaerkeEinheit
            // 
            resources.ApplyResources(this.label_ModulVerzSignalstaerkeEinheit, "label_ModulVerzSignalstaerkeEinheit");
            this.label_ModulVerzSignalstaerkeEinheit.Name = "label_ModulVerzSignalstaerkeEinheit";
            // 
            // label_ModulVerzoegerung
            // 
            resources.ApplyResources(this.label_ModulVerzoegerung, "label_ModulVerzoegerung");
            this.label_ModulVerzoegerung.Name = "label_ModulVerzoegerung";
            // 
            // label_ModulGrenzwert
            // 
            resources.ApplyResources(this.label_ModulGrenzwert, "label_ModulGrenzwert");
            this.label_ModulGrenzwert.Name = "label_ModulGrenzwert";
            // 
            // label_ModulGrenzBatteriezustand
            // 
            resources.ApplyResources(this.label_ModulGrenzBatteriezustand, "label_ModulGrenzBatteriezustand");
            this.label_ModulGrenzBatteriezustand.Name = "label_ModulGrenzBatteriezustand";
            // 
            // label_ModulGrenzUebertragungsqualitaet
            // 
            resources.ApplyResources(this.label_ModulGrenzUebertragungsqualitaet, "label_ModulGrenzUebertragungsqualitaet");
            this.label_ModulGrenzUebertragungsqualitaet.Name = "label_ModulGrenzUebertragungsqualitaet";
            // 
            // label_ModulGrenzSignalstaerke
            // 
            resources.ApplyResources(this.label_ModulGrenzSignalstaerke, "label_ModulGrenzSignalstaerke");
            this.label_ModulGrenzSignalstaerke.Name = "label_ModulGrenzSignalstaerke";
            // 
            // numericUpDown_ModulVerzBatteriezustand
            // 
            resources.ApplyResources(this.numericUpDown_ModulVerzBatteriezustand, "numericUpDown_ModulVerzBatteriezustand");
            this.numericUpDown_ModulVerzBatteriezustand.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_ModulVerzBatteriezustand.Name = "numericUpDown_ModulVerzBatteriezustand";
            this.numericUpDown_ModulVerzBatteriezustand.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // numericUpDown_ModulGrenzBatteriezustand
            // 
            resources.ApplyResources(this.numericUpDown_ModulGrenzBatteriezustand, "numericUpDown_ModulGrenzBatteriezustand");
            this.numericUpDown_ModulGrenzBatteriezustand.Name = "numericUpDown_ModulGrenzBatteriezustand";
            this.numericUpDown_ModulGrenzBatteriezustand.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // label_ModulBatteriezustand
            // 
            resources.ApplyResources(this.label_ModulBatteriezustand, "label_ModulBatteriezustand");
            this.label_ModulBatteriezustand.Name = "label_ModulBatteriezustand";
            // 
            // numericUpDown_ModulVerzUebertragungsqualitaet
            // 
            resources.ApplyResources(this.numericUpDown_ModulVerzUebertragungsqualitaet, "numericUpDown_ModulVerzUebertragungsqualitaet");
            this.numericUpDown_ModulVerzUebertragungsqualitaet.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_ModulVerzUebertragungsqualitaet.Name = "numericUpDown_ModulVerzUebertragungsqualitaet";
            this.numericUpDown_ModulVerzUebertragungsqualitaet.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // numericUpDown_ModulGrenzUebertragungsqualitaet
            // 
            resources.ApplyResources(this.numericUpDown_ModulGrenzUebertragungsqualitaet, "numericUpDown_ModulGrenzUebertragungsqualitaet");
            this.numericUpDown_ModulGrenzUebertragungsqualitaet.Name = "numericUpDown_ModulGrenzUebertragungsqualitaet";
            this.numericUpDown_ModulGrenzUebertragungsqualitaet.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label_ModulUebertragungsqualitaet
            // 
            resources.ApplyResources(this.label_ModulUebertragungsqualitaet, "label_ModulUebertragungsqualitaet");
            this.label_ModulUebertragungsqualitaet.Name = "label_ModulUebertragungsqualitaet";
            // 
            // numericUpDown_ModulVerzSignalstaerke
            // 
            resources.ApplyResources(this.numericUpDown_ModulVerzSignalstaerke, "numericUpDown_ModulVerzSignalstaerke");
            this.numericUpDown_ModulVerzSignalstaerke.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_ModulVerzSignalstaerke.Name = "numericUpDown_ModulVerzSignalstaerke";
            this.numericUpDown_ModulVerzSignalstaerke.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // numericUpDown_ModulGrenzSignalstaerke
            // 
            resources.ApplyResources(this.numericUpDown_ModulGrenzSignalstaerke, "numericUpDown_ModulGrenzSignalstaerke");
            this.numericUpDown_ModulGrenzSignalstaerke.Name = "numericUpDown_ModulGrenzSignalstaerke";
            this.numericUpDown_ModulGrenzSignalstaerke.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label_ModulSignalstaerke
            // 
            resources.ApplyResources(this.label_ModulSignalstaerke, "label_ModulSignalstaerke");
            this.label_ModulSignalstaerke.Name = "label_ModulSignalstaerke";
            // 
            // groupBox_GlobalWarningsRepeater
            // 
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.label_RepVerzModleEinheit);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.label_RepVerzFehlerEinheit);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.label_RepVerzSignalEinheit);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.label_RepVerzoegerung);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.label_RepGrenzwerte);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.label_RepGrenzModule);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.label_RepGrenzFehler);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.label_RepGrenzSignal);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.numericUpDown_RepVerzModule);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.numericUpDown_RepModule);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.label_RepModule);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.numericUpDown_RepVerzFehler);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.numericUpDown_RepFehler);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.label_RepFehlerstatus);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.numericUpDown_RepVerzSignal);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.numericUpDown_RepSignal);
            this.groupBox_GlobalWarningsRepeater.Controls.Add(this.label_RepSignalstaerke);
            resources.ApplyResources(this.groupBox_GlobalWarningsRepeater, "groupBox_GlobalWarningsRepeater");
            this.groupBox_GlobalWarningsRepeater.Name = "groupBox_GlobalWarningsRepeater";
            this.groupBox_GlobalWarningsRepeater.TabStop = false;
            // 
            // label_RepVerzModleEinheit
            // 
            resources.ApplyResources(this.label_RepVerzModleEinheit, "label_RepVerzModleEinheit");
            this.label_RepVerzModleEinheit.Name = "label_RepVerzModleEinheit";
            // 
            // label_RepVerzFehlerEinheit
            // 
            resources.ApplyResources(this.label_RepVerzFehlerEinheit, "label_RepVerzFehlerEinheit");
            this.label_RepVerzFehlerEinheit.Name = "label_RepVerzFehlerEinheit";
            // 
            // label_RepVerzSignalEinheit
            // 
            resources.ApplyResources(this.label_RepVerzSignalEinheit, "label_RepVerzSignalEinheit");
            this.label_RepVerzSignalEinheit.Name = "label_RepVerzSignalEinheit";
            // 
            // label_RepVerzoegerung
            // 
            resources.ApplyResources(this.label_RepVerzoegerung, "label_RepVerzoegerung");
            this.label_RepVerzoegerung.Name = "label_RepVerzoegerung";
            // 
            // label_RepGrenzwerte
            // 
            resources.ApplyResources(this.label_RepGrenzwerte, "label_RepGrenzwerte");
            this.label_RepGrenzwerte.Name = "label_RepGrenzwerte";
            // 
            // label_RepGrenzModule
            // 
            resources.ApplyResources(this.label_RepGrenzModule, "label_RepGrenzModule");
            this.label_RepGrenzModule.Name = "label_RepGrenzModule";
            // 
            // label_RepGrenzFehler
            // 
            resources.ApplyResources(this.label_RepGrenzFehler, "label_RepGrenzFehler");
            this.label_RepGrenzFehler.Name = "label_RepGrenzFehler";
            // 
            // label_RepGrenzSignal
            // 
            resources.ApplyResources(this.label_RepGrenzSignal, "label_RepGrenzSignal");
            this.label_RepGrenzSignal.Name = "label_RepGrenzSignal";
            // 
            // numericUpDown_RepVerzModule
            // 
            resources.ApplyResources(this.numericUpDown_RepVerzModule, "numericUpDown_RepVerzModule");
            this.numericUpDown_RepVerzModule.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_RepVerzModule.Name = "numericUpDown_RepVerzModule";
            this.numericUpDown_RepVerzModule.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // numericUpDown_RepModule
            // 
            resources.ApplyResources(this.numericUpDown_RepModule, "numericUpDown_RepModule");
            this.numericUpDown_RepModule.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numericUpDown_RepModule.Name = "numericUpDown_RepModule";
            this.numericUpDown_RepModule.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label_RepModule
            // 
            resources.ApplyResources(this.label_RepModule, "label_RepModule");
            this.label_RepModule.Name = "label_RepModule";
            // 
            // numericUpDown_RepVerzFehler
            // 
            resources.ApplyResources(this.numericUpDown_RepVerzFehler, "numericUpDown_RepVerzFehler");
            this.numericUpDown_RepVerzFehler.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_RepVerzFehler.Name = "numericUpDown_RepVerzFehler";
            // 
            // numericUpDown_RepFehler
            // 
            resources.ApplyResources(this.numericUpDown_RepFehler, "numericUpDown_RepFehler");
            this.numericUpDown_RepFehler.Name = "numericUpDown_RepFehler";
            // 
            // label_RepFehlerstatus
            // 
            resources.ApplyResources(this.label_RepFehlerstatus, "label_RepFehlerstatus");
            this.label_RepFehlerstatus.Name = "label_RepFehlerstatus";
            // 
            // numericUpDown_RepVerzSignal
            // 
            resources.ApplyResources(this.numericUpDown_RepVerzSignal, "numericUpDown_RepVerzSignal");
            this.numericUpDown_RepVerzSignal.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDown_RepVerzSignal.Name = "numericUpDown_RepVerzSignal";
            this.numericUpDown_RepVerzSignal.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // numericUpDown_RepSignal
            // 
            resources.ApplyResources(this.numericUpDown_RepSignal, "numericUpDown_RepSignal");
            this.numericUpDown_RepSignal.Name = "numericUpDown_RepSignal";
            this.numericUpDown_RepSignal.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // label_RepSignalstaerke
            // 
            resources.ApplyResources(this.label_RepSignalstaerke, "label_RepSignalstaerke");
            this.label_RepSignalstaerke.Name = "label_RepSignalstaerke";
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPage_Receiver);
            this.tabControl.Controls.Add(this.tabPage_Logdatenauslesung);
            this.tabControl.Controls.Add(this.tabPage_Alarmmelder);
            this.tabControl.Controls.Add(this.tabPage_Warnungen);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPage_Receiver
            // 
            this.tabPage_Receiver.Controls.Add(this.label_Bezeichung);
            this.tabPage_Receiver.Controls.Add(this.textBox_Bezeichnung);
            this.tabPage_Receiver.Controls.Add(this.label_validID);
            this.tabPage_Receiver.Controls.Add(this.maskedtextBox_Seriennummer);
            this.tabPage_Receiver.Controls.Add(this.label_Seriennummer);
            this.tabPage_Receiver.Controls.Add(this.label_AlarmDelayEinheit);
            this.tabPage_Receiver.Controls.Add(this.numericUpDown_AlarmDelay);
            this.tabPage_Receiver.Controls.Add(this.label_AlarmDelay);
            this.tabPage_Receiver.Controls.Add(this.label_Assigned);
            this.tabPage_Receiver.Controls.Add(this.comboBox_Assigned);
            this.tabPage_Receiver.Controls.Add(this.comboBox_Ports);
            this.tabPage_Receiver.Controls.Add(this.dateTimePicker_AutoConfig_Hour);
            this.tabPage_Receiver.Controls.Add(this.label_Port);
            this.tabPage_Receiver.Controls.Add(this.dateTimePicker_AutoConfig_Day);
            this.tabPage_Receiver.Controls.Add(this.textBox_FtpPasswort);
            this.tabPage_Receiver.Controls.Add(this.label_AutoConfig);
            this.tabPage_Receiver.Controls.Add(this.label_Url);
            this.tabPage_Receiver.Controls.Add(this.checkBox_AutoConfig);
            this.tabPage_Receiver.Controls.Add(this.label_FtpPasswort);
            this.tabPage_Receiver.Controls.Add(this.textBox_Url);
            this.tabPage_Receiver.Controls.Add(this.textBox_FtpBenutzer);
            this.tabPage_Receiver.Controls.Add(this.label_FtpBenutzer);
            resources.ApplyResources(this.tabPage_Receiver, "tabPage_Receiver");
            this.tabPage_Receiver.Name = "tabPage_Receiver";
            this.tabPage_Receiver.UseVisualStyleBackColor = true;
            // 
            // label_Bezeichung
            // 
            resources.ApplyResources(this.label_Bezeichung, "label_Bezeichung");
            this.label_Bezeichung.Name = "label_Bezeichung";
            // 
            // textBox_Bezeichnung
            // 
            resources.ApplyResources(this.textBox_Bezeichnung, "textBox_Bezeichnung");
            this.textBox_Bezeichnung.Name = "textBox_Bezeichnung";
            // 
            // label_validID
            // 
            resources.ApplyResources(this.label_validID, "label_validID");
            this.label_validID.Name = "label_validID";
            // 
            // maskedtextBox_Seriennummer
            // 
            this.maskedtextBox_Seriennummer.Culture = new System.Globalization.CultureInfo("");
            resources.ApplyResources(this.maskedtextBox_Seriennummer, "maskedtextBox_Seriennummer");
            this.maskedtextBox_Seriennummer.Name = "maskedtextBox_Seriennummer";
            this.maskedtextBox_Seriennummer.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.MaskedtextBox_Seriennummer_MaskInputRejected);
            this.maskedtextBox_Seriennummer.TextChanged += new System.EventHandler(this.MaskedtextBox_Seriennummer_TextChanged);
            this.maskedtextBox_Seriennummer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MaskedtextBox_Seriennummer_KeyDown);
            // 
            // label_Seriennummer
            // 
            resources.ApplyResources(this.label_Seriennummer, "label_Seriennummer");
            this.label_Seriennummer.Name = "label_Seriennummer";
            // 
            // label_AlarmDelayEinheit
            // 
            resources.ApplyResources(this.label_AlarmDelayEinheit, "label_AlarmDelayEinheit");
            this.label_AlarmDelayEinheit.Name = "label_AlarmDelayEinheit";
            // 
            // numericUpDown_AlarmDelay
            // 
            resources.ApplyResources(this.numericUpDown_AlarmDelay, "numericUpDown_AlarmDelay");
            this.numericUpDown_AlarmDelay.Maximum = new decimal(new int[] {
            1092,
            0,
            0,
            0});
            this.numericUpDown_AlarmDelay.Name = "numericUpDown_AlarmDelay";
            this.numericUpDown_AlarmDelay.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label_AlarmDelay
            // 
            resources.ApplyResources(this.label_AlarmDelay, "label_AlarmDelay");
            this.label_AlarmDelay.Name = "label_AlarmDelay";
            // 
            // label_Assigned
            // 
            resources.ApplyResources(this.label_Assigned, "label_Assigned");
            this.label_Assigned.Name = "label_Assigned";
            // 
            // comboBox_Assigned
            // 
            this.comboBox_Assigned.FormattingEnabled = true;
            this.comboBox_Assigned.Items.AddRange(new object[] {
            resources.GetString("comboBox_Assigned.Items")});
            resources.ApplyResources(this.comboBox_Assigned, "comboBox_Assigned");
            this.comboBox_Assigned.Name = "comboBox_Assigned";
            this.comboBox_Assigned.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Assigned_SelectedIndexChanged);
            // 
            // comboBox_Ports
            // 
            this.comboBox_Ports.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_Ports, "comboBox_Ports");
            this.comboBox_Ports.Name = "comboBox_Ports";
            // 
            // label_Port
            // 
            resources.ApplyResources(this.label_Port, "label_Port");
            this.label_Port.Name = "label_Port";
            // 
            // tabPage_Logdatenauslesung
            // 
            this.tabPage_Logdatenauslesung.Controls.Add(this.label4);
            this.tabPage_Logdatenauslesung.Controls.Add(this.label_Wiederbeschaffungseinheit);
            this.tabPage_Logdatenauslesung.Controls.Add(this.label_Verögerungszeit);
            this.tabPage_Logdatenauslesung.Controls.Add(this.textBox_Wiederbeschaffungsintervall);
            this.tabPage_Logdatenauslesung.Controls.Add(this.dateTimePicker_Logdatenabfrage);
            this.tabPage_Logdatenauslesung.Controls.Add(this.numericUpDown_Wiederbeschaffungsintervall);
            this.tabPage_Logdatenauslesung.Controls.Add(this.radioButton_Logdatenabfrage_DE1);
            this.tabPage_Logdatenauslesung.Controls.Add(this.label_Wiederbeschaffungseinheit_is);
            this.tabPage_Logdatenauslesung.Controls.Add(this.radioButton_Logdatenabfrage_NachMitternacht);
            this.tabPage_Logdatenauslesung.Controls.Add(this.label_Wiederbeschaffung);
            this.tabPage_Logdatenauslesung.Controls.Add(this.radioButton_Logdatenabfrage_Funkstille);
            this.tabPage_Logdatenauslesung.Controls.Add(this.radioButton_Logdatenabfrage_01);
            this.tabPage_Logdatenauslesung.Controls.Add(this.radioButton_Logdatenabfrage_Off);
            resources.ApplyResources(this.tabPage_Logdatenauslesung, "tabPage_Logdatenauslesung");
            this.tabPage_Logdatenauslesung.Name = "tabPage_Logdatenauslesung";
            this.tabPage_Logdatenauslesung.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label_Verögerungszeit
            // 
            resources.ApplyResources(this.label_Verögerungszeit, "label_Verögerungszeit");
            this.label_Verögerungszeit.Name = "label_Verögerungszeit";
            // 
            // dateTimePicker_Logdatenabfrage
            // 
            resources.ApplyResources(this.dateTimePicker_Logdatenabfrage, "dateTimePicker_Logdatenabfrage");
            this.dateTimePicker_Logdatenabfrage.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_Logdatenabfrage.MaxDate = new System.DateTime(2000, 1, 1, 23, 59, 59, 0);
            this.dateTimePicker_Logdatenabfrage.MinDate = new System.DateTime(2000, 1, 1, 1, 0, 0, 0);
            this.dateTimePicker_Logdatenabfrage.Name = "dateTimePicker_Logdatenabfrage";
            this.dateTimePicker_Logdatenabfrage.ShowUpDown = true;
            this.dateTimePicker_Logdatenabfrage.Value = new System.DateTime(2000, 1, 1, 1, 0, 0, 0);
            // 
            // radioButton_Logdatenabfrage_DE1
            // 
            resources.ApplyResources(this.radioButton_Logdatenabfrage_DE1, "radioButton_Logdatenabfrage_DE1");
            this.radioButton_Logdatenabfrage_DE1.Name = "radioButton_Logdatenabfrage_DE1";
            this.radioButton_Logdatenabfrage_DE1.Tag = "4";
            this.radioButton_Logdatenabfrage_DE1.UseVisualStyleBackColor = true;
            this.radioButton_Logdatenabfrage_DE1.CheckedChanged += new System.EventHandler(this.RadioButton_Logdatenabfrage_CheckedChanged);
            // 
            // radioButton_Logdatenabfrage_NachMitternacht
            // 
            resources.ApplyResources(this.radioButton_Logdatenabfrage_NachMitternacht, "radioButton_Logdatenabfrage_NachMitternacht");
            this.radioButton_Logdatenabfrage_NachMitternacht.Name = "radioButton_Logdatenabfrage_NachMitternacht";
            this.radioButton_Logdatenabfrage_NachMitternacht.Tag = "3";
            this.radioButton_Logdatenabfrage_NachMitternacht.UseVisualStyleBackColor = true;
            this.radioButton_Logdatenabfrage_NachMitternacht.CheckedChanged += new System.EventHandler(this.RadioButton_Logdatenabfrage_CheckedChanged);
            // 
            // radioButton_Logdatenabfrage_Funkstille
            // 
            resources.ApplyResources(this.radioButton_Logdatenabfrage_Funkstille, "radioButton_Logdatenabfrage_Funkstille");
            this.radioButton_Logdatenabfrage_Funkstille.Name = "radioButton_Logdatenabfrage_Funkstille";
            this.radioButton_Logdatenabfrage_Funkstille.Tag = "2";
            this.radioButton_Logdatenabfrage_Funkstille.UseVisualStyleBackColor = true;
            this.radioButton_Logdatenabfrage_Funkstille.CheckedChanged += new System.EventHandler(this.RadioButton_Logdatenabfrage_CheckedChanged);
            // 
            // radioButton_Logdatenabfrage_01
            // 
            resources.ApplyResources(this.radioButton_Logdatenabfrage_01, "radioButton_Logdatenabfrage_01");
            this.radioButton_Logdatenabfrage_01.Name = "radioButton_Logdatenabfrage_01";
            this.radioButton_Logdatenabfrage_01.Tag = "1";
            this.radioButton_Logdatenabfrage_01.UseVisualStyleBackColor = true;
            this.radioButton_Logdatenabfrage_01.CheckedChanged += new System.EventHandler(this.RadioButton_Logdatenabfrage_CheckedChanged);
            // 
            // radioButton_Logdatenabfrage_Off
            // 
            resources.ApplyResources(this.radioButton_Logdatenabfrage_Off, "radioButton_Logdatenabfrage_Off");
            this.radioButton_Logdatenabfrage_Off.Checked = true;
            this.radioButton_Logdatenabfrage_Off.Name = "radioButton_Logdatenabfrage_Off";
            this.radioButton_Logdatenabfrage_Off.TabStop = true;
            this.radioButton_Logdatenabfrage_Off.Tag = "0";
            this.radioButton_Logdatenabfrage_Off.UseVisualStyleBackColor = true;
            this.radioButton_Logdatenabfrage_Off.CheckedChanged += new System.EventHandler(this.RadioButton_Logdatenabfrage_CheckedChanged);
            // 
            // tabPage_Alarmmelder
            // 
            this.tabPage_Alarmmelder.Controls.Add(this.checkBox_Werktag);
            this.tabPage_Alarmmelder.Controls.Add(this.checkBox_Feiertag);
            this.tabPage_Alarmmelder.Controls.Add(this.label16);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_WerktagBis);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_WerktagVon);
            this.tabPage_Alarmmelder.Controls.Add(this.label15);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_FeiertagBis);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_FeiertagVon);
            this.tabPage_Alarmmelder.Controls.Add(this.checkBox_Sontag);
            this.tabPage_Alarmmelder.Controls.Add(this.checkBox_Samstag);
            this.tabPage_Alarmmelder.Controls.Add(this.checkBox_Freitag);
            this.tabPage_Alarmmelder.Controls.Add(this.checkBox_Donnerstag);
            this.tabPage_Alarmmelder.Controls.Add(this.checkBox_Mittwoch);
            this.tabPage_Alarmmelder.Controls.Add(this.checkBox_Dienstag);
            this.tabPage_Alarmmelder.Controls.Add(this.checkBox_Montag);
            this.tabPage_Alarmmelder.Controls.Add(this.label13);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_SontagBis);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_SontagVon);
            this.tabPage_Alarmmelder.Controls.Add(this.label11);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_SamstagBis);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_SamstagVon);
            this.tabPage_Alarmmelder.Controls.Add(this.label9);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_FreitagBis);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_FreitagVon);
            this.tabPage_Alarmmelder.Controls.Add(this.label7);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_DonnerstagBis);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_DonnerstagVon);
            this.tabPage_Alarmmelder.Controls.Add(this.label5);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_MittwochBis);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_MittwochVon);
            this.tabPage_Alarmmelder.Controls.Add(this.label3);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_DienstagBis);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_DienstagVon);
            this.tabPage_Alarmmelder.Controls.Add(this.label2);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_MontagBis);
            this.tabPage_Alarmmelder.Controls.Add(this.dateTimePicker_MontagVon);
            this.tabPage_Alarmmelder.Controls.Add(this.checkBox_Alarmmelder);
            resources.ApplyResources(this.tabPage_Alarmmelder, "tabPage_Alarmmelder");
            this.tabPage_Alarmmelder.Name = "tabPage_Alarmmelder";
            this.tabPage_Alarmmelder.UseVisualStyleBackColor = true;
            // 
            // checkBox_Werktag
            // 
            resources.ApplyResources(this.checkBox_Werktag, "checkBox_Werktag");
            this.checkBox_Werktag.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.checkBox_Werktag.Name = "checkBox_Werktag";
            this.checkBox_Werktag.UseVisualStyleBackColor = true;
            // 
            // checkBox_Feiertag
            // 
            resources.ApplyResources(this.checkBox_Feiertag, "checkBox_Feiertag");
            this.checkBox_Feiertag.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.checkBox_Feiertag.Name = "checkBox_Feiertag";
            this.checkBox_Feiertag.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.label16.Name = "label16";
            // 
            // dateTimePicker_WerktagBis
            // 
            resources.ApplyResources(this.dateTimePicker_WerktagBis, "dateTimePicker_WerktagBis");
            this.dateTimePicker_WerktagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WerktagBis.Name = "dateTimePicker_WerktagBis";
            this.dateTimePicker_WerktagBis.ShowUpDown = true;
            this.dateTimePicker_WerktagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_WerktagVon
            // 
            resources.ApplyResources(this.dateTimePicker_WerktagVon, "dateTimePicker_WerktagVon");
            this.dateTimePicker_WerktagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WerktagVon.Name = "dateTimePicker_WerktagVon";
            this.dateTimePicker_WerktagVon.ShowUpDown = true;
            this.dateTimePicker_WerktagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.label15.Name = "label15";
            // 
            // dateTimePicker_FeiertagBis
            // 
            resources.ApplyResources(this.dateTimePicker_FeiertagBis, "dateTimePicker_FeiertagBis");
            this.dateTimePicker_FeiertagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_FeiertagBis.Name = "dateTimePicker_FeiertagBis";
            this.dateTimePicker_FeiertagBis.ShowUpDown = true;
            this.dateTimePicker_FeiertagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_FeiertagVon
            // 
            resources.ApplyResources(this.dateTimePicker_FeiertagVon, "dateTimePicker_FeiertagVon");
            this.dateTimePicker_FeiertagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_FeiertagVon.Name = "dateTimePicker_FeiertagVon";
            this.dateTimePicker_FeiertagVon.ShowUpDown = true;
            this.dateTimePicker_FeiertagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // checkBox_Sontag
            // 
            resources.ApplyResources(this.checkBox_Sontag, "checkBox_Sontag");
            this.checkBox_Sontag.Checked = true;
            this.checkBox_Sontag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Sontag.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.checkBox_Sontag.Name = "checkBox_Sontag";
            this.checkBox_Sontag.UseVisualStyleBackColor = true;
            // 
            // checkBox_Samstag
            // 
            resources.ApplyResources(this.checkBox_Samstag, "checkBox_Samstag");
            this.checkBox_Samstag.Checked = true;
            this.checkBox_Samstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Samstag.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.checkBox_Samstag.Name = "checkBox_Samstag";
            this.checkBox_Samstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_Freitag
            // 
            resources.ApplyResources(this.checkBox_Freitag, "checkBox_Freitag");
            this.checkBox_Freitag.Checked = true;
            this.checkBox_Freitag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Freitag.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.checkBox_Freitag.Name = "checkBox_Freitag";
            this.checkBox_Freitag.UseVisualStyleBackColor = true;
            // 
            // checkBox_Donnerstag
            // 
            resources.ApplyResources(this.checkBox_Donnerstag, "checkBox_Donnerstag");
            this.checkBox_Donnerstag.Checked = true;
            this.checkBox_Donnerstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Donnerstag.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.checkBox_Donnerstag.Name = "checkBox_Donnerstag";
            this.checkBox_Donnerstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_Mittwoch
            // 
            resources.ApplyResources(this.checkBox_Mittwoch, "checkBox_Mittwoch");
            this.checkBox_Mittwoch.Checked = true;
            this.checkBox_Mittwoch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Mittwoch.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.checkBox_Mittwoch.Name = "checkBox_Mittwoch";
            this.checkBox_Mittwoch.UseVisualStyleBackColor = true;
            // 
            // checkBox_Dienstag
            // 
            resources.ApplyResources(this.checkBox_Dienstag, "checkBox_Dienstag");
            this.checkBox_Dienstag.Checked = true;
            this.checkBox_Dienstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Dienstag.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.checkBox_Dienstag.Name = "checkBox_Dienstag";
            this.checkBox_Dienstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_Montag
            // 
            resources.ApplyResources(this.checkBox_Montag, "checkBox_Montag");
            this.checkBox_Montag.Checked = true;
            this.checkBox_Montag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Montag.Name = "checkBox_Montag";
            this.checkBox_Montag.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.label13.Name = "label13";
            // 
            // dateTimePicker_SontagBis
            // 
            resources.ApplyResources(this.dateTimePicker_SontagBis, "dateTimePicker_SontagBis");
            this.dateTimePicker_SontagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_SontagBis.Name = "dateTimePicker_SontagBis";
            this.dateTimePicker_SontagBis.ShowUpDown = true;
            this.dateTimePicker_SontagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_SontagVon
            // 
            resources.ApplyResources(this.dateTimePicker_SontagVon, "dateTimePicker_SontagVon");
            this.dateTimePicker_SontagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_SontagVon.Name = "dateTimePicker_SontagVon";
            this.dateTimePicker_SontagVon.ShowUpDown = true;
            this.dateTimePicker_SontagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.label11.Name = "label11";
            // 
            // dateTimePicker_SamstagBis
            // 
            resources.ApplyResources(this.dateTimePicker_SamstagBis, "dateTimePicker_SamstagBis");
            this.dateTimePicker_SamstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_SamstagBis.Name = "dateTimePicker_SamstagBis";
            this.dateTimePicker_SamstagBis.ShowUpDown = true;
            this.dateTimePicker_SamstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_SamstagVon
            // 
            resources.ApplyResources(this.dateTimePicker_SamstagVon, "dateTimePicker_SamstagVon");
            this.dateTimePicker_SamstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_SamstagVon.Name = "dateTimePicker_SamstagVon";
            this.dateTimePicker_SamstagVon.ShowUpDown = true;
            this.dateTimePicker_SamstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.label9.Name = "label9";
            // 
            // dateTimePicker_FreitagBis
            // 
            resources.ApplyResources(this.dateTimePicker_FreitagBis, "dateTimePicker_FreitagBis");
            this.dateTimePicker_FreitagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_FreitagBis.Name = "dateTimePicker_FreitagBis";
            this.dateTimePicker_FreitagBis.ShowUpDown = true;
            this.dateTimePicker_FreitagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_FreitagVon
            // 
            resources.ApplyResources(this.dateTimePicker_FreitagVon, "dateTimePicker_FreitagVon");
            this.dateTimePicker_FreitagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_FreitagVon.Name = "dateTimePicker_FreitagVon";
            this.dateTimePicker_FreitagVon.ShowUpDown = true;
            this.dateTimePicker_FreitagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.label7.Name = "label7";
            // 
            // dateTimePicker_DonnerstagBis
            // 
            resources.ApplyResources(this.dateTimePicker_DonnerstagBis, "dateTimePicker_DonnerstagBis");
            this.dateTimePicker_DonnerstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_DonnerstagBis.Name = "dateTimePicker_DonnerstagBis";
            this.dateTimePicker_DonnerstagBis.ShowUpDown = true;
            this.dateTimePicker_DonnerstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_DonnerstagVon
            // 
            resources.ApplyResources(this.dateTimePicker_DonnerstagVon, "dateTimePicker_DonnerstagVon");
            this.dateTimePicker_DonnerstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_DonnerstagVon.Name = "dateTimePicker_DonnerstagVon";
            this.dateTimePicker_DonnerstagVon.ShowUpDown = true;
            this.dateTimePicker_DonnerstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.label5.Name = "label5";
            // 
            // dateTimePicker_MittwochBis
            // 
            resources.ApplyResources(this.dateTimePicker_MittwochBis, "dateTimePicker_MittwochBis");
            this.dateTimePicker_MittwochBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_MittwochBis.Name = "dateTimePicker_MittwochBis";
            this.dateTimePicker_MittwochBis.ShowUpDown = true;
            this.dateTimePicker_MittwochBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_MittwochVon
            // 
            resources.ApplyResources(this.dateTimePicker_MittwochVon, "dateTimePicker_MittwochVon");
            this.dateTimePicker_MittwochVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_MittwochVon.Name = "dateTimePicker_MittwochVon";
            this.dateTimePicker_MittwochVon.ShowUpDown = true;
            this.dateTimePicker_MittwochVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.label3.Name = "label3";
            // 
            // dateTimePicker_DienstagBis
            // 
            resources.ApplyResources(this.dateTimePicker_DienstagBis, "dateTimePicker_DienstagBis");
            this.dateTimePicker_DienstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_DienstagBis.Name = "dateTimePicker_DienstagBis";
            this.dateTimePicker_DienstagBis.ShowUpDown = true;
            this.dateTimePicker_DienstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_DienstagVon
            // 
            resources.ApplyResources(this.dateTimePicker_DienstagVon, "dateTimePicker_DienstagVon");
            this.dateTimePicker_DienstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_DienstagVon.Name = "dateTimePicker_DienstagVon";
            this.dateTimePicker_DienstagVon.ShowUpDown = true;
            this.dateTimePicker_DienstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImageKey = global::Seldarel.AlnoNex.language.Signalqualität;
            this.label2.Name = "label2";
            // 
            // dateTimePicker_MontagBis
            // 
            resources.ApplyResources(this.dateTimePicker_MontagBis, "dateTimePicker_MontagBis");
            this.dateTimePicker_MontagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_MontagBis.Name = "dateTimePicker_MontagBis";
            this.dateTimePicker_MontagBis.ShowUpDown = true;
            this.dateTimePicker_MontagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_MontagVon
            // 
            resources.ApplyResources(this.dateTimePicker_MontagVon, "dateTimePicker_MontagVon");
            this.dateTimePicker_MontagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_MontagVon.Name = "dateTimePicker_MontagVon";
            this.dateTimePicker_MontagVon.ShowUpDown = true;
            this.dateTimePicker_MontagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // checkBox_Alarmmelder
            // 
            resources.ApplyResources(this.checkBox_Alarmmelder, "checkBox_Alarmmelder");
            this.checkBox_Alarmmelder.Name = "checkBox_Alarmmelder";
            this.checkBox_Alarmmelder.UseVisualStyleBackColor = true;
            this.checkBox_Alarmmelder.CheckedChanged += new System.EventHandler(this.CheckBox_Alarmmelder_CheckedChanged);
            // 
            // tabPage_Warnungen
            // 
            this.tabPage_Warnungen.Controls.Add(this.checkBox_SysWarn);
            this.tabPage_Warnungen.Controls.Add(this.groupBox_GlobalWarningsModule);
            this.tabPage_Warnungen.Controls.Add(this.groupBox_GlobalWarningsRepeater);
            resources.ApplyResources(this.tabPage_Warnungen, "tabPage_Warnungen");
            this.tabPage_Warnungen.Name = "tabPage_Warnungen";
            this.tabPage_Warnungen.UseVisualStyleBackColor = true;
            // 
            // checkBox_SysWarn
            // 
            resources.ApplyResources(this.checkBox_SysWarn, "checkBox_SysWarn");
            this.checkBox_SysWarn.Name = "checkBox_SysWarn";
            this.checkBox_SysWarn.UseVisualStyleBackColor = true;
            // 
            // Form_TTRConfig
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.button_Speichern);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_TTRConfig";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.Form_TTRConfig_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePicker_AutoConfig_Hour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimePicker_AutoConfig_Day)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Wiederbeschaffungsintervall)).EndInit();
            this.groupBox_GlobalWarningsModule.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModulVerzBatteriezustand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModulGrenzBatteriezustand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModulVerzUebertragungsqualitaet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModulGrenzUebertragungsqualitaet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModulVerzSignalstaerke)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModulGrenzSignalstaerke)).EndInit();
            this.groupBox_GlobalWarningsRepeater.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RepVerzModule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RepModule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RepVerzFehler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RepFehler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RepVerzSignal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RepSignal)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPage_Receiver.ResumeLayout(false);
            this.tabPage_Receiver.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AlarmDelay)).EndInit();
            this.tabPage_Logdatenauslesung.ResumeLayout(false);
            this.tabPage_Logdatenauslesung.PerformLayout();
            this.tabPage_Alarmmelder.ResumeLayout(false);
            this.tabPage_Alarmmelder.PerformLayout();
            this.tabPage_Warnungen.ResumeLayout(false);
            this.tabPage_Warnungen.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label label_Url;
        private System.Windows.Forms.TextBox textBox_Url;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.CheckBox checkBox_AutoConfig;
        private System.Windows.Forms.Label label_AutoConfig;
        private System.Windows.Forms.Label label_Wiederbeschaffung;
        private System.Windows.Forms.Label label_Wiederbeschaffungseinheit_is;
        private System.Windows.Forms.NumericUpDown numericUpDown_Wiederbeschaffungsintervall;
        private System.Windows.Forms.TextBox textBox_Wiederbeschaffungsintervall;
        private System.Windows.Forms.Label label_Wiederbeschaffungseinheit;
        private System.Windows.Forms.Label label_FtpBenutzer;
        private System.Windows.Forms.TextBox textBox_FtpBenutzer;
        private System.Windows.Forms.TextBox textBox_FtpPasswort;
        private System.Windows.Forms.Label label_FtpPasswort;
        private System.Windows.Forms.NumericUpDown dateTimePicker_AutoConfig_Hour;
        private System.Windows.Forms.NumericUpDown dateTimePicker_AutoConfig_Day;
        private System.Windows.Forms.Button button_Speichern;
        private System.Windows.Forms.GroupBox groupBox_GlobalWarningsModule;
        private System.Windows.Forms.Label label_ModulGrenzBatteriezustandEinheit;
        private System.Windows.Forms.Label label_ModulVerzUebertragungsqualitaetEinheit;
        private System.Windows.Forms.Label label_ModulVerzSignalstaerkeEinheit;
        private System.Windows.Forms.Label label_ModulVerzoegerung;
        private System.Windows.Forms.Label label_ModulGrenzwert;
        private System.Windows.Forms.Label label_ModulGrenzBatteriezustand;
        private System.Windows.Forms.Label label_ModulGrenzUebertragungsqualitaet;
        private System.Windows.Forms.Label label_ModulGrenzSignalstaerke;
        private System.Windows.Forms.NumericUpDown numericUpDown_ModulVerzBatteriezustand;
        private System.Windows.Forms.NumericUpDown numericUpDown_ModulGrenzBatteriezustand;
        private System.Windows.Forms.Label label_ModulBatteriezustand;
        private System.Windows.Forms.NumericUpDown numericUpDown_ModulVerzUebertragungsqualitaet;
        private System.Windows.Forms.NumericUpDown numericUpDown_ModulGrenzUebertragungsqualitaet;
        private System.Windows.Forms.Label label_ModulUebertragungsqualitaet;
        private System.Windows.Forms.NumericUpDown numericUpDown_ModulVerzSignalstaerke;
        private System.Windows.Forms.NumericUpDown numericUpDown_ModulGrenzSignalstaerke;
        private System.Windows.Forms.Label label_ModulSignalstaerke;
        private System.Windows.Forms.GroupBox groupBox_GlobalWarningsRepeater;
        private System.Windows.Forms.Label label_RepVerzModleEinheit;
        private System.Windows.Forms.Label label_RepVerzFehlerEinheit;
        private System.Windows.Forms.Label label_RepVerzSignalEinheit;
        private System.Windows.Forms.Label label_RepVerzoegerung;
        private System.Windows.Forms.Label label_RepGrenzwerte;
        private System.Windows.Forms.Label label_RepGrenzModule;
        private System.Windows.Forms.Label label_RepGrenzFehler;
        private System.Windows.Forms.Label label_RepGrenzSignal;
        private System.Windows.Forms.NumericUpDown numericUpDown_RepVerzModule;
        private System.Windows.Forms.NumericUpDown numericUpDown_RepModule;
        private System.Windows.Forms.Label label_RepModule;
        private System.Windows.Forms.NumericUpDown numericUpDown_RepVerzFehler;
        private System.Windows.Forms.NumericUpDown numericUpDown_RepFehler;
        private System.Windows.Forms.Label label_RepFehlerstatus;
        private System.Windows.Forms.NumericUpDown numericUpDown_RepVerzSignal;
        private System.Windows.Forms.NumericUpDown numericUpDown_RepSignal;
        private System.Windows.Forms.Label label_RepSignalstaerke;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPage_Receiver;
        private System.Windows.Forms.ComboBox comboBox_Ports;
        private System.Windows.Forms.Label label_Port;
        private System.Windows.Forms.TabPage tabPage_Logdatenauslesung;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label_Verögerungszeit;
        private System.Windows.Forms.DateTimePicker dateTimePicker_Logdatenabfrage;
        private System.Windows.Forms.RadioButton radioButton_Logdatenabfrage_DE1;
        private System.Windows.Forms.RadioButton radioButton_Logdatenabfrage_NachMitternacht;
        private System.Windows.Forms.RadioButton radioButton_Logdatenabfrage_Funkstille;
        private System.Windows.Forms.RadioButton radioButton_Logdatenabfrage_01;
        private System.Windows.Forms.RadioButton radioButton_Logdatenabfrage_Off;
        private System.Windows.Forms.TabPage tabPage_Alarmmelder;
        public System.Windows.Forms.CheckBox checkBox_Werktag;
        public System.Windows.Forms.CheckBox checkBox_Feiertag;
        private System.Windows.Forms.Label label16;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WerktagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WerktagVon;
        private System.Windows.Forms.Label label15;
        public System.Windows.Forms.DateTimePicker dateTimePicker_FeiertagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_FeiertagVon;
        public System.Windows.Forms.CheckBox checkBox_Sontag;
        public System.Windows.Forms.CheckBox checkBox_Samstag;
        public System.Windows.Forms.CheckBox checkBox_Freitag;
        public System.Windows.Forms.CheckBox checkBox_Donnerstag;
        public System.Windows.Forms.CheckBox checkBox_Mittwoch;
        public System.Windows.Forms.CheckBox checkBox_Dienstag;
        public System.Windows.Forms.CheckBox checkBox_Montag;
        private System.Windows.Forms.Label label13;
        public System.Windows.Forms.DateTimePicker dateTimePicker_SontagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_SontagVon;
        private System.Windows.Forms.Label label11;
        public System.Windows.Forms.DateTimePicker dateTimePicker_SamstagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_SamstagVon;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.DateTimePicker dateTimePicker_FreitagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_FreitagVon;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.DateTimePicker dateTimePicker_DonnerstagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_DonnerstagVon;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.DateTimePicker dateTimePicker_MittwochBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_MittwochVon;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.DateTimePicker dateTimePicker_DienstagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_DienstagVon;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.DateTimePicker dateTimePicker_MontagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_MontagVon;
        private System.Windows.Forms.CheckBox checkBox_Alarmmelder;
        private System.Windows.Forms.TabPage tabPage_Warnungen;
        private System.Windows.Forms.Label label_Assigned;
        private System.Windows.Forms.ComboBox comboBox_Assigned;
        private System.Windows.Forms.CheckBox checkBox_SysWarn;
        private System.Windows.Forms.Label label_AlarmDelayEinheit;
        private System.Windows.Forms.NumericUpDown numericUpDown_AlarmDelay;
        private System.Windows.Forms.Label label_AlarmDelay;
        private System.Windows.Forms.Label label_Seriennummer;
        private System.Windows.Forms.MaskedTextBox maskedtextBox_Seriennummer;
        private System.Windows.Forms.ToolTip toolTip_modulID;
        private System.Windows.Forms.Label label_validID;
        private System.Windows.Forms.Label label_Bezeichung;
        private System.Windows.Forms.TextBox textBox_Bezeichnung;
    }
}
