namespace Seldarel.AlnoNex
{
    partial class Form_LogdatenabfrageZeitintervall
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
            this.groupBox_Schnittstelle = new System.Windows.Forms.GroupBox();
            this.radioButton_TTP = new System.Windows.Forms.RadioButton();
            this.radioButton_TTR4 = new System.Windows.Forms.RadioButton();
            this.groupBox_Bereich = new System.Windows.Forms.GroupBox();
            this.radioButton_Datum = new System.Windows.Forms.RadioButton();
            this.dateTimePicker_Datum = new System.Windows.Forms.DateTimePicker();
            this.radioButton_Bloecke = new System.Windows.Forms.RadioButton();
            this.numericUpDown_BlockBegin = new System.Windows.Forms.NumericUpDown();
            this.label_Bis = new System.Windows.Forms.Label();
            this.numericUpDown_BlockEnd = new System.Windows.Forms.NumericUpDown();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox_Schnittstelle.SuspendLayout();
            this.groupBox_Bereich.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlockBegin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlockEnd)).BeginInit();
            this.SuspendLayout();
            // groupBox_Schnittstelle
            this.groupBox_Schnittstelle.Controls.Add(this.radioButton_TTP);
            this.groupBox_Schnittstelle.Controls.Add(this.radioButton_TTR4);
            this.groupBox_Schnittstelle.Location = new System.Drawing.Point(12, 12);
            this.groupBox_Schnittstelle.Name = "groupBox_Schnittstelle";
            this.groupBox_Schnittstelle.Size = new System.Drawing.Size(420, 78);
            this.groupBox_Schnittstelle.Text = "Schnittstelle";
            // radioButton_TTP
            this.radioButton_TTP.AutoSize = true;
            this.radioButton_TTP.Checked = true;
            this.radioButton_TTP.Location = new System.Drawing.Point(12, 22);
            this.radioButton_TTP.Name = "radioButton_TTP";
            this.radioButton_TTP.TabIndex = 0;
            this.radioButton_TTP.TabStop = true;
            this.radioButton_TTP.Text = "Konfigurator (TTP)";
            // radioButton_TTR4
            this.radioButton_TTR4.AutoSize = true;
            this.radioButton_TTR4.Location = new System.Drawing.Point(12, 48);
            this.radioButton_TTR4.Name = "radioButton_TTR4";
            this.radioButton_TTR4.TabIndex = 1;
            this.radioButton_TTR4.Text = "Empfangsstation (TTR4)";
            // groupBox_Bereich
            this.groupBox_Bereich.Controls.Add(this.radioButton_Datum);
            this.groupBox_Bereich.Controls.Add(this.dateTimePicker_Datum);
            this.groupBox_Bereich.Controls.Add(this.radioButton_Bloecke);
            this.groupBox_Bereich.Controls.Add(this.numericUpDown_BlockBegin);
            this.groupBox_Bereich.Controls.Add(this.label_Bis);
            this.groupBox_Bereich.Controls.Add(this.numericUpDown_BlockEnd);
            this.groupBox_Bereich.Location = new System.Drawing.Point(12, 100);
            this.groupBox_Bereich.Name = "groupBox_Bereich";
            this.groupBox_Bereich.Size = new System.Drawing.Size(420, 88);
            this.groupBox_Bereich.Text = "Bereich";
            // radioButton_Datum
            this.radioButton_Datum.AutoSize = true;
            this.radioButton_Datum.Checked = true;
            this.radioButton_Datum.Location = new System.Drawing.Point(12, 24);
            this.radioButton_Datum.Name = "radioButton_Datum";
            this.radioButton_Datum.TabIndex = 2;
            this.radioButton_Datum.TabStop = true;
            this.radioButton_Datum.Text = "ab Datum:";
            this.radioButton_Datum.CheckedChanged += new System.EventHandler(this.radioButton_Bereich_CheckedChanged);
            // dateTimePicker_Datum
            this.dateTimePicker_Datum.CustomFormat = "dd.MM.yyyy HH:mm";
            this.dateTimePicker_Datum.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_Datum.Location = new System.Drawing.Point(130, 22);
            this.dateTimePicker_Datum.Name = "dateTimePicker_Datum";
            this.dateTimePicker_Datum.Size = new System.Drawing.Size(160, 20);
            this.dateTimePicker_Datum.TabIndex = 3;
            // radioButton_Bloecke
            this.radioButton_Bloecke.AutoSize = true;
            this.radioButton_Bloecke.Location = new System.Drawing.Point(12, 56);
            this.radioButton_Bloecke.Name = "radioButton_Bloecke";
            this.radioButton_Bloecke.TabIndex = 4;
            this.radioButton_Bloecke.Text = "Blöcke von:";
            this.radioButton_Bloecke.CheckedChanged += new System.EventHandler(this.radioButton_Bereich_CheckedChanged);
            // numericUpDown_BlockBegin
            this.numericUpDown_BlockBegin.Enabled = false;
            this.numericUpDown_BlockBegin.Location = new System.Drawing.Point(130, 54);
            this.numericUpDown_BlockBegin.Name = "numericUpDown_BlockBegin";
            this.numericUpDown_BlockBegin.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_BlockBegin.TabIndex = 5;
            this.numericUpDown_BlockBegin.ValueChanged += new System.EventHandler(this.numericUpDown_Block_ValueChanged);
            // label_Bis
            this.label_Bis.AutoSize = true;
            this.label_Bis.Location = new System.Drawing.Point(222, 57);
            this.label_Bis.Name = "label_Bis";
            this.label_Bis.Text = "bis:";
            // numericUpDown_BlockEnd
            this.numericUpDown_BlockEnd.Enabled = false;
            this.numericUpDown_BlockEnd.Location = new System.Drawing.Point(262, 54);
            this.numericUpDown_BlockEnd.Name = "numericUpDown_BlockEnd";
            this.numericUpDown_BlockEnd.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_BlockEnd.TabIndex = 6;
            this.numericUpDown_BlockEnd.ValueChanged += new System.EventHandler(this.numericUpDown_Block_ValueChanged);
            // button_Ok
            this.button_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Ok.Location = new System.Drawing.Point(252, 200);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(85, 25);
            this.button_Ok.TabIndex = 7;
            this.button_Ok.Text = "OK";
            this.button_Ok.UseVisualStyleBackColor = true;
            // button_Cancel
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(347, 200);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(85, 25);
            this.button_Cancel.TabIndex = 8;
            this.button_Cancel.Text = "Abbrechen";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // Form_LogdatenabfrageZeitintervall
            this.AcceptButton = this.button_Ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(444, 237);
            this.Controls.Add(this.groupBox_Schnittstelle);
            this.Controls.Add(this.groupBox_Bereich);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_LogdatenabfrageZeitintervall";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.groupBox_Schnittstelle.ResumeLayout(false);
            this.groupBox_Schnittstelle.PerformLayout();
            this.groupBox_Bereich.ResumeLayout(false);
            this.groupBox_Bereich.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlockBegin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_BlockEnd)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_Schnittstelle;
        private System.Windows.Forms.RadioButton radioButton_TTP;
        private System.Windows.Forms.RadioButton radioButton_TTR4;
        private System.Windows.Forms.GroupBox groupBox_Bereich;
        private System.Windows.Forms.RadioButton radioButton_Datum;
        private System.Windows.Forms.DateTimePicker dateTimePicker_Datum;
        private System.Windows.Forms.RadioButton radioButton_Bloecke;
        private System.Windows.Forms.NumericUpDown numericUpDown_BlockBegin;
        private System.Windows.Forms.Label label_Bis;
        private System.Windows.Forms.NumericUpDown numericUpDown_BlockEnd;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
    }
}
