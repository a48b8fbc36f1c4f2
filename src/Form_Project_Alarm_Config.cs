/*
 * Shows and edits a project's alarm settings: the mail recipient, the SMTP account, and two weekly
 * schedules (one for mail and one for when alarms are active). InitializeScreen copies the values
 * from Projekt into the controls, and Button_Übernehmen_Click copies them back and saves them.
 * Each schedule control is matched to its plan entry by the part of its Name that follows a fixed
 * prefix. Cancel writes nothing back, so Projekt stays unchanged.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    /// <summary>Confugure Alarm of the Project
    /// </summary>
    public partial class Form_Project_Alarm_Config : Form {

        /// <summary>
        /// The project whose Alarm_Mailing and AlarmActivePlan the form reads and writes.
        /// </summary>
        private readonly Class_Projekt Projekt;

        /// <summary>
        /// Set once the password box has been empty, either on load or by the user; after that,
        /// typed characters are shown briefly.
        /// </summary>
        private bool passwordCleared;

        /// <summary>Confugure Alarm of the Project
        /// </summary>
        /// <param name="Projekt">Project</param>
        public Form_Project_Alarm_Config(Class_Projekt Projekt) {
            InitializeComponent();
            this.Projekt = Projekt;
            // Must run after InitializeComponent, because it fills controls that
            // InitializeComponent creates.
            InitializeScreen();
        }

        private void InitializeScreen() {
            textBox_Empfänger_Emailadresse.Text = Projekt.Alarm_Mailing.Empfängeradresse;
            new ToolTip().SetToolTip(textBox_Empfänger_Emailadresse, language.Form_Project_Empfaengerliste);
            checkBox_SendMailActive.Checked = Projekt.Alarm_Mailing.active;

            textBox_SMTP_Server.Text = Projekt.Alarm_Mailing.SMTP_Server;
            textBox_Port.Text = Projekt.Alarm_Mailing.SMTP_Port.ToString();
            textBox_SMTP_EmailAddress.Text = Projekt.Alarm_Mailing.SMTP_Emailadresse;
            textBox_SMTP_Benutzername.Text = Projekt.Alarm_Mailing.SMTP_Benutzer;
            textBox_SMTP_Password.Text = Projekt.Alarm_Mailing.SMTP_Passwort;
            // Set after the Text assignment, so the TextChanged that this assignment raises still
            // sees the field as false and keeps a stored password masked.
            this.passwordCleared = textBox_SMTP_Password.Text == "";
            checkBox_SSL.Checked = Projekt.Alarm_Mailing.SMTP_Ssl;

            foreach (Control con in groupBox_MailZeitplan.Controls) {
                // The exact type check skips the labels in the group box.
                if (con.GetType() == typeof(DateTimePicker)) {
                    DateTimePicker dtp = (DateTimePicker)con;
                    // The plan key is the name minus the prefix, so "dateTimePicker_MontagVon"
                    // gives "MontagVon". A picker needs a full date, so the stored time is added
                    // to a fixed day; 07:30 becomes 2000-01-01 07:30.
                    dtp.Value = new DateTime(2000, 1, 1).Add(Projekt.Alarm_Mailing.GetPlan(dtp.Name.Substring("dateTimePicker_".Length)));

                }
                if (con.GetType() == typeof(CheckBox)) {
                    CheckBox chk = (CheckBox)con;
                    chk.Checked = Projekt.Alarm_Mailing.GetMask(chk.Name.Substring("checkBox_".Length));
                }
            }
            foreach (Control con in groupBox_AktivZeitplan.Controls) { 
                if (con.GetType() == typeof(DateTimePicker)) {
                    DateTimePicker dtp = (DateTimePicker)con;
                    // Same scheme with the longer "_AP_" prefix, so "dateTimePicker_AP_MontagVon"
                    // also gives "MontagVon", but in AlarmActivePlan.
                    dtp.Value = new DateTime(2000, 1, 1).Add(Projekt.AlarmActivePlan.GetPlan(dtp.Name.Substring("dateTimePicker_AP_".Length)));

                }
                if (con.GetType() == typeof(CheckBox)) {
                    CheckBox chk = (CheckBox)con;
                    chk.Checked = Projekt.AlarmActivePlan.GetMask(chk.Name.Substring("checkBox_AP_".Length));
                }
            }
        }

        private void Button_Übernehmen_Click(object sender, EventArgs e) {
            Projekt.Alarm_Mailing.Empfängeradresse = textBox_Empfänger_Emailadresse.Text;
            Projekt.Alarm_Mailing.active = checkBox_SendMailActive.Checked;
            Projekt.Alarm_Mailing.SMTP_Server = textBox_SMTP_Server.Text;
            Projekt.Alarm_Mailing.SMTP_Emailadresse = textBox_SMTP_EmailAddress.Text;
            Projekt.Alarm_Mailing.SMTP_Benutzer = textBox_SMTP_Benutzername.Text;
            Projekt.Alarm_Mailing.SMTP_Passwort = textBox_SMTP_Password.Text;
            // If the port does not parse, the stored port is kept; Checkvalid normally disables
            // this button in that case.
            if (int.TryParse(textBox_Port.Text, out int port)) {
                Projekt.Alarm_Mailing.SMTP_Port = port;
            }
            Projekt.Alarm_Mailing.SMTP_Ssl = checkBox_SSL.Checked;
            foreach (Control con in groupBox_MailZeitplan.Controls) {
                if (con.GetType() == typeof(DateTimePicker)) {
                    DateTimePicker dtp = (DateTimePicker)con;
                    // TimeOfDay drops the fixed date that was added on load, leaving only the
                    // time.
                    Projekt.Alarm_Mailing.SetPlan(dtp.Name.Substring("dateTimePicker_".Length), dtp.Value.TimeOfDay.Duration());
                }
                if (con.GetType() == typeof(CheckBox)) {
                    CheckBox chk = (CheckBox)con;
                    Projekt.Alarm_Mailing.SetMask(chk.Name.Substring("checkBox_".Length), chk.Checked);
                }
            }
            foreach (Control con in groupBox_AktivZeitplan.Controls) {
                if (con.GetType() == typeof(DateTimePicker)) {
                    DateTimePicker dtp = (DateTimePicker)con;
                    Projekt.AlarmActivePlan.SetPlan(dtp.Name.Substring("dateTimePicker_AP_".Length), dtp.Value.TimeOfDay.Duration());
                }
                if (con.GetType() == typeof(CheckBox)) {
                    CheckBox chk = (CheckBox)con;
                    Projekt.AlarmActivePlan.SetMask(chk.Name.Substring("checkBox_AP_".Length), chk.Checked);
                }
            }

            // Both saves run only after every field and plan entry has been assigned.
            Projekt.Alarm_Mailing.Save();
            Projekt.SaveAlarmActivePlan();
        }

        /// <summary>
        /// The button's DialogResult closes the form, and no control values are copied back.
        /// </summary>
        private void Button_Cancel_Click(object sender, EventArgs e) {
        }

        private void TextBox_Port_TextChanged(object sender, EventArgs e) {
            Checkvalid();
        }

        private void Checkvalid() {
            // Any text that int.TryParse rejects, including empty text, disables the apply button.
            button_Übernehmen.Enabled = int.TryParse(textBox_Port.Text, out int port);
        }

        private void TextBox_SMTP_Password_TextChanged(object sender, EventArgs e) {
            if (textBox_SMTP_Password.Text == "") {
                passwordCleared = true;
            }
            // Setting PasswordChar to (char)0 shows the text. Stopping and then starting the timer
            // restarts its countdown, so masking returns one interval after the last keystroke.
            if (passwordCleared) {
                timer_HidePassword.Stop();
                textBox_SMTP_Password.PasswordChar = (char)0;
                timer_HidePassword.Start();
            }
        }

        private void Timer_HidePassword_Tick(object sender, EventArgs e) {
            this.timer_HidePassword.Stop();
            // Masks the password again when the timer elapses.
            textBox_SMTP_Password.PasswordChar = '*';
        }

        private void Button_GenerateAlarms_Click(object sender, EventArgs e) {

        }
    }
}
