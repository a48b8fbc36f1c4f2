namespace Seldarel.AlnoNex
{
    partial class Form_NewModul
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_NewModul));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label_ModulName = new System.Windows.Forms.Label();
            this.textBox_Bezeichnung = new System.Windows.Forms.TextBox();
            this.label_ModulID = new System.Windows.Forms.Label();
            this.maskedtextBox_Seriennummer = new System.Windows.Forms.MaskedTextBox();
            this.checkBox_Zusatzinfo = new System.Windows.Forms.CheckBox();
            this.textBox_Zusatzinfo = new System.Windows.Forms.TextBox();
            this.groupBox_Ordinatenachse = new System.Windows.Forms.GroupBox();
            this.button_Vorlage_Loeschen = new System.Windows.Forms.Button();
            this.dataGridView_TemplateHeader = new System.Windows.Forms.DataGridView();
            this.Column_TemplateHeader_Messkanal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_TemplateHeader_GrafischeDarstellung = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_TemplateHeader_TextOnOff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_TemplateHeader_Alarmeinstellungen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_TemplateHeader_Skalierung = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_TemplateHeader_Einheit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_TemplateHeader_Analogmodus = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridView_Template = new System.Windows.Forms.DataGridView();
            this.Column_Template_Messkanal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Template_MinYValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Template_BaseYLine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Template_MaxYValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Template_TextOff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Template_TextOn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Template_Gw = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Column_Template_ScaleFactor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Template_ScaleOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Template_Einheit = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column_Template_Analogmodus = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.button_VorlageSpeichern = new System.Windows.Forms.Button();
            this.comboBox_Vorlage = new System.Windows.Forms.ComboBox();
            this.label_Vorlage = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.label_ModulAnlegen = new System.Windows.Forms.Label();
            this.toolTip_modulID = new System.Windows.Forms.ToolTip(this.components);
            this.checkBox_DE_spontan = new System.Windows.Forms.CheckBox();
            this.numericUpDown_Spontanmeldung = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_ArchivSendenAutoShift = new System.Windows.Forms.NumericUpDown();
            this.label_validID = new System.Windows.Forms.Label();
            this.groupBox_Modulfunktionalität = new System.Windows.Forms.GroupBox();
            this.checkBox_Archivierung_Feuchte = new System.Windows.Forms.CheckBox();
            this.checkBox_Feuchte = new System.Windows.Forms.CheckBox();
            this.groupBox_DE = new System.Windows.Forms.GroupBox();
            this.label_Spontanmeldungseinheit = new System.Windows.Forms.Label();
            this.groupBox_DE2 = new System.Windows.Forms.GroupBox();
            this.radioButton_DE2_Inaktiv = new System.Windows.Forms.RadioButton();
            this.radioButton_DE2_Betriebsstundenzaehler = new System.Windows.Forms.RadioButton();
            this.radioButton_DE2_Zaehler = new System.Windows.Forms.RadioButton();
            this.radioButton_DE2_Melder = new System.Windows.Forms.RadioButton();
            this.checkBox_Archivierung_DE2 = new System.Windows.Forms.CheckBox();
            this.groupBox_DE1 = new System.Windows.Forms.GroupBox();
            this.radioButton_DE1_Inaktiv = new System.Windows.Forms.RadioButton();
            this.radioButton_DE1_Betriebsstundenzaehler = new System.Windows.Forms.RadioButton();
            this.radioButton_DE1_Zaehler = new System.Windows.Forms.RadioButton();
            this.radioButton_DE1_Melder = new System.Windows.Forms.RadioButton();
            this.checkBox_Archivierung_DE1 = new System.Windows.Forms.CheckBox();
            this.groupBox_archiv = new System.Windows.Forms.GroupBox();
            this.label_ArchivSendenAutoShiftEinheit = new System.Windows.Forms.Label();
            this.checkBox_ArchivSendenAutoShift = new System.Windows.Forms.CheckBox();
            this.label_Archivierungsintervallwert = new System.Windows.Forms.Label();
            this.label_ArchivirungsintervallMinuten = new System.Windows.Forms.Label();
            this.numericUpDown_Archivierungsintervall = new System.Windows.Forms.NumericUpDown();
            this.label_Archivierungsintervall = new System.Windows.Forms.Label();
            this.label_Uhr2 = new System.Windows.Forms.Label();
            this.dateTimePicker_ArchivSenden2 = new System.Windows.Forms.DateTimePicker();
            this.label_at2 = new System.Windows.Forms.Label();
            this.label_Uhr1 = new System.Windows.Forms.Label();
            this.dateTimePicker_ArchivSenden1 = new System.Windows.Forms.DateTimePicker();
            this.label_at1 = new System.Windows.Forms.Label();
            this.checkBox_ArchivSenden = new System.Windows.Forms.CheckBox();
            this.checkBox_Archivierung_PT1000_2 = new System.Windows.Forms.CheckBox();
            this.checkBox_Archivierung_PT1000_1 = new System.Windows.Forms.CheckBox();
            this.checkBox_Archivierung_T_IC = new System.Windows.Forms.CheckBox();
            this.label_Archivierung1 = new System.Windows.Forms.Label();
            this.label_Funktion1 = new System.Windows.Forms.Label();
            this.checkBox_PT1000_2 = new System.Windows.Forms.CheckBox();
            this.checkBox_PT1000_1 = new System.Windows.Forms.CheckBox();
            this.checkBox_T_IC = new System.Windows.Forms.CheckBox();
            this.textBox_Benutzerinfo = new System.Windows.Forms.TextBox();
            this.checkBox_Benutzerinfo = new System.Windows.Forms.CheckBox();
            this.comboBox_ModulTyp = new System.Windows.Forms.ComboBox();
            this.groupBox_Ordinatenachse.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_TemplateHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Template)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Spontanmeldung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ArchivSendenAutoShift)).BeginInit();
            this.groupBox_Modulfunktionalität.SuspendLayout();
            this.groupBox_DE.SuspendLayout();
            this.groupBox_DE2.SuspendLayout();
            this.groupBox_DE1.SuspendLayout();
            this.groupBox_archiv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Archivierungsintervall)).BeginInit();
            this.SuspendLayout();
            // 
            // label_ModulName
            // 
            this.label_ModulName.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.label_ModulName, "label_ModulName");
            this.label_ModulName.Name = "label_ModulName";
            // 
            // textBox_Bezeichnung
            // 
            this.textBox_Bezeichnung.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBox_Bezeichnung, "textBox_Bezeichnung");
            this.textBox_Bezeichnung.Name = "textBox_Bezeichnung";
            this.textBox_Bezeichnung.TextChanged += new System.EventHandler(this.TextBox_Bezeichnung_TextChanged);
            // 
            // label_ModulID
            // 
            this.label_ModulID.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label_ModulID, "label_ModulID");
            this.label_ModulID.Name = "label_ModulID";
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
            // checkBox_Zusatzinfo
            // 
            resources.ApplyResources(this.checkBox_Zusatzinfo, "checkBox_Zusatzinfo");
            this.checkBox_Zusatzinfo.Name = "checkBox_Zusatzinfo";
            this.checkBox_Zusatzinfo.UseVisualStyleBackColor = false;
            this.checkBox_Zusatzinfo.CheckedChanged += new System.EventHandler(this.CheckBox_Zusatzinfo_CheckedChanged);
            // 
            // textBox_Zusatzinfo
            // 
            resources.ApplyResources(this.textBox_Zusatzinfo, "textBox_Zusatzinfo");
            this.textBox_Zusatzinfo.Name = "textBox_Zusatzinfo";
            this.textBox_Zusatzinfo.ReadOnly = true;
            // 
            // groupBox_Ordinatenachse
            // 
            resources.ApplyResources(this.groupBox_Ordinatenachse, "groupBox_Ordinatenachse");
            this.groupBox_Ordinatenachse.Controls.Add(this.button_Vorlage_Loeschen);
            this.groupBox_Ordinatenachse.Controls.Add(this.dataGridView_TemplateHeader);
            this.groupBox_Ordinatenachse.Controls.Add(this.dataGridView_Template);
            this.groupBox_Ordinatenachse.Controls.Add(this.button_VorlageSpeichern);
            this.groupBox_Ordinatenachse.Controls.Add(this.comboBox_Vorlage);
            this.groupBox_Ordinatenachse.Controls.Add(this.label_Vorlage);
            this.groupBox_Ordinatenachse.Name = "groupBox_Ordinatenachse";
            this.groupBox_Ordinatenachse.TabStop = false;
            // 
            // button_Vorlage_Loeschen
            // 
            resources.ApplyResources(this.button_Vorlage_Loeschen, "button_Vorlage_Loeschen");
            this.button_Vorlage_Loeschen.Name = "button_Vorlage_Loeschen";
            this.button_Vorlage_Loeschen.UseVisualStyleBackColor = true;
            this.button_Vorlage_Loeschen.Click += new System.EventHandler(this.Button_Vorlage_Loeschen_Click);
            // 
            // dataGridView_TemplateHeader
            // 
            this.dataGridView_TemplateHeader.AllowUserToAddRows = false;
            this.dataGridView_TemplateHeader.AllowUserToDeleteRows = false;
            this.dataGridView_TemplateHeader.AllowUserToResizeColumns = false;
            this.dataGridView_TemplateHeader.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView_TemplateHeader, "dataGridView_TemplateHeader");
            this.dataGridView_TemplateHeader.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_TemplateHeader.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_TemplateHeader.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_TemplateHeader.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_TemplateHeader_Messkanal,
            this.Column_TemplateHeader_GrafischeDarstellung,
            this.Column_TemplateHeader_TextOnOff,
            this.Column_TemplateHeader_Alarmeinstellungen,
            this.Column_TemplateHeader_Skalierung,
            this.Column_TemplateHeader_Einheit,
            this.Column_TemplateHeader_Analogmodus});
            this.dataGridView_TemplateHeader.Cursor = System.Windows.Forms.Cursors.Default;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView_TemplateHeader.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView_TemplateHeader.MultiSelect = false;
            this.dataGridView_TemplateHeader.Name = "dataGridView_TemplateHeader";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_TemplateHeader.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView_TemplateHeader.RowHeadersVisible = false;
            this.dataGridView_TemplateHeader.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView_TemplateHeader.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            // 
            // Column_TemplateHeader_Messkanal
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column_TemplateHeader_Messkanal.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column_TemplateHeader_Messkanal.FillWeight = 120F;
            resources.ApplyResources(this.Column_TemplateHeader_Messkanal, "Column_TemplateHeader_Messkanal");
            this.Column_TemplateHeader_Messkanal.Name = "Column_TemplateHeader_Messkanal";
            this.Column_TemplateHeader_Messkanal.ReadOnly = true;
            this.Column_TemplateHeader_Messkanal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_TemplateHeader_GrafischeDarstellung
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column_TemplateHeader_GrafischeDarstellung.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column_TemplateHeader_GrafischeDarstellung.FillWeight = 210F;
            resources.ApplyResources(this.Column_TemplateHeader_GrafischeDarstellung, "Column_TemplateHeader_GrafischeDarstellung");
            this.Column_TemplateHeader_GrafischeDarstellung.Name = "Column_TemplateHeader_GrafischeDarstellung";
            this.Column_TemplateHeader_GrafischeDarstellung.ReadOnly = true;
            this.Column_TemplateHeader_GrafischeDarstellung.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_TemplateHeader_TextOnOff
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column_TemplateHeader_TextOnOff.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column_TemplateHeader_TextOnOff.FillWeight = 140F;
            resources.ApplyResources(this.Column_TemplateHeader_TextOnOff, "Column_TemplateHeader_TextOnOff");
            this.Column_TemplateHeader_TextOnOff.Name = "Column_TemplateHeader_TextOnOff";
            this.Column_TemplateHeader_TextOnOff.ReadOnly = true;
            this.Column_TemplateHeader_TextOnOff.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_TemplateHeader_Alarmeinstellungen
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column_TemplateHeader_Alarmeinstellungen.DefaultCellStyle = dataGridViewCellStyle7;
            this.Column_TemplateHeader_Alarmeinstellungen.FillWeight = 50F;
            resources.ApplyResources(this.Column_TemplateHeader_Alarmeinstellungen, "Column_TemplateHeader_Alarmeinstellungen");
            this.Column_TemplateHeader_Alarmeinstellungen.Name = "Column_TemplateHeader_Alarmeinstellungen";
            this.Column_TemplateHeader_Alarmeinstellungen.ReadOnly = true;
            this.Column_TemplateHeader_Alarmeinstellungen.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_TemplateHeader_Skalierung
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column_TemplateHeader_Skalierung.DefaultCellStyle = dataGridViewCellStyle8;
            this.Column_TemplateHeader_Skalierung.FillWeight = 140F;
            resources.ApplyResources(this.Column_TemplateHeader_Skalierung, "Column_TemplateHeader_Skalierung");
            this.Column_TemplateHeader_Skalierung.Name = "Column_TemplateHeader_Skalierung";
            this.Column_TemplateHeader_Skalierung.ReadOnly = true;
            this.Column_TemplateHeader_Skalierung.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_TemplateHeader_Einheit
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column_TemplateHeader_Einheit.DefaultCellStyle = dataGridViewCellStyle9;
            this.Column_TemplateHeader_Einheit.FillWeight = 70F;
            resources.ApplyResources(this.Column_TemplateHeader_Einheit, "Column_TemplateHeader_Einheit");
            this.Column_TemplateHeader_Einheit.Name = "Column_TemplateHeader_Einheit";
            this.Column_TemplateHeader_Einheit.ReadOnly = true;
            this.Column_TemplateHeader_Einheit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_TemplateHeader_Analogmodus
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Column_TemplateHeader_Analogmodus.DefaultCellStyle = dataGridViewCellStyle10;
            this.Column_TemplateHeader_Analogmodus.FillWeight = 80F;
            resources.ApplyResources(this.Column_TemplateHeader_Analogmodus, "Column_TemplateHeader_Analogmodus");
            this.Column_TemplateHeader_Analogmodus.Name = "Column_TemplateHeader_Analogmodus";
            this.Column_TemplateHeader_Analogmodus.ReadOnly = true;
            // 
            // dataGridView_Template
            // 
            this.dataGridView_Template.AllowUserToAddRows = false;
            this.dataGridView_Template.AllowUserToDeleteRows = false;
            this.dataGridView_Template.AllowUserToResizeColumns = false;
            this.dataGridView_Template.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dataGridView_Template, "dataGridView_Template");
            this.dataGridView_Template.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_Template.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridView_Template.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Template.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Template_Messkanal,
            this.Column_Template_MinYValue,
            this.Column_Template_BaseYLine,
            this.Column_Template_MaxYValue,
            this.Column_Template_TextOff,
            this.Column_Template_TextOn,
            this.Column_Template_Gw,
            this.Column_Template_ScaleFactor,
            this.Column_Template_ScaleOffset,
            this.Column_Template_Einheit,
            this.Column_Template_Analogmodus});
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView_Template.DefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridView_Template.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView_Template.MultiSelect = false;
            this.dataGridView_Template.Name = "dataGridView_Template";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_Template.RowHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.dataGridView_Template.RowHeadersVisible = false;
            this.dataGridView_Template.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView_Template.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView_Template.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView_Template.ColumnHeadersHeightChanged += new System.EventHandler(this.DataGridView_Template_ColumnHeadersHeightChanged);
            this.dataGridView_Template.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_Template_CellClick);
            this.dataGridView_Template.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_Template_CellValueChanged);
            this.dataGridView_Template.CurrentCellDirtyStateChanged += new System.EventHandler(this.DataGridView_Template_CurrentCellDirtyStateChanged);
            // 
            // Column_Template_Messkanal
            // 
            this.Column_Template_Messkanal.FillWeight = 120F;
            resources.ApplyResources(this.Column_Template_Messkanal, "Column_Template_Messkanal");
            this.Column_Template_Messkanal.Name = "Column_Template_Messkanal";
            this.Column_Template_Messkanal.ReadOnly = true;
            this.Column_Template_Messkanal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_Template_MinYValue
            // 
            this.Column_Template_MinYValue.FillWeight = 70F;
            resources.ApplyResources(this.Column_Template_MinYValue, "Column_Template_MinYValue");
            this.Column_Template_MinYValue.Name = "Column_Template_MinYValue";
            this.Column_Template_MinYValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_Template_BaseYLine
            // 
            this.Column_Template_BaseYLine.FillWeight = 70F;
            resources.ApplyResources(this.Column_Template_BaseYLine, "Column_Template_BaseYLine");
            this.Column_Template_BaseYLine.Name = "Column_Template_BaseYLine";
            this.Column_Template_BaseYLine.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_Template_MaxYValue
            // 
            this.Column_Template_MaxYValue.FillWeight = 70F;
            resources.ApplyResources(this.Column_Template_MaxYValue, "Column_Template_MaxYValue");
            this.Column_Template_MaxYValue.Name = "Column_Template_MaxYValue";
            this.Column_Template_MaxYValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_Template_TextOff
            // 
            this.Column_Template_TextOff.FillWeight = 70F;
            resources.ApplyResources(this.Column_Template_TextOff, "Column_Template_TextOff");
            this.Column_Template_TextOff.Name = "Column_Template_TextOff";
            this.Column_Template_TextOff.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_Template_TextOn
            // 
            this.Column_Template_TextOn.FillWeight = 70F;
            resources.ApplyResources(this.Column_Template_TextOn, "Column_Template_TextOn");
            this.Column_Template_TextOn.Name = "Column_Template_TextOn";
            this.Column_Template_TextOn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_Template_Gw
            // 
            this.Column_Template_Gw.FillWeight = 50F;
            resources.ApplyResources(this.Column_Template_Gw, "Column_Template_Gw");
            this.Column_Template_Gw.Name = "Column_Template_Gw";
            this.Column_Template_Gw.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column_Template_Gw.Text = "Edit";
            // 
            // Column_Template_ScaleFactor
            // 
            this.Column_Template_ScaleFactor.FillWeight = 70F;
            resources.ApplyResources(this.Column_Template_ScaleFactor, "Column_Template_ScaleFactor");
            this.Column_Template_ScaleFactor.Name = "Column_Template_ScaleFactor";
            this.Column_Template_ScaleFactor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_Template_ScaleOffset
            // 
            this.Column_Template_ScaleOffset.FillWeight = 70F;
            resources.ApplyResources(this.Column_Template_ScaleOffset, "Column_Template_ScaleOffset");
            this.Column_Template_ScaleOffset.Name = "Column_Template_ScaleOffset";
            this.Column_Template_ScaleOffset.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_Template_Einheit
            // 
            this.Column_Template_Einheit.FillWeight = 70F;
            resources.ApplyResources(this.Column_Template_Einheit, "Column_Template_Einheit");
            this.Column_Template_Einheit.Name = "Column_Template_Einheit";
            this.Column_Template_Einheit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Column_Template_Analogmodus
            // 
            this.Column_Template_Analogmodus.FillWeight = 80F;
            resources.ApplyResources(this.Column_Template_Analogmodus, "Column_Template_Analogmodus");
            this.Column_Template_Analogmodus.Name = "Column_Template_Analogmodus";
            // 
            // button_VorlageSpeichern
            // 
            resources.ApplyResources(this.button_VorlageSpeichern, "button_VorlageSpeichern");
            this.button_VorlageSpeichern.Name = "button_VorlageSpeichern";
            this.button_VorlageSpeichern.UseVisualStyleBackColor = true;
            this.button_VorlageSpeichern.Click += new System.EventHandler(this.Button_VorlageSpeichern_Click);
            // 
            // comboBox_Vorlage
            // 
            this.comboBox_Vorlage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Vorlage.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_Vorlage, "comboBox_Vorlage");
            this.comboBox_Vorlage.Name = "comboBox_Vorlage";
            this.comboBox_Vorlage.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Vorlage_SelectedIndexChanged);
            // 
            // label_Vorlage
            // 
            resources.ApplyResources(this.label_Vorlage, "label_Vorlage");
            this.label_Vorlage.Name = "label_Vorlage";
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
            // 
            // label_ModulAnlegen
            // 
            resources.ApplyResources(this.label_ModulAnlegen, "label_ModulAnlegen");
            this.label_ModulAnlegen.Name = "label_ModulAnlegen";
            // 
            // checkBox_DE_spontan
            // 
            resources.ApplyResources(this.checkBox_DE_spontan, "checkBox_DE_spontan");
            this.checkBox_DE_spontan.Name = "checkBox_DE_spontan";
            this.toolTip_modulID.SetToolTip(this.checkBox_DE_spontan, resources.GetString("checkBox_DE_spontan.ToolTip"));
            this.checkBox_DE_spontan.UseVisualStyleBackColor = true;
            this.checkBox_DE_spontan.CheckedChanged += new System.EventHandler(this.CheckBox_DE_spontan_CheckedChanged);
            // 
            // numericUpDown_Spontanmeldung
            // 
            resources.ApplyResources(this.numericUpDown_Spontanmeldung, "numericUpDown_Spontanmeldung");
            this.numericUpDown_Spontanmeldung.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDown_Spontanmeldung.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_Spontanmeldung.Name = "numericUpDown_Spontanmeldung";
            this.toolTip_modulID.SetToolTip(this.numericUpDown_Spontanmeldung, resources.GetString("numericUpDown_Spontanmeldung.ToolTip"));
            this.numericUpDown_Spontanmeldung.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_Spontanmeldung.ValueChanged += new System.EventHandler(this.NumericUpDown_Spontanmeldung_ValueChanged);
            // 
            // numericUpDown_ArchivSendenAutoShift
            // 
            resources.ApplyResources(this.numericUpDown_ArchivSendenAutoShift, "numericUpDown_ArchivSendenAutoShift");
            this.numericUpDown_ArchivSendenAutoShift.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericUpDown_ArchivSendenAutoShift.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDown_ArchivSendenAutoShift.Name = "numericUpDown_ArchivSendenAutoShift";
            this.toolTip_modulID.SetToolTip(this.numericUpDown_ArchivSendenAutoShift, resources.GetString("numericUpDown_ArchivSendenAutoShift.ToolTip"));
            this.numericUpDown_ArchivSendenAutoShift.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown_ArchivSendenAutoShift.ValueChanged += new System.EventHandler(this.NumericUpDown_ArchivSendenAutoShift_ValueChanged);
            // 
            // label_validID
            // 
            resources.ApplyResources(this.label_validID, "label_validID");
            this.label_validID.Name = "label_validID";
            // 
            // groupBox_Modulfunktionalität
            // 
            resources.ApplyResources(this.groupBox_Modulfunktionalität, "groupBox_Modulfunktionalität");
            this.groupBox_Modulfunktionalität.Controls.Add(this.checkBox_Archivierung_Feuchte);
            this.groupBox_Modulfunktionalität.Controls.Add(this.checkBox_Feuchte);
            this.groupBox_Modulfunktionalität.Controls.Add(this.groupBox_DE);
            this.groupBox_Modulfunktionalität.Controls.Add(this.groupBox_archiv);
            this.groupBox_Modulfunktionalität.Controls.Add(this.checkBox_Archivierung_PT1000_2);
            this.groupBox_Modulfunktionalität.Controls.Add(this.checkBox_Archivierung_PT1000_1);
            this.groupBox_Modulfunktionalität.Controls.Add(this.checkBox_Archivierung_T_IC);
            this.groupBox_Modulfunktionalität.Controls.Add(this.label_Archivierung1);
            this.groupBox_Modulfunktionalität.Controls.Add(this.label_Funktion1);
            this.groupBox_Modulfunktionalität.Controls.Add(this.checkBox_PT1000_2);
            this.groupBox_Modulfunktionalität.Controls.Add(this.checkBox_PT1000_1);
            this.groupBox_Modulfunktionalität.Controls.Add(this.checkBox_T_IC);
            this.groupBox_Modulfunktionalität.Name = "groupBox_Modulfunktionalität";
            this.groupBox_Modulfunktionalität.TabStop = false;
            this.groupBox_Modulfunktionalität.VisibleChanged += new System.EventHandler(this.GroupBox_Modulfunktionalität_VisibleChanged);
            // 
            // checkBox_Archivierung_Feuchte
            // 
            resources.ApplyResources(this.checkBox_Archivierung_Feuchte, "checkBox_Archivierung_Feuchte");
            this.checkBox_Archivierung_Feuchte.Name = "checkBox_Archivierung_Feuchte";
            this.checkBox_Archivierung_Feuchte.Tag = "0";
            this.checkBox_Archivierung_Feuchte.UseVisualStyleBackColor = true;
            this.checkBox_Archivierung_Feuchte.CheckedChanged += new System.EventHandler(this.CheckBox_Archivierung_Feuchte_CheckedChanged);
            // 
            // checkBox_Feuchte
            // 
            resources.ApplyResources(this.checkBox_Feuchte, "checkBox_Feuchte");
            this.checkBox_Feuchte.Name = "checkBox_Feuchte";
            this.checkBox_Feuchte.Tag = "2";
            this.checkBox_Feuchte.UseVisualStyleBackColor = true;
            this.checkBox_Feuchte.CheckedChanged += new System.EventHandler(this.CheckBox_Feuchte_CheckedChanged);
            // 
            // groupBox_DE
            // 
            this.groupBox_DE.Controls.Add(this.label_Spontanmeldungseinheit);
            this.groupBox_DE.Controls.Add(this.numericUpDown_Spontanmeldung);
            this.groupBox_DE.Controls.Add(this.checkBox_DE_spontan);
            this.groupBox_DE.Controls.Add(this.groupBox_DE2);
            this.groupBox_DE.Controls.Add(this.groupBox_DE1);
            resources.ApplyResources(this.groupBox_DE, "groupBox_DE");
            this.groupBox_DE.Name = "groupBox_DE";
            this.groupBox_DE.TabStop = false;
            // 
            // label_Spontanmeldungseinheit
            // 
            resources.ApplyResources(this.label_Spontanmeldungseinheit, "label_Spontanmeldungseinheit");
            this.label_Spontanmeldungseinheit.Name = "label_Spontanmeldungseinheit";
            // 
            // groupBox_DE2
            // 
            this.groupBox_DE2.Controls.Add(this.radioButton_DE2_Inaktiv);
            this.groupBox_DE2.Controls.Add(this.radioButton_DE2_Betriebsstundenzaehler);
            this.groupBox_DE2.Controls.Add(this.radioButton_DE2_Zaehler);
            this.groupBox_DE2.Controls.Add(this.radioButton_DE2_Melder);
            this.groupBox_DE2.Controls.Add(this.checkBox_Archivierung_DE2);
            resources.ApplyResources(this.groupBox_DE2, "groupBox_DE2");
            this.groupBox_DE2.Name = "groupBox_DE2";
            this.groupBox_DE2.TabStop = false;
            // 
            // radioButton_DE2_Inaktiv
            // 
            this.radioButton_DE2_Inaktiv.Checked = true;
            resources.ApplyResources(this.radioButton_DE2_Inaktiv, "radioButton_DE2_Inaktiv");
            this.radioButton_DE2_Inaktiv.Name = "radioButton_DE2_Inaktiv";
            this.radioButton_DE2_Inaktiv.TabStop = true;
            this.radioButton_DE2_Inaktiv.UseVisualStyleBackColor = true;
            this.radioButton_DE2_Inaktiv.CheckedChanged += new System.EventHandler(this.RadioButton_DE2_Inaktiv_CheckedChanged);
            // 
            // radioButton_DE2_Betriebsstundenzaehler
            // 
            resources.ApplyResources(this.radioButton_DE2_Betriebsstundenzaehler, "radioButton_DE2_Betriebsstundenzaehler");
            this.radioButton_DE2_Betriebsstundenzaehler.Name = "radioButton_DE2_Betriebsstundenzaehler";
            this.radioButton_DE2_Betriebsstundenzaehler.UseVisualStyleBackColor = true;
            this.radioButton_DE2_Betriebsstundenzaehler.CheckedChanged += new System.EventHandler(this.RadioButton_DE2_Betriebsstundenzaehler_CheckedChanged);
            // 
            // radioButton_DE2_Zaehler
            // 
            resources.ApplyResources(this.radioButton_DE2_Zaehler, "radioButton_DE2_Zaehler");
            this.radioButton_DE2_Zaehler.Name = "radioButton_DE2_Zaehler";
            this.radioButton_DE2_Zaehler.UseVisualStyleBackColor = true;
            this.radioButton_DE2_Zaehler.CheckedChanged += new System.EventHandler(this.RadioButton_DE2_Zaehler_CheckedChanged);
            // 
            // radioButton_DE2_Melder
            // 
            resources.ApplyResources(this.radioButton_DE2_Melder, "radioButton_DE2_Melder");
            this.radioButton_DE2_Melder.Name = "radioButton_DE2_Melder";
            this.radioButton_DE2_Melder.UseVisualStyleBackColor = true;
            this.radioButton_DE2_Melder.CheckedChanged += new System.EventHandler(this.RadioButton_DE2_Melder_CheckedChanged);
            // 
            // checkBox_Archivierung_DE2
            // 
            resources.ApplyResources(this.checkBox_Archivierung_DE2, "checkBox_Archivierung_DE2");
            this.checkBox_Archivierung_DE2.Name = "checkBox_Archivierung_DE2";
            this.checkBox_Archivierung_DE2.Tag = "0";
            this.checkBox_Archivierung_DE2.UseVisualStyleBackColor = true;
            this.checkBox_Archivierung_DE2.CheckedChanged += new System.EventHandler(this.CheckBox_Archivierung_DE2_CheckedChanged);
            // 
            // groupBox_DE1
            // 
            this.groupBox_DE1.Controls.Add(this.radioButton_DE1_Inaktiv);
            this.groupBox_DE1.Controls.Add(this.radioButton_DE1_Betriebsstundenzaehler);
            this.groupBox_DE1.Controls.Add(this.radioButton_DE1_Zaehler);
            this.groupBox_DE1.Controls.Add(this.radioButton_DE1_Melder);
            this.groupBox_DE1.Controls.Add(this.checkBox_Archivierung_DE1);
            resources.ApplyResources(this.groupBox_DE1, "groupBox_DE1");
            this.groupBox_DE1.Name = "groupBox_DE1";
            this.groupBox_DE1.TabStop = false;
            // 
            // radioButton_DE1_Inaktiv
            // 
            this.radioButton_DE1_Inaktiv.Checked = true;
            resources.ApplyResources(this.radioButton_DE1_Inaktiv, "radioButton_DE1_Inaktiv");
            this.radioButton_DE1_Inaktiv.Name = "radioButton_DE1_Inaktiv";
            this.radioButton_DE1_Inaktiv.TabStop = true;
            this.radioButton_DE1_Inaktiv.UseVisualStyleBackColor = true;
            this.radioButton_DE1_Inaktiv.CheckedChanged += new System.EventHandler(this.RadioButton_DE1_Inaktiv_CheckedChanged);
            // 
            // radioButton_DE1_Betriebsstundenzaehler
            // 
            resources.ApplyResources(this.radioButton_DE1_Betriebsstundenzaehler, "radioButton_DE1_Betriebsstundenzaehler");
            this.radioButton_DE1_Betriebsstundenzaehler.Name = "radioButton_DE1_Betriebsstundenzaehler";
            this.radioButton_DE1_Betriebsstundenzaehler.UseVisualStyleBackColor = true;
            this.radioButton_DE1_Betriebsstundenzaehler.CheckedChanged += new System.EventHandler(this.RadioButton_DE1_Betriebsstundenzaehler_CheckedChanged);
            // 
            // radioButton_DE1_Zaehler
            // 
            resources.ApplyResources(this.radioButton_DE1_Zaehler, "radioButton_DE1_Zaehler");
            this.radioButton_DE1_Zaehler.Name = "radioButton_DE1_Zaehler";
            this.radioButton_DE1_Zaehler.UseVisualStyleBackColor = true;
            this.radioButton_DE1_Zaehler.CheckedChanged += new System.EventHandler(this.RadioButton_DE1_Zaehler_CheckedChanged);
            // 
            // radioButton_DE1_Melder
            // 
            resources.ApplyResources(this.radioButton_DE1_Melder, "radioButton_DE1_Melder");
            this.radioButton_DE1_Melder.Name = "radioButton_DE1_Melder";
            this.radioButton_DE1_Melder.UseVisualStyleBackColor = true;
            this.radioButton_DE1_Melder.CheckedChanged += new System.EventHandler(this.RadioButton_DE1_Melder_CheckedChanged);
            // 
            // checkBox_Archivierung_DE1
            // 
            resources.ApplyResources(this.checkBox_Archivierung_DE1, "checkBox_Archivierung_DE1");
            this.checkBox_Archivierung_DE1.Name = "checkBox_Archivierung_DE1";
            this.checkBox_Archivierung_DE1.Tag = "0";
            this.checkBox_Archivierung_DE1.UseVisualStyleBackColor = true;
            this.checkBox_Archivierung_DE1.CheckedChanged += new System.EventHandler(this.CheckBox_Archivierung_DE1_CheckedChanged);
            // 
            // groupBox_archiv
            // 
            this.groupBox_archiv.Controls.Add(this.label_ArchivSendenAutoShiftEinheit);
            this.groupBox_archiv.Controls.Add(this.numericUpDown_ArchivSendenAutoShift);
            this.groupBox_archiv.Controls.Add(this.checkBox_ArchivSendenAutoShift);
            this.groupBox_archiv.Controls.Add(this.label_Archivierungsintervallwert);
            this.groupBox_archiv.Controls.Add(this.label_ArchivirungsintervallMinuten);
            this.groupBox_archiv.Controls.Add(this.numericUpDown_Archivierungsintervall);
            this.groupBox_archiv.Controls.Add(this.label_Archivierungsintervall);
            this.groupBox_archiv.Controls.Add(this.label_Uhr2);
            this.groupBox_archiv.Controls.Add(this.dateTimePicker_ArchivSenden2);
            this.groupBox_archiv.Controls.Add(this.label_at2);
            this.groupBox_archiv.Controls.Add(this.label_Uhr1);
            this.groupBox_archiv.Controls.Add(this.dateTimePicker_ArchivSenden1);
            this.groupBox_archiv.Controls.Add(this.label_at1);
            this.groupBox_archiv.Controls.Add(this.checkBox_ArchivSenden);
            resources.ApplyResources(this.groupBox_archiv, "groupBox_archiv");
            this.groupBox_archiv.Name = "groupBox_archiv";
            this.groupBox_archiv.TabStop = false;
            // 
            // label_ArchivSendenAutoShiftEinheit
            // 
            resources.ApplyResources(this.label_ArchivSendenAutoShiftEinheit, "label_ArchivSendenAutoShiftEinheit");
            this.label_ArchivSendenAutoShiftEinheit.Name = "label_ArchivSendenAutoShiftEinheit";
            // 
            // checkBox_ArchivSendenAutoShift
            // 
            resources.ApplyResources(this.checkBox_ArchivSendenAutoShift, "checkBox_ArchivSendenAutoShift");
            this.checkBox_ArchivSendenAutoShift.Name = "checkBox_ArchivSendenAutoShift";
            this.checkBox_ArchivSendenAutoShift.Tag = "0";
            this.checkBox_ArchivSendenAutoShift.UseVisualStyleBackColor = true;
            this.checkBox_ArchivSendenAutoShift.CheckedChanged += new System.EventHandler(this.CheckBox_ArchivSendenAutoShift_CheckedChanged);
            // 
            // label_Archivierungsintervallwert
            // 
            resources.ApplyResources(this.label_Archivierungsintervallwert, "label_Archivierungsintervallwert");
            this.label_Archivierungsintervallwert.Name = "label_Archivierungsintervallwert";
            // 
            // label_ArchivirungsintervallMinuten
            // 
            resources.ApplyResources(this.label_ArchivirungsintervallMinuten, "label_ArchivirungsintervallMinuten");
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
            this.label_Archivierungsintervall.Name = "label_Archivierungsintervall";
            // 
            // label_Uhr2
            // 
            resources.ApplyResources(this.label_Uhr2, "label_Uhr2");
            this.label_Uhr2.Name = "label_Uhr2";
            // 
            // dateTimePicker_ArchivSenden2
            // 
            resources.ApplyResources(this.dateTimePicker_ArchivSenden2, "dateTimePicker_ArchivSenden2");
            this.dateTimePicker_ArchivSenden2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_ArchivSenden2.Name = "dateTimePicker_ArchivSenden2";
            this.dateTimePicker_ArchivSenden2.ShowUpDown = true;
            this.dateTimePicker_ArchivSenden2.Tag = "1";
            this.dateTimePicker_ArchivSenden2.Value = new System.DateTime(2011, 9, 26, 12, 0, 0, 0);
            this.dateTimePicker_ArchivSenden2.ValueChanged += new System.EventHandler(this.DateTimePicker_ArchivSenden_ValueChanged);
            // 
            // label_at2
            // 
            resources.ApplyResources(this.label_at2, "label_at2");
            this.label_at2.Name = "label_at2";
            // 
            // label_Uhr1
            // 
            resources.ApplyResources(this.label_Uhr1, "label_Uhr1");
            this.label_Uhr1.Name = "label_Uhr1";
            // 
            // dateTimePicker_ArchivSenden1
            // 
            resources.ApplyResources(this.dateTimePicker_ArchivSenden1, "dateTimePicker_ArchivSenden1");
            this.dateTimePicker_ArchivSenden1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_ArchivSenden1.Name = "dateTimePicker_ArchivSenden1";
            this.dateTimePicker_ArchivSenden1.ShowUpDown = true;
            this.dateTimePicker_ArchivSenden1.Tag = "0";
            this.dateTimePicker_ArchivSenden1.Value = new System.DateTime(2011, 9, 26, 0, 0, 0, 0);
            this.dateTimePicker_ArchivSenden1.ValueChanged += new System.EventHandler(this.DateTimePicker_ArchivSenden_ValueChanged);
            // 
            // label_at1
            // 
            resources.ApplyResources(this.label_at1, "label_at1");
            this.label_at1.Name = "label_at1";
            // 
            // checkBox_ArchivSenden
            // 
            resources.ApplyResources(this.checkBox_ArchivSenden, "checkBox_ArchivSenden");
            this.checkBox_ArchivSenden.Name = "checkBox_ArchivSenden";
            this.checkBox_ArchivSenden.Tag = "0";
            this.checkBox_ArchivSenden.UseVisualStyleBackColor = true;
            this.checkBox_ArchivSenden.CheckedChanged += new System.EventHandler(this.CheckBox_ArchivSenden_CheckedChanged);
            // 
            // checkBox_Archivierung_PT1000_2
            // 
            resources.ApplyResources(this.checkBox_Archivierung_PT1000_2, "checkBox_Archivierung_PT1000_2");
            this.checkBox_Archivierung_PT1000_2.Name = "checkBox_Archivierung_PT1000_2";
            this.checkBox_Archivierung_PT1000_2.Tag = "0";
            this.checkBox_Archivierung_PT1000_2.UseVisualStyleBackColor = true;
            this.checkBox_Archivierung_PT1000_2.CheckedChanged += new System.EventHandler(this.CheckBox_Archivierung_PT1000_2_CheckedChanged);
            // 
            // checkBox_Archivierung_PT1000_1
            // 
            resources.ApplyResources(this.checkBox_Archivierung_PT1000_1, "checkBox_Archivierung_PT1000_1");
            this.checkBox_Archivierung_PT1000_1.Name = "checkBox_Archivierung_PT1000_1";
            this.checkBox_Archivierung_PT1000_1.Tag = "0";
            this.checkBox_Archivierung_PT1000_1.UseVisualStyleBackColor = true;
            this.checkBox_Archivierung_PT1000_1.CheckedChanged += new System.EventHandler(this.CheckBox_Archivierung_PT1000_1_CheckedChanged);
            // 
            // checkBox_Archivierung_T_IC
            // 
            resources.ApplyResources(this.checkBox_Archivierung_T_IC, "checkBox_Archivierung_T_IC");
            this.checkBox_Archivierung_T_IC.Name = "checkBox_Archivierung_T_IC";
            this.checkBox_Archivierung_T_IC.Tag = "0";
            this.checkBox_Archivierung_T_IC.UseVisualStyleBackColor = true;
            this.checkBox_Archivierung_T_IC.CheckedChanged += new System.EventHandler(this.CheckBox_Archivierung_T_IC_CheckedChanged);
            // 
            // label_Archivierung1
            // 
            resources.ApplyResources(this.label_Archivierung1, "label_Archivierung1");
            this.label_Archivierung1.Name = "label_Archivierung1";
            // 
            // label_Funktion1
            // 
            resources.ApplyResources(this.label_Funktion1, "label_Funktion1");
            this.label_Funktion1.Name = "label_Funktion1";
            // 
            // checkBox_PT1000_2
            // 
            resources.ApplyResources(this.checkBox_PT1000_2, "checkBox_PT1000_2");
            this.checkBox_PT1000_2.Name = "checkBox_PT1000_2";
            this.checkBox_PT1000_2.Tag = "2";
            this.checkBox_PT1000_2.UseVisualStyleBackColor = true;
            this.checkBox_PT1000_2.CheckedChanged += new System.EventHandler(this.CheckBox_PT1000_2_CheckedChanged);
            // 
            // checkBox_PT1000_1
            // 
            resources.ApplyResources(this.checkBox_PT1000_1, "checkBox_PT1000_1");
            this.checkBox_PT1000_1.Name = "checkBox_PT1000_1";
            this.checkBox_PT1000_1.Tag = "1";
            this.checkBox_PT1000_1.UseVisualStyleBackColor = true;
            this.checkBox_PT1000_1.CheckedChanged += new System.EventHandler(this.CheckBox_PT1000_1_CheckedChanged);
            // 
            // checkBox_T_IC
            // 
            resources.ApplyResources(this.checkBox_T_IC, "checkBox_T_IC");
            this.checkBox_T_IC.Name = "checkBox_T_IC";
            this.checkBox_T_IC.Tag = "0";
            this.checkBox_T_IC.UseVisualStyleBackColor = true;
            this.checkBox_T_IC.CheckedChanged += new System.EventHandler(this.CheckBox_T_IC_CheckedChanged);
            // 
            // textBox_Benutzerinfo
            // 
            resources.ApplyResources(this.textBox_Benutzerinfo, "textBox_Benutzerinfo");
            this.textBox_Benutzerinfo.Name = "textBox_Benutzerinfo";
            // 
            // checkBox_Benutzerinfo
            // 
            resources.ApplyResources(this.checkBox_Benutzerinfo, "checkBox_Benutzerinfo");
            this.checkBox_Benutzerinfo.Name = "checkBox_Benutzerinfo";
            this.checkBox_Benutzerinfo.UseVisualStyleBackColor = false;
            this.checkBox_Benutzerinfo.CheckedChanged += new System.EventHandler(this.CheckBox_Benutzerinfo_CheckedChanged);
            // 
            // comboBox_ModulTyp
            // 
            this.comboBox_ModulTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ModulTyp.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox_ModulTyp, "comboBox_ModulTyp");
            this.comboBox_ModulTyp.Name = "comboBox_ModulTyp";
            this.comboBox_ModulTyp.SelectedIndexChanged += new System.EventHandler(this.ComboBox_ModulTyp_SelectedIndexChanged);
            // 
            // Form_NewModul
            // 
            this.AcceptButton = this.button_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.textBox_Benutzerinfo);
            this.Controls.Add(this.checkBox_Benutzerinfo);
            this.Controls.Add(this.groupBox_Modulfunktionalität);
            this.Controls.Add(this.label_validID);
            this.Controls.Add(this.label_ModulAnlegen);
            this.Controls.Add(this.groupBox_Ordinatenachse);
            this.Controls.Add(this.textBox_Zusatzinfo);
            this.Controls.Add(this.checkBox_Zusatzinfo);
            this.Controls.Add(this.maskedtextBox_Seriennummer);
            this.Controls.Add(this.label_ModulID);
            this.Controls.Add(this.textBox_Bezeichnung);
            this.Controls.Add(this.label_ModulName);
            this.Controls.Add(this.comboBox_ModulTyp);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_NewModul";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Resize += new System.EventHandler(this.Form_NewModul_Resize);
            this.groupBox_Ordinatenachse.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_TemplateHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Template)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Spontanmeldung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ArchivSendenAutoShift)).EndInit();
            this.groupBox_Modulfunktionalität.ResumeLayout(false);
            this.groupBox_DE.ResumeLayout(false);
            this.groupBox_DE.PerformLayout();
            this.groupBox_DE2.ResumeLayout(false);
            this.groupBox_DE1.ResumeLayout(false);
            this.groupBox_archiv.ResumeLayout(false);
            this.groupBox_archiv.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Archivierungsintervall)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label_ModulName;
        private System.Windows.Forms.TextBox textBox_Bezeichnung;
        private System.Windows.Forms.Label label_ModulID;
        private System.Windows.Forms.MaskedTextBox maskedtextBox_Seriennummer;
        private System.Windows.Forms.CheckBox checkBox_Zusatzinfo;
        private System.Windows.Forms.TextBox textBox_Zusatzinfo;
        private System.Windows.Forms.GroupBox groupBox_Ordinatenachse;
        private System.Windows.Forms.ComboBox comboBox_Vorlage;
        private System.Windows.Forms.Label label_Vorlage;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Label label_ModulAnlegen;
        private System.Windows.Forms.Button button_VorlageSpeichern;
        private System.Windows.Forms.ToolTip toolTip_modulID;
        private System.Windows.Forms.Label label_validID;
        private System.Windows.Forms.GroupBox groupBox_Modulfunktionalität;
        private System.Windows.Forms.CheckBox checkBox_PT1000_2;
        private System.Windows.Forms.CheckBox checkBox_PT1000_1;
        private System.Windows.Forms.CheckBox checkBox_T_IC;
        private System.Windows.Forms.CheckBox checkBox_Archivierung_PT1000_2;
        private System.Windows.Forms.CheckBox checkBox_Archivierung_PT1000_1;
        private System.Windows.Forms.CheckBox checkBox_Archivierung_T_IC;
        private System.Windows.Forms.Label label_Archivierung1;
        private System.Windows.Forms.Label label_Funktion1;
        private System.Windows.Forms.CheckBox checkBox_ArchivSenden;
        private System.Windows.Forms.DataGridView dataGridView_Template;
        private System.Windows.Forms.DataGridView dataGridView_TemplateHeader;
        private System.Windows.Forms.GroupBox groupBox_archiv;
        private System.Windows.Forms.Label label_Archivierungsintervallwert;
        private System.Windows.Forms.Label label_ArchivirungsintervallMinuten;
        private System.Windows.Forms.NumericUpDown numericUpDown_Archivierungsintervall;
        private System.Windows.Forms.Label label_Archivierungsintervall;
        private System.Windows.Forms.Label label_Uhr2;
        private System.Windows.Forms.DateTimePicker dateTimePicker_ArchivSenden2;
        private System.Windows.Forms.Label label_at2;
        private System.Windows.Forms.Label label_Uhr1;
        private System.Windows.Forms.DateTimePicker dateTimePicker_ArchivSenden1;
        private System.Windows.Forms.Label label_at1;
        private System.Windows.Forms.CheckBox checkBox_Benutzerinfo;
        public System.Windows.Forms.TextBox textBox_Benutzerinfo;
        private System.Windows.Forms.Button button_Vorlage_Loeschen;
        private System.Windows.Forms.ComboBox comboBox_ModulTyp;
        private System.Windows.Forms.GroupBox groupBox_DE;
        private System.Windows.Forms.Label label_Spontanmeldungseinheit;
        private System.Windows.Forms.NumericUpDown numericUpDown_Spontanmeldung;
        private System.Windows.Forms.CheckBox checkBox_DE_spontan;
        private System.Windows.Forms.GroupBox groupBox_DE2;
        private System.Windows.Forms.RadioButton radioButton_DE2_Inaktiv;
        private System.Windows.Forms.RadioButton radioButton_DE2_Betriebsstundenzaehler;
        private System.Windows.Forms.RadioButton radioButton_DE2_Zaehler;
        private System.Windows.Forms.RadioButton radioButton_DE2_Melder;
        private System.Windows.Forms.CheckBox checkBox_Archivierung_DE2;
        private System.Windows.Forms.GroupBox groupBox_DE1;
        private System.Windows.Forms.RadioButton radioButton_DE1_Inaktiv;
        private System.Windows.Forms.RadioButton radioButton_DE1_Betriebsstundenzaehler;
        private System.Windows.Forms.RadioButton radioButton_DE1_Zaehler;
        private System.Windows.Forms.RadioButton radioButton_DE1_Melder;
        private System.Windows.Forms.CheckBox checkBox_Archivierung_DE1;
        private System.Windows.Forms.CheckBox checkBox_Archivierung_Feuchte;
        private System.Windows.Forms.CheckBox checkBox_Feuchte;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Template_Messkanal;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Template_MinYValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Template_BaseYLine;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Template_MaxYValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Template_TextOff;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Template_TextOn;
        private System.Windows.Forms.DataGridViewButtonColumn Column_Template_Gw;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Template_ScaleFactor;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Template_ScaleOffset;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column_Template_Einheit;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column_Template_Analogmodus;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_TemplateHeader_Messkanal;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_TemplateHeader_GrafischeDarstellung;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_TemplateHeader_TextOnOff;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_TemplateHeader_Alarmeinstellungen;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_TemplateHeader_Skalierung;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_TemplateHeader_Einheit;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column_TemplateHeader_Analogmodus;
        private System.Windows.Forms.Label label_ArchivSendenAutoShiftEinheit;
        private System.Windows.Forms.NumericUpDown numericUpDown_ArchivSendenAutoShift;
        private System.Windows.Forms.CheckBox checkBox_ArchivSendenAutoShift;
    }
}
