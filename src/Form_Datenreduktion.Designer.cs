namespace Seldarel.AlnoNex
{
    partial class Form_Datenreduktion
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
            this.label_bezug = new System.Windows.Forms.Label();
            this.groupBox_Wertebildung = new System.Windows.Forms.GroupBox();
            this.radioButton_Minimalwertbildung = new System.Windows.Forms.RadioButton();
            this.radioButton_mittelwertbildung = new System.Windows.Forms.RadioButton();
            this.radioButton_Maximalwertbildung = new System.Windows.Forms.RadioButton();
            this.label_Periode = new System.Windows.Forms.Label();
            this.numericUpDown_Periode = new System.Windows.Forms.NumericUpDown();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.groupBox_Wertebildung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Periode)).BeginInit();
            this.SuspendLayout();
            // label_bezug
            this.label_bezug.Location = new System.Drawing.Point(12, 12);
            this.label_bezug.Name = "label_bezug";
            this.label_bezug.Size = new System.Drawing.Size(420, 48);
            // groupBox_Wertebildung
            this.groupBox_Wertebildung.Controls.Add(this.radioButton_Minimalwertbildung);
            this.groupBox_Wertebildung.Controls.Add(this.radioButton_mittelwertbildung);
            this.groupBox_Wertebildung.Controls.Add(this.radioButton_Maximalwertbildung);
            this.groupBox_Wertebildung.Location = new System.Drawing.Point(12, 66);
            this.groupBox_Wertebildung.Name = "groupBox_Wertebildung";
            this.groupBox_Wertebildung.Size = new System.Drawing.Size(420, 104);
            this.groupBox_Wertebildung.Text = "Wertebildung";
            // radioButton_Minimalwertbildung
            this.radioButton_Minimalwertbildung.AutoSize = true;
            this.radioButton_Minimalwertbildung.Checked = true;
            this.radioButton_Minimalwertbildung.Location = new System.Drawing.Point(12, 22);
            this.radioButton_Minimalwertbildung.Name = "radioButton_Minimalwertbildung";
            this.radioButton_Minimalwertbildung.TabIndex = 0;
            this.radioButton_Minimalwertbildung.TabStop = true;
            this.radioButton_Minimalwertbildung.Text = "Minimalwertbildung";
            // radioButton_mittelwertbildung
            this.radioButton_mittelwertbildung.AutoSize = true;
            this.radioButton_mittelwertbildung.Location = new System.Drawing.Point(12, 48);
            this.radioButton_mittelwertbildung.Name = "radioButton_mittelwertbildung";
            this.radioButton_mittelwertbildung.TabIndex = 1;
            this.radioButton_mittelwertbildung.Text = "Mittelwertbildung";
            // radioButton_Maximalwertbildung
            this.radioButton_Maximalwertbildung.AutoSize = true;
            this.radioButton_Maximalwertbildung.Location = new System.Drawing.Point(12, 74);
            this.radioButton_Maximalwertbildung.Name = "radioButton_Maximalwertbildung";
            this.radioButton_Maximalwertbildung.TabIndex = 2;
            this.radioButton_Maximalwertbildung.Text = "Maximalwertbildung";
            // label_Periode
            this.label_Periode.AutoSize = true;
            this.label_Periode.Location = new System.Drawing.Point(12, 185);
            this.label_Periode.Name = "label_Periode";
            this.label_Periode.Text = "Periode (Viertelstunden):";
            // numericUpDown_Periode
            this.numericUpDown_Periode.Location = new System.Drawing.Point(220, 182);
            this.numericUpDown_Periode.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDown_Periode.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_Periode.Name = "numericUpDown_Periode";
            this.numericUpDown_Periode.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_Periode.TabIndex = 3;
            this.numericUpDown_Periode.Value = new decimal(new int[] { 4, 0, 0, 0 });
            // button_Ok
            this.button_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Ok.Location = new System.Drawing.Point(252, 222);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(85, 25);
            this.button_Ok.TabIndex = 4;
            this.button_Ok.Text = "OK";
            this.button_Ok.UseVisualStyleBackColor = true;
            // button_Cancel
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(347, 222);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(85, 25);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "Abbrechen";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // Form_Datenreduktion
            this.AcceptButton = this.button_Ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(444, 259);
            this.Controls.Add(this.label_bezug);
            this.Controls.Add(this.groupBox_Wertebildung);
            this.Controls.Add(this.label_Periode);
            this.Controls.Add(this.numericUpDown_Periode);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Datenreduktion";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.groupBox_Wertebildung.ResumeLayout(false);
            this.groupBox_Wertebildung.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Periode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        internal System.Windows.Forms.Label label_bezug;
        private System.Windows.Forms.GroupBox groupBox_Wertebildung;
        private System.Windows.Forms.RadioButton radioButton_Minimalwertbildung;
        internal System.Windows.Forms.RadioButton radioButton_mittelwertbildung;
        internal System.Windows.Forms.RadioButton radioButton_Maximalwertbildung;
        private System.Windows.Forms.Label label_Periode;
        internal System.Windows.Forms.NumericUpDown numericUpDown_Periode;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
    }
}
