/*
 * Builds report files for a project or site tree node from the ADODB table T_LogMessdaten. The
 * output is either an annual PDF with one chart page per enabled channel plus overview table
 * pages, or Excel workbooks written through Office interop, with an overview sheet followed by
 * data sheets, charts and optional carpet images. The constructor does all the work: it stores the
 * options, creates the output folder, derives the target path and calls YearlyReport,
 * CreateMonthReportExcelList or CreateSiteReport. Records are read ordered by Zeitstempel, grouped
 * into time buckets or windows, passed through SkalierterWert for display, and collected into
 * AverageBuilder objects or per-channel arrays that later become overview rows, together with
 * message counts from CountReport. The static cancel flag is cleared by the constructor, set by
 * Cancel, and polled in the long loops, which call DoEvents so the UI can set it.
 */
using ADODB;
using Microsoft.Office.Interop.Excel;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
	/// <summary>
	/// One instance is one report run; every option is fixed in readonly fields before the
	/// constructor starts writing, and the nested MKList types hold the channel compositions used
	/// by the Excel channel definition path.
	/// </summary>
	public class Report
	{
		public enum ReportType : int { TimeFrame, Annual }
		/// <summary>
		/// The numeric order matters: TimeSelectString is indexed with (int)timeSelect, so a new
		/// member must be added at the same position in that array.
		/// </summary>
		public enum TimeSelect : int { Benutzerdefiniert, Alle_Messdaten, Alle_Messdaten_in_einem_Worksheet, Stündlich, Alle_30_Minuten }
		/// <summary>
		/// The numeric value is used as an index into the bucket table {0, 5, 15, 30, 60} and the
		/// master window table {15, 15, 45, 90, 180}, so those arrays must follow this order.
		/// </summary>
		public enum TimeFrame : int { alle_Werte, _5_Minuten, _15_Minuten, _30_Minuten, _60_Minuten }
		/// <summary>
		/// Static and shared by all instances: Cancel sets it and the next constructor clears it,
		/// so a cancel stops whatever report is running at that moment.
		/// </summary>
		private static bool cancel = false;

		/// <summary>
		/// Same order as the TimeSelect members; the entry is written into the sheet header as the
		/// text for the chosen time selection.
		/// </summary>
		private readonly string[] TimeSelectString = { language.Benutzerdefiniert, language.Alle_Messdaten, language.Alle_Messdaten_in_einem_Worksheet, language.Stuendlich, language.Alle_30_Minuten };

		private readonly TreeNode node;
		private readonly string filePath;
		private readonly ReportType reportType;
		private readonly List<Class_Messkanal.KANALTYP> enabledChannelList;
		private readonly DateTime fromDate;
		private readonly DateTime toDate;
		private readonly TimeSelect timeSelect;
		private readonly TimeFrame timeFrame;
		private readonly List<TimeSpan> userDefTimes;
		private readonly bool limitViolation;
		private readonly bool carpetPlot;
		private readonly bool seriesReport;

		/// <summary>
		/// The constructor runs the whole report synchronously on the calling thread, including
		/// message boxes and Excel automation; when it returns, the files are written or the run
		/// was abandoned.
		/// </summary>
		public Report(TreeNode Node, string FilePath, ReportType ReportType, List<Class_Messkanal.KANALTYP> EnabledChannelList, bool SeriesReport, DateTime FromDate, DateTime ToDate, TimeSelect TimeSelect, TimeFrame TimeFrame, List<TimeSpan> UserDefTimes, bool ExcelChannelDef, MKList ExcelMkList, bool LimitViolation, bool CarpetPlot)
		{
			cancel = false;
			node = Node;
			filePath = FilePath;
			reportType = ReportType;
			enabledChannelList = EnabledChannelList;
			fromDate = FromDate;
			toDate = ToDate;
			timeSelect = TimeSelect;
			timeFrame = TimeFrame;
			limitViolation = LimitViolation;
			carpetPlot = CarpetPlot;
			userDefTimes = UserDefTimes;
			seriesReport = SeriesReport;

			try
			{
				// For site reports FilePath is a file, so its directory is created; for project
				// reports FilePath is used as a folder, and this creates its parent while
				// DateToPath or Excel create the rest.
				Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			}
			catch (Exception exc)
			{
				Global.Debug(exc);
				// Without the output folder nothing is written; the error is shown with the node
				// path as caption and the constructor returns before any report method runs.
				MessageBox.Show(exc.Message, language.MonthReport + " " + Node.FullPath);
				return;
			}

			// The annual PDF path ignores the node type and the Excel channel definition; the
			// channels come from Class_Messkanal.ChildChannels of the node.
			if (reportType == ReportType.Annual)
			{
				if (SeriesReport)
				{
					// A series report gets the year and month of ToDate in local time inserted
					// before the extension, so Bericht.pdf becomes Bericht_yyyy_MM.pdf and each
					// run of a series keeps its own file.
					filePath = Path.GetDirectoryName(filePath) + "\\" + Path.GetFileNameWithoutExtension(filePath) + "_" + ToDate.ToLocalTime().ToString("yyyy_MM") + Path.GetExtension(filePath);
				}
				YearlyReport();
				return;
			}

			// For a project node, filePath names a folder and one workbook per site is written
			// into it.
			if (Node is Class_Projekt prj)
			{
				if (ExcelChannelDef)
				{
					if (SeriesReport)
					{
						// Series reports put each run into a subfolder named after the day of
						// toDate, so later runs do not overwrite earlier workbooks.
						filePath = DateToPath(filePath);
					}
					CreateMonthReportExcelList(ExcelMkList);
				}
				else
				{
					if (SeriesReport)
					{
						filePath = DateToPath(filePath);
					}
					// The foreach casts every child node to Class_Standort, so the project's child
					// nodes are expected to be sites.
					foreach (Class_Standort subNode in Node.Nodes)
					{
						// Workbook names follow project_site.xls, the same pattern
						// CreateMonthReportExcelList uses for its files.
						CreateSiteReport(filePath + "\\" + prj.Bezeichnung + "_" + subNode.Bezeichnung + ".xls", subNode);
						// Checked after each site, so a cancel finishes the current workbook and
						// skips the remaining sites.
						if (cancel)
						{
							break;
						}
					}
				}
			}
			else if (Node is Class_Standort site)
			{
				// With a channel definition, CreateMonthReportExcelList walks the project's sites
				// and keeps only this one because node is a Class_Standort.
				if (ExcelChannelDef)
				{
					if (SeriesReport)
					{
						filePath = DateToPath(filePath);
					}
					CreateMonthReportExcelList(ExcelMkList);
				}
				else
				{
					if (SeriesReport)
					{
						// Same year-month suffix as the annual series path, applied to the single
						// workbook file of this site.
						filePath = Path.GetDirectoryName(filePath) + "\\" + Path.GetFileNameWithoutExtension(filePath) + "_" + ToDate.ToLocalTime().ToString("yyyy_MM") + Path.GetExtension(filePath);
					}
					CreateSiteReport(filePath, site);
				}
			}
		}

		/// <summary>
		/// Appends a folder named yyyy_MM_dd from toDate in local time and creates it;
		/// CreateDirectory does nothing when it already exists, so repeated runs on the same day
		/// share the folder.
		/// </summary>
		private string DateToPath(string FilePath)
		{
			FilePath = FilePath + "\\" + toDate.ToLocalTime().ToString("yyyy_MM_dd");
			Directory.CreateDirectory(FilePath);

			return FilePath;
		}

		/// <summary>
		/// Counts the messages shown in the main form's message grid for this channel within the
		/// report range and returns four counts: [Warnung without Unterschreitung... see index
		/// rule] indexed 0 Warnung+Unterschreitung, 1 Warnung otherwise, 2 Alarm+Unterschreitung, 3
		/// Alarm otherwise, the same order as overview columns 4 to 7.
		/// </summary>
		private int[] CountReport(Class_Messkanal mk)
		{
			int[] ret = new int[4];
			// Only rows currently loaded in the UI grid are seen; messages not in that grid are
			// not counted.
			foreach (DataGridViewRow row in Global.Form_LogIt.dataGridView_meldungen.Rows)
			{
				if ((string)row.Cells["Column_Meldung_Seriennummer"].Value != mk.Modul.SeriennummerToString(false))
				{
					continue;
				}

				if ((string)row.Cells["Column_Meldung_Kanal"].Value != mk.Bezeichnung)
				{
					continue;
				}

				// Rows whose timestamp text does not parse are skipped rather than counted.
				if (!DateTime.TryParse((string)row.Cells["Column_Meldung_Zeitstempel"].Value, out DateTime t))
				{
					continue;
				}

				// Only rows whose text contains the Form_LogIt_Meldungen_kommend marker are
				// counted.
				if (!((string)row.Cells["Column_Meldung_Meldung"].Value).Contains(language.Form_LogIt_Meldungen_kommend))
				{
					continue;
				}

				// The report bounds are converted to local time before comparing with the parsed
				// grid timestamps; both bounds are inclusive.
				if (t < fromDate.ToLocalTime())
				{
					continue;
				}

				if (t > toDate.ToLocalTime())
				{
					continue;
				}

				if ((string)row.Cells["Column_Meldung_Standort"].Value != mk.Modul.Standort.Bezeichnung)
				{
					continue;
				}

				if ((string)row.Cells["Column_Meldung_Projekt"].Value != mk.Modul.Standort.Projekt.Bezeichnung)
				{
					continue;
				}

				// The text must contain language.Warnung or language.Alarm; other message kinds
				// are ignored.
				if (!(((string)row.Cells["Column_Meldung_Meldung"].Value).Contains(language.Warnung) || ((string)row.Cells["Column_Meldung_Meldung"].Value).Contains(language.Alarm)))
				{
					continue;
				}

				// And it must contain one of the two Form_LogIt_Grenzwert texts; other messages of
				// the channel do not count.
				if (!(((string)row.Cells["Column_Meldung_Meldung"].Value).Contains(language.Form_LogIt_Grenzwertüberschreitung) || ((string)row.Cells["Column_Meldung_Meldung"].Value).Contains(language.Form_LogIt_Grenzwertunterschreitung)))
				{
					continue;
				}

				// Index = (Warnung ? 0 : 2) + (Unterschreitung ? 0 : 1); for example an Alarm row
				// containing Unterschreitung goes to 2 + 0 = 2, a Warnung row without it to 0 + 1
				// = 1.
				ret[(((string)row.Cells["Column_Meldung_Meldung"].Value).Contains(language.Warnung) ? 0 : 2) +
					(((string)row.Cells["Column_Meldung_Meldung"].Value).Contains(language.Unterschreitung) ? 0 : 1)]++;
			}

			return ret;
		}

		/// <summary>
		/// Inserts the logo image at the top left of the sheet; any failure is only logged, so the
		/// sheet is then written without a logo.
		/// </summary>
		private static void SetLogo(Worksheet Worksheet)
		{
			try
			{
				// The resource is written to the temp folder once and reused by later sheets and
				// runs, since AddPicture needs a file path.
				string logoFile = Path.Combine(Path.GetTempPath(), "SeldarelLogo.bmp");
				if (!File.Exists(logoFile))
				{
					Properties.Resources.Logo.Save(logoFile);
				}

				// Position 10,10 and size 90 by 73 points, linked copy off and saved with the
				// document on.
				Worksheet.Shapes.AddPicture(logoFile, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, 10, 10, 90, 73);
			}
			catch (Exception exc)
			{
				Global.Debug(exc);
			}
		}

		/// <summary>
		/// Returns the quarter-hour slot of the day, 0 to 95; for example 13:47 is 827 minutes, 827
		/// / 15 = 55.13, cast to 55.
		/// </summary>
		private static byte QHour(DateTime zeitstempel)
		{
			return (byte)(zeitstempel.TimeOfDay.TotalMinutes / 15);
		}

		/// <summary>
		/// For each channel in degrees Celsius, averages the recordset values per day and quarter
		/// hour, draws them with Class_Carpet, saves a JPEG, inserts it into the sheet below the
		/// chart and deletes the file again. Errors are only logged, so a failed image leaves the
		/// rest of the sheet intact.
		/// </summary>
		private void DoCarpetPlot(Recordset showDatenRs, List<Class_Messkanal> mkl, Worksheet Worksheet, float xPos)
		{
			try
			{
				// The carpetPlot option is checked here, so callers can call this unconditionally.
				if (!carpetPlot)
				{
					return;
				}
				if (mkl.Count == 0)
				{
					return;
				}

				// The first image goes to y = 41 + 590 + 10 = 641 points, the next to 1241,
				// because yPos grows by panel height plus 10 before each insert.
				float yPos = 41;
				// The panel size fixes the rendered bitmap size and is reused as the picture size
				// in the sheet.
				Panel panel = new Panel { Width = 948, Height = 590 };
				Class_Carpet teppich = new Class_Carpet(panel);
				// The sharpen level comes from the registry; when it is not stored, 0 is used.
				if (!Global.RegistryGetOptionValue(out int CarpetSharpen, Global.RegKey.LAST_SELECTED_CARPET_SHARPEN))
				{
					CarpetSharpen = 0;
				}
				Class_Carpet.ScaleType scaleType = Class_Carpet.ScaleType.LimitScale;
				// Only the stored text "Anzeigenskala" selects the display scale; any other value,
				// or none, keeps the limit scale.
				if (Global.RegistryGetOption(Global.RegKey.LAST_SELECTED_CARPET_PLOT_TYPE) == "Anzeigenskala")
				{
					scaleType = Class_Carpet.ScaleType.DisplayScale;
				}

				foreach (Class_Messkanal mk in mkl)
				{
					if (mk.Einheit != Class_Messkanal.EINHEIT.GradCelsius)
					{
						continue;
					}

					// The recordset passed in holds all channels of the sheet; the filter narrows
					// it to this channel and RecordCount then counts only its records.
					showDatenRs.Filter = "KanalID = " + mk.ID;

					if (showDatenRs.RecordCount == 0)
					{
						continue;
					}

					double N = 0;
					DateTime NKey = DateTime.MinValue;
					byte lastHour = 0;
					DateTime Day = DateTime.MinValue;
					ushort runningAvg = 0;

					// The caller has already read the recordset to its end, so it is rewound
					// before the channel's values are read.
					showDatenRs.MoveFirst();
					// The first timestamp, before local conversion, sets the start passed to Init.
					DateTime zeitstempel = (DateTime)showDatenRs.Fields["Zeitstempel"].Value;
					teppich.Init(zeitstempel, mk, scaleType, (byte)CarpetSharpen, true);
					while (!showDatenRs.EOF)
					{
						if (cancel)
						{
							break;
						}

						try
						{
							NKey = ((DateTime)showDatenRs.Fields["Zeitstempel"].Value).ToLocalTime();
						}
						catch (Exception exc)
						{
							Global.Debug(exc);
							showDatenRs.MoveNext();
							continue;
						}

						// Day still at MinValue means the first readable record: it opens the
						// first bucket without flushing anything.
						if (Day == DateTime.MinValue)
						{
							lastHour = QHour(NKey);
							Day = new DateTime(NKey.Year, NKey.Month, NKey.Day);
						}

						// A new quarter hour or a new date closes the current bucket and adds its
						// mean N / runningAvg for that day and slot to the carpet.
						if (lastHour != QHour(NKey) || Day != NKey.Date)
						{
							teppich.Add(Day, lastHour, N / runningAvg);
							runningAvg = 0;
							N = 0;
							lastHour = QHour(NKey);
							Day = new DateTime(NKey.Year, NKey.Month, NKey.Day);
						}

						// Values are scaled before averaging, so the carpet shows SkalierterWert
						// values, unlike the raw values stored in AverageBuilder.
						N += mk.SkalierterWert((double)showDatenRs.Fields["Wert"].Value);
						runningAvg++;
						showDatenRs.MoveNext();
					}
					// The loop only flushes on a change, so the last bucket is added here.
					teppich.Add(Day, lastHour, N / runningAvg);
					panel.Visible = true;
					teppich.Refresh();
					teppich.Save(Global.MyDocuments + "\\carpet");
					// The same file name is reused for each channel, which is why it is deleted
					// right after being inserted.
					Worksheet.Shapes.AddPicture(Global.MyDocuments + "\\carpet.jpg", Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, xPos, yPos += panel.Height + 10, panel.Width, panel.Height);
					panel.Visible = false;
					File.Delete(Global.MyDocuments + "\\carpet.jpg");
					if (cancel)
					{
						break;
					}

					// The carpet is cleared before the next channel; Init is called again for it
					// with that channel's first timestamp.
					teppich.Clear(mk, Class_Carpet.ScaleType.DisplayScale);
				}
			}
			catch (Exception exc)
			{
				Global.Debug(exc);
			}
		}

		/// <summary>
		/// Appends one overview row per channel ID in Avg below the last used cell, then autofits
		/// from header row 10 and selects the sheet so it is the active sheet when the workbook
		/// opens. With Avg null only the autofit and select run; the all-data path has already
		/// written its rows through AddAbridgment.
		/// </summary>
		private void FinishAbridgmentSheet(Worksheet abridgmentSheet, AverageBuilder Avg = null)
		{
			// The last used cell is row 10 after PrepareAbridgmentSheet, so the first channel row
			// is 11.
			int row = abridgmentSheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell).Row;
			if (Avg != null)
			{
				foreach (long id in Avg.ChIdList)
				{
					// IDs whose channel is no longer found in the project are skipped without a
					// row.
					Class_Messkanal mk = Class_Projekt.Get(node).GetChannel(id);
					if (mk == null)
					{
						continue;
					}

					AverageBuilder.AvgSet a = Avg.GetAvgSet(id);
					int[] alm = CountReport(mk);

					row++;
					abridgmentSheet.Cells[row, 1] = mk.ModulSlashName;
					abridgmentSheet.Cells[row, 2] = mk.Einheit_ToLocalString();
					abridgmentSheet.Cells[row, 3] = a.AvgCnt;
					abridgmentSheet.Cells[row, 4] = alm[0];
					abridgmentSheet.Cells[row, 5] = alm[1];
					abridgmentSheet.Cells[row, 6] = alm[2];
					abridgmentSheet.Cells[row, 7] = alm[3];
					// Min, mean and max are written only when the channel had values; otherwise
					// those cells stay empty while the counts are still written.
					if (a.AvgCnt>0)
					{
						abridgmentSheet.Cells[row, 8] = mk.SkalierterWert(a.MinVal);
						abridgmentSheet.Cells[row, 9] = mk.SkalierterWert(a.Avg);
						abridgmentSheet.Cells[row, 10] = mk.SkalierterWert(a.MaxVal);
					}
					// Alternating shading by row parity: row 11 gets LightGray, row 12 White.
					abridgmentSheet.get_Range(abridgmentSheet.Cells[row, 1], abridgmentSheet.Cells[row, 10]).Interior.Color = row % 2 == 0 ? System.Drawing.Color.White : System.Drawing.Color.LightGray;
				}
			}
			// Autofit covers the header row and all channel rows, columns A to J.
			abridgmentSheet.get_Range(abridgmentSheet.Cells[10, 1], abridgmentSheet.Cells[row, 10]).Columns.AutoFit();
			// Selecting the sheet at the end makes the overview the visible sheet after saving.
			abridgmentSheet.Select();
		}

		/// <summary>
		/// Writes the overview rows for one module of the all-data path. The arrays are parallel to
		/// mkList by position: k counts along with the foreach, so they must have been filled in
		/// the same channel order.
		/// </summary>
		private void AddAbridgment(Workbook Workbook, List<Class_Messkanal> mkList, int[] allAvgCnt, double[] allAvgSum, double[] allMinVal, double[] allMaxVal)
		{
			if (mkList.Count == 0)
			{
				return;
			}

			// The overview is the first worksheet; data sheets are always added after the last
			// one.
			Worksheet a = (Worksheet)Workbook.Worksheets[1];
			// Starts after the last used row so rows from earlier modules are kept.
			int row = a.Cells.SpecialCells(XlCellType.xlCellTypeLastCell).Row;
			int k = -1;
			foreach (Class_Messkanal mk in mkList)
			{
				row++;
				k++;
				int[] alm = CountReport(mk);
				a.Cells[row, 1] = mk.ModulSlashName;
				a.Cells[row, 2] = mk.Einheit_ToLocalString();
				a.Cells[row, 3] = allAvgCnt[k];
				a.Cells[row, 4] = alm[0];
				a.Cells[row, 5] = alm[1];
				a.Cells[row, 6] = alm[2];
				a.Cells[row, 7] = alm[3];
				// Min and max are raw values scaled here; the mean is sum / count of raw values,
				// then scaled.
				if (allAvgCnt[k] > 0)
				{
					a.Cells[row, 8] = mk.SkalierterWert(allMinVal[k]);
					a.Cells[row, 9] = mk.SkalierterWert(allAvgSum[k] / allAvgCnt[k]);
					a.Cells[row, 10] = mk.SkalierterWert(allMaxVal[k]);
				}
				// Same parity shading as FinishAbridgmentSheet.
				a.get_Range(a.Cells[row, 1], a.Cells[row, 10]).Interior.Color = row % 2 == 0 ? System.Drawing.Color.White : System.Drawing.Color.LightGray;
			}
		}

		/// <summary>
		/// Lays out the overview sheet: logo, title, project, site and period in column D/E from
		/// row 3, and the table heading in row 10 with the same ten columns that
		/// FinishAbridgmentSheet and AddAbridgment fill.
		/// </summary>
		private void PrepareAbridgmentSheet(Class_Standort Standort, Worksheet abridgmentSheet)
		{
			abridgmentSheet.Name = language.Uebersicht;
			SetLogo(abridgmentSheet);
			// Row 3 gets the title, rows 4 to 6 project, site and period.
			int row = 3;
			abridgmentSheet.Cells[row++, 4] = language.Uebersicht;
			abridgmentSheet.Cells[row, 4] = language.Projekt;
			abridgmentSheet.Cells[row++, 5] = Standort.Projekt.Bezeichnung;
			abridgmentSheet.Cells[row, 4] = language.Standort;
			abridgmentSheet.Cells[row++, 5] = Standort.Bezeichnung;
			abridgmentSheet.Cells[row, 4] = language.Zeitraum;
			abridgmentSheet.Cells[row++, 5] = fromDate.ToLocalTime().ToString() + " – " + toDate.ToLocalTime().ToString();
			// The heading is fixed at row 10; the fill methods append after the last used cell,
			// which is this row at first.
			row = 10;
			abridgmentSheet.Cells[row, 1] = language.Messkanal;
			abridgmentSheet.Cells[row, 2] = language.Form_LogIt_Einheit;
			abridgmentSheet.Cells[row, 3] = language.Messwerte;
			abridgmentSheet.Cells[row, 4] = language.Warnung + " " + language.Unterschreitung;
			abridgmentSheet.Cells[row, 5] = language.Warnung + " " + language.Ueberschreitung;
			abridgmentSheet.Cells[row, 6] = language.Alarm + " " + language.Unterschreitung;
			abridgmentSheet.Cells[row, 7] = language.Alarm + " " + language.Ueberschreitung;
			abridgmentSheet.Cells[row, 8] = language.Minimum;
			abridgmentSheet.Cells[row, 9] = language.Mittelwert;
			abridgmentSheet.Cells[row, 10] = language.Maximum;
			// Wrap lets the two-word headings of columns D to G fit the narrow width set below.
			abridgmentSheet.get_Range("A10", "J10").WrapText = true;
			abridgmentSheet.get_Range("A10", "J10").Interior.Color = System.Drawing.Color.LimeGreen;
			abridgmentSheet.get_Range("D:G").ColumnWidth = 16;
			// Rows 11 to 500 of the four count columns get a rule that shows counts above 0 in
			// red; rows below 500 are not covered.
			Microsoft.Office.Interop.Excel.Range r = abridgmentSheet.get_Range("D11:G500");
			r.FormatConditions.Add(XlFormatConditionType.xlCellValue, XlFormatConditionOperator.xlGreater, 0);
			((FormatCondition)r.FormatConditions[1]).Font.Color = XlRgbColor.rgbRed;
		}

		/// <summary>
		/// Writes the annual PDF: overview pages are created first, then one chart page per enabled
		/// channel with data, then the overview pages are filled once all values are collected. The
		/// progress bar is reset to 0 at the end even after an error, which is only logged.
		/// </summary>
		private void YearlyReport()
		{
			try
			{
				Global.actionList.Add(language.Jahresbericht + " " + node.FullPath);
				Class_Projekt proj = Class_Projekt.Get(node);
				// The PdfSharp font resolver is global; it is only set when none is installed yet.
				PdfSharp.Fonts.GlobalFontSettings.FontResolver ??= new FontResolver();
				// The document is bound to filePath and written by Close below.
				PdfDocument pdfBericht = new PdfDocument(filePath);
				pdfBericht.SecuritySettings.OwnerPassword = "owner";
				pdfBericht.Info.Author = "AlnoNex LogIt " + proj.Bezeichnung;
				pdfBericht.Info.Creator = "AlnoNex LogIt";
				pdfBericht.Info.Title = "Report " + proj.Bezeichnung;

				AverageBuilder AllAvg = new AverageBuilder();
				const int PageWidth = 5000;

				if (proj.Datenbank == null)
				{
					MessageBox.Show(language.DBOpen_Failed);
					return;
				}

				// ChildChannels returns all channels under the node, enabled or not.
				List<Class_Messkanal> tmpChannels = Class_Messkanal.ChildChannels(node);
				List<XGraphics> xGrfx = new List<XGraphics>();
				// One overview page per started block of 25 channels: 60 channels give 60 / 25 =
				// 2, so i runs 0 to 2 and three pages are made. The count uses all child channels,
				// not only enabled ones.
				for (int i = 0; i <= tmpChannels.Count / 25; i++)
				{
					xGrfx.Add(NewPdfPage(pdfBericht, PageWidth));
				}

				int ProgressPos = 0;
				foreach (Class_Messkanal mk in tmpChannels)
				{
					// The +1 in the divisor keeps the bar below 100 until the end; channel 3 of 9
					// shows 100 * 3 / 10 = 30.
					Global.SetProgressBar(100.0 * ++ProgressPos / (tmpChannels.Count + 1));
					// Only channels whose Kanaltyp is enabled get a page and an overview row.
					if (enabledChannelList.Contains(mk.Kanaltyp))
					{
						// The ID is registered before the page is drawn, and DrawPdfAvgPage lists
						// the channels from ChIdList.
						AllAvg.Add(mk.ID);
						DrawPdfPage(proj.Datenbank, mk, pdfBericht, AllAvg, PageWidth);
					}
				}
				// Overview pages are filled last because their values come from the Avg entries
				// collected while drawing the channel pages.
				DrawPdfAvgPage(AllAvg, xGrfx, PageWidth);
				Global.SetProgressBar(100);
				pdfBericht.Close();
				// Single reports are opened with the associated viewer; series reports are only
				// written.
				if (!seriesReport)
				{
					Process.Start(filePath);
				}
			}
			catch (Exception exc)
			{
				Global.Debug(exc);
			}
			finally
			{
				Global.actionList.Remove(language.Jahresbericht + " " + node.FullPath);
			}
			// Runs after the finally block, so the bar is cleared on both success and logged
			// error.
			Global.SetProgressBar(0);
		}

		/// <summary>
		/// make another page
		/// </summary>
		private XGraphics NewPdfPage(PdfDocument pdfBericht, int PageWidth)
		{
			// With width 5000 the height is 5000 / 1.41421 = 3535.5, rounded to 3536, the A-series
			// ratio.
			int PageHeight = (int)Math.Round(PageWidth / Math.Sqrt(2));
			PdfPage pdfPage = pdfBericht.AddPage();
			// The media box is set portrait, 3536 wide and 5000 high, and rotated by 90 degrees so
			// the page shows in landscape.
			pdfPage.Height = PageWidth;
			pdfPage.Width = PageHeight;
			// The returned XGraphics stays valid for drawing until the document is closed, which
			// YearlyReport relies on for the overview pages.
			pdfPage.Rotate = 90;
			return XGraphics.FromPdfPage(pdfPage);
		}

		#region DrawPdfPage(ADODB.Connection db, Class_Messkanal mk, PdfDocument pdfBericht, AverageBuilder Avg, int PageWidth)

		/// <summary>
		/// draw the page of one channel
		/// </summary>
		private void DrawPdfPage(Connection db, Class_Messkanal mk, PdfDocument pdfBericht, AverageBuilder Avg, int PageWidth)
		{
			// With PageWidth 5000: PageHeight 3536, GraphWidth 4600, Xoffset 1150, GraphTop 780,
			// GraphLeft 400, GraphBottom 2056 and GraphRight 4400. The last two are passed to
			// PdfGraphPoint as the plot height and width, so the plot spans x 400 to 4800 and y
			// 780 to 2836.
			int PageHeight = (int)Math.Round(PageWidth / Math.Sqrt(2));
			int MarginLeft = 200;
			int MarginRight = 200;
			int MarginUp = 200;
			int MarginDown = 200;
			// The header table spans the page between the 200-unit margins.
			int GraphWidth = PageWidth - MarginLeft - MarginRight;
			int GraphHeight = PageHeight - MarginUp - MarginDown;
			int FontSize = 60;
			int Gap = 10;
			int TextOffsetX = 5 + FontSize;
			int Yoffset = 80;
			int yLines = 6;
			int xFelder = 4;
			// The header table has four columns of 1150 units each.
			int Xoffset = GraphWidth / xFelder;
			// The plot starts below the six header rows of 80 units plus a 100-unit gap.
			int GraphTop = MarginUp + Yoffset * yLines + 100;
			int GraphLeft = MarginLeft + 200;
			// Used as the plot height, not as a bottom coordinate.
			int GraphBottom = GraphHeight - GraphTop - MarginDown - 100;
			// Used as the plot width, not as a right coordinate.
			int GraphRight = PageWidth - MarginRight - GraphLeft;

			double ValueMax = double.MinValue;
			double ValueMin = double.MaxValue;
			double ValueSum = 0;
			uint ValueCnt = 0;
			double ValueBase = mk.graphScale.MinYValue;
			double ValueSpan = mk.graphScale.MaxYValue - ValueBase;
			// The time axis maps the whole report range onto the plot width.
			var totalSeconds = (toDate - fromDate).TotalSeconds;
			int FontSizeGraph = 50;

			// Number of months from fromDate up to toDate inclusive: January to December of one
			// year gives toDate plus one month in the next January, (1 * 12) + 1 - 1 = 12.
			int xLineCount = ((toDate.AddMonths(1).Year - fromDate.Year) * 12) + toDate.AddMonths(1).Month - fromDate.Month;
			Recordset MesswerteRs = new Recordset();

			// Selects this channel's records between fromDate and toDate, both inclusive at
			// one-second resolution, ordered by time as the line drawing below requires.
			string SQLstr = $"T_LogMessdaten WHERE KanalID = {mk.ID} AND (DateDiff(\"s\",[Zeitstempel], '{fromDate.ToString()}') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '{toDate.ToString()}') >= 0) order by Zeitstempel";
			if (!DB.RsOpen(db, MesswerteRs, SQLstr))
			{
				Global.Debug("Unable to open " + SQLstr);
				return;
			}

			// A channel without records gets no page; its ID is already in Avg, so it still gets
			// an overview row with count 0.
			if (MesswerteRs.RecordCount == 0)
			{
				MesswerteRs.Close();
				return;
			}

			XPdfFontOptions pdfOptions = new XPdfFontOptions(PdfFontEncoding.WinAnsi, PdfFontEmbedding.Always);
			XFont Schriftart1 = new XFont("Times New Roman", FontSize, XFontStyleEx.Regular, pdfOptions);
			XFont Schriftart1Graph = new XFont("Times New Roman", FontSizeGraph, XFontStyleEx.Regular, pdfOptions);
			// The page is created only after data is known to exist.
			XGraphics pdfGrafik = NewPdfPage(pdfBericht, PageWidth);
			// The header frame is six rows of 80 units; the vertical separators start at the
			// second row, so the first row holds the channel name across the full width.
			pdfGrafik.DrawRectangle(XPens.Black, XBrushes.Transparent, MarginLeft, MarginUp, GraphWidth, Yoffset * yLines);
			for (int j = 1; j < yLines; j++)
			{
				pdfGrafik.DrawLine(XPens.Black, MarginLeft, MarginUp + j * Yoffset, PageWidth - MarginRight, MarginUp + j * Yoffset);
			}
			for (int j = 1; j < xFelder; j++)
			{
				pdfGrafik.DrawLine(XPens.Black, MarginLeft + Xoffset * j, MarginUp + Yoffset, MarginLeft + Xoffset * j, MarginUp + yLines * Yoffset);
			}

			pdfGrafik.DrawString(mk.FullSlashName, Schriftart1, XBrushes.Black, MarginLeft + Gap, MarginUp + TextOffsetX);
			pdfGrafik.DrawString(language.Startzeit + ": " + fromDate.ToLocalTime().ToString("G"), Schriftart1, XBrushes.Black, MarginLeft + Gap, MarginUp + TextOffsetX + Yoffset);
			pdfGrafik.DrawString(language.Endzeit + ": " + toDate.ToLocalTime().ToString("G"), Schriftart1, XBrushes.Black, MarginLeft + Gap, MarginUp + TextOffsetX + Yoffset * 2);
			pdfGrafik.DrawString(language.Messpunkte + ": " + MesswerteRs.RecordCount.ToString(), Schriftart1, XBrushes.Black, MarginLeft + Gap, MarginUp + TextOffsetX + Yoffset * 3);
			pdfGrafik.DrawString(language.Form_LogIt_Seriennummer + ": " + mk.Modul.SeriennummerToPointedString(), Schriftart1, XBrushes.Black, MarginLeft + Gap, MarginUp + TextOffsetX + Yoffset * 4);
			pdfGrafik.DrawString(language.Genauigkeit + ": " + mk.Accuracy, Schriftart1, XBrushes.Black, MarginLeft + Gap, MarginUp + TextOffsetX + Yoffset * 5);
			pdfGrafik.DrawString(language.Erstellungsdatum + ": " + DateTime.Now.ToString("d"), Schriftart1, XBrushes.Black, MarginLeft + Gap + Xoffset, MarginUp + TextOffsetX + Yoffset);
			// PageCount already includes this page, so it is this page's number.
			pdfGrafik.DrawString(language.Seite + ": " + pdfBericht.PageCount.ToString(), Schriftart1, XBrushes.Black, MarginLeft + Gap + (Xoffset * 3), MarginUp + TextOffsetX + Yoffset);

			pdfGrafik.DrawRectangle(XPens.Black, XBrushes.Transparent, GraphLeft, GraphTop, GraphRight, GraphBottom);

			// Ranges over 182 days get ticks every (xLineCount - 1) / 12 + 1 months: 12 months
			// give 1, 24 months give 23 / 12 + 1 = 2.
			if (totalSeconds > TimeSpan.FromDays(182).TotalSeconds)
			{
				for (DateTime j = fromDate; j <= toDate; j = j.AddMonths((xLineCount - 1) / 12 + 1))
				{
					double XText = PdfGraphPoint(fromDate, j, 0, totalSeconds, GraphLeft, GraphTop, GraphBottom, GraphRight, 0, 100).X;
					pdfGrafik.DrawLine(XPens.Black, XText, GraphTop + GraphBottom, XText, GraphTop + GraphBottom + 30);
					pdfGrafik.DrawString(j.ToLocalTime().ToString("d"), Schriftart1Graph, XBrushes.Black, XText - pdfGrafik.MeasureString(j.ToLocalTime().ToString("d"), Schriftart1Graph).Width / 2, GraphTop + GraphBottom + TextOffsetX + 30);
				}
			}
			else
			{
				// Shorter ranges get ticks every xsteps weeks, xsteps = days / 7 / 12 + 1 in
				// integer steps: 90 days gives 12 / 12 + 1 = 2, so ticks every 14 days; 30 days
				// gives 1.
				int xsteps = (int)(((int)totalSeconds / (24 * 3600) / 7) / 12) + 1;
				for (DateTime j = fromDate; j <= toDate; j = j.AddDays(xsteps * 7))
				{
					double XText = PdfGraphPoint(fromDate, j, 0, totalSeconds, GraphLeft, GraphTop, GraphBottom, GraphRight, 0, 100).X;
					pdfGrafik.DrawLine(XPens.Black, XText, GraphTop + GraphBottom, XText, GraphTop + GraphBottom + 30);
					pdfGrafik.DrawString(j.ToLocalTime().ToString("d"), Schriftart1Graph, XBrushes.Black, XText - pdfGrafik.MeasureString(j.ToLocalTime().ToString("d"), Schriftart1Graph).Width / 2, GraphTop + GraphBottom + TextOffsetX + 30);
				}
			}

			var pdfLinien = XPens.LightGray.Clone();
			pdfLinien.DashPattern = new double[] { 5, 50, 50, 50 };
			pdfLinien.Width = 0.1;
			// Five grid steps of the integer span: a scale of 0 to 100 gives steps of 20 at 0, 20
			// ... 100. Spans below 5 give 0, which is raised to 1 so the loop advances.
			int teilung = (int)ValueSpan / 5;
			if (teilung == 0)
			{
				teilung = 1;
			}

			// Grid lines run from MinYValue upward while they stay within MaxYValue.
			for (double i = 0; mk.graphScale.MinYValue + i * teilung <= mk.graphScale.MaxYValue; i++)
			{
				double teilpos = mk.graphScale.MinYValue + i * teilung;
				// Only Y is used; the equal times give x at GraphLeft.
				double YText = PdfGraphPoint(DateTime.UtcNow, DateTime.UtcNow, teilpos, totalSeconds, GraphLeft, GraphTop, GraphBottom,
											GraphRight, ValueBase, ValueSpan).Y;
				pdfGrafik.DrawLine(XPens.Black, GraphLeft, YText, GraphLeft - 30, YText);
				// The first line sits on the plot's lower edge and a line at the top would lie on
				// the frame, so neither gets a dotted line.
				if (i != 0 && YText != GraphTop)
				{
					pdfGrafik.DrawLine(pdfLinien, GraphLeft, YText, PageWidth - MarginRight, YText);
				}

				// Labels pass through ConvertToLocalIfTemperature and are rounded to the channel's
				// Dezimals.
				string beschriftung = Math.Round(mk.ConvertToLocalIfTemperature(teilpos), mk.Dezimals).ToString() + " " + mk.Einheit_ToLocalString();
				XSize xsize = pdfGrafik.MeasureString(beschriftung, Schriftart1Graph);
				pdfGrafik.DrawString(beschriftung, Schriftart1Graph, XBrushes.Black, GraphLeft - 30 - Gap - xsize.Width, YText + xsize.Height / 3);
			}

			MesswerteRs.MoveFirst();
			// e is the previous point; it starts at the first record so the first segment has zero
			// length.
			System.Drawing.Point e = PdfGraphPoint(fromDate, (DateTime)MesswerteRs.Fields["Zeitstempel"].Value, mk.SkalierterWert((double)MesswerteRs.Fields["Wert"].Value), totalSeconds, GraphLeft, GraphTop,
									GraphBottom, GraphRight, ValueBase, ValueSpan);

			// Cancelling stops drawing, but min, max and mean are still printed from the values
			// read so far.
			while (!MesswerteRs.EOF && !cancel)
			{
				double Wert = mk.SkalierterWert((double)MesswerteRs.Fields["Wert"].Value);
				if (Wert < ValueMin)
				{
					ValueMin = Wert;
				}

				if (Wert > ValueMax)
				{
					ValueMax = Wert;
				}

				ValueSum += Wert;
				ValueCnt++;
				// Avg gets the raw value; DrawPdfAvgPage scales min, mean and max when printing.
				Avg.Add(mk.ID, (double)MesswerteRs.Fields["Wert"].Value);
				System.Drawing.Point a = PdfGraphPoint(fromDate, (DateTime)MesswerteRs.Fields["Zeitstempel"].Value,
										Wert, totalSeconds, GraphLeft, GraphTop, GraphBottom,
										GraphRight, ValueBase, ValueSpan);
				pdfGrafik.DrawLine(XPens.Black, e.X, e.Y, a.X, a.Y);
				e = a;
				MesswerteRs.MoveNext();
			}

			// The statistics go into the fourth header row, next to the Messpunkte entry.
			pdfGrafik.DrawString(language.Minimum + ": " + Math.Round(ValueMin, mk.Dezimals).ToString() + " " + mk.Einheit_ToLocalString(), Schriftart1, XBrushes.Black, MarginLeft + Gap + Xoffset, MarginUp + TextOffsetX + 3 * Yoffset);
			pdfGrafik.DrawString(language.Maximum + ": " + Math.Round(ValueMax, mk.Dezimals).ToString() + " " + mk.Einheit_ToLocalString(), Schriftart1, XBrushes.Black, MarginLeft + Gap + 2 * Xoffset, MarginUp + TextOffsetX + 3 * Yoffset);
			pdfGrafik.DrawString(language.Mittelwert + ": " + Math.Round(ValueSum / ValueCnt, mk.Dezimals).ToString() + " " + mk.Einheit_ToLocalString(), Schriftart1, XBrushes.Black, MarginLeft + Gap + 3 * Xoffset, MarginUp + TextOffsetX + 3 * Yoffset);
		}
		#endregion

		#region private Point PdfGraphPoint(DateTime From, DateTime Zeitstempel, Double Wert, double totalSeconds, int GraphLeft, int GraphTop, int GraphHeight, int GraphWidth, double ValueMin, double ValueSpan)
		/// <summary>
		/// Maps a time and a value to a point: x grows linearly from GraphLeft over GraphWidth
		/// across totalSeconds, y falls from the bottom edge as the value rises over ValueSpan.
		/// Example: halfway through the range gives x = 400 + 4400 * 0.5 = 2600. Y is clamped to
		/// the plot, x is not.
		/// </summary>
		private System.Drawing.Point PdfGraphPoint(DateTime From, DateTime Zeitstempel, double Wert, double totalSeconds, int GraphLeft, int GraphTop, int GraphHeight, int GraphWidth, double ValueMin, double ValueSpan)
		{
			// ValueMin maps to GraphTop + GraphHeight (the bottom), ValueMin + ValueSpan to
			// GraphTop.
			System.Drawing.Point ret = new System.Drawing.Point((int)Math.Round(GraphLeft + GraphWidth * (Zeitstempel - From).TotalSeconds / totalSeconds),
								(int)Math.Round(GraphTop + GraphHeight - GraphHeight * (Wert - ValueMin) / ValueSpan));

			// Out-of-range values are drawn on the lower or upper edge instead of outside the
			// frame.
			if (ret.Y > GraphTop + GraphHeight)
			{
				ret.Y = GraphTop + GraphHeight;
			}

			if (ret.Y < GraphTop)
			{
				ret.Y = GraphTop;
			}
			return ret;
		}
		#endregion

		/// <summary>
		/// Fills the overview pages that YearlyReport made in advance. Each page has a header box
		/// and a table of 27 rows of 80 units: two heading rows and 25 channel rows. Channels go to
		/// pages in ChIdList order, 25 per page, with the row given by the index modulo 25.
		/// </summary>
		private void DrawPdfAvgPage(AverageBuilder Avg, List<XGraphics> GfxPageList, int PageWidth)
		{
			int Seite = 1;
			int MarginLeft = 200;
			int MarginRight = 200;
			int MarginUp = 200;
			int GraphWidth = PageWidth - MarginLeft - MarginRight;
			int FontSize = 60;
			int Gap = 10;
			int TextOffsetX = 5 + FontSize;
			int dy = 80; //Zeilenhöhe
			int LineCount = 6;
			// 27 table rows, of which two are headings, leave 25 channels per page, matching the
			// pages made for every 25 channels in YearlyReport.
			int ColNum = 27;
			int ColCount = 4;
			// Column width of the header box only; the table uses ColWidths.
			int ColWidth = GraphWidth / ColCount;
			// The widths add up to 4600, the full table width, in the same order as Headings and
			// the values drawn below.
			int[] ColWidths = { 1700, 195, 280, 415, 395, 415, 395, 260, 275, 270 };
			string[] Headings = { language.Messkanal, language.Form_LogIt_Einheit, language.Messwerte, language.Warnung + " " + language.Unterschreitung, language.Warnung + " " + language.Ueberschreitung, language.Alarm + " " + language.Unterschreitung, language.Alarm + " " + language.Ueberschreitung, language.Minimum, language.Mittelwert, language.Maximum };

			int GraphTop = MarginUp + dy * LineCount + 100;
			int GraphLeft = MarginLeft;

			XPdfFontOptions pdfOptions = new XPdfFontOptions(PdfFontEncoding.WinAnsi, PdfFontEmbedding.Always);
			XFont Schriftart1 = new XFont("Times New Roman", FontSize, XFontStyleEx.Regular, pdfOptions);
			List<long> mkList = Avg.ChIdList;
			int mkIndex = 0;

			foreach (XGraphics thisGfx in GfxPageList)
			{
				thisGfx.DrawRectangle(XPens.Black, XBrushes.Transparent, MarginLeft, MarginUp, GraphWidth, LineCount * dy);
				for (int i = 1; i < LineCount; i++)
				{
					thisGfx.DrawLine(XPens.Black, MarginLeft, MarginUp + i * dy, PageWidth - MarginRight, MarginUp + i * dy);
				}
				for (int i = 1; i < ColCount; i++)
				{
					thisGfx.DrawLine(XPens.Black, MarginLeft + ColWidth * i, MarginUp + dy, MarginLeft + ColWidth * i, MarginUp + LineCount * dy);
				}

				thisGfx.DrawString(language.Uebersicht + ": " + node.FullPath, Schriftart1, XBrushes.Black, MarginLeft + Gap, MarginUp + TextOffsetX);
				thisGfx.DrawString(language.Startzeit + ": " + fromDate.ToLocalTime().ToString("G"), Schriftart1, XBrushes.Black, MarginLeft + Gap, MarginUp + TextOffsetX + dy);
				thisGfx.DrawString(language.Endzeit + ": " + toDate.ToLocalTime().ToString("G"), Schriftart1, XBrushes.Black, MarginLeft + Gap, MarginUp + TextOffsetX + dy * 2);
				thisGfx.DrawString(language.Seite + ": " + (Seite++).ToString(), Schriftart1, XBrushes.Black, MarginLeft + Gap + 3 * ColWidth, MarginUp + TextOffsetX + dy);
				thisGfx.DrawString(language.Erstellungsdatum + ": " + DateTime.Now.ToString("d"), Schriftart1, XBrushes.Black, MarginLeft + Gap + ColWidth, MarginUp + TextOffsetX + dy);

				// The first two table rows are the green heading band.
				thisGfx.DrawRectangle(XPens.Black, XBrushes.LightGreen, GraphLeft, GraphTop, GraphWidth, dy*2);
				thisGfx.DrawRectangle(XPens.Black, XBrushes.Transparent, GraphLeft, GraphTop, GraphWidth, dy * ColNum);
				// Even rows from 2 on are shaded, so the first channel row (row 2) is gray and the
				// rows alternate.
				for (int i = 2; i < ColNum + 1; i++)
				{
					if (i % 2 == 0)
					{
						thisGfx.DrawRectangle(XPens.Black, XBrushes.LightGray, GraphLeft, GraphTop + i * dy, GraphWidth, dy);
					}
				}

				int ax = MarginLeft;
				for (int i = 0; i < Headings.Length; i++)
				{
					int t = 0;
					// Each word of a heading goes on its own line, so two-word headings fill both
					// heading rows.
					foreach (string str in Headings[i].Split(' '))
					{
						thisGfx.DrawString(str, Schriftart1, XBrushes.Black, ax + Gap, GraphTop + TextOffsetX + t * dy);
						t++;
					}
					ax += ColWidths[i];
					thisGfx.DrawLine(XPens.Black, ax, GraphTop, ax, GraphTop + ColNum * dy);
				}

				// mkIndex carries over between pages; a page after the last channel gets only its
				// frame and headings.
				if (mkIndex < mkList.Count)
				{
					do
					{
						Class_Messkanal mk = Class_Projekt.Get(node).GetChannel(mkList[mkIndex]);
						if (mk == null)
						{
							continue;
						}

						AverageBuilder.AvgSet a = Avg.GetAvgSet(mkList[mkIndex]);
						// Row within the page: index 27 gives 27 % 25 + 2 = 4, the third channel
						// row of the second page.
						int y = (mkIndex % (ColNum - 2)) + 2;
						int[] alm = CountReport(mk);
						int ay = GraphTop + TextOffsetX + y * dy;
						int tx = MarginLeft + Gap;

						thisGfx.DrawString(mk.ModulSlashName, Schriftart1, XBrushes.Black, tx, ay);
						tx += ColWidths[0];
						thisGfx.DrawString(mk.Einheit_ToLocalString(), Schriftart1, XBrushes.Black, tx, ay);
						tx += ColWidths[1];
						thisGfx.DrawString(a.AvgCnt.ToString(), Schriftart1, XBrushes.Black, tx, ay);
						tx += ColWidths[2];
						// Nonzero message counts are printed in red.
						thisGfx.DrawString(alm[0].ToString(), Schriftart1, alm[0] == 0 ? XBrushes.Black : XBrushes.Red, tx, ay);
						tx += ColWidths[3];
						thisGfx.DrawString(alm[1].ToString(), Schriftart1, alm[1] == 0 ? XBrushes.Black : XBrushes.Red, tx, ay);
						tx += ColWidths[4];
						thisGfx.DrawString(alm[2].ToString(), Schriftart1, alm[2] == 0 ? XBrushes.Black : XBrushes.Red, tx, ay);
						tx += ColWidths[5];
						thisGfx.DrawString(alm[3].ToString(), Schriftart1, alm[3] == 0 ? XBrushes.Black : XBrushes.Red, tx, ay);
						tx += ColWidths[6];

						// Without values, min, mean and max stay empty while counts are still
						// shown.
						if (a.AvgCnt > 0)
						{
							thisGfx.DrawString(mk.SkalierterWert(a.MinVal).ToString(), Schriftart1, XBrushes.Black, tx, ay);
							tx += ColWidths[7];
							thisGfx.DrawString(mk.SkalierterWert(a.Avg).ToString(), Schriftart1, XBrushes.Black, tx, ay);
							tx += ColWidths[8];
							thisGfx.DrawString(mk.SkalierterWert(a.MaxVal).ToString(), Schriftart1, XBrushes.Black, tx, ay);
						}
						// The loop stops at the next multiple of 25 so the rest continues on the
						// next page.
						mkIndex++;
					}
					while (mkIndex % (ColNum - 2) > 0 && mkIndex < mkList.Count);
				}
			}
		}

		#region private void CreateMonthReportExcelList(MKList ExcelMkList)

		/// <summary>
		/// creates a global excel list
		/// </summary>
		private void CreateMonthReportExcelList(MKList ExcelMkList)
		{
			// One Excel instance serves all sites; it is quit and released at the end so no Excel
			// process stays behind.
			Microsoft.Office.Interop.Excel.Application ExcelApp = new Microsoft.Office.Interop.Excel.Application();

			Class_Projekt proj = Class_Projekt.Get(node);
			if (proj.Datenbank == null)
			{
				MessageBox.Show(language.DBOpen_Failed);
				return;
			}

			foreach (Class_Standort Node in proj.Nodes)
			{
				// node is the report's tree node, Node the loop's site: for a site report only
				// that site is processed, for a project all sites.
				if (node is Class_Standort && Node != node)
				{
					continue;
				}

				// PreventDoubleKill is held on while workbooks are written and cleared once after
				// the loop.
				proj.PreventDoubleKill = true;
				CreateMonthReportExcelList(ExcelMkList, Node, proj.Datenbank, ExcelApp, proj.Nodes.IndexOf(Node));

				if (cancel)
				{
					break;
				}
			}
			// Also cleared after a cancel, since the break leaves the loop to this line.
			proj.PreventDoubleKill = false;
			ExcelApp.Quit();
			Global.ReleaseObject(ExcelApp);
			Global.SetProgressBar(0);
		}
		#endregion

		#region private bool CreateMonthReportExcelList(MKList ExcelMkList, Class_Standort Standort, ADODB.Connection db, Microsoft.Office.Interop.Excel.Application ExcelApp, int ProgressSliceNum)

		/// <summary>
		/// creates the excel list of one site
		/// </summary>
		private bool CreateMonthReportExcelList(MKList ExcelMkList, Class_Standort Standort, Connection db, Microsoft.Office.Interop.Excel.Application ExcelApp, int ProgressSliceNum)
		{
			// Writes one workbook for one site from the compositions whose first channel belongs
			// to it. The return value turns false when a sheet throws; the workbook is still
			// saved.
			bool ret = true;
			Class_Projekt proj = Class_Projekt.Get(node);
			// Each site gets an equal share of the bar: with 4 sites the slice is 0.25 and site
			// index 2 starts at 100 * 2 * 0.25 = 50.
			double ProzSliceSize = 1.0 / proj.Nodes.Count;
			// Progress is in percent, while the slice sizes are fractions; the per-step formulas
			// multiply by 100 again.
			double ProgressStart = 100 * ProgressSliceNum * ProzSliceSize;
			AverageBuilder AllAvg = new AverageBuilder();

			List<MkComposition> mkcList = ExcelMkList.SiteList(Standort);
			// Without compositions on this site no workbook is created and no file is written.
			if (mkcList.Count == 0)
			{
				return ret;
			}

			// filePath is a folder here, the same naming pattern as the site reports of a project.
			string fileName = $"{filePath}\\{proj.Bezeichnung}_{Standort.Bezeichnung}.xls";

			#region variables
			string actionStr = "";
			// Bucket length in minutes from timeFrame; 0 means no grouping beyond equal bucket
			// ends.
			int fCtr = (new int[] { 0, 5, 15, 30, 60 })[(int)timeFrame];
			DateTime lastTimestamp;
			List<string> SheetNames = new List<string>();
			// Calendar months in the range, inclusive: March to May gives 2 + 0 + 1 = 3.
			int sheetCnt = (toDate.Month - fromDate.Month) + (12 * (toDate.Year - fromDate.Year)) + 1;
			Workbook Workbook = ExcelApp.Workbooks.Add(Type.Missing);
			Worksheet theSheet = null;
			// Deleting all but one sheet leaves exactly one, which becomes the overview.
			while (Workbook.Worksheets.Count > 1)
			{
				((Worksheet)Workbook.Worksheets[1]).Delete();
			}
			// PrepareAbridgmentSheet names it and writes the headings; rows follow after all
			// compositions are done.
			Worksheet abridgmentSheet = (Worksheet)Workbook.Worksheets.get_Item(1);
			PrepareAbridgmentSheet(Standort, abridgmentSheet);

			Recordset rs = new Recordset();
			#endregion

			foreach (MkComposition singleMkComposition in mkcList)
			{
				// Each composition gets an equal share of the site's slice.
				double progresssliceOfSlice = ProzSliceSize / mkcList.Count;
				double progressSliceOfSliceStart = ProgressStart + 100 * mkcList.IndexOf(singleMkComposition) * progresssliceOfSlice;

				// Channels flagged master restrict the written rows to times around their own
				// records.
				List<long> masterMkList = new List<long>();
				foreach (MkMaster singleMkMaster in singleMkComposition.mkmList)
				{
					if (singleMkMaster.master)
					{
						masterMkList.Add(singleMkMaster.messkanal.ID);
					}
				}

				#region write each sheet
				// Single-sheet mode: one query over the whole range and one sheet for the
				// composition, created before the month loop, which then runs once.
				if (timeSelect == TimeSelect.Alle_Messdaten_in_einem_Worksheet)
				{
					string kanaelle = "";
					foreach (MkMaster singleMkMaster in singleMkComposition.mkmList)
					{
						kanaelle += (kanaelle == "" ? "" : " or ") + "KanalID = " + singleMkMaster.messkanal.ID;
					}

					string SQLstr = "T_LogMessdaten WHERE (" + kanaelle + ") AND (DateDiff(\"s\",[Zeitstempel], '" + fromDate + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" + toDate + "') >= 0) order by Zeitstempel";
					if (!DB.RsOpen(db, rs, SQLstr))
					{
						Global.Debug("Unable to open " + SQLstr);
						continue;
					}
					if (rs.RecordCount == 0)
					{
						rs.Close();
						continue;
					}
					// New sheets are always added after the last one, so sheet order follows
					// processing order.
					theSheet = (Worksheet)Workbook.Worksheets.Add(Type.Missing, Workbook.Worksheets[Workbook.Worksheets.Count], Type.Missing, Type.Missing);
				}
				else
				{
					// In monthly mode each month gets its share of the composition's slice.
					progresssliceOfSlice /= sheetCnt;
				}

				double t_cnt = 0;
				// Starts at the first day of fromDate's local month; the queries below still cut
				// at fromDate and toDate.
				for (DateTime t = new DateTime(fromDate.ToLocalTime().Year, fromDate.ToLocalTime().Month, 1); t <= toDate.ToLocalTime(); t = t.AddMonths(1))
				{
					#region channel selection
					if (timeSelect == TimeSelect.Alle_Messdaten_in_einem_Worksheet)
					{
						// Setting t to toDate makes the increment leave the loop after this single
						// pass.
						t = toDate.ToLocalTime();
						Global.SetProgressBar(progressSliceOfSliceStart + progresssliceOfSlice);
					}
					else
					{
						// Progress start of this month: composition index times months plus month
						// counter.
						progressSliceOfSliceStart = ProgressStart + 100 * (mkcList.IndexOf(singleMkComposition) * sheetCnt + t_cnt++) * progresssliceOfSlice;
						string kanaelle = "";
						foreach (MkMaster singleMkMaster in singleMkComposition.mkmList)
						{
							kanaelle += (kanaelle == "" ? "" : " or ") + "KanalID = " + singleMkMaster.messkanal.ID;
						}

						// From the start of the month, inclusive, to one month later, exclusive,
						// so months do not overlap; limited to the report range.
						string SQLstr = "T_LogMessdaten WHERE (" + kanaelle + ") AND (DateDiff(\"s\",[Zeitstempel], '" + t.ToUniversalTime() + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" + t.AddMonths(1).ToUniversalTime() + "') > 0) AND (DateDiff(\"s\",[Zeitstempel], '" + fromDate + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" + toDate + "') >= 0) order by Zeitstempel";
						if (!DB.RsOpen(db, rs, SQLstr))
						{
							Global.Debug("Unable to open " + SQLstr);
							continue;
						}

						Global.SetProgressBar(progressSliceOfSliceStart + progresssliceOfSlice * 2);
						if (rs.RecordCount == 0)
						{
							rs.Close();
							continue;
						}
					}
					#endregion

					// Keeps the UI responsive and lets a cancel click set the flag checked next.
					System.Windows.Forms.Application.DoEvents();
					if (cancel)
					{
						break;
					}

					try
					{
						List<object[]> tmpMessKreis = new List<object[]>();
						List<bool[]> tmpMessKreisFilled = new List<bool[]>();

						if (timeSelect == TimeSelect.Alle_Messdaten)
						{
							// In Alle_Messdaten mode each month with data gets its own sheet; in
							// single-sheet mode the sheet from above is reused.
							theSheet = (Worksheet)Workbook.Worksheets.Add(Type.Missing, Workbook.Worksheets[Workbook.Worksheets.Count], Type.Missing, Type.Missing);
						}

						// setting up the sheet name and formats
						int i = timeSelect == TimeSelect.Alle_Messdaten ? 24 : 31;
						string modulName = singleMkComposition.mkmList[0].messkanal.Modul.FullSlashName;
						// Sheet names keep the tail of the module path with '/' replaced by '_':
						// 24 characters after the 7-character month prefix "MMM yy " or 31 without
						// it, since Excel limits sheet names to 31 characters.
						string tmpSheetName = (timeSelect == TimeSelect.Alle_Messdaten ? t.ToString("MMM yy") + " " : "") + (modulName.Length > i ? modulName.Substring(modulName.Length - i) : modulName).Replace("/", "_");
						int k = 1;
						// Three characters fewer leave room for the counter added to duplicates,
						// for example "001" followed by the last 21 characters.
						i -= 3;
						while (SheetNames.Contains(tmpSheetName)) tmpSheetName = (timeSelect == TimeSelect.Alle_Messdaten ? t.ToString("MMM yy") + " " : "") + (k++).ToString("000") + (modulName.Length > i ? modulName.Substring(modulName.Length - i) : modulName).Replace("/", "_");
						SheetNames.Add(tmpSheetName);
						theSheet.Name = tmpSheetName;
						actionStr = "Export " + theSheet.Name;
						// actionList shows the running step; the finally below removes it again.
						Global.actionList.Add(actionStr);

						// write the containing channels into the sheet
						List<long> mkIds = new List<long>();
						// Channel names go into row 9 from column 2 in mkmList order, the same
						// order as the value columns; each channel's full name is also listed from
						// row 4 in columns D and F.
						foreach (MkMaster singleMkMaster in singleMkComposition.mkmList)
						{
							mkIds.Add(singleMkMaster.messkanal.ID);
							// The "TCM: " prefix is matched later to switch those chart series to
							// markers only.
							string typ = singleMkMaster.messkanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && singleMkMaster.messkanal is Class_RealerMesskanal ? "TCM: " : "";
							theSheet.Cells[9, mkIds.Count + 1] = typ + singleMkMaster.messkanal.Bezeichnung;
							theSheet.Cells[mkIds.Count + 3, 4] = language.Messkanal;
							theSheet.Cells[mkIds.Count + 3, 6] = singleMkMaster.messkanal.FullSlashName;
						}

						// setting the logo and the page header
						SetLogo(theSheet);
						theSheet.get_Range(theSheet.Cells[1, 1], theSheet.Cells[1, 1]).EntireColumn.ColumnWidth = 20;
						theSheet.get_Range(theSheet.Cells[1, 2], theSheet.Cells[1, 16]).EntireColumn.ColumnWidth = 15;
						theSheet.Cells[2, 4] = language.MonthReport + ": " + modulName;
						theSheet.Cells[3, 4] = language.Messzeiten + ":";
						theSheet.Cells[3, 6] = TimeSelectString[(int)timeSelect];

						// read the data
						List<DateTime> masterTimes = new List<DateTime>();
						// The recordset was just opened; rewinding ensures reading starts at the
						// first record.
						rs.MoveFirst();
						lastTimestamp = DateTime.MinValue;
						int recCtr = 0;
						// Progress updates about every 1% of records; tiny sets use a step of 1 to
						// avoid modulo by zero.
						int progressStep = rs.RecordCount / 100;
						if (progressStep == 0)
						{
							progressStep = 1;
						}

						// row holds the timestamp at index 0 and one value per channel; periodMean
						// holds sums until divided by periodCount.
						object[] row = new object[mkIds.Count + 1];
						double[] periodMean = new double[mkIds.Count];
						int[] periodCount = new int[mkIds.Count];
						bool[] periodFail = new bool[mkIds.Count];

						// lastTimestamp is the end of the current bucket; the first record flushes
						// nothing because no counts exist yet.
						lastTimestamp = (DateTime)rs.Fields["Zeitstempel"].Value;
						if (fCtr > 0)
						{
							// Floors to the bucket start and drops seconds: with fCtr 15, 10:37:12
							// becomes 10:00 plus (37 / 15) * 15 = 10:30.
							lastTimestamp = lastTimestamp.Date.AddHours((int)lastTimestamp.TimeOfDay.TotalHours).AddMinutes((lastTimestamp.Minute / fCtr) * fCtr);
						}

						while (!rs.EOF && !cancel)
						{
							long id = (int)rs.Fields["KanalID"].Value;
							DateTime timestamp = (DateTime)rs.Fields["Zeitstempel"].Value;

							// A record at or past the bucket end closes the bucket. With fCtr 0
							// the end equals the previous record's time, so every record triggers
							// a flush and each row holds the values since the previous record.
							if (timestamp >= lastTimestamp)
							{
								bool dataAvailable = false;
								for (int j = 0; j < periodMean.Length; j++)
								{
									if (periodCount[j] > 0)
									{
										// Bucket mean of raw values, scaled for display; channels
										// without values get an empty string.
										row[j + 1] = singleMkComposition.mkmList[j].messkanal.SkalierterWert(periodMean[j] / periodCount[j]);
										dataAvailable = true;
									}
									else
									{
										row[j + 1] = "";
									}
								}

								// Buckets with no value for any channel are not written, so gaps
								// produce no rows.
								if (dataAvailable)
								{
									row[0] = lastTimestamp.AddMinutes(-fCtr).ToLocalTime();
									tmpMessKreis.Add(row);
									// The list keeps the array reference, so a fresh row and fail
									// array are allocated before the buffers are cleared.
									row = new object[mkIds.Count + 1];
									tmpMessKreisFilled.Add(periodFail);
									periodFail = new bool[mkIds.Count];
								}

								// clear buffers
								Array.Clear(periodMean, 0, periodMean.Length);
								Array.Clear(periodCount, 0, periodCount.Length);
								// Clears the fresh row, or the unused one when nothing was stored.
								Array.Clear(row, 0, row.Length);

								// Next bucket: floor the new record's time, then add fCtr to get
								// its end; 10:37 with fCtr 15 ends at 10:45.
								lastTimestamp = timestamp;
								if (fCtr > 0)
								{
									lastTimestamp = lastTimestamp.Date.AddHours((int)lastTimestamp.TimeOfDay.TotalHours).AddMinutes((lastTimestamp.Minute / fCtr) * fCtr);
								}
								lastTimestamp = lastTimestamp.AddMinutes(fCtr);
							}

							// Records with a negative KanalID are skipped.
							if (id >= 0)
							{
								try
								{
									double val = (double)rs.Fields["Wert"].Value;
									// A record of a channel outside the composition gives -1; the
									// array access then throws, the catch logs it and the record
									// is skipped.
									int messKreisIndex = mkIds.IndexOf(id);
									periodMean[messKreisIndex] += val;
									periodCount[messKreisIndex]++;
									// AllAvg collects raw values for the overview rows written by
									// FinishAbridgmentSheet.
									AllAvg.Add(id, val);
									if (masterMkList.Contains(id))
									{
										// Master times are stored in local time, matching the
										// local row timestamps they are compared with below.
										masterTimes.Add(timestamp.ToLocalTime());
									}

									// With the limitViolation option set, any violating value
									// marks the whole bucket cell red.
									if (limitViolation && singleMkComposition.mkmList[messKreisIndex].messkanal.Grenzwertverletzung(val, true))
									{
										periodFail[messKreisIndex] = true;
									}
								}
								catch (Exception exc)
								{
									Global.Debug(exc);
								}
							}
							rs.MoveNext();
							if (recCtr++ % progressStep == 0)
							{
								// Reading maps to 3 to 10 units of the slice; with the 100 factor
								// in progresssliceOfSlice, filtering uses 10 to 20, writing 20 to
								// 80 and limit series 80 to 90.
								Global.SetProgressBar(progressSliceOfSliceStart + progresssliceOfSlice * (3 + 7.0 * recCtr / rs.RecordCount));
								System.Windows.Forms.Application.DoEvents();
							}
						}

						// The loop only flushes when a later record arrives, so the last bucket is
						// stored here.
						bool lastDataAvailable = false;
						for (int j = 0; j < periodMean.Length; j++)
						{
							if (periodCount[j] > 0)
							{
								row[j + 1] = singleMkComposition.mkmList[j].messkanal.SkalierterWert(periodMean[j] / periodCount[j]);
								lastDataAvailable = true;
							}
							else
							{
								row[j + 1] = "";
							}
						}

						// The last row keeps the bucket start, bucket end minus fCtr, like the
						// rows in the loop.
						if (lastDataAvailable)
						{
							row[0] = lastTimestamp.AddMinutes(-fCtr).ToLocalTime();
							tmpMessKreis.Add(row);
							tmpMessKreisFilled.Add(periodFail);
						}

						// keep only the rows around the values of the master channels
						if (masterMkList.Count > 0 && masterTimes.Count > 0)
						{
							// Rows are kept only within a window around a master record; the
							// window is 15, 15, 45, 90 or 180 minutes by timeFrame, so with
							// 30-minute buckets a master value at 12:00 keeps rows from 10:30 to
							// 13:30.
							int windowMinutes = (new int[] { 15, 15, 45, 90, 180 })[(int)timeFrame];
							int masterIndex = 0;
							DateTime windowStart = masterTimes[masterIndex].AddMinutes(-windowMinutes);
							DateTime windowEnd = masterTimes[masterIndex].AddMinutes(windowMinutes);
							int loopCtr = 0;
							int rowCount = tmpMessKreis.Count;
							progressStep = rowCount / 10;
							if (progressStep == 0)
							{
								progressStep = 1;
							}

							int rowIndex = 0;
							// Rows and master times are both ascending, so one forward pass
							// suffices: masterIndex only moves forward.
							while (rowIndex < tmpMessKreis.Count)
							{
								loopCtr++;
								DateTime rowTime = (DateTime)tmpMessKreis[rowIndex][0];
								// Once the last master is reached its window stays, so all later
								// rows outside it are removed.
								while (rowTime > windowEnd && masterIndex < masterTimes.Count - 1)
								{
									masterIndex++;
									windowStart = masterTimes[masterIndex].AddMinutes(-windowMinutes);
									windowEnd = masterTimes[masterIndex].AddMinutes(windowMinutes);
								}

								// Rows before the current window are removed, including those
								// before the first master time.
								if (rowTime >= windowStart && rowTime <= windowEnd)
								{
									rowIndex++;
								}
								else
								{
									// Both lists are removed at the same index so the red marks
									// stay aligned with their rows.
									tmpMessKreis.RemoveAt(rowIndex);
									tmpMessKreisFilled.RemoveAt(rowIndex);
								}

								if (loopCtr % progressStep == 0)
								{
									Global.SetProgressBar(progressSliceOfSliceStart + progresssliceOfSlice * (10 + 10.0 * loopCtr / rowCount));
									System.Windows.Forms.Application.DoEvents();
								}
							}
						}

						// write the data into the sheet
						if (tmpMessKreis.Count > 0)
						{
							// A 2D array lets all rows go to Excel in one set_Value call instead
							// of one call per cell.
							object[,] tmpArr = new object[tmpMessKreis.Count, row.Length];
							int p = 0;
							foreach (object[] rowEntry in tmpMessKreis)
							{
								int col = 0;
								foreach (object a in rowEntry)
								{
									tmpArr[p, col++] = a;
								}
								p++;
							}
							// Data starts at row 10, right below the channel headings in row 9.
							theSheet.get_Range(theSheet.Cells[10, 1], theSheet.Cells[9 + tmpMessKreis.Count, row.Length]).set_Value(Type.Missing, tmpArr);

							// Red cells are set one by one, column 2 + c being the value column of
							// channel c.
							for (int r = 0; r < tmpMessKreisFilled.Count; r++)
							{
								for (int c = 0; c < tmpMessKreisFilled[r].Length; c++)
								{
									if (tmpMessKreisFilled[r][c])
									{
										theSheet.get_Range(theSheet.Cells[10 + r, 2 + c], theSheet.Cells[10 + r, 2 + c]).Interior.Color = XlRgbColor.rgbRed;
									}
								}

								if (r % 100 == 0)
								{
									Global.SetProgressBar(progressSliceOfSliceStart + progresssliceOfSlice * (20 + 60.0 * r / tmpMessKreisFilled.Count));
								}
							}
						}

						Global.SetProgressBar(progressSliceOfSliceStart + progresssliceOfSlice * 80);
						// Font and date format cover the header row 9 through the last data row.
						theSheet.get_Range(theSheet.Cells[1, 1], theSheet.Cells[10 + tmpMessKreis.Count, 16]).Font.Size = 8;
						// Column A holds the bucket start times.
						theSheet.get_Range(theSheet.Cells[9, 1], theSheet.Cells[10 + tmpMessKreis.Count, 1]).NumberFormat = "dd/mm/yyyy hh:mm:ss";

						// The chart is made only without master channels and with more than two
						// rows.
						if (masterMkList.Count == 0 && tmpMessKreis.Count > 2)
						{
							// Limits are merged over the composition: NaN means no channel has
							// one, negative infinity means channels disagree; only finite values
							// are drawn.
							GetGwGiValues(singleMkComposition, out Form_Vergleichsgrafik.GraphInfo gi, out double alarmMin, out double alarmMax, out double warnMin, out double warnMax);
							bool uae = !double.IsNaN(alarmMin) && !double.IsInfinity(alarmMin);
							bool ove = !double.IsNaN(alarmMax) && !double.IsInfinity(alarmMax);
							bool uaa = !double.IsNaN(warnMin) && !double.IsInfinity(warnMin);
							bool ova = !double.IsNaN(warnMax) && !double.IsInfinity(warnMax);
							bool wval = uae || ove || uaa || ova;
							// The helper column for band heights is StartX + 2: with 3 channels
							// and limits, StartX is 4 and the heights go into column 6, beside the
							// data in columns 1 to 4.
							int StartX = singleMkComposition.mkmList.Count + (wval ? 1 : 0);
							// The chart starts right of the data columns: 112 + channels * 84
							// points, 364 for three channels.
							Microsoft.Office.Interop.Excel.Chart myChart = ((ChartObjects)theSheet.ChartObjects(Type.Missing)).Add(112 + singleMkComposition.mkmList.Count * 5.6 * 15, 130, 1000, 500).Chart;
							// The range includes heading row 9, so the channel names become the
							// series names.
							Microsoft.Office.Interop.Excel.Range myexcelRange = theSheet.get_Range(theSheet.Cells[9, 1], theSheet.Cells[10 + tmpMessKreis.Count, 1 + singleMkComposition.mkmList.Count]);
							myChart.SetSourceData(myexcelRange, Missing.Value);
							myChart.ChartType = XlChartType.xlXYScatterLinesNoMarkers;
							// Empty value cells are bridged by the line instead of breaking it.
							myChart.DisplayBlanksAs = XlDisplayBlanksAs.xlInterpolated;
							SeriesCollection mySeriesCollection = (SeriesCollection)myChart.SeriesCollection(Type.Missing);

							// Series of channels on TCHECKMODUL modules named with the "TCM: "
							// prefix become markers-only scatter series.
							foreach (MkMaster singleMkMaster in singleMkComposition.mkmList)
							{
								if (singleMkMaster.messkanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
								{
									try
									{
										foreach (Microsoft.Office.Interop.Excel.Series s in mySeriesCollection)
										{
											if (s.Name == "TCM: " + singleMkMaster.messkanal.Bezeichnung)
											{
												s.ChartType = XlChartType.xlXYScatter;
											}
										}
									}
									catch (Exception exx)
									{
										Global.Debug(exx);
									}
								}
							}

							if (wval)
							{
								theSheet.Cells[10, StartX + 2] = language.Grenzwerte;
								int[] color = { 255, 8421504, 16777215, 8421504, 255 };

								// Existing entries are marked with a shadow so that entries added
								// for the band series can be told apart and deleted below.
								foreach (object o in (LegendEntries)myChart.Legend.LegendEntries(Type.Missing)) ((LegendEntry)o).LegendKey.Shadow = true;
								string[] GwSeriesNames = { "AlarmMin", "WarnMin", "Good", "WarnMax", "AlarmMax" };
								// Five stacked columns on the secondary axis, one helper cell each
								// in rows 11 to 15; their stacked heights give the bands from
								// graph minimum to maximum.
								for (int gwIndex = 0; gwIndex < 5; gwIndex++)
								{
									Global.SetProgressBar(progressSliceOfSliceStart + progresssliceOfSlice * (80 + 10.0 * (gwIndex + 1) / 5));
									Microsoft.Office.Interop.Excel.Series se = mySeriesCollection.NewSeries();
									se.AxisGroup = XlAxisGroup.xlSecondary;
									se.Name = "GW_" + GwSeriesNames[gwIndex];
									// Each band series has one value, its height in the helper
									// column, written below.
									se.Values = theSheet.get_Range(theSheet.Cells[11 + gwIndex, StartX + 2], theSheet.Cells[11 + gwIndex, StartX + 2]);
									se.ChartType = XlChartType.xlColumnStacked;
									se.Format.Fill.ForeColor.RGB = color[gwIndex];
									se.Format.Fill.Transparency = (float)(0.6666667);
								}

								// Entries without the marker shadow, and entries whose key cannot
								// be read, are deleted; the marker is then removed from the rest,
								// so only the channel series stay in the legend.
								List<Microsoft.Office.Interop.Excel.LegendEntry> LeToDelete = new List<Microsoft.Office.Interop.Excel.LegendEntry>();
								foreach(Microsoft.Office.Interop.Excel.LegendEntry le in (LegendEntries)myChart.Legend.LegendEntries(Type.Missing))
								{
									try
									{
										if (!le.LegendKey.Shadow)
										{
											LeToDelete.Add(le);
										}
										le.LegendKey.Shadow = false;
									}
									catch
									{
										LeToDelete.Add(le);
									}
								}
								LeToDelete.ForEach(le => le.Delete());

								// The secondary axis runs from 0 to GraphMax - GraphMin, so
								// stacked heights measured from GraphMin match the primary axis,
								// and its labels are hidden.
								Microsoft.Office.Interop.Excel.Axis X2Achse = (Microsoft.Office.Interop.Excel.Axis)myChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlSecondary);
								// GapWidth 0 makes the stacked column fill the plot width as a
								// background band.
								X2Achse.MaximumScale = gi.GraphMax - gi.GraphMin;
								X2Achse.MinimumScale = 0;
								X2Achse.TickLabelPosition = XlTickLabelPosition.xlTickLabelPositionNone;
								((ChartGroup)myChart.ChartGroups(1)).GapWidth = 0;

								// Heights stack upward from GraphMin: GraphMin 0, GraphMax 40,
								// alarmMin 2, warnMin 5, warnMax 25, alarmMax 30 give 2, 3, 20, 5
								// and 10, adding to 40. A missing limit gives a zero height or
								// lets the middle band run to the next present limit or GraphMax.
								double vlast = gi.GraphMin;
								double v = uae ? (alarmMin > vlast ? alarmMin - vlast : 0) : 0;
								theSheet.Cells[11, StartX + 2] = v;
								vlast += v;
								v = uaa ? (warnMin > vlast ? warnMin - vlast : 0) : 0;
								theSheet.Cells[12, StartX + 2] = v;
								vlast += v;
								v = ova ? (warnMax > vlast ? warnMax - vlast : 0) : ove ? (alarmMax > vlast ? alarmMax - vlast : 0) : gi.GraphMax - vlast;
								theSheet.Cells[13, StartX + 2] = v;
								vlast += v;
								v = ove ? (alarmMax > vlast ? alarmMax - vlast : 0) : gi.GraphMax - vlast;
								theSheet.Cells[14, StartX + 2] = v;
								vlast += v;
								theSheet.Cells[15, StartX + 2] = gi.GraphMax > vlast ? gi.GraphMax - vlast : 0;
							}
							Microsoft.Office.Interop.Excel.Axis X1Achse = (Microsoft.Office.Interop.Excel.Axis)myChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
							// The horizontal axis crosses at the common base line only when all
							// channels share one; otherwise at the axis minimum.
							if (gi.GraphBaseEqual)
							{
								X1Achse.CrossesAt = gi.GraphBase;
							}
							else
							{
								X1Achse.CrossesAt = X1Achse.MinimumScale;
							}

							X1Achse.MaximumScale = gi.GraphMax;
							X1Achse.MinimumScale = gi.GraphMin;
							((Microsoft.Office.Interop.Excel.Axis)myChart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary)).TickLabels.NumberFormat = "dd/MM/yy";
							// The carpet images go below the chart at the same x; the recordset is
							// reused because DoCarpetPlot filters and rewinds it itself.
							DoCarpetPlot(rs, singleMkComposition.MkList, theSheet, 112f + singleMkComposition.mkmList.Count * 5.6f * 15f);
						}

						// Each month's recordset and sheet reference are released before the next
						// month reuses the variables.
						rs.Close();
						Global.ReleaseObject(theSheet);
					}
					catch (Exception exc)
					{
						Global.Debug(exc);
						// A failed sheet is logged and marks the result false; the remaining
						// months and compositions still run.
						ret = false;
					}
					finally
					{
						Global.actionList.Remove(actionStr);
					}
				}
				// Called once per composition after all its months.
				AllAvg.CloseValues();
				#endregion
			}

			#region write abridgement
			// The remaining 3% of the site's slice covers the overview and the save.
			Global.SetProgressBar(ProgressStart + 97 * ProzSliceSize);
			FinishAbridgmentSheet(abridgmentSheet, AllAvg);
			Global.actionList.Add("Save " + fileName);
			// Without alerts Excel's own prompts do not stop SaveAs.
			ExcelApp.DisplayAlerts = false;
			bool mSpb = false;
			// Save is retried until it succeeds or the user picks Cancel, for example when the
			// file is open elsewhere; after Cancel the workbook is not saved but still released.
			while (!mSpb)
			{
				try
				{
					// xlWorkbookNormal writes the binary .xls format, matching the file extension.
					Workbook.SaveAs(fileName, XlFileFormat.xlWorkbookNormal, Type.Missing, Type.Missing, false, false, XlSaveAsAccessMode.xlNoChange, XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
					mSpb = true;
				}
				catch (Exception exc)
				{
					Global.Debug(exc);
					if (MessageBox.Show(exc.Message, language.Form_LogIt_Open_File_Error, MessageBoxButtons.RetryCancel, MessageBoxIcon.Stop) == DialogResult.Cancel)
					{
						mSpb = true;
					}
				}
			}

			// Releasing the COM reference lets the shared Excel instance close cleanly after all
			// sites.
			Global.ReleaseObject(Workbook);
			Global.actionList.Remove("Save " + fileName);
			Global.SetProgressBar(ProgressStart + 97 * ProzSliceSize);
			#endregion

			return ret;
		}
		#endregion

		#region limit values
		/// <summary>
		/// Merges the limits and graph scale of all channels in a composition; the limits start as
		/// NaN, meaning none seen yet.
		/// </summary>
		private static void GetGwGiValues(Report.MkComposition mkc, out Form_Vergleichsgrafik.GraphInfo gi, out double alarmMin, out double alarmMax, out double warnMin, out double warnMax)
		{
			alarmMin = double.NaN;
			alarmMax = double.NaN;
			warnMin = double.NaN;
			warnMax = double.NaN;
			gi = new Form_Vergleichsgrafik.GraphInfo();

			foreach (Report.MkMaster v in mkc.mkmList)
			{
				Report.GetGwVGialues(v.messkanal, ref gi, ref alarmMin, ref alarmMax, ref warnMin, ref warnMax);
			}
		}

		/// <summary>
		/// Same merge for a plain channel list, used by the all-data sheets.
		/// </summary>
		private static void GetGwGiValues(List<Class_Messkanal> mkl, out Form_Vergleichsgrafik.GraphInfo gi, out double alarmMin, out double alarmMax, out double warnMin, out double warnMax)
		{
			alarmMin = double.NaN;
			alarmMax = double.NaN;
			warnMin = double.NaN;
			warnMax = double.NaN;
			gi = new Form_Vergleichsgrafik.GraphInfo();

			foreach (Class_Messkanal mk in mkl)
			{
				Report.GetGwVGialues(mk, ref gi, ref alarmMin, ref alarmMax, ref warnMin, ref warnMax);
			}
		}

		/// <summary>
		/// Merges one channel into the running values: the first value seen is taken; a later
		/// non-NaN value that differs turns the result to negative infinity, which callers treat as
		/// no common limit. Example: warnMin 5 and 5 stay 5; 5 and 6 give negative infinity, and it
		/// then stays there. Inactive alarm entries are skipped.
		/// </summary>
		private static void GetGwVGialues(Class_Messkanal mk, ref Form_Vergleichsgrafik.GraphInfo gi, ref double alarmMin, ref double alarmMax, ref double warnMin, ref double warnMax)
		{
			Alarm a = mk.alarmList[AlarmTyp.Warning];
			Alarm e = mk.alarmList[AlarmTyp.Alarm];

			// A later channel with NaN for a side leaves the merged value as it is.
			if (a.Active)
			{
				if (double.IsNaN(warnMin))
				{
					warnMin = a.MinGrenzwert;
				}
				else if (!double.IsNaN(a.MinGrenzwert))
				{
					// Any mismatch is permanent because no finite value equals negative infinity.
					if (warnMin != a.MinGrenzwert)
					{
						warnMin = double.NegativeInfinity;
					}
				}

				if (double.IsNaN(warnMax))
				{
					warnMax = a.MaxGrenzwert;
				}
				else if (!double.IsNaN(a.MaxGrenzwert))
				{
					if (warnMax != a.MaxGrenzwert)
					{
						warnMax = double.NegativeInfinity;
					}
				}
			}

			if (e.Active)
			{
				if (double.IsNaN(alarmMin))
				{
					alarmMin = e.MinGrenzwert;
				}
				else if (!double.IsNaN(e.MinGrenzwert))
				{
					if (alarmMin != e.MinGrenzwert)
					{
						alarmMin = double.NegativeInfinity;
					}
				}

				if (double.IsNaN(alarmMax))
				{
					alarmMax = e.MaxGrenzwert;
				}
				else if (!double.IsNaN(e.MaxGrenzwert))
				{
					if (alarmMax != e.MaxGrenzwert)
					{
						alarmMax = double.NegativeInfinity;
					}
				}
			}

			// The graph range grows to cover every channel's scale.
			if (gi.GraphMax < mk.graphScale.MaxYValue)
			{
				gi.GraphMax = mk.graphScale.MaxYValue;
			}

			if (gi.GraphMin > mk.graphScale.MinYValue)
			{
				gi.GraphMin = mk.graphScale.MinYValue;
			}

			// The first channel sets the base line; any later channel with another base line
			// clears GraphBaseEqual.
			if (!gi.GraphBaseInitialized)
			{
				gi.GraphBase = mk.graphScale.BaseYLine;
				gi.GraphBaseInitialized = true;
			}
			else if (gi.GraphBase != mk.graphScale.BaseYLine)
			{
				gi.GraphBaseEqual = false;
			}
		}
		#endregion

		// create data report
		#region private void CreateSiteReport(string FileName, Class_Standort Standort)
		private void CreateSiteReport(string FileName, Class_Standort Standort)
		{
			// Writes one workbook for a site: overview sheet first, then either the all-data
			// sheets or the per-month min/max/mean sheets, then the overview rows, then saves with
			// a retry prompt and quits Excel. On an error, Excel is quit and released and the
			// message is shown.
			Microsoft.Office.Interop.Excel.Application ExcelApp = null;
			AverageBuilder AllAvg = null;
			try
			{
				Microsoft.Office.Interop.Excel.ApplicationClass myExcel = new Microsoft.Office.Interop.Excel.ApplicationClass();
				// Alerts off so sheet deletion and SaveAs do not wait for Excel prompts.
				myExcel.DisplayAlerts = false;
				ExcelApp = myExcel;

				Workbook Workbook = ExcelApp.Workbooks.Add(Type.Missing);
				// Leaves only one sheet, which becomes the overview.
				while (Workbook.Worksheets.Count > 1)
				{
					((Worksheet)Workbook.Worksheets[1]).Delete();
				}
				Worksheet abridgmentSheet = (Worksheet)Workbook.Worksheets.get_Item(1);
				PrepareAbridgmentSheet(Standort, abridgmentSheet);

				// The all-data modes write their overview rows through AddAbridgment, so AllAvg
				// stays null for them.
				if (timeSelect == TimeSelect.Alle_Messdaten || timeSelect == TimeSelect.Alle_Messdaten_in_einem_Worksheet)
				{
					CreateMonthReportAllData(Workbook, Standort);
				}
				else
				{
					// The monthly tables feed AllAvg through GetVal; FinishAbridgmentSheet turns
					// it into overview rows.
					AllAvg = new AverageBuilder();
					CreateMonthReport(Workbook, Standort, AllAvg);
				}

				// With AllAvg null only autofit and sheet selection run.
				FinishAbridgmentSheet(abridgmentSheet, AllAvg);

				// Retry repeats SaveAs; Cancel ends the loop without a saved file.
				DialogResult dr = DialogResult.Retry;
				while (dr == DialogResult.Retry)
				{
					try
					{
						Workbook.SaveAs(FileName, XlFileFormat.xlWorkbookNormal, Type.Missing, Type.Missing, false, false, XlSaveAsAccessMode.xlNoChange, XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
						dr = DialogResult.Abort;
					}
					catch (Exception exc2)
					{
						Global.Debug(exc2);
						dr = MessageBox.Show(exc2.Message, FileName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Stop);
					}
				}
				ExcelApp.Quit();

				Global.ReleaseObject(abridgmentSheet);
				Global.ReleaseObject(Workbook);
				Global.ReleaseObject(ExcelApp);
			}
			catch (Exception exc1)
			{
				Global.Debug(exc1);
				MessageBox.Show(exc1.Message, language.Exception, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				// Excel may not have started, so Quit runs only for an existing instance.
				if (ExcelApp != null)
				{
					ExcelApp.Quit();
				}

				Global.ReleaseObject(ExcelApp);
			}
		}
		#endregion

		#region private void CreateMonthReportAllData(Microsoft.Office.Interop.Excel.Workbook Workbook, Class_Standort Standort)
		/// <summary>
		/// creates the sheets with all measured data of a site
		/// </summary>
		private void CreateMonthReportAllData(Workbook Workbook, Class_Standort Standort)
		{
			// Writes the all-data sheets for a site, one group per module: a sheet per month with
			// data, or one sheet in single-sheet mode, with bucket means per row, a chart and
			// optional carpet images, then the module's overview rows.
			string actionStr = "";
			int fCtr = (new int[] { 0, 5, 15, 30, 60 })[(int)timeFrame];
			DateTime tmpDt;
			List<string> SheetNames = new List<string>();

			Worksheet theSheet = null;
			// This path opens its own connection to the site database and closes it at the end.
			Connection db = new Connection();

			if (!DB.DbOpen(db, Standort))
			{
				MessageBox.Show(language.DBOpen_Failed);
				return;
			}

			Recordset rs = new Recordset();

			foreach (Class_Modul Modul in Class_Modul.GetModules(Standort))
			{
				// Modules of these types get no sheet.
				if (Modul.Modultyp == Class_Modul.MODULTYP.RECEIVER || Modul.Modultyp == Class_Modul.MODULTYP.REPEATER || Modul.Modultyp == Class_Modul.MODULTYP.UNBEKANNT)
				{
					continue;
				}
				
				// A TCHECKMODUL whose IsRealModul is true is skipped as well.
				if (Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && ((Class_TCheckModul)Modul).IsRealModul)
				{
					continue;
				}

				// Modules without channel nodes get no sheet.
				if (Modul.Nodes.Count == 0)
				{
					continue;
				}

				// mkList and messkanalList are parallel and hold only enabled channel types; their
				// position is the column and array index used below.
				List<long> mkList = new List<long>();
				List<Class_Messkanal> messkanalList = new List<Class_Messkanal>();
				foreach (Class_Messkanal mk in Modul.Nodes)
				{
					if (enabledChannelList.Contains(mk.Kanaltyp))
					{
						mkList.Add(mk.ID);
						messkanalList.Add(mk);
					}				
				}

				// Totals for the overview per channel: raw sum, count, min and max over all sheets
				// of the module.
				double[] allAvgSum = new double[messkanalList.Count];
				int[] allAvgCnt = new int[messkanalList.Count];
				double[] allMinVal = new double[messkanalList.Count];
				double[] allMaxVal = new double[messkanalList.Count];

				Array.Clear(allAvgSum, 0, allAvgSum.Length);
				Array.Clear(allAvgCnt, 0, allAvgCnt.Length);
				Array.Clear(allMinVal, 0, allMinVal.Length);
				Array.Clear(allMaxVal, 0, allMaxVal.Length);

				// Min and max start at the opposite extremes so the first value replaces them.
				for (int i = 0; i < allMinVal.Length; i++)
				{
					allMinVal[i] = double.MaxValue;
				}

				for (int i = 0; i < allMaxVal.Length; i++)
				{
					allMaxVal[i] = double.MinValue;
				}

				#region Create processing sheet
				// In single-sheet mode the module's whole range is queried and its sheet created
				// once, before the month loop.
				if (timeSelect == TimeSelect.Alle_Messdaten_in_einem_Worksheet)
				{
					string kanaelle = "";
					foreach (Class_Messkanal mk in Modul.Nodes)
					{
						if (enabledChannelList.Contains(mk.Kanaltyp))
						{
							kanaelle += (kanaelle == "" ? "" : " or ") + "KanalID = " + mk.ID;
						}
					}

					string SQLstr = "T_LogMessdaten WHERE (" + kanaelle + ") AND (DateDiff(\"s\",[Zeitstempel], '" + fromDate + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" + toDate + "') >= 0) order by Zeitstempel";

					if (!DB.RsOpen(db, rs, SQLstr))
					{
						Global.Debug("Unable to open " + SQLstr);
						continue;
					}
					if (rs.RecordCount == 0)
					{
						rs.Close();
						continue;
					}
					theSheet = (Worksheet)Workbook.Worksheets.Add(Type.Missing, Workbook.Worksheets[Workbook.Worksheets.Count], Type.Missing, Type.Missing);
				}
				#endregion

				// Month loop from the first of fromDate's local month; in single-sheet mode it
				// runs once.
				for (DateTime month = new DateTime(fromDate.ToLocalTime().Year, fromDate.ToLocalTime().Month, 1); month <= toDate.ToLocalTime(); month = month.AddMonths(1))
				{
					if (timeSelect == TimeSelect.Alle_Messdaten_in_einem_Worksheet)
					{
						// Setting month to toDate makes the increment end the loop after this
						// pass.
						month = toDate.ToLocalTime();
					}
					System.Windows.Forms.Application.DoEvents();
					if (cancel)
					{
						break;
					}

					// Held during each sheet and cleared in the finally, also on error.
					Modul.Standort.Projekt.PreventDoubleKill = true;

					try
					{
						#region write each sheet
						if (timeSelect == TimeSelect.Alle_Messdaten)
						{
							string kanaelle = "";
							foreach (Class_Messkanal mk in Modul.Nodes)
							{
								if (enabledChannelList.Contains(mk.Kanaltyp))
								{
									kanaelle += (kanaelle == "" ? "" : " or ") + "KanalID = " + mk.ID;
								}
							}

							string SQLstr = "T_LogMessdaten WHERE (" + kanaelle + ") AND (DateDiff(\"s\",[Zeitstempel], '" + month.ToUniversalTime() + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" + month.AddMonths(1).ToUniversalTime() + "') > 0) AND (DateDiff(\"s\",[Zeitstempel], '" + fromDate + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" + toDate + "') >= 0) order by Zeitstempel";

							if (!DB.RsOpen(db, rs, SQLstr))
							{
								Global.Debug("Unable to open " + SQLstr);
								continue;
							}
							if (rs.RecordCount == 0)
							{
								rs.Close();
								continue;
							}
							theSheet = (Worksheet)Workbook.Worksheets.Add(Type.Missing, Workbook.Worksheets[Workbook.Worksheets.Count], Type.Missing, Type.Missing);
						}

						// setting up the sheet name and formats
						int i = timeSelect == TimeSelect.Alle_Messdaten ? 24 : 31;
						// Same naming as in CreateMonthReportExcelList: module path tail of 24 or
						// 31 characters, '/' replaced, a three-digit counter for duplicates.
						string tmpSheetName = (timeSelect == TimeSelect.Alle_Messdaten ? month.ToString("MMM yy") + " " : "") + (Modul.FullSlashName.Length > i ? Modul.FullSlashName.Substring(Modul.FullSlashName.Length - i) : Modul.FullSlashName).Replace("/", "_");
						int k = 1;
						i -= 3;
						while (SheetNames.Contains(tmpSheetName)) tmpSheetName = (timeSelect == TimeSelect.Alle_Messdaten ? month.ToString("MMM yy") + " " : "") + (k++).ToString("000") + (Modul.FullSlashName.Length > i ? Modul.FullSlashName.Substring(Modul.FullSlashName.Length - i) : Modul.FullSlashName).Replace("/", "_");
						SheetNames.Add(tmpSheetName);
						theSheet.Name = tmpSheetName;
						actionStr = "Export " + theSheet.Name;
						Global.actionList.Add(actionStr);

						// setting the logo and the page header
						SetLogo(theSheet);
						theSheet.get_Range(theSheet.Cells[1, 1], theSheet.Cells[1, 1]).EntireColumn.ColumnWidth = 20;
						theSheet.get_Range(theSheet.Cells[1, 2], theSheet.Cells[1, 16]).EntireColumn.ColumnWidth = 15;
						theSheet.get_Range(theSheet.Cells[2, 14], theSheet.Cells[7, 20]).HorizontalAlignment = XlHAlign.xlHAlignCenter;
						// Title in row 2, module in row 3, time selection in row 5 after the row
						// += 1 skip.
						int row = 2;
						theSheet.Cells[row, 4] = language.MonthReport + ":";
						row++;
						theSheet.Cells[row, 4] = language.Form_LogIt_Modul;
						theSheet.Cells[row++, 6] = Modul.FullSlashName;
						// row += 1 inside the index moves from 4 to 5 before writing.
						theSheet.Cells[row += 1, 4] = language.Messzeiten + ":";
						theSheet.Cells[row++, 6] = TimeSelectString[(int)timeSelect];

						// write the containing channels into the sheet
						row = 9;
						// Column 2 onward, one per enabled channel, matching the value columns of
						// the buffer.
						foreach (Class_Messkanal mk in messkanalList)
						{
							string typ = mk.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && mk is Class_RealerMesskanal ? "TCM: " : "";
							// Column by position in the channel list, after the timestamp column.
							theSheet.Cells[row, messkanalList.IndexOf(mk) + 2] = typ + mk.Bezeichnung;
						}
						row++;

						// write the data into the sheet
						rs.MoveFirst();
						tmpDt = DateTime.MinValue;
						int recCtr = 0;
						int progressStep = rs.RecordCount / 100;
						if (progressStep == 0)
						{
							progressStep = 1;
						}

						// Rows 10 to 65519 fit under the 65536-row limit of the .xls format; more
						// rows continue in a new column block to the right.
						const int RowBufferSize = 65510;
						// Row 10, the first data row, is the top of every column block.
						int destOffsetRow = row;
						int colOffset = 0;
						// -1 so the first record's flush, which has no values yet, moves the index
						// to 0 before the first timestamp is stored.
						row = -1;

						// Per-channel sums, counts and red flags of the current bucket, reset
						// after each flush.
						double[] tmpMittelwert = new double[mkList.Count];
						bool[] tmpRotText = new bool[mkList.Count];
						int[] cntMittelwert = new int[mkList.Count];

						for (int ii = 0; ii < tmpMittelwert.Length; ii++)
						{
							tmpMittelwert[ii] = 0.0;
							cntMittelwert[ii] = 0;
							tmpRotText[ii] = false;
						}

						// Buffer rows map to sheet rows destOffsetRow + index in the current
						// block; column 0 is the time, then one column per channel.
						object[,] arr = new object[RowBufferSize, mkList.Count + 1];

						while (!rs.EOF && !cancel)
						{
							// Strictly later than the bucket end starts a new row, so a record
							// exactly at the end still counts into the current bucket, and with
							// fCtr 0 all records of one timestamp share a row.
							if ((DateTime)rs.Fields["Zeitstempel"].Value > tmpDt)
							{
								// store the mean values
								for (int j = 0; j < tmpMittelwert.Length; j++)
								{
									if (cntMittelwert[j] > 0)
									{
										// The value goes into the buffer, while red colouring is
										// applied at once to the matching cell of the current
										// block.
										arr[row, j + 1] = messkanalList[j].SkalierterWert(tmpMittelwert[j] / cntMittelwert[j]);
										if (tmpRotText[j])
										{
											((Microsoft.Office.Interop.Excel.Range)theSheet.Cells[row + destOffsetRow, colOffset + j + 2]).Interior.Color = XlRgbColor.rgbRed;
										}
										// Raw sums and counts go into the module totals for
										// AddAbridgment.
										allAvgSum[j] += tmpMittelwert[j];
										allAvgCnt[j] += cntMittelwert[j];
									}
									tmpMittelwert[j] = 0.0;
									cntMittelwert[j] = 0;
									tmpRotText[j] = false;
								}

								row++;
								// A full buffer is written to the current block, then the next
								// block starts mkList.Count + 2 columns further right: with 3
								// channels the first block uses A to D, E stays blank and the next
								// starts at F.
								if (row == RowBufferSize)
								{
									((Microsoft.Office.Interop.Excel.Range)theSheet.Cells[destOffsetRow, colOffset + 1]).get_Resize(RowBufferSize, mkList.Count + 1).set_Value(XlRangeValueDataType.xlRangeValueDefault, arr);
									// The buffer is cleared so leftover rows from the previous
									// block are not written again.
									colOffset += mkList.Count + 2;
									row = 0;
									Array.Clear(arr, 0, arr.Length);
								}

								tmpDt = (DateTime)rs.Fields["Zeitstempel"].Value;
								if (fCtr > 0)
								{
									// Bucket start with seconds dropped: fCtr 15 turns 10:37:12
									// into 10:30.
									tmpDt = tmpDt.Date.AddHours((int)tmpDt.TimeOfDay.TotalHours).AddMinutes((tmpDt.Minute / fCtr) * fCtr);
								}
								// The stored time is local; tmpDt then becomes the bucket end used
								// in the comparison above.
								arr[row, 0] = tmpDt.ToLocalTime();
								tmpDt = tmpDt.AddMinutes(fCtr);
							}

							// Negative channel IDs are skipped.
							long ka = (int)rs.Fields["KanalID"].Value;
							if (ka >= 0)
							{
								try
								{
									// A channel outside the enabled list gives -1; the access then
									// throws and the catch logs and skips the record.
									int j = mkList.IndexOf(ka);
									double tmpWert = (double)rs.Fields["Wert"].Value;
									tmpMittelwert[j] += tmpWert;
									cntMittelwert[j]++;
									
									// Here a cell is marked red whenever Grenzwertverletzung
									// reports the value; the limitViolation option is not
									// consulted in this path.
									if (messkanalList[j].Grenzwertverletzung(tmpWert, true))
									{
										tmpRotText[j] = true;
									}

									// Min and max are tracked on raw values and scaled when
									// written by AddAbridgment.
									if (tmpWert > allMaxVal[j])
									{
										allMaxVal[j] = tmpWert;
									}

									if (tmpWert < allMinVal[j])
									{
										allMinVal[j] = tmpWert;
									}
								}
								catch (Exception exc)
								{
									Global.Debug(exc);
								}
							}
							rs.MoveNext();
							if (recCtr++ % progressStep == 0)
							{
								// This path uses the whole bar: reading maps to 0 to 80%, chart
								// steps follow up to 100.
								Global.SetProgressBar(80.0 * recCtr / rs.RecordCount); System.Windows.Forms.Application.DoEvents();
							}
						}

						// The last bucket is stored after the loop, as nothing triggers its flush.
						for (int j = 0; j < tmpMittelwert.Length; j++)
						{
							if (cntMittelwert[j] > 0)
							{
								arr[row, j + 1] = messkanalList[j].SkalierterWert(tmpMittelwert[j] / cntMittelwert[j]);
								if (tmpRotText[j])
								{
									((Microsoft.Office.Interop.Excel.Range)theSheet.Cells[row + destOffsetRow, colOffset + j + 2]).Interior.Color = XlRgbColor.rgbRed;
								}
								allAvgSum[j] += tmpMittelwert[j];
								allAvgCnt[j] += cntMittelwert[j];
							}
							else
							{
								arr[row, j + 1] = null;
							}
							tmpMittelwert[j] = 0.0;
							cntMittelwert[j] = 0;
							tmpRotText[j] = false;
						}

						// Writes buffer rows 0 to row into the current block.
						if (row > 0)
						{
							((Microsoft.Office.Interop.Excel.Range)theSheet.Cells[destOffsetRow, colOffset + 1]).get_Resize(row + 1, mkList.Count + 1).set_Value(XlRangeValueDataType.xlRangeValueDefault, arr);
						}

						// After a wrap the first block is full, so formatting runs to row 65520;
						// otherwise to the last written row.
						theSheet.get_Range(theSheet.Cells[1, 1], theSheet.Cells[colOffset > 0 ? 65520 : row + destOffsetRow, 16]).Font.Size = 8;

						// Every block's first column gets the date format; the step equals the
						// block distance.
						for (int col = 0; col <= colOffset; col += mkList.Count + 2)
						{
							theSheet.get_Range(theSheet.Cells[destOffsetRow, col + 1], theSheet.Cells[row + destOffsetRow, col + 1]).NumberFormat = "dd/mm/yyyy hh:mm:ss";
						}

						// Same limit merge and band chart as in CreateMonthReportExcelList, over
						// the module's enabled channels.
						GetGwGiValues(messkanalList, out Form_Vergleichsgrafik.GraphInfo gi, out double alarmMin, out double alarmMax, out double warnMin, out double warnMax);
						bool uae = !double.IsNaN(alarmMin) && !double.IsInfinity(alarmMin);
						bool ove = !double.IsNaN(alarmMax) && !double.IsInfinity(alarmMax);
						bool uaa = !double.IsNaN(warnMin) && !double.IsInfinity(warnMin);
						bool ova = !double.IsNaN(warnMax) && !double.IsInfinity(warnMax);
						bool wval = uae || ove || uaa || ova;
						int StartX = messkanalList.Count + (wval ? 1 : 0);
						// Chart placed right of the first block's data columns.
						Microsoft.Office.Interop.Excel.Chart myChart = ((ChartObjects)theSheet.ChartObjects(Type.Missing)).Add(113 + messkanalList.Count * 5.6 * 15, 140, 1000, 500).Chart;
						Microsoft.Office.Interop.Excel.Range myexcelRange = theSheet.get_Range(theSheet.Cells[9, 1], theSheet.Cells[colOffset > 0 ? 65520 : row + destOffsetRow, 1 + messkanalList.Count]);
						myChart.SetSourceData(myexcelRange, Missing.Value);
						myChart.ChartType = XlChartType.xlXYScatterLinesNoMarkers;
						myChart.DisplayBlanksAs = XlDisplayBlanksAs.xlInterpolated;
						SeriesCollection mySeriesCollection = (SeriesCollection)myChart.SeriesCollection(Type.Missing);
						Global.SetProgressBar(82);

						foreach (Class_Messkanal messkanal in messkanalList)
						{
							if (messkanal.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
							{
								try
								{
									foreach (Microsoft.Office.Interop.Excel.Series s in mySeriesCollection)
									{
										if (s.Name == "TCM: " + messkanal.Bezeichnung)
										{
											s.ChartType = XlChartType.xlXYScatter;
										}
									}
								}
								catch  (Exception exc)
								{
									Global.Debug(exc);
								}
							}
						}

						if (wval)
						{
							theSheet.Cells[10, StartX + 2] = language.Grenzwerte;
							int[] color = { 255, 8421504, 16777215, 8421504, 255 };

							foreach (object o in (LegendEntries)myChart.Legend.LegendEntries(Type.Missing)) ((LegendEntry)o).LegendKey.Shadow = true;
							string[] GwSeriesNames = { "AlarmMin", "WarnMin", "Good", "WarnMax", "AlarmMax" };
							for (int gwIndex = 0; gwIndex < 5; gwIndex++)
							{
								Global.SetProgressBar(84 + gwIndex * 2);
								System.Windows.Forms.Application.DoEvents();
								Microsoft.Office.Interop.Excel.Series se = mySeriesCollection.NewSeries();
								se.AxisGroup = XlAxisGroup.xlSecondary;
								se.Name = "GW_" + GwSeriesNames[gwIndex];
								se.Values = theSheet.get_Range(theSheet.Cells[11 + gwIndex, StartX + 2], theSheet.Cells[11 + gwIndex, StartX + 2]);
								se.ChartType = XlChartType.xlColumnStacked;
								se.Format.Fill.ForeColor.RGB = color[gwIndex];
								se.Format.Fill.Transparency = (float)(0.6666667);
							}
							Global.SetProgressBar(94);
							System.Windows.Forms.Application.DoEvents();

							List<Microsoft.Office.Interop.Excel.LegendEntry> LeToDelete = new List<Microsoft.Office.Interop.Excel.LegendEntry>();
							foreach (Microsoft.Office.Interop.Excel.LegendEntry le in (LegendEntries)myChart.Legend.LegendEntries(Type.Missing))
							{
								try
								{
									if (!le.LegendKey.Shadow)
									{
										LeToDelete.Add(le);
									}
									le.LegendKey.Shadow = false;
								}
								catch
								{
									LeToDelete.Add(le);
								}
							}
							LeToDelete.ForEach(le => le.Delete());

							Global.SetProgressBar(96);
							System.Windows.Forms.Application.DoEvents();
							Microsoft.Office.Interop.Excel.Axis X2Achse = (Microsoft.Office.Interop.Excel.Axis)myChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlSecondary);
							X2Achse.MaximumScale = gi.GraphMax - gi.GraphMin;
							X2Achse.MinimumScale = 0;
							X2Achse.TickLabelPosition = XlTickLabelPosition.xlTickLabelPositionNone;
							((ChartGroup)myChart.ChartGroups(1)).GapWidth = 0;

							double vlast = gi.GraphMin;
							double v = uae ? (alarmMin > vlast ? alarmMin - vlast : 0) : 0;
							theSheet.Cells[11, StartX + 2] = v;
							vlast += v;
							v = uaa ? (warnMin > vlast ? warnMin - vlast : 0) : 0;
							theSheet.Cells[12, StartX + 2] = v;
							vlast += v;
							v = ova ? (warnMax > vlast ? warnMax - vlast : 0) : ove ? (alarmMax > vlast ? alarmMax - vlast : 0) : gi.GraphMax - vlast;
							theSheet.Cells[13, StartX + 2] = v;
							vlast += v;
							v = ove ? (alarmMax > vlast ? alarmMax - vlast : 0) : gi.GraphMax - vlast;
							theSheet.Cells[14, StartX + 2] = v;
							vlast += v;
							theSheet.Cells[15, StartX + 2] = gi.GraphMax > vlast ? gi.GraphMax - vlast : 0;
							Global.SetProgressBar(98); System.Windows.Forms.Application.DoEvents();
						}
						Microsoft.Office.Interop.Excel.Axis X1Achse = (Microsoft.Office.Interop.Excel.Axis)myChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
						if (gi.GraphBaseEqual)
						{
							X1Achse.CrossesAt = gi.GraphBase;
						}
						else
						{
							X1Achse.CrossesAt = X1Achse.MinimumScale;
						}

						X1Achse.MaximumScale = gi.GraphMax;
						X1Achse.MinimumScale = gi.GraphMin;
						((Microsoft.Office.Interop.Excel.Axis)myChart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary)).TickLabels.NumberFormat = "dd/MM/yy";

						// The carpet images go below the chart; DoCarpetPlot filters and rewinds
						// the recordset itself.
						DoCarpetPlot(rs, messkanalList, theSheet, 112 + messkanalList.Count*5.6f*15);
						rs.Close();
						Global.ReleaseObject(theSheet);
						Global.SetProgressBar(100); System.Windows.Forms.Application.DoEvents();
						#endregion
					}
					catch (Exception exc)
					{
						Global.Debug(exc);
					}
					finally
					{
						// Runs also after an error or an empty month, so the flag does not stay
						// set.
						Modul.Standort.Projekt.PreventDoubleKill = false;
						Global.actionList.Remove(actionStr);
						Global.SetProgressBar(0);
					}
				}
				// Overview rows for the module are written once after all of its sheets.
				AddAbridgment(Workbook, messkanalList, allAvgCnt, allAvgSum, allMinVal, allMaxVal);
			}
			Global.SetProgressBar(0);
			db.Close();
		}
		#endregion

		#region private void CreateMonthReport(Microsoft.Office.Interop.Excel.Workbook Workbook, TreeNode Node)

		/// <summary>
		/// creates each standort report
		/// </summary>
		private void CreateMonthReport(Workbook Workbook, TreeNode Node, AverageBuilder AllAvg)
		{
			// Writes one sheet per month of the range with min, max and mean per channel and
			// period; a month without any data has its sheet deleted again.
			int xCnt = 0;

			// starting row number
			int i = 2;
			double MaxProgress = 100;
			// Equal progress per month: three months give about 33.3 each.
			double stepProgress = MaxProgress /
								((toDate.Month - fromDate.Month) +
								(12 * (toDate.Year - fromDate.Year)) + 1);

			Connection db = new Connection();
			Worksheet theSheet;
			// Opens the database of the given node; on failure no sheets are added.
			if (!DB.DbOpen(db, Node))
			{
				MessageBox.Show(language.DBOpen_Failed);
				return;
			}

			// Months from the first of fromDate's local month up to toDate.
			for (DateTime d = new DateTime(fromDate.ToLocalTime().Year, fromDate.ToLocalTime().Month, 1); d <= toDate.ToLocalTime(); d = d.AddMonths(1))
			{
				theSheet = (Worksheet)Workbook.Worksheets.Add(Type.Missing, Workbook.Worksheets[Workbook.Worksheets.Count], Type.Missing, Type.Missing);
				// Month names as sheet names; two months with the same name in different years do
				// not occur because the year is part of it.
				theSheet.Name = d.ToString("MMM yyyy");
				SetLogo(theSheet);
				// 32 narrow columns, one per day plus labels, for the Benutzerdefiniert layout.
				theSheet.get_Range(theSheet.Cells[1, 1], theSheet.Cells[1, 32]).EntireColumn.ColumnWidth = 3.2;
				theSheet.get_Range(theSheet.Cells[1, 1], theSheet.Cells[32000, 32]).Font.Size = 7;
				theSheet.get_Range(theSheet.Cells[2, 14], theSheet.Cells[7, 20]).HorizontalAlignment = XlHAlign.xlHAlignCenter;

				i = 2;
				theSheet.Cells[i, 11] = language.MonthReport + ":";
				((Microsoft.Office.Interop.Excel.Range)theSheet.Cells[i, 14]).HorizontalAlignment = XlHAlign.xlHAlignLeft;
				theSheet.Cells[i++, 14] = Node.FullPath;
				theSheet.Cells[i += 1, 11] = language.Messzeiten + ":";
				// User-defined times go into row 4 from column 14; other modes write the time
				// selection text there.
				if (timeSelect == TimeSelect.Benutzerdefiniert)
				{
					int col = 14;
					foreach (TimeSpan t in userDefTimes)
					{
						theSheet.Cells[i, col++] = t.ToString("hh\\:mm"); ;
					}
					i++;
				}
				else
				{
					theSheet.Cells[i++, 14] = TimeSelectString[(int)timeSelect];
				}

				// Channel blocks start below row 9; DoCreateMonthReport increments before writing
				// the first module line.
				i = 9;
				// Only months where some window had data keep their sheet.
				if (!DoCreateMonthReport(Node, db, d, theSheet, ref i, (xCnt++)*stepProgress, stepProgress, AllAvg))
				{
					theSheet.Delete();
				}
				Global.ReleaseObject(theSheet);
			}
			Global.SetProgressBar(0);
			db.Close();
		}
		#endregion

		#region private bool DoCreateMonthReport(TreeNode Node, ADODB.Connection db, DateTime month, Microsoft.Office.Interop.Excel.Worksheet Worksheet, ref int row)

		/// <summary>
		/// writes the values of all channels of a node for one month
		/// </summary>
		private bool DoCreateMonthReport(TreeNode Node, Connection db, DateTime month, Worksheet Worksheet, ref int row, double ProgressStart, double ProgressSpan, AverageBuilder AllAvg)
		{
			// Writes one block per enabled channel for the month and returns true if any window
			// had data. GetVal only moves the recordset forward, so the windows must be requested
			// in ascending time order within each channel.
			bool ret = false;

			Class_Modul lastModul = null;
			Recordset rs = new Recordset();
			// Only enabled channel types are written.
			List<Class_Messkanal> mkl = Class_Messkanal.GetChannels(Node).Where(c => enabledChannelList.Contains(c.Kanaltyp)).ToList();
			foreach (Class_Messkanal MeasuringChannel in mkl)
			{
				Global.SetProgressBar(ProgressStart + ProgressSpan * (mkl.IndexOf(MeasuringChannel) + 1) / (mkl.Count));
				// The query is not limited in time: each channel's full history is loaded for
				// every month and skipped forward by GetVal.
				if (!DB.RsOpen(db, rs, "T_LogMessdaten WHERE KanalID = " + MeasuringChannel.ID + " order by Zeitstempel"))
				{
					Global.Debug("Unable to open ADODB.Recordset T_LogMessdaten WHERE KanalID = " + MeasuringChannel.ID + " order by Zeitstempel in " + MeasuringChannel.FullSlashName);
					continue;
				}

				if (rs.RecordCount == 0)
				{
					rs.Close();
					continue;
				}

				rs.MoveFirst();

				// A module line is written whenever the module changes from the previous channel.
				if (MeasuringChannel.Modul != lastModul)
				{
					row++;
					lastModul = MeasuringChannel.Modul;
					Worksheet.Cells[row, 1] = language.Form_LogIt_Modul;
					Worksheet.Cells[row++, 3] = lastModul.FullSlashName;
				}
				Worksheet.Cells[row, 2] = language.Messkanal;
				Worksheet.Cells[row++, 4] = MeasuringChannel.Bezeichnung;
				switch (timeSelect)
				{
					// Benutzerdefiniert: days are columns (day number + 1), and each user time
					// gets three rows, Min, Max and Avg.
					case TimeSelect.Benutzerdefiniert:
						// measurementRow holds the day numbers; the Min/Max/Avg rows follow below.
						int measurementRow = row++;
						foreach (TimeSpan ts in userDefTimes)
						{
							Worksheet.Cells[row++, 1] = "Min";
							Worksheet.Cells[row++, 1] = "Max";
							Worksheet.Cells[row++, 1] = "Avg";
						}

						if (MeasuringChannel.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR)
						{
							Worksheet.get_Range(Worksheet.Cells[measurementRow + 1, 2], Worksheet.Cells[row, 32]).NumberFormat = "0.0";
						}

						// Days run over the whole calendar month.
						for (int monthDayNumber = 1; monthDayNumber <= DateTime.DaysInMonth(month.Year, month.Month); monthDayNumber++)
						{
							DateTime day = new DateTime(month.Year, month.Month, monthDayNumber);
							// Time-frame reports skip days outside the report range; annual
							// reports keep the full month.
							if (reportType == ReportType.TimeFrame)
							{
								if (day < fromDate.ToLocalTime().Date)
								{
									continue;
								}

								if (day > toDate.ToLocalTime().Date)
								{
									continue;
								}
							}

							// Every day starts again at the top rows because days are columns
							// here.
							row = measurementRow;
							Worksheet.Cells[row++, monthDayNumber + 1] = monthDayNumber;
							for (int tsNum = 0; tsNum < userDefTimes.Count; tsNum++)
							{
								DateTime from = day.Add(userDefTimes[tsNum]);
								// Each window runs to the next user time, the last to the first
								// time of the next day: times 06:00 and 18:00 give 06:00 to 18:00
								// and 18:00 to 06:00 the next morning.
								DateTime to = day.Add(tsNum + 1 < userDefTimes.Count ? userDefTimes[tsNum + 1] : userDefTimes[0] + TimeSpan.FromDays(1));
								if (GetVal(MeasuringChannel, rs, from, to, out double Min, out double Max, out double Avg, out bool GwFail, AllAvg))
								{
									ret = true;
									Worksheet.Cells[row++, monthDayNumber + 1] = MeasuringChannel.SkalierterWert(Min);
									Worksheet.Cells[row++, monthDayNumber + 1] = MeasuringChannel.SkalierterWert(Max);
									Worksheet.Cells[row, monthDayNumber + 1] = MeasuringChannel.SkalierterWert(Avg);
									if (GwFail)
									{
										Worksheet.get_Range(Worksheet.Cells[row, monthDayNumber + 1], Worksheet.Cells[row, monthDayNumber + 1]).Interior.Color = XlRgbColor.rgbRed;
									}
									row++;
								}
								else
								{
									// Without data the three rows stay empty and the row index
									// still moves on.
									row += 3;
								}
							}
						}
						row++;
						break;

					// Stündlich: hours are columns 3 to 26 with headings, and each day takes three
					// rows, Min, Max and Avg.
					case TimeSelect.Stündlich:
						for (int i = 0; i < 24; i++)
						{
							Worksheet.Cells[row, i + 3] = new TimeSpan(i, 0, 0).ToString("hh\\:mm");
						}

						row++;
						// One block of three rows per day within the month.
						for (int monthDayNumber = 1; monthDayNumber <= DateTime.DaysInMonth(month.Year, month.Month); monthDayNumber++)
						{
							DateTime day = new DateTime(month.Year, month.Month, monthDayNumber);
							if (reportType == ReportType.TimeFrame)
							{
								if (day < fromDate.ToLocalTime().Date)
								{
									continue;
								}

								if (day > toDate.ToLocalTime().Date)
								{
									continue;
								}
							}

							Worksheet.Cells[row, 1] = monthDayNumber;
							Worksheet.Cells[row, 2] = "Min";
							Worksheet.Cells[row + 1, 2] = "Max";
							Worksheet.Cells[row + 2, 2] = "Avg";
							if (MeasuringChannel.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR)
							{
								Worksheet.get_Range(Worksheet.Cells[row, 3], Worksheet.Cells[row + 2, 26]).NumberFormat = "0.0";
							}

							// Each hour is the window [hour, hour + 1).
							for (int hourNumber = 0; hourNumber < 24; hourNumber++)
							{
								DateTime from = day.AddHours(hourNumber);
								if (GetVal(MeasuringChannel, rs, from, from.AddHours(1), out double Min, out double Max, out double Avg, out bool GwFail, AllAvg))
								{
									ret = true;
									Worksheet.Cells[row, hourNumber + 3] = MeasuringChannel.SkalierterWert(Min);
									Worksheet.Cells[row + 1, hourNumber + 3] = MeasuringChannel.SkalierterWert(Max);
									Worksheet.Cells[row + 2, hourNumber + 3] = MeasuringChannel.SkalierterWert(Avg);
									if (GwFail)
									{
										Worksheet.get_Range(Worksheet.Cells[row + 2, hourNumber + 3], Worksheet.Cells[row + 2, hourNumber + 3]).Interior.Color = XlRgbColor.rgbRed;
									}
								}
							}
							row += 3;
						}
						row++;
						break;

					// Alle_30_Minuten: two heading rows, full and half hours; each day takes six
					// rows, the first three for minutes 0 to 30 of each hour, the last three for
					// 30 to 60.
					case TimeSelect.Alle_30_Minuten:
						for (int i = 0; i < 24; i++)
						{
							Worksheet.Cells[row, i + 3] = new TimeSpan(i, 0, 0).ToString("hh\\:mm");
							Worksheet.Cells[row + 1, i + 3] = new TimeSpan(i, 30, 0).ToString("hh\\:mm");
						}

						row += 2;
						// One block of six rows per day within the month.
						for (int monthDayNumber = 1; monthDayNumber <= DateTime.DaysInMonth(month.Year, month.Month); monthDayNumber++)
						{
							DateTime day = new DateTime(month.Year, month.Month, monthDayNumber);
							if (reportType == ReportType.TimeFrame)
							{
								if (day < fromDate.ToLocalTime().Date)
								{
									continue;
								}

								if (day > toDate.ToLocalTime().Date)
								{
									continue;
								}
							}

							Worksheet.Cells[row, 1] = monthDayNumber;
							Worksheet.Cells[row, 2] = "Min";
							Worksheet.Cells[row + 1, 2] = "Max";
							Worksheet.Cells[row + 2, 2] = "Avg";
							Worksheet.Cells[row + 3, 2] = "Min";
							Worksheet.Cells[row + 4, 2] = "Max";
							Worksheet.Cells[row + 5, 2] = "Avg";
							if (MeasuringChannel.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR)
							{
								Worksheet.get_Range(Worksheet.Cells[row, 3], Worksheet.Cells[row + 5, 26]).NumberFormat = "0.0";
							}

							// Both half hours of an hour share one column, one below the other.
							for (int hourNumber = 0; hourNumber < 24; hourNumber++)
							{
								DateTime from = day.AddHours(hourNumber);
								if (GetVal(MeasuringChannel, rs, from, from.AddMinutes(30), out double Min, out double Max, out double Avg, out bool GwFail, AllAvg))
								{
									ret = true;
									Worksheet.Cells[row, hourNumber + 3] = MeasuringChannel.SkalierterWert(Min);
									Worksheet.Cells[row + 1, hourNumber + 3] = MeasuringChannel.SkalierterWert(Max);
									Worksheet.Cells[row + 2, hourNumber + 3] = MeasuringChannel.SkalierterWert(Avg);
									if (GwFail)
									{
										Worksheet.get_Range(Worksheet.Cells[row + 2, hourNumber + 3], Worksheet.Cells[row + 2, hourNumber + 3]).Interior.Color = XlRgbColor.rgbRed;
									}
								}
								// The second half hour continues from where the first call left
								// the recordset.
								if (GetVal(MeasuringChannel, rs, from.AddMinutes(30), from.AddHours(1), out Min, out Max, out Avg, out GwFail, AllAvg))
								{
									ret = true;
									Worksheet.Cells[row + 3, hourNumber + 3] = MeasuringChannel.SkalierterWert(Min);
									Worksheet.Cells[row + 4, hourNumber + 3] = MeasuringChannel.SkalierterWert(Max);
									Worksheet.Cells[row + 5, hourNumber + 3] = MeasuringChannel.SkalierterWert(Avg);
									if (GwFail)
									{
										Worksheet.get_Range(Worksheet.Cells[row + 5, hourNumber + 3], Worksheet.Cells[row + 5, hourNumber + 3]).Interior.Color = XlRgbColor.rgbRed;
									}
								}
							}

							row += 6;
						}
						row++;
						break;
				}

				// Each channel's recordset is closed before the next channel reuses it.
				rs.Close();
			}
			return ret;
		}
		#endregion

		#region private bool GetVal(Class_Messkanal mk, ADODB.Recordset rs, DateTime From, DateTime To, out double Min, out double Max, out double Avg, out bool GwFail)

		private bool GetVal(Class_Messkanal mk, Recordset rs, DateTime From, DateTime To, out double Min, out double Max, out double Avg, out bool GwFail, AverageBuilder AllAvg)
		{
			// The window is built without a Kind, so ToUniversalTime treats it as local time,
			// matching the other paths that convert stored timestamps with ToLocalTime.
			DateTime from = From.ToUniversalTime();
			DateTime to = To.ToUniversalTime();
			uint i = 0;
			Min = double.MaxValue;
			Max = double.MinValue;
			Avg = 0;
			GwFail = false;

			// Skips records before the window; they are not counted anywhere.
			while (!rs.EOF && (DateTime)rs.Fields["Zeitstempel"].Value < from)
			{
				rs.MoveNext();
			}

			// Consumes the window [from, to) and leaves the recordset on the first record at or
			// after to, where the next call continues.
			while (!rs.EOF && (DateTime)rs.Fields["Zeitstempel"].Value < to)
			{
				double Wert = (double)rs.Fields["Wert"].Value;
				i++;
				Avg += Wert;
				if (Wert < Min)
				{
					Min = Wert;
				}

				if (Wert > Max)
				{
					Max = Wert;
				}

				if (limitViolation && mk.Grenzwertverletzung(Wert, true))
				{
					GwFail = true;
				}

				AllAvg.Add(mk.ID, Wert);
				rs.MoveNext();
			}

			// No values: false, with Min and Max left at their starting extremes.
			if (i == 0)
			{
				return false;
			}

			Avg /= i;
			return true;
		}
		#endregion

		/// <summary>
		/// cancel the processing
		/// </summary>
		internal static void Cancel()
		{
			// Static, so it stops whichever report is running; the next Report constructor clears
			// it again.
			cancel = true;
		}

		/// <summary>
		/// One channel of a composition and whether it is a master channel.
		/// </summary>
		public struct MkMaster
		{
			public Class_Messkanal messkanal;
			/// <summary>
			/// Master channels limit the written rows to windows around their own record times.
			/// </summary>
			public bool master;
		}

		/// <summary>
		/// A named group of channels written together onto one sheet.
		/// </summary>
		public class MkComposition
		{
			public string Bezeichnung;
			public List<MkMaster> mkmList = new List<MkMaster>();
			/// <summary>
			/// Builds a new list on every access.
			/// </summary>
			public List<Class_Messkanal> MkList => mkmList.Select(k => k.messkanal).ToList();
		}

		/// <summary>
		/// The channel definition for the Excel reports, loaded from and stored to the project
		/// option MonthReportChannelDefinition as text in the ToSSV format.
		/// </summary>
		public class MKList : List<MkComposition>
		{
			private readonly Class_Projekt project;

			/// <summary>
			/// An empty mkListSSV loads the definition from the project database.
			/// </summary>
			public MKList(Class_Projekt Projekt, string mkListSSV = "")
			{
				bool save = false;
				project = Projekt;
				// Only a list read from the database may be written back.
				if (mkListSSV == "")
				{
					mkListSSV = DB.DbGetOption(project, "MonthReportChannelDefinition");
					save = true;
				}

				if (mkListSSV != "")
				{
					// FromSSV returns false when a channel ID was not found; the list read from
					// the database is then rewritten without those channels.
					if (!FromSSV(mkListSSV))
					{
						if (save)
						{
							DB.DbSetOption(Projekt, "MonthReportChannelDefinition", ToSSV());
						}
					}
				}
			}

			/// <summary>
			/// One line per composition: name, then ID and master flag for each channel, all
			/// followed by ';'. A composition "Halle" with channel 12 as master and 13 gives
			/// "Halle;12;True;13;False;".
			/// </summary>
			public string ToSSV()
			{
				StringBuilder s = new StringBuilder();
				foreach (Report.MkComposition singleComposition in this)
				{
					s.Append(singleComposition.Bezeichnung).Append(";");
					foreach (Report.MkMaster master in singleComposition.mkmList)
					{
						// The bool prints as True or False, which bool.TryParse in FromSSV reads
						// back.
						s.Append(master.messkanal.ID).Append(";").Append(master.master).Append(";");
					}
					s.AppendLine();
				}
				return s.ToString();
			}

			/// <summary>
			/// Replaces the list's contents with the parsed text. Returns false only when a channel
			/// ID is not found; unparsable IDs or flags are logged and skipped without changing the
			/// result.
			/// </summary>
			internal bool FromSSV(string mkListSSV)
			{
				bool ret = true;
				// Cleared first, so the result reflects only the text.
				Clear();
				foreach (string singleComposition in mkListSSV.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] valSplit = singleComposition.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
					MkComposition mkComposition = new MkComposition();

					if (valSplit.Length >= 1)
					{
						// Empty fields are dropped by the split, so an odd count means a name is
						// present: "Halle;12;True;13;False" has 5 fields, name Halle plus two
						// pairs; "12;True" has 2 fields and an empty name.
						bool odd = valSplit.Length % 2 == 1;
						mkComposition.Bezeichnung = odd ? valSplit[0] : "";
						// Steps over ID and flag pairs; the bound Length - 1 makes a trailing half
						// pair be ignored.
						for (int i = odd ? 1 : 0; i < valSplit.Length - 1; i+= 2)
						{
							MkMaster mkMaster = new MkMaster();
							if (!long.TryParse(valSplit[i], out long id))
							{
								Global.Debug("MKList.FromSSV(): Faild to parse ID '" + valSplit[i] + "' in line '" + singleComposition + "'");
								continue;
							}

							// IDs are looked up in the project given to the constructor.
							mkMaster.messkanal = project.GetChannel(id);
							if (mkMaster.messkanal == null)
							{
								Global.Debug("MKList.FromSSV(): Can't find channel with ID = " + id + " in Project " + project.Bezeichnung + " from line '" + singleComposition + "'");
								// A missing channel is dropped and reported through the return
								// value so the stored definition can be rewritten.
								ret = false;
								continue;
							}

							if (!bool.TryParse(valSplit[i + 1], out mkMaster.master))
							{
								Global.Debug("MKList.FromSSV(): Faild to parse master ='" + valSplit[i + 1] + "' in line '" + singleComposition + "'");
								continue;
							}
							mkComposition.mkmList.Add(mkMaster);
						}

						// Compositions without a valid channel are not added.
						if (mkComposition.mkmList.Count > 0)
						{
							Add(mkComposition);
						}
					}
				}
				return ret;
			}

			/// <summary>
			/// A composition belongs to the site of its first channel's module, compared by site
			/// name.
			/// </summary>
			public List<MkComposition> SiteList(Class_Standort Site)
			{
				List<MkComposition> ret = new List<MkComposition>();
				foreach (MkComposition missilem in this)
				{
					// mkmList[0] exists because FromSSV adds only compositions with at least one
					// channel.
					if (missilem.mkmList[0].messkanal.Modul.Standort.Bezeichnung == Site.Bezeichnung)
					{
						ret.Add(missilem);
					}
				}

				return ret;
			}

			/// <summary>
			/// Returns the channels of the first composition with the given name, or null when none
			/// matches.
			/// </summary>
			internal IEnumerable<Class_Messkanal> GetMesskanalListe(string Bezeichnung)
			{
				foreach (MkComposition mpl in this)
				{
					if (mpl.Bezeichnung == Bezeichnung)
					{
						return mpl.mkmList.Select(x => x.messkanal);
					}
				}
				return null;
			}

			/// <summary>
			/// Removes a module's channels from the stored definition of its project and writes it
			/// back, dropping compositions left empty.
			/// </summary>
			internal static void RemoveModule(Class_Modul Modul)
			{
				MKList mkList = new MKList(Modul.Standort.Projekt);

				// Loops run over copies so items can be removed from the original lists meanwhile.
				foreach (MkComposition mkc in new List<MkComposition>(mkList))
					foreach (MkMaster mkm in new List<MkMaster>(mkc.mkmList))
						if (Modul.Messkanäle.Contains(mkm.messkanal))
							mkc.mkmList.Remove(mkm);

				// Compositions left without channels are removed in a second pass.
				foreach (MkComposition mkc in new List<MkComposition>(mkList))
					if (mkc.mkmList.Count == 0)
						mkList.Remove(mkc);

				// The cleaned list is written back under the same option name it was read from.
				DB.DbSetOption(Modul.Standort.Projekt.Bezeichnung, "MonthReportChannelDefinition", mkList.ToSSV());
			}
		}
	}
}
