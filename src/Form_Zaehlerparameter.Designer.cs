namespace Seldarel.AlnoNex
{
  partial class Form_Zaehlerparameter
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

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Zaehlerparameter));
      this.button_cancel = new System.Windows.Forms.Button();
      this.button_ok = new System.Windows.Forms.Button();
      this.groupBox_Zählerwert = new System.Windows.Forms.GroupBox();
      this.checkBox_doSendWert = new System.Windows.Forms.CheckBox();
      this.textBox_Wert = new System.Windows.Forms.TextBox();
      this.label_Kanal1 = new System.Windows.Forms.Label();
      this.groupBox_Einheit1 = new System.Windows.Forms.GroupBox();
      this.radioButton_Kanal1_1m3 = new System.Windows.Forms.RadioButton();
      this.radioButton_Kanal1_10m3 = new System.Windows.Forms.RadioButton();
      this.radioButton_Kanal1_100m3 = new System.Windows.Forms.RadioButton();
      this.radioButton_Kanal1_1000m3 = new System.Windows.Forms.RadioButton();
      this.radioButton_Kanal1_1MWh = new System.Windows.Forms.RadioButton();
      this.radioButton_Kanal1_10MWh = new System.Windows.Forms.RadioButton();
      this.radioButton_Kanal1_100MWh = new System.Windows.Forms.RadioButton();
      this.radioButton_Kanal1_1KWh = new System.Windows.Forms.RadioButton();
      this.radioButton_Kanal1_10KWh = new System.Windows.Forms.RadioButton();
      this.radioButton_Kanal1_100KWh = new System.Windows.Forms.RadioButton();
      this.radioButton_Kanal1_1Wh = new System.Windows.Forms.RadioButton();
      this.groupBox_Zählerwert.SuspendLayout();
      this.groupBox_Einheit1.SuspendLayout();
      this.SuspendLayout();
      // 
      // button_cancel
      // 
      resources.ApplyResources(this.button_cancel, "button_cancel");
      this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button_cancel.Name = "button_cancel";
      this.button_cancel.UseVisualStyleBackColor = true;
      // 
      // button_ok
      // 
      resources.ApplyResources(this.button_ok, "button_ok");
      this.button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.button_ok.Name = "button_ok";
      this.button_ok.UseVisualStyleBackColor = true;
      // 
      // groupBox_Zählerwert
      // 
      this.groupBox_Zählerwert.Controls.Add(this.checkBox_doSendWert);
      this.groupBox_Zählerwert.Controls.Add(this.textBox_Wert);
      this.groupBox_Zählerwert.Controls.Add(this.label_Kanal1);
      resources.ApplyResources(this.groupBox_Zählerwert, "groupBox_Zählerwert");
      this.groupBox_Zählerwert.Name = "groupBox_Zählerwert";
      this.groupBox_Zählerwert.TabStop = false;
      // 
      // checkBox_doSendWert
      // 
      resources.ApplyResources(this.checkBox_doSendWert, "checkBox_doSendWert");
      this.checkBox_doSendWert.Name = "checkBox_doSendWert";
      this.checkBox_doSendWert.UseVisualStyleBackColor = true;
      this.checkBox_doSendWert.CheckedChanged += new System.EventHandler(this.CheckBox_doSendChannel1_CheckedChanged);
      // 
      // textBox_Wert
      // 
      resources.ApplyResources(this.textBox_Wert, "textBox_Wert");
      this.textBox_Wert.Name = "textBox_Wert";
      // 
      // label_Kanal1
      // 
      resources.ApplyResources(this.label_Kanal1, "label_Kanal1");
      this.label_Kanal1.Name = "label_Kanal1";
      // 
      // groupBox_Einheit1
      // 
      this.groupBox_Einheit1.Controls.Add(this.radioButton_Kanal1_1m3);
      this.groupBox_Einheit1.Controls.Add(this.radioButton_Kanal1_10m3);
      this.groupBox_Einheit1.Controls.Add(this.radioButton_Kanal1_100m3);
      this.groupBox_Einheit1.Controls.Add(this.radioButton_Kanal1_1000m3);
      this.groupBox_Einheit1.Controls.Add(this.radioButton_Kanal1_1MWh);
      this.groupBox_Einheit1.Controls.Add(this.radioButton_Kanal1_10MWh);
      this.groupBox_Einheit1.Controls.Add(this.radioButton_Kanal1_100MWh);
      this.groupBox_Einheit1.Controls.Add(this.radioButton_Kanal1_1KWh);
      this.groupBox_Einheit1.Controls.Add(this.radioButton_Kanal1_10KWh);
      this.groupBox_Einheit1.Controls.Add(this.radioButton_Kanal1_100KWh);
      this.groupBox_Einheit1.Controls.Add(this.radioButton_Kanal1_1Wh);
      resources.ApplyResources(this.groupBox_Einheit1, "groupBox_Einheit1");
      this.groupBox_Einheit1.Name = "groupBox_Einheit1";
      this.groupBox_Einheit1.TabStop = false;
      // 
      // radioButton_Kanal1_1m3
      // 
      this.radioButton_Kanal1_1m3.BackColor = System.Drawing.SystemColors.ControlDark;
      resources.ApplyResources(this.radioButton_Kanal1_1m3, "radioButton_Kanal1_1m3");
      this.radioButton_Kanal1_1m3.Name = "radioButton_Kanal1_1m3";
      this.radioButton_Kanal1_1m3.Tag = "1";
      this.radioButton_Kanal1_1m3.UseVisualStyleBackColor = false;
      this.radioButton_Kanal1_1m3.CheckedChanged += new System.EventHandler(this.RadioButton_Kanal1_1m3_CheckedChanged);
      // 
      // radioButton_Kanal1_10m3
      // 
      this.radioButton_Kanal1_10m3.BackColor = System.Drawing.SystemColors.ControlLight;
      resources.ApplyResources(this.radioButton_Kanal1_10m3, "radioButton_Kanal1_10m3");
      this.radioButton_Kanal1_10m3.Name = "radioButton_Kanal1_10m3";
      this.radioButton_Kanal1_10m3.Tag = "0.1";
      this.radioButton_Kanal1_10m3.UseVisualStyleBackColor = false;
      this.radioButton_Kanal1_10m3.CheckedChanged += new System.EventHandler(this.RadioButton_Kanal1_10m3_CheckedChanged);
      // 
      // radioButton_Kanal1_100m3
      // 
      this.radioButton_Kanal1_100m3.BackColor = System.Drawing.SystemColors.ControlDark;
      resources.ApplyResources(this.radioButton_Kanal1_100m3, "radioButton_Kanal1_100m3");
      this.radioButton_Kanal1_100m3.Name = "radioButton_Kanal1_100m3";
      this.radioButton_Kanal1_100m3.Tag = "0.01";
      this.radioButton_Kanal1_100m3.UseVisualStyleBackColor = false;
      this.radioButton_Kanal1_100m3.CheckedChanged += new System.EventHandler(this.RadioButton_Kanal1_100m3_CheckedChanged);
      // 
      // radioButton_Kanal1_1000m3
      // 
      this.radioButton_Kanal1_1000m3.BackColor = System.Drawing.SystemColors.ControlLight;
      resources.ApplyResources(this.radioButton_Kanal1_1000m3, "radioButton_Kanal1_1000m3");
      this.radioButton_Kanal1_1000m3.Name = "radioButton_Kanal1_1000m3";
      this.radioButton_Kanal1_1000m3.Tag = "0.001";
      this.radioButton_Kanal1_1000m3.UseVisualStyleBackColor = false;
      this.radioButton_Kanal1_1000m3.CheckedChanged += new System.EventHandler(this.RadioButton_Kanal1_1000m3_CheckedChanged);
      // 
      // radioButton_Kanal1_1MWh
      // 
      this.radioButton_Kanal1_1MWh.BackColor = System.Drawing.SystemColors.ControlLight;
      resources.ApplyResources(this.radioButton_Kanal1_1MWh, "radioButton_Kanal1_1MWh");
      this.radioButton_Kanal1_1MWh.Name = "radioButton_Kanal1_1MWh";
      this.radioButton_Kanal1_1MWh.Tag = "0.001";
      this.radioButton_Kanal1_1MWh.UseVisualStyleBackColor = false;
      this.radioButton_Kanal1_1MWh.CheckedChanged += new System.EventHandler(this.RadioButton_Kanal1_1MWh_CheckedChanged);
      // 
      // radioButton_Kanal1_10MWh
      // 
      this.radioButton_Kanal1_10MWh.BackColor = System.Drawing.SystemColors.ControlDark;
      resources.ApplyResources(this.radioButton_Kanal1_10MWh, "radioButton_Kanal1_10MWh");
      this.radioButton_Kanal1_10MWh.Name = "radioButton_Kanal1_10MWh";
      this.radioButton_Kanal1_10MWh.Tag = "0.01";
      this.radioButton_Kanal1_10MWh.UseVisualStyleBackColor = false;
      this.radioButton_Kanal1_10MWh.CheckedChanged += new System.EventHandler(this.RadioButton_Kanal1_10MWh_CheckedChanged);
      // 
      // radioButton_Kanal1_100MWh
      // 
      this.radioButton_Kanal1_100MWh.BackColor = System.Drawing.SystemColors.ControlLight;
      resources.ApplyResources(this.radioButton_Kanal1_100MWh, "radioButton_Kanal1_100MWh");
      this.radioButton_Kanal1_100MWh.Name = "radioButton_Kanal1_100MWh";
      this.radioButton_Kanal1_100MWh.Tag = "0.1";
      this.radioButton_Kanal1_100MWh.UseVisualStyleBackColor = false;
      this.radioButton_Kanal1_100MWh.CheckedChanged += new System.EventHandler(this.RadioButton_Kanal1_100MWh_CheckedChanged);
      // 
      // radioButton_Kanal1_1KWh
      // 
      this.radioButton_Kanal1_1KWh.BackColor = System.Drawing.SystemColors.ControlDark;
      resources.ApplyResources(this.radioButton_Kanal1_1KWh, "radioButton_Kanal1_1KWh");
      this.radioButton_Kanal1_1KWh.Name = "radioButton_Kanal1_1KWh";
      this.radioButton_Kanal1_1KWh.Tag = "1";
      this.radioButton_Kanal1_1KWh.UseVisualStyleBackColor = false;
      this.radioButton_Kanal1_1KWh.CheckedChanged += new System.EventHandler(this.RadioButton_Kanal1_1KWh_CheckedChanged);
      // 
      // radioButton_Kanal1_10KWh
      // 
      this.radioButton_Kanal1_10KWh.BackColor = System.Drawing.SystemColors.ControlLight;
      resources.ApplyResources(this.radioButton_Kanal1_10KWh, "radioButton_Kanal1_10KWh");
      this.radioButton_Kanal1_10KWh.Name = "radioButton_Kanal1_10KWh";
      this.radioButton_Kanal1_10KWh.Tag = "10";
      this.radioButton_Kanal1_10KWh.UseVisualStyleBackColor = false;
      this.radioButton_Kanal1_10KWh.CheckedChanged += new System.EventHandler(this.RadioButton_Kanal1_10KWh_CheckedChanged);
      // 
      // radioButton_Kanal1_100KWh
      // 
      this.radioButton_Kanal1_100KWh.BackColor = System.Drawing.SystemColors.ControlDark;
      resources.ApplyResources(this.radioButton_Kanal1_100KWh, "radioButton_Kanal1_100KWh");
      this.radioButton_Kanal1_100KWh.Name = "radioButton_Kanal1_100KWh";
      this.radioButton_Kanal1_100KWh.Tag = "100";
      this.radioButton_Kanal1_100KWh.UseVisualStyleBackColor = false;
      this.radioButton_Kanal1_100KWh.CheckedChanged += new System.EventHandler(this.RadioButton_Kanal1_100KWh_CheckedChanged);
      // 
      // radioButton_Kanal1_1Wh
      // 
      this.radioButton_Kanal1_1Wh.BackColor = System.Drawing.SystemColors.ControlLight;
      resources.ApplyResources(this.radioButton_Kanal1_1Wh, "radioButton_Kanal1_1Wh");
      this.radioButton_Kanal1_1Wh.Name = "radioButton_Kanal1_1Wh";
      this.radioButton_Kanal1_1Wh.Tag = "1000";
      this.radioButton_Kanal1_1Wh.UseVisualStyleBackColor = false;
      this.radioButton_Kanal1_1Wh.CheckedChanged += new System.EventHandler(this.RadioButton_Kanal1_1Wh_CheckedChanged);
      // 
      // Form_Zaehlerparameter
      // 
      this.AcceptButton = this.button_ok;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.button_cancel;
      this.ControlBox = false;
      this.Controls.Add(this.groupBox_Einheit1);
      this.Controls.Add(this.groupBox_Zählerwert);
      this.Controls.Add(this.button_ok);
      this.Controls.Add(this.button_cancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "Form_Zaehlerparameter";
      this.ShowInTaskbar = false;
      this.groupBox_Zählerwert.ResumeLayout(false);
      this.groupBox_Zählerwert.PerformLayout();
      this.groupBox_Einheit1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Button button_cancel;
    private System.Windows.Forms.Button button_ok;
    private System.Windows.Forms.GroupBox groupBox_Zählerwert;
    public System.Windows.Forms.CheckBox checkBox_doSendWert;
    public System.Windows.Forms.TextBox textBox_Wert;
    private System.Windows.Forms.RadioButton radioButton_Kanal1_100KWh;
    private System.Windows.Forms.RadioButton radioButton_Kanal1_1Wh;
    private System.Windows.Forms.RadioButton radioButton_Kanal1_1MWh;
    private System.Windows.Forms.RadioButton radioButton_Kanal1_10MWh;
    private System.Windows.Forms.RadioButton radioButton_Kanal1_100MWh;
    private System.Windows.Forms.RadioButton radioButton_Kanal1_1KWh;
    private System.Windows.Forms.RadioButton radioButton_Kanal1_10KWh;
    private System.Windows.Forms.RadioButton radioButton_Kanal1_1m3;
    private System.Windows.Forms.RadioButton radioButton_Kanal1_10m3;
    private System.Windows.Forms.RadioButton radioButton_Kanal1_100m3;
    private System.Windows.Forms.RadioButton radioButton_Kanal1_1000m3;
    public System.Windows.Forms.GroupBox groupBox_Einheit1;
    public System.Windows.Forms.Label label_Kanal1;
  }
}
