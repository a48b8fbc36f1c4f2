namespace Seldarel.AlnoNex
{
    partial class Form_Reglerparameter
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

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            this.groupBox_Regelgrenzen = new System.Windows.Forms.GroupBox();
            this.label_Solltemperatur_Aus = new System.Windows.Forms.Label();
            this.numericUpDown_SollAus = new System.Windows.Forms.NumericUpDown();
            this.label_T1 = new System.Windows.Forms.Label();
            this.label_SolltemperaturEin = new System.Windows.Forms.Label();
            this.numericUpDown_SollEin = new System.Windows.Forms.NumericUpDown();
            this.label_T2 = new System.Windows.Forms.Label();
            this.groupBox_Vorrangschaltung = new System.Windows.Forms.GroupBox();
            this.label_CoolingOff = new System.Windows.Forms.Label();
            this.numericUpDown_CoolingOff = new System.Windows.Forms.NumericUpDown();
            this.label_CoolingOffEinheit = new System.Windows.Forms.Label();
            this.label_CoolingOn = new System.Windows.Forms.Label();
            this.numericUpDown_CoolingOn = new System.Windows.Forms.NumericUpDown();
            this.label_CoolingOnEinheit = new System.Windows.Forms.Label();
            this.label_CoolingOffMax = new System.Windows.Forms.Label();
            this.numericUpDown_CoolingOffMax = new System.Windows.Forms.NumericUpDown();
            this.label_CoolingOffMaxEinheit = new System.Windows.Forms.Label();
            this.label_CoolingOnMin = new System.Windows.Forms.Label();
            this.numericUpDown_CoolingOnMin = new System.Windows.Forms.NumericUpDown();
            this.label_CoolingOnMinEinheit = new System.Windows.Forms.Label();
            this.groupBox_Abtauen = new System.Windows.Forms.GroupBox();
            this.label_abtauen = new System.Windows.Forms.Label();
            this.numericUpDown_Abtauen = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.label_AbtauenHinweis = new System.Windows.Forms.Label();
            this.groupBox_Regelung = new System.Windows.Forms.GroupBox();
            this.checkBox_inv = new System.Windows.Forms.CheckBox();
            this.checkBox_heiz = new System.Windows.Forms.CheckBox();
            this.checkBox_rcv_wd = new System.Windows.Forms.CheckBox();
            this.checkBox_tuer_logik_aus = new System.Windows.Forms.CheckBox();
            this.checkBox_res_tuer = new System.Windows.Forms.CheckBox();
            this.groupBox_Relais = new System.Windows.Forms.GroupBox();
            this.radioButton_geregelt = new System.Windows.Forms.RadioButton();
            this.radioButton_ein = new System.Windows.Forms.RadioButton();
            this.radioButton_aus = new System.Windows.Forms.RadioButton();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox_Regelgrenzen.SuspendLayout();
            this.groupBox_Vorrangschaltung.SuspendLayout();
            this.groupBox_Abtauen.SuspendLayout();
            this.groupBox_Regelung.SuspendLayout();
            this.groupBox_Relais.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SollAus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SollEin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CoolingOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CoolingOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CoolingOffMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CoolingOnMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Abtauen)).BeginInit();
            this.SuspendLayout();
            // groupBox_Regelgrenzen
            this.groupBox_Regelgrenzen.Location = new System.Drawing.Point(12, 12);
            this.groupBox_Regelgrenzen.Name = "groupBox_Regelgrenzen";
            this.groupBox_Regelgrenzen.Size = new System.Drawing.Size(476, 82);
            this.groupBox_Regelgrenzen.Text = "Regelgrenzen";
            this.groupBox_Regelgrenzen.Controls.Add(this.label_Solltemperatur_Aus);
            this.groupBox_Regelgrenzen.Controls.Add(this.numericUpDown_SollAus);
            this.groupBox_Regelgrenzen.Controls.Add(this.label_T1);
            this.groupBox_Regelgrenzen.Controls.Add(this.label_SolltemperaturEin);
            this.groupBox_Regelgrenzen.Controls.Add(this.numericUpDown_SollEin);
            this.groupBox_Regelgrenzen.Controls.Add(this.label_T2);
            // label_Solltemperatur_Aus
            this.label_Solltemperatur_Aus.AutoSize = true;
            this.label_Solltemperatur_Aus.Location = new System.Drawing.Point(12, 25);
            this.label_Solltemperatur_Aus.Name = "label_Solltemperatur_Aus";
            this.label_Solltemperatur_Aus.Text = "Solltemperatur aus:";
            // numericUpDown_SollAus
            this.numericUpDown_SollAus.DecimalPlaces = 2;
            this.numericUpDown_SollAus.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDown_SollAus.Location = new System.Drawing.Point(220, 22);
            this.numericUpDown_SollAus.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
            this.numericUpDown_SollAus.Minimum = new decimal(new int[] { 55, 0, 0, -2147483648 });
            this.numericUpDown_SollAus.Name = "numericUpDown_SollAus";
            this.numericUpDown_SollAus.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_SollAus.TabIndex = 0;
            // label_T1
            this.label_T1.AutoSize = true;
            this.label_T1.Location = new System.Drawing.Point(306, 25);
            this.label_T1.Name = "label_T1";
            this.label_T1.Text = "°C";
            // label_SolltemperaturEin
            this.label_SolltemperaturEin.AutoSize = true;
            this.label_SolltemperaturEin.Location = new System.Drawing.Point(12, 53);
            this.label_SolltemperaturEin.Name = "label_SolltemperaturEin";
            this.label_SolltemperaturEin.Text = "Solltemperatur ein:";
            // numericUpDown_SollEin
            this.numericUpDown_SollEin.DecimalPlaces = 2;
            this.numericUpDown_SollEin.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDown_SollEin.Location = new System.Drawing.Point(220, 50);
            this.numericUpDown_SollEin.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
            this.numericUpDown_SollEin.Minimum = new decimal(new int[] { 55, 0, 0, -2147483648 });
            this.numericUpDown_SollEin.Name = "numericUpDown_SollEin";
            this.numericUpDown_SollEin.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_SollEin.TabIndex = 1;
            // label_T2
            this.label_T2.AutoSize = true;
            this.label_T2.Location = new System.Drawing.Point(306, 53);
            this.label_T2.Name = "label_T2";
            this.label_T2.Text = "°C";
            // groupBox_Vorrangschaltung
            this.groupBox_Vorrangschaltung.Location = new System.Drawing.Point(12, 102);
            this.groupBox_Vorrangschaltung.Name = "groupBox_Vorrangschaltung";
            this.groupBox_Vorrangschaltung.Size = new System.Drawing.Size(476, 140);
            this.groupBox_Vorrangschaltung.Text = "Vorrangschaltung";
            this.groupBox_Vorrangschaltung.Controls.Add(this.label_CoolingOff);
            this.groupBox_Vorrangschaltung.Controls.Add(this.numericUpDown_CoolingOff);
            this.groupBox_Vorrangschaltung.Controls.Add(this.label_CoolingOffEinheit);
            this.groupBox_Vorrangschaltung.Controls.Add(this.label_CoolingOn);
            this.groupBox_Vorrangschaltung.Controls.Add(this.numericUpDown_CoolingOn);
            this.groupBox_Vorrangschaltung.Controls.Add(this.label_CoolingOnEinheit);
            this.groupBox_Vorrangschaltung.Controls.Add(this.label_CoolingOffMax);
            this.groupBox_Vorrangschaltung.Controls.Add(this.numericUpDown_CoolingOffMax);
            this.groupBox_Vorrangschaltung.Controls.Add(this.label_CoolingOffMaxEinheit);
            this.groupBox_Vorrangschaltung.Controls.Add(this.label_CoolingOnMin);
            this.groupBox_Vorrangschaltung.Controls.Add(this.numericUpDown_CoolingOnMin);
            this.groupBox_Vorrangschaltung.Controls.Add(this.label_CoolingOnMinEinheit);
            // label_CoolingOff
            this.label_CoolingOff.AutoSize = true;
            this.label_CoolingOff.Location = new System.Drawing.Point(12, 25);
            this.label_CoolingOff.Name = "label_CoolingOff";
            this.label_CoolingOff.Text = "Ausschaltzeit:";
            // numericUpDown_CoolingOff
            this.numericUpDown_CoolingOff.Location = new System.Drawing.Point(220, 22);
            this.numericUpDown_CoolingOff.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numericUpDown_CoolingOff.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDown_CoolingOff.Name = "numericUpDown_CoolingOff";
            this.numericUpDown_CoolingOff.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_CoolingOff.TabIndex = 2;
            // label_CoolingOffEinheit
            this.label_CoolingOffEinheit.AutoSize = true;
            this.label_CoolingOffEinheit.Location = new System.Drawing.Point(306, 25);
            this.label_CoolingOffEinheit.Name = "label_CoolingOffEinheit";
            this.label_CoolingOffEinheit.Text = "min (0 = unverändert)";
            // label_CoolingOn
            this.label_CoolingOn.AutoSize = true;
            this.label_CoolingOn.Location = new System.Drawing.Point(12, 53);
            this.label_CoolingOn.Name = "label_CoolingOn";
            this.label_CoolingOn.Text = "Einschaltzeit:";
            // numericUpDown_CoolingOn
            this.numericUpDown_CoolingOn.Location = new System.Drawing.Point(220, 50);
            this.numericUpDown_CoolingOn.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numericUpDown_CoolingOn.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDown_CoolingOn.Name = "numericUpDown_CoolingOn";
            this.numericUpDown_CoolingOn.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_CoolingOn.TabIndex = 3;
            // label_CoolingOnEinheit
            this.label_CoolingOnEinheit.AutoSize = true;
            this.label_CoolingOnEinheit.Location = new System.Drawing.Point(306, 53);
            this.label_CoolingOnEinheit.Name = "label_CoolingOnEinheit";
            this.label_CoolingOnEinheit.Text = "min (0 = unverändert)";
            // label_CoolingOffMax
            this.label_CoolingOffMax.AutoSize = true;
            this.label_CoolingOffMax.Location = new System.Drawing.Point(12, 81);
            this.label_CoolingOffMax.Name = "label_CoolingOffMax";
            this.label_CoolingOffMax.Text = "Kühlung aus ab:";
            // numericUpDown_CoolingOffMax
            this.numericUpDown_CoolingOffMax.DecimalPlaces = 2;
            this.numericUpDown_CoolingOffMax.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDown_CoolingOffMax.Location = new System.Drawing.Point(220, 78);
            this.numericUpDown_CoolingOffMax.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
            this.numericUpDown_CoolingOffMax.Minimum = new decimal(new int[] { 55, 0, 0, -2147483648 });
            this.numericUpDown_CoolingOffMax.Name = "numericUpDown_CoolingOffMax";
            this.numericUpDown_CoolingOffMax.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_CoolingOffMax.TabIndex = 4;
            // label_CoolingOffMaxEinheit
            this.label_CoolingOffMaxEinheit.AutoSize = true;
            this.label_CoolingOffMaxEinheit.Location = new System.Drawing.Point(306, 81);
            this.label_CoolingOffMaxEinheit.Name = "label_CoolingOffMaxEinheit";
            this.label_CoolingOffMaxEinheit.Text = "°C";
            // label_CoolingOnMin
            this.label_CoolingOnMin.AutoSize = true;
            this.label_CoolingOnMin.Location = new System.Drawing.Point(12, 109);
            this.label_CoolingOnMin.Name = "label_CoolingOnMin";
            this.label_CoolingOnMin.Text = "Kühlung ein ab:";
            // numericUpDown_CoolingOnMin
            this.numericUpDown_CoolingOnMin.DecimalPlaces = 2;
            this.numericUpDown_CoolingOnMin.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDown_CoolingOnMin.Location = new System.Drawing.Point(220, 106);
            this.numericUpDown_CoolingOnMin.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
            this.numericUpDown_CoolingOnMin.Minimum = new decimal(new int[] { 55, 0, 0, -2147483648 });
            this.numericUpDown_CoolingOnMin.Name = "numericUpDown_CoolingOnMin";
            this.numericUpDown_CoolingOnMin.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_CoolingOnMin.TabIndex = 5;
            // label_CoolingOnMinEinheit
            this.label_CoolingOnMinEinheit.AutoSize = true;
            this.label_CoolingOnMinEinheit.Location = new System.Drawing.Point(306, 109);
            this.label_CoolingOnMinEinheit.Name = "label_CoolingOnMinEinheit";
            this.label_CoolingOnMinEinheit.Text = "°C";
            // groupBox_Abtauen
            this.groupBox_Abtauen.Location = new System.Drawing.Point(12, 252);
            this.groupBox_Abtauen.Name = "groupBox_Abtauen";
            this.groupBox_Abtauen.Size = new System.Drawing.Size(476, 54);
            this.groupBox_Abtauen.Text = "Abtauen";
            this.groupBox_Abtauen.Controls.Add(this.label_abtauen);
            this.groupBox_Abtauen.Controls.Add(this.numericUpDown_Abtauen);
            this.groupBox_Abtauen.Controls.Add(this.label12);
            this.groupBox_Abtauen.Controls.Add(this.label_AbtauenHinweis);
            // label_abtauen
            this.label_abtauen.AutoSize = true;
            this.label_abtauen.Location = new System.Drawing.Point(12, 25);
            this.label_abtauen.Name = "label_abtauen";
            this.label_abtauen.Text = "Abtauzeit:";
            // numericUpDown_Abtauen
            this.numericUpDown_Abtauen.Location = new System.Drawing.Point(220, 22);
            this.numericUpDown_Abtauen.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.numericUpDown_Abtauen.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDown_Abtauen.Name = "numericUpDown_Abtauen";
            this.numericUpDown_Abtauen.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_Abtauen.TabIndex = 6;
            // label12
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(306, 25);
            this.label12.Name = "label12";
            this.label12.Text = "min";
            // label_AbtauenHinweis
            this.label_AbtauenHinweis.AutoSize = true;
            this.label_AbtauenHinweis.Location = new System.Drawing.Point(350, 25);
            this.label_AbtauenHinweis.Name = "label_AbtauenHinweis";
            this.label_AbtauenHinweis.Text = "(0 = unverändert)";
            // groupBox_Regelung
            this.groupBox_Regelung.Location = new System.Drawing.Point(12, 316);
            this.groupBox_Regelung.Name = "groupBox_Regelung";
            this.groupBox_Regelung.Size = new System.Drawing.Size(476, 106);
            this.groupBox_Regelung.Text = "Regelung";
            this.groupBox_Regelung.Controls.Add(this.checkBox_inv);
            this.groupBox_Regelung.Controls.Add(this.checkBox_heiz);
            this.groupBox_Regelung.Controls.Add(this.checkBox_rcv_wd);
            this.groupBox_Regelung.Controls.Add(this.checkBox_tuer_logik_aus);
            this.groupBox_Regelung.Controls.Add(this.checkBox_res_tuer);
            // checkBox_inv
            this.checkBox_inv.AutoSize = true;
            this.checkBox_inv.Location = new System.Drawing.Point(12, 22);
            this.checkBox_inv.Name = "checkBox_inv";
            this.checkBox_inv.TabIndex = 7;
            this.checkBox_inv.Text = language.Class_Sensoraktormodul_NV27_inv;
            // checkBox_heiz
            this.checkBox_heiz.AutoSize = true;
            this.checkBox_heiz.Location = new System.Drawing.Point(230, 22);
            this.checkBox_heiz.Name = "checkBox_heiz";
            this.checkBox_heiz.TabIndex = 8;
            this.checkBox_heiz.Text = language.Class_Sensoraktormodul_NV27_heizen;
            // checkBox_rcv_wd
            this.checkBox_rcv_wd.AutoSize = true;
            this.checkBox_rcv_wd.Location = new System.Drawing.Point(12, 48);
            this.checkBox_rcv_wd.Name = "checkBox_rcv_wd";
            this.checkBox_rcv_wd.TabIndex = 9;
            this.checkBox_rcv_wd.Text = language.Class_Sensoraktormodul_NV27_rcv_wd;
            // checkBox_tuer_logik_aus
            this.checkBox_tuer_logik_aus.AutoSize = true;
            this.checkBox_tuer_logik_aus.Location = new System.Drawing.Point(230, 48);
            this.checkBox_tuer_logik_aus.Name = "checkBox_tuer_logik_aus";
            this.checkBox_tuer_logik_aus.TabIndex = 10;
            this.checkBox_tuer_logik_aus.Text = language.Class_Sensoraktormodul_NV27_tuer_logik_aus;
            // checkBox_res_tuer
            this.checkBox_res_tuer.AutoSize = true;
            this.checkBox_res_tuer.Location = new System.Drawing.Point(12, 74);
            this.checkBox_res_tuer.Name = "checkBox_res_tuer";
            this.checkBox_res_tuer.TabIndex = 11;
            this.checkBox_res_tuer.Text = language.Class_Sensoraktormodul_NV27_res_tuer;
            // groupBox_Relais
            this.groupBox_Relais.Location = new System.Drawing.Point(12, 428);
            this.groupBox_Relais.Name = "groupBox_Relais";
            this.groupBox_Relais.Size = new System.Drawing.Size(476, 54);
            this.groupBox_Relais.Text = "Relais";
            this.groupBox_Relais.Controls.Add(this.radioButton_geregelt);
            this.groupBox_Relais.Controls.Add(this.radioButton_ein);
            this.groupBox_Relais.Controls.Add(this.radioButton_aus);
            // radioButton_geregelt
            this.radioButton_geregelt.AutoSize = true;
            this.radioButton_geregelt.Location = new System.Drawing.Point(12, 22);
            this.radioButton_geregelt.Name = "radioButton_geregelt";
            this.radioButton_geregelt.TabIndex = 12;
            this.radioButton_geregelt.Text = "geregelt";
            // radioButton_ein
            this.radioButton_ein.AutoSize = true;
            this.radioButton_ein.Location = new System.Drawing.Point(150, 22);
            this.radioButton_ein.Name = "radioButton_ein";
            this.radioButton_ein.TabIndex = 13;
            this.radioButton_ein.Text = "fest ein";
            // radioButton_aus
            this.radioButton_aus.AutoSize = true;
            this.radioButton_aus.Location = new System.Drawing.Point(290, 22);
            this.radioButton_aus.Name = "radioButton_aus";
            this.radioButton_aus.TabIndex = 14;
            this.radioButton_aus.Text = "fest aus";
            // button_Ok
            this.button_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Ok.Location = new System.Drawing.Point(308, 494);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(85, 25);
            this.button_Ok.TabIndex = 15;
            this.button_Ok.Text = "OK";
            this.button_Ok.UseVisualStyleBackColor = true;
            // button_Cancel
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(403, 494);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(85, 25);
            this.button_Cancel.TabIndex = 16;
            this.button_Cancel.Text = "Abbrechen";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // Form_Reglerparameter
            this.AcceptButton = this.button_Ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(500, 531);
            this.Controls.Add(this.groupBox_Regelgrenzen);
            this.Controls.Add(this.groupBox_Vorrangschaltung);
            this.Controls.Add(this.groupBox_Abtauen);
            this.Controls.Add(this.groupBox_Regelung);
            this.Controls.Add(this.groupBox_Relais);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Reglerparameter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.groupBox_Regelgrenzen.ResumeLayout(false);
            this.groupBox_Regelgrenzen.PerformLayout();
            this.groupBox_Vorrangschaltung.ResumeLayout(false);
            this.groupBox_Vorrangschaltung.PerformLayout();
            this.groupBox_Abtauen.ResumeLayout(false);
            this.groupBox_Abtauen.PerformLayout();
            this.groupBox_Regelung.ResumeLayout(false);
            this.groupBox_Regelung.PerformLayout();
            this.groupBox_Relais.ResumeLayout(false);
            this.groupBox_Relais.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SollAus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SollEin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CoolingOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CoolingOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CoolingOffMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_CoolingOnMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Abtauen)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        internal System.Windows.Forms.GroupBox groupBox_Regelgrenzen;
        internal System.Windows.Forms.Label label_Solltemperatur_Aus;
        private System.Windows.Forms.NumericUpDown numericUpDown_SollAus;
        internal System.Windows.Forms.Label label_T1;
        internal System.Windows.Forms.Label label_SolltemperaturEin;
        private System.Windows.Forms.NumericUpDown numericUpDown_SollEin;
        internal System.Windows.Forms.Label label_T2;
        internal System.Windows.Forms.GroupBox groupBox_Vorrangschaltung;
        private System.Windows.Forms.Label label_CoolingOff;
        private System.Windows.Forms.NumericUpDown numericUpDown_CoolingOff;
        private System.Windows.Forms.Label label_CoolingOffEinheit;
        private System.Windows.Forms.Label label_CoolingOn;
        private System.Windows.Forms.NumericUpDown numericUpDown_CoolingOn;
        private System.Windows.Forms.Label label_CoolingOnEinheit;
        private System.Windows.Forms.Label label_CoolingOffMax;
        private System.Windows.Forms.NumericUpDown numericUpDown_CoolingOffMax;
        private System.Windows.Forms.Label label_CoolingOffMaxEinheit;
        private System.Windows.Forms.Label label_CoolingOnMin;
        private System.Windows.Forms.NumericUpDown numericUpDown_CoolingOnMin;
        private System.Windows.Forms.Label label_CoolingOnMinEinheit;
        internal System.Windows.Forms.GroupBox groupBox_Abtauen;
        internal System.Windows.Forms.Label label_abtauen;
        private System.Windows.Forms.NumericUpDown numericUpDown_Abtauen;
        internal System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label_AbtauenHinweis;
        private System.Windows.Forms.GroupBox groupBox_Regelung;
        private System.Windows.Forms.CheckBox checkBox_inv;
        private System.Windows.Forms.CheckBox checkBox_heiz;
        private System.Windows.Forms.CheckBox checkBox_rcv_wd;
        private System.Windows.Forms.CheckBox checkBox_tuer_logik_aus;
        private System.Windows.Forms.CheckBox checkBox_res_tuer;
        private System.Windows.Forms.GroupBox groupBox_Relais;
        private System.Windows.Forms.RadioButton radioButton_geregelt;
        private System.Windows.Forms.RadioButton radioButton_ein;
        private System.Windows.Forms.RadioButton radioButton_aus;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
    }
}
