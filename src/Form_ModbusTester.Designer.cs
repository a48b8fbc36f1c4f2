namespace Seldarel.AlnoNex
{
    partial class Form_ModbusTester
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
            this.label_Station = new System.Windows.Forms.Label();
            this.numericUpDown_Station = new System.Windows.Forms.NumericUpDown();
            this.label_Adresse = new System.Windows.Forms.Label();
            this.numericUpDown_Adresse = new System.Windows.Forms.NumericUpDown();
            this.label_Anzahl = new System.Windows.Forms.Label();
            this.numericUpDown_Anzahl = new System.Windows.Forms.NumericUpDown();
            this.button_Lesen = new System.Windows.Forms.Button();
            this.label_Wert = new System.Windows.Forms.Label();
            this.numericUpDown_Wert = new System.Windows.Forms.NumericUpDown();
            this.button_Schreiben = new System.Windows.Forms.Button();
            this.listView_Register = new System.Windows.Forms.ListView();
            this.columnHeader_Adresse = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Dezimal = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Hex = new System.Windows.Forms.ColumnHeader();
            this.label_Status = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Station)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Adresse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Anzahl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Wert)).BeginInit();
            this.SuspendLayout();
            // label_Station
            this.label_Station.AutoSize = true;
            this.label_Station.Location = new System.Drawing.Point(12, 15);
            this.label_Station.Name = "label_Station";
            this.label_Station.Text = "Station:";
            // numericUpDown_Station
            this.numericUpDown_Station.Location = new System.Drawing.Point(100, 12);
            this.numericUpDown_Station.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDown_Station.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_Station.Name = "numericUpDown_Station";
            this.numericUpDown_Station.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_Station.TabIndex = 0;
            this.numericUpDown_Station.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // label_Adresse
            this.label_Adresse.AutoSize = true;
            this.label_Adresse.Location = new System.Drawing.Point(12, 47);
            this.label_Adresse.Name = "label_Adresse";
            this.label_Adresse.Text = "Register:";
            // numericUpDown_Adresse
            this.numericUpDown_Adresse.Location = new System.Drawing.Point(100, 44);
            this.numericUpDown_Adresse.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDown_Adresse.Name = "numericUpDown_Adresse";
            this.numericUpDown_Adresse.Size = new System.Drawing.Size(80, 20);
            this.numericUpDown_Adresse.TabIndex = 1;
            // label_Anzahl
            this.label_Anzahl.AutoSize = true;
            this.label_Anzahl.Location = new System.Drawing.Point(200, 47);
            this.label_Anzahl.Name = "label_Anzahl";
            this.label_Anzahl.Text = "Anzahl:";
            // numericUpDown_Anzahl
            this.numericUpDown_Anzahl.Location = new System.Drawing.Point(270, 44);
            this.numericUpDown_Anzahl.Maximum = new decimal(new int[] { 125, 0, 0, 0 });
            this.numericUpDown_Anzahl.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_Anzahl.Name = "numericUpDown_Anzahl";
            this.numericUpDown_Anzahl.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_Anzahl.TabIndex = 2;
            this.numericUpDown_Anzahl.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // button_Lesen
            this.button_Lesen.Location = new System.Drawing.Point(350, 42);
            this.button_Lesen.Name = "button_Lesen";
            this.button_Lesen.Size = new System.Drawing.Size(90, 25);
            this.button_Lesen.TabIndex = 3;
            this.button_Lesen.Text = "Lesen";
            this.button_Lesen.UseVisualStyleBackColor = true;
            this.button_Lesen.Click += new System.EventHandler(this.button_Lesen_Click);
            // label_Wert
            this.label_Wert.AutoSize = true;
            this.label_Wert.Location = new System.Drawing.Point(200, 79);
            this.label_Wert.Name = "label_Wert";
            this.label_Wert.Text = "Wert:";
            // numericUpDown_Wert
            this.numericUpDown_Wert.Location = new System.Drawing.Point(270, 76);
            this.numericUpDown_Wert.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDown_Wert.Name = "numericUpDown_Wert";
            this.numericUpDown_Wert.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_Wert.TabIndex = 4;
            // button_Schreiben
            this.button_Schreiben.Location = new System.Drawing.Point(350, 74);
            this.button_Schreiben.Name = "button_Schreiben";
            this.button_Schreiben.Size = new System.Drawing.Size(90, 25);
            this.button_Schreiben.TabIndex = 5;
            this.button_Schreiben.Text = "Schreiben";
            this.button_Schreiben.UseVisualStyleBackColor = true;
            this.button_Schreiben.Click += new System.EventHandler(this.button_Schreiben_Click);
            // listView_Register
            this.listView_Register.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_Register.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader_Adresse, this.columnHeader_Dezimal, this.columnHeader_Hex });
            this.listView_Register.FullRowSelect = true;
            this.listView_Register.GridLines = true;
            this.listView_Register.Location = new System.Drawing.Point(12, 112);
            this.listView_Register.Name = "listView_Register";
            this.listView_Register.Size = new System.Drawing.Size(428, 260);
            this.listView_Register.TabIndex = 6;
            this.listView_Register.View = System.Windows.Forms.View.Details;
            // columnHeader_Adresse
            this.columnHeader_Adresse.Text = "Register";
            this.columnHeader_Adresse.Width = 100;
            // columnHeader_Dezimal
            this.columnHeader_Dezimal.Text = "Wert";
            this.columnHeader_Dezimal.Width = 120;
            // columnHeader_Hex
            this.columnHeader_Hex.Text = "Hex";
            this.columnHeader_Hex.Width = 120;
            // label_Status
            this.label_Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Status.Location = new System.Drawing.Point(12, 380);
            this.label_Status.Name = "label_Status";
            this.label_Status.Size = new System.Drawing.Size(428, 20);
            // Form_ModbusTester
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 408);
            this.Controls.Add(this.label_Station);
            this.Controls.Add(this.numericUpDown_Station);
            this.Controls.Add(this.label_Adresse);
            this.Controls.Add(this.numericUpDown_Adresse);
            this.Controls.Add(this.label_Anzahl);
            this.Controls.Add(this.numericUpDown_Anzahl);
            this.Controls.Add(this.button_Lesen);
            this.Controls.Add(this.label_Wert);
            this.Controls.Add(this.numericUpDown_Wert);
            this.Controls.Add(this.button_Schreiben);
            this.Controls.Add(this.listView_Register);
            this.Controls.Add(this.label_Status);
            this.MinimumSize = new System.Drawing.Size(468, 300);
            this.Name = "Form_ModbusTester";
            this.Text = "Modbus-Register";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Station)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Adresse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Anzahl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Wert)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label_Station;
        private System.Windows.Forms.NumericUpDown numericUpDown_Station;
        private System.Windows.Forms.Label label_Adresse;
        private System.Windows.Forms.NumericUpDown numericUpDown_Adresse;
        private System.Windows.Forms.Label label_Anzahl;
        private System.Windows.Forms.NumericUpDown numericUpDown_Anzahl;
        private System.Windows.Forms.Button button_Lesen;
        private System.Windows.Forms.Label label_Wert;
        private System.Windows.Forms.NumericUpDown numericUpDown_Wert;
        private System.Windows.Forms.Button button_Schreiben;
        private System.Windows.Forms.ListView listView_Register;
        private System.Windows.Forms.ColumnHeader columnHeader_Adresse;
        private System.Windows.Forms.ColumnHeader columnHeader_Dezimal;
        private System.Windows.Forms.ColumnHeader columnHeader_Hex;
        private System.Windows.Forms.Label label_Status;
    }
}
