namespace Seldarel.AlnoNex
{
    partial class Form_Zeitraum
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Zeitraum));
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.dateTimePicker_VonDate = new System.Windows.Forms.DateTimePicker();
            this.label_Header = new System.Windows.Forms.Label();
            this.label_Von = new System.Windows.Forms.Label();
            this.dateTimePicker_VonTime = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker_BisTime = new System.Windows.Forms.DateTimePicker();
            this.label_Bis = new System.Windows.Forms.Label();
            this.dateTimePicker_BisDate = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // button_Ok
            // 
            resources.ApplyResources(this.button_Ok, "button_Ok");
            this.button_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.UseVisualStyleBackColor = true;
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker_VonDate
            // 
            resources.ApplyResources(this.dateTimePicker_VonDate, "dateTimePicker_VonDate");
            this.dateTimePicker_VonDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker_VonDate.Name = "dateTimePicker_VonDate";
            this.dateTimePicker_VonDate.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            // 
            // label_Header
            // 
            resources.ApplyResources(this.label_Header, "label_Header");
            this.label_Header.Name = "label_Header";
            // 
            // label_Von
            // 
            resources.ApplyResources(this.label_Von, "label_Von");
            this.label_Von.Name = "label_Von";
            // 
            // dateTimePicker_VonTime
            // 
            resources.ApplyResources(this.dateTimePicker_VonTime, "dateTimePicker_VonTime");
            this.dateTimePicker_VonTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_VonTime.Name = "dateTimePicker_VonTime";
            this.dateTimePicker_VonTime.ShowUpDown = true;
            this.dateTimePicker_VonTime.Value = new System.DateTime(2016, 4, 21, 0, 0, 0, 0);
            this.dateTimePicker_VonTime.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            // 
            // dateTimePicker_BisTime
            // 
            resources.ApplyResources(this.dateTimePicker_BisTime, "dateTimePicker_BisTime");
            this.dateTimePicker_BisTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_BisTime.Name = "dateTimePicker_BisTime";
            this.dateTimePicker_BisTime.ShowUpDown = true;
            this.dateTimePicker_BisTime.Value = new System.DateTime(2016, 4, 21, 0, 0, 0, 0);
            this.dateTimePicker_BisTime.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            // 
            // label_Bis
            // 
            resources.ApplyResources(this.label_Bis, "label_Bis");
            this.label_Bis.Name = "label_Bis";
            // 
            // dateTimePicker_BisDate
            // 
            resources.ApplyResources(this.dateTimePicker_BisDate, "dateTimePicker_BisDate");
            this.dateTimePicker_BisDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker_BisDate.Name = "dateTimePicker_BisDate";
            this.dateTimePicker_BisDate.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            // 
            // Form_Zeitraum
            // 
            this.AcceptButton = this.button_Ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.Controls.Add(this.dateTimePicker_BisTime);
            this.Controls.Add(this.label_Bis);
            this.Controls.Add(this.dateTimePicker_BisDate);
            this.Controls.Add(this.dateTimePicker_VonTime);
            this.Controls.Add(this.label_Von);
            this.Controls.Add(this.label_Header);
            this.Controls.Add(this.dateTimePicker_VonDate);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Zeitraum";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.DateTimePicker dateTimePicker_VonDate;
        private System.Windows.Forms.Label label_Header;
        private System.Windows.Forms.Label label_Von;
        private System.Windows.Forms.DateTimePicker dateTimePicker_VonTime;
        private System.Windows.Forms.DateTimePicker dateTimePicker_BisTime;
        private System.Windows.Forms.Label label_Bis;
        private System.Windows.Forms.DateTimePicker dateTimePicker_BisDate;
    }
}
