namespace Seldarel.AlnoNex
{
    partial class Feiertage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Feiertage));
            this.monthCalendar_Feiertage = new System.Windows.Forms.MonthCalendar();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // monthCalendar_Feiertage
            // 
            resources.ApplyResources(this.monthCalendar_Feiertage, "monthCalendar_Feiertage");
            this.monthCalendar_Feiertage.MaxSelectionCount = 1;
            this.monthCalendar_Feiertage.MinDate = new System.DateTime(2011, 1, 1, 0, 0, 0, 0);
            this.monthCalendar_Feiertage.Name = "monthCalendar_Feiertage";
            this.monthCalendar_Feiertage.ShowToday = false;
            this.monthCalendar_Feiertage.ShowTodayCircle = false;
            this.monthCalendar_Feiertage.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.MonthCalendar_Feiertage_DateSelected);
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.Button_OK_Click);
            // 
            // button_cancel
            // 
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.Button_cancel_Click);
            // 
            // Feiertage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.monthCalendar_Feiertage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "Feiertage";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Feiertage_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.MonthCalendar monthCalendar_Feiertage;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_cancel;
    }
}
