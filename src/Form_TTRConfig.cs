/*
 * Runs a modal dialog that edits a site's receiver settings: how it is reached (typed URL, serial
 * port, or assignment to another site), log readout, auto-config interval, alarm time plan and
 * warning thresholds. The static ShowDialog builds the form, and the constructor fills the lists
 * and calls SetScreen to copy a Class_Standort into the controls. Unless the result is Cancel,
 * ShowDialog writes the control values into every site returned by AssignedSites and saves each
 * one. Two values are packed: the low four bits hold a type and the upper bits hold minutes. Event
 * handlers keep the URL and port inputs mutually exclusive, enable the buttons, and check the
 * serial number as it is typed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_TTRConfig : Form
    {
        /// <summary>
        /// Site the dialog was opened for; the assignment handler reloads it when "no assignment"
        /// is picked again, and TTRUrl uses it to reach the project.
        /// </summary>
        Class_Standort standort;
        /// <summary>
        /// Readout type taken from the Tag of a log readout radio button (0 to 4), packed into the
        /// low four bits of TTRLogdatenabfrage.
        /// </summary>
        ushort Abfragetyp;
        /// <summary>
        /// When set, the next serial TextChanged event is swallowed once and the flag is cleared.
        /// </summary>
        bool reject_maskedtextBox_Seriennummer_TextChanged_event;

        public Form_TTRConfig(Class_Standort Standort, bool preselected = false)
        {
            // Without Master rights the OK button is hidden, so the dialog can only be left by the
            // other buttons.
            this.InitializeComponent();
            this.standort = Standort;
            if (!Global.Master)
            {
                this.button_OK.Visible = false;
            }
            this.label_validID.Text = language.Form_NewModul_IDnotValid;
            // Offers as assignment targets only other TTR sites that have a URL and are not
            // themselves assigned; the first item, from the resources, stands for "no assignment".
            foreach (Class_Standort ttrstandort in Standort.Projekt.Nodes)
            {
                if ((ttrstandort != Standort)
                    && (ttrstandort.ReceiverTyp == Class_Standort.ReceiverType.TTR)
                    && (ttrstandort.Receiver.TTRUrl != "")
                    && (!ttrstandort.IsReceiverAssigned))
                    this.comboBox_Assigned.Items.Add(ttrstandort.Bezeichnung);
            }
            // Setting the index raises ComboBox_Assigned_SelectedIndexChanged, which already loads
            // this site into the controls before the port list below exists. The later SetScreen
            // call for COM sites is what can select the port.
            this.comboBox_Assigned.SelectedIndex = 0;
            // A URL starting with "<assigned>" names another site; it is preselected only if that
            // site passed the filter above.
            if (Standort.Receiver.TTRUrl.StartsWith("<assigned>"))
            {
                Class_Standort assigned_standort = Standort.Projekt.GetStandort(Standort.Receiver.TTRUrl);
                if ((assigned_standort != null) && (this.comboBox_Assigned.Items.Contains(assigned_standort.Bezeichnung)))
                    this.comboBox_Assigned.SelectedItem = assigned_standort.Bezeichnung;
            }

            // The DateTime has Kind Unspecified, and ToLocalTime treats it as UTC. The label
            // therefore shows UTC midnight in local time, for example "01:00" on a machine at
            // UTC+1.
            this.radioButton_Logdatenabfrage_NachMitternacht.Text = this.radioButton_Logdatenabfrage_NachMitternacht.Text.
                Replace("00:00", new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0).ToLocalTime().ToString("HH:mm"));
            // Index 0 is the "no readout" entry and real port names follow it, so index > 0 always
            // means a serial port is chosen.
            this.comboBox_Ports.Items.Add(language.Form_LogIt_KeineAuslesung);
            this.comboBox_Ports.Items.AddRange(OpenNETCF.IO.Ports.SerialPort.GetPortNames());
            this.comboBox_Ports.SelectedIndex = 0;
            // In preselected mode the connection, serial number and name are locked, and
            // ShowDialog does not write TTRUrl back.
            if (preselected)
            {
                this.comboBox_Ports.Enabled = false;
                this.textBox_Url.Enabled = false;
                this.comboBox_Assigned.Enabled = this.label_Assigned.Enabled = false;
                if (Standort.Receiver.TTRUrl.StartsWith("COM"))    // Oberfläche nur mit Standort definieren, dessen Empfänger per COM ausgelesen wird, _nicht_ per TCP/IP
                    this.SetScreen(Standort);
                this.button_OK.Enabled = true;
                this.maskedtextBox_Seriennummer.Enabled = false;
                this.textBox_Bezeichnung.Enabled = false;
            }
            else
            {
                // These handlers are added only in editable mode, so locked inputs never re-enable
                // each other.
                this.comboBox_Ports.SelectedIndexChanged += new EventHandler(this.ComboBox_Ports_SelectedIndexChanged);
                this.textBox_Url.TextChanged += new EventHandler(this.TextBox_Url_TextChanged);
                if (Standort.Receiver.TTRUrl.StartsWith("COM"))    // Oberfläche nur mit Standort definieren, dessen Empfänger per COM ausgelesen wird, _nicht_ per TCP/IP
                    this.SetScreen(Standort);
            }
            // Repeated here for sites that skip SetScreen. Setting Text fires the serial
            // TextChanged handler, which replaces the "not valid" label text.
            if (Standort.Receiver.Seriennummer != 0) maskedtextBox_Seriennummer.Text = Class_Modul.SeriennummerToString(Standort.Receiver.Seriennummer);
        }

        /// <summary>
        /// Copies a site's stored settings into the controls. Each stored value must lie within the
        /// Minimum and Maximum of its NumericUpDown set in the designer (for example 24 to 168 for
        /// the replacement interval), because assigning Value outside that range throws.
        /// </summary>
        private void SetScreen(Class_Standort Standort)
        {
            if (Standort.Receiver.Seriennummer != 0) maskedtextBox_Seriennummer.Text = Class_Modul.SeriennummerToString(Standort.Receiver.Seriennummer);
            this.textBox_Bezeichnung.Text = Standort.Receiver.Bezeichnung;
            this.textBox_FtpBenutzer.Text = Standort.FtpUser;
            this.textBox_FtpPasswort.Text = Standort.FtpPassword;
            // The low four bits select the readout type. A value above 4 matches no case and
            // leaves the current radio button checked.
            switch (Standort.TTRLogdatenabfrage & 0xF)
            {
                case 0: this.radioButton_Logdatenabfrage_Off.Checked=true; break;
                case 1: this.radioButton_Logdatenabfrage_01.Checked=true; break;
                case 2: this.radioButton_Logdatenabfrage_Funkstille.Checked=true; break;
                case 3: this.radioButton_Logdatenabfrage_NachMitternacht.Checked=true; break;
                case 4: this.radioButton_Logdatenabfrage_DE1.Checked=true; break;
            }
            // The upper bits hold minutes after midnight, clamped to 60..1439 to match the
            // picker's range of 01:00 to 23:59. Example: stored 6243 gives type 3 and 390 minutes,
            // which is 06:30.
            int time = Standort.TTRLogdatenabfrage >> 4;
            if (time < 60) time = 60;
            if (time > 1439) time = 1439;
            this.dateTimePicker_Logdatenabfrage.Value = new DateTime(2000, 1, 1, time / 60, time % 60, 0);
            // The interval is stored in minutes shifted left by four and clamped to 360..4095.
            // Example: 28800 >> 4 = 1800 minutes, giving Day 1800/1440 = 1 and Hour (1800/60) % 24
            // = 6.
            ushort convertInterval = (ushort)(Standort.TTRAutoConfigSaveInterval >> 4);
            if (convertInterval < 360) convertInterval = 360;
            if (convertInterval > 0xFFF) convertInterval = 0xFFF;
            this.dateTimePicker_AutoConfig_Day.Value = convertInterval / (24*60);
            this.dateTimePicker_AutoConfig_Hour.Value = (convertInterval / 60) % 24;
            this.checkBox_AutoConfig.Checked = Standort.TTRAutoConfig;
            this.numericUpDown_Wiederbeschaffungsintervall.Value = Standort.TTRWiederbeschaffungsintervall;
            this.ShowAlarmTimePlan(Standort.TTRAlarmPlan);
            checkBox_SysWarn                            .Checked    = Standort.Receiver.GlobalWarnings.Active;
            numericUpDown_RepSignal                     .Value      = Standort.Receiver.GlobalWarnings.Repeater.Grenzwert.Signalstaerke;
            numericUpDown_RepFehler                     .Value      = Standort.Receiver.GlobalWarnings.Repeater.Grenzwert.Fehlerstatus;
            numericUpDown_RepModule                     .Value      = Standort.Receiver.GlobalWarnings.Repeater.Grenzwert.DirektEmpfangeneModule;
            numericUpDown_RepVerzSignal                 .Value      = Standort.Receiver.GlobalWarnings.Repeater.Verzoegerung.Signalstaerke;
            numericUpDown_RepVerzFehler                 .Value      = Standort.Receiver.GlobalWarnings.Repeater.Verzoegerung.Fehlerstatus;
            numericUpDown_RepVerzModule                 .Value      = Standort.Receiver.GlobalWarnings.Repeater.Verzoegerung.DirektEmpfangeneModule;
            numericUpDown_ModulGrenzSignalstaerke       .Value      = Standort.Receiver.GlobalWarnings.Module.Grenzwert.Signalstaerke;
            numericUpDown_ModulGrenzUebertragungsqualitaet.Value    = Standort.Receiver.GlobalWarnings.Module.Grenzwert.Uebertragungsqualitaet;
            numericUpDown_ModulGrenzBatteriezustand     .Value      = Standort.Receiver.GlobalWarnings.Module.Grenzwert.Batteriezustand;
            numericUpDown_ModulVerzSignalstaerke        .Value      = Standort.Receiver.GlobalWarnings.Module.Verzoegerung.Signalstaerke;
            numericUpDown_ModulVerzUebertragungsqualitaet.Value     = Standort.Receiver.GlobalWarnings.Module.Verzoegerung.Uebertragungsqualitaet;
            numericUpDown_ModulVerzBatteriezustand      .Value      = Standort.Receiver.GlobalWarnings.Module.Verzoegerung.Batteriezustand;

            // An RS485 URL selects the matching port only if that port is currently present; any
            // other URL is shown as text.
            if (Communicator.IsRS485Url(Standort.Receiver.TTRUrl))
            { 
                if (this.comboBox_Ports.Items.Contains(Communicator.ComPortName(Standort.Receiver.TTRUrl)))
                    this.comboBox_Ports.SelectedItem=Communicator.ComPortName(Standort.Receiver.TTRUrl);
            }
            else
                this.textBox_Url.Text = Standort.Receiver.TTRUrl;
            // The stored delay is 30 times the displayed value; NV11_AlarmDelay multiplies it
            // back.
            this.numericUpDown_AlarmDelay.Value = Standort.Receiver.TTR_NV11_AlarmDelay / 30;
        }

        /// <summary>
        /// Fills the alarm tab by naming convention: "dateTimePicker_MontagVon" reads plan key
        /// "MontagVon", and "checkBox_Montag" reads mask key "Montag". Labels are skipped. The
        /// exact GetType test would also skip subclasses.
        /// </summary>
        public void ShowAlarmTimePlan(Class_Zeitplan Alarmzeitplan)
        {
            foreach (Control control in this.tabPage_Alarmmelder.Controls)
            {
                if (control.GetType() == typeof(DateTimePicker))
                {
                    DateTimePicker dtp = (DateTimePicker)control;
                    dtp.Value = new DateTime(2000, 1, 1).Add(Alarmzeitplan.GetPlan(dtp.Name.Substring("dateTimePicker_".Length)));
                }
                if (control.GetType() == typeof(CheckBox))
                {
                    CheckBox cb = (CheckBox)control;
                    // The master checkbox maps to the plan's Active flag instead of a day mask.
                    if (cb == this.checkBox_Alarmmelder) cb.Checked = Alarmzeitplan.Active;
                    else cb.Checked = Alarmzeitplan.GetMask(cb.Name.Substring("checkBox_".Length));
                }
            }
        }

        /// <summary>
        /// Reverse of ShowAlarmTimePlan, using the same name-derived keys. Only the time of day of
        /// each picker is stored; the date part is dropped.
        /// </summary>
        public void SetAlarmTimePlan(Class_Zeitplan Alarmzeitplan)
        {
            foreach (Control control in this.tabPage_Alarmmelder.Controls)
            {
                if (control.GetType() == typeof(DateTimePicker))
                {
                    DateTimePicker dtp = (DateTimePicker)control;
                    Alarmzeitplan.SetPlan(dtp.Name.Substring("dateTimePicker_".Length), dtp.Value.TimeOfDay.Duration());
                }
                if (control.GetType() == typeof(CheckBox))
                {
                    CheckBox cb = (CheckBox)control;
                    if (cb == this.checkBox_Alarmmelder) Alarmzeitplan.Active = cb.Checked;
                    else Alarmzeitplan.SetMask(cb.Name.Substring("checkBox_".Length), cb.Checked);
                }
            }
        }

        private void ComboBox_Ports_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The URL and FTP fields are usable only while "no readout" (index 0) is selected.
            this.textBox_FtpBenutzer.Enabled = this.textBox_FtpPasswort.Enabled = this.textBox_Url.Enabled = (this.comboBox_Ports.SelectedIndex == 0);
            this.SetButtonsEnabled();
        }

        private void SetButtonsEnabled()
        { 
            // OK needs no assignment and either a URL or a real port. Save stays enabled unless
            // the URL is empty, no port is chosen and the alarm plan is checked.
            this.button_OK.Enabled = ((this.comboBox_Assigned.SelectedIndex == 0) && ((this.textBox_Url.Text != "") || ((this.comboBox_Ports.SelectedIndex > 0))));
            this.button_Speichern.Enabled = ((this.textBox_Url.Text != "") || ((this.comboBox_Ports.SelectedIndex != 0) || (!this.checkBox_Alarmmelder.Checked)));
        }

        private void TextBox_Url_TextChanged(object sender, EventArgs e)
        {
           // The port list is usable only while the URL is empty. Together with the port handler,
           // this allows only one connection kind at a time.
           this.comboBox_Ports.Enabled = (this.textBox_Url.Text == "");
           this.SetButtonsEnabled();
        }

        public static DialogResult ShowDialog(Class_Standort Standort, bool preselected = false)
        {
            Form_TTRConfig dialog = new Form_TTRConfig(Standort, preselected);
            DialogResult result = dialog.ShowDialog();
            // Any result except Cancel applies the values, including the Abort result that the
            // designer gives the save button.
            if (result != DialogResult.Cancel)
            {
                if (!preselected)
                {
                    Standort.Receiver.TTRUrl = dialog.TTRUrl;
                    if (Global.IsValidIP4(Standort.Receiver.TTRUrl))
                    {
                        Standort.LVR_TTRComPort = BitConverter.ToUInt32
                            (System.Net.IPAddress.Parse(Standort.Receiver.TTRUrl).GetAddressBytes(), 0);
                    }
                }
                // Serial number and name are set on this site first, so the loop below copies them
                // into every assigned site.
                Standort.Receiver.Seriennummer = Class_Modul.StringToSeriennummer(Form_NewModul.FormatSeriennummer(dialog.maskedtextBox_Seriennummer.Text));
                Standort.Receiver.Bezeichnung = dialog.textBox_Bezeichnung.Text;

                foreach (Class_Standort assigned_standort in Standort.AssignedSites())
                {
                    // Packs minutes << 4 plus the readout type. Example: 06:30 with type 3 gives
                    // (390 << 4) + 3 = 6243.
                    assigned_standort.TTRLogdatenabfrage = (ushort)(((ushort)dialog.dateTimePicker_Logdatenabfrage.Value.TimeOfDay.TotalMinutes << 4) + dialog.Abfragetyp);
                    assigned_standort.TTRAutoConfig = dialog.checkBox_AutoConfig.Checked;
                    // Example: Day 1 and Hour 6 give 1800 minutes, stored as 1800 << 4 = 28800.
                    assigned_standort.TTRAutoConfigSaveInterval = (ushort)((ushort)(dialog.dateTimePicker_AutoConfig_Day.Value * 24 * 60 + dialog.dateTimePicker_AutoConfig_Hour.Value * 60) << 4);
                    assigned_standort.TTRWiederbeschaffungsintervall = (ushort)dialog.numericUpDown_Wiederbeschaffungsintervall.Value;
                    assigned_standort.FtpUser = dialog.textBox_FtpBenutzer.Text;
                    assigned_standort.FtpPassword = dialog.textBox_FtpPasswort.Text;
                    dialog.SetAlarmTimePlan(assigned_standort.TTRAlarmPlan);
                    Form_TTRConfig.SetGlobalWarnings(assigned_standort.Receiver, dialog);
                    assigned_standort.Receiver.TTR_NV11_AlarmDelay = dialog.NV11_AlarmDelay;
                    assigned_standort.Receiver.Seriennummer = Standort.Receiver.Seriennummer;
                    assigned_standort.Receiver.Bezeichnung = Standort.Receiver.Bezeichnung;
                    assigned_standort.Save();
                }
            }
            if (!preselected)
            {
                // When no URL, assignment or port was chosen, TTRUrl is "COM0:". The caller then
                // receives Cancel, although the settings above have already been written.
                if (dialog.TTRUrl == "COM0:") result = DialogResult.Cancel;
            }
            return result;
        }

        /// <summary>
        /// Copies the warning switch, limits and delays from the form into the receiver; SetScreen
        /// does the reverse mapping.
        /// </summary>
        private static void SetGlobalWarnings(Class_Receiver Receiver, Form_TTRConfig ttrConfig)
        {
            Receiver.GlobalWarnings.Active                           = ttrConfig.checkBox_SysWarn.Checked                                                ;
            Receiver.GlobalWarnings.Repeater.Grenzwert.Signalstaerke = ttrConfig.numericUpDown_RepSignal.Value; 
            Receiver.GlobalWarnings.Repeater.Grenzwert.Fehlerstatus  = ttrConfig.numericUpDown_RepFehler .Value; 
            Receiver.GlobalWarnings.Repeater.Grenzwert.DirektEmpfangeneModule = ttrConfig.numericUpDown_RepModule .Value; 
            Receiver.GlobalWarnings.Repeater.Verzoegerung.Signalstaerke = ttrConfig.numericUpDown_RepVerzSignal .Value; 
            Receiver.GlobalWarnings.Repeater.Verzoegerung.Fehlerstatus  = ttrConfig.numericUpDown_RepVerzFehler .Value; 
            Receiver.GlobalWarnings.Repeater.Verzoegerung.DirektEmpfangeneModule = ttrConfig.numericUpDown_RepVerzModule .Value; 
            Receiver.GlobalWarnings.Module.Grenzwert.Signalstaerke          = ttrConfig.numericUpDown_ModulGrenzSignalstaerke       .Value;
            Receiver.GlobalWarnings.Module.Grenzwert.Uebertragungsqualitaet = ttrConfig.numericUpDown_ModulGrenzUebertragungsqualitaet.Value;
            Receiver.GlobalWarnings.Module.Grenzwert.Batteriezustand        = ttrConfig.numericUpDown_ModulGrenzBatteriezustand     .Value;
            Receiver.GlobalWarnings.Module.Verzoegerung.Signalstaerke       = ttrConfig.numericUpDown_ModulVerzSignalstaerke        .Value;
            Receiver.GlobalWarnings.Module.Verzoegerung.Uebertragungsqualitaet=ttrConfig.numericUpDown_ModulVerzUebertragungsqualitaet.Value;
            Receiver.GlobalWarnings.Module.Verzoegerung.Batteriezustand     = ttrConfig.numericUpDown_ModulVerzBatteriezustand      .Value; 
        }
        public string TTRUrl
        { 
            get
            {
                // An assignment takes precedence over a URL or port and is resolved through the
                // project by the chosen site name.
                if (comboBox_Assigned.SelectedIndex > 0) return standort.Projekt.AssignedTo(comboBox_Assigned.SelectedItem.ToString());
                if ((this.textBox_Url.Text != "") && (this.comboBox_Ports.SelectedIndex == 0))
                    return this.textBox_Url.Text;
                // A chosen port gets a colon appended, for example "COM3" becomes "COM3:".
                return (this.comboBox_Ports.SelectedIndex == 0) ? "COM0:" : this.comboBox_Ports.SelectedItem.ToString() + ":";
            }
        }

        public ushort NV11_AlarmDelay
        { 
            get 
            {
                return (ushort)(this.numericUpDown_AlarmDelay.Value * 30);
            } 
        }

        private void RadioButton_Logdatenabfrage_CheckedChanged(object sender, EventArgs e)
        {
            // This handler does not check Checked, so Abfragetyp keeps the Tag of whichever button
            // raised the event last. If parsing fails, TryParse sets it to 0.
            ushort.TryParse((string)((RadioButton)sender).Tag, out this.Abfragetyp);
        }

        private void Button_OK_Click(object sender, EventArgs e)
        {
            
        }

        private void NumericUpDown_Wiederbeschaffungsintervall_ValueChanged(object sender, EventArgs e)
        {
            // Shows the hours as days:hours. Example: 30 gives Floor(30/24) = 1 and 30 % 24 = 6,
            // so "01:06".
            this.textBox_Wiederbeschaffungsintervall.Text = ((int)Math.Floor(this.numericUpDown_Wiederbeschaffungsintervall.Value / 24M)).ToString("00") + ":"
                + (this.numericUpDown_Wiederbeschaffungsintervall.Value % 24).ToString("00");
            this.textBox_Wiederbeschaffungsintervall.Focus();
        }

        private void Form_TTRConfig_Load(object sender, EventArgs e)
        {

        }

        private void CheckBox_Alarmmelder_CheckedChanged(object sender, EventArgs e)
        {
            this.SetButtonsEnabled();
        }

        private void DateTimePicker_Logdatenabfrage_ValueChanged(object sender, EventArgs e)
        {

        }

        private void Button_Speichern_Click(object sender, EventArgs e)
        {

        }

        private void Button_Cancel_Click(object sender, EventArgs e)
        {

        }

        private void ComboBox_Assigned_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing an assigned site disables every control on all tab pages, including the
            // group boxes and their contents, and shows that site's settings read-only.
            bool isAssigned = (this.comboBox_Assigned.SelectedIndex != 0);
            foreach (TabPage tabPage in tabControl.TabPages)
            {
                foreach (Control control in tabPage.Controls) control.Enabled = !isAssigned;
            }
            // Re-enables the assignment selector itself so the choice can be undone.
            this.label_Assigned.Enabled = this.comboBox_Assigned.Enabled = true; 
            this.button_OK.Enabled = ((!isAssigned) && ((this.textBox_Url.Text != "") || ((this.comboBox_Ports.SelectedIndex > 0))));
            if (isAssigned)
            { 
                // Sites are matched by Bezeichnung, and the first match wins.
                foreach (Class_Standort standort in this.standort.Projekt.Nodes)
                {
                    if (standort.Bezeichnung == this.comboBox_Assigned.SelectedItem.ToString())
                    { 
                        SetScreen(standort); 
                        return; 
                    }
                }
            }
            else
            {
                // Returning to "no assignment" reloads this site's own values. An "<assigned>" URL
                // is replaced with "-" so it is not kept as a typed URL.
                SetScreen(this.standort);
                if (textBox_Url.Text.StartsWith("<assigned>"))
                    textBox_Url.Text = "-";
            }
        }
        private void DateTimePicker_AutoConfig_ValueChanged(object sender, EventArgs e)
        {
            // Enforces at least 360 minutes. Example: Day 0 and Hour 4 give 240, so Hour is set to
            // 6. That assignment raises this handler again, now with 360, which changes nothing.
            if (this.dateTimePicker_AutoConfig_Day.Value * 24 * 60 + this.dateTimePicker_AutoConfig_Hour.Value * 60 < 360)
            {
                this.dateTimePicker_AutoConfig_Hour.Value = 6;
            }
        }

        private void MaskedtextBox_Seriennummer_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {
            System.Windows.Forms.MaskedTextBox maskedTextBox = (System.Windows.Forms.MaskedTextBox)sender;
            // Picks the tooltip by rejection cause, in this order: mask already full, input past
            // the end, a SideEffect hint, otherwise an invalid type character. Each tooltip is
            // shown for 5000 ms.
            if (maskedTextBox.MaskFull)
            {
                toolTip_modulID.ToolTipTitle = language.Class_NewModulDialog_Titel_Zeichen;
                toolTip_modulID.Show(language.Class_NewModulDialog_Zeichen, maskedTextBox, maskedTextBox.Location.X, maskedTextBox.Location.Y, 5000);
            }
            else
                if (e.Position == maskedTextBox.Mask.Length)
                {
                    toolTip_modulID.ToolTipTitle = language.Class_NewModulDialog_Titel_Ende;
                    toolTip_modulID.Show(language.Class_NewModulDialog_Zeichen, maskedTextBox, maskedTextBox.Location.X, maskedTextBox.Location.Y, 5000);
                }
                else
                    if (e.RejectionHint == System.ComponentModel.MaskedTextResultHint.SideEffect)
                    {
                        string MaxID = language.Class_NewModulDialog_MaxID;
                        // When a first character is present, it replaces the "<Modultyp>"
                        // placeholder in the message.
                        if (maskedtextBox_Seriennummer.Text[0] != ' ') MaxID = MaxID.Replace("<Modultyp>", maskedtextBox_Seriennummer.Text.Substring(0, 1));
                        toolTip_modulID.ToolTipTitle = language.Class_NewModulDialog_Title_MaxID;
                        toolTip_modulID.Show(MaxID, maskedTextBox, maskedTextBox.Location.X, maskedTextBox.Location.Y, 5000);
                    }
                    else
                    {
                        toolTip_modulID.ToolTipTitle = language.Class_NewModulDialog_Titel_Typ;
                        toolTip_modulID.Show(language.Class_NewModulDialog_Typ, maskedTextBox, maskedTextBox.Location.X, maskedTextBox.Location.Y, 5000);
                    }
        }

        private void MaskedtextBox_Seriennummer_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key press hides a tooltip left by a rejected input.
            toolTip_modulID.Hide((System.Windows.Forms.MaskedTextBox)sender);
        }

        private void MaskedtextBox_Seriennummer_TextChanged(object sender, EventArgs e)
        {
            if (this.reject_maskedtextBox_Seriennummer_TextChanged_event)
            {
                this.reject_maskedtextBox_Seriennummer_TextChanged_event = false;
            }
            else
            {
                this.CheckOK();
                // The top four bits of the parsed number must equal 8. If they do not, the first
                // character is forced to "8". That assignment raises this handler again, which
                // reruns CheckOK with the corrected text.
                if ((Class_Modul.StringToSeriennummer(Form_NewModul.FormatSeriennummer(this.maskedtextBox_Seriennummer.Text)) >> 28) != 8)
                {
                    this.maskedtextBox_Seriennummer.Text = "8" + this.maskedtextBox_Seriennummer.Text.Substring(1);
                }
            }
        }
        /// <summary>
        /// Updates the validity label: it shows the formatted number when the top four bits are 8,
        /// otherwise the "not valid" text. An exception during formatting also gives "not valid".
        /// </summary>
        private void CheckOK()
        {
            uint Seriennummer = Class_Modul.StringToSeriennummer(Form_NewModul.FormatSeriennummer(this.maskedtextBox_Seriennummer.Text));
            if ((Seriennummer >> 28) != 8)
                this.label_validID.Text = language.Form_NewModul_IDnotValid;
            else
                try
                {
                    this.label_validID.Text = Class_Modul.SeriennummerToString(Seriennummer);
                }
                catch
                {
                    this.label_validID.Text = language.Form_NewModul_IDnotValid; 
                }
        }
    } // class
} // namespace
