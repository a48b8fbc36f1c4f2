/*
 * Edits one site's receiver configuration: machine type, FTP and SQL access, mail and SMS
 * notifications, warning thresholds, and how the receiver is reached (serial Modbus or IPv4). The
 * constructor fills the combo boxes and loads the site through SetReceiverScreen; the assignment
 * combo's change handler then fills the other tabs through SetScreen. SaveScreen writes the
 * controls back when one of the three save or transfer buttons is clicked. A site can instead be
 * linked to another DELTA site; most controls are then disabled, the parent's values are shown,
 * and only the link and the receiver section are stored. CheckValidate colors invalid inputs red
 * and enables the buttons from those colors, using the shared fields mFather and the Modbus
 * backups.
 */
using IMailPlusLibrary;
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Seldarel.AlnoNex {
	public partial class Form_LvrKonfigurieren : Form
	{
		/// <summary>
		/// Site being edited; SaveScreen writes into it, and CheckValidate compares the other sites
		/// of its project with it.
		/// </summary>
		private Class_Standort mStandort;
		// Site chosen in comboBox_Assigned, whose receiver this site shares; null when not assigned.
		private Class_Standort mFather;
		// The Modbus address starts at the control's minimum, so a restore before loading stays valid.
		private int backupModbusAddress = 1, backupModbusBaudrate, backupModbusParity;
		/// <summary>
		/// Set when a password box was loaded empty or was emptied later; only then does typing
		/// show the password in clear text for a moment.
		/// </summary>
		private bool SMTP_PasswordCleared, FtpUploadPasswordCleared;
		/// <summary>
		/// Last valid IPv4 address typed for the LTE gateway, kept so that switching from the mail
		/// gateway back to LTE refills the box.
		/// </summary>
		private string SMS_Gateway_IP = "";
		/// <summary>
		/// Designer text of the SMS label, put back whenever the mail gateway is chosen again.
		/// </summary>
		private string label__SMS_Email_Text;
		// Domain of the mail-to-SMS gateway: each number is sent to <number>@SMS_Mail_Gateway.
		private const string SMS_Mail_Gateway = "localhost";

		/// <summary>
		/// Serial number from the masked box: FormatSeriennummer normalizes the mask text and
		/// StringToSeriennummer parses it; used when saving and when comparing with the parent
		/// site.
		/// </summary>
		private uint TTRSeriennummer
		{
			get { return Class_Modul.StringToSeriennummer(Form_NewModul.FormatSeriennummer(maskedTextBox_TTRSeriennummer.Text)); }
		}

		public Form_LvrKonfigurieren(Class_Standort standort)
		{
			mStandort = standort;
			InitializeComponent();
			// Captured before any handler relabels the field for the LTE gateway.
			label__SMS_Email_Text = label__SMS_Email.Text;
			// Each enum value is added as the item itself, so SetScreen can select by enum value
			// and SaveScreen can cast the selected item back.
			foreach (Class_LVR.MaschinenTypen typ in (Class_LVR.MaschinenTypen[])Enum.GetValues(typeof(Class_LVR.MaschinenTypen)))
			{
				comboBox_Typ.Items.Add(typ);
			}
			// Offered as parent are the other DELTA sites of the project that have a receiver address of their own.
			foreach (Class_Standort Standort in standort.Projekt.Nodes)
			{
				// The site itself, non-DELTA receivers, sites without an address and sites that
				// are themselves linked are left out, so the list offers no link to a link.
				if (Standort != standort && Standort.ReceiverTyp == Class_Standort.ReceiverType.DELTA && Standort.Receiver.DeltaUrl != "" && !Standort.Receiver.DeltaUrl.StartsWith("<assigned>"))
					comboBox_Assigned.Items.Add(Standort.Bezeichnung);
			}
			// Receiver section is loaded from this site before the assignment combo is set.
			SetReceiverScreen(standort);
			// Index 0 is the designer's entry for "not assigned"; selecting it fills the screen from this site.
			comboBox_Assigned.SelectedIndex = 0;
			// A stored link is resolved to its parent; if that parent is not in the list, index 0
			// stays selected and this site's own values are shown.
			if (standort.Receiver.DeltaUrl.StartsWith("<assigned>"))
			{
				Class_Standort father = standort.Projekt.GetStandort(standort.Receiver.DeltaUrl);
				if (father != null && comboBox_Assigned.Items.Contains(father.Bezeichnung)) comboBox_Assigned.SelectedItem = father.Bezeichnung;
			}
		}

		// Transfer keeping the data on the receiver (DialogResult.Yes).
		private void Button_Übernehmen_Click(object sender, EventArgs e)
		{
			SaveScreen();
		}

		// Transfer deleting the data on the receiver (DialogResult.OK).
		private void Button_Uebertrage_löschend_Click(object sender, EventArgs e)
		{
			SaveScreen();
		}

		// Save only, no transfer (DialogResult.No).
		private void Button_speichern_Click(object sender, EventArgs e)
		{
			SaveScreen();
		}

		// The button's DialogResult (Cancel) closes the dialog; nothing is stored.
		private void Button_abbrechen_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Writes the screen back to the site, the inverse of SetScreen and SetReceiverScreen; the
		/// caller (Class_Standort.DoLvrConfiguration) saves the site unless the result is Cancel. An
		/// assigned site keeps only the link to its parent and its own receiver settings.
		/// </summary>
		private void SaveScreen()
		{
			Class_Standort standort = mStandort;
			Class_Receiver Receiver = standort.Receiver;
			// Index 0 means not assigned; any other index names the parent site.
			if (comboBox_Assigned.SelectedIndex != 0)
			{
				// Stores the value Projekt.AssignedTo returns for the parent's name; the site's
				// own FTP, mail and warning settings are left untouched.
				Receiver.DeltaUrl = standort.Projekt.AssignedTo(comboBox_Assigned.SelectedItem.ToString());
			}
			else
			{
				// Unboxes the enum item added in the constructor.
				standort.LVRMaschinenTyp = (Class_LVR.MaschinenTypen)comboBox_Typ.SelectedItem;
				Receiver.DeltaUrl = textBox_IP.Text;
				// ushort.Parse throws on bad text; CheckValidate keeps the unassigned save buttons
				// disabled unless both port boxes parse as ushort.
				standort.FtpPort = ushort.Parse(textBox_ftp_port.Text);
				standort.FtpUser = textBox_user.Text;
				standort.FtpPassword = textBox_password.Text;
				standort.LVRsqlConfigPort = ushort.Parse(textBox_Port.Text);
				standort.TTRLogzyklus = (ushort)numericUpDown_Logzyklus.Value;

				// Send times end up as ';'-joined UTC times of day such as "06:00:00;16:00:00";
				// SetScreen maps each back to the checkbox of its local hour.
				EmailAccounts smtpAccount = standort.EmailAccount;
				smtpAccount.SMTP_Server = textBox_SMTP_Server.Text;
				smtpAccount.SMTP_User = textBox_SMTP_Benutzername.Text;
				smtpAccount.SMTP_Password = textBox_SMTP_Password.Text;
				smtpAccount.SMTP_SSL = checkBox_SendMailSSL.Checked;
				// Each checked local hour (the box's Tag) is stored as a UTC time of day.
				smtpAccount.SendTime = string.Join(";", groupBox_Sendezeiten.Controls.OfType<CheckBox>().Where(c => c.Checked)
					.Select(c => Global.UtcDateInDaylightSavingTime.ToLocalTime().Date.AddHours(int.Parse((string)c.Tag)).ToUniversalTime().TimeOfDay.ToString()));

				Receiver.EmailUpload.Aktiv = checkBox_EmailUpload.Checked;
				Receiver.FtpUpload.Aktiv = checkBox_FtpUpload.Checked;
				Receiver.FtpUpload.Adresse = textBox_FtpUploadUrl.Text;
				Receiver.FtpUpload.User = textBox_FtpUploadUser.Text;
				Receiver.FtpUpload.Passwort = textBox_FtpUploadPassword.Text;

				Receiver.LogItWarnmeldungen = checkBox_LogIt_Warning.Checked;
				Receiver.LogItAlarmmeldungen = checkBox_LogIt_Alarm.Checked;
				Receiver.LogItEmailAdresse = textBox_LogIt_Email.Text;
				Receiver.ExternWarnmeldungen = checkBox_Extern_Warning.Checked;
				Receiver.ExternAlarmmeldungen = checkBox_Extern_Alarm.Checked;
				Receiver.ExternEmailAdresseWarnung = textBox_Extern_Warning_Email.Text;
				Receiver.ExternEmailAdresseAlarm = textBox_Extern_Alarm_Email.Text;
				Receiver.SmsWarnmeldungen = checkBox_SMS_Warning.Checked;
				Receiver.SmsAlarmmeldungen = checkBox_SMS_Alarm.Checked;
				Receiver.SmsTelefonnummerWarnung = textBox_SMS_Numer_Warning.Text;
				Receiver.SmsTelefonnummerAlarm = textBox_SMS_Numer_Alarm.Text;
				Receiver.AbsenderWarnung = textBox_AbsenderWarnung.Text;
				Receiver.AbsenderAlarm = textBox_AbsenderAlarm.Text;

				// Thresholds and delays are copied as decimals; each NumericUpDown keeps its value
				// within its own minimum and maximum.
				Receiver.GlobalWarnings.Active = checkBox_SysWarn.Checked;
				Receiver.GlobalWarnings.Repeater.Grenzwert.Signalstaerke = numericUpDown_RepSignal.Value;
				Receiver.GlobalWarnings.Repeater.Grenzwert.Fehlerstatus = numericUpDown_RepFehler.Value;
				Receiver.GlobalWarnings.Repeater.Grenzwert.DirektEmpfangeneModule = numericUpDown_RepModule.Value;
				Receiver.GlobalWarnings.Repeater.Verzoegerung.Signalstaerke = numericUpDown_RepVerzSignal.Value;
				Receiver.GlobalWarnings.Repeater.Verzoegerung.Fehlerstatus = numericUpDown_RepVerzFehler.Value;
				Receiver.GlobalWarnings.Repeater.Verzoegerung.DirektEmpfangeneModule = numericUpDown_RepVerzModule.Value;
				Receiver.GlobalWarnings.Module.Grenzwert.Signalstaerke = numericUpDown_ModulGrenzSignalstaerke.Value;
				Receiver.GlobalWarnings.Module.Grenzwert.Uebertragungsqualitaet = numericUpDown_ModulGrenzUebertragungsqualitaet.Value;
				Receiver.GlobalWarnings.Module.Grenzwert.Batteriezustand = numericUpDown_ModulGrenzBatteriezustand.Value;
				Receiver.GlobalWarnings.Module.Verzoegerung.Signalstaerke = numericUpDown_ModulVerzSignalstaerke.Value;
				Receiver.GlobalWarnings.Module.Verzoegerung.Uebertragungsqualitaet = numericUpDown_ModulVerzUebertragungsqualitaet.Value;
				Receiver.GlobalWarnings.Module.Verzoegerung.Batteriezustand = numericUpDown_ModulVerzBatteriezustand.Value;
			}

			// Receiver part (inverse of SetReceiverScreen).
			Receiver.Seriennummer = TTRSeriennummer;
			// Stored as the combo index, so the item order must match Class_Receiver.TTR_Types.
			Receiver.DeltaTTR_Type = (Class_Receiver.TTR_Types)comboBox_TTR_Typ.SelectedIndex;
			standort.LVR_TTRComPort = comboBox_comPort.SelectedIndex == 2 ? BitConverter.ToUInt32(System.Net.IPAddress.Parse(textBox_EmpfaengerIP.Text).GetAddressBytes(), 0) : (uint)(2 - comboBox_comPort.SelectedIndex);
			// The items are baud-rate strings; the selected one is parsed back to a number.
			standort.ModbusBaudrate = int.Parse(comboBox_ModbusBadrate.SelectedItem.ToString());
			// The parity index equals the Parity value (None 0, Odd 1, Even 2, Mark 3, Space 4),
			// as in SetReceiverScreen.
			standort.ModbusParity = (System.IO.Ports.Parity)comboBox_ModbusParity.SelectedIndex;
			standort.ModbusAdresse = (byte)numericUpDown_ModbusAddress.Value;
			// Mode (Tag of the checked radio button) in the low four bits, time of day in minutes above.
			ushort Abfragetyp = 0;
			// Abfragetyp stays 0 if no button is checked or the Tag is not a number.
			foreach (RadioButton r in groupBox_TTRLogdatenAuslesen.Controls.OfType<RadioButton>()) if (r.Checked) ushort.TryParse((string)r.Tag, out Abfragetyp);
			// Example: 02:30 with mode 3 gives (150 << 4) + 3 = 2403; the latest time, 23:59,
			// gives 1439 << 4 = 23024, which still fits a ushort.
			standort.TTRLogdatenabfrage = (ushort)(((ushort)dateTimePicker_Logdatenabfrage.Value.TimeOfDay.TotalMinutes << 4) + Abfragetyp);
			standort.TTRWiederbeschaffungsintervall = (ushort)numericUpDown_Wiederbeschaffungsintervall.Value;
			// LTE stores the typed address after an "LTE:\\" prefix; the mail gateway stores only
			// the fixed domain.
			Receiver.SmsAdresse = radioButton_LteGateway.Checked ? "LTE:\\\\" + textBox_SMS_Adresse.Text : SMS_Mail_Gateway;
		}

		/// <summary>
		/// Loads the connection part of a site; used for this site at start and for the parent once
		/// the serial number or receiver IP matches the parent's.
		/// </summary>
		private void SetReceiverScreen(Class_Standort standort)
		{
			// Only serial numbers whose dotted form begins with "8." are shown; any other leaves
			// the mask empty, which CheckValidate marks red.
			if (Class_Modul.SeriennummerToPointedString(standort.TTRSeriennummer).StartsWith("8.")) { maskedTextBox_TTRSeriennummer.Text = Class_Modul.SeriennummerToString(standort.TTRSeriennummer, false); } else { maskedTextBox_TTRSeriennummer.Text = ""; }
			comboBox_TTR_Typ.SelectedIndex = (int)standort.Receiver.DeltaTTR_Type;
			// Inverse of SaveScreen's encoding. Example: with the default machine type, stored 2
			// selects index 0 and stored 1 index 1; with any other type every value below 100
			// selects 1; 100 or more is shown as an IPv4 address.
			comboBox_comPort.SelectedIndex = standort.LVR_TTRComPort < 100 ? (standort.LVRMaschinenTyp == default(Class_LVR.MaschinenTypen)) ? 2 - (int)standort.LVR_TTRComPort : 1 : 2; if (comboBox_comPort.SelectedIndex == 2) textBox_EmpfaengerIP.Text = new System.Net.IPAddress(BitConverter.GetBytes(standort.LVR_TTRComPort)).ToString();
			// Index 2 is the fallback when the stored rate is not one of the listed strings.
			comboBox_ModbusBadrate.SelectedIndex = 2;
			if (comboBox_ModbusBadrate.Items.Contains(standort.ModbusBaudrate.ToString())) comboBox_ModbusBadrate.SelectedIndex = comboBox_ModbusBadrate.Items.IndexOf(standort.ModbusBaudrate.ToString());
			// The backups are what index 1 of the connection combo restores after index 0
			// overwrote the Modbus fields.
			backupModbusBaudrate = comboBox_ModbusBadrate.SelectedIndex;
			comboBox_ModbusParity.SelectedIndex = (int)standort.ModbusParity; backupModbusParity = (int)standort.ModbusParity;
			// Setting a NumericUpDown value outside its range throws, so the stored address must
			// fit the control's limits.
			numericUpDown_ModbusAddress.Value = backupModbusAddress = standort.ModbusAdresse;
			SetReceiverEnabledStates();

			// The low four bits pick the query mode; values 5 to 15 leave the radio buttons
			// unchanged.
			switch (standort.TTRLogdatenabfrage & 0x0F)
			{
				case 0: { radioButton_Logdatenabfrage_Off.Checked = true; break; }
				case 1: { radioButton_Logdatenabfrage_01.Checked = true; break; }
				case 2: { radioButton_Logdatenabfrage_Funkstille.Checked = true; break; }
				case 3: { radioButton_Logdatenabfrage_NachMitternacht.Checked = true; break; }
				case 4: { radioButton_Logdatenabfrage_DE1.Checked = true; break; }
			}
			// Minutes since midnight, clamped to 60..1439, so anything before 01:00, including a
			// stored 0, shows as 01:00; SaveScreen reads back only the time of day.
			int DTime = standort.TTRLogdatenabfrage >> 4;
			if (DTime < 60) { DTime = 60; }
			if (DTime > 1439) { DTime = 1439; }
			dateTimePicker_Logdatenabfrage.Value = new DateTime(2000, 1, 1, DTime / 60, DTime % 60, 0);
			numericUpDown_Wiederbeschaffungsintervall.Value = standort.TTRWiederbeschaffungsintervall;
			if (standort.Receiver.SmsAdresse.StartsWith("LTE:\\\\"))
			{
				radioButton_LteGateway.Checked = true;
				// "LTE:\\" is six characters, so Substring(6) leaves just the address.
				textBox_SMS_Adresse.Text = standort.Receiver.SmsAdresse.Substring(6);
			}
			else
			{
				radioButton_MailGateway.Checked = true;
				textBox_SMS_Adresse.Text = SMS_Mail_Gateway;
			}
		}

		/// <summary>
		/// Fills the remaining tabs from a site: this site when unassigned, the parent when
		/// assigned, so an assigned site shows its parent's settings.
		/// </summary>
		private void SetScreen(Class_Standort standort)
		{
			int Port = standort.LVRsqlConfigPort;
			// A config port above 2 changes the machine type on the site object itself to
			// Delta2000, before the combo is set from it.
			if (Port > 2) { standort.LVRMaschinenTyp = Class_LVR.MaschinenTypen.Delta2000; }

			comboBox_Typ.SelectedItem = standort.LVRMaschinenTyp;
			// A link string is never shown as an address; the box keeps its previous text instead.
			if (!standort.Receiver.DeltaUrl.StartsWith("<assigned>")) textBox_IP.Text = standort.Receiver.DeltaUrl;
			textBox_ftp_port.Text = standort.FtpPort.ToString();
			textBox_user.Text = standort.FtpUser;
			textBox_password.Text = standort.FtpPassword;
			textBox_Port.Text = Port.ToString();
			numericUpDown_Logzyklus.Value = standort.TTRLogzyklus;
			SetReceiverEnabledStates();

			EmailAccounts smtpAccount = standort.EmailAccount;
			Class_Receiver Receiver = standort.Receiver;

			textBox_SMTP_Server.Text = smtpAccount.SMTP_Server;
			textBox_SMTP_Benutzername.Text = smtpAccount.SMTP_User;
			textBox_SMTP_Password.Text = smtpAccount.SMTP_Password;
			// A password loaded empty counts as cleared, so new typing is briefly shown in clear
			// text.
			SMTP_PasswordCleared = textBox_SMTP_Password.Text == "";
            checkBox_SendMailSSL.Checked = smtpAccount.SMTP_SSL;

			// Entries that don't parse as a TimeSpan, or whose local hour names no checkbox, are
			// skipped; boxes are only checked here, never unchecked.
			if (smtpAccount.SendTime != null)
			{
				string[] list = smtpAccount.SendTime.Split(new char[] { ';' });
				foreach (string s in list)
				{
					if (TimeSpan.TryParse(s, out TimeSpan Zeit))
					{
						// The hour gets two digits to match names such as checkBox_Sendezeit07.
						Control control = groupBox_Sendezeiten.Controls[("checkBox_Sendezeit" + (Global.UtcDateInDaylightSavingTime + Zeit).ToLocalTime().Hour.ToString("00"))];
						if (control != null) ((CheckBox)control).Checked = true;
					}
				}
			}

			checkBox_EmailUpload.Checked = Receiver.EmailUpload.Aktiv;
			// Mirrors the LogIt address; CheckValidate keeps copying it.
			textBox_EmailAdr.Text = Receiver.LogItEmailAdresse;
            checkBox_FtpUpload.Checked = Receiver.FtpUpload.Aktiv;
            textBox_FtpUploadUrl.Text = Receiver.FtpUpload.Adresse;
            textBox_FtpUploadUser.Text = Receiver.FtpUpload.User;
            textBox_FtpUploadPassword.Text = Receiver.FtpUpload.Passwort;
            FtpUploadPasswordCleared = textBox_FtpUploadPassword.Text == "";

			checkBox_LogIt_Warning.Checked = Receiver.LogItWarnmeldungen;
			checkBox_LogIt_Alarm.Checked = Receiver.LogItAlarmmeldungen;
			textBox_LogIt_Email.Text = Receiver.LogItEmailAdresse;

			checkBox_Extern_Warning.Checked = Receiver.ExternWarnmeldungen;
			checkBox_Extern_Alarm.Checked = Receiver.ExternAlarmmeldungen;
			textBox_Extern_Warning_Email.Text = Receiver.ExternEmailAdresseWarnung;
			textBox_Extern_Alarm_Email.Text = Receiver.ExternEmailAdresseAlarm;

			checkBox_SMS_Warning.Checked = Receiver.SmsWarnmeldungen;
			checkBox_SMS_Alarm.Checked = Receiver.SmsAlarmmeldungen;
			textBox_SMS_Numer_Warning.Text = Receiver.SmsTelefonnummerWarnung;
			textBox_SMS_Numer_Alarm.Text = Receiver.SmsTelefonnummerAlarm;

			textBox_AbsenderWarnung.Text = Receiver.AbsenderWarnung;
			textBox_AbsenderAlarm.Text = Receiver.AbsenderAlarm;

			checkBox_SysWarn.Checked = Receiver.GlobalWarnings.Active;
			numericUpDown_RepSignal.Value = Receiver.GlobalWarnings.Repeater.Grenzwert.Signalstaerke;
			numericUpDown_RepFehler.Value = Receiver.GlobalWarnings.Repeater.Grenzwert.Fehlerstatus;
			numericUpDown_RepModule.Value = Receiver.GlobalWarnings.Repeater.Grenzwert.DirektEmpfangeneModule;
			numericUpDown_RepVerzSignal.Value = Receiver.GlobalWarnings.Repeater.Verzoegerung.Signalstaerke;
			numericUpDown_RepVerzFehler.Value = Receiver.GlobalWarnings.Repeater.Verzoegerung.Fehlerstatus;
			numericUpDown_RepVerzModule.Value = Receiver.GlobalWarnings.Repeater.Verzoegerung.DirektEmpfangeneModule;

			numericUpDown_ModulGrenzSignalstaerke.Value = Receiver.GlobalWarnings.Module.Grenzwert.Signalstaerke;
			numericUpDown_ModulGrenzUebertragungsqualitaet.Value = Receiver.GlobalWarnings.Module.Grenzwert.Uebertragungsqualitaet;
			numericUpDown_ModulGrenzBatteriezustand.Value = Receiver.GlobalWarnings.Module.Grenzwert.Batteriezustand;
			numericUpDown_ModulVerzSignalstaerke.Value = Receiver.GlobalWarnings.Module.Verzoegerung.Signalstaerke;
			numericUpDown_ModulVerzUebertragungsqualitaet.Value = Receiver.GlobalWarnings.Module.Verzoegerung.Uebertragungsqualitaet;
			numericUpDown_ModulVerzBatteriezustand.Value = Receiver.GlobalWarnings.Module.Verzoegerung.Batteriezustand;
		}

		/// <summary>
		/// The background color is the validation result: each box turns red when its feature is on
		/// and its value invalid, and the button states are then derived from those colors.
		/// </summary>
		private void CheckValidate(object sender, EventArgs e)
		{
			textBox_LogIt_Email.BackColor = (checkBox_LogIt_Warning.Checked || checkBox_LogIt_Alarm.Checked) && !Global.IsValidEmail(textBox_LogIt_Email.Text) ? Color.Red : SystemColors.Window;
			textBox_Extern_Warning_Email.BackColor = checkBox_Extern_Warning.Checked && !Global.IsValidEmailList(textBox_Extern_Warning_Email.Text) ? Color.Red : SystemColors.Window;
			textBox_Extern_Alarm_Email.BackColor = checkBox_Extern_Alarm.Checked && !Global.IsValidEmailList(textBox_Extern_Alarm_Email.Text) ? Color.Red : SystemColors.Window;
			// Checked only when an SMS channel is on and the LTE gateway is chosen; the address
			// must then be IPv4.
			textBox_SMS_Adresse.BackColor = checkBox_SMS_Warning.Checked || checkBox_SMS_Alarm.Checked ? 
                radioButton_MailGateway.Checked ? SystemColors.Window : Global.IsValidIP4(textBox_SMS_Adresse.Text) ? SystemColors.Window : Color.Red
                : SystemColors.Window;
			textBox_SMS_Numer_Warning.BackColor = checkBox_SMS_Warning.Checked && !IsValidNumberList(textBox_SMS_Numer_Warning.Text) ? Color.Red : SystemColors.Window;
			textBox_SMS_Numer_Alarm.BackColor = checkBox_SMS_Alarm.Checked && !IsValidNumberList(textBox_SMS_Numer_Alarm.Text) ? Color.Red : SystemColors.Window;
			// A sender address is needed whenever a warning goes out by mail: LogIt, external, or
			// SMS through the mail gateway.
			textBox_AbsenderWarnung.BackColor = (checkBox_LogIt_Warning.Checked || checkBox_Extern_Warning.Checked || (checkBox_SMS_Warning.Checked && radioButton_MailGateway.Checked)) && !Global.IsValidEmail(textBox_AbsenderWarnung.Text) ? Color.Red : SystemColors.Window;
			textBox_AbsenderAlarm.BackColor = (checkBox_LogIt_Alarm.Checked || checkBox_Extern_Alarm.Checked || (checkBox_SMS_Alarm.Checked && radioButton_MailGateway.Checked)) && !Global.IsValidEmail(textBox_AbsenderAlarm.Text) ? Color.Red : SystemColors.Window;
			textBox_EmpfaengerIP.BackColor = comboBox_comPort.SelectedIndex == 2 && !Global.IsValidIP4(textBox_EmpfaengerIP.Text) ? Color.Red : SystemColors.Window;
			// The receiver address must be IPv4 and, for an unassigned site, unused by any other
			// DELTA site of the project; the tooltip then names that site.
			if (Global.IsValidIP4(textBox_IP.Text))
			{
				textBox_IP.BackColor = SystemColors.Window;
				toolTip.SetToolTip(textBox_IP, "");
				if (comboBox_Assigned.SelectedIndex == 0)
				{
					foreach (Class_Standort Standort in mStandort.Projekt.Nodes)
					{
						if (mStandort != Standort && Standort.Receiver.DeltaUrl == textBox_IP.Text && Standort.ReceiverTyp == Class_Standort.ReceiverType.DELTA)
						{
							textBox_IP.BackColor = Color.Red;
							toolTip.SetToolTip(textBox_IP, language.Form_LvrKonfigurieren_URL_Besetzt.Replace("<standort>", Standort.Bezeichnung));
							break;
						}
					}
				}
			}
			else
			{
				textBox_IP.BackColor = Color.Red;
			}
			// Entering the parent's serial number means sharing its receiver, so the parent's
			// receiver values are loaded and locked; another serial unlocks the section and clears
			// an IP copied from the parent.
			if (comboBox_Assigned.SelectedIndex != 0 && !(mFather is null))
			{
				if (TTRSeriennummer == mFather.TTRSeriennummer)
				{
					SetReceiverScreen(mFather);
					SetReceiverEnabledStates(false);
				}
				else
				{
					if (textBox_EmpfaengerIP.Text == new System.Net.IPAddress(BitConverter.GetBytes(mFather.LVR_TTRComPort)).ToString()) textBox_EmpfaengerIP.Text = "";
					SetReceiverEnabledStates(true);
				}
			} else SetReceiverEnabledStates(true);
			// "8.   .   ." is the mask text with no digits entered.
			maskedTextBox_TTRSeriennummer.BackColor = (maskedTextBox_TTRSeriennummer.Text != "8.   .   .") ? SystemColors.Window : Color.Red;

			if (comboBox_Assigned.SelectedIndex == 0)
			{
				// Covers what SaveScreen relies on: both ports parse as ushort, a serial number is
				// entered, and no checked box is red.
				button_Uebertrage_Erhaltend.Enabled = button_Uebertrage_löschend.Enabled = button_speichern.Enabled = ushort.TryParse(textBox_ftp_port.Text, out _)  && ushort.TryParse(textBox_Port.Text, out _) && maskedTextBox_TTRSeriennummer.Text != "8.   .   ." && textBox_LogIt_Email.BackColor == SystemColors.Window && textBox_Extern_Warning_Email.BackColor == SystemColors.Window
					&& textBox_Extern_Alarm_Email.BackColor == SystemColors.Window && textBox_SMS_Numer_Warning.BackColor == SystemColors.Window && textBox_SMS_Numer_Alarm.BackColor == SystemColors.Window && textBox_AbsenderWarnung.BackColor == SystemColors.Window && textBox_AbsenderAlarm.BackColor == SystemColors.Window
					&& textBox_IP.BackColor == SystemColors.Window && textBox_SMS_Adresse.BackColor == SystemColors.Window;
			}
			else
			{
				// An assigned site can only be saved; both transfers are disabled.
				button_Uebertrage_Erhaltend.Enabled = button_Uebertrage_löschend.Enabled = false;
				button_speichern.Enabled = true;
			}
			// An invalid receiver IP blocks all three buttons in both modes, since SaveScreen
			// parses it with IPAddress.Parse.
			if (textBox_EmpfaengerIP.BackColor != SystemColors.Window) { button_speichern.Enabled = button_Uebertrage_löschend.Enabled = button_Uebertrage_Erhaltend.Enabled = false; }
			textBox_EmailAdr.Text = textBox_LogIt_Email.Text;

			SetTextBoxTooltips();
		}

		/// <summary>
		/// Walks the control tree recursively, giving each text box its text as tooltip so long
		/// values can be read on hover; the three password boxes get an empty tooltip so their
		/// content is not shown.
		/// </summary>
		private void SetTextBoxTooltips(Control control = null)
		{
			if (control == null) control = this;
			foreach (Control c in control.Controls)
			{
				if (c is TextBox) toolTip.SetToolTip(c, c == textBox_password || c == textBox_SMTP_Password || c == textBox_FtpUploadPassword ? "" : ((TextBox)c).Text);
				else SetTextBoxTooltips(c);
			}
		}

		/// <summary>
		/// Accepts one number or a list split by ',' or ';'. Each entry must be '+' followed only
		/// by characters Char.IsNumber accepts, which include non-ASCII digits. Example:
		/// "+4930123;+4940456" passes, "030123" fails for the missing '+', "+49 30" fails at the
		/// space; a lone "+" passes and an empty string fails.
		/// </summary>
		private bool IsValidNumberList(string NumberList)
		{
			if (NumberList.Contains(',') || NumberList.Contains(';'))
			{
				foreach (string n in NumberList.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					// A split entry holds no separator, so the recursive call takes the
					// single-number branch.
					if (!IsValidNumberList(n)) return false;
				}
			}
			else
			{
				if (NumberList.Length < 1) { return false; }
				if (!NumberList.StartsWith("+")) { return false; }
				for (int i = 1; i < NumberList.Length; i++)
				{
					if (!Char.IsNumber(NumberList[i])) { return false; }
				}
			}
			return true;
		}

		private void ComboBox_Typ_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Uses the stored site values, not the newly chosen type, with the same mapping as
			// SetReceiverScreen.
			comboBox_comPort.SelectedIndex = mStandort.LVR_TTRComPort < 100 ? mStandort.LVRMaschinenTyp == default(Class_LVR.MaschinenTypen) ? 2 - (int)mStandort.LVR_TTRComPort : 1 : 2;
		}

		private void ComboBox_Assigned_SelectedIndexChanged(object sender, EventArgs e)
		{
			// TTR is true for a linked site.
			bool TTR = comboBox_Assigned.SelectedIndex != 0;
			// Disables the top-level controls of every tab; nested controls follow their
			// container. Only the assignment combo and, for a found parent, the receiver controls
			// are enabled again.
			foreach (TabPage TabPage in tabControl_Config.TabPages)
			{
				foreach (Control control in TabPage.Controls)
				{
					control.Enabled = !TTR;
				}
			}
			comboBox_Assigned.Enabled = label_Assigned.Enabled = true;
			// Cleared first so that no stale parent remains for CheckValidate and the IP handler
			// when none is found.
			mFather = null;
			if (TTR)

			{
				foreach (Class_Standort Unit in mStandort.Projekt.Nodes)
				{
					if (Unit.Bezeichnung == comboBox_Assigned.SelectedItem.ToString())
					{
						label_Empfangsstation.Enabled = maskedTextBox_TTRSeriennummer.Enabled = label_Empfänger.Enabled = comboBox_comPort.Enabled = label_Baudrate_Modbus.Enabled = comboBox_ModbusBadrate.Enabled = label_Parity_Modbus.Enabled = comboBox_ModbusParity.Enabled = label_ModAdr.Enabled = numericUpDown_ModbusAddress.Enabled = label_TTR_Typ.Enabled = comboBox_TTR_Typ.Enabled = true;
						mFather = Unit;
						// Shows the parent's settings; SaveScreen skips these fields for a linked
						// site.
						SetScreen(Unit);
						break;
					}
				}
			}
			else
			{
				SetScreen(mStandort);
			}
			CheckValidate(null, null);
		}
		private void MaskedTextBox_TTRSeriennummer_TextChanged(object sender, EventArgs e)
		{
			CheckValidate(sender, e);
		}

		private void ComboBox_TTR_Typ_SelectedIndexChanged(object sender, EventArgs e)
		{
			// TTR type 0 does not go with an IP connection, so the connection falls back to
			// serial; the connection handler sets type 1 when IP is chosen.
			if (comboBox_TTR_Typ.SelectedIndex == 0 && comboBox_comPort.SelectedIndex == 2) { comboBox_comPort.SelectedIndex = 1; }
		}

		private void ComboBox_comPort_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (comboBox_comPort.SelectedIndex)
			{
				case 0:
					// Index 0 is not offered for Delta2000: it switches to index 1 and returns,
					// skipping the enabled-state and validation calls below.
					if (mStandort.LVRMaschinenTyp.Equals(Class_LVR.MaschinenTypen.Delta2000))
					{
						comboBox_comPort.SelectedIndex = 1;
						return;
					}
					else
					{
						// Index 0 uses fixed Modbus settings (address 1, baud index 3, parity
						// index 2, which casts to Even); the user's values are backed up first for
						// index 1 to restore.
						backupModbusAddress = (int)numericUpDown_ModbusAddress.Value;
						backupModbusBaudrate = comboBox_ModbusBadrate.SelectedIndex;
						backupModbusParity = comboBox_ModbusParity.SelectedIndex;
						numericUpDown_ModbusAddress.Value = 1;
						comboBox_ModbusBadrate.SelectedIndex = 3;
						comboBox_ModbusParity.SelectedIndex = 2;
					}
					break;

				case 1:
					numericUpDown_ModbusAddress.Value = backupModbusAddress;
					comboBox_ModbusBadrate.SelectedIndex = backupModbusBaudrate;
					comboBox_ModbusParity.SelectedIndex = backupModbusParity;
					break;

				case 2:
					// An IP connection requires TTR type 1.
					comboBox_TTR_Typ.SelectedIndex = 1;
					break;
			}
			SetReceiverEnabledStates();
			CheckValidate(sender, e);
		}

		private void SetReceiverEnabledStates()
		{
			// Does nothing while the receiver section is locked, so fields showing a parent's
			// receiver stay disabled.
			if (!label_Empfänger.Enabled) return;
			// Modbus fields only for index 1 and the IP box only for index 2; index 0 leaves both
			// disabled with their fixed values.
			comboBox_ModbusBadrate.Enabled = comboBox_ModbusParity.Enabled = numericUpDown_ModbusAddress.Enabled = comboBox_comPort.SelectedIndex == 1;
			textBox_EmpfaengerIP.Enabled = comboBox_comPort.SelectedIndex == 2;
		}

		private void SetReceiverEnabledStates(bool Enabled)
		{
			// label_Empfänger doubles as the lock flag the parameterless overload checks, so it
			// must be set before that call.
			label_Empfänger.Enabled = comboBox_comPort.Enabled = label_Baudrate_Modbus.Enabled = comboBox_ModbusBadrate.Enabled = label_Parity_Modbus.Enabled = comboBox_ModbusParity.Enabled = label_ModAdr.Enabled = numericUpDown_ModbusAddress.Enabled = label_EmpfaengerIP.Enabled = textBox_EmpfaengerIP.Enabled = Enabled;
			if (Enabled) SetReceiverEnabledStates();
		}

		private void ComboBox_ModbusBadrate_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void ComboBox_ModbusParity_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void NumericUpDown_ModbusAddress_ValueChanged(object sender, EventArgs e)
		{
		}

		private void TextBox_EmpfaengerIP_TextChanged(object sender, EventArgs e)
		{
			// Typing the parent's receiver IP loads the parent's receiver values; the address is
			// rebuilt from LVR_TTRComPort as in SetReceiverScreen.
			if(mFather != null && textBox_EmpfaengerIP.Text == new System.Net.IPAddress(BitConverter.GetBytes(mFather.LVR_TTRComPort)).ToString())
			{
				SetReceiverScreen(mFather);
			}
			CheckValidate(sender, e);
		}

		private void TextBox_SMTP_Password_TextChanged(object sender, EventArgs e)
		{
			// Once the box has been empty, each keystroke shows the text in clear and restarts the
			// timer; a password loaded non-empty stays masked until the box is emptied.
			if (textBox_SMTP_Password.Text == "") { SMTP_PasswordCleared = true; }
			if (SMTP_PasswordCleared)
			{
				timer_HidePassword.Stop();
				textBox_SMTP_Password.PasswordChar = '\0';
				timer_HidePassword.Start();
			}
		}

		private void Timer_HidePassword_Tick(object sender, EventArgs e)
        {
			// Masks both password boxes once the timer fires after the last keystroke, and stops
			// it so it fires only once.
			timer_HidePassword.Stop();
			textBox_SMTP_Password.PasswordChar = '*';
            textBox_FtpUploadPassword.PasswordChar = '*';
        }

        private void TextBox_FtpUploadPassword_TextChanged(object sender, EventArgs e)
        {
            // Same as the SMTP box; both share the timer.
            if (textBox_FtpUploadPassword.Text == "") { FtpUploadPasswordCleared = true; }
            if (FtpUploadPasswordCleared)
            {
                timer_HidePassword.Stop();
                textBox_FtpUploadPassword.PasswordChar = '\0';
                timer_HidePassword.Start();
            }
        }

        private void NumericUpDown_Wiederbeschaffungsintervall_ValueChanged(object sender, EventArgs e)
		{
			// The interval is in hours and shown as days:hours. Example: 50 gives Floor(50/24) = 2
			// and 50 % 24 = 2, shown as "02:02".
			textBox_Wiederbeschaffungsintervall.Text = Math.Floor(numericUpDown_Wiederbeschaffungsintervall.Value / 24).ToString("00") + ":" + (numericUpDown_Wiederbeschaffungsintervall.Value % 24).ToString("00");
			textBox_Wiederbeschaffungsintervall.Focus();
		}

		private void RadioButton_Logdatenabfrage_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void RadioButton_MailGateway_CheckedChanged(object sender, EventArgs e)
		{
            // Leaving LTE keeps a valid typed IP so switching back to LTE refills it.
            if (radioButton_MailGateway.Checked && Global.IsValidIP4(textBox_SMS_Adresse.Text))
                SMS_Gateway_IP = textBox_SMS_Adresse.Text;
			label__SMS_Email.Text = radioButton_MailGateway.Checked ? label__SMS_Email_Text : "LTE Gateway IP";
			// The mail gateway box is disabled and shows the fixed domain.
			textBox_SMS_Adresse.Enabled = !radioButton_MailGateway.Checked;
			textBox_SMS_Adresse.Text = radioButton_MailGateway.Checked ? SMS_Mail_Gateway : SMS_Gateway_IP;
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the designer's components before the base form is disposed.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
