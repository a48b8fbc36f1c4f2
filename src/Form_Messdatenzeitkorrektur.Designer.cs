namespace Seldarel.AlnoNex
{
	partial class Form_Messdatenzeitkorrektur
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Messdatenzeitkorrektur));
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_OK = new System.Windows.Forms.Button();
			this.numericUpDown_timediff = new System.Windows.Forms.NumericUpDown();
			this.dateTimePicker_timeFrom = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicker_dateFrom = new System.Windows.Forms.DateTimePicker();
			this.label_LokalzeitVerwenden = new System.Windows.Forms.Label();
			this.label_Zeitbereich = new System.Windows.Forms.Label();
			this.label_von = new System.Windows.Forms.Label();
			this.label_bis = new System.Windows.Forms.Label();
			this.dateTimePicker_timeTo = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicker_dateTo = new System.Windows.Forms.DateTimePicker();
			this.label_versatz = new System.Windows.Forms.Label();
			this.label_Min = new System.Windows.Forms.Label();
			this.label_CSVDaten = new System.Windows.Forms.Label();
			this.textBox_CSV_Datei = new System.Windows.Forms.TextBox();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_timediff)).BeginInit();
			this.SuspendLayout();
			// 
			// button_Cancel
			// 
			resources.ApplyResources(this.button_Cancel, "button_Cancel");
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// button_OK
			// 
			resources.ApplyResources(this.button_OK, "button_OK");
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Name = "button_OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// numericUpDown_timediff
			// 
			resources.ApplyResources(this.numericUpDown_timediff, "numericUpDown_timediff");
			this.numericUpDown_timediff.Maximum = new decimal(new int[] {
			100000,
			0,
			0,
			0});
			this.numericUpDown_timediff.Minimum = new decimal(new int[] {
			100000,
			0,
			0,
			-2147483648});
			this.numericUpDown_timediff.Name = "numericUpDown_timediff";
			// 
			// dateTimePicker_timeFrom
			// 
			resources.ApplyResources(this.dateTimePicker_timeFrom, "dateTimePicker_timeFrom");
			this.dateTimePicker_timeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dateTimePicker_timeFrom.Name = "dateTimePicker_timeFrom";
			this.dateTimePicker_timeFrom.ShowUpDown = true;
			this.dateTimePicker_timeFrom.Value = new System.DateTime(2012, 7, 10, 0, 0, 0, 0);
			this.dateTimePicker_timeFrom.ValueChanged += new System.EventHandler(this.DateTimePicker_timeFrom_ValueChanged);
			// 
			// dateTimePicker_dateFrom
			// 
			resources.ApplyResources(this.dateTimePicker_dateFrom, "dateTimePicker_dateFrom");
			this.dateTimePicker_dateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker_dateFrom.Name = "dateTimePicker_dateFrom";
			this.dateTimePicker_dateFrom.Value = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
			this.dateTimePicker_dateFrom.ValueChanged += new System.EventHandler(this.DateTimePicker_dateFrom_ValueChanged);
			// 
			// label_LokalzeitVerwenden
			// 
			resources.ApplyResources(this.label_LokalzeitVerwenden, "label_LokalzeitVerwenden");
			this.label_LokalzeitVerwenden.Name = "label_LokalzeitVerwenden";
			// 
			// label_Zeitbereich
			// 
			resources.ApplyResources(this.label_Zeitbereich, "label_Zeitbereich");
			this.label_Zeitbereich.Name = "label_Zeitbereich";
			// 
			// label_von
			// 
			resources.ApplyResources(this.label_von, "label_von");
			this.label_von.Name = "label_von";
			// 
			// label_bis
			// 
			resources.ApplyResources(this.label_bis, "label_bis");
			this.label_bis.Name = "label_bis";
			// 
			// dateTimePicker_timeTo
			// 
			resources.ApplyResources(this.dateTimePicker_timeTo, "dateTimePicker_timeTo");
			this.dateTimePicker_timeTo.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dateTimePicker_timeTo.Name = "dateTimePicker_timeTo";
			this.dateTimePicker_timeTo.ShowUpDown = true;
			this.dateTimePicker_timeTo.Value = new System.DateTime(2012, 7, 10, 23, 45, 0, 0);
			this.dateTimePicker_timeTo.ValueChanged += new System.EventHandler(this.DateTimePicker_timeTo_ValueChanged);
			// 
			// dateTimePicker_dateTo
			// 
			resources.ApplyResources(this.dateTimePicker_dateTo, "dateTimePicker_dateTo");
			this.dateTimePicker_dateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker_dateTo.Name = "dateTimePicker_dateTo";
			this.dateTimePicker_dateTo.ValueChanged += new System.EventHandler(this.DateTimePicker_dateTo_ValueChanged);
			// 
			// label_versatz
			// 
			resources.ApplyResources(this.label_versatz, "label_versatz");
			this.label_versatz.Name = "label_versatz";
			// 
			// label_Min
			// 
			resources.ApplyResources(this.label_Min, "label_Min");
			this.label_Min.Name = "label_Min";
			// 
			// label_CSVDaten
			// 
			resources.ApplyResources(this.label_CSVDaten, "label_CSVDaten");
			this.label_CSVDaten.Name = "label_CSVDaten";
			// 
			// textBox_CSV_Datei
			// 
			resources.ApplyResources(this.textBox_CSV_Datei, "textBox_CSV_Datei");
			this.textBox_CSV_Datei.Name = "textBox_CSV_Datei";
			this.textBox_CSV_Datei.Click += new System.EventHandler(this.TextBox_CSV_Datei_Click);
			this.textBox_CSV_Datei.TextChanged += new System.EventHandler(this.TextBox_CSV_Datei_TextChanged);
			this.textBox_CSV_Datei.DoubleClick += new System.EventHandler(this.TextBox_CSV_Datei_DoubleClick);
			// 
			// openFileDialog
			// 
			this.openFileDialog.FileName = "openFileDialog1";
			resources.ApplyResources(this.openFileDialog, "openFileDialog");
			// 
			// Form_Messdatenzeitkorrektur
			// 
			this.AcceptButton = this.button_OK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.Controls.Add(this.textBox_CSV_Datei);
			this.Controls.Add(this.label_CSVDaten);
			this.Controls.Add(this.label_Min);
			this.Controls.Add(this.label_versatz);
			this.Controls.Add(this.label_bis);
			this.Controls.Add(this.dateTimePicker_timeTo);
			this.Controls.Add(this.dateTimePicker_dateTo);
			this.Controls.Add(this.label_von);
			this.Controls.Add(this.label_Zeitbereich);
			this.Controls.Add(this.label_LokalzeitVerwenden);
			this.Controls.Add(this.numericUpDown_timediff);
			this.Controls.Add(this.dateTimePicker_timeFrom);
			this.Controls.Add(this.dateTimePicker_dateFrom);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_Messdatenzeitkorrektur";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_timediff)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button button_Cancel;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.NumericUpDown numericUpDown_timediff;
		private System.Windows.Forms.DateTimePicker dateTimePicker_timeFrom;
		private System.Windows.Forms.DateTimePicker dateTimePicker_dateFrom;
		private System.Windows.Forms.Label label_LokalzeitVerwenden;
		private System.Windows.Forms.Label label_Zeitbereich;
		private System.Windows.Forms.Label label_von;
		private System.Windows.Forms.Label label_bis;
		private System.Windows.Forms.DateTimePicker dateTimePicker_timeTo;
		private System.Windows.Forms.DateTimePicker dateTimePicker_dateTo;
		private System.Windows.Forms.Label label_versatz;
		private System.Windows.Forms.Label label_Min;
		private System.Windows.Forms.Label label_CSVDaten;
		private System.Windows.Forms.TextBox textBox_CSV_Datei;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
	}
}
