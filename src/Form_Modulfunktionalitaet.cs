/*
 * Modal dialog that edits a module's channel functions and archiving settings, which are packed
 * into 16-bit words. Show passes the words to SetConfig, which uses the hardware word to enable
 * controls and the current-configuration and archive words to set check boxes, radio buttons, the
 * interval and two send times. Show then runs ShowDialog and, unless the result is Cancel,
 * GetConfig packs the control states back into the caller's ref words. Send times travel as
 * minutes after midnight UTC and are shown in local time. Exceptions inside Show are logged and
 * reported as Cancel.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
	public class Form_Modulfunktionalitaet : Form
	{
		/// <summary>
		/// Designer component container, disposed in Dispose only when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_cancel;
		private System.Windows.Forms.CheckBox checkBox_T_IC;
		private System.Windows.Forms.CheckBox checkBox_PT1000_1;
		private System.Windows.Forms.CheckBox checkBox_PT1000_2;
		private System.Windows.Forms.Label label_Funktion1;
		private System.Windows.Forms.Label label_Funktion2;
		private System.Windows.Forms.Label label_Archivierung1;
		private System.Windows.Forms.Label label_Archivierung2;
		private System.Windows.Forms.CheckBox checkBox_Archivierung_T_IC;
		private System.Windows.Forms.CheckBox checkBox_Archivierung_PT1000_1;
		private System.Windows.Forms.CheckBox checkBox_Archivierung_PT1000_2;
		public System.Windows.Forms.Panel panel_modulfunktionalitaet;
		private System.Windows.Forms.Label label_Archivierungsintervallwert;
		private System.Windows.Forms.Label label_ArchivirungsintervallMinuten;
		/// <summary>
		/// Holds the archiving interval index that is stored in bits 13 to 15 of the archive word.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDown_Archivierungsintervall;
		private System.Windows.Forms.Label label_Archivierungsintervall;
		private System.Windows.Forms.Label label_Uhr2;
		private System.Windows.Forms.DateTimePicker dateTimePicker_ArchivSenden2;
		private System.Windows.Forms.Label label_at2;
		private System.Windows.Forms.Label label_Uhr1;
		private System.Windows.Forms.CheckBox checkBox_ArchivSenden;
		private System.Windows.Forms.CheckBox checkBox_Archivierung_DE1;
		/// <summary>
		/// Enabling this group box also enables or disables the DE2 check box and radio buttons
		/// inside it, so SetConfig gates the whole channel with one flag.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox_DE2;
		private System.Windows.Forms.RadioButton radioButton_DE2_Betriebsstundenzaehler;
		private System.Windows.Forms.RadioButton radioButton_DE2_Zaehler;
		private System.Windows.Forms.RadioButton radioButton_DE2_Melder;
		private System.Windows.Forms.CheckBox checkBox_DE2;
		private System.Windows.Forms.DateTimePicker dateTimePicker_ArchivSenden1;
		private System.Windows.Forms.Label label_at1;
		private System.Windows.Forms.CheckBox checkBox_Archivierung_DE2;
		private System.Windows.Forms.GroupBox groupBox_DE1;
		private System.Windows.Forms.RadioButton radioButton_DE1_Betriebsstundenzaehler;
		private System.Windows.Forms.RadioButton radioButton_DE1_Zaehler;
		private System.Windows.Forms.RadioButton radioButton_DE1_Melder;
		private System.Windows.Forms.CheckBox checkBox_DE1;

		public Form_Modulfunktionalitaet()
		{
			InitializeComponent();
		}

		/// <summary>
		/// zeigt das Formular
		/// </summary>
		public DialogResult Show(ushort UniversalmodulHardwareKonfiguration, ref ushort UniversalmodulIstKonfiguration, ref ushort Archivierung, ref ushort ArchivSendezeit1, ref ushort ArchivSendezeit2)
		{
			// The ref arguments are read by SetConfig before the dialog opens and written only
			// after a result other than Cancel.
			try
			{
				Global.Debug("show(" + UniversalmodulHardwareKonfiguration.ToString() + ", " + UniversalmodulIstKonfiguration.ToString() + ", " + Archivierung.ToString() + ")", Global.DebugRegion.None);

				SetConfig(UniversalmodulHardwareKonfiguration, UniversalmodulIstKonfiguration, Archivierung, ArchivSendezeit1, ArchivSendezeit2);

				DialogResult DialogResult = this.ShowDialog();
				// Returning here skips GetConfig, so the caller's words keep the values they had.
				if (DialogResult == DialogResult.Cancel)
					return DialogResult.Cancel;

				GetConfig(out UniversalmodulIstKonfiguration, out Archivierung, out ArchivSendezeit1, out ArchivSendezeit2);

				return DialogResult;
			}
			catch (Exception Ex)
			{
				Global.Debug(Ex, Global.DebugRegion.None);
				return DialogResult.Cancel;
			}
		}

		/// <summary>
		/// holt die ausgefüllte Konfiguration
		/// </summary>
		public void GetConfig(out ushort UniversalmodulIstKonfiguration, out ushort Archivierung, out ushort ArchivSendezeit1, out ushort ArchivSendezeit2)
		{
			// Each control adds its own bit or field value: T_IC 0x0001, PT1000_1 0x0002, PT1000_2
			// 0x0010, DE1 mode 0x0080/0x0100/0x0180, DE2 mode 0x0400/0x0800/0x0C00, send 0x4000.
			// Bit 0x8000 is set if any archive box is checked. Adding works because radio buttons
			// in one group box exclude each other, so each field gets at most one value. For
			// example, T_IC checked plus DE1 as Zaehler gives 0x0101. Checked state is read
			// whether or not a control is enabled.
			UniversalmodulIstKonfiguration =
				(ushort)((checkBox_T_IC.Checked ? 0x0001 : 0x0000) +
				(checkBox_PT1000_1.Checked ? 0x0002 : 0x0000) +
				(checkBox_PT1000_2.Checked ? 0x0010 : 0x0000) +
				(checkBox_DE1.Checked && radioButton_DE1_Melder.Checked ? 0x0080 : 0x0000) +
				(checkBox_DE1.Checked && radioButton_DE1_Zaehler.Checked ? 0x0100 : 0x0000) +
				(checkBox_DE1.Checked && radioButton_DE1_Betriebsstundenzaehler.Checked ? 0x0180 : 0x0000) +
				(checkBox_DE2.Checked && radioButton_DE2_Melder.Checked ? 0x0400 : 0x0000) +
				(checkBox_DE2.Checked && radioButton_DE2_Zaehler.Checked ? 0x0800 : 0x0000) +
				(checkBox_DE2.Checked && radioButton_DE2_Betriebsstundenzaehler.Checked ? 0x0C00 : 0x0000) +
				(checkBox_ArchivSenden.Checked ? 0x4000 : 0x0000) +
				((checkBox_Archivierung_T_IC.Checked ||
				checkBox_Archivierung_PT1000_1.Checked ||
				checkBox_Archivierung_PT1000_2.Checked ||
				checkBox_Archivierung_DE1.Checked ||
				checkBox_Archivierung_DE2.Checked) ? 0x8000 : 0x0000));

			// DE1 and DE2 archive bits copy the mode just encoded in the configuration word, so
			// they are 0 when that channel's function box is unchecked. The interval index 0–6 is
			// shifted into bits 13–15, for example 3 becomes 0x6000 and 6 becomes 0xC000.
			Archivierung =
				(ushort)((checkBox_Archivierung_T_IC.Checked ? 0x0001 : 0x0000) +
				(checkBox_Archivierung_PT1000_1.Checked ? 0x0002 : 0x0000) +
				(checkBox_Archivierung_PT1000_2.Checked ? 0x0010 : 0x0000) +
				(checkBox_Archivierung_DE1.Checked ? UniversalmodulIstKonfiguration & 0x0380 : 0x0000) +
				(checkBox_Archivierung_DE2.Checked ? UniversalmodulIstKonfiguration & 0x1C00 : 0x0000) +
				(((ushort)numericUpDown_Archivierungsintervall.Value) << 13));


			// The picker value is treated as local time and converted to UTC on the date the
			// picker holds, which SetConfig set. The cast drops seconds. For example, 02:30 local
			// at UTC+2 becomes 00:30 UTC, which is stored as 30.
			DateTime Zeit = this.dateTimePicker_ArchivSenden1.Value;
			Zeit = Zeit.ToUniversalTime();
			ArchivSendezeit1 = (ushort)Zeit.TimeOfDay.TotalMinutes;

			Zeit = this.dateTimePicker_ArchivSenden2.Value;
			Zeit = Zeit.ToUniversalTime();
			ArchivSendezeit2 = (ushort)Zeit.TimeOfDay.TotalMinutes;

		}



		/// <summary>
		/// setzt die Konfiguration
		/// </summary>
		public void SetConfig(ushort UniversalmodulHardwareKonfiguration, ushort UniversalmodulIstKonfiguration, ushort Archivierung, ushort ArchivSendezeit1, ushort ArchivSendezeit2)
		{
			// A sensor box is enabled only when its hardware field equals exactly the expected
			// value, such as 0x000E masked to 0x0002. A DE group is enabled when any bit of its
			// field is set. Each archive box also needs hardware bit 0x8000.
			checkBox_T_IC.Enabled = (UniversalmodulHardwareKonfiguration & 0x0001) == 0x0001;
			checkBox_Archivierung_T_IC.Enabled = checkBox_T_IC.Enabled && ((UniversalmodulHardwareKonfiguration & 0x8000) != 0x0000);
			checkBox_PT1000_1.Enabled = (UniversalmodulHardwareKonfiguration & 0x000E) == 0x0002;
			checkBox_Archivierung_PT1000_1.Enabled = checkBox_PT1000_1.Enabled && ((UniversalmodulHardwareKonfiguration & 0x8000) != 0x0000);
			checkBox_PT1000_2.Enabled = (UniversalmodulHardwareKonfiguration & 0x0070) == 0x0010;
			checkBox_Archivierung_PT1000_2.Enabled = checkBox_PT1000_2.Enabled && ((UniversalmodulHardwareKonfiguration & 0x8000) != 0x0000);
			groupBox_DE1.Enabled = (UniversalmodulHardwareKonfiguration & 0x0380) != 0x0000;
			checkBox_Archivierung_DE1.Enabled = groupBox_DE1.Enabled && ((UniversalmodulHardwareKonfiguration & 0x8000) != 0x0000);
			groupBox_DE2.Enabled = (UniversalmodulHardwareKonfiguration & 0x1C00) != 0x0000;
			checkBox_Archivierung_DE2.Enabled = groupBox_DE2.Enabled && ((UniversalmodulHardwareKonfiguration & 0x8000) != 0x0000);
			// The send box, both time pickers and their labels share the hardware bit 0x4000.
			checkBox_ArchivSenden.Enabled = (UniversalmodulHardwareKonfiguration & 0x4000) == 0x4000;
			label_at1.Enabled = checkBox_ArchivSenden.Enabled;
			label_at2.Enabled = checkBox_ArchivSenden.Enabled;
			dateTimePicker_ArchivSenden1.Enabled = checkBox_ArchivSenden.Enabled;
			dateTimePicker_ArchivSenden2.Enabled = checkBox_ArchivSenden.Enabled;
			label_Uhr1.Enabled = checkBox_ArchivSenden.Enabled;
			label_Uhr2.Enabled = checkBox_ArchivSenden.Enabled;


			// The interval controls depend only on the archiving bit 0x8000.
			label_Archivierungsintervall.Enabled = (UniversalmodulHardwareKonfiguration & 0x8000) != 0x0000;
			numericUpDown_Archivierungsintervall.Enabled = label_Archivierungsintervall.Enabled;
			label_Archivierungsintervallwert.Enabled = label_Archivierungsintervall.Enabled;
			label_ArchivirungsintervallMinuten.Enabled = label_Archivierungsintervall.Enabled;

			// Checked states are decoded from the same masks that GetConfig uses, with sensor
			// boxes from the configuration word and archive boxes from the archive word.
			checkBox_T_IC.Checked = (UniversalmodulIstKonfiguration & 0x0001) == 0x0001;
			checkBox_Archivierung_T_IC.Checked = (Archivierung & 0x0001) == 0x0001;
			checkBox_PT1000_1.Checked = (UniversalmodulIstKonfiguration & 0x000E) == 0x0002;
			checkBox_Archivierung_PT1000_1.Checked = (Archivierung & 0x000E) == 0x0002;
			checkBox_PT1000_2.Checked = (UniversalmodulIstKonfiguration & 0x0070) == 0x0010;
			checkBox_Archivierung_PT1000_2.Checked = (Archivierung & 0x0070) == 0x0010;
			checkBox_DE1.Checked = (UniversalmodulIstKonfiguration & 0x0380) != 0x0000;
			checkBox_Archivierung_DE1.Checked = (Archivierung & 0x0380) != 0x0000;
			// The DE1 field value selects the radio button: 0x0080 for Melder, 0x0100 for Zaehler,
			// 0x0180 for Betriebsstundenzaehler. Checking one unchecks its siblings.
			radioButton_DE1_Melder.Checked = (UniversalmodulIstKonfiguration & 0x0380) == 0x0080;
			radioButton_DE1_Zaehler.Checked = (UniversalmodulIstKonfiguration & 0x0380) == 0x0100;
			radioButton_DE1_Betriebsstundenzaehler.Checked = (UniversalmodulIstKonfiguration & 0x0380) == 0x0180;
			checkBox_DE2.Checked = (UniversalmodulIstKonfiguration & 0x1C00) != 0x0000;
			checkBox_Archivierung_DE2.Checked = (Archivierung & 0x1C00) != 0x0000;
			radioButton_DE2_Melder.Checked = (UniversalmodulIstKonfiguration & 0x1C00) == 0x0400;
			radioButton_DE2_Zaehler.Checked = (UniversalmodulIstKonfiguration & 0x1C00) == 0x0800;
			radioButton_DE2_Betriebsstundenzaehler.Checked = (UniversalmodulIstKonfiguration & 0x1C00) == 0x0C00;
			checkBox_ArchivSenden.Checked = (UniversalmodulIstKonfiguration & 0x4000) != 0x0;

			// Stored minutes are added to the UTC date from Global.UtcDateInDaylightSavingTime and
			// converted to local time, so 30 becomes 02:30 at UTC+2. Each picker has its own try,
			// so if one assignment throws, only that error is logged and that picker keeps its
			// current value.
			try
			{
				dateTimePicker_ArchivSenden1.Value = Global.UtcDateInDaylightSavingTime.AddMinutes(ArchivSendezeit1).ToLocalTime();
			}
			catch (Exception Ex)
			{
				Global.Debug("Form_NewModul::showAddNew(): Error in archiv time = " + ArchivSendezeit1.ToString(), Global.DebugRegion.None);
				Global.Debug(Ex, Global.DebugRegion.None);
			}

			try
			{
				dateTimePicker_ArchivSenden2.Value = Global.UtcDateInDaylightSavingTime.AddMinutes(ArchivSendezeit2).ToLocalTime();
			}
			catch (Exception Ex)
			{
				Global.Debug("Form_NewModul::showAddNew(): Error in archiv time = " + ArchivSendezeit2.ToString(), Global.DebugRegion.None);
				Global.Debug(Ex, Global.DebugRegion.None);
			}

			// Bits 13 to 15 give 0–7, but the control's Maximum is 6. A value of 7 makes this
			// setter throw outside any local catch, so when called from Show the dialog is never
			// displayed and Show returns Cancel.
			numericUpDown_Archivierungsintervall.Value = (Archivierung & 0xE000) >> 13;
		}

		private void NumericUpDown_Archivierungsintervall_ValueChanged(object sender, EventArgs e)
		{
			// Uses the interval index as the position in Class_Mixedsignalmodullogger.LogIntervall
			// and shows that entry as the interval text.
			label_Archivierungsintervallwert.Text = Class_Mixedsignalmodullogger.LogIntervall[(int)numericUpDown_Archivierungsintervall.Value].ToString();
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on an explicit dispose, not from the finalizer
			// path.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Modulfunktionalitaet));
			this.button_OK = new System.Windows.Forms.Button();
			this.button_cancel = new System.Windows.Forms.Button();
			this.checkBox_T_IC = new System.Windows.Forms.CheckBox();
			this.checkBox_PT1000_1 = new System.Windows.Forms.CheckBox();
			this.checkBox_PT1000_2 = new System.Windows.Forms.CheckBox();
			this.label_Funktion1 = new System.Windows.Forms.Label();
			this.label_Funktion2 = new System.Windows.Forms.Label();
			this.label_Archivierung1 = new System.Windows.Forms.Label();
			this.label_Archivierung2 = new System.Windows.Forms.Label();
			this.checkBox_Archivierung_T_IC = new System.Windows.Forms.CheckBox();
			this.checkBox_Archivierung_PT1000_1 = new System.Windows.Forms.CheckBox();
			this.checkBox_Archivierung_PT1000_2 = new System.Windows.Forms.CheckBox();
			this.panel_modulfunktionalitaet = new System.Windows.Forms.Panel();
			this.label_Archivierungsintervallwert = new System.Windows.Forms.Label();
			this.label_ArchivirungsintervallMinuten = new System.Windows.Forms.Label();
			this.numericUpDown_Archivierungsintervall = new System.Windows.Forms.NumericUpDown();
			this.label_Archivierungsintervall = new System.Windows.Forms.Label();
			this.label_Uhr2 = new System.Windows.Forms.Label();
			this.dateTimePicker_ArchivSenden2 = new System.Windows.Forms.DateTimePicker();
			this.label_at2 = new System.Windows.Forms.Label();
			this.label_Uhr1 = new System.Windows.Forms.Label();
			this.checkBox_ArchivSenden = new System.Windows.Forms.CheckBox();
			this.checkBox_Archivierung_DE1 = new System.Windows.Forms.CheckBox();
			this.dateTimePicker_ArchivSenden1 = new System.Windows.Forms.DateTimePicker();
			this.label_at1 = new System.Windows.Forms.Label();
			this.checkBox_Archivierung_DE2 = new System.Windows.Forms.CheckBox();
			this.groupBox_DE1 = new System.Windows.Forms.GroupBox();
			this.radioButton_DE1_Betriebsstundenzaehler = new System.Windows.Forms.RadioButton();
			this.radioButton_DE1_Zaehler = new System.Windows.Forms.RadioButton();
			this.radioButton_DE1_Melder = new System.Windows.Forms.RadioButton();
			this.checkBox_DE1 = new System.Windows.Forms.CheckBox();
			this.groupBox_DE2 = new System.Windows.Forms.GroupBox();
			this.radioButton_DE2_Betriebsstundenzaehler = new System.Windows.Forms.RadioButton();
			this.radioButton_DE2_Melder = new System.Windows.Forms.RadioButton();
			this.checkBox_DE2 = new System.Windows.Forms.CheckBox();
			this.radioButton_DE2_Zaehler = new System.Windows.Forms.RadioButton();
			this.panel_modulfunktionalitaet.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Archivierungsintervall)).BeginInit();
			this.groupBox_DE1.SuspendLayout();
			this.groupBox_DE2.SuspendLayout();
			this.SuspendLayout();
			// 
			// button_OK
			// 
			resources.ApplyResources(this.button_OK, "button_OK");
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.ImageKey = "";
			this.button_OK.Name = "button_OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// button_cancel
			// 
			resources.ApplyResources(this.button_cancel, "button_cancel");
			this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_cancel.ImageKey = "";
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.UseVisualStyleBackColor = true;
			// 
			// checkBox_T_IC
			// 
			resources.ApplyResources(this.checkBox_T_IC, "checkBox_T_IC");
			this.checkBox_T_IC.ImageKey = "";
			this.checkBox_T_IC.Name = "checkBox_T_IC";
			this.checkBox_T_IC.Tag = "0";
			this.checkBox_T_IC.UseVisualStyleBackColor = true;
			// 
			// checkBox_PT1000_1
			// 
			resources.ApplyResources(this.checkBox_PT1000_1, "checkBox_PT1000_1");
			this.checkBox_PT1000_1.ImageKey = "";
			this.checkBox_PT1000_1.Name = "checkBox_PT1000_1";
			this.checkBox_PT1000_1.Tag = "1";
			this.checkBox_PT1000_1.UseVisualStyleBackColor = true;
			// 
			// checkBox_PT1000_2
			// 
			resources.ApplyResources(this.checkBox_PT1000_2, "checkBox_PT1000_2");
			this.checkBox_PT1000_2.ImageKey = "";
			this.checkBox_PT1000_2.Name = "checkBox_PT1000_2";
			this.checkBox_PT1000_2.Tag = "2";
			this.checkBox_PT1000_2.UseVisualStyleBackColor = true;
			// 
			// label_Funktion1
			// 
			resources.ApplyResources(this.label_Funktion1, "label_Funktion1");
			this.label_Funktion1.ImageKey = "";
			this.label_Funktion1.Name = "label_Funktion1";
			// 
			// label_Funktion2
			// 
			resources.ApplyResources(this.label_Funktion2, "label_Funktion2");
			this.label_Funktion2.ImageKey = "";
			this.label_Funktion2.Name = "label_Funktion2";
			// 
			// label_Archivierung1
			// 
			resources.ApplyResources(this.label_Archivierung1, "label_Archivierung1");
			this.label_Archivierung1.ImageKey = "";
			this.label_Archivierung1.Name = "label_Archivierung1";
			// 
			// label_Archivierung2
			// 
			resources.ApplyResources(this.label_Archivierung2, "label_Archivierung2");
			this.label_Archivierung2.ImageKey = "";
			this.label_Archivierung2.Name = "label_Archivierung2";
			// 
			// checkBox_Archivierung_T_IC
			// 
			resources.ApplyResources(this.checkBox_Archivierung_T_IC, "checkBox_Archivierung_T_IC");
			this.checkBox_Archivierung_T_IC.ImageKey = "";
			this.checkBox_Archivierung_T_IC.Name = "checkBox_Archivierung_T_IC";
			this.checkBox_Archivierung_T_IC.Tag = "0";
			this.checkBox_Archivierung_T_IC.UseVisualStyleBackColor = true;
			// 
			// checkBox_Archivierung_PT1000_1
			// 
			resources.ApplyResources(this.checkBox_Archivierung_PT1000_1, "checkBox_Archivierung_PT1000_1");
			this.checkBox_Archivierung_PT1000_1.ImageKey = "";
			this.checkBox_Archivierung_PT1000_1.Name = "checkBox_Archivierung_PT1000_1";
			this.checkBox_Archivierung_PT1000_1.Tag = "0";
			this.checkBox_Archivierung_PT1000_1.UseVisualStyleBackColor = true;
			// 
			// checkBox_Archivierung_PT1000_2
			// 
			resources.ApplyResources(this.checkBox_Archivierung_PT1000_2, "checkBox_Archivierung_PT1000_2");
			this.checkBox_Archivierung_PT1000_2.ImageKey = "";
			this.checkBox_Archivierung_PT1000_2.Name = "checkBox_Archivierung_PT1000_2";
			this.checkBox_Archivierung_PT1000_2.Tag = "0";
			this.checkBox_Archivierung_PT1000_2.UseVisualStyleBackColor = true;
			// 
			// panel_modulfunktionalitaet
			// 
			resources.ApplyResources(this.panel_modulfunktionalitaet, "panel_modulfunktionalitaet");
			this.panel_modulfunktionalitaet.Controls.Add(this.label_Archivierungsintervallwert);
			this.panel_modulfunktionalitaet.Controls.Add(this.label_ArchivirungsintervallMinuten);
			this.panel_modulfunktionalitaet.Controls.Add(this.numericUpDown_Archivierungsintervall);
			this.panel_modulfunktionalitaet.Controls.Add(this.label_Archivierungsintervall);
			this.panel_modulfunktionalitaet.Controls.Add(this.label_Uhr2);
			this.panel_modulfunktionalitaet.Controls.Add(this.dateTimePicker_ArchivSenden2);
			this.panel_modulfunktionalitaet.Controls.Add(this.label_at2);
			this.panel_modulfunktionalitaet.Controls.Add(this.label_Uhr1);
			this.panel_modulfunktionalitaet.Controls.Add(this.checkBox_ArchivSenden);
			this.panel_modulfunktionalitaet.Controls.Add(this.checkBox_Archivierung_DE1);
			this.panel_modulfunktionalitaet.Controls.Add(this.dateTimePicker_ArchivSenden1);
			this.panel_modulfunktionalitaet.Controls.Add(this.label_at1);
			this.panel_modulfunktionalitaet.Controls.Add(this.checkBox_Archivierung_DE2);
			this.panel_modulfunktionalitaet.Controls.Add(this.groupBox_DE1);
			this.panel_modulfunktionalitaet.Controls.Add(this.checkBox_Archivierung_PT1000_2);
			this.panel_modulfunktionalitaet.Controls.Add(this.checkBox_Archivierung_PT1000_1);
			this.panel_modulfunktionalitaet.Controls.Add(this.checkBox_Archivierung_T_IC);
			this.panel_modulfunktionalitaet.Controls.Add(this.label_Archivierung2);
			this.panel_modulfunktionalitaet.Controls.Add(this.label_Archivierung1);
			this.panel_modulfunktionalitaet.Controls.Add(this.label_Funktion2);
			this.panel_modulfunktionalitaet.Controls.Add(this.label_Funktion1);
			this.panel_modulfunktionalitaet.Controls.Add(this.checkBox_PT1000_2);
			this.panel_modulfunktionalitaet.Controls.Add(this.checkBox_PT1000_1);
			this.panel_modulfunktionalitaet.Controls.Add(this.checkBox_T_IC);
			this.panel_modulfunktionalitaet.Controls.Add(this.groupBox_DE2);
			this.panel_modulfunktionalitaet.Name = "panel_modulfunktionalitaet";
			// 
			// label_Archivierungsintervallwert
			// 
			resources.ApplyResources(this.label_Archivierungsintervallwert, "label_Archivierungsintervallwert");
			this.label_Archivierungsintervallwert.ImageKey = "";
			this.label_Archivierungsintervallwert.Name = "label_Archivierungsintervallwert";
			// 
			// label_ArchivirungsintervallMinuten
			// 
			resources.ApplyResources(this.label_ArchivirungsintervallMinuten, "label_ArchivirungsintervallMinuten");
			this.label_ArchivirungsintervallMinuten.ImageKey = "";
			this.label_ArchivirungsintervallMinuten.Name = "label_ArchivirungsintervallMinuten";
			// 
			// numericUpDown_Archivierungsintervall
			// 
			resources.ApplyResources(this.numericUpDown_Archivierungsintervall, "numericUpDown_Archivierungsintervall");
			this.numericUpDown_Archivierungsintervall.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
			this.numericUpDown_Archivierungsintervall.Name = "numericUpDown_Archivierungsintervall";
			this.numericUpDown_Archivierungsintervall.ReadOnly = true;
			this.numericUpDown_Archivierungsintervall.ValueChanged += new System.EventHandler(this.NumericUpDown_Archivierungsintervall_ValueChanged);
			// 
			// label_Archivierungsintervall
			// 
			resources.ApplyResources(this.label_Archivierungsintervall, "label_Archivierungsintervall");
			this.label_Archivierungsintervall.ImageKey = "";
			this.label_Archivierungsintervall.Name = "label_Archivierungsintervall";
			// 
			// label_Uhr2
			// 
			resources.ApplyResources(this.label_Uhr2, "label_Uhr2");
			this.label_Uhr2.ImageKey = "";
			this.label_Uhr2.Name = "label_Uhr2";
			// 
			// dateTimePicker_ArchivSenden2
			// 
			resources.ApplyResources(this.dateTimePicker_ArchivSenden2, "dateTimePicker_ArchivSenden2");
			this.dateTimePicker_ArchivSenden2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker_ArchivSenden2.Name = "dateTimePicker_ArchivSenden2";
			this.dateTimePicker_ArchivSenden2.ShowUpDown = true;
			this.dateTimePicker_ArchivSenden2.Value = new System.DateTime(2011, 9, 26, 12, 0, 0, 0);
			// 
			// label_at2
			// 
			resources.ApplyResources(this.label_at2, "label_at2");
			this.label_at2.ImageKey = "";
			this.label_at2.Name = "label_at2";
			// 
			// label_Uhr1
			// 
			resources.ApplyResources(this.label_Uhr1, "label_Uhr1");
			this.label_Uhr1.ImageKey = "";
			this.label_Uhr1.Name = "label_Uhr1";
			// 
			// checkBox_ArchivSenden
			// 
			resources.ApplyResources(this.checkBox_ArchivSenden, "checkBox_ArchivSenden");
			this.checkBox_ArchivSenden.ImageKey = "";
			this.checkBox_ArchivSenden.Name = "checkBox_ArchivSenden";
			this.checkBox_ArchivSenden.Tag = "0";
			this.checkBox_ArchivSenden.UseVisualStyleBackColor = true;
			// 
			// checkBox_Archivierung_DE1
			// 
			resources.ApplyResources(this.checkBox_Archivierung_DE1, "checkBox_Archivierung_DE1");
			this.checkBox_Archivierung_DE1.ImageKey = "";
			this.checkBox_Archivierung_DE1.Name = "checkBox_Archivierung_DE1";
			this.checkBox_Archivierung_DE1.Tag = "0";
			this.checkBox_Archivierung_DE1.UseVisualStyleBackColor = true;
			// 
			// dateTimePicker_ArchivSenden1
			// 
			resources.ApplyResources(this.dateTimePicker_ArchivSenden1, "dateTimePicker_ArchivSenden1");
			this.dateTimePicker_ArchivSenden1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker_ArchivSenden1.Name = "dateTimePicker_ArchivSenden1";
			this.dateTimePicker_ArchivSenden1.ShowUpDown = true;
			this.dateTimePicker_ArchivSenden1.Value = new System.DateTime(2011, 9, 26, 0, 0, 0, 0);
			// 
			// label_at1
			// 
			resources.ApplyResources(this.label_at1, "label_at1");
			this.label_at1.ImageKey = "";
			this.label_at1.Name = "label_at1";
			// 
			// checkBox_Archivierung_DE2
			// 
			resources.ApplyResources(this.checkBox_Archivierung_DE2, "checkBox_Archivierung_DE2");
			this.checkBox_Archivierung_DE2.ImageKey = "";
			this.checkBox_Archivierung_DE2.Name = "checkBox_Archivierung_DE2";
			this.checkBox_Archivierung_DE2.Tag = "0";
			this.checkBox_Archivierung_DE2.UseVisualStyleBackColor = true;
			// 
			// groupBox_DE1
			// 
			resources.ApplyResources(this.groupBox_DE1, "groupBox_DE1");
			this.groupBox_DE1.Controls.Add(this.radioButton_DE1_Betriebsstundenzaehler);
			this.groupBox_DE1.Controls.Add(this.radioButton_DE1_Zaehler);
			this.groupBox_DE1.Controls.Add(this.radioButton_DE1_Melder);
			this.groupBox_DE1.Controls.Add(this.checkBox_DE1);
			this.groupBox_DE1.Name = "groupBox_DE1";
			this.groupBox_DE1.TabStop = false;
			// 
			// radioButton_DE1_Betriebsstundenzaehler
			// 
			resources.ApplyResources(this.radioButton_DE1_Betriebsstundenzaehler, "radioButton_DE1_Betriebsstundenzaehler");
			this.radioButton_DE1_Betriebsstundenzaehler.ImageKey = "";
			this.radioButton_DE1_Betriebsstundenzaehler.Name = "radioButton_DE1_Betriebsstundenzaehler";
			this.radioButton_DE1_Betriebsstundenzaehler.UseVisualStyleBackColor = true;
			// 
			// radioButton_DE1_Zaehler
			// 
			resources.ApplyResources(this.radioButton_DE1_Zaehler, "radioButton_DE1_Zaehler");
			this.radioButton_DE1_Zaehler.ImageKey = "";
			this.radioButton_DE1_Zaehler.Name = "radioButton_DE1_Zaehler";
			this.radioButton_DE1_Zaehler.UseVisualStyleBackColor = true;
			// 
			// radioButton_DE1_Melder
			// 
			resources.ApplyResources(this.radioButton_DE1_Melder, "radioButton_DE1_Melder");
			this.radioButton_DE1_Melder.Checked = true;
			this.radioButton_DE1_Melder.ImageKey = "";
			this.radioButton_DE1_Melder.Name = "radioButton_DE1_Melder";
			this.radioButton_DE1_Melder.TabStop = true;
			this.radioButton_DE1_Melder.UseVisualStyleBackColor = true;
			// 
			// checkBox_DE1
			// 
			resources.ApplyResources(this.checkBox_DE1, "checkBox_DE1");
			this.checkBox_DE1.ImageKey = "";
			this.checkBox_DE1.Name = "checkBox_DE1";
			this.checkBox_DE1.Tag = "3";
			this.checkBox_DE1.UseVisualStyleBackColor = true;
			// 
			// groupBox_DE2
			// 
			resources.ApplyResources(this.groupBox_DE2, "groupBox_DE2");
			this.groupBox_DE2.Controls.Add(this.radioButton_DE2_Betriebsstundenzaehler);
			this.groupBox_DE2.Controls.Add(this.radioButton_DE2_Melder);
			this.groupBox_DE2.Controls.Add(this.checkBox_DE2);
			this.groupBox_DE2.Controls.Add(this.radioButton_DE2_Zaehler);
			this.groupBox_DE2.Name = "groupBox_DE2";
			this.groupBox_DE2.TabStop = false;
			// 
			// radioButton_DE2_Betriebsstundenzaehler
			// 
			resources.ApplyResources(this.radioButton_DE2_Betriebsstundenzaehler, "radioButton_DE2_Betriebsstundenzaehler");
			this.radioButton_DE2_Betriebsstundenzaehler.ImageKey = "";
			this.radioButton_DE2_Betriebsstundenzaehler.Name = "radioButton_DE2_Betriebsstundenzaehler";
			this.radioButton_DE2_Betriebsstundenzaehler.UseVisualStyleBackColor = true;
			// 
			// radioButton_DE2_Melder
			// 
			resources.ApplyResources(this.radioButton_DE2_Melder, "radioButton_DE2_Melder");
			this.radioButton_DE2_Melder.Checked = true;
			this.radioButton_DE2_Melder.ImageKey = "";
			this.radioButton_DE2_Melder.Name = "radioButton_DE2_Melder";
			this.radioButton_DE2_Melder.TabStop = true;
			this.radioButton_DE2_Melder.UseVisualStyleBackColor = true;
			// 
			// checkBox_DE2
			// 
			resources.ApplyResources(this.checkBox_DE2, "checkBox_DE2");
			this.checkBox_DE2.ImageKey = "";
			this.checkBox_DE2.Name = "checkBox_DE2";
			this.checkBox_DE2.Tag = "6";
			this.checkBox_DE2.UseVisualStyleBackColor = true;
			// 
			// radioButton_DE2_Zaehler
			// 
			resources.ApplyResources(this.radioButton_DE2_Zaehler, "radioButton_DE2_Zaehler");
			this.radioButton_DE2_Zaehler.ImageKey = "";
			this.radioButton_DE2_Zaehler.Name = "radioButton_DE2_Zaehler";
			this.radioButton_DE2_Zaehler.UseVisualStyleBackColor = true;
			// 
			// Form_Modulfunktionalitaet
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.panel_modulfunktionalitaet);
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.button_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "Form_Modulfunktionalitaet";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.panel_modulfunktionalitaet.ResumeLayout(false);
			this.panel_modulfunktionalitaet.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Archivierungsintervall)).EndInit();
			this.groupBox_DE1.ResumeLayout(false);
			this.groupBox_DE2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
