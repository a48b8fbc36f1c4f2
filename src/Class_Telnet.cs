/*
 * Keeps a Telnet session on port 23 to a device, logs in through a fixed prompt exchange, and can
 * pass received text to a callback on a background thread. The private Connect performs the login
 * with up to three attempts and sets the state reported through TelnetConnectionStateChanged; the
 * constructors, the public Connect and the static Send wrap it. While a handler is attached or
 * Reconnect is set, a timer checks the link every 15 seconds, and with Reconnect it waits 30
 * seconds and logs in again. Close sets Break, which ends the reader loop and any pending
 * reconnect.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Seldarel.AlnoNex
{
	public class Class_Telnet
	{
		private string mUrl, mUser, mPassword;

		private TcpClient tc;
		private NetworkStream ns;

		private Thread telnetReader;
		/// <summary>
		/// Set by Close to stop the reader thread and a pending reconnect; cleared again before
		/// each new reader thread is started.
		/// </summary>
		bool Break;
		private readonly MessageReceiver receiver;

		public enum ConnectionState
		{
			Connecting,
			Connected,
			Closed,
		}

		private readonly Timer checkConnection;
		private readonly bool reconnect;

		public delegate void ConnectionStateChanged(object sender, ConnectionState state);

		private event ConnectionStateChanged ConnectionState_Changed;

		/// <summary>
		/// Adding a handler starts the 15-second check. Removing the last handler stops it, unless
		/// Reconnect still needs the timer.
		/// </summary>
		public event ConnectionStateChanged TelnetConnectionStateChanged
		{
			add
			{
				ConnectionState_Changed += value;
				checkConnection.Change(15000, 15000);
			}
			remove
			{
				ConnectionState_Changed -= value;
				if ((ConnectionState_Changed == null || ConnectionState_Changed.GetInvocationList().Length == 0) && !reconnect)
					checkConnection.Change(-1, -1);
			}
		}



		private ConnectionState _connState = ConnectionState.Closed;
		/// <summary>
		/// Raises the event only when the state actually changes and a handler exists; the stored
		/// state is updated either way.
		/// </summary>
		private ConnectionState EventState
		{
			set
			{
				if (ConnectionState_Changed != null && _connState != value)
				{
					ConnectionState_Changed(this, value);
				}
				_connState = value;
			}
		}


		public delegate void MessageReceiver(object sender, string Message);

		public Class_Telnet()
		{
			checkConnection = new Timer(CheckConnection_tick);
		}

		/// <summary>
		/// A failed login is reported through errTxt instead of being thrown, and then no reader
		/// starts. With Reconnect, the timer is already running and keeps retrying.
		/// </summary>
		public Class_Telnet(string Url, out string errTxt, MessageReceiver Receiver = null, bool Reconnect = false, string User = "seldarel", string Password = "admin")
		{
			checkConnection = new Timer(CheckConnection_tick);
			this.reconnect = Reconnect;
			if (reconnect)
				checkConnection.Change(1000 * 15, 1000 * 15);
				
			errTxt = "";
			receiver = Receiver;
			try
			{
				Connect(Url, User, Password);
			}
			catch (Exception e)
			{
				errTxt = e.Message;
				Global.Debug(e);
				return;
			}

			if (Receiver != null)
			{
				Break = false;
				telnetReader = new Thread(ReadTelnet)
				{
					Name = Url + " TelnetReader"
				};
				telnetReader.Start();
			}
		}

		/// <summary>
		/// First, a link still marked Connected that no longer answers is reported Closed and
		/// closed; Break is then cleared, because Close set it. Next, with Reconnect, the timer is
		/// paused during the 30-second wait and the login so ticks cannot overlap, and it is
		/// restarted afterwards.
		/// </summary>
		private void CheckConnection_tick(object state)
		{
			if (_connState == ConnectionState.Connected && !Connected)
			{
				EventState = ConnectionState.Closed;
				Close();
				Break = false;
			}
			if (reconnect && !Connected && !Break)
			{
				try
				{
					checkConnection.Change(-1, -1);
					for (int i = 0; i < 30; i++)
					{
						Thread.Sleep(1000);
						if (Global.Break || Break)
							return;
					}
					Connect(mUrl, mUser, mPassword);
					if (receiver != null && _connState == ConnectionState.Connected)
					{
						Break = false;
						telnetReader = new Thread(ReadTelnet)
						{
							Name = mUrl + " TelnetReader"
						};
						telnetReader.Start();
					}
				}
				catch (Exception em)
				{
					Global.Debug(em);
				}
				checkConnection.Change(1000 * 15, 1000 * 15);
			}
		}

		/// <summary>
		/// Text is gathered as ASCII and handed to the receiver as soon as it contains CRLF. One
		/// call can therefore carry several lines, or a line followed by a partial one. The loop
		/// polls every 200 ms. Errors are logged for the first nine and then every twentieth, and
		/// after more than 200 errors the loop ends.
		/// </summary>
		private void ReadTelnet()
		{
			if (ns == null || !ns.CanRead)
				return;
			byte[] buff = new byte[1024];
            string response = "";
			byte exceptionCount_ = 0;
            while (!Global.Break && !Break)
			{
				try
				{
					while (ns.DataAvailable)
					{
						int bytes = ns.Read(buff, 0, buff.Length);
						response += Encoding.ASCII.GetString(buff, 0, bytes);
						if (response.Contains("\r\n"))
						{
                            receiver(this, response);
                            response = "";
                        }
					}
					Thread.Sleep(200);
				}
				catch (Exception e)
				{
					if (++exceptionCount_ < 10 || exceptionCount_ % 20 == 0)
						Global.Debug(e);
					if (exceptionCount_ > 200)
						break;
				}
			}
		}

		/// <summary>
		/// Uses a throwaway instance whose timer never starts; it logs in, sends one command and
		/// closes. It returns false if either the login or the send fails.
		/// </summary>
		public static bool Send(string Command, string Url, string User = "seldarel", string Password = "admin")
		{
			bool result = false;
			Class_Telnet telnet = new Class_Telnet();
			try
			{
				telnet.Connect(Url, User, Password);
			}
			catch (Exception e)
			{
				Global.Debug(e);
				return false;
			}
			if (telnet.Send(Command))
				result = true;
			telnet.Close();
			return result;
		}

		/// <summary>
		/// The check timer restarts only with Reconnect. A new reader starts only when none is
		/// running, and the result is the live Connected check.
		/// </summary>
		public bool Connect(string Url, out string errTxt, string User = "seldarel", string Password = "admin")
		{
			checkConnection.Change(-1, -1);
			if (reconnect)
				checkConnection.Change(1000 * 15, 1000 * 15);

			errTxt = "";
			try
			{
				Connect(Url, User, Password);
			}
			catch (Exception e)
			{
				errTxt = e.Message;
				Global.Debug(e);
				return false;
			}
			if (receiver != null)
			{
				if (telnetReader == null || telnetReader.ThreadState != ThreadState.Running)
				{
					Break = false;
					telnetReader = new Thread(ReadTelnet)
					{
						Name = Url + " TelnetReader"
					};
					telnetReader.Start();
				}
			}
			return Connected;
		}

		private uint mConnectFailCnt = 0;
		public uint ConnectFailCnt
		{
			get
			{
				return mConnectFailCnt;
			}
		}

		/// <summary>
		/// The fail counter rises once per call, not per attempt, and is reset to 0 only after a
		/// successful login. After the third failed attempt the last exception is rethrown.
		/// </summary>
		private void Connect(string Url, string User = "seldarel", string Password = "admin")
		{
			mConnectFailCnt++;
			int loop = 3;
			mUrl = Url; 
			mUser = User;
			mPassword = Password;
			while (loop-- > 0)
			{
				byte[] buff = new byte[1024];
				string response = string.Empty;
				try
				{
					EventState = ConnectionState.Connecting;
					Global.Debug("Telnet: Connecting to " + mUrl);
					tc = new TcpClient();
					// Waiting on BeginConnect for at most 5 seconds gives the connect a timeout.
					// On expiry the client is closed and a TimedOut SocketException goes to the
					// retry handler.
					IAsyncResult result = tc.BeginConnect(mUrl, 23, null, null);
					WaitHandle waitHandle = result.AsyncWaitHandle;
					try
					{
						if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(5), false))
						{
							tc.Close();
							throw new SocketException((int)SocketError.TimedOut);
						}
						tc.EndConnect(result);
					}
					finally
					{
						waitHandle.Close();
					}

					tc.ReceiveTimeout = 2500;
					tc.SendTimeout = 2500;
					ns = tc.GetStream();
					if (tc == null || !tc.Connected || ns == null || !ns.CanWrite || !ns.CanRead)
						throw new Exception("NetworkStream conditions failure");
					int bytes = ns.Read(buff, 0, buff.Length);
					response = Encoding.ASCII.GetString(buff, 0, bytes);
					Global.Debug("Telnet responseoutput: " + response);
					// Each step is a single read. The reply must contain "Login", then "Password"
					// after the user name and a one-second pause, then "Logged in successfully".
					// Any other text fails the attempt.
					if (!response.Contains("Login"))
						throw new Exception("Login expected");

					byte[] command = Encoding.ASCII.GetBytes(User + "\r\n");
					ns.Write(command, 0, command.Length);
					Thread.Sleep(1000);

					bytes = ns.Read(buff, 0, buff.Length);
					response = Encoding.ASCII.GetString(buff, 0, bytes);
					Global.Debug("Telnet responseoutput: " + response);
					if (!response.Contains("Password"))
						throw new Exception("Password expected");

					command = new byte[] { 255, 252, 45 };
					ns.Write(command, 0, command.Length);
					command = Encoding.ASCII.GetBytes(Password + "\r\n");
					ns.Write(command, 0, command.Length);
					Thread.Sleep(1000);

					bytes = ns.Read(buff, 0, buff.Length);
					response = Encoding.ASCII.GetString(buff, 0, bytes);
					Global.Debug("Telnet responseoutput: " + response);
					if (!response.Contains("Logged in successfully"))
						throw new Exception("Login not successfully");
					EventState = ConnectionState.Connected;
					mConnectFailCnt = 0;
				}
				catch (Exception e)
				{
					Global.Debug(e);
					// Only the link is closed: Break and the connection check stay, so a set
					// reconnect tries again.
					ns?.Close();
					tc?.Close();
					EventState = ConnectionState.Closed;
					if (loop == 0)
						throw e;
					continue;
				}
				break;
			}
		}

		public string Url
		{
			get
			{
				return mUrl;
			}
		}

		public bool Send(string Command)
		{
			// Connected is checked first, so ns is known to be non-null before CanWrite is read.
			if (!Connected || !ns.CanWrite || !ns.CanRead)
				return false;

			byte[] command = Encoding.ASCII.GetBytes(Command);
			// A command without a trailing CR gets one added; commands already ending in "\r" or
			// "\r\n" are sent as given.
			if (!Command.EndsWith("\r") && !Command.EndsWith("\r\n"))
				command = Encoding.ASCII.GetBytes(Command + "\r");
			Global.Debug("Telnet: Send " + Command);
			try
			{
				ns.Write(command, 0, command.Length);
			}
			catch (Exception e)
			{
				Global.Debug(e);
				return false;
			}
			return true;
		}

		public bool Connected
		{
			get
			{
				try
				{
					// TcpClient.Connected reflects the last socket operation, so a zero-byte write
					// refreshes it first. Errors from that write are ignored, and any exception
					// here yields false.
					if (_connState != ConnectionState.Connected || tc == null || !tc.Connected || ns == null) 
						return false;

					try
					{
						ns.Write(new byte[] { }, 0, 0);
					}
					catch
					{ }

					return tc.Connected; 
				}
				catch { }

				return false;
			}
		}

		public void Close()
		{
			// Break is set first so the reader and a pending reconnect stop. Errors from closing
			// the stream or the client are only logged.
			Break = true;
			checkConnection.Change(-1, -1);
			try
			{
				ns?.Close();
			}
			catch (Exception e)
			{
				Global.Debug(e);
			}
			try
			{
				tc?.Close();
			}
			catch (Exception e)
			{
				Global.Debug(e);
			}
			EventState = ConnectionState.Closed;
		}
	}
}
