namespace Seldarel.AlnoNex
{
    partial class Form_Grenzwerteingabe
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Grenzwerteingabe));
            this.button_Übernehmen = new System.Windows.Forms.Button();
            this.button_abbrechen = new System.Windows.Forms.Button();
            this.label_what = new System.Windows.Forms.Label();
            this.checkBox_Alarmmelder = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.textBox_AlarmMaximum = new System.Windows.Forms.TextBox();
            this.checkBox_doAllChannelInSite = new System.Windows.Forms.CheckBox();
            this.checkBox_doAllChannelInModuleGroup = new System.Windows.Forms.CheckBox();
            this.groupBox_Funktionen = new System.Windows.Forms.GroupBox();
            this.groupBox_AlarmZeitplan = new System.Windows.Forms.GroupBox();
            this.checkBox_AlarmWerktag = new System.Windows.Forms.CheckBox();
            this.checkBox_AlarmFeiertag = new System.Windows.Forms.CheckBox();
            this.checkBox_AlarmSonntag = new System.Windows.Forms.CheckBox();
            this.checkBox_AlarmSamstag = new System.Windows.Forms.CheckBox();
            this.checkBox_AlarmFreitag = new System.Windows.Forms.CheckBox();
            this.checkBox_AlarmDonnerstag = new System.Windows.Forms.CheckBox();
            this.checkBox_AlarmMittwoch = new System.Windows.Forms.CheckBox();
            this.checkBox_AlarmDienstag = new System.Windows.Forms.CheckBox();
            this.checkBox_AlarmMontag = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.dateTimePicker_AlarmWerktagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AlarmWerktagVon = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.dateTimePicker_AlarmFeiertagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AlarmFeiertagVon = new System.Windows.Forms.DateTimePicker();
            this.label13 = new System.Windows.Forms.Label();
            this.dateTimePicker_AlarmSontagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AlarmSontagVon = new System.Windows.Forms.DateTimePicker();
            this.label11 = new System.Windows.Forms.Label();
            this.dateTimePicker_AlarmSamstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AlarmSamstagVon = new System.Windows.Forms.DateTimePicker();
            this.label9 = new System.Windows.Forms.Label();
            this.dateTimePicker_AlarmFreitagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AlarmFreitagVon = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.dateTimePicker_AlarmDonnerstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AlarmDonnerstagVon = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.dateTimePicker_AlarmMittwochBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AlarmMittwochVon = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePicker_AlarmDienstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AlarmDienstagVon = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker_AlarmMontagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_AlarmMontagVon = new System.Windows.Forms.DateTimePicker();
            this.textBox_AlarmVerzögerung = new System.Windows.Forms.TextBox();
            this.label_AlarmVerzögerung = new System.Windows.Forms.Label();
            this.textBox_AlarmMinimum = new System.Windows.Forms.TextBox();
            this.label_AlarmMaximum = new System.Windows.Forms.Label();
            this.label_AlarmMinimum = new System.Windows.Forms.Label();
            this.groupBox_WarnungZeitplan = new System.Windows.Forms.GroupBox();
            this.checkBox_WarnungWerktag = new System.Windows.Forms.CheckBox();
            this.checkBox_WarnungFeiertag = new System.Windows.Forms.CheckBox();
            this.checkBox_WarnungSonntag = new System.Windows.Forms.CheckBox();
            this.checkBox_WarnungSamstag = new System.Windows.Forms.CheckBox();
            this.checkBox_WarnungFreitag = new System.Windows.Forms.CheckBox();
            this.checkBox_WarnungDonnerstag = new System.Windows.Forms.CheckBox();
            this.checkBox_WarnungMittwoch = new System.Windows.Forms.CheckBox();
            this.checkBox_WarnungDienstag = new System.Windows.Forms.CheckBox();
            this.checkBox_WarnungMontag = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePicker_WarnungWerktagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_WarnungWerktagVon = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.dateTimePicker_WarnungFeiertagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_WarnungFeiertagVon = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.dateTimePicker_WarnungSonntagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_WarnungSonntagVon = new System.Windows.Forms.DateTimePicker();
            this.label8 = new System.Windows.Forms.Label();
            this.dateTimePicker_WarnungSamstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_WarnungSamstagVon = new System.Windows.Forms.DateTimePicker();
            this.label10 = new System.Windows.Forms.Label();
            this.dateTimePicker_WarnungFreitagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_WarnungFreitagVon = new System.Windows.Forms.DateTimePicker();
            this.label12 = new System.Windows.Forms.Label();
            this.dateTimePicker_WarnungDonnerstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_WarnungDonnerstagVon = new System.Windows.Forms.DateTimePicker();
            this.label14 = new System.Windows.Forms.Label();
            this.dateTimePicker_WarnungMittwochBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_WarnungMittwochVon = new System.Windows.Forms.DateTimePicker();
            this.label17 = new System.Windows.Forms.Label();
            this.dateTimePicker_WarnungDiesnstagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_WarnungDiesnstagVon = new System.Windows.Forms.DateTimePicker();
            this.label18 = new System.Windows.Forms.Label();
            this.dateTimePicker_WarnungMontagBis = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_WarnungMontagVon = new System.Windows.Forms.DateTimePicker();
            this.textBox_WarnungVerzögerung = new System.Windows.Forms.TextBox();
            this.label_WarnungVerzögerung = new System.Windows.Forms.Label();
            this.textBox_WarnungMaximum = new System.Windows.Forms.TextBox();
            this.textBox_WarnungMinimum = new System.Windows.Forms.TextBox();
            this.label_WarnungMaximum = new System.Windows.Forms.Label();
            this.label_WarnungMinimum = new System.Windows.Forms.Label();
            this.groupBox_Alarm = new System.Windows.Forms.GroupBox();
            this.checkBox_AlarmAktiv = new System.Windows.Forms.CheckBox();
            this.groupBox_Warnung = new System.Windows.Forms.GroupBox();
            this.checkBox_WarnungAktiv = new System.Windows.Forms.CheckBox();
            this.groupBox_Funktionen.SuspendLayout();
            this.groupBox_AlarmZeitplan.SuspendLayout();
            this.groupBox_WarnungZeitplan.SuspendLayout();
            this.groupBox_Alarm.SuspendLayout();
            this.groupBox_Warnung.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_Übernehmen
            // 
            resources.ApplyResources(this.button_Übernehmen, "button_Übernehmen");
            this.button_Übernehmen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Übernehmen.Name = "button_Übernehmen";
            this.toolTip.SetToolTip(this.button_Übernehmen, resources.GetString("button_Übernehmen.ToolTip"));
            this.button_Übernehmen.UseVisualStyleBackColor = true;
            this.button_Übernehmen.Click += new System.EventHandler(this.Button_Übernehmen_Click);
            // 
            // button_abbrechen
            // 
            resources.ApplyResources(this.button_abbrechen, "button_abbrechen");
            this.button_abbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_abbrechen.Name = "button_abbrechen";
            this.toolTip.SetToolTip(this.button_abbrechen, resources.GetString("button_abbrechen.ToolTip"));
            this.button_abbrechen.UseVisualStyleBackColor = true;
            // 
            // label_what
            // 
            resources.ApplyResources(this.label_what, "label_what");
            this.label_what.AutoEllipsis = true;
            this.label_what.ImageKey = language.Signalqualität;
            this.label_what.Name = "label_what";
            this.toolTip.SetToolTip(this.label_what, resources.GetString("label_what.ToolTip"));
            // 
            // checkBox_Alarmmelder
            // 
            resources.ApplyResources(this.checkBox_Alarmmelder, "checkBox_Alarmmelder");
            this.checkBox_Alarmmelder.ImageKey = language.Signalqualität;
            this.checkBox_Alarmmelder.Name = "checkBox_Alarmmelder";
            this.toolTip.SetToolTip(this.checkBox_Alarmmelder, resources.GetString("checkBox_Alarmmelder.ToolTip"));
            this.checkBox_Alarmmelder.UseVisualStyleBackColor = true;
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 200;
            this.toolTip.AutoPopDelay = 15000;
            this.toolTip.InitialDelay = 200;
            this.toolTip.ReshowDelay = 40;
            // 
            // textBox_AlarmMaximum
            // 
            resources.ApplyResources(this.textBox_AlarmMaximum, "textBox_AlarmMaximum");
            this.textBox_AlarmMaximum.Name = "textBox_AlarmMaximum";
            this.toolTip.SetToolTip(this.textBox_AlarmMaximum, language.Signalqualität);
            this.textBox_AlarmMaximum.TextChanged += new System.EventHandler(this.TextBox_GW_TextChanged);
            this.textBox_AlarmMaximum.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_GW_Validating);
            // 
            // checkBox_doAllChannelInSite
            // 
            resources.ApplyResources(this.checkBox_doAllChannelInSite, "checkBox_doAllChannelInSite");
            this.checkBox_doAllChannelInSite.AutoEllipsis = true;
            this.checkBox_doAllChannelInSite.ImageKey = language.Signalqualität;
            this.checkBox_doAllChannelInSite.Name = "checkBox_doAllChannelInSite";
            this.toolTip.SetToolTip(this.checkBox_doAllChannelInSite, resources.GetString("checkBox_doAllChannelInSite.ToolTip"));
            this.checkBox_doAllChannelInSite.UseVisualStyleBackColor = true;
            // 
            // checkBox_doAllChannelInModuleGroup
            // 
            resources.ApplyResources(this.checkBox_doAllChannelInModuleGroup, "checkBox_doAllChannelInModuleGroup");
            this.checkBox_doAllChannelInModuleGroup.AutoEllipsis = true;
            this.checkBox_doAllChannelInModuleGroup.ImageKey = language.Signalqualität;
            this.checkBox_doAllChannelInModuleGroup.Name = "checkBox_doAllChannelInModuleGroup";
            this.toolTip.SetToolTip(this.checkBox_doAllChannelInModuleGroup, resources.GetString("checkBox_doAllChannelInModuleGroup.ToolTip"));
            this.checkBox_doAllChannelInModuleGroup.UseVisualStyleBackColor = true;
            // 
            // groupBox_Funktionen
            // 
            resources.ApplyResources(this.groupBox_Funktionen, "groupBox_Funktionen");
            this.groupBox_Funktionen.Controls.Add(this.checkBox_doAllChannelInSite);
            this.groupBox_Funktionen.Controls.Add(this.checkBox_doAllChannelInModuleGroup);
            this.groupBox_Funktionen.Controls.Add(this.checkBox_Alarmmelder);
            this.groupBox_Funktionen.Name = "groupBox_Funktionen";
            this.groupBox_Funktionen.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_Funktionen, resources.GetString("groupBox_Funktionen.ToolTip"));
            // 
            // groupBox_AlarmZeitplan
            // 
            resources.ApplyResources(this.groupBox_AlarmZeitplan, "groupBox_AlarmZeitplan");
            this.groupBox_AlarmZeitplan.Controls.Add(this.checkBox_AlarmWerktag);
            this.groupBox_AlarmZeitplan.Controls.Add(this.checkBox_AlarmFeiertag);
            this.groupBox_AlarmZeitplan.Controls.Add(this.checkBox_AlarmSonntag);
            this.groupBox_AlarmZeitplan.Controls.Add(this.checkBox_AlarmSamstag);
            this.groupBox_AlarmZeitplan.Controls.Add(this.checkBox_AlarmFreitag);
            this.groupBox_AlarmZeitplan.Controls.Add(this.checkBox_AlarmDonnerstag);
            this.groupBox_AlarmZeitplan.Controls.Add(this.checkBox_AlarmMittwoch);
            this.groupBox_AlarmZeitplan.Controls.Add(this.checkBox_AlarmDienstag);
            this.groupBox_AlarmZeitplan.Controls.Add(this.checkBox_AlarmMontag);
            this.groupBox_AlarmZeitplan.Controls.Add(this.label16);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmWerktagBis);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmWerktagVon);
            this.groupBox_AlarmZeitplan.Controls.Add(this.label15);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmFeiertagBis);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmFeiertagVon);
            this.groupBox_AlarmZeitplan.Controls.Add(this.label13);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmSontagBis);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmSontagVon);
            this.groupBox_AlarmZeitplan.Controls.Add(this.label11);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmSamstagBis);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmSamstagVon);
            this.groupBox_AlarmZeitplan.Controls.Add(this.label9);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmFreitagBis);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmFreitagVon);
            this.groupBox_AlarmZeitplan.Controls.Add(this.label7);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmDonnerstagBis);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmDonnerstagVon);
            this.groupBox_AlarmZeitplan.Controls.Add(this.label5);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmMittwochBis);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmMittwochVon);
            this.groupBox_AlarmZeitplan.Controls.Add(this.label3);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmDienstagBis);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmDienstagVon);
            this.groupBox_AlarmZeitplan.Controls.Add(this.label1);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmMontagBis);
            this.groupBox_AlarmZeitplan.Controls.Add(this.dateTimePicker_AlarmMontagVon);
            this.groupBox_AlarmZeitplan.Name = "groupBox_AlarmZeitplan";
            this.groupBox_AlarmZeitplan.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_AlarmZeitplan, resources.GetString("groupBox_AlarmZeitplan.ToolTip"));
            // 
            // checkBox_AlarmWerktag
            // 
            resources.ApplyResources(this.checkBox_AlarmWerktag, "checkBox_AlarmWerktag");
            this.checkBox_AlarmWerktag.ImageKey = language.Signalqualität;
            this.checkBox_AlarmWerktag.Name = "checkBox_AlarmWerktag";
            this.toolTip.SetToolTip(this.checkBox_AlarmWerktag, resources.GetString("checkBox_AlarmWerktag.ToolTip"));
            this.checkBox_AlarmWerktag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AlarmFeiertag
            // 
            resources.ApplyResources(this.checkBox_AlarmFeiertag, "checkBox_AlarmFeiertag");
            this.checkBox_AlarmFeiertag.ImageKey = language.Signalqualität;
            this.checkBox_AlarmFeiertag.Name = "checkBox_AlarmFeiertag";
            this.toolTip.SetToolTip(this.checkBox_AlarmFeiertag, resources.GetString("checkBox_AlarmFeiertag.ToolTip"));
            this.checkBox_AlarmFeiertag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AlarmSonntag
            // 
            resources.ApplyResources(this.checkBox_AlarmSonntag, "checkBox_AlarmSonntag");
            this.checkBox_AlarmSonntag.Checked = true;
            this.checkBox_AlarmSonntag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AlarmSonntag.ImageKey = language.Signalqualität;
            this.checkBox_AlarmSonntag.Name = "checkBox_AlarmSonntag";
            this.toolTip.SetToolTip(this.checkBox_AlarmSonntag, resources.GetString("checkBox_AlarmSonntag.ToolTip"));
            this.checkBox_AlarmSonntag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AlarmSamstag
            // 
            resources.ApplyResources(this.checkBox_AlarmSamstag, "checkBox_AlarmSamstag");
            this.checkBox_AlarmSamstag.Checked = true;
            this.checkBox_AlarmSamstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AlarmSamstag.ImageKey = language.Signalqualität;
            this.checkBox_AlarmSamstag.Name = "checkBox_AlarmSamstag";
            this.toolTip.SetToolTip(this.checkBox_AlarmSamstag, resources.GetString("checkBox_AlarmSamstag.ToolTip"));
            this.checkBox_AlarmSamstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AlarmFreitag
            // 
            resources.ApplyResources(this.checkBox_AlarmFreitag, "checkBox_AlarmFreitag");
            this.checkBox_AlarmFreitag.Checked = true;
            this.checkBox_AlarmFreitag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AlarmFreitag.ImageKey = language.Signalqualität;
            this.checkBox_AlarmFreitag.Name = "checkBox_AlarmFreitag";
            this.toolTip.SetToolTip(this.checkBox_AlarmFreitag, resources.GetString("checkBox_AlarmFreitag.ToolTip"));
            this.checkBox_AlarmFreitag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AlarmDonnerstag
            // 
            resources.ApplyResources(this.checkBox_AlarmDonnerstag, "checkBox_AlarmDonnerstag");
            this.checkBox_AlarmDonnerstag.Checked = true;
            this.checkBox_AlarmDonnerstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AlarmDonnerstag.ImageKey = language.Signalqualität;
            this.checkBox_AlarmDonnerstag.Name = "checkBox_AlarmDonnerstag";
            this.toolTip.SetToolTip(this.checkBox_AlarmDonnerstag, resources.GetString("checkBox_AlarmDonnerstag.ToolTip"));
            this.checkBox_AlarmDonnerstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AlarmMittwoch
            // 
            resources.ApplyResources(this.checkBox_AlarmMittwoch, "checkBox_AlarmMittwoch");
            this.checkBox_AlarmMittwoch.Checked = true;
            this.checkBox_AlarmMittwoch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AlarmMittwoch.ImageKey = language.Signalqualität;
            this.checkBox_AlarmMittwoch.Name = "checkBox_AlarmMittwoch";
            this.toolTip.SetToolTip(this.checkBox_AlarmMittwoch, resources.GetString("checkBox_AlarmMittwoch.ToolTip"));
            this.checkBox_AlarmMittwoch.UseVisualStyleBackColor = true;
            // 
            // checkBox_AlarmDienstag
            // 
            resources.ApplyResources(this.checkBox_AlarmDienstag, "checkBox_AlarmDienstag");
            this.checkBox_AlarmDienstag.Checked = true;
            this.checkBox_AlarmDienstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AlarmDienstag.ImageKey = language.Signalqualität;
            this.checkBox_AlarmDienstag.Name = "checkBox_AlarmDienstag";
            this.toolTip.SetToolTip(this.checkBox_AlarmDienstag, resources.GetString("checkBox_AlarmDienstag.ToolTip"));
            this.checkBox_AlarmDienstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_AlarmMontag
            // 
            resources.ApplyResources(this.checkBox_AlarmMontag, "checkBox_AlarmMontag");
            this.checkBox_AlarmMontag.Checked = true;
            this.checkBox_AlarmMontag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_AlarmMontag.ImageKey = language.Signalqualität;
            this.checkBox_AlarmMontag.Name = "checkBox_AlarmMontag";
            this.toolTip.SetToolTip(this.checkBox_AlarmMontag, resources.GetString("checkBox_AlarmMontag.ToolTip"));
            this.checkBox_AlarmMontag.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.ImageKey = language.Signalqualität;
            this.label16.Name = "label16";
            this.toolTip.SetToolTip(this.label16, resources.GetString("label16.ToolTip"));
            // 
            // dateTimePicker_AlarmWerktagBis
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmWerktagBis, "dateTimePicker_AlarmWerktagBis");
            this.dateTimePicker_AlarmWerktagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmWerktagBis.Name = "dateTimePicker_AlarmWerktagBis";
            this.dateTimePicker_AlarmWerktagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmWerktagBis, resources.GetString("dateTimePicker_AlarmWerktagBis.ToolTip"));
            this.dateTimePicker_AlarmWerktagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AlarmWerktagVon
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmWerktagVon, "dateTimePicker_AlarmWerktagVon");
            this.dateTimePicker_AlarmWerktagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmWerktagVon.Name = "dateTimePicker_AlarmWerktagVon";
            this.dateTimePicker_AlarmWerktagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmWerktagVon, resources.GetString("dateTimePicker_AlarmWerktagVon.ToolTip"));
            this.dateTimePicker_AlarmWerktagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.ImageKey = language.Signalqualität;
            this.label15.Name = "label15";
            this.toolTip.SetToolTip(this.label15, resources.GetString("label15.ToolTip"));
            // 
            // dateTimePicker_AlarmFeiertagBis
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmFeiertagBis, "dateTimePicker_AlarmFeiertagBis");
            this.dateTimePicker_AlarmFeiertagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmFeiertagBis.Name = "dateTimePicker_AlarmFeiertagBis";
            this.dateTimePicker_AlarmFeiertagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmFeiertagBis, resources.GetString("dateTimePicker_AlarmFeiertagBis.ToolTip"));
            this.dateTimePicker_AlarmFeiertagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AlarmFeiertagVon
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmFeiertagVon, "dateTimePicker_AlarmFeiertagVon");
            this.dateTimePicker_AlarmFeiertagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmFeiertagVon.Name = "dateTimePicker_AlarmFeiertagVon";
            this.dateTimePicker_AlarmFeiertagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmFeiertagVon, resources.GetString("dateTimePicker_AlarmFeiertagVon.ToolTip"));
            this.dateTimePicker_AlarmFeiertagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.ImageKey = language.Signalqualität;
            this.label13.Name = "label13";
            this.toolTip.SetToolTip(this.label13, resources.GetString("label13.ToolTip"));
            // 
            // dateTimePicker_AlarmSontagBis
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmSontagBis, "dateTimePicker_AlarmSontagBis");
            this.dateTimePicker_AlarmSontagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmSontagBis.Name = "dateTimePicker_AlarmSontagBis";
            this.dateTimePicker_AlarmSontagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmSontagBis, resources.GetString("dateTimePicker_AlarmSontagBis.ToolTip"));
            this.dateTimePicker_AlarmSontagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AlarmSontagVon
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmSontagVon, "dateTimePicker_AlarmSontagVon");
            this.dateTimePicker_AlarmSontagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmSontagVon.Name = "dateTimePicker_AlarmSontagVon";
            this.dateTimePicker_AlarmSontagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmSontagVon, resources.GetString("dateTimePicker_AlarmSontagVon.ToolTip"));
            this.dateTimePicker_AlarmSontagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.ImageKey = language.Signalqualität;
            this.label11.Name = "label11";
            this.toolTip.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // dateTimePicker_AlarmSamstagBis
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmSamstagBis, "dateTimePicker_AlarmSamstagBis");
            this.dateTimePicker_AlarmSamstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmSamstagBis.Name = "dateTimePicker_AlarmSamstagBis";
            this.dateTimePicker_AlarmSamstagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmSamstagBis, resources.GetString("dateTimePicker_AlarmSamstagBis.ToolTip"));
            this.dateTimePicker_AlarmSamstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AlarmSamstagVon
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmSamstagVon, "dateTimePicker_AlarmSamstagVon");
            this.dateTimePicker_AlarmSamstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmSamstagVon.Name = "dateTimePicker_AlarmSamstagVon";
            this.dateTimePicker_AlarmSamstagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmSamstagVon, resources.GetString("dateTimePicker_AlarmSamstagVon.ToolTip"));
            this.dateTimePicker_AlarmSamstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.ImageKey = language.Signalqualität;
            this.label9.Name = "label9";
            this.toolTip.SetToolTip(this.label9, resources.GetString("label9.ToolTip"));
            // 
            // dateTimePicker_AlarmFreitagBis
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmFreitagBis, "dateTimePicker_AlarmFreitagBis");
            this.dateTimePicker_AlarmFreitagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmFreitagBis.Name = "dateTimePicker_AlarmFreitagBis";
            this.dateTimePicker_AlarmFreitagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmFreitagBis, resources.GetString("dateTimePicker_AlarmFreitagBis.ToolTip"));
            this.dateTimePicker_AlarmFreitagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AlarmFreitagVon
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmFreitagVon, "dateTimePicker_AlarmFreitagVon");
            this.dateTimePicker_AlarmFreitagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmFreitagVon.Name = "dateTimePicker_AlarmFreitagVon";
            this.dateTimePicker_AlarmFreitagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmFreitagVon, resources.GetString("dateTimePicker_AlarmFreitagVon.ToolTip"));
            this.dateTimePicker_AlarmFreitagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ImageKey = language.Signalqualität;
            this.label7.Name = "label7";
            this.toolTip.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // dateTimePicker_AlarmDonnerstagBis
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmDonnerstagBis, "dateTimePicker_AlarmDonnerstagBis");
            this.dateTimePicker_AlarmDonnerstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmDonnerstagBis.Name = "dateTimePicker_AlarmDonnerstagBis";
            this.dateTimePicker_AlarmDonnerstagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmDonnerstagBis, resources.GetString("dateTimePicker_AlarmDonnerstagBis.ToolTip"));
            this.dateTimePicker_AlarmDonnerstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AlarmDonnerstagVon
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmDonnerstagVon, "dateTimePicker_AlarmDonnerstagVon");
            this.dateTimePicker_AlarmDonnerstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmDonnerstagVon.Name = "dateTimePicker_AlarmDonnerstagVon";
            this.dateTimePicker_AlarmDonnerstagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmDonnerstagVon, resources.GetString("dateTimePicker_AlarmDonnerstagVon.ToolTip"));
            this.dateTimePicker_AlarmDonnerstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ImageKey = language.Signalqualität;
            this.label5.Name = "label5";
            this.toolTip.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // dateTimePicker_AlarmMittwochBis
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmMittwochBis, "dateTimePicker_AlarmMittwochBis");
            this.dateTimePicker_AlarmMittwochBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmMittwochBis.Name = "dateTimePicker_AlarmMittwochBis";
            this.dateTimePicker_AlarmMittwochBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmMittwochBis, resources.GetString("dateTimePicker_AlarmMittwochBis.ToolTip"));
            this.dateTimePicker_AlarmMittwochBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AlarmMittwochVon
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmMittwochVon, "dateTimePicker_AlarmMittwochVon");
            this.dateTimePicker_AlarmMittwochVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmMittwochVon.Name = "dateTimePicker_AlarmMittwochVon";
            this.dateTimePicker_AlarmMittwochVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmMittwochVon, resources.GetString("dateTimePicker_AlarmMittwochVon.ToolTip"));
            this.dateTimePicker_AlarmMittwochVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ImageKey = language.Signalqualität;
            this.label3.Name = "label3";
            this.toolTip.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // dateTimePicker_AlarmDienstagBis
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmDienstagBis, "dateTimePicker_AlarmDienstagBis");
            this.dateTimePicker_AlarmDienstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmDienstagBis.Name = "dateTimePicker_AlarmDienstagBis";
            this.dateTimePicker_AlarmDienstagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmDienstagBis, resources.GetString("dateTimePicker_AlarmDienstagBis.ToolTip"));
            this.dateTimePicker_AlarmDienstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AlarmDienstagVon
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmDienstagVon, "dateTimePicker_AlarmDienstagVon");
            this.dateTimePicker_AlarmDienstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmDienstagVon.Name = "dateTimePicker_AlarmDienstagVon";
            this.dateTimePicker_AlarmDienstagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmDienstagVon, resources.GetString("dateTimePicker_AlarmDienstagVon.ToolTip"));
            this.dateTimePicker_AlarmDienstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = language.Signalqualität;
            this.label1.Name = "label1";
            this.toolTip.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // dateTimePicker_AlarmMontagBis
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmMontagBis, "dateTimePicker_AlarmMontagBis");
            this.dateTimePicker_AlarmMontagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmMontagBis.Name = "dateTimePicker_AlarmMontagBis";
            this.dateTimePicker_AlarmMontagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmMontagBis, resources.GetString("dateTimePicker_AlarmMontagBis.ToolTip"));
            this.dateTimePicker_AlarmMontagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_AlarmMontagVon
            // 
            resources.ApplyResources(this.dateTimePicker_AlarmMontagVon, "dateTimePicker_AlarmMontagVon");
            this.dateTimePicker_AlarmMontagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_AlarmMontagVon.Name = "dateTimePicker_AlarmMontagVon";
            this.dateTimePicker_AlarmMontagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_AlarmMontagVon, resources.GetString("dateTimePicker_AlarmMontagVon.ToolTip"));
            this.dateTimePicker_AlarmMontagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // textBox_AlarmVerzögerung
            // 
            resources.ApplyResources(this.textBox_AlarmVerzögerung, "textBox_AlarmVerzögerung");
            this.textBox_AlarmVerzögerung.Name = "textBox_AlarmVerzögerung";
            this.toolTip.SetToolTip(this.textBox_AlarmVerzögerung, resources.GetString("textBox_AlarmVerzögerung.ToolTip"));
            this.textBox_AlarmVerzögerung.TextChanged += new System.EventHandler(this.TextBox_Verzögerung_TextChanged);
            // 
            // label_AlarmVerzögerung
            // 
            resources.ApplyResources(this.label_AlarmVerzögerung, "label_AlarmVerzögerung");
            this.label_AlarmVerzögerung.ImageKey = language.Signalqualität;
            this.label_AlarmVerzögerung.Name = "label_AlarmVerzögerung";
            this.toolTip.SetToolTip(this.label_AlarmVerzögerung, resources.GetString("label_AlarmVerzögerung.ToolTip"));
            // 
            // textBox_AlarmMinimum
            // 
            resources.ApplyResources(this.textBox_AlarmMinimum, "textBox_AlarmMinimum");
            this.textBox_AlarmMinimum.Name = "textBox_AlarmMinimum";
            this.toolTip.SetToolTip(this.textBox_AlarmMinimum, resources.GetString("textBox_AlarmMinimum.ToolTip"));
            this.textBox_AlarmMinimum.TextChanged += new System.EventHandler(this.TextBox_GW_TextChanged);
            this.textBox_AlarmMinimum.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_GW_Validating);
            // 
            // label_AlarmMaximum
            // 
            resources.ApplyResources(this.label_AlarmMaximum, "label_AlarmMaximum");
            this.label_AlarmMaximum.ImageKey = language.Signalqualität;
            this.label_AlarmMaximum.Name = "label_AlarmMaximum";
            this.toolTip.SetToolTip(this.label_AlarmMaximum, resources.GetString("label_AlarmMaximum.ToolTip"));
            // 
            // label_AlarmMinimum
            // 
            resources.ApplyResources(this.label_AlarmMinimum, "label_AlarmMinimum");
            this.label_AlarmMinimum.ImageKey = language.Signalqualität;
            this.label_AlarmMinimum.Name = "label_AlarmMinimum";
            this.toolTip.SetToolTip(this.label_AlarmMinimum, resources.GetString("label_AlarmMinimum.ToolTip"));
            // 
            // groupBox_WarnungZeitplan
            // 
            resources.ApplyResources(this.groupBox_WarnungZeitplan, "groupBox_WarnungZeitplan");
            this.groupBox_WarnungZeitplan.Controls.Add(this.checkBox_WarnungWerktag);
            this.groupBox_WarnungZeitplan.Controls.Add(this.checkBox_WarnungFeiertag);
            this.groupBox_WarnungZeitplan.Controls.Add(this.checkBox_WarnungSonntag);
            this.groupBox_WarnungZeitplan.Controls.Add(this.checkBox_WarnungSamstag);
            this.groupBox_WarnungZeitplan.Controls.Add(this.checkBox_WarnungFreitag);
            this.groupBox_WarnungZeitplan.Controls.Add(this.checkBox_WarnungDonnerstag);
            this.groupBox_WarnungZeitplan.Controls.Add(this.checkBox_WarnungMittwoch);
            this.groupBox_WarnungZeitplan.Controls.Add(this.checkBox_WarnungDienstag);
            this.groupBox_WarnungZeitplan.Controls.Add(this.checkBox_WarnungMontag);
            this.groupBox_WarnungZeitplan.Controls.Add(this.label2);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungWerktagBis);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungWerktagVon);
            this.groupBox_WarnungZeitplan.Controls.Add(this.label4);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungFeiertagBis);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungFeiertagVon);
            this.groupBox_WarnungZeitplan.Controls.Add(this.label6);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungSonntagBis);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungSonntagVon);
            this.groupBox_WarnungZeitplan.Controls.Add(this.label8);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungSamstagBis);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungSamstagVon);
            this.groupBox_WarnungZeitplan.Controls.Add(this.label10);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungFreitagBis);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungFreitagVon);
            this.groupBox_WarnungZeitplan.Controls.Add(this.label12);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungDonnerstagBis);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungDonnerstagVon);
            this.groupBox_WarnungZeitplan.Controls.Add(this.label14);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungMittwochBis);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungMittwochVon);
            this.groupBox_WarnungZeitplan.Controls.Add(this.label17);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungDiesnstagBis);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungDiesnstagVon);
            this.groupBox_WarnungZeitplan.Controls.Add(this.label18);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungMontagBis);
            this.groupBox_WarnungZeitplan.Controls.Add(this.dateTimePicker_WarnungMontagVon);
            this.groupBox_WarnungZeitplan.Name = "groupBox_WarnungZeitplan";
            this.groupBox_WarnungZeitplan.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_WarnungZeitplan, resources.GetString("groupBox_WarnungZeitplan.ToolTip"));
            // 
            // checkBox_WarnungWerktag
            // 
            resources.ApplyResources(this.checkBox_WarnungWerktag, "checkBox_WarnungWerktag");
            this.checkBox_WarnungWerktag.ImageKey = language.Signalqualität;
            this.checkBox_WarnungWerktag.Name = "checkBox_WarnungWerktag";
            this.toolTip.SetToolTip(this.checkBox_WarnungWerktag, resources.GetString("checkBox_WarnungWerktag.ToolTip"));
            this.checkBox_WarnungWerktag.UseVisualStyleBackColor = true;
            // 
            // checkBox_WarnungFeiertag
            // 
            resources.ApplyResources(this.checkBox_WarnungFeiertag, "checkBox_WarnungFeiertag");
            this.checkBox_WarnungFeiertag.ImageKey = language.Signalqualität;
            this.checkBox_WarnungFeiertag.Name = "checkBox_WarnungFeiertag";
            this.toolTip.SetToolTip(this.checkBox_WarnungFeiertag, resources.GetString("checkBox_WarnungFeiertag.ToolTip"));
            this.checkBox_WarnungFeiertag.UseVisualStyleBackColor = true;
            // 
            // checkBox_WarnungSonntag
            // 
            resources.ApplyResources(this.checkBox_WarnungSonntag, "checkBox_WarnungSonntag");
            this.checkBox_WarnungSonntag.Checked = true;
            this.checkBox_WarnungSonntag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_WarnungSonntag.ImageKey = language.Signalqualität;
            this.checkBox_WarnungSonntag.Name = "checkBox_WarnungSonntag";
            this.toolTip.SetToolTip(this.checkBox_WarnungSonntag, resources.GetString("checkBox_WarnungSonntag.ToolTip"));
            this.checkBox_WarnungSonntag.UseVisualStyleBackColor = true;
            // 
            // checkBox_WarnungSamstag
            // 
            resources.ApplyResources(this.checkBox_WarnungSamstag, "checkBox_WarnungSamstag");
            this.checkBox_WarnungSamstag.Checked = true;
            this.checkBox_WarnungSamstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_WarnungSamstag.ImageKey = language.Signalqualität;
            this.checkBox_WarnungSamstag.Name = "checkBox_WarnungSamstag";
            this.toolTip.SetToolTip(this.checkBox_WarnungSamstag, resources.GetString("checkBox_WarnungSamstag.ToolTip"));
            this.checkBox_WarnungSamstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_WarnungFreitag
            // 
            resources.ApplyResources(this.checkBox_WarnungFreitag, "checkBox_WarnungFreitag");
            this.checkBox_WarnungFreitag.Checked = true;
            this.checkBox_WarnungFreitag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_WarnungFreitag.ImageKey = language.Signalqualität;
            this.checkBox_WarnungFreitag.Name = "checkBox_WarnungFreitag";
            this.toolTip.SetToolTip(this.checkBox_WarnungFreitag, resources.GetString("checkBox_WarnungFreitag.ToolTip"));
            this.checkBox_WarnungFreitag.UseVisualStyleBackColor = true;
            // 
            // checkBox_WarnungDonnerstag
            // 
            resources.ApplyResources(this.checkBox_WarnungDonnerstag, "checkBox_WarnungDonnerstag");
            this.checkBox_WarnungDonnerstag.Checked = true;
            this.checkBox_WarnungDonnerstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_WarnungDonnerstag.ImageKey = language.Signalqualität;
            this.checkBox_WarnungDonnerstag.Name = "checkBox_WarnungDonnerstag";
            this.toolTip.SetToolTip(this.checkBox_WarnungDonnerstag, resources.GetString("checkBox_WarnungDonnerstag.ToolTip"));
            this.checkBox_WarnungDonnerstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_WarnungMittwoch
            // 
            resources.ApplyResources(this.checkBox_WarnungMittwoch, "checkBox_WarnungMittwoch");
            this.checkBox_WarnungMittwoch.Checked = true;
            this.checkBox_WarnungMittwoch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_WarnungMittwoch.ImageKey = language.Signalqualität;
            this.checkBox_WarnungMittwoch.Name = "checkBox_WarnungMittwoch";
            this.toolTip.SetToolTip(this.checkBox_WarnungMittwoch, resources.GetString("checkBox_WarnungMittwoch.ToolTip"));
            this.checkBox_WarnungMittwoch.UseVisualStyleBackColor = true;
            // 
            // checkBox_WarnungDienstag
            // 
            resources.ApplyResources(this.checkBox_WarnungDienstag, "checkBox_WarnungDienstag");
            this.checkBox_WarnungDienstag.Checked = true;
            this.checkBox_WarnungDienstag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_WarnungDienstag.ImageKey = language.Signalqualität;
            this.checkBox_WarnungDienstag.Name = "checkBox_WarnungDienstag";
            this.toolTip.SetToolTip(this.checkBox_WarnungDienstag, resources.GetString("checkBox_WarnungDienstag.ToolTip"));
            this.checkBox_WarnungDienstag.UseVisualStyleBackColor = true;
            // 
            // checkBox_WarnungMontag
            // 
            resources.ApplyResources(this.checkBox_WarnungMontag, "checkBox_WarnungMontag");
            this.checkBox_WarnungMontag.Checked = true;
            this.checkBox_WarnungMontag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_WarnungMontag.ImageKey = language.Signalqualität;
            this.checkBox_WarnungMontag.Name = "checkBox_WarnungMontag";
            this.toolTip.SetToolTip(this.checkBox_WarnungMontag, resources.GetString("checkBox_WarnungMontag.ToolTip"));
            this.checkBox_WarnungMontag.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImageKey = language.Signalqualität;
            this.label2.Name = "label2";
            this.toolTip.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // dateTimePicker_WarnungWerktagBis
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungWerktagBis, "dateTimePicker_WarnungWerktagBis");
            this.dateTimePicker_WarnungWerktagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungWerktagBis.Name = "dateTimePicker_WarnungWerktagBis";
            this.dateTimePicker_WarnungWerktagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungWerktagBis, resources.GetString("dateTimePicker_WarnungWerktagBis.ToolTip"));
            this.dateTimePicker_WarnungWerktagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_WarnungWerktagVon
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungWerktagVon, "dateTimePicker_WarnungWerktagVon");
            this.dateTimePicker_WarnungWerktagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungWerktagVon.Name = "dateTimePicker_WarnungWerktagVon";
            this.dateTimePicker_WarnungWerktagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungWerktagVon, resources.GetString("dateTimePicker_WarnungWerktagVon.ToolTip"));
            this.dateTimePicker_WarnungWerktagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ImageKey = language.Signalqualität;
            this.label4.Name = "label4";
            this.toolTip.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // dateTimePicker_WarnungFeiertagBis
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungFeiertagBis, "dateTimePicker_WarnungFeiertagBis");
            this.dateTimePicker_WarnungFeiertagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungFeiertagBis.Name = "dateTimePicker_WarnungFeiertagBis";
            this.dateTimePicker_WarnungFeiertagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungFeiertagBis, resources.GetString("dateTimePicker_WarnungFeiertagBis.ToolTip"));
            this.dateTimePicker_WarnungFeiertagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_WarnungFeiertagVon
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungFeiertagVon, "dateTimePicker_WarnungFeiertagVon");
            this.dateTimePicker_WarnungFeiertagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungFeiertagVon.Name = "dateTimePicker_WarnungFeiertagVon";
            this.dateTimePicker_WarnungFeiertagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungFeiertagVon, resources.GetString("dateTimePicker_WarnungFeiertagVon.ToolTip"));
            this.dateTimePicker_WarnungFeiertagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ImageKey = language.Signalqualität;
            this.label6.Name = "label6";
            this.toolTip.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // dateTimePicker_WarnungSonntagBis
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungSonntagBis, "dateTimePicker_WarnungSonntagBis");
            this.dateTimePicker_WarnungSonntagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungSonntagBis.Name = "dateTimePicker_WarnungSonntagBis";
            this.dateTimePicker_WarnungSonntagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungSonntagBis, resources.GetString("dateTimePicker_WarnungSonntagBis.ToolTip"));
            this.dateTimePicker_WarnungSonntagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_WarnungSonntagVon
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungSonntagVon, "dateTimePicker_WarnungSonntagVon");
            this.dateTimePicker_WarnungSonntagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungSonntagVon.Name = "dateTimePicker_WarnungSonntagVon";
            this.dateTimePicker_WarnungSonntagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungSonntagVon, resources.GetString("dateTimePicker_WarnungSonntagVon.ToolTip"));
            this.dateTimePicker_WarnungSonntagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ImageKey = language.Signalqualität;
            this.label8.Name = "label8";
            this.toolTip.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // dateTimePicker_WarnungSamstagBis
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungSamstagBis, "dateTimePicker_WarnungSamstagBis");
            this.dateTimePicker_WarnungSamstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungSamstagBis.Name = "dateTimePicker_WarnungSamstagBis";
            this.dateTimePicker_WarnungSamstagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungSamstagBis, resources.GetString("dateTimePicker_WarnungSamstagBis.ToolTip"));
            this.dateTimePicker_WarnungSamstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_WarnungSamstagVon
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungSamstagVon, "dateTimePicker_WarnungSamstagVon");
            this.dateTimePicker_WarnungSamstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungSamstagVon.Name = "dateTimePicker_WarnungSamstagVon";
            this.dateTimePicker_WarnungSamstagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungSamstagVon, resources.GetString("dateTimePicker_WarnungSamstagVon.ToolTip"));
            this.dateTimePicker_WarnungSamstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ImageKey = language.Signalqualität;
            this.label10.Name = "label10";
            this.toolTip.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // dateTimePicker_WarnungFreitagBis
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungFreitagBis, "dateTimePicker_WarnungFreitagBis");
            this.dateTimePicker_WarnungFreitagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungFreitagBis.Name = "dateTimePicker_WarnungFreitagBis";
            this.dateTimePicker_WarnungFreitagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungFreitagBis, resources.GetString("dateTimePicker_WarnungFreitagBis.ToolTip"));
            this.dateTimePicker_WarnungFreitagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_WarnungFreitagVon
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungFreitagVon, "dateTimePicker_WarnungFreitagVon");
            this.dateTimePicker_WarnungFreitagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungFreitagVon.Name = "dateTimePicker_WarnungFreitagVon";
            this.dateTimePicker_WarnungFreitagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungFreitagVon, resources.GetString("dateTimePicker_WarnungFreitagVon.ToolTip"));
            this.dateTimePicker_WarnungFreitagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.ImageKey = language.Signalqualität;
            this.label12.Name = "label12";
            this.toolTip.SetToolTip(this.label12, resources.GetString("label12.ToolTip"));
            // 
            // dateTimePicker_WarnungDonnerstagBis
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungDonnerstagBis, "dateTimePicker_WarnungDonnerstagBis");
            this.dateTimePicker_WarnungDonnerstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungDonnerstagBis.Name = "dateTimePicker_WarnungDonnerstagBis";
            this.dateTimePicker_WarnungDonnerstagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungDonnerstagBis, resources.GetString("dateTimePicker_WarnungDonnerstagBis.ToolTip"));
            this.dateTimePicker_WarnungDonnerstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_WarnungDonnerstagVon
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungDonnerstagVon, "dateTimePicker_WarnungDonnerstagVon");
            this.dateTimePicker_WarnungDonnerstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungDonnerstagVon.Name = "dateTimePicker_WarnungDonnerstagVon";
            this.dateTimePicker_WarnungDonnerstagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungDonnerstagVon, resources.GetString("dateTimePicker_WarnungDonnerstagVon.ToolTip"));
            this.dateTimePicker_WarnungDonnerstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.ImageKey = language.Signalqualität;
            this.label14.Name = "label14";
            this.toolTip.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
            // 
            // dateTimePicker_WarnungMittwochBis
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungMittwochBis, "dateTimePicker_WarnungMittwochBis");
            this.dateTimePicker_WarnungMittwochBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungMittwochBis.Name = "dateTimePicker_WarnungMittwochBis";
            this.dateTimePicker_WarnungMittwochBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungMittwochBis, resources.GetString("dateTimePicker_WarnungMittwochBis.ToolTip"));
            this.dateTimePicker_WarnungMittwochBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_WarnungMittwochVon
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungMittwochVon, "dateTimePicker_WarnungMittwochVon");
            this.dateTimePicker_WarnungMittwochVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungMittwochVon.Name = "dateTimePicker_WarnungMittwochVon";
            this.dateTimePicker_WarnungMittwochVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungMittwochVon, resources.GetString("dateTimePicker_WarnungMittwochVon.ToolTip"));
            this.dateTimePicker_WarnungMittwochVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.ImageKey = language.Signalqualität;
            this.label17.Name = "label17";
            this.toolTip.SetToolTip(this.label17, resources.GetString("label17.ToolTip"));
            // 
            // dateTimePicker_WarnungDiesnstagBis
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungDiesnstagBis, "dateTimePicker_WarnungDiesnstagBis");
            this.dateTimePicker_WarnungDiesnstagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungDiesnstagBis.Name = "dateTimePicker_WarnungDiesnstagBis";
            this.dateTimePicker_WarnungDiesnstagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungDiesnstagBis, resources.GetString("dateTimePicker_WarnungDiesnstagBis.ToolTip"));
            this.dateTimePicker_WarnungDiesnstagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_WarnungDiesnstagVon
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungDiesnstagVon, "dateTimePicker_WarnungDiesnstagVon");
            this.dateTimePicker_WarnungDiesnstagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungDiesnstagVon.Name = "dateTimePicker_WarnungDiesnstagVon";
            this.dateTimePicker_WarnungDiesnstagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungDiesnstagVon, resources.GetString("dateTimePicker_WarnungDiesnstagVon.ToolTip"));
            this.dateTimePicker_WarnungDiesnstagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.ImageKey = language.Signalqualität;
            this.label18.Name = "label18";
            this.toolTip.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
            // 
            // dateTimePicker_WarnungMontagBis
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungMontagBis, "dateTimePicker_WarnungMontagBis");
            this.dateTimePicker_WarnungMontagBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungMontagBis.Name = "dateTimePicker_WarnungMontagBis";
            this.dateTimePicker_WarnungMontagBis.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungMontagBis, resources.GetString("dateTimePicker_WarnungMontagBis.ToolTip"));
            this.dateTimePicker_WarnungMontagBis.Value = new System.DateTime(2011, 3, 10, 23, 59, 0, 0);
            // 
            // dateTimePicker_WarnungMontagVon
            // 
            resources.ApplyResources(this.dateTimePicker_WarnungMontagVon, "dateTimePicker_WarnungMontagVon");
            this.dateTimePicker_WarnungMontagVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_WarnungMontagVon.Name = "dateTimePicker_WarnungMontagVon";
            this.dateTimePicker_WarnungMontagVon.ShowUpDown = true;
            this.toolTip.SetToolTip(this.dateTimePicker_WarnungMontagVon, resources.GetString("dateTimePicker_WarnungMontagVon.ToolTip"));
            this.dateTimePicker_WarnungMontagVon.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // textBox_WarnungVerzögerung
            // 
            resources.ApplyResources(this.textBox_WarnungVerzögerung, "textBox_WarnungVerzögerung");
            this.textBox_WarnungVerzögerung.Name = "textBox_WarnungVerzögerung";
            this.toolTip.SetToolTip(this.textBox_WarnungVerzögerung, resources.GetString("textBox_WarnungVerzögerung.ToolTip"));
            this.textBox_WarnungVerzögerung.TextChanged += new System.EventHandler(this.TextBox_Verzögerung_TextChanged);
            // 
            // label_WarnungVerzögerung
            // 
            resources.ApplyResources(this.label_WarnungVerzögerung, "label_WarnungVerzögerung");
            this.label_WarnungVerzögerung.ImageKey = language.Signalqualität;
            this.label_WarnungVerzögerung.Name = "label_WarnungVerzögerung";
            this.toolTip.SetToolTip(this.label_WarnungVerzögerung, resources.GetString("label_WarnungVerzögerung.ToolTip"));
            // 
            // textBox_WarnungMaximum
            // 
            resources.ApplyResources(this.textBox_WarnungMaximum, "textBox_WarnungMaximum");
            this.textBox_WarnungMaximum.Name = "textBox_WarnungMaximum";
            this.toolTip.SetToolTip(this.textBox_WarnungMaximum, resources.GetString("textBox_WarnungMaximum.ToolTip"));
            this.textBox_WarnungMaximum.TextChanged += new System.EventHandler(this.TextBox_GW_TextChanged);
            this.textBox_WarnungMaximum.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_GW_Validating);
            // 
            // textBox_WarnungMinimum
            // 
            resources.ApplyResources(this.textBox_WarnungMinimum, "textBox_WarnungMinimum");
            this.textBox_WarnungMinimum.Name = "textBox_WarnungMinimum";
            this.toolTip.SetToolTip(this.textBox_WarnungMinimum, resources.GetString("textBox_WarnungMinimum.ToolTip"));
            this.textBox_WarnungMinimum.TextChanged += new System.EventHandler(this.TextBox_GW_TextChanged);
            this.textBox_WarnungMinimum.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_GW_Validating);
            // 
            // label_WarnungMaximum
            // 
            resources.ApplyResources(this.label_WarnungMaximum, "label_WarnungMaximum");
            this.label_WarnungMaximum.ImageKey = language.Signalqualität;
            this.label_WarnungMaximum.Name = "label_WarnungMaximum";
            this.toolTip.SetToolTip(this.label_WarnungMaximum, resources.GetString("label_WarnungMaximum.ToolTip"));
            // 
            // label_WarnungMinimum
            // 
            resources.ApplyResources(this.label_WarnungMinimum, "label_WarnungMinimum");
            this.label_WarnungMinimum.ImageKey = language.Signalqualität;
            this.label_WarnungMinimum.Name = "label_WarnungMinimum";
            this.toolTip.SetToolTip(this.label_WarnungMinimum, resources.GetString("label_WarnungMinimum.ToolTip"));
            // 
            // groupBox_Alarm
            // 
            resources.ApplyResources(this.groupBox_Alarm, "groupBox_Alarm");
            this.groupBox_Alarm.Controls.Add(this.checkBox_AlarmAktiv);
            this.groupBox_Alarm.Controls.Add(this.groupBox_AlarmZeitplan);
            this.groupBox_Alarm.Controls.Add(this.textBox_AlarmVerzögerung);
            this.groupBox_Alarm.Controls.Add(this.label_AlarmVerzögerung);
            this.groupBox_Alarm.Controls.Add(this.textBox_AlarmMaximum);
            this.groupBox_Alarm.Controls.Add(this.textBox_AlarmMinimum);
            this.groupBox_Alarm.Controls.Add(this.label_AlarmMaximum);
            this.groupBox_Alarm.Controls.Add(this.label_AlarmMinimum);
            this.groupBox_Alarm.Name = "groupBox_Alarm";
            this.groupBox_Alarm.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_Alarm, resources.GetString("groupBox_Alarm.ToolTip"));
            // 
            // checkBox_AlarmAktiv
            // 
            resources.ApplyResources(this.checkBox_AlarmAktiv, "checkBox_AlarmAktiv");
            this.checkBox_AlarmAktiv.Name = "checkBox_AlarmAktiv";
            this.toolTip.SetToolTip(this.checkBox_AlarmAktiv, resources.GetString("checkBox_AlarmAktiv.ToolTip"));
            this.checkBox_AlarmAktiv.UseVisualStyleBackColor = true;
            // 
            // groupBox_Warnung
            // 
            resources.ApplyResources(this.groupBox_Warnung, "groupBox_Warnung");
            this.groupBox_Warnung.Controls.Add(this.checkBox_WarnungAktiv);
            this.groupBox_Warnung.Controls.Add(this.groupBox_WarnungZeitplan);
            this.groupBox_Warnung.Controls.Add(this.textBox_WarnungVerzögerung);
            this.groupBox_Warnung.Controls.Add(this.label_WarnungVerzögerung);
            this.groupBox_Warnung.Controls.Add(this.textBox_WarnungMaximum);
            this.groupBox_Warnung.Controls.Add(this.textBox_WarnungMinimum);
            this.groupBox_Warnung.Controls.Add(this.label_WarnungMaximum);
            this.groupBox_Warnung.Controls.Add(this.label_WarnungMinimum);
            this.groupBox_Warnung.Name = "groupBox_Warnung";
            this.groupBox_Warnung.TabStop = false;
            this.toolTip.SetToolTip(this.groupBox_Warnung, resources.GetString("groupBox_Warnung.ToolTip"));
            // 
            // checkBox_WarnungAktiv
            // 
            resources.ApplyResources(this.checkBox_WarnungAktiv, "checkBox_WarnungAktiv");
            this.checkBox_WarnungAktiv.Name = "checkBox_WarnungAktiv";
            this.toolTip.SetToolTip(this.checkBox_WarnungAktiv, resources.GetString("checkBox_WarnungAktiv.ToolTip"));
            this.checkBox_WarnungAktiv.UseVisualStyleBackColor = true;
            // 
            // Form_Grenzwerteingabe
            // 
            this.AcceptButton = this.button_Übernehmen;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_abbrechen;
            this.ControlBox = false;
            this.Controls.Add(this.groupBox_Warnung);
            this.Controls.Add(this.groupBox_Alarm);
            this.Controls.Add(this.groupBox_Funktionen);
            this.Controls.Add(this.label_what);
            this.Controls.Add(this.button_abbrechen);
            this.Controls.Add(this.button_Übernehmen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Form_Grenzwerteingabe";
            this.ShowInTaskbar = false;
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.Form_Grenzwerteingabe_Load);
            this.groupBox_Funktionen.ResumeLayout(false);
            this.groupBox_AlarmZeitplan.ResumeLayout(false);
            this.groupBox_AlarmZeitplan.PerformLayout();
            this.groupBox_WarnungZeitplan.ResumeLayout(false);
            this.groupBox_WarnungZeitplan.PerformLayout();
            this.groupBox_Alarm.ResumeLayout(false);
            this.groupBox_Alarm.PerformLayout();
            this.groupBox_Warnung.ResumeLayout(false);
            this.groupBox_Warnung.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button button_Übernehmen;
        private System.Windows.Forms.Button button_abbrechen;
        public System.Windows.Forms.Label label_what;
        public System.Windows.Forms.CheckBox checkBox_Alarmmelder;
        private System.Windows.Forms.ToolTip toolTip;
        public System.Windows.Forms.CheckBox checkBox_doAllChannelInSite;
        public System.Windows.Forms.CheckBox checkBox_doAllChannelInModuleGroup;
        private System.Windows.Forms.GroupBox groupBox_Funktionen;
        private System.Windows.Forms.GroupBox groupBox_Alarm;
        public System.Windows.Forms.GroupBox groupBox_AlarmZeitplan;
        public System.Windows.Forms.CheckBox checkBox_AlarmWerktag;
        public System.Windows.Forms.CheckBox checkBox_AlarmFeiertag;
        public System.Windows.Forms.CheckBox checkBox_AlarmSonntag;
        public System.Windows.Forms.CheckBox checkBox_AlarmSamstag;
        public System.Windows.Forms.CheckBox checkBox_AlarmFreitag;
        public System.Windows.Forms.CheckBox checkBox_AlarmDonnerstag;
        public System.Windows.Forms.CheckBox checkBox_AlarmMittwoch;
        public System.Windows.Forms.CheckBox checkBox_AlarmDienstag;
        public System.Windows.Forms.CheckBox checkBox_AlarmMontag;
        private System.Windows.Forms.Label label16;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmWerktagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmWerktagVon;
        private System.Windows.Forms.Label label15;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmFeiertagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmFeiertagVon;
        private System.Windows.Forms.Label label13;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmSontagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmSontagVon;
        private System.Windows.Forms.Label label11;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmSamstagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmSamstagVon;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmFreitagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmFreitagVon;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmDonnerstagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmDonnerstagVon;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmMittwochBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmMittwochVon;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmDienstagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmDienstagVon;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmMontagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_AlarmMontagVon;
        public System.Windows.Forms.TextBox textBox_AlarmVerzögerung;
        private System.Windows.Forms.Label label_AlarmVerzögerung;
        public System.Windows.Forms.TextBox textBox_AlarmMaximum;
        public System.Windows.Forms.TextBox textBox_AlarmMinimum;
        private System.Windows.Forms.Label label_AlarmMaximum;
        private System.Windows.Forms.Label label_AlarmMinimum;
        private System.Windows.Forms.GroupBox groupBox_Warnung;
        public System.Windows.Forms.GroupBox groupBox_WarnungZeitplan;
        public System.Windows.Forms.CheckBox checkBox_WarnungWerktag;
        public System.Windows.Forms.CheckBox checkBox_WarnungFeiertag;
        public System.Windows.Forms.CheckBox checkBox_WarnungSonntag;
        public System.Windows.Forms.CheckBox checkBox_WarnungSamstag;
        public System.Windows.Forms.CheckBox checkBox_WarnungFreitag;
        public System.Windows.Forms.CheckBox checkBox_WarnungDonnerstag;
        public System.Windows.Forms.CheckBox checkBox_WarnungMittwoch;
        public System.Windows.Forms.CheckBox checkBox_WarnungDienstag;
        public System.Windows.Forms.CheckBox checkBox_WarnungMontag;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungWerktagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungWerktagVon;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungFeiertagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungFeiertagVon;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungSonntagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungSonntagVon;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungSamstagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungSamstagVon;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungFreitagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungFreitagVon;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungDonnerstagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungDonnerstagVon;
        private System.Windows.Forms.Label label14;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungMittwochBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungMittwochVon;
        private System.Windows.Forms.Label label17;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungDiesnstagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungDiesnstagVon;
        private System.Windows.Forms.Label label18;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungMontagBis;
        public System.Windows.Forms.DateTimePicker dateTimePicker_WarnungMontagVon;
        public System.Windows.Forms.TextBox textBox_WarnungVerzögerung;
        private System.Windows.Forms.Label label_WarnungVerzögerung;
        public System.Windows.Forms.TextBox textBox_WarnungMaximum;
        public System.Windows.Forms.TextBox textBox_WarnungMinimum;
        private System.Windows.Forms.Label label_WarnungMaximum;
        private System.Windows.Forms.Label label_WarnungMinimum;
        private System.Windows.Forms.CheckBox checkBox_AlarmAktiv;
        private System.Windows.Forms.CheckBox checkBox_WarnungAktiv;
    }
}
