using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    
    public class ReadOut_EventArgs : System.EventArgs
    {
        //beende Auslesen eines Moduls
        //Auslösen, wenn timeout oder Fehler gemeldet wird o. bei Fehler im Programmzustand, 
        //beim prozessdatenmodul und tempschreiber und Repeater wird es nicht ausgelöst, brauchen es nur beim Logger
        //muss beim Auslesen eines Modules immer ausgelöst werden
        public bool Timeout;
        /// <summary>
        /// true means the read-out ended by timeout; false means an error or a normal finish.
        /// </summary>
        public ReadOut_EventArgs(bool timeout)
        {
            Timeout = timeout;
        }
    }

    public delegate void ReadOut_EventHandler(object sender, ReadOut_EventArgs e);
}
