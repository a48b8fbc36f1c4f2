using System;
using System.IO.Ports;
using System.Reflection;
using System.Net.Sockets;
using System.Threading;
using System.Text;

namespace Seldarel.AlnoNex
{
    /// <summary>
    /// Serial port may also be proxied finally over ethernet.
    /// Therefore all communication code was re-made.
    /// This class acts as communicator (kind of wrapper to hide 
    /// whether ethernet or serial port is used)
    /// </summary>
    public class Communicator
    {

        /// <summary>
        /// TCP Client is null if there was a connect attempt since TTR.active=true,
        /// but there was no successful connect or the connection may be re-established.
        /// This is tracked through the IsOpen property which checks if tcpClient is not null 
        /// and tcpClient.Client is not null and tcpClient.Connected. 
        /// When tcpConnect fails, the reason was that there is no connection however
        /// the client object is created.
        /// </summary>
        TcpClient TcpClient;
        /// <summary>
        /// Reset to 0 on every successful connect and incremented on every failed attempt.
        /// </summary>
        uint mConnectFailCnt = 0;
        TTR mTTR;
        string mUrl = "";
        /// <summary>
        /// Signalled by ConnectCallback whether the connect succeeded or failed. It is never reset
        /// here.
        /// </summary>
        public ManualResetEvent connectDone = new ManualResetEvent(false);
        /// <summary>
        /// Time of the last failed TCP attempt, used for the 30 s throttle in Connect. MinValue
        /// means no throttle.
        /// </summary>
        private DateTime lastTcpConnectTry = DateTime.MinValue;

        SerialPort serialPort = new SerialPort();

        public Communicator(TTR ttr)
        {
            mTTR = ttr;
        }

        public string Url
        {
            get { return mUrl; }
            set { mUrl = value; }
        }

        public uint ConnectFailCnt
        {
            get { return mConnectFailCnt; }
        }

        public int BaudRate
        {
            get { return serialPort.BaudRate; }
            set { serialPort.BaudRate = value; }
        }

        /// <summary>
        /// for sensors: to append at event handler: comTTR.comPort.DataReceived += System.IO.Ports.SerialDataReceivedEventHandler(serialPort_DataReceived)
        /// </summary>
        public SerialDataReceivedEventHandler DataReceived { set { serialPort.DataReceived += value; dataReceived += value; } }

        SerialDataReceivedEventHandler dataReceived;
        Thread dataReceivedThread;

        /// <summary>
        /// Mono never raises SerialPort.DataReceived: while the port is open, this thread raises it
        /// when bytes are waiting.
        /// </summary>
        void RaiseDataReceived()
        {
            var args = (SerialDataReceivedEventArgs)Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);
            while (serialPort.IsOpen && dataReceivedThread == Thread.CurrentThread)
            {
                try
                {
                    if (serialPort.BytesToRead > 0) dataReceived(serialPort, args);
                }
                catch (Exception ex) when (ex is InvalidOperationException || ex is System.IO.IOException) { }
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// the comPort is open. Quivilant to !disconnected.
        /// Connect attempts fails when NIC is disabled or no RS232 converter running. 
        /// However the class-instance of the connection-type remains 
        /// but is not open, this will stop any data excanges attempts by
        /// skipping the code.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                // An inactive TTR always counts as closed, whatever the transport state is.
                if (!mTTR.Active)
                    return false;
                if (IsRS485Url())
                    return serialPort.IsOpen;
                else
                    return TcpConnected;
            }
        }

        public bool TcpConnected
        {
            get
            {
                // Connected only reflects the state of the last socket operation, so a silently
                // dropped link can still read true here.
                if (TcpClient == null || TcpClient.Client == null)
                    return false;
                try
                {
                    return TcpClient.Connected;
                }
                catch
                {
                    //ignore
                }
                return false;
            }
        }

        /// <summary>
        /// Gets / sets the millisecond timeout of the underlying connection class. 
        /// </summary>
        public int ReadTimeout
        {
            get { return serialPort.ReadTimeout; }
            set { serialPort.ReadTimeout = value; }
        }

        /// <summary>
        /// clear the current receive-buffer, usually before initiating a polling transaction,
        /// to achieve a deterministic dialog state
        /// </summary>
        public void DiscardInBuffer()
        {
            if (IsRS485Url())
                serialPort.DiscardInBuffer();
            // Drains the TCP stream in 1024-byte chunks until nothing more is waiting, so stale
            // replies do not mix into the next poll.
            if (TcpClient != null && TcpClient.Connected)
            {
                Byte[] buffer = new Byte[1024];
                NetworkStream ns = TcpClient.GetStream();
                while (ns.DataAvailable) ns.Read(buffer, 0, 1024);
            }
        }


        /// <summary>
        /// !!!INTERNAL switch
        /// 
        /// Gets whether there is data in the receive buffer.
        /// </summary>
        public bool DataAvailable
        {
            get
            {
                if (IsRS485Url())
                    return serialPort.BytesToRead > 0;
                else
                    return (TcpClient != null && TcpClient.Connected && TcpClient.GetStream().DataAvailable);
            }
        }

        /// <summary>
        /// !!!INTERNAL switch
        /// 
        /// Write a specified number of bytes to the serial port using data from a buffer.
        /// </summary>
        /// <param name="buffer">The byte array that contains the data to write to the port.</param>
        /// <param name="offset">The zero-based byte offset in the buffer parameter at which to begin copying bytes to the port.</param>
        /// <param name="count">The number of bytes to write.</param>
        public void Write(byte[] buffer, int offset, int count)
        {
            if (IsRS485Url())
                serialPort.Write(buffer, offset, count);
            else
            {
                if (TcpClient != null && TcpClient.Connected)
                    TcpClient.GetStream().Write(buffer, offset, count);
            }
        }

        public void Write(string msg)
        {
            if (IsRS485Url())
                serialPort.Write(msg);
            else
            {
                // Modbus over TCP sends the string as UTF-16 bytes. Other modes go through the
                // telnet object, which is skipped when it is null.
                if (mTTR.comMode == TTR.ComMode.Modbus)
                {
                    if (TcpClient != null && TcpClient.Connected)
                    {
                        Byte[] buffer = System.Text.Encoding.Unicode.GetBytes(msg);
                        TcpClient.GetStream().Write(buffer, 0, buffer.Length);
                    }
                }
                else
                {
                    if (mTTR.telnet != null)
                        mTTR.telnet.Send(msg);
                }
            }
        }

        /// <summary>
        /// Reads a number of bytes from the underlying connection into teh specified buffer.
        /// </summary>
        /// <param name="buff">The buffer to read into</param>
        /// <param name="pos">The pos in teh buffer to start reading into</param>
        /// <returns>The number of bytes read</returns>
        /// <exception cref="InvalidOperationException"/>
        /// <exception cref="TimeoutException"/>
        internal int Read(ref byte[] buff, int pos)
        {
            if (IsRS485Url())
                return serialPort.Read(buff, pos, buff.Length - pos);

            //If no connection create one...
            if (TcpClient == null)
                Connect();

            if (TcpClient != null)
            {
                bool connected;
                try //bei verbindungsverlust hängts!!!
                {
                    connected = TcpClient.Connected;
                }
                catch
                {
                    Global.debug("get TcpClient.Connected failed", Global.DebugRegion.None);
                    connected = false;
                }
                if (connected)
                {
                    NetworkStream ns = TcpClient.GetStream();
                    {
                        // TCP reads reuse the serial port ReadTimeout as their deadline, so one
                        // ReadTimeout setting applies to both transports. The stream is polled
                        // every 10 ms.
                        DateTime tout = DateTime.Now.AddMilliseconds(serialPort.ReadTimeout);
                        while (!ns.DataAvailable && DateTime.Now <= tout) Thread.Sleep(10);
                        if (!ns.DataAvailable) throw new TimeoutException("Timeout reading data from " + mUrl);
                        // May return fewer bytes than the free space in buff. Callers must loop
                        // for a full frame.
                        return ns.Read(buff, pos, buff.Length - pos);
                    }
                }
                else
                {
                    // Starts a reconnect and still throws, so the current read fails and a later
                    // call can use the new connection.
                    Connect();
                    throw new InvalidOperationException();
                }
            }
            else
                throw new InvalidOperationException();
        }

        /// <summary>
        /// Reads a single byte from the connection in binary format
        /// </summary>
        /// <returns></returns>
        public byte ReadByte()
        {
            if (IsRS485Url())
                return (byte)serialPort.ReadByte();
            else if (TcpClient != null && TcpClient.Connected)
            {
                NetworkStream ns = TcpClient.GetStream();
                // Same ReadTimeout deadline as Read, but polled every 1 ms. A -1 from ReadByte
                // means the stream ended.
                DateTime tout = DateTime.Now.AddMilliseconds(serialPort.ReadTimeout);
                while (!ns.DataAvailable && DateTime.Now <= tout) Thread.Sleep(1);
                if (!ns.DataAvailable) throw new TimeoutException();
                int c = ns.ReadByte();
                if (c == -1) throw new InvalidOperationException();
                return (byte)c;
            }
            else
                throw new InvalidOperationException();
        }

        public bool Connect(string Url = "", bool Quiet = false)
        {
            if (Url == "")
                Url = mUrl;
            string errorText;
            bool rv = Connect(Url, out errorText, Quiet);
            if (!rv)
                Global.debug(errorText, Global.DebugRegion.None);
            return rv;
        }

        public bool BeginConnect(string Url)
        {
            mUrl = Url;
            if (IsRS485Url(Url))
                return false;
            try
            {
                TcpClient = new TcpClient();
                // Port 502 is the standard Modbus TCP port. SendTimeout is set after the connect
                // has already been started.
                TcpClient.BeginConnect(Url, 502, new AsyncCallback(ConnectCallback), (object)TcpClient);
                TcpClient.SendTimeout = 5000;
                return true;
            }
            catch (Exception ex)
            {
                Global.debug(ex, Global.DebugRegion.None);
                return false;
            }
        }

        private void ConnectCallback(IAsyncResult result)
        {
            try
            {
                TcpClient tcpClient = (TcpClient)result.AsyncState;
                // Exceptions from EndConnect are swallowed, so a refused connection does not
                // increase mConnectFailCnt. connectDone is still set in finally.
                tcpClient.EndConnect(result);

                if (tcpClient.Connected)
                {
                    mConnectFailCnt = 0;
                    Global.debug("Successfully connected to " + Url, Global.DebugRegion.None);
                }
                else
                {
                    mConnectFailCnt++;
                    tcpClient.Close();
                }
            }
            catch
            {
                //ignore
            }
            finally
            {
                connectDone.Set();
            }
        }

        /// <summary>
        /// connects to the given url (serial port or TCP)
        /// </summary>
        /// <returns></returns>
        public bool Connect(string Url, out string errorText, bool Quiet)
        {
            if (!mTTR.Active)
            {
                errorText = "TTR is not active";
                return false;
            }
            if (!Quiet && mTTR.standort != null)
                Global.debug(mTTR.standort.FullSlashName + ": TTR.Connect(" + Url + ", out ...)");
            errorText = "";
            string lastUrl = mUrl;
            mUrl = Url;

            if (IsRS485Url(Url))
            {
                if (IsOpen)
                {
                    // Serial urls end in ':' (e.g. "COM1:"). The port name is the url without that
                    // last character.
                    if (serialPort.PortName == Url.Substring(0, Url.Length - 1))
                    {
                        mConnectFailCnt = 0;
                        return true;
                    }
                    // A different serial port is open, so it is closed before the new one is
                    // opened. If the close fails, the whole connect fails.
                    if (!Disconnect())
                        return false;
                }
                serialPort.PortName = Url.Substring(0, Url.Length - 1);
                //Init the com...
                if (PortOpen(out errorText))
                {
                    mConnectFailCnt = 0;
                    return true;
                }
                else
                {
                    mConnectFailCnt++;
                    return false;
                }
            }
            else
            {
                // After a failed TCP attempt, new attempts are refused for 30 s so polling loops
                // do not block on repeated 6 s timeouts.
                if ((DateTime.Now - lastTcpConnectTry).TotalSeconds < 30)
                    return false;
                try
                {

                    // Reuses a live connection to the same url. A live connection to another url
                    // is closed first, then the code waits 200 ms before redialing.
                    if (TcpClient != null && TcpClient.Client != null && TcpClient.Connected)
                        if (lastUrl != Url)
                        {
                            if (!Quiet)
                                Global.debug("Closing " + lastUrl);
                            TcpClient.Close();
                            Thread.Sleep(200);
                        }
                        else
                        {
                            if (!Quiet)
                                Global.debug("Reconnection to " + Url + " blocked. (TcpClient reports still connected)");
                            mConnectFailCnt = 0;
                            return true;
                        }

                    try
                    {
                        // Connected can throw on a broken client. The catch closes it so a fresh
                        // client is created below.
                        if (TcpClient != null && TcpClient.Connected)
                            if (lastUrl != Url)
                            {
                                if (!Quiet)
                                    Global.debug("Closing " + lastUrl);
                                TcpClient.Close();
                                Thread.Sleep(200);
                            }
                            else
                                return true;
                    }
                    catch
                    {
                        if (!Quiet)
                            Global.debug("Err in .NET TCP-Client --> Reconnect " + lastUrl);
                        TcpClient.Close();
                        Thread.Sleep(200);
                    }

                    int cnt = 0;
                    // At most two attempts of up to 6 s each, with 500 ms between them.
                    // Global.Break stops after the first failure.
                    while (true)
                        try
                        {
                            TcpClient = new System.Net.Sockets.TcpClient(System.Net.Sockets.AddressFamily.InterNetwork);

                            IAsyncResult result = TcpClient.BeginConnect(Url, 502, null, null);
                            System.Threading.WaitHandle handle = result.AsyncWaitHandle;
                            try
                            {
                                if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(6), false))
                                {
                                    // Closing the client abandons the pending BeginConnect before
                                    // the timeout is reported.
                                    TcpClient.Close();
                                    throw new TimeoutException();
                                }
                                TcpClient.EndConnect(result);
                            }
                            finally
                            {
                                handle.Close();
                            }
                            break;
                        }
                        catch (Exception ex)    // Timeout - could not get a connection
                        {
                            // cnt is incremented in finally, so it is 1 on the second failure.
                            if (cnt == 1 || Global.Break)
                            {
                                if (!Quiet)
                                    Global.debug(ex);
                                errorText = ex.Message;
                                lastTcpConnectTry = DateTime.Now;
                                mConnectFailCnt++;
                                return false;
                            }
                            System.Threading.Thread.Sleep(500);
                        }
                        finally
                        {
                            cnt++;
                        }
                    if (!Quiet)
                        Global.debug("TcpClient.Connected =" + TcpClient.Connected);
                    TcpClient.SendTimeout = 5000;
                    // Success clears the throttle; a client that ends up unconnected starts it.
                    lastTcpConnectTry = TcpClient.Connected ? DateTime.MinValue : DateTime.Now;
                    if (TcpClient.Connected)
                        mConnectFailCnt = 0;
                    return TcpClient.Connected;
                }
                catch (Exception ex)
                {
                    if (!Quiet)
                        Global.debug(ex);
                    errorText = ex.Message;
                }
                lastTcpConnectTry = DateTime.Now;
                mConnectFailCnt++;
                return false;
            }
        }

        string Last_Com_Conflict_Message = "";

        /// <summary>
        /// opens the serialport
        /// </summary>
        /// <param name="errorText"></param>
        /// <returns></returns>
        private bool PortOpen(out string errorText)
        {
            // This error text stays when mUrl is empty. Otherwise it is replaced by the exception
            // message or cleared on success.
            errorText = language.Class_TTR_Kein_Port_angegeben;
            if (mUrl == "")
                return false;
            try
            {
                serialPort.Open();
            }
            catch (Exception ex)// When initiate Open which causes an IO Exception...
            {
                errorText = ex.Message;
                try
                {
                    // On open failure, other sites using the same url with an open connection are
                    // looked up and named in the error.
                    foreach (Class_Projekt prj in Global.Form_LogIt.treeView_Main.Nodes)
                        foreach (Class_Standort std in prj.Nodes)
                        {
                            //Search for sites with open com connection
                            if (std.TTR != null && std.TTR.COM != null && std.TTR.COM != this)
                                if (std.TTR.COM.Url == mUrl && std.TTR.COM.IsOpen)
                                {
                                    //Show COM-Conflict Error...
                                    string message = language.Com_Conflict.Replace("<thisSite>", mTTR.standort.FullSlashName).Replace("<url>", mUrl).Replace("<standort>", std.FullSlashName);
                                    // Logs a conflict message only when it differs from the
                                    // previous one, so repeated polls do not flood the log.
                                    if (message != Last_Com_Conflict_Message)
                                    {
                                        Last_Com_Conflict_Message = message;
                                        Global.debug(message);
                                        errorText += System.Environment.NewLine + message;
                                    }
                                }
                        }
                }
                catch (Exception dataEx)
                {
                    Global.debug(dataEx);
                }
                return false;
            }
            if (dataReceived != null && Type.GetType("Mono.Runtime") != null)
            {
                dataReceivedThread = new Thread(RaiseDataReceived) { IsBackground = true, Name = "DataReceived " + serialPort.PortName };
                dataReceivedThread.Start();
            }
            errorText = "";
            return true;
        }

        /// <summary>
        /// close the open connection
        /// with setPort the url is cleared
        /// </summary>
        /// <returns></returns>
        internal bool Disconnect(bool setPort = false, bool Quiet = false)
        {
            string msg = "";
            bool ok = true;
            if (!Quiet && mTTR.standort != null)
                msg = mTTR.standort.FullSlashName + ": TTR.Disconnect(" + Url + ", " + setPort.ToString() + ")";
            try
            {
                if (serialPort != null && serialPort.IsOpen)
                {
                    if (!Quiet)
                        msg += " --> closing " + serialPort.PortName;
                    serialPort.Close();
                }
                if (TcpClient != null && TcpClient.Client != null && TcpClient.Connected)
                {
                    if (!Quiet)
                        msg += " --> tcpClient.close " + mUrl;
                    TcpClient.Close();
                }
                // Clearing the url also makes IsRS485Url false, so later calls take the TCP
                // branch.
                if (setPort)
                    mUrl = "";
            }
            catch
            {
                ok = false;
            }
            if (msg != "")
                Global.debug(msg + (ok ? "" : " FAILED"), Global.DebugRegion.None);

            return ok;
        }

        /// <summary>
        /// Is this site configured with RS232 TTRs?
        /// </summary>
        /// <returns></returns>
        public bool IsRS485Url()
        {
            return IsRS485Url(mUrl);
        }

        /// <summary>
        /// Is this url a serial port address?
        /// </summary>
        /// <param name="Url">url value</param>
        /// <returns></returns>
        public static bool IsRS485Url(string Url)
        {
            // Only strings starting with "COM" (under Mono the ports are "/dev/tty...") and ending
            // with ':' count as serial. Everything else is treated as a TCP host.
            return (Url.StartsWith("COM") || Url.StartsWith("/dev/")) && Url.EndsWith(":");
        }

        /// <summary>
        /// gives com port url string value
        /// </summary>
        /// <returns>com port if configured, else empty string</returns>
        public string ComPortName()
        {
            return ComPortName(mUrl);
        }

        /// <summary>
        /// gives com port url string value
        /// </summary>
        /// <returns>eg "COM1" if configured, else empty string</returns>
        public static string ComPortName(string Url)
        {
            if (!IsRS485Url(Url))
                return "";
            return Url.Substring(0, Url.Length - 1);
        }

        /// <summary>
        /// when this site uses com port (not ipv4), gives the port number.
        /// When using ipv4 addressing, returns 0.
        /// Check using isRS485Url() what connection mode is setup in this site.
        /// </summary>
        /// <returns>Com-Port-ID</returns>
        public int ComPort
        {
            get
            {
                if (!IsRS485Url(mUrl))   // "COM1:" or "portname:"
                    return 0;
                int rv = 0;
                // The digits after "COM" are parsed. If parsing fails, the result is 0, as for TCP
                // urls.
                if (mUrl.Length > 3) //"COM"
                    int.TryParse(mUrl.Substring(3, mUrl.Length - 4), out rv);
                return rv;
            }
        }

    }
}
