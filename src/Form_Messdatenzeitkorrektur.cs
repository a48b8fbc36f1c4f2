/*
 * Dialog that collects a time range, a minute offset and a CSV file path for one module. Each
 * range end is the date of a date picker plus the time of day of a time picker, and the change
 * handlers push the other end so From never ends up after To. OK is enabled only while the text
 * box holds the path of an existing file.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
	public partial class Form_Messdatenzeitkorrektur : Form
	{
		private readonly Class_Modul mModul;

		public Form_Messdatenzeitkorrektur(Class_Modul Modul)
		{
			InitializeComponent();
			mModul = Modul;
			dateTimePicker_dateTo.Value = DateTime.Now.Date;
		}

		public DateTime From
		{
			get { return dateTimePicker_dateFrom.Value.Date + dateTimePicker_timeFrom.Value.TimeOfDay; }
			set
			{
				dateTimePicker_dateFrom.Value = value.Date;
				dateTimePicker_timeFrom.Value = value;
			}
		}
		public DateTime To
		{
			get { return dateTimePicker_dateTo.Value.Date + dateTimePicker_timeTo.Value.TimeOfDay; }
			set
			{
				// The date handler is detached while the date is set so this assignment does not
				// start the To-to-From correction again.
				dateTimePicker_dateTo.ValueChanged -= DateTimePicker_dateTo_ValueChanged;
				dateTimePicker_dateTo.Value = value.Date;
				dateTimePicker_dateTo.ValueChanged += DateTimePicker_dateTo_ValueChanged;
				dateTimePicker_timeTo.Value = value;
			}
		}
		public int Timeshift
		{
			// Cast to int drops any fraction; the designer limits the value to plus or minus
			// 100000.
			get { return (int)numericUpDown_timediff.Value; }
		}
		public string CSVfileName
		{
			get { return textBox_CSV_Datei.Text; }
		}

		public Class_Modul Modul
		{
			get { return mModul; }
		}

		private void DateTimePicker_dateFrom_ValueChanged(object sender, EventArgs e)
		{
			if (From > To)
				To = From;
		}

		private void DateTimePicker_timeFrom_ValueChanged(object sender, EventArgs e)
		{
			if (From > To)
				To = From;
		}

		private void DateTimePicker_timeTo_ValueChanged(object sender, EventArgs e)
		{
			if (To < From)
				From = To;
		}

		private void DateTimePicker_dateTo_ValueChanged(object sender, EventArgs e)
		{
			if (To < From)
				From = To;
		}

		private void TextBox_CSV_Datei_Click(object sender, EventArgs e)
		{
			GetCsvPath();
		}

		private void TextBox_CSV_Datei_DoubleClick(object sender, EventArgs e)
		{
			GetCsvPath();
		}

		private void TextBox_CSV_Datei_TextChanged(object sender, EventArgs e)
		{
			button_OK.Enabled = File.Exists(textBox_CSV_Datei.Text);
		}

		private void GetCsvPath()
		{
			openFileDialog.CheckFileExists = true;
			openFileDialog.CheckPathExists = true;
			openFileDialog.DefaultExt = "CSV";
			// Default file name is the serial number with its top four bits cleared, followed by
			// .CSV.
			openFileDialog.FileName = (mModul.Seriennummer & 0x0FFFFFFF).ToString() + ".CSV";
			openFileDialog.Filter = language.Form_Messdatenzeitkorrektur_Filter + "|" + openFileDialog.FileName;
			openFileDialog.Multiselect = false;
			openFileDialog.Title = language.Form_Messdatenzeitkorrektur_openFileHeader + " " + mModul.Bezeichnung;
			if (openFileDialog.ShowDialog(this) == DialogResult.Cancel)
				return;
			// Setting the text fires TextChanged, which enables OK.
			if (File.Exists(openFileDialog.FileName))
			{
				textBox_CSV_Datei.Text = openFileDialog.FileName;
			}
		}
	}
}
