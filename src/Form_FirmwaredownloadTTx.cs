/*
 * Sends a .hex firmware file to a device over a serial port, one line at a time, and waits for an
 * ACK byte (0x06) after each line. The constructor fills the port list and sets the file filter
 * for the device type; changes to the file path or port selection re-run CheckDownloadPossible to
 * enable the Download button. Button_Download_Click clears the log and runs TtreDownload or
 * TtpDownload on the UI thread. Those loops call Application.DoEvents, so a Cancel click can set
 * cancelRequested, which is checked before each line. Debug writes colored text to the log and can
 * overwrite the last "(n kB)" segment in place.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_FirmwaredownloadTTx : Form
    {
        /// <summary>
        /// Chooses the file filter, whether the last path is kept in the registry, whether a port
        /// must be selected, and which download routine runs.
        /// </summary>
        public enum TTTyp
        {
            TTRE = 0,
            TTP,
        }
        private readonly TTTyp tttyp;

        /// <summary>
        /// RTF snapshot of the log, taken just before the most recent non-replacing Debug call; a
        /// replacing call restores it, so its text takes the place of the previous replacing text.
        /// </summary>
        private string oldDebug = "";

        /// <summary>
        /// Cancel clicks only count while this is true.
        /// </summary>
        private bool isUpdating;

        /// <summary>
        /// Set by Button_Cancel_Click while a download runs. The download loops read it.
        /// </summary>
        private bool cancelRequested;

        /// <summary>
        /// An empty comPort selects the first listed port; otherwise the given name is put into the
        /// combo box text.
        /// </summary>
        public Form_FirmwaredownloadTTx(TTTyp tttyp, string comPort = "")
        {
            try
            {
                Thread.CurrentThread.CurrentCulture = Application.CurrentCulture;
                InitializeComponent();
                
                this.tttyp = tttyp;

                // The port list is read once here and is not refreshed while the form is open.
                comboBox_COMPort.Items.AddRange(SerialPort.GetPortNames());

                if (tttyp == TTTyp.TTP)
                {
                    openFileDialog_Firmwaredatei.Filter = "TTP-Firmware|TTP_*.hex";
                    Text = "Firmwaredownload Configurator";
                }
                else
                {
                    openFileDialog_Firmwaredatei.Filter =
                        "TTR-Firmware|TTR_*.hex|Clear Flash|clearflash*.hex";

                    // An empty result means no path is stored. Setting the text here fires
                    // TextChanged before any port is selected, so the button state is computed
                    // again when the port is set below.
                    string firmwarePath = Global.RegistryGetOption(Global.RegKey.LAST_SELECTED_FIRMWARE_PATH);
                    if (firmwarePath != "")
                    {
                        openFileDialog_Firmwaredatei.InitialDirectory = Path.GetDirectoryName(firmwarePath);
                        textBox_Firmwaredatei.Text = firmwarePath;
                    }
                }

                // With no ports present, SelectedIndex = 0 throws; the catch below logs it and the
                // form opens with no selection.
                if (comPort == "") comboBox_COMPort.SelectedIndex = 0;
                else comboBox_COMPort.Text = comPort;
            }
            catch(Exception ex)
            {
                Global.Debug(ex);
            }
        }

        private void Button_openFile_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the current path unchanged.
            if (openFileDialog_Firmwaredatei.ShowDialog() == DialogResult.Cancel) return;

            // Assigning the text fires TextChanged, which recomputes the Download button state.
            textBox_Firmwaredatei.Text = openFileDialog_Firmwaredatei.FileName;

            try
            {
                if (tttyp != TTTyp.TTP)
                {
                    Global.RegistrySetOption(Global.RegKey.LAST_SELECTED_FIRMWARE_PATH, openFileDialog_Firmwaredatei.FileName);
                }
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
            }
        }

        private void TextBox_Firmwaredatei_TextChanged(object sender, EventArgs e)
        {
            button_Download.Enabled = CheckDownloadPossible();
        }

        private void ComboBox_COMPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            button_Download.Enabled = CheckDownloadPossible();
        }

        /// <summary>
        /// An empty or malformed path makes FileInfo throw, which returns false. The extension test
        /// is case-sensitive, so "x.HEX" fails; TTP does not require a selected port.
        /// </summary>
        private bool CheckDownloadPossible()
        {
            try
            {
                var fileHexFile = new FileInfo(textBox_Firmwaredatei.Text);
                return (fileHexFile.Exists && fileHexFile.Extension == ".hex" && (comboBox_COMPort.SelectedItem != null || tttyp == TTTyp.TTP));
            }
            catch { }

            return false;
        }

        private void Button_Download_Click(object sender, EventArgs e)
        {
            // Clearing the log also means the blank-line separator in the download routines is
            // skipped, and resetting the flag keeps an earlier Cancel from aborting this run.
            richTextBox_Debug.Text = "";
            cancelRequested = false;

            if (tttyp == TTTyp.TTRE) TtreDownload();
            if (tttyp == TTTyp.TTP) TtpDownload();
        }

        /// <summary>
        /// Trace: "Sending Firmware " saves S0 and appends; "(0 kB)" saves S1 (log with "Sending
        /// Firmware ") and appends; "(3 kB)" with replace restores S1 and appends, and each later
        /// replace restores the same S1.
        /// </summary>
        void Debug(string text, Color color, bool replace = false)
        {
            if(replace == true)
            {
                richTextBox_Debug.Rtf = oldDebug;
            }
            else
            {
                oldDebug = richTextBox_Debug.Rtf;
            }
            int start = richTextBox_Debug.TextLength;
            richTextBox_Debug.AppendText(text);
            // The appended range is selected only so it can be colored; the next Select collapses
            // the caret to the end so later text does not take this color.
            richTextBox_Debug.Select(start, text.Length);

            //Change the color of the selection
            richTextBox_Debug.SelectionColor = color;

            //Reset back to a normal color
            richTextBox_Debug.Select(start + text.Length, 0);
        }

        /// <summary>
        /// Resets the device with "res1", waits for its prompt, streams the file with a per-line
        /// ACK wait, then shows the device's closing output.
        /// </summary>
        private void TtreDownload()
        {
            StreamReader sr = null;
            SerialPort serialPort = null;
            try
            {
                isUpdating = true;

                string s;
                string comSerialBuffer = "";
                int i;
                long bytesReadFromFile = 0;

                FileInfo fileHexFile = new FileInfo(textBox_Firmwaredatei.Text);
                sr = new StreamReader(textBox_Firmwaredatei.Text);

                progressBar.Value = 0;
                if (richTextBox_Debug.TextLength > 0) Debug("\r\n\r\n", Color.Black);
                Debug("Opening " + (string)comboBox_COMPort.SelectedItem + "\r\n", Color.Black);
                serialPort = new SerialPort((string)comboBox_COMPort.SelectedItem,
                                                        38400);
                serialPort.Open();

                button_Download.Enabled = false;
                button_openFile.Enabled = false;
                textBox_Firmwaredatei.Enabled = false;
                comboBox_COMPort.Enabled = false;

                // Old input is discarded so only replies to the reset command are seen.
                serialPort.DiscardInBuffer();
                serialPort.Write("res1\r");
                Debug("res1\r\n", Color.Green);

                int tryCount = 0;
                // Waits up to 250 polls of 40 ms (about 10 s) for the first reply byte.
                while(tryCount < 250 && serialPort.BytesToRead == 0)
                {
                    tryCount++;
                    Thread.Sleep(40);
                }
                if (tryCount == 250) throw new Exception("Timeout");

                tryCount = 0;
                // Reads the banner until "Waiting for program..." appears or 400 polls pass with
                // no data; any arriving data resets the count. Ending on silence does not throw,
                // and sending starts anyway.
                while(tryCount < 400)
                {
                    tryCount++;
                    if (serialPort.BytesToRead > 0)
                    {
                        var str = serialPort.ReadExisting();
                        comSerialBuffer += str;
                        tryCount = 0;
                        Debug(str, Color.Blue);
                        
                        if (comSerialBuffer.Contains("Waiting for program...")) break;
                    }
                    else Thread.Sleep(25);
                }
                // Drops anything after the prompt so the ACK search starts empty.
                serialPort.DiscardInBuffer();
                

                Debug("Sending Firmware ", Color.Black);
                Debug("(0 kB)", Color.Green);
                while (!sr.EndOfStream)
                {
                    if (cancelRequested) throw new Exception("Abbruch");
                    s = sr.ReadLine();
                    // Blank lines and lines starting with ';' are not sent, but their length still
                    // counts toward progress.
                    if (s != "" && s[0] != ';')
                    {
                        serialPort.Write(s + "\r");
                        comSerialBuffer = "";

                        // Each read replaces the buffer instead of appending to it, so the ACK
                        // must be in the latest chunk; Sleep runs only when no data waits.
                        for (i = 0; i < 5000 && !comSerialBuffer.Contains((char)6); i++)//wait for ACK
                        {
                            Application.DoEvents();
                            if (serialPort.BytesToRead > 0)
                            {
                                comSerialBuffer = serialPort.ReadExisting();
                            }
                            else System.Threading.Thread.Sleep(1);
                        }
                        if (i == 5000) throw new Exception("Timeout");
                    }

                    // Adds 2 per line for an assumed CR LF ending. Example: 250 lines of 44
                    // characters give 11500 bytes; with a 100000-byte file the bar shows 11 % and
                    // the log "(11 kB)".
                    bytesReadFromFile += s.Length + 2;//2 enters

                    // Math.Min caps the value at 100 when the estimate runs past the real file
                    // length.
                    int percent = (int)Math.Min(100, 100 * bytesReadFromFile / fileHexFile.Length);
                    // The log is rewritten only when the percentage changes, so the full RTF
                    // restore in Debug runs at most about 101 times.
                    if (progressBar.Value != percent)
                    {
                        progressBar.Value = percent;
                        Debug("(" + Math.Round(bytesReadFromFile / 1024.0).ToString() + " kB)", Color.Green, true);
                    }
                    Application.DoEvents();
                }

                Debug("\r\n", Color.Green);
                // After a 500 ms pause, polls every 250 ms and stops after 10 empty polls in a row
                // (about 2.5 s of silence).
                Thread.Sleep(500);
                tryCount = 0;
                while(tryCount < 10)
                {
                    Thread.Sleep(250);
                    tryCount++;
                    if (serialPort.BytesToRead > 0)
                    {                        
                        comSerialBuffer = serialPort.ReadExisting();
                        // Splits on both CR LF and LF CR so each reply line is colored on its own;
                        // lines mentioning "corrupted" are red.
                        foreach (var line in comSerialBuffer.Split(new[] { "\n\r", "\r\n" }, StringSplitOptions.None))
                        {
                            if (line.Contains("corrupted")) Debug(line + "\r\n", Color.Red);
                            else Debug(line + "\r\n", Color.Blue);
                        }

                        tryCount = 0;
                    }
                }                
            }
            catch (Exception ex)
            {
                // A cancel also lands here, as an exception with the message "Abbruch".
                Debug("\r\nUpdate FAILED: " + ex.Message + "\r\n", Color.Red);
                MessageBox.Show(ex.Message, "Update FAILED", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {

                isUpdating = false;
            }
            // This cleanup runs after the try/catch, so controls are re-enabled even when opening
            // the port failed.
            if (sr != null) sr.Close();
            progressBar.Value = 0;
            button_Download.Enabled = true;
            button_openFile.Enabled = true;
            textBox_Firmwaredatei.Enabled = true;
            comboBox_COMPort.Enabled = true;
            try
            {
                if (serialPort != null)
                {
                    serialPort.Close();
                    Debug((string)comboBox_COMPort.SelectedItem + " Closed", Color.Black);
                }
            }
            catch { }
        }


        /// <summary>
        /// Has no reset handshake: the user puts the device into download mode and confirms in a
        /// message box, and Cancel there returns before the port opens.
        /// </summary>
        private void TtpDownload()
        {
            StreamReader sr = null;
            SerialPort serialPort = null;
            try
            {
                isUpdating = true;

                string s, comSerialBuffer;
                int i;
                long bytesReadFromFile = 0;

                FileInfo fileHexFile = new FileInfo(textBox_Firmwaredatei.Text);
                sr = new StreamReader(textBox_Firmwaredatei.Text);

                progressBar.Value = 0;
                if (richTextBox_Debug.TextLength > 0) Debug("\r\n\r\n", Color.Black);

                if (MessageBox.Show(this, language.TTP_Downloadmodus, language.Downloadmodus, MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
                    return;

                Debug("Opening " + (string)comboBox_COMPort.SelectedItem + "\r\n", Color.Black);
                serialPort = new SerialPort((string)comboBox_COMPort.SelectedItem,
                                                        38400);
                serialPort.Open();

                button_Download.Enabled = false;
                button_openFile.Enabled = false;
                textBox_Firmwaredatei.Enabled = false;
                comboBox_COMPort.Enabled = false;

                Thread.Sleep(500);

                // The bar steps to 8 and then 9 before sending; sending then fills 9 to 99.
                progressBar.Value = 8;
                Debug("Cleaning serial buffer\r\n", Color.Black);
                serialPort.DiscardInBuffer();
                Thread.Sleep(500);


                progressBar.Value = 9;
                Debug("Sending Firmware ", Color.Black);
                Debug("(0 kB)", Color.Green);
                while (!sr.EndOfStream)
                {
                    if (cancelRequested) throw new Exception("Abbruch");
                    s = sr.ReadLine();
                    if (s != "" && s[0] != ';')
                    {
                        serialPort.Write(s + "\r");
                        comSerialBuffer = "";

                        // Waits up to 2000 polls for the ACK, sleeping 1 ms each time whether or
                        // not data arrived.
                        for (i = 0; i < 2000 && !comSerialBuffer.Contains((char)6); i++)//wait for ACK
                        {
                            Application.DoEvents();
                            if (serialPort.BytesToRead > 0)
                            {
                                comSerialBuffer = serialPort.ReadExisting();
                            }
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(1);
                        }
                        if (i == 2000) throw new Exception("timeout");

                        bytesReadFromFile += s.Length + 2;//2 enters
                        // Only sent lines count here. Example: halfway through the file gives 9 +
                        // 45 = 54.
                        progressBar.Value = (int)Math.Min(100, 9 + 90 * bytesReadFromFile / fileHexFile.Length);

                        Debug("(" + Math.Round(bytesReadFromFile / 1024.0).ToString() + " kB)", Color.Green, true);
                        Application.DoEvents();
                    }
                }

                Debug("\r\n", Color.Green);

                // A single zero byte is written after the last line, before the port is closed.
                serialPort.Write(new byte[1] { 0 }, 0, 1);

                progressBar.Value = 100;
                {
                    serialPort.Close();
                    Debug((string)comboBox_COMPort.SelectedItem + " Closed\r\n", Color.Black);
                }

                // Blocks the UI thread for 8 s with no DoEvents before reporting completion.
                Thread.Sleep(8000);
                Debug("Update completed", Color.Black);
                // The finally block still runs after this return and resets the bar to 0.
                return;
            }
            catch (Exception ex)
            {
                Debug("\r\n" + ex.Message, Color.Red);
                MessageBox.Show(ex.Message, "Update FAILED", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                isUpdating = false;
                if (sr != null) sr.Close();
                progressBar.Value = 0;
                button_Download.Enabled = true;
                button_openFile.Enabled = true;
                textBox_Firmwaredatei.Enabled = true;
                comboBox_COMPort.Enabled = true;
                try
                {
                    if (serialPort != null) serialPort.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Only raises a flag. The loop reads it before the next line, so an ACK wait in progress
        /// finishes first; the click itself is handled only through the DoEvents calls.
        /// </summary>
        private void Button_Cancel_Click(object sender, EventArgs e)
        {
            if(isUpdating) cancelRequested = true;
        }
    }
}
