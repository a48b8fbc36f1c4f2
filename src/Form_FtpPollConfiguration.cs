/*
 * Edits the FTP polling settings for one site in a modal dialog. A caller fills the controls
 * through TTRsetScreen, which uses a fixed port 21, or through LVRsetScreen, which runs
 * TTRsetScreen and then sets the port and machine type. The caller then shows the form and, after
 * an OK result, reads the values back through the read-only properties. The poll cycle and
 * data-reduction choices are held as combo indexes and converted to minutes and to a power of two.
 * The read-out date is shown in local time but returned in UTC, and event handlers keep the poll
 * minutes, the date-changed flag and the OK button's enabled state in step with the controls.
 */
using System;
using System.Windows.Forms;
using Seldarel;
using System.Collections.Generic;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Zusammenfassende Beschreibung für FTP_Poll_Konfiguration.
    /// </summary>
    public class Form_FtpPollConfiguration : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by the date picker's handlers and cleared at the end of TTRsetScreen, so it reports
        /// only edits the user makes after the screen has been filled.
        /// </summary>
        private bool _AuslesedatumChanged;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Minutes returned by Pollzyklus. It stays 240 until an entry is selected, after which
        /// ComboBox_Pollzyklus_SelectedIndexChanged keeps it in step with the combo.
        /// </summary>
        private uint Pollzyklus_inMinuten = 240;

        private System.Windows.Forms.Label label_Port;
        private System.Windows.Forms.Label label_Pollzyklus;
        private System.Windows.Forms.TextBox textBox_IP;
        private System.Windows.Forms.TextBox textBox_Port;
        private System.Windows.Forms.ComboBox comboBox_Pollzyklus;
        private System.Windows.Forms.Button button_abbrechen;
        private System.Windows.Forms.TextBox textBox_user;
        private System.Windows.Forms.Label label_user;
        private System.Windows.Forms.TextBox textBox_password;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button_Uebernehmen;
        private System.Windows.Forms.Label label_server;
        private System.Windows.Forms.ComboBox comboBox_Typ;
        private System.Windows.Forms.Label label_Typ;
        private System.Windows.Forms.Label label_Auslesedatum;
        private System.Windows.Forms.DateTimePicker dateTimePicker_Auslesedatum;
        private System.Windows.Forms.Label label_Export;
        private System.Windows.Forms.TextBox textBox_Export;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog_Export;
        private System.Windows.Forms.CheckBox checkBox_AddUnknownModules;
        private System.Windows.Forms.CheckBox checkBox_DeleteArchFiles;
        private System.Windows.Forms.ComboBox comboBox_DataReduction;
        private System.Windows.Forms.Label label_DataReduction;
        /// <summary>
        /// Minutes per poll-cycle combo index: item i of comboBox_Pollzyklus stands for
        /// comboPollzyklen[i]. The designer adds eight items, so the ninth entry (1) has no item
        /// until TTRsetScreen appends one.
        /// </summary>
        readonly uint[] comboPollzyklen = new uint[] { 0, 15, 30, 60, 120, 240, 24 * 60, 100080, 1 };
        public Form_FtpPollConfiguration()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            // Fills the type list with every value of the enum, so SelectedItem can be cast
            // straight back to it in Maschinentyp.
            foreach (Class_LVR.MaschinenTypen maschientyp in (Class_LVR.MaschinenTypen[])Enum.GetValues(typeof(Class_LVR.MaschinenTypen)))
            {
                comboBox_Typ.Items.Add(maschientyp);
            }
        }

        public uint Pollzyklus
        {
            get
            {
                return Pollzyklus_inMinuten;
            }
        }

        public string IP
        {
            get
            {
                return textBox_IP.Text;
            }
        }

        public string UserName
        {
            get
            {
                return textBox_user.Text;
            }
        }

        public string Password
        {
            get
            {
                return textBox_password.Text;
            }
        }

        public ushort Port
        {
            get
            {
                ushort port;
                // Returns 0 when the text is empty, not a number or outside 0..65535, because
                // TryParse leaves the out value at 0 on failure.
                UInt16.TryParse(textBox_Port.Text, out port);
                return port;
            }
        }

        public Class_LVR.MaschinenTypen Maschinentyp
        {
            get
            {
                // Unboxes SelectedItem, so an item must be selected before this is read;
                // LVRsetScreen selects one.
                return (Class_LVR.MaschinenTypen)comboBox_Typ.SelectedItem;
            }
        }

        public string ExportFolder
        {
            get
            {
                return textBox_Export.Text;
            }
        }

        public void TTRsetScreen(Class_Standort Standort)
        {
            TTRsetScreen(Standort.Receiver.TTRUrl,
                        Standort.TTRFtpPollzyklus,
                        Standort.FtpUser,
                        Standort.FtpPassword,
                        Standort.TTR.FtpPollDoneDate,
                        Standort.Receiver.ModuleAutoDefine,
                        Standort.Receiver.DeleteArchFiles,
                        Standort.Receiver.CsvExportFolder,
                        Standort.Receiver.AutoReduce);
            }
        public void TTRsetScreen(string ip,
                                uint pollzyklus,
                                string user,
                                string password,
                                DateTime Auslesedatum,
                                bool ModuleAutoDefine,
                                bool DeleteArchFiles,
                                string CsvExportFolder,
                                int AutoReduce)
        {
            // Falls back to index 3 (60 minutes) when the stored cycle matches no table entry.
            int pollIndex = 3;
            for (int i = 0; i < comboPollzyklen.Length; i++)
            {
                if (pollzyklus == comboPollzyklen[i])
                {
                    pollIndex = i;
                }
            }

            textBox_IP.Text = ip;
            // This variant always uses port 21 and locks the field; LVRsetScreen overrides both
            // afterwards.
            textBox_Port.Text = "21";
            textBox_Port.Enabled = false;
            textBox_Export.Text = CsvExportFolder;
            checkBox_AddUnknownModules.Checked = ModuleAutoDefine;
            checkBox_DeleteArchFiles.Checked = DeleteArchFiles;
            // A stored cycle of 1 minute gives index 8, one past the designer's items, so the
            // extra item is added before it is selected. The check keeps repeated calls from
            // adding it twice.
            if (pollIndex >= comboBox_Pollzyklus.Items.Count)
            {
                comboBox_Pollzyklus.Items.Add("Minütlich");
            }
            // Setting SelectedIndex fires ComboBox_Pollzyklus_SelectedIndexChanged, which copies
            // the matching minutes into Pollzyklus_inMinuten.
            comboBox_Pollzyklus.SelectedIndex = pollIndex;
            textBox_user.Text = user;
            textBox_password.Text = password;
            // Maps the reduction factor to a combo index as 1 + floor(log2): 0 gives 0, 1 gives 1
            // and 8 gives 4. AutoReduce reverses this, so a value that is not a power of two, such
            // as 5, gives index 3 and reads back as 4.
            comboBox_DataReduction.SelectedIndex = AutoReduce == 0 ? 0 : 1 + (int)(Math.Log(AutoReduce) / Math.Log(2));

            try
            {
                // The picker throws on a value outside its MinDate..MaxDate range; in that case
                // the catch shows the earliest allowed date instead.
                dateTimePicker_Auslesedatum.Value = Auslesedatum.ToLocalTime();
            }
            catch
            {
                dateTimePicker_Auslesedatum.Value = dateTimePicker_Auslesedatum.MinDate;
            }
            // Setting Value above raises ValueChanged, which sets the flag. The flag is therefore
            // cleared last, so the filled-in date counts as unchanged.
            _AuslesedatumChanged = false;
        }

        public bool ModuleAutoDefine
        {
            get
            {
                return checkBox_AddUnknownModules.Checked;
            }
        }

        public bool DeleteArchFiles
        {
            get
            {
                return checkBox_DeleteArchFiles.Checked;
            }
        }

        public void LVRsetScreen(string ip,
                                 ushort port,
                                 uint pollzyklus,
                                 string user,
                                 string password,
                                 DateTime Auslesedatum,
                                 Class_LVR.MaschinenTypen Maschinentyp,
                                 string CsvExportFolder,
                                 bool ModuleAutoDefine,
                                 bool DeleteArchFiles,
                                 int AutoReduce)
        {
            // Must run first: it forces port 21 and disables the port box, and the lines below
            // then override both.
            TTRsetScreen(ip, pollzyklus, user, password, Auslesedatum, ModuleAutoDefine, DeleteArchFiles, CsvExportFolder, AutoReduce);

            comboBox_Typ.SelectedItem = Maschinentyp;
            comboBox_Typ.Enabled = true;
            textBox_Port.Text = port.ToString();
            textBox_Port.Enabled = true;
        }

        public System.DateTime Auslesedatum
        {
            get
            {
                // Converts the locally shown value back to UTC, the inverse of the ToLocalTime
                // call in TTRsetScreen.
                return dateTimePicker_Auslesedatum.Value.ToUniversalTime();
            }
        }

        public bool AuslesedatumChanged
        {
            get
            {
                return this._AuslesedatumChanged;
            }
        }

        private void TextBox_Port_TextChanged(object sender, EventArgs e)
        {
            ushort port;
            // Disables OK while the port text is not a valid 0..65535 number, so the dialog cannot
            // be accepted with a port that fails to parse.
            button_Uebernehmen.Enabled = UInt16.TryParse(textBox_Port.Text, out port);
        }

        private void ComboBox_Pollzyklus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indexes the table directly, so the combo's items and comboPollzyklen must stay
            // aligned in order and count.
            Pollzyklus_inMinuten = comboPollzyklen[comboBox_Pollzyklus.SelectedIndex];
        }

        private void Button_Uebernehmen_Click(object sender, EventArgs e)
        {
            // Sets OK on the form and closes it. As the AcceptButton, this also runs when the user
            // presses Enter.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void DateTimePicker_Auslesedatum_ValueChanged(object sender, System.EventArgs e)
        {
            this._AuslesedatumChanged = true;
        }

        private void DateTimePicker_Auslesedatum_CloseUp(object sender, EventArgs e)
        {
            // Drops the time of day when the calendar closes, so the stored value is midnight
            // local time before the UTC conversion in Auslesedatum.
            dateTimePicker_Auslesedatum.Value = dateTimePicker_Auslesedatum.Value.Date;
            this._AuslesedatumChanged = true;
        }

        private void TextBox_Export_MouseClick(object sender, MouseEventArgs e)
        {
            // Leaves the export path unchanged when the folder dialog is cancelled.
            if (folderBrowserDialog_Export.ShowDialog(this) == DialogResult.Cancel)
                return;
            textBox_Export.Text = folderBrowserDialog_Export.SelectedPath;
        }


        public int AutoReduce
        {
            get
            {
                // Reverses the mapping in TTRsetScreen: index 0 means no reduction and index n
                // gives 2^(n-1). For example, index 4 gives 1 << 3 = 8.
                if (comboBox_DataReduction.SelectedIndex == 0)
                    return 0;
                else
                    return 1 << (comboBox_DataReduction.SelectedIndex - 1);
            }
        }
        #region Vom Windows-Formulardesigner generierter Code

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf mit dem Code-Editor nicht geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Seldarel.AlnoNex.Form_FtpPollConfiguration));
            this.label_Port = new System.Windows.Forms.Label();
            this.label_Pollzyklus = new System.Windows.Forms.Label();
            this.textBox_IP = new System.Windows.Forms.TextBox();
            this.textBox_Port = new System.Windows.Forms.TextBox();
            this.comboBox_Pollzyklus = new System.Windows.Forms.ComboBox();
            this.button_abbrechen = new System.Windows.Forms.Button();
            this.textBox_user = new System.Windows.Forms.TextBox();
            this.label_user = new System.Windows.Forms.Label();
            this.textBox_password = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button_Uebernehmen = new System.Windows.Forms.Button();
            this.label_server = new System.Windows.Forms.Label();
            this.comboBox_Typ = new System.Windows.Forms.ComboBox();
            this.label_Typ = new System.Windows.Forms.Label();
            this.label_Auslesedatum = new System.Windows.Forms.Label();
            this.dateTimePicker_Auslesedatum = new System.Windows.Forms.DateTimePicker();
            this.label_Export = new System.Windows.Forms.Label();
            this.textBox_Export = new System.Windows.Forms.TextBox();
            this.folderBrowserDialog_Export = new System.Windows.Forms.FolderBrowserDialog();
            this.checkBox_AddUnknownModules = new System.Windows.Forms.CheckBox();
            this.checkBox_DeleteArchFiles = new System.Windows.Forms.CheckBox();
            this.comboBox_DataReduction = new System.Windows.Forms.ComboBox();
            this.label_DataReduction = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_Port
            // 
            resources.ApplyResources(this.label_Port, "label_Port");
            this.label_Port.Name = "label_Port";
            // 
            // label_Pollzyklus
            // 
            resources.ApplyResources(this.label_Pollzyklus, "label_Pollzyklus");
            this.label_Pollzyklus.Name = "label_Pollzyklus";
            // 
            // textBox_IP
            // 
            resources.ApplyResources(this.textBox_IP, "textBox_IP");
            this.textBox_IP.Name = "textBox_IP";
            // 
            // textBox_Port
            // 
            resources.ApplyResources(this.textBox_Port, "textBox_Port");
            this.textBox_Port.Name = "textBox_Port";
            this.textBox_Port.TextChanged += new System.EventHandler(this.TextBox_Port_TextChanged);
            // 
            // comboBox_Pollzyklus
            // 
            this.comboBox_Pollzyklus.FormattingEnabled = true;
            this.comboBox_Pollzyklus.Items.AddRange(new object[] {
            resources.GetString("comboBox_Pollzyklus.Items"),
            resources.GetString("comboBox_Pollzyklus.Items1"),
            resources.GetString("comboBox_Pollzyklus.Items2"),
            resources.GetString("comboBox_Pollzyklus.Items3"),
            resources.GetString("comboBox_Pollzyklus.Items4"),
            resources.GetString("comboBox_Pollzyklus.Items5"),
            resources.GetString("comboBox_Pollzyklus.Items6"),
            resources.GetString("comboBox_Pollzyklus.Items7")});
            resources.ApplyResources(this.comboBox_Pollzyklus, "comboBox_Pollzyklus");
            this.comboBox_Pollzyklus.Name = "comboBox_Pollzyklus";
            this.comboBox_Pollzyklus.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Pollzyklus_SelectedIndexChanged);
            // 
            // button_abbrechen
            // 
            resources.ApplyResources(this.button_abbrechen, "button_abbrechen");
            this.button_abbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_abbrechen.Name = "button_abbrechen";
            this.button_abbrechen.UseVisualStyleBackColor = true;
            // 
            // textBox_user
            // 
            resources.ApplyResources(this.textBox_user, "textBox_user");
            this.textBox_user.Name = "textBox_user";
            // 
            // label_user
            // 
            resources.ApplyResources(this.label_user, "label_user");
            this.label_user.Name = "label_user";
            // 
            // textBox_password
            // 
            resources.ApplyResources(this.textBox_password, "textBox_password");
            this.textBox_password.Name = "textBox_password";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // button_Uebernehmen
            // 
            resources.ApplyResources(this.button_Uebernehmen, "button_Uebernehmen");
            this.button_Uebernehmen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Uebernehmen.Name = "button_Uebernehmen";
            this.button_Uebernehmen.UseVisualStyleBackColor = true;
            this.button_Uebernehmen.Click += new System.EventHandler(this.Button_Uebernehmen_Click);
            // 
            // label_server
            // 
            resources.ApplyResources(this.label_server, "label_server");
            this.label_server.Name = "label_server";
            // 
            // comboBox_Typ
            // 
            resources.ApplyResources(this.comboBox_Typ, "comboBox_Typ");
            this.comboBox_Typ.FormattingEnabled = true;
            this.comboBox_Typ.Name = "comboBox_Typ";
            // 
            // label_Typ
            // 
            resources.ApplyResources(this.label_Typ, "label_Typ");
            this.label_Typ.Name = "label_Typ";
            // 
            // label_Auslesedatum
            // 
            resources.ApplyResources(this.label_Auslesedatum, "label_Auslesedatum");
            this.label_Auslesedatum.Name = "label_Auslesedatum";
            // 
            // dateTimePicker_Auslesedatum
            // 
            this.dateTimePicker_Auslesedatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dateTimePicker_Auslesedatum, "dateTimePicker_Auslesedatum");
            this.dateTimePicker_Auslesedatum.Name = "dateTimePicker_Auslesedatum";
            this.dateTimePicker_Auslesedatum.CloseUp += new System.EventHandler(this.DateTimePicker_Auslesedatum_CloseUp);
            this.dateTimePicker_Auslesedatum.ValueChanged += new System.EventHandler(this.DateTimePicker_Auslesedatum_ValueChanged);
            // 
            // label_Export
            // 
            resources.ApplyResources(this.label_Export, "label_Export");
            this.label_Export.Name = "label_Export";
            // 
            // textBox_Export
            // 
            resources.ApplyResources(this.textBox_Export, "textBox_Export");
            this.textBox_Export.Name = "textBox_Export";
            this.textBox_Export.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TextBox_Export_MouseClick);
            // 
            // folderBrowserDialog_Export
            // 
            resources.ApplyResources(this.folderBrowserDialog_Export, "folderBrowserDialog_Export");
            // 
            // checkBox_AddUnknownModules
            // 
            resources.ApplyResources(this.checkBox_AddUnknownModules, "checkBox_AddUnknownModules");
            this.checkBox_AddUnknownModules.Name = "checkBox_AddUnknownModules";
            this.checkBox_AddUnknownModules.UseVisualStyleBackColor = true;
            // 
            // checkBox_DeleteArchFiles
            // 
            resources.ApplyResources(this.checkBox_DeleteArchFiles, "checkBox_DeleteArchFiles");
            this.checkBox_DeleteArchFiles.Name = "checkBox_DeleteArchFiles";
            this.checkBox_DeleteArchFiles.UseVisualStyleBackColor = true;
            // 
            // comboBox_DataReduction
            // 
            this.comboBox_DataReduction.FormattingEnabled = true;
            this.comboBox_DataReduction.Items.AddRange(new object[] {
            resources.GetString("comboBox_DataReduction.Items"),
            resources.GetString("comboBox_DataReduction.Items1"),
            resources.GetString("comboBox_DataReduction.Items2"),
            resources.GetString("comboBox_DataReduction.Items3"),
            resources.GetString("comboBox_DataReduction.Items4"),
            resources.GetString("comboBox_DataReduction.Items5"),
            resources.GetString("comboBox_DataReduction.Items6")});
            resources.ApplyResources(this.comboBox_DataReduction, "comboBox_DataReduction");
            this.comboBox_DataReduction.Name = "comboBox_DataReduction";
            // 
            // label_DataReduction
            // 
            resources.ApplyResources(this.label_DataReduction, "label_DataReduction");
            this.label_DataReduction.Name = "label_DataReduction";
            // 
            // Form_FtpPollConfiguration
            // 
            this.AcceptButton = this.button_Uebernehmen;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_abbrechen;
            this.Controls.Add(this.comboBox_DataReduction);
            this.Controls.Add(this.label_DataReduction);
            this.Controls.Add(this.checkBox_DeleteArchFiles);
            this.Controls.Add(this.checkBox_AddUnknownModules);
            this.Controls.Add(this.textBox_Export);
            this.Controls.Add(this.label_Export);
            this.Controls.Add(this.dateTimePicker_Auslesedatum);
            this.Controls.Add(this.label_Auslesedatum);
            this.Controls.Add(this.comboBox_Typ);
            this.Controls.Add(this.label_Typ);
            this.Controls.Add(this.label_server);
            this.Controls.Add(this.button_Uebernehmen);
            this.Controls.Add(this.textBox_password);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox_user);
            this.Controls.Add(this.label_user);
            this.Controls.Add(this.button_abbrechen);
            this.Controls.Add(this.comboBox_Pollzyklus);
            this.Controls.Add(this.textBox_Port);
            this.Controls.Add(this.textBox_IP);
            this.Controls.Add(this.label_Pollzyklus);
            this.Controls.Add(this.label_Port);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_FtpPollConfiguration";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
