/*
 * Bundles repeater data into an EventArgs subclass and declares the RepeaterEventHandler delegate
 * that takes a sender and that object. The constructor copies each of its nine arguments unchanged
 * into the public field of the same name.
 */
using System;

namespace Seldarel.AlnoNex
{
	/// <summary>
	/// Zusätzlich Daten für ein Repeater-Event
	/// </summary>
	public class Repeater_EventArgs : EventArgs
	{
		public string	bezeichnung;
		public byte		repNum;
		public uint		seriennummer;
		public DateTime	startdatum;
		public ushort	signalqualität;
		public ushort	fehlerstatus;
		public ushort	firmwareversion;
		public ushort	hardwareversion;
		public ushort	empfangeneModule;

		/// <summary>
		/// Parameters appear in the same order as the fields. The five consecutive ushort values,
		/// from signalqualität to empfangeneModule, are told apart only by position.
		/// </summary>
		public Repeater_EventArgs(string bezeichnung, byte repNum, uint seriennummer, DateTime startdatum, 
			ushort signalqualität, ushort fehlerstatus,
			ushort firmwareversion, ushort hardwareversion, ushort empfangeneModule)
		{
			this.bezeichnung		= bezeichnung;
			this.repNum				= repNum;
			this.seriennummer		= seriennummer;
			this.startdatum			= startdatum;
			this.signalqualität		= signalqualität;
			this.fehlerstatus		= fehlerstatus;
			this.firmwareversion	= firmwareversion;
			this.hardwareversion	= hardwareversion;
			this.empfangeneModule	= empfangeneModule;
		}
	}

	public delegate void RepeaterEventHandler(object sender, Repeater_EventArgs e);
}
