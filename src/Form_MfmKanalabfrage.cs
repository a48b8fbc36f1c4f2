/*
 * Asks the user which measurement channels of one module to use, showing one checkbox per channel
 * and enabling only the channels of the requested type. Enabled boxes start checked, and each
 * change of a box adds its text to Kanal or removes it; callers read Kanal after the dialog
 * closes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Seldarel;

namespace Seldarel.AlnoNex
{
    public class Form_MfmKanalabfrage : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Label label_Box;
        readonly int selectable = 0;
        public bool Selectable
        {
            get
            {
                // True only when more than one channel of the requested type exists.
                return selectable > 1;
            }
        }
        public List<string> Kanal = new List<string>();
		public Form_MfmKanalabfrage(Class_Modul Modul, Class_Messkanal.KANALTYP Kanaltyp )
		{

			InitializeComponent();

			// Each box moves 23 pixels further down and the form grows by 23, so the first box
			// sits at 73.
			int top = 50;
			foreach (Class_Messkanal Messkanal in Modul.Messkanäle)
			{
				var cb = new CheckBox()
				{
					AutoSize = true,
					Text = Messkanal.Bezeichnung,
					UseVisualStyleBackColor = true,
					Top = top += 23,
					Left = 15
				};
				// Attached before Checked is set below, so the boxes checked at start are already
				// in Kanal.
				cb.CheckedChanged += checkBox_CheckedChanged;
				cb.Enabled = Messkanal.Kanaltyp == Kanaltyp;
				if(cb.Enabled)
				{
					selectable++;
				}
				Height += 23;
				Controls.Add(cb);
				cb.Checked= cb.Enabled;
			}
		}

		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			var cb = (CheckBox)sender;
			if (cb.Checked)
			{
				Kanal.Add(cb.Text);
			}
			else
			{
				// Removes one occurrence of the text. Two channels with the same name leave one
				// entry if only one of them is unchecked.
				Kanal.Remove(cb.Text);
			}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Seldarel.AlnoNex.Form_MfmKanalabfrage));
            this.button_OK = new System.Windows.Forms.Button();
            this.label_Box = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            resources.ApplyResources(this.button_OK, "button_OK");
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Name = "button_OK";
            this.button_OK.UseVisualStyleBackColor = true;
            // 
            // label_Box
            // 
            this.label_Box.AutoEllipsis = true;
            resources.ApplyResources(this.label_Box, "label_Box");
            this.label_Box.Name = "label_Box";
            // 
            // Form_MfmKanalabfrage
            // 
            this.AcceptButton = this.button_OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.label_Box);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Form_MfmKanalabfrage";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
		#endregion
	}
}
