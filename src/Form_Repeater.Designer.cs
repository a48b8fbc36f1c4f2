namespace Seldarel.AlnoNex
{
    partial class Form_Repeater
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
            this.label_Hinweis = new System.Windows.Forms.Label();
            this.listView_Repeater = new System.Windows.Forms.ListView();
            this.columnHeader_Seriennummer = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Ist = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Soll = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Firmware = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Zeitstempel = new System.Windows.Forms.ColumnHeader();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // label_Hinweis
            this.label_Hinweis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Hinweis.Location = new System.Drawing.Point(12, 12);
            this.label_Hinweis.Name = "label_Hinweis";
            this.label_Hinweis.Size = new System.Drawing.Size(576, 32);
            // listView_Repeater
            this.listView_Repeater.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_Repeater.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader_Seriennummer, this.columnHeader_Ist, this.columnHeader_Soll, this.columnHeader_Firmware, this.columnHeader_Zeitstempel });
            this.listView_Repeater.FullRowSelect = true;
            this.listView_Repeater.GridLines = true;
            this.listView_Repeater.HideSelection = false;
            this.listView_Repeater.Location = new System.Drawing.Point(12, 50);
            this.listView_Repeater.MultiSelect = false;
            this.listView_Repeater.Name = "listView_Repeater";
            this.listView_Repeater.Size = new System.Drawing.Size(576, 250);
            this.listView_Repeater.TabIndex = 0;
            this.listView_Repeater.View = System.Windows.Forms.View.Details;
            // columnHeader_Seriennummer
            this.columnHeader_Seriennummer.Text = "Seriennummer";
            this.columnHeader_Seriennummer.Width = 120;
            // columnHeader_Ist
            this.columnHeader_Ist.Text = "Repeaternummer";
            this.columnHeader_Ist.Width = 120;
            // columnHeader_Soll
            this.columnHeader_Soll.Text = "Soll";
            this.columnHeader_Soll.Width = 70;
            // columnHeader_Firmware
            this.columnHeader_Firmware.Text = "Firmware";
            this.columnHeader_Firmware.Width = 90;
            // columnHeader_Zeitstempel
            this.columnHeader_Zeitstempel.Text = "Zuletzt empfangen";
            this.columnHeader_Zeitstempel.Width = 150;
            // button_Ok
            this.button_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_Ok.Location = new System.Drawing.Point(408, 310);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(85, 25);
            this.button_Ok.TabIndex = 1;
            this.button_Ok.Text = "Übernehmen";
            this.button_Ok.UseVisualStyleBackColor = true;
            // button_Cancel
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(503, 310);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(85, 25);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "Schließen";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // Form_Repeater
            this.AcceptButton = this.button_Ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(600, 347);
            this.Controls.Add(this.label_Hinweis);
            this.Controls.Add(this.listView_Repeater);
            this.Controls.Add(this.button_Ok);
            this.Controls.Add(this.button_Cancel);
            this.MinimumSize = new System.Drawing.Size(420, 250);
            this.Name = "Form_Repeater";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Repeater";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Repeater_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label_Hinweis;
        private System.Windows.Forms.ListView listView_Repeater;
        private System.Windows.Forms.ColumnHeader columnHeader_Seriennummer;
        private System.Windows.Forms.ColumnHeader columnHeader_Ist;
        private System.Windows.Forms.ColumnHeader columnHeader_Soll;
        private System.Windows.Forms.ColumnHeader columnHeader_Firmware;
        private System.Windows.Forms.ColumnHeader columnHeader_Zeitstempel;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
    }
}
