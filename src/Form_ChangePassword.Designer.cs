namespace Seldarel.AlnoNex
{
    partial class Form_ChangePassword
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
            this.label_Alt = new System.Windows.Forms.Label();
            this.textBox_Alt = new System.Windows.Forms.TextBox();
            this.label_Neu = new System.Windows.Forms.Label();
            this.textBox_Neu = new System.Windows.Forms.TextBox();
            this.label_Wiederholung = new System.Windows.Forms.Label();
            this.textBox_Wiederholung = new System.Windows.Forms.TextBox();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Alt
            // 
            this.label_Alt.AutoSize = true;
            this.label_Alt.Location = new System.Drawing.Point(12, 15);
            this.label_Alt.Name = "label_Alt";
            this.label_Alt.Text = "Altes Passwort:";
            // 
            // textBox_Alt
            // 
            this.textBox_Alt.Location = new System.Drawing.Point(170, 12);
            this.textBox_Alt.MaxLength = 50;
            this.textBox_Alt.Name = "textBox_Alt";
            this.textBox_Alt.PasswordChar = '*';
            this.textBox_Alt.Size = new System.Drawing.Size(180, 20);
            this.textBox_Alt.TabIndex = 0;
            // 
            // label_Neu
            // 
            this.label_Neu.AutoSize = true;
            this.label_Neu.Location = new System.Drawing.Point(12, 47);
            this.label_Neu.Name = "label_Neu";
            this.label_Neu.Text = "Neues Passwort:";
            // 
            // textBox_Neu
            // 
            this.textBox_Neu.Location = new System.Drawing.Point(170, 44);
            this.textBox_Neu.MaxLength = 50;
            this.textBox_Neu.Name = "textBox_Neu";
            this.textBox_Neu.PasswordChar = '*';
            this.textBox_Neu.Size = new System.Drawing.Size(180, 20);
            this.textBox_Neu.TabIndex = 1;
            // 
            // label_Wiederholung
            // 
            this.label_Wiederholung.AutoSize = true;
            this.label_Wiederholung.Location = new System.Drawing.Point(12, 79);
            this.label_Wiederholung.Name = "label_Wiederholung";
            this.label_Wiederholung.Text = "Passwort wiederholen:";
            // 
            // textBox_Wiederholung
            // 
            this.textBox_Wiederholung.Location = new System.Drawing.Point(170, 76);
            this.textBox_Wiederholung.MaxLength = 50;
            this.textBox_Wiederholung.Name = "textBox_Wiederholung";
            this.textBox_Wiederholung.PasswordChar = '*';
            this.textBox_Wiederholung.Size = new System.Drawing.Size(180, 20);
            this.textBox_Wiederholung.TabIndex = 2;
            // 
            // button_Ok
            // 
            this.button_Ok.Location = new System.Drawing.Point(170, 115);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(85, 25);
            this.button_Ok.TabIndex = 3;
            this.button_Ok.Text = "OK";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.button_Ok_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(265, 115);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(85, 25);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "Abbrechen";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // Form_ChangePassword
            // 
            this.AcceptButton = this.button_Ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(364, 152);
            this.Controls.Add(this.label_Alt);
            this.Controls.Add(this.textBox_Alt);
            this.Controls.Add(this.label_Neu);
            this.Controls.Add(this.textBox_Neu);
            this.Controls.Add(this.label_Wiederholung);
            this.Controls.Add(this.textBox_Wiederholung);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ChangePassword";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Passwort ändern";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label_Alt;
        private System.Windows.Forms.TextBox textBox_Alt;
        private System.Windows.Forms.Label label_Neu;
        private System.Windows.Forms.TextBox textBox_Neu;
        private System.Windows.Forms.Label label_Wiederholung;
        private System.Windows.Forms.TextBox textBox_Wiederholung;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
    }
}
