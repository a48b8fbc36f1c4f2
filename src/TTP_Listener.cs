/*
 * Keeps one shared Class_TTP connected to a USB serial port that hosts a TTP device, and keeps
 * TTPList, the ports found to host one, up to date. Candidate ports come from the usbser driver's
 * registry entries, filtered by ttp.IsPresent, and the constructor fills the list and attaches the
 * first port that succeeds. UsbDetector arrival, removal, query-remove and power events, plus the
 * TTP's own port-failure event, then refresh the list, recheck the current connection and attach
 * another port when it is lost. Attached and detached events go to the callbacks passed to the
 * constructor.
 */
using Seldarel.USB;
using OpenNETCF.IO.Ports;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Seldarel.AlnoNex
{
    public class TTP_Listener
    {
        public delegate void ttpListener_TTPEvent(object sender, TTP_EventArgs e);

        private readonly Class_TTP ttp;
        private readonly UsbDetector usbDetector;
        private event TTPEventHandler TTPAttached;
        private event TTPEventHandler TTPDetached;
        /// <summary>
        /// Shared by all handlers and handed out by GetTTPPortMap without copying.
        /// </summary>
        private readonly List<string> TTPList = new List<string>();

        public TTP_Listener(Class_TTP ttp, ttpListener_TTPEvent TTPDeviceAttachedEventMethod, ttpListener_TTPEvent TTPDeviceRemovedEventMethod)
        {
            this.ttp = ttp;
            if (TTPDeviceAttachedEventMethod != null)
                TTPAttached += new TTPEventHandler(TTPDeviceAttachedEventMethod);
            if (TTPDeviceRemovedEventMethod != null)
                TTPDetached += new TTPEventHandler(TTPDeviceRemovedEventMethod);
            usbDetector = new UsbDetector();
            usbDetector.DeviceArrived += UsbDetector_DeviceArrived;
            usbDetector.DeviceRemoved += UsbDetector_DeviceRemoved;
            usbDetector.QueryRemove += UsbDetector_QueryRemove;
            usbDetector.PowerMessage += UsbDetector_PowerMessage;
            // A port failure on the TTP is handled like a USB removal, and that handler never
            // reads the null arguments.
            ttp.PortAusgefallen += (sender, e) => UsbDetector_DeviceRemoved(sender, null);
            FillTTUMap();
            try
            {
                // Attaching is tried only when an attach callback was given, and it stops at the
                // first port that attaches, so at most one port is opened here.
                if (TTPAttached != null)
                    foreach (string port in TTPList)
                        if (Attache(port))
                            break;
            }
            catch (InvalidOperationException exception)
            {
                Global.Debug("TTP::TTP_Listener() : " + exception.Message, Global.DebugRegion.None);
            }
        }

        private void UsbDetector_QueryRemove(object sender, UsbDetectorEventArgs e)
        {
            ttp.SetLED(Class_TTP.LEDSTATE.RED, 15000);
        }

        private void UsbDetector_DeviceRemoved(object sender, UsbDetectorEventArgs e)
        {
            try
            {
                // Waits 250 ms before probing the connection.
                Thread.Sleep(250);
                // True means the connected TTP is gone: its port is dropped, and the rest are
                // tried in order over a copy, because ports that fail are removed during the loop.
                // Otherwise only other ports that no longer pass IsPresent are pruned.
                if (CheckDetache())
                {
                    TTPList.Remove(ttp.PortName);
                    foreach (string port in new List<string>(TTPList))
                    {
                        if (Attache(port))
                            break;
                        TTPList.Remove(port);
                    }
                }
                else
                    foreach (string port in new List<string>(TTPList))
                        if (port != ttp.PortName)
                            if (!ttp.IsPresent(port))
                                TTPList.Remove(port);
            }
            catch (Exception exception)
            {
                Global.Debug(exception, Global.DebugRegion.None);
            }
        }

        private void UsbDetector_DeviceArrived(object sender, UsbDetectorEventArgs e)
        {
            if (!Global.Master)
                return;
            try
            {
                // This snapshot, taken before FillTTUMap rebuilds the list, lets newly appeared
                // ports be told apart from known ones.
                var oldTTPList = new List<string>(TTPList);
                Global.Debug("oldTTPList: " + string.Join("; ", oldTTPList), Global.DebugRegion.None);
                Thread.Sleep(25);
                FillTTUMap();
                foreach (var ttpPort in new List<string>(TTPList)) // search for new TTPs
                    if (!oldTTPList.Contains(ttpPort))
                    {
                        // A new port that fails to attach is removed, and a detached event is
                        // raised with the current TTP's port name.
                        if (Attache(ttpPort))
                            break;
                        TTPList.Remove(ttpPort);
                        TTPDetached?.Invoke(this, new TTP_EventArgs(ttp.PortName));
                    }
            }
            catch (Exception exception)
            {
                Global.Debug(exception, Global.DebugRegion.None);
            }
        }

        /// <summary>
        /// Returns true when the connected TTP is gone, raising the detached event in that case.
        /// The checks run in order: port already closed, then port name missing from the current
        /// serial port names (compared ignoring case), then a firmware-version read. A successful
        /// read puts the port back into TTPList.
        /// </summary>
        private bool CheckDetache()
        {
            if (!ttp.IsPortOpen)
            {
                TTPDetached?.Invoke(this, new TTP_EventArgs(ttp.PortName));
                Global.Debug(ttp.PortName + " is closed --> TTP detached.", Global.DebugRegion.None);
                return true;
            }

            if (!OpenNETCF.IO.Ports.SerialPort.GetPortNames().Any(x => string.Compare(x, ttp.PortName, true) == 0))
            {
                ttp.PortClose();
                TTPDetached?.Invoke(this, new TTP_EventArgs(ttp.PortName));
                Global.Debug(ttp.PortName + " no longer present --> TTP detached.", Global.DebugRegion.None);
                return true;
            }

            if (ttp.ReadFirmwareVersionTTP(out string dummy)) // TTP might be there and functional
            {
                ReAdd(ttp.PortName);
                Global.Debug(ttp.PortName + " not detached.", Global.DebugRegion.None);
            }
            else
            {
                ttp.PortClose();
                TTPDetached?.Invoke(this, new TTP_EventArgs(ttp.PortName));
                Global.Debug(ttp.PortName + " detached.", Global.DebugRegion.None);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the port and sets the RF channel from Global.Funkkanal, retrying each step as long
        /// as the user picks Retry in a modal dialog that blocks the calling thread. Cancel before
        /// opening returns false with nothing open, and Cancel after opening closes the port first.
        /// On success the LED turns green, the attached event is raised with this port, and the
        /// channel is read back.
        /// </summary>
        private bool Attache(string ttpPort)
        {
            Global.Debug("Configurator @ " + ttpPort + " attached", Global.DebugRegion.None);
            Thread.Sleep(25);
            while (!ttp.PortOpen(ttpPort))
                if (MessageBox.Show(language.Form_LogIt_TTP_Kommunikationsfehler,
                        language.Form_LogIt_TTP_detektiert + " (" + ttpPort + ")", MessageBoxButtons.RetryCancel,
                        MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    return false;
            while (!ttp.SetChannelRF(Global.Funkkanal))
                if (MessageBox.Show(language.Form_LogIt_TTP_SetChannelRF_Fehlgeschlagen,
                        language.Form_LogIt_TTP_detektiert, MessageBoxButtons.RetryCancel,
                        MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                {
                    ttp.PortClose();
                    return false;
                }

            ttp.SetLED(Class_TTP.LEDSTATE.GREEN, 15000);
            TTPAttached?.Invoke(this, new TTP_EventArgs(ttpPort));
            ttp.GetChannelRF();
            return true;
        }

        /// <summary>
        /// Remembers whether the port was open at suspend, so that resume reopens only a port that
        /// suspend closed.
        /// </summary>
        private bool WasOpenBeforeSuspend;

        private void UsbDetector_PowerMessage(object sender1, UsbDetectorEventArgs e)
        {
            // An LParam of 1 counts as suspend, and any other power message counts as resume.
            if (e.LParam == 1) // suspend
            {
                WasOpenBeforeSuspend = ttp.IsPortOpen;
                if (WasOpenBeforeSuspend)
                {
                    ttp.PortClose();
                    Global.Debug("System suspending --> port closed", Global.DebugRegion.None);
                }
            }
            else if (WasOpenBeforeSuspend)
            {
                Global.Debug("System resumed --> port " + ttp.PortName + " opened", Global.DebugRegion.None);
                ttp.PortOpen(ttp.PortName);
            }
        }

        /// <summary>
        /// Returns the live list itself, so callers see later changes, and any change they make
        /// affects the listener.
        /// </summary>
        public List<string> GetTTPPortMap => TTPList;

        private void FillTTUMap()
        {
            // Rebuilt from scratch on each call, and the Contains check keeps a port listed once
            // even if GetPortNames returns it twice.
            TTPList.Clear();
            foreach (string port in GetPortNames())
                if (ttp.IsPresent(port))
                    if (!TTPList.Contains(port))
                        TTPList.Add(port);

            Global.Debug("TTPList: " + string.Join("; ", TTPList), Global.DebugRegion.None);
        }

        public void ReAdd(string portName)
        {
            if (!TTPList.Contains(portName))
                TTPList.Add(portName);
        }
        /// <summary>
        /// Returns the serial ports that exist now and also belong to a device enumerated by
        /// usbser. The key holds a Count value and values named 0 to Count-1, each a device
        /// instance path whose Device Parameters key gives its PortName. For example, with ports
        /// COM1 and COM5, and Count 1 pointing at a device whose PortName is COM5, the result is
        /// [COM5].
        /// </summary>
        private static string[] GetPortNames()
        {
            List<string> ttpCandidates = new List<string>();
            List<string> ports = new List<string>(System.IO.Ports.SerialPort.GetPortNames());
            if (ports.Count == 0)
                return new string[0];

            try
            {
                var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\services\usbser\Enum");
                if (key == null)
                    return new string[0];
               
                // A missing Count value makes this cast throw, as does a missing device key below,
                // and any such exception is logged and yields an empty array.
                int count = (int)key.GetValue("Count");
                if (count == 0)
                    return new string[0];
               
                for (int i = 0; i < count; i++)
                {
                    string deviceKeyName = (string)key.GetValue(i.ToString());
                    string newSubKey = @"SYSTEM\CurrentControlSet\Enum\" + deviceKeyName + @"\Device Parameters";
                    string port = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(newSubKey).GetValue("PortName").ToString();
                    if (ports.Contains(port))
                        ttpCandidates.Add(port);

                }
                Global.Debug("GetPortNames: " + string.Join("; ", ttpCandidates), Global.DebugRegion.None);
                return ttpCandidates.ToArray();
            }
            catch (Exception exception)
            {
                Global.Debug(exception, Global.DebugRegion.None);
                return new string[0];
            }
        }

    }
}
