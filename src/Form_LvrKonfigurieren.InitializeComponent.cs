using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Seldarel.AlnoNex
{
    public partial class Form_LvrKonfigurieren : Form
    {
        #region Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_LvrKonfigurieren));
            this.button_Uebertrage_Erhaltend = new System.Windows.Forms.Button();
            this.button_abbrechen = new System.Windows.Forms.Button();
            this.button_Uebertrage_löschend = new System.Windows.Forms.Button();
            this.groupBox_Absender = new System.Windows.Forms.GroupBox();
            this.textBox_AbsenderAlarm = new System.Windows.Forms.TextBox();
            this.label_AnbenderAlarm = new System.Windows.Forms.Label();
            this.textBox_AbsenderWarnung = new System.Windows.Forms.TextBox();
            this.label_AbsenderWarnung = new System.Windows.Forms.Label();
            this.groupBox_GlobalWarnings = new System.Windows.Forms.GroupBox();
            this.checkBox_SysWarn = new System.Windows.Forms.CheckBox();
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
            this.groupBox_SMTP = new System.Windows.Forms.GroupBox();
            this.checkBox_SendMailSSL = new System.Windows.Forms.CheckBox();
            this.checkBox_SendMailActive = new System.Windows.Forms.CheckBox();
            this.textBox_SMTP_Server = new System.Windows.Forms.TextBox();
            this.label_SMTP_Server = new System.Windows.Forms.Label();
            this.textBox_SMTP_Password = new System.Windows.Forms.TextBox();
            this.label_SMTP_Password = new System.Windows.Forms.Label();
            this.textBox_SMTP_Benutzername = new System.Windows.Forms.TextBox();
            this.label_SMTP_Benutzername = new System.Windows.Forms.Label();
            this.groupBox_SMS = new System.Windows.Forms.GroupBox();
            this.radioButton_LteGateway = new System.Windows.Forms.RadioButton();
            this.radioButton_MailGateway = new System.Windows.Forms.RadioButton();
            this.textBox_SMS_Numer_Alarm = new System.Windows.Forms.TextBox();
            this.label_SMS_Numer_Alarm = new System.Windows.Forms.Label();
            this.checkBox_SMS_Warning = new System.Windows.Forms.CheckBox();
            this.checkBox_SMS_Alarm = new System.Windows.Forms.CheckBox();
            this.textBox_SMS_Numer_Warning = new System.Windows.Forms.TextBox();
            this.label_SMS_Numer_Warning = new System.Windows.Forms.Label();
            this.textBox_SMS_Adresse = new System.Windows.Forms.TextBox();
            this.label__SMS_Email = new System.Windows.Forms.Label();
            this.groupBox_Extern = new System.Windows.Forms.GroupBox();
            this.checkBox_Extern_Warning = new System.Windows.Forms.CheckBox();
            this.checkBox_Extern_Alarm = new System.Windows.Forms.CheckBox();
            this.textBox_Extern_Alarm_Email = new System.Windows.Forms.TextBox();
            this.label_Extern_Alarm_Email = new System.Windows.Forms.Label();
            this.textBox_Extern_Warning_Email = new System.Windows.Forms.TextBox();
            this.label_Extern_Warning_Email = new System.Windows.Forms.Label();
            this.groupBox_LogIt = new System.Windows.Forms.GroupBox();
            this.checkBox_LogIt_Warning = new System.Windows.Forms.CheckBox();
            this.textBox_LogIt_Email = new System.Windows.Forms.TextBox();
            this.checkBox_LogIt_Alarm = new System.Windows.Forms.CheckBox();
            this.label_LogIt_Email = new System.Windows.Forms.Label();
            this.button_speichern = new System.Windows.Forms.Button();
            this.tabControl_Config = new System.Windows.Forms.TabControl();
            this.tabPage_Parameter = new System.Windows.Forms.TabPage();
            this.label_TTR_Typ = new System.Windows.Forms.Label();
            this.comboBox_TTR_Typ = new System.Windows.Forms.ComboBox();
            this.label_Standort = new System.Windows.Forms.Label();
            this.label_Assigned = new System.Windows.Forms.Label();
            this.comboBox_Assigned = new System.Windows.Forms.ComboBox();
            this.textBox_EmpfaengerIP = new System.Windows.Forms.TextBox();
            this.label_EmpfaengerIP = new System.Windows.Forms.Label();
            this.label_Typ = new System.Windows.Forms.Label();
            this.label_Parity_Modbus = new System.Windows.Forms.Label();
            this.label_IP = new System.Windows.Forms.Label();
            this.comboBox_ModbusParity = new System.Windows.Forms.ComboBox();
            this.textBox_password = new System.Windows.Forms.TextBox();
            this.comboBox_ModbusBadrate = new System.Windows.Forms.ComboBox();
            this.label_Empfänger = new System.Windows.Forms.Label();
            this.label_ModAdr = new System.Windows.Forms.Label();
            this.label_password = new System.Windows.Forms.Label();
            this.label_Baudrate_Modbus = new System.Windows.Forms.Label();
            this.textBox_IP = new System.Windows.Forms.TextBox();
            this.numericUpDown_ModbusAddress = new System.Windows.Forms.NumericUpDown();
            this.textBox_user = new System.Windows.Forms.TextBox();
            this.label_pollzyklusInMinuten = new System.Windows.Forms.Label();
            this.comboBox_comPort = new System.Windows.Forms.ComboBox();
            this.label_ModbusBadrateEinheit = new System.Windows.Forms.Label();
            this.label_user = new System.Windows.Forms.Label();
            this.numericUpDown_Logzyklus = new System.Windows.Forms.NumericUpDown();
            this.label_port = new System.Windows.Forms.Label();
            this.label_pollzyklus = new System.Windows.Forms.Label();
            this.textBox_ftp_port = new System.Windows.Forms.TextBox();
            this.maskedTextBox_TTRSeriennummer = new System.Windows.Forms.MaskedTextBox();
            this.textBox_Port = new System.Windows.Forms.TextBox();
            this.comboBox_Typ = new System.Windows.Forms.ComboBox();
            this.label_ftp_port = new System.Windows.Forms.Label();
            this.label_Empfangsstation = new System.Windows.Forms.Label();
            this.tabPage_Meldungen = new System.Windows.Forms.TabPage();
            this.tabPage_SMTP = new System.Windows.Forms.TabPage();
            this.tabPage_Upload = new System.Windows.Forms.TabPage();
            this.groupBox_Sendezeiten = new System.Windows.Forms.GroupBox();
            this.checkBox_Sendezeit00 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit01 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit02 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit23 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit03 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit22 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit04 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit21 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit05 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit20 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit06 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit19 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit07 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit18 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit08 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit17 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit09 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit16 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit10 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit15 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit11 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit14 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit12 = new System.Windows.Forms.CheckBox();
            this.checkBox_Sendezeit13 = new System.Windows.Forms.CheckBox();
            this.groupBox_Ftp = new System.Windows.Forms.GroupBox();
            this.checkBox_FtpUpload = new System.Windows.Forms.CheckBox();
            this.textBox_FtpUploadUrl = new System.Windows.Forms.TextBox();
            this.label_Url = new System.Windows.Forms.Label();
            this.textBox_FtpUploadPassword = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_FtpUploadUser = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox_Email = new System.Windows.Forms.GroupBox();
            this.textBox_EmailAdr = new System.Windows.Forms.TextBox();
            this.label_EmailAddr = new System.Windows.Forms.Label();
            this.checkBox_EmailUpload = new System.Windows.Forms.CheckBox();
            this.tabPage_Relaisausgaenge = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.dateTimePicker3 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker4 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker5 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker6 = new System.Windows.Forms.DateTimePicker();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.dateTimePicker7 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker8 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker9 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker10 = new System.Windows.Forms.DateTimePicker();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.dateTimePicker11 = new System.Windows.Forms.DateTimePicker();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.dateTimePicker12 = new System.Windows.Forms.DateTimePicker();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.dateTimePicker13 = new System.Windows.Forms.DateTimePicker();
            this.checkBox9 = new System.Windows.Forms.CheckBox();
            this.dateTimePicker14 = new System.Windows.Forms.DateTimePicker();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.dateTimePicker15 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker16 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker17 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker18 = new System.Windows.Forms.DateTimePicker();
            this.label20 = new System.Windows.Forms.Label();
            this.groupBox_RelaisWarnungen = new System.Windows.Forms.GroupBox();
            this.label21 = new System.Windows.Forms.Label();
            this.numericUpDown_RelaisWarnung = new System.Windows.Forms.NumericUpDown();
            this.checkBox_RelaisWarnungAktiv = new System.Windows.Forms.CheckBox();
            this.checkBox_Werktag = new System.Windows.Forms.CheckBox();
            this.dateTimePicker_MontagVon = new System.Windows.Forms.DateTimePicker();
            this.checkBox_Feiertag = new System.Windows.Forms.CheckBox();
            this.dateTimePicker_MontagBis = new System.Windows.Forms.DateTimePicker();
            this.label16 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker_WerktagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_DienstagVon = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_WerktagVon = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_DienstagBis = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePicker_FeiertagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_MittwochVon = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_FeiertagVon = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_MittwochBis = new System.Windows.Forms.DateTimePicker();
            this.checkBox_Sontag = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBox_Samstag = new System.Windows.Forms.CheckBox();
            this.dateTimePicker_DonnerstagVon = new System.Windows.Forms.DateTimePicker();
            this.checkBox_Freitag = new System.Windows.Forms.CheckBox();
            this.dateTimePicker_DonnerstagBis = new System.Windows.Forms.DateTimePicker();
            this.checkBox_Donnerstag = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.checkBox_Mittwoch = new System.Windows.Forms.CheckBox();
            this.dateTimePicker_FreitagVon = new System.Windows.Forms.DateTimePicker();
            this.checkBox_Dienstag = new System.Windows.Forms.CheckBox();
            this.dateTimePicker_FreitagBis = new System.Windows.Forms.DateTimePicker();
            this.checkBox_Montag = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.dateTimePicker_SamstagVon = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_SontagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_SamstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_SontagVon = new System.Windows.Forms.DateTimePicker();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPage_TTR_Config = new System.Windows.Forms.TabPage();
            this.groupBox_TTRLogdatenAuslesen = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label_Wiederbeschaffungseinheit = new System.Windows.Forms.Label();
            this.label_Verögerungszeit = new System.Windows.Forms.Label();
            this.textBox_Wiederbeschaffungsintervall = new System.Windows.Forms.TextBox();
            this.dateTimePicker_Logdatenabfrage = new System.Windows.Forms.DateTimePicker();
            this.numericUpDown_Wiederbeschaffungsintervall = new System.Windows.Forms.NumericUpDown();
            this.radioButton_Logdatenabfrage_DE1 = new System.Windows.Forms.RadioButton();
            this.label_Wiederbeschaffungseinheit_is = new System.Windows.Forms.Label();
            this.radioButton_Logdatenabfrage_NachMitternacht = new System.Windows.Forms.RadioButton();
            this.label_Wiederbeschaffung = new System.Windows.Forms.Label();
            this.radioButton_Logdatenabfrage_Funkstille = new System.Windows.Forms.RadioButton();
            this.radioButton_Logdatenabfrage_01 = new System.Windows.Forms.RadioButton();
            this.radioButton_Logdatenabfrage_Off = new System.Windows.Forms.RadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.timer_HidePassword = new System.Windows.Forms.Timer(this.components);
            this.groupBox_Absender.SuspendLayout();
            this.groupBox_GlobalWarnings.SuspendLayout();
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
            this.groupBox_SMTP.SuspendLayout();
            this.groupBox_SMS.SuspendLayout();
            this.groupBox_Extern.SuspendLayout();
            this.groupBox_LogIt.SuspendLayout();
            this.tabControl_Config.SuspendLayout();
            this.tabPage_Parameter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModbusAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Logzyklus)).BeginInit();
            this.tabPage_Meldungen.SuspendLayout();
            this.tabPage_SMTP.SuspendLayout();
            this.tabPage_Upload.SuspendLayout();
            this.groupBox_Sendezeiten.SuspendLayout();
            this.groupBox_Ftp.SuspendLayout();
            this.groupBox_Email.SuspendLayout();
            this.tabPage_Relaisausgaenge.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.groupBox_RelaisWarnungen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RelaisWarnung)).BeginInit();
            this.tabPage_TTR_Config.SuspendLayout();
            this.groupBox_TTRLogdatenAuslesen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Wiederbeschaffungsintervall)).BeginInit();
            this.SuspendLayout();
            // 
            // button_Uebertrage_Erhaltend
            // 
            resources.ApplyResources(this.button_Uebertrage_Erhaltend, "button_Uebertrage_Erhaltend");
            this.button_Uebertrage_Erhaltend.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.button_Uebertrage_Erhaltend.Name = "button_Uebertrage_Erhaltend";
            this.toolTip.SetToolTip(this.button_Uebertrage_Erhaltend, resources.GetString("button_Uebertrage_Erhaltend.ToolTip"));
            this.button_Uebertrage_Erhaltend.UseVisualStyleBackColor = true;
            this.button_Uebertrage_Erhaltend.Click += new System.EventHandler(this.Button_Übernehmen_Click);
            // 
            // button_abbrechen
            // 
            resources.ApplyResources(this.button_abbrechen, "button_abbrechen");
            this.button_abbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_abbrechen.Name = "button_abbrechen";
            this.toolTip.SetToolTip(this.button_abbrechen, resources.GetString("button_abbrechen.ToolTip"));
            this.button_abbrechen.UseVisualStyleBackColor = true;
            this.button_abbrechen.Click += new System.EventHandler(this.Button_abbrechen_Click);
            // 
            // button_Uebertrage_löschend
            // 
            resources.ApplyResources(this.button_Uebertrage_löschend, "button_Uebertrage_löschend");
            this.button_Uebertrage_löschend.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Uebertrage_löschend.Name = "button_Uebertrage_löschend";
            this.toolTip.SetToolTip(this.button_Uebertrage_löschend, resources.GetString("button_Uebertrage_löschend.ToolTip"));
            this.button_Uebertrage_löschend.UseVisualStyleBackColor = true;
            this.button_Uebertrage_löschend.Click += new System.EventHandler(this.Button_Uebertrage_löschend_Click);
            // 
            // groupBox_Absender
            // 
            resources.ApplyResources(this.groupBox_Absender, "groupBox_Absender");
            this.groupBox_Absender.Controls.Add(this.textBox_AbsenderAlarm);
            this.groupBox_Absender.Controls.Add(this.label_AnbenderAlarm);
            this.groupBox_Absender.Controls.Add(this.textBox_AbsenderWarnung);
            this.groupBox_Absender.Controls.Add(this.label_AbsenderWarnung);
            this.groupBox_Absender.Name = "groupBox_Absender";
            this.groupBox_Absender.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_Absender, resources.GetString("groupBox_Absender.ToolTip"));
            // 
            // textBox_AbsenderAlarm
            // 
            resources.ApplyResources(this.textBox_AbsenderAlarm, "textBox_AbsenderAlarm");
            this.textBox_AbsenderAlarm.Name = "textBox_AbsenderAlarm";
            this.toolTip.SetToolTip(this.textBox_AbsenderAlarm, resources.GetString("textBox_AbsenderAlarm.ToolTip"));
            this.textBox_AbsenderAlarm.TextChanged += new System.EventHandler(this.CheckValidate);
            // 
            // label_AnbenderAlarm
            // 
            resources.ApplyResources(this.label_AnbenderAlarm, "label_AnbenderAlarm");
            this.label_AnbenderAlarm.Name = "label_AnbenderAlarm";
            this.toolTip.SetToolTip(this.label_AnbenderAlarm, resources.GetString("label_AnbenderAlarm.ToolTip"));
            // 
            // textBox_AbsenderWarnung
            // 
            resources.ApplyResources(this.textBox_AbsenderWarnung, "textBox_AbsenderWarnung");
            this.textBox_AbsenderWarnung.Name = "textBox_AbsenderWarnung";
            this.toolTip.SetToolTip(this.textBox_AbsenderWarnung, resources.GetString("textBox_AbsenderWarnung.ToolTip"));
            this.textBox_AbsenderWarnung.TextChanged += new System.EventHandler(this.CheckValidate);
            // 
            // label_AbsenderWarnung
            // 
            resources.ApplyResources(this.label_AbsenderWarnung, "label_AbsenderWarnung");
            this.label_AbsenderWarnung.Name = "label_AbsenderWarnung";
            this.toolTip.SetToolTip(this.label_AbsenderWarnung, resources.GetString("label_AbsenderWarnung.ToolTip"));
            // 
            // groupBox_GlobalWarnings
            // 
            resources.ApplyResources(this.groupBox_GlobalWarnings, "groupBox_GlobalWarnings");
            this.groupBox_GlobalWarnings.Controls.Add(this.checkBox_SysWarn);
            this.groupBox_GlobalWarnings.Controls.Add(this.groupBox_GlobalWarningsModule);
            this.groupBox_GlobalWarnings.Controls.Add(this.groupBox_GlobalWarningsRepeater);
            this.groupBox_GlobalWarnings.Name = "groupBox_GlobalWarnings";
            this.groupBox_GlobalWarnings.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_GlobalWarnings, resources.GetString("groupBox_GlobalWarnings.ToolTip"));
            // 
            // checkBox_SysWarn
            // 
            resources.ApplyResources(this.checkBox_SysWarn, "checkBox_SysWarn");
            this.checkBox_SysWarn.Name = "checkBox_SysWarn";
            this.toolTip.SetToolTip(this.checkBox_SysWarn, resources.GetString("checkBox_SysWarn.ToolTip"));
            this.checkBox_SysWarn.UseVisualStyleBackColor = true;
            // 
            // groupBox_GlobalWarningsModule
            // 
            resources.ApplyResources(this.groupBox_GlobalWarningsModule, "groupBox_GlobalWarningsModule");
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
            this.groupBox_GlobalWarningsModule.Name = "groupBox_GlobalWarningsModule";
            this.groupBox_GlobalWarningsModule.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_GlobalWarningsModule, resources.GetString("groupBox_GlobalWarningsModule.ToolTip"));
            // 
            // label_ModulGrenzBatteriezustandEinheit
            // 
            resources.ApplyResources(this.label_ModulGrenzBatteriezustandEinheit, "label_ModulGrenzBatteriezustandEinheit");
            this.label_ModulGrenzBatteriezustandEinheit.Name = "label_ModulGrenzBatteriezustandEinheit";
            this.toolTip.SetToolTip(this.label_ModulGrenzBatteriezustandEinheit, resources.GetString("label_ModulGrenzBatteriezustandEinheit.ToolTip"));
            // 
            // label_ModulVerzUebertragungsqualitaetEinheit
            // 
            resources.ApplyResources(this.label_ModulVerzUebertragungsqualitaetEinheit, "label_ModulVerzUebertragungsqualitaetEinheit");
            this.label_ModulVerzUebertragungsqualitaetEinheit.Name = "label_ModulVerzUebertragungsqualitaetEinheit";
            this.toolTip.SetToolTip(this.label_ModulVerzUebertragungsqualitaetEinheit, resources.GetString("label_ModulVerzUebertragungsqualitaetEinheit.ToolTip"));
            // 
            // label_ModulVerzSignalstaerkeEinheit
            // 
            resources.ApplyResources(this.label_ModulVerzSignalstaerkeEinheit, "label_ModulVerzSignalstaerkeEinheit");
            this.label_ModulVerzSignalstaerkeEinheit.Name = "label_ModulVerzSignalstaerkeEinheit";
            this.toolTip.SetToolTip(this.label_ModulVerzSignalstaerkeEinheit, resources.GetString("label_ModulVerzSignalstaerkeEinheit.ToolTip"));
            // 
            // label_ModulVerzoegerung
            // 
            resources.ApplyResources(this.label_ModulVerzoegerung, "label_ModulVerzoegerung");
            this.label_ModulVerzoegerung.Name = "label_ModulVerzoegerung";
            this.toolTip.SetToolTip(this.label_ModulVerzoegerung, resources.GetString("label_ModulVerzoegerung.ToolTip"));
            // 
            // label_ModulGrenzwert
            // 
            resources.ApplyResources(this.label_ModulGrenzwert, "label_ModulGrenzwert");
            this.label_ModulGrenzwert.Name = "label_ModulGrenzwert";
            this.toolTip.SetToolTip(this.label_ModulGrenzwert, resources.GetString("label_ModulGrenzwert.ToolTip"));
            // 
            // label_ModulGrenzBatteriezustand
            // 
            resources.ApplyResources(this.label_ModulGrenzBatteriezustand, "label_ModulGrenzBatteriezustand");
            this.label_ModulGrenzBatteriezustand.Name = "label_ModulGrenzBatteriezustand";
            this.toolTip.SetToolTip(this.label_ModulGrenzBatteriezustand, resources.GetString("label_ModulGrenzBatteriezustand.ToolTip"));
            // 
            // label_ModulGrenzUebertragungsqualitaet
            // 
            resources.ApplyResources(this.label_ModulGrenzUebertragungsqualitaet, "label_ModulGrenzUebertragungsqualitaet");
            this.label_ModulGrenzUebertragungsqualitaet.Name = "label_ModulGrenzUebertragungsqualitaet";
            this.toolTip.SetToolTip(this.label_ModulGrenzUebertragungsqualitaet, resources.GetString("label_ModulGrenzUebertragungsqualitaet.ToolTip"));
            // 
            // label_ModulGrenzSignalstaerke
            // 
            resources.ApplyResources(this.label_ModulGrenzSignalstaerke, "label_ModulGrenzSignalstaerke");
            this.label_ModulGrenzSignalstaerke.Name = "label_ModulGrenzSignalstaerke";
            this.toolTip.SetToolTip(this.label_ModulGrenzSignalstaerke, resources.GetString("label_ModulGrenzSignalstaerke.ToolTip"));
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
            this.toolTip.SetToolTip(this.numericUpDown_ModulVerzBatteriezustand, resources.GetString("numericUpDown_ModulVerzBatteriezustand.ToolTip"));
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
            this.toolTip.SetToolTip(this.numericUpDown_ModulGrenzBatteriezustand, resources.GetString("numericUpDown_ModulGrenzBatteriezustand.ToolTip"));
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
            this.toolTip.SetToolTip(this.label_ModulBatteriezustand, resources.GetString("label_ModulBatteriezustand.ToolTip"));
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
            this.toolTip.SetToolTip(this.numericUpDown_ModulVerzUebertragungsqualitaet, resources.GetString("numericUpDown_ModulVerzUebertragungsqualitaet.ToolTip"));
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
            this.toolTip.SetToolTip(this.numericUpDown_ModulGrenzUebertragungsqualitaet, resources.GetString("numericUpDown_ModulGrenzUebertragungsqualitaet.ToolTip"));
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
            this.toolTip.SetToolTip(this.label_ModulUebertragungsqualitaet, resources.GetString("label_ModulUebertragungsqualitaet.ToolTip"));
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
            this.toolTip.SetToolTip(this.numericUpDown_ModulVerzSignalstaerke, resources.GetString("numericUpDown_ModulVerzSignalstaerke.ToolTip"));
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
            this.toolTip.SetToolTip(this.numericUpDown_ModulGrenzSignalstaerke, resources.GetString("numericUpDown_ModulGrenzSignalstaerke.ToolTip"));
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
            this.toolTip.SetToolTip(this.label_ModulSignalstaerke, resources.GetString("label_ModulSignalstaerke.ToolTip"));
            // 
            // groupBox_GlobalWarningsRepeater
            // 
            resources.ApplyResources(this.groupBox_GlobalWarningsRepeater, "groupBox_GlobalWarningsRepeater");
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
            this.groupBox_GlobalWarningsRepeater.Name = "groupBox_GlobalWarningsRepeater";
            this.groupBox_GlobalWarningsRepeater.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_GlobalWarningsRepeater, resources.GetString("groupBox_GlobalWarningsRepeater.ToolTip"));
            // 
            // label_RepVerzModleEinheit
            // 
            resources.ApplyResources(this.label_RepVerzModleEinheit, "label_RepVerzModleEinheit");
            this.label_RepVerzModleEinheit.Name = "label_RepVerzModleEinheit";
            this.toolTip.SetToolTip(this.label_RepVerzModleEinheit, resources.GetString("label_RepVerzModleEinheit.ToolTip"));
            // 
            // label_RepVerzFehlerEinheit
            // 
            resources.ApplyResources(this.label_RepVerzFehlerEinheit, "label_RepVerzFehlerEinheit");
            this.label_RepVerzFehlerEinheit.Name = "label_RepVerzFehlerEinheit";
            this.toolTip.SetToolTip(this.label_RepVerzFehlerEinheit, resources.GetString("label_RepVerzFehlerEinheit.ToolTip"));
            // 
            // label_RepVerzSignalEinheit
            // 
            resources.ApplyResources(this.label_RepVerzSignalEinheit, "label_RepVerzSignalEinheit");
            this.label_RepVerzSignalEinheit.Name = "label_RepVerzSignalEinheit";
            this.toolTip.SetToolTip(this.label_RepVerzSignalEinheit, resources.GetString("label_RepVerzSignalEinheit.ToolTip"));
            // 
            // label_RepVerzoegerung
            // 
            resources.ApplyResources(this.label_RepVerzoegerung, "label_RepVerzoegerung");
            this.label_RepVerzoegerung.Name = "label_RepVerzoegerung";
            this.toolTip.SetToolTip(this.label_RepVerzoegerung, resources.GetString("label_RepVerzoegerung.ToolTip"));
            // 
            // label_RepGrenzwerte
            // 
            resources.ApplyResources(this.label_RepGrenzwerte, "label_RepGrenzwerte");
            this.label_RepGrenzwerte.Name = "label_RepGrenzwerte";
            this.toolTip.SetToolTip(this.label_RepGrenzwerte, resources.GetString("label_RepGrenzwerte.ToolTip"));
            // 
            // label_RepGrenzModule
            // 
            resources.ApplyResources(this.label_RepGrenzModule, "label_RepGrenzModule");
            this.label_RepGrenzModule.Name = "label_RepGrenzModule";
            this.toolTip.SetToolTip(this.label_RepGrenzModule, resources.GetString("label_RepGrenzModule.ToolTip"));
            // 
            // label_RepGrenzFehler
            // 
            resources.ApplyResources(this.label_RepGrenzFehler, "label_RepGrenzFehler");
            this.label_RepGrenzFehler.Name = "label_RepGrenzFehler";
            this.toolTip.SetToolTip(this.label_RepGrenzFehler, resources.GetString("label_RepGrenzFehler.ToolTip"));
            // 
            // label_RepGrenzSignal
            // 
            resources.ApplyResources(this.label_RepGrenzSignal, "label_RepGrenzSignal");
            this.label_RepGrenzSignal.Name = "label_RepGrenzSignal";
            this.toolTip.SetToolTip(this.label_RepGrenzSignal, resources.GetString("label_RepGrenzSignal.ToolTip"));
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
            this.toolTip.SetToolTip(this.numericUpDown_RepVerzModule, resources.GetString("numericUpDown_RepVerzModule.ToolTip"));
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
            this.toolTip.SetToolTip(this.numericUpDown_RepModule, resources.GetString("numericUpDown_RepModule.ToolTip"));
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
            this.toolTip.SetToolTip(this.label_RepModule, resources.GetString("label_RepModule.ToolTip"));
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
            this.toolTip.SetToolTip(this.numericUpDown_RepVerzFehler, resources.GetString("numericUpDown_RepVerzFehler.ToolTip"));
            // 
            // numericUpDown_RepFehler
            // 
            resources.ApplyResources(this.numericUpDown_RepFehler, "numericUpDown_RepFehler");
            this.numericUpDown_RepFehler.Name = "numericUpDown_RepFehler";
            this.toolTip.SetToolTip(this.numericUpDown_RepFehler, resources.GetString("numericUpDown_RepFehler.ToolTip"));
            // 
            // label_RepFehlerstatus
            // 
            resources.ApplyResources(this.label_RepFehlerstatus, "label_RepFehlerstatus");
            this.label_RepFehlerstatus.Name = "label_RepFehlerstatus";
            this.toolTip.SetToolTip(this.label_RepFehlerstatus, resources.GetString("label_RepFehlerstatus.ToolTip"));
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
            this.toolTip.SetToolTip(this.numericUpDown_RepVerzSignal, resources.GetString("numericUpDown_RepVerzSignal.ToolTip"));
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
            this.toolTip.SetToolTip(this.numericUpDown_RepSignal, resources.GetString("numericUpDown_RepSignal.ToolTip"));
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
            this.toolTip.SetToolTip(this.label_RepSignalstaerke, resources.GetString("label_RepSignalstaerke.ToolTip"));
            // 
            // groupBox_SMTP
            // 
            resources.ApplyResources(this.groupBox_SMTP, "groupBox_SMTP");
            this.groupBox_SMTP.Controls.Add(this.checkBox_SendMailSSL);
            this.groupBox_SMTP.Controls.Add(this.checkBox_SendMailActive);
            this.groupBox_SMTP.Controls.Add(this.textBox_SMTP_Server);
            this.groupBox_SMTP.Controls.Add(this.label_SMTP_Server);
            this.groupBox_SMTP.Controls.Add(this.textBox_SMTP_Password);
            this.groupBox_SMTP.Controls.Add(this.label_SMTP_Password);
            this.groupBox_SMTP.Controls.Add(this.textBox_SMTP_Benutzername);
            this.groupBox_SMTP.Controls.Add(this.label_SMTP_Benutzername);
            this.groupBox_SMTP.Name = "groupBox_SMTP";
            this.groupBox_SMTP.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_SMTP, resources.GetString("groupBox_SMTP.ToolTip"));
            // 
            // checkBox_SendMailSSL
            // 
            resources.ApplyResources(this.checkBox_SendMailSSL, "checkBox_SendMailSSL");
            this.checkBox_SendMailSSL.Name = "checkBox_SendMailSSL";
            this.toolTip.SetToolTip(this.checkBox_SendMailSSL, resources.GetString("checkBox_SendMailSSL.ToolTip"));
            this.checkBox_SendMailSSL.UseVisualStyleBackColor = true;
            // 
            // checkBox_SendMailActive
            // 
            resources.ApplyResources(this.checkBox_SendMailActive, "checkBox_SendMailActive");
            this.checkBox_SendMailActive.Name = "checkBox_SendMailActive";
            this.toolTip.SetToolTip(this.checkBox_SendMailActive, resources.GetString("checkBox_SendMailActive.ToolTip"));
            this.checkBox_SendMailActive.UseVisualStyleBackColor = true;
            // 
            // textBox_SMTP_Server
            // 
            resources.ApplyResources(this.textBox_SMTP_Server, "textBox_SMTP_Server");
            this.textBox_SMTP_Server.Name = "textBox_SMTP_Server";
            this.toolTip.SetToolTip(this.textBox_SMTP_Server, resources.GetString("textBox_SMTP_Server.ToolTip"));
            // 
            // label_SMTP_Server
            // 
            resources.ApplyResources(this.label_SMTP_Server, "label_SMTP_Server");
            this.label_SMTP_Server.Name = "label_SMTP_Server";
            this.toolTip.SetToolTip(this.label_SMTP_Server, resources.GetString("label_SMTP_Server.ToolTip"));
            // 
            // textBox_SMTP_Password
            // 
            resources.ApplyResources(this.textBox_SMTP_Password, "textBox_SMTP_Password");
            this.textBox_SMTP_Password.Name = "textBox_SMTP_Password";
            this.toolTip.SetToolTip(this.textBox_SMTP_Password, resources.GetString("textBox_SMTP_Password.ToolTip"));
            this.textBox_SMTP_Password.TextChanged += new System.EventHandler(this.TextBox_SMTP_Password_TextChanged);
            // 
            // label_SMTP_Password
            // 
            resources.ApplyResources(this.label_SMTP_Password, "label_SMTP_Password");
            this.label_SMTP_Password.Name = "label_SMTP_Password";
            this.toolTip.SetToolTip(this.label_SMTP_Password, resources.GetString("label_SMTP_Password.ToolTip"));
            // 
            // textBox_SMTP_Benutzername
            // 
            resources.ApplyResources(this.textBox_SMTP_Benutzername, "textBox_SMTP_Benutzername");
            this.textBox_SMTP_Benutzername.Name = "textBox_SMTP_Benutzername";
            this.toolTip.SetToolTip(this.textBox_SMTP_Benutzername, resources.GetString("textBox_SMTP_Benutzername.ToolTip"));
            // 
            // label_SMTP_Benutzername
            // 
            resources.ApplyResources(this.label_SMTP_Benutzername, "label_SMTP_Benutzername");
            this.label_SMTP_Benutzername.Name = "label_SMTP_Benutzername";
            this.toolTip.SetToolTip(this.label_SMTP_Benutzername, resources.GetString("label_SMTP_Benutzername.ToolTip"));
            // 
            // groupBox_SMS
            // 
            resources.ApplyResources(this.groupBox_SMS, "groupBox_SMS");
            this.groupBox_SMS.Controls.Add(this.radioButton_LteGateway);
            this.groupBox_SMS.Controls.Add(this.radioButton_MailGateway);
            this.groupBox_SMS.Controls.Add(this.textBox_SMS_Numer_Alarm);
            this.groupBox_SMS.Controls.Add(this.label_SMS_Numer_Alarm);
            this.groupBox_SMS.Controls.Add(this.checkBox_SMS_Warning);
            this.groupBox_SMS.Controls.Add(this.checkBox_SMS_Alarm);
            this.groupBox_SMS.Controls.Add(this.textBox_SMS_Numer_Warning);
            this.groupBox_SMS.Controls.Add(this.label_SMS_Numer_Warning);
            this.groupBox_SMS.Controls.Add(this.textBox_SMS_Adresse);
            this.groupBox_SMS.Controls.Add(this.label__SMS_Email);
            this.groupBox_SMS.Name = "groupBox_SMS";
            this.groupBox_SMS.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_SMS, resources.GetString("groupBox_SMS.ToolTip"));
            // 
            // radioButton_LteGateway
            // 
            resources.ApplyResources(this.radioButton_LteGateway, "radioButton_LteGateway");
            this.radioButton_LteGateway.Name = "radioButton_LteGateway";
            this.toolTip.SetToolTip(this.radioButton_LteGateway, resources.GetString("radioButton_LteGateway.ToolTip"));
            this.radioButton_LteGateway.UseVisualStyleBackColor = true;
            // 
            // radioButton_MailGateway
            // 
            resources.ApplyResources(this.radioButton_MailGateway, "radioButton_MailGateway");
            this.radioButton_MailGateway.Checked = true;
            this.radioButton_MailGateway.Name = "radioButton_MailGateway";
            this.radioButton_MailGateway.TabStop = true;
            this.toolTip.SetToolTip(this.radioButton_MailGateway, resources.GetString("radioButton_MailGateway.ToolTip"));
            this.radioButton_MailGateway.UseVisualStyleBackColor = true;
            this.radioButton_MailGateway.CheckedChanged += new System.EventHandler(this.RadioButton_MailGateway_CheckedChanged);
            // 
            // textBox_SMS_Numer_Alarm
            // 
            resources.ApplyResources(this.textBox_SMS_Numer_Alarm, "textBox_SMS_Numer_Alarm");
            this.textBox_SMS_Numer_Alarm.Name = "textBox_SMS_Numer_Alarm";
            this.toolTip.SetToolTip(this.textBox_SMS_Numer_Alarm, resources.GetString("textBox_SMS_Numer_Alarm.ToolTip"));
            this.textBox_SMS_Numer_Alarm.TextChanged += new System.EventHandler(this.CheckValidate);
            // 
            // label_SMS_Numer_Alarm
            // 
            resources.ApplyResources(this.label_SMS_Numer_Alarm, "label_SMS_Numer_Alarm");
            this.label_SMS_Numer_Alarm.Name = "label_SMS_Numer_Alarm";
            this.toolTip.SetToolTip(this.label_SMS_Numer_Alarm, resources.GetString("label_SMS_Numer_Alarm.ToolTip"));
            // 
            // checkBox_SMS_Warning
            // 
            resources.ApplyResources(this.checkBox_SMS_Warning, "checkBox_SMS_Warning");
            this.checkBox_SMS_Warning.Name = "checkBox_SMS_Warning";
            this.toolTip.SetToolTip(this.checkBox_SMS_Warning, resources.GetString("checkBox_SMS_Warning.ToolTip"));
            this.checkBox_SMS_Warning.UseVisualStyleBackColor = true;
            this.checkBox_SMS_Warning.CheckedChanged += new System.EventHandler(this.CheckValidate);
            // 
            // checkBox_SMS_Alarm
            // 
            resources.ApplyResources(this.checkBox_SMS_Alarm, "checkBox_SMS_Alarm");
            this.checkBox_SMS_Alarm.Name = "checkBox_SMS_Alarm";
            this.toolTip.SetToolTip(this.checkBox_SMS_Alarm, resources.GetString("checkBox_SMS_Alarm.ToolTip"));
            this.checkBox_SMS_Alarm.UseVisualStyleBackColor = true;
            this.checkBox_SMS_Alarm.CheckedChanged += new System.EventHandler(this.CheckValidate);
            // 
            // textBox_SMS_Numer_Warning
            // 
            resources.ApplyResources(this.textBox_SMS_Numer_Warning, "textBox_SMS_Numer_Warning");
            this.textBox_SMS_Numer_Warning.Name = "textBox_SMS_Numer_Warning";
            this.toolTip.SetToolTip(this.textBox_SMS_Numer_Warning, resources.GetString("textBox_SMS_Numer_Warning.ToolTip"));
            this.textBox_SMS_Numer_Warning.TextChanged += new System.EventHandler(this.CheckValidate);
            // 
            // label_SMS_Numer_Warning
            // 
            resources.ApplyResources(this.label_SMS_Numer_Warning, "label_SMS_Numer_Warning");
            this.label_SMS_Numer_Warning.Name = "label_SMS_Numer_Warning";
            this.toolTip.SetToolTip(this.label_SMS_Numer_Warning, resources.GetString("label_SMS_Numer_Warning.ToolTip"));
            // 
            // textBox_SMS_Adresse
            // 
            resources.ApplyResources(this.textBox_SMS_Adresse, "textBox_SMS_Adresse");
            this.textBox_SMS_Adresse.Name = "textBox_SMS_Adresse";
            this.toolTip.SetToolTip(this.textBox_SMS_Adresse, resources.GetString("textBox_SMS_Adresse.ToolTip"));
            this.textBox_SMS_Adresse.TextChanged += new System.EventHandler(this.CheckValidate);
            // 
            // label__SMS_Email
            // 
            resources.ApplyResources(this.label__SMS_Email, "label__SMS_Email");
            this.label__SMS_Email.Name = "label__SMS_Email";
            this.toolTip.SetToolTip(this.label__SMS_Email, resources.GetString("label__SMS_Email.ToolTip"));
            // 
            // groupBox_Extern
            // 
            resources.ApplyResources(this.groupBox_Extern, "groupBox_Extern");
            this.groupBox_Extern.Controls.Add(this.checkBox_Extern_Warning);
            this.groupBox_Extern.Controls.Add(this.checkBox_Extern_Alarm);
            this.groupBox_Extern.Controls.Add(this.textBox_Extern_Alarm_Email);
            this.groupBox_Extern.Controls.Add(this.label_Extern_Alarm_Email);
            this.groupBox_Extern.Controls.Add(this.textBox_Extern_Warning_Email);
            this.groupBox_Extern.Controls.Add(this.label_Extern_Warning_Email);
            this.groupBox_Extern.Name = "groupBox_Extern";
            this.groupBox_Extern.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_Extern, resources.GetString("groupBox_Extern.ToolTip"));
            // 
            // checkBox_Extern_Warning
            // 
            resources.ApplyResources(this.checkBox_Extern_Warning, "checkBox_Extern_Warning");
            this.checkBox_Extern_Warning.Name = "checkBox_Extern_Warning";
            this.toolTip.SetToolTip(this.checkBox_Extern_Warning, resources.GetString("checkBox_Extern_Warning.ToolTip"));
            this.checkBox_Extern_Warning.UseVisualStyleBackColor = true;
            this.checkBox_Extern_Warning.CheckedChanged += new System.EventHandler(this.CheckValidate);
            // 
            // checkBox_Extern_Alarm
            // 
            resources.ApplyResources(this.checkBox_Extern_Alarm, "checkBox_Extern_Alarm");
            this.checkBox_Extern_Alarm.Name = "checkBox_Extern_Alarm";
            this.toolTip.SetToolTip(this.checkBox_Extern_Alarm, resources.GetString("checkBox_Extern_Alarm.ToolTip"));
            this.checkBox_Extern_Alarm.UseVisualStyleBackColor = true;
            this.checkBox_Extern_Alarm.CheckedChanged += new System.EventHandler(this.CheckValidate);
            // 
            // textBox_Extern_Alarm_Email
            // 
            resources.ApplyResources(this.textBox_Extern_Alarm_Email, "textBox_Extern_Alarm_Email");
            this.textBox_Extern_Alarm_Email.Name = "textBox_Extern_Alarm_Email";
            this.toolTip.SetToolTip(this.textBox_Extern_Alarm_Email, resources.GetString("textBox_Extern_Alarm_Email.ToolTip"));
            this.textBox_Extern_Alarm_Email.TextChanged += new System.EventHandler(this.CheckValidate);
            // 
            // label_Extern_Alarm_Email
            // 
            resources.ApplyResources(this.label_Extern_Alarm_Email, "label_Extern_Alarm_Email");
            this.label_Extern_Alarm_Email.Name = "label_Extern_Alarm_Email";
            this.toolTip.SetToolTip(this.label_Extern_Alarm_Email, resources.GetString("label_Extern_Alarm_Email.ToolTip"));
            // 
            // textBox_Extern_Warning_Email
            // 
            resources.ApplyResources(this.textBox_Extern_Warning_Email, "textBox_Extern_Warning_Email");
            this.textBox_Extern_Warning_Email.Name = "textBox_Extern_Warning_Email";
            this.toolTip.SetToolTip(this.textBox_Extern_Warning_Email, resources.GetString("textBox_Extern_Warning_Email.ToolTip"));
            this.textBox_Extern_Warning_Email.TextChanged += new System.EventHandler(this.CheckValidate);
            // 
            // label_Extern_Warning_Email
            // 
            resources.ApplyResources(this.label_Extern_Warning_Email, "label_Extern_Warning_Email");
            this.label_Extern_Warning_Email.Name = "label_Extern_Warning_Email";
            this.toolTip.SetToolTip(this.label_Extern_Warning_Email, resources.GetString("label_Extern_Warning_Email.ToolTip"));
            // 
            // groupBox_LogIt
            // 
            resources.ApplyResources(this.groupBox_LogIt, "groupBox_LogIt");
            this.groupBox_LogIt.Controls.Add(this.checkBox_LogIt_Warning);
            this.groupBox_LogIt.Controls.Add(this.textBox_LogIt_Email);
            this.groupBox_LogIt.Controls.Add(this.checkBox_LogIt_Alarm);
            this.groupBox_LogIt.Controls.Add(this.label_LogIt_Email);
            this.groupBox_LogIt.Name = "groupBox_LogIt";
            this.groupBox_LogIt.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_LogIt, resources.GetString("groupBox_LogIt.ToolTip"));
            // 
            // checkBox_LogIt_Warning
            // 
            resources.ApplyResources(this.checkBox_LogIt_Warning, "checkBox_LogIt_Warning");
            this.checkBox_LogIt_Warning.Name = "checkBox_LogIt_Warning";
            this.toolTip.SetToolTip(this.checkBox_LogIt_Warning, resources.GetString("checkBox_LogIt_Warning.ToolTip"));
            this.checkBox_LogIt_Warning.UseVisualStyleBackColor = true;
            this.checkBox_LogIt_Warning.CheckedChanged += new System.EventHandler(this.CheckValidate);
            // 
            // textBox_LogIt_Email
            // 
            resources.ApplyResources(this.textBox_LogIt_Email, "textBox_LogIt_Email");
            this.textBox_LogIt_Email.Name = "textBox_LogIt_Email";
            this.toolTip.SetToolTip(this.textBox_LogIt_Email, resources.GetString("textBox_LogIt_Email.ToolTip"));
            this.textBox_LogIt_Email.TextChanged += new System.EventHandler(this.CheckValidate);
            // 
            // checkBox_LogIt_Alarm
            // 
            resources.ApplyResources(this.checkBox_LogIt_Alarm, "checkBox_LogIt_Alarm");
            this.checkBox_LogIt_Alarm.Name = "checkBox_LogIt_Alarm";
            this.toolTip.SetToolTip(this.checkBox_LogIt_Alarm, resources.GetString("checkBox_LogIt_Alarm.ToolTip"));
            this.checkBox_LogIt_Alarm.UseVisualStyleBackColor = true;
            this.checkBox_LogIt_Alarm.CheckedChanged += new System.EventHandler(this.CheckValidate);
            // 
            // label_LogIt_Email
            // 
            resources.ApplyResources(this.label_LogIt_Email, "label_LogIt_Email");
            this.label_LogIt_Email.Name = "label_LogIt_Email";
            this.toolTip.SetToolTip(this.label_LogIt_Email, resources.GetString("label_LogIt_Email.ToolTip"));
            // 
            // button_speichern
            // 
            resources.ApplyResources(this.button_speichern, "button_speichern");
            this.button_speichern.DialogResult = System.Windows.Forms.DialogResult.No;
            this.button_speichern.Name = "button_speichern";
            this.toolTip.SetToolTip(this.button_speichern, resources.GetString("button_speichern.ToolTip"));
            this.button_speichern.UseVisualStyleBackColor = true;
            this.button_speichern.Click += new System.EventHandler(this.Button_speichern_Click);
            // 
            // tabControl_Config
            // 
            resources.ApplyResources(this.tabControl_Config, "tabControl_Config");
            this.tabControl_Config.Controls.Add(this.tabPage_Parameter);
            this.tabControl_Config.Controls.Add(this.tabPage_Meldungen);
            this.tabControl_Config.Controls.Add(this.tabPage_SMTP);
            this.tabControl_Config.Controls.Add(this.tabPage_Upload);
            this.tabControl_Config.Controls.Add(this.tabPage_Relaisausgaenge);
            this.tabControl_Config.Controls.Add(this.tabPage_TTR_Config);
            this.tabControl_Config.Name = "tabControl_Config";
            this.tabControl_Config.SelectedIndex = 0;
            this.toolTip.SetToolTip(this.tabControl_Config, resources.GetString("tabControl_Config.ToolTip"));
            // 
            // tabPage_Parameter
            // 
            resources.ApplyResources(this.tabPage_Parameter, "tabPage_Parameter");
            this.tabPage_Parameter.Controls.Add(this.label_TTR_Typ);
            this.tabPage_Parameter.Controls.Add(this.comboBox_TTR_Typ);
            this.tabPage_Parameter.Controls.Add(this.label_Standort);
            this.tabPage_Parameter.Controls.Add(this.label_Assigned);
            this.tabPage_Parameter.Controls.Add(this.comboBox_Assigned);
            this.tabPage_Parameter.Controls.Add(this.textBox_EmpfaengerIP);
            this.tabPage_Parameter.Controls.Add(this.label_EmpfaengerIP);
            this.tabPage_Parameter.Controls.Add(this.label_Typ);
            this.tabPage_Parameter.Controls.Add(this.label_Parity_Modbus);
            this.tabPage_Parameter.Controls.Add(this.label_IP);
            this.tabPage_Parameter.Controls.Add(this.comboBox_ModbusParity);
            this.tabPage_Parameter.Controls.Add(this.textBox_password);
            this.tabPage_Parameter.Controls.Add(this.comboBox_ModbusBadrate);
            this.tabPage_Parameter.Controls.Add(this.label_Empfänger);
            this.tabPage_Parameter.Controls.Add(this.label_ModAdr);
            this.tabPage_Parameter.Controls.Add(this.label_password);
            this.tabPage_Parameter.Controls.Add(this.label_Baudrate_Modbus);
            this.tabPage_Parameter.Controls.Add(this.textBox_IP);
            this.tabPage_Parameter.Controls.Add(this.numericUpDown_ModbusAddress);
            this.tabPage_Parameter.Controls.Add(this.textBox_user);
            this.tabPage_Parameter.Controls.Add(this.label_pollzyklusInMinuten);
            this.tabPage_Parameter.Controls.Add(this.comboBox_comPort);
            this.tabPage_Parameter.Controls.Add(this.label_ModbusBadrateEinheit);
            this.tabPage_Parameter.Controls.Add(this.label_user);
            this.tabPage_Parameter.Controls.Add(this.numericUpDown_Logzyklus);
            this.tabPage_Parameter.Controls.Add(this.label_port);
            this.tabPage_Parameter.Controls.Add(this.label_pollzyklus);
            this.tabPage_Parameter.Controls.Add(this.textBox_ftp_port);
            this.tabPage_Parameter.Controls.Add(this.maskedTextBox_TTRSeriennummer);
            this.tabPage_Parameter.Controls.Add(this.textBox_Port);
            this.tabPage_Parameter.Controls.Add(this.comboBox_Typ);
            this.tabPage_Parameter.Controls.Add(this.label_ftp_port);
            this.tabPage_Parameter.Controls.Add(this.label_Empfangsstation);
            this.tabPage_Parameter.Name = "tabPage_Parameter";
            this.toolTip.SetToolTip(this.tabPage_Parameter, resources.GetString("tabPage_Parameter.ToolTip"));
            this.tabPage_Parameter.UseVisualStyleBackColor = true;
            // 
            // label_TTR_Typ
            // 
            resources.ApplyResources(this.label_TTR_Typ, "label_TTR_Typ");
            this.label_TTR_Typ.Name = "label_TTR_Typ";
            this.toolTip.SetToolTip(this.label_TTR_Typ, resources.GetString("label_TTR_Typ.ToolTip"));
            // 
            // comboBox_TTR_Typ
            // 
            resources.ApplyResources(this.comboBox_TTR_Typ, "comboBox_TTR_Typ");
            this.comboBox_TTR_Typ.FormattingEnabled = true;
            this.comboBox_TTR_Typ.Items.AddRange(new object[] {
            resources.GetString("comboBox_TTR_Typ.Items"),
            resources.GetString("comboBox_TTR_Typ.Items1")});
            this.comboBox_TTR_Typ.Name = "comboBox_TTR_Typ";
            this.toolTip.SetToolTip(this.comboBox_TTR_Typ, resources.GetString("comboBox_TTR_Typ.ToolTip"));
            this.comboBox_TTR_Typ.SelectedIndexChanged += new System.EventHandler(this.ComboBox_TTR_Typ_SelectedIndexChanged);
            // 
            // label_Standort
            // 
            resources.ApplyResources(this.label_Standort, "label_Standort");
            this.label_Standort.Name = "label_Standort";
            this.toolTip.SetToolTip(this.label_Standort, resources.GetString("label_Standort.ToolTip"));
            // 
            // label_Assigned
            // 
            resources.ApplyResources(this.label_Assigned, "label_Assigned");
            this.label_Assigned.Name = "label_Assigned";
            this.toolTip.SetToolTip(this.label_Assigned, resources.GetString("label_Assigned.ToolTip"));
            // 
            // comboBox_Assigned
            // 
            resources.ApplyResources(this.comboBox_Assigned, "comboBox_Assigned");
            this.comboBox_Assigned.FormattingEnabled = true;
            this.comboBox_Assigned.Items.AddRange(new object[] {
            resources.GetString("comboBox_Assigned.Items")});
            this.comboBox_Assigned.Name = "comboBox_Assigned";
            this.toolTip.SetToolTip(this.comboBox_Assigned, resources.GetString("comboBox_Assigned.ToolTip"));
            this.comboBox_Assigned.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Assigned_SelectedIndexChanged);
            // 
            // textBox_EmpfaengerIP
            // 
            resources.ApplyResources(this.textBox_EmpfaengerIP, "textBox_EmpfaengerIP");
            this.textBox_EmpfaengerIP.Name = "textBox_EmpfaengerIP";
            this.toolTip.SetToolTip(this.textBox_EmpfaengerIP, resources.GetString("textBox_EmpfaengerIP.ToolTip"));
            this.textBox_EmpfaengerIP.TextChanged += new System.EventHandler(this.TextBox_EmpfaengerIP_TextChanged);
            // 
            // label_EmpfaengerIP
            // 
            resources.ApplyResources(this.label_EmpfaengerIP, "label_EmpfaengerIP");
            this.label_EmpfaengerIP.Name = "label_EmpfaengerIP";
            this.toolTip.SetToolTip(this.label_EmpfaengerIP, resources.GetString("label_EmpfaengerIP.ToolTip"));
            // 
            // label_Typ
            // 
            resources.ApplyResources(this.label_Typ, "label_Typ");
            this.label_Typ.Name = "label_Typ";
            this.toolTip.SetToolTip(this.label_Typ, resources.GetString("label_Typ.ToolTip"));
            // 
            // label_Parity_Modbus
            // 
            resources.ApplyResources(this.label_Parity_Modbus, "label_Parity_Modbus");
            this.label_Parity_Modbus.Name = "label_Parity_Modbus";
            this.toolTip.SetToolTip(this.label_Parity_Modbus, resources.GetString("label_Parity_Modbus.ToolTip"));
            // 
            // label_IP
            // 
            resources.ApplyResources(this.label_IP, "label_IP");
            this.label_IP.Name = "label_IP";
            this.toolTip.SetToolTip(this.label_IP, resources.GetString("label_IP.ToolTip"));
            // 
            // comboBox_ModbusParity
            // 
            resources.ApplyResources(this.comboBox_ModbusParity, "comboBox_ModbusParity");
            this.comboBox_ModbusParity.FormattingEnabled = true;
            this.comboBox_ModbusParity.Items.AddRange(new object[] {
            resources.GetString("comboBox_ModbusParity.Items"),
            resources.GetString("comboBox_ModbusParity.Items1"),
            resources.GetString("comboBox_ModbusParity.Items2"),
            resources.GetString("comboBox_ModbusParity.Items3")});
            this.comboBox_ModbusParity.Name = "comboBox_ModbusParity";
            this.toolTip.SetToolTip(this.comboBox_ModbusParity, resources.GetString("comboBox_ModbusParity.ToolTip"));
            this.comboBox_ModbusParity.SelectedIndexChanged += new System.EventHandler(this.ComboBox_ModbusParity_SelectedIndexChanged);
            // 
            // textBox_password
            // 
            resources.ApplyResources(this.textBox_password, "textBox_password");
            this.textBox_password.Name = "textBox_password";
            this.toolTip.SetToolTip(this.textBox_password, resources.GetString("textBox_password.ToolTip"));
            // 
            // comboBox_ModbusBadrate
            // 
            resources.ApplyResources(this.comboBox_ModbusBadrate, "comboBox_ModbusBadrate");
            this.comboBox_ModbusBadrate.FormattingEnabled = true;
            this.comboBox_ModbusBadrate.Items.AddRange(new object[] {
            resources.GetString("comboBox_ModbusBadrate.Items"),
            resources.GetString("comboBox_ModbusBadrate.Items1"),
            resources.GetString("comboBox_ModbusBadrate.Items2"),
            resources.GetString("comboBox_ModbusBadrate.Items3")});
            this.comboBox_ModbusBadrate.Name = "comboBox_ModbusBadrate";
            this.toolTip.SetToolTip(this.comboBox_ModbusBadrate, resources.GetString("comboBox_ModbusBadrate.ToolTip"));
            this.comboBox_ModbusBadrate.SelectedIndexChanged += new System.EventHandler(this.ComboBox_ModbusBadrate_SelectedIndexChanged);
            // 
            // label_Empfänger
            // 
            resources.ApplyResources(this.label_Empfänger, "label_Empfänger");
            this.label_Empfänger.Name = "label_Empfänger";
            this.toolTip.SetToolTip(this.label_Empfänger, resources.GetString("label_Empfänger.ToolTip"));
            // 
            // label_ModAdr
            // 
            resources.ApplyResources(this.label_ModAdr, "label_ModAdr");
            this.label_ModAdr.Name = "label_ModAdr";
            this.toolTip.SetToolTip(this.label_ModAdr, resources.GetString("label_ModAdr.ToolTip"));
            // 
            // label_password
            // 
            resources.ApplyResources(this.label_password, "label_password");
            this.label_password.Name = "label_password";
            this.toolTip.SetToolTip(this.label_password, resources.GetString("label_password.ToolTip"));
            // 
            // label_Baudrate_Modbus
            // 
            resources.ApplyResources(this.label_Baudrate_Modbus, "label_Baudrate_Modbus");
            this.label_Baudrate_Modbus.Name = "label_Baudrate_Modbus";
            this.toolTip.SetToolTip(this.label_Baudrate_Modbus, resources.GetString("label_Baudrate_Modbus.ToolTip"));
            // 
            // textBox_IP
            // 
            resources.ApplyResources(this.textBox_IP, "textBox_IP");
            this.textBox_IP.Name = "textBox_IP";
            this.toolTip.SetToolTip(this.textBox_IP, resources.GetString("textBox_IP.ToolTip"));
            this.textBox_IP.TextChanged += new System.EventHandler(this.CheckValidate);
            // 
            // numericUpDown_ModbusAddress
            // 
            resources.ApplyResources(this.numericUpDown_ModbusAddress, "numericUpDown_ModbusAddress");
            this.numericUpDown_ModbusAddress.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_ModbusAddress.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_ModbusAddress.Name = "numericUpDown_ModbusAddress";
            this.toolTip.SetToolTip(this.numericUpDown_ModbusAddress, resources.GetString("numericUpDown_ModbusAddress.ToolTip"));
            this.numericUpDown_ModbusAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_ModbusAddress.ValueChanged += new System.EventHandler(this.NumericUpDown_ModbusAddress_ValueChanged);
            // 
            // textBox_user
            // 
            resources.ApplyResources(this.textBox_user, "textBox_user");
            this.textBox_user.Name = "textBox_user";
            this.toolTip.SetToolTip(this.textBox_user, resources.GetString("textBox_user.ToolTip"));
            // 
            // label_pollzyklusInMinuten
            // 
            resources.ApplyResources(this.label_pollzyklusInMinuten, "label_pollzyklusInMinuten");
            this.label_pollzyklusInMinuten.Name = "label_pollzyklusInMinuten";
            this.toolTip.SetToolTip(this.label_pollzyklusInMinuten, resources.GetString("label_pollzyklusInMinuten.ToolTip"));
            // 
            // comboBox_comPort
            // 
            resources.ApplyResources(this.comboBox_comPort, "comboBox_comPort");
            this.comboBox_comPort.FormattingEnabled = true;
            this.comboBox_comPort.Items.AddRange(new object[] {
            resources.GetString("comboBox_comPort.Items"),
            resources.GetString("comboBox_comPort.Items1"),
            resources.GetString("comboBox_comPort.Items2")});
            this.comboBox_comPort.Name = "comboBox_comPort";
            this.toolTip.SetToolTip(this.comboBox_comPort, resources.GetString("comboBox_comPort.ToolTip"));
            this.comboBox_comPort.SelectedIndexChanged += new System.EventHandler(this.ComboBox_comPort_SelectedIndexChanged);
            // 
            // label_ModbusBadrateEinheit
            // 
            resources.ApplyResources(this.label_ModbusBadrateEinheit, "label_ModbusBadrateEinheit");
            this.label_ModbusBadrateEinheit.Name = "label_ModbusBadrateEinheit";
            this.toolTip.SetToolTip(this.label_ModbusBadrateEinheit, resources.GetString("label_ModbusBadrateEinheit.ToolTip"));
            // 
            // label_user
            // 
            resources.ApplyResources(this.label_user, "label_user");
            this.label_user.Name = "label_user";
            this.toolTip.SetToolTip(this.label_user, resources.GetString("label_user.ToolTip"));
            // 
            // numericUpDown_Logzyklus
            // 
            resources.ApplyResources(this.numericUpDown_Logzyklus, "numericUpDown_Logzyklus");
            this.numericUpDown_Logzyklus.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numericUpDown_Logzyklus.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_Logzyklus.Name = "numericUpDown_Logzyklus";
            this.toolTip.SetToolTip(this.numericUpDown_Logzyklus, resources.GetString("numericUpDown_Logzyklus.ToolTip"));
            this.numericUpDown_Logzyklus.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // label_port
            // 
            resources.ApplyResources(this.label_port, "label_port");
            this.label_port.Name = "label_port";
            this.toolTip.SetToolTip(this.label_port, resources.GetString("label_port.ToolTip"));
            // 
            // label_pollzyklus
            // 
            resources.ApplyResources(this.label_pollzyklus, "label_pollzyklus");
            this.label_pollzyklus.Name = "label_pollzyklus";
            this.toolTip.SetToolTip(this.label_pollzyklus, resources.GetString("label_pollzyklus.ToolTip"));
            // 
            // textBox_ftp_port
            // 
            resources.ApplyResources(this.textBox_ftp_port, "textBox_ftp_port");
            this.textBox_ftp_port.Name = "textBox_ftp_port";
            this.toolTip.SetToolTip(this.textBox_ftp_port, resources.GetString("textBox_ftp_port.ToolTip"));
            this.textBox_ftp_port.TextChanged += new System.EventHandler(this.CheckValidate);
            // 
            // maskedTextBox_TTRSeriennummer
            // 
            resources.ApplyResources(this.maskedTextBox_TTRSeriennummer, "maskedTextBox_TTRSeriennummer");
            this.maskedTextBox_TTRSeriennummer.Name = "maskedTextBox_TTRSeriennummer";
            this.toolTip.SetToolTip(this.maskedTextBox_TTRSeriennummer, resources.GetString("maskedTextBox_TTRSeriennummer.ToolTip"));
            this.maskedTextBox_TTRSeriennummer.TextChanged += new System.EventHandler(this.MaskedTextBox_TTRSeriennummer_TextChanged);
            // 
            // textBox_Port
            // 
            resources.ApplyResources(this.textBox_Port, "textBox_Port");
            this.textBox_Port.Name = "textBox_Port";
            this.toolTip.SetToolTip(this.textBox_Port, resources.GetString("textBox_Port.ToolTip"));
            this.textBox_Port.TextChanged += new System.EventHandler(this.CheckValidate);
            // 
            // comboBox_Typ
            // 
            resources.ApplyResources(this.comboBox_Typ, "comboBox_Typ");
            this.comboBox_Typ.FormattingEnabled = true;
            this.comboBox_Typ.Name = "comboBox_Typ";
            this.toolTip.SetToolTip(this.comboBox_Typ, resources.GetString("comboBox_Typ.ToolTip"));
            this.comboBox_Typ.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Typ_SelectedIndexChanged);
            // 
            // label_ftp_port
            // 
            resources.ApplyResources(this.label_ftp_port, "label_ftp_port");
            this.label_ftp_port.Name = "label_ftp_port";
            this.toolTip.SetToolTip(this.label_ftp_port, resources.GetString("label_ftp_port.ToolTip"));
            // 
            // label_Empfangsstation
            // 
            resources.ApplyResources(this.label_Empfangsstation, "label_Empfangsstation");
            this.label_Empfangsstation.Name = "label_Empfangsstation";
            this.toolTip.SetToolTip(this.label_Empfangsstation, resources.GetString("label_Empfangsstation.ToolTip"));
            // 
            // tabPage_Meldungen
            // 
            resources.ApplyResources(this.tabPage_Meldungen, "tabPage_Meldungen");
            this.tabPage_Meldungen.Controls.Add(this.groupBox_GlobalWarnings);
            this.tabPage_Meldungen.Controls.Add(this.groupBox_SMS);
            this.tabPage_Meldungen.Controls.Add(this.groupBox_LogIt);
            this.tabPage_Meldungen.Controls.Add(this.groupBox_Extern);
            this.tabPage_Meldungen.Name = "tabPage_Meldungen";
            this.toolTip.SetToolTip(this.tabPage_Meldungen, resources.GetString("tabPage_Meldungen.ToolTip"));
            this.tabPage_Meldungen.UseVisualStyleBackColor = true;
            // 
            // tabPage_SMTP
            // 
            resources.ApplyResources(this.tabPage_SMTP, "tabPage_SMTP");
            this.tabPage_SMTP.Controls.Add(this.groupBox_Absender);
            this.tabPage_SMTP.Controls.Add(this.groupBox_SMTP);
            this.tabPage_SMTP.Name = "tabPage_SMTP";
            this.toolTip.SetToolTip(this.tabPage_SMTP, resources.GetString("tabPage_SMTP.ToolTip"));
            this.tabPage_SMTP.UseVisualStyleBackColor = true;
            // 
            // tabPage_Upload
            // 
            resources.ApplyResources(this.tabPage_Upload, "tabPage_Upload");
            this.tabPage_Upload.Controls.Add(this.groupBox_Sendezeiten);
            this.tabPage_Upload.Controls.Add(this.groupBox_Ftp);
            this.tabPage_Upload.Controls.Add(this.groupBox_Email);
            this.tabPage_Upload.Name = "tabPage_Upload";
            this.toolTip.SetToolTip(this.tabPage_Upload, resources.GetString("tabPage_Upload.ToolTip"));
            this.tabPage_Upload.UseVisualStyleBackColor = true;
            // 
            // groupBox_Sendezeiten
            // 
            resources.ApplyResources(this.groupBox_Sendezeiten, "groupBox_Sendezeiten");
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit00);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit01);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit02);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit23);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit03);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit22);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit04);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit21);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit05);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit20);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit06);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit19);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit07);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit18);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit08);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit17);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit09);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit16);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit10);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit15);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit11);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit14);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit12);
            this.groupBox_Sendezeiten.Controls.Add(this.checkBox_Sendezeit13);
            this.groupBox_Sendezeiten.Name = "groupBox_Sendezeiten";
            this.groupBox_Sendezeiten.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_Sendezeiten, resources.GetString("groupBox_Sendezeiten.ToolTip"));
            // 
            // checkBox_Sendezeit00
            // 
            resources.ApplyResources(this.checkBox_Sendezeit00, "checkBox_Sendezeit00");
            this.checkBox_Sendezeit00.Name = "checkBox_Sendezeit00";
            this.checkBox_Sendezeit00.Tag = "0";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit00, resources.GetString("checkBox_Sendezeit00.ToolTip"));
            this.checkBox_Sendezeit00.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit01
            // 
            resources.ApplyResources(this.checkBox_Sendezeit01, "checkBox_Sendezeit01");
            this.checkBox_Sendezeit01.Name = "checkBox_Sendezeit01";
            this.checkBox_Sendezeit01.Tag = "1";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit01, resources.GetString("checkBox_Sendezeit01.ToolTip"));
            this.checkBox_Sendezeit01.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit02
            // 
            resources.ApplyResources(this.checkBox_Sendezeit02, "checkBox_Sendezeit02");
            this.checkBox_Sendezeit02.Name = "checkBox_Sendezeit02";
            this.checkBox_Sendezeit02.Tag = "2";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit02, resources.GetString("checkBox_Sendezeit02.ToolTip"));
            this.checkBox_Sendezeit02.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit23
            // 
            resources.ApplyResources(this.checkBox_Sendezeit23, "checkBox_Sendezeit23");
            this.checkBox_Sendezeit23.Name = "checkBox_Sendezeit23";
            this.checkBox_Sendezeit23.Tag = "23";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit23, resources.GetString("checkBox_Sendezeit23.ToolTip"));
            this.checkBox_Sendezeit23.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit03
            // 
            resources.ApplyResources(this.checkBox_Sendezeit03, "checkBox_Sendezeit03");
            this.checkBox_Sendezeit03.Name = "checkBox_Sendezeit03";
            this.checkBox_Sendezeit03.Tag = "3";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit03, resources.GetString("checkBox_Sendezeit03.ToolTip"));
            this.checkBox_Sendezeit03.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit22
            // 
            resources.ApplyResources(this.checkBox_Sendezeit22, "checkBox_Sendezeit22");
            this.checkBox_Sendezeit22.Name = "checkBox_Sendezeit22";
            this.checkBox_Sendezeit22.Tag = "22";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit22, resources.GetString("checkBox_Sendezeit22.ToolTip"));
            this.checkBox_Sendezeit22.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit04
            // 
            resources.ApplyResources(this.checkBox_Sendezeit04, "checkBox_Sendezeit04");
            this.checkBox_Sendezeit04.Name = "checkBox_Sendezeit04";
            this.checkBox_Sendezeit04.Tag = "4";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit04, resources.GetString("checkBox_Sendezeit04.ToolTip"));
            this.checkBox_Sendezeit04.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit21
            // 
            resources.ApplyResources(this.checkBox_Sendezeit21, "checkBox_Sendezeit21");
            this.checkBox_Sendezeit21.Name = "checkBox_Sendezeit21";
            this.checkBox_Sendezeit21.Tag = "21";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit21, resources.GetString("checkBox_Sendezeit21.ToolTip"));
            this.checkBox_Sendezeit21.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit05
            // 
            resources.ApplyResources(this.checkBox_Sendezeit05, "checkBox_Sendezeit05");
            this.checkBox_Sendezeit05.Name = "checkBox_Sendezeit05";
            this.checkBox_Sendezeit05.Tag = "5";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit05, resources.GetString("checkBox_Sendezeit05.ToolTip"));
            this.checkBox_Sendezeit05.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit20
            // 
            resources.ApplyResources(this.checkBox_Sendezeit20, "checkBox_Sendezeit20");
            this.checkBox_Sendezeit20.Name = "checkBox_Sendezeit20";
            this.checkBox_Sendezeit20.Tag = "20";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit20, resources.GetString("checkBox_Sendezeit20.ToolTip"));
            this.checkBox_Sendezeit20.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit06
            // 
            resources.ApplyResources(this.checkBox_Sendezeit06, "checkBox_Sendezeit06");
            this.checkBox_Sendezeit06.Name = "checkBox_Sendezeit06";
            this.checkBox_Sendezeit06.Tag = "6";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit06, resources.GetString("checkBox_Sendezeit06.ToolTip"));
            this.checkBox_Sendezeit06.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit19
            // 
            resources.ApplyResources(this.checkBox_Sendezeit19, "checkBox_Sendezeit19");
            this.checkBox_Sendezeit19.Name = "checkBox_Sendezeit19";
            this.checkBox_Sendezeit19.Tag = "19";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit19, resources.GetString("checkBox_Sendezeit19.ToolTip"));
            this.checkBox_Sendezeit19.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit07
            // 
            resources.ApplyResources(this.checkBox_Sendezeit07, "checkBox_Sendezeit07");
            this.checkBox_Sendezeit07.Name = "checkBox_Sendezeit07";
            this.checkBox_Sendezeit07.Tag = "7";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit07, resources.GetString("checkBox_Sendezeit07.ToolTip"));
            this.checkBox_Sendezeit07.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit18
            // 
            resources.ApplyResources(this.checkBox_Sendezeit18, "checkBox_Sendezeit18");
            this.checkBox_Sendezeit18.Name = "checkBox_Sendezeit18";
            this.checkBox_Sendezeit18.Tag = "18";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit18, resources.GetString("checkBox_Sendezeit18.ToolTip"));
            this.checkBox_Sendezeit18.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit08
            // 
            resources.ApplyResources(this.checkBox_Sendezeit08, "checkBox_Sendezeit08");
            this.checkBox_Sendezeit08.Name = "checkBox_Sendezeit08";
            this.checkBox_Sendezeit08.Tag = "8";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit08, resources.GetString("checkBox_Sendezeit08.ToolTip"));
            this.checkBox_Sendezeit08.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit17
            // 
            resources.ApplyResources(this.checkBox_Sendezeit17, "checkBox_Sendezeit17");
            this.checkBox_Sendezeit17.Name = "checkBox_Sendezeit17";
            this.checkBox_Sendezeit17.Tag = "17";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit17, resources.GetString("checkBox_Sendezeit17.ToolTip"));
            this.checkBox_Sendezeit17.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit09
            // 
            resources.ApplyResources(this.checkBox_Sendezeit09, "checkBox_Sendezeit09");
            this.checkBox_Sendezeit09.Name = "checkBox_Sendezeit09";
            this.checkBox_Sendezeit09.Tag = "9";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit09, resources.GetString("checkBox_Sendezeit09.ToolTip"));
            this.checkBox_Sendezeit09.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit16
            // 
            resources.ApplyResources(this.checkBox_Sendezeit16, "checkBox_Sendezeit16");
            this.checkBox_Sendezeit16.Name = "checkBox_Sendezeit16";
            this.checkBox_Sendezeit16.Tag = "16";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit16, resources.GetString("checkBox_Sendezeit16.ToolTip"));
            this.checkBox_Sendezeit16.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit10
            // 
            resources.ApplyResources(this.checkBox_Sendezeit10, "checkBox_Sendezeit10");
            this.checkBox_Sendezeit10.Name = "checkBox_Sendezeit10";
            this.checkBox_Sendezeit10.Tag = "10";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit10, resources.GetString("checkBox_Sendezeit10.ToolTip"));
            this.checkBox_Sendezeit10.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit15
            // 
            resources.ApplyResources(this.checkBox_Sendezeit15, "checkBox_Sendezeit15");
            this.checkBox_Sendezeit15.Name = "checkBox_Sendezeit15";
            this.checkBox_Sendezeit15.Tag = "15";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit15, resources.GetString("checkBox_Sendezeit15.ToolTip"));
            this.checkBox_Sendezeit15.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit11
            // 
            resources.ApplyResources(this.checkBox_Sendezeit11, "checkBox_Sendezeit11");
            this.checkBox_Sendezeit11.Name = "checkBox_Sendezeit11";
            this.checkBox_Sendezeit11.Tag = "11";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit11, resources.GetString("checkBox_Sendezeit11.ToolTip"));
            this.checkBox_Sendezeit11.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit14
            // 
            resources.ApplyResources(this.checkBox_Sendezeit14, "checkBox_Sendezeit14");
            this.checkBox_Sendezeit14.Name = "checkBox_Sendezeit14";
            this.checkBox_Sendezeit14.Tag = "14";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit14, resources.GetString("checkBox_Sendezeit14.ToolTip"));
            this.checkBox_Sendezeit14.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit12
            // 
            resources.ApplyResources(this.checkBox_Sendezeit12, "checkBox_Sendezeit12");
            this.checkBox_Sendezeit12.Name = "checkBox_Sendezeit12";
            this.checkBox_Sendezeit12.Tag = "12";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit12, resources.GetString("checkBox_Sendezeit12.ToolTip"));
            this.checkBox_Sendezeit12.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sendezeit13
            // 
            resources.ApplyResources(this.checkBox_Sendezeit13, "checkBox_Sendezeit13");
            this.checkBox_Sendezeit13.Name = "checkBox_Sendezeit13";
            this.checkBox_Sendezeit13.Tag = "13";
            this.toolTip.SetToolTip(this.checkBox_Sendezeit13, resources.GetString("checkBox_Sendezeit13.ToolTip"));
            this.checkBox_Sendezeit13.UseVisualStyleBackColor = true;
            // 
            // groupBox_Ftp
            // 
            resources.ApplyResources(this.groupBox_Ftp, "groupBox_Ftp");
            this.groupBox_Ftp.Controls.Add(this.checkBox_FtpUpload);
            this.groupBox_Ftp.Controls.Add(this.textBox_FtpUploadUrl);
            this.groupBox_Ftp.Controls.Add(this.label_Url);
            this.groupBox_Ftp.Controls.Add(this.textBox_FtpUploadPassword);
            this.groupBox_Ftp.Controls.Add(this.label2);
            this.groupBox_Ftp.Controls.Add(this.textBox_FtpUploadUser);
            this.groupBox_Ftp.Controls.Add(this.label6);
            this.groupBox_Ftp.Name = "groupBox_Ftp";
            this.groupBox_Ftp.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_Ftp, resources.GetString("groupBox_Ftp.ToolTip"));
            // 
            // checkBox_FtpUpload
            // 
            resources.ApplyResources(this.checkBox_FtpUpload, "checkBox_FtpUpload");
            this.checkBox_FtpUpload.Name = "checkBox_FtpUpload";
            this.toolTip.SetToolTip(this.checkBox_FtpUpload, resources.GetString("checkBox_FtpUpload.ToolTip"));
            this.checkBox_FtpUpload.UseVisualStyleBackColor = true;
            // 
            // textBox_FtpUploadUrl
            // 
            resources.ApplyResources(this.textBox_FtpUploadUrl, "textBox_FtpUploadUrl");
            this.textBox_FtpUploadUrl.Name = "textBox_FtpUploadUrl";
            this.toolTip.SetToolTip(this.textBox_FtpUploadUrl, resources.GetString("textBox_FtpUploadUrl.ToolTip"));
            // 
            // label_Url
            // 
            resources.ApplyResources(this.label_Url, "label_Url");
            this.label_Url.Name = "label_Url";
            this.toolTip.SetToolTip(this.label_Url, resources.GetString("label_Url.ToolTip"));
            // 
            // textBox_FtpUploadPassword
            // 
            resources.ApplyResources(this.textBox_FtpUploadPassword, "textBox_FtpUploadPassword");
            this.textBox_FtpUploadPassword.Name = "textBox_FtpUploadPassword";
            this.toolTip.SetToolTip(this.textBox_FtpUploadPassword, resources.GetString("textBox_FtpUploadPassword.ToolTip"));
            this.textBox_FtpUploadPassword.TextChanged += new System.EventHandler(this.TextBox_FtpUploadPassword_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.toolTip.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // textBox_FtpUploadUser
            // 
            resources.ApplyResources(this.textBox_FtpUploadUser, "textBox_FtpUploadUser");
            this.textBox_FtpUploadUser.Name = "textBox_FtpUploadUser";
            this.toolTip.SetToolTip(this.textBox_FtpUploadUser, resources.GetString("textBox_FtpUploadUser.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.toolTip.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // groupBox_Email
            // 
            resources.ApplyResources(this.groupBox_Email, "groupBox_Email");
            this.groupBox_Email.Controls.Add(this.textBox_EmailAdr);
            this.groupBox_Email.Controls.Add(this.label_EmailAddr);
            this.groupBox_Email.Controls.Add(this.checkBox_EmailUpload);
            this.groupBox_Email.Name = "groupBox_Email";
            this.groupBox_Email.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_Email, resources.GetString("groupBox_Email.ToolTip"));
            // 
            // textBox_EmailAdr
            // 
            resources.ApplyResources(this.textBox_EmailAdr, "textBox_EmailAdr");
            this.textBox_EmailAdr.Name = "textBox_EmailAdr";
            this.textBox_EmailAdr.ReadOnly = true;
            this.toolTip.SetToolTip(this.textBox_EmailAdr, resources.GetString("textBox_EmailAdr.ToolTip"));
            // 
            // label_EmailAddr
            // 
            resources.ApplyResources(this.label_EmailAddr, "label_EmailAddr");
            this.label_EmailAddr.Name = "label_EmailAddr";
            this.toolTip.SetToolTip(this.label_EmailAddr, resources.GetString("label_EmailAddr.ToolTip"));
            // 
            // checkBox_EmailUpload
            // 
            resources.ApplyResources(this.checkBox_EmailUpload, "checkBox_EmailUpload");
            this.checkBox_EmailUpload.Name = "checkBox_EmailUpload";
            this.toolTip.SetToolTip(this.checkBox_EmailUpload, resources.GetString("checkBox_EmailUpload.ToolTip"));
            this.checkBox_EmailUpload.UseVisualStyleBackColor = true;
            // 
            // tabPage_Relaisausgaenge
            // 
            resources.ApplyResources(this.tabPage_Relaisausgaenge, "tabPage_Relaisausgaenge");
            this.tabPage_Relaisausgaenge.Controls.Add(this.groupBox1);
            this.tabPage_Relaisausgaenge.Controls.Add(this.groupBox_RelaisWarnungen);
            this.tabPage_Relaisausgaenge.Name = "tabPage_Relaisausgaenge";
            this.toolTip.SetToolTip(this.tabPage_Relaisausgaenge, resources.GetString("tabPage_Relaisausgaenge.ToolTip"));
            this.tabPage_Relaisausgaenge.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.numericUpDown1);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.checkBox2);
            this.groupBox1.Controls.Add(this.dateTimePicker1);
            this.groupBox1.Controls.Add(this.checkBox3);
            this.groupBox1.Controls.Add(this.dateTimePicker2);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.dateTimePicker3);
            this.groupBox1.Controls.Add(this.dateTimePicker4);
            this.groupBox1.Controls.Add(this.dateTimePicker5);
            this.groupBox1.Controls.Add(this.dateTimePicker6);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.dateTimePicker7);
            this.groupBox1.Controls.Add(this.dateTimePicker8);
            this.groupBox1.Controls.Add(this.dateTimePicker9);
            this.groupBox1.Controls.Add(this.dateTimePicker10);
            this.groupBox1.Controls.Add(this.checkBox4);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.checkBox5);
            this.groupBox1.Controls.Add(this.dateTimePicker11);
            this.groupBox1.Controls.Add(this.checkBox6);
            this.groupBox1.Controls.Add(this.dateTimePicker12);
            this.groupBox1.Controls.Add(this.checkBox7);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.checkBox8);
            this.groupBox1.Controls.Add(this.dateTimePicker13);
            this.groupBox1.Controls.Add(this.checkBox9);
            this.groupBox1.Controls.Add(this.dateTimePicker14);
            this.groupBox1.Controls.Add(this.checkBox10);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.dateTimePicker15);
            this.groupBox1.Controls.Add(this.dateTimePicker16);
            this.groupBox1.Controls.Add(this.dateTimePicker17);
            this.groupBox1.Controls.Add(this.dateTimePicker18);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            this.toolTip.SetToolTip(this.label22, resources.GetString("label22.ToolTip"));
            // 
            // numericUpDown1
            // 
            resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
            this.numericUpDown1.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.toolTip.SetToolTip(this.numericUpDown1, resources.GetString("numericUpDown1.ToolTip"));
            this.numericUpDown1.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.toolTip.SetToolTip(this.checkBox1, resources.GetString("checkBox1.ToolTip"));
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.ImageKey = language.Signalqualität;
            this.checkBox2.Name = "checkBox2";
            this.toolTip.SetToolTip(this.checkBox2, resources.GetString("checkBox2.ToolTip"));
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker1
            // 
            resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker1, resources.GetString("dateTimePicker1.ToolTip"));
            this.dateTimePicker1.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.ImageKey = language.Signalqualität;
            this.checkBox3.Name = "checkBox3";
            this.toolTip.SetToolTip(this.checkBox3, resources.GetString("checkBox3.ToolTip"));
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker2
            // 
            resources.ApplyResources(this.dateTimePicker2, "dateTimePicker2");
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker2, resources.GetString("dateTimePicker2.ToolTip"));
            this.dateTimePicker2.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ImageKey = language.Signalqualität;
            this.label4.Name = "label4";
            this.toolTip.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ImageKey = language.Signalqualität;
            this.label8.Name = "label8";
            this.toolTip.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // dateTimePicker3
            // 
            resources.ApplyResources(this.dateTimePicker3, "dateTimePicker3");
            this.dateTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker3.Name = "dateTimePicker3";
            this.dateTimePicker3.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker3, resources.GetString("dateTimePicker3.ToolTip"));
            this.dateTimePicker3.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker4
            // 
            resources.ApplyResources(this.dateTimePicker4, "dateTimePicker4");
            this.dateTimePicker4.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker4.Name = "dateTimePicker4";
            this.dateTimePicker4.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker4, resources.GetString("dateTimePicker4.ToolTip"));
            this.dateTimePicker4.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // dateTimePicker5
            // 
            resources.ApplyResources(this.dateTimePicker5, "dateTimePicker5");
            this.dateTimePicker5.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker5.Name = "dateTimePicker5";
            this.dateTimePicker5.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker5, resources.GetString("dateTimePicker5.ToolTip"));
            this.dateTimePicker5.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // dateTimePicker6
            // 
            resources.ApplyResources(this.dateTimePicker6, "dateTimePicker6");
            this.dateTimePicker6.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker6.Name = "dateTimePicker6";
            this.dateTimePicker6.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker6, resources.GetString("dateTimePicker6.ToolTip"));
            this.dateTimePicker6.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ImageKey = language.Signalqualität;
            this.label10.Name = "label10";
            this.toolTip.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.ImageKey = language.Signalqualität;
            this.label12.Name = "label12";
            this.toolTip.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // dateTimePicker7
            // 
            resources.ApplyResources(this.dateTimePicker7, "dateTimePicker7");
            this.dateTimePicker7.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker7.Name = "dateTimePicker7";
            this.dateTimePicker7.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker7, resources.GetString("dateTimePicker7.ToolTip"));
            this.dateTimePicker7.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker8
            // 
            resources.ApplyResources(this.dateTimePicker8, "dateTimePicker8");
            this.dateTimePicker8.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker8.Name = "dateTimePicker8";
            this.dateTimePicker8.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker8, resources.GetString("dateTimePicker8.ToolTip"));
            this.dateTimePicker8.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // dateTimePicker9
            // 
            resources.ApplyResources(this.dateTimePicker9, "dateTimePicker9");
            this.dateTimePicker9.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker9.Name = "dateTimePicker9";
            this.dateTimePicker9.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker9, resources.GetString("dateTimePicker9.ToolTip"));
            this.dateTimePicker9.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // dateTimePicker10
            // 
            resources.ApplyResources(this.dateTimePicker10, "dateTimePicker10");
            this.dateTimePicker10.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker10.Name = "dateTimePicker10";
            this.dateTimePicker10.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker10, resources.GetString("dateTimePicker10.ToolTip"));
            this.dateTimePicker10.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // checkBox4
            // 
            resources.ApplyResources(this.checkBox4, "checkBox4");
            this.checkBox4.Checked = true;
            this.checkBox4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox4.ImageKey = language.Signalqualität;
            this.checkBox4.Name = "checkBox4";
            this.toolTip.SetToolTip(this.checkBox4, resources.GetString("checkBox4.ToolTip"));
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.ImageKey = language.Signalqualität;
            this.label14.Name = "label14";
            this.toolTip.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
            // 
            // checkBox5
            // 
            resources.ApplyResources(this.checkBox5, "checkBox5");
            this.checkBox5.Checked = true;
            this.checkBox5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox5.ImageKey = language.Signalqualität;
            this.checkBox5.Name = "checkBox5";
            this.toolTip.SetToolTip(this.checkBox5, resources.GetString("checkBox5.ToolTip"));
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker11
            // 
            resources.ApplyResources(this.dateTimePicker11, "dateTimePicker11");
            this.dateTimePicker11.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker11.Name = "dateTimePicker11";
            this.dateTimePicker11.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker11, resources.GetString("dateTimePicker11.ToolTip"));
            this.dateTimePicker11.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // checkBox6
            // 
            resources.ApplyResources(this.checkBox6, "checkBox6");
            this.checkBox6.Checked = true;
            this.checkBox6.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox6.ImageKey = language.Signalqualität;
            this.checkBox6.Name = "checkBox6";
            this.toolTip.SetToolTip(this.checkBox6, resources.GetString("checkBox6.ToolTip"));
            this.checkBox6.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker12
            // 
            resources.ApplyResources(this.dateTimePicker12, "dateTimePicker12");
            this.dateTimePicker12.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker12.Name = "dateTimePicker12";
            this.dateTimePicker12.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker12, resources.GetString("dateTimePicker12.ToolTip"));
            this.dateTimePicker12.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // checkBox7
            // 
            resources.ApplyResources(this.checkBox7, "checkBox7");
            this.checkBox7.Checked = true;
            this.checkBox7.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox7.ImageKey = language.Signalqualität;
            this.checkBox7.Name = "checkBox7";
            this.toolTip.SetToolTip(this.checkBox7, resources.GetString("checkBox7.ToolTip"));
            this.checkBox7.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.ImageKey = language.Signalqualität;
            this.label17.Name = "label17";
            this.toolTip.SetToolTip(this.label17, resources.GetString("label17.ToolTip"));
            // 
            // checkBox8
            // 
            resources.ApplyResources(this.checkBox8, "checkBox8");
            this.checkBox8.Checked = true;
            this.checkBox8.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox8.ImageKey = language.Signalqualität;
            this.checkBox8.Name = "checkBox8";
            this.toolTip.SetToolTip(this.checkBox8, resources.GetString("checkBox8.ToolTip"));
            this.checkBox8.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker13
            // 
            resources.ApplyResources(this.dateTimePicker13, "dateTimePicker13");
            this.dateTimePicker13.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker13.Name = "dateTimePicker13";
            this.dateTimePicker13.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker13, resources.GetString("dateTimePicker13.ToolTip"));
            this.dateTimePicker13.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // checkBox9
            // 
            resources.ApplyResources(this.checkBox9, "checkBox9");
            this.checkBox9.Checked = true;
            this.checkBox9.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox9.ImageKey = language.Signalqualität;
            this.checkBox9.Name = "checkBox9";
            this.toolTip.SetToolTip(this.checkBox9, resources.GetString("checkBox9.ToolTip"));
            this.checkBox9.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker14
            // 
            resources.ApplyResources(this.dateTimePicker14, "dateTimePicker14");
            this.dateTimePicker14.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker14.Name = "dateTimePicker14";
            this.dateTimePicker14.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker14, resources.GetString("dateTimePicker14.ToolTip"));
            this.dateTimePicker14.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // checkBox10
            // 
            resources.ApplyResources(this.checkBox10, "checkBox10");
            this.checkBox10.Checked = true;
            this.checkBox10.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox10.Name = "checkBox10";
            this.toolTip.SetToolTip(this.checkBox10, resources.GetString("checkBox10.ToolTip"));
            this.checkBox10.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.ImageKey = language.Signalqualität;
            this.label18.Name = "label18";
            this.toolTip.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.ImageKey = language.Signalqualität;
            this.label19.Name = "label19";
            this.toolTip.SetToolTip(this.label19, resources.GetString("label19.ToolTip"));
            // 
            // dateTimePicker15
            // 
            resources.ApplyResources(this.dateTimePicker15, "dateTimePicker15");
            this.dateTimePicker15.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker15.Name = "dateTimePicker15";
            this.dateTimePicker15.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker15, resources.GetString("dateTimePicker15.ToolTip"));
            this.dateTimePicker15.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // dateTimePicker16
            // 
            resources.ApplyResources(this.dateTimePicker16, "dateTimePicker16");
            this.dateTimePicker16.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker16.Name = "dateTimePicker16";
            this.dateTimePicker16.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker16, resources.GetString("dateTimePicker16.ToolTip"));
            this.dateTimePicker16.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker17
            // 
            resources.ApplyResources(this.dateTimePicker17, "dateTimePicker17");
            this.dateTimePicker17.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker17.Name = "dateTimePicker17";
            this.dateTimePicker17.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker17, resources.GetString("dateTimePicker17.ToolTip"));
            this.dateTimePicker17.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker18
            // 
            resources.ApplyResources(this.dateTimePicker18, "dateTimePicker18");
            this.dateTimePicker18.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker18.Name = "dateTimePicker18";
            this.dateTimePicker18.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker18, resources.GetString("dateTimePicker18.ToolTip"));
            this.dateTimePicker18.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.ImageKey = language.Signalqualität;
            this.label20.Name = "label20";
            this.toolTip.SetToolTip(this.label20, resources.GetString("label20.ToolTip"));
            // 
            // groupBox_RelaisWarnungen
            // 
            resources.ApplyResources(this.groupBox_RelaisWarnungen, "groupBox_RelaisWarnungen");
            this.groupBox_RelaisWarnungen.Controls.Add(this.label21);
            this.groupBox_RelaisWarnungen.Controls.Add(this.numericUpDown_RelaisWarnung);
            this.groupBox_RelaisWarnungen.Controls.Add(this.checkBox_RelaisWarnungAktiv);
            this.groupBox_RelaisWarnungen.Controls.Add(this.checkBox_Werktag);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_MontagVon);
            this.groupBox_RelaisWarnungen.Controls.Add(this.checkBox_Feiertag);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_MontagBis);
            this.groupBox_RelaisWarnungen.Controls.Add(this.label16);
            this.groupBox_RelaisWarnungen.Controls.Add(this.label1);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_WerktagBis);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_DienstagVon);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_WerktagVon);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_DienstagBis);
            this.groupBox_RelaisWarnungen.Controls.Add(this.label15);
            this.groupBox_RelaisWarnungen.Controls.Add(this.label3);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_FeiertagBis);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_MittwochVon);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_FeiertagVon);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_MittwochBis);
            this.groupBox_RelaisWarnungen.Controls.Add(this.checkBox_Sontag);
            this.groupBox_RelaisWarnungen.Controls.Add(this.label5);
            this.groupBox_RelaisWarnungen.Controls.Add(this.checkBox_Samstag);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_DonnerstagVon);
            this.groupBox_RelaisWarnungen.Controls.Add(this.checkBox_Freitag);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_DonnerstagBis);
            this.groupBox_RelaisWarnungen.Controls.Add(this.checkBox_Donnerstag);
            this.groupBox_RelaisWarnungen.Controls.Add(this.label7);
            this.groupBox_RelaisWarnungen.Controls.Add(this.checkBox_Mittwoch);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_FreitagVon);
            this.groupBox_RelaisWarnungen.Controls.Add(this.checkBox_Dienstag);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_FreitagBis);
            this.groupBox_RelaisWarnungen.Controls.Add(this.checkBox_Montag);
            this.groupBox_RelaisWarnungen.Controls.Add(this.label9);
            this.groupBox_RelaisWarnungen.Controls.Add(this.label13);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_SamstagVon);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_SontagBis);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_SamstagBis);
            this.groupBox_RelaisWarnungen.Controls.Add(this.dateTimePicker_SontagVon);
            this.groupBox_RelaisWarnungen.Controls.Add(this.label11);
            this.groupBox_RelaisWarnungen.Name = "groupBox_RelaisWarnungen";
            this.groupBox_RelaisWarnungen.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_RelaisWarnungen, resources.GetString("groupBox_RelaisWarnungen.ToolTip"));
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            this.toolTip.SetToolTip(this.label21, resources.GetString("label21.ToolTip"));
            // 
            // numericUpDown_RelaisWarnung
            // 
            resources.ApplyResources(this.numericUpDown_RelaisWarnung, "numericUpDown_RelaisWarnung");
            this.numericUpDown_RelaisWarnung.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDown_RelaisWarnung.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_RelaisWarnung.Name = "numericUpDown_RelaisWarnung";
            this.toolTip.SetToolTip(this.numericUpDown_RelaisWarnung, resources.GetString("numericUpDown_RelaisWarnung.ToolTip"));
            this.numericUpDown_RelaisWarnung.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // checkBox_RelaisWarnungAktiv
            // 
            resources.ApplyResources(this.checkBox_RelaisWarnungAktiv, "checkBox_RelaisWarnungAktiv");
            this.checkBox_RelaisWarnungAktiv.Name = "checkBox_RelaisWarnungAktiv";
            this.toolTip.SetToolTip(this.checkBox_RelaisWarnungAktiv, resources.GetString("checkBox_RelaisWarnungAktiv.ToolTip"));
            this.checkBox_RelaisWarnungAktiv.UseVisualStyleBackColor = true;
            // 
            // checkBox_Werktag
            // 
            resources.ApplyResources(this.checkBox_Werktag, "checkBox_Werktag");
            this.checkBox_Werktag.ImageKey = language.Signalqualität;
            this.checkBox_Werktag.Name = "checkBox_Werktag";
            this.toolTip.SetToolTip(this.checkBox_Werktag, resources.GetString("checkBox_Werktag.ToolTip"));
            this.checkBox_Werktag.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker_MontagVon
            // 
            resources.ApplyResources(this.dateTimePicker_MontagVon, "dateTimePicker_MontagVon");
            this.dateTimePicker_MontagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_MontagVon.Name = "dateTimePicker_MontagVon";
            this.dateTimePicker_MontagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_MontagVon, resources.GetString("dateTimePicker_MontagVon.ToolTip"));
            this.dateTimePicker_MontagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // checkBox_Feiertag
            // 
            resources.ApplyResources(this.checkBox_Feiertag, "checkBox_Feiertag");
            this.checkBox_Feiertag.ImageKey = language.Signalqualität;
            this.checkBox_Feiertag.Name = "checkBox_Feiertag";
            this.toolTip.SetToolTip(this.checkBox_Feiertag, resources.GetString("checkBox_Feiertag.ToolTip"));
            this.checkBox_Feiertag.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker_MontagBis
            // 
            resources.ApplyResources(this.dateTimePicker_MontagBis, "dateTimePicker_MontagBis");
            this.dateTimePicker_MontagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_MontagBis.Name = "dateTimePicker_MontagBis";
            this.dateTimePicker_MontagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_MontagBis, resources.GetString("dateTimePicker_MontagBis.ToolTip"));
            this.dateTimePicker_MontagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.ImageKey = language.Signalqualität;
            this.label16.Name = "label16";
            this.toolTip.SetToolTip(this.label16, resources.GetString("label16.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = language.Signalqualität;
            this.label1.Name = "label1";
            this.toolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // dateTimePicker_WerktagBis
            // 
            resources.ApplyResources(this.dateTimePicker_WerktagBis, "dateTimePicker_WerktagBis");
            this.dateTimePicker_WerktagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WerktagBis.Name = "dateTimePicker_WerktagBis";
            this.dateTimePicker_WerktagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WerktagBis, resources.GetString("dateTimePicker_WerktagBis.ToolTip"));
            this.dateTimePicker_WerktagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_DienstagVon
            // 
            resources.ApplyResources(this.dateTimePicker_DienstagVon, "dateTimePicker_DienstagVon");
            this.dateTimePicker_DienstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_DienstagVon.Name = "dateTimePicker_DienstagVon";
            this.dateTimePicker_DienstagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_DienstagVon, resources.GetString("dateTimePicker_DienstagVon.ToolTip"));
            this.dateTimePicker_DienstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // dateTimePicker_WerktagVon
            // 
            resources.ApplyResources(this.dateTimePicker_WerktagVon, "dateTimePicker_WerktagVon");
            this.dateTimePicker_WerktagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WerktagVon.Name = "dateTimePicker_WerktagVon";
            this.dateTimePicker_WerktagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WerktagVon, resources.GetString("dateTimePicker_WerktagVon.ToolTip"));
            this.dateTimePicker_WerktagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // dateTimePicker_DienstagBis
            // 
            resources.ApplyResources(this.dateTimePicker_DienstagBis, "dateTimePicker_DienstagBis");
            this.dateTimePicker_DienstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_DienstagBis.Name = "dateTimePicker_DienstagBis";
            this.dateTimePicker_DienstagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_DienstagBis, resources.GetString("dateTimePicker_DienstagBis.ToolTip"));
            this.dateTimePicker_DienstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.ImageKey = language.Signalqualität;
            this.label15.Name = "label15";
            this.toolTip.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ImageKey = language.Signalqualität;
            this.label3.Name = "label3";
            this.toolTip.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // dateTimePicker_FeiertagBis
            // 
            resources.ApplyResources(this.dateTimePicker_FeiertagBis, "dateTimePicker_FeiertagBis");
            this.dateTimePicker_FeiertagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_FeiertagBis.Name = "dateTimePicker_FeiertagBis";
            this.dateTimePicker_FeiertagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_FeiertagBis, resources.GetString("dateTimePicker_FeiertagBis.ToolTip"));
            this.dateTimePicker_FeiertagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_MittwochVon
            // 
            resources.ApplyResources(this.dateTimePicker_MittwochVon, "dateTimePicker_MittwochVon");
            this.dateTimePicker_MittwochVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_MittwochVon.Name = "dateTimePicker_MittwochVon";
            this.dateTimePicker_MittwochVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_MittwochVon, resources.GetString("dateTimePicker_MittwochVon.ToolTip"));
            this.dateTimePicker_MittwochVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // dateTimePicker_FeiertagVon
            // 
            resources.ApplyResources(this.dateTimePicker_FeiertagVon, "dateTimePicker_FeiertagVon");
            this.dateTimePicker_FeiertagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_FeiertagVon.Name = "dateTimePicker_FeiertagVon";
            this.dateTimePicker_FeiertagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_FeiertagVon, resources.GetString("dateTimePicker_FeiertagVon.ToolTip"));
            this.dateTimePicker_FeiertagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // dateTimePicker_MittwochBis
            // 
            resources.ApplyResources(this.dateTimePicker_MittwochBis, "dateTimePicker_MittwochBis");
            this.dateTimePicker_MittwochBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_MittwochBis.Name = "dateTimePicker_MittwochBis";
            this.dateTimePicker_MittwochBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_MittwochBis, resources.GetString("dateTimePicker_MittwochBis.ToolTip"));
            this.dateTimePicker_MittwochBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // checkBox_Sontag
            // 
            resources.ApplyResources(this.checkBox_Sontag, "checkBox_Sontag");
            this.checkBox_Sontag.Checked = true;
            this.checkBox_Sontag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Sontag.ImageKey = language.Signalqualität;
            this.checkBox_Sontag.Name = "checkBox_Sontag";
            this.toolTip.SetToolTip(this.checkBox_Sontag, resources.GetString("checkBox_Sontag.ToolTip"));
            this.checkBox_Sontag.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ImageKey = language.Signalqualität;
            this.label5.Name = "label5";
            this.toolTip.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // checkBox_Samstag
            // 
            resources.ApplyResources(this.checkBox_Samstag, "checkBox_Samstag");
            this.checkBox_Samstag.Checked = true;
            this.checkBox_Samstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Samstag.ImageKey = language.Signalqualität;
            this.checkBox_Samstag.Name = "checkBox_Samstag";
            this.toolTip.SetToolTip(this.checkBox_Samstag, resources.GetString("checkBox_Samstag.ToolTip"));
            this.checkBox_Samstag.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker_DonnerstagVon
            // 
            resources.ApplyResources(this.dateTimePicker_DonnerstagVon, "dateTimePicker_DonnerstagVon");
            this.dateTimePicker_DonnerstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_DonnerstagVon.Name = "dateTimePicker_DonnerstagVon";
            this.dateTimePicker_DonnerstagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_DonnerstagVon, resources.GetString("dateTimePicker_DonnerstagVon.ToolTip"));
            this.dateTimePicker_DonnerstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // checkBox_Freitag
            // 
            resources.ApplyResources(this.checkBox_Freitag, "checkBox_Freitag");
            this.checkBox_Freitag.Checked = true;
            this.checkBox_Freitag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Freitag.ImageKey = language.Signalqualität;
            this.checkBox_Freitag.Name = "checkBox_Freitag";
            this.toolTip.SetToolTip(this.checkBox_Freitag, resources.GetString("checkBox_Freitag.ToolTip"));
            this.checkBox_Freitag.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker_DonnerstagBis
            // 
            resources.ApplyResources(this.dateTimePicker_DonnerstagBis, "dateTimePicker_DonnerstagBis");
            this.dateTimePicker_DonnerstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_DonnerstagBis.Name = "dateTimePicker_DonnerstagBis";
            this.dateTimePicker_DonnerstagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_DonnerstagBis, resources.GetString("dateTimePicker_DonnerstagBis.ToolTip"));
            this.dateTimePicker_DonnerstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // checkBox_Donnerstag
            // 
            resources.ApplyResources(this.checkBox_Donnerstag, "checkBox_Donnerstag");
            this.checkBox_Donnerstag.Checked = true;
            this.checkBox_Donnerstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Donnerstag.ImageKey = language.Signalqualität;
            this.checkBox_Donnerstag.Name = "checkBox_Donnerstag";
            this.toolTip.SetToolTip(this.checkBox_Donnerstag, resources.GetString("checkBox_Donnerstag.ToolTip"));
            this.checkBox_Donnerstag.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ImageKey = language.Signalqualität;
            this.label7.Name = "label7";
            this.toolTip.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // checkBox_Mittwoch
            // 
            resources.ApplyResources(this.checkBox_Mittwoch, "checkBox_Mittwoch");
            this.checkBox_Mittwoch.Checked = true;
            this.checkBox_Mittwoch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Mittwoch.ImageKey = language.Signalqualität;
            this.checkBox_Mittwoch.Name = "checkBox_Mittwoch";
            this.toolTip.SetToolTip(this.checkBox_Mittwoch, resources.GetString("checkBox_Mittwoch.ToolTip"));
            this.checkBox_Mittwoch.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker_FreitagVon
            // 
            resources.ApplyResources(this.dateTimePicker_FreitagVon, "dateTimePicker_FreitagVon");
            this.dateTimePicker_FreitagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_FreitagVon.Name = "dateTimePicker_FreitagVon";
            this.dateTimePicker_FreitagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_FreitagVon, resources.GetString("dateTimePicker_FreitagVon.ToolTip"));
            this.dateTimePicker_FreitagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // checkBox_Dienstag
            // 
            resources.ApplyResources(this.checkBox_Dienstag, "checkBox_Dienstag");
            this.checkBox_Dienstag.Checked = true;
            this.checkBox_Dienstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Dienstag.ImageKey = language.Signalqualität;
            this.checkBox_Dienstag.Name = "checkBox_Dienstag";
            this.toolTip.SetToolTip(this.checkBox_Dienstag, resources.GetString("checkBox_Dienstag.ToolTip"));
            this.checkBox_Dienstag.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker_FreitagBis
            // 
            resources.ApplyResources(this.dateTimePicker_FreitagBis, "dateTimePicker_FreitagBis");
            this.dateTimePicker_FreitagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_FreitagBis.Name = "dateTimePicker_FreitagBis";
            this.dateTimePicker_FreitagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_FreitagBis, resources.GetString("dateTimePicker_FreitagBis.ToolTip"));
            this.dateTimePicker_FreitagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // checkBox_Montag
            // 
            resources.ApplyResources(this.checkBox_Montag, "checkBox_Montag");
            this.checkBox_Montag.Checked = true;
            this.checkBox_Montag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Montag.Name = "checkBox_Montag";
            this.toolTip.SetToolTip(this.checkBox_Montag, resources.GetString("checkBox_Montag.ToolTip"));
            this.checkBox_Montag.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ImageKey = language.Signalqualität;
            this.label9.Name = "label9";
            this.toolTip.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ImageKey = language.Signalqualität;
            this.label13.Name = "label13";
            this.toolTip.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // dateTimePicker_SamstagVon
            // 
            resources.ApplyResources(this.dateTimePicker_SamstagVon, "dateTimePicker_SamstagVon");
            this.dateTimePicker_SamstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_SamstagVon.Name = "dateTimePicker_SamstagVon";
            this.dateTimePicker_SamstagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_SamstagVon, resources.GetString("dateTimePicker_SamstagVon.ToolTip"));
            this.dateTimePicker_SamstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // dateTimePicker_SontagBis
            // 
            resources.ApplyResources(this.dateTimePicker_SontagBis, "dateTimePicker_SontagBis");
            this.dateTimePicker_SontagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_SontagBis.Name = "dateTimePicker_SontagBis";
            this.dateTimePicker_SontagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_SontagBis, resources.GetString("dateTimePicker_SontagBis.ToolTip"));
            this.dateTimePicker_SontagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_SamstagBis
            // 
            resources.ApplyResources(this.dateTimePicker_SamstagBis, "dateTimePicker_SamstagBis");
            this.dateTimePicker_SamstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_SamstagBis.Name = "dateTimePicker_SamstagBis";
            this.dateTimePicker_SamstagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_SamstagBis, resources.GetString("dateTimePicker_SamstagBis.ToolTip"));
            this.dateTimePicker_SamstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_SontagVon
            // 
            resources.ApplyResources(this.dateTimePicker_SontagVon, "dateTimePicker_SontagVon");
            this.dateTimePicker_SontagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_SontagVon.Name = "dateTimePicker_SontagVon";
            this.dateTimePicker_SontagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_SontagVon, resources.GetString("dateTimePicker_SontagVon.ToolTip"));
            this.dateTimePicker_SontagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ImageKey = language.Signalqualität;
            this.label11.Name = "label11";
            this.toolTip.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // tabPage_TTR_Config
            // 
            resources.ApplyResources(this.tabPage_TTR_Config, "tabPage_TTR_Config");
            this.tabPage_TTR_Config.Controls.Add(this.groupBox_TTRLogdatenAuslesen);
            this.tabPage_TTR_Config.Name = "tabPage_TTR_Config";
            this.toolTip.SetToolTip(this.tabPage_TTR_Config, resources.GetString("tabPage_TTR_Config.ToolTip"));
            this.tabPage_TTR_Config.UseVisualStyleBackColor = true;
            // 
            // groupBox_TTRLogdatenAuslesen
            // 
            resources.ApplyResources(this.groupBox_TTRLogdatenAuslesen, "groupBox_TTRLogdatenAuslesen");
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.label23);
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.label_Wiederbeschaffungseinheit);
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.label_Verögerungszeit);
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.textBox_Wiederbeschaffungsintervall);
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.dateTimePicker_Logdatenabfrage);
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.numericUpDown_Wiederbeschaffungsintervall);
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.radioButton_Logdatenabfrage_DE1);
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.label_Wiederbeschaffungseinheit_is);
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.radioButton_Logdatenabfrage_NachMitternacht);
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.label_Wiederbeschaffung);
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.radioButton_Logdatenabfrage_Funkstille);
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.radioButton_Logdatenabfrage_01);
            this.groupBox_TTRLogdatenAuslesen.Controls.Add(this.radioButton_Logdatenabfrage_Off);
            this.groupBox_TTRLogdatenAuslesen.Name = "groupBox_TTRLogdatenAuslesen";
            this.groupBox_TTRLogdatenAuslesen.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_TTRLogdatenAuslesen, resources.GetString("groupBox_TTRLogdatenAuslesen.ToolTip"));
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            this.toolTip.SetToolTip(this.label23, resources.GetString("label23.ToolTip"));
            // 
            // label_Wiederbeschaffungseinheit
            // 
            resources.ApplyResources(this.label_Wiederbeschaffungseinheit, "label_Wiederbeschaffungseinheit");
            this.label_Wiederbeschaffungseinheit.Name = "label_Wiederbeschaffungseinheit";
            this.toolTip.SetToolTip(this.label_Wiederbeschaffungseinheit, resources.GetString("label_Wiederbeschaffungseinheit.ToolTip"));
            // 
            // label_Verögerungszeit
            // 
            resources.ApplyResources(this.label_Verögerungszeit, "label_Verögerungszeit");
            this.label_Verögerungszeit.Name = "label_Verögerungszeit";
            this.toolTip.SetToolTip(this.label_Verögerungszeit, resources.GetString("label_Verögerungszeit.ToolTip"));
            // 
            // textBox_Wiederbeschaffungsintervall
            // 
            resources.ApplyResources(this.textBox_Wiederbeschaffungsintervall, "textBox_Wiederbeschaffungsintervall");
            this.textBox_Wiederbeschaffungsintervall.BackColor = System.Drawing.SystemColors.Window;
            this.textBox_Wiederbeschaffungsintervall.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Wiederbeschaffungsintervall.Name = "textBox_Wiederbeschaffungsintervall";
            this.textBox_Wiederbeschaffungsintervall.ReadOnly = true;
            this.toolTip.SetToolTip(this.textBox_Wiederbeschaffungsintervall, resources.GetString("textBox_Wiederbeschaffungsintervall.ToolTip"));
            // 
            // dateTimePicker_Logdatenabfrage
            // 
            resources.ApplyResources(this.dateTimePicker_Logdatenabfrage, "dateTimePicker_Logdatenabfrage");
            this.dateTimePicker_Logdatenabfrage.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_Logdatenabfrage.MaxDate = new System.DateTime(2000, 1, 1, 23, 59, 59, 0);
            this.dateTimePicker_Logdatenabfrage.MinDate = new System.DateTime(2000, 1, 1, 1, 0, 0, 0);
            this.dateTimePicker_Logdatenabfrage.Name = "dateTimePicker_Logdatenabfrage";
            this.dateTimePicker_Logdatenabfrage.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_Logdatenabfrage, resources.GetString("dateTimePicker_Logdatenabfrage.ToolTip"));
            this.dateTimePicker_Logdatenabfrage.Value = new System.DateTime(2000, 1, 1, 1, 0, 0, 0);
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
            this.toolTip.SetToolTip(this.numericUpDown_Wiederbeschaffungsintervall, resources.GetString("numericUpDown_Wiederbeschaffungsintervall.ToolTip"));
            this.numericUpDown_Wiederbeschaffungsintervall.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.numericUpDown_Wiederbeschaffungsintervall.ValueChanged += new System.EventHandler(this.NumericUpDown_Wiederbeschaffungsintervall_ValueChanged);
            // 
            // radioButton_Logdatenabfrage_DE1
            // 
            resources.ApplyResources(this.radioButton_Logdatenabfrage_DE1, "radioButton_Logdatenabfrage_DE1");
            this.radioButton_Logdatenabfrage_DE1.Name = "radioButton_Logdatenabfrage_DE1";
            this.radioButton_Logdatenabfrage_DE1.Tag = "4";
            this.toolTip.SetToolTip(this.radioButton_Logdatenabfrage_DE1, resources.GetString("radioButton_Logdatenabfrage_DE1.ToolTip"));
            this.radioButton_Logdatenabfrage_DE1.UseVisualStyleBackColor = true;
            // 
            // label_Wiederbeschaffungseinheit_is
            // 
            resources.ApplyResources(this.label_Wiederbeschaffungseinheit_is, "label_Wiederbeschaffungseinheit_is");
            this.label_Wiederbeschaffungseinheit_is.Name = "label_Wiederbeschaffungseinheit_is";
            this.toolTip.SetToolTip(this.label_Wiederbeschaffungseinheit_is, resources.GetString("label_Wiederbeschaffungseinheit_is.ToolTip"));
            // 
            // radioButton_Logdatenabfrage_NachMitternacht
            // 
            resources.ApplyResources(this.radioButton_Logdatenabfrage_NachMitternacht, "radioButton_Logdatenabfrage_NachMitternacht");
            this.radioButton_Logdatenabfrage_NachMitternacht.Name = "radioButton_Logdatenabfrage_NachMitternacht";
            this.radioButton_Logdatenabfrage_NachMitternacht.Tag = "3";
            this.toolTip.SetToolTip(this.radioButton_Logdatenabfrage_NachMitternacht, resources.GetString("radioButton_Logdatenabfrage_NachMitternacht.ToolTip"));
            this.radioButton_Logdatenabfrage_NachMitternacht.UseVisualStyleBackColor = true;
            // 
            // label_Wiederbeschaffung
            // 
            resources.ApplyResources(this.label_Wiederbeschaffung, "label_Wiederbeschaffung");
            this.label_Wiederbeschaffung.Name = "label_Wiederbeschaffung";
            this.toolTip.SetToolTip(this.label_Wiederbeschaffung, resources.GetString("label_Wiederbeschaffung.ToolTip"));
            // 
            // radioButton_Logdatenabfrage_Funkstille
            // 
            resources.ApplyResources(this.radioButton_Logdatenabfrage_Funkstille, "radioButton_Logdatenabfrage_Funkstille");
            this.radioButton_Logdatenabfrage_Funkstille.Name = "radioButton_Logdatenabfrage_Funkstille";
            this.radioButton_Logdatenabfrage_Funkstille.Tag = "2";
            this.toolTip.SetToolTip(this.radioButton_Logdatenabfrage_Funkstille, resources.GetString("radioButton_Logdatenabfrage_Funkstille.ToolTip"));
            this.radioButton_Logdatenabfrage_Funkstille.UseVisualStyleBackColor = true;
            // 
            // radioButton_Logdatenabfrage_01
            // 
            resources.ApplyResources(this.radioButton_Logdatenabfrage_01, "radioButton_Logdatenabfrage_01");
            this.radioButton_Logdatenabfrage_01.Name = "radioButton_Logdatenabfrage_01";
            this.radioButton_Logdatenabfrage_01.Tag = "1";
            this.toolTip.SetToolTip(this.radioButton_Logdatenabfrage_01, resources.GetString("radioButton_Logdatenabfrage_01.ToolTip"));
            this.radioButton_Logdatenabfrage_01.UseVisualStyleBackColor = true;
            // 
            // radioButton_Logdatenabfrage_Off
            // 
            resources.ApplyResources(this.radioButton_Logdatenabfrage_Off, "radioButton_Logdatenabfrage_Off");
            this.radioButton_Logdatenabfrage_Off.Checked = true;
            this.radioButton_Logdatenabfrage_Off.Name = "radioButton_Logdatenabfrage_Off";
            this.radioButton_Logdatenabfrage_Off.TabStop = true;
            this.radioButton_Logdatenabfrage_Off.Tag = "0";
            this.toolTip.SetToolTip(this.radioButton_Logdatenabfrage_Off, resources.GetString("radioButton_Logdatenabfrage_Off.ToolTip"));
            this.radioButton_Logdatenabfrage_Off.UseVisualStyleBackColor = true;
            this.radioButton_Logdatenabfrage_Off.CheckedChanged += new System.EventHandler(this.RadioButton_Logdatenabfrage_CheckedChanged);
            // 
            // timer_HidePassword
            // 
            this.timer_HidePassword.Interval = 5000;
            this.timer_HidePassword.Tick += new System.EventHandler(this.Timer_HidePassword_Tick);
            // 
            // Form_LvrKonfigurieren
            // 
            this.AcceptButton = this.button_Uebertrage_Erhaltend;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_abbrechen;
            this.Controls.Add(this.tabControl_Config);
            this.Controls.Add(this.button_speichern);
            this.Controls.Add(this.button_Uebertrage_löschend);
            this.Controls.Add(this.button_abbrechen);
            this.Controls.Add(this.button_Uebertrage_Erhaltend);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_LvrKonfigurieren";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.groupBox_Absender.ResumeLayout(false);
            this.groupBox_Absender.PerformLayout();
            this.groupBox_GlobalWarnings.ResumeLayout(false);
            this.groupBox_GlobalWarnings.PerformLayout();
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
            this.groupBox_SMTP.ResumeLayout(false);
            this.groupBox_SMTP.PerformLayout();
            this.groupBox_SMS.ResumeLayout(false);
            this.groupBox_SMS.PerformLayout();
            this.groupBox_Extern.ResumeLayout(false);
            this.groupBox_Extern.PerformLayout();
            this.groupBox_LogIt.ResumeLayout(false);
            this.groupBox_LogIt.PerformLayout();
            this.tabControl_Config.ResumeLayout(false);
            this.tabPage_Parameter.ResumeLayout(false);
            this.tabPage_Parameter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ModbusAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Logzyklus)).EndInit();
            this.tabPage_Meldungen.ResumeLayout(false);
            this.tabPage_SMTP.ResumeLayout(false);
            this.tabPage_Upload.ResumeLayout(false);
            this.groupBox_Sendezeiten.ResumeLayout(false);
            this.groupBox_Sendezeiten.PerformLayout();
            this.groupBox_Ftp.ResumeLayout(false);
            this.groupBox_Ftp.PerformLayout();
            this.groupBox_Email.ResumeLayout(false);
            this.groupBox_Email.PerformLayout();
            this.tabPage_Relaisausgaenge.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.groupBox_RelaisWarnungen.ResumeLayout(false);
            this.groupBox_RelaisWarnungen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_RelaisWarnung)).EndInit();
            this.tabPage_TTR_Config.ResumeLayout(false);
            this.groupBox_TTRLogdatenAuslesen.ResumeLayout(false);
            this.groupBox_TTRLogdatenAuslesen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Wiederbeschaffungsintervall)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
