namespace Seldarel.AlnoNex
{
    partial class Form_AddVirtualMesskanal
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
            this.label_Bezugskanal = new System.Windows.Forms.Label();
            this.groupBox_Wertebildung = new System.Windows.Forms.GroupBox();
            this.checkBox_Minimalwert = new System.Windows.Forms.CheckBox();
            this.checkBox_Mittelwert = new System.Windows.Forms.CheckBox();
            this.checkBox_Maximalwert = new System.Windows.Forms.CheckBox();
            this.checkBox_Differenzial = new System.Windows.Forms.CheckBox();
            this.checkBox_Tiefpass = new System.Windows.Forms.CheckBox();
            this.label_Intervall = new System.Windows.Forms.Label();
            this.numericUpDown_Intervall = new System.Windows.Forms.NumericUpDown();
            this.groupBox_Tiefpass = new System.Windows.Forms.GroupBox();
            this.label_Vorlage = new System.Windows.Forms.Label();
            this.comboBox_Vorlage = new System.Windows.Forms.ComboBox();
            this.label_T1 = new System.Windows.Forms.Label();
            this.textBox_T1 = new System.Windows.Forms.TextBox();
            this.label_T2 = new System.Windows.Forms.Label();
            this.textBox_T2 = new System.Windows.Forms.TextBox();
            this.label_X = new System.Windows.Forms.Label();
            this.textBox_X = new System.Windows.Forms.TextBox();
            this.label_Y = new System.Windows.Forms.Label();
            this.textBox_Y = new System.Windows.Forms.TextBox();
            this.label_Referenzkanal = new System.Windows.Forms.Label();
            this.comboBox_Referenzkanal = new System.Windows.Forms.ComboBox();
            this.label_ReferenzHinweis = new System.Windows.Forms.Label();
            this.groupBox_Startdatum = new System.Windows.Forms.GroupBox();
            this.radioButton_startdatum_gesamt = new System.Windows.Forms.RadioButton();
            this.radioButton_startdatum_jetzt = new System.Windows.Forms.RadioButton();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox_Wertebildung.SuspendLayout();
            this.groupBox_Tiefpass.SuspendLayout();
            this.groupBox_Startdatum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Intervall)).BeginInit();
            this.SuspendLayout();
            // label_Bezugskanal
            this.label_Bezugskanal.AutoSize = false;
            this.label_Bezugskanal.Location = new System.Drawing.Point(12, 12);
            this.label_Bezugskanal.Name = "label_Bezugskanal";
            this.label_Bezugskanal.Size = new System.Drawing.Size(456, 20);
            // groupBox_Wertebildung
            this.groupBox_Wertebildung.Location = new System.Drawing.Point(12, 40);
            this.groupBox_Wertebildung.Name = "groupBox_Wertebildung";
            this.groupBox_Wertebildung.Size = new System.Drawing.Size(456, 78);
            this.groupBox_Wertebildung.Text = "Wertebildung";
            this.groupBox_Wertebildung.Controls.Add(this.checkBox_Minimalwert);
            this.groupBox_Wertebildung.Controls.Add(this.checkBox_Mittelwert);
            this.groupBox_Wertebildung.Controls.Add(this.checkBox_Maximalwert);
            this.groupBox_Wertebildung.Controls.Add(this.checkBox_Differenzial);
            this.groupBox_Wertebildung.Controls.Add(this.checkBox_Tiefpass);
            // checkBox_Minimalwert
            this.checkBox_Minimalwert.AutoSize = true;
            this.checkBox_Minimalwert.Location = new System.Drawing.Point(12, 22);
            this.checkBox_Minimalwert.Name = "checkBox_Minimalwert";
            this.checkBox_Minimalwert.TabIndex = 0;
            this.checkBox_Minimalwert.Text = language.Class_VirtualTTNode_WERTEBILDUNG_Minimalwert;
            // checkBox_Mittelwert
            this.checkBox_Mittelwert.AutoSize = true;
            this.checkBox_Mittelwert.Location = new System.Drawing.Point(160, 22);
            this.checkBox_Mittelwert.Name = "checkBox_Mittelwert";
            this.checkBox_Mittelwert.TabIndex = 1;
            this.checkBox_Mittelwert.Text = language.Class_VirtualTTNode_WERTEBILDUNG_Mittelwert;
            // checkBox_Maximalwert
            this.checkBox_Maximalwert.AutoSize = true;
            this.checkBox_Maximalwert.Location = new System.Drawing.Point(308, 22);
            this.checkBox_Maximalwert.Name = "checkBox_Maximalwert";
            this.checkBox_Maximalwert.TabIndex = 2;
            this.checkBox_Maximalwert.Text = language.Class_VirtualTTNode_WERTEBILDUNG_Maximalwert;
            // checkBox_Differenzial
            this.checkBox_Differenzial.AutoSize = true;
            this.checkBox_Differenzial.Location = new System.Drawing.Point(12, 48);
            this.checkBox_Differenzial.Name = "checkBox_Differenzial";
            this.checkBox_Differenzial.TabIndex = 3;
            this.checkBox_Differenzial.Text = language.Class_VirtualTTNode_WERTEBILDUNG_Differenzial;
            // checkBox_Tiefpass
            this.checkBox_Tiefpass.AutoSize = true;
            this.checkBox_Tiefpass.Location = new System.Drawing.Point(160, 48);
            this.checkBox_Tiefpass.Name = "checkBox_Tiefpass";
            this.checkBox_Tiefpass.TabIndex = 4;
            this.checkBox_Tiefpass.Text = language.Class_VirtualTTNode_WERTEBILDUNG_Tiefpass;
            this.checkBox_Tiefpass.CheckedChanged += new System.EventHandler(this.checkBox_Tiefpass_CheckedChanged);
            // label_Intervall
            this.label_Intervall.AutoSize = true;
            this.label_Intervall.Location = new System.Drawing.Point(12, 133);
            this.label_Intervall.Name = "label_Intervall";
            this.label_Intervall.Text = "Intervall (Minuten):";
            // numericUpDown_Intervall
            this.numericUpDown_Intervall.Location = new System.Drawing.Point(200, 130);
            this.numericUpDown_Intervall.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.numericUpDown_Intervall.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_Intervall.Name = "numericUpDown_Intervall";
            this.numericUpDown_Intervall.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_Intervall.TabIndex = 5;
            this.numericUpDown_Intervall.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // groupBox_Tiefpass
            this.groupBox_Tiefpass.Location = new System.Drawing.Point(12, 162);
            this.groupBox_Tiefpass.Name = "groupBox_Tiefpass";
            this.groupBox_Tiefpass.Size = new System.Drawing.Size(456, 184);
            this.groupBox_Tiefpass.Text = "Tiefpass";
            this.groupBox_Tiefpass.Controls.Add(this.label_Vorlage);
            this.groupBox_Tiefpass.Controls.Add(this.comboBox_Vorlage);
            this.groupBox_Tiefpass.Controls.Add(this.label_T1);
            this.groupBox_Tiefpass.Controls.Add(this.textBox_T1);
            this.groupBox_Tiefpass.Controls.Add(this.label_T2);
            this.groupBox_Tiefpass.Controls.Add(this.textBox_T2);
            this.groupBox_Tiefpass.Controls.Add(this.label_X);
            this.groupBox_Tiefpass.Controls.Add(this.textBox_X);
            this.groupBox_Tiefpass.Controls.Add(this.label_Y);
            this.groupBox_Tiefpass.Controls.Add(this.textBox_Y);
            this.groupBox_Tiefpass.Controls.Add(this.label_Referenzkanal);
            this.groupBox_Tiefpass.Controls.Add(this.comboBox_Referenzkanal);
            this.groupBox_Tiefpass.Controls.Add(this.label_ReferenzHinweis);
            // label_Vorlage
            this.label_Vorlage.AutoSize = true;
            this.label_Vorlage.Location = new System.Drawing.Point(12, 25);
            this.label_Vorlage.Name = "label_Vorlage";
            this.label_Vorlage.Text = "Vorlage:";
            // comboBox_Vorlage
            this.comboBox_Vorlage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Vorlage.Location = new System.Drawing.Point(150, 22);
            this.comboBox_Vorlage.Name = "comboBox_Vorlage";
            this.comboBox_Vorlage.Size = new System.Drawing.Size(290, 21);
            this.comboBox_Vorlage.TabIndex = 6;
            this.comboBox_Vorlage.SelectedIndexChanged += new System.EventHandler(this.comboBox_Vorlage_SelectedIndexChanged);
            // label_T1
            this.label_T1.AutoSize = true;
            this.label_T1.Location = new System.Drawing.Point(12, 57);
            this.label_T1.Name = "label_T1";
            this.label_T1.Text = "T1 (Min.):";
            // textBox_T1
            this.textBox_T1.Location = new System.Drawing.Point(150, 54);
            this.textBox_T1.Name = "textBox_T1";
            this.textBox_T1.Size = new System.Drawing.Size(90, 20);
            this.textBox_T1.TabIndex = 7;
            this.textBox_T1.Text = "0";
            // label_T2
            this.label_T2.AutoSize = true;
            this.label_T2.Location = new System.Drawing.Point(255, 57);
            this.label_T2.Name = "label_T2";
            this.label_T2.Text = "T2 (Min.):";
            // textBox_T2
            this.textBox_T2.Location = new System.Drawing.Point(350, 54);
            this.textBox_T2.Name = "textBox_T2";
            this.textBox_T2.Size = new System.Drawing.Size(90, 20);
            this.textBox_T2.TabIndex = 8;
            this.textBox_T2.Text = "0";
            // label_X
            this.label_X.AutoSize = true;
            this.label_X.Location = new System.Drawing.Point(12, 89);
            this.label_X.Name = "label_X";
            this.label_X.Text = "X-Offset (Min.):";
            // textBox_X
            this.textBox_X.Location = new System.Drawing.Point(150, 86);
            this.textBox_X.Name = "textBox_X";
            this.textBox_X.Size = new System.Drawing.Size(90, 20);
            this.textBox_X.TabIndex = 9;
            this.textBox_X.Text = "0";
            // label_Y
            this.label_Y.AutoSize = true;
            this.label_Y.Location = new System.Drawing.Point(255, 89);
            this.label_Y.Name = "label_Y";
            this.label_Y.Text = "Y-Offset:";
            // textBox_Y
            this.textBox_Y.Location = new System.Drawing.Point(350, 86);
            this.textBox_Y.Name = "textBox_Y";
            this.textBox_Y.Size = new System.Drawing.Size(90, 20);
            this.textBox_Y.TabIndex = 10;
            this.textBox_Y.Text = "0";
            // label_Referenzkanal
            this.label_Referenzkanal.AutoSize = true;
            this.label_Referenzkanal.Location = new System.Drawing.Point(12, 121);
            this.label_Referenzkanal.Name = "label_Referenzkanal";
            this.label_Referenzkanal.Text = "Referenzkanal:";
            // comboBox_Referenzkanal
            this.comboBox_Referenzkanal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Referenzkanal.Location = new System.Drawing.Point(150, 118);
            this.comboBox_Referenzkanal.Name = "comboBox_Referenzkanal";
            this.comboBox_Referenzkanal.Size = new System.Drawing.Size(290, 21);
            this.comboBox_Referenzkanal.TabIndex = 11;
            // label_ReferenzHinweis
            this.label_ReferenzHinweis.AutoSize = false;
            this.label_ReferenzHinweis.Location = new System.Drawing.Point(12, 150);
            this.label_ReferenzHinweis.Name = "label_ReferenzHinweis";
            this.label_ReferenzHinweis.Size = new System.Drawing.Size(430, 24);
            this.label_ReferenzHinweis.Text = "Mit Referenzkanal werden T1, T2 und die Offsets daraus berechnet.";
            // groupBox_Startdatum
            this.groupBox_Startdatum.Location = new System.Drawing.Point(12, 356);
            this.groupBox_Startdatum.Name = "groupBox_Startdatum";
            this.groupBox_Startdatum.Size = new System.Drawing.Size(456, 54);
            this.groupBox_Startdatum.Text = "Berechnung";
            this.groupBox_Startdatum.Controls.Add(this.radioButton_startdatum_gesamt);
            this.groupBox_Startdatum.Controls.Add(this.radioButton_startdatum_jetzt);
            // radioButton_startdatum_gesamt
            this.radioButton_startdatum_gesamt.AutoSize = true;
            this.radioButton_startdatum_gesamt.Checked = true;
            this.radioButton_startdatum_gesamt.Location = new System.Drawing.Point(12, 22);
            this.radioButton_startdatum_gesamt.Name = "radioButton_startdatum_gesamt";
            this.radioButton_startdatum_gesamt.TabIndex = 12;
            this.radioButton_startdatum_gesamt.Text = "aus allen vorhandenen Messwerten";
            // radioButton_startdatum_jetzt
            this.radioButton_startdatum_jetzt.AutoSize = true;
            this.radioButton_startdatum_jetzt.Location = new System.Drawing.Point(280, 22);
            this.radioButton_startdatum_jetzt.Name = "radioButton_startdatum_jetzt";
            this.radioButton_startdatum_jetzt.TabIndex = 13;
            this.radioButton_startdatum_jetzt.Text = "erst ab jetzt";
            // button_Ok
            this.button_Ok.Location = new System.Drawing.Point(288, 424);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(85, 25);
            this.button_Ok.TabIndex = 14;
            this.button_Ok.Text = "OK";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
            // button_Cancel
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(383, 424);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(85, 25);
            this.button_Cancel.TabIndex = 15;
            this.button_Cancel.Text = "Abbrechen";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // Form_AddVirtualMesskanal
            this.AcceptButton = this.button_Ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(480, 461);
            this.Controls.Add(this.label_Bezugskanal);
            this.Controls.Add(this.groupBox_Wertebildung);
            this.Controls.Add(this.label_Intervall);
            this.Controls.Add(this.numericUpDown_Intervall);
            this.Controls.Add(this.groupBox_Tiefpass);
            this.Controls.Add(this.groupBox_Startdatum);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AddVirtualMesskanal";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Virtuellen Kanal anlegen";
            this.groupBox_Wertebildung.ResumeLayout(false);
            this.groupBox_Wertebildung.PerformLayout();
            this.groupBox_Tiefpass.ResumeLayout(false);
            this.groupBox_Tiefpass.PerformLayout();
            this.groupBox_Startdatum.ResumeLayout(false);
            this.groupBox_Startdatum.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Intervall)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label_Bezugskanal;
        private System.Windows.Forms.GroupBox groupBox_Wertebildung;
        private System.Windows.Forms.CheckBox checkBox_Minimalwert;
        private System.Windows.Forms.CheckBox checkBox_Mittelwert;
        private System.Windows.Forms.CheckBox checkBox_Maximalwert;
        private System.Windows.Forms.CheckBox checkBox_Differenzial;
        private System.Windows.Forms.CheckBox checkBox_Tiefpass;
        private System.Windows.Forms.Label label_Intervall;
        private System.Windows.Forms.NumericUpDown numericUpDown_Intervall;
        private System.Windows.Forms.GroupBox groupBox_Tiefpass;
        private System.Windows.Forms.Label label_Vorlage;
        private System.Windows.Forms.ComboBox comboBox_Vorlage;
        private System.Windows.Forms.Label label_T1;
        private System.Windows.Forms.TextBox textBox_T1;
        private System.Windows.Forms.Label label_T2;
        private System.Windows.Forms.TextBox textBox_T2;
        private System.Windows.Forms.Label label_X;
        private System.Windows.Forms.TextBox textBox_X;
        private System.Windows.Forms.Label label_Y;
        private System.Windows.Forms.TextBox textBox_Y;
        private System.Windows.Forms.Label label_Referenzkanal;
        private System.Windows.Forms.ComboBox comboBox_Referenzkanal;
        private System.Windows.Forms.Label label_ReferenzHinweis;
        private System.Windows.Forms.GroupBox groupBox_Startdatum;
        private System.Windows.Forms.RadioButton radioButton_startdatum_gesamt;
        internal System.Windows.Forms.RadioButton radioButton_startdatum_jetzt;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
    }
}
