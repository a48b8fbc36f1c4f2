/*
 * Shows analysis rows one per module as they are added, while a caller keeps adding rows and polls
 * Abort to learn whether the user pressed OK or closed the window. Each Add fills a read-only grid
 * row, grows the window and pumps the message loop so the form stays responsive. Printing turns
 * the grid into fixed-width text pages with Print, and PrintReceiptPage draws them one by one for
 * the preview dialog. Double-clicking a row passes that row to the ModulDoubleClick subscribers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
	public partial class Form_Logdatenabfrageanalyse : Form
	{
		public delegate void AnalyseModulDoubleClick(object sender, DataGridViewRow Row);
		public event AnalyseModulDoubleClick ModulDoubleClick;

		/// <summary>
		/// Width recorded when the form is first shown, used as the base once the window stops
		/// growing in height.
		/// </summary>
		private int initialWidth;
		/// <summary>
		/// Set by the OK button or by closing the form, and never cleared here, so one instance
		/// reports Abort for the rest of its life.
		/// </summary>
		private bool abort;
		private int printPageNumber;
		private string[] printPages;
		private string standortbezeichnung = "";

		public Form_Logdatenabfrageanalyse()
		{
			InitializeComponent();
		}

		private void Button_OK_Click(object sender, EventArgs e)
		{
			Visible = false;
			abort = true;
		}

		/// <summary>
		/// Any DateTime equal to MinValue is shown as unknown, and so is the delta if either date
		/// is missing; the Standort name of the last added module is the one used in the print
		/// header.
		/// </summary>
		public void Add(Class_Sensoraktormodul Modul, DateTime SollAuslesedatum, DateTime IstAuslesedatum, string DE1)
		{
			standortbezeichnung = Modul.Standort.Bezeichnung;
			dataGridView_Logdatenanalyse.Rows.Add();
			DataGridViewRow Row = dataGridView_Logdatenanalyse.Rows[dataGridView_Logdatenanalyse.Rows.Count - 1];
			Row.Cells["Column_Seriennummer"].Value = Modul.SeriennummerToString(false);
			Row.Cells["Column_Bezeichnung"].Value = Modul.Bezeichnung;
			Row.Cells["Column_sollAuslesedatum"].Value = SollAuslesedatum == DateTime.MinValue ? language.Unbekannt : SollAuslesedatum.ToLocalTime().ToString();
			Row.Cells["Column_istAuslesedatum"].Value = IstAuslesedatum == DateTime.MinValue ? language.Unbekannt : IstAuslesedatum.ToLocalTime().ToString();
			Row.Cells["Column_de1"].Value = DE1;
			// Target minus actual, e.g. 10:00 target and 09:30 actual gives 00:30:00; negative
			// when the readout came late.
			TimeSpan HistoricalDiff = SollAuslesedatum - IstAuslesedatum;
			Row.Cells["Column_Delta"].Value = SollAuslesedatum == DateTime.MinValue || IstAuslesedatum == DateTime.MinValue ? language.Unbekannt : HistoricalDiff.ToString();
			// Grows by one row per call until 500 pixels, then widens to the stored width plus 17
			// instead.
			if (Height < 500)
				Height += Row.Height;
			else
				Width = initialWidth + 17;
			if (!Visible)
			{
				Show();
				// Captured after Show, so it is the width the window had on screen before any
				// widening.
				initialWidth = Width;
			}
			// Processes pending messages so the new row paints and the OK button can be clicked
			// while the caller is still in its loop.
			Application.DoEvents();
		}

		private void DataGridView_Logdatenanalyse_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Header clicks report a negative row index.
			if (e.RowIndex < 0)
				return;
			Global.WaitCursor = true;
			ModulDoubleClick?.Invoke(this, dataGridView_Logdatenanalyse.Rows[e.RowIndex]);
			Global.WaitCursor = false;
		}

		private void Button_print_Click(object sender, EventArgs e)
		{
			// Pages are built once per click, so rows added later only appear after clicking print
			// again.
			printPages = Print();
			printPageNumber = 0;
			PrintDocument pd = new PrintDocument
			{
				DocumentName = language.Form_Logdatenabfrageanalyse_Headline
			};
			pd.PrintPage += PrintReceiptPage;
			pd.DefaultPageSettings.Landscape = true;
			printPreviewDialog.Document = pd;
			printPageNumber = 0;
			printPreviewDialog.ShowDialog();
			printPageNumber = 0;
			pd.Dispose();
		}

		private void PrintReceiptPage(Object sender, PrintPageEventArgs e)
		{
			// draw string on paper
			e.Graphics.DrawString(printPages[printPageNumber], new Font("Courier New", 10), Brushes.Black, e.MarginBounds.X, e.MarginBounds.Y);

			// Advances to the next page and resets to zero after the last one, so the preview can
			// render the document again from page one.
			printPageNumber++;

			if (printPageNumber < printPages.Length)
			{
				e.HasMorePages = true;
			}
			else
			{
				e.HasMorePages = false;
				printPageNumber = 0;
			}
		}

		private string[] Print()
		{
			int maxLinesPerPage = 40;
			List<string> Pages = new List<string>();
			string header = language.Form_Logdatenabfrageanalyse_Headline + "\t\t" +
				language.Standort + ": " + standortbezeichnung + "\t\t" +
				language.Datum + ": " + DateTime.Now.ToString() + "\n\r\n\r" +
				dataGridView_Logdatenanalyse.Columns["Column_Seriennummer"].HeaderText + "\t\t" +
				dataGridView_Logdatenanalyse.Columns["Column_Bezeichnung"].HeaderText + "\t\t\t" +
				dataGridView_Logdatenanalyse.Columns["Column_sollAuslesedatum"].HeaderText + "\t\t" +
				dataGridView_Logdatenanalyse.Columns["Column_istAuslesedatum"].HeaderText + "\t\t" +
				dataGridView_Logdatenanalyse.Columns["Column_de1"].HeaderText + "\n\r";
			string Content = header;
			// Starts at 4 for the header lines at the top of each page; a page is closed after 37
			// rows, when n goes past 40.
			byte n = 4;
			foreach (DataGridViewRow Row in dataGridView_Logdatenanalyse.Rows)
			{
				Content += Row.Cells["Column_Seriennummer"].Value.ToString() + "\t" +
					Row.Cells["Column_Bezeichnung"].Value.ToString().PadRight(25) + "\t" +
					Row.Cells["Column_sollAuslesedatum"].Value.ToString().PadRight(23) + "\t" +
					Row.Cells["Column_istAuslesedatum"].Value.ToString().PadRight(23) + "\t" +
					Row.Cells["Column_de1"].Value.ToString() + "\n\r";
				n++;
				if (n > maxLinesPerPage)
				{
					Pages.Add(Content);
					// Every page repeats the title, location, current date and column headings.
					Content = header;
					n = 4;
				}
			}
			if (n > 0) Pages.Add(Content);
			// With no rows the page still holds the header; the placeholder text is used only if
			// no page was added.
			if (0 == Pages.Count) Pages.Add(language.Form_LogIt_Keine_Daten);
			return Pages.ToArray();
		}

		private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			try
			{
				PaintEventArgs paintEventArgs = new PaintEventArgs(e.Graphics, new Rectangle(new Point(0, 0), Size));
				InvokePaint(dataGridView_Logdatenanalyse, paintEventArgs);
			}
			catch (Exception Exception)
			{
				Global.Debug(Exception, Global.DebugRegion.None);
				if (MessageBox.Show(Exception.Message, "", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry)
					PrintDocument_PrintPage(sender, e);
			}
		}

		public bool HasData
		{
			get { return 0 < dataGridView_Logdatenanalyse.Rows.Count; }
		}

		public bool Abort
		{
			get { return abort; }
		}

		private void Form_Logdatenabfrageanalyse_FormClosing(object sender, FormClosingEventArgs e)
		{
			abort = true;
		}
	}
}
