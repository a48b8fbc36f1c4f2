/*
 * Menu and timer handlers for the main form. Installation-tool export writes the selected sites
 * through Class_Standort.Export2InstallTool into one shared Excel workbook, zips the exported
 * files with PowerShell and mails the archive asynchronously. When the mail completes without
 * error, the sites are stored in the project option "InstallationToolExportedSiteList", so later
 * exports skip them until they are re-ticked in the dropdown. Other handlers keep mode toggles in
 * the registry, print labels, delete messages behind a password, and run periodic checks for limit
 * alarms, signal quality and database size.
 */
using ADODB;
using System.Data.SqlTypes;
using System.Collections.Concurrent;
using Drawing = System.Drawing;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;
using System.Xml.Serialization;
using Seldarel.AlnoNex.Properties;
using Application = System.Windows.Forms.Application;
using Cell = PdfSharp.Drawing.Layout.XTextFormatter;
using Excel = Microsoft.Office.Interop.Excel;
using m2 = Seldarel.AlnoNex.language;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : Form
    {
        private void ExportFürInstallationstoolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only a site node qualifies; the exact type match also rejects subclasses of
            // Class_Standort.
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort)) return;

            Class_Standort standort = (Class_Standort)treeView_Main.SelectedNode;
            // The Excel instance is created with a single sheet, so Worksheets[1] is the only
            // sheet Export2InstallTool fills.
            Excel.ApplicationClass ExcelApp = new Excel.ApplicationClass();
            ExcelApp.SheetsInNewWorkbook = 1;
            Excel.Application oXL = ExcelApp as Excel.Application;
            Excel.Workbook oWB = oXL.Workbooks.Add(Missing.Value);
            Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets[1];

            // An empty return path means nothing was exported; in that case the workbook is
            // discarded unsaved and Excel is just shut down.
            string exportfullpath = standort.Export2InstallTool(true, oWB, oSheet);
            if (exportfullpath != "")
            {
                // Opens Explorer with the exported file selected; the path is wrapped in quotes so
                // spaces in folder names survive.
                System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + exportfullpath + "\"");
                string xlsFilename = Path.GetDirectoryName(exportfullpath) + "\\Export " + DateTime.Now.ToString("yy MM dd HH mm") + ".xls";
                // Turning alerts off keeps SaveAs from showing Excel's prompts, such as the one
                // for overwriting a workbook saved in the same minute.
                oXL.DisplayAlerts = false;
                oWB.SaveAs(xlsFilename, XlFileFormat.xlWorkbookNormal, Missing.Value, Missing.Value, false, false, XlSaveAsAccessMode.xlNoChange, XlSaveConflictResolution.xlLocalSessionChanges);
            }
            // Quit runs on both paths, then the COM references are handed to Global.ReleaseObject
            // so the Excel process is not kept alive by this form.
            oXL.Quit();
            Global.ReleaseObject(oXL);
            Global.ReleaseObject(oWB);
            Global.ReleaseObject(oSheet);
        }

        private void EtikettenDruckenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Standort)) return;

            ((Class_Standort)treeView_Main.SelectedNode).PrintLabels();
        }

        private void EtikettDruckenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the site handlers this uses a type pattern, so subclasses of Class_Modul are
            // accepted too.
            if (treeView_Main.SelectedNode is not Class_Modul) return;   

            Class_Modul mod = (Class_Modul)treeView_Main.SelectedNode;

            // Labels are printed through the module's site, with the module passed so only its
            // label is produced.
            mod.Standort.PrintLabels(mod);
        }

        private void EtikettenDirektruckToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            // Only this item writes the registry; the project menu's copy forwards its state here.
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_DIRECT_LABELPRINT, etikettenDirektruckToolStripMenuItem.Checked.ToString());
            // Mirrors the state into the project menu's item. That item's handler writes the same
            // value back, and setting an unchanged Checked raises no further event, so the two
            // handlers settle after one round.
            etikettenDirektruckToolStripMenuItemProjekt.Checked = etikettenDirektruckToolStripMenuItem.Checked;
        }

        private void EtikettenDirektruckToolStripMenuItemProjekt_CheckStateChanged(object sender, EventArgs e)
        {
            etikettenDirektruckToolStripMenuItem.Checked = etikettenDirektruckToolStripMenuItemProjekt.Checked;
        }

        private void InstallationToolExportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt)) return;

            Class_Projekt project = (Class_Projekt)treeView_Main.SelectedNode;
            // The stored option is a ';'-joined list of site names that were already mailed; sites
            // in it are skipped below.
            List<string> exportedSiteList = new List<string>(DB.DbGetOption(project, "InstallationToolExportedSiteList").Split(';'));
            string exportedSiteNames = "";
            string exportfullpath = "";
            Excel.ApplicationClass ExcelApp = new Excel.ApplicationClass();
            ExcelApp.SheetsInNewWorkbook = 1;
            Excel.Application oXL = ExcelApp as Excel.Application;
            Excel.Workbook oWB = oXL.Workbooks.Add(Missing.Value);
            Excel.Worksheet oSheet = (Excel.Worksheet)oWB.Worksheets[1];
            // Every selected site is appended to this one sheet, and the workbook is saved once at
            // the end.
            oSheet.Name = "Tabelle";
            foreach (Class_Standort standort in project.Nodes)
            {
                if (!exportedSiteList.Contains(standort.Bezeichnung))
                {
                    // The first argument is true only until some site has returned a path, so only
                    // the first successful export gets that treatment.
                    string _exportfullpath = standort.Export2InstallTool(exportfullpath == "", oWB, oSheet);
                    if (_exportfullpath != "")
                    {
                        if (exportfullpath == "")
                        {
                            // The first exported path fixes the folder used for the zip and the
                            // Excel file.
                            exportfullpath = _exportfullpath;
                        }
                        // Builds a comma-separated list of single-quoted paths for PowerShell,
                        // doubling any single quote. A path such as C:\a'b.txt becomes
                        // 'C:\a''b.txt'.
                        exportedSiteNames += (exportedSiteNames == "" ? "" : ", ") + "'" + _exportfullpath.Replace("'", "''") + "'";
                        // Added only in memory here; the list is written to the database in
                        // MailClient_SendCompleted, and only when the mail went out without error.
                        exportedSiteList.Add(standort.Bezeichnung);
                    }
                }
            }
            if (exportedSiteNames != "")
            {
                string zipFile = Path.GetDirectoryName(exportfullpath) + "\\Installation_Tool_Config.zip";
                // Removes an earlier archive so Compress-Archive builds a fresh one.
                File.Delete(zipFile);
                string command = "Compress-Archive -LiteralPath " + exportedSiteNames + " -CompressionLevel 'Fastest' -DestinationPath '" + zipFile.Replace("'", "''") + "'";
                // The third argument is passed as true; the mail below attaches the zip file that
                // this command is meant to produce.
                Global.ProcessStart("powershell.exe", command, true);
                string xlsFilename = Path.GetDirectoryName(exportfullpath) + "\\Export " + DateTime.Now.ToString("yy MM dd HH mm") + ".xls";
                oXL.DisplayAlerts = false;
                oWB.SaveAs(xlsFilename, XlFileFormat.xlWorkbookNormal, Missing.Value, Missing.Value, false, false, XlSaveAsAccessMode.xlNoChange, XlSaveConflictResolution.xlLocalSessionChanges);

                // The mail is sent asynchronously, so this returns before delivery; its completion
                // handler stores the site list and deletes the zip.
                SendMailExport(new SendMailData(project, exportedSiteList, zipFile));

                // Opens the first exported file in Windows.
                Global.OpenInWin(exportfullpath);
            }
            oXL.Quit();
            Global.ReleaseObject(oXL);
            Global.ReleaseObject(oWB);
            Global.ReleaseObject(oSheet);
        }

        private bool SendMailExport(SendMailData MailInfo)
        {
            try
            {
                // All SMTP settings come from the application settings; recipients are one string
                // separated by semicolons.
                string MailTo = Settings.Default.InstallationTool_Empfaengeradressen_Semikolon_als_Trennzeichen;
                string MailFrom = Settings.Default.InstallationTool_SMTP_Absenderadresse;
                string MailUser = Settings.Default.InstallationTool_SMTP_Benutzer;
                string MailHost = Settings.Default.InstallationTool_SMTP_Server;
                int MailPort = Settings.Default.InstallationTool_SMTP_Port;
                string MailPassword = Settings.Default.InstallationTool_SMTP_Passwort;
                bool MailSSL = Settings.Default.InstallationTool_SMTP_SSL;

                // The SMTP user name doubles as the display name of the sender address.
                MailAddress mailadressfrom = new MailAddress(MailFrom, MailUser);
                MailInfo.Email.From = mailadressfrom;
                string[] Receivers = MailTo.Split(';');
                if (Receivers.Length == 0) return false;
                foreach (string _receiver in Receivers)
                {
                    string receiver = _receiver.Trim();
                    if (receiver == "") continue;
                    MailInfo.Email.To.Add(receiver);
                }

                MailInfo.Email.Subject = m2.InstallationTool_Mail_Subject;
                MailInfo.Email.Body = m2.InstallationTool_Mail_Body;

                // Without any '@' in the recipient setting the method reports success but attaches
                // and sends nothing. SendMailExport does not delete the zip on this path, and the
                // completion handler never runs, so the site list is not stored either.
                if (!MailTo.Contains("@")) return true;
                Attachment msgAttachment = new Attachment(MailInfo.ZipFile);
                System.Net.Mime.ContentDisposition disposition = msgAttachment.ContentDisposition;
                // Copies the zip's file times into the attachment's content disposition.
                disposition.CreationDate = File.GetCreationTime(MailInfo.ZipFile);
                disposition.ModificationDate = File.GetLastWriteTime(MailInfo.ZipFile);
                disposition.ReadDate = File.GetLastAccessTime(MailInfo.ZipFile);
                MailInfo.Email.Attachments.Add(msgAttachment);

                SmtpClient MailClient = new(MailHost, MailPort);
                // The completion handler owns disposal of the message, the client and the zip
                // file.
                MailClient.SendCompleted += MailClient_SendCompleted;
                // Credentials and SSL are set only when a user name is configured; otherwise the
                // client connects with its default settings.
                if (MailUser != "")
                {
                    MailClient.Credentials = new NetworkCredential(MailUser, MailPassword);
                    MailClient.EnableSsl = MailSSL;
                }
                // MailInfo is passed as the user state so MailClient_SendCompleted gets the
                // project, site list and zip path back.
                MailClient.SendAsync(MailInfo.Email, MailInfo);
                return true;
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
                MessageBox.Show(ex.Message, "Installation tool mail canceled", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        private void MailClient_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A failure is logged with the Cancelled flag and shown to the user; the cleanup below
            // runs in both cases.
            if (e.Error != null)
            {
                Global.Debug("Installation tool mail canceled: " + e.Cancelled.ToString() + "\t" + e.Error.Message);
                MessageBox.Show(e.Error.Message, "Installation tool mail canceled", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                Global.Debug("Installation tool mail sent complete");
            }
            SmtpClient MailClient = (SmtpClient)sender;
            SendMailData MailInfo = (SendMailData)e.UserState;
            // Only a mail with an attachment is one that carried the export, so only then is the
            // exported-site list written back.
            if (MailInfo.Email.Attachments.Count() > 0)
            {
                foreach (var attachment in MailInfo.Email.Attachments) attachment.Dispose();
                // Persisting only on success means sites from a failed mail stay unexported and
                // are offered again next time.
                if (e.Error == null) DB.DbSetOption(MailInfo.Projekt, "InstallationToolExportedSiteList", string.Join(";", MailInfo.ExportedSiteList));
            }
            // The message, the client and the zip are disposed and deleted regardless of the
            // outcome.
            MailInfo.Email.Dispose();
            MailClient.Dispose();
            File.Delete(MailInfo.ZipFile);
        }

        private void InstallationToolToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt)) return;

            Class_Projekt project = (Class_Projekt)treeView_Main.SelectedNode;
            // Loaded once per opening so each site's checkbox reflects the stored state.
            List<string> exportedSiteList = new List<string>(DB.DbGetOption(project, "InstallationToolExportedSiteList").Split(';'));
            while (installationToolToolStripMenuItem.DropDownItems.Count > 4) installationToolToolStripMenuItem.DropDownItems.RemoveAt(4);
            // The first four entries of the installation-tool menu are fixed; everything after
            // them is rebuilt from the project's sites on each opening.
            installationToolExportToolStripMenuItem.DropDownItems.Clear();
            foreach (Class_Standort standort in project.Nodes)
            {
                // Sites whose name contains "template" in any letter case get neither a label
                // entry nor an export entry.
                if (!standort.Bezeichnung.ToLower().Contains("template"))
                {
                    installationToolToolStripMenuItem.DropDownItems.Add(m2.PrintLabels + standort.Bezeichnung);
                    // The newly added item is always the last one, so it is reached by Count - 1
                    // to attach the handler and the site.
                    installationToolToolStripMenuItem.DropDownItems[installationToolToolStripMenuItem.DropDownItems.Count - 1].Click += new EventHandler(EtikettenFürStandortDruckenToolStripMenuItem_Click);
                    installationToolToolStripMenuItem.DropDownItems[installationToolToolStripMenuItem.DropDownItems.Count - 1].Tag = standort;

                    ToolStripMenuItem item = (ToolStripMenuItem)installationToolExportToolStripMenuItem.DropDownItems.Add(standort.Bezeichnung);
                    item.CheckOnClick = true;
                    // A tick means the site is still to be exported, so items start ticked when
                    // the site is missing from the stored list.
                    item.Checked = !exportedSiteList.Contains(standort.Bezeichnung);
                    item.Tag = standort;
                    item.Click += InstallationToolExportStandort_Click;
                    item.CheckedChanged += InstallationToolExportStandort_CheckedChanged;
                }
            }
        }

        /// <summary>
        /// Keeps the stored list in step with the ticks: ticking removes the site from the list so
        /// the next export includes it, unticking adds it so it is skipped.
        /// </summary>
        private void InstallationToolExportStandort_CheckedChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem menuitem = (ToolStripMenuItem)sender;
            Class_Standort standort = (Class_Standort)menuitem.Tag;
            bool changed = false;
            // The list is read fresh from the database, so changes from other items since the menu
            // opened are not lost.
            List<string> exportedSiteList = new List<string>(DB.DbGetOption(standort.Projekt, "InstallationToolExportedSiteList").Split(';'));
            if (menuitem.Checked)
            {
                if (exportedSiteList.Contains(standort.Bezeichnung))
                {
                    exportedSiteList.Remove(standort.Bezeichnung);
                    changed = true;
                }
            }
            else
            {
                if (!exportedSiteList.Contains(standort.Bezeichnung))
                {
                    exportedSiteList.Add(standort.Bezeichnung);
                    changed = true;
                }
            }
            // The database is written only when membership actually changed.
            if (changed)
            {
                DB.DbSetOption(standort.Projekt, "InstallationToolExportedSiteList", string.Join(";", exportedSiteList));
            }
        }

        /// <summary>
        /// Reopens the menu chain so the user can tick several sites in a row. The Opening and
        /// DropDownOpening handlers are detached while showing, so the dropdown is not cleared and
        /// rebuilt under the item that was just clicked, then reattached for later openings.
        /// </summary>
        private void InstallationToolExportStandort_Click(object sender, EventArgs e)
        {
            contextMenuStrip_treeViewMain_Projekt.Opening -= new CancelEventHandler(ContextMenuStrip_treeViewMain_Projekt_Opening);
            contextMenuStrip_treeViewMain_Projekt.Show();
            contextMenuStrip_treeViewMain_Projekt.Opening += new CancelEventHandler(ContextMenuStrip_treeViewMain_Projekt_Opening);
            installationToolToolStripMenuItem.DropDownOpening -= new EventHandler(InstallationToolToolStripMenuItem_DropDownOpening);
            installationToolToolStripMenuItem.ShowDropDown();
            installationToolToolStripMenuItem.DropDownOpening += new EventHandler(InstallationToolToolStripMenuItem_DropDownOpening);
            installationToolExportToolStripMenuItem.ShowDropDown();
        }

        /// <summary>
        /// The site comes from the Tag set when the dropdown was built; print errors are only
        /// logged.
        /// </summary>
        private void EtikettenFürStandortDruckenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ((Class_Standort)((ToolStripItem)sender).Tag).PrintLabels();
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
            }
        }

        /// <summary>
        /// Prints labels for every site of the project, including template sites; the first error
        /// ends the loop and is only logged.
        /// </summary>
        private void EtikettenFürAlleStandorteDruckenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt)) return;

                Class_Projekt projekt = (Class_Projekt)treeView_Main.SelectedNode;
                foreach (Class_Standort standort in projekt.Nodes)
                {
                    standort.PrintLabels();
                }
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
            }
        }

        private void RepeaterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Global.form_repeater.UserDialog();
        }

        private void ToolStripStatusLabel_TTPstatus_DoubleClick(object sender, EventArgs e)
        {
            // Double-click toggles the port; a closed port is opened only on the master instance,
            // using the port name kept by Global.TTP.
            if (Global.TTP.IsPortOpen)
            {
                Global.TTP.PortClose();
                toolStripStatusLabel_TTPstatus.Text = m2.TTP_Closed;
            }
            else if (Global.Master && Global.TTP.PortOpen(Global.TTP.PortName))
            {
                toolStripStatusLabel_TTPstatus.Text = m2.TTP_über_Port.Replace("<port>", Global.TTP.PortName);
                // Lets the status label repaint before the LED command is sent.
                Application.DoEvents();
                // Signals the open port with a green LED; the 15000 argument is passed on to
                // SetLED as given.
                Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, 15000);
            }
        }

        private void ToolStripSplitButton_Aktualisieren_ButtonClick(object sender, EventArgs e)
        {
            // The refresh action depends on the tab: 0 rebuilds the tree, 1 and 2 renew the
            // visible screen, 3 to 5 reload project messages; other tabs do nothing.
            switch (tabControl_Main.SelectedIndex)
            {
                case 0:
                    FillTreeView_Main();
                    break;
                case 1:
                    RenewVisibleScreen(10);
                    break;
                case 2:
                    RenewVisibleScreen(10);
                    break;
                case 3:
                case 4:
                case 5:
                    RefillProjektmeldungen();
                    break;
            }
        }

        private void ReceiverüberwachungToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_RECEIVER_MONITORING, receiverüberwachungToolStripMenuItem.Checked.ToString());

            TTR.DoCommunicationMonitoring = receiverüberwachungToolStripMenuItem.Checked;
        }

        private void ReceiverToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            // The checked state is stored so it can be restored at the next start.
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_RECEIVER_MODE, receiverToolStripMenuItem.Checked.ToString());

            if (receiverToolStripMenuItem.Checked)
            {
                // The poll label is drawn grey while no poll has been counted yet.
                toolStripStatusLabel_DeltaRechnerPoll.ForeColor = Class_LVR.PollCount > 0 ? SystemColors.ControlText : SystemColors.GrayText;
                // FTP polls of all sites are restarted with a delay of 5 ms for the first site and
                // 20 ms more for each further one (5, 25, 45, ...), so they do not all start at
                // once.
                ushort timeMs = 5;
                foreach (Class_Projekt projekt in treeView_Main.Nodes)
                {
                    foreach (Class_Standort standort in projekt.Nodes)
                    {
                        standort.TTR.RestartFtpPoll(timeMs);
                        timeMs += 20;
                    }
                }
            }

            // Receiver mode and online mode exclude each other: checking one unchecks the other
            // through its CheckedChanged handler.
            Class_LVR.Online = TTR.Online = receiverToolStripMenuItem.Checked;
            if (receiverToolStripMenuItem.Checked) onlineToolStripMenuItem.Checked = false;
            CheckStatusLabelTTRPoll();
        }

        private void OnlineToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_ONLINE_MODE, (onlineToolStripMenuItem.Checked).ToString());
            toolStripStatusLabel_online.ForeColor = onlineToolStripMenuItem.Checked ? SystemColors.ControlText : SystemColors.GrayText;
            repeaterToolStripMenuItem.Enabled = onlineToolStripMenuItem.Checked;
            if (onlineToolStripMenuItem.Checked) receiverToolStripMenuItem.Checked = false;
            // The signal-quality timer and its column are only active in online mode, since the
            // quality is derived from last-seen times shown in that view.
            timer_signalqualität.Enabled = dataGridView_Übersicht.Columns["Column_Übertragungsqualität"].Visible = onlineToolStripMenuItem.Checked;
        }

        private void AlarmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item toggles its own check on click; the registry copy keeps the choice
            // across restarts.
            alarmToolStripMenuItem.Checked = !alarmToolStripMenuItem.Checked;

            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_ALARM_MODE, (alarmToolStripMenuItem.Checked).ToString());
            
            // The limit-check timer only runs while alarms are enabled, and switching them off
            // also stops the flashing.
            timer_Grenzwertcheck.Enabled = alarmToolStripMenuItem.Checked;
            if (!alarmToolStripMenuItem.Checked) Global.FlashTask = false;
        }

        private void AlarmweiterleitungToolStripMenuItem_Click(object sender, EventArgs e)
        {
            alarmweiterleitungToolStripMenuItem.Checked = !alarmweiterleitungToolStripMenuItem.Checked;

            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_ALARMWEITERLEITUNG_MODE, (alarmweiterleitungToolStripMenuItem.Checked).ToString());
        }

        private void AlarmToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            toolStripStatusLabel_alarm.ForeColor = alarmToolStripMenuItem.Checked ? SystemColors.ControlText : SystemColors.GrayText;
        }

        private void ManupulationsprüfungToolStripMenuItem_Click(object sender, EventArgs e)
        {
            manupulationsprüfungToolStripMenuItem.Checked = !manupulationsprüfungToolStripMenuItem.Checked;

            Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_MANIPULATIONSPRÜFUNG, (manupulationsprüfungToolStripMenuItem.Checked).ToString());
        }

        private void ToolStripComboBox_Inbetriebnahmeintervall_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected index is used directly as the number of hours, so the combo entries
            // must be ordered 0, 1, 2, ... hours.
            Global.InbetriebnahmeStunden = (byte)toolStripComboBox_Inbetriebnahmeintervall.SelectedIndex;
            Application.DoEvents();
            // The pause lets the new selection show briefly before the mode menu closes.
            Thread.Sleep(500);
            modusToolStripMenuItem.HideDropDown();
        }

        private void ToolStripComboBox_Funkkanal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps the combo position to a radio channel: index 0 gives channel 0, 1 gives 1, and
            // 2 gives 7.
            Global.RegistryRadioChannel = new byte[] { 0, 1, 7 }[toolStripComboBox_Funkkanal.SelectedIndex];
            Application.DoEvents();
            Thread.Sleep(200);
            modusToolStripMenuItem.HideDropDown();
        }

        private void InbetriebnahmeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The restart mode is set before ending so the next start opens in commissioning mode.
            Global.Restart = Global.RestartForm.Commissioning;
            Global.EndApplication();
        }

        private void ManupulationsprüfungToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            toolStripStatusLabel_Manupulationsprüfung.ForeColor = manupulationsprüfungToolStripMenuItem.Checked ? SystemColors.ControlText : SystemColors.GrayText;
            // The manipulation column may be absent from the table view, so its visibility is set
            // only when it exists.
            if (dataGridView_Tabellenansicht.Columns[Class_Tabelle_Row.TabCol_Manipuliert] != null)
            {
                dataGridView_Tabellenansicht.Columns[Class_Tabelle_Row.TabCol_Manipuliert].Visible = manupulationsprüfungToolStripMenuItem.Checked;
            }
            // Turning the check on forces a refresh so manipulation marks are computed for the
            // visible rows.
            if (manupulationsprüfungToolStripMenuItem.Checked) RenewVisibleScreen(1000, true);
        }

        private void ToolStripMenuItem_Meldungen_Quittieren_Click(object sender, EventArgs e)
        {
            MeldungenQuittieren();
        }

        private void ToolStripMenuItem_Meldungen_Löschen_Click(object sender, EventArgs e)
        {
            var connection = new ADODB.Connection();
            object RecordsAffected = 0;
            string passResult = "";
            // Deletion requires a password matching the one stored in the registry; cancelling the
            // prompt ends here without deleting anything.
            if (InputBox.ShowPassword(m2.Form_LogIt_Meldungen_löschen, m2.Form_LogIt_Passwort_Meldungen_löschen, ref passResult, 50) != DialogResult.OK) return;
            
            if(passResult != Global.RegistryGetOption("Password"))
            {
                MessageBox.Show(m2.Form_LogIt_Löschvorgang_wird_nicht_ausgeführt, m2.Form_LogIt_Falsches_Passwort, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            foreach (DataGridViewRow row in dataGridView_meldungen.SelectedRows)
            {
                // Rows whose acknowledge state is the not-acknowledged text are skipped entirely;
                // the others open a connection to the database of the project named in the row.
                if (row.Cells["Column_Meldung_Quittiert"].Value.ToString() != m2.Form_LogIt_Meldungen_nicht_quittiert)
                    DB.DbOpen(connection, row.Cells["Column_Meldung_Projekt"].Value.ToString());
                else
                    continue;
                
                // Only rows with a parseable timestamp issue a DELETE; otherwise RecordsAffected
                // keeps its value from before.
                if (DateTime.TryParse(row.Cells["Column_Meldung_Zeitstempel"].Value.ToString(), out _))
                {
                    // When the ID cell does not parse, the query ends in "= NULL", which matches
                    // no row in SQL, so RecordsAffected becomes 0 and the not-found message
                    // follows.
                    string sqlQuery = "DELETE FROM T_Meldungen where ID =" + (long.TryParse(row.Cells["Column_ID"]?.Value?.ToString(), out long id) ? id.ToString() : "NULL");
                    try
                    {
                        connection.Execute(sqlQuery, out RecordsAffected);
                    }
                    catch(Exception ex)
                    {
                        Global.Debug(ex);
                        // After a failed Execute the out value may not be an int, so it is reset
                        // to 0 to keep the casts below valid.
                        if (RecordsAffected.GetType() != typeof(Int32))
                        {
                            RecordsAffected = 0;
                        }
                    }
                }
                // Each row opens and closes its own connection, since rows can belong to different
                // project databases.
                connection.Close();

                // Exactly one deleted row is the expected case; zero or several rows are reported
                // as inconsistent data, with the count filled into the message for several.
                if ((int) RecordsAffected == 0)
                {
                    MessageBox.Show(m2.Form_LogIt_Referenz_nicht_gefunden, m2.Form_LogIt_Inkonsistente_Daten, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if ((int)RecordsAffected > 1)
                {
                    MessageBox.Show(m2.Form_LogIt_n_Referenzen.Replace("<ref>", RecordsAffected.ToString()), m2.Form_LogIt_Inkonsistente_Daten, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (row.Cells[11].Value.ToString() == m2.Form_LogIt_Meldungen_nicht_quittiert)
                {
                    notReceiptedAlarms--;
                }
                try
                {
                    // The grid row is removed even when the database reported a problem; removal
                    // errors are only logged.
                    dataGridView_meldungen.Rows.Remove(row);
                }
                catch (Exception ex)
                {
                    Global.Debug(ex);
                }
            }
        }

        /// <summary>
        /// Runs while alarms are enabled. Unacknowledged alarms drive beeps and LEDs on ticks whose
        /// second falls on a 10-second grid, and each placed module's alarm channels are checked
        /// for limit violations whose delay has expired.
        /// </summary>
        private void Timer_Grenzwertcheck_Tick(object sender, EventArgs e)
        {
            if (notReceiptedAlarms > 0)
            {
                // On seconds ending in 5 the count of unacknowledged messages is rebuilt from the
                // grid; when it reaches 0 the signal returns to green.
                if (DateTime.Now.Second % 10 == 5)
                {
                    Console.Beep();

                    notReceiptedAlarms = 0;

                    for (int i = 0; i < dataGridView_meldungen.Rows.Count; i++)
                    {
                        if(dataGridView_meldungen.Rows[i].Cells["Column_Meldung_Quittiert"].Value.ToString() == m2.Form_LogIt_Meldungen_nicht_quittiert)
                        {
                            notReceiptedAlarms++;
                        }
                    }

                    if(notReceiptedAlarms == 0)
                    {
                        // With alarm forwarding on, the all-clear is broadcast to every device;
                        // otherwise only the local device turns green.
                        if(alarmweiterleitungToolStripMenuItem.Checked)
                        {
                            Global.TTP.BroadcastSetBeep(0, 1);
                            Global.TTP.BroadcastSetLED(Class_TTP.LEDSTATE.GREEN);
                        }
                        else
                        { 
                            Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, 15000);
                        }
                        Global.FlashTask = false;
                    }
                }
                // On seconds ending in 0, while alarms are open, the device beeps, turns red and
                // flashing is switched on.
                if (DateTime.Now.Second % 10 == 0)
                {
                    Global.TTP.SetBeep();
                    Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, 15000);
                    Global.FlashTask = true;
                }
            }
            else
            {
                Global.FlashTask = false;
            }

            List<Class_Modul> allModuls = new List<Class_Modul>();
            foreach (TreeNode proj in treeView_Main.Nodes)
            {
                // Collects every module below each project into one flat list.
                Class_Modul.FillChildModules(proj, allModuls);
            }
            foreach (Class_Modul modul in allModuls)
            {
                if(modul.Platziert)
                {
                    // Placed alarm-indicator sensor modules get an AUX1 message every 10 seconds;
                    // its value byte is 4 while any alarm is unacknowledged and 3 otherwise.
                    if (modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL && ((Class_Sensoraktormodul)modul).IsAlarmMelder &&
                    DateTime.Now.Second % 10 == 0)
                    {
                        SendMessage((Class_Standort)modul.Parent, Class_TTP.PTYPE.eAUX1, 600, (byte) (notReceiptedAlarms > 0 ? 4 : 3), modul.Seriennummer, Class_TTP.KANAL.TRANSCEIVER);
                    }
                    foreach (Class_Messkanal messkanal in modul.Messkanäle)
                    {
                        foreach (Alarm alarm in messkanal.alarmList.Values)
                        {
                            // Each timestamp is a small state: MinValue means idle, MaxValue means
                            // the state is latched, anything else is a pending change. The stamps
                            // are compared with UtcNow, so they must be set in UTC.
                            if (alarm.Grenzwertüberschreitungszeitpunkt != DateTime.MinValue &&
                                alarm.Grenzwertüberschreitungszeitpunkt != DateTime.MaxValue &&
                                DateTime.UtcNow >= alarm.Grenzwertüberschreitungszeitpunkt.AddMinutes(alarm.Verzögerung))
                            {
                                // Once the delay in minutes has passed the flag flips and a
                                // message is added. With a delay of 5 and a stamp at 10:00 UTC,
                                // the tick at or after 10:05 flips it, then the stamp becomes
                                // MaxValue if now active or MinValue if cleared.
                                alarm.Grenzwertüberschreitung = !alarm.Grenzwertüberschreitung;
                                AddAlarmMeldung(alarm, Alarm.GrenzwertTyp.Grenzwertüberschreitung);
                                alarm.Grenzwertüberschreitungszeitpunkt = alarm.Grenzwertüberschreitung ? DateTime.MaxValue : DateTime.MinValue;
                            }
                            if (alarm.Grenzwertunterschreitungszeitpunkt != DateTime.MinValue &&
                                alarm.Grenzwertunterschreitungszeitpunkt != DateTime.MaxValue &&
                                DateTime.UtcNow >= alarm.Grenzwertunterschreitungszeitpunkt.AddMinutes(alarm.Verzögerung))
                            {
                                // Same delayed toggle as above, for falling below the limit.
                                alarm.Grenzwertunterschreitung = !alarm.Grenzwertunterschreitung;
                                AddAlarmMeldung(alarm, Alarm.GrenzwertTyp.Grenzwertunterschreitung);
                                alarm.Grenzwertunterschreitungszeitpunkt = alarm.Grenzwertunterschreitung ? DateTime.MaxValue : DateTime.MinValue;
                            }
                        }
                    }
                }
            }
        }

        private void Timer_signalqualität_Tick(object sender, EventArgs e)
        {
            Int64 timeDiff;
            for (int i = 0; i < dataGridView_Übersicht.Rows.Count; i++)
            {
                DataGridViewRow row = dataGridView_Übersicht.Rows[i];
                // Column 4 holds the last-seen time; rows where it doesn't parse show "-".
                if (DateTime.TryParse(row.Cells[4].Value.ToString(), out DateTime lastSeen))
                {
                    timeDiff = Convert.ToInt64((DateTime.Now - lastSeen).TotalSeconds);
                    // Quality is graded only between 60 s and just under 16 minutes since last
                    // seen; below 60 s it is 100%, beyond that 0%.
                    if (timeDiff < 15 * 60 + 1 * 60 /* 15 Min + 1 Min Toleranz */ && timeDiff >= 60) // min. 1 Minute
                    {
                        timeDiff -= 60;
                        // After removing the first minute, t runs from 0 to 899 and quality =
                        // 100·ln((900 − t)/600 + 1)/ln 2.5. At t = 0 the ratio is 2.5, giving
                        // 100%; at t = 300 it is 2, giving about 76%; near t = 899 it falls to 0%.
                        row.Cells[11].Value = string.Format("{0:00}%", 100 * Math.Log((15 * 60 - timeDiff) / 600f + 1) / Math.Log(2.5));
                    }
                    else
                    {
                        row.Cells[11].Value = (timeDiff < 60 ? 100 : 0).ToString() + "%";
                    }
                }
                else
                {
                    row.Cells[11].Value = "-";
                }
            }
        }

        private void Timer_dbCheckFillLevel_Tick(object sender, EventArgs e)
        {
            // Only the master instance checks database size; on others the timer stops for good.
            if (!Global.Master)
            {
                timer_dbCheckFillLevel.Stop();
                return;
            }

            long dbMaxLength = 1024L * 1024L * 1024L; // 1 GB
            // The first tick uses the interval set elsewhere; every tick resets it to one hour.
            timer_dbCheckFillLevel.Interval = 1000 * 60 * 60; // 1 h
            foreach (TreeNode projekt in treeView_Main.Nodes)
            {
                try
                {
                    // Each project's Access file lives in DB.Path as "GSL_" plus the node text and
                    // ".mdb"; a missing file throws and is only logged.
                    long length = new FileInfo(DB.Path + "\\GSL_" + projekt.Text + ".mdb").Length;
                    // Below 40% of 1 GB (about 429 MB) the node keeps its normal color, grey when
                    // unchecked; from 40% it turns dark orange and from 80% red, with images 0, 6
                    // and 7 for the three levels.
                    projekt.ForeColor = length < 0.4 * dbMaxLength ? (projekt.Checked ? SystemColors.ControlText : SystemColors.InactiveCaptionText) : length < 0.8 * dbMaxLength ? Color.DarkOrange : Color.Red;
                    projekt.ImageIndex = length < 0.4 * dbMaxLength ? (byte)0 : length < 0.8 * dbMaxLength ? (byte)6 : (byte)7;
                    projekt.SelectedImageIndex = projekt.ImageIndex;
                }
                catch (Exception ex)
                {
                    Global.Debug(ex);
                }
            }
        }
    }
}
