/*
 * Dialog shown when another instance of the program is running. The constructor takes the running
 * processes and picks a window title from them. It puts that title into the label's text. Its
 * single button ends the whole application.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO.Pipes;
using System.Windows.Forms;

namespace Seldarel.AlnoNex {
    public class Form_OneInstanceOnly : Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_Info;
        private System.Windows.Forms.Button button_exit;

        public Form_OneInstanceOnly(Process[] Processes) {
            string windowsTitle = "AlnoNex";
            // Must run before the replacement below, because the label text holding the
            // "<MainWindowTitle>" placeholder is loaded from resources here.
            InitializeComponent();
            // The last process with a non-empty window title supplies the name; if none has one,
            // "AlnoNex" stays.
            foreach (Process P in Processes) {
                if (!string.Equals(P.MainWindowTitle, "")) {
                    windowsTitle = P.MainWindowTitle;
                }
            }

            label_Info.Text = label_Info.Text.Replace("<MainWindowTitle>", windowsTitle);
        }

        private void Button_exit_Click(object sender, EventArgs e) {
            // Exits the entire application rather than only closing this dialog; Enter and Escape
            // also trigger this button.
            Application.Exit();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_OneInstanceOnly));
            this.label_Info = new System.Windows.Forms.Label();
            this.button_exit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Info
            // 
            this.label_Info.AutoEllipsis = true;
            resources.ApplyResources(this.label_Info, "label_Info");
            this.label_Info.Name = "label_Info";
            // 
            // button_exit
            // 
            this.button_exit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.button_exit, "button_exit");
            this.button_exit.Name = "button_exit";
            this.button_exit.UseVisualStyleBackColor = true;
            this.button_exit.Click += new System.EventHandler(this.Button_exit_Click);
            // 
            // Form_OneInstanceOnly
            // 
            this.AcceptButton = this.button_exit;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_exit;
            this.Controls.Add(this.button_exit);
            this.Controls.Add(this.label_Info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_OneInstanceOnly";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
