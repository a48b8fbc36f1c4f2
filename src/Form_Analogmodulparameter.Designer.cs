namespace Seldarel.AlnoNex
{
    partial class Form_Analogmodulparameter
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
            this.label_Modus = new System.Windows.Forms.Label();
            this.comboBox_Modus = new System.Windows.Forms.ComboBox();
            this.label_Faktor = new System.Windows.Forms.Label();
            this.textBox_Faktor = new System.Windows.Forms.TextBox();
            this.label_Offset = new System.Windows.Forms.Label();
            this.textBox_Offset = new System.Windows.Forms.TextBox();
            this.label_Einheit = new System.Windows.Forms.Label();
            this.comboBox_Einheit = new System.Windows.Forms.ComboBox();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // label_Modus
            this.label_Modus.AutoSize = true;
            this.label_Modus.Location = new System.Drawing.Point(12, 15);
            this.label_Modus.Name = "label_Modus";
            this.label_Modus.Text = "Eingang:";
            // comboBox_Modus
            this.comboBox_Modus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Modus.Location = new System.Drawing.Point(110, 12);
            this.comboBox_Modus.Name = "comboBox_Modus";
            this.comboBox_Modus.Size = new System.Drawing.Size(220, 21);
            this.comboBox_Modus.TabIndex = 0;
            // label_Faktor
            this.label_Faktor.AutoSize = true;
            this.label_Faktor.Location = new System.Drawing.Point(12, 47);
            this.label_Faktor.Name = "label_Faktor";
            this.label_Faktor.Text = "Faktor:";
            // textBox_Faktor
            this.textBox_Faktor.Location = new System.Drawing.Point(110, 44);
            this.textBox_Faktor.Name = "textBox_Faktor";
            this.textBox_Faktor.Size = new System.Drawing.Size(120, 20);
            this.textBox_Faktor.TabIndex = 1;
            // label_Offset
            this.label_Offset.AutoSize = true;
            this.label_Offset.Location = new System.Drawing.Point(12, 79);
            this.label_Offset.Name = "label_Offset";
            this.label_Offset.Text = "Offset:";
            // textBox_Offset
            this.textBox_Offset.Location = new System.Drawing.Point(110, 76);
            this.textBox_Offset.Name = "textBox_Offset";
            this.textBox_Offset.Size = new System.Drawing.Size(120, 20);
            this.textBox_Offset.TabIndex = 2;
            // label_Einheit
            this.label_Einheit.AutoSize = true;
            this.label_Einheit.Location = new System.Drawing.Point(12, 111);
            this.label_Einheit.Name = "label_Einheit";
            this.label_Einheit.Text = "Einheit:";
            // comboBox_Einheit
            this.comboBox_Einheit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Einheit.Location = new System.Drawing.Point(110, 108);
            this.comboBox_Einheit.Name = "comboBox_Einheit";
            this.comboBox_Einheit.Size = new System.Drawing.Size(120, 21);
            this.comboBox_Einheit.TabIndex = 3;
            // button_Ok
            this.button_Ok.Location = new System.Drawing.Point(150, 148);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(85, 25);
            this.button_Ok.TabIndex = 4;
            this.button_Ok.Text = "OK";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
            // button_Cancel
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(245, 148);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(85, 25);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "Abbrechen";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // Form_Analogmodulparameter
            this.AcceptButton = this.button_Ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(342, 185);
            this.Controls.Add(this.label_Modus);
            this.Controls.Add(this.comboBox_Modus);
            this.Controls.Add(this.label_Faktor);
            this.Controls.Add(this.textBox_Faktor);
            this.Controls.Add(this.label_Offset);
            this.Controls.Add(this.textBox_Offset);
            this.Controls.Add(this.label_Einheit);
            this.Controls.Add(this.comboBox_Einheit);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Analogmodulparameter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Analogeingang parametrieren";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label_Modus;
        private System.Windows.Forms.ComboBox comboBox_Modus;
        private System.Windows.Forms.Label label_Faktor;
        private System.Windows.Forms.TextBox textBox_Faktor;
        private System.Windows.Forms.Label label_Offset;
        private System.Windows.Forms.TextBox textBox_Offset;
        private System.Windows.Forms.Label label_Einheit;
        private System.Windows.Forms.ComboBox comboBox_Einheit;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
    }
}
