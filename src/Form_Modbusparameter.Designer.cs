namespace Seldarel.AlnoNex
{
    partial class Form_Modbusparameter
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
            this.label_Modbusadresse = new System.Windows.Forms.Label();
            this.numericUpDown_Modbusadresse = new System.Windows.Forms.NumericUpDown();
            this.label_NV8 = new System.Windows.Forms.Label();
            this.numericUpDown_NV8 = new System.Windows.Forms.NumericUpDown();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Modbusadresse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_NV8)).BeginInit();
            this.SuspendLayout();
            // label_Modbusadresse
            this.label_Modbusadresse.AutoSize = true;
            this.label_Modbusadresse.Location = new System.Drawing.Point(12, 15);
            this.label_Modbusadresse.Name = "label_Modbusadresse";
            this.label_Modbusadresse.Text = "Modbusadresse (NV 2):";
            // numericUpDown_Modbusadresse
            this.numericUpDown_Modbusadresse.Location = new System.Drawing.Point(200, 12);
            this.numericUpDown_Modbusadresse.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDown_Modbusadresse.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_Modbusadresse.Name = "numericUpDown_Modbusadresse";
            this.numericUpDown_Modbusadresse.Size = new System.Drawing.Size(90, 20);
            this.numericUpDown_Modbusadresse.TabIndex = 0;
            this.numericUpDown_Modbusadresse.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // label_NV8
            this.label_NV8.AutoSize = true;
            this.label_NV8.Location = new System.Drawing.Point(12, 47);
            this.label_NV8.Name = "label_NV8";
            this.label_NV8.Text = "Modbusparameter (NV 8):";
            // numericUpDown_NV8
            this.numericUpDown_NV8.Location = new System.Drawing.Point(200, 44);
            this.numericUpDown_NV8.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDown_NV8.Name = "numericUpDown_NV8";
            this.numericUpDown_NV8.Size = new System.Drawing.Size(90, 20);
            this.numericUpDown_NV8.TabIndex = 1;
            // button_Ok
            this.button_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Ok.Location = new System.Drawing.Point(110, 84);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(85, 25);
            this.button_Ok.TabIndex = 2;
            this.button_Ok.Text = "OK";
            this.button_Ok.UseVisualStyleBackColor = true;
            // button_Cancel
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(205, 84);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(85, 25);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "Abbrechen";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // Form_Modbusparameter
            this.AcceptButton = this.button_Ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(302, 121);
            this.Controls.Add(this.label_Modbusadresse);
            this.Controls.Add(this.numericUpDown_Modbusadresse);
            this.Controls.Add(this.label_NV8);
            this.Controls.Add(this.numericUpDown_NV8);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Modbusparameter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modbusparameter";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Modbusadresse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_NV8)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label_Modbusadresse;
        internal System.Windows.Forms.NumericUpDown numericUpDown_Modbusadresse;
        private System.Windows.Forms.Label label_NV8;
        private System.Windows.Forms.NumericUpDown numericUpDown_NV8;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
    }
}
