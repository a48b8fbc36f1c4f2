namespace Seldarel.AlnoNex
{
  partial class Form_GraphScale
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_GraphScale));
      this.label_TextOff = new System.Windows.Forms.Label();
      this.textBox_TextOff = new System.Windows.Forms.TextBox();
      this.textBox_TextOn = new System.Windows.Forms.TextBox();
      this.label_TextOn = new System.Windows.Forms.Label();
      this.textBox_Min = new System.Windows.Forms.TextBox();
      this.label_Min = new System.Windows.Forms.Label();
      this.textBox_Max = new System.Windows.Forms.TextBox();
      this.label_Max = new System.Windows.Forms.Label();
      this.textBox_Baseline = new System.Windows.Forms.TextBox();
      this.button_OK = new System.Windows.Forms.Button();
      this.button_Cancel = new System.Windows.Forms.Button();
      this.groupBox_GraphScale = new System.Windows.Forms.GroupBox();
      this.checkBox_Baseline = new System.Windows.Forms.CheckBox();
      this.radioButton_Modultyp = new System.Windows.Forms.RadioButton();
      this.radioButton_Kanaltyp = new System.Windows.Forms.RadioButton();
      this.button_Template = new System.Windows.Forms.Button();
      this.checkBox_doAllChannelInModuleGroup = new System.Windows.Forms.CheckBox();
      this.checkBox_doAllChannelInSite = new System.Windows.Forms.CheckBox();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.checkBox_AutoIntervall = new System.Windows.Forms.CheckBox();
      this.textBox_Interval = new System.Windows.Forms.TextBox();
      this.groupBox_GraphScale.SuspendLayout();
      this.SuspendLayout();
      // 
      // label_TextOff
      // 
      resources.ApplyResources(this.label_TextOff, "label_TextOff");
      this.label_TextOff.Name = "label_TextOff";
      // 
      // textBox_TextOff
      // 
      resources.ApplyResources(this.textBox_TextOff, "textBox_TextOff");
      this.textBox_TextOff.Name = "textBox_TextOff";
      this.textBox_TextOff.TextChanged += new System.EventHandler(this.TextBox_TextOff_TextChanged);
      // 
      // textBox_TextOn
      // 
      resources.ApplyResources(this.textBox_TextOn, "textBox_TextOn");
      this.textBox_TextOn.Name = "textBox_TextOn";
      this.textBox_TextOn.TextChanged += new System.EventHandler(this.TextBox_TextOn_TextChanged);
      // 
      // label_TextOn
      // 
      resources.ApplyResources(this.label_TextOn, "label_TextOn");
      this.label_TextOn.Name = "label_TextOn";
      // 
      // textBox_Min
      // 
      resources.ApplyResources(this.textBox_Min, "textBox_Min");
      this.textBox_Min.Name = "textBox_Min";
      this.textBox_Min.TextChanged += new System.EventHandler(this.TextBox_Min_TextChanged);
      // 
      // label_Min
      // 
      resources.ApplyResources(this.label_Min, "label_Min");
      this.label_Min.Name = "label_Min";
      // 
      // textBox_Max
      // 
      resources.ApplyResources(this.textBox_Max, "textBox_Max");
      this.textBox_Max.Name = "textBox_Max";
      this.textBox_Max.TextChanged += new System.EventHandler(this.TextBox_Max_TextChanged);
      // 
      // label_Max
      // 
      resources.ApplyResources(this.label_Max, "label_Max");
      this.label_Max.Name = "label_Max";
      // 
      // textBox_Baseline
      // 
      resources.ApplyResources(this.textBox_Baseline, "textBox_Baseline");
      this.textBox_Baseline.Name = "textBox_Baseline";
      this.textBox_Baseline.TextChanged += new System.EventHandler(this.TextBox_Baseline_TextChanged);
      // 
      // button_OK
      // 
      resources.ApplyResources(this.button_OK, "button_OK");
      this.button_OK.Name = "button_OK";
      this.button_OK.UseVisualStyleBackColor = true;
      this.button_OK.Click += new System.EventHandler(this.Button_OK_Click);
      // 
      // button_Cancel
      // 
      resources.ApplyResources(this.button_Cancel, "button_Cancel");
      this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button_Cancel.Name = "button_Cancel";
      this.button_Cancel.UseVisualStyleBackColor = true;
      // 
      // groupBox_GraphScale
      // 
      resources.ApplyResources(this.groupBox_GraphScale, "groupBox_GraphScale");
      this.groupBox_GraphScale.Controls.Add(this.checkBox_AutoIntervall);
      this.groupBox_GraphScale.Controls.Add(this.textBox_Interval);
      this.groupBox_GraphScale.Controls.Add(this.checkBox_Baseline);
      this.groupBox_GraphScale.Controls.Add(this.radioButton_Modultyp);
      this.groupBox_GraphScale.Controls.Add(this.radioButton_Kanaltyp);
      this.groupBox_GraphScale.Controls.Add(this.button_Template);
      this.groupBox_GraphScale.Controls.Add(this.checkBox_doAllChannelInModuleGroup);
      this.groupBox_GraphScale.Controls.Add(this.checkBox_doAllChannelInSite);
      this.groupBox_GraphScale.Controls.Add(this.button_Cancel);
      this.groupBox_GraphScale.Controls.Add(this.button_OK);
      this.groupBox_GraphScale.Controls.Add(this.textBox_Baseline);
      this.groupBox_GraphScale.Controls.Add(this.textBox_Max);
      this.groupBox_GraphScale.Controls.Add(this.label_Max);
      this.groupBox_GraphScale.Controls.Add(this.textBox_Min);
      this.groupBox_GraphScale.Controls.Add(this.label_Min);
      this.groupBox_GraphScale.Controls.Add(this.textBox_TextOn);
      this.groupBox_GraphScale.Controls.Add(this.label_TextOn);
      this.groupBox_GraphScale.Controls.Add(this.textBox_TextOff);
      this.groupBox_GraphScale.Controls.Add(this.label_TextOff);
      this.groupBox_GraphScale.ForeColor = System.Drawing.SystemColors.ControlText;
      this.groupBox_GraphScale.Name = "groupBox_GraphScale";
      this.groupBox_GraphScale.TabStop = false;
      // 
      // checkBox_Baseline
      // 
      resources.ApplyResources(this.checkBox_Baseline, "checkBox_Baseline");
      this.checkBox_Baseline.Name = "checkBox_Baseline";
      this.checkBox_Baseline.UseVisualStyleBackColor = true;
      this.checkBox_Baseline.CheckedChanged += new System.EventHandler(this.CheckBox_Baseline_CheckedChanged);
      // 
      // radioButton_Modultyp
      // 
      resources.ApplyResources(this.radioButton_Modultyp, "radioButton_Modultyp");
      this.radioButton_Modultyp.Name = "radioButton_Modultyp";
      this.radioButton_Modultyp.UseVisualStyleBackColor = true;
      // 
      // radioButton_Kanaltyp
      // 
      resources.ApplyResources(this.radioButton_Kanaltyp, "radioButton_Kanaltyp");
      this.radioButton_Kanaltyp.Checked = true;
      this.radioButton_Kanaltyp.Name = "radioButton_Kanaltyp";
      this.radioButton_Kanaltyp.TabStop = true;
      this.radioButton_Kanaltyp.UseVisualStyleBackColor = true;
      // 
      // button_Template
      // 
      resources.ApplyResources(this.button_Template, "button_Template");
      this.button_Template.Name = "button_Template";
      this.button_Template.UseVisualStyleBackColor = true;
      this.button_Template.Click += new System.EventHandler(this.Button_Template_Click);
      // 
      // checkBox_doAllChannelInModuleGroup
      // 
      this.checkBox_doAllChannelInModuleGroup.AutoEllipsis = true;
      resources.ApplyResources(this.checkBox_doAllChannelInModuleGroup, "checkBox_doAllChannelInModuleGroup");
      this.checkBox_doAllChannelInModuleGroup.Name = "checkBox_doAllChannelInModuleGroup";
      this.checkBox_doAllChannelInModuleGroup.UseVisualStyleBackColor = true;
      this.checkBox_doAllChannelInModuleGroup.CheckedChanged += new System.EventHandler(this.CheckBox_doAllChannelInModuleGroup_CheckedChanged);
      // 
      // checkBox_doAllChannelInSite
      // 
      resources.ApplyResources(this.checkBox_doAllChannelInSite, "checkBox_doAllChannelInSite");
      this.checkBox_doAllChannelInSite.Name = "checkBox_doAllChannelInSite";
      this.checkBox_doAllChannelInSite.UseVisualStyleBackColor = true;
      this.checkBox_doAllChannelInSite.CheckedChanged += new System.EventHandler(this.CheckBox_doAllChannelInSite_CheckedChanged);
      // 
      // checkBox_AutoIntervall
      // 
      resources.ApplyResources(this.checkBox_AutoIntervall, "checkBox_AutoIntervall");
      this.checkBox_AutoIntervall.Name = "checkBox_AutoIntervall";
      this.checkBox_AutoIntervall.UseVisualStyleBackColor = true;
      this.checkBox_AutoIntervall.CheckedChanged += new System.EventHandler(this.CheckBox_AutoIntervall_CheckedChanged);
      // 
      // textBox_Interval
      // 
      resources.ApplyResources(this.textBox_Interval, "textBox_Interval");
      this.textBox_Interval.Name = "textBox_Interval";
      this.textBox_Interval.TextChanged += new System.EventHandler(this.TextBox_Interval_TextChanged);
      // 
      // Form_GraphScale
      // 
      this.AcceptButton = this.button_OK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.button_Cancel;
      this.Controls.Add(this.groupBox_GraphScale);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_GraphScale";
      this.ShowInTaskbar = false;
      this.groupBox_GraphScale.ResumeLayout(false);
      this.groupBox_GraphScale.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    public System.Windows.Forms.CheckBox checkBox_doAllChannelInSite;
    public System.Windows.Forms.CheckBox checkBox_doAllChannelInModuleGroup;
    public System.Windows.Forms.Label label_TextOff;
    public System.Windows.Forms.Label label_TextOn;
    public System.Windows.Forms.Label label_Min;
    public System.Windows.Forms.Label label_Max;
    public System.Windows.Forms.GroupBox groupBox_GraphScale;
    public System.Windows.Forms.TextBox textBox_TextOff;
    public System.Windows.Forms.TextBox textBox_TextOn;
    public System.Windows.Forms.TextBox textBox_Min;
    public System.Windows.Forms.TextBox textBox_Max;
    public System.Windows.Forms.TextBox textBox_Baseline;
    private System.Windows.Forms.Button button_OK;
    private System.Windows.Forms.Button button_Cancel;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Button button_Template;
    private System.Windows.Forms.RadioButton radioButton_Modultyp;
    private System.Windows.Forms.RadioButton radioButton_Kanaltyp;
    public System.Windows.Forms.CheckBox checkBox_Baseline;
    public System.Windows.Forms.CheckBox checkBox_AutoIntervall;
    public System.Windows.Forms.TextBox textBox_Interval;
  }
}
