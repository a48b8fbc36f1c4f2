/*
 * Event data holding a single suspend flag, and a delegate type whose handlers receive that data
 * along with the raising object.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    ////////////////////////////////////////////////////////////////
    // Suspend-Resume Event
    public class PowerMode_EventArgs : EventArgs
    {
        /// <summary>
        /// Public, writable field that the constructor sets from its argument.
        /// </summary>
        public bool Suspend;

        public PowerMode_EventArgs(bool suspend) : base()
        {
            Suspend = suspend;
        }
    }

    public delegate void PowerModeEventHandler(object sender, PowerMode_EventArgs e);
}
