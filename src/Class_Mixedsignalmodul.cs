/*
 * Models a mixed-signal module whose inputs are described by 16-bit configuration words: hardware,
 * application and log configuration plus two archive send times. The application word's bit fields
 * decide which measuring channels should exist and what type, unit, label and display position
 * each one gets. Static overloads take an explicit word so the same rules work before a
 * configuration is stored. SetModulKonfiguration stores the words first, then creates any missing
 * channels and creates or drops the logger; these steps read the stored words, so that order
 * matters. Configuration is read from the device with TTP NV reads and optionally written back,
 * and log analysis is handed to Class_Mixedsignalmodullogger.
 */
using ADODB;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
	/// <summary>
	/// Each instance helper forwards the stored Anwendungskonfiguration to a static overload, so a
	/// caller can evaluate a different configuration word without changing the module.
	/// </summary>
	public class Class_Mixedsignalmodul : Class_Modul
	{
		/// <summary>
		/// Bit layout of the configuration words: T_IC is bit 0, AE1 bits 1–3, AE2 bits 4–6, DE1
		/// bits 7–9 and DE2 bits 10–12; DA1, archive send and archiving are single flags in bits
		/// 13–15. Multi-bit fields are compared after masking, single flags by a plain bit test.
		/// </summary>
		public class ANWENDUNG
		{
			//Achtung: per Definition gilt:
			//	Die Inhalte der Bytes unterscheiden sich wie folgt:
			//	0 - keine Messung / Programmausblendung
			//	<32768 - nur Messung (Anzeige und Messreihe), aber keine Archivierung
			//	>32768 - Archivierung an, Messreihe wird auch vom Modul geschrieben werden
			//	16384 - Archiv senden aktivieren
			//	!= 0 - programm einblenden

			public const ushort PT1000_1 = 2;
			/// <summary>
			/// AE1 field values (masked with AE1 = 0x000E): 2 is PT1000, 4 analog, 6 humidity; 6
			/// also contains bit 1, so a bit test for PT1000_1 is true for humidity too.
			/// </summary>
			public const ushort Analog_1 = 4;
			public const ushort Humidity_1 = 6;
			/// <summary>
			/// AE2 field values (masked with AE2 = 0x0070): 16 is PT1000, 32 analog.
			/// </summary>
			public const ushort PT1000_2 = 16;
			public const ushort Analog_2 = 32;
			/// <summary>
			/// DE1 field values: BSZ (384) equals STATUS (128) plus COUNTER (256), so a bit test
			/// for DE1_STATUS also succeeds when the field holds BSZ; an exact status match needs
			/// the field masked with DE1 and compared.
			/// </summary>
			public const ushort DE1_STATUS = 128;
			public const ushort DE1_COUNTER = 256;
			public const ushort DE1_BSZ = 384;
			/// <summary>
			/// DE2 field values mirror DE1, shifted up by three bits: 1024, 2048 and 3072.
			/// </summary>
			public const ushort DE2_STATUS = 1024;
			public const ushort DE2_COUNTER = 2048;
			public const ushort DE2_BSZ = 3072;

			//Byte (Messung)
			public const ushort T_IC = 1;
			public const ushort AE1 = 0x000E;
			public const ushort AE2 = 0x0070;
			public const ushort DE1 = 0x0380;
			public const ushort DE2 = 0x1C00;
			public const ushort DA1 = 0x2000;
			public const ushort ARCHIV_SENDEN = 0x4000;
			public const ushort ARCHIVIERUNG = 0x8000;
			/// <summary>
			/// Low 14 bits, meaning every input field plus DA1, without the archive send and
			/// archiving flags.
			/// </summary>
			public const ushort ChannelRelevants = 0x3fff;
		}

		public override Class_Modul.MODULTYP Modultyp
		{
			get { return Class_Modul.MODULTYP.MIXEDSIGNALMODUL; }
		}

		/// <summary>
		/// Starts at DateTime.MinValue and is persisted as the last column appended by DbFields and
		/// DbValues.
		/// </summary>
		public System.DateTime TTRFtpARCHPollDoneDate = DateTime.MinValue;

		#region CounstructingMethods

		/// <summary>
		/// A non-zero hardware configuration makes the constructor save the module record, then
		/// apply the configuration without writing it to the device. With 0, no configuration is
		/// applied and no channels are created here.
		/// </summary>
		public Class_Mixedsignalmodul(bool DBact, Class_Standort Standort, string Bezeichnung, uint Seriennummer, ushort Sendeintervall, ushort Hardwarekonfiguration = 0, ushort Anwendungskonfiguration = 0,
			ushort Logkonfiguration = 0, ushort Archivsendezeit_1 = 0, ushort Archivsendezeit_2 = 0, Recordset T_Modul = null, Recordset T_Messkanal = null, bool CreateChannel = true)
			: base(Standort, Bezeichnung, Seriennummer, Sendeintervall, DBact)
		{
			if (Hardwarekonfiguration != 0)
			{
				Save(T_Modul);
				SetModulKonfiguration(Hardwarekonfiguration, Anwendungskonfiguration, Logkonfiguration, Archivsendezeit_1, Archivsendezeit_2, false, false, CreateChannel, T_Messkanal);
			}
		}

		public Class_Mixedsignalmodul()
		{
		}

		#endregion constructing methods

		#region overriding methods

		/// <summary>
		/// Applies this module's five configuration values to the destination without writing to
		/// the device, creating channels only when Channels is true, then runs the base copy; the
		/// result is always true.
		/// </summary>
		internal override bool CopyRelevantsTo(Class_Modul Destination, bool Channels = false)
		{
			Destination.SetModulKonfiguration(Hardwarekonfiguration, Anwendungskonfiguration, Logkonfiguration, Archivsendezeit[0], Archivsendezeit[1], false, false, Channels);
			base.CopyRelevantsTo(Destination, Channels);

			return true;
		}

		/// <summary>
		/// Loggerwords / Day
		/// </summary>
		public override int LoggerWordsPerDay
		{
			get
			{
				// The top three bits of Logkonfiguration select the log interval in minutes. For
				// example, three logged values with an interval entry of 15 would give 3 * 1440 /
				// 15 = 288 words per day.
				return LogwerteAnzahl * 24 * 60 / Class_Mixedsignalmodullogger.LogIntervall[Logkonfiguration >> 13];
			}
		}

		new public Class_Messkanal.KANALTYP KanalTyp(Class_TTP.TTX_DATA DataType)
		{
			return KanalTyp(DataType, Anwendungskonfiguration);
		}

		/// <summary>
		/// Maps a data type to a channel type from the application word alone; TMP1 is always
		/// temperature.
		/// </summary>
		new public static Class_Messkanal.KANALTYP KanalTyp(Class_TTP.TTX_DATA dataType, ushort Anwendungskonfiguration)
		{
			switch (dataType)
			{
				case Class_TTP.TTX_DATA.eDT_TMP1:
					return Class_Messkanal.KANALTYP.TEMPERATUR;
				case Class_TTP.TTX_DATA.eDT_TMP2:
					if ((Anwendungskonfiguration & ANWENDUNG.AE1) == ANWENDUNG.Humidity_1)
					{
						return Class_Messkanal.KANALTYP.FEUCHTE;
					}
					else
					{
						return Class_Messkanal.KANALTYP.TEMPERATUR;
					}
				case Class_TTP.TTX_DATA.eDT_DIG1:
				case Class_TTP.TTX_DATA.eDT_DIG2:
					// These are bit tests on the STATUS bit, so a DE1 or DE2 field set to BSZ also
					// yields STATUS here, and either input's bit affects both DIG types.
					if ((Anwendungskonfiguration & ANWENDUNG.DE1_STATUS) == ANWENDUNG.DE1_STATUS || (Anwendungskonfiguration & ANWENDUNG.DE2_STATUS) == ANWENDUNG.DE2_STATUS)
					{
						return Class_Messkanal.KANALTYP.STATUS;
					}
					else
					{
						return Class_Messkanal.KANALTYP.UNKNOWN;
					}
				case Class_TTP.TTX_DATA.eDT_CNT1:
					// DE1 is checked before DE2, so when both inputs are counters CNT1 reports
					// DE1's kind; DE2 is reached only when DE1 is neither counter nor BSZ.
					if ((Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_COUNTER)
					{
						return Class_Messkanal.KANALTYP.ZÄHLER;
					}
					else if ((Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_BSZ)
					{
						return Class_Messkanal.KANALTYP.BETRIEBSSTUNDENZAEHLER;
					}
					else if ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_COUNTER)
					{
						return Class_Messkanal.KANALTYP.ZÄHLER;
					}
					else if ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_BSZ)
					{
						return Class_Messkanal.KANALTYP.BETRIEBSSTUNDENZAEHLER;
					}
					else
					{
						return Class_Messkanal.KANALTYP.UNKNOWN;
					}
				case Class_TTP.TTX_DATA.eDT_CNT2:
					if ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_COUNTER)
					{
						return Class_Messkanal.KANALTYP.ZÄHLER;
					}
					else if ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_BSZ)
					{
						return Class_Messkanal.KANALTYP.BETRIEBSSTUNDENZAEHLER;
					}
					else
					{
						return Class_Messkanal.KANALTYP.UNKNOWN;
					}
				default:
					return Class_Messkanal.KANALTYP.UNKNOWN;
			}
		}

		/// <summary>
		/// Depends on the archiving flag in the application word, while CanBeLogger tests the same
		/// flag in the hardware word.
		/// </summary>
		public override bool IsLogger
		{
			get
			{
				return (Anwendungskonfiguration & ANWENDUNG.ARCHIVIERUNG) != 0;
			}
		}

		public override bool CanBeLogger
		{
			get { return (Hardwarekonfiguration & ANWENDUNG.ARCHIVIERUNG) != 0; }
		}

		/// <summary>
		/// Returns the first channel whose data type matches and that is a real measuring channel,
		/// or null when there is none.
		/// </summary>
		public override Class_RealerMesskanal GetRealenMesskanal(Class_TTP.TTX_DATA Datentyp, ushort Anwendungskonfiguration = 0)
		{
			foreach (var Kanal in Messkanäle)
			{
				if (Kanal.Datentyp == Datentyp)
				{
					if (Kanal.IsRealerMesskanal())
					{
						return (Class_RealerMesskanal)Kanal;
					}
				}
			}
			return null;
		}

		#endregion overriding methods

		#region general methods

		new public Class_Messkanal.EINHEIT Initialeinheit(Class_TTP.TTX_DATA DataTyp)
		{
			return Initialeinheit(DataTyp, Anwendungskonfiguration);
		}

		/// <summary>
		/// Unit selection reuses KanalTyp, so the TMP2 and counter units follow the same field
		/// tests as the channel type.
		/// </summary>
		new public static Class_Messkanal.EINHEIT Initialeinheit(Class_TTP.TTX_DATA DataTyp, ushort Anwendungskonfiguration)
		{
			switch (DataTyp)
			{
				case Class_TTP.TTX_DATA.eDT_TMP1:
					return Class_Messkanal.EINHEIT.GradCelsius;
				case Class_TTP.TTX_DATA.eDT_TMP2:
					if (KanalTyp(DataTyp, Anwendungskonfiguration) == Class_Messkanal.KANALTYP.FEUCHTE)
					{
						return Class_Messkanal.EINHEIT.Prozent;
					}
					else
					{
						return Class_Messkanal.EINHEIT.GradCelsius;
					}
				case Class_TTP.TTX_DATA.eDT_DIG1:
				case Class_TTP.TTX_DATA.eDT_DIG2:
					return Class_Messkanal.EINHEIT.Status;
				case Class_TTP.TTX_DATA.eDT_CNT1:
				case Class_TTP.TTX_DATA.eDT_CNT2:
					// Any counter type other than operating hours or unknown, which here means
					// ZÄHLER, gets kWh.
					switch (KanalTyp(DataTyp, Anwendungskonfiguration))
					{
						case Class_Messkanal.KANALTYP.BETRIEBSSTUNDENZAEHLER:
							return Class_Messkanal.EINHEIT.Stunden;

						case Class_Messkanal.KANALTYP.UNKNOWN:
							return Class_Messkanal.EINHEIT.Unbestimmt;

						default:
							return Class_Messkanal.EINHEIT.KWh;
					}
				default:
					return Class_Messkanal.EINHEIT.Unbestimmt;
			}
		}

		new public string Kanalbezeichnung(Class_TTP.TTX_DATA dataTyp)
		{
			return Kanalbezeichnung(dataTyp, Anwendungskonfiguration);
		}

		/// <summary>
		/// Chooses a localized label; CNT1 takes the counter-1 labels even when only DE2 is
		/// configured as a counter.
		/// </summary>
		new public static string Kanalbezeichnung(Class_TTP.TTX_DATA dataTyp, ushort Anwendungskonfiguration)
		{
			switch (dataTyp)
			{
				case Class_TTP.TTX_DATA.eDT_TMP1:
					if ((Anwendungskonfiguration & ANWENDUNG.T_IC) != 0)
					{
						return language.Class_TTLNode_Interner_Temperatursensor;
					}
					else
					{
						return language.Class_TTLNode_PT1000_1;
					}
				case Class_TTP.TTX_DATA.eDT_TMP2:
					if ((Anwendungskonfiguration & ANWENDUNG.AE1) == ANWENDUNG.Humidity_1)
					{
						return language.Class_TTLNode_Feuchte;
					}
					else
					{
						return language.Class_TTLNode_PT1000_2;
					}
				case Class_TTP.TTX_DATA.eDT_DIG1:
					return language.Class_TTLNode_Status_1;
				case Class_TTP.TTX_DATA.eDT_DIG2:
					return language.Class_TTLNode_Status_2;
				case Class_TTP.TTX_DATA.eDT_CNT1:
					if ((Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_COUNTER)
					{
						return language.Class_TTLNode_Zaehler_1;
					}
					else if ((Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_BSZ)
					{
						return language.Class_TTLNode_Betriebsstundenzaehler_1;
					}
					else if ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_COUNTER)
					{
						return language.Class_TTLNode_Zaehler_1;
					}
					else if ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_BSZ)
					{
						return language.Class_TTLNode_Betriebsstundenzaehler_1;
					}
					break;
				case Class_TTP.TTX_DATA.eDT_CNT2:
					if ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_COUNTER)
					{
						return language.Class_TTLNode_Zaehler_2;
					}
					else if ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_BSZ)
					{
						return language.Class_TTLNode_Betriebsstundenzaehler_2;
					}
					break;
			}
			// Returns "" when no case matches; CreateChannel treats that as a reason not to create
			// the channel.
			return "";
		}

		new public bool IsWanted(Class_TTP.TTX_DATA DataType)
		{
			return IsWanted(DataType, Anwendungskonfiguration);
		}

		/// <summary>
		/// Decides which data types should have a channel. An application word of 0 wants nothing.
		/// </summary>
		new public static bool IsWanted(Class_TTP.TTX_DATA DataType, ushort Anwendungskonfiguration)
		{
			if (Anwendungskonfiguration == 0)
			{
				return false;
			}

			switch (DataType)
			{
				case Class_TTP.TTX_DATA.eDT_TMP1:
					// TMP1 is wanted if any temperature source bit is set. The PT1000_1 test is a
					// bit test, so a humidity AE1 field (6) also counts.
					return (((Anwendungskonfiguration & ANWENDUNG.T_IC) == ANWENDUNG.T_IC ? 1 : 0)
						+ ((Anwendungskonfiguration & ANWENDUNG.PT1000_1) == ANWENDUNG.PT1000_1 ? 1 : 0)
						+ ((Anwendungskonfiguration & ANWENDUNG.PT1000_2) == ANWENDUNG.PT1000_2 ? 1 : 0)) > 0;
				case Class_TTP.TTX_DATA.eDT_TMP2:
					// TMP2 needs at least two sources. For example, T_IC plus PT1000_1 (3) counts
					// 2 and is wanted. Humidity alone (6) also counts 2, because it passes both
					// the PT1000_1 bit test and the humidity test.
					return (((Anwendungskonfiguration & ANWENDUNG.T_IC) == ANWENDUNG.T_IC ? 1 : 0)
						+ ((Anwendungskonfiguration & ANWENDUNG.PT1000_1) == ANWENDUNG.PT1000_1 ? 1 : 0)
						+ ((Anwendungskonfiguration & ANWENDUNG.PT1000_2) == ANWENDUNG.PT1000_2 ? 1 : 0)
						+ ((Anwendungskonfiguration & ANWENDUNG.AE1) == ANWENDUNG.Humidity_1 ? 1 : 0)) > 1;
				case Class_TTP.TTX_DATA.eDT_DIG1:
					return (Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_STATUS;
				case Class_TTP.TTX_DATA.eDT_DIG2:
					return (Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_STATUS;
				case Class_TTP.TTX_DATA.eDT_CNT1:
					return ((Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_COUNTER
						|| (Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_BSZ
						|| (Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_COUNTER
						|| (Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_BSZ);
				case Class_TTP.TTX_DATA.eDT_CNT2:
					// CNT2 is wanted only when both digital inputs are counters or operating-hours
					// counters.
					return ((Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_COUNTER
						|| (Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_BSZ)
						&& ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_COUNTER
						|| (Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_BSZ);
				case Class_TTP.TTX_DATA.e_DT_TYP:
					return false;
				default:
					return false;
			}
		}

		/// <summary>
		/// Returns 0 for a zero application word and -1 where the type gets no position under the
		/// tests below; unlisted types get 0.
		/// </summary>
		new public int InitialAnzeigeposition(Class_TTP.TTX_DATA DataType)
		{
			if (Anwendungskonfiguration == 0)
			{
				return 0;
			}

			switch (DataType)
			{
				case Class_TTP.TTX_DATA.eDT_DIG1:
				case Class_TTP.TTX_DATA.eDT_DIG2:
					if ((DataType == Class_TTP.TTX_DATA.eDT_DIG1 && (Anwendungskonfiguration & ANWENDUNG.DE1) != ANWENDUNG.DE1_STATUS)
						|| (DataType == Class_TTP.TTX_DATA.eDT_DIG2 && (Anwendungskonfiguration & ANWENDUNG.DE2) != ANWENDUNG.DE2_STATUS))
					{
						return -1;
					}
					// The mask is 1 + 2 + 16 = 19. For example, a humidity word (6) gives 6 & 19 =
					// 2, so a status input then gets -1. Without temperature bits, the position is
					// the enum value minus 11.
					if ((Anwendungskonfiguration & (ANWENDUNG.T_IC + ANWENDUNG.PT1000_1 + ANWENDUNG.PT1000_2)) == 0)
						return (int)DataType - 11;
					else
					{
						return -1;
					}

				case Class_TTP.TTX_DATA.eDT_TMP1:
					if ((Anwendungskonfiguration & ANWENDUNG.T_IC) == ANWENDUNG.T_IC)
					{
						return 0;
					}

					if ((Anwendungskonfiguration & ANWENDUNG.PT1000_1) == ANWENDUNG.PT1000_1)
					{
						return 0;
					}

					if ((Anwendungskonfiguration & ANWENDUNG.PT1000_2) == ANWENDUNG.PT1000_2)
					{
						return 0;
					}

					return -1;
				case Class_TTP.TTX_DATA.eDT_TMP2:
					// TMP2 takes position 1 when T_IC is combined with a PT1000 bit, or when AE1
					// holds humidity.
					if ((Anwendungskonfiguration & ANWENDUNG.T_IC) == ANWENDUNG.T_IC && (Anwendungskonfiguration & (ANWENDUNG.PT1000_1 + ANWENDUNG.PT1000_2)) != 0)
					{
						return 1;
					}
					if ((Anwendungskonfiguration & ANWENDUNG.AE1) == ANWENDUNG.Humidity_1)
					{
						return 1;
					}
					return -1;
				case Class_TTP.TTX_DATA.eDT_CNT1:
					// nur zählen, wenn ganz alleine ist. Nur der zweite Zähler bekommt eine AP zugewiesen, um Verwechslungen zu vermeiden
					if ((Anwendungskonfiguration & (ANWENDUNG.T_IC + ANWENDUNG.PT1000_1 + ANWENDUNG.PT1000_2)) == 0)
					{
						if ((Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_COUNTER || (Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_BSZ ||
							(Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_COUNTER || (Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_BSZ)
							return 0;
					}
					return -1;
				case Class_TTP.TTX_DATA.eDT_CNT2:
					// nur zählen, wenn ganz alleine ist. Nur der zweite Zähler bekommt eine AP zugewiesen, um Verwechslungen zu vermeiden
					if ((Anwendungskonfiguration & (ANWENDUNG.T_IC + ANWENDUNG.PT1000_1 + ANWENDUNG.PT1000_2)) == 0)
					{
						if ((Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_COUNTER || (Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_BSZ)
						{
							if ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_COUNTER || (Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_BSZ)
							{
								return 1;
							}
						}
					}
					return -1;

				case Class_TTP.TTX_DATA.e_DT_TYP:
					return -1;
				default:
					return 0;
			}
		}

		/// <summary>
		/// True when either digital input is configured as a counter or operating-hours counter.
		/// </summary>
		public bool IsCounter
		{
			get { return (Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_COUNTER
						|| (Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_BSZ
						|| (Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_COUNTER
						|| (Anwendungskonfiguration & ANWENDUNG.DE2)== ANWENDUNG.DE2_BSZ; }
		}

		/// <summary>
		/// Reads the current configuration from the device, lets the user edit it in a dialog, then
		/// stores it, optionally writes it back, and saves. Returns false on a read failure, a
		/// serial mismatch, cancel or a failed write.
		/// </summary>
		internal bool ConfigureUniversalModulFunktionalitaet(bool quiet = false, bool WriteParametersToModule = false)
		{
			Form_Modulfunktionalitaet F_Modulfunktionalitaet = new Form_Modulfunktionalitaet();

			uint Seriennummer = this.Seriennummer;
			ushort hardwareConfig, anwendungsConfig, logging, archivSendezeit1, archivSendezeit2;

			// A local copy of the serial is passed by ref, so a different serial reported during
			// the read can be detected below without changing the module's own value.
			if (!GetMixedSignalModulKonfiguration(ref Seriennummer, Binary_Mode, out hardwareConfig, out anwendungsConfig, out logging, out archivSendezeit1, out archivSendezeit2, quiet))
			{
				return false;
			}
			if (Seriennummer != this.Seriennummer)
			{
				if (!quiet)
				{
					MessageBox.Show(language.Class_TTLNode_Falsches_Modul + " " + SeriennummerToString());
				}
				return false;
			}
			// The hardware word is passed by value, so the dialog can change only the application
			// word, log word and send times.
			if (F_Modulfunktionalitaet.Show(hardwareConfig, ref anwendungsConfig, ref logging, ref archivSendezeit1, ref archivSendezeit2) == DialogResult.Cancel)
			{
				return false;
			}
			// Values are assigned directly rather than through SetModulKonfiguration, so this
			// method itself neither creates channels nor adjusts the logger.
			Logkonfiguration = logging;
			Archivsendezeit[0] = archivSendezeit1;
			Archivsendezeit[1] = archivSendezeit2;
			Anwendungskonfiguration = anwendungsConfig;
			Hardwarekonfiguration = hardwareConfig;
			if (WriteParametersToModule)
				if (!WriteKonfigurationToModule(Seriennummer, Binary_Mode, anwendungsConfig, logging, Archivsendezeit[0], Archivsendezeit[1], quiet))
					return false;
			// Runs only after any requested device write has succeeded.
			return Save();
		}

		/// <summary>
		/// Ausgabe der Universalmodulkonfiguration als strings; [0] = Hardwarekonfiguration / [1] = Anwendungskonfiguration / [2] = Loggonfiguration / [3] = Archivsendezeit1 / [4] = Archivsendezeit2
		/// </summary>
		public string[] UniversalmodulKonfiguration2String()
		{
			return UniversalmodulKonfiguration2String(Hardwarekonfiguration, Anwendungskonfiguration, Logkonfiguration,
														Archivsendezeit[0], Archivsendezeit[1]);
		}

		/// <summary>
		/// Builds five display strings: hardware, application and log configuration, then the two
		/// send times. The first two add the archive flags to the decoded input fields.
		/// </summary>
		public static string[] UniversalmodulKonfiguration2String(ushort Hardwarekonfiguration, ushort Anwendungskonfiguration, ushort archivierung, ushort archivSendezeit1, ushort archivSendezeit2)
		{
			string[] retVal = new string[5];
			string temp;
			retVal[0] = UniversalmodulKonfiguration2String(Hardwarekonfiguration);
			if ((Hardwarekonfiguration & ANWENDUNG.ARCHIV_SENDEN) != 0)
			{
				retVal[0] += ", " + language.Class_TTLNode_Archiv_senden;
			}
			if ((Hardwarekonfiguration & ANWENDUNG.ARCHIVIERUNG) != 0)
			{
				retVal[0] += ", " + language.Class_TTLNode_Archivierung;
			}

			retVal[1] = UniversalmodulKonfiguration2String(Anwendungskonfiguration);
			if ((Anwendungskonfiguration & ANWENDUNG.ARCHIV_SENDEN) != 0)
			{
				retVal[1] += ", " + language.Class_TTLNode_Archiv_senden;
			}
			if ((Anwendungskonfiguration & ANWENDUNG.ARCHIVIERUNG) != 0)
			{
				retVal[1] += ", " + language.Class_TTLNode_Archivierung;
			}

			retVal[2] = UniversalmodulKonfiguration2String(archivierung);
			// The log word is decoded with the same field decoder, and its interval comes from the
			// top three bits, as in LoggerWordsPerDay.
			retVal[2] += (retVal[2].Length > 0 ? ", " : "") + language.Class_TTLNode_Intervall + " = " + Class_Mixedsignalmodullogger.LogIntervall[archivierung >> 13] + "Min.";
			try
			{
				// Each send time is treated as minutes added to a UTC reference date, converted to
				// local time, and shown as time of day only, so whole days are dropped. Any
				// exception yields the invalid-time text instead.
				temp = Global.UtcDateInDaylightSavingTime.AddMinutes(archivSendezeit1).ToLocalTime().TimeOfDay.ToString();
				retVal[3] = temp;
			}
			catch
			{
				retVal[3] = language.Class_TTLNode_Sendezeit_ungueltig;
			}
			try
			{
				temp = Global.UtcDateInDaylightSavingTime.AddMinutes(archivSendezeit2).ToLocalTime().TimeOfDay.ToString();
				retVal[4] = temp;
			}
			catch
			{
				retVal[4] = language.Class_TTLNode_Sendezeit_ungueltig;
			}

			return retVal;
		}

		/// <summary>
		/// Lists the configured inputs of one word as comma-separated labels. For example, 259 (256
		/// + 2 + 1) gives the T_IC, PT1000_1 and counter-1 labels.
		/// </summary>
		private static string UniversalmodulKonfiguration2String(ushort config)
		{
			string ret = "";

			if ((config & ANWENDUNG.T_IC) != 0)
			{
				ret = language.Class_TTLNode_T_IC_eingang + ", ";
			}
			if ((config & ANWENDUNG.AE1) == ANWENDUNG.PT1000_1)
			{
				ret += language.Class_TTLNode_PT1000eingang + "_1, ";
			}
			if ((config & ANWENDUNG.AE1) == ANWENDUNG.Humidity_1)
			{
				ret += language.Class_TTLNode_Feuchte + "_1, ";
			}
			if ((config & ANWENDUNG.AE1) == ANWENDUNG.Analog_1)
			{
				ret += language.Class_TTLNode_Analogeingang + "_1, ";
			}

			if ((config & ANWENDUNG.AE2) == ANWENDUNG.PT1000_2)
			{
				ret += language.Class_TTLNode_PT1000eingang + "_2, ";
			}
			if ((config & ANWENDUNG.AE2) == ANWENDUNG.Analog_2)
			{
				ret += language.Class_TTLNode_Analogeingang + "_2, ";
			}

			// A field value equal to its full mask (for example 0x0380 for DE1) matches none of
			// the named values below and gets the generic digital-input label.
			if ((config & ANWENDUNG.DE1) == ANWENDUNG.DE1)
			{
				ret += language.Class_TTLNode_Digitaleingang + "1, ";
			}
			if ((config & ANWENDUNG.DE1) == ANWENDUNG.DE1_STATUS)
			{
				ret += language.Class_TTLNode_Statuseingang + "_1, ";
			}
			if ((config & ANWENDUNG.DE1) == ANWENDUNG.DE1_COUNTER)
			{
				ret += language.Class_TTLNode_Zaehlereingang + "_1, ";
			}
			if ((config & ANWENDUNG.DE1) == ANWENDUNG.DE1_BSZ)
			{
				ret += language.Class_TTLNode_BSZeingang + "_1, ";
			}

			if ((config & ANWENDUNG.DE2) == ANWENDUNG.DE2)
			{
				ret += language.Class_TTLNode_Digitaleingang + "2, ";
			}
			if ((config & ANWENDUNG.DE2) == ANWENDUNG.DE2_STATUS)
			{
				ret += language.Class_TTLNode_Statuseingang + "_2, ";
			}
			if ((config & ANWENDUNG.DE2) == ANWENDUNG.DE2_COUNTER)
			{
				ret += language.Class_TTLNode_Zaehlereingang + "_2, ";
			}
			if ((config & ANWENDUNG.DE2) == ANWENDUNG.DE2_BSZ)
			{
				ret += language.Class_TTLNode_BSZeingang + "_2, ";
			}

			// Drops the trailing ", " left by the last appended label; an empty result stays
			// empty.
			if (ret.Length > 2)
			{
				ret = ret.Substring(0, ret.Length - 2);
			}

			return ret;
		}

		/// <summary>
		/// Reads the five configuration values from the device. All outputs start at 0, so a failed
		/// read leaves zeros.
		/// </summary>
		public static bool GetMixedSignalModulKonfiguration(ref uint Seriennummer, bool BinaryMode, out ushort hardwareConfig, out ushort anwendungsConfig, out ushort archivierung,
											out ushort archivSendezeit1, out ushort archivSendezeit2, bool quiet = false, Class_TTP.KANAL kanal = Class_TTP.KANAL.INDUKTIVSCHNITTSTELLE)
		{
			hardwareConfig = 0;
			anwendungsConfig = 0;
			archivierung = 0;
			archivSendezeit1 = 0;
			archivSendezeit2 = 0;

			Class_TTP ttp = Global.TTP;
			Class_Modul.MODULTYP modultype = Class_Modul.GetModulTyp(Seriennummer);

			// For other module types the method returns true without reading anything, leaving all
			// outputs at 0.
			if (modultype != Class_Modul.MODULTYP.MIXEDSIGNALMODUL && modultype != Class_Modul.MODULTYP.SENSORAKTORMODUL)
			{
				return true;
			}
			// The five reads run in order through short-circuit OR; the first failed read skips
			// the rest and reports a communication problem unless quiet is set.
			if (!ttp.ReadNV(0, 0x1e, out hardwareConfig, ref Seriennummer, kanal, BinaryMode)
				|| !ttp.ReadNV(0, 0x12, out anwendungsConfig, ref Seriennummer, kanal, BinaryMode)
				|| !ttp.ReadNV(0, 0x13, out archivierung, ref Seriennummer, kanal, BinaryMode)
				|| !ttp.ReadNV(0, 0x16, out archivSendezeit1, ref Seriennummer, kanal, BinaryMode)
				|| !ttp.ReadNV(0, 0x17, out archivSendezeit2, ref Seriennummer, kanal, BinaryMode))
			{
				if (!quiet)
				{
					MessageBox.Show(language.Form_LogIt_Modulinduktivverbindung, language.Form_LogIt_Kommunikationsprobleme, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				return false;
			}

			// For a sensor-actor module, the hardware word read from the device is replaced by a
			// fixed constant.
			if (modultype == Class_Modul.MODULTYP.SENSORAKTORMODUL)
				hardwareConfig = 0xE492;

			return true;
		}

		/// <summary>
		/// Writes the stored application word, log word and both send times to the device under
		/// this module's serial.
		/// </summary>
		public override bool WriteKonfigurationToModule(bool quiet = false)
		{
			return WriteKonfigurationToModule(Seriennummer, Binary_Mode, Anwendungskonfiguration, Logkonfiguration, Archivsendezeit[0], Archivsendezeit[1], quiet);
		}

		/// <summary>
		/// Stores all five values before creating channels, because IsWanted, CreateChannel and
		/// IsLogger read the stored words.
		/// </summary>
		public override bool SetModulKonfiguration(ushort Hardwarekonfiguration, ushort Anwendungskonfiguration, ushort Logkonfiguration, ushort archivSendezeit1, ushort archivSendezeit2,
													bool quiet = false, bool WriteParametersToModule = true, bool CreateChannels = true, Recordset T_Messkanal = null)
		{
			this.Hardwarekonfiguration = Hardwarekonfiguration;
			this.Anwendungskonfiguration = Anwendungskonfiguration;
			this.Logkonfiguration = Logkonfiguration;
			Archivsendezeit[0] = archivSendezeit1;
			Archivsendezeit[1] = archivSendezeit2;
			if (CreateChannels)
			{
				this.CreateChannels(T_Messkanal);
			}

			// An existing logger is kept while archiving stays on; turning archiving off drops it.
			if (IsLogger && logger == null)
				logger = new Class_Mixedsignalmodullogger(this);
			else if (!IsLogger)
				logger = null;

			// The device write comes last, so a failed write returns false while the new values
			// and channels stay in place.
			if (WriteParametersToModule)
			{
				if (!WriteKonfigurationToModule(Seriennummer, Binary_Mode, Anwendungskonfiguration, Logkonfiguration, archivSendezeit1, archivSendezeit2, quiet))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Creates a channel for every wanted data type that has none yet. One failure marks the
		/// result false but does not stop the remaining types.
		/// </summary>
		public override bool CreateChannels(Recordset T_Messkanal = null)
		{
			// RealeMesskanäle
			bool success = true;

			// With no inputs configured there is nothing to create, and that counts as success.
			if (Anwendungskonfiguration == 0)
			{
				return true;
			}
			foreach (Class_TTP.TTX_DATA datatyp in Enum.GetValues(typeof(Class_TTP.TTX_DATA)))
			{
				if (IsWanted(datatyp))
				{
					if (GetMesskanal(datatyp) == null)
					{
						// Realer Messkanal
						if (CreateChannel(datatyp, 0, null) == null)
						{
							success = false;
							continue;
						}
					}
				}
			}
			return success;
		}

		/// <summary>
		/// A zero configuration argument means the stored application word is used. Label and type
		/// come from that word, while the unit and display position come from the instance
		/// overloads, which use the stored word.
		/// </summary>
		private Class_RealerMesskanal CreateChannel(Class_TTP.TTX_DATA datatyp, ushort Anwendungskonfiguration = 0, Recordset T_Messkanal = null)
		{
			// The table is indexed by the top three bits of Logkonfiguration. For example, 0xC000
			// gives index 6, so ReduktionsIntervall is 4; indexes 0 to 4 all give 1.
			int[] divisor = new int[8] { 1, 1, 1, 1, 1, 2, 4, 8 };

			if (Anwendungskonfiguration == 0)
			{
				Anwendungskonfiguration = this.Anwendungskonfiguration;
			}

			string Kanalbezeichnung = Class_Mixedsignalmodul.Kanalbezeichnung(datatyp, Anwendungskonfiguration);
			if (Kanalbezeichnung == "")
			{
				return null;
			}
			if (KanalTyp(datatyp, Anwendungskonfiguration) == Class_Messkanal.KANALTYP.UNKNOWN)
			{
				return null;
			}

			// The last constructor argument is passed as -1.
			Class_RealerMesskanal RetVal = new Class_RealerMesskanal(this, Kanalbezeichnung, datatyp, KanalTyp(datatyp, Anwendungskonfiguration),
																			Initialeinheit(datatyp), InitialAnzeigeposition(datatyp), -1)
			{
				ReduktionsIntervall = divisor[(Logkonfiguration & 0xE000) >> 13]
			};
			if (AddAndSaveNewMesskanal(RetVal, T_Messkanal))
			{
				return RetVal;
			}
			return null;
		}

		#endregion general methods

		/// <summary>
		/// Appends logger columns only while a logger exists, then the poll date. DbValues appends
		/// in the same order, so names and values stay aligned by index.
		/// </summary>
		internal override System.Collections.Generic.List<object> DbFields
		{
			get
			{
				System.Collections.Generic.List<object> dbFields = base.DbFields;
				if (logger != null)
				{
					dbFields.AddRange(logger.DbFields);
				}
				dbFields.AddRange(new List<object>()
				{
					"TTRFtpARCHPollDoneDate"
				});
				return dbFields;
			}
		}

		/// <summary>
		/// Must mirror DbFields exactly; the logger check here and there has to see the same
		/// logger.
		/// </summary>
		internal override System.Collections.Generic.List<object> DbValues
		{
			get
			{
				System.Collections.Generic.List<object> dbValues = base.DbValues;
				if (logger != null)
				{
					dbValues.AddRange(logger.DbValues);
				}
				dbValues.AddRange(new List<object>()
				{
					TTRFtpARCHPollDoneDate
				});
				return dbValues;
			}
		}

		#region logger

		/// <summary>
		/// Anzahl der Logausgabewerte
		/// </summary>
		private int LogwerteAnzahl
		{
			// Counts the values logged per interval. Both status inputs together count once, and
			// each counter or operating-hours input counts separately. For example, 1 + 2 + 128 +
			// 1024 = 1155 counts T_IC, AE1 and the shared status, giving 3.
			get
			{
				int cnt = 0;
				if ((Anwendungskonfiguration & ANWENDUNG.T_IC) != 0)
				{
					cnt++;
				}
				if ((Anwendungskonfiguration & ANWENDUNG.AE1) != 0)
				{
					cnt++;
				}
				if ((Anwendungskonfiguration & ANWENDUNG.AE2) != 0)
				{
					cnt++;
				}
				if ((Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_STATUS && (Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_STATUS)
				{
					cnt++;
				}
				else if ((Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_STATUS)
				{
					cnt++;
				}
				else if ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_STATUS)
				{
					cnt++;
				}
				if ((Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_BSZ)
				{
					cnt++;
				}
				if ((Anwendungskonfiguration & ANWENDUNG.DE1) == ANWENDUNG.DE1_COUNTER)
				{
					cnt++;
				}
				if ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_BSZ)
				{
					cnt++;
				}
				if ((Anwendungskonfiguration & ANWENDUNG.DE2) == ANWENDUNG.DE2_COUNTER)
				{
					cnt++;
				}
				return cnt;
			}
		}

		/// <summary>
		/// Stops the readout timer, then makes sure the analysis runs on the tree view's UI thread.
		/// </summary>
		public override void AnalyseLogData(Class_Logger.ReadLogData ReadLogData, byte Signalstärke)
		{
			Main.ReadoutTimerRun = false;

			if (Main.treeView_Main.InvokeRequired)
			{
				// BeginInvoke runs the call later and returns at once, so the posted call gets its
				// own clone rather than the caller's object.
				Class_Logger.ReadLogData clonedReadlogData = (Class_Logger.ReadLogData)ReadLogData.Clone();
				Main.treeView_Main.BeginInvoke(new AnalyseLogData_delegate(AnalyseLogData), new object[] { clonedReadlogData, Signalstärke });
				return;
			}
			Global.WaitCursor = false;
			List<Class_RealerMesskanal> affectedChannels = null;

			// The list of affected channels filled by the logger is not used further in this
			// method.
			Class_Mixedsignalmodullogger.AnalyseLogData(Main, ReadLogData, Signalstärke, ref affectedChannels);
		}

		/// <summary>
		/// Returns the logger's text result, starting from a new empty channel list.
		/// </summary>
		public override string AnalyseLogData(Class_Logger.ReadLogData ReadLogData)
		{
			return Class_Mixedsignalmodullogger.AnalyseLogData(ReadLogData, new List<Class_RealerMesskanal>());
		}

		/// <summary>
		/// fügt messdaten aus csv in DB ein und gibt Liste der betroffenen Kanäle zurück
		/// </summary>
		public override void AnalyseLogData(string[][] csvData, Form_LogIt Main, int progressBar_from, int progressBar_span, ref List<Class_RealerMesskanal> affectedChannels, bool initialauslesung, ref DateTime checkDate, Recordset T_LogMessdaten)
		{
			// Forwards the CSV rows with this module to the logger, which fills affectedChannels
			// and updates checkDate by ref.
			Class_Mixedsignalmodullogger.AnalyseLogData(this, csvData, progressBar_from, progressBar_span, ref affectedChannels, initialauslesung, ref checkDate, T_LogMessdaten);
		}

		#endregion logger

		/// <summary>
		/// Builds the module info text and passes it to the base ShowInfo. The send-time line
		/// appears only when the stored application word has the archive send flag.
		/// </summary>
		internal override void ShowInfo(string info = "")
		{
			string ModulInfo = "";

			// The high byte of Sendeintervall is the spontaneous report interval in seconds. For
			// example, 0x0A00 gives 10 and uses the plural unit; 0 prints the "none" text.
			var sendeintervall = (byte)(Sendeintervall >> 8);
			ModulInfo += language.Form_LogIt_Spontanmeldung + ": " + (sendeintervall == 0 ? language.Form_LogIt_keine : sendeintervall + " " + (sendeintervall == 1 ? language.Sekunde : language.Sekunden)) + "\n\r\n\r";
			ModulInfo += language.Form_LogIt_Modulzusatzinformationen + ": " + ModulzusatzInfo + "\n\r";
			ModulInfo += language.Form_LogIt_Benutzerinformationen + ": " + ModulUserInfo + "\n\r\n\r";

			string[] Konfiguration = UniversalmodulKonfiguration2String(Hardwarekonfiguration, Anwendungskonfiguration, Logkonfiguration, Archivsendezeit[0], Archivsendezeit[1]);
			ModulInfo += language.Form_LogIt_UVM_Statusinfo + ":\n\r";
			ModulInfo += language.Form_LogIt_Hardwarekonfiguration + ": " + Konfiguration[0] + "\n\r";
			ModulInfo += language.Form_LogIt_Anwendungskonfiguration + ": " + Konfiguration[1] + "\n\r";
			ModulInfo += language.Form_LogIt_Log_Konfiguration + ": " + Konfiguration[2] + "\n\r";
			if ((this.Anwendungskonfiguration & ANWENDUNG.ARCHIV_SENDEN) != 0)
			{
				ModulInfo += language.Form_LogIt_Log_Sendezeit + ": " + Konfiguration[3] + " / " + Konfiguration[4] + "\n\r";
			}
			base.ShowInfo(ModulInfo);
		}

		/// <summary>
		/// Matches the two-argument AnalyseLogData overload so it can be re-posted through
		/// BeginInvoke.
		/// </summary>
		private delegate void AnalyseLogData_delegate(Class_Logger.ReadLogData ReadLogData, byte Signalstärke);
	}
}
