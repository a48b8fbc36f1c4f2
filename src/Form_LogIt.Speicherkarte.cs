/*
 * Imports memory-card log data for a site, starts log-memory readouts from modules over the
 * inductive or radio link, and handles the project export menu items. SpeicherkarteEinlesen reads
 * an "arch" folder and a "log" folder beside the chosen file. Per-serial archive files go to the
 * module's own analysis. Dated "cs" files go row by row through CsvLogdatenSpeichernDatumsarchiv.
 * Both routes collect the touched real channels and the earliest timestamp, which
 * ProceedSpeicherkarteEinlesenAffectedChannels then recalculates and saves. A readout fills the
 * shared logData and sends the first block request, and a set logData.Modul marks a readout as
 * running.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ADODB;
using System.IO;
using JRO;
using System.Diagnostics;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Imaging;
using System.Net.Mail;
using System.IO.Ports;
using TreeNode = System.Windows.Forms.TreeNode;
using ListViewItem = System.Windows.Forms.ListViewItem;
using static Seldarel.AlnoNex.Class_Mixedsignalmodul;
using System.Drawing.Text;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : Form
    {
        #region Funktionen


        /// <summary>
        /// Imports a memory card for the site selected in the tree. With initialeinlesung the user
        /// decides whether unknown modules may be created, and no file or row is skipped for being
        /// older than the site's last poll date. The chosen file only fixes the folder; its "log"
        /// and "arch" subfolders are what get read.
        /// </summary>
        private void SpeicherkarteEinlesen(bool initialeinlesung)
        {
            // The exact runtime type is compared, so only a Class_Standort node itself passes and
            // not a subclass; any other selection returns before a dialog opens.
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort))
                return;

            Class_Standort Standort = (Class_Standort)treeView_Main.SelectedNode;
            FileInfo FileInfo;
            FileInfo[] FileInfos;
            StreamReader StreamReader;
            // Opened below with a condition that matches no row, so it holds no rows; it is handed
            // to both import routines, which write measurement data through it.
            Recordset T_LogMessdaten = new RecordsetClass();
            string[] CsvLines;
            DirectoryInfo[] DirectoryInfos;
            Class_Mixedsignalmodul VorlageModul = new Class_Mixedsignalmodul() { Standort = Standort };
            // Holds the serial numbers already refused or already tried as new modules during this
            // import. It is shared with CsvLogdatenSpeichernDatumsarchiv, so an unknown serial is
            // not offered again in a later file.
            List<ulong> noCreateList = new List<ulong>();
            List<Class_RealerMesskanal> affectedChannels = new List<Class_RealerMesskanal>();
            // Defaults to the receiver setting. On an initial import the user's answer replaces
            // it, and the same setting picks which button of that question is preselected.
            bool allowNewUnknownModul = Standort.Receiver.ModuleAutoDefine;

            if (openFileDialog_Speicherkarte.ShowDialog() == DialogResult.Cancel)
                return;

            if (initialeinlesung)
                allowNewUnknownModul = (MessageBox.Show(language.Form_LogIt_AllowNewUnknownModule, openFileDialog_Speicherkarte.Title, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, Standort.Receiver.ModuleAutoDefine ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2) == DialogResult.Yes);

            if (Standort.Datenbank == null)
            {
                Global.Debug("DB open failed in SpeicherkarteEinlesen", Global.DebugRegion.None);
                return;
            }
            if (!DB.RsOpen(Standort.Datenbank, T_LogMessdaten, "T_LogMessdaten where false"))
            {
                Global.Debug("Recordset open failed in SpeicherkarteEinlesen", Global.DebugRegion.None);
                return;
            }
            // Set for the whole import. It is reset in the two abort branches and at the end.
            // CsvLogdatenSpeichernDatumsarchiv saves and restores it around its own loop, so it
            // stays true between files.
            Standort.Projekt.PreventDoubleKill = true;

            FileInfo = new FileInfo(openFileDialog_Speicherkarte.FileName);

            // A folder counts only when exactly one subfolder named "log" matches; otherwise the
            // list stays empty and adds nothing to the progress divisors below.
            DirectoryInfos = FileInfo.Directory.GetDirectories("log");
            FileInfos = new FileInfo[0];
            if (DirectoryInfos.Length == 1)
                FileInfos = DirectoryInfos[0].GetFiles("*.csv");

            // The same rule applies to "arch". Its files are named after a module serial number
            // and are processed before the dated files.
            DirectoryInfos = FileInfo.Directory.GetDirectories("arch");
            FileInfo[] FileInfosArch = new FileInfo[0];
            if (DirectoryInfos.Length == 1)
                FileInfosArch = DirectoryInfos[0].GetFiles("*.csv");

            // Passed by reference to both import routines, which can lower it to the earliest
            // measurement time they handled; MaxValue means nothing lowered it. It ends as the
            // start time for recalculating virtual channels.
            DateTime checkBegin = DateTime.MaxValue;

            // Counts processed files across both folders to place each file's progress slice;
            // skipped files do not advance it.
            int i = 0;
            progressBar_main.Value = 0;
            Global.WaitCursor = true;

            foreach (FileInfo FileInfoArch in FileInfosArch)
            {
                // Aufteilen in einzelne Zeilen

                uint Seriennummer;
                Class_Modul Modul;
                try
                {
                    // An empty file is only logged. It still goes through module lookup, with zero
                    // lines after the split below.
                    if (FileInfoArch.Length == 0)
                    {
                        Global.Debug(FileInfoArch.FullName + " has 0 bytes", Global.DebugRegion.None);
                    }
                    // The name up to ".csv", in any case, must be a decimal number, e.g.
                    // "1234.csv" gives 1234. A name that does not parse throws, and the outer
                    // catch then aborts the whole import rather than skipping this file.
                    uint cscFilenameSeriennummer = uint.Parse(FileInfoArch.Name.Substring(0, FileInfoArch.Name.IndexOf(".csv", StringComparison.InvariantCultureIgnoreCase)));
                    StreamReader = new StreamReader(FileInfoArch.Open(FileMode.Open, FileAccess.Read));
                    CsvLines = StreamReader.ReadToEnd().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    StreamReader.Close();

                    // The file name carries only the number part, so the type's initial serial is
                    // added to it. The mixed-signal type is tried first, then the sensor-actor
                    // type.
                    var modulTyp = Class_Modul.ModulTypInitialSerial(Class_Modul.MODULTYP.MIXEDSIGNALMODUL);
                    Seriennummer = modulTyp + cscFilenameSeriennummer;
                    Modul = Class_Modul.GetOrBuildModule(this, Seriennummer, false, Standort.Projekt.Bezeichnung, Standort.Bezeichnung);
                    if (Modul == null)
                    {
                        // nicht vorhanden - dann unbekanntes Modul aufbauen

                        modulTyp = Class_Modul.ModulTypInitialSerial(Class_Modul.MODULTYP.SENSORAKTORMODUL);
                        Seriennummer = modulTyp + cscFilenameSeriennummer;
                        Modul = Class_Modul.GetOrBuildModule(this, Seriennummer, false, Standort.Projekt.Bezeichnung, Standort.Bezeichnung);
                        if (Modul == null)
                        {
                            // Without permission to create modules, or when this serial was
                            // already handled in this import, the file is skipped without a
                            // message.
                            if (!allowNewUnknownModul || noCreateList.Contains(Seriennummer))
                                continue;
                            // Added before the attempt, so a failed creation is not retried for
                            // another file with the same serial.
                            noCreateList.Add(Seriennummer);
                            try
                            {
                                // Both fields are cleared, so a zero after the scan means that no
                                // configuration line was found.
                                VorlageModul.Logkonfiguration = VorlageModul.Anwendungskonfiguration = 0;
                                for (int line = 0; line < CsvLines.Length; line++)
                                {
                                    if (CsvLines[line].Contains(':'))
                                    {
                                        int begarten;
                                        // The first line containing ':' holds the configuration as
                                        // hex text, after the "0x" that follows the colon and up
                                        // to the next comma. E.g. "...: 0x0492,..." gives 0x492,
                                        // ORed with 0x8000 to 0x8492 for both fields;
                                        // Anwendungskonfiguration then also gets 0x4000, giving
                                        // 0xC492. A missing comma makes Substring throw, which the
                                        // inner catch turns into a skipped file.
                                        begarten = CsvLines[line].IndexOf("0x", CsvLines[line].IndexOf(":")) + 2;
                                        VorlageModul.Logkonfiguration = VorlageModul.Anwendungskonfiguration = (ushort)(0x8000 | ushort.Parse(CsvLines[line].Substring(begarten, CsvLines[line].IndexOf(",", begarten) - begarten), NumberStyles.HexNumber));
                                        VorlageModul.Anwendungskonfiguration |= 0x4000;
                                        break;
                                    }
                                }
                                // Raising here makes the catch below log the serial and skip the
                                // file instead of creating a module without a configuration.
                                if (VorlageModul.Logkonfiguration == 0)
                                    throw new Exception("No log configuration found");
                            }
                            catch (Exception ex)
                            {
                                Global.Debug("Speicherkarte einlesen -> Nodularchive -> unbekanntes Modul anlegen -> Anwendungskonfiguration lesen fehlgeschlagen:", Global.DebugRegion.None);
                                Global.Debug(ex, Global.DebugRegion.None);
                                Global.Debug("Modul *." + Class_Modul.SeriennummerToString(cscFilenameSeriennummer) + " konnte nicht gebunden werden", Global.DebugRegion.None);
                                continue;
                            }
                            // Only the value 0x8492 keeps the sensor-actor serial; any other value
                            // creates the module under the mixed-signal serial with the same
                            // number part.
                            if (VorlageModul.Logkonfiguration != 0x8492)
                                Seriennummer = Class_Modul.ModulTypInitialSerial(Class_Modul.MODULTYP.MIXEDSIGNALMODUL) + cscFilenameSeriennummer;

                            // The hardware configuration comes from the type of the final serial.
                            // The application configuration already carries 0x8000 from the scan.
                            Modul = Class_Modul.NewModul(Seriennummer, Standort, Class_Modul.SeriennummerToString(Seriennummer), true,
                                Hardwarekonfiguration: Class_Modul.Konfigurationskennung(Class_Modul.GetModulTyp(Seriennummer)),
                                Anwendungskonfiguration: (ushort)(VorlageModul.Anwendungskonfiguration | 0x8000),
                                Logkonfiguration: VorlageModul.Logkonfiguration);
                            if (Modul == null)
                            {
                                Global.Debug("Modul *." + Class_Modul.SeriennummerToString(cscFilenameSeriennummer) + " konnte nicht gebunden werden", Global.DebugRegion.None);
                                continue;
                            }
                            // The module is placed and saved before its data are analysed below.
                            Modul.Platziert = true;
                            Modul.Save();
                        }
                    }
                }
                catch (Exception e1)
                {
                    // Any failure while reading this file, parsing its name or building its module
                    // ends the whole import. The wait cursor, the project flag and the progress
                    // bar are reset before returning.
                    MessageBox.Show(e1.Message + "\r\n" + language.Form_LogIt_Importabbruch, language.Form_LogIt_Open_File_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Global.Debug(e1, Global.DebugRegion.None);
                    Global.WaitCursor = false;
                    Standort.Projekt.PreventDoubleKill = false;
                    progressBar_main.Value = 0;
                    return;
                }
                string[][] SplitLines = new string[CsvLines.Length][];
                for (int k = 0; k < CsvLines.Length; k++)
                    SplitLines[k] = CsvLines[k].Split(new char[] { ',' });

                int _fileCount = FileInfos.Length;
                // Each file gets an equal slice of the first 90 percent. E.g. with 2 archive files
                // and 1 log file the span is 90 / 3 = 30, and the second archive file (i = 1)
                // starts at 30. Integer division makes the span 0 once there are more than 90
                // files.
                int progressBar_from = (int)(90 * i / (_fileCount + FileInfosArch.Length));
                int progressBar_span = (int)(90 / (_fileCount + FileInfosArch.Length));

                Modul.AnalyseLogData(SplitLines, this, progressBar_from, progressBar_span, ref affectedChannels, initialeinlesung,
                    ref checkBegin, T_LogMessdaten);
                i++;
            }
            // The template's application configuration is set to 1 before the dated files. That
            // template is what the new-module dialog starts from for unknown serials found in
            // them.
            VorlageModul.Anwendungskonfiguration = 1;

            // Sorting by name puts names of the form "cs" plus yyMMdd in date order, so days are
            // stored one after another.
            foreach (FileInfo FileInfo2 in FileInfos.OrderBy(fi => fi.Name))
                if (FileInfo2.Name.StartsWith("cs", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Characters 2 up to the last 4 of the name, i.e. without "cs" and ".csv",
                    // must be a yyMMdd date. Files with any other name are skipped.
                    DateTime cscFileDate;
                    if (!DateTime.TryParseExact(FileInfo2.Name.Substring(2, FileInfo2.Name.Length - 6), "yyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out cscFileDate))
                        continue;
                    // A later import skips whole days before the day of the site's last poll date.
                    // That day itself is read again, and its rows are filtered per timestamp.
                    if (!initialeinlesung && cscFileDate < Standort.TTR.FtpPollDoneDate.Date)
                        continue;
                    // Files dated before a fixed lower bound or after the current UTC time are
                    // ignored. A set Global.Break makes every remaining file be skipped.
                    if (cscFileDate >= new DateTime(2012, 1, 1) && cscFileDate <= DateTime.UtcNow && !Global.Break)
                    {
                        // Eine Datei manchmal mehrere Module
                        try
                        {
                            StreamReader = new StreamReader(FileInfo2.Open(FileMode.Open, FileAccess.Read));
                        }
                        catch (Exception e2)
                        {
                            MessageBox.Show(e2.Message + "\r\n" + language.Form_LogIt_Importabbruch, language.Form_LogIt_Open_File_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Global.WaitCursor = false;
                            Standort.Projekt.PreventDoubleKill = false;
                            progressBar_main.Value = 0;
                            return;
                        }
                        // Both "\r\n" and "\n\r" end a line here, unlike the archive files.
                        CsvLines = StreamReader.ReadToEnd().Split(new string[] { "\r\n", "\n\r" }, StringSplitOptions.RemoveEmptyEntries);
                        StreamReader.Close();

                        // Uses the same per-file slice as the archive files, with i continuing
                        // from their count.
                        int progressBar_from = (int)(90 * i / (FileInfos.Length + FileInfosArch.Length));
                        int progressBar_span = (int)(90 / (FileInfos.Length + FileInfosArch.Length));

                        // The returned date is not used here, because the method writes it to the
                        // site's poll date itself.
                        CsvLogdatenSpeichernDatumsarchiv(affectedChannels, Standort, cscFileDate, CsvLines, progressBar_from, progressBar_span, ref checkBegin,
                            initialeinlesung, allowNewUnknownModul, T_LogMessdaten, VorlageModul, noCreateList);
                        // Lets the window repaint and handle input between files.
                        Application.DoEvents();
                        i++;
                    }
                }
            Global.WaitCursor = false;
            // State 0 is ADO's closed state, so the recordset is closed only while it is still
            // open.
            if (T_LogMessdaten.State != 0)
                T_LogMessdaten.Close();
            // Runs once after all files rather than per file, starting from the earliest time
            // collected in checkBegin.
            ProceedSpeicherkarteEinlesenAffectedChannels(affectedChannels, checkBegin);
            progressBar_main.Value = 0;
            Global.WaitCursor = false;
            Standort.Projekt.PreventDoubleKill = false;
        }

        /// <summary>
        /// Finishes an import. Each affected real channel gets its log-counter data recalculated,
        /// reduced and saved. Each distinct module of those channels is then saved, its virtual
        /// channels are recalculated from checkBegin, and its overview is updated. Screens are
        /// refreshed only for the node selected when this starts, and any exception is only logged
        /// and ends the work.
        /// </summary>
        public void ProceedSpeicherkarteEinlesenAffectedChannels(List<Class_RealerMesskanal> affectedChannels, DateTime checkBegin)
        {
            TreeNode SelectedNode;
            try
            {
                int i = 0;
                List<Class_Modul> reCalDeltaModuleList = new List<Class_Modul>();
                SelectedNode = null;
                // The selection is read on the UI thread, through Invoke when called from another
                // thread. While the form is closing it stays null, so no screen gets refreshed.
                if (FormIsClosing != true)
                {
                    if (treeView_Main.InvokeRequired)
                    {
                        treeView_Main.Invoke(new MethodInvoker(delegate ()
                        {
                            SelectedNode = treeView_Main.SelectedNode;
                        }));
                    }
                    else
                    {
                        SelectedNode = treeView_Main.SelectedNode;
                    }
                }
                foreach (Class_RealerMesskanal RKanal in affectedChannels)
                {
                    RKanal.RecalculateLogCounterMesurementData(this);

                    RKanal.AutoReduce();
                    i++;
                    if (FormIsClosing != true)
                    {
                        // Covers the last 10 percent; e.g. after 2 of 4 channels the bar shows 90
                        // + 10 * 2 / 4 = 95.
                        Global.SetProgressBar((int)(90 + 10 * i / (float)affectedChannels.Count));
                    }
                    // Keeps each module once, in order of first appearance, so a module with
                    // several changed channels is processed once below.
                    if (reCalDeltaModuleList.IndexOf(RKanal.Modul) < 0)
                        reCalDeltaModuleList.Add(RKanal.Modul);
                    if (RKanal == SelectedNode)
                        this.RenewVisibleScreen(1000, false);
                    RKanal.Save();
                    Application.DoEvents();
                }

                // One recordset object is reopened for each virtual channel, each time with the
                // stored rows of that channel's reference channel.
                Recordset rs = new RecordsetClass();
                foreach (Class_Modul Modul in reCalDeltaModuleList)
                {
                    if (Modul != null)
                    {
                        Modul.Save();
                        foreach (Class_VirtuellerMesskanal VirtKanal in Modul.VirtuelleMesskanäle)
                        {
                            if (DB.RsOpen(VirtKanal.Datenbank, rs, "T_LogMessdaten where KanalID = " + VirtKanal.Bezugskanal.ID))
                            {
                                Class_MesswerteRecordset messwerteRs;
                                uint messwerteAdded;
                                messwerteRs = new Class_MesswerteRecordset(rs, Class_MesswerteRecordset.SortDirection.Up);
                                // The rows are read in ascending order and computed from
                                // checkBegin onward, with the alarm menu item's check state passed
                                // on. The result is the number of values added.
                                messwerteAdded = VirtKanal.Calculate(messwerteRs, this.alarmToolStripMenuItem.Checked, checkBegin);
                                if (messwerteAdded > 0)
                                {
                                    if (VirtKanal == SelectedNode)
                                    {
                                        // A single new value refreshes only that channel's view;
                                        // more values redraw the visible screen.
                                        if (messwerteAdded == 1)
                                            this.RenewVisibleScreen(VirtKanal);
                                        else
                                            this.RenewVisibleScreen(1000, false);
                                    }
                                }
                            }
                        }
                        this.UpdateÜbersicht(Modul, true);
                        if (Modul == SelectedNode)
                            this.RenewVisibleScreen(1000, false);
                    }
                }

            }
            catch (Exception exc1)
            {
                Global.Debug(exc1, Global.DebugRegion.None);
            }
        }

        /// <summary>
        /// Stores the rows of one dated card file for a site and returns the latest timestamp it
        /// stored, starting from the site's poll date. Unless the site is being removed, that value
        /// is also written back to FtpPollDoneDate. Rows older than the poll date are skipped only
        /// until the first row passes. affectedChannels and checkDate collect what the caller later
        /// recalculates. When called without the template and refusal list, fresh ones are used.
        /// </summary>
        public DateTime CsvLogdatenSpeichernDatumsarchiv(List<Class_RealerMesskanal> affectedChannels, Class_Standort Standort, DateTime FileDate, string[] csvLines, int progressBar_from, int progressBar_span,
            ref DateTime checkDate, bool initialauslesung = false, bool allowNewUnknownModul = true, Recordset T_LogMessdaten = null,
            Class_Mixedsignalmodul VorlageModul = null, List<ulong> noCreateList = null)
        {
            // Starts at the stored poll date and only moves forward as rows are stored.
            DateTime FtpPollDate = Standort.TTR.FtpPollDoneDate;
            if (FormIsClosing)
                return FtpPollDate;

            // When called from another thread, the call is repeated on the UI thread and its
            // result returned; an exception there is logged and the unchanged poll date is
            // returned.
            if (treeView_Main.InvokeRequired)
            {
                try
                {
                    return (DateTime)treeView_Main.Invoke(new CsvLogdatenSpeichernDatumsarchiv_delegate
                        (this.CsvLogdatenSpeichernDatumsarchiv), affectedChannels, Standort, FileDate, csvLines, progressBar_from, progressBar_span, checkDate,
                        initialauslesung, allowNewUnknownModul, T_LogMessdaten, VorlageModul, noCreateList);
                }
                catch (Exception e1) { Global.Debug(e1, Global.DebugRegion.None); }
                return FtpPollDate;
            }

            long readCount = 0;
            DateTime Timestamp;
            string[][] SplitLines;

            // Without a given template, new modules are offered with application configuration 1
            // and log configuration 0x8000.
            if (VorlageModul == null)
                VorlageModul = new Class_Mixedsignalmodul() { Standort = Standort, Logkonfiguration = 0x8000, Anwendungskonfiguration = 1 };
            if (noCreateList == null)
                noCreateList = new List<ulong>();

            // Takes the date part of the file date as text in the current culture. Each row's time
            // is appended to it and parsed back with that culture.
            string FileName = FileDate.ToString().Split(new char[] { ' ' })[0];
            if (csvLines.Length == 0)
                return FtpPollDate;
            SplitLines = new string[csvLines.Length][];
            for (int i = 0; i < csvLines.Length; i++)
                SplitLines[i] = csvLines[i].Split(new char[] { ',' });

            if (Standort.Datenbank == null)
                throw new Exception("DB open failed in CsvLogdatenSpeichernDatumsarchiv");

            // If the last row is not a 23:59 row, the leading 23:59 rows belong to the previous
            // day and get a "!" prefix, which is honoured after sorting. Marking stops at the
            // first row without 23:59.
            if (SplitLines[SplitLines.Length - 1].Length != 0)
            {
                // Endet die Datei nicht mit 23:59:, gehören führende Zeilen mit 23:59: zum Vortag
                if (!SplitLines[SplitLines.Length - 1][0].Contains("23:59:"))
                {
                    foreach (var s in SplitLines)
                    {
                        if (s.Length > 0)
                        {
                            if (!s[0].Contains("23:59:"))
                                break;
                            s[0] = "!" + s[0];
                        }
                    }
                }
            }
            else
            {
                Global.Debug("CSV-Err", Global.DebugRegion.None);
            }

            // Sorting comes after the marking, so the "!" flag stays with its row whatever order
            // CscImportSort produces.
            Array.Sort(SplitLines, CscImportSort);

            bool emergency = false;
            // The project flag is saved, set for the loop and restored in the finally block, so a
            // caller that already set it keeps it set.
            bool previousPreventDoubleKill = Standort != null && Standort.Projekt != null && Standort.Projekt.PreventDoubleKill;
            if (Standort != null && Standort.Projekt != null)
                Standort.Projekt.PreventDoubleKill = true;
            try
            {
                foreach (var s in SplitLines)
                {
                    // Rows with fewer than six fields are ignored and do not count toward
                    // readCount.
                    if (s.Length >= 6)
                    {
                        readCount++;

                        uint Seriennummer;
                        try
                        {
                            // Field 1 holds the serial as one digit, one separator character and
                            // five decimal digits; e.g. "3.01234" gives 3 * 0x10000000 + 1234. A
                            // malformed field skips only this row.
                            Seriennummer = uint.Parse(s[1].Substring(0, 1)) * 0x10000000 + uint.Parse(s[1].Substring(0 + 2, 5));
                        }
                        catch
                        {
                            Global.Debug("Parse serialnumber in CSV-Data (" + FileName + ") failed: " + s[1], Global.DebugRegion.None);
                            continue;
                        }

                        // Times shorter than eight characters, such as hh:mm, are rejected before
                        // parsing.
                        if (s[0].Length < 8)
                        {
                            Global.Debug("Parse timestamp in CSV-Data failed: " + FileName + " " + s[0], Global.DebugRegion.None);
                            continue;
                        }

                        // A marked row is parsed without its "!" and moved back one day; e.g.
                        // "!23:59:30" in the file for day D becomes 23:59:30 on day D - 1.
                        if (s[0][0] == '!')
                        {
                            if (!DateTime.TryParse(FileName + " " + s[0].Substring(1), out Timestamp))
                            {
                                Global.Debug("Parse timestamp in CSV-Data failed: " + FileName + " " + s[0].Substring(1), Global.DebugRegion.None);
                                continue;
                            }
                            Timestamp = Timestamp.AddDays(-1);
                        }
                        else if (!DateTime.TryParse(FileName + " " + s[0], out Timestamp))
                        {
                            Global.Debug("Parse timestamp in CSV-Data failed: " + FileName + " " + s[0], Global.DebugRegion.None);
                            continue;
                        }

                        if (Standort.Removing)
                            break;
                        // Once one row has passed the poll-date test, emergency stays true and the
                        // test is off for every later row of this file. So only a leading run of
                        // older rows is dropped.
                        if (!(initialauslesung || emergency || Timestamp >= Standort.TTR.FtpPollDoneDate))
                            continue;
                        emergency = true;

                        Class_Modul.MODULTYP ModulType = Class_Modul.GetModulTyp(Seriennummer);
                        // Lets GetOrBuildModule create a module for an unknown serial when
                        // creation is allowed and the type is not mixed-signal. Unknown
                        // mixed-signal serials go through the new-module dialog further below
                        // instead.
                        bool fantasyModul = allowNewUnknownModul && ModulType != Class_Modul.MODULTYP.MIXEDSIGNALMODUL;
                        Class_Modul Modul = null;
                        try { Modul = Class_Modul.GetOrBuildModule(this, Seriennummer, ref fantasyModul, Standort.Projekt.Bezeichnung, Standort.Bezeichnung); }
                        catch
                        {
                            // A failed lookup ends the file when site or project is missing;
                            // otherwise it skips only this row.
                            if (Standort == null || Standort.Projekt == null)
                                break;
                            continue;
                        }
                        // When the flag is still set after the call, the module is named after its
                        // serial. A sensor-actor module also gets its initial configuration, and
                        // the module is saved.
                        if (fantasyModul) // Spontan neu angelegt -> eindeutige Benennung
                        {
                            Modul.Text = Modul.Bezeichnung = Modul.Name = Class_Modul.SeriennummerToString(Seriennummer);
                            if (ModulType == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                                ((Class_Sensoraktormodul)Modul).SetInitialKonfiguration(false);
                            Modul.Save();
                        }

                        if (Modul == null)
                        {
                            // Only mixed-signal serials get the dialog, and each at most once per
                            // import, because the serial enters noCreateList whether the user
                            // creates the module or cancels.
                            if (Class_Modul.GetModulTyp(Seriennummer) != Class_Modul.MODULTYP.MIXEDSIGNALMODUL || !allowNewUnknownModul || noCreateList.Contains(Seriennummer))
                                continue;

                            Modul = ModulAnlegen(Seriennummer, VorlageModul);
                            noCreateList.Add(Seriennummer);
                            if (Modul == null)
                                continue;
                        }

                        // Values go through the shared recordset when there is none or when it
                        // belongs to the module's project; only then can they lower checkDate and
                        // advance FtpPollDate. Otherwise the value is added without the recordset,
                        // and neither date changes.
                        if (T_LogMessdaten == null || Modul.Standort.Projekt.RecorsetIsFromProject(T_LogMessdaten))
                        {
                            if (checkDate > Timestamp)
                                checkDate = Timestamp;
                            // A timestamp that is neither before the running maximum's day nor at
                            // or after the stored poll date is not added at all, because the
                            // condition short-circuits. Otherwise the maximum advances only when
                            // the value was added and is later.
                            if ((Timestamp.Date < FtpPollDate.Date || Timestamp >= Standort.TTR.FtpPollDoneDate)
                                && Modul.AddSpeicherkartenMesswert(Timestamp, s, ref affectedChannels, T_LogMessdaten) == true
                                && Timestamp > FtpPollDate)
                                FtpPollDate = Timestamp;
                        }
                        else
                            Modul.AddSpeicherkartenMesswert(Timestamp, s, ref affectedChannels);

                        // Updates the bar on rows 1, 501, 1001 and so on. E.g. from 30 with span
                        // 30, row 501 of 1000 lines shows 30 + 0.501 * 30 = 45.
                        if (readCount % 500 == 1)
                        {
                            Global.SetProgressBar((int)(progressBar_from + (float)(readCount) / (float)(SplitLines.Length) * progressBar_span));
                            Application.DoEvents();
                        }
                        // A break request keeps what was stored so far: the poll date is saved and
                        // the method returns, and the finally block still restores the project
                        // flag.
                        if (Global.Break)
                        {
                            if (Standort != null && !Standort.Removing)
                                Standort.TTR.FtpPollDoneDate = FtpPollDate;
                            return FtpPollDate;
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                Global.Debug(e1, Global.DebugRegion.None);
            }
            finally
            {
                if (Standort != null && Standort.Projekt != null)
                    Standort.Projekt.PreventDoubleKill = previousPreventDoubleKill;
            }
            // Also runs after a caught exception, so rows stored before the failure still advance
            // the poll date.
            if (Standort != null && !Standort.Removing)
                Standort.TTR.FtpPollDoneDate = FtpPollDate;
            if (FormIsClosing)
                Global.Debug("FormClosing while insert till " + FtpPollDate.ToString(), Global.DebugRegion.None);
            return FtpPollDate;
        }

        /// <summary>
        /// Shows the new-module dialog prefilled from the template, then creates, places and saves
        /// the module under the given serial; it returns null on cancel. The chosen settings are
        /// copied back into the template, so the next unknown serial in the same import starts from
        /// them.
        /// </summary>
        Class_Modul ModulAnlegen(uint seriennummer, Class_Mixedsignalmodul VorlageModul)
        {
            bool textual = false;
            bool standortlabeled = false;
            Form_NewModul FrmNewModul = new Form_NewModul(VorlageModul.Standort);
            string[] newAlarmEmail = { "", "" };
            string Bezeichnung;
            if (FrmNewModul.ShowAddNew(this, VorlageModul.Standort.FullSlashName, seriennummer, out Bezeichnung, newAlarmEmail, ref textual, ref standortlabeled, ushort.MaxValue,
                VorlageModul.Anwendungskonfiguration, VorlageModul.Logkonfiguration, VorlageModul.Archivsendezeit[0], VorlageModul.Archivsendezeit[1],
                VorlageModul.Sendeintervall, out ModulPattern modulPattern) == DialogResult.Cancel)
                return null;
            var Modul = Class_Modul.NewModul(seriennummer, VorlageModul.Standort, Bezeichnung, true);
            // Applies the dialog's settings to the new module before it is saved.
            modulPattern.CopyTo(Modul);
            Modul.Platziert = true;
            Modul.ModulzusatzInfo = "";
            Modul.SaveAll();

            UpdateÜbersicht(Modul, true);
            // Selecting the new module changes the tree selection.
            // ProceedSpeicherkarteEinlesenAffectedChannels later reads that selection to decide
            // which screen to refresh.
            treeView_Main.SelectedNode = Modul;
            Modul.Expand();
            modulPattern.CopyTo(VorlageModul);


            return Modul;
        }

        /// <summary>
        /// Handles the completion of a logger readout. On a worker thread it is reposted to the UI
        /// thread with BeginInvoke, which returns without waiting. A timeout adds a failure message
        /// for the module; otherwise a log readout starts without message boxes.
        /// </summary>
        private void ReadOutCallback(object sender, ReadOut_EventArgs e)
        {
            if (treeView_Main.InvokeRequired)
            {
                try
                {
                    treeView_Main.BeginInvoke(new ReadOutCallback_delegate(ReadOutCallback), sender, e);
                }
                catch (Exception exc1)
                {
                    Global.Debug(Name + "::readOutCallback: " + exc1.Message, Global.DebugRegion.None);
                }
                return;
            }
            if (e.Timeout == true)
            {
                AddMeldung(((Class_Logger)sender).Modul, language.Form_LogIt_AutomatischeLogspeicherabfrage_Fehlgeschlagen, false);
            }
            else
            {
                DoLogmessdatenEinlesen((Class_Logger)sender, false);
            }
        }

        /// <summary>
        /// Starts reading a module's log memory. It reads the memory pointer, checks the answering
        /// serial and the stored project/site/module text, fills the shared logData and sends the
        /// first block request. It returns true once that request is sent. With showMessageBox
        /// false, the serial check is skipped and each question takes its preset answer.
        /// </summary>
        private bool DoLogmessdatenEinlesen(Class_Logger Logger, bool showMessageBox)
        {
            ushort SpeicherZeiger = 0;
            uint SerialLogger = 0;
            Class_TTP.KANAL kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;
            if (Logger == null)
                return false;

            // Inside the lock, the busy check and the setting of logData.Modul form one step, so
            // two calls of this method cannot both start a readout.
            lock (logDataReadCriticalSection)
            {
                try
                {
                    // A set logData.Modul means a readout is running, so the logger is told it is
                    // busy.
                    if (logData.Modul != null)
                    {
                        Logger.ReadOutBusy();
                        return false;
                    }

                    // The logger's module must sit directly under a site node; otherwise the cast
                    // throws and the catch returns false.
                    Class_Standort Standort = (Class_Standort)Logger.Modul.Parent;

                    logData.ShowMessageBox = showMessageBox;

                    // Radio readout uses the transceiver channel and addresses the module's known
                    // serial.
                    if (Logger.Modul.Funkverbindung == true)
                    {
                        kanal = Class_TTP.KANAL.TRANSCEIVER;
                        SerialLogger = Logger.Modul.Seriennummer;
                    }
                    Global.Debug("doLogMessdatenEinlesen für " + Logger.Modul.FullSlashName);
                    // Parameter 67 returns the module's current memory pointer. Over radio the
                    // serial number is passed too; on the inductive interface SerialLogger gets
                    // the module that answers.
                    if ((kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE ? Global.TTP.ReadNV(0x00, 67, out SpeicherZeiger, ref SerialLogger, kanal, Logger.Modul.Binary_Mode)
                        : Logger.Modul.ReadParameter(0x00, 67, ref SpeicherZeiger, kanal)) == false)
                    {
                        if (showMessageBox == true)
                        {
                            MessageBox.Show(kanal == Class_TTP.KANAL.TRANSCEIVER ? language.Form_LogIt_Loggerfunkverbindung
                                : language.Form_LogIt_Loggerinduktivverbindung, language.Form_LogIt_Kommunikationsprobleme,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        return false;
                    }
                    // Only for a module at tree level 2 and only with message boxes: a different
                    // serial in the answer asks whether to read that module anyway.
                    if (Logger.Modul.Level == 2 && SerialLogger != Logger.Modul.Seriennummer && showMessageBox)
                    {
                        if (MessageBox.Show(language.Form_LogIt_andere_Seriennumer.Replace(@"<soll>", Logger.Modul.SeriennummerToString(false)).Replace(@"<ist>", Class_Modul.SeriennummerToString(SerialLogger))
                            , language.Form_LogIt_Fehlplatzierung + "?"
                            , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return false;
                    }

                    // The module's stored text is read with a blocking call. Its first entry,
                    // split at '/', is compared with the tree below.
                    string[] Modulzusatztext = TTLBlockingReadZusatzText(Logger.Modul.Seriennummer, kanal);
                    string[] Modulzusatz = Modulzusatztext[0].Split(new char[] { '/' });
                    Global.Debug(Modulzusatztext[0] + " // " + Modulzusatztext[1]);
                    Class_Modul tempModul = Class_Modul.GetOrBuildModule(this, Logger.Modul.Seriennummer, false);

                    // Only a text with exactly three parts is used; anything else skips the
                    // comparison.
                    if (Modulzusatz.Length == 3)
                    {
                        // zusatztext mit projekt/standort/modul
                        if (tempModul == null)
                        {
                            // tempModul nur geladen wenn nicht vorhanden -> nicht erzeugt
                            DialogResult wishCreate = DialogResult.OK;
                            if (showMessageBox == true)
                                wishCreate = MessageBox.Show(
                                    language.Form_LogIt_kein_Modul_für_auszulesende_Seriennumer.Replace("<seriennummer>", Class_Modul.SeriennummerToString(SerialLogger))
                                    .Replace("<projekt>", Modulzusatz[0]).Replace("<standort>", Modulzusatz[1]).Replace("<modul>", Modulzusatz[2])
                                    , language.Form_LogIt_Modulzusatzinformationen, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            // Cancel stops the readout. Yes builds the path from the text, with
                            // CreatePath taking the site before the project. Any other answer,
                            // including the preset OK, goes on and creates the module the ordinary
                            // way below.
                            if (wishCreate == DialogResult.Cancel)
                                return false;
                            if (wishCreate == DialogResult.Yes)
                                // mit Projektbezug -> string anwenden
                                Class_Modul.CreatePath(this, SerialLogger, Modulzusatz[1], Modulzusatz[0],
                                    Modulzusatz[2], true);
                        }
                        else if (tempModul.Standort.Projekt.Bezeichnung != Modulzusatz[0]
                            || tempModul.Standort.Bezeichnung != Modulzusatz[1]
                            || tempModul.Bezeichnung != Modulzusatz[2])
                        {
                            // Projekt/Standort/Modulbezeichnung stimmen nicht überein
                            DialogResult UseZusatz = DialogResult.Yes;
                            if (showMessageBox == true)
                                UseZusatz = MessageBox.Show(
                                    language.Form_LogIt_modulinterne_Informationen_differieren.Replace("<projekt>", Modulzusatz[0]).Replace("<standort>", Modulzusatz[1]).Replace("<modul>", Modulzusatz[2])
                                    .Replace("<P_projekt>", tempModul.Standort.Projekt.Bezeichnung).Replace("<P_standort>", tempModul.Standort.Bezeichnung).Replace("<P_modul>", tempModul.Bezeichnung)
                                    , language.Form_LogIt_Differierende_Modulinformationen, MessageBoxButtons.YesNoCancel);
                            // With message boxes, any answer but Yes stops; without them the
                            // readout continues despite the difference.
                            if (UseZusatz != DialogResult.Yes)
                                return false;
                        }
                    }

                    // Modul zur empfangenen Seriennummer holen bzw. anlegen
                    if (tempModul == null)
                        tempModul = Class_Modul.GetOrBuildModule(this, SerialLogger, true);


                    if (tempModul.Datenbank == null)
                    {
                        Global.Debug("interner Fehler @ 0x00", Global.DebugRegion.None);
                        return false;
                    }
                    // An empty text keeps the module's existing info.
                    if (Modulzusatztext[0] != "")
                        tempModul.Modulzusatzinfo = Modulzusatztext[0];

                    logData.ResetBlockReceived();
                    logData.Speicherzeiger = SpeicherZeiger;
                    int SendMessageBlock = 0;

                    // A configured TTP block range gives the start block and an end pointer of
                    // BlockEnd * 32. Otherwise the request starts 24 blocks before the pointer's
                    // block, using the same factor of 32.
                    if (Logger.LogdatenabfrageConfig.Abfrageschnittstelle == Logdatenabfrageschnittstelle.TTP
                        && Logger.LogdatenabfrageConfig.AbfrageTyp == Logdatenabfragebereichstyp.Blöcke)
                    {
                        SendMessageBlock = Logger.LogdatenabfrageConfig.BlockBegin;
                        logData.Speicherzeiger = Logger.LogdatenabfrageConfig.BlockEnd * 32;
                    }
                    else
                        SendMessageBlock = SpeicherZeiger / 32 - 24;

                    // Block numbers wrap at 2048. E.g. pointer 320 is block 10, and 10 - 24 = -14
                    // becomes 2034. RequestTrigger is then (2034 + 24) % 2048 = 10.
                    if (SendMessageBlock < 0)
                        SendMessageBlock += 2048;
                    logData.RequestTrigger = (SendMessageBlock + 24) % 2048;

                    logData.Kanal = kanal;
                    logData.Debugauslesung = false;
                    // Set last because it is the busy marker checked by the next call; all other
                    // logData fields are in place by then.
                    logData.Modul = tempModul;
                    Global.actionList.Add(language.Form_LogIt_ReadModulLog + " " + logData.Modul.FullSlashName);

                    progressBar_main.Value = 0;
                    Global.WaitCursor = true;
                    treeView_Main.Focus();

                    SetReadoutTimeout();
                    ReadoutTimerRun = true;

                    Global.Debug(" Erstanforderung: 25 Blöcke @ " + SendMessageBlock);
                    // The first request goes out on the site's connection with the start block. It
                    // uses the same packet type as the debug readout.
                    SendMessage(Standort, Class_TTP.PTYPE.ecNVR, (ushort)SendMessageBlock, (byte)153, SerialLogger, kanal);
                }
                catch (Exception exc1)
                {
                    // Clearing the busy marker lets a later readout start after a failure.
                    logData.Modul = null;
                    Global.Debug(exc1, Global.DebugRegion.None);
                    return false;
                }
                return true;
            }
        }


        /// <summary>
        /// Starts a debug readout of whichever module answers on the inductive interface. It reads
        /// the pointer, builds the module for that serial if needed and requests from block 0 with
        /// a fixed timeout.
        /// </summary>
        private void DebugauslesungToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (logData.Modul != null)
            {
                MessageBox.Show(language.Form_LogIt_ReadOutInProgress.Replace(@"<modul>", logData.Modul.FullSlashName));
                return;
            }
            uint SerialLogger = 0;
            ushort SpeicherZeiger;
            bool withoutFunkbetriebdetect = true;

            // The pointer is read first with withoutFunkbetriebdetect true and, if that fails,
            // once more with it false; only a second failure shows the error.
            if (Global.TTP.ReadNV(0x00, 67, out SpeicherZeiger, ref SerialLogger, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, withoutFunkbetriebdetect) == false)
            {
                withoutFunkbetriebdetect = false;
                if (Global.TTP.ReadNV(0x00, 67, out SpeicherZeiger, ref SerialLogger, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, withoutFunkbetriebdetect) == false)
                {
                    MessageBox.Show(language.Form_LogIt_Loggerinduktivverbindung, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            var tempModul = Class_Modul.GetOrBuildModule(this, SerialLogger, true);

            if (tempModul.Datenbank == null)
            {
                Global.Debug("interner Fehler @ 0x00", Global.DebugRegion.None);
                return;
            }

            logData.Modul = tempModul;
            logData.Debugauslesung = true;
            logData.Speicherzeiger = SpeicherZeiger;
            // Integer division gives 65534 / 32 = 2047.
            logData.RequestTrigger = 65534 / 32;
            logData.Kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;
            Global.actionList.Remove(language.Form_LogIt_ReadModulLog + " " + logData.Modul.FullSlashName);

            progressBar_main.Value = 0;
            logData.ResetBlockReceived();
            // Uses a fixed 3000 ms interval instead of SetReadoutTimeout.
            timer_readout_timeout.Interval = 3000;
            ReadoutTimerRun = true;

            Global.WaitCursor = true;
            treeView_Main.SelectedNode = tempModul;
            treeView_Main.Focus();

            // Sent directly through Global.TTP to the answering serial, starting at block 0.
            Global.TTP.SendMessage(SerialLogger, Class_TTP.PTYPE.ecNVR, 0, 128, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE);

        }


        /// <summary>
        /// Copies the selected project's database file into a chosen folder as "GSL_" plus the
        /// project name plus ".mdb". File.Copy does not overwrite, so an existing file of that name
        /// shows the error message. The wait cursor is reset in every case.
        /// </summary>
        private void ProjektExportierenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Class_Projekt tempProjekt = Class_Projekt.Get(treeView_Main.SelectedNode);
            FolderBrowserDialog FolderBrowserDialog = new FolderBrowserDialog();
            if (FolderBrowserDialog.ShowDialog() == DialogResult.Cancel)
                return;
            Global.WaitCursor = true;
            try
            {
                System.IO.File.Copy(DB.ProjektFileName(tempProjekt.Bezeichnung), FolderBrowserDialog.SelectedPath + @"\GSL_" + tempProjekt.Bezeichnung + ".mdb");
            }
            catch (Exception exc1)
            {
                MessageBox.Show(exc1.Message, language.Form_LogIt_export_Standpunkt_fehler,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Global.WaitCursor = false;
            }
        }

        /// <summary>
        /// Exports the selected tree node through DoExportieren, with null as the second argument.
        /// </summary>
        private void Exportieren_Click(object sender, EventArgs e)
        {
            DoExportieren(treeView_Main.SelectedNode, null);
        }
        #endregion
    }
}
