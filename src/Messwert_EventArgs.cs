/*
 * Bundles one set of module data into an EventArgs subclass and declares the MesswertEventHandler
 * delegate that receives it along with the sender. The constructor copies every argument unchanged
 * into the public field of the same name. Nothing is validated or converted, and handlers can read
 * or overwrite the fields directly.
 */
using System;

namespace Seldarel.AlnoNex
{
	/// <summary>
	/// Zusätzlich Daten für das Event OnMesswert
	/// </summary>
	public class Messwert_EventArgs : EventArgs
	{
		public bool		newTime;
		public string	bezeichnung;
		public uint		seriennummer;
		public DateTime	startdatum;
		public ushort	modultyp;
		public ushort	signalqualität;
		public ushort	übertragungsqualität;
		public byte		batteriezustand;
		public DateTime	messzeit;
		public float	messwert1;
		public float	messwert2;
		public uint		zählwert1;
		public uint		zählwert2;
		public ushort	digitalwerte;

		/// <summary>
		/// Argument order differs from field order: newTime is passed after batteriezustand, not
		/// first. Positional callers must follow this parameter list, not the field declarations.
		/// </summary>
		public Messwert_EventArgs(string bezeichnung, uint seriennummer, DateTime startdatum, 
			ushort modultyp, ushort signalqualität, ushort übertragungsqualität, byte batteriezustand,
			bool newTime, DateTime messzeit, float messwert1, float messwert2, uint zählwert1, uint zählwert2, ushort digitalwerte)
		{
			this.bezeichnung		= bezeichnung;
			this.seriennummer		= seriennummer;
			this.startdatum			= startdatum;
			this.modultyp			= modultyp;
			this.signalqualität		= signalqualität;
			this.übertragungsqualität=übertragungsqualität;
			this.batteriezustand	= batteriezustand;
			this.newTime			= newTime;
			this.messzeit			= messzeit;
			this.messwert1			= messwert1;
			this.messwert2			= messwert2;
			this.zählwert1			= zählwert1;
			this.zählwert2			= zählwert2;
			this.digitalwerte		= digitalwerte;
		}
	}

	public delegate void MesswertEventHandler(object sender, Messwert_EventArgs e);
}
