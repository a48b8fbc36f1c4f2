namespace Seldarel.AlnoNex
{
    partial class Form_AboutBox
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
            this.label_Produkt = new System.Windows.Forms.Label();
            this.label_Version = new System.Windows.Forms.Label();
            this.label_TTP = new System.Windows.Forms.Label();
            this.label_TTPVersion = new System.Windows.Forms.Label();
            this.button_Ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // label_Produkt
            this.label_Produkt.AutoSize = true;
            this.label_Produkt.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Bold);
            this.label_Produkt.Location = new System.Drawing.Point(12, 12);
            this.label_Produkt.Name = "label_Produkt";
            // label_Version
            this.label_Version.AutoSize = true;
            this.label_Version.Location = new System.Drawing.Point(12, 48);
            this.label_Version.Name = "label_Version";
            // label_TTP
            this.label_TTP.AutoSize = true;
            this.label_TTP.Location = new System.Drawing.Point(12, 80);
            this.label_TTP.Name = "label_TTP";
            this.label_TTP.Text = "Konfigurator-Firmware:";
            // label_TTPVersion
            this.label_TTPVersion.AutoSize = true;
            this.label_TTPVersion.Location = new System.Drawing.Point(170, 80);
            this.label_TTPVersion.Name = "label_TTPVersion";
            this.label_TTPVersion.Text = "-";
            // button_Ok
            this.button_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Ok.Location = new System.Drawing.Point(275, 115);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(85, 25);
            this.button_Ok.TabIndex = 0;
            this.button_Ok.Text = "OK";
            this.button_Ok.UseVisualStyleBackColor = true;
            // Form_AboutBox
            this.AcceptButton = this.button_Ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Ok;
            this.ClientSize = new System.Drawing.Size(372, 152);
            this.Controls.Add(this.label_Produkt);
            this.Controls.Add(this.label_Version);
            this.Controls.Add(this.label_TTP);
            this.Controls.Add(this.label_TTPVersion);
            this.Controls.Add(this.button_Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Info";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label_Produkt;
        private System.Windows.Forms.Label label_Version;
        private System.Windows.Forms.Label label_TTP;
        private System.Windows.Forms.Label label_TTPVersion;
        private System.Windows.Forms.Button button_Ok;
    }
}
