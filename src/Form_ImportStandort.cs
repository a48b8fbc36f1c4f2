/*
 * Dialog with a multi-select list box whose OK and Cancel buttons, also bound to Enter and Escape,
 * close it and set its DialogResult.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public class Form_ImportStandort : Form
    {
        private IContainer components;
        private Button button_ok;
        private Button button_cancel;
        /// <summary>
        /// Public, so other code can fill it and read the selection; MultiSimple makes each click
        /// toggle one item.
        /// </summary>
        public ListBox listBox_Standorte;

        public Form_ImportStandort()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form_ImportStandort));
            this.button_ok = new Button();
            this.button_cancel = new Button();
            this.listBox_Standorte = new ListBox();
            this.SuspendLayout();
            // 
            // button_ok
            // 
            resources.ApplyResources(this.button_ok, "button_ok");
            this.button_ok.DialogResult = DialogResult.OK;
            this.button_ok.Name = "button_ok";
            this.button_ok.UseVisualStyleBackColor = true;
            // 
            // button_cancel
            // 
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.DialogResult = DialogResult.Cancel;
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // listBox_Standorte
            // 
            resources.ApplyResources(this.listBox_Standorte, "listBox_Standorte");
            this.listBox_Standorte.FormattingEnabled = true;
            this.listBox_Standorte.Name = "listBox_Standorte";
            this.listBox_Standorte.SelectionMode = SelectionMode.MultiSimple;
            // 
            // Form_ImportStandort
            // 
            this.AcceptButton = this.button_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.Controls.Add(this.listBox_Standorte);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "Form_ImportStandort";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
