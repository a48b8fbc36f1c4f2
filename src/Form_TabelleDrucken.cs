/*
 * Asks for a date range and which rows of a table to print: everything, limit violations, remarks,
 * or both of the latter. The static Show presets the range from 1 January of the current year to
 * today, runs the dialog modally and hands the choices back through out parameters. Change
 * handlers keep the two check boxes and the all radio button mutually exclusive.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public class Form_TabelleDrucken : Form
    {
        private System.ComponentModel.IContainer components;
        private Button button_OK;
        private Button button_Cancel;
        private Label label_Zeitbereich;
        private DateTimePicker dateTimePicker_Von;
        private DateTimePicker dateTimePicker_Bis;
        private Label label_Bis;
        private CheckBox checkBox_Bemerkungen;
        private CheckBox checkBox_GW;
        private RadioButton radioButton_all;

        public Form_TabelleDrucken()
        {
            InitializeComponent();
        }

        public static DialogResult Show(IWin32Window owner, out DateTime von, out DateTime bis, out bool grenzwertüberschreitungen, out bool bemerkungen)
        {
            Form_TabelleDrucken f = new Form_TabelleDrucken();
            f.dateTimePicker_Von.Value = new DateTime(DateTime.Now.Year, 1, 1);
            f.dateTimePicker_Bis.Value = DateTime.Now.Date;
            DialogResult res = f.ShowDialog(owner);
            // The outputs are filled whatever the result; only the returned DialogResult tells OK
            // from Cancel.
            von = f.dateTimePicker_Von.Value.Date;
            // Extends the end to the last second of the chosen day, so 5 March becomes 5 March
            // 23:59:59.
            bis = f.dateTimePicker_Bis.Value.Date.AddDays(1).AddSeconds(-1);
            grenzwertüberschreitungen = f.checkBox_GW.Checked;
            bemerkungen = f.checkBox_Bemerkungen.Checked;
            return res;
        }

        private void radioButton_all_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton_all.Checked)
            {
                // Selecting all clears both filters. Each box's handler then finds the other box
                // unchecked and checks all again, which changes nothing.
                checkBox_GW.Checked = checkBox_Bemerkungen.Checked = false;
            }
        }

        private void checkBox_GW_CheckedChanged(object sender, EventArgs e)
        {
            // A lone radio button cannot be unchecked by a click, so checking a box clears it
            // here. When both boxes are empty, it is checked again.
            if (checkBox_GW.Checked)
            {
                radioButton_all.Checked = false;
            }
            else if (!checkBox_Bemerkungen.Checked)
            {
                radioButton_all.Checked = true;
            }
        }

        private void checkBox_Bemerkungen_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_Bemerkungen.Checked)
            {
                radioButton_all.Checked = false;
            }
            else if (!checkBox_GW.Checked)
            {
                radioButton_all.Checked = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_TabelleDrucken));
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.label_Zeitbereich = new Label();
            this.dateTimePicker_Von = new DateTimePicker();
            this.dateTimePicker_Bis = new DateTimePicker();
            this.label_Bis = new Label();
            this.checkBox_Bemerkungen = new CheckBox();
            this.checkBox_GW = new CheckBox();
            this.radioButton_all = new RadioButton();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // label_Zeitbereich
            // 
            resources.ApplyResources(this.label_Zeitbereich, "label_Zeitbereich");
            this.label_Zeitbereich.Name = "label_Zeitbereich";
            // 
            // dateTimePicker_Von
            // 
            resources.ApplyResources(this.dateTimePicker_Von, "dateTimePicker_Von");
            this.dateTimePicker_Von.Format = DateTimePickerFormat.Short;
            this.dateTimePicker_Von.MinDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker_Von.Name = "dateTimePicker_Von";
            // 
            // dateTimePicker_Bis
            // 
            resources.ApplyResources(this.dateTimePicker_Bis, "dateTimePicker_Bis");
            this.dateTimePicker_Bis.Format = DateTimePickerFormat.Short;
            this.dateTimePicker_Bis.MinDate = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker_Bis.Name = "dateTimePicker_Bis";
            // 
            // label_Bis
            // 
            resources.ApplyResources(this.label_Bis, "label_Bis");
            this.label_Bis.Name = "label_Bis";
            // 
            // checkBox_Bemerkungen
            // 
            resources.ApplyResources(this.checkBox_Bemerkungen, "checkBox_Bemerkungen");
            this.checkBox_Bemerkungen.Name = "checkBox_Bemerkungen";
            this.checkBox_Bemerkungen.UseVisualStyleBackColor = true;
            this.checkBox_Bemerkungen.CheckedChanged += new EventHandler(this.checkBox_Bemerkungen_CheckedChanged);
            // 
            // checkBox_GW
            // 
            resources.ApplyResources(this.checkBox_GW, "checkBox_GW");
            this.checkBox_GW.Name = "checkBox_GW";
            this.checkBox_GW.UseVisualStyleBackColor = true;
            this.checkBox_GW.CheckedChanged += new EventHandler(this.checkBox_GW_CheckedChanged);
            // 
            // radioButton_all
            // 
            resources.ApplyResources(this.radioButton_all, "radioButton_all");
            this.radioButton_all.Checked = true;
            this.radioButton_all.Name = "radioButton_all";
            this.radioButton_all.TabStop = true;
            this.radioButton_all.UseVisualStyleBackColor = true;
            this.radioButton_all.CheckedChanged += new EventHandler(this.radioButton_all_CheckedChanged);
            // 
            // Form_TabelleDrucken
            // 
            this.AcceptButton = this.button_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.Controls.Add(this.radioButton_all);
            this.Controls.Add(this.checkBox_Bemerkungen);
            this.Controls.Add(this.checkBox_GW);
            this.Controls.Add(this.dateTimePicker_Bis);
            this.Controls.Add(this.label_Bis);
            this.Controls.Add(this.dateTimePicker_Von);
            this.Controls.Add(this.label_Zeitbereich);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_TabelleDrucken";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
