/*
 * Defines the event argument types for debug output, the end of a TTP download, received radio
 * messages and TTP port attach or detach. It also defines the handler delegates for the last two
 * and an internal exception with no payload. Each class only stores what its constructor is given,
 * except that MessageReceived_EventArgs also records its creation time and can format its bytes.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public class DebugPrint_EventArgs : EventArgs
    {
        public string Debugtext;

        public DebugPrint_EventArgs(string debugtext)
        {
            Debugtext = debugtext;
        }
    }
    public class DownloadTTPComplete_EventArgs : EventArgs
    {
        public string ErrorDescription;
        public bool Button;

        public DownloadTTPComplete_EventArgs(string errorDescription, bool button)
        {
            ErrorDescription = errorDescription;
            Button = button;
        }
    }
    public class MessageReceived_EventArgs : EventArgs
    {
        /// <summary>
        /// Captured in UTC once, in the constructor, and readonly, so it records when the arguments
        /// were built rather than when a handler reads them.
        /// </summary>
        private readonly DateTime mTimeStamp;

        public byte[] Message;
        public byte Signal;
        public byte Background;

        public DateTime TimeStamp
        {
            get { return mTimeStamp; }
        }

        /// <summary>
        /// Writes every byte as two hex digits plus a space, with extra spaces on an 11-byte cycle.
        /// Two spaces go before indexes 0, 11, 22 and so on, and one space before cycle positions
        /// 1, 5, 7 and 9. From the second cycle on, one more space goes before position 3, so index
        /// 14 gets one but index 3 does not.
        /// </summary>
        public string Dump()
        {
            var ReturnValue = "";

            for (int i = 0; i < Message.Length; i++)
            {
                if (i % 11 == 0)
                    ReturnValue += "  ";
                if (i % 11 == 1)
                    ReturnValue += " ";
                if (i % 11 == 5)
                    ReturnValue += " ";
                if (i % 11 == 7)
                    ReturnValue += " ";
                if (i % 11 == 9)
                    ReturnValue += " ";
                if (i > 11 && i % 11 == 3)
                    ReturnValue += " ";

                ReturnValue += Message[i].ToString("X2") + " ";
            }
            return ReturnValue;
        }

        public MessageReceived_EventArgs(byte[] message, byte signal, byte background)
        {
            mTimeStamp = DateTime.UtcNow;
            Message = message;
            Signal = signal;
            Background = background;
        }
    }
    public delegate void MessageReceivedEventHandler(object sender, MessageReceived_EventArgs e);

    public delegate void TTPEventHandler(object sender, TTP_EventArgs e);

    public class TTP_EventArgs : EventArgs
    {
        public string PortName;

        public TTP_EventArgs(string portName)
        {
            PortName = portName;
        }
    }

    internal class CancelException : Exception
    {
        public CancelException()
        {
        }
    }
}
