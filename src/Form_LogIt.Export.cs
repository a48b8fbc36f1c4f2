/*
 * Exports the measurement data of a tree node's channels to a CSV file or an Excel workbook, and
 * creates new modules under a location. DoExportieren chooses the file and the channel list, then
 * hands off by file extension to CsvExport, which writes one block per channel through
 * ExportKanalmessdaten, or to XlsExport, which fills a worksheet through a 1000-row buffer that
 * WriteCells flushes. Both exporters read T_LogMessdaten per channel in time order and group the
 * readings into intervals of Intervall seconds, each giving min, average and max, or single
 * readings when Intervall is 1. For new modules, the menu handler collects input from a dialog,
 * DoModulNeu checks for duplicates and placement before creating and saving the module, and the
 * handler then applies the chosen pattern's configuration and saves again.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Media;

using ADODB;
using System.Collections.Generic;

using Cursor = System.Windows.Forms.Cursor;       // https://stackoverflow.com/questions/2135342/net-type-conflict-wait-cursor
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : Form
    {
        #region Methoden

        #region Menüpunkte

        #region Exportieren
        /// <summary>
        /// When exportFileName is given, the dialog is built but never shown, so its settings
        /// (channels, interval, value columns, time range) are read as the form initialises them.
        /// In that case the CSV file is also appended to.
        /// </summary>
        private void DoExportieren(TreeNode node, string exportFileName)
        {
            Class_Messkanal mk;
            // Stays true for a caller-supplied file so that repeated calls can add channels to the
            // same CSV; set to false once the dialog supplies the name, which overwrites the
            // chosen file.
            bool append = true;

            Form_MessdatenZeitraumExport frm = new Form_MessdatenZeitraumExport(node);
            if (exportFileName == null)
            {
                if (frm.ShowDialog(this) == DialogResult.Cancel)
                    return;
                exportFileName = frm.FileName;
                append = false;
            }

            // Default selection: the channels that Class_Messkanal.GetChannels yields for the
            // selected node.
            List<Class_Messkanal> mkList = Class_Messkanal.GetChannels(node);

            // AllChannel only changes the list when the node is itself a channel; for any other
            // node it has no effect.
            if (frm.AllChannel)
            {
                mk = node as Class_Messkanal;
                if (mk != null)
                {
                    // Replaces the list with every channel of the channel's location, then keeps
                    // only those with the same module type and the same Bezeichnung. The result is
                    // the matching channel on each such module at the location, and the selected
                    // channel always remains in it.
                    mkList = Class_Messkanal.GetChannels(mk.Modul.Standort);
                    if (mkList.Count > 1)
                        mkList.RemoveAll(mk1 => mk1.Modul.Modultyp != mk.Modul.Modultyp || mk1.Bezeichnung != mk.Bezeichnung);
                }
            }

            // Drops TCHECKMODUL channels whose serial number IsSeriennumerFromDataModul rejects,
            // but only when more than one channel is left. A single channel is exported whatever
            // its serial.
            if (mkList.Count > 1)
                mkList.RemoveAll(mk1 => mk1.Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL && !Class_TCheckModul.IsSeriennumerFromDataModul(mk1.Modul.Seriennummer));

            // Nothing to export: returns without a message.
            if (mkList.Count == 0)
                return;

            // The extension is upper-cased, so ".csv" and ".CSV" both match. Any extension other
            // than CSV or XLS exports nothing.
            if (Path.GetExtension(exportFileName).ToUpper() == ".CSV")
            {
                CsvExport(mkList, exportFileName, append, frm);
            }
            if (Path.GetExtension(exportFileName).ToUpper() == ".XLS")
            {
                XlsExport(mkList, exportFileName, frm);
            }
        }

        /// <summary>
        /// Exportiert die Kanäle der Liste in eine CSV-Datei
        /// </summary>
        /// <param name="mkList">Zu exportierende Kanäle</param>
        /// <param name="exportFileName">Dateiname</param>
        private void CsvExport(List<Class_Messkanal> mkList, string exportFileName, bool append, Form_MessdatenZeitraumExport mze)
        {
            // Counts the channels written so far, for the progress bar.
            int i = 0;

            StreamWriter sw;
            try
            {
                // Encoding.Default is the system's ANSI code page under .NET Framework. If the
                // file can't be opened, the error is only logged and the method returns without
                // writing, and the caller gets no result.
                sw = new StreamWriter(exportFileName, append, Encoding.Default);
            }
            catch (Exception exp)
            {
                Global.Debug($"{Name}::CsvExport(..., {exportFileName}) : {exp.Message}", Global.DebugRegion.None);
                return;
            }

            foreach (Class_Messkanal mk in mkList)
            {
                i++;

                // Progress after each channel. Example: 4 channels give 25, 50, 75 and 100
                // percent.
                Global.SetProgressBar(i*100.0 / mkList.Count);

                // Every channel reads from its own Datenbank connection and writes its own block,
                // which ends with a blank line.
                ExportKanalmessdaten(mk.Datenbank, ';', sw, mk, mze);
            }

            // Closing flushes the buffered text to the file.
            sw.Close();

            Global.SetProgressBar(0);
        }

        /// <summary>
        /// Returns true once the workbook is saved. It returns false when the file name is null,
        /// when the first channel has no module, location or project, or when any exception occurs.
        /// mkList must not be empty, because mkList[0] is read without a check; DoExportieren
        /// ensures this.
        /// </summary>
        private bool XlsExport(List<Class_Messkanal> mkList, string exportFileName, Form_MessdatenZeitraumExport mze)
        {
            if (exportFileName == null)
                return false;

            // One recordset serves every channel; it is closed after each channel's query.
            ADODB.Recordset rs = new ADODB.Recordset();

            if (mkList[0].Modul == null || mkList[0].Modul.Standort == null || mkList[0].Modul.Standort.Projekt == null)
            {
                MessageBox.Show(language.DBOpen_Failed);
                return false;
            }

            try
            {
                // Starts Excel through COM Interop with a single worksheet, which needs Excel
                // installed on the machine.
                Excel.Application xlApp = new Excel.ApplicationClass();
                xlApp.SheetsInNewWorkbook = 1;
                Excel.Workbook xlWorkBook = xlApp.Workbooks.Add(Type.Missing);
                Excel.Worksheet xlWorkSheet = (Excel.Worksheet)xlWorkBook.Worksheets.get_Item(1);

                int row = 1;
                int kanalNr = 0;
                int cnt = 0;
                // Rows are built in this 1000 by 16 buffer and written to the sheet as whole
                // blocks by WriteCells, rather than one COM call per cell.
                object[,] cells = new object[1000, 1 * 16];
                int cellRow = 0;
                int cellCol = 0;
                bool MinValAvgValMaxVal;

                // An Intervall of 1 means raw values: each distinct timestamp becomes its own
                // entry instead of a min/avg/max interval.
                MinValAvgValMaxVal = mze.Intervall == 1;

                List<string> valHeaders = mze.Col;
                // A row holds groups of one time column plus ValCnt value columns. The loop
                // reduces the group count until the width fits 76 print units, using the widths
                // set after the loop: 6.5 for time and 4 for each value. Example with ValCnt 3:
                // 16/4 = 4 groups, and 4*(6.5+12) = 74 fits. Then cwmax becomes (4-1)*4 = 12, the
                // first column of the last group, so a row is full once cellCol passes 12.
                int cwmax = cells.GetLength(1) / (mze.ValCnt + 1);
                while (cwmax * (6.5 + mze.ValCnt * 4) > 76)
                    cwmax--; // Maximale Druckbreite 76 Spalten.
                cwmax--;
                cwmax *= (mze.ValCnt + 1);

                // The time-of-day bounds filter intervals within each day, separately from the
                // date range that the query applies.
                TimeSpan FromTimeSpan = mze.FromDateTime.ToLocalTime().TimeOfDay;
                TimeSpan ToTimeSpan = mze.ToDateTime.ToLocalTime().TimeOfDay;

                Global.WaitCursor = true;

                // Header block: title in row 1, the date range in row 3 and the time range in row
                // 4. The data of the first channel starts at row 6.
                xlWorkSheet.Cells[row++, 1] = language.Messdatenexportheader;
                row++;

                xlWorkSheet.Cells[row, 1] = language.Zeitbereich_Datum;
                xlWorkSheet.Cells[row++, 5] = mze.FromDateTime.ToLocalTime().ToString("dd/MM/yyyy") + " " + language.Class_Alarming_Bis + " " + mze.ToDateTime.ToLocalTime().ToString("dd/MM/yyyy");
                xlWorkSheet.Cells[row, 1] = language.Zeitbereich_Uhrzeit;
                xlWorkSheet.Cells[row++, 5] = mze.FromDateTime.ToLocalTime().ToString("HH:mm") + " " + language.Class_Alarming_Bis + " " + mze.ToDateTime.ToLocalTime().ToString("HH:mm");
                row++;

                foreach (Class_Messkanal mk in mkList)
                {
                    // Progress is set before each channel. cnt starts at 0, and the integer
                    // division rounds down.
                    Global.SetProgressBar(100*cnt++ / mkList.Count);

                    xlWorkSheet.Cells[row, 1] = language.Messkanal;
                    xlWorkSheet.Cells[row++, 4] = mk.FullSlashName + " [" + mk.Einheit_ToLocalString() + "]";
                    row++;


                    // Remembers the channel's first data row for the temperature number format
                    // applied below.
                    int startrow = row;

                    // Selects the channel's readings from FromDateTime to ToDateTime inclusive,
                    // compared in seconds with DateDiff. The dates are put into the SQL as text
                    // through DateTime's current-culture formatting. The ascending order matters,
                    // because the interval logic assumes time only moves forward.
                    if (DB.RsOpen(mk.Modul.Standort.Projekt.Datenbank, rs,
                        "T_LogMessdaten WHERE KanalID = " + mk.ID +
                        " AND (DateDiff(\"s\",[Zeitstempel], '" + mze.FromDateTime + "') <= 0) AND (DateDiff(\"s\",[Zeitstempel], '" + mze.ToDateTime + "') >= 0)" +
                        " order by Zeitstempel"))
                    {
                        // A channel with no readings gets only its name header and no data rows.
                        if (rs.RecordCount == 0)
                        {
                            rs.Close();
                            continue;
                        }

                        rs.MoveFirst();

                        // Counts the records read, for the progress value inside the loop.
                        int cntCounter = 0;
                        // MinValue ensures that the first written interval always opens a new date
                        // row.
                        DateTime lastday = DateTime.MinValue;
                        // These start values make the first reading replace both the min and the
                        // max.
                        double minval = double.MaxValue;
                        double avgval = 0;
                        double maxval = double.MinValue;
                        int avgcnt = 0;
                        DateTime intervallstart = ((DateTime)rs.Fields["Zeitstempel"].Value).ToLocalTime();
                        DateTime zst = ((DateTime)rs.Fields["Zeitstempel"].Value).ToLocalTime();
                        // Rounds the first reading up to the next interval boundary counted from
                        // midnight. Example: Intervall 900 s, first reading at 10:07:30 (36450 s)
                        // gives (int)(36450/900 + 1) = 41, so the interval ends at 41*900 s =
                        // 10:15:00. Raw values (Intervall 1) keep their own time.
                        intervallstart = MinValAvgValMaxVal ? intervallstart : intervallstart.Date.AddSeconds((int)(intervallstart.TimeOfDay.TotalSeconds / mze.Intervall + 1) * mze.Intervall);

                        while (!rs.EOF)
                        {
                            zst = ((DateTime)rs.Fields["Zeitstempel"].Value).ToLocalTime();
                            // intervallstart holds the end of the current interval. A reading
                            // later than that end closes the interval, and a reading exactly at
                            // the end still belongs to it. The first reading never closes an
                            // interval, so every closed interval holds at least one reading and
                            // avgcnt is never 0. An interval is written only if its start (end
                            // minus Intervall) lies within the daily From to To time window.
                            if (zst > intervallstart)
                            {
                                // Wert schreiben
                                if (intervallstart.AddSeconds(-mze.Intervall).TimeOfDay >= FromTimeSpan &&
                                    intervallstart.AddSeconds(-mze.Intervall).TimeOfDay <= ToTimeSpan)
                                {
                                    // A new date ends any part-filled row, writes a header row
                                    // with the date in column 0 and the value labels in each
                                    // group, and then starts the data at the next row and column
                                    // 0.
                                    if (intervallstart.Date != lastday)
                                    {
                                        if (cellCol != 0)
                                            cellRow++;

                                        // The buffer has 1000 rows, so it is written out at every
                                        // multiple of 1000, and at 999, where the date row would
                                        // take the last row. Index 0 also triggers a write, which
                                        // does nothing when the buffer is empty.
                                        if (cellRow % 1000 == 0 || cellRow == 999)
                                            WriteCells(xlWorkSheet, cells, ref cellRow, ref row);

                                        // Places the labels in the value columns of each group (x
                                        // = 1, 1+ValCnt+1, ...), leaving the time columns empty.
                                        for (int x = 1; x < cwmax + 2; x += mze.ValCnt + 1)
                                        {
                                            for (int ii = 0; ii < mze.ValCnt; ii++)
                                            {
                                                cells[cellRow, x + ii] = valHeaders[ii];
                                            }
                                        }
                                        cells[cellRow++, 0] = intervallstart.Date.ToString("dd/MM/yy");
                                        lastday = intervallstart.Date;
                                        cellCol = 0;
                                    }

                                    // Each entry is the interval end as time of day, then min,
                                    // average and max in that order, as selected. Only the average
                                    // goes through GerundeterWert.
                                    cells[cellRow, cellCol++] = intervallstart.TimeOfDay.ToString();
                                    if (mze.MinVal)
                                        cells[cellRow, cellCol++] = minval;
                                    if (mze.AvgVal)
                                        cells[cellRow, cellCol++] = mk.GerundeterWert(avgval / avgcnt);
                                    if (mze.MaxVal)
                                        cells[cellRow, cellCol++] = maxval;

                                    // The row is full: the next group goes to column 0 of the next
                                    // buffer row.
                                    if (cellCol > cwmax)
                                    {
                                        cellCol = 0;
                                        cellRow++;

                                        // Every 100 buffer rows the progress bar is updated and
                                        // DoEvents keeps the window responsive. At 1000 rows the
                                        // full buffer is written out.
                                        if (cellRow % 100 == 0)
                                        {
                                            Global.SetProgressBar(100.0 / mkList.Count * ((cnt) + (cntCounter / rs.RecordCount)));
                                            System.Windows.Forms.Application.DoEvents();

                                            if (cellRow % 1000 == 0)
                                                WriteCells(xlWorkSheet, cells, ref cellRow, ref row);
                                        }
                                    }
                                }
                                // Computes the next interval end from the reading that closed the
                                // old one. Intervals that contain no readings are skipped
                                // entirely, not written as empty.
                                intervallstart = MinValAvgValMaxVal ? zst : zst.Date.AddSeconds((int)(zst.TimeOfDay.TotalSeconds / mze.Intervall + 1) * mze.Intervall);
                                maxval = double.MinValue;
                                minval = double.MaxValue;
                                avgval = 0;
                                avgcnt = 0;
                            }

                            // The raw value is scaled by the channel before it is added to the
                            // min, max and average.
                            double val = mk.SkalierterWert((double)rs.Fields["Wert"].Value);

                            if (val > maxval)
                                maxval = val;
                            if (val < minval)
                                minval = val;
                            avgval += val;
                            avgcnt++;

                            rs.MoveNext();
                            cntCounter++;
                        }
                        // Writes the interval that is still open after the last record, using the
                        // same window test and the same date-row logic as inside the loop. Both
                        // copies must be kept in step.
                        if (intervallstart.AddSeconds(-mze.Intervall).TimeOfDay >= FromTimeSpan &&
                            intervallstart.AddSeconds(-mze.Intervall).TimeOfDay <= ToTimeSpan)
                        {
                            if (intervallstart.Date != lastday)
                            {
                                if (cellCol != 0)
                                    cellRow++;

                                if (cellRow % 1000 == 0 || cellRow == 999)
                                    WriteCells(xlWorkSheet, cells, ref cellRow, ref row);

                                for (int x = 1; x < cwmax + 2; x += mze.ValCnt + 1)
                                {
                                    for (int ii = 0; ii < mze.ValCnt; ii++)
                                    {
                                        cells[cellRow, x + ii] = valHeaders[ii];
                                    }
                                }
                                cells[cellRow++, 0] = intervallstart.Date.ToString("dd/MM/yy");
                                lastday = intervallstart.Date;
                                cellCol = 0;
                            }

                            cells[cellRow, cellCol++] = intervallstart.TimeOfDay.ToString();
                            if (mze.MinVal)
                                cells[cellRow, cellCol++] = minval;
                            if (mze.AvgVal)
                                cells[cellRow, cellCol++] = mk.GerundeterWert(avgval / avgcnt);
                            if (mze.MaxVal)
                                cells[cellRow, cellCol++] = maxval;
                        }

                        // Completes a part-filled row and writes everything buffered after each
                        // channel, so that no two channels share buffer rows.
                        if (cellCol != 0)
                            cellRow++;

                        if (cellRow > 0)
                            WriteCells(xlWorkSheet, cells, ref cellRow, ref row);
                        cellCol = 0;

                        // Leaves a blank sheet row between channels.
                        row++;

                        rs.Close();
                        // For temperature channels, the value columns of every group (from sheet
                        // column 2, step ValCnt+1) from startrow to row get one decimal.
                        if (mk.Kanaltyp == Class_Messkanal.KANALTYP.TEMPERATUR)
                        {
                            for (int i = 2; i < cells.GetLength(1); i += 1 + mze.ValCnt)
                            {
                                xlWorkSheet.get_Range(
                                    xlWorkSheet.Cells[startrow, i],
                                    xlWorkSheet.Cells[row, i + mze.ValCnt - 1])
                                    .NumberFormat = "0.0";
                            }
                        }

                    }
                    else
                    {
                        // If the recordset can't be opened, the failure is only logged; the
                        // channel keeps its header and gets no data.
                        Global.Debug("Unable to open ADODB.Recordset T_LogMessdaten WHERE KanalID = " + mk.ID +
                            " AND Zeitstempel >= '" + mze.FromDateTime + "' AND Zeitstempel <= '" + mze.ToDateTime +
                            "' order by Zeitstempel in " + mk.Modul.Standort.Bezeichnung, Global.DebugRegion.None);
                    }
                };

                Global.SetProgressBar(0);
                Global.WaitCursor = false;

                // ColumnWidth einstellen
                for (int x = 1; x < cells.GetLength(1); x += mze.ValCnt + 1)
                {
                    ((Excel.Range)xlWorkSheet.Columns[x, Type.Missing]).ColumnWidth = 6.5;
                    for (int ii = x + 1; ii < x + mze.ValCnt + 1; ii++)
                    {
                        ((Excel.Range)xlWorkSheet.Columns[ii, Type.Missing]).ColumnWidth = 4.0;
                    }
                }
                // Uses 9-point type from row 7, the first data area, down to the last row across
                // all 16 columns.
                xlWorkSheet.get_Range(xlWorkSheet.Cells[7, 1], xlWorkSheet.Cells[row, cells.GetLength(1)]).Font.Size = 9;

                // With alerts turned off, SaveAs replaces an existing file without asking. The
                // workbook is saved in xlWorkbookNormal format.
                xlApp.DisplayAlerts = false;
                xlWorkBook.SaveAs(exportFileName, Excel.XlFileFormat.xlWorkbookNormal, Type.Missing,
                    Type.Missing, false, false, Excel.XlSaveAsAccessMode.xlNoChange,
                    Excel.XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing);

                // After saving, Excel is quit and the application, workbook and sheet objects are
                // each passed to Global.ReleaseObject.
                xlApp.Quit();
                Global.ReleaseObject(xlApp);
                Global.ReleaseObject(xlWorkBook);
                Global.ReleaseObject(xlWorkSheet);
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as false; the caller ignores the result.
                Global.Debug(ex, Global.DebugRegion.None);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes buffer rows from 0 onward to the sheet starting at sheetRow, then clears the
        /// first cellRow rows of the buffer. Array.Clear counts elements in row-major order: 250
        /// rows times 16 columns gives 4000. It then moves sheetRow on by cellRow and resets
        /// cellRow to 0, so the next block starts right after the filled rows.
        /// </summary>
        private void WriteCells(Worksheet worksheet, Object[,] cells, ref int cellRow, ref int sheetRow)
        {
            worksheet.get_Range(worksheet.Cells[sheetRow, 1], worksheet.Cells[sheetRow + cellRow, cells.GetLength(1)]).Value2 = cells;
            Array.Clear(cells, 0, cellRow * cells.GetLength(1));
            sheetRow += cellRow;
            cellRow = 0;
        }

        /// <summary>
        /// Writes one channel's CSV block: optional module info lines, a header line, one line per
        /// written interval or a no-data line, and then a blank line. The interval rules match
        /// XlsExport, with each interval end used as the line's timestamp.
        /// </summary>
        private void ExportKanalmessdaten(ADODB.Connection db, char DELIMITER, StreamWriter file, Class_Messkanal mk, Form_MessdatenZeitraumExport mze)
        {
            bool MinValAvgValMaxVal;
            // In raw mode (Intervall 1), a single value column is written from avgval, which
            // equals the reading when each timestamp occurs only once.
            MinValAvgValMaxVal = mze.Intervall == 1;

            TimeSpan dTfromDT = mze.FromDateTime.ToLocalTime().TimeOfDay;
            TimeSpan dTtoDT = mze.ToDateTime.ToLocalTime().TimeOfDay;


            ADODB.Recordset rs;
            rs = new ADODB.Recordset();
            // The export is entered in Global.actionList and removed again at the end of the
            // method.
            Global.actionList.Add("Export " + mk.FullSlashName);
            // Same query as in XlsExport. The return value of RsOpen is not checked here.
            DB.RsOpen(db, rs, "T_LogMessdaten where KanalID = " + mk.ID.ToString() + " and (DateDiff(\"s\",[Zeitstempel], '" + mze.FromDateTime + "') <= 0) and (DateDiff(\"s\",[Zeitstempel], '" + mze.ToDateTime + "') >= 0) order by Zeitstempel");

            // The module info lines are written only when they are not empty.
            if (mk.Modul.ModulzusatzInfo != "")
                file.WriteLine(language.Form_LogIt_Modulzusatzinformationen + ": " + mk.Modul.ModulzusatzInfo);
            if (mk.Modul.ModulUserInfo != "")
                file.WriteLine(language.Form_LogIt_Modulbenutzerinformationen + ": " + mk.Modul.ModulUserInfo);


            // In interval mode the timestamp heading gets a "bis" suffix, because the time shown
            // is the end of the interval. The value headings follow the chosen min, avg and max
            // flags, in the same order as the values.
            file.WriteLine(
                language.Form_LogIt_Projekt + DELIMITER +
                language.Standort + DELIMITER +
                language.Form_LogIt_Modulbezeichnung + DELIMITER +
                language.Form_LogIt_Kanalbezeichnung + DELIMITER +
                language.Form_LogIt_Seriennummer + DELIMITER +
                language.Form_LogIt_Zeitstempel +
                (MinValAvgValMaxVal ? "" : " (" + language.Class_Alarming_Bis + ")") + DELIMITER +

                (MinValAvgValMaxVal ? language.Form_LogIt_Messwert + DELIMITER :
                (mze.MinVal ? language.Minimum + DELIMITER : "") +
                (mze.AvgVal ? language.Mittelwert + DELIMITER : "") +
                (mze.MaxVal ? language.Maximum + DELIMITER : "")) +

                language.Form_LogIt_Bemerkung);

            // Becomes true once any interval passes the time window. If none does, a no-data line
            // is written instead.
            bool b = false;

            // The fixed leading fields of every line for this channel: project, location, module,
            // channel and serial number, ending with a delimiter.
            string s = mk.Modul.Standort.Projekt.Bezeichnung + DELIMITER +
                mk.Modul.Standort.Bezeichnung + DELIMITER +
                mk.Modul.Bezeichnung + DELIMITER +
                mk.Bezeichnung + DELIMITER +
                mk.Modul.SeriennummerToPointedString() + DELIMITER;

            if (rs.RecordCount > 0)
            {
                rs.MoveFirst();
                DateTime zst = ((DateTime)rs.Fields["Zeitstempel"].Value).ToLocalTime();
                DateTime intervallstart;

                string lastlineString = "";
                double minval = double.MaxValue;
                double avgval = 0;
                double maxval = double.MinValue;
                int avgcnt = 0;
                // Collects the Bemerkung field of every reading in the interval, joined without a
                // separator, and adds it as the last column.
                System.Text.StringBuilder bemerkung = new System.Text.StringBuilder();

                intervallstart = ((DateTime)rs.Fields["Zeitstempel"].Value).ToLocalTime();
                intervallstart = MinValAvgValMaxVal ? intervallstart : intervallstart.Date.AddSeconds((int)(intervallstart.TimeOfDay.TotalSeconds / mze.Intervall + 1) * mze.Intervall);
                while (!rs.EOF)
                {
                    zst = ((DateTime)rs.Fields["Zeitstempel"].Value).ToLocalTime();
                    if (zst > intervallstart)
                    {
                        // Wert schreiben
                        if (intervallstart.AddSeconds(-mze.Intervall).TimeOfDay >= dTfromDT &&
                            intervallstart.AddSeconds(-mze.Intervall).TimeOfDay <= dTtoDT)
                        {
                            b = true;
                            // The timestamp and the numbers use their default current-culture
                            // ToString formats.
                            string thislineString =
                                s +
                                intervallstart +
                                DELIMITER +
                                (MinValAvgValMaxVal ? avgval.ToString() + DELIMITER :
                                    ((mze.MinVal ? minval.ToString() + DELIMITER : "") +
                                    (mze.AvgVal ? mk.GerundeterWert(avgval / avgcnt).ToString() + DELIMITER : "") +
                                    (mze.MaxVal ? maxval.ToString() + DELIMITER : ""))) +
                                bemerkung;

                            // A line identical to the previous one is skipped; since the timestamp
                            // is part of the line, only repeats with the same time are dropped.
                            if (lastlineString != thislineString)
                            {
                                file.WriteLine(thislineString);
                                lastlineString = thislineString;
                            }
                        }
                        intervallstart = MinValAvgValMaxVal ? zst : zst.Date.AddSeconds((int)(zst.TimeOfDay.TotalSeconds / mze.Intervall + 1) * mze.Intervall);
                        maxval = double.MinValue;
                        minval = double.MaxValue;
                        avgval = 0;
                        avgcnt = 0;
                        bemerkung.Clear();
                    }

                    double val = mk.SkalierterWert((double)rs.Fields["Wert"].Value);

                    if (val > maxval)
                        maxval = val;
                    if (val < minval)
                        minval = val;
                    avgval += val;
                    avgcnt++;

                    bemerkung.Append(rs.Fields["Bemerkung"].Value);

                    rs.MoveNext();
                }
                // Writes the interval still open after the last record, checked against the
                // previous line like the others.
                if (intervallstart.AddSeconds(-mze.Intervall).TimeOfDay >= dTfromDT &&
                        intervallstart.AddSeconds(-mze.Intervall).TimeOfDay <= dTtoDT)
                {
                    b = true;
                    string thislineString =
                        s +
                        intervallstart +
                        DELIMITER +
                        (MinValAvgValMaxVal ? avgval.ToString() + DELIMITER :
                            ((mze.MinVal ? minval.ToString() + DELIMITER : "") +
                            (mze.AvgVal ? mk.GerundeterWert(avgval / avgcnt).ToString() + DELIMITER : "") +
                            (mze.MaxVal ? maxval.ToString() + DELIMITER : ""))) +
                        bemerkung;

                    if (lastlineString != thislineString)
                    {
                        file.WriteLine(thislineString);
                    }                   
                }
            }

            // b is still false when the channel has no readings or when every interval fell
            // outside the daily time window.
            if (!b)
                file.WriteLine(s + language.Form_LogIt_NoCsvData);
            // The blank line separates this channel's block from the next one in the same file.
            file.WriteLine("");

            Global.actionList.Remove("Export " + mk.FullSlashName);
        }
        #endregion Exportieren

        /// <summary>
        /// Works only when a channel node is selected. After the limit dialog is confirmed,
        /// lastShownMesskanal is cleared and RenewVisibleScreen is called; cancelling leaves the
        /// view unchanged.
        /// </summary>
        private void GrenzwerteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!(this.treeView_Main.SelectedNode is Class_Messkanal))
                return;

            Form_Grenzwerteingabe frm = new Form_Grenzwerteingabe();
            Class_Messkanal messKanal = (Class_Messkanal)this.treeView_Main.SelectedNode;
            if (frm.ShowDialog(messKanal) == DialogResult.Cancel)
                return;

            lastShownMesskanal = null;
            RenewVisibleScreen(1000, false);
        }

        #region Modul neu

        /// <summary>
        /// Returns the new module, or null when it is refused. Without a Standort, the selected
        /// node must be exactly a Class_Standort. A module in that location with the same serial,
        /// other than an initial serial, counts as a duplicate: with quiet it is returned,
        /// otherwise an error is shown and null is returned.
        /// </summary>
        private Class_Modul DoModulNeu(string Bezeichnung, uint Seriennummer, bool writeZusatzinfo, bool platziert, Class_Modul vorlage = null, bool quiet = false, GraphScale graphScale = null, string Benutzerinfo = "", Class_Standort Standort = null, UInt16 Sendeintervall = 18)
        {
            if (Standort == null)
            {
                if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
                    return null;
                Standort = (Class_Standort)treeView_Main.SelectedNode;
            }

            foreach (Class_Modul m in Standort.Nodes)
            {
                if (m.Seriennummer == Seriennummer && !m.IsInitialSerial)
                {
                    if (quiet)
                        return m;
                    MessageBox.Show(language.Form_LogIt_Modul_existiert_bereits.Replace("<standort>", Standort.Bezeichnung), language.Form_LogIt_Doppelte_Modulinstanzierung, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }

            Class_Modul modul;

            // A module in the unknown project gives up its placement, after confirmation unless
            // quiet, and creation stops if it stays placed. A module placed in any other project
            // causes a warning, and the new module is then created unplaced.
            if (platziert && IstSeriennummerPlatziert(Seriennummer, out modul))
            {
                if (modul.Standort.Projekt.Bezeichnung == language.UNKNOWN_PROJECT)
                {
                    if (!quiet && MessageBox.Show(language.Form_LogIt_Modul_bereits_platziert.Replace("<seriennummer>", Class_Modul.SeriennummerToString(Seriennummer, false)).Replace("<projekt>", modul.Standort.Projekt.Bezeichnung).Replace("<standort>", modul.Standort.Bezeichnung), language.Form_LogIt_Modul_bereits_vorhanden.Replace("<bereich>", language.UNKNOWN_PROJECT), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        return null;
                    modul.SetPlatziert(false, true);
                    if (modul.Platziert)
                    {
                        MessageBox.Show(language.Form_LogIt_Deplatzierung_fehlgeschlagen + "\n\r" + language.Form_LogIt_Vorgangsabbruch, language.Form_LogIt_Datenbankfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                }
                else
                {
                    if (!quiet)
                        MessageBox.Show(language.Form_LogIt_platziert_Auslesewarnung.Replace("<seriennummer>", Class_Modul.SeriennummerToString(Seriennummer, false)).Replace("<projekt>", modul.Standort.Projekt.Bezeichnung).Replace("<standort>", modul.Standort.Bezeichnung), language.Form_LogIt_platziert_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    platziert = false;
                }
            }
            Global.WaitCursor = true;
            // Creates the module with the given send interval (18 by default). A graphScale, if
            // given, is applied to every channel of the new module.
            modul = Class_Modul.NewModul(Seriennummer, Standort, Bezeichnung, true, ModulNode_doParameterFailed, vorlage, true, 0, 0, 0, 0, 0, Sendeintervall);
            modul.Platziert = platziert;
            if (graphScale != null)
            {
                foreach (Class_Messkanal mk in modul.Messkanäle)
                    mk.graphScale = graphScale;
            }

            if (writeZusatzinfo)
            {
                // The text sent as module info is the path project/location/module.
                string ProjektVerzeichnis = modul.Standort.Projekt.Bezeichnung + "/" + modul.Standort.Bezeichnung + "/" + modul.Bezeichnung;
                if (!modul.SendInfoText(ProjektVerzeichnis, false))
                    MessageBox.Show(language.Form_LogIt_Übertragung_Zusatzinformationen_fehlgeschlagen, language.Form_LogIt_Status_Zusatzinformationen, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (Benutzerinfo != "")
            {
                if (!modul.SendUserText(Benutzerinfo, false))
                    MessageBox.Show(language.Form_LogIt_Übertragung_Benutzerinformationen_fehlgeschlagen, language.Form_LogIt_Status_Benutzerinformationen, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The wait cursor is reset before the module is saved and the overview is updated.
            Global.WaitCursor = false;
            modul.Save(null, "", null);
            UpdateÜbersicht(modul, true);

            return modul;
        }

        /// <summary>
        /// Only nodes at tree level 1 (locations) are accepted. The dialog gets the first two parts
        /// of the node's full path joined by "/".
        /// </summary>
        private void ModulNeuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.Level != 1)
            {
                MessageBox.Show(language.Form_LogIt_Standort_selektieren, language.Form_LogIt_nur_Standort_Modul_hinzufügen, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Class_Standort s = (Class_Standort)treeView_Main.SelectedNode;

            Form_NewModul frm = new Form_NewModul(s);
            String Bezeichnung;
            String Seriennummer;
            bool writeZusatzinfo;
            bool writeUserinfo;
            string Userinfo;
            ModulPattern mp;
            if (frm.ShowAddNew(this, treeView_Main.SelectedNode.FullPath.Split('\\')[0] + "/" + treeView_Main.SelectedNode.FullPath.Split('\\')[1], out Seriennummer, out Bezeichnung, out writeZusatzinfo, out writeUserinfo, out Userinfo, out mp) == DialogResult.Cancel)
                return;
            // The serial number typed in the dialog is converted to its numeric form. User info is
            // dropped unless the dialog asked for it to be written.
            uint Sn = Class_Modul.StringToSeriennummer(Seriennummer);
            if (!writeUserinfo)
                Userinfo = "";
            Class_Modul m = DoModulNeu(Bezeichnung, Sn, writeZusatzinfo, true, null, false, null, Userinfo, null);
            if (m == null)
                return;

            // New counter modules are always marked as loggers.
            if (m.Modultyp == Class_Modul.MODULTYP.ZÄHLERMODUL)
            {
                ((Class_Zählermodul)m).IsLogger = true;
            }

            // Sensor/actuator, mixed-signal and TCheck modules whose serial is not the initial one
            // need configuring. Until the configurator is placed on the node, the user is asked
            // for GO again and again; cancelling stops the loop. The final argument below records
            // whether placement succeeded.
            bool needingConfig = !m.IsInitialSerial && (m.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL || m.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL || m.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL);
            if (needingConfig && !Global.TTP.ConfiguratorIsPlacedOnNode(m, false))
            {
                while (Form_Press_GO.GetGo("") && !Global.TTP.ConfiguratorIsPlacedOnNode(m, false)) ;
            }
            m.SetModulKonfiguration(mp.Hardwarekonfiguration, mp.Anwendungskonfiguration, mp.Logkonfiguration, mp.Archivsendezeit[0], mp.Archivsendezeit[1], true, needingConfig && Global.TTP.ConfiguratorIsPlacedOnNode(m, false), true, null);

            // Copies the pattern's remaining settings onto the module after the configuration has
            // been set.
            mp.CopyTo(m);

            // Modules that still have the initial serial are saved as not placed; one that DoModulNeu
            // left unplaced (placed elsewhere) stays so.
            m.Platziert = m.Platziert && !m.IsInitialSerial;
            // Saves the module with all its parts, updates the overview, then reselects the
            // location and expands the new module.
            m.SaveAll(null, null);
            UpdateÜbersicht(m, true);

            treeView_Main.SelectedNode = s;
            m.Expand();
        }
        #endregion
        #endregion

        #endregion Methoden
    }
}
