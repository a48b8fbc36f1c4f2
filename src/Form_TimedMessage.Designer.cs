namespace Seldarel.AlnoNex
{
    partial class Form_TimedMessage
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_TimedMessage));
            this.button_Ok = new System.Windows.Forms.Button();
            this.timer_AutoClose = new System.Windows.Forms.Timer(this.components);
            this.textBox_Message = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // button_Ok
            resources.ApplyResources(this.button_Ok, "button_Ok");
            this.button_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.Button_Ok_Click);
            // timer_AutoClose
            this.timer_AutoClose.Interval = 1000;
            this.timer_AutoClose.Tick += new System.EventHandler(this.Timer_AutoClose_Tick);
            // textBox_Message
            resources.ApplyResources(this.textBox_Message, "textBox_Message");
            this.textBox_Message.Name = "textBox_Message";
            this.textBox_Message.ReadOnly = true;
            // Form_TimedMessage
            this.AcceptButton = this.button_Ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox_Message);
            this.Controls.Add(this.button_Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_TimedMessage";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form_TimedMessage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Timer timer_AutoClose;
        private System.Windows.Forms.TextBox textBox_Message;
    }
}
