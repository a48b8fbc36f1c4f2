/*
 * Builds the module commands of the main form's context menu, and each handler acts on the module
 * selected in the tree view. The status handler reads firmware, option bits, clock, start date,
 * send interval and configuration from the module and shows them in one message box. The run,
 * stop, log on and log off handlers switch the module's operation mode and then sync the stored
 * start date. The send interval handler writes the chosen interval. Inductive access first asks
 * for the GO confirmation, while radio access uses the transceiver channel and the module's own
 * serial number.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Deployment;

using ADODB;

using ExcelApp = Microsoft.Office.Interop.Excel.Application;

using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;

using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Seldarel.AlnoNex
{
    public partial class Form_LogIt : Form
    {
        /// <summary>
        /// Collects every status line into the string s and shows it in a single message box at the
        /// end. Each early return clears the module info with ShowInfo(""). Any exception goes to
        /// Global.Debug, and the finally block always restores the normal cursor.
        /// </summary>
        private void StatusanzeigeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // zeigt eine Information über den Modulstatus
            // am FU oder am Induktivkabel.

            try
            {
                // On a radio link this starts as the tree module's serial number. On the inductive
                // path it starts at 0 and is filled by the firmware read through ref. It is later
                // compared with the tree module to detect a module in the wrong place.
                uint seriennummer = 0; // Seriennummer im FU
                // Nullable so that a read that fails all retries stays null and is shown as "?" or
                // skipped, rather than showing a stale 0.
                ushort? optionen = null;    // Optionsbit vom Logger
                ushort? zeit = null;
                ushort datum = 0;
                ushort lognV = 0;
                ushort? zeitMin1 = null;
                string version;
                // Set by the firmware read. Only the branch for non-logger module types uses it,
                // to show Start or Stop.
                bool logging = false;
                string s = "";

                if (!(treeView_Main.SelectedNode is Class_Modul))
                    return;
                Class_Modul modul = (Class_Modul)treeView_Main.SelectedNode;
                // The parent location is used only on the radio path, where its assigned TTR is
                // the first reader tried.
                Class_Standort standort = (Class_Standort)modul.Parent as Class_Standort;

                // Reset before every message box and again in finally, so an error dialog never
                // shows a wait cursor.
                Global.WaitCursor = true;

                // ein Funkverbindung?
                if (modul.Funkverbindung)
                {
                    seriennummer = modul.Seriennummer;
                    // The && chain short-circuits. It tries the location's TTR, then Global.lvr,
                    // then the TTP transceiver, and stops at the first read that succeeds. The
                    // error appears only when all three return false.
                    if (standort.AssignedTTR.ReadFirmwareVersionModul(modul, out version, out logging) == false && Global.lvr.ReadFirmwareVersionModul(standort, ref seriennummer, out version, out logging) == false && Global.TTP.ReadFirmwareVersionModul(ref seriennummer, out version, out logging, Class_TTP.KANAL.TRANSCEIVER, modul.Binary_Mode, 2, 0) == false)
                    {
                        // The LED is red for the length of the error dialog and switches back to
                        // green when the dialog is closed.
                        Global.WaitCursor = false; Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, 15000);
                        MessageBox.Show(language.Form_LogIt_Modulfunkverbindung, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, 15000);
                        modul.ShowInfo("");
                        return;
                    }
                }
                else // oder Induktiv?
                {
                    // An inductive read needs Global.Master and a confirmed GO dialog. If the user
                    // cancels, the method returns quietly with no error message.
                    if (!Global.Master || !Form_Press_GO.GetGo(""))
                    {
                        Global.WaitCursor = false;
                        modul.ShowInfo("");
                        return;
                    }
                    // With seriennummer still 0, the module on the inductive interface reports its
                    // own serial number back through the ref argument.
                    if (Global.TTP.ReadFirmwareVersionModul(ref seriennummer, out version, out logging, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode, 2, 0) == false)
                    {
                        Global.WaitCursor = false; Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, 15000);
                        MessageBox.Show(language.Form_LogIt_Modulinduktivverbindung, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, 15000);
                        modul.ShowInfo("");
                        return;
                    }
                }

                // The firmware version is stored on the tree's module, before any replacement
                // below.
                modul.Firmwareversion = version;

                // Modul gefunden
                if (seriennummer == modul.Seriennummer)
                {
                    s += language.Form_LogIt_Statusinfo + " " + Class_Modul.SeriennummerToString(seriennummer, false) + ":\n\r\n\r";
                }
                // ungültiges Modul
                else
                {
                    s += language.Form_LogIt_Fehlplatzierung_1 + " " + modul.SeriennummerToString(false) + "  " + language.Form_LogIt_Fehlplatzierung_2 +" \n\r" + language.Form_LogIt_Fehlplatzierung_3 + " " + Class_Modul.SeriennummerToString(seriennummer, false) + ".\n\r\n\r";
                    // From here on, modul is the module that matches the serial number actually
                    // read. The following reads, saves and start date updates therefore go to that
                    // module, not to the selected node.
                    modul = Class_Modul.GetOrBuildModule(this, seriennummer, true);
                }

                // ist TTP-Modul ?
                Class_Modul.MODULTYP modultyp = Class_Modul.GetModulTyp(seriennummer);
                // loggerspezifische Statusinfo
                // ein Logger (Temperatur-, Sensor-, Modbus- oder Universalmodul)
                if (modultyp == Class_Modul.MODULTYP.TEMPERATURLOGMODUL ||
                    modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL ||
                    modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL ||
                    modultyp == Class_Modul.MODULTYP.ZÄHLERMODUL)
                {
                    // Uses the link of the module that may have been replaced, so a module found
                    // in the wrong place is queried over that module's own link.
                    Class_TTP.KANAL kanal = modul.Funkverbindung ? Class_TTP.KANAL.TRANSCEIVER : Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;
                    ushort val = 0;

                    // Status (der Optionsbits) lesen
                    for (int i = 0; i < 3; i++)
                    {
                        if (modul.ReadParameter(0, 0, ref val, kanal))
                        {
                            optionen = val;
                            modul.Optionen = val;
                            break;
                        }
                    }
                    // Zeit lesen
                    for (int i = 0; i < 3; i++)
                    {
                        // The IsLogger test sits inside the loop, so a non-logger never reads
                        // parameter 65 and zeit stays null.
                        if (modul.IsLogger && modul.ReadParameter(0, 65, ref val, kanal))
                        {
                            zeit = val;
                            break;
                        }
                    }
                    // The PC time is taken between the time read and the date read, and serves as
                    // the reference for the clock drift check further down.
                    DateTime UTC = DateTime.UtcNow;
                    // Zeit1 lesen
                    for (int i = 0; i < 3; i++)
                    {
                        if (modul.IsLogger && modul.ReadParameter(0, 66, ref val, kanal))
                        {
                            zeitMin1 = val;
                            break;
                        }
                    }
                    if (modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                    {
                        Class_Sensoraktormodul sam = (Class_Sensoraktormodul)modul;
                        s += language.Form_LogIt_Reglerparameter + "\n\r";
                        double SD1, SD2, TMin, TMax;
                        int DTTR, NB;
                        ushort mNV27;
                        // On failure a notice is added, but the lines below still print whatever
                        // the call returned in its out parameters.
                        if (sam.ReadRegelparameter(out SD1, out SD2, out TMin, out TMax, out DTTR, out NB, out mNV27, kanal) == false)
                            s += language.Form_LogIt_ReadReglerparameterFailed + "\n\r";

                        s += Class_Sensoraktormodul.NV27_ToString(mNV27) + "\n\r";
                        // The form instance is used only to borrow its localized group box and
                        // label texts, so this text matches the controller parameter dialog.
                        Form_Reglerparameter frp = new Form_Reglerparameter(sam, false);
                        s += frp.groupBox_Regelgrenzen.Text + ":\n\r";
                        s += "\t" + frp.label_Solltemperatur_Aus.Text + " " + TMin.ToString() + frp.label_T1.Text + "\n\r";
                        s += "\t" + frp.label_SolltemperaturEin.Text + " " + TMax.ToString() + frp.label_T2.Text + "\n\r";
                        s += frp.groupBox_Vorrangschaltung.Text + ":\n\r";
                        // The template's placeholders <minuten>, <max> and <min> are replaced with
                        // DTTR, SD1 and SD2.
                        s += "\t" + language.Form_LogIt_RegelparameterVorrangschaltung.Replace("<minuten>", DTTR.ToString()).Replace("<max>", SD1.ToString()).Replace("<min>", SD2.ToString()) + "\n\r";
                        s += frp.groupBox_Abtauen.Text + ":\n\r";
                        s += "\t" + frp.label_abtauen.Text + " " + NB.ToString() + " " + frp.label12.Text + "\n\r\n\r";
                    }
                    // Zusatzinfos lesen
                    string[] erg = new string[] { "", "" };
                    // Up to three attempts, because a reply may not contain the expected three
                    // slash-separated fields.
                    for (int i = 0; i < 3; i++)
                    {
                        // When the serial number matches the tree module, the text is read and
                        // also saved. A misplaced module is only read, by serial number and
                        // channel.
                        if (seriennummer == modul.Seriennummer)
                            erg = TTLBlockingReadZusatzTextAndSave(modul);
                        else
                            erg = TTLBlockingReadZusatzText(seriennummer, kanal);
                        if (erg[0].Split('/').Length == 3)
                            break; // Retry, wenn falsche Anzahl Infos geliefert wird. (Evtl. ist ein anderer Parameter in der CMD-Queue, wo alle Infos zurückkommen.
                    }
                    // The three fields are taken in order as project, location and module name,
                    // for example "A/B/C".
                    if (erg[0].Split('/').Length == 3)
                    {
                        s += language.Form_LogIt_Modulzusatzinformationen + ":\n\r" +
                            language.Form_LogIt_Projekt + ": " + erg[0].Split('/')[0] + "\n\r" +
                            language.Standort + ": " + erg[0].Split('/')[1] + "\n\r" +
                            language.Form_LogIt_Modulbezeichnung + ": " + erg[0].Split('/')[2] + "\n\r";
                    }
                    else if (modul.IsLogger)
                    {
                        s += language.Form_LogIt_Modulzusatzinformationen_fehlgeschlagen + "\n\r";
                    }

                    // erg[1] is the user text. The failure line appears only for loggers.
                    if (erg[1].Length > 0)
                    {
                        s += language.Form_LogIt_Benutzerinformationen + ": " + erg[1] + "\n\r";
                    }
                    else if (modul.IsLogger)
                    {
                        s += language.Form_LogIt_Benutzerinformationen_fehlgeschlagen + "\n\r";
                    }

                    s += "\n\r";

                    if (optionen.HasValue == true)
                        s += language.Form_LogIt_Zustand + ": " + ((optionen.Value & 0x04) == 0 ? "Start" : "Stop") + (modul.IsLogger ? " / " + ((optionen.Value & 0x02) != 0 && (optionen.Value & 0x04) == 0 ? "LOGON" : "LOGOFF") : "") + "\n\r";
                    else
                        s += language.Form_LogIt_Zustand + ": ?";

                    // zeitMin1 (parameter 66) is a packed date, and zeit (parameter 65) holds
                    // minutes of the day.
                    if (zeitMin1.HasValue == true) // wenn Zeitinformation verfügbar
                    {
                        try
                        {
                            // Packed date = (year-2000)*512 + month*32 + day. For example, 12399
                            // gives 2000+24, (111)/32 = 3 and 111%32 = 15, which is 15 March 2024.
                            // A zeit of 615 gives 10:15. The value is treated as UTC and then
                            // converted to local time.
                            DateTime utc = new DateTime(2000 + zeitMin1.Value / 512, (zeitMin1.Value % 512) / 32, zeitMin1.Value % 32, zeit.Value / 60, zeit.Value % 60, 0);
                            DateTime localtime = utc.ToLocalTime();
                            // If the module clock differs from the PC by more than 2 minutes, the
                            // clock is set and the new PC time is shown. Otherwise the module time
                            // is shown as it is.
                            if (Math.Abs((UTC.ToLocalTime() - localtime).TotalMinutes) > 2)
                            {
                                if (modul.SetRTC() == true)
                                    s += "RTC : " + DateTime.Now.ToString() + " (" + language.Form_LogIt_RTC_set + ")\n\r";
                                else
                                    s += "RTC : " + localtime.ToString("dd.MM.yyyy HH:mm") + " " + language.Form_LogIt_RTC_wrong_and_not_set + "\n\r";
                            }
                            else
                                s += "RTC : " + localtime.ToString("dd.MM.yyyy HH:mm") + "\n\r";
                        }
                        catch
                        {
                            // Reached when the date cannot be built, for example month 0 or day 0,
                            // or when zeit was never read. In either case the clock is set.
                            if (modul.SetRTC() == true)
                                s += "RTC : " + DateTime.Now.ToString() + " (" + language.Form_LogIt_RTC_set + ")\n\r";
                            else
                                s += "RTC : " + language.Form_LogIt_RTC_wrong_and_not_set + "\n\r";
                        }
                    }
                    else if (modul.IsLogger)
                        s += "RTC : ?\n\r";

                    // A battery capacity of 0 is read as no data. Any other value is shown with
                    // the time stamp of that reading.
                    if (modul.Batteriekapazität == 0)
                        s += language.Form_LogIt_No_Batt_Data + "\n\r";
                    else
                        s += language.Form_LogIt_Batt_Data + " " + modul.Zeitstempel.ToLocalTime().ToString() + ": " + modul.Batteriekapazität.ToString() + "%\n\r";
                    s += language.Form_LogIt_Firmwareversion + ": " + version + "\n\r";

                    // Parameter 8 holds the start date in the same packed format as parameter 66.
                    if (modul.ReadParameter(0, 8, ref datum, kanal))
                    {
                        DateTime NVDatum = new DateTime(1, 1, 1);
                        try { NVDatum = new DateTime(2000 + datum / 512, (datum % 512) / 32, datum % 32); }
                        catch
                        {
                            // falscher Datumswert wird durch aktuelles Datum ersetzt
                            datum = (ushort)(DateTime.UtcNow.Day + DateTime.UtcNow.Month * 32 + (DateTime.UtcNow.Year - 2000) * 512);
                            // An invalid start date is overwritten with today's UTC date in NV 8,
                            // and NV 9 is cleared along with it, the same pair SetStartDate
                            // writes.
                            Global.TTP.WriteNV(datum, 8, ref seriennummer, kanal, modul.Binary_Mode, true);
                            Global.TTP.WriteNV(0, 9, ref seriennummer, kanal, modul.Binary_Mode, true);
                            NVDatum = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day);
                        }
                        s += language.Form_LogIt_Startdatum + ": " + NVDatum.ToString("dd.MM.yyyy") + "\n\r";
                        // The tree module and the overview are updated only when the date on the
                        // module differs.
                        if (NVDatum != modul.Startdatum)
                        {
                            modul.Startdatum = NVDatum;
                            UpdateÜbersicht(modul, true);
                        }
                    }

                    if (modul.ReadParameter(0, 5, ref lognV, kanal))
                    {
                        // The low byte is the send interval in 15-second steps. For example, 18
                        // becomes 18/4 = 04 and (18%4)*15 = 30, shown as "04:30".
                        byte value = (byte)(lognV & 0xFF);

                        s += language.Form_LogIt_Sendeintervall + ": " + (value / 4).ToString("00") + ":" + ((value % 4) * 15).ToString("00") + "\n\r";
                        if (modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL || modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                        {
                            // For mixed-signal and sensor/actuator modules, the high byte is the
                            // spontaneous report time in seconds, where 0 means none.
                            byte spontan = (byte)(lognV >> 8);
                            s += language.Form_LogIt_Spontanmeldung + ": " + (spontan == 0 ? language.Form_LogIt_keine : spontan + " " + (spontan == 1 ? language.Sekunde : language.Sekunden));
                        }
                        // The full 16-bit value, including the high byte, is compared and saved.
                        if (modul.Sendeintervall != lognV)
                        {
                            modul.Sendeintervall = lognV;
                            modul.Save(null, "Sendeintervall", modul.Sendeintervall);
                        }
                    }

                    // Universalmodul: HW-Konfig lesen
                    if (modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL ||
                        modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
                    {
                        ushort HW;
                        ushort App;
                        ushort Log;
                        ushort ASZ;
                        ushort ASZ2;
                        // On success the five configuration values are copied into the module and
                        // saved with one Save call before they are formatted.
                        if (modul.GetMixedSignalModulKonfiguration(out HW, out App, out Log, out ASZ, out ASZ2, true, kanal))
                        {
                            modul.Hardwarekonfiguration = HW;
                            modul.Anwendungskonfiguration = App;
                            modul.Logkonfiguration = Log;
                            modul.Archivsendezeit[0] = ASZ;
                            modul.Archivsendezeit[1] = ASZ2;
                            modul.Save(null, "", null);

                            string[] erg2 = Class_Mixedsignalmodul.UniversalmodulKonfiguration2String(HW, App, Log, ASZ, ASZ2);
                            s += "\n\r" + (modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL ? language.Form_LogIt_UVM_Statusinfo : language.Class_Modul_Modultyp_SENSORAKTORMODUL) + ":\n\r";
                            s += language.Form_LogIt_Hardwarekonfiguration + ": " + erg2[0] + "\n\r";
                            s += language.Form_LogIt_Anwendungskonfiguration + ": " + erg2[1] + "\n\r";
                            if (modul.IsLogger)
                                s += language.Form_LogIt_Log_Konfiguration + ": " + erg2[2] + "\n\r";
                            // The log send times, erg2[3] and erg2[4], are listed only when bit
                            // 0x4000 of the application configuration is set.
                            if ((App & 0x4000) != 0)
                                s += language.Form_LogIt_Log_Sendezeit + ": " + erg2[3] + " / " + erg2[4] + "\n\r";
                        }
                        else
                        {
                            s += "\n\r" + language.Form_LogIt_UvM_readfail + "\n\r";
                        }
                    }

                    // The LED goes green and the message box is owned by this form.
                    Global.WaitCursor = false; Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, 15000);
                    MessageBox.Show(this, s, language.Form_LogIt_Statusinformationen, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else // Anzeige AMR
                {
                    ushort optionsbit;
                    // All reads in this branch use the inductive interface, whatever the module's
                    // link.
                    if (Global.TTP.ReadNV(0, 0, out optionsbit, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
                    {
                        optionen = optionsbit;
                        modul.Optionen = optionsbit;
                    }

                    // Start or Stop here comes from the logging flag of the firmware read, not
                    // from the option bits.
                    s += language.Form_LogIt_Zustand + ": " + (logging ? "Start" : "Stop") + "\n\r\n\r";

                    if (modul.Batteriekapazität == 0)
                        s += language.Form_LogIt_No_Batt_Data + "\n\r";
                    else
                        s += language.Form_LogIt_Batt_Data + " " + modul.Zeitstempel.ToLocalTime().ToString() + ": " + modul.Batteriekapazität.ToString() + "%\n\r";

                    s += language.Form_LogIt_Firmwareversion + ": " + version + "\n\r";

                    if (Global.TTP.ReadNV(0, 8, out datum, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
                    {
                        // An undecodable start date is skipped without a message, and Startdatum
                        // stays unchanged.
                        try
                        {
                            DateTime NVDatum = new DateTime(2000 + datum / 512, (datum % 512) / 32, datum % 32);
                            s += language.Form_LogIt_Startdatum + ": " + NVDatum.ToString("dd.MM.yyyy") + "\n\r";
                            if (NVDatum != modul.Startdatum)
                            {
                                modul.Startdatum = NVDatum;
                                UpdateÜbersicht(modul, true);
                            }
                        }
                        catch
                        {
                        }
                    }
                    // For analog modules, the high byte of the option bits selects the input mode.
                    // Scaling, offset and unit come from the first display channel, and the block
                    // is added only when the options were read.
                    if (modultyp == Class_Modul.MODULTYP.ANALOGMODUL)
                    {
                        Class_Analogmodul am = (Class_Analogmodul)modul;
                        var mj = modul.GetMesskanalByAnzeigekanalposition(0);
                        if (optionen.HasValue == true)
                            s += "\n\r" + language.Form_LogIt_Analogeingang + ": " + Class_Analogmodul.Analogmodi2String((Class_Analogmodul.ANALOGMODI)((ushort)optionen >> 8)) + "\n\r       " + language.Form_LogIt_Skalierung + ": * " + mj.Skalierung.ToString() + " + " + mj.Offset.ToString() + "\n\r            " +
                                language.Form_LogIt_Einheit + ": " + mj.Einheit_ToString() + "\n\r";
                    }

                    // TCHECKMODUL modules get no send interval line. For the others, only the low
                    // byte is decoded, in 15-second steps as above.
                    if (modul.Modultyp != Class_Modul.MODULTYP.TCHECKMODUL)
                    {
                        if (Global.TTP.ReadNV(0, 5, out lognV, ref seriennummer, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, modul.Binary_Mode))
                        {
                            byte value = (byte)(lognV & 0xFF);

                            s += language.Form_LogIt_Sendeintervall + ": " + (value / 4).ToString("00") + ":" + ((value % 4) * 15).ToString("00") + "\n\r";
                            if (modul.Sendeintervall != lognV)
                            {
                                modul.Sendeintervall = lognV;
                                modul.Save(null, "Sendeintervall", modul.Sendeintervall);
                            }
                        }
                    }

                    Global.WaitCursor = false; Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, 15000);
                    MessageBox.Show(s, language.Form_LogIt_Statusinformationen, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exc)
            {
                // Exceptions are only logged. No dialog appears, and the finally block still
                // clears the wait cursor.
                Global.Debug(exc);
            }
            finally
            {
                Global.WaitCursor = false;
            }

            return;
        }
        /// <summary>
        /// Writes a start date only to a module whose stored date looks unset. Callers pass the
        /// serial number and channel they just used to switch the mode.
        /// </summary>
        void SetStartDate(uint seriennummer, Class_TTP.KANAL kanal)
        {
            if (!(treeView_Main.SelectedNode is Class_Modul))
                return;

            Class_Modul modul = (Class_Modul)treeView_Main.SelectedNode;

            // Any year before 2010, including the DateTime default of year 1, counts as no start
            // date yet.
            if (modul.Startdatum.Year < 2010)
            {
                // Today's UTC date is packed as day + month*32 + (year-2000)*512. For example, 15
                // March 2024 gives 15 + 96 + 12288 = 12399.
                ushort datum = (ushort)(DateTime.UtcNow.Day + DateTime.UtcNow.Month * 32 + (DateTime.UtcNow.Year - 2000) * 512);
                Global.TTP.WriteNV(datum, 8, ref seriennummer, kanal, modul.Binary_Mode, true);
                // NV 9 is written as 0 together with the new date, and the local Startdatum is
                // then set to the same UTC day.
                Global.TTP.WriteNV(0, 9, ref seriennummer, kanal, modul.Binary_Mode, true);
                modul.Startdatum = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day);
                UpdateÜbersicht(modul, true);
            }
        }

        private void ModulRunToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The menu always runs with the GO confirmation.
            SetModulRun();
        }

        // GetGo = false, wenn Umschalten sofort ohne nachfragen erledigt werden soll.
        void SetModulRun(bool GoButton = true)
        {
            uint seriennummer = 0;
            if (!(treeView_Main.SelectedNode is Class_Modul))
                return;
            Class_Modul modul = (Class_Modul)treeView_Main.SelectedNode;

            if (GoButton)
                if (!Form_Press_GO.GetGo(""))
                    return;

            // Run always goes through the inductive interface, with serial number 0.
            Class_TTP.KANAL kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;

            // Nothing happens unless the configurator is placed on the selected node.
            if (ConfiguratorIsPlacedOnSelectedNode(true) == true)
            {
                // Operating mode 4 with the commissioning time converted from hours to minutes,
                // for example 2 hours gives 120.
                if (!Global.TTP.SetOPRMode((ushort)(Global.InbetriebnahmeStunden * 60), 4, ref seriennummer, kanal, modul.Binary_Mode))
                {
                    MessageBox.Show(language.Form_LogIt_Umschaltung_fehlgeschlagen + "\n\r" + language.Form_LogIt_Configurator_Platziert, language.Form_LogIt_Kommunikationsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // On failure the signal state is set to false, and the start date is not
                    // touched.
                    Global.TTP.SignalState(false);
                    return;
                }
                // Receives the serial number filled in by SetOPRMode through ref.
                SetStartDate(seriennummer, kanal);
                Global.TTP.SignalState(true);
            }


        }


        /// <summary>
        /// Stops the module over the inductive interface, always after a GO confirmation, and then
        /// syncs Startdatum from NV 8.
        /// </summary>
        private void ModulStopToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            uint seriennummer = 0;
            if (!(treeView_Main.SelectedNode is Class_Modul))
                return;
            Class_Modul modul = (Class_Modul)treeView_Main.SelectedNode;
            Class_TTP.KANAL kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;

            if (!Form_Press_GO.GetGo(""))
                return;

            if (ConfiguratorIsPlacedOnSelectedNode(true) == true)
            {
                // Mode word 0 is passed to the form's SetOPRMode helper.
                if (!SetOPRMode(modul, 0, 0, ref seriennummer, kanal))
                {
                    MessageBox.Show(language.Form_LogIt_Umschaltung_fehlgeschlagen + "\n\r" + language.Form_LogIt_Configurator_Platziert, language.Form_LogIt_Kommunikationsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                ushort datum;
                // After stopping, the module's start date is read back. An undecodable value is
                // ignored, and a changed one updates the tree and overview.
                if (Global.TTP.ReadNV(0, 8, out datum, ref seriennummer, kanal, modul.Binary_Mode))
                {
                    try
                    {
                        DateTime NVDatum = new DateTime(2000 + datum / 512, (datum % 512) / 32, datum % 32);
                        if (NVDatum != modul.Startdatum)
                        {
                            modul.Startdatum = NVDatum;
                            UpdateÜbersicht(modul, true);
                        }
                    }
                    catch
                    {
                    }
                }
                Global.TTPSignalState(true);
            }


        }
        /// <summary>
        /// Switches the module to logging. This works over radio without confirmation, or
        /// inductively after GO and placing the configurator.
        /// </summary>
        private void LogOnToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (!(treeView_Main.SelectedNode is Class_Modul))
                return;
            Class_Modul modul = (Class_Modul)treeView_Main.SelectedNode;

            uint seriennummer = 0;
            Class_TTP.KANAL kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;

            // Over radio, the module's own serial number addresses it on the transceiver channel.
            // Inductively, 0 is used.
            if (modul.Funkverbindung == true)
            {
                kanal = Class_TTP.KANAL.TRANSCEIVER;
                seriennummer = modul.Seriennummer;
            }

            if (!modul.Funkverbindung && !Form_Press_GO.GetGo(""))
                return;

            if (modul.Funkverbindung == true || ConfiguratorIsPlacedOnSelectedNode(true) == true)
            {
                // Log on sends 0x82 and log off sends 0x80. They differ only in bit 0x02, the bit
                // the status display tests for LOGON.
                if (!SetOPRMode(modul, 0, 0x82, ref seriennummer, kanal))
                {
                    // The hint in the error text depends on the channel: place the configurator
                    // for inductive, or bring the module into range for radio.
                    MessageBox.Show(language.Form_LogIt_Umschaltung_fehlgeschlagen + "\r\n" + (kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE ? language.Form_LogIt_Configurator_Platziert : language.Form_LogIt_Modul_in_Reichweite), language.Form_LogIt_Kommunikationsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Logging on also sets a start date if the module has none yet.
                SetStartDate(seriennummer, kanal);
                Global.TTPSignalState(true);
            }

        }

        /// <summary>
        /// Mirrors log on with mode 0x80. Afterwards it only reads the start date back instead of
        /// setting one.
        /// </summary>
        private void LogOffToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (!(treeView_Main.SelectedNode is Class_Modul))
                return;
            Class_Modul modul = (Class_Modul)treeView_Main.SelectedNode;
            uint seriennummer = 0;
            Class_TTP.KANAL kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;

            if (modul.Funkverbindung == true)
            {
                kanal = Class_TTP.KANAL.TRANSCEIVER;
                seriennummer = modul.Seriennummer;
            }


            if (!modul.Funkverbindung && !Form_Press_GO.GetGo(""))
                return;

            if (modul.Funkverbindung == true || ConfiguratorIsPlacedOnSelectedNode(true) == true)
            {
                if (!SetOPRMode(modul, 0, 0x80, ref seriennummer, kanal))
                {
                    MessageBox.Show(language.Form_LogIt_Umschaltung_fehlgeschlagen + "\r\n" + (kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE ? language.Form_LogIt_Configurator_Platziert : language.Form_LogIt_Modul_in_Reichweite), language.Form_LogIt_Kommunikationsfehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                ushort datum;
                // The stored start date is synced from NV 8. An invalid packed date is ignored.
                if (Global.TTP.ReadNV(0, 8, out datum, ref seriennummer, kanal, modul.Binary_Mode))
                {
                    try
                    {
                        DateTime NVDatum = new DateTime(2000 + datum / 512, (datum % 512) / 32, datum % 32);
                        if (NVDatum != modul.Startdatum)
                        {
                            modul.Startdatum = NVDatum;
                            UpdateÜbersicht(modul, true);
                        }
                    }
                    catch
                    {
                    }
                }
                Global.TTPSignalState(true);
            }
        }

        private void SendeintervallToolStripMenuItem_DropDownClosed(object sender, System.EventArgs e)
        {
            if (!(treeView_Main.SelectedNode is Class_Modul))
                return;
            Class_Modul modul = (Class_Modul)treeView_Main.SelectedNode;
            Class_TTP.KANAL kanal = (modul.Funkverbindung ? Class_TTP.KANAL.TRANSCEIVER : Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE);
            ushort wert = 0;
            ushort nb = 0;

            // Menu index to interval in 15-second steps: 1 gives 15 s, 4 gives 1 min, 18 gives
            // 4:30, 240 gives 60 min. Index 0 keeps the current setting, and an index outside 0 to
            // 14 leaves wert at 0.
            switch (sendeintervallToolStripMenuItem.SelectedIndex)
            {
                case 0:
                    {
                        return;//unverändert
                    }
                case 1:
                    {
                        wert = 1;
                        break;
                    }
                case 2:
                    {
                        wert = 2;
                        break;
                    }
                case 3:
                    {
                        wert = 4;// 1 min
                        break;
                    }
                case 4:
                    {
                        wert = 8;//2 min
                        break;
                    }
                case 5:
                    {
                        wert = 12;//3 min
                        break;
                    }
                case 6:
                    {
                        wert = 16;//4 min
                        break;
                    }
                case 7:
                    {
                        wert = 18;//4:30
                        break;
                    }
                case 8:
                    {
                        wert = 20;//5
                        break;
                    }
                case 9:
                    {
                        wert = 40;//10 min
                        break;
                    }
                case 10:
                    {
                        wert = 60;// 15 min
                        break;
                    }
                case 11:
                    {
                        wert = 80;//20 min
                        break;
                    }
                case 12:
                    {
                        wert = 120;// 30 min
                        break;
                    }
                case 13:
                    {
                        wert = 180;// 45 min
                        break;
                    }
                case 14:
                    {
                        wert = 240; // 60 min
                        break;
                    }
            }

            // The context menu is closed before the GO dialog can appear.
            contextMenuStrip_Modul.Close();

            // Only the inductive channel asks for GO, and cancelling leaves the module unchanged.
            if (kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE && !Form_Press_GO.GetGo(""))
                return;

            // Mixed-signal and sensor/actuator modules keep the high byte of parameter 5, their
            // spontaneous report setting. Only the low interval byte is replaced. If the read
            // fails, the high byte becomes 0.
            if (modul.Modultyp == Class_Modul.MODULTYP.MIXEDSIGNALMODUL || modul.Modultyp == Class_Modul.MODULTYP.SENSORAKTORMODUL)
            {
                ushort val = 0;
                if (modul.ReadParameter(0, 5, ref val, kanal))
                {
                    wert = (ushort)(wert + (val & 0xFF00));
                }
            }

            // Intervals under one minute, that is 15 or 30 seconds, go only through SetOPRMode and
            // never write parameter 5.
            if ((wert & 0xFF) < 4)
            {
                // Safety, nähere Infos siehe ModulOperationMode
                nb = (ushort)(240 / (wert & 0xFF));

                // nb = 240 / low byte, so 15 s gives 240 and 30 s gives 120. Success ends the
                // method without saving Sendeintervall locally.
                if (modul.SetOPRMode(ref nb, (byte)(wert & 0xFF), kanal))
                {
                    Global.TTPSignalState(true);
                    return;
                }
                else
                {
                    Global.MessageBoxKommunikationsfehler(language.Form_LogIt_Vorgang_fehlgeschlagen + "\r\n" + (kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE ? language.Form_LogIt_Configurator_Platziert : language.Form_LogIt_Modul_in_Reichweite));
                    return;
                }
            }

            // For one minute and longer, SetOPRMode is called with nb 0 and its result is not
            // checked. Parameter 5 is then written with the merged value, passing 2 as the last
            // argument.
            modul.SetOPRMode(ref nb, (byte)(wert & 0xFF), kanal);
            // Only a successful write updates and saves Sendeintervall, with the full value
            // including any preserved high byte.
            if (modul.WriteParameter(ref wert, 5, kanal, 2))
            {
                Global.TTPSignalState(true);
                modul.Sendeintervall = wert;
                modul.Save(null, "Sendeintervall", modul.Sendeintervall);
                return;
            }
            else
            {
                Global.MessageBoxKommunikationsfehler(language.Form_LogIt_Vorgang_fehlgeschlagen + "\r\n" + (kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE ? language.Form_LogIt_Configurator_Platziert : language.Form_LogIt_Modul_in_Reichweite));
                return;
            }
        }
    }


}
