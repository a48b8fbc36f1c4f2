/*
 * Runs the logger-memory readout over the radio link and turns incoming protocol messages into
 * module readings. ParseProtokol is the entry point for each received message: it stores log
 * blocks in the shared logData buffer and sends the rest to ModulData, ContData, EInfData or the
 * alarm handling. Block requests go out through SendMessage, which tries the site's TTR, then
 * Global.lvr, then Global.TTP. RequestAgain asks for the next batch of missing blocks, and the
 * readout timer calls it again when no block arrives in time; once no more are needed,
 * AnalyseLogData evaluates the buffer and clears logData.Modul. logData.Modul being non-null marks
 * a readout in progress, and TTLBlockingReadZusatzText waits for it to be null before starting its
 * own blocking read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Main form
    /// </summary>
    public partial class Form_LogIt : Form
    {
        /// <summary>
        /// Reads the two text blocks of a module by fetching only the end blocks 2044 to 2047 of
        /// its log memory, and waits for them while blocking the caller. The result always has two
        /// entries: index 1 comes from block 2047 and index 0 from blocks 2044 to 2046. Both
        /// entries stay empty if the blocks do not all arrive or a repeat request fails.
        /// </summary>
        string[] TTLBlockingReadZusatzText(Class_Standort standort, UInt32 serialnumber, Class_TTP.KANAL kanal)
        {
            string[] zusatzText = { "", "" };
            // One flag per end block, 2044 to 2047, so that each block is counted only once
            // towards end.
            bool[] ende = new bool[4]; // save end conditions

            int end = 0;
            // Wait between polling rounds, in milliseconds, on channels other than the inductive
            // interface.
            int timeout = 150;

            // Set when the request went through the TTR or the LVR one block at a time; later
            // repeat requests then also ask for a single block.
            var repeater = false;

            lock (logDataReadCriticalSection)
            {
                // Another readout still owns logData. DoEvents keeps the UI and message handling
                // running so that readout can finish and release Modul.
                while(logData.Modul != null) {
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
                // Clears the received flags so that blocks left over from an earlier readout do
                // not count as end blocks.
                logData.ResetBlockReceived();
                // ParseProtokol drops log blocks whose serial number differs from Modul's, so this
                // placeholder module carries only the serial number and lets this module's blocks
                // into the buffer.
                logData.Modul = new Class_Analogmodul { Seriennummer = serialnumber };
                logData.Kanal = kanal;
                logData.Speicherzeiger = 0; // Read all Blocks with NVR

                // No block number equals -1, so ParseProtokol never sees a trigger block here and
                // only re-arms the readout timer after each block.
                logData.RequestTrigger = -1;

                if (standort != null && standort.HasTTR && (kanal == Class_TTP.KANAL.TRANSCEIVER))
                {

                    // In the second argument, 129 follows the 128-plus-count form that
                    // RequestAgain builds, so each remote send asks for a single block. After
                    // block 2044 the loop sends 2045, 2046 and 2047 separately.
                    if (standort.AssignedTTR != null && standort.AssignedTTR.RemoteSend(Class_TTP.PTYPE.ecNVR, serialnumber, 2044, 129))
                    {
                        repeater = true;
                        for (byte i = 1; i < 4; i++)
                        {
                            standort.AssignedTTR.RemoteSend(Class_TTP.PTYPE.ecNVR, serialnumber, (ushort) (2044 + i), 129);
                        }
                    }
                    else if (standort.ReceiverTyp == Class_Standort.ReceiverType.DELTA &&
                             Global.lvr.RemoteSend(standort, Class_TTP.PTYPE.ecNVR, serialnumber, 2044, 129) == Class_LVR.Condition.successful)
                    {
                        repeater = true;
                        for (byte i = 1; i < 4; i++)
                        {
                            // Spaces the single-block LVR requests about half a second apart and
                            // keeps the UI responsive in between.
                            Thread.Sleep(250);
                            Application.DoEvents();
                            Thread.Sleep(250);
                            Global.lvr.RemoteSend(standort, Class_TTP.PTYPE.ecNVR, serialnumber, (ushort) (2044 + i), 129);
                        }
                    }
                    else
                    {
                        // A direct request for all four end blocks at once: 132 is 128 plus a
                        // count of 4, starting at 2044. The wait is shorter on the inductive
                        // interface.
                        SendMessage(standort, Class_TTP.PTYPE.ecNVR, 2044, 132, serialnumber, kanal);
                        Thread.Sleep(kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE ? 600 : 3000);
                    }
                }
                else
                {
                    SendMessage(standort, Class_TTP.PTYPE.ecNVR, 2044, 132, serialnumber, kanal);
                    Thread.Sleep(kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE ? 600 : 3000);
                }
                Application.DoEvents();

                // At most 50 polling rounds. Each newly arrived end block sets t back to 0, so the
                // window starts again after every bit of progress.
                for (var t = 0; t < 50; t++)
                {
                    // check end conditions
                    for (var i = 0; i < 4; i++)
                    {
                        // logData indexed by block number reports whether that block has been
                        // received.
                        if (logData[i + 2044] && !ende[i])
                        {
                            ende[i] = true;
                            end++;
                            t = 0;
                        }

                        if (end == 4)
                        {
                            // Modul is released as soon as all four blocks are in, so other
                            // readouts can start. The buffer still holds the blocks for the text
                            // extraction below.
                            logData.Modul = null;

                            // extract texts
                            for (var l = 65504; l < 65536; l++)
                            {
                                if (logData.Buffer[l] >> 8 == 0)
                                {
                                    break;
                                }
                                zusatzText[1] += ((char) (logData.Buffer[l] >> 8)).ToString();
                                if ((logData.Buffer[l] & 0xFF) == 0 || zusatzText.Length > 63)
                                {
                                    break;
                                }
                                zusatzText[1] += ((char) (logData.Buffer[l] & 0xFF)).ToString();
                            }

                            // Words 65408 to 65503 are blocks 2044 to 2046 (2044 × 32 = 65408),
                            // read with the same two-characters-per-word rule, so up to 192
                            // characters.
                            for (var l = 65408; l < 65504; l++)
                            {
                                if (logData.Buffer[l] >> 8 == 0)
                                {
                                    break;
                                }
                                zusatzText[0] += ((char) (logData.Buffer[l] >> 8)).ToString();
                                if ((logData.Buffer[l] & 0xFF) == 0 || zusatzText.Length > 254)
                                {
                                    break;
                                }
                                zusatzText[0] += ((char) (logData.Buffer[l] & 0xFF)).ToString();
                            }

                            return zusatzText;
                        }
                    }

                    Application.DoEvents();
                    // The inductive interface is polled every 100 ms; other channels wait for
                    // timeout.
                    Thread.Sleep(kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE ? 100 : timeout);

                    // request end blocks again
                    if (t % 15 == 14 && t < 40)
                    {
                        var wp = (ushort) 2044;
                        var bp = (byte) 4;
                        // Finds the first end block still missing, counting from 2044. wp becomes
                        // that block and bp the number of end blocks from it to 2047. For example,
                        // with 2044 and 2045 received, wp is 2046 and bp is 2, which sends 130.
                        for (var i = 0; i < 4; i++)
                        {
                            if (!logData[i + 2044])
                            {
                                break;
                            }
                            wp++;
                            bp--;
                        }

                        // Requests that went through the TTR or the LVR only ask for single
                        // blocks, so a repeat asks for just one.
                        if (repeater) bp = 1;

                        if (SendMessage(standort, Class_TTP.PTYPE.ecNVR, wp, (byte)(128 + bp), serialnumber, kanal) ==
                            Class_LVR.Condition.failed)
                        {
                            // A failed send gives up early and frees Modul as the timeout does.
                            logData.Modul = null;
                            return zusatzText;
                        }

                        Thread.Sleep(kanal == Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE ? 600 : 2000);

                        Application.DoEvents();
                    }
                }

                // On timeout Modul is released and the empty texts are returned.
                logData.Modul = null;
            }
            return zusatzText;
        }

        /// <summary>
        /// Thread entry for RequestAgain's asynchronous path. It unpacks a Class_SendMessage and
        /// sends it, and its result is discarded.
        /// </summary>
        private void SendMessage(object Message)
        {
            var m = (Class_SendMessage) Message;
            SendMessage(m.Standort, m.Ptype, m.Wp, m.Bp, m.Serialnumber, m.Kanal);
        }

        /// <summary>
        /// Sends one protocol request. For transceiver requests at a site with a TTR, it tries the
        /// assigned TTR, then the LVR. If neither succeeds, or for other sites and channels, it
        /// sends through Global.TTP.
        /// </summary>
        private Class_LVR.Condition SendMessage(
            Class_Standort standort,
            Class_TTP.PTYPE ptype,
            ushort wp,
            byte bp,
            uint serialnumber,
            Class_TTP.KANAL kanal)
        {
            var lvrTtrSuccess = Class_LVR.Condition.failed;

            if (standort != null && standort.HasTTR && (kanal == Class_TTP.KANAL.TRANSCEIVER))
            {
                // A successful TTR send returns at once, so the LVR and TTP are not used.
                if (standort.AssignedTTR.RemoteSend(ptype, serialnumber, wp, bp))
                {
                    return Class_LVR.Condition.successful;
                }
                lvrTtrSuccess = Global.lvr.RemoteSend(standort, ptype, serialnumber, wp, bp);
                if (lvrTtrSuccess == Class_LVR.Condition.successful)
                {
                    return Class_LVR.Condition.successful;
                }
            }

            // The TTP is tried even after a failed TTR or LVR attempt.
            if (Global.TTP.SendMessage(serialnumber, ptype, wp, bp, kanal))
            {
                // If the LVR reported locked, that result is kept even though the TTP send worked,
                // so RequestAgain and the timer can see that the LVR is busy.
                if (lvrTtrSuccess == Class_LVR.Condition.locked)
                {
                    return Class_LVR.Condition.locked;
                }
                return Class_LVR.Condition.successful;
            }

            // The TTP send failed. The result is the LVR result, or failed when the TTR path was
            // not taken.
            return lvrTtrSuccess;
        }

        /// <summary>
        /// Dispatches one received message by its first byte, which is the packet type. Any
        /// exception in the handlers is logged and swallowed, so a malformed message does not
        /// disturb the receive path.
        /// </summary>
        private void ParseProtokol(MessageReceived_EventArgs Message)
        {
            try
            {
                var testbyteArray = Message.Message;
                switch ((Class_TTP.PTYPE) Message.Message[0])
                {
                    case Class_TTP.PTYPE.eDATA:
                        ModulData(Message);
                        break;
                    case Class_TTP.PTYPE.eRDLOG:
                        // Log blocks are only accepted while a readout is in progress.
                        if (logData.Modul == null)
                        {
                            return;
                        }

                        // The last data byte read below is at index 2 × 31 + 12 = 74, so a message
                        // needs at least 75 bytes.
                        if (testbyteArray.Length < 75)
                        {
                            return;
                        }

                        var sn = Global.UInt32(testbyteArray, 1);
                        if (logData.Modul.Seriennummer != sn)
                        {
                            //Message from not requested module
                            return;
                        }
                        // The block number is little-endian in bytes 5 and 6; for example, 0x10
                        // and 0x02 give block 528.
                        var blockNr = testbyteArray[5] + testbyteArray[6] * 256;

                        if (blockNr >= logData.Buffer.Length)
                        {
                            return;
                        }

                        // If SetBlockReceived returns false, the message is dropped before
                        // anything is written to the buffer.
                        if (!logData.SetBlockReceived(blockNr))
                        {
                            return;
                        }

                        // Stops the timeout while the block is handled. The branches below either
                        // start a new request or re-arm the timer.
                        ReadoutTimerRun = false;

                        Global.Debug("Block " + blockNr + " received.", Global.DebugRegion.None);
                        if (logData.Debugauslesung)
                        {
                            Global.SetProgressBar(100 * blockNr / 2048);
                        }

                        // Stores the block's 32 little-endian words, taken from bytes 11 to 74, at
                        // word offset blockNr × 32 of the buffer.
                        for (var index = 0; index < 32; index++)
                        {
                            logData.Buffer[index + blockNr * 32] = (ushort) (testbyteArray[2 * index + 11] +
                                                           testbyteArray[2 * index + 12] * 256);
                        }

                        // A received block resets the counter of consecutive timeouts kept by
                        // Timer_readout_timeout_Elapsed.
                        logData.ReadoutFailCounter = 0;

                        // RequestAgain sets RequestTrigger to the last block of each batch. When
                        // that block arrives, the next batch can be requested without waiting for
                        // the timeout.
                        if (blockNr == logData.RequestTrigger)
                        {
                            if (logData.Kanal == Class_TTP.KANAL.TRANSCEIVER)
                            {
                                Thread.Sleep(200);
                            }
                            // The next batch is requested asynchronously only when fewer than two
                            // messages are queued. Otherwise the readout timer requests it later.
                            if (Global.MessagequeueCount < 2)
                            {
                                // completed means nothing more is needed, so the buffer is
                                // evaluated with this message's signal value.
                                if (RequestAgain(true) == Class_LVR.Condition.completed)
                                {
                                    AnalyseLogData(Message.Signal);
                                }
                            }
                            else
                            {
                                SetReadoutTimeout();
                                ReadoutTimerRun = (logData.Modul != null);
                            }
                        }
                        else
                        {
                            SetReadoutTimeout();
                            ReadoutTimerRun = (logData.Modul != null);
                        }

                        break;
                    case Class_TTP.PTYPE.eBUTTON:
                        // Byte 1 equal to 1 is the only button value handled here.
                        if (testbyteArray[1] == 1)
                        {
                            // A waiting Form_Press_GO takes the press for itself, and nothing else
                            // happens.
                            if (Form_Press_GO.waiting)
                            {
                                Form_Press_GO.waiting = false;
                                break;
                            }
                            else
                            {
                                if (notReceiptedAlarms == 0)
                                {
                                    // Reading the selected node needs the UI thread. The whole
                                    // message is replayed there and runs this branch again.
                                    if (treeView_Main.InvokeRequired)
                                    {
                                        treeView_Main.BeginInvoke(new Global.parseProtokol_delegate(ParseProtokol),
                                            new object[] {Message});
                                        return;
                                    }
                                    var tM = treeView_Main.SelectedNode as Class_Modul;
                                    if (tM != null)
                                    {
                                        DoLogmessdatenEinlesen(tM.logger, true);
                                    }
                                }
                            }

                            // With exactly one unacknowledged alarm, a press acknowledges it.
                            if (notReceiptedAlarms == 1)
                            {
                                QuittiereMeldungen();
                            }
                        }
                        break;
                    case Class_TTP.PTYPE.eAUX2:
                        // Signalisierung nicht quittierter Alarme
                        if (alarmweiterleitungToolStripMenuItem.Checked)
                        {
                            if (notReceiptedAlarms == 1)
                            {
                                QuittiereMeldungen();
                            }
                            else
                            {
                                // While alarms are unacknowledged, the broadcast beeps. The LED
                                // then flashes green when there are none and red when there are
                                // some.
                                if (notReceiptedAlarms > 0)
                                {
                                    Global.TTP.BroadcastSetBeep(15, 1);
                                }
                                Global.TTP.BroadcastSetLED(notReceiptedAlarms == 0
                                    ? Class_TTP.LEDSTATE.tLEDgreenFlashsingle
                                    : Class_TTP.LEDSTATE.tLEDredFlashsingle);
                            }
                        }
                        break;
                    case Class_TTP.PTYPE.eCONT:
                        Global.Debug("eCont", Global.DebugRegion.None);
                        ContData(Message);
                        break;
                    case Class_TTP.PTYPE.eINF:
                        EInfData(Message);
                        break;
                    case Class_TTP.PTYPE.eAUX1:
                        // do nothing
                        break;
                    default:
                        // Other packet types above 31 are treated as module data.
                        if (Message.Message[0] > 31)
                        {
                            ModulData(Message);
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                Global.Debug(e, Global.DebugRegion.None);
            }
        }

        /// <summary>
        /// Picks the timeout interval for the channel of the current readout: one value for the
        /// transceiver, another for all other channels.
        /// </summary>
        private void SetReadoutTimeout()
        {
            timer_readout_timeout.Interval = (logData.Kanal == Class_TTP.KANAL.TRANSCEIVER
                ? READOUT_TRANSCEIVER_TIMEOUT
                : READOUT_INDUKTIVSCHNITTSTELLE_TIMEOUT);
        }

        /// <summary>
        /// Finishes a readout and releases logData.Modul. It runs under the same lock that
        /// TTLBlockingReadZusatzText holds while it reads.
        /// </summary>
        private void AnalyseLogData(byte signalstärke)
        {
            lock (logDataReadCriticalSection)
            {
                ReadoutTimerRun = false;

                // Blocks 0 to 2043 that never arrived are filled with 0xFFFF, so the analysis does
                // not use stale data there. The four end blocks are left as they are.
                for (var i = 0; i < 2044; i++)
                {
                    if (!logData[i])
                    {
                        for (var j = i * 32; j < (i + 1) * 32; j++)
                        {
                            logData.Buffer[j] = 0xFFFF;
                        }
                    }
                }

                // A debug readout writes a CSV dump instead of the normal analysis. The flag is
                // cleared so the next readout is a normal one.
                if (logData.Debugauslesung)
                {
                    DebugAnalyseLogData(logData, signalstärke);
                    logData.Debugauslesung = false;
                }
                else
                {
                    logData.Modul.AnalyseLogData(logData, signalstärke);
                }

                // TTPSignalState(true) is called when the module has no logger, or when the
                // logger's ReadOutDone(true) returns false.
                if (logData.Modul.logger == null)
                {
                    Global.TTPSignalState(true);
                }
                else if (!logData.Modul.logger.ReadOutDone(true))
                {
                    Global.TTPSignalState(true);
                }

                // The action list entry is removed by the same text that
                // Timer_readout_timeout_Elapsed uses when it gives up.
                Global.actionList.Remove(language.Form_LogIt_ReadModulLog + " " + logData.Modul.FullSlashName);
                Global.SetProgressBar(0);
                logData.Modul = null;
            }
        }

        /// <summary>
        /// Writes the whole log memory and its analysis to a CSV file in DB.Path, on the UI thread.
        /// </summary>
        private void DebugAnalyseLogData(Class_Logger.ReadLogData ReadLogData, byte signalstärke)
        {
            if (tabControl_Main.InvokeRequired)
            {
                // The caller clears logData.Modul right after this returns, so a clone is handed
                // to the UI thread instead of logData itself.
                var cl = (Class_Logger.ReadLogData) ReadLogData.Clone();
                tabControl_Main.BeginInvoke(new debugAnalyseLogData_delegate(DebugAnalyseLogData), cl, signalstärke);
                return;
            }

            var seriennummer = Class_Modul.SeriennummerToString(ReadLogData.Modul.Seriennummer, false);

            ReadoutTimerRun = false;
            Global.WaitCursor = false;

            // The file name holds the serial number and the current time to the minute, so a
            // second dump in the same minute overwrites the first.
            var sw = new StreamWriter(DB.Path + "\\Debugauslesung_Modul_" + Class_Modul.SeriennummerToString(ReadLogData.Modul.Seriennummer, false) + "_Datum_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + ".csv", false, System.Text.Encoding.Default);
            sw.WriteLine(language.Form_LogIt_Seriennummer + ";" + Class_Modul.SeriennummerToString(ReadLogData.Modul.Seriennummer, false));
            sw.WriteLine(language.Form_LogIt_Auslesedatum + ";" + DateTime.Now.ToString());
            sw.WriteLine();

            sw.WriteLine(language.Form_LogIt_Logspeicherdump + ":");
            // One row per block for 0 to 2043, each with 32 four-digit uppercase hex words. For
            // example, 0x1a is written as 001A and an unread word as FFFF.
            for (var i = 0; i < 2044; i++)
            {
                var s = "Block " + i.ToString();
                for (var j = 0; j < 32; j++)
                {
                    s += ";" + String.Format("{0:x4}", ReadLogData.Buffer[i * 32 + j]).ToUpper();
                }
                sw.WriteLine(s);
            }
            sw.WriteLine();

            sw.WriteLine(language.Form_LogIt_Logspeicheranalyse + ":");
            sw.WriteLine(language.Form_LogIt_Speicherzeiger + ";" + ReadLogData.Speicherzeiger);
            // Appends the module's own text analysis of the same data.
            sw.WriteLine(ReadLogData.Modul.AnalyseLogData(ReadLogData));

             progressBar_main.Value = 0;

             sw.Close();
        }

        /// <summary>
        /// Texts indexed by error number. Entries 5 and 6 are empty strings.
        /// </summary>
        private readonly string[] MODULFEHLERTEXT = {
              language.Form_LogIt_MODULFEHLERTEXT_0, language.Form_LogIt_MODULFEHLERTEXT_1, language.Form_LogIt_MODULFEHLERTEXT_2,
              language.Form_LogIt_MODULFEHLERTEXT_3, language.Form_LogIt_MODULFEHLERTEXT_4, "", "",
              language.Form_LogIt_MODULFEHLERTEXT_7
            };

        /// <summary>
        /// Handles a 22-byte info message from a repeater while online mode is on. It updates the
        /// repeater form and, when the repeater is in the tree, its timestamp and overview row.
        /// </summary>
        private void EInfData(MessageReceived_EventArgs Message)
        {
            if (!onlineToolStripMenuItem.Checked) return;

            if (Message.Message.Length != 22) return;

            if (treeView_Main.InvokeRequired)
            {
                try
                {
                    // Re-runs the call on the UI thread. A failing BeginInvoke is logged and the
                    // message is dropped.
                    treeView_Main.BeginInvoke(new eInfData_delegate(EInfData), Message);
                }
                catch (Exception e)
                {
                    Global.Debug(e, Global.DebugRegion.None);
                }
                return;
            }

            var data = Message.Message;
            var sn = Global.UInt32(data, 1);
            var modultyp = Class_Modul.GetModulTyp(sn);
            if (modultyp != Class_Modul.MODULTYP.REPEATER) return;
            // The repeater number comes from byte 7 unless the module in the tree has its own
            // number; -1 means it has none.
            var repeaterNr = data[7];
            var RepList = Class_Repeatermodul.GetModul(treeView_Main, sn);

            if (RepList != null)
            {
                if (RepList.RepeaterNummer != -1)
                {
                    repeaterNr = (byte) RepList.RepeaterNummer;
                }
            }
            // Byte 7 is passed as received. Bytes 6 and 5 are joined with a dot, so 2 and 5 give
            // "2.5".
            Global.form_repeater.RepeaterInfo(sn, data[7], data[6] + "." + data[5], repeaterNr);

            if (RepList == null) return;
            RepList.Zeitstempel = Message.TimeStamp;

            UpdateÜbersicht(RepList, true);
        }

        /// <summary>
        /// Handles continuation messages for the module that ModulData last stored in
        /// Class_Modul.Last_eData_Modul. Class_Modul.contCount counts the continuation messages,
        /// and its value picks the step.
        /// </summary>
        private void ContData(MessageReceived_EventArgs Message)
        {
            if (treeView_Main.InvokeRequired)
            {
                try
                {
                    treeView_Main.BeginInvoke(new contData_delegate(ContData), Message);
                }
                catch (Exception e)
                {
                    Global.Debug(e, Global.DebugRegion.None);
                }
                return;
            }

            if (Class_Modul.Last_eData_Modul == null) return;

            if (Class_Modul.Last_eData_Modul.Modultyp == Class_Modul.MODULTYP.TCHECKMODUL)
            {
                // The first continuation for a T-check module carries a timestamp, made from the
                // words at bytes 1 and 3, and a value at byte 5. The second calls ECont with no
                // arguments.
                if (Class_Modul.contCount == 0)
                {
                    DateTime time;
                    if (Global.DWort2Zeitstempel(Global.Uint16(Message.Message, 1), Global.Uint16(Message.Message, 3),
                        out time))
                    {
                        ((Class_TCheckModul) Class_Modul.Last_eData_Modul).ECont(time,
                            Global.Uint16(Message.Message, 5));
                    }
                }
                else if (Class_Modul.contCount == 1)
                {
                    ((Class_TCheckModul) Class_Modul.Last_eData_Modul).ECont();
                }
            }
            // The count goes up for every message that reaches here, whatever the module type.
            Class_Modul.contCount++;
        }

        /// <summary>
        /// Decodes a data message and adds its readings to the matching module while online mode is
        /// on. It also stores the module as the target for ContData's continuation messages.
        /// </summary>
        private void ModulData(MessageReceived_EventArgs Message)
        {
            var data = Message.Message;
            if (!onlineToolStripMenuItem.Checked) return;
            if (data.Length < 9) return;

            if (treeView_Main.InvokeRequired)
            {
                try
                {
                    treeView_Main.BeginInvoke(new modulData_delegate(ModulData), Message);
                }
                catch (Exception e)
                {
                    Global.Debug(e, Global.DebugRegion.None);
                }
                return;
            }

            // Bytes 1 to 4 are the serial number. The 16-bit value at byte 5 is read both signed
            // (temp) and unsigned (rem). Byte 7 × 0.02 gives vcc, so 150 gives 3.0, and byte 8 is
            // signal.
            var sn = Global.UInt32(data, 1);
            var temp = Global.ToInt16(data, 5);
            var rem = Global.Uint16(data, 5);
            var vcc = data[7]*0.02f;
            var signal = data[8];

            var unknownProject = Class_Projekt.UNKNOWN_PROJECT != null && Class_Projekt.UNKNOWN_PROJECT.Active;
            // While the unknown project is active, GetOrBuildModule is called with true for serial
            // numbers that are not yet known.
            var modul = Class_Modul.GetOrBuildModule(this, sn, unknownProject);

            // Last_eData_Modul is stored before the null check, so a null module also ends
            // ContData's handling of the continuations that follow.
            Class_Modul.Last_eData_Modul = modul;

            if (modul == null) return;

            switch (modul.Modultyp)
            {
                case Class_Modul.MODULTYP.TEMPERATURMODUL:
                case Class_Modul.MODULTYP.TEMPERATURLOGMODUL:
                    modul.AddMesswert(temp, Message.TimeStamp, Class_TTP.TTX_DATA.eDT_TMP1, alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal, "");
                    break;
                case Class_Modul.MODULTYP.ANALOGMODUL:
                    modul.AddMesswert(temp, Message.TimeStamp, Class_TTP.TTX_DATA.eDT_ANL1, alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal, "");
                    break;
                case Class_Modul.MODULTYP.STATUSMODUL:
                    // Bit 0 is the first digital input, and the remaining bits are shifted down
                    // for the second. temp 2 gives 0 and 1.
                    modul.AddMesswert(temp & 1, Message.TimeStamp, Class_TTP.TTX_DATA.eDT_DIG1, alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal, "");
                    modul.AddMesswert(temp >> 1, Message.TimeStamp, Class_TTP.TTX_DATA.eDT_DIG2, alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal, "");
                    break;
                case Class_Modul.MODULTYP.ZÄHLERMODUL:
                    // The low bit of byte 8 picks between eDT_CNT1 and the type after it.
                    modul.AddMesswert(rem, Message.TimeStamp, Class_TTP.TTX_DATA.eDT_CNT1 + data[8] % 2, alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal, "");
                    break;
                case Class_Modul.MODULTYP.SENSORAKTORMODUL:
                    // When byte 7 has a zero low nibble, the value word is split. Its low byte ×
                    // 0.02 is the voltage, and bits 8, 9 and 10 are three inputs. rem 0x05A0 gives
                    // 3.2, then 1, 0 and 1.
                    if ((data[7] & 0xF) == 0)
                    {
                        vcc = (rem & 0xFF) * 0.02f;
                        modul.AddMesswert(rem >> 8 & 1, Message.TimeStamp, Class_TTP.TTX_DATA.eDT_DIG1, alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal, "");
                        modul.AddMesswert(rem >> 9 & 1, Message.TimeStamp, Class_TTP.TTX_DATA.eDT_DIG2, alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal, "");
                        modul.AddMesswert(rem >> 10 & 1, Message.TimeStamp, Class_TTP.TTX_DATA.eDT_DIO1, alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal, "");
                        // A 22-byte message with 5 in byte 11 carries three extra channels. The
                        // word at byte 12 holds a 4-bit type per channel, and channel ch's value
                        // is at byte 14 + 2 × ch. It is read signed for temperatures and unsigned
                        // for counters.
                        if (data.Length == 22 && data[11] == 5)
                        {
                            for (var ch = 0; ch < 3; ch++)
                            {
                                var ttx = (Class_TTP.TTX_DATA) ((Global.Uint16(data, 12) >> (4 * ch)) & 0xF);
                                if (ttx == Class_TTP.TTX_DATA.eDT_TMP1 || ttx == Class_TTP.TTX_DATA.eDT_TMP2)
                                    modul.AddMesswert(Global.ToInt16(data, 14 + ch * 2),
                                        Message.TimeStamp, ttx, alarmToolStripMenuItem.Checked, Message.Signal, vcc,
                                        signal, "");
                                if (ttx == Class_TTP.TTX_DATA.eDT_CNT1 || ttx == Class_TTP.TTX_DATA.eDT_CNT2)
                                    modul.AddMesswert(Global.Uint16(data, 14 + ch * 2),
                                        Message.TimeStamp, ttx, alarmToolStripMenuItem.Checked, Message.Signal, vcc,
                                        signal, "");
                            }
                            break;
                        }
                    }
                    else
                    {
                        // Otherwise the signed value goes to eDT_SAK1 or the type after it, chosen
                        // by the low bit of byte 8.
                        modul.AddMesswert(temp, Message.TimeStamp, Class_TTP.TTX_DATA.eDT_SAK1 + (data[8] % 2), alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal, "");
                        break;
                    }
                    break;
                case Class_Modul.MODULTYP.MIXEDSIGNALMODUL:
                    var msm = (Class_Mixedsignalmodul) modul;
                    // 255 is the vcc passed along when byte 7's low nibble is not zero. That case
                    // does not decode a voltage.
                    vcc = 255;
                    if ((data[7] & 0x0F) == 0)
                    {
                        var cas = false;
                        vcc = (rem & 0xFF) * 0.02f;
                        if (msm.IsWanted(Class_TTP.TTX_DATA.eDT_DIG1))
                        {
                            msm.AddMesswert((rem >> 8) & 1, Message.TimeStamp, Class_TTP.TTX_DATA.eDT_DIG1,
                                alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal, "");
                            cas = true;
                        }
                        if (msm.IsWanted(Class_TTP.TTX_DATA.eDT_DIG2))
                        {
                            msm.AddMesswert((rem >> 9) & 1, Message.TimeStamp, Class_TTP.TTX_DATA.eDT_DIG2,
                                alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal, "");
                            cas = true;
                        }
                        // If neither digital input is wanted, the decoded voltage goes to the
                        // battery capacity instead.
                        if (!cas)
                        {
                            msm.SetBatteriekapazität(vcc);
                        }
                    }
                    else
                    {
                        // A non-zero low nibble of byte 7 is itself the reading type, and the
                        // value is stored only if the module wants that type.
                        if (msm.IsWanted((Class_TTP.TTX_DATA) (data[7] & 0x0F)))
                            msm.AddMesswert(rem, Message.TimeStamp, (Class_TTP.TTX_DATA) (data[7] & 0x0F),
                                alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal, "");
                    }

                    // additional data contained?
                    if (data.Length == 22 && (data[7] & 0x0F) == 0 && data[11] == 5)
                    {
                        for (var ch = 0; ch < 3; ch++)
                        {
                            var ttx = (Class_TTP.TTX_DATA) ((Global.Uint16(data, 12) >> (4 * ch)) & 0xF);
                            if (msm.IsWanted(ttx))
                            {
                                if (ttx == Class_TTP.TTX_DATA.eDT_TMP1 || ttx == Class_TTP.TTX_DATA.eDT_TMP2)
                                    msm.AddMesswert(Global.ToInt16(data, 14 + ch * 2),
                                        Message.TimeStamp, ttx, alarmToolStripMenuItem.Checked, Message.Signal, vcc,
                                        signal, "");
                                if (ttx == Class_TTP.TTX_DATA.eDT_CNT1 || ttx == Class_TTP.TTX_DATA.eDT_CNT2)
                                    msm.AddMesswert(Global.Uint16(data, 14 + ch * 2),
                                        Message.TimeStamp, ttx, alarmToolStripMenuItem.Checked, Message.Signal, vcc,
                                        signal, "");
                            }
                        }
                    }
                    break;
                case Class_Modul.MODULTYP.TCHECKMODUL:
                    ((Class_TCheckModul) modul).EData((Class_TTP.TTX_DATA) (100 + temp), alarmToolStripMenuItem.Checked, Message.Signal, vcc, signal);
                    // A 33-byte message already holds the continuation part, with timestamp words
                    // at bytes 12 and 14 and the value at byte 16. Both ECont steps that ContData
                    // spreads over two messages run here at once.
                    if (data.Length == 33)
                    {
                        DateTime time;
                        if (!Global.DWort2Zeitstempel(Global.Uint16(data, 12), Global.Uint16(data, 14), out time))
                        {
                            Global.Debug("Parse timestamp from " + modul.FullPath + " failed",
                                Global.DebugRegion.None);
                            return;
                        }
                        ((Class_TCheckModul) modul).ECont(time, Global.ToInt16(data, 16));
                        ((Class_TCheckModul) modul).ECont();
                    }
                    break;
            }
        }

        /// <summary>
        /// Readout timeout timer. Its Elapsed handler re-requests missing blocks and gives up after
        /// repeated timeouts.
        /// </summary>
        internal System.Timers.Timer timer_readout_timeout = new System.Timers.Timer(2000);

        public bool ReadoutTimerRun
        {
            get { return timer_readout_timeout.Enabled; }
            set
            {
                // Enabled is written only when the value changes.
                if (timer_readout_timeout.Enabled != value)
                {
                    timer_readout_timeout.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Runs when no block has arrived within the interval. It gives up on the fourth
        /// consecutive timeout; otherwise it asks for the missing blocks again.
        /// </summary>
        private void Timer_readout_timeout_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            #region UpdateReadState
            if (logData.Modul == null)
            {
                return;
            }

            // ParseProtokol resets this counter on every stored block, so only timeouts with no
            // block in between count.
            logData.ReadoutFailCounter++;
            if (logData.ReadoutFailCounter > 3)
            {
                ReadoutTimerRun = false;
                Global.SetProgressBar(0);

                // The removal may throw, and that is ignored so that the cleanup below still runs.
                try
                {
                    Global.actionList.Remove(language.Form_LogIt_ReadModulLog + " " + logData.Modul.FullSlashName);
                }
                catch
                {
                }

                logData.Modul = null;

                // The error box appears only for readouts that ask for it.
                if (logData.ShowMessageBox)
                {
                    MessageBox.Show(language.Form_LogIt_Zeitüberlauf_bei_Auslesung_der_Logdaten, language.Form_LogIt_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }

            #endregion

            lock (logData)
            {
                if (logData.Modul == null)
                {
                    ReadoutTimerRun = false;
                    return;
                }
                Global.Debug("Logdata request again (Timeout)", Global.DebugRegion.None);

                var readOut = RequestAgain();
                // A busy LVR does not count as a failed attempt.
                if (readOut == Class_LVR.Condition.locked)
                {
                    logData.ReadoutFailCounter--;
                }

                if (readOut == Class_LVR.Condition.completed)
                {
                    Global.Debug("Logdata readout finished in readout timer", Global.DebugRegion.None);
                    // Signal 0 is passed because there is no received message here to take a
                    // signal from.
                    AnalyseLogData(0);
                }
            }
        }

        /// <summary>
        /// Requests the next batch of at most 25 missing blocks and sets RequestTrigger to the
        /// batch's last block. It returns completed when no more blocks are needed; with async set
        /// it sends on a new thread and returns asyncRequested.
        /// </summary>
        private Class_LVR.Condition RequestAgain(bool async = false)
        {
            var r = Class_LVR.Condition.failed;
            // These early returns leave the timer untouched. Every later path re-arms it in
            // finally, including completed; AnalyseLogData, which callers run on completed, stops
            // it again.
            if (logData.Modul == null || (logData.Modul.logger == null && !logData.Debugauslesung)) return r;

            var retval = Class_LVR.Condition.failed;
            ReadoutTimerRun = false;

            try
            {
                if (!logData.ModulHasMoreData())
                {
                    retval = Class_LVR.Condition.completed;
                    return retval;
                }

                var firstTimeStamp = logData.FirstTimeStamp();
                // By default the readout goes back to the logger's last readout date. When the
                // query interface setting is non-zero, the configured query date is used instead.
                var readOutDate = logData.Modul.logger == null ? DateTime.MinValue : logData.Modul.logger.ReadOutDate;
                if (logData.Modul.logger != null && (int) logData.Modul.logger.LogdatenabfrageConfig.Abfrageschnittstelle != 0)
                {
                    readOutDate = logData.Modul.logger.LogdatenabfrageConfig.Abfragedatum;
                }

                // Reading stops once the oldest timestamp read is before that date, except in a
                // debug readout.
                if (firstTimeStamp < readOutDate && !logData.Debugauslesung)
                {
                    Global.Debug("\tread out date reached", Global.DebugRegion.None);
                    retval = Class_LVR.Condition.completed;
                    return retval;
                }

                int firstblock = 0;
                byte count = 0;
                if (logData.Modul.logger != null && logData.Modul.logger.LogdatenabfrageConfig.AbfrageTyp == Logdatenabfragebereichstyp.Blöcke)
                {
                    // Block range: skips blocks already received from BlockBegin on, then counts
                    // up to 25 missing blocks in a row. With BlockBegin 10, blocks 10 to 12 read
                    // and a long gap, the request is 25 blocks at 13, and the trigger is 37.
                    firstblock = logData.Modul.logger.LogdatenabfrageConfig.BlockBegin;
                    while (logData[firstblock] && firstblock < logData.Modul.logger.LogdatenabfrageConfig.BlockEnd) firstblock++;
                    if (firstblock == logData.Modul.logger.LogdatenabfrageConfig.BlockEnd)
                    {
                        Global.Debug(
                            (firstblock - logData.Modul.logger.LogdatenabfrageConfig.BlockBegin + 1) + " blocks read",
                            Global.DebugRegion.None);
                        retval = Class_LVR.Condition.completed;
                        return retval;
                    }
                    while (count < 25 &&
                           (!logData[firstblock + count] &&
                            (firstblock + count <= logData.Modul.logger.LogdatenabfrageConfig.BlockEnd))) count++;
                    logData.RequestTrigger = firstblock + count - 1;
                }
                else // Datum
                {
                    firstblock = logData.FirstBlock();
                    if (firstblock == -1)
                    {
                        // With no first block reported, the request starts after the block that
                        // holds Speicherzeiger. Word 3200 is in block 100, so it starts at 101.
                        firstblock = logData.Speicherzeiger / 32 + 1;
                    }

                    // Date mode reads backwards through memory. The trigger is the block just
                    // below the start, and it wraps from 0 to 2047.
                    logData.RequestTrigger = firstblock - 1;
                    if (logData.RequestTrigger < 0)
                    {
                        logData.RequestTrigger = 2047;
                    }

                    int blockCount = logData.RequestTrigger;

                    // Walks down from the trigger while blocks are missing, up to 25 of them. With
                    // trigger 100 and blocks 76 to 99 missing, the request is 25 blocks at 76 and
                    // ends at 100. If block 99 is already read, it is a single block at 100.
                    do
                    {
                        firstblock = blockCount;
                        count++;
                        blockCount--;
                        if (blockCount < 0)
                        {
                            blockCount = 2047;
                        }
                    } while (!logData[blockCount] && count < 25);
                }
                Global.Debug((async ? "Asynchrone " : "") + "Anforderung: NVR (" + count + " Blöcke @ " + firstblock +
                             ")", Global.DebugRegion.None);
                if (async)
                {
                    // The asynchronous send gets its arguments in a Class_SendMessage, because a
                    // thread start takes a single object.
                    var t =
                        new Class_SendMessage((Class_Standort) logData.Modul.Parent, Class_TTP.PTYPE.ecNVR,
                            (ushort) firstblock, (byte)(count + 128), logData.Modul.Seriennummer, logData.Kanal);

                    var th = new Thread(SendMessage);
                    th.Start(t);
                    retval = Class_LVR.Condition.asyncRequested;
                }
                else
                {
                    retval = SendMessage((Class_Standort) logData.Modul.Parent, Class_TTP.PTYPE.ecNVR,
                        (ushort) firstblock, (byte)(count + 128), logData.Modul.Seriennummer, logData.Kanal);
                }

                if (retval == Class_LVR.Condition.locked)
                {
                    Global.Debug(" Neuanforderung: LVR still busy",
                        Global.DebugRegion.None);
                }

                // Outside a debug readout a logger is present here, because the first check
                // returned for a missing logger. So the config can be read for the progress bar.
                if (firstTimeStamp < (DateTime.UtcNow) && !logData.Debugauslesung)
                {
                    if (logData.Modul.logger.LogdatenabfrageConfig.AbfrageTyp == Logdatenabfragebereichstyp.Datum)
                    {
                        // Dates before 2000 count as no earlier readout. Each full 25-block batch
                        // then moves the bar by one step.
                        if (readOutDate < new DateTime(2000, 1, 1))
                        {
                            if (count == 25)
                                Global.SetProgressBar(progressBar_main.Value + 1);
                        }
                        else
                        {
                            // Progress is the share of the span from readOutDate to now that has
                            // already been read, scaled to 87.5. Read back to 4 of 10 days gives
                            // 35. The total is raised to the read span, so the value stays at most
                            // 87.5.
                            var totalLogTimespan =
                                (DateTime.UtcNow - readOutDate).TotalDays;
                            var readTimespan = (DateTime.UtcNow - firstTimeStamp).TotalDays;
                            if (totalLogTimespan < readTimespan)
                                totalLogTimespan = readTimespan;
                            Global.SetProgressBar(87.5 * readTimespan / totalLogTimespan);
                        }
                    }
                    else
                    {
                        // In block mode progress is the share of the configured range covered so
                        // far: first block 40 in range 0 to 100 gives 35.
                        Global.SetProgressBar(87.5*((double)firstblock - logData.Modul.logger.LogdatenabfrageConfig.BlockBegin) 
                            / ((double)logData.Modul.logger.LogdatenabfrageConfig.BlockEnd - logData.Modul.logger.LogdatenabfrageConfig.BlockBegin));
                    }
                }
            }
            catch (Exception e)
            {
                Global.Debug(e, Global.DebugRegion.None);
            }
            finally
            {
                SetReadoutTimeout();
                ReadoutTimerRun = true;
            }

            return retval;
        }

        private void Ttp_DebugPrint(object sender, DebugPrint_EventArgs e)
        {
            // TTP debug text is logged only while ttpDebug is set.
            if (ttpDebug)
            {
                Global.Debug(e.Debugtext, Global.DebugRegion.None);
            }
        }

        private ADODB.Recordset standorte= new ADODB.RecordsetClass();
        private ADODB.Recordset datensätze = new ADODB.RecordsetClass();
        private ADODB.Recordset addLogMessdaten = new ADODB.RecordsetClass();
        readonly List<byte> answerData = new List<byte>();
        readonly object lockEventsLocker = new object();
        float fontSize = 10;

        readonly ADODB.Connection CsvImportConnection = new ADODB.ConnectionClass();

        List<int> dataGridView_Übersicht_SortList = new List<int>();
        /// <summary>
        /// The message grid's sort list starts with the single entry 0.
        /// </summary>
        List<int> dataGridView_meldungen_SortList = new List<int>(
            new[]
            {
                0
            });

        List<Class_Modul> ModulVerschiebungsListe = new List<Class_Modul>();

        // variables for statistic
        string grafikSpeichernPath = "";

        readonly DateTimePicker dateTimePicker_modulKalibDate = new DateTimePicker();

        readonly BindingList<Class_Tabelle_Row> Tabellenansicht = new BindingList<Class_Tabelle_Row>();

        readonly AutoResetEvent statisticWait = new AutoResetEvent(false);

        public Form_LogIt()
        {
            // If the static setup fails, the constructor returns before InitializeComponent, and
            // the form is left without its controls.
            if (!Global.StaticsInit()) return;
            Global.InitCulture();

            InitializeComponent();
        }

        private void Form_LogIt_Load(Object sender, EventArgs e)
        {
            // The rest of startup runs from timer_StartApplication after the form has loaded.
            timer_StartApplication.Start();
        }

        private void LinkLabel_debugreport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }
    }
}
