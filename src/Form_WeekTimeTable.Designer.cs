namespace Seldarel.AlnoNex
{
    partial class Form_WeekTimeTable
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_WeekTimeTable));
            this.panel_Week = new System.Windows.Forms.Panel();
            this.label_Sunday = new System.Windows.Forms.Label();
            this.label_Saturday = new System.Windows.Forms.Label();
            this.label_Friday = new System.Windows.Forms.Label();
            this.label_thursday = new System.Windows.Forms.Label();
            this.label_Wednesday = new System.Windows.Forms.Label();
            this.label_Tuesday = new System.Windows.Forms.Label();
            this.label_Monday = new System.Windows.Forms.Label();
            this.label_Bezeichnung = new System.Windows.Forms.Label();
            this.textBox_Bezeichnung = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker_VonTime = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_VonDate = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_BisTime = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_BisDate = new System.Windows.Forms.DateTimePicker();
            this.label_Bis = new System.Windows.Forms.Label();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Delete = new System.Windows.Forms.Button();
            this.panel_Week.SuspendLayout();
            this.SuspendLayout();
            // panel_Week
            resources.ApplyResources(this.panel_Week, "panel_Week");
            this.panel_Week.Controls.Add(this.label_Sunday);
            this.panel_Week.Controls.Add(this.label_Saturday);
            this.panel_Week.Controls.Add(this.label_Friday);
            this.panel_Week.Controls.Add(this.label_thursday);
            this.panel_Week.Controls.Add(this.label_Wednesday);
            this.panel_Week.Controls.Add(this.label_Tuesday);
            this.panel_Week.Controls.Add(this.label_Monday);
            this.panel_Week.Name = "panel_Week";
            this.panel_Week.Paint += new System.Windows.Forms.PaintEventHandler(this.Panel_Week_Paint);
            this.panel_Week.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Panel_Week_MouseDown);
            this.panel_Week.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Panel_Week_MouseMove);
            this.panel_Week.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Panel_Week_MouseUp);
            // label_Sunday
            resources.ApplyResources(this.label_Sunday, "label_Sunday");
            this.label_Sunday.ForeColor = System.Drawing.Color.OrangeRed;
            this.label_Sunday.Name = "label_Sunday";
            // label_Saturday
            resources.ApplyResources(this.label_Saturday, "label_Saturday");
            this.label_Saturday.ForeColor = System.Drawing.Color.OrangeRed;
            this.label_Saturday.Name = "label_Saturday";
            // label_Friday
            resources.ApplyResources(this.label_Friday, "label_Friday");
            this.label_Friday.Name = "label_Friday";
            // label_thursday
            resources.ApplyResources(this.label_thursday, "label_thursday");
            this.label_thursday.Name = "label_thursday";
            // label_Wednesday
            resources.ApplyResources(this.label_Wednesday, "label_Wednesday");
            this.label_Wednesday.Name = "label_Wednesday";
            // label_Tuesday
            resources.ApplyResources(this.label_Tuesday, "label_Tuesday");
            this.label_Tuesday.Name = "label_Tuesday";
            // label_Monday
            resources.ApplyResources(this.label_Monday, "label_Monday");
            this.label_Monday.Name = "label_Monday";
            // label_Bezeichnung
            resources.ApplyResources(this.label_Bezeichnung, "label_Bezeichnung");
            this.label_Bezeichnung.Name = "label_Bezeichnung";
            // textBox_Bezeichnung
            resources.ApplyResources(this.textBox_Bezeichnung, "textBox_Bezeichnung");
            this.textBox_Bezeichnung.Name = "textBox_Bezeichnung";
            this.textBox_Bezeichnung.TextChanged += new System.EventHandler(this.TextBox_Bezeichnung_TextChanged);
            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // dateTimePicker_VonTime
            resources.ApplyResources(this.dateTimePicker_VonTime, "dateTimePicker_VonTime");
            this.dateTimePicker_VonTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_VonTime.Name = "dateTimePicker_VonTime";
            this.dateTimePicker_VonTime.ShowUpDown = true;
            this.dateTimePicker_VonTime.Value = new System.DateTime(2016, 4, 21, 0, 0, 0, 0);
            this.dateTimePicker_VonTime.ValueChanged += new System.EventHandler(this.DateTimePicker_Von_ValueChanged);
            // dateTimePicker_VonDate
            resources.ApplyResources(this.dateTimePicker_VonDate, "dateTimePicker_VonDate");
            this.dateTimePicker_VonDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker_VonDate.Name = "dateTimePicker_VonDate";
            this.dateTimePicker_VonDate.ValueChanged += new System.EventHandler(this.DateTimePicker_Von_ValueChanged);
            // dateTimePicker_BisTime
            resources.ApplyResources(this.dateTimePicker_BisTime, "dateTimePicker_BisTime");
            this.dateTimePicker_BisTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_BisTime.Name = "dateTimePicker_BisTime";
            this.dateTimePicker_BisTime.ShowUpDown = true;
            this.dateTimePicker_BisTime.Value = new System.DateTime(2016, 4, 21, 23, 59, 59, 0);
            this.dateTimePicker_BisTime.ValueChanged += new System.EventHandler(this.DateTimePicker_Bis_ValueChanged);
            // dateTimePicker_BisDate
            resources.ApplyResources(this.dateTimePicker_BisDate, "dateTimePicker_BisDate");
            this.dateTimePicker_BisDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker_BisDate.Name = "dateTimePicker_BisDate";
            this.dateTimePicker_BisDate.ValueChanged += new System.EventHandler(this.DateTimePicker_Bis_ValueChanged);
            // label_Bis
            resources.ApplyResources(this.label_Bis, "label_Bis");
            this.label_Bis.Name = "label_Bis";
            // button_Cancel
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.Button_Cancel_Click);
            // button_Ok
            resources.ApplyResources(this.button_Ok, "button_Ok");
            this.button_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.UseVisualStyleBackColor = true;
            this.button_Ok.Click += new System.EventHandler(this.Button_Ok_Click);
            // button_Delete
            resources.ApplyResources(this.button_Delete, "button_Delete");
            this.button_Delete.DialogResult = System.Windows.Forms.DialogResult.No;
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.UseVisualStyleBackColor = true;
            // Form_WeekTimeTable
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button_Delete);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.label_Bis);
            this.Controls.Add(this.dateTimePicker_BisTime);
            this.Controls.Add(this.dateTimePicker_BisDate);
            this.Controls.Add(this.dateTimePicker_VonTime);
            this.Controls.Add(this.dateTimePicker_VonDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox_Bezeichnung);
            this.Controls.Add(this.label_Bezeichnung);
            this.Controls.Add(this.panel_Week);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Form_WeekTimeTable";
            this.panel_Week.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel_Week;
        private System.Windows.Forms.Label label_Sunday;
        private System.Windows.Forms.Label label_Saturday;
        private System.Windows.Forms.Label label_Friday;
        private System.Windows.Forms.Label label_thursday;
        private System.Windows.Forms.Label label_Wednesday;
        private System.Windows.Forms.Label label_Tuesday;
        private System.Windows.Forms.Label label_Monday;
        private System.Windows.Forms.Label label_Bezeichnung;
        private System.Windows.Forms.TextBox textBox_Bezeichnung;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePicker_VonTime;
        private System.Windows.Forms.DateTimePicker dateTimePicker_VonDate;
        private System.Windows.Forms.DateTimePicker dateTimePicker_BisTime;
        private System.Windows.Forms.DateTimePicker dateTimePicker_BisDate;
        private System.Windows.Forms.Label label_Bis;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Delete;
    }
}
