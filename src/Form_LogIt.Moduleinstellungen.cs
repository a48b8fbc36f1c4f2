/*
 * Menu handlers of the main logging form that act on the project tree and on modules reached
 * through Global.TTP. Alarm generation walks projects, locations and measurement channels
 * recursively, splitting the progress bar range evenly among child nodes. The largest handler
 * reads a fixed set of module NVs over the inductive interface, appends them to a CSV backup,
 * writes them back to a module the operator places, sets its clock and then reads everything again
 * to verify. Other handlers delete a logger's memory after a password check, import and export
 * module start dates as serial;date CSV lines, and open firmware download dialogs, closing the
 * shared port around the configurator update.
 */
using Microsoft.CSharp;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using office = Microsoft.Office.Core;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace Seldarel.AlnoNex
{
  public partial class Form_LogIt : Form
  {
    private void PasswortÄndernToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Shown modally; any password handling happens inside that form.
      Form_ChangePassword form_ChangePassword = new Form_ChangePassword();
      form_ChangePassword.ShowDialog();
    }

    private void AlarmmeldungenErzeugenToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Fewer than two root nodes is treated as nothing to do, which also keeps the divisor below
      // from becoming zero.
      if (this.treeView_Main.Nodes.Count < 2)
        return;
      // MinValue/MaxValue are only the defaults; Form_Zeitraum can change both through ref before
      // they are used.
      DateTime From = DateTime.MinValue;
      DateTime To = DateTime.MaxValue;
      if (Form_Zeitraum.ShowDialog((IWin32Window) this, language.Form_LogIt_MeldungsZeitraum, ref From, ref To, true, true) == DialogResult.Cancel)
        return;
      double StatusStart = 0.0;
      // Integer division, since both operands are int: with 4 root nodes the step is 100 / 3 = 33,
      // so the bar ends at 99 rather than 100.
      double step = 100 / (this.treeView_Main.Nodes.Count - 1);
      foreach (Class_Projekt node in this.treeView_Main.Nodes)
      {
        // Projects whose name contains the unknown-project text are skipped and add no progress,
        // which is why the divisor above excludes one node.
        if (!node.Bezeichnung.Contains(language.UNKNOWN_PROJECT))
        {
          if (!node.Active)
          {
            // Inactive projects still consume their share so later projects land in the right part
            // of the bar.
            StatusStart += step;
          }
          else
          {
            // Arguments are evaluated left to right, so the old StatusStart is passed as the start
            // and the incremented value as the end. For example, with step 33 the second active
            // project gets 33..66.
            this.CalculateAlarm((TreeNode) node, From, To, StatusStart, StatusStart += step);
          }
        }
      }
      // Reset once every project has been processed.
      Global.SetProgressBar(0);
    }

    /// <summary>
    /// Recursive worker: the range StatusStart..StatusEnd belongs to this node and is divided among
    /// its children, so the bar advances monotonically across the whole tree.
    /// </summary>
    private void CalculateAlarm(TreeNode Node, DateTime From, DateTime To, double StatusStart = 0.0, double StatusEnd = 100.0)
    {
      // Measurement channels are the leaves that do real work; every other node type only
      // distributes the range.
      if (Node is Class_Messkanal)
      {
        ((Class_Messkanal) Node).CalculateAlarm(From, To);
        Global.SetProgressBar(StatusEnd);
        // Pumps the message loop so the progress bar repaints between channels on this synchronous
        // UI-thread walk.
        System.Windows.Forms.Application.DoEvents();
      }
      else
      {
        if (Node.Nodes.Count == 0)
        {
          // An empty non-channel node jumps straight to the end of its share.
          Global.SetProgressBar(StatusEnd);
        }
        else
        {
          double childStart = StatusStart;
          // Even split among children: a range 0..50 with two children yields 0..25 and 25..50.
          double step = (StatusEnd - StatusStart) / (double) Node.Nodes.Count;
          // The entry text is rebuilt identically for Remove below, so both calls must use the
          // same template and path.
          Global.actionList.Add(language.Form_LogIt_AlarmCalculate.Replace("<node>", Node.FullPath));
          foreach (TreeNode node in Node.Nodes)
            this.CalculateAlarm(node, From, To, childStart, childStart += step);
          Global.actionList.Remove(language.Form_LogIt_AlarmCalculate.Replace("<node>", Node.FullPath));
        }
      }
    }

    private void LogspeicherLöschenToolStripMenuItem_Click(object sender, EventArgs e)
    {
      string password = "";
      // Level counts from the root (project 0, location 1), so anything above level 2 is rejected
      // with a hint to select a module.
      if (this.treeView_Main.SelectedNode.Level < 2)
      {
        MessageBox.Show(language.Form_LogIt_bitte_Modul_selektieren, language.Form_LogIt_Kein_Modul_selektiert, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
      else
      {
        // A node at level 2 or deeper that is not a module is ignored silently.
        if (!(this.treeView_Main.SelectedNode is Class_Modul))
          return;
        Class_Modul selectedNode = (Class_Modul) this.treeView_Main.SelectedNode;
        // Deletion always goes over the inductive interface.
        Class_TTP.KANAL Kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE;
        if (!selectedNode.IsLogger)
        {
          MessageBox.Show(language.Form_LogIt_kein_Logspeicher_vorhanden, language.Form_LogIt_Kein_Loggermodul_selektiert, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        else if (InputBox.ShowPassword(language.Form_LogIt_Logdatenspeicher_löschen, language.Form_LogIt_Logdatenspeicher_löschen_Modul.Replace("<modul>", Class_Modul.SeriennummerToString(selectedNode.Seriennummer, false)), ref password, 50, null) != DialogResult.OK)
        {
        }
        else if (password != Global.RegistryGetOption("Password"))
        {
          // The entered text must equal the stored "Password" option exactly.
          MessageBox.Show(language.Form_LogIt_Logdatenspeicher_löschen_abgelehnt, language.Form_LogIt_Falsches_Passwort, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        else
        {
          // Operator must confirm with GO before anything is erased; declining aborts without a
          // message.
          if (!Form_Press_GO.GetGo(""))
            return;
          // The wait cursor is cleared in both outcome branches before the message box appears.
          Global.WaitCursor = true;
          if (selectedNode.DeleteLogMemory(Kanal))
          {
            Global.WaitCursor = false;
            MessageBox.Show(language.Form_LogIt_Logspeicher_gelöscht, language.Form_LogIt_Status_Löschvorgang, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          }
          else
          {
            Global.WaitCursor = false;
            MessageBox.Show(language.Form_LogIt_Logdatenspeicher_löschen_fehlgeschlagen, language.Form_LogIt_Status_Löschvorgang, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
        }
      }
    }

    /// <summary>
    /// Sets the module's operating mode, trying routes in order: the location's assigned TTR, then
    /// Global.lvr, then Global.TTP. The first two are tried only when the location has a TTR and
    /// the inductive channel is requested. Modul.Parent must be a Class_Standort or the cast
    /// throws. seriennummer is passed by ref through to whichever route answers.
    /// </summary>
    public static bool SetOPRMode(
      Class_Modul Modul,
      ushort wp,
      byte bp,
      ref uint seriennummer,
      Class_TTP.KANAL kanal)
    {
      if (((Class_Standort) Modul.Parent).HasTTR && kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE)
      {
        if (((Class_Standort) Modul.Parent).AssignedTTR.SetOPRMode(wp, bp, ref seriennummer))
          return true;
        if (Global.lvr.SetOPRMode((Class_Standort) Modul.Parent, wp, bp, ref seriennummer))
          return true;
      }
      // Fallback for every other case, including when both TTR routes return false; the module's
      // Binary_Mode is passed only on this route.
      return Global.TTP.SetOPRMode(wp, bp, ref seriennummer, kanal, Modul.Binary_Mode);
    }

    private void FeiertagslisteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Shows a single static dialog instance, so its state persists between openings.
      Form_LogIt.feiertage.ShowDialog();
    }

    /// <summary>
    /// Runs an endless loop, one pass per module: read the NV list (and the two eAux1 parameters
    /// for sensor-actuator modules), append them to FirmwareUpdateNVbackup.csv, write them to the
    /// module placed next, set its RTC, read everything back and report. Any abort jumps back to
    /// the GO prompt; only declining that prompt leaves the method.
    /// </summary>
    private void ModuleinstellungenZwischenspeichernToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // NV numbers handled per module. An entry raised by 100 marks a value fixed from the command
      // line; it is not read, and 100 is subtracted wherever the number is written or shown.
      byte[] NVs = new byte[19]
      {
        (byte) 0,
        (byte) 3,
        (byte) 5,
        (byte) 8,
        (byte) 10,
        (byte) 14,
        (byte) 16,
        (byte) 17,
        (byte) 18,
        (byte) 19,
        (byte) 20,
        (byte) 21,
        (byte) 22,
        (byte) 23,
        (byte) 27,
        (byte) 28,
        (byte) 29,
        (byte) 30,
        (byte) 31
      };
      ushort[] NVData = new ushort[NVs.Length];
      bool ok = false;
      ushort LEDBPT = 0;
      ushort LEDBPB = 0;
      // Optional overrides such as -NV5=12 on the command line preset a value instead of reading
      // it from the module.
      if (Environment.CommandLine.ToUpper().Contains("-NV"))
      {
        string fixedNVs = "";
        // Splitting on '-' also splits negative values: "-NV5=-3" yields "NV5=" and "3", handled
        // below.
        string[] parameters = Environment.CommandLine.ToUpper().Split('-');
        for (int paramIndex = 0; paramIndex < parameters.Length; ++paramIndex)
        {
          string Param = parameters[paramIndex];
          byte nvNumber;
          if (Param.Length >= 2 && !(Param.Substring(0, 2) != "NV") && ((IEnumerable<char>)Param).Contains<char>('=') && byte.TryParse(Param.Substring(2, Param.IndexOf('=') - 2), out nvNumber))
          {
            ushort nvValue;
            if (!ushort.TryParse(Param.Substring(Param.IndexOf('=') + 1), out nvValue))
            {
              // Nothing parsable after '=' means the value was negative: the next fragment is
              // parsed and negated, so 3 becomes (ushort)(-3) = 65533.
              if (parameters.Length <= paramIndex + 1 || !ushort.TryParse(parameters[paramIndex + 1], out nvValue))
                continue;
              nvValue = (ushort) (nvValue * -1);
            }
            for (int nvIndex = 0; nvIndex < NVs.Length; ++nvIndex)
            {
              if (NVs[nvIndex] == nvNumber)
              {
                // Raising the entry by 100 both marks it fixed and stops a second override of the
                // same NV from matching, so the first one given wins.
                NVs[nvIndex] += (byte) 100;
                NVData[nvIndex] = nvValue;
                // Collected only for the confirmation box shown below.
                fixedNVs = fixedNVs + "NV" + nvNumber.ToString() + " = " + nvValue.ToString() + "\n\r";
              }
            }
          }
        }
        if (fixedNVs == "")
          fixedNVs = language.KeineEinträge;
        MessageBox.Show(fixedNVs, language.Form_LogIt_Festgesetzte_NVs + ":");
      }
      while (true)
      {
        uint serialNumber = 0;
        uint readSerial = 0;
        DialogResult answer;
        // LED states signal progress on the device: orange patterns while communicating, red on
        // errors, green when done.
        Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_RED_GREENBLINK, (ushort) 15000);
        // Declining GO here is the only way out of the loop; the LED is put back to green first.
        if (!Form_Press_GO.GetGo(language.Form_LogIt_Moduleinstellungen_zwischenspeichern))
        {
          Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, (ushort) 15000);
          return;
        }
        for (int nvIndex = 0; nvIndex < NVs.Length; ++nvIndex)
        {
          ok = false;
          Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_GREEN_RED_ORANGE, (ushort) 15000);
          for (int attempt = 0; attempt < 3; ++attempt)
          {
            // Fixed entries count as read without touching the module; their value is already in
            // NVData.
            if (NVs[nvIndex] >= 100)
            {
              ok = true;
              break;
            }
            // Up to three attempts per NV; readSerial returns the serial of the module that
            // answered.
            if (Global.TTP.ReadNV((byte) 0, NVs[nvIndex], out NVData[nvIndex], ref readSerial, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true))
            {
              // The first answering module defines serialNumber for the whole pass.
              if (serialNumber == 0U)
                serialNumber = readSerial;
              if (serialNumber != readSerial)
              {
                serialNumber = 0U;
                // A different serial means the module was swapped mid-read: serialNumber is
                // cleared and nvIndex becomes -1 so the for-increment restarts at the first NV
                // with the new module.
                nvIndex = -1;
                break;
              }
              ok = true;
              break;
            }
          }
          // nvIndex < 0 is the restart case, which must not show a read error.
          if (!ok && nvIndex >= 0)
          {
            Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, (ushort) 15000);
            if (MessageBox.Show(language.Form_LogIt_NV_ReadError.Replace("<nv>", NVs[nvIndex].ToString()), language.Lesefehler, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
              break;
            // Retry repeats the same NV because the for-increment undoes this decrement.
            --nvIndex;
          }
        }
        // ok reflects only the last NV here; it is false after a Cancel, which restarts at the GO
        // prompt.
        if (!ok)
          continue;
        if (Class_Modul.GetModulTyp(serialNumber) == Class_Modul.MODULTYP.SENSORAKTORMODUL)
        {
          // Sensor-actuator modules also keep eAux1 parameters 1 and 2, read until success or
          // until the operator cancels.
          while (!Global.TTP.EAux1ReadParameter((byte) 1, out LEDBPT, ref readSerial, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE))
          {
            if (MessageBox.Show(language.Form_LogIt_ParameterToff + " " + language.Form_LogIt_Parameter_ReadError, language.Lesefehler, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
            {
              ok = false;
              break;
            }
          }
          // A cancel or an answer from a different module restarts the pass.
          if (!ok || serialNumber != readSerial)
            continue;
          while (!Global.TTP.EAux1ReadParameter((byte) 2, out LEDBPB, ref readSerial, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE))
          {
            if (MessageBox.Show(language.Form_LogIt_ParameterTon + " " + language.Form_LogIt_Parameter_ReadError, language.Lesefehler, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
            {
              ok = false;
              break;
            }
          }
          if (!ok || serialNumber != readSerial)
            continue;
        }
        Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_ORANGE_GREENBLINK, (ushort) 15000);
        // One semicolon-separated line per module: the serial followed by NVn = value for each
        // entry, with fixed entries shown under their real number.
        string backupLine = language.Form_LogIt_Seriennummer + " = " + Class_Modul.SeriennummerToString(readSerial, true) + ";";
        for (int index = 0; index < NVs.Length; ++index)
          backupLine = backupLine + "NV" + (NVs[index] < 100 ? NVs[index] : NVs[index] - 100).ToString() + " = " + NVData[index].ToString() + ";";
        if (Class_Modul.GetModulTyp(serialNumber) == Class_Modul.MODULTYP.SENSORAKTORMODUL)
          backupLine = backupLine + "eAux1 BP1 = " + LEDBPT.ToString() + ";eAux1 BP2 = " + LEDBPB.ToString() + ";";
        // Opened in append mode, so every backed-up module adds a line to the same file under
        // DB.Path.
        StreamWriter streamWriter = new StreamWriter(DB.Path + "\\FirmwareUpdateNVbackup.csv", true);
        streamWriter.WriteLine(backupLine);
        streamWriter.Close();
        string message = language.Form_LogIt_Modulwerte + " " + Class_Modul.SeriennummerToString(readSerial, true) + ":\n\r\n\r";
        // Each value is shown in decimal and as four hex digits, e.g. 300 = 0x012c.
        for (int index = 0; index < NVs.Length; ++index)
          message = message + "NV" + (NVs[index] < 100 ? NVs[index] : NVs[index] - 100).ToString() + " = " + NVData[index].ToString() + " = 0x" + NVData[index].ToString("x4") + (index < NVs.Length - 1 ? "\n\r" : "");
        if (Class_Modul.GetModulTyp(serialNumber) == Class_Modul.MODULTYP.SENSORAKTORMODUL)
          message = message + "\n\reAux1 BP1 = " + LEDBPT.ToString() + "\n\reAux1 BP2 = " + LEDBPB.ToString();
        MessageBox.Show(message, language.Auslesung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        // Declining here skips writing; the backup line has already been saved.
        if (!Form_Press_GO.GetGo(language.Form_LogIt_Konfiguration_schreiben.Replace("<seriennummer>", Class_Modul.SeriennummerToString(readSerial, true))))
          continue;
        ok = false;
        // Identity check of the placed module: reads NV0 up to twice per round and compares only
        // the top four bits of its serial with the backed-up module's.
        for (int attempt = 0; attempt < 2; ++attempt)
        {
          readSerial = 0U;
          Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_GREEN_RED_ORANGE, (ushort) 15000);
          ushort NV;
          if (Global.TTP.ReadNV((byte) 0, (byte) 0, out NV, ref readSerial, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true))
          {
            if ((readSerial & 0xF0000000U) != (serialNumber & 0xF0000000U))
            {
              Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, (ushort) 15000);
              answer = MessageBox.Show(language.Form_LogIt_Falsches_Modul_platziert.Replace("<seriennummer>", Class_Modul.SeriennummerToString(serialNumber, true)), language.Falsches_Modul, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation);
              if (answer == DialogResult.Abort)
                break;
              if (answer == DialogResult.Retry)
              {
                // attempt = -1 plus the for-increment restarts the check at attempt 0, and
                // continue skips the no-communication prompt below.
                attempt = -1;
                continue;
              }
              if (answer == DialogResult.Ignore)
              {
                // Ignore accepts a module whose top serial bits differ.
                ok = true;
                break;
              }
            }
            else
            {
              ok = true;
              break;
            }
          }
          // Reached after the second failed read; Retry starts another two attempts, Cancel leaves
          // ok false.
          if (attempt == 1)
          {
            Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, (ushort) 15000);
            answer = MessageBox.Show(language.Form_LogIt_KeineKommunikationMitModul, language.Kommunikationsfehler, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
            if (answer == DialogResult.Cancel)
              break;
            if (answer == DialogResult.Retry)
              attempt = -1;
          }
        }
        if (!ok)
          continue;
        for (int nvIndex = 0; nvIndex < NVs.Length; ++nvIndex)
        {
          Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_GREEN_RED_ORANGE, (ushort) 15000);
          ok = false;
          for (int attempt = 0; attempt < 2; ++attempt)
          {
            readSerial = 0U;
            // Fixed entries are written under their real NV number with the command-line value.
            byte nvNumber = NVs[nvIndex] < 100 ? NVs[nvIndex] : (byte) (NVs[nvIndex] - 100);
            // Two write attempts per NV before asking the operator.
            if (Global.TTP.WriteNV(NVData[nvIndex], nvNumber, ref readSerial, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true, true))
            {
              ok = true;
              break;
            }
          }
          if (!ok)
          {
            Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, (ushort) 15000);
            answer = MessageBox.Show(language.Form_LogIt_NV_WriteError.Replace("<nv>", NVs[nvIndex].ToString() + " = " + NVData[nvIndex].ToString()), language.Schreibfehler, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
            // Abort leaves ok false, ending the loop and restarting at the GO prompt.
            if (answer == DialogResult.Abort)
              break;
            // Retry repeats the same NV; Ignore skips it and keeps going.
            if (answer == DialogResult.Retry)
              --nvIndex;
            if (answer == DialogResult.Ignore)
              ok = true;
          }
        }
        if (!ok)
          continue;
        if (Class_Modul.GetModulTyp(serialNumber) == Class_Modul.MODULTYP.SENSORAKTORMODUL)
        {
          // After the NV writes, readSerial holds the serial reported by the last write, and the
          // eAux1 parameters are sent to that module.
          while (!Global.TTP.SendMessage(readSerial, Class_TTP.PTYPE.eAUX1, ref LEDBPT, (byte) 1, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, 2.0))
          {
            Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, (ushort) 15000);
            answer = MessageBox.Show(language.Form_LogIt_ParameterToff + " " + language.Form_LogIt_Parameter_WriteError, language.Schreibfehler, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
            if (answer == DialogResult.Abort)
            {
              ok = false;
              break;
            }
            // Ignore leaves ok true and moves on without this parameter.
            if (answer == DialogResult.Ignore)
              break;
          }
          if (!ok)
            continue;
          Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_GREEN_RED_ORANGE, (ushort) 15000);
          while (!Global.TTP.SendMessage(readSerial, Class_TTP.PTYPE.eAUX1, ref LEDBPB, (byte) 2, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, 2.0))
          {
            Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, (ushort) 15000);
            answer = MessageBox.Show(language.Form_LogIt_ParameterTon + " " + language.Form_LogIt_Parameter_WriteError, language.Schreibfehler, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
            if (answer == DialogResult.Abort)
            {
              ok = false;
              break;
            }
            if (answer == DialogResult.Ignore)
              break;
          }
          if (!ok)
            continue;
        }
        Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_GREEN_RED_ORANGE, (ushort) 15000);
        // Loops until the clock is set; Abort clears ok, Ignore sets it, anything else retries.
        while (!Global.TTP.SetRTC(Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true, serialNumber, true))
        {
          ok = false;
          Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, (ushort) 15000);
          answer = MessageBox.Show(language.Form_LogIt_ParameterRTC_WriteError, "RTC", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
          if (answer == DialogResult.Abort)
            break;
          if (answer == DialogResult.Ignore)
          {
            ok = true;
            break;
          }
          Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_GREEN_RED_ORANGE, (ushort) 15000);
        }
        for (int nvIndex = 0; nvIndex < NVs.Length; ++nvIndex)
        {
          // ok is reset for each NV, so the RTC outcome above has no effect on the verification
          // that follows.
          ok = false;
          readSerial = 0U;
          Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_GREEN_RED_ORANGE, (ushort) 15000);
          for (int attempt = 0; attempt < 3; ++attempt)
          {
            byte Objekt = NVs[nvIndex] < 100 ? NVs[nvIndex] : (byte) (NVs[nvIndex] - 100);
            ushort NV;
            if (Global.TTP.ReadNV((byte) 0, Objekt, out NV, ref readSerial, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true))
            {
              // A different module answering prompts the operator to replace the original; Retry
              // restarts the attempts for this NV.
              if (serialNumber != readSerial)
              {
                answer = MessageBox.Show(language.Form_LogIt_CheckNVs.Replace("<seriennummer>", Class_Modul.SeriennummerToString(serialNumber, true)), language.Form_LogIt_Fehlplatzierung, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                if (answer == DialogResult.Cancel)
                {
                  // 99 lies beyond the last index, so the for-loop ends; the nvIndex < 99 check
                  // below then skips the read-error dialog.
                  nvIndex = 99;
                  break;
                }
                if (answer == DialogResult.Retry)
                {
                  attempt = -1;
                  continue;
                }
              }
              if (NV != NVData[nvIndex])
              {
                MessageBox.Show(language.Form_LogIt_CheckWrongValue.Replace("object", language.von + "NV " + Objekt.ToString()).Replace("<istWert>", NV.ToString() + " = 0x" + NV.ToString("x4")).Replace("<sollWert>", NVData[nvIndex].ToString() + " = 0x" + NVData[nvIndex].ToString("x4")), language.Form_LogIt_CheckNVsWrongValueHeader, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The module's actual value replaces the expected one so the final report shows
                // what the module really holds.
                NVData[nvIndex] = NV;
              }
              ok = true;
              break;
            }
          }
          if (!ok && nvIndex < 99)
          {
            Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, (ushort) 15000);
            if (MessageBox.Show(language.Form_LogIt_NV_ReadError.Replace("<nv>", NVs[nvIndex].ToString()), language.Lesefehler, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
              break;
            --nvIndex;
          }
        }
        if (!ok)
          continue;
        if (Class_Modul.GetModulTyp(serialNumber) == Class_Modul.MODULTYP.SENSORAKTORMODUL)
        {
          Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_GREEN_RED_ORANGE, (ushort) 15000);
          ushort readParameter;
          // Read-back of the eAux1 parameters; a mismatch is reported and the read value adopted,
          // as for the NVs.
          while (!Global.TTP.EAux1ReadParameter((byte) 1, out readParameter, ref readSerial, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE))
          {
            if (MessageBox.Show(language.Form_LogIt_ParameterToff + " " + language.Form_LogIt_Parameter_ReadError, language.Lesefehler, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
            {
              ok = false;
              break;
            }
          }
          if (!ok || serialNumber != readSerial)
            continue;
          if (readParameter != LEDBPT)
          {
            MessageBox.Show(language.Form_LogIt_CheckWrongValue.Replace("object", language.vom + language.Form_LogIt_ParameterToff).Replace("<istWert>", readParameter.ToString() + " = 0x" + readParameter.ToString("x4")), language.Form_LogIt_CheckNVsWrongValueHeader, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            LEDBPT = readParameter;
          }
          Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_GREEN_RED_ORANGE, (ushort) 15000);
          while (!Global.TTP.EAux1ReadParameter((byte) 2, out readParameter, ref readSerial, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE))
          {
            if (MessageBox.Show(language.Form_LogIt_ParameterTon + " " + language.Form_LogIt_Parameter_ReadError, language.Lesefehler, MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
            {
              ok = false;
              break;
            }
          }
          if (!ok || serialNumber != readSerial)
            continue;
          if (readParameter != LEDBPB)
          {
            MessageBox.Show(language.Form_LogIt_CheckWrongValue.Replace("object", language.vom + language.Form_LogIt_ParameterTon).Replace("<istWert>", readParameter.ToString() + " = 0x" + readParameter.ToString("x4")), language.Form_LogIt_CheckNVsWrongValueHeader, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            LEDBPB = readParameter;
          }
        }
        Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_GREEN_RED_ORANGE, (ushort) 15000);
        DateTime dateTime;
        // Abort clears ok, Ignore sets it, anything else retries the read.
        while (!Global.TTP.GetRTC(out dateTime, Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE, true, 0U))
        {
          ok = false;
          Global.TTP.SetLED(Class_TTP.LEDSTATE.RED, (ushort) 15000);
          answer = MessageBox.Show(language.Form_LogIt_ParameterRTC_ReadError, "RTC", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
          if (answer == DialogResult.Abort)
            break;
          if (answer == DialogResult.Ignore)
          {
            ok = true;
            break;
          }
          Global.TTP.SetLED(Class_TTP.LEDSTATE.LED_GREEN_RED_ORANGE, (ushort) 15000);
        }
        // A pass restarts only when the clock was neither read nor ignored and no time came back.
        if (!ok && dateTime == DateTime.MinValue)
          continue;
        Global.TTPBeep();
        Global.TTP.SetLED(Class_TTP.LEDSTATE.GREEN, (ushort) 15000);
        string result = language.Form_LogIt_Modulwerte + " " + Class_Modul.SeriennummerToString(readSerial, true) + ":\n\r\n\r";
        if (dateTime != DateTime.MinValue)
          result = result + "RTC: " + dateTime.ToString().Substring(0, dateTime.ToString().Length - 3) + "\n\r\n\r";
        for (int index = 0; index < NVs.Length; ++index)
          result = result + "NV" + (NVs[index] < 100 ? NVs[index] : NVs[index] - 100).ToString() + " = " + NVData[index].ToString() + " = 0x" + NVData[index].ToString("x4") + (index < NVs.Length - 1 ? "\n\r" : "");
        if (Class_Modul.GetModulTyp(serialNumber) == Class_Modul.MODULTYP.SENSORAKTORMODUL)
          result = result + "\n\reAux1 BP1 = " + LEDBPT.ToString() + "\n\reAux1 BP2 = " + LEDBPB.ToString();
        // After the report the loop returns to the GO prompt for the next module.
        MessageBox.Show(result, language.Auslesung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
    }

    /// <summary>
    /// Reads lines of the form serial;date and sets the start date of every module in the tree with
    /// that serial, refreshing its overview entry.
    /// </summary>
    private void ImportStartdatenToolStripMenuItem_Click(object sender, EventArgs e)
    {
      string line = "";
      OpenFileDialog openFileDialog = new OpenFileDialog();
      openFileDialog.DefaultExt = "csv";
      openFileDialog.Filter = "csv|*csv";
      openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
      if (openFileDialog.ShowDialog((IWin32Window) this) == DialogResult.Cancel)
        return;
      try
      {
        // Lines are processed lazily; an exception stops at the failing line, and lines before it
        // stay applied.
        foreach (string readLine in File.ReadLines(openFileDialog.FileName))
        {
          line = readLine;
          uint serialNumber = Class_Modul.StringToSeriennummer(readLine.Split(';')[0]);
          // Parsed with the current culture; a missing second field or an unparsable date throws
          // into the catch below.
          DateTime dateTime = DateTime.Parse(readLine.Split(';')[1]);
          // The typed foreach loops cast every child, so a location or module node of another type
          // also ends up in the catch.
          foreach (Class_Projekt project in this.treeView_Main.Nodes)
          {
            foreach (Class_Standort location in project.Nodes)
            {
              foreach (Class_Modul modul in location.Nodes)
              {
                // No break: duplicate serials in different projects or locations all receive the
                // date.
                if (modul.Seriennummer == serialNumber)
                {
                  modul.Startdatum = dateTime;
                  this.UpdateÜbersicht(modul, true);
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        Global.Debug(ex, Global.DebugRegion.None);
        // The failing line is prefixed to the exception text when one had been read.
        MessageBox.Show((line == "" ? "" : "Line: " + line + Environment.NewLine) + ex.Message);
      }
    }

    private void CreateStartDatesFileToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Exact type check: only a node whose runtime type is Class_Projekt itself qualifies, not a
      // derived type.
      if (this.treeView_Main.SelectedNode.GetType() != typeof(Class_Projekt))
        return;
      Class_Projekt selectedNode = (Class_Projekt) this.treeView_Main.SelectedNode;
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.DefaultExt = "csv";
      saveFileDialog.Filter = "csv|*csv";
      saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
      if (saveFileDialog.ShowDialog((IWin32Window) this) == DialogResult.Cancel)
        return;
      string contents = string.Empty;
      foreach (Class_Standort location in selectedNode.Nodes)
      {
        foreach (Class_Modul modul in location.Nodes)
          contents = contents + modul.SeriennummerToString(false) + ";29.06.2020" + Environment.NewLine;
      }
      try
      {
        File.WriteAllText(saveFileDialog.FileName, contents);
      }
      catch (Exception ex)
      {
        Global.Debug(ex, Global.DebugRegion.None);
        MessageBox.Show(ex.Message);
      }
    }

    private void FirmwareReceiverUndRepeaterToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Receiver/repeater update needs no port name; the dialog is given an empty one.
        Form_FirmwaredownloadTTx form_FirmwaredownloadTTx = new Form_FirmwaredownloadTTx(Form_FirmwaredownloadTTx.TTTyp.TTRE, "");
        form_FirmwaredownloadTTx.ShowDialog();
    }

    private void FirmwareConfiguratorToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The port name is captured before closing so the download form can open the same port
      // itself.
      string portName = Global.TTP.PortName;
      Form_FirmwaredownloadTTx firmwaredownloadTtx = new Form_FirmwaredownloadTTx(Form_FirmwaredownloadTTx.TTTyp.TTP, portName);
      // Global.TTP must release the port while the firmware dialog uses it.
      Global.TTP.PortClose();
      try
      {
        firmwaredownloadTtx.ShowDialog();
      }
      catch (Exception ex)
      {
        // Exceptions are only logged so the port below is reopened in every case.
        Global.Debug(ex, Global.DebugRegion.None);
      }
      Global.TTP.PortOpen(Global.TTP.PortName);
    }

    private void FirmwareTCheckerToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Exact type match to Class_TCheckModul is required.
      if (this.treeView_Main.SelectedNode.GetType() != typeof (Class_TCheckModul))
        return;
      Class_TCheckModul selectedNode = (Class_TCheckModul) this.treeView_Main.SelectedNode;
      // Data modules are skipped, as is a cancelled file choice.
      if (selectedNode.IsDataModul || this.openFileDialog_TCBFirmware.ShowDialog((IWin32Window) this) == DialogResult.Cancel)
        return;
      // Success is signalled by the device beep only; failure shows an error box.
      if (selectedNode.FirmwareUpdate(this.openFileDialog_TCBFirmware.FileName))
      {
        Global.TTPBeep();
      }
      else
      {
        MessageBox.Show(language.Form_LogIt_TCBFirmware_Uebertragung_Fehlgeschlagen, language.Form_LogIt_TCBFirmware_Uebertragung_Fehlgeschlagen_Header, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }
  }
}
