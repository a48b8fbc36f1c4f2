namespace Seldarel.AlnoNex
{
    partial class Form_Project_Alarm_Config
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Project_Alarm_Config));
            this.groupBox_MailZeitplan = new System.Windows.Forms.GroupBox();
            this.checkBox_Werktag = new System.Windows.Forms.CheckBox();
            this.checkBox_Feiertag = new System.Windows.Forms.CheckBox();
            this.checkBox_Sonntag = new System.Windows.Forms.CheckBox();
            this.checkBox_Samstag = new System.Windows.Forms.CheckBox();
            this.checkBox_Freitag = new System.Windows.Forms.CheckBox();
            this.checkBox_Donnerstag = new System.Windows.Forms.CheckBox();
            this.checkBox_Mittwoch = new System.Windows.Forms.CheckBox();
            this.checkBox_Dienstag = new System.Windows.Forms.CheckBox();
            this.checkBox_Montag = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.dateTimePicker_WerktagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_WerktagVon = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.dateTimePicker_FeiertagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_FeiertagVon = new System.Windows.Forms.DateTimePicker();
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
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker_MontagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_MontagVon = new System.Windows.Forms.DateTimePicker();
            this.button_Übernehmen = new System.Windows.Forms.Button();
            this.groupBox_SMTP = new System.Windows.Forms.GroupBox();
            this.checkBox_SSL = new System.Windows.Forms.CheckBox();
            this.textBox_Port = new System.Windows.Forms.TextBox();
            this.label_Port = new System.Windows.Forms.Label();
            this.textBox_SMTP_EmailAddress = new System.Windows.Forms.TextBox();
            this.label_SMTP_EmailAddress = new System.Windows.Forms.Label();
            this.textBox_SMTP_Server = new System.Windows.Forms.TextBox();
            this.label_SMTP_Server = new System.Windows.Forms.Label();
            this.textBox_SMTP_Password = new System.Windows.Forms.TextBox();
            this.label_SMTP_Password = new System.Windows.Forms.Label();
            this.textBox_SMTP_Benutzername = new System.Windows.Forms.TextBox();
            this.label_SMTP_Benutzername = new System.Windows.Forms.Label();
            this.groupBox_Empfaenger = new System.Windows.Forms.GroupBox();
            this.checkBox_SendMailActive = new System.Windows.Forms.CheckBox();
            this.textBox_Empfänger_Emailadresse = new System.Windows.Forms.TextBox();
            this.label_Empfänger_Email = new System.Windows.Forms.Label();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.tabControl_ProjectAlarm = new System.Windows.Forms.TabControl();
            this.tabPage_ProjektAlarmAktivZeitplan = new System.Windows.Forms.TabPage();
            this.groupBox_AktivZeitplan = new System.Windows.Forms.GroupBox();
            this.checkBox_AP_Werktag = new System.Windows.Forms.CheckBox();
            this.checkBox_AP_Feiertag = new System.Windows.Forms.CheckBox();
            this.checkBox_AP_Sonntag = new System.Windows.Forms.CheckBox();
            this.checkBox_AP_Samstag = new System.Windows.Forms.CheckBox();
            this.checkBox_AP_Freitag = new System.Windows.Forms.CheckBox();
            this.checkBox_AP_Donnerstag = new System.Windows.Forms.CheckBox();
            this.checkBox_AP_Mittwoch = new System.Windows.Forms.CheckBox();
            this.checkBox_AP_Dienstag = new System.Windows.Forms.CheckBox();
            this.checkBox_AP_Montag = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePicker_AP_WerktagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AP_WerktagVon = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.dateTimePicker_AP_FeiertagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AP_FeiertagVon = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.dateTimePicker_AP_SonntagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AP_SonntagVon = new System.Windows.Forms.DateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.dateTimePicker_AP_SamstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AP_SamstagVon = new System.Windows.Forms.DateTimePicker();
            this.label10 = new System.Windows.Forms.Label();
            this.dateTimePicker_AP_FreitagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AP_FreitagVon = new System.Windows.Forms.DateTimePicker();
            this.label12 = new System.Windows.Forms.Label();
            this.dateTimePicker_AP_DonnerstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AP_DonnerstagVon = new System.Windows.Forms.DateTimePicker();
            this.label14 = new System.Windows.Forms.Label();
            this.dateTimePicker_AP_MittwochBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AP_MittwochVon = new System.Windows.Forms.DateTimePicker();
            this.label17 = new System.Windows.Forms.Label();
            this.dateTimePicker_AP_DienstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AP_DienstagVon = new System.Windows.Forms.DateTimePicker();
            this.label18 = new System.Windows.Forms.Label();
            this.dateTimePicker_AP_MontagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AP_MontagVon = new System.Windows.Forms.DateTimePicker();
            this.tabPage_AlarmweiterleitungPerEmail = new System.Windows.Forms.TabPage();
            this.tabPage_AlarmweiterleitungPerSMS = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.groupBox_SmsZeitplan = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.checkBox_SmsMontag = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.label20 = new System.Windows.Forms.Label();
            this.dateTimePicker3 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker4 = new System.Windows.Forms.DateTimePicker();
            this.label21 = new System.Windows.Forms.Label();
            this.dateTimePicker5 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker6 = new System.Windows.Forms.DateTimePicker();
            this.label22 = new System.Windows.Forms.Label();
            this.dateTimePicker7 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker8 = new System.Windows.Forms.DateTimePicker();
            this.label23 = new System.Windows.Forms.Label();
            this.dateTimePicker9 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker10 = new System.Windows.Forms.DateTimePicker();
            this.label24 = new System.Windows.Forms.Label();
            this.dateTimePicker11 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker12 = new System.Windows.Forms.DateTimePicker();
            this.label25 = new System.Windows.Forms.Label();
            this.dateTimePicker13 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker14 = new System.Windows.Forms.DateTimePicker();
            this.label26 = new System.Windows.Forms.Label();
            this.dateTimePicker15 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker16 = new System.Windows.Forms.DateTimePicker();
            this.label27 = new System.Windows.Forms.Label();
            this.dateTimePicker17 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker18 = new System.Windows.Forms.DateTimePicker();
            this.timer_HidePassword = new System.Windows.Forms.Timer(this.components);
            this.button_GenerateAlarms = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.textBox6 = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.groupBox_MailZeitplan.SuspendLayout();
            this.groupBox_SMTP.SuspendLayout();
            this.groupBox_Empfaenger.SuspendLayout();
            this.tabControl_ProjectAlarm.SuspendLayout();
            this.tabPage_ProjektAlarmAktivZeitplan.SuspendLayout();
            this.groupBox_AktivZeitplan.SuspendLayout();
            this.tabPage_AlarmweiterleitungPerEmail.SuspendLayout();
            this.tabPage_AlarmweiterleitungPerSMS.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox_SmsZeitplan.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_MailZeitplan
            // 
            this.groupBox_MailZeitplan.Controls.Add(this.checkBox_Werktag);
            this.groupBox_MailZeitplan.Controls.Add(this.checkBox_Feiertag);
            this.groupBox_MailZeitplan.Controls.Add(this.checkBox_Sonntag);
            this.groupBox_MailZeitplan.Controls.Add(this.checkBox_Samstag);
            this.groupBox_MailZeitplan.Controls.Add(this.checkBox_Freitag);
            this.groupBox_MailZeitplan.Controls.Add(this.checkBox_Donnerstag);
            this.groupBox_MailZeitplan.Controls.Add(this.checkBox_Mittwoch);
            this.groupBox_MailZeitplan.Controls.Add(this.checkBox_Dienstag);
            this.groupBox_MailZeitplan.Controls.Add(this.checkBox_Montag);
            this.groupBox_MailZeitplan.Controls.Add(this.label16);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_WerktagBis);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_WerktagVon);
            this.groupBox_MailZeitplan.Controls.Add(this.label15);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_FeiertagBis);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_FeiertagVon);
            this.groupBox_MailZeitplan.Controls.Add(this.label13);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_SontagBis);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_SontagVon);
            this.groupBox_MailZeitplan.Controls.Add(this.label11);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_SamstagBis);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_SamstagVon);
            this.groupBox_MailZeitplan.Controls.Add(this.label9);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_FreitagBis);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_FreitagVon);
            this.groupBox_MailZeitplan.Controls.Add(this.label7);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_DonnerstagBis);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_DonnerstagVon);
            this.groupBox_MailZeitplan.Controls.Add(this.label5);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_MittwochBis);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_MittwochVon);
            this.groupBox_MailZeitplan.Controls.Add(this.label3);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_DienstagBis);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_DienstagVon);
            this.groupBox_MailZeitplan.Controls.Add(this.label1);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_MontagBis);
            this.groupBox_MailZeitplan.Controls.Add(this.dateTimePicker_MontagVon);
            resources.ApplyResources(this.groupBox_MailZeitplan, "groupBox_MailZeitplan");
            this.groupBox_MailZeitplan.Name = "groupBox_MailZeitplan";
            this.groupBox_MailZeitplan.TabStop = false;
            // 
            // checkBox_Werktag
            // 
            resources.ApplyResources(this.checkBox_Werktag, "checkBox_Werktag");
            this.checkBox_Werktag.Name = "checkBox_Werktag";
            this.checkBox_Werktag.UseVisualStyleBackColor = true;
            // 
            // checkBox_Feiertag
            // 
            resources.ApplyResources(this.checkBox_Feiertag, "checkBox_Feiertag");
            this.checkBox_Feiertag.Name = "checkBox_Feiertag";
            this.checkBox_Feiertag.UseVisualStyleBackColor = true;
            // 
            // checkBox_Sonntag
            // 
            resources.ApplyResources(this.checkBox_Sonntag, "checkBox_Sonntag");
            this.checkBox_Sonntag.Checked = true;
            this.checkBox_Sonntag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Sonntag.Name = "checkBox_Sonntag";
            this.checkBox_Sonntag.UseVisualStyleBackColor = true;
            // 
            // checkBox_Samstag
            // 
            resources.ApplyResources(this.checkBox_Samstag, "checkBox_Samstag");
            this.checkBox_Samstag.Checked = true;
            this.checkBox_Samstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Samstag.Name = "checkBox_Samstag";
            this.checkBox_Samstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_Freitag
            // 
            resources.ApplyResources(this.checkBox_Freitag, "checkBox_Freitag");
            this.checkBox_Freitag.Checked = true;
            this.checkBox_Freitag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Freitag.Name = "checkBox_Freitag";
            this.checkBox_Freitag.UseVisualStyleBackColor = true;
            // 
            // checkBox_Donnerstag
            // 
            resources.ApplyResources(this.checkBox_Donnerstag, "checkBox_Donnerstag");
            this.checkBox_Donnerstag.Checked = true;
            this.checkBox_Donnerstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Donnerstag.Name = "checkBox_Donnerstag";
            this.checkBox_Donnerstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_Mittwoch
            // 
            resources.ApplyResources(this.checkBox_Mittwoch, "checkBox_Mittwoch");
            this.checkBox_Mittwoch.Checked = true;
            this.checkBox_Mittwoch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Mittwoch.Name = "checkBox_Mittwoch";
            this.checkBox_Mittwoch.UseVisualStyleBackColor = true;
            // 
            // checkBox_Dienstag
            // 
            resources.ApplyResources(this.checkBox_Dienstag, "checkBox_Dienstag");
            this.checkBox_Dienstag.Checked = true;
            this.checkBox_Dienstag.CheckState = System.Windows.Forms.CheckState.Checked;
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
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // dateTimePicker_WerktagBis
            // 
            this.dateTimePicker_WerktagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_WerktagBis, "dateTimePicker_WerktagBis");
            this.dateTimePicker_WerktagBis.Name = "dateTimePicker_WerktagBis";
            this.dateTimePicker_WerktagBis.ShowUpDown = true;
            this.dateTimePicker_WerktagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_WerktagVon
            // 
            this.dateTimePicker_WerktagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_WerktagVon, "dateTimePicker_WerktagVon");
            this.dateTimePicker_WerktagVon.Name = "dateTimePicker_WerktagVon";
            this.dateTimePicker_WerktagVon.ShowUpDown = true;
            this.dateTimePicker_WerktagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // dateTimePicker_FeiertagBis
            // 
            this.dateTimePicker_FeiertagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_FeiertagBis, "dateTimePicker_FeiertagBis");
            this.dateTimePicker_FeiertagBis.Name = "dateTimePicker_FeiertagBis";
            this.dateTimePicker_FeiertagBis.ShowUpDown = true;
            this.dateTimePicker_FeiertagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_FeiertagVon
            // 
            this.dateTimePicker_FeiertagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_FeiertagVon, "dateTimePicker_FeiertagVon");
            this.dateTimePicker_FeiertagVon.Name = "dateTimePicker_FeiertagVon";
            this.dateTimePicker_FeiertagVon.ShowUpDown = true;
            this.dateTimePicker_FeiertagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // dateTimePicker_SontagBis
            // 
            this.dateTimePicker_SontagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_SontagBis, "dateTimePicker_SontagBis");
            this.dateTimePicker_SontagBis.Name = "dateTimePicker_SontagBis";
            this.dateTimePicker_SontagBis.ShowUpDown = true;
            this.dateTimePicker_SontagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_SontagVon
            // 
            this.dateTimePicker_SontagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_SontagVon, "dateTimePicker_SontagVon");
            this.dateTimePicker_SontagVon.Name = "dateTimePicker_SontagVon";
            this.dateTimePicker_SontagVon.ShowUpDown = true;
            this.dateTimePicker_SontagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // dateTimePicker_SamstagBis
            // 
            this.dateTimePicker_SamstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_SamstagBis, "dateTimePicker_SamstagBis");
            this.dateTimePicker_SamstagBis.Name = "dateTimePicker_SamstagBis";
            this.dateTimePicker_SamstagBis.ShowUpDown = true;
            this.dateTimePicker_SamstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_SamstagVon
            // 
            this.dateTimePicker_SamstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_SamstagVon, "dateTimePicker_SamstagVon");
            this.dateTimePicker_SamstagVon.Name = "dateTimePicker_SamstagVon";
            this.dateTimePicker_SamstagVon.ShowUpDown = true;
            this.dateTimePicker_SamstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // dateTimePicker_FreitagBis
            // 
            this.dateTimePicker_FreitagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_FreitagBis, "dateTimePicker_FreitagBis");
            this.dateTimePicker_FreitagBis.Name = "dateTimePicker_FreitagBis";
            this.dateTimePicker_FreitagBis.ShowUpDown = true;
            this.dateTimePicker_FreitagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_FreitagVon
            // 
            this.dateTimePicker_FreitagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_FreitagVon, "dateTimePicker_FreitagVon");
            this.dateTimePicker_FreitagVon.Name = "dateTimePicker_FreitagVon";
            this.dateTimePicker_FreitagVon.ShowUpDown = true;
            this.dateTimePicker_FreitagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // dateTimePicker_DonnerstagBis
            // 
            this.dateTimePicker_DonnerstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_DonnerstagBis, "dateTimePicker_DonnerstagBis");
            this.dateTimePicker_DonnerstagBis.Name = "dateTimePicker_DonnerstagBis";
            this.dateTimePicker_DonnerstagBis.ShowUpDown = true;
            this.dateTimePicker_DonnerstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_DonnerstagVon
            // 
            this.dateTimePicker_DonnerstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_DonnerstagVon, "dateTimePicker_DonnerstagVon");
            this.dateTimePicker_DonnerstagVon.Name = "dateTimePicker_DonnerstagVon";
            this.dateTimePicker_DonnerstagVon.ShowUpDown = true;
            this.dateTimePicker_DonnerstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // dateTimePicker_MittwochBis
            // 
            this.dateTimePicker_MittwochBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_MittwochBis, "dateTimePicker_MittwochBis");
            this.dateTimePicker_MittwochBis.Name = "dateTimePicker_MittwochBis";
            this.dateTimePicker_MittwochBis.ShowUpDown = true;
            this.dateTimePicker_MittwochBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_MittwochVon
            // 
            this.dateTimePicker_MittwochVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_MittwochVon, "dateTimePicker_MittwochVon");
            this.dateTimePicker_MittwochVon.Name = "dateTimePicker_MittwochVon";
            this.dateTimePicker_MittwochVon.ShowUpDown = true;
            this.dateTimePicker_MittwochVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // dateTimePicker_DienstagBis
            // 
            this.dateTimePicker_DienstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_DienstagBis, "dateTimePicker_DienstagBis");
            this.dateTimePicker_DienstagBis.Name = "dateTimePicker_DienstagBis";
            this.dateTimePicker_DienstagBis.ShowUpDown = true;
            this.dateTimePicker_DienstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_DienstagVon
            // 
            this.dateTimePicker_DienstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_DienstagVon, "dateTimePicker_DienstagVon");
            this.dateTimePicker_DienstagVon.Name = "dateTimePicker_DienstagVon";
            this.dateTimePicker_DienstagVon.ShowUpDown = true;
            this.dateTimePicker_DienstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dateTimePicker_MontagBis
            // 
            this.dateTimePicker_MontagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_MontagBis, "dateTimePicker_MontagBis");
            this.dateTimePicker_MontagBis.Name = "dateTimePicker_MontagBis";
            this.dateTimePicker_MontagBis.ShowUpDown = true;
            this.dateTimePicker_MontagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_MontagVon
            // 
            this.dateTimePicker_MontagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_MontagVon, "dateTimePicker_MontagVon");
            this.dateTimePicker_MontagVon.Name = "dateTimePicker_MontagVon";
            this.dateTimePicker_MontagVon.ShowUpDown = true;
            this.dateTimePicker_MontagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // button_Übernehmen
            // 
            resources.ApplyResources(this.button_Übernehmen, "button_Übernehmen");
            this.button_Übernehmen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Übernehmen.Name = "button_Übernehmen";
            this.button_Übernehmen.UseVisualStyleBackColor = true;
            this.button_Übernehmen.Click += new System.EventHandler(this.Button_Übernehmen_Click);
            // 
            // groupBox_SMTP
            // 
            this.groupBox_SMTP.Controls.Add(this.checkBox_SSL);
            this.groupBox_SMTP.Controls.Add(this.textBox_Port);
            this.groupBox_SMTP.Controls.Add(this.label_Port);
            this.groupBox_SMTP.Controls.Add(this.textBox_SMTP_EmailAddress);
            this.groupBox_SMTP.Controls.Add(this.label_SMTP_EmailAddress);
            this.groupBox_SMTP.Controls.Add(this.textBox_SMTP_Server);
            this.groupBox_SMTP.Controls.Add(this.label_SMTP_Server);
            this.groupBox_SMTP.Controls.Add(this.textBox_SMTP_Password);
            this.groupBox_SMTP.Controls.Add(this.label_SMTP_Password);
            this.groupBox_SMTP.Controls.Add(this.textBox_SMTP_Benutzername);
            this.groupBox_SMTP.Controls.Add(this.label_SMTP_Benutzername);
            resources.ApplyResources(this.groupBox_SMTP, "groupBox_SMTP");
            this.groupBox_SMTP.Name = "groupBox_SMTP";
            this.groupBox_SMTP.TabStop = false;
            // 
            // checkBox_SSL
            // 
            resources.ApplyResources(this.checkBox_SSL, "checkBox_SSL");
            this.checkBox_SSL.Name = "checkBox_SSL";
            this.checkBox_SSL.UseVisualStyleBackColor = true;
            // 
            // textBox_Port
            // 
            resources.ApplyResources(this.textBox_Port, "textBox_Port");
            this.textBox_Port.Name = "textBox_Port";
            this.textBox_Port.TextChanged += new System.EventHandler(this.TextBox_Port_TextChanged);
            // 
            // label_Port
            // 
            resources.ApplyResources(this.label_Port, "label_Port");
            this.label_Port.Name = "label_Port";
            // 
            // textBox_SMTP_EmailAddress
            // 
            resources.ApplyResources(this.textBox_SMTP_EmailAddress, "textBox_SMTP_EmailAddress");
            this.textBox_SMTP_EmailAddress.Name = "textBox_SMTP_EmailAddress";
            // 
            // label_SMTP_EmailAddress
            // 
            resources.ApplyResources(this.label_SMTP_EmailAddress, "label_SMTP_EmailAddress");
            this.label_SMTP_EmailAddress.Name = "label_SMTP_EmailAddress";
            // 
            // textBox_SMTP_Server
            // 
            resources.ApplyResources(this.textBox_SMTP_Server, "textBox_SMTP_Server");
            this.textBox_SMTP_Server.Name = "textBox_SMTP_Server";
            // 
            // label_SMTP_Server
            // 
            resources.ApplyResources(this.label_SMTP_Server, "label_SMTP_Server");
            this.label_SMTP_Server.Name = "label_SMTP_Server";
            // 
            // textBox_SMTP_Password
            // 
            resources.ApplyResources(this.textBox_SMTP_Password, "textBox_SMTP_Password");
            this.textBox_SMTP_Password.Name = "textBox_SMTP_Password";
            this.textBox_SMTP_Password.TextChanged += new System.EventHandler(this.TextBox_SMTP_Password_TextChanged);
            // 
            // label_SMTP_Password
            // 
            resources.ApplyResources(this.label_SMTP_Password, "label_SMTP_Password");
            this.label_SMTP_Password.Name = "label_SMTP_Password";
            // 
            // textBox_SMTP_Benutzername
            // 
            resources.ApplyResources(this.textBox_SMTP_Benutzername, "textBox_SMTP_Benutzername");
            this.textBox_SMTP_Benutzername.Name = "textBox_SMTP_Benutzername";
            // 
            // label_SMTP_Benutzername
            // 
            resources.ApplyResources(this.label_SMTP_Benutzername, "label_SMTP_Benutzername");
            this.label_SMTP_Benutzername.Name = "label_SMTP_Benutzername";
            // 
            // groupBox_Empfaenger
            // 
            this.groupBox_Empfaenger.Controls.Add(this.checkBox_SendMailActive);
            this.groupBox_Empfaenger.Controls.Add(this.textBox_Empfänger_Emailadresse);
            this.groupBox_Empfaenger.Controls.Add(this.label_Empfänger_Email);
            resources.ApplyResources(this.groupBox_Empfaenger, "groupBox_Empfaenger");
            this.groupBox_Empfaenger.Name = "groupBox_Empfaenger";
            this.groupBox_Empfaenger.TabStop = false;
            // 
            // checkBox_SendMailActive
            // 
            resources.ApplyResources(this.checkBox_SendMailActive, "checkBox_SendMailActive");
            this.checkBox_SendMailActive.Name = "checkBox_SendMailActive";
            this.checkBox_SendMailActive.UseVisualStyleBackColor = true;
            // 
            // textBox_Empfänger_Emailadresse
            // 
            resources.ApplyResources(this.textBox_Empfänger_Emailadresse, "textBox_Empfänger_Emailadresse");
            this.textBox_Empfänger_Emailadresse.Name = "textBox_Empfänger_Emailadresse";
            // 
            // label_Empfänger_Email
            // 
            resources.ApplyResources(this.label_Empfänger_Email, "label_Empfänger_Email");
            this.label_Empfänger_Email.Name = "label_Empfänger_Email";
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.Button_Cancel_Click);
            // 
            // tabControl_ProjectAlarm
            // 
            this.tabControl_ProjectAlarm.Controls.Add(this.tabPage_ProjektAlarmAktivZeitplan);
            this.tabControl_ProjectAlarm.Controls.Add(this.tabPage_AlarmweiterleitungPerEmail);
            this.tabControl_ProjectAlarm.Controls.Add(this.tabPage_AlarmweiterleitungPerSMS);
            resources.ApplyResources(this.tabControl_ProjectAlarm, "tabControl_ProjectAlarm");
            this.tabControl_ProjectAlarm.Name = "tabControl_ProjectAlarm";
            this.tabControl_ProjectAlarm.SelectedIndex = 0;
            // 
            // tabPage_ProjektAlarmAktivZeitplan
            // 
            this.tabPage_ProjektAlarmAktivZeitplan.BackColor = System.Drawing.Color.Transparent;
            this.tabPage_ProjektAlarmAktivZeitplan.Controls.Add(this.groupBox_AktivZeitplan);
            resources.ApplyResources(this.tabPage_ProjektAlarmAktivZeitplan, "tabPage_ProjektAlarmAktivZeitplan");
            this.tabPage_ProjektAlarmAktivZeitplan.Name = "tabPage_ProjektAlarmAktivZeitplan";
            // 
            // groupBox_AktivZeitplan
            // 
            this.groupBox_AktivZeitplan.Controls.Add(this.checkBox_AP_Werktag);
            this.groupBox_AktivZeitplan.Controls.Add(this.checkBox_AP_Feiertag);
            this.groupBox_AktivZeitplan.Controls.Add(this.checkBox_AP_Sonntag);
            this.groupBox_AktivZeitplan.Controls.Add(this.checkBox_AP_Samstag);
            this.groupBox_AktivZeitplan.Controls.Add(this.checkBox_AP_Freitag);
            this.groupBox_AktivZeitplan.Controls.Add(this.checkBox_AP_Donnerstag);
            this.groupBox_AktivZeitplan.Controls.Add(this.checkBox_AP_Mittwoch);
            this.groupBox_AktivZeitplan.Controls.Add(this.checkBox_AP_Dienstag);
            this.groupBox_AktivZeitplan.Controls.Add(this.checkBox_AP_Montag);
            this.groupBox_AktivZeitplan.Controls.Add(this.label2);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_WerktagBis);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_WerktagVon);
            this.groupBox_AktivZeitplan.Controls.Add(this.label4);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_FeiertagBis);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_FeiertagVon);
            this.groupBox_AktivZeitplan.Controls.Add(this.label6);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_SonntagBis);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_SonntagVon);
            this.groupBox_AktivZeitplan.Controls.Add(this.label8);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_SamstagBis);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_SamstagVon);
            this.groupBox_AktivZeitplan.Controls.Add(this.label10);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_FreitagBis);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_FreitagVon);
            this.groupBox_AktivZeitplan.Controls.Add(this.label12);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_DonnerstagBis);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_DonnerstagVon);
            this.groupBox_AktivZeitplan.Controls.Add(this.label14);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_MittwochBis);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_MittwochVon);
            this.groupBox_AktivZeitplan.Controls.Add(this.label17);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_DienstagBis);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_DienstagVon);
            this.groupBox_AktivZeitplan.Controls.Add(this.label18);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_MontagBis);
            this.groupBox_AktivZeitplan.Controls.Add(this.dateTimePicker_AP_MontagVon);
            resources.ApplyResources(this.groupBox_AktivZeitplan, "groupBox_AktivZeitplan");
            this.groupBox_AktivZeitplan.Name = "groupBox_AktivZeitplan";
            this.groupBox_AktivZeitplan.TabStop = false;
            // 
            // checkBox_AP_Werktag
            // 
            resources.ApplyResources(this.checkBox_AP_Werktag, "checkBox_AP_Werktag");
            this.checkBox_AP_Werktag.Name = "checkBox_AP_Werktag";
            this.checkBox_AP_Werktag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AP_Feiertag
            // 
            resources.ApplyResources(this.checkBox_AP_Feiertag, "checkBox_AP_Feiertag");
            this.checkBox_AP_Feiertag.Name = "checkBox_AP_Feiertag";
            this.checkBox_AP_Feiertag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AP_Sonntag
            // 
            resources.ApplyResources(this.checkBox_AP_Sonntag, "checkBox_AP_Sonntag");
            this.checkBox_AP_Sonntag.Checked = true;
            this.checkBox_AP_Sonntag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AP_Sonntag.Name = "checkBox_AP_Sonntag";
            this.checkBox_AP_Sonntag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AP_Samstag
            // 
            resources.ApplyResources(this.checkBox_AP_Samstag, "checkBox_AP_Samstag");
            this.checkBox_AP_Samstag.Checked = true;
            this.checkBox_AP_Samstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AP_Samstag.Name = "checkBox_AP_Samstag";
            this.checkBox_AP_Samstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AP_Freitag
            // 
            resources.ApplyResources(this.checkBox_AP_Freitag, "checkBox_AP_Freitag");
            this.checkBox_AP_Freitag.Checked = true;
            this.checkBox_AP_Freitag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AP_Freitag.Name = "checkBox_AP_Freitag";
            this.checkBox_AP_Freitag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AP_Donnerstag
            // 
            resources.ApplyResources(this.checkBox_AP_Donnerstag, "checkBox_AP_Donnerstag");
            this.checkBox_AP_Donnerstag.Checked = true;
            this.checkBox_AP_Donnerstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AP_Donnerstag.Name = "checkBox_AP_Donnerstag";
            this.checkBox_AP_Donnerstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AP_Mittwoch
            // 
            resources.ApplyResources(this.checkBox_AP_Mittwoch, "checkBox_AP_Mittwoch");
            this.checkBox_AP_Mittwoch.Checked = true;
            this.checkBox_AP_Mittwoch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AP_Mittwoch.Name = "checkBox_AP_Mittwoch";
            this.checkBox_AP_Mittwoch.UseVisualStyleBackColor = true;
            // 
            // checkBox_AP_Dienstag
            // 
            resources.ApplyResources(this.checkBox_AP_Dienstag, "checkBox_AP_Dienstag");
            this.checkBox_AP_Dienstag.Checked = true;
            this.checkBox_AP_Dienstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AP_Dienstag.Name = "checkBox_AP_Dienstag";
            this.checkBox_AP_Dienstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AP_Montag
            // 
            resources.ApplyResources(this.checkBox_AP_Montag, "checkBox_AP_Montag");
            this.checkBox_AP_Montag.Checked = true;
            this.checkBox_AP_Montag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AP_Montag.Name = "checkBox_AP_Montag";
            this.checkBox_AP_Montag.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dateTimePicker_AP_WerktagBis
            // 
            this.dateTimePicker_AP_WerktagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_WerktagBis, "dateTimePicker_AP_WerktagBis");
            this.dateTimePicker_AP_WerktagBis.Name = "dateTimePicker_AP_WerktagBis";
            this.dateTimePicker_AP_WerktagBis.ShowUpDown = true;
            this.dateTimePicker_AP_WerktagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AP_WerktagVon
            // 
            this.dateTimePicker_AP_WerktagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_WerktagVon, "dateTimePicker_AP_WerktagVon");
            this.dateTimePicker_AP_WerktagVon.Name = "dateTimePicker_AP_WerktagVon";
            this.dateTimePicker_AP_WerktagVon.ShowUpDown = true;
            this.dateTimePicker_AP_WerktagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // dateTimePicker_AP_FeiertagBis
            // 
            this.dateTimePicker_AP_FeiertagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_FeiertagBis, "dateTimePicker_AP_FeiertagBis");
            this.dateTimePicker_AP_FeiertagBis.Name = "dateTimePicker_AP_FeiertagBis";
            this.dateTimePicker_AP_FeiertagBis.ShowUpDown = true;
            this.dateTimePicker_AP_FeiertagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AP_FeiertagVon
            // 
            this.dateTimePicker_AP_FeiertagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_FeiertagVon, "dateTimePicker_AP_FeiertagVon");
            this.dateTimePicker_AP_FeiertagVon.Name = "dateTimePicker_AP_FeiertagVon";
            this.dateTimePicker_AP_FeiertagVon.ShowUpDown = true;
            this.dateTimePicker_AP_FeiertagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // dateTimePicker_AP_SonntagBis
            // 
            this.dateTimePicker_AP_SonntagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_SonntagBis, "dateTimePicker_AP_SonntagBis");
            this.dateTimePicker_AP_SonntagBis.Name = "dateTimePicker_AP_SonntagBis";
            this.dateTimePicker_AP_SonntagBis.ShowUpDown = true;
            this.dateTimePicker_AP_SonntagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AP_SonntagVon
            // 
            this.dateTimePicker_AP_SonntagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_SonntagVon, "dateTimePicker_AP_SonntagVon");
            this.dateTimePicker_AP_SonntagVon.Name = "dateTimePicker_AP_SonntagVon";
            this.dateTimePicker_AP_SonntagVon.ShowUpDown = true;
            this.dateTimePicker_AP_SonntagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // dateTimePicker_AP_SamstagBis
            // 
            this.dateTimePicker_AP_SamstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_SamstagBis, "dateTimePicker_AP_SamstagBis");
            this.dateTimePicker_AP_SamstagBis.Name = "dateTimePicker_AP_SamstagBis";
            this.dateTimePicker_AP_SamstagBis.ShowUpDown = true;
            this.dateTimePicker_AP_SamstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AP_SamstagVon
            // 
            this.dateTimePicker_AP_SamstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_SamstagVon, "dateTimePicker_AP_SamstagVon");
            this.dateTimePicker_AP_SamstagVon.Name = "dateTimePicker_AP_SamstagVon";
            this.dateTimePicker_AP_SamstagVon.ShowUpDown = true;
            this.dateTimePicker_AP_SamstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // dateTimePicker_AP_FreitagBis
            // 
            this.dateTimePicker_AP_FreitagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_FreitagBis, "dateTimePicker_AP_FreitagBis");
            this.dateTimePicker_AP_FreitagBis.Name = "dateTimePicker_AP_FreitagBis";
            this.dateTimePicker_AP_FreitagBis.ShowUpDown = true;
            this.dateTimePicker_AP_FreitagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AP_FreitagVon
            // 
            this.dateTimePicker_AP_FreitagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_FreitagVon, "dateTimePicker_AP_FreitagVon");
            this.dateTimePicker_AP_FreitagVon.Name = "dateTimePicker_AP_FreitagVon";
            this.dateTimePicker_AP_FreitagVon.ShowUpDown = true;
            this.dateTimePicker_AP_FreitagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // dateTimePicker_AP_DonnerstagBis
            // 
            this.dateTimePicker_AP_DonnerstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_DonnerstagBis, "dateTimePicker_AP_DonnerstagBis");
            this.dateTimePicker_AP_DonnerstagBis.Name = "dateTimePicker_AP_DonnerstagBis";
            this.dateTimePicker_AP_DonnerstagBis.ShowUpDown = true;
            this.dateTimePicker_AP_DonnerstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AP_DonnerstagVon
            // 
            this.dateTimePicker_AP_DonnerstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_DonnerstagVon, "dateTimePicker_AP_DonnerstagVon");
            this.dateTimePicker_AP_DonnerstagVon.Name = "dateTimePicker_AP_DonnerstagVon";
            this.dateTimePicker_AP_DonnerstagVon.ShowUpDown = true;
            this.dateTimePicker_AP_DonnerstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // dateTimePicker_AP_MittwochBis
            // 
            this.dateTimePicker_AP_MittwochBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_MittwochBis, "dateTimePicker_AP_MittwochBis");
            this.dateTimePicker_AP_MittwochBis.Name = "dateTimePicker_AP_MittwochBis";
            this.dateTimePicker_AP_MittwochBis.ShowUpDown = true;
            this.dateTimePicker_AP_MittwochBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AP_MittwochVon
            // 
            this.dateTimePicker_AP_MittwochVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_MittwochVon, "dateTimePicker_AP_MittwochVon");
            this.dateTimePicker_AP_MittwochVon.Name = "dateTimePicker_AP_MittwochVon";
            this.dateTimePicker_AP_MittwochVon.ShowUpDown = true;
            this.dateTimePicker_AP_MittwochVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // dateTimePicker_AP_DienstagBis
            // 
            this.dateTimePicker_AP_DienstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_DienstagBis, "dateTimePicker_AP_DienstagBis");
            this.dateTimePicker_AP_DienstagBis.Name = "dateTimePicker_AP_DienstagBis";
            this.dateTimePicker_AP_DienstagBis.ShowUpDown = true;
            this.dateTimePicker_AP_DienstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AP_DienstagVon
            // 
            this.dateTimePicker_AP_DienstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_DienstagVon, "dateTimePicker_AP_DienstagVon");
            this.dateTimePicker_AP_DienstagVon.Name = "dateTimePicker_AP_DienstagVon";
            this.dateTimePicker_AP_DienstagVon.ShowUpDown = true;
            this.dateTimePicker_AP_DienstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // dateTimePicker_AP_MontagBis
            // 
            this.dateTimePicker_AP_MontagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_MontagBis, "dateTimePicker_AP_MontagBis");
            this.dateTimePicker_AP_MontagBis.Name = "dateTimePicker_AP_MontagBis";
            this.dateTimePicker_AP_MontagBis.ShowUpDown = true;
            this.dateTimePicker_AP_MontagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AP_MontagVon
            // 
            this.dateTimePicker_AP_MontagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker_AP_MontagVon, "dateTimePicker_AP_MontagVon");
            this.dateTimePicker_AP_MontagVon.Name = "dateTimePicker_AP_MontagVon";
            this.dateTimePicker_AP_MontagVon.ShowUpDown = true;
            this.dateTimePicker_AP_MontagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // tabPage_AlarmweiterleitungPerEmail
            // 
            this.tabPage_AlarmweiterleitungPerEmail.Controls.Add(this.groupBox_Empfaenger);
            this.tabPage_AlarmweiterleitungPerEmail.Controls.Add(this.groupBox_MailZeitplan);
            this.tabPage_AlarmweiterleitungPerEmail.Controls.Add(this.groupBox_SMTP);
            resources.ApplyResources(this.tabPage_AlarmweiterleitungPerEmail, "tabPage_AlarmweiterleitungPerEmail");
            this.tabPage_AlarmweiterleitungPerEmail.Name = "tabPage_AlarmweiterleitungPerEmail";
            this.tabPage_AlarmweiterleitungPerEmail.UseVisualStyleBackColor = true;
            // 
            // tabPage_AlarmweiterleitungPerSMS
            // 
            this.tabPage_AlarmweiterleitungPerSMS.Controls.Add(this.groupBox3);
            this.tabPage_AlarmweiterleitungPerSMS.Controls.Add(this.groupBox2);
            this.tabPage_AlarmweiterleitungPerSMS.Controls.Add(this.groupBox_SmsZeitplan);
            resources.ApplyResources(this.tabPage_AlarmweiterleitungPerSMS, "tabPage_AlarmweiterleitungPerSMS");
            this.tabPage_AlarmweiterleitungPerSMS.Name = "tabPage_AlarmweiterleitungPerSMS";
            this.tabPage_AlarmweiterleitungPerSMS.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBox10);
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Controls.Add(this.label28);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // checkBox10
            // 
            resources.ApplyResources(this.checkBox10, "checkBox10");
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // groupBox_SmsZeitplan
            // 
            this.groupBox_SmsZeitplan.Controls.Add(this.checkBox1);
            this.groupBox_SmsZeitplan.Controls.Add(this.checkBox2);
            this.groupBox_SmsZeitplan.Controls.Add(this.checkBox3);
            this.groupBox_SmsZeitplan.Controls.Add(this.checkBox4);
            this.groupBox_SmsZeitplan.Controls.Add(this.checkBox5);
            this.groupBox_SmsZeitplan.Controls.Add(this.checkBox6);
            this.groupBox_SmsZeitplan.Controls.Add(this.checkBox7);
            this.groupBox_SmsZeitplan.Controls.Add(this.checkBox8);
            this.groupBox_SmsZeitplan.Controls.Add(this.checkBox_SmsMontag);
            this.groupBox_SmsZeitplan.Controls.Add(this.label19);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker1);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker2);
            this.groupBox_SmsZeitplan.Controls.Add(this.label20);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker3);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker4);
            this.groupBox_SmsZeitplan.Controls.Add(this.label21);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker5);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker6);
            this.groupBox_SmsZeitplan.Controls.Add(this.label22);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker7);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker8);
            this.groupBox_SmsZeitplan.Controls.Add(this.label23);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker9);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker10);
            this.groupBox_SmsZeitplan.Controls.Add(this.label24);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker11);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker12);
            this.groupBox_SmsZeitplan.Controls.Add(this.label25);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker13);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker14);
            this.groupBox_SmsZeitplan.Controls.Add(this.label26);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker15);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker16);
            this.groupBox_SmsZeitplan.Controls.Add(this.label27);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker17);
            this.groupBox_SmsZeitplan.Controls.Add(this.dateTimePicker18);
            resources.ApplyResources(this.groupBox_SmsZeitplan, "groupBox_SmsZeitplan");
            this.groupBox_SmsZeitplan.Name = "groupBox_SmsZeitplan";
            this.groupBox_SmsZeitplan.TabStop = false;
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Checked = true;
            this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            resources.ApplyResources(this.checkBox4, "checkBox4");
            this.checkBox4.Checked = true;
            this.checkBox4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            resources.ApplyResources(this.checkBox5, "checkBox5");
            this.checkBox5.Checked = true;
            this.checkBox5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // checkBox6
            // 
            resources.ApplyResources(this.checkBox6, "checkBox6");
            this.checkBox6.Checked = true;
            this.checkBox6.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.UseVisualStyleBackColor = true;
            // 
            // checkBox7
            // 
            resources.ApplyResources(this.checkBox7, "checkBox7");
            this.checkBox7.Checked = true;
            this.checkBox7.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.UseVisualStyleBackColor = true;
            // 
            // checkBox8
            // 
            resources.ApplyResources(this.checkBox8, "checkBox8");
            this.checkBox8.Checked = true;
            this.checkBox8.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.UseVisualStyleBackColor = true;
            // 
            // checkBox_SmsMontag
            // 
            resources.ApplyResources(this.checkBox_SmsMontag, "checkBox_SmsMontag");
            this.checkBox_SmsMontag.Checked = true;
            this.checkBox_SmsMontag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_SmsMontag.Name = "checkBox_SmsMontag";
            this.checkBox_SmsMontag.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.dateTimePicker1.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker2, "dateTimePicker2");
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.ShowUpDown = true;
            this.dateTimePicker2.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // dateTimePicker3
            // 
            this.dateTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker3, "dateTimePicker3");
            this.dateTimePicker3.Name = "dateTimePicker3";
            this.dateTimePicker3.ShowUpDown = true;
            this.dateTimePicker3.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker4
            // 
            this.dateTimePicker4.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker4, "dateTimePicker4");
            this.dateTimePicker4.Name = "dateTimePicker4";
            this.dateTimePicker4.ShowUpDown = true;
            this.dateTimePicker4.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // dateTimePicker5
            // 
            this.dateTimePicker5.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker5, "dateTimePicker5");
            this.dateTimePicker5.Name = "dateTimePicker5";
            this.dateTimePicker5.ShowUpDown = true;
            this.dateTimePicker5.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker6
            // 
            this.dateTimePicker6.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker6, "dateTimePicker6");
            this.dateTimePicker6.Name = "dateTimePicker6";
            this.dateTimePicker6.ShowUpDown = true;
            this.dateTimePicker6.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // dateTimePicker7
            // 
            this.dateTimePicker7.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker7, "dateTimePicker7");
            this.dateTimePicker7.Name = "dateTimePicker7";
            this.dateTimePicker7.ShowUpDown = true;
            this.dateTimePicker7.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker8
            // 
            this.dateTimePicker8.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker8, "dateTimePicker8");
            this.dateTimePicker8.Name = "dateTimePicker8";
            this.dateTimePicker8.ShowUpDown = true;
            this.dateTimePicker8.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // dateTimePicker9
            // 
            this.dateTimePicker9.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker9, "dateTimePicker9");
            this.dateTimePicker9.Name = "dateTimePicker9";
            this.dateTimePicker9.ShowUpDown = true;
            this.dateTimePicker9.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker10
            // 
            this.dateTimePicker10.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker10, "dateTimePicker10");
            this.dateTimePicker10.Name = "dateTimePicker10";
            this.dateTimePicker10.ShowUpDown = true;
            this.dateTimePicker10.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // dateTimePicker11
            // 
            this.dateTimePicker11.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker11, "dateTimePicker11");
            this.dateTimePicker11.Name = "dateTimePicker11";
            this.dateTimePicker11.ShowUpDown = true;
            this.dateTimePicker11.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker12
            // 
            this.dateTimePicker12.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker12, "dateTimePicker12");
            this.dateTimePicker12.Name = "dateTimePicker12";
            this.dateTimePicker12.ShowUpDown = true;
            this.dateTimePicker12.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // dateTimePicker13
            // 
            this.dateTimePicker13.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker13, "dateTimePicker13");
            this.dateTimePicker13.Name = "dateTimePicker13";
            this.dateTimePicker13.ShowUpDown = true;
            this.dateTimePicker13.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker14
            // 
            this.dateTimePicker14.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker14, "dateTimePicker14");
            this.dateTimePicker14.Name = "dateTimePicker14";
            this.dateTimePicker14.ShowUpDown = true;
            this.dateTimePicker14.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // dateTimePicker15
            // 
            this.dateTimePicker15.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker15, "dateTimePicker15");
            this.dateTimePicker15.Name = "dateTimePicker15";
            this.dateTimePicker15.ShowUpDown = true;
            this.dateTimePicker15.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker16
            // 
            this.dateTimePicker16.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker16, "dateTimePicker16");
            this.dateTimePicker16.Name = "dateTimePicker16";
            this.dateTimePicker16.ShowUpDown = true;
            this.dateTimePicker16.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.Name = "label27";
            // 
            // dateTimePicker17
            // 
            this.dateTimePicker17.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker17, "dateTimePicker17");
            this.dateTimePicker17.Name = "dateTimePicker17";
            this.dateTimePicker17.ShowUpDown = true;
            this.dateTimePicker17.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker18
            // 
            this.dateTimePicker18.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            resources.ApplyResources(this.dateTimePicker18, "dateTimePicker18");
            this.dateTimePicker18.Name = "dateTimePicker18";
            this.dateTimePicker18.ShowUpDown = true;
            this.dateTimePicker18.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // timer_HidePassword
            // 
            this.timer_HidePassword.Interval = 5000;
            this.timer_HidePassword.Tick += new System.EventHandler(this.Timer_HidePassword_Tick);
            // 
            // button_GenerateAlarms
            // 
            this.button_GenerateAlarms.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.button_GenerateAlarms.DialogResult = System.Windows.Forms.DialogResult.Yes;
            resources.ApplyResources(this.button_GenerateAlarms, "button_GenerateAlarms");
            this.button_GenerateAlarms.Name = "button_GenerateAlarms";
            this.button_GenerateAlarms.UseVisualStyleBackColor = false;
            this.button_GenerateAlarms.Click += new System.EventHandler(this.Button_GenerateAlarms_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox3);
            this.groupBox3.Controls.Add(this.label30);
            this.groupBox3.Controls.Add(this.textBox4);
            this.groupBox3.Controls.Add(this.label31);
            this.groupBox3.Controls.Add(this.textBox6);
            this.groupBox3.Controls.Add(this.label33);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // textBox3
            // 
            resources.ApplyResources(this.textBox3, "textBox3");
            this.textBox3.Name = "textBox3";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // textBox4
            // 
            resources.ApplyResources(this.textBox4, "textBox4");
            this.textBox4.Name = "textBox4";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // textBox6
            // 
            resources.ApplyResources(this.textBox6, "textBox6");
            this.textBox6.Name = "textBox6";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // Form_Project_Alarm_Config
            // 
            this.AcceptButton = this.button_Übernehmen;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.Controls.Add(this.button_GenerateAlarms);
            this.Controls.Add(this.tabControl_ProjectAlarm);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Übernehmen);
            this.Name = "Form_Project_Alarm_Config";
            this.groupBox_MailZeitplan.ResumeLayout(false);
            this.groupBox_MailZeitplan.PerformLayout();
            this.groupBox_SMTP.ResumeLayout(false);
            this.groupBox_SMTP.PerformLayout();
            this.groupBox_Empfaenger.ResumeLayout(false);
            this.groupBox_Empfaenger.PerformLayout();
            this.tabControl_ProjectAlarm.ResumeLayout(false);
            this.tabPage_ProjektAlarmAktivZeitplan.ResumeLayout(false);
            this.groupBox_AktivZeitplan.ResumeLayout(false);
            this.groupBox_AktivZeitplan.PerformLayout();
            this.tabPage_AlarmweiterleitungPerEmail.ResumeLayout(false);
            this.tabPage_AlarmweiterleitungPerSMS.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox_SmsZeitplan.ResumeLayout(false);
            this.groupBox_SmsZeitplan.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.GroupBox groupBox_MailZeitplan;
        public System.Windows.Forms.CheckBox checkBox_Werktag;
        public System.Windows.Forms.CheckBox checkBox_Feiertag;
        public System.Windows.Forms.CheckBox checkBox_Sonntag;
        public System.Windows.Forms.CheckBox checkBox_Samstag;
        public System.Windows.Forms.CheckBox checkBox_Freitag;
        public System.Windows.Forms.CheckBox checkBox_Donnerstag;
        public System.Windows.Forms.CheckBox checkBox_Mittwoch;
        public System.Windows.Forms.CheckBox checkBox_Dienstag;
        public System.Windows.Forms.CheckBox checkBox_Montag;
        private System.Windows.Forms.Label label16;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WerktagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WerktagVon;
        private System.Windows.Forms.Label label15;
        public System.Windows.Forms.DateTimePicker dateTimePicker_FeiertagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_FeiertagVon;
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
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.DateTimePicker dateTimePicker_MontagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_MontagVon;
        private System.Windows.Forms.Button button_Übernehmen;
        private System.Windows.Forms.GroupBox groupBox_SMTP;
        private System.Windows.Forms.TextBox textBox_SMTP_EmailAddress;
        private System.Windows.Forms.Label label_SMTP_EmailAddress;
        private System.Windows.Forms.TextBox textBox_SMTP_Server;
        private System.Windows.Forms.Label label_SMTP_Server;
        private System.Windows.Forms.TextBox textBox_SMTP_Password;
        private System.Windows.Forms.Label label_SMTP_Password;
        private System.Windows.Forms.TextBox textBox_SMTP_Benutzername;
        private System.Windows.Forms.Label label_SMTP_Benutzername;
        private System.Windows.Forms.GroupBox groupBox_Empfaenger;
        private System.Windows.Forms.CheckBox checkBox_SendMailActive;
        private System.Windows.Forms.TextBox textBox_Empfänger_Emailadresse;
        private System.Windows.Forms.Label label_Empfänger_Email;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.TextBox textBox_Port;
        private System.Windows.Forms.Label label_Port;
        private System.Windows.Forms.CheckBox checkBox_SSL;
        private System.Windows.Forms.TabControl tabControl_ProjectAlarm;
        private System.Windows.Forms.TabPage tabPage_ProjektAlarmAktivZeitplan;
        public System.Windows.Forms.GroupBox groupBox_AktivZeitplan;
        public System.Windows.Forms.CheckBox checkBox_AP_Werktag;
        public System.Windows.Forms.CheckBox checkBox_AP_Feiertag;
        public System.Windows.Forms.CheckBox checkBox_AP_Sonntag;
        public System.Windows.Forms.CheckBox checkBox_AP_Samstag;
        public System.Windows.Forms.CheckBox checkBox_AP_Freitag;
        public System.Windows.Forms.CheckBox checkBox_AP_Donnerstag;
        public System.Windows.Forms.CheckBox checkBox_AP_Mittwoch;
        public System.Windows.Forms.CheckBox checkBox_AP_Dienstag;
        public System.Windows.Forms.CheckBox checkBox_AP_Montag;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_WerktagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_WerktagVon;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_FeiertagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_FeiertagVon;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_SonntagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_SonntagVon;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_SamstagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_SamstagVon;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_FreitagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_FreitagVon;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_DonnerstagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_DonnerstagVon;
        private System.Windows.Forms.Label label14;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_MittwochBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_MittwochVon;
        private System.Windows.Forms.Label label17;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_DienstagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_DienstagVon;
        private System.Windows.Forms.Label label18;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_MontagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AP_MontagVon;
        private System.Windows.Forms.TabPage tabPage_AlarmweiterleitungPerEmail;
        private System.Windows.Forms.Timer timer_HidePassword;
        private System.Windows.Forms.Button button_GenerateAlarms;
        private System.Windows.Forms.TabPage tabPage_AlarmweiterleitungPerSMS;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBox10;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label28;
        public System.Windows.Forms.GroupBox groupBox_SmsZeitplan;
        public System.Windows.Forms.CheckBox checkBox1;
        public System.Windows.Forms.CheckBox checkBox2;
        public System.Windows.Forms.CheckBox checkBox3;
        public System.Windows.Forms.CheckBox checkBox4;
        public System.Windows.Forms.CheckBox checkBox5;
        public System.Windows.Forms.CheckBox checkBox6;
        public System.Windows.Forms.CheckBox checkBox7;
        public System.Windows.Forms.CheckBox checkBox8;
        public System.Windows.Forms.CheckBox checkBox_SmsMontag;
        private System.Windows.Forms.Label label19;
        public System.Windows.Forms.DateTimePicker dateTimePicker1;
        public System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.Label label20;
        public System.Windows.Forms.DateTimePicker dateTimePicker3;
        public System.Windows.Forms.DateTimePicker dateTimePicker4;
        private System.Windows.Forms.Label label21;
        public System.Windows.Forms.DateTimePicker dateTimePicker5;
        public System.Windows.Forms.DateTimePicker dateTimePicker6;
        private System.Windows.Forms.Label label22;
        public System.Windows.Forms.DateTimePicker dateTimePicker7;
        public System.Windows.Forms.DateTimePicker dateTimePicker8;
        private System.Windows.Forms.Label label23;
        public System.Windows.Forms.DateTimePicker dateTimePicker9;
        public System.Windows.Forms.DateTimePicker dateTimePicker10;
        private System.Windows.Forms.Label label24;
        public System.Windows.Forms.DateTimePicker dateTimePicker11;
        public System.Windows.Forms.DateTimePicker dateTimePicker12;
        private System.Windows.Forms.Label label25;
        public System.Windows.Forms.DateTimePicker dateTimePicker13;
        public System.Windows.Forms.DateTimePicker dateTimePicker14;
        private System.Windows.Forms.Label label26;
        public System.Windows.Forms.DateTimePicker dateTimePicker15;
        public System.Windows.Forms.DateTimePicker dateTimePicker16;
        private System.Windows.Forms.Label label27;
        public System.Windows.Forms.DateTimePicker dateTimePicker17;
        public System.Windows.Forms.DateTimePicker dateTimePicker18;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.Label label33;
    }
}
