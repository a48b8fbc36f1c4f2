/*
 * Edits a site's cyclic CSV export settings in a modal dialog and writes them both to the site
 * object and to its database row. The constructor copies the current flag, folder and cycle into
 * the controls. Clicking the folder box opens a folder picker, and switching cyclic export on with
 * no folder set prompts for one. The export button copies the controls back into the site and
 * calls SaveChanges, which updates three columns of the site's row.
 */
using System;
using System.Windows.Forms;
using ADOX;
using ADODB;
using Seldarel;
namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Zusammenfassende Beschreibung für Form_Messdaten_Exportieren.
    /// </summary>
    public class Form_Messdaten_Exportieren : System.Windows.Forms.Form
    {
        /// <summary>
        /// The site that supplies the initial values and receives the edits.
        /// </summary>
        private readonly Class_Standort standort;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_Exportintervall;
        public System.Windows.Forms.DateTimePicker dateTimePicker_Exportintervall;
        private System.Windows.Forms.CheckBox checkBox_ZyklischerExport;
        private System.Windows.Forms.TextBox textBox_Lvr2CsvExport;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog_Lvr2CsvExport;
        private System.Windows.Forms.Button button_Export;
        private System.Windows.Forms.Button button_cancel;

        public Form_Messdaten_Exportieren(Class_Standort standort)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
            this.standort = standort;
            checkBox_ZyklischerExport.Checked = standort.CsvDataExport;
            // Subscribed only after Checked is set, so loading a site with export enabled does not
            // open the folder picker.
            checkBox_ZyklischerExport.CheckedChanged += new EventHandler(this.CheckBox_ZyklischerExport_CheckedChanged);
            textBox_Lvr2CsvExport.Text = standort.CsvDataExportPath;
            // Stores the cycle in minutes as the time of day on a fixed date; Button_Export_Click
            // reads it back through TimeOfDay. For example, 90 is shown as 01:30 and read back as
            // 90, while 1500 rolls into the next day and reads back as 60.
            dateTimePicker_Exportintervall.Value = new DateTime(2000, 1, 1).AddMinutes(standort.CsvDataExportCycle);
		}



        private void TextBox__Lvr2CsvExport_DoubleClick(object sender, System.EventArgs e)
        {
            // Starts the picker at the current folder when one is set.
            if (textBox_Lvr2CsvExport.Text != "")
                folderBrowserDialog_Lvr2CsvExport.SelectedPath = textBox_Lvr2CsvExport.Text;
            if (folderBrowserDialog_Lvr2CsvExport.ShowDialog(this) == DialogResult.Cancel)
                return;
            textBox_Lvr2CsvExport.Text = folderBrowserDialog_Lvr2CsvExport.SelectedPath;
        }

        private void TextBox__Lvr2CsvExport_Click(object sender, EventArgs e)
        {
            TextBox__Lvr2CsvExport_DoubleClick(sender, e);
        }

        private void CheckBox_ZyklischerExport_CheckedChanged(object sender, EventArgs e)
        {
            // Prompts for a folder only when export is switched on and no path is set yet.
            if (checkBox_ZyklischerExport.Checked && textBox_Lvr2CsvExport.Text == "")
                TextBox__Lvr2CsvExport_DoubleClick(sender, e);
        }

        private void Button_Export_Click(object sender, EventArgs e)
        {
            standort.CsvDataExport = checkBox_ZyklischerExport.Checked;
            standort.CsvDataExportPath = textBox_Lvr2CsvExport.Text;
            // Whole minutes of the shown time, in the range 0..1439.
            standort.CsvDataExportCycle = (int)dateTimePicker_Exportintervall.Value.TimeOfDay.TotalMinutes;
            // The site object is updated before saving, so it keeps the new values even if the
            // database write fails.
            SaveChanges();
        }

        private void SaveChanges()
        {

            Connection dbconn = new ConnectionClass();
            Recordset myRs = new RecordsetClass();
            try
            {
                DB.DbOpen(dbconn, standort);
                // The row filter ends with the site's Name parsed as a long. A non-numeric Name
                // throws FormatException here, and nothing is written.
                DB.RsOpen(dbconn, myRs, "T_Standorte where ID = " + long.Parse(standort.Name));
                myRs.Update(new object[] { "CsvDataExport", "CsvDataExportPath", "CsvDataExportCycle" },
                                    new object[] { standort.CsvDataExport, standort.CsvDataExportPath, standort.CsvDataExportCycle });
                myRs.Close();
                dbconn.Close();
            }
            catch (Exception ex)
            {
                // Failures are only logged and not rethrown, so the dialog still closes with the
                // button's OK result.
                Global.Debug("Form:Messdaten_Exportieren::saveChanges : " + ex.Message, Global.DebugRegion.None);
            }
        }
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

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Seldarel.AlnoNex.Form_Messdaten_Exportieren));
            this.label_Exportintervall = new System.Windows.Forms.Label();
            this.dateTimePicker_Exportintervall = new System.Windows.Forms.DateTimePicker();
            this.checkBox_ZyklischerExport = new System.Windows.Forms.CheckBox();
            this.textBox_Lvr2CsvExport = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.folderBrowserDialog_Lvr2CsvExport = new System.Windows.Forms.FolderBrowserDialog();
            this.button_Export = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Exportintervall
            // 
            resources.ApplyResources(this.label_Exportintervall, "label_Exportintervall");
            this.label_Exportintervall.ImageKey = "";
            this.label_Exportintervall.Name = "label_Exportintervall";
            // 
            // dateTimePicker_Exportintervall
            // 
            resources.ApplyResources(this.dateTimePicker_Exportintervall, "dateTimePicker_Exportintervall");
            this.dateTimePicker_Exportintervall.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_Exportintervall.Name = "dateTimePicker_Exportintervall";
            this.dateTimePicker_Exportintervall.ShowUpDown = true;
            this.dateTimePicker_Exportintervall.Value = new System.DateTime(2011, 3, 10, 0, 0, 0, 0);
            // 
            // checkBox_ZyklischerExport
            // 
            resources.ApplyResources(this.checkBox_ZyklischerExport, "checkBox_ZyklischerExport");
            this.checkBox_ZyklischerExport.ImageKey = "";
            this.checkBox_ZyklischerExport.Name = "checkBox_ZyklischerExport";
            this.checkBox_ZyklischerExport.UseVisualStyleBackColor = true;
            // 
            // textBox_Lvr2CsvExport
            // 
            resources.ApplyResources(this.textBox_Lvr2CsvExport, "textBox_Lvr2CsvExport");
            this.textBox_Lvr2CsvExport.Name = "textBox_Lvr2CsvExport";
            this.textBox_Lvr2CsvExport.ReadOnly = true;
            this.textBox_Lvr2CsvExport.Click += new System.EventHandler(this.TextBox__Lvr2CsvExport_Click);
            this.textBox_Lvr2CsvExport.DoubleClick += new System.EventHandler(this.TextBox__Lvr2CsvExport_DoubleClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = "";
            this.label1.Name = "label1";
            // 
            // folderBrowserDialog_Lvr2CsvExport
            // 
            resources.ApplyResources(this.folderBrowserDialog_Lvr2CsvExport, "folderBrowserDialog_Lvr2CsvExport");
            this.folderBrowserDialog_Lvr2CsvExport.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.folderBrowserDialog_Lvr2CsvExport.SelectedPath = "";
            // 
            // button_Export
            // 
            resources.ApplyResources(this.button_Export, "button_Export");
            this.button_Export.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Export.ImageKey = "";
            this.button_Export.Name = "button_Export";
            this.button_Export.UseVisualStyleBackColor = true;
            this.button_Export.Click += new System.EventHandler(this.Button_Export_Click);
            // 
            // button_cancel
            // 
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.ImageKey = "";
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // Form_Messdaten_Exportieren
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_Export);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label_Exportintervall);
            this.Controls.Add(this.dateTimePicker_Exportintervall);
            this.Controls.Add(this.checkBox_ZyklischerExport);
            this.Controls.Add(this.textBox_Lvr2CsvExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Messdaten_Exportieren";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
