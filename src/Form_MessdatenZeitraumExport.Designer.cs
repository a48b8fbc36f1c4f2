namespace Seldarel.AlnoNex
{
    partial class Form_MessdatenZeitraumExport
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
            this.label_Datei = new System.Windows.Forms.Label();
            this.textBox_Datei = new System.Windows.Forms.TextBox();
            this.button_Datei = new System.Windows.Forms.Button();
            this.label_Von = new System.Windows.Forms.Label();
            this.dateTimePicker_VonDate = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_VonTime = new System.Windows.Forms.DateTimePicker();
            this.label_Bis = new System.Windows.Forms.Label();
            this.dateTimePicker_BisDate = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_BisTime = new System.Windows.Forms.DateTimePicker();
            this.label_Intervall = new System.Windows.Forms.Label();
            this.comboBox_Intervall = new System.Windows.Forms.ComboBox();
            this.checkBox_Min = new System.Windows.Forms.CheckBox();
            this.checkBox_Avg = new System.Windows.Forms.CheckBox();
            this.checkBox_Max = new System.Windows.Forms.CheckBox();
            this.checkBox_AllChannel = new System.Windows.Forms.CheckBox();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // label_Datei
            this.label_Datei.AutoSize = true;
            this.label_Datei.Location = new System.Drawing.Point(12, 15);
            this.label_Datei.Name = "label_Datei";
            this.label_Datei.Text = "Datei:";
            // textBox_Datei
            this.textBox_Datei.Location = new System.Drawing.Point(110, 12);
            this.textBox_Datei.Name = "textBox_Datei";
            this.textBox_Datei.Size = new System.Drawing.Size(290, 20);
            this.textBox_Datei.TabIndex = 0;
            // button_Datei
            this.button_Datei.Location = new System.Drawing.Point(408, 10);
            this.button_Datei.Name = "button_Datei";
            this.button_Datei.Size = new System.Drawing.Size(32, 24);
            this.button_Datei.TabIndex = 1;
            this.button_Datei.Text = "...";
            this.button_Datei.UseVisualStyleBackColor = true;
            this.button_Datei.Click += new System.EventHandler(this.button_Datei_Click);
            // label_Von
            this.label_Von.AutoSize = true;
            this.label_Von.Location = new System.Drawing.Point(12, 47);
            this.label_Von.Name = "label_Von";
            this.label_Von.Text = "Von:";
            // dateTimePicker_VonDate
            this.dateTimePicker_VonDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker_VonDate.Location = new System.Drawing.Point(110, 44);
            this.dateTimePicker_VonDate.Name = "dateTimePicker_VonDate";
            this.dateTimePicker_VonDate.Size = new System.Drawing.Size(120, 20);
            this.dateTimePicker_VonDate.TabIndex = 2;
            // dateTimePicker_VonTime
            this.dateTimePicker_VonTime.CustomFormat = "HH:mm:ss";
            this.dateTimePicker_VonTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_VonTime.Location = new System.Drawing.Point(240, 44);
            this.dateTimePicker_VonTime.Name = "dateTimePicker_VonTime";
            this.dateTimePicker_VonTime.ShowUpDown = true;
            this.dateTimePicker_VonTime.Size = new System.Drawing.Size(100, 20);
            this.dateTimePicker_VonTime.TabIndex = 3;
            // label_Bis
            this.label_Bis.AutoSize = true;
            this.label_Bis.Location = new System.Drawing.Point(12, 79);
            this.label_Bis.Name = "label_Bis";
            this.label_Bis.Text = "Bis:";
            // dateTimePicker_BisDate
            this.dateTimePicker_BisDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker_BisDate.Location = new System.Drawing.Point(110, 76);
            this.dateTimePicker_BisDate.Name = "dateTimePicker_BisDate";
            this.dateTimePicker_BisDate.Size = new System.Drawing.Size(120, 20);
            this.dateTimePicker_BisDate.TabIndex = 4;
            // dateTimePicker_BisTime
            this.dateTimePicker_BisTime.CustomFormat = "HH:mm:ss";
            this.dateTimePicker_BisTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_BisTime.Location = new System.Drawing.Point(240, 76);
            this.dateTimePicker_BisTime.Name = "dateTimePicker_BisTime";
            this.dateTimePicker_BisTime.ShowUpDown = true;
            this.dateTimePicker_BisTime.Size = new System.Drawing.Size(100, 20);
            this.dateTimePicker_BisTime.TabIndex = 5;
            // label_Intervall
            this.label_Intervall.AutoSize = true;
            this.label_Intervall.Location = new System.Drawing.Point(12, 111);
            this.label_Intervall.Name = "label_Intervall";
            this.label_Intervall.Text = "Intervall:";
            // comboBox_Intervall
            this.comboBox_Intervall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Intervall.Location = new System.Drawing.Point(110, 108);
            this.comboBox_Intervall.Name = "comboBox_Intervall";
            this.comboBox_Intervall.Size = new System.Drawing.Size(230, 21);
            this.comboBox_Intervall.TabIndex = 6;
            this.comboBox_Intervall.SelectedIndexChanged += new System.EventHandler(this.comboBox_Intervall_SelectedIndexChanged);
            // checkBox_Min
            this.checkBox_Min.AutoSize = true;
            this.checkBox_Min.Checked = true;
            this.checkBox_Min.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Min.Location = new System.Drawing.Point(110, 140);
            this.checkBox_Min.Name = "checkBox_Min";
            this.checkBox_Min.TabIndex = 7;
            // checkBox_Avg
            this.checkBox_Avg.AutoSize = true;
            this.checkBox_Avg.Checked = true;
            this.checkBox_Avg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Avg.Location = new System.Drawing.Point(215, 140);
            this.checkBox_Avg.Name = "checkBox_Avg";
            this.checkBox_Avg.TabIndex = 8;
            // checkBox_Max
            this.checkBox_Max.AutoSize = true;
            this.checkBox_Max.Checked = true;
            this.checkBox_Max.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_Max.Location = new System.Drawing.Point(330, 140);
            this.checkBox_Max.Name = "checkBox_Max";
            this.checkBox_Max.TabIndex = 9;
            // checkBox_AllChannel
            this.checkBox_AllChannel.AutoSize = true;
            this.checkBox_AllChannel.Location = new System.Drawing.Point(12, 172);
            this.checkBox_AllChannel.Name = "checkBox_AllChannel";
            this.checkBox_AllChannel.TabIndex = 10;
            this.checkBox_AllChannel.Text = "Alle gleichnamigen Kanäle des Standorts exportieren";
            // button_Ok
            this.button_Ok.Location = new System.Drawing.Point(260, 210);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(85, 25);
            this.button_Ok.TabIndex = 11;
            this.button_Ok.Text = "OK";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
            // button_Cancel
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(355, 210);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(85, 25);
            this.button_Cancel.TabIndex = 12;
            this.button_Cancel.Text = "Abbrechen";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // Form_MessdatenZeitraumExport
            this.AcceptButton = this.button_Ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(452, 247);
            this.Controls.Add(this.label_Datei);
            this.Controls.Add(this.textBox_Datei);
            this.Controls.Add(this.button_Datei);
            this.Controls.Add(this.label_Von);
            this.Controls.Add(this.dateTimePicker_VonDate);
            this.Controls.Add(this.dateTimePicker_VonTime);
            this.Controls.Add(this.label_Bis);
            this.Controls.Add(this.dateTimePicker_BisDate);
            this.Controls.Add(this.dateTimePicker_BisTime);
            this.Controls.Add(this.label_Intervall);
            this.Controls.Add(this.comboBox_Intervall);
            this.Controls.Add(this.checkBox_Min);
            this.Controls.Add(this.checkBox_Avg);
            this.Controls.Add(this.checkBox_Max);
            this.Controls.Add(this.checkBox_AllChannel);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_MessdatenZeitraumExport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label_Datei;
        private System.Windows.Forms.TextBox textBox_Datei;
        private System.Windows.Forms.Button button_Datei;
        private System.Windows.Forms.Label label_Von;
        private System.Windows.Forms.DateTimePicker dateTimePicker_VonDate;
        private System.Windows.Forms.DateTimePicker dateTimePicker_VonTime;
        private System.Windows.Forms.Label label_Bis;
        private System.Windows.Forms.DateTimePicker dateTimePicker_BisDate;
        private System.Windows.Forms.DateTimePicker dateTimePicker_BisTime;
        private System.Windows.Forms.Label label_Intervall;
        private System.Windows.Forms.ComboBox comboBox_Intervall;
        private System.Windows.Forms.CheckBox checkBox_Min;
        private System.Windows.Forms.CheckBox checkBox_Avg;
        private System.Windows.Forms.CheckBox checkBox_Max;
        private System.Windows.Forms.CheckBox checkBox_AllChannel;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
    }
}
